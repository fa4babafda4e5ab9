// Stand-in for Unity's ParticleSystemRenderer: a ParticleSystem's draw settings (nothing is drawn).
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }
}
