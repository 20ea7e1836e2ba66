using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BannerButtonPickupPhoto : MonoBehaviour
{
#if true // クラス定義

	//生成物
	private GameObject	m_Gui = null;
	private GameObject	m_Btn = null;

	//生成物Sprite
	[SerializeField]
	private TextAsset						m_SpriteLayout;
	private GameSpriteMan.SpriteInit[]	m_SpriteInitBase = null;
	private GameSpriteMan.SpriteInit[]	m_SpriteInit = null;
	private GameSprite2D[] 				m_Sprite;

	//生成物Btn
	[SerializeField]
	private TextAsset							m_BtnSpriteLayout;
	private GameSpriteMan.SpriteInit[]		m_BtnSpriteInitBase	= null;
	private GameSpriteMan.SpriteInit[]		m_BtnSpriteInit		= null;
	private GameButton[]					m_Button			= null;

	//生成物Text
	private Vector3[]						m_TextInitBase	= null;
	private GameFont[]						m_Text			= null;

	private GameSprite2D[] 					m_SpritePageFrame;

	//Winddow
	[SerializeField]
	private GameObject						m_WindowCamera3Prefab;
	private Camera							m_WindowCamera3 = null;

	//レイアウト定義
	private enum eLayout
	{
		START = 0,

		PLATE_BANNER_L = START,
		PLATE_BANNER_C,
		PLATE_BANNER_R,
		FRAME_BANNER,
		MARK_PAGE_SELECT,
		LAYOUT_FRAME_PAGE,

		MAX,
		NULL = -1,
	};

	//スプライト定義
	private enum eSprite
	{
		PLATE_BANNER_L = 0,
		PLATE_BANNER_C,
		PLATE_BANNER_R,
		FRAME_BANNER,
		MARK_PAGE_SELECT,

		MAX,
		NULL = -1,
	};

	//テキスト定義
	private enum eText
	{
		ITEM_NAME = 0,
		ITEM_EXPLAIN,

		MAX,
		NULL = -1,
	};

	//ボタン定義
	private enum eButton
	{
		SELECT_BANNER = 0,
		CHANGE_BANNER_L,
		CHANGE_BANNER_R,

		MAX,
		NULL = -1,
	};
#endif // クラス定義

	//基本
	private int									m_DispID;
	private GameSpriteMan.eLayer				m_InitLayer;
	private Vector2								m_DispPosition;
	private Vector2								m_DispCenterDist;

	//状態
	private int									m_SelectPage;
	private int									m_MaxPageNum;
	private int[]								m_PageIDList;
	private int[]								m_ItemIDList;
	private MenuServerDataMan.eItemKind[]		m_ItemKindList;
	private string[]							m_PreExplainList;
	private string[]							m_PostExplainList;
	private bool								m_InitializeFlag;
	private bool								m_DisableChangeTimerFlag;
	private float								m_DisableChangeDelayTime;
	private float								m_ChangeTimer;
	private const float							PAGE_FRAME_MOVE_X		= 40;
	private const float							CHANGE_AUTO_BANNER_TIME	= 7;
	private const float							CANCEL_ON_BANNER_DIST	= 20;
	private const float							FINISH_AUTO_MOVE_DIST	= 2;
	private const float							BANNER_NEXT_MOVE_DIST_RATE = 0.3f;
	private const float							CHANGE_MOVE_TIME		= 0.2f;
	private const float							RETURN_MOVE_RATE		= 0.5f;
	private const float							RETURN_MOVE_RATE_SPEED	= 0.1f;

	private int									m_AddNextPage;
	private bool								m_InputEnable;
	private bool								m_DisableInput;

	private	eTask								m_Task;
	private bool								m_InitTaskFlag;
	private bool								m_InputOnBannerFlag;
	private Vector3								m_FirstInputOnPos;
	private Vector3								m_FirstInputCancelPos;
	private float								m_MoveBannerX;
	private int									m_MoveDragCount;

	private eProcess							m_Process;

#if true // 公開定義

	//状態取得
	public enum eCondition
	{
		CHANGE_PROCESS = 0,
		INPUT_BUTTON,

		MAX,
		NULL = -1,
	};

	//入力定義
	public enum eInput
	{
		SELECT_OK = 0,
		SELECT_CANCEL,

		MAX,
		NULL = -1,
	};

	//プロセス定義
	public enum eProcess
	{

		WAIT = 0,
		
		SELECT,
		
		MAX,
		NULL = -1,
	};

	// 他クラス接続用
	public class ConnectData
	{
		public bool m_InputEnable;					//入力可能か

		public eProcess		m_Process;				//プロセス
		public eCondition	m_Condition;			//状態

		public eInput		m_Input;				//入力種別
		public int			m_SelectBannerIndex;	//データ配列のインデックス            

		// 生成
		public ConnectData()
		{
			Clear();
			m_Input = eInput.NULL;
			m_SelectBannerIndex = -1;
		}

		// 初期化
		public void Clear()
		{
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
		}

		// 設定
		public void Set( bool input, eProcess proc )
		{
			m_InputEnable = input;
			m_Process = proc;
		}
	};
#endif // 公開定義

#if true // 内部定義

	private ConnectData m_Connect;	//外部接続用

#endif // 内部定義

	void Awake()
	{
		m_DispID					= -1;
		m_InitLayer					= GameSpriteMan.eLayer.FRONT;
		m_DispPosition				= Vector2.zero;
		m_DispCenterDist			= Vector2.zero;
		m_SelectPage				= 0;
		m_MaxPageNum				= 0;
		m_PageIDList				= null;
		m_ItemIDList				= null;
		m_ItemKindList				= null;
		m_PreExplainList			= null;
		m_PostExplainList			= null;
		m_InitializeFlag			= false;
		m_DisableChangeTimerFlag	= false;
		m_DisableChangeDelayTime	= 0;
		m_ChangeTimer				= 0;
		m_AddNextPage				= 0;
		m_InputEnable				= false;
		m_DisableInput				= false;
		m_Task						= eTask.INPUT;
		m_InitTaskFlag				= false;
		m_InputOnBannerFlag			= false;
		m_FirstInputOnPos			= Vector3.zero;
		m_FirstInputCancelPos		= Vector3.zero;
		m_MoveBannerX				= 0;
		m_MoveDragCount				= 0;
		m_Process					= eProcess.NULL;
		m_Connect					= new ConnectData();

		m_Gui = new GameObject( "GUI" );
		m_Gui.transform.parent = this.transform;

		m_Btn = new GameObject( "BTN" );
		m_Btn.transform.parent = this.transform;
	}

	void Update()
	{
		switch( m_Process ){
		case eProcess.SELECT:	UpdateSelect();	break;

		}
	}

	public void Init( int dispID, int[] pictureIDList, int[] itemIDList, MenuServerDataMan.eItemKind[] itemKindList, string[] preExplainList, string[] postExplainList, Vector2 dispPos, GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.FRONT )
    {
		int maxCount = pictureIDList.Length;
		if( maxCount <= 0 ){
			maxCount = 1;
			pictureIDList = new int[maxCount];
			itemIDList = new int[maxCount];
			itemKindList = new MenuServerDataMan.eItemKind[maxCount];
			preExplainList = new string[maxCount];
			postExplainList = new string[maxCount];
			pictureIDList[0] = 1;
			itemIDList[0] = 1;
			itemKindList[0] = MenuServerDataMan.eItemKind.TECHNIC;
			preExplainList[0] = string.Empty;
			postExplainList[0] = string.Empty;
		}

		m_DispID				= dispID;
		m_InitLayer				= layer;
		m_DispPosition			= dispPos;
		m_DispCenterDist		= new Vector2( m_DispPosition.x-480, m_DispPosition.y-320 );

		m_SelectPage			= 0;
		m_MaxPageNum			= maxCount;
		m_PageIDList			= new int[m_MaxPageNum];
		m_ItemIDList			= new int[m_MaxPageNum];
		m_ItemKindList			= new MenuServerDataMan.eItemKind[m_MaxPageNum];
		m_PreExplainList		= new string[m_MaxPageNum];
		m_PostExplainList		= new string[m_MaxPageNum];

		for( int i=0; i<maxCount; i++ ){
			m_PageIDList[i] = pictureIDList[i];
			m_ItemIDList[i] = itemIDList[i];
			m_ItemKindList[i] = itemKindList[i];
			m_PreExplainList[i] = preExplainList[i];
			m_PostExplainList[i] = postExplainList[i];
		}

		//Sprite初期化パラメータ
		this.m_SpriteInitBase	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( this.m_SpriteLayout, (int)eLayout.MAX );
		this.m_SpriteInit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( this.m_SpriteLayout, (int)eLayout.MAX );
        for( int i=0; i<(int)eLayout.MAX; i++ ) {
			m_SpriteInit[i].m_Rect.x	= m_SpriteInitBase[i].m_Rect.x + m_DispCenterDist.x;
			m_SpriteInit[i].m_Rect.y	= m_SpriteInitBase[i].m_Rect.y + m_DispCenterDist.y;
        }

		//Spriteクラス生成
		this.m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for( int i=0; i<(int)eSprite.MAX; i++ ){
			int initParamIndex = (int)eLayout.PLATE_BANNER_L+i;
            this.m_Sprite[i]					= MonoSingleton<GameSpriteMan>.instance.Create( this.m_SpriteInit[initParamIndex], GameSpriteMan.eOriginMode.CENTER, this.m_Gui.transform );
            this.m_Sprite[i].SetLayer( m_InitLayer );
		}

		this.m_Sprite[(int)eSprite.PLATE_BANNER_L].SetLayer( GameSpriteMan.eLayer.WINDOW_3 ); 
		this.m_Sprite[(int)eSprite.PLATE_BANNER_C].SetLayer( GameSpriteMan.eLayer.WINDOW_3 ); 
		this.m_Sprite[(int)eSprite.PLATE_BANNER_R].SetLayer( GameSpriteMan.eLayer.WINDOW_3 ); 

		//Button初期化パラメータ
		this.m_BtnSpriteInitBase = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( this.m_BtnSpriteLayout );
		this.m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( this.m_BtnSpriteLayout );
		for( int i=0, max=this.m_BtnSpriteInit.Length; i<max; i++ ) {
			this.m_BtnSpriteInit[i].m_Rect.x	= m_BtnSpriteInitBase[i].m_Rect.x + m_DispCenterDist.x;
			this.m_BtnSpriteInit[i].m_Rect.y	= m_BtnSpriteInitBase[i].m_Rect.y + m_DispCenterDist.y;
		}

        //ボタンクラス生成
		int[] checkBoxSpriteNum = { 1, 1, 1 };
		int addSpriteIndex = 0;
		this.m_Button = new GameButton[(int)eButton.MAX];
		for( int i=0; i<(int)eButton.MAX; i++ ){

            // 指定したSpirteIDに連番でSpriteが入っているとする
            this.m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create( ref this.m_BtnSpriteInit, checkBoxSpriteNum[i]+1, addSpriteIndex, this.m_Btn.transform );
            this.m_Button[i].SetLayer( m_InitLayer );
			addSpriteIndex += checkBoxSpriteNum[i]+1;
		}

		//Text生成パラメータ
		const string		CHARA_NAME_STR = "";
		const string		HEADER_STR = "";
        this.m_Text = new GameFont[(int)eText.MAX];
        this.m_TextInitBase = new Vector3[(int)eText.MAX];
        MenuCommon.InitTextParam[] initTextParam = new MenuCommon.InitTextParam[(int)eText.MAX]
        {
            new MenuCommon.InitTextParam(
                true,
                new Vector3(480,460,20.5f),
                0.5f,
                0.7f,
                TextAnchor.MiddleCenter,
                this.m_InitLayer,
                HEADER_STR,
                GameFontMan.eFontType.JAPANESE,
                numberPool : 0
            ),
            new MenuCommon.InitTextParam(
                true,
                new Vector3(480,480,20.5f),
                0.5f,
                0.7f,
                TextAnchor.MiddleCenter,
                this.m_InitLayer,
                HEADER_STR,
                GameFontMan.eFontType.JAPANESE,
                numberPool : 0
            ),
        };

		for (int i=0, max=initTextParam.Length; i<max; i++ ){
			m_TextInitBase[i] = initTextParam[i].m_Position;
			initTextParam[i].m_Position.x += m_DispCenterDist.x;
			initTextParam[i].m_Position.y += m_DispCenterDist.y;
		}

        //Textクラス生成
        for( int i=0; i<(int)eText.MAX; i++ )
        {
            Vector2 pos = initTextParam[i].m_Position;
            this.m_Text[i] = MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, pos.x, pos.y, CHARA_NAME_STR );
            this.m_Text[i].SetSize( initTextParam[i].m_Size );
            this.m_Text[i].SetVisible( initTextParam[i].m_Visible );
            this.m_Text[i].SetLineSpacing( initTextParam[i].m_LineSpace );
            this.m_Text[i].SetAnchor( initTextParam[i].m_Anchor );
            this.m_Text[i].gameObject.layer = (int)initTextParam[i].m_Layer;
            this.m_Text[i].transform.parent = this.m_Gui.transform;
            this.m_Text[i].transform.localScale = Vector3.one;
			MenuCommon.SetGameObjectPosZ( this.m_Text[i].transform, initTextParam[i].m_Position.z );
			this.m_Text[i].transform.name = "GAME_FONT_" + (eText)i;
        }

		//2D生成
		if( this.m_MaxPageNum >= 1 ){
			this.m_SpritePageFrame = new GameSprite2D[this.m_MaxPageNum];
			for( int i=0; i<m_MaxPageNum; i++ ){
				int initParamIndex = (int)eLayout.LAYOUT_FRAME_PAGE;
				GameSpriteMan.SpriteInit init = new GameSpriteMan.SpriteInit( this.m_SpriteInit[initParamIndex] );
				float basePosX	= (PAGE_FRAME_MOVE_X*0.5f)*(m_MaxPageNum-1);
				init.m_Rect.x	= init.m_Rect.x-basePosX;
				float addPosX	= PAGE_FRAME_MOVE_X*i;
				init.m_Rect.x	= init.m_Rect.x+addPosX;

				m_SpritePageFrame[i]	= MonoSingleton<GameSpriteMan>.instance.Create( init, GameSpriteMan.eOriginMode.CENTER, this.m_Gui.transform );
				m_SpritePageFrame[i].SetLayer( m_InitLayer );
			}
		}

		//カメラ生成
		{
			var camera = UnityEngine.Object.Instantiate( m_WindowCamera3Prefab );
			this.m_WindowCamera3 = camera.GetComponent<Camera>();
			camera.transform.parent = this.transform;
			int spriteIndex = (int)eSprite.PLATE_BANNER_C;
			float w = m_SpriteInit[spriteIndex].m_Rect.width-8;
			float h = m_SpriteInit[spriteIndex].m_Rect.height;
			float x = m_SpriteInit[spriteIndex].m_Rect.x-(w*0.5f);
			float y = m_SpriteInit[spriteIndex].m_Rect.y-(h*0.5f);
			Rect winRect = new Rect( x, y, w, h );
			MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( winRect, m_WindowCamera3, false );
        }

		ChangeDispSelect();
		SetVisibleScrollPlate( false );

		m_InitializeFlag = true;

        //処理進行
        m_Process = eProcess.SELECT;
    }

	public void Reinit( int dispID, int[] pictureIDList, int[] itemIDList, MenuServerDataMan.eItemKind[] itemKindList, string[] preExplainList, string[] postExplainList, Vector2 dispPos )
	{
		if( !m_InitializeFlag ){
			Init( dispID, pictureIDList, itemIDList, itemKindList, preExplainList, postExplainList, dispPos );
			Debug.LogWarning("未初期化だったため通常の初期化をしました");
			return;
		}

		//同じバナー表示ならやめる
		if( m_DispID == dispID ){
			return;
		}

		//引数チェック
		int maxPage = m_MaxPageNum;
		int maxCount = pictureIDList.Length;
		if( maxCount == 0 ){
			Debug.LogWarning( "再初期化パラメータが異常です : data num[" + maxCount + "]" );
			return;
		}

		m_DispID = dispID;
		m_DispPosition = dispPos;
		m_DispCenterDist = new Vector2( m_DispPosition.x-480, m_DispPosition.y-320 );
		m_SelectPage			= 0;
		m_MaxPageNum			= maxCount;
		m_PageIDList			= new int[m_MaxPageNum];
		m_ItemIDList			= new int[m_MaxPageNum];
		m_ItemKindList			= new MenuServerDataMan.eItemKind[m_MaxPageNum];
		m_PreExplainList		= new string[m_MaxPageNum];
		m_PostExplainList		= new string[m_MaxPageNum];

		for( int i=0; i<maxCount; i++ ){
			m_PageIDList[i] = pictureIDList[i];
			m_ItemIDList[i] = itemIDList[i];
			m_ItemKindList[i] = itemKindList[i];
			m_PreExplainList[i] = preExplainList[i];
			m_PostExplainList[i] = postExplainList[i];
		}

		//位置初期化
		for( int i=0; i<(int)eLayout.MAX; i++ ){
			m_SpriteInit[i].m_Rect.x	= m_SpriteInitBase[i].m_Rect.x + m_DispCenterDist.x;
			m_SpriteInit[i].m_Rect.y	= m_SpriteInitBase[i].m_Rect.y + m_DispCenterDist.y;
		}

		for( int i=0; i<(int)eSprite.MAX; i++ ){
			int initParamIndex = (int)eLayout.PLATE_BANNER_L+i;
			Vector2 pos = new Vector2( m_SpriteInit[initParamIndex].m_Rect.x, m_SpriteInit[initParamIndex].m_Rect.y );
			m_Sprite[i].SetPosition( pos );
		}

		for( int i=0, max=m_BtnSpriteInit.Length; i<max; i++ ) {
			m_BtnSpriteInit[i].m_Rect.x	= m_BtnSpriteInitBase[i].m_Rect.x + m_DispCenterDist.x;
			m_BtnSpriteInit[i].m_Rect.y	= m_BtnSpriteInitBase[i].m_Rect.y + m_DispCenterDist.y;
		}

		int[] checkBoxSpriteNum = { 1, 1, 1 };
		int addSpriteIndex = 0;
		for( int i=0; i<(int)eButton.MAX; i++ ){
			this.m_Button[i].SetPosition( m_BtnSpriteInit[addSpriteIndex].m_Rect.x, m_BtnSpriteInit[addSpriteIndex].m_Rect.y );
			addSpriteIndex += checkBoxSpriteNum[i]+1;
		}

		Vector2[] textPosList = new Vector2[(int)eText.MAX];
		for (int i=0, max=(int)eText.MAX; i<max; i++ ){
			textPosList[i] = m_TextInitBase[i];
			textPosList[i].x += this.m_DispCenterDist.x;
			textPosList[i].y += this.m_DispCenterDist.y;
		}

		for (int i=0, max=(int)eText.MAX; i<max; i++ ){
			this.m_Text[i].SetPosition( textPosList[i] );
		}

		if( maxPage != m_MaxPageNum ){

			for( int i=0; i<maxPage; i++ ){
				UnityEngine.Object.Destroy( m_SpritePageFrame[i].gameObject );
				m_SpritePageFrame[i] = null;
			}
			m_SpritePageFrame = null;

			//2D生成
			if( this.m_MaxPageNum >= 1 ){
				this.m_SpritePageFrame = new GameSprite2D[this.m_MaxPageNum];
				for( int i=0; i<m_MaxPageNum; i++ ){
					int initParamIndex = (int)eLayout.LAYOUT_FRAME_PAGE;
					GameSpriteMan.SpriteInit init = new GameSpriteMan.SpriteInit( this.m_SpriteInit[initParamIndex] );
					float basePosX	= (PAGE_FRAME_MOVE_X*0.5f)*(m_MaxPageNum-1);
					init.m_Rect.x	= init.m_Rect.x-basePosX;
					float addPosX	= PAGE_FRAME_MOVE_X*i;
					init.m_Rect.x	= init.m_Rect.x+addPosX;

					m_SpritePageFrame[i]	= MonoSingleton<GameSpriteMan>.instance.Create( init, GameSpriteMan.eOriginMode.CENTER, this.m_Gui.transform );
					m_SpritePageFrame[i].SetLayer( m_InitLayer );
				}
			}
		} else {
			if( this.m_MaxPageNum >= 1 ){
				for( int i=0; i<m_MaxPageNum; i++ ){
					int initParamIndex = (int)eLayout.LAYOUT_FRAME_PAGE;
					GameSpriteMan.SpriteInit init = new GameSpriteMan.SpriteInit( this.m_SpriteInit[initParamIndex] );
					float basePosX	= (PAGE_FRAME_MOVE_X*0.5f)*(m_MaxPageNum-1);
					init.m_Rect.x	= init.m_Rect.x-basePosX;
					float addPosX	= PAGE_FRAME_MOVE_X*i;
					init.m_Rect.x	= init.m_Rect.x+addPosX;
					Vector2 pos = new Vector2( init.m_Rect.x, init.m_Rect.y );
					m_SpritePageFrame[i].SetPosition( pos );
				}
			}
		}
		
		//カメラ範囲設定
		{
			int spriteIndex = (int)eSprite.PLATE_BANNER_C;
			float w = m_SpriteInit[spriteIndex].m_Rect.width - 8;
			float h = m_SpriteInit[spriteIndex].m_Rect.height;
			float x = m_SpriteInit[spriteIndex].m_Rect.x - (w * 0.5f);
			float y = m_SpriteInit[spriteIndex].m_Rect.y - (h * 0.5f);
			Rect winRect = new Rect(x, y, w, h);
			MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(winRect, m_WindowCamera3, false);
		}

		ChangeDispSelect();
		SetVisibleScrollPlate( false );


	}

	public bool UpdateInput( bool enable = true )
	{
		m_Connect.Clear();

        if( m_Process != eProcess.SELECT ){
            return false;
        }

		enable &= (!m_DisableInput);
		enable &= gameObject.activeSelf;
		m_InputEnable = enable;

		switch( m_Process ){
		case eProcess.SELECT:	UpdateInputSelect();	break;

        }

        m_Connect.Set( m_InputEnable, m_Process );

		return enable && (!m_InputEnable);
    }

	public ConnectData GetConnectData()
	{
		return m_Connect;
    }

    public void Finish()
	{
 	}


	public void SetActiveObject( bool active )
	{
		this.gameObject.SetActive( active );
	}

	public void SetDisableChangeTimer( bool disable, float delay = 0 )
	{
		m_DisableChangeTimerFlag = disable;
		if( !disable ){
			m_DisableChangeDelayTime = delay;
		}
	}

	public void SetDisableInput( bool disable )
	{
		m_DisableInput = disable;
	}
	
	public int GetPageNum()
	{
		return m_MaxPageNum;
	}

	private enum eTask
	{
		INPUT = 0,
		DRAG_BANNER,
		AUTO_MOVE_BANNER,

		MAX,
		NULL = -1,
	}

	private void UpdateSelect()
	{
		switch( m_Task ){
		case eTask.INPUT:

			if( !m_InitTaskFlag ){
				m_MoveBannerX = 0;
				m_InitTaskFlag = true;
			}

			if( m_MaxPageNum < 2 ){
				break;
			}

			//バナー上でボタンを押しているなら自動遷移は停止
			if( m_InputOnBannerFlag ){
				break;
			}

			//自動遷移停止状態なら自動遷移は停止
			if( m_DisableChangeTimerFlag ){
				break;
			}

			//ディレイ中なら自動遷移は停止
			if( m_DisableChangeDelayTime > 0 ){
				m_DisableChangeDelayTime -= Time.deltaTime;
				break;
			}
			
			m_ChangeTimer += Time.deltaTime;

			//一定時間経つと
			if( m_ChangeTimer >= CHANGE_AUTO_BANNER_TIME ){
				SetTask( eTask.AUTO_MOVE_BANNER );
				SetVisibleScrollPlate( true );
				m_InitTaskFlag = true;
				m_AddNextPage = 1;
			}
			break;

		case eTask.DRAG_BANNER:			//ドラッグ入力
			if( !m_InitTaskFlag ){
				m_InitTaskFlag = true;
			}
			break;

		case eTask.AUTO_MOVE_BANNER:	//バナーオート遷移

			//バナー1枚サイズ
			float bannerBaseWidth = m_SpriteInit[(int)eLayout.PLATE_BANNER_C].m_Rect.width;

			if( !m_InitTaskFlag ){
				//移動方向・ページ送り選定
				float nextPageDistBase = bannerBaseWidth*BANNER_NEXT_MOVE_DIST_RATE;
				if( m_MoveBannerX > nextPageDistBase ){
					m_AddNextPage = -1;
				} else if( m_MoveBannerX < -nextPageDistBase ){
					m_AddNextPage = 1;
				} else {
					m_AddNextPage = 0;
				}

				m_InitTaskFlag = true;
			}

			//バナー移動
			bool isFinish = false;
			if( m_AddNextPage < 0 ){
				float moveSpeedUnit = bannerBaseWidth/CHANGE_MOVE_TIME;
				m_MoveBannerX += moveSpeedUnit * Time.deltaTime;
				if( m_MoveBannerX >= bannerBaseWidth ){
					isFinish = true;
					m_ChangeTimer = 0;
				}
			} else if( m_AddNextPage > 0 ){
				float moveSpeedUnit = bannerBaseWidth/CHANGE_MOVE_TIME;
				m_MoveBannerX -= moveSpeedUnit * Time.deltaTime;
				if( m_MoveBannerX <= -bannerBaseWidth ){
					isFinish = true;
					m_ChangeTimer = 0;
				}
			} else {
				//通常のドラッグによって画面外にいるならさっと戻る
				if( m_MoveDragCount != 0 ){
					m_MoveBannerX *= RETURN_MOVE_RATE_SPEED;
				} else {
					m_MoveBannerX *= RETURN_MOVE_RATE;
				}

				if( -FINISH_AUTO_MOVE_DIST < m_MoveBannerX && m_MoveBannerX < FINISH_AUTO_MOVE_DIST ){
					isFinish = true;
				}
			}

			//移動した計算
			if( isFinish ){
				m_MoveBannerX = 0;
				m_MoveDragCount = 0;
				m_SelectPage += m_AddNextPage;
				m_SelectPage += m_MaxPageNum;
				m_SelectPage %= m_MaxPageNum;
				ChangeDispSelect();
				SetVisibleScrollPlate( false );
				SetTask( eTask.INPUT );
			}

			break;
		}
		

		//バナー移動演出
		for( int i=(int)eSprite.PLATE_BANNER_L; i<=(int)eSprite.PLATE_BANNER_R; i++ ){
			m_Sprite[i].SetPosOffset( m_MoveBannerX, 0 );

		}
	}


	//バナーの表示を変更
	private void SetDispSelect()
	{
		ChangeDispSelect();
	}

	//表示消去
	private void ClearDraw()
	{
		for( int i=0; i<(int)eSprite.MAX; i++ ){
			m_Sprite[i].gameObject.SetActive(false);
		}

		for( int i=0; i<(int)eButton.MAX; i++ ){
			m_Button[i].SetVisible(false);
		}

		m_WindowCamera3.gameObject.SetActive(false);
	}

	//バナーの表示を変更
	private void ChangeDispSelect()
	{
		if( m_MaxPageNum >= 2 ){
			for( int i=(int)eSprite.FRAME_BANNER; i<=(int)eSprite.MARK_PAGE_SELECT; i++ ){
				m_Sprite[i].gameObject.SetActive(true);
			}
			for( int i=(int)eSprite.PLATE_BANNER_L; i<=(int)eSprite.PLATE_BANNER_R; i++ ){
				m_Sprite[i].gameObject.SetActive(true);
				m_Sprite[i].SetRender(false);
			}
			Vector2 pagePos = m_SpritePageFrame[m_SelectPage].GetPosition();
			m_Sprite[(int)eSprite.MARK_PAGE_SELECT].SetPosition( pagePos );

			for( int i=(int)eButton.SELECT_BANNER; i<=(int)eButton.CHANGE_BANNER_R; i++ ){
				m_Button[i].SetVisible(true);
			}
			int bIdx = (int)eButton.SELECT_BANNER;
			int pageID = m_PageIDList[m_SelectPage];
			string texPath = "Ui/Textures/GachaMenu/Pickup/gacha_pickup_" + pageID.ToString("00");
			m_Button[bIdx].GetInActiveSprite().ChangeSpriteTexture( texPath );
			m_Button[bIdx].GetActiveSprite().ChangeSpriteTexture( texPath );

			int tIdx = (int)eText.ITEM_NAME;
			var itemName = MenuCommon.GetItemName( m_ItemKindList[m_SelectPage], m_ItemIDList[m_SelectPage] );
			switch( m_ItemKindList[m_SelectPage] ){
			case MenuServerDataMan.eItemKind.PERFORMANCE:	itemName = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_PERFORMANCE );	break;
			case MenuServerDataMan.eItemKind.VOICE:			itemName = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_VOICE );			break;
			}
			this.m_Text[tIdx].SetText( itemName );

			int tIdx2 = (int)eText.ITEM_EXPLAIN;
			string explain = m_PreExplainList[m_SelectPage];
			switch( m_ItemKindList[m_SelectPage] ){
			case MenuServerDataMan.eItemKind.TECHNIC:
				SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData( m_ItemIDList[m_SelectPage] );
				string attribute = MonoSingleton<ProgramTextMan>.instance.GetTextSkillAttribute( skillData.AttackAttribute );
				string add = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.BBPP_EXPLAIN_SKILL, skillData.SkillRange, skillData.Damage );
				explain = explain + attribute + add;
				break;

			case MenuServerDataMan.eItemKind.PERFORMANCE:
				explain += MenuCommon.GetItemName( m_ItemKindList[m_SelectPage], m_ItemIDList[m_SelectPage] );
				break;

			case MenuServerDataMan.eItemKind.VOICE:
				explain += MenuCommon.GetItemName( m_ItemKindList[m_SelectPage], m_ItemIDList[m_SelectPage] );
				break;
			}
			explain += m_PostExplainList[m_SelectPage];
			this.m_Text[tIdx2].SetText( explain );

		} else if( m_MaxPageNum == 1){
			for( int i=(int)eSprite.FRAME_BANNER; i<=(int)eSprite.MARK_PAGE_SELECT; i++ ){
				m_Sprite[i].gameObject.SetActive(true);
			}
			for( int i=(int)eSprite.PLATE_BANNER_L; i<=(int)eSprite.PLATE_BANNER_R; i++ ){
				m_Sprite[i].gameObject.SetActive(false);
			}
			Vector2 pagePos = m_SpritePageFrame[m_SelectPage].GetPosition();
			m_Sprite[(int)eSprite.MARK_PAGE_SELECT].SetPosition( pagePos );

			for( int i=(int)eButton.SELECT_BANNER; i<=(int)eButton.SELECT_BANNER; i++ ){
				m_Button[i].SetVisible(true);
			}
			for( int i=(int)eButton.CHANGE_BANNER_L; i<=(int)eButton.CHANGE_BANNER_R; i++ ){
				m_Button[i].SetVisible(false);
			}
			int bIdx = (int)eButton.SELECT_BANNER;
			int pageID = m_PageIDList[m_SelectPage];
			string texPath = "Ui/Textures/GachaMenu/Pickup/gacha_pickup_" + pageID.ToString("00");
			m_Button[bIdx].GetInActiveSprite().ChangeSpriteTexture( texPath );
			m_Button[bIdx].GetActiveSprite().ChangeSpriteTexture( texPath );

			int tIdx = (int)eText.ITEM_NAME;
			var itemName = MenuCommon.GetItemName( m_ItemKindList[m_SelectPage], m_ItemIDList[m_SelectPage] );
			switch( m_ItemKindList[m_SelectPage] ){
			case MenuServerDataMan.eItemKind.PERFORMANCE:	itemName = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_PERFORMANCE );	break;
			case MenuServerDataMan.eItemKind.VOICE:			itemName = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_VOICE );			break;
			}
			this.m_Text[tIdx].SetText( itemName );

			int tIdx2 = (int)eText.ITEM_EXPLAIN;
			string explain = m_PreExplainList[m_SelectPage];
			switch( m_ItemKindList[m_SelectPage] ){
			case MenuServerDataMan.eItemKind.TECHNIC:
				SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData( m_ItemIDList[m_SelectPage] );
				string attribute = MonoSingleton<ProgramTextMan>.instance.GetTextSkillAttribute( skillData.AttackAttribute );
				string add = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.BBPP_EXPLAIN_SKILL, skillData.SkillRange, skillData.Damage );
				explain = explain + attribute + add;
				break;

			case MenuServerDataMan.eItemKind.PERFORMANCE:
				explain += MenuCommon.GetItemName( m_ItemKindList[m_SelectPage], m_ItemIDList[m_SelectPage] );
				break;

			case MenuServerDataMan.eItemKind.VOICE:
				explain += MenuCommon.GetItemName( m_ItemKindList[m_SelectPage], m_ItemIDList[m_SelectPage] );
				break;

			case MenuServerDataMan.eItemKind.EDIT_PARTS:
				break;
			
			case MenuServerDataMan.eItemKind.CONSUME_ITEM:
				break;
			}

			explain += m_PostExplainList[m_SelectPage];
			this.m_Text[tIdx2].SetText( explain );

		} else {
			for( int i=(int)eSprite.PLATE_BANNER_L; i<=(int)eSprite.MARK_PAGE_SELECT; i++ ){
				m_Sprite[i].gameObject.SetActive(false);
			}

			for( int i=(int)eButton.SELECT_BANNER; i<=(int)eButton.CHANGE_BANNER_R; i++ ){
				m_Button[i].SetVisible(false);
			}
		}

	}

	private void SetVisibleScrollPlate( bool visible )
	{
		for( int i=(int)eSprite.PLATE_BANNER_L; i<=(int)eSprite.PLATE_BANNER_R; i++ ){
			m_Sprite[i].SetRender( visible );
		}

		if( visible ){
			for( int i=(int)eSprite.PLATE_BANNER_L; i<=(int)eSprite.PLATE_BANNER_R; i++ ){
				int addOffsetIndex = i;
				addOffsetIndex += m_SelectPage;
				addOffsetIndex--;
				addOffsetIndex += m_MaxPageNum;
				addOffsetIndex %= m_MaxPageNum;
				int pageID = m_PageIDList[addOffsetIndex];
				string texPath = "Ui/Textures/GachaMenu/Pickup/gacha_pickup_" + pageID.ToString("00");
				m_Sprite[i].ChangeSpriteTexture( texPath );
			}
		}

		Vector2 pagePos = m_SpritePageFrame[m_SelectPage].GetPosition();
		m_Sprite[(int)eSprite.MARK_PAGE_SELECT].SetPosition( pagePos );

		int bIdx = (int)eButton.SELECT_BANNER;
		bool isButtonOn = (!visible) && (m_MaxPageNum >= 1);
		m_Button[bIdx].SetVisible( isButtonOn );
		m_WindowCamera3.gameObject.SetActive( visible );
		
	}


	//入力更新
	private void UpdateInputSelect()
	{
		if( !m_InitTaskFlag ) {
			return;
		}

		switch( m_Task ){
		case eTask.INPUT:

			bool		inputOn = false;
			int			selectButton = (int)eButton.SELECT_BANNER;
			if( m_InputEnable ) {
				if( m_Button[selectButton].IsButton() ){
					m_InputEnable = false;
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_SelectBannerIndex = m_SelectPage;
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );

				} else if ( m_Button[selectButton].IsDown() ) {
					m_InputEnable = false;
					inputOn = true;
					if( !m_InputOnBannerFlag ){
						m_FirstInputOnPos = Input.mousePosition;
					}

					//ドラッグと判断
					float dragDist = Vector3.Distance( Input.mousePosition, m_FirstInputOnPos );
					if( dragDist >= CANCEL_ON_BANNER_DIST ) {
						m_Button[selectButton].CancelButtonOn();
						inputOn = false;
						if( m_MaxPageNum >= 2 ){
							m_FirstInputCancelPos = Input.mousePosition;
							SetTask( eTask.DRAG_BANNER );
							SetVisibleScrollPlate( true );
							m_MoveDragCount = 0;
						}
					}
				}
			}
			m_InputOnBannerFlag	= inputOn;

			for( int i=(int)eButton.CHANGE_BANNER_L; i<=(int)eButton.CHANGE_BANNER_R; i++ ){
				if( m_InputEnable ){
					if( m_Button[i].IsButton() ){
						m_InputEnable = false;
						if( m_MaxPageNum >= 2 ){
							SetTask( eTask.AUTO_MOVE_BANNER );
							SetVisibleScrollPlate( true );
							m_InitTaskFlag = true;
							m_AddNextPage = ( i == (int)eButton.CHANGE_BANNER_L) ? -1 : 1;
						}
						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
						break;
					} else if ( m_Button[i].IsDown() ) {
						m_InputEnable = false;
						break;
					}
				}
			}

			break;

		case eTask.DRAG_BANNER:

			if( Input.GetMouseButton( 0 ) ){
				m_InputEnable = false;
				m_MoveBannerX = Input.mousePosition.x - m_FirstInputCancelPos.x;

				//バナー中央は出して、横バナーは生成物を変えながら表示する
				float width = m_SpriteInit[(int)eLayout.PLATE_BANNER_C].m_Rect.width;

				//バナー数が大きく移動したとき
				int moveBannerCount = (int)(m_MoveBannerX / width);
				int moveBannerCountAbs = Math.Abs( moveBannerCount );
				float moveBannerWidth = width*moveBannerCountAbs;
				if( moveBannerCount >= 1 ){
					m_SelectPage -= moveBannerCountAbs;
					m_SelectPage += m_MaxPageNum;
					m_SelectPage %= m_MaxPageNum;
					m_MoveBannerX -= moveBannerWidth;
					m_FirstInputCancelPos.x += moveBannerWidth;
					SetVisibleScrollPlate( true );
					m_ChangeTimer = 0;
					m_MoveDragCount++;
				} else if( moveBannerCount <= -1 ){
					m_SelectPage += moveBannerCountAbs;
					m_SelectPage += m_MaxPageNum;
					m_SelectPage %= m_MaxPageNum;
					m_MoveBannerX += moveBannerWidth;
					m_FirstInputCancelPos.x -= moveBannerWidth;
					SetVisibleScrollPlate( true );
					m_ChangeTimer = 0;
					m_MoveDragCount--;

				} else {
					//移動なしだったらここまで
				}
			} else {
				SetTask( eTask.AUTO_MOVE_BANNER );
			}
			break;

		case eTask.AUTO_MOVE_BANNER:
			m_InputEnable = false;
			break;

		}
	}

	private void SetTask( eTask task )
	{
		m_Task = task;
		m_InitTaskFlag = false;
	}
}
