/*
 * Wraps a parsed JSON object and reads typed values from it. Each getter looks the key up through
 * get, which gives null for a missing key, then converts the value or returns the default.
 * Anything that is not an IDictionary, null included, becomes an empty one, so getJsonDictionary
 * can chain through missing keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	/// <summary>
	/// A JSON object (as MiniJSON parses it) with typed getters that fall back to a default when
	/// the key is missing or of another type.
	/// </summary>
	public class JsonDictionary
	{
		public static readonly DateTime UnixTimeZero = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		private IDictionary _data;

		public JsonDictionary() : this(new Dictionary<string, object>()) { }

		public JsonDictionary(object data)
		{
			_data = data as IDictionary ?? new Dictionary<string, object>();
		}

		public IDictionary getData() { return _data; }

		private object get(string key) { return _data.Contains(key) ? _data[key] : null; }

		public string getString(string key, string defaultValue)
		{
			object value = get(key);
			if (value is string)
				return (string)value;
			// Numbers and booleans are written in the invariant culture: 1.5 gives "1.5" and true
			// gives "True".
			return value is long || value is int || value is double || value is float || value is bool
				? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)
				: defaultValue;
		}

		public float getFloat(string key, float defaultValue)
		{
			object value = get(key);
			float parsed;
			if (value is string)
				return float.TryParse((string)value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parsed) ? parsed : defaultValue;
			return value is long || value is int || value is double || value is float ? Convert.ToSingle(value) : defaultValue;
		}

		public int getInt(string key, int defaultValue = 0)
		{
			object value = get(key);
			int parsed;
			if (value is string)
				return int.TryParse((string)value, out parsed) ? parsed : defaultValue;
			// Convert.ToInt32 rounds to even, so 2.5 gives 2 and 3.5 gives 4.
			return value is long || value is int || value is double || value is float ? Convert.ToInt32(value) : defaultValue;
		}

		public bool getBool(string key, bool defaultValue = false)
		{
			object value = get(key);
			// Only a real boolean counts; the string "true" or the number 1 gives the default.
			return value is bool ? (bool)value : defaultValue;
		}

		public List<object> getList(string key)
		{
			return get(key) as List<object> ?? new List<object>();
		}

		public JsonDictionary getJsonDictionary(string key)
		{
			return new JsonDictionary(get(key));
		}
	}
}
