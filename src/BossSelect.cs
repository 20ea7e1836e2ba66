/*
 * Runs the scene where the player picks a stage's boss opponent. Awake reads the current stage and
 * boss progress from UserData, builds the plate sprites, buttons, dialogue text, stage number and
 * title icon from layout assets, and sets up a horizontal swipe over the character plates. Update
 * runs one phase method per frame. A phase starts with m_InitPhase false, so its first call does
 * setup and later calls poll for completion. The flow runs through menu communication, fade in,
 * plates entering, boss dialogue and selection, and then either plates leaving or a recharge flow.
 * Every scene change goes through TransNextScene, which waits on server requests before fading out
 * and loading the map, purchase or battle scene.
 */
#define RELEASE

using UnityEngine;

public class BossSelect : MonoBehaviour
{
	// ------------------------------------------------
	// Enum

	enum eText
	{
		SERIF,
		MAX
	};

	/// <summary>
	/// Sprite i is created from layout entry i, so these members must stay in the same order as the
	/// first 45 entries of eLayout. Plates 01–20 and black plates 01–20 are contiguous ranges that
	/// the loops walk by offset from their first member.
	/// </summary>
	enum eSprite
	{
		SCROLL_BG,
		TEXT_WINDOW_L, TEXT_WINDOW_R, FIGHT_TEXT_BOSS,
		CHARACTER_PLATE_CURSOR,
		CHARACTER_PLATE_01, CHARACTER_PLATE_02, CHARACTER_PLATE_03, CHARACTER_PLATE_04, CHARACTER_PLATE_05,
		CHARACTER_PLATE_06, CHARACTER_PLATE_07, CHARACTER_PLATE_08, CHARACTER_PLATE_09, CHARACTER_PLATE_10,
		CHARACTER_PLATE_11, CHARACTER_PLATE_12, CHARACTER_PLATE_13, CHARACTER_PLATE_14, CHARACTER_PLATE_15,
		CHARACTER_PLATE_16, CHARACTER_PLATE_17, CHARACTER_PLATE_18, CHARACTER_PLATE_19, CHARACTER_PLATE_20,
		CHARACTER_PLATE_BLACK_01, CHARACTER_PLATE_BLACK_02, CHARACTER_PLATE_BLACK_03, CHARACTER_PLATE_BLACK_04, CHARACTER_PLATE_BLACK_05,
		CHARACTER_PLATE_BLACK_06, CHARACTER_PLATE_BLACK_07, CHARACTER_PLATE_BLACK_08, CHARACTER_PLATE_BLACK_09, CHARACTER_PLATE_BLACK_10,
		CHARACTER_PLATE_BLACK_11, CHARACTER_PLATE_BLACK_12, CHARACTER_PLATE_BLACK_13, CHARACTER_PLATE_BLACK_14, CHARACTER_PLATE_BLACK_15,
		CHARACTER_PLATE_BLACK_16, CHARACTER_PLATE_BLACK_17, CHARACTER_PLATE_BLACK_18, CHARACTER_PLATE_BLACK_19, CHARACTER_PLATE_BLACK_20,
		MAX
	};

	enum eButton
	{
		BackButton,
		FightButton,
		MAX
	}

	/// <summary>
	/// Indexes m_InputSwipe and m_Scroll, both of which hold exactly one entry.
	/// </summary>
	enum eSwipe
	{
		SCROLL_CHARACTER_PLATE,
		MAX,
		NULL = -1
	};

	/// <summary>
	/// The fade and wait phases hand over to m_NextPhase when they finish; every other phase picks
	/// its successor itself.
	/// </summary>
	private enum ePhase : int
	{
		MAIN_MENU_UPDATE,

		CHARA_IN,
		SERIF,
		SELECT,
		CHARA_OUT,

		SELECT_RECHARGE,
		CHECK_ACT_COMMUNICATION,

		FADE_IN,
		FADE_OUT,
		WAIT,

		NEXT_LEVEL,
		MAX,
		NULL = -1,
	}

	private enum eNextScene : int
	{
		MAP,
		BATTLE,
		PURCHASE,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Values index m_SpriteLayout entries. START and SCROLL_BG are both 0. The last three entries
	/// sit just past eSprite.MAX (45): 45 is the alternate fight text, 46 is eSprite.MAX + 1 and 47
	/// is eSprite.MAX + 2, which is how Awake finds the number and icon layouts.
	/// </summary>
	enum eLayout
	{
		START,	//スタート
		SCROLL_BG = 0,		//スクロールBG
		TEXT_WINDOW_L = 1,	//テキストウィンドウ左
		TEXT_WINDOW_R = 2,	//テキストウィンドウ右
		FIGHT_TEXT_BOSS = 3,	//泥棒会見チケットスポット_戦う文字ボス
		CHARACTER_PLATE_CURSOR = 4,	//キャラプレートカーソル
		CHARACTER_PLATE_01 = 5,	//キャラプレート_01
		CHARACTER_PLATE_02 = 6,	//キャラプレート_02
		CHARACTER_PLATE_03 = 7,	//キャラプレート_03
		CHARACTER_PLATE_04 = 8,	//キャラプレート_04
		CHARACTER_PLATE_05 = 9,	//キャラプレート_05
		CHARACTER_PLATE_06 = 10,	//キャラプレート_06
		CHARACTER_PLATE_07 = 11,	//キャラプレート_07
		CHARACTER_PLATE_08 = 12,	//キャラプレート_08
		CHARACTER_PLATE_09 = 13,	//キャラプレート_09
		CHARACTER_PLATE_10 = 14,	//キャラプレート_10
		CHARACTER_PLATE_11 = 15,	//キャラプレート_11
		CHARACTER_PLATE_12 = 16,	//キャラプレート_12
		CHARACTER_PLATE_13 = 17,	//キャラプレート_13
		CHARACTER_PLATE_14 = 18,	//キャラプレート_14
		CHARACTER_PLATE_15 = 19,	//キャラプレート_15
		CHARACTER_PLATE_16 = 20,	//キャラプレート_16
		CHARACTER_PLATE_17 = 21,	//キャラプレート_17
		CHARACTER_PLATE_18 = 22,	//キャラプレート_18
		CHARACTER_PLATE_19 = 23,	//キャラプレート_19
		CHARACTER_PLATE_20 = 24,	//キャラプレート_20
		CHARACTER_PLATE_BLACK_01 = 25,	//キャラプレート
		CHARACTER_PLATE_BLACK_02 = 26,	//キャラプレート
		CHARACTER_PLATE_BLACK_03 = 27,	//キャラプレート
		CHARACTER_PLATE_BLACK_04 = 28,	//キャラプレート
		CHARACTER_PLATE_BLACK_05 = 29,	//キャラプレート
		CHARACTER_PLATE_BLACK_06 = 30,	//キャラプレート
		CHARACTER_PLATE_BLACK_07 = 31,	//キャラプレート
		CHARACTER_PLATE_BLACK_08 = 32,	//キャラプレート
		CHARACTER_PLATE_BLACK_09 = 33,	//キャラプレート
		CHARACTER_PLATE_BLACK_10 = 34,	//キャラプレート
		CHARACTER_PLATE_BLACK_11 = 35,	//キャラプレート
		CHARACTER_PLATE_BLACK_12 = 36,	//キャラプレート
		CHARACTER_PLATE_BLACK_13 = 37,	//キャラプレート
		CHARACTER_PLATE_BLACK_14 = 38,	//キャラプレート
		CHARACTER_PLATE_BLACK_15 = 39,	//キャラプレート
		CHARACTER_PLATE_BLACK_16 = 40,	//キャラプレート
		CHARACTER_PLATE_BLACK_17 = 41,	//キャラプレート
		CHARACTER_PLATE_BLACK_18 = 42,	//キャラプレート
		CHARACTER_PLATE_BLACK_19 = 43,	//キャラプレート
		CHARACTER_PLATE_BLACK_20 = 44,	//キャラプレート
		LAYOUT_FIGHT_TEXT_BOSS_2 = 45,	//泥棒会見チケットスポット_戦う文字ボス
		NUMBER_STAGE_NO = 46,	//ステージNo
		ICON_STAGE_TITLE = 47,	//アイコンタイトル
		MAX,
	};

	enum eIcon
	{
		STAGE_TITLE = 0,	//アイコンタイトル
		MAX,
		NULL = -1
	}

	enum eNumber
	{
		STAGE_NO = 0,	//ステージNo
		MAX,
		NULL = -1
	}


	// ==============================================================
	// Const

	private const int MIN_CHARA_NUM			= 3;
	/// <summary>
	/// InitCharacterNum rejects boss counts outside MIN_CHARA_NUM..MAX_CHARA_NUM, and m_BossIndex
	/// has one slot per possible plate.
	/// </summary>
	private const int MAX_CHARA_NUM			= 20;
	/// <summary>
	/// Horizontal distance between neighbouring plates. Scrolling to boss index n means an offset
	/// of -CHARA_SPACE * n, so index 2 gives -480.
	/// </summary>
	private const float CHARA_SPACE			= 240.0f;



	// ==============================================================
	// variable

	/*
	 *GUI
	 */
	// インスペクタから操作できます
	[SerializeField] private GameObject				m_Gui						= null;
	[SerializeField] private GameObject				m_Btn						= null;
	[SerializeField] private TextAsset				m_SpriteLayout				= null;
	[SerializeField]
	private TextAsset									m_BtnSpriteLayout			= null;
	[SerializeField] private TextAsset				m_NumberSpriteLayout 		= null;
	[SerializeField] private TextAsset				m_IconSpriteLayout		 	= null;
	// Font
	private GameFont[]								m_Text						= null;
	// Sprite
	GameSpriteMan.SpriteInit[]						m_SpriteInit				= null;
	/// <summary>
	/// Indexed by eSprite. Slot i was built from m_SpriteInit[i].
	/// </summary>
	private GameSprite2D[]							m_Sprite					= null;
	GameSpriteMan.SpriteInit[]						m_BtnSpriteInit				= null;
	/// <summary>
	/// Indexed by eButton. Only FightButton is polled in phaseSelect.
	/// </summary>
	private GameButton[]							m_Button					= null;
	private NumberBase[]							m_Number					= null;
	private IconBase[]								m_Icon						= null;


	/*
	 *メニュー予定
	 */
	[SerializeField]
	private GameObject								m_MainMenuInterfacePrefab	= null;
	/// <summary>
	/// Shared menu interface that lives under a persistent parent, so it can be reused across scene
	/// loads.
	/// </summary>
	private MainMenuInterface						m_MainMenuGUI				= null;


	// message
	[SerializeField]
	private TextAsset								m_BossSerifText				= null;
	private BossSerifMan							m_BossSerifMan				= null;


	/// <summary>
	/// m_NextPhase is the target after a fade or wait. m_InitPhase is false on the first call of a
	/// phase and true after its setup pass.
	/// </summary>
	private ePhase									m_Phase;
	private ePhase									m_NextPhase;
	private bool									m_InitPhase;
	private float									m_WaitTimer;


	/// <summary>
	/// Set by TransNextScene and read by phaseNextLevel. phaseCheckActCommunication downgrades
	/// BATTLE to MAP when the battle start fails.
	/// </summary>
	private eNextScene								m_NextScene;
	/// <summary>
	/// Recomputed every frame in phaseSelect. It is cleared by menu input, an open player-condition
	/// panel, a pressed or held button, or an active swipe.
	/// </summary>
	private bool									m_InputEnable;

	private int										m_StageNumber;
	private int										m_MaxChara;
	/// <summary>
	/// Zero-based position of the chosen boss within the stage. Awake clamps it to at most
	/// m_MaxChara - 1.
	/// </summary>
	private int										m_CharaIndex;
	/// <summary>
	/// Per slot, the stage-independent boss index used to find the wrestler ID and plate texture.
	/// Unused slots are 0.
	/// </summary>
	private int[]									m_BossIndex;

	private InputSwipe[]							m_InputSwipe				= null;
	/// <summary>
	/// Horizontal plate offset, kept by the swipe between -CHARA_SPACE * (m_MaxChara - 1) and 0.
	/// </summary>
	private float[]									m_Scroll					= null;

	/// <summary>
	/// Remembers which fighting-spirit action failed, so that after a recharge the rehabilitation
	/// communication can be restarted.
	/// </summary>
	private MainMenuInterface.eAction				m_RechargeAction;


	// ==============================================================

	void Awake()
	{
		this.gameObject.AddComponent<GlobalScriptManLoader>();
		MenuServerDataMan.AddComponent();

		MenuCommon.InitializeScene();
		MonoSingleton<UserData>.instance.GameMatchMode = UserData.eMatch.SINGLE;

		// Initialize Valuable
		m_Phase						= ePhase.SELECT;
		// m_Phase is replaced by MAIN_MENU_UPDATE at the end of Awake.
		m_NextPhase					= ePhase.NULL;
		m_InitPhase					= false;
		m_WaitTimer					= 0.0f;

		m_NextScene					= eNextScene.NULL;
		m_InputEnable				= false;

		m_StageNumber				= 0;
		m_MaxChara					= 0;
		m_CharaIndex				= 0;
		m_BossIndex					= new int[MAX_CHARA_NUM];
		for (int i = 0; i < MAX_CHARA_NUM; i++) { m_BossIndex[i]	= 0; }

		m_Scroll					= new float[1];
		for (int i = 0; i < 1; i++)
		{
			m_Scroll[i]				= 0;
		}

		m_RechargeAction			= MainMenuInterface.eAction.NULL;

		// ステージ番号とボスインデックス
		int stageNumber				= 0;
		int bossIndex				= 0;
		{
			//今のステージ番号
			int nowStageNumber		= MonoSingleton<UserData>.instance.NowStageNumber;

			//倒したボスの数
			bossIndex				= MonoSingleton<UserData>.instance.StageBossCount;
			// From stage 6 onward, or after two or more retries of the current stage, the boss
			// position comes from the stored retry progress instead of the defeated-boss count.
			if (nowStageNumber >= 6 || MonoSingleton<UserData>.instance.GetBossRetryCount(nowStageNumber) >= 2)
			{
				bossIndex			= MonoSingleton<UserData>.instance.GetBossRetryProg(nowStageNumber);
			}
			stageNumber				= nowStageNumber;
		}

		// ボスインデックス初期化
		m_StageNumber				= stageNumber;
		m_MaxChara					= BattleConst.GetStageBossCharaCount(m_StageNumber);
		// Only the upper bound is clamped. With 5 bosses and a bossIndex of 5 or more, the
		// selection becomes 4, the last boss.
		m_CharaIndex				= (bossIndex >= m_MaxChara) ? m_MaxChara - 1: bossIndex;
		for (int i = 0; i < MAX_CHARA_NUM; i++) { m_BossIndex[i] = i < m_MaxChara ? MenuCommon.GetBossCharaTotalIndex(m_StageNumber, i) : 0; }


		// Generate Sprite
		m_SpriteInit				= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, Util.ToInt(eLayout.MAX));
		// Only the first layout entry, the scroll background, is stretched to full screen.
		m_SpriteInit[0]				= MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[0]);

		// Sprite
		m_Sprite					= new GameSprite2D[(int)eSprite.MAX];
		for (int i = 0; i < (int)eSprite.MAX; i++)
		{
			int index				= i;
			// The shared loop index ties sprite i to layout i, which depends on eSprite and
			// eLayout staying aligned.
			m_Sprite[i]				= MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[index], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
		}

		m_Sprite[(int)eSprite.SCROLL_BG].SetMaterial(GameSpriteMan.eMaterial.UV_SCROLL);
		m_Sprite[(int)eSprite.SCROLL_BG].SetShaderUvScroll(1.0f, 0.0f, -1.0f);

		// Shifts every plate and the cursor so the selected plate sits where plate 01 would be.
		// For index 3 the offset is -720. It matches the starting value of m_Scroll below.
		Vector2 prevOffset			= new Vector2(CHARA_SPACE * (m_CharaIndex) * -1, 0);
		for(int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.CHARACTER_PLATE_BLACK_20 + 1; ++i)
		{
			m_Sprite[i].SetPosOffset(prevOffset.x, prevOffset.y);
		}
		m_Sprite[(int)eSprite.CHARACTER_PLATE_CURSOR].SetPosOffset(prevOffset.x, prevOffset.y);

		//ステージキャラ選択画面は画像で分けるように変更
		if( 6 <= m_StageNumber)
		{
			// From stage 6 onward, the fight text swaps to the alternate image stored in layout
			// entry 45.
			m_Sprite[(int)eSprite.FIGHT_TEXT_BOSS].ChangeSpriteTexture( m_SpriteInit[ (int)eLayout.LAYOUT_FIGHT_TEXT_BOSS_2 ] );
		}

		// Button Sprite
		m_BtnSpriteInit					= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);

		// Each button takes m_ButtonNum[i] + 1 = 2 consecutive button sprite entries. btnIndex
		// advances by 2, so Back uses entries 0–1 and Fight uses 2–3.
		int[] m_ButtonNum = new int[] {1, 1};
		int btnIndex = 0;

		m_Button = new GameButton[(int)eButton.MAX];
		for( int i = 0; i < (int)eButton.MAX; ++i ) {
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, m_ButtonNum[i] + 1, btnIndex, m_Btn.transform);
			m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			btnIndex += m_ButtonNum[i] + 1;
		}
		// Backing out goes through the main menu's BACK_SCENE condition rather than this button.
		m_Button[(int)eButton.BackButton].SetVisible (false);

		// Text
		m_Text							= new GameFont[(int)eText.MAX];

		Vector3[] pos					= new Vector3[] { new Vector3(560, 539, 0), new Vector3(560, 564, 0) };
		int textID						= (int)eText.SERIF;
		// The dialogue text starts empty at pos[1]. phaseSerif moves it and sets its line spacing
		// every frame.
		m_Text[textID]					= MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, pos[1].x, pos[1].y, "", null);
		m_Text[textID].SetSize(0.6f);
		m_Text[textID].SetVisible(true);
		m_Text[textID].SetLineSpacing(0.7f);
		m_Text[textID].gameObject.layer	= 21;
		m_Text[textID].transform.parent		= m_Gui.transform;
		m_Text[textID].transform.localScale		= Vector3.one;


		// stage number
		GameSpriteMan.SpriteInit[] numberSpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout, -1);
		NumberBase.InitParam[] param	= new NumberBase.InitParam[] {
			new NumberBase.InitParam(m_StageNumber, 3, NumberBase.ePivot.LEFT_DISP, false, false, true, 32.0f, 32.0f),	/*ステージNo*/
		};

		m_Number = new NumberBase[(int)eNumber.MAX] ;
		for (int i = 0; i < (int)eNumber.MAX; ++i)
		{
			// 45 + 1 + 0 = 46, which is eLayout.NUMBER_STAGE_NO.
			int index2 = (int)eSprite.MAX + 1 + i;

			m_Number[i] = NumberBase.Initialize(m_SpriteInit[index2], m_Gui.transform, numberSpriteInit, param[i]);
			m_Number[i].SetLayer(20);
		}

		// icon
		m_Icon						= new IconBase[(int)eIcon.MAX];
		{
			int icon				= (int)eIcon.STAGE_TITLE;
			// 45 + 2 + 0 = 47, which is eLayout.ICON_STAGE_TITLE.
			int index2				= (int)eSprite.MAX + 2 + icon;
			GameSpriteMan.SpriteInit[] iconSpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout, -1);
			m_Icon[icon]			= IconBase.Initialize(m_SpriteInit[index2], m_Gui.transform, iconSpriteInit, m_StageNumber);
			m_Icon[icon].SetLayer	(20);
		}

		//スクロール初期化

		m_InputSwipe = new InputSwipe[1];

		for (int i = 0; i <= 0; ++i)
		{
			// With 5 bosses the range is -960..0. The swipe starts at the current boss's offset.
			float scrollMin			= CHARA_SPACE * (m_MaxChara - 1) * -1;
			float scrollMax			= 0.0f;
			m_Scroll[i]				= CHARA_SPACE * (m_CharaIndex) * -1;

			m_InputSwipe[i]			= new InputSwipe();
			m_InputSwipe[i].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
			m_InputSwipe[i].Initialize(scrollMin, scrollMax, m_Scroll[i]);
		}

		//メニューGUI
		{
			// The parent is kept across scene loads, so a menu created by an earlier scene is
			// found and reinitialised rather than instantiated again.
			GameObject parent_go = GameObject.Find("PARENT_MAIN_MENU_UI");
			if (parent_go == null)
			{
				//new
				parent_go = new GameObject ("PARENT_MAIN_MENU_UI");
				DontDestroyOnLoad (parent_go);
			}

			Transform parent_tr = parent_go.transform;
			Transform go_tr = parent_tr.Find ("MAIN_MENU_UI");
			if (go_tr == null)
			{
				//new instance
				GameObject go = GameObject.Instantiate (m_MainMenuInterfacePrefab) as GameObject;
				m_MainMenuGUI = go.GetComponent<MainMenuInterface> ();
				m_MainMenuGUI.Init (MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.FRONT, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK);
				m_MainMenuGUI.SetDisableButton (true, false);
				go.name = "MAIN_MENU_UI";
				m_MainMenuGUI.transform.parent = parent_tr;
			}
			else
			{
				//使いまわし
				GameObject go = go_tr.gameObject;
				m_MainMenuGUI = go.GetComponent<MainMenuInterface> ();
				m_MainMenuGUI.Reinit (MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.FRONT, GameSpriteMan.eLayer.BACK, MainMenuInterface.eBackType.BACK);
				m_MainMenuGUI.SetDisableButton (true, false);
			}
		}

		// Serif
		// ==============================================================
		m_BossSerifMan				= gameObject.AddComponent<BossSerifMan>();
		//Analyze
		{
			// The dialogue script is loaded from Resources and parsed before SetStartType chooses
			// the lines for this stage and boss position.
			TextAsset bossSerif			= (TextAsset)Resources.Load("Ui/Text/BossMessage", typeof(TextAsset));
			string buf					= bossSerif.text;
			m_BossSerifMan.Analyze(buf);
		}

		m_BossSerifMan.SetStartType(m_StageNumber, m_CharaIndex);



		// Set
		// Character
		InitCharacterNum(m_MaxChara, true, true, true, true);
		// Places the cursor at the selected plate's layout position. The scroll offset set above
		// moves it along with the plates.
		SetSelectCharacter(m_CharaIndex);

		// StageNo
		SetStageNo(m_StageNumber);


		// BGM
		// ==============================================================
		MonoSingleton<GameBgmMan>.instance.Play(GameBgmMan.eBgmNum.MENU_BGM);
		MonoSingleton<GameBgmMan>.instance.SetLoop(true);

		// Clearing the init flag makes the first Update run the menu communication setup.
		ChangePhase(ePhase.MAIN_MENU_UPDATE);
	}

	void Update()
	{
		// NULL and MAX match no case, so the frame does nothing.
		switch(m_Phase)
		{
		case ePhase.MAIN_MENU_UPDATE:	phaseMainMenuUpdate();	break;
		case ePhase.CHARA_IN:			phaseCharaIn();			break;
		case ePhase.SERIF:				phaseSerif();			break;
		case ePhase.SELECT:				phaseSelect();			break;
		case ePhase.CHARA_OUT:			phaseCharaOut();		break;
		case ePhase.SELECT_RECHARGE:	phaseSelectRecharge();	break;
		case ePhase.CHECK_ACT_COMMUNICATION:	phaseCheckActCommunication();	break;

		case ePhase.FADE_IN:			phaseFadeIn();			break;
		case ePhase.FADE_OUT:			phaseFadeOut();			break;
		case ePhase.WAIT:				phaseWait();			break;

		case ePhase.NEXT_LEVEL:			phaseNextLevel();		break;
		}
	}

	private void phaseMainMenuUpdate()
	{
		// On the first pass, menu communication is switched on and the phase keeps retrying until
		// the menu reports it is active. After that, the phase waits for that communication to end
		// and then fades in to CHARA_IN.
		if (!m_InitPhase) {

			m_MainMenuGUI.SetEnableCommunicationMainMenu (true, true);

			if			(!m_MainMenuGUI.IsCommunicationMainMenu())		{ return; }

			MonoSingleton<IconMan>.instance.Set (IconMan.eKind.COMMUNICATION, 0, 0);
			m_InitPhase = true;
			return;

		} else {

			if(!m_MainMenuGUI.IsCommunicationMainMenu())
			{
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);
				m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.INTERFACE);
				ChangePhase(ePhase.FADE_IN, ePhase.CHARA_IN);
				return;
			}

		}
	}

	
	// 出現
	private void phaseCharaIn()
	{
		// The entry frame only marks the phase as started. Animation checks begin on the next
		// frame.
		if (m_InitPhase == false) { m_InitPhase = true; return; }

		bool check = true;	// 出現終了
		// Finishes once none of the first m_MaxChara normal plates is still playing animation 0.
		// Black plates and the cursor are not checked.
		for ( int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.CHARACTER_PLATE_01 + m_MaxChara; ++i)
		{
			check &= m_Sprite[i].IsAnim(0) ? false : true;
		}

		if (check)
		{
			ChangePhase(ePhase.SERIF);
		}
	}

	// サブセリフ
	private void phaseSerif()
	{
		if (!m_InitPhase)
		{
			// Setup starts the dialogue and the selected boss's cry voice once.
			m_BossSerifMan.Play();

			int boss		= m_BossIndex[m_CharaIndex];
			int wrestlerID	= MenuCommon.GetBossCharaWrestlerID(boss);
			WrestlerInfoData data	= MonoSingleton<WrestlerInfo>.instance.GetData(wrestlerID);
			// The voice number is CryNumber + 1, and it plays only when CryNumber is positive. A
			// wrestler with CryNumber 0 stays silent.
			int voice		= data.CryNumber + 1;
			if (data.CryNumber > 0)
			{
				MonoSingleton<GameVoiceMan>.instance.RegisterSampleCryVoice(voice);
				MonoSingleton<GameVoiceMan>.instance.CrySamplePlay();
			}
	
			Debug.Log("Boss serif : stage[" + m_StageNumber + "] chara[" + m_CharaIndex + "] boss[" + boss + "] wrestler[" + wrestlerID + "] voice[" + voice + "]");

			m_InitPhase = true;
			return;
		}

		if(Input.GetMouseButtonDown(0))
		{
			// A tap skips ahead in the dialogue. GetSerif below reports whether the dialogue has
			// ended.
			m_BossSerifMan.Skip();
		}

		bool endSerif					= false;
		string text						= string.Empty;
		int line						= 0;
		int bytes						= 0;
		// Fills the current text, its line count and its byte width, and returns true once the
		// dialogue is done.
		endSerif						= m_BossSerifMan.GetSerif(ref text, ref line, ref bytes);

		m_Text[(int)eText.SERIF].SetText(text);

		float pivotSize					= 18.0f;
		// Centres the text around x = 624 using 18 units per byte. For example, 20 bytes gives 624
		// - 180 = 444.
		float xPos						= 624 - (pivotSize * bytes) * 0.5f;
		// line indexes this table and the spacing table below, so it must be 0–5. Each line count
		// has its own y position.
		Vector2[] textPos						= new Vector2[] {	new Vector3(xPos,538,0), new Vector3(xPos,564,0), new Vector3(xPos,551,0),
																	new Vector3(xPos,538,0), new Vector3(xPos,532,0), new Vector3(xPos,526,0)};
		Vector2 pos						= textPos[line];
		m_Text[(int)eText.SERIF].SetPosition(pos);

		// Line spacing tightens for four and five lines, so longer dialogue stays inside the
		// window.
		float[] space					= new float[] {0.7f, 0.7f, 0.7f, 0.7f, 0.6f, 0.5f};
		m_Text[(int)eText.SERIF].SetLineSpacing(space[line]);

		if(endSerif)
		{
			ChangePhase(ePhase.SELECT);
		}
	}

	// 選択
	private void phaseSelect()
	{
		// Input starts enabled each frame. It is cleared if the menu consumed input, or while the
		// player-condition panel is not closed.
		m_InputEnable					= true;

		

		m_InputEnable					&= m_MainMenuGUI.UpdateInput(m_InputEnable) ? false : true;
		MainMenuInterface.ConnectData	connectData	= m_MainMenuGUI.GetConnectData();
		m_InputEnable					&= m_MainMenuGUI.IsClosePlayerCondition() ? true : false;

		// Back leaves for the map. A failed massage or rehabilitation opens the recharge flow and
		// remembers which one failed. A phase change here takes effect next frame, and the rest of
		// this frame's select logic still runs.
		switch (connectData.m_Condition) {

		case MainMenuInterface.eCondition.BACK_SCENE:
			TransNextScene(eNextScene.MAP);
			return;

		case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
			if (connectData.m_Failed) {
				ChangePhase (ePhase.SELECT_RECHARGE);
				m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
			}
			break;

		case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
			if (connectData.m_Failed) {
				ChangePhase (ePhase.SELECT_RECHARGE);
				m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
			}
			break;

		}
	

		// No selection or scrolling happens while the menu is communicating.
		if (m_MainMenuGUI.IsCommunication ())	{ return; }

		//
		// Logic
		//

		//行動力チェック
		if(MonoSingleton<UserData>.instance.ActionPoint < 1)
		{
			// With no action points left the battle cannot start, so the scene returns to the map.
			Debug.Log("Cancel boss battle : non action point[" + MonoSingleton<UserData>.instance.ActionPoint + "]");
			TransNextScene(eNextScene.MAP);
			return;
		}

		// Only index 1, FightButton, is polled. A press records the enemy wrestler and starts the
		// plates' exit. A held button disables input for the rest of the frame, so the swipe
		// cannot scroll.
		for (int i = 1; i <= 1; ++i)
		{
			if (m_InputEnable)
			{
				if (m_Button[i].IsButton())
				{
					m_InputEnable		= false;
			

					int boss										= m_BossIndex[m_CharaIndex];
					MonoSingleton<UserData>.instance.EnemyWrestlerId	= MenuCommon.GetBossCharaWrestlerID(boss);

					Debug.Log("Boss stage[" + m_StageNumber + "] chara[" + m_CharaIndex +" / "+ m_MaxChara + "] id[" + boss + "] wrestler id[" + MonoSingleton<UserData>.instance.EnemyWrestlerId + "]");

					ChangePhase(ePhase.CHARA_OUT);
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
					return;
				}
				else if (m_Button[i].IsDown())	{ m_InputEnable = false; break;}
			}
		}

		//キャラ選択スワイプ
		{
			int i = Util.ToInt(eSwipe.SCROLL_CHARACTER_PLATE);
			// The swipe receives the current input flag. While the swipe is active, input is
			// cleared for anything after it.
			m_InputSwipe[i].Update(m_InputEnable);
			m_Scroll[i]					= m_InputSwipe[i].GetScrollH();
			m_InputEnable				&= m_InputSwipe[i].IsInput() ? false : true;
		}

		//キャラ選択反映
		Vector2 pos						= new Vector2(m_Scroll[Util.ToInt(eSwipe.SCROLL_CHARACTER_PLATE)], 0);

		// Every plate and the cursor get the same offset, so they scroll as one row.
		for(int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.CHARACTER_PLATE_BLACK_20 + 1; ++i)
		{
			m_Sprite[i].SetPosOffset(pos.x, pos.y);
		}
		m_Sprite[(int)eSprite.CHARACTER_PLATE_CURSOR].SetPosOffset(pos.x, pos.y);
	}

	// 退場
	private void phaseCharaOut()
	{
		// On entry, every plate except the selected one, both normal and black, starts animation
		// 3.
		if (!m_InitPhase)
		{
			for (int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.CHARACTER_PLATE_01 + m_MaxChara; ++i)
			{
				if (i - (int)eSprite.CHARACTER_PLATE_01 == m_CharaIndex) { continue; }
				m_Sprite[i].AnimPlay(3);
			}
			for (int i = (int)eSprite.CHARACTER_PLATE_BLACK_01; i < (int)eSprite.CHARACTER_PLATE_BLACK_01 + m_MaxChara; ++i)
			{
				if (i - (int)eSprite.CHARACTER_PLATE_BLACK_01 == m_CharaIndex) { continue; }
				m_Sprite[i].AnimPlay(3);
			}

			m_InitPhase = true;
			return;
		}

		bool check = true;	// 退場終了
		// When none of the normal plates is still playing animation 3, the battle transition
		// starts.
		for ( int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.CHARACTER_PLATE_01 + m_MaxChara; ++i)
		{
			check &= m_Sprite[i].IsAnim(3) ? false : true;
		}

		if (check)
		{
			TransNextScene (eNextScene.BATTLE);
		}
	}

	private void phaseSelectRecharge()
	{
		// On entry, the menu opens the recharge choice. Later frames wait while the choice is
		// open, while a recharge is communicating, and until the consume-item wait reports ready.
		if (!m_InitPhase) {

			Debug.Log ("Trans before recharge : act[" + MonoSingleton<UserData>.instance.ActionPoint + " / " + MonoSingleton<UserData>.instance.MaxActionPoint + "]");
			m_MainMenuGUI.SetSelectRecharge ();
			m_InitPhase = true;
			return;

		} else {

			//入力可
			m_InputEnable = true;
			m_InputEnable &= m_MainMenuGUI.UpdateInput(m_InputEnable) ? false : true;

			//選択中に通信しない
			if	(m_MainMenuGUI.IsSelectRecharge())		{ return; }
			if	(m_MainMenuGUI.IsRecharge())			{ return; }		//内部通信

			//通信使用アイテムを選択し通信を待たず知らせてくるのでまたないよ！
			if(!m_MainMenuGUI.IsCommunicationWaitUseConsumeItem())	{ return; }

			//選択してもどってきた処理
			MainMenuInterface.eAction action = m_MainMenuGUI.GetAction ();
			ePhase nextPhase = ePhase.SELECT;


			// Buying a recharge or using a stamina drink both return to SELECT. If the recharge
			// was triggered by a failed massage or rehabilitation, that communication is
			// restarted. Purchase leaves for the shop, and any other action simply returns to
			// SELECT.
			if(			action == MainMenuInterface.eAction.NJG_RECHARGE ) {

				//アイテム使わずに購入した場合
				m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.INTERFACE);
				ChangePhase(nextPhase);

				//元の気力回復に戻る
				if(m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION ) {

					m_MainMenuGUI.SetCommunicationRehabilitation();

				}

			} else if(	action == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK) {

				//スタミナドリンク使用した場合
				m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.INTERFACE);
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				ChangePhase(nextPhase);

				//元の気力回復に戻る
				if(m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION ) {

					m_MainMenuGUI.SetCommunicationRehabilitation();

				}

			} else if (action == MainMenuInterface.eAction.PURCHASE) {

				//購入行動
				TransNextScene(eNextScene.PURCHASE);

			} else {

				//それ以外
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				ChangePhase(nextPhase);

			}
	
		}
    }

	/// <summary>
	/// Every scene change passes through here. It waits for earlier server requests to finish
	/// and, before a battle, for the battle start (users/battle_start, which spends an action
	/// point) before fading out.
	/// </summary>
	void phaseCheckActCommunication()
	{//行動力を確認
		// Setup waits until no earlier communication has its continue flag set and a user-data
		// update request is allowed. Only then does it turn menu communication off and, for a
		// battle, send the battle start.
		if (!m_InitPhase) {

			//以前の通信が終わるまで
			if ( MenuServerDataMan.GetComponent().IsContinueFlag () ) {
				return;
			}

			//以前の通信が終わるまで
			if(!MenuServerDataMan.GetComponent().IsEnableRequest(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA))	{ return; }

			m_MainMenuGUI.SetEnableCommunicationMainMenu (false, false);

			//試合開始(行動力を使う)
			if (m_NextScene == eNextScene.BATTLE) {
				MenuCommon.RequestBattleStart();
			}

			m_InitPhase = true;
			return;

		} else {

			//試合開始の通信が終わるまで
			if (m_NextScene == eNextScene.BATTLE) {
				bool success;
				if (!MenuCommon.IsEndBattleStart(out success)) { return; }
				// If the battle start fails, the scene goes back to the map instead of the battle.
				if (!success) { m_NextScene = eNextScene.MAP; }
			}

			// All destinations fade out before NEXT_LEVEL loads the scene.
			ChangePhase(ePhase.FADE_OUT, ePhase.NEXT_LEVEL);
			return;

		}
	}


	// フェードイン
	private void phaseFadeIn() { if (MonoSingleton<FadeScreen>.instance.FadeIn()) { ChangePhase(m_NextPhase); } }

	// フェードアウト
	private void phaseFadeOut() { if (MonoSingleton<FadeScreen>.instance.FadeOut()) { ChangePhase(m_NextPhase); } }

	// wait
	private void phaseWait() { m_WaitTimer -= Time.deltaTime; if (m_WaitTimer <= 0.0f) {ChangePhase(m_NextPhase); } }

	// 次のゲームシーンへ移動
	private void phaseNextLevel()
	{
		// GameData Clear
		//ローカル引き継ぎ情報を破棄
		MenuCommon.FinalizeScene ();	//サーバと通信し引き継ぎ情報を取得
		// The game data cache is cleared before any scene load.
		MonoSingleton<GameDataMan>.instance.CacheClear();


		switch (m_NextScene) {
		case eNextScene.MAP:
            // The tag map is loaded when NetworkMatch_Mode is 1, and the normal map otherwise.
            // Both are told they were entered from a battle.
            if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1)
            {
                MapMenuTag.s_SourceScene = MapMenuTag.eNextScene.BATTLE;
                Application.LoadLevel("MapMenuTag");
            } else
            {
                MapMenu.s_SourceScene = MapMenu.eNextScene.BATTLE;
                Application.LoadLevel("MapMenu");
            }

			break;

		case eNextScene.PURCHASE:
			Purchase.s_SourceScene		= Purchase.eNextScene.MAP;
			Application.LoadLevel("Purchase");
			break;

		// BATTLE is handled here, and so is any other value of m_NextScene.
		default:

			//GUIメニュー解放関係
			if(m_MainMenuGUI!=null) {
				GameObject go = m_MainMenuGUI.gameObject;

				//使わない場合は解放
				m_MainMenuGUI = null;
				//親をはずす
				go.transform.parent = null;
				//自動破棄へ
				Destroy( go );
				go = null;
			}

			// Partner
			{
				GameObject partner	= GameObject.Find("PartnerWrestler");
				// A PartnerWrestler object, if found, is unparented before the load.
				if (partner != null) { partner.transform.parent = null; }
				partner				= null;
			}


			// Passes the chosen boss position on to the battle scene.
			MonoSingleton<UserData>.instance.NowStageBossIndex = m_CharaIndex;
            MonoSingleton<UserData>.instance.InitTagWrestler = false;

            // 演出・ボイスタグ情報初期化
            MonoSingleton<PerformanceInfo>.instance.ResetInfoData();
            MonoSingleton<VoiceInfo>.instance.ResetInfoData();

            //バトルステージへ移動
            MonoSingleton<GameBgmMan>.instance.Stop();
			// The menu music is stopped before the battle scene loads.
			Application.LoadLevel("Battle");

			break;
		}
	}


	// ==============================================================
	// original method

	// キャラ数変更
	void InitCharacterNum(int num, bool nowVisible, bool otherVisible, bool nowAnime, bool otherAnime)
	{
		// A count outside 3..20 only logs a warning and leaves every plate and m_MaxChara as they
		// were.
		if (num < MIN_CHARA_NUM || MAX_CHARA_NUM < num) { Debug.LogWarning("Disable chara num:" + num); return; }

		m_MaxChara					= num;
		for ( int id = (int)eSprite.CHARACTER_PLATE_01; id < (int)eSprite.CHARACTER_PLATE_20 + 1; ++id)
		{
			int charaID = id - (int)eSprite.CHARACTER_PLATE_01;

			// A normal plate is shown if its slot is within the count and the flag for selected or
			// other plates allows it. With nowVisible false, only the selected plate is hidden.
			bool check = charaID < m_MaxChara ? true : false;
			check &= charaID == m_CharaIndex && !nowVisible ? false : true;
			check &= charaID != m_CharaIndex && !otherVisible ? false : true;

			m_Sprite[id].gameObject.SetActive(check);
		}
		for ( int id = (int)eSprite.CHARACTER_PLATE_BLACK_01; id < (int)eSprite.CHARACTER_PLATE_BLACK_20 + 1; ++id)
		{
			int charaID = id - (int)eSprite.CHARACTER_PLATE_BLACK_01;

			// A black plate is shown for every slot in range except the selected one. Slots after
			// the selection get the second black texture.
			bool check = charaID < m_MaxChara ? true : false;
			check &= charaID == m_CharaIndex ? false : true;
			if( charaID > m_CharaIndex )
			{
				m_Sprite[id].ChangeSpriteTexture( "Ui/Textures/BossSelect/boss_select", "CharacterPlate_Black2.png", false );
			}

			m_Sprite[id].gameObject.SetActive(check);
		}
		{
			for (int id = (int)eSprite.CHARACTER_PLATE_CURSOR; id <= (int)eSprite.CHARACTER_PLATE_CURSOR; ++id)
			{
				bool check = true;
				// The cursor follows nowVisible.
				check &= !nowVisible ? false : true;

				m_Sprite[id].gameObject.SetActive(check);
			}
		}


		// Change Texture
		for (int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.CHARACTER_PLATE_01 + m_MaxChara; ++i)
		{
			int index					= i - (int)eSprite.CHARACTER_PLATE_01;

			// Each plate's texture is loaded for its boss, with a rect sized from the plate's own
			// layout entry.
			string texture				= MenuCommon.GetCharacterTexturePath(m_BossIndex[index]);
			Rect rect					= new Rect(0, 0, m_SpriteInit[i].m_Rect.width, m_SpriteInit[i].m_Rect.height);
			m_Sprite[i].ChangeSpriteTexture(texture, rect, false);
		}

		// Play Anim
		for (int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.CHARACTER_PLATE_01 + m_MaxChara; ++i)
		{
			int index					= i - (int)eSprite.CHARACTER_PLATE_01;

			if (index == m_CharaIndex && !nowAnime) { continue; }
			if (index != m_CharaIndex && !otherAnime) { continue; }

			m_Sprite[i].AnimPlay(0);
		}
		for (int i = (int)eSprite.CHARACTER_PLATE_BLACK_01; i < (int)eSprite.CHARACTER_PLATE_BLACK_01 + m_MaxChara; ++i)
		{
			int index					= i - (int)eSprite.CHARACTER_PLATE_01;

			if (index == m_CharaIndex && !nowAnime) { continue; }
			if (index != m_CharaIndex && !otherAnime) { continue; }

			m_Sprite[i].AnimPlay(0);
		}
		// The cursor's entry animation plays only when the selected plate animates too.
		if (nowAnime)
		{
			int spriteID				= (int)eSprite.CHARACTER_PLATE_CURSOR;
			m_Sprite[spriteID].AnimPlay(0);
		}
	}

	// キャラ選択
	void SetSelectCharacter(int index)
	{
		// There is no range check. index must be below 20 for spriteID to land on a normal plate.
		m_CharaIndex					= index;

		int spriteID					= (int)eSprite.CHARACTER_PLATE_01 + index;
		// Uses the plate's layout position, not its scrolled position. The shared position offset
		// keeps the cursor aligned with the plate.
		Vector2 pos						= new Vector2(m_SpriteInit[spriteID].m_Rect.x, m_SpriteInit[spriteID].m_Rect.y);
		m_Sprite[(int)eSprite.CHARACTER_PLATE_CURSOR].SetPosition(pos);
	}

	void SetStageNo(int stageNo)
	{
		// The stage number digits are updated but hidden. Only the title icon shows the stage.
		m_StageNumber				= stageNo;
		m_Number[(int)eNumber.STAGE_NO].ChangeDisp(m_StageNumber);
		m_Number[(int)eNumber.STAGE_NO].SetVisible(false);
		m_Icon[(int)eIcon.STAGE_TITLE].ChangeDisp(m_StageNumber);
	}

	
	/// <summary>
	/// Clearing m_InitPhase makes the new phase run its setup on the next Update. next is only used
	/// by the fade and wait phases.
	/// </summary>
	void ChangePhase(ePhase phase, ePhase next = ePhase.NULL)
	{
		m_Phase						= phase;
		m_NextPhase					= next;
		m_InitPhase					= false;
	}

	/// <summary>
	/// Every scene change goes through the server check phase, which decides when to fade out.
	/// </summary>
	void TransNextScene(eNextScene scene)
	{
		m_NextScene					= scene;
		ChangePhase(ePhase.CHECK_ACT_COMMUNICATION);
	}
}
