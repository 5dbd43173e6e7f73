/*
 * Runs a round-based tap game as a per-frame state machine. Handlers for the dial, UI and ad
 * objects only set boolean flags, and Update reads them in the current state, acts, clears them
 * and moves on, so every transition happens inside Update. A run starts at level 1 with full
 * lives. Each level needs as many pops as its number, and each failure costs a life. Losing the
 * last life leads through an optional ad to a game-over menu that offers continue, restart, a
 * rewarded continue or the main menu. The high score and the highest level reached are kept in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Ixrito.Ads;
using Ixrito.UI;

public class PopGame : MonoBehaviour 
{
	/// <summary>
	/// Each value names what Update does this frame; play runs from level setup through PLAYING to
	/// the win or life-lost branch and back to INITIALIZING_LEVEL.
	/// </summary>
	private enum STATE
	{
		LIMBO,
		SELECTING_LEVEL,
		INITIALIZING_LEVEL,
		INITIALIZING_DIAL,
		WAITING_FOR_START,
		PLAYING,
		WIN_ANIMATION_PRE_DELAY,
		SHOWING_WIN_ANIMATION,
		SHOWING_WIN_SCREEN,
		LIFE_LOST,
		GAME_OVER,
		SHOWING_GAME_OVER_MENU,
		SHOWING_AD,
		SHOWING_REWARDED_AD,
		SHOWING_PAUSE_MENU,
		LOADING_MAIN_MENU,
	}

	#region data
	/// <summary>
	/// PlayerPrefs keys; an unset high score reads as 0 and an unset max level as 1.
	/// </summary>
	private string _highScoreKey = "POP_HIGHSCORE";
	private string _maxLevelKey = "POP_MAX_LEVEL";

	/// <summary>
	/// Static, so it survives scene reloads; it counts game overs toward the AdMob interstitial
	/// branch, which runs once it reaches 3 and resets it to 0.
	/// </summary>
	private static int _retries = 0;

	[SerializeField]private AdMob _ads;

	[SerializeField]private Camera _camera;
	[SerializeField]private Color _normalColor;
	[SerializeField]private Color _winColor;
	[SerializeField]private Color _loseColor;

	[SerializeField]private PopDistance	_popDial;
	[SerializeField]private AnimalDial	_animalDial;
	[SerializeField]private GameObject	_levelClearedMessage;
	[SerializeField]private GameObject	_levelFailedMessage;

	[SerializeField]private GameObject	_target;
	[SerializeField]private GameObject	_needle;

	/// <summary>
	/// Seconds of splash after a win, also used as the pause after a lost life.
	/// </summary>
	private float _winAnimationTime = 2.0f;
	/// <summary>
	/// Seconds the game-over message stays before an ad or the menu.
	/// </summary>
	private float _gameOverTime = 2.0f;
	/// <summary>
	/// Deadline measured on Time.timeSinceLevelLoad for the timed states.
	/// </summary>
	private float _timeToContinue;

	[SerializeField]private int			_currentLevel = 0;

	[SerializeField]private Ixrito.UI.Touch	_tapArea;

	[SerializeField]private GameObject	_splash;
	#endregion

	[SerializeField]private STATE _state = STATE.LIMBO;
	/// <summary>
	/// Flags set by event handlers and consumed by Update; they are cleared by the state that reads
	/// them, by ResetButtonInputs, or by INITIALIZING_DIAL.
	/// </summary>
	private bool				_dialReady			= false;
	private bool				_pop				= false;
	private bool				_cleared			= false;
	private bool				_failed				= false;
	private bool				_restart			= false;
	private bool				_continue			= false;
	private bool				_continueReward		= false;
	private bool				_mainMenu			= false;

	private bool				_pause				= false;
	private bool				_resume				= false;
	/// <summary>
	/// Level picked in the pause menu, compared with _currentLevel on resume.
	/// </summary>
	private int					_newLevel			= 0;

	[SerializeField]private int					_score				= 0;
	/// <summary>
	/// Pops in the current attempt; added to _score on a win or a fail, while the HUD shows _score
	/// plus this value.
	/// </summary>
	private int					_levelScore			= 0;

	[SerializeField]private int				    _highScore			= 0;
	private int					_maxLevel			= 0;

	[SerializeField]private int					_maxLives			= 5;
	[SerializeField]private int					_lives;

	[SerializeField]private UIManager			_ui;

	/// <summary>
	/// A run's score must reach this for the game-over menu to offer the rewarded continue; runs
	/// below it get game-over ads.
	/// </summary>
	private int					_rewardScore		= 100;

	/// <summary>
	/// Set by Unity Ads result callbacks or the AdMob AdDone event; SHOWING_AD and
	/// SHOWING_REWARDED_AD wait on it.
	/// </summary>
	private bool				_adDone				= false;

	/// <summary>
	/// Static, so once the first game-over menu opens it stays false across scene loads; the first
	/// game over in a process never shows an ad.
	/// </summary>
	private static bool			_firstTime			= true;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A tap counts only when the click or touch ray hits a collider on layer 8 within 1000
		// units.
		bool tap = false;
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape acts like the pause button, but only WAITING_FOR_START responds to it.
			_pause = true;
		}

		if (Input.GetMouseButtonDown(0)) 
		{
			Ray ray = _camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000f)) 
			{
				if (hit.collider.gameObject.layer == 8)
				{
					tap = true;
				}
			}
		}

		switch(_state)
		{
		// Runs once per instance: it subscribes to dial, ad and UI events and loads saved
		// progress.
		case STATE.LIMBO:
			_popDial.OnPop				+= OnPop;
			_popDial.OnClearedPops 		+= OnCleared;
			_popDial.OnFailed 			+= OnFailed;
			_popDial.OnInitialized 		+= OnDialReady;
			_ads.AdDone					+= OnAdDone;
			_highScore = PlayerPrefs.GetInt(_highScoreKey, 0);
			_maxLevel = PlayerPrefs.GetInt(_maxLevelKey, 1);
			_camera.backgroundColor = _normalColor;

			_ui.OnPause			 		+= OnPause;
			_ui.OnBack			 		+= OnResume;

			AttachGameOverMenu();
			UpdateUI();
			_state = STATE.SELECTING_LEVEL;
			break;
		case STATE.SELECTING_LEVEL:
			_currentLevel = 1;
			_score = 0;
			_lives = _maxLives;
			_state = STATE.INITIALIZING_LEVEL;
			break;
		case STATE.INITIALIZING_LEVEL:
			_levelScore = 0;
			_camera.backgroundColor = _normalColor;
			// Level N needs N pops, and the countdown starts at N.
			_popDial.SetMaxPops(_currentLevel);
			_popDial.Initialize();
			_ui.SetCountDown(_currentLevel);
			UpdateUI();
			_state = STATE.INITIALIZING_DIAL;
			break;
		case STATE.INITIALIZING_DIAL:
			// Waits for the dial's OnInitialized callback before play is enabled.
			if(_dialReady)
			{
				_dialReady = false;
				_levelFailedMessage.SetActive(false);
				if(_animalDial != null)
					_animalDial.gameObject.SetActive(true);
				_ui.ShowPauseButton(true);
				_pop = false;
				_cleared = false;
				_failed = false;
				// Clears button flags left over from menus or an earlier Escape so they do not
				// fire in the new level.
				ResetButtonInputs();
				if(_target != null)
					_target.SetActive(true);
				if(_needle != null)
					_needle.SetActive(true);
				_state = STATE.WAITING_FOR_START;
			}
			break;
		case STATE.WAITING_FOR_START:
			// Pause wins over a tap that arrives in the same frame.
			if(_pause)
			{
				_pause = false;
				_ui.ShowPauseButton(false);
				_ui.ShowPauseMenu(true, _maxLevel, _currentLevel);
				ResetButtonInputs();
				_state = STATE.SHOWING_PAUSE_MENU;
			}
			else if(tap)
			{
				_ui.ShowPauseButton(false);
				_popDial.Go();
				_state = STATE.PLAYING;
			}
			break;
		case STATE.SHOWING_PAUSE_MENU:
			if(_resume)
			{
				_resume = false;
				// Picking a different level starts a new run there with zero score and full lives;
				// picking the same level only restarts it.
				if(_newLevel != _currentLevel)
				{
					_score = 0;
					_lives = _maxLives;
					_currentLevel = _newLevel;
				}
				_state = STATE.INITIALIZING_LEVEL;
				ResetButtonInputs();
				_ui.ShowPauseMenu(false, _maxLevel, _currentLevel);
			}
			else if(_mainMenu)
			{
				_mainMenu = false;
                Application.LoadLevel("main_menu");
				_state = STATE.LOADING_MAIN_MENU;
			}
			break;
		case STATE.PLAYING:
			// The tap goes to the dial; pops, clears and fails come back later through events that
			// set flags.
			if(tap)
			{
				_popDial.Tap();
			}
			if(_pop)
			{
				_pop = false;
				SoundManager.PlaySound(SoundManager.AUDIO_CLIP.RIGHT);
				_levelScore++;
				// Shows the pops left, e.g. level 3 after one pop shows 2.
				_ui.SetCountDown(_currentLevel - _levelScore);
				UpdateUI();
			}
			// Clear is checked before fail, so a clear wins when both flags are set in the same
			// frame.
			if(_cleared)
			{
				_score += _levelScore;
				_levelScore = 0;
				_cleared = false;
				SetHighScore();
				_camera.backgroundColor = _winColor;
				if(_animalDial != null)
					_animalDial.gameObject.SetActive(false);
				if(_target != null)
					_target.SetActive(false);
				if(_needle != null)
					_needle.SetActive(false);
				UpdateUI();
				_ui.ShowPauseButton(false);
				SoundManager.PlaySound(SoundManager.AUDIO_CLIP.UNDER_WATER_BOOM);
				// Win sequence: a 1 s pre-delay, then 2 s of splash and message, then the win
				// screen for 1 s or until a tap.
				_timeToContinue = Time.timeSinceLevelLoad + 1f;
				_state = STATE.WIN_ANIMATION_PRE_DELAY;
			}
			else if(_failed)
			{
				SoundManager.PlaySound(SoundManager.AUDIO_CLIP.WRONG);
				_failed = false;
				_score += _levelScore;
				_levelScore = 0;
				SetHighScore();
				// Lives can reach 0 here, and LIFE_LOST then moves on to GAME_OVER.
				_lives--;
				_camera.backgroundColor = _loseColor;
				if(_animalDial != null)
					_animalDial.gameObject.SetActive(false);
				if(_target != null)
					_target.SetActive(false);
				if(_needle != null)
					_needle.SetActive(false);
				_levelFailedMessage.SetActive(true);
				// Zero hides the countdown in UIManager.
				_ui.SetCountDown(0);
				UpdateUI();
				_ui.ShowPauseButton(false);
				_timeToContinue = Time.timeSinceLevelLoad + _winAnimationTime;
				_state = STATE.LIFE_LOST;
			}
			break;
		case STATE.WIN_ANIMATION_PRE_DELAY:
			if(Time.timeSinceLevelLoad >= _timeToContinue)
			{
				SoundManager.PlaySound(SoundManager.AUDIO_CLIP.WATER_SPLASH);
				_splash.SetActive(true);
				_timeToContinue = Time.timeSinceLevelLoad + _winAnimationTime;
				_levelClearedMessage.SetActive(true);
				_state = STATE.SHOWING_WIN_ANIMATION;
			}
			break;
		case STATE.SHOWING_WIN_ANIMATION:
			if(Time.timeSinceLevelLoad >= _timeToContinue)
			{
				_splash.SetActive(false);
				_timeToContinue = Time.timeSinceLevelLoad + 1f;
				_state = STATE.SHOWING_WIN_SCREEN;
			}
		break;
		case STATE.SHOWING_WIN_SCREEN:
			if(Time.timeSinceLevelLoad >= _timeToContinue || tap)
			{
				_levelClearedMessage.SetActive(false);
				// The next level needs one more pop; SetMaxLevel records it if it is the highest
				// reached.
				_currentLevel++;
				SetMaxLevel();
				_state = STATE.INITIALIZING_LEVEL;
			}
			break;
		case STATE.LIFE_LOST:
			// A tap skips the rest of the wait.
			if(Time.timeSinceLevelLoad >= _timeToContinue || tap)
			{
				if(_lives == 0)
				{
					_ui.ShowGameOver(true);
					_levelFailedMessage.SetActive(false);
					_timeToContinue = Time.timeSinceLevelLoad + _gameOverTime;
                    SoundManager.PlaySound(SoundManager.AUDIO_CLIP.GAME_OVER);
					_state = STATE.GAME_OVER;
				}
				else
				{
					_levelFailedMessage.SetActive(false);
					_state = STATE.INITIALIZING_LEVEL;
				}
			}
			break;
		case STATE.GAME_OVER:
			if(Time.timeSinceLevelLoad > _timeToContinue)
			{
				_adDone = false;
				// Counted on every game over and reset only when the interstitial branch runs.
				_retries++;
	            // Unity Ads is tried first, but only after the first game over of the process,
	            // only for a score below _rewardScore, and only when the placement is ready.
	            if (!_firstTime && _score < _rewardScore && 
					Advertisement.isSupported && 
					Advertisement.isInitialized && 
					Advertisement.IsReady(UniAds.GAME_OVER))
	            {

	                Advertisement.Show(UniAds.GAME_OVER, new ShowOptions
	                {
	                    resultCallback = result =>
	                    { 
	                        _adDone = true;
	                    }
	                });
	                _state = STATE.SHOWING_AD;
	            }
				else if(!_firstTime && _score < _rewardScore && _retries >= 3)
				{
					_retries = 0;
					_ads.RequestInterstitial(true);
					_state = STATE.SHOWING_AD;
				}
				else
				{
					// Otherwise the menu opens at once; with the default _rewardScore the reward
					// button appears only at 100 points or more.
					_firstTime = false;
					_ui.ShowGameOver(false);
					_ui.ShowGameOverMenu(true, _score >= _rewardScore);
					ResetButtonInputs();
					_ads.RequestInterstitial(false);
					_state = STATE.SHOWING_GAME_OVER_MENU;
				}
			}
			break;
		case STATE.SHOWING_AD:
			// Both ad paths end here once _adDone is set.
			if(_adDone)
			{
				_adDone = false;
				_ui.ShowGameOver(false);
				_ui.ShowGameOverMenu(true, _score >= _rewardScore);
				ResetButtonInputs();
				_state = STATE.SHOWING_GAME_OVER_MENU;
			}
			break;
		case STATE.SHOWING_GAME_OVER_MENU:
			// Continue and restart both reset score and lives, but only restart goes back to level
			// 1; continue replays the level where the run ended. These flags stay set until
			// INITIALIZING_DIAL calls ResetButtonInputs.
			if(_continue || _restart)
			{
				_score = 0;
				_lives = _maxLives;
				if(_restart)
				{
					_currentLevel = 1;
				}
				_ui.ShowGameOverMenu(false, false);
				_state = STATE.INITIALIZING_LEVEL;
			}
			else if(_continueReward)
			{
				_continueReward = false;
				_adDone = false;
                if (Advertisement.isSupported &&
                    Advertisement.isInitialized &&
                    Advertisement.IsReady(UniAds.CONTINUE))
                {
                    Advertisement.Show(UniAds.CONTINUE, new ShowOptions
                    {
                        resultCallback = result =>
                        { 
                            _adDone = true;
                        }
                    });
                }
				else
				{
					// With no ad available the continue is granted at once.
					_adDone = true;
				}
				// The rewarded path waits here for _adDone, which is already true if no ad was
				// shown.
				_state = STATE.SHOWING_REWARDED_AD;
			}
			else if(_mainMenu)
			{
				_mainMenu = false;
                Application.LoadLevel("main_menu");
				_state = STATE.LOADING_MAIN_MENU;
			}
			break;
		case STATE.SHOWING_REWARDED_AD:
			if(_adDone)
			{
				_adDone = false;
				// Unlike continue, the rewarded continue keeps the score and only restores lives.
				_lives = _maxLives;
				_ui.ShowGameOverMenu(false, false);
				_state = STATE.INITIALIZING_LEVEL;
			}
			break;
		}
	}

	/// <summary>
	/// Only a new best is saved and submitted, so calling this after every win or fail changes
	/// nothing otherwise.
	/// </summary>
	void SetHighScore()
	{
		if(_score > _highScore)
		{
			_highScore = _score;
			PlayerPrefs.SetInt(_highScoreKey, _highScore);
			Leaderboards.SubmitScore(0, _highScore);
		}
	}

	/// <summary>
	/// Stores the highest level reached, which the pause menu uses as its MaxLevel.
	/// </summary>
	void SetMaxLevel()
	{
		if(_currentLevel > _maxLevel)
		{
			_maxLevel = _currentLevel;
			PlayerPrefs.SetInt(_maxLevelKey, _maxLevel);
		}
	}

	/// <summary>
	/// Dial callbacks only set flags; Update acts on them in PLAYING or INITIALIZING_DIAL.
	/// </summary>
	private void OnPop()		{ _pop		= true;		}
	private void OnCleared()	{ _cleared	= true;		}
	private void OnFailed()		{ _failed	= true;		}
	private void OnDialReady()	{ _dialReady = true;	}

	/// <summary>
	/// Pushes every HUD value; the shown score includes the pops of the level in progress.
	/// </summary>
	private void UpdateUI()
	{
		_ui.SetHighscore(_highScore);
		_ui.SetLevel(_currentLevel);
		_ui.SetLives(_lives);
		_ui.SetScore(_score + _levelScore);
	}

	#region Game Over Menu
	/// <summary>
	/// Called once from LIMBO; the main-menu buttons of both the game-over menu and the pause menu
	/// arrive through UIManager.OnMainMenu.
	/// </summary>
	private void AttachGameOverMenu()
	{
		_ui.OnGameOverContinue			+= OnContinue;
		_ui.OnGameOverContinueReward	+= OnContinueReward;
		_ui.OnGameOverRestart			+= OnRestart;
		_ui.OnMainMenu					+= OnMainMenu;
	}

	private void OnRestart()
	{
		_restart = true;
	}

	private void OnContinue()
	{
		_continue = true;
	}

	private void OnContinueReward()
	{
		_continueReward = true;
	}

	private void OnMainMenu()
	{
		_mainMenu = true;
	}
	#endregion

	/// <summary>
	/// Clears the menu and pause flags but leaves the dial and ad flags alone.
	/// </summary>
	private void ResetButtonInputs()
	{
		_restart		= false;
		_continue		= false;
		_continueReward	= false;
		_mainMenu		= false;
		_pause			= false;
		_resume			= false;
	}

	private void OnPause()
	{
		_pause = true;
	}

	/// <summary>
	/// Receives the level chosen in the pause menu; SHOWING_PAUSE_MENU handles it.
	/// </summary>
	private void OnResume(int newLevel)
	{
		_newLevel = newLevel;
		_resume = true;
	}

	/// <summary>
	/// AdMob AdDone handler; it shares _adDone with the Unity Ads callbacks.
	/// </summary>
	private void OnAdDone()
	{
		_adDone = true;
	}
}
