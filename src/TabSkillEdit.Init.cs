/*
 * Prepares the skill-edit screen for use in one pass. It first resets every state field to its
 * default, then builds the display objects: plain sprites, buttons, number displays, gauges,
 * icons, three scrolling lists with their scroll bars, text labels and popup windows created from
 * prefabs. Most elements are then grouped under panel sprites so that each panel moves as one
 * unit. Last, it sizes the window cameras and list clip rectangles from the list centres and sets
 * up two swipe areas. The order matters: fields are reset before the number displays read them,
 * and the lists exist before scroll bars and clip rectangles measure them.
 */
using UnityEngine;

public partial class TabSkillEdit : MonoBehaviour
{
	/// <summary>
	/// Needs the serialized layout fields and prefabs assigned, plus scene objects
	/// "GlobalScriptMan/GameCamera/CameraWindow_2" and "uGUICamera". Each call creates new "GUI"
	/// and "BTN" children.
	/// </summary>
	public void Init()
	{
		// Must come before the gauge parameters below, because gauge 0 uses m_MaxPower as its
		// maximum.
		m_MaxPower = GetMaxDamage();
		// The power fields below are zero when numberParams reads them, so those number displays
		// start at 0.
		m_EquipPower = 0;
		m_SelectPower = 0;
		m_AddPower = 0;
		m_TotalPower = 0;
		m_RegulationMaxPower = 0;
		m_SelectDiscipline = 0;
		m_SelectDisciplinePoint = 0.0f;
		m_PowerUpTotal = 0;
		m_PowerUpParts = 0;
		m_PowerUpLevel = 0;
		m_PowerUpCondition = 0;
		m_PowerUpSkillType = 0;
		m_SelectSkillType = 0;
		m_PowerUpDisciplineUp = 0;
		m_PowerUpDiscipline = 0;
		m_PowerUpCombo = 0;
		m_LastTotalCalcSkillID = 0;
		m_CompleteCombo = false;
		// The combo ID and the touch IDs below start at -1, while the other IDs start at 0.
		m_ComboID = -1;
		m_EnableRegulation = false;
		m_Type = eType.NORMAL;
		m_TypeLevel = 0;
		m_TypeDisciplineMax = -1;
		// Every limit starts at 99: the overall count, each of the 3 attribute counts and each of
		// the 6 level counts.
		m_TypeMaxSkillCount = 99;
		m_TypeMaxSkillAttributeCount = new int[3];
		for (int i = 0; i < 3; i++)
		{
			m_TypeMaxSkillAttributeCount[i] = 99;
		}
		m_TypeMaxSkillLevelCount = new int[6];
		for (int j = 0; j < 6; j++)
		{
			m_TypeMaxSkillLevelCount[j] = 99;
		}
		m_SelectCompID = 0;
		m_SelectCompIDList = new int[4];
		for (int k = 0; k < 4; k++)
		{
			m_SelectCompIDList[k] = 0;
		}
		m_SelectCompIndex = 0;
		m_SelectSlot = 0;
		// One entry per slot, indexed by m_SelectSlot. The skill list cursor later starts at
		// m_SelectItem[m_SelectSlot], which is entry 0 with value 0 after this reset.
		m_SelectItem = new int[5];
		for (int l = 0; l < 5; l++)
		{
			m_SelectItem[l] = 0;
		}
		m_TempSelectItem = 0;
		m_TouchSkillID = -1;
		m_TouchPerformanceID = -1;
		m_TouchVoiceID = -1;
		m_InputEnable = false;
		// Both clip rects start at the full 960x640 area. Entry 0 is replaced by the skill list
		// clip further down, while entry 1 keeps this value and is applied to the WINDOW_2 camera.
		m_ClipRect = new Rect[2];
		for (int m = 0; m < 2; m++)
		{
			m_ClipRect[m] = new Rect(0f, 0f, 960f, 640f);
		}
		// All three entries are overwritten later with the skill, performance and voice list clip
		// rectangles.
		m_ClipRectKind = new Rect[3];
		for (int n = 0; n < 3; n++)
		{
			m_ClipRectKind[n] = new Rect(0f, 0f, 960f, 640f);
		}
		m_SkillMax = 0;
		m_PerformanceMax = 0;
		m_VoiceMax = 0;
		m_SortHavePerformanceFlag = false;
		m_SortHaveVoiceFlag = false;
		m_SortHavePerformanceOnTimingFlag = false;
		m_SortHaveVoiceOnTimingFlag = false;
		// Both stay -1 until the button loop records the first m_BtnSpriteInit index of buttons 15
		// and 25.
		m_SortHavePerformanceButtonLayout = -1;
		m_SortHaveVoiceButtonLayout = -1;
		m_EnableBuy = false;
		m_DisableInput = false;
		m_EnableSelectDeckL = false;
		m_EnableSelectDeckR = false;
		m_SortSkillType = 0;
		m_SortSkillLevel = 6;
		m_SortSkillWrestler = 0;
		m_SortLimitedFlag = new bool[2];
		for (int i = 0; i < 2; i++)
		{
			m_SortLimitedFlag[i] = false;
		}
		m_MessageTask = eMessageTask.WAIT;
		m_MessageText = string.Empty;
		m_RequestCloseMessage = false;
		m_OnceBootChangeRegulationFlag = false;
		m_SkillTabTimer = 0f;
		m_SkillTabAnime = -1;
		m_SkillAttackFade = false;
		m_SkillAttackFadeAlpha = 0f;
		m_SkillAttackFadeAdd = 0f;
		m_SkillAttackRequestDisable = false;
		m_SeriesEventCategory = 0;
		m_SeriesEventTagFlag = false;
		m_Process = eProcess.NULL;
		m_NextProcess = eProcess.NULL;
		// Fourteen flags, all cleared.
		m_CancelProcessFlag = new bool[14];
		for (int i = 0; i < 14; i++)
		{
			m_CancelProcessFlag[i] = false;
		}
		m_InitProcess = false;
		m_ProcessTimer = 0f;
		m_ProcessPlayAnimeStart = true;
		m_ProcessPlayAnimeEnd = true;
		m_ProcessClearDraw = true;
		m_PrevProcess = eProcess.NULL;
		m_Scroll = new float[2];
		for (int i = 0; i < 2; i++)
		{
			m_Scroll[i] = 0f;
		}
		m_Connect = new ConnectData();
		// Plain sprites, number displays and texts are created under GUI, and buttons under BTN.
		// Both are children of this component's transform.
		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = base.transform;
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = base.transform;
		// Indices into this array used below: 0–26 plain sprites, 27–41 number displays, 42–43
		// gauges, 44–52 icons, 53–55 list item sprites, 56–58 list cursors, 59–61 extra list
		// sprites, 62–64 scroll buttons.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, 65);
		m_Sprite = new GameSprite2D[27];
		// All 27 sprites start on the FRONT layer. Some of them are moved to WINDOW_2 just after.
		for (int i = 0; i < 27; i++)
		{
			int spriteIndex = i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[spriteIndex], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
		}
		// Sprite 4 is created but starts fully transparent.
		m_Sprite[4].SetAlpha(0f);
		// Sprites 10–14, 17–20 and 23–26 go to WINDOW_2, the same layer given to the buttons
		// placed on those panels.
		m_Sprite[10].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[11].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[12].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[13].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[14].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[17].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[18].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[19].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[20].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[23].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[24].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[25].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_Sprite[26].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
		// Button i takes buttonSpriteCounts[i] + 1 consecutive entries of m_BtnSpriteInit,
		// starting at stack. Buttons 0–9 take 2 entries each, so button i starts at 2*i and button
		// 10 starts at 20. Buttons 10–13 take 3 each, which puts button 14 at 32. The 34 buttons
		// use 78 entries in total.
		int[] buttonSpriteCounts = new int[34]
		{
			1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
			2, 2, 2, 2, 1, 1, 1, 2, 2, 2,
			1, 1, 1, 1, 1, 1, 1, 2, 2, 2,
			1, 1, 1, 1
		};
		int stack = 0;
		m_Button = new GameButton[34];
		for (int i = 0; i < 34; i++)
		{
			// The running stack offset makes each button read its own slice of m_BtnSpriteInit.
			// Reordering buttonSpriteCounts shifts every later button's sprites.
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, buttonSpriteCounts[i] + 1, stack, m_Btn.transform);
			m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			// Traced through the counts, button 15 starts at entry 34 and button 25 starts at
			// entry 57. Those offsets are kept for later use.
			if (i == 15)
			{
				m_SortHavePerformanceButtonLayout = stack;
			}
			else if (i == 25)
			{
				m_SortHaveVoiceButtonLayout = stack;
			}
			// Advance by this button's entry count so the next button starts right after it.
			stack += buttonSpriteCounts[i] + 1;
		}
		// Buttons 9–13, 16–23 and 26–33 go to WINDOW_2. These are the buttons parented to sprites
		// 10, 17 and 23 further down.
		for (int i = 9; i <= 13; i++)
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}
		for (int i = 16; i <= 23; i++)
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}
		for (int i = 26; i <= 33; i++)
		{
			m_Button[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}
		// Each of these single-pass loops touches only button 15, and the next one only button 25.
		for (int i = 15; i <= 15; i++)
		{
			m_Button[i].SetToggleReactionOff(bOn: true);
		}
		for (int i = 25; i <= 25; i++)
		{
			m_Button[i].SetToggleReactionOff(bOn: true);
		}
		// The special-skill slot number is used directly as a button index, so it must lie in
		// 0..33. The chosen button gets the special plate textures for both its off and on states.
		int specialSkill_Slot = MonoSingleton<UserData>.instance.SpecialSkill_Slot;
		m_Button[specialSkill_Slot].GetInActiveSprite().ChangeSpriteTexture("Ui/Textures/Equip/skill_edit", "SpecialSkill_Plate_off.png");
		m_Button[specialSkill_Slot].GetActiveSprite().ChangeSpriteTexture("Ui/Textures/Equip/skill_edit", "SpecialSkill_Plate_on.png");
		// Fifteen display setups. Entry 0 adds 1 to the deck index, so deck 0 shows as 1. The
		// others read the fields reset above and start at 0. Entries 1 and 12 both show
		// m_TotalPower, and entries 2 and 13 both show m_RegulationMaxPower.
		NumberBase.InitParam[] numberParams = new NumberBase.InitParam[15]
		{
			new NumberBase.InitParam(MonoSingleton<UserData>.instance.SelectDeck + 1, 1, NumberBase.ePivot.RIGHT, false, false, false, 20f, 20f, false, 0f),
			new NumberBase.InitParam(m_TotalPower, 4, NumberBase.ePivot.RIGHT, false, false, false, 13f, 17f, false, 0f),
			new NumberBase.InitParam(m_RegulationMaxPower, 4, NumberBase.ePivot.RIGHT, false, false, false, 13f, 17f, false, 0f),
			new NumberBase.InitParam(m_AddPower, 4, NumberBase.ePivot.RIGHT, false, false, true, 18f, 18f, false, 0f),
			new NumberBase.InitParam(m_PowerUpTotal, 4, NumberBase.ePivot.RIGHT, false, false, true, 30f, 34f, false, 0f),
			new NumberBase.InitParam(m_PowerUpParts, 4, NumberBase.ePivot.RIGHT, false, false, true, 14f, 18f, false, 0f),
			new NumberBase.InitParam(m_PowerUpLevel, 4, NumberBase.ePivot.RIGHT, false, false, true, 14f, 18f, false, 0f),
			new NumberBase.InitParam(m_PowerUpCondition, 4, NumberBase.ePivot.RIGHT, false, false, true, 14f, 18f, false, 0f),
			new NumberBase.InitParam(m_PowerUpSkillType, 4, NumberBase.ePivot.RIGHT, false, false, true, 14f, 18f, false, 0f),
			new NumberBase.InitParam(m_PowerUpDiscipline, 3, NumberBase.ePivot.RIGHT, false, false, false, 14f, 18f, false, 0f),
			new NumberBase.InitParam(m_PowerUpDisciplineUp, 4, NumberBase.ePivot.RIGHT, false, false, true, 14f, 18f, false, 0f),
			new NumberBase.InitParam(m_PowerUpCombo, 4, NumberBase.ePivot.RIGHT, false, false, true, 14f, 18f, false, 0f),
			new NumberBase.InitParam(m_TotalPower, 4, NumberBase.ePivot.RIGHT, false, false, false, 13f, 17f, false, 0f),
			new NumberBase.InitParam(m_RegulationMaxPower, 4, NumberBase.ePivot.RIGHT, false, false, false, 13f, 17f, false, 0f),
			new NumberBase.InitParam(m_SelectDiscipline, 3, NumberBase.ePivot.CENTER_DISP, false, false, false, 15f, 18f, false, 0f)
		};
		m_Number = new NumberBase[15];
		for (int i = 0; i < 15; i++)
		{
			// Number i is placed by m_SpriteInit[27 + i]; for example, number 14 uses entry 41.
			int numberSpriteIndex = 27 + i;
			GameSpriteMan.SpriteInit[] numberSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i], -1);
			// The two total-power displays, 1 and 12, are created as NumberAnime. All the others
			// are plain NumberBase.
			if (i == 1 || i == 12)
			{
				m_Number[i] = NumberAnime.Initialize(m_SpriteInit[numberSpriteIndex], m_Gui.transform, numberSprites, numberParams[i], 0);
			}
			else
			{
				m_Number[i] = NumberBase.Initialize(m_SpriteInit[numberSpriteIndex], m_Gui.transform, numberSprites, numberParams[i]);
			}
			m_Number[i].SetLayer(21);
		}
		// Number 14 joins layer 26, the same layer as the texts and items on the sprite 10 panel
		// it is later parented to.
		m_Number[14].SetLayer(26);
		m_GaugeMeter = new GaugeMeterBase[2];
		// Gauge 0 shows m_EquipPower out of m_MaxPower. Gauge 1 shows m_SelectDisciplinePoint out
		// of a fixed 100.
		GaugeMeterBase.InitParam[] gaugeParams = new GaugeMeterBase.InitParam[2]
		{
			new GaugeMeterBase.InitParam(m_EquipPower, m_MaxPower, GaugeMeterBase.ePivot.LEFT, false, -1f),
			new GaugeMeterBase.InitParam(m_SelectDisciplinePoint, 100f, GaugeMeterBase.ePivot.LEFT, false, -1f)
		};
		// The two single-pass loops differ only in layer: gauge 0 uses 21 and gauge 1 uses 26.
		// Each gauge is placed by m_SpriteInit[42 + i].
		for (int i = 0; i <= 0; i++)
		{
			GameSpriteMan.SpriteInit[] meterSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_MeterSpriteLayout[i], 4);
			int meterSpriteIndex = 42 + i;
			m_GaugeMeter[i] = GaugeMeterBase.Initialize(m_SpriteInit[meterSpriteIndex], m_Gui.transform, meterSprites, gaugeParams[i]);
			m_GaugeMeter[i].SetLayer(21);
		}
		for (int i = 1; i <= 1; i++)
		{
			GameSpriteMan.SpriteInit[] meterSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_MeterSpriteLayout[i], 4);
			int meterSpriteIndex = 42 + i;
			m_GaugeMeter[i] = GaugeMeterBase.Initialize(m_SpriteInit[meterSpriteIndex], m_Gui.transform, meterSprites, gaugeParams[i]);
			m_GaugeMeter[i].SetLayer(26);
		}
		// Icons 0–8 are filled below and placed by m_SpriteInit[44 + i], which covers entries
		// 44–52. Index 9 is not assigned in this method.
		m_Icon = new IconBase[10];
		GameSpriteMan.SpriteInit[] iconSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout, -1);
		// Icons 0–3 share one sprite set, and each receives its own index as the last argument.
		for (int i = 0; i <= 3; i++)
		{
			int iconSpriteIndex = 44 + i;
			m_Icon[i] = IconBase.Initialize(m_SpriteInit[iconSpriteIndex], m_Gui.transform, iconSprites, i);
			m_Icon[i].SetLayer(21);
		}
		// Icon 3 moves to layer 26 and is later parented to sprite 10.
		m_Icon[3].SetLayer(26);
		GameSpriteMan.SpriteInit[] iconTypeSSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayoutTypeS, -1);
		for (int i = 4; i <= 4; i++)
		{
			int iconSpriteIndex = 44 + i;
			m_Icon[i] = IconBase.Initialize(m_SpriteInit[iconSpriteIndex], m_Gui.transform, iconTypeSSprites, i);
			m_Icon[i].SetLayer(21);
		}
		// Icon 5 uses the large power-up set and starts hidden. Icons 6–8 share the small power-up
		// set. These four icons receive 0 as their last argument, not their index.
		GameSpriteMan.SpriteInit[] powerUpLSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayoutPowerUpL, -1);
		for (int i = 5; i <= 5; i++)
		{
			int iconSpriteIndex = 44 + i;
			m_Icon[i] = IconBase.Initialize(m_SpriteInit[iconSpriteIndex], m_Gui.transform, powerUpLSprites, 0);
			m_Icon[i].SetLayer(21);
		}
		m_Icon[5].SetVisible(bVisible: false);
		GameSpriteMan.SpriteInit[] powerUpSSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayoutPowerUpS, -1);
		for (int i = 6; i <= 8; i++)
		{
			int iconSpriteIndex = 44 + i;
			m_Icon[i] = IconBase.Initialize(m_SpriteInit[iconSpriteIndex], m_Gui.transform, powerUpSSprites, 0);
			m_Icon[i].SetLayer(21);
		}
		Rect screenArea = new Rect(0f, 0f, Screen.width, Screen.height);
		// The skill list is 340x304 and the performance and voice lists are 340x328. These sizes
		// are used both to build the lists and to compute their clip rectangles.
		Vector2 skillWindowSize = new Vector2(340f, 304f);
		Vector2 subWindowSize = new Vector2(340f, 328f);
		m_ItemWindow = new ItemWindowBase[3];
		// The CSV data is passed only to the skill list. The performance and voice lists receive
		// null in that position.
		CsvToArray csv = new CsvToArray(m_ItemWindowSpriteLayout);
		GameSpriteMan.SpriteInit[] itemWindowSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ItemWindowSpriteLayout, -1);
		// These four badge sprite sets are shared by all three lists.
		GameSpriteMan.SpriteInit[] newIconSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewSpriteLayout, -1);
		GameSpriteMan.SpriteInit[] saleIconSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSaleSpriteLayout, -1);
		GameSpriteMan.SpriteInit[] newReleaseIconSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewReleaseSpriteLayout, -1);
		GameSpriteMan.SpriteInit[] newAppearIconSprites = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewAppearSpriteLayout, -1);
		int skillWindow = 0;
		int skillItemSprite = 53;
		// Row pitch is the item sprite's size with 10 added to the height. For example, a 300x60
		// item sprite gives 300x70 rows. The performance and voice lists use the same rule.
		Vector2 skillItemSize = new Vector2(m_SpriteInit[skillItemSprite].m_Rect.width, m_SpriteInit[skillItemSprite].m_Rect.height + 10f);
		ItemWindowBase.InitParam initParam = new ItemWindowBase.InitParam(false, ItemWindowBase.eScroll.VERTICAL, skillWindowSize.x, skillWindowSize.y, skillItemSize.x, skillItemSize.y, 1, GameSpriteMan.eLayer.WINDOW_1);
		// Sorts by power, descending flag false, before CreateSkillIDList runs, so the sort is
		// already applied when the skill ID list is built.
		MonoSingleton<SkillInfo>.instance.ListSort(SkillInfo.eSortType.POWER, false);
		int[] items = CreateSkillIDList();
		ItemWindowSkill.CreateParam param = new ItemWindowSkill.CreateParam(m_SpriteInit[skillItemSprite], m_SpriteInit[59], newIconSprites, saleIconSprites, newReleaseIconSprites, newAppearIconSprites, m_Gui.transform, csv, initParam, items, items.Length, false, false);
		m_ItemWindow[skillWindow] = ItemWindowSkill.Initialize(param);
		// The cursor uses sprite 56 and starts at m_SelectItem[m_SelectSlot]. Input on each list
		// is disabled when it is created.
		m_ItemWindow[skillWindow].InitCursor(m_SpriteInit[56], m_SelectItem[m_SelectSlot], true);
		m_ItemWindow[skillWindow].InitTouchCursor(m_SpriteInit[56]);
		m_ItemWindow[skillWindow].SetDisableInput(bDisable: true);
		int performanceWindow = 1;
		int performanceItemSprite = 54;
		Vector2 performanceItemSize = new Vector2(m_SpriteInit[performanceItemSprite].m_Rect.width, m_SpriteInit[performanceItemSprite].m_Rect.height + 10f);
		ItemWindowBase.InitParam initParam2 = new ItemWindowBase.InitParam(false, ItemWindowBase.eScroll.VERTICAL, subWindowSize.x, subWindowSize.y, performanceItemSize.x, performanceItemSize.y, 1, GameSpriteMan.eLayer.WINDOW_1);
		int[] items2 = CreatePerformanceIDList();
		// Built like the skill list but with m_SpriteInit[60] and the item-window sprite set. The
		// cursor starts at item 0 and the comp mark is switched on.
		ItemWindowPerformance.CreateParam param2 = new ItemWindowPerformance.CreateParam(m_SpriteInit[performanceItemSprite], m_SpriteInit[60], itemWindowSprites, newIconSprites, saleIconSprites, newReleaseIconSprites, newAppearIconSprites, m_Gui.transform, null, initParam2, items2, items2.Length);
		m_ItemWindow[performanceWindow] = ItemWindowPerformance.Initialize(param2);
		m_ItemWindow[performanceWindow].InitCursor(m_SpriteInit[57], 0, true);
		m_ItemWindow[performanceWindow].InitTouchCursor(m_SpriteInit[57]);
		m_ItemWindow[performanceWindow].SetDisableInput(bDisable: true);
		((ItemWindowPerformance)m_ItemWindow[performanceWindow]).SetEnableCompMark(enable: true);
		int voiceWindow = 2;
		int voiceItemSprite = 55;
		Vector2 voiceItemSize = new Vector2(m_SpriteInit[voiceItemSprite].m_Rect.width, m_SpriteInit[voiceItemSprite].m_Rect.height + 10f);
		ItemWindowBase.InitParam initParam3 = new ItemWindowBase.InitParam(false, ItemWindowBase.eScroll.VERTICAL, subWindowSize.x, subWindowSize.y, voiceItemSize.x, voiceItemSize.y, 1, GameSpriteMan.eLayer.WINDOW_1);
		int[] items3 = CreateVoiceIDList();
		// Same setup as the performance list, using item sprite 55, extra sprite 61 and cursor
		// sprite 58.
		ItemWindowVoice.CreateParam param3 = new ItemWindowVoice.CreateParam(m_SpriteInit[voiceItemSprite], m_SpriteInit[61], itemWindowSprites, newIconSprites, saleIconSprites, newReleaseIconSprites, newAppearIconSprites, m_Gui.transform, null, initParam3, items3, items3.Length);
		m_ItemWindow[voiceWindow] = ItemWindowVoice.Initialize(param3);
		m_ItemWindow[voiceWindow].InitCursor(m_SpriteInit[58], 0, true);
		m_ItemWindow[voiceWindow].InitTouchCursor(m_SpriteInit[58]);
		m_ItemWindow[voiceWindow].SetDisableInput(bDisable: true);
		((ItemWindowVoice)m_ItemWindow[voiceWindow]).SetEnableCompMark(enable: true);
		// Each scroll bar is sized from its list's visible height and total content height, so the
		// lists must already exist. Scroll bar i uses m_SpriteInit[62 + i].
		m_ScrollButton = new ScrollButtonBase[3];
		GameSpriteMan.SpriteInit[] animBase = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonSpriteLayout, 6);
		for (int i = 0; i < 3; i++)
		{
			int windowIndex = i;
			float windowHeight = m_ItemWindow[windowIndex].GetWindowHeight();
			float maxSizeY = m_ItemWindow[windowIndex].GetMaxSizeY();
			ScrollButtonBase.InitParam initParam4 = new ScrollButtonBase.InitParam(ScrollButtonBase.eDir.VERTICAL, maxSizeY, windowHeight, 0f, true);
			int scrollSpriteIndex = 62 + i;
			m_ScrollButton[i] = ScrollButtonBase.Initialize(m_SpriteInit[scrollSpriteIndex], m_Gui.transform, animBase, initParam4);
			m_ScrollButton[i].SetLayer(21);
		}
		// Two free labels are placed at fixed screen points (890,87) and (480,320), both at size
		// 0.5 and depth 5.
		m_Text = new GameFont[2];
		Vector3[] textPositions = new Vector3[2]
		{
			new Vector3(890f, 87f, 5f),
			new Vector3(480f, 320f, 5f)
		};
		float[] textSizes = new float[2] { 0.5f, 0.5f };
		for (int i = 0; i < 2; i++)
		{
			Vector2 textPos = textPositions[i];
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, textPos.x, textPos.y, string.Empty);
			m_Text[i].SetSize(textSizes[i]);
			m_Text[i].SetVisible(true);
			m_Text[i].gameObject.layer = 21;
			m_Text[i].SetLineSpacing(0.7f);
			// The parent is set first and the scale is reset to one afterwards. The z depth is
			// applied last through SetGameObjectPosZ.
			m_Text[i].transform.parent = m_Gui.transform;
			m_Text[i].transform.localScale = Vector3.one;
			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, textPositions[i].z);
		}
		m_SelectSlotName = new GameFont[5];
		m_SelectSlotExplain = new GameFont[5];
		m_SelectSlotExplainDiscipline = new GameFont[5];
		m_SelectSlotExplainCount = new GameFont[5];
		// Each row holds one slot's four text columns: name, explanation, discipline and count.
		// Each offset is a fraction of the slot button's sprite width and height, added to the
		// sprite's position. Slots 0–2 share one layout, and slots 3 and 4 use a different one.
		Vector3[][] slotTextOffsets = new Vector3[5][]
		{
			new Vector3[4]
			{
				new Vector3(-0.32f, -0.35f, 0f),
				new Vector3(-0.32f, 0.05f, 0f),
				new Vector3(0.02f, 0.05f, 0f),
				new Vector3(0.24f, 0.05f, 0f)
			},
			new Vector3[4]
			{
				new Vector3(-0.32f, -0.35f, 0f),
				new Vector3(-0.32f, 0.05f, 0f),
				new Vector3(0.02f, 0.05f, 0f),
				new Vector3(0.24f, 0.05f, 0f)
			},
			new Vector3[4]
			{
				new Vector3(-0.32f, -0.35f, 0f),
				new Vector3(-0.32f, 0.05f, 0f),
				new Vector3(0.02f, 0.05f, 0f),
				new Vector3(0.24f, 0.05f, 0f)
			},
			new Vector3[4]
			{
				new Vector3(-0.4f, -0.15f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			},
			new Vector3[4]
			{
				new Vector3(-0.4f, -0.15f, 0f),
				new Vector3(-0.4f, 0.05f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			}
		};
		float[] slotTextSizes = new float[5] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
		// Slots 0–2 show all four texts, slot 3 shows only the name, and slot 4 shows the name and
		// explanation. Disabled entries are stored as null, so later code must check for null
		// before using them.
		bool[][] slotTextEnable = new bool[5][]
		{
			new bool[4] { true, true, true, true },
			new bool[4] { true, true, true, true },
			new bool[4] { true, true, true, true },
			new bool[4] { true, false, false, false },
			new bool[4] { true, true, false, false }
		};
		for (int i = 0; i < 5; i++)
		{
			// The five slot texts sit on buttons 0–4. Those buttons take 2 entries each, so button
			// i's first sprite is m_BtnSpriteInit[i * 2].
			int buttonIndex = i;
			int nameColumn = 0;
			if (slotTextEnable[i][nameColumn])
			{
				// For slot 2 this reads m_BtnSpriteInit[4]. If that sprite were 400 wide at x 200,
				// the name's x would be 200 + 400 * -0.32 = 72. The depth is then lowered by 0.1
				// from the sprite's depth.
				Vector3 namePos = new Vector3(m_BtnSpriteInit[buttonIndex * 2].m_Rect.x, m_BtnSpriteInit[buttonIndex * 2].m_Rect.y, m_BtnSpriteInit[buttonIndex * 2].m_Depth);
				namePos.x += m_BtnSpriteInit[buttonIndex * 2].m_Rect.width * slotTextOffsets[i][nameColumn].x;
				namePos.y += m_BtnSpriteInit[buttonIndex * 2].m_Rect.height * slotTextOffsets[i][nameColumn].y;
				namePos.z -= 0.1f;
				// Converts the computed point with GetPosition2D and uses the result as the local
				// position under the slot button. The other three columns follow the same steps.
				Vector3 position2D = MonoSingleton<GameScreenMan>.instance.GetPosition2D(namePos.x, namePos.y, namePos.z);
				m_SelectSlotName[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, string.Empty);
				m_SelectSlotName[i].SetSize(slotTextSizes[i]);
				m_SelectSlotName[i].SetVisible(true);
				m_SelectSlotName[i].gameObject.layer = 21;
				m_SelectSlotName[i].transform.parent = m_Button[buttonIndex].transform;
				m_SelectSlotName[i].transform.localPosition = position2D;
				m_SelectSlotName[i].transform.localScale = Vector3.one;
			}
			else
			{
				m_SelectSlotName[i] = null;
			}
			int explainColumn = 1;
			if (slotTextEnable[i][explainColumn])
			{
				Vector3 explainPos = new Vector3(m_BtnSpriteInit[buttonIndex * 2].m_Rect.x, m_BtnSpriteInit[buttonIndex * 2].m_Rect.y, m_BtnSpriteInit[buttonIndex * 2].m_Depth);
				explainPos.x += m_BtnSpriteInit[buttonIndex * 2].m_Rect.width * slotTextOffsets[i][explainColumn].x;
				explainPos.y += m_BtnSpriteInit[buttonIndex * 2].m_Rect.height * slotTextOffsets[i][explainColumn].y;
				explainPos.z -= 0.1f;
				Vector3 position2D2 = MonoSingleton<GameScreenMan>.instance.GetPosition2D(explainPos.x, explainPos.y, explainPos.z);
				m_SelectSlotExplain[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, string.Empty);
				m_SelectSlotExplain[i].SetSize(slotTextSizes[i]);
				m_SelectSlotExplain[i].SetVisible(true);
				m_SelectSlotExplain[i].gameObject.layer = 21;
				m_SelectSlotExplain[i].transform.parent = m_Button[buttonIndex].transform;
				m_SelectSlotExplain[i].transform.localPosition = position2D2;
				m_SelectSlotExplain[i].transform.localScale = Vector3.one;
			}
			else
			{
				m_SelectSlotExplain[i] = null;
			}
			int disciplineColumn = 2;
			if (slotTextEnable[i][disciplineColumn])
			{
				Vector3 disciplinePos = new Vector3(m_BtnSpriteInit[buttonIndex * 2].m_Rect.x, m_BtnSpriteInit[buttonIndex * 2].m_Rect.y, m_BtnSpriteInit[buttonIndex * 2].m_Depth);
				disciplinePos.x += m_BtnSpriteInit[buttonIndex * 2].m_Rect.width * slotTextOffsets[i][disciplineColumn].x;
				disciplinePos.y += m_BtnSpriteInit[buttonIndex * 2].m_Rect.height * slotTextOffsets[i][disciplineColumn].y;
				disciplinePos.z -= 0.1f;
				Vector3 position2D3 = MonoSingleton<GameScreenMan>.instance.GetPosition2D(disciplinePos.x, disciplinePos.y, disciplinePos.z);
				m_SelectSlotExplainDiscipline[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, string.Empty);
				m_SelectSlotExplainDiscipline[i].SetSize(slotTextSizes[i]);
				m_SelectSlotExplainDiscipline[i].SetVisible(true);
				m_SelectSlotExplainDiscipline[i].gameObject.layer = 21;
				m_SelectSlotExplainDiscipline[i].transform.parent = m_Button[buttonIndex].transform;
				m_SelectSlotExplainDiscipline[i].transform.localPosition = position2D3;
				m_SelectSlotExplainDiscipline[i].transform.localScale = Vector3.one;
			}
			else
			{
				m_SelectSlotExplainDiscipline[i] = null;
			}
			int countColumn = 3;
			if (slotTextEnable[i][countColumn])
			{
				Vector3 countPos = new Vector3(m_BtnSpriteInit[buttonIndex * 2].m_Rect.x, m_BtnSpriteInit[buttonIndex * 2].m_Rect.y, m_BtnSpriteInit[buttonIndex * 2].m_Depth);
				countPos.x += m_BtnSpriteInit[buttonIndex * 2].m_Rect.width * slotTextOffsets[i][countColumn].x;
				countPos.y += m_BtnSpriteInit[buttonIndex * 2].m_Rect.height * slotTextOffsets[i][countColumn].y;
				countPos.z -= 0.1f;
				Vector3 position2D4 = MonoSingleton<GameScreenMan>.instance.GetPosition2D(countPos.x, countPos.y, countPos.z);
				m_SelectSlotExplainCount[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, string.Empty);
				m_SelectSlotExplainCount[i].SetSize(slotTextSizes[i]);
				m_SelectSlotExplainCount[i].SetVisible(true);
				m_SelectSlotExplainCount[i].gameObject.layer = 21;
				m_SelectSlotExplainCount[i].transform.parent = m_Button[buttonIndex].transform;
				m_SelectSlotExplainCount[i].transform.localPosition = position2D4;
				m_SelectSlotExplainCount[i].transform.localScale = Vector3.one;
			}
			else
			{
				m_SelectSlotExplainCount[i] = null;
			}
		}
		// Nine texts are parented to sprite 10. Their offsets are fractions of that sprite's size,
		// converted with GetDistance2D because they are relative to the sprite and not absolute
		// positions. For example, a 500-wide sprite puts text 0 at x -180.
		m_SkillExplain = new GameFont[9];
		int skillWindowSprite = 10;
		Vector3[] skillTextOffsets = new Vector3[9]
		{
			new Vector3(m_SpriteInit[skillWindowSprite].m_Rect.width * -0.36f, m_SpriteInit[skillWindowSprite].m_Rect.height * -0.48f, -0.1f),
			new Vector3(m_SpriteInit[skillWindowSprite].m_Rect.width * -0.35f, m_SpriteInit[skillWindowSprite].m_Rect.height * -0.43f, -0.1f),
			new Vector3(m_SpriteInit[skillWindowSprite].m_Rect.width * -0.21f, m_SpriteInit[skillWindowSprite].m_Rect.height * -0.43f, -0.1f),
			new Vector3(m_SpriteInit[skillWindowSprite].m_Rect.width * 0f, m_SpriteInit[skillWindowSprite].m_Rect.height * -0.43f, -0.1f),
			new Vector3(m_SpriteInit[skillWindowSprite].m_Rect.width * 0.23f, m_SpriteInit[skillWindowSprite].m_Rect.height * -0.43f, -0.1f),
			new Vector3(m_SpriteInit[skillWindowSprite].m_Rect.width * 0.1f, m_SpriteInit[skillWindowSprite].m_Rect.height * -0.38f, -0.1f),
			new Vector3(m_SpriteInit[skillWindowSprite].m_Rect.width * 0.33f, m_SpriteInit[skillWindowSprite].m_Rect.height * -0.38f, -0.1f),
			new Vector3(m_SpriteInit[skillWindowSprite].m_Rect.width * -0.46f, m_SpriteInit[skillWindowSprite].m_Rect.height * 0.15f, -0.1f),
			new Vector3(m_SpriteInit[skillWindowSprite].m_Rect.width * 0f, m_SpriteInit[skillWindowSprite].m_Rect.height * 0.22f, -0.1f)
		};
		// Texts 0–6 use size 0.57 with spacing 0.6, and texts 7–8 use 0.55 with 0.5.
		float[] skillTextSizes = new float[9] { 0.57f, 0.57f, 0.57f, 0.57f, 0.57f, 0.57f, 0.57f, 0.55f, 0.55f };
		float[] skillLineSpacings = new float[9] { 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.5f, 0.5f };
		for (int i = 0; i < 9; i++)
		{
			Vector3 distance2D = MonoSingleton<GameScreenMan>.instance.GetDistance2D(skillTextOffsets[i].x, skillTextOffsets[i].y, skillTextOffsets[i].z);
			m_SkillExplain[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, "explain");
			m_SkillExplain[i].SetSize(skillTextSizes[i]);
			m_SkillExplain[i].SetVisible(true);
			m_SkillExplain[i].gameObject.layer = 26;
			m_SkillExplain[i].SetLineSpacing(skillLineSpacings[i]);
			m_SkillExplain[i].transform.parent = m_Sprite[skillWindowSprite].transform;
			m_SkillExplain[i].transform.localPosition = distance2D;
			m_SkillExplain[i].transform.localScale = Vector3.one;
		}
		// Only the last skill text is centred; the others keep their default anchor.
		m_SkillExplain[8].SetAnchor(TextAnchor.MiddleCenter);
		// Four texts are set up the same way under sprite 17. Only text 3 is centred.
		m_PerformanceExplain = new GameFont[4];
		int performanceWindowSprite = 17;
		Vector3[] performanceTextOffsets = new Vector3[4]
		{
			new Vector3(m_SpriteInit[performanceWindowSprite].m_Rect.width * -0.4f, m_SpriteInit[performanceWindowSprite].m_Rect.height * -0.47f, -0.1f),
			new Vector3(m_SpriteInit[performanceWindowSprite].m_Rect.width * 0.11f, m_SpriteInit[performanceWindowSprite].m_Rect.height * -0.31f, -0.1f),
			new Vector3(m_SpriteInit[performanceWindowSprite].m_Rect.width * 0.33f, m_SpriteInit[performanceWindowSprite].m_Rect.height * -0.31f, -0.1f),
			new Vector3(m_SpriteInit[performanceWindowSprite].m_Rect.width * 0f, m_SpriteInit[performanceWindowSprite].m_Rect.height * 0.23f, -0.1f)
		};
		float[] performanceTextSizes = new float[4] { 0.58f, 0.58f, 0.58f, 0.58f };
		for (int i = 0; i < 4; i++)
		{
			Vector3 distance2D2 = MonoSingleton<GameScreenMan>.instance.GetDistance2D(performanceTextOffsets[i].x, performanceTextOffsets[i].y, performanceTextOffsets[i].z);
			m_PerformanceExplain[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, "explain");
			m_PerformanceExplain[i].SetSize(performanceTextSizes[i]);
			m_PerformanceExplain[i].SetVisible(true);
			m_PerformanceExplain[i].gameObject.layer = 26;
			m_PerformanceExplain[i].SetLineSpacing(0.6f);
			m_PerformanceExplain[i].transform.parent = m_Sprite[performanceWindowSprite].transform;
			m_PerformanceExplain[i].transform.localPosition = distance2D2;
			m_PerformanceExplain[i].transform.localScale = Vector3.one;
		}
		m_PerformanceExplain[3].SetAnchor(TextAnchor.MiddleCenter);
		// Five texts are set up the same way under sprite 23, starting with the text "voice". Only
		// text 4 is centred.
		m_VoiceExplain = new GameFont[5];
		int voiceWindowSprite = 23;
		Vector3[] voiceTextOffsets = new Vector3[5]
		{
			new Vector3(m_SpriteInit[voiceWindowSprite].m_Rect.width * -0.4f, m_SpriteInit[voiceWindowSprite].m_Rect.height * -0.47f, -0.1f),
			new Vector3(m_SpriteInit[voiceWindowSprite].m_Rect.width * 0.11f, m_SpriteInit[voiceWindowSprite].m_Rect.height * -0.31f, -0.1f),
			new Vector3(m_SpriteInit[voiceWindowSprite].m_Rect.width * 0.33f, m_SpriteInit[voiceWindowSprite].m_Rect.height * -0.31f, -0.1f),
			new Vector3(m_SpriteInit[voiceWindowSprite].m_Rect.width * -0.4f, m_SpriteInit[voiceWindowSprite].m_Rect.height * -0.39f, -0.1f),
			new Vector3(m_SpriteInit[voiceWindowSprite].m_Rect.width * 0f, m_SpriteInit[voiceWindowSprite].m_Rect.height * 0.23f, -0.1f)
		};
		float[] voiceTextSizes = new float[5] { 0.58f, 0.58f, 0.58f, 0.58f, 0.58f };
		for (int i = 0; i < 5; i++)
		{
			Vector3 distance2D3 = MonoSingleton<GameScreenMan>.instance.GetDistance2D(voiceTextOffsets[i].x, voiceTextOffsets[i].y, voiceTextOffsets[i].z);
			m_VoiceExplain[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, "voice");
			m_VoiceExplain[i].SetSize(voiceTextSizes[i]);
			m_VoiceExplain[i].SetVisible(true);
			m_VoiceExplain[i].gameObject.layer = 26;
			m_VoiceExplain[i].SetLineSpacing(0.6f);
			m_VoiceExplain[i].transform.parent = m_Sprite[voiceWindowSprite].transform;
			m_VoiceExplain[i].transform.localPosition = distance2D3;
			m_VoiceExplain[i].transform.localScale = Vector3.one;
		}
		m_VoiceExplain[4].SetAnchor(TextAnchor.MiddleCenter);
		// The confirm, sell and sort popups are parented to this object and initialized with mode
		// NULL or 0 and false.
		GameObject confirmSkillObject = Object.Instantiate(m_WindowConfirmSkillPrefab);
		m_WindowConfirmSkill = confirmSkillObject.GetComponent<WindowConfirmSkill>();
		m_WindowConfirmSkill.transform.parent = base.transform;
		m_WindowConfirmSkill.Init(WindowConfirmSkill.eMode.NULL, 0, false);

		GameObject sellSkillObject = Object.Instantiate(m_WindowSellSkillPrefab);
		m_WindowSellSkill = sellSkillObject.GetComponent<WindowSellSkill>();
		m_WindowSellSkill.transform.parent = base.transform;
		m_WindowSellSkill.Init(0, false);

		GameObject sortSkillObject = Object.Instantiate(m_WindowSortSkillPrefab);
		m_WindowSortSkill = sortSkillObject.GetComponent<WindowSortSkill>();
		m_WindowSortSkill.transform.parent = base.transform;
		m_WindowSortSkill.Init(GameSpriteMan.eLayer.WINDOW_2, false, -1f);

		// The sort window is read from this same GameObject, so that component must be attached to
		// it.
		m_SortWindow = base.gameObject.GetComponent<SortWindow>();
		// The message window and the sell-confirm window each load their own in and out animation
		// clips from the same paths.
		AnimationClip animeIn = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip animeOut = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
		GameObject messageObject = Object.Instantiate(m_WindowCommonPrefab);
		m_WindowMessage = messageObject.GetComponent<WindowCommon>();
		m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_2, false, animeIn, animeOut, -1f);
		AnimationClip animeIn2 = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip animeOut2 = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
		GameObject confirmSellObject = Object.Instantiate(m_WindowCommonPrefab);
		m_WindowConfirmSellSkill = confirmSellObject.GetComponent<WindowCommon>();
		m_WindowConfirmSellSkill.Init(GameSpriteMan.eLayer.WINDOW_2, false, animeIn2, animeOut2, -1f);
		// The comp-set confirm popup uses the WINDOW_4 layer; the other popups use WINDOW_2.
		GameObject confirmCompSetObject = Object.Instantiate(m_WindowConfirmCompSetPrefab);
		m_WindowConfirmCompSet = confirmCompSetObject.GetComponent<WindowConfirmCompSet>();
		m_WindowConfirmCompSet.Init(GameSpriteMan.eLayer.WINDOW_4, 0, false);
		// From here on, each panel sprite carries its group, so moving or hiding the panel also
		// moves its children. Sprite 5 holds sprites 6–7, buttons 7–8, numbers 12–13, the skill
		// list and its scroll bar.
		Transform parent = m_Sprite[5].transform;
		m_Sprite[6].transform.parent = parent;
		m_Sprite[7].transform.parent = parent;
		m_Button[7].transform.parent = parent;
		m_Button[8].transform.parent = parent;
		m_Number[12].transform.parent = parent;
		m_Number[13].transform.parent = parent;
		m_ItemWindow[0].transform.parent = parent;
		m_ScrollButton[0].transform.parent = parent;
		// Sprite 10 holds sprites 11–14, buttons 9–13, number 14, gauge 1 and icon 3.
		Transform parent2 = m_Sprite[10].transform;
		m_Sprite[11].transform.parent = parent2;
		m_Sprite[12].transform.parent = parent2;
		m_Sprite[13].transform.parent = parent2;
		m_Sprite[14].transform.parent = parent2;
		m_Button[9].transform.parent = parent2;
		m_Button[10].transform.parent = parent2;
		m_Button[11].transform.parent = parent2;
		m_Button[12].transform.parent = parent2;
		m_Button[13].transform.parent = parent2;
		m_Number[14].transform.parent = parent2;
		m_GaugeMeter[1].transform.parent = parent2;
		m_Icon[3].transform.parent = parent2;
		// Sprite 15 holds the performance list, and sprite 21 further down holds the voice list.
		// Each also carries one sprite, two buttons and the list's scroll bar.
		Transform parent3 = m_Sprite[15].transform;
		m_Sprite[16].transform.parent = parent3;
		m_Button[14].transform.parent = parent3;
		m_Button[15].transform.parent = parent3;
		m_ItemWindow[1].transform.parent = parent3;
		m_ScrollButton[1].transform.parent = parent3;
		// Sprites 17 and 23 each hold two sprites and eight buttons: 16–23 and 26–33 respectively.
		Transform parent4 = m_Sprite[17].transform;
		m_Sprite[18].transform.parent = parent4;
		m_Sprite[19].transform.parent = parent4;
		m_Button[16].transform.parent = parent4;
		m_Button[17].transform.parent = parent4;
		m_Button[18].transform.parent = parent4;
		m_Button[19].transform.parent = parent4;
		m_Button[20].transform.parent = parent4;
		m_Button[21].transform.parent = parent4;
		m_Button[22].transform.parent = parent4;
		m_Button[23].transform.parent = parent4;
		Transform parent5 = m_Sprite[21].transform;
		m_Sprite[22].transform.parent = parent5;
		m_Button[24].transform.parent = parent5;
		m_Button[25].transform.parent = parent5;
		m_ItemWindow[2].transform.parent = parent5;
		m_ScrollButton[2].transform.parent = parent5;
		Transform parent6 = m_Sprite[23].transform;
		m_Sprite[24].transform.parent = parent6;
		m_Sprite[25].transform.parent = parent6;
		m_Button[26].transform.parent = parent6;
		m_Button[27].transform.parent = parent6;
		m_Button[28].transform.parent = parent6;
		m_Button[29].transform.parent = parent6;
		m_Button[30].transform.parent = parent6;
		m_Button[31].transform.parent = parent6;
		m_Button[32].transform.parent = parent6;
		m_Button[33].transform.parent = parent6;
		// The window rect is (480 - 303, 350 - 270, 606, 540), which is (177, 80, 606, 540).
		Vector2 windowCenter = new Vector2(480f, 350f);
		Vector2 windowSize = new Vector2(606f, 540f);
		Rect rect = new Rect(windowCenter.x - windowSize.x * 0.5f, windowCenter.y - windowSize.y * 0.5f, windowSize.x, windowSize.y);
		// WINDOW_2 is sized to this rect so the uGUI camera can copy its orthographic size and
		// viewport. WINDOW_2 is then reset to m_ClipRect[1], the full 960x640. The uGUI camera
		// keeps the 606x540 settings. Reordering these steps changes which size each camera ends
		// up with.
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(rect, GameCameraMan.eCamera.WINDOW_2);
		// Find returns null if the object is missing, and GetComponent would then throw.
		GameObject cameraObject = GameObject.Find("GlobalScriptMan/GameCamera/CameraWindow_2");
		Camera windowCamera = cameraObject.GetComponent<Camera>();
		cameraObject = GameObject.Find("uGUICamera");
		Camera uguiCamera = cameraObject.GetComponent<Camera>();
		uguiCamera.orthographicSize = windowCamera.orthographicSize;
		uguiCamera.rect = windowCamera.rect;
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(m_ClipRect[1], GameCameraMan.eCamera.WINDOW_2);
		// The skill clip is the list's centre minus half its size, widened by 40 on the left. For
		// a centre of (300, 320) that gives (300 - 170 - 40, 320 - 152, 380, 304), which is (90,
		// 168, 380, 304).
		int skillKind = 0;
		Vector2 centerPos = m_ItemWindow[skillKind].GetCenterPos();
		Vector2 skillClipOrigin = new Vector2(centerPos.x - skillWindowSize.x * 0.5f, centerPos.y - skillWindowSize.y * 0.5f);
		float skillClipMargin = 40f;
		skillClipOrigin.x -= skillClipMargin;
		screenArea = new Rect(skillClipOrigin.x, skillClipOrigin.y, skillWindowSize.x + skillClipMargin, skillWindowSize.y);
		m_ClipRectKind[skillKind] = screenArea;
		m_ClipRect[0] = screenArea;
		// Only the skill clip is applied to WINDOW_1 here. The performance and voice rectangles
		// are only stored in m_ClipRectKind.
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(screenArea, GameCameraMan.eCamera.WINDOW_1);
		// Same calculation using the 340x328 size, giving rectangles 380 wide and 328 high.
		int performanceKind = 1;
		Vector2 centerPos2 = m_ItemWindow[performanceKind].GetCenterPos();
		Vector2 performanceClipOrigin = new Vector2(centerPos2.x - subWindowSize.x * 0.5f, centerPos2.y - subWindowSize.y * 0.5f);
		float performanceClipMargin = 40f;
		performanceClipOrigin.x -= performanceClipMargin;
		Rect screenArea2 = new Rect(performanceClipOrigin.x, performanceClipOrigin.y, subWindowSize.x + performanceClipMargin, subWindowSize.y);
		m_ClipRectKind[performanceKind] = screenArea2;
		int voiceKind = 2;
		Vector2 centerPos3 = m_ItemWindow[voiceKind].GetCenterPos();
		Vector2 voiceClipOrigin = new Vector2(centerPos3.x - subWindowSize.x * 0.5f, centerPos3.y - subWindowSize.y * 0.5f);
		float voiceClipMargin = 40f;
		voiceClipOrigin.x -= voiceClipMargin;
		Rect screenArea3 = new Rect(voiceClipOrigin.x, voiceClipOrigin.y, subWindowSize.x + voiceClipMargin, subWindowSize.y);
		m_ClipRectKind[voiceKind] = screenArea3;
		// Swipe input 0 covers the skill clip area left in screenArea.
		m_InputSwipe = new InputSwipe[2];
		for (int i = 0; i <= 0; i++)
		{
			m_InputSwipe[i] = new InputSwipe();
			m_InputSwipe[i].SetSwipeParam(10f, 0.78f, 0.88f, 0.03f);
			m_InputSwipe[i].SetEnableArea(screenArea);
		}
		for (int i = 1; i <= 1; i++)
		{
			// Swipe input 1 covers sprite 0's rect, moved from a centre point to its corner. For
			// example, (480, 320, 960, 640) becomes (0, 0, 960, 640). Only this input calls
			// Initialize here.
			Rect rect2 = m_SpriteInit[0].m_Rect;
			rect2.x -= rect2.width * 0.5f;
			rect2.y -= rect2.height * 0.5f;
			m_InputSwipe[i] = new InputSwipe();
			m_InputSwipe[i].SetSwipeParam(10f, 1f, 0f, 0f);
			m_InputSwipe[i].SetEnableArea(rect2);
			m_InputSwipe[i].Initialize(0f, 1f, 0f, 0);
		}
	}
}
