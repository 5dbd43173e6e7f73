using System;
using System.IO;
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
