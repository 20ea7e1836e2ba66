using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game.Tests.Read;

namespace Game.Tests
{
	public class TagTutorialTests
	{
		/// <summary>
		/// `-- BossSelectTag` as the README runs it: Fight, then the VS start and skill slot 3, slot 1 and the
		/// tag cut (640 400) in turn; any tap also closes the tutorial's messages.
		/// </summary>
		static string[] Lines()
		{
			var lines = new List<string> { "wait 400", "tap 800 560", "wait 300" };
			for (int i = 0; i < 200; i++) lines.AddRange(new[] { "tap 480 560", "wait 9", "tap 120 560", "wait 9", "tap 640 400", "wait 9" });
			return lines.ToArray();
		}

		[Fact]
		public void FirstTagMatch_IsTheTagTutorial_EndsAtThePartnersCutWithNoResult_ThenATagMatchStoresOne()
		{
			lock (Harness.Lock)
			{
				string dir = Harness.NewPlayer();
				var phases = new HashSet<string>();
				System.Func<bool> atMap = () =>
				{
					Battle b = Object.FindObjectOfType<Battle>();
					if (b != null) phases.Add(Field(b, "m_Phase").ToString());
					return Engine.CurrentScene == "MapMenuTag";
				};
				// The tutorial: its scripted two-man attack pins the player, who is asked for the cut; the cut ends it.
				Harness.Play(dir, "BossSelectTag", atMap, 6000, Lines());
				foreach (string p in new[] { "THREE_COUNT", "TAG_CUT", "TUTORIAL_FADEOUT" })
					Assert.Contains(p, phases);
				Assert.DoesNotContain("RESULT_WAIT", phases);
				Assert.True(MonoSingleton<UserData>.instance.TutorialFirstTagBattle);
				Assert.Equal(0, (int)Stored()["tag"]["win"] + (int)Stored()["tag"]["lose"]);

				// A start again on the same data folder: the saved flag makes it a tag match, whose result the server stores.
				phases.Clear();
				Harness.Play(dir, "BossSelectTag", atMap, 8000, Lines());
				Assert.Contains("RESULT_WAIT", phases);
				Assert.Equal(1, (int)Stored()["tag"]["win"] + (int)Stored()["tag"]["lose"]);
			}
		}
	}
}
