// The start: does the engine's part. Builds the scenes, runs the frame loop and passes typed taps to the
// scripts' public handlers, one command a line from standard input:
//   <object> <method> [argument]   type <object> <text>   wait <seconds>   pause   resume   show
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Each line that is neither blank nor starting with # is echoed, run and then followed by one
	/// frame. A failing command is reported and the loop goes on until standard input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		// Setting the path also reloads PlayerPrefs from that folder, so it has to happen before
		// any scene is built.
		Application.persistentDataPath = args.Length > 0 ? args[0] : "data";
		System.IO.Directory.CreateDirectory(Application.persistentDataPath);
		Scenes.Register();
		Application.LoadLevel("Loading");
		Console.WriteLine("Scene " + Application.loadedLevelName);
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == string.Empty || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			string scene = Application.loadedLevelName;
			try {
				Run(line.TrimEnd('\r'));
			} catch (Exception e) {
				// A script called through reflection throws TargetInvocationException, so the
				// script's own exception is printed instead.
				Exception cause = e is TargetInvocationException ? e.InnerException : e;
				Console.Error.WriteLine(cause.GetType().Name + ": " + cause.Message);
			}
			// This frame also loads a scene requested with LoadLevelAsync, so the check below can
			// report the new scene.
			EngineLoop.Frame();
			if (Application.loadedLevelName != scene) Console.WriteLine("Scene " + Application.loadedLevelName);
		}
	}

	public static void Run(string line)
	{
		// At most three parts, so text keeps its spaces: "type Name hello world" gives type, Name
		// and "hello world".
		string[] words = line.Split(new[] { ' ' }, 3);
		switch (words[0]) {
		case "wait":
			EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		case "pause":
		case "resume":
			EngineLoop.Pause(words[0] == "pause");
			return;
		case "show":
			foreach (GameObject g in EngineLoop.objects.Where(o => o.activeInHierarchy)) {
				Text text = g.GetComponent<Text>();
				Image image = g.GetComponent<Image>();
				if (text != null) Console.WriteLine("  " + Path(g) + ": \"" + text.text + "\"" + (text.font != null ? " (" + text.font.name + ")" : string.Empty));
				if (image != null && image.sprite != null) Console.WriteLine("  " + Path(g) + ": [" + (image.sprite.name ?? "image " + image.sprite.texture.width + "x" + image.sprite.texture.height) + "]");
			}
			return;
		case "type":
			Find(words[1]).GetComponent<Text>().text = words.Length > 2 ? words[2] : string.Empty;
			return;
		}
		GameObject target = Find(words[0]);
		string argument = words.Length > 2 ? words[2] : null;
		// Only the target's own components are searched, inactive ones included, in the order they
		// were added. The first one with a public method of that name is called; it must take one
		// parameter when an argument is given and none otherwise.
		foreach (Component c in target.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == target)) {
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.FirstOrDefault(x => x.Name == words[1] && x.GetParameters().Length == (argument == null ? 0 : 1));
			if (m == null) continue;
			object[] values = argument == null ? new object[0] : new[] { Convert(argument, m.GetParameters()[0].ParameterType) };
			object result = m.Invoke(m.IsStatic ? null : c, values);
			// Engine objects are printed by name.
			if (m.ReturnType != typeof(void)) Console.WriteLine("  = " + (result is UnityEngine.Object ? ((UnityEngine.Object)result).name : result));
			return;
		}
		throw new MissingMethodException(words[0] + " has no public method " + words[1]);
	}

	static object Convert(string argument, Type type)
	{
		if (type == typeof(string)) return argument;
		if (type == typeof(GameObject)) return Find(argument);
		// A component argument names its object, and null is passed when that object lacks the
		// component.
		if (typeof(Component).IsAssignableFrom(type)) return Find(argument).GetComponent(type);
		// Anything else is parsed with the invariant culture, so "2.5" becomes 2.5 for a float
		// parameter.
		return System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		// The first object created with that name is taken, whether it is active or not.
		GameObject g = EngineLoop.objects.FirstOrDefault(o => o.name == name);
		if (g == null) throw new ArgumentException("No object " + name);
		return g;
	}

	static string Path(GameObject g)
	{
		// Parents come first, as in "Dresses/Content/Dress_01".
		return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
	}
}
