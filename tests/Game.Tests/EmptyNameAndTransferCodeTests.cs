using UnityEngine;
using Xunit;

using static Game.Tests.Read;

namespace Game.Tests
{
	/// <summary>An empty name typed through the start's input (a bare `text` line), and a transfer given the user's password as its code.</summary>
	public class EmptyNameAndTransferCodeTests
	{
		// A first run reaches WrestlerMaking; a name typed, then a bare `text` line gives the keyboard an empty one:
		// the empty name is taken, and OK asks for a name (the naming rule) and saves nothing.
		[Fact]
		public void WrestlerMaking_AnEmptyTextLineTypesAnEmptyName_OkRefusesIt()
		{
			lock (Harness.Lock)
			{
				Harness.Boot(server: true);
				Engine.LoadScene("PreTitle");
				Harness.Until(() => Engine.CurrentScene == "WrestlerMaking", 3000);
				WrestlerMaking making = Object.FindObjectOfType<WrestlerMaking>();
				Harness.Run("wait 60", "tap 100 620", "wait 30", "text Rikishi", "tap 550 152", "wait 15");
				Assert.Equal("Rikishi", Field<string>(making, "m_WrestlerName"));
				Harness.Run("text", "tap 550 152", "wait 15", "tap 480 560", "wait 60");
				Assert.Equal("", Field<string>(making, "m_WrestlerName"));
				Assert.Equal("INPUT_NAME", Field(making, "m_Message").ToString());
				Harness.Run("tap 480 380", "wait 60", "tap 580 380", "wait 60");
				Assert.Equal("WrestlerMaking", Engine.CurrentScene);
				Assert.Equal("NULL", (string)Stored()["body"]["nickname"]);
			}
		}

		// The model change on a second data folder, given the user's ID and, as the code, the user's public code (which
		// the code field takes whole): the server refuses it (err3004), the device stays in WrestlerMaking. The user's
		// password, which the field cuts to 12 characters, sent whole as WrestlerMaking sends the code, is refused too;
		// the user keeps its password.
		[Fact]
		public void ModelChange_ThePublicCodeOrThePasswordAsTheCode_IsRefused()
		{
			lock (Harness.Lock)
			{
				string id = null, password = null, publicCode = null;
				Harness.NewPlayer(() => { id = MonoSingleton<UserData>.instance.UserId; password = (string)Stored()["password"]; publicCode = (string)Stored()["public_code"]; });
				Harness.Boot(server: true);
				Engine.LoadScene("PreTitle");
				Harness.Until(() => Engine.CurrentScene == "WrestlerMaking", 3000);
				Harness.Run("wait 60", "tap 100 620", "wait 30", "tap 820 560", "wait 30", "tap 480 330", "wait 30",
					"text " + id, "tap 560 218", "wait 30", "text " + publicCode, "tap 560 322", "wait 30", "tap 580 450", "wait 40", "tap 580 380", "wait 300");
				Assert.Equal("WrestlerMaking", Engine.CurrentScene);
				Assert.NotEqual(id, MonoSingleton<UserData>.instance.UserId);
				NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
				net.WwwRequest(NetworkUtility.eStub.ID0103, new[] { password, id, SystemInfo.operatingSystem, "0" });
				Harness.Until(net.IsEnd, 600);
				Assert.False(net.IsSuccess());
				Assert.Equal(password, (string)LitJson.JsonMapper.ToObject(Start.Host.Server.GetUserJson(id))["password"]);
			}
		}
	}
}
