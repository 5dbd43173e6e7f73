using UnityEngine;

namespace Ixrito.UI
{
	public class SpriteNumber : MonoBehaviour
	{
		public Sprite Prefix;
		public Sprite[] Numbers = new Sprite[10];
		public int MaxDigits = 10;
		public Vector3 Scale = Vector3.one;
		public Color Colour = Color.white;
		public float Spacing;

		public enum ALIGNMENT { CENTER, LEFT };
		[SerializeField] private ALIGNMENT _alignment;

		private GameObject[] _digits;
		private SpriteRenderer[] _sprites;
		
		[SerializeField] private int _value;
		[SerializeField] private int _orderInLayer;
		
		private enum STATE { LIMBO, READY };
		private STATE _state;

		private bool _set;
		
		/// <summary>
		/// Builds MaxDigits child renderers up front; Set only swaps sprites, so values longer than
		/// MaxDigits (prefix included) are cut off.
		/// </summary>
		private void Start()
		{
			_digits = new GameObject[MaxDigits];
			_sprites = new SpriteRenderer[MaxDigits];
			for(int i=0; i<MaxDigits; i++)
			{
				_digits[i] = new GameObject(i.ToString());
				_digits[i].layer = this.gameObject.layer;

				_sprites[i] = _digits[i].AddComponent<SpriteRenderer>();
				_sprites[i].sortingOrder = _orderInLayer;


				_digits[i].transform.position = this.transform.position;
				_digits[i].transform.rotation = this.transform.rotation;
				// Scale is copied here, before parenting, so later changes to Scale only affect
				// spacing, not digit size.
				_digits[i].transform.localScale = Scale;

				_digits[i].transform.parent = this.gameObject.transform;
			}
		
			_state = STATE.READY;
			_set = true;
		}
		
		private void Update()
		{
			switch(_state)
			{
				case STATE.READY:
					// Redrawing is deferred to Update, so several SetNumber calls in one frame
					// cost one redraw.
					if(_set)
					{
						_set = false;
						Set();
					}
					break;
			}
		}
		
		public void SetNumber(int number)
		{
			// Same value is skipped to avoid a needless redraw.
			if(_value != number)
			{
				_value = number;
				_set = true;
			}
		}
		
		private void Set()
		{
			string asString;
			int numDigits;
			int stringIndex;
			float currentX = 0f;
			float lastSize = 0f;

			asString = _value.ToString();
			numDigits = 0;
			stringIndex = 0;
			for(; numDigits < MaxDigits; numDigits++)
			{
				_sprites[numDigits].color = Colour;
				// We have to check if there are digits left, or if this is the first digit - can't align to left otherwise
				if(stringIndex < asString.Length)
				{
					// The prefix takes slot 0 without consuming a character, so it is drawn before
					// the first digit.
					if(Prefix != null && numDigits == 0)
					{
						_sprites[numDigits].sprite = Prefix;
					}
					else
					{
						// Character offset from '0' indexes Numbers; a negative value's '-' falls
						// outside 0..9.
						_sprites[numDigits].sprite = Numbers[asString[stringIndex] - '0'];
						stringIndex++;
					}

					_digits[numDigits].transform.localPosition = Vector3.zero;
					_digits[numDigits].transform.Translate(currentX * Scale.x, 0, 0);		// Need to do this here so its not alread scaled
					lastSize = _sprites[numDigits].sprite.bounds.size.x;
					// Width plus Spacing advances the pen; lastSize keeps the final sprite's width
					// for centering.
					currentX += lastSize + Spacing;
				}
				else
				{
					_sprites[numDigits].sprite = null;
				}
			}
			
			// The move translations happen after the digits are set, so that we dont set each digit with the move translation multiple times.
			if(_alignment == ALIGNMENT.CENTER)
			{
				for(int i = 0; i < MaxDigits; i++)
				{
					// Shifts left by half the span from the first digit's position to the last's;
					// e.g. three width-1 digits, no spacing: currentX 3, lastSize 1, shift 1.
					_digits[i].transform.Translate(-((currentX - lastSize - Spacing) / 2f * Scale.x), 0, 0);
				}
			}
		}
	}
}
