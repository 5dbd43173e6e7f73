/*
 * Drives the game-over screen, turning button releases into actions that the owning code
 * subscribes to, and handles leaderboards, sharing and the reward-video button itself. Start hooks
 * each Touch's OnUp to a private handler. The restart, continue, reward and main-menu handlers
 * forward to the matching public Action if one is set. The highscore button opens the
 * leaderboards, and share posts the score stored by SetShareScore.
 */
using UnityEngine;
using Ixrito.UI;
using UnityEngine.Advertisements;

public class GameOverMenu: MonoBehaviour {
    [SerializeField]
    private Touch _restart;
    [SerializeField]
    private Touch _continue;
    [SerializeField]
    private Touch _continueReward;
    [SerializeField]
    private Touch _mainMenu;
    [SerializeField]
    private Touch _highScore;
    [SerializeField]
    private Touch _share;
    [SerializeField]
    private TextMesh _shareScore;
    [SerializeField]
    private FacebookTest _facebook;

    public System.Action OnRestart;
    public System.Action OnContinue;
    public System.Action OnContinueReward;
    public System.Action OnMainMenu;

    private int _score;

    private void Start() {
        _restart.OnUp     += OnRestartButton;
        _continue.OnUp    += OnContinueButton;
        _continueReward.OnUp += OnContinueRewardButton;
        _mainMenu.OnUp    += OnMainMenuButton;
        _highScore.OnUp   += OnHighscore;
        _share.OnUp += OnShare;
    }

    private void Update() {
	}

    private void OnRestartButton() {
        if (OnRestart != null)
            OnRestart();
    }

    private void OnContinueButton() {
        if (OnContinue != null)
            OnContinue();
    }

    private void OnContinueRewardButton() {
        if (OnContinueReward != null)
            OnContinueReward();
    }

    private void OnMainMenuButton() {
        if (OnMainMenu != null)
            OnMainMenu();
    }

    private void OnHighscore() {
        Leaderboards.ShowLeaderboards(true);
    }

    private void OnShare() {
        _facebook.ShareToFacebook("I'm playing Pop The Sub", "Can you beat my score?", "MY SCORE: " + _score);
    }

    public void ShowRewardButton(bool show) {
        // The reward button appears only when asked for and Unity Ads is supported, initialized
        // and has the CONTINUE zone ready, so it stays hidden while no video for that zone is
        // ready.
        _continueReward.gameObject.SetActive(show && Advertisement.isSupported && Advertisement.isInitialized && Advertisement.IsReady(UniAds.CONTINUE));
    }

    public void SetShareScore(int score) {
        _score = score;
        _shareScore.text = "SCORE: " + score + "\n";
    }
}
