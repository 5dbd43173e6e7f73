/*
 * Keeps the game scene's HUD and menus and relays their button events to PopGame through public
 * Action fields. Start wires the game-over menu, pause button and pause menu to private relays.
 * Each relay invokes its Action only when it has a subscriber. PopGame calls the setter and show
 * methods to update numbers, life icons and menus.
 */
using UnityEngine;

public class UIManager : MonoBehaviour 
{
	public System.Action			OnGameOverRestart;
	public System.Action			OnGameOverContinue;
	public System.Action			OnGameOverContinueReward;
	public System.Action			OnMainMenu;

	public System.Action			OnPause;
	/// <summary>
	/// Carries the level chosen in the pause menu.
	/// </summary>
	public System.Action<int>		OnBack;

	[SerializeField]MeshNumber		_highscore;
	[SerializeField]MeshNumber		_score;
	[SerializeField]MeshNumber		_level;
	/// <summary>
	/// One icon per life; lives beyond the array length are not shown.
	/// </summary>
	[SerializeField]GameObject[]	_lives;
	[SerializeField]MeshNumber		_countdown;

	[SerializeField]GameObject		_gameOverMessage;
	[SerializeField]GameOverMenu	_gameOverMenu;
	[SerializeField]PauseMenu		_pauseMenu;


	[SerializeField]Ixrito.UI.Touch	_pauseButton;
	// Use this for initialization
	void Start () 
	{
		_gameOverMenu.OnContinue		+= GameOverContinue;
		_gameOverMenu.OnContinueReward	+= GameOverContinueReward;
		_gameOverMenu.OnRestart			+= GameOverRestart;
		_gameOverMenu.OnMainMenu		+= MainMenu;

		_pauseButton.OnUp				+= OnPauseButton;
		_pauseMenu.OnBack				+= OnPauseMenuBackButton;
		// The main-menu buttons of both menus go through the same OnMainMenu.
		_pauseMenu.OnMainMenu			+= MainMenu;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void SetHighscore(int highscore)
	{
		_highscore.SetNumber(highscore); 
	}

	public void SetScore(int score)	
	{ 
		// Keeps the game-over menu's share score in step with the HUD score.
		_gameOverMenu.SetShareScore(score);
		_score.SetNumber(score);		 
	}

	public void SetLives(int lives)
	{
		// Shows the first lives icons, e.g. 3 lives with 5 icons leaves icons 0–2 active and 3–4
		// hidden.
		for(int ii = 0; ii < _lives.Length; ii++)
		{
			if(ii < lives)
			{
				_lives[ii].SetActive(true);
			}
			else
			{
				_lives[ii].SetActive(false);
			}
		}
	}

	public void SetLevel(int level) 
	{
		_level.SetNumber(level);
	}

	public void SetCountDown(int value)
	{
		// Zero hides the countdown instead of showing 0.
		if(value == 0)
		{
			_countdown.gameObject.SetActive(false);
		}
		else
		{
			_countdown.gameObject.SetActive(true);
			_countdown.SetNumber(value);
		}
	}

	public void ShowGameOver(bool show)
	{
		_gameOverMessage.SetActive(show);
	}

	public void ShowGameOverMenu(bool show, bool showReward)
	{
		_gameOverMenu.gameObject.SetActive(show);
		// Reward button visibility is set even when the menu is being hidden.
		_gameOverMenu.ShowRewardButton(showReward);
	}

	private void GameOverRestart()
	{
		if(OnGameOverRestart != null) OnGameOverRestart();
	}

	private void GameOverContinue()
	{
		if(OnGameOverContinue != null) OnGameOverContinue();
	}

	private void GameOverContinueReward()
	{
		if(OnGameOverContinueReward != null) OnGameOverContinueReward();
	}

	private void MainMenu()
	{
		if(OnMainMenu != null) OnMainMenu();
	}

	private void OnPauseButton()
	{
		if(OnPause != null) OnPause();
	}

	public void ShowPauseButton(bool show)	{ _pauseButton.gameObject.SetActive(show);	}

	public void ShowPauseMenu(bool show, int maxLevel, int currentLevel)
	{
		// The level limits and selection are set before activation so the menu opens with them.
		_pauseMenu.MaxLevel		 = maxLevel;
		_pauseMenu.SelectedLevel = currentLevel;
		_pauseMenu.gameObject.SetActive(show);
	}

	private void OnPauseMenuBackButton(int newLevel)
	{
		if(OnBack != null) OnBack(newLevel);
	}
}
