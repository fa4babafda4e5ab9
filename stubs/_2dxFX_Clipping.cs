// Stand-in for the 2DxFX clipping shader effect: a plain component holding its clip amount (nothing is clipped).
using UnityEngine;

public class _2dxFX_Clipping : MonoBehaviour
{
    public float _ClipUp;
}
