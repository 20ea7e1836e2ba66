/*
 * Shows a modal gacha bonus window that lists up to three reward items, with a name, a status line
 * and icons for each. Init builds every sprite, button, text and icon and hangs them under one
 * frame sprite. Then either Open fills the content from server data and plays the opening
 * animation, or the INIT process hides everything and settles in WAIT. Update runs the process
 * state machine: OPEN, then CONFIRM, then CLOSE after a cancel press, then back to WAIT. The owner
 * must call UpdateInput each frame and read GetConnectData afterwards to learn about button
 * presses and process changes.
 */
using UnityEngine;


public class WindowGachaBonus:MonoBehaviour
{
	
	/// <summary>
	/// Caps how many bonus items are shown; SetDispConfirm clamps the server item count to it,
	/// matching the three name/status text pairs and three icon slots per group.
	/// </summary>
	private const int MAX_GACHA_BONUS_SKILL_NUM = 3;
	
	// レイアウトデータ
	[SerializeField] private TextAsset		m_SpriteLayout;
	/// <summary>
	/// Read with no fixed entry count; Init takes two consecutive entries per button from it.
	/// </summary>
	[SerializeField] private TextAsset		m_BtnSpriteLayout;
	[SerializeField] private TextAsset		m_IconNewSSpriteLayout;
	[SerializeField] private TextAsset		m_IconSkillTypeSpriteLayout;
	[SerializeField] private TextAsset		m_IconSkillLevelSpriteLayout;
	
	// オブジェクト
	private GameObject		m_Gui;			// グラフィック
	private GameObject		m_Btn;			// ボタン
	
	// スプライト
	private GameSpriteMan.SpriteInit[]	m_SpriteInit;
	private GameSprite2D[]				m_Sprite;
	/// <summary>
	/// Local scales captured in Init after reparenting; SetDispConfirm shrinks some item icons from
	/// these values and restores the rest, so repeated opens never compound the 0.85 factor.
	/// </summary>
	private Vector3[]					m_SpriteDefaultScale;	// 生成時のスケール
	
	// ボタン
	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit;
	private GameButton[]				m_Button;
	
	// テキスト
	private GameFont[]		m_Text;
	
	// アイコン
	private IconBase[]		m_Icon;
	
	// メンバ変数
	private int			m_BonusID;		// 表示するボーナスID, 0なら表示なし
	/// <summary>
	/// Set from the caller in UpdateInput; a press or touch-down on a confirm button clears it,
	/// which also stops the other button from being checked in the same call.
	/// </summary>
	private bool		m_InputEnable;
	private eProcess	m_Process;		// ウィンドウ内部処理
	/// <summary>
	/// Process that WAIT_EFFECT switches to once its timer expires; reset to NULL after the switch.
	/// </summary>
	private eProcess	m_NextProcess;	// ウィンドウ内部処理
	
	/// <summary>
	/// One flag per eProcess, set by SetDrawWaitEffect for the process being left; when the effect
	/// wait ends, flagged processes have their drawing cleared (only CONFIRM has a clear routine)
	/// and all flags are reset.
	/// </summary>
	private bool[]		m_CancelProcessFlag;
	
	// プロセスごとの固有パラメータ
	private bool m_InitProcess;			// プロセスの初期化に使用
	private float m_ProcessTimer;		// プロセスタイマー
	/// <summary>
	/// Both animation flags start true and are set back to true after every effect wait; the close
	/// and open animations in SetDrawWaitEffect and SetDispConfirm only play while they are set.
	/// </summary>
	private bool m_ProcessPlayAnimeStart;	// 開始アニメーション再生フラグ
	private bool m_ProcessPlayAnimeEnd;	// 終了アニメーション再生フラグ
	/// <summary>
	/// Gates the per-process drawing clear at the end of an effect wait.
	/// </summary>
	private bool m_ProcessClearDraw;	// スプライト描画削除フラグ
	
	// 接続データ
	private ConnectData		m_Connect;
	
	// ウィンドウの内部処理ステップ
	public enum eProcess
	{
		/// <summary>
		/// Numeric order matters: Close, IsOpen and IsClose compare values by range, so WAIT_EFFECT
		/// and CONFIRM must stay between OPEN and CLOSE.
		/// </summary>
		NULL = -1,
	
		INIT = 0,									// 初期化
		WAIT,										// 開始待ち
		OPEN,										// 開いてます
		WAIT_EFFECT,								// エフェクト待ち
		CONFIRM,									// 確認
		CLOSE,										// 閉じてます
		
		MAX
	}
	
	
	// ウィンドウ内の終了条件
	// 親クラスでの条件分岐に使用
	public enum eCondition
	{
		/// <summary>
		/// Written into ConnectData.m_Condition: CHANGE_PROCESS when an effect wait finishes,
		/// INPUT_BUTTON when a confirm-screen button is pressed.
		/// </summary>
		NULL = -1,
	
		BACK_SCENE = 0,		// シーンを背面にする決定ボタン
		CHANGE_PROCESS,		// プロセスの変更
		INPUT_BUTTON,		// 入力ボタン
		
		MAX
	}
	// ウィンドウ内の入力
	public enum eInput
	{
		/// <summary>
		/// CANCEL also starts the close animation; DETAIL only reports the press and leaves the
		/// window in CONFIRM.
		/// </summary>
		NULL = -1,
	
		CANCEL = 0,
		DETAIL,
		
		MAX
	}
	
	
	// GUIレイアウトの列挙子
	enum eLayout
	{
		NULL	= -1,
	
		/// <summary>
		/// START and WINDOW_CONFIRM_BONUS_01 share 0, so sprite i uses layout entry i; the nine
		/// icon entries follow at 7 to 15 in eIcon order, which Init relies on by adding the eIcon
		/// value to ICON_SKILL_TYPE_00.
		/// </summary>
		START = 0,
		WINDOW_CONFIRM_BONUS_01 = 0,
		WINDOW_CONFIRM_BONUS_02,
		WINDOW_CONFIRM_BONUS_03,
		PLATE_TITLE_CONFIRM_BONUS,
		SKILL_TYPE_01,
		SKILL_TYPE_02,
		SKILL_TYPE_03,
		ICON_SKILL_TYPE_00,
		ICON_SKILL_TYPE_01,
		ICON_SKILL_TYPE_02,
		ICON_SKILL_LEVEL_00,
		ICON_SKILL_LEVEL_01,
		ICON_SKILL_LEVEL_02,
		ICON_GET_ITEM_NEW_00,
		ICON_GET_ITEM_NEW_01,
		ICON_GET_ITEM_NEW_02,
		
		
		
		MAX,
	}
	
	// スプライトの列挙子
	enum eSprite
	{
		NULL	= -1,
	
		/// <summary>
		/// Same order as the first seven eLayout entries; SKILL_TYPE_01 to 03 are the per-row item
		/// icon slots filled in SetDispConfirm.
		/// </summary>
		WINDOW_CONFIRM_BONUS_01 = 0,
		WINDOW_CONFIRM_BONUS_02,
		WINDOW_CONFIRM_BONUS_03,
		PLATE_TITLE_CONFIRM_BONUS,
		SKILL_TYPE_01,
		SKILL_TYPE_02,
		SKILL_TYPE_03,
		
		
		MAX,
	}
	
	// ボタンの列挙子
	enum eButton
	{
		NULL	= -1,
	
		/// <summary>
		/// Each button takes two consecutive button layout entries in this order.
		/// </summary>
		CLOSE_CONFIRM_BONUS = 0,
		DETAIL_BONUS,
		
		MAX
	}
	// テキストの列挙子
	enum eText
	{
		NULL	= -1,
	
		/// <summary>
		/// Order must match the TEXT_INIT_PARAM rows in Init; bonus row i uses SKILL_NAME_00 + i
		/// and SKILL_COND_00 + i.
		/// </summary>
		BONUS_NAME = 0,
		BONUS_DATE,
		SKILL_NAME_00,
		SKILL_NAME_01,
		SKILL_NAME_02,
		SKILL_COND_00,
		SKILL_COND_01,
		SKILL_COND_02,
		
		
		
		MAX
	}
	// アイコンの列挙子
	private enum eIcon
	{
		NULL	= -1,
	
		/// <summary>
		/// Three groups of three at offsets 0, 3 and 6; row i uses SKILL_LEVEL_00 + i and
		/// GET_ITEM_NEW_00 + i, the latter written as 6 + i in SetDispConfirm.
		/// </summary>
		SKILL_TYPE_00 = 0,
		SKILL_TYPE_01,
		SKILL_TYPE_02,
		SKILL_LEVEL_00,
		SKILL_LEVEL_01,
		SKILL_LEVEL_02,
		GET_ITEM_NEW_00,
		GET_ITEM_NEW_01,
		GET_ITEM_NEW_02,
		
		MAX
	}
	
	// 初期化
	private void Awake()
	{
		// メンバ初期化
		m_BonusID			= 0;
		m_InputEnable		= false;
		// NULL has no case in Update and makes UpdateInput return false, so nothing happens until
		// Init sets a real process.
		m_Process			= eProcess.NULL;
		m_NextProcess		= eProcess.NULL;
		m_CancelProcessFlag	= new bool[ (int)eProcess.MAX ];
		for( int i = 0; i < (int)eProcess.MAX; i++ )
		{
			m_CancelProcessFlag[i]	= false;
		}
		m_InitProcess		= false;
		m_ProcessTimer		= 0.0f;
		m_ProcessPlayAnimeStart = true;
		m_ProcessPlayAnimeEnd	= true;
		m_ProcessClearDraw		= true;
		
		// 接続データを生成
		m_Connect			= new ConnectData();
		
		// 親にゲームオブジェクトを生成
		m_Gui			= new GameObject( "GUI" );
		// All sprites, icons and texts start under GUI and buttons under BTN until Init reparents
		// them to the main window frame.
		m_Gui.transform.parent	= this.transform;
		m_Btn			= new GameObject( "BTN" );
		m_Btn.transform.parent	= this.transform;
	}
	
	// 更新
	private void Update()
	{
		// 状態に応じて主処理を実行
		switch( m_Process )
		{
		// Transitions also happen outside Update, through Open, Close and button input in
		// UpdateInput.
		case eProcess.INIT:
			// 初期化
			UpdateInit();
			break;
			
		case eProcess.WAIT:
			UpdateWait();
			break;
		case eProcess.OPEN:
			// 開く
			UpdateOpen();
			break;
			
		case eProcess.WAIT_EFFECT:
			// エフェクト待ち
			UpdateWaitEffect();
			break;
			
		case eProcess.CONFIRM:
			// 確認
			UpdateConfirm();
			break;
			
		case eProcess.CLOSE:
			// 閉じる
			UpdateClose();
			break;
		}
	}
	
	// 初期化 ゲームオブジェクトを生成
	public void Init( int bonusID = 0, bool open = true )
	{
		// スプライト
		m_SpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout, (int)eLayout.MAX );
		// One sprite per eSprite from layout entries START + i, all on the WINDOW_2 layer;
		// m_SpriteLayout must hold at least eLayout.MAX entries because the icons read its later
		// ones.
		m_Sprite		= new GameSprite2D[ (int)eSprite.MAX ];
		for( int i = 0; i < (int)eSprite.MAX; i++ )
		{
			int		index	= (int)eLayout.START + i;
			m_Sprite[i]	= MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[index], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.WINDOW_2 );
		}
		
		// ボタン
		m_Button = new GameButton[ (int)eButton.MAX ];
		m_BtnSpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_BtnSpriteLayout, -1 );
		// Both buttons use an offset of 1, so each gets addSeq + 1 = 2 entries; elementSeq
		// advances by the same count, giving start indexes 0 and 2.
		int drawCloseSeq	= 1;
		int drawDetailSeq	= 1;
		int[] addSeq		= { drawCloseSeq, drawDetailSeq };	// 表示座標をずらす (eButton順の配列)
		int elementSeq		= 0;
		for( int i = 0; i < (int)eButton.MAX; i++ )
		{
			m_Button[i]	= MonoSingleton<GameButtonMan>.instance.Create( ref m_BtnSpriteInit, (int)( addSeq[i] + 1 ), elementSeq, m_Btn.transform, null );
			m_Button[i].SetLayer( GameSpriteMan.eLayer.WINDOW_2 );
			elementSeq	+= addSeq[i] + 1;
		}
		
		// テキスト
		m_Text	= new GameFont[ (int)eText.MAX ];
		// Only the visible flag, position, size, line spacing, anchor and layer of each row are
		// applied below; every text is created with the Japanese font and an empty string.
		MenuCommon.InitTextParam[] TEXT_INIT_PARAM	=
		{
			//					表示,	座標,								サイズ,	行間,	アンカー,							レイヤー,					テキスト,	フォント,						カラー
			new MenuCommon.InitTextParam(	true,	new Vector3(220,175,4),			0.8f,	0.6f,	TextAnchor.UpperLeft,				GameSpriteMan.eLayer.WINDOW_2,	string.Empty,	GameFontMan.eFontType.JAPANESE,	0 ),
			new MenuCommon.InitTextParam(	true,	new Vector3(755,218,4),			0.5f,	0.6f,	TextAnchor.MiddleRight,				GameSpriteMan.eLayer.WINDOW_2,	string.Empty,	GameFontMan.eFontType.JAPANESE,	0 ),
			new MenuCommon.InitTextParam(	true,	new Vector3(295,252,4),			0.6f,	0.5f,	TextAnchor.MiddleLeft,				GameSpriteMan.eLayer.WINDOW_2,	string.Empty,	GameFontMan.eFontType.JAPANESE,	0 ),
			new MenuCommon.InitTextParam(	true,	new Vector3(295,326,4),			0.6f,	0.5f,	TextAnchor.MiddleLeft,				GameSpriteMan.eLayer.WINDOW_2,	string.Empty,	GameFontMan.eFontType.JAPANESE,	0 ),
			new MenuCommon.InitTextParam(	true,	new Vector3(295,400,4),			0.6f,	0.5f,	TextAnchor.MiddleLeft,				GameSpriteMan.eLayer.WINDOW_2,	string.Empty,	GameFontMan.eFontType.JAPANESE,	0 ),
			new MenuCommon.InitTextParam(	true,	new Vector3(652,254,4),			0.5f,	0.6f,	TextAnchor.MiddleLeft,				GameSpriteMan.eLayer.WINDOW_2,	string.Empty,	GameFontMan.eFontType.JAPANESE,	0 ),
			new MenuCommon.InitTextParam(	true,	new Vector3(652,328,4),			0.5f,	0.6f,	TextAnchor.MiddleLeft,				GameSpriteMan.eLayer.WINDOW_2,	string.Empty,	GameFontMan.eFontType.JAPANESE,	0 ),
			new MenuCommon.InitTextParam(	true,	new Vector3(652,402,4),			0.5f,	0.6f,	TextAnchor.MiddleLeft,				GameSpriteMan.eLayer.WINDOW_2,	string.Empty,	GameFontMan.eFontType.JAPANESE,	0 ),
		};
		for( int i = 0; i < (int)eText.MAX; i++ )
		{
			Vector3 pos	= TEXT_INIT_PARAM[i].m_Position;
			m_Text[i]	= MonoSingleton<GameFontMan>.instance.Create
						( 
							GameFontMan.eFontType.JAPANESE, 
							pos.x, 
							pos.y, 
							string.Empty, 
							null 
						);
			m_Text[i].SetSize( TEXT_INIT_PARAM[i].m_Size );
			m_Text[i].SetVisible( TEXT_INIT_PARAM[i].m_Visible );
			m_Text[i].SetLineSpacing( TEXT_INIT_PARAM[i].m_LineSpace );
			m_Text[i].SetAnchor( TEXT_INIT_PARAM[i].m_Anchor );
			// 他の要素
			m_Text[i].gameObject.layer	= (int)TEXT_INIT_PARAM[i].m_Layer;
			// Names such as GAME_FONT_SKILL_NAME_00 come from the enum's string form.
			m_Text[i].transform.name	= "GAME_FONT_" + (eText)i;
			m_Text[i].transform.localScale	= Vector3.one;
			// Z is set separately because Create receives only x and y.
			MenuCommon.SetGameObjectPosZ( m_Text[i].transform, pos.z );
		}
		
		// アイコン
		m_Icon			= new IconBase[ (int)eIcon.MAX ];
		GameSpriteMan.SpriteInit[] skillTypeSpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_IconSkillTypeSpriteLayout, -1 );
		for( int i = (int)eIcon.SKILL_TYPE_00; i <= (int)eIcon.SKILL_TYPE_02; i++ )
		{
			// eIcon value i maps to layout 7 + i; for SKILL_TYPE_00 to 02 that is layout 7 to 9.
			int index	= (int)eLayout.ICON_SKILL_TYPE_00 + i;
			m_Icon[i]	= IconBase.Initialize( m_SpriteInit[index] ,m_Gui.transform, skillTypeSpriteInit, 0);
			m_Icon[i].SetLayer( 26 );
		}
		GameSpriteMan.SpriteInit[] skillLevelSpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_IconSkillLevelSpriteLayout, -1 );
		for( int i = (int)eIcon.SKILL_LEVEL_00; i <= (int)eIcon.SKILL_LEVEL_02; i++ )
		{
			// Here i runs 3 to 5, so the same sum lands on ICON_SKILL_LEVEL_00 to 02 (layout 10 to
			// 12).
			int index	= (int)eLayout.ICON_SKILL_TYPE_00 + i;
			m_Icon[i]	= IconBase.Initialize( m_SpriteInit[index], m_Gui.transform, skillLevelSpriteInit, 0);
			m_Icon[i].SetLayer( 26 );
		}
		GameSpriteMan.SpriteInit[] getItemNewSpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_IconNewSSpriteLayout, -1 );
		for( int i = (int)eIcon.GET_ITEM_NEW_00; i <= (int)eIcon.GET_ITEM_NEW_02; i++ )
		{
			// Here i runs 6 to 8, landing on ICON_GET_ITEM_NEW_00 to 02 (layout 13 to 15).
			int index	= (int)eLayout.ICON_SKILL_TYPE_00 + i;
			m_Icon[i]	= IconBase.Initialize( m_SpriteInit[index], m_Gui.transform, getItemNewSpriteInit, 0);
			m_Icon[i].SetLayer( 26 );
			m_Icon[i].StartAnime( 0.1f );		// 0.1秒間隔でアニメ
		}
		
		// 親子付け
		Transform parentT	= m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].transform;
		m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_01].transform.parent	= parentT;
		m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_03].transform.parent		= parentT;
		for( int i = (int)eSprite.PLATE_TITLE_CONFIRM_BONUS; i <= (int)eSprite.SKILL_TYPE_03; i++ )
		{
			m_Sprite[i].transform.parent	= parentT;
		}
		for( int i = (int)eButton.CLOSE_CONFIRM_BONUS; i <= (int)eButton.DETAIL_BONUS; i++ )
		{
			m_Button[i].transform.parent	= parentT;
		}
		for( int i = (int)eText.BONUS_NAME; i <= (int)eText.SKILL_COND_02; i++ )
		{
			m_Text[i].transform.parent	= parentT;
		}
		for( int i = (int)eIcon.SKILL_TYPE_00; i <= (int)eIcon.GET_ITEM_NEW_02; i++ )
		{
			m_Icon[i].transform.parent	= parentT;
		}
		
		// 生成時のスケールを保存
		m_SpriteDefaultScale	= new Vector3[ (int)eSprite.MAX ];
		for( int i = 0; i < (int)eSprite.MAX; i++ )
		{
			m_SpriteDefaultScale[i]	= m_Sprite[i].transform.localScale;
		}
		
		// 開始状態を決める
		if( open )
		{
			// 開く
			m_Process	= eProcess.WAIT;
			Open( bonusID );
		}
		else
		{
			// 非表示
			m_Process	= eProcess.INIT;
		}
	}
	
	// 開く
	public bool Open( int bonusID )
	{
		// 閉じてる状態でしか開く事はできない
		if( m_Process != eProcess.WAIT )
		{
			return false;
		}
		// ID不正
		if( bonusID <= 0 )
		{
			Debug.LogWarning( "Disable gahca bonus id:" + bonusID );
		}
		m_BonusID	= bonusID;
		// Builds the confirm content, starts animation 0 because changeProcess is true, and leaves
		// WAIT_EFFECT; the next line replaces that with OPEN, so UpdateOpen, not the effect timer,
		// moves on to CONFIRM once the animation stops.
		SetDrawWaitEffect( eProcess.CONFIRM, true );
		m_Process	= eProcess.OPEN;
		return true;
	}
	// 閉じる
	public bool Close()
	{
		// Accepts only CONFIRM: values up to WAIT_EFFECT and from CLOSE upward are rejected, so a
		// second call while closing returns false.
		if( (int)m_Process <= (int)eProcess.WAIT_EFFECT || (int)eProcess.CLOSE <= (int)m_Process )
		{
			return false;
		}
		// アニメーション設定
		m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimPlay( 3 );
		m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimSample();
		
		m_Process	= eProcess.CLOSE;
		return true;
	}
	
	// 入力情報の更新
	public bool UpdateInput( bool enable = true )
	{
		// 接続データ消去
		m_Connect.Clear();
		
		// ConnectData was just cleared, so its condition and input describe this call only; before
		// Init nothing else is recorded.
		if( m_Process == eProcess.NULL )
		{
			return false;
		}
		// 入力可能か記録
		m_InputEnable	= enable;
		
		// サブクラスで追加の入力処理が可能
		// 接続データを更新

		switch( m_Process )
		{
		// While the effect wait runs, the parent is told to ignore its own buttons.
		case eProcess.WAIT_EFFECT:
			// エフェクト中はボタン押しても触らない
			m_Connect.m_DisableParentInput = true;
			break;
		case eProcess.CONFIRM:
			UpdateInputConfirm();
			break;
		}
		// 基礎データ
		m_Connect.Set( m_InputEnable, m_Process );
		// True only when the caller allowed input and a confirm button then consumed it; for
		// example, enable true plus a press or touch-down leaves m_InputEnable false and returns
		// true, while enable false always returns false.
		return ( enable && m_InputEnable == false );
	}
	
	// 接続データ取得
	public ConnectData GetConnectData()
	{
		// The same instance every call, overwritten by the next UpdateInput.
		return m_Connect;
	}
	// 終了
	public void Finish()
	{
	}
	
	// オブジェクトのアクティブ状態を変更
	// UpdateInputを呼ぶのを止めたとき
	public void SetActiveObject( bool active )
	{
		// An inactive GameObject gets no Update calls, so animation polling and the effect timer
		// pause until it is reactivated.
		this.gameObject.SetActive( active );
	}
	// 外部から状態取得
	public bool IsOpen()
	{
		// True in WAIT_EFFECT and CONFIRM; OPEN and CLOSE, while animating, count as neither open
		// nor closed.
		return ( (int)eProcess.WAIT_EFFECT <= (int)m_Process && (int)m_Process < (int)eProcess.CLOSE ) ? ( true ) : ( false );
	}
	/// <summary>
	/// Only WAIT counts as closed; NULL and INIT return false.
	/// </summary>
	public bool IsClose()
	{
		return ( m_Process == eProcess.WAIT ) ? ( true ) : ( false );
	}
	
	
	// 初期化処理
	private void UpdateInit()
	{
		// Two-frame sequence: the first Update only sets the flag, and the second hides all
		// elements and enters WAIT; the flag stays true until an effect wait resets it.
		if( m_InitProcess == false )
		{
			// 最初の1フレームは初期化のみ
			m_InitProcess	= true;
		}
		else
		{
			ClearDraw();
			// ウィンドウ閉じてる状態にしておく
			m_Process	= eProcess.WAIT;
		}
	}
	
	/// <summary>
	/// WAIT has no per-frame work; it is left only through Open.
	/// </summary>
	private void UpdateWait()
	{
		
	}
	
	// 開く
	private void UpdateOpen()
	{
		bool animeEnd	= true;
		
		// ボタンの入力はしない
		m_Connect.m_DisableParentInput	= true;
		
		// アニメーションをチェック
		animeEnd	= ( m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].IsAnim( 0 ) ) ? ( false ) : ( true );
		
		// アニメーション終了最優先
		if( animeEnd )
		{
			m_Process	= eProcess.CONFIRM;
		}
	}
	
	// エフェクト待ち
	private void UpdateWaitEffect()
	{
		bool	isEndEffect	= false;
		
		// 初期化処理
		if( m_InitProcess == false )	// 一回だけ呼ばれます
		{
			m_InitProcess	= true;
		}
		
		// タイマー更新
		m_ProcessTimer	+=  Time.deltaTime;
		
		// タイマーで作成終了判定
		switch( m_NextProcess )
		{
		case eProcess.CONFIRM:
			isEndEffect	= ( m_ProcessTimer >= 0.2f ) ? ( true ) : ( false );
			break;
		}

		
		// 次のプロセスがセットされるまで更新
		if( isEndEffect )
		{
			// Clears drawing for each process flagged when the wait began; CONFIRM is the only one
			// with a clear routine.
			if( m_ProcessClearDraw )
			{
				// 描画削除
				for( int i = 0; i < (int)eProcess.MAX; i++ )
				{
					if( m_CancelProcessFlag[i] )
					{
						switch( (eProcess)i )
						{
						case eProcess.CONFIRM:	ClearDrawConfirm();		break;
						}
					}
				}
			}
			
			// Switches and resets all per-process state, so the next wait starts with fresh flags
			// and a zero timer.
			m_Process		= m_NextProcess;
			m_NextProcess	= eProcess.NULL;
			for( int i = 0; i < (int)eProcess.MAX; i++ )
			{
				m_CancelProcessFlag[i]	= false;
			}
			m_InitProcess		= false;
			m_ProcessTimer		= 0.0f;
			m_ProcessPlayAnimeEnd	= true;
			m_ProcessPlayAnimeStart	= true;
			m_ProcessClearDraw		= true;
			
			// サブクラスへ終了を知らせる
			m_Connect.m_Condition	= eCondition.CHANGE_PROCESS;
		}
	}
	
	// 決定
	private void UpdateConfirm()
	{
	}
	
	// 閉じる
	private void UpdateClose()
	{
		bool animeEnd	= false;
		
		// Waits for close animation 3, started in Close, to stop, then hides everything and
		// returns to WAIT so Open is accepted again.
		animeEnd	= ( m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].IsAnim( 3 ) ) ? ( false ) : ( true );
		
		// アニメーション終了最優先
		if( animeEnd )
		{
			// 描画削除
			ClearDraw();
			
			m_Process	= eProcess.WAIT;
		}
	}
	
	// 確認決定
	private void UpdateInputConfirm()
	{
		// ボタン
		for( int i = (int)eButton.CLOSE_CONFIRM_BONUS; i <= (int)eButton.CLOSE_CONFIRM_BONUS; i++ )
		{
			// Polled only while input is still enabled; a press closes with CANCEL, and a
			// touch-down disables input for the rest of this call, which also skips the detail
			// loop.
			if( m_InputEnable )
			{
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;
					m_Connect.m_Condition		= eCondition.INPUT_BUTTON;
					m_Connect.m_Input			= eInput.CANCEL;
					Close();
					// 効果音セット
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 ); // OK
					return;
				}
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable	= false;
					break;
				}
			}
		}
		
		// 詳細を見る
		for( int i = (int)eButton.DETAIL_BONUS; i <= (int)eButton.DETAIL_BONUS; i++ )
		{
			if( m_InputEnable )
			{
				// Detail reports DETAIL to the parent without closing; the window stays in
				// CONFIRM.
				if( m_Button[i].IsButton() )
				{
					m_InputEnable				= false;
					m_Connect.m_Condition		= eCondition.INPUT_BUTTON;
					m_Connect.m_Input			= eInput.DETAIL;
					// 効果音セット
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 ); // TOP
					return;
				}
				else if( m_Button[i].IsDown() )
				{
					m_InputEnable	= false;
					break;
				}
			}
		}
	}
	
	
	// エフェクトを待つように設定
	// nextProcess はエフェクト待ちウィンドウで描画する次のプロセス
	private void SetDrawWaitEffect( eProcess nextProcess, bool changeProcess = false )
	{
		// Marks the process being left so its drawing is cleared when the wait ends; called from
		// Open, this marks WAIT, which has no clear routine.
		if( m_Process != eProcess.NULL )
		{
			m_CancelProcessFlag[ (int)m_Process ]	= true;
		}
		for( int i = 0; i < (int)eProcess.MAX; i++ )
		{
			if( m_CancelProcessFlag[i] )
			{
				switch( (eProcess)i )
				{
				case eProcess.CONFIRM:
					// Leaving CONFIRM plays close animation 3 on the main frame while the
					// end-animation flag is set.
					if( m_ProcessPlayAnimeEnd )
					{
						// アニメーション設定
						m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimPlay( 3 );
						m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimSample();
					}
					break;
				}
			}
		}

		// ウィンドウ更新
		switch( nextProcess )
		{
		// Content for the next process is built now, before the wait starts; changeProcess decides
		// whether the opening animation plays.
		case eProcess.CONFIRM:	SetDispConfirm( changeProcess );	break;
		}
		
		// Overwrites the CONFIRM that SetDispConfirm set, so the window sits in WAIT_EFFECT until
		// the caller or the timer moves it on.
		m_Process		= eProcess.WAIT_EFFECT;
		m_NextProcess	= nextProcess;
		m_ProcessTimer	= 0.0f;
	}
	
	// 確認画面
	private void SetDispConfirm( bool changeProcess = false )
	{
		int idx	= 0;
		// Content comes from the server bonus entry at index 0.
		MenuServerDataMan.GachaBonusParam data	= MenuServerDataMan.GetComponent().GachaBonusDataForIndex( idx );
		
		// どっちが大きいかチェック
		int bonusCount	= ( data.m_ItemNum <= MAX_GACHA_BONUS_SKILL_NUM ) ? ( data.m_ItemNum ) : ( MAX_GACHA_BONUS_SKILL_NUM );
		
		// 表示
		for( int i = (int)eSprite.WINDOW_CONFIRM_BONUS_01; i <= (int)eSprite.SKILL_TYPE_03; i++ )
		{
			m_Sprite[i].gameObject.SetActive( true );
		}
		// 演出
		if( changeProcess && m_ProcessPlayAnimeStart )
		{
			// アニメーション設定
			m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimPlay( 0 );
			m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimSample();
		}
		for( int i = (int)eButton.CLOSE_CONFIRM_BONUS; i <= (int)eButton.DETAIL_BONUS; i++ )
		{
			m_Button[i].SetVisible( true );
		}
		m_Text[(int)eText.BONUS_NAME].SetVisible( true );
		m_Text[(int)eText.BONUS_DATE].SetVisible( true );
		for( int i = 0; i < bonusCount; i++ )
		{
			m_Text[(int)eText.SKILL_NAME_00 + i].SetVisible( true );
			m_Text[(int)eText.SKILL_COND_00 + i].SetVisible( true );
		}
		m_Text[(int)eText.BONUS_NAME].SetText( data.m_Title );
		string bonusDate	= string.Empty;
		string startRead	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WGB_TEXT_DATE, data.m_StartTime.Year, data.m_StartTime.Month, data.m_StartTime.Day );
		string endRead		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WGB_TEXT_DATE, data.m_EndTime.Year, data.m_EndTime.Month, data.m_EndTime.Day );
		// 年月日
		bonusDate			= startRead + "～" + endRead;
		m_Text[(int)eText.BONUS_DATE].SetText( bonusDate );
		for( int i = 0; i < bonusCount; i++ )
		{
			
			int			itemID		= data.m_ItemID[i];
			string		nameStr		= string.Empty;
			bool		getFlag		= false;
			string 		statusStr	= string.Empty;
			float		statusSize	= 0.6f;
			int 			skillRange	= -1;		// 値が設定されていればスキルアイコン表示
			switch( data.m_ItemKind[i] )
			{
			case MenuServerDataMan.eItemKind.MONEY:
				nameStr			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_CONTENT_GET_NJS, data.m_ItemValue[i] );
				getFlag			= true;
				// もし所持上限を超えていたら
				int nextMoney	= MonoSingleton<UserData>.instance.GameMoney + data.m_ItemValue[i];
				if( nextMoney > 999999999 )
				{
					statusStr		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_MESSAGE_NOT_GET );
				}
				break;
			case MenuServerDataMan.eItemKind.GOLD:
				nameStr			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_CONTENT_GET_NJG, data.m_ItemValue[i] );
				getFlag			= true;
				// もし所持上限を超えていたら
				int nextGold	= MonoSingleton<UserData>.instance.SpecialMoney + data.m_ItemValue[i];
				if( nextGold > 9999 )
				{
					statusStr	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_MESSAGE_NOT_GET );
				}
				break;
			case MenuServerDataMan.eItemKind.CONSUME_ITEM:
				ConsumeItemData consumeData	= MonoSingleton<ConsumeItemInfo>.instance.GetData( itemID );
				nameStr			= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_CONSUME_ITEM_SYMPLE, data.m_ItemValue[i], consumeData.Name );
				getFlag			= true;
				// もし所持上限を超えていたら
				int nextItemNum	= consumeData.HaveNum + data.m_ItemValue[i];
				if( nextItemNum > 99 )
				{
					statusStr	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_MESSAGE_NOT_GET );
				}
				else
				{
					statusStr	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_CONTENT_GET_AFTER_COUNT, nextItemNum );
				}
				break;
			case MenuServerDataMan.eItemKind.EDIT_PARTS:
				EditPartsData parts	= MonoSingleton<EditPartsInfo>.instance.GetData( itemID );
				int lineWidth		= 34;
				nameStr				= MenuCommon.ConvertCheckCodeText( parts.Name, lineWidth );
				// Owned parts show the already-owned message; unowned ones get the NEW icon below.
				// The name is passed through ConvertCheckCodeText with width 34.
				getFlag				= parts.HaveFlag;
				if( getFlag )
				{
					statusStr		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_MESSAGE_HAVE_ITEM );
				}
				break;
			case MenuServerDataMan.eItemKind.TECHNIC:
				SkillInfoData skill	= MonoSingleton<SkillInfo>.instance.GetData( itemID );
				nameStr				= "\n" + skill.SkillName;
				getFlag				= skill.HaveFlag;
				// Names of 18 or more characters get a break after the 17th and two leading
				// newlines instead of one; a 20-character name becomes 17 characters, a newline,
				// then 3.
				if( skill.SkillName.Length >= 18)
				{
					nameStr				= "\n\n" + skill.SkillName.Insert(17, "\n");
				}
				// ２Ｐスキル判定
				if( skill.TwoPlatoonsFlag )
				{
					// アイコン表示なし
					skillRange		= -1;
					if( getFlag )
					{
						// ディシプリンの挙動
						int haveDiscipline	= skill.Discipline;
						if( haveDiscipline >= skill.MaxEnhanceLevel )
						{
							// 最大最大値になったらそれ以上増えないメッセージ
							statusStr		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_MESSAGE_MAX_SKILL_DISCIPLINE );
						}
						else
						{
							// 次ディシプリンの表示
							string nextValue	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, haveDiscipline + 1 );
							// 増加メッセージ
							statusStr		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_MESSAGE_GET_AFTER_SKILL_DISCIPLINE, nextValue );
							statusSize		= 0.5f;
						}
					}
				}
				// １Ｐスキルは変更前処理
				else
				{
					// Only this branch sets a non-negative skillRange, which later turns on the
					// level icon.
					skillRange		= skill.SkillRange;
					// At baseCount 99 or more the max-use message shows. Otherwise the next base
					// is baseCount + 1, and AddCount is cut by one if their sum passes 99: with
					// baseCount 97 and AddCount 3, 98 + 3 = 101, so the text shows 98＋2, and with
					// baseCount 98 and AddCount 1 the bonus becomes 0 and no plus part appears.
					if( getFlag )
					{
						// なぜか２桁も所持回数超えてたら
						int baseCount		= skill.DefaultCount + skill.BaseAddCount;
						if( baseCount >= 99 )
						{
							// 最大使用することが不可能になるメッセージ
							statusStr		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_MESSAGE_MAX_SKILL_USE_COUNT );
							statusSize		= 0.5f;
						}
						else
						{
							int baseNextCount	= baseCount + 1;
							// 加算値
							int addValue	= ( baseNextCount + skill.AddCount > 99 ) ? ( skill.AddCount - 1 ) : ( skill.AddCount );
							// 追加使用回数が値として得られれば
							string addText	= ( addValue >= 1 ) ? ( "＋" + addValue ) : ( string.Empty );
							// 数に置き換えれば
							string useCountText	= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, baseNextCount + addText );
							// 数字の部分に置き換えて
							statusStr		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_MESSAGE_GET_AFTER_SKILL_USE_COUNT, useCountText );
							
							statusSize		= 0.5f;
						}
					}
				}
				break;
			case MenuServerDataMan.eItemKind.PERFORMANCE:
				PerformanceInfoData performance	= MonoSingleton<PerformanceInfo>.instance.GetData( itemID );
				nameStr				= performance.m_Name;
				getFlag				= performance.m_HaveFlag;
				if( getFlag )
				{
					statusStr		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_MESSAGE_HAVE_ITEM );
				}
				break;
			case MenuServerDataMan.eItemKind.VOICE:
				// Voice data is looked up by character, so the item ID is first mapped to a
				// character ID.
				int characterId		= MenuCommon.GetVoiceCharacterID( itemID );
				VoiceInfoData voice	= MonoSingleton<VoiceInfo>.instance.GetData( characterId );
				nameStr				= voice.m_Name;
				getFlag				= voice.m_HaveFlag;
				if( getFlag )
				{
					statusStr		= MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WCR_MESSAGE_HAVE_ITEM );
				}
				break;
			}
			// Status size defaults to 0.6 and drops to 0.5 for the longer skill messages set
			// above.
			m_Text[(int)eText.SKILL_NAME_00 + i].SetText( nameStr );
			m_Text[(int)eText.SKILL_COND_00 + i].SetText( statusStr );
			m_Text[(int)eText.SKILL_COND_00 + i].SetSize( statusSize );
			
			string	path		= string.Empty;
			string	spriteName	= string.Empty;
			// A true result loads the whole texture at path; false switches the slot to the named
			// sprite at path.
			bool	iconSprite	= MenuCommon.GetItemIconTexturePath( ref path, ref spriteName, data.m_ItemKind[i], itemID, true );
			int	index	= (int)eSprite.SKILL_TYPE_01 + i;
			// アイコンがスプライトでないなら
			if( iconSprite )
			{
				// テクスチャをセットする
				Texture spriteTexture	= MonoSingleton<GameDataMan>.instance.LoadTexture( path );
				m_Sprite[index].SetTexture( spriteTexture );
				// The UV rect spans the whole texture, from 0,0 to its pixel width and height.
				Rect	spriteUV		= new Rect( 0.0f, 0.0f, spriteTexture.width, spriteTexture.height );
				m_Sprite[index].SetUv( spriteUV, false );
			}
			else
			{
				// スプライト
				m_Sprite[index].ChangeSpriteTexture( path, spriteName, true );
			}
			
			// GAME内でスプライト名が変わるアイコンはこちらで対応
			if(data.m_ItemKind[i] == MenuServerDataMan.eItemKind.PERFORMANCE)
			{
				// 性能のアイコンは大きいため、少し縮小
				Vector3 iconScale		= m_SpriteDefaultScale[index] * 0.85f;
				m_Sprite[index].transform.localScale	= iconScale;
				
			}
			else if(data.m_ItemKind[i] == MenuServerDataMan.eItemKind.VOICE)
			{
				// 音声のアイコンは大きいため、少し縮小
				Vector3 iconScale		= m_SpriteDefaultScale[index] * 0.85f;
				m_Sprite[index].transform.localScale	= iconScale;
			}
			else if (data.m_ItemKind[i] == MenuServerDataMan.eItemKind.EDIT_PARTS)
			{
				// パーツのアイコンは大きいため、少し縮小
				Vector3 iconScale		= m_SpriteDefaultScale[index] * 0.85f;
				m_Sprite[index].transform.localScale	= iconScale;
			}
			else
			{
				// デフォルトのスケールを戻す
				Vector3 iconScale		= m_SpriteDefaultScale[index];
				m_Sprite[index].transform.localScale	= iconScale;
			}

			// スキルアイコン設定
			if( skillRange >= 0 )
			{
				m_Icon[(int)eIcon.SKILL_LEVEL_00 + i].SetVisible( true );
				m_Icon[(int)eIcon.SKILL_LEVEL_00 + i].ChangeDisp( skillRange );
			}
			// NEW
			if( getFlag == false )
			{
				m_Icon[6 + i].SetVisible( true );
				m_Icon[6 + i].StartAnime(0.125f);
			}
		}
		
		// 確認へ
		m_Process	= eProcess.CONFIRM;
	}
	
	// 確認画面の描画削除
	private void ClearDrawConfirm()
	{
		// These ranges cover every sprite, button, text and icon, so this hides the same set as
		// ClearDraw.
		for( int i = (int)eSprite.WINDOW_CONFIRM_BONUS_01; i <= (int)eSprite.SKILL_TYPE_03; i++ )
		{
			m_Sprite[i].gameObject.SetActive( false );
		}
		for( int i = (int)eButton.CLOSE_CONFIRM_BONUS; i <= (int)eButton.DETAIL_BONUS; i++ )
		{
			m_Button[i].SetVisible( false );
		}
		for( int i = (int)eText.BONUS_NAME; i <= (int)eText.SKILL_COND_02; i++ )
		{
			m_Text[i].SetVisible( false );
		}
		for( int i = (int)eIcon.SKILL_TYPE_00; i <= (int)eIcon.GET_ITEM_NEW_02; i++ )
		{
			m_Icon[i].SetVisible( false );
		}
	}
	// プロセスを待たずすべての描画削除
	private void ClearDraw()
	{
		// スプライト
		for( int i = 0; i < (int)eSprite.MAX; i++ )
		{
			// Sprites are deactivated as GameObjects, while buttons, texts and icons use their own
			// SetVisible.
			m_Sprite[i].gameObject.SetActive( false );
		}
		// ボタン
		for( int i = 0; i < (int)eButton.MAX; i++ )
		{
			m_Button[i].SetVisible( false );
		}
		// テキスト
		for( int i = 0; i < (int)eText.MAX; i++ )
		{
			m_Text[i].SetVisible( false );
		}
		// アイコン
		for( int i = 0; i < (int)eIcon.MAX; i++ )
		{
			m_Icon[i].SetVisible( false );
		}
	}
	// 接続データ
	public class ConnectData
	{
		/// <summary>
		/// Written by UpdateInput, UpdateInputConfirm, UpdateOpen and UpdateWaitEffect, and read by
		/// the owner through GetConnectData.
		/// </summary>
		public bool						m_InputEnable;			// 入力が受け付け可能かどうか
		public eProcess					m_Process;				// 現在プロセス
		public eCondition				m_Condition;			// 親クラスへの終了条件
		public bool						m_DisableParentInput;	// 親クラスのボタン入力を無効
		public eInput					m_Input;				// 入力情報
		public int						m_ItemID;				// アイテムID
		
		public ConnectData()
		{
			// Clearing at construction starts every field at its NULL, false or zero value.
			Clear();
		}
		public void Clear()
		{
			m_InputEnable			= false;
			m_Process				= eProcess.NULL;
			m_Condition				= eCondition.NULL;
			m_DisableParentInput	= false;
			m_Input					= eInput.NULL;
			m_ItemID				= 0;
		}
		public void Set( bool input, eProcess proc )
		{
			// Copies only the input flag and process; condition, input and the parent-disable flag
			// are written directly by the window.
			m_InputEnable	= input;
			m_Process		= proc;
		}
	}
}
