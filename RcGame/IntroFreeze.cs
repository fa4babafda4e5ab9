/*
 * Queues one freeze tutorial step that highlights the stop power-up's Top and Base children, using
 * the auto-size variant of the enqueue call, and shows the trail renderer once the intro
 * completes.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// This deals with the levels introductions.
/// </summary>
public class IntroFreeze : LevelSerializable, ILevelIntro
{
    /// <summary>
    /// Assigned in the Inspector; it must have children named Top and Base, because FindChild
    /// returns null otherwise and reading gameObject from it would throw.
    /// </summary>
    [SerializeField]
    private GameObject stopPowerUp;            

    void Start()
	{
		if (PPrefWrapper.HasKey(PlayerPrefString.RESTARTLEVEL))
		{
			return;
		}
	}

    public void StartIntro()
	{
        if (PPrefWrapper.HasKey(PlayerPrefString.RESTARTLEVEL) || !IntroManager.Instance)
        {
            GameControl.Instance.EnableDrawing();
            return;
        }
        IntroManager.Instance.EnqueueIntroEventWithInitCallbackAutoSize(rc_string.FreezeTutorial1
                                                               , 0.5f
                                                               , null, null
                                                               , new GameObject[] { stopPowerUp.transform.FindChild("Top").gameObject, stopPowerUp.transform.FindChild("Base").gameObject });

    	IntroManager.Instance.StartIntro(() => {
            GameControl.Instance.SetTrailRenderVisibility(true);
            }, true);
    }
}
