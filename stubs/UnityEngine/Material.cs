// Stand-in for Unity's Material: its colour and named shader properties, kept as values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, float> _floats = new Dictionary<string, float>();
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        /// <summary>
        /// The shader argument is ignored here, unlike Unity, where the shader decides which
        /// properties the material has; here any name can be set and read.
        /// </summary>
        public Material(Shader shader)
        {
            color = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            _floats = new Dictionary<string, float>(source._floats);
            _colors = new Dictionary<string, Color>(source._colors);
        }

        /// <summary>
        /// The "_Color" property, as in Unity.
        /// </summary>
        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetFloat(string name, float value) => _floats[name] = value;
        public float GetFloat(string name) => _floats.GetValueOrDefault(name);
        public void SetColor(string name, Color value) => _colors[name] = value;
        public Color GetColor(string name) => _colors.GetValueOrDefault(name);

        protected internal override void OnCloned()
        {
            base.OnCloned();
            _floats = new Dictionary<string, float>(_floats);
            _colors = new Dictionary<string, Color>(_colors);
        }
    }
}
