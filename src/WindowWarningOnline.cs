/**
 *	@file	WindowWarningOnline.cs
 *	@date	2016/09/07
 */
using UnityEngine;

public class WindowWarningOnline : MonoBehaviour
{
	/************************************************************/
	/*	Define													*/
	/************************************************************/
	public enum eType
	{
		/// <summary>
		/// eType chooses which set of six program texts SetDispMessage writes. PENALTY uses the
		/// penalty texts, and any other value uses the warning texts.
		/// </summary>
		WARNING = 0,
		PENALTY,
		MAX,
		NULL = -1,
	}
	public enum eCondition
	{
		CHANGE_PROCESS = 0,
		INPUT_BUTTON,
		MAX,
		NULL = -1,
	}
	public enum eProcess
	{
		WAIT,
		OPEN,
		MESSAGE,
		CLOSE,
		MAX,
		NULL = -1,
	}
	private enum eLayout
	{
		START = 0,
		/// <summary>
		/// START and MARK_WARNING_ONLINE_BATTLE both equal 0, so MAX is 1 and the layout holds a
		/// single sprite. eLayout.MAX sizes the sprite-init array and eSprite.MAX sizes the sprite
		/// array; both are 1.
		/// </summary>
		MARK_WARNING_ONLINE_BATTLE = 0,
		MAX,
		NULL = -1,
	}
	private enum eSprite
	{
		MARK_WARNING_ONLINE_BATTLE = 0,
		MAX,
		NULL = -1,
	}
	private enum eButton
	{
		WARNING_ONLINE_OK = 0,
		MAX,
		NULL = -1,
	}
	private enum eText
	{
		WARNING_ONLINE_00 = 0,
		WARNING_ONLINE_01,
		WARNING_ONLINE_02,
		WARNING_ONLINE_03,
		WARNING_ONLINE_04,
		WARNING_ONLINE_05,
		MAX,
		NULL = -1,
	}
	/************************************************************/
	/*	Public member variables									*/
	/************************************************************/
	public class ConnectData
	{
		/// <summary>
		/// UpdateInput rebuilds this snapshot on every call. Clear resets it first, then Set stores
		/// the input flag and process left after the button check. Nothing in this class assigns
		/// m_Condition, so it reads NULL.
		/// </summary>
		public bool					m_InputEnable;
		public eProcess				m_Process;
		public eCondition			m_Condition;

		public ConnectData()
		{
			Clear();
		}
		
		public void Clear()
		{
			m_InputEnable			= false;
			m_Process				= eProcess.NULL;
			m_Condition				= eCondition.NULL;
		}
		
		public void Set(bool input, eProcess proc)
		{
			m_InputEnable			= input;
			m_Process				= proc;
		}
	}
	/************************************************************/
	/*	Serialize fields										*/
	/************************************************************/
	[SerializeField]
	private TextAsset				m_SpriteLayout				= null;		//!< スプライトレイアウト
	[SerializeField]
	private TextAsset				m_BtnSpriteLayout			= null;		//!< ボタンスプライトレイアウト
	[SerializeField]
	private GameObject				m_WindowCommonPrefab		= null;		//!< ウインドウコモンプレハブ
	/************************************************************/
	/*	Private member variables								*/
	/************************************************************/
	private GameObject				m_Gui						= null;		//!< Gui
	private GameObject				m_Btn						= null;		//!< Btn
	private GameSpriteMan.SpriteInit[]	m_SpriteInit			= null;		//!< スプライト初期化情報
	private GameSprite2D[]			m_Sprite					= null;		//!< スプライト
	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit			= null;		//!< スプライト初期化情報
	private GameButton[]			m_Button					= null;		//!< ボタン
	private GameFont[]				m_Text						= null;		//!< テキスト
	private WindowCommon			m_WindowMessage				= null;		//!< メッセージウインドウ
	private GameSpriteMan.eLayer	m_Layer;									//!< レイヤー
	private eType					m_Type						= eType.WARNING;	//!< 表示タイプ
	private bool					m_InputEnable				= false;	//!< 入力可能か
	private eProcess				m_Process					= eProcess.NULL;	//!< プロセス
	/// <summary>
	/// m_Connect is created once in Awake and handed out by reference from GetConnectData. Callers
	/// therefore see the values of each later UpdateInput through the same object.
	/// </summary>
	private ConnectData				m_Connect					= null;		//!< 外部接続データ
	/************************************************************/
	/*	Public methods											*/
	/************************************************************/
	/**
	 *	Awake.
	 */
	void Awake()
	{
		// Awake gives every field a start value before Init is called. m_Process is NULL until
		// Init, so Update runs nothing and Open returns false.
		m_Layer		= GameSpriteMan.eLayer.FRONT;
		m_Type		= eType.WARNING;
		m_InputEnable	= false;
		m_Process	= eProcess.NULL;
		m_Connect	= new ConnectData();

		// The GUI and BTN children are the parents that Init gives to the sprites and buttons it
		// creates. Init therefore depends on Awake having run first.
		m_Gui		= new GameObject("GUI");
		m_Gui.transform.parent		= transform;
		
		m_Btn		= new GameObject("BTN");
		m_Btn.transform.parent		= transform;
	}

	/**
	 *	Update.
	 */
	void Update()
	{
		// The window is a state machine over m_Process. After Init it is in WAIT while hidden,
		// OPEN while the message window opens, MESSAGE while the OK button can be pressed, and
		// CLOSE while the message window closes. It then returns to WAIT. NULL matches no case.
		switch(m_Process)
		{
		case eProcess.WAIT:		UpdateWait();		break;
		case eProcess.OPEN:		UpdateOpen();		break;
		case eProcess.MESSAGE:	UpdateMessage();	break;
		case eProcess.CLOSE:	UpdateClose();		break;
		}
	}

	/**
	 *	初期化.
	 */
	public void Init(GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.FRONT, bool open = true, eType type = eType.WARNING)
	{
		m_Layer		= layer;
		m_Type		= type;

		/* スプライト初期化 */
		{
			/* レイアウト */
			m_SpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
			m_Sprite		= new GameSprite2D[(int)eSprite.MAX];
			// The loop makes a single pass because eLayout.MAX is 1. Each sprite is created
			// centred under the GUI object and put on the chosen layer.
			for(int i = 0; i < (int)eLayout.MAX; i++)
			{
				int index = i;
				m_Sprite[i]	= MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[index], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
				m_Sprite[i].SetLayer(m_Layer);
			}
			/* ボタンレイアウト */
			m_BtnSpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
			// With one button, sizeWidthNum is {1}. The single Create call therefore gets a count
			// of 2 from offset 0 in the shared button sprite-init array, and widthNum advances by
			// 2.
			int[] sizeWidthNum = {
					(int)eButton.MAX,
				};
			int widthNum = 0;
			m_Button	= new GameButton[(int)eButton.MAX];
			for(int i = 0; i < (int)eButton.MAX; i++)
			{
				m_Button[i]	= MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, sizeWidthNum[i] + 1, widthNum, m_Btn.transform);
				m_Button[i].SetLayer(m_Layer);
				widthNum	+= sizeWidthNum[i] + 1;
			}
		}
		/* テキスト初期化 */
		{
			m_Text = new GameFont[(int)eText.MAX];
			// These positions pass through GetDistance2D and are set as local positions. Open
			// always calls SetDispMessage, which sets every text's position again, so these values
			// hold only until the first Open.
			Vector3[] posText = new Vector3[(int)eText.MAX]{
					new Vector3(480.0f, 220.0f, 4.0f),	//!< WARNING_ONLINE_00
					new Vector3(480.0f, 260.0f, 4.0f),	//!< WARNING_ONLINE_01
					new Vector3(480.0f, 300.0f, 4.0f),	//!< WARNING_ONLINE_02
					new Vector3(480.0f, 340.0f, 4.0f),	//!< WARNING_ONLINE_03
					new Vector3(480.0f, 420.0f, 4.0f),	//!< WARNING_ONLINE_04
					new Vector3(480.0f, 460.0f, 4.0f),	//!< WARNING_ONLINE_05
				};
			for(int i = 0; i < (int)eText.MAX; i++)
			{
				Vector3 pos	= MonoSingleton<GameScreenMan>.instance.GetDistance2D(posText[i].x, posText[i].y, posText[i].z);
				m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, string.Empty);
				m_Text[i].SetSize(0.75f);
				m_Text[i].SetLineSpacing(0.7f);
				m_Text[i].SetAnchor(TextAnchor.MiddleCenter);
				m_Text[i].gameObject.layer	= (int)m_Layer;
				m_Text[i].SetVisible(true);
				m_Text[i].transform.localPosition = pos;
				m_Text[i].transform.localScale = Vector3.one;
			}
		}
		// ウインドウページ変更モーション
		AnimationClip motOpen = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip motClose = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
		
		// ウインドウメッセージの設定
		GameObject WindowObj = Instantiate(m_WindowCommonPrefab);
		m_WindowMessage = WindowObj.GetComponent<WindowCommon>();
		m_WindowMessage.Init(m_Layer, false, motOpen, motClose, 5.0f);
		Transform trans = m_WindowMessage.GetRootTransform();
		// The mark, the OK button and all six texts are reparented under the message window's root
		// transform so that they follow that window.
		m_Sprite[(int)eLayout.MARK_WARNING_ONLINE_BATTLE].transform.parent			= trans;
		m_Button[(int)eButton.WARNING_ONLINE_OK].transform.parent					= trans;
		m_Text[(int)eText.WARNING_ONLINE_00].transform.parent						= trans;
		m_Text[(int)eText.WARNING_ONLINE_01].transform.parent						= trans;
		m_Text[(int)eText.WARNING_ONLINE_02].transform.parent						= trans;
		m_Text[(int)eText.WARNING_ONLINE_03].transform.parent						= trans;
		m_Text[(int)eText.WARNING_ONLINE_04].transform.parent						= trans;
		m_Text[(int)eText.WARNING_ONLINE_05].transform.parent						= trans;

		// Everything starts hidden. Only SetDispMessage, reached through Open, shows it again.
		ClearDraw();
		
		// WAIT is the only state from which Open succeeds. A window initialized with open set to
		// false therefore stays hidden until the owner calls Open.
		m_Process = eProcess.WAIT;
		
		if(open)
		{
			Open(type);
		}
	}

	/**
	 *	ウインドウオープン.
	 */
	public bool Open(eType type)
	{
		// プロセスチェック
		if(m_Process != eProcess.WAIT)	return false;

		// Open returns false without any effect outside WAIT, for example when called again while
		// the window is OPEN, MESSAGE or CLOSE.
		m_Type		= type;

		SetDispMessage();

		// 決定SE再生
		MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);	// 再生	
		
		// UpdateOpen moves from OPEN to MESSAGE on the first frame the message window reports
		// IsOpen.
		m_Process = eProcess.OPEN;
		
		return true;
	}

	/**
	 *	ウインドウクローズ.
	 */
	public bool Close()
	{
		// プロセスチェック
		if(m_Process != eProcess.MESSAGE)	return false;
		
		// Close only acts in MESSAGE. It asks the message window to close, and UpdateClose waits
		// for that before hiding the contents.
		m_WindowMessage.Close(true);
		
		m_Process = eProcess.CLOSE;

		return true;
	}

	/**
	 *	入力の更新.
	 */
	public bool UpdateInput(bool enable = true)
	{
		// The snapshot is cleared before the state check. Outside MESSAGE, callers therefore read
		// input false and process NULL.
		m_Connect.Clear();
		/* プロセスチェック */
		if(m_Process != eProcess.MESSAGE)
		{
			return false;
		}
		m_InputEnable	= enable;
		switch(m_Process)
		{
		case eProcess.MESSAGE:
			UpdateInputMessage();	break;
		}
		m_Connect.Set(m_InputEnable, m_Process);
		// This returns true only when input was offered and the button check consumed it, either
		// by a completed press (which also starts closing) or by a button held down. For example,
		// enable true with a press returns true, and enable false always returns false.
		return (enable && !m_InputEnable);
	}

	/**
	 *	外部接続データの取得.
	 */
	public ConnectData GetConnectData()
	{
		return m_Connect;
	}

	/**
	 *	終了.
	 */
	public void Finish()
	{
		;
	}

	/**
	 *	オブジェクトのアクティブの設定
	 */
	public void SetActiveObject(bool active)
	{
		gameObject.SetActive(active);
	}

	/**
	 *	オープン確認.
	 */
	public bool IsOpen()
	{
		// IsOpen is true in every state except WAIT, including NULL before Init, while IsClose is
		// true only in WAIT. During OPEN, MESSAGE and CLOSE the window counts as open.
		return m_Process == eProcess.WAIT ? false : true;
	}

	/**
	 *	クローズ確認.
	 */
	public bool IsClose()
	{
		return m_Process == eProcess.WAIT ? true : false;
	}
	/**
	 *	表示種類.
	 */
	public eType GetDispType()
	{
		return m_Type;
	}
	/************************************************************/
	/*	Private methods											*/
	/************************************************************/
	/**
	 *	更新：ウェイト.
	 */
	private void UpdateWait()
	{
		;
	}

	/**
	 *	更新：オープン.
	 */
	private void UpdateOpen()
	{
		if(m_WindowMessage.IsOpen()) {
			m_Process = eProcess.MESSAGE;
		}
	}

	/**
	 *	更新：メッセージ.
	 */
	private void UpdateMessage()
	{
		;
	}

	/**
	 *	更新：クローズ.
	 */
	private void UpdateClose()
	{
		// ウインドウメッセージのアニメーション終了待ち
		if(m_WindowMessage.IsClose()) {
			// 表示クリア
			ClearDraw();
			
			// ClearDraw has hidden the contents, so the window is back in WAIT, where a new Open
			// is accepted.
			m_Process = eProcess.WAIT;
		}
	}

	/**
	 *	表示：メッセージ.
	 */
	private void SetDispMessage()
	{
		// ウインドウメッセージ
		m_WindowMessage.SetPosition(480, 320, -1);
		// The window is centred at 480,320. The mark's layout y is measured against that 320.
		m_WindowMessage.SetSize(640, 480);

		// スプライト
		// マーク:警告
		m_Sprite[(int)eLayout.MARK_WARNING_ONLINE_BATTLE].SetVisible(true);
		// The mark's layout y is made relative to 320 and then converted with GetDistance2D. For
		// example, a layout y of 200 becomes -120 before conversion. x is 0, so the mark stays
		// horizontally centred on the window root.
		Vector3 markPos			= MonoSingleton<GameScreenMan>.instance.GetDistance2D(0.0f, m_SpriteInit[(int)eLayout.MARK_WARNING_ONLINE_BATTLE].m_Rect.y - 320.0f, 0.0f);
		MenuCommon.SetGameObjectPosXY(m_Sprite[(int)eLayout.MARK_WARNING_ONLINE_BATTLE].transform, markPos.x, markPos.y);
		
		// ボタン
		// 確認
		m_Button[(int)eButton.WARNING_ONLINE_OK].SetVisible(true);
		// The OK button is placed at the window root's origin.
		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.WARNING_ONLINE_OK].transform, 0f, 0f);

		// テキスト
		for(int i = 0; i <= (int)eText.WARNING_ONLINE_05; i++)
		{
			// The loop covers all six texts, indices 0 to 5.
			m_Text[i].SetVisible(true);
		}
		// Both branches place the first five lines identically, at 220 to 380 in steps of 40. Only
		// the sixth line differs: 420 for PENALTY and 440 otherwise.
		if(m_Type == eType.PENALTY)
		{
			m_Text[(int)eText.WARNING_ONLINE_00].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_PENALTY_00));
			m_Text[(int)eText.WARNING_ONLINE_01].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_PENALTY_01));
			m_Text[(int)eText.WARNING_ONLINE_02].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_PENALTY_02));
			m_Text[(int)eText.WARNING_ONLINE_03].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_PENALTY_03));
			m_Text[(int)eText.WARNING_ONLINE_04].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_PENALTY_04));
			m_Text[(int)eText.WARNING_ONLINE_05].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_PENALTY_05));
			m_Text[(int)eText.WARNING_ONLINE_00].SetPosition(new Vector2(480, 220));
			m_Text[(int)eText.WARNING_ONLINE_01].SetPosition(new Vector2(480, 260));
			m_Text[(int)eText.WARNING_ONLINE_02].SetPosition(new Vector2(480, 300));
			m_Text[(int)eText.WARNING_ONLINE_03].SetPosition(new Vector2(480, 340));
			m_Text[(int)eText.WARNING_ONLINE_04].SetPosition(new Vector2(480, 380));
			m_Text[(int)eText.WARNING_ONLINE_05].SetPosition(new Vector2(480, 420));
		}
		else
		{
			m_Text[(int)eText.WARNING_ONLINE_00].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_WARNING_00));
			m_Text[(int)eText.WARNING_ONLINE_01].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_WARNING_01));
			m_Text[(int)eText.WARNING_ONLINE_02].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_WARNING_02));
			m_Text[(int)eText.WARNING_ONLINE_03].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_WARNING_03));
			m_Text[(int)eText.WARNING_ONLINE_04].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_WARNING_04));
			m_Text[(int)eText.WARNING_ONLINE_05].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WWO_MESSAGE_WARNING_05));
			m_Text[(int)eText.WARNING_ONLINE_00].SetPosition(new Vector2(480, 220));
			m_Text[(int)eText.WARNING_ONLINE_01].SetPosition(new Vector2(480, 260));
			m_Text[(int)eText.WARNING_ONLINE_02].SetPosition(new Vector2(480, 300));
			m_Text[(int)eText.WARNING_ONLINE_03].SetPosition(new Vector2(480, 340));
			m_Text[(int)eText.WARNING_ONLINE_04].SetPosition(new Vector2(480, 380));
			m_Text[(int)eText.WARNING_ONLINE_05].SetPosition(new Vector2(480, 440));
		}
		// オープン
		m_WindowMessage.Open(string.Empty, true);
	}

	/**
	 *	表示のクリア.
	 */
	private void ClearDraw()
	{
		// ClearDraw hides every sprite, button and text but keeps the text contents. A later Open
		// rewrites all of them anyway.
		for(int i = 0; i < (int)eLayout.MAX; i++)
		{
			m_Sprite[i].SetVisible(false);
		}
		for(int i = 0; i < (int)eButton.MAX; i++)
		{
			m_Button[i].SetVisible(false);
		}
		for(int i = 0; i < (int)eText.MAX; i++)
		{
			m_Text[i].SetVisible(false);
		}
	}

	/**
	 *	入力の更新. メッセージ.
	 */
	private void UpdateInputMessage()
	{
		/* ボタン入力 */
		for(int i = 0; i <= (int)eButton.WARNING_ONLINE_OK; i++)
		{
			// Only the first button that reacts consumes input. Once m_InputEnable is cleared, no
			// further button is checked.
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					// A completed press closes the window the same way Close does and returns at
					// once. UpdateInput then records CLOSE as the process.
					m_InputEnable	= false;

					// クローズ
					m_WindowMessage.Close(true);
					m_Process = eProcess.CLOSE;
					
					// 戻るSE再生
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);	// 再生
					return;
				}
				else if(m_Button[i].IsDown())
				{
					// A button held down only consumes input for this frame, and the state stays
					// MESSAGE.
					m_InputEnable	= false;
					break;
				}
			}
		}
	}
	/************************************************************/
};
