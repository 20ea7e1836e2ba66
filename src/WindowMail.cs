/*
 * Runs a mail box menu window with three views: a scrollable list of mails, a body view with back,
 * receive and delete buttons, and a popup warning shown when a reward would push the held amount
 * over its cap. Init builds every sprite, button, list window, scroll bar, text, camera and swipe
 * handler once. After that, Open, Update and UpdateInput move a small state machine kept in
 * m_Process. Every view change goes through SetDrawWaitEffect, which shows the target view at
 * once, parks the machine in WAIT_EFFECT for 0.2 seconds, then hides the views flagged in
 * m_CancelProcessFlag. The owner calls UpdateInput each frame and reads GetConnectData for
 * conditions such as READ_MAIL, GET_MAIL or DELETE_MAIL to act on.
 */
using UnityEngine;

public class WindowMail : MonoBehaviour {
	/// <summary>
	/// Viewport height of the list item window in Init; it is also the height of the WINDOW_1
	/// clipping rect built from the item size.
	/// </summary>
	private const float MAIL_LIST_HEIGHT = 406.0f;
	/// <summary>
	/// Visible length of the body view: the denominator side of its scroll bar and the height of
	/// the camera 4 rect and body swipe area.
	/// </summary>
	private const float MAIL_TEXTUAL_HEIGHT = 406.0f;

	/// <summary>
	/// Read with eLayout.MAX entries and indexed by eLayout, so it must list the sprites first,
	/// then the item window rect, then the two scroll bar rects.
	/// </summary>
	[SerializeField]
	private TextAsset				m_SpriteLayout				= null;
	
	/// <summary>
	/// Consumed in consecutive slices, one slice per eButton entry, by the loop in Init.
	/// </summary>
	[SerializeField]
	private TextAsset				m_BtnSpriteLayout			= null;

	[SerializeField]
	private TextAsset				m_ItemWindowListLayout		= null;

	/// <summary>
	/// Read as six entries per scroll bar, as is the textual layout below.
	/// </summary>
	[SerializeField]
	private TextAsset				m_ScrollButtonListLayout	= null;

	[SerializeField]
	private TextAsset				m_ScrollButtonTextualLayout	= null;

	/// <summary>
	/// Instantiated once in Init to host the reward warning popup.
	/// </summary>
	[SerializeField]
	private GameObject				m_WindowCommonPrefab		= null;

	/// <summary>
	/// Both camera prefabs are instantiated under this object in Init, switched on by Open and off
	/// by ClearDraw.
	/// </summary>
	[SerializeField]
	private GameObject				m_WindowCamera3Prefab		= null;
	[SerializeField]
	private GameObject				m_WindowCamera4Prefab		= null;

	//---------------------------------------------------------------------------------

	private GameObject				m_Gui						= null;
	/// <summary>
	/// Parent for all buttons, as m_Gui is for sprites, item window and scroll bars.
	/// </summary>
	private GameObject				m_Btn						= null;

	/// <summary>
	/// Indexed by eLayout, not eSprite; the two enums share order for the sprite range, which lets
	/// Init use the same index for both.
	/// </summary>
	private GameSpriteMan.SpriteInit[]	m_SpriteInit			= null;
	private GameSprite2D[]			m_Sprite					= null;

	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit			= null;
	/// <summary>
	/// Indexed by eButton; visibility is toggled through SetVisible rather than by deactivating the
	/// GameObject.
	/// </summary>
	private GameButton[]			m_Button					= null;

	/// <summary>
	/// Single element at eItem.TEXTUAL, which holds the mail list window.
	/// </summary>
	private ItemWindowBase[]		m_ItemWindow				= null;

	private ScrollButtonBase[]		m_ScrollButton				= null;

	/// <summary>
	/// DESCRIPTION shows the mail body inside the body view; MESSAGE_WARNING is reparented under
	/// the popup window.
	/// </summary>
	private GameFont[]				m_Text						= null;

	private WindowCommon			m_WindowMessage				= null;

	private Camera					m_WindowCamera3				= null;
	private Camera					m_WindowCamera4				= null;

	//---------------------------------------------------------------------------------

	private bool					m_InputEnable				= false;
	/// <summary>
	/// Count of mails from server data at Init and at each ChangeMailList.
	/// </summary>
	private int						m_MailMax					= 0;
	/// <summary>
	/// ID of the mail opened from the list; Init sets 0, and the body view treats any ID below 1 as
	/// no mail.
	/// </summary>
	private int						m_SelectMailID;
	/// <summary>
	/// Local position of the body text at scroll 0; every scroll offset is added to this base.
	/// </summary>
	private Vector3					m_TextualDefaultPos;
	/// <summary>
	/// The state Update and UpdateInput dispatch on; NULL until Init runs.
	/// </summary>
	private eProcess				m_Process;
	/// <summary>
	/// Target state while m_Process is WAIT_EFFECT; reset to NULL once the wait ends.
	/// </summary>
	private eProcess				m_NextProcess;
	/// <summary>
	/// One flag per eProcess marking states left since the last finished transition; their views
	/// are hidden when the wait ends and all flags are then reset.
	/// </summary>
	private bool[]					m_CancelProcessFlag			= null;
	/// <summary>
	/// Used by UpdateInit as a one-frame delay and reset after each finished transition.
	/// </summary>
	private bool					m_InitProcess				= false;
	/// <summary>
	/// Seconds spent in WAIT_EFFECT; compared with 0.2 by UpdateWaitEffect.
	/// </summary>
	private float					m_ProcessTimer				= 0.0f;
	/// <summary>
	/// Start plays the body IN animation on entry; End plays its OUT animation when the body is
	/// left; ClearDraw hides left views when the wait ends. All three return to true after each
	/// transition.
	/// </summary>
	private bool					m_ProcessPlayAnimeStart		= false;
	private bool					m_ProcessPlayAnimeEnd		= false;
	private bool					m_ProcessClearDraw			= false;
	/// <summary>
	/// Indexed by eSwipe: one handler for the list and one for the body text.
	/// </summary>
	private InputSwipe[]			m_InputSwipe				= null;
	/// <summary>
	/// Current vertical offset per swipe handler, 0 at the top and negative when scrolled toward
	/// the end.
	/// </summary>
	private float[]					m_Scroll					= null;
	/// <summary>
	/// Result record filled by UpdateInput and returned by GetConnectData.
	/// </summary>
	private ConnectData				m_Connect					= null;

	//---------------------------------------------------------------------------------
	// スプライト
	private enum eSprite
	{
		/// <summary>
		/// Order must match the first entries of eLayout, because Init creates sprite i from layout
		/// entry i; ranges ListWindow_01..ListWarnignText and TextualWindow_01..TextualGaugeBase
		/// are shown and hidden as groups.
		/// </summary>
		Black = 0,
		ListWindow_01,
		ListWindow_02,
		ListWindow_03,
		ListGaugeBase,
		ListLine,
		ListWarnignText,
		TextualWindow_01,
		TextualWindow_02,
		TextualWindow_03,
		TextualGaugeBase,

		MAX,
		NULL = -1,
	}

	// ボタン
	private enum eButton
	{
		/// <summary>
		/// Order fixes which slice of the button layout each button takes, and
		/// TextualBackButton..TextualDeleteButton is used as a contiguous range.
		/// </summary>
		CloseButton = 0,
		TextualBackButton = 1,
		TextualGetButton = 2,
		TextualDeleteButton = 3,

		MAX,
		NULL	= -1,
	}

	// テキスト
	private enum eText
	{
		DESCRIPTION,
		MESSAGE_WARNING,
		MAX,
		NULL = -1,
	}

	// ウインドウ
	private enum eWindow
	{
		SELECT_LIST,
		MAX,
		NULL = -1,
	}

	// アイテムウインドウ
	public enum eItem
	{
		TEXTUAL,

		MAX,
		NULL = -1,
	}

	// スクロールボタン
	private enum eScrollButton
	{
		SELECT_LIST_SCROLL = 0,
		SELECT_TEXTUAL_SCROLL,

		MAX,
		NULL = -1,
	}

	// スワイプ
	private enum eSwipe
	{
		SCROLL_ITEM_WINDOW = 0,
		SCROLL_MAIL_WINDOW = 1,

		MAX,
		NULL = -1,
	}

	// レイアウト
	private enum eLayout
	{
		/// <summary>
		/// Entries up to TextualGaugeBase mirror eSprite; ItemWindow_List supplies the list item
		/// rect and the last two supply the scroll bar rects.
		/// </summary>
		START = 0,

		Black = START,
		ListWindow_01,
		ListWindow_02,
		ListWindow_03,
		ListGaugeBase,
		ListLine,
		ListWarnignText,
		TextualWindow_01,
		TextualWindow_02,
		TextualWindow_03,
		TextualGaugeBase,

		ItemWindow_List,

		ScrollButton_ListScroll,
		ScrollButton_TextualScroll,

		MAX,
		NULL = -1,
	}
	
	// 更新処理
	public enum eProcess
	{
		/// <summary>
		/// Numeric order matters: Close and IsOpen test the range WAIT_EFFECT..SELECT_TEXTUAL, and
		/// MAX sizes m_CancelProcessFlag.
		/// </summary>
		INIT = 0,
		WAIT,
		OPEN,
		WAIT_EFFECT,
		
		// 一覧表示
		SELECT_LIST,

		// 本文表示
		SELECT_TEXTUAL,

		// 報酬が受け取れない警告表示
		MESSAGE_WARNING,

		CLOSE,

		MAX,
		NULL = -1,
	}

	// コンディション
	public enum eCondition
	{
		BACK_SCENE = 0,		// シーンを戻す

		CHANGE_PROCESS,		// プロセスの切り替え

		READ_MAIL,			// メールを読む

		GET_MAIL,			// 報酬を受け取る

		DELETE_MAIL,		// メールを削除する

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Result of one UpdateInput call, rebuilt on each call; Update may also write to it between
	/// calls.
	/// </summary>
	public class ConnectData {
		// コンストラクタ

		public ConnectData() {
			// Clear leaves m_MailID and m_Received untouched, so they keep the last mail's values
			// and mean something only next to a mail condition.
			Clear();
		}
		public void Clear() {
			m_InputEnable        = false;
			m_Process            = eProcess.NULL;
			m_Condition          = eCondition.NULL;
			m_DisableParentInput = false;
		}
		/// <summary>
		/// Called at the end of UpdateInput to record the final input state and the state at that
		/// moment.
		/// </summary>
		public void Set(bool input, eProcess proc) {
			m_InputEnable        = input;
			m_Process            = proc;
		}
		public bool				m_InputEnable;				// 入力が受け付け可能か
		public eProcess			m_Process;					// 処理
		public eCondition		m_Condition;				// 条件
		public bool				m_DisableParentInput;		// 親への入力を禁止するか
		public int				m_MailID;					// メールID
		public bool				m_Received;					// 報酬を受け取れるか
	}

	//---------------------------------------------------------------------------------

	private void Awake() {
		// With NULL, Update matches no case and UpdateInput returns false until Init runs.
		m_Process = eProcess.NULL;
	}

	private void Update() {
		// The list, body and warning states do nothing here; their work happens only when the
		// owner calls UpdateInput.
		switch (m_Process) {
			// 初期化
			case eProcess.INIT: UpdateInit(); break;

			// 開閉待ち
			case eProcess.WAIT: UpdateWait(); break;

			// 開く
			case eProcess.OPEN: UpdateOpen(); break;

			// 演出待ち
			case eProcess.WAIT_EFFECT:
				UpdateWaitEffect();
				break;

			// 一覧表示

			case eProcess.SELECT_LIST    : break;

			// 本文表示

			case eProcess.SELECT_TEXTUAL:break;

			// 受け取り警告表示

			case eProcess.MESSAGE_WARNING: break;

			// 閉じる
			case eProcess.CLOSE: UpdateClose(); break;
		}
	}
	
	public void Init(bool open=true) {
		// Resets all state before building objects, so calling Init again starts from a clean
		// state machine and fresh arrays.
		m_InputEnable				= false;
		m_MailMax					= 0;
		m_SelectMailID				= 0;
		m_TextualDefaultPos			= Vector3.zero;
		m_Process					= eProcess.NULL;
		m_NextProcess				= eProcess.NULL;

		m_CancelProcessFlag			= new bool[(int)eProcess.MAX];
		for (int i = 0; i < (int)eProcess.MAX; i++) {
			m_CancelProcessFlag[i]	= false;
		}

		m_InitProcess				= false;
		m_ProcessTimer				= 0.0f;
		// Defaults are true so a back or close path plays the body OUT animation and clears left
		// views unless a caller changes them first.
		m_ProcessPlayAnimeStart		= true;
		m_ProcessPlayAnimeEnd		= true;
		m_ProcessClearDraw			= true;
		m_Scroll					= new float[(int)eSwipe.MAX];
		for (int i = 0; i < (int)eSwipe.MAX; i++) {
			m_Scroll[i] = 0.0f;
		}

		// Creates the single ConnectData instance that GetConnectData returns for the life of the
		// window.
		m_Connect = new ConnectData();

		//--------

		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = transform;

		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = transform;

		// スプライト関係.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		// Only the Black entry is replaced by a full-screen version adjusted to the device; all
		// other entries keep their layout rect.
		m_SpriteInit[(int)eLayout.Black] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)eLayout.Black]);
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for (int i = (int)eSprite.Black; i < (int)eSprite.MAX; i++) {
			// Sprite index and layout index coincide because eSprite mirrors the start of eLayout.
			int layout = i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[layout], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
		}
		// The body group is moved to the WINDOW_3 layer after creation, so it is drawn apart from
		// the FRONT list sprites.
		for (int i = (int)eSprite.TextualWindow_01; i <= (int)eSprite.TextualGaugeBase; i++) {
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		}

		// ボタン関係.
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);
		// Each button takes count + 1 consecutive entries: counts 2, 2, 3 and 2 start at 0, 2, 4
		// and 7, so the button layout needs at least 9 entries.
		int[] buttonSpriteNum = {
			1,
			1,
			2,
			1,
		};
		int buttonStart = 0;
		m_Button = new GameButton[(int)eButton.MAX];
		for (int i = 0; i < (int)eButton.MAX; i++) {
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, buttonSpriteNum[i] + 1, buttonStart, m_Btn.transform);
			m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			buttonStart += buttonSpriteNum[i] + 1;
		}
		// The three body buttons go to WINDOW_3 with the body sprites; the close button stays on
		// FRONT.
		for (int i = (int)eButton.TextualBackButton; i <= (int)eButton.TextualDeleteButton; i++) {
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		}

		// アイテムウインドウ関係
		Rect windowArea = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
		Rect calcArea   = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
		// Viewport of the list: 490 wide and MAIL_LIST_HEIGHT tall, used for the item window and
		// its clipping rect.
		Vector2 itemSize = new Vector2(490.0f, MAIL_LIST_HEIGHT);
		m_ItemWindow = new ItemWindowBase[(int)eItem.MAX];
		GameSpriteMan.SpriteInit[] itemSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ItemWindowListLayout);

		int itemLayout = (int)eLayout.ItemWindow_List;
		int startItem = (int)eItem.TEXTUAL;
		// Each list row uses the ItemWindow_List rect with 10 added to its height as row spacing.
		Vector2 itemDispSize = new Vector2(m_SpriteInit[itemLayout].m_Rect.width, m_SpriteInit[itemLayout].m_Rect.height + 10.0f);
		ItemWindowBase.InitParam paramBase = new ItemWindowBase.InitParam(false, ItemWindowBase.eScroll.VERTICAL, itemSize.x, itemSize.y, itemDispSize.x, itemDispSize.y, 1, GameSpriteMan.eLayer.WINDOW_1);

		{ // 一覧表示メール用.
			// メール取得.
			m_MailMax = MenuServerDataMan.GetComponent().GetTotalMailMax();
			int[] indexArray = new int[m_MailMax];
			for (int i = 0; i < m_MailMax; i++) {
				indexArray[i] = MenuServerDataMan.GetComponent().GetMailDataForIndex(i).m_ID;
			}

			ItemWindowMail.CreateParam createParam = new ItemWindowMail.CreateParam(m_SpriteInit[itemLayout], itemSpriteInit, m_Gui.transform, null, paramBase, indexArray, indexArray.Length);
			m_ItemWindow[startItem] = ItemWindowMail.Initialize(createParam);
		}

		// スクロールボタン.
		m_ScrollButton = new ScrollButtonBase[(int)eScrollButton.MAX];
		{ // 一覧　メールスクロールボタン.
			// Both scroll bars take their lengths from the list window here; the body bar is given
			// its own lengths when the body view opens.
			GameSpriteMan.SpriteInit[] spriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonListLayout, 6);

			int parentIndex = (int)eItem.TEXTUAL;
			int selfIndex = (int)eScrollButton.SELECT_LIST_SCROLL;
			float dispLen = m_ItemWindow[parentIndex].GetWindowHeight();
			float maxLen = m_ItemWindow[parentIndex].GetMaxSizeY();
			ScrollButtonBase.InitParam param = new ScrollButtonBase.InitParam(ScrollButtonBase.eDir.VERTICAL, maxLen, dispLen, 0.0f);

			int initLayout = (int)eLayout.ScrollButton_ListScroll;
			m_ScrollButton[selfIndex] = ScrollButtonBase.Initialize(m_SpriteInit[initLayout], m_Gui.transform, spriteInit, param);
			m_ScrollButton[selfIndex].SetLayer((int)GameSpriteMan.eLayer.WINDOW_1);
		}

		{ // 本文メールスクロールボタン.
			GameSpriteMan.SpriteInit[] spriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonTextualLayout, 6);

			int parentIndex = (int)eItem.TEXTUAL;
			int selfIndex = (int)eScrollButton.SELECT_TEXTUAL_SCROLL;
			float dispLen = m_ItemWindow[parentIndex].GetWindowHeight();
			float maxLen = m_ItemWindow[parentIndex].GetMaxSizeY();
			ScrollButtonBase.InitParam param = new ScrollButtonBase.InitParam(ScrollButtonBase.eDir.VERTICAL, maxLen, dispLen, 0.0f);

			int initLayout = (int)eLayout.ScrollButton_TextualScroll;
			m_ScrollButton[selfIndex] = ScrollButtonBase.Initialize(m_SpriteInit[initLayout], m_Gui.transform, spriteInit, param);
			m_ScrollButton[selfIndex].SetLayer((int)GameSpriteMan.eLayer.WINDOW_3);
		}

		//--------

		// テキスト関係.
		m_Text = new GameFont[(int)eText.MAX];
		// Starting positions per eText entry; both are later made local to a parent, and the
		// warning text is reset to the popup center.
		Vector3[] initPos = {
			new Vector3(220.0f, 110.0f, 0.0f),  // DESCRIPTION
			new Vector3(480.0f, 320.0f, 0.0f),  // MESSAGE_WARNING
		};
		for (int i = 0; i < (int)eText.MAX; i++) {
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, initPos[i].x, initPos[i].y, string.Empty, null);
			m_Text[i].SetSize(0.5f);
			m_Text[i].SetLineSpacing(0.7f);
			m_Text[i].SetVisible(true);
			m_Text[i].gameObject.layer = (int)GameSpriteMan.eLayer.FONT_3;
			// Parenting to TextualWindow_02 makes the body text follow that window's animation;
			// the resulting local position becomes the scroll base.
			m_Text[i].transform.parent = m_Sprite[(int)eSprite.TextualWindow_02].transform;
			m_Text[i].transform.localScale = Vector3.one;
			// カメラ4で描画する時はこの処理を入れる.
			Vector3 initLocPos = m_Text[i].transform.localPosition;
			initLocPos.z = -0.5f;
			m_Text[i].transform.localPosition = initLocPos;
		}
		m_TextualDefaultPos = m_Text[(int)eText.DESCRIPTION].transform.localPosition;
		//--------

		AnimationClip inClip  = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip outClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");

		// メッセージウインドウの生成.
		GameObject messageWindow = Instantiate(m_WindowCommonPrefab);
		m_WindowMessage = messageWindow.GetComponent<WindowCommon>();
		// The popup sits on the WINDOW_4 layer, above the list and body layers.
		m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_4, false, inClip, outClip, 5.0f);

		// 親子付け.

		{	// 一覧関係.
			// 親子付け.
			Transform parent = m_Sprite[(int)eSprite.ListWindow_02].transform;
			m_Sprite[(int)eSprite.ListWindow_01].transform.parent = parent;
			m_Sprite[(int)eSprite.ListWindow_03].transform.parent = parent;
			m_Sprite[(int)eSprite.ListGaugeBase].transform.parent = parent;
			m_Sprite[(int)eSprite.ListLine].transform.parent = parent;

			m_Button[(int)eButton.CloseButton].transform.parent = parent;
			m_ItemWindow[(int)eItem.TEXTUAL].transform.parent = parent;

			m_ScrollButton[(int)eScrollButton.SELECT_LIST_SCROLL].transform.parent = parent;
		}

		{	// 本文表示関係.
			// 親子付け.
			Transform parent = m_Sprite[(int)eSprite.TextualWindow_02].transform;
			m_Sprite[(int)eSprite.TextualWindow_01].transform.parent = parent;
			m_Sprite[(int)eSprite.TextualWindow_03].transform.parent = parent;
			m_Sprite[(int)eSprite.TextualGaugeBase].transform.parent = parent;

			m_Button[(int)eButton.TextualBackButton].transform.parent = parent;
			m_Button[(int)eButton.TextualGetButton].transform.parent = parent;
			m_Button[(int)eButton.TextualDeleteButton].transform.parent = parent;
			
			m_ScrollButton[(int)eScrollButton.SELECT_TEXTUAL_SCROLL].transform.parent = parent;
		}

		{	// 受け取り警告表示関係.

			// 親子付け.
			Transform wParent = m_WindowMessage.GetRootTransform();
			m_Text[(int)eText.MESSAGE_WARNING].transform.parent = wParent;
		}

		//--------

		{ // クリッピング射影.
			//
			// アイテム関係
			Vector2 centerPos = m_ItemWindow[(int)eItem.TEXTUAL].GetCenterPos();
			Vector2 itemDrawPos = new Vector2(centerPos.x - itemSize.x * 0.5f, centerPos.y - itemSize.y * 0.5f);
			windowArea = new Rect(itemDrawPos.x, itemDrawPos.y, itemSize.x, itemSize.y);
			MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(windowArea, GameCameraMan.eCamera.WINDOW_1);

			// カメラ3初期化

			GameObject camera3Obj = Instantiate(m_WindowCamera3Prefab) as GameObject;
			m_WindowCamera3 = camera3Obj.GetComponent<Camera>();
			camera3Obj.transform.parent = transform;

			// カメラ4初期化

			GameObject camera4Obj = Instantiate(m_WindowCamera4Prefab) as GameObject;
			m_WindowCamera4 = camera4Obj.GetComponent<Camera>();
			camera4Obj.transform.parent = transform;

			// Body rect from the TextualWindow_02 layout, shifted and narrowed, then turned from
			// center to corner form; with x 480 and width 500, temp_x is 470, temp_w 460 and the
			// corner x is 240.
			float temp_x = m_SpriteInit[(int)eLayout.TextualWindow_02].m_Rect.x - 10;
			float temp_y = m_SpriteInit[(int)eLayout.TextualWindow_02].m_Rect.y - 28;
			float temp_w = m_SpriteInit[(int)eLayout.TextualWindow_02].m_Rect.width - 40;
			float temp_h = MAIL_TEXTUAL_HEIGHT;
			
			calcArea = new Rect(temp_x-temp_w*0.5f, temp_y-temp_h*0.5f, temp_w, temp_h);
			Rect textualArea = calcArea;
			// Camera 4 gets the body rect widened to x 0 and width 960, while the narrow rect is
			// restored into calcArea for the body swipe area.
			calcArea.x=0;
			calcArea.width=960;
			MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(calcArea, m_WindowCamera4);
			calcArea = textualArea;
		}

		m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
		// Scroll runs from 0 at the top down to minus the list's maximum scroll.
		float scrollMinY = m_ItemWindow[(int)eItem.TEXTUAL].GetMaxScrollY() * -1.0f;
		float scrollMaxY = 0.0f;

		// 一覧用.
		for (int i = (int)eSwipe.SCROLL_ITEM_WINDOW; i <= (int)eSwipe.SCROLL_ITEM_WINDOW; i++) {
			m_InputSwipe[i] = new InputSwipe();
			m_InputSwipe[i].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
			m_InputSwipe[i].SetEnableArea(windowArea);
			m_InputSwipe[i].Initialize(scrollMinY, scrollMaxY, m_Scroll[i]);
		}

		// 本文表示用.
		for (int i = (int)eSwipe.SCROLL_MAIL_WINDOW; i <= (int)eSwipe.SCROLL_MAIL_WINDOW; i++) {
			m_InputSwipe[i] = new InputSwipe();
			m_InputSwipe[i].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
			m_InputSwipe[i].SetEnableArea(calcArea);
			m_InputSwipe[i].Initialize(scrollMinY, scrollMaxY, m_Scroll[i]);
		}

		// With open false the window starts in INIT, which takes two Update frames to reach WAIT;
		// the owner must then call Open.
		if (open) {
			m_Process = eProcess.WAIT;
			Open();
		} else {
			m_Process = eProcess.INIT;
		}
	}
	
	public bool Open() {
		// Refused unless in WAIT, for example during the INIT frames or while already open.
		if (m_Process != eProcess.WAIT) {
			return false;
		}

		// Black is the only sprite outside both groups and is shown only here.
		for (int i = (int)eSprite.Black; i <= (int)eSprite.Black; i++) {
			m_Sprite[i].gameObject.SetActive(true);
		}

		// Shows the list view and marks WAIT as left; WAIT has no hide step, so nothing is cleared
		// by it. The body group is hidden right after.
		SetDrawWaitEffect(eProcess.SELECT_LIST, true);

		ClearDrawSelectTextual();

		// AnimPlay(0) then AnimSample applies the first frame at once on the list root.
		for (int i = (int)eSprite.ListWindow_02; i <= (int)eSprite.ListWindow_02; i++) {
			m_Sprite[i].AnimPlay(0);
			m_Sprite[i].AnimSample();
		}

		m_WindowCamera3.gameObject.SetActive(true);
		m_WindowCamera4.gameObject.SetActive(true);
		// Replaces the WAIT_EFFECT set above, so the 0.2 second wait is skipped and UpdateOpen
		// enters SELECT_LIST on the next frame.
		m_Process = eProcess.OPEN;
		return true;
	}

	public bool Close() {
		// Accepted only in WAIT_EFFECT, SELECT_LIST or SELECT_TEXTUAL; OPEN and MESSAGE_WARNING
		// return false.
		if (m_Process < eProcess.WAIT_EFFECT || (int)eProcess.SELECT_TEXTUAL < (int)m_Process) {
			return false;
		}

		// UpdateClose waits until this animation on the list root has left its OUT state.
		for (int i = (int)eSprite.ListWindow_02; i <= (int)eSprite.ListWindow_02; i++) {
			m_Sprite[i].AnimPlay(3);
			m_Sprite[i].AnimSample();
		}

		m_Process = eProcess.CLOSE;

		return true;
	}

	public bool UpdateInput(bool enable = true) {
		// Before Init, or after Awake alone, nothing runs and false is returned.
		if (m_Process == eProcess.NULL) {
			return false;
		}

		// Clearing first erases anything Update wrote to m_Connect since the last call, such as
		// CHANGE_PROCESS.
		m_Connect.Clear();

		// 入力設定.
		m_InputEnable = enable;

		switch (m_Process) {

			case eProcess.WAIT_EFFECT:
				// During a transition the owner is told to block its own input and no touch is
				// handled here.
				m_Connect.m_DisableParentInput = true;
				break;

			// 一覧表示
			case eProcess.SELECT_LIST:
				UpdateInputSelectList();
				break;

			// 本文表示.

			case eProcess.SELECT_TEXTUAL: UpdateInputSelectTextual(); break;

			// 受け取り警告表示

			case eProcess.MESSAGE_WARNING: UpdateInputMessageWarning(); break;
		}

		m_Connect.Set(m_InputEnable, m_Process);

		// True only when the owner allowed input and a handler used it this frame by a press,
		// hold, swipe, scroll bar drag or choice; with enable false it is always false.
		return (enable == true && m_InputEnable != true);
	}

	public ConnectData GetConnectData() {
		return m_Connect;
	}

	public void Finish() {
		// Puts the WINDOW_1 camera back to a 960 by 640 rect, undoing the list clipping from Init.
		Rect windowArea = new Rect(0.0f, 0.0f, 960.0f, 640.0f);
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(windowArea, GameCameraMan.eCamera.WINDOW_1);
	}

	//--------

	// アクティブ切り替え.
	public void SetActiveObject(bool active) {
		base.gameObject.SetActive(active);
	}

	public bool IsOpen() {
		// Covers WAIT_EFFECT, SELECT_LIST and SELECT_TEXTUAL only, the same range Close accepts.
		return (eProcess.WAIT_EFFECT <= m_Process && m_Process <= eProcess.SELECT_TEXTUAL);
	}

	public bool IsClose() {
		// WAIT is reached after the INIT frames or when UpdateClose finishes.
		return (m_Process == eProcess.WAIT);
	}

	public void SetDisableSelectMail(bool flag) {
		m_ItemWindow[(int)eItem.TEXTUAL].SetDisableSelect(flag);
	}

	// 表示更新.
	public void ChangeDispSelectList() {
		int itemIndex = (int)eItem.TEXTUAL;
		m_ItemWindow[itemIndex].Reload();
	}

	// 表示更新.
	public void ChangeDispSelectTextual() {
		// Chooses the receive or delete button from m_Received alone; SetDispSelectTextual also
		// checks m_Get.
		MenuServerDataMan.MailParam mailData = (m_SelectMailID >= 1) ? MenuServerDataMan.GetComponent().GetMailData(m_SelectMailID) : null;
		if (mailData != null && !mailData.m_Received) {
			for (int i = (int)eButton.TextualDeleteButton; i <= (int)eButton.TextualDeleteButton; i++) {
				m_Button[i].SetVisible(false);
			}

			for (int i = (int)eButton.TextualGetButton; i <= (int)eButton.TextualGetButton; i++) {
				m_Button[i].SetVisible(true);
			}
		} else {
			for (int i = (int)eButton.TextualGetButton; i <= (int)eButton.TextualGetButton; i++) {
				m_Button[i].SetVisible(false);
			}

			for (int i = (int)eButton.TextualDeleteButton; i <= (int)eButton.TextualDeleteButton; i++) {
				m_Button[i].SetVisible(true);
			}
		}
	}

	public void ChangeMailList() {
		// リストの更新
		int itemIndex = (int)eItem.TEXTUAL;
		int swipeIndex = (int)eSwipe.SCROLL_ITEM_WINDOW;
		int scrollButtonIndex = (int)eScrollButton.SELECT_LIST_SCROLL;

		// メール取得.
		m_MailMax = MenuServerDataMan.GetComponent().GetTotalMailMax();
		int[] indexArray = new int[m_MailMax];
		for (int i = 0; i < m_MailMax; i++) {
			indexArray[i] = MenuServerDataMan.GetComponent().GetMailDataForIndex(i).m_ID;
		}

		m_ItemWindow[itemIndex].Change(null, indexArray, indexArray.Length);

		// スクロール計算
		float scrollMinY = m_ItemWindow[itemIndex].GetMaxScrollY() * -1.0f;
		float scrollMaxY = 0.0f;

		// The swipe is reset and then initialised with the previous offset, so the list tries to
		// keep its position within the new range; the resulting offset is read back.
		m_InputSwipe[swipeIndex].ResetScroll();
		m_InputSwipe[swipeIndex].Initialize(scrollMinY, scrollMaxY, m_Scroll[swipeIndex]);

		m_Scroll[swipeIndex] = m_InputSwipe[swipeIndex].GetScrollV();

		// 目盛りの更新
		float dispLen = m_ItemWindow[itemIndex].GetWindowHeight();
		float maxLen = m_ItemWindow[itemIndex].GetMaxSizeY();
		// The scroll bar keeps its current move while its lengths change.
		float move = m_ScrollButton[scrollButtonIndex].GetMove();
		m_ScrollButton[scrollButtonIndex].ChangeDispParam(maxLen, dispLen, move);

		m_ItemWindow[itemIndex].ReloadScrollV(m_Scroll[swipeIndex]);
	}

	//---------------------------------------------

	// 初期化.
	private void UpdateInit() {
		// First call only sets the flag; the second call hides everything and moves to WAIT, so
		// INIT lasts two frames.
		if (!m_InitProcess) {
			m_InitProcess = true;
			return;
		}

		ClearDraw();

		m_Process = eProcess.WAIT;
	}

	// 待機.
	private void UpdateWait() {
	}

	// 更新開く.
	private void UpdateOpen() {
		// bEnd is always true, so OPEN lasts one frame before SELECT_LIST.
		bool bEnd = true;
		m_Connect.m_DisableParentInput = true;

		if (bEnd) {
			m_Process = eProcess.SELECT_LIST;
		}
	}

	// 演出待ち.
	private void UpdateWaitEffect() {
		bool isChangeProcess = false;

		if (!m_InitProcess) {
			m_InitProcess = true;
		}

		m_ProcessTimer += Time.deltaTime;

		// Each of the three targets waits 0.2 seconds; any other m_NextProcess leaves
		// isChangeProcess false and the state never ends.
		switch (m_NextProcess) {
			case eProcess.SELECT_LIST: {
				isChangeProcess = (m_ProcessTimer >= 0.2f);
				break;
			}

			case eProcess.SELECT_TEXTUAL : {
				isChangeProcess = (m_ProcessTimer >= 0.2f);
			} break;

			case eProcess.MESSAGE_WARNING: {
				isChangeProcess = (m_ProcessTimer >= 0.2f);
			} break;			
		}

		if (isChangeProcess) {
			// Opening a mail sets ClearDraw false, so the list stays drawn under the body; going
			// back sets it true, so the body group is hidden here.
			if (m_ProcessClearDraw) {
				for (int i = 0; i < (int)eProcess.MAX; i++) {
					if (m_CancelProcessFlag[i]) {
						switch ((eProcess)i) {
							case eProcess.SELECT_LIST    : ClearDrawSelectList();	    break;
							case eProcess.SELECT_TEXTUAL : ClearDrawSelectTextual();  break;
							case eProcess.MESSAGE_WARNING: ClearDrawMessageWarning(); break;
						}
					}
				}
			}

			// Order matters: the target is taken before m_NextProcess is reset, and all flags
			// return to their defaults for the next transition.
			m_Process     = m_NextProcess;
			m_NextProcess = eProcess.NULL;

			for (int i = 0; i < (int)eProcess.MAX; i++) {
				m_CancelProcessFlag[i] = false;
			}

			m_InitProcess             = false;
			m_ProcessTimer            = 0.0f;
			m_ProcessPlayAnimeStart   = true;
			m_ProcessPlayAnimeEnd     = true;
			m_ProcessClearDraw        = true;
			// Tells the owner that a transition finished, until the next UpdateInput clears it.
			m_Connect.m_Condition     = eCondition.CHANGE_PROCESS;
		}
	}

	// 閉じる.
	private void UpdateClose() {
		// The loop runs once, on the list root, and ends when its OUT animation is no longer
		// playing.
		bool bClosed = false;
		for (int i = (int)eSprite.ListWindow_02; i <= (int)eSprite.ListWindow_02; i++) {
			bClosed = !m_Sprite[i].IsAnim((int)GameSprite2D.eAnimState.OUT);
		}

		if (bClosed) {
			// Hides all sprites, buttons and texts and switches both cameras off, so a later Open
			// must switch them on again.
			ClearDraw();

			m_Process = eProcess.WAIT;
		}

		m_Connect.m_DisableParentInput = true;
	}

	// 一覧表示入力.
	private void UpdateInputSelectList() {
		// Handles close, mail choice, swipe and scroll bar in that order; each step can clear
		// m_InputEnable and block the later ones.
		int	swipeIndex  = (int)eSwipe.SCROLL_ITEM_WINDOW;
		int itemIndex   = (int)eItem.TEXTUAL;
		int scrollIndex = (int)eScrollButton.SELECT_LIST_SCROLL;

		// 入力はあり.
		m_Connect.m_DisableParentInput = true;

		// 戻るボタン.
		for (int i = (int)eButton.CloseButton; i <= (int)eButton.CloseButton; i++) {
			// A press that is still held clears m_InputEnable, so nothing else reacts while the
			// close button is down.
			if (m_InputEnable) {
				if (m_Button[i].IsButton()) {
					m_InputEnable = false;

					m_Connect.m_Condition = eCondition.BACK_SCENE;

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				} else if (m_Button[i].IsDown()) {
					m_InputEnable = false;
				}
			}
		}

		// 選択.
		int chosenIndex = m_ItemWindow[itemIndex].GetChosenElement();

		// 入力の前処理
		m_InputEnable &= ((!m_ItemWindow[itemIndex].IsInput()) ? true : false);

		// The chosen value is stored as m_SelectMailID and looked up as a mail ID; READ_MAIL is
		// reported only for mails flagged new.
		if (chosenIndex != -1 && m_ItemWindow[itemIndex].IsChosenItem()) {
			m_SelectMailID = chosenIndex;
			MenuServerDataMan.MailParam mailData = MenuServerDataMan.GetComponent().GetMailData(m_SelectMailID);
			if( mailData != null && mailData.m_New ){
				m_Connect.m_Condition = eCondition.READ_MAIL;
				m_Connect.m_MailID    = m_SelectMailID;
				m_Connect.m_Received  = mailData.m_Received;
			}
			// Plays the body IN animation while keeping the list drawn, and skips any OUT
			// animation because nothing is being closed yet.
			m_ProcessPlayAnimeStart		= true;
			m_ProcessPlayAnimeEnd		= false;
			m_ProcessClearDraw			= false;
			SetDrawWaitEffect( eProcess.SELECT_TEXTUAL, true );
			// List choices are blocked for 0.5 seconds and stay disabled until a body button
			// re-enables them.
			m_ItemWindow[itemIndex].SetDisableTime(0.5f);
			m_ItemWindow[itemIndex].SetDisableSelect(true);
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		}

		// 描画にも反映.
		bool isInput = false;

		// スクロール.
		m_InputSwipe[swipeIndex].Update(true);
		// The list swipe always updates with true, even after a button has cleared m_InputEnable.
		m_Scroll[swipeIndex] = m_InputSwipe[swipeIndex].GetScrollV();
		m_ItemWindow[itemIndex].SetScrollV(m_Scroll[swipeIndex]);

		// 入力禁止のはず.
		m_InputEnable &= ((!m_InputSwipe[swipeIndex].IsInput()) ? true : false);
		isInput = m_InputSwipe[swipeIndex].IsInput();

		// スクロールボタン.
		bool isInputButton = false;
		isInputButton = m_ScrollButton[scrollIndex].UpdateInput(m_InputEnable);

		// 入力禁止のはず.
		m_InputEnable &= ((!isInputButton) ? true : false);

		// A swipe moves the bar to scroll/min, so -150 of -600 draws it at 0.25; a bar drag
		// instead sets the scroll from the bar.
		if (isInput) {
			float minScrollV = m_InputSwipe[swipeIndex].GetMinScrollV();
			float dispRatio = MenuCommon.Division(m_Scroll[swipeIndex], minScrollV, 0.0f);
			m_ScrollButton[scrollIndex].ChangeDispRate(dispRatio);
		} else if (isInputButton) {
			// スクロールボタン処理.
			float ratio = m_ScrollButton[scrollIndex].GetMoveRate();
			m_InputSwipe[swipeIndex].StopScroll();
			float minScrollV = m_InputSwipe[swipeIndex].GetMinScrollV();
			float maxScrollV = m_InputSwipe[swipeIndex].GetMaxScrollV();
			// Maps the bar ratio onto the range: with max 0, min -600 and ratio 0.25, startPos is
			// -150.
			float startPos = maxScrollV + (minScrollV - maxScrollV) * ratio;
			m_InputSwipe[swipeIndex].SetScrollV(startPos);
			m_ItemWindow[itemIndex].SetScrollV(startPos);
		} else {
			float minScrollV = m_InputSwipe[swipeIndex].GetMinScrollV();
			float dispRatio = MenuCommon.Division(m_Scroll[swipeIndex], minScrollV, 0.0f);
			m_ScrollButton[scrollIndex].ChangeDispRate(dispRatio);
		}
	}

	// 本文表示入力.
	private void UpdateInputSelectTextual() {
		// Handles back, receive and delete buttons, then body swipe and scroll bar; each press
		// clears m_InputEnable for the later steps.
		int itemIndex = (int)eItem.TEXTUAL;
		int textIndex = (int)eText.DESCRIPTION;
		int swipeIndex = (int)eSwipe.SCROLL_MAIL_WINDOW;
		int scrollButtonIndex = (int)eScrollButton.SELECT_TEXTUAL_SCROLL;

		// 入力はあり.
		m_Connect.m_DisableParentInput = true;

		// 戻るボタン.
		if (CheckInputReturnListButton((int)eButton.TextualBackButton)) {
			// Re-enables list choice, which was disabled when the mail was opened.
			m_ItemWindow[itemIndex].SetDisableSelect(false);
			return;
		}

		// 受け取りボタン.
		for (int i = (int)eButton.TextualGetButton; i <= (int)eButton.TextualGetButton; i++) {
			if (m_InputEnable) {
				if (m_Button[i].IsButton()) {
					m_InputEnable = false;

					MenuServerDataMan.MailParam mailData = MenuServerDataMan.GetComponent().GetMailData(m_SelectMailID);

					// If the mail is missing or already received, only the sound plays and nothing
					// is reported.
					if (mailData != null && !mailData.m_Received) {
						int getMoney = 0;
						// Achievement and mob hunt mails take the value of the first GOLD bonus
						// from the achievement table; other mails use m_GetNJG; with no GOLD bonus
						// the amount stays 0.
						if (mailData.m_Category == (int)MenuServerDataMan.eMailCategory.ACHIEVEMENT) {
							// 実績の場合.
							int achievementId = mailData.m_TargetID;
							AchievementInfoData achievementData = MonoSingleton<AchievementInfo>.instance.GetData(achievementId);
							// 指名手配の報酬は個体しか存在しないはずなので.
							for (int j = 0; j < achievementData.BonusNum; j++) {
								if (achievementData.Bonus[j].ItemKind == AchievementInfoData.eItemKind.GOLD) {
									getMoney = achievementData.Bonus[j].Value;
									break;
								}
							}
						} else if (mailData.m_Category == (int)MenuServerDataMan.eMailCategory.MOB_HUNT) {
							// モブハントの場合.
							int mobHuntId = mailData.m_TargetID;
							AchievementInfoData achievementData = MonoSingleton<AchievementInfo>.instance.GetData(mobHuntId);
							// 指名手配の報酬は個体しか存在しないはずなので.
							for (int j = 0; j < achievementData.BonusNum; j++) {
								if (achievementData.Bonus[j].ItemKind == AchievementInfoData.eItemKind.GOLD) {
									getMoney = achievementData.Bonus[j].Value;
									break;
								}
							}
						} else {
							getMoney = mailData.m_GetNJG;
						}

						// Checks the held amount plus the reward against 9999: 9800 + 300 is 10100
						// and opens the warning, while 9700 + 299 is 9999 and is allowed.
						if (MonoSingleton<UserData>.instance.SpecialMoney + getMoney > 9999) {
							// 取れないので.
							// 演出更新.
							m_ProcessPlayAnimeStart = true;
							// The body stays drawn and keeps its animation while the popup opens
							// over it.
							m_ProcessPlayAnimeEnd = false;
							m_ProcessClearDraw = false;
							SetDrawWaitEffect(eProcess.MESSAGE_WARNING, true);
						} else {
							// 取れるので.
							m_Connect.m_Condition = eCondition.GET_MAIL;
							m_Connect.m_MailID = m_SelectMailID;
							m_Connect.m_Received = mailData.m_Received;
						}
					}

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				} else if (m_Button[i].IsDown()) {
					m_InputEnable = false;
				}
			}
		}

		// 削除ボタン.
		if (CheckInputReturnListButton((int)eButton.TextualDeleteButton)) {
			// The view has already started returning to the list; DELETE_MAIL is reported only if
			// the mail still exists.
			MenuServerDataMan.MailParam mailData = MenuServerDataMan.GetComponent().GetMailData(m_SelectMailID);

			if (mailData != null) {
				m_Connect.m_Condition = eCondition.DELETE_MAIL;
				m_Connect.m_MailID    = m_SelectMailID;
				m_Connect.m_Received  = mailData.m_Received;
			}

			m_ItemWindow[itemIndex].SetDisableSelect(false);
			return;
		}

		// スクロール.
		m_InputSwipe[swipeIndex].Update(m_InputEnable);
		// The body swipe respects m_InputEnable; its offset is turned into a screen distance and
		// added to the base text position.
		m_Scroll[swipeIndex] = m_InputSwipe[swipeIndex].GetScrollV();

		Vector3 textY = MonoSingleton<GameScreenMan>.instance.GetDistance2D(0.0f, m_Scroll[swipeIndex], 0.0f);
		textY = m_TextualDefaultPos + textY;
		m_Text[textIndex].transform.localPosition = textY;

		// 入力禁止のはず.
		m_InputEnable &= (!m_InputSwipe[swipeIndex].IsInput()) ? true : false;

		// 描画にも反映.
		bool isInput = false;
		isInput = m_InputSwipe[swipeIndex].IsInput();

		// スクロールボタン.
		bool isInputButton = false;
		// The scroll bar sees m_InputEnable after the swipe has had its chance to clear it.
		isInputButton = m_ScrollButton[scrollButtonIndex].UpdateInput(m_InputEnable);

		// 入力禁止のはず.
		m_InputEnable &= (!isInputButton) ? true : false;

		if (isInput) {
			float minScrollV = m_InputSwipe[swipeIndex].GetMinScrollV();
			float dispRatio = MenuCommon.Division(m_Scroll[swipeIndex], minScrollV, 0.0f);
			m_ScrollButton[scrollButtonIndex].ChangeDispRate(dispRatio);
		} else if (isInputButton) {
			// スクロールボタン処理.
			float ratio = m_ScrollButton[scrollButtonIndex].GetMoveRate();
			// The swipe's momentum stops and its position is taken from the bar's ratio, as in the
			// list.
			m_InputSwipe[swipeIndex].StopScroll();
			float minScrollV = m_InputSwipe[swipeIndex].GetMinScrollV();
			float maxScrollV = m_InputSwipe[swipeIndex].GetMaxScrollV();
			float startPos = maxScrollV + (minScrollV - maxScrollV) * ratio;
			m_InputSwipe[swipeIndex].SetScrollV(startPos);

			Vector3 nextTextPos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(0.0f, m_Scroll[swipeIndex], 0.0f);
			nextTextPos = m_TextualDefaultPos + nextTextPos;
			m_Text[textIndex].transform.localPosition = nextTextPos;
		} else {
			float minScrollV = m_InputSwipe[swipeIndex].GetMinScrollV();
			float dispRatio = MenuCommon.Division(m_Scroll[swipeIndex], minScrollV, 0.0f);
			m_ScrollButton[scrollButtonIndex].ChangeDispRate(dispRatio);
		}
	}

	// 受け取り警告表示入力.
	private void UpdateInputMessageWarning() {
		// 入力はあり.
		m_Connect.m_DisableParentInput = true;

		// メッセージ表示.
		if (m_WindowMessage.IsOpen()) {
			// Any primary-button press anywhere closes the popup.
			if (Input.GetMouseButtonDown(0)) {
				m_WindowMessage.Close(true);
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}
		} else if (m_WindowMessage.IsClose()) {
			// メッセージボタンをタップして消えたら本文表示に戻す.
			m_Text[(int)eText.MESSAGE_WARNING].SetVisible(false);
			// Returns to the body without replaying its IN animation; the warning is cleared after
			// the wait, and the body scroll restarts at the top.
			m_ProcessPlayAnimeStart = false;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;
			SetDrawWaitEffect(eProcess.SELECT_TEXTUAL, true);
		}
	}

	//---------------------------------------

	// 待ち処理の設定.

	private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false) {
		// The state being left is flagged; flags collect until UpdateWaitEffect resets them.
		if (m_Process != eProcess.NULL) {
			m_CancelProcessFlag[(int)m_Process] = true;
		}

		// Only the body view acts at once, playing its OUT animation when End is set; the list and
		// warning are hidden later by UpdateWaitEffect.
		for (int i = 0; i < (int)eProcess.MAX; i++) {
			if (m_CancelProcessFlag[i]) {
				switch ((eProcess)i) {
				// 一覧。
				case eProcess.SELECT_LIST:
					break;

				// 本文。
				case eProcess.SELECT_TEXTUAL:
					if (m_ProcessPlayAnimeEnd) {
						for (int j = (int)eSprite.TextualWindow_02; j <= (int)eSprite.TextualWindow_02; j++) {
							m_Sprite[j].AnimPlay((int)GameSprite2D.eAnimState.OUT);
							m_Sprite[j].AnimSample();
						}
					}
					break;

				// 受け取り警告。
				case eProcess.MESSAGE_WARNING:
					break;
				}
			}
		}

		// Each SetDisp method shows its view and sets m_Process to its own state, which the lines
		// below replace.
		switch (nextProcess) {
			// 一覧表示へ.
			case eProcess.SELECT_LIST: {
				SetDispSelectList(changeProcess);
			}
			break;

			// 本文表示へ.
			case eProcess.SELECT_TEXTUAL: {
				SetDispSelectTextual(changeProcess);
			}
			break;

			// 警告表示へ.
			case eProcess.MESSAGE_WARNING: {
				SetDispMessageWarning(changeProcess);
			}
			break;
		}

		// Forces WAIT_EFFECT after the target view was prepared and restarts the timer.
		m_Process      = eProcess.WAIT_EFFECT;
		m_NextProcess  = nextProcess;
		m_ProcessTimer = 0.0f;
	}

	// 一覧表示にセットする.
	private void SetDispSelectList(bool changeProcess = false) {
		// スプライト.
		for (int i = (int)eSprite.ListWindow_01; i <= (int)eSprite.ListWarnignText; i++) {
			// Black is left as it is; only the list group and its close button are shown.
			m_Sprite[i].gameObject.SetActive(true);
		}

		// ボタン.
		for (int i = (int)eButton.CloseButton; i <= (int)eButton.CloseButton; i++) {
			m_Button[i].SetVisible(true);
		}

		// アイテム.
		int itemIndex = (int)eItem.TEXTUAL;
		int swipeIndex = (int)eSwipe.SCROLL_ITEM_WINDOW;
		int scrollIndex = (int)eScrollButton.SELECT_LIST_SCROLL;

		// スクロール計算.
		float scrollMinY = m_ItemWindow[itemIndex].GetMaxScrollY() * -1.0f;
		float scrollMaxY = 0.0f;

		// The swipe is reset and initialised with the kept offset, so returning from a mail keeps
		// the list position.
		m_InputSwipe[swipeIndex].ResetScroll();
		m_InputSwipe[swipeIndex].Initialize(scrollMinY, scrollMaxY, m_Scroll[swipeIndex]);

		// スクロールボタン.
		float dispLen = m_ItemWindow[itemIndex].GetWindowHeight();
		float maxLen = m_ItemWindow[itemIndex].GetMaxSizeY();
		float move = m_ScrollButton[scrollIndex].GetMove();
		m_ScrollButton[scrollIndex].ChangeDispParam(maxLen, dispLen, move);

		// Overwritten by SetDrawWaitEffect right after this returns.
		m_Process = eProcess.SELECT_LIST;
	}

	// 本文表示にセットする.
	private void SetDispSelectTextual(bool changeProcess = false) {
		int textIndex = (int)eText.DESCRIPTION;
		// IDs below 1 mean no mail; the view then shows an empty body with the delete button.
		MenuServerDataMan.MailParam mailData = (m_SelectMailID >= 1) ? MenuServerDataMan.GetComponent().GetMailData(m_SelectMailID) : null;

		// スプライト.
		for (int i = (int)eSprite.TextualWindow_01; i <= (int)eSprite.TextualGaugeBase; i++) {
			m_Sprite[i].gameObject.SetActive(true);
		}

		// The IN animation plays only when the state is changing and the caller asked for it;
		// returning from the warning skips it.
		if (changeProcess && m_ProcessPlayAnimeStart) {
			for (int i = (int)eSprite.TextualWindow_02; i <= (int)eSprite.TextualWindow_02; i++) {
				m_Sprite[i].AnimPlay((int)GameSprite2D.eAnimState.IN);
				m_Sprite[i].AnimSample();
			}
		}

		// ボタン.
		// 戻るボタン.
		for (int i = (int)eButton.TextualBackButton; i <= (int)eButton.TextualBackButton; i++) {
			m_Button[i].SetVisible(true);
		}

		// Not yet got shows delete; got but not received shows receive; received or missing shows
		// delete.
		if ( mailData != null && !mailData.m_Get ) {
			// 受け取りボタン.
			for (int i = (int)eButton.TextualGetButton; i <= (int)eButton.TextualGetButton; i++) {
				m_Button[i].SetVisible(false);
			}

			// 削除ボタン.
			for (int i = (int)eButton.TextualDeleteButton; i <= (int)eButton.TextualDeleteButton; i++) {
				m_Button[i].SetVisible(true);
			}
		} else if (mailData != null && !mailData.m_Received) {
			// 削除ボタン.
			for (int i = (int)eButton.TextualDeleteButton; i <= (int)eButton.TextualDeleteButton; i++) {
				m_Button[i].SetVisible(false);
			}

			// 受け取りボタン.
			for (int i = (int)eButton.TextualGetButton; i <= (int)eButton.TextualGetButton; i++) {
				m_Button[i].SetVisible(true);
			}
		} else {
			// 受け取りボタン.
			for (int i = (int)eButton.TextualGetButton; i <= (int)eButton.TextualGetButton; i++) {
				m_Button[i].SetVisible(false);
			}

			// 削除ボタン.
			for (int i = (int)eButton.TextualDeleteButton; i <= (int)eButton.TextualDeleteButton; i++) {
				m_Button[i].SetVisible(true);
			}
		}


		// テキスト.
		for (int i = (int)eText.DESCRIPTION; i <= (int)eText.DESCRIPTION; i++) {
			m_Text[i].SetVisible(true);
		}

		string str = string.Empty;
		// Achievement and mob hunt mails show only the description; others show title, a blank
		// line and the description.
		if (mailData != null) {
			if (mailData.m_Category == (int)MenuServerDataMan.eMailCategory.ACHIEVEMENT ||
			    mailData.m_Category == (int)MenuServerDataMan.eMailCategory.MOB_HUNT) {
				// 実績の場合はタイトル省略.
				str = mailData.m_Description;
			} else {
				str  = mailData.m_Title;
				str += "\n\n";
				str += mailData.m_Description;
			}
		}
		m_Text[(int)eText.DESCRIPTION].SetText(str);

		// テキストの行数取得.
		string[] lineSplit = str.Split('\n');
		// Lines are counted by splitting on '\n': "Title\n\nBody" gives 3.
		int lineNum = lineSplit.Length;

		// スクロール計算.
		float dispLen = MAIL_TEXTUAL_HEIGHT;
		// With 25 lines maxLen is 550, so the text can move 144 and the swipe minimum becomes
		// -144.
		float maxLen = lineNum * 22.0f;	// 12の背が高いフォントは22ぐらいにしておく.
		float scrollMoveLen = maxLen - dispLen;

		int scrollIndex = (int)eSwipe.SCROLL_MAIL_WINDOW;
		int scrollButtonIndex2 = (int)eScrollButton.SELECT_TEXTUAL_SCROLL;

		// Only on a state change is the scroll reset to the top, looping turned off and the range
		// set from this text.
		if (changeProcess) {
			float scrollMinY = scrollMoveLen * -1.0f;
			float scrollMaxY = 0.0f;

			m_Scroll[scrollIndex] = 0.0f;
			m_InputSwipe[scrollIndex].ResetScroll();
			m_InputSwipe[scrollIndex].SetScrollLoop(false, false);
			m_InputSwipe[scrollIndex].Initialize(scrollMinY, scrollMaxY, m_Scroll[scrollIndex]);
		}

		// スクロールバー.
		m_ScrollButton[scrollButtonIndex2].SetVisible(true);
		if (changeProcess) {
			// スクロールボタン.
			float dispLen2 = dispLen;
			float maxLen2 = maxLen;
			m_ScrollButton[scrollButtonIndex2].ChangeDispParam(maxLen2, dispLen2, m_Scroll[scrollIndex]);
		}

		// スクロール初期設定.
		if (changeProcess) {
			Vector3 startPassTextPos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(0.0f, m_Scroll[scrollIndex], 0.0f);
			Vector3 textPos = m_TextualDefaultPos + startPassTextPos;
			m_Text[textIndex].transform.localPosition = textPos;
		}
		m_Process = eProcess.SELECT_TEXTUAL;
	}

	// 受け取り警告表示にセットする.
	private void SetDispMessageWarning(bool changeProcess = false) {
		// ウインドウ.
		m_WindowMessage.SetPosition(480, 320, -1.0f);
		// The popup is placed at the same point as the warning text's initial position; the text
		// is then centered at its local origin.
		m_WindowMessage.SetSize(420, 260);
		m_WindowMessage.Open(string.Empty, true);

		for (int i = (int)eText.MESSAGE_WARNING; i <= (int)eText.MESSAGE_WARNING; i++) {
			m_Text[i].SetVisible(true);
		}

		// テキストは強制的に書き換え.
		string resultString = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WM_MESSAGE_NOT_GET_NJG);
		// The warning string replaces the text on every entry to the warning.
		m_Text[(int)eText.MESSAGE_WARNING].SetText(resultString);
		m_Text[(int)eText.MESSAGE_WARNING].SetAnchor(TextAnchor.MiddleCenter);

		Vector3 pos = new Vector3(0.0f, 0.0f, -1.0f);
		m_Text[(int)eText.MESSAGE_WARNING].transform.localPosition = pos;

		m_Process = eProcess.MESSAGE_WARNING;
	}

	//---------------------------------------

	// 描画一覧解除.
	private void ClearDrawSelectList() {
		// スプライト.
		for (int i = (int)eSprite.ListWindow_01; i <= (int)eSprite.ListWarnignText; i++) {
			// Black stays active; only the list group and close button are hidden.
			m_Sprite[i].gameObject.SetActive(false);
		}

		// ボタン.
		for (int i = (int)eButton.CloseButton; i <= (int)eButton.CloseButton; i++) {
			m_Button[i].SetVisible(false);
		}
	}

	// 描画本文解除.
	private void ClearDrawSelectTextual() {
		// スプライト.
		for (int i = (int)eSprite.TextualWindow_01; i <= (int)eSprite.TextualGaugeBase; i++) {
			// Hides the body group, all three body buttons and the body text together.
			m_Sprite[i].gameObject.SetActive(false);
		}

		// ボタン.
		for (int i = (int)eButton.TextualBackButton; i <= (int)eButton.TextualDeleteButton; i++) {
			m_Button[i].SetVisible(false);
		}

		// テキスト.
		for (int i = (int)eText.DESCRIPTION; i <= (int)eText.DESCRIPTION; i++) {
			m_Text[i].SetVisible(false);
		}
	}

	// 描画受け取り警告解除.
	private void ClearDrawMessageWarning() {
		// テキスト.
		for (int i = (int)eText.MESSAGE_WARNING; i <= (int)eText.MESSAGE_WARNING; i++) {
			m_Text[i].SetVisible(false);
		}
	}

	// スプライトを描画.
	private void SetDisp() {
		// スプライト.
		for (int i = (int)eSprite.Black; i < (int)eSprite.MAX; i++) {
			// Shows every sprite including Black and every button, without touching texts or
			// cameras.
			m_Sprite[i].gameObject.SetActive(true);
		}

		// ボタン
		for (int i = (int)eButton.CloseButton; i < (int)eButton.MAX; i++) {
			m_Button[i].SetVisible(true);
		}
	}
	// スプライトを非表示.
	private void ClearDraw() {
		// スプライト.
		for (int i = (int)eSprite.Black; i < (int)eSprite.MAX; i++) {
			// Also hides Black, all texts and both cameras, unlike the per-view clear methods.
			m_Sprite[i].gameObject.SetActive(false);
		}

		// ボタン
		for (int i = (int)eButton.CloseButton; i < (int)eButton.MAX; i++) {
			m_Button[i].SetVisible(false);
		}

		// テキスト.
		for (int i = (int)eText.DESCRIPTION; i < (int)eText.MAX; i++) {
			m_Text[i].SetVisible(false);
		}

		m_WindowCamera3.gameObject.SetActive(false);
		m_WindowCamera4.gameObject.SetActive(false);
	}

	//--------

	// 戻るボタン共通処理.
	private bool CheckInputReturnListButton(int buttonIndex) {
		// 戻るボタン.
		for (int i = buttonIndex; i <= buttonIndex; i++) {
			// The loop runs once for the given button; a release returns to the list with the body
			// OUT animation and a clear, while a held press only blocks input.
			if (m_InputEnable) {
				if (m_Button[buttonIndex].IsButton()) {
					m_InputEnable = false;
					m_ProcessPlayAnimeStart = false;
					m_ProcessPlayAnimeEnd = true;
					m_ProcessClearDraw = true;
					SetDrawWaitEffect(eProcess.SELECT_LIST, true);

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return true;
				} else if (m_Button[buttonIndex].IsDown()) {
					m_InputEnable = false;
				}
			}
		}

		return false;
	}
}
