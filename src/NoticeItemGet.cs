/*
 * Presents the reward notifications shown after a battle or on demand. A JSON reply is parsed into
 * bonus slots for stage clear, level up and achievements. A phase machine, stepped once per frame
 * from Update, plays each intro animation, grows a panel open, shows one item per touch and
 * finally raises a done flag that callers read through IsResult. The phase handlers share m_Scale
 * for the opening effect, m_WaitTime for intro timers and m_NextPhase as the return point after
 * each item window is dismissed. AnalyzeData must run before StartResult, or StartResult does
 * nothing. SetData must run before the network and result-panel phases, and SetOneShotBonus fills
 * the single slot that StartOneShotBonus then shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

// アイテム取得通知
public class NoticeItemGet : MonoBehaviour
{
    /// <summary>
    /// Indices into m_Sprite, where sprite i is built from layout entry i. The order matters: Awake
    /// and the play/stop helpers loop over contiguous ranges such as LEVEL_UP_1..LEVEL_UP_W_2, a
    /// skill icon is picked as SKILL_STRIKE plus an attack attribute, and phaseTouchScreenWait
    /// hides every entry from RESULT_WIN_2 to the end. Inserting or moving a value shifts all of
    /// these.
    /// </summary>
    private enum eSprite
    {
        LEVEL_UP_1 = 0,    // レベルアップ
        LEVEL_UP_2,
        LEVEL_UP_3,
        LEVEL_UP_4,
        LEVEL_UP_5,
        LEVEL_UP_6,
        LEVEL_UP_W_1,
        LEVEL_UP_W_2,
        ACHIEVEMENT_1,     // 栄冠
        ACHIEVEMENT_W_1,
        ACHIEVEMENT_W_2,
        STAGE_CLEAR_1,     // チャプタークリア
        STAGE_CLEAR_2,
        STAGE_CLEAR_W_1,
        STAGE_CLEAR_W_2,
        LOG_IN_1,          // ログインボーナス
        LOG_IN_2,
        LOG_IN_W_1,
        LOG_IN_W_2,
        RESULT_WIN_1,     // リザルト
        /// <summary>
        /// RESULT_WIN_1 is the battle point panel. RESULT_WIN_2 is the panel that grows open behind
        /// each intro summary and bonus item, and RESULT_WIN_3 appears on top once it is fully
        /// open.
        /// </summary>
        RESULT_WIN_2,
        RESULT_WIN_3,
        LEVEL_UP_GET,
        STAGE_CLEAR_GET,
        ITEM_GET,
        SKILL_GET,
        EDIT_PARTS_GET,
        ACHIEVEMENT_GET,
        TRIVIA_GET,
        GOLD_COIN,
        SILVER_COIN,
        /// <summary>
        /// phaseOpenWindow picks one of these four by adding the integer attack attribute to
        /// SKILL_STRIKE, so they must stay consecutive and in that enum's order.
        /// </summary>
        SKILL_STRIKE,
        SKILL_CHOKE,
        SKILL_FLIP,
        SKILL_TWO_PLATOONS,
        GET_ICON,
        TRIVIA_ICON,
        MAX
    }

    // ボタン
    private enum eButton
    {
        /// <summary>
        /// Only OK exists, so m_Button holds one button built from the first two entries of the
        /// button layout.
        /// </summary>
        OK = 0,
        MAX
    };

    /// <summary>
    /// States of the notification flow. Update runs one handler per frame for the current value,
    /// and STANDBY does nothing. Most handlers end by assigning the next phase, and the item-window
    /// phases hand control back to whatever m_NextPhase holds.
    /// </summary>
    private enum ePhase
    {
        STANDBY = 0,
        NETWORK_RESULT_START,
        NETWORK_RESULT_WAIT,
        RESULT_INIT,
        RESULT_OPEN,
        RESULT_WAIT,
        BONUS_LOOP,
        STAGE_CLEAR_ANIM_WAIT,
        STAGE_CLEAR_INFO,
        STAGE_CLEAR_INFO_WAIT,
        STAGE_CLEAR_BONUS_LOOP,
        LEVEL_UP_ANIM_WAIT,
        LEVEL_UP_BONUS_LOOP,
        LOG_IN_ANIM_WAIT,
        LOG_IN_BONUS_LOOP,
        ACHIEVEMENT_ANIM_WAIT,
        ACHIEVEMENT_LIST,
        ACHIEVEMENT_LIST_WAIT,
        ACHIEVEMENT_BONUS_LOOP,
        OPEN_WINDOW,
        TOUCH_SCREEN_WAIT,
        GET_BONUS_MESSAGE_WAIT,
        ONE_SHOT_BONUS_LOOP,
        END
    };

    /// <summary>
    /// Item kinds whose values 0..5 double as slot indices into every BonusItem array, each of
    /// which is sized MAX.
    /// </summary>
    public enum eItemType
    {
        GOLD_COIN = 0,	// 特選
        SILVER_COIN,	// 一般
        SKILL,			// スキル
        EDIT_PARTS,		// 編集部品
        CONSUME,		// 消費アイテム
        TRIVIA,			// トリヴィア
        MAX,
        /// <summary>
        /// Type given to empty slots. The loops decide emptiness by m_Id == 0, not by this value.
        /// </summary>
        NULL = -1
    };

    /// <summary>
    /// One reward. A slot with m_Id 0 counts as empty, and each bonus loop zeroes m_Id after
    /// queuing the item so its next pass finds the following slot.
    /// </summary>
    public class BonusItem
    {
        public int m_Id;
        public eItemType m_ItemType;
        /// <summary>
        /// Amount: it appears in the message for coins and consumables, while skills, edit parts
        /// and trivia show no amount.
        /// </summary>
        public int m_Number;
    };

    /// <summary>
    /// Bonus set of one achievement outside the stage clear category, with one slot per eItemType.
    /// m_Id is the achievement id used to look up its title text.
    /// </summary>
    public class AchievementBonus
    {
        public int m_Id;
        public BonusItem[] m_AchievementBonus;
    }

    /// <summary>
    /// Layout read in eSprite order. It needs at least eSprite.MAX entries.
    /// </summary>
    [SerializeField] TextAsset m_GuiSpriteLayout;
    [SerializeField] TextAsset m_BtnSpriteLayout;
    /// <summary>
    /// Intro clips, one per sprite in the matching range. The level-up array is indexed by the raw
    /// eSprite value and needs eight entries, achievements need three, and stage clear and login
    /// need four each.
    /// </summary>
    [SerializeField] AnimationClip[] m_LevelUpAnim;
    [SerializeField] AnimationClip[] m_AchievementAnim;
    [SerializeField] AnimationClip[] m_StageClearAnim;
    [SerializeField] AnimationClip[] m_LogInAnim;

    GameSpriteMan.SpriteInit[] m_SpriteInit;
    GameSprite2D[] m_Sprite;                              // スプライト

    GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
    GameButton[] m_Button;
    /// <summary>
    /// Full-screen hit area used by every touch-to-continue phase.
    /// </summary>
    GameButton m_TouchScreen;

    GameFont m_MsgGet;
    /// <summary>
    /// Eight right-aligned result numbers. Index 5 is never given a value and is hidden again once
    /// the panel opens.
    /// </summary>
    GameFont[] m_MsgBonusPoint;                           // 獲得ボーナスポイント
    /// <summary>
    /// Achievement completion lines, at most five, rebuilt by jsonToData. The field stays null
    /// until an achievement outside the stage clear category is parsed.
    /// </summary>
    GameFont[] m_MsgAchievementTitle;                     // 徴章名
    /// <summary>
    /// Two centered advice lines used on the stage clear info screen.
    /// </summary>
    GameFont[] m_MsgLevelUp;                              // レベルアップ

    ePhase m_Phase;
    /// <summary>
    /// Phase that phaseTouchScreenWait returns to. It is set by whichever loop queued the item now
    /// on screen.
    /// </summary>
    ePhase m_NextPhase;
    BattleSendData m_SendData;
    BonusPointData m_BonusPointData;

    /// <summary>
    /// Pending-presentation flags are set by jsonToData and cleared by each bonus loop when it runs
    /// out of items. phaseBonusLoop handles them in the order stage clear, level up, login,
    /// achievement.
    /// </summary>
    bool m_StageClear;
    BonusItem[] m_StageClearBonus;                        // ステージクリアボーナス

    bool m_LevelUp;
    BonusItem[] m_LevelUpBonus;                           // レベルアップボーナス

    bool m_Achievement;
    /// <summary>
    /// Index of the achievement entry being shown. It advances only when that entry has no items
    /// left.
    /// </summary>
    int m_AchievementBonusCnt;                            // 現在表示の番号
    List<AchievementBonus> m_AchievementBonusList;        // アチーブメントボーナスリスト

    /// <summary>
    /// Grow-in progress from 0 to 1, shared by every opening phase and applied as the vertical
    /// scale of the panel being opened.
    /// </summary>
    float m_Scale;
    /// <summary>
    /// Seconds elapsed in the current intro animation. Each intro ends at 1.25 s.
    /// </summary>
    float m_WaitTime;

    /// <summary>
    /// Type of the item on screen. It selects the header sprite and icon in phaseOpenWindow.
    /// </summary>
    eItemType m_GetItemType;
    /// <summary>
    /// Set whenever a stage clear, level up or achievement item is queued. When all presentations
    /// finish, it makes phaseBonusLoop open the mail notice dialog instead of ending. Login and
    /// one-shot items leave it alone.
    /// </summary>
    bool m_GetMessage;
    /// <summary>
    /// Written by setGetMessage for skill items and read by phaseOpenWindow to choose the skill
    /// icon.
    /// </summary>
    BattleConst.eAttackAttribute m_SkillAttackAttribute;

    /// <summary>
    /// Completion flag returned by IsResult. phaseEnd sets it, and StartResult and
    /// StartOneShotBonus clear it.
    /// </summary>
    bool m_ResultEnd;

    GameSpriteMan.eLayer m_Layer;

    GameObject m_Gui;
    GameObject m_Btn;
    GameObject m_Font;

    /// <summary>
    /// Gate for StartResult. It becomes true once AnalyzeData has parsed a reply.
    /// </summary>
    bool m_InitFlag;

    int m_LogInCount;
    bool m_LogIn;
    BonusItem[] m_LogInBonus;                             // ログインボーナス

    /// <summary>
    /// Builds every display object once, all hidden, and resets the flow state. Later phases only
    /// toggle the visibility, scale, text and texture of these objects and never create sprites
    /// again.
    /// </summary>
    void Awake()
    {
        // Three child containers group sprites, buttons and fonts under this object's transform.
        m_Gui = new GameObject("GUI");
        m_Gui.transform.parent = this.transform;
        m_Btn = new GameObject("BTN");
        m_Btn.transform.parent = this.transform;
        m_Font = new GameObject("FNT");
        m_Font.transform.parent = this.transform;
        
        // Sprite i comes from layout entry i, so the layout's entry order must follow eSprite.
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteLayout, -1);
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            m_Sprite[i].SetVisible(false);
        }
        
        // LEVEL_UP_1 is 0, so the sprite index is used directly as the clip index here. The later
        // loops subtract their range start instead.
        for (int i = (int)eSprite.LEVEL_UP_1; i <= (int)eSprite.LEVEL_UP_W_2; i++)
        {
            m_Sprite[i].AddAnimation(0, m_LevelUpAnim[i], "SpriteAnim");
        }
        for (int i = (int)eSprite.ACHIEVEMENT_1; i <= (int)eSprite.ACHIEVEMENT_W_2; i++)
        {
            // Subtracting the range start maps sprite indices 8..10 to clips 0..2.
            m_Sprite[i].AddAnimation(0, m_AchievementAnim[i - (int)eSprite.ACHIEVEMENT_1], "SpriteAnim");
        }
        for (int i = (int)eSprite.STAGE_CLEAR_1; i <= (int)eSprite.STAGE_CLEAR_W_2; i++)
        {
            m_Sprite[i].AddAnimation(0, m_StageClearAnim[i - (int)eSprite.STAGE_CLEAR_1], "SpriteAnim");
        }
        for (int i = (int)eSprite.LOG_IN_1; i <= (int)eSprite.LOG_IN_W_2; i++)
        {
            m_Sprite[i].AddAnimation(0, m_LogInAnim[i - (int)eSprite.LOG_IN_1], "SpriteAnim");
        }

        // 特技アイコン
        for (int i = (int)eSprite.SKILL_STRIKE; i <= (int)eSprite.SKILL_TWO_PLATOONS; i++)
        {
            // Skill icons are drawn at 0.425 of layout size, and the coin, trivia and generic
            // icons below at 0.7.
            m_Sprite[i].SetScale(0.425f, 0.425f);
        }

        m_Sprite[(int)eSprite.GET_ICON].SetScale(0.7f, 0.7f);

        m_Sprite[(int)eSprite.GOLD_COIN].SetScale(0.7f, 0.7f);
        m_Sprite[(int)eSprite.SILVER_COIN].SetScale(0.7f, 0.7f);
        m_Sprite[(int)eSprite.TRIVIA_ICON].SetScale(0.7f, 0.7f);

        m_Button = new GameButton[(int)eButton.MAX];
        
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
            // Each button takes two consecutive layout entries, at i*2 and i*2+1.
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(m_BtnSpriteInit[i*2], m_BtnSpriteInit[i*2+1], m_Btn.transform, null);
            m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            m_Button[i].SetVisible(false);
        }
        m_TouchScreen = MonoSingleton<GameButtonMan>.instance.CreateFullScreen(m_Btn.transform);

        // リザルト
        m_MsgBonusPoint = new GameFont[8];
        // rowSkip leaves blank rows, since y = 188 + (i + rowSkip) * 26. Row 0 sits at 188, rows
        // 1..6 at 240..370 after one gap, and row 7 at 188 + 9 * 26 = 422 after a second gap.
        int rowSkip = 0;
        for (int i = 0; i < 8; i++)
        {
            if (i == 1)
            {
                rowSkip = 1;
            }
            if ( i == 7 )
            {
                rowSkip = 2;
            }
            m_MsgBonusPoint[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 620.0f, 188.0f + (i + rowSkip) * 26.0f, "0", m_Font.transform);
            m_MsgBonusPoint[i].SetSize(0.8f);
            m_MsgBonusPoint[i].SetVisible(false);
            m_MsgBonusPoint[i].SetAnchor(TextAnchor.UpperRight);
        }

        // レベルアップ
        m_MsgLevelUp = new GameFont[2];
        for (int i = 0; i < 2; i++)
        {
            // Both lines share one position. phaseStageClearInfo offsets them by -16 and +16 only
            // when both are shown.
            m_MsgLevelUp[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480.0f, 336.0f, string.Empty, m_Font.transform);
            m_MsgLevelUp[i].SetSize(0.8f);
            m_MsgLevelUp[i].SetVisible(false);
            m_MsgLevelUp[i].SetAnchor(TextAnchor.MiddleCenter);
        }

        // 取得ボーナス
        m_MsgGet = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 410.0f, 320.0f, string.Empty, m_Font.transform);
        // 0.75 is the default size that setGetMessage restores before it may shrink the text for a
        // long name.
        m_MsgGet.SetSize(0.75f);
        m_MsgGet.SetVisible(false);
        m_MsgGet.SetLineSpacing(0.5f);
        m_MsgGet.SetAnchor(TextAnchor.MiddleLeft);
        m_MsgAchievementTitle = null;

        m_Phase = ePhase.STANDBY;
        m_NextPhase = ePhase.STANDBY;
        m_SendData = null;
        m_BonusPointData = null;

        m_StageClear = false;
        // The slot arrays are sized by eItemType.MAX and filled with empty items below, so the
        // loops index them without null checks.
        m_StageClearBonus = new BonusItem[(int)eItemType.MAX];

        m_LevelUp = false;
        m_LevelUpBonus = new BonusItem[(int)eItemType.MAX];

        m_Achievement = false;
        m_AchievementBonusCnt = 0;
        m_AchievementBonusList = null;

        m_Scale = 0.0f;
        m_WaitTime = 0.0f;

        m_GetItemType = eItemType.NULL;
        m_GetMessage = false;
        m_SkillAttackAttribute = BattleConst.eAttackAttribute.STRIKE;

        m_ResultEnd = false;

        m_Layer = GameSpriteMan.eLayer.FRONT;

        m_InitFlag = false;

        // ログインボーナス
        m_LogInCount = 0;
        m_LogIn = false;
        m_LogInBonus = new BonusItem[(int)eItemType.MAX];

        // ワンショット通知
        m_OneShotBonus = null;

        for (int i = 0; i < (int)eItemType.MAX; i++)
        {
            m_StageClearBonus[i] = new BonusItem();
            m_StageClearBonus[i].m_Id = 0;
            m_StageClearBonus[i].m_ItemType = eItemType.NULL;
            m_StageClearBonus[i].m_Number = 0;

            m_LevelUpBonus[i] = new BonusItem();
            m_LevelUpBonus[i].m_Id = 0;
            m_LevelUpBonus[i].m_ItemType = eItemType.NULL;
            m_LevelUpBonus[i].m_Number = 0;

            m_LogInBonus[i] = new BonusItem();
            m_LogInBonus[i].m_Id = 0;
            m_LogInBonus[i].m_ItemType = eItemType.NULL;
            m_LogInBonus[i].m_Number = 0;
        }

        // The single one-shot slot, reused by every SetOneShotBonus call.
        m_OneShotBonus = new BonusItem();
    }

    /// <summary>
    /// Runs exactly one phase handler per frame. A handler that changes m_Phase takes effect on the
    /// next frame.
    /// </summary>
    void Update()
    {
        switch (m_Phase)
        {
        case ePhase.STANDBY:
            break;
        case ePhase.NETWORK_RESULT_START:
            phaseNetworkResultStart();
            break;
        case ePhase.NETWORK_RESULT_WAIT:
            phaseNetworkResultWait();
            break;

        // 戦闘結果
        case ePhase.RESULT_INIT:
            phaseResultInit();
            break;
        case ePhase.RESULT_OPEN:
            phaseResultOpen();
            break;
        case ePhase.RESULT_WAIT:
            phaseResultWait();
            break;
        case ePhase.BONUS_LOOP:
            phaseBonusLoop();
            break;

        // チャプタークリア
        case ePhase.STAGE_CLEAR_ANIM_WAIT:
            phaseStageClearAnimWait();
            break;
        case ePhase.STAGE_CLEAR_INFO:
            phaseStageClearInfo();
            break;
        case ePhase.STAGE_CLEAR_INFO_WAIT:
            phaseStageClearInfoWait();
            break;
        case ePhase.STAGE_CLEAR_BONUS_LOOP:
            phaseStageClearBonusLoop();
            break;

        // レベルアップ
        case ePhase.LEVEL_UP_ANIM_WAIT:
            phaseLevelUpAnimWait();
            break;
        case ePhase.LEVEL_UP_BONUS_LOOP:
            phaseLevelUpBonusLoop();
            break;

        // ログインボーナス
        case ePhase.LOG_IN_ANIM_WAIT:
            phaseLogInAnimWait();
            break;
        case ePhase.LOG_IN_BONUS_LOOP:
            phaseLogInBonusLoop();
            break;

        // 栄冠
        case ePhase.ACHIEVEMENT_ANIM_WAIT:
            phaseAchievementAnimWait();
            break;
        case ePhase.ACHIEVEMENT_LIST:
            phaseAchievementList();
            break;
        case ePhase.ACHIEVEMENT_LIST_WAIT:
            phaseAchievementListWait();
            break;
        case ePhase.ACHIEVEMENT_BONUS_LOOP:
            phaseAchievementBonusLoop();
            break;

        // ボーナス獲得
        case ePhase.OPEN_WINDOW:
            phaseOpenWindow();
            break;
        case ePhase.TOUCH_SCREEN_WAIT:
            phaseTouchScreenWait();
            break;
        case ePhase.GET_BONUS_MESSAGE_WAIT:
            phaseGetBonusMessageWait();
            break;

        // ワンショット
        case ePhase.ONE_SHOT_BONUS_LOOP:
            phaseOneShotBonusLoop();
            break;

        case ePhase.END:
            phaseEnd();
            break;
        }
    }

    /// <summary>
    /// Supplies the request payload used by phaseNetworkResultStart and the point breakdown read by
    /// phaseResultInit. Both must be set before those phases run.
    /// </summary>
    public void SetData(BattleSendData send, BonusPointData bonus)
    {
        m_SendData = send;
        m_BonusPointData = bonus;
    }

    public void AnalyzeData(string data)
    {
        // Parses the reply currently held by NetworkUtility, then unlocks StartResult.
        jsonToData(MonoSingleton<NetworkUtility>.instance.GetData());
        m_InitFlag = true;
    }

    public void StartResult()
    {
        // Without a prior AnalyzeData call, nothing happens and IsResult keeps its old value.
        if (!m_InitFlag)
        {
            return;
        }

        m_ResultEnd = false;

		// Skips the network and point-panel phases and goes straight to the bonus presentations.
		m_Phase = ePhase.BONUS_LOOP;
    }

    public bool IsResult()
    {
        return m_ResultEnd;
    }

	/// <summary>
	/// Single reusable slot for StartOneShotBonus. An m_Id of 0 means there is nothing to show.
	/// </summary>
	private NoticeItemGet.BonusItem m_OneShotBonus;

	/// <summary>
	/// Overwrites the slot. Call it before StartOneShotBonus.
	/// </summary>
	public void SetOneShotBonus(eItemType type, int id, int value) {
		m_OneShotBonus.m_ItemType = type;
		m_OneShotBonus.m_Id = id;
		m_OneShotBonus.m_Number = value;
	}

	/// <summary>
	/// With an empty slot, the next frame goes to END and the frame after that sets IsResult to
	/// true.
	/// </summary>
	public void StartOneShotBonus() {
		m_Phase = ePhase.ONE_SHOT_BONUS_LOOP;

		m_ResultEnd = false;
	}

    /// <summary>
    /// Moves sprites, buttons and the touch area to the given layer. Fonts are not changed.
    /// </summary>
    public void SetLayer(GameSpriteMan.eLayer layer)
    {
        m_Layer = layer;
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            m_Sprite[i].SetLayer(layer);
        }

        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i].SetLayer(layer);
        }

        m_TouchScreen.SetLayer(layer);
    }

	private void phaseNetworkResultStart() {
		// Non-online fights post the result and wait for a reply to parse. Online fights hand the
		// data to FinishRequest and go straight to the point panel without parsing, with the stage
		// clear, level up and achievement flags cleared.
		if (MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.ONLINE)
		{
			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0206, m_SendData.GetData());
			m_Phase = ePhase.NETWORK_RESULT_WAIT;
		}
		else
		{
			MonoSingleton<NetworkUtility>.instance.FinishRequest(m_SendData.GetData());

			// 仮設定
			m_StageClear = false;
			m_LevelUp = false;
			m_Achievement = false;
			m_Phase = ePhase.RESULT_INIT; // ネットワーク動作制御用
		}
	}

	private void phaseNetworkResultWait() {
		// Polls every frame until the request finishes, then parses the reply before the point
		// panel is shown.
		if (MonoSingleton<NetworkUtility>.instance.IsEnd())
		{
			jsonToData(MonoSingleton<NetworkUtility>.instance.GetData());
			m_Phase = ePhase.RESULT_INIT;
		}
	}

	/// <summary>
	/// 戦闘結果
	/// </summary>
	private void phaseResultInit() {
		// Starts the point panel at zero height and fills the texts from m_BonusPointData, which
		// must have been set by SetData. Slots 6 and 7 both receive the total, and slot 5 keeps
		// its initial text.
		m_Scale = 0.0f;
		m_Sprite[(int)eSprite.RESULT_WIN_1].SetVisible(true);
		m_Sprite[(int)eSprite.RESULT_WIN_1].SetScale(1.0f, m_Scale);
		
		// ボーナスポイントメッセージ
		int win = m_BonusPointData.GetWinPoint();
		int cutDia = m_BonusPointData.GetDiamondCutDiamondPoint();	
		int reverse = m_BonusPointData.GetPinFallReversePoint();
		int skill = m_BonusPointData.GetUseSkillPoint();
		int pinWin = m_BonusPointData.GetPinFallWinPoint();
		int total = m_BonusPointData.GetTotalPoint();
		int point = m_BonusPointData.GetTotalPoint();
		
		m_MsgBonusPoint[0].SetText(win.ToString());
		m_MsgBonusPoint[1].SetText(cutDia.ToString());
		m_MsgBonusPoint[2].SetText(reverse.ToString());
		m_MsgBonusPoint[3].SetText(skill.ToString());
		m_MsgBonusPoint[4].SetText(pinWin.ToString());
		m_MsgBonusPoint[6].SetText(total.ToString());
		m_MsgBonusPoint[7].SetText(point.ToString());
		
		m_Phase = ePhase.RESULT_OPEN;
	}

	private void phaseResultOpen() {
		// Adds deltaTime / (1/6 s) each frame, so the panel reaches full height in about a sixth
		// of a second. At 60 fps that is 0.1 per frame, 10 frames.
		m_Scale += 1.0f * (Time.deltaTime / 0.16666667f);
		// Once full, the point texts appear; they stay hidden while the panel grows.
		if (m_Scale >= 1.0f)
		{
			m_Scale = 1.0f;
			for (int i = 0; i < 8; i++)
			{
				m_MsgBonusPoint[i].SetVisible(true);
			}
			
			// △を消す
			m_MsgBonusPoint[5].SetVisible(false);
			
			m_Phase = ePhase.RESULT_WAIT;
		}
		
		// Applied every frame, including the frame that clamps the scale to 1.
		m_Sprite[(int)eSprite.RESULT_WIN_1].SetScale(1.0f, m_Scale);
	}

	private void phaseResultWait() {
		// A touch hides the panel and its texts and starts the bonus presentations.
		if (m_TouchScreen.IsButton())
		{
			m_Sprite[(int)eSprite.RESULT_WIN_1].SetVisible(false);
			
			// ポイント表示を消す
			for (int i = 0; i < 8; i++)
			{
				m_MsgBonusPoint[i].SetVisible(false);
			}
			m_Phase = ePhase.BONUS_LOOP;
		}
	}

	/// <summary>
	/// ボーナス表示
	/// </summary>
	private void phaseBonusLoop() {
		// Starts the first pending presentation by priority. Each presentation clears its own flag
		// when done and returns here, so the rest follow in turn.
		if (m_StageClear)
		{
			m_WaitTime = 0.0f;
			stageClearAnimPlay();
			m_Phase = ePhase.STAGE_CLEAR_ANIM_WAIT;
		}
		else if (m_LevelUp)
		{
			m_WaitTime = 0.0f;
			levelUpAnimPlay();
			m_Phase = ePhase.LEVEL_UP_ANIM_WAIT;
		}
		else if (m_LogIn)
		{
			m_WaitTime = 0.0f;
			logInAnimPlay();
			m_Phase = ePhase.LOG_IN_ANIM_WAIT;
		}
		else if (m_Achievement)
		{
			m_WaitTime = 0.0f;
			achievementAnimPlay();
			m_Phase = ePhase.ACHIEVEMENT_ANIM_WAIT;
		}
		
		// With nothing pending, the flow either opens the mail notice, if any counted item was
		// shown, or finishes.
		if (!m_StageClear && !m_LevelUp && !m_LogIn && !m_Achievement)
		{
			if (m_GetMessage)
			{
				// 「獲得アイテムはメールに送付されました。」
				string msg = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_ITEM_GET_MAIL);
				MonoSingleton<GameDialog>.instance.OpenDialog(msg, false, GameDialog.eType.OK, null);
				m_Phase = ePhase.GET_BONUS_MESSAGE_WAIT;
			}
			else
			{
				m_Phase = ePhase.END;
			}
		}
	}

	/// <summary>
	/// チャプタークリアアニメーション再生
	/// </summary>
	private void phaseStageClearAnimWait() {
		m_WaitTime += Time.deltaTime;
		// The intro lasts 1.25 s. After it, RESULT_WIN_2 starts opening at 1.5 width and zero
		// height.
		if (m_WaitTime >= 1.25f)
		{
			stageClearAnimStop();

			m_Scale = 0.0f;
			m_Sprite[(int)eSprite.RESULT_WIN_2].SetVisible(true);
			m_Sprite[(int)eSprite.RESULT_WIN_2].SetScale(1.5f, m_Scale);

			// The advice screen is skipped only when stamina is at least 4000 and max action
			// points at least 10. Otherwise it shows a line for each value below its threshold.
			if (MonoSingleton<UserData>.instance.StaminaPoint >= 4000.0f && MonoSingleton<UserData>.instance.MaxActionPoint >= 10)
			{
				m_Phase = ePhase.STAGE_CLEAR_BONUS_LOOP;
			}
			else
			{
				m_Phase = ePhase.STAGE_CLEAR_INFO;
			}
		}
	}

	/// <summary>
	/// チャプタークリア情報表示
	/// </summary>
	private void phaseStageClearInfo() {
		// Grows the panel at the same rate as the point panel, then shows the header and advice
		// lines.
		m_Scale += 1.0f * (Time.deltaTime / 0.16666667f);
		if (m_Scale >= 1.0f)
		{
			m_Scale = 1.0f;
			m_Sprite[(int)eSprite.STAGE_CLEAR_GET].SetVisible(true);
			
			// 文章(スタミナと闘志を増やそう！)
			int upNum = 0;
			if (MonoSingleton<UserData>.instance.StaminaPoint < 4000.0f)
			{
				string message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_UP_STAMINA);
				m_MsgLevelUp[0].SetText(message);
				m_MsgLevelUp[0].SetVisible(true);
				upNum++;
			}
			if (MonoSingleton<UserData>.instance.MaxActionPoint < 10)
			{
				string message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_UP_FIGHTING_SPIRIT);
				m_MsgLevelUp[1].SetText(message);
				m_MsgLevelUp[1].SetVisible(true);
				upNum++;
			}
			// Only when both lines show are they pushed apart by -16 and +16 from the shared
			// position. A single line stays at the base position.
			if (upNum > 1)
			{
				m_MsgLevelUp[0].SetPosOffset(0.0f, -16.0f);
				m_MsgLevelUp[1].SetPosOffset(0.0f, 16.0f);
			}
			
			m_Phase = ePhase.STAGE_CLEAR_INFO_WAIT;
		}
		
		m_Sprite[(int)eSprite.RESULT_WIN_2].SetScale(1.5f, m_Scale);
	}

	/// <summary>
	/// チャプタークリア情報表示タッチ待ち
	/// </summary>
	private void phaseStageClearInfoWait() {
		// A touch clears the advice screen and moves on to this presentation's items.
		if (m_TouchScreen.IsButton())
		{
			m_Sprite[(int)eSprite.STAGE_CLEAR_GET].SetVisible(false);
			m_Sprite[(int)eSprite.RESULT_WIN_2].SetVisible(false);
			
			m_MsgLevelUp[0].SetVisible(false);
			m_MsgLevelUp[1].SetVisible(false);
			
			m_Phase = ePhase.STAGE_CLEAR_BONUS_LOOP;
		}
	}

	/// <summary>
	/// チャプタークリアボーナス表示
	/// </summary>
	private void phaseStageClearBonusLoop() {
		// Shows at most one item per pass: the first slot with a nonzero id, in eItemType order
		// (gold coin, silver coin, skill, edit parts, consumable, trivia). The slot is zeroed so
		// that when phaseTouchScreenWait returns here through m_NextPhase the next slot is found.
		// With none left, the flag is cleared and control goes back to phaseBonusLoop.
		bool itemFound = false;
		for (int i = 0; i < (int)eItemType.MAX; i++)
		{
			if (m_StageClearBonus[i].m_Id != 0)
			{
				m_Scale = 0.0f;
				itemFound = true;
				m_GetMessage = true;
				m_NextPhase = ePhase.STAGE_CLEAR_BONUS_LOOP;
				
				m_GetItemType = m_StageClearBonus[i].m_ItemType;
				setGetMessage(m_GetItemType, m_StageClearBonus[i].m_Id, m_StageClearBonus[i].m_Number);
				
				m_Sprite[(int)eSprite.RESULT_WIN_2].SetVisible(true);
				m_Sprite[(int)eSprite.RESULT_WIN_2].SetScale(1.5f, m_Scale);
				
				m_StageClearBonus[i].m_Id = 0;
				break;
			}
		}
		
		if (!itemFound)
		{
			m_StageClear = false;
			m_Phase = ePhase.BONUS_LOOP;
		}
		else
		{
			m_Phase = ePhase.OPEN_WINDOW;
		}
	}

	/// <summary>
	/// レベルアップアニメーション再生
	/// </summary>
	private void phaseLevelUpAnimWait() {
		// Uses the same 1.25 s intro as the other presentations, but level up has no summary
		// screen and goes straight to its items.
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 1.25f)
		{
			levelUpAnimStop();
			m_Phase = ePhase.LEVEL_UP_BONUS_LOOP;
		}
	}

	/// <summary>
	/// レベルアップボーナス表示
	/// </summary>
	private void phaseLevelUpBonusLoop() {
		// Same one-item-per-pass scan as the stage clear loop, over m_LevelUpBonus.
		bool itemFound = false;
		for (int i = 0; i < (int)eItemType.MAX; i++)
		{
			if (m_LevelUpBonus[i].m_Id != 0)
			{
				m_Scale = 0.0f;
				itemFound = true;
				m_GetMessage = true;
				m_NextPhase = ePhase.LEVEL_UP_BONUS_LOOP;
				
				m_GetItemType = m_LevelUpBonus[i].m_ItemType;
				setGetMessage(m_GetItemType, m_LevelUpBonus[i].m_Id, m_LevelUpBonus[i].m_Number);
				
				m_Sprite[(int)eSprite.RESULT_WIN_2].SetVisible(true);
				m_Sprite[(int)eSprite.RESULT_WIN_2].SetScale(1.5f, m_Scale);
				
				m_LevelUpBonus[i].m_Id = 0;
				break;
			}
		}
		
		if (!itemFound)
		{
			m_LevelUp = false;
			m_Phase = ePhase.BONUS_LOOP;
		}
		else
		{
			m_Phase = ePhase.OPEN_WINDOW;
		}
	}

	/// <summary>
	/// ログインアニメーション再生
	/// </summary>
	private void phaseLogInAnimWait() {
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 1.25f)
		{
			logInAnimStop();
			m_Phase = ePhase.LOG_IN_BONUS_LOOP;
		}
	}

	/// <summary>
	/// ログインボーナス表示
	/// </summary>
	private void phaseLogInBonusLoop() {
		// Same scan over m_LogInBonus, except that it never sets m_GetMessage, so login items
		// alone never trigger the mail notice.
		bool itemFound = false;
		for (int i = 0; i < (int)eItemType.MAX; i++)
		{
			if (m_LogInBonus[i].m_Id != 0)
			{
				m_Scale = 0.0f;
				itemFound = true;
				
				m_NextPhase = ePhase.LOG_IN_BONUS_LOOP;
				
				m_GetItemType = m_LogInBonus[i].m_ItemType;
				setGetMessage(m_GetItemType, m_LogInBonus[i].m_Id, m_LogInBonus[i].m_Number);
				
				m_Sprite[(int)eSprite.RESULT_WIN_2].SetVisible(true);
				m_Sprite[(int)eSprite.RESULT_WIN_2].SetScale(1.5f, m_Scale);
				
				m_LogInBonus[i].m_Id = 0;
				break;
			}
		}
		
		if (!itemFound)
		{
			m_LogIn = false;
			m_Phase = ePhase.BONUS_LOOP;
		}
		else
		{
			m_Phase = ePhase.OPEN_WINDOW;
		}
	}

	/// <summary>
	/// アチーブメントアニメーション再生
	/// </summary>
	private void phaseAchievementAnimWait() {
		// After the intro, RESULT_WIN_2 starts opening for the title list.
		m_WaitTime += Time.deltaTime;
		if (m_WaitTime >= 1.25f)
		{
			achievementAnimStop();
			
			m_Scale = 0.0f;
			m_Sprite[(int)eSprite.RESULT_WIN_2].SetVisible(true);
			m_Sprite[(int)eSprite.RESULT_WIN_2].SetScale(1.5f, m_Scale);
			m_Phase = ePhase.ACHIEVEMENT_LIST;
		}
	}

	/// <summary>
	/// アチーブメントリストを表示
	/// </summary>
	private void phaseAchievementList() {
		// Grows the panel, then shows the header and every built title line.
		m_Scale += 1.0f * (Time.deltaTime / 0.16666667f);
		if (m_Scale >= 1.0f)
		{
			m_Scale = 1.0f;
			m_Sprite[(int)eSprite.ACHIEVEMENT_GET].SetVisible(true);

			if (m_MsgAchievementTitle != null)
			{
				// Centers the stack on the base position. With n lines the first offset is
				// -(n-1)*16 and each next line adds 32, so n = 3 gives -32, 0 and 32.
				float posY = (m_MsgAchievementTitle.Length - 1.0f) * 16.0f * -1.0f;
				for (int i = 0; i < m_MsgAchievementTitle.Length; i++)
				{
					m_MsgAchievementTitle[i].SetVisible(true);
					m_MsgAchievementTitle[i].SetPosOffset(0.0f, posY + i * 32);
				}
			}
			m_Phase = ePhase.ACHIEVEMENT_LIST_WAIT;
		}
		
		m_Sprite[(int)eSprite.RESULT_WIN_2].SetScale(1.5f, m_Scale);
	}
	
	/// <summary>
	/// アチーブメントリスト表示タッチ待ち
	/// </summary>
	private void phaseAchievementListWait() {
		// A touch hides the list and moves on to the achievement items.
		if ( m_TouchScreen.IsButton() )
		{
			m_Sprite[(int)eSprite.ACHIEVEMENT_GET].SetVisible(false);
			m_Sprite[(int)eSprite.RESULT_WIN_2].SetVisible(false);

			if (m_MsgAchievementTitle != null)
			{
				for (int i = 0; i < m_MsgAchievementTitle.Length; i++)
				{
					m_MsgAchievementTitle[i].SetVisible(false);
				}
			}

			m_Phase = ePhase.ACHIEVEMENT_BONUS_LOOP;
		}
	}

	/// <summary>
	/// アチーブメントボーナス表示
	/// </summary>
	private void phaseAchievementBonusLoop() {
		// Walks the current entry's slots like the other loops. When the entry has no items left,
		// the index moves on and the phase stays here, so the next entry is handled on the next
		// frame. After the last entry the flag is cleared. m_Achievement is set only when an entry
		// was added, so an entry exists at the current index when this runs.
		bool itemFound = false;
		
		for (int i = 0; i < (int)eItemType.MAX; i++)
		{
			if (m_AchievementBonusList[m_AchievementBonusCnt].m_AchievementBonus[i].m_Id != 0)
			{
				m_Scale = 0.0f;
				m_GetMessage = true;
				m_NextPhase = ePhase.ACHIEVEMENT_BONUS_LOOP;
				
				m_GetItemType = m_AchievementBonusList[m_AchievementBonusCnt].m_AchievementBonus[i].m_ItemType;
				setGetMessage(m_GetItemType, m_AchievementBonusList[m_AchievementBonusCnt].m_AchievementBonus[i].m_Id, m_AchievementBonusList[m_AchievementBonusCnt].m_AchievementBonus[i].m_Number);
				
				m_Sprite[(int)eSprite.RESULT_WIN_2].SetVisible(true);
				m_Sprite[(int)eSprite.RESULT_WIN_2].SetScale(1.5f, m_Scale);
				
				AchievementBonus tmp = m_AchievementBonusList[m_AchievementBonusCnt];
				tmp.m_AchievementBonus[i].m_Id = 0;
				m_AchievementBonusList[m_AchievementBonusCnt] = tmp;
				itemFound = true;
				break;
			}
		}
		
		if (!itemFound)
		{
			m_AchievementBonusCnt++;
			if (m_AchievementBonusCnt >= m_AchievementBonusList.Count)
			{
				m_Achievement = false;
				
				m_Phase = ePhase.BONUS_LOOP;
			}
		}
		else
		{
			m_Phase = ePhase.OPEN_WINDOW;
		}
	}

	/// <summary>
	/// ウィンドウオープン演出
	/// </summary>
	private void phaseOpenWindow() {
		
		// Grows RESULT_WIN_2 like the other panels. At full size it plays the menu sound, shows
		// the inner panel and the message, and picks a header and icon by item type. The skill
		// icon depends on m_SkillAttackAttribute, and the edit-part and consumable icons on the
		// GET_ICON texture, both set earlier by setGetMessage.
		m_Scale += 1.0f * (Time.deltaTime / 0.16666667f);
		if (m_Scale >= 1.0f)
		{
			m_Scale = 1.0f;
			
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
			
			m_Sprite[(int)eSprite.RESULT_WIN_3].SetVisible(true);
			m_Sprite[(int)eSprite.RESULT_WIN_3].SetScale(1.5f, 1.0f);
			
			m_MsgGet.SetVisible(true);
			
			// A type outside these cases, such as NULL, shows only the panels and the message.
			switch (m_GetItemType)
			{
			case eItemType.GOLD_COIN:
				m_Sprite[(int)eSprite.ITEM_GET].SetVisible(true);
				m_Sprite[(int)eSprite.GOLD_COIN].SetVisible(true);
				break;
			case eItemType.SILVER_COIN:
				m_Sprite[(int)eSprite.ITEM_GET].SetVisible(true);
				m_Sprite[(int)eSprite.SILVER_COIN].SetVisible(true);
				break;
			case eItemType.SKILL:
				m_Sprite[(int)eSprite.SKILL_GET].SetVisible(true);
				m_Sprite[(int)eSprite.SKILL_STRIKE + (int)m_SkillAttackAttribute].SetVisible(true);
				break;
			case eItemType.EDIT_PARTS:
				m_Sprite[(int)eSprite.EDIT_PARTS_GET].SetVisible(true);
				m_Sprite[(int)eSprite.GET_ICON].SetVisible(true);
				break;
			case eItemType.CONSUME:
				m_Sprite[(int)eSprite.ITEM_GET].SetVisible(true);
				m_Sprite[(int)eSprite.GET_ICON].SetVisible(true);
				break;
			case eItemType.TRIVIA:
				m_Sprite[(int)eSprite.TRIVIA_GET].SetVisible(true);
				m_Sprite[(int)eSprite.TRIVIA_ICON].SetVisible(true);
				break;
			}
			
			m_Phase = ePhase.TOUCH_SCREEN_WAIT;
		}
		
		m_Sprite[(int)eSprite.RESULT_WIN_2].SetScale(1.5f, m_Scale);
	}

	/// <summary>
	/// 獲得ボーナスタッチ待ち
	/// </summary>
	private void phaseTouchScreenWait() {
		if (m_TouchScreen.IsButton())
		{
			// Hides every sprite from RESULT_WIN_2 to the end, which covers both panels and all
			// headers and icons whatever type was shown.
			for (int i = (int)eSprite.RESULT_WIN_2; i < (int)eSprite.MAX; i++)
			{
				m_Sprite[i].SetVisible(false);
			}
			
			m_MsgGet.SetVisible(false);
			// Returns to the loop that queued the item so it can show the next one.
			m_Phase = m_NextPhase;
		}
	}

	/// <summary>
	/// ボーナス獲得メッセージ確認
	/// </summary>
	private void phaseGetBonusMessageWait() {
		// Waits for OK on the mail notice dialog opened by phaseBonusLoop.
		if (MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
		{
			MonoSingleton<GameDialog>.instance.CloseDialog();
			m_Phase = ePhase.END;
		}
	}

	/// <summary>
	/// ワンショットボーナス表示
	/// </summary>
	private void phaseOneShotBonusLoop() {
		// Shows the slot once and zeroes it. When the window is dismissed, control comes back
		// here, finds the slot empty and ends.
		if (m_OneShotBonus.m_Id != 0)
		{
			m_Scale = 0.0f;
			
			m_GetItemType = m_OneShotBonus.m_ItemType;
			setGetMessage(m_GetItemType, m_OneShotBonus.m_Id, m_OneShotBonus.m_Number);
			
			m_Sprite[(int)eSprite.RESULT_WIN_2].SetVisible(true);
			m_Sprite[(int)eSprite.RESULT_WIN_2].SetScale(1.5f, m_Scale);
			
			m_OneShotBonus.m_Id = 0;
			m_Phase = ePhase.OPEN_WINDOW;
			m_NextPhase = ePhase.ONE_SHOT_BONUS_LOOP;
		}
		else
		{
			m_Phase = ePhase.END;
		}
	}

	private void phaseEnd() {
		// IsResult returns true from here until StartResult or StartOneShotBonus clears the flag.
		m_ResultEnd = true;
		m_Phase = ePhase.STANDBY;
	}

	/// <summary>
	/// 獲得メッセージのセット
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="num">Number.</param>
	private void setGetMessage(eItemType type, int id, int num) {
		// Builds the text for m_MsgGet. As side effects, it stores a skill's attack attribute or
		// sets the GET_ICON texture that phaseOpenWindow later shows. The size is reset to 0.75
		// first, so a shrink made for an earlier long name does not carry over.
		string text = string.Empty;
		m_MsgGet.SetSize(0.75f);
		switch (type)
		{
		case eItemType.GOLD_COIN:
			// The coin messages take the amount only.
			text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_GET_NJG, num);
			break;
		case eItemType.SILVER_COIN:
			text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_GET_NJS, num);
			break;
		case eItemType.SKILL:
			string skillName = MonoSingleton<SkillInfo>.instance.GetData(id).SkillName;
			//abbreviation of programtext
			int skillLength = 20;
			// If ConvertCheckCodeText at a limit of 20 returns something different from the name,
			// the converted text is shown and the font shrinks to 0.70.
			string skillNameCheckCode = MenuCommon.ConvertCheckCodeText(skillName, skillLength);
			
			if (skillName != skillNameCheckCode)
			{
				skillName = skillNameCheckCode;
				m_MsgGet.SetSize(0.70f);
			}
			
			text = skillName;
			// Stored for phaseOpenWindow, which adds it to SKILL_STRIKE to pick the icon.
			m_SkillAttackAttribute = MonoSingleton<SkillInfo>.instance.GetData(id).AttackAttribute;
			break;
		case eItemType.EDIT_PARTS:
			string editName = MonoSingleton<EditPartsInfo>.instance.GetData(id).Name;
			//abbreviation of programtext
			int editLength = 20;
			string editNameCheckCode = MenuCommon.ConvertCheckCodeText(editName, editLength);
			
			if (editName != editNameCheckCode)
			{
				editName = editNameCheckCode;
				m_MsgGet.SetSize(0.7f);
			}
			
			text = editName;
			// The edit part shows its name only, and its icon goes into the shared GET_ICON
			// sprite.
			m_Sprite[(int)eSprite.GET_ICON].SetTexture( MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture(id, true) );
			break;
		case eItemType.CONSUME:
			string itemName = MonoSingleton<ConsumeItemInfo>.instance.GetData(id).Name;
			//abbreviation of programtext
			int itemLength = 20;
			string itemNameCheckCode = MenuCommon.ConvertCheckCodeText(itemName, itemLength);
			
			if (itemName != itemNameCheckCode)
			{
				itemName = itemNameCheckCode;
				m_MsgGet.SetSize(0.7f);
			}
			
			// Consumables are the only named items whose message also carries the amount.
			text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_GET_CONSUME_ITEM, num, itemName);
			m_Sprite[(int)eSprite.GET_ICON].SetTexture( MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture(id, true) );
			break;
		case eItemType.TRIVIA:
			// Trivia text is built here from the id rather than taken from ProgramTextMan.
			text = "トリヴィア " + id + " 取得！";
			break;
		}
		
		m_MsgGet.SetText(text);
	}

	/// <summary>
	/// キャラクターレベルアップ演出再生
	/// </summary>
	private void levelUpAnimPlay() {
		// Shows every sprite in the level-up range and starts clip 0 on each. levelUpAnimStop
		// undoes both.
		for (int i = (int)eSprite.LEVEL_UP_1; i <= (int)eSprite.LEVEL_UP_W_2; i++)
		{
			m_Sprite[i].SetVisible(true);
			m_Sprite[i].AnimPlay(0);
		}
	}

	/// <summary>
	/// キャラクターレベルアップ演出停止
	/// </summary>
	private void levelUpAnimStop() {
		// Called once the 1.25 s intro has elapsed.
		for (int i = (int)eSprite.LEVEL_UP_1; i <= (int)eSprite.LEVEL_UP_W_2; i++)
		{
			m_Sprite[i].SetVisible(false);
			m_Sprite[i].AnimStop(0);
		}
	}

	/// <summary>
	/// ログイン演出再生
	/// </summary>
	private void logInAnimPlay() {
		// Shows and starts the four login intro sprites.
		for (int i = (int)eSprite.LOG_IN_1; i <= (int)eSprite.LOG_IN_W_2; i++)
		{
			m_Sprite[i].SetVisible(true);
			m_Sprite[i].AnimPlay(0);
		}

	}

	/// <summary>
	/// ログイン演出停止
	/// </summary>
	private void logInAnimStop() {
		for (int i = (int)eSprite.LOG_IN_1; i <= (int)eSprite.LOG_IN_W_2; i++)
		{
			m_Sprite[i].SetVisible(false);
			m_Sprite[i].AnimStop(0);
		}
	}

	/// <summary>
	/// アチーブメント演出再生
	/// </summary>
	private void achievementAnimPlay() {
		// Shows and starts the three achievement intro sprites.
		for (int i = (int)eSprite.ACHIEVEMENT_1; i <= (int)eSprite.ACHIEVEMENT_W_2; i++)
		{
			m_Sprite[i].SetVisible(true);
			m_Sprite[i].AnimPlay(0);
		}
	}

	/// <summary>
	/// アチーブメント演出停止
	/// </summary>
	private void achievementAnimStop() {
		for (int i = (int)eSprite.ACHIEVEMENT_1; i <= (int)eSprite.ACHIEVEMENT_W_2; i++)
		{
			m_Sprite[i].SetVisible(false);
			m_Sprite[i].AnimStop(0);
		}
	}

	/// <summary>
	/// ステージクリア演出再生
	/// </summary>
	private void stageClearAnimPlay() {
		// Shows and starts the four stage clear intro sprites.
		for (int i = (int)eSprite.STAGE_CLEAR_1; i <= (int)eSprite.STAGE_CLEAR_W_2; i++)
		{
			m_Sprite[i].SetVisible(true);
			m_Sprite[i].AnimPlay(0);
		}
	}

	/// <summary>
	/// ステージクリア演出停止
	/// </summary>
	private void stageClearAnimStop() {
		for (int i = (int)eSprite.STAGE_CLEAR_1; i <= (int)eSprite.STAGE_CLEAR_W_2; i++)
		{
			m_Sprite[i].SetVisible(false);
			m_Sprite[i].AnimStop(0);
		}
	}

	/// <summary>
	/// Jsonデータの解析
	/// </summary>
	private void jsonToData(string text) {
		// Turns a reply into pending presentations. Each achievement in the stage clear category
		// writes its items into the shared m_StageClearBonus slots, and any other achievement
		// becomes its own AchievementBonus entry. The first levelup entry fills m_LevelUpBonus.
		// These slot arrays are zeroed only as their items are shown, so this method adds to or
		// overwrites them.
		JsonData json = LitJson.JsonMapper.ToObject(text);

		// m_LogIn is cleared here and again at the end of the method, so a parsed reply never
		// starts the login presentation.
		m_StageClear = false;
		m_LevelUp = false;
		m_Achievement = false;
		m_LogIn = false;

		// An empty array keeps m_Achievement false and leaves the previous list and title lines in
		// place.
		if (json["Achievement"].Count > 0)
		{
			// アチーブメントボーナス
			m_AchievementBonusList = new List<AchievementBonus>();
			m_AchievementBonusCnt = 0;
			
			for (int i = 0; i < json["Achievement"].Count; i++)
			{
				int id = (int)json["Achievement"][i]["achievement_id"];

				// The category of each achievement decides between the shared stage clear slots
				// and a separate list entry.
				if (MonoSingleton<AchievementInfo>.instance.GetData(id).Category == (int)AchievementInfoData.eCategory.STAGE_CLEAR)
				{
					// チャプタークリアボーナス
					for (int j = 0; j < json["Achievement"][i]["bonus"].Count; j++)
					{
						// NumberItem with item_id 1 fills the gold coin slot and item_id 2 the
						// silver slot. ConsumeItem, EditItem and Technic fill their own slots, and
						// any other type is skipped. Several stage clear achievements share one
						// slot per type, so a later one overwrites an earlier item of the same
						// type.
						if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "NumberItem" && (int)json["Achievement"][i]["bonus"][j]["item_id"] == 1)
						{
							m_StageClearBonus[(int)eItemType.GOLD_COIN].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							m_StageClearBonus[(int)eItemType.GOLD_COIN].m_ItemType = eItemType.GOLD_COIN;
							m_StageClearBonus[(int)eItemType.GOLD_COIN].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
						else if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "NumberItem" && (int)json["Achievement"][i]["bonus"][j]["item_id"] == 2)
						{
							m_StageClearBonus[(int)eItemType.SILVER_COIN].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							m_StageClearBonus[(int)eItemType.SILVER_COIN].m_ItemType = eItemType.SILVER_COIN;
							m_StageClearBonus[(int)eItemType.SILVER_COIN].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
						else if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "ConsumeItem")
						{
							m_StageClearBonus[(int)eItemType.CONSUME].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							m_StageClearBonus[(int)eItemType.CONSUME].m_ItemType = eItemType.CONSUME;
							m_StageClearBonus[(int)eItemType.CONSUME].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
						else if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "EditItem")
						{
							m_StageClearBonus[(int)eItemType.EDIT_PARTS].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							m_StageClearBonus[(int)eItemType.EDIT_PARTS].m_ItemType = eItemType.EDIT_PARTS;
							m_StageClearBonus[(int)eItemType.EDIT_PARTS].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
						else if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "Technic")
						{
							m_StageClearBonus[(int)eItemType.SKILL].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							m_StageClearBonus[(int)eItemType.SKILL].m_ItemType = eItemType.SKILL;
							m_StageClearBonus[(int)eItemType.SKILL].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
					}
					m_StageClear = true;
				}
				else
				{
					// チャプタークリアボーナス以外
					AchievementBonus achievementBonus = new AchievementBonus();
					// Each entry starts with every slot empty, so types absent from its bonus list
					// keep id 0.
					achievementBonus.m_AchievementBonus = new BonusItem[(int)eItemType.MAX];

					for (int j = 0; j < (int)eItemType.MAX; j++)
					{
						achievementBonus.m_AchievementBonus[j] = new BonusItem();
						achievementBonus.m_AchievementBonus[j].m_Id = 0;
						achievementBonus.m_AchievementBonus[j].m_ItemType = eItemType.NULL;
						achievementBonus.m_AchievementBonus[j].m_Number = 0;
					}
					
					for (int j = 0; j < json["Achievement"][i]["bonus"].Count; j++)
					{
						achievementBonus.m_Id = (int)json["Achievement"][i]["achievement_id"];

						if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "NumberItem" && (int)json["Achievement"][i]["bonus"][j]["item_id"] == 1)
						{
							achievementBonus.m_AchievementBonus[(int)eItemType.GOLD_COIN].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							achievementBonus.m_AchievementBonus[(int)eItemType.GOLD_COIN].m_ItemType = eItemType.GOLD_COIN;
							achievementBonus.m_AchievementBonus[(int)eItemType.GOLD_COIN].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
						else if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "NumberItem" && (int)json["Achievement"][i]["bonus"][j]["item_id"] == 2)
						{
							achievementBonus.m_AchievementBonus[(int)eItemType.SILVER_COIN].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							achievementBonus.m_AchievementBonus[(int)eItemType.SILVER_COIN].m_ItemType = eItemType.SILVER_COIN;
							achievementBonus.m_AchievementBonus[(int)eItemType.SILVER_COIN].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
						else if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "ConsumeItem")
						{
							achievementBonus.m_AchievementBonus[(int)eItemType.CONSUME].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							achievementBonus.m_AchievementBonus[(int)eItemType.CONSUME].m_ItemType = eItemType.CONSUME;
							achievementBonus.m_AchievementBonus[(int)eItemType.CONSUME].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
						else if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "EditItem")
						{
							achievementBonus.m_AchievementBonus[(int)eItemType.EDIT_PARTS].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							achievementBonus.m_AchievementBonus[(int)eItemType.EDIT_PARTS].m_ItemType = eItemType.EDIT_PARTS;
							achievementBonus.m_AchievementBonus[(int)eItemType.EDIT_PARTS].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
						else if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "Technic")
						{
							achievementBonus.m_AchievementBonus[(int)eItemType.SKILL].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							achievementBonus.m_AchievementBonus[(int)eItemType.SKILL].m_ItemType = eItemType.SKILL;
							achievementBonus.m_AchievementBonus[(int)eItemType.SKILL].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
						else if ((string)json["Achievement"][i]["bonus"][j]["item_type"] == "Trivia")
						{
							// Trivia is accepted only here, not for stage clear or level up.
							achievementBonus.m_AchievementBonus[(int)eItemType.TRIVIA].m_Id = (int)json["Achievement"][i]["bonus"][j]["item_id"];
							achievementBonus.m_AchievementBonus[(int)eItemType.TRIVIA].m_ItemType = eItemType.TRIVIA;
							achievementBonus.m_AchievementBonus[(int)eItemType.TRIVIA].m_Number = (int)json["Achievement"][i]["bonus"][j]["value"];
						}
					}
					m_AchievementBonusList.Add(achievementBonus);
					m_Achievement = true;
				}
			}
			
			// The list can be empty when every achievement was in the stage clear category, and
			// then no title lines are rebuilt.
			if (m_AchievementBonusList.Count > 0)
			{
				// At most five title lines are built, so seven entries give five lines. The break
				// at i == 4 stops the loop at the end of that array.
				int titleCount = m_AchievementBonusList.Count > 5 ? 5 : m_AchievementBonusList.Count;
				Debug.Log(titleCount);
				m_MsgAchievementTitle = new GameFont[titleCount];
				
				for (int i = 0; i < m_AchievementBonusList.Count; i++)
				{
					
					// Every "対戦" in the title is replaced with the common online-name text.
					string title = MonoSingleton<AchievementInfo>.instance.GetData(m_AchievementBonusList[i].m_Id).Title.Replace("対戦", MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_ONLINE));
                    int category = MonoSingleton<AchievementInfo>.instance.GetData(m_AchievementBonusList[i].m_Id).Category;
					
					int messageValue = 0;
					// Categories 11 and 12 take the number for the message from Value2, and every
					// other category takes it from Value.
					if (category == 11 || category == 12)
					{
						messageValue = MonoSingleton<AchievementInfo>.instance.GetData(m_AchievementBonusList[i].m_Id).Value2;
					}
					else
					{
						messageValue = MonoSingleton<AchievementInfo>.instance.GetData(m_AchievementBonusList[i].m_Id).Value;
					}
					
					string message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NIG_MESSAGE_COMPLETE_ACHIEVEMENT, messageValue, title);
					// Lines are created hidden at the shared base position. phaseAchievementList
					// later shows them and spaces them apart.
					m_MsgAchievementTitle[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480.0f, 336.0f, message, m_Font.transform);
					m_MsgAchievementTitle[i].SetSize(0.8f);
					m_MsgAchievementTitle[i].SetVisible(false);
					m_MsgAchievementTitle[i].SetAnchor(TextAnchor.MiddleCenter);
					
					if (i == 4) {
						break;
					}
				}
			}
		}
		else
		{
			// アチーブメント未達成時
			m_Achievement = false;
		}

		// レベルアップボーナス
		if (MenuCommon.IsJsonDataContainsKey(json, "levelup"))
		{
			// Only the first levelup entry's bonus list is read. A missing key or an empty array
			// means no level-up presentation.
			if (json["levelup"].Count > 0)
			{

				for (int i = 0; i < json["levelup"][0]["bonus"].Count; i++)
				{
					// Uses the same mapping as the stage clear bonuses: NumberItem ids 1 and 2
					// become gold and silver coins, and ConsumeItem, EditItem and Technic fill
					// their own slots.
					if ((string)json["levelup"][0]["bonus"][i]["item_type"] == "NumberItem" && (int)json["levelup"][0]["bonus"][i]["item_id"] == 1)
					{
						m_LevelUpBonus[(int)eItemType.GOLD_COIN].m_Id = (int)json["levelup"][0]["bonus"][i]["item_id"];
						m_LevelUpBonus[(int)eItemType.GOLD_COIN].m_ItemType = eItemType.GOLD_COIN;
						m_LevelUpBonus[(int)eItemType.GOLD_COIN].m_Number = (int)json["levelup"][0]["bonus"][i]["value"];
					}
					else if ((string)json["levelup"][0]["bonus"][i]["item_type"] == "NumberItem" && (int)json["levelup"][0]["bonus"][i]["item_id"] == 2)
					{
						m_LevelUpBonus[(int)eItemType.SILVER_COIN].m_Id = (int)json["levelup"][0]["bonus"][i]["item_id"];
						m_LevelUpBonus[(int)eItemType.SILVER_COIN].m_ItemType = eItemType.SILVER_COIN;
						m_LevelUpBonus[(int)eItemType.SILVER_COIN].m_Number = (int)json["levelup"][0]["bonus"][i]["value"];
					}
					else if ((string)json["levelup"][0]["bonus"][i]["item_type"] == "ConsumeItem")
					{
						m_LevelUpBonus[(int)eItemType.CONSUME].m_Id = (int)json["levelup"][0]["bonus"][i]["item_id"];
						m_LevelUpBonus[(int)eItemType.CONSUME].m_ItemType = eItemType.CONSUME;
						m_LevelUpBonus[(int)eItemType.CONSUME].m_Number = (int)json["levelup"][0]["bonus"][i]["value"];
					}
					else if ((string)json["levelup"][0]["bonus"][i]["item_type"] == "EditItem")
					{
						m_LevelUpBonus[(int)eItemType.EDIT_PARTS].m_Id = (int)json["levelup"][0]["bonus"][i]["item_id"];
						m_LevelUpBonus[(int)eItemType.EDIT_PARTS].m_ItemType = eItemType.EDIT_PARTS;
						m_LevelUpBonus[(int)eItemType.EDIT_PARTS].m_Number = (int)json["levelup"][0]["bonus"][i]["value"];
					}
					else if ((string)json["levelup"][0]["bonus"][i]["item_type"] == "Technic")
					{
						m_LevelUpBonus[(int)eItemType.SKILL].m_Id = (int)json["levelup"][0]["bonus"][i]["item_id"];
						m_LevelUpBonus[(int)eItemType.SKILL].m_ItemType = eItemType.SKILL;
						m_LevelUpBonus[(int)eItemType.SKILL].m_Number = (int)json["levelup"][0]["bonus"][i]["value"];
					}
				}
				m_LevelUp = true;
			}
			else
			{
				// レベルアップ未達成時
				m_LevelUp = false;
			}
		}
		else
		{
			// レベルアップ未達成時
			m_LevelUp = false;
		}

		// ログインボーナス
		m_LogIn = false;
	}
}
