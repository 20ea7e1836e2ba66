// Stands in for the game's server: HTTP on 127.0.0.1 on a port chosen at start (the CGI paths the client
// posts to and the resource folder), and on the same port the WebSocket side for online matches.
//   var s = new GameServer.Server(dataDir); s.Start(); ... s.BaseUrl ... s.Stop();
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
	public class Server
	{
		readonly object m_Lock = new object();
		readonly Store m_Store;
		readonly Resources m_Resources;
		readonly Api m_Api;
		HttpListener m_Listener;
		Thread m_Thread;
		MatchRelay m_Relay;
		int m_Port;

		// dataDir: where the state file is kept. packDir: the folder the resource pack is made from
		// (optional).
		public Server(string dataDir, string packDir = null)
		{
			m_Store = new Store(dataDir);
			m_Resources = new Resources(packDir, () => BaseUrl);
			m_Api = new Api(this, m_Store);
			Verbose = Environment.GetEnvironmentVariable("GAME_SERVER_LOG") == "1";
		}

		// "http://127.0.0.1:PORT/", what the client puts before each CGI path.
		public string BaseUrl { get { return "http://127.0.0.1:" + m_Port + "/"; } }

		// The client's resource URL.
		public string ResourceUrl { get { return BaseUrl + "resources/"; } }

		// "ws://127.0.0.1:PORT", the online match socket (the same port as HTTP).
		public string WebSocketUrl { get { return "ws://127.0.0.1:" + m_Port; } }

		public int Port { get { return m_Port; } }

		// Logs each request to standard output when set (also set by GAME_SERVER_LOG=1).
		public bool Verbose { get; set; }

		internal object Lock { get { return m_Lock; } }
		internal Store Store { get { return m_Store; } }
		internal Api Api { get { return m_Api; } }

		public void Start()
		{
			if (m_Listener != null) return;
			m_Port = FreePort();
			m_Listener = new HttpListener();
			m_Listener.Prefixes.Add(BaseUrl);
			m_Listener.Start();
			m_Thread = new Thread(Loop) { IsBackground = true, Name = "GameServer.Http" };
			m_Relay = new MatchRelay(this);
			m_Thread.Start();
		}

		public void Stop()
		{
			if (m_Relay != null) { m_Relay.Stop(); m_Relay = null; }
			if (m_Listener == null) return;
			HttpListener l = m_Listener;
			m_Listener = null;
			try { l.Stop(); l.Close(); } catch (Exception) { }
			if (m_Thread != null) { m_Thread.Join(2000); m_Thread = null; }
			lock (m_Lock) m_Store.Save();
		}

		// For a test's own call: marks the user's purchases as paid. Billing then grants the special
		// money the client asks for; without this call it grants nothing.
		public void SetPaid(string username, bool paid)
		{
			lock (m_Lock)
			{
				JsonData u = m_Store.Find(username);
				if (u == null) throw new ArgumentException("no such user: " + username);
				u["paid"] = paid;
				m_Store.Save();
			}
		}

		// For tests of the client's error path: the next `times` calls to path (a CGI path such as
		// "users/login") answer {"status":status,"msg":...}.
		public void FailNext(string path, int times = 1, string status = "error")
		{
			lock (m_Lock) m_Api.FailNext(path, times, status);
		}

		// The CGI paths answered.
		public string[] Paths
		{
			get { return new System.Collections.Generic.List<string>(m_Api.Paths).ToArray(); }
		}

		// For tests: a copy of a user's stored record (null when there is none).
		public string GetUserJson(string username)
		{
			lock (m_Lock)
			{
				JsonData u = m_Store.Find(username);
				return u == null ? null : J.Text(u);
			}
		}

		// For tests: the names of the stored users.
		public string[] GetUserNames()
		{
			lock (m_Lock)
			{
				string[] names = new string[m_Store.Users.Count];
				m_Store.Users.Keys.CopyTo(names, 0);
				return names;
			}
		}

		static int FreePort()
		{
			TcpListener t = new TcpListener(IPAddress.Loopback, 0);
			t.Start();
			int port = ((IPEndPoint)t.LocalEndpoint).Port;
			t.Stop();
			return port;
		}

		void Loop()
		{
			while (true)
			{
				HttpListener l = m_Listener;
				if (l == null) return;
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			try
			{
				if (ctx.Request.IsWebSocketRequest)
				{
					if (Verbose) Console.WriteLine("[GameServer] WebSocket " + ctx.Request.Url.AbsolutePath);
					m_Relay.Accept(ctx);
					return;
				}
				string path = ctx.Request.Url.AbsolutePath.TrimStart('/');
				if (path.StartsWith("resources/"))
				{
					string type;
					byte[] data = m_Resources.Get(Uri.UnescapeDataString(path.Substring("resources/".Length)), out type);
					if (Verbose) Console.WriteLine("[GameServer] GET " + path + (data == null ? " 404" : ""));
					if (data == null) { Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found")); return; }
					Send(ctx, 200, type, data);
					return;
				}

				string body;
				using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
				string sid = SessionOf(ctx.Request.Headers["Cookie"]);
				string setCookie;
				string json = m_Api.Handle(path, body, sid, out setCookie);
				if (Verbose) Console.WriteLine("[GameServer] POST " + path + " -> " + (json.Length > 200 ? json.Substring(0, 200) + "..." : json));
				if (setCookie != null) ctx.Response.Headers.Add("Set-Cookie", setCookie);
				Send(ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
			}
			catch (Exception e)
			{
				if (m_Listener == null) return;	// stopped while answering
				Console.WriteLine("[GameServer] " + ctx.Request.Url.AbsolutePath + ": " + e);
				try { Send(ctx, 500, "text/plain", Encoding.UTF8.GetBytes("server error")); } catch (Exception) { }
			}
		}

		static void Send(HttpListenerContext ctx, int status, string type, byte[] data)
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = data.Length;
			ctx.Response.OutputStream.Write(data, 0, data.Length);
			ctx.Response.OutputStream.Close();
		}

		// The session id from a Cookie header ("SID=abc; expires=...; path=/; HttpOnly" as the client
		// sends back what it kept).
		public static string SessionOf(string cookie)
		{
			if (string.IsNullOrEmpty(cookie)) return null;
			foreach (string part in cookie.Split(new char[] { ';', ',' }))
			{
				string p = part.Trim();
				if (p.StartsWith("SID=")) return p.Substring(4);
			}
			return null;
		}

		// The Set-Cookie value for a session: "SID=<id>" and four more parts, as the client's
		// saveCookie keeps five parts from the header.
		public static string CookieFor(string sid)
		{
			return "SID=" + sid + "; expires=Thu, 01-Jan-2037 00:00:00 GMT; path=/; HttpOnly";
		}
	}
}
