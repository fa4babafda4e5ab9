/*
 * Pushes a target transform by an offset and back on each trigger. A DOTween sequence moves it to
 * its current world position plus the offset, then returns it to where it started, with separate
 * out and back times.
 */
using DG.Tweening;
using UnityEngine;

public class MoveInteractable : LevelInteractable
{
    [SerializeField]
    protected Vector3 _moveOffset;

    [SerializeField]
    protected Transform _moveTarget;

    [SerializeField]
    protected float _moveTime;

    [SerializeField]
    protected float _returnTime;

    [SerializeField]
    protected Ease _ease;

    Sequence _moveSequence;

    protected override void TriggerUniversal(Vector3 triggerPosition)
    {
        base.TriggerUniversal(triggerPosition);
        
        if (!_moveTarget)
        {
            return;
        }

        // An unfinished round trip is completed first, which puts the target back at its start.
        // The next offset is then measured from there, so repeated triggers do not drift.
        if (_moveSequence != null && !_moveSequence.IsComplete())
        {
            _moveSequence.Complete();
            _moveTarget.DOComplete(false);
        }

        Vector3 currentPosition = _moveTarget.position;
        Vector3 targetPosition = currentPosition + _moveOffset;
        _moveSequence = DOTween.Sequence();
        _moveSequence.Append(_moveTarget.DOMove(targetPosition, _moveTime, false).SetEase(_ease));
        _moveSequence.Append(_moveTarget.DOMove(currentPosition, _returnTime, false).SetEase(_ease));
    }
}
