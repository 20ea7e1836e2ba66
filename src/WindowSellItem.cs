/*
 * Drives a Unity window for selling a consumable item: the player picks a quantity with left and
 * right buttons, sees money before and after the sale, and confirms in a yes/no dialog. Init
 * builds every sprite, button, text, number and icon, the message window and a dedicated camera,
 * then Open loads the item and starts the open animation. Update steps a process state machine
 * (WAIT, OPEN, SELECT, MESSAGE, CLOSE) that waits on animations. A caller must call UpdateInput
 * each frame to feed button presses, then read the outcome from GetConnectData. Once closing
 * finishes the state is WAIT again, so Open can be called for another item.
 */
using UnityEngine;

/// <summary>
/// アイテムの売却.
/// </summary>
public class WindowSellItem : MonoBehaviour
{
	/*===========================================================================*/
	/*  Class/Enum                                                               */
	/*===========================================================================*/
	// ボタン.
	private enum eButton
	{
		/// <summary>
		/// The order here is the order of m_Button, and each button takes two consecutive entries
		/// of the button layout, so SELL_CLOSE reads entries 0 and 1, SELL_OK reads 2 and 3, and
		/// CONFIRM_YES reads 10 and 11.
		/// </summary>
		SELL_CLOSE = 0,          // 売却キャンセル

		SELL_OK,                 // 売却OK
		SELECT_SELL_NUM_L,       // 売却個数選択（左）
		SELECT_SELL_NUM_R,       // 売却個数選択（右）

		CONFIRM_NO,              // 確認メッセージ（いいえ）.
		CONFIRM_YES,             // 確認メッセージ（はい）.

		MAX,
		NULL = -1,
	}

	// レイアウトデータ.
	private enum eLayout
	{
		/// <summary>
		/// Indexes into m_SpriteInit: values 0 to 5 match eSprite, 6 to 8 are the three numbers
		/// (NUMBER_SELL_NUM plus the eNumber value), 9 is the arrow icon, and MAX (10) is the array
		/// size requested in Init.
		/// </summary>
		START = 0,

		SELL_WINDOW_TOP = 0,     // 売却ウインドウ：上段
		SELL_WINDOW_CENTER,      // 売却ウインドウ：中段
		SELL_WINDOW_BOTTOM,      // 売却ウインドウ：下段
		SELL_COIN_NJS_BEFORE,    // 売却ウインドウ：njs（前）
		SELL_COIN_NJS_AFTER,     // 売却ウインドウ：njs（後）
		SELL_ITEM_ICON,          // 売却ウインドウ：アイテムアイコン

		NUMBER_SELL_NUM = 6,     // 売却説明：売却数.
		NUMBER_NJS_BEFORE,       // 売却説明：njs前.
		NUMBER_NJS_AFTER,        // 売却説明：njs後.

		ICON_PARAM_CHANGE_ARROW, // 売却説明：パラメータ変化の矢印.

		MAX,
		NULL = -1,
	}

	// スプライト.
	private enum eSprite
	{
		/// <summary>
		/// These values index both m_Sprite and m_SpriteInit, so they must keep matching the first
		/// six eLayout entries.
		/// </summary>
		SELL_WINDOW_TOP = 0,     // 売却ウインドウ：上段
		SELL_WINDOW_CENTER,      // 売却ウインドウ：中段
		SELL_WINDOW_BOTTOM,      // 売却ウインドウ：下段
		SELL_COIN_NJS_BEFORE,    // 売却ウインドウ：njs（前）
		SELL_COIN_NJS_AFTER,     // 売却ウインドウ：njs（後）
		SELL_ITEM_ICON,          // 売却ウインドウ：アイテムアイコン
		MAX,
		NULL = -1,
	}

	// テキスト
	private enum eText
	{
		/// <summary>
		/// Order matters: Init's position, text and size arrays follow it, indexes 0 to 2 are
		/// parented under the window and 3 to 4 under the message window root.
		/// </summary>
		SELL_QUESTION = 0,       // 売却の確認文章
		SELL_ITEM_NAME,          // アイテム名
		SELL_ITEM_NUM,           // 売却個数
		CONFIRM_QUESTION,        // 確認メッセージ.
		CONFIRM_MESSAGE,         // 最終確認メッセージ.
		MAX,
		NULL = -1,
	}

	// 数値.
	private enum eNumber
	{
		/// <summary>
		/// Each value indexes m_Number and m_NumberSpriteLayout, and its layout entry is
		/// eLayout.NUMBER_SELL_NUM plus this value.
		/// </summary>
		SELL_NUM = 0,            // 売却個数.
		NJS_BEFORE,              // njs前.
		NJS_AFTER,               // njs後.
		MAX,
		NULL = -1,
	}

	// アイコン.
	private enum eIcon
	{
		PARAM_CHANGE_ARROW = 0,   // パラメータ変化の矢印.
		MAX,
		NULL = -1,
	}

	// 入力.
	public enum eInput
	{
		/// <summary>
		/// Only SELL_OK and SELL_CANCEL are written by this class; SELL and SELL_YES equal SELL_OK,
		/// so comparing against any of the three gives the same result.
		/// </summary>
		SELL_OK = 0,	// 売却
		SELL_CANCEL,	// キャンセル

		MAX,
		NULL = -1,
		SELL = SELL_OK,		// 売却(アイテム使用画面での呼び名)
		SELL_YES = SELL_OK,	// 売却(アイテム選択タブでの呼び名)
	}

	// 入力条件　.
	public enum eCondition
	{
		/// <summary>
		/// Only INPUT_BUTTON is assigned here; NULL, set by ConnectData.Clear, means no result this
		/// call.
		/// </summary>
		CHANGE_PROCESS = 0, // ステートチェンジで入力がれた.

		INPUT_BUTTON,		// ボタンの入力.

		MAX,
		NULL = -1,
	}


	// 情報を返す時に使う情報の塊.
	public class ConnectData
	{
		/// <summary>
		/// Result handed to the caller: UpdateInput fills the flag and process every call, while
		/// condition, input, item ID and count are set only when a choice is made.
		/// </summary>
		public bool m_InputEnable;
		public eProcess m_Process;
		public eCondition m_Condition;
		public eInput m_Input;
		public int m_ItemID;
		public int m_ItemNum;

		public ConnectData()
		{
			// Clear covers only the first three fields, so the constructor sets the rest itself.
			Clear();
			m_Input   = eInput.NULL;
			m_ItemID  = 0;
			m_ItemNum = 0;
		}

		/// <summary>
		/// m_Input, m_ItemID and m_ItemNum are left with their last values, so a fresh result is
		/// marked by m_Condition being INPUT_BUTTON, not by m_Input.
		/// </summary>
		public void Clear()
		{
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
		}

		/// <summary>
		/// Called at the end of each accepted UpdateInput, after the handlers, so it records the
		/// process as it stands after any state change that call made.
		/// </summary>
		public void Set(
			bool input, eProcess proc)
		{
			m_InputEnable = input;
			m_Process = proc;
		}
	}

	// プロセス.
	public enum eProcess
	{
		/// <summary>
		/// NULL is the state from Awake until Init ends; Update does nothing in it.
		/// </summary>
		WAIT = 0,	    // 入力待ち.
		OPEN,		    // 開く.

		SELECT,		    // 選ぶ.
		MESSAGE,	    // メッセージ.

		CLOSE,		    // 閉じる.

		MAX,
		NULL = -1
	}

	/*===========================================================================*/
	/*  メンバ変数宣言                                                           */
	/*===========================================================================*/
	// データ.
	[SerializeField] TextAsset      m_SpriteLayout;
	/// <summary>
	/// Button layout read as two entries per button in eButton order.
	/// </summary>
	[SerializeField] TextAsset      m_BtnSpriteLayout;
	[SerializeField] TextAsset[]    m_NumberSpriteLayout = new TextAsset[3];
	[SerializeField] TextAsset      m_IconSpriteLayout;

	// スプライトマネージャに登録するための配置.
	GameObject						m_Gui = null;
	/// <summary>
	/// Parent for all buttons; Init then reparents them to the window or message root.
	/// </summary>
	GameObject                      m_Btn = null;

	// スプライト.
	GameSpriteMan.SpriteInit[]      m_SpriteInit = null;
	/// <summary>
	/// Indexed by eSprite; the SELL_WINDOW_CENTER sprite is the parent of most other parts and
	/// carries the open and close animations.
	/// </summary>
	GameSprite2D[]                  m_Sprite = null;

	// ボタン.
	GameSpriteMan.SpriteInit[]      m_BtnSpriteInit = null;
	/// <summary>
	/// Indexed by eButton; SetVisible, not SetActive, is used to show and hide them.
	/// </summary>
	GameButton[]                    m_Button = null;

	//テキスト.
	GameFont[]                      m_Text = null;

	//アイコン.
	IconBase[]                      m_Icon = null;

	//数値.
	NumberBase[]                    m_Number = null;

	// メッセージウインドウ.
	[SerializeField] GameObject		m_WindowCommonPrefab = null;
	/// <summary>
	/// Shared confirmation dialog created in Init from m_WindowCommonPrefab; its open and close
	/// state drives UpdateInputMessage.
	/// </summary>
	WindowCommon					m_WindowMessage = null;

	// 内部データ.
	int								m_ItemID = 0;		// 売却するアイテムのID.
	int								m_ItemHaveNum = 0;  // 売却するアイテムの所持数.
	int								m_ItemSellNum = 0;  // 売却するアイテムの個数.
	int								m_ItemSellPrice = 0;// 売却金額.
	/// <summary>
	/// Money read from UserData when Open runs; m_AfterNJS is this plus price times count.
	/// </summary>
	int								m_BeforeNJS = 0;    // 売却前の為替.
	int								m_AfterNJS = 0;     // 売却後の為替.

	// 入力.
	bool							m_InputEnable  = false; // 入力が出来るか？.
	bool							m_DisableInput = false; // 入力を無効にする.

	// 確認メッセージを表示しているかどうか.
	bool							m_YesFlag = false;

	// 数値変更フラグ.
	bool							m_EnableLeft  = false;
	/// <summary>
	/// Set by AddSellItemNum; true while the count can still change that way, and used to show and
	/// loop the arrow buttons.
	/// </summary>
	bool							m_EnableRight = false;

	// 住人のカメラの使っているので別のカメラを用意.
	// ゲーム中表示とロビーの表示を切り替える.
	[SerializeField] GameObject     m_WindowCamera4Prefab = null;
	/// <summary>
	/// Enabled by SetDispSelect and disabled by ClearDraw, so it is only active while the window is
	/// shown.
	/// </summary>
	Camera                          m_WindowCamera = null;

	// シーケンス.
	eProcess						m_Process = eProcess.NULL;
	/// <summary>
	/// Created in Awake and reused for every call; GetConnectData returns this same instance.
	/// </summary>
	ConnectData						m_Connect = null;

	/*===========================================================================*/
	/*  メンバ関数定義                                                           */
	/*===========================================================================*/
	/// <summary>
	/// 初期化する.
	/// </summary>
	private void		Awake()
	{
		// データの初期化.
		m_ItemID        = 0;
		m_ItemHaveNum   = 0;
		m_ItemSellNum   = 0;
		m_ItemSellPrice = 0;

		m_BeforeNJS     = 0;
		m_AfterNJS      = 0;

		m_InputEnable   = false;
		m_DisableInput  = false;
		m_YesFlag       = false;

		m_EnableLeft    = false;
		m_EnableRight   = false;

		m_Process       = eProcess.NULL;
		// Created here, not in Init, so UpdateInput can clear it even before the window is built.
		m_Connect       = new ConnectData();

		// 入力を使用しない場合.
		if (m_DisableInput == true){}

		// Empty container objects under this component that the created sprites and buttons are
		// placed under before reparenting.
		m_Gui           = new GameObject("GUI");
		m_Gui.transform.parent = this.transform;

		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = this.transform;

	}

	/// <summary>
	/// 動く.
	/// </summary>
	private void		Update()
	{

		// Only the animation states do work here; button handling happens in UpdateInput, which
		// the caller must drive.
		switch (m_Process)
		{
		case eProcess.WAIT:     UpdateWait();		break;
		case eProcess.OPEN:     UpdateOpen();		break;
		case eProcess.SELECT:   UpdateSelect();		break;
		case eProcess.MESSAGE:  UpdateMessage();		break;
		case eProcess.CLOSE:    UpdateClose();		break;
		}
	}

	/// <summary>
	/// Must run once before Open, Close or UpdateInput, since those index the arrays it fills;
	/// partsID is passed to Open as the item ID when open is true.
	/// </summary>
	public void Init(int partsID, bool open = true)
	{
		//スプライトマネージャのデータを取得.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		// Only the first eSprite.MAX (6) layout entries become plain sprites; the rest are read
		// later for numbers and the icon.
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];

		// 各スプライト生成
		for( int i = 0; i < (int)eSprite.MAX; ++i ){
			int init_no = i;

			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[init_no], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		}

		// 各スプライトデータの取得（ボタンはスプライト2枚で1個なので注意）.
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);

		//eButtonから何枚使うかを取得して、占有枚数を割り出す.
		int[] btn_sprite_num = new int[]{1, 1, 1, 1, 1,1};

		// Running start index into m_BtnSpriteInit; each button consumes btn_sprite_num[i] + 1
		// entries, which is 2 for every button.
		int offset = 0;
		m_Button = new GameButton[(int)eButton.MAX];
		//eButton.MAX = ボタンで操作する箇所の数なので.
		for (int i = 0; i < (int)eButton.MAX; ++i)
		{
			//初期化.
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, btn_sprite_num[i] + 1, offset, m_Btn.transform);
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);

			// Advances by two per button: 0, 2, 4, ... 10 for the six buttons.
			offset += (btn_sprite_num[i] + 1);
		}

		// 文字列の生成.
		m_Text = new GameFont[(int)eText.MAX];
		// Offsets from another coordinate system, converted by GetDistance2D below and then used
		// as local positions under the parent.
		Vector3[] position = new Vector3[]
		{
			new Vector3(0.0f, -64.0f, -0.1f),	// eText.SELL_QUESTION
			new Vector3(0.0f, -240.0f, -0.1f),	// eText.SELL_ITEM_NAME
			new Vector3(26.0f,-174.0f, -0.1f),	// eText.SELL_ITEM_NUM
			new Vector3(0.0f, 0.0f, -0.1f),		// eText.CONFIRM_QUESTION
			new Vector3(0.0f, 0.0f, -0.1f),		// eText.CONFIRM_MESSAGE
		};
		string[] text_ui_text = new string[]
		{
			string.Empty,   // eText.SELL_QUESTION
			string.Empty,   // eText.SELL_ITEM_NAME
			string.Empty,   // eText.SELL_ITEM_NUM
			string.Empty,   // eText.CONFIRM_QUESTION
		    string.Empty,	// eText.CONFIRM_MESSAGE
		};
		// Scale per text, in eText order.
		float[] text_size = new float[]
		{
			0.7f,	        // eText.SELL_QUESTION
			0.65f,	        // eText.SELL_ITEM_NAME
			1.0f,	        // eText.SELL_ITEM_NUM
			0.6f,	        // eText.CONFIRM_QUESTION
		    0.6f,	        // eText.CONFIRM_MESSAGE
		};

		// Texts are created at the origin and positioned after being parented, because the
		// position is local to the parent.
		for (int i = 0; i < (int)eText.MAX; ++i){
			// 他の座標系の座標をこっちの座標系に変換
			Vector3 pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D( position[i].x, position[i].y, position[i].z );

			// ウインドウとの親子関係.
			Transform parent = null;

			// Only SELL_QUESTION, SELL_ITEM_NAME and SELL_ITEM_NUM go under the window; the two
			// confirm texts stay unparented until the message root is known.
			if (i <= (int)eText.SELL_ITEM_NUM) parent = m_Sprite[(int)eSprite.SELL_WINDOW_CENTER].transform;

			// テキスト生成.
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, text_ui_text[i]);
			// All texts get spacing 0.7 here; SELL_QUESTION is overridden to 0.6 after the loop.
			m_Text[i].SetSize(text_size[i]);

			m_Text[i].SetVisible(true);
			m_Text[i].SetLineSpacing(0.7f);

			//座標、レイヤー、大きさの設定.
			m_Text[i].gameObject.layer = (int)GameDefine.eLayer.UI_GAME_WINDOW_4;
			m_Text[i].transform.parent = parent;
			m_Text[i].transform.localPosition = pos;
			m_Text[i].transform.localScale = Vector3.one;

		}
		// アンカーの設定.
		m_Text[(int)eText.SELL_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
		m_Text[(int)eText.SELL_ITEM_NAME].SetAnchor(TextAnchor.MiddleCenter);
		m_Text[(int)eText.CONFIRM_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
		m_Text[(int)eText.CONFIRM_MESSAGE].SetAnchor(TextAnchor.MiddleCenter);

		// その他の設定.
		m_Text[(int)eText.SELL_QUESTION].SetLineSpacing(0.6f);

		// 数値の生成.
		NumberBase.InitParam[] init_param = new NumberBase.InitParam[]
		{
			// eNumber.SELL_NUM
			new NumberBase.InitParam(m_ItemSellNum,2, NumberBase.ePivot.CENTER_DISP,false,false,false, 30.0f, 30.0f),
			// eNumber.NJS_BEFORE
			new NumberBase.InitParam(m_BeforeNJS, 9, NumberBase.ePivot.LEFT_DISP, false, false, false, 20.0f, 20.0f),
			//eNumber.NJS_AFTER
			new NumberBase.InitParam(m_AfterNJS, 9, NumberBase.ePivot.LEFT_DISP, false, false, false, 20.0f, 20.0f),
		};
		// Each number pairs one entry of m_NumberSpriteLayout with layout entry 6 + i of
		// m_SpriteInit; its initial value is 0, since Awake has reset the fields.
		m_Number = new NumberBase[(int)eNumber.MAX];

		for(int i = 0; i < (int)eNumber.MAX; ++i)
		{
			//スプライトマネージャに登録した場所のオフセットをとる.
			int offset_no = (int)eLayout.NUMBER_SELL_NUM + i;
			//m_SpriteInitのオフセットを加算.

			//データの取得.
			var number_data = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i]);
			//生成処理.
			m_Number[i] = NumberBase.Initialize(m_SpriteInit[offset_no], m_Gui.transform, number_data, init_param[i]);
			// Uses the GameDefine layer id, unlike sprites and buttons, which take a GameSpriteMan
			// layer.
			m_Number[i].SetLayer((int)GameDefine.eLayer.UI_GAME_WINDOW_4);

		}

		// アイコンの生成.
		m_Icon = new IconBase[(int)eIcon.MAX];

		//これも一緒.
		{
			// Layout entry 9, the last one in m_SpriteInit.
			int offset_no = (int)eLayout.ICON_PARAM_CHANGE_ARROW;

			//データの取得.
			var icon_data = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout);
			//生成処理.
			m_Icon[0] = IconBase.Initialize(m_SpriteInit[offset_no], m_Gui.transform, icon_data);
			m_Icon[0].SetLayer((int)GameDefine.eLayer.UI_GAME_WINDOW_4);
			m_Icon[0].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
			m_Icon[0].StartAnime(0.25f);
		}

		// アニメーションデータの取得.
		AnimationClip in_animation = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		// Both clips are handed to the message window as its in and out animations.
		AnimationClip out_animation = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");

		// メッセージウインドウ生成.
		GameObject window_object = GameObject.Instantiate(m_WindowCommonPrefab) as GameObject;
		m_WindowMessage = window_object.GetComponent<WindowCommon>();
		// The dialog is instantiated without a parent here; its root transform becomes the parent
		// of the confirm buttons and texts below.
		m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_4, false, in_animation, out_animation, 9.0f);

		// 親子関係.
		{
			//テクスチャの親子関係.
			Transform parent = m_Sprite[(int)eSprite.SELL_WINDOW_CENTER].transform;
			// Everything in the main window hangs under the center sprite, so its transform and
			// activation carry the whole window.
			m_Sprite[(int)eSprite.SELL_WINDOW_TOP].transform.parent = parent;
			m_Sprite[(int)eSprite.SELL_WINDOW_BOTTOM].transform.parent = parent;
			m_Sprite[(int)eSprite.SELL_COIN_NJS_BEFORE].transform.parent = parent;
			m_Sprite[(int)eSprite.SELL_COIN_NJS_AFTER].transform.parent = parent;
			m_Sprite[(int)eSprite.SELL_ITEM_ICON].transform.parent = parent;

			//ボタンの親子関係.
			m_Button[(int)eButton.SELL_CLOSE].transform.parent = parent;
			m_Button[(int)eButton.SELL_OK].transform.parent = parent;
			m_Button[(int)eButton.SELECT_SELL_NUM_L].transform.parent = parent;
			m_Button[(int)eButton.SELECT_SELL_NUM_R].transform.parent = parent;

			//数値の親子関係.
			m_Number[(int)eNumber.SELL_NUM].transform.parent = parent;
			m_Number[(int)eNumber.NJS_BEFORE].transform.parent = parent;
			m_Number[(int)eNumber.NJS_AFTER].transform.parent = parent;

			//アイコンの親子関係.
			m_Icon[(int)eIcon.PARAM_CHANGE_ARROW].transform.parent = parent;

			//メッセージボードの親子関係.
			Transform messageroot = m_WindowMessage.GetRootTransform();
			// Confirm buttons and texts follow the message window rather than the sell window.
			m_Button[(int)eButton.CONFIRM_NO].transform.parent = messageroot;
			m_Button[(int)eButton.CONFIRM_YES].transform.parent = messageroot;
			m_Text[(int)eText.CONFIRM_QUESTION].transform.parent = messageroot;
			m_Text[(int)eText.CONFIRM_MESSAGE].transform.parent = messageroot;

		}
		// ウインドウ専用のカメラ生成.
		GameObject camera_object = GameObject.Instantiate(m_WindowCamera4Prefab) as GameObject;
		// Parented under this object so it is moved and destroyed with it.
		m_WindowCamera = camera_object.GetComponent<Camera>();
		camera_object.transform.parent = this.transform;

		// Hides every part and the camera so nothing shows until Open; this needs all arrays and
		// the camera already created.
		ClearDraw();

		// WAIT is the only state Open accepts, so this must come before the Open call below.
		m_Process = eProcess.WAIT;

		//パーツを生成してすぐに開く.
		if(open == true) Open(partsID,false,true);
	}

	/// <summary>
	/// ウィンドウ、文字列を開く.
	/// </summary>
	/// <returns>The open.</returns>
	public bool Open(int itemID, bool disable = false, bool anime = true)
	{
		// Rejects calls while opening, selecting, confirming or closing, and also before Init,
		// when the state is still NULL.
		if (m_Process != eProcess.WAIT) return false;

		// 売却できないアイテムです.
		if (itemID <= 0)
		{
			// Only a warning; the item is still looked up and the window still opens.
			Debug.LogWarning("Disable item id:" + itemID);
		}

		//データをセットする.
		ConsumeItemData consume_item_data = MonoSingleton<ConsumeItemInfo>.instance.GetData(itemID);
		m_ItemID = itemID;
		m_ItemHaveNum = (int)consume_item_data.HaveNum;
		// Starts at one item; AddSellItemNum(0) below clamps it to the owned count and sets the
		// arrow flags. Example: owning 5 at price 100 with 1000 money gives count 1, left off,
		// right on, and after 1100.
		m_ItemSellNum = 1;
		m_ItemSellPrice = (int)consume_item_data.SalePrice;
		m_BeforeNJS = MonoSingleton<UserData>.instance.GameMoney;

		//売却額を増減する処理.
		AddSellItemNum(0);

		//画面表示の設定.
		SetDispSelect();

		// When the animation is skipped, UpdateOpen moves to SELECT as soon as IsAnim(0) reports
		// false.
		if (anime == true)
		{
			int no = (int)eSprite.SELL_WINDOW_CENTER;
			m_Sprite[no].AnimPlay(0);
			m_Sprite[no].AnimSample();
		}

		// The caller sees no input until UpdateOpen reaches SELECT.
		m_Process = eProcess.OPEN;

		return true;
	}

	/// <summary>
	/// ウインドウ、文字列を閉じる.
	/// </summary>
	/// <returns>The close.</returns>
	public bool Close()
	{
		// Only valid from SELECT; the yes branch of UpdateInputMessage calls this while still in
		// MESSAGE, so there it returns false.
		if (m_Process != eProcess.SELECT) return false;

		int no = (int)eSprite.SELL_WINDOW_CENTER;
		m_Sprite[no].AnimPlay((int)GameSpriteMan.eAnim.OUT);
		m_Sprite[no].AnimSample();

		m_Process = eProcess.CLOSE;

		return true;
	}

	/// <summary>
	/// 入力を監視して、結果を返す.
	/// 何か選んだ場合、そのデータをセットして擬似的に終了させるので、基本的にどんな時でもTrueにして下さい.
	/// </summary>
	/// <returns>True...通常.  False...確定案件発生.</returns>
	public bool UpdateInput(bool enable = true)
	{
		// データ初期化.
		m_Connect.Clear();

		// 入力受付中か？.
		if (m_Process != eProcess.SELECT && m_Process != eProcess.MESSAGE) return false;

		// 入力が使用可能か.
		m_InputEnable = enable;

		// Each handler clears m_InputEnable when it consumes a press, so at most one action runs
		// per call.
		switch (m_Process)
		{
		case eProcess.SELECT:   UpdateInputSelect();      break;
		case eProcess.MESSAGE:  UpdateInputMessage();     break;
		}

		// 入力が有効に設定されているか.
		m_Connect.Set(m_InputEnable, m_Process);

		// True only when input was allowed and a handler cleared the flag, which covers a tap, a
		// held-down button and a repeat step. The call that delivers SELL_OK from the dialog does
		// not clear it and returns false, so check GetConnectData.
		return (enable == true && m_InputEnable == false);
	}

	/// <summary>
	/// データを返す.
	/// </summary>
	public ConnectData GetConnectData()
	{
		// Values are valid only until the next UpdateInput, which clears part of this object.
		return m_Connect;
	}


	/// <summary>
	/// 終了状態に設定.
	/// </summary>
	public void Finish()
	{
	}


	/// <summary>
	/// オブジェクトのアクティブを設定する.
	/// </summary>
	public void SetActiveObject(bool active)
	{
		this.gameObject.SetActive(active);
	}


	/// <summary>
	/// ウィンドウが開かれているか.
	/// </summary>
	public bool IsOpen()
	{
		// Any state other than WAIT counts as open, including NULL before Init.
		return (m_Process == eProcess.WAIT) ? false : true;
	}

	/// <summary>
	/// 入力待ち.
	/// </summary>
	private void		UpdateWait()
	{}

	/// <summary>
	/// ウィンドウオープン中.
	/// </summary>
	private void		UpdateOpen()
	{
		bool	is_end = false;

		//これで、ウィンドウのアニメーションが再生し終わったかアニメーション番号を元に取得

		// 売却ヘ移行.
		int no = (int)eSprite.SELL_WINDOW_CENTER;
		// Waits until animation 0 of the center sprite stops, which is the one Open starts.
		is_end = !m_Sprite[no].IsAnim(0);

		if (is_end == true)
		{
			m_Process = eProcess.SELECT;
		}
	}

	/// <summary>
	/// アイテム選択中.
	/// </summary>
	private void		UpdateSelect()
	{
		// カーソルスクロール処理.

		if (m_EnableLeft == true && 
			m_Button[(int)eButton.SELECT_SELL_NUM_L].IsAnim(0) == false){
			// Replays the arrow animation each time it stops, so it loops while that direction is
			// usable.
			m_Button[(int)eButton.SELECT_SELL_NUM_L].AnimPlay(0);
		}
		if (m_EnableRight == true && 
			m_Button[(int)eButton.SELECT_SELL_NUM_R].IsAnim(0) == false){
			m_Button[(int)eButton.SELECT_SELL_NUM_R].AnimPlay(0);
		}
	}

	/// <summary>
	/// メッセージ待ち.
	/// </summary>
	private void		UpdateMessage()
	{
		//パーツがややこしいので、間に別の処理を挟んでいる.
	}

	/// <summary>
	/// ウィンドウがクローズ中.
	/// </summary>
	private void		UpdateClose()
	{
		bool	is_end = false;

		// 閉じ終わり.
		int no = (int)eSprite.SELL_WINDOW_CENTER;
		// Waits for the OUT animation that Close started.
		is_end = !m_Sprite[no].IsAnim((int)GameSpriteMan.eAnim.OUT);

		if (is_end == true)
		{
			// Hiding everything before returning to WAIT lets a later Open start from a clean
			// display.
			ClearDraw();
			m_Process = eProcess.WAIT;
		}
	}

	/// <summary>
	/// 選択中の書き換え処理.
	/// </summary>
	private void		SetDispSelect()
	{
		//アイテムID.
		int item_id = m_ItemID;

		//アイテムのデータを取得する.
		ConsumeItemData item_data = MonoSingleton<ConsumeItemInfo>.instance.GetData(item_id);

		//オブジェクトの表示.
		//ウィンドウ、ボタン、テキスト、数値、カメラ
		for(int i = (int)eSprite.SELL_WINDOW_TOP;i <= (int)eSprite.SELL_ITEM_ICON; ++i)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}

		// アイテムのアイコン変更.
		{
			int no = (int)eSprite.SELL_ITEM_ICON;

			//テクスチャを変更.
			string path = MenuCommon.GetConsumeItemIconTexturePath(item_id);
			// Uses the icon sprite's layout width and height, anchored at the texture's origin.
			Rect rect = new Rect(0.0f, 0.0f, m_SpriteInit[no].m_Rect.width, m_SpriteInit[no].m_Rect.height);

			m_Sprite[no].ChangeSpriteTexture(path, rect, false);

		}

		//ボタン（ + - スイッチは時と場合で表示しか出ない）.
		for(int i = (int)eButton.SELL_CLOSE; i <= (int)eButton.SELL_OK; ++i)
		{
			m_Button[i].SetVisible(true);
		}

		// Arrow buttons are shown only when the count can move that way; AddSellItemNum has
		// already set their visibility from the same flags.
		if (m_EnableLeft == true) 
		{
			for(int i = (int)eButton.SELECT_SELL_NUM_L; i <= (int)eButton.SELECT_SELL_NUM_L; ++i)
			{
				m_Button[i].SetVisible(true);
			}

		}

		if (m_EnableRight == true) 
		{
			for(int i = (int)eButton.SELECT_SELL_NUM_R; i <= (int)eButton.SELECT_SELL_NUM_R; ++i)
			{
				m_Button[i].SetVisible(true);
			}

		}

		//テキスト（売却の確認文章、アイテム名、所持数）.
		for(int i = (int)eText.SELL_QUESTION; i <= (int)eText.SELL_ITEM_NUM; ++i)
		{
			m_Text[i].gameObject.SetActive(true);
		}

		string q = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSI_QUESTION_SELL_ITEM_COUNT);
		string itemname = item_data.Name;
		// Shows the owned count, not the count being sold, which is drawn by the SELL_NUM number.
		string itemnum = "X " + m_ItemHaveNum;

		m_Text[(int)eText.SELL_QUESTION].SetText(q);
		m_Text[(int)eText.SELL_ITEM_NAME].SetText(itemname);
		m_Text[(int)eText.SELL_ITEM_NUM].SetText(itemnum);

		//数値.
		for(int i = (int)eNumber.SELL_NUM; i <= (int)eNumber.NJS_AFTER; ++i)
		{
			m_Number[i].SetVisible(true);
		}
		// Refreshes all three numbers from the values Open just computed.
		m_Number[(int)eNumber.SELL_NUM].ChangeDisp(m_ItemSellNum);
		m_Number[(int)eNumber.NJS_BEFORE].ChangeDisp(m_BeforeNJS);
		m_Number[(int)eNumber.NJS_AFTER].ChangeDisp(m_AfterNJS);

		//アイコン.
		for(int i = (int)eIcon.PARAM_CHANGE_ARROW; i <= (int)eIcon.PARAM_CHANGE_ARROW; ++i)
		{
			m_Icon[i].SetVisible(true);

		}
		//カメラ（ロビー側に影響を出さないようにウインドウ行きのカメラを用意してある）.
		m_WindowCamera.gameObject.SetActive(true);
	}


	/// <summary>
	/// メッセージ中の書き換え処理.
	/// </summary>
	private void SetDispMessage()
	{

		// 中央
		m_WindowMessage.SetPosition(480.0f, 320.0f, -1.0f);
		// Window and texts are placed with fixed values each time the dialog opens.
		m_WindowMessage.SetSize(460.0f, 260.0f);

		// 確認メッセージ.
		ConsumeItemData item_data = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_ItemID);
		// The question is filled in with the chosen count and the item name.
		string q = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSI_CONFIRM_SELL_ITEM, m_ItemSellNum, item_data.Name);
		string m = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_EXPLAIN_FINISH_AFTER_NOT_RETURN);

		//テキスト.
		m_Text[(int)eText.CONFIRM_QUESTION].gameObject.SetActive(true);
		m_Text[(int)eText.CONFIRM_MESSAGE].gameObject.SetActive(true);
		m_Text[(int)eText.CONFIRM_QUESTION].SetText(q);
		m_Text[(int)eText.CONFIRM_QUESTION].SetPosition(new Vector2(480.0f, 270.0f));
		m_Text[(int)eText.CONFIRM_QUESTION].SetVisible(true);

		m_Text[(int)eText.CONFIRM_MESSAGE].SetText(m);
		m_Text[(int)eText.CONFIRM_MESSAGE].SetPosition(new Vector2(480.0f, 340.0f));
		m_Text[(int)eText.CONFIRM_MESSAGE].SetVisible(true);

		//ボタン
		m_Button[(int)eButton.CONFIRM_NO].SetVisible(true);
		m_Button[(int)eButton.CONFIRM_YES].SetVisible(true);

		// Both confirm buttons are moved to local x and y of zero under the message root.
		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CONFIRM_NO].transform, 0.0f, 0.0f);
		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CONFIRM_YES].transform, 0.0f, 0.0f);

		//ウインドウを開く.
		m_WindowMessage.Open(string.Empty, true);


	}

	/// <summary>
	/// 表示物をクリア、ロビーの処理に影響を与えないようにする.
	/// </summary>
	private void		ClearDraw()
	{
		// そのオブジェクトのオンオフで制御するのが良い.

		//オブジェクトの表示.
		//ウィンドウ、ボタン、テキスト、数値、カメラ
		//ウィンドウ
		for (int i = 0; i <= (int)eSprite.SELL_ITEM_ICON; ++i)
		{
			// Sprites and texts are toggled with SetActive, but buttons, numbers and icons with
			// SetVisible; SetDispSelect and SetDispMessage show each kind the same way, so keep
			// the pairs matched.
			m_Sprite[i].gameObject.SetActive(false);
		}

		//ボタン
		for (int i = 0; i < (int)eButton.MAX; ++i)
		{
			m_Button[i].SetVisible(false);
		}

		//テキスト
		for (int i = 0; i <= (int)eText.CONFIRM_MESSAGE; ++i)
		{
			m_Text[i].gameObject.SetActive(false);
		}

		//数値
		for(int i = 0; i <= (int)eNumber.NJS_AFTER; ++i)
		{
			m_Number[i].SetVisible(false);
		}

		//アイコン
		for(int i = 0; i <= (int)eIcon.PARAM_CHANGE_ARROW; ++i)
		{
			m_Icon[i].SetVisible(false);
		}
		//カメラ
		m_WindowCamera.gameObject.SetActive(false);
	}

	/// <summary>
	/// Checks buttons in a fixed order (close, OK, left, right); each loop covers one button, and
	/// the first one that clears m_InputEnable blocks all the later ones in this call.
	/// </summary>
	private void UpdateInputSelect()
	{
		// Cancel reports SELL_CANCEL at once and starts closing; UpdateInput then records CLOSE as
		// the process.
		for (int i = (int)eButton.SELL_CLOSE; i <= (int)eButton.SELL_CLOSE;++i)
		{
			if (m_InputEnable == true)
			{

				if (m_Button[i].IsButton() == true)
				{
					m_InputEnable = false;

					// 売却を中断するを決定.
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_Input = eInput.SELL_CANCEL;

					Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				else if (m_Button[i].IsDown() == true)
				{
					// Holding the button down without releasing still uses up this call's input,
					// so other buttons are ignored meanwhile.
					m_InputEnable = false;
				}
			}
		}

		for (int i = (int)eButton.SELL_OK; i <= (int)eButton.SELL_OK; ++i)
		{
			if (m_InputEnable == true)
			{
				if (m_Button[i].IsButton() == true)
				{
					m_InputEnable = false;

					SetDispMessage();
					// Nothing is reported yet; m_Condition stays NULL until the dialog is answered
					// and fully closed.
					m_Process = eProcess.MESSAGE;

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

					break;
				}
				else if (m_Button[i].IsDown() == true)
				{
					m_InputEnable = false;
				}
			}
		}

		for (int i = (int)eButton.SELECT_SELL_NUM_L; i <= (int)eButton.SELECT_SELL_NUM_L; ++i)
		{
			// Left lowers the count only while it is 2 or more, so it never goes below 1 here.
			if (m_InputEnable == true && 
				m_Button[i].IsRepeat() == true && m_ItemSellNum >= 2)
			{
				m_InputEnable = false;

				// 売却/数を減らす.
				AddSellItemNum(-1);
				m_Number[(int)eNumber.SELL_NUM].ChangeDisp(m_ItemSellNum);
				m_Number[(int)eNumber.NJS_AFTER].ChangeDisp(m_AfterNJS);

				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				break;
			}
		}

		for (int i = (int)eButton.SELECT_SELL_NUM_R; i <= (int)eButton.SELECT_SELL_NUM_R; ++i)
		{
			// Right raises the count only while it is below the owned count.
			if (m_InputEnable == true && 
				m_Button[i].IsRepeat() == true && m_ItemSellNum < m_ItemHaveNum)
			{
				m_InputEnable = false;

				AddSellItemNum(1);
				m_Number[(int)eNumber.SELL_NUM].ChangeDisp(m_ItemSellNum);
				m_Number[(int)eNumber.NJS_AFTER].ChangeDisp(m_AfterNJS);

				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				break;
			}
		}
	}

	/// <summary>
	/// Answers are taken only while the dialog is fully open; the outcome is acted on only after it
	/// reports closed, so nothing happens while it animates.
	/// </summary>
	private void UpdateInputMessage()
	{
		if (m_WindowMessage.IsOpen() == true)
		{
			for (int i = (int)eButton.CONFIRM_NO; i <= (int)eButton.CONFIRM_NO; ++i)
			{
				if (m_InputEnable == true)
				{
					if (m_Button[i].IsButton() == true)
					{
						m_InputEnable = false;
						m_WindowMessage.Close(true);
						// m_YesFlag carries the answer across the frames between the press and the
						// dialog finishing closing.
						m_YesFlag = false;

						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						break;
					}
					else if (m_Button[i].IsDown() == true)
					{
						m_InputEnable = false;
					}
				}
			}

			for (int i = (int)eButton.CONFIRM_YES; i <= (int)eButton.CONFIRM_YES; ++i)
			{
				if (m_InputEnable == true)
				{
					if (m_Button[i].IsButton() == true)
					{
						m_InputEnable = false;
						m_WindowMessage.Close(true);
						// Plays SE_M_002 here, where the other buttons in this class play
						// SE_M_001.
						m_YesFlag = true;

						//売却が確定した、決定音の方を流す.
						//キャンセルは同じなのでそっちで.
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
						break;

					}
					else if (m_Button[i].IsDown() == true)
					{
						m_InputEnable = false;
					}
				}
			}
		}
		else if (m_WindowMessage.IsClose() == true)
		{
			// Uses SetVisible, while the main window's texts are hidden with SetActive.
			m_Text[(int)eText.CONFIRM_QUESTION].SetVisible(false);
			m_Text[(int)eText.CONFIRM_MESSAGE].SetVisible(false);
			m_Button[(int)eButton.CONFIRM_NO].SetVisible(false);
			m_Button[(int)eButton.CONFIRM_YES].SetVisible(false);

			if(m_YesFlag == false)
			{
				//売却をキャンセルしたので戻る.

			}
			else
			{
				//売却が完了したので次にすすむ.
				m_Connect.m_Condition = eCondition.INPUT_BUTTON;
				m_Connect.m_Input = eInput.SELL_OK;

				// Only this path fills the item ID and count into the result.
				m_Connect.m_ItemID = m_ItemID;
				m_Connect.m_ItemNum = m_ItemSellNum;


				Close();
			}

			// After either answer the dialog goes back to SELECT. On yes, Close() does nothing and
			// returns false, since the process is still MESSAGE, so the window stays open. The
			// result stays in m_Connect for this frame only.
			m_Process = eProcess.SELECT;
		}
	}

	//add < 0 減らす処理.
	//add > 0　足す処理.
	private void AddSellItemNum(int add = 0)
	{
		// Both arrows start enabled and are turned off by the clamps. The lower clamp runs first,
		// so owning 0 items ends at count 0 with both arrows off and the after value equal to the
		// before value.
		m_EnableLeft = true;
		m_EnableRight = true;
		m_ItemSellNum += add;

		if (m_ItemSellNum <= 1)
		{
			m_ItemSellNum = 1;
			m_EnableLeft = false;
		}
		// Owning exactly 1 leaves the count at 1 with both arrows hidden.
		if (m_ItemSellNum >= m_ItemHaveNum)
		{
			m_ItemSellNum = m_ItemHaveNum;
			m_EnableRight = false;
		}

		//最終的に上昇する額.
		m_AfterNJS = m_BeforeNJS + m_ItemSellPrice * m_ItemSellNum;
		
		// Applied on every call, including from Open before SetDispSelect runs.
		m_Button[(int)eButton.SELECT_SELL_NUM_L].SetVisible(m_EnableLeft);
		m_Button[(int)eButton.SELECT_SELL_NUM_R].SetVisible(m_EnableRight);
	}
}
