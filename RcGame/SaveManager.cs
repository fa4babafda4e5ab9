public static class SaveManager
{
    /// <summary>
    /// The level file to load instead of the scene's own, set by the level creator's tester.
    /// </summary>
    public static string LevelToLoadOverride { get; private set; }

    public static void SetLevelToLoadOverride(string name)
    {
        LevelToLoadOverride = name;
    }
}
