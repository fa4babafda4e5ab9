/// <summary>
/// Names of the canvas objects, as UIDisplayScript.Close looks them up.
/// </summary>
public static class CanvasPrefabString
{
    public const string CREDITSCANVAS = "CreditsCanvas";
}
