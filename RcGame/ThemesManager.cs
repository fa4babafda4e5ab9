public class ThemesManager : Singleton<ThemesManager>
{
    /// <summary>
    /// True while the menu theme changes; selection buttons ignore clicks meanwhile.
    /// </summary>
    public bool isTransitioning;
}
