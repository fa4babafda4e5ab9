// Stand-in for Unity's MeshRenderer: marks its object's MeshFilter mesh for the camera to draw.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
