using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the open canvases.
/// </summary>
public class UIDisplayScript : Singleton<UIDisplayScript>
{
    private readonly List<CanvasBase> _canvases = new List<CanvasBase>();

    public void AddExistingCanvas(CanvasBase canvas)
    {
        _canvases.Add(canvas);
    }

    /// <summary>
    /// Deactivates and forgets the added canvas whose GameObject has that name, else the scene's one.
    /// </summary>
    public void Close(string canvasName)
    {
        CanvasBase canvas = _canvases.Find(c => c.name == canvasName);
        if (!canvas)
        {
            canvas = FindObjectsOfType<CanvasBase>().FirstOrDefault(c => c.name == canvasName);
        }
        if (canvas)
        {
            canvas.gameObject.SetActive(false);
            _canvases.Remove(canvas);
        }
    }

    /// <summary>
    /// True when an active canvas other than except does not allow other input.
    /// </summary>
    public bool CheckScreensActive(CanvasBase except)
    {
        return _canvases.Any(c => c != except && c.gameObject.activeInHierarchy && !c.IsOtherInputAllowed());
    }

    public PlayingCanvasScript GetPlayingCanvasScript()
    {
        PlayingCanvasScript canvas = _canvases.OfType<PlayingCanvasScript>().FirstOrDefault();
        return canvas ? canvas : FindObjectOfType<PlayingCanvasScript>();
    }
}
