using UnityEngine;

namespace Ixrito.UI
{
	/// <summary>
	/// The one script that the library's example scene adds: counts the button's releases on a
	/// SpriteNumber.
	/// </summary>
	public class TapCounter : MonoBehaviour
	{
		[SerializeField] private Touch _button;
		[SerializeField] private SpriteNumber _number;

		private int _count;

		private void Start()
		{
			_button.OnUp += OnUp;
		}

		private void OnUp()
		{
			_count++;
			_number.SetNumber(_count);
		}
	}
}
