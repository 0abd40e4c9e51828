// Stand-in for the Facebook SDK (Facebook.Unity) and its graph server. FB.Graph is the server's store, filled
// by the host: a path ("/me", "/me/friends", "/me/scores") and the fields stored there. GET answers what is
// stored at a path, POST stores its form data there. Login succeeds only when the store holds a user ("/me").
// Shares and app requests are logged, not sent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IShareResult : IResult { }
	public interface IAppRequestResult : IResult { }

	class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public bool Cancelled { get; set; }
	}

	public static class FB
	{
		public static readonly Dictionary<string, IDictionary<string, object>> Graph = new Dictionary<string, IDictionary<string, object>>();
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		internal static void Reset()
		{
			Graph.Clear();
			IsInitialized = IsLoggedIn = false;
		}

		public static void Init(InitDelegate onInitComplete = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void ActivateApp()
		{
			Debug.Log("FB: app activated");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			IsLoggedIn = Graph.ContainsKey("/me");
			callback?.Invoke(new Result { Cancelled = !IsLoggedIn });
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			var path = query.Split('?')[0];
			var result = new Result();
			if (method == HttpMethod.POST)
				Graph[path] = formData.ToDictionary(p => p.Key, p => (object)p.Value);
			else if (Graph.TryGetValue(path, out var stored))
				result.ResultDictionary = stored;
			else
				result.Error = "Nothing at " + path;
			callback?.Invoke(result);
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			Debug.Log("FB share: " + contentTitle + ": " + contentDescription);
			callback?.Invoke(new Result());
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			Debug.Log("FB app request: " + title + ": " + message + " [" + data + "]");
			callback?.Invoke(new Result());
		}
	}
}
