/*
 * Builds a three-step tutorial around the red bee and the two end points. The first step tweens
 * the red bee to the screen centre over half a second, and its second callback tweens the bee back
 * to where it started. The second step highlights the red end point with the bee's sprite, and the
 * third shifts the tutorial text down and highlights both end points. Trails are hidden while the
 * steps are queued and are restored when the intro completes, with both bees' trail particles kept
 * off.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// This deals with the levels introductions.
/// </summary>
public class Intro1_7 : LevelSerializable, ILevelIntro
{
    /// <summary>
    /// Length in seconds of each red bee move tween.
    /// </summary>
    private float tweenDur = 0.5f;

    public EndPointScript redEnd;
    public EndPointScript blueEnd;

    void Start()
    {

    }

    public void StartIntro()
    {
        if (PPrefWrapper.HasKey(PlayerPrefString.RESTARTLEVEL) || !IntroManager.Instance)
        {
            GameControl.Instance.EnableDrawing();
            return;
        }

        // Captured before any tween runs, so the bee can be sent back to this exact spot.
        Vector3 redpos = GameControl.Instance.GetBee(Tags.RED).transform.position;

        // Centre of the screen in world space; z is reset to 0 so the tween does not move the bee
        // to the camera's depth.
        Vector3 middlePos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2.0f, Screen.height / 2.0f, 0));
        middlePos.z = 0;

        GameControl.Instance.SetTrailRenderVisibility(false);

        IntroManager.Instance.EnqueueIntroEventWithInitCallback(rc_string.SaturaTutorial1
                                                               ,() =>
                                                               {
                                                                   GameControl.Instance.GetBee(Tags.RED).transform.DOMove(middlePos, tweenDur);
                                                               }
                                                               ,() =>
                                                               {
                                                                   GameControl.Instance.GetBee(Tags.RED).transform.DOMove(redpos, tweenDur);
                                                               }
                                                               , new GameObject[] { GameControl.Instance.GetBee(Tags.RED).transform.FindChild("Sprite").gameObject });

        IntroManager.Instance.EnqueueIntroEvent(rc_string.SaturaTutorial2
                                                , new GameObject[] { redEnd.gameObject, GameControl.Instance.GetBee(Tags.RED).transform.FindChild("Sprite").gameObject });

        IntroManager.Instance.EnqueueIntroEventWithInitCallback(rc_string.SaturaTutorial3
                                                               , () =>
                                                               {
                                                                   IntroManager.Instance.OffsetTextPosition(new Vector3(0, -3.23f, 0));
                                                               }
                                                               , () =>
                                                               {
                                                               }
                                                                , new GameObject[] { redEnd.gameObject, blueEnd.gameObject });

    	IntroManager.Instance.StartIntro(() => { 
    		GameControl.Instance.SetTrailRenderVisibility(true);
            // Trails are shown again, but the trail particles of both bees stay off.
            GameControl.Instance.GetBeeScript(Tags.BLUE).SetTrailParticlesVisibility(false);
            GameControl.Instance.GetBeeScript(Tags.RED).SetTrailParticlesVisibility(false);
        }, true);
    }
}
