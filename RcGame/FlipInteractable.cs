/*
 * Rotates a target transform by a fixed Euler offset on each trigger, tweening from its current
 * world rotation over the configured time and easing.
 */
using DG.Tweening;
using UnityEngine;

public class FlipInteractable : LevelInteractable
{
    [SerializeField]
    protected Transform _flipTarget;

    [SerializeField]
    protected Vector3 _flipAmount;

    [SerializeField]
    protected float _flipTime;

    [SerializeField]
    protected Ease _ease;

    Tween _flipSequence;

    protected override void TriggerUniversal(Vector3 triggerPosition)
    {
        base.TriggerUniversal(triggerPosition);
        
        if (!_flipTarget)
        {
            return;
        }

        // A flip that is still running is completed first, so the next offset builds on its end
        // rotation. For example, with 180 on y, two quick triggers end at 360 rather than at a
        // midway angle.
        if (_flipSequence != null && !_flipSequence.IsComplete())
        {
            _flipSequence.Complete();
        }

        Vector3 targetRotation = _flipTarget.rotation.eulerAngles;
        targetRotation += _flipAmount;

        _flipSequence = _flipTarget.DORotate(targetRotation, _flipTime).SetEase(_ease);
    }
}
