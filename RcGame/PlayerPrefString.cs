public static class PlayerPrefString
{
    /// <summary>
    /// Set while a level is being restarted after a game over; GameControl deletes it when a level
    /// begins.
    /// </summary>
    public const string RESTARTLEVEL = "RestartLevel";
}
