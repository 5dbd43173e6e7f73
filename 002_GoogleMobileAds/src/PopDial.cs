using UnityEngine;

/// <summary>
/// Needle rotates around Z at _currentSpeed degrees per second and must be tapped within
/// _popAngleMargin of _popAngle.
/// </summary>
public class PopDial : PopBase
{
    [SerializeField]
    private float       _popAngle;

    [SerializeField]
    private float       _radius        = 2;
    [SerializeField]
    private float       _popAngleMargin    = 1;
    [SerializeField]
    private float       _popAngleMinMargin = 5;
    [SerializeField]
    private float       _currentAngle;

    [SerializeField]
    private Transform   _target;

    [SerializeField]
    private GameObject  _needle;
    [SerializeField]
    private GameObject  _targetNeedle;

    /// <summary>
    /// When set, the margin follows the needle's speed and never drops under _popAngleMinMargin.
    /// </summary>
    [SerializeField]
    private bool        _adjustMarginToSpeed;

    private void Start ()
    {}

    private void ResetNeedle ()
    {
        _needle.transform.rotation  = Quaternion.Euler(0f, 0f, _currentAngle);
    }

    /// <summary>
    /// Moves the needle. The speed of the needle depends on the value of the current speed and the time since 
    /// the last update was called.
    /// </summary>
    private void MoveNeedle ()
    {
        // Frames longer than 0.1 s skip movement entirely, so a hitch cannot jump the needle past
        // the target.
        if(Time.deltaTime <= 0.1f)
        {
            float adjustSpeed = _currentSpeed * Time.deltaTime;

            if(_adjustMarginToSpeed)
            {
                // Margin is twice the per-frame step so fast needles cannot skip over the window,
                // floored at _popAngleMinMargin.
                _popAngleMargin = adjustSpeed * 2;
                if (_popAngleMargin < _popAngleMinMargin)
                    _popAngleMargin = _popAngleMinMargin;
            }

            _currentAngle += adjustSpeed * _direction;
            // One wrap only; fine because a step is at most 0.1 s times _maxSpeed (72 degrees at
            // 720).
            _currentAngle = NormalizeAngle(_currentAngle);
            _needle.transform.rotation = Quaternion.Euler(0f, 0f, _currentAngle);
        }
    }

    /// <summary>
    /// Converts the target position to a pop angle.
    /// </summary>
    private void TargetToPopAngle ()
    {
        Vector3 target = _target.position - _needle.transform.position;
        target = _target.InverseTransformDirection(target);
        _popAngle = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
        _popAngle = NormalizeAngle(_popAngle);

        _targetNeedle.transform.rotation = Quaternion.Euler(0f, 0f, _popAngle);
    }
    
    /// <summary>
    /// Converts a pop angle into a position for the target.
    /// </summary>
    private void PopAngleToTarget ()
    {
        Vector3 targetPosition = new Vector3(Mathf.Cos(_popAngle * Mathf.Deg2Rad), Mathf.Sin(_popAngle * Mathf.Deg2Rad), 0) * _radius;
        if (_target != null)
            _target.position = _needle.transform.position + targetPosition;
    }

    /// <summary>
    /// Sets the pop angle with a random number.
    /// </summary>
    private void SetPopAngle ()
    {
        // Next target lies 45 to 135 degrees ahead in the new direction, so it is never at the
        // needle's current spot.
        _popAngle += (45f + Random.Range(0f, 90f)) * _direction;
        _popAngle = NormalizeAngle(_popAngle);
    }

    private float NormalizeAngle ( float angle )
    {
        // Leaves 360 itself unwrapped; InRange still treats it as matching 0 via the 180 fold.
        if (angle > 360)
        {
            angle -= 360;
        }
        else if (angle < 0)
        {
            angle += 360;
        }

        return angle;
    }

    #region PopBase

    protected override void DoInitialize ()
    {
        // Needle starts at 90; the target is then moved 45 to 135 degrees off it in the starting
        // direction.
        _popAngle        = 90;
        _currentAngle    = 90;

        SetPopAngle();
        PopAngleToTarget();
        ResetNeedle();

        base.DoInitialize();
    }

    /// <summary>
    /// Move the needle.
    /// </summary>
    protected override void DoMoving ()
    {
        MoveNeedle();
    }

    /// <summary>
    /// Called after a pop when the needle's direction has been swapped. Sets it to a new pop angle and
    /// places the target at that location.
    /// </summary>
    protected override void DoSwapDirection ()
    {
        SetPopAngle();
        PopAngleToTarget();
    }

    /// <summary>
    /// Checks to see if the needle is in range of the Pop Angle set. Notes: Right solution is to subtract
    /// the magnitude between the two angles which gives you the true magnitude between the two angles. Once
    /// you do that, it gives you the correct angle and you can apply the PopAngle teshold for the check.
    /// </summary>
    /// <returns>
    /// Returns true when the needle is in range to Pop angle.
    /// </returns>
    protected override bool InRange ()
    {
        float magnitude = Mathf.Abs(_currentAngle - _popAngle);

        // Folds the gap into 0..180; e.g. 350 and 10 give 340, then 20.
        if (magnitude > 180.0f)
        {
            magnitude -= 360;
            magnitude *= -1;
        }

        return magnitude < _popAngleMargin;
    }

    #endregion PopBase

    #region Public Methods

    public float GetPopAngle()
    {
        return _popAngle;
    }

    #endregion Public Methods
}
