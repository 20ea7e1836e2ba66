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
			CsvToArray csv = new CsvToArray("header,x\nstart\n0,a,\tb\n1,c,d\nend\n9,after");
			Assert.Equal(2, csv.GetLineCount());
			Assert.Equal(new[] { "0", "a", "b" }, csv.GetArray(0));
			Assert.Equal("d", csv.GetArray(1)[2]);

			CsvToArray plain = new CsvToArray("0,a\n1,b");
			Assert.Equal(2, plain.GetLineCount());
			Assert.Equal("b", plain.GetArray(1)[1]);
		}

		[Fact]
		public void Encryption_RoundTripsAndHidesText()
		{
			string text = "{\"id\":\"1234\",\"name\":\"レスラー\"}";
			string secret = Encryption.EncryptString(text);
			Assert.DoesNotContain("1234", secret);
			Assert.Equal(text, Encryption.DecryptString(secret));
		}

		[Fact]
		public void MonoSingleton_KeepsOneInstanceAndInitsOnce()
		{
			lock (Harness.Lock)
			{
				Harness.Boot();
				GameSeMan inScene = new GameObject("se").AddComponent<GameSeMan>();
				Assert.Same(inScene, MonoSingleton<GameSeMan>.instance);
				Assert.Same(inScene, MonoSingleton<GameSeMan>.instance);

				Harness.Boot();
				GameSeMan made = MonoSingleton<GameSeMan>.instance;
				Assert.NotSame(inScene, made);
				Assert.Same(made, MonoSingleton<GameSeMan>.instance);
				Assert.Single(UnityEngine.Object.FindObjectsOfType<GameSeMan>());
			}
		}
	}
}
