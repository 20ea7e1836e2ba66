/*
 * Declares the battle's wrestler slot and phase enums, and plays the paired attacker and defender
 * animations for skills, skill loops, escapes and give-ups. Each play helper looks up the skill's
 * data and turns both wrestlers toward one side depending on who attacks. It then starts the
 * matching clip on both wrestlers with opposite roles and plays a rope clip by name, falling back
 * to id 0 when the skill has no rope clip of that kind. Rope clips reach m_RopeAnimation through
 * addRopeAnimation or addRopeAnimationSkill, under the same names the ropePlay helpers later
 * request, so registration has to come before playback. Both sides of that naming rule use the
 * same BattleConst.GetRopeAnimName arguments apart from the last flag.
 */
using System;
using UnityEngine;
using Message = System.Int32;
using Urd;

public partial class Battle : MonoBehaviour
{
    /// <summary>
    /// Slot indices for up to four wrestlers. MAX is 4 and suits sizing per-slot arrays, and NULL
    /// (-1) lies outside that range. SINGLE_SECOND is an alias sharing value 1 with PLAYER_TAG, so
    /// a switch cannot list both as separate cases.
    /// </summary>
    public enum eWrestler
    {
        PLAYER = 0,
        PLAYER_TAG,
        ENEMY,
        ENEMY_TAG,
        MAX,

        NULL = -1,

        SINGLE_SECOND = PLAYER_TAG
    }

	/// <summary>
	/// Top-level battle phases with implicit, sequential values. The trailing number hints (0, 5,
	/// 48 for GIVEUP) stay true only while no member is inserted or removed before them. Adding one
	/// in the middle renumbers every later phase.
	/// </summary>
	private enum ePhase
	{
		INITIALIZE,                 // 0
		SET_PLAYER_WRESTLER,        // レスラーの登場(プレイヤー)
		SET_OFFENCE_ANIM_PLAYER,    // プレイヤーの入場アニメでレスラー初期化
		SET_ENEMY_WRESTLER,         // レスラーの登場(敵CPU)
		VS_MENU_START,
		VS_MENU_WAIT,               // 5
		SET_OFFENCE_ANIM_ENEMY,     // 敵の入場アニメでレスラー初期化
		SET_DEFENCE_ANIM,           // アニメ終了待ち
		NETWORK_START_WAIT,         // オンライン通信のStart非同期待ち
		ONLINE_LOAD_SYNC,			// 互いのロードを待つ
		START,						// ゴング!、バトル開始
		PLAYER_PERF_WAIT,			// レスラー Perfoemance待ち
		ENEMY_PERF_WAIT,
		STAND_WAIT,					// ゴング!、レスラー直立
		GRAP_WAIT,					// テロップ表示( 技屈指待ち )
		SKILL_SELECT,				// スキル選択待ち
		ENEMY_SKILL_SELECT,			// 敵のスキル選択
		DEATH_MATCH_MODE,
		PLAYER_THUNDER,				// 必殺技(雷) effect表示
		ENEMY_THUNDER,				// 敵必殺技(雷) effect表示
		PLAYER_FIRE,				// 必殺技(炎) elapsed 表示
		PLAYER_FIRE_WAIT,			// 炎のendeffect 終了待ち
		ENEMY_FIRE,					// 必殺技(炎) elapsed 表示
		ENEMY_FIRE_WAIT,			// 炎のendeffect 終了待ち
		PLAYER_TAG_TOUCH,			// タッチ待ち(プレイヤー)
		PLAYER_TAG_TOUCH_WAIT,      //	タッチ終了待ち(プレイヤー)
		PLAYER_TAG_TOUCH_CUT,		//	2Pと交代終了待ち(プレイヤー)
		PLAYER_TAG_TOUCH_CUT_WAIT,	//	2Pと交代(プレイヤー)
		ENEMY_TAG_TOUCH,			// タッチ待ち(敵)
		ENEMY_TAG_TOUCH_WAIT,		// タッチ終了待ち(敵)
		ENEMY_TAG_TOUCH_CUT,		// 2Pと交代終了待ち(敵)
		ENEMY_TAG_TOUCH_CUT_WAIT,	// 2Pと交代(敵)
		TAG_TOUCH_TELOP_ONLINE_SYNC,  // テロップ終了同期
		TAG_TOUCH_GRAP_WAIT,          //	テロップ表示終了待ち ( 技屈指待ち）
		ICON_BATTLE,
		ICON_BATTLE_ONLINE_SYNC,    // アイコンバトル後の同期
		REVERSE_START,				// 返し技
		REVERSE_WAIT,				// 返し技
		SUPER_ATTACK_START,			// 超必殺技
		SUPER_ATTACK_WAIT,			// 超必殺技
		ATTACK_EVENT,				// 攻撃イベント処理
		ATTACK_EVENT_WAIT,			// 攻撃イベント処理終了待ち
		SKILL_ANIM_START,			// 技アニメ開始
		SKILL_ANIM_WAIT,			// 技アニメ終了待ち
		SKILL_LOOP_ANIM_START,		// 技ループアニメ開始
		SKILL_LOOP_ANIM_WAIT,		// 技ループアニメ終了待ち
		FALL_BIFURCATION,			// 反則負け分岐
		THREE_COUNT,				// 3カウント
		GIVEUP,                     // 48 ギブアップ
		TAG_CUT,                    // 2P選択
		CHANGE_DEATH_MODE,          // デスマッチに移行
		VIC_OR_DEF,                 // 決着
		SELECT_CONTINUE,			// リザルトコンティニュー選択
		RESULT_SET_PARAM,           // リザルトにパラメータセット
		RESULT_START,				// リザルト開始演出
		RESULT_WAIT,				// リザルト終了待ち
		DAILY_CHAMPION_MATCH_START,     // 王者への挑戦Start演出
		DAILY_CHAMPION_MATCH_WHITE_IN,  // 王者への挑戦白画面演出
		DAILY_CHAMPION_MATCH_CONGRATULATIONS,   // おめでとうございます表示演出
		DAILY_CHAMPION_MATCH_MESSAGE_START,     // メッセージ開始
		DAILY_CHAMPION_MATCH_MESSAGE_WAIT,      // メッセージ表示終了待ち
		ELLALIO_STAGE_START, // 新日本ステージ演出Start演出        
		ELLALIO_STAGECONGRATULATIONS,        // おめでとうございます表示演出
		FADE_IN,					// フェードイン
		FADE_OUT,					// フェードアウト
		NEXT_LEVEL,					// ネクストレベルの判断
		TUTORIAL_FADEOUT,           // チュートリアルフェードアウト

        NETWORK_DISCONNECT,
    }



	/// <summary>
	/// Sub-steps of the give-up sequence, numbered 0 to 7 in declaration order. A field of this
	/// type that is never assigned holds GIVEUP_START.
	/// </summary>
	private enum ePhaseGiveup
	{
		GIVEUP_START,	// 0
		GIVEUP_WAIT,	// 1
		GIVEUP_ESCAPE_TAP,
		GIVEUP_TELOP_WAIT,
		ONLINE_GIVEUP_WAIT,
		ONLINE_GIVEUP_ESCAPE_TAP,	// 5
        NEXT_VIC_OR_DEF,
        NEXT_GRAP_LOOP
	}

	/// <summary>
	/// Sub-steps of the pin count sequence. FALL_ANIM_WAIT, not STAND_BY, is value 0 and therefore
	/// the default of an unassigned field. STAND_BY comes last at 9.
	/// </summary>
	private enum ePhaseThreeCount
	{
        FALL_ANIM_WAIT,
		FALL_START,
		THREE_COUNT_WAIT,
		THREE_COUNT_ESCAPE_TAP, // 3
        ONLINE_THREE_COUNT_WAIT,
        ONLINE_THREE_COUNT_ESCAPE_TAP,  // 5
        REV_ANIM_WAIT,
        NEXT_GRAP_LOOP,
        NEXT_VICTORY,   // 8
		STAND_BY,
	}

	/// <summary>
	/// Steps for the count animation: a START/WAIT pair for each count from 1 to 3, running from
	/// STANDBY (0) to END (7).
	/// </summary>
	private enum ePhaseThreeCountAnim
	{
		STANDBY,
		COUNT_1_ANIM_START,
		COUNT_1_ANIM_WAIT,
		COUNT_2_ANIM_START,
		COUNT_2_ANIM_WAIT,
		COUNT_3_ANIM_START,
		COUNT_3_ANIM_WAIT,
		END,
	}

	/// <summary>
	/// Indices for the battle's own sprites. MAX is 4 for sizing, and NULL (-1) marks no sprite.
	/// </summary>
	private enum eSprite
	{
		SKILL_NAME_BIG_PLATE,		//大地名表示の背景もドアップ表示の背景も共通
		EFFECT_THUNDER,		//落雷
		EFFECT_FIRE,		//炎の拡散 開始 エフェクト
		TAP_ICON,
		MAX,

		NULL = -1,
	}

    /// <summary>
    /// Static, so one value is shared by every Battle instance and outlives any single battle
    /// object. It starts at 0.
    /// </summary>
    private static int m_Referee_Voice_Type = 0;

    /*
    * スキルを再生
    */
    private void skillPlay(int skillIndex, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
    {

        // The looked-up data is used directly on the next line, so skillIndex has to resolve to an
        // entry in SkillInfo.
        SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(skillIndex);

        // When the skill has no rope clip, the rope is driven with id 0 instead. For example,
        // skillIndex 12 without a rope animation gives checkSkillId 0, so ropePlay asks for the
        // id-0 clip name.
        bool isRopeAnim = skillData.IsPlayRopeAnim();

        // ロープアニメ
        int checkSkillId = isRopeAnim == true ? skillIndex : 0;

        // Any type other than PLAYER takes the enemy branch. Both rotations are reset on every
        // call so that a 180-degree turn left by an earlier enemy attack does not carry into a
        // player attack.
        if (type == BattleConst.eCharaType.PLAYER)
        {
            // プレイヤー
            m_Wrestler[m_PlayerWrestlerIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_Wrestler[m_EnemyWrestlerIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);
            // Both wrestlers play the same skill index with opposite roles: the player is ATTACK
            // here and DEFENSE in the other branch.
            m_Wrestler[m_PlayerWrestlerIndex].SkillPlay(skillIndex, BattleConst.eAction.ATTACK);
            m_Wrestler[m_EnemyWrestlerIndex].SkillPlay(skillIndex, BattleConst.eAction.DEFENSE);

            // The rope follows the attacker's side: ATTACK when the player attacks, DEFENSE when
            // the enemy does.
            ropePlay(checkSkillId, BattleConst.eAction.ATTACK);
        }
        else
        {
            // 前後を逆転させている為
            m_Wrestler[m_PlayerWrestlerIndex].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
            m_Wrestler[m_EnemyWrestlerIndex].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));

            // Roles swap here. With both wrestlers turned 180 degrees about Y, the enemy plays the
            // attacking half of the same clip pair.
            m_Wrestler[m_PlayerWrestlerIndex].SkillPlay(skillIndex, BattleConst.eAction.DEFENSE);
            m_Wrestler[m_EnemyWrestlerIndex].SkillPlay(skillIndex, BattleConst.eAction.ATTACK);

            ropePlay(checkSkillId, BattleConst.eAction.DEFENSE);
        }

    }

    private bool isSkillAnim()
    {
        bool result = false;

        result = m_Wrestler[m_PlayerWrestlerIndex].IsSkill();
        result = m_Wrestler[m_EnemyWrestlerIndex].IsSkill();

        return result;
    }

    /*
    * ループするタイプのスキルを再生
    */
    private void skillLoopPlay(int skillIndex, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
    {

        SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(skillIndex);

        // Uses the loop-specific rope flag, so a skill can have a rope clip for its normal play
        // but not for its loop, or the reverse.
        bool isRopeAnim = skillData.IsPlayRopeAnimLoop();

        // ロープアニメ
        int checkSkillId = isRopeAnim == true ? skillIndex : 0;

        if (type == BattleConst.eCharaType.PLAYER)
        {
            // プレイヤー
            m_Wrestler[m_PlayerWrestlerIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_Wrestler[m_EnemyWrestlerIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);

            // Same role split as skillPlay. ropePlayLoop then selects the loop variant of the rope
            // clip unless checkSkillId is 0.
            m_Wrestler[m_PlayerWrestlerIndex].SkillLoopPlay(skillIndex, BattleConst.eAction.ATTACK);
            m_Wrestler[m_EnemyWrestlerIndex].SkillLoopPlay(skillIndex, BattleConst.eAction.DEFENSE);
            ropePlayLoop(checkSkillId, BattleConst.eAction.ATTACK);
        }
        else
        {
            // 前後を逆転させている為
            m_Wrestler[m_PlayerWrestlerIndex].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
            m_Wrestler[m_EnemyWrestlerIndex].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));

            m_Wrestler[m_PlayerWrestlerIndex].SkillLoopPlay(skillIndex, BattleConst.eAction.DEFENSE);
            m_Wrestler[m_EnemyWrestlerIndex].SkillLoopPlay(skillIndex, BattleConst.eAction.ATTACK);
            ropePlayLoop(checkSkillId, BattleConst.eAction.DEFENSE);
        }

    }

    private bool isSkillLoopAnim()
    {
        bool result = false;

        // Only the player wrestler's loop clock is compared: true while its play time is below the
        // loop length. For example, time 1.2 against length 2.0 gives true, and 2.0 against 2.0
        // gives false.
        if (m_Wrestler[m_PlayerWrestlerIndex].GetSkillLoopPlayTime() < m_Wrestler[m_PlayerWrestlerIndex].GetSkillLoopPlayLength())
        {
            result = true;
        }

        return result;
    }

    /*
    * 脱出再生
    */
    private void escapePlay(int skillIndex, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
    {
        SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(skillIndex);
        // Escape has its own rope flag. Without it, ropePlayEscape falls back to the id-0 SKILL
        // clip.
        bool isRopeAnim = skillData.IsPlayRopeAnimEscape();

        // ロープアニメ
        int checkSkillId = isRopeAnim == true ? skillIndex : 0;

        if (type == BattleConst.eCharaType.PLAYER)
        {
            // プレイヤー
            m_Wrestler[m_PlayerWrestlerIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_Wrestler[m_EnemyWrestlerIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_Wrestler[m_PlayerWrestlerIndex].EscapePlay(skillIndex, BattleConst.eAction.ATTACK);
            m_Wrestler[m_EnemyWrestlerIndex].EscapePlay(skillIndex, BattleConst.eAction.DEFENSE);

            ropePlayEscape(checkSkillId, BattleConst.eAction.ATTACK);
        }
        else
        {
            // 前後を逆転させている為
            m_Wrestler[m_PlayerWrestlerIndex].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
            m_Wrestler[m_EnemyWrestlerIndex].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
            m_Wrestler[m_PlayerWrestlerIndex].EscapePlay(skillIndex, BattleConst.eAction.DEFENSE);
            m_Wrestler[m_EnemyWrestlerIndex].EscapePlay(skillIndex, BattleConst.eAction.ATTACK);

            ropePlayEscape(checkSkillId, BattleConst.eAction.DEFENSE);
        }
    }

    private bool isEscapeAnim()
    {
        bool result = false;

        result = m_Wrestler[m_PlayerWrestlerIndex].IsEscape();
        result = m_Wrestler[m_EnemyWrestlerIndex].IsEscape();

        return result;
    }


    /*
    * ギブアップ再生
    */
    private void giveupPlay(int skillIndex, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
    {
        SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(skillIndex);
        // Give-up rope flag. When it is false, ropePlayGiveup plays the id-0 SKILL clip rather
        // than a GIVEUP clip.
        bool isRopeAnim = skillData.IsPlayRopeAnimGiveup();

        // ロープアニメ
        int checkSkillId = isRopeAnim == true ? skillIndex : 0;

        if (type == BattleConst.eCharaType.PLAYER)
        {
            // プレイヤー
            m_Wrestler[m_PlayerWrestlerIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_Wrestler[m_EnemyWrestlerIndex].transform.localRotation = Quaternion.Euler(Vector3.zero);

            m_Wrestler[m_PlayerWrestlerIndex].GiveupPlay(skillIndex, BattleConst.eAction.ATTACK);
            m_Wrestler[m_EnemyWrestlerIndex].GiveupPlay(skillIndex, BattleConst.eAction.DEFENSE);

            ropePlayGiveup(checkSkillId, BattleConst.eAction.ATTACK);
        }
        else
        {
            // 前後を逆転させている為
            m_Wrestler[m_PlayerWrestlerIndex].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
            m_Wrestler[m_EnemyWrestlerIndex].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));

            m_Wrestler[m_PlayerWrestlerIndex].GiveupPlay(skillIndex, BattleConst.eAction.DEFENSE);
            m_Wrestler[m_EnemyWrestlerIndex].GiveupPlay(skillIndex, BattleConst.eAction.ATTACK);

            ropePlayGiveup(checkSkillId, BattleConst.eAction.DEFENSE);
        }
    }

    private bool isGiveupAnim()
    {
        bool result = false;

        result = m_Wrestler[m_PlayerWrestlerIndex].IsGiveup();
        result = m_Wrestler[m_EnemyWrestlerIndex].IsGiveup();

        return result;
    }

    // スキルIDとアクト種別からロープアニメのクリップを作成して追加する
    private void addRopeAnimation(int skillId, BattleConst.eAction act)
    {
        // The clip is loaded under the name built with the last argument true, then registered on
        // the rope Animation under the name built with it false. ropePlay looks clips up by that
        // second name, so both names must come from the same skillId, act and type.
        AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(
            BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.SKILL,
                false,
                true
            )
        );

        m_RopeAnimation.AddClip(clip, BattleConst.GetRopeAnimName(
            skillId,
            act,
            BattleConst.eAnimationType.SKILL,
            false,
            false)
        );
    }

    // スキルIDとアクト種別指定でロープアニメを再生
    private void ropePlay(int skillId, BattleConst.eAction act)
    {
        // Plays the non-loop SKILL clip by its registered name. Nothing here checks the skill's
        // rope flags, so the play helpers pass 0 when the skill has no rope clip.
        m_RopeAnimation.Play(
            BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.SKILL,
                false,
                false
            )
        );
    }

    private void ropePlayLoop(int skillId, BattleConst.eAction act)
    {
        // Id 0 is the fallback clip and always uses the non-loop name. Any other id asks for the
        // loop variant (fourth argument true), which addRopeAnimationSkill registers only when
        // IsPlayRopeAnimLoop is set.
        if (skillId == 0)
        {
            m_RopeAnimation.Play(
            BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.SKILL,
                false,
                false
            )
        );
        }
        else
        {
            m_RopeAnimation.Play(
            BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.SKILL,
                true,
                false
            )
        );
        }
    }

    private void ropePlayEscape(int skillId, BattleConst.eAction act)
    {
        // Id 0 keeps the SKILL type so that every fallback shares one clip name. Other ids switch
        // to the ESCAPE type.
        if (skillId == 0)
        {
            m_RopeAnimation.Play(
    BattleConst.GetRopeAnimName(
        skillId,
        act,
        BattleConst.eAnimationType.SKILL,
        false,
        false
            )
    );
        }
        else
        {
            m_RopeAnimation.Play(
    BattleConst.GetRopeAnimName(
        skillId,
        act,
        BattleConst.eAnimationType.ESCAPE,
        false,
        false
            )
    );
        }
    }

    private void ropePlayGiveup(int skillId, BattleConst.eAction act)
    {
        // Same fallback rule as ropePlayEscape, with GIVEUP as the type for non-zero ids.
        if (skillId == 0)
        {
            m_RopeAnimation.Play(
    BattleConst.GetRopeAnimName(
        skillId,
        act,
        BattleConst.eAnimationType.SKILL,
        false,
        false
            )
    );
        }
        else
        {
            m_RopeAnimation.Play(
    BattleConst.GetRopeAnimName(
        skillId,
        act,
        BattleConst.eAnimationType.GIVEUP,
        false,
        false
            )
    );
        }
    }

    // スキルに設定されているロープアニメを行動種別に合わせて追加
    private void addRopeAnimationSkill(int skillId, BattleConst.eAction act)
    {
        // Registers up to four clips for one skill and side, one for each rope flag set on the
        // skill data. Each clip is loaded by its key name and added under its play name, which is
        // the name the ropePlay helpers request.
        SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(skillId);

        // 攻撃モーションを持っているなら
        if (skillData.IsPlayRopeAnim())
        {
            // key (last argument true) names the asset to load; animation (last argument false) is
            // the name Play is later called with.
            string key = BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.SKILL,
                false,
                true);

            string animation = BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.SKILL,
                false,
                false);

            AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(key);
            m_RopeAnimation.AddClip(clip, animation);
        }

        // 攻撃ループモーションを持っているなら
        if (skillData.IsPlayRopeAnimLoop())
        {
            // Loop variant: the fourth argument true here matches the name ropePlayLoop plays for
            // non-zero ids.
            string key = BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.SKILL,
                true,
                true);

            string animation = BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.SKILL,
                true,
                false);

            AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(key);
            m_RopeAnimation.AddClip(clip, animation);
        }


        // 脱出モーションを持っているなら
        if (skillData.IsPlayRopeAnimEscape())
        {
            // ESCAPE type, matching the name ropePlayEscape plays for non-zero ids.
            string key = BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.ESCAPE,
                false,
                true);

            string animation = BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.ESCAPE,
                false,
                false);

            AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(key);
            m_RopeAnimation.AddClip(clip, animation);
        }

        // ギブアップモーションを持っているなら
        if (skillData.IsPlayRopeAnimGiveup())
        {
            // GIVEUP type, matching the name ropePlayGiveup plays for non-zero ids.
            string key = BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.GIVEUP,
                false,
                true);

            string animation = BattleConst.GetRopeAnimName(
                skillId,
                act,
                BattleConst.eAnimationType.GIVEUP,
                false,
                false);

            AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(key);
            m_RopeAnimation.AddClip(clip, animation);
        }

    }

}
