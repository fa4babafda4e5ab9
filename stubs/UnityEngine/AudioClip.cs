// Stand-in for Unity's AudioClip: a named sound with no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip()
        {
        }
    }
}
