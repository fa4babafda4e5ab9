// Stand-in for Unity's Rigidbody2D: its position, which is its transform's x and y (no physics).
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }
    }
}
