// Stands in for NCMBObject of the NIFCLOUD mobile backend SDK: a class name and a key/value store.
using System.Collections.Generic;

namespace NCMB
{
	/// <summary>A data-store object: its class name, object id and fields.</summary>
	public class NCMBObject
	{
		private readonly string _className;
		private readonly Dictionary<string, object> _fields = new Dictionary<string, object>();

		public NCMBObject(string className) { _className = className; }

		public string ClassName { get { return _className; } }
		public string ObjectId { get; set; }

		public object this[string key]
		{
			get { object v; return _fields.TryGetValue(key, out v) ? v : null; }
			set { _fields[key] = value; }
		}

		public bool ContainsKey(string key) { return _fields.ContainsKey(key); }
		public void Remove(string key) { _fields.Remove(key); }
		public ICollection<string> Keys { get { return _fields.Keys; } }
	}
}
