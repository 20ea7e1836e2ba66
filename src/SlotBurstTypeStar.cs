/*
 * Runs a star-bonus slot machine: Init builds the sprites, buttons, texts, cameras and reel,
 * StartSelectSlot opens slot choice, and the caller feeds taps through UpdateInput each frame
 * while Update scrolls the reel and steps a task state machine. Confirming a slot raises a request
 * flag that the caller polls with IsRequestStartCommunication and answers with
 * SetRotateReelPermit, after which the reel accelerates and a stop button appears. Stopping snaps
 * the nearest plate to the centre and records its reel ID; an ID of 0 raises the rank and spins
 * again, any other ID ends in FINISH with the rank-adjusted bonus readable through GetStarBonus.
 */
using System;
using UnityEngine;

public class SlotBurstTypeStar : MonoBehaviour
{
	/// <summary>
	/// Indexes m_Text; MAX sizes the array and the text setup loop.
	/// </summary>
	private enum eText
	{
		SELECT_SLOT_NAME,
		SELECT_SLOT_EXPLAIN,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Selects which reel tables and step-up pools are used; only SINGLE and TAG reach a table, and
	/// any other mode makes the reel lookups return null.
	/// </summary>
	public enum eMode
	{
		SINGLE,
		TAG,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Values 0 to 2 equal eButton.SELECT_SLOT_00 to SELECT_SLOT_02, so UpdateInput casts a toggle
	/// button index straight to a level, and button indices 1 and 2 are the CHANCE and SUPER_CHANCE
	/// toggles.
	/// </summary>
	public enum eLevel
	{
		NORMAL,
		CHANCE,
		SUPER_CHANCE,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// The value is used as an array index: rank + 1 is the texture folder number, rank picks the
	/// background texture and the flash colour row, and FINISH adds 0, 20 or 40 to the stop ID by
	/// rank.
	/// </summary>
	public enum eRank
	{
		NORMAL = 0,
		STEP_UP_1 = 1,
		STEP_UP_2 = 2,
		MAX = 3,
		NULL = -1
	}

	/// <summary>
	/// Normal flow is WAIT, SELECT_SLOT, ROLL_REEL, STOP_EFFECT, then FINISH; a stop on ID 0 goes
	/// STOP_EFFECT, RANK_UP_EFFECT, RETRY_SLOT and back to ROLL_REEL.
	/// </summary>
	private enum eTask
	{
		WAIT,
		SELECT_SLOT,
		ROLL_REEL,
		STOP_EFFECT,
		RANK_UP_EFFECT,
		RETRY_SLOT,
		FINISH,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Entries 0 to 11 share their values with eSprite, so sprite i is built from layout entry i;
	/// entries 12 to 14 are only alternative frame textures that ChangeSlot applies for each level.
	/// </summary>
	private enum eLayout
	{
		START = 0,
		OVER_BLACK = 0,
		FRAME_SLOT = 1,
		PLATE_EFFECT_00 = 2,
		PLATE_EFFECT_01 = 3,
		PLATE_EFFECT_02 = 4,
		PLATE_EFFECT_03 = 5,
		PLATE_EFFECT_04 = 6,
		PLATE_EFFECT_FLASH = 7,
		WINDOW_SELECT_SLOT_EXPLAIN = 8,
		LOGO_STEPUP_CUTIN = 9,
		LOGO_STEPUP_CUTIN_FLASH = 10,
		EFFECT_FRAME_STEPUP = 11,
		LAYOUT_FRAME_SLOT_00 = 12,
		LAYOUT_FRAME_SLOT_01 = 13,
		LAYOUT_FRAME_SLOT_02 = 14,
		MAX = 15,
		NULL = -1
	}

	private enum eSprite
	{
		OVER_BLACK,
		FRAME_SLOT,
		PLATE_EFFECT_00,
		PLATE_EFFECT_01,
		PLATE_EFFECT_02,
		PLATE_EFFECT_03,
		PLATE_EFFECT_04,
		PLATE_EFFECT_FLASH,
		WINDOW_SELECT_SLOT_EXPLAIN,
		LOGO_STEPUP_CUTIN,
		LOGO_STEPUP_CUTIN_FLASH,
		EFFECT_FRAME_STEPUP,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// The order matters: buttons take consecutive runs of the button layout in this order, the
	/// first three double as eLevel values, and several loops rely on these ranges being
	/// contiguous.
	/// </summary>
	private enum eButton
	{
		SELECT_SLOT_00,
		SELECT_SLOT_01,
		SELECT_SLOT_02,
		SELECT_SLOT_OK,
		STOP_SLOT,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Added to the stop ID at STEP_UP_1; STEP_UP_2 adds a literal 40 instead.
	/// </summary>
	private const int ADD_EFFECT_RANK_UP_ID = 20;

	/// <summary>
	/// Negative, so the reel scroll value decreases while spinning; the acceleration curve in
	/// ROLL_REEL meets this exactly at REEL_ACCEL_TIME, since -937.5 * 0.8 * 0.8 = -600.
	/// </summary>
	private const float MAX_REEL_SPEED = -600f;

	/// <summary>
	/// Seconds from spin start until the reel reaches MAX_REEL_SPEED.
	/// </summary>
	private const float REEL_ACCEL_TIME = 0.8f;

	/// <summary>
	/// All four serialized references are read by Init without checks, so they must be assigned in
	/// the inspector.
	/// </summary>
	[SerializeField]
	private TextAsset m_SpriteLayout;

	[SerializeField]
	private TextAsset m_BtnSpriteLayout;

	[SerializeField]
	private GameObject m_WindowCamera3Prefab;

	[SerializeField]
	private GameObject m_WindowCamera4Prefab;

	private GameObject m_Gui;

	private GameObject m_Btn;

	private GameSpriteMan.SpriteInit[] m_SpriteInit;

	private GameSprite2D[] m_Sprite;

	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;

	private GameButton[] m_Button;

	private GameFont[] m_Text;

	/// <summary>
	/// Price of the CHANCE slot, compared with UserData.SpecialMoney to enable its button and
	/// returned by GetPayNJG.
	/// </summary>
	private int m_PayChanceSlotNJG;

	private int m_PaySuperChanceSlotNJG;

	private eMode m_Mode;

	private eRank m_Rank;

	/// <summary>
	/// Event ranking position given to StartSelectSlot; it chooses among three reel tables (1 or
	/// less, 2 to 50, above 50).
	/// </summary>
	private int m_EventMyRank;

	private bool m_InitializeFlag;

	private bool m_FinishFlag;

	private eLevel m_SelectSlotLevel;

	private int m_SelectSlotIndex;

	/// <summary>
	/// Level whose toggle is shown as on; m_OldSelectToggleSlot is -1 except while a toggle is held
	/// down, when it keeps the committed level so the highlight can be restored on release.
	/// </summary>
	private int m_SelectToggleSlot;

	private int m_OldSelectToggleSlot;

	private bool m_SelectSlotFlag;

	/// <summary>
	/// Set when OK is pressed and cleared by SetRotateReelPermit; the caller polls it to know when
	/// to start its own request.
	/// </summary>
	private bool m_RequestSendStartFlag;

	/// <summary>
	/// Once set, the SELECT_SLOT task starts the reel on its next run.
	/// </summary>
	private bool m_PermitRotateFlag;

	private BattleConst.eStarBonus m_StarBonus;

	private bool m_RotateReelFlag;

	/// <summary>
	/// Scroll units per second, 0 or negative; written by the ROLL_REEL task and consumed by
	/// UpdateReel.
	/// </summary>
	private float m_RotateReelSpeed;

	private float m_RotateReelTime;

	/// <summary>
	/// Table of reel IDs the plates show in order; each GetReelID call returns a fresh array, so
	/// the in-place replacements made at STEP_UP_2 affect only the current table.
	/// </summary>
	private int[] m_ReelIDArray;

	private int m_ReelIDNum;

	/// <summary>
	/// Table index shown on the top plate; together with m_TopReelSpriteIndex, which plate sprite
	/// is on top, it maps plates to table entries, and both advance together each time the reel
	/// wraps.
	/// </summary>
	private int m_TopReelEffectIndex;

	private int m_TopReelSpriteIndex;

	private int m_ReelSpriteNum;

	/// <summary>
	/// Reel ID under the centre when the player stopped; 0 triggers a step-up, any other value is
	/// the base bonus.
	/// </summary>
	private int m_StopEffect;

	private eTask m_Task;

	private int m_TaskState;

	private bool m_InitializeTaskFlag;

	/// <summary>
	/// Only the FINISH task reads it, to time its sound.
	/// </summary>
	private float m_TaskTimer;

	private float m_FadeAlpha;

	private RotationCalculator m_RotCalc;

	/// <summary>
	/// Vertical scroll fed to RotationCalculator every frame; it starts at -100 and decreases while
	/// spinning.
	/// </summary>
	private float m_Scroll;

	/// <summary>
	/// Leaves m_InitializeFlag false so Update and UpdateInput do nothing until Init has built the
	/// objects they touch.
	/// </summary>
	private void Awake()
	{
		m_InitializeFlag = false;
		m_FinishFlag = false;
		m_SelectSlotLevel = eLevel.NORMAL;
		m_SelectSlotIndex = -1;
	}

	/// <summary>
	/// The reel moves first, so a speed set by the ROLL_REEL task this frame is applied to the
	/// scroll on the next frame.
	/// </summary>
	private void Update()
	{
		UpdateReel();
		UpdateTask();
	}

	/// <summary>
	/// Must run once before any other public call; it resets all state, then builds the sprites,
	/// buttons, texts, two camera objects and the reel list, and sets m_InitializeFlag last.
	/// </summary>
	public void Init(eMode mode, int payChance, int paySuperChance)
	{
		m_PayChanceSlotNJG = payChance;
		m_PaySuperChanceSlotNJG = paySuperChance;
		m_Mode = mode;
		m_Rank = eRank.NORMAL;
		m_EventMyRank = 0;
		m_InitializeFlag = false;
		m_FinishFlag = false;
		m_SelectSlotLevel = eLevel.NORMAL;
		m_SelectSlotIndex = -1;
		m_SelectToggleSlot = (int)m_SelectSlotLevel;
		m_OldSelectToggleSlot = -1;
		m_SelectSlotFlag = false;
		m_RequestSendStartFlag = false;
		m_PermitRotateFlag = false;
		m_StarBonus = BattleConst.eStarBonus.NON;
		m_RotateReelFlag = false;
		m_RotateReelSpeed = 0f;
		m_RotateReelTime = 0f;
		// m_EventMyRank is 0 here, so this is always the default table for the mode;
		// StartSelectSlot reloads the table through ChangeSlot after setting the event rank.
		m_ReelIDArray = GetReelID(m_SelectSlotLevel);
		m_ReelIDNum = m_ReelIDArray.Length;
		// Starts the reel at a random table position so the opening picture differs between runs.
		m_TopReelEffectIndex = UnityEngine.Random.Range(0, m_ReelIDNum);
		m_TopReelSpriteIndex = 0;
		m_ReelSpriteNum = 0;
		m_StopEffect = 0;
		m_Task = eTask.WAIT;
		m_TaskState = 0;
		m_InitializeTaskFlag = false;
		m_TaskTimer = 0f;
		m_FadeAlpha = 1f;
		m_Scroll = 0f;
		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = base.transform;
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = base.transform;
		// The layout holds eLayout.MAX entries, but only the first eSprite.MAX become sprites; the
		// rest stay available for ChangeSlot.
		m_SpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for (int i = 0; i < (int)eSprite.MAX; i++)
		{
			m_Sprite[i] = GameSpriteMan.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
		}
		// The background goes to the back layer, the reel plates and stop flash to WINDOW_3, which
		// the clipped reel camera renders, and the frame, explanation and step-up art to WINDOW_4.
		m_Sprite[(int)eSprite.OVER_BLACK].SetLayer(GameSpriteMan.eLayer.BACK);
		m_Sprite[(int)eSprite.PLATE_EFFECT_00].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		m_Sprite[(int)eSprite.PLATE_EFFECT_01].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		m_Sprite[(int)eSprite.PLATE_EFFECT_02].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		m_Sprite[(int)eSprite.PLATE_EFFECT_03].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		m_Sprite[(int)eSprite.PLATE_EFFECT_04].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		m_Sprite[(int)eSprite.PLATE_EFFECT_FLASH].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		m_Sprite[(int)eSprite.FRAME_SLOT].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		m_Sprite[(int)eSprite.WINDOW_SELECT_SLOT_EXPLAIN].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN_FLASH].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		m_Sprite[(int)eSprite.EFFECT_FRAME_STEPUP].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		Transform frame = m_Sprite[(int)eSprite.FRAME_SLOT].transform;
		// Parenting the plates to the frame makes their position offsets relative to the slot
		// frame.
		m_Sprite[(int)eSprite.PLATE_EFFECT_00].transform.parent = frame;
		m_Sprite[(int)eSprite.PLATE_EFFECT_01].transform.parent = frame;
		m_Sprite[(int)eSprite.PLATE_EFFECT_02].transform.parent = frame;
		m_Sprite[(int)eSprite.PLATE_EFFECT_03].transform.parent = frame;
		m_Sprite[(int)eSprite.PLATE_EFFECT_04].transform.parent = frame;
		m_Sprite[(int)eSprite.EFFECT_FRAME_STEPUP].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		// The range holds a single sprite, so only the step-up frame effect starts its animation
		// here, while it is hidden by SetRender(false) below.
		for (int j = (int)eSprite.EFFECT_FRAME_STEPUP; j <= (int)eSprite.EFFECT_FRAME_STEPUP; j++)
		{
			m_Sprite[j].AnimPlay(0);
		}
		m_Sprite[(int)eSprite.PLATE_EFFECT_FLASH].SetVisible(false);
		m_Sprite[(int)eSprite.WINDOW_SELECT_SLOT_EXPLAIN].SetVisible(false);
		m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN].SetVisible(false);
		m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN_FLASH].SetVisible(false);
		m_Sprite[(int)eSprite.EFFECT_FRAME_STEPUP].SetRender(false);
		m_BtnSpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
		// Sprite counts per button. Each button takes count + 1 entries from the button layout,
		// and spriteStart tracks the running start index.
		int[] spriteCounts = new int[5] { 1, 2, 2, 1, 1 };
		int spriteStart = 0;
		m_Button = new GameButton[(int)eButton.MAX];
		// Each button takes spriteCounts[k] + 1 layout entries from spriteStart, so the five
		// buttons start at entries 0, 2, 5, 8 and 10 and use 12 entries in all.
		for (int k = 0; k < (int)eButton.MAX; k++)
		{
			m_Button[k] = GameButtonMan.instance.Create(ref m_BtnSpriteInit, spriteCounts[k] + 1, spriteStart, m_Btn.transform, null);
			m_Button[k].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
			spriteStart += spriteCounts[k] + 1;
		}
		// The three level buttons act as toggles and begin switched off until SetVisibleSelectSlot
		// turns on the chosen one.
		for (int l = (int)eButton.SELECT_SLOT_00; l <= (int)eButton.SELECT_SLOT_02; l++)
		{
			m_Button[l].SetToggleReactionOff(true);
		}
		for (int m = (int)eButton.SELECT_SLOT_00; m <= (int)eButton.SELECT_SLOT_02; m++)
		{
			m_Button[m].SetToggleOff();
		}
		// All five buttons start hidden; StartSelectSlot shows the select buttons and the
		// ROLL_REEL task shows the stop button.
		for (int n = 0; n <= (int)eButton.STOP_SLOT; n++)
		{
			m_Button[n].SetVisible(false);
		}
		m_Text = new GameFont[(int)eText.MAX];
		MenuCommon.InitTextParam[] textParams = new MenuCommon.InitTextParam[(int)eText.MAX]
		{
			new MenuCommon.InitTextParam(true, new Vector3(150f, 580f, 8f), 0.6f, 0.7f, TextAnchor.MiddleLeft, GameSpriteMan.eLayer.WINDOW_4, string.Empty, GameFontMan.eFontType.JAPANESE, 0),
			new MenuCommon.InitTextParam(true, new Vector3(190f, 610f, 8f), 0.6f, 0.7f, TextAnchor.MiddleLeft, GameSpriteMan.eLayer.WINDOW_4, string.Empty, GameFontMan.eFontType.JAPANESE, 0)
		};
		for (int textIndex = 0; textIndex < (int)eText.MAX; textIndex++)
		{
			// Only x and y reach GameFontMan.Create; the z value is applied afterwards through
			// SetGameObjectPosZ.
			Vector2 textPos = (Vector2)textParams[textIndex].m_Position;
			m_Text[textIndex] = GameFontMan.instance.Create(GameFontMan.eFontType.JAPANESE, textPos.x, textPos.y, string.Empty, null);
			m_Text[textIndex].SetSize(textParams[textIndex].m_Size);
			m_Text[textIndex].SetLineSpacing(textParams[textIndex].m_LineSpace);
			m_Text[textIndex].SetAnchor(textParams[textIndex].m_Anchor);
			m_Text[textIndex].gameObject.layer = (int)textParams[textIndex].m_Layer;
			m_Text[textIndex].transform.parent = m_Gui.transform;
			m_Text[textIndex].transform.localScale = Vector3.one;
			MenuCommon.SetGameObjectPosZ(m_Text[textIndex].transform, textParams[textIndex].m_Position.z);
			m_Text[textIndex].transform.name = "GAME_FONT_" + (eText)textIndex;
			m_Text[textIndex].SetVisible(false);
		}
		GameObject windowCamera3 = UnityEngine.Object.Instantiate(m_WindowCamera3Prefab);
		Camera camera3 = windowCamera3.GetComponent<Camera>();
		windowCamera3.transform.parent = base.transform;
		// The reel camera rect is one plate wide plus 20 and three plates tall, centred on the
		// frame; for a 200 by 100 plate with the frame at (480, 300) it becomes x 370, y 150,
		// width 220, height 300.
		float reelWidth = m_SpriteInit[(int)eLayout.PLATE_EFFECT_00].m_Rect.width + 20f;
		float reelHeight = m_SpriteInit[(int)eLayout.PLATE_EFFECT_00].m_Rect.height * 3f;
		float reelX = m_SpriteInit[(int)eLayout.FRAME_SLOT].m_Rect.x - reelWidth * 0.5f;
		float reelY = m_SpriteInit[(int)eLayout.FRAME_SLOT].m_Rect.y - reelHeight * 0.5f;
		Rect rect = new Rect(reelX, reelY, reelWidth, reelHeight);
		GameCameraMan.instance.SetWindowSizeEx(rect, camera3, false);
		GameObject windowCamera4 = UnityEngine.Object.Instantiate(m_WindowCamera4Prefab);
		windowCamera4.transform.parent = base.transform;
		// One list entry scrolls by 100 units, and the reel starts one step back at -100.
		float scrollStep = 100f;
		m_Scroll = scrollStep * -1f;
		Vector2 controlSize = new Vector2(m_SpriteInit[(int)eLayout.PLATE_EFFECT_00].m_Rect.width, m_SpriteInit[(int)eLayout.PLATE_EFFECT_00].m_Rect.height);
		Vector2 scrollSize = new Vector2(scrollStep, scrollStep);
		Vector2 controlPos = new Vector2(0f, 0f);
		Vector2 controlOffset = new Vector2(0f, -2f);
		m_RotCalc = new RotationCalculator();
		m_RotCalc.InitParam(RotationCalculator.eDir.VERTICAL, scrollSize, controlPos, controlOffset);
		m_ReelSpriteNum = 0;
		// One RotationCalculator entry per plate sprite, so the list and m_ReelSpriteNum both hold
		// five entries and list index i drives sprite PLATE_EFFECT_00 + i.
		for (int reelSprite = (int)eSprite.PLATE_EFFECT_00; reelSprite <= (int)eSprite.PLATE_EFFECT_04; reelSprite++)
		{
			m_RotCalc.AddList(controlSize, null);
			m_ReelSpriteNum++;
		}
		// The scroll must be applied before SetReelEffectPicture, which reads the list to assign
		// textures.
		m_RotCalc.SetRotationV(m_Scroll);
		m_RotCalc.Update();
		SetReelEffectPicture();
		m_InitializeFlag = true;
	}

	/// <summary>
	/// Restores the fade colour to black after the rank-up flash and removes the cry voice the
	/// rank-up registered.
	/// </summary>
	public void Finish()
	{
		FadeScreen.instance.SetColor(0f, 0f, 0f);
		GameVoiceMan.instance.RemoveSampleCryVoice();
	}

	/// <summary>
	/// Reactivating the object replays the frame animation from its start and resets the background
	/// to the NORMAL (black) texture.
	/// </summary>
	public void SetActiveObject(bool active)
	{
		base.gameObject.SetActive(active);
		if (active)
		{
			int frameSprite = (int)eSprite.FRAME_SLOT;
			m_Sprite[frameSprite].AnimPlay(0);
			m_Sprite[frameSprite].AnimSample();
			ChangeOverBlackBG(eRank.NORMAL);
		}
	}

	/// <summary>
	/// Showing the select UI reads the event rank through ChangeSlot, so m_EventMyRank is set
	/// first; the SELECT_SLOT task then waits for SetRotateReelPermit.
	/// </summary>
	public void StartSelectSlot(int myRank = 0)
	{
		m_SelectSlotFlag = true;
		m_EventMyRank = myRank;
		SetVisibleSelectSlot(true);
		ChangeSlot(eLevel.NORMAL);
		SetTask(eTask.SELECT_SLOT);
	}

	/// <summary>
	/// Clears the request flag so the caller sees a single request, and lets the SELECT_SLOT task
	/// start the spin.
	/// </summary>
	public void SetRotateReelPermit()
	{
		m_PermitRotateFlag = true;
		m_RequestSendStartFlag = false;
	}

	public bool IsRequestStartCommunication()
	{
		return m_RequestSendStartFlag;
	}

	public bool IsRotate()
	{
		return m_RotateReelFlag;
	}

	public bool IsFinish()
	{
		return m_FinishFlag;
	}

	public eRank GetRank()
	{
		return m_Rank;
	}

	public eLevel GetSelectSlotLevel()
	{
		return m_SelectSlotLevel;
	}

	/// <summary>
	/// NORMAL costs nothing, so only the two chance levels return a price.
	/// </summary>
	public int GetPayNJG()
	{
		if (m_SelectSlotLevel == eLevel.CHANCE)
		{
			return m_PayChanceSlotNJG;
		}
		if (m_SelectSlotLevel == eLevel.SUPER_CHANCE)
		{
			return m_PaySuperChanceSlotNJG;
		}
		return 0;
	}

	public BattleConst.eStarBonus GetStarBonus()
	{
		return m_StarBonus;
	}

	/// <summary>
	/// Returns the raw stop ID without the 20 or 40 rank offset that GetStarBonus carries after
	/// FINISH.
	/// </summary>
	public BattleConst.eStarBonus GetBaseStarBonus()
	{
		return (BattleConst.eStarBonus)m_StopEffect;
	}

	/// <summary>
	/// Returns true only when enable is true and this object claimed a press or hold this frame, so
	/// the caller can skip its own input; it returns false before Init and after FINISH.
	/// </summary>
	public bool UpdateInput(bool enable = true)
	{
		if (!m_InitializeFlag)
		{
			return false;
		}
		if (m_FinishFlag)
		{
			return false;
		}
		// inputFree turns false once a button claims the input, and each later check is skipped,
		// so one frame handles at most one button.
		bool inputFree = enable;
		if (m_SelectSlotFlag)
		{
			int okButton = (int)eButton.SELECT_SLOT_OK;
			if (inputFree && m_Button[okButton].IsButton())
			{
				inputFree = false;
				SetVisibleSelectSlot(false);
				m_SelectSlotFlag = false;
				m_RequestSendStartFlag = true;
				GameSeMan.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
			}
			else if (inputFree && m_Button[okButton].IsDown())
			{
				inputFree = false;
			}
			bool toggleHeld = false;
			int j;
			// Scans the three level toggles; a completed toggle commits a level, while a held
			// button only previews its highlight.
			for (j = (int)eButton.SELECT_SLOT_00; j <= (int)eButton.SELECT_SLOT_02; j++)
			{
				if (!inputFree)
				{
					break;
				}
				if (m_Button[j].IsToggle(-1f))
				{
					inputFree = false;
					// Button index j equals the level value, so the pressed toggle maps directly
					// to NORMAL, CHANCE or SUPER_CHANCE.
					eLevel level = (eLevel)j;
					ChangeSlot(level);
					m_SelectToggleSlot = (int)level;
					m_OldSelectToggleSlot = -1;
					SetToggleButtonSlot();
					GameSeMan.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				if (!m_Button[j].IsDown())
				{
					continue;
				}
				inputFree = false;
				toggleHeld = true;
				// On the first held frame the committed level is saved, the held button is
				// highlighted, then m_SelectToggleSlot is restored so only the display changes.
				if (m_OldSelectToggleSlot == -1)
				{
					m_OldSelectToggleSlot = m_SelectToggleSlot;
					m_SelectToggleSlot = j;
					SetToggleButtonSlot();
					m_SelectToggleSlot = m_OldSelectToggleSlot;
				}
				break;
			}
			// When no toggle is held any more, the saved highlight is put back and the preview
			// ends.
			if (!toggleHeld && m_OldSelectToggleSlot != -1)
			{
				m_SelectToggleSlot = m_OldSelectToggleSlot;
				SetToggleButtonSlot();
				m_OldSelectToggleSlot = -1;
			}
		}
		else if (m_RotateReelFlag && inputFree)
		{
			int stopButton = (int)eButton.STOP_SLOT;
			if (m_Button[stopButton].IsButton())
			{
				inputFree = false;
				StopRotate();
				// Finds the plate whose offset is nearest 0; for offsets 130, 30, -70, -170 and
				// -270 the plate at 30 wins and its table ID becomes m_StopEffect.
				int count = m_RotCalc.GetListCount();
				float nearestDistance = 99999f;
				float nearestOffset = 0f;
				float targetOffset = 0f;
				for (int i = 0; i < count; i++)
				{
					int listIndex = (m_TopReelSpriteIndex + i) % count;
					int tableIndex = (m_TopReelEffectIndex + i) % m_ReelIDNum;
					int reelId = m_ReelIDArray[tableIndex];
					RotationCalculator.ControlData data = m_RotCalc.GetData(listIndex);
					float distance = Math.Abs(data.m_Offset.y - targetOffset);
					if (nearestDistance > distance)
					{
						nearestDistance = distance;
						nearestOffset = data.m_Offset.y;
						m_StopEffect = reelId;
					}
				}
				// Shifts the scroll by the winning offset so that plate lands on 0, for example
				// m_Scroll -= 30.
				m_Scroll -= nearestOffset - targetOffset;
				// Applies the snap at once rather than waiting for the next Update.
				UpdateReel();
				GameSeMan.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_003);
			}
			else if (m_Button[stopButton].IsDown())
			{
				inputFree = false;
			}
		}
		return enable && !inputFree;
	}

	/// <summary>
	/// Moves the scroll while spinning, lets RotationCalculator place the plates, and repaints the
	/// textures whenever it reports a wrap.
	/// </summary>
	private void UpdateReel()
	{
		if (!m_InitializeFlag)
		{
			return;
		}
		if (m_RotateReelFlag)
		{
			float travel = m_RotateReelSpeed * Time.deltaTime;
			// Caps the per-frame move at 0.7 plate heights; with a 100-unit plate, speed -600 and
			// a 0.2 s frame the move of -120 is cut to -70.
			float maxTravel = m_SpriteInit[(int)eLayout.PLATE_EFFECT_00].m_Rect.height * -0.7f;
			if (travel < maxTravel)
			{
				travel = maxTravel;
			}
			m_Scroll += travel;
		}
		m_RotCalc.SetRotationV(m_Scroll);
		m_RotCalc.Update();
		// On a wrap both top indices move on by one, each modulo its own length, and the textures
		// are reassigned so the table keeps scrolling past the five plates.
		if (m_RotCalc.IsRotation())
		{
			m_TopReelEffectIndex = (m_TopReelEffectIndex + 1) % m_ReelIDNum;
			m_TopReelSpriteIndex = (m_TopReelSpriteIndex + 1) % m_ReelSpriteNum;
			SetReelEffectPicture();
		}
		int listCount = m_RotCalc.GetListCount();
		// Copies each list entry's y offset onto its plate sprite; x stays 0.
		for (int i = 0; i < listCount; i++)
		{
			RotationCalculator.ControlData data = m_RotCalc.GetData(i);
			Vector2 offset = data.m_Offset;
			m_Sprite[(int)eSprite.PLATE_EFFECT_00 + i].SetPosOffset(0f, offset.y);
		}
	}

	/// <summary>
	/// Each task runs its setup on the first frame after SetTask, guarded by m_InitializeTaskFlag,
	/// and its per-frame work afterwards.
	/// </summary>
	private void UpdateTask()
	{
		if (!m_InitializeFlag)
		{
			return;
		}
		switch (m_Task)
		{
		case eTask.WAIT:
			break;
		case eTask.SELECT_SLOT:
			if (!m_InitializeTaskFlag)
			{
				m_InitializeTaskFlag = true;
			}
			// Stays in SELECT_SLOT until the caller grants permission.
			if (m_PermitRotateFlag)
			{
				StartRotate();
			}
			break;
		case eTask.ROLL_REEL:
		{
			if (!m_InitializeTaskFlag)
			{
				m_InitializeTaskFlag = true;
			}
			// The previous time and speed are kept so one-off events fire on the single frame that
			// crosses their threshold.
			float rotateReelTime = m_RotateReelTime;
			m_RotateReelTime += Time.deltaTime;
			float rotateReelSpeed = m_RotateReelSpeed;
			if (m_RotateReelTime >= REEL_ACCEL_TIME)
			{
				m_RotateReelSpeed = MAX_REEL_SPEED;
			}
			else
			{
				// Speed grows with time squared: at 0.4 s it is -937.5 * 0.16 = -150, and at 0.8 s
				// it reaches -600.
				float accel = -937.5f;
				m_RotateReelSpeed = accel * m_RotateReelTime * m_RotateReelTime;
			}
			// Speed crosses -599 at about 0.799 s, so the stop button appears once, just before
			// full speed.
			float stopButtonSpeed = -599f;
			if (rotateReelSpeed > stopButtonSpeed && stopButtonSpeed >= m_RotateReelSpeed)
			{
				m_Button[(int)eButton.STOP_SLOT].SetVisible(true);
			}
			// The spin sound plays once, on the frame time passes 0.4 s.
			float spinSeTime = 0.4f;
			if (rotateReelTime < spinSeTime && spinSeTime <= m_RotateReelTime)
			{
				GameSeMan.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_002);
			}
			break;
		}
		case eTask.STOP_EFFECT:
			// Setup fills the screen with a flash whose colour row is chosen by rank.
			if (!m_InitializeTaskFlag)
			{
				m_InitializeTaskFlag = true;
				float[,] flashColors = new float[4, 3]
				{
					{ 1f, 1f, 1f },
					{ 0.2f, 0.5f, 1f },
					{ 1f, 0.2f, 0.5f },
					{ 1f, 0.2f, 0.5f }
				};
				m_FadeAlpha = 1f;
				FadeScreen.instance.SetColor(flashColors[(int)m_Rank, 0], flashColors[(int)m_Rank, 1], flashColors[(int)m_Rank, 2]);
				FadeScreen.instance.SetForceAlpha(m_FadeAlpha);
			}
			else
			{
				// The fade is per frame, not per second: 0.82 to the 13th power is about 0.076, so
				// the flash clears after 13 frames.
				m_FadeAlpha *= 0.82f;
				FadeScreen.instance.SetForceAlpha(m_FadeAlpha);
				if (m_FadeAlpha <= 0.08f)
				{
					m_FadeAlpha = 0f;
					FadeScreen.instance.SetForceAlpha(m_FadeAlpha);
					// A stop on ID 0 starts the step-up sequence instead of finishing.
					if (m_StopEffect == 0)
					{
						SetTask(eTask.RANK_UP_EFFECT);
						break;
					}
					int flashSprite = (int)eSprite.PLATE_EFFECT_FLASH;
					// Loads the stop flash texture from the rank's folder, for example rank
					// STEP_UP_1 and ID 5 give folder suffix 02 and file slot_05.png.
					int folderNumber = (int)(m_Rank + 1);
					string folder = "Ui/Textures/MapStar/map_star_slot_effect_l_" + folderNumber.ToString("00");
					string fileName = "slot_" + m_StopEffect.ToString("00") + ".png";
					m_Sprite[flashSprite].ChangeSpriteTexture(folder, fileName, true);
					SetTask(eTask.FINISH);
				}
			}
			break;
		case eTask.RANK_UP_EFFECT:
			// The setup frame shows the cut-in and frame effect, hides the stop button and
			// returns, so the state machine starts on the next frame.
			if (!m_InitializeTaskFlag)
			{
				m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN].SetVisible(true);
				m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN_FLASH].SetVisible(true);
				m_Sprite[(int)eSprite.EFFECT_FRAME_STEPUP].SetRender(true);
				m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN].AnimPlay(0);
				m_Sprite[(int)eSprite.EFFECT_FRAME_STEPUP].AnimPlay(0);
				m_Button[(int)eButton.STOP_SLOT].SetVisible(false);
				m_InitializeTaskFlag = true;
				break;
			}
			switch (m_TaskState)
			{
			// State 0 waits for animation 0 on both cut-in sprites, then plays a random cry
			// sample, starts animation 3 and raises the rank.
			case 0:
				if (m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN].IsAnim(0) || m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN_FLASH].IsAnim(0))
				{
					break;
				}
				int[] cryVoices = new int[16]
				{
					2, 9, 11, 14, 20, 24, 33, 45, 72, 116,
					126, 158, 165, 174, 177, 179
				};
				int voiceIndex = UnityEngine.Random.Range(0, cryVoices.Length);
				GameVoiceMan.instance.RegisterSampleCryVoice(cryVoices[voiceIndex]);
				GameVoiceMan.instance.CrySamplePlay();
				m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN].AnimPlay(3);
				m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN_FLASH].AnimPlay(3);
				// Raising the rank here swaps the plate and background textures while animation 3
				// runs.
				SetRankUp();
				m_TaskState = 1;
				break;
			case 1:
				if (!m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN].IsAnim(3) && !m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN_FLASH].IsAnim(3))
				{
					m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN].SetVisible(false);
					m_Sprite[(int)eSprite.LOGO_STEPUP_CUTIN_FLASH].SetVisible(false);
					// State 1 hides the cut-in once animation 3 ends on both sprites and moves on
					// to spin again.
					SetTask(eTask.RETRY_SLOT);
				}
				break;
			}
			break;
		// Restarts the spin at once; StartRotate switches the task to ROLL_REEL with speed and
		// time reset.
		case eTask.RETRY_SLOT:
			StartRotate();
			break;
		case eTask.FINISH:
			if (!m_InitializeTaskFlag)
			{
				m_InitializeTaskFlag = true;
				// Bonus is the stop ID plus 0, 20 or 40 by rank; for example ID 5 at STEP_UP_1
				// gives 25, and at STEP_UP_2 gives 45.
				if (m_Rank == eRank.NORMAL)
				{
					m_StarBonus = (BattleConst.eStarBonus)m_StopEffect;
				}
				else if (m_Rank == eRank.STEP_UP_1)
				{
					m_StarBonus = (BattleConst.eStarBonus)(m_StopEffect + ADD_EFFECT_RANK_UP_ID);
				}
				else if (m_Rank == eRank.STEP_UP_2)
				{
					m_StarBonus = (BattleConst.eStarBonus)(m_StopEffect + 40);
				}
				int flashSprite = (int)eSprite.PLATE_EFFECT_FLASH;
				m_Sprite[flashSprite].SetVisible(true);
				m_Sprite[flashSprite].AnimPlay(0);
				// IsFinish turns true on the setup frame, so UpdateInput stops handling buttons
				// from then on.
				m_FinishFlag = true;
				break;
			}
			// After setup, the sound plays once on the frame the timer passes 0.78 s.
			float taskTimer = m_TaskTimer;
			m_TaskTimer += Time.deltaTime;
			float finishSeTime = 0.78f;
			if (taskTimer < finishSeTime && finishSeTime <= m_TaskTimer)
			{
				GameSeMan.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
			}
			break;
		}
	}

	/// <summary>
	/// Plate at list slot (top sprite + i) shows table entry (top effect + i), so the five visible
	/// plates always show five consecutive table entries, wrapping at the table end.
	/// </summary>
	private void SetReelEffectPicture()
	{
		int listCount = m_RotCalc.GetListCount();
		for (int i = 0; i < listCount; i++)
		{
			int listIndex = (m_TopReelSpriteIndex + i) % listCount;
			int spriteIndex = (int)eSprite.PLATE_EFFECT_00 + listIndex;
			int tableIndex = (m_TopReelEffectIndex + i) % m_ReelIDNum;
			int reelId = m_ReelIDArray[tableIndex];
			int folderNumber = (int)(m_Rank + 1);
			string folder = "Ui/Textures/MapStar/map_star_slot_effect_l_" + folderNumber.ToString("00");
			string texName = "slot_" + reelId.ToString("00") + ".png";
			m_Sprite[spriteIndex].ChangeSpriteTexture(folder, texName, false);
		}
	}

	/// <summary>
	/// Resets the per-task state, timer and setup flag so the next task runs its setup on its first
	/// frame.
	/// </summary>
	private void SetTask(eTask task)
	{
		m_Task = task;
		m_TaskState = 0;
		m_TaskTimer = 0f;
		m_InitializeTaskFlag = false;
	}

	/// <summary>
	/// Rank indexes the three background textures, black, blue and red, using the size from the
	/// layout entry.
	/// </summary>
	private void ChangeOverBlackBG(eRank rank)
	{
		int overBlack = (int)eSprite.OVER_BLACK;
		string[] textures = new string[3] { "Ui/Textures/Common/common_black", "Ui/Textures/Common/common_blue", "Ui/Textures/Common/common_red" };
		Rect spriteInitRect = new Rect(0f, 0f, m_SpriteInit[overBlack].m_Rect.width, m_SpriteInit[overBlack].m_Rect.height);
		m_Sprite[overBlack].ChangeSpriteTexture(textures[(int)rank], spriteInitRect, false);
	}

	/// <summary>
	/// Enables level buttons by money: with prices 100 and 300 and 150 held, CHANCE stays enabled
	/// and SUPER_CHANCE is disabled.
	/// </summary>
	private void SetVisibleSelectSlot(bool visible)
	{
		m_Sprite[(int)eSprite.WINDOW_SELECT_SLOT_EXPLAIN].SetVisible(visible);
		for (int i = 0; i <= (int)eButton.SELECT_SLOT_OK; i++)
		{
			m_Button[i].SetVisible(visible);
		}
		if (MonoSingleton<UserData>.instance.SpecialMoney >= m_PaySuperChanceSlotNJG)
		{
			m_Button[1].SetDisable(false, false);
			m_Button[2].SetDisable(false, false);
		}
		else if (MonoSingleton<UserData>.instance.SpecialMoney >= m_PayChanceSlotNJG)
		{
			m_Button[1].SetDisable(false, false);
			m_Button[2].SetDisable(true, false);
		}
		else
		{
			m_Button[1].SetDisable(true, false);
			m_Button[2].SetDisable(true, false);
		}
		SetToggleButtonSlot();
		for (int j = 0; j <= (int)eText.SELECT_SLOT_EXPLAIN; j++)
		{
			m_Text[j].SetVisible(visible);
		}
	}

	/// <summary>
	/// Exactly one of the three toggles is on, the one equal to m_SelectToggleSlot.
	/// </summary>
	private void SetToggleButtonSlot()
	{
		for (int i = (int)eButton.SELECT_SLOT_00; i <= (int)eButton.SELECT_SLOT_02; i++)
		{
			if (m_SelectToggleSlot != i)
			{
				m_Button[i].SetToggleOff();
			}
			else
			{
				m_Button[i].SetToggleOn();
			}
		}
	}

	/// <summary>
	/// Starting from zero speed and time makes the ROLL_REEL task replay the acceleration curve and
	/// its one-off events.
	/// </summary>
	private void StartRotate()
	{
		m_RotateReelFlag = true;
		m_RotateReelSpeed = 0f;
		m_RotateReelTime = 0f;
		SetTask(eTask.ROLL_REEL);
	}

	/// <summary>
	/// Clears the spin before the STOP_EFFECT task so UpdateReel no longer moves the scroll.
	/// </summary>
	private void StopRotate()
	{
		m_RotateReelFlag = false;
		m_RotateReelSpeed = 0f;
		m_RotateReelTime = 0f;
		SetTask(eTask.STOP_EFFECT);
	}

	/// <summary>
	/// Switches frame art, texts and reel table for a level; the top table index is kept, which
	/// stays in range because every table for one mode has the same length, 35 for SINGLE and 45
	/// for TAG.
	/// </summary>
	private void ChangeSlot(eLevel level)
	{
		m_SelectSlotLevel = level;
		switch (m_SelectSlotLevel)
		{
		case eLevel.NORMAL:
		{
			m_Sprite[(int)eSprite.FRAME_SLOT].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_FRAME_SLOT_00]);
			m_Sprite[(int)eSprite.EFFECT_FRAME_STEPUP].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_FRAME_SLOT_00]);
			string title = "ノーマルスロット";
			string explain = "スロットで試合を有利に進めよう！";
			m_Text[(int)eText.SELECT_SLOT_NAME].SetText(title);
			m_Text[(int)eText.SELECT_SLOT_EXPLAIN].SetText(explain);
			m_ReelIDArray = GetReelID(m_SelectSlotLevel);
			m_ReelIDNum = m_ReelIDArray.Length;
			SetReelEffectPicture();
			break;
		}
		case eLevel.CHANCE:
		{
			m_Sprite[(int)eSprite.FRAME_SLOT].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_FRAME_SLOT_01]);
			m_Sprite[(int)eSprite.EFFECT_FRAME_STEPUP].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_FRAME_SLOT_01]);
			string title = "チャンス２倍スロット　" + m_PayChanceSlotNJG + " NJG";
			string explain = "スロットの「ＳＴＥＰ　ＵＰ」が２倍になります！";
			m_Text[(int)eText.SELECT_SLOT_NAME].SetText(title);
			m_Text[(int)eText.SELECT_SLOT_EXPLAIN].SetText(explain);
			m_ReelIDArray = GetReelID(m_SelectSlotLevel);
			m_ReelIDNum = m_ReelIDArray.Length;
			SetReelEffectPicture();
			break;
		}
		case eLevel.SUPER_CHANCE:
		{
			m_Sprite[(int)eSprite.FRAME_SLOT].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_FRAME_SLOT_02]);
			m_Sprite[(int)eSprite.EFFECT_FRAME_STEPUP].ChangeSpriteTexture(m_SpriteInit[(int)eLayout.LAYOUT_FRAME_SLOT_02]);
			string title = "チャンス３倍スロット　" + m_PaySuperChanceSlotNJG + " NJG";
			string explain = "スロットの「ＳＴＥＰ　ＵＰ」が３倍になります！";
			m_Text[(int)eText.SELECT_SLOT_NAME].SetText(title);
			m_Text[(int)eText.SELECT_SLOT_EXPLAIN].SetText(explain);
			m_ReelIDArray = GetReelID(m_SelectSlotLevel);
			m_ReelIDNum = m_ReelIDArray.Length;
			SetReelEffectPicture();
			break;
		}
		}
	}

	/// <summary>
	/// Dispatches the step-up by mode; the two paths differ only in their replacement pools.
	/// </summary>
	private void SetRankUp()
	{
		if (m_Mode == eMode.SINGLE)
		{
			SetRankUpSingle();
		}
		else if (m_Mode == eMode.TAG)
		{
			SetRankUpTag();
		}
	}

	/// <summary>
	/// Rank stops at STEP_UP_2; on reaching it every 0 in the table is replaced from a pool without
	/// 0, so the reel can no longer stop on a step-up.
	/// </summary>
	private void SetRankUpSingle()
	{
		if (m_Rank >= eRank.STEP_UP_2)
		{
			return;
		}
		m_Rank = (eRank)(m_Rank + 1);
		if (m_Rank >= eRank.STEP_UP_2)
		{
			for (int i = 0; i < m_ReelIDNum; i++)
			{
				if (m_ReelIDArray[i] != 0)
				{
					continue;
				}
				if (m_SelectSlotLevel == eLevel.NORMAL)
				{
					int[] pool = new int[5] { 9, 3, 4, 5, 6 };
					int poolIndex = UnityEngine.Random.Range(0, pool.Length);
					m_ReelIDArray[i] = pool[poolIndex];
				}
				else if (m_SelectSlotLevel == eLevel.CHANCE)
				{
					int[] pool = new int[6] { 9, 3, 5, 6, 1, 2 };
					int poolIndex = UnityEngine.Random.Range(0, pool.Length);
					m_ReelIDArray[i] = pool[poolIndex];
				}
				else
				{
					int[] pool = new int[6] { 3, 5, 6, 1, 2, 8 };
					int poolIndex = UnityEngine.Random.Range(0, pool.Length);
					m_ReelIDArray[i] = pool[poolIndex];
				}
			}
		}
		// Repaints the visible plates with the new rank's folder before the background changes.
		int listCount = m_RotCalc.GetListCount();
		for (int j = 0; j < listCount; j++)
		{
			int listIndex = (m_TopReelSpriteIndex + j) % listCount;
			int spriteIndex = (int)eSprite.PLATE_EFFECT_00 + listIndex;
			int tableIndex = (m_TopReelEffectIndex + j) % m_ReelIDNum;
			int reelId = m_ReelIDArray[tableIndex];
			int folderNumber = (int)(m_Rank + 1);
			string folder = "Ui/Textures/MapStar/map_star_slot_effect_l_" + folderNumber.ToString("00");
			string fileName = "slot_" + reelId.ToString("00") + ".png";
			m_Sprite[spriteIndex].ChangeSpriteTexture(folder, fileName, true);
		}
		ChangeOverBlackBG(m_Rank);
	}

	/// <summary>
	/// Same steps as SetRankUpSingle but with the TAG pools, which draw from a wider ID range.
	/// </summary>
	private void SetRankUpTag()
	{
		if (m_Rank >= eRank.STEP_UP_2)
		{
			return;
		}
		m_Rank = (eRank)(m_Rank + 1);
		if (m_Rank >= eRank.STEP_UP_2)
		{
			for (int i = 0; i < m_ReelIDNum; i++)
			{
				if (m_ReelIDArray[i] != 0)
				{
					continue;
				}
				if (m_SelectSlotLevel == eLevel.NORMAL)
				{
					int[] pool = new int[5] { 9, 3, 4, 12, 13 };
					int poolIndex = UnityEngine.Random.Range(0, pool.Length);
					m_ReelIDArray[i] = pool[poolIndex];
				}
				else if (m_SelectSlotLevel == eLevel.CHANCE)
				{
					int[] pool = new int[9] { 3, 12, 13, 10, 11, 5, 6, 14, 15 };
					int poolIndex = UnityEngine.Random.Range(0, pool.Length);
					m_ReelIDArray[i] = pool[poolIndex];
				}
				else
				{
					int[] pool = new int[8] { 3, 10, 11, 5, 6, 14, 15, 8 };
					int poolIndex = UnityEngine.Random.Range(0, pool.Length);
					m_ReelIDArray[i] = pool[poolIndex];
				}
			}
		}
		int listCount = m_RotCalc.GetListCount();
		for (int j = 0; j < listCount; j++)
		{
			int listIndex = (m_TopReelSpriteIndex + j) % listCount;
			int spriteIndex = (int)eSprite.PLATE_EFFECT_00 + listIndex;
			int tableIndex = (m_TopReelEffectIndex + j) % m_ReelIDNum;
			int reelId = m_ReelIDArray[tableIndex];
			int folderNumber = (int)(m_Rank + 1);
			string folder = "Ui/Textures/MapStar/map_star_slot_effect_l_" + folderNumber.ToString("00");
			string fileName = "slot_" + reelId.ToString("00") + ".png";
			m_Sprite[spriteIndex].ChangeSpriteTexture(folder, fileName, true);
		}
		ChangeOverBlackBG(m_Rank);
	}

	/// <summary>
	/// Picks the table by level and then mode; an unknown level logs a warning and returns null.
	/// </summary>
	private int[] GetReelID(eLevel level)
	{
		Debug.Log("リール取得 : level[" + level + "] mode[" + m_Mode + "] event rank[" + m_EventMyRank + "] rank[" + m_Rank + "]");
		switch (level)
		{
		case eLevel.NORMAL:
			return GetReelIDNormalMyRank();
		case eLevel.CHANCE:
			return GetReelIDChanceMyRank();
		case eLevel.SUPER_CHANCE:
			return GetReelIDSuperChanceMyRank();
		default:
			Debug.LogWarning("Get disable reel id level[" + level + "]");
			break;
		}
		return null;
	}

	private int[] GetReelIDNormalMyRank()
	{
		if (m_Mode == eMode.SINGLE)
		{
			return GetReelIDSingleNormalMyRank();
		}
		if (m_Mode == eMode.TAG)
		{
			return GetReelIDTagNormalMyRank();
		}
		return null;
	}

	private int[] GetReelIDChanceMyRank()
	{
		if (m_Mode == eMode.SINGLE)
		{
			return GetReelIDSingleChanceMyRank();
		}
		if (m_Mode == eMode.TAG)
		{
			return GetReelIDTagChanceMyRank();
		}
		return null;
	}

	private int[] GetReelIDSuperChanceMyRank()
	{
		if (m_Mode == eMode.SINGLE)
		{
			return GetReelIDSingleSuperChanceMyRank();
		}
		if (m_Mode == eMode.TAG)
		{
			return GetReelIDTagSuperChanceMyRank();
		}
		return null;
	}

	/// <summary>
	/// Event rank 1 or less, including 0, takes the first table, 2 to 50 the second, and anything
	/// above 50 the third; for example rank 30 gets the second table.
	/// </summary>
	private int[] GetReelIDSingleNormalMyRank()
	{
		if (m_EventMyRank <= 1)
		{
			int[] defaultTable = new int[35]
			{
				0, 3, 5, 4, 2, 5, 3, 6, 1, 9,
				3, 4, 8, 6, 3, 1, 9, 2, 5, 4,
				0, 3, 1, 9, 6, 4, 5, 8, 4, 1,
				3, 2, 5, 4, 9
			};
			Debug.Log("リールランダム取得 : 通常スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 1位かランク外：35マス：デフォルト : table size[" + defaultTable.Length + "]");
			return defaultTable;
		}
		if (2 <= m_EventMyRank && m_EventMyRank <= 50)
		{
			int[] betterTable = new int[35]
			{
				0, 3, 5, 4, 2, 5, 3, 6, 1, 9,
				3, 4, 8, 5, 3, 1, 9, 2, 6, 4,
				0, 3, 1, 9, 6, 2, 5, 8, 4, 1,
				3, 2, 6, 4, 9
			};
			Debug.Log("リールランダム取得 : 通常スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 2～50位：35マス：ちょい良く : table size[" + betterTable.Length + "]");
			return betterTable;
		}
		int[] bestTable = new int[35]
		{
			0, 3, 6, 4, 2, 1, 3, 6, 1, 9,
			1, 4, 8, 5, 2, 1, 9, 2, 6, 4,
			0, 3, 1, 9, 6, 2, 5, 8, 4, 1,
			3, 2, 6, 4, 9
		};
		Debug.Log("リールランダム取得 : 通常スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 50位以降：35マス：さらに良く : table size[" + bestTable.Length + "]");
		return bestTable;
	}

	private int[] GetReelIDSingleChanceMyRank()
	{
		if (m_EventMyRank <= 1)
		{
			int[] defaultTable = new int[35]
			{
				0, 4, 9, 3, 5, 1, 8, 9, 1, 4,
				0, 2, 6, 3, 5, 2, 4, 1, 9, 8,
				5, 2, 3, 0, 1, 8, 4, 1, 3, 6,
				0, 9, 2, 5, 3
			};
			Debug.Log("リールランダム取得 : チャンス2倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 1位かランク外：35マス：デフォルト : table size[" + defaultTable.Length + "]");
			return defaultTable;
		}
		if (2 <= m_EventMyRank && m_EventMyRank <= 50)
		{
			int[] betterTable = new int[35]
			{
				0, 2, 9, 3, 6, 1, 8, 9, 1, 4,
				0, 2, 6, 1, 5, 2, 4, 1, 9, 8,
				5, 2, 3, 0, 1, 8, 4, 1, 3, 6,
				0, 9, 2, 5, 3
			};
			Debug.Log("リールランダム取得 : チャンス2倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 2～50位：35マス：ちょい良く : table size[" + betterTable.Length + "]");
			return betterTable;
		}
		int[] bestTable = new int[35]
		{
			0, 2, 9, 3, 6, 1, 8, 9, 1, 4,
			0, 2, 6, 1, 6, 2, 4, 1, 6, 8,
			5, 2, 1, 0, 2, 8, 4, 1, 3, 6,
			0, 9, 2, 1, 3
		};
		Debug.Log("リールランダム取得 : チャンス2倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 50位以降：35マス：さらに良く : table size[" + bestTable.Length + "]");
		return bestTable;
	}

	private int[] GetReelIDSingleSuperChanceMyRank()
	{
		if (m_EventMyRank <= 1)
		{
			int[] defaultTable = new int[35]
			{
				0, 9, 8, 2, 5, 4, 0, 1, 8, 3,
				6, 2, 9, 1, 4, 0, 1, 6, 2, 0,
				1, 2, 5, 3, 0, 8, 6, 9, 2, 4,
				5, 1, 0, 8, 3
			};
			Debug.Log("リールランダム取得 : チャンス3倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] pattern[" + m_SelectSlotIndex + "] 35%：35マス：デフォルト : table size[" + defaultTable.Length + "]");
			return defaultTable;
		}
		if (2 <= m_EventMyRank && m_EventMyRank <= 50)
		{
			int[] betterTable = new int[35]
			{
				0, 9, 2, 6, 5, 4, 0, 1, 8, 3,
				6, 2, 9, 1, 2, 0, 1, 6, 2, 0,
				1, 8, 2, 6, 0, 8, 2, 9, 2, 4,
				5, 1, 0, 8, 3
			};
			Debug.Log("リールランダム取得 : チャンス3倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] pattern[" + m_SelectSlotIndex + "] 2～50位：35マス：ちょい良く : table size[" + betterTable.Length + "]");
			return betterTable;
		}
		int[] bestTable = new int[35]
		{
			0, 9, 2, 6, 5, 2, 0, 1, 8, 1,
			6, 2, 9, 1, 2, 0, 1, 6, 8, 0,
			1, 2, 6, 2, 0, 8, 2, 6, 2, 4,
			6, 1, 0, 8, 3
		};
		Debug.Log("リールランダム取得 : チャンス3倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] pattern[" + m_SelectSlotIndex + "] 50位以降：35マス：さらに良く : table size[" + bestTable.Length + "]");
		return bestTable;
	}

	/// <summary>
	/// TAG tables hold 45 entries, chosen by the same event-rank bands as the single tables.
	/// </summary>
	private int[] GetReelIDTagNormalMyRank()
	{
		if (m_EventMyRank <= 1)
		{
			int[] defaultTable = new int[45]
			{
				0, 4, 3, 10, 6, 13, 5, 8, 9, 4,
				11, 12, 4, 14, 16, 10, 6, 15, 4, 13,
				0, 3, 11, 9, 16, 14, 13, 9, 15, 3,
				16, 12, 9, 14, 5, 11, 3, 4, 8, 10,
				3, 6, 15, 12, 9
			};
			Debug.Log("リールランダム取得 : 通常スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 1位かランク外：35マス：デフォルト : table size[" + defaultTable.Length + "]");
			return defaultTable;
		}
		if (2 <= m_EventMyRank && m_EventMyRank <= 50)
		{
			int[] betterTable = new int[45]
			{
				0, 4, 3, 10, 6, 13, 5, 8, 9, 15,
				11, 12, 4, 14, 16, 10, 6, 15, 4, 13,
				0, 3, 11, 9, 16, 14, 13, 9, 15, 3,
				16, 12, 9, 14, 5, 11, 14, 4, 8, 10,
				3, 6, 15, 12, 9
			};
			Debug.Log("リールランダム取得 : 通常スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 2～50位：35マス：ちょい良く : table size[" + betterTable.Length + "]");
			return betterTable;
		}
		int[] bestTable = new int[45]
		{
			0, 4, 3, 10, 6, 13, 5, 8, 9, 15,
			11, 12, 4, 14, 16, 10, 6, 15, 5, 13,
			0, 3, 11, 15, 16, 14, 13, 9, 15, 3,
			16, 12, 9, 14, 5, 11, 14, 4, 8, 10,
			3, 6, 15, 12, 14
		};
		Debug.Log("リールランダム取得 : 通常スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 50位以降：35マス：さらに良く : table size[" + bestTable.Length + "]");
		return bestTable;
	}

	private int[] GetReelIDTagChanceMyRank()
	{
		if (m_EventMyRank <= 1)
		{
			int[] defaultTable = new int[45]
			{
				0, 4, 3, 10, 6, 15, 5, 8, 14, 4,
				11, 12, 0, 14, 16, 10, 6, 15, 4, 13,
				0, 3, 8, 9, 16, 14, 13, 9, 15, 3,
				16, 12, 9, 14, 5, 8, 11, 3, 4, 0,
				3, 6, 15, 12, 9
			};
			Debug.Log("リールランダム取得 : チャンス2倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 1位かランク外：35マス：デフォルト : table size[" + defaultTable.Length + "]");
			return defaultTable;
		}
		if (2 <= m_EventMyRank && m_EventMyRank <= 50)
		{
			int[] betterTable = new int[45]
			{
				0, 4, 3, 10, 6, 15, 5, 8, 14, 15,
				11, 12, 0, 14, 16, 10, 6, 15, 4, 13,
				0, 3, 8, 9, 16, 14, 13, 9, 15, 3,
				16, 12, 9, 14, 5, 8, 11, 14, 4, 0,
				3, 6, 15, 12, 9
			};
			Debug.Log("リールランダム取得 : チャンス2倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 2～50位：35マス：ちょい良く : table size[" + betterTable.Length + "]");
			return betterTable;
		}
		int[] bestTable = new int[45]
		{
			0, 4, 3, 10, 6, 15, 5, 8, 14, 15,
			11, 6, 0, 14, 16, 10, 6, 15, 4, 13,
			0, 3, 8, 9, 16, 14, 13, 5, 15, 3,
			16, 12, 6, 14, 5, 8, 11, 14, 4, 0,
			3, 6, 15, 12, 9
		};
		Debug.Log("リールランダム取得 : チャンス2倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] my rank[" + m_EventMyRank + "] 50位以降：35マス：さらに良く : table size[" + bestTable.Length + "]");
		return bestTable;
	}

	/// <summary>
	/// Same three rank bands as the other table methods, with the SUPER_CHANCE table set for TAG
	/// mode.
	/// </summary>
	private int[] GetReelIDTagSuperChanceMyRank()
	{
		if (m_EventMyRank <= 1)
		{
			int[] defaultTable = new int[45]
			{
				0, 4, 14, 10, 6, 15, 5, 8, 14, 0,
				11, 12, 0, 14, 16, 10, 6, 15, 4, 13,
				0, 3, 8, 9, 16, 14, 13, 0, 15, 3,
				16, 12, 9, 14, 5, 8, 11, 5, 4, 0,
				3, 6, 15, 8, 9
			};
			Debug.Log("リールランダム取得 : チャンス3倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] pattern[" + m_SelectSlotIndex + "] 35%：35マス：デフォルト : table size[" + defaultTable.Length + "]");
			return defaultTable;
		}
		if (2 <= m_EventMyRank && m_EventMyRank <= 50)
		{
			int[] betterTable = new int[45]
			{
				0, 6, 14, 10, 6, 15, 5, 8, 14, 0,
				11, 12, 0, 14, 16, 10, 6, 15, 4, 13,
				0, 3, 8, 9, 16, 14, 13, 0, 15, 3,
				16, 12, 15, 14, 5, 8, 11, 5, 4, 0,
				3, 6, 15, 8, 9
			};
			Debug.Log("リールランダム取得 : チャンス3倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] pattern[" + m_SelectSlotIndex + "] 2～50位：35マス：ちょい良く : table size[" + betterTable.Length + "]");
			return betterTable;
		}
		int[] bestTable = new int[45]
		{
			0, 6, 14, 10, 6, 15, 5, 8, 14, 0,
			11, 12, 0, 14, 16, 10, 6, 15, 5, 14,
			0, 3, 8, 15, 16, 14, 13, 0, 15, 3,
			16, 12, 15, 14, 5, 8, 11, 5, 4, 0,
			3, 6, 15, 8, 9
		};
		Debug.Log("リールランダム取得 : チャンス3倍スロット : level[" + m_SelectSlotLevel + "] mode[" + m_Mode + "] rank[" + m_Rank + "] pattern[" + m_SelectSlotIndex + "] 50位以降：35マス：さらに良く : table size[" + bestTable.Length + "]");
		return bestTable;
	}
}
