/*
 * Plays the gacha reward screen: first a per-item reveal, then an optional skill message window,
 * then a grid of every item pulled, and lastly a gacha bonus notice. Init builds every sprite,
 * button, text, icon and the bonus window once, and Open then starts a run from the gacha data
 * that MenuServerDataMan holds. Each run is driven by two per-frame entry points. Update handles
 * the one-time setup of each step and its animations. UpdateInput, called by the owner, reads taps
 * and decides the next step. Both share m_Process, m_InitProcess and the m_ShowGetItem* fields,
 * and the owner reads each frame's outcome from GetConnectData.
 */
using UnityEngine;

// ガチャの獲得アイテム結果画面
public class ResultGachaGetItem : MonoBehaviour
{
	//---.定数定義---//
	private const string	ICON_MONEY_FILE_NAME		= "Ui/Textures/Gacha/gacha_03";
	private const string	ICON_GOLD_FILE_NAME			= "Ui/Textures/Gacha/gacha_03";
	/// <summary>
	/// Seconds into the reveal step at which the NEW! badge and its sound fire once; UpdateGetItem
	/// compares against it on both sides of each frame's timer step.
	/// </summary>
	private const float		GET_ITEM_APPEAR_TIME		= 2.85f;
	private const int		GACHA_ITEM_LIST_LINE_NUM	= 5;
	private const float		GACHA_ITEM_LIST_WIDTH		= 140f;
	private const float		GACHA_ITEM_LIST_HEIGHT		= 160f;
	private const int		DISABLE_TICKET				= 0;

	//---.Inspector定義---//
	[SerializeField]	private TextAsset	m_SpriteLayout;
	[SerializeField]	private TextAsset	m_BtnSpriteLayout;
	/// <summary>
	/// One sprite layout per entry of eIcon, so the Inspector array needs eIcon.MAX elements; Init
	/// reads element i for icon i.
	/// </summary>
	[SerializeField]	private TextAsset[]	m_IconSpriteLayout	= new TextAsset[(int)eIcon.MAX];
	// New
	[SerializeField]	private TextAsset	m_IconNewSSpriteLayout;
	//Level追加
	[SerializeField]	private TextAsset	m_IconLevelSpriteLayout;
	/// <summary>
	/// Prefab instantiated once by Init; it must carry a WindowGachaBonusGet component, which
	/// GetComponent fetches right after instantiation.
	/// </summary>
	[SerializeField]	private GameObject	m_WindowGachaBonusGetPrefab;

	//---.メンバ定義---//
	// レイアウト
	private GameObject				m_Gui;					// レイアウト情報
	/// <summary>
	/// Parent for every button, created in Awake so Init can attach buttons to it.
	/// </summary>
	private GameObject				m_Btn;					// ボタン情報
	
	// 描画
	private GameSpriteMan.SpriteInit[]	m_SpriteInit;		// スプライトの初期化情報配列
	private	GameSprite2D[]			m_Sprite;				// スプライト

	// ボタンの初期化情報
	private GameSpriteMan.SpriteInit[]	m_BtnSpriteInit;	// ボタンスプライトの初期化情報配列
	private GameButton[]			m_Button;				// ボタン

	// テキスト
	private GameFont[]				m_Text;					// Fontテキスト

	// アイコン
	private IconBase[]				m_Icon;					// アイコン
	/// <summary>
	/// Ten result-grid slots laid out five per row; SetDrawGetItemResult fills only the first
	/// m_ItemMax of them.
	/// </summary>
	private GameSprite2D[]			m_SpriteResult;			// スプライト
	/// <summary>
	/// NEW! badges matching m_SpriteResult slot for slot, shown where the gacha data flags an item
	/// as new.
	/// </summary>
	private IconBase[]				m_IconResultNewS;		// アイコン:New!
	/// <summary>
	/// Level badges matching m_SpriteResult slot for slot, shown only for TECHNIC items whose
	/// TwoPlatoonsFlag is false.
	/// </summary>
	private IconBase[]				m_IconResultLevel;		// アイコン:情報
	private WindowGachaBonusGet		m_WindowGachaBonusGet;	// Window:ガチャボーナス獲得

	// 内部データ
	private eProcess				m_Process;				// シーケンス
	/// <summary>
	/// False right after each step change; the step's Update handler does its one-time setup and
	/// sets it, and every input handler returns early until then.
	/// </summary>
	private bool					m_InitProcess;			// 初期化済みか
	/// <summary>
	/// Seconds spent in the current step, reset by Open and ChangeProcess; only UpdateGetItem
	/// advances it.
	/// </summary>
	private float					m_ProcessTimer;			// シーケンス用のタイマー

	// その他
	private GameSpriteMan.eLayer	m_InitLayer;			// レイヤーの初期値
	/// <summary>
	/// Copy of the flag the owner passes to UpdateInput. Handlers clear it once they use a press,
	/// so that one tap cannot trigger two actions.
	/// </summary>
	private bool					m_InputEnable;			// 入力を受付中か
	/// <summary>
	/// When set, the first tap after a reveal ends the run at once and skips messages, later items
	/// and the result grid.
	/// </summary>
	private bool					m_TutorialFlag;			// チュートリアルフラグ
	private string					m_MessageText;			// 取得メッセージ

	/// <summary>
	/// Count of reveals the player has tapped past. It is raised before the next step is chosen, so
	/// it is also the index of the next item to Copy.
	/// </summary>
	private int						m_ShowGetItemNum;				// 表示アイテム取得数
	private MenuServerDataMan.eItemKind m_ShowGetItemKind;			// 表示アイテム種別
	private int						m_ShowGetItemID;				// 表示アイテム情報
	private int						m_ShowGetItemValue;				// 表示アイテム数
	private int						m_ShowGetItemBaseAddCount;		// 表示アイテム時戦闘スキルを成長させる魔法石の使用回数基礎プラス値
	/// <summary>
	/// Stage of the message window: START while opening, NULL while waiting for OK, END while
	/// closing, FINISH once the window has closed and the next step can be chosen.
	/// </summary>
	private eAnime					m_ShowGetItemWindowPlayAnime;	// 表示アイテムウィンドウ再生アニメ
	/// <summary>
	/// Index of the result slot whose description is shown; -1 means none, which leaves the
	/// description text empty.
	/// </summary>
	private int						m_SelectShowGetItemResultIndex;	// 選択隊員結果表示アイテム情報

	// 戻り値用
	private ConnectData				m_Connect;						// 外部連携情報

	/// <summary>
	/// Per-frame outcome reported to the owner. FINISH (and CLOSE, which has the same value) is
	/// reported once the run returns to WAIT.
	/// </summary>
	public enum eInput
	{
		FINISH,

		MAX,
		NULL = -1,
		CLOSE = FINISH,	// GachaMenu names the finishing tap the window's close.
	}
	public enum eCondition
	{
		CHANGE_PROCESS,
		INPUT,

		MAX,
		NULL = -1,
	}
	/// <summary>
	/// Result record rebuilt on every UpdateInput call: Clear runs first, the handlers may call
	/// SetInput, and Set stores the final input flag and step last.
	/// </summary>
	public class ConnectData
	{
		public bool			m_InputEnable;		// 入力を受付中か
		public eProcess		m_Process;			// 内部処理

		public eCondition	m_Condition;		// 情財のシーケンス
		public eInput		m_Input;			// 入力情報

		public ConnectData()
		{
			Clear();
		}
		/// <summary>
		/// Resets to the "nothing happened" state that an owner sees when UpdateInput returns
		/// before reaching any handler.
		/// </summary>
		public void Clear()
		{
			m_InputEnable = false;
			m_Process = eProcess.NULL;

			m_Condition = eCondition.NULL;
			m_Input = eInput.NULL;
		}

		/// <summary>
		/// Stores the post-handler input flag and step; it leaves m_Condition and m_Input alone, so
		/// a FINISH set earlier in the same call survives.
		/// </summary>
		public void Set(bool input, eProcess proc)
		{
			m_InputEnable = input;
			m_Process = proc;
		}

		/// <summary>
		/// Marks this frame as having an input result, which the owner tells apart from the NULL
		/// condition left by Clear.
		/// </summary>
		public void SetInput(eInput input)
		{
			m_Condition = eCondition.INPUT;
			m_Input = input;
		}
	}

	// 管理用Enum
	// レイアウト
	private enum eLayout
	{
		// 背景用
		START					= EFFECT_RESULT_BG_GET_EFFECT_01,

		/// <summary>
		/// Entry order must stay the same as eSprite, since Init builds sprite i from layout entry
		/// i. The one entry past the eSprite range feeds the NEW! icon.
		/// </summary>
		EFFECT_RESULT_BG_GET_EFFECT_01	= 0,	//!< エフェクト背景 1枚目
		EFFECT_RESULT_BG_GET_EFFECT_02,			//!< エフェクト背景 2枚目
		EFFECT_RESULT_BG_GET_EFFECT_03,			//!< エフェクト背景 3枚目
		EFFECT_RESULT_FADE_WHITE,				//!< エフェクト フェード白
		EFFECT_RESULT_FADE_BLACK,				//!< エフェクト フェード黒
		EFFECT_RESULT_FLASH_01,					//!< エフェクト フラッシュ 1枚目
		EFFECT_RESULT_FLASH_02,					//!< エフェクト フラッシュ 2枚目
		EFFECT_RESULT_WINDOW_GET_ITEM,			//!< エフェクト ウィンドウ「新規取得!」
		EFFECT_RESULT_ICON_GET_ITEM,			//!< エフェクト アイテム
		EFFECT_RESULT_LOGO_SKILL,				//!< エフェクト ロゴ「技」
		EFFECT_RESULT_LOGO_SKILL_FLASH,			//!< エフェクト ロゴ「技」Flash
		EFFECT_RESULT_LOGO_SKILL_GET,			//!< エフェクト ロゴ「スキルの書を発見」
		EFFECT_RESULT_LOGO_SKILL_GET_FLASH,		//!< エフェクト ロゴ「スキルの書を発見」Flash
		EFFECT_RESULT_LOGO_PERFORMANCE,			//!< エフェクト ロゴ「指針」
		EFFECT_RESULT_LOGO_PERFORMANCE_FLASH,	//!< エフェクト ロゴ「指針」Flash
		EFFECT_RESULT_LOGO_PERFORMANCE_GET,		//!< エフェクト ロゴ「指針を発見」
		EFFECT_RESULT_LOGO_PERFORMANCE_GET_FLASH,//!< エフェクト ロゴ「指針を発見」Flash
		EFFECT_RESULT_LOGO_VOICE,				//!< エフェクト ロゴ「声」
		EFFECT_RESULT_LOGO_VOICE_FLASH,			//!< エフェクト ロゴ「声」Flash
		EFFECT_RESULT_LOGO_VOICE_GET,			//!< エフェクト ロゴ「声を発見」
		EFFECT_RESULT_LOGO_VOICE_GET_FLASH,		//!< エフェクト ロゴ「声を発見」Flash
		EFFECT_RESULT_LOGO_ITEM,				//!< エフェクト ロゴ「道具」
		EFFECT_RESULT_LOGO_ITEM_FLASH,			//!< エフェクト ロゴ「道具」Flash
		EFFECT_RESULT_LOGO_ITEM_GET,			//!< エフェクト ロゴ「道具を発見」
		EFFECT_RESULT_LOGO_ITEM_GET_FLASH,		//!< エフェクト ロゴ「道具を発見」Flash
		EFFECT_RESULT_LOGO_COSTUME,				//!< エフェクト ロゴ「衣装」
		EFFECT_RESULT_LOGO_COSTUME_FLASH,		//!< エフェクト ロゴ「衣装」Flash
		EFFECT_RESULT_LOGO_COSTUME_GET,			//!< エフェクト ロゴ「衣装を発見」
		EFFECT_RESULT_LOGO_COSTUME_GET_FLASH,	//!< エフェクト ロゴ「衣装を発見」Flash
		EFFECT_RESULT_WINDOW_MESSAGE_01,		//!< エフェクト ウィンドウ「文字ウィンドウ」
		EFFECT_RESULT_WINDOW_MESSAGE_02,		//!< エフェクト ウィンドウ「文字ウィンドウ」
		EFFECT_RESULT_WINDOW_MESSAGE_03,		//!< エフェクト ウィンドウ「文字ウィンドウ」

		// UI用
		ICON_GET_ITEM_NEW,						//!< アイコン NEW!

		// 共通
		MAX						= ICON_GET_ITEM_NEW + 1,	//!< 総数
		/// <summary>
		/// MAX counts the sprite entries plus the icon entry and is the entry count passed to
		/// CreateSpriteInitArray.
		/// </summary>
		NULL					= -1
	}
	/// <summary>
	/// Several methods loop over ranges of this enum, so inserting a value moves them. Examples are
	/// BG_GET_EFFECT_01..ICON_GET_ITEM in SetDrawGetItem, LOGO_SKILL..LOGO_COSTUME_GET_FLASH in
	/// ClearDrawGetItemReplay, and the three message window sprites.
	/// </summary>
	private enum eSprite
	{
		// 背景用
		EFFECT_RESULT_BG_GET_EFFECT_01	= 0,	//!< エフェクト背景 1枚目
		EFFECT_RESULT_BG_GET_EFFECT_02,			//!< エフェクト背景 2枚目
		EFFECT_RESULT_BG_GET_EFFECT_03,			//!< エフェクト背景 3枚目
		EFFECT_RESULT_FADE_WHITE,				//!< エフェクト フェード白
		EFFECT_RESULT_FADE_BLACK,				//!< エフェクト フェード黒
		EFFECT_RESULT_FLASH_01,					//!< エフェクト フラッシュ 1枚目
		EFFECT_RESULT_FLASH_02,					//!< エフェクト フラッシュ 2枚目
		EFFECT_RESULT_WINDOW_GET_ITEM,			//!< エフェクト ウィンドウ「新規取得!」
		EFFECT_RESULT_ICON_GET_ITEM,			//!< エフェクト アイテム
		EFFECT_RESULT_LOGO_SKILL,				//!< エフェクト ロゴ「技」
		EFFECT_RESULT_LOGO_SKILL_FLASH,			//!< エフェクト ロゴ「技」Flash
		EFFECT_RESULT_LOGO_SKILL_GET,			//!< エフェクト ロゴ「スキルの書を発見」
		EFFECT_RESULT_LOGO_SKILL_GET_FLASH,		//!< エフェクト ロゴ「スキルの書を発見」Flash
		EFFECT_RESULT_LOGO_PERFORMANCE,			//!< エフェクト ロゴ「指針」
		EFFECT_RESULT_LOGO_PERFORMANCE_FLASH,	//!< エフェクト ロゴ「指針」Flash
		EFFECT_RESULT_LOGO_PERFORMANCE_GET,		//!< エフェクト ロゴ「指針を発見」
		EFFECT_RESULT_LOGO_PERFORMANCE_GET_FLASH,//!< エフェクト ロゴ「指針を発見」Flash
		EFFECT_RESULT_LOGO_VOICE,				//!< エフェクト ロゴ「声」
		EFFECT_RESULT_LOGO_VOICE_FLASH,			//!< エフェクト ロゴ「声」Flash
		EFFECT_RESULT_LOGO_VOICE_GET,			//!< エフェクト ロゴ「声を発見」
		EFFECT_RESULT_LOGO_VOICE_GET_FLASH,		//!< エフェクト ロゴ「声を発見」Flash
		EFFECT_RESULT_LOGO_ITEM,				//!< エフェクト ロゴ「道具」
		EFFECT_RESULT_LOGO_ITEM_FLASH,			//!< エフェクト ロゴ「道具」Flash
		EFFECT_RESULT_LOGO_ITEM_GET,			//!< エフェクト ロゴ「道具を発見」
		EFFECT_RESULT_LOGO_ITEM_GET_FLASH,		//!< エフェクト ロゴ「道具を発見」Flash
		EFFECT_RESULT_LOGO_COSTUME,				//!< エフェクト ロゴ「衣装」
		EFFECT_RESULT_LOGO_COSTUME_FLASH,		//!< エフェクト ロゴ「衣装」Flash
		EFFECT_RESULT_LOGO_COSTUME_GET,			//!< エフェクト ロゴ「衣装を発見」
		EFFECT_RESULT_LOGO_COSTUME_GET_FLASH,	//!< エフェクト ロゴ「衣装を発見」Flash
		EFFECT_RESULT_WINDOW_MESSAGE_01,		//!< エフェクト ウィンドウ「文字ウィンドウ」
		EFFECT_RESULT_WINDOW_MESSAGE_02,		//!< エフェクト ウィンドウ「文字ウィンドウ」
		EFFECT_RESULT_WINDOW_MESSAGE_03,		//!< エフェクト ウィンドウ「文字ウィンドウ」

		// 共通
		MAX									,							//!< 総数
		NULL					= -1
	}
	/// <summary>
	/// Index order matters: ClearDrawGetItemResult hides indices 0 through BACK, and Init gives
	/// each button two layout entries in this order.
	/// </summary>
	private enum eButton
	{
		EFFECT_RESULT_SKIP_GET_ITEM_RESULT,		//!< ボタン SKIP
		EFFECT_RESULT_BACK_GET_ITEM_RESULT,		//!< ボタン BACK
		EFFECT_RESULT_MESSAGE_CLOSE,			//!< ボタン OK
		
		MAX										//!< 総数
	}
	private enum eText
	{
		EFFECT_RESULT_GET_ITEM,					//!< テキスト「新規取得!」
		EFFECT_RESULT_MESSAGE,					//!< テキスト「メッセージ」
		
		MAX,									//!< 総数
		NULL		= -1,
	}
	private enum eIcon
	{
		EFFECT_RESULT_GET_ITEM_NEW,				//!< アイコン「NEW!」
		
		MAX,									//!< 総数
		NULL		= -1,
	}
	/// <summary>
	/// START and END are stage markers, not animation indices; the message window sprite plays
	/// animation 0 to open and animation 3 to close.
	/// </summary>
	private enum eAnime
	{
		START = 0,
		END = 1,

		MAX,
		NULL = -1,
		FINISH = -2,
	}
	// 処理シーケンスの管理用Enum
	public enum eProcess
	{
		/// <summary>
		/// IsOpen and Close treat GET_ITEM through NOTICE_GET_BONUS as the open range by numeric
		/// comparison, so new open steps must sit inside that span.
		/// </summary>
		WAIT	= 0,					// 待機
		GET_ITEM,						// アイテム取得
		MESSAGE_SKILL_ADD_COUNT,		// メッセージ:技時スキルを成長させる魔法石の使用回数プラス
		MESSAGE_SKILL_DISCIPLINE,		// メッセージ:技経験値
		GET_ITEM_RESULT,				// アイテム取得結果
		NOTICE_GET_BONUS,				// ガチャボーナス獲得通知
		
		MAX,						// 最大値
		NULL	= -1
	}
	//----- method -----

	//!< 生成時にのみ呼ばれる初期化
	//!< このタイミングでspriteを全て生成する
	private void Awake(){
		// NULL until Init finishes, so both Update and UpdateInput ignore the object before its
		// sprites exist.
		m_Process = eProcess.NULL;
		m_InitProcess = false;
		m_ProcessTimer = 0.0f;
		m_InitLayer = GameSpriteMan.eLayer.FRONT;

		m_InputEnable = false;
		m_TutorialFlag = false;
			m_MessageText = string.Empty;

			m_ShowGetItemNum = 0;
			m_ShowGetItemKind = MenuServerDataMan.eItemKind.NULL;
			m_ShowGetItemID = 0;
			m_ShowGetItemValue = 0;
			m_ShowGetItemBaseAddCount = 0;
			m_ShowGetItemWindowPlayAnime = eAnime.NULL;
			m_SelectShowGetItemResultIndex = -1;

			// Created once and reused; UpdateInput clears it on every call, so GetConnectData
			// returns the same object each time.
			m_Connect = new ConnectData();

		//---.Gui設定---//
		m_Gui = new GameObject("GUI");
		// Only the two parent objects are made here; every sprite, button, text and icon comes
		// from Init.
		m_Gui.transform.parent = transform;

		//---.Btn設定---//
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = transform;
	}

	private void Update()
	{
		//---.シーケンス・更新---//
		switch(m_Process){
			// Runs the active step's animation and setup code each frame. NULL (before Init)
			// matches no case and does nothing, and WAIT calls an empty handler.
			case eProcess.WAIT:							UpdateWait();						break;
			case eProcess.GET_ITEM:						UpdateGetItem();					break;
			case eProcess.MESSAGE_SKILL_ADD_COUNT:		UpdateMessageSkillAddCount();		break;
			case eProcess.MESSAGE_SKILL_DISCIPLINE:		UpdateMessageSkillDiscipline();		break;
			case eProcess.GET_ITEM_RESULT:				UpdateGetItemResult();				break;
			case eProcess.NOTICE_GET_BONUS:				UpdateNoticeGetBonus();				break;
		}
	}

	public void Init(GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.FRONT)
	{
		//---.レイヤー退避---//
		m_InitLayer = layer;
		
		//---.スプライト初期化生成---//
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int) eLayout.MAX);
		
		//---.描画生成---//
		// スプライトの生成
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		// Sprite i uses layout entry i, which holds because eLayout and eSprite list the effect
		// sprites in the same order starting at 0.
		for(int i=0; i<((int)eSprite.MAX); ++i){
			int spriteIndex = i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[spriteIndex], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(m_InitLayer);
		}
		// The flash sprites get additive alpha blending; every other sprite keeps whatever
		// material GameSpriteMan.Create gave it.
		m_Sprite[(int)eSprite.EFFECT_RESULT_FLASH_01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.EFFECT_RESULT_FLASH_02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		
		m_Sprite[(int)eSprite.EFFECT_RESULT_LOGO_SKILL_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.EFFECT_RESULT_LOGO_SKILL_GET_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		
		m_Sprite[(int)eSprite.EFFECT_RESULT_LOGO_PERFORMANCE_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.EFFECT_RESULT_LOGO_PERFORMANCE_GET_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		
		m_Sprite[(int)eSprite.EFFECT_RESULT_LOGO_VOICE_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.EFFECT_RESULT_LOGO_VOICE_GET_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		
		m_Sprite[(int)eSprite.EFFECT_RESULT_LOGO_ITEM_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.EFFECT_RESULT_LOGO_ITEM_GET_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		
		m_Sprite[(int)eSprite.EFFECT_RESULT_LOGO_COSTUME_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.EFFECT_RESULT_LOGO_COSTUME_GET_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);

		// ボタンの初期化情報
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);

		// ボタンの位置一覧
		int [] buttonPos = new int[] {
			1,
			1,
			1,
			1,
			1,
		};

		// 基準コードから追加 [ボタンマネージャー]
		int buttonOffset = 0;						// オフセット
		// ボタンの生成
		m_Button = new GameButton[(int)eButton.MAX];
		for(int i=0; i<((int)eButton.MAX); ++i){
			// Each button takes buttonPos[i] + 1 = 2 layout entries starting at buttonOffset, so
			// the three buttons read entries 0-1, 2-3 and 4-5 of the button layout.
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, buttonPos[i] + 1, buttonOffset, m_Btn.transform);
			m_Button[i].SetLayer(m_InitLayer);
			buttonOffset += buttonPos[i] + 1;
		}
		
		//---.テキスト情報---//
		MenuCommon.InitTextParam[] TextParamList = new MenuCommon.InitTextParam[] {
			new MenuCommon.InitTextParam(true, new Vector3(480.0f, 512.0f, 2f), 0.6f, 0.7f, TextAnchor.MiddleCenter, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(480.0f, 300.0f, 6f), 0.6f, 0.7f, TextAnchor.MiddleCenter, m_InitLayer, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
		};
		// テキストの生成
		m_Text = new GameFont[(int)eText.MAX];
		// Text 0 is the reveal or result caption at (480, 512) and text 1 is the message window
		// text at (480, 300); both start with empty strings.
		for(int i=0; i<(int)eText.MAX; ++i){
			Vector2 iPos = (Vector2)TextParamList[i].m_Position;
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, iPos.x, iPos.y);
			m_Text[i].SetSize(TextParamList[i].m_Size);
			m_Text[i].SetVisible(TextParamList[i].m_Visible);
			m_Text[i].SetLineSpacing(TextParamList[i].m_LineSpace);
			m_Text[i].SetAnchor(TextParamList[i].m_Anchor);
			m_Text[i].gameObject.layer = (int)TextParamList[i].m_Layer;
			//親を設定
			m_Text[i].transform.parent = m_Gui.transform;
			m_Text[i].transform.localScale = Vector3.one;
			//マトリックス設定
			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, TextParamList[i].m_Position.z);

			// Object name comes from the enum value, e.g. "GAME_FONT_EFFECT_RESULT_MESSAGE", which
			// helps when reading the scene hierarchy.
			m_Text[i].transform.name = "GAME_FONT_" + ((eText)i).ToString();
		}
		
		//---.アイコン生成処理---//
		m_Icon = new IconBase[(int) eIcon.MAX];
		for(int i=0; i<((int)eIcon.MAX); i++){
			//---.スプライトデータ生成---//
			int j = (int) eSprite.MAX + i;
			GameSpriteMan.SpriteInit spriteInit = m_SpriteInit[j];
			GameSpriteMan.SpriteInit[] iconSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[i], -1);
			m_Icon[i] = IconBase.Initialize(spriteInit, m_Gui.transform, iconSpriteInit, 0);
			m_Icon[i].SetLayer((int) m_InitLayer);
			m_Icon[i].StartAnime(0.1f);
		}
		
		// アイテム結果アイコン
		int resultIconSpriteIndexFirst = (int)eSprite.EFFECT_RESULT_ICON_GET_ITEM;
		GameSpriteMan.SpriteInit resultIconSpriteInit = new GameSpriteMan.SpriteInit(m_SpriteInit[resultIconSpriteIndexFirst]);
		// 生成
		m_SpriteResult = new GameSprite2D[ 10 ];
		for(int i=0; i<m_SpriteResult.Length; ++i) 
		{
			// ソートを決めるため事前初期化
			int pos_x = i % 5;
			int pos_y = i / 5;
			
			resultIconSpriteInit.m_Rect.x = 200.0f + (float)pos_x * 140.0f;
			resultIconSpriteInit.m_Rect.y = 180.0f + (float)pos_y * 160.0f;
			resultIconSpriteInit.m_Rect.width = 128.0f;
			resultIconSpriteInit.m_Rect.height = 128.0f;
			
			m_SpriteResult[i] = MonoSingleton<GameSpriteMan>.instance.Create(resultIconSpriteInit, GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_SpriteResult[i].SetLayer(m_InitLayer);
			m_SpriteResult[i].transform.name = "GACHA_RESULT_ICON_" + pos_x + "_" + pos_y;
		}
		// アイテム結果アイコンNew!
		GameSpriteMan.SpriteInit[] iconNewSSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewSSpriteLayout, -1);
		// 生成
		m_IconResultNewS = new IconBase[ 10 ];
		for(int i=0; i<m_SpriteResult.Length; ++i) 
		{
			// ソートを決めるため事前初期化
			int pos_x = i % 5;
			int pos_y = i / 5;
			
			// Each badge starts from the reveal icon's layout entry so that it shares its
			// settings, then takes the grid position and the badge layout's own size.
			GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit(m_SpriteInit[resultIconSpriteIndexFirst]);
			//new用処理：基準は取得アイコン、一つ前のレイヤーで座標を変える
			spriteInit.m_Rect.x = 200.0f + (float)pos_x * 140.0f;
			spriteInit.m_Rect.y = 180.0f + (float)pos_y * 160.0f;
			spriteInit.m_Rect.width = iconNewSSpriteInit[0].m_Rect.width;
			spriteInit.m_Rect.height = iconNewSSpriteInit[0].m_Rect.height;
			// Moves the NEW! badge 62 units in y from its slot's centre and lowers its depth by
			// one relative to the slot icon.
			spriteInit.m_Rect.y += 62.0f;
			spriteInit.m_Depth--;
			
			m_IconResultNewS[i] = IconBase.Initialize(spriteInit, m_Gui.transform, iconNewSSpriteInit, 0);
			m_IconResultNewS[i].SetLayer((int)m_InitLayer);
			m_IconResultNewS[i].StartAnime(0.1f);
			
			m_IconResultNewS[i].transform.name = "GACHA_RESULT_ICON_NEW_" + pos_x + "_" + pos_y;
		}

		GameSpriteMan.SpriteInit[] iconLevelSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconLevelSpriteLayout, -1);

		m_IconResultLevel = new IconBase[10];
		for (int i = 0; i < m_SpriteResult.Length; ++i)
		{
			int pos_x = i % 5;
			int pos_y = i / 5;

			GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit(m_SpriteInit[resultIconSpriteIndexFirst]);
			spriteInit.m_Rect.x = 200.0f + (float)pos_x * 140.0f;
			spriteInit.m_Rect.y = 180.0f + (float)pos_y * 160.0f;
			spriteInit.m_Rect.width = iconLevelSpriteInit[0].m_Rect.width;
			spriteInit.m_Rect.height = iconLevelSpriteInit[0].m_Rect.height;
			// The level badge moves 60 units in y the other way from the NEW! badge, with the same
			// one-step depth change.
			spriteInit.m_Rect.y -= 60.0f;
			spriteInit.m_Depth--;

			m_IconResultLevel[i] = IconBase.Initialize(spriteInit, m_Gui.transform, iconLevelSpriteInit, 0);
			m_IconResultLevel[i].SetLayer((int)m_InitLayer);

			m_IconResultLevel[i].transform.name = "GACHA_RESULT_ICON_LEVEL_" + pos_x + "_" + pos_y;
		}

		// The bonus window is built now but stays unopened until UpdateNoticeGetBonus calls Open;
		// it uses the fixed WINDOW_4 layer, not the layer passed to Init.
		GameObject gachaBonusGetObject = GameObject.Instantiate(m_WindowGachaBonusGetPrefab);
		m_WindowGachaBonusGet = gachaBonusGetObject.GetComponent<WindowGachaBonusGet>();
		m_WindowGachaBonusGet.transform.parent = m_Gui.transform;
		m_WindowGachaBonusGet.Init(GameSpriteMan.eLayer.WINDOW_4);

		//ウィンドウメッセージのOKボタンとテキストは、ウィンドウスプライトの子オブジェクトにすることでアニメーションを実行する時に動くように変更
		Transform okTrans = m_Sprite[(int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_02].transform;
		// This re-parenting has to come after the sprites, buttons and texts above exist.
		// Afterwards the open and close animations on WINDOW_MESSAGE_02 carry the frame pieces,
		// the OK button and the message text with it.
		m_Sprite[(int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_01].transform.parent = okTrans;
		m_Sprite[(int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_03].transform.parent = okTrans;
		m_Button[(int)eButton.EFFECT_RESULT_MESSAGE_CLOSE].transform.parent = okTrans;
		m_Text[(int)eText.EFFECT_RESULT_MESSAGE].transform.parent = okTrans;

		// 処理開始
		m_Process = eProcess.WAIT;
	}
	//================================================================================
	// シートを開閉
	//================================================================================
	//!< ガチャアイテム取得画面の状態を開く
	public bool Open(bool tutorialFlag)
	{
		//---.今の状態が閉じてなかったらreturn---//
		if(m_Process != eProcess.WAIT){
			// Refuses to start unless Init has run and no run is active, so a second Open during a
			// run returns false and changes nothing.
			return false;
		}
		//---.取得画面へと遷移への準備---//
		m_Process = eProcess.NULL;
		// Performs the same reset as ChangeProcess, so the first Update in GET_ITEM runs the
		// reveal setup.
		m_InitProcess = false;
		m_ProcessTimer = 0.0f;
		m_TutorialFlag = tutorialFlag;

		m_MessageText = string.Empty;
		m_ShowGetItemWindowPlayAnime = eAnime.NULL;
		m_SelectShowGetItemResultIndex = -1;
		m_ShowGetItemNum = 0;
		// Loads the gacha data's current item fields as the first reveal; later items are loaded
		// by GetGachaParam.Copy with m_ShowGetItemNum.
		MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
		m_ShowGetItemKind = gachaData.m_ItemKind;
		m_ShowGetItemID = gachaData.m_ItemID;
		m_ShowGetItemValue = gachaData.m_Value;
		m_ShowGetItemBaseAddCount = gachaData.m_BaseAddCount;
		//---.ガチャアイテム取得画面遷移---//
		m_Process = eProcess.GET_ITEM;
		return true;
	}

	//!< ガチャアイテムの状態を開以外
	public bool Close()
	{
		//---.開いている状態以外の場合はreturn---//
		if(m_Process < eProcess.GET_ITEM || eProcess.NOTICE_GET_BONUS < m_Process){
			// Accepted only in the open range; it changes only the step and hides nothing, since
			// ClearDisp does the hiding.
			return false;
		}
		//---.ガチャアイテムを取得画面遷移---//
		m_Process = eProcess.WAIT;
		return true;
	}

	//================================================================================
	// 入力
	//================================================================================
	//!< 入力選択を判定してガチャアイテムを取得時に各処理を遷移する
	public bool UpdateInput(bool enable = true)
	{
		// Cleared before anything else, so a call that returns early still leaves the owner a NULL
		// result for this frame.
		m_Connect.Clear();

		//---.戻り値用変数のクリア---//
		if(m_Process == eProcess.NULL){
			// Before Init there is nothing to read. WAIT is not in the switch below, so a closed
			// screen takes no input but still reports its step through Set.
			return false;
		}
		//---.入力を受けられるかどうかを取得---//
		m_InputEnable = enable;
		
		//---.ガチャアイテムを取得処理を遷移---//
		switch(m_Process){
			case eProcess.GET_ITEM:						UpdateInputGetItem();					break;
			case eProcess.MESSAGE_SKILL_ADD_COUNT:		UpdateInputMessageSkillAddCount();		break;
			case eProcess.MESSAGE_SKILL_DISCIPLINE:		UpdateInputMessageSkillDiscipline();	break;
			case eProcess.GET_ITEM_RESULT:				UpdateInputGetItemResult();				break;
			case eProcess.NOTICE_GET_BONUS:				UpdateInputNoticeGetBonus();			break;
		}

		// Records the step as it stands after any change made by the handler this frame.
		m_Connect.Set(m_InputEnable, m_Process);
		// True only when the owner allowed input and a handler used it this frame. For example,
		// enable=true with a skip press gives true, and enable=false always gives false.
		return (enable == true && m_InputEnable == false);
	}

	public ConnectData GetConnectData()		{return m_Connect;}
	//================================================================================
	// その他
	//================================================================================
	public void Finish()
	{
		
	}
	//!< ガチャアイテムのオブジェクトの有効・無効を切り替える
	public void SetActiveObject(bool active)
	{
		gameObject.SetActive(active);
	}
	/// <summary>
	/// Both ends are inclusive, so NULL (before Init) and WAIT both count as not open.
	/// </summary>
	public bool IsOpen()	{return ((eProcess.GET_ITEM <= m_Process && m_Process <= eProcess.NOTICE_GET_BONUS)		? true : false);}
	/// <summary>
	/// True from the end of Init and after every finished or closed run.
	/// </summary>
	public bool IsClose()	{return (m_Process == eProcess.WAIT																? true : false);}
	
	//!< 描画ディスプレイ全てクリアする
	public void ClearDisp()
	{
		//---.描画オブジェクト初期化---//
		for(int i=(int)eSprite.EFFECT_RESULT_BG_GET_EFFECT_01; i<=(int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_03; ++i){
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;
		}
		for(int i=0; i<(int)eButton.MAX; ++i){
			m_Button[i].SetVisible(false);
		}
		for(int i=0; i<(int)eText.MAX; ++i){
			m_Text[i].SetVisible(false);
		}
		for(int i=0; i<(int)eIcon.MAX; ++i){
			m_Icon[i].SetVisible(false);
		}
		// Covers all ten result slots with their badges. The bonus window has its own visibility
		// and is not touched here.
		for(int i=0; i<m_SpriteResult.Length; ++i){
			m_SpriteResult[i].SetVisible(false);
			m_IconResultNewS[i].SetVisible(false);
			m_IconResultLevel[i].SetVisible(false);
		}
	}
	
	//!< ガチャアイテムの待機処理
	private void UpdateWait()
	{
	}
	//================================================================================
	// 遷移処理
	//================================================================================
	//!< アイテムを取得処理の各遷移
	private void UpdateGetItem()
	{
		//---.初期化されていない場合---//
		if(!m_InitProcess){
			//---.描画設定---//
			SetDrawGetItem();
			// ボタンの設定
			MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
			// Skip only makes sense with more than one item, so a single pull hides it; a missing
			// data object also hides it.
			if(gachaData != null && gachaData.m_ItemMax >= 2){
				m_Button[(int)eButton.EFFECT_RESULT_SKIP_GET_ITEM_RESULT].SetVisible(true);
			}else{
				m_Button[(int)eButton.EFFECT_RESULT_SKIP_GET_ITEM_RESULT].SetVisible(false);
			}
			//---.SE再生---//
			MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_002);

			m_InitProcess = true;
			return;
		}
		// 取得アイコン表示処理
		float beforeTime = m_ProcessTimer;
		// The setup frame returned above, so the timer counts from the frame after the reveal
		// started.
		m_ProcessTimer += Time.deltaTime;
		// Fires on the one frame where the timer crosses the threshold. For example, stepping 2.80
		// to 2.90 fires, and the next frame starts at 2.90, which is no longer below 2.85.
		if(beforeTime < GET_ITEM_APPEAR_TIME
		&& GET_ITEM_APPEAR_TIME <= m_ProcessTimer){
			// 新規取得の場合のみ表示
			MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
			// With no gacha data the badge is shown anyway; with data it needs m_New set. The
			// sound below plays in both cases.
			if(gachaData == null){
				m_Icon[(int)eIcon.EFFECT_RESULT_GET_ITEM_NEW].SetVisible(true);
			}else{
				if (gachaData.m_New == true) {
					m_Icon[(int)eIcon.EFFECT_RESULT_GET_ITEM_NEW].SetVisible(true);
				}
			}
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
		}
		// アニメ終了待ち
		if(m_Sprite[(int)eSprite.EFFECT_RESULT_WINDOW_GET_ITEM].IsAnim(0)){
			// The caption set by SetDrawGetItem stays hidden until the window's opening animation
			// ends; after that it is set visible again each frame.
			return;
		}
		// アニメ終了後メッセージ表示
		m_Text[(int)eText.EFFECT_RESULT_GET_ITEM].SetVisible(true);
	}
	//!< 技経験値時の処理
	private void UpdateMessageSkillAddCount()
	{
		//---.初期化されていない場合---//
		if(m_InitProcess == false){
			// メッセージ取得
			SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(m_ShowGetItemID);
			// SkillInfo data for the current item ID; GetData's result is used directly, so the ID
			// must be one SkillInfo knows.
			string skillName = skillData.SkillName;
			//ガチャ結果で使われているので背景差分も対応
			if (skillName.Length >= 21)
			{
				// Names of 21 or more characters get a line break after the 18th character. A
				// 24-character name becomes 18 characters, a newline, then 6 characters.
				skillName = skillName.Insert(18, "\n");
			}
			// The count shown is the skill's default use count plus the bonus from this pull, e.g.
			// DefaultCount 3 plus base add 2 shows 5.
			int setCount = skillData.DefaultCount + m_ShowGetItemBaseAddCount;
			m_MessageText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_UP_SKILL_USE_COUNT, setCount, skillName);
			// 描画
			SetDrawMessage();

			// Starts the window in the opening stage; UpdateMessagePlayGacha then waits for the
			// open animation before the OK button works.
			m_ShowGetItemWindowPlayAnime = eAnime.START;

			// 初期化完了
			m_InitProcess = true;
			return;
		}
		// After setup, every frame of this step goes through the shared message window routine.
		UpdateMessagePlayGacha();
	}
	//!< 技経験値時の処理
	private void UpdateMessageSkillDiscipline()
	{
		//---.初期化されていない場合---//
		if(m_InitProcess == false){
			// メッセージ取得
			MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
			SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(m_ShowGetItemID);
			// The value comes from the gacha data's current item fields, which Open or the last
			// Copy loaded; the skill name here gets no line break.
			int setDiscipline = gachaData.m_Discipline;
			m_MessageText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_UP_SKILL_DISCIPLINE, setDiscipline, skillData.SkillName);
			// 描画
			SetDrawMessage();

			m_ShowGetItemWindowPlayAnime = eAnime.START;

			// 初期化完了
			m_InitProcess = true;
			return;
		}
		UpdateMessagePlayGacha();
	}
	//!< アイテムを取得結果処理
	private void UpdateGetItemResult()
	{
		//---.初期化されていない場合---//
		if(m_InitProcess == false){
			//---.描画設定---//
			SetDrawGetItemResult();
			//---.SE再生---//
			MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_002);
			// The result step runs nothing after setup; its taps and the Back button are handled
			// in UpdateInputGetItemResult.
			m_InitProcess = true;
			return;
		}
	}
	//!< ｶﾞﾁｬﾎﾞｰﾅｽ獲得通知
	private void UpdateNoticeGetBonus()
	{
		//---.初期化されていない場合---//
		if(m_InitProcess == false){
			// Opened once on entry; the window's own input and closing are then driven from
			// UpdateInputNoticeGetBonus.
			m_WindowGachaBonusGet.Open();
			//---.SE再生---//
			MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_004);

			m_InitProcess = true;
			return;
		}
	}
	//================================================================================
	// 入力処理
	//================================================================================
	//!< アイテムを取得処理の入力受付
	private void UpdateInputGetItem()
	{
		//---.初期化されていない場合return---//
		if(!m_InitProcess){
			return;
		}
		// アイテムを取得結果へボタン入力
		int buttonIndex = (int)eButton.EFFECT_RESULT_SKIP_GET_ITEM_RESULT;
		// Skip is checked before anything else and works even while the reveal animation plays,
		// jumping straight to the result grid.
		if(m_InputEnable == true){
			if(m_Button[buttonIndex].IsButton() == true){
				m_InputEnable = false;
				ClearDrawGetItemReplay();
				ChangeProcess(eProcess.GET_ITEM_RESULT);
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				return;
			}else if(m_Button[buttonIndex].IsDown() == true){
				m_InputEnable = false;
				return;
			}
		}
		// 演出が終わっていないなら処理中断
		if(m_Sprite[(int)eSprite.EFFECT_RESULT_WINDOW_GET_ITEM].IsAnim(0)){
			// Advance taps are ignored until the window animation that gates the caption has
			// finished.
			return;
		}
		// 次へ進む
		if(m_InputEnable == true){
			// Any primary mouse or touch press counts as the advance tap; it is not limited to a
			// button's area.
			if(Input.GetMouseButtonDown(0)){
				// Raised before any branch, so the message steps and the next-item check below
				// both see the index of the item that comes next.
				++m_ShowGetItemNum;
				// チュートリアル中用
				if(m_TutorialFlag == true){
					m_Connect.SetInput(eInput.FINISH);
					ChangeProcess(eProcess.WAIT);
					return;
				}
				// Branches are tried in order: a skill use count message, a skill discipline
				// message, the next item's reveal, the result grid for multi-item pulls, the bonus
				// notice, and finally the end of the run. The two message checks read the current
				// item's values.
				MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
				// 技経験値を成長させる魔法石使用回数加算の場合
				if(m_ShowGetItemKind == MenuServerDataMan.eItemKind.TECHNIC &&
				   gachaData.m_BaseAddCount >= 1){
					ChangeProcess(eProcess.MESSAGE_SKILL_ADD_COUNT);
					return;
				}
				// 魔法石使用による開花
				if(m_ShowGetItemKind == MenuServerDataMan.eItemKind.TECHNIC &&
				   gachaData.m_Discipline >= 1){
					ChangeProcess(eProcess.MESSAGE_SKILL_DISCIPLINE);
					return;
				}
				// 次のアイテム
				if(m_ShowGetItemNum < gachaData.m_ItemMax){
					// Loads item m_ShowGetItemNum into the data's current fields, which are then
					// mirrored here. With three items, the taps load items 1 and 2, and the third
					// tap falls through to the grid.
					gachaData.Copy(m_ShowGetItemNum);	// 値をコピー
					m_ShowGetItemID = gachaData.m_ItemID;
					m_ShowGetItemKind = gachaData.m_ItemKind;
					m_ShowGetItemValue = gachaData.m_Value;
					m_ShowGetItemBaseAddCount = gachaData.m_BaseAddCount;

					ClearDrawGetItemReplay();
					ChangeProcess(eProcess.GET_ITEM);
					return;
				}
				// アイテム取得結果
				if(gachaData.m_ItemMax >= 2){
					// Only multi-item pulls reach the grid. A single pull goes on to the bonus
					// check or ends. For a multi-item pull the bonus is offered from the grid's
					// Back button.
					ClearDrawGetItemReplay();
					ChangeProcess(eProcess.GET_ITEM_RESULT);
					return;
				}
				// ガチャボーナス獲得通知
				else if(gachaData.m_ReceiveBonus == true){
					ChangeProcess(eProcess.NOTICE_GET_BONUS);
					// Clearing the flag in the shared data makes the bonus notice appear only once
					// per result.
					gachaData.m_ReceiveBonus = false;
					return;
				}
				// 演出終了
				m_Connect.SetInput(eInput.FINISH);
				// Sets FINISH for the owner and returns to WAIT; the sprites remain until
				// ClearDisp.
				ChangeProcess(eProcess.WAIT);
			}
		}
	}
	//技経験値または開花時
	private void UpdateInputMessageSkillAddCount()
	{
		//---.初期化されていない場合return---//
		if(m_InitProcess == false){
			return;
		}
		// With the window idle (NULL), the Skip button still leads to the result grid and hides
		// the message window first. While the window opens or closes, input is ignored.
		if(m_ShowGetItemWindowPlayAnime == eAnime.NULL){
			// アイテムを取得結果へボタン入力
			int buttonIndex = (int)eButton.EFFECT_RESULT_SKIP_GET_ITEM_RESULT;
			if(m_InputEnable == true){
				if(m_Button[buttonIndex].IsButton() == true){
					m_InputEnable = false;
					ClearDrawMessage();
					ClearDrawGetItemReplay();
					ChangeProcess(eProcess.GET_ITEM_RESULT);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}else if(m_Button[buttonIndex].IsDown() == true){
					m_InputEnable = false;
					return;
				}
			}
		}else if(m_ShowGetItemWindowPlayAnime == eAnime.FINISH){
			// FINISH means the close animation ended and the window was cleared. Resetting to NULL
			// makes this branch run once, then the same next-item chain as the reveal step
			// continues, without the skill message checks.
			m_ShowGetItemWindowPlayAnime = eAnime.NULL;

			// 次へ進む
			MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
			// 次のアイテム
			if(m_ShowGetItemNum < gachaData.m_ItemMax){
				// m_ShowGetItemNum was already raised by the reveal tap, so this loads the item
				// after the one whose message was shown.
				gachaData.Copy(m_ShowGetItemNum);	// 値をコピー
				m_ShowGetItemID = gachaData.m_ItemID;
				m_ShowGetItemKind = gachaData.m_ItemKind;
				m_ShowGetItemValue = gachaData.m_Value;
				m_ShowGetItemBaseAddCount = gachaData.m_BaseAddCount;

				ClearDrawGetItemReplay();
				ChangeProcess(eProcess.GET_ITEM);
				return;
			}
			// アイテム取得結果
			if(gachaData.m_ItemMax >= 2){
				ClearDrawGetItemReplay();
				ChangeProcess(eProcess.GET_ITEM_RESULT);
				return;
			}
			// ガチャボーナス獲得通知
			else if(gachaData.m_ReceiveBonus == true){
				ChangeProcess(eProcess.NOTICE_GET_BONUS);
				gachaData.m_ReceiveBonus = false;
				return;
			}
			// 演出終了
			m_Connect.SetInput(eInput.FINISH);
			ChangeProcess(eProcess.WAIT);
		}
	}
	//技経験値または開花時
	private void UpdateInputMessageSkillDiscipline()
	{
		//---.初期化されていない場合return---//
		if(m_InitProcess == false){
			return;
		}
		// Same flow as the use count message: skip while idle, and once the window reaches FINISH,
		// continue to the next item, the grid, the bonus or the end.
		if(m_ShowGetItemWindowPlayAnime == eAnime.NULL){
			// アイテムを取得結果へボタン入力
			int buttonIndex = (int)eButton.EFFECT_RESULT_SKIP_GET_ITEM_RESULT;
			if(m_InputEnable == true){
				if(m_Button[buttonIndex].IsButton() == true){
					m_InputEnable = false;
					ClearDrawMessage();
					ClearDrawGetItemReplay();
					ChangeProcess(eProcess.GET_ITEM_RESULT);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}else if(m_Button[buttonIndex].IsDown() == true){
					m_InputEnable = false;
					return;
				}
			}
		}else if(m_ShowGetItemWindowPlayAnime == eAnime.FINISH){
			// Runs once per window close, because the stage goes back to NULL before the next step
			// is chosen.
			m_ShowGetItemWindowPlayAnime = eAnime.NULL;

			// 次へ進む
			MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
			// 次のアイテム
			if(m_ShowGetItemNum < gachaData.m_ItemMax){
				gachaData.Copy(m_ShowGetItemNum);	// 値をコピー
				m_ShowGetItemID = gachaData.m_ItemID;
				m_ShowGetItemKind = gachaData.m_ItemKind;
				m_ShowGetItemValue = gachaData.m_Value;
				m_ShowGetItemBaseAddCount = gachaData.m_BaseAddCount;

				ClearDrawGetItemReplay();
				ChangeProcess(eProcess.GET_ITEM);
				return;
			}
			// アイテム取得結果
			if(gachaData.m_ItemMax >= 2){
				ClearDrawGetItemReplay();
				ChangeProcess(eProcess.GET_ITEM_RESULT);
				return;
			}
			// ガチャボーナス獲得通知
			else if(gachaData.m_ReceiveBonus == true){
				ChangeProcess(eProcess.NOTICE_GET_BONUS);
				gachaData.m_ReceiveBonus = false;
				return;
			}
			// 演出終了
			m_Connect.SetInput(eInput.FINISH);
			ChangeProcess(eProcess.WAIT);
		}
	}
	//!< アイテムを取得結果処理の入力受付
	private void UpdateInputGetItemResult()
	{
		//---.初期化されていない場合return---//
		if(m_InitProcess == false){
			return;
		}
		// アイコンタッチ
		if(Input.GetMouseButtonDown(0)){
			// Unity reports the mouse from the bottom-left, so y is flipped to a top-left origin
			// for IsInside. On a 640-high screen, mouse y 500 becomes 140.
			Vector3 pos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0.0f);
			MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
			// Only filled slots are hit-tested, and the first slot containing the point wins; a
			// tap that hits a slot returns before the Back button is checked.
			for(int i=0; i<gachaData.m_ItemMax; ++i){
				// A hit selects that slot and rewrites the caption with its description; the tap
				// does not change the step.
				if(m_SpriteResult[i].IsInside(pos.x, pos.y) == true){
					SetDrawGetItemResultIcon(i);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
			}
		}
		// アイテムを取得結果へボタン入力
		int buttonIndex = (int)eButton.EFFECT_RESULT_BACK_GET_ITEM_RESULT;
		if(m_InputEnable == true){
			if(m_Button[buttonIndex].IsButton() == true){
				m_InputEnable = false;
				MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
				// ガチャボーナス獲得通知
				if(gachaData.m_ReceiveBonus == true){
					// Back goes to the bonus notice when one is pending and clears the flag;
					// otherwise it ends the run with FINISH.
					ChangeProcess(eProcess.NOTICE_GET_BONUS);
					gachaData.m_ReceiveBonus = false;
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				// 演出終了
				m_Connect.SetInput(eInput.FINISH);
				ChangeProcess(eProcess.WAIT);
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				return;
			}else if(m_Button[buttonIndex].IsDown() == true){
				m_InputEnable = false;
				return;
			}
		}
	}
	//!< アイテムを取得結果処理の入力受付
	private void UpdateInputNoticeGetBonus()
	{
		//---.初期化されていない場合return---//
		if(m_InitProcess == false){
			return;
		}

		// The bonus window receives this frame's input flag and returns it, so it can use the tap
		// in the same way the local handlers do.
		m_InputEnable = m_WindowGachaBonusGet.UpdateInput(m_InputEnable);
		// The run ends as soon as the bonus window reports itself closed, in the same frame.
		if(m_WindowGachaBonusGet.IsClose() == true){
			m_Connect.SetInput(eInput.FINISH);
			ChangeProcess(eProcess.WAIT);
		}
	}
	//================================================================================
	// 描画処理
	//================================================================================
	//!< ガチャアイテムを取得時アイテムの一覧ディスプレイ処理
	private void SetDrawGetItem(){
		//---.描画オブジェクト初期化---//
		for(int i=(int)eSprite.EFFECT_RESULT_BG_GET_EFFECT_01; i<=(int)eSprite.EFFECT_RESULT_ICON_GET_ITEM; ++i){
			// Shows the background, fades, flashes, the window and the item icon (sprites 0 to 8)
			// for each reveal, including replays for later items.
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
		}
		// アニメーション開始
		for(int i=(int)eSprite.EFFECT_RESULT_BG_GET_EFFECT_01; i <= (int)eSprite.EFFECT_RESULT_ICON_GET_ITEM; ++i){
			// Every revealed sprite restarts animation 0, so each later item plays the full reveal
			// again.
			m_Sprite[i].AnimPlay(0);
			m_Sprite[i].AnimSample();	// 見えないときにアニメが始まっても見えないので非表示
		}

		//---.アイコン初期化---//
		int getItemSpriteIndex = (int)eSprite.EFFECT_RESULT_ICON_GET_ITEM;
		// Kinds not handled in the switch below leave the icon texture and caption from the
		// previous reveal unchanged.
		int getItemTextIndex = (int)eText.EFFECT_RESULT_GET_ITEM;
		// Each case sets the icon and caption, and the item, costume, skill, performance and voice
		// kinds also turn on and start their four logo sprites. MONEY and GOLD show no logo.
		switch(m_ShowGetItemKind){
			case MenuServerDataMan.eItemKind.MONEY:
				{
					string assetName = "Ui/Textures/Gacha/gacha_03";
					string spriteName = "gacha_button_coin2.png";
					m_Sprite[getItemSpriteIndex].ChangeSpriteTexture(assetName, spriteName);
					string getText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_GET_NJS, m_ShowGetItemValue);
					m_Text[getItemTextIndex].SetText(getText);
				}
				break;
			case MenuServerDataMan.eItemKind.GOLD:
				{
					string assetName = "Ui/Textures/Gacha/gacha_03";
					string spriteName = "gacha_button_coin.png";
					m_Sprite[getItemSpriteIndex].ChangeSpriteTexture(assetName, spriteName);
					string getText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_GET_NJG, m_ShowGetItemValue);
					m_Text[getItemTextIndex].SetText(getText);
				}
				break;
			case MenuServerDataMan.eItemKind.CONSUME_ITEM:
				{
					ConsumeItemData addItemData = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_ShowGetItemID);
					
					for(int i=(int)eSprite.EFFECT_RESULT_LOGO_ITEM; i<=(int)eSprite.EFFECT_RESULT_LOGO_ITEM_GET_FLASH; ++i){
						m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
					}
					for(int i=(int)eSprite.EFFECT_RESULT_LOGO_ITEM; i<=(int)eSprite.EFFECT_RESULT_LOGO_ITEM_GET_FLASH; ++i){
						m_Sprite[i].AnimPlay(0);
						m_Sprite[i].AnimSample();	// 見えないときにアニメが始まっても見えないので非表示
					}
					
					Texture setTexture = MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture(m_ShowGetItemID);
					// The UV covers the whole texture in pixels, e.g. Rect(0, 0, 128, 128) for a
					// 128 by 128 icon.
					Rect setUv = new Rect(0, 0, setTexture.width, setTexture.height);
					m_Sprite[getItemSpriteIndex].SetTexture(setTexture);
					m_Sprite[getItemSpriteIndex].SetUv(setUv);
					
					string getText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_GET_CONSUME_ITEM, m_ShowGetItemValue, addItemData.Name);
					m_Text[getItemTextIndex].SetText(getText);
				}
				break;
			case MenuServerDataMan.eItemKind.EDIT_PARTS:
				{
					EditPartsData editPartsData = MonoSingleton<EditPartsInfo>.instance.GetData(m_ShowGetItemID);

					for(int i=(int)eSprite.EFFECT_RESULT_LOGO_COSTUME; i<=(int)eSprite.EFFECT_RESULT_LOGO_COSTUME_GET_FLASH; ++i){
						m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
					}
					for(int i=(int)eSprite.EFFECT_RESULT_LOGO_COSTUME; i<=(int)eSprite.EFFECT_RESULT_LOGO_COSTUME_GET_FLASH; ++i){
						m_Sprite[i].AnimPlay(0);
						m_Sprite[i].AnimSample();	// 見えないときにアニメが始まっても見えないので非表示
					}

					Texture setTexture = MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture(m_ShowGetItemID);
					Rect setUv = new Rect(0, 0, setTexture.width, setTexture.height);
					m_Sprite[getItemSpriteIndex].SetTexture(setTexture);
					m_Sprite[getItemSpriteIndex].SetUv(setUv);

					string getText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_GET_EDIT_PARTS, editPartsData.Name);
					m_Text[getItemTextIndex].SetText(getText);
				}
				break;
			case MenuServerDataMan.eItemKind.TECHNIC:
				{
					SkillInfoData setData = MonoSingleton<SkillInfo>.instance.GetData(m_ShowGetItemID);
					
					for(int i=(int)eSprite.EFFECT_RESULT_LOGO_SKILL; i<=(int)eSprite.EFFECT_RESULT_LOGO_SKILL_GET_FLASH; ++i){
						m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
					}
					for(int i=(int)eSprite.EFFECT_RESULT_LOGO_SKILL; i<=(int)eSprite.EFFECT_RESULT_LOGO_SKILL_GET_FLASH; ++i){
						m_Sprite[i].AnimPlay(0);
						m_Sprite[i].AnimSample();	// 見えないときにアニメが始まっても見えないので非表示
					}
					
					// Attack attribute values 0 to 3 pick one of these four icons, so attribute 1
					// shows the second entry.
					string[] assetNames = new[] { "techiconL_02.png", "techiconL_01.png", "techiconL_03.png", "tag_icon03_off.png" };
					// The attribute is used directly as an array index, so it has to be 0 to 3.
					int spriteIndex = (int)setData.AttackAttribute;
					string assetName = "Ui/Textures/Battle/skill_icon_2";
					string spriteName = assetNames[spriteIndex];
					m_Sprite[getItemSpriteIndex].ChangeSpriteTexture(assetName, spriteName);
					//ガチャ結果で使われているので背景差分も対応
					string skillName = setData.SkillName;
					// Uses the same 21-character rule and line break after the 18th character as
					// the skill use count message.
					if (skillName.Length >= 21)
					{
						skillName = skillName.Insert(18, "\n");
					}
					string getText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_GET_SKILL, setData.SkillRange, skillName);
					// Two-platoon skills replace the caption built above with a text that omits
					// the skill range.
					if(setData.TwoPlatoonsFlag){
						getText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_GET_SKILL_TWO_PLATOONS, skillName);
					}
					m_Text[getItemTextIndex].SetText(getText);
				}
				break;
			case MenuServerDataMan.eItemKind.PERFORMANCE:
				{
					PerformanceInfoData setData = MonoSingleton<PerformanceInfo>.instance.GetData(m_ShowGetItemID);
					
					for(int i=(int)eSprite.EFFECT_RESULT_LOGO_PERFORMANCE; i<=(int)eSprite.EFFECT_RESULT_LOGO_PERFORMANCE_GET_FLASH; ++i){
						m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
					}
					for(int i=(int)eSprite.EFFECT_RESULT_LOGO_PERFORMANCE; i<=(int)eSprite.EFFECT_RESULT_LOGO_PERFORMANCE_GET_FLASH; ++i){
						m_Sprite[i].AnimPlay(0);
						m_Sprite[i].AnimSample();	// 見えないときにアニメが始まっても見えないので非表示
					}
					
					string assetName = "Ui/Textures/Gacha/gacha_get_01";
					string spriteName = "GachaGet_Performance_icon.png";
					m_Sprite[getItemSpriteIndex].ChangeSpriteTexture(assetName, spriteName);
					string getText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_GET_PERFORMANCE, setData.m_Name);
					m_Text[getItemTextIndex].SetText(getText);
				}
				break;
			case MenuServerDataMan.eItemKind.VOICE:
				{
					VoiceInfoData setData = MonoSingleton<VoiceInfo>.instance.GetData(m_ShowGetItemID);
					
					for(int i=(int)eSprite.EFFECT_RESULT_LOGO_VOICE; i<=(int)eSprite.EFFECT_RESULT_LOGO_VOICE_GET_FLASH; ++i){
						m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
					}
					for(int i=(int)eSprite.EFFECT_RESULT_LOGO_VOICE; i<=(int)eSprite.EFFECT_RESULT_LOGO_VOICE_GET_FLASH; ++i){
						m_Sprite[i].AnimPlay(0);
						m_Sprite[i].AnimSample();	// 見えないときにアニメが始まっても見えないので非表示
					}
					
					string assetName = "Ui/Textures/Gacha/gacha_get_01";
					string spriteName = "GachaGet_Voice_icon.png";
					m_Sprite[getItemSpriteIndex].ChangeSpriteTexture(assetName, spriteName);
					string getText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_MESSAGE_GET_VOICE, setData.m_Name);
					m_Text[getItemTextIndex].SetText(getText);
				}
				break;
		}
	}
	//!< ガチャアイテムを取得結果画面処理の描画
	private void SetDrawGetItemResult(){
		//---.描画オブジェクト初期化---//
		for(int i=(int)eSprite.EFFECT_RESULT_BG_GET_EFFECT_01; i<=(int)eSprite.EFFECT_RESULT_WINDOW_GET_ITEM; ++i){
			// Shows sprites 0 to 7; the reveal icon (sprite 8) is hidden again below, and the
			// logos stay as the last reveal left them.
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
		}
		// アニメーション開始
		for(int i=(int)eSprite.EFFECT_RESULT_BG_GET_EFFECT_01; i <= (int)eSprite.EFFECT_RESULT_FLASH_02; ++i){
			// Only the background, fade and flash sprites (0 to 6) replay; the window sprite is
			// handled separately below.
			m_Sprite[i].AnimPlay(0);
			m_Sprite[i].AnimSample();	// 見えないときにアニメが始まっても見えないので非表示
		}
		// 表示停止
		for(int i=(int)eSprite.EFFECT_RESULT_WINDOW_GET_ITEM; i <= (int)eSprite.EFFECT_RESULT_WINDOW_GET_ITEM; ++i){
			// Stopping animation 0 and resetting the scale to 1 shows the window as a static frame
			// behind the grid, with no opening animation.
			m_Sprite[i].AnimStop(0);
			m_Sprite[i].transform.localScale = Vector3.one;
		}
		// 非表示
		for(int i=(int)eSprite.EFFECT_RESULT_ICON_GET_ITEM; i <= (int)eSprite.EFFECT_RESULT_ICON_GET_ITEM; ++i){
			// The single reveal icon makes way for the grid of result icons.
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;
		}

		//---.ボタン表示---//
		m_Button[(int)eButton.EFFECT_RESULT_SKIP_GET_ITEM_RESULT].SetVisible(false);
		m_Button[(int)eButton.EFFECT_RESULT_BACK_GET_ITEM_RESULT].SetVisible(true);

		//---.アイコン初期化---//
		MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
		// Fills slots 0 to m_ItemMax - 1, so m_ItemMax must not exceed the 10 slots built by Init.
		for(int i=0; i<gachaData.m_ItemMax; ++i){
			m_SpriteResult[i].SetVisible(true);
			switch(gachaData.m_ItemKindArray[i]){
				case MenuServerDataMan.eItemKind.MONEY:
					{
						string assetName = "Ui/Textures/Gacha/gacha_03";
						string spriteName = "gacha_button_coin2.png";
						m_SpriteResult[i].ChangeSpriteTexture(assetName, spriteName);
					}
					break;
				case MenuServerDataMan.eItemKind.GOLD:
					{
						string assetName = "Ui/Textures/Gacha/gacha_03";
						string spriteName = "gacha_button_coin.png";
						m_SpriteResult[i].ChangeSpriteTexture(assetName, spriteName);
					}
					break;
				case MenuServerDataMan.eItemKind.CONSUME_ITEM:
					{
						Texture setTexture = MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture(gachaData.m_ItemIDArray[i]);
						Rect setUv = new Rect(0, 0, setTexture.width, setTexture.height);
						m_SpriteResult[i].SetTexture(setTexture);
						m_SpriteResult[i].SetUv(setUv);
					}
					break;
				case MenuServerDataMan.eItemKind.EDIT_PARTS:
					{
						Texture setTexture = MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture(gachaData.m_ItemIDArray[i]);
						Rect setUv = new Rect(0, 0, setTexture.width, setTexture.height);
						m_SpriteResult[i].SetTexture(setTexture);
						m_SpriteResult[i].SetUv(setUv);
					}
					break;
				case MenuServerDataMan.eItemKind.TECHNIC:
					{
						SkillInfoData setData = MonoSingleton<SkillInfo>.instance.GetData(gachaData.m_ItemIDArray[i]);
						string[] assetNames = new[] { "techiconL_02.png", "techiconL_01.png", "techiconL_03.png", "tag_icon03_off.png" };
						int spriteIndex = (int)setData.AttackAttribute;
						string assetName = "Ui/Textures/Battle/skill_icon_2";
						string spriteName = assetNames[spriteIndex];
						m_SpriteResult[i].ChangeSpriteTexture(assetName, spriteName);

						// Two-platoon skills have no range to show and get no level badge; the
						// others show their SkillRange on the badge.
						if (setData.TwoPlatoonsFlag == false)
						{
							m_IconResultLevel[i].SetVisible(true);
							m_IconResultLevel[i].ChangeDisp(setData.SkillRange);
						}
						else
						{
							m_IconResultLevel[i].SetVisible(false);
						}
					}
					break;
				case MenuServerDataMan.eItemKind.PERFORMANCE:
					{
						string assetName = "Ui/Textures/Gacha/gacha_get_01";
						string spriteName = "GachaGet_Performance_icon.png";
						m_SpriteResult[i].ChangeSpriteTexture(assetName, spriteName);
					}
					break;
				case MenuServerDataMan.eItemKind.VOICE:
					{
						string assetName = "Ui/Textures/Gacha/gacha_get_01";
						string spriteName = "GachaGet_Voice_icon.png";
						m_SpriteResult[i].ChangeSpriteTexture(assetName, spriteName);
					}
					break;
			}
			// NEW!
			if(gachaData.m_NewArray[i] == true){
				// NEW! badges are only turned on here, never off; ClearDisp resets them between
				// runs.
				m_IconResultNewS[i].SetVisible(true);
			}
		}
		/////////
		// 位置微調整
		/////////
		// 枚数で列の数が違うので見た目の問題
		// 10枚もらうケースもあるので中央の調整では1行アイコン位置が厳しい
		// オフセットを決めて、見た目を下に下げて矢継ぎ早に見ることに
		float iconOffset = (gachaData.m_ItemMax <= 5) ? (80.0f) : (0.0f);	// 枚数が5枚以下は2行目のアイコン違和感を取る
		// Pulls of five or fewer items fill one row and move down by 80 in y, so row 0 sits at 260
		// instead of 180. Larger pulls keep their positions.
		for(int j=0; j<gachaData.m_ItemMax; ++j){
			m_SpriteResult[j].SetPosOffset(0, iconOffset);
			m_IconResultNewS[j].SetPosOffset(0, iconOffset);
			m_IconResultLevel[j].SetPosOffset(0, iconOffset);
		}

		//---.テキストへの初期情報設定---//
		int getTextIndex = (int)eText.EFFECT_RESULT_GET_ITEM;
		// The prompt telling the player to touch an icon replaces whichever item caption the last
		// reveal left.
		string setText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.RGGI_EXPLAIN_TOUCH_ICON);
		m_Text[getTextIndex].SetVisible(true);

		//---.テキスト初期設定---//
		SetDrawGetItemResultIcon(-1);
		// SetDrawGetItemResultIcon(-1) first clears the selection and empties the caption, then
		// the prompt is written over it; reversing the two lines would leave the caption empty.
		m_Text[getTextIndex].SetText(setText);
	}
	//!< ガチャメッセージの演出再生
	private void UpdateMessagePlayGacha(){
		// START and END are the only values at or above START; both mean an animation is running,
		// so the OK button is ignored until it ends.
		if(m_ShowGetItemWindowPlayAnime >= eAnime.START){
			// ウィンドウ表示
			if(m_ShowGetItemWindowPlayAnime == eAnime.START){
				// 演出終了待ち
				if(m_Sprite[(int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_02].IsAnim(0)){
					return;
				}
				// Opening animation 0 on the window sprite has finished, so the window becomes
				// idle and OK starts working next frame.
				m_ShowGetItemWindowPlayAnime = eAnime.NULL;
			}
			// ウィンドウ終了
			else if(m_ShowGetItemWindowPlayAnime == eAnime.END){
				// 演出終了待ち
				if(m_Sprite[(int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_02].IsAnim(3)){
					return;
				}
				// Close animation 3 has finished, so the window is hidden and FINISH lets the
				// step's input handler pick the next step.
				ClearDrawMessage();
				m_ShowGetItemWindowPlayAnime = eAnime.FINISH;
			}
			return;
		}
		// OKボタン入力
		int buttonIndex = (int)eButton.EFFECT_RESULT_MESSAGE_CLOSE;
		// Runs from Update, not UpdateInput, so it uses the input flag left by the most recent
		// UpdateInput call.
		if(m_InputEnable == true){
			if(m_Button[buttonIndex].IsButton() == true){
				m_InputEnable = false;
				int animIndex = (int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_02;
				// Animation 3 on the central window sprite closes the window, and the child frame
				// pieces, OK button and text move with it.
				m_Sprite[animIndex].AnimPlay(3);
				m_Sprite[animIndex].AnimSample();	// 見えないときにアニメが始まっても見えないので非表示

				m_ShowGetItemWindowPlayAnime = eAnime.END;
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				return;
			}else if(m_Button[buttonIndex].IsDown() == true){
				m_InputEnable = false;
				return;
			}
		}
	}
	//================================================================================
	// 処理変更
	//================================================================================
	//!< ガチャアイテムを取得シーケンスを遷移する
	//!< この機能は遷移時に初期化が必要になるので切り離す
	private void ChangeProcess(eProcess processType){
		//---.処理シーケンスの変更---//
		m_Process = processType;
		
		//---.遷移後初期化パラメータをセットする---//
		m_InitProcess = false;
		// Resetting both values here is what lets the next Update in the new step run its one-time
		// setup and restart its timer.
		m_ProcessTimer = 0.0f;
	}

	//!< ガチャアイテム結果アイコンを押下した時のみ名称表示
	private void SetDrawGetItemResultIcon(int select)
	{
		// テキスト取得
		string text = string.Empty;
		// -1 selects nothing, so the loop below finds no match and the caption is set to an empty
		// string.
		m_SelectShowGetItemResultIndex = select;
		
		// テキスト取得
		MenuServerDataMan.GetGachaParam gachaData = MenuServerDataMan.GetComponent().GetGachaData();
		// Only the selected slot builds a description; the break after the switch stops the loop
		// at the first match.
		for(int i=0; i<gachaData.m_ItemMax; ++i){
			if(i == m_SelectShowGetItemResultIndex){
				switch(gachaData.m_ItemKindArray[i]){
					case MenuServerDataMan.eItemKind.MONEY:
						text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_NJS, gachaData.m_ValueArray[i]);
						break;
					case MenuServerDataMan.eItemKind.GOLD:
						text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_NJG, gachaData.m_ValueArray[i]);
						break;
					case MenuServerDataMan.eItemKind.CONSUME_ITEM:
						ConsumeItemData editParts = MonoSingleton<ConsumeItemInfo>.instance.GetData(gachaData.m_ItemIDArray[i]);
						text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_CONSUME_ITEM, gachaData.m_ValueArray[i], editParts.Name);
						break;
					case MenuServerDataMan.eItemKind.EDIT_PARTS:
						EditPartsData editPartsData = MonoSingleton<EditPartsInfo>.instance.GetData(gachaData.m_ItemIDArray[i]);
						text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_EDIT_PARTS, editPartsData.Name);
						break;
					case MenuServerDataMan.eItemKind.TECHNIC:
						SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData(gachaData.m_ItemIDArray[i]);
						if(skill.TwoPlatoonsFlag){
							text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL_TWO_PLATOONS, skill.SkillName);
							// For two-platoon skills the discipline bonus text is appended only
							// when the pull raised discipline by at least 1.
							if(gachaData.m_DisciplineArray[i] >= 1){
								int setDiscipline = gachaData.m_DisciplineArray[i];
								text += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL_TWO_PLATOONS_UP_DISCIPLINE, setDiscipline);
							}
						}else{
							text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL, skill.SkillRange, skill.SkillName);
							// Other skills append the raised use count, which is the default count
							// plus this pull's bonus, e.g. 3 plus 1 shows 4.
							if(gachaData.m_BaseAddCountArray[i] >= 1){
								int setCount = skill.DefaultCount + gachaData.m_BaseAddCountArray[i];
								text += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_SKILL_UP_USE_COUNT, setCount);
							}
						}
						break;
					case MenuServerDataMan.eItemKind.PERFORMANCE:
						PerformanceInfoData performance = MonoSingleton<PerformanceInfo>.instance.GetData(gachaData.m_ItemIDArray[i]);
						text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_PERFORMANCE, performance.m_Name);
						break;
					case MenuServerDataMan.eItemKind.VOICE:
						VoiceInfoData voice = MonoSingleton<VoiceInfo>.instance.GetData(gachaData.m_ItemIDArray[i]);
						text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_VOICE, voice.m_Name);
						break;
				}
				break;
			}
		}
		// The description uses the same caption text as the reveal and the grid prompt, so
		// selecting an icon replaces the prompt.
		int getTextIndex = (int)eText.EFFECT_RESULT_GET_ITEM;
		m_Text[getTextIndex].SetText(text);
	}
	//!< ガチャメッセージを開く描画
	private void SetDrawMessage(){
		// Enables all three message window sprites, but only the middle one animates; the others
		// follow it as its children.
		int index = (int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_01;
		for(int i=index; i<=index +2; ++i){
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = true;
		}
		// Animation 0 opens the window. UpdateMessagePlayGacha waits on this same sprite and index
		// before enabling OK.
		m_Sprite[index + 1].AnimPlay(0);
		m_Sprite[index + 1].AnimSample();	// 見えないときにアニメが始まっても見えないので非表示
		
		int buttonIndex = (int)eButton.EFFECT_RESULT_MESSAGE_CLOSE;
		m_Button[buttonIndex].SetVisible(true);
		
		int getTextIndex = (int)eText.EFFECT_RESULT_MESSAGE;
		m_Text[getTextIndex].SetVisible(true);
		m_Text[getTextIndex].SetText(m_MessageText);
	}
	//!< ガチャアイテムを取得結果の描画をクリンアアップする
	private void ClearDrawGetItemResult(){
		//---.アイコンのみ描画を消す---//
		for(int i=0; i<10; ++i){
			// Clears all ten slots whatever m_ItemMax was, together with their NEW! and level
			// badges.
			m_SpriteResult[i].SetVisible(false);
			m_IconResultNewS[i].SetVisible(false);
			m_IconResultLevel[i].SetVisible(false);
		}

		//---.ボタン描画を消す---//
		for(int i=0; i<=(int)eButton.EFFECT_RESULT_BACK_GET_ITEM_RESULT; ++i){
			// Loops to the Back button's index, so Skip and Back are hidden and the message
			// window's OK button is left alone.
			m_Button[i].SetVisible(false);
		}

		//---.アイコン非表示---//
		for(int i=0; i<=(int)eIcon.EFFECT_RESULT_GET_ITEM_NEW; ++i){
			m_Icon[i].SetVisible(false);
		}
	}
	//!< ガチャアイテムを取得時演出の描画をクリンアアップする
	private void ClearDrawGetItemReplay(){
		//---.演出を消す---//
		for(int i=(int)eSprite.EFFECT_RESULT_LOGO_SKILL; i<=(int)eSprite.EFFECT_RESULT_LOGO_COSTUME_GET_FLASH; ++i){
			// Hides every kind's logo and flash sprites (indices 9 to 28) before the next reveal
			// turns on only its own set.
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;
		}

		//---.テキスト非表示---//
		for(int i=0; i<=(int)eText.EFFECT_RESULT_MESSAGE; ++i){
			// Both the caption and the message text are hidden, so the next step starts with
			// neither visible.
			m_Text[i].SetVisible(false);
		}

		for(int i=0; i<=(int)eIcon.EFFECT_RESULT_GET_ITEM_NEW; ++i){
			m_Icon[i].SetVisible(false);
		}
	}
	//!< ガチャメッセージ描画をクリンアアップする
	private void ClearDrawMessage(){
		// Hides the three window sprites, its OK button and its text; the window's stage in
		// m_ShowGetItemWindowPlayAnime is not changed here.
		for(int i=(int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_01; i<=(int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_03; ++i){
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;
		}
		
		for(int i=(int)eButton.EFFECT_RESULT_MESSAGE_CLOSE; i<=(int)eButton.EFFECT_RESULT_MESSAGE_CLOSE; ++i){
			m_Button[i].SetVisible(false);
		}
		for(int i=(int)eText.EFFECT_RESULT_MESSAGE; i<=(int)eText.EFFECT_RESULT_MESSAGE; ++i){
			m_Text[i].SetVisible(false);
		}
	}
	//!< ガチャアイテムを取得画面の表示をクリンアアップする
	private void ClearDrawGetItem(){
		//---.演出を消す---//
		for(int i=(int)eSprite.EFFECT_RESULT_BG_GET_EFFECT_01; i<=(int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_03; ++i){
			// Stops animation 0 on every effect sprite before hiding them, covering all sprites
			// from the background to the message window.
			m_Sprite[i].AnimStop(0);
		}
		for(int i=(int)eSprite.EFFECT_RESULT_BG_GET_EFFECT_01; i<=(int)eSprite.EFFECT_RESULT_WINDOW_MESSAGE_03; ++i){
			m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;
		}
		
		//---.ボタン・テキスト非表示---//
		for(int i=(int)eButton.EFFECT_RESULT_MESSAGE_CLOSE; i<=(int)eButton.EFFECT_RESULT_MESSAGE_CLOSE; ++i){
			m_Button[i].SetVisible(false);
		}
		for(int i=0; i<=(int)eText.EFFECT_RESULT_MESSAGE; ++i){
			m_Text[i].SetVisible(false);
		}
	}
}
