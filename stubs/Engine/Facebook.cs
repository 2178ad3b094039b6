// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity): no network is reached. It signs
// in one local test account whose user id comes from the environment variable QUIZ_FB_ID (default
// "10000000000001") and whose token comes from QUIZ_FB_TOKEN (default "local-test-token"); that
// account has no friends. Callbacks run at once.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IGraphResult : IResult
	{
		IDictionary<string, object> ResultDictionary { get; }
	}

	public class AccessToken
	{
		public string UserId { get; set; }
		public string TokenString { get; set; }
	}

	class Result : ILoginResult, IGraphResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public AccessToken AccessToken { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			AccessToken token = new AccessToken
			{
				UserId = Environment.GetEnvironmentVariable("QUIZ_FB_ID") ?? "10000000000001",
				TokenString = Environment.GetEnvironmentVariable("QUIZ_FB_TOKEN") ?? "local-test-token"
			};
			callback(new Result { AccessToken = token });
		}

		public static void LogOut()
		{
		}

		/// <summary>
		/// Graph calls answer an empty "data" list (the test account has no friends).
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			callback(new Result { ResultDictionary = new Dictionary<string, object> { { "data", new List<object>() } } });
		}
	}
}
