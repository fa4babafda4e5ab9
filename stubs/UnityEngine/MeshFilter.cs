// Stand-in for Unity's MeshFilter: holds the mesh a MeshRenderer draws.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>
        /// The same mesh as sharedMesh: meshes are not edited in place here, so no per-filter copy is made.
        /// </summary>
        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
