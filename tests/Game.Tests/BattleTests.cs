using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	/// <summary>Part C: the battle (single and tag matches against the CPU, the result).</summary>
	public class BattleTests
	{
		const string FIGHT = "tap 800 560";			// BossSelect(Tag) FightButton
		readonly ITestOutputHelper m_Out;
		public BattleTests(ITestOutputHelper o) { m_Out = o; }

		static UserData LogIn()
		{
			Harness.Boot(server: true);
			Engine.LoadScene("NoLevel");
			Harness.Frames(3);
			Engine.LoadScene("NoLevel");
			Harness.Frames(3);
			UserData user = MonoSingleton<UserData>.instance;
			LitJson.JsonData reg = LitJson.JsonMapper.ToObject(Call(NetworkUtility.eStub.ID0101, "test", "1"));
			user.UserId = (string)reg["User"]["username"];
			user.Password = (string)reg["User"]["password"];
			user.InitStep = 2;
			Call(NetworkUtility.eStub.ID0102);
			user.SetNetBody(Call(NetworkUtility.eStub.ID0201));
			MonoSingleton<SkillInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1107));
			MonoSingleton<SkillInfo>.instance.SetUserInfoData(Call(NetworkUtility.eStub.ID1006));
			MonoSingleton<WrestlerInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1110));
			MonoSingleton<EditPartsInfo>.instance.SetEditPartsData(Call(NetworkUtility.eStub.ID1105));
			MonoSingleton<EditPartsInfo>.instance.SetUserInfoData(Call(NetworkUtility.eStub.ID1004));
			MonoSingleton<ConsumeItemInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1106));
			MonoSingleton<ConsumeItemInfo>.instance.SetUserInfoData(Call(NetworkUtility.eStub.ID1003));
			MonoSingleton<AchievementInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1102));
			MonoSingleton<MissionInfo>.instance.SetInfoData(Call(NetworkUtility.eStub.ID1401));
			MonoSingleton<ExtraFightInfo>.instance.SetInfoData();
			user.InitAddData();
			// The three skills WrestlerMaking gives a new wrestler.
			user.Skill1 = 1; user.Skill2 = 2; user.Skill3 = 3;
			// Past the tutorials (the battle tutorial is the first battle's).
			user.Tutorial = true;
			user.TutorialBattle = true;
			Call(NetworkUtility.eStub.ID0202, user.GetNetBodyJson());
			return user;
		}

		static string Call(NetworkUtility.eStub stub, params string[] args)
		{
			NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
			net.WwwRequest(stub, args);
			for (int i = 0; i < 600 && !net.IsEnd(); i++) { System.Threading.Thread.Sleep(2); Harness.Frames(1); }
			Assert.True(net.IsSuccess(), stub + ": " + net.GetError());
			return net.GetData();
		}

		static void Until(Func<bool> done, int max, params string[] lines)
		{
			foreach (string l in lines) Start.Host.Feed(l);
			for (int i = 0; i < max && !(done() && Start.Host.InputDone); i++) Start.Host.Step();
			Assert.True(done());
		}

		static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		static Func<bool> Phase(MonoBehaviour scene, string phase) { return () => Field(scene, "m_Phase").ToString() == phase; }
		static Func<bool> InScene(string scene) { return () => Engine.CurrentScene == scene; }

		[Fact]
		public void Diag()
		{
			lock (Harness.Lock)
			{
				UserData user = LogIn();
				user.NowStageNumber = user.StageNumber;
				Engine.LoadScene("BossSelect");
				Until(Phase(UnityEngine.Object.FindObjectOfType<BossSelect>(), "SELECT"), 400);
				Until(InScene("Battle"), 200, FIGHT);
				Battle b = UnityEngine.Object.FindObjectOfType<Battle>();
				string last = "";
				var seen = new System.Collections.Generic.HashSet<string>();
				int k0 = 0;
				for (int i = 0; i < 3000; i++)
				{
					if (i % 20 == 0) Start.Host.Feed(i % 40 == 0 ? "tap 480 560" : "tap 120 560");
					if (i > 0) Start.Host.Step();
					if (Engine.CurrentScene != "Battle") break;
					string p = Field(b, "m_Phase").ToString() + " vs=" + Field(UnityEngine.Object.FindObjectOfType<BattleResult>(), "m_Phase");
					if (p != last) { m_Out.WriteLine(i + " " + p); last = p; }
					for (int k = k0; k < Engine.Exceptions.Count; k++) { string s = Engine.Exceptions[k].ToString(); if (seen.Add(s.Substring(0, Math.Min(300, s.Length)))) m_Out.WriteLine("EXC " + s.Substring(0, Math.Min(1500, s.Length))); }
					k0 = Engine.Exceptions.Count;
					if (seen.Count > 6 || Engine.CurrentScene != "Battle") break;
				}
				m_Out.WriteLine("scene " + Engine.CurrentScene);
			}
		}
	}
}
