// Engine stand-in: WWW and WWWForm doing real HTTP. The request is made when the WWW is created
// and has finished by the time the caller's coroutine next runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly MemoryStream m_Data = new MemoryStream();
		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
		public void AddField(string fieldName, string value)
		{
			byte[] b = Encoding.UTF8.GetBytes((m_Data.Length > 0 ? "&" : "") + Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
			m_Data.Write(b, 0, b.Length);
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		/// <summary>
		/// Unity sends binary data as a multipart file part; here it is Base64 text in an ordinary
		/// url-encoded field, and the file name and MIME type are ignored.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents) { AddField(fieldName, Convert.ToBase64String(contents)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }
		public byte[] data { get { return m_Data.ToArray(); } }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string>(m_Headers); } }
	}

	/// <summary>
	/// Unlike Unity, where WWW downloads in the background, the constructor here blocks until the
	/// whole response has arrived or failed, so isDone is already true when it returns.
	/// </summary>
	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = true }) { Timeout = TimeSpan.FromSeconds(30) };
		byte[] m_Bytes = new byte[0];
		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		/// <summary>
		/// This is only ever 0 or 1 here; Unity reports partial progress during the transfer.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public Dictionary<string, string> responseHeaders { get; private set; }
		public override bool keepWaiting { get { return !isDone; } }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			responseHeaders = new Dictionary<string, string>();
			try
			{
				HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && req.Content != null) { req.Content.Headers.Remove("Content-Type"); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using (HttpResponseMessage res = s_Client.Send(req))
				{
					foreach (var h in res.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (var h in res.Content.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					responseHeaders["STATUS"] = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
					using (Stream s = res.Content.ReadAsStream())
					using (MemoryStream m = new MemoryStream()) { s.CopyTo(m); m_Bytes = m.ToArray(); }
					if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			isDone = true;
		}

		public byte[] bytes { get { return m_Bytes; } }
		public int bytesDownloaded { get { return m_Bytes.Length; } }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(m_Bytes); return t; } }
		public Texture2D textureNonReadable { get { return texture; } }
		public AudioClip audioClip { get { return new AudioClip(); } }
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip(); }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return new AudioClip(); }
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return new AudioClip(); }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(m_Bytes); }
		public AssetBundle assetBundle { get { return new AssetBundle { name = url }; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
		public void Dispose() { }
	}
}
