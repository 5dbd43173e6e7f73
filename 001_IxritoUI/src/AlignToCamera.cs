using UnityEngine;

namespace Ixrito.UI
{
	/// <summary>
	/// Moves the container to a fixed viewport point, keeping its current distance from the camera
	/// along the chosen axis.
	/// </summary>
	public class AlignToCamera : MonoBehaviour
	{
		[SerializeField] private Camera _camera;
		[SerializeField] private GameObject _container;
		
		// Depth: the Z axis is the forwards, backwards axis. Most 2D games will have this facing forwards/backwards as well
		//		so Z is the default.
		public enum DEPTH_AXIS { X, Y, Z };
		public DEPTH_AXIS DepthAxis = DEPTH_AXIS.Z;

		/// <summary>
		/// Viewport fractions: 0 is the left or bottom edge, 1 the right or top, 0.5 the center.
		/// </summary>
		public float ScreenXPercentage;
		public float ScreenYPercentage;

		public bool Continuous;

		private float _cameraWidthLastAlign;
		private float _cameraHeightLastAlign;
		private float _lastOrthoSize;
		private float _lastAspect;

		private Vector3 _viewPortPos = Vector3.zero;
		
		void Start() { Align(); }

		void Update()
		{
			// Check to see if the camera has changed size since the last time it was aligned
			if(Continuous || _cameraWidthLastAlign != _camera.pixelWidth ||
				_cameraHeightLastAlign != _camera.pixelHeight ||
				_lastOrthoSize != _camera.orthographicSize ||
				_lastAspect != _camera.aspect)
			{
				Align();
			}
			
			// Recorded every frame, so one change triggers a single realign.
			_cameraWidthLastAlign = _camera.pixelWidth;
			_cameraHeightLastAlign = _camera.pixelHeight;
			_lastOrthoSize = _camera.orthographicSize;
			_lastAspect = _camera.aspect;
		}
	
		private void Align()
		{
			if(_camera != null && _container != null)
			{	
				_viewPortPos.x = ScreenXPercentage;
				_viewPortPos.y = ScreenYPercentage;
				// Determine which axis you want to use for depth
				switch(DepthAxis)
				{
					case DEPTH_AXIS.X:
						// Only the distance is kept, so the object stays at the same depth
						// whichever side of the camera it sits on.
						_viewPortPos.z = Mathf.Abs(_camera.transform.position.x - _container.transform.position.x);
						break;
					case DEPTH_AXIS.Y:
						_viewPortPos.z = Mathf.Abs(_camera.transform.position.y - _container.transform.position.y);
						break;
					case DEPTH_AXIS.Z:
						_viewPortPos.z = Mathf.Abs(_camera.transform.position.z - _container.transform.position.z);
						break;
				}
				
				// Viewport z is world distance from the camera, which keeps perspective cameras
				// placing the object on its existing plane.
				_container.transform.position = _camera.ViewportToWorldPoint(_viewPortPos);
			}
		}
	}
}
