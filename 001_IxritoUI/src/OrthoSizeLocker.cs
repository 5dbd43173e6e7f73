/*
 * Sets an orthographic camera's size so that a view framed for
 * DesiredAspectWidth:DesiredAspectHeight at DesiredSize keeps its width at the camera's real
 * aspect. Lock runs at Start and, if Continuous is set, every frame.
 */
using UnityEngine;

namespace Ixrito.UI
{
	public class OrthoSizeLocker : MonoBehaviour
	{
		[SerializeField] private Camera _camera;
		public int DesiredAspectWidth;
		public int DesiredAspectHeight;
		public float DesiredSize;
		public bool Continuous;
		public bool AllowSmallerSize;

		private float _newSize;
		
		private void Lock()
		{
			float newAspectForced = (DesiredAspectWidth * 1.0f) / DesiredAspectHeight;
			// Example: a 16:9 target at size 5 on a 4:3 screen gives 5 * 1.78 / 1.33 = 6.67.
			_newSize = (DesiredSize * newAspectForced) / _camera.aspect;
			if(_newSize < _camera.orthographicSize)
			{
				if(AllowSmallerSize)
				{
					_camera.orthographicSize = _newSize;
				}
				else
				{
					_camera.orthographicSize = DesiredSize;
				}
			}
			else
			{
				_camera.orthographicSize = _newSize;
			}
		}
		
		private void Start() { Lock(); }
		
		private void Update() 
		{
			if(Continuous) { Lock(); }
		}
	}
}
