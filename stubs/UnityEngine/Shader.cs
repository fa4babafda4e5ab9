// Stand-in for Unity's Shader: only its name; nothing is shaded.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }
}
