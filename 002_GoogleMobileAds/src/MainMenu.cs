/*
 * Runs the main menu. The start button loads the "loading" scene, and the other buttons open the
 * developer's store page or the leaderboards, signing in first if needed. Escape quits.
 */
using UnityEngine;
using Ixrito.UI;

public class MainMenu : MonoBehaviour {
    //-------------------------------------Member variables
    [SerializeField]
    private Touch _startButton;
    [SerializeField]
    private Touch _moreGames;
    [SerializeField]
    private Touch _highscore;

    private bool _quitting = false;

    //------------------------------------Private methods
    private void Start() {
        _startButton.OnUp  += OnStart;
        _moreGames.OnUp    += OnMoreGames;
        _highscore.OnUp    += OnHighscore;
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // The flag makes Escape call Application.Quit only once, even if the key is pressed
            // again before the app closes.
            if (!_quitting) {
                _quitting = true;
                Application.Quit();
            }
        }
    }

    private void OnStart() {
        Application.LoadLevel("loading");
    }

    private void OnMoreGames() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    private void OnHighscore() {
        Leaderboards.ShowLeaderboards(true);
    }
}
