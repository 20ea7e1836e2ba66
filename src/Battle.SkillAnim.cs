/*
 * Runs one stretch of the battle phase machine, from the super-attack pause through skill-name
 * display, skill animation and loop animation, to the fall branch. Each method does its work for
 * the current frame and then sets m_Phase to hand control to the next. The waiting phases share
 * m_BattleWaitTime as a seconds timer built from Time.deltaTime, and other phases reset it. The
 * handlers read m_AttackChara, the two skill slots and the attack skill IDs to choose the side,
 * the animation set and the statistics target. Tallies go to MissionInfo outside online play, and
 * to m_ExtraFightCheckData only in extra mode.
 */
using UnityEngine;

public partial class Battle : MonoBehaviour
{
    //****************************************************************
    // 必殺技演出
    //****************************************************************

    /// <summary>
    /// 超必殺技を放つ前の待ち演出
    /// </summary>
    private void phaseSuperAttackWait()
    {
        // Multiplying by 0.92 each frame decays the forced fade geometrically. From 1.0 it is
        // about 0.43 after 10 frames and about 0.19 after 20. The fade speed therefore depends on
        // frame rate, but the 1.5-second exit below does not.
        m_fade_alpha *= 0.92f;
        // The decayed value is pushed to FadeScreen every frame, so the screen follows it while
        // the pause lasts.
        MonoSingleton<FadeScreen>.instance.SetForceAlpha(m_fade_alpha);

        // 超必殺技演出時間
        m_BattleWaitTime += Time.deltaTime;
        // The pause is timed in seconds from Time.deltaTime. The timer is not zeroed here;
        // phaseAttackEvent zeroes it before ATTACK_EVENT_WAIT starts counting again.
        if (m_BattleWaitTime >= 1.5f)
        {
            // 暗転をしない
            m_fade_alpha = 0;
            // Forcing zero clears the small alpha that the 0.92 decay would still leave after 1.5
            // seconds.
            MonoSingleton<FadeScreen>.instance.SetForceAlpha(m_fade_alpha);

            m_SuperAttack = false;

            // The attacker gets the hit count and the defender gets the escape count and the
            // damage-taken count. Only the enemy side also raises the counter in its BattleAi
            // entry; the player branch below has no AI call.
            if(m_AttackChara == BattleConst.eCharaType.PLAYER)
            {
                // 敵のリバーサルカウント
                m_BattleAi[m_EnemyWrestlerIndex].Add_EscapeCount();
                m_Wrestler[m_EnemyWrestlerIndex].AddEscapeCount();

                // 必殺技ヒットカウント
                m_Wrestler[m_PlayerWrestlerIndex].AddSuperAttackCount();

                // 受けた必殺技カウント
                m_Wrestler[m_EnemyWrestlerIndex].AddSuperAttackDamageCount();

                // MissionInfo tallies are skipped in online fights. The enemy branch below makes
                // the same mode check.
                if(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE)
                {
                    // オンラインプレイ時は使わない
                }
                else
                {
                    // === 集計データ ===
                    // プレイヤーが必殺技を当てた
                    MonoSingleton<MissionInfo>.instance.PlayerSuperAttackCount += 1;
                }
            }
            else
            {
                // プレイヤーのリバーサルカウント
                m_Wrestler[m_PlayerWrestlerIndex].AddEscapeCount();

                // 必殺技ヒットカウント
                m_Wrestler[m_EnemyWrestlerIndex].AddSuperAttackCount();

                // 受けた必殺技カウント
                m_Wrestler[m_PlayerWrestlerIndex].AddSuperAttackDamageCount();

                if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE)
                {
                    // オンラインプレイ時は使わない
                }
                else
                {
                    // === 集計データ ===
                    // エネミーが必殺技を当てた
                    MonoSingleton<MissionInfo>.instance.EnemySuperAttackCount += 1;
                }
            }

            // Control passes to phaseAttackEvent only after the counters above are updated, so
            // they reflect this hit before the skill name appears.
            m_Phase = ePhase.ATTACK_EVENT;
        }
    }

    /// <summary>
    /// フェーズ処理：技イベント
    /// 表示：攻撃者の技名
    /// </summary>
    private void phaseAttackEvent()
    {
        //------------------------------------------------------
        // チュートリアルフラグ
        //------------------------------------------------------
        if(m_flg_Tutorial)
        {
            // チュートリアルマネージャーが無い場合はいつもの処理
            if (m_script_BattleTutorialManager != null) {

                //------------------------------------------------------
                // 演出時間
                if (m_Tutorial_No == 1) {

                    // 初回のみ
                    if (m_Tutorial_Flag == false) {

                        // ----演出開始----

                        m_Tutorial_Active = true;

                        // チュートリアル演出再生
                        m_script_BattleTutorialManager.Play(m_Tutorial_Step);

                        // ボタン無効化
                        m_SkillIcon.Tutorial_DisableButton(true);

                        // チュートリアル用フラグ
                        m_Tutorial_Flag = true;
                    }

                    // 演出内
                    if (m_Tutorial_Active == true) {
                        // チュートリアル動画が再生終わったら移行する
                        bool is_play = m_script_BattleTutorialManager.IsPlay();

                        // When the tutorial clip has ended, the buttons are enabled again and both
                        // flags are cleared. m_Tutorial_Step then advances, so the next time this
                        // phase runs with tutorial number 1 the following step is played. This
                        // call falls through to the normal display below.
                        if (is_play == false) {
                            // ボタン再生
                            m_SkillIcon.Tutorial_DisableButton(false);

                            // Clearing m_Tutorial_Active stops the polling above. Clearing
                            // m_Tutorial_Flag lets the next entry start a new clip.
                            m_Tutorial_Active = false;
                            m_Tutorial_Flag = false;

                            // チュートリアルステップ
                            m_Tutorial_Step++;
                        }
                        else {
                            // 動画再生中は以下の処理へ
                            m_SkillIcon.Tutorial_DisableButton(true);

                            // 技ボタンのみ押せるように
                            m_SkillIcon.Tutorial_Touch_Button(14);

                            // 返しだけは出さない
                            m_SkillIcon.Tutorial_DisableReverseButton(true);

                            // Returning early leaves m_Phase at ATTACK_EVENT, so this method runs
                            // again each frame and polls IsPlay. The skill-name display and the
                            // statistics below run only after the clip stops, once per attack.
                            return;
                        }
                    }
                }

                //------------------------------------------------------
            }
        }

        //------------------------------------------------------
        // 演出再生
        //------------------------------------------------------

        // 技名表示
        string skill_name = string.Empty;
        // The attacker's side sets the banner and name position. The player's sit at y 560 and
        // 575, the enemy's at y 120 and 135, and both are centred on x 480. In both cases the text
        // is 15 units above the sprite in y.
        if (m_AttackChara == BattleConst.eCharaType.PLAYER)
        {
            // プレイヤーの技

            // スプライトの位置変更
            m_Sprite[0].SetPosition(new Vector2(480.0f, 560.0f));
            m_Sprite[0].SetVisible(true);

            // フォントの位置変更
            m_SkillName.SetPosition(new Vector2(480.0f, 575.0f));

            // スロット３の場合、技は使えない
            if (m_PlayerSkillSlot != 3)
            {
                // Slots other than 3 show the SkillName from the attack skill's SkillInfo record.
                // Slot 3 shows the fixed B_NAME_NO_USE_COUNT_SKILL text, the same slot that
                // phaseSkillAnimStart plays as the NO_SKILL common animation.
                skill_name = MonoSingleton<SkillInfo>.instance.GetData(m_PlayerAttackSkill).SkillName;
            }
            else
            {
                // 反則行為の名前
                skill_name = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.B_NAME_NO_USE_COUNT_SKILL );
            }
	    }
        else
        {
            // エネミーの技

            // スプライトの位置変更
            m_Sprite[0].SetPosition(new Vector2(480.0f, 120.0f));
            m_Sprite[0].SetVisible(true);

            // フォントの位置変更
            m_SkillName.SetPosition(new Vector2(480.0f, 135.0f));

            // スロット３の場合、技は使えない
            if (m_EnemySkillSlot != 3)
            {
                skill_name = MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).SkillName;
            }
            else
            {
                // 反則行為の名前
                skill_name = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.B_NAME_NO_USE_COUNT_SKILL );
            }
        }
        // Both sides assign skill_name in every path, so the text set here always comes from
        // SkillInfo or ProgramTextMan.
        m_SkillName.SetText( skill_name );
        m_SkillName.SetVisible(true);

        // 技名文字数によるサイズ調整
        int max_skill_name_x = 30;

        // Names of 30 characters or fewer keep full scale. Longer names are squeezed only on the x
        // axis, and height stays 1.
        if(skill_name.Length <= max_skill_name_x)
        {
            // The scale is reset explicitly because a squeeze set for an earlier long name would
            // otherwise carry over to a short one.
            m_SkillName.transform.localScale = Vector3.one;
        }
        else
        {
            // Each character beyond 30 removes 0.037 of width. A 35-character name gives 1 − 5 ×
            // 0.037 = 0.815, and a 40-character name gives 0.63.
            float sub = (float)(skill_name.Length - max_skill_name_x) * 0.037f;
            float x = 1.0f - sub;

            m_SkillName.transform.localScale = new Vector3(x, 1.0f, 1.0f);
        }
        //------------------------------------------------------

        // ＥＸバトル
        if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.EXTRA)
        {
            Debug.Log("攻撃者チェック:返し[" + m_Reverse + "] 攻撃者[" + m_AttackChara + "] 自攻撃[" + m_PlayerAttackSkill + "] 敵攻撃[" + m_EnemyAttackSkill + "]");

            // 返し中はカウントしない
            if (m_Reverse == false)
            {
                // エネミー側攻撃した時点でカウント
                if (m_AttackChara == BattleConst.eCharaType.ENEMY)
                {
                    // 何回目の攻撃か加算
                    for (int id = 0; id < 3; id++)
                    {
                        // Each side tracks three skill IDs. The first index whose ID equals the
                        // attack skill gets its count raised, and the loop stops there. A skill
                        // listed twice counts only at its lower index, and a skill listed nowhere
                        // is not counted.
                        if (m_ExtraFightCheckData.m_EnemySkillID[id] == m_EnemyAttackSkill)
                        {
                            m_ExtraFightCheckData.m_EnemyAttackCount[id] += 1;
                            Debug.Log("ＥＸ：敵が技" + id + "を" + m_ExtraFightCheckData.m_EnemyAttackCount[id] + "回当てた");
                            break;
                        }
                    }

                    // 敵が与えたダメージをチェック
                    float[] damage = this.getDamage();
                    Debug.Log("ＥＸ：敵最高ダメージチェック:過去" + m_ExtraFightCheckData.m_EnemyMaxDamage + " < 今回" + (int)damage[1]);

                    // 最大ダメージより高い場合はそこが最大ダメージになる
                    if (m_ExtraFightCheckData.m_EnemyMaxDamage < (int)damage[1])
                    {
                        // Damage is truncated to int for both the comparison and the store, so
                        // 123.9 is recorded as 123. Only a strictly higher value replaces the
                        // stored maximum. The enemy side reads index 1 of getDamage's array.
                        m_ExtraFightCheckData.m_EnemyMaxDamage = (int)damage[1];
                    }
                }
                // プレイヤー側（自分）
                else
                {
                    // 何回目の攻撃か加算
                    for (int id = 0; id < 3; id++)
                    {
                        // This uses the same first-match rule as the enemy loop, applied to the
                        // player's three tracked IDs and the player attack skill.
                        if (m_ExtraFightCheckData.m_PlayerSkillID[id] == m_PlayerAttackSkill)
                        {
                            m_ExtraFightCheckData.m_PlayerAttackCount[id] += 1;
                            Debug.Log("ＥＸ：自分が技" + id + "を" + m_ExtraFightCheckData.m_PlayerAttackCount[id] + "回当てた");
                            break;
                        }
                    }

                    // 自分が与えたダメージをチェック
                    float[] damage = this.getDamage();
                    Debug.Log("ＥＸ：自分最高ダメージチェック:過去" + m_ExtraFightCheckData.m_PlayerMaxDamage + " < 今回" + (int)damage[0]);

                    // 最大ダメージより高い場合はそこが最大ダメージになる
                    if (m_ExtraFightCheckData.m_PlayerMaxDamage < (int)damage[0])
                    {
                        // The player side reads index 0 of getDamage's array, where the enemy side
                        // reads index 1.
                        m_ExtraFightCheckData.m_PlayerMaxDamage = (int)damage[0];
                    }
                }
            }
        }

        // オンライン以外
        if (MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE)
        {
            // === 集計データ ===
            // 返し中はカウントしない
            if (m_Reverse == false)
            {
                // エネミー側攻撃した時点でカウント
                if (m_AttackChara == BattleConst.eCharaType.ENEMY)
                {
                    // 何回目の攻撃か加算
                    for (int id = 0; id < 3; id++)
                    {
                        // The per-skill counts and the maximum damage are tracked again here in
                        // MissionInfo for every mode except online. In extra mode a single attack
                        // therefore updates both m_ExtraFightCheckData and MissionInfo.
                        if (MonoSingleton<MissionInfo>.instance.EnemySkillID[id] == m_EnemyAttackSkill)
                        {
                            MonoSingleton<MissionInfo>.instance.EnemyAttackCount[id] += 1;
                            break;
                        }
                    }

                    // 敵が与えたダメージをチェック
                    float[] damage = this.getDamage();

                    // 最大ダメージより高い場合はそこが最大ダメージになる
                    if (MonoSingleton<MissionInfo>.instance.EnemyMaxDamage < (int)damage[1])
                    {
                        // As above, the value is truncated before comparing, and only a strictly
                        // larger value replaces EnemyMaxDamage.
                        MonoSingleton<MissionInfo>.instance.EnemyMaxDamage = (int)damage[1];
                    }
                }
                // プレイヤー側（自分）
                else
                {
                    // 何回目の攻撃か加算
                    for (int id = 0; id < 3; id++)
                    {
                        if (MonoSingleton<MissionInfo>.instance.PlayerSkillID[id] == m_PlayerAttackSkill)
                        {
                            // The break keeps a duplicated ID in PlayerSkillID from being counted
                            // twice for one attack.
                            MonoSingleton<MissionInfo>.instance.PlayerAttackCount[id] += 1;
                            break;
                        }
                    }

                    // 自分が与えたダメージをチェック
                    float[] damage = this.getDamage();

                    // 最大ダメージより高い場合はそこが最大ダメージになる
                    if (MonoSingleton<MissionInfo>.instance.PlayerMaxDamage < (int)damage[0])
                    {
                        MonoSingleton<MissionInfo>.instance.PlayerMaxDamage = (int)damage[0];
                    }
                }
            }
        }

        // 待ち時間
        m_BattleWaitTime = 0.0f;

        // フェーズ変更
        m_Phase = ePhase.ATTACK_EVENT_WAIT;
    }

    /// <summary>
    /// フェーズ処理：技演出ウェイト
    /// 技演出を見えなくする
    /// </summary>
    private void phaseAttackEventWait()
    {
        // 待ち時間
        m_BattleWaitTime += Time.deltaTime;
        // This uses the same 1.5-second timer pattern as the super-attack pause. phaseAttackEvent
        // zeroed the timer, so the skill name stays visible for 1.5 seconds before being hidden.
        if (m_BattleWaitTime >= 1.5f)
        {
            // 待ち状態
            m_BattleWaitTime = 0.0f;

			// 最前面へチェンジしたレスラーを戻す処理
			this.setRingWrestlerCenterPosition();

            // 技演出を見えなくする
            if (m_AttackChara == BattleConst.eCharaType.PLAYER)
            {
                // プレイヤーの演出消し
                m_Sprite[0].SetVisible(false);
                m_SkillName.SetVisible(false);
            }
            else
            {
                // エネミーの演出消し
                m_Sprite[0].SetVisible(false);
                m_SkillName.SetVisible(false);
            }

            // パワー表示オフ
            m_SkillIcon.SetVisible(false);
            // Both sides' power displays are hidden whichever side attacked.
            m_SkillPower.SetVisible(BattleConst.eCharaType.PLAYER, false);
            m_SkillPower.SetVisible(BattleConst.eCharaType.ENEMY, false);

            // ２軍用パワー表示オフ（２軍アピール発動時のみ）
            if (m_PlayerSkillSlot == 11)
            {
                // The two-platoon power display is hidden only for a side whose slot is 11. A side
                // on any other slot keeps its current visibility.
                m_SkillPower.SetVisibleTwoPlatoons(BattleConst.eCharaType.PLAYER, false);
            }
            // The enemy check is separate from the player check, so if both sides chose slot 11
            // both displays are hidden.
            if (m_EnemySkillSlot == 11)
            {
                m_SkillPower.SetVisibleTwoPlatoons(BattleConst.eCharaType.ENEMY, false);
            }

            // タッグの場合は非表示
            if (m_IsSecond == true)
            {
                // In tag play the object at index 1 is moved to m_HideWrestlerPos before the skill
                // animation phase starts.
                m_WrestlerObject[1].transform.localPosition = m_HideWrestlerPos;
                m_SecondAnime = -1;
            }

            // フェーズ変更
            m_Phase = ePhase.SKILL_ANIM_START;
        }
    }

    /// <summary>
    /// フェーズ処理：必殺技発動演出
    /// 発動した攻撃者に応じた演出を行う
    /// </summary>
    private void phaseSkillAnimStart()
    {
        // ダメージをまとめて計算し、分配
        this.setDamage();

        // プレイヤーの攻撃
        if (m_AttackChara == BattleConst.eCharaType.PLAYER)
        {
            // 反則行為
            if (m_PlayerSkillSlot == 3)
            {
                // カメラ処理
                m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.NO_SKILL, BattleConst.eCharaType.PLAYER);

                // レスラー処理
                this.commonPlay(BattleConst.eCommonAnim.NO_SKILL, BattleConst.eCharaType.PLAYER);
            }
            else if (m_PlayerSkillSlot == 11)
            {
                // Slot 11 plays the skill stored in UserData.TagTwoPlatoonsSkill, not
                // m_PlayerAttackSkill. Four wrestlers animate: the active player attacks, the
                // player's next wrestler supports, the active enemy defends and the enemy's next
                // wrestler is the victim.
                int skillId = MonoSingleton<UserData>.instance.TagTwoPlatoonsSkill;
                SkillInfoData skillInfo = MonoSingleton<SkillInfo>.instance.GetData(skillId);
                // getNextWrestlerIndex is called for both sides before any animation starts, so
                // the camera and all four SkillPlay calls use the same pair of indices.
                int playerIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                int enemyIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                // The camera plays from the player side, and all wrestlers are centred for that
                // side before their animations begin.
                m_BattleCamera.SkillPlay(skillId, BattleConst.eCharaType.PLAYER);
                this.setAllWrestlerCenterPosition(BattleConst.eCharaType.PLAYER);

                m_Wrestler[m_PlayerWrestlerIndex].SkillPlay(skillId, BattleConst.eAction.ATTACK);
                m_Wrestler[playerIndex].SkillPlay(skillId, BattleConst.eAction.SUPORT);
                m_Wrestler[m_EnemyWrestlerIndex].SkillPlay(skillId, BattleConst.eAction.DEFENSE);
                m_Wrestler[enemyIndex].SkillPlay(skillId, BattleConst.eAction.VICTIM);

                // The rope animation plays only when the skill record asks for it. Across these
                // branches the rope action is ATTACK when the camera side is PLAYER and DEFENSE
                // when it is ENEMY.
                if (skillInfo.IsPlayRopeAnim() == true)
                {
                    this.ropePlay(skillId, BattleConst.eAction.ATTACK);
                }
            }
            // 反則行為被り二軍アピール発動時
            else if ((m_PlayerSkillSlot == 4) &&
                     (m_EnemySkillSlot == 11) &&
                     (m_EnemySkillSuccess == false))
            {
                // This branch runs when the player's slot is 4, the enemy's slot is 11 and
                // m_EnemySkillSuccess is false. The enemy two-platoon skill is replaced by its
                // MisSkillId and played from the enemy camera side. The enemy pair attacks and
                // defends, and the player pair supports and is the victim.
                int skillId = m_EnemyTwoPlatoonsSkillID;
                SkillInfoData skillInfo = MonoSingleton<SkillInfo>.instance.GetData(skillId);
                int missSkillId = skillInfo.MisSkillId;
                int playerIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                int enemyIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                m_BattleCamera.SkillPlay(missSkillId, BattleConst.eCharaType.ENEMY);
                this.setAllWrestlerCenterPosition(BattleConst.eCharaType.ENEMY);

                m_Wrestler[m_EnemyWrestlerIndex].SkillPlay(missSkillId, BattleConst.eAction.ATTACK);
                m_Wrestler[enemyIndex].SkillPlay(missSkillId, BattleConst.eAction.DEFENSE);
                m_Wrestler[m_PlayerWrestlerIndex].SkillPlay(missSkillId, BattleConst.eAction.SUPORT);
                m_Wrestler[playerIndex].SkillPlay(missSkillId, BattleConst.eAction.VICTIM);

                if (MonoSingleton<SkillInfo>.instance.GetData(missSkillId).IsPlayRopeAnim() == true)
                {
                    // The camera is on the enemy side here, so the rope action is DEFENSE.
                    this.ropePlay(missSkillId, BattleConst.eAction.DEFENSE);
                }
            }
            // ２軍アピール被り二軍アピール発動時
            else if ((m_PlayerSkillSlot == 4) &&
                     (m_EnemySkillSlot == 11))
            {
                // The failed case was handled by the branch above, so this one runs for slot 4
                // against slot 11 with m_EnemySkillSuccess true. The enemy skill's RevSkillId is
                // played from the player side: the active player attacks, the player's next
                // wrestler is the victim, and the enemy pair supports and defends.
                int skillId = m_EnemyTwoPlatoonsSkillID;
                SkillInfoData skillInfo = MonoSingleton<SkillInfo>.instance.GetData(skillId);
                int revSkillId = skillInfo.RevSkillId;
                int playerIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                int enemyIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                m_BattleCamera.SkillPlay(revSkillId, BattleConst.eCharaType.PLAYER);
                this.setAllWrestlerCenterPosition(BattleConst.eCharaType.PLAYER);

                m_Wrestler[m_EnemyWrestlerIndex].SkillPlay(revSkillId, BattleConst.eAction.SUPORT);
                m_Wrestler[enemyIndex].SkillPlay(revSkillId, BattleConst.eAction.DEFENSE);
                m_Wrestler[m_PlayerWrestlerIndex].SkillPlay(revSkillId, BattleConst.eAction.ATTACK);
                m_Wrestler[playerIndex].SkillPlay(revSkillId, BattleConst.eAction.VICTIM);

                if (MonoSingleton<SkillInfo>.instance.GetData(revSkillId).IsPlayRopeAnim() == true)
                {
                    this.ropePlay(revSkillId, BattleConst.eAction.ATTACK);
                }
            }
            else
            {
                // カメラ処理
                m_BattleCamera.SkillPlay(m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER);

                // レスラー処理
                this.skillPlay(m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER);

                // 技回数増加処理
                int skillCateg = MonoSingleton<SkillInfo>.instance.GetData(m_PlayerAttackSkill).SkillRange;
                // Countup_SkillCount receives the skill's SkillRange as its category. In this
                // method it runs only in this ordinary player branch, never for slot 3, slot 11,
                // the slot-4 cases or any enemy attack.
                m_Wrestler[m_PlayerWrestlerIndex].Countup_SkillCount(skillCateg);

                // The injury check runs only when the wrestler at index 0 attacks from a slot
                // numbered 2 or below.
                if ((m_PlayerWrestlerIndex == 0) && (m_PlayerSkillSlot <= 2))
                {
                    // ケガの判定
                    m_Wrestler[m_PlayerWrestlerIndex].Check_DestroyInjury(m_PlayerSkillSlot);
                }
            }
        }
        // エネミーの攻撃
        else
        {
            // 反則行為
            if (m_EnemySkillSlot == 3)
            {
                // カメラ処理
                m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.NO_SKILL, BattleConst.eCharaType.ENEMY);

                // レスラー処理
                this.commonPlay(BattleConst.eCommonAnim.NO_SKILL, BattleConst.eCharaType.ENEMY);
            }
            // ２軍アピール発動時
            else if (m_EnemySkillSlot == 11)
            {
                // This mirrors the player slot-11 branch using m_EnemyTwoPlatoonsSkillID. The
                // active enemy attacks, the enemy's next wrestler supports, the active player
                // defends and the player's next wrestler is the victim.
                int skillId = m_EnemyTwoPlatoonsSkillID;
                SkillInfoData skillInfo = MonoSingleton<SkillInfo>.instance.GetData(skillId);
                int playerIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                int enemyIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                m_BattleCamera.SkillPlay(skillId, BattleConst.eCharaType.ENEMY);
                this.setAllWrestlerCenterPosition(BattleConst.eCharaType.ENEMY);

                m_Wrestler[m_EnemyWrestlerIndex].SkillPlay(skillId, BattleConst.eAction.ATTACK);
                m_Wrestler[enemyIndex].SkillPlay(skillId, BattleConst.eAction.SUPORT);
                m_Wrestler[m_PlayerWrestlerIndex].SkillPlay(skillId, BattleConst.eAction.DEFENSE);
                m_Wrestler[playerIndex].SkillPlay(skillId, BattleConst.eAction.VICTIM);

                // Here the camera is on the enemy side, so the rope action is DEFENSE.
                if (skillInfo.IsPlayRopeAnim() == true)
                {
                    this.ropePlay(skillId, BattleConst.eAction.DEFENSE);
                }

                // 怪我増加
                m_Wrestler[m_PlayerWrestlerIndex].AddPartsDamage(MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).NeckDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).ArmDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).LegDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).WaistDamage,
                    m_EnemyAttackSkill, true);
            }
            // 反則行為被り二軍アピール発動時
            else if ((m_EnemySkillSlot == 4) &&
                     (m_PlayerSkillSlot == 11) &&
                     (m_PlayerSkillSuccess == false))
            {
                // This mirrors the enemy-side slot-4 case: enemy slot 4 against player slot 11
                // with m_PlayerSkillSuccess false. The miss version of TagTwoPlatoonsSkill plays
                // from the player camera side. The player pair attacks and defends, and the enemy
                // pair supports and is the victim.
                int skillId = MonoSingleton<UserData>.instance.TagTwoPlatoonsSkill;
                SkillInfoData skillInfo = MonoSingleton<SkillInfo>.instance.GetData(skillId);
                int missSkillId = skillInfo.MisSkillId;
                int playerIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                int enemyIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                m_BattleCamera.SkillPlay(missSkillId, BattleConst.eCharaType.PLAYER);
                this.setAllWrestlerCenterPosition(BattleConst.eCharaType.PLAYER);
                m_Wrestler[m_PlayerWrestlerIndex].SkillPlay(missSkillId, BattleConst.eAction.ATTACK);
                m_Wrestler[playerIndex].SkillPlay(missSkillId, BattleConst.eAction.DEFENSE);
                m_Wrestler[m_EnemyWrestlerIndex].SkillPlay(missSkillId, BattleConst.eAction.SUPORT);
                m_Wrestler[enemyIndex].SkillPlay(missSkillId, BattleConst.eAction.VICTIM);

                if (MonoSingleton<SkillInfo>.instance.GetData(missSkillId).IsPlayRopeAnim() == true)
                {
                    this.ropePlay(missSkillId, BattleConst.eAction.ATTACK);
                }

                // 怪我増加
                m_Wrestler[playerIndex].AddPartsDamage(MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).NeckDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).ArmDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).LegDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).WaistDamage,
                    m_EnemyAttackSkill, false);
            }
            // ２軍アピール被り二軍アピール発動時
            else if ((m_EnemySkillSlot == 4) &&
                     (m_PlayerSkillSlot == 11))
            {
                // The success case of the same pairing plays the player skill's RevSkillId from
                // the enemy camera side. The active enemy attacks, the enemy's next wrestler is
                // the victim, and the player pair supports and defends.
                int skillId = MonoSingleton<UserData>.instance.TagTwoPlatoonsSkill;
                SkillInfoData skillInfo = MonoSingleton<SkillInfo>.instance.GetData(skillId);
                int revSkillId = skillInfo.RevSkillId;
                int playerIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                int enemyIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                m_BattleCamera.SkillPlay(revSkillId, BattleConst.eCharaType.ENEMY);
                this.setAllWrestlerCenterPosition(BattleConst.eCharaType.ENEMY);
                m_Wrestler[m_PlayerWrestlerIndex].SkillPlay(revSkillId, BattleConst.eAction.SUPORT);
                m_Wrestler[playerIndex].SkillPlay(revSkillId, BattleConst.eAction.DEFENSE);
                m_Wrestler[m_EnemyWrestlerIndex].SkillPlay(revSkillId, BattleConst.eAction.ATTACK);
                m_Wrestler[enemyIndex].SkillPlay(revSkillId, BattleConst.eAction.VICTIM);

                // Here the camera is on the enemy side, so the rope action is DEFENSE.
                if (MonoSingleton<SkillInfo>.instance.GetData(revSkillId).IsPlayRopeAnim() == true)
                {
                    this.ropePlay(revSkillId, BattleConst.eAction.DEFENSE);
                }

                // 怪我増加
                m_Wrestler[playerIndex].AddPartsDamage(MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).NeckDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).ArmDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).LegDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).WaistDamage,
                    m_EnemyAttackSkill, false);
            }
            else
            {
                // カメラ処理
                m_BattleCamera.SkillPlay(m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY);

                // レスラー処理
                this.skillPlay(m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY);

                // 怪我増加
                m_Wrestler[m_PlayerWrestlerIndex].AddPartsDamage(MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).NeckDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).ArmDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).LegDamage,
                    MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).WaistDamage,
                    m_EnemyAttackSkill, true);
            }
        }

        // フェーズ変更
        m_Phase = ePhase.SKILL_ANIM_WAIT;
    }

    /// <summary>
    /// フェーズ処理：必殺技演出終了待ち
    /// 技アニメーションが終わり次第進行を行う
    /// </summary>
    private void phaseSkillAnimWait()
    {
        // ダメージゲージの変動開始
        this.startDamageGauge();

        // 再生中のフラグ
        bool isPlay = false;

        // The attacker's slot decides which completion check to poll. Slot 3, which
        // phaseSkillAnimStart played through commonPlay, is polled with isCommonAnim. Every other
        // slot, including 11 and 4, is polled with isSkillAnim.
        int slot;   // 攻撃者のスロット番号を参照する
        // プレイヤー
        if (m_AttackChara == BattleConst.eCharaType.PLAYER)
        {
            slot = m_PlayerSkillSlot;
        }
        // エネミー
        else
        {
            slot = m_EnemySkillSlot;
        }
        // スロットで共通演出か、技演出か選択する
        if (slot == 3)
        {
            // 反則行為
            // カメラ処理、レスラー処理の確認
            isPlay = this.isCommonAnim();
        }
        else
        {
            // 技
            // カメラ処理、レスラー処理の確認
            isPlay = this.isSkillAnim();
        }

        // 技アニメーションが終わったか
        if (isPlay == false)
        {
            // 画面エフェクトをオフ
            this.Set_ScreenEffect(false);

            // 技アニメ終了SE
            MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_002);  // SE_BC_002

            // The fall type comes from the attack skill's record. GIVEUP detours through the
            // loop-animation phases first. Every other type goes straight to FALL_BIFURCATION,
            // which reads the same record again.
            BattleConst.eFallType fallType;

            // 攻撃側によってフォール判定参照先を変更
            if (m_AttackChara == BattleConst.eCharaType.PLAYER)
            {
                fallType = MonoSingleton<SkillInfo>.instance.GetData(m_PlayerAttackSkill).FallType;
            }
            else
            {
                fallType = MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).FallType;
            }

            // ギブアップ判定
            if (fallType == BattleConst.eFallType.GIVEUP)
            {
                // フェーズ変更
                m_Phase = ePhase.SKILL_LOOP_ANIM_START;
            }
            else
            {
                // フェーズ変更
                m_Phase = ePhase.FALL_BIFURCATION;
            }
        }
    }

    /// <summary>
    /// フェーズ処理：必殺技ループアニメ演出開始
    /// スキル発動状態から技のループアニメへシームレスに移行する
    /// </summary>
    private void phaseSkillLoopAnimStart()
    {
        // プレイヤーの攻撃
        if (m_AttackChara == BattleConst.eCharaType.PLAYER)
        {
            // カメラ処理
            m_BattleCamera.SkillLoopPlay(m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER);

            // レスラー処理
            this.skillLoopPlay(m_PlayerAttackSkill, BattleConst.eCharaType.PLAYER);

            // ２軍アピール発動時
            if (m_PlayerSkillSlot == 11)
            {
                // For slot 11, the support and victim wrestlers that phaseSkillAnimStart animated
                // also get their loop animation here, in addition to the skillLoopPlay call above.
                // They are looked up with the same getNextWrestlerIndex calls.
                int playerIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                int enemyIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                m_Wrestler[playerIndex].SkillLoopPlay(m_PlayerAttackSkill, BattleConst.eAction.SUPORT);
                m_Wrestler[enemyIndex].SkillLoopPlay(m_PlayerAttackSkill, BattleConst.eAction.VICTIM);
            }
        }
        // エネミーの攻撃
        else
        {
            // カメラ処理
            m_BattleCamera.SkillLoopPlay(m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY);

            // レスラー処理
            this.skillLoopPlay(m_EnemyAttackSkill, BattleConst.eCharaType.ENEMY);

            // ２軍アピール発動時
            if (m_EnemySkillSlot == 11)
            {
                // This is the enemy mirror: the enemy's next wrestler supports and the player's
                // next wrestler is the victim in the loop animation.
                int playerIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.PLAYER);
                int enemyIndex = this.getNextWrestlerIndex(BattleConst.eCharaType.ENEMY);

                m_Wrestler[enemyIndex].SkillLoopPlay(m_EnemyAttackSkill, BattleConst.eAction.SUPORT);
                m_Wrestler[playerIndex].SkillLoopPlay(m_EnemyAttackSkill, BattleConst.eAction.VICTIM);
            }
        }

        // フェーズ変更
        m_Phase = ePhase.SKILL_LOOP_ANIM_WAIT;
    }

    /// <summary>
    /// フェーズ処理：必殺技ループアニメ演出終了待ち
    /// スキル演出の終了を待ち、次フェーズへ進める
    /// </summary>
    private void phaseSkillLoopAnimWait()
    {
        // ダメージゲージの変動開始
        this.startDamageGauge();

        // カメラ処理、レスラー処理の確認
        if (this.isSkillLoopAnim() == false)
        {
             // フェーズ変更
            m_Phase = ePhase.FALL_BIFURCATION;

            // 技アニメ終了SE
            MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_002); // SE_BC_002
        }
    }

    /// <summary>
    /// フェーズ処理：フォール（ギブアップ）判定分岐
    /// 技によって、スリーカウント、ギブアップ処理に分岐させる
    /// </summary>
    private void phaseFallBifurcation()
    {
        // ボスが即死になってるかを判定
        if (m_BossCondition == 1)
        {
            // 部位破壊状況
            int res = m_BattleHpBar.GetEnemyPartsBreak();
            // The sign of res encodes the state: positive means success, negative means failure
            // and zero means still in progress. The log uses these labels. A zero result changes
            // nothing in the branches below.
            string str = (res > 0 ? "成功" : (res < 0 ? "失敗" : "実行中"));
            Debug.Log("部位破壊状況チェック[" + res + "] 状態[" + str + "] 即死状態[" + m_EnemyDeathFlag + "] 即死移行[" + m_ChangeEnemyDeathTurnFlag + "]");

            // 部位破壊失敗
            if (res <= -1)
            {
                // 即死モード移行前フラグ
                m_ChangeEnemyDeathTurnFlag = (m_EnemyDeathFlag == true ? false : true);

                // The turn flag was set just above to the inverse of m_EnemyDeathFlag before that
                // flag is forced true. It is therefore true only on the failure that first turns
                // death mode on, and a later failure with death mode already on leaves it false.
                // Both death-mode timers restart from zero on every failure.
                m_ChangeEnemyDeathModeTime = 0.0f;
                m_ChangeEnemyDeathModeWait = 0.0f;
                m_EnemyDeathFlag = true;

                // アイコン演出
                m_SkillIcon.SetDeathMode(true);

                // パワー演出
                m_SkillPower.SetDeathMode(true);

                // AIに連絡
                m_BattleAi[m_EnemyWrestlerIndex].SetDeathMode(true);
                // Death mode is signalled together to the skill icons, the power display, the
                // enemy AI and the enemy wrestler, so they switch on the same frame.
                m_Wrestler[m_EnemyWrestlerIndex].SetDeathMode(true);
            }
            // 部位破壊成功
            else if (res >= 1)
            {
                // AI通常化
                m_BattleAi[m_EnemyWrestlerIndex].SetAbsoluteEscape(false);
            }
        }

        // The fall type is read again from the attack skill's record, on the same side rule
        // phaseSkillAnimWait used.
        BattleConst.eFallType fallType;

        // 攻撃側によってフォール判定参照先を変更
        if (m_AttackChara == BattleConst.eCharaType.PLAYER)
        {
            fallType = MonoSingleton<SkillInfo>.instance.GetData(m_PlayerAttackSkill).FallType;

            // ボーナスポイント用
            if (m_PlayerWrestlerIndex == 0)
            {
                // The player's slot is recorded for bonus points only when the active index is 0
                // or 1; any other index records nothing. The enemy slot is recorded whatever the
                // enemy index is.
                m_BonusPointData.SetPlayerUseSkillSlot(m_PlayerSkillSlot);
            }
            else if (m_PlayerWrestlerIndex == 1)
            {
                m_BonusPointData.SetPlayerTagUseSkillSlot(m_PlayerSkillSlot);
            }
        }
        else
        {
            fallType = MonoSingleton<SkillInfo>.instance.GetData(m_EnemyAttackSkill).FallType;

            // ボーナスポイント用
            m_BonusPointData.SetEnemyUseSkillSlot(m_EnemySkillSlot);
        }

        // フォール判定で分岐
        switch (fallType)
        {
            // グラップ
            case BattleConst.eFallType.CLUTCH:
                // ２人目のレスラーを手前に出す
                this.setSubWrestlerPosition();

                // A grapple-type skill leads to a pinfall only when the defender's stamina ratio
                // is 20.0 or less and m_ReverseFlag is false. For example, 20.0 pins and 20.5 does
                // not.
                if (m_AttackChara == BattleConst.eCharaType.PLAYER)
                {
                    if ((m_Wrestler[m_EnemyWrestlerIndex].GetStaminaRatio() <= 20.0f) && (m_ReverseFlag == false))
                    {
                        // カメラ処理
                        m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.PIN_FALL, BattleConst.eCharaType.PLAYER);
                        // レスラー処理
                        this.commonPlay(BattleConst.eCommonAnim.PIN_FALL, BattleConst.eCharaType.PLAYER);

                        // フェーズ変更
                        m_ThreeCountPhase = ePhaseThreeCount.FALL_ANIM_WAIT;
                        // Setting m_Phase here is also how the check below learns that a pin
                        // started, so the grapple reset is skipped for a pinned defender.
                        m_Phase = ePhase.THREE_COUNT;
                    }
                }
                else
                {
                    if ((m_Wrestler[m_PlayerWrestlerIndex].GetStaminaRatio() <= 20.0f) && (m_ReverseFlag == false))
                    {
                        // カメラ処理
                        m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.PIN_FALL, BattleConst.eCharaType.ENEMY);
                        // レスラー処理
                        this.commonPlay(BattleConst.eCommonAnim.PIN_FALL, BattleConst.eCharaType.ENEMY);

                        // フェーズ変更
                        m_ThreeCountPhase = ePhaseThreeCount.FALL_ANIM_WAIT;
                        m_Phase = ePhase.THREE_COUNT;
                    }
                }

                // ピンフォールじゃない場合は、次に進む
                if (m_Phase != ePhase.THREE_COUNT)
                {
                    // 即死モード移行前なら、即死モード切替へ
                    if (m_ChangeEnemyDeathTurnFlag == true)
                    {
                        // フェーズ変更
                        m_Phase = ePhase.CHANGE_DEATH_MODE;
                        // Returning here leaves the grapple camera, icon and power reset below
                        // undone on this pass. That path is taken only right after death mode
                        // first switched on.
                        return;
                    }

                    // カメラ処理
                    m_BattleCamera.CommonPlay(BattleCamera.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);
                    // レスラー処理
                    this.commonPlay(BattleConst.eCommonAnim.GRAP, BattleConst.eCharaType.PLAYER);

                    // アイコン用
                    m_SkillIcon.IconResetPos(false);

                    // パワー用
                    m_SkillPower.PowerReset();
                    // The power display is rebuilt for the three skill indices 0 to 2 of both
                    // active wrestlers. Each entry takes the wrestler's damage truncated to int
                    // and the attack attribute of the skill at the same index.
                    for (int i = 0; i < 3; ++i)
                    {
                        // プレイヤーのスキルパワー表示
                        m_SkillPower.SetPower(BattleConst.eCharaType.PLAYER, i,
                            (int)m_Wrestler[m_PlayerWrestlerIndex].GetDamage(i),
                            MonoSingleton<SkillInfo>.instance.GetData(m_Wrestler[m_PlayerWrestlerIndex].GetSkillId(i)).AttackAttribute,
                            false);

                        // エネミーのスキルパワー表示
                        m_SkillPower.SetPower(BattleConst.eCharaType.ENEMY, i,
                            (int)m_Wrestler[m_EnemyWrestlerIndex].GetDamage(i),
                            MonoSingleton<SkillInfo>.instance.GetData(m_Wrestler[m_EnemyWrestlerIndex].GetSkillId(i)).AttackAttribute,
                            false);
                    }

                    // タッグパワー用
                    if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
                    {
                        // When NetworkMatch_Mode is 1, the two-platoon power is read from damage
                        // index 11 of wrestlers 0 and 2, which are fixed indices whichever
                        // wrestlers are active. SwapTagTeamEscapePowerUpCount runs before those
                        // values are read.
                        this.SwapTagTeamEscapePowerUpCount();

                        // プレイヤーの控えのスキルパワー表示
                        int playerWrestlerPower = (int)m_Wrestler[0].GetDamage(11);
                        m_SkillPower.SetPowerTwoPlatoons(BattleConst.eCharaType.PLAYER, playerWrestlerPower);

                        // エネミーの控えのスキルパワー表示
                        int enemyWrestlerPower = (int)m_Wrestler[2].GetDamage(11);
                        m_SkillPower.SetPowerTwoPlatoons(BattleConst.eCharaType.ENEMY, enemyWrestlerPower);
                    }

                    m_GrapLoopAnim = 0;

                    // フェーズ変更
                    m_Phase = ePhase.GRAP_WAIT;
                }
                break;

                // ピンフォール（スリーカウント）
            case BattleConst.eFallType.PINFALL:
                // フェーズ変更
                m_ThreeCountPhase = ePhaseThreeCount.FALL_ANIM_WAIT;
                // PINFALL skips the stamina and reversal test that CLUTCH applies and enters the
                // three count at its FALL_ANIM_WAIT sub-phase.
                m_Phase = ePhase.THREE_COUNT;
                break;

                // ギブアップ
            case BattleConst.eFallType.GIVEUP:
                // フェーズ変更
                m_GiveupPhase = ePhaseGiveup.GIVEUP_START;
                // GIVEUP starts its own sub-phase at GIVEUP_START. A fall type outside these three
                // cases leaves m_Phase as it was.
                m_Phase = ePhase.GIVEUP;
                break;
        }
    }
}
