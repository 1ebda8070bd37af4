// Stand-in for the game's services ("Cockpit") server: a small HttpListener on 127.0.0.1 that registers, updates
// and deletes users (kept in users.json in its data folder), serves a user's data for a game (the game's parameters),
// the promotions of its own promotions.json and a blank PNG for every creative, and accepts logs. Each request is
// logged to the console.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace CockpitServer
{
	public sealed class Server
	{
		// a 1x1 white PNG
		static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR42mP4DwQACfsD/Wj6HMwAAAAASUVORK5CYII=");

		readonly HttpListener listener = new HttpListener();
		readonly string usersFile;
		// [{"id": N, <the registration form's fields>, "games": {"<gameId>": {"logs": N}}}]
		readonly JsonArray users;

		public string BaseAddress { get; private set; }

		Server(int port, string dataDir)
		{
			BaseAddress = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(BaseAddress);
			Directory.CreateDirectory(dataDir);
			usersFile = Path.Combine(dataDir, "users.json");
			users = File.Exists(usersFile) ? JsonNode.Parse(File.ReadAllText(usersFile)).AsArray() : new JsonArray();
		}

		public static Server Start(int port, string dataDir)
		{
			Server server = new Server(port, dataDir);
			server.listener.Start();
			Task.Run(server.Listen);
			Console.WriteLine("SERVER: listening on " + server.BaseAddress + " (" + server.users.Count + " users)");
			return server;
		}

		public void Stop()
		{
			listener.Close();
		}

		async Task Listen()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return; // stopped
				}
				try
				{
					lock (users)
						Handle(context.Request, context.Response);
				}
				catch (Exception e)
				{
					Console.WriteLine("SERVER: error " + e.Message);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		void Handle(HttpListenerRequest request, HttpListenerResponse response)
		{
			byte[] body;
			using (MemoryStream m = new MemoryStream())
			{
				request.InputStream.CopyTo(m);
				body = m.ToArray();
			}
			string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
			string route = request.HttpMethod + " " + string.Join("/", path.Select((p, i) => i % 2 == 1 && path[0] == "users" ? "*" : p));
			JsonObject user = path.Length > 1 && path[0] == "users" ? users.OfType<JsonObject>().FirstOrDefault(u => u["id"].ToString() == path[1]) : null;
			string game = path.Length > 3 ? path[3] : null;

			if (request.HttpMethod == "GET" && path.Length == 2 && path[0] == "creatives" && path[1].EndsWith(".png"))
			{
				Console.WriteLine("SERVER: creative " + path[1]);
				response.ContentType = "image/png";
				response.OutputStream.Write(BlankPng, 0, BlankPng.Length);
				return;
			}
			if (route == "POST users")
			{
				Register(Form(body), response);
				return;
			}
			if (route != "PUT users/*" && route != "DELETE users/*/games/*" && route != "GET users/*/games/*" && route != "GET users/*/games/*/promotions" && route != "POST users/*/games/*/logs")
			{
				Console.WriteLine("SERVER: no such address " + request.HttpMethod + " " + request.Url.AbsolutePath);
				Reply(response, Fail("Not found"), 404);
				return;
			}
			if (user == null)
			{
				Console.WriteLine("SERVER: no user " + path[1]);
				Reply(response, Fail("User not found"));
				return;
			}
			int id = (int)user["id"];
			JsonObject games = user["games"] as JsonObject;
			if (games == null)
				user["games"] = games = new JsonObject();

			if (route == "PUT users/*")
			{
				foreach (var field in Form(body))
					user[field.Key] = field.Value.DeepClone();
				Save();
				Console.WriteLine("SERVER: updated user " + id);
				Reply(response, Success(id));
			}
			else if (route == "DELETE users/*/games/*")
			{
				games.Remove(game);
				Save();
				Console.WriteLine("SERVER: deleted the data of user " + id + " for game " + game);
				Reply(response, Success(null));
			}
			else if (route == "GET users/*/games/*")
			{
				Console.WriteLine("SERVER: parameters of game " + game + " sent to user " + id);
				Reply(response, new JsonObject { ["status"] = "success", ["data"] = games[game]?.DeepClone() ?? new JsonObject() });
			}
			else if (route == "GET users/*/games/*/promotions")
			{
				JsonNode promotions = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "CockpitServer", "promotions.json")));
				Rewrite(promotions);
				Console.WriteLine("SERVER: promotions sent to user " + id + " for game " + game);
				Reply(response, new JsonObject { ["status"] = "success", ["data"] = promotions });
			}
			else
			{
				string md5 = request.Headers["content-md5"];
				if (md5 != null && !string.Equals(md5, Convert.ToHexString(MD5.HashData(body)), StringComparison.OrdinalIgnoreCase))
				{
					Console.WriteLine("SERVER: logs of user " + id + " refused (content-md5 does not match)");
					Reply(response, Fail("Checksum mismatch"), 400);
					return;
				}
				JsonObject logs = JsonNode.Parse(body).AsObject();
				int count = logs.Sum(p => p.Value is JsonArray a ? a.Count : 0);
				JsonObject stats = games[game] as JsonObject;
				if (stats == null)
					games[game] = stats = new JsonObject { ["logs"] = 0 };
				stats["logs"] = (int)stats["logs"] + count;
				Save();
				Console.WriteLine("SERVER: " + count + " logs arrived from user " + id + " for game " + game + " (" + string.Join(", ", logs.Where(p => p.Value is JsonArray).Select(p => p.Key)) + ")");
				Reply(response, Success(null));
			}
		}

		void Register(JsonObject form, HttpListenerResponse response)
		{
			string device = (string)form["deviceIdentifier"];
			JsonObject known = users.OfType<JsonObject>().FirstOrDefault(u => (string)u["deviceIdentifier"] == device);
			if (known != null)
			{
				Console.WriteLine("SERVER: device " + device + " is already user " + known["id"]);
				JsonObject fail = Fail("User already exists");
				fail["data"] = new JsonObject { ["id"] = (int)known["id"] };
				Reply(response, fail);
				return;
			}
			int id = users.Count == 0 ? 1 : users.Max(u => (int)u["id"]) + 1;
			form["id"] = id;
			users.Add(form);
			Save();
			Console.WriteLine("SERVER: registered user " + id + " for device " + device);
			Reply(response, Success(id));
		}

		// Creative addresses in promotions.json are paths on this server ("/creatives/x.png").
		void Rewrite(JsonNode node)
		{
			if (node is JsonArray array)
				foreach (JsonNode item in array)
					Rewrite(item);
			else if (node is JsonObject o)
				foreach (var p in o.ToList())
				{
					if (p.Key.EndsWith("Url") && p.Value is JsonValue v && v.TryGetValue(out string s) && s.StartsWith("/"))
						o[p.Key] = BaseAddress + s.Substring(1);
					else
						Rewrite(p.Value);
				}
		}

		static JsonObject Form(byte[] body)
		{
			JsonObject form = new JsonObject();
			foreach (string pair in Encoding.UTF8.GetString(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				form[WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			return form;
		}

		static JsonObject Success(int? id)
		{
			JsonObject json = new JsonObject { ["status"] = "success" };
			if (id != null)
				json["data"] = new JsonObject { ["id"] = id.Value };
			return json;
		}

		static JsonObject Fail(string message)
		{
			return new JsonObject { ["status"] = "fail", ["message"] = message };
		}

		static void Reply(HttpListenerResponse response, JsonObject json, int status = 200)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(json.ToJsonString());
			response.StatusCode = status;
			response.ContentType = "application/json";
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		void Save()
		{
			File.WriteAllText(usersFile, users.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
