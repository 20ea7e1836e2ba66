/*
 * Checks basic game behaviour under the test harness: the quit question on Escape, the CSV reader,
 * and sprite rows read from a CSV row and an atlas file. Tests that boot the harness hold
 * Harness.Lock, and parallel test runs are turned off for the whole assembly, because Engine,
 * Input and the singletons keep static state that two tests at once would share.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class FoundationTests
	{
		class LevelProbe : MonoBehaviour { public int Updates; void Update() { Updates++; } }

		[Fact]
		public void QuitQuestion_PausesAsksAndQuitsOnYesOnly()
		{
			lock (Harness.Lock)
			{
				Harness.Boot();
				Engine.LoadScene("NoLevel");
				LevelProbe level = new GameObject("LevelScript").AddComponent<LevelProbe>();
				Harness.Frames(3);
				Assert.NotNull(GameObject.Find(GlobalScriptManLoader.GLOBAL_SCRIPT_MAN_NAME));

				Harness.Run("key Escape");
				Assert.False(level.enabled);
				Assert.True(MonoSingleton<GlobalScriptMan>.instance.IsPause());

				// The tap at (560, 354) must resume the level without quitting, while the one at
				// (400, 354) below quits, so these two points pick the question's two answers.
				Harness.Run("tap 560 354");
				Assert.True(level.enabled);
				Assert.False(Engine.QuitRequested);

				Harness.Run("key Escape", "tap 400 354");
				Assert.True(Engine.QuitRequested);
			}
		}

		[Fact]
		public void CsvToArray_ReadsRowsBetweenStartAndEnd()
		{
			// Only rows between the start and end lines count, and the tab before b is dropped, so
			// the first row reads 0, a, b.
			CsvToArray csv = new CsvToArray("header,x\nstart\n0,a,\tb\n1,c,d\nend\n9,after");
			Assert.Equal(2, csv.GetLineCount());
			Assert.Equal(new[] { "0", "a", "b" }, csv.GetArray(0));
			Assert.Equal("d", csv.GetArray(1)[2]);

			CsvToArray plain = new CsvToArray("0,a\n1,b");
			Assert.Equal(2, plain.GetLineCount());
			Assert.Equal("b", plain.GetArray(1)[1]);

			CsvToArray crlf = new CsvToArray("start\r\n0,a\r\nend\r\n9,x");
			Assert.Equal(1, crlf.GetLineCount());
			Assert.Equal(new[] { "0", "a" }, crlf.GetArray(0));
		}

		[Fact]
		public void CreateSpriteInit_ReadsBlankRowsAndAtlasRows()
		{
			lock (Harness.Lock)
			{
				string dir = Harness.Boot();
				Engine.ResourcesPath = dir;
				// Atlas rows are name, x, y, width, height and an optional rotated flag; the icon
				// row's four numbers become icon.m_TexUv, and the turned row's true sets m_Rot.
				System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "testpack_atlas.txt"), "icon,10,20,30,40\nturned,0,0,8,16,true\n");
				GameSpriteMan man = MonoSingleton<GameSpriteMan>.instance;

				GameSpriteMan.SpriteInit blank = man.CreateSpriteInit(new[] { "0", "NULL", "NULL", "480", "320", "100", "40", "1.5", "BLANK" });
				Assert.Null(blank.m_Tex);
				Assert.Equal(new Rect(480, 320, 100, 40), blank.m_Rect);
				Assert.Equal(1.5f, blank.m_Depth);
				Assert.Equal("BLANK", blank.m_Name);

				GameSpriteMan.SpriteInit icon = man.CreateSpriteInit(new[] { "1", "testpack", "icon", "0", "0", "30", "40", "0", "ICON" });
				Assert.NotNull(icon.m_Tex);
				Assert.Equal(new Rect(10, 20, 30, 40), icon.m_TexUv);
				Assert.False(icon.m_Rot);
				Assert.True(man.CreateSpriteInit(new[] { "2", "testpack", "turned", "0", "0", "8", "16", "0", "TURNED" }).m_Rot);
			}
		}
	}
}
