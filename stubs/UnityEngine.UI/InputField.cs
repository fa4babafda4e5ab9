// Stand-in for Unity's UI InputField: a text control that invokes onValueChanged when its text changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        // A field read at each change, so swapping it sets text silently.
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        private string _text = "";

        public string text
        {
            get { return _text; }
            set
            {
                if (_text == value)
                {
                    return;
                }
                _text = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
