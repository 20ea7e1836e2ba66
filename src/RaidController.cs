using UnityEngine;

/// <summary>
/// レイド(トライアルバトル)の定義.
/// レイドボス戦は UserData.NetworkRegulation_Mode が 4 の試合.
/// </summary>
public class RaidController
{
	// レイドの大会形式(UserData.NetworkRegulation_Mode の値)
	public enum RAID_REG_MODE
	{
		None = 0,		// レイドではない
		Boss = 4,		// レイドボス戦
	}
}
