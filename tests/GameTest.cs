using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test: a fresh persistentDataPath, the GameScene built by the example's own builder, and the
/// console captured so the stand-ins' lines can be read.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter console = new StringWriter();
	readonly TextWriter oldConsole = Console.Out;

	protected GameTest()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Scenes.Register();
		Console.SetOut(console);
		Prepare();
		Application.LoadLevel("GameScene");
	}

	/// <summary>Runs before the scene loads, to set what an earlier session left in PlayerPrefs.</summary>
	protected virtual void Prepare() { }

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
	}
}
