/*
 * Shows an on/off sound icon and flips the saved sound setting when the button is released. The
 * first Update picks the icon from SoundManager.IsSoundOn. After that, each release sets a flag
 * that the next Update turns into SetSound and a renderer swap.
 */
using UnityEngine;
using Ixrito.UI;

public class SoundToggle : MonoBehaviour 
{
	private enum STATE
	{
		LIMBO,
		ON,
		OFF,
	}


	[SerializeField]Ixrito.UI.Touch	_button;
	[SerializeField]Renderer _on;
	[SerializeField]Renderer _off;

	private bool			_toggle = false;

	private STATE 	_state = STATE.LIMBO;
	// Use this for initialization
	void Start () 
	{
		_button.OnUp += Toggle;
	}

	/// <summary>
	/// Unsubscribes so the button no longer calls into a destroyed toggle.
	/// </summary>
	void OnDestroy()
	{
		_button.OnUp -= Toggle;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(_state)
		{
			case STATE.LIMBO:
				if(SoundManager.IsSoundOn)
				{
					_on.enabled = true;
					_off.enabled = false;
					_state = STATE.ON;
				}
				else
				{
					_on.enabled = false;
					_off.enabled = true;
					_state = STATE.OFF;
				}
				break;
			case STATE.ON:
			// A flag is consumed only in ON or OFF, so a release before the first Update is
			// handled once the state is known.
			if(_toggle)
			{
				_toggle = false;
				_on.enabled = false;
				_off.enabled = true;
				SoundManager.SetSound(false);
				_state = STATE.OFF;
			}
			break;
			case STATE.OFF:
			if(_toggle)
			{
				_toggle = false;
				_on.enabled = true;
				_off.enabled = false;
				SoundManager.SetSound(true);
				_state = STATE.ON;
			}
			break;
		}
	}

	private void Toggle()
	{
		_toggle = true;
	}
}
