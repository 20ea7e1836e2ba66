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
			// A server already named by GAME_SERVER_URL (another client's) is used instead of a new one.
			Host.Boot(data, string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")));
			if (Host.Server != null) Console.WriteLine("[start] game server " + Host.Server.BaseUrl);
			if (Console.IsInputRedirected)
			{
				string line;
				while ((line = Console.In.ReadLine()) != null) Host.Feed(line);
			}
			if (frames < 0) frames = 3000;
			if (!Host.StartScene(scene, 3000))
				Console.WriteLine("[start] the boot did not reach Title (in " + Engine.CurrentScene + "); " + scene + " not loaded");
			int.TryParse(Environment.GetEnvironmentVariable("GAME_FPS"), out Host.FramesPerSecond);
			int frame = 0;
			for (; frame < frames && !Engine.QuitRequested; frame++) Host.Step();
			Console.WriteLine("[start] ended after " + frame + " frames" + (Engine.QuitRequested ? " (Application.Quit)" : ""));
			if (Host.Server != null) Host.Server.Stop();
			return 0;
		}
	}
}
