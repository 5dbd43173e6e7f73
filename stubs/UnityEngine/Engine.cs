// Stand-in for the Unity engine (not rebuilt): the player's part, which the host drives. It runs
// frames, calls the behaviours' messages by name, loads the scenes that the host registered and
// holds the time, input, screen, application and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		private static string _pendingScene;
		private static KeyCode _nextKey;
		private static bool _nextDown, _nextUp;

		/// <summary>Set once Application.Quit is called.</summary>
		public static bool quitting { get; internal set; }

		public static void RegisterScene(string name, Action builder) { _scenes[name] = builder; }

		/// <summary>A clean engine, as at a new run: no objects, no time, default screen, ads and sign-in as new.</summary>
		public static void Reset(string persistentDataPath)
		{
			objects.Clear();
			destroyQueue.Clear();
			_pendingScene = null;
			quitting = false;
			Time.deltaTime = Time.timeSinceLevelLoad = 0f;
			SetInput(KeyCode.None, false, false, Vector3.zero);
			SetScreen(720, 1280);
			Application.persistentDataPath = persistentDataPath;
			Application.platform = RuntimePlatform.LinuxPlayer;
			PlayerPrefs.loadedFrom = null;
			AudioListener.volume = 1f;
			GL.SetRevertBackfacing(false);
			Random.InitState(0);
			Advertisement.Reset();
			PlayGamesPlatform.Instance = new PlayGamesPlatform();
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>The input that the next frame sees; the pointer stays where it was put.</summary>
		public static void SetInput(KeyCode key, bool mouseDown, bool mouseUp, Vector3 mousePosition)
		{
			_nextKey = key;
			_nextDown = mouseDown;
			_nextUp = mouseUp;
			Input.mousePosition = mousePosition;
		}

		/// <summary>Every object not kept goes, the time since the level loaded starts again, the scene is built.</summary>
		public static void Load(string name)
		{
			Action build;
			if(!_scenes.TryGetValue(name, out build))
			{
				Print("no scene named " + name);
				return;
			}
			foreach(GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
				DestroyNow(go);
			Time.timeSinceLevelLoad = 0f;
			Print("scene: " + name);
			build();
		}

		public static void Frame(float step)
		{
			Time.deltaTime = step;
			Time.timeSinceLevelLoad += step;
			Input.key = _nextKey;
			Input.down = _nextDown;
			Input.up = _nextUp;
			_nextKey = KeyCode.None;
			_nextDown = _nextUp = false;

			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach(MonoBehaviour mb in behaviours)
			{
				if(mb.live && !mb.started)
				{
					mb.started = true;
					Send(mb, "Start");
				}
			}
			foreach(MonoBehaviour mb in behaviours)
				if(mb.live && mb.started)
					Send(mb, "Update");
			foreach(Camera camera in objects.SelectMany(o => o.components).OfType<Camera>().ToList())
			{
				if(!camera.enabled || !camera.gameObject.activeInHierarchy)
					continue;
				List<MonoBehaviour> own = camera.gameObject.components.OfType<MonoBehaviour>().Where(m => m.live).ToList();
				own.ForEach(m => Send(m, "OnPreRender"));
				own.ForEach(m => Send(m, "OnPostRender"));
			}

			foreach(GameObject go in destroyQueue.ToList())
				DestroyNow(go);
			destroyQueue.Clear();
			Input.key = KeyCode.None;
			Input.down = Input.up = false;
			if(_pendingScene != null)
			{
				string scene = _pendingScene;
				_pendingScene = null;
				Load(scene);
			}
		}

		internal static void LoadAtEndOfFrame(string name) { _pendingScene = name; }

		internal static void Print(string line) { Console.WriteLine(line); }

		/// <summary>Calls OnEnable or OnDisable where a behaviour became active and enabled, or stopped being so.</summary>
		internal static void Refresh(GameObject go)
		{
			foreach(MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				bool live = !go.destroyed && mb.enabled && go.activeInHierarchy;
				if(live != mb.live)
				{
					mb.live = live;
					Send(mb, live ? "OnEnable" : "OnDisable");
				}
			}
			foreach(Transform child in go.transform.children.ToList())
				Refresh(child.gameObject);
		}

		/// <summary>Calls the named method of the behaviour, private or inherited, if it has one.</summary>
		internal static void Send(MonoBehaviour mb, string message)
		{
			MethodInfo method;
			if(!_methods.TryGetValue((mb.GetType(), message), out method))
			{
				for(Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				_methods[(mb.GetType(), message)] = method;
			}
			method?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		private static void DestroyNow(GameObject go)
		{
			if(go.destroyed)
				return;
			List<GameObject> all = new List<GameObject>();
			Collect(go, all);
			all.ForEach(o => o.destroyed = true);
			Refresh(go);
			foreach(GameObject o in all)
			{
				foreach(MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
					Send(mb, "OnDestroy");
				objects.Remove(o);
			}
			go.transform.parent?.children.Remove(go.transform);
		}

		private static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach(Transform child in go.transform.children)
				Collect(child.gameObject, all);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

	/// <summary>What the host set for this frame.</summary>
	public static class Input
	{
		internal static KeyCode key;
		internal static bool down, up;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && key == k; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
	}

	public static class Application
	{
		private static string _persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "ixrito");

		/// <summary>The host and the tests may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(_persistentDataPath); return _persistentDataPath; }
			set { _persistentDataPath = value; }
		}

		/// <summary>The host stands for a desktop player; the tests may set another.</summary>
		public static RuntimePlatform platform { get; set; }

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.LoadAtEndOfFrame(name); }

		public static void Quit()
		{
			Engine.Print("quit");
			Engine.quitting = true;
		}

		public static void OpenURL(string url) { Engine.Print("open URL: " + url); }
	}

	/// <summary>Kept in a file under persistentDataPath, written on each change.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> _values = new Dictionary<string, int>();
		internal static string loadedFrom;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		private static Dictionary<string, int> Values
		{
			get
			{
				if(loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					_values = File.Exists(loadedFrom)
						? File.ReadAllLines(loadedFrom).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				}
				return _values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
