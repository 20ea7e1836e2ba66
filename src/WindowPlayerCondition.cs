/*
 * Runs a player condition window: coloured sprites for four body parts (neck, arm, waist, leg),
 * their lasting-point numbers, a guts number and gauge, an injury icon, a condition comment, and
 * close, massage and rehabilitation buttons. Awake builds container objects, Init builds every
 * element and starts the state machine, and Update steps through INIT, WAIT, OPEN, MAIN and CLOSE.
 * While in MAIN, each frame re-reads values from the UserData singleton, or from the match
 * recorded by SetDispMatch, and redraws. Outside code calls UpdateInput each frame, then reads
 * GetConnectData to learn which button fired.
 */
using UnityEngine;

public class WindowPlayerCondition : MonoBehaviour
{
	
	[SerializeField]
	private TextAsset			m_SpriteLayout		= null;
	[SerializeField]
	private TextAsset			m_BtnSpriteLayout	= null;
	[SerializeField]
	private TextAsset			m_NumberSpriteLayout = null;
	[SerializeField]
	private TextAsset			m_IconSpriteLayout	= null;
	[SerializeField]
	private TextAsset			m_MeterSpriteLayout	= null;
	
	private GameObject			m_Gui			= null;
	private GameObject			m_Btn			= null;
	
	/// <summary>
	/// Layout entries for the whole window, indexed by eLayout. Sprites use the first six; numbers,
	/// the icon and the gauge take their placement entries from it too.
	/// </summary>
	private GameSpriteMan.SpriteInit[]		m_SpriteInit		= null;
	private GameSprite2D[]		m_Sprite			= null;
	
	private GameSpriteMan.SpriteInit[]		m_BtnSpriteInit		= null;
	private GameButton[]		m_Button			= null;
	
	private GameFont[]			m_Text				= null;
	
	private NumberBase[]		m_Number			= null;
	
	private IconBase[]			m_Icon				= null;
	
	private GaugeMeterBase[]	m_GaugeMeter		= null;
	
	/// <summary>
	/// Indexed by eParts (NECK to LEG). Awake sizes both arrays and zeroes them, and GetUserData or
	/// GetUserDataMatch refills them.
	/// </summary>
	private int[]				m_LastingPoint		= null;
	private int[]				m_PartsDamage		= null;
	private int					m_Guts				= 0;
	/// <summary>
	/// Values of 2 and above count as injured everywhere in this class (comment text, icon,
	/// rehabilitation button); 0 and 1 do not.
	/// </summary>
	private int					m_HurtCategory		= 0;
	/// <summary>
	/// Clamped to at most 9 when read, so it can index the first ten entries of the comment list in
	/// ChangeDisp.
	/// </summary>
	private int					m_TotalDamageCond	= 0;
	
	/// <summary>
	/// Cleared by UpdateInputMain as soon as any button is pressed or held, so at most one button
	/// acts per UpdateInput call.
	/// </summary>
	private bool				m_InputEnable		= false;
	
	private GameSpriteMan.eLayer	m_InitLayer		= GameSpriteMan.eLayer.BACK;
	
	/// <summary>
	/// Set only while MAIN by RequestCheckDispButton, and consumed by the next UpdateMain.
	/// </summary>
	private bool				m_RequestCheckDispButton	= false;
	
	/// <summary>
	/// NULL means the data source follows UserData.GameMatchMode; any other value pins the source
	/// to that match.
	/// </summary>
	private UserData.eMatch		m_DispMatch			= UserData.eMatch.NULL;
	
	private const int			HEAL_HURT_LARGE_POINT	= 3;
	private const int			HEAL_HURT_MIDDLE_POINT	= 3;
	private const int			HEAL_HURT_SMALL_POINT	= 3;
	private const int			HEAL_CONDITION_POINT	= 1;
	
	//--------ステートマシン管理--------
	public enum eProcess
	{
		INIT = 0,
		WAIT,
		OPEN,
		MAIN,
		CLOSE,

		MAX,
		NULL = -1,
	}
	private eProcess			m_Process			= eProcess.NULL;		// 内部ステート変数
	/// <summary>
	/// ChangeProcess clears this flag, so UpdateInit can tell its first frame in a state from later
	/// ones.
	/// </summary>
	private bool				m_InitProcess		= false;				// 初回アップデートフラグ
	//--------入出力データ--------
	public class ConnectData
	{
		public bool				m_InputEnable;
		public eProcess			m_Process;
		
		/// <summary>
		/// Holds which button fired during the last UpdateInput call. UpdateInput clears it at the
		/// start of every call, so it lasts only until the next call.
		/// </summary>
		public eCondition		m_Condition;
		
		public ConnectData()
		{
			Clear();
		}
		public void Clear()
		{
			m_InputEnable		= false;
			m_Process			= eProcess.NULL;
			
			m_Condition			= eCondition.NULL;
		}
		public void Set( bool input, eProcess proc )
		{
			m_InputEnable		= input;
			m_Process			= proc;
		}
	}
	private ConnectData			m_Connect = new ConnectData();

	//==============================
	//==============================
	private enum eLayout
	{
		/// <summary>
		/// START and WINDOW are both 0. The first six entries line up with eSprite, numbers sit at
		/// 6 to 10, the icon at 11 and the gauge at 12. MAX (13) is the entry count passed to
		/// CreateSpriteInitArray.
		/// </summary>
		START	= 0,
		
		WINDOW	= 0,
		BACK_PLATE,
		PARTS_DAMAGE_NECK,
		PARTS_DAMAGE_ARM,
		PARTS_DAMAGE_WAIST,
		PARTS_DAMAGE_LEG,
		NUMBER_LASTING_NECK,
		NUMBER_LASTING_ARM,
		NUMBER_LASTING_WAIST,
		NUMBER_LASTING_LEG,
		NUMBER_GUTS,
		ICON_INJURY,
		GAUGE_GUTS,
		
		MAX,
		NULL = -1,
	}
	
	private enum eText
	{
		COMMENT_CONDITION	= 0,
		
		MAX,
		NULL = -1,
	}
	
	private enum eSprite
	{
		WINDOW	= 0,
		BACK_PLATE,
		PARTS_DAMAGE_NECK,
		PARTS_DAMAGE_ARM,
		PARTS_DAMAGE_WAIST,
		PARTS_DAMAGE_LEG,
		
		MAX,
		NULL = -1,
	}
	
	private enum eButton
	{
		CLOSE		= 0,
		MASSAGE,
		REHABILITATION,
		
		MAX,
		NULL = -1,
	}
	
	private enum eNumber
	{
		LASTING_NECK	= 0,
		LASTING_ARM,
		LASTING_WAIST,
		LASTING_LEG,
		GUTS,
		
		MAX,
		NULL = -1,
	}
	
	private enum eIcon
	{
		INJURY		= 0,
		
		MAX,
		NULL = -1,
	}
	
	private enum eGaugeMeter
	{
		GUTS	= 0,
		
		MAX,
		NULL = -1,
	}
	
	/// <summary>
	/// Same order and values as the first four eNumber entries, which GetUserData relies on when it
	/// indexes m_LastingPoint with eNumber values.
	/// </summary>
	private enum eParts
	{
		NECK	= 0,
		ARM,
		WAIST,
		LEG,
		
		MAX,
		NULL = -1,
	}
	
	//==============================
	//==============================
	public enum eCondition
	{
		/// <summary>
		/// The INPUT_ values are written into ConnectData by UpdateInputMain when the matching
		/// button is pressed.
		/// </summary>
		CHANGE_PROCESS	= 0,
		INPUT_CLOSE,
		INPUT_MASSAGE,
		INPUT_REHABILITATION,
		
		MAX,
		NULL = -1,
	}
	
	private void	Awake()
	{
		// The part arrays must exist before Init, because Init reads m_LastingPoint for the
		// numbers' starting values.
		m_LastingPoint = new int[(int)eParts.MAX];
		m_PartsDamage = new int[(int)eParts.MAX];
		for( int i=0;i<(int)eParts.MAX;i++ )
		{
			m_LastingPoint[i]	= 0;
			m_PartsDamage[i]	= 0;
		}
		m_Guts					= 0;
		m_HurtCategory			= 0;
		m_TotalDamageCond		= 0;
		
		m_InputEnable			= false;
		
		m_InitLayer				= GameSpriteMan.eLayer.BACK;
		
		m_RequestCheckDispButton	= false;
		
		m_DispMatch				= UserData.eMatch.NULL;
		
		m_Process				= eProcess.NULL;
		m_InitProcess			= false;
		m_Connect				= new ConnectData();
		
		// Init parents the sprites, numbers, icon and gauge to GUI and the buttons to BTN, so Init
		// must not run before Awake.
		m_Gui					= new GameObject( "GUI" );
		m_Gui.transform.parent	= transform;
		
		m_Btn					= new GameObject( "BTN" );
		m_Btn.transform.parent	= transform;
	}
	
	//初回アップデート前処理用
	private void	Update(){
		// m_Process stays NULL from Awake until Init, and no case matches NULL, so nothing runs
		// per frame before Init.
		switch( m_Process ){
		case eProcess.INIT:		UpdateInit();		break;
		case eProcess.WAIT:		UpdateWait();		break;
		case eProcess.OPEN:		UpdateOpen();		break;
		case eProcess.MAIN:		UpdateMain();		break;
		case eProcess.CLOSE:	UpdateClose();		break;
		}
	}
	
	//外部公開用
	public void Init( GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.BACK, bool open = true )
	{
		// Builds every element, then either opens the window at once or enters INIT to hide
		// itself. Every other public method that touches the element arrays needs this to have
		// run.
		m_InitLayer				= layer;

		// スプライト
		{
			m_Sprite = new GameSprite2D[ (int)eSprite.MAX ];
			m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout, (int)eLayout.MAX );
			for( int i=0;i<(int)eSprite.MAX;i++ )
			{
				// Because WINDOW is 0, layout index i is the same as sprite index i.
				int	layout	= (int)eLayout.WINDOW + i;
				m_Sprite[i]	= MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[(int)layout], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
				m_Sprite[i].SetLayer( m_InitLayer );
			}
		}

		// ボタン
		{
			m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
			// Each button is created with width+1 (2) starting at offset x, and x steps 0, 2, 4
			// across the three buttons.
			int[]	width	= new int[ (int)eButton.MAX ]{ 1, 1, 1 };
			int		x		= 0;
			m_Button = new GameButton[ (int)eButton.MAX ];
			for( int i=0;i<(int)eButton.MAX;i++ )
			{
				m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create( ref m_BtnSpriteInit, width[i]+1, x, m_Btn.transform, null );
				m_Button[i].SetLayer( m_InitLayer );
				// Buttons start hidden. SetDisp shows the close button, and CheckDispButton
				// decides the other two.
				m_Button[i].SetVisible( false );
				x		+= width[i]+1;
			}
		}
		
		// テキスト
		{
			m_Text = new GameFont[ (int)eText.MAX ];
			Vector3[]	pos		= new Vector3[ (int)eText.MAX ]{
				new Vector3( -140.0f, 126.0f, -0.1f ),
			};
			string[]	text	= new string[ (int)eText.MAX ]{
				string.Empty,
			};
			for( int i=0;i<(int)eText.MAX;i++ )
			{
				// The design-space position is converted to a screen distance and used as the
				// local position under the window sprite, so the text moves with the window.
				Vector3		fm	= MonoSingleton<GameScreenMan>.instance.GetDistance2D( pos[i].x, pos[i].y, pos[i].z );
				Transform	tm	= m_Sprite[ (int)eSprite.WINDOW ].transform;
				// Created with empty text; ChangeDisp writes the condition comment later.
				m_Text[i]		= MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, text[i], null );
				m_Text[i].SetSize( 0.6f );
				m_Text[i].SetVisible( true );
				m_Text[i].gameObject.layer	= (int)m_InitLayer;
				m_Text[i].transform.parent	= tm;
				m_Text[i].transform.localPosition = fm;
				m_Text[i].transform.localScale = Vector3.one;
			}
		}
		
		// 数値
		{
			m_Number					= new NumberBase[ (int)eNumber.MAX ];
			GameSpriteMan.SpriteInit[]	number	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_NumberSpriteLayout, -1 );
			// Starting values come from the arrays Awake zeroed, unless GetUserData has already
			// run. ChangeDisp overwrites them on display.
			NumberBase.InitParam[]	param	= new NumberBase.InitParam[ (int)eNumber.MAX ]{
				new NumberBase.InitParam( m_LastingPoint[ (int)eParts.NECK ],	3, NumberBase.ePivot.RIGHT, false, false, false, 17.0f, 18.0f, false, 0.0f ),
				new NumberBase.InitParam( m_LastingPoint[ (int)eParts.ARM ],	3, NumberBase.ePivot.RIGHT, false, false, false, 17.0f, 18.0f, false, 0.0f ),
				new NumberBase.InitParam( m_LastingPoint[ (int)eParts.WAIST ],	3, NumberBase.ePivot.RIGHT, false, false, false, 17.0f, 18.0f, false, 0.0f ),
				new NumberBase.InitParam( m_LastingPoint[ (int)eParts.LEG ],	3, NumberBase.ePivot.RIGHT, false, false, false, 17.0f, 18.0f, false, 0.0f ),
				new NumberBase.InitParam( m_Guts, 				3, NumberBase.ePivot.RIGHT, false, false, false, 17.0f, 18.0f, false, 0.0f ),
			};
			for( int i=0;i<(int)eNumber.MAX;i++ )
			{
				int	layout	= (int)eLayout.NUMBER_LASTING_NECK + i;
				// The m_SpriteInit entry gives the number's placement, and the number array gives
				// its digit sprites.
				m_Number[i]	= NumberBase.Initialize( m_SpriteInit[(int)layout], m_Gui.transform, number, param[i] );
				m_Number[i].SetLayer( (int)m_InitLayer );
			}
		}
		
		// アイコン
		{
			m_Icon = new IconBase[ (int)eIcon.MAX ];
			GameSpriteMan.SpriteInit[]	icon	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_IconSpriteLayout, -1 );
			for( int i=0;i<(int)eIcon.MAX;i++ )
			{
				int	layout	= (int)eLayout.ICON_INJURY + i;
				m_Icon[i]	= IconBase.Initialize( m_SpriteInit[(int)layout], m_Gui.transform, icon, 0 );
				m_Icon[i].SetLayer( (int)m_InitLayer );
			}
		}
		
		// ゲージ
		{
			float	width	= 100.0f;
			GaugeMeterBase.InitParam[]	param	= new GaugeMeterBase.InitParam[ (int)eGaugeMeter.MAX ]{
				new GaugeMeterBase.InitParam( m_Guts, width, GaugeMeterBase.ePivot.LEFT, false, width ),
			};
			m_GaugeMeter = new GaugeMeterBase[ (int)eGaugeMeter.MAX ];
			// The meter layout is read with a count of 4, unlike the other element arrays, which
			// pass -1.
			GameSpriteMan.SpriteInit[]	meter	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_MeterSpriteLayout, 4 );
			for( int i=0;i<(int)eGaugeMeter.MAX;i++ )
			{
				int	layout	= (int)eLayout.GAUGE_GUTS + i;
				m_GaugeMeter[i] = GaugeMeterBase.Initialize( m_SpriteInit[(int)layout], m_Gui.transform, meter, param[i] );
				m_GaugeMeter[i].SetLayer( (int)m_InitLayer );
			}
		}
		
		// 親子関係
		{
			// All elements become children of the window sprite, so the window's open and close
			// animations carry them with it.
			Transform	wtm	= m_Sprite[ (int)eSprite.WINDOW ].transform;
			
			m_Sprite[ (int)eSprite.BACK_PLATE ].transform.parent				= wtm;
			m_Sprite[ (int)eSprite.PARTS_DAMAGE_NECK ].transform.parent			= wtm;
			m_Sprite[ (int)eSprite.PARTS_DAMAGE_ARM ].transform.parent			= wtm;
			m_Sprite[ (int)eSprite.PARTS_DAMAGE_WAIST ].transform.parent		= wtm;
			m_Sprite[ (int)eSprite.PARTS_DAMAGE_LEG ].transform.parent			= wtm;
			
			m_Button[ (int)eButton.CLOSE ].transform.parent						= wtm;
			m_Button[ (int)eButton.MASSAGE ].transform.parent					= wtm;
			m_Button[ (int)eButton.REHABILITATION ].transform.parent			= wtm;
			
			m_Number[ (int)eNumber.LASTING_NECK ].transform.parent				= wtm;
			m_Number[ (int)eNumber.LASTING_ARM ].transform.parent				= wtm;
			m_Number[ (int)eNumber.LASTING_WAIST ].transform.parent				= wtm;
			m_Number[ (int)eNumber.LASTING_LEG ].transform.parent				= wtm;
			m_Number[ (int)eNumber.GUTS ].transform.parent						= wtm;
			
			m_Icon[ (int)eIcon.INJURY ].transform.parent						= wtm;
			m_GaugeMeter[ (int)eGaugeMeter.GUTS ].transform.parent				= wtm;
		}
		
		// 初期化
		if( open == true ){
			// Open only works from WAIT, so the state is set to WAIT first.
			ChangeProcess( eProcess.WAIT );
			Open();
		}
		else
		{
			// UpdateInit waits one frame, then hides everything with ClearDraw and moves to WAIT,
			// where Open can later be called.
			ChangeProcess( eProcess.INIT );
		}
	}
	//-----------------------------
	// 機能解説
	//  ウィンドウを開く
	// 返り値
	//  bool : 調整状態であれば、trueを返す。それ以外はfalse
	//-----------------------------
	public bool	Open()
	{
		// Refreshes data and visibility through SetDisp, starts the open animation, and enters
		// OPEN. UpdateOpen moves to MAIN once that animation ends.
		if( m_Process != eProcess.WAIT ) return false;
		
		SetDisp();
		
		int	windex	= (int)eSprite.WINDOW;
		// AnimSample is called straight after AnimPlay so the window takes its open pose in this
		// same call.
		m_Sprite[windex].AnimPlay( (int)GameSpriteMan.eAnimFlag.OPEN );
		m_Sprite[windex].AnimSample();
		
		ChangeProcess( eProcess.OPEN );
		
		return true;
	}
	
	//-----------------------------
	// 機能解説
	//  ウィンドウを閉じる
	// 返り値
	//  bool : 調整状態であれば、trueを返す。それ以外はfalse
	//-----------------------------
	public bool	Close()
	{
		// Only an open window can close. UpdateClose hides everything and returns to WAIT once the
		// close animation ends.
		if( m_Process != eProcess.MAIN ) return false;
		
		int	windex	= (int)eSprite.WINDOW;
		m_Sprite[windex].AnimPlay( (int)GameSpriteMan.eAnimFlag.CLOSE );
		m_Sprite[windex].AnimSample();
		
		ChangeProcess( eProcess.CLOSE );
		
		return true;
	}
	
	//-------------------------
	// 外部公開用
	//-------------------------
	// 機能解説
	//  入力制御
	// 引数
	//  enable
	//      true:入力有効
	// 返り値
	//  調整状態であればfalseが返ってくる
	//  無調整であれば:
	//      有効フラグが立っていた  : true
	//      有効フラグが立っていない: false
	//-------------------------
	public bool UpdateInput( bool enable = true )
	{
		// Cleared before the state check, so callers see an empty ConnectData whenever the window
		// is not in MAIN.
		m_Connect.Clear();
		if( m_Process != eProcess.MAIN ) return false;
		
		m_InputEnable		= enable;
		
		// May clear m_InputEnable and set m_Connect.m_Condition if a button is pressed or held.
		UpdateInputMain();
		
		// Records the input flag after button handling, so it is false here if a button consumed
		// the input.
		m_Connect.Set( m_InputEnable, m_Process );
		
		// True only when input was enabled on entry and a button press or hold cleared it during
		// this call. For example, enable true with the close button pressed gives true && !false,
		// so true.
		return enable && !m_InputEnable;
	}
	
	//-------------------------
	// 外部公開用
	//-------------------------
	// 機能解説
	//  外部取得用データゲッター
	//-------------------------
	public ConnectData	GetConnectData()
	{
		// Returns the same instance each time; its contents are valid only until the next
		// UpdateInput call clears them.
		return m_Connect;
	}

	//-------------------------
	// 外部公開用
	//-------------------------
	// 機能解説
	//  終了
	//-------------------------
	public void	Finish()
	{
	}
	
	//-----------------------------
	// 外部公開用
	//-----------------------------
	// 機能解説
	//   ゲームオブジェクトのアクティブを制御
	// 引数
	//  active:activeに入れる状態
	//  
	// 返り値
	//  なし
	//-----------------------------
	public void	SetActiveObject( bool active )
	{
		gameObject.SetActive( active );
	}
	//-----------------------------
	// 外部公開用
	//-----------------------------
	// 機能解説
	//   開いてる状態ならtrueを返す
	// 引数
	//  なし
	// 返り値
	//  bool:開いていたらtrue:それ以外はfalse
	//-----------------------------
	public bool IsOpen()
	{
		// OPEN, CLOSE and INIT are transitional, so they report false here and false from IsClose
		// too.
		return ( (m_Process == eProcess.MAIN) ? true : false );
	}
	
	//-----------------------------
	// 外部公開用
	//-----------------------------
	// 機能解説
	//  WAIT状態であるかどうかの取得
	// 引数
	//  なし
	// 返り値
	//  bool:閉じてたらtrue:それ以外はfalse
	//-----------------------------
	public bool IsClose()
	{
		// True only in WAIT; NULL before Init and INIT before its second frame both give false.
		return ( (m_Process == eProcess.WAIT) ? true : false );
	}
	
	//-----------------------------
	// 外部公開用
	//-----------------------------
	// 機能解説
	//  開いている場合、ボタンの表示状態を更新するようリクエスト
	//-----------------------------
	public void RequestCheckDispButton()
	{
		if( IsOpen() == true )
		{
			// Requests made in any other state are dropped, not queued.
			m_RequestCheckDispButton	= true;
		}
	}
	
	//-----------------------------
	// 外部公開用
	//-----------------------------
	// 機能解説
	//  描画レイヤーの手動セット
	//-----------------------------
	public void	SetLayer( GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.BACK )
	{
		// Needs Init to have run, since it walks every element array.
		m_InitLayer		= layer;
		for( int i=0;i<(int)eSprite.MAX;i++ )
		{
			m_Sprite[i].SetLayer( m_InitLayer );
		}
		for( int i=0;i<(int)eButton.MAX;i++ )
		{
			m_Button[i].SetLayer( m_InitLayer );
		}
		for( int i=0;i<(int)eText.MAX;i++ )
		{
			m_Text[i].gameObject.layer	= (int)m_InitLayer;
		}
		for( int i=0;i<(int)eNumber.MAX;i++ )
		{
			m_Number[i].SetLayer( (int)m_InitLayer );
		}
		for( int i=0;i<(int)eIcon.MAX;i++ )
		{
			m_Icon[i].SetLayer( (int)m_InitLayer );
		}
		for( int i=0;i<(int)eGaugeMeter.MAX;i++ )
		{
			m_GaugeMeter[i].SetLayer( (int)m_InitLayer );
		}
	}
	
	//-----------------------------
	// 外部公開用
	//-----------------------------
	// 機能解説
	//  表示を更新
	//-----------------------------
	public void	SetNewDisp()
	{
		// Uses GetUserData, so the data source follows m_DispMatch.
		GetUserData();
		ChangeDisp();
		CheckDispButton();
	}
	
	//-----------------------------
	// 外部公開用
	//-----------------------------
	// 機能解説
	//  指定した種別での表示を更新
	//-----------------------------
	public void	SetNewDispMatch( UserData.eMatch match )
	{
		// Reads the given match's data, then records it, so the per-frame refresh in UpdateMain
		// keeps showing that match until SetDispMatch changes it.
		GetUserDataMatch( match );
		ChangeDisp();
		CheckDispButton();
		SetDispMatch( match );
	}
	
	//-----------------------------
	// 外部公開用
	//-----------------------------
	// 機能解説
	//  指定した種別を表示状態として記録
	//-----------------------------
	public void	SetDispMatch( UserData.eMatch match )
	{
		// Passing UserData.eMatch.NULL returns the data source to following GameMatchMode.
		m_DispMatch	= match;
	}

	// 内部処理用
	private void UpdateInit(){
		// The first frame in INIT only sets the flag; the second frame hides everything and moves
		// to WAIT.
		if( m_InitProcess == false ){
			m_InitProcess = true;
		}else{
			ClearDraw();
			ChangeProcess( eProcess.WAIT );
		}
	}
	private void UpdateWait(){
	}
	private void UpdateOpen(){
		bool	isAnim	= false;
		int		windex	= (int)eSprite.WINDOW;
		// The window goes to MAIN on the first frame the open animation reports it is no longer
		// playing.
		isAnim			= (m_Sprite[windex].IsAnim( (int)GameSpriteMan.eAnimFlag.OPEN ) == false) ? true : false;
		
		if( isAnim == true )
		{
			ChangeProcess( eProcess.MAIN );
		}
	}
	private void UpdateMain(){
		// Data and display are refreshed every frame while open, so changes in UserData show up
		// without any call from outside.
		GetUserData();
		ChangeDisp();
		
		if( m_RequestCheckDispButton == true )
		{
			// Button visibility is rechecked only on request, not every frame.
			CheckDispButton();
			m_RequestCheckDispButton	= false;
		}
	}
	private void UpdateClose(){
		bool	isAnim	= false;
		int		windex	= (int)eSprite.WINDOW;
		isAnim			= (m_Sprite[windex].IsAnim( (int)GameSpriteMan.eAnimFlag.CLOSE ) == false) ? true : false;
		
		if( isAnim == true )
		{
			// Everything is hidden only after the close animation finishes, so the animation stays
			// visible while it plays.
			ClearDraw();
			ChangeProcess( eProcess.WAIT );
		}
	}
	
	/// <summary>
	/// Loads the data and updates the display and buttons before turning elements on, so the window
	/// never shows stale values when it opens.
	/// </summary>
	private void	SetDisp()
	{
		// UserDataクラスから値取得
		GetUserData();
		
		// 表示更新
		ChangeDisp();
		
		// 回復ボタン表示チェック
		CheckDispButton();
		
		//---------- 描画開始 ----------
		
		// スプライト
		for( int i=0;i<(int)eSprite.MAX;i++ )
		{
			m_Sprite[i].gameObject.SetActive( true );
		}

		// ボタン
		for( int i=(int)eButton.CLOSE;i<=(int)eButton.CLOSE;i++ )
		{
			// Only the close button is turned on here; CheckDispButton, called above, has already
			// set massage and rehabilitation.
			m_Button[i].SetVisible( true );
		}
		
		// テキスト
		for( int i=0;i<(int)eText.MAX;i++ )
		{
			m_Text[i].gameObject.SetActive(true);
		}
		
		// 数値
		for( int i=(int)eNumber.LASTING_NECK;i<=(int)eNumber.LASTING_LEG;i++ )
		{
			m_Number[i].SetVisible(true);
		}

		// アイコン
		{
			// Uses the same threshold as ChangeDisp: the icon shows only for hurt category 2 and
			// above.
			bool	flag	= ( (m_HurtCategory <= 1) ? false : true );
			m_Icon[ (int)eIcon.INJURY ].SetVisible( flag );
		}

		// ゲージ
		for( int i=0;i<(int)eGaugeMeter.MAX;i++ )
		{
			m_GaugeMeter[i].SetVisible(true);
		}
	}
	
	/// <summary>
	/// Hides every element. UpdateInit and UpdateClose call it just before entering WAIT.
	/// </summary>
	private void	ClearDraw()
	{
		// スプライト
		for( int i=0;i<(int)eSprite.MAX;i++ )
		{
			m_Sprite[i].gameObject.SetActive( false );
		}
		
		// ボタン
		for( int i=0;i<(int)eButton.MAX;i++ )
		{
			m_Button[i].SetVisible( false );
		}
		
		// テキスト
		for( int i=0;i<(int)eText.MAX;i++ )
		{
			m_Text[i].gameObject.SetActive( false );
		}

		// 数値
		for( int i=(int)eNumber.LASTING_NECK;i<=(int)eNumber.LASTING_LEG;i++ )
		{
			m_Number[i].SetVisible( false );
		}

		// アイコン
		for( int i=0;i<(int)eIcon.MAX;i++ )
		{
			m_Icon[i].SetVisible( false );
		}

		// ゲージ
		for( int i=0;i<(int)eGaugeMeter.MAX;i++ )
		{
			m_GaugeMeter[i].SetVisible( false );
		}
	}
	
	//-------------------------
	// 機能解説
	//  入力制御用
	//-------------------------
	private void UpdateInputMain()
	{
		// 閉じるボタン
		{
			// Buttons are checked in order close, massage, rehabilitation. Whichever is pressed or
			// held first clears m_InputEnable, so the later checks in this call are skipped.
			int	index	= (int)eButton.CLOSE;
			if( m_InputEnable == true )
			{
				if( m_Button[index].IsButton() == true )
				{
					m_InputEnable			= false;
					
					m_Connect.m_Condition	= eCondition.INPUT_CLOSE;
					
					// Close plays a different menu sound from massage and rehabilitation.
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
				}
				else if( m_Button[index].IsDown() == true )
				{
					// A button that is held but not yet released blocks input for this call
					// without setting any condition.
					m_InputEnable			= false;
				}
			}
		}
		
		// マッサージボタン
		{
			int	index	= (int)eButton.MASSAGE;
			if( m_InputEnable == true )
			{
				if( m_Button[index].IsButton() == true )
				{
					m_InputEnable			= false;
					
					m_Connect.m_Condition	= eCondition.INPUT_MASSAGE;
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
				}
				else if( m_Button[index].IsDown() == true )
				{
					m_InputEnable			= false;
				}
			}
		}
		
		// リハビリボタン
		{
			int	index	= (int)eButton.REHABILITATION;
			if( m_InputEnable == true )
			{
				if( m_Button[index].IsButton() == true )
				{
					m_InputEnable			= false;
					
					m_Connect.m_Condition	= eCondition.INPUT_REHABILITATION;
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
				}
				else if( m_Button[index].IsDown() == true )
				{
					m_InputEnable			= false;
				}
			}
		}
	}
	
	private void	ChangeProcess( eProcess process )
	{
		// Clearing m_InitProcess gives every new state a fresh first frame.
		m_Process		= process;
		m_InitProcess	= false;
	}
	
	private void	GetUserData()
	{
		// With no recorded match, the source is chosen by the current GameMatchMode; otherwise
		// GetUserDataMatch handles it.
		if( m_DispMatch == UserData.eMatch.NULL )
		{
			// Indexing with eNumber works because LASTING_NECK to LASTING_LEG equal the eParts
			// values 0 to 3.
			m_LastingPoint[(int)eNumber.LASTING_NECK]	= MonoSingleton<UserData>.instance.NeckLastingFullPoint;
			m_LastingPoint[(int)eNumber.LASTING_ARM]	= MonoSingleton<UserData>.instance.ArmLastingFullPoint;
			m_LastingPoint[(int)eNumber.LASTING_WAIST]	= MonoSingleton<UserData>.instance.WaistLastingFullPoint;
			m_LastingPoint[(int)eNumber.LASTING_LEG]	= MonoSingleton<UserData>.instance.LegLastingFullPoint;
			
			m_PartsDamage[(int)eParts.NECK]				= MonoSingleton<UserData>.instance.NeckDamage;
			m_PartsDamage[(int)eParts.ARM]				= MonoSingleton<UserData>.instance.ArmDamage;
			m_PartsDamage[(int)eParts.WAIST]			= MonoSingleton<UserData>.instance.WaistDamage;
			m_PartsDamage[(int)eParts.LEG]				= MonoSingleton<UserData>.instance.LegDamage;

			m_Guts										= MonoSingleton<UserData>.instance.MentalFullPoint;
			
			m_HurtCategory								= MonoSingleton<UserData>.instance.HurtCategory;

			int totalDamageCond							= MenuCommon.GetPlayerDamageCondition();
			// Values above 9 are clamped to 9. For example, 12 becomes 9, which selects the last
			// of the ten condition messages.
			m_TotalDamageCond							= ( totalDamageCond >= 9 ) ? 9 : totalDamageCond;

			// In TAG mode the player values just read are overwritten with the partner's values,
			// including the partner's damage condition.
			if( MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG )
			{
				// データ取得差し替え
				m_LastingPoint[(int)eNumber.LASTING_NECK]	= MonoSingleton<UserData>.instance.TagNeckLastingFullPoint;
				m_LastingPoint[(int)eNumber.LASTING_ARM]	= MonoSingleton<UserData>.instance.TagArmLastingFullPoint;
				m_LastingPoint[(int)eNumber.LASTING_WAIST]	= MonoSingleton<UserData>.instance.TagWaistLastingFullPoint;
				m_LastingPoint[(int)eNumber.LASTING_LEG]	= MonoSingleton<UserData>.instance.TagLegLastingFullPoint;
				
				m_PartsDamage[(int)eParts.NECK]				= MonoSingleton<UserData>.instance.TagNeckHp;
				m_PartsDamage[(int)eParts.ARM]				= MonoSingleton<UserData>.instance.TagArmHp;
				m_PartsDamage[(int)eParts.WAIST]			= MonoSingleton<UserData>.instance.TagWaistHp;
				m_PartsDamage[(int)eParts.LEG]				= MonoSingleton<UserData>.instance.TagLegHp;
				
				m_Guts										= MonoSingleton<UserData>.instance.TagGutsFullPoint;
				
				m_HurtCategory								= MonoSingleton<UserData>.instance.TagHurtCategory;
				
				int totalDamageCondPart						= MenuCommon.GetPartnerDamageCondition();
				m_TotalDamageCond							= ( totalDamageCondPart >= 9 ) ? 9 : totalDamageCondPart;
			}
		}
		else
		{
			GetUserDataMatch( m_DispMatch );
		}
	}
	
	//-----------------------------
	// 機能解説
	//  指定した種別での表示をUserDataから取得
	//-----------------------------
	private void	GetUserDataMatch( UserData.eMatch match )
	{
		// Same as the GetUserData branch, but the match argument, not GameMatchMode, decides
		// whether partner values replace player values.
		m_LastingPoint[(int)eNumber.LASTING_NECK]	= MonoSingleton<UserData>.instance.NeckLastingFullPoint;
		m_LastingPoint[(int)eNumber.LASTING_ARM]	= MonoSingleton<UserData>.instance.ArmLastingFullPoint;
		m_LastingPoint[(int)eNumber.LASTING_WAIST]	= MonoSingleton<UserData>.instance.WaistLastingFullPoint;
		m_LastingPoint[(int)eNumber.LASTING_LEG]	= MonoSingleton<UserData>.instance.LegLastingFullPoint;
		
		m_PartsDamage[(int)eParts.NECK]				= MonoSingleton<UserData>.instance.NeckDamage;
		m_PartsDamage[(int)eParts.ARM]				= MonoSingleton<UserData>.instance.ArmDamage;
		m_PartsDamage[(int)eParts.WAIST]			= MonoSingleton<UserData>.instance.WaistDamage;
		m_PartsDamage[(int)eParts.LEG]				= MonoSingleton<UserData>.instance.LegDamage;

		m_Guts										= MonoSingleton<UserData>.instance.MentalFullPoint;
		
		m_HurtCategory								= MonoSingleton<UserData>.instance.HurtCategory;

		int totalDamageCond							= MenuCommon.GetPlayerDamageCondition();
		m_TotalDamageCond							= ( totalDamageCond >= 9 ) ? 9 : totalDamageCond;

		// For any match other than TAG, the player values read above are kept.
		if( match == UserData.eMatch.TAG )
		{
			// データ取得差し替え
			m_LastingPoint[(int)eNumber.LASTING_NECK]	= MonoSingleton<UserData>.instance.TagNeckLastingFullPoint;
			m_LastingPoint[(int)eNumber.LASTING_ARM]	= MonoSingleton<UserData>.instance.TagArmLastingFullPoint;
			m_LastingPoint[(int)eNumber.LASTING_WAIST]	= MonoSingleton<UserData>.instance.TagWaistLastingFullPoint;
			m_LastingPoint[(int)eNumber.LASTING_LEG]	= MonoSingleton<UserData>.instance.TagLegLastingFullPoint;
			
			m_PartsDamage[(int)eParts.NECK]				= MonoSingleton<UserData>.instance.TagNeckHp;
			m_PartsDamage[(int)eParts.ARM]				= MonoSingleton<UserData>.instance.TagArmHp;
			m_PartsDamage[(int)eParts.WAIST]			= MonoSingleton<UserData>.instance.TagWaistHp;
			m_PartsDamage[(int)eParts.LEG]				= MonoSingleton<UserData>.instance.TagLegHp;
			
			m_Guts										= MonoSingleton<UserData>.instance.TagGutsFullPoint;
			
			m_HurtCategory								= MonoSingleton<UserData>.instance.TagHurtCategory;
			
			int totalDamageCondPart						= MenuCommon.GetPartnerDamageCondition();
			m_TotalDamageCond							= ( totalDamageCondPart >= 9 ) ? 9 : totalDamageCondPart;
		}
	}
	
	//-----------------------------
	// 機能解説
	//  現在の表示情報の更新
	//-----------------------------
	private void	ChangeDisp()
	{
		// スプライト
		for( int i=(int)eSprite.PARTS_DAMAGE_NECK;i<=(int)eSprite.PARTS_DAMAGE_LEG;i++ )
		{
			// Sprite indices 2 to 5 map to part indices 0 to 3 by subtracting PARTS_DAMAGE_NECK.
			Color	col	= GetPartsColor( m_PartsDamage[i-(int)eSprite.PARTS_DAMAGE_NECK] );
			m_Sprite[i].SetColor( col.r, col.g, col.b, col.a );
		}
		
		// テキスト
		{
			string[]	text	= new string[]{
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_CONDITION_PERFECT ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_CONDITION_GOOD ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_CONDITION_LIGHT_GOOD ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_CONDITION_NORMAL ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_CONDITION_LIGHT_BAD ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_CONDITION_BAD ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_CONDITION_BADEST ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_CONDITION_NECESSARY_TREATMENT ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_CONDITION_DANGER ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_CONDITION_DOCTOR_STOP ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_INJURY_LIGHT ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_INJURY_NORMAL ),
				MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_MESSAGE_INJURY_HARD ),
			};
			// Hurt category 2, 3 or 4 selects index 10, 11 or 12, the injury texts. Lower
			// categories use the clamped damage condition 0 to 9, the condition texts.
			string	comment	= ( m_HurtCategory >= 2 ) ?
								text[ 10 + (m_HurtCategory - 2) ]	:
								text[ m_TotalDamageCond ];
			m_Text[ (int)eText.COMMENT_CONDITION ].SetText( comment );
		}
		
		// 数値
		for( int i=(int)eNumber.LASTING_NECK;i<=(int)eNumber.LASTING_LEG;i++ )
		{
			// The four lasting-point numbers share their index with m_LastingPoint, as in
			// GetUserData.
			m_Number[i].ChangeDisp( m_LastingPoint[i] );
		}
		m_Number[(int)eNumber.GUTS].ChangeDisp( m_Guts );
		
		// アイコン
		if( m_HurtCategory <= 1 )	{ m_Icon[(int)eIcon.INJURY].SetVisible( false ); }
		else						{ m_Icon[(int)eIcon.INJURY].ChangeDisp( m_HurtCategory );
									  // The hurt category is passed as the icon's display value
									  // only when it is 2 or more; otherwise the icon is hidden.
									  m_Icon[(int)eIcon.INJURY].SetVisible( true ); }
		
		// ゲージ
		m_GaugeMeter[0].ChangeDisp( m_Guts, -1.0f );
	}
	
	//-----------------------------
	// 機能解説
	//  ボタン表示のチェック
	//-----------------------------
	private void	CheckDispButton()
	{
		// Injury takes priority. For example, hurt category 3 shows only rehabilitation; hurt 0
		// with condition 4 shows only massage; hurt 0 with condition 0 shows neither.
		if( m_HurtCategory >= 2 )
		{
			m_Button[ (int)eButton.REHABILITATION ].SetVisible( true );
			m_Button[ (int)eButton.MASSAGE ].SetVisible( false );
		}
		else if( m_TotalDamageCond >= 1 )
		{
			m_Button[ (int)eButton.REHABILITATION ].SetVisible( false );
			m_Button[ (int)eButton.MASSAGE ].SetVisible( true );
		}
		else
		{
			m_Button[ (int)eButton.REHABILITATION ].SetVisible( false );
			m_Button[ (int)eButton.MASSAGE ].SetVisible( false );
		}
	}
	
	//-----------------------------
	// 機能解説
	//  パーツダメージを色情報に変換
	//-----------------------------
	private Color	GetPartsColor( int damage )
	{
		// Eight colours ordered from low to high damage; the last two are the same, so every value
		// past the last threshold gets that colour.
		Color[]	col	= new Color[]
		{
			new Color(   5.0f / 255.0f, 111.0f / 255.0f, 251.0f / 255.0f, 255.0f / 255.0f ),
			new Color(  98.0f / 255.0f, 204.0f / 255.0f, 209.0f / 255.0f, 255.0f / 255.0f ),
			new Color( 140.0f / 255.0f, 210.0f / 255.0f, 109.0f / 255.0f, 255.0f / 255.0f ),
			new Color( 238.0f / 255.0f, 255.0f / 255.0f,   7.0f / 255.0f, 255.0f / 255.0f ),
			new Color( 255.0f / 255.0f, 192.0f / 255.0f,   0.0f / 255.0f, 255.0f / 255.0f ),
			new Color( 255.0f / 255.0f,  74.0f / 255.0f,   0.0f / 255.0f, 255.0f / 255.0f ),
			new Color( 255.0f / 255.0f,   0.0f / 255.0f,   0.0f / 255.0f, 255.0f / 255.0f ),
			new Color( 255.0f / 255.0f,   0.0f / 255.0f,   0.0f / 255.0f, 255.0f / 255.0f ),
		};
		// num is 7, the index of the last colour and the number of colour steps.
		int		num	= col.Length - 1;
		// 250 split into 7 steps, truncated to int: 35, 71, 107, 142, 178, 214, then 250. The loop
		// compares against the first seven entries.
		int[]	hp	= new int[]
		{
			(int)( 250.0f / num * 1.0f ),
			(int)( 250.0f / num * 2.0f ),
			(int)( 250.0f / num * 3.0f ),
			(int)( 250.0f / num * 4.0f ),
			(int)( 250.0f / num * 5.0f ),
			(int)( 250.0f / num * 6.0f ),
			(int)250,
			(int)500,
		};
		// Used when damage is above hp[6] (250), since no threshold matches then.
		Color	dest	= col[num];
		for( int i=0;i<num;i++ )
		{
			// The first threshold the value does not exceed selects the colour pair. The loop
			// stops at num-1, so col[i+1] is always in range.
			if( damage <= hp[i] )
			{
				// Each step is linear within its segment. For damage 53, i is 1: denominator 71 -
				// 35 = 36 and molecule 53 - 35 = 18 give rate 0.5, halfway between col[1] and
				// col[2]. For i 0 the segment starts at 0.
				float	denominator	= (float)( hp[i] - ((i == 0) ? 0 : hp[i-1]) );
				float	molecule	= (float)( damage - ((i == 0) ? 0 : hp[i-1]) );
				float	rate		= molecule / denominator;
				Color	diff		= ( col[i+1] - col[i] );
				// Only the colour channels are blended; alpha is taken from col[i].
				dest				= new Color( col[i].r + (diff.r * rate)
											, col[i].g + (diff.g * rate)
											, col[i].b + (diff.b * rate)
											, col[i].a );
				break;
			}
		}
		return	dest;
	}
}
