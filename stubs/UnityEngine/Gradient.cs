// Stand-in for Unity's Gradient: its colour keys, handed out and taken in as copies as Unity does.
namespace UnityEngine
{
    public class Gradient
    {
        private GradientColorKey[] _colorKeys = new GradientColorKey[0];

        public GradientColorKey[] colorKeys
        {
            get { return (GradientColorKey[])_colorKeys.Clone(); }
            set { _colorKeys = (GradientColorKey[])value.Clone(); }
        }
    }
}
