/*
 * Runs a Google Play Games sign-in on request and fires OnDone when it finishes, using a small
 * per-frame state machine. Go raises a flag that Update uses up in IDLE; so does the first Start
 * of any instance that has _autoGo set. An existing session, or the sign-in callback whatever its
 * result, marks the attempt done. AUTHENTICATING then invokes OnDone and returns to IDLE.
 */
using UnityEngine;

public class Authenticate: MonoBehaviour {
    //-------------------------------------------Member Variables
    private enum STATE : int { LIMBO = 0, IDLE, AUTHENTICATING };
    
    private STATE _state;
    public System.Action OnDone;
    private bool _done = false;
    private bool _go = false;

    /// <summary>
    /// Static, so the automatic attempt happens only once per run of the app, even across scenes
    /// and instances.
    /// </summary>
    private static bool _autoTried = false;
    [SerializeField]
    private bool _autoGo = false;
    
    //-------------------------------------------Private Methods
    private void Authenticated(bool authenticated) {
        _done = true;
    }
    
    public void Go() {
        _go = true;
    }
    
    private void Start() {
        if (_autoGo && !_autoTried) {
            _autoTried = true;
            _go = true;
        }
    }

    private void Update() {
        switch (_state) {
            case STATE.LIMBO : {
                _state = STATE.IDLE;
                break;
            }
            case STATE.IDLE : {
                if (_go) {
                    _go = false;
                    _done = false;

                    if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
                        _done = true;
                    }
                    else {
                        GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(Authenticated);
                    }

                    _state = STATE.AUTHENTICATING;
                }
                break;
            }
            case STATE.AUTHENTICATING : {
                if (_done) {
                    _done = false;

                    if (OnDone != null)
                        OnDone();

                    _state = STATE.IDLE;
                }
                break;
            }
        }
    }
}
