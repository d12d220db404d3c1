// Stand-in for the Facebook SDK for Unity (FB, FBResult, Util, Facebook.HttpMethod): no network is
// reached. One stand-in user (id 1000, first name Sam) signs in, and a small graph is kept in memory:
// the user's profile and picture, and the scores posted. Dialogs hide the game while they are open.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}
}

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isUnityShown);

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text, string error = null, Texture2D texture = null)
	{
		Text = text;
		Error = error;
		Texture = texture;
	}

	public string Error { get; }
	public string Text { get; }
	public Texture2D Texture { get; }
}

public static class FB
{
	const string UserId = "1000";
	const string FirstName = "Sam";
	const string UserName = "Sam Runner";
	static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
	static HideUnityDelegate onHideUnity;
	static int posts;

	public static bool IsLoggedIn { get; private set; }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
	{
		FB.onHideUnity = onHideUnity;
		onInitComplete?.Invoke();
	}

	/// <summary>
	/// The game is hidden while the dialog is open, then the callback gets its answer.
	/// </summary>
	static void Dialog(FacebookDelegate callback, Func<string> answer)
	{
		onHideUnity?.Invoke(false);
		FBResult result = IsLoggedIn || answer == null ? new FBResult(answer?.Invoke()) : new FBResult(null, "Not signed in");
		onHideUnity?.Invoke(true);
		callback?.Invoke(result);
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		IsLoggedIn = true;
		Dialog(callback, null);
	}

	public static void Logout()
	{
		IsLoggedIn = false;
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
		string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
		Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		Dialog(callback, () => "{\"id\":\"" + UserId + "_" + ++posts + "\"}");
	}

	public static void AppRequest(string message, int? maxRecipients = null, FacebookDelegate callback = null)
	{
		Dialog(callback, () => "{\"request\":\"" + ++posts + "\",\"to\":[]}");
	}

	/// <summary>
	/// Serves the signed-in user's profile and picture, posts to me/scores and lists app/scores,
	/// highest first. Anything else, or any call while signed out, comes back with Error set.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		string[] parts = query.TrimStart('/').Split('?');
		string path = parts[0];
		Dictionary<string, string> arguments = parts.Length < 2 ? new Dictionary<string, string>() :
			parts[1].Split('&').Select(a => a.Split('=')).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : string.Empty);
		FBResult result = new FBResult(null, "Unknown path: " + query);
		if (!IsLoggedIn)
		{
			result = new FBResult(null, "Not signed in");
		}
		else if (path == "me" && method == Facebook.HttpMethod.GET)
		{
			result = new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { ["id"] = UserId, ["first_name"] = FirstName }));
		}
		else if ((path == "me/picture" || path == UserId + "/picture") && method == Facebook.HttpMethod.GET)
		{
			result = new FBResult(string.Empty, null, new Texture2D(int.Parse(arguments["width"]), int.Parse(arguments["height"])));
		}
		else if (path == "me/scores" && method == Facebook.HttpMethod.POST && formData != null && int.TryParse(formData["score"], out int score))
		{
			scores[UserId] = score;
			result = new FBResult("true");
		}
		else if (path == "app/scores" && method == Facebook.HttpMethod.GET)
		{
			var data = scores.OrderByDescending(s => s.Value).Select(s => new { score = s.Value, user = new { id = s.Key, name = UserName } });
			result = new FBResult(JsonSerializer.Serialize(new { data }));
		}
		callback?.Invoke(result);
	}
}

public static class Util
{
	public static string GetPictureURL(string facebookID, int? width = null, int? height = null)
	{
		return "/" + facebookID + "/picture?width=" + (width ?? 128) + "&height=" + (height ?? 128);
	}

	/// <summary>
	/// The object's fields, each as a string.
	/// </summary>
	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		using JsonDocument document = JsonDocument.Parse(response);
		return document.RootElement.EnumerateObject().ToDictionary(p => p.Name, p => p.Value.ToString());
	}

	/// <summary>
	/// The entries under "data", objects as Dictionary&lt;string, object&gt;; none when there is no
	/// such list.
	/// </summary>
	public static List<object> DeserializeScores(string response)
	{
		if (string.IsNullOrEmpty(response))
		{
			return new List<object>();
		}
		using JsonDocument document = JsonDocument.Parse(response);
		return document.RootElement.TryGetProperty("data", out JsonElement data) ? (List<object>)ToObject(data) : new List<object>();
	}

	static object ToObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				return element.EnumerateObject().ToDictionary(p => p.Name, p => ToObject(p.Value));
			case JsonValueKind.Array:
				return element.EnumerateArray().Select(ToObject).ToList();
			case JsonValueKind.Number:
				return element.GetInt64();
			case JsonValueKind.String:
				return element.GetString();
			default:
				return element.ToString();
		}
	}
}
