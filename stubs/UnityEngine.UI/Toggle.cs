// Stand-in for Unity's UI Toggle: an on/off control that invokes onValueChanged when isOn changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        // A field read at each change, so swapping it sets isOn silently.
        public ToggleEvent onValueChanged = new ToggleEvent();

        private bool _isOn;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                {
                    return;
                }
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
