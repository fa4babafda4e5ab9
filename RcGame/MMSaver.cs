/*
 * Saves level-editor output under an Ignored folder, each save tagged with the next free number.
 * Pressing S hides walkable triangles and captures the screen into a sprite on a holder object
 * that carries an AdvancedPolygonCollider. The holder's PolygonCollider2D is written as JSON one
 * second later. At 2.5 s a camera render without empty-coloured triangles is saved as a PNG with
 * the same number. Start creates the holder, its SpriteRenderer and the collider once, and every
 * save reuses them, so Start must run before Save. Static helpers find the highest existing file
 * number, render the main camera to a texture, write PNGs and rebuild a collider from saved JSON.
 */
using DG.Tweening;
using DigitalRuby.AdvancedPolygonCollider;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public class MMSaver : MonoBehaviour
{
    /// <summary>
    /// These are relative paths, so files land in an Ignored folder under the working directory.
    /// GetLastFileNumber and CaptureCollider name that folder directly, so a changed prefix folder
    /// must match them.
    /// </summary>
    public static string SavedColliderPath = "Ignored/Collider_";
    private static string LevelScreenshotPath = "Ignored/LevelScreenshot_";

    // ========== Collider Update =============
    private GameObject _screenshotHolder;
    private SpriteRenderer _screenshotSpriteRenderer;
    private AdvancedPolygonCollider _ssCollider;

    private void Start()
    {
        _screenshotHolder = new GameObject("ScreenshotHolder");
        _screenshotSpriteRenderer = _screenshotHolder.AddComponent<SpriteRenderer>();
        _ssCollider = _screenshotHolder.AddComponent<AdvancedPolygonCollider>();
        _ssCollider.RunInPlayMode = true;
        _ssCollider.DistanceThreshold = 2;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            Save();
        }
    }

    public void Save()
    {
        // Example: if Ignored holds Collider_3.json and LevelScreenshot_3.png, the last number is
        // 3 and this save uses 4. With no folder or no numbered files, -1 becomes 0.
        int nextNumber = GetLastFileNumber() + 1;
        SaveCollider(nextNumber);
        // Capture waits for end of frame and writes the JSON 1 s later, and its sprite fades out over
        // 2.3 s, so this 2.5 s delay runs the background capture after both.
        TweenUtilities.RunAfterDelay(() => SaveLevelBackground(nextNumber), 2.5f);
    }

    private void SaveCollider(int nextNumber)
    {
        MMTriangle[] triangles = FindObjectsOfType<MMTriangle>();
        List<MMTriangle> disabledTriangles = new List<MMTriangle>();
        // Walkable triangles are hidden so the capture shows only the rest. Triangles showing the
        // hover colour are reset to their state colour so the highlight is not captured.
        // CaptureCollider re-enables the hidden renderers.
        foreach (MMTriangle t in triangles)
        {
            if (t.CurrentState == MMTriangle.TriangleState.Walkable)
            {
                t.GetComponent<MeshRenderer>().enabled = false;
                disabledTriangles.Add(t);
            }
            if (t.CurrentRendererColour == MMPainter.Instance._hoverColour)
            {
                t.SetColour(t.GetStateColour());
            }
        }

        // A coroutine is used because the screen may only be read once the frame has rendered,
        // which happens after this method returns.
        StartCoroutine(CaptureCollider(disabledTriangles, nextNumber));
    }

    private void SaveLevelBackground(int nextNumber)
    {
        MMTriangle[] triangles = FindObjectsOfType<MMTriangle>();
        List<MMTriangle> disabledTriangles = new List<MMTriangle>();
        foreach (MMTriangle t in triangles)
        {
            // This is exact Color equality against the painter's empty colour, tested on the
            // painted colour rather than any hover colour.
            if (t.CurrentColour == MMPainter.Instance._emptyColour)
            {
                t.GetComponent<MeshRenderer>().enabled = false;
                disabledTriangles.Add(t);
            }
        }
        Texture2D picture = Screenshot();
        // Scales the image to 2048 pixels high while keeping its aspect ratio. Example: a
        // 1920x1080 render gives a ratio of 1.896 and a width of 3640 after truncation.
        var ratio = 2048f / picture.height;
        var scaledWidth = (int)(ratio * picture.width);
        TextureScale.Bilinear(picture, scaledWidth, 2048);
        string filePath = LevelScreenshotPath + nextNumber + ".png";
        SaveTextureToFile(filePath, picture);
        // The texture is destroyed once it is on disk, since nothing else holds it.
        Destroy(picture);
        Singleton<MMToolDisplayText>.Instance.FlashSaveText("Background saved to " + filePath);
        foreach (MMTriangle t in disabledTriangles)
        {
            t.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    private IEnumerator CaptureCollider(List<MMTriangle> disabledTriangles, int nextNumber)
    {
        // We should only read the screen buffer after rendering is complete
        yield return new WaitForEndOfFrame();

        // Create a texture the size of the screen, ARGB32 format
        var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
        // Read screen contents into the texture
        Directory.CreateDirectory("Ignored");
        // The texture is sized to Screen.width by Screen.height and filled from the rect that
        // GameViewHelper returns.
        tex.ReadPixels(GameViewHelper.GetRect(), 0, 0);
        tex.Apply();

        // The previous capture's sprite and texture are freed before they are replaced.
        if (_screenshotSpriteRenderer.sprite)
        {
            Destroy(_screenshotSpriteRenderer.sprite.texture);
            Destroy(_screenshotSpriteRenderer.sprite);
        }
        // The pivot is the sprite's centre.
        var ssSprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        _screenshotSpriteRenderer.sprite = ssSprite;
        _screenshotSpriteRenderer.SetAlpha(1f);

        // Adjust Scale to fit screen size
        float worldScreenHeight = Camera.main.orthographicSize * 2f;
        float worldScreenWidth = (worldScreenHeight / Screen.height) * Screen.width;
        _screenshotSpriteRenderer.transform.localScale = new Vector3(worldScreenWidth / _screenshotSpriteRenderer.sprite.bounds.size.x, worldScreenHeight / _screenshotSpriteRenderer.sprite.bounds.size.y, 1f);

        // Only the alpha fades; the sprite stays assigned, so the collider on the same object is
        // kept.
        _screenshotSpriteRenderer.DOFade(0f, 2.3f);

        foreach (MMTriangle t in disabledTriangles)
        {
            t.GetComponent<MeshRenderer>().enabled = true;
        }
        // The JSON holds whatever points the PolygonCollider2D has one second after the capture.
        TweenUtilities.RunAfterDelay(() =>
        {
            PolygonCollider2D ssPolyCollider = _ssCollider.GetComponent<PolygonCollider2D>();
            JSONObject ssSerialized = LevelSerializable.SerializePolygonCollider2D(ssPolyCollider);

            var pathname = SavedColliderPath + nextNumber + ".json";
            File.WriteAllText(pathname, ssSerialized.ToString(true));
        },
        1.0f);
    }
    // ========================================

    public static int GetLastFileNumber()
    {
        // The first run of digits in each full path returned by GetFiles counts. Example:
        // "Ignored/Collider_12.json" gives 12. Any file with digits takes part, and a digit run
        // beyond int range makes int.Parse throw.
        Regex rgx = new Regex(@"(\d+)");

        if (!Directory.Exists("Ignored"))
        {
            return -1;
        }

        string[] fileList = Directory.GetFiles("Ignored");

        int lastFileNumber = -1;
        foreach (string s in fileList)
        {
            Match match = rgx.Match(s);
            if (match.Success)
            {
                int fileNumber = int.Parse(match.Groups[1].Value);
                lastFileNumber = Mathf.Max(lastFileNumber, fileNumber);
            }
        }
        return lastFileNumber;
    }

    /// <summary>
    /// Uses the highest number of any file, and with no numbered files this yields
    /// "Collider_-1.json".
    /// </summary>
    public static string GetLastColliderPath()
    {
        return SavedColliderPath + GetLastFileNumber() + ".json";
    }

    public static Texture2D Screenshot()
    {
        int resWidth = Camera.main.pixelWidth;
        int resHeight = Camera.main.pixelHeight;
        var camera = Camera.main;
        var clearFlags = camera.clearFlags;
        // The clear mode is switched to Depth only for this render and restored below.
        camera.clearFlags = CameraClearFlags.Depth;
        var rt = new RenderTexture(resWidth, resHeight, 32);
        camera.targetTexture = rt;
        var screenShot = new Texture2D(resWidth, resHeight, TextureFormat.ARGB32, false);
        camera.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        screenShot.Apply();

        // Target and active texture are cleared and the clear mode restored, so the camera draws to
        // the screen again and later ReadPixels calls read the screen.
        camera.targetTexture = null;
        RenderTexture.active = null;
        camera.clearFlags = clearFlags;
        Destroy(rt);
        return screenShot;
    }

    public static void SaveTextureToFile(string fileName, Texture2D texture)
    {
        var bytes = texture.EncodeToPNG();
        File.WriteAllBytes(fileName, bytes);
    }

    public static void LoadCollider(string colliderPath)
    {
        // ReadAllText throws if the file is missing. Each call adds a new LevelCollider object.
        var file = File.ReadAllText(colliderPath);
        JSONObject json = new JSONObject(file);
        GameObject go = new GameObject("LevelCollider");

        PolygonCollider2D colliderComp = go.AddComponent<PolygonCollider2D>();
        go.name = "LevelCollider";
        LevelSerializable.DeserializePolygonCollider2D(json, colliderComp);
    }
}
