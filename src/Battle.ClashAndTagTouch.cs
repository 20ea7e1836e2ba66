/*
 * Runs the per-frame steps of a battle turn that come after both sides have chosen a skill. The
 * steps are a thunder effect for each side, a clash check that picks the winner, an optional
 * power-display phase, and the tag-touch and touch-cut swaps. Each method is one value of m_Phase
 * and moves the battle on by assigning the next one. m_PhaseThunder and m_BattleWaitTime are
 * shared timers, so each phase must reset them before handing off. The chosen slots
 * (m_PlayerSkillSlot, m_EnemySkillSlot) and the wrestler indices drive every branch.
 */
#define RELEASE

using UnityEngine;

/**
* バトルシーンの制御を行うクラス 
*/
public partial class Battle : MonoBehaviour {
    /// <summary>
    /// Plays the player's thunder sprite through four sub-steps held in m_PhaseThunder: place and
    /// start the sprite, wait and play the sound, wait and flash, then clear the flash and hand off
    /// to ENEMY_THUNDER.
    /// </summary>
    private void phasePlayerThunder() {
	m_BattleWaitTime += Time.deltaTime;
	switch(m_PhaseThunder) {
	    case 0:
		// Moves the sprite to the player's chosen slot; any slot not listed here keeps whatever
		// position m_Sprite[1] already had.
		switch(m_PlayerSkillSlot) {
		    case 0:
			m_Sprite[1].SetPosition(new Vector2(80f,320f));break;
		    case 1:
			m_Sprite[1].SetPosition(new Vector2(236f,320f));break;
		    case 2:
			m_Sprite[1].SetPosition(new Vector2(391f,320f));break;
		    case 10:
			m_Sprite[1].SetPosition(new Vector2(80f,320f));break;
		    case 12:
			m_Sprite[1].SetPosition(new Vector2(851f,320f));break;
		    case 11:
			m_Sprite[1].SetPosition(new Vector2(236f,320f));break;
		}
		m_Sprite[1].UvAnimEnable(true);
		m_Sprite[1].SetVisible(true);
		// Restarting the timer here makes the roughly one-third-second wait in step 1 count from
		// when the sprite appears, not from when the phase began.
		m_BattleWaitTime = 0f;
		m_PhaseThunder = 1;
		break;
	    case 1:
		if(m_BattleWaitTime > 0.33333334f) {
		    MonoSingleton<GameSeMan>.instance.BattleSkillPlay(GameSeMan.eBattleSkillNum.SE_BS_020);
		    m_BattleWaitTime = 0f;
		    m_PhaseThunder = 2;
		}
		break;
	    case 2:
		if(m_BattleWaitTime > 0.23333333f) {
		    // A full white screen hides the moment the icon and power displays jump to their
		    // battle positions; step 3 removes it on the next frame.
		    MonoSingleton<FadeScreen>.instance.SetColor(1f,1f,1f);
		    MonoSingleton<FadeScreen>.instance.SetForceAlpha(1f);
		    m_SkillIcon.SetCharacterVisible(BattleConst.eCharaType.PLAYER);
		    m_SkillPower.SetUnSelectVisible(BattleConst.eCharaType.PLAYER,m_PlayerSkillSlot,false);
		    // Slot 11 keeps the two-platoon power display visible; every other slot hides it.
		    if(m_PlayerSkillSlot != 11) {
			m_SkillPower.SetVisibleTwoPlatoons(BattleConst.eCharaType.PLAYER,false);
		    }
		    m_SkillIcon.SetIconBattlePos(BattleConst.eCharaType.PLAYER, m_PlayerSkillSlot);
		    m_SkillPower.SetPowerBattlePos(BattleConst.eCharaType.PLAYER, m_PlayerSkillSlot);
		    m_PhaseThunder = 3;
		}
		break;
	    case 3:
		MonoSingleton<FadeScreen>.instance.SetForceAlpha(0f);
		// m_PhaseThunder goes back to 0 so the enemy phase can reuse the same counter from its
		// first sub-step.
		m_PhaseThunder = 0;
		m_Phase = ePhase.ENEMY_THUNDER;
		break;
	}
    }

    /// <summary>
    /// Runs the same four thunder sub-steps for the enemy side, then settles the clash: it computes
    /// both damages, marks the winner on the icon and power displays, and chooses the next phase.
    /// </summary>
    private void phaseEnemyThunder() {
	m_BattleWaitTime += Time.deltaTime;
	switch(m_PhaseThunder) {
	    case 0:
		// Slots 10, 11 and 12 all share one enemy sprite position; slots 0 to 2 each have their
		// own.
		switch(m_EnemySkillSlot) {
		    case 0:
			m_Sprite[1].SetPosition(new Vector2(680f,320f));break;
		    case 1:
			m_Sprite[1].SetPosition(new Vector2(787f,320f));break;
		    case 2:
			m_Sprite[1].SetPosition(new Vector2(895f,320f));break;
		    case 10:
			m_Sprite[1].SetPosition(new Vector2(571f,320f));break;
		    case 12:
			m_Sprite[1].SetPosition(new Vector2(571f,320f));break;
		    case 11:
			m_Sprite[1].SetPosition(new Vector2(571f,320f));break;
		}
		m_Sprite[1].UvAnimEnable(true);
		m_Sprite[1].SetVisible(true);
		m_BattleWaitTime = 0f;
		// Increments reach the same 0, 1, 2, 3 sequence that the player version sets with
		// literals.
		m_PhaseThunder++;
		break;
	    case 1:
		if(m_BattleWaitTime > 0.33333334f) {
		    MonoSingleton<GameSeMan>.instance.BattleSkillPlay(GameSeMan.eBattleSkillNum.SE_BS_020);
		    m_BattleWaitTime = 0f;
		    m_PhaseThunder++;
		}
		break;
	    case 2:
		if(m_BattleWaitTime > 0.23333333f) {
		    MonoSingleton<FadeScreen>.instance.SetColor(1f,1f,1f);
		    MonoSingleton<FadeScreen>.instance.SetForceAlpha(1f);
		    m_SkillIcon.SetCharacterVisible(BattleConst.eCharaType.ENEMY);
		    m_SkillPower.SetUnSelectVisible(BattleConst.eCharaType.ENEMY,m_EnemySkillSlot,false);
		    if(m_EnemySkillSlot != 11) {
			m_SkillPower.SetVisibleTwoPlatoons(BattleConst.eCharaType.ENEMY,false);
		    }
		    m_SkillPower.SetPowerBattlePos(BattleConst.eCharaType.ENEMY, m_EnemySkillSlot);
		    m_SkillIcon.SetIconBattlePos(BattleConst.eCharaType.ENEMY, m_EnemySkillSlot);
		    m_PhaseThunder++;
		}
		break;
	    case 3:
		MonoSingleton<FadeScreen>.instance.SetForceAlpha(0f);
		//--------------------------- ダメージ演出 ---------------------------//
		float playerAttackDamage = 0.0f;
		float enemyAttackDamage = 0.0f;
		// プレイヤー命かる場合
		if(m_PlayerSkillSlot == 4) {
		    playerAttackDamage = MonoSingleton<SkillInfo>.instance.GetData(m_PlayerAttackSkill).Damage;
		} else if(m_PlayerSkillSlot == 10){
		    playerAttackDamage = 0;
		} else {
		    playerAttackDamage = m_Wrestler[m_PlayerWrestlerIndex].GetAttackDamage(m_PlayerSkillSlot, m_Wrestler[m_EnemyWrestlerIndex].GetAttackAttribute(m_EnemySkillSlot));
		}
		
		
		
		
		
		// The special-skill gain multiplies only the player's damage; the enemy's boost is handled
		// separately below.
		if(m_SkillIcon.Get_Select_SpecialSkill()) {
		    playerAttackDamage *= m_SkillIcon.Get_SpecialSkill_Gain();
		}
		// エネミー命かる場合
		if(m_EnemySkillSlot == 4) {
		    enemyAttackDamage = MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).Damage;
		} else if(m_EnemySkillSlot == 10) {
		    enemyAttackDamage = 0;
		} else {
		    enemyAttackDamage = m_Wrestler[m_EnemyWrestlerIndex].GetAttackDamage(m_EnemySkillSlot, m_Wrestler[m_PlayerWrestlerIndex].GetAttackAttribute(m_PlayerSkillSlot));
		}
		
		
		
		// An online match against a human applies the network gain. Otherwise, regulation mode 3
		// gives a 1.5× boost, but only on a special-skill turn when the enemy picked its special
		// slot. For example, 20 becomes 30.
		if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && m_flg_Network_ComBattle == false)
		{
		    enemyAttackDamage *= MonoSingleton<NetworkUtility>.instance.GetSpecialGain();
		}else if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 3 && m_SkillIcon.GetSpecialSkillTurn()
			  && m_EnemySkillSlot == this.m_EnemySpecialSkillSlot)
		{
		    enemyAttackDamage *= 1.5f;
		}
		
		// With the rock-paper-scissors rule on, attributes alone decide the winner and damage is
		// ignored.
		if(m_BattleJankenFlag)
		{
		    BattleConst.eAttackAttribute playerAttribute = m_Wrestler[m_PlayerWrestlerIndex].GetAttackAttribute(m_PlayerSkillSlot);
		    BattleConst.eAttackAttribute enemyAttribute = m_Wrestler[m_EnemyWrestlerIndex].GetAttackAttribute(m_EnemySkillSlot);
		    // Rows are the player's attribute and columns the enemy's: 1 means the player wins, -1
		    // the enemy, 0 a draw. For example, judge[0,1] is -1, so the enemy wins. Row and
		    // column 3 are all zero, so that attribute always draws.
		    int[,] judge = {
			{ 0,-1, 1,0},
			{ 1, 0,-1,0},
			{-1, 1, 0,0},
			{ 0, 0, 0,0}
		    };
		    // Both attributes must cast to 0 to 3, or the array index throws.
		    int ret = judge[(int)playerAttribute,(int)enemyAttribute];
		    Debug.Log("じゃんけんチェック: 自分技["+m_PlayerSkillSlot+"] 属性["+playerAttribute+"] 敵技["+m_EnemySkillSlot+"] 属性["+enemyAttribute+"] 勝敗["+ret+"]");
		    if(ret > 0) {
		    	m_SkillIcon.SetWinChara(BattleConst.eCharaType.PLAYER);
			m_SkillPower.SetWinChara(BattleConst.eCharaType.PLAYER);
		    } else if(ret < 0) {
			m_SkillIcon.SetWinChara(BattleConst.eCharaType.ENEMY);
			m_SkillPower.SetWinChara(BattleConst.eCharaType.ENEMY);
		    } else {
			// A draw, or the online case below, hands the decision to checkAttackDecision, which
			// is evaluated once for each display.
			m_SkillIcon.SetWinChara(checkAttackDecision());
			m_SkillPower.SetWinChara(checkAttackDecision());
		    }
		} else if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && m_flg_Network_ComBattle == false) {
		    m_SkillIcon.SetWinChara(checkAttackDecision());
		    m_SkillPower.SetWinChara(checkAttackDecision());
		} else {
		    // Damages are truncated before comparing, and a tie goes to the player. For example,
		    // 12.9 and 12.1 both become 12, so the player wins.
		    int playerAtkDamage = (int)playerAttackDamage;
		    int enemyAtkDamage = (int)enemyAttackDamage;
		    if(playerAtkDamage >= enemyAtkDamage ) {
		    	m_SkillIcon.SetWinChara(BattleConst.eCharaType.PLAYER);
			m_SkillPower.SetWinChara(BattleConst.eCharaType.PLAYER);
		    } else {
			m_SkillIcon.SetWinChara(BattleConst.eCharaType.ENEMY);
			m_SkillPower.SetWinChara(BattleConst.eCharaType.ENEMY);
		    }
		}
		// Reset before leaving so the next turn's thunder starts at sub-step 0.
		m_PhaseThunder = 0;
		
		// A side whose damage is at least one more than its slot's base damage gets the FIRE
		// display. For example, base 30 with damage 31 qualifies. The player is checked first, so
		// it wins when both qualify.
		if(playerAttackDamage >= (m_Wrestler[m_PlayerWrestlerIndex].GetDamage(m_PlayerSkillSlot) + 1.0f)) {
		    m_Phase = ePhase.PLAYER_FIRE;
		} else if(enemyAttackDamage >= (m_Wrestler[m_EnemyWrestlerIndex].GetDamage(m_EnemySkillSlot) + 1.0f)) {
		    m_Phase = ePhase.ENEMY_FIRE;
		} else if(m_SkillIcon.Get_Select_SpecialSkill()) {
		    m_Phase = ePhase.PLAYER_FIRE;
		} else {
		    // In network match mode 1, a slot-10 pick on either side starts a touch instead of the
		    // icon battle, and the player's pick takes priority.
		    bool flipFlg = false;
		    if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 ){
			if( m_PlayerSkillSlot == 10 ) {
			    SetPlayerTouch();
			    flipFlg = true;
			} else if ( m_EnemySkillSlot == 10 ){
			    SetEnemyTouch();
			    flipFlg = true;
			}
		    }
		    
		    // Only when no touch was started does the icon-and-power clash animation begin.
		    if( !flipFlg ){
			m_SkillIcon.BattleAnimStart();
			m_SkillPower.BattleAnimStart();
			m_Phase = ePhase.ICON_BATTLE;
		    }
		}
		break;
	}
    }

    /// <summary>
    /// Shows the fire effect on the player's side and sets both animated power values, then waits
    /// in PLAYER_FIRE_WAIT. It runs once, because it changes m_Phase immediately.
    /// </summary>
    private void phasePlayerFire() {
	m_Sprite[2].SetPosition(new Vector2(273f,194f));
	m_Sprite[2].UvAnimEnable(true);
	m_Sprite[2].SetVisible(true);
	MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_009);
	// パワー設定
	float playerAttackDamage = m_Wrestler[m_PlayerWrestlerIndex].GetAttackDamage(m_PlayerSkillSlot, m_Wrestler[m_EnemyWrestlerIndex].GetAttackAttribute(m_EnemySkillSlot));
	if(m_SkillIcon.Get_Select_SpecialSkill()) {
	    playerAttackDamage *= m_SkillIcon.Get_SpecialSkill_Gain();
	}
	// Values are truncated to int for the display.
	m_SkillPower.SetAnimPower(BattleConst.eCharaType.PLAYER, m_PlayerSkillSlot, (int)playerAttackDamage);
	float enemyAttackDamage = m_Wrestler[m_EnemyWrestlerIndex].GetAttackDamage(m_EnemySkillSlot, m_Wrestler[m_PlayerWrestlerIndex].GetAttackAttribute(m_PlayerSkillSlot));
	// This is the same enemy boost rule as in the clash check, so the displayed power matches the
	// value that was compared.
	if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && m_flg_Network_ComBattle == false)
	{
	    enemyAttackDamage *= MonoSingleton<NetworkUtility>.instance.GetSpecialGain();
	}else if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 3 && m_SkillIcon.GetSpecialSkillTurn()
		  && m_EnemySkillSlot == this.m_EnemySpecialSkillSlot)
		{
		    enemyAttackDamage *= 1.5f;
		}
	m_SkillPower.SetAnimPower(BattleConst.eCharaType.ENEMY, m_EnemySkillSlot, (int)enemyAttackDamage);
	// Restarted so the wait phase measures its own one-second minimum.
	m_BattleWaitTime = 0f;
	m_Phase = ePhase.PLAYER_FIRE_WAIT;
    }

    /// <summary>
    /// Waits until the power animation has finished and at least one second has passed. It then
    /// either starts a slot-10 touch or the icon battle, using the same rule as the end of the
    /// clash check.
    /// </summary>
    private void phasePlayerFireWait() {
	m_BattleWaitTime += Time.deltaTime;
	if(m_SkillPower.IsPowerAnimation() == false && m_BattleWaitTime > 1f) {
	    bool flipFlg = false;
	    if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 ){
		if( m_PlayerSkillSlot == 10 ) {
		    SetPlayerTouch();
		    flipFlg = true;
		} else if ( m_EnemySkillSlot == 10 ){
		    SetEnemyTouch();
		    flipFlg = true;
		}
	    }
	    
	    if( !flipFlg ){
		this.m_SkillIcon.BattleAnimStart();
		this.m_SkillPower.BattleAnimStart();
		m_Phase = ePhase.ICON_BATTLE;
	    }
	}
    }

    /// <summary>
    /// Mirrors phasePlayerFire for the enemy's side. The effect is placed on the right, and the
    /// enemy's power is set before the player's.
    /// </summary>
    private void phaseEnemyFire() {
	m_Sprite[2].SetPosition(new Vector2(723f,194f));
	m_Sprite[2].UvAnimEnable(true);
	m_Sprite[2].SetVisible(true);
	MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_009);
	// パワー設定 敵から先になっているので表示も変更
	float enemyAttackDamage = m_Wrestler[m_EnemyWrestlerIndex].GetAttackDamage(m_EnemySkillSlot, m_Wrestler[m_PlayerWrestlerIndex].GetAttackAttribute(m_PlayerSkillSlot));
	if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && m_flg_Network_ComBattle == false)
	{
	    enemyAttackDamage *= MonoSingleton<NetworkUtility>.instance.GetSpecialGain();
	}else if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 3 && m_SkillIcon.GetSpecialSkillTurn()
		  && m_EnemySkillSlot == this.m_EnemySpecialSkillSlot)
		{
		    enemyAttackDamage *= 1.5f;
		}
	m_SkillPower.SetAnimPower(BattleConst.eCharaType.ENEMY, m_EnemySkillSlot, (int)enemyAttackDamage);
	float playerAttackDamage = m_Wrestler[m_PlayerWrestlerIndex].GetAttackDamage(m_PlayerSkillSlot, m_Wrestler[m_EnemyWrestlerIndex].GetAttackAttribute(m_EnemySkillSlot));
	if(m_SkillIcon.Get_Select_SpecialSkill()) {
	    playerAttackDamage *= m_SkillIcon.Get_SpecialSkill_Gain();
	}
	m_SkillPower.SetAnimPower(BattleConst.eCharaType.PLAYER, m_PlayerSkillSlot, (int)playerAttackDamage);
	m_BattleWaitTime = 0f;
	m_Phase = ePhase.ENEMY_FIRE_WAIT;
    }

    /// <summary>
    /// Waits for the enemy fire display in the same way as phasePlayerFireWait and makes the same
    /// touch-or-icon-battle choice.
    /// </summary>
    private void phaseEnemyFireWait() {
	m_BattleWaitTime += Time.deltaTime;
	if(m_SkillPower.IsPowerAnimation() == false && m_BattleWaitTime > 1f) {
	    bool flipFlg = false;
	    if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 ){
		if( m_PlayerSkillSlot == 10 ) {
		    SetPlayerTouch();
		    flipFlg = true;
		} else if ( m_EnemySkillSlot == 10 ){
		    SetEnemyTouch();
		    flipFlg = true;
		}
	    }
	    
	    if( !flipFlg ){
		this.m_SkillIcon.BattleAnimStart();
		this.m_SkillPower.BattleAnimStart();
		m_Phase = ePhase.ICON_BATTLE;
	    }
	}
    }

    /**
    * タッグタッチ会話へ
    */
    private void phasePlayerTagTouch() {
	// Holds the touch telop for two seconds before acting; until then each frame only adds to the
	// timer.
	m_BattleWaitTime += Time.deltaTime;
	if(m_BattleWaitTime < 2f) {
	    return;
	}
	// Clears every skill UI element so the swap animation plays on an empty screen.
	m_BattleTelop.Stop(BattleTelop.eType.TOUCH_PLAYER);
	m_SkillIcon.SetVisible(false);
	m_SkillPower.SetVisible(BattleConst.eCharaType.PLAYER,false);
	m_SkillPower.SetVisible(BattleConst.eCharaType.ENEMY,false);
	m_SkillIcon.SetCharacterVisible(BattleConst.eCharaType.ENEMY);
	m_SkillPower.SetVisibleTwoPlatoons(BattleConst.eCharaType.PLAYER, false);
	m_SkillPower.SetVisibleTwoPlatoons(BattleConst.eCharaType.ENEMY, false);
	// [MOD] マルチプレイの場合はカットパターンを送信し、同期する
	if(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && m_flg_Network_ComBattle == false && m_EnemySkillSlot != 10) {
	    MonoSingleton<NetworkUtility>.instance.TagTouchTelopRequest(0,m_Turn);
	    m_TagTouchCut = false;
	    m_Phase = ePhase.TAG_TOUCH_TELOP_ONLINE_SYNC;
	    m_TimeOut = 0.0f;
	    return;
	}

	// [MOD] ストーリーバトルのタッチカットは無し
	if(m_EnemySkillSlot != 10 && !m_flg_Tutorial && m_BattleAi[m_EnemyWrestlerIndex].GetTagTouchCut()) {
	    m_BattleAi[m_EnemyWrestlerIndex].AddTagTouchCut();
	    m_BattleTelop.Play(BattleTelop.eType.CUT_ENEMY, -1f);
	    subWrestlerBondsPoint(BattleConst.eCharaType.ENEMY, 3);
	    m_Phase = ePhase.PLAYER_TAG_TOUCH_CUT;
	    m_BattleWaitTime = 0f;
	} else {
	    // Without a cut, the player's next wrestler becomes active and the previous index is kept
	    // in m_OldPlayerWrestlerIndex so it can be hidden later.
	    int newPlayerWrestlerIndex = getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
	    m_OldPlayerWrestlerIndex = m_PlayerWrestlerIndex;
	    m_PlayerWrestlerIndex = newPlayerWrestlerIndex;
	    // The plain touch animation is used unless the outgoing wrestler's stamina ratio is 20 or
	    // less.
	    BattleConst.eCommonAnim animNum = BattleConst.eCommonAnim.TOUCH;
	    BattleCamera.eCommonAnim cameraAnimNum = BattleCamera.eCommonAnim.TOUCH;
	    // [MOD] 残量が一定以下でダメージモーションに
	    if (m_Wrestler[m_OldPlayerWrestlerIndex].GetStaminaRatio() <= 20f)
	    {
		animNum = BattleConst.eCommonAnim.TOUCH_DAMAGE;
		cameraAnimNum = BattleCamera.eCommonAnim.TOUCH_DAMAGE;
	    }
	    m_BattleCamera.CommonPlay(cameraAnimNum,BattleConst.eCharaType.PLAYER);
	    setPlayerWrestlerCenterPosition(BattleConst.eCharaType.PLAYER);
	    // The enemy wrestler is moved to the hidden position so only the player pair is seen
	    // during the swap.
	    m_Wrestler[m_EnemyWrestlerIndex].transform.localPosition = m_HideWrestlerPos;
	    m_Wrestler[m_OldPlayerWrestlerIndex].CommonPlay(animNum, BattleConst.eAction.ATTACK);
	    m_Wrestler[m_PlayerWrestlerIndex].CommonPlay(animNum, BattleConst.eAction.DEFENSE);
	    // The reverse counter on the skill icons follows the incoming wrestler: it is reset when
	    // that wrestler's count is zero or less and increased otherwise.
	    int reverseCount = m_Wrestler[m_PlayerWrestlerIndex].GetReverseCount();
	    if(reverseCount <= 0) {
		m_SkillIcon.ResetReverse();
	    } else {
		m_SkillIcon.AddReverse();
	    }
	    // Player index 0 shows as the first member; any other index shows as the second.
	    BattleConst.eMemberType memberType = ((int) m_PlayerWrestlerIndex) == 0 ? BattleConst.eMemberType.FIRST : BattleConst.eMemberType.SECOND;
	    m_SkillIcon.ChangeDispMember(BattleConst.eCharaType.PLAYER, memberType);
	    m_Phase = ePhase.PLAYER_TAG_TOUCH_WAIT;
	}
    }

    /// <summary>
    /// Once the incoming player wrestler's animation ends, flips the player HP bar. It then either
    /// chains into the enemy's own touch or returns both wrestlers to the ring for the grapple.
    /// </summary>
    private void phasePlayerTagTouchWait() {
	if(m_Wrestler[m_PlayerWrestlerIndex].IsCommon() == false) {
	    m_BattleHpBar.FlipPlayerHpBar();
	    // When the enemy also picked slot 10, its touch starts next and its bonds point is
	    // refreshed; this method does not change m_Phase on that branch.
	    if(m_EnemySkillSlot == 10) {
		SetEnemyTouch();
		int point = m_Wrestler[m_EnemyWrestlerIndex].GetBondsPoint();
		m_BattleHpBar.SetEnemyBondsPoint(point, true);
	    } else {
		setRingWrestlerCenterPosition();
		// The outgoing player wrestler is hidden only once the swap animation has finished.
		m_Wrestler[m_OldPlayerWrestlerIndex].transform.localPosition = m_HideWrestlerPos;
		m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
		commonPlay(BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
		m_Phase = ePhase.TAG_TOUCH_GRAP_WAIT;
	    }
	}
    }

    /// <summary>
    /// After 1.5 seconds of the enemy cut telop, plays the cut animation with all four wrestlers on
    /// screen.
    /// </summary>
    private void phasePlayerTagTouchCut() {
	m_BattleWaitTime += Time.deltaTime;
	if(m_BattleWaitTime < 1.5f) {
	    return;
	}
	m_BattleTelop.Stop(BattleTelop.eType.CUT_ENEMY);
	// These indices only choose who plays the attacker and support roles. The active indices are
	// not changed, so the player's swap does not happen.
	int newPlayerWrestlerIndex = getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
	int newEnemyWrestlerIndex = getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);
	BattleConst.eCommonAnim animNum = BattleConst.eCommonAnim.TOUCH_CUT;
	BattleCamera.eCommonAnim cameraAnimNum = BattleCamera.eCommonAnim.TOUCH_CUT;
	// [MOD] 残量が一定以下でダメージモーションに
	if (m_Wrestler[m_PlayerWrestlerIndex].GetStaminaRatio() <= 20f)
	{
	    animNum = BattleConst.eCommonAnim.TOUCH_DAMAGE_CUT;
	    cameraAnimNum = BattleCamera.eCommonAnim.TOUCH_DAMAGE_CUT;
	}
	// The damaged variant is chosen from the current player wrestler's stamina, using the same 20
	// threshold as a normal touch.
	m_BattleCamera.CommonPlay(cameraAnimNum,BattleConst.eCharaType.ENEMY);
	setAllWrestlerCenterPosition(BattleConst.eCharaType.ENEMY);
	// The enemy's partner attacks, the active enemy is the victim, the active player defends, and
	// the player's partner supports.
	m_Wrestler[newEnemyWrestlerIndex].CommonPlay(animNum,BattleConst.eAction.ATTACK);
	m_Wrestler[m_EnemyWrestlerIndex].CommonPlay(animNum, BattleConst.eAction.VICTIM);
	m_Wrestler[m_PlayerWrestlerIndex].CommonPlay(animNum, BattleConst.eAction.DEFENSE);
	m_Wrestler[newPlayerWrestlerIndex].CommonPlay(animNum,BattleConst.eAction.SUPORT);
	m_Phase = ePhase.PLAYER_TAG_TOUCH_CUT_WAIT;
    }

    /// <summary>
    /// Proceeds only after the camera and all four wrestlers have finished their animations, so
    /// m_Wrestler must hold at least four entries.
    /// </summary>
    private void phasePlayerTagTouchCutWait() {
	if(m_BattleCamera.IsCommon()) {
	    return;
	}
	if(m_Wrestler[0].IsCommon() || m_Wrestler[1].IsCommon() ||
	   m_Wrestler[2].IsCommon() || m_Wrestler[3].IsCommon()) {
	       return;
	}
	// An enemy slot-10 pick still gets its own touch after the player's touch was cut.
	if(m_EnemySkillSlot == 10) {
	    SetEnemyTouch();
	    int point = m_Wrestler[m_EnemyWrestlerIndex].GetBondsPoint();
	    m_BattleHpBar.SetEnemyBondsPoint(point, true);
	} else {
	    // The player wrestler stored in m_OldPlayerWrestlerIndex is hidden here even though this
	    // touch did not change the active index.
	    setRingWrestlerCenterPosition();
	    setSubWrestlerPosition();
	    // プレイヤーキャラが倒れたのを反映
	    m_Wrestler[m_OldPlayerWrestlerIndex].transform.localPosition = m_HideWrestlerPos;
	    Debug.Log("プレイヤーのタッチをカット : pl["+m_PlayerWrestlerIndex+", "+m_OldPlayerWrestlerIndex+"] en["+m_EnemyWrestlerIndex+", "+m_OldEnemyWrestlerIndex+"] pl slot["+m_PlayerSkillSlot+"] en slot["+m_EnemySkillSlot+"]");
	    m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
	    commonPlay(BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
	    m_Phase = ePhase.TAG_TOUCH_GRAP_WAIT;
	}
    }

    /// <summary>
    /// Holds the enemy touch telop for two seconds, then resolves whether the player cuts the
    /// enemy's touch.
    /// </summary>
    private void phaseEnemyTagTouch() {
	m_BattleWaitTime += Time.deltaTime;
	if(m_BattleWaitTime < 2f) {
	    return;
	}
	// Hides the cut button as soon as the wait ends so the choice can no longer change.
	m_SkillIcon.SetVisibleTagTouchCut(false);
	// [MOD] マルチプレイの場合はカットパターンを送信し、同期する
	if(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && m_flg_Network_ComBattle == false && m_PlayerSkillSlot != 10) {
	    // Online, the player's cut choice is sent as 1 or 0 with the turn number and stored in
	    // m_TagTouchCut, and the choice is cleared before the sync phase.
	    if(m_SkillIcon.IsTagTouchCut()) {
		MonoSingleton<NetworkUtility>.instance.TagTouchTelopRequest(1,m_Turn);
		m_TagTouchCut = true;
	    } else {
		MonoSingleton<NetworkUtility>.instance.TagTouchTelopRequest(0,m_Turn);
		m_TagTouchCut = false;
	    }
	    m_SkillIcon.ClearTagTouchCut();
	    m_Phase = ePhase.TAG_TOUCH_TELOP_ONLINE_SYNC;
	    m_TimeOut = 0.0f;
	    return;
	}

	m_BattleTelop.Stop(BattleTelop.eType.TOUCH_ENEMY);
	m_SkillIcon.SetVisible(false);
	m_SkillPower.SetVisible(BattleConst.eCharaType.PLAYER, false);
	m_SkillPower.SetVisible(BattleConst.eCharaType.ENEMY, false);
	m_SkillIcon.SetCharacterVisible(BattleConst.eCharaType.ENEMY);
	m_SkillPower.SetVisibleTwoPlatoons(BattleConst.eCharaType.PLAYER, false);
	m_SkillPower.SetVisibleTwoPlatoons(BattleConst.eCharaType.ENEMY, false);

	// When both sides touched, the player's previous wrestler is hidden because its own swap has
	// already played.
	if(m_PlayerSkillSlot == 10) {
	    m_Wrestler[m_OldPlayerWrestlerIndex].transform.localPosition = this.m_HideWrestlerPos;
	}
	
	// A player cut only counts when the player did not also touch. It costs the player 3 bonds
	// points and clears the pending choice.
	if(m_PlayerSkillSlot != 10 && m_SkillIcon.IsTagTouchCut()) {
	    m_SkillIcon.AddTagTouchCut();
	    m_SkillIcon.ClearTagTouchCut();
	    m_BattleTelop.Play(BattleTelop.eType.CUT_PLAYER, -1f);
	    subWrestlerBondsPoint(BattleConst.eCharaType.PLAYER, 3);
	    m_Phase = ePhase.ENEMY_TAG_TOUCH_CUT;
	    m_BattleWaitTime = 0f;
	} else {
	    // Without a cut, the enemy's next wrestler becomes active and the previous index is
	    // remembered for hiding.
	    int newEnemyWrestlerIndex = getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);
	    m_OldEnemyWrestlerIndex = m_EnemyWrestlerIndex;
	    m_EnemyWrestlerIndex = newEnemyWrestlerIndex;
	    BattleConst.eCommonAnim animNum = BattleConst.eCommonAnim.TOUCH;
	    BattleCamera.eCommonAnim cameraAnimNum = BattleCamera.eCommonAnim.TOUCH;
	    // [MOD] 残量が一定以下でダメージモーションに
	    if (m_Wrestler[m_OldEnemyWrestlerIndex].GetStaminaRatio() <= 20f)
	    {
		animNum = BattleConst.eCommonAnim.TOUCH_DAMAGE;
		cameraAnimNum = BattleCamera.eCommonAnim.TOUCH_DAMAGE;
	    }
	    m_BattleCamera.CommonPlay(cameraAnimNum,BattleConst.eCharaType.PLAYER);
	    setEnemyWrestlerCenterPosition(BattleConst.eCharaType.ENEMY);
	    m_Wrestler[m_PlayerWrestlerIndex].transform.localPosition = m_HideWrestlerPos;
	    m_Wrestler[m_OldEnemyWrestlerIndex].CommonPlay(animNum, BattleConst.eAction.ATTACK);
	    m_Wrestler[m_EnemyWrestlerIndex].CommonPlay(animNum, BattleConst.eAction.DEFENSE);
	    // Battle中のカメラ正面調整ステートの解除

		GameObject root = MonoSingleton<GameCameraMan>.instance.Get3DCameraRootObject();
		// Resets the 3D camera root to face 180 degrees around Y so the enemy swap is framed from
		// the front.
		root.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,0.0f));

	    // Enemy index 2 shows as the first member; any other index shows as the second.
	    BattleConst.eMemberType memberType = ((int)m_EnemyWrestlerIndex) == 2 ? BattleConst.eMemberType.FIRST : BattleConst.eMemberType.SECOND;
	    m_SkillIcon.ChangeDispMember(BattleConst.eCharaType.ENEMY, memberType);
	    m_Phase = ePhase.ENEMY_TAG_TOUCH_WAIT;
	}
    }

    /// <summary>
    /// Once the incoming enemy wrestler is idle, flips the enemy HP bar and hides the outgoing
    /// wrestler, then starts the grapple.
    /// </summary>
    private void phaseEnemyTagTouchWait() {
	if(m_Wrestler[m_EnemyWrestlerIndex].IsCommon() == false) {
	    m_BattleHpBar.FlipEnemyHpBar();
	    m_Wrestler[m_OldEnemyWrestlerIndex].transform.localPosition = m_HideWrestlerPos;
	    // When the player also touched, both swaps are done, so the skill UI is rebuilt for the
	    // new pair and the battle jumps straight to GRAP_WAIT.
	    if(m_PlayerSkillSlot == 10) {
		setRingWrestlerCenterPosition();
		m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
		commonPlay(BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
		m_SkillIcon.IconResetPos(false);
		m_SkillPower.PowerReset();
		m_SkillIcon.SetVisible(false);
		m_SkillPower.SetVisible(BattleConst.eCharaType.PLAYER, false);
		m_SkillPower.SetVisible(BattleConst.eCharaType.ENEMY, false);
		// Refreshes the power values of slots 0 to 2 for the newly active wrestler on each side,
		// with attributes read from their skill IDs.
		for(int i = 0;i < 3;++ i) {
		    m_SkillPower.SetPower(BattleConst.eCharaType.PLAYER, i, (int)m_Wrestler[m_PlayerWrestlerIndex].GetDamage(i), MonoSingleton<SkillInfo>.instance.GetData((m_Wrestler[m_PlayerWrestlerIndex].GetSkillId(i))).AttackAttribute, false);
		    m_SkillPower.SetPower(BattleConst.eCharaType.ENEMY, i, (int)m_Wrestler[m_EnemyWrestlerIndex].GetDamage(i), MonoSingleton<SkillInfo>.instance.GetData((m_Wrestler[m_EnemyWrestlerIndex].GetSkillId(i))).AttackAttribute, false);
		}
		SwapTagTeamEscapePowerUpCount();
		// The two-platoon values always come from slot 11 of wrestlers 0 and 2, whichever wrestler
		// is active.
		int playerZanryuPower = (int)m_Wrestler[0].GetDamage(11);
		m_SkillPower.SetPowerTwoPlatoons(BattleConst.eCharaType.PLAYER, playerZanryuPower);
		int enemyZanryuPower = (int)(m_Wrestler[2].GetDamage(11));
		m_SkillPower.SetPowerTwoPlatoons(BattleConst.eCharaType.ENEMY, enemyZanryuPower);
		// The special-skill turn counter goes up and the grapple loop counter restarts before the
		// new round.
		this.m_SkillIcon.AddSpecialSkillTurn();
		this.m_GrapLoopAnim = 0;
		m_Phase = ePhase.GRAP_WAIT;
	    } else {
		setRingWrestlerCenterPosition();
		m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
		commonPlay(BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
		m_Phase = ePhase.TAG_TOUCH_GRAP_WAIT;
	    }
	}
    }

    /// <summary>
    /// Mirrors phasePlayerTagTouchCut for a player cut of the enemy's touch. The damaged variant is
    /// based on the active enemy's stamina, and the active indices are again left unchanged.
    /// </summary>
    private void phaseEnemyTagTouchCut() {
	m_BattleWaitTime += Time.deltaTime;
	if(m_BattleWaitTime < 1.5f) {
	    return;
	}
	m_BattleTelop.Stop(BattleTelop.eType.CUT_PLAYER);
	int newPlayerWrestlerIndex = getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
	int newEnemyWrestlerIndex = getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);
	BattleConst.eCommonAnim animNum = BattleConst.eCommonAnim.TOUCH_CUT;
	BattleCamera.eCommonAnim cameraAnimNum = BattleCamera.eCommonAnim.TOUCH_CUT;
	// [MOD] 残量が一定以下でダメージモーションに
	if (m_Wrestler[m_EnemyWrestlerIndex].GetStaminaRatio() <= 20f)
	{
	    animNum = BattleConst.eCommonAnim.TOUCH_DAMAGE_CUT;
	    cameraAnimNum = BattleCamera.eCommonAnim.TOUCH_DAMAGE_CUT;
	}
	m_BattleCamera.CommonPlay(cameraAnimNum,BattleConst.eCharaType.PLAYER);
	setAllWrestlerCenterPosition(BattleConst.eCharaType.PLAYER);
	// The player's partner attacks, the active player is the victim, the active enemy defends, and
	// the enemy's partner supports.
	m_Wrestler[newPlayerWrestlerIndex].CommonPlay(animNum,BattleConst.eAction.ATTACK);
	m_Wrestler[m_PlayerWrestlerIndex].CommonPlay(animNum, BattleConst.eAction.VICTIM);
	m_Wrestler[m_EnemyWrestlerIndex].CommonPlay(animNum, BattleConst.eAction.DEFENSE);
	m_Wrestler[newEnemyWrestlerIndex].CommonPlay(animNum,BattleConst.eAction.SUPORT);
	
	// This waits in ENEMY_TAG_TOUCH_CUT_WAIT for the animations to finish.
	m_Phase = ePhase.ENEMY_TAG_TOUCH_CUT_WAIT;
    }
}
