/*
 * Capture modes; Unknown is -1, so an unset zero value reads as File.
 */
namespace GooglePlayGames.BasicApi {
    public enum VideoCaptureMode
    {
        Unknown = -1,
        File = 0,
        Stream = 1,

    }
}
