/*
 * Registers the player side's skill animations with the wrestlers and the battle camera, then
 * picks the next phase. For each of the three skill IDs in row 0 of m_WrestlerSkillIDTable, it
 * registers the skill as an attack and its reverse skill as a defense, and adds a rope animation
 * for the attack. When NetworkMatch_Mode is 1, it does the same for row 1. It also registers the
 * tag drop skill from UserData, with its reverse and miss skills, on wrestlers 0 and 1. The phase
 * then moves to SET_ENEMY_WRESTLER, or to VS_MENU_START for online fights.
 */
using UnityEngine;

/// <summary>
/// コマンド戦闘システム
/// </summary>
public partial class Battle : MonoBehaviour
{
    /// <summary>
    /// 技アニメーション設定フェーズ
    /// </summary>
    private void phaseSetOffenceAnimPlayer()
	{
		//-------------------------------
		// 攻撃側アニメ登録.
		for( int a = 0; a < 3; ++a )
		{
			// The table row matches the m_Wrestler index: row 0 holds wrestler 0's three skill
			// IDs.
			int ati_skill_id = m_WrestlerSkillIDTable[ 0, a ];

			SkillInfoData d = MonoSingleton<SkillInfo>.instance.GetData( ati_skill_id );
			
			m_Wrestler[ 0 ].AddSkillAnimation( ati_skill_id, BattleConst.eAction.ATTACK );	
			m_BattleCamera.AddSkillAnimation( ati_skill_id );
			// The reverse skill goes on the same wrestler as a defense, so each skill has both its
			// attacking and its countered animation loaded.
			m_Wrestler[ 0 ].AddSkillAnimation( d.RevSkillId, BattleConst.eAction.DEFENSE );	
			m_BattleCamera.AddSkillAnimation( d.RevSkillId );
			
			addRopeAnimationSkill( ati_skill_id, BattleConst.eAction.ATTACK );
		}
		
		//-------------------
		// タッグマッチ.
		if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 )
		{
			//-------------------------------
			// 攻撃側アニメ登録.
			for( int a = 0; a < 3; ++a )
			{
				// Row 1 feeds wrestler 1 in the same way that row 0 fed wrestler 0.
				int ati_skill_id = m_WrestlerSkillIDTable[ 1, a ];

				SkillInfoData d = MonoSingleton<SkillInfo>.instance.GetData( ati_skill_id );
				
				m_Wrestler[ 1 ].AddSkillAnimation( ati_skill_id, BattleConst.eAction.ATTACK );	
				m_BattleCamera.AddSkillAnimation( ati_skill_id );
				m_Wrestler[ 1 ].AddSkillAnimation( d.RevSkillId, BattleConst.eAction.DEFENSE );	
				m_BattleCamera.AddSkillAnimation( d.RevSkillId );
				
				addRopeAnimationSkill( ati_skill_id, BattleConst.eAction.ATTACK );
			}
			
			//---------------
			// タッグドロップ.
			int dropskill_id = MonoSingleton<UserData>.instance.TagTwoPlatoonsSkill;

			SkillInfoData skillinfodatadrop = MonoSingleton<SkillInfo>.instance.GetData( dropskill_id );		

			// If the drop skill has no data, revid and misid fall back to 0 and their data to
			// null. The > 0 checks mean GetData is only looked up again for a positive ID.
			int revid  = skillinfodatadrop != null ? skillinfodatadrop.RevSkillId : 0;
			SkillInfoData skillinfodatarev = skillinfodatadrop != null && revid > 0 ? MonoSingleton<SkillInfo>.instance.GetData( revid ) : null;
			
			int misid  = skillinfodatadrop != null ? skillinfodatadrop.MisSkillId : 0;
			SkillInfoData skillinfodatamis = skillinfodatadrop != null && misid > 0 ? MonoSingleton<SkillInfo>.instance.GetData( misid  ) : null;
			
			// 攻撃側アニメ登録.
			m_Wrestler[ 0 ].AddSkillAnimation( dropskill_id, BattleConst.eAction.ATTACK );		
			// Wrestlers 0 and 1 each get the drop skill as both attack and support.
			m_Wrestler[ 0 ].AddSkillAnimation( dropskill_id, BattleConst.eAction.SUPORT );		

			// 防御側側アニメ登録.
			m_Wrestler[ 0 ].AddSkillAnimation( revid, BattleConst.eAction.DEFENSE );	
			m_Wrestler[ 0 ].AddSkillAnimation( revid, BattleConst.eAction.SUPORT );		

			// 防御側側アニメ登録.
			if( misid > 0 )
			{
				// The miss skill is registered as attack and defense only when one exists (misid >
				// 0).
				m_Wrestler[ 0 ].AddSkillAnimation( misid, BattleConst.eAction.ATTACK );	
				m_Wrestler[ 0 ].AddSkillAnimation( misid, BattleConst.eAction.DEFENSE );	
			}
			
			// 攻撃側アニメ登録.
			m_Wrestler[ 1 ].AddSkillAnimation( dropskill_id, BattleConst.eAction.ATTACK );		
			m_Wrestler[ 1 ].AddSkillAnimation( dropskill_id, BattleConst.eAction.SUPORT );		

			// 防御側側アニメ登録.
			m_Wrestler[ 1 ].AddSkillAnimation( revid, BattleConst.eAction.DEFENSE );	
			m_Wrestler[ 1 ].AddSkillAnimation( revid, BattleConst.eAction.SUPORT );		

			// 防御側側アニメ登録.
			if( misid > 0 )
			{
				m_Wrestler[ 1 ].AddSkillAnimation( misid, BattleConst.eAction.ATTACK );	
				m_Wrestler[ 1 ].AddSkillAnimation( misid, BattleConst.eAction.DEFENSE );	
			}
			
			// カメラ登録.
			m_BattleCamera.AddSkillAnimation( dropskill_id );
			m_BattleCamera.AddSkillAnimation( revid       );
			if( misid > 0 )
			{
				m_BattleCamera.AddSkillAnimation( misid );
			}
			
			addRopeAnimationSkill( dropskill_id, BattleConst.eAction.ATTACK );

			// Rope animations for the reverse and miss skills are added only when their data was
			// found. The registrations above use the IDs directly.
			if( skillinfodatarev != null )
			{
				addRopeAnimationSkill( revid, BattleConst.eAction.DEFENSE );
			}
			
			if( skillinfodatamis != null )
			{
				addRopeAnimationSkill( misid, BattleConst.eAction.ATTACK );
			}
		}
        //-------------------
        // ネットワーク.
        if ( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE )
        {
            // Offline fights go on to set up the enemy wrestler, and online fights go to the
            // versus menu instead.
            m_Phase = ePhase.SET_ENEMY_WRESTLER;
        }
        else
        {
            m_Phase = ePhase.VS_MENU_START;
        }
	}
	
}
