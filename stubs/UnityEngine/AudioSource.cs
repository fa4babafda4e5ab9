// Stand-in for Unity's AudioSource: records which clip plays and whether it loops (no sound).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
