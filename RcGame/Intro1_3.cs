/*
 * Runs a one-step obstacle tutorial that highlights the enemy, then shows the trail renderer once
 * the intro's completion callback runs.
 */
using System.Xml.Serialization;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// This deals with the levels introductions.
/// </summary>
public class Intro1_3 : LevelSerializable, ILevelIntro
{
    public GenericEnemyScript enemy; 

    public void StartIntro()
    {	
		// A restart or a missing intro manager skips the tutorial and lets the player draw at
		// once.
		if(PPrefWrapper.HasKey(PlayerPrefString.RESTARTLEVEL) || !IntroManager.Instance)
		{
			GameControl.Instance.EnableDrawing();
			return;
		}

		IntroManager.Instance.EnqueueIntroEvent(rc_string.ObstacleTutorial,
		       		                               new GameObject[] {enemy.gameObject});

        IntroManager.Instance.StartIntro(() => { GameControl.Instance.SetTrailRenderVisibility(true); }, true);
   }
}
