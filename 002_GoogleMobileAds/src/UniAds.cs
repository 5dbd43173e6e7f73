/*
 * Keeps Unity Ads initialized across scenes. The object survives scene loads, and every 10 seconds
 * of level time it retries initialization with the Android app ID while the service is not
 * initialized.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UniAds : MonoBehaviour {
	public static string GAME_OVER = "defaultZone";
	public static string CONTINUE  = "rewardedVideoZone";

    [SerializeField]
    private string _androidAppID = string.Empty;

    [SerializeField]
    private string _iosAppID = string.Empty;

	private float _timeToRefresh = 0;
	private float _refreshTime   = 10f;

	private void Start () {
		Object.DontDestroyOnLoad(gameObject);
		_timeToRefresh = Time.timeSinceLevelLoad;
	}
	
	private void Update() {
		// Level time restarts on each scene load but the deadline carries over, so after a scene
		// change the next attempt can wait longer than 10 seconds.
		if (Time.timeSinceLevelLoad >= _timeToRefresh) {
			_timeToRefresh = Time.timeSinceLevelLoad + _refreshTime;

			InitAds();
		}
	}

	public void InitAds() {
        if (Advertisement.isSupported && !Advertisement.isInitialized) {
            Advertisement.Initialize(_androidAppID, false);
        }
    }
}
