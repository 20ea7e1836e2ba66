/*
 * Decides an AI wrestler's actions in a battle: which of three skill slots to use, whether it
 * escapes a special skill, whether it reverses, and in tag mode the tag-cut checks. Callers push
 * state in through the setters (stamina, skill counts and IDs, escape tuning, tag figures) and
 * then call GetSlot, CheckEscape or GetBossEscape, GetReverse and the tag checks. These roll
 * UnityEngine.Random against thresholds taken from that state. GetSlot tries the tag rules first,
 * then GetSlotUseSpecialSkill when a special slot is set, then per-type weight tables indexed by a
 * counter that wraps after ten picks. Escape counters and gatsu points are changed by the escape
 * queries themselves, so the order of calls shifts later odds.
 */
using UnityEngine;

public class BattleAI
{
    /// <summary>
    /// Row count of the four weight tables; GetSlot wraps m_BattleCount back to 0 on reaching it,
    /// so the row index stays 0 to 9.
    /// </summary>
    private const int AI_TABLE_MAX = 10;

    /// <summary>
    /// Weights for slots 0, 1 and 2 that GetSlot uses for the STRONG type; the row is
    /// m_BattleCount, so the weights change from pick to pick in a fixed cycle of ten.
    /// </summary>
    private int[,] m_StrongTable = new int[10, 3]
    {
        { 40, 30, 30 },
        { 40, 30, 30 },
        { 10, 10, 80 },
        { 20, 40, 40 },
        { 30, 50, 20 },
        { 15, 15, 70 },
        { 20, 20, 60 },
        { 20, 30, 50 },
        { 30, 30, 40 },
        { 30, 30, 40 }
    };

    /// <summary>
    /// Weights GetSlot reads for the SUBMISSION type, indexed the same way as m_StrongTable.
    /// </summary>
    private int[,] m_ShootTable = new int[10, 3]
    {
        { 30, 40, 30 },
        { 40, 30, 30 },
        { 10, 10, 90 },
        { 30, 40, 30 },
        { 40, 30, 30 },
        { 10, 20, 70 },
        { 20, 30, 50 },
        { 30, 20, 50 },
        { 10, 20, 70 },
        { 30, 20, 50 }
    };

    /// <summary>
    /// Weights GetSlot reads for the STRIKE type.
    /// </summary>
    private int[,] m_LuchaTable = new int[10, 3]
    {
        { 30, 40, 30 },
        { 40, 30, 30 },
        { 20, 30, 50 },
        { 30, 40, 30 },
        { 40, 30, 30 },
        { 20, 30, 50 },
        { 30, 40, 30 },
        { 40, 30, 30 },
        { 20, 30, 50 },
        { 30, 40, 30 }
    };

    /// <summary>
    /// Weights GetSlot reads for the POWER type.
    /// </summary>
    private int[,] m_PowerTable = new int[10, 3]
    {
        { 10, 50, 40 },
        { 10, 40, 50 },
        { 10, 10, 90 },
        { 10, 50, 40 },
        { 10, 40, 50 },
        { 10, 10, 90 },
        { 10, 50, 40 },
        { 10, 40, 50 },
        { 10, 10, 90 },
        { 30, 30, 40 }
    };

    // パラメータ
    private int[] m_SkillID;
    /// <summary>
    /// Remaining uses per slot. GetSlot decrements the chosen slot and clamps it at zero, and it
    /// rejects any drawn slot whose count is zero or less.
    /// </summary>
    private int[] m_SkillCount;
    /// <summary>
    /// Row into the weight tables; it advances only when GetSlot returns a slot from 0 to 2, not on
    /// its early returns of 2, 3, 10 or 11.
    /// </summary>
    private int m_BattleCount;
    private BattleConst.eWrestlerType m_WrestlerType;
    /// <summary>
    /// Percent compared against bands in GetReverse, GetTagCut, GetTagTouchCut and GetSlot.
    /// </summary>
    private float m_StaminaRatio;
    /// <summary>
    /// Escape counter shared by CheckEscape, GetBossEscape, Add_EscapeCount, the tag rules and the
    /// special-skill damage score; CheckEscape also resets it to 0.
    /// </summary>
    private int m_EscapeCount;
    /// <summary>
    /// Percent chance of a boss escape in GetBossEscape; each success scales it by 0.7 and
    /// truncates it to int, so the odds fall with every escape.
    /// </summary>
    private int m_GatsuPoint;
    private int m_DefGatsuPoint; // 保存用ガッツPt
    /// <summary>
    /// Number of guaranteed escapes in CheckEscape; SetBossGatsuPoint sets it from gatsu and
    /// Dec_EscapeCertifyPoint lowers it.
    /// </summary>
    private int m_EscapeCertifyPoint;

    /// <summary>
    /// At turn 1 or earlier, GetSlot's tag-rule roll for 10 has zero chance.
    /// </summary>
    private int m_Turn;

    // タッグ時のパラメータ
    private int m_TagWrestlerMemberIndex;
    /// <summary>
    /// Stamina percent that GetSlot's tag rules compare with m_StaminaRatio.
    /// </summary>
    private float m_TagStaminaRatio;
    private int m_TagEscapeCount;
    /// <summary>
    /// Bonds threshold value: at 2 it enables GetSlot's roll for 10, at 3 the tag cuts, and at 5
    /// the roll for 11 and the 60 percent chance in GetTagCut.
    /// </summary>
    private int m_TagBondsPoint;
    private int m_TagTwoPlatoonsDamage;

    private int m_TagPlayerBondsPoint;
    private int m_TagPlayerTwoPlatoonsDamage;

    private float m_TagEnemyStaminaRatio;
    private float m_TagEnemyPartnerStaminaRatio;
    private int m_TagEnemyEscapeCount;
    private int m_TagEnemyPartnerEscapeCount;
    /// <summary>
    /// GetSlot checks only whether this is zero or less; if so, the chance of 11 becomes 100 and
    /// the chance of 10 becomes 0.
    /// </summary>
    private float m_TagEnemyTotalSkillPoint;

    private int m_ReverseCount;
    private bool m_AbsoluteReverse;
    private bool m_AbsoluteEscape;
    /// <summary>
    /// -1 means no special slot, and GetSlot then skips GetSlotUseSpecialSkill.
    /// </summary>
    private int m_SpecialSkillSlot;
    private bool m_SpecialSkillTurn;
    /// <summary>
    /// GetSlot halves some tag-rule chances when this equals 10.
    /// </summary>
    private int m_PrevSlot;
    private int m_TouchCutCount;
    private int m_PlayerSkillID;
    private int m_PlayerSkillDamage;
    /// <summary>
    /// Set by Set_NotEscape; it makes CheckEscape, GetBossEscape, GetEnableTagCut and GetTagCut
    /// return false and GetEscapeFlag return true.
    /// </summary>
    private bool m_CantEscape;
    /// <summary>
    /// When true, GetSlot returns 2 before any other rule and both escape checks succeed.
    /// </summary>
    private bool m_EnemyDeathFlag;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BattleAI()
    {
        // パラメータを初期化
        m_SkillID = new int[3];
        m_SkillCount = new int[3];
        for (int i = 0; i < 3; ++i)
        {
            m_SkillID[i] = 0;
            m_SkillCount[i] = 0;
        }
        m_BattleCount = 0;
        m_WrestlerType = BattleConst.eWrestlerType.STRONG;
        // Full stamina, so GetReverse returns false until SetStaminaRatio lowers it below 90.
        m_StaminaRatio = 100.0f;
        m_EscapeCount = 0;
        m_GatsuPoint = 0;
        m_DefGatsuPoint = 0;
        m_ReverseCount = 0;
        m_AbsoluteReverse = false;
        m_AbsoluteEscape = false;
        // -1 keeps GetSlot on the table path until SetSpecialSkillSlot is called.
        m_SpecialSkillSlot = -1;
        m_SpecialSkillTurn = false;
        m_PrevSlot = 0;
        m_TouchCutCount = 0;
        m_PlayerSkillID = 0;
        m_PlayerSkillDamage = 0;
        // One guaranteed escape in CheckEscape until SetBossGatsuPoint changes it.
        m_EscapeCertifyPoint = 1;
        m_Turn = 0;

        // タッグ時のパラメータ
        m_TagWrestlerMemberIndex = 0;
        m_TagStaminaRatio = 0.0f;
        m_TagEscapeCount = 0;
        m_TagBondsPoint = 0;
        m_TagTwoPlatoonsDamage = 0;

        m_TagPlayerBondsPoint = 0;
        m_TagPlayerTwoPlatoonsDamage = 0;

        m_TagEnemyStaminaRatio = 0.0f;
        m_TagEnemyPartnerStaminaRatio = 0.0f;
        m_TagEnemyEscapeCount = 0;
        m_TagEnemyPartnerEscapeCount = 0;
        m_TagEnemyTotalSkillPoint = 0.0f;


        m_CantEscape = false;
        m_EnemyDeathFlag = false;
    }

    //////////////////////////////////////////

    /// <summary>
    /// スタミナ残量率のセット
    /// </summary>
    /// <param name="ratio">スタミナ残量率</param>
    public void SetStaminaRatio(float ratio)
    {
        m_StaminaRatio = ratio;
    }

    /// <summary>
    /// スキルカウントのセット
    /// </summary>
    /// <param name="slot">スロット番号</param>
    /// <param name="count">セットするカウント数</param>
    public void SetSkillCount(int slot, int count)
    {
        // Slots of 3 or more are ignored, since only three slots exist.
        if (slot >= 3) { return; }
        m_SkillCount[slot] = count;
    }

    /// <summary>
    /// スキルカウントの取得
    /// </summary>
    /// <param name="slot">スロット番号</param>
    public int GetSkillCount(int slot)
    {
        // Slots of 3 or more read as zero.
        if (slot >= 3) { return 0; }
        return m_SkillCount[slot];
    }

    /// <summary>
    /// 個人別のスロットテーブルをセットする
    /// </summary>
    /// <param name="type">選手のタイプ</param>
    public void SetWrestlerType(BattleConst.eWrestlerType type)
    {
        m_WrestlerType = type;
    }

    /// <summary>
    /// 死亡モードセット
    /// </summary>
    /// <param name="flag">true:死亡</param>
    public void SetDeathMode(bool flag)
    {
        m_EnemyDeathFlag = flag;
    }

    public void SetBossGatsuPoint(int gatsu)
    {
        // m_GatsuPoint is the working copy that escapes shrink; m_DefGatsuPoint keeps the value
        // passed in.
        m_DefGatsuPoint = gatsu;
        m_GatsuPoint = m_DefGatsuPoint;
        m_EscapeCertifyPoint = 1;
        // Maps gatsu to guaranteed escapes: below 40 gives 1, 40 to 59 gives 2, 60 to 149 gives 3,
        // and 150 or more gives 4; for example 75 gives 3.
        if (m_GatsuPoint < 40) { m_EscapeCertifyPoint = 1; }
        else if (m_GatsuPoint < 60) { m_EscapeCertifyPoint = 2; }
        else if (m_GatsuPoint < 150) { m_EscapeCertifyPoint = 3; }
        else { m_EscapeCertifyPoint = 4; }
    }

    public void SetTurn(int turn) { m_Turn = turn; }

    /// <summary>
    /// Stores the tag match figures used by the rule checks; skillPoint is kept as a float.
    /// </summary>
    public void SetTagParam(int index, float ratio, int escape, int bonds, int playerBonds, float tagRatio, float tagPartnerRatio, int tagEscape, int tagPartnerEscape, int skillPoint)
    {
        m_TagWrestlerMemberIndex = index;
        m_TagStaminaRatio = ratio;
        m_TagEscapeCount = escape;
        m_TagBondsPoint = bonds;

        m_TagPlayerBondsPoint = playerBonds;

        m_TagEnemyStaminaRatio = tagRatio;
        m_TagEnemyPartnerStaminaRatio = tagPartnerRatio;
        m_TagEnemyEscapeCount = tagEscape;
        m_TagEnemyPartnerEscapeCount = tagPartnerEscape;
        m_TagEnemyTotalSkillPoint = skillPoint;
    }

    public void SetTagBonds(int bonds) { m_TagBondsPoint = bonds; }

    /// <summary>
    /// タッグ戦時2対1アドバンテージパラメータのセット
    /// </summary>
    public void SetTagTwoPlatoonsDamage(int damage, int playerDamage)
    {
        // GetSlot compares these two; when the first is higher, the chance of returning 11 can be
        // 80.
        m_TagTwoPlatoonsDamage = damage;
        m_TagPlayerTwoPlatoonsDamage = playerDamage;
    }


    /// <summary>
    /// 必殺技エスケープパラメータの取得
    /// </summary>
    public bool GetEscapeFlag()
    {
        // Reports only the lock set by Set_NotEscape.
        if (m_CantEscape) { return true; }
        return false;
    }

    /// <summary>
    /// ボス用エスケープパラメータの取得
    /// </summary>
    public bool GetBossEscape()
    {
        // The lock outranks the absolute-escape and death flags, and those outrank the counter
        // rules.
        if (m_CantEscape) { return false; }

        if (m_AbsoluteEscape)
        {
            ++m_EscapeCount;
            return true;
        }

        if (m_EnemyDeathFlag)
        {
            ++m_EscapeCount;
            return true;
        }

        // The first escape always succeeds, whatever the gatsu.
        if (m_EscapeCount == 0)
        {
            ++m_EscapeCount;
            return true;
        }
        // From five escapes on, this method no longer lets the boss escape.
        if (m_EscapeCount >= 5)
        {
            return false;
        }

        // The int Range gives 0 to 99, so a gatsu of 100 or more always succeeds and a gatsu of 0
        // never does.
        int rand = Random.Range(0, 100);
        if (rand < m_GatsuPoint)
        {
            ++m_EscapeCount;
            // Same decay as Add_EscapeCount: 70 percent, truncated toward zero.
            m_GatsuPoint = (int)(m_GatsuPoint * 0.7f);
            return true;
        }
        return false;
    }

    /// <summary>
    /// タッグカット申請
    /// </summary>
    public bool GetEnableTagCut()
    {
        if (m_CantEscape) { return false; }
        // Both tag-cut checks need network match mode 1 and a bonds value of at least 3.
        if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 && m_TagBondsPoint >= 3)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// タッグカット申請
    /// </summary>
    public bool GetTagCut()
    {
        if (m_CantEscape) { return false; }
        if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 && m_TagBondsPoint >= 3)
        {
            float gepercent = 0.0f;

            // Chance in percent: 60 at a bonds value of 5 or more; otherwise it depends on own
            // stamina, with 5 at 50 or above, 10 from 20 up to 50, and 20 below 20.
            if (m_TagBondsPoint >= 5)
            {
                gepercent = 60.0f;
            }
            else if (m_StaminaRatio >= 50.0f)
            {
                gepercent = 5.0f;
            }
            else if (m_StaminaRatio >= 20.0f)
            {
                gepercent = 10.0f;
            }
            else
            {
                gepercent = 20.0f;
            }
            float rand = Random.Range(0.0f, 100.0f);
            if (rand < gepercent)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// タッグカット申請
    /// </summary>
    public bool GetTagTouchCut()
    {
        // Drawn before the mode check; an int from 0 to 99 compared with a float percent.
        int rand = Random.Range(0, 100);
        if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
        {
            // The base of 10 stays when none of the escape or stamina rules below matches.
            float gepercent = 10.0f;

            if (m_TagBondsPoint >= 3)
            {
                bool bEscape = true;
                // When the enemy has escaped at least two more times than its partner, own escape
                // count sets the chance directly (40, 50, 60 or 80) and the scaling below is
                // skipped.
                if (m_TagEnemyEscapeCount >= m_TagEnemyPartnerEscapeCount + 2)
                {
                    gepercent = 80.0f;
                    if (m_EscapeCount >= 2) { gepercent = 40.0f; }
                    else if (m_EscapeCount == 1) { gepercent = 50.0f; }
                    else if (m_EscapeCount == 0 && m_StaminaRatio < 50.0f) { gepercent = 60.0f; }
                    bEscape = false;
                }
                else if (m_TagEnemyEscapeCount == m_TagEnemyPartnerEscapeCount + 1)
                {
                    gepercent = 60.0f;
                }
                else if (m_TagEnemyStaminaRatio < m_TagEnemyPartnerStaminaRatio - 70.0f)
                {
                    gepercent = 40.0f;
                }
                else if (m_TagEnemyStaminaRatio < m_TagEnemyPartnerStaminaRatio - 30.0f)
                {
                    gepercent = 30.0f;
                }
                else if (m_TagEnemyStaminaRatio < m_TagEnemyPartnerStaminaRatio)
                {
                    gepercent = 20.0f;
                }

                if (bEscape == true)
                {
                    // Scales the chance to a quarter, a half or three quarters as own escapes fall
                    // from 2 or more to 0; for example 60 with one escape becomes 30.
                    if (m_EscapeCount >= 2) { gepercent = gepercent * 1.0f / 4.0f; }
                    else if (m_EscapeCount == 1) { gepercent = gepercent * 2.0f / 4.0f; }
                    else if (m_EscapeCount == 0 && m_StaminaRatio < 50.0f) { gepercent = gepercent * 3.0f / 4.0f; }
                }
                // A bonds value of 3 subtracts 10, 4 leaves the chance as it is, and 5 or more
                // adds 10. Continuing the example, 30 at bonds 5 becomes 40, so rand 0 to 39
                // succeeds; the base 10 at bonds 3 drops to 0 and never fires.
                int bondsPoint = m_TagBondsPoint - 3;
                if (bondsPoint <= 0) { gepercent = gepercent - 10.0f; }
                else if (bondsPoint == 1)
                {
                }
                else
                {
                    gepercent = gepercent + 10.0f;
                }

                if (rand < gepercent)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// タッグ戦時の対戦相手のタッチカット申請回数を追加
    /// </summary>
    public void AddTagTouchCut()
    {
        ++m_TouchCutCount;
    }

    /// <summary>
    /// 必殺技後の脱出証明ポイント査定
    /// </summary>
    public void Dec_EscapeCertifyPoint()
    {
        // Clamped at zero; CheckEscape then has no guaranteed escapes, so at count 0 it flips a
        // coin and any higher count fails and resets.
        --m_EscapeCertifyPoint;
        if (m_EscapeCertifyPoint < 0 ) { m_EscapeCertifyPoint = 0; }
    }

    /// <summary>
    /// 脱出禁止にする
    /// </summary>
    public void Set_NotEscape()
    {
        // A count of 5 also trips the cap in GetBossEscape.
        m_EscapeCount = 5;
        m_CantEscape = true;
    }

    /// <summary>
    /// ボス用脱出回数チェック
    ///	脱出できた時に脱出回数を追加する
    /// </summary>
    public void Add_EscapeCount()
    {
        ++m_EscapeCount;
        // Same truncating 70 percent decay as a success inside GetBossEscape, for escapes resolved
        // outside it.
        m_GatsuPoint = (int)(m_GatsuPoint * 0.7f);
    }

    /// <summary>
    /// 必殺技脱出回数取得
    /// </summary>
    public int Get_EscapeCount()
    {
        return m_EscapeCount;
    }

    /// <summary>
    /// 脱出証明ポイント取得
    /// </summary>
    public int Get_EscapeCertifyCount()
    {
        return m_EscapeCertifyPoint;
    }

    /// <summary>
    /// 脱出できるかチェック
    /// </summary>
    public bool CheckEscape()
    {
        // The lock is checked before the absolute-escape and death flags.
        if (m_CantEscape) { return false; }
        if (m_AbsoluteEscape)
        {
            ++m_EscapeCount;
            return true;
        }
        if (m_EnemyDeathFlag)
        {
            ++m_EscapeCount;
            return true;
        }
        // Below the certify point an escape is guaranteed; for example, with a certify point of 2
        // the first two calls succeed as the count goes 0 to 1 to 2.
        if (m_EscapeCount < m_EscapeCertifyPoint)
        {
            ++m_EscapeCount;
            return true;
        }

        // Five or more escapes fails and resets the count to 0, so the next call starts a new run
        // of guaranteed escapes.
        if (m_EscapeCount >= 5)
        {
            m_EscapeCount = 0;
            return false;
        }

        // One past the certify point also fails and resets; continuing the example, after a third
        // escape brings the count to 3, the next call fails and the count returns to 0.
        if (m_EscapeCount >= m_EscapeCertifyPoint+1)
        {
            m_EscapeCount = 0;
            return false;
        }

        // Reached only when the count equals the certify point: even odds, and a failure leaves
        // the count unchanged, so the next call flips again.
        int rand = Random.Range(0, 2);
        if (rand == 0)
        {
            ++m_EscapeCount;
            return true;
        }
        return false;
    }

    /// <summary>
    /// スタミナ残量率に応じたリバース判定
    /// </summary>
    public bool GetReverse()
    {
        bool rev = false;

        // The absolute flag overrides the one-reverse limit below.
        if (m_AbsoluteReverse)
        {
            return true;
        }

        // Once AddReverse has been called, this returns false unless the absolute flag is set.
        if (m_ReverseCount > 0)
        {
            return rev;
        }

        // The chance rises 10 points for each 10-point stamina band below 90; for example, stamina
        // 45 lies in the 40 to 50 band and reverses on half the rolls.
        if (m_StaminaRatio > 90.0f)
        {
            rev = false;
        }
        else if (m_StaminaRatio < 90.0f && m_StaminaRatio > 80.0f)
        {
            float rand = Random.Range(0.0f, 100.0f);
            if (rand < 10.0f)
            {
                rev = true;
            }
        }
        else if (m_StaminaRatio < 80.0f && m_StaminaRatio > 70.0f)
        {
            float rand = Random.Range(0.0f, 100.0f);
            if (rand < 20.0f)
            {
                rev = true;
            }
        }
        else if (m_StaminaRatio < 70.0f && m_StaminaRatio > 60.0f)
        {
            float rand = Random.Range(0.0f, 100.0f);
            if (rand < 30.0f)
            {
                rev = true;
            }
        }
        else if (m_StaminaRatio < 60.0f && m_StaminaRatio > 50.0f)
        {
            float rand = Random.Range(0.0f, 100.0f);
            if (rand < 40.0f)
            {
                rev = true;
            }
        }
        else if (m_StaminaRatio < 50.0f && m_StaminaRatio > 40.0f)
        {
            float rand = Random.Range(0.0f, 100.0f);
            if (rand < 50.0f)
            {
                rev = true;
            }
        }
        else if (m_StaminaRatio < 40.0f && m_StaminaRatio > 30.0f)
        {
            float rand = Random.Range(0.0f, 100.0f);
            if (rand < 60.0f)
            {
                rev = true;
            }
        }
        else if (m_StaminaRatio < 30.0f && m_StaminaRatio > 20.0f)
        {
            float rand = Random.Range(0.0f, 100.0f);
            if (rand < 70.0f)
            {
                rev = true;
            }
        }
        else if (m_StaminaRatio < 20.0f && m_StaminaRatio > 10.0f)
        {
            float rand = Random.Range(0.0f, 100.0f);
            if (rand < 80.0f)
            {
                rev = true;
            }
        }
        else if (m_StaminaRatio < 10.0f)
        {
            float rand = Random.Range(0.0f, 100.0f);
            if (rand < 90.0f)
            {
                rev = true;
            }
        }

        return rev;
    }

    /// <summary>
    /// Raising the count above zero stops GetReverse from rolling again.
    /// </summary>
    public void AddReverse()
    {
        ++m_ReverseCount;
    }

    public void SetAbsoluteReverse(bool flag)
    {
        m_AbsoluteReverse = flag;
    }

    public void SetAbsoluteEscape(bool flag)
    {
        m_AbsoluteEscape = flag;
    }

    public void SetSpecialSkillSlot(int slot)
    {
        m_SpecialSkillSlot = slot;
    }

    public void SetSkillID(int slot, int id)
    {
        if (slot >= 3) { return; }
        m_SkillID[slot] = id;
    }

    /// <summary>
    /// The player's skill and damage feed the special-skill cancel check in GetSlotUseSpecialSkill.
    /// </summary>
    public void SetPlayerSkill(int skill, int damage)
    {
        m_PlayerSkillID = skill;
        m_PlayerSkillDamage = damage;
    }

    public void SetSpecialSkillTurn(bool flag)
    {
        m_SpecialSkillTurn = flag;
    }

    public void SetPrevSlot(int slot)
    {
        m_PrevSlot = slot;
    }

    /// <summary>
    /// 決定スロットを取得する
    /// </summary>
    /// <returns></returns>
    public int GetSlot()
    {
        int max = 0;
        int rand = 0;
        int[] percent = new int[3];
        for (int i = 0; i < 3; ++i)
        {
            max += m_SkillCount[i];
        }

        // Death mode returns 2 before anything else, without spending a skill use or advancing
        // m_BattleCount.
        if (m_EnemyDeathFlag)
        {
            return 2;
        }

        // Returns 3 when the three counts sum to zero or less, before the tag and special rules.
        if (max <= 0)
        {
            return 3;
        }

        // In network match mode 1 the tag rules may return 11 or 10 instead of a slot; neither
        // return spends a skill use.
        if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
        {
            if (m_TagBondsPoint >= 5)
            {
                // Chance of 11: 100 if the enemy skill points are zero or less, else 90 if the
                // player bonds are below 5, else 80 if own two-on-one damage exceeds the player's,
                // else 60.
                int wazainslot = 60;
                if (m_TagEnemyTotalSkillPoint <= 0.0f) { wazainslot = 100; }
                else if (m_TagPlayerBondsPoint < 5) { wazainslot = 90; }
                else if (m_TagTwoPlatoonsDamage > m_TagPlayerTwoPlatoonsDamage) { wazainslot = 80; }

                rand = Random.Range(0, 100);
                if (rand < wazainslot)
                {
                    return 11;
                }
            }
            if (m_TagBondsPoint >= 2)
            {
                // Chance of 10 starts at 10 and changes with the turn, the enemy skill points, and
                // the escape and stamina comparisons; for example, two more own escapes than tag
                // escapes with m_TagStaminaRatio 30 gives 100, a sure 10.
                int rnd = 10;
                if (m_Turn <= 1)
                {
                    rnd = 0;
                }
                else if (m_TagEnemyTotalSkillPoint <= 0.0f)
                {
                    rnd = 0;
                }
                else if (m_EscapeCount == 0 && m_TagEscapeCount == 0)
                {
                    if (m_StaminaRatio <= m_TagStaminaRatio - 60.0f) { rnd = 70; }
                    else if (m_StaminaRatio <= m_TagStaminaRatio - 30.0f) { rnd = 20; }

                    // Halved when the previous result was 10, which lowers the odds of a repeat.
                    if (m_PrevSlot == 10) { rnd /= 2; }
                }
                else if (m_EscapeCount >= m_TagEscapeCount + 2)
                {
                    if (m_TagStaminaRatio >= 20.0f) { rnd = 100; }
                    else { rnd = 60; }
                }
                else if (m_EscapeCount > m_TagEscapeCount)
                {
                    if (m_TagStaminaRatio >= 50.0f) { rnd = 80; }
                    else { rnd = 25; }

                    if (m_PrevSlot == 10) { rnd /= 2; }
                }
                else if (m_EscapeCount < m_TagEscapeCount)
                {
                    rnd = 3;
                }

                rand = Random.Range(0, 100);
                if (rand < rnd)
                {
                    return 10;
                }
            }
        }

        int slot = -1;

        // When the special path returns a slot, that slot's use is spent and the table row
        // advances, just as on the table path.
        if (m_SpecialSkillSlot >= 0)
        {
            slot = GetSlotUseSpecialSkill();
            if (slot >= 0)
            {
                --m_SkillCount[slot];
                if (m_SkillCount[slot] < 0) { m_SkillCount[slot] = 0; }
                ++m_BattleCount;
                if( m_BattleCount >= AI_TABLE_MAX )
                {
                    m_BattleCount = 0;
                }
                return slot;
            }
        }

        // Copies the weight row for the current type and m_BattleCount.
        switch (m_WrestlerType)
        {
            case BattleConst.eWrestlerType.STRONG:
                for (int i = 0; i < 3; ++i)
                {
                    percent[i] = m_StrongTable[m_BattleCount, i];
                }
                break;

            case BattleConst.eWrestlerType.SUBMISSION:
                for (int i = 0; i < 3; ++i)
                {
                    percent[i] = m_ShootTable[m_BattleCount, i];
                }
                break;

            case BattleConst.eWrestlerType.STRIKE:
                for (int i = 0; i < 3; ++i)
                {
                    percent[i] = m_LuchaTable[m_BattleCount, i];
                }
                break;

            case BattleConst.eWrestlerType.POWER:
                for (int i = 0; i < 3; ++i)
                {
                    percent[i] = m_PowerTable[m_BattleCount, i];
                }
                break;
        }

        // Cumulative draw: with STRONG row 0 (40, 30, 30), rand 55 fails 40 > 55 and then picks
        // slot 1 since 30 > 15; rand 85 reaches the third test, 30 > 15, and picks slot 2. A drawn
        // slot with no uses left is discarded and drawn again.
        while (slot == -1)
        {
            rand = Random.Range(0, 100);
            if (percent[0] > rand)
            {
                slot = 0;
            }
            else if (percent[1] > rand - percent[0])
            {
                slot = 1;
            }
            else if (percent[2] > rand - (percent[0] + percent[1]))
            {
                slot = 2;
            }

            if (m_SkillCount[slot] <= 0)
            {
                slot = -1;
            }
        }

        --m_SkillCount[slot];
        if (m_SkillCount[slot] < 0) { m_SkillCount[slot] = 0; }

        // The wrap keeps the row index within 0 to 9.
        ++m_BattleCount;
        if (m_BattleCount >= AI_TABLE_MAX)
        {
            m_BattleCount = 0;
        }

        return slot;
    }

    /// <summary>
    /// 必殺技を使用する可能性がある場合のスロット取得
    /// </summary>
    /// <returns></returns>
    private int GetSlotUseSpecialSkill()
    {
        int slot = -1;	// 行動スロット判定
        int rand;			// 乱数
        if (m_SpecialSkillSlot >= 0)
        {
            rand = Random.Range(0, 100);
            // On a special turn, 90 percent of rolls pick the special slot if it has a use left;
            // otherwise -1 sends GetSlot back to the tables.
            if (m_SpecialSkillTurn)
            {
                if (rand < 90 && m_SkillCount[m_SpecialSkillSlot] >= 1)
                {
                    slot = m_SpecialSkillSlot;

                    // 相性テーブル
                    float[,] danmage = new float[4, 4]
                    {
                        //    必   相   切   打
                        { 1.0f, 1.0f, 1.2f, 1.0f},	// そのまま
                        { 1.2f, 1.0f, 1.0f, 1.0f},// 麻痺分　自重分は必殺でキャンセル
                        { 1.0f, 1.2f, 1.0f, 1.0f},// 怯み
                        { 1.0f, 1.0f, 1.0f, 1.0f},// 怯み
                    };

                    SkillInfoData userSkillData = MonoSingleton<SkillInfo>.instance.GetData(m_PlayerSkillID);
                    SkillInfoData enemySkillData = MonoSingleton<SkillInfo>.instance.GetData(m_SkillID[slot]);

                    // Special damage is base × 1.5 × (1 + 0.1 × own escapes) × style rate ×
                    // matchup; for example, a base of 100 with 2 escapes gives 180 before the two
                    // rates.
                    float enemyDanmage = enemySkillData.Damage * 1.5f;
                    float score = 1.0f + (0.1f * (float)m_EscapeCount);
                    float enemyPat = BattleConst.GetStyleSkillRate((int)m_WrestlerType, (int)enemySkillData.AttackAttribute);
                    // Here the matrix row is the AI attribute and the column is the player's; the
                    // player's damage below uses it with the indices swapped.
                    float skillPat = danmage[(int)enemySkillData.AttackAttribute, (int)userSkillData.AttackAttribute];

                    // ダメージ
                    enemyDanmage = enemyDanmage * score;
                    enemyDanmage = enemyDanmage * enemyPat;
                    enemyDanmage = enemyDanmage * skillPat;

                    float tempDamage = m_PlayerSkillDamage * danmage[(int)userSkillData.AttackAttribute, (int)enemySkillData.AttackAttribute];

                    rand = Random.Range(0, 100);
                    // Fixed 60 percent chance of cancelling when the player's damage is not below
                    // the special damage.
                    int percent = 60;
                    // 必殺技キャンセル判定
                    // ダメージ判定をする
                    // 通常技を使用する場合のダメージが必殺技を上回る場合、確率で通常技で防御する
                    Debug.Log("必殺技ダメージ計算:必殺技Slot[" + m_SpecialSkillSlot + "] 必殺技ID[" + m_SkillID[slot] + "] 基本ダメ[" + enemySkillData.Damage + "] エスケープ回数[" + score + "] 上昇[" + score + "] スタイル[" + m_WrestlerType + "] 上昇[" + enemyPat + "] pl技属性[" + userSkillData.AttackAttribute + "] ai技属性[" + enemySkillData.AttackAttribute + "] 上昇[" + skillPat + "] 必殺技上昇[1.5] 実ダメージ[" + enemyDanmage + "]");
                    Debug.Log("必殺技キャンセルチェック:スロット技[" + m_SkillID[0] + ", " + m_SkillID[1] + ", " + m_SkillID[2] + "] pl技[" + m_PlayerSkillID + "] ai技[" + m_SkillID[slot] + "] plダメ[" + tempDamage + "] ai ダメ[" + enemyDanmage + "] ai style[" + m_WrestlerType + "] 乱数[" + rand + "] < " + percent + " で成立");
                    if (tempDamage >= enemyDanmage && rand < percent)
                    {
                        // 強弱テーブルと通常技回数を確認して弱い物からキャンセルする技を選択
                        float[] skilldanmage = new float[3]
                        {
                            MonoSingleton<SkillInfo>.instance.GetData(m_SkillID[0]).Damage,
                            MonoSingleton<SkillInfo>.instance.GetData(m_SkillID[1]).Damage,
                            MonoSingleton<SkillInfo>.instance.GetData(m_SkillID[2]).Damage
                        };

                        // Sorts the slot indices by skill damage, strongest first, so the last
                        // entry is the weakest slot.
                        int[] wazaDamage = new int[3] { 0, 1, 2 };
                        // ソート
                        for (int i = 0; i < 3; ++i)
                        {
                            for (int j = i + 1; j < 3; ++j)
                            {
                                if (skilldanmage[wazaDamage[i]] < skilldanmage[wazaDamage[j]])
                                {
                                    int temp = wazaDamage[i];
                                    wazaDamage[i] = wazaDamage[j];
                                    wazaDamage[j] = temp;
                                }
                            }
                        }

                        // 一番弱い技を使う
                        if (m_SkillCount[wazaDamage[2]] >= 1)
                        {
                            slot = wazaDamage[2];
                        }
                        Debug.Log("必殺技キャンセル:スロット技[" + m_SkillID[0] + ", " + m_SkillID[1] + ", " + m_SkillID[2] + "] 回数[" + m_SkillCount[0] + ", " + m_SkillCount[1] + ", " + m_SkillCount[2] + "] ダメージ[" + skilldanmage[0] + ", " + skilldanmage[1] + ", " + skilldanmage[2] + "] 強い順[" + wazaDamage[0] + " > " + wazaDamage[1] + " > " + wazaDamage[2] + "] 必殺スロット[" + m_SpecialSkillSlot + "] 最終的に選択した技スロット[" + slot + "]");
                    }
                }
            }
            else
            {
                // On other turns, 80 percent of rolls choose one of the two other slots, trying
                // the second if the first has no uses; for example, special slot 2 with offset 1
                // gives slot 0, and with offset 2 gives slot 1.
                if (rand < 80)
                {
                    rand = Random.Range(1, 3); // 1:+1, 2:+2
                    slot = (m_SpecialSkillSlot + rand) % 3;
                    if (m_SkillCount[slot] <= 0)
                    {
                        if (rand == 1) { rand = 2; }
                        else if (rand == 2) { rand = 1; }
                        slot = (m_SpecialSkillSlot + rand) % 3;
                        if (m_SkillCount[slot] <= 0)
                        {
                            // With both other slots empty, -1 makes GetSlot fall back to the
                            // tables.
                            slot = -1;
                        }
                    }
                }
            }
            return slot;
        }
        // -1 when no special slot is set.
        return -1;
    }
}
