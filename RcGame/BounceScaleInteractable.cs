/*
 * Each trigger makes a level object bounce: after the base bookkeeping, the target's scale is
 * punched with the configured strength, duration, vibrato, elasticity and easing.
 */
using DG.Tweening;
using UnityEngine;

public class BounceScaleInteractable : LevelInteractable
{
    [SerializeField]
    protected Vector3 _scale;

    [SerializeField]
    protected Transform _target;

    [SerializeField]
    protected float _bounceTime;

    [SerializeField]
    protected float _elasticity;

    [SerializeField]
    protected int _vibrato;

    [SerializeField]
    protected Ease _ease;

    Tween _moveSequence;

    protected override void TriggerUniversal(Vector3 triggerPosition)
    {
        base.TriggerUniversal(triggerPosition);
        
        if (!_target)
        {
            return;
        }

        // A bounce that is still running is completed first, so the new punch starts from the
        // target's rest scale and does not stack on a scale caught mid-bounce.
        if (_moveSequence != null && !_moveSequence.IsComplete())
        {
            _moveSequence.Complete();
            _target.DOComplete();
        }

        _moveSequence = _target.DOPunchScale(_scale, _bounceTime, _vibrato, _elasticity).SetEase(_ease);
    }
}
