// Stand-in for Unity's Resources: text assets are files under Resources/ in the program's folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            foreach (string extension in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                // Any type other than TextAsset gives null here, unlike Unity, which also loads
                // other asset types.
                if (typeof(T) == typeof(TextAsset) && File.Exists(file))
                {
                    return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }
}
