/*
 * Sets a perspective camera's vertical field of view so that a view framed for the desired aspect
 * at DesiredFOV keeps its width at the camera's real aspect. Lock runs at Start and, if Continuous
 * is set, every frame.
 */
using UnityEngine;

namespace Ixrito.UI
{
	public class FOVLocker : MonoBehaviour
	{
		[SerializeField] private Camera _camera;
		public int DesiredAspectWidth;
		public int DesiredAspectHeight;
		public float DesiredFOV;
		public bool AllowSmallerFOV;
		public bool Continuous;

		private float _newFOV;
		
		private void Lock()
		{
			// http://www.gdcvault.com/play/1012431/Math-for-Game-Programmers-Situational
			// fovy = 2 * atan( (width / (aspect * height)) * tan(fovx * 0.5) ) 
			float adjust = (DesiredAspectWidth / (_camera.aspect * DesiredAspectHeight));
			// Example: a 16:9 target on a 4:3 screen at 60 degrees gives an adjust of 1.33 and
			// about 75.2 degrees.
			_newFOV = (Mathf.Atan(adjust * Mathf.Tan(DesiredFOV * 0.5f / 180f * Mathf.PI)) / Mathf.PI) * 360f;
			if(_newFOV < _camera.fieldOfView)
			{
				if(AllowSmallerFOV)
				{
					_camera.fieldOfView = _newFOV;
				}
				else
				{
					_camera.fieldOfView = DesiredFOV;
				}
			}
			else
			{
				_camera.fieldOfView = _newFOV;
			}
		}
		
		void Start() { Lock(); }
		
		void Update()
		{
			if(Continuous) { Lock(); }
		}
	}
}
