// Stand-in for MiniJSON (the small Json.Serialize/Deserialize helper the game bundles), handing on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>Objects → Dictionary&lt;string,object&gt;, arrays → List&lt;object&gt;, integers → long,
		/// other numbers → double; empty or invalid text → null.</summary>
		public static object Deserialize(string json)
		{
			if (string.IsNullOrWhiteSpace(json))
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return toObject(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object toObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						dict[p.Name] = toObject(p.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(toObject(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l))
						return l;
					return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		/// <summary>Dictionaries, lists, strings, numbers, bools and null; anything else as its ToString().</summary>
		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					write(w, obj);
				return System.Text.Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static void write(Utf8JsonWriter w, object value)
		{
			switch (value)
			{
				case null: w.WriteNullValue(); break;
				case string s: w.WriteStringValue(s); break;
				case bool b: w.WriteBooleanValue(b); break;
				case IDictionary dict:
					w.WriteStartObject();
					foreach (DictionaryEntry entry in dict)
					{
						w.WritePropertyName(entry.Key.ToString());
						write(w, entry.Value);
					}
					w.WriteEndObject();
					break;
				case IList list:
					w.WriteStartArray();
					foreach (object item in list)
						write(w, item);
					w.WriteEndArray();
					break;
				case sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal:
					w.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
					break;
				default: w.WriteStringValue(value.ToString()); break;
			}
		}
	}
}
