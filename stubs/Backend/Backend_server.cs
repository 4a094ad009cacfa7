// Plain stand-in for the game's backend server (not the real one, which is not available): an HTTP
// server on the loopback interface that keeps users, scores, facebook ids and friend lists in
// memory and answers the requests the game's Ingame_webservice_callback makes, computing each answer
// from what it was sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Backend
{
	public class Backend_server : IDisposable
	{
		class User
		{
			public string UniqueId, FacebookId = "", Username = "", FirstName = "", LastName = "";
			public int Highscore, Gifts;
			public List<string> FriendIds = new List<string>();
		}

		readonly HttpListener _listener = new HttpListener();
		readonly Dictionary<string, User> _users = new Dictionary<string, User>();
		public string Url { get; }

		/// <summary>Listens on this machine; port 0 takes a free one.</summary>
		public Backend_server(int port = 0)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://localhost:" + port + "/";
			_listener.Prefixes.Add(Url);
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try { context = _listener.GetContext(); }
				catch (Exception) { return; }
				string answer;
				int status = 200;
				try { lock (_users) answer = Answer(context.Request.QueryString); }
				catch (Exception e) { status = 400; answer = JsonSerializer.Serialize(new { error = e.Message }); }
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.StatusCode = status;
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		string Answer(System.Collections.Specialized.NameValueCollection q)
		{
			string action = q["action"];
			if (action == "get_total_gifts")
				return Value(_users.Values.Sum(u => u.Gifts).ToString());
			User user = GetUser(q["uniqueid"], action == "register_user");
			switch (action)
			{
				case "register_user":
					return Value("ok");
				case "update_score":
					user.Highscore = int.Parse(q["highscore"]);
					user.Gifts = int.Parse(q["gifts"]);
					return Value("ok");
				case "add_facebook_info":
					user.Username = q["username"] ?? "";
					user.FirstName = q["firstname"] ?? "";
					user.LastName = q["lastname"] ?? "";
					user.FacebookId = q["facebookid"] ?? "";
					return Value("ok");
				case "update_friends":
					user.FriendIds = (q["friends"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
					return Friends(user);
				case "get_friends":
					return Friends(user);
			}
			throw new ArgumentException("unknown action " + action);
		}

		/// <summary>Only a registration makes a user; every other call needs one.</summary>
		User GetUser(string uniqueId, bool register)
		{
			if (string.IsNullOrEmpty(uniqueId)) throw new ArgumentException("uniqueid missing");
			if (!_users.TryGetValue(uniqueId, out User user))
			{
				if (!register) throw new ArgumentException("unknown user " + uniqueId);
				_users[uniqueId] = user = new User { UniqueId = uniqueId };
			}
			return user;
		}

		static string Value(string value) => JsonSerializer.Serialize(new { value });

		/// <summary>The asking user first, then each stored user whose facebook id is in its friend list.</summary>
		string Friends(User user)
		{
			List<User> players = new List<User> { user };
			players.AddRange(_users.Values.Where(u => u != user && u.FacebookId != "" && user.FriendIds.Contains(u.FacebookId)));
			return JsonSerializer.Serialize(new
			{
				players = players.Select(u => new
				{
					facebookid = u.FacebookId,
					firstname = u.FirstName,
					lastname = u.LastName,
					gifts = u.Gifts.ToString(),
					highscore = u.Highscore.ToString()
				})
			});
		}

		public void Dispose() => _listener.Close();

		/// <summary>Runs on its own until stopped: dotnet run --project stubs/Backend -- PORT</summary>
		public static void Main(string[] args)
		{
			using Backend_server server = new Backend_server(args.Length > 0 ? int.Parse(args[0]) : 0);
			Console.WriteLine("Backend_server listening at " + server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
