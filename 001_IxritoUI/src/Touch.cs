/*
 * Turns the down, up and leave signals that TouchInput sends into OnDown and OnUp events, raised
 * from Update. The calls only set flags, and the UP/DOWN state decides which flags count. A leave
 * ends the press without raising OnUp.
 */
using UnityEngine;

namespace Ixrito.UI
{
	public class Touch : MonoBehaviour
	{
		public event System.Action OnDown;
		public event System.Action OnUp;

		private enum enSTATES { UP, DOWN };
		[SerializeField] private enSTATES _state;

		private bool _up;
		private bool _down;
		private bool _leave;

		void Start()
		{
		}
		
		/// <summary>
		/// Clearing the state here stops a press cut off by disabling from firing stale events
		/// later.
		/// </summary>
		void OnDisable()
		{
			_state = enSTATES.UP;
			_up = false;
			_down = false;
			_leave = false;
		}
		
		void OnEnable()
		{
			_state = enSTATES.UP;
			_up = false;
			_down = false;
			_leave = false;
		}
		
		void Update()
		{
			switch(_state)
			{
				case enSTATES.UP:
					if(_down)
					{
						// An up or leave set before the press was seen is dropped here.
						_down = _up = _leave = false;
						if(OnDown != null)
						{
							OnDown();
						}
						
						_state = enSTATES.DOWN;
					}
					break;
				case enSTATES.DOWN:
					if(_up || _leave)
					{
						// A leave with no up returns to UP silently.
						if(_up == true)
						{
							if(OnUp != null)
							{
								OnUp();
							}
						}
						
						_up = _leave = _down = false;
						_state = enSTATES.UP;
					}
					break;
			}
		}
		
		public void OnTouchDown()
		{
			_down = true;
		}
		
		public void OnTouchUp()
		{
			_up = true;
		}
		
		public void OnTouchLeave()
		{
			_leave = true;
		}
	}
}
