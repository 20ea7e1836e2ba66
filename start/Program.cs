// The program's start: `dotnet run --project start -- [SCENE] [FRAMES]`, input lines on standard input.
using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = "PreTitle";
			int frames = -1;
			foreach (string a in args)
			{
				int n;
				if (int.TryParse(a, out n)) frames = n; else scene = a;
			}
			string data = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
			Host.Boot(data, true);
			if (Console.IsInputRedirected)
			{
				string line;
				while ((line = Console.In.ReadLine()) != null) Host.Feed(line);
			}
			if (frames < 0) frames = 3000;
			if (!Host.StartScene(scene, 3000))
				Console.WriteLine("[start] the boot did not reach Title (in " + Engine.CurrentScene + "); " + scene + " not loaded");
			int frame = 0;
			for (; frame < frames && !Engine.QuitRequested; frame++) Host.Step();
			Console.WriteLine("[start] ended after " + frame + " frames" + (Engine.QuitRequested ? " (Application.Quit)" : ""));
			if (Host.Server != null) Host.Server.Stop();
			return 0;
		}
	}
}
