/**
 *	@file	WindowWebView.cs
 *	@date	2016/08/03
 */
using UnityEngine;

/// <summary>
/// A frame window around a platform web view. Nine sprites (four corners, four edges and a centre)
/// plus a title plate form the border, a close button and a title text sit on it, and a
/// WebViewObject component shows the page inside device-scaled margins. Update drives m_Process:
/// NULL until Init, INIT for two frames when Init does not open the window at once, WAIT while
/// hidden, OPEN then DISP while shown, and CLOSE for one teardown frame. Buttons are only read when
/// the owner calls UpdateInput during DISP. Results, including messages from page script, reach the
/// owner through ConnectData.
/// </summary>
public class WindowWebView : MonoBehaviour
{
	/************************************************************/
	/*	Define													*/
	/************************************************************/
	public enum eCondition
	{
		/// <summary>
		/// UpdateInputDisp sets CLOSE_WINDOW when the close button is pressed, and the page-script
		/// callback sets CALLBACK_MESSAGE.
		/// </summary>
		CLOSE_WINDOW = 0,
		CHANGE_PROCESS,
		CALLBACK_MESSAGE,
		MAX,
		NULL = -1,
		// The page was left through the window's close: the caller may go on (Title's information).
		SUCCESS = CLOSE_WINDOW,
		// The gacha scenes name the same close by the window's close button.
		CLOSE = CLOSE_WINDOW,
		/// <summary>
		/// YES is another alias of CLOSE_WINDOW, so CLOSE_WINDOW, SUCCESS, CLOSE and YES all
		/// compare equal, as value 0.
		/// </summary>
		YES = CLOSE_WINDOW,
	}
	public enum eProcess
	{
		INIT = 0,
		WAIT,
		OPEN,
		DISP,
		CLOSE,
		MAX,
		NULL = -1,
	}
	private enum eLayout
	{
		START = 0,
		CC = 0,
		LU,
		LD,
		RU,
		RD,
		CU,
		CD,
		LC,
		RC,
		/// <summary>
		/// The frame pieces CC through RC take 0 to 8, so TITLE_PLATE at 9 makes MAX 10. eLayout
		/// and eSprite both size ten-entry arrays.
		/// </summary>
		TITLE_PLATE = 9,
		MAX,
		NULL = -1,
	}
	private enum eSprite
	{
		CC = 0,
		LU,
		LD,
		RU,
		RD,
		CU,
		CD,
		LC,
		RC,
		TITLE_PLATE = 9,
		MAX,
		NULL = -1,
	}
	private enum eButton
	{
		CLOSE = 0,
		MAX,
		NULL = -1,
	}
	private enum eText
	{
		TITLE = 0,
		MAX,
	}
	/************************************************************/
	/*	Public member variables									*/
	/************************************************************/
	public class ConnectData
	{
		public bool					m_InputEnable;
		public eProcess				m_Process;
		public eCondition			m_Condition;
		public bool					m_DisableParentInput;
		/// <summary>
		/// Clear runs on every UpdateInput but leaves these two fields alone. They are set only by
		/// the constructor, by the script callback and by Open. A received message therefore stays
		/// readable until the next Open, while its CALLBACK_MESSAGE condition lasts only until the
		/// next UpdateInput.
		/// </summary>
		public bool					m_Callback;			//!< コールバックフラグ(Sample用)
		public string				m_CallbackMessage;	//!< 受け取ったメッセージ(Sample用)

		public ConnectData()
		{
			Clear();
			m_Callback			= false;
			m_CallbackMessage	= string.Empty;
		}
		
		public void Clear()
		{
			m_InputEnable			= false;
			m_Process				= eProcess.NULL;
			m_Condition				= eCondition.NULL;
			m_DisableParentInput	= false;
		}
		
		public void Set(bool input, eProcess proc)
		{
			m_InputEnable			= input;
			m_Process				= proc;
		}
	}
	/************************************************************/
	/*	Private member const variables							*/
	/************************************************************/
	private const float PIECE_SIZE	= 32.0f;							/// ピースサイズ
	/// <summary>
	/// These are the default margins in the 960 by 640 base screen that Init passes to SetSize.
	/// </summary>
	private const int MARGIN_L		= 96;								/// マージンL
	private const int MARGIN_T		= 96;								/// マージンT
	private const int MARGIN_R		= 96;								/// マージンR
	private const int MARGIN_B		= 76;								/// マージンB
	/************************************************************/
	/*	Serialize fields										*/
	/************************************************************/
	[SerializeField]												
	private TextAsset				m_SpriteLayout				= null;	/// スプライトレイアウト
	[SerializeField]
	private TextAsset				m_BtnSpriteLayout			= null;	/// ボタンスプライトレイアウト
	/************************************************************/
	/*	Private member variables								*/
	/************************************************************/
	private GameObject				m_Gui						= null;	//!< Gui
	private GameObject				m_Btn						= null; //!< Btn
	private GameSpriteMan.SpriteInit[] m_SpriteInit				= null;	//!< スプライト初期化情報
	private GameSprite2D[]			m_Sprite					= null;	//!< スプライト
	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit			= null; //!< スプライト初期化情報 
	private GameButton[]			m_Button					= null;	//!< ボタン
	private GameFont[]				m_Text						= null;	//!< テキスト
	private WebViewObject			m_WebViewObject				= null; //!< Web表示
	private string					m_Url						= null; //!< URL
	private string					m_Title						= null; //!< タイトル
	private GameSpriteMan.eLayer	m_Layer;							//!< レイヤー
	private float					m_Depth;							//!< 深度
	/// <summary>
	/// m_DeviceRate is the ratio of the converted screen width to 960, kept by SetSize to scale the
	/// web view margins.
	/// </summary>
	private float					m_DeviceRate;						//!< デバイスレート
	private bool					m_InputEnable;						//!< 入力可能か
	private Vector2					m_WindowSize;						//!< ウインドウのサイズ
	/// <summary>
	/// m_WebRect holds left, top, right and bottom margins in its x, y, width and height, the order
	/// in which SetMargins reads them. SetSize replaces Awake's base values with device-scaled
	/// ones.
	/// </summary>
	private Rect					m_WebRect;							//!< Webのアルファフィルター
	private eProcess				m_Process					= eProcess.NULL;	//!< プロセス
	/// <summary>
	/// m_InitProcess marks that UpdateInit has already seen one frame in INIT.
	/// </summary>
	private bool					m_InitProcess				= false;	//!< 初期化中
	private ConnectData				m_Connect					= null;		//!< 外部接続データ

	/************************************************************/
	/*	Public methods											*/
	/************************************************************/
	/**
	 *	Awake.
	 */
	void Awake()
	{
		m_WebViewObject		= null;
		m_Url				= string.Empty;
		m_Title				= string.Empty;
		m_Layer				= GameSpriteMan.eLayer.FRONT;
		m_Depth				= -1.0f;
		m_DeviceRate		= 1.0f;
		m_InputEnable		= false;
		m_WindowSize		= Vector2.zero;
		m_WebRect			= new Rect(MARGIN_L, MARGIN_T, MARGIN_R, MARGIN_B);
		m_Process			= eProcess.NULL;
		m_InitProcess		= false;
		m_Connect			= new ConnectData();

		// The GUI and BTN children parent the sprites and buttons that Init creates, so Init
		// relies on Awake having run.
		m_Gui				= new GameObject("GUI");
		m_Gui.transform.parent			= transform;
		m_Btn				= new GameObject("BTN");
		m_Btn.transform.parent			= transform;

	}

	/**
	 *	Update.
	 */
	void Update()
	{
		// NULL matches no case, so nothing runs each frame before Init.
		switch(m_Process)
		{
		case eProcess.INIT:		UpdateInit();		break;
		case eProcess.WAIT:		UpdateWait();		break;
		case eProcess.OPEN:		UpdateOpen();		break;
		case eProcess.DISP:		UpdateDisp();		break;
		case eProcess.CLOSE:	UpdateClose();		break;
		}
	}

	/**
	 *	初期化.
	 */
	public void Init(string url, string title = "", GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.FRONT, bool open = true, float depth = -1.0f)
	{
		m_Url				= url;
		m_Title				= title;
		m_Layer				= layer;
		m_Depth				= depth;

		/* スプライト初期化 */
		{
			/* レイアウト */
			m_SpriteInit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
			m_Sprite			= new GameSprite2D[(int)eSprite.MAX];
			for(int i = 0; i < (int)eLayout.MAX; i++)
			{
				int index = i;
				/* 深度再設定 */
				if(m_Depth >= 1.0f)
				{
					// Layout depths are kept unless depth is at least 1. The default -1 leaves
					// them, while for example a depth of 3 puts every frame sprite at depth 3.
					m_SpriteInit[index].m_Depth		= m_Depth;
				}
				m_Sprite[i]		= MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[index], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
				m_Sprite[i].SetLayer(m_Layer);
			}
			/* ボタンレイアウト */
			m_BtnSpriteInit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
			// With one button, sizeWidthNum is {1}, so Create gets a count of 2 from offset 0 of
			// the button sprite-init array.
			int[] sizeWidthNum	= {
					(int)eButton.MAX,
				};
			int widthNum		= 0;
			m_Button			= new GameButton[(int)eButton.MAX];
			for(int i = 0; i < (int)eButton.MAX; i++)
			{
				m_Button[i]		= MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, sizeWidthNum[i] + 1, widthNum, m_Btn.transform);
				m_Button[i].SetLayer(m_Layer);
				widthNum	+= sizeWidthNum[i] + 1;
			}
		}
		/* テキスト初期化 */
		{
			m_Text = new GameFont[(int)eText.MAX];
			Vector3[] posText = new Vector3[(int)eText.MAX]{
					new Vector3(480.0f, 80.0f, 0.0f),	//!< TITLE
				};
			for(int i = 0; i < (int)eText.MAX; i++)
			{
				Vector2 pos	= posText[i];
				// The text is created at the listed position but is then reparented under the
				// title plate and given a new local position, so only that local position counts.
				m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos.x, pos.y, string.Empty);
				m_Text[i].SetSize(0.8f);
				m_Text[i].SetLineSpacing(0.7f);
				m_Text[i].SetAnchor(TextAnchor.MiddleCenter);
				m_Text[i].SetVisible(false);
				m_Text[i].gameObject.layer = (int)m_Layer;
				m_Text[i].name	= "WEB_WINDOW_TITLE";
				m_Text[i].transform.localScale = Vector3.one;
				m_Text[i].transform.parent = m_Sprite[(int)eLayout.TITLE_PLATE].transform;
				m_Text[i].transform.localPosition	= new Vector3(0, -4.0f / 50.0f, -1);
			}
		}
		/* 親子関係設定 */
		{
			// The other eight frame pieces and the title plate become children of the centre piece
			// CC. SetPosition therefore moves the whole frame by moving CC, and GetRootTransform
			// returns CC.
			Transform trans	= m_Sprite[(int)eLayout.CC].transform;
			m_Sprite[(int)eLayout.LU].transform.parent				= trans;
			m_Sprite[(int)eLayout.LD].transform.parent				= trans;
			m_Sprite[(int)eLayout.RU].transform.parent				= trans;
			m_Sprite[(int)eLayout.RD].transform.parent				= trans;
			m_Sprite[(int)eLayout.CU].transform.parent				= trans;
			m_Sprite[(int)eLayout.CD].transform.parent				= trans;
			m_Sprite[(int)eLayout.LC].transform.parent				= trans;
			m_Sprite[(int)eLayout.RC].transform.parent				= trans;
			m_Sprite[(int)eLayout.TITLE_PLATE].transform.parent		= trans;
		}

		/* サイズ設定 */
		SetSize(MARGIN_L, MARGIN_T, MARGIN_R, MARGIN_B);

		//「WebViewPlugin(プレハブ)」にアタッチされている「WebViewObject」コンポーネントを取得
		m_WebViewObject	= gameObject.AddComponent<WebViewObject>();
		m_WebViewObject.Init(
			cb:			(msg) => {
                // A script message sets the callback flag, the message text and the
                // CALLBACK_MESSAGE condition. The next UpdateInput's Clear wipes the condition but
                // keeps the flag and text.
                m_Connect.m_Callback		= true;
                m_Connect.m_CallbackMessage	= msg;
				m_Connect.m_Condition		= eCondition.CALLBACK_MESSAGE;
				string str	= string.Format("CallFromJS[{0}]", msg);
                Debug.Log(str);
            }
		);
		m_WebViewObject.SetMargins((int)m_WebRect.x, (int)m_WebRect.y, (int)m_WebRect.width, (int)m_WebRect.height);
		// The view starts hidden. Open makes it visible and UpdateClose hides it again.
		m_WebViewObject.SetVisibility(false);
		
		// オープンするなら
		// 終了次第オープンさせる
		if(open)
		{
			// WAIT is set first because Open refuses any other state. Without open, INIT lets
			// UpdateInit hide everything on the second Update, and Open is accepted only after
			// that.
			m_Process = eProcess.WAIT;
			Open(url, title);
		}
		else
		{
			m_Process = eProcess.INIT;
		}
	}

	/**
	 *	ウインドウオープン.
	 */
	public bool Open(string url, string title = "")
	{
		// プロセスチェック
		if(m_Process != eProcess.WAIT)	return false;

		// プロセス
		SetDisp();

		// タイトルセット
		int	titleCmd		= (int)eText.TITLE;
		// SetDisp has just re-shown the pieces that ClearDraw hid. The title is written again
		// because ClearDraw emptied it.
		m_Title				= title;
		m_Text[titleCmd].SetText(m_Title);

		// URLセット
		m_Url				= url;

		// モバイル専用
		m_WebViewObject.LoadURL(m_Url);
		m_WebViewObject.SetVisibility(true);

		// Androidのエスケープ呼び出さないフラグ
		MonoSingleton<GlobalScriptMan>.instance.SetDisableEscape(true);
		
		// Resetting the callback fields here keeps a message from the previous page from being
		// read as one from the new page.
		m_Connect.m_Callback		= false;
		m_Connect.m_CallbackMessage	= string.Empty;
		// プロセスチェンジ
		m_Process			= eProcess.OPEN;
		
		return true;
	}

	/**
	 *	ウインドウクローズ.
	 */
	public bool Close()
	{
		// プロセスチェック
		if(m_Process != eProcess.DISP)	return false;

		// Close only acts in DISP. It lifts the escape disabling set by Open, and UpdateClose does
		// the hiding on the next frame.
		MonoSingleton<GlobalScriptMan>.instance.SetDisableEscape(false);// Androidのエスケープ呼び出さない フラグ解除
		m_Process	= eProcess.CLOSE;
		return true;
	}

	/**
	 *	入力の更新.
	 */
	public bool UpdateInput(bool enable = true)
	{
		// The snapshot is cleared before the state check. Outside DISP, callers therefore see a
		// NULL process and condition and no parent-input flag.
		m_Connect.Clear();
		/* プロセスチェック */
		if(m_Process != eProcess.DISP)
		{
			return false;
		}
		m_InputEnable	= enable;
		UpdateInputDisp();
        m_Connect.Set(m_InputEnable, m_Process);
		// This returns true only when offered input was consumed, either by a close press or by a
		// held button. enable false always returns false.
		return (enable && !m_InputEnable);
	}

	/**
	 *	外部接続データの取得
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
	public void SetActiveObject( bool active )
	{
		this.gameObject.SetActive(active);
	}

	/**
	 *	座標の設定.
	 */
	public void SetPosition(float x, float y, float z = -1.0f)
	{
		// A negative z, the default, keeps CC's current depth so that only x and y move.
		z = z < 0.0f ? m_Sprite[(int)eLayout.CC].transform.localPosition.z : z;
		m_Sprite[(int)eLayout.CC].SetPosition(x, y, z);
	}

	/**
	 *	サイズの設定
	 */
	public void SetSize(float marginLeft, float marginTop, float marginRight, float marginBottom)
	{
		// SetSize works in the 960 by 640 base screen. With Init's margins 96,96,96,76 the inner
		// area is 768 by 468, centred at 480,330. ConvertAspect gives the device rect, and each
		// web view margin is scaled by its width over 960; for example, a converted width of 1920
		// gives a rate of 2.0.
		Rect rcB	= new Rect(0.0f, 0.0f, 960.0f, 640.0f);
		Rect rcA	= MonoSingleton<GameScreenMan>.instance.ConvertAspect(rcB);
		float applyL	= rcB.x;
		float applyT	= rcB.y;
		float applyR	= rcB.x + rcB.width;
		float applyB	= rcB.y + rcB.height;
		// サイズ
		float sizeW		= (applyR - marginRight) - (applyL + marginLeft);
		float sizeH		= (applyB - marginBottom) - (applyT + marginTop);
		// 座標
		float positionX	= (applyL + marginLeft) + (sizeW * 0.5f);
		float positionY	= (applyT + marginTop) + (sizeH * 0.5f);
		// 位置設定
		m_Sprite[(int)eLayout.CC].SetPosition(new Vector2(positionX, positionY));
		// Android向けに端末依存デバイス倍率の値を保持しておく
		m_DeviceRate	= rcA.width / rcB.width;
		// 機種依存のデバイス倍率を計算しておく
		m_WebRect	= new Rect(rcA.x + (marginLeft * m_DeviceRate), rcA.y + (marginTop * m_DeviceRate), rcA.x + (marginRight * m_DeviceRate), rcA.y + (marginBottom * m_DeviceRate));

		// ピースのサイズ
		Vector2 pPos	= m_Sprite[(int)eLayout.CC].GetPosition();
		// The frame is drawn 14 units larger than the inner area on each axis and never smaller
		// than 64 per side. With the defaults, 768 by 468 becomes 782 by 482.
		Vector2 pPlus	= new Vector2(14.0f, 14.0f);
		sizeW			+= pPlus.x;
		sizeH			+= pPlus.y;
		// サイズ計算
		{
			float minSize	= PIECE_SIZE * 2.0f;
			sizeW			= sizeW < minSize ? minSize : sizeW;
			sizeH			= sizeH < minSize ? minSize : sizeH;
		}
		// サイズチェック
		m_WindowSize		= new Vector2(sizeW, sizeH);
		// pSize is what remains for the stretched edges and the centre after two corner pieces:
		// 718 by 418 with the defaults.
		float pSizeW		= sizeW - (PIECE_SIZE * 2.0f);
		float pSizeH		= sizeH - (PIECE_SIZE * 2.0f);
		// スケール化
		for(int i = 0; i < (int)eSprite.MAX; i++)
		{
			// Scales are reset to one so that earlier scaling does not multiply the sizes set
			// next.
			m_Sprite[i].transform.localScale	= Vector3.one;
		}
		// 指定サイズ適用
		m_Sprite[(int)eLayout.LU].SetVertices(PIECE_SIZE, PIECE_SIZE, true);
		m_Sprite[(int)eLayout.CU].SetVertices(pSizeW, PIECE_SIZE, true);
		m_Sprite[(int)eLayout.RU].SetVertices(PIECE_SIZE, PIECE_SIZE, true);
		m_Sprite[(int)eLayout.LC].SetVertices(PIECE_SIZE, pSizeH, true);
		m_Sprite[(int)eLayout.CC].SetVertices(pSizeW, pSizeH, true);
		m_Sprite[(int)eLayout.RC].SetVertices(PIECE_SIZE, pSizeH, true);
		m_Sprite[(int)eLayout.LD].SetVertices(PIECE_SIZE, PIECE_SIZE, true);
		m_Sprite[(int)eLayout.CD].SetVertices(pSizeW, PIECE_SIZE, true);
		m_Sprite[(int)eLayout.RD].SetVertices(PIECE_SIZE, PIECE_SIZE, true);

		// 座標設定
		float hoseiXY	= 2.0f;
		// Each outer piece sits half the inner size plus half a piece from the centre, then is
		// pulled 2 units toward it. The defaults give offsets of 375 and 225.
		float ofsX		= (pSizeW * 0.5f) + PIECE_SIZE / 2.0f;
		float ofsY		= (pSizeH * 0.5f) + PIECE_SIZE / 2.0f;
		float orgZ	= m_Sprite[(int)eLayout.CC].transform.localPosition.z;
		m_Sprite[(int)eLayout.LU].SetPosition(new Vector3(pPos.x - ofsX + hoseiXY, pPos.y - ofsY + hoseiXY, orgZ));
		m_Sprite[(int)eLayout.CU].SetPosition(new Vector3(pPos.x + 0.0f, pPos.y - ofsY + hoseiXY, orgZ));
		m_Sprite[(int)eLayout.RU].SetPosition(new Vector3(pPos.x + ofsX - hoseiXY, pPos.y - ofsY + hoseiXY, orgZ));
		m_Sprite[(int)eLayout.LC].SetPosition(new Vector3(pPos.x - ofsX + hoseiXY, pPos.y + 0.0f, orgZ));
		m_Sprite[(int)eLayout.CC].SetPosition(new Vector3(pPos.x + 0.0f, pPos.y + 0.0f, orgZ));
		m_Sprite[(int)eLayout.RC].SetPosition(new Vector3(pPos.x + ofsX - hoseiXY, pPos.y + 0.0f, orgZ));
		m_Sprite[(int)eLayout.LD].SetPosition(new Vector3(pPos.x - ofsX + hoseiXY, pPos.y + ofsY - hoseiXY, orgZ));
		m_Sprite[(int)eLayout.CD].SetPosition(new Vector3(pPos.x + 0.0f, pPos.y + ofsY - hoseiXY, orgZ));
		m_Sprite[(int)eLayout.RD].SetPosition(new Vector3(pPos.x + ofsX - hoseiXY, pPos.y + ofsY - hoseiXY, orgZ));

		// タイトルプレート
		float titleX = m_SpriteInit[(int)eLayout.TITLE_PLATE].m_Rect.x;
		// The title plate and the close button ignore the computed frame size. They take their
		// positions from their own layout rects, with y offsets of +8 and -5.
		float titleY = m_SpriteInit[(int)eLayout.TITLE_PLATE].m_Rect.y + 8;
		Vector2 titlePos	= new Vector2(titleX, titleY);
		m_Sprite[(int)eLayout.TITLE_PLATE].SetPosition(titlePos);

		// ボタン
		float setBtnPosX	= m_BtnSpriteInit[(int)eButton.CLOSE].m_Rect.x;
		float setBtnPosY	= m_BtnSpriteInit[(int)eButton.CLOSE].m_Rect.y - 5;
		m_Button[(int)eButton.CLOSE].SetPosition(setBtnPosX, setBtnPosY);
	}

	/**
	 *	サイズの取得
	 */
	public Vector2 GetSize()
	{
		return m_WindowSize;
	}

	/**
	 *	オープン確認.
	 */
	public bool IsOpen()
	{
		// IsOpen is true only in DISP and IsClose only in WAIT, so during INIT, OPEN and CLOSE
		// both report false.
		return m_Process == eProcess.DISP ? true : false;
	}

	/**
	 *	クローズ確認.
	 */
	public bool IsClose()
	{
		return m_Process == eProcess.WAIT ? true : false;
	}

	/**
	 *	ルートトランスフォームの取得.
	 */
	public Transform GetRootTransform()
	{
		return m_Sprite[(int)eLayout.CC].transform;
	}
	/************************************************************/
	/*	Private methods											*/
	/************************************************************/
	/**
	 *	初期化更新.
	 */
	void UpdateInit()
	{
		// The first frame in INIT only sets the flag. The second hides every piece and enters
		// WAIT, the only state in which Open is accepted.
		if(!m_InitProcess)
		{
			m_InitProcess	= true;
		}
		else
		{
			ClearDraw();
			m_Process		= eProcess.WAIT;
		}
	}

	/**
	 *	更新：ウェイト.
	 */
	void UpdateWait()
	{
		;
	}

	/**
	 *	更新：オープン.
	 */
	void UpdateOpen()
	{
		// 開いた時のモーションが終了するまで待つ
		bool endMotion	= true;
		// モーションの代わり
		// エフェクトまたは最低限のアニメーションが終了するの待つ
		endMotion	= true;

		// endMotion is always true, so OPEN lasts exactly one frame before DISP.
		if(endMotion)
		{
			m_Process	= eProcess.DISP;
		}
	}

	/**
	 *	更新：ディスプレイ.
	 */
	void UpdateDisp()
	{
		;
	}

	/**
	 *	更新：クローズ.
	 */
	void UpdateClose()
	{
		// 閉じたのモーションが終了するまで待つ
		bool endMotion	= true;

		// endMotion is always true here too, so CLOSE lasts a single frame. It hides the frame and
		// the web view and returns to WAIT.
		if(endMotion)
		{
			// 表示クリア
			ClearDraw();
			// モバイル専用
			m_WebViewObject.SetVisibility(false);
			// スケール化
			for(int i = 0; i < (int)eSprite.MAX; i++)
			{
				m_Sprite[i].transform.localScale	= Vector3.one;
			}
			m_Process		= eProcess.WAIT;
		}
	}

	/**
	 *	表示：ディスプレイ.
	 */
	void SetDisp()
	{
		// スプライト
		for(int i = 0; i < (int)eLayout.MAX; i++)
		{
			// Sprites are shown by activating their whole objects, while buttons and texts use
			// SetVisible. ClearDraw undoes each in the same way.
			m_Sprite[i].gameObject.SetActive(true);
		}
		// ボタン
		for(int i = 0; i < (int)eButton.MAX; i++)
		{
			m_Button[i].SetVisible(true);
		}
		// テキスト
		for(int i = 0; i < (int)eText.MAX; i++)
		{
			m_Text[i].SetVisible(true);
		}
	}

	/**
	 *	表示のクリア.
	 */
	void ClearDraw()
	{
		// スプライト
		for(int i = 0; i < (int)eSprite.MAX; i++)
		{
			m_Sprite[i].gameObject.SetActive(false);
		}
		// ボタン
		for(int i = 0; i < (int)eButton.MAX; i++)
		{
			m_Button[i].SetVisible(false);
		}
		// テキスト
		for(int i = 0; i < (int)eText.MAX; i++)
		{
			m_Text[i].SetText(string.Empty);	//	次回表示時に前回の名前が表示されないように対処
			m_Text[i].SetVisible(false);
		}
		
	}


	/**
	 *	入力の更新. ディスプレイ.
	 */
	void UpdateInputDisp()
	{
		// 全ての処理を掛けられるようにフラグを立てる
		m_Connect.m_DisableParentInput	= true;
		/* ボタン入力 */
		for(int i = 0; i <= (int)eButton.CLOSE; i++)
		{
			// m_DisableParentInput is raised on every UpdateInput made in DISP, whether or not a
			// button reacts, so it reads true for every frame in which the shown window is read.
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					// Close is called while still in DISP, so it succeeds, lifts the escape
					// disabling and sets CLOSE. The condition is set after it and survives because
					// Set in UpdateInput does not touch it.
					m_InputEnable		= false;

					// クローズ
					Close();
					m_Connect.m_Condition	= eCondition.CLOSE_WINDOW;
					
					// 戻るSE再生
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				else if(m_Button[i].IsDown())
				{
					// A button held down only consumes input for this frame, and the state stays
					// DISP.
					m_InputEnable	= false;
					break;
				}
			}
		}
	}
	/************************************************************/
}
