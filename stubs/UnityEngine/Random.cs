// Stand-in for Unity's Random: random numbers from one shared generator.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        public static float value => (float)Generator.NextDouble();

        public static float Range(float min, float max) => min + value * (max - min);

        /// <summary>
        /// max is exclusive.
        /// </summary>
        public static int Range(int min, int max) => Generator.Next(min, max);
    }
}
