/*
 * Builds and refreshes a grid of voice entries for a shop-style item window. Each slot shows a
 * name, two prices with their currency icons, a disabled plate and several marks. Initialize
 * creates the GameObject and stores the sprite templates through InitSpriteFix; InitSprite then
 * walks the grid once to create every child object and fill the per-slot flag arrays. Each slot's
 * data comes from its voice ID: MenuServerDataMan gives ownership and shop prices, VoiceInfo gives
 * the name and new flag, and RegulationBattleInfo gives the regulation and comp marks. After that,
 * RecycleItem and ChangeSprite only update text, textures and visibility on the existing objects,
 * while SetVisible and ResetSlotMarks reapply the stored flags when the window is shown or hidden.
 */
using System;
using UnityEngine;

/// <summary>
/// Every per-slot array in this class is indexed by slot number iIndex, from 0 to m_SpriteItemNum -
/// 1, not by position in the element list.
/// </summary>
public class ItemWindowVoice : ItemWindowBase {

  /// <summary>
  /// Bundles the arguments for Initialize; the constructor copies each one into the matching public
  /// field without checks, so a null template array reaches InitSprite and its helpers unchanged.
  /// </summary>
  public class CreateParam {
    public CreateParam(
        GameSpriteMan.SpriteInit spriteInitBase,
        GameSpriteMan.SpriteInit spriteInitDisableFrame,
        GameSpriteMan.SpriteInit[] spriteInitVoice,
        GameSpriteMan.SpriteInit[] spriteInitIconNew,
        GameSpriteMan.SpriteInit[] spriteInitIconSale,
        GameSpriteMan.SpriteInit[] spriteInitIconNewRelease,
        GameSpriteMan.SpriteInit[] spriteInitIconNewAppear,
        Transform parent,
        CsvToArray csvToArray,
        InitParam initParam,
        int[] idList,
        int idNum) {
      m_SpriteInitBase = spriteInitBase;
      m_SpriteInitDisableFrame = spriteInitDisableFrame;
      m_SpriteInitVoice = spriteInitVoice;
      m_SpriteInitIconNew = spriteInitIconNew;
      m_SpriteInitIconSale = spriteInitIconSale;
      m_SpriteInitIconNewRelease = spriteInitIconNewRelease;
      m_SpriteInitIconNewAppear = spriteInitIconNewAppear;
      m_Parent = parent;
      m_CsvToArray = csvToArray;
      m_InitParam = initParam;
      m_IDList = idList;
      m_IDNum = idNum;
    }

    /// <summary>
    /// The base template names the window GameObject, its rect sets the window position in
    /// Initialize, and it serves as the slot background template in GetSpriteInit.
    /// </summary>
    public GameSpriteMan.SpriteInit m_SpriteInitBase = null;
    public GameSpriteMan.SpriteInit m_SpriteInitDisableFrame = null;
    /// <summary>
    /// GetSpriteInitIcon indexes this array with eIcon values, so the calls in InitSprite need at
    /// least MARK_COMP_ICON + 1 = 8 entries.
    /// </summary>
    public GameSpriteMan.SpriteInit[] m_SpriteInitVoice = null;
    public GameSpriteMan.SpriteInit[] m_SpriteInitIconNew = null;
    public GameSpriteMan.SpriteInit[] m_SpriteInitIconSale = null;
    public GameSpriteMan.SpriteInit[] m_SpriteInitIconNewRelease = null;
    public GameSpriteMan.SpriteInit[] m_SpriteInitIconNewAppear = null;
    public Transform m_Parent = null;
    public CsvToArray m_CsvToArray = null;
    public InitParam m_InitParam = null;
    /// <summary>
    /// The ID list and its count are passed straight to InitItem by Initialize.
    /// </summary>
    public int[] m_IDList = null;
    public int m_IDNum = 0;
  }

  /// <summary>
  /// Indexes into the per-slot pos_array built in InitSprite, one offset per drawn element; NAME is
  /// 0 and COMP is 10, matching the eleven entries there.
  /// </summary>
  private enum eKind {
    NAME,
    PRICE_A,
    PRICE_B,
    ICON_PRICE_KIND_A,
    ICON_PRICE_KIND_B,
    NEW,
    SALE,
    NEW_RELEASE,
    NEW_APPEAR,
    REGULATION,
    COMP,
    MAX
  }

  /// <summary>
  /// Indices into m_SpriteInitVoice through GetSpriteInitIcon, and for TYPE_01 into the New icon
  /// templates; TYPE_01 to TYPE_04 are 0 to 3, while TYPE_MAX and COIN_A are both 4 and COIN_B is
  /// 5.
  /// </summary>
  private enum eIcon {
    TYPE_01 = 0,
    TYPE_02,
    TYPE_03,
    TYPE_04,
    TYPE_MAX,

    COIN_A = TYPE_MAX,
    COIN_B,
    /// <summary>
    /// COIN_MAX is a count, not an index; MARK_REGULATION_USE below is set explicitly to COIN_B + 1
    /// = 6, so this value of 2 does not shift the mark indices.
    /// </summary>
    COIN_MAX = 2,

    //-----------------------------
    MARK_REGULATION_USE = COIN_B + 1,
    /// <summary>
    /// MARK_COMP_ICON follows at 7, and MAX at 8.
    /// </summary>
    MARK_COMP_ICON,

    MAX
  }

  //------------------------------------------------
  // Field
  //------------------------------------------------
  protected GameSpriteMan.SpriteInit m_SpriteInitDisableFrame = null;
  protected GameSpriteMan.SpriteInit[] m_SpriteInitVoice = null;
  protected GameSpriteMan.SpriteInit[] m_SpriteInitIconNew = null;
  protected GameSpriteMan.SpriteInit[] m_SpriteInitIconSale = null;
  protected GameSpriteMan.SpriteInit[] m_SpriteInitIconNewRelease = null;
  protected GameSpriteMan.SpriteInit[] m_SpriteInitIconNewAppear = null;

  // 文字.
  protected GameFont[] m_ItemParamVoiceName = null;
  protected GameFont[] m_ItemParamVoicePriceA = null;
  protected GameFont[] m_ItemParamVoicePriceB = null;

  // 画像.
  protected GameSprite2D[] m_ItemParamVoicePriceKindSpriteA = null;
  protected GameSprite2D[] m_ItemParamVoicePriceKindSpriteB = null;
  protected GameSprite2D[] m_ItemParamVoiceDisableSprite = null;
  protected IconBase[] m_ItemParamVoiceNew = null;
  protected IconBase[] m_ItemParamVoiceSale = null;
  protected IconBase[] m_ItemParamVoiceNewRelease = null;
  protected IconBase[] m_ItemParamVoiceNewAppear = null;
  protected GameSprite2D[] m_ItemParamVoiceRegulationSprite = null;
  protected GameSprite2D[] m_ItemParamVoiceCompSprite = null;
  /// <summary>
  /// Gates the comp mark everywhere it is shown; Awake resets it to false and only
  /// SetEnableCompMark changes it.
  /// </summary>
  protected bool m_EnableCompMarkFlag = false;

  // フラグ.
  protected bool[] m_ItemParamVoiceNewFlag = null;
  /// <summary>
  /// These per-slot flags keep the last computed mark state, so SetVisible can restore marks
  /// without querying voice or server data again; price visibility is not stored and is recomputed
  /// in ResetSlotMarks.
  /// </summary>
  protected bool[] m_ItemParamVoiceSaleFlag = null;
  protected bool[] m_ItemParamVoiceNewReleaseFlag = null;
  protected bool[] m_ItemParamVoiceNewAppearFlag = null;
  protected bool[] m_ItemParamVoiceRegulationFlag = null;
  /// <summary>
  /// Comp number per slot from RegulationBattleInfo; any value above 0 means the slot has a comp
  /// mark and also selects its texture.
  /// </summary>
  protected int[] m_ItemParamVoiceCompNo = null;
  //------------------------------------------------
  // Method
  //------------------------------------------------
  //-------------------------------------------------
  private void Awake() {
    // Unity runs Awake inside AddComponent, so in Initialize this Clear and the layer setting
    // happen before InitDispParam and the later setup calls.
    Clear();
    m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
    m_EnableCompMarkFlag = false;
  }
  //-------------------------------------------------
  private void Update() {
    // ポーズ中は動かさない
    if (MonoSingleton<GlobalScriptMan>.instance.IsPause() == true) {
      return;
    }

    UpdateInput();
    UpdateRecycle();
  }

  //-------------------------------------------------
  public static ItemWindowVoice Initialize(CreateParam createParam) {
    GameObject obj_base = null;
    ItemWindowVoice instance = null;

    obj_base = new GameObject(createParam.m_SpriteInitBase.m_Name);
    if (createParam.m_Parent != null) {
      obj_base.transform.parent = createParam.m_Parent;
    }
    instance = obj_base.AddComponent<ItemWindowVoice>();

    instance.InitDispParam(createParam.m_InitParam);
    instance.InitSpriteFix(
        createParam.m_SpriteInitDisableFrame,
        createParam.m_SpriteInitVoice,
        createParam.m_SpriteInitIconNew,
        createParam.m_SpriteInitIconSale,
        createParam.m_SpriteInitIconNewRelease,
        createParam.m_SpriteInitIconNewAppear);
    instance.InitItem(createParam.m_IDList, createParam.m_IDNum);
    instance.InitSprite(createParam.m_SpriteInitBase);
    // The base rect position is shifted by half its size, e.g. x 400 with width 200 becomes 300;
    // depth passes through unchanged.
    instance.SetPosition(
        createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f,
        createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f,
        createParam.m_SpriteInitBase.m_Depth);

    return instance;
  }

  //-------------------------------------------------
  // 初期化.
  public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase) {
    // 初期画像設定情報保存.
    m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

    // 親オブジェクトを作成.
    m_SpriteParent = new GameObject("SpriteParent");
    // The disable plates are created under this object and then moved under their slot sprite.
    m_SpriteParent.transform.parent = this.transform;

    // 画像データ配列を作る.
    m_SpriteItemNum = m_ItemMax.num;
    // There is one set of objects per grid cell, not per element; a longer list reuses these slots
    // through RecycleItem.
    m_SpriteItem = new GameSprite2D[m_SpriteItemNum];

    m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
    m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];
    // 選択不可フラグ.
    m_DisableItem = new bool[m_SpriteItemNum];

    //-------------------------------------
    {  // ここからセリフ専用データ

      // 文字.
      m_ItemParamVoiceName = new GameFont[m_SpriteItemNum];
      m_ItemParamVoicePriceA = new GameFont[m_SpriteItemNum];
      m_ItemParamVoicePriceB = new GameFont[m_SpriteItemNum];

      // 画像.
      m_ItemParamVoicePriceKindSpriteA = new GameSprite2D[m_SpriteItemNum];
      m_ItemParamVoicePriceKindSpriteB = new GameSprite2D[m_SpriteItemNum];
      m_ItemParamVoiceDisableSprite = new GameSprite2D[m_SpriteItemNum];
      m_ItemParamVoiceNew = new IconBase[m_SpriteItemNum];
      m_ItemParamVoiceSale = new IconBase[m_SpriteItemNum];
      m_ItemParamVoiceNewRelease = new IconBase[m_SpriteItemNum];
      m_ItemParamVoiceNewAppear = new IconBase[m_SpriteItemNum];
      m_ItemParamVoiceRegulationSprite = new GameSprite2D[m_SpriteItemNum];
      m_ItemParamVoiceCompSprite = new GameSprite2D[m_SpriteItemNum];

      // フラグ.
      m_ItemParamVoiceNewFlag = new bool[m_SpriteItemNum];
      m_ItemParamVoiceSaleFlag = new bool[m_SpriteItemNum];
      m_ItemParamVoiceNewReleaseFlag = new bool[m_SpriteItemNum];
      m_ItemParamVoiceNewAppearFlag = new bool[m_SpriteItemNum];
      m_ItemParamVoiceRegulationFlag = new bool[m_SpriteItemNum];
      m_ItemParamVoiceCompNo = new int[m_SpriteItemNum];

    }  // ここまでセリフ専用データ
    //-------------------------------------

    // 画像データを作る.
    int iIndex = 0;
    // Walks the grid row by row, left to right, numbering slots with iIndex, while index maps each
    // cell to a position in the element list according to the scroll direction.
    for (int iItemV = 0; iItemV < m_ItemMax.y; iItemV++) {   // 上から順に
      for (int iItemH = 0; iItemH < m_ItemMax.x; iItemH++) {   // 左から順に.
        // Horizontal scrolling fills by column: with m_ItemLineMax 3, cell (iItemH 2, iItemV 1)
        // maps to 2*3+1 = 7; vertical scrolling fills by row, giving 1*3+2 = 5 for the same cell.
        int index = (m_ScrollDir == eScrollDir.HORIZONTAL) ?
            (iItemH * m_ItemLineMax) + iItemV : (iItemV * m_ItemLineMax) + iItemH;
        // Cells beyond the element list get element 0, so their lookups below run with voice ID 0.
        int element = (index < m_ElementNum.num) ? m_ElementList[index] : 0;
        int voiceId = element;   // voiceId == shopPossilbeIdはイコール.

        // 所持しているかどうか.
        bool isHave = MenuServerDataMan.GetComponent().IsHaveVoice(voiceId);
        VoiceInfoData voiceData = MonoSingleton<VoiceInfo>.instance.GetData(voiceId);
        MenuServerDataMan.ShopItemParam shopData =
            MenuServerDataMan.GetComponent().GetShopItemVoiceData(voiceId);
        // This second ID comes from the voice data and is used only for the regulation and comp
        // lookups; without voice data it becomes 0.
        var battleVoiceId = voiceData != null ? voiceData.m_VoiceID : 0;

        // 選択不可のアイテムかどうか.
        m_DisableItem[iIndex] = (
            isHave == false &&
            shopData != null &&
            shopData.m_Money <= 0 &&
            shopData.m_Gold <= 0) ? true : false;

        //-------------------------------------
        // ここから画像処理
        GameSprite2D sprite = CreateSprite(iIndex, element, iItemH, iItemV);
        // Records which element index each slot shows; ResetSlotMarks and GetCursorText read it
        // back to find the slot's voice.
        m_ItemIndexList[iIndex] = index;
        // Slots at or past m_ItemNum are built but hidden: with m_ItemNum 5, slot 4 is visible and
        // slot 5 is not. Most children created below receive this same value.
        bool visible = (iIndex + 1 > m_ItemNum) ? false : true;
        sprite.transform.GetComponent<Renderer>().enabled = visible;

        // ここから文字作成
        Vector3[] pos_array = new Vector3[] {
                // 文字座標配列
            new Vector3(m_ItemSize.x * -0.38f, m_ItemSize.y * -0.35f, -1f),
                new Vector3(m_ItemSize.x * 0.14f, m_ItemSize.y * 0f, -1f),
                new Vector3(m_ItemSize.x * 0.39f, m_ItemSize.y * 0f, -1f),
                new Vector3(m_ItemSize.x * 0.1f, m_ItemSize.y * 0.15f, -1f),
                new Vector3(m_ItemSize.x * 0.35f, m_ItemSize.y * 0.15f, -1f),
                new Vector3(m_ItemSize.x * -0.4f, m_ItemSize.y * -0.4f, -1.2f),
                new Vector3(m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.2f),
                new Vector3(m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.2f),
                new Vector3(m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.7f),
                new Vector3(m_ItemSize.x * 0.0f, -8f, -2.7f),
                new Vector3(m_ItemSize.x * -0.43f, m_ItemSize.y * 0.28f, -2.7f),
        };
        // Passed as the parent to each text and mark created below; SetVisible later walks this
        // slot's child transforms.
        Transform target_parent = m_SpriteItem[iIndex].transform;

        //------------------------
        // 文字

        // 名前.
        {
          int createIndex = (int)eKind.NAME;
          float fontBaseSize = 0.55f;
          // Missing voice data shows a placeholder name instead of failing.
          string name = (voiceData != null) ? voiceData.m_Name : "DisableData";
          m_ItemParamVoiceName[iIndex] = CreateFont(
              name,                                        // 名前.
              target_parent,                               // 親描画オブジェクト.
              pos_array[createIndex].x, pos_array[createIndex].y, pos_array[createIndex].z,  // 座標.
              fontBaseSize,                                // フォントの大きさ.
              (int)m_SpriteLayer,                          // 描画レイヤー.
              visible                                      // isVisible
              );
        }

        // A金額.
        {
          int createIndex = (int)eKind.PRICE_A;
          float fontBaseSize = 0.55f;
          // A missing shop entry becomes -1 and prints as "----", while 0 still prints as "0";
          // whether the price shows at all is decided near the end of the loop.
          int money = (shopData != null) ? shopData.m_Money : -1;
          string text = (money >= 0) ? money.ToString() : "----";
          m_ItemParamVoicePriceA[iIndex] = CreateFont(
              text,                                        // 名前.
              target_parent,                               // 親描画オブジェクト.
              pos_array[createIndex].x, pos_array[createIndex].y, pos_array[createIndex].z,  // 座標.
              fontBaseSize,                                // フォントの大きさ.
              (int)m_SpriteLayer,                          // 描画レイヤー.
              visible                                      // isVisible
              );
        }

        // B金額.
        {
          int createIndex = (int)eKind.PRICE_B;
          float fontBaseSize = 0.55f;
          int gold = (shopData != null) ? shopData.m_Gold : -1;
          string text = (gold >= 0) ? gold.ToString() : "----";
          m_ItemParamVoicePriceB[iIndex] = CreateFont(
              text,                                        // 名前.
              target_parent,                               // 親描画オブジェクト.
              pos_array[createIndex].x, pos_array[createIndex].y, pos_array[createIndex].z,  // 座標.
              fontBaseSize,                                // フォントの大きさ.
              (int)m_SpriteLayer,                          // 描画レイヤー.
              visible                                      // isVisible
              );
        }

        //------------------------
        // 画像

        // お金の種類の種類画像.
        //--
        {
          int createIndex = (int)eKind.ICON_PRICE_KIND_A;
          // COIN_A is 4, so this template comes from m_SpriteInitVoice[4]; the COIN_B block below
          // uses index 5.
          int createResouceIndex = (int)eIcon.COIN_A;
          // 画像作成.
          GameSpriteMan.SpriteInit spriteInit = GetSpriteInitIcon(createResouceIndex);
          m_ItemParamVoicePriceKindSpriteA[iIndex] = CreateSprite(
              spriteInit,
              target_parent,
              pos_array[createIndex].x, pos_array[createIndex].y, pos_array[createIndex].z,
              1f,
              (int)m_SpriteLayer,
              visible
              );
        }
        //--
        {
          int createIndex = (int)eKind.ICON_PRICE_KIND_B;
          int createResouceIndex = (int)eIcon.COIN_B;
          // 画像作成.
          GameSpriteMan.SpriteInit spriteInit = GetSpriteInitIcon(createResouceIndex);
          m_ItemParamVoicePriceKindSpriteB[iIndex] = CreateSprite(
              spriteInit,
              target_parent,
              pos_array[createIndex].x, pos_array[createIndex].y, pos_array[createIndex].z,
              1f,
              (int)m_SpriteLayer,
              visible
              );
        }

        // 選択不可プレート.
        GameSpriteMan.SpriteInit spriteInitDisablePlate = GetSpriteInitDisablePlate(iItemH, iItemV);
        // The plate is created with a centre origin under SpriteParent and then moved under the
        // slot; its visibility follows m_DisableItem alone, not the slot's visible value.
        m_ItemParamVoiceDisableSprite[iIndex] = MonoSingleton<GameSpriteMan>.instance.Create(
              spriteInitDisablePlate,
              GameSpriteMan.eOriginMode.CENTER,
              m_SpriteParent.transform
              );
        m_ItemParamVoiceDisableSprite[iIndex].SetLayer(m_SpriteLayer);
        m_ItemParamVoiceDisableSprite[iIndex].transform.parent = target_parent;
        m_ItemParamVoiceDisableSprite[iIndex].SetVisible(m_DisableItem[iIndex] ? true : false);
        //--

        //-------------------------------------
        // マーク.

        // 制限マーク.
        {
          int createResouceIndex = (int)eIcon.MARK_REGULATION_USE;
          // Regulation membership is checked with battleVoiceId, not the shop voice ID; the result
          // is stored so SetVisible and ResetSlotMarks can restore the mark.
          bool isEnable = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionVoice(battleVoiceId);
          m_ItemParamVoiceRegulationFlag[iIndex] = isEnable;
          GameSpriteMan.SpriteInit spriteInit = GetSpriteInitIcon(createResouceIndex);
          m_ItemParamVoiceRegulationSprite[iIndex] = CreateSprite(
              spriteInit,
              target_parent,
              0f,
              -8f,
              -2.7f,
              1f,
              (int)m_SpriteLayer,
              visible
              );
          m_ItemParamVoiceRegulationSprite[iIndex].transform.parent = target_parent;
          m_ItemParamVoiceRegulationSprite[iIndex].SetVisible(m_ItemParamVoiceRegulationFlag[iIndex] ? true : false);
        }

        // コンプマーク.
        {
          int createIndex = (int)eKind.COMP;
          int createResouceIndex = (int)eIcon.MARK_COMP_ICON;
          // The number is stored per slot so that later visibility passes can reuse it without
          // another lookup.
          int compNo = MonoSingleton<RegulationBattleInfo>.instance.GetCompMarkNo(
            MenuServerDataMan.eItemKind.VOICE,
            battleVoiceId);
          m_ItemParamVoiceCompNo[iIndex] = compNo;
          GameSpriteMan.SpriteInit spriteInit = GetSpriteInitIcon(createResouceIndex);
          m_ItemParamVoiceCompSprite[iIndex] = CreateSprite(
              spriteInit,
              target_parent,
              pos_array[createIndex].x,
              pos_array[createIndex].y,
              pos_array[createIndex].z,
              1f,
              (int)m_SpriteLayer,
              visible
              );
          m_ItemParamVoiceCompSprite[iIndex].transform.parent = target_parent;
          bool isEnableCompSprite = false;
          // The mark shows only if SetEnableCompMark turned the flag on before this pass, since
          // Awake leaves it false.
          if (m_EnableCompMarkFlag == true && compNo > 0) {
            isEnableCompSprite = true;
          }
          m_ItemParamVoiceCompSprite[iIndex].SetVisible(isEnableCompSprite);
          // 差し替え.
          if (compNo > 0) {
            // The texture is swapped even while the mark is hidden, so a later visibility pass
            // only has to turn it on; compNo 3 loads complete_icon_3.png.
            String path = ("Ui/Textures/Icon/new_mark");
            String file = ("complete_icon_" + compNo + ".png");
            m_ItemParamVoiceCompSprite[iIndex].ChangeSpriteTexture(path, file);
          }
        }

        // Newマーク.
        {
          int createIndex = (int)eKind.NEW;
          int createResouceIndex = (int)eIcon.TYPE_01;
          // Uses template index TYPE_01 (0) of the New icon set, and shows only on visible slots
          // whose voice data carries the new flag.
          bool isEnable = ((voiceData != null) ? voiceData.m_NewFlag : false);
          m_ItemParamVoiceNewFlag[iIndex] = isEnable;
          m_ItemParamVoiceNew[iIndex] = IconBase.Initialize(
              m_SpriteInitBase,
              target_parent,
              m_SpriteInitIconNew,
              (int)createResouceIndex
              );
          bool isVisible = (visible && m_ItemParamVoiceNewFlag[iIndex]);
          m_ItemParamVoiceNew[iIndex].SetVisible(isVisible);
          // The pos_array offset is converted through GameScreenMan.GetDistance2D before being
          // used as the icon's local position.
          Vector3 dist = MonoSingleton<GameScreenMan>.instance.
              GetDistance2D(pos_array[createIndex].x, pos_array[createIndex].y, pos_array[createIndex].z);
          m_ItemParamVoiceNew[iIndex].transform.localPosition = dist;
          m_ItemParamVoiceNew[iIndex].SetLayer((int)m_SpriteLayer);
          m_ItemParamVoiceNew[iIndex].StartAnime(0.125f);
          // These names matter: SetVisible tells the four icon kinds apart by searching child
          // names for "NewRelease", "NewAppear", "New" and "Sale".
          m_ItemParamVoiceNew[iIndex].transform.name = "IconNew_" + iItemV + "_" + iItemH;
        }
        // セールマーク.
        {
          int createIndex = (int)eKind.SALE;
          // The three sale icons split on m_Sale: 1 shows Sale, 2 NewRelease and 3 NewAppear, so
          // at most one is on per slot and none for owned voices or voices without shop data; an
          // unowned voice with m_Sale 2 shows only NewRelease.
          bool isEnable = !isHave && shopData != null && (shopData.m_Sale == 1);
          m_ItemParamVoiceSaleFlag[iIndex] = isEnable;
          m_ItemParamVoiceSale[iIndex] = IconBase.Initialize(
              m_SpriteInitBase,
              target_parent,
              m_SpriteInitIconSale,
              0
              );
          bool isVisible = (visible && m_ItemParamVoiceSaleFlag[iIndex]);
          m_ItemParamVoiceSale[iIndex].SetVisible(isVisible);
          Vector3 dist = MonoSingleton<GameScreenMan>.instance.
              GetDistance2D(pos_array[createIndex].x, pos_array[createIndex].y, pos_array[createIndex].z);
          m_ItemParamVoiceSale[iIndex].transform.localPosition = dist;
          m_ItemParamVoiceSale[iIndex].SetLayer((int)m_SpriteLayer);
          m_ItemParamVoiceSale[iIndex].StartAnime(0.125f);
          m_ItemParamVoiceSale[iIndex].transform.name = "IconSale_" + iItemV + "_" + iItemH;
        }
        // 復活セールマーク.
        {
          int createIndex = (int)eKind.NEW_RELEASE;
          bool isEnable = !isHave && shopData != null && (shopData.m_Sale == 2);
          m_ItemParamVoiceNewReleaseFlag[iIndex] = isEnable;
          m_ItemParamVoiceNewRelease[iIndex] = IconBase.Initialize(
              m_SpriteInitBase,
              target_parent,
              m_SpriteInitIconNewRelease,
              0
              );
          bool isVisible = (visible && m_ItemParamVoiceNewReleaseFlag[iIndex]);
          m_ItemParamVoiceNewRelease[iIndex].SetVisible(isVisible);
          Vector3 dist = MonoSingleton<GameScreenMan>.instance.
              GetDistance2D(pos_array[createIndex].x, pos_array[createIndex].y, pos_array[createIndex].z);
          m_ItemParamVoiceNewRelease[iIndex].transform.localPosition = dist;
          m_ItemParamVoiceNewRelease[iIndex].SetLayer((int)m_SpriteLayer);
          m_ItemParamVoiceNewRelease[iIndex].StartAnime(0.125f);
          m_ItemParamVoiceNewRelease[iIndex].transform.name = "IconNewRelease_" + iItemV + "_" + iItemH;
        }
        // 復刻マーク.
        {
          int createIndex = (int)eKind.NEW_APPEAR;
          bool isEnable = !isHave && shopData != null && (shopData.m_Sale == 3);
          m_ItemParamVoiceNewAppearFlag[iIndex] = isEnable;
          m_ItemParamVoiceNewAppear[iIndex] = IconBase.Initialize(
              m_SpriteInitBase,
              target_parent,
              m_SpriteInitIconNewAppear,
              0
              );
          bool isVisible = (visible && m_ItemParamVoiceNewAppearFlag[iIndex]);
          m_ItemParamVoiceNewAppear[iIndex].SetVisible(isVisible);
          Vector3 dist = MonoSingleton<GameScreenMan>.instance.
              GetDistance2D(pos_array[createIndex].x, pos_array[createIndex].y, pos_array[createIndex].z);
          m_ItemParamVoiceNewAppear[iIndex].transform.localPosition = dist;
          m_ItemParamVoiceNewAppear[iIndex].SetLayer((int)m_SpriteLayer);
          // This icon animates at 0.1, the other three at 0.125.
          m_ItemParamVoiceNewAppear[iIndex].StartAnime(0.1f);
          m_ItemParamVoiceNewAppear[iIndex].transform.name = "IconNewAppear_" + iItemV + "_" + iItemH;
        }
        //-------------------------------------
        // 表示.
        bool isDispPrice = !isHave;

        //--- お金.
        bool isVisibleMoney = ((shopData != null) && shopData.m_Money >= 0) ? isDispPrice : false;
        m_ItemParamVoicePriceA[iIndex].SetVisible(isVisibleMoney);
        m_ItemParamVoicePriceKindSpriteA[iIndex].SetVisible(isVisibleMoney);

        //--- ゴールド.
        bool isVisibleGold = ((shopData != null) && shopData.m_Gold >= 0) ? isDispPrice : false;
        m_ItemParamVoicePriceB[iIndex].SetVisible(isVisibleGold);
        m_ItemParamVoicePriceKindSpriteB[iIndex].SetVisible(isVisibleGold);
        //-------------------------------------

        //--
        iIndex++;
        // When the slot count is reached, the inner loop breaks after setting both counters to
        // their limits; the outer increment then takes iItemV past m_ItemMax.y, which ends both
        // loops.
        if (iIndex >= m_ItemMax.num) {
          iItemH = m_ItemMax.x;
          iItemV = m_ItemMax.y;
          break;
        }
      }
    }

    // Runs once after the loop, when every slot has its entry in m_ItemIndexList.
    InitElementIndex();
  }

  //-------------------------------------------------
  public void InitSpriteFix(
      GameSpriteMan.SpriteInit spriteInitDisableFrame,
      GameSpriteMan.SpriteInit[] spriteInitVoice,
      GameSpriteMan.SpriteInit[] spriteInitIconNew,
      GameSpriteMan.SpriteInit[] spriteInitIconSale,
      GameSpriteMan.SpriteInit[] spriteInitIconNewRelease,
      GameSpriteMan.SpriteInit[] spriteInitIconNewAppear) {
    m_SpriteInitDisableFrame = spriteInitDisableFrame;
    m_SpriteInitVoice = spriteInitVoice;
    m_SpriteInitIconNew = spriteInitIconNew;
    m_SpriteInitIconSale = spriteInitIconSale;
    m_SpriteInitIconNewRelease = spriteInitIconNewRelease;
    m_SpriteInitIconNewAppear = spriteInitIconNewAppear;
  }

  //-------------------------------------------------
  protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV) {

    GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();

    Vector3 pos = GetSpritePos(iItemH, iItemV);
    spriteInit.m_Rect = m_SpriteInitBase.m_Rect;
    spriteInit.m_Rect.x = pos.x;
    spriteInit.m_Rect.y = pos.y;
    spriteInit.m_Depth = 0f;                            // GetSpritePos()で設定しているのでここは0でいい.
    spriteInit.m_Tex = m_SpriteInitBase.m_Tex;
    spriteInit.m_TexUv = m_SpriteInitBase.m_TexUv;
    spriteInit.m_Rot = m_SpriteInitBase.m_Rot;
    spriteInit.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;
    return spriteInit;
  }

  //-------------------------------------------------
  // パラメーター表示用グリット.
  protected virtual GameSpriteMan.SpriteInit GetSpriteInitDisablePlate(int iItemH, int iItemV) {

    GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
    Vector3 pos = GetSpritePos(iItemH, iItemV);

    spriteInit.m_Rect = m_SpriteInitDisableFrame.m_Rect;
    spriteInit.m_Rect.x = pos.x;
    spriteInit.m_Rect.y = pos.y;
    spriteInit.m_Depth = -1.5f;
    spriteInit.m_Tex = m_SpriteInitDisableFrame.m_Tex;
    spriteInit.m_TexUv = m_SpriteInitDisableFrame.m_TexUv;
    spriteInit.m_Rot = m_SpriteInitDisableFrame.m_Rot;
    spriteInit.m_Name = "SpriteDisablePlate";
    return spriteInit;
  }

  /// <summary>
  /// kind takes eIcon values as an index into m_SpriteInitVoice; every kind is placed at cell (0,
  /// 0), and the caller supplies the slot-relative offset when it creates the sprite.
  /// </summary>
  protected virtual GameSpriteMan.SpriteInit GetSpriteInitIcon(int kind) {

    GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();

    Vector3 pos = GetSpritePos(0, 0);
    spriteInit.m_Rect = m_SpriteInitVoice[kind].m_Rect;
    spriteInit.m_Rect.x = pos.x;
    spriteInit.m_Rect.y = pos.y;
    spriteInit.m_Depth = 0f;                            // GetSpritePos()で設定しているのでここは0でいい.
    spriteInit.m_Tex = m_SpriteInitVoice[kind].m_Tex;
    spriteInit.m_TexUv = m_SpriteInitVoice[kind].m_TexUv;
    spriteInit.m_Rot = m_SpriteInitVoice[kind].m_Rot;
    spriteInit.m_Name = "SpriteItem_Icon";
    return spriteInit;
  }

  //-------------------------------------------------
  protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV) {

    //-------------------------------------
    // 処理データ抽出
    int voiceId = element;   // voiceId == shopPossilbeIdはイコール.

    // 所持しているかどうか.
    bool isHave = MenuServerDataMan.GetComponent().IsHaveVoice(voiceId);
    VoiceInfoData voiceData = MonoSingleton<VoiceInfo>.instance.GetData(voiceId);
    MenuServerDataMan.ShopItemParam shopData =
        MenuServerDataMan.GetComponent().GetShopItemVoiceData(voiceId);
    var battleVoiceId = voiceData != null ? voiceData.m_VoiceID : 0;

    // 選択不可のアイテムかどうか.
    m_DisableItem[iIndex] = (
        isHave == false &&
        shopData != null &&
        shopData.m_Money <= 0 &&
        shopData.m_Gold <= 0) ? true : false;

    //-------------------------------------
    // 画像
    GameSprite2D sprite = ChangeSprite(iIndex, voiceId, iItemH, iItemV);

    //-------------------------------------
    // 文字

    // 表示文字取得.
    string name = (voiceData != null) ? voiceData.m_Name : "DisableData";
    // Same -1 and "----" rule as in InitSprite, so a missing shop entry gets dashes even though
    // its price is hidden below.
    int money = (shopData != null) ? shopData.m_Money : -1;
    int gold = (shopData != null) ? shopData.m_Gold : -1;
    string priceA = (money >= 0) ? money.ToString() : "----";
    string priceB = (gold >= 0) ? gold.ToString() : "----";


    // 文字.
    m_ItemParamVoiceName[iIndex].SetText(name);
    m_ItemParamVoicePriceA[iIndex].SetText(priceA);
    m_ItemParamVoicePriceB[iIndex].SetText(priceB);
    //-------------------------------------

    //-------------------------------------
    // 画像.

    // 選択不可プレート.
    m_ItemParamVoiceDisableSprite[iIndex].SetVisible(m_DisableItem[iIndex] ? true : false);

    //-------------------------------------
    // マーク.

    // Newマーク.
    {
      bool isEnable = ((voiceData != null) ? voiceData.m_NewFlag : false);
      m_ItemParamVoiceNewFlag[iIndex] = isEnable;
      m_ItemParamVoiceNew[iIndex].SetVisible(m_ItemParamVoiceNewFlag[iIndex] ? true : false);
    }

    // セールマーク.
    {
      bool isEnable = !isHave && shopData != null && (shopData.m_Sale == 1);
      m_ItemParamVoiceSaleFlag[iIndex] = isEnable;
      m_ItemParamVoiceSale[iIndex].SetVisible(m_ItemParamVoiceSaleFlag[iIndex] ? true : false);
    }

    // 復活セールマーク.
    {
      bool isEnable = !isHave && shopData != null && (shopData.m_Sale == 2);
      m_ItemParamVoiceNewReleaseFlag[iIndex] = isEnable;
      m_ItemParamVoiceNewRelease[iIndex].SetVisible(m_ItemParamVoiceNewReleaseFlag[iIndex] ? true : false);
    }

    // 復刻マーク.
    {
      bool isEnable = !isHave && shopData != null && (shopData.m_Sale == 3);
      m_ItemParamVoiceNewAppearFlag[iIndex] = isEnable;
      m_ItemParamVoiceNewAppear[iIndex].SetVisible(m_ItemParamVoiceNewAppearFlag[iIndex] ? true : false);
    }

    // 制限マーク.
    {
      bool isEnable = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionVoice(battleVoiceId);
      m_ItemParamVoiceRegulationFlag[iIndex] = isEnable;
      m_ItemParamVoiceRegulationSprite[iIndex].SetVisible(m_ItemParamVoiceRegulationFlag[iIndex] ? true : false);
    }
    // コンプマーク.
    {
      var compNo = MonoSingleton<RegulationBattleInfo>.instance.GetCompMarkNo(
        MenuServerDataMan.eItemKind.VOICE,
        battleVoiceId);
      bool isEnableCompSprite = false;
      // The comp flag is read at recycle time. A call to SetEnableCompMark therefore shows up on
      // each slot only when that slot is next rebuilt, recycled or shown by SetVisible.
      if (m_EnableCompMarkFlag == true && compNo > 0) {
        isEnableCompSprite = true;
      }
      m_ItemParamVoiceCompNo[iIndex] = compNo;
      m_ItemParamVoiceCompSprite[iIndex].SetVisible(isEnableCompSprite);
      // Only positive numbers swap the texture; a slot recycled to compNo 0 keeps the previous
      // texture, but the mark stays hidden because isEnableCompSprite is false.
      if (compNo > 0) {
        String path = ("Ui/Textures/Icon/new_mark");
        String file = ("complete_icon_" + compNo + ".png");
        m_ItemParamVoiceCompSprite[iIndex].ChangeSpriteTexture(path, file);
      }
    }
    //-------------------------------------
    // 表示.
    bool isDispPrice = isHave ? false : true;
    //--- お金.
    bool isVisibleMoney = ((shopData != null) && shopData.m_Money >= 0) ? isDispPrice : false;
    m_ItemParamVoicePriceA[iIndex].SetVisible(isVisibleMoney);
    m_ItemParamVoicePriceKindSpriteA[iIndex].SetVisible(isVisibleMoney);

    //--- ゴールド.
    bool isVisibleGold = ((shopData != null) && shopData.m_Gold >= 0) ? isDispPrice : false;
    m_ItemParamVoicePriceB[iIndex].SetVisible(isVisibleGold);
    m_ItemParamVoicePriceKindSpriteB[iIndex].SetVisible(isVisibleGold);
    //-------------------------------------

    return sprite;
  }

  //-------------------------------------------------
  // 画像差し替え.
  public override void ChangeSprite() {
    // 配列の用意.
    m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
    m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];

    // 画像データを作る.
    int iIndex = 0;
    for (int iItemV = 0; iItemV < m_ItemMax.y; iItemV++) {   // 上から順に
      for (int iItemH = 0; iItemH < m_ItemMax.x; iItemH++) {   // 左から順に.
        int index = (m_ScrollDir == eScrollDir.HORIZONTAL) ?
            (iItemH * m_ItemLineMax) + iItemV : (iItemV * m_ItemLineMax) + iItemH;
        int element = (index < m_ElementNum.num) ? m_ElementList[index] : 0;
        GameSprite2D sprite = RecycleItem(index, iIndex, element, iItemH, iItemV);
        m_ItemIndexList[iIndex] = index;
        iIndex++;
        // iIndex has already been incremented here, so iIndex > m_ItemNum hides the same slots as
        // InitSprite's iIndex + 1 > m_ItemNum.
        sprite.transform.GetComponent<Renderer>().enabled = (iIndex > m_ItemNum) ? false : true;
        if (iIndex >= m_ItemMax.num) {
          iItemH = m_ItemMax.x;
          iItemV = m_ItemMax.y;
          break;
        }
      }
    }

    InitElementIndex();
  }

  //-------------------------------------------------
  public override void SetVisible(bool visible) {
    // 配置されているものも含めて一括で設定.
    if (m_SpriteItemNum > m_ItemNum) {
      for (int i = 0; i < m_SpriteItemNum; i++) {
        // With m_ItemNum 5 and visible true, slots 0 to 4 show and slots from 5 on are hidden.
        bool isVisible = (i < m_ItemNum) ? visible : false;
        m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = isVisible;
        // Every child renderer is first set to the slot's visibility, which would also show
        // plates, marks and prices that should stay hidden; the icon checks below and
        // ResetSlotMarks set those back from their flags.
        foreach (Transform t in m_SpriteItem[i].transform) {
          if (t.GetComponent<Renderer>()) {
            t.GetComponent<Renderer>().enabled = isVisible;
          }
          var icon = t.gameObject.GetComponent<IconBase>();
          if (icon != null) {
            // NewRelease and NewAppear are tested before New because their names also contain
            // "New"; in any other order they would follow the New flag.
            if (t.transform.name.Contains("NewRelease")) {
              bool isEnalbe = isVisible && m_ItemParamVoiceNewReleaseFlag[i];
              icon.SetVisible(isEnalbe);
            } else if (t.transform.name.Contains("NewAppear")) {
              bool isEnalbe = isVisible && m_ItemParamVoiceNewAppearFlag[i];
              icon.SetVisible(isEnalbe);
            } else if (t.transform.name.Contains("New")) {
              bool isEnalbe = isVisible && m_ItemParamVoiceNewFlag[i];
              icon.SetVisible(isEnalbe);
            } else if (t.transform.name.Contains("Sale")) {
              bool isEnalbe = isVisible && m_ItemParamVoiceSaleFlag[i];
              icon.SetVisible(isEnalbe);
            }
          }
        }
        // Runs after the child loop so its per-mark settings override the blanket renderer change.
        ResetSlotMarks(i, isVisible);
      }
    } else {
      for (int i = 0; i < m_SpriteItemNum; i++) {
        bool isVisible = (i < m_ItemNum) ? visible : false;
        m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = isVisible;
        foreach (Transform t in m_SpriteItem[i].transform) {
          if (t.GetComponent<Renderer>()) {
            t.GetComponent<Renderer>().enabled = isVisible;
          }
          var icon = t.gameObject.GetComponent<IconBase>();
          if (icon != null) {
            if (t.transform.name.Contains("NewRelease")) {
              bool isEnalbe = isVisible && m_ItemParamVoiceNewReleaseFlag[i];
              icon.SetVisible(isEnalbe);
            } else if (t.transform.name.Contains("NewAppear")) {
              bool isEnalbe = isVisible && m_ItemParamVoiceNewAppearFlag[i];
              icon.SetVisible(isEnalbe);
            } else if (t.transform.name.Contains("New")) {
              bool isEnalbe = isVisible && m_ItemParamVoiceNewFlag[i];
              icon.SetVisible(isEnalbe);
            } else if (t.transform.name.Contains("Sale")) {
              bool isEnalbe = isVisible && m_ItemParamVoiceSaleFlag[i];
              icon.SetVisible(isEnalbe);
            }
          }
        }
        ResetSlotMarks(i, isVisible);
      }
    }
    // Showing the window puts the cursor back through SetCursor with the stored selection; hiding
    // only disables the cursor renderer.
    if (visible)
      SetCursor(m_SelectCursor);
    else
      m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false;
    m_Visible = visible;
  }

  //-------------------------------------------------
  private void ResetSlotMarks(int i, bool isVisible) {
    m_ItemParamVoiceDisableSprite[i].SetVisible(isVisible && m_DisableItem[i]);
    m_ItemParamVoiceRegulationSprite[i].SetVisible(isVisible && m_ItemParamVoiceRegulationFlag[i]);
    m_ItemParamVoiceCompSprite[i].SetVisible(isVisible && m_EnableCompMarkFlag && m_ItemParamVoiceCompNo[i] > 0);
    int index = m_ItemIndexList[i];
    // As in the grid walk, an index past the element list falls back to voice ID 0.
    int voiceId = (index < m_ElementNum.num) ? m_ElementList[index] : 0;
    bool isHave = MenuServerDataMan.GetComponent().IsHaveVoice(voiceId);
    MenuServerDataMan.ShopItemParam shopData =
        MenuServerDataMan.GetComponent().GetShopItemVoiceData(voiceId);
    bool isVisibleMoney = isVisible && !isHave && (shopData != null) && shopData.m_Money >= 0;
    bool isVisibleGold = isVisible && !isHave && (shopData != null) && shopData.m_Gold >= 0;
    m_ItemParamVoicePriceA[i].SetVisible(isVisibleMoney);
    m_ItemParamVoicePriceKindSpriteA[i].SetVisible(isVisibleMoney);
    m_ItemParamVoicePriceB[i].SetVisible(isVisibleGold);
    m_ItemParamVoicePriceKindSpriteB[i].SetVisible(isVisibleGold);
  }

  //-------------------------------------------------
  public void SetEnableCompMark(bool enable) {
    m_EnableCompMarkFlag = enable;
  }

  //-------------------------------------------------
  public override string GetCursorText() {
    if (m_EnableCursor == false) {
      return String.Empty;
    }
    for (int i = 0; i < m_ItemMax.num; i++) {
      int index = m_ItemIndexList[i];
      int element = (index < m_ElementNum.num) ? m_ElementList[index] : 0;
      int voiceId = element;
      if (m_SelectCursor == voiceId) {
        return m_ItemParamVoiceName[i].GetText();
      }
    }
    return String.Empty;
  }
}
