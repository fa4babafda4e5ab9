using UnityEngine;

/// <summary>
/// Base for objects set up when loading finishes and again after a restart.
/// </summary>
public abstract class IngameInitializable : MonoBehaviour
{
    /// <summary>
    /// Called when the game is finished loading.
    /// </summary>
    public abstract void OnInitialize();

    /// <summary>
    /// Called when the player restarts the level.
    /// </summary>
    public abstract void OnPostRestart();
}
