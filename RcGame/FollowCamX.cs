/*
 * Copies the main camera's x position onto its object in LateUpdate, so it follows the camera
 * horizontally.
 */
using UnityEngine;

public class FollowCamX : MonoBehaviour
{
    Camera _camera;
    Transform _transform;

    void Start()
    {
        _transform = transform;
        _camera = Camera.main;
    }

    void LateUpdate()
    {
        if (_camera)
        {
            TransformTools.X(_transform, _camera.transform.position.x);
        }
    }
}
