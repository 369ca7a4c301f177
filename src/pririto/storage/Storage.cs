/*
 * Builds the tuning data once when a Storage is constructed, by reading knobs.json under the
 * program's base directory and storing it as a KnobsModel under the name "knobs". getData returns
 * any stored entry by name, and getKnobs casts that one entry back to KnobsModel.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace pririto.storage
{
	/// <summary>
	/// App.Storage: named data models; "knobs" (the tuning values) come from Resources/knobs.json.
	/// </summary>
	public class Storage
	{
		private Dictionary<string, object> _data = new Dictionary<string, object>();

		public Storage()
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "knobs.json");
			// File.ReadAllText throws when the file is missing or unreadable, so no Storage can be
			// built without it.
			_data["knobs"] = new KnobsModel(MiniJSON.Json.Deserialize(File.ReadAllText(file)));
		}

		public object getData(string name)
		{
			object data;
			// An unknown name gives null rather than throwing.
			return _data.TryGetValue(name, out data) ? data : null;
		}

		public KnobsModel getKnobs()
		{
			return (KnobsModel)getData("knobs");
		}
	}

	public class KnobsModel : JsonDictionary
	{
		public KnobsModel(object data) : base(data) { }

		public JsonDictionary getProgressiveJackpotConfiguration() { return getJsonDictionary("progressive_jackpot"); }
		public JsonDictionary getUpdatePromptConfiguration() { return getJsonDictionary("update_prompt"); }
	}
}
