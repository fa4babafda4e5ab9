using UnityEngine;

/// <summary>
/// Draws lower objects in front: the sorting order follows -y, 100 per unit.
/// </summary>
public class DynamicSortingOrder : MonoBehaviour
{
    private void LateUpdate()
    {
        GetComponent<SpriteRenderer>().sortingOrder = (int)(-transform.position.y * 100);
    }
}
