/*
 * Phase handlers of the battle state machine, run once per frame through m_Phase. They build both
 * teams from UserData, or from wrestler master data for CPU opponents, and register the skill
 * animations each side needs. Then they play the gong and the entrances, collect each turn's skill
 * choice from the player and from the AI or the network, run tag touches and cuts, and settle the
 * match with result data or a continue. Each handler does its step, resets the timers it used
 * (mostly m_BattleWaitTime or m_TimeOut) and writes the next ePhase. Every index calculation
 * relies on the m_Wrestler layout: 0 and 1 are the player's starter and partner, 2 and 3 the
 * enemy's.
 */
using UnityEngine;

/// <summary>
/// バトル: 試合の準備からゴング、技選択、タッグの入れ替え、決着、コンティニューまでのフェーズ.
/// (Battle.Update.cs の Update が呼ぶフェーズのうち、他の piece に無いもの)
/// </summary>
public partial class Battle : MonoBehaviour
{
	//-------------------------------------------------
	// このpieceで使う値
	//-------------------------------------------------
	private const float PERFORMANCE_WAIT_MAX		= 6.0f;		// 入場パフォーマンスの最大待ち時間
	private const float STAND_WAIT_TIME				= 1.0f;		// ゴング後の直立時間
	/// <summary>
	/// Used only when online: phaseSkillSelect reads no touch until this many seconds have passed
	/// since the phase began.
	/// </summary>
	private const float ONLINE_SELECT_MIN_TIME		= 1.0f;		// オンラインで技を送るまでの最短時間
	private const float ENEMY_SELECT_WAIT_TIME		= 0.3f;		// CPUの技選択の間
	private const float VICTORY_TELOP_TIME			= 2.5f;		// 勝敗テロップの表示時間
	private const float DEATH_MODE_CHANGE_TIME		= 2.0f;		// 破壊ウォンモードへの移行演出時間
	private const float TAG_CUT_TELOP_TIME			= 1.5f;		// カットのテロップ時間
	/// <summary>
	/// How often, in seconds, UpdateDisconnectOnline asks NetworkUtility for a timeout. The elapsed
	/// time is kept in m_DisconnectCheckTime.
	/// </summary>
	private const float DISCONNECT_CHECK_INTERVAL	= 1.0f;		// 切断チェックの間隔

	/// <summary>
	/// Cycles 0, 1, 2, 0 and is advanced only by Set_SkillCount_EnemyAI outside death mode. The
	/// refilled slot therefore depends on how many refills came before, not on which skill ran out.
	/// </summary>
	private int m_EnemyAiRefillSlot = 0;					// Set_SkillCount_EnemyAI で次に補充するスロット
	/// <summary>
	/// Cleared at each turn start in phaseGrapWait and set once the player's slot has been sent
	/// with SkillSlotRequest.
	/// </summary>
	private bool m_OnlineSkillSent = false;					// オンラインで自分の技を送った
	private float m_DisconnectCheckTime = 0.0f;				// 切断チェックの経過時間
	/// <summary>
	/// Shared by both entrance phases: false means the animation for the current phase has not been
	/// started yet. Each phase clears it on leaving so the next one starts its own.
	/// </summary>
	private bool m_PerformanceStarted = false;				// 入場パフォーマンスを再生した
	/// <summary>
	/// Set in step 0 of phaseTagCut to the defending side, which sends its reserve in, and put back
	/// to NULL in step 3 once the cut is over.
	/// </summary>
	private BattleConst.eCharaType m_TagCutChara = BattleConst.eCharaType.NULL;	// カットに入った側

	//=========================================================================
	// 外から呼ばれるもの
	//=========================================================================

	/// <summary>
	/// レスラーのコントローラを取る(PLAYER: 0=先発 1=パートナー / ENEMY: 0=先発 1=パートナー)
	/// </summary>
	public WrestlerController GetWrestlerController( BattleConst.eCharaType type, int index )
	{
		// Follows the 0/1 player, 2/3 enemy layout. The index is clamped, so any value above 1
		// gives the partner and any negative gives the starter; for example (ENEMY, 5) gives 2 + 1
		// = 3.
		int i = ( type == BattleConst.eCharaType.PLAYER ) ? 0 : 2;
		i += Mathf.Clamp( index, 0, 1 );
		return m_Wrestler[i];
	}

	/// <summary>
	/// オンライン対戦相手のレスラーを設定する(VsMenu から).
	/// editData は CPU 代役の衣装データ(JSON)、null ならサーバから受け取った相手のデータを使う.
	/// </summary>
	public void SetOnlineWrestler( string editData )
	{
		// The opponent's three main skills, levels and counts. Besides feeding the loop, these
		// arrays also set the enemy icons and AI 2 at the end, whichever enemy wrestler owns them.
		UserData user = MonoSingleton<UserData>.instance;
		int[] skillId = new int[] { user.OppositionSkill1, user.OppositionSkill2, user.OppositionSkill3 };
		int[] skillLv = new int[] { user.OppositionSkillEnhanceLevel1, user.OppositionSkillEnhanceLevel2, user.OppositionSkillEnhanceLevel3 };
		int[] skillCnt = new int[] { user.OppositionSkillCount1, user.OppositionSkillCount2, user.OppositionSkillCount3 };
		// CPU 代役のタッグ: 相手チームのデータ(ID5005)は来ないので、代役の名前とレベル、プレイヤーのチームと同じ２人掛けのチームとする
		if( m_WrestlerNum >= 2 && !string.IsNullOrEmpty( editData ) ) {
			// A tag body JSON is stored from the opponent's nickname and level and the player's
			// own TagTwoPlatoonsSkill. When editData is present the loop below treats the partner
			// as a copy of the starter, because tag is false for both wrestlers.
			user.SetOppositionNetTagBody( LitJson.JsonMapper.ToJson( new { nickname = user.OppositionNickname, level = user.OppositionLevel, sort_by = user.TagTwoPlatoonsSkill } ) );
		}

		// Fills enemy slot 2 and, in tag matches, slot 3. The partner (w == 1) takes the
		// OppositionTag* fields only when editData is empty; otherwise both wrestlers get the
		// starter's skills, style and stamina.
		for( int w = 0; w < m_WrestlerNum; w++ )
		{
			int index = 2 + w;
			WrestlerController wc = m_Wrestler[index];
			wc.Init( BattleConst.eCharaType.ENEMY );
			// 相手チームのパートナーは ID5005 のタッグのデータ(相手の画面でのプレイヤーのパートナーと同じ)。CPU 代役は先発と同じ
			bool tag = ( w == 1 && string.IsNullOrEmpty( editData ) );
			int[] id = tag ? new int[] { user.OppositionTagSkill1, user.OppositionTagSkill2, user.OppositionTagSkill3 } : skillId;
			int[] lv = tag ? new int[] { user.OppositionTagSkillEnhanceLevel1, user.OppositionTagSkillEnhanceLevel2, user.OppositionTagSkillEnhanceLevel3 } : skillLv;
			// The style number from the server is clamped into 0..MAX-1, so an unknown value still
			// becomes a valid wrestler type.
			wc.SetWrestlerType( (BattleConst.eWrestlerType)Mathf.Clamp( tag ? user.OppositionTagStyle : user.OppositionStyle, 0, (int)BattleConst.eWrestlerType.MAX - 1 ) );
			wc.SetLevel( tag ? user.OppositionTagLevel : user.OppositionLevel );
			int stamina = tag ? user.OppositionTagStaminaPoint : user.OppositionStaminaPoint;
			// A zero or negative stamina from the server falls back to 1000.
			wc.SetBaseStamina( stamina > 0 ? stamina : 1000 );
			// Only the non-tag branch sets lasting points; the tag data supplies part damage
			// alone.
			if( tag ) {
				wc.SetPartsDamage( user.OppositionTagNeckDamage, user.OppositionTagArmDamage, user.OppositionTagLegDamage, user.OppositionTagWaistDamage );
			}
			else {
				wc.SetPartsDamage( user.OppositionNeckDamage, user.OppositionArmDamage, user.OppositionLegDamage, user.OppositionWaistDamage );
				wc.SetLastingPoint( user.OppositionNeckLastingPoint, user.OppositionArmLastingPoint, user.OppositionLegLastingPoint, user.OppositionWaistLastingPoint );
			}
			if( w == 1 ) {
				wc.SetMemberType( BattleConst.eMemberType.PARTNER );
			}
			// Both enemy members get the same two-platoon skill, level and bonuses. The last
			// argument crosses over, giving the starter the tag level and the partner the main
			// level, the same pattern phaseSetPlayerWrestler uses.
			if( m_WrestlerNum >= 2 ) {
				// タッグ: 相手チームの２人掛け(ID5005 で受け取ったタッグのデータ)
				wc.SetTagParam( user.OppositionTagTwoPlatoonsSkill, user.OppositionTagTwoPlatoonsSkillEnhanceLevel, user.OppositionTagBonusTechnicPoint, user.OppositionTagBonusTwoPlatoons, w == 0 ? user.OppositionTagLevel : user.OppositionLevel );
			}
			// Each ID is written both to the controller and to m_WrestlerSkillIDTable. The
			// animation-registration phases and removePlayerAnimation later read the table by row
			// (2 or 3).
			for( int j = 0; j < 3; j++ ) {
				wc.SetSkillId( j, id[j], lv[j] );
				m_WrestlerSkillIDTable[index, j] = id[j];
			}
			// Runs after the three real slots and fills the extra NO_SKILL and REVERSE slots from
			// these same arrays.
			setNoSkillSlot( wc, id, lv );
			wc.SetCryVoice( tag ? user.OppositionTagVoiceNumber : user.OppositionVoiceNumber );
		}
		// The costume JSON is applied to the wrestler at index 2 only.
		if( !string.IsNullOrEmpty( editData ) ) {
			m_Wrestler[2].SetEditPartsSaveData( editData, user.ShapeName );
		}

		// 相手の技の回数と威力を表示へ
		for( int j = 0; j < 3; j++ ) {
			// Icons, counts and AI setup always come from the main skill arrays and use index 2,
			// regardless of which enemy member will start.
			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillId[j] );
			m_SkillIcon.SetIcon( BattleConst.eCharaType.ENEMY, j, data.AttackAttribute, skillCnt[j] );
			m_BattleAi[2].SetSkillID( j, skillId[j] );
			m_BattleAi[2].SetSkillCount( j, skillCnt[j] );
		}
		m_BattleAi[2].SetWrestlerType( m_Wrestler[2].GetWrestlerType() );
		// Read back from wrestler 2 after the loop. Later phases use it to register enemy
		// two-platoon animations and to resolve an enemy two-platoon choice.
		m_EnemyTwoPlatoonsSkillID = m_Wrestler[2].GetTwoPlattonsSkillId();
	}

	/// <summary>
	/// オンライン対戦が成立しなかったときに、読み込んだプレイヤーのアニメーションを外す(VsMenu から)
	/// </summary>
	public void OnlineRemovePlayerAnimation( bool defaultAnim )
	{
		// Player skill clips go first; camera animations are then stopped before their clips are
		// removed.
		removePlayerAnimation();
		m_BattleCamera.AnimationAllStop();
		m_BattleCamera.RemoveBattleAnimationClip();
		if( defaultAnim ) {
			// 通信エラーで戻る時はメニューの立ちアニメに戻す
			m_Wrestler[0].CommonPlay( BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK );
		}
	}

	/// <summary>
	/// CPUの技の回数を補充(SkillIcon の技回数復活から). 呼ばれた順にスロット 0,1,2 へ入れる.
	/// 破壊ウォンモード中はスロット 2 だけ.
	/// </summary>
	public void Set_SkillCount_EnemyAI( int count )
	{
		// Acts on whichever enemy is in the ring. In death mode the count always goes to slot 2,
		// and the rotating slot is neither used nor advanced.
		BattleAI ai = m_BattleAi[m_EnemyWrestlerIndex];
		if( m_EnemyDeathFlag ) {
			ai.SetSkillCount( 2, count );
			return;
		}
		ai.SetSkillCount( m_EnemyAiRefillSlot, count );
		// Example: three calls in a row write slots 0, 1 and 2, and a fourth call wraps back to 0.
		m_EnemyAiRefillSlot = ( m_EnemyAiRefillSlot + 1 ) % 3;
	}

	/// <summary>
	/// 今攻撃しているのはプレイヤーか(レスラーの負傷表示から)
	/// </summary>
	public bool Check_AttackChar()
	{
		return m_AttackChara == BattleConst.eCharaType.PLAYER;
	}

	/// <summary>
	/// 技演出の最後のヒットか(レスラーのヒットストップ演出から).
	/// 決着の一撃(相手のスタミナが尽きる技)の、２回目以降のヒットで画面演出を出す.
	/// </summary>
	public bool Check_Last_SkillTurn( int loopCount, bool breakGame )
	{
		// breakGame wins outright and always counts as the last hit.
		if( breakGame ) {
			return true;
		}
		// The defender is the in-ring wrestler of the side not attacking. A negative index or an
		// empty slot returns false instead of indexing into nothing.
		int defender = ( m_AttackChara == BattleConst.eCharaType.PLAYER ) ? m_EnemyWrestlerIndex : m_PlayerWrestlerIndex;
		if( defender < 0 || m_Wrestler[defender] == null ) {
			return false;
		}
		// Example: with the defender's stamina at 0, loopCount 1 returns false and loopCount 2
		// returns true; a defender with stamina left always returns false.
		return m_Wrestler[defender].GetStamina() <= 0.0f && loopCount >= 2;
	}

	/// <summary>
	/// 試合の結果(部位のダメージと負傷)をユーザーデータへ(BattleResult の送信前)
	/// </summary>
	public void setUpdateUserData()
	{
		// Always reads wrestler 0, the player's starter, whoever ended the match in the ring. The
		// partner's values are written separately by setUpdateUserTagData.
		UserData user = MonoSingleton<UserData>.instance;
		WrestlerController wc = m_Wrestler[0];
		user.NeckDamage = wc.GetPartsDamage( BattleConst.ePartsDamage.NECK );
		user.ArmDamage = wc.GetPartsDamage( BattleConst.ePartsDamage.ARM );
		user.LegDamage = wc.GetPartsDamage( BattleConst.ePartsDamage.LEG );
		user.WaistDamage = wc.GetPartsDamage( BattleConst.ePartsDamage.WAIST );
		user.HurtCategory = wc.GetHurtCategory();
	}

	/// <summary>
	/// タッグパートナーの結果をユーザーデータへ(BattleResult のタッグ送信前)
	/// </summary>
	public void setUpdateUserTagData()
	{
		// In singles, or with no partner object, the Tag* fields in UserData are left as they
		// were.
		if( m_WrestlerNum < 2 || m_Wrestler[1] == null ) {
			return;
		}
		UserData user = MonoSingleton<UserData>.instance;
		WrestlerController wc = m_Wrestler[1];
		// Part damage is written into the Tag*Hp fields, the same fields phaseSetPlayerWrestler
		// passes to SetPartsDamage for the partner, so the values carry over into the next match.
		user.TagNeckHp = wc.GetPartsDamage( BattleConst.ePartsDamage.NECK );
		user.TagArmHp = wc.GetPartsDamage( BattleConst.ePartsDamage.ARM );
		user.TagLegHp = wc.GetPartsDamage( BattleConst.ePartsDamage.LEG );
		user.TagWaistHp = wc.GetPartsDamage( BattleConst.ePartsDamage.WAIST );
		user.TagHurtCategory = wc.GetHurtCategory();
	}

	//=========================================================================
	// 準備
	//=========================================================================

	/// <summary>
	/// レスラーの登場(プレイヤー): 自分とパートナーのパラメータと技を設定
	/// </summary>
	private void phaseSetPlayerWrestler()
	{
		UserData user = MonoSingleton<UserData>.instance;

		// All network state is reset at the start of every match. disconnectOnline does not clear
		// m_ValidOnlineBattleFlag; UpdateDisconnectOnline stops checking through
		// m_flg_Network_Disconnect instead.
		m_flg_OnlineBattle = ( user.FightMode == BattleConst.eFightMode.ONLINE );
		m_ValidOnlineBattleFlag = m_flg_OnlineBattle;
		m_flg_Network_Disconnect = false;
		m_phase_network_error = 0;
		m_SendData.SetNetworkBattle( m_flg_OnlineBattle );

		// チュートリアル(初めての試合 / 初めてのタッグ)
		m_flg_Tutorial = false;
		// Tutorials run only offline. PAIR_MIX mode selects tutorial 1 until
		// TutorialFirstTagBattle is set; any other mode selects tutorial 0 until TutorialBattle is
		// set.
		if( !m_flg_OnlineBattle ) {
			if( user.NetworkMatch_Mode == (int)BattleConst.eNetworkMatchMode.PAIR_MIX ) {
				if( !user.TutorialFirstTagBattle ) {
					m_flg_Tutorial = true;
					m_Tutorial_No = 1;
				}
			}
			else if( !user.TutorialBattle ) {
				m_flg_Tutorial = true;
				m_Tutorial_No = 0;
			}
		}
		// Step state is reset even when no tutorial runs. phaseEnemySkillSelect advances
		// m_Tutorial_Step only under m_flg_Tutorial.
		m_Tutorial_Step = 1;
		m_Tutorial_Flag = false;
		m_Tutorial_Active = false;
		if( m_flg_Tutorial ) {
			// An existing manager on this GameObject is reused, otherwise one is added. The null
			// check on m_Obj_TutorialDialog means the dialog is instantiated at most once per
			// Battle.
			m_script_BattleTutorialManager = gameObject.GetComponent<Battle_TutorialMan>();
			if( m_script_BattleTutorialManager == null ) {
				m_script_BattleTutorialManager = gameObject.AddComponent<Battle_TutorialMan>();
			}
			if( m_TutorialDialogPrefab != null && m_Obj_TutorialDialog == null ) {
				m_Obj_TutorialDialog = (GameObject)GameObject.Instantiate( m_TutorialDialogPrefab );
			}
			m_script_BattleTutorialManager.Init( m_Tutorial_No );
		}

		// 先発
		WrestlerController player = m_Wrestler[0];
		// Init is called before any setter, in the same order used for the partner and the
		// enemies.
		player.Init( BattleConst.eCharaType.PLAYER );
		player.SetMemberType( BattleConst.eMemberType.MAIN );
		player.SetWrestlerType( (BattleConst.eWrestlerType)Mathf.Clamp( user.Style, 0, (int)BattleConst.eWrestlerType.MAX - 1 ) );
		player.SetLevel( user.level );
		// 装備込みの最大スタミナ、無ければ素のスタミナ
		float stamina = user.StaminaFullPoint > 0 ? user.StaminaFullPoint : ( user.StaminaPoint > 0 ? user.StaminaPoint : 1000 );
		player.SetBaseStamina( stamina );
		player.SetPartsDamage( user.NeckDamage, user.ArmDamage, user.LegDamage, user.WaistDamage );
		player.SetLastingPoint( user.NeckLastingPoint, user.ArmLastingPoint, user.LegLastingPoint, user.WaistLastingPoint );
		player.SetOldHurtCategory( user.HurtCategory );
		player.SetCryVoice( user.VoiceNumber );

		int[] skillId = new int[] { user.Skill1, user.Skill2, user.Skill3 };
		int[] skillLv = new int[] { user.SkillEnhanceLevel1, user.SkillEnhanceLevel2, user.SkillEnhanceLevel3 };
		int[] skillCnt = new int[] { user.SkillCount1, user.SkillCount2, user.SkillCount3 };
		for( int j = 0; j < 3; j++ ) {
			player.SetSkillId( j, skillId[j], skillLv[j] );
			m_WrestlerSkillIDTable[0, j] = skillId[j];
			// The starting counts are kept so phaseSelectContinue can put the player's icons back
			// to them.
			m_PlayerFirstBaseSkillCount[j] = skillCnt[j];
		}
		setNoSkillSlot( player, skillId, skillLv );
		m_PlayerFirstStamina = (int)stamina;

		// パートナー
		if( m_WrestlerNum >= 2 ) {
			// Partner setup mirrors the starter but has no lasting points and no
			// equipment-inclusive stamina.
			WrestlerController partner = m_Wrestler[1];
			partner.Init( BattleConst.eCharaType.PLAYER );
			partner.SetMemberType( BattleConst.eMemberType.PARTNER );
			partner.SetWrestlerType( (BattleConst.eWrestlerType)Mathf.Clamp( user.TagStyle, 0, (int)BattleConst.eWrestlerType.MAX - 1 ) );
			partner.SetLevel( user.TagLevel );
			// Only TagStaminaPoint is used, with the same 1000 fallback.
			float tagStamina = user.TagStaminaPoint > 0 ? user.TagStaminaPoint : 1000;
			partner.SetBaseStamina( tagStamina );
			partner.SetPartsDamage( user.TagNeckHp, user.TagArmHp, user.TagLegHp, user.TagWaistHp );
			partner.SetOldHurtCategory( user.TagHurtCategory );
			partner.SetCryVoice( user.TagVoiceNumber );
			int[] tagSkillId = new int[] { user.TagSkill1, user.TagSkill2, user.TagSkill3 };
			int[] tagSkillLv = new int[] { user.TagSkillEnhanceLevel1, user.TagSkillEnhanceLevel2, user.TagSkillEnhanceLevel3 };
			int[] tagSkillCnt = new int[] { user.TagSkillCount1, user.TagSkillCount2, user.TagSkillCount3 };
			for( int j = 0; j < 3; j++ ) {
				partner.SetSkillId( j, tagSkillId[j], tagSkillLv[j] );
				m_WrestlerSkillIDTable[1, j] = tagSkillId[j];
				m_PlayerTagFirstBaseSkillCount[j] = tagSkillCnt[j];
			}
			setNoSkillSlot( partner, tagSkillId, tagSkillLv );
			m_PlayerTagFirstStamina = (int)tagStamina;

			// ２人掛けは２人とも同じ技
			int twoPlatoons = user.TagTwoPlatoonsSkill;
			// Each member's SetTagParam gets the other member's level: the starter receives
			// TagLevel and the partner receives level.
			player.SetTagParam( twoPlatoons, user.TagTwoPlatoonsSkillEnhanceLevel, user.TagBonusTechnicPoint, user.TagBonusTwoPlatoons, user.TagLevel );
			partner.SetTagParam( twoPlatoons, user.TagTwoPlatoonsSkillEnhanceLevel, user.TagBonusTechnicPoint, user.TagBonusTwoPlatoons, user.level );
			// Both members start at the same bonds value, and subWrestlerBondsPoint keeps them
			// equal afterwards.
			player.SetBondsPoint( BattleConst.INIT_BONDS_POINT );
			partner.SetBondsPoint( BattleConst.INIT_BONDS_POINT );

			// 控えは見えない位置へ
			partner.transform.localPosition = m_HideWrestlerPos;
		}

		// 技アイコンと威力
		for( int j = 0; j < 3; j++ ) {
			// Only the starter's skills go on the visible main icon row. The partner's go in as
			// PARTNER member parameters, which phaseStart can switch to with ChangeDispMember.
			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillId[j] );
			m_SkillIcon.SetIcon( BattleConst.eCharaType.PLAYER, j, data.AttackAttribute, skillCnt[j] );
			m_SkillIcon.SetMemberIconParam( BattleConst.eCharaType.PLAYER, BattleConst.eMemberType.MAIN, j, data.AttackAttribute, skillCnt[j] );
			if( m_WrestlerNum >= 2 ) {
				SkillInfoData tagData = MonoSingleton<SkillInfo>.instance.GetData( m_WrestlerSkillIDTable[1, j] );
				m_SkillIcon.SetMemberIconParam( BattleConst.eCharaType.PLAYER, BattleConst.eMemberType.PARTNER, j, tagData.AttackAttribute, m_PlayerTagFirstBaseSkillCount[j] );
			}
		}

		// エキストラ対戦の条件用に技IDを残す
		if( user.FightMode == BattleConst.eFightMode.EXTRA ) {
			// Extra-fight checks get the starter's three skill IDs.
			m_ExtraFightCheckData.m_PlayerSkillID[0] = skillId[0];
			m_ExtraFightCheckData.m_PlayerSkillID[1] = skillId[1];
			m_ExtraFightCheckData.m_PlayerSkillID[2] = skillId[2];
		}
		// Mission skill IDs are recorded in every mode except online.
		if( user.FightMode != BattleConst.eFightMode.ONLINE ) {
			for( int j = 0; j < 3; j++ ) {
				MonoSingleton<MissionInfo>.instance.PlayerSkillID[j] = skillId[j];
			}
		}

		// 名前
		m_PlayerName.SetText( m_WrestlerName[0] );

		// Next comes registration of the player's skill animations in the SET_OFFENCE_ANIM_PLAYER
		// phase.
		m_Phase = ePhase.SET_OFFENCE_ANIM_PLAYER;
	}

	/// <summary>
	/// 技無し(スロット3)の威力と攻撃属性の参照先: ３つの技のうちクラッチ(共通フォール)の技、無ければ１つ目
	/// </summary>
	private void setNoSkillSlot( WrestlerController wc, int[] skillId, int[] skillLv )
	{
		// Defaults to slot 0, and the first slot whose skill has the CLUTCH fall type wins.
		// Example: fall types (other, CLUTCH, CLUTCH) pick slot 1.
		int pick = 0;
		for( int j = 0; j < 3; j++ ) {
			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillId[j] );
			if( data.FallType == BattleConst.eFallType.CLUTCH ) {
				pick = j;
				break;
			}
		}
		// NO_SKILL and REVERSE both borrow the picked skill's ID and enhance level, so their power
		// and attack attribute follow that skill.
		wc.SetSkillId( (int)BattleConst.eSelectSkillIndex.NO_SKILL, skillId[pick], skillLv[pick] );
		wc.SetSkillId( (int)BattleConst.eSelectSkillIndex.REVERSE, skillId[pick], skillLv[pick] );
	}

	/// <summary>
	/// 相手(CPU)のレスラー情報
	/// </summary>
	private WrestlerInfoData getEnemyWrestlerInfo( int wrestlerId )
	{
		UserData user = MonoSingleton<UserData>.instance;
		// Checked in order: raid boss data, daily champion data, then stage data for the two stage
		// modes. Each applies only when its mode matches and the data is non-null; otherwise the
		// master entry for wrestlerId is used. The overrides ignore wrestlerId, so in a tag match
		// both enemies receive the same data.
		if( user.NetworkRegulation_Mode == (int)RaidController.RAID_REG_MODE.Boss && user.RaidWrestlerData != null ) {
			return user.RaidWrestlerData;
		}
		if( user.FightMode == BattleConst.eFightMode.DAILY_CHAMPION_MATCH && user.DailyChampionWrestlerInfoData != null ) {
			return user.DailyChampionWrestlerInfoData;
		}
		if( ( user.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD || user.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS )
			&& user.EllaLioStageWrestlerData != null ) {
			return user.EllaLioStageWrestlerData;
		}
		return MonoSingleton<WrestlerInfo>.instance.GetData( wrestlerId );
	}

	/// <summary>
	/// レスラーの登場(敵): オフラインは CPU のデータ、オンラインは VsMenu で設定済み
	/// </summary>
	private void phaseSetEnemyWrestler()
	{
		UserData user = MonoSingleton<UserData>.instance;

		// Online opponents were already built by SetOnlineWrestler. This branch only names both
		// enemy slots and moves to enemy animation registration, skipping the VS screen start that
		// the offline path goes to.
		if( user.FightMode == BattleConst.eFightMode.ONLINE ) {
			// 相手(CPU代役も)は VsMenu から SetOnlineWrestler で設定済み: 名前だけ
			m_WrestlerName[2] = user.NetworkMatch_Mode == 1 ? user.OppositionTagNickName : user.OppositionNickname;
			m_WrestlerName[3] = m_WrestlerName[2];
			m_EnemyName.SetText( m_WrestlerName[2] );
			m_Phase = ePhase.SET_OFFENCE_ANIM_ENEMY;
			return;
		}

		// IDs fall back in order: UserData IDs, then the enemy tag team's IDs, and finally the
		// partner copies the starter. Example: EnemyWrestlerId 12, TagWrestlerId 0 and no team
		// data give the partner ID 12.
		int[] wrestlerIds = new int[2];
		wrestlerIds[0] = user.EnemyWrestlerId;
		wrestlerIds[1] = user.TagWrestlerId;
		MenuServerDataMan.TagTeamParam tagTeam = null;
		if( m_WrestlerNum >= 2 ) {
			tagTeam = user.EnemyTagTeamData;
			if( tagTeam != null ) {
				if( wrestlerIds[0] == 0 ) { wrestlerIds[0] = tagTeam.m_WrestlerID1; }
				if( wrestlerIds[1] == 0 ) { wrestlerIds[1] = tagTeam.m_WrestlerID2; }
			}
			if( wrestlerIds[1] == 0 ) { wrestlerIds[1] = wrestlerIds[0]; }
		}

		for( int w = 0; w < m_WrestlerNum; w++ ) {
			int index = 2 + w;
			// In the override modes of getEnemyWrestlerInfo, both members receive the same object
			// whatever their IDs.
			WrestlerInfoData info = getEnemyWrestlerInfo( wrestlerIds[w] );
			WrestlerController wc = m_Wrestler[index];
			wc.Init( BattleConst.eCharaType.ENEMY );
			wc.SetMemberType( w == 0 ? BattleConst.eMemberType.MAIN : BattleConst.eMemberType.PARTNER );
			wc.SetWrestlerType( info.Style );
			wc.SetLevel( info.Level );
			wc.SetBaseStamina( info.Stamina > 0 ? info.Stamina : 1000 );
			wc.SetCryVoice( info.CryNumber );
			// 衣装(ダウンロードしたデータに相手の衣装ファイルがあるときだけ)
			string editName = BattleConst.GetWrestlerEditDataName( info.FileId, info.SubId );
			// SetEditParts is called only when FileId is positive and the named text asset loads.
			if( info.FileId > 0 && MonoSingleton<GameDataMan>.instance.LoadTextAsset( "Data/EditPartsSetData/" + editName ) != null ) {
				wc.SetEditParts( editName, false );
			}
			int[] skillId = new int[] { info.SkillId_1, info.SkillId_2, info.SkillId_3 };
			// CPU skills always use enhance level 0, including the NO_SKILL and REVERSE slots
			// filled by setNoSkillSlot.
			int[] skillLv = new int[] { 0, 0, 0 };
			int[] addCnt = new int[] { info.AddSkillCnt_1, info.AddSkillCnt_2, info.AddSkillCnt_3 };
			BattleAI ai = m_BattleAi[index];
			ai.SetWrestlerType( info.Style );
			ai.SetBossGatsuPoint( info.GatsuPoint );
			for( int j = 0; j < 3; j++ ) {
				wc.SetSkillId( j, skillId[j], 0 );
				m_WrestlerSkillIDTable[index, j] = skillId[j];
				SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( skillId[j] );
				// The count is the skill's default plus the wrestler's extra count, clamped to
				// 0..SKILL_COUNT_MAX. For example, default 3 with AddSkillCnt -5 gives 0.
				int count = Mathf.Clamp( data.DefaultCount + addCnt[j], 0, BattleConst.SKILL_COUNT_MAX );
				ai.SetSkillID( j, skillId[j] );
				ai.SetSkillCount( j, count );
				// Only the starter's counts go on the visible enemy row; both members receive
				// member parameters.
				if( w == 0 ) {
					m_SkillIcon.SetIcon( BattleConst.eCharaType.ENEMY, j, data.AttackAttribute, count );
				}
				m_SkillIcon.SetMemberIconParam( BattleConst.eCharaType.ENEMY, w == 0 ? BattleConst.eMemberType.MAIN : BattleConst.eMemberType.PARTNER, j, data.AttackAttribute, count );
			}
			setNoSkillSlot( wc, skillId, skillLv );
			if( w == 0 ) {
				m_WrestlerName[2] = info.Name;
			}
			else {
				// 控えは見えない位置へ
				wc.transform.localPosition = m_HideWrestlerPos;
			}
		}

		// タッグの２人掛け
		if( m_WrestlerNum >= 2 ) {
			// Without team data the skill and bonus are 0, so SetTagParam is skipped while bonds
			// are still set. m_EnemyTwoPlatoonsSkillID then becomes 0, which turns off the enemy
			// two-platoon animations and the AI's two-platoon choice.
			int twoPlatoons = ( tagTeam != null ) ? tagTeam.m_TwoPlatoonsSkillID : 0;
			int bonus = ( tagTeam != null ) ? tagTeam.m_BonusTwoPlatoons : 0;
			if( twoPlatoons > 0 ) {
				m_Wrestler[2].SetTagParam( twoPlatoons, 0, 0, bonus, m_Wrestler[3].GetLevel() );
				m_Wrestler[3].SetTagParam( twoPlatoons, 0, 0, bonus, m_Wrestler[2].GetLevel() );
			}
			m_Wrestler[2].SetBondsPoint( BattleConst.INIT_BONDS_POINT );
			m_Wrestler[3].SetBondsPoint( BattleConst.INIT_BONDS_POINT );
			m_EnemyTwoPlatoonsSkillID = twoPlatoons;
			// A non-empty team name replaces the starter's name and is shared by both enemy slots.
			m_WrestlerName[2] = ( tagTeam != null && !string.IsNullOrEmpty( tagTeam.m_TeamName ) ) ? tagTeam.m_TeamName : m_WrestlerName[2];
			m_WrestlerName[3] = m_WrestlerName[2];
		}
		m_EnemyName.SetText( m_WrestlerName[2] );

		// CPUの必殺技スロット(スペシャルマッチだけ: 必殺技ターンに1.5倍、Battle.4/Battle.10)
		if( user.NetworkRegulation_Mode == (int)BattleConst.eNetworkRegulationMode.SPECIAL ) {
			// The special skill slot goes to AI 2 only, the enemy starter's AI.
			m_BattleAi[2].SetSpecialSkillSlot( m_EnemySpecialSkillSlot );
		}

		// エキストラ対戦・ミッションの条件用に相手の技IDを残す
		if( user.FightMode == BattleConst.eFightMode.EXTRA ) {
			for( int j = 0; j < 3; j++ ) {
				m_ExtraFightCheckData.m_EnemySkillID[j] = m_WrestlerSkillIDTable[2, j];
			}
		}
		if( user.FightMode != BattleConst.eFightMode.ONLINE ) {
			for( int j = 0; j < 3; j++ ) {
				MonoSingleton<MissionInfo>.instance.EnemySkillID[j] = m_WrestlerSkillIDTable[2, j];
			}
		}

		// The offline path goes on to the VS screen next.
		m_Phase = ePhase.VS_MENU_START;
	}

	/// <summary>
	/// VS画面開始
	/// </summary>
	private void phaseVsMenuStart()
	{
		m_Waiting.SetExec( false, false );
		battleUiBaseVisible( false );

		// VS画面では選手を並べて見せる
		m_Wrestler[0].transform.localPosition = ( m_WrestlerNum >= 2 ) ? m_PlayerTagVSMenuMainPos : new Vector3( -0.6f, -1.2f, 1.68f );
		m_Wrestler[0].transform.localRotation = Quaternion.Euler( 0.0f, 90.0f, 0.0f );
		m_Wrestler[0].CommonPlay( BattleConst.eCommonAnim.VS, BattleConst.eAction.ATTACK );
		if( m_WrestlerNum >= 2 ) {
			m_Wrestler[1].transform.localPosition = m_PlayerTagVSMenuSubPos;
			m_Wrestler[1].transform.localRotation = Quaternion.Euler( 0.0f, 90.0f, 0.0f );
			m_Wrestler[1].CommonPlay( BattleConst.eCommonAnim.VS, BattleConst.eAction.ATTACK );
		}
		// Offline enemies are lined up facing the player. Online opponents are hidden, since no
		// enemy model is placed for the VS screen.
		if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE ) {
			m_Wrestler[2].transform.localPosition = ( m_WrestlerNum >= 2 ) ? m_EnemyTagVSMenuMainPos : new Vector3( 0.6f, -1.2f, 1.68f );
			m_Wrestler[2].transform.localRotation = Quaternion.Euler( 0.0f, -90.0f, 0.0f );
			m_Wrestler[2].CommonPlay( BattleConst.eCommonAnim.VS, BattleConst.eAction.DEFENSE );
			if( m_WrestlerNum >= 2 ) {
				m_Wrestler[3].transform.localPosition = m_EnemyTagVSMenuSubPos;
				m_Wrestler[3].transform.localRotation = Quaternion.Euler( 0.0f, -90.0f, 0.0f );
				m_Wrestler[3].CommonPlay( BattleConst.eCommonAnim.VS, BattleConst.eAction.DEFENSE );
			}
		}
		else {
			m_Wrestler[2].transform.localPosition = m_HideWrestlerPos;
			if( m_WrestlerNum >= 2 ) {
				m_Wrestler[3].transform.localPosition = m_HideWrestlerPos;
			}
		}

		// The VS menu runs on its own, and phaseVsMenuWait polls it.
		m_VsMenu.StartVsMenu();
		m_Phase = ePhase.VS_MENU_WAIT;
	}

	/// <summary>
	/// VS画面終了待ち: 入場順の入れ替えを反映し、終わったら相手の設定・技アニメの登録へ
	/// </summary>
	private void phaseVsMenuWait()
	{
		// VS画面で入場順を変えたら、並びを入れ替える
		Battle.eWrestler change = m_VsMenu.GetChangeWrestlerIndex();
		// Runs every frame while the VS screen is up. A reported change moves the selected member
		// of that side to the main position and the other to the sub position; for example, the
		// player side with selected index 1 puts wrestler 1 at main and 0 at sub.
		if( change != Battle.eWrestler.NULL && m_WrestlerNum >= 2 ) {
			bool playerSide = ( change == Battle.eWrestler.PLAYER || change == Battle.eWrestler.PLAYER_TAG );
			int a = playerSide ? 0 : 2;
			int main = playerSide ? m_VsMenu.GetSelectPlayerIndex() : m_VsMenu.GetSelectEnemyIndex();
			Vector3 mainPos = playerSide ? m_PlayerTagVSMenuMainPos : m_EnemyTagVSMenuMainPos;
			Vector3 subPos = playerSide ? m_PlayerTagVSMenuSubPos : m_EnemyTagVSMenuSubPos;
			m_Wrestler[a + ( main == 0 ? 0 : 1 )].transform.localPosition = mainPos;
			m_Wrestler[a + ( main == 0 ? 1 : 0 )].transform.localPosition = subPos;
		}

		// Nothing below runs until the VS menu reports that it has finished.
		if( !m_VsMenu.GetVsMenuPhase() ) {
			return;
		}

		// 先発
		if( m_WrestlerNum >= 2 ) {
			// Starting lineups are fixed here for the whole match; in singles the indices are left
			// unchanged.
			m_PlayerWrestlerIndex = ( m_VsMenu.GetSelectPlayerIndex() == 1 ) ? 1 : 0;
			// The Old* indices name the other member, the one who starts in reserve.
			m_OldPlayerWrestlerIndex = ( m_PlayerWrestlerIndex == 0 ) ? 1 : 0;
			m_EnemyWrestlerIndex = ( m_VsMenu.GetSelectEnemyIndex() == 1 ) ? 3 : 2;
			m_OldEnemyWrestlerIndex = ( m_EnemyWrestlerIndex == 2 ) ? 3 : 2;
		}

		m_Waiting.SetExec( true, false );
		// Online goes back through phaseSetEnemyWrestler to set the opponent's name. Offline
		// already ran it and goes on to animation registration.
		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE ) {
			m_Phase = ePhase.SET_ENEMY_WRESTLER;
		}
		else {
			m_Phase = ePhase.SET_OFFENCE_ANIM_ENEMY;
		}
	}

	/// <summary>
	/// 敵の技アニメ登録
	/// </summary>
	private void phaseSetOffenceAnimEnemy()
	{
		// Each enemy member registers its three attacks, their reverse skills as DEFENSE and the
		// matching camera clips. Rope animations are added per skill as well.
		int enemyRows = m_WrestlerNum >= 2 ? 2 : 1;
		for( int w = 0; w < enemyRows; w++ ) {
			int index = 2 + w;
			for( int a = 0; a < 3; a++ ) {
				int skillId = m_WrestlerSkillIDTable[index, a];
				SkillInfoData d = MonoSingleton<SkillInfo>.instance.GetData( skillId );
				m_Wrestler[index].AddSkillAnimation( skillId, BattleConst.eAction.ATTACK );
				m_BattleCamera.AddSkillAnimation( skillId );
				if( d.RevSkillId > 0 ) {
					m_Wrestler[index].AddSkillAnimation( d.RevSkillId, BattleConst.eAction.DEFENSE );
					m_BattleCamera.AddSkillAnimation( d.RevSkillId );
				}
				addRopeAnimationSkill( skillId, BattleConst.eAction.DEFENSE );
			}
		}

		// 敵の２人掛け
		if( m_WrestlerNum >= 2 && m_EnemyTwoPlatoonsSkillID > 0 ) {
			// Both enemy members get the two-platoon attack, support, reverse and miss animations,
			// since either may be the one in the ring or the one assisting.
			int id = m_EnemyTwoPlatoonsSkillID;
			SkillInfoData d = MonoSingleton<SkillInfo>.instance.GetData( id );
			for( int w = 2; w <= 3; w++ ) {
				m_Wrestler[w].AddSkillAnimation( id, BattleConst.eAction.ATTACK );
				m_Wrestler[w].AddSkillAnimation( id, BattleConst.eAction.SUPORT );
				if( d.RevSkillId > 0 ) {
					m_Wrestler[w].AddSkillAnimation( d.RevSkillId, BattleConst.eAction.DEFENSE );
				}
				if( d.MisSkillId > 0 ) {
					m_Wrestler[w].AddSkillAnimation( d.MisSkillId, BattleConst.eAction.ATTACK );
				}
			}
			m_BattleCamera.AddSkillAnimation( id );
			addRopeAnimationSkill( id, BattleConst.eAction.DEFENSE );
		}
		// phaseSetDefenceAnim returns early until this flag is set.
		m_CompleteLoadEnemyAttackAnime = true;
		m_Phase = ePhase.SET_DEFENCE_ANIM;
	}

	/// <summary>
	/// 受け側のアニメ登録: 相手の技を受ける動き、カットの共通技、入場パフォーマンス
	/// </summary>
	private void phaseSetDefenceAnim()
	{
		if( !m_CompleteLoadEnemyAttackAnime ) {
			return;
		}
		// プレイヤーは敵の技を受ける、敵はプレイヤーの技を受ける
		for( int p = 0; p < m_WrestlerNum; p++ ) {
			// Cross registration: every player member learns to receive every enemy member's
			// skills and the other way round. The receiving side also gets the attacker's reverse
			// skill as an ATTACK. A tag match runs 2 × 2 × 3 = 12 passes.
			for( int e = 0; e < m_WrestlerNum; e++ ) {
				for( int a = 0; a < 3; a++ ) {
					int enemySkill = m_WrestlerSkillIDTable[2 + e, a];
					m_Wrestler[p].AddSkillAnimation( enemySkill, BattleConst.eAction.DEFENSE );
					int playerSkill = m_WrestlerSkillIDTable[p, a];
					m_Wrestler[2 + e].AddSkillAnimation( playerSkill, BattleConst.eAction.DEFENSE );
					SkillInfoData pd = MonoSingleton<SkillInfo>.instance.GetData( playerSkill );
					if( pd.RevSkillId > 0 ) {
						// 返し技は受け側が攻撃
						m_Wrestler[2 + e].AddSkillAnimation( pd.RevSkillId, BattleConst.eAction.ATTACK );
					}
					SkillInfoData ed = MonoSingleton<SkillInfo>.instance.GetData( enemySkill );
					if( ed.RevSkillId > 0 ) {
						m_Wrestler[p].AddSkillAnimation( ed.RevSkillId, BattleConst.eAction.ATTACK );
					}
				}
			}
		}

		// タッグのカット、２人掛けを受ける側(受け手と巻き込まれる控え)
		if( m_WrestlerNum >= 2 ) {
			// Indices 0 and 1 receive the enemy's two-platoon skill and 2 and 3 receive the
			// player's. Each gets DEFENSE and VICTIM, so both the target and the reserve caught in
			// the move have motions. All four also get the common cut as attacker and as defender.
			for( int i = 0; i < 4; i++ ) {
				int twoPlatoons = ( i < 2 ) ? m_EnemyTwoPlatoonsSkillID : MonoSingleton<UserData>.instance.TagTwoPlatoonsSkill;
				if( twoPlatoons > 0 ) {
					m_Wrestler[i].AddSkillAnimation( twoPlatoons, BattleConst.eAction.DEFENSE );
					m_Wrestler[i].AddSkillAnimation( twoPlatoons, BattleConst.eAction.VICTIM );
				}
				m_Wrestler[i].AddSkillAnimation( BattleConst.COMMON_CUT_SKILL_ID, BattleConst.eAction.ATTACK );
				m_Wrestler[i].AddSkillAnimation( BattleConst.COMMON_CUT_SKILL_ID, BattleConst.eAction.DEFENSE );
			}
			m_BattleCamera.AddSkillAnimation( BattleConst.COMMON_CUT_SKILL_ID );
		}

		// 入場パフォーマンス
		int perf = MonoSingleton<UserData>.instance.Performance;
		// Only the player member chosen to start gets the performance. Values outside 0..MAX-1
		// mean no performance is set.
		if( perf >= 0 && perf < (int)BattleConst.ePerformanceAnim.MAX ) {
			m_Wrestler[m_PlayerWrestlerIndex].SetPerformance( (BattleConst.ePerformanceAnim)perf );
			m_BattleCamera.AddPerformanceAnimation( perf, BattleConst.eAction.ATTACK );
		}

		// Online matches not played against a CPU substitute sync loading first. m_InitPhase is
		// cleared so that phaseStart runs its setup branch.
		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && !m_flg_Network_ComBattle ) {
			m_TimeOut = 0.0f;
			m_Phase = ePhase.NETWORK_START_WAIT;
		}
		else {
			m_InitPhase = false;
			m_Phase = ePhase.START;
		}
	}

	/// <summary>
	/// オンライン: 読み込みが済んだことを相手に送る
	/// </summary>
	private void phaseNetworkStartWait()
	{
		// If a timeout has already been reported the match disconnects before sending; otherwise
		// the sync request goes out once and the timer restarts for phaseOnlineLoadSync.
		if( MonoSingleton<NetworkUtility>.instance.GetTimeout() ) {
			disconnectOnline();
			return;
		}
		MonoSingleton<NetworkUtility>.instance.BattleStartLoadSyncRequest();
		m_TimeOut = 0.0f;
		m_Phase = ePhase.ONLINE_LOAD_SYNC;
	}

	/// <summary>
	/// オンライン: 互いの読み込み完了を待つ
	/// </summary>
	private void phaseOnlineLoadSync()
	{
		// Gives up when this phase's own timer reaches TIME_OUT_SYNC_START_LOAD or when
		// NetworkUtility reports a timeout, whichever comes first.
		m_TimeOut += Time.deltaTime;
		if( m_TimeOut >= TIME_OUT_SYNC_START_LOAD || MonoSingleton<NetworkUtility>.instance.GetTimeout() ) {
			disconnectOnline();
			return;
		}
		if( MonoSingleton<NetworkUtility>.instance.GetBattleStartLoadSyncEnd() ) {
			// The completed sync request is cleared before the match starts.
			MonoSingleton<NetworkUtility>.instance.ClearRequest();
			m_InitPhase = false;
			m_Phase = ePhase.START;
		}
	}

	//=========================================================================
	// ゴング
	//=========================================================================

	/// <summary>
	/// バトル開始: リングに並べ、HPバーと技表示を出し、入場パフォーマンスへ
	/// </summary>
	private void phaseStart()
	{
		// Two steps: the first frame sets up positions and UI and sets m_InitPhase, and later
		// frames wait for the fade-in to finish.
		if( !m_InitPhase ) {
			m_Waiting.SetExec( false, false );

			// 控えは見えない位置、リングの２人は中央
			for( int i = 0; i < 4; i++ ) {
				// All four are hidden first; setRingWrestlerCenterPosition then brings back the
				// two who start in the ring.
				if( m_Wrestler[i] != null ) {
					m_Wrestler[i].transform.localPosition = m_HideWrestlerPos;
				}
			}
			setRingWrestlerCenterPosition();
			m_BattleCamera.InitPos();

			// 表示
			battleUiBaseVisible( true );
			m_PlayerName.SetText( m_WrestlerName[m_PlayerWrestlerIndex] );
			m_EnemyName.SetText( m_WrestlerName[m_EnemyWrestlerIndex] );
			// GetStaminaRatio is a percentage, so it is divided by 100 for the bar; 75 becomes
			// 0.75.
			m_BattleHpBar.SetHpBar( BattleConst.eCharaType.PLAYER, m_Wrestler[m_PlayerWrestlerIndex].GetStaminaRatio() / 100.0f );
			m_BattleHpBar.SetHpBar( BattleConst.eCharaType.ENEMY, m_Wrestler[m_EnemyWrestlerIndex].GetStaminaRatio() / 100.0f );
			if( m_WrestlerNum >= 2 ) {
				// The Old* indices point to the reserves, so the tag bars show the members outside
				// the ring.
				m_BattleHpBar.SetTagHpBar( BattleConst.eCharaType.PLAYER, m_Wrestler[m_OldPlayerWrestlerIndex].GetStaminaRatio() / 100.0f );
				m_BattleHpBar.SetTagHpBar( BattleConst.eCharaType.ENEMY, m_Wrestler[m_OldEnemyWrestlerIndex].GetStaminaRatio() / 100.0f );
				m_BattleHpBar.SetPlayerBondsPoint( m_Wrestler[m_PlayerWrestlerIndex].GetBondsPoint() );
				m_BattleHpBar.SetEnemyBondsPoint( m_Wrestler[m_EnemyWrestlerIndex].GetBondsPoint() );
				m_SkillIcon.SetPlayerBondsPoint( m_Wrestler[m_PlayerWrestlerIndex].GetBondsPoint() );
				m_SkillIcon.SetEnemyBondsPoint( m_Wrestler[m_EnemyWrestlerIndex].GetBondsPoint() );
				m_SkillIcon.ChangeDispMember( BattleConst.eCharaType.PLAYER, m_PlayerWrestlerIndex == 0 ? BattleConst.eMemberType.MAIN : BattleConst.eMemberType.PARTNER );
				m_SkillIcon.ChangeDispMember( BattleConst.eCharaType.ENEMY, m_EnemyWrestlerIndex == 2 ? BattleConst.eMemberType.MAIN : BattleConst.eMemberType.PARTNER );
			}
			// The power display is built from the in-ring wrestlers, then hidden with the icons
			// until the first turn shows them.
			refreshPowerDisplay();
			m_SkillIcon.SetVisible( false );
			m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, false );
			m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, false );

			// 星ボーナス(スター大会)
			SetOnlineStarBonusSingle();
			SetOnlineStarBonusTag();

			// 最初は自分の攻撃番
			m_AttackChara = BattleConst.eCharaType.PLAYER;
			// The player is always the first attacker, and the counter starts at 0. phaseGrapWait
			// increments it before each selection, so the first turn is 1.
			m_Turn = 0;
			m_PerformanceStarted = false;
			m_BattleWaitTime = 0.0f;
			m_InitPhase = true;
			return;
		}
		// The phase waits while FadeIn returns false, then hands over to the player's entrance.
		if( MonoSingleton<FadeScreen>.instance.FadeIn() == false ) {
			return;
		}
		m_InitPhase = false;
		m_BattleWaitTime = 0.0f;
		m_Phase = ePhase.PLAYER_PERF_WAIT;
	}

	/// <summary>
	/// プレイヤーの入場パフォーマンス待ち(タップで飛ばせる)
	/// </summary>
	private void phasePlayerPerfWait()
	{
		// First frame only: plays the performance if one was set and turns the wrestler to
		// rotation zero.
		if( !m_PerformanceStarted ) {
			if( m_Wrestler[m_PlayerWrestlerIndex].GetPerformance() != BattleConst.ePerformanceAnim.NULL ) {
				m_Wrestler[m_PlayerWrestlerIndex].PerformancePlay();
			}
			m_Wrestler[m_PlayerWrestlerIndex].transform.localRotation = Quaternion.Euler( Vector3.zero );
			m_PerformanceStarted = true;
			m_BattleWaitTime = 0.0f;
		}
		m_BattleWaitTime += Time.deltaTime;
		// Leaves when the performance ends, on a tap, or after PERFORMANCE_WAIT_MAX seconds; an
		// 8-second performance is cut off at 6.
		bool skip = m_TouchScreen.IsButton() || m_BattleWaitTime >= PERFORMANCE_WAIT_MAX;
		if( m_Wrestler[m_PlayerWrestlerIndex].IsPerformance() && !skip ) {
			return;
		}
		// Reset so that phaseEnemyPerfWait starts its own animation.
		m_PerformanceStarted = false;
		m_BattleWaitTime = 0.0f;
		m_Phase = ePhase.ENEMY_PERF_WAIT;
	}

	/// <summary>
	/// 敵の入場(見せ場)待ち: 敵は立ちポーズで名乗りを上げ、ゴングへ
	/// </summary>
	private void phaseEnemyPerfWait()
	{
		if( !m_PerformanceStarted ) {
			m_Wrestler[m_EnemyWrestlerIndex].CommonPlay( BattleConst.eCommonAnim.POWER_UP, BattleConst.eAction.ATTACK );
			m_PerformanceStarted = true;
			m_BattleWaitTime = 0.0f;
		}
		m_BattleWaitTime += Time.deltaTime;
		bool skip = m_TouchScreen.IsButton() || m_BattleWaitTime >= PERFORMANCE_WAIT_MAX;
		// Same exit rule as the player side, keyed on the enemy's POWER_UP common animation.
		if( m_Wrestler[m_EnemyWrestlerIndex].IsCommon() && !skip ) {
			return;
		}
		m_PerformanceStarted = false;

		// ゴング
		m_BattleTelop.Play( BattleTelop.eType.FIGHT, STAND_WAIT_TIME );
		// The FIGHT telop is started for STAND_WAIT_TIME, and phaseStandWait stops it after the
		// same time.
		MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_001 );
		// Re-centering after the entrances puts both wrestlers back in place before the stand
		// loop.
		setRingWrestlerCenterPosition();
		m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.STAND, BattleConst.eCharaType.PLAYER );
		commonPlay( BattleConst.eCommonAnim.STAND_LOOP, BattleConst.eCharaType.PLAYER );
		m_BattleWaitTime = 0.0f;
		m_Phase = ePhase.STAND_WAIT;
	}

	/// <summary>
	/// ゴング後の直立: 少し置いて組み合いへ
	/// </summary>
	private void phaseStandWait()
	{
		m_BattleWaitTime += Time.deltaTime;
		if( m_BattleWaitTime < STAND_WAIT_TIME ) {
			return;
		}
		m_BattleTelop.Stop( BattleTelop.eType.FIGHT );
		m_BattleWaitTime = 0.0f;
		// Camera and wrestlers start GRAP together. m_GrapLoopAnim 0 tells phaseGrapWait to wait
		// for that animation.
		m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
		commonPlay( BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
		m_GrapLoopAnim = 0;
		m_Phase = ePhase.GRAP_WAIT;
	}

	//=========================================================================
	// 技選択
	//=========================================================================

	/// <summary>
	/// 組み合い: 掴みアニメの終わりを待って掴みループにし、技選択の準備をする.
	/// m_GrapLoopAnim は 0 で入る(0:掴み待ち 1:選択準備).
	/// </summary>
	private void phaseGrapWait()
	{
		if( m_GrapLoopAnim == 0 ) {
			// Waits while either the wrestlers' or the camera's common animation is still playing.
			// It then switches both to the loop and returns, so the turn setup below runs on the
			// next frame.
			if( isCommonAnim() || m_BattleCamera.IsCommon() ) {
				return;
			}
			m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.GRAP_LOOP_0, BattleConst.eCharaType.PLAYER );
			commonPlay( BattleConst.eCommonAnim.GRAP_LOOP, BattleConst.eCharaType.PLAYER );
			m_GrapLoopAnim = 1;
			return;
		}

		// 新しいターン
		m_Turn++;
		// Every per-turn flag and chosen slot is reset here; -1 slots mean nothing chosen yet.
		m_Reverse = false;
		m_ReverseFlag = false;
		m_MistakeFlag = false;
		m_ReverseCritical = false;
		m_SuperAttack = false;
		m_PlayerSkillSuccess = true;
		m_EnemySkillSuccess = true;
		m_PlayerSkillSlot = -1;
		m_EnemySkillSlot = -1;
		m_OnlineSkillSent = false;
		m_PhaseThunder = 0;

		// 前のターンの雷・炎の演出を消す
		m_Sprite[1].SetVisible( false );
		m_Sprite[2].SetVisible( false );

		// ターン毎の記録
		m_Wrestler[m_PlayerWrestlerIndex].SetStayTurnCount( m_Wrestler[m_PlayerWrestlerIndex].GetStayTurnCount() + 1 );
		// Stay counts go up for whoever is in the ring this turn.
		m_Wrestler[m_EnemyWrestlerIndex].SetStayTurnCount( m_Wrestler[m_EnemyWrestlerIndex].GetStayTurnCount() + 1 );

		// タッグ: 控えの回復
		if( m_WrestlerNum >= 2 ) {
			// Reserves recover at the start of every turn, before the AI reads stamina below.
			recoverSubWrestler( BattleConst.eCharaType.PLAYER );
			recoverSubWrestler( BattleConst.eCharaType.ENEMY );
		}

		// AI の状況
		BattleAI ai = m_BattleAi[m_EnemyWrestlerIndex];
		// The AI gets the turn, its stamina, the special turn and its remaining counts, re-read
		// from SkillIcon so the AI and the icons agree.
		ai.SetTurn( m_Turn );
		ai.SetStaminaRatio( m_Wrestler[m_EnemyWrestlerIndex].GetStaminaRatio() );
		ai.SetSpecialSkillTurn( m_SkillIcon.GetSpecialSkillTurn() );
		for( int i = 0; i < 3; i++ ) {
			ai.SetSkillCount( i, m_SkillIcon.GetSkillCount( BattleConst.eCharaType.ENEMY, i ) );
		}
		// Passes the AI the player skill with the highest damage among slots that still have uses;
		// if none have uses, ID 0 and damage 0 are sent. Example: damages (120, 200, 90) with
		// counts (1, 0, 2) pick slot 0 at 120.
		int playerBest = 0;
		int playerBestDamage = -1;
		for( int i = 0; i < 3; i++ ) {
			int dmg = (int)m_Wrestler[m_PlayerWrestlerIndex].GetDamage( i );
			if( m_SkillIcon.GetSkillCount( BattleConst.eCharaType.PLAYER, i ) > 0 && dmg > playerBestDamage ) {
				playerBestDamage = dmg;
				playerBest = m_Wrestler[m_PlayerWrestlerIndex].GetSkillId( i );
			}
		}
		ai.SetPlayerSkill( playerBest, playerBestDamage < 0 ? 0 : playerBestDamage );
		if( m_WrestlerNum >= 2 ) {
			int sub = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );
			int playerSub = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
			// Sums the player's remaining counts over the three slots; counts 2, 0 and 1 give 3.
			// The sum is passed as the last tag parameter.
			float enemySkillPoint = 0.0f;
			for( int i = 0; i < 3; i++ ) {
				enemySkillPoint += m_SkillIcon.GetSkillCount( BattleConst.eCharaType.PLAYER, i );
			}
			// The first argument is 0 when the enemy starter is in the ring and 1 when the partner
			// is.
			ai.SetTagParam( m_EnemyWrestlerIndex == 2 ? 0 : 1,
							m_Wrestler[sub].GetStaminaRatio(),
							m_Wrestler[sub].GetEscapeCount(),
							m_Wrestler[m_EnemyWrestlerIndex].GetBondsPoint(),
							m_Wrestler[m_PlayerWrestlerIndex].GetBondsPoint(),
							m_Wrestler[m_PlayerWrestlerIndex].GetStaminaRatio(),
							m_Wrestler[playerSub].GetStaminaRatio(),
							m_Wrestler[m_PlayerWrestlerIndex].GetEscapeCount(),
							m_Wrestler[playerSub].GetEscapeCount(),
							(int)enemySkillPoint );
			ai.SetTagTwoPlatoonsDamage( (int)m_Wrestler[m_EnemyWrestlerIndex].GetDamage( (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS ),
										(int)m_Wrestler[m_PlayerWrestlerIndex].GetDamage( (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS ) );
		}

		// オンラインは前のやり取りを消してから(相手の次の技は NetworkUtility がそれまで待たせる)
		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && !m_flg_Network_ComBattle ) {
			// Online only: earlier requests are cleared at the start of each turn.
			MonoSingleton<NetworkUtility>.instance.ClearRequest();
		}

		// 技表示
		m_SkillIcon.IconResetPos( false );
		m_SkillIcon.SetVisible( true );
		// Power labels appear only for slots with uses left, on each side separately.
		for( int i = 0; i < 3; i++ ) {
			if( m_SkillIcon.GetSkillCount( BattleConst.eCharaType.PLAYER, i ) > 0 ) {
				m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, true, i );
			}
			if( m_SkillIcon.GetSkillCount( BattleConst.eCharaType.ENEMY, i ) > 0 ) {
				m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, true, i );
			}
		}
		if( m_WrestlerNum >= 2 ) {
			m_SkillPower.SetVisibleTwoPlatoons( BattleConst.eCharaType.PLAYER, true );
			m_SkillPower.SetVisibleTwoPlatoons( BattleConst.eCharaType.ENEMY, true );
			m_SkillIcon.SetPlayerBondsPoint( m_Wrestler[m_PlayerWrestlerIndex].GetBondsPoint() );
			m_SkillIcon.SetEnemyBondsPoint( m_Wrestler[m_EnemyWrestlerIndex].GetBondsPoint() );
		}
		// 返し技ボタン(返しは一人一度: 使った後は SkillIcon が出さない)
		m_SkillIcon.ReverseVisible( true );

		// チュートリアル: 技選択の説明
		if( m_flg_Tutorial && m_script_BattleTutorialManager != null && m_Tutorial_No == 0 ) {
			// In tutorial 0 the explanation for the current step plays at every turn.
			m_script_BattleTutorialManager.Play( m_Tutorial_Step );
		}

		// Selection timers restart, and m_GrapLoopAnim returns to 0 for the next turn's entry into
		// phaseGrapWait.
		m_OnlineSkillSelectTime = 0.0f;
		m_BattleWaitTime = 0.0f;
		m_GrapLoopAnim = 0;
		m_Phase = ePhase.SKILL_SELECT;
	}

	/// <summary>
	/// プレイヤーの技選択: 技ボタン(0〜2)、タッグメニューのタッチ(10)・２人掛け(11).
	/// 技の回数が全部無ければ画面タップで技無し(3).
	/// </summary>
	private void phaseSkillSelect()
	{
		// Restarts the grapple loop whenever the common animation has ended.
		if( !isCommonAnim() ) {
			commonPlay( BattleConst.eCommonAnim.GRAP_LOOP, BattleConst.eCharaType.PLAYER );
		}
		m_BattleWaitTime += Time.deltaTime;
		bool online = MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && !m_flg_Network_ComBattle;

		// チュートリアルの説明中は選べない
		if( m_flg_Tutorial && m_script_BattleTutorialManager != null && m_script_BattleTutorialManager.IsPlay() && m_Tutorial_No == 0 ) {
			if( m_script_BattleTutorialManager.IsPause() ) {
				m_script_BattleTutorialManager.RequestOutputAdvance();
			}
		}

		// オンラインは最短時間を置いてから選ぶ(相手の前のやり取りを消した後に届くように)。
		// タッチを読む前に待つ: 読んだタッチは技の回数を使う
		if( online && m_BattleWaitTime < ONLINE_SELECT_MIN_TIME ) {
			return;
		}
		// Menu-switch touches return without a choice; the icon handles the switch itself.
		int slot = m_SkillIcon.GetTouchSlot();
		if( slot == BattleConst.SKILL_CHANGE_TAG_MENU || slot == BattleConst.SKILL_CHANGE_ATTACK_MENU ) {
			// メニューの切り替えだけ
			return;
		}

		// 技が１つも残っていない
		if( slot < 0 && m_SkillIcon.GetSkillCountTotal( BattleConst.eCharaType.PLAYER ) == 0 && !m_SkillIcon.IsDispTagMenu() ) {
			// With every count at 0 and the tag menu closed, a tap or 2 seconds of waiting selects
			// NO_SKILL.
			if( m_TouchScreen.IsButton() || m_BattleWaitTime >= 2.0f ) {
				slot = (int)BattleConst.eSelectSkillIndex.NO_SKILL;
			}
		}

		// タッグの技は絆ポイントが要る
		if( slot == BattleConst.SKILL_TAG_TOUCH_SLOT ) {
			// A touch needs enough bonds and a reserve with stamina left, and a two-platoon needs
			// enough bonds; in singles both are refused. A refused choice becomes -1, and the
			// phase keeps waiting on later frames.
			int sub = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
			if( m_WrestlerNum < 2 || m_Wrestler[m_PlayerWrestlerIndex].GetBondsPoint() < BattleConst.TAG_TOUCH_USE_BONDS || m_Wrestler[sub].GetStamina() <= 0.0f ) {
				slot = -1;
			}
		}
		else if( slot == BattleConst.SKILL_TAG_TWO_PLATOONS_SLOT ) {
			if( m_WrestlerNum < 2 || m_Wrestler[m_PlayerWrestlerIndex].GetBondsPoint() < BattleConst.TAG_TWO_PLATOONS_USE_BONDS ) {
				slot = -1;
			}
		}
		else if( slot == BattleConst.SKILL_TAG_INTRUSION_SLOT ) {
			// 乱入は技選択では使えない(カットはフォール中)
			slot = -1;
		}
		// No usable choice yet: the phase stays in selection.
		if( slot < 0 ) {
			return;
		}

		// Sets the slot, skill and success flag before the online send, which reads
		// m_PlayerSkillSlot and m_PlayerSkillSuccess.
		decidePlayerSkill( slot );

		if( online ) {
			m_OnlineSkillSelectTimeSave = m_OnlineSkillSelectTime;
			// The gain is 1.0 unless the special skill was selected.
			float gain = m_SkillIcon.Get_Select_SpecialSkill() ? m_SkillIcon.Get_SpecialSkill_Gain() : 1.0f;
			MonoSingleton<NetworkUtility>.instance.SkillSlotRequest( m_PlayerSkillSlot, m_Turn, gain, m_OnlineSkillSelectTimeSave, m_PlayerSkillSuccess );
			m_OnlineSkillSent = true;
		}
		MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
		m_TimeOut = 0.0f;
		m_BattleWaitTime = 0.0f;
		// Both timers are reset for the enemy selection, which counts m_TimeOut online and
		// m_BattleWaitTime offline.
		m_Phase = ePhase.ENEMY_SKILL_SELECT;
	}

	/// <summary>
	/// プレイヤーの技を決める(スロットから技ID、２人掛けの成否、送信データ)
	/// </summary>
	private void decidePlayerSkill( int slot )
	{
		WrestlerController wc = m_Wrestler[m_PlayerWrestlerIndex];
		m_PlayerSkillSlot = slot;
		m_PlayerSkillSuccess = true;
		// A two-platoon uses the UserData tag skill and rolls success against a miss percentage
		// from the bonds, and the bonds are spent even on a miss. Example: probability 30 succeeds
		// when Random.Range(0, 100) returns 30 to 99, that is 70 of the 100 values.
		if( slot == (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS ) {
			m_PlayerAttackSkill = MonoSingleton<UserData>.instance.TagTwoPlatoonsSkill;
			// 絆(仲の良さ)で失敗することがある
			int probability = MonoSingleton<SkillInfo>.instance.GetMistakePercent( m_PlayerAttackSkill, wc.GetBondsPoint(), -1 );
			m_PlayerSkillSuccess = UnityEngine.Random.Range( 0, 100 ) >= probability;
			subWrestlerBondsPoint( BattleConst.eCharaType.PLAYER, BattleConst.TAG_TWO_PLATOONS_USE_BONDS );
		}
		else if( slot == (int)BattleConst.eSelectSkillIndex.ESCAPE ) {
			// ESCAPE takes the skill stored in the NO_SKILL slot.
			m_PlayerAttackSkill = wc.GetSkillId( (int)BattleConst.eSelectSkillIndex.NO_SKILL );
		}
		else {
			m_PlayerAttackSkill = wc.GetSkillId( slot );
		}
		// Choosing NO_SKILL also adds a mistake to the in-ring wrestler.
		if( slot == (int)BattleConst.eSelectSkillIndex.NO_SKILL ) {
			m_Wrestler[m_PlayerWrestlerIndex].AddMistakeCount();
		}

		// 送信データ(技の使用回数)
		if( m_PlayerWrestlerIndex == 0 ) {
			// Usage goes to the starter's or the partner's send counts depending on who is in the
			// ring. Slots 3 through 9 are never counted.
			if( slot <= 2 || slot >= 10 ) { m_SendData.AddSkillCount( slot ); }
		}
		else {
			if( slot <= 2 || slot >= 10 ) { m_SendData.AddTagSkillCount( slot ); }
		}
		if( m_SkillIcon.Get_Select_SpecialSkill() ) {
			m_SendData.SetSpecialSkillID( m_PlayerAttackSkill );
			m_SendData.SetPlaySpecialSkill( true );
		}
		if( slot == (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS ) {
			m_SendData.SetTwoPlatoonsSkillID( m_PlayerAttackSkill );
			m_SendData.SetPlayTwoPlatoonsSkill( true );
		}
		// In tag matches the enemy AI is told the player's slot.
		if( m_WrestlerNum >= 2 ) {
			m_BattleAi[m_EnemyWrestlerIndex].SetPrevSlot( slot );
		}
	}

	/// <summary>
	/// 敵の技選択: CPU は BattleAI、オンラインは相手から届くまで待つ
	/// </summary>
	private void phaseEnemySkillSelect()
	{
		if( !isCommonAnim() ) {
			commonPlay( BattleConst.eCommonAnim.GRAP_LOOP, BattleConst.eCharaType.PLAYER );
		}
		bool online = MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && !m_flg_Network_ComBattle;
		// Online, the phase waits for the opponent's slot for up to TIME_OUT_SELECT_ENEMY_SKILL
		// seconds or until a network timeout. Offline, it waits ENEMY_SELECT_WAIT_TIME seconds
		// before asking the AI.
		if( online ) {
			m_TimeOut += Time.deltaTime;
			if( m_TimeOut >= TIME_OUT_SELECT_ENEMY_SKILL || MonoSingleton<NetworkUtility>.instance.GetTimeout() ) {
				disconnectOnline();
				return;
			}
			int received = MonoSingleton<NetworkUtility>.instance.GetBattleSkillSlot();
			if( received < 0 ) {
				return;
			}
		}
		else {
			m_BattleWaitTime += Time.deltaTime;
			if( m_BattleWaitTime < ENEMY_SELECT_WAIT_TIME ) {
				return;
			}
		}

		// A negative slot keeps the phase waiting on later frames.
		int slot = getEnemySkillSlot();
		if( slot < 0 ) {
			return;
		}
		WrestlerController wc = m_Wrestler[m_EnemyWrestlerIndex];
		// CPU のタッグ技は絆が足りないときは通常技に(タッグのチュートリアルで台本が出させる２人掛けはそのまま)
		if( !online && slot == (int)BattleConst.eSelectSkillIndex.ESCAPE ) {
			// Offline only, an AI touch is replaced by pickEnemyNormalSlot when bonds are short or
			// the reserve is at 0 stamina. The same happens to an AI two-platoon with no team
			// skill or too few bonds, but that check is skipped in tutorials.
			int sub = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );
			if( m_WrestlerNum < 2 || wc.GetBondsPoint() < BattleConst.TAG_TOUCH_USE_BONDS || m_Wrestler[sub].GetStamina() <= 0.0f ) {
				slot = pickEnemyNormalSlot();
			}
		}
		else if( !online && !m_flg_Tutorial && slot == (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS ) {
			if( m_WrestlerNum < 2 || m_EnemyTwoPlatoonsSkillID <= 0 || wc.GetBondsPoint() < BattleConst.TAG_TWO_PLATOONS_USE_BONDS ) {
				slot = pickEnemyNormalSlot();
				m_EnemySkillSuccess = true;
			}
		}

		// チュートリアル１戦目は相手の技が台本どおり(ステップ１でスロット0、以降順に)
		if( m_flg_Tutorial && m_Tutorial_No == 0 ) {
			// The step advances after each enemy choice and stops at 3.
			m_Tutorial_Step = Mathf.Min( m_Tutorial_Step + 1, 3 );
		}

		m_EnemySkillSlot = slot;
		// An enemy two-platoon uses the team skill if set, otherwise the controller's. Bonds are
		// spent here whether the choice came from the AI or from the network.
		if( slot == (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS ) {
			m_EnemyAttackSkill = m_EnemyTwoPlatoonsSkillID > 0 ? m_EnemyTwoPlatoonsSkillID : wc.GetTwoPlattonsSkillId();
			subWrestlerBondsPoint( BattleConst.eCharaType.ENEMY, BattleConst.TAG_TWO_PLATOONS_USE_BONDS );
		}
		else if( slot == (int)BattleConst.eSelectSkillIndex.ESCAPE ) {
			m_EnemyAttackSkill = wc.GetSkillId( (int)BattleConst.eSelectSkillIndex.NO_SKILL );
		}
		else {
			m_EnemyAttackSkill = wc.GetSkillId( slot );
		}

		// (オンラインの相手の技の威力・選択時間・成否は、このあと攻撃側の判定とダメージが読む: 次のターンに消す)
		m_BattleAi[m_EnemyWrestlerIndex].SetPrevSlot( slot );

		// 選んだ技で雷演出へ
		m_PhaseThunder = 0;
		m_BattleWaitTime = 0.0f;
		// The death-mode turn intro plays only when m_BossCondition is 1, death mode is on and no
		// change to it is pending; otherwise play goes straight to the thunder phase.
		m_Phase = ( m_BossCondition == 1 && m_EnemyDeathFlag && !m_ChangeEnemyDeathTurnFlag ) ? ePhase.DEATH_MATCH_MODE : ePhase.PLAYER_THUNDER;
	}

	/// <summary>
	/// CPU が使える通常技(タッグ技が使えないときの代わり): 回数の残っている技のうち威力の高いもの、無ければ技無し
	/// </summary>
	private int pickEnemyNormalSlot()
	{
		// Picks the slot with uses left and the highest damage, the first slot winning ties.
		// Example: damages (150, 150, 80) with counts (1, 2, 0) pick 0. The use is spent here, in
		// both the AI and the icon.
		int best = -1;
		float bestDamage = -1.0f;
		for( int i = 0; i < 3; i++ ) {
			if( m_BattleAi[m_EnemyWrestlerIndex].GetSkillCount( i ) <= 0 ) { continue; }
			float d = m_Wrestler[m_EnemyWrestlerIndex].GetDamage( i );
			if( d > bestDamage ) { bestDamage = d; best = i; }
		}
		// With no slot having uses, NO_SKILL is returned and nothing is spent.
		if( best < 0 ) {
			return (int)BattleConst.eSelectSkillIndex.NO_SKILL;
		}
		// 使った分を減らす(AI と表示)
		int count = Mathf.Max( 0, m_BattleAi[m_EnemyWrestlerIndex].GetSkillCount( best ) - 1 );
		m_BattleAi[m_EnemyWrestlerIndex].SetSkillCount( best, count );
		m_SkillIcon.SetSkillCount( BattleConst.eCharaType.ENEMY, best, count );
		return best;
	}

	/// <summary>
	/// 破壊ウォンモード中のターン: 敵は最後の技しか出せず、威力が跳ね上がっていることを見せてから雷へ
	/// </summary>
	private void phaseDeathMatchMode()
	{
		// A zero wait time marks the first frame, since the timer is reset on entry, so the setup
		// runs once.
		if( m_BattleWaitTime == 0.0f ) {
			m_BattleTelop.Play( BattleTelop.eType.CRITICAL, 1.0f );
			MonoSingleton<FadeScreen>.instance.SetColor( 1f, 0f, 0f );
			MonoSingleton<FadeScreen>.instance.SetForceAlpha( 0.6f );
			m_fade_alpha = 0.6f;
			m_SkillPower.SetDeathMode( true );
			m_SkillIcon.SetDeathMode( true );
		}
		m_BattleWaitTime += Time.deltaTime;
		// The red overlay shrinks by 8% per frame: 0.6 becomes about 0.55 after one frame and
		// about 0.26 after ten, so its speed depends on the frame rate.
		m_fade_alpha *= 0.92f;
		MonoSingleton<FadeScreen>.instance.SetForceAlpha( m_fade_alpha );
		// Telop and overlay are cleared after one second, then play goes to the thunder phase.
		if( m_BattleWaitTime < 1.0f ) {
			return;
		}
		m_BattleTelop.Stop( BattleTelop.eType.CRITICAL );
		m_fade_alpha = 0.0f;
		MonoSingleton<FadeScreen>.instance.SetForceAlpha( 0.0f );
		m_PhaseThunder = 0;
		m_BattleWaitTime = 0.0f;
		m_Phase = ePhase.PLAYER_THUNDER;
	}

	/// <summary>
	/// 破壊ウォンモードへの移行: 部位破壊に失敗した敵が石像(爆弾)演出のあと即死技を持つ
	/// </summary>
	private void phaseChangeDeathMode()
	{
		// The first frame is recognized by having no effect object and zero time. The effect
		// spawns at the enemy's position when a prefab is set, and icons and power labels are
		// hidden.
		if( m_ChangeEnemyDeathModeObject == null && m_ChangeEnemyDeathModeTime == 0.0f ) {
			if( m_PrefabEffectDeathMode != null ) {
				m_ChangeEnemyDeathModeObject = (GameObject)GameObject.Instantiate( m_PrefabEffectDeathMode );
				m_ChangeEnemyDeathModeObject.transform.localPosition = m_Wrestler[m_EnemyWrestlerIndex].transform.localPosition;
			}
			m_BattleTelop.Play( BattleTelop.eType.CRITICAL, DEATH_MODE_CHANGE_TIME );
			MonoSingleton<GameSeMan>.instance.BattleSkillPlay( GameSeMan.eBattleSkillNum.SE_BS_019 );
			m_BattleHpBar.SetDeathMode( true );
			m_BattlePowerup.SetVisible( false );
			m_SkillIcon.SetVisible( false );
			m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, false );
			m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, false );
		}
		m_ChangeEnemyDeathModeTime += Time.deltaTime;
		// Leaves after DEATH_MODE_CHANGE_TIME seconds or on a tap.
		if( m_ChangeEnemyDeathModeTime < DEATH_MODE_CHANGE_TIME && !m_TouchScreen.IsButton() ) {
			return;
		}
		m_ChangeEnemyDeathModeWait += Time.deltaTime;

		if( m_ChangeEnemyDeathModeObject != null ) {
			GameObject.Destroy( m_ChangeEnemyDeathModeObject );
			m_ChangeEnemyDeathModeObject = null;
		}
		m_BattleTelop.Stop( BattleTelop.eType.CRITICAL );
		m_ChangeEnemyDeathTurnFlag = false;
		m_ChangeEnemyDeathModeTime = 0.0f;

		// 敵の技は最後のスロットだけ(SkillIcon/AI/レスラーは Battle.6 で切り替え済み)
		for( int i = 0; i < 2; i++ ) {
			// Enemy slots 0 and 1 drop to 0 uses, and slot 2 is raised to at least 1 so one skill
			// always remains. Example: counts (2, 1, 0) become (0, 0, 1).
			m_SkillIcon.SetSkillCount( BattleConst.eCharaType.ENEMY, i, 0 );
			m_BattleAi[m_EnemyWrestlerIndex].SetSkillCount( i, 0 );
		}
		if( m_SkillIcon.GetSkillCount( BattleConst.eCharaType.ENEMY, 2 ) <= 0 ) {
			m_SkillIcon.SetSkillCount( BattleConst.eCharaType.ENEMY, 2, 1 );
			m_BattleAi[m_EnemyWrestlerIndex].SetSkillCount( 2, 1 );
		}
		// The power display is rebuilt, and the turn restarts from the grapple.
		refreshPowerDisplay();

		m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
		commonPlay( BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
		m_GrapLoopAnim = 0;
		m_Phase = ePhase.GRAP_WAIT;
	}

	//=========================================================================
	// タッグ
	//=========================================================================

	/// <summary>
	/// プレイヤーのタッチ開始(スロット10): 絆を使い、テロップを出してタッチへ
	/// </summary>
	private void SetPlayerTouch()
	{
		// Bonds are spent before the telop; m_TagPrevTurnTouchFlag records that this turn was a
		// touch.
		subWrestlerBondsPoint( BattleConst.eCharaType.PLAYER, BattleConst.TAG_TOUCH_USE_BONDS );
		m_SkillIcon.SetVisible( false );
		m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, false );
		m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, false );
		m_BattleTelop.Play( BattleTelop.eType.TOUCH_PLAYER, -1.0f );
		m_TagPrevTurnTouchFlag = true;
		m_BattleWaitTime = 0.0f;
		m_Phase = ePhase.PLAYER_TAG_TOUCH;
	}

	/// <summary>
	/// 敵のタッチ開始(スロット10): 絆を使い、プレイヤーにタッチカットの機会を出す
	/// </summary>
	private void SetEnemyTouch()
	{
		subWrestlerBondsPoint( BattleConst.eCharaType.ENEMY, BattleConst.TAG_TOUCH_USE_BONDS );
		m_BattleTelop.Play( BattleTelop.eType.TOUCH_ENEMY, -1.0f );
		// プレイヤーの絆が足りればタッチカットのボタン
		bool canCut = m_PlayerSkillSlot != (int)BattleConst.eSelectSkillIndex.ESCAPE
					  && m_Wrestler[m_PlayerWrestlerIndex].GetBondsPoint() >= BattleConst.TAG_TOUCH_CUT_USE_BONDS
					  && !m_flg_Tutorial;
		// The cut button is offered only if the player did not choose ESCAPE this turn, holds
		// TAG_TOUCH_CUT_USE_BONDS and is not in a tutorial.
		m_SkillIcon.ClearTagTouchCut();
		m_SkillIcon.SetVisibleTagTouchCut( canCut );
		m_BattleWaitTime = 0.0f;
		m_Phase = ePhase.ENEMY_TAG_TOUCH;
	}

	/// <summary>
	/// 控え(リングにいない方)のレスラー番号
	/// </summary>
	private int getNextWrestlerIndex( BattleConst.eCharaType type )
	{
		// In singles the in-ring index is returned. recoverSubWrestler compares it with the ring
		// index to tell that there is no reserve.
		if( type == BattleConst.eCharaType.PLAYER ) {
			if( m_WrestlerNum < 2 ) { return m_PlayerWrestlerIndex; }
			return ( m_PlayerWrestlerIndex == 0 ) ? 1 : 0;
		}
		if( m_WrestlerNum < 2 ) { return m_EnemyWrestlerIndex; }
		return ( m_EnemyWrestlerIndex == 2 ) ? 3 : 2;
	}

	/// <summary>
	/// 絆ポイントを減らす(チーム２人とも同じ値)
	/// </summary>
	private void subWrestlerBondsPoint( BattleConst.eCharaType type, int point )
	{
		// Bonds are read from the side's starter slot (0 or 2) whoever is in the ring, reduced but
		// not below 0, and written to both members. Example: 30 minus 50 gives 0.
		int a = ( type == BattleConst.eCharaType.PLAYER ) ? 0 : 2;
		if( m_Wrestler[a] == null ) {
			return;
		}
		int now = Mathf.Max( 0, m_Wrestler[a].GetBondsPoint() - point );
		m_Wrestler[a].SetBondsPoint( now );
		if( m_WrestlerNum >= 2 && m_Wrestler[a + 1] != null ) {
			m_Wrestler[a + 1].SetBondsPoint( now );
		}
		if( type == BattleConst.eCharaType.PLAYER ) {
			m_BattleHpBar.SetPlayerBondsPoint( now, true );
			m_SkillIcon.SetPlayerBondsPoint( now );
		}
		else {
			m_BattleHpBar.SetEnemyBondsPoint( now, true );
			m_SkillIcon.SetEnemyBondsPoint( now );
		}
	}

	/// <summary>
	/// 控えのスタミナ回復(１ターン毎に最大スタミナの TAG_SUB_TURN_RECOVER_RATE、☆ボーナスで倍率)
	/// </summary>
	private void recoverSubWrestler( BattleConst.eCharaType type )
	{
		int sub = getNextWrestlerIndex( type );
		int ring = ( type == BattleConst.eCharaType.PLAYER ) ? m_PlayerWrestlerIndex : m_EnemyWrestlerIndex;
		if( sub == ring ) {
			return;
		}
		WrestlerController wc = m_Wrestler[sub];
		// Reserves at 0 stamina or already full do not recover.
		if( wc.GetStamina() <= 0.0f || wc.GetStamina() >= wc.GetBaseStamina() ) {
			return;
		}
		// The star multiplier is at least 1. Example: with a rate of 0.05, base 1000 and stamina
		// 400 become 450, capped at the base.
		float rate = TAG_SUB_TURN_RECOVER_RATE * Mathf.Max( 1, wc.Get_StarRecoverStaminaUpRate() );
		float before = wc.GetStaminaRatio();
		float stamina = Mathf.Min( wc.GetBaseStamina(), wc.GetStamina() + wc.GetBaseStamina() * rate );
		wc.SetStamina( stamina );
		// Real stamina grows by the same ratio change converted back to points: a ratio going from
		// 40 to 45 adds 5 / 100 × 1000 = 50.
		wc.SetRealStamina( wc.GetRealStamina() + ( wc.GetStaminaRatio() - before ) / 100.0f * wc.GetBaseStamina() );
		m_BattleHpBar.SetTagRecoverRatio( type, ( wc.GetStaminaRatio() - before ) / 100.0f );
	}

	/// <summary>
	/// 入れ替え・逃げるパワーアップ回数: 脱出でためたパワーアップ回数を２人掛けの威力に反映する.
	/// リングの２人と控えの回数を合わせて、チームの先発(0と2)の２人掛けボーナスにする.
	/// </summary>
	private void SwapTagTeamEscapePowerUpCount()
	{
		if( m_WrestlerNum < 2 ) {
			return;
		}
		// a takes 0 then 2 (player, then enemy), and both members of a team get the same bonus.
		// Counts 2 and 1 give 3 × TAG_BONUS_TWO_PLATOONS_DAMAGE. The bonus is set, not added, so
		// calling again with the same counts changes nothing.
		for( int a = 0; a <= 2; a += 2 ) {
			int count = m_Wrestler[a].GetEscapePowerUpCount() + m_Wrestler[a + 1].GetEscapePowerUpCount();
			int bonus = count * BattleConst.TAG_BONUS_TWO_PLATOONS_DAMAGE;
			m_Wrestler[a].SetBonusTwoPlattons( bonus );
			m_Wrestler[a + 1].SetBonusTwoPlattons( bonus );
		}
	}

	/// <summary>
	/// タッグカット: 控えがリングに入り、フォール・ギブアップを止める.
	/// m_TagCutPhase 0:開始 1:テロップ 2:カット技 3:終わり待ち.
	/// </summary>
	private void phaseTagCut()
	{
		switch( m_TagCutPhase )
		{
		case 0:
		{
			// 攻撃されている側の控えがカットに入る
			m_TagCutChara = ( m_AttackChara == BattleConst.eCharaType.PLAYER ) ? BattleConst.eCharaType.ENEMY : BattleConst.eCharaType.PLAYER;
			// The cut skill is the attacking skill's CutSkillId when it is positive, otherwise the
			// common cut.
			int attackSkill = ( m_AttackChara == BattleConst.eCharaType.PLAYER ) ? m_PlayerAttackSkill : m_EnemyAttackSkill;
			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( attackSkill );
			m_TagCutSkillID = ( data != null && data.CutSkillId > 0 ) ? data.CutSkillId : BattleConst.COMMON_CUT_SKILL_ID;

			// The pin gesture, the cut button and any count telop are stopped, so the pin visibly
			// ends before the cut telop.
			m_Battle_FingerGesture.FinishAnimation( true );
			m_SkillIcon.SetVisibleTagCut( false );
			m_BattleTelop.Stop( BattleTelop.eType.COUNT_1 );
			m_BattleTelop.Stop( BattleTelop.eType.COUNT_2 );
			m_BattleTelop.Stop( BattleTelop.eType.COUNT_3 );
			m_BattleTelop.Play( m_TagCutChara == BattleConst.eCharaType.PLAYER ? BattleTelop.eType.CUT_PLAYER : BattleTelop.eType.CUT_ENEMY, -1.0f );
			// The cutting side pays TAG_INTRUSION_USE_BONDS. A player cut is also counted in the
			// send data for whoever is in the ring.
			subWrestlerBondsPoint( m_TagCutChara, BattleConst.TAG_INTRUSION_USE_BONDS );
			if( m_TagCutChara == BattleConst.eCharaType.PLAYER ) {
				m_SkillIcon.AddTagCut();
				if( m_PlayerWrestlerIndex == 0 ) { m_SendData.AddSkillCount( BattleConst.SKILL_TAG_INTRUSION_SLOT ); }
				else { m_SendData.AddTagSkillCount( BattleConst.SKILL_TAG_INTRUSION_SLOT ); }
			}
			m_BattleWaitTime = 0.0f;
			m_TagCutPhase = 1;
			break;
		}
		case 1:
			m_BattleWaitTime += Time.deltaTime;
			// Waits TAG_CUT_TELOP_TIME seconds before the cut skill.
			if( m_BattleWaitTime < TAG_CUT_TELOP_TIME ) {
				break;
			}
			m_BattleTelop.Stop( BattleTelop.eType.CUT_PLAYER );
			m_BattleTelop.Stop( BattleTelop.eType.CUT_ENEMY );
			m_TagCutPhase = 2;
			break;
		case 2:
		{
			// 控えが攻撃側に共通のカット技、攻撃側が受ける
			int cutter = getNextWrestlerIndex( m_TagCutChara );
			// All four are centered, facing from the cutter's side. The cut then plays on the
			// camera, on the cutter as ATTACK and on the in-ring attacker as DEFENSE.
			int attacker = ( m_AttackChara == BattleConst.eCharaType.PLAYER ) ? m_PlayerWrestlerIndex : m_EnemyWrestlerIndex;
			setAllWrestlerCenterPosition( m_TagCutChara );
			m_BattleCamera.SkillPlay( m_TagCutSkillID, m_TagCutChara );
			m_Wrestler[cutter].SkillPlay( m_TagCutSkillID, BattleConst.eAction.ATTACK );
			m_Wrestler[attacker].SkillPlay( m_TagCutSkillID, BattleConst.eAction.DEFENSE );
			m_BattleWaitTime = 0.0f;
			m_TagCutPhase = 3;
			break;
		}
		case 3:
		{
			int cutter = getNextWrestlerIndex( m_TagCutChara );
			m_BattleWaitTime += Time.deltaTime;
			// Waits while the cutter or the camera still plays the skill, for at most 6 seconds.
			if( ( m_Wrestler[cutter].IsSkill() || m_BattleCamera.IsSkill() ) && m_BattleWaitTime < 6.0f ) {
				break;
			}
			// 控えを戻す
			m_Wrestler[cutter].transform.localPosition = m_HideWrestlerPos;
			// The cutter is hidden again, and the in-ring pair is re-centered.
			setRingWrestlerCenterPosition();

			// カットされた側の攻撃は止まり、次の組み合いへ
			m_ThreeCountPhase = ePhaseThreeCount.FALL_ANIM_WAIT;
			// Pin and give-up sub-phases are reset so the interrupted finish starts fresh next
			// time, and the enemy's escape state is cleared.
			m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;
			m_GiveupPhase = ePhaseGiveup.GIVEUP_START;
			m_EnemyTagCutFlag = false;
			m_EnemyEscapePhase = 0;
			m_EnemyEscapeTime = 0.0f;
			m_TagCutPhase = 0;
			// タッグのチュートリアルは台本の最後(プレイヤーのカット)で終わり: リザルトを出さずに次の画面へ
			bool tutorialEnd = m_flg_Tutorial && m_TagCutChara == BattleConst.eCharaType.PLAYER;
			// Cleared only after tutorialEnd has read it.
			m_TagCutChara = BattleConst.eCharaType.NULL;

			refreshPowerDisplay();
			setSubWrestlerPosition();
			m_GrapLoopAnim = 0;
			// Priority: tutorial end first, then a pending death mode change, otherwise a new
			// grapple.
			if( tutorialEnd ) {
				m_Phase = ePhase.TUTORIAL_FADEOUT;
				m_NextPhase = ePhase.NEXT_LEVEL;
			}
			else if( m_ChangeEnemyDeathTurnFlag ) {
				m_Phase = ePhase.CHANGE_DEATH_MODE;
			}
			else {
				m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
				commonPlay( BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
				m_Phase = ePhase.GRAP_WAIT;
			}
			break;
		}
		}
	}

	/// <summary>
	/// 両チームの技威力の表示を今リングにいるレスラーで作り直す
	/// </summary>
	private void refreshPowerDisplay()
	{
		m_SkillIcon.IconResetPos( false );
		m_SkillPower.PowerReset();
		// Totals are recomputed from scratch as the sum of the three slot damages of each in-ring
		// wrestler.
		m_PlayerTotalDamage = 0;
		m_EnemyTotalDamage = 0;
		for( int i = 0; i < 3; i++ ) {
			int pd = (int)m_Wrestler[m_PlayerWrestlerIndex].GetDamage( i );
			int ed = (int)m_Wrestler[m_EnemyWrestlerIndex].GetDamage( i );
			m_SkillPower.SetPower( BattleConst.eCharaType.PLAYER, i, pd, MonoSingleton<SkillInfo>.instance.GetData( m_Wrestler[m_PlayerWrestlerIndex].GetSkillId( i ) ).AttackAttribute, false );
			m_SkillPower.SetPower( BattleConst.eCharaType.ENEMY, i, ed, MonoSingleton<SkillInfo>.instance.GetData( m_Wrestler[m_EnemyWrestlerIndex].GetSkillId( i ) ).AttackAttribute, false );
			m_PlayerTotalDamage += pd;
			m_EnemyTotalDamage += ed;
		}
		if( m_WrestlerNum >= 2 ) {
			// Bonuses are refreshed before the two-platoon damage is read, and that damage is
			// always read from the starters 0 and 2.
			SwapTagTeamEscapePowerUpCount();
			m_SkillPower.SetPowerTwoPlatoons( BattleConst.eCharaType.PLAYER, (int)m_Wrestler[0].GetDamage( (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS ) );
			m_SkillPower.SetPowerTwoPlatoons( BattleConst.eCharaType.ENEMY, (int)m_Wrestler[2].GetDamage( (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS ) );
		}
	}

	//=========================================================================
	// 位置
	//=========================================================================

	// リングの中央(向かい合う２人は同じ位置で、アニメーションが向きを付ける)
	private static readonly Vector3 RING_CENTER_POS = new Vector3( 0.0f, -1.2f, 1.68f );

	/// <summary>
	/// リングにいる２人を中央へ、控えは隠す
	/// </summary>
	private void setRingWrestlerCenterPosition()
	{
		// Both in-ring wrestlers share one point. In tag matches the reserves go to
		// m_HideWrestlerPos, not to the apron.
		m_Wrestler[m_PlayerWrestlerIndex].transform.localPosition = RING_CENTER_POS;
		m_Wrestler[m_EnemyWrestlerIndex].transform.localPosition = RING_CENTER_POS;
		if( m_WrestlerNum >= 2 ) {
			m_Wrestler[getNextWrestlerIndex( BattleConst.eCharaType.PLAYER )].transform.localPosition = m_HideWrestlerPos;
			m_Wrestler[getNextWrestlerIndex( BattleConst.eCharaType.ENEMY )].transform.localPosition = m_HideWrestlerPos;
		}
	}

	/// <summary>
	/// プレイヤー側の２人(タッチする２人)を中央へ. 向きは type の側から.
	/// </summary>
	private void setPlayerWrestlerCenterPosition( BattleConst.eCharaType type )
	{
		// Rotation is 0 when type is PLAYER and 180 otherwise. Indices 0 and 1 move regardless of
		// who is in the ring.
		Quaternion rot = Quaternion.Euler( 0.0f, type == BattleConst.eCharaType.PLAYER ? 0.0f : 180.0f, 0.0f );
		for( int i = 0; i < 2 && i < m_WrestlerNum; i++ ) {
			m_Wrestler[i].transform.localPosition = RING_CENTER_POS;
			m_Wrestler[i].transform.localRotation = rot;
		}
	}

	/// <summary>
	/// 敵側の２人を中央へ. 向きは type の側から.
	/// </summary>
	private void setEnemyWrestlerCenterPosition( BattleConst.eCharaType type )
	{
		Quaternion rot = Quaternion.Euler( 0.0f, type == BattleConst.eCharaType.PLAYER ? 0.0f : 180.0f, 0.0f );
		// Same rule as the player version, applied to indices 2 and 3.
		for( int i = 0; i < 2 && i < m_WrestlerNum; i++ ) {
			m_Wrestler[2 + i].transform.localPosition = RING_CENTER_POS;
			m_Wrestler[2 + i].transform.localRotation = rot;
		}
	}

	/// <summary>
	/// ４人とも中央へ(カット・２人掛け). 向きは type の側から.
	/// </summary>
	private void setAllWrestlerCenterPosition( BattleConst.eCharaType type )
	{
		Quaternion rot = Quaternion.Euler( 0.0f, type == BattleConst.eCharaType.PLAYER ? 0.0f : 180.0f, 0.0f );
		// Null slots are skipped, so singles are handled too.
		for( int i = 0; i < 4; i++ ) {
			if( m_Wrestler[i] == null ) { continue; }
			m_Wrestler[i].transform.localPosition = RING_CENTER_POS;
			m_Wrestler[i].transform.localRotation = rot;
		}
	}

	/// <summary>
	/// 控えの２人をエプロン(コーナー)に立たせる
	/// </summary>
	private void setSubWrestlerPosition()
	{
		if( m_WrestlerNum < 2 ) {
			return;
		}
		int playerSub = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
		int enemySub = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );
		// Reserves stand at the VS-screen sub positions, turned the same way as on the VS screen.
		m_Wrestler[playerSub].transform.localPosition = m_PlayerTagVSMenuSubPos;
		m_Wrestler[playerSub].transform.localRotation = Quaternion.Euler( 0.0f, 90.0f, 0.0f );
		m_Wrestler[enemySub].transform.localPosition = m_EnemyTagVSMenuSubPos;
		m_Wrestler[enemySub].transform.localRotation = Quaternion.Euler( 0.0f, -90.0f, 0.0f );
	}

	//=========================================================================
	// 脱出の入力
	//=========================================================================

	/// <summary>
	/// フォール脱出の連打: 0=脱出成功、-1=まだ.
	/// 連打回数が脱出回数で決まる段階(m_TapEscapeCntTbl)に届いたら成功.
	/// 失敗はカウントの終わりで呼び出し側が決める.
	/// </summary>
	private int reverseTap()
	{
		m_ReverseTapTime += Time.deltaTime;
		// Counts at most one tap per frame, from mouse button 0.
		if( Input.GetMouseButtonDown( 0 ) ) {
			m_TapCount += 1.0f;
		}
		// Example: a table of (5, 8, 12) with one earlier escape needs 8 taps. This method never
		// reports failure.
		return ( m_TapCount >= getEscapeNeed( m_TapEscapeCntTbl ) ) ? 0 : -1;
	}

	/// <summary>
	/// ギブアップ脱出のスワイプ: 0=脱出成功、1=失敗(時間切れ)、-1=まだ.
	/// スワイプした長さ(画面の高さを 10 とした量)の合計が段階を超えたら成功.
	/// </summary>
	private int reverseSwipe()
	{
		m_ReverseTapTime += Time.deltaTime;
		if( Input.GetMouseButtonDown( 0 ) ) {
			flg_swipe_start = true;
			swipe_tap_pos = Input.mousePosition;
		}
		else if( flg_swipe_start && Input.GetMouseButton( 0 ) ) {
			Vector3 pos = Input.mousePosition;
			// Drag distance is scaled by screen height times 10, so a drag across the full height
			// adds 10; a height of 0 falls back to 640.
			float h = Screen.height > 0 ? Screen.height : 640.0f;
			swipe_length += ( pos - swipe_tap_pos ).magnitude / h * 10.0f;
			// The anchor moves every frame, so the length adds up along the path rather than start
			// to end.
			swipe_tap_pos = pos;
		}
		else if( Input.GetMouseButtonUp( 0 ) ) {
			flg_swipe_start = false;
		}
		// Success is checked before the time limit, so reaching the need on the last frame still
		// counts.
		if( swipe_length >= getEscapeNeed( m_SwipeEscapeCntTbl ) ) {
			return 0;
		}
		// ギブアップ演出の時間(2.5秒)を過ぎたら失敗
		if( m_ReverseTapTime >= 2.5f ) {
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// 脱出に要る量: プレイヤーがこれまでに脱出した回数で段階が上がる(最後の段階は届かない上限).
	/// 試合前の効果で脱出できる回数(m_FallEscapeMax)に達したら上限の段階.
	/// </summary>
	private float getEscapeNeed( int[] table )
	{
		// The int table is copied into floats and handed to the float overload.
		float[] f = new float[table.Length];
		for( int i = 0; i < table.Length; i++ ) { f[i] = table[i]; }
		return getEscapeNeed( f );
	}

	private float getEscapeNeed( float[] table )
	{
		int escape = m_Wrestler[m_PlayerWrestlerIndex].GetEscapeCount();
		// Example: with table length 4 and m_FallEscapeMax 2, escape counts 0 and 1 use stages 0
		// and 1, and 2 or more jump to stage 3. The clamp covers counts past the table's end.
		int step = ( escape >= m_FallEscapeMax ) ? table.Length - 1 : escape;
		step = Mathf.Clamp( step, 0, table.Length - 1 );
		return table[step];
	}

	//=========================================================================
	// 決着
	//=========================================================================

	/// <summary>
	/// 勝敗演出: 勝者(最後の攻撃者)を出し、送信データに結果を入れて、リザルトかコンティニューへ.
	/// m_VictoryOrDefeatPhase 0:開始 1:テロップ 2:終わり.
	/// </summary>
	private void phaseVictoryOrDefeatWait()
	{
		// The winner is whoever was attacking when this phase was entered.
		bool playerWin = ( m_AttackChara == BattleConst.eCharaType.PLAYER );
		switch( m_VictoryOrDefeatPhase )
		{
		case 0:
			m_SkillIcon.SetVisible( false );
			m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, false );
			m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, false );
			m_SkillPower.SetVisibleTwoPlatoons( BattleConst.eCharaType.PLAYER, false );
			m_SkillPower.SetVisibleTwoPlatoons( BattleConst.eCharaType.ENEMY, false );
			m_BattleTelop.Play( playerWin ? BattleTelop.eType.WIN : BattleTelop.eType.LOSE, -1.0f );
			MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_001 );
			setRingWrestlerCenterPosition();
			m_Wrestler[m_PlayerWrestlerIndex].CommonPlay( playerWin ? BattleConst.eCommonAnim.WIN_LOOP : BattleConst.eCommonAnim.LOSE_LOOP, BattleConst.eAction.ATTACK );
			m_Wrestler[m_EnemyWrestlerIndex].CommonPlay( playerWin ? BattleConst.eCommonAnim.LOSE_LOOP : BattleConst.eCommonAnim.WIN_LOOP, BattleConst.eAction.ATTACK );
			m_BattleWaitTime = 0.0f;
			m_VictoryOrDefeatPhase = 1;
			break;
		case 1:
			m_BattleWaitTime += Time.deltaTime;
			// The telop holds for VICTORY_TELOP_TIME seconds; a tap ends it early only after 0.5
			// seconds.
			if( m_BattleWaitTime < VICTORY_TELOP_TIME && !( m_BattleWaitTime > 0.5f && m_TouchScreen.IsButton() ) ) {
				break;
			}
			m_BattleTelop.Stop( BattleTelop.eType.WIN );
			m_BattleTelop.Stop( BattleTelop.eType.LOSE );
			m_VictoryOrDefeatPhase = 2;
			break;
		// The sub-phase returns to 0 before leaving so the next match starts over. A loss that can
		// continue goes to SELECT_CONTINUE; anything else records the result.
		default:
			m_VictoryOrDefeatPhase = 0;
			m_BattleWaitTime = 0.0f;

			// 負けたら、できるならコンティニュー
			if( !playerWin && canContinue() ) {
				m_InitPhase = false;
				m_Phase = ePhase.SELECT_CONTINUE;
				break;
			}
			setBattleResultType( playerWin );
			m_Phase = ePhase.RESULT_SET_PARAM;
			break;
		}
	}

	/// <summary>
	/// 送信する結果: 負け / 勝ち / 技で決めた(技能) / 無傷(完全) / 逆転
	/// </summary>
	private void setBattleResultType( bool playerWin )
	{
		if( !playerWin ) {
			m_SendData.SetResult( BattleSendData.eResultType.LOSE );
			return;
		}
		WrestlerController wc = m_Wrestler[m_PlayerWrestlerIndex];
		// The first match wins: full stamina, then a pin-fall reversal, then a REVERSE slot or
		// reverse flag, otherwise a plain win. Example: 100% stamina after a reversal still gives
		// PERFECT_WIN.
		if( wc.GetStaminaRatio() >= 100.0f ) {
			m_SendData.SetResult( BattleSendData.eResultType.PERFECT_WIN );
		}
		else if( m_BonusPointData.GetPinFallReverseCount() > 0 ) {
			m_SendData.SetResult( BattleSendData.eResultType.COMEBACK_WIN );
		}
		else if( m_PlayerSkillSlot == (int)BattleConst.eSelectSkillIndex.REVERSE || m_ReverseFlag ) {
			m_SendData.SetResult( BattleSendData.eResultType.TECHNIC_WIN );
		}
		else {
			m_SendData.SetResult( BattleSendData.eResultType.WIN );
		}
		// These two flags are set independently of the result chosen above.
		m_SendData.SetTechnicWin( m_BonusPointData.GetPopularPlayerSkillWin() > 0 );
		m_SendData.SetComebackWin( m_BonusPointData.GetPinFallWinPoint() > 0 );
	}

	/// <summary>
	/// コンティニューできる試合か(ボス戦のオフライン、チュートリアル以外)
	/// </summary>
	private bool canContinue()
	{
		UserData user = MonoSingleton<UserData>.instance;
		// Only offline, non-tutorial BOSS fights can continue.
		if( m_flg_Tutorial || m_flg_OnlineBattle ) {
			return false;
		}
		return user.FightMode == BattleConst.eFightMode.BOSS;
	}

	/// <summary>
	/// コンティニュー選択: 価格はコンティニュー回数で上がる. する → 体力と技を戻して組み合いから、しない → リザルト
	/// </summary>
	private void phaseSelectContinue()
	{
		if( !m_InitPhase ) {
			// The price is asked for count + 1, the continue about to happen. If StartContinue
			// refuses, the match ends as a loss.
			int price = m_BattleSelectContinue.GetContinuePrice( m_ContinueCount + 1 );
			if( !m_BattleSelectContinue.StartContinue( m_ContinueCount, price ) ) {
				// 出せない(お金が足りない): そのまま負け
				setBattleResultType( false );
				m_Phase = ePhase.RESULT_SET_PARAM;
				return;
			}
			m_InitPhase = true;
			return;
		}
		if( !m_BattleSelectContinue.IsFinish() ) {
			return;
		}
		m_InitPhase = false;
		// Declining also records a loss.
		if( !m_BattleSelectContinue.IsContinue() ) {
			setBattleResultType( false );
			m_Phase = ePhase.RESULT_SET_PARAM;
			return;
		}

		// コンティニュー: プレイヤー側を試合開始時に戻す
		m_ContinueCount++;
		// The count feeds the next price and the mission data.
		m_IsContinue = true;
		MonoSingleton<MissionInfo>.instance.ContinueCount = m_ContinueCount;
		WrestlerController wc = m_Wrestler[0];
		// Wrestler 0, and 1 in tag matches, return to match-start stamina, and the main icon row
		// returns to its starting counts. Enemy state is left as it was.
		wc.SetStamina( m_PlayerFirstStamina );
		wc.SetRealStamina( m_PlayerFirstStamina );
		for( int i = 0; i < 3; i++ ) {
			m_SkillIcon.SetSkillCount( BattleConst.eCharaType.PLAYER, i, m_PlayerFirstBaseSkillCount[i] );
		}
		if( m_WrestlerNum >= 2 ) {
			m_Wrestler[1].SetStamina( m_PlayerTagFirstStamina );
			m_Wrestler[1].SetRealStamina( m_PlayerTagFirstStamina );
			m_BattleHpBar.SetTagHpBar( BattleConst.eCharaType.PLAYER, 1.0f );
		}
		m_BattleHpBar.SetHpBar( BattleConst.eCharaType.PLAYER, 1.0f );
		m_Battle_SkillRevival.StartAnimation();

		// 攻撃はプレイヤーから、組み合いへ
		m_AttackChara = BattleConst.eCharaType.PLAYER;
		// The player attacks first again. Pin and give-up sub-phases are reset, and the turn
		// restarts from the grapple.
		m_ThreeCountPhase = ePhaseThreeCount.FALL_ANIM_WAIT;
		m_ThreeCountAnimPhase = ePhaseThreeCountAnim.STANDBY;
		m_GiveupPhase = ePhaseGiveup.GIVEUP_START;
		setRingWrestlerCenterPosition();
		refreshPowerDisplay();
		m_BattleCamera.CommonPlay( BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
		commonPlay( BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER );
		m_GrapLoopAnim = 0;
		m_Phase = ePhase.GRAP_WAIT;
	}

	//=========================================================================
	// 演出
	//=========================================================================

	/// <summary>
	/// 技が当たったときのHPゲージの変化を始める(技アニメ中、毎フレーム呼ばれる. setDamage が入れた割合を一度だけ反映)
	/// </summary>
	private void startDamageGauge()
	{
		int defender;
		BattleConst.eCharaType defenderType;
		if( m_AttackChara == BattleConst.eCharaType.PLAYER ) {
			defender = m_EnemyWrestlerIndex;
			defenderType = BattleConst.eCharaType.ENEMY;
		}
		else {
			defender = m_PlayerWrestlerIndex;
			defenderType = BattleConst.eCharaType.PLAYER;
		}
		// ２人掛けの誤爆・返しは控えにダメージ
		int hit = defender;
		// When the in-ring defender has no pending ratio, a pending ratio on its reserve is used
		// instead.
		if( m_WrestlerDamageRatio[defender] <= 0.0f && m_WrestlerNum >= 2 ) {
			int sub = getNextWrestlerIndex( defenderType );
			if( m_WrestlerDamageRatio[sub] > 0.0f ) {
				hit = sub;
			}
		}
		float ratio = m_WrestlerDamageRatio[hit];
		if( ratio <= 0.0f ) {
			return;
		}
		// 一度だけ反映する(ゲージは BattleHpBar が減らしていく)
		m_WrestlerDamageRatio[hit] = 0.0f;
		// Zeroing the ratio makes later frames do nothing until a new one is set.
		if( hit == defender ) {
			m_BattleHpBar.SetDamageRatio( defenderType, ratio );
		}
		else {
			m_BattleHpBar.SetTagDamageRatio( defenderType, ratio );
		}
		// Enemy part damage and the empty-HP state are refreshed each time a hit is applied to the
		// enemy; the argument order is neck, arm, waist, leg.
		if( defenderType == BattleConst.eCharaType.ENEMY ) {
			m_BattleHpBar.SetEnemyPartsDamage( m_EnemyPartsNeckDamage, m_EnemyPartsArmDamage, m_EnemyPartsWaistDamage, m_EnemyPartsLegDamage );
			if( m_EnemyHpEmpty ) {
				m_BattleHpBar.SetEnemyHpEmpty( true );
			}
		}
	}

	/// <summary>
	/// 試合で読み込んだプレイヤーのアニメーションを外す(試合終了時)
	/// </summary>
	private void removePlayerAnimation()
	{
		// Mirrors registration for each player member: own skills as ATTACK and DEFENSE, their
		// reverse skills, and each enemy skill received. IDs of zero or less are skipped.
		for( int p = 0; p < m_WrestlerNum; p++ ) {
			WrestlerController wc = m_Wrestler[p];
			if( wc == null ) { continue; }
			for( int a = 0; a < 3; a++ ) {
				int skillId = m_WrestlerSkillIDTable[p, a];
				if( skillId <= 0 ) { continue; }
				wc.RemoveSkillAnimation( skillId, BattleConst.eAction.ATTACK );
				wc.RemoveSkillAnimation( skillId, BattleConst.eAction.DEFENSE );
				SkillInfoData d = MonoSingleton<SkillInfo>.instance.GetData( skillId );
				if( d.RevSkillId > 0 ) {
					wc.RemoveSkillAnimation( d.RevSkillId, BattleConst.eAction.DEFENSE );
					wc.RemoveSkillAnimation( d.RevSkillId, BattleConst.eAction.ATTACK );
				}
				for( int e = 0; e < m_WrestlerNum; e++ ) {
					int enemySkill = m_WrestlerSkillIDTable[2 + e, a];
					if( enemySkill > 0 ) {
						wc.RemoveSkillAnimation( enemySkill, BattleConst.eAction.DEFENSE );
					}
				}
			}
			// Tag matches also drop the two-platoon and common cut clips.
			if( m_WrestlerNum >= 2 ) {
				int drop = MonoSingleton<UserData>.instance.TagTwoPlatoonsSkill;
				if( drop > 0 ) {
					wc.RemoveSkillAnimation( drop, BattleConst.eAction.ATTACK );
					wc.RemoveSkillAnimation( drop, BattleConst.eAction.SUPORT );
				}
				wc.RemoveSkillAnimation( BattleConst.COMMON_CUT_SKILL_ID, BattleConst.eAction.ATTACK );
				wc.RemoveSkillAnimation( BattleConst.COMMON_CUT_SKILL_ID, BattleConst.eAction.DEFENSE );
			}
		}
		// The performance is removed from wrestler 0.
		if( m_Wrestler[0] != null ) {
			m_Wrestler[0].RemovePerformance( m_Wrestler[0].GetPerformance() );
		}
	}

	//=========================================================================
	// オンラインの切断
	//=========================================================================

	/// <summary>
	/// オンライン対戦の切断監視(毎フレーム): 相手が落ちた(timeout)ら通常戦に戻して切断フェーズへ
	/// </summary>
	private void UpdateDisconnectOnline()
	{
		// Skipped for matches not started online, CPU-substitute matches and matches already
		// disconnected, or once FightMode is no longer ONLINE.
		if( !m_ValidOnlineBattleFlag || m_flg_Network_ComBattle || m_flg_Network_Disconnect ) {
			return;
		}
		if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE ) {
			return;
		}
		// 決着後とリザルトは対象外(結果の送信は BattleResult が扱う)
		if( m_Phase >= ePhase.VIC_OR_DEF ) {
			return;
		}
		// A timeout is checked at most once every DISCONNECT_CHECK_INTERVAL seconds, and only
		// before VIC_OR_DEF in the ePhase order.
		m_DisconnectCheckTime += Time.deltaTime;
		if( m_DisconnectCheckTime < DISCONNECT_CHECK_INTERVAL ) {
			return;
		}
		m_DisconnectCheckTime = 0.0f;
		if( MonoSingleton<NetworkUtility>.instance.GetTimeout() ) {
			Debug.Log( "Battle : 相手との通信が切れました : " + MonoSingleton<NetworkUtility>.instance.GetTimeoutIssue() );
			disconnectOnline();
		}
	}

	/// <summary>
	/// 切断: 通常戦に戻してソケットを閉じ、切断フェーズへ
	/// </summary>
	private void disconnectOnline()
	{
		// FightMode becomes REGULAR, so every ONLINE check in these phases takes the offline path
		// from then on. m_flg_Network_Disconnect stops repeated handling, and NEXT_LEVEL is queued
		// for after the disconnect phase.
		MonoSingleton<UserData>.instance.FightMode = BattleConst.eFightMode.REGULAR;
		MonoSingleton<NetworkUtility>.instance.WebSocketClose();
		m_flg_Network_Disconnect = true;
		m_phase_network_error = 0;
		m_NextPhase = ePhase.NEXT_LEVEL;
		m_Phase = ePhase.NETWORK_DISCONNECT;
	}
}
