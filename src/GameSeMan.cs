/*
 * Plays one-shot sound effects through the AudioSource on the same object. Each enum value is an
 * index into its own inspector clip array, so each array must follow its enum's order and hold at
 * least as many clips. Every play path first checks the user's Sound and SE settings. All of them
 * except the ignoreMute path also return early while SetMute(true) is in effect, and Init clears
 * that mute.
 */
using UnityEngine;

public class GameSeMan : MonoSingleton<GameSeMan>
{
	public enum eMenuSeNum
	{
		SE_M_000,
		SE_M_001,
		SE_M_002,
		SE_M_003,
			SE_M_005,
			SE_M_006,
			
		SE_M_DUMMY_00,
		SE_M_DUMMY_01,
		SE_M_DUMMY_10,
		SE_M_DUMMY_11,
		SE_M_DUMMY_12,
		SE_M_DUMMY_13,
		SE_M_DUMMY_14,
		SE_M_DUMMY_15,
		SE_M_DUMMY_16,
		SE_M_DUMMY_20,
		SE_M_DUMMY_21,


		SE_M_DUMMY_30,
		SE_M_DUMMY_31,
		SE_M_DUMMY_32,
	}
	
	public enum eBattleCommonNum
	{
		SE_BC_000,
		SE_BC_001,
		SE_BC_002,
		SE_BC_003,
		SE_BC_004,
		SE_BC_005,
		SE_BC_006,
		SE_BC_007,
		SE_BC_008,
		SE_BC_009,
		SE_BC_010,
		SE_BC_011,
	}
	
	public enum eBattleSkillNum
	{
		SE_BS_000,
		SE_BS_001,
		SE_BS_002,
		SE_BS_003,
		SE_BS_004,
		SE_BS_005,
			SE_BS_006,
			SE_BS_007,
			SE_BS_008,
			SE_BS_009,
				SE_BS_010,
			SE_BS_011,
			SE_BS_012,
			SE_BS_013,
			SE_BS_014,
			SE_BS_015,
			SE_BS_016,
			SE_BS_017,
			SE_BS_018,
			SE_BS_019,
		SE_BS_020,
		
		SE_BS_DUMMY_1,
		SE_BS_DUMMY_2,
		SE_BS_DUMMY_3,
		SE_BS_DUMMY_4,
		SE_BS_DUMMY_5,
		SE_BS_DUMMY_6,
		SE_BS_DUMMY_7,
		SE_BS_DUMMY_8,
		SE_BS_DUMMY_9,
		SE_BS_DUMMY_10,
	}

	[SerializeField] AudioClip[] m_MenuSeAudioClip;
	[SerializeField] AudioClip[] m_BattleCommonAudioClip;
	[SerializeField] AudioClip[] m_BattleSkillAudioClip;
	
	bool m_MuteFlag = false;

	public override void Init()
	{
		m_MuteFlag = false;
	}
	
	//! ignoreMute が true なら、MuteSE中でも鳴らす(ユーザー設定のサウンドOFFには従う).
	public void MenuPlay( eMenuSeNum num, bool ignoreMute )
	{
		// A false value hands off to the normal overload, so that path keeps the mute check.
		if( !ignoreMute )
		{
			MenuPlay( num );
			return;
		}
		if( !MonoSingleton<UserData>.instance.Sound ) return;
		if( !MonoSingleton<UserData>.instance.SE    ) return;

		GetComponent<AudioSource>().PlayOneShot( m_MenuSeAudioClip[ (int)num ] );
	}

	/// <summary>
	/// Called with no argument, it plays SE_M_001.
	/// </summary>
	public void MenuPlay( eMenuSeNum num = eMenuSeNum.SE_M_001 )
	{
		if( !MonoSingleton<UserData>.instance.Sound ) return;
		if( !MonoSingleton<UserData>.instance.SE    ) return;
		if( m_MuteFlag ) return;

		GetComponent<AudioSource>().PlayOneShot( m_MenuSeAudioClip[ (int)num ] );
	}
	
	public void BattleCommonPlay( eBattleCommonNum num )
	{
		if( !MonoSingleton<UserData>.instance.Sound ) return;
		if( !MonoSingleton<UserData>.instance.SE    ) return;
		if( m_MuteFlag ) return;
		
		GetComponent<AudioSource>().PlayOneShot( m_BattleCommonAudioClip[ (int)num ] );
	}
	
	public void BattleSkillPlay( eBattleSkillNum num )
	{
		if( !MonoSingleton<UserData>.instance.Sound ) return;
		if( !MonoSingleton<UserData>.instance.SE    ) return;
		if( m_MuteFlag ) return;

		GetComponent<AudioSource>().PlayOneShot( m_BattleSkillAudioClip[ (int)num ] );
	}
	
	/// <summary>
	/// 再生.
	/// </summary>
	/// <param name="se"></param>
	public void Play( AudioClip se )
	{
		if( !MonoSingleton<UserData>.instance.Sound ) return;
		if( !MonoSingleton<UserData>.instance.SE    ) return;
		if( m_MuteFlag ) return;

		// Takes any clip directly, so it bypasses the enum arrays but keeps the same checks.
		GetComponent<AudioSource>().PlayOneShot( se );
	}

	public void Stop()
	{
		// Stops the shared AudioSource that every play method here uses.
		GetComponent<AudioSource>().Stop();
	}

	public void SetMute( bool mute )
	{
		// Lasts until changed again or until Init resets it.
		m_MuteFlag = mute;
	}

	public void LoadRhythmSE()
	{
		
	}
	
	/// <summary>
	/// テスト用:リズムゲーム入力時に鳴らす.
	/// </summary>
	public void TestRhythmInputPlay()
	{
		// Goes through the normal MenuPlay, so it obeys the mute flag and the user settings.
		MenuPlay( eMenuSeNum.SE_M_DUMMY_01 );
	}
}
