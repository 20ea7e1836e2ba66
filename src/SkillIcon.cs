/*
 * Drives the battle skill-slot interface for both the player and the enemy. Awake builds every
 * sprite and button from layout and CSV assets, and the public methods then load icons and
 * two-digit remaining-use counts into them. Each frame, Update runs the icon-collision animation,
 * the revival display delay, the special-skill pulse and the result telop, and it latches the
 * reverse and cut buttons, while GetTouchSlot reports and spends the slot or tag button the player
 * pressed. m_PlayerSkillCount and m_EnemySkillCount are shared by every visibility method, which
 * shows only slots with uses left, and the special-skill state depends on the turn counter that
 * the FINISH phase advances. The expected order is SetIcon, then SetIconBattlePos with SetWinChara
 * and BattleAnimStart, then IconResetPos between rounds.
 */
#define RELEASE

using UnityEngine;

public class SkillIcon : MonoBehaviour
{
    private const float PLAYER_SKILL_ICON_SCALE  = 0.75f;   // スキルアイコン（プレーヤー側）
    private const float ENEMY_SKILL_ICON_SCALE   = 0.45f;   // スキルアイコン（エネミー側）
    private const float PLAYER_SKILL_COUNT_SCALE = 1.25f;   // 使用回数（プレーヤー側）
    private const float ENEMY_SKILL_COUNT_SCALE  = 0.9f;    // 使用回数（エネミー側）
    /// <summary>
    /// Zero-based slot index, so the third slot. Reset_SpecialSkill_AnimButton overwrites it with
    /// UserData.instance.SpecialSkill_Slot, and GetTouchSlot compares it directly with button
    /// indices SLOT_1..SLOT_3.
    /// </summary>
    private const int   DEFAULT_SPECIAL_SKILL_NO = 2;       // 必殺技スロット初期値

    [SerializeField]
    GameObject m_Gui;   //* UI用GUI
    [SerializeField]
    GameObject m_Btn;   //* UI用Button

    [SerializeField]
    TextAsset m_GuiSpriteLayout;
    [SerializeField]
    TextAsset m_EffectSpriteLayout;
    [SerializeField]
    TextAsset m_SkillCountLayout;
    [SerializeField]
    TextAsset m_SkillNumberCsv;
    [SerializeField]
    TextAsset m_SkillIconCsv;

    [SerializeField]
    TextAsset m_BtnSpriteLayout;
    [SerializeField]
    TextAsset m_IconLayout;

    //ボタン画像のID
    enum eBtnSprite
    {
        /// <summary>
        /// Off/on pairs of button images. Awake does not read this enum; it takes the button layout
        /// two rows at a time in eButton order.
        /// </summary>
        SLOT_1_OFF = 0,
        SLOT_1_ON,
        SLOT_2_OFF,
        SLOT_2_ON,
        SLOT_3_OFF,
        SLOT_3_ON,
        REVERSE_OFF,
        REVERSE_ON,
        FLASH_OFF,
        FLASH_ON,
        TAG_MENU_OFF,
        TAG_MENU_ON,
        TAG_TOUCH_OFF,
        TAG_TOUCH_ON,
        TAG_TOUCH_NG,
        TAG_TWO_PLATOONS_OFF,
        TAG_TWO_PLATOONS_ON,
        TAG_TWO_PLATOONS_NG,
		ATTACK_MENU_OFF,	//ショートカット+攻撃タグタッチメニュー
		ATTACK_MENU_ON,
        TAG_CUT_OFF,        // カットメニュー
        TAG_CUT_ON,
        TAG_TOUCH_CUT_OFF,  // タッチカットメニュー
        TAG_TOUCH_CUT_ON,
		MAX,
    }
    /// <summary>
    /// Two frame-animation layouts indexed by eIcon. Awake loads both into m_spriteInitIcon in
    /// turn, so the second one is what stays in that field afterwards.
    /// </summary>
    [SerializeField]
    TextAsset[] m_IconSpriteLayout = new TextAsset[2];

    //ボタンの画像位置
    enum eButtonPos
    {
        /// <summary>
        /// Indices into m_BattlePos. The MOVE_CENTER phase lerps each side from INIT to COLLISION,
        /// and MOVE_OUTSIDE lerps from COLLISION to FINISH.
        /// </summary>
        PLAYER_INIT = 0,    //初期位置 左から右
        PLAYER_COLLISION,   //衝突位置
        PLAYER_FINISH,      //終了位置
        ENEMY_INIT,         //初期位置 左から右
        ENEMY_COLLISION,    //衝突位置
        ENEMY_FINISH,       //終了位置

        MAX
    }

    //ボタンの場所
    enum eButton
    {
        /// <summary>
        /// Indices into m_ButtonIcon and btnName. SLOT_1..SLOT_3 equal slot numbers 0..2, so code
        /// writes SLOT_1 + slot, and GetTouchSlot compares a button index with
        /// SpecialSkill_SlotNumber. Buttons up to SPECIAL are drawn at 0.75 scale.
        /// </summary>
        SLOT_1 = 0,
        SLOT_2,
        SLOT_3,
        REVERSE,
        SPECIAL,
        TAG_MENU,
        TAG_TOUCH,
        TAG_TWO_PLATOONS,
		ATTACK_MENU,
        TAG_CUT,        // カットメニュー
        TAG_TOUCH_CUT,  // タッチカットメニュー
        MAX
    }

    enum eSprite
    {
        /// <summary>
        /// Indices into m_Sprite. Player slot number plates sit at 0..2, indexed by slot. Enemy
        /// slot i uses the triple OFF, ON, NUM_BASE at 3 + i*3, so slot 2 uses 9, 10 and 11, and
        /// DEATH is 12.
        /// </summary>
        PLAYER_SLOT_1_NUM_BASE = 0,
        PLAYER_SLOT_2_NUM_BASE,//出し尽くして再度攻撃方法を押すと復活させる
        PLAYER_SLOT_3_NUM_BASE,

        ENEMY_SLOT_1_OFF,
        ENEMY_SLOT_1_ON,
        ENEMY_SLOT_1_NUM_BASE,//出し尽くして再度攻撃方法を押すと復活させる

        ENEMY_SLOT_2_OFF,
        ENEMY_SLOT_2_ON,
        ENEMY_SLOT_2_NUM_BASE,

        ENEMY_SLOT_3_OFF,
        ENEMY_SLOT_3_ON,
        ENEMY_SLOT_3_NUM_BASE,
        ENEMY_SLOT_3_DEATH,

        /// <summary>
        /// Entries 13..19 are player tag sprites, and Awake gives them the same 0.75 scale as 0..2.
        /// Entries 20 and 21 are enemy bond sprites at 0.45.
        /// </summary>
        PLAYER_TAG_TWO_PLATOONS_NUM_BASE,   //タグ絆増加レート

        PLAYER_TAG_TOUCH_TEXT_PT,
        PLAYER_TAG_TWO_PLATOONS_TEXT_PT,

        PLAYER_TAG_TOUCH_DISABLE,           //タグタッチ禁止状態
        PLAYER_TAG_TWO_PLATOONS_DISABLE,    //２人出し禁止状態

        PLAYER_TAG_CUT_TEXT_PT,     //カット絆増加レート
        PLAYER_TAG_CUT_DISABLE,     //ボタンを押せない状態

        /// <summary>
        /// Shown on the enemy side only in network match mode. DISABLE is laid over it when the
        /// enemy has fewer than five bond points.
        /// </summary>
        ENEMY_TWO_PLATOONS,             //相手の絆ポイント
        ENEMY_TWO_PLATOONS_DISABLE,    //２人出し禁止状態

        MAX
    }

    enum eIcon
    {
        /// <summary>
        /// Index into m_IconSprite and m_IconSpriteLayout. The two layers are drawn at the special
        /// slot position, 0.1 apart in z.
        /// </summary>
        ICON_ANIME1 = 0,
        ICON_ANIME2,

        MAX
    }

    enum eLayout
    {
        /// <summary>
        /// Row indices into m_IconSpriteInit. Awake creates m_IconSprite[i] from row i, so the two
        /// enums must keep the same order.
        /// </summary>
        START = 0,
        ANIME_ICON1 = START,
        ANIME_ICON2,

        MAX
    }

    //エフェクト画像の種類
    enum eEffectSprite
    {
        /// <summary>
        /// Indices into m_EffectSprite. Each side has an icon and a number layer that travel
        /// together during the battle animation, and CENTER_EFFECT is an additive flash whose alpha
        /// follows the animation time.
        /// </summary>
        PLAYER_ICON_EFFECT = 0,
        PLAYER_ICON_NUM_BASE,
        ENEMY_ICON_EFFECT,
        ENEMY_ICON_NUM_BASE,
        CENTER_EFFECT,

        MAX
    }

    //戦闘時使用回数画像の種類
    //*グリッドが10枚ないので枚数分0~9
    //*枚数が10以上の場合は分けて表示する
    enum eSkillCountSprite
    {
        /// <summary>
        /// Player slot s uses tens at s*2 and ones at s*2+1. Enemy slot s uses 6 + s*2 and 7 + s*2,
        /// and 12..14 hold single digits for the tag costs. Awake scales 0..5 and 12..14 by 1.25.
        /// </summary>
        PLAYER_SKILL_COUNT_1_10 = 0,
        PLAYER_SKILL_COUNT_1_1,
        PLAYER_SKILL_COUNT_2_10,
        PLAYER_SKILL_COUNT_2_1,
        PLAYER_SKILL_COUNT_3_10,
        PLAYER_SKILL_COUNT_3_1,

        /// <summary>
        /// Enemy digit pairs start at 6, which is why SetSkillCount, SetVisible and
        /// Update_Visible_Delay add 6 for the enemy side.
        /// </summary>
        ENEMY_SKILL_COUNT_1_10,
        ENEMY_SKILL_COUNT_1_1,
        ENEMY_SKILL_COUNT_2_10,
        ENEMY_SKILL_COUNT_2_1,
        ENEMY_SKILL_COUNT_3_10,
        ENEMY_SKILL_COUNT_3_1,

        /// <summary>
        /// Single-digit cost labels. SetVisibleTagMenu sets TOUCH and TWO_PLATOONS from the JUMP
        /// digit rows, and both cut menus set CUT the same way.
        /// </summary>
        PLAYER_TAG_BONDS_COUNT_TOUCH_1,
        PLAYER_TAG_BONDS_COUNT_TWO_PLATOONS_1,
        PLAYER_TAG_BONDS_COUNT_CUT_1,

        MAX
    }

    enum eSkillIconInit
    {
        /// <summary>
        /// Row indices into m_SkillIconInit from the icon CSV. Attacks come in triples OFF, ON,
        /// NUM_BASE, and code selects one with (int)attackAttr * 3 + STRIKE_OFF, so an attribute's
        /// numeric value must match its triple's position here.
        /// </summary>
        STRIKE_OFF = 0,
        STRIKE_ON,
        STRIKE_NUM_BASE,

        CHOKE_OFF,
        CHOKE_ON,
        CHOKE_NUM_BASE,

        FLIP_OFF,
        FLIP_ON,
        FLIP_NUM_BASE,

        REVERSE_OFF,
        REVERSE_ON,

        DEATH_OFF,

        /// <summary>
        /// TAG_TOUCH_OFF + (slot - 10) in SetIconBattlePos maps tag slots 10, 11 and 12 to these
        /// three rows in order, so their order must follow the slot numbering.
        /// </summary>
        TAG_TOUCH_OFF,   //タッチ 封印時
        TAG_TWO_PLATOONS_OFF, //二人出し 封印時
        TAG_CUT_OFF,    //カット 封印時
        TAG_TWO_PLATOONS_NUM_BASE, //絆数画像 [数字なし]

        SPECIAL_PLAYER_PLATE,   // プレイヤー必殺技プレート   100x128
        SPECIAL_ENEMY_PLATE,    // エネミー必殺技プレート     26x30
        /// <summary>
        /// SetVisible_SpecialSkillPlate adds the turns remaining to NUM0, so only counts 0..9 land
        /// on digit rows.
        /// </summary>
        SPECIAL_COUNT_NUM0,     // 必殺技カウント　0 　20x26
        SPECIAL_COUNT_NUM1,     // 必殺技カウント　1 　20x26
        SPECIAL_COUNT_NUM2,     // 必殺技カウント　2 　20x26
        SPECIAL_COUNT_NUM3,     // 必殺技カウント　3 　20x26
        SPECIAL_COUNT_NUM4,     // 必殺技カウント　4 　20x26
        SPECIAL_COUNT_NUM5,     // 必殺技カウント　5 　20x26
        SPECIAL_COUNT_NUM6,     // 必殺技カウント　6 　20x26
        SPECIAL_COUNT_NUM7,     // 必殺技カウント　7 　20x26
        SPECIAL_COUNT_NUM8,     // 必殺技カウント　8 　20x26
        SPECIAL_COUNT_NUM9,     // 必殺技カウント　9 　20x26
        SPECIAL_FLASH01,
        SPECIAL_FLASH02,
        FLASH,

        /// <summary>
        /// Start_SpecialSkill_Telop_Anim creates the three telop sprites from TELOP_MISS + i,
        /// matching SpecialSkill_Mode 0, 1 and 2.
        /// </summary>
        TELOP_MISS,             // ミス
        TELOP_GOOD,             // グッド
        TELOP_PERFECT,          // パーフェクト



        MAX,
    }

    enum eSkillNumberInit
    {
        /// <summary>
        /// Ten digit rows per attribute. SetSkillCount picks attr*10 + digit, and the tag cost
        /// labels use JUMP_NUM_0 + digit.
        /// </summary>
        STRIKE_NUM_0 = 0,
        STRIKE_NUM_1,
        STRIKE_NUM_2,
        STRIKE_NUM_3,
        STRIKE_NUM_4,
        STRIKE_NUM_5,
        STRIKE_NUM_6,
        STRIKE_NUM_7,
        STRIKE_NUM_8,
        STRIKE_NUM_9,

        CHOKE_NUM_0,
        CHOKE_NUM_1,
        CHOKE_NUM_2,
        CHOKE_NUM_3,
        CHOKE_NUM_4,
        CHOKE_NUM_5,
        CHOKE_NUM_6,
        CHOKE_NUM_7,
        CHOKE_NUM_8,
        CHOKE_NUM_9,

        FLIP_NUM_0,
        FLIP_NUM_1,
        FLIP_NUM_2,
        FLIP_NUM_3,
        FLIP_NUM_4,
        FLIP_NUM_5,
        FLIP_NUM_6,
        FLIP_NUM_7,
        FLIP_NUM_8,
        FLIP_NUM_9,

        /// <summary>
        /// Used for the tag cost digits rather than for an attack attribute.
        /// </summary>
        JUMP_NUM_0,
        JUMP_NUM_1,
        JUMP_NUM_2,
        JUMP_NUM_3,
        JUMP_NUM_4,
        JUMP_NUM_5,
        JUMP_NUM_6,
        JUMP_NUM_7,
        JUMP_NUM_8,
        JUMP_NUM_9,

        MAX,
    }

    /// <summary>
    /// Layout rows and sprites for the GUI sprites in eSprite order. Awake requires the layout to
    /// have at least eSprite.MAX rows.
    /// </summary>
    GameSpriteMan.SpriteInit[] m_SpriteInit = null;
    GameSprite2D[] m_Sprite = null;

    /// <summary>
    /// Rows and sprites for the battle-animation icons and the center flash, indexed by
    /// eEffectSprite.
    /// </summary>
    GameSpriteMan.SpriteInit[] m_EffectSpriteInit = null;
    GameSprite2D[] m_EffectSprite = null;

    /// <summary>
    /// Digit sprites for remaining-use counts and tag costs, indexed by eSkillCountSprite.
    /// SetSkillCount swaps their UVs instead of recreating them.
    /// </summary>
    GameSpriteMan.SpriteInit[] m_SkillCountInit = null;
    GameSprite2D[] m_SkillCountSprite = null;

    /// <summary>
    /// Rows from the icon layout, one per eLayout entry. Each row sets where an animated special
    /// icon layer is created.
    /// </summary>
    GameSpriteMan.SpriteInit[] m_IconSpriteInit = null;
    GameSprite2D[] m_IconSprite = null;

    /// <summary>
    /// Animation rows indexed by the player's attack attribute in the special slot, when SetVisible
    /// and SetVisibleAttackMenu show the special icon layers.
    /// </summary>
    GameSpriteMan.SpriteInit[] m_spriteInitIcon = null;

    /// <summary>
    /// Digit UV source rows built from the number CSV, one per line, in eSkillNumberInit order.
    /// </summary>
    GameSpriteMan.SpriteInit[] m_SkillNumberInit = null;
    GameSpriteMan.SpriteInit[] m_SkillIconInit = null;

    /// <summary>
    /// Button layout rows, two per button (inactive, then active), and the resulting buttons
    /// indexed by eButton.
    /// </summary>
    GameSpriteMan.SpriteInit[] m_BtnSpriteInit = null;
    GameButton[] m_ButtonIcon = null;

    UnityEngine.Vector2[] m_SkillPos = null;
    UnityEngine.Vector2[] m_BattlePos = null;

    //戦闘アニメ
    int[] m_BattleAnimIndex = null;
    /// <summary>
    /// True from BattleAnimStart until the FINISH phase; Update only calls phaseBattleAnim while it
    /// is set.
    /// </summary>
    bool m_BattleAnimFlag = false;
    /// <summary>
    /// Phases of the icon-collision animation: MOVE_CENTER, then SHAKE only after a player win with
    /// the special selected, then MOVE_OUTSIDE and FINISH. GetTouchSlot and
    /// Update_SpecialSkill_AnimButton also compare the special tap step counter with these numeric
    /// values.
    /// </summary>
    enum ePhaseBattleAnim
    {
        MOVE_CENTER,    //中心移動
        SHAKE,          // 揺れ
        MOVE_OUTSIDE,   //外移動

        FINISH,
        MAX,

        /// <summary>
        /// Idle value between animations.
        /// </summary>
        NULL = -1,

        /// <summary>
        /// Set by BattleAnimStart while a tutorial waits for the reverse button; phaseBattleAnim
        /// holds here until m_ReverseFlag becomes true.
        /// </summary>
        TUTORIAL    = 1000,
    }
    /// <summary>
    /// Current phase; is_PhaseBattleAnim_Wait reports whether it is TUTORIAL.
    /// </summary>
    ePhaseBattleAnim m_PhaseBattleAnim = ePhaseBattleAnim.NULL;
    /// <summary>
    /// Progress within a phase. MOVE_CENTER and MOVE_OUTSIDE add a fixed step per frame as a 0..1
    /// lerp factor, while SHAKE adds Time.deltaTime seconds.
    /// </summary>
    float m_BattleAnimTime = 0.0f;
    /// <summary>
    /// Set by SetWinChara. MOVE_OUTSIDE fades out the other side, and for any value other than
    /// PLAYER or ENEMY it fades out both.
    /// </summary>
    BattleConst.eCharaType m_BattleWinChara = BattleConst.eCharaType.NULL;

    //技回数
    BattleConst.eAttackAttribute[] m_PlayerAttackAttrib = null;
    /// <summary>
    /// Attribute shown in each slot. SetIcon writes it before SetSkillCount, which reads it to pick
    /// the digit row.
    /// </summary>
    BattleConst.eAttackAttribute[] m_EnemyAttackAttrib = null;
    /// <summary>
    /// Remaining uses per slot, kept in 0..99 by SetSkillCount. Zero hides a slot in every
    /// visibility method and makes GetTouchSlot ignore its button.
    /// </summary>
    int[] m_PlayerSkillCount = null;
    /// <summary>
    /// The enemy side's counterpart; IconResetPos uses its total to decide on revival.
    /// </summary>
    int[] m_EnemySkillCount = null;

    //リバースフラグ
    bool m_ReverseFlag = false;
    /// <summary>
    /// Incremented by AddReverse. While it is above zero, ReverseVisible keeps the reverse button
    /// hidden until ResetReverse.
    /// </summary>
    int m_ReverseCount = 0;

    /// <summary>
    /// Seconds to wait at the start of MOVE_OUTSIDE: 0.15 on the direct path and 0 after SHAKE.
    /// </summary>
    float m_BattleAnimDelay = 0.0f;

    //カットフラグ
    bool m_TagCutFlag = false;
    /// <summary>
    /// Incremented by AddTagCut and cleared only by ResetTagCut.
    /// </summary>
    int m_TagCutCount = 0;

    //タッチカットフラグ
    bool m_TagTouchCutFlag = false;
    /// <summary>
    /// Incremented by AddTagTouchCut and cleared by ResetTagTouchCut.
    /// </summary>
    int m_TagTouchCutCount = 0;
    /// <summary>
    /// Only written, by Awake and SetTagTouchCutMax.
    /// </summary>
    int m_TagTouchCutMax = 0;

    //絆ポイント
    int m_PlayerBondsPoint = 0;
    /// <summary>
    /// Bond points set from outside. SetVisibleTagMenu compares the player's value with 2 and 5,
    /// the cut menus with 3, and the enemy's value is compared with 5.
    /// </summary>
    int m_EnemyBondsPoint= 0;

    //メンバー表示
    int m_MemberPlayerIndex;
    /// <summary>
    /// Which member row of the m_Member arrays SetSkillCount mirrors counts into; ChangeDispMember
    /// switches it.
    /// </summary>
    int m_MemberEnemyIndex;

    /// <summary>
    /// Per-member copies of attribute and count. SetMemberIconParam writes them, and
    /// ChangeDispMember pushes one row back onto the visible slots through SetIcon.
    /// </summary>
    BattleConst.eAttackAttribute[,] m_MemberPlayerAttackAttrib = null;
    BattleConst.eAttackAttribute[,] m_MemberEnemyAttackAttrib = null;
    int[,] m_MemberPlayerSkillCount = null;
    int[,] m_MemberEnemySkillCount = null;

    // ********************************
    private int SpecialSkill_SlotNumber  = DEFAULT_SPECIAL_SKILL_NO;  //必殺技スロット
    /// <summary>
    /// Turns counted by AddSpecialSkillTurn, which runs once per finished battle animation; it goes
    /// back to 0 whenever the special slot has no uses left.
    /// </summary>
    private int m_AccseptTurn_Num        = 0;                //開始からのターン数をカウント　n ターン以下ならば必殺技発動
    /// <summary>
    /// Period of the special skill; Awake sets 3. The special is armed when m_AccseptTurn_Num %
    /// period equals period - 1, so with 3 it arms on turns 2, 5, 8 and so on. It is used as a
    /// divisor, so it must be positive.
    /// </summary>
    private int m_BootSpecialTurn        = 0;                //n ターンにつき１回
    /// <summary>
    /// Armed state set by Check_SpecialSkill_Condition. While true, the special slot plays the tap
    /// minigame, and the turn-count plate is hidden.
    /// </summary>
    private bool flg_SpecialSkill        = false;            //必殺技発動中
    /// <summary>
    /// Set when the special slot is tapped during the minigame, and cleared by each Update that
    /// finds the special not armed or disabled. phaseBattleAnim reads it to choose the powered-up
    /// win effect.
    /// </summary>
    private bool flg_Select_SpecialSkill = false;            //必殺技選択を行える
    /// <summary>
    /// When true, Check_SpecialSkill_Condition never arms the special,
    /// Update_SpecialSkill_AnimButton returns early with gain 1.0, and the plate stays hidden.
    /// </summary>
    private bool flg_Disable_SpecialSkill= false;            //必殺技をさせなくする
    /// <summary>
    /// Result of Calc_SpecialSkill. It indexes m_Special_Telop and picks the result scaling and the
    /// power-up strength.
    /// </summary>
    private int SpecialSkill_Mode        = 0;                //0:Miss        1:Good        2:Perfect
    /// <summary>
    /// SkillRange of the special slot's skill, capped at 4, used as the index into the shrink-speed
    /// table.
    /// </summary>
    private int m_use_skill_level        = 0;                //選択したスキルのレベル
    /// <summary>
    /// Screen positions for slots 0..2, used to place the SPECIAL ring, the telop and the animated
    /// icon layers over the special slot.
    /// </summary>
    Vector3[] Special_ButtonPos = new Vector3[3]{new Vector3(85.0f,550.0f,10.0f),        // ターン表示スロット１　座標
                                                  new Vector3(245,550,10.0f),            // ターン表示スロット２　座標
                                                 new Vector3(405,550,10.0f)              // ターン表示スロット３　座標
                                                };

    // **演出関連
    private bool flg_SpecialSkill_Telop  = false;            //演出再生に使用するフラグ
    /// <summary>
    /// Seconds the result telop has been shown; it is hidden after 0.75.
    /// </summary>
    private float SpecialSkill_Telop_timer;
    /// <summary>
    /// Telop scale, starting at 10 and multiplied by 0.6 each frame down to 1: 10, 6, 3.6, 2.16,
    /// 1.296, then held at 1.
    /// </summary>
    private float SpecialSkill_Telop_scale;
    /// <summary>
    /// Phase value of the special ring. It falls from 1 toward 0 and wraps back to 1, and its value
    /// at the tap decides the grade in Calc_SpecialSkill: below 0.4 Perfect, below 0.8 Good,
    /// otherwise Miss.
    /// </summary>
    private float SpecialSkill_ScaleAnim = 1.0f;             //演出用スケール値
    /// <summary>
    /// Three telops indexed by eTelop and SpecialSkill_Mode.
    /// </summary>
    GameSprite2D[]   m_Special_Telop = null;                 //演出スプライトデータ :テロップ[MISS,GOOD,PERFECT]
    /// <summary>
    /// [0] is the special plate and [1] the turns-remaining digit, whose UV is swapped in
    /// SetVisible_SpecialSkillPlate.
    /// </summary>
    GameSprite2D[]   m_Special_Counter = null;               //必殺技カウント数表示[counter][Uv変更]
    /// <summary>
    /// Damage multiplier returned by Get_SpecialSkill_Gain: 1.0 unless a tap on the armed special
    /// slot set 0.5, 1.2 or 1.5.
    /// </summary>
    private float SpecialSkill_Damage_Gain  = 1.0f;          //必殺技演出による、ダメージ倍率

    /// <summary>
    /// Public multipliers. Calc_SpecialSkill assigns the three special rates, and the 1.5 value
    /// also drives ring speed and the Good result scale cap.
    /// </summary>
    public const   float NORMAL_SKILL_RATE  = 1.0f;
    public const   float SPECIAL_SKILL_MISS_RATE= 0.5f;
    public const   float SPECIAL_SKILL_GOOD_RATE= 1.2f;      //計算方式見直し(2016/06/20)
    public const   float SPECIAL_SKILL_PERFECT_RATE= 1.5f;
    /// <summary>
    /// Same order as SpecialSkill_Mode and as the TELOP rows, so the mode indexes the telop
    /// directly.
    /// </summary>
    private enum eTelop             //演出用スプライトデータ :テロップ[MISS,GOOD,PERFECT]
    {
        MISS = 0,
        GOOD,
        PERFECT,

        MAX
    }

    //  とりあえず、プレイヤーの攻撃方法３つ　変化なし
    //* 計算方式:ダメージ量から計算する
    //* 何も必殺技を押していないならば　正常ダメージ
    //* 連続２回目以降はパネル表示を行い、リバース成功、失敗でダメージ変更
    //* アイコンからダメージ値（倍率）がBattle_UIから取得され、ダメージに影響する
    //* パフェ    　1.5       150%
    //* グッド    　1.2       120%
    //* ミス　　    0.5        50%
    // ********************************

    private enum eSpecialUI
    {
        BASE = 0,
        NUMBER,

        MAX,
    }

    /// <summary>
    /// Count of consecutive resets that found the side with zero uses in total. IconResetPos
    /// revives the side once it exceeds 1, so revival happens on the second such reset.
    /// </summary>
    int Skill_Recover_Player_PenaltyCount = 0;
    int Skill_Recover_Enemy_PenaltyCount  = 0;

    // 表示ディレイ
    float m_Visible_Delay = 0.0f;
    /// <summary>
    /// Player-side revival delay. While set, Update_Visible_Delay keeps the player slots hidden
    /// until m_Visible_Delay reaches zero, and the SetVisible paths skip the player side.
    /// </summary>
    bool m_flg_Visible_Delay = false;

    /// <summary>
    /// Enemy-side revival delay, handled the same way by Update_Visible_Delay.
    /// </summary>
    float m_Visible_Delay_enemy = 0.0f;
    bool m_flg_Visible_Delay_enemy = false;

    /// <summary>
    /// Set when the second tap on the special slot is accepted. It stops both ring animation
    /// branches, so Update_SpecialSkill_AnimButton falls through to the result scaling.
    /// </summary>
    bool m_flg_Special_Tap = false;
    /// <summary>
    /// Tap step counter for the special slot. GetTouchSlot moves it from 0 (press) to 1 (wait for
    /// release) to 2 (timed tap), and Update_SpecialSkill_AnimButton pulses on 0 and shrinks the
    /// ring on 1 and 2.
    /// </summary>
    int m_Special_SelectTap_count = 0;
    /// <summary>
    /// Enables the notification and ring animation. It is cleared once the result scaling runs, or
    /// when a menu switch or a slot selection hides the special button.
    /// </summary>
    bool m_Special_SelectTap_Anim = false;

    /// <summary>
    /// Slot last returned by GetTouchSlot. The result scaling runs only when it equals the special
    /// slot.
    /// </summary>
    int m_Select_SkillSlot_No;

    /// <summary>
    /// Components on the LevelScript object, looked up in Start. Update_Visible_Delay, IconResetPos
    /// and phaseBattleAnim need them, so none of those may run before Start.
    /// </summary>
    private Battle m_script_battle;
    private Battle_Special script_Battle_Special;     //必殺技の演出
    private Battle_Powerup script_Battle_Powerup;     //いちにのさん
    private Battle_UiShake script_Battle_UiShake;
    private Battle_SkillRevival script_Battle_SkillRevival;
    private SkillPower script_SkillPower;

    /// <summary>
    /// Enemy death mode, set by SetDeathMode. The enemy then shows only the death sprite, revives
    /// only slot 2, and cannot bring up the reverse button.
    /// </summary>
    bool m_EnemyDeathFlag = false;

    /// <summary>
    /// True while the tag menu replaces the attack slots. GetTouchSlot uses it to pick which
    /// buttons to poll.
    /// </summary>
    bool m_DispTagMenuFlag = false; // タグ関連ボタンを表示中フラグ

    /// <summary>
    /// Janken mode. SetIcon and SetIconBattlePos then load file textures instead of atlas UVs;
    /// sprites set earlier are not refreshed.
    /// </summary>
    private bool m_BattleJankenFlag = false;    //戦闘じゃんけんUI

    /// <summary>
    /// Clears penalty counters and the latched reverse and cut flags without touching counts or
    /// sprites, so it can run between battles.
    /// </summary>
    public void Init_Param()
    {
        Skill_Recover_Player_PenaltyCount = 0;
        Skill_Recover_Enemy_PenaltyCount = 0;
        m_ReverseFlag = false;
        m_TagCutFlag = false;
        m_TagTouchCutFlag = false;
        m_Special_SelectTap_Anim = false;
    }

    /// <summary>
    /// Builds every sprite and button once, hidden, under m_Gui and m_Btn. The layouts must hold at
    /// least as many rows as each enum's MAX, and CSV rows become SpriteInit entries in file order.
    /// </summary>
    private void Awake()
    {
        //SE
        gameObject.AddComponent<GlobalScriptManLoader>();

        //技回数番号
        CsvToArray SkillNumberCsv = new CsvToArray(m_SkillNumberCsv);
        // One SpriteInit per CSV line, so the line order must match eSkillNumberInit (ten digits
        // per attribute).
        int SkillNumberCount = SkillNumberCsv.GetLineCount();
        m_SkillNumberInit = new GameSpriteMan.SpriteInit[SkillNumberCount];
        for (int i = 0; i < SkillNumberCount; i++)
        {
            // GameSpriteMan.instance must already exist, since every Create and CreateSpriteInit
            // call in Awake goes through it.
            m_SkillNumberInit[i] = GameSpriteMan.instance.CreateSpriteInit(SkillNumberCsv.GetArray(i));
        }

        //スキルアイコン
        CsvToArray SkillIconCsv = new CsvToArray(m_SkillIconCsv);
        int SkillIconCount = SkillIconCsv.GetLineCount();
        m_SkillIconInit = new GameSpriteMan.SpriteInit[SkillIconCount];
        for (int i = 0; i < SkillIconCount; i++)
        {
            m_SkillIconInit[i] = GameSpriteMan.instance.CreateSpriteInit(SkillIconCsv.GetArray(i));
        }
        //GUIのスプライト
        m_SpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_GuiSpriteLayout, -1);
        // One sprite per eSprite entry, created from layout rows 0..MAX-1.
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];

        // Shifts the layout rect of every enemy slot sprite, 3 through 12, down by 40 before the
        // sprites are created, so the offset is baked into their positions.
        if(UserData.instance.NetworkMatch_Mode == 1)
        {
            for( int i=(int)eSprite.ENEMY_SLOT_1_OFF; i<=(int)eSprite.ENEMY_SLOT_3_DEATH; ++i )
            {
                m_SpriteInit[i].m_Rect.y += 40.0f;       // Inventoryの３カラム化によるＹズレ調整
            }
        }

        // Creates each sprite centered and hidden; the visibility methods decide later what
        // appears.
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            m_Sprite[i] = GameSpriteMan.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            float scale = 0.45f;
            // Indices 0..2 and 13..19 are player-side sprites and get 0.75; the rest, the enemy
            // sprites, get 0.45.
            if((( 0 <= i ) && ( i <= 2 )) || (( 13 <= i) && ( i <= 19 )))
            {
                scale = 0.75f;  // スキルアイコン（プレーヤー側）は0.75
            }
            m_Sprite[i].SetScale(scale, scale);  //*小さくして表示
            m_Sprite[i].SetVisible(false);
        }

        //エフェクトスプライト
        //必殺技用で使用　画像一枚+数字に数字をスクロールさせるイメージ
        m_EffectSpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_EffectSpriteLayout, -1);
        // One effect sprite per eEffectSprite entry. SetIconBattlePos later swaps their textures
        // per round.
        m_EffectSprite = new GameSprite2D[(int)eEffectSprite.MAX];

        for (int i = 0; i < (int)eEffectSprite.MAX; i++)
        {
            m_EffectSprite[i] = GameSpriteMan.instance.Create(m_EffectSpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_EffectSprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            m_EffectSprite[i].SetVisible(false);
        }
        // The center flash uses additive blending and starts fully transparent; MOVE_CENTER raises
        // its alpha from 0 to 1.
        m_EffectSprite[(int)eEffectSprite.CENTER_EFFECT].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_EffectSprite[(int)eEffectSprite.CENTER_EFFECT].SetColor(1.0f, 1.0f, 1.0f, 0.0f);

        //使用回数スプライト(0~9)
        //念のためアイコンで使用している番号は使用しない
        m_SkillCountInit = GameSpriteMan.instance.CreateSpriteInitArray(m_SkillCountLayout, -1);
        // Digit sprites for all counts; their UVs are set later by SetSkillCount and the tag menu
        // methods.
        m_SkillCountSprite = new GameSprite2D[(int)eSkillCountSprite.MAX];

        // Enemy digit sprites 6..11 get the same 40-unit layout shift as the enemy slot sprites.
        if (UserData.instance.NetworkMatch_Mode == 1)
        {
            for (int i = (int)eSkillCountSprite.ENEMY_SKILL_COUNT_1_10; i <= (int)eSkillCountSprite.ENEMY_SKILL_COUNT_3_1; ++i)
            {
                m_SkillCountInit[i].m_Rect.y += 40.0f;       // Inventoryの３カラム化によるＹズレ調整
            }
        }

        for (int i = 0; i < (int)eSkillCountSprite.MAX; i++)
        {
            m_SkillCountSprite[i] = GameSpriteMan.instance.Create(m_SkillCountInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_SkillCountSprite[i].SetVisible(false);
            m_SkillCountSprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);

            // Enemy digits (6..11) stay at 0.9. Player digits 0..5 and tag digits 12..14 get 1.25.
            float scale = 0.9f;

            //アイコン分小さくする
            if ((( 0 <= i ) && ( i <= 5 )) || (( 12 <= i) && ( i <= 14 )))
            {
                scale = 1.25f;  // スキルアイコン（プレーヤー側）は0.75　数字は×1.25
            }
            m_SkillCountSprite[i].SetScale(scale, scale);  //*小さくして表示
        }

        //Btnスプライト
        string[] btnName = new string[(int)eButton.MAX]
        {
            "BTN_SLOT_1",
            "BTN_SLOT_2",
            "BTN_SLOT_3",
            "BTN_REVERSE",
            "BTN_FLASH",
            "BTN_TAG_MENU",
            "BTN_TAG_TOUCH",
            "BTN_TAG_TWO_PLATOONS",
			"BTN_ATTACK_MENU",	// ショートカットボタン
            "BTN_TAG_CUT",
            "BTN_TAG_TOUCH_CUT",
        };

        // Each button takes two consecutive layout rows, inactive then active. Button i uses rows
        // 2i and 2i+1, so TAG_MENU (5) uses rows 10 and 11, and the layout needs 2 * eButton.MAX
        // rows.
        m_BtnSpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
        m_ButtonIcon = new GameButton[(int)eButton.MAX];
        int btnSpriteCount = 0;
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            // The hit rect is 150x150 at the inactive row's position, whatever size the image is.
            Rect r = new Rect(m_BtnSpriteInit[btnSpriteCount].m_Rect.x, m_BtnSpriteInit[btnSpriteCount].m_Rect.y, 150, 150);
            m_ButtonIcon[i] = GameButtonMan.instance.Create(r, m_BtnSpriteInit[btnSpriteCount], m_BtnSpriteInit[btnSpriteCount + 1], m_Btn.transform, btnName[i]);
            // Advances past the inactive and active rows just used.
            btnSpriteCount += 2;

            m_ButtonIcon[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            m_ButtonIcon[i].SetVisible(false);

            //攻撃スロット・リバース・必殺技ボタンは小さくする
            if (i <= (int)eButton.SPECIAL)
            {
                // Slots, reverse and the special ring are drawn at 0.75.
                // Reset_SpecialSkill_AnimButton restores this value after the ring animation
                // changes it.
                m_ButtonIcon[i].GetInActiveSprite().SetScale(0.75f, 0.75f);
                m_ButtonIcon[i].GetActiveSprite().SetScale(0.75f, 0.75f);
            }
        }

        // ** 演出スプライトデータ **
        m_Special_Telop = new GameSprite2D[(int)eTelop.MAX];
        // Telop sprites for Miss, Good and Perfect, built from consecutive icon CSV rows starting
        // at TELOP_MISS.
        for (int i = 0; i < (int)eTelop.MAX; i++)
        {
            int texture_id = ((int)eSkillIconInit.TELOP_MISS + i); // テクスチャ変更ID
            m_Special_Telop[i] = GameSpriteMan.instance.Create(m_SkillIconInit[texture_id], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Special_Telop[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            m_Special_Telop[i].SetVisible(false);
        }

        // スプライト情報基本形を作る
        m_Special_Counter = new GameSprite2D[2];
        // Builds the special plate and its digit. Each loop step picks its source row from
        // uvType[i].
        for (int i = 0; i < m_Special_Counter.Length; i++)
        {
            // UV変更用のスプライトデータ
            int[] uvType = new int[2]
            {
                (int)eSkillIconInit.SPECIAL_PLAYER_PLATE,  // 必殺技プレート
                (int)eSkillIconInit.SPECIAL_COUNT_NUM0,    // 必殺技カウント
            };
            // [0] starts with the plate image and [1] with the 0 digit;
            // SetVisible_SpecialSkillPlate changes only [1].
            m_Special_Counter[i] = GameSpriteMan.instance.Create(m_SkillIconInit[uvType[i]], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Special_Counter[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            m_Special_Counter[i].SetVisible(false);
        }
        // **** //

        //アイコン表示アニメ
        m_IconSpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_IconLayout, (int)eLayout.MAX);
        // Two animated layers drawn over the special slot, as the armed special's icon.
        m_IconSprite = new GameSprite2D[(int)eIcon.MAX];

        //2回分
        int idTmp = (int)eIcon.ICON_ANIME1;
        // Position row and animation layout share the eIcon index, since eLayout starts at the
        // same value.
        int layoutId = idTmp;
        // m_spriteInitIcon is reassigned for the second layer, so after Awake it holds the second
        // layout's rows.
        m_spriteInitIcon = GameSpriteMan.instance.CreateSpriteInitArray(m_IconSpriteLayout[idTmp], -1);   //*ALL
        m_IconSprite[idTmp] = GameSpriteMan.instance.Create(m_IconSpriteInit[layoutId], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
        m_IconSprite[idTmp].SetLayer(GameSpriteMan.eLayer.FRONT);
        // Loads the first animation row as the starting texture; SetVisible later picks a row by
        // attack attribute.
        m_IconSprite[idTmp].ChangeSpriteTexture(m_spriteInitIcon[0]);
        // Additive blending, started and hidden until a special is armed.
        m_IconSprite[idTmp].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_IconSprite[idTmp].AnimPlay(0);
        m_IconSprite[idTmp].SetVisible(false);

        // Same setup for the second layer from the second layout.
        int icon2 = (int)eIcon.ICON_ANIME2;
        layoutId = icon2;
        m_spriteInitIcon = GameSpriteMan.instance.CreateSpriteInitArray(m_IconSpriteLayout[icon2], -1);   //*ALL
        m_IconSprite[icon2] = GameSpriteMan.instance.Create(m_IconSpriteInit[layoutId], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
        m_IconSprite[icon2].SetLayer(GameSpriteMan.eLayer.FRONT);
        m_IconSprite[icon2].ChangeSpriteTexture(m_spriteInitIcon[0]);
        m_IconSprite[icon2].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
        m_IconSprite[icon2].AnimPlay(0);
        m_IconSprite[icon2].SetVisible(false);

        //バトル関連
        m_BattlePos = new Vector2[6];
        // Screen positions for the battle icons: each side starts near its own edge, meets the
        // other near the center, and leaves toward its own edge.
        m_BattlePos[(int)eButtonPos.PLAYER_INIT] = new Vector2(273, 319);
        m_BattlePos[(int)eButtonPos.PLAYER_COLLISION] = new Vector2(376, 319);
        m_BattlePos[(int)eButtonPos.PLAYER_FINISH] = new Vector2(162, 319);
        m_BattlePos[(int)eButtonPos.ENEMY_INIT] = new Vector2(723, 319);
        m_BattlePos[(int)eButtonPos.ENEMY_COLLISION] = new Vector2(619, 319);
        m_BattlePos[(int)eButtonPos.ENEMY_FINISH] = new Vector2(833, 319);

        // Receives the slot that SetIconBattlePos gets, indexed by character type.
        m_BattleAnimIndex = new int[2];
        m_BattleAnimIndex[(int)BattleConst.eCharaType.PLAYER] = (int)BattleConst.eAttackAttribute.STRIKE;
        m_BattleAnimIndex[(int)BattleConst.eCharaType.ENEMY] = (int)BattleConst.eAttackAttribute.STRIKE;

        // Resets the animation state machine to idle.
        m_BattleAnimFlag = false;
        m_PhaseBattleAnim = ePhaseBattleAnim.NULL;
        m_BattleAnimTime = 0.0f;
        m_BattleWinChara = BattleConst.eCharaType.NULL;

        //技回数
        m_PlayerAttackAttrib = new BattleConst.eAttackAttribute[(int)BattleConst.ePlayerSkillSlot.MAX_SLOT];
        // One entry per skill slot and side, all starting as STRIKE with zero uses, so every slot
        // is hidden until SetIcon or SetSkillCount supplies a count.
        m_EnemyAttackAttrib = new BattleConst.eAttackAttribute[(int)BattleConst.ePlayerSkillSlot.MAX_SLOT];
        m_PlayerSkillCount = new int[(int)BattleConst.ePlayerSkillSlot.MAX_SLOT];
        m_EnemySkillCount = new int[(int)BattleConst.ePlayerSkillSlot.MAX_SLOT];
        for (int i = 0; i < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; i++)
        {
            m_PlayerAttackAttrib[i] = BattleConst.eAttackAttribute.STRIKE;
            m_EnemyAttackAttrib[i] = BattleConst.eAttackAttribute.STRIKE;
            m_PlayerSkillCount[i] = 0;
            m_EnemySkillCount[i] = 0;
        }

        //リバースフラグ
        m_ReverseFlag = false;
        m_ReverseCount = 0;

        //カット
        m_TagCutFlag = false;
        m_TagCutCount = 0;

        //タッチカット
        m_TagTouchCutFlag = false;
        m_TagTouchCutCount = 0;
        m_TagTouchCutMax = 0;

        m_BattleAnimDelay = 0.0f;

        //絆ポイント 初期化
        m_PlayerBondsPoint = 0;
        m_EnemyBondsPoint = 0;

        //メンバー表示
        m_MemberPlayerIndex = (int)BattleConst.eMemberType.FIRST;
        // Counts written by SetSkillCount go into member FIRST until ChangeDispMember switches the
        // index.
        m_MemberEnemyIndex = (int)BattleConst.eMemberType.FIRST;
        // Per-member tables sized members by slots, all starting as STRIKE with zero uses.
        m_MemberPlayerAttackAttrib = new BattleConst.eAttackAttribute[(int)BattleConst.eMemberType.MAX, (int)BattleConst.ePlayerSkillSlot.MAX_SLOT];
        m_MemberEnemyAttackAttrib = new BattleConst.eAttackAttribute[(int)BattleConst.eMemberType.MAX, (int)BattleConst.ePlayerSkillSlot.MAX_SLOT];
        m_MemberPlayerSkillCount = new int[(int)BattleConst.eMemberType.MAX, (int)BattleConst.ePlayerSkillSlot.MAX_SLOT];
        m_MemberEnemySkillCount = new int[(int)BattleConst.eMemberType.MAX, (int)BattleConst.ePlayerSkillSlot.MAX_SLOT];
        for (int i = 0; i < (int)BattleConst.eMemberType.MAX; ++i)
        {
            for (int j = 0; j < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; ++j)
            {
                m_MemberPlayerAttackAttrib[i, j] = BattleConst.eAttackAttribute.STRIKE;
                m_MemberEnemyAttackAttrib[i, j] = BattleConst.eAttackAttribute.STRIKE;
                m_MemberPlayerSkillCount[i, j] = 0;
                m_MemberEnemySkillCount[i, j] = 0;
            }
        }

        // The turn counter starts at 0.
        m_AccseptTurn_Num = 0;
        // Default special period of three turns, replaceable through Set_BootSpecialTurn.
        m_BootSpecialTurn = 3;

        Skill_Recover_Player_PenaltyCount = 0;
        Skill_Recover_Enemy_PenaltyCount = 0;

        m_EnemyDeathFlag = false;
        m_DispTagMenuFlag = false;
        m_BattleJankenFlag = false;
    }

    /// <summary>
    /// Needs a GameObject named LevelScript carrying Battle, Battle_Special, Battle_Powerup,
    /// Battle_UiShake, Battle_SkillRevival and SkillPower, since the fields found here are used
    /// without checks.
    /// </summary>
    private void Start()
    {
        GameObject scene_obj     = GameObject.Find("LevelScript");
        script_Battle_Special    = scene_obj.GetComponent<Battle_Special>();
        script_Battle_Powerup    = scene_obj.GetComponent<Battle_Powerup>();
        script_Battle_UiShake    = scene_obj.GetComponent<Battle_UiShake>();
        script_Battle_SkillRevival = scene_obj.GetComponent<Battle_SkillRevival>();
        m_script_battle          = scene_obj.GetComponent<Battle>();
        script_SkillPower        = scene_obj.GetComponent<SkillPower>();
        // Touch starts enabled; tutorials turn it off with Tutorial_DisableButton.
        m_Tutorial_DisableTouch = false;
        Skill_Recover_Player_PenaltyCount = 0;
        Skill_Recover_Enemy_PenaltyCount = 0;
    }

    /// <summary>
    /// 必殺技アニメーション初期化　
    /// </summary>
    void Reset_SpecialSkill_AnimButton()
    {
        // Clears the armed state, tap progress and both revival delays, then re-arms from the
        // current counts at the end. IconResetPos and the return to the attack menu call it.
        flg_SpecialSkill          = false;    // 発動中フラグオフ
        m_flg_Special_Tap         = false;    // タッチされたフラグオフ
        m_Special_SelectTap_count = 0;
        m_Visible_Delay           = 0.0f;
        m_flg_Visible_Delay       = false;
        m_Visible_Delay_enemy     = 0.0f;
        m_flg_Visible_Delay_enemy = false;
        flg_Select_SpecialSkill   = false;

        // Reads the special slot again from UserData, so a change made there takes effect at the
        // next reset.
        SpecialSkill_SlotNumber   = UserData.instance.SpecialSkill_Slot;  // スキルボタンポジション復帰

        // Restores the 0.75 scale and alpha material on SLOT_1..REVERSE, which the ring animation
        // and the result scaling change.
        float scale = 0.75f;
        for (int i = 0; i <=(int)eButton.REVERSE; i++) // スキルボタンのスケールのみ初期化
        {
            m_ButtonIcon[i].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.ALPHA);
            m_ButtonIcon[i].GetInActiveSprite().SetScale(scale, scale);
            m_ButtonIcon[i].GetActiveSprite().SetScale(scale, scale);
        }
        //演出終了のためスケールを戻す
         m_Sprite[SpecialSkill_SlotNumber].SetScale(0.75f, 0.75f);

        // Puts the ring back at full size and clears the damage gain and the grade before arming
        // again.
        SpecialSkill_ScaleAnim    = 1.0f;    // anim_skill_scale
        SpecialSkill_Damage_Gain  = 1.0f;    // Reset Anim Damage 
        SpecialSkill_Mode         = 0;

        // Must run after the slot number is reloaded, since it reads the count and the skill for
        // that slot.
        Check_SpecialSkill_Condition();      // 必殺技発動条件セット
    }

    /// <summary>
    /// 必殺技発動条件チェック
    /// 発動条件が設定された場合は演出フラグを満たすように
    /// </summary>
    void Check_SpecialSkill_Condition()
    {
        // 必殺技スキルのユーズカウントは再生前、かつ別リソースから参照のため、スキップを行わないように設定
        if (m_PlayerSkillCount[SpecialSkill_SlotNumber] == 0)
        {
            // A special slot with no uses left is never armed, and its skill level is not updated.
            return;
        }

        //*　必殺技発動タイミング数管理
        int ta            = m_AccseptTurn_Num % m_BootSpecialTurn;
        // Turns left before arming. With period 3 and counter 4, 4 % 3 = 1 and 3 - 1 - 1 = 1; at
        // counter 5, 5 % 3 = 2 gives 0, which arms the special.
        int frequency     = (m_BootSpecialTurn-ta-1);

        // Arms only at zero turns left and while not disabled. It never clears flg_SpecialSkill;
        // only Reset_SpecialSkill_AnimButton does.
        if ((frequency == 0)
        && (flg_Disable_SpecialSkill == false))
        {
            // 条件をクリアしたらフラグを有効にする
            flg_SpecialSkill            = true;
            m_Special_SelectTap_Anim = true;
        }
        // *********************
        // ** スロットIDに応じて、使用するスキルIDを決定 **
        int use_skill_id = MonoSingleton<UserData>.instance.Skill3; // 初期値スキルスロット３

        // Maps the special slot to the player's skill in that slot, falling back to Skill3.
        switch (SpecialSkill_SlotNumber)
        {
            case 0: use_skill_id = (int)UserData.instance.Skill1; break;
            case 1: use_skill_id = (int)UserData.instance.Skill2; break;
            case 2: use_skill_id = (int)UserData.instance.Skill3; break;
        }
        // In network match mode, when the second member is shown, the skill ID comes from the tag
        // skill set instead.
        if( UserData.instance.NetworkMatch_Mode == 1 )
        {
            if( m_MemberPlayerIndex == 1 )  // 2人目のメンバー
            {
                switch (SpecialSkill_SlotNumber)
                {
                    case 0: use_skill_id = (int)UserData.instance.TagSkill1; break;
                    case 1: use_skill_id = (int)UserData.instance.TagSkill2; break;
                    case 2: use_skill_id = (int)UserData.instance.TagSkill3; break;
                }
            }
        }

        //スキル情報を参照　演出に影響する「レンジ値」から演出倍率を変えるためのもの
        SkillInfoData skillInfo = MonoSingleton<SkillInfo>.instance.GetData(use_skill_id);
        // SkillRange sets ring speed. Values of 4 and above are capped at 4, so the table index
        // stays within its six entries.
        m_use_skill_level = skillInfo.SkillRange;
        if (m_use_skill_level >= 4)
        {
            m_use_skill_level = 4;
        }
    }

    /// <summary>
    /// 必殺技アニメーション更新処理
    /// </summary>
    void Update_SpecialSkill_AnimButton()
    {
        // ** 演出フラグ確認 **
        if (flg_SpecialSkill == false)
        {
            // While nothing is armed, the gain goes back to 1.0 every frame and the selection flag
            // is cleared, so callers must read them while the special is armed.
            SpecialSkill_Damage_Gain = 1.0f;
            flg_Select_SpecialSkill = false;
            return; // 一連処理の終了
        }
        // The disable flag overrides an armed special in the same way.
        if( flg_Disable_SpecialSkill )
        {
            SpecialSkill_Damage_Gain = 1.0f;
            flg_Select_SpecialSkill = false;
            return; // 一連処理の終了
        }

        // ** アニメーションの更新　**
        int slot_no = SpecialSkill_SlotNumber;
        // Every branch below derives its scale from 0.75, the resting size of the slot buttons.
        float scale = 1.0f;
        // ********************
        {
            //　必殺技演出
            if (m_Special_SelectTap_Anim)
            {
                // 必殺技通知演出
                if ((m_Special_SelectTap_count == (int)ePhaseBattleAnim.MOVE_CENTER)
                &&  (m_flg_Special_Tap == false))
                {
                        // Notification pulse on tap step 0: the phase falls by 1.5 per second and
                        // wraps to 1, so the slot pulses between 0.75 and about 0.94 (0.75 * 1.25)
                        // roughly every 0.67 s.
                        SpecialSkill_ScaleAnim  -= Time.deltaTime * SPECIAL_SKILL_PERFECT_RATE;
                    // Wraps instead of clamping, so the pulse repeats until the first press.
                    if (SpecialSkill_ScaleAnim < 0.0f) { SpecialSkill_ScaleAnim = 1.0f; }

                    // Example: phase 0.6 gives 1 + 0.15 = 1.15, times 0.75 = 0.8625.
                    scale = 1.00f + SpecialSkill_ScaleAnim * 0.25f;
                    scale = 0.75f * scale;

                    m_ButtonIcon[slot_no].GetInActiveSprite().SetScale(scale, scale);
                    // Raises the slot button and its number plate above the neighbouring slots
                    // while they are enlarged.
                    m_ButtonIcon[slot_no].GetInActiveSprite().SetDepth(15.0f); // 前面にキーをだす
                    //演出が重なる前提条項なしでセットし通知とする

                    // ******************
                    m_Sprite[SpecialSkill_SlotNumber].SetScale(scale, scale);
                    // Returns here, so the ring, the result scaling and the hiding of the SPECIAL
                    // button below do not run during the pulse.
                    m_Sprite[SpecialSkill_SlotNumber].SetDepth(14.5f); // 前面にだす

                    // Leaving here also skips hiding the animated icon layers below, so they stay
                    // visible during the pulse.
                    return; // 演出中終了
                }
                else if (((m_Special_SelectTap_count > (int) ePhaseBattleAnim.MOVE_CENTER)
                        &&(m_Special_SelectTap_count < (int) ePhaseBattleAnim.FINISH))
                        &&(m_flg_Special_Tap == false))
                {
                    // Shrink speed per second for skill levels 0..4. Level 0 shrinks in about 0.67
                    // s per cycle and level 4 in about 0.33 s, which narrows the Perfect window, a
                    // phase below 0.4.
                    float[]   Special_ANIM_INTERVAL = new float[6]  // ** Level に応じた演出スピード変更
                    {
                         SPECIAL_SKILL_PERFECT_RATE,    // Level 1～10
                        (SPECIAL_SKILL_PERFECT_RATE+0.25f),    // Level 1～10
                         2.0f,          // Level 11～20
                        (2.5f),         // Level 21～30
                        (3.0f),         // Level 31～40
                        (3.0f),         // Level   40以上
                    };

                // The ring phase runs from 1 down to 0; tapping while it is below 0.4 gives
                // Perfect.
                SpecialSkill_ScaleAnim  -= Time.deltaTime * Special_ANIM_INTERVAL[m_use_skill_level];

                // Each wrap plays a cue, so a player who misses the window hears the next cycle
                // start.
                if (SpecialSkill_ScaleAnim < 0.0f)
                {
                    SpecialSkill_ScaleAnim = 1.0f;
                        //一周したので効果音を再生
                    MonoSingleton<GameSeMan>.instance.BattleSkillPlay(GameSeMan.eBattleSkillNum.SE_BS_019);
                }
                // The slot itself stays at rest size, and only the SPECIAL ring overlay changes
                // scale.
                scale = 0.75f;

                m_ButtonIcon[slot_no].GetInActiveSprite().SetScale(scale, scale);
                m_Sprite[SpecialSkill_SlotNumber].SetScale(scale, scale);


                    //演出中の必殺技アイコン数字を配置する位置
                m_ButtonIcon[(int)eButton.SPECIAL].SetPosOffset(Special_ButtonPos[SpecialSkill_SlotNumber].x, Special_ButtonPos[SpecialSkill_SlotNumber].y);
                // Depth 14 puts the ring behind the slot button at 15 and plate at 14.5.
                m_ButtonIcon[(int)eButton.SPECIAL].GetActiveSprite().SetDepth(14.0f);
                m_ButtonIcon[(int)eButton.SPECIAL].GetInActiveSprite().SetDepth(14.0f);

                    // Shown every frame of steps 1 and 2; the code below hides it once the taps
                    // are done.
                    m_ButtonIcon[(int)eButton.SPECIAL].SetVisible(true);

                // The ring's scale is the phase itself, so its size tells the player how close the
                // Perfect window is.
                scale = 0.75f * SpecialSkill_ScaleAnim;

                m_ButtonIcon[(int)eButton.SPECIAL].GetActiveSprite().SetScale(scale, scale);
                m_ButtonIcon[(int)eButton.SPECIAL].GetInActiveSprite().SetScale(scale, scale);
                    return; // 演出中終了
                }
            }

        }
        // Reached once the minigame is over or inactive: hides the ring and both animated icon
        // layers.
        m_ButtonIcon[(int)eButton.SPECIAL].SetVisible(false);
        {
            // 演出裏処理
            for( int i=0; i < 2; i++)
            {
                // The two eIcon layers hidden here are shown again by SetVisible when a special is
                // armed.
                m_IconSprite[i].SetVisible(false);
            }
        }
        // If the last selected slot was not the special slot, the special button goes back to rest
        // size and no result effect plays.
        if (m_Select_SkillSlot_No != SpecialSkill_SlotNumber)
        {
            m_ButtonIcon[slot_no].GetInActiveSprite().SetScale(0.75f, 0.75f);
            m_Sprite[SpecialSkill_SlotNumber].SetScale(0.75f, 0.75f);
            return; // 演出未選択の終了
        }
        
        // Result scaling after a tap on the special slot. The phase is kept from Calc_SpecialSkill
        // and then scaled every frame.
        switch (SpecialSkill_Mode)
        {
            case 0: // Miss
                    { 
                        m_ButtonIcon[slot_no].GetInActiveSprite().SetScale(0.75f, 0.75f);
                        m_Sprite[SpecialSkill_SlotNumber].SetScale(0.75f, 0.75f);
                        // Miss shrinks the button: the phase decays by 1% per frame to a floor of
                        // 0.6, so the button settles near 0.45.
                        scale = SpecialSkill_ScaleAnim;
                        // The scale above uses the value before this decay, so the shrink lags one
                        // frame.
                        SpecialSkill_ScaleAnim *= 0.99f;
                        if (SpecialSkill_ScaleAnim < 0.6f) { SpecialSkill_ScaleAnim = 0.6f; }
                        scale = 0.75f * scale;
                        if (scale < 0.01f) { scale = 0.01f; }
                        m_ButtonIcon[slot_no].GetInActiveSprite().SetScale(scale, scale);
                        m_Special_SelectTap_Anim = false;
                    } break;
            case 1: // Good
                    {
                        // Good grows the phase by 10% per frame up to 1.5, so the button grows up
                        // to 0.75 * 1.375, about 1.03.
                        SpecialSkill_ScaleAnim *= 1.1f;
                        if (SpecialSkill_ScaleAnim > SPECIAL_SKILL_PERFECT_RATE) { SpecialSkill_ScaleAnim = SPECIAL_SKILL_PERFECT_RATE; }
                        scale = 1.00f + SpecialSkill_ScaleAnim * 0.25f;
                        scale = 0.75f * scale;
                        m_ButtonIcon[slot_no].GetInActiveSprite().SetScale(scale, scale);
                        m_Special_SelectTap_Anim = false;
                    } break;
            case 2: // Perfect
                    {
                        // Perfect grows by 20% per frame up to 2.25, giving about 0.75 * 1.5625,
                        // about 1.17. A phase tapped near 0 grows slowly, since each step
                        // multiplies it.
                        SpecialSkill_ScaleAnim *= SPECIAL_SKILL_GOOD_RATE;
                        if (SpecialSkill_ScaleAnim > 2.25f) { SpecialSkill_ScaleAnim = 2.25f; }
                        scale = 1.00f + SpecialSkill_ScaleAnim * 0.25f;
                        scale = 0.75f * scale;
                        m_ButtonIcon[slot_no].GetInActiveSprite().SetScale(scale, scale);
                        m_Special_SelectTap_Anim = false;
                    } break;
        }
    }
    /// <summary>
    /// Grades a tap and sets the damage gain. GetTouchSlot calls it for every accepted slot touch,
    /// so a normal attack also passes through here and keeps gain 1.0.
    /// </summary>
    void Calc_SpecialSkill(int select_no)
    {
        // The gain starts at 1.0, which both non-special exits below keep.
        SpecialSkill_Damage_Gain = 1.0f;

        // With nothing armed, any slot touch plays the error cue and returns; the attack still
        // goes ahead in GetTouchSlot.
        if (flg_SpecialSkill == false)
        {
            MonoSingleton<GameSeMan>.instance.BattleSkillPlay(GameSeMan.eBattleSkillNum.SE_BS_010); // 必殺技外で演出中に誤って押した

            return;
        }
        // 自軍スキルスロットの場合は演出発動
        if(SpecialSkill_SlotNumber != select_no)
        {
            MonoSingleton<GameSeMan>.instance.BattleSkillPlay(GameSeMan.eBattleSkillNum.SE_BS_010); // ハズレ
            return;
        }

        // Reached only for the armed special slot. phaseBattleAnim reads this flag to pick the
        // powered-up win effect.
        flg_Select_SpecialSkill = true;
        // Drops the SPECIAL ring's pressed state.
        m_ButtonIcon[(int)eButton.SPECIAL].SetDispOff();

        //********************************
        //*      [[必殺技ダメージ倍率]]
        //*      演出スケール倍率対応表　※スルー時間を非応答にするためカモフラージュ
        //*      |-------Miss--------|-Good-|--Perfect--|
        //*    1.0                   0.8    0.4           0.0
        //********************************
        if (SpecialSkill_ScaleAnim < 0.4f)
        {
            // Perfect
            MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_011);

            // Example: a tap at phase 0.35 is below 0.4, so gain 1.5, mode 2 and the PERFECT
            // telop.
            SpecialSkill_Damage_Gain = SPECIAL_SKILL_PERFECT_RATE;
            SpecialSkill_Mode = 2;

            Start_SpecialSkill_Telop_Anim();
        }
        else
            if (SpecialSkill_ScaleAnim < 0.8f )
            {
            // Good
            MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_011);

            // A phase in 0.4..0.8 gives Good, gain 1.2.
            SpecialSkill_Damage_Gain = SPECIAL_SKILL_GOOD_RATE;
            SpecialSkill_Mode = 1;

            Start_SpecialSkill_Telop_Anim();
            }
            else
            {
            // ...failed 
            MonoSingleton<GameSeMan>.instance.BattleSkillPlay(GameSeMan.eBattleSkillNum.SE_BS_010);

            // A phase of 0.8 or more, the first fifth of each cycle, is a Miss with gain 0.5,
            // which is lower than a normal attack.
            SpecialSkill_Damage_Gain = SPECIAL_SKILL_MISS_RATE;
            SpecialSkill_Mode = 0;

            Start_SpecialSkill_Telop_Anim();
            }
    }
    /// <summary>
    /// Read by the damage code. It is 1.0 unless the armed special slot was tapped this round.
    /// </summary>
    public float Get_SpecialSkill_Gain()
    {
        return SpecialSkill_Damage_Gain;
    }

    /// <summary>
    /// True from the special tap until the next frame without an armed special.
    /// </summary>
    public bool Get_Select_SpecialSkill()
    {
        return flg_Select_SpecialSkill;
    }

    /// <summary>
    /// Takes effect at the next Update and the next arming check; it does not clear an armed state
    /// already set.
    /// </summary>
    public void Set_Disable_SpecialSkill(bool flag)
    {
        Debug.Log("必殺技無効設定[" + flg_Disable_SpecialSkill + " -> " + flag + "]");
        flg_Disable_SpecialSkill = flag;
    }

    /// <summary>
    /// The turn value is used as a modulus divisor, so it must be positive. Values above 10 also
    /// push the plate digit past the nine digit rows.
    /// </summary>
    public void Set_BootSpecialTurn(int turn)
    {
        Debug.Log("必殺技発動ターン設定[" + m_BootSpecialTurn + " -> " + turn + "]");
        m_BootSpecialTurn = turn;
    }

    /// <summary>
    /// 必殺技演出中間に使用するテロップ移動のアニメーションを起動
    /// </summary>
    private void Start_SpecialSkill_Telop_Anim()
    {
        // The telop starts ten times its size over the special slot;
        // Update_SpecialSkill_Telop_Anim shrinks it and hides it after 0.75 s.
        flg_SpecialSkill_Telop  = true;
        SpecialSkill_Telop_timer = 0.0f;            // 初期化
        // Only the telop matching SpecialSkill_Mode is shown, so Calc_SpecialSkill must set the
        // mode before calling this.
        SpecialSkill_Telop_scale = 10.0f;           // 初期化

        // Telop1つ、選んだ種類によって表示するのを変える
        m_Special_Telop[SpecialSkill_Mode].SetPosition(Special_ButtonPos[SpecialSkill_SlotNumber]);
        m_Special_Telop[SpecialSkill_Mode].SetVisible(true);
        m_Special_Telop[SpecialSkill_Mode].SetScale(SpecialSkill_Telop_scale, SpecialSkill_Telop_scale);
    }
    /// <summary>
    /// テロップの縮小アニメーション更新処理
    /// </summary>
    private void Update_SpecialSkill_Telop_Anim()
    {
        // Update calls this each frame; it does nothing until Start_SpecialSkill_Telop_Anim sets
        // the flag.
        if (flg_SpecialSkill_Telop == false)
        {
            // *演出してない
            return;
        }
        // The shrink is per frame, so its on-screen speed depends on frame rate, while the 0.75 s
        // timeout below uses deltaTime.
        const float SPECIAL_TELOP_ANIM_SPEED = 0.6f; // 緩和処理に従い早急な減退に使用

        //1.0fまで減退
        SpecialSkill_Telop_scale *= SPECIAL_TELOP_ANIM_SPEED;
        // Clamped at 1.0 so the telop rests at its layout size.
        if (SpecialSkill_Telop_scale < 1.0f) { SpecialSkill_Telop_scale = 1.0f; }
        m_Special_Telop[SpecialSkill_Mode].SetScale(SpecialSkill_Telop_scale, SpecialSkill_Telop_scale);

        //演出再生時間の確認
        SpecialSkill_Telop_timer += Time.deltaTime;
        // After 0.75 s all three telops are reset and hidden, in case another was left visible.
        if (SpecialSkill_Telop_timer > 0.75f)
        {
            flg_SpecialSkill_Telop   = false;
            SpecialSkill_Telop_timer = 0.0f;
            SpecialSkill_Telop_scale = 1.0f;

            // Telop　非表示に切り替え
            for (int i = 0; i < (int)eTelop.MAX; i++)
            {
                m_Special_Telop[i].SetScale(SpecialSkill_Telop_scale, SpecialSkill_Telop_scale);
                m_Special_Telop[i].SetVisible(false);
            }
        }
    }
    /// <summary>
    /// Per-frame order: battle animation, revival delays, special pulse, telop, then polling of the
    /// three toggle buttons.
    /// </summary>
    void Update()
    {
        //戦闘アニメ
        if (m_BattleAnimFlag)
        {
            // phaseBattleAnim clears m_BattleAnimFlag itself in FINISH.
            phaseBattleAnim();
        }

        //表示ディレイ
        Update_Visible_Delay();

        // *必殺技表示アニメ
        Update_SpecialSkill_AnimButton();
        // *テロップアニメ
        Update_SpecialSkill_Telop_Anim();
        //
        // リバースフラグ
        if (m_ButtonIcon[(int)eButton.REVERSE].IsButton())
        {
            // The cue plays only on the false-to-true edge, so holding or repeating the press is
            // silent.
            if (!m_ReverseFlag)
            {
                // ON_SE
                MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_008);
            }
            // Latches until ClearReverse or ResetReverse. phaseBattleAnim also reads it to leave
            // the tutorial wait.
            m_ReverseFlag = true;
        }

        // カットフラグ
        if(m_ButtonIcon[(int)eButton.TAG_CUT].IsButton())
        {
            // Cut button latch, cleared by ClearTagCut or ResetTagCut.
            if (!m_TagCutFlag)
            {
                // ON_SE
                MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_008);
            }
            m_TagCutFlag = true;
        }

        // タッチカットフラグ
        if(m_ButtonIcon[(int)eButton.TAG_TOUCH_CUT].IsButton())
        {
            // Touch cut latch, cleared by ClearTagTouchCut or ResetTagTouchCut.
            if (!m_TagTouchCutFlag)
            {
                // ON_SE
                MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_008);
            }
            m_TagTouchCutFlag = true;
        }
    } // 表示アニメーションの遅延処理
    /// <summary>
    /// Keeps revived slots hidden while the revival animation plays. When a delay expires it
    /// restores alpha and shows the slots with uses left.
    /// </summary>
    public void Update_Visible_Delay()
    {
        // Shared by both sides; each branch assigns it before use.
        bool flg_sprite_visible = true;

        // The loop below runs every frame the flag is set, hiding slots while waiting and showing
        // them on the frame the delay expires.
        if (m_flg_Visible_Delay == true)
        {
            // Counts the 1.1 s set by IconResetPos down in real time.
            if (m_Visible_Delay > 0.0f)
            {
                m_Visible_Delay    -= Time.deltaTime;
                flg_sprite_visible  = false;
            }
            else
            {
                // On expiry, restores the player buttons' alpha that IconResetPos set to 0, then
                // re-arms the special using the revived counts.
                m_flg_Visible_Delay = false;
                flg_sprite_visible  = true;
                script_SkillPower.sprite_SetAlpha_Button(1.0f,false);
                // Re-arming here covers the case where IconResetPos checked while every count was
                // still 0.
                Check_SpecialSkill_Condition();
            }

            // Only slots with uses left are shown or hidden; a zero slot stays as it was.
            for (int i = 0; i < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; i++)
            {
                if (m_PlayerSkillCount[i] > 0)  //使用回数が１以上の場合は表示する
                {
                    int btn = (int)eButton.SLOT_1 + i;

                    m_ButtonIcon[btn].SetVisible(flg_sprite_visible);
                    m_Sprite[i].SetVisible(flg_sprite_visible);

                    m_SkillCountSprite[i * 2].SetVisible(flg_sprite_visible);
                    m_SkillCountSprite[(i * 2) + 1].SetVisible(flg_sprite_visible);

                    // The tens digit is shown only for 10 or more; with 7, 7 / 10 = 0 hides it.
                    int skillNumTop = m_PlayerSkillCount[i] / 10;
                    if (skillNumTop == 0)
                    {
                        m_SkillCountSprite[i * 2].SetVisible(false);
                    }
                }
            }
            // Shows or hides the plate together with the slots.
            SetVisible_SpecialSkillPlate(flg_sprite_visible);  // Special UI用

            // The tag menu button follows the slots only in network match mode.
            if (UserData.instance.NetworkMatch_Mode == 1)
            {
                m_ButtonIcon[(int)eButton.TAG_MENU].SetVisible(flg_sprite_visible);
            }
        }//* m_flg_Visible_Delay
        
        //ここからエネミー表示
        if (m_flg_Visible_Delay_enemy == true)
        {
            // Enemy delay, counted down like the player's.
            if (m_Visible_Delay_enemy > 0.0f)
            {
                m_Visible_Delay_enemy -= Time.deltaTime;
                flg_sprite_visible    = false;
            }
            else
            {
                // On expiry, restores the enemy buttons' alpha and, in network mode, shows both
                // bond rows.
                m_flg_Visible_Delay_enemy = false;
                flg_sprite_visible    = true;;

                // Clears the zero alpha that IconResetPos set.
                script_SkillPower.sprite_SetAlpha_Button(1.0f,true);

                // ** ツーマン　敵 2段表示（絆数＆ボタン）**
                if (UserData.instance.NetworkMatch_Mode == 1)
                {
                    // In network mode the enemy's two-platoon row is shown when the delay ends.
                    script_SkillPower.SetVisibleTwoPlatoons(BattleConst.eCharaType.ENEMY, true);

                    // 上段
                    if (m_EnemyBondsPoint >= 5)
                    {
                        // Five or more bond points show the plate without the disabled overlay.
                        m_Sprite[(int)eSprite.ENEMY_TWO_PLATOONS].SetVisible(true);
                        m_Sprite[(int)eSprite.ENEMY_TWO_PLATOONS_DISABLE].SetVisible(false);
                    }
                    else
                    {
                        // Below five, the plate shows with the disabled overlay on top.
                        m_Sprite[(int)eSprite.ENEMY_TWO_PLATOONS].SetVisible(true);
                        m_Sprite[(int)eSprite.ENEMY_TWO_PLATOONS_DISABLE].SetVisible(true);
                    }
                }
            }
            // In death mode only the death sprite appears, and only once the delay is over; the
            // slot loop is skipped.
            if( m_EnemyDeathFlag && flg_sprite_visible )
            {
                m_Sprite[(int)eSprite.ENEMY_SLOT_3_DEATH].SetVisible(flg_sprite_visible);
            }
            else
            {
            //Enemy Visible
                for (int i = 0; i < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; i++)
                {
                    if (m_EnemySkillCount[i] > 0)  //使用回数が１以上の場合は表示する
                    {
                        // Shows the OFF image and number plate, and keeps the ON image hidden.
                        m_Sprite[3 + (i * 3)].SetVisible(flg_sprite_visible);
                        m_Sprite[3 + (i * 3) + 1].SetVisible(false);
                        m_Sprite[3 + (i * 3) + 2].SetVisible(flg_sprite_visible);

                        // 5 + i*3 equals 3 + i*3 + 2, the same number plate as two lines up.
                        m_Sprite[5 + (i * 3)].SetVisible(flg_sprite_visible);

                        // Enemy digit pair for slot i, at 6 + i*2.
                        m_SkillCountSprite[6 + (i * 2)].SetVisible(flg_sprite_visible);
                        m_SkillCountSprite[6 + (i * 2) + 1].SetVisible(flg_sprite_visible);

                        //数字表示
                        {
                            // The tens digit is hidden below 10, as on the player side.
                            int skillNumTop = m_EnemySkillCount[i] / 10;
                            if (skillNumTop == 0)   //切り捨てした答えが０の場合下一桁を中央に配置する
                            {
                                m_SkillCountSprite[6 + (i * 2)].SetVisible(false);
                            }
                        }
                    }
                }
            }
        }

    } // 再開およびパネル表示関連

    /// <summary>
    /// Loads attribute art and count into one slot. Invalid character, slot or attribute is logged
    /// and ignored, and count is clamped to 0..99.
    /// </summary>
    public void SetIcon(BattleConst.eCharaType charaType, int slot, BattleConst.eAttackAttribute attackAttr, int count)
    {
        //***************************
        // Button
        //***************************
        if ((charaType <= BattleConst.eCharaType.NULL) || (BattleConst.eCharaType.MAX <= charaType))
        {
            // The character must lie strictly between NULL and MAX.
            Debug.LogWarning("Disable character : chara[" + charaType + "] slot[" + slot + "] attr[" + attackAttr + "] use cnt[" + count + "]");
            return;
        }

        // The slot must lie in START_SLOT..MAX_SLOT-1.
        if ((slot < (int)BattleConst.ePlayerSkillSlot.START_SLOT) || ((int)BattleConst.ePlayerSkillSlot.MAX_SLOT <= slot))
        {
            Debug.LogWarning("Disable slot : chara[" + charaType + "] slot[" + slot + "] attr[" + attackAttr + "] use cnt[" + count + "]");
            return;
        }

        // Only STRIKE, CHOKE and FLIP have icon triples.
        if ((attackAttr != BattleConst.eAttackAttribute.STRIKE) && (attackAttr != BattleConst.eAttackAttribute.CHOKE) && (attackAttr != BattleConst.eAttackAttribute.FLIP))
        {
            Debug.LogWarning("Disable attr : chara[" + charaType + "] slot[" + slot + "] attr[" + attackAttr + "] use cnt[" + count + "]");
            return;
        }

        // Clamped to two digits; SetSkillCount clamps the same way.
        if (count < 0)
        {
            count = 0;
        }
        else if (count > 99)
        {
            count = 99;
        }

        // Button index for the slot, since SLOT_1 equals 0.
        int btn = (int)eButton.SLOT_1 + slot;

        if (charaType == BattleConst.eCharaType.PLAYER)
        {
            // Start of the attribute's triple; with attribute value 1 it is 3, selecting rows 3, 4
            // and 5.
            int attr = (int)attackAttr * 3;

            // In janken mode the button art is loaded from files by a per-attribute table index.
            if (m_BattleJankenFlag)
            {
                //じゃんけん中　違う画像を貼る
                int[] btnJankenIndex = new int[]
                {
                    2,  // STRIKE,
                    1,  // CHOKE,
                    3,  // FLIP,

                    1   // KEEP,
                };
                // Example: attribute value 0 reads table entry 2, giving the files
                // jyanken_icon02_off.png and jyanken_icon02_on.png.
                string btnPath      = "Ui/Textures/Battle/skill_icon_3";
                string btnFile_Off  = "jyanken_icon"+btnJankenIndex[(int)attackAttr].ToString("00")+"_off.png";
                string btnFile_On   = "jyanken_icon"+btnJankenIndex[(int)attackAttr].ToString("00")+"_on.png";
                
                m_ButtonIcon[btn].GetInActiveSprite().ChangeSpriteTexture(btnPath,btnFile_Off,true);
                m_ButtonIcon[btn].GetActiveSprite().ChangeSpriteTexture(btnPath,btnFile_On,true);
            }
            else
            {
                // Normal mode takes the off and on images from the triple's first two rows.
                int skill_id = attr + (int)eSkillIconInit.STRIKE_OFF;
                m_ButtonIcon[btn].GetInActiveSprite().SetUv(m_SkillIconInit[skill_id].m_TexUv, m_SkillIconInit[skill_id].m_Rot);
                m_ButtonIcon[btn].GetActiveSprite().SetUv(m_SkillIconInit[skill_id + 1].m_TexUv, m_SkillIconInit[skill_id + 1].m_Rot);
            }
            // The number plate always uses the triple's third row, in either mode.
            m_Sprite[slot].SetUv(m_SkillIconInit[attr + (int)eSkillIconInit.STRIKE_NUM_BASE].m_TexUv, m_SkillIconInit[attr + (int)eSkillIconInit.STRIKE_NUM_BASE].m_Rot);

            // Must be stored before SetSkillCount, which reads it to choose the digit row.
            m_PlayerAttackAttrib[slot] = attackAttr;
            SetSkillCount(charaType, slot, count);
        }

        // Enemy slots are plain sprites, not buttons, with OFF, ON and number at 3 + slot*3.
        if (charaType == BattleConst.eCharaType.ENEMY)
        {
            int attr = (int)attackAttr * 3;
            // Slot 2 gives i = 6, sprites 9, 10 and 11.
            int i = slot * 3;  //本来は３桁を想定するので３を乗算している

            if (m_BattleJankenFlag)
            {
                //じゃんけん中　違う画像を貼る
                int[] btnJankenIndex = new int[]
                {
                    2,  // STRIKE,
                    1,  // CHOKE,
                    3,  // FLIP,

                    1   // KEEP,
                };
                string btnPath      = "Ui/Textures/Battle/skill_icon_3";
                string btnFile_Off  = "jyanken_icon"+btnJankenIndex[(int)attackAttr].ToString("00")+"_off.png";
                string btnFile_On   = "jyanken_icon"+btnJankenIndex[(int)attackAttr].ToString("00")+"_on.png";
                // Janken mode swaps the enemy OFF and ON sprites to file art, using the same table
                // as the player.
                m_Sprite[3 + i].ChangeSpriteTexture(btnPath,btnFile_Off,true);
                m_Sprite[3 + i + 1].ChangeSpriteTexture(btnPath,btnFile_On,true);
            }
            else
            {
            int skill_id = (attr + (int)eSkillIconInit.STRIKE_OFF);
            m_Sprite[3 + i].SetUv(m_SkillIconInit[skill_id].m_TexUv, m_SkillIconInit[skill_id].m_Rot);
            m_Sprite[3 + i + 1].SetUv(m_SkillIconInit[skill_id + 1].m_TexUv, m_SkillIconInit[skill_id + 1].m_Rot);
            }
            // The number plate uses the triple's third row.
            m_Sprite[3 + i + 2].SetUv(m_SkillIconInit[attr + (int)eSkillIconInit.STRIKE_NUM_BASE].m_TexUv, m_SkillIconInit[attr + (int)eSkillIconInit.STRIKE_NUM_BASE].m_Rot);

            // Stored before SetSkillCount reads it, as on the player side.
            m_EnemyAttackAttrib[slot] = attackAttr;
            SetSkillCount(charaType, slot, count);
        }
        // Loading icons turns tutorial touch blocking off again.
        m_Tutorial_DisableTouch = false;
    }

    /// <summary>
    /// Loads one side's chosen move into its battle icon and places it at the start position. Slots
    /// 0..2 are attacks, and 10, 11 and 12 are tag touch, two-platoon and cut.
    /// </summary>
    public void SetIconBattlePos(BattleConst.eCharaType charaType, int slot)
    {
        // Tag slot codes start at 10, so TAG_TOUCH_OFF + (slot - 10) picks the right tag image.
        const int TAG_SLOT_TOUCH = 10;  // タグタッチ
        const int TAG_SLOT_CUT   = 12;  // カット

        // Slots at or above MAX_SLOT are accepted only in 10..12; anything else is logged and
        // ignored.
        if (slot >= (int)BattleConst.ePlayerSkillSlot.MAX_SLOT)
        {
            if( TAG_SLOT_TOUCH > slot ||
                TAG_SLOT_CUT < slot )
            {
            Debug.LogWarning("Disable skill slot : slot[" + slot + "] chara[" + charaType + "]");
            return;
            }
        }

        if (charaType == BattleConst.eCharaType.PLAYER)
        {
            // Whether the number layer is shown with the icon; touch and cut turn it off below.
            bool icon2Visible = true; // アイコンの２層目をアニメーションさせる

            // Tag moves show the tag image with the bond number plate.
            if (TAG_SLOT_TOUCH <= slot && slot <= TAG_SLOT_CUT) // タグタッチ || ２人同時出し || カット
            {
                // 10 gives TAG_TOUCH_OFF, 11 TAG_TWO_PLATOONS_OFF and 12 TAG_CUT_OFF.
                int offset    = slot - TAG_SLOT_TOUCH;
                int offsetNum = (int)eSkillIconInit.TAG_TWO_PLATOONS_NUM_BASE;

                // 絆数
                m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].ChangeSpriteTexture(m_SkillIconInit[(int)eSkillIconInit.TAG_TOUCH_OFF + offset]);
                m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].ChangeSpriteTexture(m_SkillIconInit[offsetNum]);

                // Touch and cut hide the number layer; two-platoon keeps it.
                if (( TAG_SLOT_TOUCH == slot ) || ( TAG_SLOT_CUT == slot )) //止まらない
                {
                    icon2Visible = false;
                }
            }
            else
            {
                // Attack moves use the attribute stored by SetIcon for that slot.
                int attr             = (int)m_PlayerAttackAttrib[slot];
                int attrChangedIndex = attr * 3;
                m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].ChangeSpriteTexture(m_SkillIconInit[attrChangedIndex + (int)eSkillIconInit.STRIKE_NUM_BASE]);

                // Janken mode uses the on-state file for the battle icon.
                if (m_BattleJankenFlag)
                {
                    //じゃんけん中　違う画像を貼る
                    int[] btnJankenIndex = new int[]
                    {
                        2,  // STRIKE,
                        1,  // CHOKE,
                        3,  // FLIP,

                        1   // KEEP,
                    };
                    string btnPath      = "Ui/Textures/Battle/skill_icon_3";
                    string btnFile_Off  = "jyanken_icon"+btnJankenIndex[attr].ToString("00")+"_on.png";
                    m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].ChangeSpriteTexture(btnPath,btnFile_Off,true);
                }
                else
                {
                int skill_id         = attrChangedIndex + (int)eSkillIconInit.STRIKE_OFF;
                m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].ChangeSpriteTexture(m_SkillIconInit[skill_id + 1]);
            }
            }

            // Records the move. The icons are then placed at the INIT position at full alpha.
            m_BattleAnimIndex[(int)charaType] = slot;
            // Both layers start at INIT, where MOVE_CENTER begins its lerp.
            m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].SetPosition(m_BattlePos[(int)eButtonPos.PLAYER_INIT]);
            m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].SetPosition(m_BattlePos[(int)eButtonPos.PLAYER_INIT]);

            //可視可
            m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].SetColor(1.0f, 1.0f, 1.0f, 1.0f);
            m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].SetColor(1.0f, 1.0f, 1.0f, 1.0f);

            // MOVE_CENTER shows the number layer again each frame, whatever is set here.
            m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].SetVisible(true);
            m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].SetVisible(icon2Visible);
        }

        if (charaType == BattleConst.eCharaType.ENEMY)
        {
            // Enemy side, the same as the player except for death mode.
            bool icon2Visible = true; // アイコンの２層目をアニメーションさせる

            if (TAG_SLOT_TOUCH <= slot && slot <= TAG_SLOT_CUT) // タグタッチ || ２人同時出し || カット
            {
                int offset    = slot - TAG_SLOT_TOUCH;
                int offsetNum = (int)eSkillIconInit.TAG_TWO_PLATOONS_NUM_BASE;

                // 絆数
                m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].ChangeSpriteTexture(m_SkillIconInit[(int)eSkillIconInit.TAG_TOUCH_OFF + offset]);
                m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].ChangeSpriteTexture(m_SkillIconInit[offsetNum]);

                if ((TAG_SLOT_TOUCH == slot) || (TAG_SLOT_CUT == slot)) //止まらない
                {
                    icon2Visible = false;
                }
            }
            else
            {
                // Uses the attribute stored for the enemy slot.
                int attr             = (int)m_EnemyAttackAttrib[slot];
                int attrChangedIndex = attr * 3;
                m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].ChangeSpriteTexture(m_SkillIconInit[attrChangedIndex + (int)eSkillIconInit.STRIKE_NUM_BASE]);

                if (m_BattleJankenFlag)
                {
                    //じゃんけん中　違う画像を貼る
                    int[] btnJankenIndex = new int[]
                    {
                        2,  // STRIKE,
                        1,  // CHOKE,
                        3,  // FLIP,

                        1   // KEEP,
                    };
                    string btnPath      = "Ui/Textures/Battle/skill_icon_3";
                    string btnFile_Off  = "jyanken_icon"+btnJankenIndex[attr].ToString("00")+"_on.png";
                    m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].ChangeSpriteTexture(btnPath,btnFile_Off,true);
                }
                else
                {
                int skill_id         = (attrChangedIndex + (int)eSkillIconInit.STRIKE_OFF);
                m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].ChangeSpriteTexture(m_SkillIconInit[skill_id + 1]);
                }

                // Death mode replaces the icon with the death image and hides its number layer;
                // MOVE_CENTER keeps that layer hidden too.
                if (m_EnemyDeathFlag)
                {
                    m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetUv(m_SkillIconInit[(int)eSkillIconInit.DEATH_OFF].m_TexUv, m_SkillIconInit[(int)eSkillIconInit.DEATH_OFF].m_Rot);

                    icon2Visible = false;
                }
            }

            // Places the enemy icons at ENEMY_INIT at full alpha.
            m_BattleAnimIndex[(int)charaType] = slot;
            m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetPosition(m_BattlePos[(int)eButtonPos.ENEMY_INIT]);
            m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetPosition(m_BattlePos[(int)eButtonPos.ENEMY_INIT]);

            //可視可
            m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetColor(1.0f, 1.0f, 1.0f, 1.0f);
            m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetColor(1.0f, 1.0f, 1.0f, 1.0f);

            m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetVisible(true);
            m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetVisible(icon2Visible);
        }
        // Turns tutorial touch blocking off again, as SetIcon does.
        m_Tutorial_DisableTouch = false;
    }

    /// <summary>
    /// アイコンリセット
    /// 返却値　 0:復活なし 1:Pビット[復活]　 2:Eビット [復活]
    /// </summary>
    public int IconResetPos(bool flg)
    {
        // Bitmask result: 1 for a player revival, 2 for an enemy revival, 3 for both, and 0
        // otherwise.
        int return_value = 0;

        // Runs first so the special is re-armed from the counts before any revival;
        // Update_Visible_Delay checks again when the player delay ends.
        Reset_SpecialSkill_AnimButton(); // 必殺技初期化

        m_Tutorial_DisableTouch = false;

        // When flg is false only the special reset happens.
        if (flg == true)
        {
            // A side with no uses left increments its penalty count, and only the reset that
            // pushes it above 1 revives. Each slot then gets one use back, so revival comes on the
            // second reset in a row with zero total.
            const int ONE_REVIVE  =  1;
            int PLAYER_RELOAD     =  ONE_REVIVE;  //取り消し使用回数
            int ENEMY_RELOAD      =  ONE_REVIVE;

            // Each revived slot gets one use.
            int[] revive_skill = new int[3]
            {
                ONE_REVIVE,
                ONE_REVIVE,
                ONE_REVIVE,
            };

            // 本来技回数に０しか来ないが、念のため
            // **Player処理**
            if (GetSkillCountTotal(BattleConst.eCharaType.PLAYER) == 0)
            {
                // **ペナルティフラグON**
                Skill_Recover_Player_PenaltyCount += 1;
                // **２回技がなくなったらリロード開始**
                if (Skill_Recover_Player_PenaltyCount > PLAYER_RELOAD)
                {
                    // flag reset
                    Skill_Recover_Player_PenaltyCount = 0;

                    // **　攻撃からなぞるとフェードイン処理都催促実行中**
                    script_Battle_SkillRevival.StartAnimation();
                    // Before this log the player's revival animation starts; the slots stay hidden
                    // behind a 1.1 s delay.
                    Debug.Log("プレイヤーの技回数の復活アニメーション開始");

                    // 1.1 s hides the slots until the fade-in animation is over, after which
                    // Update_Visible_Delay shows them.
                    m_Visible_Delay = 1.1f; // フェードインが終わるまでウエイト秒以上
                    m_flg_Visible_Delay = true;

                    // Writes through SetSkillCount so digits and member rows update too.
                    SetSkillCount(BattleConst.eCharaType.PLAYER, 0, revive_skill[0]);   // プレイヤー攻撃隊回数 ｘ３
                    SetSkillCount(BattleConst.eCharaType.PLAYER, 1, revive_skill[1]);
                    SetSkillCount(BattleConst.eCharaType.PLAYER, 2, revive_skill[2]);

                    // Forces the player buttons transparent until Update_Visible_Delay restores
                    // alpha 1.
                    script_SkillPower.sprite_SetAlpha_Button(0.0f,false); // 防止用強制アルファ0.0f化

                    // Sets the player bit.
                    return_value |= 1;  // Pビット
                }
            }

            // **E処理**
            if (GetSkillCountTotal(BattleConst.eCharaType.ENEMY) == 0)
            {
                // Enemy penalty count, with the same threshold as the player's.
                Skill_Recover_Enemy_PenaltyCount += 1;
                if (Skill_Recover_Enemy_PenaltyCount > ENEMY_RELOAD)
                {
                    // flag reset
                    Skill_Recover_Enemy_PenaltyCount = 0;

                    Debug.Log("敵の技回数の復活アニメーション開始");
                    // Starts the enemy delay before the revival animation.
                    m_Visible_Delay_enemy = 1.1f; // フェードインが終わるまでウエイト秒以上
                    m_flg_Visible_Delay_enemy = true;

                    // The animation receives the death flag, since death mode revives differently.
                    script_Battle_SkillRevival.StartAnimation_Enemy(m_EnemyDeathFlag);

                    // Death mode revives only slot 2 and tells the enemy AI one slot came back.
                    if( m_EnemyDeathFlag )
                    {
                        // The enemy AI receives one call per revived slot.
                        SetSkillCount(BattleConst.eCharaType.ENEMY, 2, revive_skill[2]);
                        m_script_battle.Set_SkillCount_EnemyAI(revive_skill[2]);
                    }
                    else
                    {
                    // Otherwise all three enemy slots get one use, and the AI gets three calls.
                    SetSkillCount(BattleConst.eCharaType.ENEMY, 0, revive_skill[0]);
                    SetSkillCount(BattleConst.eCharaType.ENEMY, 1, revive_skill[1]);
                    SetSkillCount(BattleConst.eCharaType.ENEMY, 2, revive_skill[2]);
                        m_script_battle.Set_SkillCount_EnemyAI(revive_skill[0]);
                        m_script_battle.Set_SkillCount_EnemyAI(revive_skill[1]);
                        m_script_battle.Set_SkillCount_EnemyAI(revive_skill[2]);
                    }

                    // Forces the enemy buttons transparent until the delay ends.
                    script_SkillPower.sprite_SetAlpha_Button(0.0f,true); // 防止用強制アルファ0.0f化

                    // Sets the enemy bit.
                    return_value |= 2;  // Eビット
                }
            }

        }

        // Both bits can be set in one call.
        return return_value;
    }

    /// <summary>
    /// Sets a slot's remaining uses and updates its two digits. The value is clamped to 0..99 and
    /// stored in both the live and the current member arrays. It does not show the digits; callers
    /// do that.
    /// </summary>
    public void SetSkillCount(BattleConst.eCharaType charaType, int slot, int count)
    {
        // Only an upper bound is checked here.
        if (slot >= (int)BattleConst.ePlayerSkillSlot.MAX_SLOT)
        {
            Debug.LogWarning("Disable skill slot : slot[" + slot + "] chara[" + charaType + "] cnt[" + count + "]");
            return;
        }

        // Clamped to 0..99, so two digit sprites cover every value.
        int skillNum    = count;
        int skillNumTop = 0;    //　２ケタ表示の場合に用いることあるかも
        int skillNumB   = 0;    //　各位をわける

        // *計算
        if (skillNum > 99)
        {
            skillNum = 99;
        }
        else if (skillNum < 0)
        {
            skillNum = 0;
        }

        // ** 各桁を数値に分割 **
        skillNumB   = (skillNum % 10);
        // Example: 37 gives tens 3 and ones 7.
        skillNumTop = (skillNum / 10);

        // ** 配列に値を格納 **
        //有効にするのはplayer,enemyの横にある親となるスプライトだけ

        if (charaType == BattleConst.eCharaType.PLAYER)
        {
            // The attribute stored for the slot picks the digit row: attr*10 + digit.
            int attr          = (int)m_PlayerAttackAttrib[slot];
            // Each slot uses two consecutive digit sprites.
            int i             = slot * 2;    // １枠２つ使用するため
            int skillNumIndex = 0;           //画像表示ポジション

            // 上段
            skillNumIndex = (attr * 10) + skillNumTop;
            // With attribute value 2 and count 37, the tens digit uses row 23 and the ones digit
            // row 27.
            m_SkillCountSprite[i]   .SetUv(m_SkillNumberInit[skillNumIndex].m_TexUv, m_SkillNumberInit[skillNumIndex].m_Rot);

            // 下段
            skillNumIndex = (attr * 10) + skillNumB;
            m_SkillCountSprite[i+1] .SetUv(m_SkillNumberInit[skillNumIndex].m_TexUv, m_SkillNumberInit[skillNumIndex].m_Rot);


            // １０の位が零の場合はポジションを少しライト位置に移動
            if (skillNumTop == 0)
            {
                // Single-digit counts hide the tens sprite and shift the ones sprite 21 units left
                // to center it; nothing here shows the tens sprite again.
                m_SkillCountSprite[i]   .SetVisible(false);
                // The offset is reset to 0 in the else branch, so a count going from 9 to 10 moves
                // back.
                m_SkillCountSprite[i+1] .SetPosOffset(-21,0);
            }
            else
            {
                // Two-digit counts put the ones digit back at its layout position.
                m_SkillCountSprite[i+1] .SetPosOffset(0,0);
            }
                // 使用済みカウント保存
            m_PlayerSkillCount[slot] = skillNum;

            // 現在のメンバー番号分を保存しておく
            m_MemberPlayerSkillCount[m_MemberPlayerIndex, slot] = skillNum;
        }

        // Enemy digits start at 6, and their single-digit shift is 13.
        if (charaType == BattleConst.eCharaType.ENEMY)
        {
            // Same row formula, using the enemy attribute.
            int attr          = (int)m_EnemyAttackAttrib[slot];
            int i             = slot * 2;    // １枠２つ使用するため
            int skillNumIndex = 0;          // 画像表示ポジション

            // 上段
            skillNumIndex = (attr * 10) + skillNumTop;
            // Tens digit for the enemy slot.
            m_SkillCountSprite[6 + i] .SetUv(m_SkillNumberInit[skillNumIndex].m_TexUv, m_SkillNumberInit[skillNumIndex].m_Rot);

            // 下段
            skillNumIndex = (attr * 10) + skillNumB;
            m_SkillCountSprite[6 + (i + 1)] .SetUv(m_SkillNumberInit[skillNumIndex].m_TexUv, m_SkillNumberInit[skillNumIndex].m_Rot);

            // １０の位が零の場合はポジションを少しライト位置に移動
            if (skillNumTop == 0)
            {
                // Hidden below 10, as on the player side.
                m_SkillCountSprite[6 + i] .SetVisible(false);
                // The smaller shift matches the enemy digits' smaller scale.
                m_SkillCountSprite[6 + (i + 1)] .SetPosOffset(-13,0);
            }
            else
            {
                m_SkillCountSprite[6 + (i+1)] .SetPosOffset(0,0);
            }

                // 使用済みカウント保存
            m_EnemySkillCount[slot] = skillNum;

            // 現在のメンバー番号分を保存しておく
            m_MemberEnemySkillCount[m_MemberEnemyIndex, slot] = skillNum;
        }
    } //各アイコン表示

    /// <summary>
    /// Stores one member's slot data without drawing anything; ChangeDispMember applies it later.
    /// Checks and clamping are the same as in SetIcon.
    /// </summary>
    public void SetMemberIconParam(BattleConst.eCharaType charaType, BattleConst.eMemberType memberType, int slot, BattleConst.eAttackAttribute attackAttr, int count)
    {
        // The character must lie strictly between NULL and MAX.
        if( (charaType      <= BattleConst.eCharaType.NULL)  || (BattleConst.eCharaType.MAX  <= charaType) )
        {
            Debug.LogWarning( "Disable character : chara[" + charaType + "] member[" + memberType + "] slot[" + slot + "] attr[" + attackAttr + "] use cnt[" + count + "]" );
            return;
        }

        if( (memberType     <= BattleConst.eMemberType.NULL) || (BattleConst.eMemberType.MAX <= memberType) )
        {
            Debug.LogWarning( "Disable member : chara[" + charaType + "] member[" + memberType + "] slot[" + slot + "] attr[" + attackAttr + "] use cnt[" + count + "]" );
            return;
        }
        
        if( (slot           < (int)BattleConst.ePlayerSkillSlot.START_SLOT)   || ((int)BattleConst.ePlayerSkillSlot.MAX_SLOT <=slot) )
        {
            Debug.LogWarning( "Disable slot : chara[" + charaType + "] member[" + memberType + "] slot[" + slot + "] attr[" + attackAttr + "] use cnt[" + count + "]" );
            return;
        }

        if( (attackAttr     != BattleConst.eAttackAttribute.STRIKE) && (attackAttr != BattleConst.eAttackAttribute.CHOKE) && (attackAttr != BattleConst.eAttackAttribute.FLIP) )
        {
            Debug.LogWarning( "Disable attr : chara[" + charaType + "] member[" + memberType + "] slot[" + slot + "] attr[" + attackAttr + "] use cnt[" + count + "]" );
            return;
        }

        // Clamped to 0..99 so later SetIcon calls get a valid count.
        if( count           < 0)
        {
            count   = 0;
        }
        else if( count > 99 )
        {
            count   = 99;
        }

        // Writes only the chosen member's row; the visible slots do not change.
        if( charaType == BattleConst.eCharaType.PLAYER )
        {
            m_MemberPlayerAttackAttrib[(int)memberType, slot]   = attackAttr;
            m_MemberPlayerSkillCount[(int)memberType, slot]     = count;
        }

        if( charaType == BattleConst.eCharaType.ENEMY )
        {
            m_MemberEnemyAttackAttrib[(int)memberType, slot]    = attackAttr;
            m_MemberEnemySkillCount[(int)memberType, slot]      = count;
        }
    }

    /// <summary>
    /// Switches the shown member for one side and redraws every slot from that member's stored row
    /// through SetIcon.
    /// </summary>
    public void ChangeDispMember(BattleConst.eCharaType charaType, BattleConst.eMemberType memberType)
    {
        if( (charaType  <= BattleConst.eCharaType.NULL)   || (BattleConst.eCharaType.MAX <= charaType) )
        {
            Debug.LogWarning( "Disable character : chara[" + charaType + "] member[" + memberType + "]" );
            return;
        }
        if( (memberType <= BattleConst.eMemberType.NULL ) || (BattleConst.eMemberType.MAX <= memberType) )
        {
            Debug.LogWarning( "Disable member : chara[" + charaType + "] member[" + memberType + "]" );
            return;
        }

        if( charaType == BattleConst.eCharaType.PLAYER )
        {
            // Set before the SetIcon calls, so SetSkillCount writes the counts back into the same
            // member row.
            m_MemberPlayerIndex = (int)memberType;

            for( int slot = 0; slot < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; ++slot )
            {
                // Each SetIcon call also clears tutorial touch blocking.
                SetIcon( charaType, slot, m_MemberPlayerAttackAttrib[(int)memberType, slot], m_MemberPlayerSkillCount[(int)memberType,slot] );
            }
        }

        if( charaType == BattleConst.eCharaType.ENEMY )
        {
            // The enemy side works the same way.
            m_MemberEnemyIndex = (int)memberType;

            for(int slot = 0; slot < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; ++slot )
            {
                SetIcon( charaType, slot, m_MemberEnemyAttackAttrib[(int)memberType, slot], m_MemberEnemySkillCount[(int)memberType, slot] );
            }
        }
    }

    /// <summary>
    /// Returns a slot's live count. Any character other than PLAYER reads the enemy array.
    /// </summary>
    public int GetSkillCount(BattleConst.eCharaType charaType, int slot)
    {
        // Slots above 99 return 0; other values are used directly as the index.
        if (slot > 99)
        {
            Debug.LogWarning("Disable skill slot[" + slot + "] chara[" + charaType + "]");
            return 0;
        }
        int ret = 0;
        // Only PLAYER reads the player array; every other value reads the enemy array.
        if (charaType == BattleConst.eCharaType.PLAYER)
        {
            ret = m_PlayerSkillCount[slot];
        }
        else
        {
            // This branch also covers NULL and MAX.
            ret = m_EnemySkillCount[slot];
        }

        return ret;
    }   //番号を算出

    /// <summary>
    /// Sum of the three slots from START_SLOT. IconResetPos calls it to decide revival, and zero
    /// means the side is out of moves.
    /// </summary>
    public int GetSkillCountTotal(BattleConst.eCharaType charaType)
    {
        // As in GetSkillCount, any value other than PLAYER sums the enemy.
        int ret = 0;
        if (charaType == BattleConst.eCharaType.PLAYER)
        {
            // Always adds exactly three consecutive slots.
            ret = m_PlayerSkillCount[(int)BattleConst.ePlayerSkillSlot.START_SLOT]
                                           + m_PlayerSkillCount[((int)BattleConst.ePlayerSkillSlot.START_SLOT) + 1]
                                           + m_PlayerSkillCount[((int)BattleConst.ePlayerSkillSlot.START_SLOT) + 2];
        }
        else
        {
            ret = m_EnemySkillCount[(int)BattleConst.ePlayerSkillSlot.START_SLOT]
                                           + m_EnemySkillCount[((int)BattleConst.ePlayerSkillSlot.START_SLOT) + 1]
                                           + m_EnemySkillCount[((int)BattleConst.ePlayerSkillSlot.START_SLOT) + 2];
        }
        return ret;
    }

    /// <summary>
    /// Returns a stored member count after checking the character and member type; no display is
    /// involved.
    /// </summary>
    public int GetMemberSkillCount( BattleConst.eCharaType charaType, BattleConst.eMemberType memberType, int slot )
    {
        if (slot > 99)
        {
            Debug.LogWarning("Disable skill slot[" + slot + "] chara[" + charaType + "] member[" + memberType + "]");
            return 0;
        }

        if( (charaType  <= BattleConst.eCharaType.NULL)   || (BattleConst.eCharaType.MAX    <= charaType) )
        {
            Debug.LogWarning( "Disable character : chara[" + charaType + "] member[" + memberType + "] slot[" + slot + "]" );
            return 0;
        }

        if( (memberType <= BattleConst.eMemberType.NULL ) || (BattleConst.eMemberType.MAX   <= memberType) )
        {
            Debug.LogWarning( "Disable member : chara[" + charaType + "] member[" + memberType + "] slot[" + slot + "]" );
            return 0;
        }

        int ret = 0;

        // Reads the table written by SetMemberIconParam and mirrored by SetSkillCount.
        if (charaType == BattleConst.eCharaType.PLAYER)
        {
            ret = m_MemberPlayerSkillCount[(int)memberType, slot];
        }
        else
        {
            ret = m_MemberEnemySkillCount[(int)memberType, slot];
        }

        return ret;        
    }

    /// <summary>
    /// True while the special is armed for this turn.
    /// </summary>
    public bool GetSpecialSkillTurn()
    {
        return flg_SpecialSkill;
    }

    /// <summary>
    /// 絆ポイント入力
    /// </summary>
    /// <param name="point"></param>
    public void SetPlayerBondsPoint(int point)
    {
        // Not redrawn here; the value takes effect at the next tag menu or cut menu display.
        m_PlayerBondsPoint = point;
    }
    /// <summary>
    /// Used by the enemy bond row in Update_Visible_Delay and SetVisible.
    /// </summary>
    public void SetEnemyBondsPoint(int point)
    {
        m_EnemyBondsPoint = point;
    }

    /// <summary>
    /// Hides one side's slot buttons, plates and digits. It never shows anything.
    /// </summary>
    public void SetCharacterVisible(BattleConst.eCharaType charaType)
    {
        if (charaType == BattleConst.eCharaType.PLAYER)
        {
            // Hides every player slot, whatever its count.
            for (int i = (int)BattleConst.ePlayerSkillSlot.START_SLOT; i < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; ++i)
            {
            int btn = (int)eButton.SLOT_1 + i;

            m_ButtonIcon[btn].SetVisible(false);
            m_Sprite[i].SetVisible(false);
            m_SkillCountSprite[i*2].SetVisible(false);
            m_SkillCountSprite[(i*2)+1].SetVisible(false);
            }
            // In network mode it also hides the tag menu button and closes an open tag menu.
            if( UserData.instance.NetworkMatch_Mode == 1 )
            {
                m_ButtonIcon[(int)eButton.TAG_MENU].SetVisible(false);

                // SetVisibleTagMenu(false) hides the tag buttons here, but m_DispTagMenuFlag stays
                // as it was.
                if( m_DispTagMenuFlag )
                {
                    SetVisibleTagMenu(false);
                }
            }
        }

        // The enemy side hides OFF, ON and number sprites and both digits per slot.
        if (charaType == BattleConst.eCharaType.ENEMY)
        {
            for (int i = (int)BattleConst.ePlayerSkillSlot.START_SLOT; i < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; ++i)
            {
                m_Sprite[3 + (i * 3)].SetVisible(false);
                m_Sprite[3 + (i * 3) + 1].SetVisible(false);
                m_Sprite[3 + (i * 3) + 2].SetVisible(false);

                m_SkillCountSprite[6 + (i * 2)].SetVisible(false);
                m_SkillCountSprite[6+ (i * 2)+1].SetVisible(false);
            }
            // The bond row exists only in network mode.
            if( UserData.instance.NetworkMatch_Mode == 1 )
            {
                m_Sprite[(int)eSprite.ENEMY_TWO_PLATOONS].SetVisible(false);
                m_Sprite[(int)eSprite.ENEMY_TWO_PLATOONS_DISABLE].SetVisible(false);
            }
        }
    }

    /// <summary>
    /// 可視
    /// </summary>
    /// <param name="visible"></param>
    public void SetVisible(bool visible)
    {
        // Hides everything for both sides, including effect sprites, and closes the tag menu.
        if (visible == false)  //可視を無効
        {
            // Per slot, hides the player button, plate and digits, then the enemy triple and
            // digits.
            for (int i = (int)BattleConst.ePlayerSkillSlot.START_SLOT; i < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; ++i)
            {
                int btn = (int)eButton.SLOT_1 + i;

                m_ButtonIcon[btn].SetVisible(visible);
                m_Sprite[i].SetVisible(visible);
                m_SkillCountSprite[i * 2].SetVisible(visible);
                m_SkillCountSprite[(i * 2) + 1].SetVisible(visible);

                m_Sprite[3 + (i * 3) + 0].SetVisible(visible);
                m_Sprite[3 + (i * 3) + 1].SetVisible(visible);
                m_Sprite[3 + (i * 3) + 2].SetVisible(visible);

                m_SkillCountSprite[6 + (i * 2) + 0].SetVisible(visible);
                m_SkillCountSprite[6 + (i * 2) + 1].SetVisible(visible);

                // The death sprite is hidden in every pass.
                m_Sprite[(int)eSprite.ENEMY_SLOT_3_DEATH].SetVisible(visible);

                //エフェクト消す
                for (int j = 0; j < (int)eEffectSprite.MAX; j++)
                {
                    // Every effect sprite is hidden, including the battle icons and center flash.
                    m_EffectSprite[j].SetVisible(visible);
                }
            }
            // In network mode it also hides the tag menu button.
            if (UserData.instance.NetworkMatch_Mode == 1)
            {
                m_ButtonIcon[(int)eButton.TAG_MENU].SetVisible(visible);
                // Closing through SetVisible clears the tag menu flag, so the next GetTouchSlot
                // polls the tag menu button again.
                if( m_DispTagMenuFlag )
                {
                    SetVisibleTagMenu(visible);

                    m_DispTagMenuFlag = false;
                }
            }
        }
        else // 可視有効
        {
            //フェード中ならスキップ
            if (m_flg_Visible_Delay == false)
            {
            // Shows player slots that still have uses, but only while no player revival delay
            // runs.
            for (int i = 0; i < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; i++)
            {
                // Slots at 0 stay hidden, so a used-up move disappears.
                if (m_PlayerSkillCount[i] != 0)  //使用回数 ０の場合無効にしておく
                {
                    int btn = (int)eButton.SLOT_1 + i;
                        m_ButtonIcon[btn].SetVisible(visible);
                    m_Sprite[i].SetVisible(visible);

                    m_SkillCountSprite[i * 2].SetVisible(visible);
                    m_SkillCountSprite[(i * 2) + 1].SetVisible(visible);

                    // Hides the tens digit below 10.
                    int skillNumTop = m_PlayerSkillCount[i] / 10;
                    if (skillNumTop == 0)   //切り捨てした答えが０の場合下一桁を中央に配置する
                    {
                        m_SkillCountSprite[i * 2].SetVisible(false);
                    }
                }
            }

                //ここからスペシャル表示処理を行う（指定した値は座標を直接入力の必要あり）
                if (flg_SpecialSkill)
                {
                    // An armed special draws both animated layers over its slot, offset (+5, -8)
                    // and stacked 0.1 apart in z.
                    for (int i = 0; i < (int)eIcon.MAX; i++)
                    {
                    m_IconSprite[i].SetVisible(visible);
                    // Position comes from Special_ButtonPos for the special slot.
                    m_IconSprite[i].SetPosition(Special_ButtonPos[SpecialSkill_SlotNumber].x + 5, Special_ButtonPos[SpecialSkill_SlotNumber].y - 8, Special_ButtonPos[SpecialSkill_SlotNumber].z - 0.1f * i);
                    // Picks the animation row for the special slot's attribute and restarts it.
                    m_IconSprite[i].ChangeSpriteTexture(m_spriteInitIcon[(int)m_PlayerAttackAttrib[SpecialSkill_SlotNumber]]);
                        m_IconSprite[i].AnimPlay(0);
                    }
                }
                // The tag menu button shows only in network mode.
                if (UserData.instance.NetworkMatch_Mode == 1)
                {
                    m_ButtonIcon[(int)eButton.TAG_MENU].SetVisible(visible);
                }
            }

            //フェード中ならスキップ　エネミー
            if(m_flg_Visible_Delay_enemy == false)
            {
                // Enemy display is skipped during the enemy revival delay; death mode shows only
                // the death sprite.
                if( m_EnemyDeathFlag )
                {
                    m_Sprite[(int)eSprite.ENEMY_SLOT_3_DEATH].SetVisible(visible);
                }
                else
                {
                    // The sum of enemy uses decides the bond row's state below.
                    int enemySkillTotal = 0;   // 敵の残り使用回数合計
            // Shows each enemy slot with uses left, and keeps ON hidden as in
            // Update_Visible_Delay.
            for (int i = 0; i < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; i++)
            {
                if (m_EnemySkillCount[i] != 0)  //使用回数 ０の場合無効にしておく
                {
                    m_Sprite[3 + (i * 3)].SetVisible(visible);
                    // ON hidden; only OFF and the number plate show at rest.
                    m_Sprite[3 + (i * 3) + 1].SetVisible(false);
                    m_Sprite[3 + (i * 3) + 2].SetVisible(visible);

                    m_SkillCountSprite[6 + (i * 2)].SetVisible(visible);
                    m_SkillCountSprite[6 + (i * 2) + 1].SetVisible(visible);

                    int skillNumTop = m_EnemySkillCount[i] / 10;
                    if (skillNumTop == 0)   //切り捨てした答えが０の場合下一桁を中央に配置する
                    {
                        m_SkillCountSprite[6 + (i * 2)].SetVisible(false);
                    }
                }
                // Added for every slot, whether shown or not.
                enemySkillTotal += m_EnemySkillCount[i];
            }

                    // ** ツーマン　敵 2段表示（絆数＆ボタン）**
                    if( UserData.instance.NetworkMatch_Mode == 1 )
                    {
                        // 表示
                        if( m_EnemyBondsPoint >= 5 && enemySkillTotal >= 1 )
                        {
                            // Enabled look only with 5 or more bond points and at least one use
                            // left.
                            m_Sprite[(int)eSprite.ENEMY_TWO_PLATOONS].SetVisible(true);
                            m_Sprite[(int)eSprite.ENEMY_TWO_PLATOONS_DISABLE].SetVisible(false);
                        }
                        else
                        {
                            // Otherwise the plate shows with the disabled overlay.
                            m_Sprite[(int)eSprite.ENEMY_TWO_PLATOONS].SetVisible(true);
                            m_Sprite[(int)eSprite.ENEMY_TWO_PLATOONS_DISABLE].SetVisible(true);
                        }
                    }
                } // no death
            }
        }

        //リセットUI表示処理
        //復活中ならばスキップ
        if( m_flg_Visible_Delay == false )
        {
            // The plate follows the player side and is skipped during the player delay.
            SetVisible_SpecialSkillPlate(visible);
        }
    }

    /// <summary>
    /// Shows or hides the tag menu: the touch, two-platoon and back buttons, plus their cost
    /// labels. Buttons are enabled by the player's bond points.
    /// </summary>
    public void SetVisibleTagMenu( bool visible )
    {
        if( visible == false )  //可視を無効
        {
            // Hides buttons TAG_TOUCH through ATTACK_MENU, 6 to 8.
            for( int i = (int)eButton.TAG_TOUCH; i <= (int)eButton.ATTACK_MENU; ++i )
            {
                m_ButtonIcon[i].SetVisible(visible);
            }
            // Hides sprites 13 to 17, the bond plate, the labels and both disabled overlays.
            for( int i = (int)eSprite.PLAYER_TAG_TWO_PLATOONS_NUM_BASE; i <= (int)eSprite.PLAYER_TAG_TWO_PLATOONS_DISABLE; ++i )
            {
                m_Sprite[i].SetVisible(visible);
            }
            // Hides the two cost digits 12 and 13.
            for( int i = (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_TOUCH_1; i <= (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_TWO_PLATOONS_1; ++i )
            {
                m_SkillCountSprite[i].SetVisible(visible);
            }
        }
        else
        {
            // Showing happens only in network match mode; otherwise the call does nothing.
            if( UserData.instance.NetworkMatch_Mode == 1 )
            {
                // Shows the touch, two-platoon and back buttons.
                for( int i = (int)eButton.TAG_TOUCH; i <= (int)eButton.ATTACK_MENU; ++i )
                {
                    m_ButtonIcon[i].SetVisible(visible);
                }

                // プレイヤーアイコン
                // 絆ポイント２以上のとき 
                int bonds_num = 2;
                // Touch needs 2 points; below that the button is disabled and the overlay shown.
                bool not_disp = ((bonds_num <= m_PlayerBondsPoint) ? false : true); 
                int BTN = 6;
                int SPRITE = (int)eSprite.PLAYER_TAG_TOUCH_DISABLE;
                
                // Disables or enables the touch button on the bond point check.
                m_ButtonIcon[ (int)eButton.TAG_TOUCH ].SetDisable( not_disp , true );
                m_Sprite[ SPRITE ].SetVisible( not_disp );
                // 絆ポイント５以上のとき 
                bonds_num = 5;
                // Two-platoon needs 5 points.
                not_disp = ((bonds_num <= m_PlayerBondsPoint) ? false : true); 
                BTN = 7;
                SPRITE =  (int)eSprite.PLAYER_TAG_TWO_PLATOONS_DISABLE;
                
                // Disables or enables the two-platoon button on the same check.
                m_ButtonIcon[ (int)eButton.TAG_TWO_PLATOONS ].SetDisable( not_disp , true );
                m_Sprite[ SPRITE ].SetVisible( not_disp );
                
                // プレイヤーの絆数
                for( int i = (int)eSprite.PLAYER_TAG_TWO_PLATOONS_NUM_BASE; i<=(int)eSprite.PLAYER_TAG_TWO_PLATOONS_TEXT_PT; ++i )
                {
                    // Shows sprites 13 to 15; the disabled overlays 16 and 17 were set just above.
                    m_Sprite[i].SetVisible(visible);
                }

                for( int i=(int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_TOUCH_1; i <= (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_TWO_PLATOONS_1; ++i )
                {
                    m_SkillCountSprite[i].SetVisible(visible);
                }

                // Cost labels show 2 for touch and 5 for two-platoon, the same thresholds checked
                // above, taken from the JUMP digit rows.
                int TagTouchA = 2;
                int TagTouchTen = (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_TOUCH_1;
                // JUMP_NUM_0 + 2 is the row for the digit 2.
                int index = (int)eSkillNumberInit.JUMP_NUM_0 + TagTouchA;
                m_SkillCountSprite[TagTouchTen].SetUv(m_SkillNumberInit[index].m_TexUv, m_SkillNumberInit[index].m_Rot);
                // The two-platoon label gets JUMP_NUM_5 the same way.
                int TagTouchB = 5;
                int TagTouchOne = (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_TWO_PLATOONS_1;
                index = (int)eSkillNumberInit.JUMP_NUM_0 + TagTouchB;
                m_SkillCountSprite[TagTouchOne].SetUv(m_SkillNumberInit[index].m_TexUv, m_SkillNumberInit[index].m_Rot);
            }
        }
    }

    /// <summary>
    /// 攻撃メニュー表示
    /// </summary>
    /// <param name="visible"></param>
    public void SetVisibleAttackMenu( bool visible )
    {
        // Shows or hides the player's attack slots, used to switch between the attack and tag
        // menus.
        if( visible == false )  //可視を無効
        {
            // Hides every player slot button, plate and digit pair.
            for( int i = 0; i < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; ++i )
            {
                int btn = (int)eButton.SLOT_1 + i;

                m_ButtonIcon[btn].SetVisible(visible);
                m_Sprite[i].SetVisible(visible);
                m_SkillCountSprite[i*2].SetVisible(visible);
                m_SkillCountSprite[(i*2)+1].SetVisible(visible);
            }

            //エフェクト消す
            for (int i = (int)eEffectSprite.PLAYER_ICON_EFFECT; i < (int)eEffectSprite.MAX; i++)
            {
                // Hides both sides' battle icons and the center flash.
                m_EffectSprite[i].SetVisible(visible);
            }

            // The tag menu button hides with the attack slots in network mode.
            if( UserData.instance.NetworkMatch_Mode == 1 )
            {
                m_ButtonIcon[(int)eButton.TAG_MENU].SetVisible(visible);
            }
        }
        else
        {
            //フェード中ならスキップ
            for( int i=0; i < (int)BattleConst.ePlayerSkillSlot.MAX_SLOT; ++i )
            {
                // During a player revival delay nothing is shown, not even the tag menu button.
                if( m_flg_Visible_Delay == false )
                {
                    // Only slots with uses left are shown.
                    if( m_PlayerSkillCount[i] != 0 )  //使用回数 ０の場合無効にしておく
                    {
                        int btn = (int)eButton.SLOT_1 + i;

                        m_ButtonIcon[btn].SetVisible(visible);
                        m_Sprite[i].SetVisible(visible);

                    m_SkillCountSprite[i*2].SetVisible(visible);
                    m_SkillCountSprite[(i * 2) + 1].SetVisible(visible);

                    int skillNumTop = m_PlayerSkillCount[i] / 10;
                    if (skillNumTop == 0)   //切り捨てした答えが０の場合下一桁を中央に配置する
                    {
                        m_SkillCountSprite[i * 2].SetVisible(false);
                    }
                    }

                    // The tag menu button comes back with the attack slots in network mode.
                    if( UserData.instance.NetworkMatch_Mode == 1 )
                    {
                        m_ButtonIcon[(int)eButton.TAG_MENU].SetVisible(visible);
                    }
                }// visible delay
            }

            //ここからスペシャル表示処理を行う（指定した値は座標を直接入力の必要あり）
            if (flg_SpecialSkill)
            {
                // Places the armed special's animated layers, as SetVisible does.
                for (int i = 0; i < (int)eIcon.MAX; i++)
                {
                    m_IconSprite[i].SetVisible(visible);
                    m_IconSprite[i].SetPosition(Special_ButtonPos[SpecialSkill_SlotNumber].x + 5, Special_ButtonPos[SpecialSkill_SlotNumber].y - 8, Special_ButtonPos[SpecialSkill_SlotNumber].z - 0.1f * i);
                    m_IconSprite[i].ChangeSpriteTexture(m_spriteInitIcon[(int)m_PlayerAttackAttrib[SpecialSkill_SlotNumber]]);
                    m_IconSprite[i].AnimPlay(0);
                }
            }
        }

        //リセットUI表示処理
        //復活中ならばスキップ
        if( m_flg_Visible_Delay == false )
        {
            // Plate, unless the player delay is running.
            SetVisible_SpecialSkillPlate(visible);
        }
    }

    /// <summary>
    /// Used by the next display and reset calls; the current sprites are not redrawn.
    /// </summary>
    public void SetDeathMode(bool flag)
    {
        m_EnemyDeathFlag = flag;
    }

    /// <summary>
    /// True while the tag menu replaces the attack slots.
    /// </summary>
    public bool IsDispTagMenu()
    {
        return m_DispTagMenuFlag;
    }

    /// <summary>
    /// Takes effect on the next SetIcon or SetIconBattlePos call.
    /// </summary>
    public void SetJanken(bool janken)
    {
        m_BattleJankenFlag = janken;
    }

    /// <summary>
    /// 必殺技アイコンの表示処理
    /// </summary>
    /// <param name="visible"></param>
    private void SetVisible_SpecialSkillPlate( bool visible )
    {
        // Shows the plate with the turns left until arming. It stays hidden while armed, disabled,
        // or when the special slot has no uses.
        if( flg_SpecialSkill == true )
        {
            m_Special_Counter[0].SetVisible( false );
            m_Special_Counter[1].SetVisible( false );
        }
        else if( flg_Disable_SpecialSkill == true )
        {
            // Disabled specials never show the countdown.
            m_Special_Counter[0].SetVisible( false );
            m_Special_Counter[1].SetVisible( false );
        }
        else
        {
            // 使用数０の場合は必殺技アイコンは邪魔になるので表示しない
            if (m_PlayerSkillCount[SpecialSkill_SlotNumber] == 0)
            {
                // A used-up special slot hides the plate, because it will never arm.
                m_Special_Counter[0].SetVisible(false);
                m_Special_Counter[1].SetVisible(false);
                return;
            }
            // Both parts follow visible.
            m_Special_Counter[0].SetVisible( visible );
            m_Special_Counter[1].SetVisible( visible );

            if( visible == true )
            {
                // Same formula as Check_SpecialSkill_Condition; period 3 at counter 3 gives 3 % 3
                // = 0 and 2 turns left, shown as digit 2.
                int ta = m_AccseptTurn_Num % m_BootSpecialTurn;
                int frequency = (m_BootSpecialTurn - ta - 1);
                
                // Digit row is NUM0 + turns left; the period must stay at most 10 to remain on
                // digit rows.
                int uv = (int)eSkillIconInit.SPECIAL_COUNT_NUM0 + frequency;
                m_Special_Counter[1].SetUv(m_SkillIconInit[uv].m_TexUv, m_SkillIconInit[uv].m_Rot);
            }
        }
    }

    /// <summary>
    /// Read by phaseBattleAnim for the fade and the special win effect; set it before the animation
    /// reaches MOVE_OUTSIDE.
    /// </summary>
    public void SetWinChara(BattleConst.eCharaType type)
    {
        m_BattleWinChara = type;
    }

    /// <summary>
    /// Starts the collision animation from MOVE_CENTER at time 0. A pending tutorial reverse wait
    /// parks it in TUTORIAL first.
    /// </summary>
    public void BattleAnimStart()
    {
        m_BattleAnimFlag = true;
        m_PhaseBattleAnim = ePhaseBattleAnim.MOVE_CENTER;
        m_BattleAnimTime = 0.0f;

        // Tutorial_Set_Press_ReverseButton sets this wait; phaseBattleAnim clears it when reverse
        // is pressed.
        if (m_Tutorial_Waiting_Push_ReverseButton)
        {
            m_PhaseBattleAnim = ePhaseBattleAnim.TUTORIAL;
        }
    }

    /// <summary>
    /// True until the FINISH phase runs.
    /// </summary>
    public bool IsBattleAnim()
    {
        return m_BattleAnimFlag;
    }

    /// <summary>
    /// Tutorial presets for which buttons stay usable: 0..2 leave one slot, 10 to 13 disable
    /// groups, and 14 and any other value enable the slots again.
    /// </summary>
    public void Tutorial_Touch_Button(int mode)
    {
        // Dimmed buttons get alpha 0.4 and are disabled; the enabled ones are reset.
        switch(mode)
        {
        // Modes 0, 1 and 2 leave only that slot usable.
        case 0:
                Tutorial_Touch_Button_Alpha(0, true);
                Tutorial_Touch_Button_Alpha(1, false);
                Tutorial_Touch_Button_Alpha(2, false);
                m_ButtonIcon[(int)eButton.SLOT_1].ResetButton();
                m_ButtonIcon[(int)eButton.SLOT_2].SetDisable();
                m_ButtonIcon[(int)eButton.SLOT_3].SetDisable();
            break;
        case 1:
                Tutorial_Touch_Button_Alpha(0, false);
                Tutorial_Touch_Button_Alpha(1, true);
                Tutorial_Touch_Button_Alpha(2, false);
                m_ButtonIcon[(int)eButton.SLOT_2].ResetButton();
                m_ButtonIcon[(int)eButton.SLOT_1].SetDisable();
                m_ButtonIcon[(int)eButton.SLOT_3].SetDisable();
            break;
        case 2:
                Tutorial_Touch_Button_Alpha(0, false);
                Tutorial_Touch_Button_Alpha(1, false);
                Tutorial_Touch_Button_Alpha(2, true);
                m_ButtonIcon[(int)eButton.SLOT_3].ResetButton();
                m_ButtonIcon[(int)eButton.SLOT_1].SetDisable();
                m_ButtonIcon[(int)eButton.SLOT_2].SetDisable();
            break;
        // Disables all three slots.
        case 10:    // * disable_button ALL
                Tutorial_Touch_Button_Alpha(0, false);
                Tutorial_Touch_Button_Alpha(1, false);
                Tutorial_Touch_Button_Alpha(2, false);
                m_ButtonIcon[(int)eButton.SLOT_1].SetDisable();
                m_ButtonIcon[(int)eButton.SLOT_2].SetDisable();
                m_ButtonIcon[(int)eButton.SLOT_3].SetDisable();
            break;
        // Also dims and disables the two-platoon and back buttons, indices 7 and 8.
        case 11:   // * disable_button ATTACK && SPECIAL
                Tutorial_Touch_Button_Alpha(0, false);
                Tutorial_Touch_Button_Alpha(1, false);
                Tutorial_Touch_Button_Alpha(2, false);
                m_ButtonIcon[(int)eButton.SLOT_1].SetDisable();
                m_ButtonIcon[(int)eButton.SLOT_2].SetDisable();
                m_ButtonIcon[(int)eButton.SLOT_3].SetDisable();
                // **** //
                //Tag 
                Tutorial_Touch_TagButton_Alpha(7, false);
                // Index 8 is ATTACK_MENU, matching the SetDisable call below.
                Tutorial_Touch_TagButton_Alpha(8, false);
                m_ButtonIcon[(int)eButton.TAG_TWO_PLATOONS].SetDisable();
                m_ButtonIcon[(int)eButton.ATTACK_MENU].SetDisable();
            break;
        // Disables the slots and leaves only the cut button usable.
        case 12:   // * disable_button ALL
                Tutorial_Touch_Button_Alpha(0, false);
                Tutorial_Touch_Button_Alpha(1, false);
                Tutorial_Touch_Button_Alpha(2, false);
                m_ButtonIcon[(int)eButton.SLOT_1].SetDisable();
                m_ButtonIcon[(int)eButton.SLOT_2].SetDisable();
                m_ButtonIcon[(int)eButton.SLOT_3].SetDisable();
            // **** //
                m_ButtonIcon[(int)eButton.TAG_CUT].ResetButton();
            break;
        // Disables only the cut button.
        case 13:   // * disable_button ALL
                m_ButtonIcon[(int)eButton.TAG_CUT].SetDisable();
            break;
        // Resets every slot and tag button to usable and full alpha.
        case 14:    // * Enable_button ALL
                Tutorial_Touch_Button_Alpha(0, true);
                Tutorial_Touch_Button_Alpha(1, true);
                Tutorial_Touch_Button_Alpha(2, true);
                // **** //
                m_ButtonIcon[(int)eButton.SLOT_1].ResetButton();
                m_ButtonIcon[(int)eButton.SLOT_2].ResetButton();
                m_ButtonIcon[(int)eButton.SLOT_3].ResetButton();
                Tutorial_Touch_TagButton_Alpha(7, true);
                Tutorial_Touch_TagButton_Alpha(8, true);
                m_ButtonIcon[(int)eButton.TAG_MENU]         .ResetButton();
                m_ButtonIcon[(int)eButton.ATTACK_MENU]      .ResetButton();
                m_ButtonIcon[(int)eButton.TAG_TOUCH]        .ResetButton();
                m_ButtonIcon[(int)eButton.TAG_TWO_PLATOONS] .ResetButton();
                m_ButtonIcon[(int)eButton.TAG_CUT]          .ResetButton();
            break;
        // Any other value restores the three slots only.
        default:
            
                Tutorial_Touch_Button_Alpha(0, true);
                Tutorial_Touch_Button_Alpha(1, true);
                Tutorial_Touch_Button_Alpha(2, true);
                m_ButtonIcon[(int)eButton.SLOT_1].ResetButton();
                m_ButtonIcon[(int)eButton.SLOT_2].ResetButton();
                m_ButtonIcon[(int)eButton.SLOT_3].ResetButton();
            break;
        }
    }

    /// <summary>
    /// Sets alpha to 1 or 0.4 on a slot's button, number plate, digit sprites at index*2 to
    /// index*2+2, and SkillPower's matching sprite.
    /// </summary>
    public void Tutorial_Touch_Button_Alpha(int index, bool flg)
    {
        // Full alpha when enabled.
        float a = 1.0f;

        if (flg == false)
        {
            // 0.4 dims but keeps the slot visible.
            a = 0.4f;
        }
        // Only the inactive image is dimmed.
        m_ButtonIcon[index].GetInActiveSprite().SetAlpha(a);
        m_Sprite[index].SetAlpha(a);
        // For index 0 this touches digits 0, 1 and 2.
        m_SkillCountSprite[(index * 2) + 2].SetAlpha(a);
        m_SkillCountSprite[(index * 2) + 1].SetAlpha(a);
        m_SkillCountSprite[(index * 2) + 0].SetAlpha(a);

        //シングル
        script_SkillPower.sprite_SetAlpha(index,a);
    }

    /// <summary>
    /// Dims one button by eButton index, 7 or 8 in the tutorial presets.
    /// </summary>
    public void Tutorial_Touch_TagButton_Alpha(int index, bool flg)
    {
        float a = 1.0f;

        if (flg == false)
        {
            a = 0.4f;
        }
        // Dims the inactive image only.
        m_ButtonIcon[index].GetInActiveSprite().SetAlpha(a);
    }
    
    /// <summary>
    /// While true, GetTouchSlot returns -1 at once; SetIcon, SetIconBattlePos and IconResetPos set
    /// it false.
    /// </summary>
    public void Tutorial_DisableButton(bool flg)
    {
        m_Tutorial_DisableTouch = flg;
    }

    /// <summary>
    /// While true, ReverseVisible keeps the reverse button hidden.
    /// </summary>
    public void Tutorial_DisableReverseButton(bool flg)
    {
        m_Tutorial_DisableReverse_Touch = flg;
    }

    /// <summary>
    /// Also clears the latched reverse flag so showing the button starts unpressed.
    /// </summary>
    public void Tutorial_VisibleReverseButton(bool flg)
    {
        m_ButtonIcon[(int)eButton.REVERSE].SetVisible(flg);
        // Clears the latch set by Update.
        m_ReverseFlag = false;
    }

    /// <summary>
    /// Seconds left in tap step 2's cooldown before the second tap counts.
    /// </summary>
    float       m_key_delay = 0.0f;
    /// <summary>
    /// Polls buttons once a frame. It returns 0..2 for an attack slot (spending one use), 13 or 14
    /// for a menu switch, 10 or 11 for tag moves, and -1 for nothing. The special slot uses the tap
    /// steps.
    /// </summary>
    public int GetTouchSlot()
    {
        //タッチ解除
        int touchNum = -1;

        // With touch disabled no button is read, so presses are not consumed.
        if (m_Tutorial_DisableTouch == true)
        {//初期化のみ
            return touchNum;
        }

        // Only the first valid slot pressed this frame is taken.
        for (int i = (int)eButton.SLOT_1; i <= (int)eButton.SLOT_3; i++)
        {
            // Non-special slots are graded by Calc_SpecialSkill, which keeps gain 1.0 for them.
            if (i != SpecialSkill_SlotNumber)
            {// ** プレイヤーの必殺技選択 **
                if (m_ButtonIcon[i].IsButton())
                {
                    // Presses on used-up slots are ignored.
                    if (m_PlayerSkillCount[i] != 0)//使用係数があれば
                    {
                        Calc_SpecialSkill(i);
                        touchNum = i;
                        break;
                    }
                }
            }
            else
            {
                // ** 必殺技演出中は無効 **
                if (flg_SpecialSkill == false)
                {
                    // With the special not armed, its slot works like any other.
                    if (m_ButtonIcon[i].IsButton())
                    {
                        if (m_PlayerSkillCount[i] != 0)//使用係数があれば
                        {
                            Calc_SpecialSkill(i);
                            touchNum = i;
                            break;
                        }
                    }
                }
                else
                {
                    // タップカウント
                    switch (m_Special_SelectTap_count)
                    {
                        // Step 0: the first press on the armed special slot advances the steps
                        // without returning a slot.
                        case 0:
                            {
                                if (m_ButtonIcon[i].IsButton()){} // 処理を分けるが、呼んでおくべきものだと思った

                                // IsDown catches the press; the button is reset so it is not seen
                                // again.
                                if (m_ButtonIcon[i].IsDown()) // 例外ードボタン処理を行うので、ダウン
                                {
                                    m_ButtonIcon[i].ResetButton();
                                    m_Special_SelectTap_count += 1;
                                }
                            }break;
                        // Step 1: waits for the mouse or touch release before the timed tap can
                        // start.
                        case 1: // ボタンを上げるまで禁止状態を解除しない　解除後一定時間経ったらアウト
                            {
                                // Any release advances, and the 0.5 s cooldown blocks a double
                                // tap.
                                if (Input.GetMouseButton(0) == false)
                                {
                                    m_Special_SelectTap_count += 1;
                                    // The ring keeps shrinking during the cooldown.
                                    m_key_delay = 0.5f;
                                }
                            }break;
                        // Step 2: after the cooldown, a press is graded by ring phase and the slot
                        // is returned.
                        case 2: // キー再入力禁止　経過後　ある程度下調整
                            {
                                // 時間経過
                                if (m_key_delay > 0.0f)
                                {
                                    // Counts down in real time.
                                    m_key_delay -= Time.deltaTime;
                                    // Skips only the special slot; later slots are still checked
                                    // this frame.
                                    continue;
                                }
                                // keycheck
                                if (m_ButtonIcon[i].IsButton() ) { } // 処理を分けるが、呼んでおくべきものだと思った
                                
                                // The timed press; Calc_SpecialSkill grades it from the ring phase
                                // at this frame.
                                if (m_ButtonIcon[i].IsDown())
                                {
                                    m_ButtonIcon[i].ResetButton();
                                    // 設定など
                                    m_key_delay = 0.0f;
                                    // Stops the ring branches in Update_SpecialSkill_AnimButton,
                                    // which then runs the result scaling.
                                    m_flg_Special_Tap = true;

                                    // Unlike the other branches there is no break, so later slots
                                    // may still be checked.
                                    Calc_SpecialSkill(i);
                                    touchNum = i;
                                }
                            }break;
                    }
                }
            }
        }   

        // タグ関連
        if (touchNum == -1)
        {
            // Menu buttons are checked only if no slot was taken this frame.
            if (m_DispTagMenuFlag == false)
            {
                // The attack menu's tag button opens the tag menu.
                int id = (int)eButton.TAG_MENU;
                // The press is consumed by the reset below.
                if (m_ButtonIcon[id].IsButton())
                {
                    m_ButtonIcon[id].ResetButton();

                    // Hides the slots, shows the tag menu, and hides the special ring and plate.
                    SetVisibleAttackMenu(false);
                    SetVisibleTagMenu(true);

                    // Later frames poll the tag buttons instead.
                    m_DispTagMenuFlag = true;
                    m_ButtonIcon[ (int)eButton.SPECIAL ].SetVisible(false);
                    SetVisible_SpecialSkillPlate(false);
                    m_Special_SelectTap_Anim = false;
                    // 13 means the tag menu opened; no use is spent.
                    touchNum = 13;  //タグメニューを開いた
                    return touchNum;
                }
            }
            else
            {
                // In the tag menu, the back button returns to the attack slots.
                int id = (int)eButton.ATTACK_MENU;
                if( m_ButtonIcon[id].IsButton() )
                {
                    m_ButtonIcon[ (int)eButton.ATTACK_MENU ].ResetButton();

                    SetVisibleAttackMenu(true);
                    SetVisibleTagMenu(false);

                    m_DispTagMenuFlag = false;

                    // Going back re-arms the special from current counts.
                    Reset_SpecialSkill_AnimButton();
                    // 14 means back to the attack menu.
                    touchNum = 14;  //攻撃メニューへ戻った
                    return touchNum;
                }

                // Checks TAG_TOUCH and TAG_TWO_PLATOONS in order.
                for( int slot = (int)eButton.TAG_TOUCH; slot <= (int)eButton.TAG_TWO_PLATOONS; ++slot )
                {
                    int id2 = slot - (int)eButton.TAG_TOUCH;

                    if( m_ButtonIcon[ slot ].IsButton() )
                    {
                        m_ButtonIcon[ slot ].ResetButton();

                        // TAG_TOUCH gives 10 and TAG_TWO_PLATOONS gives 11, the same codes
                        // SetIconBattlePos takes.
                        int[] tutorialInputTable = new int[3] { 10, 11, 12 };
                        touchNum = tutorialInputTable[id2];

                        return touchNum;
                    }
                }
            }
        }
        // Only slot touches reach here, because every tag path returns earlier.
        if (touchNum != -1)
        {
            // Stored for the result scaling in Update_SpecialSkill_AnimButton.
            m_Select_SkillSlot_No = touchNum;

            //使用回数情報を１減らす
            SetSkillCount(BattleConst.eCharaType.PLAYER, touchNum, m_PlayerSkillCount[touchNum] - 1);

            {
                // Hides the special ring and plate once a move is chosen.
                m_ButtonIcon[ (int)eButton.SPECIAL ].SetVisible(false);
                SetVisible_SpecialSkillPlate(false);
                m_Special_SelectTap_Anim = false;
            }
        }

        // -1 when nothing was pressed.
        return touchNum;
    }
    /// <summary>
    /// Shows or hides the reverse button. Tutorial blocking and a prior reverse force it hidden,
    /// and death mode ignores requests to show it.
    /// </summary>
    public void ReverseVisible(bool visible)
    {
        // The tutorial block comes first and always hides.
        if (m_Tutorial_DisableReverse_Touch == true)
        {
            m_ButtonIcon[(int)eButton.REVERSE].SetVisible(false);
            return;
        }

        // Reverse can be used only once until ResetReverse clears the count.
        if (m_ReverseCount > 0)
        {
            m_ButtonIcon[(int)eButton.REVERSE].SetVisible(false);
            return;
        }
        // In death mode a show request is ignored, but a hide still goes through.
        if (m_EnemyDeathFlag && visible)
        {
            return;
        }
        // Otherwise it follows the request.
        m_ButtonIcon[(int)eButton.REVERSE].SetVisible(visible);
    }

    /// <summary>
    /// True once the reverse button was pressed, until cleared.
    /// </summary>
    public bool IsReverse()
    {
        return m_ReverseFlag;
    }

    /// <summary>
    /// Counting a use hides the button on the next ReverseVisible.
    /// </summary>
    public void AddReverse()
    {
        m_ReverseCount++;
    }

    /// <summary>
    /// Uses since the last ResetReverse.
    /// </summary>
    public int GetReverseCount()
    {
        return m_ReverseCount;
    }

    /// <summary>
    /// Clears the latch but keeps the count, so the button stays hidden.
    /// </summary>
    public void ClearReverse()
    {
        m_ReverseFlag = false;
    }

    /// <summary>
    /// Clears both, allowing reverse again.
    /// </summary>
    public void ResetReverse()
    {
        m_ReverseCount = 0;
        m_ReverseFlag = false;
    }

    /// <summary>
    /// [カットタグ]可能ならば、ボタンを表示する
    /// </summary>
    /// <param name="visible">[true]有効 [false]無効</param>
    public void SetVisibleTagCut( bool visible )
    {
        // Hides the cut button, its labels and its cost digit.
        if( visible == false )  //可視を無効
        {
            for( int i = (int)eButton.TAG_CUT; i <= (int)eButton.TAG_CUT; ++i )
            {
                m_ButtonIcon[i].SetVisible(visible);
            }
            for( int i = (int)eSprite.PLAYER_TAG_CUT_TEXT_PT; i <= (int)eSprite.PLAYER_TAG_CUT_DISABLE; ++i )
            {
                m_Sprite[i].SetVisible(visible);
            }
            for( int i=(int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_CUT_1; i <= (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_CUT_1; ++i )
            {
                m_SkillCountSprite[i].SetVisible(visible);
            }
        }
        else
        {
            // Showing works only in network match mode.
            if( UserData.instance.NetworkMatch_Mode == 1 )
            {
                for( int i = (int)eButton.TAG_CUT; i <= (int)eButton.TAG_CUT; ++i )
                {
                    m_ButtonIcon[i].SetVisible(visible);
                }

                // プレイヤーアイコン
                // 絆ポイント３以上のとき 
                int bonds_num = 3;
                // Cut needs 3 bond points; below that the button is disabled with the overlay
                // shown.
                bool not_disp = ((bonds_num <= m_PlayerBondsPoint) ? false : true); 
                int BTN = 9;
                int SPRITE = (int)eSprite.PLAYER_TAG_CUT_DISABLE;
                
                // Index 9 is TAG_CUT.
                m_ButtonIcon[ BTN ].SetDisable( not_disp , true );
                m_Sprite[ SPRITE ].SetVisible( not_disp );
                
                // プレイヤーの絆数
                for( int i = (int)eSprite.PLAYER_TAG_CUT_TEXT_PT; i<=(int)eSprite.PLAYER_TAG_CUT_TEXT_PT; ++i )
                {
                    m_Sprite[i].SetVisible(visible);
                }

                for( int i=(int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_CUT_1; i <= (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_CUT_1; ++i )
                {
                    m_SkillCountSprite[i].SetVisible(visible);
                }

                int TagTouchA = 3;
                int TagTouchTen = (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_CUT_1;
                // Cost label 3 matches the threshold, from the JUMP digit rows.
                int index = (int)eSkillNumberInit.JUMP_NUM_0 + TagTouchA;
                m_SkillCountSprite[TagTouchTen].SetUv(m_SkillNumberInit[index].m_TexUv, m_SkillNumberInit[index].m_Rot);
            }
        }
    }

    /// <summary>
    /// [カット]
    /// </summary>
    public bool IsTagCut()
    {
        // Latched by Update when the cut button is pressed.
        return m_TagCutFlag;
    }

    /// <summary>
    /// [カット]発動回数　＋
    /// </summary>
    public void AddTagCut()
    {
        // Counts cut uses until ResetTagCut.
        m_TagCutCount++;
    }

    public int GetTagCutCount()
    {
        return m_TagCutCount;
    }

    /// <summary>
    /// [カット]flag
    /// </summary>
    public void ClearTagCut()
    {
        // Clears the latch only.
        m_TagCutFlag = false;
    }

    /// <summary>
    /// Clears the count and the latch.
    /// </summary>
    public void ResetTagCut()
    {
        m_TagCutCount = 0;
        m_TagCutFlag = false;
    }

    /// <summary>
    /// [タッチカット]可能ならば、ボタンを表示する
    /// </summary>
    /// <param name="visible">[true]有効 [false]無効</param>
    public void SetVisibleTagTouchCut( bool visible )
    {
        // Hiding shares sprites 18 and 19 and digit 14 with the cut menu, so it hides those too.
        if( visible == false )  //可視を無効
        {
            for( int i = (int)eButton.TAG_TOUCH_CUT; i <= (int)eButton.TAG_TOUCH_CUT; ++i )
            {
                m_ButtonIcon[i].SetVisible(visible);
            }
            // The same labels and overlay as TAG_CUT.
            for( int i = (int)eSprite.PLAYER_TAG_CUT_TEXT_PT; i <= (int)eSprite.PLAYER_TAG_CUT_DISABLE; ++i )
            {
                m_Sprite[i].SetVisible(visible);
            }
            for( int i=(int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_CUT_1; i <= (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_CUT_1; ++i )
            {
                m_SkillCountSprite[i].SetVisible(visible);
            }
        }
        else
        {
            // Shows only in network match mode.
            if( UserData.instance.NetworkMatch_Mode == 1 )
            {
                int btn = (int)eButton.TAG_TOUCH_CUT;
                m_ButtonIcon[btn].SetVisible(visible);

                // プレイヤーアイコン
                // 絆ポイント３以上のとき 
                int bonds_num = 3;
                // Touch cut uses the same 3-point threshold as cut.
                bool not_disp = ((bonds_num <= m_PlayerBondsPoint) ? false : true); 
                int SPRITE = (int)eSprite.PLAYER_TAG_CUT_DISABLE;
                
                // Disables or enables the touch cut button.
                m_ButtonIcon[ btn ].SetDisable( not_disp , true );
                m_Sprite[ SPRITE ].SetVisible( not_disp );
                
                // プレイヤーの絆数
                for( int i = (int)eSprite.PLAYER_TAG_CUT_TEXT_PT; i<=(int)eSprite.PLAYER_TAG_CUT_TEXT_PT; ++i )
                {
                    m_Sprite[i].SetVisible(visible);
                }

                for( int i=(int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_CUT_1; i <= (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_CUT_1; ++i )
                {
                    m_SkillCountSprite[i].SetVisible(visible);
                }

                int TagTouchA = 3;
                int TagTouchTen = (int)eSkillCountSprite.PLAYER_TAG_BONDS_COUNT_CUT_1;
                int index = (int)eSkillNumberInit.JUMP_NUM_0 + TagTouchA;
                m_SkillCountSprite[TagTouchTen].SetUv(m_SkillNumberInit[index].m_TexUv, m_SkillNumberInit[index].m_Rot);
            }
        }
    }

    /// <summary>
    /// タッチカット
    /// </summary>
    public bool IsTagTouchCut()
    {
        // Latched by Update when the touch cut button is pressed.
        return m_TagTouchCutFlag;
    }

    /// <summary>
    /// タッチカット　発動　＋　回数
    /// </summary>
    public void AddTagTouchCut()
    {
        // Counts touch cut uses until ResetTagTouchCut.
        m_TagTouchCutCount++;
    }

    public int GetTagTouchCutCount()
    {
        return m_TagTouchCutCount;
    }

    /// <summary>
    /// タッチカットフラグ
    /// </summary>
    public void ClearTagTouchCut()
    {
        // Clears the latch only.
        m_TagTouchCutFlag = false;
    }

    /// <summary>
    /// Clears the count and the latch.
    /// </summary>
    public void ResetTagTouchCut()
    {
        m_TagTouchCutCount = 0;
        m_TagTouchCutFlag = false;
    }

    /// <summary>
    /// Stores the maximum; nothing in this class reads it.
    /// </summary>
    public void SetTagTouchCutMax( int max )
    {
        m_TagTouchCutMax = max;
    }


    /// <summary>
    /// Tutorial wait for the reverse press. BattleAnimStart reads it, and phaseBattleAnim clears
    /// it.
    /// </summary>
    bool m_Tutorial_Waiting_Push_ReverseButton = false;
    /// <summary>
    /// リバース受付OKの設定
    /// </summary>
    public void Tutorial_Set_Press_ReverseButton()
    {
        // Must be called before BattleAnimStart to take effect.
        m_Tutorial_Waiting_Push_ReverseButton = true;
    }
    /// <summary>
    /// True while the battle animation waits for the tutorial reverse press.
    /// </summary>
    public bool is_PhaseBattleAnim_Wait()
    {
        if (m_PhaseBattleAnim == ePhaseBattleAnim.TUTORIAL)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tutorial touch block for GetTouchSlot.
    /// </summary>
    bool m_Tutorial_DisableTouch = false;
    /// <summary>
    /// Tutorial block for ReverseVisible.
    /// </summary>
    bool m_Tutorial_DisableReverse_Touch = false;

    /// <summary>
    /// Keeps the delayed shake in SHAKE from starting twice.
    /// </summary>
    private bool m_shake_flg = false; //揺れ始めた場合にtrue

    /// <summary>
    /// Runs one frame of the battle animation state machine; Update calls it only while
    /// m_BattleAnimFlag is set.
    /// </summary>
    void phaseBattleAnim()
    {
        // チュートリアル：リバースボタンが押されるまで待機
        if (m_PhaseBattleAnim == ePhaseBattleAnim.TUTORIAL)
        {
            // The first reverse press moves on to MOVE_CENTER and clears the tutorial wait.
            if (m_ReverseFlag)
            {
                m_PhaseBattleAnim = ePhaseBattleAnim.MOVE_CENTER;
                m_Tutorial_Waiting_Push_ReverseButton = false;
            }
        }
        else
		// 戦闘演出用
        if (m_PhaseBattleAnim == ePhaseBattleAnim.MOVE_CENTER)
        {
            // MOVE_CENTER hides the plate and fades in the center flash as the icons move in.
            SetVisible_SpecialSkillPlate(false);

            m_EffectSprite[(int)eEffectSprite.CENTER_EFFECT].SetVisible(true);
            // The flash alpha equals the progress, 0 to 1.
            m_EffectSprite[(int)eEffectSprite.CENTER_EFFECT].SetColor(1.0f, 1.0f, 1.0f, (m_BattleAnimTime));

            UnityEngine.Vector2 Btl_Ef_Pos;

            //プレイヤー
            Btl_Ef_Pos = UnityEngine.Vector2.Lerp(m_BattlePos[(int)eButtonPos.PLAYER_INIT], m_BattlePos[(int)eButtonPos.PLAYER_COLLISION], m_BattleAnimTime);
            // Both layers of each side are shown every frame of this phase.
            m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].SetVisible(true);
            m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].SetVisible(true);

            m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].SetPosition(Btl_Ef_Pos);
            m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].SetPosition(Btl_Ef_Pos);

            //CPU
            Btl_Ef_Pos = UnityEngine.Vector2.Lerp(m_BattlePos[(int)eButtonPos.ENEMY_INIT], m_BattlePos[(int)eButtonPos.ENEMY_COLLISION], m_BattleAnimTime);
            m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetVisible(true);
            m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetVisible(true);

            m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetPosition(Btl_Ef_Pos);
            m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetPosition(Btl_Ef_Pos);

            // Death mode keeps the enemy number layer hidden.
            if( m_EnemyDeathFlag )
            {
                m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetVisible(false);
            }

            // A fixed 0.25 per frame, not deltaTime: frames draw at 0, 0.25, 0.5, 0.75 and 1.0,
            // and the fifth call moves on.
            m_BattleAnimTime += 0.25f;  //攻撃開始から次のフェーズまでの時間
            // Plays the impact cue, then goes to MOVE_OUTSIDE after a 0.15 s wait.
            if (m_BattleAnimTime > 1.0f)
            {
                MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_010);
                m_BattleAnimTime = 0.0f;
                m_PhaseBattleAnim = ePhaseBattleAnim.MOVE_OUTSIDE;
                // SHAKE replaces this wait with 0.
                m_BattleAnimDelay = 0.15f;

                m_shake_flg = false;
                // A player win with the special tapped plays the power-up and special effect, then
                // SHAKE.
                if ((m_BattleWinChara == BattleConst.eCharaType.PLAYER) && Get_Select_SpecialSkill())
                {//必殺技で勝利した場合の演出
                    //[いちにのさん][必殺技スパーク]を実行
                        script_Battle_Powerup.SetPosition(Battle_Powerup.POS.CENTER);

                        // Power-up strength by grade: Miss -50, Good 20, Perfect 50.
                        switch (SpecialSkill_Mode)
                        {
                            case 0: script_Battle_Powerup.StartAnimation(-50); break;
                            case 1: script_Battle_Powerup.StartAnimation(20); break;
                            case 2: script_Battle_Powerup.StartAnimation(50); break;
                        }

                        script_Battle_Special.StartAnimation();

                        // SHAKE starts the shake itself 0.4 s later.
                        m_PhaseBattleAnim = ePhaseBattleAnim.SHAKE;
                }
                else
                {
                    // Other outcomes shake at once.
                    script_Battle_UiShake.StarShake();
                }
            }
        }
        else
        if( m_PhaseBattleAnim == ePhaseBattleAnim.SHAKE )
        {
            // SHAKE is timed in seconds.
            m_BattleAnimTime += Time.deltaTime;

            // 同時に揺れが始まるように
            if (!m_shake_flg && m_BattleAnimTime > 0.4f)
            {
                // Starts the shake once, 0.4 s into the special effect.
                script_Battle_UiShake.StarShake();
                m_shake_flg = true;
            }

            // After 0.75 s, moves to MOVE_OUTSIDE with no extra wait.
            if ( m_BattleAnimTime > 0.75f )
            {
                m_BattleAnimTime = 0.0f;
                m_PhaseBattleAnim = ePhaseBattleAnim.MOVE_OUTSIDE;
                // No wait is needed because SHAKE already waited.
                m_BattleAnimDelay  = 0.0f;
            }
        }
        else
        if( m_PhaseBattleAnim == ePhaseBattleAnim.MOVE_OUTSIDE )
        {
            // Counts the 0.15 s wait first.
            if (m_BattleAnimDelay > 0)  //間隔調整
            {
                m_BattleAnimDelay -= Time.deltaTime;
            }
            else    // * 技発動エフェクト終了後の演出: 端から消えていくもの
            {
                //　必殺技スパーク演出終了
                m_EffectSprite[(int)eEffectSprite.CENTER_EFFECT].SetVisible(false);
                // Hides the center flash before the icons move out.
                m_EffectSprite[(int)eEffectSprite.CENTER_EFFECT].SetColor(1.0f, 1.0f, 1.0f, 0.0f);

                UnityEngine.Vector2 Btl_Ef_Pos;

                //プレイヤー
                Btl_Ef_Pos = UnityEngine.Vector2.Lerp(m_BattlePos[(int)eButtonPos.PLAYER_COLLISION], m_BattlePos[(int)eButtonPos.PLAYER_FINISH], m_BattleAnimTime);
                // Moves each side from collision to its own edge.
                m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].SetPosition(Btl_Ef_Pos);
                m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].SetPosition(Btl_Ef_Pos);

                //CPU
                Btl_Ef_Pos = UnityEngine.Vector2.Lerp(m_BattlePos[(int)eButtonPos.ENEMY_COLLISION], m_BattlePos[(int)eButtonPos.ENEMY_FINISH], m_BattleAnimTime);
                m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetPosition(Btl_Ef_Pos);
                m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetPosition(Btl_Ef_Pos);

                //負けた側をフェードアウト
                if (m_BattleWinChara == BattleConst.eCharaType.PLAYER)
                {
                    // The loser fades with alpha 1 - progress.
                    m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetColor(1.0f, 1.0f, 1.0f, (1.0f - m_BattleAnimTime));
                    m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetColor(1.0f, 1.0f, 1.0f, (1.0f - m_BattleAnimTime));
                }
                else
                if(m_BattleWinChara == BattleConst.eCharaType.ENEMY)
                {
                    // An enemy win fades the player's icons instead.
                    m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].SetColor(1.0f, 1.0f, 1.0f, (1.0f - m_BattleAnimTime));
                    m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].SetColor(1.0f, 1.0f, 1.0f, (1.0f - m_BattleAnimTime));
                }else
                {
                    // With no winner set, both sides fade.
                    m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].SetColor(1.0f, 1.0f, 1.0f, (1.0f - m_BattleAnimTime));
                    m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].SetColor(1.0f, 1.0f, 1.0f, (1.0f - m_BattleAnimTime));
                    m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetColor(1.0f, 1.0f, 1.0f, (1.0f - m_BattleAnimTime));
                    m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetColor(1.0f, 1.0f, 1.0f, (1.0f - m_BattleAnimTime));
                }

                // Moves 0.1 per frame, so the exit takes about ten frames.
                m_BattleAnimTime += 0.1f;   //キャラクターが消える速さ
                // At the end the fading side is set to zero alpha and the flash stays transparent.
                if (m_BattleAnimTime > 1.0f)
                {
                    //負けた側を消す
                    if (m_BattleWinChara == BattleConst.eCharaType.PLAYER)
                    {
                        // The loser ends fully transparent.
                        m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetColor(1.0f, 1.0f, 1.0f, 0.0f);
                        m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetColor(1.0f, 1.0f, 1.0f, 0.0f);
                    }
                    else
                    if(m_BattleWinChara == BattleConst.eCharaType.ENEMY)
                    {
                        m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].SetColor(1.0f, 1.0f, 1.0f, 0.0f);
                        m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].SetColor(1.0f, 1.0f, 1.0f, 0.0f);
                    }
                    else
                    {
                        m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_EFFECT].SetColor(1.0f, 1.0f, 1.0f, 0.0f);
                        m_EffectSprite[(int)eEffectSprite.PLAYER_ICON_NUM_BASE].SetColor(1.0f, 1.0f, 1.0f, 0.0f);

                        m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_EFFECT].SetColor(1.0f, 1.0f, 1.0f, 0.0f);
                        m_EffectSprite[(int)eEffectSprite.ENEMY_ICON_NUM_BASE].SetColor(1.0f, 1.0f, 1.0f, 0.0f);
                    }

                    // The flash ends transparent.
                    m_EffectSprite[(int)eEffectSprite.CENTER_EFFECT].SetColor(1.0f, 1.0f, 1.0f, 0.0f);

                    m_BattleAnimTime = 0.0f;
                    // FINISH runs on the next frame.
                    m_PhaseBattleAnim = ePhaseBattleAnim.FINISH;
                }
            }
        }
        else
        if( m_PhaseBattleAnim == ePhaseBattleAnim.FINISH )
        {
            // Stops the animation and counts one turn toward the special.
            m_BattleAnimFlag = false;
            m_PhaseBattleAnim = ePhaseBattleAnim.NULL;
            m_BattleAnimTime = 0.0f;
            // Advances or resets the special turn counter once per battle animation.
            AddSpecialSkillTurn();
        }
    }

    /// <summary>
    /// 必殺技ターン数加算（必殺技スロットの使用回数が０ならリセット）
    /// </summary>
    public void AddSpecialSkillTurn()
    {
        // Resets the counter when the special slot has no uses left, so the cycle restarts from 0
        // after a revival.
        if (m_PlayerSkillCount[SpecialSkill_SlotNumber] == 0)
        {
            // A used-up slot restarts the count.
            m_AccseptTurn_Num = 0;
        }
        else
        {
            // Otherwise counts one more turn.
            m_AccseptTurn_Num++;
        }
    }

    /// <summary>
    /// 必殺技ターン数クリア
    /// </summary>
    public void ClearSpecialSkillTurn()
    {
        // Resets the turn count to 0 so the full period passes before the next arming.
        m_AccseptTurn_Num = 0;
    }
}
