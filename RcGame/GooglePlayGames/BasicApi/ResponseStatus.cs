/*
 * Outcome codes for requests: positive values are successes and negative values name distinct
 * failure kinds.
 */
namespace GooglePlayGames.BasicApi {
    public enum ResponseStatus
    {
        Success = 1,
        SuccessWithStale = 2,
        LicenseCheckFailed = -1,
        InternalError = -2,
        NotAuthorized = -3,
        VersionUpdateRequired = -4,
        Timeout = -5,

    }
}
