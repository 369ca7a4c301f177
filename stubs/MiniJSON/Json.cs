// Stand-in for MiniJSON: hands on to System.Text.Json. Deserialize gives Dictionary<string, object>,
// List<object>, long, double, string, bool or null; Serialize writes those (and other values) back.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long l;
					return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj) { return JsonSerializer.Serialize(Plain(obj)); }

		static object Plain(object obj)
		{
			if (obj == null || obj is string) return obj;
			IDictionary dict = obj as IDictionary;
			if (dict != null)
			{
				Dictionary<string, object> d = new Dictionary<string, object>();
				foreach (DictionaryEntry e in dict) d[e.Key.ToString()] = Plain(e.Value);
				return d;
			}
			IEnumerable list = obj as IEnumerable;
			if (list != null)
			{
				List<object> l = new List<object>();
				foreach (object item in list) l.Add(Plain(item));
				return l;
			}
			return obj.GetType().IsPrimitive || obj is decimal ? obj : obj.ToString();
		}
	}
}
