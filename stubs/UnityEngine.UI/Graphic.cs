// Stand-in for Unity's UI Graphic: the colour and material of a UI element and the Canvas it sits under.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        private static Material defaultMaterial;

        private Color _color = Color.white;
        private Material _material;

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        /// <summary>
        /// Until one is set, every graphic returns the same default UI material.
        /// </summary>
        public virtual Material material
        {
            get
            {
                if (_material != null)
                {
                    return _material;
                }
                if (defaultMaterial == null)
                {
                    defaultMaterial = new Material(Shader.Find("UI/Default"));
                }
                return defaultMaterial;
            }
            set { _material = value; }
        }
    }
}
