using UnityEngine;

public class TrapButtonScript : MonoBehaviour
{
    public enum SpriteType
    {
        GREEN,
        YELLOW,
        ORANGE
    }
}
