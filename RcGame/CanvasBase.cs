using UnityEngine;

// Abstract class for all canvases that might use Script-side input
public abstract class CanvasBase : IngameInitializable
{
	/// <summary>
	/// Determines whether inputs not attributed to the canvas on screen are allowed on the current screen.
	/// </summary>
	/// <returns><c>true</c> if this instance is other input allowed; otherwise, <c>false</c>.</returns>
	public abstract bool IsOtherInputAllowed();
}
