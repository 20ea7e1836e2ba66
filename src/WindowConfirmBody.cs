/*
 * A purchase confirmation panel for an edit part: it shows the part's icon, name, money price and
 * GP price, and lets the player buy with either currency, cancel, or press a completed-item
 * button. Init builds the sprites, buttons, texts, a shared yes/no message window and an overlay
 * camera, then Open fills them in for one part ID and starts the opening animation. Update only
 * advances OPEN and CLOSE by waiting on the window animation. Buttons are read only when the owner
 * calls UpdateInput, which clears and then refills the ConnectData returned by GetConnectData. A
 * buy press that failed the funds check opens the yes/no window (MESSAGE) instead of closing, and
 * the answer is reported as PURCHASE_NO or PURCHASE_YES once that window has closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowConfirmBody : MonoBehaviour
{
	/// <summary>
	/// Kind of event reported to the owner through ConnectData.m_Condition; NULL means nothing was
	/// reported by the last UpdateInput call.
	/// </summary>
	public enum eCondition {
		CHANGE_PROCESS = 0,
		INPUT_BUTTON,
		SELECT_DECIDE,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Which choice produced an INPUT_BUTTON report; the close button also reports BUY_CANCEL, so
	/// the owner cannot tell it apart from cancel.
	/// </summary>
	public enum eInput
	{
		BUY_MONEY = 0,
		BUY_GOLD,
		BUY_CANCEL,

		PURCHASE_NO,
		PURCHASE_YES,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Entry count passed to CreateSpriteInitArray for the sprite layout; START aliases
	/// BUY_WINDOW_TOP at 0, so MAX is 7 and equals eSprite.MAX, which Init relies on when it
	/// indexes m_SpriteInit by sprite index.
	/// </summary>
	private enum eLayout
	{
		START = 0,

		BUY_WINDOW_TOP = 0,
		BUY_WINDOW_CENTER,
		BUY_WINDOW_BOTTOM,
		BUY_PRICE_KIND_MONEY,
		BUY_PRICE_KIND_GOLD,
		BUY_PARTS_ICON,
		BUY_PARTS_DISABLE,

		MAX,
		NULL = -1,
	}

	private enum eSprite
	{
		BUY_WINDOW_TOP = 0,
		BUY_WINDOW_CENTER,
		BUY_WINDOW_BOTTOM,
		BUY_PRICE_KIND_MONEY,
		BUY_PRICE_KIND_GOLD,
		BUY_PARTS_ICON,
		BUY_PARTS_DISABLE,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Indexes m_Button; this order also fixes how Init slices the button sprite entries and the
	/// order UpdateInputSelect tests buttons, so inserting a value shifts both.
	/// </summary>
	private enum eButton
	{
		BUY_MONEY = 0,
		BUY_GOLD,
		BUY_CANCEL,
		BUY_CLOSE,
		BUY_CONFIRM_COMP,

		PURCHASE_NO,
		PURCHASE_YES,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Indexes m_Text and the parallel position, string and size arrays in Init, which must each
	/// keep MAX entries.
	/// </summary>
	private enum eText
	{
		BUY_QUESTION = 0,
		BUY_ITEM_NAME,
		BUY_PRICE_MONEY,
		BUY_PRICE_GOLD,
		
		MESSAGE,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Window state, run as WAIT, then OPEN during the opening animation, SELECT with buttons live,
	/// MESSAGE while the yes/no window is up and back to SELECT, then CLOSE during the closing
	/// animation and WAIT again. NULL lasts from Awake until Init finishes.
	/// </summary>
	public enum eProcess
	{
		WAIT = 0,
		OPEN,
		SELECT,
		MESSAGE,
		CLOSE,

		MAX,
		NULL = -1,
	}
	
	/// <summary>
	/// Layout data for the seven window sprites, passed to CreateSpriteInitArray in Init.
	/// </summary>
	[SerializeField]
	private TextAsset				m_SpriteLayout = null;

	/// <summary>
	/// Layout data for every button sprite; Init consumes it in consecutive slices, one slice per
	/// button.
	/// </summary>
	[SerializeField]
	private TextAsset				m_BtnSpriteLayout = null;

	[SerializeField]
	private GameObject				m_WindowCommonPrefab = null;

	[SerializeField]
	private GameObject				m_WindowCamera4Prefab = null;

	/// <summary>
	/// Parent for the window sprites, created in Awake; Init uses it, so Awake must run before
	/// Init.
	/// </summary>
	private GameObject				m_Gui = null;
	private GameObject				m_Btn = null;
	private GameSpriteMan.SpriteInit[]	m_SpriteInit = null;
	private GameSprite2D[]			m_Sprite = null;
	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit = null;
	private GameButton[]			m_Button = null;
	private GameFont[]				m_Text = null;

	private WindowCommon			m_WindowMessage = null;
	private Camera					m_WindowCamera = null;

	/// <summary>
	/// Set by Open and used for the shop lookups when a buy button is pressed.
	/// </summary>
	private int						m_PartsID = 0;				// 編集パーツデータID.

	private bool					m_PartsDisable = false;		// 所持できないパーツかどうか.
	private bool					m_EnableComp = false;		// 完成品を表示できるかどうか.

	private bool					m_InputEnable = false;		// 入力できるかどうか.
	private bool					m_DisableInput = false;		// 強制的に入力を殺したいかどうか

	/// <summary>
	/// Enable flags mean the player can afford the price; Disable flags mean no price exists (no
	/// shop data or a negative price) and grey out the button. Both false means a priced button the
	/// player cannot afford.
	/// </summary>
	private bool					m_EnableBuyMoney = false;	// お金で購入できるかどうか.
	private bool					m_EnableBuyGold = false;	// GPで購入できるかどうか.
	private bool					m_DisableBuyMoney = false;	// お金が購入できないかどうか.
	private bool					m_DisableBuyGold = false;	// GPが購入できないかどうか.

	/// <summary>
	/// Set true by Yes and false by No in the message window, then read after that window closes to
	/// choose PURCHASE_YES or PURCHASE_NO.
	/// </summary>
	private bool					m_YesFlag = false;			// 購入時に他に出すメッセージでいいえを押したかどうか.

	private eProcess				m_Process = eProcess.NULL;
	/// <summary>
	/// One ConnectData instance is reused for the life of the component; GetConnectData hands out
	/// this same reference, so the owner sees each UpdateInput result in place.
	/// </summary>
	private ConnectData				m_Connect = null;


	/// <summary>
	/// Report from the window to its owner, rewritten on each UpdateInput call.
	/// </summary>
	public class ConnectData
	{
		public ConnectData()
		{
			Clear();
			m_Input = eInput.NULL;
			m_PartsID = 0;
			m_ShopItemID = 0;
		}
		/// <summary>
		/// Resets only the per-call fields; m_Input, m_PartsID and m_ShopItemID keep their last
		/// values, so they mean something only alongside an m_Condition set in the same call.
		/// </summary>
		public void Clear()
		{
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
		}
		/// <summary>
		/// Called at the end of UpdateInput to record whether input is still available and the
		/// state after any transition, for example CLOSE after a successful buy.
		/// </summary>
		public void Set( bool input, eProcess proc )
		{
			m_InputEnable = input;
			m_Process = proc;
		}

		public bool		m_InputEnable;
		public eProcess		m_Process;
		public eCondition	m_Condition;

		// 購入用データ
		public eInput		m_Input;
		public int			m_PartsID;
		public int			m_ShopItemID;
	}

	//---------------------------------------------------------------------------------
	// ゲームオブジェクトが生成された直後に呼ばれます
	//---------------------------------------------------------------------------------
	void Awake()
	{
		m_PartsID = 0;
		m_PartsDisable = false;
		m_EnableComp = false;
		m_InputEnable = false;
		m_DisableInput = false;
		m_EnableBuyMoney = false;
		m_EnableBuyGold = false;
		m_DisableBuyMoney = false;
		m_DisableBuyGold = false;
		m_YesFlag = false;
		// Starting in NULL makes Open refuse to run until Init has set WAIT.
		m_Process = eProcess.NULL;
		m_Connect = new ConnectData();

		// Containers that Init parents the sprites and buttons under.
		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = transform;
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = transform;
	}

	//---------------------------------------------------------------------------------
	// 1フレームごとに1回呼び出されます
	//---------------------------------------------------------------------------------
	void Update()
	{
		// SELECT and MESSAGE do nothing here and wait for the owner's UpdateInput calls; NULL,
		// before Init, matches no case.
		switch( m_Process )
		{
			case eProcess.WAIT:
				UpdateWait();
				break;
			case eProcess.OPEN:
				UpdateOpen();
				break;
			case eProcess.SELECT:
				UpdateSelect();
				break;
			case eProcess.MESSAGE:
				UpdateMessage();
				break;
			case eProcess.CLOSE:
				UpdateClose();
				break;
		}
	}
	
	//=================================================================================
	// パブリック関数
	//=================================================================================
	//---------------------------------------------------------------------------------
	// 初期化
	//---------------------------------------------------------------------------------
	public void Init( int partsID, bool open = true )
	{
		// The loop below indexes by eSprite while this array is sized by eLayout, which works
		// because both MAX values are 7.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(
			m_SpriteLayout, (int)eLayout.MAX);
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for (int index = 0; index < (int)eSprite.MAX; ++ index)
		{
			int id = index;
			m_Sprite[index] = MonoSingleton<GameSpriteMan>.instance.Create(
				m_SpriteInit[id], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[index].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		}

		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(
			m_BtnSpriteLayout, -1);
		// Extra sprite count per button in eButton order; each button takes count plus one
		// consecutive entries, so offsets run 0, 3, 6, 8, 10, 12, 14 and 16 entries are used in
		// total. The array must hold eButton.MAX values.
		int[] createNum = new int[]{	2,								// "レイアウト上はタップできない".
										2,
										1,
										1,
										1,
										1,
										1	};
		int btnInitIDOffset = 0;
		m_Button = new GameButton[(int)eButton.MAX];
		for( int index = 0; index < (int)eButton.MAX; ++ index )
		{
			m_Button[index] = MonoSingleton<GameButtonMan>.instance.Create(
				ref m_BtnSpriteInit, createNum[index] + 1, btnInitIDOffset, m_Btn.transform, null);
			m_Button[index].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
			btnInitIDOffset += createNum[index] + 1;
		}
		
		m_Text = new GameFont[(int)eText.MAX];
		// Each position goes through GetDistance2D before use as a local position; the first four
		// are relative to the window center sprite, while MESSAGE is placed again in
		// SetDispMessage.
		Vector3[] txtPos = new Vector3[]{ new Vector3(		0.0f,		-22.0f,		-0.1f),		// "この~はG円で購入しますか？"
										new Vector3(		-176.0f,	-234.0f,	-0.1f),		// @アイテム名
										new Vector3(		70.0f,		-144.0f,	-0.1f),		// @値段(お金)
										new Vector3(		70.0f,		-106.0f,	-0.1f),		// @値段(GP)
										new Vector3(		0.0f,		0.0f,		-0.1f), };	// "購入しますか"(Message)
		string[] txtStr = new string[]{ string.Empty,
										string.Empty,
										string.Empty,
										string.Empty,
										string.Empty, };
		float[] txtSize = new float[]{	0.55f,
										0.54f,
										0.6f,
										0.6f,
										0.6f, };
		for( int index = 0; index < (int)eText.MAX; ++ index )
		{
			Vector3 pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(
				txtPos[index].x, txtPos[index].y, txtPos[index].z);
			Transform parent = null;
			// The four window texts are parented to the center sprite so its open and close
			// animations carry them along.
			switch( index )
			{
				// Sprite[eSprite.BUY_WINDOW_CENTER]に合わせる.
				case (int)eText.BUY_QUESTION:
				case (int)eText.BUY_ITEM_NAME:
				case (int)eText.BUY_PRICE_MONEY:
				case (int)eText.BUY_PRICE_GOLD:
					parent = m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].transform;
					break;
				// Commonに合わせる.
				case (int)eText.MESSAGE:
					parent = null;				// 後で親設定する.
					break;
			}
			m_Text[index] = MonoSingleton<GameFontMan>.instance.Create(
				GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, txtStr[index], null);
			m_Text[index].SetSize( txtSize[index] );
			m_Text[index].SetVisible( true );
			m_Text[index].SetLineSpacing(0.7f);
			m_Text[index].gameObject.layer = (int)GameDefine.eObjectLayer.UI_WINDOW;
			// The parent is assigned before localPosition, so the converted offset is taken in the
			// parent's space.
			m_Text[index].transform.parent = parent;
			m_Text[index].transform.localPosition = pos;
			m_Text[index].transform.localScale = Vector3.one;
		}
		AnimationClip animaIn = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(
			"Ui/Animations/Equip/SkillText_in");
		AnimationClip animaOut = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(
			"Ui/Animations/Equip/SkillText_out");
		GameObject commonMessage = (GameObject)Instantiate(m_WindowCommonPrefab);
		m_WindowMessage = commonMessage.GetComponent<WindowCommon>();
		m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_4, false, animaIn, animaOut);
		// Every other sprite and the five window buttons become children of the center sprite, so
		// the animation played on it in Open and Close moves the whole panel together.
		Transform parentTrans = m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].transform;
		m_Sprite[(int)eSprite.BUY_WINDOW_TOP].transform.parent = parentTrans;
		m_Sprite[(int)eSprite.BUY_WINDOW_BOTTOM].transform.parent = parentTrans;
		m_Sprite[(int)eSprite.BUY_PRICE_KIND_MONEY].transform.parent = parentTrans;
		m_Sprite[(int)eSprite.BUY_PRICE_KIND_GOLD].transform.parent = parentTrans;
		m_Sprite[(int)eSprite.BUY_PARTS_ICON].transform.parent = parentTrans;
		m_Sprite[(int)eSprite.BUY_PARTS_DISABLE].transform.parent = parentTrans;
		m_Button[(int)eButton.BUY_MONEY].transform.parent = parentTrans;
		m_Button[(int)eButton.BUY_GOLD].transform.parent = parentTrans;
		m_Button[(int)eButton.BUY_CANCEL].transform.parent = parentTrans;
		m_Button[(int)eButton.BUY_CLOSE].transform.parent = parentTrans;
		m_Button[(int)eButton.BUY_CONFIRM_COMP].transform.parent = parentTrans;
		// The yes/no buttons and the message text sit under the shared message window root
		// instead, so they follow that window's own open and close.
		Transform windowMessageTrans = m_WindowMessage.GetRootTransform();
		m_Button[(int)eButton.PURCHASE_NO].transform.parent = windowMessageTrans;
		m_Button[(int)eButton.PURCHASE_YES].transform.parent = windowMessageTrans;
		m_Text[(int)eText.MESSAGE].transform.parent = windowMessageTrans;
		// The overlay camera is switched off by ClearDraw and on by SetDispSelect, so it renders
		// only while the panel is shown.
		GameObject overlayCamera = (GameObject)Instantiate(m_WindowCamera4Prefab);
		m_WindowCamera = overlayCamera.GetComponent<Camera>();
		overlayCamera.transform.parent = transform;

		// ClearDraw needs every array and the camera built above; it hides everything before the
		// state becomes WAIT, the only state Open accepts.
		ClearDraw();
		m_Process = eProcess.WAIT;
		if( open ) {
			Open( partsID, false, false, true );
		}
	}

	//---------------------------------------------------------------------------------
	// 開く準備をします
	//---------------------------------------------------------------------------------
	public bool Open( int partsID, bool disable = false, bool enableComp = false, bool anime = true )
	{
		// While opening, selecting, in the message or closing, the call is ignored and returns
		// false, so a caller must wait for IsOpen to become false before reopening.
		if( m_Process != eProcess.WAIT ) {
			return false;
		}

		// An ID of 0 or less only logs; SetDispSelect then shows the panel with no shop data, both
		// prices as ----, both buy buttons disabled and the name DisableData.
		if(partsID <= 0)
		{
			Debug.LogWarning("Disable item id:" + partsID);
		}
		m_PartsID = partsID;
		m_PartsDisable = disable;
		m_EnableComp = enableComp;
		SetDispSelect();

		// UpdateOpen waits for this clip index 0 to stop before moving to SELECT; with anime false
		// nothing is started here and OPEN ends as soon as IsAnim(0) reports false.
		if( anime ) {
			m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].AnimPlay( 0 );
			m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].AnimSample();
		}
		m_Process = eProcess.OPEN;
		return true;
	}

	//---------------------------------------------------------------------------------
	// 閉じます
	//---------------------------------------------------------------------------------
	public bool Close()
	{
		// Only from SELECT, so the message window must be answered first; clip index 3 is the one
		// UpdateClose waits on before ClearDraw and WAIT.
		if( m_Process != eProcess.SELECT ) {
			return false;
		}
		
		m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].AnimPlay( 3 );
		m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].AnimSample();
		m_Process = eProcess.CLOSE;
		return true;
	}
	
	//---------------------------------------------------------------------------------
	// 入力状態更新
	//---------------------------------------------------------------------------------
	public bool UpdateInput( bool enable = true )
	{
		// ビューに戻る時に変な入力が起こらないように最初にInputをFalse.
		m_Connect.Clear();
		// The clear runs before this check, so in any other state the owner reads an empty report
		// with m_Condition NULL.
		if( m_Process != eProcess.SELECT && m_Process != eProcess.MESSAGE ) {
			return false;
		}
		
		// With enable false the select handler tests no buttons, but the message handler still
		// detects the window's close, letting MESSAGE return to SELECT while input is off.
		m_InputEnable = enable;
		
		switch( m_Process )
		{
		case eProcess.SELECT:
			UpdateInputSelect();
			break;
		case eProcess.MESSAGE:
			UpdateInputMessage();
			break;
		}
		m_Connect.Set( m_InputEnable, m_Process );
		// True only when input was allowed and a handler consumed it by a press or a held button;
		// for example enable true with a held buy button clears m_InputEnable and returns true,
		// while enable false always returns false.
		return (enable && m_InputEnable == false) ? true : false;
	}

	//---------------------------------------------------------------------------------
	// 通信状態更新を取得
	//---------------------------------------------------------------------------------
	public ConnectData GetConnectData()
	{
		return m_Connect;
	}
	
	//---------------------------------
	//終了させます。
	//---------------------------------
	public void Finish()
	{
	}

	//---------------------------------------------------------------------------------
	// アクティブオブジェクト変更
	//---------------------------------------------------------------------------------
	public void SetActiveObject( bool active )
	{
		gameObject.SetActive( active );
	}

	//---------------------------------------------------------------------------------
	// 購入ボタン入力禁止指定
	//---------------------------------------------------------------------------------
	public void SetDisableInputBuyButton( bool disable )
	{
		m_DisableInput = disable;

		// The flag is stored in every state, but buttons change only in OPEN, SELECT or MESSAGE;
		// in WAIT or CLOSE it takes effect at the next SetDispSelect. Turning it off restores the
		// price-based disable state from the last SetDispSelect.
		switch( m_Process )
		{
		case eProcess.OPEN:
		case eProcess.SELECT:
		case eProcess.MESSAGE:
			if( disable ) {
				m_Button[(int)eButton.BUY_MONEY].SetDisable(true);
				m_Button[(int)eButton.BUY_GOLD].SetDisable(true);
			} else {
				m_Button[(int)eButton.BUY_MONEY].SetDisable(m_DisableBuyMoney ? true : false);
				m_Button[(int)eButton.BUY_GOLD].SetDisable(m_DisableBuyGold ? true : false);
			}
			break;
		}
	}

	//---------------------------------------------------------------------------------
	// 開いているかどうか
	//---------------------------------------------------------------------------------
	public bool IsOpen()
	{
		// True in every state except WAIT, including NULL before Init and the CLOSE animation.
		return (m_Process == eProcess.WAIT) ? false : true;
	}

	//=================================================================================
	// プライベート関数
	//=================================================================================
	
	//---------------------------------------------------------------------------------
	// 待機状態
	//---------------------------------------------------------------------------------
	private void UpdateWait()
	{
	}

	//---------------------------------------------------------------------------------
	// 開く状態
	//---------------------------------------------------------------------------------
	private void UpdateOpen()
	{
		bool animeEnd = false;

		// IsAnim(0) returning false means the opening clip has finished.
		animeEnd = (m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].IsAnim(0) == false) ? true : false;
		if( animeEnd ) {
			m_Process = eProcess.SELECT;
		}
	}

	//---------------------------------------------------------------------------------
	// 選択状態
	//---------------------------------------------------------------------------------
	private void UpdateSelect()
	{
	}

	//---------------------------------------------------------------------------------
	// メッセージ状態
	//---------------------------------------------------------------------------------
	private void UpdateMessage()
	{
	}

	//---------------------------------------------------------------------------------
	// 閉じる状態
	//---------------------------------------------------------------------------------
	private void UpdateClose()
	{
		bool animeEnd = false;

		// Once the closing clip stops, all parts are hidden and WAIT is entered, which makes Open
		// callable again.
		animeEnd = (m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].IsAnim(3) == false) ? true : false;
		if( animeEnd ) {
			ClearDraw();
			m_Process = eProcess.WAIT;
		}
	}
	
	//---------------------------------------------------------------------------------
	// 購入ビュー設定.
	//---------------------------------------------------------------------------------
	private void SetDispSelect()
	{
		int partsDataID = m_PartsID;
		// IDs below 1 skip both lookups and leave partsData and shopItemData null; GetCompMarkNo
		// is still called with the raw ID.
		EditPartsData partsData = (partsDataID >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(partsDataID) : null;
		MenuServerDataMan.ShopItemParam shopItemData =
			(partsDataID >= 1) ? MenuServerDataMan.GetComponent().GetShopItemPartsData(partsDataID) : null;
		int completeMarkNo = MonoSingleton<RegulationBattleInfo>.instance.GetCompMarkNo(
			MenuServerDataMan.eItemKind.EDIT_PARTS, partsDataID);

		// ボタン入力許可設定.
		if( shopItemData != null && shopItemData.m_Money >= 0 ) {
			m_EnableBuyMoney = (MonoSingleton<UserData>.instance.GameMoney >= shopItemData.m_Money) ? true : false;
			m_DisableBuyMoney = false;
		} else {
			m_EnableBuyMoney = false;
			m_DisableBuyMoney = true;
		}
		// Same rule for the GP price, checked against SpecialMoney.
		if( shopItemData != null && shopItemData.m_Gold >= 0 ) {
			m_EnableBuyGold = (MonoSingleton<UserData>.instance.SpecialMoney >= shopItemData.m_Gold) ? true : false;
			m_DisableBuyGold = false;
		} else {
			m_EnableBuyGold = false;
			m_DisableBuyGold = true;
		}
		
		// スプライトの描画有無変更.
		for (int sprIdx = (int)eSprite.BUY_WINDOW_TOP; sprIdx <= (int)eSprite.BUY_PARTS_ICON; ++ sprIdx) {
			m_Sprite[sprIdx].gameObject.SetActive( true );
		}
		{
			int disableSprIdx = (int)eSprite.BUY_PARTS_DISABLE;
			bool isActive = m_PartsDisable ? true : false;
			m_Sprite[disableSprIdx].gameObject.SetActive( isActive );
		}

		// パーツアイコン設定.
		{
			Texture tex = MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture( partsDataID, true );
			m_Sprite[((int)eSprite.BUY_PARTS_ICON)].SetTexture( tex );
			// The UV rectangle spans the whole texture in pixels, taken from its width and height.
			Rect uv = new Rect(0, 0, tex.width, tex.height);
			m_Sprite[((int)eSprite.BUY_PARTS_ICON)].SetUv(uv, false);
		}

		// ボタン描画有無設定.
		for (int buttonIndex = (int)eButton.BUY_MONEY; buttonIndex <= (int)eButton.BUY_GOLD; ++ buttonIndex) {
			m_Button[buttonIndex].SetVisible( true );
		}
		// A part that cannot be owned swaps Cancel for Close; both report BUY_CANCEL.
		if( m_PartsDisable ) {
			m_Button[(int)eButton.BUY_CANCEL].SetVisible( false );
			m_Button[(int)eButton.BUY_CLOSE].SetVisible( true );
		} else {
			m_Button[(int)eButton.BUY_CANCEL].SetVisible( true );
			m_Button[(int)eButton.BUY_CLOSE].SetVisible( false );
		}

		// 購入可能かどうか.
		if( m_DisableInput ) {
			m_Button[(int)eButton.BUY_MONEY].SetDisable(true);
			m_Button[(int)eButton.BUY_GOLD].SetDisable(true);
		} else {
			m_Button[(int)eButton.BUY_MONEY].SetDisable(m_DisableBuyMoney ? true : false);
			m_Button[(int)eButton.BUY_GOLD].SetDisable(m_DisableBuyGold ? true : false);
		}
		
		// 完成品ボタン.
		int btnCompFixIndex = (int)eButton.BUY_CONFIRM_COMP;
		// Shown only when the part has a mark number above 0 and Open allowed it; for example
		// number 2 loads complete_button_2.png for the idle sprite and complete_button_2_on.png
		// for the active one.
		if( completeMarkNo > 0 && m_EnableComp ) {
			m_Button[btnCompFixIndex].SetVisible( true );
			string stIconPath  = "Ui/Textures/Icon/new_mark";
			string stOffButton = "complete_button_"    + completeMarkNo + ".png";
			string stOnButton  = "complete_button_"    + completeMarkNo + "_on.png";
			m_Button[btnCompFixIndex].GetInActiveSprite().ChangeSpriteTexture(stIconPath,stOffButton,false);
			m_Button[btnCompFixIndex].GetActiveSprite().ChangeSpriteTexture(stIconPath,stOnButton,false);
		} else {
			m_Button[btnCompFixIndex].SetVisible( false );
		}

		// テキスト描画有無設定.
		for (int textIndex = (int)eText.BUY_QUESTION; textIndex <= (int)eText.BUY_PRICE_GOLD; ++ textIndex) {
			m_Text[textIndex].gameObject.SetActive( true );
		}
		
		// アイテム名以外の文字列設定.
		{
			// SalesType falls back to 0 without part data; for parts that cannot be owned the
			// question line shows this sales-method text instead of the buy question.
			int itemMeans = (partsData != null) ? partsData.SalesType : 0;		// [ものづくりパーツ購入方法追加対応].
			string itemMeansText = MenuCommon.GetItemMeansText( (MenuServerDataMan.eItemMeans)itemMeans );		// [ものづくりパーツ購入方法追加対応].
			string questionStr = m_PartsDisable ?
				itemMeansText : MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCB_QUESTION_BUY_EDIT_PARTS );		// [ものづくりパーツ購入方法追加対応].
			// A missing shop entry or a negative price shows ---- instead of a number, matching
			// the disabled buttons.
			string priceMoneyStr = (shopItemData != null && shopItemData.m_Money >= 0) ? shopItemData.m_Money.ToString() : "----";
			string priceGoldStr = (shopItemData != null && shopItemData.m_Gold >= 0) ? shopItemData.m_Gold.ToString() : "----";
			m_Text[(int)eText.BUY_QUESTION].SetText( questionStr );
			m_Text[(int)eText.BUY_PRICE_MONEY].SetText( priceMoneyStr );
			m_Text[(int)eText.BUY_PRICE_GOLD].SetText( priceGoldStr );

			// 購入方法変更に伴い表示位置調整.
			m_Text[(int)eText.BUY_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[(int)eText.BUY_QUESTION].SetLineSpacing(0.6f);
		}
		// アイテム名設定
		{
			string partsName = (partsData != null) ? partsData.Name : "DisableData";	// 「未所持パーツ->区別できない文字」.
			int codeLimit = 38;					// パーツ名最大文字数(=BUY_ITEM_NAM最大文字数).
			// The converted result replaces the raw name, so the shown text can differ from
			// partsData.Name.
			partsName = MenuCommon.ConvertCheckCodeText(partsName, codeLimit);
			m_Text[(int)eText.BUY_ITEM_NAME].SetText( partsName );
		}
		
		// カメラ描画設定.
		m_WindowCamera.gameObject.SetActive( true );
	}


	//---------------------------------------------------------------------------------
	// 確認ダイアログうを表示したビュー設定.
	//---------------------------------------------------------------------------------
	private void SetDispMessage()
	{
		// Opens the shared yes/no window with no body text of its own; the question is drawn by
		// the MESSAGE text that Init parented to its root.
		m_WindowMessage.SetPosition( 480,320,-1 );
		m_WindowMessage.SetSize( 420,260 );
		m_WindowMessage.Open( string.Empty );

		string messageStr = MonoSingleton<ProgramTextMan>.instance.GetText(
			ProgramTextMan.eTarget.WCB_QUESTION_PURCHASE);
		m_Text[(int)eText.MESSAGE].gameObject.SetActive( true );
		m_Text[(int)eText.MESSAGE].SetText( messageStr );
		m_Text[(int)eText.MESSAGE].SetAnchor(TextAnchor.MiddleCenter);
		// Local position is relative to the message window root set in Init.
		m_Text[(int)eText.MESSAGE].transform.localPosition = new Vector3( 0.0f, 0.2f, -1.0f );
		m_Text[(int)eText.MESSAGE].SetVisible( true );
		
		m_Button[(int)eButton.PURCHASE_NO].SetVisible( true );
		m_Button[(int)eButton.PURCHASE_YES].SetVisible( true );
		// Both buttons are reset to XY 0,0 under the message window root each time the dialog
		// opens.
		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.PURCHASE_NO].transform, 0, 0);
		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.PURCHASE_YES].transform, 0, 0);
	}
	
	//---------------------------------------------------------------------------------
	// 描画クリア
	//---------------------------------------------------------------------------------
	private void ClearDraw()
	{
		// Sprites and texts are deactivated while buttons are hidden; button disable flags are
		// reset to false, so SetDispSelect must reapply them on each open.
		for( int i = 0; i < (int)eSprite.MAX; i++ ) {
			m_Sprite[i].gameObject.SetActive(false);
		}
		for( int i = 0; i < (int)eButton.MAX; i++ ) {
			m_Button[i].SetDisable( false );
			m_Button[i].SetVisible( false );
		}
		for( int i = 0; i < (int)eText.MAX; i++ ) {
			m_Text[i].gameObject.SetActive(false);
		}
		m_WindowCamera.gameObject.SetActive( false );
	}

	//---------------------------------------------------------------------------------
	// 入力状態更新選択状態
	//---------------------------------------------------------------------------------
	private void UpdateInputSelect()
	{
		// Buttons are tested in eButton order, each in its own one-pass loop; IsButton counts as a
		// press, while IsDown on an earlier button clears m_InputEnable so every later loop breaks
		// at once, letting at most one button act per call.
		if( m_InputEnable )
		{
			for( int buttonIndex = (int)eButton.BUY_MONEY; buttonIndex <= (int)eButton.BUY_MONEY; ++ buttonIndex )
			{
				if( m_InputEnable == false )	{
					break;
				}
				if( m_Button[buttonIndex].IsButton() ) {
					m_InputEnable = false;
					// If affordable, report the purchase with the money shop ID and close; if not,
					// open the yes/no message window and enter MESSAGE instead.
					if( m_EnableBuyMoney ) {
						m_Connect.m_Condition = eCondition.INPUT_BUTTON;
						m_Connect.m_Input = eInput.BUY_MONEY;
						MenuServerDataMan.ShopItemParam shopItemData =
							MenuServerDataMan.GetComponent().GetShopItemPartsData(m_PartsID);
						// Without shop data the loop exits with input already consumed and later
						// loops break on m_InputEnable, so the window stays in SELECT,
						// m_ShopItemID keeps its previous value and no sound plays.
						if( shopItemData == null ) {
							Debug.Log("Failed get shop data for money : input["+m_Connect.m_Input+"] parts id["+m_PartsID+"]");		// テスト表示.
							break;
						}
						m_Connect.m_ShopItemID = shopItemData.m_MoneyShopID;
						m_Connect.m_PartsID = m_PartsID;
						Debug.Log("Buy parts for money : input["+m_Connect.m_Input+"] parts id["+m_PartsID+"] shop item id["+shopItemData.m_ID+"]");		// テスト表示.
						// Close moves the state to CLOSE, which UpdateInput then copies into
						// m_Connect.m_Process.
						Close();
					} else {
						SetDispMessage();
						m_Process = eProcess.MESSAGE;
					}
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if ( m_Button[buttonIndex].IsDown() ) {
					m_InputEnable = false;
				}
			}

			for( int buttonIndex = (int)eButton.BUY_GOLD; buttonIndex <= (int)eButton.BUY_GOLD; ++ buttonIndex )
			{
				if( m_InputEnable == false )	{
					break;
				}
				if( m_Button[buttonIndex].IsButton() ) {
					m_InputEnable = false;
					// Same flow for GP, using the GP shop ID.
					if( m_EnableBuyGold ) {
						m_Connect.m_Condition = eCondition.INPUT_BUTTON;
						m_Connect.m_Input = eInput.BUY_GOLD;
						MenuServerDataMan.ShopItemParam shopItemData =
							MenuServerDataMan.GetComponent().GetShopItemPartsData(m_PartsID);
						if( shopItemData == null ) {
							Debug.Log("Failed get shop data for gold : input["+m_Connect.m_Input+"] parts id["+m_PartsID+"]");		// テスト表示.
							break;
						}
						m_Connect.m_ShopItemID = shopItemData.m_GoldShopID;
						m_Connect.m_PartsID = m_PartsID;
						Debug.Log("Buy parts for gold : input["+m_Connect.m_Input+"] parts id["+m_PartsID+"] shop item id["+shopItemData.m_ID+"]");		// テスト表示.
						Close();
					} else {
						SetDispMessage();
						m_Process = eProcess.MESSAGE;
					}
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if ( m_Button[buttonIndex].IsDown() ) {
					m_InputEnable = false;
				}
			}

			for( int buttonIndex = (int)eButton.BUY_CANCEL; buttonIndex <= (int)eButton.BUY_CANCEL; ++ buttonIndex )
			{
				if( m_InputEnable == false )	{
					break;
				}
				if( m_Button[buttonIndex].IsButton() ) {
					m_InputEnable = false;
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_Input = eInput.BUY_CANCEL;
					Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if ( m_Button[buttonIndex].IsDown() ) {
					m_InputEnable = false;
				}
			}

			for( int buttonIndex = (int)eButton.BUY_CLOSE; buttonIndex <= (int)eButton.BUY_CLOSE; ++ buttonIndex )
			{
				if( m_InputEnable == false )	{
					break;
				}
				// The close button shown for parts that cannot be owned reports the same
				// BUY_CANCEL as the cancel button.
				if( m_Button[buttonIndex].IsButton() ) {
					m_InputEnable = false;
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_Input = eInput.BUY_CANCEL;
					Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if ( m_Button[buttonIndex].IsDown() ) {
					m_InputEnable = false;
				}
			}

			for( int buttonIndex = (int)eButton.BUY_CONFIRM_COMP; buttonIndex <= (int)eButton.BUY_CONFIRM_COMP; ++ buttonIndex )
			{
				if( m_InputEnable == false )	{
					break;
				}
				// The completed-item button reports SELECT_DECIDE without setting m_Input and
				// without closing, so the panel stays in SELECT.
				if( m_Button[buttonIndex].IsButton() ) {
					m_InputEnable = false;
					m_Connect.m_Condition = eCondition.SELECT_DECIDE;
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if ( m_Button[buttonIndex].IsDown() ) {
					m_InputEnable = false;
				}
			}
		}
	}

	//---------------------------------------------------------------------------------
	// 入力状態更新メッセージ状態
	//---------------------------------------------------------------------------------
	private void UpdateInputMessage()
	{
		// While the window is open, No and Yes only start its close and remember the answer; the
		// answer is reported in a later call once IsClose is true.
		if( m_WindowMessage.IsOpen() ) {
			for( int buttonIndex = (int)eButton.PURCHASE_NO; buttonIndex <= (int)eButton.PURCHASE_NO; ++ buttonIndex )
			{
				if( m_InputEnable == false )	{
					break;
				}
				if( m_Button[buttonIndex].IsButton() ) 
				{
					m_InputEnable = false;
					m_WindowMessage.Close( true );
					m_YesFlag = false;
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if ( m_Button[buttonIndex].IsDown() ) {
					m_InputEnable = false;
				}
			}
				
			for( int buttonIndex = (int)eButton.PURCHASE_YES; buttonIndex <= (int)eButton.PURCHASE_YES; ++ buttonIndex )
			{
				if( m_InputEnable == false )	{
					break;
				}
				if( m_Button[buttonIndex].IsButton() ) 
				{
					m_InputEnable = false;
					m_WindowMessage.Close( true );
					m_YesFlag = true;
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
					return;
				} else if ( m_Button[buttonIndex].IsDown() ) {
					m_InputEnable = false;
				}
			}
		} else if( m_WindowMessage.IsClose() ) {
			// This branch does not check m_InputEnable, so the return to SELECT happens even when
			// UpdateInput was called with enable false.
			m_Text[(int)eText.MESSAGE].SetVisible( false );
			m_Button[(int)eButton.PURCHASE_NO].SetVisible( false );
			m_Button[(int)eButton.PURCHASE_YES].SetVisible( false );
			// 共通部にビュー変更したことを伝達.
			if( m_YesFlag == false ) {
				m_Connect.m_Condition = eCondition.INPUT_BUTTON;
				m_Connect.m_Input = eInput.PURCHASE_NO;
			} else {
				m_Connect.m_Condition = eCondition.INPUT_BUTTON;
				m_Connect.m_Input = eInput.PURCHASE_YES;
			}
			// Back in SELECT the buy buttons keep their state from Open, so pressing an
			// unaffordable button again reopens the message window.
			m_Process = eProcess.SELECT;
		}
	}
}
