using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

namespace pririto.net
{
	/// <summary>
	/// App.ApiRequester: JSON posts to the game server (App.Config.GetServerURL()). Answers arrive
	/// on the main thread, in App's Update; a failed post answers null.
	/// </summary>
	public class ApiRequester
	{
		public delegate void Callback(string method, Dictionary<string, object> response);

		private static readonly HttpClient client = new HttpClient();
		private readonly Queue<Action> _answers = new Queue<Action>();
		private int _checkedFrame = -1;
		private bool _reachable;

		/// <summary>Whether the server takes connections; checked at most once a frame.</summary>
		public bool Reachable()
		{
			if (_checkedFrame == Time.frameCount)
				return _reachable;
			_checkedFrame = Time.frameCount;
			try
			{
				// A plain non-blocking connect, so the check needs no pool thread.
				Uri server = new Uri(App.Config.GetServerURL());
				using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
				{
					socket.Blocking = false;
					try { socket.Connect(Dns.GetHostAddresses(server.Host)[0], server.Port); }
					catch (SocketException e) when (e.SocketErrorCode == SocketError.WouldBlock || e.SocketErrorCode == SocketError.InProgress) { }
					_reachable = socket.Poll(500000, SelectMode.SelectWrite) && (int)socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error) == 0;
				}
			}
			catch (Exception)
			{
				_reachable = false;
			}
			return _reachable;
		}

		public async void DoPost(string path, Dictionary<string, object> body, Callback callback, int timeout, bool logErrors)
		{
			Dictionary<string, object> response = null;
			try
			{
				using (System.Threading.CancellationTokenSource cancel = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout)))
				{
					StringContent content = new StringContent(MiniJSON.Json.Serialize(body), Encoding.UTF8, "application/json");
					HttpResponseMessage answer = await client.PostAsync(App.Config.GetServerURL() + path, content, cancel.Token);
					response = MiniJSON.Json.Deserialize(await answer.Content.ReadAsStringAsync()) as Dictionary<string, object>;
				}
			}
			catch (Exception e)
			{
				if (logErrors)
					Debug.LogError("ApiRequester: " + path + " failed: " + e.Message);
			}
			lock (_answers)
				_answers.Enqueue(() => { if (callback != null) callback(path, response); });
		}

		/// <summary>Delivers the answers that arrived since the last frame.</summary>
		public void Update()
		{
			while (true)
			{
				Action answer;
				lock (_answers)
				{
					if (_answers.Count == 0)
						return;
					answer = _answers.Dequeue();
				}
				answer();
			}
		}
	}
}
