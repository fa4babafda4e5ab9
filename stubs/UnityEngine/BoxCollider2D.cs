// Stand-in for Unity's BoxCollider2D: a box collider's size as data.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }
}
