/*
 * Runs an item-use menu as a small state machine over a scrollable list of owned consumable items,
 * a use-confirm dialog and a sell dialog. Init must run before anything else, because it builds
 * the sprites, the list window, its scroll bar, the clip camera, the swipe handler and both dialog
 * windows, and InitDisp then starts the flow toward SELECT_ITEM. The owner calls UpdateInput once
 * per frame and reads GetConnectData to learn the active process and any event raised that frame,
 * such as a use, a sell or a finished process change. Every transition goes through
 * SetDrawWaitEffect, which marks the old process as cancelled, closes its window, opens the next
 * one and parks the machine in WAIT_EFFECT until UpdateWaitEffect's timer lets the new process
 * take over.
 */
using UnityEngine;

/*--
	@クラス概要	：	アイテム使用選択管理クラス

	@更新履歴	：	2013/10/02 クラス作成
--*/

public class WindowItemUse : MonoBehaviour
{
	// 【定数・列挙型の宣言】
/*============================================================================*/
	// 処理の状態
	public enum eProcess {
		/// <summary>
		/// WAIT_EFFECT to SELECT_SELL index m_CancelProcessFlag, so MAX sizes that array, and NULL
		/// means no process is running yet, which makes UpdateInput return at once.
		/// </summary>
		WAIT_EFFECT = 0,
		SELECT_ITEM,
		CONFIRM_USE,
		SELECT_SELL,
		MAX,
		NULL = -1,
	}

	// 発生イベント状態
	public enum eCondition {
		/// <summary>
		/// At most one of these is reported per frame in ConnectData.m_Condition; UpdateInput
		/// clears it to NULL at the start of each call.
		/// </summary>
		CHANGE_PROCESS = 0,		// 処理の変更
		SELECT_ITEM,			// アイテム選択
		USE_ITEM,				// アイテム使用
		NO_USE_ITEM,			// アイテム未使用
		USE_ITEM_SKILL_COUNT_UP,// スキルカウントアップアイテム使用
		USE_ITEM_SKILL_DISCIPLINE,// 必殺技強化
		USE_ITEM_TAG_BONUS_SELECT,// タッグボーナス選択
		USE_ITEM_PLAY_GACHA,	// ガチャ使用

		USE_ITEM_CHANGE_WALLPAPER,  //壁紙変更

		SELL_ITEM,				// アイテム売却
		MAX,
		NULL = -1,
	}

	// ウィンドウ
	private enum eWindow
	{
		SELECT_ITEM,

		MAX,
		NULL = -1,
	}

	// スワイプ処理
	private enum eSwipe
	{
		SCROLL_ITEM_WINDOW = 0,
		MAX,
		NULL = -1,
	}

	// クリップエリア
	private enum eClip
	{
		WINDOW_CAMERA_3 = 0,
		MAX,
		NULL = -1,
	}

	// レイアウト系
	private enum eLayout
	{
		START = 0,
		/// <summary>
		/// ItemUseWindow shares value 0 with START, so the sprite loop in Init reads layout entry 0
		/// for the single eSprite entry.
		/// </summary>
		ItemUseWindow = 0,
		icon_off,
		icon_on,
		UseItemGauge_Middle,
		MAX,
		NULL = -1,
	}

	// スプライト系
	private enum eSprite
	{
		ItemUseWindow = 0,

		MAX,
		NULL = -1,
	}

	// スクロールバー系
	private enum eScrollButton
	{
		SELECT_ITEM_SCROLL = 0,

		MAX,
		NULL = -1,
	}


	// 【クラス定義】
/*============================================================================*/
	public class ConnectData
	{
		/// <summary>
		/// Result record handed to the owner, refreshed by each UpdateInput call.
		/// </summary>
		public bool m_InputEnable;
		public eProcess m_Process;
		public eCondition m_Condition;
		public bool m_DisableParentInput;

		public int m_SelectItem;			// 選んだアイテム

		public int m_UseItemID;				// アイテム使用：アイテムID
		public int m_UseItemNum;			// アイテム使用：アイテム数

		public int m_SellItemID;			// アイテム売却：アイテムID
		public int m_SellItemNum;			// アイテム売却：アイテム数

	/*------------------------------------------------------------------------*/
		public ConnectData()
		{
			// Clear resets only the flags and the condition; the item fields below are set here
			// once, and Clear never touches them.
			Clear();
			m_SelectItem   = 0;

			m_UseItemID    = 0;
			m_UseItemNum   = 1;

			m_SellItemID  = 0;
			m_SellItemNum = 0;
		}
	/*------------------------------------------------------------------------*/
		public void Clear()
		{
			// m_UseItemID, m_UseItemNum, m_SellItemID and m_SellItemNum survive this reset, so a
			// reader must check m_Condition before trusting them.
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
			m_DisableParentInput = false;
		}
	/*------------------------------------------------------------------------*/
		public void Set(bool input, eProcess proc, int item)
		{
			// Leaves m_Condition and m_DisableParentInput as the process update set them during
			// the same frame.
			m_InputEnable = input;
			m_Process     = proc;

			m_SelectItem = item;
		}
	}


	// 【メンバ変数の宣言】
/*============================================================================*/
	// プレハブ類
	[SerializeField]
	private TextAsset m_SpriteLayout = null;

	[SerializeField]
	private TextAsset m_ItemWindowSpriteLayout = null;

	[SerializeField]
	private TextAsset m_ScrollButtonSpriteLayout = null;

	[SerializeField]
	private GameObject m_WindowConfirmItemPrefab = null;

	[SerializeField]
	private GameObject m_WindowSellItemPrefab = null;

	[SerializeField]
	private GameObject m_WindowCamera3Prefab = null;

	// UI関連
	GameObject					m_Gui;
	GameObject					m_Btn;
	GameSpriteMan.SpriteInit[]	m_SpriteInit;
	GameSprite2D[]				m_Sprite;
	/// <summary>
	/// Holds eWindow.MAX entries, which is one: the list window at index SELECT_ITEM.
	/// </summary>
	ItemWindowBase[]            m_ItemWindow;
    ScrollButtonBase[]			m_ScrollButton;
    WindowConfirmItem			m_WindowConfirmItem;
    WindowSellItem				m_WindowSellItem;
	Camera						m_WindowCamera;

	// データ関連
	int							m_SelectItem;		// 選択項目
	int							m_ItemMax;
	bool 						m_InputEnable;		// 入力許可状態
	/// <summary>
	/// Clip area for the window camera, starting as a 960 by 640 rectangle and replaced in Init by
	/// the list window's bounds; SetWindowCameraRect reapplies it.
	/// </summary>
	Rect[]						m_ClipRect;

	// 入力制御
	bool 						m_DisableInput;
	/// <summary>
	/// A second, independent input lock; input is refused while either flag is set, and each flag
	/// is forwarded to the list window on its own.
	/// </summary>
	bool 						m_DisableInput2;

	// 演出関連
	eProcess					m_Process;
	/// <summary>
	/// Target of the pending transition while m_Process is WAIT_EFFECT; NULL otherwise.
	/// </summary>
	eProcess					m_NextProcess;
	/// <summary>
	/// Marks processes being left; SetDrawWaitEffect sets entries and uses them to close windows,
	/// and UpdateWaitEffect clears them all once the switch completes.
	/// </summary>
	bool[]						m_CancelProcessFlag;
	bool						m_InitProcess;
	float						m_ProcessTimer;
	bool						m_ProcessPlayAnimeStart;
	/// <summary>
	/// When false, SetDrawWaitEffect skips Close on a cancelled dialog, which lets the confirm
	/// dialog stay open under the sell dialog.
	/// </summary>
	bool						m_ProcessPlayAnimeEnd;
	/// <summary>
	/// When false, UpdateWaitEffect skips the ClearDraw calls for cancelled processes.
	/// </summary>
	bool						m_ProcessClearDraw;

	// スクロールアイテム
	InputSwipe[]	m_InputSwipe;		// 入力スワイプクラス
	/// <summary>
	/// Current vertical scroll per swipe area; it ranges from minus the list's maximum scroll up to
	/// zero.
	/// </summary>
	float[]			m_Scroll;			// スクロール

	// 接続用
	ConnectData		m_Connect;


	// 【関数の定義】
/*============================================================================*/
	/*--------------------------------------------------------------------
		@メソッド概要	：	Awake

		@更新履歴	：	2013/10/02	メソッド作成
	--------------------------------------------------------------------*/
	void Awake()
	{
	}
/*============================================================================*/
	/*--------------------------------------------------------------------
		@メソッド概要	：	Update
	--------------------------------------------------------------------*/
	void Update()
	{
	}
/*============================================================================*/
	/*--------------------------------------------------------------------
		@メソッド概要	：	初期化処理

		@更新履歴	：	2013/10/02	メソッド作成
	--------------------------------------------------------------------*/
	public void Init()
	{
		// データの初期化
		m_SelectItem = 0;
		// Init resets every field, so calling it again rebuilds the menu from scratch and also
		// creates new child objects.
		m_ItemMax    = 0;
		m_InputEnable = false;
		m_ClipRect = new Rect[(int)eClip.MAX];
		for(int i = 0; i < (int)eClip.MAX; i++) {
			// Every clip slot starts as a 960 by 640 rectangle and is narrowed to the list window
			// further down.
			m_ClipRect[i] = new Rect(0, 0, 960f, 640f);
		}

		// 入力制御初期化
		m_DisableInput = false;
		m_DisableInput2 = false;

		// 演出初期化
		m_Process           = eProcess.NULL;
		m_NextProcess       = eProcess.NULL;
		m_CancelProcessFlag = new bool[(int)eProcess.MAX];
		for(int i = 0; i < (int)eProcess.MAX; i++) {
			m_CancelProcessFlag[i] = false;
		}
		m_InitProcess              = false;
		m_ProcessTimer             = 0.0f;
		// Both animation flags start true, so the first transition closes any cancelled dialog and
		// runs its ClearDraw step.
		m_ProcessPlayAnimeStart    = true;
		m_ProcessPlayAnimeEnd      = true;
		m_ProcessClearDraw         = true;

		// スロール関係初期化
		m_Scroll        = new float[(int)eSwipe.MAX];
		for(int i = 0; i < (int)eSwipe.MAX; i++) {
			m_Scroll[i]      = 0.0f;
		}

		// 接続
		m_Connect = new ConnectData();

	    // イベント用オブジェクト作成
	    // GUI用
	    m_Gui = new GameObject("GUI");
	    // Sprites, the list window and the scroll bar are parented under this GUI node.
	    m_Gui.transform.parent = transform;
	    // BTN用
	    m_Btn = new GameObject("BTN");
        m_Btn.transform.parent = transform;

        // 各クラス初期化
	    m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
	    m_Sprite = new GameSprite2D[(int)eSprite.MAX];
	    for(int i = 0; i < (int)eSprite.MAX; i++) {
			int ia = (int)eLayout.START + i;
	        m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[ia],
	                                                                GameSpriteMan.eOriginMode.CENTER,
	                                                                m_Gui.transform);
	        m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
	    }

		// アイテム使用ウィンドウ
	    m_ItemWindow = new ItemWindowBase[(int)eWindow.MAX];
		// 各アイテムウィンドウ初期化
		Rect start_area = new Rect(0, 0, Screen.width, Screen.height);
		Vector2 window_size = new Vector2(128, 215);
		int i0, i1;
		i0 = (int)eWindow.SELECT_ITEM;
		i1 = (int)eLayout.icon_off;
		// Each list cell takes the width and height of the icon_off layout entry.
		Vector2 consume_item_size = new Vector2(m_SpriteInit[i1].m_Rect.width, m_SpriteInit[i1].m_Rect.height);
		ItemWindowBase.InitParam init_param;
		init_param = new ItemWindowBase.InitParam(false, ItemWindowBase.eScroll.VERTICAL,
													window_size.x, window_size.y,
													consume_item_size.x, consume_item_size.y,
													1, GameSpriteMan.eLayer.WINDOW_3);
		// 所持アイテム列挙
		int[] id_list = CreateConsumeItemIDList();

		// The list shows only the IDs from CreateConsumeItemIDList, which filters them for the
		// current match mode.
		ItemWindowItem.CreateParam item_param;
		item_param = new ItemWindowItem.CreateParam(
			m_SpriteInit[i1],
			m_Gui.transform,
			null,
			init_param,
			id_list, id_list.Length
			);
		m_ItemWindow[i0] = ItemWindowItem.Initialize(item_param);
		// タッチカーソル初期化
		int i_cursor = (int)eLayout.icon_on;
		// The icon_on layout entry is used as the touch cursor image.
		m_ItemWindow[i0].InitTouchCursor(m_SpriteInit[i_cursor]);

		// スクロールボタン初期化
		m_ScrollButton = new ScrollButtonBase[(int)eScrollButton.MAX];
		GameSpriteMan.SpriteInit[] scroll_button_sprite =
			MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonSpriteLayout, 6);

		int window_ofs = (int)eWindow.SELECT_ITEM;
		// Scroll bar size comes from the visible window height against the total content height.
		float window_size_y = m_ItemWindow[window_ofs].GetWindowHeight();
		float max_size_y    = m_ItemWindow[window_ofs].GetMaxSizeY();
		ScrollButtonBase.InitParam[] scroll_init_param;
		scroll_init_param = new ScrollButtonBase.InitParam[(int)eScrollButton.MAX];
		scroll_init_param[(int)eScrollButton.SELECT_ITEM_SCROLL]
			= new ScrollButtonBase.InitParam(ScrollButtonBase.eDir.VERTICAL, max_size_y, window_size_y, 0.0f, true);

		int i_button = (int)eScrollButton.SELECT_ITEM_SCROLL;
		int i_layout = (int)eLayout.UseItemGauge_Middle;
		m_ScrollButton[i_button] = ScrollButtonBase.Initialize(m_SpriteInit[i_layout], m_Gui.transform,
																scroll_button_sprite, scroll_init_param[i_button]);
		// Draw layer value for the scroll bar.
		m_ScrollButton[i_button].SetLayer(21);

		// クリップカメラを設定
		GameObject o = (GameObject)GameObject.Instantiate(m_WindowCamera3Prefab);
		m_WindowCamera = o.GetComponent<Camera>();
		o.transform.parent = transform;

		Vector2 center_pos = m_ItemWindow[(int)eWindow.SELECT_ITEM].GetCenterPos();
		// Builds a rectangle centered on the list window; with center (480, 320) and size 128 by
		// 215, it is x 416, y 212.5, width 128, height 215.
		start_area = new Rect(center_pos.x - (window_size.x * 0.5f), center_pos.y - (window_size.y * 0.5f),
									window_size.x, window_size.y);

		m_ClipRect[(int)eClip.WINDOW_CAMERA_3] = start_area;
		// The camera is clipped to the list window's rectangle so only cells inside it are drawn.
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(start_area, m_WindowCamera, false);

		// スワイプスクロール初期化
		m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
		for(int i = 0; i < (int)eSwipe.MAX; i++) {
			int i_window = (int)eWindow.SELECT_ITEM;
	        // Swipe range runs from minus the list's maximum scroll to zero; with a maximum of
	        // 300, the range is -300 to 0.
	        float range_start = m_ItemWindow[i_window].GetMaxScrollY() * -1;
			float range_end   = 0.0f;

			m_InputSwipe[i] = new InputSwipe();
			m_InputSwipe[i].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
			m_InputSwipe[i].SetEnableArea(start_area);
			// The swipe starts at the stored scroll value and is paired with the scroll bar slot
			// index.
			m_InputSwipe[i].Initialize(range_start, range_end, m_Scroll[(int)eSwipe.SCROLL_ITEM_WINDOW], (int)eScrollButton.SELECT_ITEM_SCROLL);
		}

        // 確認用ウィンドウ
        GameObject obj = (GameObject)GameObject.Instantiate(m_WindowConfirmItemPrefab);
        m_WindowConfirmItem = obj.GetComponent<WindowConfirmItem>();
        m_WindowConfirmItem.transform.parent = m_Gui.transform;
		// The confirm dialog is parented under the GUI node and initialised in NULL mode; it stays
		// hidden until SetDispConfirmUse opens it.
		m_WindowConfirmItem.Init(WindowConfirmItem.eMode.NULL, 0, false, true);

        // 売却用ウィンドウ
		obj = (GameObject)GameObject.Instantiate(m_WindowSellItemPrefab);
		m_WindowSellItem = obj.GetComponent<WindowSellItem>();
		m_WindowSellItem.transform.parent = transform;
		// The sell dialog is parented directly to this object, not to the GUI node.
		m_WindowSellItem.Init(0, false);
	}
/*============================================================================*/
    public void InitDisp()
    {
		// アイテム選択
		SetDrawWaitEffect(eProcess.SELECT_ITEM, true);

		// m_Process is NULL here, so SetDrawWaitEffect marks nothing cancelled and only queues
		// SELECT_ITEM behind WAIT_EFFECT.
		ClearDrawConfirmUse();
		ClearDrawSelectSell();
    }
/*============================================================================*/
	public bool UpdateInput(bool enable = true)
	{
		// Before InitDisp has run, nothing updates and the result stays false; m_Connect is also
		// left untouched.
		if(m_Process == eProcess.NULL) {
			return false;
		}

		// 出力データ初期化
		m_Connect.Clear();

		// Either disable flag forces input off for the whole frame, whatever the caller passed in.
		enable &= (m_DisableInput == true)  ? false : true;
		enable &= (m_DisableInput2 == true) ? false : true;

		// Each process update clears m_InputEnable when one of its widgets takes the touch, so
		// later widgets in the same frame see it as used.
		m_InputEnable = enable;

		switch(m_Process) {
		case eProcess.WAIT_EFFECT:	// 更新なし
			UpdateWaitEffect();
			break;
		case eProcess.SELECT_ITEM:	// アイテム選択
			UpdateSelectItem();
			break;
		case eProcess.CONFIRM_USE:	// アイテム使用確認
			UpdateConfirmUse();
			break;
		case eProcess.SELECT_SELL:	// アイテム売却選択
			UpdateSelectSell();
			break;
		}

		// Records the process after any transition made this frame, so a new WAIT_EFFECT shows up
		// at once.
		m_Connect.Set(m_InputEnable, m_Process, m_SelectItem);

		// Returns true only when input was allowed on entry and some widget took it this frame, so
		// the caller can skip its own handling.
		return (enable == true && m_InputEnable == false) ? true : false;
	}
/*============================================================================*/
	public ConnectData GetConnectData()
	{
		return m_Connect;
	}
/*============================================================================*/
	public void Finish()
	{
	    // カメラのクリップをウィンドウ中央に設定
		Rect clip_area = new Rect(0, 0, 960f, 640f);
		// Puts the window camera back on a full 960 by 640 clip rectangle.
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(clip_area, m_WindowCamera, false);
	}
/*============================================================================*/
	public void SetActiveObject(bool active)
	{
		gameObject.SetActive(active);

		// On activation the stored list clip rectangle is reapplied to the window camera; nothing
		// changes on deactivation.
		if(active == true) {
			SetWindowCameraRect(true);
		}
	}
/*============================================================================*/
	public void SetWindowCameraRect(bool window3)
	{
		if(window3 == true) {	// 個別ウィンドウのクリップエリアを、ウィンドウ3のクリップエリアに変更
			MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(m_ClipRect[(int)eClip.WINDOW_CAMERA_3], m_WindowCamera, false);
		}
	}
/*============================================================================*/
	public void SetDisableInput(bool disable)
	{
		// Also locks or unlocks selection in the list window, in addition to gating UpdateInput.
		m_DisableInput = disable;

		int i_window = (int)eWindow.SELECT_ITEM;
		m_ItemWindow[i_window].SetDisableSelect(disable);
	}
/*============================================================================*/
	public void SetDisableInput2(bool disable)
	{
		m_DisableInput2 = disable;

		int i_window = (int)eWindow.SELECT_ITEM;
		m_ItemWindow[i_window].SetDisableSelect2(disable);
	}
/*============================================================================*/
    public void ChangeDispHaveItemList()
    {
		int i_window = (int)eWindow.SELECT_ITEM;
		int i_touch = (int)eSwipe.SCROLL_ITEM_WINDOW;
		int i_button = (int)eScrollButton.SELECT_ITEM_SCROLL;

		// Rebuilds the filtered ID list, for example after an item is used or sold, which also
		// updates m_ItemMax.
		int[] consume_id_list = CreateConsumeItemIDList();
		m_ItemWindow[i_window].Change(null, consume_id_list, consume_id_list.Length);
		// A short select lock keeps a touch in the same moment from choosing a cell in the new
		// list.
		m_ItemWindow[i_window].SetDisableTime(0.3f);

		// スクロール再計算
		m_ItemWindow[i_window].ReloadScrollV(m_Scroll[i_touch]);

		// スクロール範囲再設定
		float range_start =m_ItemWindow[i_window].GetMaxScrollY() * -1;
		float range_end   = 0.0f;
		// After the reset, Initialize starts the swipe again over the new range.
		m_InputSwipe[i_touch].ResetScroll();
		m_InputSwipe[i_touch].Initialize(range_start, range_end, m_Scroll[i_touch], (int)eScrollButton.SELECT_ITEM_SCROLL);

		// バーのサイズ再計算
		float window_size_y = m_ItemWindow[i_window].GetWindowHeight();
		float max_size_y    = m_ItemWindow[i_window].GetMaxSizeY();
		float bar_move      = m_ScrollButton[i_button].GetMove();
		// Keeps the bar's current drag position while resizing it for the new content height.
		m_ScrollButton[i_button].ChangeDispParam(max_size_y, window_size_y, bar_move);
    }


// 【プライベート関数の定義】
/*============================================================================*/
	// 更新処理
/*============================================================================*/
	void UpdateWaitEffect()
	{
		bool end_effect = false;

		// (入った時に１回)
		if(m_InitProcess == false) {
			m_InitProcess = true;
		}

		// (毎フレーム)
		m_ProcessTimer += Time.deltaTime;

		// 演出が終了しているか
		switch(m_NextProcess) {
		// SELECT_ITEM and CONFIRM_USE have a zero threshold, so they finish on the first call
		// because the timer is never negative.
		case eProcess.SELECT_ITEM:
			end_effect = (m_ProcessTimer >= 0.0f) ? true : false;
			break;
		case eProcess.CONFIRM_USE:
			end_effect = (m_ProcessTimer >= 0.0f) ? true : false;
			break;
		case eProcess.SELECT_SELL:
			// Switching to the sell dialog waits 0.2 seconds; any other target leaves end_effect
			// false, so the machine stays in WAIT_EFFECT.
			end_effect = (m_ProcessTimer >= 0.2f) ? true : false;
			break;
		}

		// The switch finishes only after the wait for the target process has passed.
		if(end_effect == true) {
			// (演出を切り替えるために一気に表示) それぞれのオブジェクトを消す
			if(m_ProcessClearDraw == true) {
				// Calls the ClearDraw method of each process still flagged as cancelled.
				for(int i = 0; i < (int)eProcess.MAX; i++) {
					if(m_CancelProcessFlag[i] == true) {
						switch((eProcess)i) {
						case eProcess.SELECT_ITEM:
							ClearDrawSelectItem();
							break;
						case eProcess.CONFIRM_USE:
							ClearDrawConfirmUse();
							break;
						case eProcess.SELECT_SELL:
							ClearDrawSelectSell();
							break;
						}
					}
				}
			}

			// 完了処理：アニメ切り替え
			m_Process              = m_NextProcess;
			m_NextProcess          = eProcess.NULL;
			for(int i = 0; i < (int)eProcess.MAX; i++) {
				m_CancelProcessFlag[i] = false;
			}
			m_InitProcess          = false;
			m_ProcessTimer         = 0.0f;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd   = true;
			m_ProcessClearDraw      = true;
			// Tells the owner a process change finished during this frame.
			m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
	    }
	}
/*============================================================================*/
	void UpdateSelectItem()
	{
		int i0, i1, i2;
		i0 = (int)eWindow.SELECT_ITEM;
		i1 = (int)eSwipe.SCROLL_ITEM_WINDOW;
		i2 = (int)eScrollButton.SELECT_ITEM_SCROLL;

		// アイテム選択
		if(m_InputEnable == true) {
			// A cell is checked before the scroll runs, so a choice made this frame ends the
			// update early and skips the scroll code.
			int i = m_ItemWindow[i0].GetChosenElement();
			// If the list window took the touch, later widgets this frame see input as already
			// used.
			m_InputEnable &= (m_ItemWindow[i0].IsInput() == true) ? false : true;
			// The chosen value must be a valid element and must be confirmed as chosen; -1 means
			// no element.
			if(i != -1 &&  m_ItemWindow[i0].IsChosenItem() == true) {
				m_SelectItem          = i;

				m_ProcessPlayAnimeStart = true;
				// With PlayAnimeEnd false, the list is not closed when leaving SELECT_ITEM.
				m_ProcessPlayAnimeEnd   = false;
				m_ProcessClearDraw      = false;

				// Queues the confirm dialog, which opens inside SetDrawWaitEffect through
				// SetDispConfirmUse.
				SetDrawWaitEffect(eProcess.CONFIRM_USE);

				m_ItemWindow[i0].SetDisableTime(0.5f);

				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);

				return;
	        }
		}

		// スクロール処理
		bool input = false;
		// The swipe still updates when the caller disabled input, but only the two disable flags
		// stop it from reading touches.
		m_InputSwipe[i1].Update((m_DisableInput == true || m_DisableInput2 == true) ? false : true);
		m_Scroll[i1] = m_InputSwipe[i1].GetScrollV();

	    // スワイプスクロールをアイテムウィンドウに反映
	    m_ItemWindow[i0].SetScrollV(m_Scroll[i1]);

		// スクロールバー入力
		m_InputEnable &= (m_InputSwipe[i1].IsInput() == true) ? false : true;
		// Swipe input takes priority over a bar drag when picking the branch below.
		input = m_InputSwipe[i1].IsInput();

		bool scroll_enable = false;
		// The bar sees input only if neither the list nor the swipe used it this frame.
		scroll_enable = m_ScrollButton[i2].UpdateInput(m_InputEnable);
	    m_InputEnable &= (scroll_enable == true) ? false : true;
	    // While swiping, the bar position follows the scroll as a ratio of the current scroll to
	    // the minimum scroll, computed by MenuCommon.Division.
	    if(input == true) {
			// バーサイズ計算
			float s_min = m_InputSwipe[i1].GetMinScrollV();
			float v_now = MenuCommon.Division(m_Scroll[i1], s_min, 0);

			// スクロールバー反映
			m_ScrollButton[i2].ChangeDispRate(v_now);
	    }else if(scroll_enable == true) {
	        // A bar drag stops any swipe momentum and converts the bar's position rate into a
	        // scroll value.
	        float per = m_ScrollButton[i2].GetMoveRate();

			m_InputSwipe[i1].StopScroll();

			// スワイプスクロール計算
			float min   = m_InputSwipe[i1].GetMinScrollV();
			float max   = m_InputSwipe[i1].GetMaxScrollV();
			// Linear map from bar rate to scroll; with min -300 and max 0, a rate of 0.25 gives
			// -75.
			float value = max + (min - max) * per;
			m_InputSwipe[i1].SetScrollV(value);

			// スワイプスクロールをアイテムウィンドウに反映
			m_ItemWindow[i0].SetScrollV(value);
		} else {
			// バーサイズ計算
			float s_min = m_InputSwipe[i1].GetMinScrollV();
			float v_now = MenuCommon.Division(m_Scroll[i1], s_min, 0);

			// スクロールバー反映
			m_ScrollButton[i2].ChangeDispRate(v_now);
		}

		// The list process leaves the owner's input open.
		m_Connect.m_DisableParentInput = false;
	}
/*============================================================================*/
	void UpdateConfirmUse()
	{
	    // 選択「アイテムについて」タップ不可
		int i0;
		i0 = (int)eWindow.SELECT_ITEM;
		// Renewed every frame so the list stays locked behind the dialog; SetDispSelectItem later
		// replaces it with 0.5.
		m_ItemWindow[i0].SetDisableTime(100);

		// The dialog gets input first and clears m_InputEnable if it used the touch.
		m_InputEnable &= (m_WindowConfirmItem.UpdateInput(m_InputEnable)) ? false : true;

		WindowConfirmItem.ConnectData connect = m_WindowConfirmItem.GetConnectData();
		switch(connect.m_Condition) {
		case WindowConfirmItem.eCondition.CHANGE_PROCESS:
			break;
		case WindowConfirmItem.eCondition.INPUT_BUTTON:
			// はいボタンなら
			if(connect.m_Input == WindowConfirmItem.eInput.USE_YES) {
				// m_SelectItem, taken from the list's chosen element, is used directly as the
				// consumable item ID.
				ConsumeItemData dat = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_SelectItem);
				m_Connect.m_UseItemID = m_SelectItem;
				m_Connect.m_UseItemNum = connect.m_UseItemNum;
				// 演出通知
				if(ConsumeItemData.eItemEffect.SKILLCUTIN_CLIMAX <= dat.ItemEffect &&
					dat.ItemEffect <= ConsumeItemData.eItemEffect.SPSKILLCUTIN_CRITICAL
				) {
					// Checks run in order and the first match wins: the skill count-up range, then
					// the discipline range, then three single effects; anything else is a plain
					// use.
					m_Connect.m_Condition = eCondition.USE_ITEM_SKILL_COUNT_UP;
				}else if(ConsumeItemData.eItemEffect.SKILL_DISCIPLINE_START <= dat.ItemEffect &&
						dat.ItemEffect <= ConsumeItemData.eItemEffect.SKILL_DISCIPLINE_END
				) {
					m_Connect.m_Condition = eCondition.USE_ITEM_SKILL_DISCIPLINE;
				}else if(dat.ItemEffect == ConsumeItemData.eItemEffect.TAG_BONUS_SELECT) {
					m_Connect.m_Condition = eCondition.USE_ITEM_TAG_BONUS_SELECT;
				}else if(dat.ItemEffect == ConsumeItemData.eItemEffect.PLAY_GACHA) {
					m_Connect.m_Condition = eCondition.USE_ITEM_PLAY_GACHA;
				}
	            else if(dat.ItemEffect == ConsumeItemData.eItemEffect.CHANGE_WALLPAPER) {
	                m_Connect.m_Condition = eCondition.USE_ITEM_CHANGE_WALLPAPER;
	            }else {
					m_Connect.m_Condition = eCondition.USE_ITEM;
				}
		        // Logs the item ID, the count and the chosen condition before going back to the
		        // list.
		        Debug.Log("Use consume item : item id[" + m_SelectItem +
					  "] use num[" + m_Connect.m_UseItemNum +
					  "] cond[" + m_Connect.m_Condition + "]");
				// 処理変更
				SetDrawWaitEffect(eProcess.SELECT_ITEM);
			}
	        // いいえボタンなら
	        else if(connect.m_Input == WindowConfirmItem.eInput.USE_NO) {
				// 処理変更
				SetDrawWaitEffect(eProcess.SELECT_ITEM);
			}
	        // 売却ボタンなら
	        else if(connect.m_Input == WindowConfirmItem.eInput.USE_SELL) {
				// The confirm dialog stays open but is locked while the sell dialog sits on top of
				// it.
				m_WindowConfirmItem.SetDisableInput(true);
				m_ProcessPlayAnimeStart = true;
	            // PlayAnimeEnd false stops SetDrawWaitEffect from closing the confirm dialog, and
	            // ClearDraw false skips its clear step.
	            m_ProcessPlayAnimeEnd   = false;
				m_ProcessClearDraw      = false;
				// Queues the sell dialog; the switch in UpdateWaitEffect waits 0.2 seconds for
				// this target.
				SetDrawWaitEffect(eProcess.SELECT_SELL, true);
	        }
			break;
		}

		// Both dialog processes report true here, while the list process reports false.
		m_Connect.m_DisableParentInput = true;
	}
/*============================================================================*/
	void UpdateSelectSell()
	{
	    // 選択「アイテムについて」タップ不可
		int i0;
		i0 = (int)eWindow.SELECT_ITEM;
		// Keeps the list locked for as long as the sell dialog is shown.
		m_ItemWindow[i0].SetDisableTime(100);

		m_InputEnable &= (m_WindowSellItem.UpdateInput(m_InputEnable)) ? false : true;

		WindowSellItem.ConnectData connect = m_WindowSellItem.GetConnectData();
		switch(connect.m_Condition) {
		case WindowSellItem.eCondition.INPUT_BUTTON:
	        // 売却ボタン
	        if(connect.m_Input == WindowSellItem.eInput.SELL) {
				// The sold ID and count come from the sell dialog, not from m_SelectItem.
				m_Connect.m_SellItemID  = connect.m_ItemID;
				m_Connect.m_SellItemNum = connect.m_ItemNum;
				m_Connect.m_Condition   = eCondition.SELL_ITEM;
				m_WindowConfirmItem.SetDisableInput(false);
				// Also flags the confirm dialog as cancelled, so SetDrawWaitEffect closes it along
				// with the sell dialog before going back to the list.
				m_CancelProcessFlag[(int)eProcess.CONFIRM_USE] = true;
				SetDrawWaitEffect(eProcess.SELECT_ITEM);
	        }
	        // 売却キャンセルボタン
	        else if(connect.m_Input == WindowSellItem.eInput.SELL_CANCEL) {
				// Unlocks the confirm dialog, which SetDispConfirmUse then opens again when
				// CONFIRM_USE is queued.
				m_WindowConfirmItem.SetDisableInput(false);
				SetDrawWaitEffect(eProcess.CONFIRM_USE);
	        }
			break;
		}

		// Sell flow, like confirm, reports true to the owner.
		m_Connect.m_DisableParentInput = true;
	}
/*============================================================================*/
	// 表示処理
/*============================================================================*/
	void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
	{
		// 状態が変更されたらキャンセル表示させる
		if(m_Process != eProcess.NULL) {
			// Flags stay set until UpdateWaitEffect finishes the switch, so flags added earlier,
			// such as CONFIRM_USE during a sale, are handled in the same pass.
			m_CancelProcessFlag[(int)m_Process] = true;
		}

		// Closes the dialog of each cancelled process unless PlayAnimeEnd is false; the list
		// window is never closed.
		for(int i = 0; i < (int)eProcess.MAX; i++) {
			if(m_CancelProcessFlag[i] == true) {
				switch((eProcess)i) {
				case eProcess.SELECT_ITEM:
					break;
				case eProcess.CONFIRM_USE:
					// The confirm dialog closes only if PlayAnimeEnd is true.
					if(m_ProcessPlayAnimeEnd == true) {
						m_WindowConfirmItem.Close();
					}
					break;
				case eProcess.SELECT_SELL:
					if(m_ProcessPlayAnimeEnd == true) {
						m_WindowSellItem.Close();
					}
					break;
				}
			}
		}

		// Opens the next process's window right away; the SetDisp methods also set m_Process, but
		// that is overwritten just below.
		switch(nextProcess) {
		case eProcess.SELECT_ITEM:
			SetDispSelectItem(changeProcess);
			break;
		case eProcess.CONFIRM_USE:
			SetDispConfirmUse(changeProcess);
			break;
		case eProcess.SELECT_SELL:
			SetDrawSelectSell(changeProcess);
			break;
		}

		// The machine always waits in WAIT_EFFECT, and UpdateWaitEffect later moves it to
		// nextProcess.
		m_Process      = eProcess.WAIT_EFFECT;
		m_NextProcess  = nextProcess;
		m_ProcessTimer = 0.0f;
	}
/*============================================================================*/
	void SetDispSelectItem(bool changeProcess = false)
	{
		int i0;
		i0 = (int)eWindow.SELECT_ITEM;
		// A short lock after returning keeps the touch that closed a dialog from also choosing a
		// list cell.
		m_ItemWindow[i0].SetDisableTime(0.5f);

		// 状態切り替え
		m_Process = eProcess.SELECT_ITEM;
	}
/*============================================================================*/
	void SetDispConfirmUse(bool changeProcess = false)
	{
		// ウィンドウ表示
		m_WindowConfirmItem.Open(WindowConfirmItem.eMode.USE, m_SelectItem, 1, true);

		// The confirm dialog opens in USE mode for the selected item, and the list underneath gets
		// a short select lock.
		int i0;
		i0 = (int)eWindow.SELECT_ITEM;
		m_ItemWindow[i0].SetDisableTime(0.5f);

		// 状態切り替え
		m_Process = eProcess.CONFIRM_USE;
	}
/*============================================================================*/
	void SetDrawSelectSell(bool changeProcess = false)
	{
		// ウィンドウ表示
		m_WindowSellItem.Open(m_SelectItem, false, true);

		// 状態切り替え
		m_Process = eProcess.SELECT_SELL;
	}

// 【消す関数の定義】
/*============================================================================*/
	// 表示処理
/*============================================================================*/
	void ClearDrawSelectItem()
	{
	}
/*============================================================================*/
	void ClearDrawConfirmUse()
	{
	}
/*============================================================================*/
	void ClearDrawSelectSell()
	{
	}

// 【ユーティリティ関数】
/*============================================================================*/
	// 個数カウント
/*============================================================================*/
	int[] CreateConsumeItemIDList()
	{
		// Asks ConsumeItemInfo how many item kinds the player owns, then builds a filtered copy.
		int all_num = MonoSingleton<ConsumeItemInfo>.instance.GetHaveKindNum();
		int[] consume_item_id = new int[all_num];
		int[] all_list = new int[all_num];

		// create_num counts the kept items and is also the next free slot in all_list.
		int create_num = 0;
		for(int i = 0; i < all_num; i++) {
			int id = MonoSingleton<ConsumeItemInfo>.instance.GetHaveID(i);
			ConsumeItemData item = MonoSingleton<ConsumeItemInfo>.instance.GetData(id);

			// ゲーム内容によって条件を変える
			if(MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.ONE) {
				// In ONE mode, items whose UsePartner is 3 are left out.
				if(item.UsePartner == 3) {
					continue;
				}
			}else if(MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG) {
				// In TAG mode, items whose UsePartner is 2 are left out; any other mode keeps
				// every item.
				if(item.UsePartner == 2) {
					continue;
				}
			}

			// Kept IDs stay in owned order; all_list is sized for the worst case where nothing is
			// filtered.
			all_list[create_num] = id;
			create_num++;
		}

		// Trims to an exact-length array; with 5 owned kinds and 2 filtered out, the result and
		// m_ItemMax are 3, and zero owned kinds give an empty array.
		m_ItemMax = create_num;
		consume_item_id = new int[m_ItemMax];
		for(int i = 0; i < m_ItemMax; i++) {
			consume_item_id[i] = all_list[i];
		}

		return consume_item_id;
	}
}
