// Stands in for the game's server: the online match socket (the client's NODE_JS_URL), served on the
// HTTP port ("ws://127.0.0.1:PORT"). It pairs two clients that ask for a match and relays what each
// sends to the other, in the events the client's NetworkUtility reads. (The WebSocketSharp server is
// not used: it calls Delegate.BeginInvoke when a frame comes in while a connection opens, which .NET
// does not support.)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
	public class MatchRelay
	{
		readonly Server m_Server;
		readonly object m_Lock = new object();
		int m_NextId;

		// Clients waiting for a partner, and each paired client's partner.
		readonly List<Peer> m_Waiting = new List<Peer>();
		readonly Dictionary<int, Peer> m_Partner = new Dictionary<int, Peer>();
		readonly List<Peer> m_Peers = new List<Peer>();

		public MatchRelay(Server server)
		{
			m_Server = server;
		}

		// A connection the HTTP listener upgraded: served on its own thread until it closes.
		public void Accept(HttpListenerContext ctx)
		{
			HttpListenerWebSocketContext wsc = ctx.AcceptWebSocketAsync(null).GetAwaiter().GetResult();
			Peer p = new Peer(this, wsc.WebSocket, Interlocked.Increment(ref m_NextId));
			lock (m_Lock) m_Peers.Add(p);
			new Thread(p.Run) { IsBackground = true, Name = "GameServer.MatchPeer" }.Start();
		}

		public void Stop()
		{
			List<Peer> peers;
			lock (m_Lock) peers = new List<Peer>(m_Peers);
			foreach (Peer p in peers) p.Close();
		}

		// One client connection: text messages in and out.
		public class Peer
		{
			readonly MatchRelay m_Relay;
			readonly WebSocket m_Socket;
			readonly object m_SendLock = new object();

			public readonly int Id;
			public string Token;
			public string PublicCode;
			public bool IsTag;
			public bool Decided;
			public bool Finished;
			public JsonData Slot;

			public Peer(MatchRelay relay, WebSocket socket, int id)
			{
				m_Relay = relay;
				m_Socket = socket;
				Id = id;
			}

			public void Run()
			{
				try
				{
					byte[] buffer = new byte[8192];
					MemoryStream message = new MemoryStream();
					while (m_Socket.State == WebSocketState.Open)
					{
						WebSocketReceiveResult r = m_Socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).GetAwaiter().GetResult();
						if (r.MessageType == WebSocketMessageType.Close)
						{
							lock (m_SendLock) m_Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).GetAwaiter().GetResult();
							break;
						}
						message.Write(buffer, 0, r.Count);
						if (!r.EndOfMessage) continue;
						string text = Encoding.UTF8.GetString(message.ToArray());
						message.SetLength(0);
						m_Relay.Receive(this, text);
					}
				}
				catch (Exception) { }
				finally
				{
					Close();
					m_Relay.Leave(this);
				}
			}

			public void SendJson(JsonData d)
			{
				byte[] b = Encoding.UTF8.GetBytes(J.Text(d));
				try
				{
					lock (m_SendLock)
					{
						if (m_Socket.State != WebSocketState.Open) return;
						m_Socket.SendAsync(new ArraySegment<byte>(b), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
					}
				}
				catch (Exception) { Close(); }
			}

			public void Close()
			{
				try { m_Socket.Abort(); } catch (Exception) { }
			}
		}

		Peer PartnerOf(Peer p)
		{
			Peer o;
			return m_Partner.TryGetValue(p.Id, out o) ? o : null;
		}

		void Leave(Peer p)
		{
			lock (m_Lock)
			{
				m_Peers.Remove(p);
				m_Waiting.Remove(p);
				Peer o = PartnerOf(p);
				m_Partner.Remove(p.Id);
				if (o != null)
				{
					m_Partner.Remove(o.Id);
					// A client that sent its result has ended the match, not cut it: the partner still sends its own.
					if (!p.Finished) o.SendJson(J.Obj("event", "timeout", "data", J.Obj("result", "disconnect")));
				}
			}
		}

		void Receive(Peer p, string text)
		{
			JsonData msg;
			try { msg = JsonMapper.ToObject(text); }
			catch (Exception) { return; }
			if (msg == null || !msg.IsObject) return;
			string ev = J.Str(msg, "event");
			JsonData data = J.Get(msg, "data") ?? J.Obj();
			lock (m_Lock)
			{
				switch (ev)
				{
					case "match": Match(p, J.Str(msg, "token"), data); break;
					case "decide":
					case "cancel":
						{
							Peer o = PartnerOf(p);
							if (o == null) break;
							o.SendJson(J.Obj("event", ev));
							if (ev == "decide")
							{
								p.Decided = true;
								if (o.Decided)
								{
									p.SendJson(J.Obj("event", "battle_start"));
									o.SendJson(J.Obj("event", "battle_start"));
								}
							}
							break;
						}
					case "sync":
						{
							// Each thing a player chooses goes to the other as a "send" event; a turn's skill
							// slot (type 0) goes once both have chosen theirs, so neither has one before its turn.
							Peer o = PartnerOf(p);
							if (o == null) break;
							if (J.Int(data, "type") != 0) { o.SendJson(J.Obj("event", "send", "data", data)); break; }
							p.Slot = data;
							if (o.Slot == null) break;
							o.SendJson(J.Obj("event", "send", "data", p.Slot));
							p.SendJson(J.Obj("event", "send", "data", o.Slot));
							p.Slot = o.Slot = null;
							break;
						}
					case "finish": Finish(p, data); break;
					case "break":
						{
							Peer o = PartnerOf(p);
							m_Waiting.Remove(p);
							m_Partner.Remove(p.Id);
							if (o != null)
							{
								m_Partner.Remove(o.Id);
								o.SendJson(J.Obj("event", "timeout", "data", J.Obj("result", "break")));
							}
							break;
						}
				}
			}
		}

		void Match(Peer p, string token, JsonData data)
		{
			JsonData user;
			lock (m_Server.Lock) user = m_Server.Store.FindBySession(token);
			if (user == null)
			{
				p.SendJson(J.Obj("event", "timeout", "data", J.Obj("result", "unknown user")));
				return;
			}
			p.Token = token;
			p.PublicCode = J.Str(user, "public_code");
			p.IsTag = J.Bool(data, "is_tag");
			p.Decided = false;
			p.Finished = false;
			p.Slot = null;
			m_Waiting.Remove(p);
			foreach (Peer o in m_Waiting)
			{
				if (o.IsTag != p.IsTag || o.PublicCode == p.PublicCode) continue;
				m_Waiting.Remove(o);
				m_Partner[p.Id] = o;
				m_Partner[o.Id] = p;
				o.SendJson(J.Obj("event", "match", "data", J.Obj("public_code", p.PublicCode, "role", "parent")));
				p.SendJson(J.Obj("event", "match", "data", J.Obj("public_code", o.PublicCode, "role", "child")));
				return;
			}
			m_Waiting.Add(p);
		}

		// The end of an online battle: the result is stored as users/battle_finish stores it, and the
		// same answer goes back wrapped in a "finish" event.
		void Finish(Peer p, JsonData data)
		{
			JsonData answer;
			lock (m_Server.Lock)
			{
				JsonData user = m_Server.Store.FindBySession(p.Token);
				if (user == null) return;
				answer = m_Server.Api.OnlineFinish(user, data);
				m_Server.Store.Save();
			}
			answer["status"] = "success";
			p.Finished = true;
			p.SendJson(J.Obj("event", "finish", "data", answer));
			Peer o = PartnerOf(p);
			if (o != null && o.Finished)
			{
				m_Partner.Remove(p.Id);
				m_Partner.Remove(o.Id);
			}
		}
	}
}
