/*
 * Drives the tag-team boss selection screen as a per-frame state machine. Awake resets state,
 * works out the stage and boss team from UserData, and builds or reuses a persistent main-menu UI;
 * Update then dispatches to one phase handler per frame based on m_Phase. The normal path runs
 * server communication, a main-menu refresh, creation of sprites, buttons, text, number and icon,
 * a fade-in, the plate entry animation, boss dialogue with voice cues, and the select loop. Every
 * scene exit goes through TransNextScene, which records the target and enters a server check phase
 * before a fade-out and the scene load. All handlers share m_InitPhase: ChangePhase clears it, the
 * first call of a handler does its setup and sets it, and later calls poll for completion.
 */
using UnityEngine;

/* ----------------------------------------------------------------------------------------------------
    class 定義
---------------------------------------------------------------------------------------------------- */
public class BossSelectTag : MonoBehaviour {

/* ----------------------------------------------------------------------------------------------------
    定数宣言
---------------------------------------------------------------------------------------------------- */
	// 定数定義
	private const int	MIN_CHARA_NUM	= 1;
	/// <summary>
	/// Valid range for the plate count passed to InitCharacterNum; m_BossIndex is sized by
	/// MAX_CHARA_NUM, and eSprite has exactly 20 colored and 20 black plate entries to match.
	/// </summary>
	private const int	MAX_CHARA_NUM	= 20;

	/// <summary>
	/// Horizontal distance between consecutive teams; offsets are CHARA_SPACE times the team index,
	/// e.g. team 2 sits 840 units from team 0.
	/// </summary>
	private const float	CHARA_SPACE	= 420.0f;	//< キャラ間スペース
	private const float	CHARA_SIZE	= 180.0f;	//< キャラサイズ

// スプライトリソース
private enum eSprite{
	/// <summary>
	/// Values are indices into m_Sprite, and phaseLoadData creates sprite i from layout entry
	/// eLayout.START + i, so this order must stay identical to the first 45 entries of eLayout.
	/// Plate loops rely on CHARACTER_PLATE_01 through CHARACTER_PLATE_BLACK_20 being contiguous.
	/// </summary>
	SCROLL_BG = 0,			// 背景
	TEXT_WINDOW_L,			// テキストウィンドウ左
	TEXT_WINDOW_R,			// テキストウィンドウ右
	FIGHT_TEXT_BOSS,		// BOSS FIGHTの文字
	CHARACTER_PLATE_CURSOR,	// キャラ板カーソル
	CHARACTER_PLATE_01,		// キャラ板1
	CHARACTER_PLATE_02,		// キャラ板2
	CHARACTER_PLATE_03,		// キャラ板3
	CHARACTER_PLATE_04,		// キャラ板4
	CHARACTER_PLATE_05,		// キャラ板5
	CHARACTER_PLATE_06,		// キャラ板6
	CHARACTER_PLATE_07,		// キャラ板7
	CHARACTER_PLATE_08,		// キャラ板8
	CHARACTER_PLATE_09,		// キャラ板9
	CHARACTER_PLATE_10,		// キャラ板10
	CHARACTER_PLATE_11,		// キャラ板11
	CHARACTER_PLATE_12,		// キャラ板12
	CHARACTER_PLATE_13,		// キャラ板13
	CHARACTER_PLATE_14,		// キャラ板14
	CHARACTER_PLATE_15,		// キャラ板15
	CHARACTER_PLATE_16,		// キャラ板16
	CHARACTER_PLATE_17,		// キャラ板17
	CHARACTER_PLATE_18,		// キャラ板18
	CHARACTER_PLATE_19,		// キャラ板19
	CHARACTER_PLATE_20,		// キャラ板20
	/// <summary>
	/// The black plates form a second row of 20 in the same order as the colored ones;
	/// InitCharacterNum and phaseCharaOut map a black plate to its team with the same offset / 2
	/// rule.
	/// </summary>
	CHARACTER_PLATE_BLACK_01,	// キャラ板（黒）1
	CHARACTER_PLATE_BLACK_02,	// キャラ板（黒）2
	CHARACTER_PLATE_BLACK_03,	// キャラ板（黒）3
	CHARACTER_PLATE_BLACK_04,	// キャラ板（黒）4
	CHARACTER_PLATE_BLACK_05,	// キャラ板（黒）5
	CHARACTER_PLATE_BLACK_06,	// キャラ板（黒）6
	CHARACTER_PLATE_BLACK_07,	// キャラ板（黒）7
	CHARACTER_PLATE_BLACK_08,	// キャラ板（黒）8
	CHARACTER_PLATE_BLACK_09,	// キャラ板（黒）9
	CHARACTER_PLATE_BLACK_10,	// キャラ板（黒）10
	CHARACTER_PLATE_BLACK_11,	// キャラ板（黒）11
	CHARACTER_PLATE_BLACK_12,	// キャラ板（黒）12
	CHARACTER_PLATE_BLACK_13,	// キャラ板（黒）13
	CHARACTER_PLATE_BLACK_14,	// キャラ板（黒）14
	CHARACTER_PLATE_BLACK_15,	// キャラ板（黒）15
	CHARACTER_PLATE_BLACK_16,	// キャラ板（黒）16
	CHARACTER_PLATE_BLACK_17,	// キャラ板（黒）17
	CHARACTER_PLATE_BLACK_18,	// キャラ板（黒）18
	CHARACTER_PLATE_BLACK_19,	// キャラ板（黒）19
	CHARACTER_PLATE_BLACK_20,	// キャラ板（黒）20

	MAX
}

// テキストリソース
private enum eText{
	SERIF = 0,	// セリフ用テキスト
	MAX
}
// スワイプリソース
private enum eSwipe{
	/// <summary>
	/// Only one swipe area exists; MAX sizes m_InputSwipe, and m_Scroll is allocated with one entry
	/// in Awake to match.
	/// </summary>
	SCROLL_CHARACTER_PLATE = 0,	// キャラ板スクロール

	MAX,
	NULL = -1,
}
// ボタンリソース
private enum eButton{
	/// <summary>
	/// Buttons are created in this order from consecutive slices of the button layout, two entries
	/// per button, so reordering here changes which slice each button uses.
	/// </summary>
	BackButton = 0,
	FightButton,

	MAX,
}
/// <summary>
/// Read by phaseNextLevel to choose the scene to load; any value other than MAP or PURCHASE loads
/// the battle scene. NULL remains until TransNextScene sets a target.
/// </summary>
private enum eNextScene{
	MAP = 0,
	BATTLE = 1,
	PURCHASE = 2,

	MAX,

	NULL = -1,
}
private enum eLoadKind{
	TAG_TEAM = 0,

	MAX,
	NULL = -1,
}
private enum eNumber{
	STAGE_NO = 0,

	MAX,

	NULL = -1,
}
private enum eIcon{
	STAGE_TITLE = 0,	// ステージのタイトル

	MAX,

	NULL = -1,
}

// 画像リソースレイアウト
private enum eLayout{
	START = 0,

	/// <summary>
	/// The prefix up to CHARACTER_PLATE_BLACK_20 mirrors eSprite one to one; the entries after it
	/// are layout rows only, read by explicit index for the second fight text, the stage number and
	/// the stage title icon. MAX sizes the array built by CreateSpriteInitArray.
	/// </summary>
	SCROLL_BG = START,			// 背景
	TEXT_WINDOW_L,				// テキストウィンドウ左
	TEXT_WINDOW_R,				// テキストウィンドウ右
	FIGHT_TEXT_BOSS,			// BOSS FIGHTの文字
	CHARACTER_PLATE_CURSOR,		// キャラ板カーソル
	CHARACTER_PLATE_01,			// キャラ板1
	CHARACTER_PLATE_02,			// キャラ板2
	CHARACTER_PLATE_03,			// キャラ板3
	CHARACTER_PLATE_04,			// キャラ板4
	CHARACTER_PLATE_05,			// キャラ板5
	CHARACTER_PLATE_06,			// キャラ板6
	CHARACTER_PLATE_07,			// キャラ板7
	CHARACTER_PLATE_08,			// キャラ板8
	CHARACTER_PLATE_09,			// キャラ板9
	CHARACTER_PLATE_10,			// キャラ板10
	CHARACTER_PLATE_11,			// キャラ板11
	CHARACTER_PLATE_12,			// キャラ板12
	CHARACTER_PLATE_13,			// キャラ板13
	CHARACTER_PLATE_14,			// キャラ板14
	CHARACTER_PLATE_15,			// キャラ板15
	CHARACTER_PLATE_16,			// キャラ板16
	CHARACTER_PLATE_17,			// キャラ板17
	CHARACTER_PLATE_18,			// キャラ板18
	CHARACTER_PLATE_19,			// キャラ板19
	CHARACTER_PLATE_20,			// キャラ板20
	CHARACTER_PLATE_BLACK_01,	// キャラ板（黒）1
	CHARACTER_PLATE_BLACK_02,	// キャラ板（黒）2
	CHARACTER_PLATE_BLACK_03,	// キャラ板（黒）3
	CHARACTER_PLATE_BLACK_04,	// キャラ板（黒）4
	CHARACTER_PLATE_BLACK_05,	// キャラ板（黒）5
	CHARACTER_PLATE_BLACK_06,	// キャラ板（黒）6
	CHARACTER_PLATE_BLACK_07,	// キャラ板（黒）7
	CHARACTER_PLATE_BLACK_08,	// キャラ板（黒）8
	CHARACTER_PLATE_BLACK_09,	// キャラ板（黒）9
	CHARACTER_PLATE_BLACK_10,	// キャラ板（黒）10
	CHARACTER_PLATE_BLACK_11,	// キャラ板（黒）11
	CHARACTER_PLATE_BLACK_12,	// キャラ板（黒）12
	CHARACTER_PLATE_BLACK_13,	// キャラ板（黒）13
	CHARACTER_PLATE_BLACK_14,	// キャラ板（黒）14
	CHARACTER_PLATE_BLACK_15,	// キャラ板（黒）15
	CHARACTER_PLATE_BLACK_16,	// キャラ板（黒）16
	CHARACTER_PLATE_BLACK_17,	// キャラ板（黒）17
	CHARACTER_PLATE_BLACK_18,	// キャラ板（黒）18
	CHARACTER_PLATE_BLACK_19,	// キャラ板（黒）19
	CHARACTER_PLATE_BLACK_20,	// キャラ板（黒）20

	/// <summary>
	/// Alternate texture for FIGHT_TEXT_BOSS, swapped in by phaseLoadData when the stage number is
	/// 6 or more.
	/// </summary>
	LAYOUT_FIGHT_TEXT_BOSS_2,

	// オブジェクトレイアウトしか存在しない
	NUMBER_STAGE_NO,
	ICON_STAGE_TITLE,

	MAX,
}

// シーンのフェーズ
private enum ePhase{
	/// <summary>
	/// Usual order: COMMUNICATION, MAIN_MENU_UPDATE, LOAD_DATA, FADE_IN, CHARA_IN, SERIF, SELECT,
	/// then CHARA_OUT or SELECT_RECHARGE, and finally CHECK_ACT_COMMUNICATION, FADE_OUT and
	/// NEXT_LEVEL. FADE_IN, FADE_OUT and WAIT move on to m_NextPhase when done.
	/// </summary>
	COMMUNICATION = 0,			// 通信
	MAIN_MENU_UPDATE,			// メインメニュー更新
	LOAD_DATA,					// ロードデータ
	CHARA_IN,					// キャラ新規
	SERIF,						// セリフ不明
	SELECT,						// 選択
	CHARA_OUT,					// キャラ消去
	SELECT_RECHARGE,			// 行動回復選択
	CHECK_ACT_COMMUNICATION,	// 行動チェック通信
	FADE_IN,					// フェードイン
	FADE_OUT,					// フェードアウト
	WAIT,						// 待機
	NEXT_LEVEL,					// 次のレベルへ

	MAX,
	NULL = -1,
}

/* ----------------------------------------------------------------------------------------------------
    プロパティ
---------------------------------------------------------------------------------------------------- */

    /// SpriteGameObject
    [SerializeField] GameObject m_Gui;
	/// ButtonGameObject
	[SerializeField] GameObject m_Btn;

	/// Sprite配置データ
	[SerializeField] TextAsset	m_SpriteLayout = null;
	/// <summary>
	/// Separate layouts for buttons, number digits and icon images; each becomes its own SpriteInit
	/// array in phaseLoadData.
	/// </summary>
	[SerializeField] TextAsset	m_BtnSpriteLayout = null;
	[SerializeField] TextAsset	m_NumberSpriteLayout = null;
	[SerializeField] TextAsset	m_IconSpriteLayout = null;

	/// メインメニューリソース
	[SerializeField] GameObject m_MainMenuInterfacePrefab = null;

	/// テキストファイル
	[SerializeField] TextAsset m_BossSerifText = null;

	// StateMachine
	/// フェーズ
	ePhase	m_Phase;
	/// 次のフェーズ
	ePhase	m_NextPhase;
	/// 初期化フェーズ判定
	bool	m_InitPhase;
	/// 待機タイマー
	float	m_WaitTimer;
	/// 移行シーン
	eNextScene	m_NextScene;

	/// ロードデータ
	int		m_LoadDataNum;

	// 入力
	/// 入力可能
	bool	m_InputEnable;

	// Sprite
	private GameSpriteMan.SpriteInit[]	m_SpriteInit;
	/// <summary>
	/// m_SpriteInit holds one entry per eLayout value and m_Sprite one sprite per eSprite value;
	/// both stay null until phaseLoadData runs, so methods that index them need LOAD_DATA to have
	/// finished.
	/// </summary>
	private GameSprite2D[]				m_Sprite;

	// Button
	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit;
	/// <summary>
	/// The button sprite inits are passed by ref to GameButtonMan.Create together with a start
	/// index and an entry count.
	/// </summary>
	private GameButton[]				m_Button;

	// Text
	private GameFont[]					m_Text;

	// Number
	private NumberBase[]				m_Number;

	// Icon
	private IconBase[]					m_Icon;

	// メインメニューインターフェース
	private MainMenuInterface			m_MainMenuGUI;

	// 行動
	private MainMenuInterface.eAction	m_RechargeAction;

	/// ステージ
	int				m_StageNumber;
	// チーム数
	int				m_MaxTeam;
	/// キャラ数
	int				m_MaxChara;

	/// キャラ番号
	int				m_CharaIndex;
	/// ボス番号
	int[]			m_BossIndex;

	/// 開始声
	int				m_StartVoice;
	/// 終了声
	int				m_EndVoice;
	/// 声タイマー
	float			m_VoiceTimer;

	// スワイプ
	InputSwipe[]	m_InputSwipe;
	/// <summary>
	/// Current horizontal scroll of the plate row, copied from the swipe each frame and applied as
	/// a position offset to every plate and the cursor.
	/// </summary>
	float[]			m_Scroll;

	// ボスセリフ
	private BossSerifMan	m_BossSerifMan;

/* ----------------------------------------------------------------------------------------------------
    基本コールバック
---------------------------------------------------------------------------------------------------- */
	/// <summary>
	/// 起動
	/// </summary>
	void Awake()
	{
		// GameObjectにスクリプトをアタッチ
		gameObject.AddComponent<GlobalScriptManLoader>();

		// Registers the server data component and runs scene setup before any phase runs, since
		// phaseCommunication requests data through MenuServerDataMan on the first Update.
		MenuServerDataMan.AddComponent(); 
		MenuCommon.InitializeScene();

		// Marks the match as a tag match in shared user data.
		UserData	userData = MonoSingleton<UserData>.instance;
		userData.GameMatchMode = UserData.eMatch.TAG;

		// フェーズ
		m_Phase = ePhase.SELECT;
		// Placeholder only; the ChangePhase call at the end of Awake replaces it with
		// COMMUNICATION and clears m_InitPhase.
		m_NextPhase	= ePhase.NULL;
		m_InitPhase = false;
		m_WaitTimer = 0.0f;

		// 遷移シーン
		m_NextScene = eNextScene.NULL;

		// ロードデータ
		m_LoadDataNum = 0;

		// 入力
		m_InputEnable = false;

		// ステージ
		m_StageNumber = 0;
		m_MaxTeam = 0;
		m_MaxChara = 0;

		// キャラ
		m_CharaIndex = 0;

		// ボス
		m_BossIndex = new int[MAX_CHARA_NUM];
		// All 20 slots start at 0; only the first m_MaxChara slots receive a boss index below.
		for (int i = 0; i < MAX_CHARA_NUM; ++i) { m_BossIndex[i] = 0; }

		// ボイス
		m_StartVoice = 0;
		m_EndVoice = 0;
		m_VoiceTimer = 0.0f;

		// スクロール
		m_Scroll = new float[1];
		// One scroll value, matching the single eSwipe entry.
		for (int i = 0; i < 1; ++i) { m_Scroll[i] = 0.0f; }

		// リチャージ
		m_RechargeAction = MainMenuInterface.eAction.NULL;

		// ステージ番号を保持
		int	stageTagNo	= userData.NowStageNumber;
		// Default team progress is the tag stage boss count; for stage 6 and up, or after two or
		// more retries on this stage, the stored retry progress is used instead.
		int	charaIndex	= userData.TagStageBossCount;
		if( stageTagNo >= 6 || userData.GetTagBossRetryCount( stageTagNo ) >= 2 )
		{
			charaIndex = userData.GetTagBossRetryProg( stageTagNo );
		}
		m_StageNumber	= stageTagNo;

		// チーム計算
		m_MaxTeam = 1;
		// Clamps the team index below m_MaxTeam. With m_MaxTeam fixed at 1, any progress of 1 or
		// more becomes 0, e.g. charaIndex 3 gives 0; a value already below 1 is kept as is.
		m_CharaIndex = ( charaIndex >= m_MaxTeam ) ? ( m_MaxTeam - 1 ) : charaIndex;

		// キャラクター計算
		m_MaxChara = m_MaxTeam * 2;

		// ボス番号計算
		for( int i = 0; i < MAX_CHARA_NUM; ++i )
		{
			// Each team has two plates, so with one team the first two slots both hold the boss
			// team total index for this stage and the remaining slots stay 0.
			m_BossIndex[i] = (i < m_MaxChara) ? MenuCommon.GetTagBossTeamTotalIndex( m_StageNumber, 10 ) : 0;
		}

		// ============================================
		// メインメニューオブジェクトを生成
		// --------------------------------------------
		// シーン配下のオブジェクトで存在しているか

		// 親オブジェクト
		GameObject	parentObj = GameObject.Find( "PARENT_MAIN_MENU_UI" );
		// The UI root is found by name so a menu built in an earlier scene is reused; if it is
		// absent it is created and marked DontDestroyOnLoad so it survives scene loads.
		if( parentObj == null )
		{
			parentObj = new GameObject( "PARENT_MAIN_MENU_UI" );
			DontDestroyOnLoad( parentObj );
		}

		// パーツメインメニュー
		Transform	partsMenuTransform = parentObj.transform.Find( "MAIN_MENU_UI" );
		// A MAIN_MENU_UI child under the root means the interface already exists and is
		// reinitialized; otherwise the prefab is instantiated, initialized, named and parented so
		// later scenes find it under this same name.
		if( partsMenuTransform == null )
		{
			GameObject	partsMenuInterfaceObj = GameObject.Instantiate( m_MainMenuInterfacePrefab ) as GameObject;
			m_MainMenuGUI = partsMenuInterfaceObj.GetComponent<MainMenuInterface>();
			m_MainMenuGUI.Init(
				MainMenuInterface.eBGType.NORMAL,
				// 前面ベース
				GameSpriteMan.eLayer.FRONT,
				// 背面ベース
				GameSpriteMan.eLayer.BACK,
				MainMenuInterface.eBackType.BACK
			);

			// 各機能を制限
			m_MainMenuGUI.SetDisableButton( true );

			// オブジェクト名を設定 : GameObjectに設定するのが望ましい
			partsMenuInterfaceObj.transform.name = "MAIN_MENU_UI";
			// Parenting under the persistent root keeps the menu alive across scene loads;
			// phaseNextLevel detaches and destroys it only when going to battle.
			m_MainMenuGUI.transform.parent = parentObj.transform;
		}else{
			GameObject	partsMenuInterfaceObj = partsMenuTransform.gameObject;
			m_MainMenuGUI = partsMenuInterfaceObj.GetComponent<MainMenuInterface>();
			// Reinit gets the same arguments as Init in the new-instance branch, so both paths
			// configure the menu alike.
			m_MainMenuGUI.Reinit(
				MainMenuInterface.eBGType.NORMAL,
				// 前面ベース
				GameSpriteMan.eLayer.FRONT,
				// 背面ベース
				GameSpriteMan.eLayer.BACK,
				MainMenuInterface.eBackType.BACK
			);

			// 各機能を制限
			m_MainMenuGUI.SetDisableButton( true );
		}

		// ============================================

		ChangePhase( ePhase.COMMUNICATION );
    }

/// <summary>
	/// Update
	/// </summary>
	void Update()
	{
		// One handler runs per frame; a ChangePhase call inside a handler takes effect from the
		// next Update. NULL and MAX match no case, so nothing runs for them.
		switch( m_Phase )
		{
		case ePhase.COMMUNICATION:	phaseCommunication();	break;	// 通信
		case ePhase.MAIN_MENU_UPDATE:	phaseMainMenuUpdate();	break;	// メインメニュー更新
		case ePhase.LOAD_DATA:		phaseLoadData();		break;	// ロードデータ
		case ePhase.CHARA_IN:		phaseCharaIn();			break;	// キャラ新規
		case ePhase.SERIF:			phaseSerif();			break;	// セリフ不明
		case ePhase.SELECT:			phaseSelect();			break;	// 選択
		case ePhase.CHARA_OUT:		phaseCharaOut();		break;	// キャラ消去
		case ePhase.SELECT_RECHARGE:	phaseSelectRecharge();	break;	// 行動回復選択
		case ePhase.CHECK_ACT_COMMUNICATION:	phaseCheckActCommunication();	break;	// 行動チェック通信
		case ePhase.FADE_IN:		phaseFadeIn();			break;	// フェードイン
		case ePhase.FADE_OUT:		phaseFadeOut();			break;	// フェードアウト
		case ePhase.WAIT:			phaseWait();			break;	// 待機
		case ePhase.NEXT_LEVEL:		phaseNextLevel();		break;	// 次のレベルへ
		}
	}

/// <summary>
	/// フェーズ：通信
	/// </summary>
	void phaseCommunication()
	{
		// 初期化処理
		if( m_InitPhase == false ) {
			// リプライ送信
			MenuServerDataMan.eKind[]	kind = new MenuServerDataMan.eKind[]{
				MenuServerDataMan.eKind.RECEIVE_TAG_TEAM
			};
			// Requests the data kind for the current load step; m_LoadDataNum indexes kind, so
			// kind needs at least maxLoadData entries.
			MenuServerDataMan.GetComponent().Request(
				kind[m_LoadDataNum],
				0, 0, 0.0f,
				string.Empty,
				null,
				false);

			// Shows the communication indicator while the request is pending.
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );

			// 初期化完了
			m_InitPhase = true;
			return;
		}

		// 通信チェック
		if( MenuServerDataMan.GetComponent().IsComplete() )
		{
			// With maxLoadData 1, the first completed request raises m_LoadDataNum to 1, which is
			// not below 1, so the phase moves on. Adding a request kind needs both the array and
			// this count raised; clearing m_InitPhase reissues setup for the next step.
			int		maxLoadData = 1;
			if( ++m_LoadDataNum < maxLoadData )
			{
				m_InitPhase = false;
				return;
			}

			MenuServerDataMan.GetComponent().ClearContinueFlag();

			// メインメニューへフェーズ移行
			ChangePhase( ePhase.MAIN_MENU_UPDATE );
		}
	}


/// <summary>
	/// フェーズ：メインメニュー更新
	/// </summary>
	void phaseMainMenuUpdate() {
		// Until the main menu reports that its communication has started, setup is retried every
		// frame, including the SetEnableCommunicationMainMenu call.
		if( !m_InitPhase ) {
			m_MainMenuGUI.SetEnableCommunicationMainMenu( true, true );

			if( !m_MainMenuGUI.IsCommunicationMainMenu() ) { return; }

			MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION, 0.0f, 0.0f);

			m_InitPhase = true;
			return;
		} else {
			// Once the main menu's communication ends, the indicator is reset, the interface view
			// is shown and LOAD_DATA starts.
			if( !m_MainMenuGUI.IsCommunicationMainMenu() ) {
				// 通信完了

				// Continueフラグのクリア(updateユーザーデータからの成功しています)
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				// パーツメインメニューの更新終わり、パーツビューを表示
				MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.INTERFACE );

				// 次へ
				ChangePhase( ePhase.LOAD_DATA );
				return;
			}
		}
	}

/// <summary>
	/// フェーズ：ロードデータ
	/// </summary>
	void phaseLoadData()
	{
		// スプライトの生成
		m_SpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray	( m_SpriteLayout, (int)eLayout.MAX );
		// 全画面端対応
		m_SpriteInit[0]	= MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen( m_SpriteInit[0] );
		m_Sprite		= new GameSprite2D[(int)eSprite.MAX];
		for( int i = 0; i < (int)eSprite.MAX; ++i )
		{
			// Sprite i uses layout START + i, so eSprite and eLayout must share order for indices
			// 0 to eSprite.MAX - 1; CHARACTER_PLATE_01 is index 5 in both. Entry 0, the
			// background, was adjusted to the full device screen just above.
			int	layout = (int)eLayout.START + i;
			m_Sprite[i]= MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[layout], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
		}

		// スクロール値計算
		m_Sprite[(int)eSprite.SCROLL_BG].SetMaterial( GameSpriteMan.eMaterial.UV_SCROLL );
		// Switches the background to the UV scroll material so its texture scrolls in the shader.
		m_Sprite[(int)eSprite.SCROLL_BG].SetShaderUvScroll( 1.0f, 0, -1 );

		// キャラクター板をスクロールさせる
		float	offset  = GetTeamOffset( m_CharaIndex );
		Vector2	scroll  = new Vector2( offset * -1.0f, 0.0f );

		// キャラクター
		for( int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.MAX; ++i )
		{
			// The range from CHARACTER_PLATE_01 to MAX covers both the colored and the black
			// plates; the cursor gets the same offset separately.
			m_Sprite[i].SetPosOffset( scroll.x, scroll.y );
		}

		// カーソル
		m_Sprite[(int)eSprite.CHARACTER_PLATE_CURSOR].SetPosOffset( scroll.x, scroll.y );

		// 世代切り替え(8月より、Tagのみ世代切り替え)
		if (m_StageNumber >= 6) {
			// From stage 6 on, the boss fight text takes the texture of the
			// LAYOUT_FIGHT_TEXT_BOSS_2 entry.
			m_Sprite[(int)eSprite.FIGHT_TEXT_BOSS].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_FIGHT_TEXT_BOSS_2]);
		}

		// ボタンスプライト
		m_BtnSpriteInit	= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_BtnSpriteLayout, -1 );
		// Each button takes btnGrp[i,0] + 1 layout entries starting at btnNo: button 0 reads
		// entries 0 and 1, button 1 reads entries 2 and 3. Only column 0 of btnGrp is read.
		int[,]	btnGrp	= { { 1, 1 }, { 1, 1 } };
		int		btnNo	= 0;
		m_Button		= new GameButton[(int)eButton.MAX];
		for( int i = 0; i < (int)eButton.MAX; ++i )
		{
			m_Button[i]	= MonoSingleton<GameButtonMan>.instance.Create( ref m_BtnSpriteInit, btnGrp[i,0]+1, btnNo, m_Btn.transform );
			m_Button[i].SetLayer( GameSpriteMan.eLayer.FRONT );
			btnNo += btnGrp[i,0]+1;	// +1：BGSpriteInitArray[0] spr画像無しのダミー
		}
		// The back button is created but hidden; leaving for the map goes through the main menu's
		// BACK_SCENE condition in phaseSelect.
		m_Button[(int)eButton.BackButton].SetVisible( false );

		// テキスト
		m_Text = new GameFont[(int)eText.MAX];
		// Only pos[1] is used here; phaseSerif moves the text every frame according to the
		// dialogue type.
		Vector3[]	pos ={
			new Vector3( 560.0f, 539.0f, 0.0f ),	// SERIF
			new Vector3( 560.0f, 564.0f, 0.0f ),	// SERIF
		};
		{
			int			i = (int)eText.SERIF;
			m_Text[i]	= MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE,
						pos[1].x, pos[1].y, string.Empty, null );
			m_Text[i].SetSize			( 0.6f	);
			m_Text[i].SetVisible		( true	);
			m_Text[i].SetLineSpacing	( 0.7f	);
			m_Text[i].SetAnchor			( TextAnchor.UpperLeft	);
			m_Text[i].gameObject.layer = 21;
			m_Text[i].transform.parent = m_Gui.transform;
			m_Text[i].transform.localScale = Vector3.one;
		}

		// 数字
		{
			// The stage number takes its position from the NUMBER_STAGE_NO entry of the main
			// layout and its digit images from the number layout; initParam has one entry per
			// eNumber value.
			GameSpriteMan.SpriteInit[]	NumberSpriteLayout = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_NumberSpriteLayout, -1 );
			NumberBase.InitParam[]		initParam =
			{
				new NumberBase.InitParam( m_StageNumber, 3, NumberBase.ePivot.LEFT_DISP, false, false, true, 32.0f, 32.0f ),
			};
			m_Number	= new NumberBase[(int)eNumber.MAX];
			for( int i = 0; i < (int)eNumber.MAX; ++i )
			{
				int	layout = (int)eLayout.NUMBER_STAGE_NO + i;
				m_Number[i]	= NumberBase.Initialize( m_SpriteInit[layout], m_Gui.transform, NumberSpriteLayout, initParam[i] );
				m_Number[i].SetLayer( 20 );
			}
		}

		// アイコン
		{
			// The icon is placed by the ICON_STAGE_TITLE entry of the main layout and gets the
			// icon layout plus the stage number.
			m_Icon = new IconBase[(int)eIcon.MAX];
			{
				int	i			= (int)eIcon.STAGE_TITLE;
				int	layout		= (int)eLayout.ICON_STAGE_TITLE + i;
				GameSpriteMan.SpriteInit[] spriteLayout = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_IconSpriteLayout, -1 );
				m_Icon[i]		= IconBase.Initialize( m_SpriteInit[layout], m_Gui.transform, spriteLayout, m_StageNumber );
				m_Icon[i].SetLayer( 20 );
			}

		}

		// カーソル
		m_InputSwipe	= new InputSwipe[(int)eSwipe.MAX];
		// The swipe range runs from -(CHARA_SPACE × (m_MaxTeam - 1)) to 0; with one team both ends
		// are 0, so the row cannot move, while three teams would allow down to -840. The start
		// value is the same negated team offset given to the plates above.
		for (int i = (int)eSwipe.SCROLL_CHARACTER_PLATE; i <= (int)eSwipe.SCROLL_CHARACTER_PLATE; ++i) {
			float	min = (CHARA_SPACE * (m_MaxTeam - 1)) * -1.0f;
			float	max = (CHARA_SPACE *  0);
			m_Scroll[i] = GetTeamOffset(m_CharaIndex) * -1.0f;
			m_InputSwipe[i]	= new InputSwipe();
			m_InputSwipe[i].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
			m_InputSwipe[i]	.Initialize( min, max, m_Scroll[i], 0 );
		}

		// ボスセリフ
		m_BossSerifMan = gameObject.AddComponent<BossSerifMan>();

		// The dialogue script is loaded from Resources and parsed once; SetStartType then receives
		// the stage and the team index.
		TextAsset textAsset = (TextAsset)Resources.Load("Ui/Text/BossMessageTag", typeof(TextAsset));
		string bossSerifText = textAsset.text;

		m_BossSerifMan.Analyze( bossSerifText );

		m_BossSerifMan.SetStartType( m_StageNumber, m_CharaIndex );

		// キャラクター
		InitCharacterNum( m_MaxChara, true, true, true, true );
		SetSelectCharacter( m_CharaIndex );
		SetStageNo( m_StageNumber );

		// ＢＧＭ
		MonoSingleton<GameBgmMan>.instance.Play( GameBgmMan.eBgmNum.MENU_BGM );
		MonoSingleton<GameBgmMan>.instance.SetLoop( true );

		// キャラ板新規
		ChangePhase( ePhase.FADE_IN, ePhase.CHARA_IN );
	}

/// <summary>
	/// フェーズ：キャラ板新規
	/// </summary>
	void phaseCharaIn()
	{
		// The first call only sets the flag, so the animation is polled from the following frame
		// on.
		if( m_InitPhase == false ) { m_InitPhase = true; return; }

		// anim stays true only if none of the first m_MaxChara colored plates still plays
		// animation 0; the black plates and the cursor are not checked.
		bool	anim = true;
		for( int i = (int)eSprite.CHARACTER_PLATE_01, cnt = 0; i < (int)eSprite.CHARACTER_PLATE_01 + m_MaxChara; ++i, ++cnt )
		{
			anim &= ( m_Sprite[i].IsAnim( 0 ) ) ? false : true;
		}

		// アニメーション完了
		if( anim )
		{
			// セリフ
			ChangePhase( ePhase.SERIF );

		}
	}

/// <summary>
	/// フェーズ：ボスセリフ
	/// </summary>
	void phaseSerif()
	{
		if( !m_InitPhase ) {
			m_BossSerifMan.Play();

			// Setup starts the dialogue and resolves the selected team's boss index to a team ID
			// and its server data; the wrestler expression reduces to m_WrestlerID1, or 0 without
			// team data.
			int	enemy = m_BossIndex[m_CharaIndex];
			int	id = MenuCommon.GetTagBossTeamID( enemy );

			Debug.Log ( "ボスセリフ発生 : stage[" + m_StageNumber + "] max team[" + m_MaxTeam  + "] max char[" + m_MaxChara  + "] char[" + m_CharaIndex + "] boss idx[" + enemy + "] team id[" + id + "] array0[" + m_BossIndex[0] + "]" );

			MenuServerDataMan.TagTeamParam	team = MenuServerDataMan.GetComponent().GetTagTeamData( id );
			int		wrestler = ( team != null ) ? ( ( 1 )*(team.m_WrestlerID1) + (1-1)*(team.m_WrestlerID2) ) : 0;
			WrestlerInfoData	wrestlerdata = ( team != null ) ? MonoSingleton<WrestlerInfo>.instance.GetData( wrestler ) : null;
			int		cryNo = ( wrestlerdata != null ) ? wrestlerdata.CryNumber + 1 : 0;

			// ボイス
			int[]	voice = { 0, 0, 28,211,166,121, 0, 0, 0, 0, 0 };
			m_StartVoice = voice[m_StageNumber];
			m_VoiceTimer = 0.0f;
			int[]	end   = { 0, 0, 31,209,169,  0, 0, 0, 0, 0, 0 };
			m_EndVoice = end[m_StageNumber];


			// The voice played is the stage's start voice from the table above, in place of the
			// value derived from the wrestler data.
			cryNo	= m_StartVoice;
			if( cryNo >= 1 ) {
				MonoSingleton<GameVoiceMan>.instance.RegisterSampleCryVoice( cryNo );
				MonoSingleton<GameVoiceMan>.instance.CrySamplePlay();
			}

			Debug.Log( "Boss serif : stage[" + m_StageNumber + "] chara[" + m_CharaIndex + "] boss[" + enemy + "] team ID[" + id + "] wrestler[" + wrestler + "] voice[" + cryNo + "]" );

			m_InitPhase = true;
			return;
		}
		// A click skips ahead; GetSerif then returns whether the dialogue is finished and fills
		// the current text, its layout type and its line length.
		if( Input.GetMouseButtonDown( 0 ) ) { m_BossSerifMan.Skip(); }
		bool	isComplete = false;
		string	serif = string.Empty;
		int		typeNo = 0;
		int		lineNum = 0;
		isComplete = m_BossSerifMan.GetSerif( ref serif, ref typeNo, ref lineNum );
		m_Text[(int)eText.SERIF].SetText( serif );

		float	strLen = 18.0f;	// 1文字辺りの大きさ
		float	centering = 624.0f;
		// Centers the text on x 624 assuming 18 units per character: lineNum 10 gives 624 - 90 =
		// 534.
		float	x = centering - ( strLen * lineNum * 0.5f );

		Vector2[]	serifPos = {
			new Vector3( x, 538.0f, 0.0f ),	// SERIF
			new Vector3( x, 564.0f, 0.0f ),	// SERIF
			new Vector3( x, 551.0f, 0.0f ),	// SERIF

			new Vector3( x, 538.0f, 0.0f ),	// SERIF
			new Vector3( x, 532.0f, 0.0f ),	// SERIF
			new Vector3( x, 526.0f, 0.0f ),	// SERIF
		};
		// typeNo indexes both the six-entry position table and the line spacing table, so it must
		// lie between 0 and 5.
		Vector2	pos = serifPos[typeNo];
		m_Text[(int)eText.SERIF].SetPosition( pos );

		float[]		sizeOf ={
			0.7f,	// 1行セリフ
			0.7f,	// 2行セリフ
			0.7f,
			0.7f,
			0.6f,
			0.5f
		};
		m_Text[(int)eText.SERIF].SetLineSpacing( sizeOf[typeNo] );

		float[]		seVoiceWait = { 0.0f, 0.0f, 1.6f,3.5f,1.5f,1.0f, 0.0f, 0.0f, 0.0f, 0.0f };
		// The end voice fires on the one frame where the timer first reaches the stage's wait
		// time: prevTimer is below it and the new timer is at or above it. A wait of 0 disables
		// it; a wait of 1.5 fires on the frame that moves the timer from 1.48 to 1.51.
		float	prevTimer = m_VoiceTimer;
		m_VoiceTimer += Time.deltaTime;
		if (seVoiceWait[m_StageNumber] > 0 && m_VoiceTimer >= seVoiceWait[m_StageNumber] && prevTimer < seVoiceWait[m_StageNumber])
		{
			int			cryNo = m_EndVoice;
			if( cryNo >= 1 ) {
				MonoSingleton<GameVoiceMan>.instance.RegisterSampleCryVoice( cryNo );
				MonoSingleton<GameVoiceMan>.instance.CrySamplePlay();
			}
		}

		if( isComplete ) {
			// 終了
			ChangePhase( ePhase.SELECT );
		}

		return;
	}

/// <summary>
	/// フェーズ：選択
	/// </summary>
	void phaseSelect()
	{
		// 入力許可
		m_InputEnable = true;

		// メインメニュー詳細
		m_InputEnable &= ( m_MainMenuGUI.UpdateInput( m_InputEnable ) ) ? false : true;

		// 行動回復
		MainMenuInterface.ConnectData	data = m_MainMenuGUI.GetConnectData();

		// 閲覧可能条件を満たしているか
		m_InputEnable &= ( m_MainMenuGUI.IsClosePlayerCondition() ) ? true : false;

		// Input starts enabled each frame and is cleared if the main menu used it or its
		// close-player condition fails. BACK_SCENE leaves for the map; a failed massage or
		// rehabilitation switches to SELECT_RECHARGE and records which action led there for
		// phaseSelectRecharge.
		switch( data.m_Condition )
		{
		case MainMenuInterface.eCondition.BACK_SCENE:
			TransNextScene( eNextScene.MAP );
			return;

		case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
			// マッサージ最終手前
			if( data.m_Failed )
			{
				// 行動回復選択に切り替え
				ChangePhase( ePhase.SELECT_RECHARGE );
				m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
			}
			break;

		case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
			// リハビリ最終手前
			if( data.m_Failed )
			{
				// 行動回復選択に切り替え
				ChangePhase( ePhase.SELECT_RECHARGE );
				m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
			}
			break;
		}

		// パーツメインメニューで通信をしている間は処理をしない
		if( m_MainMenuGUI.IsCommunication() ) { return; }

		// 行動しているか
		if( MonoSingleton<UserData>.instance.ActionPoint < 1 )
		{
			// With no action points left the fight cannot start, so the screen returns to the map
			// through the server check phase.
			Debug.Log ( "Cancel boss battle : non action point[" + MonoSingleton<UserData>.instance.ActionPoint + "]" );

			TransNextScene( eNextScene.MAP );
			return;
		}

		// ボタン操作
		for( int i = (int)eButton.FightButton; i <= (int)eButton.FightButton; ++i )
		{
			// Only the fight button is polled. A completed press disables further input this frame
			// and looks up the selected team; a press still held only disables input so the swipe
			// below ignores it.
			if( m_InputEnable )
			{
				if( m_Button[i].IsButton() )
				{
					// マルチボタン対責
					m_InputEnable = false;

					// The team ID comes from the selected team's boss index; without server data
					// for that team the press is dropped with a warning and the loop ends.
					int	enemy = m_BossIndex[m_CharaIndex];
					int	id = MenuCommon.GetTagBossTeamID( enemy );

					MenuServerDataMan.TagTeamParam	team = MenuServerDataMan.GetComponent().GetTagTeamData( id );
					if( team == null ) {
						Debug.LogWarning ( "Disable get enemy team : stage[" + m_StageNumber + "] fight[" + MonoSingleton<UserData>.instance.FightMode + "] stage boss index[" + m_CharaIndex + "] team boss index[" + enemy + "] team id[" + id + "]" );
						break;
					}
					// Stores the team ID, both wrestler IDs and the full team data in UserData for
					// the battle scene, then starts the plate exit phase.
					MonoSingleton<UserData>.instance.TagTeamId = id;
					MonoSingleton<UserData>.instance.EnemyWrestlerId = team.m_WrestlerID1;
					MonoSingleton<UserData>.instance.TagWrestlerId   = team.m_WrestlerID2;
					MonoSingleton<UserData>.instance.SetEnemyTagTeamData( team );
					Debug.Log ( "Boss stage[" + m_StageNumber + "] team[" + m_CharaIndex + " / " + m_MaxChara + "] stage idx[" + m_CharaIndex + "] boss idx[" + enemy + "] team id[" + id + "] wrestler id[" + MonoSingleton<UserData>.instance.EnemyWrestlerId + ", " + MonoSingleton<UserData>.instance.TagWrestlerId + "]" );

					ChangePhase( ePhase.CHARA_OUT );
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );	// バトルＳＥ
					return;
				}
				else
				if( m_Button[i].IsDown() )
				{
					m_InputEnable = false;
				}
			}
		}

		// キャラ板操作
		int	index = (int)eSwipe.SCROLL_CHARACTER_PLATE;
		// The swipe receives the remaining input flag, so it does not scroll on a frame where the
		// menu or the button used input.
		m_InputSwipe[index].Update( m_InputEnable );
		m_Scroll[index] = m_InputSwipe[index].GetScrollH();
		m_InputEnable &= ( m_InputSwipe[index].IsInput() ) ? false : true;

		// オフセット計算
		Vector2	scroll = new Vector2( m_Scroll[index], 0.0f );
		for( int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.MAX; ++i )
		{
			m_Sprite[i].SetPosOffset( scroll.x, scroll.y );
		}
		m_Sprite[(int)eSprite.CHARACTER_PLATE_CURSOR].SetPosOffset( scroll.x, scroll.y );

		return;
	}

/// <summary>
	/// フェーズ：キャラ板消去
	/// </summary>
	void phaseCharaOut()
	{
		if( m_InitPhase == false )
		{
			// Plates of every team except the selected one play exit animation 3; the team is the
			// plate offset / 2, so plates 0 and 1 are team 0 and plates 2 and 3 are team 1. With
			// m_MaxChara 2 and index 0, no plate animates.
			for( int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.CHARACTER_PLATE_01 + m_MaxChara; ++i )
			{
				int	team	= i - (int)eSprite.CHARACTER_PLATE_01;
				int	chara	= team / 2;
				if( chara == m_CharaIndex ) { continue; }

				// クリア
				m_Sprite[i].AnimPlay( 3 );
			}
			for( int i = (int)eSprite.CHARACTER_PLATE_BLACK_01; i < (int)eSprite.CHARACTER_PLATE_BLACK_01 + m_MaxChara; ++i )
			{
				int	team	= i - (int)eSprite.CHARACTER_PLATE_BLACK_01;
				int	chara	= team / 2;
				if( chara == m_CharaIndex ) { continue; }

				// クリア
				m_Sprite[i].AnimPlay( 3 );
			}

			m_InitPhase = true;
			return;
		}

		// The battle transition waits until no colored plate within m_MaxChara still plays
		// animation 3.
		bool	anim = true;
		for( int i = (int)eSprite.CHARACTER_PLATE_01, cnt = 0; i < (int)eSprite.CHARACTER_PLATE_01 + m_MaxChara; ++i, ++cnt )
		{
			anim &= ( m_Sprite[i].IsAnim( 3 ) ) ? false : true;
		}

		// アニメーション完了
		if( anim )
		{
			// Goes through CHECK_ACT_COMMUNICATION, where the battle start request is sent.
			TransNextScene( eNextScene.BATTLE );
		}
	}

	/// <summary>
	/// フェーズ：行動回復選択
	/// </summary>
	void phaseSelectRecharge() {
		// 初期化処理
		if( m_InitPhase == false ) {
			// Setup switches the main menu into recharge selection once. Later frames return early
			// while the selection is open, while the recharge modal shows and until the menu waits
			// after item use; the chosen action then decides the exit: NJG recharge and stamina
			// drink go back to SELECT, PURCHASE leaves for the shop scene, and anything else goes
			// back to SELECT.
			Debug.Log ( "Trans before recharge : act[" + MonoSingleton<UserData>.instance.ActionPoint + " / " + MonoSingleton<UserData>.instance.MaxActionPoint + "]" );

			// m_MainMenuGUIの選択にradioMenuのSelectModeを設定
			m_MainMenuGUI.SetSelectRecharge();

			// 初期化完了
			m_InitPhase = true;

			return;
		}

		// 入力許可
		m_InputEnable = true;

		// メインメニュー更新
		m_InputEnable &= ( m_MainMenuGUI.UpdateInput( m_InputEnable ) ) ? false : true;

		// 行動回復可能は設定
		if( m_MainMenuGUI.IsSelectRecharge() ) { return; }

		// メインメニュー詳細でモーダルウインドウ表示中は処理なし
		if( m_MainMenuGUI.IsRecharge() ) { return; }

		// 詳細から帰ってきたか
		if( !m_MainMenuGUI.IsCommunicationWaitUseConsumeItem() ) { return; }

		{

			// 何が選択されているか
			MainMenuInterface.eAction	rechargeAction = m_MainMenuGUI.GetAction();

			// 行動回復選択から次を指定します
			// ステージに戻る
			ePhase	nextPhase = ePhase.SELECT;

			// 行動回復の種類で処理分岐
			// NJグレートリチャージ
			if( rechargeAction == MainMenuInterface.eAction.NJG_RECHARGE ) {

				// 所持金で行動回復選択が呼び出されているのなら--
				// ・戻ります・行動回復選択に戻ります
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.INTERFACE );

				// ステージ選択(戻る)の設定から処理の開始
				ChangePhase( nextPhase );

				// タイミングのせいでPartに間に合わないので設定
				if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE ||
					m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION ) {
					// When the recharge was reached from a failed massage or rehabilitation, the
					// menu is told to resume that rehabilitation communication.
					m_MainMenuGUI.SetCommunicationRehabilitation();
				}

			} else if( rechargeAction == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK ) {
				// スタミナドリンク選択
				// まずは待機を解除
				m_MainMenuGUI.ChangeDisp( MainMenuInterface.eMode.INTERFACE );

				// スタミナドリンク利用で処理が戻る場合--
				// ・とりあえずUpdateUserDataした
				MenuServerDataMan.GetComponent().ClearContinueFlag();

				// ステージ選択(戻る)の設定から処理の開始
				ChangePhase( nextPhase );

				// タイミングのせいでPartに間に合わないので設定
				if( m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE ||
					m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION ) {
					m_MainMenuGUI.SetCommunicationRehabilitation();
				}
			} else if( rechargeAction == MainMenuInterface.eAction.PURCHASE ) {
				// Nexus
				// Jewelshop
				TransNextScene( eNextScene.PURCHASE );
			} else {
				// 選択なしをしても
				// ステージ選択(戻る)の設定から処理の開始

				// ・とりあえずUpdateUserDataした
				MenuServerDataMan.GetComponent().ClearContinueFlag();
				// Any other result returns to SELECT after clearing the continue flag.
				ChangePhase( nextPhase );
			}
		}
	}

	/// <summary>
	/// フェーズ：行動チェック通信
	/// </summary>
	void phaseCheckActCommunication() {
		// Setup is retried every frame while the continue flag is set or the user data update
		// request is not allowed; only then does it stop main menu communication and, for a
		// battle, send the battle start request.
		if( m_InitPhase == false ) {
			// 途中で画面遷移が起きたときに送る
			if (MenuServerDataMan.GetComponent().IsContinueFlag()) {
				return;
			}

			if (MenuServerDataMan.GetComponent().IsEnableRequest(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA) == false) {
				return;
			}

			// 行動回復確認をチェック
			m_MainMenuGUI.SetEnableCommunicationMainMenu( false );

			//試合開始(行動力を使う)
			if (m_NextScene == eNextScene.BATTLE) {
				MenuCommon.RequestBattleStart();
			}

			m_InitPhase = true;
			return;
		} else {
			//試合開始の通信が終わるまで
			if (m_NextScene == eNextScene.BATTLE) {
				// For a battle the phase waits for the start request to end, and a failed result
				// redirects to the map. Other targets go straight to the fade-out, whose next
				// phase NEXT_LEVEL loads the scene.
				bool success;
				if (!MenuCommon.IsEndBattleStart(out success)) { return; }
				if (!success) { m_NextScene = eNextScene.MAP; }
			}

			// 次へ
			ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
		}
	}

	/// <summary>
	/// フェーズ：フェードイン
	/// </summary>
	void phaseFadeIn()
	{
		// FadeIn is called every frame until it reports completion, then the phase stored as next
		// by ChangePhase begins.
		if( MonoSingleton<FadeScreen>.instance.FadeIn() ) {
			ChangePhase( m_NextPhase );
			return;
		}
	}

	/// <summary>
	/// フェーズ：フェードアウト
	/// </summary>
	void phaseFadeOut()
	{
		// Coming from CHECK_ACT_COMMUNICATION, the next phase after this fade is NEXT_LEVEL.
		if( MonoSingleton<FadeScreen>.instance.FadeOut() ) {
			ChangePhase( m_NextPhase );
			return;
		}
	}

	/// <summary>
	/// フェーズ：待機
	/// </summary>
	void phaseWait()
	{
		// Counts m_WaitTimer down by frame time and moves to m_NextPhase at 0 or below; a timer
		// already at 0 passes on the first frame.
		m_WaitTimer -= Time.deltaTime;
		if( m_WaitTimer <= 0.0f ) {
			// 次へ
			ChangePhase( m_NextPhase );
		}
	}

	/// <summary>
	/// フェーズ：次のレベルへ
	/// </summary>
	void phaseNextLevel()
	{
		// Runs within a single frame: scene finalization and cache clearing happen before any
		// scene load.
		MenuCommon.FinalizeScene();

		MonoSingleton<GameDataMan>.instance.CacheClear();

		if( m_NextScene == eNextScene.MAP ) {
			// The map scene depends on NetworkMatch_Mode: 1 loads MapMenuTag and any other value
			// loads MapMenu, and either is told it was reached from battle.
			if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1) {
				MapMenuTag.s_SourceScene = MapMenuTag.eNextScene.BATTLE;
				Application.LoadLevel( "MapMenuTag" );
			}
			else {
				MapMenu.s_SourceScene = MapMenu.eNextScene.BATTLE;
				Application.LoadLevel( "MapMenu" );
			}
		}else
		if( m_NextScene == eNextScene.PURCHASE ) {
			// The shop scene is told to return to the map.
			Purchase.s_SourceScene = Purchase.eNextScene.MAP;
			Application.LoadLevel( "Purchase" );
		}else{
			// 親オブジェクト削除
			// タグチーム情報を表示維持
			if( m_MainMenuGUI != null ) {
				// For battle the persistent main menu is detached from its root and destroyed, so
				// a later Awake looking for MAIN_MENU_UI will not find it and builds a new one
				// from the prefab.
				GameObject	parentObj = m_MainMenuGUI.gameObject;
				m_MainMenuGUI = null;
				parentObj.transform.parent = null;
				GameObject.Destroy( parentObj );
				parentObj = null;
			}
			// A PartnerWrestler object, if present, is moved to the scene root, detached from
			// whatever parent it had.
			GameObject	partnerWrestler = GameObject.Find( "PartnerWrestler" );
			if( partnerWrestler != null ) {
				partnerWrestler.transform.parent = null;
			}
			partnerWrestler = null;

			// パートナーレスラー初期化(パートナーレスラー表示用データ)
			MonoSingleton<UserData>.instance.InitTagWrestler = false;

			// Performance and voice info are reset and the BGM is stopped before the battle scene
			// loads.
			MonoSingleton<PerformanceInfo>.instance.ResetInfoData();
			MonoSingleton<VoiceInfo>.instance.ResetInfoData();
			// ＢＧＭ
			MonoSingleton<GameBgmMan>.instance.Stop();
			Application.LoadLevel( "Battle" );
		}
	}

	/// <summary>
	/// キャラクター数初期化
	/// </summary>
	void InitCharacterNum( int num, bool nowVisible, bool otherVisible, bool nowAnime, bool otherAnime )
	{
		// Counts outside 1 to 20 log a warning and return with nothing changed, keeping m_MaxChara
		// as it was.
		if( num < MIN_CHARA_NUM || MAX_CHARA_NUM < num ) { Debug.LogWarning( "Disable chara num:" + num ); return; }

		// 総数更新
		m_MaxChara = num;

		// 表示
		for( int i = (int)eSprite.CHARACTER_PLATE_01, cnt = 0; i < (int)eSprite.CHARACTER_PLATE_01 + MAX_CHARA_NUM; ++i, ++cnt )
		{
			// A colored plate shows when its count is below m_MaxChara; it is hidden when the
			// count equals m_CharaIndex and nowVisible is false, or differs from it and
			// otherVisible is false. All 20 plates are visited, so those past the count are turned
			// off.
			bool	isVisible = ( cnt < m_MaxChara ) ? true : false;
			isVisible &= ( cnt == m_CharaIndex && !nowVisible ) ? false : true;
			isVisible &= ( cnt != m_CharaIndex && !otherVisible ) ? false : true;

			m_Sprite[i].gameObject.SetActive( isVisible );
		}
		for( int i = (int)eSprite.CHARACTER_PLATE_BLACK_01, cnt = 0; i < (int)eSprite.CHARACTER_PLATE_BLACK_01 + MAX_CHARA_NUM; ++i, ++cnt )
		{
			int		team  = cnt;
			int		chara = team / 2;

			bool	isVisible = ( cnt < m_MaxChara ) ? true : false;
			// Black plates of the selected team are always hidden whatever the flags; those of
			// later teams switch to the CharacterPlate_Black2 image.
			isVisible &= ( chara == m_CharaIndex ) ? false : true;	//非表示よりも優先

			// 世代切り替え
			if( chara > m_CharaIndex )
			{
				m_Sprite[i].ChangeSpriteTexture( "Ui/Textures/BossSelect/boss_select" , "CharacterPlate_Black2.png" , false );
			}

			m_Sprite[i].gameObject.SetActive( isVisible );
		}
		for( int i = (int)eSprite.CHARACTER_PLATE_CURSOR; i <= (int)eSprite.CHARACTER_PLATE_CURSOR; ++i )
		{
			bool	isVisible = true;
			// The cursor is visible only when nowVisible is true.
			isVisible &= ( !nowVisible ) ? false : true;

			m_Sprite[i].gameObject.SetActive( isVisible );
		}

		// チームが作成されていない場合もあるので修正
		for( int i = (int)eSprite.CHARACTER_PLATE_01, cnt = 0; i < (int)eSprite.CHARACTER_PLATE_01 + m_MaxChara; ++i, ++cnt )
		{
			int		team  = cnt;
			int		chara = team / 2;
			// Textures are swapped only for teams with a positive team ID and server data; member
			// = count % 2 picks which of the two team members the path is for, and the rect keeps
			// the layout entry's size. Teams failing either check keep their layout texture.
			int		enemy = MenuCommon.GetTagBossTeamID( m_BossIndex[chara] );
			if( enemy <= 0 ) { continue; }

			MenuServerDataMan.TagTeamParam	teamData = MenuServerDataMan.GetComponent().GetTagTeamData( enemy );
			if( teamData == null ) { continue; }
			int		member = team % 2;
			string	textureResource	= MenuCommon.GetCharacterTexturePathTagBossTeam( m_StageNumber, member );

			Rect	rect = new Rect( 0, 0, m_SpriteInit[i].m_Rect.width, m_SpriteInit[i].m_Rect.height );
			m_Sprite[i].ChangeSpriteTexture( textureResource, rect, false );
		}

		// アニメーション
		for( int i = (int)eSprite.CHARACTER_PLATE_01; i < (int)eSprite.CHARACTER_PLATE_01 + m_MaxChara; ++i )
		{
			int		team	= i - (int)eSprite.CHARACTER_PLATE_01;
			int		chara	= team / 2;
			// Entry animation 0 starts on colored and black plates of the selected team when
			// nowAnime is set, and on other teams when otherAnime is set.
			if( chara == m_CharaIndex && !nowAnime ) { continue; }
			if( chara != m_CharaIndex && !otherAnime ) { continue; }

			// スタート
			m_Sprite[i].AnimPlay( 0 );
		}
		for( int i = (int)eSprite.CHARACTER_PLATE_BLACK_01; i < (int)eSprite.CHARACTER_PLATE_BLACK_01 + m_MaxChara; ++i )
		{
			int		team	= i - (int)eSprite.CHARACTER_PLATE_BLACK_01;
			int		chara	= team / 2;
			if( chara == m_CharaIndex && !nowAnime ) { continue; }
			if( chara != m_CharaIndex && !otherAnime ) { continue; }

			// スタート
			m_Sprite[i].AnimPlay( 0 );
		}
		// カーソル
		if( nowAnime )
		{
			// The cursor animates only with nowAnime.
			int				i = (int)eSprite.CHARACTER_PLATE_CURSOR;
			m_Sprite[i].AnimPlay( 0 );
		}
	}

	/// <summary>
	/// キャラクター選択設定
	/// </summary>
	void SetSelectCharacter( int index )
	{
		// 対象データ保持
		m_CharaIndex = index;

		// カーソル位置設定
		{
			// The cursor sits over the team's first plate, index * 2 from CHARACTER_PLATE_01,
			// shifted 90 units right: index 0 uses eSprite 5 and index 1 uses 7. It reads
			// m_SpriteInit, so phaseLoadData must have run.
			int		team		= ( index * 2 );
			int		sprite		= team + (int)eSprite.CHARACTER_PLATE_01;
			float	offsetX	= ( m_SpriteInit[sprite].m_Rect.x + 90 );
			float	offsetY	= ( m_SpriteInit[sprite].m_Rect.y );
			Vector2	pos		= new Vector2( offsetX, offsetY );
			m_Sprite[(int)eSprite.CHARACTER_PLATE_CURSOR].SetPosition( pos );
		}
	}

	/// <summary>
	/// ステージ番号設定
	/// </summary>
	void SetStageNo(int stageNo) {
		// The stage number digits are updated but hidden; only the title icon shows the stage.
		m_StageNumber = stageNo;

		// ステージNo
		m_Number[(int)eNumber.STAGE_NO].ChangeDisp(m_StageNumber);
		m_Number[(int)eNumber.STAGE_NO].SetVisible(false);

		// ステージタイトル
		m_Icon[(int)eIcon.STAGE_TITLE].ChangeDisp( m_StageNumber );
	}

	/// <summary>
	/// フェーズ変更
	/// </summary>
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		// Clearing m_InitPhase makes the new phase run its setup on its next call; next defaults
		// to NULL and matters only for FADE_IN, FADE_OUT and WAIT.
		m_Phase			= phase;
		m_NextPhase		= next;
		m_InitPhase		= false;
	}

	/// <summary>
	/// シーン遷移
	/// </summary>
	void TransNextScene( eNextScene scene )
	{
		// CHECK_ACT_COMMUNICATION reads m_NextScene to decide whether to send the battle start
		// request, and phaseNextLevel reads it to choose the scene.
		m_NextScene = scene;
		ChangePhase( ePhase.CHECK_ACT_COMMUNICATION );
	}

	/// <summary>
	/// タグチーム位置の制御
	/// </summary>
	float	GetTeamOffset( int index )
	{
		// Team index times CHARA_SPACE, e.g. 2 gives 840; callers negate it to scroll that team
		// into view.
		float		offset	= 0;
		offset += (CHARA_SPACE * index);
		return	offset;
	}

	/// <summary>
	/// キャラクタープレートのタグチーム位置制御
	/// </summary>
	float	GetCharacterPlateTeamOffset( int index )
	{
		float		offset	= 0;
		// The plate index is first halved to its team, so plate 3 gives 420.
		int			team	= index / 2;
		offset += (CHARA_SPACE * team);
		return	offset;
	}

	/// <summary>
	/// キャラクタープレートの位置制御
	/// </summary>
	float	GetCharacterPlateOffset( int index )
	{
		// Even plates add 90 and odd plates -90, then the team offset is added: plate 0 gives 90,
		// plate 3 gives -90 + 420 = 330.
		float		offset	= 0;
		// 1chara毎の横(X)だけライン
		if ((index % 2) == 0) {
			offset += (  90);
		} else {
			offset += ( -90);
		}
		// 1team毎
		int			team	= index / 2;
		offset += (CHARA_SPACE * team);
		return	offset;
	}
}
