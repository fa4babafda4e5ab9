/*
 * Provides a full-screen pixel rectangle and extension methods that set a Slider, Toggle or
 * InputField value without notifying its onValueChanged listeners. Each method swaps in a
 * listener-free event, assigns the value, then restores the original event.
 */
using UnityEngine;

public static class GameViewHelper
{
    public static Rect GetRect()
    {
        return new Rect( 0,0,Screen.width,Screen.height );
    }
}

public static class UIEventSyncExtensions{

	private static UnityEngine.UI.Slider.SliderEvent emptySliderEvent = new UnityEngine.UI.Slider.SliderEvent();
	public static void SetValue(this UnityEngine.UI.Slider instance,float value){
		var previous = instance.onValueChanged;
		// The shared empty event has no listeners, so the assignment below triggers nothing.
		instance.onValueChanged = emptySliderEvent;
		instance.value = value;
		// Restoring afterwards means only this one assignment is silenced.
		instance.onValueChanged = previous;
	}

	private static UnityEngine.UI.Toggle.ToggleEvent emptyToggleEvent = new UnityEngine.UI.Toggle.ToggleEvent();
	public static void SetValue(this UnityEngine.UI.Toggle instance,bool value){
		var previous = instance.onValueChanged;
		instance.onValueChanged = emptyToggleEvent;
		instance.isOn = value;
		instance.onValueChanged = previous;
	}

	private static UnityEngine.UI.InputField.OnChangeEvent emptyInputFieldEvent = new UnityEngine.UI.InputField.OnChangeEvent();
	public static void SetValue(this UnityEngine.UI.InputField instance,string value){
		var previous = instance.onValueChanged;
		instance.onValueChanged = emptyInputFieldEvent;
		instance.text = value;
		instance.onValueChanged = previous;
	}

}
