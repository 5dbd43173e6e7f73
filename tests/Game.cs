using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine, its own persistentDataPath and the game's statics as at
/// launch; what the game prints is captured.
/// </summary>
public abstract class Game : IDisposable
{
	protected readonly StringWriter Output = new StringWriter();
	private readonly TextWriter _console = Console.Out;
	protected readonly string DataPath = Directory.CreateTempSubdirectory("game").FullName;

	protected Game()
	{
		Scenes.Register();
		Engine.Reset(DataPath);
		SetStatic(typeof(PopGame), "_retries", 0);
		SetStatic(typeof(PopGame), "_firstTime", true);
		SetStatic(typeof(Authenticate), "_autoTried", false);
		SetStatic(typeof(Leaderboards), "_localScores", new System.Collections.Generic.List<int>[3]);
		Console.SetOut(Output);
	}

	public void Dispose()
	{
		Console.SetOut(_console);
		Directory.Delete(DataPath, true);
	}

	protected string Printed { get { return Output.ToString(); } }

	/// <summary>Loads the scene as the host does and runs its first frames.</summary>
	protected void Start(string scene)
	{
		Engine.Load(scene);
		Host.Wait(0.1f);
	}

	/// <summary>The game scene, with a number of lives as its scene could set.</summary>
	protected PopGame StartGame(int maxLives = 5)
	{
		Engine.Load("game");
		PopGame game = Find<PopGame>("game");
		Set(game, "_maxLives", maxLives);
		Host.Wait(0.1f);
		return game;
	}

	/// <summary>Starts the round, waits for the needle to enter the marker's range and taps.</summary>
	protected static void StartAndPop(int pops)
	{
		PopDistance dial = Find<PopDistance>("dial");
		Run("tap tap_area");
		for(int pop = 0; pop < pops; pop++)
		{
			WaitFor(() => State(dial) == "IN_RANGE");
			Run("tap tap_area");
		}
	}

	/// <summary>Starts the round and taps at once, far from the marker, then waits out the failure.</summary>
	protected static void LoseLife()
	{
		Run("tap tap_area", "tap tap_area", "wait 2.1");
	}

	protected static void WaitFor(Func<bool> condition)
	{
		for(int i = 0; i < 1000 && !condition(); i++)
			Engine.Frame(Host.Step);
	}

	/// <summary>The mesh names that a MeshNumber shows, in order.</summary>
	protected static string Shown(string number)
	{
		return string.Concat(UnityEngine.Object.FindObjectsOfType<MeshFilter>()
			.Where(m => m.transform.parent != null && m.transform.parent.gameObject.name == number && m.sharedMesh != null)
			.Select(m => m.sharedMesh.name));
	}

	protected static string State(object target)
	{
		return Get<object>(target, "_state").ToString();
	}

	protected int Count(string line)
	{
		return Printed.Split('\n').Count(l => l.TrimEnd() == line);
	}

	protected static void Run(params string[] commands)
	{
		foreach(string command in commands)
			Host.Execute(command);
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static T Get<T>(object target, string field)
	{
		return (T)Field(target.GetType(), field).GetValue(target);
	}

	protected static void Set(object target, string field, object value)
	{
		Field(target.GetType(), field).SetValue(target, value);
	}

	private static void SetStatic(Type type, string field, object value)
	{
		Field(type, field).SetValue(null, value);
	}

	private static FieldInfo Field(Type type, string name)
	{
		FieldInfo field = null;
		for(Type t = type; field == null; t = t.BaseType)
			field = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
		return field;
	}
}
