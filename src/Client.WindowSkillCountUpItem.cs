/*
 * Runs a popup window in which the player uses a consumable item to raise the use count of one
 * skill from a deck of three, picks how many items to spend, and then sees the result. Init builds
 * every sprite, button, text, number and icon once, and parents each screen's pieces under that
 * screen's middle window sprite. Open, Close and ChangeDispResult then move a process state
 * machine that Update advances each frame. Every screen switch goes through SetDrawWaitEffect: it
 * plays the old screen's closing animation, draws the new screen, and waits 0.2 s in WAIT_EFFECT
 * before hiding the old pieces. A parent calls UpdateInput each frame and reads the outcome from
 * the ConnectData returned by GetConnectData, which each UpdateInput call clears first.
 */
using UnityEngine;

/// <summary>
/// Awake must run before Init, because Awake allocates the per-slot arrays, the cancel flags,
/// m_Connect and the GUI and BTN parent objects that Init and every display method index into.
/// </summary>
public class WindowSkillCountUpItem : MonoBehaviour{
//============================================================================
//
// テーブル参照以外の定数
//
//============================================================================
	// デッキのスキル数
	private const int DECK_SKILL_NUM = 3;

	// ボタン
    private enum eButton{
		/// <summary>
		/// Button indices also fix the order in which Init takes consecutive entries from the
		/// button sprite layout (see listindex3), so inserting or reordering a value shifts every
		/// later button's sprites.
		/// </summary>
		SELECT_CANCEL			= 0,
		/// <summary>
		/// The three plate buttons map to deck slots 0-2 by subtracting 1, both in Init's label
		/// positions and in UpdateInputSelect.
		/// </summary>
		SELECT_PLATE_SKILL_01	,
		SELECT_PLATE_SKILL_02	,
		SELECT_PLATE_SKILL_03	,
		SELECT_SKILL_SET_LEFT	,
		SELECT_SKILL_SET_RIGHT	,
		CONFIRM_CANCEL			,
		CONFIRM_OK				,
		CONFIRM_SELECT_NUM_L	,
		CONFIRM_SELECT_NUM_R	,
		RESULT_OK				,
        /// <summary>
        /// MAX sizes m_Button and must equal the number of entries in Init's listindex3 array,
        /// which is 11.
        /// </summary>
        MAX						,
		NULL					= -1,
	};

	// 条件
	public enum eCondition{
		/// <summary>
		/// BACK_SCENE is set when the window is closed from the select or result screen,
		/// CHANGE_PROCESS when a wait effect finishes, and INPUT_BUTTON when OK is pressed on the
		/// confirm screen.
		/// </summary>
		BACK_SCENE				= 0,
		CHANGE_PROCESS			,
		INPUT_BUTTON			,
		MAX						,
		NULL					= -1,
	};

	// アイコン
    private enum eIcon{
		/// <summary>
		/// Icon order matches the ICON_* entries of eLayout, so Init maps icon i to layout
		/// ICON_SELECT_SKILL_01 + i; for example, CONFIRM_ARROW (6) maps to 25 + 6 = 31,
		/// ICON_CONFIRM_ARROW.
		/// </summary>
		SELECT_SKILL_01			= 0,
		SELECT_SKILL_02			,
		SELECT_SKILL_03			,
		CONFIRM_SKILL_01		,
		CONFIRM_SKILL_02		,
		RESULT_SKILL_01			,
		/// <summary>
		/// CONFIRM_ARROW is built from the arrow sprite layout; the six values before it use the
		/// skill-type sprite layout.
		/// </summary>
		CONFIRM_ARROW			,
		MAX						,
		NULL					= -1,
	};

	// 入力
    public enum eInput{
		CANCEL	= 0,
		OK		,
		MAX		,
		NULL	= -1,
	};

	// 画像レイアウト
	private enum eLayout{
		/// <summary>
		/// START and BG are both 0, so BG through RESULT_PLATE_SKILL_01 (0-20) carry the same
		/// values as eSprite, and Init indexes m_SpriteInit with sprite indices directly; the
		/// entries after that (21-31) hold the plate textures, number anchors and icon anchors.
		/// </summary>
		START				= 0,
		BG					= 0,
		SELECT_SKILL_UP_WINDOW_01,
		SELECT_SKILL_UP_WINDOW_02,
		SELECT_SKILL_UP_WINDOW_03,
		SELECT_TEXT_01				,
		SELECT_TEXT_02				,
		FRAME_SKILL_SET				,
		SELECT_TEXT_SKILL_SET_01	,
		SELECT_TEXT_SKILL_SET_02	,
		CONFIRM_SKILL_UP_WINDOW_01,
		CONFIRM_SKILL_UP_WINDOW_02,
		CONFIRM_SKILL_UP_WINDOW_03,
		CONFIRM_TEXT_01				,
		CONFIRM_ITEM_ICON			,
		CONFIRM_PLATE_SKILL_01		,
		CONFIRM_PLATE_SKILL_02		,
		RESULT_SKILL_UP_WINDOW_01,
		RESULT_SKILL_UP_WINDOW_02,
		RESULT_SKILL_UP_WINDOW_03,
		RESULT_TEXT_01				,
		RESULT_PLATE_SKILL_01		,
		/// <summary>
		/// The OFF and ON entries are not turned into sprites; Init copies them onto the inactive,
		/// active and disabled sprites of a single plate button.
		/// </summary>
		LAYOUT_SELECT_PLATE_SKILL_OFF,
		LAYOUT_SELECT_PLATE_SKILL_ON,
		/// <summary>
		/// The number anchors sit at 23 and 24, and Init reaches them as NUMBER_SKILL_SET + eNumber
		/// value.
		/// </summary>
		NUMBER_SKILL_SET			,
		NUMBER_CONFIRM_USE_NUM		,
		ICON_SELECT_SKILL_01		,
		ICON_SELECT_SKILL_02		,
		ICON_SELECT_SKILL_03		,
		ICON_CONFIRM_SKILL_01		,
		ICON_CONFIRM_SKILL_02		,
		ICON_RESULT_SKILL_01		,
		ICON_CONFIRM_ARROW			,
		/// <summary>
		/// MAX (32) is the entry count passed when the layout asset is parsed, so the asset has to
		/// supply at least that many entries.
		/// </summary>
		MAX							,
		NULL						= -1,
	};

	// 数字
	private enum eNumber{
		/// <summary>
		/// Index 0 shows the selected skill-set number on the select screen; index 1 shows the
		/// chosen item count on the confirm screen.
		/// </summary>
		SKILL_SET		= 0,
		CONFIRM_USE_NUM	,
		MAX				,
		NULL			= -1,
	};

	// 処理
	public enum eProcess{
		/// <summary>
		/// The order is relied on: Close and IsOpen compare ranges of these values, and Close turns
		/// SELECT, CONFIRM and RESULT into 0, 1 and 2 by subtracting WAIT_EFFECT + 1.
		/// </summary>
		INIT		= 0,
		WAIT		,
		OPEN		,
		WAIT_EFFECT	,
		SELECT		,
		CONFIRM		,
		RESULT		,
		CLOSE		,
		/// <summary>
		/// MAX sizes m_CancelProcessFlag, which is indexed by process value.
		/// </summary>
		MAX			,
		NULL		= -1,
	};

	// スプライト
    private enum eSprite{
		/// <summary>
		/// BG stays active across screen switches; for each screen, the _02 window sprite is the
		/// parent of that screen's pieces and the one whose animations 0 and 3 open and close it.
		/// </summary>
		BG					= 0,
		SELECT_SKILL_UP_WINDOW_01,
		SELECT_SKILL_UP_WINDOW_02,
		SELECT_SKILL_UP_WINDOW_03,
		SELECT_TEXT_01				,
		SELECT_TEXT_02				,
		FRAME_SKILL_SET				,
		SELECT_TEXT_SKILL_SET_01	,
		SELECT_TEXT_SKILL_SET_02	,
		CONFIRM_SKILL_UP_WINDOW_01,
		CONFIRM_SKILL_UP_WINDOW_02,
		CONFIRM_SKILL_UP_WINDOW_03,
		CONFIRM_TEXT_01				,
		CONFIRM_ITEM_ICON			,
		CONFIRM_PLATE_SKILL_01		,
		CONFIRM_PLATE_SKILL_02		,
		RESULT_SKILL_UP_WINDOW_01,
		RESULT_SKILL_UP_WINDOW_02,
		RESULT_SKILL_UP_WINDOW_03,
		RESULT_TEXT_01				,
		RESULT_PLATE_SKILL_01		,
        MAX							,
		NULL						= -1,
	};

	// テキスト
    private enum eText{
		/// <summary>
		/// The groups are contiguous and are cleared as ranges, so DECK_* covers 0-14, confirm
		/// covers 15-28 and result covers 29-33. Each DECK_* kind is three consecutive entries that
		/// SetDispSelect reaches as base + slot.
		/// </summary>
		DECK_SKILL_NAME_1		= 0,
		DECK_SKILL_NAME_2		,
		DECK_SKILL_NAME_3		,
		DECK_SKILL_LEVEL_1		,
		DECK_SKILL_LEVEL_2		,
		DECK_SKILL_LEVEL_3		,
		DECK_SKILL_DAMAGE_1		,
		DECK_SKILL_DAMAGE_2		,
		DECK_SKILL_DAMAGE_3		,
		DECK_SKILL_DISCIPLINE_1	,
		DECK_SKILL_DISCIPLINE_2	,
		DECK_SKILL_DISCIPLINE_3	,
		DECK_SKILL_COUNT_1		,
		DECK_SKILL_COUNT_2		,
		DECK_SKILL_COUNT_3		,
		/// <summary>
		/// The _01 group describes the skill before the item is used, and the _02 group describes
		/// it after.
		/// </summary>
		CONFIRM_SKILL_NAME_01	,
		CONFIRM_SKILL_LEVEL_01	,
		CONFIRM_SKILL_DAMAGE_01	,
		CONFIRM_SKILL_DISCIPLINE_01	,
		CONFIRM_SKILL_USE_01	,
		CONFIRM_SKILL_NAME_02	,
		CONFIRM_SKILL_LEVEL_02	,
		CONFIRM_SKILL_DAMAGE_02	,
		CONFIRM_SKILL_DISCIPLINE_02,
		CONFIRM_SKILL_USE_02	,
		CONFIRM_ITEM_NAME		,
		CONFIRM_ITEM_HAVE_NUM	,
		CONFIRM_ITEM_NUMBER_X	,
		CONFIRM_WARNING			,
		/// <summary>
		/// Has one entry per text field of a single skill plate, matching the five offsets used in
		/// Init's listdef.
		/// </summary>
		RESULT_SKILL_NAME_01	,
		RESULT_SKILL_LEVEL_01	,
		RESULT_SKILL_DAMAGE_01	,
		RESULT_SKILL_DISCIPLINE_01	,
		RESULT_SKILL_USE_01		,
        MAX						,
		NULL					= -1,
	};

	// スキル使用可能状態
	private enum eUseEnable{
		/// <summary>
		/// SetDispSelect sets DISABLE when the item's effect does not match the skill. It sets
		/// ENABLE when the effect matches and total + item Value stays at or below 99, and
		/// OVER_COUNT when the effect matches but that sum would exceed 99.
		/// </summary>
		DISABLE			= 0,
		ENABLE			,
		OVER_COUNT		,
        MAX				,
		NULL			= -1,
	};

//============================================================================
//
// インスペクター
//
//============================================================================
	// シーンの描画アセット
	[SerializeField] TextAsset m_SpriteLayout;			// スプライト
	/// <summary>
	/// Each button takes listindex3[i] + 1 consecutive entries from this layout, in eButton order.
	/// </summary>
	[SerializeField] TextAsset m_BtnSpriteLayout;		// ボタンのスプライト
	/// <summary>
	/// Needs one asset per eNumber value, which means two, indexed by the number's position.
	/// </summary>
	[SerializeField] TextAsset[] m_NumberSpriteLayout;	// 数字
	[SerializeField] TextAsset m_IconSkillTypeSpriteLayout;	// アイコンスキルの種類用
	[SerializeField] TextAsset m_IconArrowSpriteLayout;	// 選択数変更用矢印用アイコン
	/// <summary>
	/// Instantiated once on every Init call and parented under this object.
	/// </summary>
	[SerializeField] GameObject m_WindowCamera4Prefab;	// 表示用カメラプレハブ

//============================================================================
//
// クラスメンバ
//
//============================================================================
	private GameObject m_Gui = null;
	/// <summary>
	/// Parent for all buttons; m_Gui is the parent for sprites, numbers and icons, and both are
	/// created in Awake.
	/// </summary>
	private GameObject m_Btn = null;
	/// <summary>
	/// Indexed by eLayout; the same array feeds the sprites, the plate texture swap, text anchors,
	/// number anchors and icon anchors.
	/// </summary>
	private GameSpriteMan.SpriteInit[] m_SpriteInit = null;
	private GameSprite2D[] m_Sprite= null;
	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit = null;
	private GameButton[] m_Button = null;
	private GameFont[] m_Text = null;
	private NumberBase[] m_Number = null;
	private IconBase[] m_Icon = null;

	/// <summary>
	/// The consumable item being used; it is looked up through ConsumeItemInfo on every redraw, so
	/// its data such as HaveNum is reread each time.
	/// </summary>
	private int m_ItemID = 0;
	/// <summary>
	/// Zero-based deck slot (0-2) chosen on the select screen; the confirm and result screens read
	/// the per-slot arrays at this index.
	/// </summary>
	private int m_SelectSlot = 0;
	private int m_SelectSkillID = 0;
	/// <summary>
	/// AddCount + item Value for the chosen skill, computed when the confirm screen is drawn.
	/// </summary>
	private int m_SelectSkillCount = 0;
	/// <summary>
	/// The following per-slot arrays describe the deck currently shown; SetDispSelect refills them
	/// on every redraw of the select screen.
	/// </summary>
	private int[] m_SkillID = null;
	/// <summary>
	/// Sum of DefaultCount and BaseAddCount; the item-added part is kept apart in m_SkillCountItem
	/// so the texts can show "base＋added".
	/// </summary>
	private int[] m_SkillCount = null;
	private int[] m_SkillCountItem = null;
	/// <summary>
	/// Sum of all three counts, compared against 99 to decide OVER_COUNT.
	/// </summary>
	private int[] m_SkillCountTotal = null;
	private eUseEnable[] m_SkillUseEnable = null;

	/// <summary>
	/// Whether the previous and next skill-set arrows are shown and accepted, which also gates the
	/// swipe in the matching direction.
	/// </summary>
	private bool m_EnableSelectDeckL = false;
	private bool m_EnableSelectDeckR = false;
	/// <summary>
	/// Whether the item-count arrows are shown; AddUseItemNum recomputes them.
	/// </summary>
	private bool m_EnableSelectUseL = false;
	private bool m_EnableSelectUseR = false;

	/// <summary>
	/// Zero-based skill-set index, shown as this value + 1.
	/// </summary>
	private int m_SelectDeck = 0;
	/// <summary>
	/// Number of items to use, kept between 1 and the computed maximum by AddUseItemNum.
	/// </summary>
	private int m_UseNum = 0;
	/// <summary>
	/// Damage condition read once in Init from the player or partner and passed to GetDamage.
	/// </summary>
	private int m_DamageCond = 0;

	/// <summary>
	/// Per-call input token: UpdateInput sets it from its argument, and the first button that fires
	/// or is held down clears it, so later buttons in the same call are ignored.
	/// </summary>
	private bool m_InputEnable = false;
	/// <summary>
	/// Index of the window sprite whose animation UpdateOpen and UpdateClose wait on.
	/// </summary>
	private int m_AnimeSpriteIndex = 0;

	/// <summary>
	/// When true, every deck, skill and damage lookup uses the partner (tag) data instead of the
	/// player's.
	/// </summary>
	private bool m_TagFlag = false;

	// プロセス
	private eProcess m_Process = eProcess.NULL;
	/// <summary>
	/// Target process that UpdateWaitEffect switches to once its timer passes 0.2 s.
	/// </summary>
	private eProcess m_NextProcess = eProcess.NULL;
	/// <summary>
	/// Marks the screens being left; SetDrawWaitEffect plays their closing animation and
	/// UpdateWaitEffect hides them, then resets all flags.
	/// </summary>
	private bool[] m_CancelProcessFlag = null;
	/// <summary>
	/// Used by UpdateInit to spend one frame before clearing, and reset when a wait effect
	/// completes.
	/// </summary>
	private bool m_InitProcess = false;
	private float m_ProcessTimer = 0.0f;
	/// <summary>
	/// These three flags start true and are set back to true after each wait effect; no method here
	/// sets them to false.
	/// </summary>
	private bool m_ProcessPlayAnimeStart = false;
	private bool m_ProcessPlayAnimeEnd = false;
	private bool m_ProcessClearDraw = false;

	// 入力
	private InputSwipe m_InputSwipe;

//============================================================================
//
// 通信用
//
//============================================================================
	public class ConnectData{
		/// <summary>
		/// Output record for the parent: it is cleared at the start of each UpdateInput call, so
		/// any condition or value stays readable only until the next call.
		/// </summary>
		public bool m_InputEnable = false;
		public eProcess m_Process = eProcess.NULL;
		public eCondition m_Condition = eCondition.NULL;
		public bool m_DisableParentInput = false;
		public eInput m_Input = eInput.NULL;
		public int m_ItemID = 0;
		/// <summary>
		/// Defaults to 1, not 0, both here and in Clear.
		/// </summary>
		public int m_UseItemNum = 1;
		public int m_CountUpSkillID = 0;

		public ConnectData(){
			Clear();
		}
		/// <summary>
		/// Restores every field to its default; called from the constructor and at the start of
		/// each UpdateInput.
		/// </summary>
		public void Clear(){
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
			m_DisableParentInput = false;
			m_Input = eInput.NULL;
			m_ItemID = 0;
			m_UseItemNum = 1;
			m_CountUpSkillID = 0;
		}
		/// <summary>
		/// Records the input flag left after this call's handlers ran and the current process.
		/// </summary>
		public void Set(bool input, eProcess proc){
            m_InputEnable = input;
			m_Process = proc;
		}
	};
	private ConnectData m_Connect;

//============================================================================
//
// 関数
//
//============================================================================
	// Awake
	private void Awake(){
		// 初期化
		m_ItemID = 0;
		m_SelectSlot = 0;
		m_SelectSkillID = 0;
		m_SelectSkillCount = 0;
		// The per-slot arrays are sized by DECK_SKILL_NUM and start as zeros, with use state NULL.
		m_SkillID = new int[ DECK_SKILL_NUM ];
		m_SkillCount = new int[ DECK_SKILL_NUM ];
		m_SkillCountItem = new int[ DECK_SKILL_NUM ];
		m_SkillCountTotal = new int[ DECK_SKILL_NUM ];
		m_SkillUseEnable = new eUseEnable[ DECK_SKILL_NUM ];
		for(int i=0; i<DECK_SKILL_NUM; i++){
			m_SkillID[i] = 0;
			m_SkillCount[i] = 0;
			m_SkillCountItem[i] = 0;
			m_SkillCountTotal[i] = 0;
			m_SkillUseEnable[i] = eUseEnable.NULL;
		}
		m_EnableSelectDeckL = false;
		m_EnableSelectDeckR = false;
		m_EnableSelectUseL = false;
		m_EnableSelectUseR = false;
		m_SelectDeck = 0;
		m_UseNum = 0;
		m_DamageCond = 0;
		m_InputEnable = false;
		m_AnimeSpriteIndex = 0;
		m_TagFlag = false;

		// プロセス
		m_Process = eProcess.NULL;
		m_NextProcess = eProcess.NULL;
		m_CancelProcessFlag = new bool[(int)eProcess.MAX];
		for(int i=0; i<(int)eProcess.MAX; i++){
			m_CancelProcessFlag[i] = false;
		}
		m_InitProcess = false;
		m_ProcessTimer = 0.0f;
		// These start true, so the first screen switch plays the open and close animations and
		// clears the old screen.
		m_ProcessPlayAnimeStart = true;
		m_ProcessPlayAnimeEnd = true;
		m_ProcessClearDraw = true;

		// Created here rather than in Init, so GetConnectData and UpdateInput already have an
		// object before Init runs.
		m_Connect = new ConnectData();

		// オブジェクト作成
		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = transform;
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = transform;
	}

	// Update
	private void Update(){
		// WAIT and NULL do nothing here, so the window idles until Open or Init is called.
		switch( m_Process ){
		case eProcess.INIT:			UpdateInit();			break;
		case eProcess.WAIT:			UpdateWait();			break;
		case eProcess.OPEN:			UpdateOpen();			break;
		case eProcess.WAIT_EFFECT:	UpdateWaitEffect();		break;
		case eProcess.SELECT:		UpdateSelect();			break;
		case eProcess.CONFIRM:		UpdateConfirm();		break;
		case eProcess.RESULT:		UpdateResult();			break;
		case eProcess.CLOSE:		UpdateClose();			break;
		}
	}

//============================================================================
// 表示関係
//============================================================================
	// 設定
	public void Init(int itemID=0, bool tag=false, bool open=true)
	{
		// データテーブル初期化
		m_TagFlag = tag;
		// Chooses the partner or player source for both the initial skill set and the damage
		// condition; the damage condition is not read again later.
		if(m_TagFlag){
			m_SelectDeck = MonoSingleton<UserData>.instance.TagSkillSetId;
			m_DamageCond = MenuCommon.GetPartnerDamageCondition();
		}else{
			m_SelectDeck = MonoSingleton<UserData>.instance.SelectDeck;
			m_DamageCond = MenuCommon.GetPlayerDamageCondition();
		}

		// テキスト作成
		Vector3[] labelcenter = new Vector3[7];

		// 画像の初期化
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_SpriteLayout,(int)eLayout.MAX );
		m_Sprite = new GameSprite2D[ (int)eSprite.MAX ];
		for(int i=0; i<(int)eSprite.MAX; i++){
			int ii = i;
			// Every sprite is centre-origin and parented under m_Gui here; later code re-parents
			// most of them under a window sprite.
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[ii], GameSpriteMan.eOriginMode.CENTER,m_Gui.transform );
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		}

		// ボタンの作成
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout,-1);

		// Each entry + 1 is the number of layout entries a button uses. Button 0 takes entries
		// 0-1, plate buttons 1-3 take three each starting at 2, 5 and 8, and the remaining seven
		// take two each starting at 11, 13 … 23, for 25 entries in total.
		int[] listindex3 = {1,2,2,2,1,1,1,1,1,1,1};
		int spritedepth = 0;
        m_Button = new GameButton[(int)eButton.MAX];
        for (int i = 0; i < (int)eButton.MAX; i++)
        {
            // Passes the entry count listindex3[i] + 1 and the running start offset spritedepth
            // into the shared button layout array.
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, listindex3[i] + 1, spritedepth, m_Btn.transform);
            m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);

            // For plate buttons, the first layout entry's position and depth become the text
            // anchor for slot i - 1.
            if ((int)eButton.SELECT_PLATE_SKILL_01 <= i && i <= (int)eButton.SELECT_PLATE_SKILL_03)
            {
                int index = i - 1;
                labelcenter[index] = new Vector3(m_BtnSpriteInit[spritedepth].m_Rect.x, m_BtnSpriteInit[spritedepth].m_Rect.y, m_BtnSpriteInit[spritedepth].m_Depth);
            }
            // Advances the start offset past this button's entries, so the next button begins
            // where this one ended.
            spritedepth += listindex3[i] + 1;
		}

		// スロット数に応じて面数選択の背景を変える
		int selectIndex = (int)eButton.SELECT_PLATE_SKILL_01 + MonoSingleton<UserData>.instance.SpecialSkill_Slot;
		int listindex2 = ((int)eLayout.LAYOUT_SELECT_PLATE_SKILL_OFF);
		int listindex = ((int)eLayout.LAYOUT_SELECT_PLATE_SKILL_ON);
		// The inactive and disabled states get the OFF texture and the active state gets the ON
		// texture, for that one plate only.
		m_Button[selectIndex].GetInActiveSprite().ChangeSpriteTexture( m_SpriteInit[listindex2] );
		m_Button[selectIndex].GetActiveSprite().ChangeSpriteTexture( m_SpriteInit[listindex] );
		m_Button[selectIndex].GetDisableSprite().ChangeSpriteTexture( m_SpriteInit[listindex2] );

		// テキストの基準座標
		m_Text = new GameFont[ (int)eText.MAX ];
		// Anchors 3-6 come from sprite layout entries: the two confirm plates, the confirm text
		// box and the result plate.
		labelcenter[3] = new Vector3(m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_01].m_Rect.x,m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_01].m_Rect.y,m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_01].m_Depth);
		labelcenter[4] = new Vector3(m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_02].m_Rect.x,m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_02].m_Rect.y,m_SpriteInit[(int)eLayout.CONFIRM_PLATE_SKILL_02].m_Depth);
		labelcenter[5] = new Vector3(m_SpriteInit[(int)eLayout.CONFIRM_TEXT_01].m_Rect.x,m_SpriteInit[(int)eLayout.CONFIRM_TEXT_01].m_Rect.y,m_SpriteInit[(int)eLayout.CONFIRM_TEXT_01].m_Depth);
		labelcenter[6] = new Vector3(m_SpriteInit[(int)eLayout.RESULT_PLATE_SKILL_01].m_Rect.x,m_SpriteInit[(int)eLayout.RESULT_PLATE_SKILL_01].m_Rect.y,m_SpriteInit[(int)eLayout.RESULT_PLATE_SKILL_01].m_Depth);

		// Has one position per eText value, in the same order. Each skill plate uses the name at
		// (-135, -18) and level, damage, discipline and count at x -135, -70, 10 and 100 with y 2;
		// every text sits 1 unit in front of its anchor in z.
		Vector3[] listdef = {
			labelcenter[0] + new Vector3(-135.0f, -18.0f, -1.0f),
			labelcenter[1] + new Vector3(-135.0f, -18.0f, -1.0f),
			labelcenter[2] + new Vector3(-135.0f, -18.0f, -1.0f),
			labelcenter[0] + new Vector3(-135.0f, 2.0f, -1.0f),
			labelcenter[1] + new Vector3(-135.0f, 2.0f, -1.0f),
			labelcenter[2] + new Vector3(-135.0f, 2.0f, -1.0f),
			labelcenter[0] + new Vector3(-70.0f , 2.0f, -1.0f),
			labelcenter[1] + new Vector3(-70.0f , 2.0f, -1.0f),
			labelcenter[2] + new Vector3(-70.0f , 2.0f, -1.0f),
			labelcenter[0] + new Vector3(10.0f  , 2.0f, -1.0f),
			labelcenter[1] + new Vector3(10.0f  , 2.0f, -1.0f),
			labelcenter[2] + new Vector3(10.0f  , 2.0f, -1.0f),
			labelcenter[0] + new Vector3(100.0f , 2.0f, -1.0f),
			labelcenter[1] + new Vector3(100.0f , 2.0f, -1.0f),
			labelcenter[2] + new Vector3(100.0f , 2.0f, -1.0f),
			labelcenter[3] + new Vector3(-135.0f, -18.0f, -1.0f),
			labelcenter[3] + new Vector3(-135.0f, 2.0f, -1.0f),
			labelcenter[3] + new Vector3(-70.0f, 2.0f, -1.0f),
			labelcenter[3] + new Vector3(10.0f, 2.0f, -1.0f),
			labelcenter[3] + new Vector3(100.0f, 2.0f, -1.0f),
			labelcenter[4] + new Vector3(-135.0f, -18.0f, -1.0f),
			labelcenter[4] + new Vector3(-135.0f, 2.0f, -1.0f),
			labelcenter[4] + new Vector3(-70.0f , 2.0f, -1.0f),
			labelcenter[4] + new Vector3(10.0f  , 2.0f, -1.0f),
			labelcenter[4] + new Vector3(100.0f , 2.0f, -1.0f),
			labelcenter[5] + new Vector3(-135.0f , 26.0f, -1.0f),
			labelcenter[5] + new Vector3(-135.0f , 50.0f, -1.0f),
			labelcenter[5] + new Vector3(-50.0f , 104.0f, -1.0f),

            labelcenter[3] + new Vector3(0.0f, -48.0f, -1.0f),
            labelcenter[6] + new Vector3(-135.0f, -18.0f, -1.0f),
			labelcenter[6] + new Vector3(-135.0f, 2.0f, -1.0f),
			labelcenter[6] + new Vector3(-70.0f, 2.0f, -1.0f),
			labelcenter[6] + new Vector3(10.0f, 2.0f, -1.0f),
			labelcenter[6] + new Vector3(100.0f, 2.0f, -1.0f),
		};
		// Has one size per eText value (34 entries), all 0.5.
		float[] listsize = {
			0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,
			0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,
			0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,
			0.5f,0.5f,0.5f,0.5f,
		};

		// テキストの作成
		for(int i=0; i<(int)eText.MAX; i++){
			// Only x and y are given at creation; z is applied two lines below from the same
			// listdef entry.
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, listdef[i].x, listdef[i].y );
			m_Text[i].SetSize( listsize[i] );
			m_Text[i].SetVisible( true );
			// Texts, numbers and icons all go on layer 28, while sprites and buttons use the
			// WINDOW_4 sprite layer.
			m_Text[i].gameObject.layer = 28;
            MenuCommon.SetGameObjectPosZ(m_Text[i].transform, listdef[i].z);
			m_Text[i].transform.localScale = Vector3.one;
		}

		// 数字
		NumberBase.InitParam[] numinit = {
            new NumberBase.InitParam(1        , 1, NumberBase.ePivot.RIGHT      , false, false, true , 20.0f, 20.0f, false, 0.0f),	// スキルセット
            new NumberBase.InitParam(m_UseNum , 2, NumberBase.ePivot.CENTER_DISP, false, false, false, 30.0f, 30.0f, false, 0.0f),	// 使用個数
		};
        // Number 0 starts from the value 1 and number 1 from the current m_UseNum, using the
        // InitParam list above.
        m_Number = new NumberBase[(int)eNumber.MAX];
		for(int i=0; i<(int)eNumber.MAX; i++){
			// Each number parses its own digit layout asset, so m_NumberSpriteLayout needs an
			// entry for every eNumber value.
			var num_spLayout = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i], -1);
            int spratelayoutIndex = (int)eLayout.NUMBER_SKILL_SET + i;
			m_Number[i] = NumberBase.Initialize(m_SpriteInit[spratelayoutIndex], m_Gui.transform, num_spLayout, numinit[i]);
			m_Number[i].SetLayer(28);
		}

		//アイコン
		m_Icon = new IconBase[ (int)eIcon.MAX ];
		GameSpriteMan.SpriteInit[] spIconSkill = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_IconSkillTypeSpriteLayout ,-1);
		// Icons 0-5 (select, confirm and result skill icons) share the skill-type sprite set, and
		// their anchors are ICON_SELECT_SKILL_01 + i.
		for(int i=0;i<=(int)eIcon.RESULT_SKILL_01;i++){
			int spratelayoutIndex = ((int)eLayout.ICON_SELECT_SKILL_01)+i;
			m_Icon[i] = IconBase.Initialize( m_SpriteInit[ spratelayoutIndex ], m_Gui.transform, spIconSkill, 0);
			m_Icon[i].SetLayer(28);
		}
		GameSpriteMan.SpriteInit[] spIconArrow = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_IconArrowSpriteLayout ,-1);
        // The loop runs once, for the arrow icon only, with the arrow sprite set.
        for (int i = (int)eIcon.CONFIRM_ARROW; i <= (int)eIcon.CONFIRM_ARROW; i++)
        {
            int spratelayoutIndex = ((int)eLayout.ICON_SELECT_SKILL_01) + i;
            m_Icon[i] = IconBase.Initialize(m_SpriteInit[spratelayoutIndex], m_Gui.transform, spIconArrow, 0);
            m_Icon[i].SetLayer(28);
        }

		// 選択画面用
		m_Sprite[ ((int)eSprite.SELECT_SKILL_UP_WINDOW_01) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.SELECT_SKILL_UP_WINDOW_03) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.SELECT_TEXT_01) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.SELECT_TEXT_02) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.FRAME_SKILL_SET) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.SELECT_TEXT_SKILL_SET_01) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.SELECT_TEXT_SKILL_SET_02) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.SELECT_CANCEL) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.SELECT_PLATE_SKILL_01) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.SELECT_PLATE_SKILL_02) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.SELECT_PLATE_SKILL_03) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.SELECT_SKILL_SET_LEFT) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.SELECT_SKILL_SET_RIGHT) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Number[ ((int)eNumber.SKILL_SET) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Icon[ ((int)eIcon.SELECT_SKILL_01) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Icon[ ((int)eIcon.SELECT_SKILL_02) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Icon[ ((int)eIcon.SELECT_SKILL_03) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_NAME_1) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_NAME_2) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_NAME_3) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_LEVEL_1) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_LEVEL_2) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_LEVEL_3) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_DAMAGE_1) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_DAMAGE_2) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_DAMAGE_3) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_DISCIPLINE_1) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_DISCIPLINE_2) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_DISCIPLINE_3) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_COUNT_1) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_COUNT_2) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.DECK_SKILL_COUNT_3) ].transform.parent = ((m_Sprite[(int)eSprite.SELECT_SKILL_UP_WINDOW_02].transform));

		// 決定画面用
		m_Sprite[ ((int)eSprite.CONFIRM_SKILL_UP_WINDOW_01) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.CONFIRM_SKILL_UP_WINDOW_03) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.CONFIRM_TEXT_01) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.CONFIRM_ITEM_ICON) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.CONFIRM_PLATE_SKILL_01) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.CONFIRM_PLATE_SKILL_02) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.CONFIRM_CANCEL) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.CONFIRM_OK) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.CONFIRM_SELECT_NUM_L) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.CONFIRM_SELECT_NUM_R) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Number[ ((int)eNumber.CONFIRM_USE_NUM) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Icon[ ((int)eIcon.CONFIRM_SKILL_01) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Icon[ ((int)eIcon.CONFIRM_SKILL_02) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Icon[ ((int)eIcon.CONFIRM_ARROW) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_SKILL_NAME_01) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_SKILL_LEVEL_01) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_SKILL_DAMAGE_01) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_SKILL_DISCIPLINE_01) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_SKILL_USE_01) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_SKILL_NAME_02) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_SKILL_LEVEL_02) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_SKILL_DAMAGE_02) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_SKILL_DISCIPLINE_02) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_SKILL_USE_02) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_ITEM_NAME) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_ITEM_HAVE_NUM) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_ITEM_NUMBER_X) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.CONFIRM_WARNING) ].transform.parent = ((m_Sprite[(int)eSprite.CONFIRM_SKILL_UP_WINDOW_02].transform));

		// 結果画面用
		m_Sprite[ ((int)eSprite.RESULT_SKILL_UP_WINDOW_01) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.RESULT_SKILL_UP_WINDOW_03) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.RESULT_TEXT_01) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));
		m_Sprite[ ((int)eSprite.RESULT_PLATE_SKILL_01) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));
		m_Button[ ((int)eButton.RESULT_OK) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));
		m_Icon[ ((int)eIcon.RESULT_SKILL_01) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.RESULT_SKILL_NAME_01) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.RESULT_SKILL_LEVEL_01) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.RESULT_SKILL_DAMAGE_01) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.RESULT_SKILL_DISCIPLINE_01) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));
		m_Text[ ((int)eText.RESULT_SKILL_USE_01) ].transform.parent = ((m_Sprite[(int)eSprite.RESULT_SKILL_UP_WINDOW_02].transform));

		// エフェクトのカメラを作成する
		GameObject gobjCamera2 = Instantiate( m_WindowCamera4Prefab );
		gobjCamera2.transform.parent = transform;

		// 入力
		m_InputSwipe = new InputSwipe();
		// Swipe input is used only on the select screen, to change the skill set.
		m_InputSwipe.SetSwipeParam(10.0f, 1.0f, 0, 0);
		m_InputSwipe.Initialize( 0.0f, 1.0f, 0, 0 );

		// 初期化後の処理
		if( open ){
			// The state must be WAIT before Open, because Open refuses any other state.
			m_Process = eProcess.WAIT;
			Open( itemID );
		}else{
			// With open false, UpdateInit clears the drawing over two frames and ends in WAIT,
			// after which the caller may call Open.
			m_Process = eProcess.INIT;
		}
	}
	// 開く
	public bool Open( int itemID )
	{
		// 閉じている状態以外からは開かない
		if( m_Process != eProcess.WAIT ){
			// Returns false without changes whenever the window is not idle, including while it is
			// still in INIT.
			return false;
		}

		// A non-positive item id is only logged; the window still opens with it.
		if(itemID <= 0){
			Debug.LogWarning("Disable item id:"+itemID+", tag:"+m_TagFlag);
		}

		// アイテムID
		m_ItemID = itemID;

		// 選択
		if(m_TagFlag){
			// Rereads the current skill set, so a set browsed during the previous opening is not
			// kept.
			m_SelectDeck = MonoSingleton<UserData>.instance.TagSkillSetId;
		}else{
			m_SelectDeck = MonoSingleton<UserData>.instance.SelectDeck;
		}
		// Each opening starts from one item.
		m_UseNum = 1;

		// 背景
		for(int i=((int)eSprite.BG); i<=((int)eSprite.BG); i++){
			// The loop covers BG only; the other sprites are turned on by the SetDisp* methods.
			m_Sprite[i].gameObject.SetActive(true);
		}

		// とりあえず真ん中の画像でアニメーション
		SetDrawWaitEffect(eProcess.SELECT, true);
		// Hides the confirm and result pieces so only the select screen shows while it opens.
		ClearDrawConfirm();
		ClearDrawResult();

		// 次にOpenに入る
		m_Process = eProcess.OPEN;

		return true;
	}
	// 閉じる
	public bool Close(){
		// Only SELECT, CONFIRM and RESULT can close; during OPEN, WAIT_EFFECT or an ongoing CLOSE
		// this returns false.
		if(m_Process <= eProcess.WAIT_EFFECT || eProcess.CLOSE <= m_Process){
			return false;
		}

		int[] spriteIndex = {
			((int)eSprite.SELECT_SKILL_UP_WINDOW_02),
			((int)eSprite.CONFIRM_SKILL_UP_WINDOW_02),
			((int)eSprite.RESULT_SKILL_UP_WINDOW_02),
		};
		// Maps SELECT (4), CONFIRM (5) and RESULT (6) to 0, 1 and 2, for example CONFIRM gives 5 -
		// 3 - 1 = 1, which selects the confirm window.
		int spIndex = (int)m_Process - (int)eProcess.WAIT_EFFECT - 1;
		m_AnimeSpriteIndex = spriteIndex[spIndex];
		// Animation 3 is the closing animation that UpdateClose waits on.
		m_Sprite[m_AnimeSpriteIndex].AnimPlay(3);
		m_Sprite[m_AnimeSpriteIndex].AnimSample();

		// 次にCloseに入る
		m_Process = eProcess.CLOSE;

		return true;
	}

	// 入力
	public bool UpdateInput(bool enable=true){
		// Clearing first makes every condition a one-call event. The method returns true only when
		// enable was passed in and a handler cleared m_InputEnable this call, meaning a button
		// fired or is held down.
		m_Connect.Clear();

		// Before Init, the returned ConnectData stays in its cleared state.
		if(m_Process == eProcess.NULL){
			return false;
		}

		// 入力可能
		m_InputEnable = enable;

		// 状態別の性質
		switch( m_Process ){
		// During WAIT_EFFECT no buttons are read and the parent is told to ignore input; OPEN and
		// CLOSE read no buttons here.
		case eProcess.WAIT_EFFECT:	m_Connect.m_DisableParentInput = true;	break;	// 入力無効
		case eProcess.SELECT:		UpdateInputSelect();					break;
		case eProcess.CONFIRM:		UpdateInputConfirm();					break;
		case eProcess.RESULT:		UpdateInputResult();					break;
		}

		// 通信用にセット
		m_Connect.Set(m_InputEnable, m_Process);

		// 返り値
		return enable && !m_InputEnable;
	}

	/// <summary>
	/// 通信用のデータを取得する
	/// </summary>
	public ConnectData GetConnectData()
	{
		// Returns the same object on every call, so its contents change with each UpdateInput.
		return m_Connect;
	}
	/// <summary>
	/// 終了を通知する
	/// </summary>
	public void Finish()
	{
	}
	// 状態系（外部用）
	public void SetActiveObject(bool active)
	{
		//親の背景オブジェクト非表示,表示
		gameObject.SetActive(active);
	}
	/// <summary>
	/// Counts WAIT_EFFECT through RESULT; OPEN and CLOSE are both reported as not open.
	/// </summary>
	public bool IsOpen()
	{
		return (eProcess.WAIT_EFFECT <= m_Process && m_Process < eProcess.CLOSE) ? true : false;
	}
	/// <summary>
	/// True only in WAIT, not in INIT or NULL.
	/// </summary>
	public bool IsClose()
	{
		return (m_Process == eProcess.WAIT) ? true : false;
	}

	/// <summary>
	/// Does nothing unless the confirm screen is showing. It moves to the result screen through the
	/// usual wait effect, and that result screen rereads the skill data.
	/// </summary>
	public void ChangeDispResult(){
		if(m_Process == eProcess.CONFIRM){
			SetDrawWaitEffect(eProcess.RESULT, true);
		}
	}

//============================================================================
// プロセス
//============================================================================
	// 初期化
	private void UpdateInit(){
		// 初期化
		if(!m_InitProcess){
			// The first frame only sets the flag, so the clear happens one frame after Init.
			m_InitProcess = true;
		}
		else{
			// Hides every piece; numbers are not handled here, but they sit under window sprites
			// that go inactive.
			ClearDraw();
			m_Process = eProcess.WAIT;
		}
	}
	// 待機
	private void UpdateWait(){
	}
	// 開く
	private void UpdateOpen(){
		// m_DisableParentInput set below lasts only until the next UpdateInput clears m_Connect.
		bool complete = true;

		// 入力できない
		m_Connect.m_DisableParentInput = true;

		// 本体アニメーション更新
		complete = m_Sprite[m_AnimeSpriteIndex].IsAnim(0) ? false : true;

		// 次
		if( complete ){
			// Goes straight to SELECT, because Open has already drawn the select screen.
			m_Process = eProcess.SELECT;
		}
	}
	// エフェクト完了待ち
	private void UpdateWaitEffect(){
		// Every target screen uses the same 0.2 s delay, counted from the SetDrawWaitEffect call
		// that zeroed the timer.
		bool endComplete = false;

		// 初期化
		if( !m_InitProcess ){
			m_InitProcess = true;
		}

		// タイマー
		m_ProcessTimer += Time.deltaTime;

		// アニメーション完了待ちへの移行
		switch(m_NextProcess){
		// A m_NextProcess outside these three cases never completes, leaving the window in
		// WAIT_EFFECT.
		case eProcess.SELECT:
			endComplete = (m_ProcessTimer >= 0.2f) ? true : false;
			break;
		case eProcess.CONFIRM:
			endComplete = (m_ProcessTimer >= 0.2f) ? true : false;
			break;
		case eProcess.RESULT:
			endComplete = (m_ProcessTimer >= 0.2f) ? true : false;
			break;
		}

		// 次
		if( endComplete ){
			// クリア
			if(m_ProcessClearDraw){
				// Hides only the screens flagged as left, so the new screen drawn by
				// SetDrawWaitEffect stays visible; cancel flags for non-screen states such as WAIT
				// match no case.
				for(int i=0; i<(int)eProcess.MAX; i++){
					if(m_CancelProcessFlag[i]){
						switch(i){
						case (int)eProcess.SELECT:	ClearDrawSelect();	break;
						case (int)eProcess.CONFIRM:	ClearDrawConfirm();	break;
						case (int)eProcess.RESULT:	ClearDrawResult();	break;
						}
					}
				}
			}

			// 次の処理に移ります
			m_Process = m_NextProcess;
			// Resets all per-switch state, so the next SetDrawWaitEffect starts with clean cancel
			// flags and a zero timer.
			m_NextProcess = eProcess.NULL;
			for(int i=0; i<(int)eProcess.MAX; i++){
				m_CancelProcessFlag[i] = false;
			}
			m_InitProcess = false;
			m_ProcessTimer = 0.0f;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;

			// 入力終了
			m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
		}
	}
	// 選択
	private void UpdateSelect(){
		// Loops the skill-set arrow animation by restarting animation 0 whenever it is not playing
		// and the arrow is enabled.
		if(m_EnableSelectDeckL && !m_Button[(int)eButton.SELECT_SKILL_SET_LEFT].IsAnim(0)){
			m_Button[(int)eButton.SELECT_SKILL_SET_LEFT].AnimPlay(0);
		}
		if(m_EnableSelectDeckR && !m_Button[(int)eButton.SELECT_SKILL_SET_RIGHT].IsAnim(0)){
			m_Button[(int)eButton.SELECT_SKILL_SET_RIGHT].AnimPlay(0);
		}
	}
	// 確認
	private void UpdateConfirm(){
		// Loops the item-count arrow animations in the same way while each arrow is enabled.
		if(m_EnableSelectUseL && !m_Button[(int)eButton.CONFIRM_SELECT_NUM_L].IsAnim(0)){
			m_Button[(int)eButton.CONFIRM_SELECT_NUM_L].AnimPlay(0);
		}
		if(m_EnableSelectUseR && !m_Button[(int)eButton.CONFIRM_SELECT_NUM_R].IsAnim(0)){
			m_Button[(int)eButton.CONFIRM_SELECT_NUM_R].AnimPlay(0);
		}
	}
	// 結果
	private void UpdateResult(){
		//何もない
	}
	// 待機
	private void UpdateClose(){
		// 完了
		bool complete = false;

		// 本体アニメーション更新
		complete = m_Sprite[m_AnimeSpriteIndex].IsAnim(3) ? false : true;

		// 次に移ります
		if( complete ){
			// Hides everything only after closing animation 3 ends, then returns to WAIT so Open
			// can run again.
			ClearDraw();
			m_Process = eProcess.WAIT;
		}
	}

	// 入力【選択】
	private void UpdateInputSelect(){
		// Handlers run in a fixed order (cancel, plates, skill-set arrows, swipe), and the first
		// one that consumes m_InputEnable blocks the rest.
		for(int i=((int)eButton.SELECT_CANCEL); i<=((int)eButton.SELECT_CANCEL); i++){
			if( m_InputEnable ){
		// Cancel closes from the select screen and reports BACK_SCENE for this call.
		if( m_Button[ i ].IsButton( ) )	{
			m_InputEnable = false;
			m_Connect.m_Condition = eCondition.BACK_SCENE;
			Close();
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		}
		else if( m_Button[ i ].IsDown( ) )	{
			// A held button also consumes the input token, so no other button reacts while it is
			// pressed.
			m_InputEnable = false;
		}
	}
}

		for(int i=((int)eButton.SELECT_PLATE_SKILL_01); i<=((int)eButton.SELECT_PLATE_SKILL_03); i++){
			if( m_InputEnable ){
		if( m_Button[ i ].IsButton( ) )	{
			m_InputEnable = false;
			// Plate button 1-3 becomes slot 0-2; the skill id comes from the arrays SetDispSelect
			// filled for the shown skill set.
			m_SelectSlot = i - 1;
			m_SelectSkillID = m_SkillID[m_SelectSlot];
			m_UseNum = 1;
			// Moves to the confirm screen, whose draw relies on m_SelectSlot and m_SelectSkillID
			// set just above.
			SetDrawWaitEffect(eProcess.CONFIRM, true);
			Debug.Log("Select skill : skill["+m_SelectSkillID+"] input["+m_Connect.m_Input+"] item id["+m_ItemID+"] slot["+m_SelectSlot+"]");
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		}
		else if( m_Button[ i ].IsDown( ) )	{
			m_InputEnable = false;
		}
	}
}

		// The skill-set arrows are read even when hidden; the index is clamped in both directions.
		for(int i=((int)eButton.SELECT_SKILL_SET_LEFT); i<=((int)eButton.SELECT_SKILL_SET_RIGHT); i++){
			if( m_InputEnable ){
		if( m_Button[ i ].IsButton( ) )	{
			m_InputEnable = false;
			if(i == ((int)eButton.SELECT_SKILL_SET_LEFT)){
				// Stays at 0 when already at the first set.
				m_SelectDeck = 0 < m_SelectDeck ? m_SelectDeck - 1 : 0;
			}
			else if(i == ((int)eButton.SELECT_SKILL_SET_RIGHT)){
				int max;
				if(m_TagFlag){
					max = MonoSingleton<UserData>.instance.TagDeckNum;
				}else{
					max = MonoSingleton<UserData>.instance.DeckNum;
				}
				// Clamps to the last set, for example with 4 sets and index 3 it stays at 3.
				m_SelectDeck = m_SelectDeck < (max-1) ? m_SelectDeck + 1 : (max-1);
			}
			SetDispSelect();
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			// Uses break rather than return, so the swipe code below still runs, now with input
			// disabled.
			break;
		}
		else if( m_Button[ i ].IsDown( ) )	{
			m_InputEnable = false;
		}
	}
}

		// Feeds the remaining input state to the swipe tracker each call, so a press consumed
		// above does not start a swipe.
		m_InputSwipe.Update(m_InputEnable);
		if(m_InputSwipe.IsEndSlide()){
			float slideX = m_InputSwipe.GetSwipeScrollH();
			// A leftward swipe (negative scroll) moves to the next set and a rightward one to the
			// previous set, each only when the matching arrow is enabled.
			if(slideX < 0.0f && m_EnableSelectDeckR){
				int max;
				if(m_TagFlag){
					max = MonoSingleton<UserData>.instance.TagDeckNum;
				}else{
					max = MonoSingleton<UserData>.instance.DeckNum;
				}
				m_SelectDeck = m_SelectDeck < (max-1) ? m_SelectDeck + 1 : (max-1);
				SetDispSelect();
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}
			else if(slideX > 0.0f && m_EnableSelectDeckL){
				m_SelectDeck = 0 < m_SelectDeck ? m_SelectDeck - 1 : 0;
				SetDispSelect();
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}
		}
	}
	// 入力【確認】
	private void UpdateInputConfirm(){
		// Cancel on the confirm screen returns to the select screen through a wait effect.
		for(int i=((int)eButton.CONFIRM_CANCEL); i<=((int)eButton.CONFIRM_CANCEL); i++){
			if( m_InputEnable ){
		if( m_Button[ i ].IsButton( ) )	{
			m_InputEnable = false;
			// The select screen is redrawn from the current skill set, while m_SelectSlot and
			// m_UseNum keep their values until the next plate press.
			SetDrawWaitEffect(eProcess.SELECT, true);
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		}
		else if( m_Button[ i ].IsDown( ) )	{
			m_InputEnable = false;
		}
	}
}

		for(int i=((int)eButton.CONFIRM_OK); i<=((int)eButton.CONFIRM_OK); i++){
			if( m_InputEnable ){
		// OK does not change the process; it only reports the chosen skill, item and count. The
		// window stays on the confirm screen until ChangeDispResult is called.
		if( m_Button[ i ].IsButton( ) )	{
			m_InputEnable = false;
			// A single UpdateInput result carries these values, since the next call clears them.
			m_Connect.m_Condition = eCondition.INPUT_BUTTON;
			m_Connect.m_CountUpSkillID = m_SelectSkillID;
			m_Connect.m_ItemID = m_ItemID;
			m_Connect.m_UseItemNum = m_UseNum;
			Debug.Log("OK confirm skill : input["+m_Connect.m_Input+"] item id["+m_ItemID+"] skill["+m_SelectSkillID+"] slot["+m_SelectSlot+"]");
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		}
		else if( m_Button[ i ].IsDown( ) )	{
			m_InputEnable = false;
		}
	}
}

		for(int i=((int)eButton.CONFIRM_SELECT_NUM_L); i<=((int)eButton.CONFIRM_SELECT_NUM_L); i++){
			// The count arrows use IsRepeat instead of IsButton, and a press on an arrow at its
			// limit neither consumes input nor plays a sound.
			if( m_InputEnable && m_Button[ i ].IsRepeat( ) ){
				// Lowering is allowed only from 2 upward, so the count never drops below 1 here.
				if( 2 <= m_UseNum ){
			m_InputEnable = false;
			AddUseItemNum(-1);
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		}
			}
		}

		for(int i=((int)eButton.CONFIRM_SELECT_NUM_R); i<=((int)eButton.CONFIRM_SELECT_NUM_R); i++){
			if( m_InputEnable && m_Button[ i ].IsRepeat( ) ){
				// Rereads the item on each press, so the upper check uses the current owned count;
				// AddUseItemNum then clamps to the 99-count limit.
				ConsumeItemData itemdata = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_ItemID);
				if( m_UseNum < itemdata.HaveNum ){
			m_InputEnable = false;
			AddUseItemNum(+1);
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		}
			}
		}
	}
	// 入力【結果】
	private void UpdateInputResult(){
		// OK on the result screen closes the window and reports BACK_SCENE.
		for(int i=((int)eButton.RESULT_OK); i<=((int)eButton.RESULT_OK); i++){
			if( m_InputEnable ){
		if( m_Button[ i ].IsButton( ) )	{
			m_InputEnable = false;
			m_Connect.m_Condition = eCondition.BACK_SCENE;
			Close();
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		}
		else if( m_Button[ i ].IsDown( ) )	{
			m_InputEnable = false;
		}
	}
}
	}

//============================================================================
// 表示
//============================================================================
	// 待機エフェクト
	private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess=false){
		// Marks the state being left, so its screen gets a closing animation now and is hidden
		// when the effect ends.
		if(m_Process != eProcess.NULL){
			m_CancelProcessFlag[(int)m_Process] = true;
		}

		// Flags persist until UpdateWaitEffect completes, so several quick switches can queue more
		// than one screen to close and clear.
		for(int i=0; i<(int)eProcess.MAX; i++){
			if(m_CancelProcessFlag[i]){
				switch(i){
				case (int)eProcess.SELECT:
				{
					// Closing animation 3 on the screen's window sprite; m_AnimeSpriteIndex is
					// then overwritten by the new screen's opening animation.
					if(m_ProcessPlayAnimeEnd){
						int index = ((int)eSprite.SELECT_SKILL_UP_WINDOW_02);
						m_AnimeSpriteIndex = index;
						m_Sprite[m_AnimeSpriteIndex].AnimPlay(3);
						m_Sprite[m_AnimeSpriteIndex].AnimSample();
					}
					break;
				}
				case (int)eProcess.CONFIRM:
					if(m_ProcessPlayAnimeEnd){
						int index = ((int)eSprite.CONFIRM_SKILL_UP_WINDOW_02);
						m_AnimeSpriteIndex = index;
						m_Sprite[m_AnimeSpriteIndex].AnimPlay(3);
						m_Sprite[m_AnimeSpriteIndex].AnimSample();
					}
					break;
				case (int)eProcess.RESULT:
					if(m_ProcessPlayAnimeEnd){
						int index = ((int)eSprite.RESULT_SKILL_UP_WINDOW_02);
						m_AnimeSpriteIndex = index;
						m_Sprite[m_AnimeSpriteIndex].AnimPlay(3);
						m_Sprite[m_AnimeSpriteIndex].AnimSample();
					}
					break;
				}
			}
		}

		// 次にエフェクトが終わったら完了
		switch(nextProcess){
		// Each SetDisp* sets m_Process to its own screen, but the assignment below replaces it
		// with WAIT_EFFECT.
		case eProcess.SELECT:
			SetDispSelect(changeProcess);
			break;
		case eProcess.CONFIRM:
			SetDispConfirm(changeProcess);
			break;
		case eProcess.RESULT:
			SetDispResult(changeProcess);
			break;
		}

		// プロセスセット
		m_Process = eProcess.WAIT_EFFECT;
		// The process is set after drawing, so the WAIT_EFFECT state and its timer always start
		// from this call.
		m_NextProcess = nextProcess;

		// タイマー
		m_ProcessTimer = 0.0f;
	}
	// 選択
	private void SetDispSelect(bool changeProcess=false)
	{
		// 消耗アイテムデータテーブル
		ConsumeItemData itemdata = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_ItemID);
		// types defaults to all false, so item effects not listed in the switch below match no
		// skill.
		SkillInfoData[] skilldata = new SkillInfoData[DECK_SKILL_NUM];
		bool[] types = new bool[DECK_SKILL_NUM];

		// デッキ
		m_EnableSelectDeckL = 0 < m_SelectDeck ? true : false;
		// The previous-set arrow shows when the index is above 0, and the next-set arrow when it
		// is below the set count minus 1.
		int max;
		if(m_TagFlag){
			max = MonoSingleton<UserData>.instance.TagDeckNum;
		}else{
			max = MonoSingleton<UserData>.instance.DeckNum;
		}
		m_EnableSelectDeckR = m_SelectDeck < (max-1) ? true : false;

		// スキル
		for(int i=0; i<DECK_SKILL_NUM; i++){
			if(m_TagFlag){
				// Fills the slot arrays for the shown set; the confirm screen later reads these
				// values by m_SelectSlot.
				m_SkillID[i] = MonoSingleton<UserData>.instance.GetTagDeckSkillId(m_SelectDeck, i);
			}else{
				m_SkillID[i] = MonoSingleton<UserData>.instance.GetDeckSkillId(m_SelectDeck, i);
			}
			skilldata[i] = MonoSingleton<SkillInfo>.instance.GetData(m_SkillID[i]);
			// Example: DefaultCount 10, BaseAddCount 2 and AddCount 3 give a base of 12, an
			// item-added value of 3 and a total of 15.
			m_SkillCount[i] = skilldata[i].DefaultCount + skilldata[i].BaseAddCount;
			m_SkillCountItem[i] = skilldata[i].AddCount;
			m_SkillCountTotal[i] = skilldata[i].DefaultCount + skilldata[i].BaseAddCount + skilldata[i].AddCount;

			// The effect either matches a skill level (SkillRange 2 to 5), matches an attack
			// attribute, or matches any skill.
			switch( itemdata.ItemEffect ){
			case ConsumeItemData.eItemEffect.COUNT_UP_USE_SKILL_LV2:	types[i] = (skilldata[i].SkillRange == 2) ? true :false;	break;
			case ConsumeItemData.eItemEffect.COUNT_UP_USE_SKILL_LV3:	types[i] = (skilldata[i].SkillRange == 3) ? true :false;	break;
			case ConsumeItemData.eItemEffect.COUNT_UP_USE_SKILL_LV4:	types[i] = (skilldata[i].SkillRange == 4) ? true :false;	break;
			case ConsumeItemData.eItemEffect.COUNT_UP_USE_SKILL_LV5:	types[i] = (skilldata[i].SkillRange == 5) ? true :false;	break;
			case ConsumeItemData.eItemEffect.COUNT_UP_USE_SKILL_STRIKE:	types[i] = (skilldata[i].AttackAttribute == BattleConst.eAttackAttribute.STRIKE) ? true :false;	break;
			case ConsumeItemData.eItemEffect.COUNT_UP_USE_SKILL_CHOKE:	types[i] = (skilldata[i].AttackAttribute == BattleConst.eAttackAttribute.CHOKE) ? true :false;	break;
			case ConsumeItemData.eItemEffect.COUNT_UP_USE_SKILL_FLIP:	types[i] = (skilldata[i].AttackAttribute == BattleConst.eAttackAttribute.FLIP) ? true :false;	break;
			case ConsumeItemData.eItemEffect.COUNT_UP_USE_SKILL_JUMP:	types[i] = (skilldata[i].AttackAttribute == BattleConst.eAttackAttribute.JUMP) ? true :false;	break;
			case ConsumeItemData.eItemEffect.COUNT_UP_USE_SKILL_ALL:	types[i] = true;	break;
			}
			if( types[i] ){
				// Example with item Value 5: a total of 94 gives 99 and ENABLE, while 95 gives 100
				// and OVER_COUNT. An over-count skill can still be picked, and its confirm screen
				// shows the warning.
				if( m_SkillCountTotal[i] + itemdata.Value > 99 ){
					m_SkillUseEnable[i] = eUseEnable.OVER_COUNT;
				}else{
					m_SkillUseEnable[i] = eUseEnable.ENABLE;
				}
			}else{
				m_SkillUseEnable[i] = eUseEnable.DISABLE;
			}
		}

		// スロット数を変更
		{
			// Turns on select sprites 1-8; BG is handled by Open.
			int siStart = ((int)eSprite.SELECT_SKILL_UP_WINDOW_01);
			int siEnd = ((int)eSprite.SELECT_TEXT_SKILL_SET_02);
			for(int i=siStart; i<=siEnd; ++i ){
				m_Sprite[i].gameObject.SetActive(true);
			}
		}

		// 背景アニメーション
		if( changeProcess && m_ProcessPlayAnimeStart ){
			// The opening animation plays only on a screen change, not when the skill set is
			// switched in place.
			int spriteIndex = ((int)eSprite.SELECT_SKILL_UP_WINDOW_02);
			m_AnimeSpriteIndex = spriteIndex;
			m_Sprite[m_AnimeSpriteIndex].AnimPlay(0);
			m_Sprite[m_AnimeSpriteIndex].AnimSample();
		}

		// ボタン
		{
			// Shows cancel and the three plates; the two arrows follow their enable flags below.
			int bIndexStart = ((int)eButton.SELECT_CANCEL);
			int bIndexEnd = ((int)eButton.SELECT_SKILL_SET_LEFT)-1;
			for(int i=bIndexStart; i<=bIndexEnd; ++i ){
				m_Button[ i ].SetVisible( true );
			}
		}
    	m_Button[((int)eButton.SELECT_SKILL_SET_LEFT)].SetVisible(m_EnableSelectDeckL);
    	m_Button[((int)eButton.SELECT_SKILL_SET_RIGHT)].SetVisible(m_EnableSelectDeckR);
        // A plate whose skill does not match the item's effect is disabled; ClearDrawSelect resets
        // this.
        m_Button[((int)eButton.SELECT_PLATE_SKILL_01)].SetDisable(!types[0] ? true : false);
        m_Button[((int)eButton.SELECT_PLATE_SKILL_02)].SetDisable(!types[1] ? true : false);
        m_Button[((int)eButton.SELECT_PLATE_SKILL_03)].SetDisable(!types[2] ? true : false);

		// テキスト
		{
			// Covers all fifteen DECK_* texts.
			int TextIndexStart = ((int)eText.DECK_SKILL_NAME_1);
			int TextIndexEnd = ((int)eText.CONFIRM_SKILL_NAME_01)-1;
			for(int i=TextIndexStart; i<=TextIndexEnd; ++i ){
				m_Text[ i ].gameObject.SetActive( true );
			}
		}
		Color textWhiteColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		// Matching skills use white text and others use this dimmer 0.6 colour with 0.6 alpha.
		Color textYelloColor = new Color(0.6f, 0.6f, 0.6f, 0.6f);
        for (int i = 0; i < DECK_SKILL_NUM; i++)
        {
            // Damage comes from the player's or partner's stats through GetDamage, not from the
            // skill table alone.
            int damage = GetDamage(m_SkillID[i]);

			string levelstr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, skilldata[i].SkillRange );
			string damagestr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage );
			string disciplinestr= string.Empty;
			// A discipline of -1 or lower leaves the field empty; otherwise a leading space is
			// added before the text.
			if( -1 < skilldata[i].Discipline ){
				disciplinestr += " "+MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, skilldata[i].Discipline );
			}
			string countstr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT, m_SkillCount[i] );
			// The item-added part is appended only when positive, for example a base of 12 with 3
			// added shows the count text followed by "＋3".
			countstr += (m_SkillCountItem[i] <= 0) ? string.Empty : "＋"+m_SkillCountItem[i].ToString();

			m_Text[i + ((int)eText.DECK_SKILL_NAME_1)].SetText( skilldata[i].SkillName );	
			m_Text[i + ((int)eText.DECK_SKILL_LEVEL_1)].SetText( levelstr );	
			m_Text[i + ((int)eText.DECK_SKILL_DAMAGE_1)].SetText( damagestr );	
			m_Text[i + ((int)eText.DECK_SKILL_DISCIPLINE_1)].SetText( disciplinestr );	
			m_Text[i + ((int)eText.DECK_SKILL_COUNT_1)].SetText( countstr );	
			m_Text[i + ((int)eText.DECK_SKILL_NAME_1)].gameObject.GetComponent<Renderer>().material.color = types[i] ? textWhiteColor : textYelloColor;
			m_Text[i + ((int)eText.DECK_SKILL_LEVEL_1)].gameObject.GetComponent<Renderer>().material.color = types[i] ? textWhiteColor : textYelloColor;
			m_Text[i + ((int)eText.DECK_SKILL_DAMAGE_1)].gameObject.GetComponent<Renderer>().material.color = types[i] ? textWhiteColor : textYelloColor;
			m_Text[i + ((int)eText.DECK_SKILL_DISCIPLINE_1)].gameObject.GetComponent<Renderer>().material.color = types[i] ? textWhiteColor : textYelloColor;
			m_Text[i + ((int)eText.DECK_SKILL_COUNT_1)].gameObject.GetComponent<Renderer>().material.color = types[i] ? textWhiteColor : textYelloColor;

            // Names longer than 18 characters shrink horizontally by 0.035 per extra character;
            // for example 22 characters give 1 - 4 × 0.035 = 0.86. Indexing m_Text by slot works
            // because the name texts are entries 0-2.
            int defLength = 18;
			if( skilldata[i].SkillName.Length <= defLength )
            {
				m_Text[i].transform.localScale = Vector3.one;
			}
			else
            {
				float scaleX = 1.0f - (skilldata[i].SkillName.Length - defLength) * 0.035f;
				m_Text[i].transform.localScale = new Vector3(scaleX, 1.0f, 1.0f);
			}

		}

		// 数字
		for(int i=0; i<=0; i++){
			// Only number 0 (the skill-set number) belongs to this screen.
			m_Number[i].SetVisible( true );		
		}

		// スキルセットNo
		int deckno = m_SelectDeck+1;
		// Shown one-based, so index 0 appears as 1.
		m_Number[0].ChangeDisp( deckno );


		// アイコン
		for(int i=0; i<=2; i++){
			m_Icon[i].SetVisible(true);
		}
		for(int i=0; i<=2; i++){
			int id = i;
			// Each icon shows the attack attribute of its slot's skill.
			m_Icon[ i ].ChangeDisp( (int)skilldata[id].AttackAttribute );
		}


		// 選択表示へ
		m_Process = eProcess.SELECT;
	}
	// 決定
	private void SetDispConfirm(bool changeProcess=false)
	{
        // データ
        ConsumeItemData itemdata = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_ItemID);
		// Reads the skill by m_SelectSkillID, which the plate press copied from m_SkillID at
		// m_SelectSlot.
		SkillInfoData skilldata = MonoSingleton<SkillInfo>.instance.GetData(m_SelectSkillID);
		// Example: AddCount 3 and item Value 5 give 8, the added part after one item.
		m_SelectSkillCount = m_SkillCountItem[m_SelectSlot] + itemdata.Value;
		// For an over-count skill, OK and the count controls are hidden and a warning is shown.
		bool use_limit = (m_SkillUseEnable[m_SelectSlot] == eUseEnable.OVER_COUNT) ? true : false;

		// スロット数を変更
		for(int i=((int)eSprite.CONFIRM_SKILL_UP_WINDOW_01); i<=((int)eSprite.CONFIRM_PLATE_SKILL_02); i++){
			m_Sprite[i].gameObject.SetActive( true );
		}

		// アイテム画像を変更
        string sIconTexturePath = MenuCommon.GetConsumeItemIconTexturePath(m_ItemID);
        // The UV rectangle is sized from the item-icon layout entry, so the loaded texture fills
        // that sprite's size.
        Rect uv = new Rect(0.0f, 0.0f, m_SpriteInit[(int)eLayout.CONFIRM_ITEM_ICON].m_Rect.width, m_SpriteInit[(int)eLayout.CONFIRM_ITEM_ICON].m_Rect.height);
        m_Sprite[(int)eSprite.CONFIRM_ITEM_ICON].ChangeSpriteTexture(sIconTexturePath, uv, false);

		// 背景アニメーション
		if( changeProcess && m_ProcessPlayAnimeStart ){
			int spriteIndex = ((int)eSprite.CONFIRM_SKILL_UP_WINDOW_02);
			m_AnimeSpriteIndex = spriteIndex;
			m_Sprite[m_AnimeSpriteIndex].AnimPlay(0);
			m_Sprite[m_AnimeSpriteIndex].AnimSample();
		}

		// ボタン
		for(int i=((int)eButton.CONFIRM_CANCEL); i<=((int)eButton.CONFIRM_OK); i++){
			m_Button[ i ].SetVisible( true );
		}
        // CANCEL and OK are first shown together, and then OK is hidden again when the count would
        // go over the limit.
        m_Button[((int)eButton.CONFIRM_OK)].SetVisible(use_limit ? false : true);

		// テキスト
		for(int i=((int)eText.CONFIRM_SKILL_NAME_01); i<=((int)eText.CONFIRM_WARNING); i++){
			m_Text[i].gameObject.SetActive( true );
		}
		// Uses the slot's id, which is the same id as m_SelectSkillID.
		int damage = GetDamage(m_SkillID[m_SelectSlot]);
		string levelstr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, skilldata.SkillRange );
		string damagestr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage );
		string disciplinestr= string.Empty;
		if( -1 < skilldata.Discipline ){
			disciplinestr += " "+MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, skilldata.Discipline );
		}
		// The first plate shows the count before the item is used, in the same "base＋added" form
		// as the select screen.
		string countstr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT, m_SkillCount[m_SelectSlot] );
		countstr += (m_SkillCountItem[m_SelectSlot] <= 0) ? string.Empty : "＋"+m_SkillCountItem[m_SelectSlot].ToString();
		// This "after" text assumes one item; unless the skill is over count, the AddUseItemNum
		// call at the end overwrites it with the chosen m_UseNum.
		string countaddstr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT, m_SkillCount[m_SelectSlot] );
		countaddstr += "＋"+m_SelectSkillCount.ToString();

				m_Text[((int)eText.CONFIRM_SKILL_NAME_01)].SetText( skilldata.SkillName );	
		m_Text[((int)eText.CONFIRM_SKILL_LEVEL_01)].SetText( levelstr );	
		m_Text[((int)eText.CONFIRM_SKILL_DAMAGE_01)].SetText( damagestr );	
		m_Text[((int)eText.CONFIRM_SKILL_DISCIPLINE_01)].SetText( disciplinestr );	
		m_Text[((int)eText.CONFIRM_SKILL_USE_01)].SetText( countstr );	

				m_Text[((int)eText.CONFIRM_SKILL_NAME_02)].SetText( skilldata.SkillName );	
		m_Text[((int)eText.CONFIRM_SKILL_LEVEL_02)].SetText( levelstr );	
		m_Text[((int)eText.CONFIRM_SKILL_DAMAGE_02)].SetText( damagestr );	
		m_Text[((int)eText.CONFIRM_SKILL_DISCIPLINE_02)].SetText( disciplinestr );	
		m_Text[((int)eText.CONFIRM_SKILL_USE_02)].SetText( countaddstr );	

        int defLength = 18;
        if (skilldata.SkillName.Length <= defLength)
        {
			m_Text[((int)eText.CONFIRM_SKILL_NAME_01)].transform.localScale = Vector3.one;
			m_Text[((int)eText.CONFIRM_SKILL_NAME_02)].transform.localScale = Vector3.one;
		}
        else
        {
			float scaleX = 1.0f - (skilldata.SkillName.Length - defLength) * 0.035f;
			m_Text[((int)eText.CONFIRM_SKILL_NAME_01)].transform.localScale = new Vector3(scaleX, 1.0f, 1.0f);
			m_Text[((int)eText.CONFIRM_SKILL_NAME_02)].transform.localScale = new Vector3(scaleX, 1.0f, 1.0f);
		}

				// The item's own text is written on each draw, so HaveNum reflects the item's
				// current count.
				string name = itemdata.Name;
		string havenum = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSCUI_TEXT_HAVE_COUNT)+itemdata.HaveNum;
		string numberx = "X";
		m_Text[((int)eText.CONFIRM_ITEM_NAME)].SetText( name );	
		m_Text[((int)eText.CONFIRM_ITEM_HAVE_NUM)].SetText( havenum );	
		m_Text[((int)eText.CONFIRM_ITEM_NUMBER_X)].SetText( numberx );	

		// The second plate turns red and the warning is filled in only for OVER_COUNT; otherwise
		// it is reset to white and the warning is emptied.
		if( use_limit ){
			Color red = new Color(1.0f, 0.0f, 0.0f, 1.0f);
				m_Text[((int)eText.CONFIRM_SKILL_NAME_02)].gameObject.GetComponent<Renderer>().material.color = red;
			m_Text[((int)eText.CONFIRM_SKILL_LEVEL_02)].gameObject.GetComponent<Renderer>().material.color = red;
			m_Text[((int)eText.CONFIRM_SKILL_DAMAGE_02)].gameObject.GetComponent<Renderer>().material.color = red;
			m_Text[((int)eText.CONFIRM_SKILL_DISCIPLINE_02)].gameObject.GetComponent<Renderer>().material.color = red;
			m_Text[((int)eText.CONFIRM_SKILL_USE_02)].gameObject.GetComponent<Renderer>().material.color = red;
			// The warning text is built with the value 100 passed to the message.
			string warning = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSCUI_MESSAGE_NOT_UP_SKILL_USE_COUNT, 100);
			m_Text[((int)eText.CONFIRM_WARNING)].SetLineSpacing(0.6f);
			m_Text[((int)eText.CONFIRM_WARNING)].SetText( warning );	
			m_Text[((int)eText.CONFIRM_WARNING)].SetAnchor(TextAnchor.MiddleCenter);
		}else{
			Color white = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				m_Text[((int)eText.CONFIRM_SKILL_NAME_02)].gameObject.GetComponent<Renderer>().material.color = white;
			m_Text[((int)eText.CONFIRM_SKILL_LEVEL_02)].gameObject.GetComponent<Renderer>().material.color = white;
			m_Text[((int)eText.CONFIRM_SKILL_DAMAGE_02)].gameObject.GetComponent<Renderer>().material.color = white;
			m_Text[((int)eText.CONFIRM_SKILL_DISCIPLINE_02)].gameObject.GetComponent<Renderer>().material.color = white;
			m_Text[((int)eText.CONFIRM_SKILL_USE_02)].gameObject.GetComponent<Renderer>().material.color = white;
			m_Text[((int)eText.CONFIRM_WARNING)].SetText( string.Empty );	
		}

		// アイコン
		for(int i=((int)eIcon.CONFIRM_SKILL_01); i<=((int)eIcon.CONFIRM_SKILL_02); i++){
			m_Icon[ i ].ChangeDisp( (int)skilldata.AttackAttribute );
			m_Icon[ i ].SetVisible(true);
		}
		for(int i=((int)eIcon.CONFIRM_ARROW); i<=((int)eIcon.CONFIRM_ARROW); i++){
			m_Icon[ i ].SetVisible(true);
			// The arrow icon is started with a 0.125 interval each time the confirm screen is
			// drawn.
			m_Icon[ i ].StartAnime(0.125f);
		}

		// 値の設定
		AddUseItemNum();

		// 決定表示へ
		m_Process = eProcess.CONFIRM;
	}
	// 結果
	private void SetDispResult(bool changeProcess=false)
	{
		// データ
		SkillInfoData skilldata = MonoSingleton<SkillInfo>.instance.GetData(m_SelectSkillID);

		// スロット数を変更
		for(int i=((int)eSprite.RESULT_SKILL_UP_WINDOW_01); i<=((int)eSprite.RESULT_PLATE_SKILL_01); i++){
			// Turns on result sprites 16-20.
			m_Sprite[i].gameObject.SetActive( true );
		}

		// 背景アニメーション
		if( changeProcess && m_ProcessPlayAnimeStart ){
			int spriteIndex = ((int)eSprite.RESULT_SKILL_UP_WINDOW_02);
			m_AnimeSpriteIndex = spriteIndex;
			m_Sprite[spriteIndex].AnimPlay(0);
			m_Sprite[spriteIndex].AnimSample();
		}

		// ボタン
		for(int i=((int)eButton.RESULT_OK); i<=((int)eButton.RESULT_OK); i++){
			m_Button[ i ].SetVisible( true );
		}

		// テキスト
		for(int i=((int)eText.RESULT_SKILL_NAME_01); i<=((int)eText.RESULT_SKILL_USE_01); i++){
			m_Text[i].gameObject.SetActive( true );
		}
		// The result is read again from SkillInfo, so it reflects whatever counts the table holds
		// when ChangeDispResult is called.
		int damage = GetDamage(m_SelectSkillID);
		string levelstr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, skilldata.SkillRange );
		string damagestr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage );
		string disciplinestr= string.Empty;
		if( -1 < skilldata.Discipline ){
			disciplinestr += " "+MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, skilldata.Discipline );
		}
		// Uses the string-parameter text variant, passing "base＋AddCount" with the stored base and
		// the freshly read AddCount.
		string countstr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, m_SkillCount[m_SelectSlot].ToString()+"＋"+skilldata.AddCount.ToString() );

		m_Text[((int)eText.RESULT_SKILL_NAME_01)].SetText( skilldata.SkillName );	
		m_Text[((int)eText.RESULT_SKILL_LEVEL_01)].SetText( levelstr );	
		m_Text[((int)eText.RESULT_SKILL_DAMAGE_01)].SetText( damagestr );	
		m_Text[((int)eText.RESULT_SKILL_DISCIPLINE_01)].SetText( disciplinestr );	
		m_Text[((int)eText.RESULT_SKILL_USE_01)].SetText( countstr );	

        int defLength = 18;
        if (skilldata.SkillName.Length <= defLength)
        {
			m_Text[((int)eText.RESULT_SKILL_NAME_01)].transform.localScale = Vector3.one;
		}
        else
        {
			// Uses the same name-shrink rule as the other screens: 0.035 per character beyond 18.
			float scaleX = 1.0f - (skilldata.SkillName.Length - defLength) * 0.035f;
			m_Text[((int)eText.RESULT_SKILL_NAME_01)].transform.localScale = new Vector3(scaleX, 1.0f, 1.0f);
		}

		// スキル
		for(int i=((int)eIcon.RESULT_SKILL_01); i<=((int)eIcon.RESULT_SKILL_01); i++){
			m_Icon[ i ].ChangeDisp( (int)skilldata.AttackAttribute );
			m_Icon[ i ].SetVisible(true);
		}

		// 結果表示へ
		m_Process = eProcess.RESULT;
	}

	// クリア【選択】
	private void ClearDrawSelect()
	{
    	// スロット数を変更
    	for(int i=((int)eSprite.BG)+1; i<=((int)eSprite.SELECT_TEXT_SKILL_SET_02); i++){
			// Starts after BG, so the background stays up while screens change.
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン
		{
			int bIndexStart = ((int)eButton.SELECT_CANCEL);
			int bIndexEnd = ((int)eButton.SELECT_SKILL_SET_RIGHT);
			for(int i=bIndexStart; i<=bIndexEnd; ++i ){
                // Clears the disabled state as well as hiding, so plates start enabled the next
                // time they are drawn.
                m_Button[i].SetDisable(false);
				m_Button[ i ].SetVisible( false );
			}
		}

		// テキスト
		{
			int TextIndexStart = ((int)eText.DECK_SKILL_NAME_1);
			int TextIndexEnd = ((int)eText.CONFIRM_SKILL_NAME_01)-1;
			for(int i=TextIndexStart; i<=TextIndexEnd; ++i ){
				m_Text[ i ].gameObject.SetActive( false );
			}
		}

		// 数値
        for (int i = ((int)eNumber.SKILL_SET); i <= ((int)eNumber.SKILL_SET); i++)
        {
			// Only the skill-set number; the count number belongs to the confirm screen.
			m_Number[i].SetVisible( false );
		}

		// アイコン
        for(int i=((int)eIcon.SELECT_SKILL_01); i<=((int)eIcon.SELECT_SKILL_03); i++){
			m_Icon[ i ].SetVisible(false);
		}
	}
	// クリア【決定】
	private void ClearDrawConfirm()
	{
    	// スロット数を変更
        for (int i = ((int)eSprite.CONFIRM_SKILL_UP_WINDOW_01); i <= ((int)eSprite.CONFIRM_PLATE_SKILL_02); i++)
        {
			// Hides confirm sprites 9-15.
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン
		for(int i=((int)eButton.CONFIRM_CANCEL); i<=((int)eButton.CONFIRM_SELECT_NUM_R); i++){
			// Covers the confirm cancel and OK buttons as well as both count arrows.
			m_Button[ i ].SetVisible( false );
		}

		// テキスト
		for(int i=((int)eText.CONFIRM_SKILL_NAME_01); i<=((int)eText.CONFIRM_WARNING); i++){
			m_Text[i].gameObject.SetActive( false );
		}

		// 数値
		for(int i=((int)eNumber.CONFIRM_USE_NUM); i<=((int)eNumber.CONFIRM_USE_NUM); i++){
			m_Number[i].SetVisible( false );
		}

		// アイコン
		for(int i=((int)eIcon.CONFIRM_SKILL_01); i<=((int)eIcon.CONFIRM_SKILL_02); i++){
			m_Icon[ i ].SetVisible(false);
		}

		// シェブロン
		for(int i=((int)eIcon.CONFIRM_ARROW); i<=((int)eIcon.CONFIRM_ARROW); i++){
			// The arrow icon is hidden separately because it sits after RESULT_SKILL_01 in eIcon.
			m_Icon[ i ].SetVisible(false);
		}
	}
	// クリア【結果】
	private void ClearDrawResult()
	{
    	// スロット数を変更
		for(int i=((int)eSprite.RESULT_SKILL_UP_WINDOW_01); i<=((int)eSprite.RESULT_PLATE_SKILL_01); i++){
			// Hides result sprites 16-20.
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン
		for(int i=((int)eButton.RESULT_OK); i<=((int)eButton.RESULT_OK); i++){
			m_Button[ i ].SetVisible( false );
		}

		// テキスト
		for(int i=((int)eText.RESULT_SKILL_NAME_01); i<=((int)eText.RESULT_SKILL_USE_01); i++){
			m_Text[i].gameObject.SetActive( false );
		}

		// アイコン
		for(int i=((int)eIcon.RESULT_SKILL_01); i<=((int)eIcon.RESULT_SKILL_01); i++){
			m_Icon[ i ].SetVisible(false);
		}
	}
	// すべて描画する
	private void SetDisp()
	{
    	// スロット数を変更
        for (int i = ((int)eSprite.BG); i < ((int)eSprite.MAX); i++)
        {
			// Turns on every sprite, button, text and icon at once; numbers are not touched.
			m_Sprite[i].gameObject.SetActive( true );
		}

		// ボタン
		{
			int bIndexStart = ((int)eButton.SELECT_CANCEL);
			int bIndexEnd = ((int)eButton.MAX);
			for(int i=bIndexStart; i<bIndexEnd; ++i ){
				m_Button[ i ].SetVisible( true );
			}
		}

		// テキスト
		for(int i=((int)eText.DECK_SKILL_NAME_1); i<((int)eText.MAX); i++){
			m_Text[i].gameObject.SetActive( true );
		}

		// アイコン
		for(int i=((int)eIcon.SELECT_SKILL_01); i<((int)eIcon.MAX); i++){
			m_Icon[ i ].SetVisible(true);
		}
	}
	// 消去描画
	private void ClearDraw()
	{
    	// スロット数を変更
        for (int i = ((int)eSprite.BG); i < ((int)eSprite.MAX); i++)
        {
			// Hides everything including BG; numbers are left alone but become hidden through
			// their inactive window parents.
			m_Sprite[i].gameObject.SetActive( false );
		}

		// ボタン
		{
			int bIndexStart = ((int)eButton.SELECT_CANCEL);
			int bIndexEnd = ((int)eButton.MAX);
			for(int i=bIndexStart; i<bIndexEnd; ++i ){
				m_Button[ i ].SetVisible( false );
			}
		}


		// テキスト
		for(int i=((int)eText.DECK_SKILL_NAME_1); i<((int)eText.MAX); i++){
			m_Text[i].gameObject.SetActive( false );
		}

		// アイコン
		for(int i=((int)eIcon.SELECT_SKILL_01); i<((int)eIcon.MAX); i++){
			m_Icon[ i ].SetVisible(false);
		}
	}
	/// <summary>
	/// Both branches pass the same fixed values for the third, eleventh and twelfth arguments, and
	/// differ in the stat source, member type and bonus point.
	/// </summary>
	private int GetDamage(int skillID){
		float dmg = 0.0f;
		if(m_TagFlag){
			// Tag mode uses the partner's style, level, combination and hurt data, with PARTNER as
			// the member type.
			dmg = BattleConst.GetDamage(
				skillID,
				MonoSingleton<UserData>.instance.TagStyle,
				true,
				MonoSingleton<UserData>.instance.TagLevel,
				MonoSingleton<UserData>.instance.TagAttackUpRateFullPoint,
				MonoSingleton<UserData>.instance.TagCombinationUpSkillId,
				MonoSingleton<UserData>.instance.TagCombinationUpSkillNum,
				MonoSingleton<UserData>.instance.TagCombinationUpSkillAttack,
				MonoSingleton<UserData>.instance.TagHurtCategory,
				m_DamageCond,
				0,
				-1,
				BattleConst.eMemberType.PARTNER,
				MonoSingleton<UserData>.instance.TagBonusTechnicPoint
			);
		}else{
			// The player's branch uses MAIN and passes 0 for the bonus point.
			dmg = BattleConst.GetDamage(
				skillID,
				MonoSingleton<UserData>.instance.Style,
				true,
				MonoSingleton<UserData>.instance.level,
				MonoSingleton<UserData>.instance.AttackUpRateFullPoint,
				MonoSingleton<UserData>.instance.CombinationUpSkillId,
				MonoSingleton<UserData>.instance.CombinationUpSkillNum,
				MonoSingleton<UserData>.instance.CombinationUpSkillAttack,
				MonoSingleton<UserData>.instance.HurtCategory,
				m_DamageCond,
				0,
				-1,
				BattleConst.eMemberType.MAIN,
				0//bonusTechnicPoint
			);
		}
		// Casting to int truncates toward zero, for example 123.9 becomes 123.
		return (int)dmg;
	}
	/// <summary>
	/// With add 0 this only redraws and clamps the current count; the arrow handlers pass -1 or +1.
	/// </summary>
	private void AddUseItemNum( int add = 0 ){
		// When over count, the count controls, the "X" and the number are all hidden and m_UseNum
		// is left unchanged.
		bool use_limit = (m_SkillUseEnable[m_SelectSlot] == eUseEnable.OVER_COUNT) ? true : false;
		if( use_limit ){
			m_EnableSelectUseL = false;
			m_EnableSelectUseR = false;
			m_Button[((int)eButton.CONFIRM_SELECT_NUM_L)].SetVisible(false);
			m_Button[((int)eButton.CONFIRM_SELECT_NUM_R)].SetVisible(false);
			m_Text[((int)eText.CONFIRM_ITEM_NUMBER_X)].gameObject.SetActive(false);
			m_Number[(int)eNumber.CONFIRM_USE_NUM].SetVisible( false );
		}else{
			// データ
			ConsumeItemData itemdata = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_ItemID);
			SkillInfoData skilldata = MonoSingleton<SkillInfo>.instance.GetData(m_SelectSkillID);

			// 更新
			m_EnableSelectUseL = true;
			// Both arrows start enabled and are switched off below by whichever clamp applies.
			m_EnableSelectUseR = true;
			m_UseNum += add;

			// 使用個数の選択の上限を決める
			int max = 0;
			// The base total is computed again from the skill table rather than taken from
			// m_SkillCountTotal.
			int skilldefCount = skilldata.DefaultCount + skilldata.BaseAddCount + skilldata.AddCount;
			// The maximum is the largest item count up to HaveNum that keeps the total at or below
			// 99. Example: a total of 90, Value 3 and HaveNum 5 give 93, 96 and 99, then 102 stops
			// the loop, so the maximum is 3.
			for(int i=1; i<=itemdata.HaveNum; i++){
				int skillTotalCnt = skilldefCount + itemdata.Value * i;
				if(skillTotalCnt > 99){
					break;
				}
				max = i;
			}

			// 使用限界内
			if( m_UseNum <= 1 ){
				// The lower clamp runs first; when the maximum is 0 (for example HaveNum 0), the
				// upper clamp below then sets m_UseNum to 0.
				m_UseNum = 1;
				m_EnableSelectUseL = false;
			}
			// Reaching the maximum also hides the right arrow, so with a maximum of 1 both arrows
			// are hidden.
			if( max <= m_UseNum ){
				m_UseNum = max;
				m_EnableSelectUseR = false;
			}

			// 選択ボタン更新
			m_Button[((int)eButton.CONFIRM_SELECT_NUM_L)].SetVisible(m_EnableSelectUseL);
			m_Button[((int)eButton.CONFIRM_SELECT_NUM_R)].SetVisible(m_EnableSelectUseR);

			// 選択数を更新
			m_Text[((int)eText.CONFIRM_ITEM_NUMBER_X)].gameObject.SetActive(true);
			// Example: AddCount 2, Value 3 and m_UseNum 3 give 2 + 9 = 11, shown as the base count
			// followed by "＋11".
			int totaluse = skilldata.AddCount + itemdata.Value * m_UseNum;
			string countstr = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT, m_SkillCount[m_SelectSlot] );
			countstr += "＋"+totaluse.ToString();
			m_Text[((int)eText.CONFIRM_SKILL_USE_02)].SetText( countstr );
			m_Number[(int)eNumber.CONFIRM_USE_NUM].SetVisible( true );
			// The number's value is updated on every call, so each arrow press refreshes both the
			// count and the "after" text.
			m_Number[(int)eNumber.CONFIRM_USE_NUM].ChangeDisp( m_UseNum );
		}
	}
}
