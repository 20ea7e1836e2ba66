using System;
using System.Reflection;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>What the tests read of the game for their checks: the scripts' own fields (private ones too, declared on the type or a base type) the text on screen, the user as the server stand-in stores it.</summary>
	public static class Read
	{
		public static object Field(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null) return f.GetValue(o);
			}
			throw new MissingFieldException(name);
		}

		public static T Field<T>(object o, string name) { return (T)Field(o, name); }

		/// <summary>Whether a scene script's m_Phase is the named phase, for Harness.Until.</summary>
		public static Func<bool> Phase(MonoBehaviour scene, string phase) { return () => Field(scene, "m_Phase").ToString() == phase; }

		/// <summary>Whether a visible GameFont shows the text.</summary>
		public static bool Shows(string text)
		{
			foreach (GameFont f in UnityEngine.Object.FindObjectsOfType<GameFont>())
				if (f.IsVisible() && f.GetText() == text) return true;
			return false;
		}

		/// <summary>The logged-in user as the server stand-in stores it.</summary>
		public static LitJson.JsonData Stored()
		{
			return LitJson.JsonMapper.ToObject(Start.Host.Server.GetUserJson(MonoSingleton<UserData>.instance.UserId));
		}
	}
}
