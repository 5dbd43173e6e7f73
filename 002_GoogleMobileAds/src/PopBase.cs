/*
 * Runs one round of a tap-timing game as a per-frame state machine. Initialize, Go and Tap only
 * raise flags, which Update consumes on its next frame. After initializing and idling, Go starts
 * the moving state; subclasses move the needle in DoMoving and decide through InRange when a tap
 * counts. A tap inside the range counts a pop, and the round is cleared when the count equals
 * _maxPops; otherwise the direction flips and the speed may rise. Tapping outside the range, or
 * leaving it untapped, raises OnFailed. Cleared and failed rounds wait for another Initialize.
 */
using UnityEngine;

public class PopBase : MonoBehaviour
{
    protected enum STATE { LIMBO, INITIALIZING, IDLE, MOVING, IN_RANGE, CLEARED, PASSED };
    [SerializeField]
    protected STATE         _state;

    protected enum SPEED_MODE { CONSTANT, INCREASE_PER_POP }
    [SerializeField]
    protected SPEED_MODE    _speedMode;
    
    [SerializeField]
    private bool            _autoPlay;
    [SerializeField]
    private bool _init;
    [SerializeField]
    private bool _go;
    [SerializeField]
    private bool _tap;
    [SerializeField]
    private int             _maxPops;
    private int             _pops;

    /// <summary>
    /// Starts at -1 and is negated after every pop that doesn't clear the round. Subclasses read it
    /// to move and to place the next target. The base DoInitialize doesn't reset it.
    /// </summary>
    protected int           _direction   = -1;
    [SerializeField] 
    private float             _startSpeed  = 50.0f;
    [SerializeField]
    private float             _maxSpeed    = 720f;
    [SerializeField]
    private float             _speedIncStep = 5.0f;
    /// <summary>
    /// Subclasses scale this by Time.deltaTime. DoInitialize sets it to _startSpeed.
    /// </summary>
    protected float         _currentSpeed    = 1f;

    public System.Action OnInitialized;
    public System.Action OnPop;
    public System.Action OnClearedPops;
    public System.Action OnFailed;

    private void Start ()
    {}

    // Update is called once per frame
    private void Update ()
    {
        switch(_state)
        {
            case STATE.LIMBO:
                if (_init == true)
                {
                    _init = false;
                    _state = STATE.INITIALIZING;
                }
                break;

            case STATE.INITIALIZING:
                DoInitialize();
                
                if(OnInitialized != null)
                    OnInitialized();

                _state = STATE.IDLE;
                break;

            case STATE.IDLE:
                if (_go == true)
                {
                    _go = false;
                    // Taps made before Go are dropped, so they can't count against the new
                    // movement.
                    _tap = false;
                    _state = STATE.MOVING;
                }
                else if (_init == true)
                {
                    _init = false;
                    _state = STATE.INITIALIZING;
                }
                break;

            case STATE.MOVING:
                // Range is tested before the tap. A tap on the frame the needle enters range is
                // therefore kept and scores as a pop on the next frame.
                if (InRange() == true)
                {
                    _state = STATE.IN_RANGE;
                }
                else if (_tap == true)
                {
                    _tap = false;

                    if (OnFailed != null)
                        OnFailed();

                    _state = STATE.PASSED;
                }
                else
                {
                    _tap = false;
                    DoMoving();
                }
                break;

            case STATE.IN_RANGE:
                // With _autoPlay set, the first in-range frame pops without a tap.
                if (_autoPlay == true || _tap == true)
                {
                    _tap = false;

                    _pops++;

                    if (OnPop != null)
                        OnPop();

                    DoPop();
                    if (_pops == _maxPops)
                    {
                        if (OnClearedPops != null)
                            OnClearedPops();

                        _state = STATE.CLEARED;
                    }
                    else
                    {
                        // The direction flips before DoSwapDirection, so the subclass places the
                        // next target using the new direction.
                        SwapDirection();
                        DoSwapDirection();
                        if (_speedMode == SPEED_MODE.INCREASE_PER_POP)
                            IncreaseSpeed();

                        _state = STATE.MOVING;
                    }
                }
                else if (InRange() == true)
                {
                    _tap = false;
                    DoMoving();
                }
                else
                {
                    // The needle left the range without a pop; this fails the same way as a
                    // mistimed tap.
                    if (OnFailed != null)
                        OnFailed();

                    _state = STATE.PASSED;
                }
                break;

            case STATE.CLEARED:
                if (_init == true)
                {
                    _init = false;
                    _state = STATE.INITIALIZING;
                }
                break;

            case STATE.PASSED:
                if (_init == true)
                {
                    _init = false;
                    _state = STATE.INITIALIZING;
                }
                break;
        }
    }

    private void SwapDirection ()
    {
        _direction *= -1;
    }

    public void Initialize ()
    {
        _init = true;
    }

    public void Go ()
    {
        _go = true;
    }

    public void Tap ()
    {
        _tap = true;
    }

    public void SetMaxPops ( int maxPops )
    {
        _maxPops = maxPops;
    }

    #region SPEED

    /// <summary>
    /// Increases the speed of the needle. 
    /// </summary>
    private void IncreaseSpeed ()
    {
        // With the defaults, 50 rises by 5 per pop and reaches the 720 cap after 134 pops.
        _currentSpeed += _speedIncStep;
        
        if (_currentSpeed > _maxSpeed)
            _currentSpeed = _maxSpeed;
    }

    /// <summary>
    /// Resets the speed of the needle to the StartSpeed value.
    /// </summary>
    private void ResetSpeed ()
    {
        _currentSpeed = _startSpeed;
    }

    #endregion

    #region VIRTUAL

    /// <summary>
    /// Overrides call this to zero the pop count and reset the speed. It runs in the INITIALIZING
    /// frame, before OnInitialized.
    /// </summary>
    protected virtual void DoInitialize()
    {
        _pops = 0;
        ResetSpeed();
    }

    protected virtual void DoUpdate ()
    {
    }
    
    /// <summary>
    /// Called every frame while the needle is moving. 
    /// </summary>
    protected virtual void DoMoving ()
    {}

    /// <summary>
    /// Called after a pop when the needle's direction has been swapped.
    /// </summary>
    protected virtual void DoSwapDirection ()
    {}

    /// <summary>
    /// This method is called when a pop is registered.
    /// </summary>
    protected virtual void DoPop ()
    {}

    /// <summary>
    /// The base never reports in range, so without an override a moving round can only end in
    /// failure by a tap.
    /// </summary>
    protected virtual bool InRange ()
    {
        return false;
    }

    #endregion
}
