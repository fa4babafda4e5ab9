using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the alpha of a full-screen black image in and out.
/// </summary>
public class ScreenFade : MonoBehaviour
{
    /// <summary>
    /// The full-screen image; the Image on this object when none is set.
    /// </summary>
    [SerializeField]
    private Image _image;

    private static ScreenFade _instance;

    public static ScreenFade Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        if (!_image)
        {
            _image = GetComponent<Image>();
        }
    }

    public void FadeToBlack(TweenCallback callback, float duration, bool timeScaleIndependent)
    {
        DOTween.defaultTimeScaleIndependent = timeScaleIndependent;
        _image.gameObject.SetActive(true);
        _image.DOFade(1f, duration).OnComplete(callback);
    }

    public void FadeToClear(TweenCallback callback, float duration, bool timeScaleIndependent, bool disableOnComplete)
    {
        DOTween.defaultTimeScaleIndependent = timeScaleIndependent;
        _image.DOFade(0f, duration).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
            if (disableOnComplete)
            {
                _image.gameObject.SetActive(false);
            }
        });
    }
}
