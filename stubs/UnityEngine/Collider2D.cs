// Stand-in for Unity's Collider2D: collider settings as data (there is no physics simulation).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }
}
