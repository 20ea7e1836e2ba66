/*
 * Builds a grid of skill panels for a menu window and refreshes them in place, one slot per grid
 * cell. Each slot shows a name, range, power, discipline, a use count or mistake rate, two prices
 * with coin icons, an attribute icon and several status marks. Initialize creates the component,
 * stores the force-disable and tag-battle flags, runs CSV and display setup and keeps the icon
 * templates. InitSprite then fills every slot from SkillInfo and the shop data in
 * MenuServerDataMan. ChangeSprite later walks the same grid and RecycleItem rewrites each existing
 * slot with the same rules. Flag arrays indexed by slot record what each mark should show, so
 * SetVisible and ResetSlotMarks can reapply them after switching renderers on or off in bulk.
 */
using UnityEngine;

public class ItemWindowSkill : ItemWindowBase
{
    //============================================================
    //  メンバー変数
    //============================================================
    protected GameSpriteMan.SpriteInit      m_SpriteInitDisableFrame = null;    // 使用不可（枠）

    /// <summary>
    /// Template arrays handed whole to IconBase.Initialize for each slot's NEW, sale, new-release
    /// and new-appear icons.
    /// </summary>
    protected GameSpriteMan.SpriteInit[]    m_SpriteInitIconNew = null;         // NEW表記
    protected GameSpriteMan.SpriteInit[]    m_SpriteInitIconSale = null;        // セール表示
    protected GameSpriteMan.SpriteInit[]    m_SpriteInitIconNewRelease = null;  // 新規発売表示
    protected GameSpriteMan.SpriteInit[]    m_SpriteInitIconNewAppear = null;   // 新規出現表示

    /// <summary>
    /// Every array from here down is allocated in InitSprite with length m_ItemMax.num, so each
    /// index used with them is a slot number, not a skill ID or a list position.
    /// </summary>
    protected GameFont[]                    m_ItemParamSkillName = null;        // 特技名
    protected GameFont[]                    m_ItemParamSkillLevel = null;       // 範囲
    protected GameFont[]                    m_ItemParamSkillDamage = null;      // 威力
    protected GameFont[]                    m_ItemParamSkillDiscipline = null;  // 冷静さ
    protected GameFont[]                    m_ItemParamSkillUse = null;         // 使用回数
    protected GameFont[]                    m_ItemParamSkillPriceA = null;      // 価格A
    protected GameFont[]                    m_ItemParamSkillPriceB = null;      // 価格B
    /// <summary>
    /// Coin icons drawn beside price A and price B; each is shown or hidden together with its price
    /// text.
    /// </summary>
    protected GameSprite2D[]                m_ItemParamSkillPriceKindSpriteA = null;
    protected GameSprite2D[]                m_ItemParamSkillPriceKindSpriteB = null;
    /// <summary>
    /// Attribute icon whose texture is picked from eIcon TYPE_01..TYPE_04 by the skill's attack
    /// attribute.
    /// </summary>
    protected GameSprite2D[]                m_ItemParamSkillTypeSprite = null;  // 特技属性
    protected GameSprite2D[]                m_ItemParamSkillDisableSprite = null;   // 使用不可枠
    protected IconBase[]                    m_ItemParamSkillNew = null;         // NEW表記
    protected IconBase[]                    m_ItemParamSkillSale = null;        // セール表示
    protected IconBase[]                    m_ItemParamSkillNewRelease = null;  // 新規発売表示
    protected IconBase[]                    m_ItemParamSkillNewAppear = null;   // 新規出現表示
    protected GameSprite2D[]                m_ItemParamSkillRegulationSprite = null;  // 大会設定マーク
    protected GameSprite2D[]                m_ItemParamSkillCompSprite = null;  // コンプAマーク

    /// <summary>
    /// Set by SetForceDisable; when true, any skill that is not owned is marked unusable even if it
    /// has a price.
    /// </summary>
    protected bool      m_ForceDisableFlag = false;         // 強制無効フラグ
    /// <summary>
    /// Set by SetForceDisable; turns on the stage power check and the swap to the tag plate
    /// textures on slots and cursors.
    /// </summary>
    protected bool       m_TagFlag = false;                 // タッグバトルフラグ
    /// <summary>
    /// Reset to false in Awake; a compare mark shows only while this is true and the slot's mark
    /// number is above zero.
    /// </summary>
    protected bool       m_EnableCompMarkFlag = false;      // コンプAマーク有効フラグ

    /// <summary>
    /// Kept per slot because SetVisible switches all child renderers at once and then needs these
    /// to hide the icons whose flag is off.
    /// </summary>
    protected bool[]    m_ItemParamSkillNewFlag = null;     // NEWフラグ
    protected bool[]    m_ItemParamSkillSaleFlag = null;    // セールフラグ
    protected bool[]    m_ItemParamSkillNewReleaseFlag = null;  // 新規発売フラグ
    protected bool[]    m_ItemParamSkillNewAppearFlag = null;   // 新規出現フラグ
    protected bool[]    m_ItemParamSkillRegulationFlag = null;  // 大会設定マークフラグ
    /// <summary>
    /// Mark number from RegulationBattleInfo; a value above zero selects the texture
    /// complete_icon_&lt;n&gt;.png and allows the mark to show.
    /// </summary>
    protected int[]     m_ItemParamSkillCompNo = null;      // 大会設定コンプAマーク地番

    /// <summary>
    /// True when the slot's skill power exceeds the current tag stage limit; the cursor methods
    /// read it to pick the ON plate variant.
    /// </summary>
    protected bool[]    m_ItemParamSkillDisableTagFlag = null;  // 使用可フラグ(ﾀｯｸﾞﾊﾞﾄﾙ)

    //------------------------------------------------------------
    //  生成パラメータ
    //------------------------------------------------------------
    public class CreateParam
    {
        /// <summary>
        /// Base template: its name becomes the GameObject name, its rect places the window in
        /// Initialize, and InitSprite copies it for every slot.
        /// </summary>
        public GameSpriteMan.SpriteInit m_SpriteInitBase = null;
        public GameSpriteMan.SpriteInit m_SpriteInitDisableFrame = null;
        public GameSpriteMan.SpriteInit[]   m_SpriteInitIconNew = null;
        public GameSpriteMan.SpriteInit[]   m_SpriteInitIconSale = null;
        public GameSpriteMan.SpriteInit[]       m_SpriteInitIconNewRelease = null;  // 新規発売表示
        public GameSpriteMan.SpriteInit[]       m_SpriteInitIconNewAppear = null;   // 新規出現表示
        public Transform    m_Parent = null;
        public CsvToArray   m_CsvToArray = null;
        public InitParam    m_InitParam = null;
        /// <summary>
        /// Skill IDs and their count, handed on to InitItem before the slots are filled.
        /// </summary>
        public int[]        m_IDList = null;
        public int          m_IDNum = 0;
        public bool         m_ForceDisableFlag = false;     // スキル強制無効フラグ
        public bool         m_TagFlag = false;              // タッグ戦フラグ
        //------------------------------------------------------------
        //  コンストラクタ
        //------------------------------------------------------------
        public CreateParam(
            GameSpriteMan.SpriteInit spriteInitBase,
            GameSpriteMan.SpriteInit spriteInitDisableFrame,
            GameSpriteMan.SpriteInit[] spriteInitIconNew,
            GameSpriteMan.SpriteInit[] spriteInitIconSale,
            GameSpriteMan.SpriteInit[] spriteInitIconNewRelease,
            GameSpriteMan.SpriteInit[] spriteInitIconNewAppear,
            Transform parent,
            CsvToArray csvToArray,
            InitParam   initParam,
            int[] idList, int idNum,
            bool forceDisable = false,
            bool tag = false
            )
        {
            // forceDisable and tag default to false, so a caller outside forced or tag modes can
            // pass only the first eleven arguments.
            m_SpriteInitBase = spriteInitBase;
            m_SpriteInitDisableFrame = spriteInitDisableFrame;
            m_SpriteInitIconNew = spriteInitIconNew;
            m_SpriteInitIconSale = spriteInitIconSale;
            m_SpriteInitIconNewRelease = spriteInitIconNewRelease;
            m_SpriteInitIconNewAppear = spriteInitIconNewAppear;
            m_Parent = parent;
            m_CsvToArray = csvToArray;
            m_InitParam = initParam;
            m_IDList = idList;
            m_IDNum = idNum;
            m_ForceDisableFlag = forceDisable;
            m_TagFlag = tag;
        }
    }

    //------------------------------------------------------------
    //  デフォルト表示スプライト
    //------------------------------------------------------------
    private enum eIcon
    {
        /// <summary>
        /// These values index m_SpriteParam through GetSpriteInitIcon; TYPE_01..TYPE_04 are 0..3,
        /// and a skill's attack attribute is added to TYPE_01 to pick one.
        /// </summary>
        TYPE_01 = 0,    // 属性1
        TYPE_02,        // 属性2
        TYPE_03,        // 属性3
        TYPE_04,        // 属性4
        TYPE_MAX,

        /// <summary>
        /// COIN_A shares the value 4 with TYPE_MAX, so the two coin icons take slots 4 and 5
        /// straight after the four attributes.
        /// </summary>
        COIN_A = TYPE_MAX,   // コイン1
        COIN_B,         // コイン2
        /// <summary>
        /// COIN_MAX is a count rather than an index, which is why the next member restarts at an
        /// explicit 6.
        /// </summary>
        COIN_MAX = 2,

        /// <summary>
        /// Values continue from 6: regulation mark 6, compare mark 7, plates 8 and 9, ON plates 10
        /// and 11, MAX 12.
        /// </summary>
        MARK_REGULATION_USE = 6,        // 大会設定マーク
        MARK_COMP_ICON,                 // コンプAマーク

        /// <summary>
        /// The plain and tag-disabled plates go onto slot sprites, while the _ON pair below goes
        /// onto the touch and select cursors.
        /// </summary>
        PLATE_DEFAULT,                  // プレート
        PLATE_TAG_DISABLE_USE,          // タグ不可能マーク

        PLATE_DEFAULT_ON,               // プレート
        PLATE_TAG_DISABLE_USE_ON,       // タグ不可能マーク

        MAX
    };

    //------------------------------------------------------------
    //  指定機能要素
    //------------------------------------------------------------
    private enum eKind
    {
        /// <summary>
        /// Indexes the per-slot offset table in InitSprite, whose length is MAX (16); the table's
        /// entries have to stay in this same order.
        /// </summary>
        NAME = 0,       // 名前
        LEVEL,          // 範囲
        DAMAGE,         // 威力
        DISCIPLINE,     // 冷静さ
        USE,            // 使用回数
        PRICE_A,        // 価格A
        PRICE_B,        // 価格B
        ICON_PRICE_KIND_A,
        ICON_PRICE_KIND_B,
        TYPE,           // 属性
        NEW,            // NEW
        SALE,           // セール
        NEW_RELEASE,    // 新規発売
        NEW_APPEAR,     // 新規出現
        REGULATION,     // 大会設定マーク
        COMP,           // コンプAマーク
        MAX
    };

    //------------------------------------------------------------
    //  Awake
    //------------------------------------------------------------
    void Awake()
    {
        // Awake runs inside AddComponent in Initialize, so these defaults are in place before
        // SetForceDisable overwrites the force and tag flags.
        Clear();

        // Every font, sprite and icon created for the slots is put on this layer.
        m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
        m_ForceDisableFlag = false;
        m_TagFlag = false;
        m_EnableCompMarkFlag = false;
    }

    //------------------------------------------------------------
    //  Update
    //------------------------------------------------------------
    void Update()
    {
        // While the game is paused, neither input handling nor slot recycling runs, so the list
        // stays as it is.
        if (MonoSingleton<GlobalScriptMan>.instance.IsPause() == true)
        {
            return;
        }

        UpdateInput();
        UpdateRecycle();
    }

    //------------------------------------------------------------
    //  初期化
    //  in  createParam
    //  ret ItemWindowSkill
    //------------------------------------------------------------
    public static ItemWindowSkill Initialize(CreateParam createParam)
    {
        // Builds a populated window in a fixed order. First the component (Awake resets flags),
        // then the force and tag flags, CSV and display setup, icon templates and the ID list.
        // InitSprite comes last because it reads all of these while filling slots.
        GameObject gameObj = null;
        ItemWindowSkill itemwindow = null;

        // クラス初期化
        gameObj = new GameObject(createParam.m_SpriteInitBase.m_Name);
        // Without a parent the new object stays at the scene root.
        if (createParam.m_Parent != null)
        {
            gameObj.transform.parent = createParam.m_Parent;
        }
        // AddComponent runs Awake at once, so Clear and the default flags apply before the
        // settings that follow.
        itemwindow = gameObj.AddComponent<ItemWindowSkill>();

        // 強制無効設定
        itemwindow.SetForceDisable(createParam.m_ForceDisableFlag, createParam.m_TagFlag);

        // CSV初期化
        itemwindow.InitCsv(createParam.m_CsvToArray);

        // ダイアログ表示初期化
        itemwindow.InitDispParam(createParam.m_InitParam);

        // スプライト作成
        itemwindow.InitSpriteFix(
            createParam.m_SpriteInitDisableFrame,
            createParam.m_SpriteInitIconNew,
            createParam.m_SpriteInitIconSale,
            createParam.m_SpriteInitIconNewRelease,
            createParam.m_SpriteInitIconNewAppear
            );

        // InitItem gets the ID list before InitSprite, which reads m_ElementList, m_ElementNum and
        // m_ItemNum while filling each slot.
        itemwindow.InitItem(createParam.m_IDList, createParam.m_IDNum);
        itemwindow.InitSprite(createParam.m_SpriteInitBase);

        // The template rect is centre-based; subtracting half the width and height gives its
        // corner, e.g. x 400 with width 600 becomes 100.
        itemwindow.SetPosition(
            createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f,
            createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f,
            createParam.m_SpriteInitBase.m_Depth
        );

        return itemwindow;
    }

    //------------------------------------------------------------
    //  スプライト生成
    //  in  spriteInitBase  スプライトの初期化情報
    //------------------------------------------------
    public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
    {
        // Slot counter; it counts up in grid order from 0 and indexes every per-slot array until
        // it reaches m_ItemMax.num.
        int iIndex = 0;

        // スプライト初期化
        m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);
        // Slot sprites hang under this child; unusable plates are created here first and then
        // moved onto their own slot.
        m_SpriteParent = new GameObject("SpriteParent");
        m_SpriteParent.transform.parent = transform;
        // Arrays are sized by the grid, not by the number of skills; RecycleItem later refills
        // these same slots with other IDs.
        m_SpriteItemNum = m_ItemMax.num;
        m_SpriteItem = new GameSprite2D[m_SpriteItemNum];
        // Sized from the current element count; ChangeSprite reallocates both in the same way
        // before it calls InitElementIndex.
        m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
        m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];

        m_DisableItem = new bool[m_SpriteItemNum];

        m_ItemParamSkillName = new GameFont[m_SpriteItemNum];
        m_ItemParamSkillLevel = new GameFont[m_SpriteItemNum];
        m_ItemParamSkillDamage = new GameFont[m_SpriteItemNum];
        m_ItemParamSkillDiscipline = new GameFont[m_SpriteItemNum];
        m_ItemParamSkillUse = new GameFont[m_SpriteItemNum];
        m_ItemParamSkillPriceA = new GameFont[m_SpriteItemNum];
        m_ItemParamSkillPriceB = new GameFont[m_SpriteItemNum];
        m_ItemParamSkillPriceKindSpriteA = new GameSprite2D[m_SpriteItemNum];
        m_ItemParamSkillPriceKindSpriteB = new GameSprite2D[m_SpriteItemNum];
        m_ItemParamSkillTypeSprite = new GameSprite2D[m_SpriteItemNum];
        m_ItemParamSkillDisableSprite = new GameSprite2D[m_SpriteItemNum];
        m_ItemParamSkillNew = new IconBase[m_SpriteItemNum];
        m_ItemParamSkillSale = new IconBase[m_SpriteItemNum];
        m_ItemParamSkillNewRelease = new IconBase[m_SpriteItemNum];
        m_ItemParamSkillNewAppear = new IconBase[m_SpriteItemNum];
        m_ItemParamSkillRegulationSprite = new GameSprite2D[m_SpriteItemNum];
        m_ItemParamSkillCompSprite = new GameSprite2D[m_SpriteItemNum];

        m_ItemParamSkillNewFlag = new bool[m_SpriteItemNum];
        m_ItemParamSkillSaleFlag = new bool[m_SpriteItemNum];
        m_ItemParamSkillNewReleaseFlag = new bool[m_SpriteItemNum];
        m_ItemParamSkillNewAppearFlag = new bool[m_SpriteItemNum];
        m_ItemParamSkillRegulationFlag = new bool[m_SpriteItemNum];
        m_ItemParamSkillCompNo = new int[m_SpriteItemNum];

        m_ItemParamSkillDisableTagFlag = new bool[m_SpriteItemNum];

        // アイテム分スプライト作成
        for (int iItemV = 0; iItemV < m_ItemMax.y; iItemV++)
        {
            for (int iItemH = 0; iItemH < m_ItemMax.x; iItemH++)
            {
                int detailElement;
                int element;
                SkillInfoData skillData;
                MenuServerDataMan.ShopItemParam shopParam;
                bool haveFlag;
                bool twoPlatoonsFlag;
                bool tagDisableFlag = false;
                int damage;

                // スキル情報取得
                detailElement = ((int)m_ScrollDir == (int)ItemWindowBase.eScrollDir.HORIZONTAL) ? (iItemH * m_ItemLineMax + iItemV) : (iItemV * m_ItemLineMax + iItemH);
                // Maps a grid cell to a list position: horizontal scrolling counts columns first
                // (iItemH * m_ItemLineMax + iItemV), otherwise rows first. With m_ItemLineMax 3,
                // cell H2 V1 gives 7 horizontally and 5 vertically. Positions past the list become
                // ID 0.
                element = (detailElement < m_ElementNum.num) ? m_ElementList[detailElement] : 0;
                // IDs below 1 mean an empty slot: skillData and shopParam stay null, and the
                // fallbacks below (name DisableData, range 1, power 1, count 1) fill the panel.
                skillData = (element >= 1) ? MonoSingleton<SkillInfo>.instance.GetData(element): null;
                shopParam = (element >= 1) ? MenuServerDataMan.GetComponent().GetShopItemSkillData(element) : null;
                haveFlag = skillData != null ? skillData.HaveFlag : false;
                twoPlatoonsFlag = skillData != null ? skillData.TwoPlatoonsFlag : false;
                damage = skillData != null ? skillData.Damage : 1;

                // 使用不可フラグ
                m_DisableItem[iIndex] = ((!haveFlag && shopParam != null && shopParam.m_Money <= 0 && shopParam.m_Gold <= 0) ? true : false);
                // スキル強制無効フラグ
                if (m_ForceDisableFlag == true)
                {
                    // By the base rule above, a slot is unusable when the skill is not owned and
                    // has a shop entry with neither price above zero. Forced mode widens this to
                    // any unowned skill: one priced 500 in m_Money is normally usable but is
                    // disabled here.
                    m_DisableItem[iIndex] = !haveFlag ? true : m_DisableItem[iIndex];
                }

                // タッグフラグ
                if (m_TagFlag == true)
                {
                    // Stage numbers start at 1, so stage 2 reads entry 1 of the power table. A
                    // skill is tag-disabled only when its power exceeds that entry, e.g. power 40
                    // against an entry of 30.
                    int tag_Index = MonoSingleton<UserData>.instance.TagStageNumber - 1;
                    int tag_EnableSkillPower = BattleConst.m_TagBossBattle_StageEnableSkillPower[tag_Index];
                    tagDisableFlag = (damage <= tag_EnableSkillPower) ? false : true;
                }
                // Written for every slot, and false outside tag mode, so the cursor methods can
                // index it without checking the mode again.
                m_ItemParamSkillDisableTagFlag[iIndex] = tagDisableFlag;

                // アイテムパネル
                GameSprite2D itemSprite = CreateSprite(iIndex, element, iItemH, iItemV);
                // Here only tag-disabled slots get their plate texture replaced; RecycleItem
                // instead sets it either way, because a reused slot may still carry the previous
                // skill's plate.
                if (tagDisableFlag == true)
                {
                    int tagDisableFrameKind = (int)eIcon.PLATE_TAG_DISABLE_USE;
                    GameSpriteMan.SpriteInit tagDisableFrameSpriteInit = GetSpriteInitIcon(tagDisableFrameKind);
                    itemSprite.ChangeSpriteTexture(tagDisableFrameSpriteInit);
                }
                // Records the list position each slot shows; ResetSlotMarks and GetCursorText map
                // it back to a skill ID through m_ElementList.
                m_ItemIndexList[iIndex] = detailElement;

                // 非表示
                bool visible = (iIndex + 1 > m_ItemNum) ? false : true;
                // Slots past m_ItemNum are built but hidden; with m_ItemNum 5, slots 0..4 show and
                // slot 5 onward do not.
                itemSprite.transform.GetComponent<Renderer>().enabled = visible;

                // 初期デフォルト座標設定
                Vector3[] vecPos = new Vector3[(int)eKind.MAX]{
                    new Vector3(m_ItemSize.x * -0.33f, m_ItemSize.y * -0.35f, -1.0f), // 名前
                    new Vector3(m_ItemSize.x * -0.33f, m_ItemSize.y * 0.00f, -1.0f), // 範囲
                    new Vector3(m_ItemSize.x * -0.21f, m_ItemSize.y * 0.00f, -1.0f), // 威力
                    new Vector3(m_ItemSize.x * 0.00f, m_ItemSize.y * 0.00f, -1.0f), // 冷静さ
                    new Vector3(m_ItemSize.x * 0.22f, m_ItemSize.y * 0.00f, -1.0f), // 使用回数
                    new Vector3(m_ItemSize.x * 0.13f, m_ItemSize.y * 0.00f, -1.0f), // 価格
                    new Vector3(m_ItemSize.x * 0.38f, m_ItemSize.y * 0.00f, -1.0f), // 価格B
                    new Vector3(m_ItemSize.x * 0.09f, m_ItemSize.y * 0.15f, -1.0f), // コインアイコン
                    new Vector3(m_ItemSize.x * 0.34f, m_ItemSize.y * 0.15f, -1.0f), // コインアイコン
                    new Vector3(m_ItemSize.x * -0.40f, m_ItemSize.y * -0.02f, -1.0f), // 属性
                    new Vector3(m_ItemSize.x * -0.40f, m_ItemSize.y * -0.4f, -1.2f), // NEW
                    new Vector3(m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.7f), // セール
                    new Vector3(m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.7f), // 新規発売
                    new Vector3(m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.7f), // 新規出現
                    new Vector3(m_ItemSize.x * 0.00f, -8f, -2.7f), // 大会設定マーク
                    new Vector3(m_ItemSize.x * -0.43f, m_ItemSize.y * 0.28f, -2.7f), // コンプAマーク
                };

                // 特技名称
                Transform parent = m_SpriteItem[iIndex].transform;
                // The offsets below are fractions of m_ItemSize relative to the slot, e.g. with a
                // width of 400 the name sits at x -132. The regulation mark instead uses a fixed y
                // of -8.
                float fontSize = 0.52f;
                int posKind = (int)eKind.NAME;
                // The name falls back to the literal DisableData when no skill data is found for
                // the ID.
                string text = (skillData != null) ? skillData.SkillShortName : "DisableData"; // ＣＳＶから取得
                m_ItemParamSkillName[iIndex] = CreateFont(text, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, fontSize, (int)m_SpriteLayer, visible);

                // 範囲
                posKind = (int)eKind.LEVEL;
                int skillRange = (skillData != null) ? skillData.SkillRange : 1;
                text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL_WHITE, skillRange);
                m_ItemParamSkillLevel[iIndex] = CreateFont(text, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, fontSize, (int)m_SpriteLayer, visible);

                // 威力
                posKind = (int)eKind.DAMAGE;
                int skillDamage = (skillData != null) ? skillData.Damage : 1;
                text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE_WHITE, skillDamage);
                m_ItemParamSkillDamage[iIndex] = CreateFont(text, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, fontSize, (int)m_SpriteLayer, visible);

                // 冷静さ
                posKind = (int)eKind.DISCIPLINE;
                // Discipline shows only for owned skills whose value is zero or more. Otherwise
                // the font is still created with empty text, so RecycleItem has an object to
                // rewrite later.
                if ((skillData != null) && (skillData.Discipline >= 0) && haveFlag)
                    text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_WHITE, skillData.Discipline);
                else
                    text = string.Empty;
                m_ItemParamSkillDiscipline[iIndex] = CreateFont(text, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, fontSize, (int)m_SpriteLayer, visible);

                // 使用回数
                posKind = (int)eKind.USE;
                int defaultCount = (skillData != null) ? skillData.DefaultCount : 1;
                int baseAddCount = (skillData != null) ? skillData.BaseAddCount : 0;
                // The count text is built left to right: a default of 3 plus a base of 1 gives 4,
                // then "＋2" is appended to give 4＋2. When AddCount is below 1, no suffix is added.
                string addText = (skillData != null && skillData.AddCount >= 1) ? "＋" + skillData.AddCount : string.Empty;
                text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_WHITE_STRING, defaultCount + baseAddCount + addText);

                // Two-platoon skills replace the use count with a mistake percentage from
                // SkillInfo, asked with -1 for both extra arguments.
                if (twoPlatoonsFlag == true)
                {
                    int mistakePercent = MonoSingleton<SkillInfo>.instance.GetMistakePercent(element, -1, -1);
                    text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_MISTAKE_WHITE, mistakePercent);
                }

                m_ItemParamSkillUse[iIndex] = CreateFont(text, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, fontSize, (int)m_SpriteLayer, visible);

                // 販売価格A
                posKind = (int)eKind.PRICE_A;
                // A missing shop entry gives -1, and any price of zero or below prints as ----.
                int price_A = (shopParam != null) ? shopParam.m_Money : -1;
                string price_A_text = (price_A > 0) ? price_A.ToString() : "----";
                m_ItemParamSkillPriceA[iIndex] = CreateFont(price_A_text, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, fontSize, (int)m_SpriteLayer, visible);

                // 販売価格B
                posKind = (int)eKind.PRICE_B;
                int price_B = (shopParam != null) ? shopParam.m_Gold : -1;
                string price_B_text = (price_B > 0) ? price_B.ToString() : "----";
                m_ItemParamSkillPriceB[iIndex] = CreateFont(price_B_text, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, fontSize, (int)m_SpriteLayer, visible);

                // 販売価格アイコンA
                posKind = (int)eKind.ICON_PRICE_KIND_A;
                int posKind2 = (int)eIcon.COIN_A;
                GameSpriteMan.SpriteInit iconSpriteInit_PriceKind_A = GetSpriteInitIcon(posKind2);
                // Coin icons take their texture from an eIcon slot and their position from an
                // eKind slot; the two enums index different tables.
                m_ItemParamSkillPriceKindSpriteA[iIndex] = CreateSprite(iconSpriteInit_PriceKind_A, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, 1.0f, (int)m_SpriteLayer, visible);

                // 販売価格アイコンB
                posKind = (int)eKind.ICON_PRICE_KIND_B;
                posKind2 = (int)eIcon.COIN_B;
                GameSpriteMan.SpriteInit iconSpriteInit_PriceKind_B = GetSpriteInitIcon(posKind2);
                m_ItemParamSkillPriceKindSpriteB[iIndex] = CreateSprite(iconSpriteInit_PriceKind_B, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, 1.0f, (int)m_SpriteLayer, visible);

                // 属性アイコン
                posKind = (int)eKind.TYPE;
                // The attack attribute's integer value is added to TYPE_01, so the STRIKE fallback
                // used for empty slots picks whichever of slots 0..3 that value gives.
                int attackAttribute = (int)((skillData != null) ? skillData.AttackAttribute : BattleConst.eAttackAttribute.STRIKE);
                posKind2 = (int)eIcon.TYPE_01 + attackAttribute;
                GameSpriteMan.SpriteInit iconSpriteInit_Type = GetSpriteInitIcon(posKind2);
                m_ItemParamSkillTypeSprite[iIndex] = CreateSprite(iconSpriteInit_Type, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, 1.0f, (int)m_SpriteLayer, visible);

                // 使用不可枠スプライト
                GameSpriteMan.SpriteInit iconSpriteInit_ItemEquip = GetSpriteInitDisablePlate(iItemH, iItemV);
                // The plate is created under m_SpriteParent and then reparented to the slot, so it
                // moves and hides with it; it shows only for unusable slots.
                m_ItemParamSkillDisableSprite[iIndex] = MonoSingleton<GameSpriteMan>.instance.Create(iconSpriteInit_ItemEquip, GameSpriteMan.eOriginMode.CENTER, m_SpriteParent.transform);
                m_ItemParamSkillDisableSprite[iIndex].SetLayer(m_SpriteLayer);
                m_ItemParamSkillDisableSprite[iIndex].transform.parent = parent;
                m_ItemParamSkillDisableSprite[iIndex].SetVisible((m_DisableItem[iIndex] == true) ? true : false);


                // 大会設定アイコン
                posKind = (int)eKind.REGULATION;
                posKind2 = (int)eIcon.MARK_REGULATION_USE;
                // The regulation mark shows when RegulationBattleInfo counts this skill ID among
                // its condition skills; the flag is kept for ResetSlotMarks.
                bool use_flag = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionSkill(element);

                m_ItemParamSkillRegulationFlag[iIndex] = use_flag;
                GameSpriteMan.SpriteInit iconSpriteInit_Regulation = GetSpriteInitIcon(posKind2);
                m_ItemParamSkillRegulationSprite[iIndex] = CreateSprite(iconSpriteInit_Regulation, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, 1.0f, (int)m_SpriteLayer, visible);
                m_ItemParamSkillRegulationSprite[iIndex].transform.parent = parent;
                m_ItemParamSkillRegulationSprite[iIndex].SetVisible((m_ItemParamSkillRegulationFlag[iIndex] == true) ? true : false);
                
                // コンプAアイコン
                posKind = (int)eKind.COMP;
                posKind2 = (int)eIcon.MARK_COMP_ICON;
                // RegulationBattleInfo returns a mark number for this ID as a TECHNIC item; it is
                // stored per slot so ResetSlotMarks can decide visibility later.
                int compNo = MonoSingleton<RegulationBattleInfo>.instance.GetCompMarkNo(MenuServerDataMan.eItemKind.TECHNIC, element);

                m_ItemParamSkillCompNo[iIndex] = compNo;
                GameSpriteMan.SpriteInit iconSpriteInit_CompAIcon = GetSpriteInitIcon(posKind2);
                m_ItemParamSkillCompSprite[iIndex] = CreateSprite(iconSpriteInit_CompAIcon, parent, vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z, 1.0f, (int)m_SpriteLayer, visible);
                m_ItemParamSkillCompSprite[iIndex].transform.parent = parent;
                bool visibleFlag = (m_EnableCompMarkFlag == true && compNo > 0) ? true : false;
                m_ItemParamSkillCompSprite[iIndex].SetVisible(visibleFlag);
                // The texture is swapped whenever compNo is above zero, even while the sprite is
                // hidden, so the right number is already in place if the mark is shown later.
                if (compNo > 0)
                {
                    string baseTexPath = "Ui/Textures/Icon/new_mark";
                    string texUvName = "complete_icon_" + compNo + ".png";

                    m_ItemParamSkillCompSprite[iIndex].ChangeSpriteTexture(baseTexPath, texUvName, false);
                }

                // NEWフラグ
                posKind = (int)eKind.NEW;
                // NEW depends only on the skill's own flag and on the slot being visible, not on
                // ownership or shop state.
                bool new_flag = (skillData != null) ? skillData.NewFlag : false;
                m_ItemParamSkillNewFlag[iIndex] = new_flag;
                // Each icon is built from the base template and its icon template array, moved to
                // its offset through GetDistance2D, given the window layer and started animating.
                m_ItemParamSkillNew[iIndex] = IconBase.Initialize(m_SpriteInitBase, parent, m_SpriteInitIconNew, 0);
                bool newVisible = (visible == false) ? false : ((new_flag == true) ? true : false);
                m_ItemParamSkillNew[iIndex].SetVisible(newVisible);
                Vector3 newPos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z);
                m_ItemParamSkillNew[iIndex].transform.localPosition = newPos;
                m_ItemParamSkillNew[iIndex].SetLayer((int)m_SpriteLayer);                 // コンポーネント生成時にキャッシュしたｽﾌﾟﾗｲﾄ情報を書き換える
                m_ItemParamSkillNew[iIndex].StartAnime(0.125f);
                // These names matter: SetVisible finds each icon by searching the child's name for
                // NewRelease, NewAppear, New or Sale.
                m_ItemParamSkillNew[iIndex].name = "IconNew_" + iItemV + "_" + iItemH;

                // セールフラグ
                posKind = (int)eKind.SALE;
                // Shop m_Sale code 1 marks a sale, 2 a new release and 3 a new appearance. All
                // three apply only to unowned skills that have a shop entry, so at most one of
                // them can be set for a slot.
                bool sale_flag = (!haveFlag && shopParam != null ? shopParam.m_Sale == 1 ? true : false : false);
                m_ItemParamSkillSaleFlag[iIndex] = sale_flag;
                m_ItemParamSkillSale[iIndex] = IconBase.Initialize(m_SpriteInitBase, parent, m_SpriteInitIconSale, 0);
                bool saleVisible = (visible == false) ? false : ((sale_flag == true) ? true : false);
                m_ItemParamSkillSale[iIndex].SetVisible(saleVisible);
                Vector3 salePos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z);
                m_ItemParamSkillSale[iIndex].transform.localPosition = salePos;
                m_ItemParamSkillSale[iIndex].SetLayer((int)m_SpriteLayer);                 // コンポーネント生成時にキャッシュしたｽﾌﾟﾗｲﾄ情報を書き換える
                m_ItemParamSkillSale[iIndex].StartAnime(0.125f);
                m_ItemParamSkillSale[iIndex].name = "IconSale_" + iItemV + "_" + iItemH;

                // 新規発売フラグ
                posKind = (int)eKind.NEW_RELEASE;
                bool newRelease_flag = (!haveFlag && shopParam != null ? shopParam.m_Sale == 2 ? true : false : false);
                m_ItemParamSkillNewReleaseFlag[iIndex] = newRelease_flag;
                m_ItemParamSkillNewRelease[iIndex] = IconBase.Initialize(m_SpriteInitBase, parent, m_SpriteInitIconNewRelease, 0);
                bool newReleaseVisible = (visible == false) ? false : ((newRelease_flag == true) ? true : false);
                m_ItemParamSkillNewRelease[iIndex].SetVisible(newReleaseVisible);
                Vector3 newReleasePos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z);
                m_ItemParamSkillNewRelease[iIndex].transform.localPosition = newReleasePos;
                m_ItemParamSkillNewRelease[iIndex].SetLayer((int)m_SpriteLayer);
                m_ItemParamSkillNewRelease[iIndex].StartAnime(0.125f);
                m_ItemParamSkillNewRelease[iIndex].name = "IconNewRelease_" + iItemV + "_" + iItemH;


                // 新規出現フラグ
                posKind = (int)eKind.NEW_APPEAR;
                bool newAppear_flag = (!haveFlag && shopParam != null ? shopParam.m_Sale == 3 ? true : false : false);
                m_ItemParamSkillNewAppearFlag[iIndex] = newAppear_flag;
                m_ItemParamSkillNewAppear[iIndex] = IconBase.Initialize(m_SpriteInitBase, parent, m_SpriteInitIconNewAppear, 0);
                bool newAppearVisible = (visible == false) ? false : ((newAppear_flag == true) ? true : false);
                m_ItemParamSkillNewAppear[iIndex].SetVisible(newAppearVisible);
                Vector3 newAppearPos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(vecPos[posKind].x, vecPos[posKind].y, vecPos[posKind].z);
                m_ItemParamSkillNewAppear[iIndex].transform.localPosition = newAppearPos;
                m_ItemParamSkillNewAppear[iIndex].SetLayer((int)m_SpriteLayer);
                m_ItemParamSkillNewAppear[iIndex].StartAnime(0.1f);
                m_ItemParamSkillNewAppear[iIndex].name = "IconNewAppear_" + iItemV + "_" + iItemH;

                // 特技セットしている時であれば価格は表示しない
                bool visiblePriceA = (haveFlag == true) ? false : true;
                bool visiblePrice = (shopParam != null && shopParam.m_Money > 0) ? visiblePriceA : false;
                m_ItemParamSkillPriceA[iIndex].SetVisible(visiblePrice);
                m_ItemParamSkillPriceKindSpriteA[iIndex].SetVisible(visiblePrice);

                bool visiblePriceB = (shopParam != null && shopParam.m_Gold > 0) ? visiblePriceA : false;
                m_ItemParamSkillPriceB[iIndex].SetVisible(visiblePriceB);
                m_ItemParamSkillPriceKindSpriteB[iIndex].SetVisible(visiblePriceB);

                // 使用不可の場合は使用回数(今は冷静さ)は表示しない
                bool visibleUse = (haveFlag == true) ? true : false;
                m_ItemParamSkillUse[iIndex].SetVisible(visibleUse);

                iIndex++;
                // After m_ItemMax.num slots, both loop counters are pushed to their limits and the
                // inner loop breaks, so the outer loop ends as well.
                if (iIndex >= m_ItemMax.num)
                {
                    iItemH = m_ItemMax.x;
                    iItemV = m_ItemMax.y;
                    break;
                }
            }
        }

        // 要素番号集作成
        InitElementIndex();
    }

    //------------------------------------------------------------
    //  スプライト初期化(固定)
    //  in  spriteInitDisableFrame    使用不可枠の初期化情報
    //  in  spriteInitIconNew         NEWアイコンの初期化情報
    //  in  spriteInitIconSale        セールアイコンの初期化情報
    //  in  spriteInitIconNewRelease  新規発売アイコンの初期化情報
    //  in  spriteInitIconNewAppear   新規出現アイコンの初期化情報
    //------------------------------------------------
    public void InitSpriteFix(GameSpriteMan.SpriteInit spriteInitDisableFrame,
            GameSpriteMan.SpriteInit[] spriteInitIconNew,
            GameSpriteMan.SpriteInit[] spriteInitIconSale,
            GameSpriteMan.SpriteInit[] spriteInitIconNewRelease,
            GameSpriteMan.SpriteInit[] spriteInitIconNewAppear)
    {
        // Stores the templates only; it has to run before InitSprite, which reads them for every
        // slot.
        m_SpriteInitDisableFrame = spriteInitDisableFrame;

        m_SpriteInitIconNew = spriteInitIconNew;
        m_SpriteInitIconSale = spriteInitIconSale;
        m_SpriteInitIconNewRelease = spriteInitIconNewRelease;
        m_SpriteInitIconNewAppear = spriteInitIconNewAppear;
    }

    //------------------------------------------------------------
    //  アイテム用のスプライトの初期化情報作成
    //  in  iItemH 横番号
    //  in  iItemV 縦番号
    //  ret GameSpriteMan.SpriteInit    スプライトの初期化情報
    //------------------------------------------------
    protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV)
    {
        GameSpriteMan.SpriteInit retSpriteInit;
        // Takes the cell position from GetSpritePos and reuses the rest of the base template,
        // naming each slot SpriteItem_<V>_<H>.
        Vector3 vecPos = GetSpritePos(iItemH, iItemV);

        retSpriteInit = new GameSpriteMan.SpriteInit();
        retSpriteInit.m_Rect = m_SpriteInitBase.m_Rect;
        retSpriteInit.m_Rect.x = vecPos.x;
        retSpriteInit.m_Rect.y = vecPos.y;
        retSpriteInit.m_Depth = 0.0f;
        retSpriteInit.m_Tex = m_SpriteInitBase.m_Tex;
        retSpriteInit.m_TexUv = m_SpriteInitBase.m_TexUv;
        retSpriteInit.m_Rot = m_SpriteInitBase.m_Rot;
        retSpriteInit.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;

        return retSpriteInit;
    }

    //------------------------------------------------------------
    //  使用不可枠用のスプライトの初期化情報作成
    //  in  iItemH     横番号
    //  in  iItemV     縦番号
    //  ret GameSpriteMan.SpriteInit    スプライトの初期化情報
    //------------------------------------------------
    protected virtual GameSpriteMan.SpriteInit GetSpriteInitDisablePlate(int iItemH, int iItemV)
    {
        GameSpriteMan.SpriteInit retSpriteInit;
        // Same cell position as the slot, built from the unusable-frame template at depth -1.5,
        // with one fixed name shared by all plates.
        Vector3 vecPos = GetSpritePos(iItemH, iItemV);

        retSpriteInit = new GameSpriteMan.SpriteInit();
        retSpriteInit.m_Rect = m_SpriteInitDisableFrame.m_Rect;
        retSpriteInit.m_Rect.x = vecPos.x;
        retSpriteInit.m_Rect.y = vecPos.y;
        retSpriteInit.m_Depth = -1.5f;
        retSpriteInit.m_Tex = m_SpriteInitDisableFrame.m_Tex;
        retSpriteInit.m_TexUv = m_SpriteInitDisableFrame.m_TexUv;
        retSpriteInit.m_Rot = m_SpriteInitDisableFrame.m_Rot;
        retSpriteInit.m_Name = "SpriteDisablePlate";

        return retSpriteInit;
    }

    //------------------------------------------------------------
    //  アイコン用のスプライトの初期化情報作成
    //  in  kind       アイコンの種類
    //  ret GameSpriteMan.SpriteInit    スプライトの初期化情報
    //------------------------------------------------
    protected virtual GameSpriteMan.SpriteInit GetSpriteInitIcon(int kind)
    {
        GameSpriteMan.SpriteInit retSpriteInit;
        // Every icon template is placed at cell (0,0); callers either change only a texture with
        // it or pass their own offsets to CreateSprite.
        Vector3 vecPos = GetSpritePos(0, 0);

        retSpriteInit = new GameSpriteMan.SpriteInit();
        retSpriteInit.m_Rect = m_SpriteParam[kind].m_Rect;
        retSpriteInit.m_Rect.x = vecPos.x;
        retSpriteInit.m_Rect.y = vecPos.y;
        retSpriteInit.m_Depth = 0.0f;
        // The texture is requested from GameDataMan on each call, including each cursor and plate
        // swap.
        retSpriteInit.m_Tex = MonoSingleton<GameDataMan>.instance.LoadTexture(m_SpriteParam[kind].m_TexPath);

        // Packed textures use their stored UV rect; otherwise the whole texture is used in pixels,
        // e.g. a 64 by 32 texture gives Rect(0, 0, 64, 32).
        if (m_SpriteParam[kind].m_TexPack == true)
        {
            retSpriteInit.m_TexUv = m_SpriteParam[kind].m_TexUv;
        }
        else
        {
            retSpriteInit.m_TexUv = new Rect(0.0f, 0.0f, (float)retSpriteInit.m_Tex.width, (float)retSpriteInit.m_Tex.height);
        }
        retSpriteInit.m_Rot = m_SpriteParam[kind].m_Rot;
        retSpriteInit.m_Name = "SpriteItem_Icon";

        return retSpriteInit;
    }

    //------------------------------------------------------------
    //  アイテム用の1つのスプライトのリサイクル
    //  in  elementIndex 要素番号のﾃｰﾌﾞﾙｲﾝﾃﾞﾂｸｽ
    //  in  iIndex       アイテムのﾃｰﾌﾞﾙｲﾝﾃﾞﾂｸｽ
    //  in  element      番号
    //  in  iItemH       横番号
    //  in  iItemV       縦番号
    //  ret GameSprite2D リサイクルしたアイテムのスプライト
    //------
    protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV)
    {
        // リサイクルされるアイテムの情報取得
        int detailElement = element;
        // Applies the InitSprite rules to a slot that already exists, updating its texts,
        // textures, flags and visibility. Here element is the skill ID, and IDs below 1 leave both
        // lookups null.
        SkillInfoData skillData = (detailElement >= 1) ? MonoSingleton<SkillInfo>.instance.GetData(detailElement) : null;
        MenuServerDataMan.ShopItemParam shopParam = (detailElement >= 1) ? MenuServerDataMan.GetComponent().GetShopItemSkillData(detailElement) : null;
        bool haveFlag = skillData != null ? skillData.HaveFlag : false;
        bool twoPlatoonsFlag = skillData != null ? skillData.TwoPlatoonsFlag : false;
        bool tagDisableFlag = false;
        int damage = skillData != null ? skillData.Damage : 1;

        // 使用不可フラグ
        m_DisableItem[iIndex] = ((!haveFlag && shopParam != null && shopParam.m_Money <= 0 && shopParam.m_Gold <= 0) ? true : false);
        // スキル強制無効フラグ
        if (m_ForceDisableFlag == true)
        {
            // This has to match the disable rules in InitSprite, or a recycled slot would be
            // judged differently from a freshly built one.
            m_DisableItem[iIndex] = !haveFlag ? true : m_DisableItem[iIndex];
        }

        // タッグフラグ
        if (m_TagFlag == true)
        {
            // Same stage lookup as in InitSprite: stage numbers start at 1, and a power above the
            // table entry marks the slot tag-disabled.
            int tag_Index = MonoSingleton<UserData>.instance.TagStageNumber - 1;
            int tag_EnableSkillPower = BattleConst.m_TagBossBattle_StageEnableSkillPower[tag_Index];
            tagDisableFlag = (damage <= tag_EnableSkillPower) ? false : true;
        }

        m_ItemParamSkillDisableTagFlag[iIndex] = tagDisableFlag;

        // After the base class swaps the slot sprite, the plate is set explicitly to plain or
        // tag-disabled, since the slot may have shown another skill before.
        GameSprite2D itemSprite = ChangeSprite(iIndex, detailElement, iItemH, iItemV);
        int tagDisableFrameKind = (int)eIcon.PLATE_DEFAULT;
        if (tagDisableFlag == true)
        {
            tagDisableFrameKind = (int)eIcon.PLATE_TAG_DISABLE_USE;
        }
        GameSpriteMan.SpriteInit tagDisableFrameSpriteInit = GetSpriteInitIcon(tagDisableFrameKind);
        itemSprite.ChangeSpriteTexture(tagDisableFrameSpriteInit);

        // 情報変更
        string name = (skillData != null) ? skillData.SkillShortName : "DisableData";
        int skillRange = (skillData != null) ? skillData.SkillRange : 1;
        int skillDamage = (skillData != null) ? skillData.Damage : 1;
        int defaultCount = (skillData != null) ? skillData.DefaultCount : 1;
        int baseAddCount = (skillData != null) ? skillData.BaseAddCount : 0;

        int price_A = (shopParam != null) ? shopParam.m_Money : -1;
        int price_B = (shopParam != null) ? shopParam.m_Gold : -1;

        string addText = (skillData != null && skillData.AddCount >= 1) ? "＋" + skillData.AddCount : string.Empty;
        string skillLevelText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL_WHITE, skillRange);
        string skillDamageText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE_WHITE, skillDamage);
        // Discipline text stays empty unless the skill is owned and its value is zero or more, the
        // same rule as in InitSprite.
        string skillDisciplineText = ((skillData != null) && (skillData.Discipline >= 0) && haveFlag) ? MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_WHITE, skillData.Discipline) : string.Empty;
        string skillUseCountText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_WHITE_STRING, defaultCount + baseAddCount + addText);

        string priceAText = (price_A > 0) ? price_A.ToString() : "----";
        string priceBText = (price_B > 0) ? price_B.ToString() : "----";

        // Two-platoon skills show the mistake percentage in place of the use count text built
        // above.
        if (twoPlatoonsFlag == true)
        {
            int mistakePercent = MonoSingleton<SkillInfo>.instance.GetMistakePercent(detailElement, -1, -1);
            skillUseCountText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_MISTAKE_WHITE, mistakePercent);
        }

        // テキスト変更
        m_ItemParamSkillName[iIndex].SetText(name);            // 名前
        // Each existing font is rewritten in place rather than recreated.
        m_ItemParamSkillLevel[iIndex].SetText(skillLevelText); // 範囲
        m_ItemParamSkillDamage[iIndex].SetText(skillDamageText);    // 威力
        m_ItemParamSkillDiscipline[iIndex].SetText(skillDisciplineText);   // 冷静さ
        m_ItemParamSkillUse[iIndex].SetText(skillUseCountText);      // 使用回数
        m_ItemParamSkillPriceA[iIndex].SetText(priceAText);  // 価格A
        m_ItemParamSkillPriceB[iIndex].SetText(priceBText);  // 価格B

        // 属性アイコン変更
        int iconNo = (int)eIcon.TYPE_01 + (int)((skillData != null) ? skillData.AttackAttribute : BattleConst.eAttackAttribute.STRIKE);
        // Attribute icon index is TYPE_01 plus the attack attribute value, falling back to STRIKE
        // for empty slots.
        GameSpriteMan.SpriteInit iconSpriteInit = GetSpriteInitIcon(iconNo);
        m_ItemParamSkillTypeSprite[iIndex].ChangeSpriteTexture(iconSpriteInit);

        // Shows the unusable plate only when the flag recomputed above is set.
        m_ItemParamSkillDisableSprite[iIndex].SetVisible((m_DisableItem[iIndex] == true) ? true : false);
        
        bool new_flag = (skillData != null) ? skillData.NewFlag : false;
        m_ItemParamSkillNewFlag[iIndex] = new_flag;
        // Here these icon visibilities follow their flags alone, not whether the slot lies within
        // m_ItemNum; ChangeSprite then sets only the slot sprite's own renderer.
        m_ItemParamSkillNew[iIndex].SetVisible((new_flag == true) ? true : false);

        bool sale_flag = (!haveFlag && shopParam != null ? shopParam.m_Sale == 1 ? true : false : false);
        m_ItemParamSkillSaleFlag[iIndex] = sale_flag;
        m_ItemParamSkillSale[iIndex].SetVisible((sale_flag == true) ? true : false);

        bool newRelease_flag = (!haveFlag && shopParam != null ? shopParam.m_Sale == 2 ? true : false : false);
        m_ItemParamSkillNewReleaseFlag[iIndex] = newRelease_flag;
        m_ItemParamSkillNewRelease[iIndex].SetVisible((newRelease_flag == true) ? true : false);

        bool newAppear_flag = (!haveFlag && shopParam != null ? shopParam.m_Sale == 3 ? true : false : false);
        m_ItemParamSkillNewAppearFlag[iIndex] = newAppear_flag;
        m_ItemParamSkillNewAppear[iIndex].SetVisible((newAppear_flag == true) ? true : false);
        
        // 大会設定に含まれている技能であるかどうかを判定
        bool use_flag = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionSkill(detailElement);

        // Stored again so that SetVisible and ResetSlotMarks reflect the recycled skill rather
        // than the previous one.
        m_ItemParamSkillRegulationFlag[iIndex] = use_flag;
        m_ItemParamSkillRegulationSprite[iIndex].SetVisible((m_ItemParamSkillRegulationFlag[iIndex] == true) ? true : false);

        // コンプAのマークの番号を取得して、切り替えるかどうかを決める
        int compNo = MonoSingleton<RegulationBattleInfo>.instance.GetCompMarkNo(MenuServerDataMan.eItemKind.TECHNIC, detailElement);

        // The mark shows only when enabled and above zero; the texture is still swapped for any
        // positive number so it is ready if enabled later.
        bool visibleFlag = (m_EnableCompMarkFlag == true && compNo > 0) ? true : false;
        m_ItemParamSkillCompNo[iIndex] = compNo;
        m_ItemParamSkillCompSprite[iIndex].SetVisible(visibleFlag);
        if (compNo > 0)
        {
            string baseTexPath = "Ui/Textures/Icon/new_mark";
            string texUvName = "complete_icon_" + compNo + ".png";

            m_ItemParamSkillCompSprite[iIndex].ChangeSpriteTexture(baseTexPath, texUvName, false);
        }

        // 特技セットしている時であれば価格は表示しない
        bool visiblePriceA = (haveFlag == true) ? false : true;
        // Same price rule as InitSprite: shown only for unowned skills, each only when that price
        // is above zero.
        bool visiblePrice = (shopParam != null && shopParam.m_Money > 0) ? visiblePriceA : false;

        m_ItemParamSkillPriceA[iIndex].SetVisible(visiblePrice);
        m_ItemParamSkillPriceKindSpriteA[iIndex].SetVisible(visiblePrice);

        bool visiblePriceB = (shopParam != null && shopParam.m_Gold > 0) ? visiblePriceA : false;
        m_ItemParamSkillPriceB[iIndex].SetVisible(visiblePriceB);
        m_ItemParamSkillPriceKindSpriteB[iIndex].SetVisible(visiblePriceB);

        // 使用不可の場合は使用回数(今は冷静さ)は表示しない
        bool visibleUse = (haveFlag == true) ? true : false;
        // Owned skills show their use count or mistake rate; unowned ones hide it.
        m_ItemParamSkillUse[iIndex].SetVisible(visibleUse);

        return itemSprite;
    }

    //------------------------------------------------------------
    //  スプライトの差し替え
    //------
    public override void ChangeSprite()
    {
        // Refills every existing slot from the current element list in the same grid order as
        // InitSprite, then rebuilds the element index tables.
        int iIndex = 0;

        // Reallocated here, sized from the current element count, before InitElementIndex runs at
        // the end.
        m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
        m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];

        // アイテム分スプライト作成
        for (int iItemV = 0; iItemV < m_ItemMax.y; iItemV++)
        {
            for (int iItemH = 0; iItemH < m_ItemMax.x; iItemH++)
            {
                // In this method element is the list position and detailElement the skill ID, the
                // reverse of the names used in InitSprite.
                int element = ((int)m_ScrollDir == (int)ItemWindowBase.eScrollDir.HORIZONTAL) ? (iItemH * m_ItemLineMax + iItemV) : (iItemV * m_ItemLineMax + iItemH);
                int detailElement = (element < m_ElementNum.num) ? m_ElementList[element] : 0;
                GameSprite2D itemSprite = RecycleItem(element, iIndex, detailElement, iItemH, iItemV);
                m_ItemIndexList[iIndex] = element;

                iIndex++;
                // iIndex has already been incremented, so iIndex > m_ItemNum is the same test as
                // InitSprite's iIndex + 1 > m_ItemNum.
                itemSprite.transform.GetComponent<Renderer>().enabled = (iIndex > m_ItemNum) ? false : true;

                if (iIndex >= m_ItemMax.num)
                {
                    iItemH = m_ItemMax.x;
                    iItemV = m_ItemMax.y;
                    break;
                }
            }
        }

        // 要素番号集作成
        InitElementIndex();

    }

    //------------------------------------------------------------
    //  タッチした時のカーソル
    //------
    protected override void ChangeTouchCursor()
    {
        // Only in tag mode with a pressed slot (-1 means none) does the touch cursor get an ON
        // plate, tag-disabled or plain according to that slot's stored flag.
        if (m_PushIndex != -1 && m_TagFlag == true)
        {
            bool tagDisableFlag = m_ItemParamSkillDisableTagFlag[m_PushIndex];
            int tagDisableFrameKind = (tagDisableFlag == true) ? (int)eIcon.PLATE_TAG_DISABLE_USE_ON : (int)eIcon.PLATE_DEFAULT_ON;
            GameSpriteMan.SpriteInit tagDisableFrameSpriteInit = GetSpriteInitIcon(tagDisableFrameKind);
            m_SpriteTouchCursor.ChangeSpriteTexture(tagDisableFrameSpriteInit);
        }
    }

    //------------------------------------------------------------
    //  選んでいるカーソルの変更
    //------
    protected override void ChangeSelectCursor()
    {
        // Same choice for the selection cursor, keyed on the chosen slot instead of the pressed
        // one.
        if (m_ChosenIndex != -1 && m_TagFlag == true)
        {
            bool tagDisableFlag = m_ItemParamSkillDisableTagFlag[m_ChosenIndex];
            int tagDisableFrameKind = (tagDisableFlag == true) ? (int)eIcon.PLATE_TAG_DISABLE_USE_ON : (int)eIcon.PLATE_DEFAULT_ON;
            GameSpriteMan.SpriteInit tagDisableFrameSpriteInit = GetSpriteInitIcon(tagDisableFrameKind);
            m_SpriteCursor.ChangeSpriteTexture(tagDisableFrameSpriteInit);
        }
    }

    //------------------------------------------------------------
    //  描画処理
    //  in visible      表示フラグ
    //------
    public override void SetVisible(bool visible)
    {
        if (m_SpriteItemNum > m_ItemNum)
        {
            for (int iIndex = 0; iIndex < m_SpriteItemNum; iIndex++)
            {
                // Slots at or past m_ItemNum stay hidden even when visible is true.
                bool onVisible = (iIndex < m_ItemNum) ? visible : false;
                m_SpriteItem[iIndex].transform.GetComponent<Renderer>().enabled = onVisible;

                // Every child renderer of the slot is switched together, which would also show
                // unset marks and prices; the icon checks below and ResetSlotMarks hide those
                // again.
                foreach (Transform child in m_SpriteItem[iIndex].transform)
                {
                    if (child.GetComponent<Renderer>())
                    {
                        child.GetComponent<Renderer>().enabled = onVisible;
                    }

                    IconBase iconBase = child.gameObject.GetComponent<IconBase>();

                    if (iconBase != null)
                    {
                        // NewRelease and NewAppear are tested before New because both of those
                        // names also contain New.
                        if (child.transform.name.Contains("NewRelease"))
                        {
                            bool final_newReleaseflag = (onVisible == true) && (m_ItemParamSkillNewReleaseFlag[iIndex] == true);
                            iconBase.SetVisible(final_newReleaseflag);
                        }
                        else if (child.transform.name.Contains("NewAppear"))
                        {
                            bool final_newAppearflag = (onVisible == true) && (m_ItemParamSkillNewAppearFlag[iIndex] == true);
                            iconBase.SetVisible(final_newAppearflag);
                        }
                        else if (child.transform.name.Contains("New"))
                        {
                            bool final_newAppearflag = (onVisible == true) && (m_ItemParamSkillNewFlag[iIndex] == true);
                            iconBase.SetVisible(final_newAppearflag);
                        }
                        else if (child.transform.name.Contains("Sale"))
                        {
                            bool final_saleflag = (onVisible == true) && (m_ItemParamSkillSaleFlag[iIndex] == true);
                            iconBase.SetVisible(final_saleflag);
                        }
                    }
                }
                // Reapplies the plate, marks, prices and use count after the bulk renderer switch
                // above.
                ResetSlotMarks(iIndex, onVisible);
            }
        }
        else
        {
            for (int iIndex = 0; iIndex < m_SpriteItemNum; iIndex++)
            {
                bool onVisible = (iIndex < m_ItemNum) ? visible : false;
                m_SpriteItem[iIndex].transform.GetComponent<Renderer>().enabled = onVisible;

                foreach (Transform child in m_SpriteItem[iIndex].transform)
                {
                    if (child.GetComponent<Renderer>())
                    {
                        child.GetComponent<Renderer>().enabled = onVisible;
                    }

                    IconBase iconBase = child.gameObject.GetComponent<IconBase>();

                    if (iconBase != null)
                    {
                        if (child.transform.name.Contains("NewRelease"))
                        {
                            bool final_newReleaseflag = (onVisible == true) && (m_ItemParamSkillNewReleaseFlag[iIndex] == true);
                            iconBase.SetVisible(final_newReleaseflag);
                        }
                        else if (child.transform.name.Contains("NewAppear"))
                        {
                            bool final_newAppearflag = (onVisible == true) && (m_ItemParamSkillNewAppearFlag[iIndex] == true);
                            iconBase.SetVisible(final_newAppearflag);
                        }
                        else if (child.transform.name.Contains("New"))
                        {
                            bool final_newAppearflag = (onVisible == true) && (m_ItemParamSkillNewFlag[iIndex] == true);
                            iconBase.SetVisible(final_newAppearflag);
                        }
                        else if (child.transform.name.Contains("Sale"))
                        {
                            bool final_saleflag = (onVisible == true) && (m_ItemParamSkillSaleFlag[iIndex] == true);
                            iconBase.SetVisible(final_saleflag);
                        }
                    }
                }
                ResetSlotMarks(iIndex, onVisible);
            }
        }

        // カーソル表示
        if (visible == true)
        {
            // Showing hands the current selection to the base SetCursor. Hiding only turns off the
            // cursor's renderer, and only when a cursor exists.
            SetCursor(m_SelectCursor);
        }
        else if (m_SpriteCursor != null)
        {
            m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false;
        }

        // Stores the requested state, even for slots that were forced hidden.
        m_Visible = visible;
    }

    /// <summary>
    /// Recomputes one slot's plate, marks and prices. Price and use-count visibility are derived
    /// again from SkillInfo and shop data through m_ItemIndexList, not from stored flags, using the
    /// InitSprite rules.
    /// </summary>
    private void ResetSlotMarks(int iIndex, bool onVisible)
    {
        m_ItemParamSkillDisableSprite[iIndex].SetVisible(onVisible && m_DisableItem[iIndex]);
        m_ItemParamSkillRegulationSprite[iIndex].SetVisible(onVisible && m_ItemParamSkillRegulationFlag[iIndex]);
        m_ItemParamSkillCompSprite[iIndex].SetVisible(onVisible && m_EnableCompMarkFlag && m_ItemParamSkillCompNo[iIndex] > 0);
        int index = m_ItemIndexList[iIndex];
        // Positions past the list map to ID 0, which leaves both lookups null and hides the prices
        // and the use count.
        int detailElement = (index < m_ElementNum.num) ? m_ElementList[index] : 0;
        SkillInfoData skillData = (detailElement >= 1) ? MonoSingleton<SkillInfo>.instance.GetData(detailElement) : null;
        MenuServerDataMan.ShopItemParam shopParam = (detailElement >= 1) ? MenuServerDataMan.GetComponent().GetShopItemSkillData(detailElement) : null;
        bool haveFlag = skillData != null ? skillData.HaveFlag : false;
        bool visiblePrice = onVisible && !haveFlag && (shopParam != null && shopParam.m_Money > 0);
        bool visiblePriceB = onVisible && !haveFlag && (shopParam != null && shopParam.m_Gold > 0);
        m_ItemParamSkillPriceA[iIndex].SetVisible(visiblePrice);
        m_ItemParamSkillPriceKindSpriteA[iIndex].SetVisible(visiblePrice);
        m_ItemParamSkillPriceB[iIndex].SetVisible(visiblePriceB);
        m_ItemParamSkillPriceKindSpriteB[iIndex].SetVisible(visiblePriceB);
        m_ItemParamSkillUse[iIndex].SetVisible(onVisible && haveFlag);
    }

    //------------------------------------------------------------
    //  強制無効フラグ設定
    //------
    public void SetForceDisable(bool forceDisable, bool tag)
    {
        // Has to run before InitSprite, since the fill reads both flags; Initialize calls it right
        // after AddComponent.
        m_ForceDisableFlag = forceDisable;
        m_TagFlag = tag;
    }

    /// <summary>
    /// Read only while filling, recycling or showing slots; marks already shown do not change until
    /// the next rebuild, recycle or SetVisible.
    /// </summary>
    public void SetEnableCompMark(bool enable)
    {
        m_EnableCompMarkFlag = enable;
    }
    
    /// <summary>
    /// In tag mode, resets the touch cursor to the plain ON plate; outside tag mode its texture is
    /// left unchanged.
    /// </summary>
    public override void ClearTouchCursor()
    {
        if (m_TagFlag == true)
        {
            int tagDisableFrameKind = (int)eIcon.PLATE_DEFAULT_ON;
            GameSpriteMan.SpriteInit tagDisableFrameSpriteInit = GetSpriteInitIcon(tagDisableFrameKind);
            m_SpriteTouchCursor.ChangeSpriteTexture(tagDisableFrameSpriteInit);
        }
    }

    /// <summary>
    /// Same reset for the selection cursor, again only in tag mode.
    /// </summary>
    public override void ClearSelectCursor()
    {
        if (m_TagFlag == true)
        {
            int tagDisableFrameKind = (int)eIcon.PLATE_DEFAULT_ON;
            GameSpriteMan.SpriteInit tagDisableFrameSpriteInit = GetSpriteInitIcon(tagDisableFrameKind);
            m_SpriteCursor.ChangeSpriteTexture(tagDisableFrameSpriteInit);
        }
    }

    /// <summary>
    /// 選択中の特技名を取得
    /// </summary>
    public override string GetCursorText()
    {
        // Returns empty while the cursor is disabled, without searching any slot.
        if (false == m_EnableCursor)
        {
            return string.Empty;
        }

        // m_SelectCursor is compared with skill IDs, so the slots are searched for one whose list
        // position maps to that ID. E.g. a selection of 12 returns the name text of the slot
        // showing skill 12, or empty if no slot shows it.
        for (int iItemIndex = 0; iItemIndex < m_ItemMax.num; ++iItemIndex)
        {
            int index = m_ItemIndexList[iItemIndex];
            int element = (index < m_ElementNum.num) ? m_ElementList[index] : 0;

            if (m_SelectCursor == element) return m_ItemParamSkillName[iItemIndex].GetText();
        }

        return string.Empty;
    }
}
