using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test: a fresh persistentDataPath, the GameScene built by the example's own builder (a first
/// start), and the console and its errors captured so the lines the scripts and stand-ins print can be read.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter console = new StringWriter();
	readonly TextWriter oldConsole = Console.Out, oldErrors = Console.Error;

	protected GameTest()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Scenes.Register();
		Console.SetOut(console);
		Console.SetError(console);
		Application.LoadLevel("GameScene");
	}

	/// <summary>The app starts again on what this session left in PlayerPrefs and files.</summary>
	protected static void Restart()
	{
		Application.LoadLevel("GameScene");
	}

	protected static void Run(float seconds)
	{
		EngineLoop.Run(seconds);
	}

	protected string Output { get { return console.ToString(); } }

	protected static GameObject Find(string name)
	{
		return EngineLoop.objects.First(o => o.name == name);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	public void Dispose()
	{
		Console.SetOut(oldConsole);
		Console.SetError(oldErrors);
	}
}
