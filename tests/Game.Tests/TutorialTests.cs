using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The main tutorial played from the start (the MainMenu, Gacha and map hosts' steps, the battle tutorial between
	/// the map's two).
	/// </summary>
	public class TutorialTests
	{
		static UserData User() { return MonoSingleton<UserData>.instance; }

		[Fact]
		public void Tutorial_PlayedFromTheStart_EachSceneTakesItsStepAndTheMapsSecondEndsIt()
		{
			lock (Harness.Lock)
			{
				string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
				int[] steps = { (int)TutorialMan.eType.MAIN_MENU, (int)TutorialMan.eType.GACHA, (int)TutorialMan.eType.MAP, (int)TutorialMan.eType.MAP_2 + 1 };
				string[] scenes = { "PreTitle", "MainMenu", "Gacha", "MapMenu" };
				Harness.PlayTutorial(dir, scene =>
				{
					int i = Array.IndexOf(scenes, scene);
					Assert.Equal(steps[i], User().TutorialStep);
					Assert.Equal(scene == "MapMenu", User().Tutorial);
					Assert.Equal(scene == "MapMenu", User().TutorialBattle);
				});
				// A later start reads it from the device's save data: the gacha's draw buttons are open.
				Harness.Play(dir, "Gacha", () => Engine.CurrentScene == "Gacha", 10, "wait 60");
				Assert.True(User().Tutorial);
				Harness.Run("wait 60");
				Assert.Equal("SELECT_GACHA", typeof(Gacha).GetField("m_Phase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(UnityEngine.Object.FindObjectOfType<Gacha>()).ToString());
				Assert.Empty(Engine.Exceptions);
			}
		}
	}
}
