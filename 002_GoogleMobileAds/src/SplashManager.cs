/*
 * Holds a splash scene for a second, then enables the ads component and loads the next scene,
 * advancing at most one state per frame.
 */
using UnityEngine;

public class SplashManager : MonoBehaviour 
{
	private enum STATE
	{
		LIMBO,
		HOLDING,
		AUTHENTICATING,
		INITIALIZING_ADS,
		LOADING,
	}


	private STATE 					_state				= STATE.LIMBO;
	private float					_timeToGo			= 0f;
	private float					_holdTime			= 1.0f;

	[SerializeField]private string	_levelToLoad		= "main_menu";

	[SerializeField]private Authenticate _authenticate;
	[SerializeField]private UniAds	_ads;

	private	bool					_authenticateDone	= false;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(_state)
		{
		case STATE.LIMBO:
			// Hold time is measured from this frame.
			_timeToGo = Time.timeSinceLevelLoad + _holdTime;
			if(_authenticate != null)
			{
				// Subscribed only when an Authenticate object is assigned.
				_authenticate.OnDone += OnAuthenticateDone;
			}
			_state = STATE.HOLDING;
			break;
		case STATE.HOLDING:
			if(Time.timeSinceLevelLoad >= _timeToGo)
			{
				_state = STATE.AUTHENTICATING;
			}
			break;
		case STATE.AUTHENTICATING:
			_authenticateDone = false;
			// The ads component is enabled one frame before the next scene is loaded.
			_ads.enabled = true;
			_state = STATE.INITIALIZING_ADS;
		break;
		case STATE.INITIALIZING_ADS:
			// LOADING has no case, so the manager idles until the scene switches.
			Application.LoadLevel(_levelToLoad);
			_state = STATE.LOADING;
			break;
		}
	}

	private void OnAuthenticateDone()
	{
		_authenticateDone = true;
	}
}
