public static class SortingLayers
{
    public const string UI = "UI";
    public const string FOREGROUND = "Foreground";
}
