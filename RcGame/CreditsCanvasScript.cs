/*
 * Credits screen that scrolls its content upward on start. It closes on Cancel, on Escape on
 * mobile, or from a button, by fading to black, closing its canvas and fading back in. It allows
 * no other input while shown.
 */
using UnityEngine;
using DG.Tweening;

public class CreditsCanvasScript : CanvasBase 
{
	[SerializeField, Header("Credits Screen")]
	private GameObject creditsObj = null;
	[SerializeField] private float speed = 0f;
	[SerializeField] private float dist = 0f;

	private bool goingBackMenu = false;

	void Awake()
	{
		Canvas canvas = GetComponent<Canvas>();
		if (canvas)
		{
			canvas.worldCamera = Camera.main;
			canvas.sortingLayerName = SortingLayers.UI;
			canvas.sortingOrder = 999;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// A duration of dist/speed keeps a fixed scroll rate; for example, dist 20 at speed 5
		// takes 4 seconds.
		creditsObj.transform.DOMoveY(transform.position.y + dist, dist/speed);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetButtonDown("Cancel") || Application.isMobilePlatform && Input.GetKeyDown(KeyCode.Escape))
		{
			OnClickCreditsBackMenu();
		}
	}

	public void OnClickCreditsBackMenu()
	{
		// The flag ignores repeated presses until the fade-in callback clears it, so the close
		// sequence runs once.
		if(goingBackMenu)
		{
			return;
		}
		
		goingBackMenu = true;

		SoundManager.Instance.PlayAudioById(SoundManager.SOUND_UI_BACK2);

		ScreenFade.Instance.FadeToBlack(new TweenCallback(() => 
			{
				UIDisplayScript.Instance.Close(CanvasPrefabString.CREDITSCANVAS);

				ScreenFade.Instance.FadeToClear(new TweenCallback(() =>
					{ 
						goingBackMenu = false; 
						DOTween.defaultTimeScaleIndependent = false;
					}), .7f, true, false);
			}), .6f, true);
	}

	public override void OnInitialize()
	{
	}

	public override void OnPostRestart()
	{
	}

	public override bool IsOtherInputAllowed()
	{
		return false;
	}
}
