/*
 * Base for selection buttons: when activated and no theme transition is running, a mouse press
 * plays the UI sound, then calls the subclass callback.
 */
using UnityEngine;

public abstract class AbstractSelectionButton : MonoBehaviour
{
	public int    num;
	public bool   IsActivated;

	public abstract void InitButton (int number);
	public abstract void OnMouseDownCallback ();

	public void OnMouseDown () {
		if (IsActivated && !Singleton<ThemesManager>.Instance.isTransitioning) {
			SoundManager.Instance.PlayAudioById (SoundManager.SOUND_UI_NEXT1, false);
			OnMouseDownCallback();
		}
	}
}
