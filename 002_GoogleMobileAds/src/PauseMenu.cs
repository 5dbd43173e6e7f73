/*
 * Lets the player pick a level from 1 to MaxLevel and leave the menu. Each touch button's OnUp
 * handler, hooked in Start, only records a request. Update applies at most one request per frame
 * through the SelectedLevel setter, which clamps the value and rewrites the text mesh. Back, or
 * the Escape key, hands the chosen level to OnBack, and the main menu button raises OnMainMenu.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour 
{
    [SerializeField]
    private Ixrito.UI.Touch _mainMenuButton;
    
    [SerializeField]
    private Ixrito.UI.Touch _backButton;
    
    [SerializeField]
    private Ixrito.UI.Touch _highscoreButton;
    
    [SerializeField]
    private Ixrito.UI.Touch _levelInc;
    
    [SerializeField]
    private Ixrito.UI.Touch _levelIncByTen;
    
    [SerializeField]
    private Ixrito.UI.Touch _levelDec;
    
    [SerializeField]
    private Ixrito.UI.Touch _levelDecByTen;

    [SerializeField]
    private TextMesh    _level;

    public System.Action<int>   OnBack;
    public System.Action        OnMainMenu;

    public int          MaxLevel = 10;
    private int         _selectedLevel;
    private bool        _levelIncrease;
    private bool        _levelDecrease;
    /// <summary>
    /// Step for the pending change. Both flags share it, so the last button pressed before Update
    /// sets its value.
    /// </summary>
    private int         _amount;

    public int SelectedLevel
    {
        get { return _selectedLevel; }
        set 
        { 
            // Clamps to 1..MaxLevel. From 5, a step of -10 gives -5 and stores 1; from 8 with
            // MaxLevel 10, a step of +10 gives 18 and stores 10.
            if(value <= 0)
                _selectedLevel = 1;
            else if(value > MaxLevel)
                _selectedLevel = MaxLevel;
            else
                _selectedLevel = value;

            _level.text = "SELECT LEVEL\n" + _selectedLevel;
        }
    }

    private void Start ()
    {
        _backButton.OnUp        += this.OnBackButton;
        _mainMenuButton.OnUp    += this.OnMainMenuButton;
        _levelInc.OnUp          += this.OnLevelIncButton;
        _levelIncByTen.OnUp     += this.OnLevelIncTenButton;
        _levelDec.OnUp          += this.OnLevelDecButton;
        _levelDecByTen.OnUp     += this.OnLevelDecTenButton;
        _highscoreButton.OnUp   += this.OnHighscoreButton;
    }

    private void Update ()
    {
        // When both are pending, increase wins and the decrease runs on the next frame. Escape is
        // only read on a frame with no pending change.
        if(_levelIncrease)
        {
            _levelIncrease  = false;
            SelectedLevel   = _selectedLevel + _amount;
        }
        else if(_levelDecrease)
        {
            _levelDecrease  = false;
            SelectedLevel   = _selectedLevel - _amount;
        }
        else if(Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButton();
        }
    }
    
    private void OnMainMenuButton ()
    { 
        if(OnMainMenu != null)
        {
            OnMainMenu();
        }
    }
    
    private void OnBackButton ()
    { 
        if(OnBack != null)
        {
            OnBack(SelectedLevel);
        }
    }

    private void OnLevelIncButton ()
    {
        _levelIncrease = true;
        _amount         = 1;
    }
    
    private void OnLevelIncTenButton ()
    {
        _levelIncrease = true;
        _amount         = 10;
    }
    
    private void OnLevelDecButton ()
    {
        _levelDecrease = true;
        _amount         = 1;
    }
    
    private void OnLevelDecTenButton ()
    {
        _levelDecrease = true;
        _amount         = 10;
    }

    private void OnHighscoreButton ()
    {
        Leaderboards.ShowLeaderboards(true);
    }
}
