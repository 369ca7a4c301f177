// Stand-in for the game's backend: a plain HTTP server on 127.0.0.1 that keeps its players and their
// awards in a file of its own in the data folder (GameServer.json), and the posted events in memory.
// Each new player gets the seed file's diff and awards; a known player's syncs get what changed on
// the server for the player since (nothing, unless awards were added).
//   POST /api/player          {id, ...}           -> {diff, awards (not cashed out)}
//   POST /api/awards/cashout  {id, award_id}      -> {ok, award}
//   POST /api/events          {user_public_id, data, ...} -> {ok}
//   GET  /assets/NAME         a cross-promotion asset bundle
// The seed's campaigns (sent with each sync) name this server's address as {server}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		readonly HttpListener listener = new HttpListener();
		readonly object sync = new object();
		readonly Dictionary<string, object> seed;
		readonly string baseUrl;
		readonly Dictionary<string, Dictionary<string, object>> players = new Dictionary<string, Dictionary<string, object>>();
		readonly Dictionary<string, List<Dictionary<string, object>>> awards = new Dictionary<string, List<Dictionary<string, object>>>();
		readonly List<Dictionary<string, object>> events = new List<Dictionary<string, object>>();
		readonly string file;
		bool stopped;

		Server(int port, string dataDir, string seedFile)
		{
			seed = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(seedFile));
			file = Path.Combine(dataDir, "GameServer.json");
			if (File.Exists(file))
			{
				Dictionary<string, object> kept = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(file));
				foreach (KeyValuePair<string, object> player in (Dictionary<string, object>)kept["players"])
					players[player.Key] = (Dictionary<string, object>)player.Value;
				foreach (KeyValuePair<string, object> owned in (Dictionary<string, object>)kept["awards"])
					awards[owned.Key] = ((List<object>)owned.Value).ConvertAll(a => (Dictionary<string, object>)a);
			}
			baseUrl = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(baseUrl + "/");
			listener.Start();
			new Thread(Loop) { IsBackground = true }.Start();
		}

		/// <summary>Starts listening with what it kept in dataDir; seedFile defaults to the seed.json shipped beside this server.</summary>
		public static Server Start(int port, string dataDir, string seedFile = null)
		{
			return new Server(port, dataDir, seedFile ?? Path.Combine(AppContext.BaseDirectory, "GameServer", "seed.json"));
		}

		/// <summary>Once stopped, a request still in hand writes nothing, so a new server on the same folder reads whole data.</summary>
		public void Stop() { lock (sync) { stopped = true; listener.Close(); } }

		/// <summary>The bodies posted to /api/events so far.</summary>
		public List<Dictionary<string, object>> Events
		{
			get { lock (sync) return new List<Dictionary<string, object>>(events); }
		}

		/// <summary>An award the server holds for a known player (what the backend's staff would grant).</summary>
		public void AddAward(string playerId, string awardId, string kind, int amount)
		{
			lock (sync)
			{
				awards[playerId].Add(new Dictionary<string, object> { { "id", awardId }, { "kind", kind }, { "amount", amount } });
				Save();
			}
		}

		void Save()
		{
			if (stopped) return;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, MiniJSON.Json.Serialize(new Dictionary<string, object> { { "players", players }, { "awards", awards } }));
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				try
				{
					HttpListenerContext context = listener.GetContext();
					string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
					object answer;
					lock (sync) answer = Handle(context.Request.Url.AbsolutePath, MiniJSON.Json.Deserialize(body) as Dictionary<string, object>);
					context.Response.StatusCode = answer == null ? 404 : 200;
					byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "{}" : MiniJSON.Json.Serialize(answer));
					context.Response.ContentType = "application/json";
					context.Response.KeepAlive = false;
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
				catch (Exception)
				{
					// A client gone, or the server stopped, mid-answer.
				}
			}
		}

		object Handle(string path, Dictionary<string, object> request)
		{
			if (path.StartsWith("/assets/")) return new Dictionary<string, object> { { "bundle", path } };
			if (request == null) return null;
			switch (path)
			{
				case "/api/player":
					string id = request["id"].ToString();
					bool isNew = !players.ContainsKey(id);
					if (isNew)
					{
						awards[id] = new List<Dictionary<string, object>>();
						foreach (object award in (List<object>)seed["awards"])
							awards[id].Add(new Dictionary<string, object>((Dictionary<string, object>)award));
					}
					players[id] = request;
					Save();
					object diff = isNew ? seed["diff"] : new Dictionary<string, object>();
					object campaigns = MiniJSON.Json.Deserialize(MiniJSON.Json.Serialize(seed["campaigns"]).Replace("{server}", baseUrl));
					return new Dictionary<string, object> { { "diff", diff }, { "awards", awards[id].FindAll(a => !a.ContainsKey("cashed")) }, { "campaigns", campaigns } };
				case "/api/awards/cashout":
					List<Dictionary<string, object>> owned;
					Dictionary<string, object> found = null;
					if (awards.TryGetValue(request["id"].ToString(), out owned))
						found = owned.Find(a => a["id"].ToString() == request["award_id"].ToString() && !a.ContainsKey("cashed"));
					if (found != null)
					{
						found["cashed"] = true;
						Save();
					}
					return new Dictionary<string, object> { { "ok", found != null }, { "award", found } };
				case "/api/events":
					events.Add(request);
					return new Dictionary<string, object> { { "ok", true } };
			}
			return null;
		}
	}
}
