/*
 * Names whether data may be read from a cache or only from the network; the zero default is
 * ReadCacheOrNetwork.
 */
namespace GooglePlayGames.BasicApi {
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,

    }
}
