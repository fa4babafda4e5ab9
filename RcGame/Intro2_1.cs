/*
 * Queues one mist tutorial step that highlights every trap found in the scene together with the
 * button's sprite, unless the level is being restarted or no intro manager exists. The trail
 * renderer is shown again when the intro completes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// This deals with the levels introductions.
/// </summary>
public class Intro2_1 : LevelSerializable, ILevelIntro
{
    public GameObject button;

    public GameObject trap;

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

        List<GameObject> sprites = new List<GameObject>();

        // FindObjectsOfType returns only active objects, so inactive traps are not highlighted;
        // with no traps, only the button is shown.
        TrapScript[] traps = FindObjectsOfType<TrapScript>();
        foreach (TrapScript obj in traps)
        {
            sprites.Add(obj.gameObject);
        }

        sprites.Add(button.transform.FindChild("Sprite").gameObject);

        IntroManager.Instance.EnqueueIntroEventWithInitCallback(rc_string.MistTutorial1
                                                               , 0.5f
                                                               , null, null
                                                               , sprites.ToArray());


    	IntroManager.Instance.StartIntro(() => {
            GameControl.Instance.SetTrailRenderVisibility(true);
            }, true);

	}
}
