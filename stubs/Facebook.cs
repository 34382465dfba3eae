// Stand-in for the Facebook SDK (a sign-in service): init and login call back at once, login signs in;
// there is no network here, so API calls back with an error; Feed says what it would post.
using System;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET }
}

public delegate void FacebookDelegate (FBResult result);

public class FBResult
{
	public string Error;
}

public static class FB
{
	public static bool IsLoggedIn { get; set; }

	public static void Init (Action onInitComplete, Action<bool> onHideUnity) => onInitComplete ();

	public static void Login (string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		Host.Say ("Facebook: signed in, asked for " + scope);
		callback (new FBResult ());
	}

	public static void API (string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		Host.Say ($"Facebook: {method} {query}: no network here");
		callback (new FBResult { Error = "no network here" });
	}

	public static void Feed (string link = "", string linkName = "", string linkCaption = "", string picture = "", FacebookDelegate callback = null)
	{
		Host.Say ($"Facebook: would post '{linkName}' ({linkCaption}) {link} with picture {picture}");
		callback?.Invoke (new FBResult ());
	}
}

public static class Util
{
	public static string GetPictureURL (string facebookID, int? width = null, int? height = null) =>
		$"/{facebookID}/picture?width={width}&height={height}";
}
