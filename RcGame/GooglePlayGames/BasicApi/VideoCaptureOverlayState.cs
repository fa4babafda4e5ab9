/*
 * Overlay states; Unknown is -1 and no member is zero, so default is unnamed.
 */
namespace GooglePlayGames.BasicApi {
    public enum VideoCaptureOverlayState
    {
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4,

    }
}
