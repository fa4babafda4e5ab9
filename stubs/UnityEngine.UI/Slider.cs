// Stand-in for Unity's UI Slider: a value control that invokes onValueChanged when its value changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        // A field read at each change, so swapping it sets value silently.
        public SliderEvent onValueChanged = new SliderEvent();

        private float _value;

        public float value
        {
            get { return _value; }
            set
            {
                if (_value == value)
                {
                    return;
                }
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
