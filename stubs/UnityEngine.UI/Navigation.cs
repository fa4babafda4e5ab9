// Stand-in for Unity's UI Navigation: which Selectable gets the selection when moving up, down, left or right.
namespace UnityEngine.UI
{
    public struct Navigation
    {
        public Selectable selectOnUp { get; set; }

        public Selectable selectOnDown { get; set; }

        public Selectable selectOnLeft { get; set; }

        public Selectable selectOnRight { get; set; }
    }
}
