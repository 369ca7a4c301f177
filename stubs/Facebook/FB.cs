// Stand-in for the Facebook SDK: sign-in succeeds as a local test user, the friend list is empty,
// graph calls and dialogs are logged and answer at once.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Answers every call with a result whose Error is null, unlike the real SDK, which reports
/// failures through FBResult.Error, so callers' error branches never run here.
/// </summary>
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Error;
	public string Text;

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		Debug.Log("FB: init");
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		Debug.Log("FB: logged in as the local test user (" + scope + ")");
		callback(new FBResult("{\"id\":\"local_test_user\"}"));
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		Debug.Log("FB: " + method + " " + query);
		if (callback != null)
			callback(query == "/me/friends" ? new FBResult("{\"data\":[]}") : new FBResult("{}"));
	}

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		Debug.Log("FB: request \"" + message + "\" to " + (to == null ? 0 : to.Length) + " friends, closed");
		if (callback != null)
			callback(new FBResult("{}"));
	}
}

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) { return global::MiniJSON.Json.Deserialize(json); }
	}
}
