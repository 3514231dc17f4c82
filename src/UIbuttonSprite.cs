/*
 * Swaps tweenTarget's sprite to spriteName[1] while pressed and back to spriteName[0] otherwise,
 * resetting to spriteName[0] on start, enable and disable, and plays the menu sound on click;
 * spriteName needs at least two entries.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Scale")]
public class UIbuttonSprite : MonoBehaviour
{
	/// <summary>
	///Act on targer UIsprite.
	/// </summary>

	public UISprite tweenTarget;

	public string[] spriteName;

	public bool onState = true;

	bool mStarted = false;

	bool mHighlighted = false;

	void Start ()
	{
		if (!mStarted)
		{
			mStarted = true;
			tweenTarget.spriteName = spriteName[0];
		}
	}

	void OnEnable ()
	{
		tweenTarget.spriteName = spriteName[0];
	}

	void OnDisable()
	{
		if (mStarted && tweenTarget != null)
		{
			tweenTarget.spriteName = spriteName[0];
		}
	}

	void OnPress (bool isPressed)
	{

		if (enabled)
		{
			// A press can arrive before Start has run, so Start is forced here to set the flag.
			if (!mStarted) Start();
			if (isPressed)
			{
				tweenTarget.spriteName = spriteName[1];
			}
			else
			{
				tweenTarget.spriteName = spriteName[0];
			}
		}
	}

	void OnClick () { SoundManager.PlaySound(SoundEnum.SND_MENU_BUTTON, 1f); }
}
