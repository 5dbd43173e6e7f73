// Stand-in for the Unity engine (not rebuilt): sound is not played, each play prints one line.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() { Engine.Print("sound: " + clip.name + " (volume " + AudioListener.volume + ")"); }

		public void Stop() { }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
