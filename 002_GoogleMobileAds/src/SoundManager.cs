/*
 * Plays short sound effects through a single scene instance reached by static methods, and stores
 * the sound and music on/off flags in PlayerPrefs. Start creates one AudioSource per clip, so each
 * AUDIO_CLIP value plays on its own source. Replaying a clip restarts it, while different clips
 * can overlap.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public enum AUDIO_CLIP
	{
		GAME_OVER,
		RIGHT,
		WRONG,
		SUCCESS,
		WATER_SPLASH,
        UNDER_WATER_BOOM,
	}

	private static SoundManager 		_instance;

	/// <summary>
	/// Indexed by the AUDIO_CLIP value, so the order here must match the enum and cover every value
	/// played.
	/// </summary>
	[SerializeField]private AudioClip[]	_clips;
	private AudioSource[]				_source;

	private static string SOUND_STATUS = "IXRITO_SOUND";
	private static string MUSIC_STATUS = "IXRITO_MUSIC";

    public static bool IsSoundOn
    {
        get
        {
            // Reads as on when the key was never saved.
            return PlayerPrefs.GetInt(SOUND_STATUS, 1) == 1;
        }
    }

	public static bool IsMusicOn
	{
		get
		{
			return PlayerPrefs.GetInt(MUSIC_STATUS, 1) == 1;
		}
	}

	public static void SetSound(bool on)
    {
        // Mutes or unmutes all audio through the listener's global volume and saves the choice at
        // once.
        AudioListener.volume = on ? 1.0f : 0.0f;
        PlayerPrefs.SetInt(SOUND_STATUS, on ? 1 : 0);
		PlayerPrefs.Save();
    }

	public static void SetMusic(bool on)
	{
		AudioListener.volume = on ? 1.0f : 0.0f;
		PlayerPrefs.SetInt(MUSIC_STATUS, on ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static bool ToggleSound()
	{
		bool on = IsSoundOn;
		SetSound(!on);
		return !on;
	}

	// Use this for initialization
	void Start () 
	{
		_instance = this;
        // Applies the saved setting on scene start.
        SetSound(IsSoundOn);
		_source = new AudioSource[_clips.Length];
		for(int ii = 0; ii < _clips.Length; ii++)
		{
			_source[ii] = gameObject.AddComponent<AudioSource>();
		}
	}

	void OnDestroy()
	{
		_instance = null;
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	public static void PlaySound(AUDIO_CLIP clip)
	{
		// Calls made before Start or after destruction do nothing.
		if(_instance != null)
		{
			_instance._source[(int)clip].clip = _instance._clips[(int)clip];
			_instance._source[(int)clip].Play();
		}
	}

	public static void StopSound(AUDIO_CLIP clip)
	{
		if(_instance != null)
		{
			_instance._source[(int)clip].Stop();
		}
	}
}
