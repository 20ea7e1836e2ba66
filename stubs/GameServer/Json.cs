// Stands in for the game's server: small helpers to build and read LitJson data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using LitJson;

namespace GameServer
{
	public static class J
	{
		// LitJson keeps the text it last wrote for a node and does not clear it when a node below
		// changes; writing through a JsonWriter always writes what the node holds now.
		public static string Text(JsonData d)
		{
			JsonWriter w = new JsonWriter();
			d.ToJson(w);
			return w.ToString();
		}

		// An empty JSON object.
		public static JsonData Obj()
		{
			JsonData d = new JsonData();
			d.SetJsonType(JsonType.Object);
			return d;
		}

		// A JSON object from key, value pairs: Obj("id", 1, "name", "x").
		public static JsonData Obj(params object[] kv)
		{
			JsonData d = Obj();
			for (int i = 0; i + 1 < kv.Length; i += 2) d[(string)kv[i]] = Val(kv[i + 1]);
			return d;
		}

		// An empty JSON array.
		public static JsonData Arr()
		{
			JsonData d = new JsonData();
			d.SetJsonType(JsonType.Array);
			return d;
		}

		public static JsonData Arr(IEnumerable<JsonData> items)
		{
			JsonData d = Arr();
			foreach (JsonData i in items) d.Add(i);
			return d;
		}

		public static JsonData Ints(params int[] values)
		{
			JsonData d = Arr();
			foreach (int v in values) d.Add(v);
			return d;
		}

		public static JsonData Val(object v)
		{
			if (v == null) return null;
			if (v is JsonData) return (JsonData)v;
			if (v is int) return new JsonData((int)v);
			if (v is long) return new JsonData((long)v);
			if (v is bool) return new JsonData((bool)v);
			if (v is double) return new JsonData((double)v);
			if (v is float) return new JsonData((double)(float)v);
			if (v is string) return new JsonData((string)v);
			if (v is int[]) return Ints((int[])v);
			throw new ArgumentException("unsupported JSON value " + v.GetType());
		}

		public static bool Has(JsonData d, string key)
		{
			return d != null && d.IsObject && d.ContainsKey(key);
		}

		public static JsonData Get(JsonData d, string key)
		{
			return Has(d, key) ? d[key] : null;
		}

		// Reads an int whatever the sender wrote: a number, a numeric string or a boolean.
		public static int Int(JsonData d, string key, int def = 0)
		{
			return ToInt(Get(d, key), def);
		}

		public static int ToInt(JsonData v, int def = 0)
		{
			if (v == null) return def;
			if (v.IsInt) return (int)v;
			if (v.IsLong) return (int)(long)v;
			if (v.IsDouble) return (int)(double)v;
			if (v.IsBoolean) return (bool)v ? 1 : 0;
			if (v.IsString)
			{
				int i;
				if (int.TryParse((string)v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
				double f;
				if (double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return (int)f;
			}
			return def;
		}

		public static string Str(JsonData d, string key, string def = "")
		{
			JsonData v = Get(d, key);
			if (v == null) return def;
			if (v.IsString) return (string)v;
			if (v.IsObject || v.IsArray) return J.Text(v);
			return v.ToString();
		}

		public static bool Bool(JsonData d, string key, bool def = false)
		{
			JsonData v = Get(d, key);
			if (v == null) return def;
			if (v.IsBoolean) return (bool)v;
			if (v.IsString) return ((string)v).ToLowerInvariant() == "true" || (string)v == "1";
			return ToInt(v) != 0;
		}

		// A deep copy, so that a stored record is never handed out to be changed by a response.
		public static JsonData Copy(JsonData d)
		{
			if (d == null) return null;
			if (d.IsObject || d.IsArray) return JsonMapper.ToObject(J.Text(d));
			if (d.IsString) return new JsonData((string)d);
			if (d.IsInt) return new JsonData((int)d);
			if (d.IsLong) return new JsonData((long)d);
			if (d.IsDouble) return new JsonData((double)d);
			if (d.IsBoolean) return new JsonData((bool)d);
			return null;
		}

		// Parses a request body: JSON text as the client builds it, or url-encoded fields.
		// Anything else (the client's "{dummy}") gives an empty object.
		public static JsonData ParseBody(string body)
		{
			if (string.IsNullOrEmpty(body)) return Obj();
			string t = body.Trim();
			if (t.StartsWith("{") || t.StartsWith("["))
			{
				try
				{
					JsonData d = JsonMapper.ToObject(t);
					if (d != null) return d;
				}
				catch (Exception) { }
				return Obj();
			}
			JsonData form = Obj();
			foreach (string pair in t.Split('&'))
			{
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string k = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
				string v = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
				form[k] = v;
			}
			return form;
		}

		public static string Hex(byte[] b)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte x in b) sb.Append(x.ToString("x2"));
			return sb.ToString();
		}
	}
}
