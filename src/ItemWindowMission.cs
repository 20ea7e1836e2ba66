using UnityEngine;

public class ItemWindowMission : ItemWindowBase
{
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

	private enum eKind
	{
		TEXT_TITLE,
		TEXT_COND,
		ICON_MISSION_NUMBER,
		MAX
	}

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

	protected bool[] m_ItemParamMissionClearFlag;

	protected int[] m_ItemParamMissionNowParam;

	protected int[] m_ItemParamMissionFinishParam;

	private void Awake()
	{
		Clear();
		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
	}

	private void Update()
	{
		if (!MonoSingleton<GlobalScriptMan>.instance.IsPause())
		{
			UpdateInput();
			UpdateRecycle();
		}
	}

	/// <summary>
	/// Builds the window as a new GameObject. InitDispParam and InitItem must run before
	/// InitSprite, because InitSprite reads the item counts, element list and scroll settings they
	/// set. The position is then shifted from the rect's center to its corner.
	/// </summary>
	public static ItemWindowMission Initialize(CreateParam createParam)
	{
		GameObject gameObject = null;
		ItemWindowMission itemWindowMission = null;
		gameObject = new GameObject(createParam.m_SpriteInitBase.m_Name);
		if (createParam.m_Parent != null)
		{
			gameObject.transform.parent = createParam.m_Parent;
		}
		itemWindowMission = gameObject.AddComponent<ItemWindowMission>();
		itemWindowMission.InitDispParam(createParam.m_InitParam);
		itemWindowMission.InitSpriteFix(createParam.m_SpriteInitMission, createParam.m_SpriteInitIconMissionNumber);
		itemWindowMission.InitItem(createParam.m_IDList, createParam.m_IDNum);
		itemWindowMission.InitSprite(createParam.m_SpriteInitBase);
		itemWindowMission.SetPosition(createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f, createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f, createParam.m_SpriteInitBase.m_Depth);
		return itemWindowMission;
	}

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
		int num = 0;
		for (int i = 0; i < m_ItemMax.y; i++)
		{
			for (int j = 0; j < m_ItemMax.x; j++)
			{
				// With a nonzero scroll direction, slots fill row by row (i * m_ItemLineMax + j),
				// otherwise column by column, as in ChangeSprite.
				int num2 = ((m_ScrollDir != 0) ? (i * m_ItemLineMax + j) : (j * m_ItemLineMax + i));
				// Slots past the element count fall back to element 0, so every sprite slot still
				// gets a sprite; those extra slots are hidden by the renderer flag below.
				int num3 = ((num2 < m_ElementNum.num) ? m_ElementList[num2] : 0);
				int l = num3;
				MissionInfoData selectCardMissionData = MenuServerDataMan.GetComponent().GetSelectCardMissionData(l);
				m_DisableItem[num] = false;
				m_ItemParamMissionClearFlag[num] = ((selectCardMissionData != null) ? selectCardMissionData.m_IsComplete : false);
				// With no mission data the target defaults to 1 and progress to 0, so the row
				// shows "0/1" rather than dividing or printing an empty target.
				m_ItemParamMissionFinishParam[num] = ((selectCardMissionData != null) ? selectCardMissionData.m_TargetTimes : 1);
				m_ItemParamMissionNowParam[num] = ((selectCardMissionData != null) ? selectCardMissionData.m_AchieveTimes : 0);
				GameSprite2D gameSprite2D = CreateSprite(num, num3, j, i);
				m_ItemIndexList[num] = num2;
				// Only the first m_ItemNum slots are drawn; for example with m_ItemNum 3 and five
				// slots, slots 3 and 4 stay hidden.
				bool enabled = ((num + 1 <= m_ItemNum) ? true : false);
				gameSprite2D.transform.GetComponent<Renderer>().enabled = enabled;
				// Offsets for title, progress and part icon, in that order and as fractions of the
				// item size; num4, num5 and num6 index into this array.
				Vector3[] array = new Vector3[3]
				{
					new Vector3(m_ItemSize.x * -0.38f, m_ItemSize.y * 0f, -1f),
					new Vector3(m_ItemSize.x * 0.45f, m_ItemSize.y * 0.32f, -1f),
					new Vector3(m_ItemSize.x * -0.43f, m_ItemSize.y * 0f, -1f)
				};
				Transform transform = m_SpriteItem[num].transform;
				int num4 = 0;
				string text = ((selectCardMissionData != null) ? selectCardMissionData.m_Title : string.Empty);
				m_ItemParamMissionName[num] = CreateFont(text, transform, array[num4].x, array[num4].y, array[num4].z, 0.5f, (int)m_SpriteLayer, enabled);
				m_ItemParamMissionName[num].SetLineSpacing(0.5f);
				m_ItemParamMissionName[num].SetAnchor(TextAnchor.MiddleLeft);
				int num5 = 1;
				string text2 = GetAchievementParamText(m_ItemParamMissionNowParam[num], m_ItemParamMissionFinishParam[num]);
				// A completed mission shows no progress count, only its title and icon.
				if (selectCardMissionData != null && selectCardMissionData.m_IsComplete)
				{
					text2 = string.Empty;
				}
				m_ItemParamMissionCond[num] = CreateFont(text2, transform, array[num5].x, array[num5].y, array[num5].z, 0.5f, (int)m_SpriteLayer, enabled);
				m_ItemParamMissionCond[num].SetAnchor(TextAnchor.MiddleRight);
				int num6 = 2;
				// Missing mission data falls back to part 1 so the icon still has something valid
				// to display.
				int cardPartID = ((selectCardMissionData != null) ? selectCardMissionData.m_CardPartID : 1);
				m_ItemParamMissionIconNumber[num] = IconBase.Initialize(m_SpriteInitBase, transform, m_SpriteInitIconMissionNumber, cardPartID);
				Vector3 distance2D = MonoSingleton<GameScreenMan>.instance.GetDistance2D(array[num6].x, array[num6].y, array[num6].z);
				m_ItemParamMissionIconNumber[num].transform.localPosition = distance2D;
				m_ItemParamMissionIconNumber[num].SetLayer((int)m_SpriteLayer);
				num++;
				// Stops both loops once every sprite slot is filled, even if the grid has more
				// cells than m_ItemMax.num.
				if (num >= m_ItemMax.num)
				{
					j = m_ItemMax.x;
					i = m_ItemMax.y;
					break;
				}
			}
		}
		InitElementIndex();
	}

	public void InitSpriteFix(GameSpriteMan.SpriteInit[] spriteInitMission, GameSpriteMan.SpriteInit[] spriteInitIconMissionNumber)
	{
		m_SpriteInitMission = spriteInitMission;
		m_SpriteInitIconMissionNumber = spriteInitIconMissionNumber;
	}

	/// <summary>
	/// Picks the plate for a row from the mission's completion state: index 2 is the cleared plate
	/// and index 0 is the in-progress plate. The pressed variants, at indices 3 and 1, are used by
	/// ChangeTouchCursor. The order of these indices follows eSprite.
	/// </summary>
	protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV)
	{
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
		Vector3 spritePos = GetSpritePos(iItemH, iItemV);
		int element2 = element;
		MissionInfoData selectCardMissionData = MenuServerDataMan.GetComponent().GetSelectCardMissionData(element2);
		bool flag = ((selectCardMissionData != null) ? selectCardMissionData.m_IsComplete : false);
		GameSpriteMan.SpriteInit spriteInit2 = (flag ? m_SpriteInitMission[2] : m_SpriteInitMission[0]);
		spriteInit.m_Rect = spriteInit2.m_Rect;
		spriteInit.m_Rect.x = spritePos.x;
		spriteInit.m_Rect.y = spritePos.y;
		spriteInit.m_Depth = 0f;
		spriteInit.m_Tex = spriteInit2.m_Tex;
		spriteInit.m_TexUv = spriteInit2.m_TexUv;
		spriteInit.m_Rot = spriteInit2.m_Rot;
		// The name holds the vertical index first, then the horizontal index.
		spriteInit.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;
		return spriteInit;
	}

	/// <summary>
	/// Re-fills a reused row slot for a new element. Every per-slot array must be refreshed here,
	/// otherwise the row would keep the previous mission's clear flag, which the touch highlight
	/// reads.
	/// </summary>
	protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV)
	{
		int element2 = element;
		MissionInfoData selectCardMissionData = MenuServerDataMan.GetComponent().GetSelectCardMissionData(element2);
		m_DisableItem[iIndex] = false;
		m_ItemParamMissionClearFlag[iIndex] = ((selectCardMissionData != null) ? selectCardMissionData.m_IsComplete : false);
		m_ItemParamMissionFinishParam[iIndex] = ((selectCardMissionData != null) ? selectCardMissionData.m_TargetTimes : 1);
		m_ItemParamMissionNowParam[iIndex] = ((selectCardMissionData != null) ? selectCardMissionData.m_AchieveTimes : 0);
		// The clear flag and counts have to be stored before ChangeSprite so the slot's state is
		// up to date when its sprite is rebuilt.
		GameSprite2D result = ChangeSprite(iIndex, element2, iItemH, iItemV);
		string text = string.Empty;
		text = ((selectCardMissionData != null) ? selectCardMissionData.m_Title : string.Empty);
		m_ItemParamMissionName[iIndex].SetText(text);
		string text2 = GetAchievementParamText(m_ItemParamMissionNowParam[iIndex], m_ItemParamMissionFinishParam[iIndex]);
		if (selectCardMissionData != null && selectCardMissionData.m_IsComplete)
		{
			text2 = string.Empty;
		}
		m_ItemParamMissionCond[iIndex].SetText(text2);
		int num = ((selectCardMissionData != null) ? selectCardMissionData.m_CardPartID : 1);
		m_ItemParamMissionIconNumber[iIndex].ChangeDisp(num);
		return result;
	}

	/// <summary>
	/// The highlight matches the pressed row's plate, so it reads the cached clear flag for that
	/// slot instead of fetching the mission again.
	/// </summary>
	protected override void ChangeTouchCursor()
	{
		if (m_PushIndex != -1)
		{
			// m_PushIndex is a slot index into the per-slot arrays, not an element index.
			bool flag = m_ItemParamMissionClearFlag[m_PushIndex];
			GameSpriteMan.SpriteInit spriteInit = (flag ? m_SpriteInitMission[3] : m_SpriteInitMission[1]);
			m_SpriteTouchCursor.ChangeSpriteTexture(spriteInit);
		}
	}

	protected string GetAchievementParamText(int now, int max)
	{
		string text = now + "/" + max;
		return text;
	}

	/// <summary>
	/// Sets each row and its direct children visible or hidden together. Slots at or beyond
	/// m_ItemNum are always hidden, whatever the value of visible.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		if (m_SpriteItemNum > m_ItemNum)
		{
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				bool flag = ((i < m_ItemNum) ? visible : false);
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = flag;
				foreach (Transform item in m_SpriteItem[i].transform)
				{
					// Children without a Renderer, such as the icon, are switched through
					// DispObject if they have one.
					if ((bool)item.GetComponent<Renderer>())
					{
						item.GetComponent<Renderer>().enabled = flag;
						continue;
					}
					DispObject component = item.gameObject.GetComponent<DispObject>();
					if (component != null)
					{
						component.SetVisible(flag);
					}
				}
			}
		}
		else
		{
			for (int j = 0; j < m_SpriteItemNum; j++)
			{
				bool flag2 = ((j < m_ItemNum) ? visible : false);
				m_SpriteItem[j].transform.GetComponent<Renderer>().enabled = flag2;
				foreach (Transform item2 in m_SpriteItem[j].transform)
				{
					if ((bool)item2.GetComponent<Renderer>())
					{
						item2.GetComponent<Renderer>().enabled = flag2;
						continue;
					}
					DispObject component2 = item2.gameObject.GetComponent<DispObject>();
					if (component2 != null)
					{
						component2.SetVisible(flag2);
					}
				}
			}
		}
		if (visible)
		{
			SetCursor(m_SelectCursor);
		}
		else if ((bool)m_SpriteCursor)
		{
			m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false;
		}
		m_Visible = visible;
	}

	/// <summary>
	/// Refills every slot from the current element list, starting again from the top row, without
	/// creating any new objects.
	/// </summary>
	public override void ChangeSprite()
	{
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		int num = 0;
		for (int i = 0; i < m_ItemMax.y; i++)
		{
			for (int j = 0; j < m_ItemMax.x; j++)
			{
				int num2 = ((m_ScrollDir != 0) ? (i * m_ItemLineMax + j) : (j * m_ItemLineMax + i));
				int num3 = ((num2 < m_ElementNum.num) ? m_ElementList[num2] : 0);
				GameSprite2D gameSprite2D = RecycleItem(num2, num, num3, j, i);
				m_ItemIndexList[num] = num2;
				num++;
				// num has already been incremented at this point, so the test is against the
				// one-based count; slot indices 0 to m_ItemNum-1 stay visible.
				gameSprite2D.transform.GetComponent<Renderer>().enabled = ((num > m_ItemNum) ? false : true);
				if (num >= m_ItemMax.num)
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
