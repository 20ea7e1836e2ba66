/*
 * Builds a nine-piece framed window with one message text and steps it through open, shown and
 * closed states each frame. Init creates the nine sprites from the serialized layout asset through
 * GameSpriteMan and makes the center sprite the parent of the other eight and of the text. Init
 * also attaches the open and close clips to that center sprite. Update dispatches on m_Process:
 * Open moves WAIT to OPEN, then DISP once any open clip has finished; Close moves DISP to CLOSE,
 * then back to WAIT, hiding everything. Most public methods index m_Sprite or m_Text, which exist
 * only after Init. UpdateInput refreshes the one ConnectData instance that GetConnectData hands
 * out.
 */
using UnityEngine;


/*---------------------------------------------------------------*//*!
 * @brief	汎用ウインドウクラス。
*//*----------------------------------------------------------------*/
public class WindowCommon : MonoBehaviour {

	//============================================================
	// 定数
	//============================================================
	//ピースのサイズ.
	private const	float	PIECE_SIZE	= 32.0f;

	//ウインドウスプライトの列挙.
	private enum eSprite
	{
		/// <summary>
		/// Index 0 is the center piece; SetSize lays the indices out as [1][5][3] / [7][0][8] /
		/// [2][6][4], and MAX (9) sizes the sprite array.
		/// </summary>
		CC = 0,
		LU,
		LD,
		RU,
		RD,
		CU,
		CD,
		LC,
		RC,
		MAX,
		NULL	= -1,
	};

	//配置の列挙.
	private enum eLayout
	{
		/// <summary>
		/// START and CC share the value 0, so LU is 1 and the rest follow the same numbering as
		/// eSprite.
		/// </summary>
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
		MAX,
		NULL	= -1,
	};

	//テキストの列挙.
	private enum eText
	{
		/// <summary>
		/// MAX is 1, so m_Text holds a single GameFont, addressed by MESSAGE.
		/// </summary>
		MESSAGE	= 0,
		MAX,
	};

	//プロセスの列挙.
	public enum eProcess
	{
		/// <summary>
		/// NULL is the state before Init; Update has no case for it, so nothing runs until Init
		/// sets INIT or WAIT.
		/// </summary>
		INIT = 0,
		WAIT,
		OPEN,
		DISP,
		CLOSE,
		MAX,
		NULL	= -1,
	};

	//条件の列挙.
	public enum eCondition
	{
		CHANGE_PROCESS	= 0,
		MAX,
		NULL	= -1,
	};

	//============================================================
	// 構造体
	//============================================================

	//接続用データの構造体.
	public class	ConnectData
	{
		/// <summary>
		/// Read by other panels through GetConnectData; refreshed by UpdateInput.
		/// </summary>
		public	bool							m_InputEnable;	//入力許可（ウインドウが表示中）.
		public 	WindowCommon.eProcess			m_Process;		//プロセス状態.
		public	WindowCommon.eCondition			m_Condition;	//条件.

		//コンストラクタ.
		public ConnectData()
		{
			// Starts every field at its cleared value: false and the NULL members.
			Clear();
		} // ConnectData()

		//接続用データのクリア.
		public void Clear()
		{
			m_InputEnable	= false;
			m_Process		= eProcess.NULL;
			m_Condition		= eCondition.NULL;
		} // Clear()

		//接続用データの設定.
		public void Set( bool input, WindowCommon.eProcess proc )
		{
			// m_Condition is left untouched, so after UpdateInput it keeps the NULL set by Clear.
			m_InputEnable	= input;
			m_Process		= proc;
		}
	}; // class ConnectData


	//============================================================
	// コンポーネントの参照
	//============================================================

	//SpriteLayoutTextのTextAsset.
	[SerializeField]
	private TextAsset			m_SpriteLayout	= null;


	//============================================================
	// インスタンス変数
	//============================================================

	//ウインドウのルートオブジェクト(GUI).
	private GameObject			m_Gui	= null;

	//GameSpriteManの初期化データ.
	private GameSpriteMan.SpriteInit[]			m_SpriteInit			= null;

	//ウインドウ内のスプライト.
	private GameSprite2D[]						m_Sprite				= null;

	//GameSpriteManの初期化データ.
	private GameSpriteMan.SpriteInit[]			m_BtnSpriteInit		= null;

	//ウインドウ内の入力ボタン.
	private GameButton[]						m_Button				= null;

	//ウインドウ内のテキスト.
	private GameFont[]							m_Text					= null;

	//ウインドウ開始のアニメ
	private AnimationClip 		m_AnimeOpen		= null;
	
	//ウインドウ終了のアニメ
	private AnimationClip 		m_AnimeClose	= null;

	//スプライトレイヤ.
	private GameSpriteMan.eLayer				m_Layer				= GameSpriteMan.eLayer.FRONT;

	//スプライトの深度.
	private float								m_Depth				= -1.0f;

	//入力が有効かどうか.
	private	bool								m_InputEnable		= false;

	//ウインドウサイズ.
	private Vector2								m_WindowSize		= Vector2.zero;


	//============================================================
	// ローカル変数(step系で使わないもの)
	//============================================================

	//プロセスの状態.
	private eProcess			m_Process 		= eProcess.NULL;

	//初期化の処理が終わったかどうか.
	private	bool				m_InitProcess	= false;

	//再利用する接続用のデータ.
	private	ConnectData			m_Connect		= new ConnectData();



	//============================================================
	// MonoBehaviour継承メソッド
	//============================================================

	//------------------------------------------------------------
	/*!
	 * @brief	インスタンスが初期化された時に呼ばれるメソッド。
	*/
	//------------------------------------------------------------
	private void Awake()
	{
		//アニメ情報のクリア.
		m_AnimeOpen		= null;
		m_AnimeClose	= null;

		//設定のクリア.
		m_Layer			= GameSpriteMan.eLayer.FRONT;
		m_Depth			= -1.0f;
		m_InputEnable	= false;
		m_WindowSize	= Vector2.zero;

		//内部変数のクリア.
		m_Process		= eProcess.NULL;
		m_InitProcess	= false;

		// One instance for the component's lifetime; GetConnectData always returns this same
		// object.
		m_Connect		= new ConnectData();

		//ウインドウのルートオブジェクト.
		m_Gui	= new GameObject( "GUI" );
		// Init creates every window sprite under this object, so they follow this component's
		// transform and active state.
		m_Gui.transform.parent	= transform;
	} // Awake()


	//------------------------------------------------------------
	/*!
	 * @brief	MonoBehaviour経由でＵＰＤＡＴＥ処理.
	*/
	//------------------------------------------------------------
	private void Update()
	{
		// States with no case (NULL, MAX) leave the window idle.
		switch ( m_Process ) {
			case eProcess.INIT:		UpdateInit();		break;
			case eProcess.WAIT:		UpdateWait();		break;
			case eProcess.OPEN:		UpdateOpen();		break;
			case eProcess.DISP:		UpdateDisp();		break;
			case eProcess.CLOSE:	UpdateClose();		break;
		} //switch
	} // Update()



	//============================================================
	// インスタンスメソッド
	//============================================================

	//------------------------------------------------------------
	/*!
	 * @brief	ウインドウの初期化処理
	 * @param [in]	open	true/false : 開いた状態で初期化 true or 待機状態 false.
	*/
	//------------------------------------------------------------
	public void	Init( GameSpriteMan.eLayer layer, bool open=true,
							  AnimationClip openAnime=null, AnimationClip closeAnime=null,
							  float depth=-1.0f )
	{
		//設定の保存.
		m_Layer			= layer;
		// Only applied when at least 1.0 (see the loop below); the default -1 keeps the depth from
		// the layout asset.
		m_Depth			= depth;
		m_AnimeOpen		= openAnime;
		m_AnimeClose	= closeAnime;

		//ウインドウ部分.
		m_Sprite	= new GameSprite2D[ (int)eSprite.MAX ];

		// Reads one init entry per eSprite member, so the layout asset must describe nine pieces
		// in eSprite order.
		m_SpriteInit= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout, (int)eSprite.MAX );

		for ( int i = 0; i < (int)eSprite.MAX; i++ ) {
			int num	= (int)i;

			if ( m_Depth >= 1.0f ) {
				m_SpriteInit[num].m_Depth	= m_Depth;
			} //if

			//スプライト初期化.
			m_Sprite[i]	= MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[num], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetLayer( m_Layer );
		} //for

		// Slot 0 holds the open clip and slot 3 the close clip; Open/UpdateOpen use index 0 and
		// Close/UpdateClose use index 3, so these positions must stay in step.
		AnimationClip[] anim = new AnimationClip[ 5 ];
		{
			anim[0]	= m_AnimeOpen;
			anim[1]	= null;
			anim[2]	= null;
			anim[3]	= m_AnimeClose;
			anim[4]	= null;

		}
		// Only the center sprite is animated; the other pieces and the text are parented to it
		// below, so they move and scale with it.
		MonoSingleton<GameSpriteMan>.instance.InitAnimation( m_Sprite[0], anim );

		//デフォルトサイズの設定.
		SetSize( 256.0f, 256.0f );


		//ウインドウテキスト.
		m_Text	= new GameFont[ (int)eText.MAX ];

		// Each text starts with an empty string and hidden; SetDisp shows it and Open fills it.
		for ( int i = 0; i < (int)eText.MAX; i++ ) {
			//フォント作成.
			m_Text[i]	= MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f
																		, "", (Transform)null );
			m_Text[i].SetSize( 0.6f );
			m_Text[i].SetLineSpacing( 0.7f );
			m_Text[i].SetAnchor( TextAnchor.MiddleCenter );
			m_Text[i].SetVisible( false );
			m_Text[i].gameObject.layer	= (int)m_Layer;
			m_Text[i].transform.parent	= m_Sprite[0].transform;
			// Sits at the center sprite's origin, offset -1 on local z relative to it.
			m_Text[i].transform.localPosition	= new Vector3( 0.0f, 0.0f, -1.0f );
			m_Text[i].transform.localScale		= Vector3.one;
			m_Text[i].transform.name	= "WINDOW_MESSAGE";
		} //for

		//スプライトの親設定.
		Transform parent	= m_Sprite[0].transform;
					// SetSize above has already placed the pieces; from here on they ride on the
					// center sprite's transform.
					m_Sprite[1].transform.parent	= parent;
					m_Sprite[2].transform.parent	= parent;
					m_Sprite[3].transform.parent	= parent;
					m_Sprite[4].transform.parent	= parent;
					m_Sprite[5].transform.parent	= parent;
					m_Sprite[6].transform.parent	= parent;
					m_Sprite[7].transform.parent	= parent;
					m_Sprite[8].transform.parent	= parent;

		//ウインドウを開いた状態で初期化.
		if ( open ) {
			// Open refuses any state but WAIT, so WAIT is set first; Open then advances to OPEN.
			m_Process	= eProcess.WAIT;
			Open();
		} else {
			// UpdateInit only marks the first frame and hides the pieces on the second, so Open
			// fails until two Updates have run.
			m_Process	= eProcess.INIT;
		} //if
	} // Init()


	//------------------------------------------------------------
	/*!
	 * @brief	ウインドウを開く処理.
	 * @return true / falseを返します。
	*/
	//------------------------------------------------------------
	public bool	Open( string text="", bool anim=true )
	{
		// Returns false while initializing, opening, shown or closing; Init must have set WAIT
		// first.
		if ( m_Process != eProcess.WAIT )	return false;

		//表示に変更.
		SetDisp();

		int	num	= (int)eText.MESSAGE;
		// Replaced on every open; ClearDraw empties it on close.
		m_Text[num].SetText( text );

		//アニメを設定してれば、再生する.
		if ( m_AnimeOpen != null ) {
			if ( anim ) {
				// Slot 0 of the clip array set up in Init, i.e. the open clip.
				m_Sprite[0].AnimPlay( 0 );
				m_Sprite[0].AnimSample();
			}
		} //if

		// Set even when no clip plays; UpdateOpen then moves to DISP on the next Update.
		m_Process	= eProcess.OPEN;

		return true;
	} // Open()


	//------------------------------------------------------------
	/*!
	 * @brief	ウインドウを閉じる処理.
	 * @return true / falseを返します。
	*/
	//------------------------------------------------------------
	public bool	Close( bool anim=true )
	{
		// A Close during OPEN returns false, so the caller must wait for IsOpen.
		if ( m_Process != eProcess.DISP )	return false;

		//アニメを設定してれば、再生する.
		if ( m_AnimeClose != null ) {
			if ( anim ) {
				// Slot 3 of the clip array, i.e. the close clip.
				m_Sprite[0].AnimPlay( 3 );
				m_Sprite[0].AnimSample();
			}
		} //if

		m_Process	= eProcess.CLOSE;

		return true;
	} // Close()


	//------------------------------------------------------------
	/*!
	 * @brief	入力操作の処理を更新する。とりあえず入力のOn/Offのみ.
	 * @param [in]	enable	true / falseを指定します。ウインドウ外をタップしたとかにも使う.
	 * @return true / falseを返します。ウインドウ外をタップすると、trueが返る
	*/
	//------------------------------------------------------------
	public bool	UpdateInput( bool enable=true )
	{
		//接続用データのクリア.
		m_Connect.Clear();

		// The clear above runs before this check, so outside DISP GetConnectData reports input
		// false and process NULL.
		if ( m_Process != eProcess.DISP )	return false;

		//入力状態の設定.
		m_InputEnable	= enable;

		//入力状態での動作.
		UpdateInputDisp();

		//接続用データの設定.
		m_Connect.Set( m_InputEnable, m_Process );

		// True only when input was requested and UpdateInputDisp turned m_InputEnable off.
		return ( enable && !m_InputEnable );
	} // UpdateInput()


	//------------------------------------------------------------
	/*!
	 * @brief	外部パネルの接続情報.
	*/
	//------------------------------------------------------------
	public ConnectData	GetConnectData()
	{
		// Same object each call; callers see the values written by the latest UpdateInput.
		return m_Connect;
	} // GetConnectData()


	//------------------------------------------------------------
	/*!
	 * @brief	ウインドウの終了処理.
	*/
	//------------------------------------------------------------
	public void	Finish()
	{
	} // Finish()


	//------------------------------------------------------------
	/*!
	 * @brief	ウインドウの表示状態の変更.
	 * @param [in]	active	[out]true/false : ウインドウの表示 true:すぐに見える false:

		＜注意＞SetActive(true)を呼ぶ＝UpdateInit()が動いて、下のボタンが表示されてしまう.
				一度表示してから、CLOSEで見えない位置に行ってしまうだけなので、下のボタンが反応してしまう.
	*/
	//------------------------------------------------------------
	public void	SetActiveObject( bool active )
	{
		// Deactivating also stops Update, so the state machine pauses in its current state.
		gameObject.SetActive( active );
	} // SetActiveObject()


	//------------------------------------------------------------
	/*!
	 * @brief	設定座標(座標はコンポーネントの外部から設定するためのメソッド)
	 * @param [in]	x	[out] : 座標
	 * @param [in]	y	[out] : 座標
	 * @param [in]	z	[out] : 座標
	*/
	//------------------------------------------------------------
	public void	SetPosition( float x, float y, float z=-1.0f )
	{
		// Any negative z, including the default -1, keeps the center sprite's current z.
		z	= ( z < 0.0f )	? m_Sprite[0].transform.localPosition.z
							: z;

		m_Sprite[0].SetPosition( x, y, z );
	} // SetPosition()


	//------------------------------------------------------------
	/*!
	 * @brief	ウインドウサイズの設定.
	 * @param [in]	width			[out] : ウインドウ外側のサイズ.
	 * @param [in]	height			[out] : ウインドウ外側のサイズ.
	*/
	//------------------------------------------------------------
	public void	SetSize( float width, float height )
	{
		// Read before resizing so the pieces are laid out around the window's current center.
		Vector2	pos		= m_Sprite[0].GetPosition();

		//ピース2つ分が最小サイズ.
		float	min_size= PIECE_SIZE * 2.0f;
		// Clamped to two pieces (64); e.g. a width of 40 becomes 64, leaving a zero-width middle
		// column.
		width			= ( width < min_size )	? min_size:width;
		height			= ( height < min_size )	? min_size:height;

		// Stores the clamped outer size, which GetSize returns.
		m_WindowSize	= new Vector2( width, height );

		//スプライトサイズの計算.
		float	width_s		= width - min_size;
		float	height_s	= height - min_size;

		//スケール値の戻し.
		for ( int i = 0; i < (int)eSprite.MAX; i++ ) {
			// Resets any scale a clip left behind, so the vertex sizes below are the sizes shown.
			m_Sprite[i].transform.localScale	= Vector3.one;
		} //for

		//ピースサイズの計算.
		//[1][5][3]
		//[7][0][8]
		//[2][6][4]
		m_Sprite[1].SetVertices( PIECE_SIZE, PIECE_SIZE, true );
		// Edges stretch between the 32-unit corners: for width 256, width_s is 192, so this piece
		// is 192 by 32.
		m_Sprite[5].SetVertices( width_s, PIECE_SIZE, true );
		m_Sprite[3].SetVertices( PIECE_SIZE, PIECE_SIZE, true );
		m_Sprite[7].SetVertices( PIECE_SIZE, height_s, true );
		m_Sprite[0].SetVertices( width_s, height_s, true );
		m_Sprite[8].SetVertices( PIECE_SIZE, height_s, true );
		m_Sprite[2].SetVertices( PIECE_SIZE, PIECE_SIZE, true );
		m_Sprite[6].SetVertices( width_s, PIECE_SIZE, true );
		m_Sprite[4].SetVertices( PIECE_SIZE, PIECE_SIZE, true );

		// Distance from center to a corner's center: for width 256, 192*0.5+16 = 112.
		float	w	= width_s * 0.5f + (PIECE_SIZE/2.0f);
		float	h	= height_s * 0.5f + (PIECE_SIZE/2.0f);
		float	z	= m_Sprite[0].transform.localPosition.z;

		//微調整用
		float	fine= 2.0f;
		// fine pulls each outer piece 2 units inward; for width 256 the left column sits at
		// pos.x-110 instead of pos.x-112.
		m_Sprite[1].SetPosition( new Vector3( pos.x - w + fine, pos.y - h + fine, z ) );
		m_Sprite[5].SetPosition( new Vector3( pos.x           , pos.y - h + fine, z ) );
		m_Sprite[3].SetPosition( new Vector3( pos.x + w - fine, pos.y - h + fine, z ) );
		m_Sprite[7].SetPosition( new Vector3( pos.x - w + fine, pos.y           , z ) );
		m_Sprite[0].SetPosition( new Vector3( pos.x           , pos.y           , z ) );
		m_Sprite[8].SetPosition( new Vector3( pos.x + w - fine, pos.y           , z ) );
		m_Sprite[2].SetPosition( new Vector3( pos.x - w + fine, pos.y + h - fine, z ) );
		m_Sprite[6].SetPosition( new Vector3( pos.x           , pos.y + h - fine, z ) );
		m_Sprite[4].SetPosition( new Vector3( pos.x + w - fine, pos.y + h - fine, z ) );
	} // SetSize()


	//------------------------------------------------------------
	/*!
	 * @brief	ウインドウサイズの取得.
	*/
	//------------------------------------------------------------
	public Vector2	GetSize()
	{
		return m_WindowSize;
	} // GetSize()


	//------------------------------------------------------------
	/*!
	 * @brief	ウインドウが開いたかどうか
	 * @return true / falseを返します。
	*/
	//------------------------------------------------------------
	public bool	IsOpen()
	{
		// False during OPEN, so callers wait for the open clip to finish before Close is accepted.
		return ( m_Process == eProcess.DISP ) ? true : false;
	} // IsOpen()


	//------------------------------------------------------------
	/*!
	 * @brief	ウインドウが閉じたかどうか
	 * @return true / falseを返します。
	*/
	//------------------------------------------------------------
	public bool	IsClose()
	{
		// True only in WAIT; INIT, OPEN, DISP and CLOSE all return false.
		return ( m_Process == eProcess.WAIT ) ? true : false;
	} // IsClose()


	//------------------------------------------------------------
	/*!
	 * @brief	ウインドウのRootであるTransformの取得
	*/
	//------------------------------------------------------------
	public Transform	GetRootTransform()
	{
		// The center sprite parents all other pieces and the text, so moving it moves the whole
		// window.
		return m_Sprite[0].transform;
	} // GetRootTransform()


	//------------------------------------------------------------
	/*!
	 * @brief	表示レイヤーの設定.
	 * @param [in]	layer	レイヤー.
	*/
	//------------------------------------------------------------
	public void	SetLayer( GameSpriteMan.eLayer layer )
	{
		//設定の保存.
		m_Layer	= layer;

		//ウインドウ部分.
		for ( int i = 0; i < (int)eSprite.MAX; i++ ) {
			// Applies the new layer to every sprite.
			m_Sprite[i].SetLayer( m_Layer );
		} //for

		//テキスト.
		for ( int i = 0; i < (int)eText.MAX; i++ ) {
			// Applies the new layer to the text objects.
			m_Text[i].gameObject.layer	= (int)m_Layer;
		} //for
	} // SetLayer()



	//============================================================
	// 内部メソッド
	//============================================================

	//------------------------------------------------------------
	/*!
	 * @brief	eProcess.INIT用 UPDATEメソッド
	*/
	//------------------------------------------------------------
	private void UpdateInit()
	{
		//二回目以降.
		if ( m_InitProcess ) {
			//あぼーん.
			ClearDraw();
			// Second and later calls hide everything and make the window ready for Open.
			m_Process	= eProcess.WAIT;
			return;
		}//if

		//一度は初期化.
		m_InitProcess	= true;
	} // UpdateInit()


	//------------------------------------------------------------
	/*!
	 * @brief	eProcess.WAIT用 UPDATEメソッド
	*/
	//------------------------------------------------------------
	private void UpdateWait()
	{
	} // UpdateWait()


	//------------------------------------------------------------
	/*!
	 * @brief	eProcess.OPEN用 UPDATEメソッド
	*/
	//------------------------------------------------------------
	private void UpdateOpen()
	{
		//OPENビジュアル.
		bool	is_anim	= true;
		if ( m_AnimeOpen != null ) {
			// Stays in OPEN while clip 0 still plays; with no open clip the window reaches DISP on
			// the first Update after Open.
			is_anim	= ( m_Sprite[0].IsAnim( 0 ) ) ? false : true;
		}

		//変更.
		if ( is_anim ) {
			m_Process	= eProcess.DISP;
		}
	} // UpdateOpen()


	//------------------------------------------------------------
	/*!
	 * @brief	eProcess.DISP用 UPDATEメソッド
	*/
	//------------------------------------------------------------
	private void UpdateDisp()
	{
	} // UpdateDisp()


	//------------------------------------------------------------
	/*!
	 * @brief	eProcess.CLOSE用 UPDATEメソッド
	*/
	//------------------------------------------------------------
	private void UpdateClose()
	{
		//CLOSEビジュアル.
		bool	is_anim	= true;
		if ( m_AnimeClose != null ) {
			// Waits while clip 3 plays; with no close clip, hiding happens on the first Update
			// after Close.
			is_anim	= ( m_Sprite[0].IsAnim( 3 ) ) ? false : true;
		}

		//変更.
		if ( is_anim ) {
			// Hides all pieces and clears the message.
			ClearDraw();

			for ( int i = 0; i < (int)eSprite.MAX; i++ ) {
				// Undoes any scale the close clip left, so the next Open starts from full size.
				m_Sprite[i].transform.localScale	= Vector3.one;
			} //for

			// Back in WAIT, so Open is accepted again and IsClose reports true.
			m_Process	= eProcess.WAIT;
		}
	} // UpdateClose()


	//------------------------------------------------------------
	/*!
	 * @brief	描画処理:表示処理.
	*/
	//------------------------------------------------------------
	private void SetDisp()
	{
		//ウインドウ部分.
		for ( int i = 0; i < (int)eSprite.MAX; i++ ) {
			// Reactivates the pieces that ClearDraw switched off.
			m_Sprite[i].gameObject.SetActive( true );
		} //for

		//テキスト.
		for ( int i = 0; i < (int)eText.MAX; i++ ) {
			// Makes each text visible again.
			m_Text[i].SetVisible( true );
		} //for
	} // SetDisp()


	//------------------------------------------------------------
	/*!
	 * @brief	描画処理:クリア.
	*/
	//------------------------------------------------------------
	private void ClearDraw()
	{
		//ウインドウ部分.
		for ( int i = 0; i < (int)eSprite.MAX; i++ ) {
			// Deactivates the piece objects rather than only hiding their renderers.
			m_Sprite[i].gameObject.SetActive( false );
		} //for

		//テキスト.
		for ( int i = 0; i < (int)eText.MAX; i++ ) {
			// Empties the text so the next Open starts with only its own message.
			m_Text[i].SetText( string.Empty );
			m_Text[i].SetVisible( false );
		} //for
	} // ClearDraw()


	//------------------------------------------------------------
	/*!
	 * @brief	入力OK状態の時の処理
	*/
	//------------------------------------------------------------
	private void UpdateInputDisp()
	{
	} // UpdateInputDisp()


} // WindowCommon
