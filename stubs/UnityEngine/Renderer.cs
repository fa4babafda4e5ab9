// Stand-in for Unity's Renderer: draw settings and a material that each renderer copies on first use.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private static readonly Material DefaultMaterial = new Material(Shader.Find("Sprites/Default"));
        private bool _ownsMaterial;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; } = DefaultMaterial;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        /// <summary>
        /// This renderer's own copy of sharedMaterial, made on first get. A set value becomes the shared
        /// material, copied again on the next get.
        /// </summary>
        public Material material
        {
            get
            {
                if (!_ownsMaterial && sharedMaterial != null)
                {
                    sharedMaterial = Instantiate(sharedMaterial);
                    _ownsMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                _ownsMaterial = false;
            }
        }

        protected internal override void OnCloned()
        {
            base.OnCloned();
            _ownsMaterial = false;
        }
    }
}
