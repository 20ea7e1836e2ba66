using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>Boots the engine as the start does, in a data folder of its own; one test at a time.</summary>
	public static class Harness
	{
		public static readonly object Lock = new object();

		public static string Boot(bool server = false)
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Start.Host.Boot(dir, server);
			return dir;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Start.Host.Step(); }

		/// <summary>Feeds input lines and runs until they are used up, then a few more frames.</summary>
		public static void Run(params string[] lines)
		{
			foreach (string l in lines) Start.Host.Feed(l);
			for (int i = 0; i < 10000 && !Start.Host.InputDone; i++) Start.Host.Step();
			Frames(3);
		}
	}
}
