/*
 * Named positions with fixed, non-sequential integer values, so existing numbers must stay
 * unchanged.
 */
namespace GooglePlayGames.BasicApi {
    public enum Gravity
    {
        TOP = 0x30,
        BOTTOM = 0x50,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,

    }
}
