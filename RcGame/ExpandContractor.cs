/*
 * Pulses its object's scale without end. StartSequence snaps the scale to the minimum, then loops
 * a DOTween sequence that grows to the maximum size and shrinks back, each half with its own
 * duration. Stop kills the loop and moves the renderer to the OverUI layer.
 */
using DG.Tweening;
using UnityEngine;

public class ExpandContractor : MonoBehaviour
{
    [SerializeField]
    Vector3 _maxSize;

    [SerializeField]
    Vector3 _minSize;

    [SerializeField]
    float _maxDuration;

    [SerializeField]
    float _minDuration;

    Sequence _sequence;
    MeshRenderer _meshRenderer;

    void Start()
    {
        _meshRenderer = GetComponent<MeshRenderer>();
        StartSequence();
    }

    void OnDestroy()
    {
        _sequence.Kill();
    }

    public void Stop()
    {
        _meshRenderer.sortingLayerName = "OverUI"; 
        _meshRenderer.sortingOrder = 900;
        _sequence.Kill();
    }

    public void StartSequence()
    {
        // Any earlier loop is killed through Stop first, so two sequences never drive the scale at
        // once. The layer Stop sets is then put back to Default.
        if (_sequence != null)
        {
            Stop();
        }

        _meshRenderer.sortingLayerName = "Default"; 
        _meshRenderer.sortingOrder = 900;
        
        transform.localScale = _minSize;

        _sequence = DOTween.Sequence();
        _sequence.Append(transform.DOScale(_maxSize, _maxDuration));
        _sequence.Append(transform.DOScale(_minSize, _minDuration));
        // -1 loops forever, and each loop starts at the minimum because the second tween ends
        // there.
        _sequence.SetLoops(-1);
    }
}
