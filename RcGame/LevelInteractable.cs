/*
 * Base for level objects that react to the player. A bee entering while the game is moving, a
 * feedback object entering while it is not, or a tap on the object each pass through its own
 * virtual hook into TriggerUniversal. All three paths share one cooldown timer and one trigger
 * count. Each trigger raises a static FidgetCount, which BeginPlay resets to zero. Subclasses
 * override TriggerUniversal and call the base to keep that count.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelInteractable : LevelSerializable, IPointerDownHandler
{
    [SerializeField]
    protected bool _triggerOnDraw;

    [SerializeField]
    protected bool _triggerOnMovePast;

    [SerializeField]
    protected bool _triggerOnTap;

    [SerializeField]
    protected float _cooldown = 0.5f;

    /// <summary>
    /// A negative value means no limit; with 3, CanTrigger refuses the fourth trigger.
    /// </summary>
    [SerializeField]
    protected int _maxTriggerCount = -1;

    protected float _cooldownTimer;
    protected int _triggerCount;

    public static int FidgetCount
    {
        get; set;
    }

    public override void BeginPlay()
    {
        base.BeginPlay();
        _mainCamera = Camera.main;

        FidgetCount = 0;
    }

    protected bool CanTrigger()
    {
        return _triggerCount < _maxTriggerCount || _maxTriggerCount < 0;
    }

    protected void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<BeeScript>() && _triggerOnMovePast && Singleton<GameControl>.Instance
                                                               && Singleton<GameControl>.Instance.IsMoving() &&
                                                               _cooldownTimer <= 0 && CanTrigger())
        {
            // The cooldown is charged before the hook runs, and Update counts it down, so with 0.5
            // no path can fire again for half a second.
            _cooldownTimer = _cooldown;
            _triggerCount++;
            TriggerWalk(other.transform.position);
        }

        if (other.GetComponent<FeedbackScript>() && _triggerOnDraw && Singleton<GameControl>.Instance && !Singleton<GameControl>.Instance.IsMoving() && _cooldownTimer <= 0 && CanTrigger())
        {
            _cooldownTimer = _cooldown;
            _triggerCount++;
            TriggerDraw();
        }
    }

    protected virtual void TriggerWalk(Vector3 enterPoint)
    {
        TriggerUniversal(enterPoint);
    }

    protected virtual void TriggerDraw()
    {
        // Draw triggers pass Vector3.zero rather than a contact point.
        TriggerUniversal(Vector3.zero);
    }

    protected virtual void TriggerTap(Vector2 position)
    {
        // The tap's screen position is converted to world space through MainCamera before it
        // reaches TriggerUniversal.
        Vector3 worldPosition = MainCamera.ScreenToWorldPoint(position);
        TriggerUniversal(worldPosition);
    }

    protected virtual void TriggerUniversal(Vector3 triggerPosition)
    {
        FidgetCount++;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (_triggerOnTap && _cooldownTimer <= 0 && CanTrigger())
        {
            _cooldownTimer = _cooldown;
            _triggerCount++;
            TriggerTap(eventData.position);
        }
    }

    protected void Update()
    {
        if (_cooldownTimer > 0)
        {
            _cooldownTimer -= Time.deltaTime;

            if (_cooldownTimer <= 0)
            {
                _cooldownTimer = 0;
            }
        }
    }
}
