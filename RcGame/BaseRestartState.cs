using UnityEngine;

/// <summary>
/// Base of the saved states of IRestartables: keeps the object's local transform.
/// </summary>
public class BaseRestartState
{
    public TransformData _transformData;

    public BaseRestartState(GameObject gameObject)
    {
        _transformData = new TransformData(gameObject.transform);
    }
}
