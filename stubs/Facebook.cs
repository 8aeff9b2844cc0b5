// Stand-in for Facebook's SDK (FB, FBResult, Facebook.HttpMethod and its delegates): a sign-in service is not
// rebuilt. No network: a login answers on the next frame and grants what it asks for but what a test declines,
// and each call prints one line.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);
	public enum HttpMethod { GET, POST }
}

public class FBResult
{
	public string Text { get; set; }
	public string Error { get; set; }
}

public static class FB
{
	static readonly List<string> granted = new List<string>();
	/// <summary>Permissions the user declines in the login dialog; a test's own call sets them.</summary>
	public static readonly List<string> declines = new List<string>();
	static int photos;
	public static bool IsLoggedIn { get; private set; }

	/// <summary>Each start of the app begins logged out, with nothing declined.</summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		IsLoggedIn = false;
		granted.Clear();
		declines.Clear();
		Console.WriteLine("FB.Init");
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		Console.WriteLine("FB.Login " + scope);
		EngineLoop.Later(() => {
			IsLoggedIn = true;
			granted.AddRange(scope.Split(',').Where(p => p != string.Empty && !granted.Contains(p) && !declines.Contains(p)));
			callback(new FBResult { Text = "{}" });
		});
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData = null)
	{
		Console.WriteLine("FB.API " + method + " " + query + (formData != null ? " " + formData : string.Empty));
		FBResult result = new FBResult();
		if (query == "/me/permissions") {
			result.Text = "{\"data\":[" + string.Join(",", granted.Select(p => "{\"permission\":\"" + p + "\",\"status\":\"granted\"}")
				.Concat(declines.Select(p => "{\"permission\":\"" + p + "\",\"status\":\"declined\"}"))) + "]}";
		} else if (query == "me/photos" && method == HttpMethod.POST && granted.Contains("publish_actions")) {
			result.Text = "{\"id\":\"" + ++photos + "\"}";
		} else {
			result.Error = "Not permitted: " + query;
		}
		callback(result);
	}
}
