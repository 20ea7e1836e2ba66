/*
 * Builds and maintains a grid window of edit parts, with one item sprite per slot and overlay
 * marks for price kind, disabled state and regulation use, plus new, sale, new release, new appear
 * and special icons. Initialize creates the GameObject and passes settings in a fixed order.
 * InitSprite then allocates the per-slot arrays and creates every overlay, reading the sprite
 * templates stored by InitSpriteFix and the tag mode set by SetItemWindowParam. When slots are
 * reused for other elements, RecycleItem and ChangeSprite recompute the per-slot flags, and
 * SetVisible reapplies them by matching icons to the names InitSprite gave them. Ownership, shop
 * prices and regulation data are read from shared singletons on every refresh.
 */
using UnityEngine;

public class ItemWindowParts : ItemWindowBase
{
	/// <summary>
	/// Bundles every input Initialize needs. The constructor stores each argument as given, and tag
	/// defaults to false.
	/// </summary>
	public class CreateParam
	{
		public GameSpriteMan.SpriteInit m_SpriteInitBase;

		public GameSpriteMan.SpriteInit m_SpriteInitDisableFrame;

		public GameSpriteMan.SpriteInit[] m_SpriteInitParts;

		public GameSpriteMan.SpriteInit[] m_SpriteInitIconNew;

		public GameSpriteMan.SpriteInit[] m_SpriteInitIconSale;

		public GameSpriteMan.SpriteInit[] m_SpriteInitIconNewRelease;

		public GameSpriteMan.SpriteInit[] m_SpriteInitIconNewAppear;

		public GameSpriteMan.SpriteInit[] m_SpriteInitIconSpecialParts;

		public Transform m_Parent;

		public CsvToArray m_CsvToArray;

		public InitParam m_InitParam;

		public int[] m_IDList;

		public int m_IDNum;

		public bool m_TagFlag;

		public CreateParam(GameSpriteMan.SpriteInit spriteInitBase, GameSpriteMan.SpriteInit spriteInitDisableFrame, GameSpriteMan.SpriteInit[] spriteInitParts, GameSpriteMan.SpriteInit[] spriteInitIconNew, GameSpriteMan.SpriteInit[] spriteInitIconSale, GameSpriteMan.SpriteInit[] spriteInitIconNewRelease, GameSpriteMan.SpriteInit[] spriteInitIconNewAppear, GameSpriteMan.SpriteInit[] spriteInitIconScpecialParts, Transform parent, CsvToArray csvToArray, InitParam initParam, int[] idList, int idNum, bool tag = false)
		{
			m_SpriteInitBase = spriteInitBase;
			m_SpriteInitDisableFrame = spriteInitDisableFrame;
			m_SpriteInitParts = spriteInitParts;
			m_SpriteInitIconNew = spriteInitIconNew;
			m_SpriteInitIconSale = spriteInitIconSale;
			m_SpriteInitIconNewRelease = spriteInitIconNewRelease;
			m_SpriteInitIconNewAppear = spriteInitIconNewAppear;
			m_SpriteInitIconSpecialParts = spriteInitIconScpecialParts;
			m_Parent = parent;
			m_CsvToArray = csvToArray;
			m_InitParam = initParam;
			m_IDList = idList;
			m_IDNum = idNum;
			m_TagFlag = tag;
		}
	}

	/// <summary>
	/// Indexes into m_SpriteInitParts, used through GetSpriteInitIcon. COIN_A is 0 and COIN_B is 1.
	/// MARK_REGULATION_USE is set to 2, the same value as COIN_MAX, so the parts array needs at
	/// least three entries.
	/// </summary>
	private enum eIcon
	{
		COIN_A,
		COIN_B,
		COIN_MAX,
		MARK_REGULATION_USE = 2,
		MAX
	}

	protected GameSpriteMan.SpriteInit m_SpriteInitDisableFrame;

	protected GameSpriteMan.SpriteInit[] m_SpriteInitParts;

	protected GameSpriteMan.SpriteInit[] m_SpriteInitIconNew;

	protected GameSpriteMan.SpriteInit[] m_SpriteInitIconSale;

	protected GameSpriteMan.SpriteInit[] m_SpriteInitIconNewRelease;

	protected GameSpriteMan.SpriteInit[] m_SpriteInitIconNewAppear;

	protected GameSpriteMan.SpriteInit[] m_SpriteInitIconSpecialParts;

	/// <summary>
	/// Per-slot overlays, indexed by slot and sized m_ItemMax.num in InitSprite.
	/// </summary>
	protected GameSprite2D[] m_ItemParamPartsPriceKindSpriteA;

	protected GameSprite2D[] m_ItemParamPartsPriceKindSpriteB;

	protected GameSprite2D[] m_ItemParamPartsDisableSprite;

	protected IconBase[] m_ItemParamPartsNew;

	protected IconBase[] m_ItemParamPartsSale;

	protected IconBase[] m_ItemParamPartsNewRelease;

	protected IconBase[] m_ItemParamPartsNewAppear;

	protected IconBase[] m_ItemParamPartsSpecial;

	protected GameSprite2D[] m_ItemParamPartsRegulationSprite;

	/// <summary>
	/// When true, parts with no stage or level tag condition count as owned, and the special icon
	/// is never shown.
	/// </summary>
	protected bool m_TagFlag;

	/// <summary>
	/// Per-slot results of the last flag computation. They are kept so SetVisible can restore each
	/// icon without querying the data sources again.
	/// </summary>
	protected bool[] m_ItemParamPartsNewFlag;

	protected bool[] m_ItemParamPartsSaleFlag;

	protected bool[] m_ItemParamPartsNewReleaseFlag;

	protected bool[] m_ItemParamPartsNewAppearFlag;

	protected bool[] m_ItemParamPartsSpecialFlag;

	protected bool[] m_ItemParamPartsRegulationFlag;

	/// <summary>
	/// Unity runs Awake as soon as AddComponent adds this to an active object. So the
	/// SetItemWindowParam call that Initialize makes afterwards overrides the false set here.
	/// </summary>
	private void Awake()
	{
		Clear();
		m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
		m_TagFlag = false;
	}

	private void Update()
	{
		// While the game is paused, both input handling and scroll recycling are skipped.
		if (!MonoSingleton<GlobalScriptMan>.instance.IsPause())
		{
			UpdateInput();
			UpdateRecycle();
		}
	}

	/// <summary>
	/// Call order matters here. SetItemWindowParam and InitSpriteFix must run before InitSprite,
	/// because InitSprite reads the tag flag and all the stored templates.
	/// </summary>
	public static ItemWindowParts Initialize(CreateParam createParam)
	{
		GameObject gameObject = new GameObject(createParam.m_SpriteInitBase.m_Name);
		// With no parent, the new object stays at the scene root.
		if (createParam.m_Parent != null)
		{
			gameObject.transform.parent = createParam.m_Parent;
		}
		ItemWindowParts itemWindowParts = gameObject.AddComponent<ItemWindowParts>();
		itemWindowParts.SetItemWindowParam(createParam.m_TagFlag);
		itemWindowParts.InitCsv(createParam.m_CsvToArray);
		itemWindowParts.InitDispParam(createParam.m_InitParam);
		itemWindowParts.InitSpriteFix(createParam.m_SpriteInitDisableFrame, createParam.m_SpriteInitParts, createParam.m_SpriteInitIconNew, createParam.m_SpriteInitIconSale, createParam.m_SpriteInitIconNewRelease, createParam.m_SpriteInitIconNewAppear, createParam.m_SpriteInitIconSpecialParts);
		itemWindowParts.InitItem(createParam.m_IDList, createParam.m_IDNum);
		itemWindowParts.InitSprite(createParam.m_SpriteInitBase);
		// The base rect gives the window centre, and subtracting half the width and height moves
		// it to the corner. For example, x 100 with width 200 gives 0.
		itemWindowParts.SetPosition(createParam.m_SpriteInitBase.m_Rect.x - createParam.m_SpriteInitBase.m_Rect.width * 0.5f, createParam.m_SpriteInitBase.m_Rect.y - createParam.m_SpriteInitBase.m_Rect.height * 0.5f, createParam.m_SpriteInitBase.m_Depth);
		return itemWindowParts;
	}

	public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
	{
		// The base template is copied with the SpriteInit copy constructor. Every icon's
		// IconBase.Initialize below uses this copy.
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);
		m_SpriteParent = new GameObject("SpriteParent");
		m_SpriteParent.transform.parent = base.transform;
		m_SpriteItemNum = m_ItemMax.num;
		// Every per-slot array below has length m_ItemMax.num, and slot indexes run from 0 up to
		// that bound.
		m_SpriteItem = new GameSprite2D[m_SpriteItemNum];
		// Sized through MenuCommon.ArraySize from the element count, then filled by
		// InitElementIndex once all slots exist.
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_DisableItem = new bool[m_SpriteItemNum];
		m_ItemParamPartsPriceKindSpriteA = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamPartsPriceKindSpriteB = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamPartsDisableSprite = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamPartsNew = new IconBase[m_SpriteItemNum];
		m_ItemParamPartsSale = new IconBase[m_SpriteItemNum];
		m_ItemParamPartsNewRelease = new IconBase[m_SpriteItemNum];
		m_ItemParamPartsNewAppear = new IconBase[m_SpriteItemNum];
		m_ItemParamPartsSpecial = new IconBase[m_SpriteItemNum];
		m_ItemParamPartsRegulationSprite = new GameSprite2D[m_SpriteItemNum];
		m_ItemParamPartsNewFlag = new bool[m_SpriteItemNum];
		m_ItemParamPartsSaleFlag = new bool[m_SpriteItemNum];
		m_ItemParamPartsNewReleaseFlag = new bool[m_SpriteItemNum];
		m_ItemParamPartsNewAppearFlag = new bool[m_SpriteItemNum];
		m_ItemParamPartsSpecialFlag = new bool[m_SpriteItemNum];
		m_ItemParamPartsRegulationFlag = new bool[m_SpriteItemNum];
		int slot = 0;
		for (int i = 0; i < m_ItemMax.y; i++)
		{
			for (int j = 0; j < m_ItemMax.x; j++)
			{
				// With LEFT scrolling the list is read column-first, otherwise row-first. For
				// m_ItemLineMax 4, row i 1 and column j 2, the index is 9 for LEFT and 6
				// otherwise.
				int elementIndex = ((m_ScrollDir == eScrollDir.LEFT) ? (j * m_ItemLineMax + i) : (i * m_ItemLineMax + j));
				// Positions past the end of the list get element 0. Every check below treats 0 as
				// an empty slot with no part data, no shop entry and no ownership.
				int element = ((elementIndex < m_ElementNum.num) ? m_ElementList[elementIndex] : 0);
				EditPartsData editPartsData = ((element >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(element) : null);
				bool haveFlag = ((element >= 1) ? editPartsData.HaveFlag : false);
				MenuServerDataMan.ShopItemParam shopItemParam = ((element >= 1) ? MenuServerDataMan.GetComponent().GetShopItemPartsData(element) : null);
				// In tag mode, a part whose stage and level conditions are both zero or below
				// counts as owned. It then shows as neither disabled nor priced.
				if (m_TagFlag && editPartsData != null && editPartsData.TagCondStage <= 0 && editPartsData.TagCondLevel <= 0)
				{
					haveFlag = true;
				}
				// A slot is disabled only for an unowned part whose shop entry has both prices at
				// zero or below. A missing shop entry never disables a slot.
				m_DisableItem[slot] = !haveFlag && shopItemParam != null && shopItemParam.m_Money <= 0 && shopItemParam.m_Gold <= 0;
				GameSprite2D gameSprite2D = CreateSprite(slot, element, j, i);
				m_ItemIndexList[slot] = elementIndex;
				// Only the first m_ItemNum slots are shown. With m_ItemNum 5, slot 4 is visible
				// and slot 5 is not.
				bool visible = slot + 1 <= m_ItemNum;
				gameSprite2D.transform.GetComponent<Renderer>().enabled = visible;
				Transform transform = m_SpriteItem[slot].transform;
				GameSpriteMan.SpriteInit spriteInitPriceA = GetSpriteInitIcon((int)eIcon.COIN_A);
				m_ItemParamPartsPriceKindSpriteA[slot] = CreateSprite(spriteInitPriceA, transform, 32f, 32f, -1.2f, 1f, (int)m_SpriteLayer, visible);
				GameSpriteMan.SpriteInit spriteInitPriceB = GetSpriteInitIcon((int)eIcon.COIN_B);
				m_ItemParamPartsPriceKindSpriteB[slot] = CreateSprite(spriteInitPriceB, transform, 32f, 32f, -1.1f, 1f, (int)m_SpriteLayer, visible);
				GameSpriteMan.SpriteInit spriteInitDisablePlate = GetSpriteInitDisablePlate(j, i);
				// The plate is created under SpriteParent and then moved under this slot's item
				// sprite, so it follows that sprite.
				m_ItemParamPartsDisableSprite[slot] = MonoSingleton<GameSpriteMan>.instance.Create(spriteInitDisablePlate, GameSpriteMan.eOriginMode.CENTER, m_SpriteParent.transform);
				m_ItemParamPartsDisableSprite[slot].SetLayer(m_SpriteLayer);
				m_ItemParamPartsDisableSprite[slot].transform.parent = transform;
				m_ItemParamPartsDisableSprite[slot].SetVisible(m_DisableItem[slot]);
				bool isRegulation = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionParts(element);
				m_ItemParamPartsRegulationFlag[slot] = isRegulation;
				GameSpriteMan.SpriteInit spriteInitRegulation = GetSpriteInitIcon((int)eIcon.MARK_REGULATION_USE);
				m_ItemParamPartsRegulationSprite[slot] = CreateSprite(spriteInitRegulation, transform, 0f, -1f, -2.7f, 1f, (int)m_SpriteLayer, visible);
				m_ItemParamPartsRegulationSprite[slot].transform.parent = transform;
				m_ItemParamPartsRegulationSprite[slot].SetVisible(m_ItemParamPartsRegulationFlag[slot]);
				bool isNew = ((editPartsData != null) ? editPartsData.NewFlag : false);
				m_ItemParamPartsNewFlag[slot] = isNew;
				// The New icon follows the part's own NewFlag, so it can show on owned parts,
				// unlike the shop-driven icons below.
				m_ItemParamPartsNew[slot] = IconBase.Initialize(m_SpriteInitBase, transform, m_SpriteInitIconNew, 0);
				m_ItemParamPartsNew[slot].SetVisible(visible && isNew);
				m_ItemParamPartsNew[slot].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetDistance2D(-24f, -36f, -2.5f);
				m_ItemParamPartsNew[slot].SetLayer((int)m_SpriteLayer);
				m_ItemParamPartsNew[slot].StartAnime(0.125f);
				// SetVisible matches these names by substring, so renaming an icon breaks its
				// restore there.
				m_ItemParamPartsNew[slot].transform.name = "IconNew_" + i + "_" + j;
				// m_Sale picks one shop label: 1 shows Sale, 2 shows New Release and 3 shows New
				// Appear. Owned parts show none of them.
				bool isSale = !haveFlag && shopItemParam != null && shopItemParam.m_Sale == 1;
				m_ItemParamPartsSaleFlag[slot] = isSale;
				m_ItemParamPartsSale[slot] = IconBase.Initialize(m_SpriteInitBase, transform, m_SpriteInitIconSale, 0);
				m_ItemParamPartsSale[slot].SetVisible(visible && isSale);
				m_ItemParamPartsSale[slot].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetDistance2D(-1f, -38f, -2.5f);
				m_ItemParamPartsSale[slot].SetLayer((int)m_SpriteLayer);
				m_ItemParamPartsSale[slot].StartAnime(0.125f);
				m_ItemParamPartsSale[slot].transform.name = "IconSale_" + i + "_" + j;
				bool isNewRelease = !haveFlag && shopItemParam != null && shopItemParam.m_Sale == 2;
				m_ItemParamPartsNewReleaseFlag[slot] = isNewRelease;
				m_ItemParamPartsNewRelease[slot] = IconBase.Initialize(m_SpriteInitBase, transform, m_SpriteInitIconNewRelease, 0);
				m_ItemParamPartsNewRelease[slot].SetVisible(visible && isNewRelease);
				m_ItemParamPartsNewRelease[slot].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetDistance2D(20f, -38f, -2.5f);
				m_ItemParamPartsNewRelease[slot].SetLayer((int)m_SpriteLayer);
				m_ItemParamPartsNewRelease[slot].StartAnime(0.125f);
				m_ItemParamPartsNewRelease[slot].transform.name = "IconNewRelease_" + i + "_" + j;
				bool isNewAppear = !haveFlag && shopItemParam != null && shopItemParam.m_Sale == 3;
				m_ItemParamPartsNewAppearFlag[slot] = isNewAppear;
				m_ItemParamPartsNewAppear[slot] = IconBase.Initialize(m_SpriteInitBase, transform, m_SpriteInitIconNewAppear, 0);
				m_ItemParamPartsNewAppear[slot].SetVisible(visible && isNewAppear);
				// New Release and New Appear share one position. This works because m_Sale can
				// equal only one of 2 or 3.
				m_ItemParamPartsNewAppear[slot].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetDistance2D(20f, -38f, -2.5f);
				m_ItemParamPartsNewAppear[slot].SetLayer((int)m_SpriteLayer);
				m_ItemParamPartsNewAppear[slot].StartAnime(0.1f);
				m_ItemParamPartsNewAppear[slot].transform.name = "IconNewAppear_" + i + "_" + j;
				SpecialPartsData specialPartsData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsData(MenuServerDataMan.eItemKind.EDIT_PARTS, element);
				bool isSpecial = specialPartsData != null;
				// Tag mode hides the special icon even when special data exists for the part.
				if (m_TagFlag)
				{
					isSpecial = false;
				}
				m_ItemParamPartsSpecialFlag[slot] = isSpecial;
				m_ItemParamPartsSpecial[slot] = IconBase.Initialize(m_SpriteInitBase, transform, m_SpriteInitIconSpecialParts, 0);
				m_ItemParamPartsSpecial[slot].SetVisible(visible && isSpecial);
				m_ItemParamPartsSpecial[slot].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetDistance2D(-3f, 26f, -2.5f);
				m_ItemParamPartsSpecial[slot].SetLayer((int)m_SpriteLayer);
				m_ItemParamPartsSpecial[slot].StartAnime(0.125f);
				m_ItemParamPartsSpecial[slot].transform.name = "IconSpecial_" + i + "_" + j;
				bool notOwned = !haveFlag;
				// A price-kind mark shows for an unowned part whose matching price is zero or
				// more. A price of 0 still shows its coin, while a negative price hides it.
				bool moneyVisible = ((shopItemParam != null && shopItemParam.m_Money >= 0) ? notOwned : false);
				m_ItemParamPartsPriceKindSpriteA[slot].SetVisible(moneyVisible);
				bool goldVisible = ((shopItemParam != null && shopItemParam.m_Gold >= 0) ? notOwned : false);
				m_ItemParamPartsPriceKindSpriteB[slot].SetVisible(goldVisible);
				slot++;
				// Stops once m_ItemMax.num slots exist, so nothing is written past the per-slot
				// arrays. Pushing both counters to their limits also ends the outer loop.
				if (slot >= m_ItemMax.num)
				{
					j = m_ItemMax.x;
					i = m_ItemMax.y;
					break;
				}
			}
		}
		// Runs only after every slot's m_ItemIndexList entry has been set.
		InitElementIndex();
	}

	/// <summary>
	/// Only stores the templates. It must run before InitSprite, which reads the parts, disable
	/// frame and icon arrays through the helpers below.
	/// </summary>
	public void InitSpriteFix(GameSpriteMan.SpriteInit spriteInitDisableFrame, GameSpriteMan.SpriteInit[] spriteInitParts, GameSpriteMan.SpriteInit[] spriteInitIconNew, GameSpriteMan.SpriteInit[] spriteInitIconSale, GameSpriteMan.SpriteInit[] spriteInitIconNewRelease, GameSpriteMan.SpriteInit[] spriteInitIconNewAppear, GameSpriteMan.SpriteInit[] spriteInitIconSpecialParts)
	{
		m_SpriteInitDisableFrame = spriteInitDisableFrame;
		m_SpriteInitParts = spriteInitParts;
		m_SpriteInitIconNew = spriteInitIconNew;
		m_SpriteInitIconSale = spriteInitIconSale;
		m_SpriteInitIconNewRelease = spriteInitIconNewRelease;
		m_SpriteInitIconNewAppear = spriteInitIconNewAppear;
		m_SpriteInitIconSpecialParts = spriteInitIconSpecialParts;
	}

	public void SetItemWindowParam(bool tag)
	{
		m_TagFlag = tag;
	}

	/// <summary>
	/// An element of 0 or below yields a blank template with a zero UV rect. Otherwise the base
	/// rect is moved to the slot position, and the part's icon texture is mapped at its full pixel
	/// size when one is found.
	/// </summary>
	protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV)
	{
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
		if (element <= 0)
		{
			spriteInit.m_TexUv = new Rect(0f, 0f, 0f, 0f);
			return spriteInit;
		}
		Vector3 spritePos = GetSpritePos(iItemH, iItemV);
		spriteInit.m_Rect = m_SpriteInitBase.m_Rect;
		spriteInit.m_Rect.x = spritePos.x;
		spriteInit.m_Rect.y = spritePos.y;
		spriteInit.m_Depth = 0f;
		spriteInit.m_Tex = MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture(element, true);
		if (spriteInit.m_Tex != null)
		{
			spriteInit.m_TexUv = new Rect(0f, 0f, spriteInit.m_Tex.width, spriteInit.m_Tex.height);
		}
		spriteInit.m_Rot = false;
		// The name gives the vertical index first, then the horizontal one.
		spriteInit.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;
		return spriteInit;
	}

	/// <summary>
	/// Copies the disable frame template to the slot's position at depth -1.5. The item sprite
	/// itself uses depth 0.
	/// </summary>
	protected virtual GameSpriteMan.SpriteInit GetSpriteInitDisablePlate(int iItemH, int iItemV)
	{
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
		Vector3 spritePos = GetSpritePos(iItemH, iItemV);
		spriteInit.m_Rect = m_SpriteInitDisableFrame.m_Rect;
		spriteInit.m_Rect.x = spritePos.x;
		spriteInit.m_Rect.y = spritePos.y;
		spriteInit.m_Depth = -1.5f;
		spriteInit.m_Tex = m_SpriteInitDisableFrame.m_Tex;
		spriteInit.m_TexUv = m_SpriteInitDisableFrame.m_TexUv;
		spriteInit.m_Rot = m_SpriteInitDisableFrame.m_Rot;
		spriteInit.m_Name = "SpriteDisablePlate";
		return spriteInit;
	}

	/// <summary>
	/// kind must be a valid index into m_SpriteInitParts (see eIcon). Every kind is placed at the
	/// position of slot (0, 0); InitSprite passes the slot's transform to CreateSprite separately.
	/// </summary>
	protected virtual GameSpriteMan.SpriteInit GetSpriteInitIcon(int kind)
	{
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
		Vector3 spritePos = GetSpritePos(0, 0);
		spriteInit.m_Rect = m_SpriteInitParts[kind].m_Rect;
		spriteInit.m_Rect.x = spritePos.x;
		spriteInit.m_Rect.y = spritePos.y;
		spriteInit.m_Depth = 0f;
		spriteInit.m_Tex = m_SpriteInitParts[kind].m_Tex;
		spriteInit.m_TexUv = m_SpriteInitParts[kind].m_TexUv;
		spriteInit.m_Rot = m_SpriteInitParts[kind].m_Rot;
		spriteInit.m_Name = "SpriteItem_PriceKind_" + kind;
		return spriteInit;
	}

	/// <summary>
	/// Refreshes a slot that now shows a different element. It recomputes ownership, disable, icon,
	/// regulation and price flags with the same rules as InitSprite, stores them for SetVisible,
	/// and returns the sprite from the base ChangeSprite overload. Icon visibility here is not
	/// combined with whether the slot is shown.
	/// </summary>
	protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV)
	{
		EditPartsData editPartsData = ((element >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(element) : null);
		bool haveFlag = ((element >= 1) ? editPartsData.HaveFlag : false);
		MenuServerDataMan.ShopItemParam shopItemParam = ((element >= 1) ? MenuServerDataMan.GetComponent().GetShopItemPartsData(element) : null);
		if (m_TagFlag && editPartsData != null && editPartsData.TagCondStage <= 0 && editPartsData.TagCondLevel <= 0)
		{
			haveFlag = true;
		}
		m_DisableItem[iIndex] = !haveFlag && shopItemParam != null && shopItemParam.m_Money <= 0 && shopItemParam.m_Gold <= 0;
		GameSprite2D result = ChangeSprite(iIndex, element, iItemH, iItemV);
		m_ItemParamPartsDisableSprite[iIndex].SetVisible(m_DisableItem[iIndex]);
		bool isNew = ((editPartsData != null) ? editPartsData.NewFlag : false);
		m_ItemParamPartsNewFlag[iIndex] = isNew;
		m_ItemParamPartsNew[iIndex].SetVisible(isNew);
		bool isSale = !haveFlag && shopItemParam != null && shopItemParam.m_Sale == 1;
		m_ItemParamPartsSaleFlag[iIndex] = isSale;
		m_ItemParamPartsSale[iIndex].SetVisible(isSale);
		bool isNewRelease = !haveFlag && shopItemParam != null && shopItemParam.m_Sale == 2;
		m_ItemParamPartsNewReleaseFlag[iIndex] = isNewRelease;
		m_ItemParamPartsNewRelease[iIndex].SetVisible(isNewRelease);
		bool isNewAppear = !haveFlag && shopItemParam != null && shopItemParam.m_Sale == 3;
		m_ItemParamPartsNewAppearFlag[iIndex] = isNewAppear;
		m_ItemParamPartsNewAppear[iIndex].SetVisible(isNewAppear);
		SpecialPartsData specialPartsData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsData(MenuServerDataMan.eItemKind.EDIT_PARTS, element);
		bool isSpecial = specialPartsData != null;
		if (m_TagFlag)
		{
			isSpecial = false;
		}
		m_ItemParamPartsSpecialFlag[iIndex] = isSpecial;
		m_ItemParamPartsSpecial[iIndex].SetVisible(isSpecial);
		bool isRegulation = MonoSingleton<RegulationBattleInfo>.instance.IsContainConditionParts(element);
		m_ItemParamPartsRegulationFlag[iIndex] = isRegulation;
		m_ItemParamPartsRegulationSprite[iIndex].SetVisible(isRegulation);
		bool notOwned = !haveFlag;
		bool moneyVisible = ((shopItemParam != null && shopItemParam.m_Money >= 0) ? notOwned : false);
		m_ItemParamPartsPriceKindSpriteA[iIndex].SetVisible(moneyVisible);
		bool goldVisible = ((shopItemParam != null && shopItemParam.m_Gold >= 0) ? notOwned : false);
		m_ItemParamPartsPriceKindSpriteB[iIndex].SetVisible(goldVisible);
		return result;
	}

	/// <summary>
	/// The disable plate and regulation mark come from stored flags. The price marks are recomputed
	/// from the element now in slot i, found through m_ItemIndexList; an index outside the element
	/// list counts as an empty slot.
	/// </summary>
	private void ResetSlotMarks(int i, bool slotVisible)
	{
		m_ItemParamPartsDisableSprite[i].SetVisible(slotVisible && m_DisableItem[i]);
		m_ItemParamPartsRegulationSprite[i].SetVisible(slotVisible && m_ItemParamPartsRegulationFlag[i]);
		int elementIndex = m_ItemIndexList[i];
		int element = ((elementIndex >= 0 && elementIndex < m_ElementNum.num) ? m_ElementList[elementIndex] : 0);
		EditPartsData editPartsData = ((element >= 1) ? MonoSingleton<EditPartsInfo>.instance.GetData(element) : null);
		bool haveFlag = ((element >= 1) ? editPartsData.HaveFlag : false);
		MenuServerDataMan.ShopItemParam shopItemParam = ((element >= 1) ? MenuServerDataMan.GetComponent().GetShopItemPartsData(element) : null);
		if (m_TagFlag && editPartsData != null && editPartsData.TagCondStage <= 0 && editPartsData.TagCondLevel <= 0)
		{
			haveFlag = true;
		}
		m_ItemParamPartsPriceKindSpriteA[i].SetVisible(slotVisible && !haveFlag && shopItemParam != null && shopItemParam.m_Money >= 0);
		m_ItemParamPartsPriceKindSpriteB[i].SetVisible(slotVisible && !haveFlag && shopItemParam != null && shopItemParam.m_Gold >= 0);
	}

	/// <summary>
	/// Shows or hides the window slot by slot, and slots at or past m_ItemNum stay hidden even when
	/// visible is true. Both branches do the same per-slot work.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		if (m_SpriteItemNum > m_ItemNum)
		{
			for (int i = 0; i < m_SpriteItemNum; i++)
			{
				bool slotVisible = ((i < m_ItemNum) ? visible : false);
				m_SpriteItem[i].transform.GetComponent<Renderer>().enabled = slotVisible;
				// Every child renderer is first set to the slot state. The icon calls and
				// ResetSlotMarks then hide those whose flag is off; without that second pass, a
				// shown slot would display every mark.
				foreach (Transform child in m_SpriteItem[i].transform)
				{
					if (child.GetComponent<Renderer>())
					{
						child.GetComponent<Renderer>().enabled = slotVisible;
					}
					IconBase iconBase = child.gameObject.GetComponent<IconBase>();
					if (iconBase == null)
					{
						continue;
					}
					// NewRelease and NewAppear are tested before New, because those names also
					// contain New.
					if (child.transform.name.Contains("NewRelease"))
					{
						iconBase.SetVisible(slotVisible && m_ItemParamPartsNewReleaseFlag[i]);
					}
					else if (child.transform.name.Contains("NewAppear"))
					{
						iconBase.SetVisible(slotVisible && m_ItemParamPartsNewAppearFlag[i]);
					}
					else if (child.transform.name.Contains("New"))
					{
						iconBase.SetVisible(slotVisible && m_ItemParamPartsNewFlag[i]);
					}
					else if (child.transform.name.Contains("Sale"))
					{
						iconBase.SetVisible(slotVisible && m_ItemParamPartsSaleFlag[i]);
					}
					else if (child.transform.name.Contains("Special"))
					{
						iconBase.SetVisible(slotVisible && m_ItemParamPartsSpecialFlag[i]);
					}
				}
				// Reapplies the disable, regulation and price marks that the blanket renderer pass
				// just switched on.
				ResetSlotMarks(i, slotVisible);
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
					}
					IconBase iconBase = child.gameObject.GetComponent<IconBase>();
					if (iconBase == null)
					{
						continue;
					}
					if (child.transform.name.Contains("NewRelease"))
					{
						iconBase.SetVisible(slotVisible && m_ItemParamPartsNewReleaseFlag[j]);
					}
					else if (child.transform.name.Contains("NewAppear"))
					{
						iconBase.SetVisible(slotVisible && m_ItemParamPartsNewAppearFlag[j]);
					}
					else if (child.transform.name.Contains("New"))
					{
						iconBase.SetVisible(slotVisible && m_ItemParamPartsNewFlag[j]);
					}
					else if (child.transform.name.Contains("Sale"))
					{
						iconBase.SetVisible(slotVisible && m_ItemParamPartsSaleFlag[j]);
					}
					else if (child.transform.name.Contains("Special"))
					{
						iconBase.SetVisible(slotVisible && m_ItemParamPartsSpecialFlag[j]);
					}
				}
				ResetSlotMarks(j, slotVisible);
			}
		}
		if (visible)
		{
			// Showing restores the cursor at the stored selection. Hiding only turns off the
			// cursor's renderer, and only when a cursor exists.
			SetCursor(m_SelectCursor);
		}
		else if (m_SpriteCursor)
		{
			m_SpriteCursor.transform.GetComponent<Renderer>().enabled = false;
		}
		m_Visible = visible;
	}

	/// <summary>
	/// Rebinds every slot to the current element list through RecycleItem. The outer loop walks
	/// m_ItemMax.x, and the index is i times m_ItemLineMax plus j, whatever the scroll direction.
	/// With m_ItemLineMax 3, i 1 and j 2 give index 5.
	/// </summary>
	public override void ChangeSprite()
	{
		// The index arrays are reallocated from the current element count, then refilled by
		// InitElementIndex at the end.
		m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];
		int slot = 0;
		for (int i = 0; i < m_ItemMax.x; i++)
		{
			for (int j = 0; j < m_ItemMax.y; j++)
			{
				int elementIndex = i * m_ItemLineMax + j;
				// Indexes past the list end give element 0, which RecycleItem treats as an empty
				// slot.
				int element = ((elementIndex < m_ElementNum.num) ? m_ElementList[elementIndex] : 0);
				GameSprite2D gameSprite2D = RecycleItem(elementIndex, slot, element, i, j);
				m_ItemIndexList[slot] = elementIndex;
				// slot is incremented before the comparison, so slot k is visible when k + 1 <=
				// m_ItemNum.
				gameSprite2D.transform.GetComponent<Renderer>().enabled = ++slot <= m_ItemNum;
				// Same early exit as InitSprite: stops once every slot has been refreshed.
				if (slot >= m_ItemMax.num)
				{
					i = m_ItemMax.x;
					j = m_ItemMax.y;
					break;
				}
			}
		}
		InitElementIndex();
	}
}
