using System;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	public class F2ScratchTests
	{
		readonly ITestOutputHelper o;
		public F2ScratchTests(ITestOutputHelper o) { this.o = o; }
		static object F(object obj, string name) { for (Type t = obj.GetType(); t != null; t = t.BaseType) { var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly); if (f != null) return f.GetValue(obj); } return "?" + name; }
		void State(string tag)
		{
			var bm = UnityEngine.Object.FindObjectOfType<BodyMake>();
			var tab = UnityEngine.Object.FindObjectOfType<TabBodyEdit>();
			o.WriteLine(tag + ": scene=" + Engine.CurrentScene + " phase=" + (bm == null ? "-" : F(bm, "m_Phase")) + " proc=" + (tab == null ? "-" : F(tab, "m_Process")) + " point=" + (tab == null ? "-" : F(tab, "m_SelectPoint")) + " decide=" + (tab == null ? "-" : F(tab, "m_SelectPointDecide")));
		}
		void Buttons()
		{
			var tab = UnityEngine.Object.FindObjectOfType<TabBodyEdit>();
			var bs = (GameButton[])F(tab, "m_Button");
			Type e = typeof(TabBodyEdit).GetNestedType("eButton", BindingFlags.NonPublic);
			for (int i = 0; i < bs.Length; i++)
			{
				var b = bs[i];
				var r = (Rect)F(b, "m_InputRect");
				o.WriteLine("  " + Enum.GetName(e, i) + " vis=" + F(b, "m_Visible") + " rect=" + r.x + "," + r.y + "," + r.width + "," + r.height);
			}
		}
		void Win()
		{
			var tab = UnityEngine.Object.FindObjectOfType<TabBodyEdit>();
			var w = ((ItemWindowBase[])F(tab, "m_ItemWindow"))[0];
			o.WriteLine("  win vis=" + F(w, "m_Visible") + " screen=" + F(w, "m_ScreenPos") + " size=" + F(w, "m_WindowSize") + " item=" + F(w, "m_ItemSize") + " scroll=" + F(w, "m_ScrollScreen") + " num=" + F(w, "m_ItemNum") + " disTime=" + F(w, "m_DisableTime") + " dsel=" + F(w, "m_DisableSelect") + F(w, "m_DisableSelect2") + " elems=" + string.Join(",", (int[])F(w, "m_ElementList")));
			var sp = (GameSprite2D[])F(w, "m_SpriteItem");
			var il = (int[])F(w, "m_ItemIndexList");
			var dis = (bool[])F(w, "m_DisableItem");
			var m = typeof(ItemWindowBase).GetMethod("GetSpritePosNowScreen", BindingFlags.Instance | BindingFlags.NonPublic);
			for (int i = 0; i < (int)F(w, "m_ItemNum"); i++)
				o.WriteLine("   item" + i + " idx=" + il[i] + " act=" + sp[i].gameObject.activeSelf + " ren=" + sp[i].GetComponent<Renderer>().enabled + " dis=" + dis[i] + " pos=" + sp[i].GetPosition() + " now=" + m.Invoke(w, new object[] { i }));
		}
		[Fact]
		public void Scratch()
		{
			lock (Harness.Lock)
			{
				Harness.Boot(server: true);
				Engine.LoadScene("PreTitle");
				for (int i = 0; i < 3000 && Engine.CurrentScene != "WrestlerMaking"; i++) Start.Host.Step();
				Harness.Run("wait 60", "tap 100 620", "wait 30", "text Rikishi", "tap 550 152", "wait 15", "tap 550 262", "wait 15", "tap 480 270", "wait 15", "tap 550 372", "wait 15", "tap 480 240", "wait 15", "tap 480 560", "wait 60", "tap 580 380");
				for (int i = 0; i < 3000 && Engine.CurrentScene != "Title"; i++) Start.Host.Step();
				State("made");
				Assert.True(Start.Host.StartScene("BodyMake", 3000));
				for (int i = 0; i < 600; i++) { Start.Host.Step(); }
				o.WriteLine("tex1502 w=" + MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture(1502, true).width);
				if (Environment.GetEnvironmentVariable("F2T") != null) { var c = (System.Collections.IDictionary)F(MonoSingleton<GameDataMan>.instance, "m_TextureCache"); foreach (System.Collections.DictionaryEntry de in c) { var t = de.Value as Texture; if (t != null && t.width == 0) { t.width = 128; t.height = 128; } } }
				State("after600");
				{ var tb = UnityEngine.Object.FindObjectOfType<TabBodyEdit>(); o.WriteLine("look=" + string.Join(",", (int[])F(tb, "m_SelectPartsList")) + " param=" + string.Join(",", (int[])F(tb, "m_SelectPartsParamList")) + " total=" + F(tb, "m_SelectPointDecideTotalIndex") + " dress=" + MonoSingleton<UserData>.instance.IsDressup + " mode=" + MonoSingleton<UserData>.instance.EditPartsSelectMode); }
				Buttons();
				foreach (string l in (Environment.GetEnvironmentVariable("F2IN") ?? "").Split(';'))
				{
					if (l.Length == 0) continue;
					if (Environment.GetEnvironmentVariable("F2TR") != null) { Start.Host.Feed(l); string last = ""; for (int k = 0; k < 40; k++) { Start.Host.Step(); var tb = UnityEngine.Object.FindObjectOfType<TabBodyEdit>(); var bm2 = UnityEngine.Object.FindObjectOfType<BodyMake>(); string cur = F(bm2, "m_Phase") + "/" + F(tb, "m_Process") + "/" + F(tb, "m_NextProcess") + " pt=" + F(tb, "m_SelectPoint") + " in=" + F(bm2, "m_InputEnable") + " dis=" + F(tb, "m_DisableInput") + " anim=" + F(tb, "m_EditTabAnime") + " touch=" + Input.touchCount; if (cur != last) o.WriteLine("   f" + k + " " + cur); last = cur; } }
					else Harness.Run(l, "wait 30");
					State(l); if (Environment.GetEnvironmentVariable("F2B") != null) Buttons(); if (Environment.GetEnvironmentVariable("F2W") != null) Win();
				}
				o.WriteLine(Start.Host.Server.GetUserJson(MonoSingleton<UserData>.instance.UserId));
			}
		}
	}
}
