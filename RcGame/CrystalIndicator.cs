/*
 * Singleton HUD canvas that shows collected crystals and a distance gauge. The gauge is a clipping
 * effect on the distance fill image, driven through _ClipUp. SetDistanceCrystalFill sets it
 * directly, EmptyDistanceCrystal sets it to 1, and FillDistanceCrystal tweens it to 0.
 * AddNormalCrystal reveals the first and then the second crystal icon with sound and tweens,
 * counted by _collectedCrystals. Reset kills running tweens and zeroes the counter, clip and icon
 * scales. Like Initialize, it makes every image transparent when no ResourceScript exists in the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CrystalIndicator : MonoBehaviour 
{	
	public Image _crystal1Fill;
	public Image _crystal2Fill;
	public Image _distanceFill;
	public Image _distanceOutline;
	public GameObject _pingIndicator;
	public Transform _pingPos;
	
	private _2dxFX_Clipping _distanceFillClip;

	private EfficiencyCrystal _efficiencyCrystal;

	private float _maxBlancAmount;
	private bool _isWarningOn = false;

	private Tween _warningColourTween;
	private Tween _fillDistanceTween;

	private int _collectedCrystals = 0;

	private static CrystalIndicator _instance;
    public static CrystalIndicator Instance
    {
        get
        {
            return _instance;
        }
    }

	private Canvas _canvas;

	public float MaxBlancAmount
	{
        get
        {
            return _maxBlancAmount;
        }
        set
        {
            _maxBlancAmount = value;
        }
	}

	void Awake()
	{
		//Setup singleton
		if (_instance != null && _instance != this)
		{
			// A second copy destroys its whole GameObject and returns before claiming the instance
			// or touching its Canvas.
			Destroy(gameObject);
			return;
		}

		_instance = this;

		//-----------
		
		_canvas = GetComponent<Canvas>();
		_canvas.worldCamera = Camera.main;
	}
	
	/// <summary>
	/// Null toggles the canvas, true hides it and false shows it.
	/// </summary>
	public void ToggleHide(bool? hide = null)
	{
		if (hide == null)
		{
			_canvas.enabled = !_canvas.enabled;
		}
		else
		{
			_canvas.enabled = !hide.Value;
		}
	}
	
	void Start () 
	{
		// The clip component is fetched here, so fill calls made before Start find it null and
		// skip the gauge.
		_distanceFillClip = _distanceFill.GetComponent<_2dxFX_Clipping>();
	}
	
	public void Initialize()
	{
		//Activate instance link to UI camera
		GetComponent<Canvas>().worldCamera = Camera.main;

		if (!FindObjectOfType<ResourceScript>())
		{
			ColourTools.SetImageAlphaRecursive(gameObject, 0f);
		}
	}

	public void Reset()
	{
		//Kill warning light tween
		if (_warningColourTween != null)
		{
			_warningColourTween.Kill(true);
		}

		//Kill distance fill tween
		if (_fillDistanceTween != null)
		{
			_fillDistanceTween.Kill(true);
		}

		//Set crystal number to zero
		_collectedCrystals = 0;

		//Reset fill values
		if(_distanceFillClip != null)
		{
			_distanceFillClip._ClipUp = 0;
		}

		_isWarningOn = false;

		//If crystal is active, deactivate
		DOTween.Kill(_crystal1Fill.transform);
		DOTween.Kill(_crystal1Fill.rectTransform);
		DOTween.Kill(_crystal1Fill.transform.parent.GetComponent<Image>());
		// The parent image is faded out when the first crystal is added, so its alpha is restored
		// here.
		ColourTools.SetAlpha(_crystal1Fill.transform.parent.GetComponent<Image>(), 1f);

		// Zero scale hides both crystal icons until AddNormalCrystal scales them up.
		_crystal1Fill.transform.localScale = new Vector3(0, 0, 0);
		_crystal2Fill.transform.localScale = new Vector3(0, 0, 0);

		if (!FindObjectOfType<ResourceScript>())
		{
			ColourTools.SetImageAlphaRecursive(gameObject, 0f);
		}
	}

	public void SetDistanceCrystalFill(float fillRatio)
	{
		if(_distanceFillClip)
		{
			_distanceFillClip._ClipUp = fillRatio;
		}
	}

	//Method that displays the crystal on the corner
	public void AddNormalCrystal()
	{
		//ADD CRYSTAL SOUND *********************
		if(_collectedCrystals == 0)
		{
			SoundManager.Instance.PlayAudioById(SoundManager.SOUND_UI_STAR2);
			
			ColourTools.SetAlpha(_crystal1Fill, 1f);
			
			_crystal1Fill.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			_crystal1Fill.rectTransform.DOAnchorPos(new Vector2(0.0f, 0.0f), 0.8f);
			_crystal1Fill.transform.DOScale(1.1f, 0.8f).SetEase(Ease.OutElastic);
			_crystal1Fill.transform.parent.GetComponent<Image>().DOFade(0f, 0.4f);

			// GetWorldCorners lists the bottom-left corner first, so the shine is placed two units
			// above the icon's bottom-left corner.
			Vector3[] spriteCorners = new Vector3[4];
     		_crystal1Fill.rectTransform.GetWorldCorners(spriteCorners);
			
			EffectsTools.RunBasicEffect(EffectsTools.EffectType.LowerShine, spriteCorners[0] + new Vector3(0, 2, 0), Quaternion.identity, 2.5f, Color.white);
		}
		else if(_collectedCrystals == 1)
		{
			if(_crystal2Fill)
			{
				SoundManager.Instance.PlayAudioById(SoundManager.SOUND_UI_STAR3);

				_crystal2Fill.transform.DOScale(1, 0.8f);
			}
		}
		
		// Every call counts, so the third and later crystals only raise the counter with no visual
		// change.
		_collectedCrystals++;
	}

	//Method that tweens the distance fill back to zero
	public void FillDistanceCrystal()
	{
		SoundManager.Instance.PlayAudioById(SoundManager.SOUND_UI_STAR1);

		//Complete tween if it's already running
		if(_fillDistanceTween != null)
		{
			// Forces any running fill tween to its end value before a new one starts, so two
			// tweens never write _ClipUp at once.
			_fillDistanceTween.Complete();
			_fillDistanceTween = null;
		}

		if(_distanceFillClip)
		{
			// Tweens _ClipUp from its current value down to 0 over 0.7 seconds through the getter
			// and setter pair.
			_fillDistanceTween = DOTween.To(
										() => _distanceFillClip._ClipUp,
										newClip => _distanceFillClip._ClipUp = newClip, 
										0, 
										0.7f);
		}
	}

	public void CreateIndicatorPing()
	{
		// The ping spawns at _pingPos and is parented under this indicator.
		GameObject go = Instantiate(_pingIndicator, _pingPos.position, Quaternion.identity);
		go.transform.SetParent(transform);
	}


	public void EmptyDistanceCrystal()
	{
		_isWarningOn = true;

		if(_warningColourTween != null)
		{
			if(!_warningColourTween.IsComplete())
			{
				_warningColourTween.Complete(true);
				_warningColourTween = null;
			}
		}
		
		// Fades the outline to dark grey over 0.5 seconds, while the gauge clip jumps to 1 at
		// once.
		_warningColourTween = _distanceOutline.DOColor(new Color(0.3f, 0.3f, 0.3f), 0.5f);

		if(_distanceFillClip)
		{
			_distanceFillClip._ClipUp = 1;
		}
	}

	public void Hide()
	{
		// Returns when the first crystal image or its canvas is missing, since the fade targets
		// that canvas.
		if (!_crystal1Fill || !_crystal1Fill.canvas)
		{
			return;
		}

		TweenUtilities.FadeAllImagesText(_crystal1Fill.canvas.gameObject, 0, 0);
	}

	void Update () 
	{
	}
}
