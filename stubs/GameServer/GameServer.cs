// Stand-in for the game's server: answers the game's calls (a form POST, or a GET without fields, to
// /<uri>) from an in-memory store of accounts, matches, tournaments, friends and leaderboards.
// Replies are {"error": {"NAME": {}}, "data": {...}}, with no "error" key on success; NAME is one of
// the constants of the call's ErrorRequest* class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

namespace QuizServer
{
	/// <summary>
	/// A call refused with an error name.
	/// </summary>
	internal class Refusal : Exception
	{
		public readonly string name;

		public Refusal(string name) : base(name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// One call: its form fields and, once identified, the caller's account.
	/// </summary>
	internal class Call
	{
		public readonly Dictionary<string, string> fields;
		public Account me;

		public Call(Dictionary<string, string> fields)
		{
			this.fields = fields;
		}

		public string text(string key)
		{
			string value;
			return fields.TryGetValue(key, out value) && value != null ? value : "";
		}

		public int number(string key)
		{
			int value;
			return int.TryParse(text(key), out value) ? value : 0;
		}

		/// <summary>
		/// The fields sent as name[KEY]=VALUE, by KEY.
		/// </summary>
		public Dictionary<string, string> map(string name)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> pair in fields)
				if (pair.Key.StartsWith(name + "[") && pair.Key.EndsWith("]"))
					result[pair.Key.Substring(name.Length + 1, pair.Key.Length - name.Length - 2)] = pair.Value ?? "";
			return result;
		}
	}

	/// <summary>
	/// Builds and walks JSON-shaped trees (Dictionary&lt;string, object&gt;, List&lt;object&gt;, numbers,
	/// strings) by slash paths such as "currencies/gold".
	/// </summary>
	internal static class Tree
	{
		public static Dictionary<string, object> obj(params object[] keysAndValues)
		{
			Dictionary<string, object> map = new Dictionary<string, object>();
			for (int i = 0; i < keysAndValues.Length; i += 2)
				map[(string)keysAndValues[i]] = keysAndValues[i + 1];
			return map;
		}

		public static List<object> list<T>(IEnumerable<T> items)
		{
			List<object> result = new List<object>();
			foreach (T item in items)
				result.Add(item);
			return result;
		}

		public static object get(Dictionary<string, object> root, string path)
		{
			object value = root;
			foreach (string key in path.Split('/'))
			{
				Dictionary<string, object> map = value as Dictionary<string, object>;
				if (map == null || !map.TryGetValue(key, out value))
					return null;
			}
			return value;
		}

		public static int number(Dictionary<string, object> root, string path)
		{
			return Convert.ToInt32(get(root, path) ?? 0);
		}

		public static Dictionary<string, object> map(Dictionary<string, object> root, string path)
		{
			return get(root, path) as Dictionary<string, object>;
		}

		/// <summary>
		/// Sets the value at the path, creating the objects on the way.
		/// </summary>
		public static void set(Dictionary<string, object> root, string path, object value)
		{
			string[] keys = path.Split('/');
			Dictionary<string, object> map = root;
			for (int i = 0; i < keys.Length - 1; i++)
			{
				object next;
				if (!map.TryGetValue(keys[i], out next) || !(next is Dictionary<string, object>))
					map[keys[i]] = next = new Dictionary<string, object>();
				map = (Dictionary<string, object>)next;
			}
			map[keys[keys.Length - 1]] = value;
		}

		public static int add(Dictionary<string, object> root, string path, int delta)
		{
			int value = number(root, path) + delta;
			set(root, path, value);
			return value;
		}

		/// <summary>
		/// A parsed JSON value as plain objects: objects as Dictionary&lt;string, object&gt;, arrays as
		/// List&lt;object&gt;, whole numbers as long, other numbers as double.
		/// </summary>
		public static object plain(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> map = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						map[property.Name] = plain(property.Value);
					return map;
				case JsonValueKind.Array:
					List<object> items = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						items.Add(plain(item));
					return items;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// The server: Start/Stop run it over HTTP on 127.0.0.1; Handle answers one call in-process.
	/// </summary>
	public partial class GameServer
	{
		/// <summary>
		/// The AppSettings data: what jokers cost, what the camembert and a rewarded video give, and
		/// the rank a match won, drawn or lost gives.
		/// </summary>
		static readonly Dictionary<string, object> appConfig = Tree.obj(
			"version", "0.0.1",
			"account_joker_gold_cost", 1,
			"account_joker_upgrade_limit_gold_cost", 300,
			"account_gift_machine_gold_cost", 100,
			"account_camembert_use_gold", 100,
			"account_camembert_use_ticket", 1,
			"account_ads_video_reward_gold", 5,
			"game_win_rank", 10,
			"game_draw_rank", 3,
			"game_lose_rank", -5);

		/// <summary>
		/// Calls answered without identity_id and token.
		/// </summary>
		static readonly HashSet<string> openRoutes = new HashSet<string> { "account/create/email", "account/login/email", "account/login/fb", "app/config" };

		static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		readonly object gate = new object();
		readonly Random random = new Random();
		readonly Dictionary<string, Func<Call, Dictionary<string, object>>> routes = new Dictionary<string, Func<Call, Dictionary<string, object>>>();
		HttpListener listener;
		Thread loop;

		public GameServer()
		{
			loadQuestions();
			addAccountRoutes();
			addGameRoutes();
			addTournamentRoutes();
			addSocialRoutes();
			routes["app/config"] = call => Tree.obj("app_config", appConfig);
		}

		static int config(string key)
		{
			return (int)appConfig[key];
		}

		/// <summary>
		/// Listens on http://127.0.0.1:port/ (port 0: a free port) and returns the port.
		/// </summary>
		public int Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			loop = new Thread(serve) { IsBackground = true, Name = "GameServer" };
			loop.Start();
			return port;
		}

		public void Stop()
		{
			listener.Close();
			loop.Join(2000);
		}

		/// <summary>
		/// Answers one call (uri with or without its leading slash) with the reply's plain JSON shape,
		/// as the game parses it: objects as Dictionary&lt;string, object&gt;, arrays as
		/// List&lt;object&gt;, whole numbers as long.
		/// </summary>
		public Dictionary<string, object> Handle(string uri, Dictionary<string, string> fields)
		{
			using (JsonDocument document = JsonDocument.Parse(HandleJson(uri, fields)))
				return (Dictionary<string, object>)Tree.plain(document.RootElement);
		}

		/// <summary>
		/// Answers one call with the reply's JSON text. Calls are answered one at a time.
		/// </summary>
		internal string HandleJson(string uri, Dictionary<string, string> fields)
		{
			Dictionary<string, object> reply = new Dictionary<string, object>();
			lock (gate)
			{
				try
				{
					uri = uri.Trim('/');
					Func<Call, Dictionary<string, object>> route;
					if (!routes.TryGetValue(uri, out route))
						throw new Refusal("REQUEST_FAILED");
					Call call = new Call(fields ?? new Dictionary<string, string>());
					if (!openRoutes.Contains(uri))
						call.me = identify(call);
					reply["data"] = route(call);
				}
				catch (Refusal refusal)
				{
					reply["error"] = Tree.obj(refusal.name, new Dictionary<string, object>());
					reply["data"] = new Dictionary<string, object>();
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + uri + ": " + e);
					reply["error"] = Tree.obj("REQUEST_FAILED", new Dictionary<string, object>());
					reply["data"] = new Dictionary<string, object>();
				}
				return JsonSerializer.Serialize(reply, jsonOptions);
			}
		}

		/// <summary>
		/// The account whose cognito identity the call sends back (fields identity_id and token).
		/// </summary>
		Account identify(Call call)
		{
			Account account;
			if (tokens.TryGetValue(call.text("token"), out account) && account.identityId == call.text("identity_id"))
				return account;
			throw new Refusal("MISSING_COGNITO_ID");
		}

		void serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					// Stop closed the listener.
					return;
				}
				try
				{
					byte[] body = Encoding.UTF8.GetBytes(HandleJson(context.Request.Url.AbsolutePath, readFields(context.Request)));
					context.Response.ContentType = "application/json; charset=utf-8";
					context.Response.ContentLength64 = body.Length;
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + e.Message);
				}
			}
		}

		/// <summary>
		/// The query string's fields, then the body's: url-encoded or multipart/form-data.
		/// </summary>
		static Dictionary<string, string> readFields(HttpListenerRequest request)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			addPairs(fields, request.Url.Query.TrimStart('?'));
			if (!request.HasEntityBody)
				return fields;

			string body;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();
			string type = request.ContentType ?? "";
			int boundary = type.IndexOf("boundary=");
			if (type.StartsWith("multipart/form-data") && boundary >= 0)
				addParts(fields, body, type.Substring(boundary + 9).Split(';')[0].Trim('"'));
			else
				addPairs(fields, body);
			return fields;
		}

		static void addPairs(Dictionary<string, string> fields, string text)
		{
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int equals = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(equals < 0 ? pair : pair.Substring(0, equals));
				fields[key] = equals < 0 ? "" : WebUtility.UrlDecode(pair.Substring(equals + 1));
			}
		}

		/// <summary>
		/// Each part: headers holding name="KEY" (or name=KEY), a blank line, then the value.
		/// </summary>
		static void addParts(Dictionary<string, string> fields, string body, string boundary)
		{
			foreach (string part in body.Split("--" + boundary))
			{
				int head = part.IndexOf("\r\n\r\n");
				var name = Regex.Match(part.Substring(0, Math.Max(0, head)), "name=\"?([^\";\r\n]*)");
				if (head < 0 || !name.Success)
					continue;
				string value = part.Substring(head + 4);
				if (value.EndsWith("\r\n"))
					value = value.Substring(0, value.Length - 2);
				fields[name.Groups[1].Value] = value;
			}
		}
	}
}
