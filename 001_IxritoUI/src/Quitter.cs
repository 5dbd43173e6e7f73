/*
 * Quits the application on the first Escape press; the QUITTING state keeps later presses from
 * calling Application.Quit again.
 */
using UnityEngine;

namespace Ixrito.UI
{
	public class Quitter : MonoBehaviour
	{
		private enum STATE { IDLE, QUITTING };
		private STATE _state;

		private void Update()
		{
			switch(_state)
			{
				case STATE.QUITTING:
					break;
				case STATE.IDLE:
					if(Input.GetKeyDown(KeyCode.Escape))
					{
						_state = STATE.QUITTING;
						Application.Quit();
					}
					break;
			}
		}
	}
}
