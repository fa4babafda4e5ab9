using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class TweenUtilities
{
    /// <summary>
    /// Runs the callback at DOTween's next update, which comes once a frame after Update.
    /// </summary>
    public static void RunAfterFrame(TweenCallback callback)
    {
        DOVirtual.DelayedCall(0f, callback);
    }

    public static Tween RunAfterDelay(TweenCallback callback, float delay)
    {
        return DOVirtual.DelayedCall(delay, callback);
    }

    /// <summary>
    /// Fades every active Image and Text under root to alpha; a duration of 0 sets it at once.
    /// </summary>
    public static void FadeAllImagesText(GameObject root, float alpha, float duration)
    {
        foreach (Image image in root.GetComponentsInChildren<Image>())
        {
            if (duration == 0f)
            {
                ColourTools.SetAlpha(image, alpha);
            }
            else
            {
                image.DOFade(alpha, duration);
            }
        }
        foreach (Text text in root.GetComponentsInChildren<Text>())
        {
            if (duration == 0f)
            {
                ColourTools.SetAlpha(text, alpha);
            }
            else
            {
                text.DOFade(alpha, duration);
            }
        }
    }
}
