// The start. Unity's player is not here: this does its host part. It builds each scene's objects
// in code (Scenes.cs), runs frames of a fixed step and takes typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	public const float Step = 0.02f;

	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "splash");
		Run(Console.In);
	}

	/// <summary>Until the input ends or the game quits.</summary>
	public static void Run(TextReader input)
	{
		string line;
		while(!Engine.quitting && (line = input.ReadLine()) != null)
			Execute(line);
	}

	public static void Execute(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		int width, height;
		if(words.Length == 0)
			return;
		if(words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			Wait(seconds);
		else if(words[0] == "tap" && words.Length == 2)
			Tap(words[1]);
		else if(words[0] == "key" && words.Length == 2 && words[1] == "escape")
		{
			Engine.SetInput(KeyCode.Escape, false, false, Input.mousePosition);
			Engine.Frame(Step);
		}
		else if(words[0] == "screen" && words.Length == 3 && int.TryParse(words[1], out width) && int.TryParse(words[2], out height) && width > 0 && height > 0)
			Engine.SetScreen(width, height);
		else if(words[0] == "show" && words.Length == 1)
			Show();
		else
			Console.WriteLine("unknown command: " + line.Trim());
	}

	public static void Wait(float seconds)
	{
		for(int i = (int)Math.Round(seconds / Step); i > 0 && !Engine.quitting; i--)
			Engine.Frame(Step);
	}

	/// <summary>Pointer down on the named object's screen point for one frame, up on the next.</summary>
	public static void Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		if(target == null)
		{
			Console.WriteLine("no active object named " + name);
			return;
		}
		Camera camera = UnityEngine.Object.FindObjectsOfType<Camera>().First(c => c.enabled && c.targetTexture == null);
		Vector3 point = camera.WorldToScreenPoint(target.transform.position);
		Engine.SetInput(KeyCode.None, true, false, point);
		Engine.Frame(Step);
		Engine.SetInput(KeyCode.None, false, true, point);
		Engine.Frame(Step);
	}

	/// <summary>Each camera and the texture it renders into, then each active object that shows a mesh, a sprite or a text, and its turn about Z.</summary>
	public static void Show()
	{
		foreach(Camera c in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
			Console.WriteLine("camera " + c.gameObject.name + ": background " + c.backgroundColor +
				(c.orthographic ? ", orthographic size " : ", field of view ") + Format(c.orthographic ? c.orthographicSize : c.fieldOfView) +
				(c.targetTexture != null ? ", renders into a texture " + c.targetTexture.width + "x" + c.targetTexture.height : ""));
		foreach(Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			MeshFilter mesh = t.GetComponent<MeshFilter>();
			SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
			TextMesh text = t.GetComponent<TextMesh>();
			Renderer renderer = t.GetComponent<Renderer>();
			string shows = renderer != null && !renderer.enabled ? null
				: mesh != null && mesh.sharedMesh != null ? "mesh " + mesh.sharedMesh.name
				: sprite != null && sprite.sprite != null ? "sprite " + sprite.sprite.name + " colour " + sprite.color
				: text != null ? "text \"" + text.text.Replace("\n", " ") + "\""
				: null;
			float z = t.rotation.eulerAngles.z;
			string rotation = Format(z > 180f ? z - 360f : z);
			if(shows != null)
				Console.WriteLine(PathOf(t) + ": " + shows + " at " + t.position + " scale " + Format(t.lossyScale.x) +
					(rotation == "0" || rotation == "-0" ? "" : " rotation z " + rotation));
		}
	}

	private static string PathOf(Transform t)
	{
		return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
	}

	private static string Format(float f)
	{
		return f.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
