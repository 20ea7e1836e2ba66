using System.Text.RegularExpressions;
using UnityEngine;

public class Trivia : MonoBehaviour
{
    //	オブジェクト.
    [SerializeField]	GameObject				m_Gui = null;
    [SerializeField]	GameObject				m_Btn = null;

    //	スプライト.
    [SerializeField]	TextAsset						m_SpriteLayout = null;
    [SerializeField]	TextAsset						m_BtnSpriteLayout = null;
    [SerializeField]	TextAsset						m_NumberSpriteLayout = null;
    [SerializeField]	TextAsset						m_IconNewSpriteLayout = null;
    [SerializeField]	TextAsset[]						m_ScrollButtonSpriteLayout = new TextAsset[(int)eScrollButton.MAX];

    const float CONTENT_TEXT_POS_Y = 426f;
    const float PAGE_SIZE_LIST = 460f;
    const float PAGE_SIZE_CONTENT = 160f;

    enum eLoadKind
    {
        HAVE_TRIVIA = 0,

        MAX,
        NULL = -1,
    }

    enum eSwipe
    {
        SCROLL_LIST = 0,
        SCROLL_CONTENT,

        MAX,
        NULL = -1,
    }

    enum eScrollButton
    {
        SCROLL_LIST = 0,
        SCROLL_CONTENT,

        MAX,
        NULL = -1,
    }

    enum eWindow
    {
        SCROLL_LIST = 0,

        MAX,
        NULL = -1,
    }

    enum ePhase
    {
        COMMUNICATION = 0,
        LOAD_DATA,
        INIT_DISP,
        MAIN,
        SELECT_RECHARGE,
        COMMUNICATION_LOAD_TRIVIA_TEXTURE,
        COMMUNICATION_SELECT_NEW_TRIVIA,
        FADE_IN,
        FADE_OUT,
        WAIT,
        NEXT_LEVEL,

        MAX,
        NULL = -1,
    };

    public enum eNextScene
    {
        MAIN_MENU = 0,
        PURCHASE,

        MAX,
        NULL = -1,
    }

    enum eButton
    {
        CLOSE = 0,

        MAX,
    };

    enum eSprite
    {
        WINDOW_LIST = 0,
        WINDOW_CONTENT_01,
        WINDOW_CONTENT_02,
        WINDOW_CONTENT_03,
        CONTENT_GAUGE_BASE,
        CONTENT_LINE,
        CONTENT_PLATE_NO,
        CONTENT_NO,
        CONTENT_PHOTO_TRIVIA,

        MAX,
    }

    enum eNumber
    {
        CONTENT_NO = 0,

        MAX,
        NULL = -1,
    };

    enum eText
    {
        CONTENT_TRIVIA = 0,

        MAX,
    };

    enum eLayout
    {
        START = 0,

        WINDOW_LIST = 0,
        WINDOW_CONTENT_01,
        WINDOW_CONTENT_02,
        WINDOW_CONTENT_03,
        CONTENT_GAUGE_BASE,
        CONTENT_LINE,
        CONTENT_PLATE_NO,
        CONTENT_NO,
        CONTENT_PHOTO_TRIVIA,
        NUMBER_CONTENT_NO,
        ITEM_WINDOW_SELECT_TRIVIA,
        PLATE_ON_SELECT_TRIVIA,
        PLATE_LOCK_SELECT_TRIVIA,
        SCROLL_BUTTON_LIST,
        SCROLL_BUTTON_CONTENT,

        MAX,
    }

    //	スプライト.
    GameSpriteMan.SpriteInit[] m_SpriteInit			= null;
    GameSprite2D[ ]            m_Sprite				= null;

    //	スプライト(ボタン).
    GameSpriteMan.SpriteInit[] m_BtnSpriteInit		= null;

    //	ボタン.
    GameButton[]               m_Button				= null;

    //	テキスト.
    GameFont[]                 m_Text				= null;

    //	数値.
    NumberBase[]               m_Number				= null;

    //	ウィンドウ.
    ItemWindowBase[]           m_ItemWindow			= null;

    //	スクロールボタン.
    ScrollButtonBase[]         m_ScrollButton		= null;

    //	メインメニューインターフェース.
    [SerializeField]
    private GameObject				m_MainMenuInterfacePrefab = null;
    private MainMenuInterface		m_MainMenuGUI			= null;

	[SerializeField]
	private GameObject				m_WindowCamera3Prefab = null;

    //	テクスチャ.
    private Texture					m_PhotoTexture			= null;

    //	遷移後のシーン.
    private eNextScene				m_NextScene				= eNextScene.NULL;

    //	フェーズ.
    private ePhase					m_Phase					= ePhase.NULL;
    private ePhase					m_NextPhase				= ePhase.NULL;
    private bool					m_InitPhase				= false;

    //	タイマー.
    private float					m_WaitTimer				= 0f;

    //	入力許可.
    private bool					m_InputEnable			= false;

    //	データ取得.
    private int						m_LoadDataNum			= 0;

    //	豆知識ID.
    private int						m_TriviaID				= 0;
    private bool					m_OnWindowContent		= false;
    private bool					m_CloseWindowContent	= false;
    private Vector3					m_ContendDefaultPos		= Vector3.zero;

    //	カードID.
    private int						m_SelectItemID			= 0;
    private bool					m_RequestLoadPhoto		= false;
    private string					m_LoadPhotoFile			= string.Empty;

    private MainMenuInterface.eAction
                                    m_RechargeAction        = MainMenuInterface.eAction.NULL;

    //	スワイプ.
	private InputSwipe[]			m_InputSwipe			= null;
	private float[]					m_Scroll				= null;

	//----------------------------------------------------------------------------
	/*!
		@brief
	*/
    void Awake()
    {
        // １回だけVerUpChDl処理を行う
        gameObject.AddComponent<GlobalScriptManLoader>();

        //	通信クラス初期化.
        MenuServerDataMan.AddComponent();

        //	シーン初期化.
        MenuCommon.InitializeScene();

        //	データ初期化.
        m_PhotoTexture				= null;
        m_NextScene					= eNextScene.NULL;
        m_Phase						= ePhase.NULL;
        m_NextPhase					= ePhase.NULL;
        m_InitPhase					= false;
        m_WaitTimer					= 0f;
        m_InputEnable				= false;
        m_LoadDataNum				= 0;
        m_TriviaID					= 0;
        m_OnWindowContent			= false;
        m_CloseWindowContent		= false;
        m_ContendDefaultPos			= Vector3.zero;
        m_SelectItemID				= 0;
        m_RequestLoadPhoto			= false;
        m_LoadPhotoFile				= string.Empty;
        m_RechargeAction            = MainMenuInterface.eAction.NULL;
        m_Scroll					= new float[(int)eSwipe.MAX];
        for( int i =0; i < (int)eSwipe.MAX; i++ )
        {
            m_Scroll[i] = 0f;
        }

		MonoSingleton<GameBgmMan>.instance.Play(GameBgmMan.eBgmNum.MENU_BGM);
		MonoSingleton<GameBgmMan>.instance.SetLoop(true);

        //	初期化開始.
        ChangePhase(ePhase.COMMUNICATION);
    }

	//----------------------------------------------------------------------------
	/*!
		@brief
	*/
    void Update()
    {
        switch( m_Phase )
        {
        case ePhase.COMMUNICATION:
            phaseCommunication();
            break;

        case ePhase.LOAD_DATA:
            phaseLoadData();
            break;

        case ePhase.INIT_DISP:
            phaseInitDisp();
            break;

        case ePhase.MAIN:
            phaseMain();
            break;

        case ePhase.SELECT_RECHARGE:
            phaseSelectRecharge();
            break;

        case ePhase.COMMUNICATION_LOAD_TRIVIA_TEXTURE:
            phaseCommunicationLoadTriviaTexture();
            break;

        case ePhase.COMMUNICATION_SELECT_NEW_TRIVIA:
            phaseCommunicationSelectNewTrivia();
            break;

        case ePhase.FADE_IN:
            phaseFadeIn();
            break;

        case ePhase.FADE_OUT:
            phaseFadeOut();
            break;

        case ePhase.WAIT:
            phaseWait();
            break;

        case ePhase.NEXT_LEVEL:
            phaseNextLevel();
            break;
        }
    }

    /*
     * フェーズ：通信.
     */
    void phaseCommunication()
    {
        if( !m_InitPhase )
        {
            //	データ取得開始.
            MenuServerDataMan.eKind[]	kind =
            {
                //	豆知識.
                MenuServerDataMan.eKind.RECEIVE_HAVE_TRIVIA,
            };
            MenuServerDataMan.GetComponent().Request(kind[m_LoadDataNum], 0, 0, 0f, string.Empty, null, false);

            MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION, 0f, 0f);
            m_InitPhase = true;
        }
        else
        {
            if( MenuServerDataMan.GetComponent().IsComplete() )
            {
                //	初期化経過数更新.
                m_LoadDataNum++;
                if( m_LoadDataNum < (int)eLoadKind.MAX )
                {
                    //	初期化はまだ途中なので続行する.
                    m_InitPhase = false;
                }
                else
                {
                    //	初期化完了した.

		            MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);
                    //	連続送信フラグを落とす.
                    MenuServerDataMan.GetComponent().ClearContinueFlag();

                    //	初期化開始.
                    ChangePhase(ePhase.LOAD_DATA);
                }
            }
        }
    }

    /*
     * フェーズ：データ読み込み.
     */
    void phaseLoadData()
    {
        //	スプライト生成.
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout , (int)eLayout.MAX );
        m_Sprite = new GameSprite2D[ (int)eSprite.MAX ];
        for( int i = 0; i < (int)(eSprite.MAX); i++ )
        {
            int    cell = i;

            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[cell] , GameSpriteMan.eOriginMode.CENTER , m_Gui.transform);
            m_Sprite[i].SetLayer( GameSpriteMan.eLayer.FRONT );
        }

        //	ボタン生成.
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);

        //	ボタン生成.
        int [] btnNum = {
            (int)eButton.CLOSE + 1,
        };

        int cell2 = 0;
        m_Button = new GameButton[(int)eButton.MAX];
        for( int i = 0; i < (int)(eButton.MAX); i++ )
        {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, btnNum[i] + 1, cell2, m_Btn.transform);
            m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            cell2 += btnNum[i] + 1;
        }

        //	テキスト生成.
        m_Text            = new GameFont[(int)eText.MAX];
        Vector3[]   textPos =
        {
            new Vector3( 267f , CONTENT_TEXT_POS_Y , 8f ),//	豆知識.
        };
        for( int i = 0; i < (int)eText.MAX; i++ )
        {
            Vector2 pos = (Vector2)textPos[i];
            m_Text[i]   = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos.x, pos.y, "", null);
            m_Text[i].SetSize( 0.6f );
            m_Text[i].SetVisible( true );
            m_Text[i].SetLineSpacing( 0.7f );
            m_Text[i].SetAnchor( TextAnchor.UpperCenter );
            m_Text[i].gameObject.layer = 26;
            m_Text[i].transform.parent = m_Gui.transform;
            m_Text[i].transform.localScale = Vector3.one;
            MenuCommon.SetGameObjectPosZ( m_Text[i].transform , textPos[i].z );
        }

        //	数値生成.
        m_Number = new NumberBase[(int)eNumber.MAX];
        NumberBase.InitParam[]    numberParam =
        {
            new NumberBase.InitParam(m_TriviaID, 3, NumberBase.ePivot.RIGHT, false, true, false, 12f, 16f, false, 0f),//	豆知識-番号.
        };
        GameSpriteMan.SpriteInit[] numberSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_NumberSpriteLayout );
        for( int i = 0;i <= (int)eNumber.CONTENT_NO;i++ )
        {
            int  spriteID  = (int)eLayout.NUMBER_CONTENT_NO + i;
            m_Number[i] = NumberBase.Initialize(m_SpriteInit[spriteID] , m_Gui.transform , numberSpriteInit , numberParam[i]);
            m_Number[i].SetLayer(21);
        }

        //	スワイプ範囲登録.
        Rect	visibleRectCamera01 = new Rect( 0f , 0f , Screen.width , Screen.height );
        Rect	visibleRectCamera02 = new Rect( 0f , 0f , Screen.width , Screen.height );

        //	ウィンドウ生成.
        m_ItemWindow = new ItemWindowBase[(int)eWindow.MAX];
        {
            //	リスト.
            Vector2 windowSize = new Vector2(352f , PAGE_SIZE_LIST);
            int     windowID   = (int)eWindow.SCROLL_LIST;
            int     cell       = (int)eLayout.ITEM_WINDOW_SELECT_TRIVIA;
            Vector2 cardSize   = new Vector2( m_SpriteInit[cell].m_Rect.width , m_SpriteInit[cell].m_Rect.height );
            GameSpriteMan.SpriteInit[] cardNumberSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_NumberSpriteLayout );
            GameSpriteMan.SpriteInit[] cardNewIconSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewSpriteLayout);
            ItemWindowBase.InitParam   windowInitParam = new ItemWindowBase.InitParam( false , ItemWindowBase.eScroll.VERTICAL , windowSize.x , windowSize.y , cardSize.x , cardSize.y , 1 , GameSpriteMan.eLayer.WINDOW_1 );

            int     ownedNum      = MenuServerDataMan.GetComponent().GetTriviaMax();
            int[]   id            = new int[ownedNum];
            for( int i = 0;i < ownedNum;i++ )
            {
                MenuServerDataMan.TriviaParam   data = MenuServerDataMan.GetComponent().GetTriviaDataForIndex( i );
                id[i]           = data.m_ID;
            }
            ItemWindowTrivia.CreateParam    listCreateParam = new ItemWindowTrivia.CreateParam( m_SpriteInit[cell] , m_SpriteInit[(int)eLayout.PLATE_LOCK_SELECT_TRIVIA], m_SpriteInit[(int)eLayout.CONTENT_NO], cardNumberSpriteInit, cardNewIconSpriteInit, m_Gui.transform , null , windowInitParam , id , id.Length );
            m_ItemWindow[windowID] = ItemWindowTrivia.Initialize( listCreateParam );
            m_ItemWindow[windowID].InitCursor( m_SpriteInit[(int)eLayout.PLATE_ON_SELECT_TRIVIA] , 0 , true );//	選択カーソル用スプライトをカードのものにする.
            m_ItemWindow[windowID].InitTouchCursor( m_SpriteInit[(int)eLayout.PLATE_ON_SELECT_TRIVIA] );
        }

        //	最大移動量.
        float       maxScroll = 0f;
        float       maxSizeY  = 0f;

        //	ウィンドウ生成.
        {
            m_ScrollButton        = new ScrollButtonBase[(int)eScrollButton.MAX];

            //	リスト.
            {
                int         scrollButtonID = (int)eScrollButton.SCROLL_LIST;
                int         cell           = (int)eLayout.SCROLL_BUTTON_LIST;
                int         swipeID        = (int)eWindow.SCROLL_LIST;
                float       windowHeight   = m_ItemWindow[swipeID].GetWindowHeight();
                float       maxSizeHeight  = m_ItemWindow[swipeID].GetMaxSizeY();
                GameSpriteMan.SpriteInit[] spriteInit     = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_ScrollButtonSpriteLayout[scrollButtonID] , 6 );

                //	移動量.
                maxScroll = maxSizeHeight - windowHeight;

                ScrollButtonBase.InitParam    scrollButtonParam = new ScrollButtonBase.InitParam( ScrollButtonBase.eDir.VERTICAL , maxSizeHeight , windowHeight );
                m_ScrollButton[scrollButtonID] = ScrollButtonBase.Initialize( m_SpriteInit[cell] , m_Gui.transform , spriteInit , scrollButtonParam );
                m_ScrollButton[scrollButtonID].SetLayer( 21 );
            }

            //	コンテンツ.
            {
                int         scrollButtonID = (int)eScrollButton.SCROLL_CONTENT;
                int         cell           = (int)eLayout.SCROLL_BUTTON_CONTENT;
                float       windowHeight   = PAGE_SIZE_CONTENT;
                float       maxSizeHeight  = PAGE_SIZE_CONTENT;
                GameSpriteMan.SpriteInit[] spriteInit     = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonSpriteLayout[scrollButtonID], 6);

                //	移動量.
                maxSizeY  = maxSizeHeight - windowHeight;

                ScrollButtonBase.InitParam    scrollButtonParam = new ScrollButtonBase.InitParam( ScrollButtonBase.eDir.VERTICAL , maxSizeHeight , windowHeight );
                m_ScrollButton[scrollButtonID] = ScrollButtonBase.Initialize( m_SpriteInit[cell] , m_Gui.transform , spriteInit , scrollButtonParam );
                m_ScrollButton[scrollButtonID].SetLayer( 21 );
            }
        }

        m_InputSwipe = new InputSwipe[2];
        {
            {
                int         windowID = (int)eWindow.SCROLL_LIST;

                //	リスト.
                Vector2     cardCenter  = m_ItemWindow[windowID].GetCenterPos();
                Vector2     windowSize  = new Vector2( 352f , PAGE_SIZE_LIST );
                Vector2     windowLT    = new Vector2( cardCenter.x - ( windowSize.x * 0.5f ) , cardCenter.y - ( windowSize.y * 0.5f ) );

                //	移動可能エリア.
                visibleRectCamera01 = new Rect( windowLT.x , windowLT.y , windowSize.x , windowSize.y );
            }

            {
                int         cell     = (int)eLayout.WINDOW_CONTENT_02;

                float             windowWidth  = m_SpriteInit[cell].m_Rect.width;
                var   spritePos    = new Vector2( m_SpriteInit[cell].m_Rect.x , m_SpriteInit[cell].m_Rect.y );
                var   windowLT     = new Vector2( spritePos.x  - ( windowWidth * 0.5f ) , CONTENT_TEXT_POS_Y);

                //	移動可能エリア.
                visibleRectCamera02 = new Rect( windowLT.x , windowLT.y , windowWidth - 40f , PAGE_SIZE_CONTENT);
            }
        }

        //	スワイプ生成.
        {
            //	リスト.
            {
                int swipeID = (int)eSwipe.SCROLL_LIST;

                //	移動可能範囲.
                float     minScroll     = maxScroll * -1f;
                float     maxScrollV    = 0f;

                //	スワイプ生成.
                m_InputSwipe[swipeID] = new InputSwipe();
                m_InputSwipe[swipeID].SetEnableArea( visibleRectCamera01 );
                m_InputSwipe[swipeID].Initialize( minScroll , maxScrollV , 0f);
            }

            //	コンテンツ.
            {
                int swipeID = (int)eSwipe.SCROLL_CONTENT;

                //	移動可能範囲.
                float     minScroll     = maxSizeY * -1f;
                float     maxScrollV    = 0f;

                //	スワイプ生成.
                m_InputSwipe[swipeID] = new InputSwipe();
                m_InputSwipe[swipeID].SetEnableArea( visibleRectCamera02 );
                m_InputSwipe[swipeID].Initialize( minScroll , maxScrollV , 0f);
            }
        }

        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( visibleRectCamera01 , GameCameraMan.eCamera.WINDOW_1 , false );
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( visibleRectCamera02 , GameCameraMan.eCamera.WINDOW_2 , false );

		GameObject	cameraPrefab = GameObject.Instantiate(m_WindowCamera3Prefab) as GameObject;
		cameraPrefab.transform.parent = transform;

		//__________________________________________________________________________
		//	メインメニューインターフェース.
		GameObject	parent = GameObject.Find("PARENT_MAIN_MENU_UI");
		if( parent == null )
		{
			parent = new GameObject("PARENT_MAIN_MENU_UI");
			GameObject.DontDestroyOnLoad(parent);
		}

		Transform	localMenu = parent.transform.Find("MAIN_MENU_UI");
		if( localMenu == null )
		{
			GameObject pref = (GameObject)Object.Instantiate(m_MainMenuInterfacePrefab);
			m_MainMenuGUI = pref.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Init(MainMenuInterface.eBGType.STADIUM, GameSpriteMan.eLayer.WINDOW_3, GameSpriteMan.eLayer.FRONT, MainMenuInterface.eBackType.BACK);
			pref.transform.name = "MAIN_MENU_UI";
			m_MainMenuGUI.transform.parent = parent.transform;
		}
		else
		{
			GameObject pref = localMenu.gameObject;
			m_MainMenuGUI = pref.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Reinit(MainMenuInterface.eBGType.STADIUM, GameSpriteMan.eLayer.WINDOW_3, GameSpriteMan.eLayer.FRONT, MainMenuInterface.eBackType.BACK);
		}

        //	親子登録.
        {
            //	ウィンドウ.
            Transform   windowTrans = m_Sprite[(int)eLayout.WINDOW_CONTENT_02].transform;
            m_Sprite[(int)eLayout.WINDOW_CONTENT_01   ].transform.parent = windowTrans;
            m_Sprite[(int)eLayout.WINDOW_CONTENT_03   ].transform.parent = windowTrans;
            m_Sprite[(int)eLayout.CONTENT_GAUGE_BASE  ].transform.parent = windowTrans;
            m_Sprite[(int)eLayout.CONTENT_LINE        ].transform.parent = windowTrans;
            m_Sprite[(int)eLayout.CONTENT_PLATE_NO    ].transform.parent = windowTrans;
            m_Sprite[(int)eLayout.CONTENT_NO          ].transform.parent = windowTrans;
            m_Sprite[(int)eLayout.CONTENT_PHOTO_TRIVIA].transform.parent = windowTrans;

            //	ボタン.
            m_Button[(int)eButton.CLOSE].transform.parent = windowTrans;

            //	テキスト.
            m_Text[(int)eText.CONTENT_TRIVIA].transform.parent = windowTrans;

            //	数値.
            m_Number[(int)eNumber.CONTENT_NO].transform.parent = windowTrans;

            //	スクロールボタン.
            m_ScrollButton[(int)eScrollButton.SCROLL_CONTENT].transform.parent = windowTrans;
        }

        //	任意ID反映.
        m_TriviaID = 1;

        SetDrawWindowContent();
        ChangePhase(ePhase.WAIT , ePhase.INIT_DISP );
        m_WaitTimer = 0.1f;
    }

    //	初期演出.
    void phaseInitDisp()
    {
        //	メニューを適切な感じにする.
        m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

        m_MainMenuGUI.SetEnableCommunicationMainMenu( true , true );

        //	表示解除.
        ClearDrawWindowContent();

        m_ContendDefaultPos = m_Text[(int)eText.CONTENT_TRIVIA].transform.localPosition;

        //	初期化完了.
        ChangePhase(ePhase.FADE_IN , ePhase.MAIN );
    }

    //	メイン処理.
    void phaseMain()
    {
        //	入力許可.
        m_InputEnable = true;

        //	コンテンツ画面のバーをタップした時にファイルをロードする.
        if (m_RequestLoadPhoto)
        {
            ChangePhase(ePhase.COMMUNICATION_LOAD_TRIVIA_TEXTURE);
            m_RequestLoadPhoto = false;
            return;
        }

        m_InputEnable &= m_MainMenuGUI.UpdateInput(m_InputEnable) ? false : true;
        MainMenuInterface.ConnectData mainMenuData = m_MainMenuGUI.GetConnectData();
        switch( mainMenuData.m_Condition )
        {
        //	戻る.
        case MainMenuInterface.eCondition.BACK_SCENE:
            TransNextScene(eNextScene.MAIN_MENU);
            return;

        //	課金シーンへ.
        case MainMenuInterface.eCondition.PARCHASE_SCENE:
            TransNextScene(eNextScene.PURCHASE);
            break;

        //	リラクゼーション完了.
        case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
            if( mainMenuData.m_Failed == true )
            {
                ChangePhase(ePhase.SELECT_RECHARGE);
                m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
            }
            break;

        //	リハビリテーション完了.
        case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
            if( mainMenuData.m_Failed == true )
            {
                ChangePhase(ePhase.SELECT_RECHARGE);
                m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
            }
            break;
        }

        if( m_CloseWindowContent )
        {
            if( m_Sprite[(int)eLayout.WINDOW_CONTENT_02].IsAnim(3) )
            {
                ClearDrawWindowContent();
                m_CloseWindowContent = false;
            }
            m_InputEnable = false;
        }

        //	ボタン更新.
        for( int i = (int)eButton.CLOSE; i < (int)eButton.MAX; i++ )
        {
            if( m_InputEnable == false )break;

            if( m_Button[i].IsButton() )
            {
                m_InputEnable = false;

                if( m_OnWindowContent )
                {
                    //	非表示.
                    for( int i2 = (int)eSprite.WINDOW_CONTENT_02; i2 <= (int)eSprite.WINDOW_CONTENT_02; i2++ )
                    {
                        m_Sprite[i2].AnimPlay(3);
                        m_Sprite[i2].AnimSample();
                    }

                    m_OnWindowContent     = false;

                    MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
                }

                return;
            }
            else
            if( m_Button[i].IsDown() )
            {
                m_InputEnable = false;
                continue;
            }
        }

        //  ウィンドウ更新.
        int windowID = (int)eWindow.SCROLL_LIST;
        int cursor   = m_ItemWindow[windowID].GetCursorElement();
        if( ( cursor != -1 ) && ( m_ItemWindow[windowID].IsChosenItem() ) )
        {
            m_TriviaID = cursor;
            SetDrawWindowContent();

            //	押せないよ！用に一瞬操作できなくする.
            m_ItemWindow[windowID].SetDisableTime(0.3f);

            if( m_OnWindowContent == false )
            {
                //	表示.
                for( int i2 = (int)eSprite.WINDOW_CONTENT_02; i2 <= (int)eSprite.WINDOW_CONTENT_02; i2++ )
                {
                    m_Sprite[i2].AnimPlay(0);
                    m_Sprite[i2].AnimSample();
                }

                m_OnWindowContent     = true;
            }

            MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );

#if !NJG_DEBUG
			// NEW！表示中だったらNEW！表示を解除するためにサーバーに通信しなければならない.
			MenuServerDataMan.TriviaParam param = MenuServerDataMan.GetComponent().GetTriviaData(cursor);
			if (param != null && param.m_NewFlag)
			{
				m_SelectItemID = param.m_UserTriviaID;
				ChangePhase(ePhase.COMMUNICATION_SELECT_NEW_TRIVIA);
            }
#endif
		}
		else
		{
            m_InputEnable &= ( m_ItemWindow[windowID].IsInput()  ) ? false : true;

            //	スワイプ入力.
            bool   scrollButtonWindowInput = false;

            int    swipeID = (int)eSwipe.SCROLL_LIST;
            m_InputSwipe[swipeID].Update( true );
            m_Scroll[swipeID]          = m_InputSwipe[swipeID].GetScrollV();
            m_ItemWindow[windowID].SetScrollV( m_Scroll[swipeID] );
            m_InputEnable &= ( m_InputSwipe[swipeID].IsInput()  ) ? false : true;
            scrollButtonWindowInput = m_InputSwipe[swipeID].IsInput();

            //  スクロールボタン更新.
            bool   scrollButtonInput = false;
            int    scrollButtonID    = (int)eScrollButton.SCROLL_LIST;
            scrollButtonInput = m_ScrollButton[scrollButtonID].UpdateInput( m_InputEnable );
            m_InputEnable &= ( scrollButtonInput ) ? false : true;

            if( scrollButtonWindowInput )
            {
                float  maxSizeY = m_InputSwipe[swipeID].GetMinScrollV();
                float  rate     = MenuCommon.Division( m_Scroll[swipeID] , maxSizeY , 0f );
                m_ScrollButton[scrollButtonID].ChangeDispRate(rate);
            }
            else
            if( scrollButtonInput )
            {
                //	入力移動率.
                float  rate     = m_ScrollButton[scrollButtonID].GetMoveRate();

                //	スワイプ停止.
                m_InputSwipe[swipeID].StopScroll();

                //	スワイプ移動量補正.
                float  minScrollV = m_InputSwipe[swipeID].GetMinScrollV();
                float  maxScrollV = m_InputSwipe[swipeID].GetMaxScrollV();
                float  moveValue  = maxScrollV + ( ( minScrollV - maxScrollV ) * rate );
                m_InputSwipe[swipeID].SetScrollV(moveValue );

                //	スクロール明け先を反映.
                m_ItemWindow[windowID].SetScrollV(moveValue);
            }
            else
            {
                float  maxSizeY = m_InputSwipe[swipeID].GetMinScrollV();
                float  rate     = MenuCommon.Division( m_Scroll[swipeID] , maxSizeY , 0f );
                m_ScrollButton[scrollButtonID].ChangeDispRate(rate);
            }

            //	コンテンツ.
            {
                int    windowID2 = 0;
                int    scrollButtonID2 = (int)eScrollButton.SCROLL_CONTENT;
                int    swipeID2 = (int)eSwipe.SCROLL_CONTENT;
                bool   scrollButtonInput2 = false;

                m_InputSwipe[swipeID2].Update( m_InputEnable );
                m_Scroll[swipeID2] = m_InputSwipe[swipeID2].GetScrollV();
                Vector3 ofs = MonoSingleton<GameScreenMan>.instance.GetDistance2D( 0f , m_Scroll[swipeID2] , -1f );
                Vector3 pastPos = m_ContendDefaultPos + ofs;
                pastPos.z = ofs.z;
                m_Text[windowID2].transform.localPosition  = pastPos;
                m_InputEnable &= ( m_InputSwipe[swipeID2].IsInput()  ) ? false : true;
                scrollButtonInput2 = m_InputSwipe[swipeID2].IsInput();

                scrollButtonInput = false;
                scrollButtonInput = m_ScrollButton[scrollButtonID2].UpdateInput( m_InputEnable );
                m_InputEnable &= ( scrollButtonInput ) ? false : true;

                if( scrollButtonInput2 )
                {
                    float  maxSizeY = m_InputSwipe[swipeID2].GetMinScrollV();
                    float  rate     = MenuCommon.Division( m_Scroll[swipeID2] , maxSizeY , 0f );
                    m_ScrollButton[scrollButtonID2].ChangeDispRate(rate);
                }
                else
                if( scrollButtonInput )
                {
                    //	入力移動率.
                    float  rate     = m_ScrollButton[scrollButtonID2].GetMoveRate();

                    //	スワイプ停止.
                    m_InputSwipe[swipeID2].StopScroll();

                    //	スワイプ移動量補正.
                    float  minScrollV = m_InputSwipe[swipeID2].GetMinScrollV();
                    float  maxScrollV = m_InputSwipe[swipeID2].GetMaxScrollV();
                    float  moveValue  = maxScrollV + ( ( minScrollV - maxScrollV ) * rate );
                    m_InputSwipe[swipeID2].SetScrollV(moveValue );

                    //	スクロール明け先を反映.
                    Vector3 ofs2 = MonoSingleton<GameScreenMan>.instance.GetDistance2D( 0f , m_Scroll[swipeID2] , -1f );
                    Vector3 pastPos2 = m_ContendDefaultPos + ofs2;
                    pastPos2.z = ofs2.z;
                    m_Text[windowID2].transform.localPosition  = pastPos2;
                }
                else
                {
                    float  maxSizeY = m_InputSwipe[swipeID2].GetMinScrollV();
                    float  rate     = MenuCommon.Division( m_Scroll[swipeID2] , maxSizeY , 0f );
                    m_ScrollButton[scrollButtonID2].ChangeDispRate(rate);
                }
            }
		}
    }

    //	リカバリー選択.
    void phaseSelectRecharge()
    {
        if (!m_InitPhase)
        {
#if !NJG_DEBUG
			Debug.Log("Trans before recharge : act[" + MonoSingleton<UserData>.instance.ActionPoint + " / " + MonoSingleton<UserData>.instance.MaxActionPoint + "]");
#endif
			m_MainMenuGUI.SetSelectRecharge();
            m_InitPhase = true;
        }
        else
        {
            //	入力許可.
            m_InputEnable = true;

            m_InputEnable &= m_MainMenuGUI.UpdateInput(m_InputEnable) ? false : true;

            if( m_MainMenuGUI.IsSelectRecharge() ){ return; }

            if( m_MainMenuGUI.IsRecharge() ){ return; }
            if( !m_MainMenuGUI.IsCommunicationWaitUseConsumeItem() ){ return; }

            MainMenuInterface.eAction action = m_MainMenuGUI.GetAction();

            //	遷移先フェーズ.
            ePhase    nextPhase       = ePhase.MAIN;

            if( action == MainMenuInterface.eAction.NJG_RECHARGE )
            {
                //	Main.
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
                ChangePhase(nextPhase);
                if( ( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE ) ||
                    ( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION ) )
                {
                    m_MainMenuGUI.SetCommunicationRehabilitation();
                }
            }
            else
            if( action == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK )
            {
                //	Main.
                m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
				MenuServerDataMan.GetComponent().ClearContinueFlag();
                ChangePhase(nextPhase);
                if( ( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE ) ||
                    ( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION ) )
                {
                    m_MainMenuGUI.SetCommunicationRehabilitation();
                }
            }
            else
            if( action == MainMenuInterface.eAction.PURCHASE )
            {
                //	課金シーンへ.
                TransNextScene(eNextScene.PURCHASE);
            }
            else
            {
                //	Main.
				MenuServerDataMan.GetComponent().ClearContinueFlag();
                ChangePhase(nextPhase);
            }
        }
    }

    //	リスト通信：豆知識テクスチャロード（選択しているものだけロードしたいので、選択しているものの拇印を受け取る）
    void phaseCommunicationLoadTriviaTexture()
    {
        if (!m_InitPhase)
        {
            if (MenuServerDataMan.GetComponent().IsContinueFlag())
            {
                return;
            }

            if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.RECEIVE_TRIVIA_PHOTO_TEXTURE, m_LoadPhotoFile, string.Empty, false))
            {
                return;
            }

            m_InitPhase = true;
        }
        else
        {
            //	コンテンツ-豆知識テクスチャ.
            if( MenuServerDataMan.GetComponent().IsComplete() )
            {
                int  resID = (int)eSprite.CONTENT_PHOTO_TRIVIA;
                m_PhotoTexture = null;
                m_PhotoTexture = MenuServerDataMan.GetComponent().GetTriviaPhotoTexture();
                m_Sprite[resID].SetTexture( m_PhotoTexture );
                Rect uvPos = new Rect( 0f , 0f , m_PhotoTexture.width , m_PhotoTexture.height );
                m_Sprite[resID].SetUv(uvPos , false );

		        MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);

                //	連続送信フラグを落とす.
				MenuServerDataMan.GetComponent().ClearContinueFlag();

                ChangePhase(ePhase.MAIN);
            }
        }
    }

    //	リスト通信：豆知識のNEW表示を解除.
    void phaseCommunicationSelectNewTrivia()
    {
        if (!m_InitPhase)
        {
            if (MenuServerDataMan.GetComponent().IsContinueFlag())
            {
                return;
            }

            if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_SELECT_NEW_TRIVIA, m_SelectItemID, 
                                                          0, 0f, string.Empty, null, false))
            {
                return;
            }

            m_InitPhase = true;
        }
        else
        {
            if (MenuServerDataMan.GetComponent().IsComplete())
            {
                //	アイテムのNEW表示を解除する（データは再読み込みした時に再使用しない）
                int windowID = (int)eWindow.SCROLL_LIST;
                m_ItemWindow[windowID].Reload();

                //	連続送信フラグを落とす.
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				ChangePhase(ePhase.MAIN);
			}
        }
    }

    //	フェードイン.
    void phaseFadeIn()
    {
        if( MonoSingleton<FadeScreen>.instance.FadeIn() )
        {
            ChangePhase( m_NextPhase );
        }
    }

    //	フェードアウト.
    void phaseFadeOut()
    {
        if( MonoSingleton<FadeScreen>.instance.FadeOut() )
        {
            ChangePhase( m_NextPhase );
        }
    }

    //	待機.
    void phaseWait()
    {
		m_WaitTimer -= Time.deltaTime;
		if( m_WaitTimer <= 0f ){
			ChangePhase( m_NextPhase );
		}
    }

    //	次シーンへ.
    void phaseNextLevel()
    {
		MenuCommon.FinalizeScene();

		//	画面の縦幅デフォルト値が 640 のため、ウィンドウサイズを更新し CreateRenderTexture を発動させる必要がある.
		Rect	defaultSize = new Rect( 0f , 0f , 960f , 640f );
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( defaultSize , GameCameraMan.eCamera.WINDOW_1 , true );
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx( defaultSize , GameCameraMan.eCamera.WINDOW_2 , true );

        //	キャッシュ消去.
        MonoSingleton<GameDataMan>.instance.CacheClear();

        if (m_NextScene == eNextScene.MAIN_MENU)
        {
            Application.LoadLevel("MainMenu");
        }
        else
        if( m_NextScene == eNextScene.PURCHASE )
        {
            //	課金へ.
            Purchase.s_SourceScene = Purchase.eNextScene.TRIVIA;
            Application.LoadLevel("Purchase");
        }
    }

    /*
     * フェーズ設定.
     */
    void ChangePhase( ePhase phase , ePhase next = ePhase.NULL )
    {
        m_Phase     = phase;
        m_NextPhase = next;
        m_InitPhase = false;
    }

    void TransNextScene( eNextScene scene )
    {
        //	フェードアウトしてから遷移する.
        ChangePhase( ePhase.FADE_OUT , ePhase.NEXT_LEVEL );
        m_NextScene = scene;
    }

    void SetDrawWindowContent()
    {
        MenuServerDataMan.TriviaParam remoteTriviaParam = MenuServerDataMan.GetComponent().GetTriviaData( m_TriviaID );


        //	スプライト一覧を表示.
        for (int i = (int)eSprite.WINDOW_CONTENT_01; i <= (int)eSprite.CONTENT_PHOTO_TRIVIA; i++)
        {

            m_Sprite[i].gameObject.SetActive( true );
        }


        //	豆知識写真はテクスチャロードが必要.
        {
            int    resID = (int)eSprite.CONTENT_PHOTO_TRIVIA;
            //	ピクチャのテクスチャをロードして、リソースに設定.
            string   photoTexturePath = MenuCommon.GetTriviaPhotoTexturePath(m_TriviaID);
            Rect     uvRect           = new Rect( 0f , 0f , m_SpriteInit[resID].m_Rect.width , m_SpriteInit[resID].m_Rect.height );
            m_Sprite[resID].ChangeSpriteTexture(photoTexturePath, uvRect, false );
        }

        //	ボタン一覧を表示.
        for (int i = (int)eButton.CLOSE; i <= (int)eButton.CLOSE; i++)
        {
            m_Button[i].SetVisible(true);
        }

        //	テキスト一覧を表示.
        for (int i = (int)eText.CONTENT_TRIVIA; i <= (int)eText.CONTENT_TRIVIA; i++)
        {
            m_Text[i].SetVisible(true);
        }
        string text     = ( remoteTriviaParam != null ) ? remoteTriviaParam.m_Description : "";
		m_Text[(int)eText.CONTENT_TRIVIA].SetText(text);
		int contentLineNum  = 0;
        {
            string splitChar        = "\n";
            string[] splitString    = Regex.Split( text, splitChar );
            contentLineNum          = splitString.Length;
        }

        //	数値一覧を表示.
        for (int i = (int)eNumber.CONTENT_NO; i <= (int)eNumber.CONTENT_NO; i++)
        {
            m_Number[i].SetVisible( true );
        }
        m_Number[(int)eNumber.CONTENT_NO].ChangeDisp(m_TriviaID);

        //	リスト行幅調整.
        float   lineHeight = 28f;

        //	スワイプ更新.
        {
            //	コンテンツ.
            {
                int swipeID = (int)eSwipe.SCROLL_CONTENT;

                //	移動可能範囲.
                float     maxSizeHeight = PAGE_SIZE_CONTENT;
                float     windowHeight  = contentLineNum * lineHeight;
                float     minScroll     = ( windowHeight - maxSizeHeight ) * -1f;
                float     maxScroll     = 0f;

                //	スワイプ生成.
                m_Scroll[swipeID] = 0f;
                m_InputSwipe[swipeID].ResetScroll();
                m_InputSwipe[swipeID].SetScrollLoop(false, false);
                m_InputSwipe[swipeID].Initialize( minScroll , maxScroll , m_Scroll[swipeID] );
            }
        }


        //	スクロールバー更新.
        {
            int     swipeID        = (int)eSwipe.SCROLL_CONTENT;
            int     scrollButtonID = (int)eScrollButton.SCROLL_CONTENT;
            float   maxSizeHeight  = contentLineNum * lineHeight;
            float   windowHeight   = PAGE_SIZE_CONTENT;
            m_ScrollButton[scrollButtonID].ChangeDispParam( maxSizeHeight , windowHeight , m_Scroll[swipeID] );
            m_ScrollButton[scrollButtonID].SetVisible( true );
        }
    }

    void ClearDrawWindowContent()
    {
        //	スプライト一覧を非表示.
        for (int i = (int)eSprite.WINDOW_CONTENT_01; i <= (int)eSprite.CONTENT_PHOTO_TRIVIA; i++)
        {
            m_Sprite[i].gameObject.SetActive(false);
        }

        //	ボタン一覧を非表示.
        for (int i = (int)eButton.CLOSE; i <= (int)eButton.CLOSE; i++)
        {
            m_Button[i].SetVisible(false);
        }

        //	テキスト一覧を非表示.
        for (int i = (int)eText.CONTENT_TRIVIA; i <= (int)eText.CONTENT_TRIVIA; i++)
        {
            m_Text[i].SetVisible(false);
        }

        //	数値一覧を非表示.
        for( int i = (int)eNumber.CONTENT_NO;i <= (int)eNumber.CONTENT_NO;i++ )
        {
            m_Number[i].SetVisible( false );
        }

        //	スクロールバー更新.
        for (int i = (int)eScrollButton.SCROLL_CONTENT; i <= (int)eScrollButton.SCROLL_CONTENT; i++)
        {
            m_ScrollButton[i].SetVisible( false );
        }
    }


}
