/*
 * Runs one tab of an edit screen. In it the player picks a tag-category part from a horizontally
 * scrolling item window, previews its stats, and is sent to a purchase confirm window when the
 * chosen part is not yet usable. Init builds every sprite, button, text, number display, item
 * window, prefab window and camera rectangle, and it must run before anything else; InitDisp then
 * enters the unit-selection stage. A caller polls UpdateInput each frame, which runs the handler
 * for the current m_Process, then reads the frame's outcome from the shared ConnectData returned
 * by GetConnectData. Stage changes go through SetDrawWaitEffect, which draws the next stage, parks
 * the machine in WAIT_EFFECT with m_NextProcess queued, and lets UpdateWaitEffect swap the stage
 * in and clear whatever the cancelled stages drew. A committed part is written to
 * UserData.TagPackage, and a previewed part is undone through m_BeforeParts and
 * m_RequestChangeBeforeParts.
 */
using UnityEngine;

public class TabBodyEditTag : MonoBehaviour
{
	/// <summary>
	/// Indexes into m_Sprite. Its values equal the first rows of eLayout, so sprite i is built from
	/// m_SpriteInit[i].
	/// </summary>
	private enum eSprite : int
	{
		WINDOW_BASE = 0,
		TEXT_PARTS_NUM,

		MAX,
		NULL = -1
	}

	private enum eText : int
	{
		NAME = 0,
		MESSAGE,

		MAX,
		NULL = -1
	}

	private enum eNumber : int
	{
		PARTS_NUM = 0,

		MAX,
		NULL = -1
	}

	/// <summary>
	/// Rows of m_SpriteLayout. START and WINDOW_BASE share 0. The later rows are templates for the
	/// number display, the item plate, the selection cursor, the touch cursor and the disabled
	/// plate. MAX is the row count requested from CreateSpriteInitArray.
	/// </summary>
	private enum eLayout : int
	{
		START = 0,
		WINDOW_BASE = 0,
		TEXT_PARTS_NUM,
		NUMBER_PARTS_NUM,
		ITEM_WINDOW_SELECT_PARTS,
		PLATE_ON_SELECT_PARTS,
		PLATE_TOUCH_SELECT_PARTS,
		PLATE_DISABLE_PARTS,

		MAX,
		NULL = -1
	}

	/// <summary>
	/// Order matters: Init and ClearDrawSelectParts loop over ranges such as
	/// SELECT_PARTS_L..SELECT_PARTS_END, and the buttons take their sprite rows one after another
	/// in this order.
	/// </summary>
	private enum eButton : int
	{
		SELECT_PARTS_L = 0,
		SELECT_PARTS_R,
		SELECT_PARTS_TOP,
		SELECT_PARTS_END,
		SELECT_PARTS_BACK,
		SORT_HAVE,

		MAX,
		NULL = -1
	}

	private enum eWindow : int
	{
		SELECT_PARTS = 0,

		MAX,
		NULL = -1
	}

	private enum eClip : int
	{
		WINDOW_CAMERA_2 = 0,

		MAX,
		NULL = -1
	}

	private enum eSwipe : int
	{
		SCROLL_ITEM_WINDOW = 0,

		MAX,
		NULL = -1
	}

	/// <summary>
	/// Outcome reported to the caller through ConnectData.m_Condition. This class itself sets only
	/// SELECT_PARTS, BUY_PARTS and PLAY_PURCHASE.
	/// </summary>
	public enum eCondition : int
	{
		BACK_SCENE = 0,
		CHANGE_PROCESS,
		SELECT_UNIT,
		SELECT_PARTS,
		BUY_PARTS,
		PLAY_PURCHASE,

		MAX,
		NULL = -1
	}

	/// <summary>
	/// Stages of the tab's state machine. MAX also sizes m_CancelProcessFlag, one flag per stage.
	/// </summary>
	public enum eProcess : int
	{
		WAIT_EFFECT = 0,
		SELECT_UNIT,
		SELECT_PARTS,
		CONFIRM_BUY_PARTS,

		MAX,
		NULL = -1
	}
	
	/// <summary>
	/// Record shared with the caller and refilled on each UpdateInput. Clear resets only the input,
	/// stage, condition, flag and point fields. The part, purchase and old-part fields keep their
	/// values until the next write overwrites them.
	/// </summary>
	public class ConnectData
	{
		public bool m_InputEnable;
		public eProcess m_Process;
		public eCondition m_Condition;
		public bool m_EnableControl3D;
		public bool m_DisableParentInput;
		public int m_SelectPoint;
		public int m_SelectPointDecide;

		public int m_PointID;
		public int m_PointDecideID;

		public int m_PartsColor;
		public int m_PartsId;
		public int m_BuyItemID;
		public bool m_UpdateParam;

		public int m_SelectItemID;
		public int m_OldPartsID;
		public int m_OldColorID;
		public int m_OldPartsCategory;

		/// <summary>
		/// Clear covers the per-frame fields, and the rest are zeroed here once, so a fresh
		/// instance starts fully zeroed with NULL stage and condition.
		/// </summary>
		public ConnectData()
		{
			Clear();
			m_PointID = 0;
			m_PointDecideID = 0;

			m_PartsColor = 0;
			m_PartsId = 0;
			m_BuyItemID = 0;
			m_UpdateParam = false;

			m_SelectItemID = 0;
			m_OldPartsID = 0;
			m_OldColorID = 0;
			m_OldPartsCategory = 0;
		}

		public void Clear()
		{
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
			m_EnableControl3D = false;
			m_DisableParentInput = false;
			m_SelectPoint = 0;
			m_SelectPointDecide = 0;
		}

		/// <summary>
		/// Called at the end of every UpdateInput with the final input flag and stage. It leaves
		/// m_Condition and the part fields alone.
		/// </summary>
		public void Set(bool input, eProcess proc, int point, int decide)
		{
			m_InputEnable = input;
			m_Process = proc;
			m_SelectPoint = point;
			m_SelectPointDecide = decide;
		}
	}

	[SerializeField] TextAsset m_SpriteLayout;
	[SerializeField] TextAsset m_BtnSpriteLayout;
	[SerializeField] TextAsset m_NumberSpriteLayout;
	[SerializeField] TextAsset m_ItemWindowSpriteLayout;
	[SerializeField] TextAsset m_IconNewSpriteLayout;
	[SerializeField] TextAsset m_IconSaleSpriteLayout;
	[SerializeField] TextAsset m_IconNewReleaseSpriteLayout;
	[SerializeField] TextAsset m_IconNewAppearSpriteLayout;
	[SerializeField] TextAsset m_IconSpecialPartsSpriteLayout;

	[SerializeField] GameObject m_WindowConfirmBodyPrefab;
	[SerializeField] GameObject m_WindowCommonPrefab;
	[SerializeField] GameObject m_InterfaceEditParamPrefab;

	/// <summary>
	/// Serves both as the swipe speed parameter and as the impulse per press of the L and R
	/// buttons: L adds +10 and R adds -10 to the horizontal scroll.
	/// </summary>
	const float PARTS_SCROLL_SPEED = 10f;

	GameObject m_Gui;
	GameObject m_Btn;

	/// <summary>
	/// Rows read from m_SpriteLayout, indexed by eLayout. They also serve as templates for the
	/// number display and the item window.
	/// </summary>
	GameSpriteMan.SpriteInit[] m_SpriteInit;
	GameSprite2D[] m_Sprite;
	
	/// <summary>
	/// The buttons consume these rows in sequence, each taking initType_btn + 1 of them, so
	/// SORT_HAVE's two rows start at m_SortHavePartsButtonLayout.
	/// </summary>
	GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
	GameButton[] m_Button;

	GameFont[] m_Text;

	NumberBase[] m_Number;

	ItemWindowBase[] m_ItemWindow;

	WindowConfirmBody m_WindowConfirmBody;
	WindowCommon m_WindowMessage;
	WindowCommon m_WindowConfirmMessage;

	InterfaceEditParam m_InterfaceEditParam;
	
  Canvas m_Canvas;
	UnityEngine.UI.CanvasScaler m_CanvasScaler;

	/// <summary>
	/// Count shown by the PARTS_NUM number display. It is copied from m_PartsMax in
	/// SetDispSelectParts.
	/// </summary>
	int m_PartsNum;

	int m_PartsParamAttack;
	int m_PartsParamDefense;
	int m_ComboID;

	/// <summary>
	/// The unit whose parts are listed. SetDispSelectParts rebuilds the list whenever this differs
	/// from m_OldUnit. The starting values -1 and 0 force a rebuild on the first call.
	/// </summary>
	int m_SelectUnit;
	int m_OldUnit;

	/// <summary>
	/// m_SelectPartsID is the committed part. m_TouchPartsID is the hovered part, or -1 when
	/// nothing is touched, and a change in it drives the preview in UpdateSelectParts.
	/// </summary>
	int m_SelectPartsID;
	int m_TouchPartsID;

	/// <summary>
	/// The part shown in the confirm window, and whether the item window marks it disabled. Both
	/// are read again when SetDispConfirmBuyParts reopens the window.
	/// </summary>
	int m_TempSelectItem;
	bool m_TempItemDisable;

	int m_PartsMax;
	
	/// <summary>
	/// m_SortHavePartsFlag narrows the list to owned or condition-free parts.
	/// m_SortHavePartsOnTimingFlag makes the flag flip only once per press while IsDown keeps
	/// reporting.
	/// </summary>
	bool m_SortHavePartsFlag;
	bool m_SortHavePartsOnTimingFlag;
	int m_SortHavePartsButtonLayout;

	bool m_InputEnable;

	/// <summary>
	/// Clip rectangle for the WINDOW_2 camera. It is reapplied by SetWindowCameraRect and also
	/// bounds the swipe area.
	/// </summary>
	Rect[] m_ClipRect;
	Rect m_ItemWindowRect;

	bool m_EnableLeft;
	bool m_EnableRight;
	
	UnitSort m_UnitSort;
	
	/// <summary>
	/// Set when a confirm window closes through cancel or buy. The next UpdateInput then reports
	/// SELECT_PARTS with m_BeforeParts and m_BeforeColor, so the caller swaps the preview back, and
	/// blocks input for that frame.
	/// </summary>
	bool m_RequestChangeBeforeParts;
	int m_BeforeParts;
	int m_BeforeColor;
	int m_BeforePartsCategory;

	#region Message
	enum eMessageTask
	{
		WAIT = 0,
		OPEN,
		MAIN,
		CLOSE,

		MAX,
		NULL = -1
	}
	/// <summary>
	/// Message popup state: WAIT, then OPEN, MAIN, CLOSE and back to WAIT, advanced once per
	/// UpdateInput by UpdateMessage.
	/// </summary>
	eMessageTask m_MessageTask;
	string m_MessageText;
	bool m_RequestCloseMessage;
	#endregion
	bool m_DisableInput;

	/// <summary>
	/// True only during the UpdateInput call in which the item window reported a chosen element.
	/// UpdateInput resets it at the start of each call.
	/// </summary>
	bool m_TimingSelectParts;

	#region Sequence
	/// <summary>
	/// m_NextProcess holds the stage queued while m_Process is WAIT_EFFECT. The three play and
	/// clear flags return to true after every transition.
	/// </summary>
	eProcess m_Process;
	eProcess m_NextProcess;
	bool[] m_CancelProcessFlag;
	bool m_InitProcess;
	float m_ProcessTimer;
	bool m_ProcessPlayAnimeStart;
	bool m_ProcessPlayAnimeEnd;
	bool m_ProcessClearDraw;
	#endregion

	/// <summary>
	/// One swipe tracker and saved scroll value per eSwipe entry. m_Scroll keeps the position so
	/// SetDispSelectParts can restore it.
	/// </summary>
	InputSwipe[] m_InputSwipe;
	float[] m_Scroll;

	ConnectData m_Connect;

	private void Awake()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Init()
	{
		//init args
		m_PartsNum = 0;
		m_PartsParamAttack = 0;
		m_PartsParamDefense = 0;
		m_ComboID = -1;

		m_SelectUnit = -1;
		m_OldUnit = 0;

		// Starts from the saved tag part, so the cursor and the stat preview open on it.
		m_SelectPartsID = MonoSingleton<UserData>.instance.TagPackage;
		m_TouchPartsID = -1;

		m_TempSelectItem = 0;
		m_TempItemDisable = false;

		m_PartsMax = 0;

		m_SortHavePartsFlag = false;
		m_SortHavePartsOnTimingFlag = false;
		m_SortHavePartsButtonLayout = -1;

		m_InputEnable = false;

		m_ClipRect = new Rect[(int)eClip.MAX];
		for (int i = 0; i < (int)eClip.MAX; i++)
		{
			// Full 960x640 defaults. The real clip rectangle replaces them near the end of Init.
			m_ClipRect[i] = new Rect(0f, 0f, 960f, 640f);
		}
		m_ItemWindowRect = new Rect(0f, 0f, 960f, 640f);

		m_EnableLeft = false;
		m_EnableRight = false;

		m_RequestChangeBeforeParts = false;
		m_BeforeParts = 0;
		m_BeforeColor = 0;
		m_BeforePartsCategory = 0;

		m_MessageTask = eMessageTask.WAIT;
		m_MessageText = string.Empty;
		m_RequestCloseMessage = false;

		m_DisableInput = false;

		m_TimingSelectParts = false;

		m_Process = eProcess.NULL;
		m_NextProcess = eProcess.NULL;
		m_CancelProcessFlag = new bool[(int)eProcess.MAX];
		for (int i = 0; i < (int)eProcess.MAX; i++)
		{
			m_CancelProcessFlag[i] = false;
		}
		m_InitProcess = false;
		m_ProcessTimer = 0f;
		// These defaults match what UpdateWaitEffect restores after each stage swap.
		m_ProcessPlayAnimeStart = true;
		m_ProcessPlayAnimeEnd = true;
		m_ProcessClearDraw = true;
		
		m_Scroll = new float[(int)eSwipe.MAX];
		for (int i = 0; i < (int)eSwipe.MAX; i++)
		{
			m_Scroll[i] = 0f;
		}

		m_Connect = new ConnectData();

		// The containers are parented under this object so they follow its active state and
		// transform.
		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = this.transform;
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = this.transform;

		//init sprite
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for (int i = 0; i < (int)eSprite.MAX; i++)
		{
			int j = i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[j], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
		}
		// The part-count label stays hidden until SetDispSelectParts shows it.
		m_Sprite[(int)eSprite.TEXT_PARTS_NUM].SetVisible(false);

		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);
		// Each entry plus one is the number of sprite rows a button takes. With six entries of 1,
		// each button takes 2 rows, so the start rows are 0, 2, 4, 6, 8 and 10, and SORT_HAVE
		// begins at row 10.
		int[] initType_btn = new int[]{
			1,//eButton.SELECT_PARTS_L
			1,//eButton.SELECT_PARTS_R,
			1,//eButton.SELECT_PARTS_TOP,
			1,//eButton.SELECT_PARTS_END,
			1,//eButton.SELECT_PARTS_BACK,
			1,//eButton.SORT_HAVE,
		};
		m_Button = new GameButton[(int)eButton.MAX];

		int scan_btn = 0;
		for (int i = 0; i < (int)eButton.MAX; i++)
		{
			int j = i;
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, (int)initType_btn[j] + 1, scan_btn, m_Btn.transform);
			if (i == (int)eButton.SELECT_PARTS_L
				|| i == (int)eButton.SELECT_PARTS_R
				|| i == (int)eButton.SELECT_PARTS_TOP
				|| i == (int)eButton.SELECT_PARTS_END )
			{
				// Widens the touch area of the four scroll buttons only.
				m_Button[i].SetInputAdjustSize(6f, 18f);
			}
			m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);

			if (i == (int)eButton.SORT_HAVE)
			{
				m_SortHavePartsButtonLayout = scan_btn;
			}

			scan_btn += (int)initType_btn[j] + 1;
		}
		// Moves the four scroll buttons from FRONT, set above, to WINDOW_3.
		for (int i = (int)eButton.SELECT_PARTS_L; i <= (int)eButton.SELECT_PARTS_END; i++)
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		}
		// SORT_HAVE keeps no automatic toggle look. SetDispButtonSortHaveParts swaps its sprites
		// instead.
		for (int i = (int)eButton.SORT_HAVE; i <= (int)eButton.SORT_HAVE; i++)
		{
			m_Button[i].SetToggleReactionOff(true);
		}
		// All buttons start inactive and appear only when SetDispSelectParts runs.
		for (int i = (int)eButton.SELECT_PARTS_L; i <= (int)eButton.SORT_HAVE; i++)
		{
			m_Button[i].gameObject.SetActive(false);
		}

		//init text
		m_Text = new GameFont[(int)eText.MAX];
		Vector3[] pos_text = new Vector3[]
		{
			new Vector3(574f, 538f, 17f),// eText.NAME
			new Vector3(480f, 300f, 7f),// eText.MESSAGE
		};
		float[] size_text = new float[]
		{
			0.55f,//eText.NAME
			0.55f,//eText.MESSAGE
		};
		for (int i = 0; i < (int)eText.MAX; i++)
		{
			// The cast drops z for Create. z is applied separately by SetGameObjectPosZ below.
			Vector2 pos = (Vector2)pos_text[i];
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos.x, pos.y, string.Empty);
			this.m_Text[i].SetSize(size_text[i]);
			m_Text[i].SetVisible(true);
			m_Text[i].gameObject.layer = 21;
			m_Text[i].SetLineSpacing(0.7f);
			m_Text[i].transform.parent = m_Gui.transform;
			m_Text[i].transform.localScale = Vector3.one;
			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, pos_text[i].z);
		}

		//init number
		m_Number = new NumberBase[(int)eNumber.MAX];

		GameSpriteMan.SpriteInit[] spriteNumArray;
		spriteNumArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout);
		//				int drawDigit, NumberBase.ePivot pivot, bool isLoop, bool hideZero, bool displayZero, float adjust, float adjust_zero, bool isOverDigitDrawSide, float overDigitDrawSide
		NumberBase.InitParam[] numberInitParam = new NumberBase.InitParam[]
		{
			new NumberBase.InitParam(m_PartsNum, 3, NumberBase.ePivot.RIGHT, false, false, false, 18f, 18f, false, 0f)//eNumber.PARTS_NUM
		};
		for (int i = 0; i < (int)eNumber.MAX; i++)
		{
			// Entry i of eNumber takes its template from layout row NUMBER_PARTS_NUM + i.
			int spriteMax_num = (int)eLayout.NUMBER_PARTS_NUM + i;
			m_Number[i] = NumberBase.Initialize(m_SpriteInit[spriteMax_num], m_Gui.transform, spriteNumArray, numberInitParam[i]);
			m_Number[i].SetLayer(21);
		}
		m_Number[(int)eNumber.PARTS_NUM].SetVisible(false);


		Rect safeArea;
		Vector2 originPoint;

		//init item window
		safeArea = new Rect(0f, 0f, Screen.width, Screen.height);
		originPoint = new Vector2(325f, 220f);
		m_ItemWindow = new ItemWindowBase[(int)eWindow.MAX];
		GameSpriteMan.SpriteInit[] spriteWindowArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ItemWindowSpriteLayout);
		GameSpriteMan.SpriteInit[] spriteNewArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewSpriteLayout);
		GameSpriteMan.SpriteInit[] spriteSaleArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSaleSpriteLayout);
		GameSpriteMan.SpriteInit[] spriteNewReleaseArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewReleaseSpriteLayout);
		GameSpriteMan.SpriteInit[] spriteNewAppeaceArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewAppearSpriteLayout);
		GameSpriteMan.SpriteInit[] spriteSpecialPartsArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpecialPartsSpriteLayout);
		int scan_itemwindow = 0;
		int spriteMax_base_itemwindow = (int)eLayout.ITEM_WINDOW_SELECT_PARTS;
		// Element spacing is the plate's width and its height plus a 12-unit gap.
		Vector2 interval_itemwindow = new Vector2(m_SpriteInit[spriteMax_base_itemwindow].m_Rect.width, m_SpriteInit[spriteMax_base_itemwindow].m_Rect.height + 12f);

		ItemWindowBase.InitParam initParam_itemwindow = new ItemWindowBase.InitParam
			(false, ItemWindowBase.eScroll.HORIZON, originPoint.x, originPoint.y, interval_itemwindow.x, interval_itemwindow.y
				, 2, GameSpriteMan.eLayer.WINDOW_2
			);

		// Runs while m_SelectUnit is still -1, and it also sets m_PartsMax as a side effect.
		int[] idList = CreatePartsIDList();
		ItemWindowParts.CreateParam createParam_itemwindow = new ItemWindowParts.CreateParam
			(m_SpriteInit[spriteMax_base_itemwindow], m_SpriteInit[(int)eLayout.PLATE_DISABLE_PARTS]
			, spriteWindowArray, spriteNewArray, spriteSaleArray
			, spriteNewReleaseArray, spriteNewAppeaceArray, spriteSpecialPartsArray
			, m_Gui.transform, null, initParam_itemwindow
			, idList, idList.Length, true
			);
		m_ItemWindow[scan_itemwindow] = ItemWindowParts.Initialize(createParam_itemwindow);
		// The cursor starts on the committed part.
		m_ItemWindow[scan_itemwindow].InitCursor(m_SpriteInit[(int)eLayout.PLATE_ON_SELECT_PARTS], m_SelectPartsID, true);
		m_ItemWindow[scan_itemwindow].InitTouchCursor(m_SpriteInit[(int)eLayout.PLATE_TOUCH_SELECT_PARTS]);
		// The window stays hidden and unselectable until SetDispSelectParts shows it.
		m_ItemWindow[scan_itemwindow].SetDisableInput(true);
		m_ItemWindow[scan_itemwindow].SetVisible(false);

		//init prefab
		GameObject windowConfirmBodyObject = GameObject.Instantiate(m_WindowConfirmBodyPrefab);
		m_WindowConfirmBody = windowConfirmBodyObject.GetComponent<WindowConfirmBody>();
		m_WindowConfirmBody.transform.parent = this.transform;
		//				int cost, bool isNPC
		m_WindowConfirmBody.Init(0, false);

		AnimationClip animClipIn = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip animClipOut = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
		GameObject windowConfirmMessageObject = GameObject.Instantiate(m_WindowCommonPrefab);
		m_WindowMessage = windowConfirmMessageObject.GetComponent<WindowCommon>();
		//				int layer, bool isUseBack, AnimationClip in, AnimationClip out, float autoCloseTime
		m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_3, false, animClipIn, animClipOut, 8f);

		AnimationClip animClipIn2 = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip animClipOut2 = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
		GameObject windowConfirmMessageObject2 = GameObject.Instantiate(m_WindowCommonPrefab);
		m_WindowConfirmMessage = windowConfirmMessageObject2.GetComponent<WindowCommon>();
		//				int layer, bool isUseBack, AnimationClip in, AnimationClip out, float autoCloseTime
		m_WindowConfirmMessage.Init(GameSpriteMan.eLayer.WINDOW_3, false, animClipIn2, animClipOut2, 5f);

		GameObject interfaceEditParamObject = GameObject.Instantiate(m_InterfaceEditParamPrefab);
		m_InterfaceEditParam = interfaceEditParamObject.GetComponent<InterfaceEditParam>();
		m_InterfaceEditParam.transform.parent = this.transform;
		//				int layerMax, InterfaceEditParam.eStyle style
		m_InterfaceEditParam.Init(GameSpriteMan.eLayer.FRONT, InterfaceEditParam.eStyle.ONLY_COMBO);

		//etc
    GameObject unitSortObject = GameObject.Find("UnitSortObject");
    m_UnitSort = unitSortObject.GetComponent<UnitSort>();

    GameObject canvasObject = GameObject.Find("Canvas");
    m_Canvas = canvasObject.GetComponent<Canvas>();
    m_CanvasScaler = canvasObject.GetComponent<UnityEngine.UI.CanvasScaler>();

		//Window2 Camera setting
		Vector2 centerForItemWindow = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetCenterPos();
		centerForItemWindow.y -= 75f;
		Vector2 sizeForItemWindow = new Vector2(375f, 450f);
		safeArea = new Rect(centerForItemWindow.x - sizeForItemWindow.x * 0.5f, centerForItemWindow.y - sizeForItemWindow.y * 0.5f, sizeForItemWindow.x, sizeForItemWindow.y);
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(safeArea, GameCameraMan.eCamera.WINDOW_2, false);
    GameObject cameraWindow2Object = GameObject.Find("GlobalScriptMan/GameCamera/CameraWindow_2");
    Camera cameraWindow2 = cameraWindow2Object.GetComponent<Camera>();
    GameObject cameraForCanvasObject = GameObject.Find("uGUICamera");
    Camera cameraForCanvas = cameraForCanvasObject.GetComponent<Camera>();
    // The uGUI camera copies the window-2 camera's orthographic size and viewport, so the canvas
    // lines up with that camera as it stands at this point.
    cameraForCanvas.orthographicSize = cameraWindow2.orthographicSize;
    cameraForCanvas.rect = cameraWindow2.rect;

    // The base ratio is 640/960 ≈ 0.667. A 1024x768 screen gives 0.75, which is larger, so the
    // scaler match becomes 0.6. A 1920x1080 screen gives 0.5625 and keeps the scaler's existing
    // value.
    float basicScreenRatio = 640f / 960f;
    float windowDisplayRate = (float)Screen.height / (float)Screen.width;
    if (basicScreenRatio < windowDisplayRate)
    {
      m_CanvasScaler.matchWidthOrHeight = 0.6f;
    }


    // The 325x220 box around the item window centre becomes the stored clip rectangle and the
    // final WINDOW_2 camera window. It replaces the 375x450 box set above, and m_ItemWindowRect
    // keeps it for the swipe area.
    Vector2 centerForClip1 = m_ItemWindow[(int)eWindow.SELECT_PARTS].GetCenterPos();
		Vector2 sizeForClip1 = new Vector2(325f, 220f);
		safeArea = new Rect(centerForClip1.x - sizeForClip1.x * 0.5f, centerForClip1.y - sizeForClip1.y * 0.5f, sizeForClip1.x, sizeForClip1.y);
		m_ClipRect[(int)eClip.WINDOW_CAMERA_2] = safeArea;
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(safeArea, GameCameraMan.eCamera.WINDOW_2, false);
		m_ItemWindowRect = safeArea;

		//Swipe
		m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
		for (int i = 0; i < (int)eSwipe.MAX; i++)
		{
			m_InputSwipe[i] = new InputSwipe();
			m_InputSwipe[i].SetSwipeParam(PARTS_SCROLL_SPEED, 0.78f, 0.88f, 0.03f);
		}
		int inputSwipe_window = (int)eSwipe.SCROLL_ITEM_WINDOW;
		// The swipe reacts only to input inside the clip rectangle.
		m_InputSwipe[inputSwipe_window].SetEnableArea(safeArea);

		//Parent change
		Transform transMessageWindow = m_WindowMessage.GetRootTransform();
		// The message text moves under the message window's root so it opens and closes with that
		// window.
		m_Text[(int)eText.MESSAGE].transform.parent = transMessageWindow;
	}

	/// <summary>
	/// Call once after Init. Part id 0 leaves the saved tag parts unchanged, so the stat panel
	/// shows the current loadout. m_Process is still NULL here, so SetDrawWaitEffect flags nothing
	/// as cancelled and simply queues SELECT_UNIT behind WAIT_EFFECT.
	/// </summary>
	public void InitDisp()
	{
		SetDispSpecialParts(0, false);
		m_InterfaceEditParam.ChangeDispSpecialParts(m_PartsParamAttack, m_PartsParamDefense, m_ComboID);

		SetDrawWaitEffect(eProcess.SELECT_UNIT, true);
		ClearDrawConfirmBuyParts();
	}

	/// <summary>
	/// The return value is true only when input was allowed but some handler consumed it this
	/// frame. For example, with enable true, pressing the L button clears m_InputEnable and the
	/// result is true. The method returns false before InitDisp has set a stage.
	/// </summary>
	public bool UpdateInput(bool enable = true)
	{
		if(m_Process == eProcess.NULL)
		{
			return false;
		}

		// Resets the per-frame fields, so a condition reported last frame does not repeat.
		m_Connect.Clear();
		m_TimingSelectParts = false;

		// SetDisableInput acts on top of the caller's enable flag.
		enable &= (m_DisableInput == false);

		m_InputEnable = enable;
		// Restoring the preview takes priority. It fills the condition before the stage handler
		// runs, and a handler may overwrite it in the same frame.
		if(m_RequestChangeBeforeParts)
		{
			m_Connect.m_Condition = eCondition.SELECT_PARTS;
			m_Connect.m_PartsId = m_BeforeParts;
			m_Connect.m_PartsColor = m_BeforeColor;
			m_Connect.m_UpdateParam = false;

			m_InputEnable = false;
			m_RequestChangeBeforeParts = false;
		}
		switch(m_Process)
		{
			case eProcess.WAIT_EFFECT:
			UpdateWaitEffect();
			break;

			case eProcess.SELECT_UNIT:
			UpdateSelectUnit();
			break;

			case eProcess.SELECT_PARTS:
			UpdateSelectParts();
			break;

			case eProcess.CONFIRM_BUY_PARTS:
			UpdateConfirmBuyParts();
			break;
		}
		// The message popup advances every frame, whatever the stage.
		UpdateMessage();

		// Records the stage as the handler left it, which may already be WAIT_EFFECT after a
		// transition.
		m_Connect.Set(m_InputEnable, m_Process, 0, 0);
		return (enable && (m_InputEnable == false));
	}

	public ConnectData GetConnectData()
	{
		return m_Connect;
	}

	/// <summary>
	/// Returns the shared WINDOW_2 camera to the full 960x640 area.
	/// </summary>
	public void Finish()
	{
		//Back window camera
		Rect safeArea = new Rect(0f, 0f, 960f, 640f);
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(safeArea, GameCameraMan.eCamera.WINDOW_2, false);
	}

	/// <summary>
	/// The shared camera may have been resized while this object was inactive (Finish sets it to
	/// full screen), so the stored clip rectangle is reapplied on show.
	/// </summary>
	public void SetActiveObject(bool active)
	{
		this.gameObject.SetActive(active);

		if(active == true)
		{
			SetWindowCameraRect(true, true);
		}
	}

	/// <summary>
	/// Only the window-2 flag has an effect here.
	/// </summary>
	public void SetWindowCameraRect(bool window1, bool window2)
	{
		if(window2 == true)
		{
			MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(m_ClipRect[(int)eClip.WINDOW_CAMERA_2], GameCameraMan.eCamera.WINDOW_2, false);
		}
	}

	/// <summary>
	/// Blocks this tab's UpdateInput handlers and the item window's selection together.
	/// SetDisableInputItemWindow touches only the latter.
	/// </summary>
	public void SetDisableInput(bool disable)
	{
		m_DisableInput = disable;

		//item window
		int item = (int)eWindow.SELECT_PARTS;
		m_ItemWindow[item].SetDisableSelect2(disable);
	}

	public void SetDisableInputConfirmWindow(bool disable)
	{
		m_WindowConfirmBody.SetDisableInputBuyButton(disable);
	}

	public bool IsOpenConfirmWindow()
	{
		return m_WindowConfirmBody.IsOpen();
	}

	public void SetDisableInputItemWindow(bool disable)
	{
		int item = (int)eWindow.SELECT_PARTS;
		m_ItemWindow[item].SetDisableSelect2(disable);
	}

	public void ChangeDisp()
	{
		int item = (int)eWindow.SELECT_PARTS;
		m_ItemWindow[item].Reload();
	}

	public void SetSelectPartsID(int partsID)
	{
		m_SelectPartsID= partsID;
	}

	public bool IsTimingSelectParts()
	{
		return m_TimingSelectParts;
	}

	/// <summary>
	/// Enters the confirm stage at once, without a WAIT_EFFECT step. It stores the caller's point
	/// ids for the PLAY_PURCHASE report and previews partsID. SetTryWear runs first, so the
	/// currently committed part becomes the one restored on cancel.
	/// </summary>
	public void StartDispConfirmBuy(int point, int pointDecide, int partsID)
	{
		m_Connect.m_PointID = point;
		m_Connect.m_PointDecideID = pointDecide;
		m_TempSelectItem = partsID;
		int item = (int)eWindow.SELECT_PARTS;
		m_TempItemDisable = m_ItemWindow[item].IsElementDisable(partsID);

		ClearDrawSelectUnit();
		SetDispSelectParts(true);

		SetTryWear(partsID);
		SetDispSpecialParts(partsID, false);
		m_InterfaceEditParam.ChangeDispSpecialParts(m_PartsParamAttack, m_PartsParamDefense, m_ComboID);

		bool firstBuy = false;
		m_WindowConfirmBody.Open(m_TempSelectItem, m_TempItemDisable, firstBuy, false);

		m_Process = eProcess.CONFIRM_BUY_PARTS;
	}

	/// <summary>
	/// Every threshold is 0 and the timer only grows, so the wait ends on the first call after
	/// SetDrawWaitEffect. If m_NextProcess is NULL or WAIT_EFFECT, no case matches and the machine
	/// stays here.
	/// </summary>
	void UpdateWaitEffect()
	{
		bool endWait = false;
		if(m_InitProcess == false)
		{

			m_InitProcess = true;
		}
		m_ProcessTimer += Time.deltaTime;

		switch(m_NextProcess)
		{
			case eProcess.SELECT_UNIT: endWait = (m_ProcessTimer >= 0f) ? true : false;
			break;

			case eProcess.SELECT_PARTS: endWait = (m_ProcessTimer >= 0f) ? true : false;
			break;

			case eProcess.CONFIRM_BUY_PARTS: endWait = (m_ProcessTimer >= 0f) ? true : false;
			break;
		}
		if(endWait == true)
		{

			// The lock path in UpdateSelectParts turns this off, so the parts list stays drawn
			// behind the confirm window.
			if(m_ProcessClearDraw == true)
			{
				for(int i = 0; i < (int)eProcess.MAX; i++)
				{
					if(m_CancelProcessFlag[i] == true)
					{
						switch((eProcess)i)
						{
							case eProcess.SELECT_UNIT: ClearDrawSelectUnit();
							break;

							case eProcess.SELECT_PARTS: ClearDrawSelectParts();
							break;

							case eProcess.CONFIRM_BUY_PARTS: ClearDrawConfirmBuyParts();
							break;
						}
					}
				}
			}

			// Promotes the queued stage and resets all transition flags to their defaults for the
			// next change.
			m_Process = m_NextProcess;
			m_NextProcess = eProcess.NULL;
			for(int i = 0; i < (int)eProcess.MAX; i++)
			{
				m_CancelProcessFlag[i] = false;
			}
			m_InitProcess = false;
			m_ProcessTimer = 0f;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;
		}
	}

	/// <summary>
	/// Consumes UnitSort's decision flag by clearing it, so one decision triggers a single
	/// transition. The display is built here and again inside SetDrawWaitEffect. Because m_Process
	/// is still SELECT_UNIT, SELECT_UNIT is the stage flagged as cancelled, and its canvas is
	/// hidden when the wait ends.
	/// </summary>
	void UpdateSelectUnit()
	{
		UnitSort.ConnectData unitConnect = m_UnitSort.GetConnectData();
		if(unitConnect.m_Decision == true)
		{
			unitConnect.m_Decision = false;


			m_SelectUnit = unitConnect.m_SortUnit;

			SetDispSelectParts(true);
			SetDrawWaitEffect(eProcess.SELECT_PARTS, true);

			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
		}
	}

	/// <summary>
	/// Each single-pass loop lets a consumed press break out early. Every check also requires
	/// m_InputEnable, so at most one button acts per frame, in enum order, ahead of the item window
	/// and swipe code below.
	/// </summary>
	void UpdateSelectParts()
	{
    // IsButton only consumes the input. IsDown stops any momentum and pushes the scroll by
    // +PARTS_SCROLL_SPEED.
    for (int i = (int)eButton.SELECT_PARTS_L; i <= (int)eButton.SELECT_PARTS_L; i++)
		{
			if(m_InputEnable == true)
			{
				if(m_Button[i].IsButton() == true)
				{
					m_InputEnable = false;
					break;
				}
				else if(m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].StopScroll();
					m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].AddScrollH(PARTS_SCROLL_SPEED);
					break;
				}
			}
		}
		for (int i = (int)eButton.SELECT_PARTS_R; i <= (int)eButton.SELECT_PARTS_R; i++)
    {
			if(m_InputEnable == true)
			{
				if(m_Button[i].IsButton() == true)
				{
					m_InputEnable = false;
					break;
				}
				else if(m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].StopScroll();
					m_InputSwipe[(int)eSwipe.SCROLL_ITEM_WINDOW].AddScrollH(-PARTS_SCROLL_SPEED);
					break;
				}
			}
		}
		// Jumps to the nearest key position whose scroll value is above the current one, scanning
		// the key list from its end. Once one is found, nextType becomes 2 and the later keys
		// change nothing. While nothing is found, the committed part's own position wins if it
		// lies strictly between this key and the previous one and above the current scroll.
		// Example: current -300, keys at 0, -200 and -500, committed part at -250. At the -500 key
		// the part qualifies, so the scroll becomes -250. With the part at -350, the -200 key is
		// picked instead.
		for (int i = (int)eButton.SELECT_PARTS_TOP; i <= (int)eButton.SELECT_PARTS_TOP; i++)
		{
			if(m_InputEnable == true)
			{
				if(m_Button[i].IsButton() == true)
				{
					m_InputEnable = false;
					int swipe = (int)eSwipe.SCROLL_ITEM_WINDOW;
					m_InputSwipe[swipe].StopScroll();
					float currentScrollH = m_InputSwipe[swipe].GetScrollH();

					int item = (int)eWindow.SELECT_PARTS;
					int oldSpecialPartsID = m_SelectPartsID;
					float oldSpecialPartsBase = m_ItemWindow[item].GetBasePosScrollX(oldSpecialPartsID, true);
					float oldSpecialParts = oldSpecialPartsBase * -1f;

					//make key list
					int[] keyList = CreatePartsIDListOnKey();

					int listNum = keyList.Length;
					int nextType = 0;
					float nextValue = 0f;
					for(int j = listNum - 1; j >= 0; j--)
					{
						int id = keyList[j];
						float newBase = m_ItemWindow[item].GetBasePosScrollX(id, false);
						float newScrollH = newBase * -1f;
						if(newScrollH > currentScrollH)
						{
							//next id is specialParts
							nextType = (nextType == 0) ? 1 : 2;
						}
						else
						{
							nextType = (nextType == 0) ? nextType : 2;
						}

						if(nextType == 1)
						{
							nextValue = newScrollH;
						}
						else if((nextType == 0) && (j - 1 >= 0))
						{
							if((oldSpecialPartsBase >= 0f))
							{
								float zenBase = m_ItemWindow[item].GetBasePosScrollX(keyList[j - 1], false);
								float zenScrollH = zenBase * -1f;
								if((newScrollH < oldSpecialParts) && (oldSpecialParts < zenScrollH) && (oldSpecialParts > currentScrollH))
								{
									nextType = 1;
									nextValue = oldSpecialParts;
								}
							}
						}
					}

					if(nextType != 0)
					{
						m_InputSwipe[swipe].SetScrollH(nextValue);
					}

					break;
				}
				else if(m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		// Mirror of TOP: it scans from the start for the first key whose scroll is below the
		// current one, or the committed part lying strictly between this key and the next one and
		// below the current scroll. Example: current -100, keys at 0, -200 and -500, committed
		// part at -150. At key 0 the part lies between -200 and 0, so the scroll becomes -150.
		for (int i = (int)eButton.SELECT_PARTS_END; i <= (int)eButton.SELECT_PARTS_END; i++)
		{
			if(m_InputEnable == true)
			{
				if(m_Button[i].IsButton() == true)
				{
					m_InputEnable = false;
					int swipe = (int)eSwipe.SCROLL_ITEM_WINDOW;
					m_InputSwipe[swipe].StopScroll();
					float currentScrollH = m_InputSwipe[swipe].GetScrollH();

					int item = (int)eWindow.SELECT_PARTS;
					int oldSpecialPartsID = m_SelectPartsID;
					float oldSpecialPartsBase = m_ItemWindow[item].GetBasePosScrollX(oldSpecialPartsID, true);
					float oldSpecialParts = oldSpecialPartsBase * -1f;

					//make key list
					int[] keyList = CreatePartsIDListOnKey();

					int listNum = keyList.Length;
					int nextType = 0;
					float nextValue = 0f;
					for(int j = 0; j < listNum; j++)
					{
						int id = keyList[j];
						float newBase = m_ItemWindow[item].GetBasePosScrollX(id, false);
						float newScrollH = newBase * -1f;
						if(newScrollH < currentScrollH)
						{
							//next id is specialParts
							nextType = (nextType == 0) ? 1 : 2;
						}
						else
						{
							nextType = (nextType == 0) ? nextType : 2;
						}

						if(nextType == 1)
						{
							nextValue = newScrollH;
						}
						else if((nextType == 0) && (j + 1 < listNum))
						{
							if((oldSpecialPartsBase >= 0f))
							{
								float nextBase = m_ItemWindow[item].GetBasePosScrollX(keyList[j + 1], false);
								float nextScrollH = nextBase * -1f;
								if((nextScrollH < oldSpecialParts) && (oldSpecialParts < newScrollH) && (oldSpecialParts < currentScrollH))
								{
									nextType = 1;
									nextValue = oldSpecialParts;
								}
							}
						}
					}

					if(nextType != 0)
					{
						m_InputSwipe[swipe].SetScrollH(nextValue);
					}

					break;
				}
				else if(m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		// BACK does not clear m_InputEnable or break, so the checks below still run this frame.
		// Leaving flags SELECT_PARTS as cancelled, so the list is cleared when the wait ends.
		for (int i = (int)eButton.SELECT_PARTS_BACK; i <= (int)eButton.SELECT_PARTS_BACK; i++)
		{
			if(m_InputEnable == true)
			{
				if(m_Button[i].IsButton() == true)
				{
					SetDrawWaitEffect(eProcess.SELECT_UNIT, true);
				}
			}
		}
		// IsDown flips the filter flag once per press and swaps the button sprite. IsCancel flips
		// it back. IsButton applies the filter: it rebuilds the list, keeps the cursor on the
		// committed part and scrolls to the start.
		for (int i = (int)eButton.SORT_HAVE; i <= (int)eButton.SORT_HAVE; i++)
		{
			if(m_InputEnable == true)
			{
				if(m_Button[i].IsButton() == true)
				{
					m_InputEnable = false;
					m_SortHavePartsOnTimingFlag = false;

					int item = (int)eWindow.SELECT_PARTS;
					int oldSpecialPartsID = m_SelectPartsID;
					int[] newIDList = CreatePartsIDList();
					m_ItemWindow[item].Change(null, newIDList, newIDList.Length);
					m_ItemWindow[item].SetCursor(oldSpecialPartsID);
					m_ItemWindow[item].SetScrollH(0f);
					m_ProcessPlayAnimeStart = false;
					SetDispSelectParts(true);

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if(m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					if(m_SortHavePartsOnTimingFlag == false)
					{
						m_SortHavePartsOnTimingFlag = true;
						m_SortHavePartsFlag = (m_SortHavePartsFlag == true) ? false : true;
						SetDispButtonSortHaveParts();
					}
					break;
				}
				else if(m_Button[i].IsCancel() == true)
				{
					m_InputEnable = false;

					m_SortHavePartsFlag = (m_SortHavePartsFlag == true) ? false : true;
					SetDispButtonSortHaveParts();
					m_SortHavePartsOnTimingFlag = false;
					break;
				}
			}
		}

		int item1 = (int)eWindow.SELECT_PARTS;
		int cursorItem = m_ItemWindow[item1].GetCursorElement();
		int touchItem = m_ItemWindow[item1].GetTouchCursorElement();
		int chosenItem = m_ItemWindow[item1].GetChosenElement();

		// A part counts as usable when the player has it or both of its tag conditions are ≤ 0,
		// the same rule the list filters use.
		if((chosenItem != -1) && m_ItemWindow[item1].IsChosenItem())
		{
			//chose
			int selectID = cursorItem;
			m_TempSelectItem = cursorItem;
			int item = (int)eWindow.SELECT_PARTS;
			m_TempItemDisable = m_ItemWindow[item].IsElementDisable(cursorItem);

			m_TimingSelectParts = true;

			int id = selectID;
			EditPartsData data = (id >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(id) : null;
			bool active = (id >= 1) ? data.HaveFlag : false;
			if ((data.TagCondStage <= 0) && (data.TagCondLevel <= 0))
			{
				active = true;
			}

			if(active == true)
			{
				m_SelectPartsID = cursorItem;
				m_TouchPartsID = cursorItem;
				SetDispSpecialParts(m_TouchPartsID, false);
				m_InterfaceEditParam.ChangeDispSpecialParts(m_PartsParamAttack, m_PartsParamDefense, m_ComboID);

				m_Connect.m_Condition = eCondition.SELECT_PARTS;
				m_Connect.m_PartsId = cursorItem;
				m_Connect.m_PartsColor = 0;
				m_Connect.m_UpdateParam = true;

				SetPartsNameText(data.Name);
				MonoSingleton<UserData>.instance.TagPackage = cursorItem;

				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

				m_InputEnable = false;
			}
			else
			{
				//lock
				m_ItemWindow[item1].SetCursor(m_SelectPartsID);

				m_ProcessPlayAnimeStart = true;
				m_ProcessPlayAnimeEnd = false;
				m_ProcessClearDraw = false;

				SetDrawWaitEffect(eProcess.CONFIRM_BUY_PARTS, false);

				m_ItemWindow[0].SetDisableTime(0.5f);
				SetTryWear(cursorItem);
				SetDispSpecialParts(cursorItem, false);

				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

				m_InputEnable = false;
			}
			return;
		}

		// Previews the hovered part. On release (touchItem -1), the display returns to the
		// committed part with isCancel true. For example, hover part 12 and the stats show 12;
		// release and parts becomes m_SelectPartsID with cancel true. Ids below 1 show an empty
		// name.
		if(m_TouchPartsID != touchItem)
		{
			//change touch
			int parts = (touchItem == -1) ? m_SelectPartsID : touchItem;
			int oldParts = ((m_TouchPartsID == -1)) ? m_SelectPartsID : m_TouchPartsID;
			bool cancel = ((touchItem == -1) && (oldParts != -1)) ? true : false;
			m_TouchPartsID = touchItem;
			SetDispSpecialParts(parts, cancel);
			m_InterfaceEditParam.ChangeDispSpecialParts(m_PartsParamAttack, m_PartsParamDefense, m_ComboID);

			EditPartsData data = (parts >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(parts) : null;
			string name = (data != null) ? data.Name : string.Empty;
			SetPartsNameText(name);
		}

		// Activity in the item window or the swipe also counts as consumed input for this frame.
		m_InputEnable &= (m_ItemWindow[item1].IsInput() == true) ? false : true;
		//Swipe
		m_InputSwipe[0].Update();
		m_Scroll[0] = m_InputSwipe[0].GetScrollH();
		m_ItemWindow[0].SetScrollH(m_Scroll[0]);
		m_InputEnable &= (m_InputSwipe[0].IsInput() == true) ? false : true;
		// L and TOP hide at the maximum horizontal scroll, and R and END hide at the minimum, so
		// only directions that can still move are offered.
		m_EnableLeft = (m_InputSwipe[0].IsScrollMaxH() == true) ? false : true;
		m_Button[(int)eButton.SELECT_PARTS_L].gameObject.SetActive(m_EnableLeft);
		m_Button[(int)eButton.SELECT_PARTS_TOP].gameObject.SetActive(m_EnableLeft);
		m_EnableRight = (m_InputSwipe[0].IsScrollMinH() == true) ? false : true;
		m_Button[(int)eButton.SELECT_PARTS_R].gameObject.SetActive(m_EnableRight);
		m_Button[(int)eButton.SELECT_PARTS_END].gameObject.SetActive(m_EnableRight);
		// Restarts each visible arrow's idle animation 0 whenever it is not playing.
		if(m_EnableLeft == true)
		{
			if(m_Button[(int)eButton.SELECT_PARTS_L].IsAnim(0) == false)
			{
				m_Button[(int)eButton.SELECT_PARTS_L].AnimPlay(0);
			}
		}
		if(m_EnableRight == true)
		{
			if(m_Button[(int)eButton.SELECT_PARTS_R].IsAnim(0) == false)
			{
				m_Button[(int)eButton.SELECT_PARTS_R].AnimPlay(0);
			}
		}
		if(m_EnableLeft == true)
		{
			if(m_Button[(int)eButton.SELECT_PARTS_TOP].IsAnim(0) == false)
			{
				m_Button[(int)eButton.SELECT_PARTS_TOP].AnimPlay(0);
			}
		}
		if(m_EnableRight == true)
		{
			if(m_Button[(int)eButton.SELECT_PARTS_END].IsAnim(0) == false)
			{
				m_Button[(int)eButton.SELECT_PARTS_END].AnimPlay(0);
			}
		}

		m_Connect.m_EnableControl3D = true;
	}

	/// <summary>
	/// Sets m_DisableParentInput every frame to tell the caller to hold its own input while the
	/// confirm window is up.
	/// </summary>
	void UpdateConfirmBuyParts()
	{
		m_Connect.m_DisableParentInput = true;

		if(m_InitProcess == false)
		{
			m_InitProcess = true;
		}

		// Renewed every frame to keep the item window inactive while the confirm window is shown.
		// The cancel path cuts the pause to 0.5 s.
		m_ItemWindow[0].SetDisableTime(100f);

		m_InputEnable &= m_WindowConfirmBody.UpdateInput(m_InputEnable) ? false : true;

		// buy check
		WindowConfirmBody.ConnectData buyConDat = m_WindowConfirmBody.GetConnectData();
		WindowConfirmBody.eCondition buyCondition = buyConDat.m_Condition;
		
    // Only button results are handled. Both buy results report BUY_PARTS with the shop item this
    // frame, then fall into the cancel branch. That branch restores the preview and queues the
    // before-part report for the next UpdateInput. It returns to SELECT_PARTS through WAIT_EFFECT
    // with clear-draw on.
    switch (buyCondition)
    {
			case WindowConfirmBody.eCondition.INPUT_BUTTON:
        // The part saved by SetTryWear, restored on cancel or buy and reported as the old part on
        // purchase.
        int oldParts = m_BeforeParts;
        switch (buyConDat.m_Input)
        {
          case WindowConfirmBody.eInput.BUY_MONEY://money
          m_Connect.m_Condition = eCondition.BUY_PARTS;
          m_Connect.m_BuyItemID = buyConDat.m_ShopItemID;
          Debug.Log(
            "Buy parts money : parts id[" + m_TempSelectItem + "]"
            + " shop id[" + m_Connect.m_BuyItemID + "]");
          goto case WindowConfirmBody.eInput.BUY_CANCEL;

          case WindowConfirmBody.eInput.BUY_GOLD://gold
          m_Connect.m_Condition = eCondition.BUY_PARTS;
          m_Connect.m_BuyItemID = buyConDat.m_ShopItemID;
          Debug.Log(
            "Buy parts gold : parts id[" + m_TempSelectItem + "]"
            + " shop id[" + m_Connect.m_BuyItemID + "]");
          goto case WindowConfirmBody.eInput.BUY_CANCEL;

          case WindowConfirmBody.eInput.BUY_CANCEL:
          default:
          {
            SetDispSpecialParts(oldParts, false);
            m_InterfaceEditParam.ChangeDispSpecialParts(m_PartsParamAttack, m_PartsParamDefense, m_ComboID);
            m_ItemWindow[0].SetDisableTime(0.5f);

            m_RequestChangeBeforeParts = true;

            m_ProcessPlayAnimeStart = false;
            m_ProcessPlayAnimeEnd = true;
            m_ProcessClearDraw = true;

            SetDrawWaitEffect(eProcess.SELECT_PARTS, true);
          }
          break;

          // The stage stays CONFIRM_BUY_PARTS. It hands the caller the chosen item, the part saved
          // by SetTryWear, and the point ids from StartDispConfirmBuy.
          case WindowConfirmBody.eInput.PURCHASE_YES:
          m_Connect.m_Condition = eCondition.PLAY_PURCHASE;
          m_Connect.m_SelectItemID = m_TempSelectItem;
          m_Connect.m_OldPartsID = m_BeforeParts;
          m_Connect.m_OldColorID = m_BeforeColor;
          m_Connect.m_OldPartsCategory = m_BeforePartsCategory;

          Debug.Log(
            "Trans purchase : body id[" + m_TempSelectItem + "]"
            + " old[" + m_Connect.m_OldPartsID + "]"
            + " old color[" + m_Connect.m_OldColorID + "]"
            + " old category[" + m_Connect.m_OldPartsCategory + "]"
            + " point[" + m_Connect.m_PointID + "]"
            + " decide point[" + m_Connect.m_PointDecideID + "]"
            );
          break;

          case WindowConfirmBody.eInput.PURCHASE_NO:
          {
            Debug.Log(
              "Don't trans purchase : body id[" + m_TempSelectItem + "]"
              );
          }
          break;
        }
        break;
		}

		m_Connect.m_EnableControl3D = true;
	}

	/// <summary>
	/// Marks the current stage as cancelled, so UpdateWaitEffect clears its drawing later, and
	/// draws the next stage now. The SetDisp calls set m_Process as well, but it is overwritten to
	/// WAIT_EFFECT at the end, so the new stage begins only once the wait ends.
	/// </summary>
	void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
	{
		if(m_Process != eProcess.NULL)
		{
			m_CancelProcessFlag[(int)m_Process] = true;
		}
		for(int i = 0; i < (int)eProcess.MAX; i++)
		{
			if(m_CancelProcessFlag[i] == true)
			{
				switch((eProcess)i)
				{
					case eProcess.SELECT_PARTS:
					if(m_ProcessPlayAnimeEnd == true)
					{

					}
					break;

					case eProcess.CONFIRM_BUY_PARTS:
					break;
				}
			}
		}

		switch(nextProcess)
		{
			case eProcess.SELECT_UNIT:
			SetDispSelectUnit(changeProcess);
			break;

			case eProcess.SELECT_PARTS:
			SetDispSelectParts(changeProcess);
			break;

			case eProcess.CONFIRM_BUY_PARTS:
			SetDispConfirmBuyParts(changeProcess);
			break;
		}

		m_Process = eProcess.WAIT_EFFECT;
		m_NextProcess = nextProcess;
		m_ProcessTimer = 0f;
	}

	/// <summary>
	/// The unit list is drawn through the uGUI canvas, so showing the stage means enabling it.
	/// </summary>
	void SetDispSelectUnit(bool changeProcess = false)
	{
    m_Canvas.enabled = true;

		m_Process = eProcess.SELECT_UNIT;
	}

	/// <summary>
	/// Restores the saved scroll and rebuilds the list when the unit changed. It then resets the
	/// swipe range to run from minus the window's maximum scroll up to 0; for example, a maximum of
	/// 800 gives -800..0, starting at m_Scroll. It then shows the arrows, the sort and back
	/// buttons, the name, the count and the stats of the committed part.
	/// </summary>
	void SetDispSelectParts(bool changeProcess = false)
	{
		int partsID = m_SelectPartsID;

		//item
		int item = (int)eWindow.SELECT_PARTS;
		int scrollPos = (int)eSwipe.SCROLL_ITEM_WINDOW;
		m_ItemWindow[item].SetScrollH(m_Scroll[scrollPos]);

		if(m_OldUnit != m_SelectUnit)
		{
			int[] idList = CreatePartsIDList();
			m_ItemWindow[item].Change(null, idList, idList.Length);
			m_ItemWindow[item].SetCursor(partsID);
			m_ItemWindow[item].SetScrollH(0f);
			m_OldUnit = m_SelectUnit;
		}
		m_ItemWindow[item].SetVisible(true);

		int swipe = (int)eSwipe.SCROLL_ITEM_WINDOW;
		float top = m_ItemWindow[0].GetMaxScrollX() * -1f;
		float bottom = 0f;
		m_InputSwipe[swipe].ResetScroll();
		m_InputSwipe[swipe].SetScrollLoop(false, false);
		m_InputSwipe[swipe].SetEnableArea(m_ItemWindowRect);
		m_InputSwipe[swipe].Initialize(top, bottom, m_Scroll[swipe]);
		m_Sprite[(int)eSprite.TEXT_PARTS_NUM].SetVisible(true);

		// SELECT_PARTS_L equals 0, the same index as SCROLL_ITEM_WINDOW, so these lines read the
		// item window swipe.
		int i = (int)eButton.SELECT_PARTS_L;
		m_EnableLeft = (m_InputSwipe[i].IsScrollMaxH() == true) ? false : true;
		m_EnableRight = (m_InputSwipe[i].IsScrollMinH() == true) ? false : true;
		m_Button[(int)eButton.SELECT_PARTS_L].gameObject.SetActive(m_EnableLeft);
		m_Button[(int)eButton.SELECT_PARTS_R].gameObject.SetActive(m_EnableRight);
		m_Button[(int)eButton.SELECT_PARTS_TOP].gameObject.SetActive(m_EnableLeft);
		m_Button[(int)eButton.SELECT_PARTS_END].gameObject.SetActive(m_EnableRight);
		
		m_Button[(int)eButton.SORT_HAVE].gameObject.SetActive(true);
		m_Button[(int)eButton.SELECT_PARTS_BACK].gameObject.SetActive(true);
		SetDispButtonSortHaveParts();

		//Text
		int id = partsID;
		EditPartsData data = (id >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(id) : null;
		if(data != null)
		{
			SetPartsNameText(data.Name);
		}
		
		//Number
		m_Number[(int)eNumber.PARTS_NUM].SetVisible(true);
		// m_PartsMax comes from the most recent CreatePartsIDList call.
		m_PartsNum = m_PartsMax;
		m_Number[(int)eNumber.PARTS_NUM].ChangeDisp(m_PartsNum);
		
		//Param
		SetDispSpecialParts(partsID, false);
		m_InterfaceEditParam.ChangeDispSpecialParts(m_PartsParamAttack, m_PartsParamDefense, m_ComboID);

		m_TouchPartsID = -1;

		// When called from UpdateSelectUnit, the stage stays SELECT_UNIT, so SetDrawWaitEffect
		// flags that stage as cancelled.
		if(m_Process != eProcess.SELECT_UNIT)
		{
			m_Process = eProcess.SELECT_PARTS;
		}

		if(changeProcess == true)
		{
		}
	}

	/// <summary>
	/// Reopens the confirm window for the part stored in m_TempSelectItem.
	/// </summary>
	void SetDispConfirmBuyParts(bool changeProcess = false)
	{
		bool firstBuy = false;
		m_WindowConfirmBody.Open(m_TempSelectItem, m_TempItemDisable, firstBuy, true);


		if(m_ProcessPlayAnimeStart == true)
		{
		}

		m_Process = eProcess.CONFIRM_BUY_PARTS;

		if(changeProcess == true)
		{
		}
	}

	/// <summary>
	/// Hides the uGUI canvas that SetDispSelectUnit enabled.
	/// </summary>
	void ClearDrawSelectUnit()
	{
		m_Canvas.enabled = false;
	}
	/// <summary>
	/// Undoes what SetDispSelectParts shows: the count label, all six buttons, the number display
	/// and the item window.
	/// </summary>
	void ClearDrawSelectParts()
	{
		m_Sprite[(int)eSprite.TEXT_PARTS_NUM].SetVisible(false);
		for(int i = (int)eButton.SELECT_PARTS_L; i <= (int)eButton.SORT_HAVE; i++)
		{
			m_Button[i].gameObject.SetActive(false);
		}

		m_Number[(int)eNumber.PARTS_NUM].SetVisible(false);
		for(int i = 0; i <= (int)eWindow.SELECT_PARTS; i ++)
		{
			m_ItemWindow[i].SetVisible(false);
		}
	}
	void ClearDrawConfirmBuyParts()
	{
	}

	/// <summary>
	/// Sorts the EditPartsInfo list for the tag category and the selected unit, then keeps the
	/// parts that pass the filter. The filter keeps owned or condition-free parts, and without the
	/// owned-only sort it also keeps parts whose DisplayFlag is false. The result is copied into an
	/// exact-size array, and m_PartsMax is set to its length. For example, 5 entries with 2 passing
	/// give a 2-element list and m_PartsMax 2.
	/// </summary>
	int[] CreatePartsIDList()
	{
		BattleConst.eEditPartsCategory categoryTag = BattleConst.eEditPartsCategory.DRARIREN;

		MonoSingleton<EditPartsInfo>.instance.ListSort((int)categoryTag, m_SelectUnit);
		int listMax = MonoSingleton<EditPartsInfo>.instance.GetListDataMax();

		int[] idList = new int[listMax];
		int scan = 0;
		for (int i = 0; i < listMax; i++)
		{
			EditPartsData data = MonoSingleton<EditPartsInfo>.instance.GetListData(i);
			if(m_SortHavePartsFlag == true)
			{
				if((data.HaveFlag == true) || ((data.TagCondStage <= 0) && (data.TagCondLevel <= 0)))
				{
					idList[scan] = data.Id;
					scan++;
				}
			}
			else
			{
				if((data.DisplayFlag == false) || (data.HaveFlag == true) || ((data.TagCondStage <= 0) && (data.TagCondLevel <= 0)))
				{
					idList[scan] = data.Id;
					scan++;
				}
			}
		}
		m_PartsMax = scan;
		int[] list = new int[m_PartsMax];
		for(int i = 0; i < m_PartsMax; i++)
		{
			list[i] = idList[i];
		}

		return list;
	}
	/// <summary>
	/// Applies the same filter, but keeps only the first passing part and every passing part with
	/// IsScroll, then appends the last passing part if it is not already last. For example, passing
	/// parts A, B(IsScroll), C and D give A, B, D. The append fits the buffer, because it only
	/// happens when some passing part was skipped, which leaves scan below listMax. m_PartsMax is
	/// not changed.
	/// </summary>
	int[] CreatePartsIDListOnKey()
	{
		BattleConst.eEditPartsCategory categoryTag = BattleConst.eEditPartsCategory.DRARIREN;

		MonoSingleton<EditPartsInfo>.instance.ListSort((int)categoryTag, m_SelectUnit);
		int listMax = MonoSingleton<EditPartsInfo>.instance.GetListDataMax();

		int[] idList = new int[listMax];
		int scan = 0;
		int scrollEndParts = -1;
		for (int i = 0; i < listMax; i++)
		{
			EditPartsData data = MonoSingleton<EditPartsInfo>.instance.GetListData(i);
			if(m_SortHavePartsFlag == true)
			{
				if((data.HaveFlag == true) || ((data.TagCondStage <= 0) && (data.TagCondLevel <= 0)))
				{
					if((data.IsScroll == true) || (scan == 0))
					{
						idList[scan] = data.Id;
						scan++;
					}
					scrollEndParts = data.Id;
				}
			}
			else
			{
				if((data.DisplayFlag == false) || (data.HaveFlag == true) || ((data.TagCondStage <= 0) && (data.TagCondLevel <= 0)))
				{
					if((data.IsScroll == true) || (scan == 0))
					{
						idList[scan] = data.Id;
						scan++;
					}
					scrollEndParts = data.Id;
				}
			}

		}
		if((scrollEndParts >= 0) && (scan >= 1))
		{
			//reset same area top scroll
			if(idList[scan - 1] != scrollEndParts)
			{
				idList[scan] = scrollEndParts;
				scan++;
			}
		}
		int[] idListMinus = new int[scan];
		for(int i = 0; i < scan; i++)
		{
			idListMinus[i] = idList[i];
		}

		return idListMinus;
	}


	/// <summary>
	/// The name is passed through MenuCommon.ConvertCheckCodeText with a limit of 40 before
	/// display.
	/// </summary>
	void SetPartsNameText(string name)
	{
    int fontMax = 40;
    name = MenuCommon.ConvertCheckCodeText(name, fontMax);
		m_Text[(int)eText.NAME].SetText(name);
	}
	/// <summary>
	/// Builds the stat preview from the saved tag parts array, with slot 16 replaced by partsID
	/// unless the id is below 1 or isCancel is set. It then asks RegulationBattleInfo for a match
	/// over the first 17 slots plus the current skill set, performance and voice. A match supplies
	/// the combo icon and the added attack. Defense stays 0, and no match leaves attack 0 and combo
	/// -1.
	/// </summary>
	void SetDispSpecialParts(int partsID, bool isCancel = false)
	{
		int[] partsIDList = MonoSingleton<UserData>.instance.GetTagEditPartsParamId();
		if(partsID >= 1)
		{
			if(isCancel == false)
			{
				partsIDList[16] = partsID;
			}
		}

		m_PartsParamAttack = 0;
		m_PartsParamDefense = 0;
		m_ComboID = -1;
		SpecialPartsData foundData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti(partsIDList, 17
			, MonoSingleton<UserData>.instance.GetTagDeckSkillId(MonoSingleton<UserData>.instance.TagSkillSetId, 0)
			, MonoSingleton<UserData>.instance.GetTagDeckSkillId(MonoSingleton<UserData>.instance.TagSkillSetId, 1)
			, MonoSingleton<UserData>.instance.GetTagDeckSkillId(MonoSingleton<UserData>.instance.TagSkillSetId, 2)
			, MonoSingleton<UserData>.instance.TagPerformance
			, MonoSingleton<UserData>.instance.TagVoiceNumber
			);
		
    if (foundData != null)
    {
      m_ComboID = foundData.m_IconID;
      m_PartsParamAttack += foundData.m_UpData.m_SkillAttack;
    }
	}

	/// <summary>
	/// Saves the committed part as the one to restore. The saved category comes from the previewed
	/// part's data, or 0 when the id is below 1. The preview is reported as SELECT_PARTS with
	/// m_UpdateParam false, unlike a committed choice, which sets it true.
	/// </summary>
	void SetTryWear(int partsID)
	{
		EditPartsData partsData = (partsID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(partsID) : null;

		m_BeforeParts = m_SelectPartsID;
		m_BeforeColor = 0;
		m_BeforePartsCategory = (partsData != null) ? partsData.Category : 0;

		m_Connect.m_Condition = eCondition.SELECT_PARTS;
		m_Connect.m_PartsId = partsID;
		m_Connect.m_PartsColor = 0;
		m_Connect.m_UpdateParam = false;
	}

	/// <summary>
	/// Row m_SortHavePartsButtonLayout is the off look and the row after it the on look, both
	/// applied to the button's active and inactive sprites. With the layout in Init, these are rows
	/// 10 and 11.
	/// </summary>
	void SetDispButtonSortHaveParts()
	{
		int idx = (int)eButton.SORT_HAVE;
		int spriteMax_btn = m_SortHavePartsButtonLayout;
		if(m_SortHavePartsFlag == true)
		{
			m_Button[idx].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[spriteMax_btn + 1]);
			m_Button[idx].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[spriteMax_btn + 1]);
		}
		else
		{
			m_Button[idx].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[spriteMax_btn]);
			m_Button[idx].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[spriteMax_btn]);
		}
	}
	
	/// <summary>
	/// OPEN configures and opens the popup and its text in one frame. In MAIN, a mouse press calls
	/// CloseMessage, which only raises the request, so the actual close happens on a later frame.
	/// CLOSE hides the text once the window reports closed and returns to WAIT.
	/// </summary>
	void UpdateMessage()
	{
		switch(m_MessageTask)
		{
			case eMessageTask.WAIT:
			break;

			case eMessageTask.OPEN:
			m_WindowMessage.SetPosition(480f, 320f, -1f);
			m_WindowMessage.SetSize(520f, 340f);
			// 1 is the value of eText.MESSAGE.
			int eText_message = 1;
			m_Text[eText_message].transform.parent = m_WindowMessage.GetRootTransform();
			m_Text[eText_message].SetText(m_MessageText);
			m_Text[eText_message].SetVisible(true);
			m_Text[eText_message].gameObject.layer = 27;
			m_Text[eText_message].SetPosition(new Vector2(480f, 320f));
			m_Text[eText_message].SetSize(0.6f);
			m_Text[eText_message].SetLineSpacing(0.6f);
			m_Text[eText_message].SetAnchor(TextAnchor.MiddleCenter);
			m_WindowMessage.Open(string.Empty, true);

			m_MessageTask = eMessageTask.MAIN;
			m_RequestCloseMessage = false;
			break;

			case eMessageTask.MAIN:
			if(m_WindowMessage.IsOpen() == false)
			{
				break;
			}
			if(Input.GetMouseButtonDown(0) == true)
			{
				CloseMessage();
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}
			else if(m_RequestCloseMessage == true)
			{
				m_WindowMessage.Close();
				m_MessageTask = eMessageTask.CLOSE;
				m_RequestCloseMessage = false;
				break;
			}
			break;

			case eMessageTask.CLOSE:
			if(m_WindowMessage.IsClose() == false)
			{
				break;
			}
			m_Text[(int)eText.MESSAGE].SetVisible(false);
			m_MessageTask = eMessageTask.WAIT;
			break;
		}
	}
	/// <summary>
	/// Accepted only from WAIT. It returns false while a popup is opening, shown or closing.
	/// </summary>
	bool OpenMessage(string text)
	{
		if(m_MessageTask == eMessageTask.WAIT)
		{
			m_MessageTask = eMessageTask.OPEN;
			m_MessageText = text;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Only sets a request, which UpdateMessage acts on in MAIN. It returns false in WAIT and
	/// CLOSE.
	/// </summary>
	bool CloseMessage()
	{
		if(m_MessageTask == eMessageTask.OPEN
			|| m_MessageTask == eMessageTask.MAIN)
		{
			m_RequestCloseMessage = true;
			return true;
		}
		
		return false;
	}
}
