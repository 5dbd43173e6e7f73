/*
 * Swings an object's local rotation on one axis between random angles in [_min, _max], each leg at
 * a random speed in [_minSpeed, _maxSpeed] degrees per second. Update picks a target on the first
 * frame, then steps toward it each frame. It picks a new target when the next step would reach or
 * pass the current one.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour 
{
	private enum AXIS
	{
		X,
		Y,
		Z,
	}

	private enum STATE
	{
		LIMBO,
		GOING,
	}

	[SerializeField]private AXIS			_axis;
	[SerializeField]private float			_min;
	[SerializeField]private float			_max;
	[SerializeField]private float			_minSpeed;
	[SerializeField]private float			_maxSpeed;

	private float							_current		= 0f;
	private float							_target			= 0f;
	private float							_currentSpeed	= 0f;

	private int								_direction		= 1;

	private STATE							_state			= STATE.LIMBO;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(_state)
		{
		case STATE.LIMBO:
			SetTargetRotation();
			_state = STATE.GOING;
			break;
		case STATE.GOING:
			if(Move())
			{
			   SetTargetRotation();
			}
			break;
		}
	}

	private void GetCurrent()
	{
		switch(_axis)
		{
		case AXIS.X:
			_current = transform.localRotation.eulerAngles.x;
			break;
		case AXIS.Y:
			_current = transform.localRotation.eulerAngles.y;
			break;
		case AXIS.Z:
			_current = transform.localRotation.eulerAngles.z;
			break;
		}

		// Maps Unity's 0–360 Euler range to -180–180 so limits can be negative, e.g. 350 becomes
		// -10.
		if(_current > 180f)
		{
			_current -= 360f;
		}
	}

	private void SetCurrent()
	{
		var q = transform.localRotation.eulerAngles;
		switch(_axis)
		{
		case AXIS.X:
			q.x = _current;
			break;
		case AXIS.Y:
			q.y = _current;
			break;
		case AXIS.Z:
			q.z = _current;
			break;
		}
		transform.localRotation = Quaternion.Euler(q);
	}

	private void SetTargetRotation()
	{
		GetCurrent();
		_target = Random.Range(_min, _max);
		_currentSpeed = Random.Range(_minSpeed, _maxSpeed);

		// The direction is fixed per leg from which side of the target the object starts on.
		if(_current > _target)
			_direction = -1;
		else
			_direction = 1;
	}

	/// <summary>
	/// Returns true without moving when the step would reach or pass the target, so the object
	/// stops short of it. E.g. at 10 heading for 12 with a 3-degree step, it stays at 10 and a new
	/// target is picked.
	/// </summary>
	private bool Move()
	{
		GetCurrent();

		float movement = _currentSpeed * Time.deltaTime;

		bool done = false;

		if(_direction == 1)
		{
			if(_current + movement >= _target)
			{
				done = true;
			}
			else
			{
				_current += movement;
			}
		}
		else
		{
			if(_current - movement <= _target)
			{
				done = true;
			}
			else
			{
				_current -= movement;
			}
		}

		SetCurrent();
		return done;
	}

}
