/*
 * Builds and maintains a grid window listing performances as shop items; it is a MonoBehaviour
 * that extends ItemWindowBase. Initialize creates the GameObject and stores the sprite templates,
 * then InitSprite builds one slot per visible cell, each with a name label, two price labels, two
 * coin icons, a disable plate, regulation and comp marks, and four badge icons. Each slot's
 * display state comes from MenuServerDataMan (ownership and shop data), PerformanceInfo (name and
 * new flag) and RegulationBattleInfo, and is cached in per-slot flag arrays. ChangeSprite and
 * RecycleItem refresh existing slots in place from that data. SetVisible reads the cached flags so
 * each badge reappears only where its flag allows.
 */
using UnityEngine;
public class ItemWindowPerformance : ItemWindowBase{
  /// <summary>
  /// Values double as indexes into m_SpriteInitPerformance through GetSpriteInitIcon: COIN_A is 4,
  /// COIN_B is 5, MARK_REGULATION_USE is 6 and MARK_COMP_ICON is 7. That array therefore needs at
  /// least eight entries.
  /// </summary>
  private enum eIcon{
    TYPE_01,
    TYPE_02,
    TYPE_03,
    TYPE_04,
    TYPE_MAX,
    COIN_A = TYPE_MAX,
    COIN_B,
    COIN_MAX = 2,
    MARK_REGULATION_USE = 6,
    MARK_COMP_ICON,
    MAX, // 最大数
  };
  /// <summary>
  /// Indexes the per-slot offset table built in InitSprite, so the order here must match the order
  /// of that table's rows (NAME is 0 … COMP is 10).
  /// </summary>
  private enum eKind
  {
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
  };
  protected GameSpriteMan.SpriteInit     m_SpriteInitDisableFrame;
  protected GameSpriteMan.SpriteInit[]   m_SpriteInitPerformance;
  protected GameSpriteMan.SpriteInit[]   m_SpriteInitIconNew;
  protected GameSpriteMan.SpriteInit[]   m_SpriteInitIconSale;
  protected GameSpriteMan.SpriteInit[]   m_SpriteInitIconNewRelease;
  protected GameSpriteMan.SpriteInit[]   m_SpriteInitIconNewAppear;
  protected GameFont[]             m_ItemParamPerformanceName;
  protected GameFont[]             m_ItemParamPerformancePriceA;
  protected GameFont[]             m_ItemParamPerformancePriceB;
  protected GameSprite2D[]         m_ItemParamPerformancePriceKindSpriteA;
  protected GameSprite2D[]         m_ItemParamPerformancePriceKindSpriteB;
  protected GameSprite2D[]         m_ItemParamPerformanceDisableSprite;
  protected IconBase[]             m_ItemParamPerformanceNew;
  protected IconBase[]             m_ItemParamPerformanceSale;
  protected IconBase[]             m_ItemParamPerformanceNewRelease;
  protected IconBase[]             m_ItemParamPerformanceNewAppear;
  protected GameSprite2D[]         m_ItemParamPerformanceRegulationSprite;
  protected GameSprite2D[]         m_ItemParamPerformanceCompSprite;
  /// <summary>
  /// When false, comp marks stay hidden even for items whose comp number is above zero. Awake
  /// resets it, and SetEnableCompMark changes it.
  /// </summary>
  protected bool                   m_EnableCompMarkFlag = false;
  /// <summary>
  /// Per-slot caches of each badge's state, indexed by slot rather than by element. SetVisible and
  /// ResetSlotMarks read them so that re-showing the window restores only the marks each slot
  /// earned.
  /// </summary>
  protected bool[]                 m_ItemParamPerformanceNewFlag;
  protected bool[]                 m_ItemParamPerformanceSaleFlag;
  protected bool[]                 m_ItemParamPerformanceNewReleaseFlag;
  protected bool[]                 m_ItemParamPerformanceNewAppearFlag;
  protected bool[]                 m_ItemParamPerformanceRegulationFlag;
  /// <summary>
  /// Comp number per slot. Any value above zero selects the "complete_icon_&lt;n&gt;.png" texture
  /// and makes the slot eligible for a comp mark.
  /// </summary>
  protected int[]                  m_ItemParamPerformanceCompNo;
  //--------------------------------------------------------------.
  // 生成用パラメータ.
  public class CreateParam{
    public GameSpriteMan.SpriteInit       m_SpriteInitBase;
    public GameSpriteMan.SpriteInit       m_SpriteInitDisableFrame;
    public GameSpriteMan.SpriteInit[]     m_SpriteInitPerformance;
    public GameSpriteMan.SpriteInit[]     m_SpriteInitIconNew;
    public GameSpriteMan.SpriteInit[]     m_SpriteInitIconSale;
    public GameSpriteMan.SpriteInit[]     m_SpriteInitIconNewRelease;
    public GameSpriteMan.SpriteInit[]     m_SpriteInitIconNewAppear;
    public Transform                      m_Parent;
    public CsvToArray                     m_CsvToArray;
    public ItemWindowBase.InitParam       m_InitParam;
    public int[]                          m_IDList; // 手動でItemIDを指定する用.
    /// <summary>
    /// Passed together with m_IDList to InitItem.
    /// </summary>
    public int                            m_IDNum;
    public CreateParam(
      GameSpriteMan.SpriteInit      spriteInitBase,
      GameSpriteMan.SpriteInit      spriteInitDisableFrame,
      GameSpriteMan.SpriteInit[]    spriteInitPerformance,
      GameSpriteMan.SpriteInit[]    spriteInitIconNew,
      GameSpriteMan.SpriteInit[]    spriteInitIconSale,
      GameSpriteMan.SpriteInit[]    spriteInitIconNewRelease,
      GameSpriteMan.SpriteInit[]    spriteInitIconNewAppear,
      Transform                     parent,
      CsvToArray                    csvToArray,
      ItemWindowBase.InitParam      initParam,
      int[]                         idList,
      int                           idNum){
      m_SpriteInitBase          = spriteInitBase;
      m_SpriteInitDisableFrame  = spriteInitDisableFrame;
      m_SpriteInitPerformance   = spriteInitPerformance;
      m_SpriteInitIconNew       = spriteInitIconNew;
      m_SpriteInitIconSale      = spriteInitIconSale;
      m_SpriteInitIconNewRelease= spriteInitIconNewRelease;
      m_SpriteInitIconNewAppear = spriteInitIconNewAppear;
      m_Parent                  = parent;
      m_CsvToArray              = csvToArray;
      m_InitParam               = initParam;
      m_IDList                  = idList;
      m_IDNum                   = idNum;
    }
  }
  //--------------------------------------------------------------.
  private void Awake(){
    // Awake runs inside AddComponent, so these defaults are already in place before Initialize
    // configures the window.
    Clear();
    m_SpriteLayer           = GameSpriteMan.eLayer.WINDOW_1;
    m_EnableCompMarkFlag    = false;
  }
  private void Update(){
    // While the global pause is on, neither input nor slot recycling advances.
    if( MonoSingleton<GlobalScriptMan>.instance.IsPause() )return;
    // 入力更新.
    UpdateInput();
    // 再配置.
    UpdateRecycle();
  }
  //--------------------------------------------------------------.
  //--------------------------------------------------------------.
  public static ItemWindowPerformance Initialize(CreateParam createParam){
    GameObject              go = null;
    ItemWindowPerformance   window = null;
    // The GameObject takes its name from the base sprite init. Without a parent it stays at the
    // scene root.
    go = new GameObject( createParam.m_SpriteInitBase.m_Name );
    if( createParam.m_Parent != null ){
      go.transform.parent = createParam.m_Parent;
    }
    window = go.AddComponent<ItemWindowPerformance>();
    // The calls below run in a set order. InitSpriteFix must store the disable-frame and icon
    // templates before InitSprite reads them through GetSpriteInitDisablePlate and
    // GetSpriteInitIcon. InitSprite runs last, after InitItem.
    window.InitDispParam( createParam.m_InitParam );
    // 共通データ作成.
    window.InitSpriteFix( createParam.m_SpriteInitDisableFrame,
                          createParam.m_SpriteInitPerformance,
                          createParam.m_SpriteInitIconNew,
                          createParam.m_SpriteInitIconSale,
                          createParam.m_SpriteInitIconNewRelease,
                          createParam.m_SpriteInitIconNewAppear );
    window.InitItem( createParam.m_IDList, createParam.m_IDNum );
    window.InitSprite(createParam.m_SpriteInitBase);
    // The window is placed at the rect's x and y minus half its width and height. For example, a
    // rect at x 100 with width 40 gives x 80.
    window.SetPosition( createParam.m_SpriteInitBase.m_Rect.x-(createParam.m_SpriteInitBase.m_Rect.width*0.5f),
                        createParam.m_SpriteInitBase.m_Rect.y-(createParam.m_SpriteInitBase.m_Rect.height*0.5f),
                        createParam.m_SpriteInitBase.m_Depth );
    return  window;
  }
  /// <summary>
  /// Rebuilds every slot from scratch. It sizes all per-slot arrays to m_ItemMax.num, walks the
  /// grid row by row, looks up each element's server and catalogue data, and creates the slot
  /// sprite with all of its child labels and icons. It then caches the flags that later visibility
  /// passes depend on.
  /// </summary>
  public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase){
    int element = 0;
    int disp_y = 0;
    int serv_x = 0;
    int idx, idx_item = 0;
    GameSprite2D sprite;
    GameSpriteMan.SpriteInit  si;
    // Stores a new SpriteInit built from the argument, not the caller's reference, as the template
    // GetSpriteInit reads.
    m_SpriteInitBase = new GameSpriteMan.SpriteInit( spriteInitBase );
    m_SpriteParent = new GameObject("SpriteParent");
    m_SpriteParent.transform.parent = this.transform;
    // スプライト作成.
    m_SpriteItemNum = m_ItemMax.num;
    m_SpriteItem    = new GameSprite2D[m_SpriteItemNum];
    m_ElementDataIndexX = new int[MenuCommon.ArraySize( m_ElementNum.num )];
    m_ElementDataIndexY = new int[MenuCommon.ArraySize( m_ElementNum.num )];
    m_DisableItem = new bool[m_SpriteItemNum];
    m_ItemParamPerformanceName = new GameFont[m_SpriteItemNum];
    m_ItemParamPerformancePriceA = new GameFont[m_SpriteItemNum];
    m_ItemParamPerformancePriceB = new GameFont[m_SpriteItemNum];
    m_ItemParamPerformancePriceKindSpriteA = new GameSprite2D[m_SpriteItemNum];
    m_ItemParamPerformancePriceKindSpriteB = new GameSprite2D[m_SpriteItemNum];
    m_ItemParamPerformanceDisableSprite = new GameSprite2D[m_SpriteItemNum];
    m_ItemParamPerformanceNew = new IconBase[m_SpriteItemNum];
    m_ItemParamPerformanceSale = new IconBase[m_SpriteItemNum];
    m_ItemParamPerformanceNewRelease = new IconBase[m_SpriteItemNum];
    m_ItemParamPerformanceNewAppear = new IconBase[m_SpriteItemNum];
    m_ItemParamPerformanceRegulationSprite = new GameSprite2D[m_SpriteItemNum];
    m_ItemParamPerformanceCompSprite = new GameSprite2D[m_SpriteItemNum];
    m_ItemParamPerformanceNewFlag          = new bool[m_SpriteItemNum];
    m_ItemParamPerformanceSaleFlag         = new bool[m_SpriteItemNum];
    m_ItemParamPerformanceNewReleaseFlag   = new bool[m_SpriteItemNum];
    m_ItemParamPerformanceNewAppearFlag    = new bool[m_SpriteItemNum];
    m_ItemParamPerformanceRegulationFlag   = new bool[m_SpriteItemNum];
    m_ItemParamPerformanceCompNo           = new int[m_SpriteItemNum];
    element = 0;
    idx_item = 0;
    for( disp_y=0; disp_y<m_ItemMax.y; ++disp_y ){
      for( serv_x=0; serv_x<m_ItemMax.x; ++serv_x ){
        // The list is walked row-major, as in ChangeSprite. For example, with m_ItemLineMax 3,
        // serv_x 1 and disp_y 2, the index is 2*3+1 = 7.
        idx = (disp_y*m_ItemLineMax)+serv_x;
        // Cells past the end of the element list get element 0. That ID still goes through the
        // lookups below, and the resulting null data yields the "DisableData" name and "----"
        // prices.
        element = (idx<m_ElementNum.num) ? m_ElementList[idx] : 0;
        int         perfId      = element;
        // 存在確認.
        bool hasPerformance     = MenuServerDataMan.GetComponent().IsHavePerformance( perfId );
        PerformanceInfoData perfData  = MonoSingleton<PerformanceInfo>.instance.GetData( perfId );
        MenuServerDataMan.ShopItemParam shopPerfData = MenuServerDataMan.GetComponent().GetShopItemPerformanceData( perfId );
        // A slot is disabled only when the performance is not owned, shop data exists, and both
        // prices are zero or less. For example, Money 0 and Gold 0 disables it, while Money 0 and
        // Gold 50 does not.
        m_DisableItem[idx_item] = !hasPerformance && (shopPerfData != null) && (shopPerfData.m_Money <= 0) && (shopPerfData.m_Gold <= 0) ? true : false;
        // スプライト作成.
        sprite = CreateSprite( idx_item, element, serv_x, disp_y );
        m_ItemIndexList[idx_item] = idx;
        // Slots beyond m_ItemNum are created but hidden. With m_ItemNum 5, idx_item 5 gives 6 > 5,
        // so the slot is hidden.
        bool is_disp = ( idx_item + 1 > m_ItemNum ) ? false : true;
        sprite.transform.GetComponent<Renderer>().enabled = is_disp;
        // Offsets are fractions of the item size, except REGULATION's fixed y of -8. With
        // m_ItemSize.x 200, NAME sits at x -76. More negative z values place the badges and marks
        // in front of the labels.
        Vector3[]  pos = new Vector3[]{
          new Vector3( m_ItemSize.x * -0.38f, m_ItemSize.y * -0.35f, -1.0f ),   // NAME.
          new Vector3( m_ItemSize.x *  0.14f, m_ItemSize.y *  0.00f, -1.0f ),   // PRICE_A.
          new Vector3( m_ItemSize.x *  0.39f, m_ItemSize.y *  0.00f, -1.0f ),   // PRICE_B.
          new Vector3( m_ItemSize.x *  0.10f, m_ItemSize.y *  0.15f, -1.0f ),   // ICON_PRICE_KIND_A.
          new Vector3( m_ItemSize.x *  0.35f, m_ItemSize.y *  0.15f, -1.0f ),   // ICON_PRICE_KIND_B.
          new Vector3( m_ItemSize.x * -0.40f, m_ItemSize.y * -0.40f, -1.2f ),   // NEW.
          new Vector3( m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.2f ),    // SALE.
          new Vector3( m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.2f ),    // NEW_RELEASE.
          new Vector3( m_ItemSize.x * -0.41f, m_ItemSize.y * -0.34f, -1.7f ),    // NEW_APPEAR.
          new Vector3( m_ItemSize.x *  0.00f, -8.00f, -2.7f ),   // REGULATION.
          new Vector3( m_ItemSize.x * -0.43f, m_ItemSize.y *  0.28f, -2.7f ),   // COMP.
        };
        // Every label and icon below is attached to this slot sprite, so each one moves with its
        // slot when it is recycled.
        Transform baseObj = m_SpriteItem[idx_item].transform;
        float             fontSize = 0.55f;
        // 名前.
        int  k            = (int)eKind.NAME;
        int  iconIdx      = 0;
        string name       = (perfData != null) ? perfData.m_Name : "DisableData";
        m_ItemParamPerformanceName[idx_item] = CreateFont( name, baseObj, pos[k].x, pos[k].y, pos[k].z, fontSize, (int)m_SpriteLayer, is_disp );
        // 所持金額.
        k       = (int)eKind.PRICE_A;
        iconIdx = (int)eIcon.COIN_A;
        // A missing shop entry gives -1, which prints as "----". The price visibility check
        // further down hides such labels anyway.
        int priceA      = (shopPerfData != null) ? shopPerfData.m_Money : -1;
        string strPriceA   = (priceA>=0) ? priceA.ToString() : "----";
        m_ItemParamPerformancePriceA[idx_item] = CreateFont( strPriceA, baseObj, pos[k].x, pos[k].y, pos[k].z, fontSize, (int)m_SpriteLayer, is_disp );
        // 所持金額.
        k       = (int)eKind.PRICE_B;
        iconIdx = (int)eIcon.COIN_B;
        int priceB      = (shopPerfData != null) ? shopPerfData.m_Gold : -1;
        string strPriceB   = (priceB>=0) ? priceB.ToString() : "----";
        m_ItemParamPerformancePriceB[idx_item] = CreateFont( strPriceB, baseObj, pos[k].x, pos[k].y, pos[k].z, fontSize, (int)m_SpriteLayer, is_disp );
        // 価格種別A.
        k       = (int)eKind.ICON_PRICE_KIND_A;
        iconIdx = (int)eIcon.COIN_A;
        si = GetSpriteInitIcon( iconIdx );
        m_ItemParamPerformancePriceKindSpriteA[idx_item] = CreateSprite( si, baseObj, pos[k].x, pos[k].y, pos[k].z, 1.0f, (int)m_SpriteLayer, is_disp );
        // 価格種別B.
        k       = (int)eKind.ICON_PRICE_KIND_B;
        iconIdx = (int)eIcon.COIN_B;
        si = GetSpriteInitIcon( iconIdx );
        m_ItemParamPerformancePriceKindSpriteB[idx_item] = CreateSprite( si, baseObj, pos[k].x, pos[k].y, pos[k].z, 1.0f, (int)m_SpriteLayer, is_disp );
        // 使用不可スプライト.
        si = GetSpriteInitDisablePlate(serv_x, disp_y);
        // The plate is created under m_SpriteParent and then reparented to the slot, so it follows
        // the slot like the other children.
        m_ItemParamPerformanceDisableSprite[idx_item] = MonoSingleton<GameSpriteMan>.instance.Create( si, GameSpriteMan.eOriginMode.CENTER, m_SpriteParent.transform );
        m_ItemParamPerformanceDisableSprite[idx_item].SetLayer( m_SpriteLayer );
        m_ItemParamPerformanceDisableSprite[idx_item].transform.parent = baseObj;
        m_ItemParamPerformanceDisableSprite[idx_item].SetVisible( (m_DisableItem[idx_item])?true:false );
        // レギュレーション用.
        k       = (int)eKind.REGULATION;
        iconIdx = (int)eIcon.MARK_REGULATION_USE;
        // The regulation flag is cached so SetVisible and ResetSlotMarks can restore the mark
        // without querying RegulationBattleInfo again.
        bool isContainConditionPerformance  = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionPerformance( perfId );
        m_ItemParamPerformanceRegulationFlag[idx_item] = isContainConditionPerformance;
        si = GetSpriteInitIcon( iconIdx );
        m_ItemParamPerformanceRegulationSprite[idx_item] = CreateSprite( si, baseObj, pos[k].x, pos[k].y, pos[k].z, 1.0f, (int)m_SpriteLayer, is_disp );
        m_ItemParamPerformanceRegulationSprite[idx_item].transform.parent = baseObj;
        m_ItemParamPerformanceRegulationSprite[idx_item].SetVisible( (m_ItemParamPerformanceRegulationFlag[idx_item])?true:false );
        // コンプマーク用.
        k       = (int)eKind.COMP;
        iconIdx = (int)eIcon.MARK_COMP_ICON;
        int compNo  = MonoSingleton<RegulationBattleInfo>.instance.GetCompMarkNo( MenuServerDataMan.eItemKind.PERFORMANCE, perfId );
        m_ItemParamPerformanceCompNo[idx_item] = compNo;
        si = GetSpriteInitIcon( iconIdx );
        m_ItemParamPerformanceCompSprite[idx_item] = CreateSprite( si, baseObj, pos[k].x, pos[k].y, pos[k].z, 1.0f, (int)m_SpriteLayer, is_disp );
        m_ItemParamPerformanceCompSprite[idx_item].transform.parent = baseObj;
        // The comp mark needs both the window-wide switch and a comp number above zero.
        bool isCompSpriteVisible  = ( m_EnableCompMarkFlag && compNo > 0 )?true:false;
        m_ItemParamPerformanceCompSprite[idx_item].SetVisible( isCompSpriteVisible );
        // The texture is swapped whenever compNo is above zero, even while the mark is hidden.
        // Turning the switch on later then shows the correct image. For example, compNo 3 loads
        // "complete_icon_3.png".
        if( compNo > 0 ){
          string  path = "Ui/Textures/Icon/new_mark";
          string  texName = "complete_icon_" + compNo + ".png";
          m_ItemParamPerformanceCompSprite[idx_item].ChangeSpriteTexture( path, texName, false );
        }
        // NEW表示.
        k       = (int)eKind.NEW;
        iconIdx = 0;
        // Slots with no catalogue data never show the NEW badge.
        bool new_flag = ( perfData != null ) ? perfData.m_NewFlag : false;
        m_ItemParamPerformanceNewFlag[idx_item] = new_flag;
        // Badges are IconBase objects, not plain sprites. Their position is converted through
        // GameScreenMan.GetDistance2D, while labels and coin icons receive the raw offsets.
        m_ItemParamPerformanceNew[idx_item] = IconBase.Initialize( m_SpriteInitBase, baseObj, m_SpriteInitIconNew, iconIdx );
        bool disp_new = is_disp && ( (new_flag)?true:false );
        m_ItemParamPerformanceNew[idx_item].SetVisible( disp_new );
        m_ItemParamPerformanceNew[idx_item].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetDistance2D(
                                  pos[k].x,
                                  pos[k].y,
                                  pos[k].z );
        m_ItemParamPerformanceNew[idx_item].SetLayer( (int)m_SpriteLayer );
        // 3/24 gives a frame time of 0.125. The NewAppear badge below uses 0.1 instead.
        m_ItemParamPerformanceNew[idx_item].StartAnime( 3.0f / 24.0f );
        // SetVisible finds badges by substring matches on these names, so renaming them changes
        // which flag controls each badge.
        m_ItemParamPerformanceNew[idx_item].name = "IconNew_" + disp_y + "_" + serv_x;
        // Sale表示.
        k       = (int)eKind.SALE;
        iconIdx = 0;
        // The shop m_Sale code chooses one badge: 1 is Sale, 2 is NewRelease and 3 is NewAppear. A
        // badge shows only when the item is not owned and shop data exists.
        bool is_sale = ( !hasPerformance && (shopPerfData != null) && (shopPerfData.m_Sale == 1 ) ) ? true : false;
        m_ItemParamPerformanceSaleFlag[idx_item] = is_sale;
        m_ItemParamPerformanceSale[idx_item] = IconBase.Initialize(m_SpriteInitBase, baseObj, m_SpriteInitIconSale, iconIdx );
        bool disp_sale = is_disp && (is_sale)?true:false;
        m_ItemParamPerformanceSale[idx_item].SetVisible( disp_sale );
        m_ItemParamPerformanceSale[idx_item].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetDistance2D(
                                  pos[k].x,
                                  pos[k].y,
                                  pos[k].z );
        m_ItemParamPerformanceSale[idx_item].SetLayer( (int)m_SpriteLayer );
        m_ItemParamPerformanceSale[idx_item].StartAnime( 3.0f / 24.0f );
        m_ItemParamPerformanceSale[idx_item].name = "IconSale_" + disp_y + "_" + serv_x;
        // NewRelease表示.
        k       = (int)eKind.NEW_RELEASE;
        iconIdx = 0;
        bool is_new_release = ( !hasPerformance && (shopPerfData != null) && (shopPerfData.m_Sale == 2) ) ? true : false;
        m_ItemParamPerformanceNewReleaseFlag[idx_item] = is_new_release;
        m_ItemParamPerformanceNewRelease[idx_item] = IconBase.Initialize(m_SpriteInitBase, baseObj, m_SpriteInitIconNewRelease, iconIdx );
        bool disp_new_release = is_disp && (is_new_release)?true:false;
        m_ItemParamPerformanceNewRelease[idx_item].SetVisible( disp_new_release );
        m_ItemParamPerformanceNewRelease[idx_item].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetDistance2D(
                                  pos[k].x,
                                  pos[k].y,
                                  pos[k].z );
        m_ItemParamPerformanceNewRelease[idx_item].SetLayer( (int)m_SpriteLayer );
        m_ItemParamPerformanceNewRelease[idx_item].StartAnime( 3.0f / 24.0f );
        m_ItemParamPerformanceNewRelease[idx_item].name = "IconNewRelease_" + disp_y + "_" + serv_x;
        // NewAppear表示.
        k       = (int)eKind.NEW_APPEAR;
        iconIdx = 0;
        bool is_new_appear = ( !hasPerformance && (shopPerfData != null) && (shopPerfData.m_Sale == 3) ) ? true : false;
        m_ItemParamPerformanceNewAppearFlag[idx_item] = is_new_appear;
        m_ItemParamPerformanceNewAppear[idx_item] = IconBase.Initialize(m_SpriteInitBase, baseObj, m_SpriteInitIconNewAppear, iconIdx );
        bool disp_new_appear = is_disp && (is_new_appear)?true:false;
        m_ItemParamPerformanceNewAppear[idx_item].SetVisible( disp_new_appear );
        m_ItemParamPerformanceNewAppear[idx_item].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetDistance2D(
                                  pos[k].x,
                                  pos[k].y,
                                  pos[k].z );
        m_ItemParamPerformanceNewAppear[idx_item].SetLayer( (int)m_SpriteLayer );
        m_ItemParamPerformanceNewAppear[idx_item].StartAnime( 0.1f );
        m_ItemParamPerformanceNewAppear[idx_item].name = "IconNewAppear_" + disp_y + "_" + serv_x;
        // 価格表示.
        bool is_sale_present = (hasPerformance) ? false : true;
        bool disp_price_A = ( shopPerfData != null ) && ( shopPerfData.m_Money >= 0) ? is_sale_present : false;
        m_ItemParamPerformancePriceA[idx_item].SetVisible( disp_price_A );
        m_ItemParamPerformancePriceKindSpriteA[idx_item].SetVisible( disp_price_A );
        bool disp_price_B = ( shopPerfData != null ) && ( shopPerfData.m_Gold >= 0) ? is_sale_present : false;
        m_ItemParamPerformancePriceB[idx_item].SetVisible( disp_price_B );
        m_ItemParamPerformancePriceKindSpriteB[idx_item].SetVisible( disp_price_B );
        // カウント.
        idx_item++;
        // Once m_ItemMax.num slots exist, both loop counters are pushed to their limits before the
        // break, so the outer loop ends too.
        if( idx_item >= m_ItemMax.num ){
          serv_x = m_ItemMax.x; disp_y = m_ItemMax.y; break;
        }
      }
    }
    // This runs after every slot has its m_ItemIndexList entry.
    InitElementIndex();
	}
  //--------------------------------------------------------------.
  public void InitSpriteFix(
    GameSpriteMan.SpriteInit     spriteInitDisableFrame,
    GameSpriteMan.SpriteInit[]   spriteInitPerformance,
    GameSpriteMan.SpriteInit[]   spriteInitIconNew,
    GameSpriteMan.SpriteInit[]   spriteInitIconSale,
    GameSpriteMan.SpriteInit[]   spriteInitIconNewRelease,
    GameSpriteMan.SpriteInit[]   spriteInitIconNewAppear
  ){
    m_SpriteInitDisableFrame    = spriteInitDisableFrame;
    m_SpriteInitPerformance     = spriteInitPerformance;
    m_SpriteInitIconNew         = spriteInitIconNew;
    m_SpriteInitIconSale        = spriteInitIconSale;
    m_SpriteInitIconNewRelease  = spriteInitIconNewRelease;
    m_SpriteInitIconNewAppear   = spriteInitIconNewAppear;
  }
  //--------------------------------------------------------------.
  protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV){
    GameSpriteMan.SpriteInit si;
    si = new GameSpriteMan.SpriteInit();
    Vector3 pos = GetSpritePos(iItemH, iItemV);
    si.m_Rect = m_SpriteInitBase.m_Rect;
    si.m_Rect.x = pos.x;
    si.m_Rect.y = pos.y;
    si.m_Depth = 0.0f;
    si.m_Tex = m_SpriteInitBase.m_Tex;
    si.m_TexUv = m_SpriteInitBase.m_TexUv;
    si.m_Rot = m_SpriteInitBase.m_Rot;
    si.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;
    return si;
  }
  //--------------------------------------------------------------.
  protected virtual GameSpriteMan.SpriteInit GetSpriteInitDisablePlate(int iItemH, int iItemV){
    GameSpriteMan.SpriteInit si;
    si = new GameSpriteMan.SpriteInit();
    Vector3 pos = GetSpritePos(iItemH, iItemV);
    si.m_Rect = m_SpriteInitDisableFrame.m_Rect;
    si.m_Rect.x = pos.x;
    si.m_Rect.y = pos.y;
    si.m_Depth = -1.5f;
    si.m_Tex = m_SpriteInitDisableFrame.m_Tex;
    si.m_TexUv = m_SpriteInitDisableFrame.m_TexUv;
    si.m_Rot = m_SpriteInitDisableFrame.m_Rot;
    si.m_Name = "SpriteDisablePlate";
    return si;
  }
  //--------------------------------------------------------------.
  protected virtual GameSpriteMan.SpriteInit GetSpriteInitIcon( int kind ){
    GameSpriteMan.SpriteInit si;
    si = new GameSpriteMan.SpriteInit();
    Vector3 pos = GetSpritePos(0, 0);
    si.m_Rect = m_SpriteInitPerformance[kind].m_Rect;
    si.m_Rect.x = pos.x;
    si.m_Rect.y = pos.y;
    si.m_Depth = 0.0f;
    si.m_Tex = m_SpriteInitPerformance[kind].m_Tex;
    si.m_TexUv = m_SpriteInitPerformance[kind].m_TexUv;
    si.m_Rot = m_SpriteInitPerformance[kind].m_Rot;
    si.m_Name = "SpriteItem_Icon";
    return si;
  }
  //--------------------------------------------------------------.
  protected override GameSprite2D RecycleItem( int elementIndex, int iIndex, int element, int iItemH, int iItemV){
    int             iItemID     = element;
    // IDs below 1 skip every lookup and are treated as not owned, with no catalogue or shop data.
    bool            hasPerformance     = ( iItemID >= 1 )
                                       ? MenuServerDataMan.GetComponent().IsHavePerformance(iItemID)
                                       : false;
    PerformanceInfoData   perfData   = ( iItemID >= 1 ) 
                                       ? MonoSingleton<PerformanceInfo>.instance.GetData(iItemID)
                                       : null;
    MenuServerDataMan.ShopItemParam shopPerfData = ( iItemID >= 1 )
                                         ? MenuServerDataMan.GetComponent().GetShopItemPerformanceData(iItemID)
                                         : null;
    m_DisableItem[iIndex] = !hasPerformance && (shopPerfData != null) && (shopPerfData.m_Money <= 0) && (shopPerfData.m_Gold <= 0) ? true : false;
    // The disabled flag is stored before ChangeSprite on the base is called.
    GameSprite2D sprite = ChangeSprite( iIndex, iItemID, iItemH, iItemV );
    string  strName    = (perfData != null) ? perfData.m_Name : "DisableData";
    int     priceA     = (shopPerfData != null) ? shopPerfData.m_Money : -1;
    int     priceB     = (shopPerfData != null) ? shopPerfData.m_Gold : -1;
    string  strPriceA   = (priceA>=0) ? priceA.ToString() : "----";
    string  strPriceB   = (priceB>=0) ? priceB.ToString() : "----";
    m_ItemParamPerformanceName[iIndex].SetText( strName );
    m_ItemParamPerformancePriceA[iIndex].SetText( strPriceA );
    m_ItemParamPerformancePriceB[iIndex].SetText( strPriceB );
    // 使用不可スプライト.
    m_ItemParamPerformanceDisableSprite[iIndex].SetVisible( (m_DisableItem[iIndex])?true:false );
    // NEW表示.
    bool new_flag = ( perfData != null )? perfData.m_NewFlag : false;
    m_ItemParamPerformanceNewFlag[iIndex] = new_flag;
    // Unlike InitSprite, these badge calls do not check whether the slot is within m_ItemNum.
    // ChangeSprite then hides out-of-range slots through the renderer.
    m_ItemParamPerformanceNew[iIndex].SetVisible( (new_flag)?true:false );
    // Sale表示.
    bool is_sale = ( !hasPerformance && (shopPerfData != null) && (shopPerfData.m_Sale == 1 ) ) ? true : false;
    m_ItemParamPerformanceSaleFlag[iIndex] = is_sale;
    m_ItemParamPerformanceSale[iIndex].SetVisible( (is_sale)?true:false );
    // NewRelease表示.
    bool is_new_release = ( !hasPerformance && (shopPerfData != null) && (shopPerfData.m_Sale == 2 ) ) ? true : false;
    m_ItemParamPerformanceNewReleaseFlag[iIndex] = is_new_release;
    m_ItemParamPerformanceNewRelease[iIndex].SetVisible( (is_new_release)?true:false );
    // NewAppear表示.
    bool is_new_appear = ( !hasPerformance && (shopPerfData != null) && (shopPerfData.m_Sale == 3 ) ) ? true : false;
    m_ItemParamPerformanceNewAppearFlag[iIndex] = is_new_appear;
    m_ItemParamPerformanceNewAppear[iIndex].SetVisible( (is_new_appear)?true:false );
    // レギュレーション用.
    bool isContainConditionPerformance  = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionPerformance( iItemID );
    m_ItemParamPerformanceRegulationFlag[iIndex] = isContainConditionPerformance;
    m_ItemParamPerformanceRegulationSprite[iIndex].SetVisible( (isContainConditionPerformance)?true:false );
    // コンプマーク表示.
    int     compNo      = MonoSingleton<RegulationBattleInfo>.instance.GetCompMarkNo( MenuServerDataMan.eItemKind.PERFORMANCE, iItemID );
    // The same rule as at creation. A comp number only becomes visible while the window-wide
    // switch is on.
    bool    visibleComp = m_EnableCompMarkFlag && (compNo>0) ? true : false;
    m_ItemParamPerformanceCompNo[iIndex] = compNo;
    m_ItemParamPerformanceCompSprite[iIndex].SetVisible( visibleComp );
    if( compNo > 0 ){
      string  path = "Ui/Textures/Icon/new_mark";
      string  name = "complete_icon_" + compNo + ".png";
      m_ItemParamPerformanceCompSprite[iIndex].ChangeSpriteTexture( path, name, false );
    }
    // 価格表示.
    bool is_sale_present = (hasPerformance) ? false : true;
    // This follows the same non-negative price and not-owned rule as InitSprite.
    bool disp_price_A = ( shopPerfData != null ) && ( shopPerfData.m_Money >= 0) ? is_sale_present : false;
    m_ItemParamPerformancePriceA[iIndex].SetVisible( disp_price_A );
    m_ItemParamPerformancePriceKindSpriteA[iIndex].SetVisible( disp_price_A );
    bool disp_price_B = ( shopPerfData != null ) && ( shopPerfData.m_Gold >= 0) ? is_sale_present : false;
    m_ItemParamPerformancePriceB[iIndex].SetVisible( disp_price_B );
    m_ItemParamPerformancePriceKindSpriteB[iIndex].SetVisible( disp_price_B );
    return  sprite;
  }
  //--------------------------------------------------------------.
  public override void ChangeSprite(){
    int element = 0;
    int serv_y = 0, serv_x = 0;
    int idx, idx_item = 0;
    // The element index arrays are resized to the current element count before InitElementIndex
    // refills them.
    m_ElementDataIndexX = new int[MenuCommon.ArraySize( m_ElementNum.num )];
    m_ElementDataIndexY = new int[MenuCommon.ArraySize( m_ElementNum.num )];
    element = 0;
    serv_y = 0;
    idx_item = 0;
    for( serv_y=0; serv_y<m_ItemMax.y; ++serv_y ){
      for( serv_x=0; serv_x<m_ItemMax.x; ++serv_x ){
        idx = (serv_y ) * m_ItemLineMax + serv_x;
        element = (idx<m_ElementNum.num) ? m_ElementList[idx] : 0;
        // スプライト作成.
        GameSprite2D sprite = RecycleItem( idx, idx_item, element, serv_x, serv_y );
        m_ItemIndexList[idx_item] = idx;
        idx_item++;
        // idx_item has already been incremented, so "> m_ItemNum" hides the same slots as
        // InitSprite's "idx_item + 1 > m_ItemNum".
        sprite.transform.GetComponent<Renderer>().enabled = ( idx_item > m_ItemNum ) ? false : true;
        if( idx_item >= m_ItemMax.num ){
          serv_x = m_ItemMax.x; serv_y = m_ItemMax.y; break;
        }
      }
    }
    InitElementIndex();
  }
  //--------------------------------------------------------------.
  public override void SetVisible(bool visible){
    if( m_SpriteItemNum > m_ItemNum ){
      for( int i=0; i<m_SpriteItemNum; ++i ){
        bool disp = ( i < m_ItemNum ) ? visible : false;
        m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = disp;
        // Each direct child of the slot first gets the slot's plain visibility. IconBase children
        // are then reduced to their own flag.
        foreach( Transform tf in m_SpriteItem[i].transform ){
          if( tf.GetComponent<Renderer>() ){
            tf.GetComponent<Renderer>().enabled = disp;
          }
          IconBase iconBase = tf.gameObject.GetComponent<IconBase>();
          if( iconBase != null ){
            // "NewRelease" and "NewAppear" must be tested before "New", because both of those
            // names also contain "New".
            if( tf.transform.name.Contains("NewRelease") ){
              bool disp_new_release = disp && m_ItemParamPerformanceNewReleaseFlag[i];
              iconBase.SetVisible( disp_new_release );
            }else if( tf.transform.name.Contains("NewAppear") ){
              bool disp_new_appear = disp && m_ItemParamPerformanceNewAppearFlag[i];
              iconBase.SetVisible( disp_new_appear );
            }else if( tf.transform.name.Contains("New") ){
              bool disp_new = disp && m_ItemParamPerformanceNewFlag[i];
              iconBase.SetVisible( disp_new );
            }else if( tf.transform.name.Contains("Sale") ){
              bool disp_sale = disp && m_ItemParamPerformanceSaleFlag[i];
              iconBase.SetVisible( disp_sale );
            }
          }
        }
        // The blanket renderer toggle above also turned on the plate, the marks and the prices.
        // This call re-applies their conditions.
        ResetSlotMarks( i, disp );
      }
    }else{
      for( int i=0; i<m_SpriteItemNum; ++i ){
        bool is_disp = ( i < m_ItemNum ) ? visible : false;
        m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = is_disp;
        foreach( Transform tf in m_SpriteItem[i].transform ){
          if( tf.GetComponent<Renderer>() ){
            tf.GetComponent<Renderer>().enabled = is_disp;
          }
          IconBase iconBase = tf.gameObject.GetComponent<IconBase>();
          if( iconBase != null ){
            if( tf.transform.name.Contains("NewRelease") ){
              bool disp_new_release = is_disp && m_ItemParamPerformanceNewReleaseFlag[i];
              iconBase.SetVisible( disp_new_release );
            }else if( tf.transform.name.Contains("NewAppear") ){
              bool disp_new_appear = is_disp && m_ItemParamPerformanceNewAppearFlag[i];
              iconBase.SetVisible( disp_new_appear );
            }else if( tf.transform.name.Contains("New") ){
              bool disp_new = is_disp && m_ItemParamPerformanceNewFlag[i];
              iconBase.SetVisible( disp_new );
            }else if( tf.transform.name.Contains("Sale") ){
              bool disp_sale = is_disp && m_ItemParamPerformanceSaleFlag[i];
              iconBase.SetVisible( disp_sale );
            }
          }
        }
        ResetSlotMarks( i, is_disp );
      }
    }
    // Showing the window re-places the cursor at m_SelectCursor. Hiding it only turns off the
    // cursor renderer, if a cursor exists.
    if( visible ){
      SetCursor( m_SelectCursor );
    }else if( m_SpriteCursor ){
      m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false;
    }
    m_Visible = visible;
  }
  //--------------------------------------------------------------.
  private void ResetSlotMarks( int i, bool disp ){
    m_ItemParamPerformanceDisableSprite[i].SetVisible( disp && m_DisableItem[i] );
    m_ItemParamPerformanceRegulationSprite[i].SetVisible( disp && m_ItemParamPerformanceRegulationFlag[i] );
    m_ItemParamPerformanceCompSprite[i].SetVisible( disp && m_EnableCompMarkFlag && m_ItemParamPerformanceCompNo[i] > 0 );
    int idx     = m_ItemIndexList[i];
    int perfId  = idx < m_ElementNum.num ? m_ElementList[idx] : 0;
    bool hasPerformance = ( perfId >= 1 ) ? MenuServerDataMan.GetComponent().IsHavePerformance( perfId ) : false;
    MenuServerDataMan.ShopItemParam shopPerfData = ( perfId >= 1 ) ? MenuServerDataMan.GetComponent().GetShopItemPerformanceData( perfId ) : null;
    // Same rule as at creation: shown only when the slot is displayed, the item is not owned, shop
    // data exists and the price is non-negative.
    bool disp_price_A = disp && !hasPerformance && ( shopPerfData != null ) && ( shopPerfData.m_Money >= 0 );
    bool disp_price_B = disp && !hasPerformance && ( shopPerfData != null ) && ( shopPerfData.m_Gold >= 0 );
    m_ItemParamPerformancePriceA[i].SetVisible( disp_price_A );
    m_ItemParamPerformancePriceKindSpriteA[i].SetVisible( disp_price_A );
    m_ItemParamPerformancePriceB[i].SetVisible( disp_price_B );
    m_ItemParamPerformancePriceKindSpriteB[i].SetVisible( disp_price_B );
  }
  //--------------------------------------------------------------.
  public void SetEnableCompMark( bool enable ){
    // This only takes effect at the next InitSprite, ChangeSprite, RecycleItem or SetVisible pass,
    // because visibility is computed there.
    m_EnableCompMarkFlag = enable;
  }
  //--------------------------------------------------------------.
  public override string GetCursorText(){
    if( !m_EnableCursor ){
      return string.Empty;
    }
    for( int i=0; i<m_ItemMax.num; ++i ){
      int idx     = m_ItemIndexList[i];
      int element = idx < m_ElementNum.num ? m_ElementList[idx] : 0;
      int perfId  = element;
      // m_SelectCursor is compared against an element ID, not a slot index.
      if( m_SelectCursor == perfId ){
        return m_ItemParamPerformanceName[i].GetText();
      }
    }
    return  string.Empty;
  }
}
