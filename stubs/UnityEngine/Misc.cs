// Stand-in for the Unity engine (not rebuilt): URL escaping, and the animation events that an
// animation clip would raise.
namespace UnityEngine
{
	public static class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	/// <summary>
	/// The engine's animation system is not rebuilt: once `time` seconds have run, the event method
	/// `functionName` is called on the behaviours of this object, once.
	/// </summary>
	public class AnimationEventPlayer : MonoBehaviour
	{
		public string functionName;
		public float time;
		private float _elapsed;
		private bool _fired;

		private void Update()
		{
			_elapsed += Time.deltaTime;
			if(!_fired && _elapsed >= time)
			{
				_fired = true;
				foreach(Component c in gameObject.components.ToArray())
					if(c is MonoBehaviour mb && mb != this)
						Engine.Send(mb, functionName);
			}
		}
	}
}
