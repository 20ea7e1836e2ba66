/*
 * Plays voice clips through this object's AudioSource with PlayOneShot, but only when UserData has
 * both Sound and Voice on. Battle voices index a serialized clip array by eBattleVoiceNum. Referee
 * lines are looked up in a table by referee type and line kind, and EMPTY there means that referee
 * has no such line. A sample cry clip is loaded by RegisterSampleCryVoice, kept until it is
 * replaced or cleared, and played by CrySamplePlay.
 */
using UnityEngine;

//
//	ボイス管理クラス.
//
public class GameVoiceMan : MonoSingleton<GameVoiceMan>
{
	public	enum eBattleVoiceNum
	{
		V_B_000		=  0,
		V_B_001,
		V_B_002,
		V_B_003,
		V_B_004,
		V_B_005,
		V_B_006,
		V_B_007,
		V_B_008,
		V_B_009,
		V_B_010,
		V_B_011,
		V_B_012,
		V_B_013,
		V_B_014,
		V_B_015,
		V_B_016,
		V_B_017,
		V_B_018,
		V_B_019,
		V_B_020,
		EMPTY = -1
	}
	public	enum eBattle_Referee_VoiceNum
	{
		/// <summary>
		/// Column index into Referee_VoiceTable, so its order must match the table's columns.
		/// </summary>
		FIGHT,
		GIVEUP,
		COUNT_1,
		COUNT_2,
		COUNT_3
	}
	public	enum eDrarirenVoiceNum
	{
		V_S_000	 =0,
		V_S_001,
		V_S_002,
		V_S_003,
		V_S_004,
		V_S_005,
		V_S_006,
		V_S_007,
		V_S_008,
		V_S_009,
		V_S_010,
		V_S_011,
		V_S_012,
		V_S_013,
		V_S_014,
		V_S_015,
		V_S_016,
		V_S_017,
		V_S_018,
		V_S_019,
		V_S_020,
		V_S_021,
		V_S_022,
		V_S_023,
		V_S_024,
		V_S_025,
		V_S_026,
		V_S_027,
		V_S_028,
		V_S_029,
		V_S_030,
		V_S_031,
		V_S_032,
		V_S_033,
		V_S_034,
		V_S_035,
		V_S_036,
		V_S_037,
		V_S_038,
		V_S_039,
		V_S_040,
		V_S_041,
		V_S_042,
		V_S_043,
		V_S_044,
		V_S_045,
		V_S_046,
		V_S_047,
		V_S_048,
		V_S_049,
		V_S_050,
		V_S_051,
		V_S_052,
		V_S_053,
		V_S_054,
		V_S_055,
		V_S_056,
		V_S_057,
		V_S_058,
		V_S_059,
		V_S_060,
		V_S_061,
		V_S_062,
		V_S_063,
		V_S_064,
		V_S_065,
		V_S_066,
		V_S_067,
		V_S_068,
	}

	//! AudioClip管理用.
	[SerializeField]
	private AudioClip[]		m_BattleVoiceAudioClip;		// 戦闘中の喋り声のaudio init.

	private AudioClip		m_CryVoiceAudioClip;		// 咆哮のサンプル声のaudio init

	//! 戦闘中のボイス再生(どれにも属さないもの).
	public void BattlePlay( eBattleVoiceNum num )
	{
		if(MonoSingleton<UserData>.instance.Sound == false)			return;
		if(MonoSingleton<UserData>.instance.Voice == false)			return;

		// num indexes the serialized array directly, so clips must be assigned in eBattleVoiceNum
		// order.
		GetComponent<AudioSource>().PlayOneShot( m_BattleVoiceAudioClip[(int)num] );
	}

	//! レフレース単体の戦闘中のボイス再生
	private eBattleVoiceNum[,] Referee_VoiceTable = new eBattleVoiceNum[,]{
		{ eBattleVoiceNum.V_B_000, eBattleVoiceNum.V_B_001, eBattleVoiceNum.V_B_002, eBattleVoiceNum.V_B_003, eBattleVoiceNum.V_B_004 },
		{ eBattleVoiceNum.V_B_010, eBattleVoiceNum.V_B_020, eBattleVoiceNum.V_B_012, eBattleVoiceNum.V_B_013, eBattleVoiceNum.V_B_014 },
		{ eBattleVoiceNum.V_B_015, eBattleVoiceNum.EMPTY  , eBattleVoiceNum.V_B_017, eBattleVoiceNum.V_B_018, eBattleVoiceNum.V_B_019 }
	};

	/// <summary>
	/// referee_type picks a table row from 0 to 2 and voice_type a column. For example, type 1 with
	/// GIVEUP plays V_B_020, while type 2 with GIVEUP hits EMPTY and plays nothing.
	/// </summary>
	public void BattlePlay_Referee(int referee_type, eBattle_Referee_VoiceNum voice_type )
	{
		if(MonoSingleton<UserData>.instance.Sound == false)			return;
		if(MonoSingleton<UserData>.instance.Voice == false)			return;

		int voice_num = (int)Referee_VoiceTable[referee_type, (int)voice_type];
		if( voice_num == (int)eBattleVoiceNum.EMPTY){
			return;
		}
		GetComponent<AudioSource>().PlayOneShot( m_BattleVoiceAudioClip[voice_num] );
	}

    //! 咆哮のボイス再生
	public void CryPlay(AudioClip clip)
	{
		if(MonoSingleton<UserData>.instance.Sound == false)			return;
		if(MonoSingleton<UserData>.instance.Voice == false)			return;
		if(clip == null)	return;

		GetComponent<AudioSource>().PlayOneShot( clip );
	}
	//! 咆哮のサンプル声登録
	public void RegisterSampleCryVoice(int cryNum)
	{
		// Cleared first, so a cryNum of 0 or below leaves no sample registered.
		m_CryVoiceAudioClip = null;

		if(cryNum >0)
			m_CryVoiceAudioClip = MonoSingleton<GameDataMan>.instance.LoadAudioClip( BattleConst.GetCryVoiceFullPathDataName(cryNum, 0) );
	}
	//! 咆哮のサンプル声登録解除
	public void RemoveSampleCryVoice()
	{
		m_CryVoiceAudioClip = null;
	}
	//! 咆哮のサンプル声再生
	public void CrySamplePlay()
	{
		if(MonoSingleton<UserData>.instance.Sound == false)			return;
		if(MonoSingleton<UserData>.instance.Voice == false)			return;
		if(m_CryVoiceAudioClip == null)	return;

		GetComponent<AudioSource>().PlayOneShot( m_CryVoiceAudioClip );
	}
}
