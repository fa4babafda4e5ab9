// Stand-in for Unity's Mesh: vertices and the triangles that index them.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Mesh()
        {
        }

        public Vector3[] vertices { get; set; } = new Vector3[0];

        /// <summary>
        /// Three vertex indices a triangle.
        /// </summary>
        public int[] triangles { get; set; } = new int[0];
    }
}
