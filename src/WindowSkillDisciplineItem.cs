/*
 * Drives a three-panel window for using a skill-training item on one of the three skills in a
 * skill set: a select panel, a confirm panel and a result panel. Init builds every sprite, button,
 * text, number and icon once from the layout assets and parents each panel's parts under that
 * panel's middle window sprite, so one animation moves the whole panel. After that, a process
 * value steps through INIT, WAIT, OPEN, WAIT_EFFECT, SELECT, CONFIRM, RESULT and CLOSE, advanced
 * frame by frame by Update. The owner is expected to call UpdateInput and then read GetConnectData
 * to see button results, since UpdateInput clears that shared record before it handles any input.
 * The owner is also expected to call ChangeDispResult after it acts on the OK choice.
 */
using UnityEngine;

//*****************************************************************************
//　Class WindowSkillDisciplineItem
//*****************************************************************************

/// <summary>
/// 修練の書ウィンドウ.
/// </summary>
public class WindowSkillDisciplineItem : MonoBehaviour
{
	//=========================================================================
	//define
	//=========================================================================

	/// <summary>
	/// Sprite.
	/// </summary>
	private enum eSprite
	{
		/// <summary>
		/// Each value is an index into m_Sprite and also into the first block of the sprite layout
		/// file, since Init builds sprite i from layout entry i; the order must match that file.
		/// </summary>
		BG = 0,
		SELECT_SKILL_UP_WINDOW_01,
		SELECT_SKILL_UP_WINDOW_02,
		SELECT_SKILL_UP_WINDOW_03,
		SELECT_TEXT_01,
		SELECT_TEXT_02,
		FRAME_SKILL_SET,
		SELECT_TEXT_SKILL_SET_01,
		SELECT_TEXT_SKILL_SET_02,
		CONFIRM_SKILL_UP_WINDOW_01,
		CONFIRM_SKILL_UP_WINDOW_02,
		CONFIRM_SKILL_UP_WINDOW_03,
		CONFIRM_TEXT_01,
		CONFIRM_ITEM_ICON,
		CONFIRM_PLATE_SKILL_01,
		CONFIRM_PLATE_SKILL_02,
		RESULT_SKILL_UP_WINDOW_01,
		RESULT_SKILL_UP_WINDOW_02,
		RESULT_SKILL_UP_WINDOW_03,
		RESULT_TEXT_01,
		RESULT_PLATE_SKILL_01,
		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Button.
	/// </summary>
	private enum eButton
	{
		/// <summary>
		/// Each value is an index into m_Button; the order must match numTable in Init and the
		/// button layout file, because each button takes its sprites from that file in this order.
		/// Input handlers loop over ranges of these values, so SELECT_PLATE_SKILL_01 to _03 and the
		/// CONFIRM_SELECT_NUM pair must stay next to each other.
		/// </summary>
		SELECT_CANCEL = 0,
		SELECT_PLATE_SKILL_01,
		SELECT_PLATE_SKILL_02,
		SELECT_PLATE_SKILL_03,
		SELECT_SKILL_SET_LEFT,
		SELECT_SKILL_SET_RIGHT,

		CONFIRM_CANCEL,
		CONFIRM_OK,
		CONFIRM_SELECT_NUM_L,
		CONFIRM_SELECT_NUM_R,

		RESULT_OK,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Text.
	/// </summary>
	private enum eText
	{
		/// <summary>
		/// Each value indexes m_Text, and the textPos and textSize tables in Init must list exactly
		/// one entry per value in this order. The _1 to _3 rows are reached by adding a slot number
		/// 0 to 2 to the _1 value, so each group of three must stay in order.
		/// </summary>
		DECK_SKILL_NAME_1 = 0,
		DECK_SKILL_NAME_2,
		DECK_SKILL_NAME_3,
		DECK_SKILL_LEVEL_1,
		DECK_SKILL_LEVEL_2,
		DECK_SKILL_LEVEL_3,
		DECK_SKILL_DAMAGE_1,
		DECK_SKILL_DAMAGE_2,
		DECK_SKILL_DAMAGE_3,
		DECK_SKILL_DISCIPLINE_1,
		DECK_SKILL_DISCIPLINE_2,
		DECK_SKILL_DISCIPLINE_3,
		DECK_SKILL_COUNT_1,
		DECK_SKILL_COUNT_2,
		DECK_SKILL_COUNT_3,

		CONFIRM_SKILL_NAME_01,
		CONFIRM_SKILL_LEVEL_01,
		CONFIRM_SKILL_DAMAGE_01,
		CONFIRM_SKILL_DISCIPLINE_01,
		CONFIRM_SKILL_USE_01,
		CONFIRM_SKILL_NAME_02,
		CONFIRM_SKILL_LEVEL_02,
		CONFIRM_SKILL_DAMAGE_02,
		CONFIRM_SKILL_DISCIPLINE_02,
		CONFIRM_SKILL_USE_02,
		CONFIRM_ITEM_NAME,
		CONFIRM_ITEM_HAVE_NUM,
		CONFIRM_ITEM_NUMBER_X,
		CONFIRM_WARNING,

		RESULT_SKILL_NAME_01,
		RESULT_SKILL_LEVEL_01,
		RESULT_SKILL_DAMAGE_01,
		RESULT_SKILL_DISCIPLINE_01,
		RESULT_SKILL_USE_01,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Number.
	/// </summary>
	private enum eNumber
	{
		/// <summary>
		/// Indexes m_Number and m_NumberSpriteLayout, and it is added to eLayout.NUMBER_SKILL_SET
		/// to find each number's layout rect.
		/// </summary>
		SKILL_SET = 0,
		CONFIRM_USE_NUM,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Icon.
	/// </summary>
	private enum eIcon
	{
		/// <summary>
		/// Indexes m_Icon; adding a value to eLayout.ICON_SELECT_SKILL_01 gives the icon's layout
		/// entry. For example, CONFIRM_ARROW (6) maps to ICON_CONFIRM_ARROW, which is six entries
		/// after ICON_SELECT_SKILL_01.
		/// </summary>
		SELECT_SKILL_01 = 0,
		SELECT_SKILL_02,
		SELECT_SKILL_03,
		CONFIRM_SKILL_01,
		CONFIRM_SKILL_02,
		RESULT_SKILL_01,

		CONFIRM_ARROW,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// Layout.
	/// </summary>
	private enum eLayout
	{
		/// <summary>
		/// START and BG both equal 0, so the window entries from BG to RESULT_PLATE_SKILL_01 have
		/// the same numbers as eSprite. This is why eLayout values are used directly to index
		/// m_Sprite in Close and SetDrawWaitEffect.
		/// </summary>
		START = 0,

		BG = 0,
		SELECT_SKILL_UP_WINDOW_01,
		SELECT_SKILL_UP_WINDOW_02,
		SELECT_SKILL_UP_WINDOW_03,
		SELECT_TEXT_01,
		SELECT_TEXT_02,
		FRAME_SKILL_SET,
		SELECT_TEXT_SKILL_SET_01,
		SELECT_TEXT_SKILL_SET_02,
		CONFIRM_SKILL_UP_WINDOW_01,
		CONFIRM_SKILL_UP_WINDOW_02,
		CONFIRM_SKILL_UP_WINDOW_03,
		CONFIRM_TEXT_01,
		CONFIRM_ITEM_ICON,
		CONFIRM_PLATE_SKILL_01,
		CONFIRM_PLATE_SKILL_02,
		RESULT_SKILL_UP_WINDOW_01,
		RESULT_SKILL_UP_WINDOW_02,
		RESULT_SKILL_UP_WINDOW_03,
		RESULT_TEXT_01,
		RESULT_PLATE_SKILL_01,

		/// <summary>
		/// These entries have no sprite of their own. They supply the replacement plate textures in
		/// Init and the rects used to place the numbers and icons.
		/// </summary>
		LAYOUT_SELECT_PLATE_SKILL_OFF,
		LAYOUT_SELECT_PLATE_SKILL_ON,

		NUMBER_SKILL_SET,
		NUMBER_CONFIRM_USE_NUM,

		ICON_SELECT_SKILL_01,
		ICON_SELECT_SKILL_02,
		ICON_SELECT_SKILL_03,
		ICON_CONFIRM_SKILL_01,
		ICON_CONFIRM_SKILL_02,
		ICON_RESULT_SKILL_01,

		ICON_CONFIRM_ARROW,

		MAX,
		NULL = -1,
	}

	//=========================================================================
	//define_inner
	//=========================================================================

	/// <summary>
	/// プロセス.
	/// </summary>
	public enum eProcess
	{
		/// <summary>
		/// The order matters: Close and IsOpen compare process values with &lt; and &lt;=, and
		/// Close subtracts SELECT to get an index, so SELECT, CONFIRM and RESULT must stay
		/// consecutive and sit between WAIT_EFFECT and CLOSE.
		/// </summary>
		INIT = 0,
		WAIT,
		OPEN,
		WAIT_EFFECT,
		SELECT,
		CONFIRM,
		RESULT,
		CLOSE,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// 条件.
	/// </summary>
	public enum eCondition
	{
		/// <summary>
		/// BACK_SCENE is set when the window starts closing (cancel on select, or OK on result).
		/// CHANGE_PROCESS is set when a panel transition finishes. INPUT_BUTTON is set when OK is
		/// pressed on the confirm panel.
		/// </summary>
		BACK_SCENE = 0,
		CHANGE_PROCESS,
		INPUT_BUTTON,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// 入力.
	/// </summary>
	public enum eInput
	{
		CANCEL = 0,
		OK,

		MAX,
		NULL = -1,
	}

	/// <summary>
	/// 連結用情報.
	/// </summary>
	public class ConnectData
	{
		/// <summary>
		/// Record shared with the owning screen. It is rebuilt on every UpdateInput call, so a
		/// value written during Update lasts only until the next UpdateInput.
		/// </summary>
		public bool m_InputEnable;						// 入力許可
		public eProcess m_Process;						// 状態
		public eCondition m_Condition;					// 条件
		public bool m_DisableParentInput;				// 親ウィンドウの入力許可
		public eInput m_Input;							// 入力

		public int m_ItemID;							// 読み込んだ書物アイテムID
		public int m_UseItemNum;						// 読み込んだ書物アイテム使用数
		public int m_DisciplineSkillID;					// 修練を積むスキルID

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public ConnectData()
		{
			// Starts from the same defaults that Clear restores on every UpdateInput.
			Clear();
		}

		/// <summary>
		/// クリア.
		/// </summary>
		public void Clear()
		{
			// Resets every field to its "nothing happened" value. The item fields are filled only
			// when OK is pressed on the confirm panel.
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
			m_DisableParentInput = false;
			m_Input = eInput.NULL;
			m_ItemID = 0;
			// The use count resets to 1 rather than 0, so a reader that ignores m_Condition still
			// sees one item as the default amount.
			m_UseItemNum = 1;
			m_DisciplineSkillID = 0;
		}

		/// <summary>
		/// 共通設定.
		/// </summary>
		public void Set(bool input, eProcess proc)
		{
			// Called at the end of UpdateInput to report whether input is still free after this
			// window's handlers, and which process was active when they ran.
			m_InputEnable = input;
			m_Process = proc;
		}
	}

	/// <summary>
	/// 修練の書使用可否.
	/// </summary>
	private enum eUseEnable
	{
		/// <summary>
		/// Slot status worked out in SetDispSelect. DISABLE means the item does not apply to the
		/// skill. ENABLE means one use fits under the skill's maximum. OVER_COUNT means even one
		/// use would go past it. The slots hold NULL until the first SetDispSelect.
		/// </summary>
		DISABLE = 0,
		ENABLE,
		OVER_COUNT,

		MAX,
		NULL = -1,
	}


	//=========================================================================
	//define_inspector
	//=========================================================================

	[SerializeField]
	private TextAsset m_SpriteLayout = null;			// スプライトレイアウトファイル
	[SerializeField]
	private TextAsset m_BtnSpriteLayout = null;			// ボタンスプライトレイアウトファイル
	/// <summary>
	/// Needs at least eNumber.MAX entries, one per number display, taken in eNumber order.
	/// </summary>
	[SerializeField]
	private TextAsset[] m_NumberSpriteLayout = null;	// 数値表示用スプライトレイアウトファイル
	[SerializeField]
	private TextAsset m_IconSkillTypeSpriteLayout = null;	// スキルタイプアイコン
	[SerializeField]
	private TextAsset m_IconArrowSpriteLayout = null;	// アイテム消費数矢印アイコン
	[SerializeField]
	private GameObject m_WindowCamera4Prefab; // カメラワーク用のオブジェクト

	//=========================================================================
	//member
	//=========================================================================

	GameObject				m_Gui;					// 表示物配置用親オブジェクト
	GameObject				m_Btn;					// ボタン配置用親オブジェクト

	/// <summary>
	/// Holds eLayout.MAX entries. Only the first eSprite.MAX become sprites; the rest are rects and
	/// texture sources read through eLayout.
	/// </summary>
	GameSpriteMan.SpriteInit[]	m_SpriteInit;		// スプライト配置情報配列
	GameSprite2D[]			m_Sprite;				// スプライト配列

	GameSpriteMan.SpriteInit[]	m_BtnSpriteInit;	// ボタンスプライト配置情報配列
	/// <summary>
	/// One button per eButton value. SetVisible and SetDisable on these decide which controls the
	/// input handlers can reach.
	/// </summary>
	GameButton[]			m_Button;				// ボタン配列

	GameFont[]				m_Text;					// テキスト配列

	NumberBase[]			m_Number;				// 数値配列
	IconBase[]				m_Icon;					// アイコン配列

	int						m_ItemID;				// 読み込んだ書物アイテムID
	/// <summary>
	/// Index 0 to 2 into the slot arrays below. It is set when a plate is picked, and then used by
	/// SetDispConfirm and AddUseItemNum.
	/// </summary>
	int						m_SelectSlot;			// 選択中のスロット番号(0 or 1 or 2)
	int						m_SelectSkillID;		// 選択中のスキルID
	int						m_SelectSkillCount;		// 選択中のスキル強化回数

	/// <summary>
	/// Four parallel arrays with one entry per slot of the shown skill set. SetDispSelect refills
	/// them each time the set changes.
	/// </summary>
	int[]					m_SkillID;				// 対象スキルID
	int[]					m_SkillDiscipline;		// 対象スキル強化回数
	int[]					m_SkillDisciplineMax;	// 対象スキル強化回数上限
	eUseEnable[]			m_SkillUseEnable;		// 対象スキル修練の書使用可能かどうか

	/// <summary>
	/// While these are true, UpdateSelect or UpdateConfirm keeps replaying the arrow's animation 0,
	/// and the arrow is shown. SetDispSelect sets the deck pair and AddUseItemNum sets the use
	/// pair.
	/// </summary>
	bool					m_EnableSelectDeckL;	// スキルセット変更ボタン左有効フラグ
	bool					m_EnableSelectDeckR;	// スキルセット変更ボタン右有効フラグ
	bool					m_EnableSelectUseL;		// 修練の書数変更ボタン左有効フラグ
	bool					m_EnableSelectUseR;		// 修練の書数変更ボタン右有効フラグ

	/// <summary>
	/// Zero-based skill-set index, kept between 0 and the deck count minus 1 by the change
	/// handlers. It is shown as m_SelectDeck + 1.
	/// </summary>
	int						m_SelectDeck;			// 選択中のスキルセット
	int						m_UseNum;				// 使用数
	int						m_DamageCond = 0;   	// ダメージ計算に必要

	bool					m_InputEnable;			// 入力許可

	/// <summary>
	/// The m_Sprite index of the panel sprite whose animation UpdateOpen and UpdateClose wait on.
	/// Each panel open or close call sets it to the panel it animates.
	/// </summary>
	int						m_AnimeSpriteIndex;		// スプライト配列アニメーション用インデックス

	/// <summary>
	/// When true, the deck, skill IDs and damage inputs come from the UserData Tag values instead
	/// of the main character's.
	/// </summary>
	bool					m_TagFlag;				// タッグ

	/// <summary>
	/// m_Process drives Update and UpdateInput. m_NextProcess is the panel that WAIT_EFFECT
	/// switches to once its timer runs out.
	/// </summary>
	eProcess				m_Process;
	eProcess				m_NextProcess;

	/// <summary>
	/// One flag per eProcess, marking panels that SetDrawWaitEffect closed. UpdateWaitEffect hides
	/// those panels when the wait ends and then clears every flag.
	/// </summary>
	bool[]					m_CancelProcessFlag;
	bool					m_InitProcess;

	/// <summary>
	/// Seconds spent in the current WAIT_EFFECT. It is reset to zero by SetDrawWaitEffect and again
	/// after each transition.
	/// </summary>
	float					m_ProcessTimer;
	/// <summary>
	/// These flags gate the open animation, the close animation and the clear at the end of a wait.
	/// This class sets them to true in Awake and after each transition, and never assigns false.
	/// </summary>
	bool					m_ProcessPlayAnimeStart;
	bool					m_ProcessPlayAnimeEnd;
	bool					m_ProcessClearDraw;

	InputSwipe 				m_InputSwipe = null;

	/// <summary>
	/// The single instance returned by GetConnectData. Its fields change in place rather than the
	/// instance being replaced.
	/// </summary>
	ConnectData				m_Connect;


	//=========================================================================
	//method
	//=========================================================================

	//-------------------------------------------------------------------------
	/// <summary>
	/// 起動時処理.
	/// </summary>
	//-------------------------------------------------------------------------
	void Awake()
	{
		//-------------------------------------------------
		// inner_member
		//-------------------------------------------------

		m_ItemID = 0;
		// Awake runs before Init and only sets state to defaults and creates the two root objects.
		// Nothing is drawn until Init builds the parts.
		m_SelectSlot = 0;
		m_SelectSkillID = 0;
		m_SelectSkillCount = 0;

		// Three entries each, one per skill slot of a skill set; SetDispSelect loops over exactly
		// three slots.
		m_SkillID = new int[3];
		m_SkillDiscipline = new int[3];
		m_SkillDisciplineMax = new int[3];
		m_SkillUseEnable = new eUseEnable[3];

		for( int i = 0; i < 3; i++ ) {
			m_SkillID[i] = 0;
			m_SkillDiscipline[i] = 0;
			m_SkillDisciplineMax[i] = 0;
			m_SkillUseEnable[i] = eUseEnable.NULL;
		}

		m_EnableSelectDeckL = false;
		m_EnableSelectDeckR = false;

		m_SelectDeck = 0;
		m_UseNum = 0;
		m_DamageCond = 0;

		m_InputEnable = false;

		m_AnimeSpriteIndex = 0;

		m_TagFlag = false;

		m_Process = eProcess.NULL;
		m_NextProcess = eProcess.NULL;

		// Sized by eProcess.MAX so any process value from INIT to CLOSE can be used as an index.
		m_CancelProcessFlag = new bool[(uint)(eProcess.MAX)];

		for( int i = 0; i < (uint)(eProcess.MAX); i++ ) {
			m_CancelProcessFlag[i] = false;
		}

		m_InitProcess = false;
		m_ProcessTimer = 0.0f;
		m_ProcessPlayAnimeStart = true;
		m_ProcessPlayAnimeEnd = true;
		m_ProcessClearDraw = true;

		m_Connect = new ConnectData();

		//-------------------------------------------------
		// make_root
		//-------------------------------------------------

		//Gui
		m_Gui = new GameObject( "GUI" );
		// GUI is the parent of sprites, numbers and icons; BTN is the parent of buttons. The
		// set_parent step in Init later moves most of them under their panel's window sprite.
		m_Gui.transform.parent = transform;

		// Btn
		m_Btn = new GameObject( "BTN" );
		m_Btn.transform.parent = transform;

	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 更新.
	/// </summary>
	//-------------------------------------------------------------------------
	void Update()
	{
		// Nothing runs while m_Process is NULL, which is the state from Awake until Init. WAIT and
		// RESULT have empty handlers, so those states change only through calls such as Open,
		// Close or the input handlers.
		switch( m_Process )
		{
		case eProcess.INIT:			UpdateInit();		break;
		case eProcess.WAIT:			UpdateWait();		break;
		case eProcess.OPEN:			UpdateOpen();		break;
		case eProcess.WAIT_EFFECT:	UpdateWaitEffect();	break;
		case eProcess.SELECT:		UpdateSelect();		break;
		case eProcess.CONFIRM:		UpdateConfirm();	break;
		case eProcess.RESULT:		UpdateResult();		break;
		case eProcess.CLOSE:		UpdateClose();		break;
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 初期化.
	/// </summary>
	//-------------------------------------------------------------------------
	public void Init( int itemID = 0, bool tag = false, bool open = true )
	{
		// The tag flag must be set before anything else, because SetDispSelect, GetDamage and the
		// deck handlers all branch on it. Open reads the skill set again, so the value chosen here
		// matters only until the first Open.
		m_TagFlag = tag;

		if( m_TagFlag ) {
			m_SelectDeck = MonoSingleton<UserData>.instance.TagSkillSetId;
			m_DamageCond = MenuCommon.GetPartnerDamageCondition();
		} else {
			m_SelectDeck = MonoSingleton<UserData>.instance.SelectDeck;
			m_DamageCond = MenuCommon.GetPlayerDamageCondition();
		}

		// Slots 0 to 2 hold the positions of the three select plate buttons. Slot 3 and 4 hold the
		// two confirm plates, slot 5 the confirm text sprite and slot 6 the result plate. textPos
		// offsets every text from one of these.
		Vector3[] pos = new Vector3[7];

		//------------------
		// Sprite
		//------------------
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout, (int)eLayout.MAX );
		// Only the first eSprite.MAX layout entries become sprites; spriteIndex equals i, so
		// sprite i uses layout entry i.
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];

		for( int i = 0; i < (int)eSprite.MAX; i++ )
		{
			int spriteIndex = i;

			// Every sprite is created with a centre origin under m_Gui on the WINDOW_4 layer, and
			// starts out shown until ClearDraw or a panel clear hides it.
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[spriteIndex], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.WINDOW_4 );
		}

		//------------------
		// Button
		//------------------
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_BtnSpriteLayout, -1 );

		// For each button in eButton order, this gives the number of sprites it takes from the
		// button layout beyond its first. Each button uses numTable[i] + 1 entries, so the table
		// must have eButton.MAX entries.
		int[] numTable = new int[]
		{
			1,	// SELECT_CANCEL,
			2,	// SELECT_PLATE_SKILL_01,
			2,	// SELECT_PLATE_SKILL_02,
			2,	// SELECT_PLATE_SKILL_03,
			1,	// SELECT_SKILL_SET_LEFT,
			1,	// SELECT_SKILL_SET_RIGHT,
			1,	// CONFIRM_CANCEL,
			1,	// CONFIRM_OK,
			1,	// CONFIRM_SELECT_NUM_L,
			1,	// CONFIRM_SELECT_NUM_R,
			1,	// RESULT_OK,
		};

		int index = 0;

		m_Button = new GameButton[(int)eButton.MAX];

		for( int i = 0; i < (uint)(eButton.MAX); i++ ) {
			// Buttons take their sprites from one flat array, starting at index. With this table
			// the starts are 0 for SELECT_CANCEL, 2, 5 and 8 for the three plates, and 11 for
			// SELECT_SKILL_SET_LEFT.
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create( ref m_BtnSpriteInit, numTable[i]+1,
				index, m_Btn.transform );
			m_Button[i].SetLayer( GameSpriteMan.eLayer.WINDOW_4 );

			// Records the first layout rect and depth of each select plate so the deck texts can
			// be placed relative to it. For example, plate 2 reads entry 5 into pos[1].
			if( (int)(eButton.SELECT_PLATE_SKILL_01) <= i && i <= (int)(eButton.SELECT_PLATE_SKILL_03) ) {
				int index2 = i - (int)(eButton.SELECT_PLATE_SKILL_01);
				pos[index2] = new Vector3( m_BtnSpriteInit[index].m_Rect.x, m_BtnSpriteInit[index].m_Rect.y,
					m_BtnSpriteInit[index].m_Depth );
			}

			// Moves past this button's sprites so the next button starts at its own entries.
			index += numTable[i] + 1;
		}

		// Picks the plate matching the user's special-skill slot. A slot value of 0 to 2 lands on
		// SELECT_PLATE_SKILL_01 to _03; for example, slot 1 gives SELECT_PLATE_SKILL_02.
		int plateNo = (int)(eButton.SELECT_PLATE_SKILL_01)
			+ MonoSingleton<UserData>.instance.SpecialSkill_Slot;

		int inactiveSprite = (int)(eLayout.LAYOUT_SELECT_PLATE_SKILL_OFF);
		int activeSprite = (int)(eLayout.LAYOUT_SELECT_PLATE_SKILL_ON);

		// That one plate gets its inactive, active and disabled textures from the dedicated OFF/ON
		// layout entries. The disabled look reuses OFF.
		m_Button[plateNo].GetInActiveSprite().ChangeSpriteTexture( m_SpriteInit[inactiveSprite] );
		m_Button[plateNo].GetActiveSprite().ChangeSpriteTexture( m_SpriteInit[activeSprite] );
		m_Button[plateNo].GetDisableSprite().ChangeSpriteTexture( m_SpriteInit[inactiveSprite] );

		//------------------
		// Text
		//------------------

		m_Text = new GameFont[(int)eText.MAX];

		// The confirm and result anchors come from sprite layout rects rather than button rects,
		// because those plates are plain sprites.
		pos[3] = new Vector3( m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_01].m_Rect.x,
			m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_01].m_Rect.y,
			m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_01].m_Depth );
		pos[4] = new Vector3( m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_02].m_Rect.x,
			m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_02].m_Rect.y,
			m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_02].m_Depth );
		pos[5] = new Vector3( m_SpriteInit[(int)eLayout.CONFIRM_TEXT_01].m_Rect.x,
			m_SpriteInit[(int)eLayout.CONFIRM_TEXT_01].m_Rect.y,
			m_SpriteInit[(int)eLayout.CONFIRM_TEXT_01].m_Depth );
		pos[6] = new Vector3( m_SpriteInit[(int)eLayout.RESULT_PLATE_SKILL_01].m_Rect.x,
			m_SpriteInit[(int)eLayout.RESULT_PLATE_SKILL_01].m_Rect.y,
			m_SpriteInit[(int)eLayout.RESULT_PLATE_SKILL_01].m_Depth );

		// One position per eText value, as an anchor plus a fixed offset; z is then applied
		// separately through SetGameObjectPosZ. For example, DECK_SKILL_DAMAGE_2 is pos[1] moved
		// 70 left and 2 along y. CONFIRM_WARNING is anchored to the first confirm plate, not to
		// the confirm text.
		Vector3[] textPos = new Vector3[]
		{
			pos[0]  + new Vector3( -135f, -18f, -1 ),	// DECK_SKILL_NAME_1,
			pos[1]  + new Vector3( -135f, -18f, -1 ),	// DECK_SKILL_NAME_2,
			pos[2]  + new Vector3( -135f, -18f, -1 ),	// DECK_SKILL_NAME_3,
			pos[0]  + new Vector3( -135f,   2f, -1 ),	// DECK_SKILL_LEVEL_1,
			pos[1]  + new Vector3( -135f,   2f, -1 ),	// DECK_SKILL_LEVEL_2,
			pos[2]  + new Vector3( -135f,   2f, -1 ),	// DECK_SKILL_LEVEL_3,
			pos[0]  + new Vector3(  -70f,   2f, -1 ),	// DECK_SKILL_DAMAGE_1,
			pos[1]  + new Vector3(  -70f,   2f, -1 ),	// DECK_SKILL_DAMAGE_2,
			pos[2]  + new Vector3(  -70f,   2f, -1 ),	// DECK_SKILL_DAMAGE_3,
			pos[0]  + new Vector3(   10f,   2f, -1 ),	// DECK_SKILL_DISCIPLINE_1,
			pos[1]  + new Vector3(   10f,   2f, -1 ),	// DECK_SKILL_DISCIPLINE_2,
			pos[2]  + new Vector3(   10f,   2f, -1 ),	// DECK_SKILL_DISCIPLINE_3,
			pos[0]  + new Vector3(  100f,   2f, -1 ),	// DECK_SKILL_COUNT_1,
			pos[1]  + new Vector3(  100f,   2f, -1 ),	// DECK_SKILL_COUNT_2,
			pos[2]  + new Vector3(  100f,   2f, -1 ),	// DECK_SKILL_COUNT_3,

			pos[3] + new Vector3( -135f, -18f, -1 ),	// CONFIRM_SKILL_NAME_01,
			pos[3] + new Vector3( -135f,   2f, -1 ),	// CONFIRM_SKILL_LEVEL_01,
			pos[3] + new Vector3(  -70f,   2f, -1 ),	// CONFIRM_SKILL_DAMAGE_01,
			pos[3] + new Vector3(   10f,   2f, -1 ),	// CONFIRM_SKILL_DISCIPLINE_01,
			pos[3] + new Vector3(  100f,   2f, -1 ),	// CONFIRM_SKILL_USE_01,
			pos[4] + new Vector3( -135f, -18f, -1 ),	// CONFIRM_SKILL_NAME_02,
			pos[4] + new Vector3( -135f,   2f, -1 ),	// CONFIRM_SKILL_LEVEL_02,
			pos[4] + new Vector3(  -70f,   2f, -1 ),	// CONFIRM_SKILL_DAMAGE_02,
			pos[4] + new Vector3(   10f,   2f, -1 ),	// CONFIRM_SKILL_DISCIPLINE_02,
			pos[4] + new Vector3(  100f,   2f, -1 ),	// CONFIRM_SKILL_USE_02,
			pos[5] + new Vector3( -135f,  26f, -1 ),	// CONFIRM_ITEM_NAME
			pos[5] + new Vector3( -135f,  50f, -1 ),	// CONFIRM_ITEM_HAVE_NUM
			pos[5] + new Vector3(  -50f, 104f, -1 ),	// CONFIRM_ITEM_NUMBER_X	
			pos[3] + new Vector3(    0f, -48f, -1 ),		// CONFIRM_WARNING

			pos[6] + new Vector3( -135f, -18f, -1 ),				// RESULT_SKILL_NAME_01,
			pos[6] + new Vector3( -135f,   2f, -1 ),				// RESULT_SKILL_LEVEL_01,
			pos[6] + new Vector3(  -70f,   2f, -1 ),				// RESULT_SKILL_DAMAGE_01,
			pos[6] + new Vector3(   10f,   2f, -1 ),				// RESULT_SKILL_DISCIPLINE_01,
			pos[6] + new Vector3(  100f,   2f, -1 ),				// RESULT_SKILL_USE_01,
		};

		// Text scale per eText value; it must have eText.MAX entries, like textPos.
		float[] textSize = new float[]
		{
			0.5f,	// DECK_SKILL_NAME_1,
			0.5f,	// DECK_SKILL_NAME_2,
			0.5f,	// DECK_SKILL_NAME_3,
			0.5f,	// DECK_SKILL_LEVEL_1,
			0.5f,	// DECK_SKILL_LEVEL_2,
			0.5f,	// DECK_SKILL_LEVEL_3,
			0.5f,	// DECK_SKILL_DAMAGE_1,
			0.5f,	// DECK_SKILL_DAMAGE_2,
			0.5f,	// DECK_SKILL_DAMAGE_3,
			0.5f,	// DECK_SKILL_DISCIPLINE_1,
			0.5f,	// DECK_SKILL_DISCIPLINE_2,
			0.5f,	// DECK_SKILL_DISCIPLINE_3,
			0.5f,	// DECK_SKILL_COUNT_1,
			0.5f,	// DECK_SKILL_COUNT_2,
			0.5f,	// DECK_SKILL_COUNT_3,
			0.5f,	// CONFIRM_SKILL_NAME_01,
			0.5f,	// CONFIRM_SKILL_LEVEL_01,
			0.5f,	// CONFIRM_SKILL_DAMAGE_01,
			0.5f,	// CONFIRM_SKILL_DISCIPLINE_01,
			0.5f,	// CONFIRM_SKILL_USE_01,
			0.5f,	// CONFIRM_SKILL_NAME_02,
			0.5f,	// CONFIRM_SKILL_LEVEL_02,
			0.5f,	// CONFIRM_SKILL_DAMAGE_02,
			0.5f,	// CONFIRM_SKILL_DISCIPLINE_02,
			0.5f,	// CONFIRM_SKILL_USE_02,
			0.5f,	// CONFIRM_ITEM_NAME
			0.5f,	// CONFIRM_ITEM_HAVE_NUM
			0.5f,	// CONFIRM_ITEM_NUMBER_X	
			0.5f,	// CONFIRM_WARNING
			0.5f,	// RESULT_SKILL_NAME_01,
			0.5f,	// RESULT_SKILL_LEVEL_01,
			0.5f,	// RESULT_SKILL_DAMAGE_01,
			0.5f,	// RESULT_SKILL_DISCIPLINE_01,
			0.5f,	// RESULT_SKILL_USE_01,
		};

		for( int i = 0; i < (uint)(eText.MAX); i++ )
		{
			// Texts start empty; the SetDisp methods fill them. Only x and y are given here,
			// because the z offset is set after creation.
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(
				GameFontMan.eFontType.JAPANESE,
				textPos[i].x, textPos[i].y,
				string.Empty,
				null );
			m_Text[i].SetSize( textSize[i] );
			m_Text[i].SetVisible( true );

			// Texts, numbers and icons all use layer 28.
			m_Text[i].gameObject.layer = 28;
			MenuCommon.SetGameObjectPosZ( m_Text[i].transform, textPos[i].z );
			m_Text[i].transform.localScale = Vector3.one;
		}

		//------------------
		// Number
		//------------------

		// ( num, keta, pivot, numzero, numcomma ).
		NumberBase.InitParam[] number =
		{
			new NumberBase.InitParam( 1,        1, NumberBase.ePivot.RIGHT, false, false, true, 20, 20 ),	// SKILL_SET
			new NumberBase.InitParam( m_UseNum, 2, NumberBase.ePivot.CENTER_DISP, false, false, false, 30, 30 ),		// CONFIRM_USE_NUM
		};

		m_Number = new NumberBase[(uint)(eNumber.MAX)];

		for( int i = 0; i < (int)(eNumber.MAX); i++ ) {
			// Each number reads its own digit sprite layout, so m_NumberSpriteLayout must line up
			// with eNumber.
			GameSpriteMan.SpriteInit[] numberInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(
				m_NumberSpriteLayout[i], -1 );

			// The matching layout rect is NUMBER_SKILL_SET plus the eNumber index. The
			// CONFIRM_USE_NUM display starts from m_UseNum, which is still 0 from Awake;
			// AddUseItemNum later sets the value that is shown.
			int index2 = (int)(eLayout.NUMBER_SKILL_SET) + i;

			m_Number[i] = NumberBase.Initialize( m_SpriteInit[index2], m_Gui.transform, numberInit, number[i] );
			m_Number[i].SetLayer( 28 );
		}

		//------------------
		// Icon
		//------------------

		m_Icon = new IconBase[(uint)(eIcon.MAX)];

		// The six skill icons share one skill-type layout. ChangeDisp later picks a frame from the
		// skill's attack attribute.
		GameSpriteMan.SpriteInit[] iconSkillTypeInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(
			m_IconSkillTypeSpriteLayout, -1 );

		for( int i = (int)(eIcon.SELECT_SKILL_01); i <= (int)(eIcon.RESULT_SKILL_01); i++ ) {
			// For example, CONFIRM_SKILL_02 (4) uses ICON_CONFIRM_SKILL_02.
			int index2 = (int)(eLayout.ICON_SELECT_SKILL_01) + i;

			m_Icon[i] = IconBase.Initialize( m_SpriteInit[index2], m_Gui.transform, iconSkillTypeInit, 0 );
			m_Icon[i].SetLayer( 28 );
		}

		GameSpriteMan.SpriteInit[] iconArrowInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(
			m_IconArrowSpriteLayout, -1 );

		for( int i = (int)(eIcon.CONFIRM_ARROW); i <= (int)(eIcon.CONFIRM_ARROW); i++ ) {
			// The arrow uses its own layout but the same base offset, so i = 6 maps to
			// ICON_CONFIRM_ARROW.
			int index2 = (int)(eLayout.ICON_SELECT_SKILL_01) + i;

			m_Icon[i] = IconBase.Initialize( m_SpriteInit[index2], m_Gui.transform, iconArrowInit, 0 );
			m_Icon[i].SetLayer( 28 );
		}

		//------------------
		// set_parent
		//------------------

		{
			// Everything on the select panel becomes a child of SELECT_SKILL_UP_WINDOW_02. Its
			// animations then move the whole panel, and deactivating that sprite also hides its
			// children in the hierarchy.
			Transform parent = m_Sprite[(int)(eSprite.SELECT_SKILL_UP_WINDOW_02)].transform;

			m_Sprite[(int)(eSprite.SELECT_SKILL_UP_WINDOW_01)].transform.parent = parent;
			m_Sprite[(int)(eSprite.SELECT_SKILL_UP_WINDOW_03)].transform.parent = parent;
			m_Sprite[(int)(eSprite.SELECT_TEXT_01)].transform.parent = parent;
			m_Sprite[(int)(eSprite.SELECT_TEXT_02)].transform.parent = parent;
			m_Sprite[(int)(eSprite.FRAME_SKILL_SET)].transform.parent = parent;
			m_Sprite[(int)(eSprite.SELECT_TEXT_SKILL_SET_01)].transform.parent = parent;
			m_Sprite[(int)(eSprite.SELECT_TEXT_SKILL_SET_02)].transform.parent = parent;

			m_Button[(int)(eButton.SELECT_CANCEL)].transform.parent = parent;
			m_Button[(int)(eButton.SELECT_PLATE_SKILL_01)].transform.parent = parent;
			m_Button[(int)(eButton.SELECT_PLATE_SKILL_02)].transform.parent = parent;
			m_Button[(int)(eButton.SELECT_PLATE_SKILL_03)].transform.parent = parent;
			m_Button[(int)(eButton.SELECT_SKILL_SET_LEFT)].transform.parent = parent;
			m_Button[(int)(eButton.SELECT_SKILL_SET_RIGHT)].transform.parent = parent;

			m_Number[(int)(eNumber.SKILL_SET)].transform.parent = parent;

			m_Icon[(int)(eIcon.SELECT_SKILL_01)].transform.parent = parent;
			m_Icon[(int)(eIcon.SELECT_SKILL_02)].transform.parent = parent;
			m_Icon[(int)(eIcon.SELECT_SKILL_03)].transform.parent = parent;

			m_Text[(int)(eText.DECK_SKILL_NAME_1)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_NAME_2)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_NAME_3)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_LEVEL_1)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_LEVEL_2)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_LEVEL_3)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_DAMAGE_1)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_DAMAGE_2)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_DAMAGE_3)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_DISCIPLINE_1)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_DISCIPLINE_2)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_DISCIPLINE_3)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_COUNT_1)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_COUNT_2)].transform.parent = parent;
			m_Text[(int)(eText.DECK_SKILL_COUNT_3)].transform.parent = parent;
		}

		{
			// The confirm panel parts, including the use-count number and the arrow icon, follow
			// CONFIRM_SKILL_UP_WINDOW_02 in the same way.
			Transform parent = m_Sprite[(int)(eSprite.CONFIRM_SKILL_UP_WINDOW_02)].transform;

			m_Sprite[(int)(eSprite.CONFIRM_SKILL_UP_WINDOW_01)].transform.parent = parent;
			m_Sprite[(int)(eSprite.CONFIRM_SKILL_UP_WINDOW_03)].transform.parent = parent;
			m_Sprite[(int)(eSprite.CONFIRM_TEXT_01)].transform.parent = parent;
			m_Sprite[(int)(eSprite.CONFIRM_ITEM_ICON)].transform.parent = parent;
			m_Sprite[(int)(eSprite.CONFIRM_PLATE_SKILL_01)].transform.parent = parent;
			m_Sprite[(int)(eSprite.CONFIRM_PLATE_SKILL_02)].transform.parent = parent;

			m_Button[(int)(eButton.CONFIRM_CANCEL)].transform.parent = parent;
			m_Button[(int)(eButton.CONFIRM_OK)].transform.parent = parent;
			m_Button[(int)(eButton.CONFIRM_SELECT_NUM_L)].transform.parent = parent;
			m_Button[(int)(eButton.CONFIRM_SELECT_NUM_R)].transform.parent = parent;

			m_Number[(int)(eNumber.CONFIRM_USE_NUM)].transform.parent = parent;

			m_Icon[(int)(eIcon.CONFIRM_SKILL_01)].transform.parent = parent;
			m_Icon[(int)(eIcon.CONFIRM_SKILL_02)].transform.parent = parent;
			m_Icon[(int)(eIcon.CONFIRM_ARROW)].transform.parent = parent;

			m_Text[(int)(eText.CONFIRM_SKILL_NAME_01)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_SKILL_LEVEL_01)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_SKILL_DAMAGE_01)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_SKILL_DISCIPLINE_01)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_SKILL_USE_01)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_SKILL_NAME_02)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_SKILL_LEVEL_02)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_SKILL_DAMAGE_02)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_SKILL_DISCIPLINE_02)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_SKILL_USE_02)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_ITEM_NAME)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_ITEM_HAVE_NUM)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_ITEM_NUMBER_X)].transform.parent = parent;
			m_Text[(int)(eText.CONFIRM_WARNING)].transform.parent = parent;
		}

		{
			// The result panel parts follow RESULT_SKILL_UP_WINDOW_02 in the same way.
			Transform parent = m_Sprite[(int)(eSprite.RESULT_SKILL_UP_WINDOW_02)].transform;

			m_Sprite[(int)(eSprite.RESULT_SKILL_UP_WINDOW_01)].transform.parent = parent;
			m_Sprite[(int)(eSprite.RESULT_SKILL_UP_WINDOW_03)].transform.parent = parent;
			m_Sprite[(int)(eSprite.RESULT_TEXT_01)].transform.parent = parent;
			m_Sprite[(int)(eSprite.RESULT_PLATE_SKILL_01)].transform.parent = parent;

			m_Button[(int)(eButton.RESULT_OK)].transform.parent = parent;

			m_Icon[(int)(eIcon.RESULT_SKILL_01)].transform.parent = parent;

			m_Text[(int)(eText.RESULT_SKILL_NAME_01)].transform.parent = parent;
			m_Text[(int)(eText.RESULT_SKILL_LEVEL_01)].transform.parent = parent;
			m_Text[(int)(eText.RESULT_SKILL_DAMAGE_01)].transform.parent = parent;
			m_Text[(int)(eText.RESULT_SKILL_DISCIPLINE_01)].transform.parent = parent;
			m_Text[(int)(eText.RESULT_SKILL_USE_01)].transform.parent = parent;
		}

		// カメラワーク用のオブジェクトを作成
		GameObject cameraWork = GameObject.Instantiate( m_WindowCamera4Prefab );
		// The camera-work instance is made a child of this window, so it follows the window
		// object.
		cameraWork.transform.parent = transform;

		// スクロール用の input を作る
		m_InputSwipe = new InputSwipe();
		// The swipe tracker feeds horizontal skill-set changes in UpdateInputSelect.
		m_InputSwipe.SetSwipeParam( 10.0f, 1.0f, 0.0f, 0.0f );
		m_InputSwipe.Initialize( 0.0f, 1.0f, 0.0f, 0 );

		//-------------------------------------------------
		// inner_member
		//-------------------------------------------------

		if( open ) {
			// With open, WAIT must be set first because Open refuses any other state. Without
			// open, UpdateInit hides everything over the next two frames and then rests in WAIT
			// until Open is called.
			m_Process = eProcess.WAIT;
			Open( itemID );
		} else {
			m_Process = eProcess.INIT;
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 開く.
	/// </summary>
	//-------------------------------------------------------------------------
	public bool Open( int itemID )
	{
		// Opening is allowed only from the closed resting state. A call during any other state
		// returns false and changes nothing.
		if( m_Process != eProcess.WAIT ) {
			return false;
		}

		// An item ID of 0 or less is only logged; the window still opens with it.
		if( itemID <= 0 ) {
			Debug.LogWarning( "Disable item id:" + itemID );
		}

		//-------------------------------------------------
		// inner_member
		//-------------------------------------------------

		m_ItemID = itemID;

		// Reads the current skill set again on each open, so changes made earlier in this window
		// do not carry over.
		m_SelectDeck = ( m_TagFlag )? MonoSingleton<UserData>.instance.TagSkillSetId : MonoSingleton<UserData>.instance.SelectDeck;
		m_UseNum = 1;

		// BG is the only sprite not parented to a panel, so it is turned back on here separately.
		// ClearDraw hides it when the window closes.
		for( int i = (int)(eSprite.BG); i <= (int)(eSprite.BG); i++ ) {
			m_Sprite[i].gameObject.SetActive( true );
		}

		// Builds and starts the select panel's open animation. SetDrawWaitEffect leaves m_Process
		// as WAIT_EFFECT, so the next line must run after it. The confirm and result panels are
		// hidden so only the select panel shows.
		SetDrawWaitEffect( eProcess.SELECT, true );
		ClearDrawConfirm();
		ClearDrawResult();

		// Overrides WAIT_EFFECT so that UpdateOpen, not the timed wait, decides when SELECT
		// begins: it waits for the open animation to end.
		m_Process = eProcess.OPEN;

		return true;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 閉じる.
	/// </summary>
	//-------------------------------------------------------------------------
	public bool Close()
	{
		// Only SELECT, CONFIRM and RESULT can close. Earlier states and CLOSE itself return false.
		if( m_Process <= eProcess.WAIT_EFFECT || eProcess.CLOSE <= m_Process ) {
			return false;
		}

		int[] spriteTable = new int[]
		{
			(int)(eLayout.SELECT_SKILL_UP_WINDOW_02),		// SELECT
			(int)(eLayout.CONFIRM_SKILL_UP_WINDOW_02),		// CONFIRM
			(int)(eLayout.RESULT_SKILL_UP_WINDOW_02),		// RESULT
		};

		// SELECT, CONFIRM and RESULT become 0, 1 and 2. For example, closing from CONFIRM plays
		// animation 3 on CONFIRM_SKILL_UP_WINDOW_02.
		int processNo = (int)m_Process - (int)(eProcess.SELECT);

		m_AnimeSpriteIndex = spriteTable[processNo];
		// AnimSample right after AnimPlay applies the first frame at once. UpdateClose then waits
		// for animation 3 to finish before it hides everything.
		m_Sprite[m_AnimeSpriteIndex].AnimPlay( 3 );
		m_Sprite[m_AnimeSpriteIndex].AnimSample();

		m_Process = eProcess.CLOSE;

		return true;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 入力.
	/// </summary>
	//-------------------------------------------------------------------------
	public bool UpdateInput( bool enable = true )
	{
		// The record is reset first, so any condition or flag written since the last call is lost
		// unless the owner has already read it.
		m_Connect.Clear();

		if( m_Process == eProcess.NULL ) {
			return false;
		}

		m_InputEnable = enable;

		switch( m_Process )
		{
		// During a panel transition no handler runs; the owner is only told to block its own
		// input.
		case eProcess.WAIT_EFFECT:	m_Connect.m_DisableParentInput = true;		break;
		case eProcess.SELECT:		UpdateInputSelect();						break;
		case eProcess.CONFIRM:		UpdateInputConfirm();						break;
		case eProcess.RESULT:		UpdateInputResult();						break;
		}

		// Reports the input state left after the handlers. For example, m_InputEnable is false if
		// a button was pressed or is being held.
		m_Connect.Set( m_InputEnable, m_Process );

		// True only when input was offered and this window used it, for example by a tap or a held
		// button. A false enable always returns false.
		return ( enable && !m_InputEnable );
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 連結データ取得.
	/// </summary>
	//-------------------------------------------------------------------------
	public ConnectData GetConnectData()
	{
		// Returns the live record, not a copy; its contents are rebuilt by the next UpdateInput.
		return m_Connect;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 終了.
	/// </summary>
	//-------------------------------------------------------------------------
	public void Finish()
	{
		
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// オブジェクトのアクティブ設定
	/// </summary>
	//-------------------------------------------------------------------------
	public void SetActiveObject(bool active)
	{
		// Turns the whole window object on or off, which also stops Update while it is off.
		gameObject.SetActive(active);
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 開いているかどうか
	/// </summary>
	//-------------------------------------------------------------------------
	public bool IsOpen()
	{
		// True from WAIT_EFFECT through RESULT. During OPEN and CLOSE, both IsOpen and IsClose
		// return false.
		return ((int)eProcess.WAIT_EFFECT <= (int)m_Process && (int)m_Process < (int)eProcess.CLOSE) ? true : false;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 閉じているかどうか
	/// </summary>
	//-------------------------------------------------------------------------
	public bool IsClose()
	{
		// Only WAIT counts as closed. INIT, OPEN and CLOSE do not.
		return (m_Process == eProcess.WAIT) ? true : false;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 結果処理
	/// </summary>
	//-------------------------------------------------------------------------
	public void ChangeDispResult()
	{
		// Moves from the confirm panel to the result panel; a call in any other state does
		// nothing. The result panel reads the skill again, so it shows whatever SkillInfo holds at
		// the moment of this call.
		if (m_Process == eProcess.CONFIRM) {
			SetDrawWaitEffect( eProcess.RESULT, true );
		}
	}
	//=========================================================================
	//update
	//=========================================================================

	//-------------------------------------------------------------------------
	/// <summary>
	/// 初期化.
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateInit()
	{
		// Takes two frames: the first only marks the flag, and the second hides every part and
		// rests in WAIT. The flag is not reset here; UpdateWaitEffect clears it after a
		// transition.
		if( !m_InitProcess ) {
			m_InitProcess = true;
		} else {
			ClearDraw();

			m_Process = eProcess.WAIT;
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 待機.
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateWait()
	{

	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// オープン.
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateOpen()
	{
		//---------------------
		// input
		//---------------------

		bool finish = true;
		// UpdateInput clears m_Connect at its start, so this flag reaches the owner only if it is
		// read after Update and before the next UpdateInput.
		m_Connect.m_DisableParentInput = true;

		//---------------------
		// update
		//---------------------

		finish = !m_Sprite[m_AnimeSpriteIndex].IsAnim(0) ? true : false;

		// SetDispSelect pointed m_AnimeSpriteIndex at the select window, so this waits for its
		// open animation 0 to stop.
		if( finish ) {
			m_Process = eProcess.SELECT;
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// ウェイトエフェクト.
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateWaitEffect()
	{
		// Used after SetDrawWaitEffect: the closing and opening panels animate together, and after
		// a fixed 0.2 seconds the switch is completed.
		bool finish = false;

		if( !m_InitProcess ) {
			m_InitProcess = true;
		}

		// Time is added before the check. At 60 frames per second, roughly 12 frames pass before
		// 0.2 seconds is reached.
		m_ProcessTimer += Time.deltaTime;

		switch( m_NextProcess )
		{
		case eProcess.SELECT:		finish = ( m_ProcessTimer >= 0.2f )? true : false;		break;
		case eProcess.CONFIRM:		finish = ( m_ProcessTimer >= 0.2f )? true : false;		break;
		case eProcess.RESULT:		finish = ( m_ProcessTimer >= 0.2f )? true : false;		break;
		}

		if( finish ) {
			// Panels flagged as closed are hidden only now, after their close animation has had
			// the wait time to play. Other flagged processes such as WAIT are ignored by the
			// switch.
			if( m_ProcessClearDraw ) {
				for( int i = 0; i < (int)(eProcess.MAX); i++ ) {
					if( m_CancelProcessFlag[i] ) {
						switch( (eProcess)i )
						{
						case eProcess.SELECT:	ClearDrawSelect();	break;
						case eProcess.CONFIRM:	ClearDrawConfirm();	break;
						case eProcess.RESULT:	ClearDrawResult();	break;
						}
					}
				}
			}

			// The target panel's SetDisp method already ran, so switching the process is enough to
			// start taking input there.
			m_Process = m_NextProcess;
			m_NextProcess = eProcess.NULL;

			// All per-transition state is reset so the next SetDrawWaitEffect starts with no
			// panels marked for clearing.
			for( int i = 0; i < (int)(eProcess.MAX); i++ ) {
				m_CancelProcessFlag[i] = false;
			}

			m_InitProcess = false;
			m_ProcessTimer = 0.0f;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;

			// Tells the owner a transition has finished. Like other m_Connect values, it is wiped
			// by the next UpdateInput.
			m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 選択.
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateSelect()
	{
		// Keeps the enabled skill-set arrows animating by restarting animation 0 whenever it
		// stops. A disabled arrow is left as it is.
		if( m_EnableSelectDeckL ) {
			if( !m_Button[(int)(eButton.SELECT_SKILL_SET_LEFT)].IsAnim(0) ) {
				m_Button[(int)(eButton.SELECT_SKILL_SET_LEFT)].AnimPlay(0);
			}
		}

		if( m_EnableSelectDeckR ) {
			if( !m_Button[(int)(eButton.SELECT_SKILL_SET_RIGHT)].IsAnim(0) ) {
				m_Button[(int)(eButton.SELECT_SKILL_SET_RIGHT)].AnimPlay(0);
			}
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 確認.
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateConfirm()
	{
		// Restarts the use-count arrow animations in the same way, using the flags AddUseItemNum
		// maintains.
		if( m_EnableSelectUseL ) {
			if( !m_Button[(int)(eButton.CONFIRM_SELECT_NUM_L)].IsAnim(0) ) {
				m_Button[(int)(eButton.CONFIRM_SELECT_NUM_L)].AnimPlay(0);
			}
		}

		if( m_EnableSelectUseR ) {
			if( !m_Button[(int)(eButton.CONFIRM_SELECT_NUM_R)].IsAnim(0) ) {
				m_Button[(int)(eButton.CONFIRM_SELECT_NUM_R)].AnimPlay(0);
			}
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 結果.
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateResult()
	{

	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 終了.
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateClose()
	{
		// Waits for the close animation 3 that Close started on m_AnimeSpriteIndex, then hides
		// every part and returns to WAIT, so Open can be called again.
		bool finish = false;

		finish = !m_Sprite[m_AnimeSpriteIndex].IsAnim(3) ? true : false;

		if( finish ) {
			// Clearing all parts also hides BG, which is not part of any panel.
			ClearDraw();

			m_Process = eProcess.WAIT;
		}
	}

	//=========================================================================
	//update_input
	//=========================================================================

	//-------------------------------------------------------------------------
	/// <summary>
	/// 入力(選択).
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateInputSelect()
	{
		//-------------------------------------------------
		// cancel
		//-------------------------------------------------

		for( int i = (int)(eButton.SELECT_CANCEL); i <= (int)(eButton.SELECT_CANCEL); i++ ) {
			// Each handler below checks m_InputEnable first, so the first button that reacts
			// blocks every later one in this call, including the swipe. A released button acts; a
			// pressed-down button only blocks input.
			if( m_InputEnable ) {
				if( m_Button[i].IsButton() ) {
					m_InputEnable = false;

					m_Connect.m_Condition = eCondition.BACK_SCENE;
					Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if( m_Button[i].IsDown() ) {
					// A held button uses up input for this frame, so no other button or swipe can
					// act while it is pressed.
					m_InputEnable = false;
					break;
				}
			}
		}

		//-------------------------------------------------
		// plate_skill_01~03
		//-------------------------------------------------

		for( int i = (int)(eButton.SELECT_PLATE_SKILL_01); i <= (int)(eButton.SELECT_PLATE_SKILL_03); i++ ) {
			if( m_InputEnable ) {
				// Handles a tap on a plate button. Plates that SetDispSelect marked disabled still
				// reach this check; whether IsButton reports them depends on GameButton.
				if( m_Button[i].IsButton() ) {
					m_InputEnable = false;

					// The plate index equals the slot, so plate 2 selects slot 1 and its skill ID.
					// The use count starts again at 1 for the new skill.
					int index = i - (int)(eButton.SELECT_PLATE_SKILL_01);
					m_SelectSlot = index;
					m_SelectSkillID = m_SkillID[m_SelectSlot];

					m_UseNum = 1;

					// Starts the change to the confirm panel: the select panel closes while the
					// confirm panel is built for m_SelectSlot.
					SetDrawWaitEffect( eProcess.CONFIRM, true );

					Debug.Log( "Select skill : skill["+m_SelectSkillID+"] input["+m_Connect.m_Input+"] item id["+m_ItemID+"] slot["+m_SelectSlot+"]" );
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if( m_Button[i].IsDown() ) {
					m_InputEnable = false;
					break;
				}
			}
		}

		//-------------------------------------------------
		// deck_change_l/r
		//-------------------------------------------------

		for( int i = (int)(eButton.SELECT_SKILL_SET_LEFT); i <= (int)(eButton.SELECT_SKILL_SET_RIGHT); i++ ) {
			// LEFT and RIGHT are next to each other in eButton, so one loop covers both.
			if( m_InputEnable ) {
				if( m_Button[i].IsButton() ) {
					m_InputEnable = false;

					if( i == (int)(eButton.SELECT_SKILL_SET_LEFT) ) {
						// Moves to the previous set but never below 0. For example, set 0 stays 0.
						m_SelectDeck = ( 0 < m_SelectDeck )? ( m_SelectDeck - 1 ) : 0;
					} else if( i == (int)(eButton.SELECT_SKILL_SET_RIGHT) ) {
						// Moves to the next set but never past the last. For example, with 3 sets,
						// index 2 stays 2.
						int skillSetMax = ( m_TagFlag ) ? MonoSingleton<UserData>.instance.TagDeckNum : MonoSingleton<UserData>.instance.DeckNum;
						m_SelectDeck = ( m_SelectDeck < skillSetMax - 1 )? ( m_SelectDeck + 1 ) : ( skillSetMax - 1 );
					}

					// Refreshes the select panel in place. Without changeProcess no open animation
					// plays, and m_Process stays SELECT.
					SetDispSelect();

					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					break;
				} else if( m_Button[i].IsDown() ) {
					m_InputEnable = false;
					break;
				}
			}
		}

		// The swipe sees the input flag left by the buttons above, so a swipe is only taken when
		// no button reacted in this call.
		m_InputSwipe.Update(m_InputEnable);

		if (m_InputSwipe.IsEndSlide()) {
			float value = m_InputSwipe.GetSwipeScrollH();

			// A negative horizontal swipe moves to the next set and a positive one to the previous
			// set. Each direction acts only if that direction's arrow is enabled, so there is no
			// change at either end.
			if (value < 0 && m_EnableSelectDeckR) {
				int skillSetMax = (m_TagFlag) ? MonoSingleton<UserData>.instance.TagDeckNum : MonoSingleton<UserData>.instance.DeckNum;
				m_SelectDeck = (m_SelectDeck < skillSetMax - 1) ? (m_SelectDeck + 1) : (skillSetMax - 1);

				SetDispSelect();

				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}else if( 0 < value && m_EnableSelectDeckL ) {
				m_SelectDeck = ( 0 < m_SelectDeck )? ( m_SelectDeck - 1 ) : 0;

				SetDispSelect();

				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
			}
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 入力(確認).
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateInputConfirm()
	{
		//-------------------------------------------------
		// cancel
		//-------------------------------------------------

		for( int i = (int)(eButton.CONFIRM_CANCEL); i <= (int)(eButton.CONFIRM_CANCEL); i++ ) {
			// Cancel on the confirm panel goes back to the select panel rather than closing the
			// window.
			if( m_InputEnable ) {
				if( m_Button[i].IsButton() ) {
					m_InputEnable = false;

					// Closes the confirm panel and rebuilds the select panel, which reads the
					// skill set and slot status again.
					SetDrawWaitEffect( eProcess.SELECT, true );
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if( m_Button[i].IsDown() ) {
					m_InputEnable = false;
					break;
				}
			}
		}

		//-------------------------------------------------
		// ok
		//-------------------------------------------------

		for( int i = (int)(eButton.CONFIRM_OK); i <= (int)(eButton.CONFIRM_OK); i++ ) {
			if( m_InputEnable ) {
				if( m_Button[i].IsButton() ) {
					m_InputEnable = false;

					// The chosen skill, item and use count are handed to the owner here, and the
					// window stays in CONFIRM. The owner then calls ChangeDispResult to show the
					// result panel.
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_DisciplineSkillID = m_SelectSkillID;
					m_Connect.m_ItemID = m_ItemID;
					m_Connect.m_UseItemNum = m_UseNum;

					Debug.Log( "OK confirm skill : input["+m_Connect.m_Input+"] item id["+m_ItemID+"] skill["+m_SelectSkillID+"] slot["+m_SelectSlot+"]" );
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if( m_Button[i].IsDown() ) {
					m_InputEnable = false;
					break;
				}
			}
		}

		//-------------------------------------------------
		// select_num_l/r
		//-------------------------------------------------

		for( int i = (int)(eButton.CONFIRM_SELECT_NUM_L); i <= (int)(eButton.CONFIRM_SELECT_NUM_L); i++ ) {
			// IsRepeat lets a held arrow step again and again. Decreasing is only allowed from 2
			// up, so the count never drops below 1 through this button.
			if( m_InputEnable && m_Button[i].IsRepeat() ) {
				if( 2 <= m_UseNum ) {
					m_InputEnable = false;

					AddUseItemNum( -1 );

					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				}
			}
		}

		for( int i = (int)(eButton.CONFIRM_SELECT_NUM_R); i <= (int)(eButton.CONFIRM_SELECT_NUM_R); i++ ) {
			if( m_InputEnable && m_Button[i].IsRepeat() ) {
				// The upper check uses the owned item count, while AddUseItemNum also limits the
				// value to the number of uses that stay within the skill's maximum.
				ConsumeItemData param = MonoSingleton<ConsumeItemInfo>.instance.GetData( m_ItemID );

				// For example, with 5 items and m_UseNum 5, nothing happens and input stays free.
				if( m_UseNum < param.HaveNum ) {
					m_InputEnable = false;

					AddUseItemNum( 1 );

					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				}
			}
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 入力(結果).
	/// </summary>
	//-------------------------------------------------------------------------
	void UpdateInputResult()
	{
		//-------------------------------------------------
		// ok
		//-------------------------------------------------

		for( int i = (int)(eButton.RESULT_OK); i <= (int)(eButton.RESULT_OK); i++ ) {
			// OK on the result panel closes the window and reports BACK_SCENE, just like cancel on
			// the select panel.
			if( m_InputEnable ) {
				if( m_Button[i].IsButton() ) {
					m_InputEnable = false;

					m_Connect.m_Condition = eCondition.BACK_SCENE;
					Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
					return;
				} else if( m_Button[i].IsDown() ) {
					m_InputEnable = false;
					break;
				}
			}
		}
	}

	//=========================================================================
	//　内部処理
	//=========================================================================

	//-------------------------------------------------------------------------
	/// <summary>
	/// ウェイトエフェクト描画.
	/// </summary>
	//-------------------------------------------------------------------------
	void SetDrawWaitEffect( eProcess nextProcess, bool changeProcess = false )
	{
		// The panel being left is marked so its close animation plays now and it is hidden when
		// the wait ends. Flags set by earlier calls that have not finished are played again.
		if( m_Process != eProcess.NULL ) {
			m_CancelProcessFlag[(int)m_Process] = true;
		}

		// Each marked panel plays animation 3 on its window sprite. m_AnimeSpriteIndex then points
		// at the last one, until the next panel's SetDisp method replaces it.
		for( int i = 0; i < (int)(eProcess.MAX); i++ ) {
			if( m_CancelProcessFlag[i] ) {
				switch( (eProcess)i )
				{
				case eProcess.SELECT:
					if( m_ProcessPlayAnimeEnd ) {
						m_AnimeSpriteIndex = (int)(eLayout.SELECT_SKILL_UP_WINDOW_02);
						m_Sprite[m_AnimeSpriteIndex].AnimPlay( 3 );
						m_Sprite[m_AnimeSpriteIndex].AnimSample();
					}
					break;
				case eProcess.CONFIRM:
					if( m_ProcessPlayAnimeEnd ) {
						m_AnimeSpriteIndex = (int)(eLayout.CONFIRM_SKILL_UP_WINDOW_02);
						m_Sprite[m_AnimeSpriteIndex].AnimPlay( 3 );
						m_Sprite[m_AnimeSpriteIndex].AnimSample();
					}
					break;
				case eProcess.RESULT:
					if( m_ProcessPlayAnimeEnd ) {
						m_AnimeSpriteIndex = (int)(eLayout.RESULT_SKILL_UP_WINDOW_02);
						m_Sprite[m_AnimeSpriteIndex].AnimPlay( 3 );
						m_Sprite[m_AnimeSpriteIndex].AnimSample();
					}
					break;
				}
			}
		}

		// The next panel is built and starts animating at once, so the outgoing and incoming
		// animations overlap during the wait. Each SetDisp method sets m_Process to its own state.
		switch( nextProcess )
		{
		case eProcess.SELECT:		SetDispSelect( changeProcess );		break;
		case eProcess.CONFIRM:		SetDispConfirm( changeProcess );	break;
		case eProcess.RESULT:		SetDispResult( changeProcess );		break;
		}

		// Replaces the process value those methods set, so UpdateWaitEffect, not the target
		// panel's input, runs until the timer ends.
		m_Process = eProcess.WAIT_EFFECT;
		m_NextProcess = nextProcess;
		m_ProcessTimer = 0.0f;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 選択表示.
	/// </summary>
	//-------------------------------------------------------------------------
	void SetDispSelect( bool changeProcess = false )
	{
		//-------------------------------------------------
		// inner_member
		//-------------------------------------------------

		ConsumeItemData itemData = MonoSingleton<ConsumeItemInfo>.instance.GetData( m_ItemID );
		// Gathers the item's effect and the three skills of the current set, works out which slots
		// the item applies to, and fills the select panel with that data.
		SkillInfoData[] skillData = new SkillInfoData[3];
		bool[] enableSkill = new bool[3];
		int skillSetMax = ( m_TagFlag ) ? MonoSingleton<UserData>.instance.TagDeckNum : MonoSingleton<UserData>.instance.DeckNum;

		// The left arrow is shown only above index 0, and the right arrow only below the last set.
		m_EnableSelectDeckL = ( 0 < m_SelectDeck )? true : false;
		m_EnableSelectDeckR = ( m_SelectDeck < skillSetMax - 1 )? true : false;

		// Reads each slot's skill from the chosen set. The tag flag picks the partner deck source.
		// The current and maximum discipline counts are kept for the confirm panel.
		for( int i = 0; i < 3; i++ ) {
			if( m_TagFlag ) {
				m_SkillID[i] = MonoSingleton<UserData>.instance.GetTagDeckSkillId( m_SelectDeck, i );
			} else {
				m_SkillID[i] = MonoSingleton<UserData>.instance.GetDeckSkillId( m_SelectDeck, i );
			}

			skillData[i] = MonoSingleton<SkillInfo>.instance.GetData( m_SkillID[i] );
			m_SkillDiscipline[i] = skillData[i].Discipline;
			m_SkillDisciplineMax[i] = skillData[i].MaxEnhanceLevel;

			// The item applies to skills of one skill range level, one attack attribute, or all
			// skills. For any effect not listed, enableSkill stays false and the slot is DISABLE.
			switch( itemData.ItemEffect )
			{
			case ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_LV0:		enableSkill[i] = ( skillData[i].SkillRange == (int)(BattleConst.eSkillRange.LV0) )? true : false;			break;
			case ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_LV1:		enableSkill[i] = ( skillData[i].SkillRange == (int)(BattleConst.eSkillRange.LV1) )? true : false;			break;
			case ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_LV2:		enableSkill[i] = ( skillData[i].SkillRange == (int)(BattleConst.eSkillRange.LV2) )? true : false;			break;
			case ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_LV3:		enableSkill[i] = ( skillData[i].SkillRange == (int)(BattleConst.eSkillRange.LV3) )? true : false;			break;
			case ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_LV4:		enableSkill[i] = ( skillData[i].SkillRange == (int)(BattleConst.eSkillRange.LV4) )? true : false;			break;
			case ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_LV5:		enableSkill[i] = ( skillData[i].SkillRange == (int)(BattleConst.eSkillRange.LV5) )? true : false;			break;
			case ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_STRIKE:	enableSkill[i] = ( skillData[i].AttackAttribute == BattleConst.eAttackAttribute.STRIKE )? true : false;		break;
			case ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_CHOKE:	enableSkill[i] = ( skillData[i].AttackAttribute == BattleConst.eAttackAttribute.CHOKE )? true : false;		break;
			case ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_FLIP:		enableSkill[i] = ( skillData[i].AttackAttribute == BattleConst.eAttackAttribute.FLIP )? true : false;		break;
			case ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_ALL:		enableSkill[i] = true;																						break;
			}

			if( enableSkill[i] ) {
				// A fitting skill that cannot take even one more use is OVER_COUNT. For example,
				// discipline 8, item value 3 and max 10 give 11 > 10. Such a plate stays
				// selectable so the confirm panel can show the warning.
				if( ( m_SkillDiscipline[i] + itemData.Value ) > m_SkillDisciplineMax[i] ) {
					m_SkillUseEnable[i] = eUseEnable.OVER_COUNT;
				} else {
					m_SkillUseEnable[i] = eUseEnable.ENABLE;
				}
			} else {
				m_SkillUseEnable[i] = eUseEnable.DISABLE;
			}
		}

		//-------------------------------------------------
		// disp
		//-------------------------------------------------

		for( int i = (int)(eSprite.SELECT_SKILL_UP_WINDOW_01); i <= (int)(eSprite.SELECT_TEXT_SKILL_SET_02); i++ ) {
			m_Sprite[i].gameObject.SetActive(true);
		}

		// The open animation plays only when this is called for a panel change. A skill-set change
		// refreshes the contents without animating.
		if( changeProcess && m_ProcessPlayAnimeStart ) {
			m_AnimeSpriteIndex = (int)(eLayout.SELECT_SKILL_UP_WINDOW_02);
			m_Sprite[m_AnimeSpriteIndex].AnimPlay( 0 );
			m_Sprite[m_AnimeSpriteIndex].AnimSample();
		}

		for( int i = (int)(eButton.SELECT_CANCEL); i <= (int)(eButton.SELECT_PLATE_SKILL_03); i++ ) {
			m_Button[i].SetVisible( true );
		}

		// The skill-set arrows follow the flags worked out above.
		m_Button[(int)(eButton.SELECT_SKILL_SET_LEFT)].SetVisible( m_EnableSelectDeckL );
		m_Button[(int)(eButton.SELECT_SKILL_SET_RIGHT)].SetVisible( m_EnableSelectDeckR );
		// Plates the item does not apply to are shown but disabled. ClearDrawSelect removes the
		// disabled state when the panel closes.
		m_Button[(int)(eButton.SELECT_PLATE_SKILL_01)].SetDisable( !enableSkill[0] ? true : false, false );
		m_Button[(int)(eButton.SELECT_PLATE_SKILL_02)].SetDisable( !enableSkill[1] ? true : false, false );
		m_Button[(int)(eButton.SELECT_PLATE_SKILL_03)].SetDisable( !enableSkill[2] ? true : false, false );

		for( int i = (int)(eText.DECK_SKILL_NAME_1); i <= (int)(eText.DECK_SKILL_COUNT_3); i++ ) {
			m_Text[i].gameObject.SetActive(true);
		}

		// Rows for slots the item does not apply to are drawn in a darker, partly transparent
		// grey.
		Color colNotGray = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		Color colGray = new Color(0.6f, 0.6f, 0.6f, 0.6f);

		for( int i = 0; i < 3; i++ ) {
			int damage = GetDamage( m_SkillID[i] );
			int baseCount = skillData[i].DefaultCount;
			int addBaseCount = skillData[i].BaseAddCount;
			int totalCount = baseCount + addBaseCount;
			// Use-count text is the total base count joined to a "＋" bonus when AddCount is 1 or
			// more. For example, DefaultCount 2, BaseAddCount 1 and AddCount 2 give "3＋2", while
			// AddCount 0 gives "3".
			string totalAddAtk = ( ( skillData[i].AddCount >= 1 ) ? "＋" + ( skillData[i].AddCount ) : string.Empty );					
			string skillLv = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, skillData[i].SkillRange );
			string skillDamage = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage );
			// Discipline text is shown only when Discipline is 0 or more, with a leading space.
			// Otherwise the field is empty.
			string skillDisc = ( skillData[i].Discipline >= 0 ) ?
				" " + MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, skillData[i].Discipline ) : string.Empty;
			string skillUse = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, (totalCount + totalAddAtk) );

			m_Text[(int)(eText.DECK_SKILL_NAME_1)+i].SetText( skillData[i].SkillName );
			m_Text[(int)(eText.DECK_SKILL_LEVEL_1)+i].SetText( skillLv );
			m_Text[(int)(eText.DECK_SKILL_DAMAGE_1)+i].SetText( skillDamage );
			m_Text[(int)(eText.DECK_SKILL_DISCIPLINE_1)+i].SetText( skillDisc );
			m_Text[(int)(eText.DECK_SKILL_COUNT_1)+i].SetText( skillUse );

			m_Text[(int)(eText.DECK_SKILL_NAME_1)+i].gameObject.GetComponent<Renderer>().material.color = enableSkill[i] ? colNotGray : colGray;
			m_Text[(int)(eText.DECK_SKILL_LEVEL_1)+i].gameObject.GetComponent<Renderer>().material.color = enableSkill[i] ? colNotGray : colGray;
			m_Text[(int)(eText.DECK_SKILL_DAMAGE_1)+i].gameObject.GetComponent<Renderer>().material.color = enableSkill[i] ? colNotGray : colGray;
			m_Text[(int)(eText.DECK_SKILL_DISCIPLINE_1)+i].gameObject.GetComponent<Renderer>().material.color = enableSkill[i] ? colNotGray : colGray;
			m_Text[(int)(eText.DECK_SKILL_COUNT_1)+i].gameObject.GetComponent<Renderer>().material.color = enableSkill[i] ? colNotGray : colGray;

			// 長い場合は小さく表示
			const int readSkillName = 18;

			// Names up to 18 characters keep full width. Longer names shrink by 0.035 per extra
			// character; for example, 24 characters give 1 − 6 × 0.035 = 0.79.
			if (skillData[i].SkillName.Length <= readSkillName) {
				m_Text[(int)(eText.DECK_SKILL_NAME_1)+i].transform.localScale = Vector3.one;
			}
			else {
				float skillNameX = 1.00f - ((skillData[i].SkillName.Length - readSkillName) * 0.035f);
				m_Text[(int)(eText.DECK_SKILL_NAME_1)+i].transform.localScale = new Vector3(skillNameX, 1.0f, 1.0f);
			}
		}

		for( int i = (int)(eNumber.SKILL_SET); i <= (int)(eNumber.SKILL_SET); i++ ) {
			m_Number[i].SetVisible( true );
		}

		{
			// Shown one-based, so set index 0 is displayed as 1.
			int num = m_SelectDeck + 1;
			m_Number[(int)(eNumber.SKILL_SET)].ChangeDisp( num );
		}

		for( int i = (int)(eIcon.SELECT_SKILL_01); i <= (int)(eIcon.SELECT_SKILL_03); i++ ) {
			m_Icon[i].SetVisible( true );
		}

		for( int i = (int)(eIcon.SELECT_SKILL_01); i <= (int)(eIcon.SELECT_SKILL_03); i++ ) {
			int skillNo = i - (int)(eIcon.SELECT_SKILL_01);
			m_Icon[i].ChangeDisp( (int)skillData[skillNo].AttackAttribute );
		}

		// Setting SELECT here matters for skill-set changes. During a panel change
		// SetDrawWaitEffect replaces it with WAIT_EFFECT afterwards.
		m_Process = eProcess.SELECT;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 確認表示.
	/// </summary>
	//-------------------------------------------------------------------------
	void SetDispConfirm( bool changeProcess = false )
	{
		//-------------------------------------------------
		// inner_member
		//-------------------------------------------------

		ConsumeItemData itemData = MonoSingleton<ConsumeItemInfo>.instance.GetData( m_ItemID );
		// Builds the confirm panel for the chosen slot. Row 1 shows the skill now, row 2 the
		// preview after using items, and there is an item area with the use count.
		SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData( m_SelectSkillID );

		// The discipline after one use: for example, current 4 and item value 2 give 6.
		// AddUseItemNum then replaces the row 2 figures with the chosen count.
		m_SelectSkillCount = m_SkillDiscipline[m_SelectSlot] + itemData.Value;
		// Reuses the status from SetDispSelect, so the select panel must have run for the same set
		// before this.
		bool overCount = ( m_SkillUseEnable[m_SelectSlot] == eUseEnable.OVER_COUNT )? true : false;

		//-------------------------------------------------
		// disp
		//-------------------------------------------------

		for( int i = (int)(eSprite.CONFIRM_SKILL_UP_WINDOW_01); i <= (int)(eSprite.CONFIRM_PLATE_SKILL_02); i++ ) {
			m_Sprite[i].gameObject.SetActive(true);
		}

		int itemIconSpriteIndex = (int)(eLayout.CONFIRM_ITEM_ICON);
		int itemIconLayoutIndex = (int)(eLayout.CONFIRM_ITEM_ICON);
		string itemIconPath = MenuCommon.GetConsumeItemIconTexturePath( m_ItemID );
		// The item icon texture is loaded by path from the item ID and drawn from the texture
		// origin at the layout's width and height.
		Rect spriteReckZero = new Rect( 0, 0, m_SpriteInit[itemIconLayoutIndex].m_Rect.width, m_SpriteInit[itemIconLayoutIndex].m_Rect.height );
		
		m_Sprite[itemIconSpriteIndex].ChangeSpriteTexture( itemIconPath, spriteReckZero, false );

		if( changeProcess && m_ProcessPlayAnimeStart ) {
			m_AnimeSpriteIndex = (int)(eLayout.CONFIRM_SKILL_UP_WINDOW_02);
			m_Sprite[m_AnimeSpriteIndex].AnimPlay( 0 );
			m_Sprite[m_AnimeSpriteIndex].AnimSample();
		}

		for( int i = (int)(eButton.CONFIRM_CANCEL); i <= (int)(eButton.CONFIRM_OK); i++ ) {
			m_Button[i].SetVisible( true );
		}

		// OK is hidden when even one use would exceed the maximum, so the item cannot be confirmed
		// in that case.
		m_Button[(int)(eButton.CONFIRM_OK)].SetVisible(( overCount )? false : true );

		for( int i = (int)(eText.CONFIRM_SKILL_NAME_01); i <= (int)(eText.CONFIRM_WARNING); i++ ) {
			m_Text[i].gameObject.SetActive(true);
		}

		// damage1 uses −1, the same default GetDamage passes when called with one argument.
		// damage2 passes the after-one-use discipline so the two rows can be compared.
		int damage1 = GetDamage( m_SkillID[m_SelectSlot], -1 );
		int damage2 = GetDamage( m_SkillID[m_SelectSlot], m_SelectSkillCount );
		int baseCount = skillData.DefaultCount;
		int addBaseCount = skillData.BaseAddCount;
		int totalCount = baseCount + addBaseCount;
		string totalAddAtk = ( ( skillData.AddCount >= 1 ) ? "＋" + ( skillData.AddCount ) : string.Empty );
		
		string skillLv = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, skillData.SkillRange );
		string skillDamage1 = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage1 );
		string skillDamage2 = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage2 );
		string skillDisc1 = ( skillData.Discipline >= 0 ) ?
			" " + MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, skillData.Discipline ) : string.Empty;
		// Row 2's discipline shows the after-one-use count, but only when the skill's current
		// Discipline is 0 or more.
		string skillDisc2 = ( skillData.Discipline >= 0 ) ?
			" " + MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, m_SelectSkillCount ) : string.Empty;
		string skillUse = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, (totalCount + totalAddAtk) );

		m_Text[(int)(eText.CONFIRM_SKILL_NAME_01)].SetText( skillData.SkillName );
		m_Text[(int)(eText.CONFIRM_SKILL_LEVEL_01)].SetText( skillLv );
		m_Text[(int)(eText.CONFIRM_SKILL_DAMAGE_01)].SetText( skillDamage1 );
		m_Text[(int)(eText.CONFIRM_SKILL_DISCIPLINE_01)].SetText( skillDisc1 );
		m_Text[(int)(eText.CONFIRM_SKILL_USE_01)].SetText( skillUse );
		m_Text[(int)(eText.CONFIRM_SKILL_NAME_02)].SetText( skillData.SkillName );
		m_Text[(int)(eText.CONFIRM_SKILL_LEVEL_02)].SetText( skillLv );
		m_Text[(int)(eText.CONFIRM_SKILL_DAMAGE_02)].SetText( skillDamage2 );
		m_Text[(int)(eText.CONFIRM_SKILL_DISCIPLINE_02)].SetText( skillDisc2 );
		m_Text[(int)(eText.CONFIRM_SKILL_USE_02)].SetText( skillUse );

		// 長い場合は小さく表示
		const int readSkillName = 18;

		if (skillData.SkillName.Length <= readSkillName) {
			m_Text[(int)(eText.CONFIRM_SKILL_NAME_01)].transform.localScale = Vector3.one;
			m_Text[(int)(eText.CONFIRM_SKILL_NAME_02)].transform.localScale = Vector3.one;
		}
		else {
			float skillNameX = 1.00f - ((skillData.SkillName.Length - readSkillName) * 0.035f);
			m_Text[(int)(eText.CONFIRM_SKILL_NAME_01)].transform.localScale = new Vector3(skillNameX, 1.0f, 1.0f);
			m_Text[(int)(eText.CONFIRM_SKILL_NAME_02)].transform.localScale = new Vector3(skillNameX, 1.0f, 1.0f);
		}

		string itemName = itemData.Name;
		string haveItemNum = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WSCUI_TEXT_HAVE_COUNT ) + itemData.HaveNum;
		string xNum = "X";

		m_Text[(int)(eText.CONFIRM_ITEM_NAME)].SetText( itemName );
		m_Text[(int)(eText.CONFIRM_ITEM_HAVE_NUM)].SetText( haveItemNum );
		m_Text[(int)(eText.CONFIRM_ITEM_NUMBER_X)].SetText( xNum );
		
		// For an over-limit skill, row 2 turns red and a warning with the skill's maximum is
		// centred under the plates. Otherwise row 2 goes back to white and the warning is cleared,
		// since these texts keep their colour between openings.
		if( overCount )
		{
			Color colChange = new Color(1.0f, 0.0f, 0.0f, 1.0f);

			m_Text[(int)(eText.CONFIRM_SKILL_NAME_02)].gameObject.GetComponent<Renderer>().material.color = colChange;
			m_Text[(int)(eText.CONFIRM_SKILL_LEVEL_02)].gameObject.GetComponent<Renderer>().material.color = colChange;
			m_Text[(int)(eText.CONFIRM_SKILL_DAMAGE_02)].gameObject.GetComponent<Renderer>().material.color = colChange;
			m_Text[(int)(eText.CONFIRM_SKILL_DISCIPLINE_02)].gameObject.GetComponent<Renderer>().material.color = colChange;
			m_Text[(int)(eText.CONFIRM_SKILL_USE_02)].gameObject.GetComponent<Renderer>().material.color = colChange;

			// The warning text takes the slot's maximum discipline as its value.
			string warning = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.WSDI_MESSAGE_NOT_UP_SKILL_DISCIPLINE, m_SkillDisciplineMax[m_SelectSlot] );
			m_Text[(int)(eText.CONFIRM_WARNING)].SetText( warning );
			m_Text[(int)(eText.CONFIRM_WARNING)].SetAnchor( TextAnchor.MiddleCenter );
		}
		else
		{
			Color colOriginal = new Color(1.0f, 1.0f, 1.0f, 1.0f);

			m_Text[(int)(eText.CONFIRM_SKILL_NAME_02)].gameObject.GetComponent<Renderer>().material.color = colOriginal;
			m_Text[(int)(eText.CONFIRM_SKILL_LEVEL_02)].gameObject.GetComponent<Renderer>().material.color = colOriginal;
			m_Text[(int)(eText.CONFIRM_SKILL_DAMAGE_02)].gameObject.GetComponent<Renderer>().material.color = colOriginal;
			m_Text[(int)(eText.CONFIRM_SKILL_DISCIPLINE_02)].gameObject.GetComponent<Renderer>().material.color = colOriginal;
			m_Text[(int)(eText.CONFIRM_SKILL_USE_02)].gameObject.GetComponent<Renderer>().material.color = colOriginal;

			m_Text[(int)(eText.CONFIRM_WARNING)].SetText( string.Empty );
		}

		for( int i = (int)(eIcon.CONFIRM_SKILL_01); i <= (int)(eIcon.CONFIRM_SKILL_02); i++ ) {
			m_Icon[i].ChangeDisp( (int)skillData.AttackAttribute );
			m_Icon[i].SetVisible( true );
		}

		for( int i = (int)(eIcon.CONFIRM_ARROW); i <= (int)(eIcon.CONFIRM_ARROW); i++ ) {
			m_Icon[i].SetVisible( true );
			m_Icon[i].StartAnime( 0.125f );
		}

		// Called with 0 to check limits and draw the current m_UseNum without changing it. It also
		// shows or hides the use-count arrows, the X mark and the number.
		AddUseItemNum();

		// Replaced by WAIT_EFFECT when called from SetDrawWaitEffect; UpdateWaitEffect restores
		// CONFIRM when the wait ends.
		m_Process = eProcess.CONFIRM;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 結果表示.
	/// </summary>
	//-------------------------------------------------------------------------
	void SetDispResult( bool changeProcess = false )
	{
		//-------------------------------------------------
		// inner_member
		//-------------------------------------------------

		SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData( m_SelectSkillID );

		//-------------------------------------------------
		// disp
		//-------------------------------------------------

		for( int i = (int)(eSprite.RESULT_SKILL_UP_WINDOW_01); i <= (int)(eSprite.RESULT_PLATE_SKILL_01); i++ ) {
			// The result panel shows one row for the trained skill. It is read from SkillInfo at
			// this moment, with the default −1 discipline for damage, so it reflects whatever
			// SkillInfo holds now.
			m_Sprite[i].gameObject.SetActive(true);
		}

		if( changeProcess && m_ProcessPlayAnimeStart ) {
			m_AnimeSpriteIndex = (int)(eLayout.RESULT_SKILL_UP_WINDOW_02);
			m_Sprite[m_AnimeSpriteIndex].AnimPlay( 0 );
			m_Sprite[m_AnimeSpriteIndex].AnimSample();
		}

		for( int i = (int)(eButton.RESULT_OK); i <= (int)(eButton.RESULT_OK); i++ ) {
			m_Button[i].SetVisible( true );
		}

		for( int i = (int)(eText.RESULT_SKILL_NAME_01); i <= (int)(eText.RESULT_SKILL_USE_01); i++ ) {
			m_Text[i].gameObject.SetActive(true);
		}

		// Unlike the confirm panel, this uses m_SelectSkillID directly. The select handler set it
		// from m_SkillID[m_SelectSlot], so both name the same skill.
		int damage = GetDamage( m_SelectSkillID, -1 );
		int baseCount = skillData.DefaultCount;
		int addBaseCount = skillData.BaseAddCount;
		int totalCount = baseCount + addBaseCount;
		string totalAddAtk = ( ( skillData.AddCount >= 1 ) ? "＋" + ( skillData.AddCount ) : string.Empty );
		
		string skillLv = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, skillData.SkillRange );
		string skillDamage = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage );
		string skillDisc = ( skillData.Discipline >= 0 ) ?
			" " + MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, skillData.Discipline ) : string.Empty;
		string skillUse = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, (totalCount + totalAddAtk) );

		m_Text[(int)(eText.RESULT_SKILL_NAME_01)].SetText( skillData.SkillName );
		m_Text[(int)(eText.RESULT_SKILL_LEVEL_01)].SetText( skillLv );
		m_Text[(int)(eText.RESULT_SKILL_DAMAGE_01)].SetText( skillDamage );
		m_Text[(int)(eText.RESULT_SKILL_DISCIPLINE_01)].SetText( skillDisc );
		m_Text[(int)(eText.RESULT_SKILL_USE_01)].SetText( skillUse );

		// 長い場合は小さく表示
		const int readSkillName = 18;

		if (skillData.SkillName.Length <= readSkillName) {
			m_Text[(int)(eText.RESULT_SKILL_NAME_01)].transform.localScale = Vector3.one;
		}
		else {
			float skillNameX = 1.00f - ((skillData.SkillName.Length - readSkillName) * 0.035f);
			m_Text[(int)(eText.RESULT_SKILL_NAME_01)].transform.localScale = new Vector3(skillNameX, 1.0f, 1.0f);
		}

		for( int i = (int)(eIcon.RESULT_SKILL_01); i <= (int)(eIcon.RESULT_SKILL_01); i++ ) {
			m_Icon[i].ChangeDisp( (int)skillData.AttackAttribute );
			m_Icon[i].SetVisible( true );
		}

		// Replaced by WAIT_EFFECT when called from SetDrawWaitEffect, and restored when the wait
		// ends.
		m_Process = eProcess.RESULT;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 描画クリア(選択).
	/// </summary>
	//-------------------------------------------------------------------------
	void ClearDrawSelect()
	{
		// Hides the select panel's sprites, buttons, texts, number and icons.
		for( int i = (int)(eSprite.SELECT_SKILL_UP_WINDOW_01); i <= (int)(eSprite.SELECT_TEXT_SKILL_SET_02); i++ ) {
			m_Sprite[i].gameObject.SetActive(false);
		}

		for( int i = (int)(eButton.SELECT_CANCEL); i <= (int)(eButton.SELECT_SKILL_SET_RIGHT); i++ ) {
			// Removing the disabled state before hiding lets the next SetDispSelect start from
			// enabled plates and decide again.
			m_Button[i].SetDisable( false, false );
			m_Button[i].SetVisible( false );
		}

		for( int i = (int)(eText.DECK_SKILL_NAME_1); i <= (int)(eText.DECK_SKILL_COUNT_3); i++ ) {
			m_Text[i].gameObject.SetActive(false);
		}

		for( int i = (int)(eNumber.SKILL_SET); i <= (int)(eNumber.SKILL_SET); i++ ) {
			m_Number[i].SetVisible( false );
		}

		for( int i = (int)(eIcon.SELECT_SKILL_01); i <= (int)(eIcon.SELECT_SKILL_03); i++ ) {
			m_Icon[i].SetVisible( false );
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 描画クリア(確認).
	/// </summary>
	//-------------------------------------------------------------------------
	void ClearDrawConfirm()
	{
		// Hides the confirm panel, including both use-count arrows, the use-count number and the
		// arrow icon.
		for( int i = (int)(eSprite.CONFIRM_SKILL_UP_WINDOW_01); i <= (int)(eSprite.CONFIRM_PLATE_SKILL_02); i++ ) {
			m_Sprite[i].gameObject.SetActive(false);
		}

		for( int i = (int)(eButton.CONFIRM_CANCEL); i <= (int)(eButton.CONFIRM_SELECT_NUM_R); i++ ) {
			m_Button[i].SetVisible( false );
		}

		for( int i = (int)(eText.CONFIRM_SKILL_NAME_01); i <= (int)(eText.CONFIRM_WARNING); i++ ) {
			m_Text[i].gameObject.SetActive(false);
		}

		for( int i = (int)(eNumber.CONFIRM_USE_NUM); i <= (int)(eNumber.CONFIRM_USE_NUM); i++ ) {
			m_Number[i].SetVisible( false );
		}

		for( int i = (int)(eIcon.CONFIRM_SKILL_01); i <= (int)(eIcon.CONFIRM_SKILL_02); i++ ) {
			m_Icon[i].SetVisible( false );
		}

		for( int i = (int)(eIcon.CONFIRM_ARROW); i <= (int)(eIcon.CONFIRM_ARROW); i++ ) {
			m_Icon[i].SetVisible( false );
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 描画クリア(結果).
	/// </summary>
	//-------------------------------------------------------------------------
	void ClearDrawResult()
	{
		// Hides the result panel's sprites, OK button, texts and icon.
		for( int i = (int)(eSprite.RESULT_SKILL_UP_WINDOW_01); i <= (int)(eSprite.RESULT_PLATE_SKILL_01); i++ ) {
			m_Sprite[i].gameObject.SetActive(false);
		}

		for( int i = (int)(eButton.RESULT_OK); i <= (int)(eButton.RESULT_OK); i++ ) {
			m_Button[i].SetVisible( false );
		}

		for( int i = (int)(eText.RESULT_SKILL_NAME_01); i <= (int)(eText.RESULT_SKILL_USE_01); i++ ) {
			m_Text[i].gameObject.SetActive(false);
		}

		for( int i = (int)(eIcon.RESULT_SKILL_01); i <= (int)(eIcon.RESULT_SKILL_01); i++ ) {
			m_Icon[i].SetVisible( false );
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 全表示.
	/// </summary>
	//-------------------------------------------------------------------------
	void SetDisp()
	{
		// Shows every sprite, button, text and icon at once. Numbers are not included in these
		// loops.
		for( int i = 0; i < (int)(eSprite.MAX); i++ ) {
			m_Sprite[i].gameObject.SetActive(true);
		}

		for( int i = 0; i < (int)(eButton.MAX); i++ ) {
			m_Button[i].SetVisible( true );
		}

		for( int i = 0; i < (int)(eText.MAX); i++ ) {
			m_Text[i].gameObject.SetActive(true);
		}

		for( int i = 0; i < (int)(eIcon.MAX); i++ ) {
			m_Icon[i].SetVisible( true );
		}
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// クリア
	/// </summary>
	//-------------------------------------------------------------------------
	void ClearDraw()
	{
		// Hides every sprite, button, text and icon, including BG. m_Number is not touched here;
		// both numbers are children of panel sprites that this deactivates.
		for( int i = 0; i < (int)(eSprite.MAX); i++ ) {
			m_Sprite[i].gameObject.SetActive( false );
		}

		for( int i = 0; i < (int)(eButton.MAX); i++ ) {
			m_Button[i].SetVisible( false );
		}

		for( int i = 0; i < (int)(eText.MAX); i++ ) {
			m_Text[i].gameObject.SetActive(false);
		}

		for( int i = 0; i < (int)(eIcon.MAX); i++ ) {
			m_Icon[i].SetVisible( false );
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// ダメージ取得.
	/// </summary>
	//-------------------------------------------------------------------------
	int GetDamage( int skillID, int discipline = -1 )
	{
		// Works out the damage figure for a skill using either the partner's or the main
		// character's data from UserData, with the damage condition chosen in Init and the given
		// discipline.
		float damage = 0;
		if (m_TagFlag) {
			damage = BattleConst.GetDamage( skillID,
				MonoSingleton<UserData>.instance.TagStyle, true,
				MonoSingleton<UserData>.instance.TagLevel,
				MonoSingleton<UserData>.instance.TagAttackUpRateFullPoint,
				MonoSingleton<UserData>.instance.TagCombinationUpSkillId,
				MonoSingleton<UserData>.instance.TagCombinationUpSkillNum,
				MonoSingleton<UserData>.instance.TagCombinationUpSkillAttack,
				MonoSingleton<UserData>.instance.TagHurtCategory,
				m_DamageCond, 0, discipline, BattleConst.eMemberType.PARTNER,
				MonoSingleton<UserData>.instance.TagBonusTechnicPoint );
		} else {
			damage = BattleConst.GetDamage( skillID,
				MonoSingleton<UserData>.instance.Style, true,
				MonoSingleton<UserData>.instance.level,
				MonoSingleton<UserData>.instance.AttackUpRateFullPoint,
				MonoSingleton<UserData>.instance.CombinationUpSkillId,
				MonoSingleton<UserData>.instance.CombinationUpSkillNum,
				MonoSingleton<UserData>.instance.CombinationUpSkillAttack,
				MonoSingleton<UserData>.instance.HurtCategory,
				m_DamageCond, 0, discipline, BattleConst.eMemberType.MAIN, 0 );
		}
		// The cast truncates toward zero, so 123.9 is shown as 123.
		return (int)damage;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 使用数追加.
	/// </summary>
	//-------------------------------------------------------------------------
	void AddUseItemNum( int add = 0 )
	{
		//-------------------------------------------------
		// inner_member
		//-------------------------------------------------

		bool overCount = ( m_SkillUseEnable[m_SelectSlot] == eUseEnable.OVER_COUNT )? true : false;

		// An over-limit skill gets no count controls: both arrows, the X mark and the number are
		// hidden, and m_UseNum is left unchanged.
		if( overCount ) {
			m_EnableSelectUseL = false;
			m_EnableSelectUseR = false;

			m_Button[(int)(eButton.CONFIRM_SELECT_NUM_L)].SetVisible( false );
			m_Button[(int)(eButton.CONFIRM_SELECT_NUM_R)].SetVisible( false );

			m_Text[(int)(eText.CONFIRM_ITEM_NUMBER_X)].gameObject.SetActive( false );

			m_Number[(int)(eNumber.CONFIRM_USE_NUM)].SetVisible( false );
			return;
		}

		ConsumeItemData itemData = MonoSingleton<ConsumeItemInfo>.instance.GetData( m_ItemID );
		SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData( m_SelectSkillID );

		m_EnableSelectUseL = true;
		m_EnableSelectUseR = true;

		m_UseNum += add;

		//-------------------------------------------------
		// count_num
		//-------------------------------------------------

		int skillMaxNum = 0;
		// skillMaxNum becomes the largest use count from 1 to HaveNum that keeps Discipline +
		// Value × count within MaxEnhanceLevel. For example, discipline 4, value 2, max 10 and 5
		// items give 6, 8, 10, then 12 breaks, so the result is 3. With no items, it stays 0.
		int skillNum = skillData.Discipline;

		for( int i = 1; i <= itemData.HaveNum; i++ ) {
			int num = skillNum + itemData.Value * i;

			if( num > skillData.MaxEnhanceLevel ) {
				break;
			}

			skillMaxNum = i;
		}

		//-------------------------------------------------
		// update_num
		//-------------------------------------------------

		if( m_UseNum <= 1 ) {

			// The lower limit is applied first, so the count is at least 1 and the left arrow
			// hides at 1.
			m_UseNum = 1;
			m_EnableSelectUseL = false;
		}

		// The upper limit is applied second, so when skillMaxNum is 0 the count ends at 0 with
		// both arrows hidden. At the limit, the right arrow is hidden.
		if( m_UseNum >= skillMaxNum ) {
			m_UseNum = skillMaxNum;
			m_EnableSelectUseR = false;
		}

		//-------------------------------------------------
		// disp
		//-------------------------------------------------

		m_Button[(int)(eButton.CONFIRM_SELECT_NUM_L)].SetVisible( m_EnableSelectUseL );
		m_Button[(int)(eButton.CONFIRM_SELECT_NUM_R)].SetVisible( m_EnableSelectUseR );

		m_Text[(int)(eText.CONFIRM_ITEM_NUMBER_X)].gameObject.SetActive( true );

		{
			// Previews row 2 for the chosen count. For example, discipline 4, value 2 and 3 uses
			// give 10, which is passed to GetDamage and the discipline text.
			int plusNum = skillData.Discipline + itemData.Value * m_UseNum;
			int damage = GetDamage( m_SkillID[m_SelectSlot], plusNum );
			string skillDamage = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage );
			string skillDisc = ( skillData.Discipline >= 0 ) ?
				" " + MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, plusNum ) : string.Empty;

			m_Text[(int)(eText.CONFIRM_SKILL_DAMAGE_02)].SetText( skillDamage );
			m_Text[(int)(eText.CONFIRM_SKILL_DISCIPLINE_02)].SetText( skillDisc );
		}

		int index;

		index = (int)(eNumber.CONFIRM_USE_NUM);
		m_Number[index].SetVisible( true );
		// The number display shows the clamped count, so it always matches the m_UseNum that OK
		// sends to the owner.
		m_Number[(int)(eNumber.CONFIRM_USE_NUM)].ChangeDisp( m_UseNum );
	}
}
