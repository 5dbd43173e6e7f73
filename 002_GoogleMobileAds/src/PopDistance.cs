/*
 * Plays the round as a ring that scales out or in toward a marker ring. The needle's uniform scale
 * is _currentDistance and the marker's is _popDistance. Each new target is set ahead of the ring
 * in its new direction of motion, and a pop spawns _sonarPrefab at a random point tied to the
 * marker.
 */
using UnityEngine;

public class PopDistance : PopBase
{
   	[SerializeField]    private float   _minDistanceStep;
   	[SerializeField]    private float   _maxDistanceStep;

    [SerializeField]    private float   _popDistance;
    [SerializeField]    private float   _margin;

    [SerializeField]    private float   _minimalStep;
    
    [SerializeField]    private float   _minDistance;
    [SerializeField]    private float   _maxDistance;

    [SerializeField]    private float   _currentDistance;

    [SerializeField]    private GameObject  _needle;
    [SerializeField]    private GameObject  _marker;
    [SerializeField]    private GameObject  _point;

    [SerializeField]    private GameObject  _sonarPrefab;

    private Vector3     _sonarPos;
    
    protected override void DoInitialize ()
    {
        // Resets the direction, which the base flips on every pop. Each round therefore starts
        // growing from half the minimum toward a larger target.
        _direction  = -1;
        _popDistance    = _minDistance;
        _currentDistance = _minDistance/2f;

        _needle.transform.localScale    = new Vector3(_currentDistance, _currentDistance, _currentDistance);

        SetNewDistance();
        
        base.DoInitialize();
    }

    protected override void DoUpdate ()
    {
    }
    
    protected override void DoMoving ()
    {
        // A frame longer than 0.1 s moves nothing.
        if(Time.deltaTime <= 0.1f)
        {
            if(_direction == -1)
                _currentDistance += _currentSpeed * Time.deltaTime;
            else
                _currentDistance -= _currentSpeed * Time.deltaTime;

            _needle.transform.localScale    = new Vector3(_currentDistance, _currentDistance, _currentDistance);
        }
    }

    protected override void DoSwapDirection ()
    {
        SetNewDistance();
    }

    protected override bool InRange ()
    {
        // Inclusive: a target of 4.5 with a margin of 0.2 accepts 4.3 through 4.7.
        return Mathf.Abs(_popDistance - _currentDistance) <= _margin;
    }

    protected override void DoPop ()
    {
        Instantiate(_sonarPrefab, _sonarPos, Quaternion.identity);
        base.DoPop ();
    }
    
    private void SetNewDistance ()
    {
        // Example: with direction -1, _popDistance 2, _minimalStep 1 and a random step of 1.5,
        // this gives 4.5, then clamps it to _minDistance.._maxDistance. With direction 1 the step
        // is subtracted.
        float   newDistance = _popDistance + (_minimalStep + Random.Range(_minDistanceStep, _maxDistanceStep)) * -_direction;
        
        if(newDistance < _minDistance)
            newDistance = _minDistance;
        else if (newDistance > _maxDistance)
            newDistance = _maxDistance;

        _popDistance = newDistance;

        _marker.transform.localScale = new Vector3(_popDistance, _popDistance, _popDistance);
        SetMarker(_popDistance);
    }

    private void SetMarker (float radius)
    {
        float   randomAngle = Random.Range(0f, 360f);
        // The point lies on a circle whose radius is half the marker's scale, in world space
        // around the origin.
        _sonarPos = new Vector3(Mathf.Cos(randomAngle*Mathf.Deg2Rad), Mathf.Sin(randomAngle*Mathf.Deg2Rad), 0) * radius/2;
        _point.transform.position = _sonarPos;
    }
}
