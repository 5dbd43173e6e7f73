/*
 * Routes left mouse button and touch presses to Touch components. On press it raycasts from the
 * camera through the pointer, then remembers the Touch it hit and calls OnTouchDown on it. On
 * release it raycasts again and calls OnTouchLeave on the remembered Touch if the release lands
 * elsewhere. It then calls OnTouchUp on whatever Touch is under the pointer.
 */
using UnityEngine;

namespace Ixrito.UI
{
	public class TouchInput : MonoBehaviour
	{
		[SerializeField] private Camera _camera;
		
		private Touch _lastDown;
		
		void Start()
		{

		}
		
		void Update()
		{
			// Look when touch/mouse is down
			if(Input.GetMouseButtonDown(0))
			{
				Ray ray = _camera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				// Only layers in the camera's culling mask are tested.
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, _camera.cullingMask))
				{
					_lastDown = hit.transform.gameObject.GetComponent<Touch>();
					if(_lastDown != null)
					{
						_lastDown.OnTouchDown();
					}
				}
				else
				{
					_lastDown = null;
				}
			}
			else if(Input.GetMouseButtonUp(0))
			{
				Ray ray = _camera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, _camera.cullingMask))
				{
					Touch t = hit.transform.gameObject.GetComponent<Touch>();

					if(t != _lastDown && _lastDown != null)
					{
						_lastDown.OnTouchLeave();
						_lastDown = null;
					}
										
					if(t != null)
					{
						t.OnTouchUp();
					}
				}
				else if(_lastDown != null)
				{
					_lastDown.OnTouchLeave();
					_lastDown = null;
				}
			}
		}
	}
}
