/*
 * Queues two boost tutorial steps that highlight no objects, each created with the same 0.5 value
 * and no callbacks, then shows the trail renderer when the intro completes. On a restart or
 * without an intro manager, drawing is enabled at once and nothing is queued.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// This deals with the levels introductions.
/// </summary>
public class IntroBoost : LevelSerializable, ILevelIntro
{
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

        // The empty array gives this text-only step no objects to highlight.
        IntroManager.Instance.EnqueueIntroEventWithInitCallback(rc_string.BoostTutorial1
                                                               , 0.5f
                                                               , null, null
                                                               , new GameObject[] {});

        IntroManager.Instance.EnqueueIntroEventWithInitCallback(rc_string.BoostTutorial2
                                                               , 0.5f
                                                               , null, null
                                                               , new GameObject[] {});

        IntroManager.Instance.StartIntro(() => {
            GameControl.Instance.SetTrailRenderVisibility(true);
            }, true);
	}
}
