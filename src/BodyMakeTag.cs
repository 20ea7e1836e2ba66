#define RELEASE

using UnityEngine;
using System.IO;
using LitJson;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class BodyMakeTag : MonoBehaviour
{

    enum eLayout
    {
        START=0,
        PLATE_BODY_MAKE=START,
        PLATE_TITLE_EDIT,
        MAX,
    }

    enum eSprite
    {
        PLATE_BODY_MAKE=0,
        PLATE_TITLE_EDIT,
        MAX,
    }

    enum eText
    {
        MESSAGE=0,
        MAX
    }
    
    enum eButton
    {
        CHANGE_NO = 0,
        CHANGE_2_NO,
        CHANGE_YES,
        CHANGE_2_YES,
        CHANGE_CANCEL,
        MAX
    }

    enum eSwipe
    {
        ROTATE_PLAYER = 0,

        MAX,
        NULL = -1,
    }

    public enum eNextScene
    {
        MAIN_MENU_TAG=0,
        PURCHASE,
        MAP,
        ONLINE,
        REGULATION,
        RAID,
        G1,
        STAR,

        MAX,
        NULL = -1
    }

    enum ePhase
    {
        COMMUNICATION=0,
        LOAD_DATA,
        INIT_DISP,
        MAIN,
        CONFIRM_CHANGE,
        SELECT_RECHARGE,
        COMMUNICATION_BUY_SHOP_ITEM,
        COMMUNICATION_SELECT_NEW_PARTS,
        COMMUNICATION_UPDATE_WRESTLER_DATA,
        COMMUNICATION_UPDATE_USER_DATA_LAST,
        TUTORIAL,
        FADE_IN,
        FADE_OUT,
        WAIT,
        NEXT_LEVEL,

        MAX,
        NULL = -1,
    }

    enum eLoadKind
    {
        SHOP_ITEM=0,

        MAX,
        NULL = -1
    }

    enum eTutorialChangeCond
    {
        SELECT_POINT_HEAD = 0,
        SELECT_POINT_UPPER,
        SELECT_POINT_LOWER,
        SELECT_POINT_SKIN_COLOR,
        SELECT_PARTS,

        MAX,
        NULL = -1,
    }

    const float MAX_PLAYER_POS_X = -1.0f;
	const float MAX_PLAYER_POS_Y = -1.15f;
    const float MAX_PLAYER_POS_Z = 3.8f;
    const float MIN_PLAYER_POS_RATE = 0.3f;
    const float MIN_PLAYER_POS_X = -0.3f;
    const float MIN_PLAYER_POS_Y = -1.15f;
    const float MIN_PLAYER_POS_Z = 1.14f;
    const float DIF_PLAYER_POS_X = MAX_PLAYER_POS_X - MIN_PLAYER_POS_X;
	const float DIF_PLAYER_POS_Y = MAX_PLAYER_POS_Y - MIN_PLAYER_POS_Y;
	const float DIF_PLAYER_POS_Z = MAX_PLAYER_POS_Z - MIN_PLAYER_POS_Z;

    const float INIT_PLAYER_ROT_Y = 165.0f;
    const float PLAYER_ROTATE_RATE = 2.0f;
    const float CAMERA_Y_INIT_RATE = 0.6f;
    const float CAMERA_Y_MAX = 0.3f;
    const float CAMERA_MOVE_Y_MAX = -1.0f;
    const float CAMERA_MOVE_Y_SCREEN = 200.0f;

    const float PINCH_MIN = 0.0f;
    const float PINCH_MAX = 100.0f;
    const float PINCH_INIT = 40.0f;
    const float PINCH_RATE = 0.3f;
    const float CAMERA_ZOOM_TIME = 0.2f;

    [SerializeField]
    GameObject m_Gui;
    [SerializeField]
    GameObject m_Btn;
    [SerializeField]
    TextAsset m_SpriteLayout;
    [SerializeField]
    TextAsset m_BtnSpriteLayout;
    [SerializeField]
    GameObject m_MainMenuInterfacePrefab;
    [SerializeField]
    GameObject m_TabBodyEditTagPrefab;
    [SerializeField]
    GameObject m_WindowCommonPrefab;
    [SerializeField]
    GameObject m_WindowCamera3Prefab;
    [SerializeField]
    GameObject m_WindowCamera4Prefab;
    [SerializeField]
    GameObject m_TutorialManPrefab;

	public static eNextScene s_SourceScene = eNextScene.MAIN_MENU_TAG;

    GameSpriteMan.SpriteInit[] m_SpriteInit;
    GameSprite2D[] m_Sprite;
    GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
    GameButton[] m_Button;
    GameFont[] m_Text;
    MainMenuInterface m_MainMenuGUI;
    TabStatusView m_TabStatusView;
    TabBodyEditTag m_TabBodyEditTag;
    WindowCommon m_WindowMessage;

    GameObject m_PlayerWrestler;
    WrestlerController m_PlayerController;
    GameObject m_EnemyWrestler;
    WrestlerController m_EnemyController;
    GameObject m_TagWrestler;
    WrestlerController m_TagController;

    int m_InitPackage;
    string m_InitPartsJson;
    int[] m_InitPartsCursor;
    string m_LastPartsJson;

    eNextScene m_NextScene;
    ePhase m_Phase;
    ePhase m_NextPhase;
    bool m_InitPhase;
    float m_WaitTimer;
    bool m_InputEnable;
    bool m_DisableInput;

    int m_LoadDataNum;

    int m_ShopItemID;
    int m_SelectItemID;

    bool m_ChangeQuestion2Flag;
    bool m_ChangeYesFlag;
    bool m_ChangeCancelFlag;
    eNextScene m_RequestNextScene;
    MainMenuInterface.eAction m_RechargeAction;

    InputSwipe[] m_InputSwipe;
    InputPinch m_InputPinch;
    float[] m_Scroll;

	Vector3 m_PlayerLocalPosition;

    TutorialMan m_TutorialMan;
    int m_TutorialCount;
    eTutorialChangeCond m_TutorialPhaseChangeCond;
    bool m_TutorialPlay;

    void Awake()
    {
        gameObject.AddComponent<GlobalScriptManLoader>();
        MenuServerDataMan.AddComponent();

        MenuCommon.InitializeScene();

        MonoSingleton<UserData>.instance.GameMatchMode = UserData.eMatch.TAG;

        m_InitPackage = 0;
        m_InitPartsJson = string.Empty;
        m_InitPartsCursor = new int[(int)BattleConst.eEditPartsCategory.MAX];
        for (int i = 0; i < (int)BattleConst.eEditPartsCategory.MAX; i++) m_InitPartsCursor[i] = 0;
        m_LastPartsJson = string.Empty;

        m_NextScene = eNextScene.NULL;
        m_Phase = ePhase.NULL;
        m_NextPhase = ePhase.NULL;
        m_InitPhase = false;
        m_WaitTimer = 0.0f;
        m_InputEnable = false;
        m_DisableInput = false;

        m_LoadDataNum = 0;

        m_ShopItemID = 0;
        m_SelectItemID = 0;

        m_ChangeQuestion2Flag = false;
        m_ChangeYesFlag = false;
        m_ChangeCancelFlag = false;
        m_RequestNextScene = eNextScene.NULL;
        m_RechargeAction = MainMenuInterface.eAction.NULL;

        m_Scroll = new float[(int)eSwipe.MAX];
        for (int i = 0; i < (int)eSwipe.MAX; i++) m_Scroll[i] = 0.0f;

        m_PlayerLocalPosition = Vector3.zero;

        m_TutorialMan = null;
        m_TutorialCount = 0;
        m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
        m_TutorialPlay = false;

        //メインメニューのインスタンスを取得取る
        GameObject parentMainMenuUi = GameObject.Find("PARENT_MAIN_MENU_UI");
        if( parentMainMenuUi == null )
        {
            parentMainMenuUi = new GameObject("PARENT_MAIN_MENU_UI");
            GameObject.DontDestroyOnLoad(parentMainMenuUi);
        }
        Transform mainMenuUiManager = parentMainMenuUi.transform.Find("MAIN_MENU_UI");
        if (mainMenuUiManager == null)
        {
            GameObject mainMenuUi = GameObject.Instantiate(m_MainMenuInterfacePrefab) as GameObject;
            m_MainMenuGUI = mainMenuUi.GetComponent<MainMenuInterface>();
            m_MainMenuGUI.Init(MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_4, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK);
            mainMenuUi.transform.name = "MAIN_MENU_UI";
            m_MainMenuGUI.transform.parent = parentMainMenuUi.transform;
        }
        else
        {
            GameObject mainMenuUi = mainMenuUiManager.gameObject;
            m_MainMenuGUI = mainMenuUi.GetComponent<MainMenuInterface>();
            m_MainMenuGUI.Reinit(MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_4, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK);
        }

        MonoSingleton<GameBgmMan>.instance.Play(GameBgmMan.eBgmNum.MENU_BGM);
        MonoSingleton<GameBgmMan>.instance.SetLoop(true);

        ChangePhase(ePhase.COMMUNICATION);
    }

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
        case ePhase.CONFIRM_CHANGE:
            phaseConfirmChange();
            break;
        case ePhase.SELECT_RECHARGE:
            phaseSelectRecharge();
            break;
        case ePhase.COMMUNICATION_BUY_SHOP_ITEM:
            phaseCommunicationBuyShopItem();
            break;
        case ePhase.COMMUNICATION_SELECT_NEW_PARTS:
            phaseCommunicationSelectNewParts();
            break;
        case ePhase.COMMUNICATION_UPDATE_WRESTLER_DATA:
            phaseCommunicationUpdateWrestlerData();
            break;
        case ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST:
            phaseCommunicationUpdateUserDataLast();
            break;
        case ePhase.TUTORIAL:
            phaseTutorial();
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

    void phaseCommunication()
    {
        if (!m_InitPhase)
        {
            MenuServerDataMan.eKind[] kind_list = new MenuServerDataMan.eKind[(int)eLoadKind.MAX]
            {
                MenuServerDataMan.eKind.RECEIVE_SHOP_ITEM_BODY_MAKE,
            };
            MenuServerDataMan.GetComponent().Request(kind_list[m_LoadDataNum], 0, 0, 0.0f, string.Empty, null, false);

            MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION, 0.0f, 0.0f);

            m_InitPhase = true;
            return;
        }

        if (MenuServerDataMan.GetComponent().IsComplete())
        {
            m_LoadDataNum++;

            if (m_LoadDataNum < (int)eLoadKind.MAX)
            {
                m_InitPhase = false;
            }
            else
            {
                m_LoadDataNum = 0;
                MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);
                MenuServerDataMan.GetComponent().ClearContinueFlag();
                ChangePhase(ePhase.LOAD_DATA);
            }
        }
    }

    void phaseLoadData()
    {
        //Sprite
        //--------------------
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            int index = i;

            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[index], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
        }
        m_Sprite[(int)eSprite.PLATE_BODY_MAKE].SetVisible(false);

        //Button-SpriteInit
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
        //Button
        //--------------------
        int[] no_tbl = new int[5] { 1, 1, 1, 1, 1 };
        int initNo = 0;
        m_Button = new GameButton[(int)eButton.MAX];
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, no_tbl[i] + 1, initNo, m_Btn.transform);
            m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
            initNo += no_tbl[i] + 1;
        }

        //Text
        //--------------------
        m_Text = new GameFont[(int)eText.MAX];
	    Vector3[] textPosTbl = new Vector3[(int)eText.MAX]
	    {
	        new Vector3(480.0f,320.0f,5),
		};
        for (int i = 0; i < (int)eText.MAX; i++)
        {
            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, textPosTbl[i].x, textPosTbl[i].y, string.Empty);
            m_Text[i].SetSize(0.6f);
            m_Text[i].SetVisible(true);
            m_Text[i].gameObject.layer = GlobalDefine.FONT_LAYER;
            m_Text[i].SetAnchor(TextAnchor.MiddleCenter);
            m_Text[i].transform.parent = m_Gui.transform;
            m_Text[i].transform.localScale = Vector3.one;
			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, textPosTbl[i].z);
        }

        //InputSwipe
        //--------------------
        m_InputSwipe = new InputSwipe[(int)eSwipe.MAX];
        Rect rotatePlayerRect = new Rect(0.0f, 0.0f, GlobalDefine.SCREEN_WIDTH * MenuDefine.SCREEN2D_WIDTH_RATE, 640.0f);
        for (int i = (int)eSwipe.ROTATE_PLAYER; i <= (int)eSwipe.ROTATE_PLAYER; i++)
        {
            m_InputSwipe[i] = new InputSwipe();

            m_InputSwipe[i].SetSwipeParamSlideOnly();
            m_InputSwipe[i].SetScrollLoop(true, false);
            m_InputSwipe[i].SetEnableArea(rotatePlayerRect);
            m_InputSwipe[i].Initialize(0.0f, 720.0f, (360.0f - INIT_PLAYER_ROT_Y) * PLAYER_ROTATE_RATE, 0);
            m_InputSwipe[i].InitializeVertical(0.0f, CAMERA_MOVE_Y_SCREEN, CAMERA_MOVE_Y_SCREEN * CAMERA_Y_INIT_RATE, 0);
        }

        //InputPinch
        //--------------------
        m_InputPinch = new InputPinch();
        m_InputPinch.Initialize(PINCH_MIN, PINCH_MAX, PINCH_INIT, PINCH_RATE, 0);
        m_InputPinch.Update(false);

        //Wrestler
        //--------------------
        m_PlayerWrestler = GameObject.Find("PlayerWrestler");
        m_PlayerController = m_PlayerWrestler.GetComponent<WrestlerController>();

        m_EnemyWrestler = GameObject.Find("PartnerWrestler");
        string editSaveData = MonoSingleton<UserData>.instance.GetEditPartsParamSaveData();
        if (m_EnemyWrestler == null)
        {
            m_EnemyWrestler = new GameObject("PartnerWrestler");
            m_EnemyController = m_EnemyWrestler.AddComponent<WrestlerController>();
            m_EnemyController.SetEditPartsSaveData(editSaveData, MonoSingleton<UserData>.instance.ShapeName);
            m_EnemyWrestler.transform.parent = GameObject.Find("GlobalGameMan").transform;
        }
        else
        {
            m_EnemyController = m_EnemyWrestler.GetComponent<WrestlerController>();
            m_EnemyController.SetEditPartsSaveData(editSaveData, MonoSingleton<UserData>.instance.ShapeName);
        }
        m_EnemyWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
        m_EnemyWrestler.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        m_EnemyController.SetDisableUpdateUserData(true);

        m_TagWrestler = GameObject.Find("TagWrestler");
        m_TagController = m_TagWrestler.GetComponent<WrestlerController>();

        //Tab
        //--------------------
        // 画面上部
        GameObject tabBodyEditTagPrefab = GameObject.Instantiate(m_TabBodyEditTagPrefab) as GameObject;
        m_TabBodyEditTag = tabBodyEditTagPrefab.GetComponent<TabBodyEditTag>();
        m_TabBodyEditTag.Init();

        //Window
        //--------------------
        AnimationClip windowClipIn = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
        AnimationClip windowClipOut = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
        GameObject windowPrefab = GameObject.Instantiate(m_WindowCommonPrefab) as GameObject;
        m_WindowMessage = windowPrefab.GetComponent<WindowCommon>();
        m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_4, false, windowClipIn, windowClipOut);

        GameCameraMan cameraMan = MonoSingleton<GameCameraMan>.instance;
        Camera trans3dsCam = cameraMan.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
        trans3dsCam.gameObject.transform.position = Vector3.zero;
        trans3dsCam.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
        
        //Trans
        //--------------------
        GameObject trans3dsCamera = GameObject.Instantiate(m_WindowCamera3Prefab) as GameObject;
        trans3dsCamera.transform.parent = null;
        GameObject trans4dsCamera = GameObject.Instantiate(m_WindowCamera4Prefab) as GameObject;
        trans4dsCamera.transform.parent = null;
        

        //Parent
        //--------------------
        Transform windowTransform = m_WindowMessage.GetRootTransform();
        m_Button[(int)eButton.CHANGE_NO].transform.parent = windowTransform;
        m_Button[(int)eButton.CHANGE_2_NO].transform.parent = windowTransform;
        m_Button[(int)eButton.CHANGE_YES].transform.parent = windowTransform;
        m_Button[(int)eButton.CHANGE_2_YES].transform.parent = windowTransform;
        m_Button[(int)eButton.CHANGE_CANCEL].transform.parent = windowTransform;
        m_Text[(int)eText.MESSAGE].transform.parent = windowTransform;

        ChangePhase(ePhase.WAIT, ePhase.INIT_DISP);
        m_WaitTimer = 0.1f;
    }

    void phaseInitDisp()
    {
        m_PlayerWrestler.transform.localPosition = Vector3.zero;
        m_PlayerWrestler.transform.localRotation = Quaternion.Euler(Vector3.zero);

        m_EnemyWrestler.transform.localPosition = Vector3.zero;
        m_EnemyWrestler.transform.localRotation = Quaternion.Euler(Vector3.zero);

        m_PlayerLocalPosition = new Vector3(MIN_PLAYER_POS_X, MIN_PLAYER_POS_Y, MIN_PLAYER_POS_Z);
        m_TagWrestler.transform.localPosition = m_PlayerLocalPosition;
        m_TagWrestler.transform.localRotation = Quaternion.Euler(0.0f, INIT_PLAYER_ROT_Y, 0.0f);
        float pinch = m_InputPinch.GetPinch();
        float rate = 1.0f - (pinch / PINCH_MAX);
        Vector3 difPos = new Vector3(DIF_PLAYER_POS_X, 0.0f, DIF_PLAYER_POS_Z);
        Vector3 copy = m_PlayerLocalPosition;
        copy.x = MIN_PLAYER_POS_X + (difPos.x * rate);
        copy.z = MIN_PLAYER_POS_Z + (difPos.z * rate);
        m_PlayerLocalPosition = copy;
        m_TagWrestler.transform.localPosition = copy;

        m_InitPartsJson = m_TagController.GetEditPartsSaveData();
        
        m_InitPackage = MonoSingleton<UserData>.instance.TagPackage;
        for (int i = 0; i < (int)BattleConst.eEditPartsCategory.MAX; i++) m_InitPartsCursor[i] = MonoSingleton<UserData>.instance.GetEditPartsIconId((BattleConst.eEditPartsCategory)i);

        m_PlayerController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);
        m_EnemyController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);
        m_TagController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);

        m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
        m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);

        m_TabBodyEditTag.InitDisp();

        for (int i = 0; i < (int)eButton.MAX; i++) m_Button[i].SetVisible(false);
        for (int i = 0; i < (int)eText.MAX; i++) m_Text[i].SetVisible(false);

        //BodyMakeShop
        if (MonoSingleton<UserData>.instance.SelectedParts > 0)
        {
            m_TabBodyEditTag.StartDispConfirmBuy(0, 0, MonoSingleton<UserData>.instance.SelectedParts);
            ChangePlayerParts(MonoSingleton<UserData>.instance.SelectedParts, 0, true);
        }
        MonoSingleton<UserData>.instance.SelectedParts = 0;

        UpdatePlayerModel(false);
        m_TagController.ChampionBeltVisible(false);

        if (m_TutorialMan == null || !m_TutorialMan.IsReady()){
			ChangePhase(ePhase.FADE_IN, ePhase.MAIN);
		}
    }

    void phaseMain()
    {
        m_InputEnable = true;

        m_InputEnable = UpdateInputCommon(m_InputEnable);
        if (!m_InputEnable)
        {
            return;
        }

        bool disableParentInput = false;

        //上部タブ
        m_InputEnable &= m_TabBodyEditTag.UpdateInput(m_InputEnable) ? false : true;
        TabBodyEditTag.ConnectData connectBodyTag = m_TabBodyEditTag.GetConnectData();

        if (connectBodyTag.m_EnableControl3D)
        {
            m_InputEnable = UpdatePlayerModel(m_InputEnable);
        }

        disableParentInput |= connectBodyTag.m_DisableParentInput;

        switch (connectBodyTag.m_Condition)
        {
            case TabBodyEditTag.eCondition.SELECT_PARTS:
                {
                    ChangePlayerParts(connectBodyTag.m_PartsId, connectBodyTag.m_PartsColor, connectBodyTag.m_UpdateParam);

                    EditPartsData caller_parts_data = (connectBodyTag.m_PartsId >= 1)
                                                    ? MonoSingleton<EditPartsInfo>.instance.GetData(connectBodyTag.m_PartsId)
                                                    : null;
                    if (caller_parts_data != null && caller_parts_data.NewFlag)
                    {
                        m_SelectItemID = connectBodyTag.m_PartsId;
                        ChangePhase(ePhase.COMMUNICATION_SELECT_NEW_PARTS);
                    }
                }
                break;

            case TabBodyEditTag.eCondition.BUY_PARTS:
                m_ShopItemID = connectBodyTag.m_BuyItemID;
                ChangePhase(ePhase.COMMUNICATION_BUY_SHOP_ITEM);
                break;

            case TabBodyEditTag.eCondition.PLAY_PURCHASE:
                MonoSingleton<UserData>.instance.SelectedParts = connectBodyTag.m_SelectItemID;
                MonoSingleton<UserData>.instance.SelectedPartsPoint = connectBodyTag.m_PointID;
                MonoSingleton<UserData>.instance.SelectedPartsPointDecide = connectBodyTag.m_PointDecideID;

                int revert_id = connectBodyTag.m_OldPartsID;
                if( (connectBodyTag.m_OldPartsID == 0) && (connectBodyTag.m_OldPartsCategory == 13) )
                {
                    string tmp_edit_param = m_TagController.GetEditPartsSaveData();
                    Debug.Log("bef trans purchase : old parts[" + connectBodyTag.m_OldPartsID + "] old cate[" + connectBodyTag.m_OldPartsCategory + "] return edit str[" + tmp_edit_param + "]");
                    JsonData jd = JsonMapper.ToObject(tmp_edit_param);
                    revert_id = (int)jd["PartsId"][15];
                }
                ChangePlayerParts(revert_id, connectBodyTag.m_OldColorID, true);

                string playerEditData = m_TagController.GetEditPartsSaveData();
                if (playerEditData != m_InitPartsJson)
                {
                    m_RequestNextScene = eNextScene.PURCHASE;
                    m_ChangeQuestion2Flag = true;
                    ChangePhase(ePhase.CONFIRM_CHANGE);
                }
                else
                {
                    m_RequestNextScene = eNextScene.PURCHASE;
                    ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
                }
                break;
        }

        m_DisableInput = disableParentInput;
    }

    void phaseConfirmChange()
    {
        //Init
        //--------------------
        if (!m_InitPhase)
        {
            //Caution
            //---------------
            m_TabBodyEditTag.SetDisableInput(true);
            if (m_ChangeQuestion2Flag)
            {
                m_WindowMessage.SetPosition(480.0f, 320.0f, -1);
                m_WindowMessage.SetSize(380,180);
                string TMESS = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BM_CONFIRM_SAVE_CHANGE);
                m_Text[(int)eText.MESSAGE].SetText(TMESS);
                m_Text[(int)eText.MESSAGE].gameObject.layer = GlobalDefine.WINDOW_4_FONT_LAYER;
                m_Text[(int)eText.MESSAGE].SetPosition(new Vector2(480.0f, 300.0f));
                m_Text[(int)eText.MESSAGE].SetVisible(true);

                m_Button[(int)eButton.CHANGE_2_NO].SetVisible(true);
                MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CHANGE_2_NO].transform, 0.0f, 0.0f);
                m_Button[(int)eButton.CHANGE_2_YES].SetVisible(true);
                MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CHANGE_2_YES].transform, 0.0f, 0.0f);
            }
            else
            {
                m_WindowMessage.SetPosition(480.0f, 320.0f, -1);
                m_WindowMessage.SetSize(480.0f,180);
                string TMESS = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.BM_CONFIRM_SAVE_CHANGE);
                m_Text[(int)eText.MESSAGE].SetText(TMESS);
                m_Text[(int)eText.MESSAGE].gameObject.layer = GlobalDefine.WINDOW_4_FONT_LAYER;
                m_Text[(int)eText.MESSAGE].SetPosition(new Vector2(480.0f, 300.0f));
                m_Text[(int)eText.MESSAGE].SetVisible(true);
                m_Button[(int)eButton.CHANGE_NO].SetVisible(true);
                MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CHANGE_NO].transform, 0.0f, 0.0f);
                m_Button[(int)eButton.CHANGE_YES].SetVisible(true);
                MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CHANGE_YES].transform, 0.0f, 0.0f);
                m_Button[(int)eButton.CHANGE_CANCEL].SetVisible(true);
                MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CHANGE_CANCEL].transform, 0.0f, 0.0f);
            }

            m_WindowMessage.Open();

            m_InitPhase = true;

            return;
        }

        m_InputEnable = true;
        if (m_WindowMessage.IsOpen())
        {
            for (int i = (int)eButton.CHANGE_NO; i <= (int)eButton.CHANGE_2_NO; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;

                        m_ChangeYesFlag = false;
                        m_ChangeCancelFlag = false;
                        m_WindowMessage.Close();

                        m_TagController.SetEditPartsSaveData(m_InitPartsJson, MonoSingleton<UserData>.instance.ShapeName);
                        MonoSingleton<UserData>.instance.TagPackage = m_InitPackage;
                        m_TagController.CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);

                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        break;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
            for (int i = (int)eButton.CHANGE_YES; i <= (int)eButton.CHANGE_2_YES; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;

                        m_ChangeYesFlag = true;
                        m_ChangeCancelFlag = false;
                        m_WindowMessage.Close();
                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        break;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
            for (int i = (int)eButton.CHANGE_CANCEL; i <= (int)eButton.CHANGE_CANCEL; i++)
            {
                if (m_InputEnable)
                {
                    if (m_Button[i].IsButton())
                    {
                        m_InputEnable = false;

                        m_ChangeYesFlag = false;
                        m_ChangeCancelFlag = true;

                        m_WindowMessage.Close();

                        MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
                        break;
                    }
                    else if (m_Button[i].IsDown())
                    {
                        m_InputEnable = false;
                        break;
                    }
                }
            }
        }
        else if (m_WindowMessage.IsClose())
        {
            m_Button[(int)eButton.CHANGE_NO].SetVisible(false);
            m_Button[(int)eButton.CHANGE_2_NO].SetVisible(false);
            m_Button[(int)eButton.CHANGE_YES].SetVisible(false);
            m_Button[(int)eButton.CHANGE_2_YES].SetVisible(false);
            m_Button[(int)eButton.CHANGE_CANCEL].SetVisible(false);
            m_Text[(int)eText.MESSAGE].SetVisible(false);

            if (m_ChangeYesFlag)
            {
                ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
            }
            else if (m_ChangeCancelFlag)
            {
                ChangePhase(ePhase.MAIN);
            }
            else
            {
                ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
            }
        }
    }

    void phaseSelectRecharge()
    {
        //Init
        //--------------------
        if (!m_InitPhase)
        {
            m_MainMenuGUI.SetSelectRecharge();

            m_TabBodyEditTag.SetDisableInput(true);

            m_InitPhase = true;

            return;
        }

        //Input
        //--------------------
        m_InputEnable = true;
        m_InputEnable &= m_MainMenuGUI.UpdateInput(m_InputEnable) ? false : true;

        if (m_MainMenuGUI.IsSelectRecharge())
        {
            return;
        }

        if (m_MainMenuGUI.IsRecharge())
        {
            return;
        }

        if (!m_MainMenuGUI.IsCommunicationWaitUseConsumeItem())
        {
            return;
        }

        //Next
        //--------------------
        MainMenuInterface.eAction next = m_MainMenuGUI.GetAction();

        ePhase mainPhase = ePhase.MAIN;
        m_TabBodyEditTag.SetDisableInput(false);

        if (next == MainMenuInterface.eAction.NJG_RECHARGE)
        {
            m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
            ChangePhase(mainPhase);
            if (m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION)
            {
                m_MainMenuGUI.SetCommunicationRehabilitation();
            }
        }
        else if (next == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK)
        {
            m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);

            MenuServerDataMan.GetComponent().ClearContinueFlag();
            ChangePhase(mainPhase);

            // スタミナドリンクを飲むとスタミナが戻る
            if (m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION)
            {
                m_MainMenuGUI.SetCommunicationRehabilitation();
            }
        }
        else if (next == MainMenuInterface.eAction.PURCHASE)
        {
            MonoSingleton<UserData>.instance.SelectedParts = 0;
            MonoSingleton<UserData>.instance.SelectedPartsPoint = 0;
            MonoSingleton<UserData>.instance.SelectedPartsPointDecide = 0;
            
            string playerEditData = m_TagController.GetEditPartsSaveData();
            if (playerEditData != m_InitPartsJson)
            {
                m_RequestNextScene = eNextScene.PURCHASE;
                ChangePhase(ePhase.CONFIRM_CHANGE);
            }
            else
            {
                m_RequestNextScene = eNextScene.PURCHASE;
                ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
            }
        }
        else
        {
            MenuServerDataMan.GetComponent().ClearContinueFlag();
            ChangePhase(mainPhase);
        }
    }

    void phaseCommunicationBuyShopItem()
    {
        //Init
        //--------------------
        if (!m_InitPhase)
        {
            if (MenuServerDataMan.GetComponent().IsContinueFlag())
            {
                return;
            }

            if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_BUY_SHOP_ITEM, m_ShopItemID, 1, 0.0f, string.Empty, null, false))
            {
                return;
            }

            m_InitPhase = true;

            return;
        }

        //Next
        //--------------------
        if (MenuServerDataMan.GetComponent().IsComplete())
        {
            m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
            m_TabBodyEditTag.ChangeDisp();

            MenuServerDataMan.GetComponent().ClearContinueFlag();
            ChangePhase(ePhase.MAIN);
        }
    }

    void phaseCommunicationSelectNewParts()
    {
        //Init
        //--------------------
        if (!m_InitPhase)
        {
            if (MenuServerDataMan.GetComponent().IsContinueFlag())
            {
                return;
            }

            if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_SELECT_NEW_PARTS, m_SelectItemID, 0, 0.0f, string.Empty, null, false))
            {
                return;
            }

            m_InitPhase = true;
            return;
        }

        //Next
        //--------------------
        if (MenuServerDataMan.GetComponent().IsComplete())
        {
            m_TabBodyEditTag.ChangeDisp();
            MenuServerDataMan.GetComponent().ClearContinueFlag();

            if (m_TutorialPhaseChangeCond == eTutorialChangeCond.SELECT_PARTS)
            {
                m_TutorialPhaseChangeCond = eTutorialChangeCond.NULL;
                ChangePhase(ePhase.TUTORIAL);
                m_InitPhase = true;
                return;
            }
            ChangePhase(ePhase.MAIN);
        }
    }

    void phaseCommunicationUpdateWrestlerData()
    {
        //Init
        //--------------------
        if (!m_InitPhase)
        {
            if (MenuServerDataMan.GetComponent().IsContinueFlag())
            {
                return;
            }

            if (!MenuServerDataMan.GetComponent().IsEnableRequest(MenuServerDataMan.eKind.TRANSMIT_UPDATE_WRESTLER_EDIT))
            {
                return;
            }

            m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);

            string edit_str = m_PlayerController.GetEditPartsSaveData();
            if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_UPDATE_WRESTLER_EDIT, edit_str, string.Empty, false))
            {
                return;
            }

            m_InitPhase = true;

            return;
        }

        //Place
        //--------------------
        if (MenuServerDataMan.GetComponent().IsComplete())
        {
            MenuServerDataMan.GetComponent().ClearContinueFlag();
            ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
        }
    }

    void phaseCommunicationUpdateUserDataLast()
    {
        //Init
        //--------------------
        if (!m_InitPhase)
        {
            if (MenuServerDataMan.GetComponent().IsContinueFlag())
            {
                return;
            }

            m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);

            TutorialMan.TogetherTutorialFlag();

            if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_TAG_DATA, 0, 0, 0.0f, string.Empty, null, false))
            {
                return;
            }

            m_InitPhase = true;

            return;
        }

        //Place
        //--------------------
        if (MenuServerDataMan.GetComponent().IsComplete())
        {
            MenuServerDataMan.GetComponent().ClearContinueFlag();
            TransNextScene(m_RequestNextScene);
        }
    }

	void phaseTutorial()
	{
		if (!m_InitPhase)
		{
            m_TutorialMan.Play();
            TutorialMan.TogetherTutorialFlag();
            m_TutorialPlay = true;
			m_InitPhase = true;
            return;
		}

        if (m_TutorialMan.IsAdvance())
        {
            m_TutorialCount = 0;
        }

        if (m_TutorialMan.IsFinish())
        {
            ChangePhase(ePhase.MAIN);
            MonoSingleton<UserData>.instance.TutorialFirstEdit = true;
            MonoSingleton<UserData>.instance.Save();

            m_MainMenuGUI.SetDisableInput(false);
            m_MainMenuGUI.SetDisableButton(false, false);
            m_TutorialPlay = false;
            m_InitPhase = true;
            return;
        }

        m_TutorialMan.GetAppearMessage();

        if (m_TutorialMan.IsPause())
        {
            m_TutorialMan.GetLastAppearMessage();
        }
	}

    void phaseFadeIn()
    {
        if( MonoSingleton<FadeScreen>.instance.FadeIn() )
        {
            ChangePhase(m_NextPhase);
        }
    }

    void phaseFadeOut()
    {
        if( MonoSingleton<FadeScreen>.instance.FadeOut() )
        {
            ChangePhase(m_NextPhase);
        }
    }

    void phaseWait()
    {
        m_WaitTimer -= Time.deltaTime;
        if( m_WaitTimer <= 0.0f )
        {
            ChangePhase(m_NextPhase);
        }
    }

    void phaseNextLevel()
    {
        MenuCommon.FinalizeScene();

        if( m_TutorialMan != null )
        {
            m_TutorialMan.Close();
        }
        m_TabBodyEditTag.Finish();

        MonoSingleton<UserData>.instance.Save();
        MonoSingleton<UserData>.instance.ApplyTagFullParam(-1, 0);

        m_PlayerWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
        m_PlayerWrestler.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);;

		m_TagWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
		m_TagWrestler.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

        m_EnemyWrestler.transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
        
        GameCameraMan cameraMan = MonoSingleton<GameCameraMan>.instance;
        Camera cam = cameraMan.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
        cam.gameObject.transform.localPosition = Vector3.zero;
        cam.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);

        MonoSingleton<GameDataMan>.instance.CacheClear();

        if (m_NextScene == eNextScene.MAIN_MENU_TAG)
        {
            MonoSingleton<UserData>.instance.EditPartsSelectMode = 0;
            if( s_SourceScene == eNextScene.MAIN_MENU_TAG )
            {
                Application.LoadLevel("MainMenuTag");
            }
            else if( s_SourceScene == eNextScene.MAP )
            {
                MapMenuTag.s_SourceScene = MapMenuTag.eNextScene.PARTS_TAG;
                Application.LoadLevel("MapMenuTag");
            }
            else if( s_SourceScene == eNextScene.ONLINE )
            {
                MapOnlineTag.s_SourceScene = MapOnlineTag.eNextScene.PARTS_TAG;
                Application.LoadLevel("MapOnlineTag");
            }
            else if( s_SourceScene == eNextScene.REGULATION )
            {
                if( (int)MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0 )
                {
                    s_SourceScene = eNextScene.MAIN_MENU_TAG;
                    MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.MAIN_MENU;
                    Application.LoadLevel("MainMenuTag");
                }
                else
                {
                    MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.PARTS_TAG;
                    Application.LoadLevel("MapRegulationTag");
                }
            }
            else if( s_SourceScene == eNextScene.RAID )
            {
                if( (int)MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0 )
                {
                    s_SourceScene = eNextScene.MAIN_MENU_TAG;
                    MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.MAIN_MENU;
                    Application.LoadLevel("MainMenuTag");
                }
                else
                {
                    MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.PARTS_TAG;
                    Application.LoadLevel("MapRaidTag");
                }
            }
            else if( s_SourceScene == eNextScene.G1 )
            {
                if( (int)MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0 )
                {
                    s_SourceScene = eNextScene.MAIN_MENU_TAG;
                    MapG1.s_SourceScene = MapG1.eNextScene.MAIN_MENU;
                    Application.LoadLevel("MainMenuTag");
                }
                else
                {
                    MapG1.s_SourceScene = MapG1.eNextScene.PARTS;
                    Application.LoadLevel("MapG1");
                }
            }
            else if( s_SourceScene == eNextScene.STAR )
            {
                if( (int)MonoSingleton<RegulationBattleInfo>.instance.GetRegulationBattleDataNum() == 0 )
                {
                    s_SourceScene = eNextScene.MAIN_MENU_TAG;
                    MapStarTag.s_SourceScene = MapStarTag.eNextScene.MAIN_MENU;
                    Application.LoadLevel("MainMenuTag");
                }
                else
                {
                    MapStarTag.s_SourceScene = MapStarTag.eNextScene.PARTS_TAG;
                    Application.LoadLevel("MapStarTag");
                }
            }
        }
        else if( m_NextScene == eNextScene.PURCHASE )
        {
            Purchase.s_SourceScene = Purchase.eNextScene.BODY_MAKE_TAG;
            Application.LoadLevel("Purchase");
        }
    }

	bool UpdatePlayerModel(bool inputEnable)
	{
        GameCameraMan cameraMan = MonoSingleton<GameCameraMan>.instance;
        Camera cam = cameraMan.GetCamera(GameCameraMan.eCamera.CAMERA_3D);

        float camMove = 0.0f;
		m_InputPinch.Update(inputEnable);
		float pinch = m_InputPinch.GetPinch();
		float rate = 1.0f - (pinch / PINCH_MAX);
		Vector3 difPos = new Vector3(DIF_PLAYER_POS_X, 0.0f, DIF_PLAYER_POS_Z);
		Vector3 copy = m_PlayerLocalPosition;
		copy.x = MIN_PLAYER_POS_X + (difPos.x * rate);
		copy.z = MIN_PLAYER_POS_Z + (difPos.z * rate);
        m_PlayerLocalPosition = copy;

        m_TagWrestler.transform.localPosition = copy;

        Vector3 hidePlayerPos = m_PlayerLocalPosition;
        hidePlayerPos.z -= 10.0f;
        m_PlayerWrestler.transform.localPosition = hidePlayerPos;
        m_EnemyWrestler.transform.localPosition = hidePlayerPos;
        
        inputEnable &= m_InputPinch.IsPinch() ? false : true;


		// モデル回転
		m_InputSwipe[0].Update(inputEnable);
        float roteY = m_InputSwipe[0].GetScrollH();
        roteY = 360.0f - (roteY / PLAYER_ROTATE_RATE);
        m_TagWrestler.transform.localRotation = Quaternion.Euler(0.0f, roteY, 0.0f);

		// カメラ移動
		camMove = m_InputSwipe[0].GetScrollV();
        camMove /= CAMERA_MOVE_Y_SCREEN;
        camMove = CAMERA_MOVE_Y_MAX - (camMove * (-CAMERA_MOVE_Y_MAX));
        inputEnable &= (m_InputSwipe[0].IsInput() ? false : true);

        Vector3 camPos = cam.transform.localPosition;
        camPos.y = CAMERA_Y_MAX + camMove;
        cam.transform.localPosition = camPos;
		return inputEnable;
	}

    bool UpdateInputCommon(bool inputEnable)
    {
        if (m_DisableInput)
        {
            return inputEnable;
        }
        if (m_TutorialPlay)
        {
            return inputEnable;
        }

        //戻る
        //--------------------
        inputEnable &= m_MainMenuGUI.UpdateInput(inputEnable) ? false : true;
        MainMenuInterface.ConnectData connect = m_MainMenuGUI.GetConnectData();
        switch (connect.m_Condition)
        {
            case MainMenuInterface.eCondition.BACK_SCENE:
                {
                    string playerEditData = m_TagController.GetEditPartsSaveData();
                    if (playerEditData != m_InitPartsJson)
                    {
                        m_RequestNextScene = eNextScene.MAIN_MENU_TAG;
                        ChangePhase(ePhase.CONFIRM_CHANGE);
                    }
                    else
                    {
                        m_RequestNextScene = eNextScene.MAIN_MENU_TAG;
                        ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
                    }
                }
                return false;

            case MainMenuInterface.eCondition.PARCHASE_SCENE:
                MonoSingleton<UserData>.instance.SelectedParts = 0;
                MonoSingleton<UserData>.instance.SelectedPartsPoint = 0;
                MonoSingleton<UserData>.instance.SelectedPartsPointDecide = 0;

                string playerEditDataPurchase = m_TagController.GetEditPartsSaveData();
                if (playerEditDataPurchase != m_InitPartsJson)
                {
                    m_RequestNextScene = eNextScene.PURCHASE;
                    ChangePhase(ePhase.CONFIRM_CHANGE);
                }
                else
                {
                    m_RequestNextScene = eNextScene.PURCHASE;
                    ChangePhase(ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST);
                }
                return false;

            case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
                {
                    if (connect.m_Failed)
                    {
                        ChangePhase(ePhase.SELECT_RECHARGE);
                        m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
                    }
                }
                return false;

            case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
                {
                    if (connect.m_Failed)
                    {
                        ChangePhase(ePhase.SELECT_RECHARGE);
                        m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
                    }
                }
                return false;
        }
        bool openWindow = false;
        openWindow |= connect.m_OpenWindowRecharge ? true : false;
        openWindow |= connect.m_SelectMassage ? true : false;
        openWindow |= connect.m_SelectRehabilitation ? true : false;
        openWindow |= connect.m_SelectRecharge ? true : false;
        openWindow |= connect.m_Rename ? true : false;
        m_TabBodyEditTag.SetDisableInput(openWindow);
        return inputEnable;
    }
    void ChangePlayerParts(int partsId, int partsColor, bool updateParam)
    {
        if (partsId <= 0)
        {
            return;
        }

        m_TagController.SetEditParts(partsId, partsColor);
        m_LastPartsJson = m_TagController.GetEditPartsSaveData();
        
        MonoSingleton<UserData>.instance.ApplyTagFullParam(-1, 0);
    }

    void ChangePhase(ePhase phase, ePhase next = ePhase.NULL)
    {
        m_Phase = phase;
        m_NextPhase = next;
        m_InitPhase = false;
    }

    void TransNextScene(eNextScene scene)
    {
        ChangePhase(ePhase.FADE_OUT, ePhase.NEXT_LEVEL);
        m_NextScene = scene;
    }
}
