/*
 * Holds a scene until the continue button is released or WaitTime seconds have passed since the
 * scene loaded, then loads LevelToLoad once and does nothing more.
 */
using UnityEngine;

using Ixrito.UI;

public class Load : MonoBehaviour {
	private enum STATE { LIMBO = 0, WAITING, LOADING };
	private STATE _state;

	[SerializeField]
	private Touch _continueButton;

	private bool _continue;
	private float _timeToContinue;

	public float WaitTime = 5.0f;
	public string LevelToLoad = string.Empty;
	
	private void Start () {	
	}

	private void Update () {
		switch (_state) {
			case STATE.LIMBO : {
				_continue = false;
				_continueButton.OnUp += OnContinue;			
				// With WaitTime 5 the level loads at 5 seconds of scene time, unless the button is
				// released sooner.
				_timeToContinue = Time.timeSinceLevelLoad + WaitTime;
				_state = STATE.WAITING;
				break;
			}
			case STATE.WAITING : {
				if (_continue || Time.timeSinceLevelLoad >= _timeToContinue) {
					Application.LoadLevel(LevelToLoad);
					_state = STATE.LOADING;
				}
				break;
			}
			case STATE.LOADING : {
				break;
			}
		}
	}

	private void OnContinue() {
		_continue = true;
	}
}
