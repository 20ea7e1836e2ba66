using UnityEngine;

/// <summary>
/// Scrolling grid window of mission entries. Each sprite slot shows a plate, a title, an
/// "achieved/target" progress text and a part icon, all filled from GetSelectCardMissionData for
/// the slot's element. The m_ItemParamMission* arrays are indexed by sprite slot, not by element,
/// and are refilled whenever a slot is recycled.
/// </summary>
public class ItemWindowMission : ItemWindowBase
{
	/// <summary>
	/// Bundles the arguments for Initialize; the constructor stores each reference as given.
	/// </summary>
	public class CreateParam
	{
		public GameSpriteMan.SpriteInit m_SpriteInitBase;

		public GameSpriteMan.SpriteInit[] m_SpriteInitMission;

		public GameSpriteMan.SpriteInit[] m_SpriteInitIconMissionNumber;

		public Transform m_Parent;

		public CsvToArray m_CsvToArray;

		public ItemWindowBase.InitParam m_InitParam;

		public int[] m_IDList;

		public int m_IDNum;

		public CreateParam(GameSpriteMan.SpriteInit spriteInitBase, GameSpriteMan.SpriteInit[] spriteInitMission, GameSpriteMan.SpriteInit[] spriteInitIconMissionNumber, Transform parent, CsvToArray csvToArray, ItemWindowBase.InitParam initParam, int[] idList, int idNum)
		{
			m_SpriteInitBase = spriteInitBase;
			m_SpriteInitMission = spriteInitMission;
			m_SpriteInitIconMissionNumber = spriteInitIconMissionNumber;
			m_Parent = parent;
			m_CsvToArray = csvToArray;
			m_InitParam = initParam;
			m_IDList = idList;
			m_IDNum = idNum;
		}
	}

	/// <summary>
	/// Each value indexes the offsets array built in InitSprite, so the order here must match that
	/// array's order.
	/// </summary>
	private enum eKind
	{
		TEXT_TITLE,
		TEXT_COND,
		ICON_MISSION_NUMBER,
		MAX
	}

	/// <summary>
	/// Each value indexes m_SpriteInitMission, which must hold at least four entries in this order.
	/// The OFF plates are used for item sprites and the ON plates for the touch cursor.
	/// </summary>
	private enum eSprite
	{
		PLATE_CHALLENGE_OFF,
		PLATE_CHALLENGE_ON,
		PLATE_CLEAR_OFF,
		PLATE_CLEAR_ON,
		MAX
	}

	protected GameSpriteMan.SpriteInit m_SpriteInitAchieveFrame;

	protected GameSpriteMan.SpriteInit[] m_SpriteInitMission;

	protected GameSpriteMan.SpriteInit[] m_SpriteInitIconMissionNumber;

	protected GameFont[] m_ItemParamMissionName;

	protected GameFont[] m_ItemParamMissionCond;

	protected IconBase[] m_ItemParamMissionIconNumber;

	/// <summary>
	/// These per-slot arrays are all allocated with m_ItemMax.num entries in InitSprite, so they
	/// are null until that call.
	/// </summary>
	protected bool[] m_ItemParamMissionClearFlag;

	protected int[] m_ItemParamMissionNowParam;

	protected int[] m_ItemParamMissionFinishParam;

	/// <summary>
	/// AddComponent in Initialize runs Awake before InitSprite, so the layer is already set when
	/// fonts and icons read m_SpriteLayer.
	/// </summary>
	private void Awake()
	{
		Clear();
		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
	}

	/// <summary>
	/// Input handling and slot recycling are both skipped while the global pause is on.
	/// </summary>
	private void Update()
	{
		if (!MonoSingleton<GlobalScriptMan>.instance.IsPause())
		{
			UpdateInput();
			UpdateRecycle();
		}
	}

	/// <summary>
	/// InitSpriteFix has to run before InitSprite, because InitSprite reads
	/// m_SpriteInitIconMissionNumber and, through GetSpriteInit, m_SpriteInitMission.
	/// </summary>
	public static ItemWindowMission Initialize(CreateParam createParam)
	{
		GameObject gameObject = new GameObject(createParam.m_SpriteInitBase.m_Name);
		if (createParam.m_Parent != null)
		{
			gameObject.transform.parent = createParam.m_Parent;
		}
		ItemWindowMission itemWindowMission = gameObject.AddComponent<ItemWindowMission>();
		itemWindowMission.InitDispParam(createParam.m_InitParam);
		itemWindowMission.InitSpriteFix(createParam.m_SpriteInitMission, createParam.m_SpriteInitIconMissionNumber);
		itemWindowMission.InitItem(createParam.m_IDList, createParam.m_IDNum);
		itemWindowMission.InitSprite(createParam.m_SpriteInitBase);
		// The base rect is treated as centred, so half its size is subtracted; for example x=400
		// with width=200 gives a position of 300.
		itemWindowMission.SetPosition(createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f, createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f, createParam.m_SpriteInitBase.m_Depth);
		return itemWindowMission;
	}

	/// <summary>
	/// Builds every slot at once: it allocates the per-slot arrays, walks the grid, creates the
	/// plate sprite, title font, progress font and part icon for each slot, and records which
	/// element index the slot shows.
	/// </summary>
	public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
	{
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);
		m_SpriteParent = new GameObject("SpriteParent");
		m_SpriteParent.transform.parent = base.transform;
		m_SpriteItemNum = m_ItemMax.num;
		m_SpriteItem = new GameSprite2D[m_SpriteItemNum];
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_DisableItem = new bool[m_SpriteItemNum];
		m_ItemParamMissionName = new GameFont[m_SpriteItemNum];
		m_ItemParamMissionCond = new GameFont[m_SpriteItemNum];
		m_ItemParamMissionIconNumber = new IconBase[m_SpriteItemNum];
		m_ItemParamMissionClearFlag = new bool[m_SpriteItemNum];
		m_ItemParamMissionNowParam = new int[m_SpriteItemNum];
		m_ItemParamMissionFinishParam = new int[m_SpriteItemNum];
		int slot = 0;
		for (int i = 0; i < m_ItemMax.y; i++)
		{
			for (int j = 0; j < m_ItemMax.x; j++)
			{
				// With a nonzero scroll direction, slots fill row by row (i * m_ItemLineMax + j),
				// otherwise column by column, as in ChangeSprite.
				int elementIndex = ((m_ScrollDir != eScroll.HORIZON) ? (i * m_ItemLineMax + j) : (j * m_ItemLineMax + i));
				int element = ((elementIndex < m_ElementNum.num) ? m_ElementList[elementIndex] : 0);
				MissionInfoData selectCardMissionData = MenuServerDataMan.GetComponent().GetSelectCardMissionData(element);
				m_DisableItem[slot] = false;
				// When there is no mission data, the defaults are not complete, target 1 and
				// achieved 0, which displays as "0/1".
				m_ItemParamMissionClearFlag[slot] = ((selectCardMissionData != null) ? selectCardMissionData.m_IsComplete : false);
				m_ItemParamMissionFinishParam[slot] = ((selectCardMissionData != null) ? selectCardMissionData.m_TargetTimes : 1);
				m_ItemParamMissionNowParam[slot] = ((selectCardMissionData != null) ? selectCardMissionData.m_AchieveTimes : 0);
				GameSprite2D gameSprite2D = CreateSprite(slot, element, j, i);
				m_ItemIndexList[slot] = elementIndex;
				// Only the first m_ItemNum slots are shown; with m_ItemNum 3, slots 0, 1 and 2
				// pass the test (slot+1 is 1, 2, 3) and slot 3 fails.
				bool enabled = slot + 1 <= m_ItemNum;
				gameSprite2D.transform.GetComponent<Renderer>().enabled = enabled;
				// Offsets for title, progress and part icon, in that order and as fractions of the
				// item size; titleIndex, condIndex and iconIndex index into this array.
				Vector3[] offsets = new Vector3[3]
				{
					new Vector3(m_ItemSize.x * -0.38f, m_ItemSize.y * 0f, -1f),
					new Vector3(m_ItemSize.x * 0.45f, m_ItemSize.y * 0.32f, -1f),
					new Vector3(m_ItemSize.x * -0.43f, m_ItemSize.y * 0f, -1f)
				};
				// The fonts and icon are parented to the slot's sprite, so they move with it and
				// the child loop in SetVisible reaches them.
				Transform transform = m_SpriteItem[slot].transform;
				int titleIndex = (int)eKind.TEXT_TITLE;
				string title = ((selectCardMissionData != null) ? selectCardMissionData.m_Title : string.Empty);
				m_ItemParamMissionName[slot] = CreateFont(title, transform, offsets[titleIndex].x, offsets[titleIndex].y, offsets[titleIndex].z, 0.5f, (int)m_SpriteLayer, enabled);
				m_ItemParamMissionName[slot].SetLineSpacing(0.5f);
				m_ItemParamMissionName[slot].SetAnchor(TextAnchor.MiddleLeft);
				int condIndex = (int)eKind.TEXT_COND;
				string condText = GetAchievementParamText(m_ItemParamMissionNowParam[slot], m_ItemParamMissionFinishParam[slot]);
				// A completed mission shows an empty progress text instead of "n/m".
				if (selectCardMissionData != null && selectCardMissionData.m_IsComplete)
				{
					condText = string.Empty;
				}
				m_ItemParamMissionCond[slot] = CreateFont(condText, transform, offsets[condIndex].x, offsets[condIndex].y, offsets[condIndex].z, 0.5f, (int)m_SpriteLayer, enabled);
				m_ItemParamMissionCond[slot].SetAnchor(TextAnchor.MiddleRight);
				int iconIndex = (int)eKind.ICON_MISSION_NUMBER;
				// Part ID 1 is the fallback when the element has no mission data.
				int cardPartID = ((selectCardMissionData != null) ? selectCardMissionData.m_CardPartID : 1);
				m_ItemParamMissionIconNumber[slot] = IconBase.Initialize(m_SpriteInitBase, transform, m_SpriteInitIconMissionNumber, cardPartID);
				// Unlike the fonts, which take raw offsets, the icon is placed by setting its
				// localPosition from GetDistance2D.
				Vector3 distance2D = MonoSingleton<GameScreenMan>.instance.GetDistance2D(offsets[iconIndex].x, offsets[iconIndex].y, offsets[iconIndex].z);
				m_ItemParamMissionIconNumber[slot].transform.localPosition = distance2D;
				m_ItemParamMissionIconNumber[slot].SetLayer((int)m_SpriteLayer);
				slot++;
				// m_ItemMax.num can be less than x*y. Forcing both counters to their limits and
				// breaking ends both loops once that many slots are filled.
				if (slot >= m_ItemMax.num)
				{
					j = m_ItemMax.x;
					i = m_ItemMax.y;
					break;
				}
			}
		}
		// Runs only after every slot has been assigned its element index.
		InitElementIndex();
	}

	/// <summary>
	/// Stores the array references as given.
	/// </summary>
	public void InitSpriteFix(GameSpriteMan.SpriteInit[] spriteInitMission, GameSpriteMan.SpriteInit[] spriteInitIconMissionNumber)
	{
		m_SpriteInitMission = spriteInitMission;
		m_SpriteInitIconMissionNumber = spriteInitIconMissionNumber;
	}

	/// <summary>
	/// The plate picks the clear texture for completed missions and the challenge texture
	/// otherwise. Size, texture, UV and rotation come from that plate, the position comes from
	/// GetSpritePos, and depth is fixed at 0.
	/// </summary>
	protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV)
	{
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
		Vector3 spritePos = GetSpritePos(iItemH, iItemV);
		MissionInfoData selectCardMissionData = MenuServerDataMan.GetComponent().GetSelectCardMissionData(element);
		bool isComplete = ((selectCardMissionData != null) ? selectCardMissionData.m_IsComplete : false);
		GameSpriteMan.SpriteInit plateInit = (isComplete ? m_SpriteInitMission[(int)eSprite.PLATE_CLEAR_OFF] : m_SpriteInitMission[(int)eSprite.PLATE_CHALLENGE_OFF]);
		spriteInit.m_Rect = plateInit.m_Rect;
		spriteInit.m_Rect.x = spritePos.x;
		spriteInit.m_Rect.y = spritePos.y;
		spriteInit.m_Depth = 0f;
		spriteInit.m_Tex = plateInit.m_Tex;
		spriteInit.m_TexUv = plateInit.m_TexUv;
		spriteInit.m_Rot = plateInit.m_Rot;
		// For example, the slot at column 2, row 1 is named "SpriteItem_1_2".
		spriteInit.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;
		return spriteInit;
	}

	/// <summary>
	/// Rebinds an existing slot to a new element by reusing its fonts and icon rather than creating
	/// new ones. The per-slot state is refreshed before ChangeSprite, using the same null defaults
	/// as InitSprite.
	/// </summary>
	protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV)
	{
		MissionInfoData selectCardMissionData = MenuServerDataMan.GetComponent().GetSelectCardMissionData(element);
		m_DisableItem[iIndex] = false;
		m_ItemParamMissionClearFlag[iIndex] = ((selectCardMissionData != null) ? selectCardMissionData.m_IsComplete : false);
		m_ItemParamMissionFinishParam[iIndex] = ((selectCardMissionData != null) ? selectCardMissionData.m_TargetTimes : 1);
		m_ItemParamMissionNowParam[iIndex] = ((selectCardMissionData != null) ? selectCardMissionData.m_AchieveTimes : 0);
		GameSprite2D result = ChangeSprite(iIndex, element, iItemH, iItemV);
		string title = ((selectCardMissionData != null) ? selectCardMissionData.m_Title : string.Empty);
		m_ItemParamMissionName[iIndex].SetText(title);
		string condText = GetAchievementParamText(m_ItemParamMissionNowParam[iIndex], m_ItemParamMissionFinishParam[iIndex]);
		if (selectCardMissionData != null && selectCardMissionData.m_IsComplete)
		{
			condText = string.Empty;
		}
		m_ItemParamMissionCond[iIndex].SetText(condText);
		int cardPartID = ((selectCardMissionData != null) ? selectCardMissionData.m_CardPartID : 1);
		m_ItemParamMissionIconNumber[iIndex].ChangeDisp(cardPartID);
		return result;
	}

	/// <summary>
	/// m_PushIndex is -1 when nothing is pressed; otherwise it is a slot index, and the cursor
	/// takes the ON plate that matches that slot's clear flag.
	/// </summary>
	protected override void ChangeTouchCursor()
	{
		if (m_PushIndex != -1)
		{
			bool isClear = m_ItemParamMissionClearFlag[m_PushIndex];
			GameSpriteMan.SpriteInit spriteInit = (isClear ? m_SpriteInitMission[(int)eSprite.PLATE_CLEAR_ON] : m_SpriteInitMission[(int)eSprite.PLATE_CHALLENGE_ON]);
			m_SpriteTouchCursor.ChangeSpriteTexture(spriteInit);
		}
	}

	/// <summary>
	/// For example, now 2 and max 5 give "2/5".
	/// </summary>
	protected string GetAchievementParamText(int now, int max)
	{
		return now + "/" + max;
	}

	/// <summary>
	/// Slots at index m_ItemNum or above are always hidden, whatever the argument. A child with a
	/// Renderer is toggled directly; otherwise its DispObject, if it has one, handles the
	/// visibility, which covers the fonts and icons.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		if (m_SpriteItemNum > m_ItemNum)
		{
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				bool slotVisible = ((i < m_ItemNum) ? visible : false);
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = slotVisible;
				foreach (Transform child in m_SpriteItem[i].transform)
				{
					if (child.GetComponent<Renderer>())
					{
						child.GetComponent<Renderer>().enabled = slotVisible;
						continue;
					}
					DispObject dispObject = child.gameObject.GetComponent<DispObject>();
					if (dispObject != null)
					{
						dispObject.SetVisible(slotVisible);
					}
				}
			}
		}
		else
		{
			for (int j = 0; j < m_SpriteItemNum; j++)
			{
				bool slotVisible = ((j < m_ItemNum) ? visible : false);
				m_SpriteItem[j].transform.GetComponent<Renderer>().enabled = slotVisible;
				foreach (Transform child in m_SpriteItem[j].transform)
				{
					if (child.GetComponent<Renderer>())
					{
						child.GetComponent<Renderer>().enabled = slotVisible;
						continue;
					}
					DispObject dispObject = child.gameObject.GetComponent<DispObject>();
					if (dispObject != null)
					{
						dispObject.SetVisible(slotVisible);
					}
				}
			}
		}
		// Showing the window restores the selection cursor; hiding it disables the cursor
		// renderer, but only if a cursor exists.
		if (visible)
		{
			SetCursor(m_SelectCursor);
		}
		else if (m_SpriteCursor)
		{
			m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false;
		}
		m_Visible = visible;
	}

	/// <summary>
	/// Rebinds every existing slot after the element list changes, without creating new objects.
	/// The index arrays are reallocated for the current element count, then each slot goes through
	/// RecycleItem in the same grid order as InitSprite.
	/// </summary>
	public override void ChangeSprite()
	{
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		int slot = 0;
		for (int i = 0; i < m_ItemMax.y; i++)
		{
			for (int j = 0; j < m_ItemMax.x; j++)
			{
				int elementIndex = ((m_ScrollDir != eScroll.HORIZON) ? (i * m_ItemLineMax + j) : (j * m_ItemLineMax + i));
				int element = ((elementIndex < m_ElementNum.num) ? m_ElementList[elementIndex] : 0);
				GameSprite2D gameSprite2D = RecycleItem(elementIndex, slot, element, j, i);
				m_ItemIndexList[slot] = elementIndex;
				slot++;
				// slot has already been incremented at this point, so the test is against the
				// one-based count; slot indices 0 to m_ItemNum-1 stay visible.
				gameSprite2D.transform.GetComponent<Renderer>().enabled = slot <= m_ItemNum;
				// This uses the same early exit as InitSprite, so only m_ItemMax.num slots are
				// visited.
				if (slot >= m_ItemMax.num)
				{
					j = m_ItemMax.x;
					i = m_ItemMax.y;
					break;
				}
			}
		}
		InitElementIndex();
	}
}
