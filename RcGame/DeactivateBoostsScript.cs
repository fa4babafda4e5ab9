/*
 * At level start, disables the left, right or both boost buttons on the playing canvas according
 * to option; NONE leaves both available.
 */
using UnityEngine;

public class DeactivateBoostsScript : LevelSerializable
{
	public enum BoostOption
	{
		NONE,
		BOTH,
		LEFT,
		RIGHT
	}

	public BoostOption option;
	
	public override void BeginPlay()
	{
		PlayingCanvasScript canvas = Singleton<UIDisplayScript>.Instance.GetPlayingCanvasScript();

		// NONE has no case, so it passes through the switch and changes nothing.
		switch (option)
		{
			case BoostOption.BOTH:
			{
				canvas.SetAvailability(PlayingCanvasScript.UIElements.LEFT, false);
				canvas.SetAvailability(PlayingCanvasScript.UIElements.RIGHT, false);
				break;
			}
			case BoostOption.LEFT:
			{
				canvas.SetAvailability(PlayingCanvasScript.UIElements.LEFT, false);
				break;
			}
			case BoostOption.RIGHT:
			{
				canvas.SetAvailability(PlayingCanvasScript.UIElements.RIGHT, false);
				break;
			}
		}
	}
}
