/*
 * Deactivates its object at Awake whenever the widescreen test equals the flag, so a false flag
 * keeps the object only on widescreen screens.
 */
using UnityEngine;

public class DisableOnScreenAspect : MonoBehaviour
{
    [SerializeField]
    bool _disableOnWidescreen;

    void Awake()
    {
        if ((GeneralTools.IsWidescreen() && _disableOnWidescreen) || (!GeneralTools.IsWidescreen() && !_disableOnWidescreen))
        {
            gameObject.SetActive(false);
        }
    }
}
