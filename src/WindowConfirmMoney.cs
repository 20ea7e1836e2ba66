/*
 * Shows a confirmation window for buying one money item with either of two currencies, or for
 * cancelling. Init builds the sprites, buttons, texts and camera, hides them all and sets WAIT.
 * Open fills the window from server shop data and plays the opening animation. Update polls that
 * animation and switches to SELECT when it ends. While in SELECT the caller must call UpdateInput
 * each frame and then read GetConnectData. A press calls Close, and when the closing animation
 * ends everything is hidden again and the state returns to WAIT, so Open can be called again.
 */
using UnityEngine;
using Network;

public class WindowConfirmMoney : MonoBehaviour
{
	/// <summary>
	/// Order matches the m_Button array and numinit in Init. UpdateInputSelect casts these indices
	/// straight to eInput, so the two enums must keep the same values.
	/// </summary>
	private enum eButton
	{
		BUY_MONEY = 0,
		BUY_GOLD,
		BUY_CANCEL,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// START and BUY_WINDOW_TOP are both 0. Each entry indexes m_Sprite and the sprite init array,
	/// in the order given by the m_SpriteLayout asset.
	/// </summary>
	private enum eLayout
	{
		START = 0,

		// 購入ボタン
		BUY_WINDOW_TOP = 0,
		BUY_WINDOW_CENTER,
		BUY_WINDOW_BOTTOM,

		BUY_PRICE_KIND_MONEY,
		BUY_PRICE_KIND_GOLD,
		BUY_MONEY_ICON,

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
		BUY_MONEY_ICON,

		MAX,
		NULL = -1,
	}

	private enum eText
	{
		BUY_QUESTION = 0,
		BUY_ITEM_NAME,
		BUY_PRICE_MONEY,
		BUY_PRICE_GOLD,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// The state cycle is WAIT to OPEN to SELECT to CLOSE and back to WAIT; NULL is used only
	/// before Init.
	/// </summary>
	public enum eProcess
	{
		WAIT = 0,
		OPEN,
		SELECT,
		CLOSE,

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

	public enum eInput
	{
		BUY_MONEY = 0,
		BUY_GOLD,
		BUY_CANCEL,

		MAX,
		NULL = -1,
		BUY = BUY_MONEY,	// コイン購入画面での呼び名
	}

	[SerializeField]
	private TextAsset m_SpriteLayout = null;
	[SerializeField]
	private TextAsset m_BtnSpriteLayout = null;
	[SerializeField]
	private GameObject m_WindowCamera4Prefab;

	private GameObject m_Gui = null;
	private GameObject m_Btn = null;

	private GameSpriteMan.SpriteInit[] m_SpriteInit = null;
	private GameSprite2D[]             m_Sprite = null;

	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit = null;
	private GameButton[]               m_Button = null;

	private GameFont[] m_Text = null;

	private Camera m_WindowCamera = null;

	private int m_MoneyID;

	private GameSpriteMan.eLayer m_InitLayer;

	private bool m_InputEnable = false;

	/// <summary>
	/// Enable means the player's balance covers the price. Disable means the shop price is
	/// negative, which is shown as "----". A button is greyed out unless Enable is true and Disable
	/// is false.
	/// </summary>
	private bool   m_EnableBuyMoney  = false;
	private bool   m_EnableBuyGold   = false;

	private bool   m_DisableBuyMoney  = false;
	private bool   m_DisableBuyGold   = false;

	private eProcess m_Process;

	/// <summary>
	/// Result snapshot handed to the caller by reference. Clear resets only the input flag, process
	/// and condition. m_Input, m_MoneyID and m_ShopItemID keep their last values, so m_Condition
	/// must be checked before they are trusted.
	/// </summary>
	public class ConnectData
	{
		public bool    m_InputEnable    = false;
		public eProcess   m_Process;
		public eCondition m_Condition;

		public eInput  m_Input;

		public int     m_MoneyID;
		public int     m_ShopItemID;

		public ConnectData()
		{
			Clear();

			m_Input = eInput.NULL;
			m_MoneyID = 0;
			m_ShopItemID = 0;
		}

		public void Clear()
		{
			m_InputEnable = false;
			m_Process     = eProcess.NULL;
			m_Condition   = eCondition.NULL;
		}

		public void Set(bool input, eProcess proc)
		{
			m_InputEnable = input;
			m_Process     = proc;
		}
	}
	/// <summary>
	/// One instance lives for the whole life of the window; GetConnectData returns this same object
	/// every time.
	/// </summary>
	private ConnectData m_Connect = null;

	//--------------------------------------------------------
	//---						unity基本						-
	//--------------------------------------------------------
	// 初期化
	private void Awake()
	{
		m_MoneyID   = 0;
		m_InitLayer = GameSpriteMan.eLayer.PURCHASE_COIN;

		m_InputEnable = false;

		m_EnableBuyMoney = false;
		m_EnableBuyGold  = false;

		m_DisableBuyMoney = false;
		m_DisableBuyGold  = false;

		m_Process = eProcess.NULL;

		m_Connect = new ConnectData();

		// Containers parented under this object; the buttons are created under BTN.
		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = this.transform;

		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = this.transform;

	}

	//--------------------------------------------------------
	//---						外部公開用					---
	//--------------------------------------------------------
	// 初期化
	public void Init(int moneyID, bool open = true)
	{

		// レイアウト作成
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		// One sprite per eLayout entry, centre origin, on the PURCHASE_COIN layer set in Awake.
		m_Sprite = new GameSprite2D[(int)eLayout.MAX];
		for(int i = 0; i < (int)eLayout.MAX; i++)
		{
			int initIndex = i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[initIndex], GameSpriteMan.eOriginMode.CENTER);
			m_Sprite[i].SetLayer(m_InitLayer);
		}

		// ボタン配置
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
		// Each button takes numinit[i]+1 consecutive entries from the button init array. Money
		// uses entries 0–2, gold uses 3–5 and cancel uses 6–7, so the layout needs at least 8
		// entries and this array needs one value per eButton.
		int[] numinit  = new int[] { 2, 2, 1, };
		int setno = 0;
		m_Button = new GameButton[(int)eButton.MAX];
		for (int i = 0; i < (int)eButton.MAX; i++)
		{
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, numinit[i] + 1, setno, m_Btn.transform);
			m_Button[i].SetLayer(m_InitLayer);
			setno += numinit[i] + 1;
		}


		// テキスト
		m_Text = new GameFont[(int)eText.MAX];

		// Positions follow eText order and become local positions under the window centre sprite.
		// The texts start empty until SetDispSelect fills them.
		Vector3[] textPos = new Vector3[] {
			new Vector3(	-210.0f,   70.0f,  -0.1f),

			new Vector3(   -170.0f, -100.0f,  -0.1f),

			new Vector3(	 130.0f,  -52.0f,  -0.1f),
			new Vector3(	 225.0f,  -52.0f,  -0.1f),
		};
		string[]  msg = new string[] {
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
		};
		for (int i = 0; i < (int)eText.MAX; i++ )
		{
			Vector3 pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(textPos[i].x, textPos[i].y, textPos[i].z);
			Transform parent = m_Sprite[(int)eLayout.BUY_WINDOW_CENTER].transform;
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, msg[i], null);
			m_Text[i].SetSize(0.60f);
			m_Text[i].SetVisible(true);

			m_Text[i].gameObject.layer = (int)m_InitLayer;
			m_Text[i].transform.parent = parent;
			m_Text[i].transform.localPosition = pos;
			m_Text[i].transform.localScale = Vector3.one;

		}


		// ウィジット関係
		Transform t = m_Sprite[(int)eLayout.BUY_WINDOW_CENTER].transform;

		// Parenting the other sprites and the buttons to the centre sprite makes them follow its
		// transform, which Open and Close animate.
		m_Sprite[(int)eLayout.BUY_WINDOW_TOP].transform.parent = t;
		m_Sprite[(int)eLayout.BUY_WINDOW_BOTTOM].transform.parent = t;

		m_Sprite[(int)eLayout.BUY_PRICE_KIND_MONEY].transform.parent = t;
		m_Sprite[(int)eLayout.BUY_PRICE_KIND_GOLD].transform.parent = t;
		m_Sprite[(int)eLayout.BUY_MONEY_ICON].transform.parent = t;

		m_Button[(int)eButton.BUY_MONEY].transform.parent = t;
		m_Button[(int)eButton.BUY_GOLD].transform.parent = t;
		m_Button[(int)eButton.BUY_CANCEL].transform.parent = t;

		// カメラ設定
		GameObject cameraobj = Instantiate(m_WindowCamera4Prefab) as GameObject;
		// The camera stays inactive until SetDispSelect, and ClearDraw turns it off again.
		m_WindowCamera = cameraobj.GetComponent<Camera>();
		cameraobj.transform.parent = this.transform;


		// Needs the sprite, button and text arrays and the camera to exist already, so it must
		// come last.
		ClearDraw();

		m_Process = eProcess.WAIT;

		if(open == true)
		{
			Open(moneyID);
		}
	}

	// 開く
	public bool Open(int moneyID)
	{
		// Opens only from WAIT, so it returns false while opening, selecting or closing. A
		// negative ID only logs a warning and is still used.
		if(m_Process != eProcess.WAIT)
		{
			return false;
		}

		if(moneyID < 0)
		{
			Debug.LogWarning("Disable item id:" + moneyID);
		}

		m_MoneyID = moneyID;


		SetDispSelect();

		// 開く
		int layoutno = (int)eLayout.BUY_WINDOW_CENTER;
		// Clip 0 is the opening animation, which UpdateOpen watches until it finishes.
		m_Sprite[layoutno].AnimPlay(0);
		m_Sprite[layoutno].AnimSample();

		m_Process = eProcess.OPEN;

		return true;
	}

	// 閉じる
	public bool Close()
	{
		// Only valid in SELECT. A button press calls this internally, so a later external call
		// returns false.
		if(m_Process != eProcess.SELECT)
		{
			return false;
		}
		// 閉じる
		int layoutno = (int)eLayout.BUY_WINDOW_CENTER;
		m_Sprite[layoutno].AnimPlay(3);
		m_Sprite[layoutno].AnimSample();

		m_Process = eProcess.CLOSE;
		return true;
	}

	// 外部入力
	public bool UpdateInput(bool enable = true)
	{
		// Cleared first, so a call made outside SELECT leaves process and condition at NULL.
		m_Connect.Clear();

		if(m_Process != eProcess.SELECT)
		{
			return false;
		}

		m_InputEnable = enable;

		UpdateInputSelect();

		// Stored after UpdateInputSelect, so after a press the process reads CLOSE.
		m_Connect.Set(m_InputEnable, m_Process);
		// True only when input was offered and this call used it, either by a press or by a
		// touch-down. For example, enable true plus a cancel press returns true, and enable false
		// always returns false.
		return (enable == true && m_InputEnable == false);
	}

	// データ通知
	public ConnectData GetConnectData()
	{
		return m_Connect;
	}

	public void Finish()
	{

	}


	// active
	public void SetActiveObject(bool active)
	{
		this.gameObject.SetActive(active);
	}

	//--------------------------------------------------------
	//---						内部処理						-
	//--------------------------------------------------------

	// 上位ステート
	private void Update()
	{
		switch(m_Process)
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

		case eProcess.CLOSE:
			UpdateClose();
			break;

		}
	}

	// 外部入力待ち
	private void UpdateWait()
	{

	}

	// 開き中
	private void UpdateOpen()
	{
		bool end = false;

		int layoutno = (int)eLayout.BUY_WINDOW_CENTER;
		// The window accepts input only once clip 0 has stopped playing.
		end = m_Sprite[layoutno].IsAnim(0) == true ? false : true;


		if(end == true)
		{
			m_Process = eProcess.SELECT;
		}

	}

	// 入力受付中
	private void UpdateSelect()
	{

	}

	// 閉じ中
	private void UpdateClose()
	{
		bool end = false;

		int layoutno = (int)eLayout.BUY_WINDOW_CENTER;
		// When clip 3 ends, everything is hidden and the state returns to WAIT.
		end = m_Sprite[layoutno].IsAnim(3) == true ? false : true;


		if (end == true)
		{
			// クリア
			ClearDraw();
			m_Process = eProcess.WAIT;
		}
	}

	private void SetDispSelect()
	{

		// 媒体IDからshopItemIDを取得して、
		// 差分データからNJコインとゴールド数を取得する

		int itemID = m_MoneyID;

		// A negative m_Money or m_Gold means the item cannot be bought with that currency.
		MenuServerDataMan.ShopItemParam itemMoneyData = MenuServerDataMan.GetComponent().GetShopItemMoneyData(itemID);

		if(itemMoneyData.m_Money >= 0)
		{
			// ユーザデータと比較する
			m_EnableBuyMoney = (MonoSingleton<UserData>.instance.GameMoney >= itemMoneyData.m_Money) ? true : false;
			m_DisableBuyMoney = false;
		}
		else
		{
			// バカ値表示
			m_EnableBuyMoney  = false;
			m_DisableBuyMoney = true;
		}

		if(itemMoneyData.m_Gold >= 0)
		{
			// ユーザデータと比較する
			m_EnableBuyGold = (MonoSingleton<UserData>.instance.SpecialMoney >= itemMoneyData.m_Gold) ? true : false;
			m_DisableBuyGold = false;
		}
		else
		{
			// バカ値表示
			m_EnableBuyGold  = false;
			m_DisableBuyGold = true;
		}

		Debug.Log("Set disp confirm money[" + itemID + "]" +
		          " pl m[" + MonoSingleton<UserData>.instance.GameMoney + "]" +
		          " pl g[" + MonoSingleton<UserData>.instance.SpecialMoney + "]" +
		          " sh m[" + itemMoneyData.m_Money + "]" +
		          " sh g[" + itemMoneyData.m_Gold + "]" +
		          " en m[" + m_EnableBuyMoney + "]" +
		          " en g[" + m_EnableBuyGold + "]" +
		          " ds m[" + m_DisableBuyMoney + "]"+
		          " en g[" + m_DisableBuyGold + "]");

		// -------------------------------
		// objの表示
		// ウィンドウ基礎
		for (int i = 0; i <= (int)eLayout.BUY_MONEY_ICON; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}


		// アイコン
		string numterextureName = "Ui/Textures/Purchase/purchase_coin";
		// The icon name comes from itemID+1: ID 0 gives "silver_01_icon.png" and ID 9 gives
		// "silver_010_icon.png".
		string numteresprite = "silver_0" + (itemID + 1) + "_icon.png";
		m_Sprite[(int)eLayout.BUY_MONEY_ICON].ChangeSpriteTexture(numterextureName, numteresprite);


		// ボタン
		for (int i = 0; i <= (int)eButton.BUY_CANCEL; i++)
		{
			m_Button[i].SetVisible(true);
		}
		// Disabled when the balance is short or the price is negative.
		m_Button[(int)eButton.BUY_MONEY].SetDisable((m_EnableBuyMoney == false || m_DisableBuyMoney == true) ? true : false);
		m_Button[(int)eButton.BUY_GOLD].SetDisable((m_EnableBuyGold == false || m_DisableBuyGold == true) ? true : false);


		// テキスト
		for (int i = 0; i <= (int)eText.BUY_PRICE_GOLD; i++)
		{
			m_Text[i].gameObject.SetActive(true);
		}
		// マイナス表記を省きたい場合はここ
		string moneyTxt = itemMoneyData.m_Money >= 0 ? itemMoneyData.m_Money.ToString() : "----";
		string goldTxt  = itemMoneyData.m_Gold  >= 0 ? itemMoneyData.m_Gold.ToString()  : "----";

		// The item name text is the item's m_Value with "NJS" appended.
		string valueTxt = itemMoneyData.m_Value + "NJS";


		string qText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCM_QUESTION_BUY_NJS);

		m_Text[(int)eText.BUY_QUESTION].SetText(qText);

		m_Text[(int)eText.BUY_ITEM_NAME].SetText(valueTxt);

		m_Text[(int)eText.BUY_PRICE_MONEY].SetText(moneyTxt);
		m_Text[(int)eText.BUY_PRICE_GOLD].SetText(goldTxt);

		// カメラ
		m_WindowCamera.gameObject.SetActive(true);
	}


	private void ClearDraw()
	{
		// オブジェクトの非表示
		// ウィンドウ基礎
		for (int i = 0; i < (int)eLayout.MAX; i++)
		{
			m_Sprite[i].gameObject.SetActive(false);
		}

		// ボタン
		for (int i = 0; i < (int)eButton.MAX; i++)
		{
			m_Button[i].SetDisable(false);
			m_Button[i].SetVisible(false);
		}

		// テキスト
		for (int i = 0; i < (int)eText.MAX; i++)
		{
			m_Text[i].gameObject.SetActive(false);
		}

		// カメラ
		m_WindowCamera.gameObject.SetActive(false);
	}

	// 入力受付中の入力処理
	private void UpdateInputSelect()
	{
		// There are three single-pass loops, one per button in eButton order, so the money button
		// is checked first. Once m_InputEnable is false, the later loops skip. A full press
		// records the button, resolves the shop ID, closes the window, plays the menu sound and
		// returns. A touch-down without a press only uses up the input for this call.
		for (int i = (int)eButton.BUY_MONEY; i <= (int)eButton.BUY_MONEY; i++)
		{
			if (m_InputEnable == true)
			{
				if (m_Button[i].IsButton() == true)
				{
					m_InputEnable     = false;
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_Input = (eInput)i;

					MenuServerDataMan.ShopItemParam shopItemData = MenuServerDataMan.GetComponent().GetShopItemMoneyData(m_MoneyID);

					// If the entry is missing, the loop ends with the condition and input already
					// recorded, the shop IDs left unchanged and the window still in SELECT.
					if(shopItemData == null)
					{
						Debug.Log("Failed get shop data for money : input[" + m_Connect.m_Input + "] parts id[" + m_MoneyID + "]");
						break;    
					}

					// The money button reports the item's money shop ID, and the gold button
					// reports the gold shop ID.
					m_Connect.m_ShopItemID = shopItemData.m_MoneyShopID;
					m_Connect.m_MoneyID = m_MoneyID;

					Debug.Log("Buy parts for money : input[" + m_Connect.m_Input + "] parts id[" + m_MoneyID + "]" + " shop item id[" + shopItemData.m_ID + "]");

					Close();

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					break;
				}
			}
		}

		for (int i = (int)eButton.BUY_GOLD; i <= (int)eButton.BUY_GOLD; i++)
		{
			if (m_InputEnable == true)
			{
				if (m_Button[i].IsButton() == true)
				{
					m_InputEnable = false;
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_Input = (eInput)i;

					MenuServerDataMan.ShopItemParam shopItemData = MenuServerDataMan.GetComponent().GetShopItemMoneyData(m_MoneyID);

					if(shopItemData == null)
					{
						Debug.Log("Failed get shop data for gold : input[" + m_Connect.m_Input + "] parts id[" + m_MoneyID + "]");
						break;    
					}

					m_Connect.m_ShopItemID = shopItemData.m_GoldShopID;
					m_Connect.m_MoneyID = m_MoneyID;

					Debug.Log("Buy parts for gold : input[" + m_Connect.m_Input + "] parts id[" + m_MoneyID + "]" + " shop item id[" + shopItemData.m_ID + "]");

					Close();

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if (m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					break;
				}
			}
		}

		for (int i = (int)eButton.BUY_CANCEL; i <= (int)eButton.BUY_CANCEL; i++)
		{
			if (m_InputEnable == true)
			{
				if (m_Button[i].IsButton() == true)
				{
					// Cancel does no shop lookup, so m_ShopItemID and m_MoneyID keep their values
					// from any earlier press.
					m_InputEnable = false;
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_Input = eInput.BUY_CANCEL;

					Close();

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

					return;
				}
				else if (m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
					break;
				}
			}
		}

	}
}
