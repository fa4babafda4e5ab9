// Stand-in for Unity's ParticleSystem: its colour-over-lifetime gradient and whether it plays (no particles).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private MinMaxGradient _colorOverLifetime;

        public MainModule main => new MainModule();
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule { _system = this };
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct MainModule
        {
        }

        /// <summary>
        /// A view of the system: setting color changes the system itself.
        /// </summary>
        public struct ColorOverLifetimeModule
        {
            internal ParticleSystem _system;

            public MinMaxGradient color
            {
                get { return _system._colorOverLifetime; }
                set { _system._colorOverLifetime = value; }
            }
        }

        public struct MinMaxGradient
        {
            public Gradient gradient;

            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient { gradient = gradient };
        }
    }
}
