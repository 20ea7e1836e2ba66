#if DEBUG_MODE || CBT_MODE || DEBUG_ERROR_POPUP||(UNITY_EDITOR&&COMPARTITION_C || BROWSER_GL) || REVIEW_MODE
#define DEBUG
#else
#define RELEASE
#endif


using UnityEngine;



public class TabItemSelect : MonoBehaviour {
  private const int ITEM_EFFECT_MAX = 6;


  public enum eCondition {
    BACK_SCENE,           // 前シーンバック.
    CHANGE_PROCESS,       // プロセス遷移.
    SELECT_ITEM,          // 消費アイテム選択.
    BUY_ITEM,             // アイテム購入.
    USE_ITEM,             // アイテム使用.
    NO_USE_ITEM,          // アイテム使用できず.
    USE_ITEM_SKILL_COUNT_UP,   // アイテム使用でスキルカウントアップ.
    USE_ITEM_SKILL_DISCIPLINE, // アイテム使用でスキル上限アップ.
    USE_ITEM_TAG_BONUS_SELECT, // アイテム使用でタイトルボーナスガチャ選択.
    USE_ITEM_PLAY_GACHA, // アイテム使用でガチャ
    USE_ITEM_CHANGE_WALLPAPER, //アイテム使用で背景変更
    SELL_ITEM,            // アイテム売却.
    PLAY_PURCHASE,        // 購入したよで実際に購入.

    MAX,
    NULL = -1,
  }


  public enum eProcess
  {
    WAIT_EFFECT,    // 演出待ち
    SELECT_ITEM,    // アイテム選択.
    CONFIRM_BUY,    // アイテム購入確認.
    CONFIRM_USE,    // アイテム使用確認.
    SELECT_SELL,    // アイテム売却確認.

    MAX,
    NULL = -1,
  }


  private enum eClip
  {
    WINDOW_CAMERA_1,
    WINDOW_CAMERA_2,

    MAX,
    NULL = -1,
  }


  private enum eLayout
  {
    START = 0,

    WindowBase = START,
    ItemWindow_SelectItem,
    PlateOnSelectItem,
    ScrollButton_SelectItem,

    MAX,
    NULL = -1,
  }


  private enum eSprite
  {
    WindowBase,

    MAX,
    NULL = -1,
  }


  private enum eWindow
  {
    SELECT_ITEM,

    MAX,
    NULL = -1,
  }


  private enum eScrollButton
  {
    SELECT_ITEM_SCROLL,

    MAX,
    NULL = -1,
  }


  private enum eSwipe
  {
    SCROLL_ITEM_WINDOW,   // アイテムウィンドウ.

    MAX,
    NULL = -1,
  }


  private enum eConfirmItemWindow
  {
    BUY_ITEM,
    USE_ITEM,

    MAX,
    NULL = -1,
  }

  //ユーザ情報軍の外部公開データ.
  public class ConnectData
  {
    public bool m_InputEnable;  //親シーンの入力.

    public eProcess m_Process;  //プロセス.
    public eCondition m_Condition;  //条件.

    public bool m_EnableControl3D;  //3Dモデルのコントロールが有効か.
    public bool m_DisableParentInput;   // 親シーンからの入力無効.

    public int m_SelectItem;      // 選択アイテム.

    public int m_BuyShopItemID;   // 購入した来るアイテムID.
    public int m_BuyItemNum;      // 購入したアイテム個数.

    public int m_UseItemID;       // 使用したアイテムID.
    public int m_UseItemNum;      // 使用したアイテム個数.

    public int m_SellItemID;      // 売却したアイテムID.
    public int m_SellItemNum;     // 売却したアイテム個数.

    public ConnectData()
    {
      Clear();

      m_SelectItem = 0;

      m_BuyShopItemID = 0;
      m_BuyItemNum = 0;

      m_UseItemID = 0;
      m_UseItemNum = 1;   // 初期所有数は1.

      m_SellItemID = 0;
      m_SellItemNum = 0;
    }


    public void Clear()
    {
      m_InputEnable = false;

      m_Process = eProcess.NULL;
      m_Condition = eCondition.NULL;

      m_EnableControl3D = false;
      m_DisableParentInput = false;
    }


    public void Set(bool input, eProcess proc, int item)
    {
      m_InputEnable = input;

      m_Process = proc;
      m_SelectItem = item;
    }
  }


	[SerializeField] private TextAsset m_SpriteLayout = null;             // スプライトレイアウトテーブル.
	[SerializeField] private TextAsset m_IconItemSpriteLayout = null;     // スプライトレイアウトテーブル.
	[SerializeField] private TextAsset m_ItemWindowShopIconLayout = null; // スプライトレイアウトテーブル.
	[SerializeField] private TextAsset m_IconSaleSpriteLayout = null;     // スプライトレイアウトテーブル.
  [SerializeField] private TextAsset m_IconNewReleaseSpriteLayout = null;     // スプライトレイアウトテーブル.
	[SerializeField] private TextAsset m_ScrollButtonSpriteLayout = null; // スプライトレイアウトテーブル.

  [SerializeField] private GameObject m_WindowConfirmItemPrefab = null; // アイテム購入確認/使用確認ウィンドウのプレハブ.
  [SerializeField] private GameObject m_WindowSellItemPrefab = null;    // アイテム売却ウィンドウ.

  private GameObject m_Gui;
  private GameObject m_Btn;

  private GameSpriteMan.SpriteInit[] m_SpriteInit;  // スプライトの初期化パラメータの配列.
  private GameSprite2D[] m_Sprite;  // スプライトの配列.

  private GameSpriteMan.SpriteInit[] m_ShopPlateSpriteInit;      // スプライトの初期化パラメータの配列(ショップ).

  private ItemWindowBase[] m_ItemWindow;  // アイテムウィンドウ.

  private ScrollButtonBase[] m_ScrollButton;

  private WindowConfirmItem[] m_WindowConfirmItem; // アイテム購入確認/使用確認ウィンドウ.
  private WindowSellItem m_WindowSellItem;  // アイテム売却確認ウィンドウ.

  private int m_SelectItem;  // 選択しているBOXのインデックス.

  private int m_SelectItemNum;  // 購入したアイテム数 or 使用したアイテム数.

  private int m_ItemMax;  // アイテムの総数.

  private bool m_InputEnable;  // 入力を受け付けるか.

  private Rect[] m_ClipRect;      // カメラの表示領域.

  private bool m_DisableInput;    // 入力を受け付けないか.
  private bool m_DisableInput2;   // 入力を受け付けないか.

  private eProcess m_Process;       // プロセス.
  private eProcess m_NextProcess;   // 待っている間に次遷移するプロセス.
  private bool[] m_CancelProcessFlag;   // キャンセルしたプロセス番号のフラグ.

  private bool m_InitProcess;
  private float m_ProcessTimer;
  private bool m_ProcessPlayAnimeStart;
  private bool m_ProcessPlayAnimeEnd;
  private bool m_ProcessClearDraw;

  private InputSwipe[] m_InputSwipe;  //Youtube式切り替えタッチ操作.
  private float[] m_Scroll;

  private ConnectData m_Connect = null; //ユーザ情報群の外部公開データ.


  private void Awake()
  {
  }


  private void Update()
  {
  }


  //--------------------------------------
  // public methods.
  //--------------------------------------
  // 初期化.
  public void Init()
  {
    m_SelectItem = 0;

    m_SelectItemNum = 0;

    m_ItemMax = 0;

    m_InputEnable = false;

    //レンダリング用カメラの領域の初期化.
    m_ClipRect = new Rect[(int)eClip.MAX];
    for (int i = 0; i < (int)eClip.MAX; ++i)
    {
      m_ClipRect[i] = new Rect(0.0f, 0.0f, 960.0f, 640.0f);
    }

    m_DisableInput = false;   // 入力を受け付けないか.
    m_DisableInput2 = false;   // 入力を受け付けないか.

    m_Process = eProcess.NULL;
    m_NextProcess = eProcess.NULL;

    // キャンセルしたプロセス番号のフラグをすべてオフ.
    m_CancelProcessFlag = new bool[(int)eProcess.MAX];
    for (int i = 0; i < (int)eProcess.MAX; i++) {
      m_CancelProcessFlag[i] = false;
    }

    m_InitProcess = false;
    m_ProcessTimer = 0.0f;
    m_ProcessPlayAnimeStart = true;
    m_ProcessPlayAnimeEnd = true;
    m_ProcessClearDraw = true;

    m_Scroll = new float[(int)eSwipe.MAX];
    for (int i = 0; i < (int)eSwipe.MAX; ++i) {
      m_Scroll[i] = 0.0f;
    }

    m_Connect = new ConnectData();

    //Gui.
    m_Gui = new GameObject("GUI");
    m_Gui.transform.parent = transform;

    //Button.
    m_Btn = new GameObject("BTN");
    m_Btn.transform.parent = transform;

    //スプライトの初期化パラメータを作成.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, 4);

    //スプライト作成.
    m_Sprite = new GameSprite2D[(int)eSprite.MAX];

		for (int i = 0; i < (int)eSprite.MAX; ++i)
    {
      int layout_no = (int)eLayout.WindowBase + i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[layout_no], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
      m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
    }



    //-------------------------------------
    // ウィンドウの初期化.
    //-------------------------------------
    Rect rect = new Rect(0.0f, 0.0f, Screen.width, Screen.height);

		Vector2 window_size  = new Vector2(340.0f, 492.0f);

    m_ItemWindow = new ItemWindowBase[(int)eWindow.MAX];

		// ショップのアイコンのスプライト初期化パラメータ.
		GameSpriteMan.SpriteInit[] shop_icon_spr_init = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ItemWindowShopIconLayout, -1);
		// sale用のスプライトの初期化パラメータ.
		GameSpriteMan.SpriteInit[] sale_icon_spr_init = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSaleSpriteLayout, -1);
    // newrelease用のスプライトの初期化パラメータ.
    GameSpriteMan.SpriteInit[] new_release_icon_spr_init = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewReleaseSpriteLayout, -1);


		int  spr_type_no = (int)eLayout.ItemWindow_SelectItem;
		int  icon_scn_no = (int)eWindow.SELECT_ITEM;
		Vector2   plate_size = new Vector2(
			m_SpriteInit[spr_type_no].m_Rect.width,
			m_SpriteInit[spr_type_no].m_Rect.height + 13.0f
			);
		ItemWindowBase.InitParam   disp_param = new ItemWindowBase.InitParam(
					 // _smooth
					 false,
					 ItemWindowBase.eScroll.VERTICAL,
					 // _scroll      = 幅に合わせて自動調整 = スクロール方向の座標.
					 window_size.x
					 // _scroll      = 幅に合わせて自動調整 = スクロール方向に対して垂直の座標.
					 ,window_size.y
					 // _plate_w     = 権札パネルの解像度
					 ,plate_size.x,
					 // _plate_h     = 権札パネルの解像度
					 plate_size.y,
					 // _plate_off   = 権札パネル調整オフセット.
					 1,
					 GameSpriteMan.eLayer.WINDOW_2
					 );


    int[] id_tbl = CreateConsumeItemIDList();
    ItemWindowShop.CreateParam   param = new ItemWindowShop.CreateParam(
						m_SpriteInit[spr_type_no], shop_icon_spr_init, sale_icon_spr_init, new_release_icon_spr_init
						// _Parent =
						,m_Gui.transform,
						// _PlateEventListner =
						null,
						// _InitParam =
						disp_param,
						id_tbl, id_tbl.Length
						);

    // 消費アイテム選択ウィンドウ.
    m_ItemWindow[icon_scn_no] = ItemWindowShop.Initialize(param);
    m_ItemWindow[icon_scn_no].InitCursor(m_SpriteInit[(int)eLayout.PlateOnSelectItem], 0, false);
    m_ItemWindow[icon_scn_no].InitTouchCursor(m_SpriteInit[(int)eLayout.PlateOnSelectItem]);


    //ボタンの初期化.
    m_ScrollButton = new ScrollButtonBase[(int)eScrollButton.MAX];

    GameSpriteMan.SpriteInit[] button_spr_init = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonSpriteLayout, 6);

    ScrollButtonBase.InitParam[] init_param = new ScrollButtonBase.InitParam[(int)eScrollButton.MAX] {
      new ScrollButtonBase.InitParam(ScrollButtonBase.eDir.VERTICAL, m_ItemWindow[(int)eWindow.SELECT_ITEM].GetMaxSizeY(), m_ItemWindow[(int)eWindow.SELECT_ITEM].GetWindowHeight(), 0.0f, true)
    };
    {
			int   set_id = (int)eScrollButton.SELECT_ITEM_SCROLL;
			int   spr_id = (int)eLayout.ScrollButton_SelectItem + set_id;
      m_ScrollButton[set_id] = ScrollButtonBase.Initialize(m_SpriteInit[spr_id], m_Gui.transform, button_spr_init, init_param[set_id]);
      m_ScrollButton[set_id].SetLayer(21);
    }


    //カメラの表示領域とスワイプ入力の初期化.
    {
			UnityEngine.Vector2   pos = m_ItemWindow[(int)eWindow.SELECT_ITEM].GetCenterPos();
      UnityEngine.Vector2 top_left = new UnityEngine.Vector2(pos.x - window_size.x * 0.5f, pos.y - window_size.y * 0.5f);

      rect = new Rect(0.0f, top_left.y, 960.0f, window_size.y);
      m_ClipRect[(int)eClip.WINDOW_CAMERA_2] = rect;
      MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(rect, GameCameraMan.eCamera.WINDOW_2, false);

      rect = new Rect(top_left.x, top_left.y, window_size.x, window_size.y);

      //入力管理初期化.
      m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
      for (int i = 0; i < (int)eSwipe.MAX; ++i)
      {
        m_InputSwipe[i] = new InputSwipe();
        m_InputSwipe[i].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
        m_InputSwipe[i].SetEnableArea(rect);
      }
    }


    //アイテム購入確認ウィンドウ.
    {
      m_WindowConfirmItem = new WindowConfirmItem[(int)eConfirmItemWindow.MAX];

      string[] name_tbl = new string[(int)eConfirmItemWindow.MAX] {
        // 購入確認用ウィンドウ名.
			"Window_ConfirmBuyItem",
        // 使用確認用ウィンドウ名.
        "Window_ConfirmUseItem",
      };

			for (int i = 0; i < (int)eConfirmItemWindow.MAX; ++i)
      {
				var   obj = Object.Instantiate(m_WindowConfirmItemPrefab) as GameObject;
        obj.name = name_tbl[i];
        m_WindowConfirmItem[i] = obj.GetComponent<WindowConfirmItem>();
        m_WindowConfirmItem[i].transform.parent = transform;
        m_WindowConfirmItem[i].Init(
          WindowConfirmItem.eMode.NULL,
          0,
          false,
          false
          );
      }
    }


		// アイテム売却ウィンドウ.
		{
			var   obj             = Object.Instantiate(m_WindowSellItemPrefab) as GameObject;
			m_WindowSellItem             = obj.GetComponent<WindowSellItem>();
      m_WindowSellItem.transform.parent = transform;
      m_WindowSellItem.Init(0, false);
    }
	}


  // 表示初期化.
  public void InitDisp()
  {
    SetDrawWaitEffect(eProcess.SELECT_ITEM, true);

    ClearDrawConfirmBuy();
    ClearDrawConfirmUse();
    ClearDrawSelectSell();
  }


  // 更新.
  public bool UpdateInput(bool enable = true)
  {
    if (m_Process == eProcess.NULL) {
      return false;
    }

    m_Connect.Clear();

    enable &= m_DisableInput ? false : true;
    enable &= m_DisableInput2 ? false : true;

    m_InputEnable = enable;

    switch (m_Process)
    {
      case eProcess.WAIT_EFFECT:      UpdateWaitEffect();     break;
      case eProcess.SELECT_ITEM:      UpdateSelectItem();     break;
      case eProcess.CONFIRM_BUY:      UpdateConfirmBuy();     break;
      case eProcess.CONFIRM_USE:      UpdateConfirmUse();     break;
      case eProcess.SELECT_SELL:      UpdateSelectSell();     break;
    }

    m_Connect.Set(m_InputEnable, m_Process, m_SelectItem);

    // 自画面で入力を使用したか.
    return (enable && !m_InputEnable);
  }


  // ユーザ情報群の外部公開データの取得.
  public ConnectData GetConnectData()
  {
    return m_Connect;
  }


  /*
    終了.
   */
  public void Finish()
  {
    Rect windowRectCmn = new Rect(0.0f, 0.0f, 960.0f, 640.0f);

    MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(windowRectCmn, GameCameraMan.eCamera.WINDOW_1, false);
    MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(windowRectCmn, GameCameraMan.eCamera.WINDOW_2, false);
  }


  /*
    Window1Controllerから呼び出し.
   */
  public void SetActiveObject(bool active)
  {
    gameObject.SetActive(active);
    if (active)
    {
      SetWindowCameraRect(false, true);
    }
  }
  
  public void SetWindowCameraRect(bool window1, bool window2)
  {
    if (window1)
    {
      MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(m_ClipRect[(int)eClip.WINDOW_CAMERA_1], GameCameraMan.eCamera.WINDOW_1, true);
    }

    if (window2)
    {
      MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(m_ClipRect[(int)eClip.WINDOW_CAMERA_2], GameCameraMan.eCamera.WINDOW_2, true);
    }
  }


  // 入力を受け付けないか.
  public void SetDisableInput(bool disable)
  {
    m_DisableInput = disable;

    int window_no = (int)eWindow.SELECT_ITEM;
    m_ItemWindow[window_no].SetDisableSelect(disable);
  }


  // 入力を受け付けないか.
  public void SetDisableInput2(bool disable)
  {
    m_DisableInput2 = disable;

    int window_no = (int)eWindow.SELECT_ITEM;
    m_ItemWindow[window_no].SetDisableSelect2(disable);
  }


  // アイテム購入確認ウィンドウ処理開始.
  public void StartDispConfirmBuy(int itemID, int itemNum)
  {
    m_SelectItem  = itemID;

    m_SelectItemNum = itemNum;

    m_WindowConfirmItem[(int)eConfirmItemWindow.BUY_ITEM].Open(WindowConfirmItem.eMode.BUY, itemID, itemNum, false);

    m_Process = eProcess.CONFIRM_BUY;
  }



  //--------------------------------------
  // private methods.
  //--------------------------------------
  // 演出待ちプロセス処理更新.
  private void UpdateWaitEffect()
  {
    //終了タイミングを作る.
    bool is_end = false;
    if (!m_InitProcess)
    {
      m_InitProcess = true;
    }

    m_ProcessTimer += Time.deltaTime;

    switch (m_NextProcess)
    {
      case eProcess.SELECT_ITEM:
        //アイテム選択.
        is_end = (m_ProcessTimer >= 0.2f);
        break;

      case eProcess.CONFIRM_BUY:
        //アイテム選択.
        is_end = (m_ProcessTimer >= 0.2f);
        break;

      case eProcess.CONFIRM_USE:
        //アイテム選択.
        is_end = (m_ProcessTimer >= 0.2f);
        break;

      case eProcess.SELECT_SELL:
        //アイテム選択.
        is_end = (m_ProcessTimer >= 0.2f);
        break;

    }

    if (is_end)
    {
      //アクティブじゃないプロセスのパネルを消す.
      if (m_ProcessClearDraw)
      {
        for (int i = 0; i < (int)eProcess.MAX; i++)
        {
          if (m_CancelProcessFlag[i])
          {
            switch ((eProcess)i)
            {
              case eProcess.SELECT_ITEM:  ClearDrawSelectItem();    break;
              case eProcess.CONFIRM_BUY:  ClearDrawConfirmBuy();    break;
              case eProcess.CONFIRM_USE:  ClearDrawConfirmUse();    break;
              case eProcess.SELECT_SELL:  ClearDrawSelectSell();    break;
            }
          }
        }
      }

      m_Process = m_NextProcess;
      m_NextProcess = eProcess.NULL;

      // キャンセルしたプロセス番号のフラグをすべてオフ.
      for (int i = 0; i < (int)eProcess.MAX; i++) {
        m_CancelProcessFlag[i] = false;
      }

      m_InitProcess = false;
      m_ProcessTimer = 0.0f;
      m_ProcessPlayAnimeStart = true;
      m_ProcessPlayAnimeEnd = true;
      m_ProcessClearDraw = true;

      m_Connect.m_Condition = eCondition.CHANGE_PROCESS;

      m_Connect.m_DisableParentInput = false;
    }
  }


  // アイテム選択プロセス処理更新.
  private void UpdateSelectItem()
  {
    int window_no = (int)eWindow.SELECT_ITEM;
    int input_swipe_no = (int)eSwipe.SCROLL_ITEM_WINDOW;
    int scroll_button_no = (int)eScrollButton.SELECT_ITEM_SCROLL;

    m_Connect.m_DisableParentInput = false;

    //ボタン入力テスト.
    int current_button = m_ItemWindow[window_no].GetCursorElement();

    //  現在選択中の要素に入力はあったか.
    m_InputEnable &= m_ItemWindow[window_no].IsInput() ? false : true;

    //選択されたか.
    if (current_button != -1 && m_ItemWindow[window_no].IsChosenItem())
    {
      // アイテム選択.
      m_SelectItem = current_button;
      m_SelectItemNum = 1;

      m_ProcessPlayAnimeStart = true;
      m_ProcessPlayAnimeEnd = false;
      m_ProcessClearDraw = false;

      SetDrawWaitEffect(eProcess.CONFIRM_BUY, false);

      // 少し間を開けてから操作可能に.
      m_ItemWindow[window_no].SetDisableTime(0.5f);

      MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
    }
    else
    {
      bool is_input_fader = false;

      //消費アイテム選択ウィンドウ.
      m_InputSwipe[input_swipe_no].Update(m_DisableInput ? false : true);

      m_Scroll[input_swipe_no] = m_InputSwipe[input_swipe_no].GetScrollV();
      m_ItemWindow[window_no].SetScrollV(m_Scroll[input_swipe_no]);

      m_InputEnable &= m_InputSwipe[input_swipe_no].IsInput() ? false : true;
      is_input_fader = m_InputSwipe[input_swipe_no].IsInput();

      bool is_scroll = false;
      is_scroll = m_ScrollButton[scroll_button_no].UpdateInput(m_InputEnable);
      m_InputEnable &= is_scroll ? false : true;

      if (is_input_fader)
      {
        float scroll_min = m_InputSwipe[input_swipe_no].GetMinScrollV();
        float rate = MenuCommon.Division(m_Scroll[input_swipe_no], scroll_min, 0.0f);
        m_ScrollButton[scroll_button_no].ChangeDispRate(rate);
      }
      else if (is_scroll)
      {
        //ボタンUIを動かした時は,スワイプ量を変更する.
        float rate = m_ScrollButton[scroll_button_no].GetMoveRate();
        m_InputSwipe[input_swipe_no].StopScroll();

        float scroll_min = m_InputSwipe[input_swipe_no].GetMinScrollV();
        float scroll_max = m_InputSwipe[input_swipe_no].GetMaxScrollV();

        float scroll = scroll_max + (scroll_min - scroll_max) * rate;
        m_InputSwipe[input_swipe_no].SetScrollV(scroll);

        m_ItemWindow[window_no].SetScrollV(scroll);
      }
      else
      {
        float scroll_min = m_InputSwipe[input_swipe_no].GetMinScrollV();
        float rate = MenuCommon.Division(m_Scroll[input_swipe_no], scroll_min, 0.0f);
        m_ScrollButton[scroll_button_no].ChangeDispRate(rate);
      }
    }

  }


  // アイテム購入確認プロセス処理更新.
  private void UpdateConfirmBuy()
  {
    m_Connect.m_DisableParentInput = true;

    int window_no = (int)eWindow.SELECT_ITEM;
    m_ItemWindow[window_no].SetDisableTime(100.0f);

    m_InputEnable &= m_WindowConfirmItem[(int)eConfirmItemWindow.BUY_ITEM].UpdateInput(m_InputEnable) ? false : true;

    //消費アイテム選択ウィンドウ.
    WindowConfirmItem.ConnectData data = m_WindowConfirmItem[(int)eConfirmItemWindow.BUY_ITEM].GetConnectData();

    WindowConfirmItem.eCondition cond = data.m_Condition;
    switch (cond)
    {
      // 選択完了.
      case WindowConfirmItem.eCondition.INPUT_BUTTON:
      {
        if (data.m_Input == WindowConfirmItem.eInput.BUY_DIAMOND) {
          m_Connect.m_Condition = eCondition.BUY_ITEM;

          m_Connect.m_BuyShopItemID = data.m_ShopItemID;
          m_Connect.m_BuyItemNum = data.m_BuyItemNum;

          MonoSingleton<ConsumeItemInfo>.instance.AddConsumeItemHaveNum(m_SelectItem, data.m_BuyItemNum);
          SetDrawWaitEffect(eProcess.CONFIRM_USE, true);
        }
        else if (data.m_Input == WindowConfirmItem.eInput.BUY_GOLD) {
          m_Connect.m_Condition = eCondition.BUY_ITEM;

          m_Connect.m_BuyShopItemID = data.m_ShopItemID;
          m_Connect.m_BuyItemNum = data.m_BuyItemNum;

          MonoSingleton<ConsumeItemInfo>.instance.AddConsumeItemHaveNum(m_SelectItem, data.m_BuyItemNum);
          SetDrawWaitEffect(eProcess.CONFIRM_USE, true);
        }
        else if (data.m_Input == WindowConfirmItem.eInput.BUY_CANCEL) {
          SetDrawWaitEffect(eProcess.SELECT_ITEM, false);
        }
        else if( data.m_Input == WindowConfirmItem.eInput.PURCHASE_YES ){
          m_Connect.m_Condition = eCondition.PLAY_PURCHASE;

          m_Connect.m_BuyItemNum = data.m_BuyItemNum;

          Debug.Log( "Trans purchase : item id[" + m_SelectItem + "] item num[" + m_SelectItemNum + "] buy num[" + m_Connect.m_BuyItemNum + "]" );
        }
        else if( data.m_Input == WindowConfirmItem.eInput.USE_YES ){
          bool battle = false;
          if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG) {
              battle = true;
          }
          bool can_use = MenuServerDataMan.GetComponent().CheckUseConsumeItem(m_SelectItem, false, battle);
          
          m_Connect.m_UseItemID = m_SelectItem;
          m_Connect.m_UseItemNum = data.m_UseItemNum;
          
          Debug.Log( "Use consume item : item id[" + m_SelectItem + "] use num[" + m_Connect.m_UseItemNum + "] enable use["+can_use+"]" );
          if( can_use ){
            ConsumeItemData item = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_SelectItem);
            if (ConsumeItemData.eItemEffect.SKILL_COUNT_UP_BEGIN <= item.ItemEffect && item.ItemEffect <= ConsumeItemData.eItemEffect.SKILL_COUNT_UP_END)
              m_Connect.m_Condition = eCondition.USE_ITEM_SKILL_COUNT_UP;
            else if (ConsumeItemData.eItemEffect.DISCIPLINE_1 <= item.ItemEffect && item.ItemEffect <= ConsumeItemData.eItemEffect.DISCIPLINE_10)
              m_Connect.m_Condition = eCondition.USE_ITEM_SKILL_DISCIPLINE;
            else if (ConsumeItemData.eItemEffect.TAG_BONUS_SELECT == item.ItemEffect)
              m_Connect.m_Condition = eCondition.USE_ITEM_TAG_BONUS_SELECT;
            else if (ConsumeItemData.eItemEffect.PLAY_GACHA == item.ItemEffect)
              m_Connect.m_Condition = eCondition.USE_ITEM_PLAY_GACHA;
            else if (ConsumeItemData.eItemEffect.CHANGE_WALLPAPER == item.ItemEffect)
              m_Connect.m_Condition = eCondition.USE_ITEM_CHANGE_WALLPAPER;
            else
              m_Connect.m_Condition = eCondition.USE_ITEM;

            SetDrawWaitEffect(eProcess.SELECT_ITEM, false);
          } else {
            m_Connect.m_Condition = eCondition.NO_USE_ITEM;
            SetDrawWaitEffect(eProcess.SELECT_ITEM, false);
          }
        }
        }break;
    }
  }


  // アイテム使用確認プロセス処理更新.
  private void UpdateConfirmUse()
  {
    m_Connect.m_DisableParentInput = true;

    int window_no = (int)eWindow.SELECT_ITEM;
    m_ItemWindow[window_no].SetDisableTime(100.0f);

    m_InputEnable &= m_WindowConfirmItem[(int)eConfirmItemWindow.USE_ITEM].UpdateInput(m_InputEnable) ? false : true;

    //消費アイテム選択ウィンドウ.
    WindowConfirmItem.ConnectData data = m_WindowConfirmItem[(int)eConfirmItemWindow.USE_ITEM].GetConnectData();

    WindowConfirmItem.eCondition cond = data.m_Condition;
    switch (cond)
    {
      // 選択完了.
      case WindowConfirmItem.eCondition.INPUT_BUTTON:
      {
        if (data.m_Input == WindowConfirmItem.eInput.USE_YES) {
          bool battle = false;
          if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG) {
              battle = true;
          }
          bool can_use = MenuServerDataMan.GetComponent().CheckUseConsumeItem(m_SelectItem, false, battle);
          
          m_Connect.m_UseItemID = m_SelectItem;
          m_Connect.m_UseItemNum = data.m_UseItemNum;
          
          Debug.Log( "Use consume item : item id[" + m_SelectItem + "] use num[" + m_Connect.m_UseItemNum + "] enable use["+can_use+"]" );
          if( can_use ){
            ConsumeItemData item = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_SelectItem);
            if (ConsumeItemData.eItemEffect.SKILL_COUNT_UP_BEGIN <= item.ItemEffect && item.ItemEffect <= ConsumeItemData.eItemEffect.SKILL_COUNT_UP_END)
              m_Connect.m_Condition = eCondition.USE_ITEM_SKILL_COUNT_UP;
            else if (ConsumeItemData.eItemEffect.DISCIPLINE_1 <= item.ItemEffect && item.ItemEffect <= ConsumeItemData.eItemEffect.DISCIPLINE_10)
              m_Connect.m_Condition = eCondition.USE_ITEM_SKILL_DISCIPLINE;
            else if (ConsumeItemData.eItemEffect.TAG_BONUS_SELECT == item.ItemEffect)
              m_Connect.m_Condition = eCondition.USE_ITEM_TAG_BONUS_SELECT;
            else if (ConsumeItemData.eItemEffect.PLAY_GACHA == item.ItemEffect)
              m_Connect.m_Condition = eCondition.USE_ITEM_PLAY_GACHA;
            else if (ConsumeItemData.eItemEffect.CHANGE_WALLPAPER == item.ItemEffect)
              m_Connect.m_Condition = eCondition.USE_ITEM_CHANGE_WALLPAPER;
            else
              m_Connect.m_Condition = eCondition.USE_ITEM;
              
            SetDrawWaitEffect(eProcess.SELECT_ITEM, false);
          } else {
            m_Connect.m_Condition = eCondition.NO_USE_ITEM;
            SetDrawWaitEffect(eProcess.SELECT_ITEM, false);
          }
        }
        else if (data.m_Input == WindowConfirmItem.eInput.USE_NO) {
          SetDrawWaitEffect(eProcess.SELECT_ITEM, false);
        }
        }break;
    }
  }


  // アイテム売却確認プロセス処理更新.
  private void UpdateSelectSell()
  {
    m_Connect.m_DisableParentInput = true;

    int window_no = (int)eWindow.SELECT_ITEM;
    m_ItemWindow[window_no].SetDisableTime(100.0f);

    m_InputEnable &= m_WindowSellItem.UpdateInput(m_InputEnable) ? false : true;

    //消費アイテム選択ウィンドウ.
    WindowSellItem.ConnectData data = m_WindowSellItem.GetConnectData();

    WindowSellItem.eCondition cond = data.m_Condition;
    switch (cond)
    {
      // 選択完了.
      case WindowSellItem.eCondition.INPUT_BUTTON:
      {
        if (data.m_Input == WindowSellItem.eInput.SELL_YES) {
          m_Connect.m_SellItemID = data.m_ItemID;
          m_Connect.m_SellItemNum = data.m_ItemNum;
          Debug.Log( "Sell consume item : item id[" + m_SelectItem + "] sell num[" + m_Connect.m_SellItemNum + "]" );
          m_Connect.m_Condition = eCondition.SELL_ITEM;
          m_WindowConfirmItem[(int)eConfirmItemWindow.USE_ITEM].SetDisableInput(false);
          
          SetDrawWaitEffect(eProcess.SELECT_ITEM, false);
        }
        else if (data.m_Input == WindowSellItem.eInput.SELL_CANCEL) {
          m_WindowConfirmItem[(int)eConfirmItemWindow.USE_ITEM].SetDisableInput(false);
          SetDrawWaitEffect(eProcess.CONFIRM_USE, false);
        }
        }break;
    }
  }


  // 演出待ちプロセス開始.
  private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
  {
    // NULL以外なら
    if (m_Process != eProcess.NULL) {
      m_CancelProcessFlag[(int)m_Process] = true;
    }

    //キャンセルしたプロセスのウィンドウを閉じる演出に設定.
    for (int i = 0; i < (int)eProcess.MAX; i++)
    {
      if (m_CancelProcessFlag[i])
      {
        switch ((eProcess)i)
        {
          case eProcess.SELECT_ITEM:
            break;

          case eProcess.CONFIRM_BUY:
            m_WindowConfirmItem[(int)eConfirmItemWindow.BUY_ITEM].Close();
            break;

          case eProcess.CONFIRM_USE:
            m_WindowConfirmItem[(int)eConfirmItemWindow.USE_ITEM].Close();
            break;

          case eProcess.SELECT_SELL:
            m_WindowSellItem.Close();
            break;
        }
      }
    }

    //次のプロセスのウィンドウを開く演出に設定.
    switch (nextProcess)
    {
      case eProcess.SELECT_ITEM:  SetDrawSelectItem(changeProcess);    break;
      case eProcess.CONFIRM_BUY:  SetDrawConfirmBuy(changeProcess);    break;
      case eProcess.CONFIRM_USE:  SetDrawConfirmUse(changeProcess);    break;
      case eProcess.SELECT_SELL:  SetDrawSelectSell(changeProcess);    break;
    }

    m_Process = eProcess.WAIT_EFFECT;
    m_NextProcess = nextProcess;
    m_ProcessTimer = 0.0f;
  }


  // アイテム選択ウィンドウの演出に移行.
  private void SetDrawSelectItem(bool changeProcess = false)
  {
    int window_no = (int)eWindow.SELECT_ITEM;
    int scroll_button_no = (int)eScrollButton.SELECT_ITEM_SCROLL;

    if (changeProcess)
    {
      int[] idTbl = CreateConsumeItemIDList();

      m_ItemWindow[window_no].Change(null, idTbl, idTbl.Length);

      m_Scroll[0] = 0f;
      m_ItemWindow[window_no].SetScrollV(m_Scroll[0]);
    }

    m_ItemWindow[window_no].SetCursor(0);
    m_ItemWindow[window_no].SetVisible(true);
    m_ItemWindow[window_no].SetDisableTime(0.3f);

    if (changeProcess)
    {
      float scroll_min = m_ItemWindow[window_no].GetMaxScrollY() * (-1.0f);
      float scroll_max = 0.0f;

      m_InputSwipe[0].ResetScroll();
      m_InputSwipe[0].SetScrollLoop(false, false);
      m_InputSwipe[0].Initialize(scroll_min, scroll_max, m_Scroll[0], 0);
    }

    m_ScrollButton[scroll_button_no].SetVisible(true);
    if (changeProcess)
    {
      float window_h = m_ItemWindow[window_no].GetWindowHeight();
      float max_h = m_ItemWindow[window_no].GetMaxSizeY();
      m_ScrollButton[scroll_button_no].ChangeDispParam(max_h, window_h, 0.0f);
    }

    m_Process = eProcess.SELECT_ITEM;
  }


  // アイテム購入確認ウィンドウの演出に移行.
  private void SetDrawConfirmBuy(bool changeProcess = false)
  {
    m_WindowConfirmItem[(int)eConfirmItemWindow.BUY_ITEM].Open(WindowConfirmItem.eMode.BUY, m_SelectItem, 1, true);

    m_Process = eProcess.CONFIRM_BUY;
  }


  // アイテム使用確認ウィンドウの演出に移行.
  private void SetDrawConfirmUse(bool changeProcess = false)
  {
    m_WindowConfirmItem[(int)eConfirmItemWindow.USE_ITEM].Open(WindowConfirmItem.eMode.USE, m_SelectItem, 1, true);

    m_Process = eProcess.CONFIRM_USE;
  }


  // アイテム売却ウィンドウの演出に移行.
  private void SetDrawSelectSell(bool changeProcess = false)
  {
    m_WindowSellItem.Open(m_SelectItem, false, true);

    m_Process = eProcess.SELECT_SELL;
  }


  // アイテム選択ウィンドウの描画をクリア.
  private void ClearDrawSelectItem()
  {
    int window_no = (int)eWindow.SELECT_ITEM;
    m_ItemWindow[window_no].SetVisible(false);

    int scroll_button_no = (int)eScrollButton.SELECT_ITEM_SCROLL;
    m_ScrollButton[scroll_button_no].SetVisible(false);
  }


  // アイテム購入ウィンドウの描画をクリア.
  private void ClearDrawConfirmBuy()
  {
  }


  // アイテム使用ウィンドウの描画をクリア.
  private void ClearDrawConfirmUse()
  {
  }


  // アイテム売却ウィンドウの描画をクリア.
  private void ClearDrawSelectSell()
  {
  }


  //現在ショーケースに並べられるアイテムIDの一覧を取得する.
  private int[] CreateConsumeItemIDList()
  {
    int itemSum = MonoSingleton<ConsumeItemInfo>.instance.GetListDataMax();

    int[] tempIdTbl = new int[itemSum];
    int idSum = 0;

    for (int i = 0; i < itemSum; i++)
    {
      ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetListData(i);

      MenuServerDataMan.ShopItemParam item_param = MenuServerDataMan.GetComponent().GetShopItemConsumeItemData(data.ID);
      if (item_param == null) {
        continue;
      }

      if (item_param.m_EnableBuy == false) {
        continue;
      }

      if ((MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG) && (2 == data.UsePartner)) {
          continue;
      }
    

      tempIdTbl[idSum] = data.ID;
      idSum++;
    }

    m_ItemMax = idSum;
    int[] idTbl = new int[m_ItemMax];
    
    for (int i = 0; i < m_ItemMax; i++) {
      idTbl[i] = tempIdTbl[i];
    }

    return idTbl;
  }
}
