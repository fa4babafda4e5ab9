// Stand-in for Unity's MeshCollider: holds its mesh as data (no physics).
namespace UnityEngine
{
    public class MeshCollider : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
