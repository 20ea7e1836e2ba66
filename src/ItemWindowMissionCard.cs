/*
 * Builds and refreshes a scrolling grid of mission cards, each showing a period label, a title, a
 * "now/total" progress string, a thumbnail and up to two status icons. Initialize creates the
 * GameObject and runs the setup in a fixed order; InitSprite then builds a fixed pool of card
 * sprites sized by m_ItemMax.num. ChangeSprite and RecycleItem refill that pool when the element
 * list changes, rather than creating new objects. Every card is filled from MenuServerDataMan's
 * mission card data, looked up by the element ID. Missing data falls back to empty text, "0/1"
 * progress and the default thumbnail.
 */
using UnityEngine;

public class ItemWindowMissionCard : ItemWindowBase
{
	/// <summary>
	/// Values match the indices of the per-card offsets array built in InitSprite: date, name,
	/// condition, thumbnail, then the three status icons.
	/// </summary>
	private enum eKind
	{
		TEXT_DATE = 0,
		TEXT_NAME = 1,
		TEXT_COND = 2,
		ICON_MISSION_CARD = 3,
		ICON_CHALLENGE = 4,
		ICON_CLEAR = 5,
		ICON_TIME_OVER = 6,
		MAX = 7
	}

	/// <summary>
	/// Values match the spriteType indices passed to GetSpriteInitIcon, so m_SpriteInitMission
	/// needs at least four entries.
	/// </summary>
	private enum eSprite
	{
		ICON_MISSION_CARD = 0,
		ICON_CHALLENGE = 1,
		ICON_CLEAR = 2,
		ICON_TIME_OVER = 3,
		MAX = 4
	}

	/// <summary>
	/// Bundles everything Initialize needs, so the setup steps can run in order from one object.
	/// </summary>
	public class CreateParam
	{
		public GameSpriteMan.SpriteInit m_SpriteInitBase;

		public GameSpriteMan.SpriteInit[] m_SpriteInitMission;

		public GameSpriteMan.SpriteInit[] m_SpriteInitIconMissionNumber;

		public Transform m_Parent;

		public CsvToArray m_CsvToArray;

		public InitParam m_InitParam;

		public int[] m_IDList;

		/// <summary>
		/// Count of IDs passed with m_IDList to InitItem.
		/// </summary>
		public int m_IDNum;

		public CreateParam(GameSpriteMan.SpriteInit spriteInitBase, GameSpriteMan.SpriteInit[] spriteInitMission, GameSpriteMan.SpriteInit[] spriteInitIconMissionNumber, Transform parent, CsvToArray csvToArray, InitParam initParam, int[] idList, int idNum)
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

	protected GameSpriteMan.SpriteInit m_SpriteInitAchieveFrame;

	protected GameSpriteMan.SpriteInit[] m_SpriteInitMission;

	protected GameSpriteMan.SpriteInit[] m_SpriteInitIconMissionNumber;

	protected GameFont[] m_ItemParamMissionCardDate;

	protected GameFont[] m_ItemParamMissionCardName;

	protected GameFont[] m_ItemParamMissionCardCond;

	protected GameSprite2D[] m_ItemParamMissionCardIconThumbnail;

	protected GameSprite2D[] m_ItemParamMissionCardIconChallenge;

	protected GameSprite2D[] m_ItemParamMissionCardIconClear;

	protected GameSprite2D[] m_ItemParamMissionCardIconTimeOver;

	/// <summary>
	/// Per-slot cache of the completion flag and the progress values, refreshed whenever the slot
	/// is filled or recycled; indexed by pool slot, not by element.
	/// </summary>
	protected bool[] m_ItemParamMissionCardClearFlag;

	protected int[] m_ItemParamMissionCardNowParam;

	protected int[] m_ItemParamMissionCardFinishParam;

	/// <summary>
	/// Local position of the first status icon. InitSprite sets it from offsets[4], and RecycleItem
	/// uses it as the base for the challenge, clear and time-over icons, because those three share
	/// one starting offset.
	/// </summary>
	protected Vector3 m_DefaultIconPos;

	/// <summary>
	/// The layer set here is passed to every CreateFont and CreateSprite call in InitSprite, so it
	/// has to be set before that runs.
	/// </summary>
	private void Awake()
	{
		Clear();
		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_3;
	}

	/// <summary>
	/// While the game is paused, neither input nor scroll recycling is processed.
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
	/// Order matters: InitSpriteFix must run before InitSprite, because GetSpriteInitIcon reads
	/// m_SpriteInitMission, and InitItem supplies the IDs that InitSprite reads through
	/// m_ElementList.
	/// </summary>
	public static ItemWindowMissionCard Initialize(CreateParam createParam)
	{
		GameObject gameObject = null;
		ItemWindowMissionCard itemWindowMissionCard = null;
		// The object is named after the base sprite and attached to the parent only when one is
		// given.
		gameObject = new GameObject(createParam.m_SpriteInitBase.m_Name);
		if (createParam.m_Parent != null)
		{
			gameObject.transform.parent = createParam.m_Parent;
		}
		itemWindowMissionCard = gameObject.AddComponent<ItemWindowMissionCard>();
		itemWindowMissionCard.InitDispParam(createParam.m_InitParam);
		itemWindowMissionCard.InitSpriteFix(createParam.m_SpriteInitMission, createParam.m_SpriteInitIconMissionNumber);
		itemWindowMissionCard.InitItem(createParam.m_IDList, createParam.m_IDNum);
		itemWindowMissionCard.InitSprite(createParam.m_SpriteInitBase);
		// Shifts the position by half the rect's width and height; for example, x 100 with width
		// 200 gives 0.
		itemWindowMissionCard.SetPosition(createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f, createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f, createParam.m_SpriteInitBase.m_Depth);
		return itemWindowMissionCard;
	}

	/// <summary>
	/// Allocates every per-slot array at the pool size, then creates each card sprite and its child
	/// fonts and icons once, parented to the card's transform so that they move with it.
	/// </summary>
	public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
	{
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);
		m_SpriteParent = new GameObject("SpriteParent");
		m_SpriteParent.transform.parent = base.transform;
		m_SpriteItemNum = m_ItemMax.num;
		m_SpriteItem = new GameSprite2D[m_SpriteItemNum];
		// These arrays are sized by element count instead, because they index elements, not pool
		// slots.
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_DisableItem = new bool[m_SpriteItemNum];
		m_ItemParamMissionCardDate = new GameFont[m_SpriteItemNum];
		m_ItemParamMissionCardName = new GameFont[m_SpriteItemNum];
		m_ItemParamMissionCardCond = new GameFont[m_SpriteItemNum];
		m_ItemParamMissionCardIconThumbnail = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamMissionCardIconChallenge = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamMissionCardIconClear = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamMissionCardIconTimeOver = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamMissionCardClearFlag = new bool[m_SpriteItemNum];
		m_ItemParamMissionCardNowParam = new int[m_SpriteItemNum];
		m_ItemParamMissionCardFinishParam = new int[m_SpriteItemNum];
		int itemIndex = 0;
		int i = 0;
		// Walks the grid rows (i) and columns (j); both loops stop once itemIndex reaches
		// m_ItemMax.num.
		for (int countV = m_ItemMax.y; i < countV; i++)
		{
			int j = 0;
			for (int countH = m_ItemMax.x; j < countH; j++)
			{
				// Scroll direction decides the element order: when m_ScrollDir is 0, columns run
				// along the line and rows step by m_ItemLineMax; otherwise rows step by
				// m_ItemLineMax. ChangeSprite uses the same order.
				int elementIndex = ((m_ScrollDir == 0) ? (j * m_ItemLineMax + i) : (i * m_ItemLineMax + j));
				// Slots past the end of the element list get element 0 and are still built, so
				// that the pool is always full.
				int element = ((elementIndex < m_ElementNum.num) ? m_ElementList[elementIndex] : 0);
				int missionCardId = element;
				MenuServerDataMan.MissionCardParam missionCardData = MenuServerDataMan.GetComponent().GetMissionCardData(missionCardId);
				// With no data for the ID, the card counts as incomplete, and progress falls back
				// to 0 of 1.
				bool isComplete = missionCardData?.m_IsComplete ?? false;
				m_DisableItem[itemIndex] = false;
				m_ItemParamMissionCardClearFlag[itemIndex] = isComplete;
				m_ItemParamMissionCardFinishParam[itemIndex] = ((missionCardData != null) ? missionCardData.m_TotalNum : 1);
				m_ItemParamMissionCardNowParam[itemIndex] = ((missionCardData != null) ? missionCardData.m_CompleteNum : 0);
				GameSprite2D item = CreateSprite(itemIndex, element, j, i);
				m_ItemIndexList[itemIndex] = elementIndex;
				// Parsed as (itemIndex + 1 > m_ItemNum) == false, so a slot is visible only when
				// itemIndex < m_ItemNum; with m_ItemNum 3, slots 0 to 2 show.
				bool visible = itemIndex + 1 > m_ItemNum == false;
				item.transform.GetComponent<Renderer>().enabled = visible;
				// Offsets are fractions of the card size, with z -1 so the children draw in front
				// of the card. Entries 4 to 6 are equal because the status icons are then laid out
				// in a row from that point.
				Vector3[] offsets = new Vector3[7]
				{
					new Vector3(m_ItemSize.x * -0.3f, m_ItemSize.y * -0.36f, -1f),
					new Vector3(m_ItemSize.x * -0.25f, m_ItemSize.y * -0.12f, -1f),
					new Vector3(m_ItemSize.x * 0.45f, m_ItemSize.y * 0.35f, -1f),
					new Vector3(m_ItemSize.x * -0.4f, m_ItemSize.y * 0f, -1f),
					new Vector3(m_ItemSize.x * -0.3f, m_ItemSize.y * 0.25f, -1f),
					new Vector3(m_ItemSize.x * -0.3f, m_ItemSize.y * 0.25f, -1f),
					new Vector3(m_ItemSize.x * -0.3f, m_ItemSize.y * 0.25f, -1f)
				};
				Transform transform = m_SpriteItem[itemIndex].transform;
				m_DefaultIconPos = offsets[4];
				int kindDate = 0;
				string dateText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWMC_NAME_PERIOD) + ((missionCardData != null) ? missionCardData.m_Term : string.Empty);
				// When the card is still running and spans 30 or more whole days, the term text is
				// replaced by the "none" text after the period label; a finished card always shows
				// its term.
				if (missionCardData != null && !missionCardData.m_IsFinish && (missionCardData.m_EndTime - missionCardData.m_StartTime).Days >= 30)
				{
					dateText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWMC_NAME_PERIOD) + MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_NONE);
				}
				m_ItemParamMissionCardDate[itemIndex] = CreateFont(dateText, transform, offsets[kindDate].x, offsets[kindDate].y, offsets[kindDate].z, 0.6f, (int)m_SpriteLayer, visible);
				int kindName = 1;
				string nameText = ((missionCardData != null) ? missionCardData.m_Title : string.Empty);
				m_ItemParamMissionCardName[itemIndex] = CreateFont(nameText, transform, offsets[kindName].x, offsets[kindName].y, offsets[kindName].z, 0.6f, (int)m_SpriteLayer, visible);
				int kindCond = 2;
				// Renders as "now/total", right-anchored on the next line.
				string condText = GetAchievementParamText(m_ItemParamMissionCardNowParam[itemIndex], m_ItemParamMissionCardFinishParam[itemIndex]);
				m_ItemParamMissionCardCond[itemIndex] = CreateFont(condText, transform, offsets[kindCond].x, offsets[kindCond].y, offsets[kindCond].z, 0.6f, (int)m_SpriteLayer, visible);
				m_ItemParamMissionCardCond[itemIndex].SetAnchor(TextAnchor.MiddleRight);
				int kindThumbnail = 3;
				int spriteType = 0;
				GameSpriteMan.SpriteInit spriteInitIcon = GetSpriteInitIcon(spriteType);
				m_ItemParamMissionCardIconThumbnail[itemIndex] = CreateSprite(spriteInitIcon, transform, offsets[kindThumbnail].x, offsets[kindThumbnail].y, offsets[kindThumbnail].z, 1f, (int)m_SpriteLayer, visible);
				// A completed card shows its mission photo at size S, mapped over the full icon
				// rect; any other card keeps the default icon sprite.
				if (isComplete)
				{
					string texPath = MenuCommon.GetMissionPhotoTexturePath(missionCardData.m_FileName, MenuCommon.eSize.S);
					Rect texCoords = new Rect(0f, 0f, spriteInitIcon.m_Rect.width, spriteInitIcon.m_Rect.height);
					m_ItemParamMissionCardIconThumbnail[itemIndex].ChangeSpriteTexture(texPath, texCoords, false);
				}
				else
				{
					m_ItemParamMissionCardIconThumbnail[itemIndex].ChangeSpriteTexture(spriteInitIcon);
				}
				// Visible status icons are packed left to right: the first moves by half its
				// width, and each later one by its full width. With 40-wide icons, clear and
				// time-over land at +20 and +60.
				float iconOffset = 0f;
				int iconCount = 0;
				int kindChallenge = 4;
				int spriteType2 = 1;
				GameSpriteMan.SpriteInit spriteInitIcon2 = GetSpriteInitIcon(spriteType2);
				m_ItemParamMissionCardIconChallenge[itemIndex] = CreateSprite(spriteInitIcon2, transform, offsets[kindChallenge].x, offsets[kindChallenge].y, offsets[kindChallenge].z, 1f, (int)m_SpriteLayer, visible);
				// Challenge needs the card to be neither finished nor complete, while clear needs
				// it complete, so the two never show together; at most clear plus time-over appear
				// at once.
				if (missionCardData != null && !missionCardData.m_IsFinish && !isComplete)
				{
					bool visible2 = visible ? true : false;
					m_ItemParamMissionCardIconChallenge[itemIndex].SetVisible(visible2);
					iconOffset += ((iconCount != 0) ? spriteInitIcon2.m_Rect.width : (spriteInitIcon2.m_Rect.width * 0.5f));
					Vector3 distance2D = MonoSingleton<GameScreenMan>.instance.GetDistance2D(offsets[kindChallenge].x + iconOffset, offsets[kindChallenge].y, offsets[kindChallenge].z);
					m_ItemParamMissionCardIconChallenge[itemIndex].transform.localPosition = distance2D;
					iconCount++;
				}
				else
				{
					m_ItemParamMissionCardIconChallenge[itemIndex].SetVisible(false);
				}
				int kindClear = 5;
				int spriteType3 = 2;
				GameSpriteMan.SpriteInit spriteInitIcon3 = GetSpriteInitIcon(spriteType3);
				m_ItemParamMissionCardIconClear[itemIndex] = CreateSprite(spriteInitIcon3, transform, offsets[kindClear].x, offsets[kindClear].y, offsets[kindClear].z, 1f, (int)m_SpriteLayer, visible);
				// Reads m_IsComplete directly, which is the same value as isComplete whenever the
				// data exists.
				if (missionCardData != null && missionCardData.m_IsComplete)
				{
					bool visible3 = visible ? true : false;
					m_ItemParamMissionCardIconClear[itemIndex].SetVisible(visible3);
					iconOffset += ((iconCount != 0) ? spriteInitIcon3.m_Rect.width : (spriteInitIcon3.m_Rect.width * 0.5f));
					Vector3 distance2D2 = MonoSingleton<GameScreenMan>.instance.GetDistance2D(offsets[kindClear].x + iconOffset, offsets[kindClear].y, offsets[kindClear].z);
					m_ItemParamMissionCardIconClear[itemIndex].transform.localPosition = distance2D2;
					iconCount++;
				}
				else
				{
					m_ItemParamMissionCardIconClear[itemIndex].SetVisible(false);
				}
				int kindTimeOver = 6;
				int spriteType4 = 3;
				GameSpriteMan.SpriteInit spriteInitIcon4 = GetSpriteInitIcon(spriteType4);
				m_ItemParamMissionCardIconTimeOver[itemIndex] = CreateSprite(spriteInitIcon4, transform, offsets[kindTimeOver].x, offsets[kindTimeOver].y, offsets[kindTimeOver].z, 1f, (int)m_SpriteLayer, visible);
				// Time-over depends only on m_IsFinish, so it can follow a clear icon in the same
				// row.
				if (missionCardData != null && missionCardData.m_IsFinish)
				{
					bool visible4 = visible ? true : false;
					m_ItemParamMissionCardIconTimeOver[itemIndex].SetVisible(visible4);
					iconOffset += ((iconCount != 0) ? spriteInitIcon4.m_Rect.width : (spriteInitIcon4.m_Rect.width * 0.5f));
					Vector3 distance2D3 = MonoSingleton<GameScreenMan>.instance.GetDistance2D(offsets[kindTimeOver].x + iconOffset, offsets[kindTimeOver].y, offsets[kindTimeOver].z);
					m_ItemParamMissionCardIconTimeOver[itemIndex].transform.localPosition = distance2D3;
					iconCount++;
				}
				else
				{
					m_ItemParamMissionCardIconTimeOver[itemIndex].SetVisible(false);
				}
				itemIndex++;
				// Setting i to m_ItemMax.y ends the outer loop as well once the pool is full.
				if (itemIndex >= m_ItemMax.num)
				{
					i = m_ItemMax.y;
					break;
				}
			}
		}
		// Rebuilds the element index mapping after every slot has been assigned its elementIndex.
		InitElementIndex();
	}

	/// <summary>
	/// Only stores the arrays; they must be set before InitSprite or any icon lookup.
	/// </summary>
	public void InitSpriteFix(GameSpriteMan.SpriteInit[] spriteInitMission, GameSpriteMan.SpriteInit[] spriteInitIconMissionNumber)
	{
		m_SpriteInitMission = spriteInitMission;
		m_SpriteInitIconMissionNumber = spriteInitIconMissionNumber;
	}

	/// <summary>
	/// Copies the base card sprite but moves its x and y to the grid cell's position from
	/// GetSpritePos, at depth 0.
	/// </summary>
	protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV)
	{
		GameSpriteMan.SpriteInit spriteInit = default(GameSpriteMan.SpriteInit);
		spriteInit = new GameSpriteMan.SpriteInit();
		Vector3 spritePos = GetSpritePos(iItemH, iItemV);
		GameSpriteMan.SpriteInit spriteInitBase = m_SpriteInitBase;
		spriteInit.m_Rect = spriteInitBase.m_Rect;
		spriteInit.m_Rect.x = spritePos.x;
		spriteInit.m_Rect.y = spritePos.y;
		spriteInit.m_Depth = 0f;
		spriteInit.m_Tex = spriteInitBase.m_Tex;
		spriteInit.m_TexUv = spriteInitBase.m_TexUv;
		spriteInit.m_Rot = spriteInitBase.m_Rot;
		// Names follow row then column, e.g. "SpriteItem_2_0" for row 2, column 0.
		spriteInit.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;
		return spriteInit;
	}

	/// <summary>
	/// Positions come from cell (0, 0); the caller later parents the sprite to a card and moves it
	/// by an offset.
	/// </summary>
	protected virtual GameSpriteMan.SpriteInit GetSpriteInitIcon(int spriteType)
	{
		GameSpriteMan.SpriteInit spriteInit = default(GameSpriteMan.SpriteInit);
		spriteInit = new GameSpriteMan.SpriteInit();
		Vector3 spritePos = GetSpritePos(0, 0);
		spriteInit.m_Rect = m_SpriteInitMission[spriteType].m_Rect;
		spriteInit.m_Rect.x = spritePos.x;
		spriteInit.m_Rect.y = spritePos.y;
		spriteInit.m_Depth = 0f;
		spriteInit.m_Tex = m_SpriteInitMission[spriteType].m_Tex;
		spriteInit.m_TexUv = m_SpriteInitMission[spriteType].m_TexUv;
		spriteInit.m_Rot = m_SpriteInitMission[spriteType].m_Rot;
		spriteInit.m_Name = "SpriteItem_Icon";
		return spriteInit;
	}

	/// <summary>
	/// Refills an existing pool slot for a new element: it reruns the data lookup, updates the text
	/// with SetText, and swaps the thumbnail, so no objects are created. The icon rules match
	/// InitSprite.
	/// </summary>
	protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV)
	{
		int missionCardId = element;
		MenuServerDataMan.MissionCardParam missionCardData = MenuServerDataMan.GetComponent().GetMissionCardData(missionCardId);
		bool isComplete = missionCardData?.m_IsComplete ?? false;
		m_DisableItem[iIndex] = false;
		m_ItemParamMissionCardClearFlag[iIndex] = isComplete;
		m_ItemParamMissionCardFinishParam[iIndex] = ((missionCardData != null) ? missionCardData.m_TotalNum : 1);
		m_ItemParamMissionCardNowParam[iIndex] = ((missionCardData != null) ? missionCardData.m_CompleteNum : 0);
		// ChangeSprite supplies the card sprite that is returned; only its child content is
		// updated below.
		GameSprite2D result = ChangeSprite(iIndex, element, iItemH, iItemV);
		string dateText = string.Empty;
		dateText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWMC_NAME_PERIOD) + ((missionCardData != null) ? missionCardData.m_Term : string.Empty);
		// Same 30-day rule as in InitSprite, so the recycled and freshly built cards read the
		// same.
		if (missionCardData != null && !missionCardData.m_IsFinish && (missionCardData.m_EndTime - missionCardData.m_StartTime).Days >= 30)
		{
			dateText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.IWMC_NAME_PERIOD) + MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_NONE);
		}
		m_ItemParamMissionCardDate[iIndex].SetText(dateText);
		string nameText = string.Empty;
		nameText = ((missionCardData != null) ? missionCardData.m_Title : string.Empty);
		m_ItemParamMissionCardName[iIndex].SetText(nameText);
		string achievementParamText = GetAchievementParamText(m_ItemParamMissionCardNowParam[iIndex], m_ItemParamMissionCardFinishParam[iIndex]);
		m_ItemParamMissionCardCond[iIndex].SetText(achievementParamText);
		int spriteType = 0;
		GameSpriteMan.SpriteInit spriteInitIcon = GetSpriteInitIcon(spriteType);
		if (isComplete)
		{
			string texPath = MenuCommon.GetMissionPhotoTexturePath(missionCardData.m_FileName, MenuCommon.eSize.S);
			Rect texCoords = new Rect(0f, 0f, spriteInitIcon.m_Rect.width, spriteInitIcon.m_Rect.height);
			m_ItemParamMissionCardIconThumbnail[iIndex].ChangeSpriteTexture(texPath, texCoords, false);
		}
		else
		{
			m_ItemParamMissionCardIconThumbnail[iIndex].ChangeSpriteTexture(spriteInitIcon);
		}
		// Same packing as in InitSprite, but measured from m_DefaultIconPos, since the per-card
		// offsets array isn't rebuilt here.
		float iconOffset = 0f;
		int iconCount = 0;
		int spriteType2 = 1;
		GameSpriteMan.SpriteInit spriteInitIcon2 = GetSpriteInitIcon(spriteType2);
		// Shown icons are set visible outright here; ChangeSprite then sets the card's own
		// renderer from m_ItemNum.
		if (missionCardData != null && !missionCardData.m_IsFinish && !isComplete)
		{
			bool visible = true;
			m_ItemParamMissionCardIconChallenge[iIndex].SetVisible(visible);
			iconOffset += ((iconCount == 0) ? (spriteInitIcon2.m_Rect.width * 0.5f) : spriteInitIcon2.m_Rect.width);
			Vector3 distance2D = MonoSingleton<GameScreenMan>.instance.GetDistance2D(m_DefaultIconPos.x + iconOffset, m_DefaultIconPos.y, m_DefaultIconPos.z);
			m_ItemParamMissionCardIconChallenge[iIndex].transform.localPosition = distance2D;
			iconCount++;
		}
		else
		{
			m_ItemParamMissionCardIconChallenge[iIndex].SetVisible(false);
		}
		int spriteType3 = 2;
		GameSpriteMan.SpriteInit spriteInitIcon3 = GetSpriteInitIcon(spriteType3);
		if (missionCardData != null && missionCardData.m_IsComplete)
		{
			bool visible2 = true;
			m_ItemParamMissionCardIconClear[iIndex].SetVisible(visible2);
			iconOffset += ((iconCount == 0) ? (spriteInitIcon3.m_Rect.width * 0.5f) : spriteInitIcon3.m_Rect.width);
			Vector3 distance2D2 = MonoSingleton<GameScreenMan>.instance.GetDistance2D(m_DefaultIconPos.x + iconOffset, m_DefaultIconPos.y, m_DefaultIconPos.z);
			m_ItemParamMissionCardIconClear[iIndex].transform.localPosition = distance2D2;
			iconCount++;
		}
		else
		{
			m_ItemParamMissionCardIconClear[iIndex].SetVisible(false);
		}
		int spriteType4 = 3;
		GameSpriteMan.SpriteInit spriteInitIcon4 = GetSpriteInitIcon(spriteType4);
		if (missionCardData != null && missionCardData.m_IsFinish)
		{
			bool visible3 = true;
			m_ItemParamMissionCardIconTimeOver[iIndex].SetVisible(visible3);
			iconOffset += ((iconCount == 0) ? (spriteInitIcon4.m_Rect.width * 0.5f) : spriteInitIcon4.m_Rect.width);
			Vector3 distance2D3 = MonoSingleton<GameScreenMan>.instance.GetDistance2D(m_DefaultIconPos.x + iconOffset, m_DefaultIconPos.y, m_DefaultIconPos.z);
			m_ItemParamMissionCardIconTimeOver[iIndex].transform.localPosition = distance2D3;
			iconCount++;
		}
		else
		{
			m_ItemParamMissionCardIconTimeOver[iIndex].SetVisible(false);
		}
		return result;
	}

	/// <summary>
	/// For example, now 3 and max 10 give "3/10".
	/// </summary>
	protected string GetAchievementParamText(int now, int max)
	{
		string text = now + "/" + max;
		return text;
	}

	/// <summary>
	/// Applies the requested visibility only to slots below m_ItemNum and hides the rest, including
	/// every child renderer (text and icons) under each card.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		if (m_SpriteItemNum > m_ItemNum)
		{
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				// Slots at or beyond m_ItemNum stay hidden even when visible is true.
				bool itemVisible = ((i < m_ItemNum) ? visible : false);
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = itemVisible;
				foreach (Transform item in m_SpriteItem[i].transform)
				{
					item.GetComponent<Renderer>().enabled = itemVisible;
				}
			}
		}
		else
		{
			for (int j = 0; j < m_SpriteItemNum; j++)
			{
				bool itemVisible2 = ((j < m_ItemNum) ? visible : false);
				m_SpriteItem[j].transform.GetComponent<Renderer>().enabled = itemVisible2;
				foreach (Transform item2 in m_SpriteItem[j].transform)
				{
					item2.GetComponent<Renderer>().enabled = itemVisible2;
				}
			}
		}
		// Showing restores the cursor at the current selection; hiding turns off its renderer, if
		// a cursor exists.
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
	/// Reassigns every pool slot to elements from the current element list, visiting the grid in
	/// the same order as InitSprite, so the slot-to-element mapping stays consistent.
	/// </summary>
	public override void ChangeSprite()
	{
		// Reallocated here because the element count may differ from the one at creation.
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		int itemIndex = 0;
		int itemV = 0;
		for (int countV = m_ItemMax.y; itemV < countV; itemV++)
		{
			int itemH = 0;
			for (int countH = m_ItemMax.x; itemH < countH; itemH++)
			{
				int elementIndex = ((m_ScrollDir == 0) ? (itemH * m_ItemLineMax + itemV) : (itemV * m_ItemLineMax + itemH));
				int element = ((elementIndex < m_ElementNum.num) ? m_ElementList[elementIndex] : 0);
				GameSprite2D gameSprite2D = RecycleItem(elementIndex, itemIndex, element, itemH, itemV);
				m_ItemIndexList[itemIndex] = elementIndex;
				itemIndex++;
				// itemIndex is already incremented, so this is (itemIndex > m_ItemNum) == false:
				// the slot just filled shows only if its zero-based index is below m_ItemNum.
				gameSprite2D.transform.GetComponent<Renderer>().enabled = itemIndex > m_ItemNum == false;
				if (itemIndex >= m_ItemMax.num)
				{
					itemV = m_ItemMax.y;
					break;
				}
			}
		}
		// Must run after the loop, once m_ItemIndexList holds the new assignments.
		InitElementIndex();
	}
}
