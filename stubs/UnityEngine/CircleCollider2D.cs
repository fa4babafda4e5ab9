// Stand-in for Unity's CircleCollider2D: a circle collider's radius as data.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius;
    }
}
