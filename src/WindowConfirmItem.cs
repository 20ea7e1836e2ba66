/*
 * Drives a confirmation window for a consumable item, either to buy it with one of two price kinds
 * or to use it, with count arrows, effect plates and a yes/no message sub-window for refusals.
 * Init builds every sprite, button, text, number, the message window and a camera once and hides
 * them; Open then fills in the chosen mode and starts the open clip. Update advances the m_Process
 * state machine each frame (WAIT, OPEN, SELECT_BUY or SELECT_USE, sometimes MESSAGE, then CLOSE
 * and back to WAIT). Button presses are handled only when the owner calls UpdateInput, which
 * writes each decision into a shared ConnectData that the owner reads through GetConnectData.
 */
using System;
using UnityEngine;

public class WindowConfirmItem : MonoBehaviour
{
	/// <summary>
	/// Number of effect slots per window; it matches the six BUY_ITEM_EFFECT and six
	/// USE_ITEM_EFFECT entries in eSprite and eText, which the effect loops address as a base entry
	/// plus the slot index.
	/// </summary>
	private const int ITEM_EFFECT_MAX = 6;

	/// <summary>
	/// One layout per eNumber entry, indexed by the loop in Init: entry 0 feeds the buy count and
	/// entry 1 the use count.
	/// </summary>
	[SerializeField]
	private TextAsset[] m_NumberSpriteLayout = new TextAsset[2];

	/// <summary>
	/// Layout for the window sprites; Init reads eLayout.MAX entries from it, the first 22 for the
	/// eSprite sprites and the last two as anchors for the count numbers.
	/// </summary>
	[SerializeField]
	private TextAsset m_SpriteLayout;

	/// <summary>
	/// Layout for all buttons; Init hands out consecutive runs of its entries, one run per eButton
	/// entry.
	/// </summary>
	[SerializeField]
	private TextAsset m_BtnSpriteLayout;

	/// <summary>
	/// Layout for the effect plates; SetDispBuy and SetDispUse pick an entry by plate number from
	/// the resulting m_ShopPlateSpriteInit array.
	/// </summary>
	[SerializeField]
	private TextAsset m_ItemWindowShopIconLayout;

	[SerializeField]
	private GameObject m_WindowCommonPrefab;

	[SerializeField]
	private GameObject m_WindowCamera4Prefab;

	/// <summary>
	/// Container for the sprites and numbers, created in Awake under this object.
	/// </summary>
	private GameObject m_Gui;

	/// <summary>
	/// Container the buttons are created under; Init later re-parents each button into its window
	/// or the message window.
	/// </summary>
	private GameObject m_Btn;

	private GameSpriteMan.SpriteInit[] m_SpriteInit;

	private GameSprite2D[] m_Sprite;

	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;

	private GameButton[] m_Button;

	private GameSpriteMan.SpriteInit[] m_ShopPlateSpriteInit;

	private IconBase[] m_Icon;

	private GameFont[] m_Text;

	/// <summary>
	/// Count displays in eNumber order: the buy count, then the use count.
	/// </summary>
	private NumberBase[] m_Number;

	/// <summary>
	/// Yes/no sub-window shown by SetDispMessage; the PURCHASE buttons and the MESSAGE text are
	/// moved under its root in Init.
	/// </summary>
	private WindowCommon m_WindowMessage;

	/// <summary>
	/// Camera for this window; SetDispBuy and SetDispUse switch it on and ClearDraw switches it
	/// off.
	/// </summary>
	private Camera m_WindowCamera;

	private WindowConfirmItem.eMode m_Mode;

	private int m_ItemID;

	/// <summary>
	/// Count selected in buy mode; AddBuyItemNum keeps it at least 1 unless the holding limit
	/// leaves no room, in which case it becomes the limit minus the held count, which is 0 when the
	/// player holds exactly the limit.
	/// </summary>
	private int m_BuyNum;

	/// <summary>
	/// Total price for m_BuyNum in the first price kind, or -1 when the item has no such price;
	/// recomputed by AddBuyItemNum and compared with GameMoney when buying.
	/// </summary>
	private int m_BuyItemNJS;

	/// <summary>
	/// Total for the second price kind, or -1; compared with SpecialMoney when buying.
	/// </summary>
	private int m_BuyItemNJG;

	/// <summary>
	/// Count selected in use mode; AddUseItemNum fixes it at 1 for single-use or one-only items and
	/// otherwise caps it at the largest count the server data check accepts.
	/// </summary>
	private int m_UseNum;

	/// <summary>
	/// Which refusal SetDispMessage shows; its value indexes the messages array there and also
	/// decides the outcome in UpdateInputMessage.
	/// </summary>
	private WindowConfirmItem.eMessage m_Message;

	/// <summary>
	/// Visual state of the window (WAIT, OPEN or CLOSE), kept apart from m_Process; CloseAnimation
	/// sets it to CLOSE and returns early when it already is, so the close clip is not restarted.
	/// </summary>
	private WindowConfirmItem.eProcess m_WindowCond;

	/// <summary>
	/// Caller's switch from Init; the sell button appears and reacts only when this and the item's
	/// IsSale flag are both true.
	/// </summary>
	private bool m_EnableSell;

	private bool m_EnableSellItem;

	/// <summary>
	/// Result of the usability check in Open; when false the use button is disabled, the count
	/// arrows stay hidden and the question text shows the reason.
	/// </summary>
	private bool m_EnableUseItem;

	/// <summary>
	/// Input budget for one UpdateInput call: the first button that reacts clears it, so later
	/// buttons in the same call see false and at most one action happens per call.
	/// </summary>
	private bool m_InputEnable;

	/// <summary>
	/// Count the player holds, read in Open; it bounds the buy limit and the use count.
	/// </summary>
	private int m_ItemHaveNum;

	/// <summary>
	/// Unit price in the first price kind, -1 when the shop entry is missing or its price is
	/// negative.
	/// </summary>
	private int m_ItemNJS;

	private int m_ItemNJG;

	/// <summary>
	/// Whether the decrease arrow is shown; UpdateSelectBuy and UpdateSelectUse keep its clip
	/// running only while this is true.
	/// </summary>
	private bool m_EnableLeft;

	private bool m_EnableRight;

	/// <summary>
	/// Set in SetDispBuy from a -1 unit price; it disables the matching buy button.
	/// </summary>
	private bool m_DisableBuyNJS;

	private bool m_DisableBuyNJG;

	/// <summary>
	/// Which message button was pressed; it is stored when the button closes the message window and
	/// read later, once that window reports closed.
	/// </summary>
	private bool m_YesFlag;

	/// <summary>
	/// Caller's lasting override from SetDisableInput; UpdateInput ANDs its inverse into the input
	/// budget on every call.
	/// </summary>
	private bool m_DisableInput;

	/// <summary>
	/// Two screen-converted positions for the BUY_ITEM_NUMBER_X text, indexed by eFontKind: PIECE
	/// for the X mark and NUMBER_MAX for the holding-limit notice.
	/// </summary>
	private Vector3[] m_FontPos;

	/// <summary>
	/// Current state driving both Update and UpdateInput.
	/// </summary>
	private WindowConfirmItem.eProcess m_Process;

	/// <summary>
	/// Result record returned by GetConnectData; the same instance is reused and overwritten by
	/// every UpdateInput call.
	/// </summary>
	private WindowConfirmItem.ConnectData m_Connect;

	/// <summary>
	/// Resets all state and creates the GUI and BTN containers; it must run before Init, which
	/// parents sprites, numbers and buttons to them.
	/// </summary>
	private void Awake()
	{
		this.m_Mode = WindowConfirmItem.eMode.NULL;
		this.m_ItemID = 0;
		this.m_BuyNum = 0;
		this.m_BuyItemNJS = 0;
		this.m_BuyItemNJG = 0;
		this.m_UseNum = 0;
		this.m_Message = WindowConfirmItem.eMessage.NULL;
		this.m_WindowCond = WindowConfirmItem.eProcess.NULL;
		this.m_EnableSell = false;
		this.m_EnableSellItem = false;
		this.m_EnableUseItem = false;
		this.m_InputEnable = false;
		this.m_ItemHaveNum = 0;
		this.m_ItemNJS = 0;
		this.m_ItemNJG = 0;
		this.m_EnableLeft = false;
		this.m_EnableRight = false;
		this.m_DisableBuyNJS = false;
		this.m_DisableBuyNJG = false;
		this.m_YesFlag = false;
		this.m_DisableInput = false;
		this.m_FontPos = new Vector3[]
		{
			Vector3.zero,
			Vector3.zero
		};
		this.m_Process = WindowConfirmItem.eProcess.NULL;
		// Built once; UpdateInput clears only part of it each call, so the input kind and item
		// fields persist between calls.
		this.m_Connect = new WindowConfirmItem.ConnectData();
		this.m_Gui = new GameObject("GUI");
		this.m_Gui.transform.parent = base.transform;
		this.m_Btn = new GameObject("BTN");
		this.m_Btn.transform.parent = base.transform;
	}

	/// <summary>
	/// Runs the per-frame part of the current state: waiting for the open or close clip and looping
	/// the arrow clips. Presses are not read here; they are handled only when the owner calls
	/// UpdateInput.
	/// </summary>
	private void Update()
	{
		switch (this.m_Process)
		{
		case WindowConfirmItem.eProcess.WAIT:
			this.UpdateWait();
			break;
		case WindowConfirmItem.eProcess.OPEN:
			this.UpdateOpen();
			break;
		case WindowConfirmItem.eProcess.SELECT_BUY:
			this.UpdateSelectBuy();
			break;
		case WindowConfirmItem.eProcess.SELECT_USE:
			this.UpdateSelectUse();
			break;
		case WindowConfirmItem.eProcess.MESSAGE:
			this.UpdateMessage();
			break;
		case WindowConfirmItem.eProcess.CLOSE:
			this.UpdateClose();
			break;
		}
	}

	/// <summary>
	/// Builds every element once, hides them with ClearDraw and puts the window in WAIT; with open
	/// true it then calls Open with a count of 1 and animation on. enableSell is stored for
	/// SetDispUse and UpdateInputSelectUse.
	/// </summary>
	public void Init(WindowConfirmItem.eMode mode, int itemID, bool open = true, bool enableSell = false)
	{
		this.m_ShopPlateSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_ItemWindowShopIconLayout, -1);
		// Because eSprite lists the same 22 names in the same order as the start of eLayout,
		// sprite i can use layout entry i directly.
		this.m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_SpriteLayout, (int)eLayout.MAX);
		this.m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for (int i = 0; i < (int)eSprite.MAX; i++)
		{
			this.m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(this.m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, this.m_Gui.transform);
			this.m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		}
		this.m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_BtnSpriteLayout, -1);
		// One value per button in eButton order; each button takes that value plus one layout
		// entries, so the twelve buttons use 28 entries in all.
		int[] array = new int[]
		{
			2,
			2,
			1,
			1,
			1,
			1,
			2,
			2,
			1,
			1,
			1,
			1
		};
		int topIndex = 0;
		this.m_Button = new GameButton[(int)eButton.MAX];
		for (int j = 0; j < (int)eButton.MAX; j++)
		{
			// Each button uses array[j] + 1 consecutive entries of the button layout, and topIndex is
			// the running start. For example, the first two buttons start at 0 and 3, and the
			// third at 6.
			this.m_Button[j] = MonoSingleton<GameButtonMan>.instance.Create(ref this.m_BtnSpriteInit, array[j] + 1, topIndex, this.m_Btn.transform, null);
			this.m_Button[j].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
			topIndex += array[j] + 1;
		}
		this.m_Text = new GameFont[(int)eText.MAX];
		// One position per eText entry, in eText order; each is converted by GetDistance2D and
		// used as the local position under the parent chosen below.
		Vector3[] textPos = new Vector3[]
		{
			new Vector3(-60f, 140f, -0.1f),
			new Vector3(-140f, -162f, -0.1f),
			new Vector3(-140f, -134f, -0.1f),
			new Vector3(88f, -2f, -0.1f),
			new Vector3(215f, -2f, -0.1f),
			new Vector3(-170f, 20f, -0.1f),
			new Vector3(-85f, -96f, -0.1f),
			new Vector3(50f, -96f, -0.1f),
			new Vector3(195f, -96f, -0.1f),
			new Vector3(-85f, -54f, -0.1f),
			new Vector3(50f, -54f, -0.1f),
			new Vector3(195f, -54f, -0.1f),
			new Vector3(0f, 72f, -0.1f),
			new Vector3(-140f, -144f, -0.1f),
			new Vector3(-140f, -116f, -0.1f),
			new Vector3(-170f, 40f, -0.1f),
			new Vector3(-85f, -75f, -0.1f),
			new Vector3(50f, -75f, -0.1f),
			new Vector3(195f, -75f, -0.1f),
			new Vector3(-85f, -28f, -0.1f),
			new Vector3(50f, -28f, -0.1f),
			new Vector3(195f, -28f, -0.1f),
			new Vector3(0f, 0f, -0.1f)
		};
		string[] textInit = new string[]
		{
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		};
		for (int k = 0; k < (int)eText.MAX; k++)
		{
			Vector3 distance2D = MonoSingleton<GameScreenMan>.instance.GetDistance2D(textPos[k].x, textPos[k].y, textPos[k].z);
			Transform parent = null;
			// Indices 0 to 11 are buy texts under the buy center sprite, 12 to 21 are use texts
			// under the use center sprite, and MESSAGE starts with no parent until it is moved
			// under the message window root later in Init.
			if (k <= (int)eText.BUY_ITEM_EFFECT_05)
			{
				parent = this.m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].transform;
			}
			else if (k <= (int)eText.USE_ITEM_EFFECT_05)
			{
				parent = this.m_Sprite[(int)eSprite.USE_WINDOW_CENTER].transform;
			}
			else if (k <= (int)eText.MESSAGE)
			{
				parent = null;
			}
			this.m_Text[k] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, textInit[k], null);
			this.m_Text[k].SetSize(0.6f);
			this.m_Text[k].SetVisible(true);
			this.m_Text[k].gameObject.layer = (int)GameSpriteMan.eLayer.WINDOW_4;
			// The parent is set before localPosition so the converted offset is measured from the
			// window's center sprite.
			this.m_Text[k].transform.parent = parent;
			this.m_Text[k].transform.localPosition = distance2D;
			this.m_Text[k].transform.localScale = Vector3.one;
		}
		// The question and the count mark are centered; the X mark is drawn larger and in yellow,
		// and AddBuyItemNum turns it red only while it shows the limit notice.
		this.m_Text[(int)eText.BUY_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
		this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].SetAnchor(TextAnchor.MiddleCenter);
		this.m_Text[(int)eText.USE_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
		this.m_Text[(int)eText.USE_ITEM_NUMBER_X].SetAnchor(TextAnchor.MiddleCenter);
		this.m_Text[(int)eText.BUY_ITEM_EXPLAIN].SetLineSpacing(0.7f);
		this.m_Text[(int)eText.USE_QUESTION].SetLineSpacing(0.7f);
		this.m_Text[(int)eText.USE_ITEM_EXPLAIN].SetLineSpacing(0.7f);
		this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].SetSize(0.7f);
		this.m_Text[(int)eText.USE_ITEM_NUMBER_X].SetSize(0.7f);
		this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].SetColor(Color.yellow.r, Color.yellow.g, Color.yellow.b, 1f);
		this.m_Text[(int)eText.USE_ITEM_NUMBER_X].SetColor(Color.yellow.r, Color.yellow.g, Color.yellow.b, 1f);
		// Two alternative spots for BUY_ITEM_NUMBER_X, in eFontKind order; SetDispBuy and
		// AddBuyItemNum move the text between them.
		Vector3[] fontPos = new Vector3[]
		{
			new Vector3(-170f, 10f, -0.1f),
			new Vector3(-90f, -27f, -0.1f)
		};
		for (int l = 0; l < (int)eFontKind.MAX; l++)
		{
			this.m_FontPos[l] = MonoSingleton<GameScreenMan>.instance.GetDistance2D(fontPos[l].x, fontPos[l].y, fontPos[l].z);
		}
		// Both displays start from the current counts, which are still 0 from Awake; Open later
		// sets the real value through ChangeDisp.
		NumberBase.InitParam[] numberParam = new NumberBase.InitParam[]
		{
			new NumberBase.InitParam(this.m_BuyNum, 2, NumberBase.ePivot.CENTER_DISP, false, false, false, 30f, 30f, false, 0f),
			new NumberBase.InitParam(this.m_UseNum, 2, NumberBase.ePivot.CENTER_DISP, false, false, false, 30f, 30f, false, 0f)
		};
		this.m_Number = new NumberBase[(int)eNumber.MAX];
		for (int m = 0; m < (int)eNumber.MAX; m++)
		{
			GameSpriteMan.SpriteInit[] numberSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_NumberSpriteLayout[m], -1);
			// Each number is anchored by a layout entry after the 22 sprite entries:
			// NUMBER_BUY_NUM for m = 0 and NUMBER_USE_NUM for m = 1.
			this.m_Number[m] = NumberBase.Initialize(this.m_SpriteInit[(int)eLayout.NUMBER_BUY_NUM + m], this.m_Gui.transform, numberSpriteInit, numberParam[m]);
			this.m_Number[m].SetLayer((int)GameSpriteMan.eLayer.WINDOW_4);
		}
		// Clips handed to the message window for its opening and closing.
		AnimationClip in_AnimeClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip out_AnimeClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
		this.m_WindowMessage = UnityEngine.Object.Instantiate<GameObject>(this.m_WindowCommonPrefab).GetComponent<WindowCommon>();
		this.m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_4, false, in_AnimeClip, out_AnimeClip, -1f);
		// The buy elements are re-parented under the buy center sprite, and the use elements below
		// under the use center sprite, so each window's parts follow the transform of the sprite
		// on which Open and CloseAnimation play their clips.
		Transform buyTransform = this.m_Sprite[(int)eSprite.BUY_WINDOW_CENTER].transform;
		this.m_Sprite[(int)eSprite.BUY_WINDOW_TOP].transform.parent = buyTransform;
		this.m_Sprite[(int)eSprite.BUY_WINDOW_BOTTOM].transform.parent = buyTransform;
		this.m_Sprite[(int)eSprite.BUY_ITEM_ICON].transform.parent = buyTransform;
		this.m_Sprite[(int)eSprite.BUY_PRICE_KIND_NJS].transform.parent = buyTransform;
		this.m_Sprite[(int)eSprite.BUY_PRICE_KIND_NJG].transform.parent = buyTransform;
		this.m_Sprite[(int)eSprite.BUY_ITEM_EFFECT_00].transform.parent = buyTransform;
		this.m_Sprite[(int)eSprite.BUY_ITEM_EFFECT_01].transform.parent = buyTransform;
		this.m_Sprite[(int)eSprite.BUY_ITEM_EFFECT_02].transform.parent = buyTransform;
		this.m_Sprite[(int)eSprite.BUY_ITEM_EFFECT_03].transform.parent = buyTransform;
		this.m_Sprite[(int)eSprite.BUY_ITEM_EFFECT_04].transform.parent = buyTransform;
		this.m_Sprite[(int)eSprite.BUY_ITEM_EFFECT_05].transform.parent = buyTransform;
		this.m_Button[(int)eButton.BUY_NJS].transform.parent = buyTransform;
		this.m_Button[(int)eButton.BUY_NJG].transform.parent = buyTransform;
		this.m_Button[(int)eButton.BUY_CANCEL].transform.parent = buyTransform;
		this.m_Button[(int)eButton.BUY_SELECT_NUM_L].transform.parent = buyTransform;
		this.m_Button[(int)eButton.BUY_SELECT_NUM_R].transform.parent = buyTransform;
		this.m_Number[(int)eNumber.BUY_NUM].transform.parent = buyTransform;
		Transform useTransform = this.m_Sprite[(int)eSprite.USE_WINDOW_CENTER].transform;
		this.m_Sprite[(int)eSprite.USE_WINDOW_TOP].transform.parent = useTransform;
		this.m_Sprite[(int)eSprite.USE_WINDOW_BOTTOM].transform.parent = useTransform;
		this.m_Sprite[(int)eSprite.USE_ITEM_ICON].transform.parent = useTransform;
		this.m_Sprite[(int)eSprite.USE_ITEM_EFFECT_00].transform.parent = useTransform;
		this.m_Sprite[(int)eSprite.USE_ITEM_EFFECT_01].transform.parent = useTransform;
		this.m_Sprite[(int)eSprite.USE_ITEM_EFFECT_02].transform.parent = useTransform;
		this.m_Sprite[(int)eSprite.USE_ITEM_EFFECT_03].transform.parent = useTransform;
		this.m_Sprite[(int)eSprite.USE_ITEM_EFFECT_04].transform.parent = useTransform;
		this.m_Sprite[(int)eSprite.USE_ITEM_EFFECT_05].transform.parent = useTransform;
		this.m_Button[(int)eButton.USE_NO].transform.parent = useTransform;
		this.m_Button[(int)eButton.USE_YES].transform.parent = useTransform;
		this.m_Button[(int)eButton.USE_SELL].transform.parent = useTransform;
		this.m_Button[(int)eButton.USE_SELECT_NUM_L].transform.parent = useTransform;
		this.m_Button[(int)eButton.USE_SELECT_NUM_R].transform.parent = useTransform;
		this.m_Number[(int)eNumber.USE_NUM].transform.parent = useTransform;
		// The confirmation buttons and the MESSAGE text follow the message window's root instead,
		// so they move with that window.
		Transform rootTransform = this.m_WindowMessage.GetRootTransform();
		this.m_Button[(int)eButton.PURCHASE_NO].transform.parent = rootTransform;
		this.m_Button[(int)eButton.PURCHASE_YES].transform.parent = rootTransform;
		this.m_Text[(int)eText.MESSAGE].transform.parent = rootTransform;
		// The window camera must exist before ClearDraw below, which switches it off.
		GameObject cameraObj = UnityEngine.Object.Instantiate<GameObject>(this.m_WindowCamera4Prefab);
		this.m_WindowCamera = cameraObj.GetComponent<Camera>();
		cameraObj.transform.parent = base.transform;
		this.ClearDraw();
		// Entering WAIT here is what lets the Open call below, and any later Open, pass its state
		// check.
		this.m_WindowCond = WindowConfirmItem.eProcess.WAIT;
		this.m_EnableSell = enableSell;
		this.m_Process = WindowConfirmItem.eProcess.WAIT;
		if (open)
		{
			this.Open(mode, itemID, 1, true);
		}
	}

	/// <summary>
	/// Shows the window for an item in the given mode; unless the state is WAIT it returns false at
	/// once. An out-of-range mode or a non-positive item id only logs a warning and setup
	/// continues. itemNum seeds both counts before the mode's Add call clamps them. With anime
	/// false, clip 0 is not started, so the next Update finds it idle and goes straight to the
	/// select state.
	/// </summary>
	public bool Open(WindowConfirmItem.eMode mode, int itemID, int itemNum = 1, bool anime = true)
	{
		if (this.m_Process != WindowConfirmItem.eProcess.WAIT)
		{
			return false;
		}
		if (mode <= WindowConfirmItem.eMode.NULL || WindowConfirmItem.eMode.MAX <= mode)
		{
			Debug.LogWarning("Disable mode:" + mode + ", max:" + WindowConfirmItem.eMode.MAX);
		}
		if (itemID <= 0)
		{
			Debug.LogWarning("Disable item id:" + itemID);
		}
		this.m_Mode = mode;
		this.m_ItemID = itemID;
		this.m_BuyNum = itemNum;
		this.m_UseNum = itemNum;
		bool tagFlag = false;
		// tagFlag is true only in TAG match mode and is passed on to the usability check.
		if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
		{
			tagFlag = true;
		}
		// The sale flag, usability and held count are read once here and cached for the input and
		// count handlers.
		ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(itemID);
		this.m_EnableSellItem = data.IsSale;
		this.m_EnableUseItem = MenuServerDataMan.GetComponent().CheckUseConsumeItem(itemID, false, tagFlag);
		this.m_ItemHaveNum = data.HaveNum;
		switch (this.m_Mode)
		{
		case WindowConfirmItem.eMode.BUY:
		{
			MenuServerDataMan.ShopItemParam shopItemConsumeItemData = MenuServerDataMan.GetComponent().GetShopItemConsumeItemData(itemID);
			// A missing shop entry or a negative price becomes -1, which SetDispBuy turns into a
			// disabled button and a "----" price.
			this.m_ItemNJS = ((shopItemConsumeItemData == null || shopItemConsumeItemData.m_Money < 0) ? -1 : shopItemConsumeItemData.m_Money);
			this.m_ItemNJG = ((shopItemConsumeItemData == null || shopItemConsumeItemData.m_Gold < 0) ? -1 : shopItemConsumeItemData.m_Gold);
			// SetDispBuy writes unit prices first; AddBuyItemNum(0) after it clamps the count and
			// replaces them with totals for that count, so this order matters.
			this.SetDispBuy();
			this.AddBuyItemNum(0);
			if (anime)
			{
				int centerSprite = (int)eSprite.BUY_WINDOW_CENTER;
				// Clip 0 opens the window; AnimSample applies its first frame at once, and
				// UpdateOpen waits until the clip stops.
				this.m_Sprite[centerSprite].AnimPlay(0, -1);
				this.m_Sprite[centerSprite].AnimSample();
			}
			break;
		}
		case WindowConfirmItem.eMode.USE:
			this.SetDispUse();
			this.AddUseItemNum(0);
			if (anime)
			{
				int centerSprite = (int)eSprite.USE_WINDOW_CENTER;
				this.m_Sprite[centerSprite].AnimPlay(0, -1);
				this.m_Sprite[centerSprite].AnimSample();
			}
			break;
		}
		// Both markers move to OPEN; from here Update polls for the end of clip 0.
		this.m_WindowCond = WindowConfirmItem.eProcess.OPEN;
		this.m_Process = WindowConfirmItem.eProcess.OPEN;
		return true;
	}

	/// <summary>
	/// Starts the closing clip and moves to CLOSE; it works only from SELECT_BUY or SELECT_USE and
	/// otherwise returns false. UpdateClose then waits for the clip and resets the window to WAIT.
	/// </summary>
	public bool Close()
	{
		if (this.m_Process != WindowConfirmItem.eProcess.SELECT_BUY && this.m_Process != WindowConfirmItem.eProcess.SELECT_USE)
		{
			return false;
		}
		this.CloseAnimation();
		this.m_Process = WindowConfirmItem.eProcess.CLOSE;
		return true;
	}

	/// <summary>
	/// Handles one round of input for the current state and fills m_Connect. Outside the select and
	/// message states it leaves m_Connect cleared and returns false. It returns true when the
	/// caller allowed input but none is left, either because a button here reacted or because
	/// SetDisableInput is on; for example enable true and a pressed cancel button gives true.
	/// </summary>
	public bool UpdateInput(bool enable = true)
	{
		// Clear resets only the enable, process and condition fields; m_Condition stays NULL
		// unless a handler records a decision in this call.
		this.m_Connect.Clear();
		if (this.m_Process != WindowConfirmItem.eProcess.SELECT_BUY && this.m_Process != WindowConfirmItem.eProcess.SELECT_USE && this.m_Process != WindowConfirmItem.eProcess.MESSAGE)
		{
			return false;
		}
		this.m_InputEnable = enable;
		this.m_InputEnable &= !this.m_DisableInput;
		switch (this.m_Process)
		{
		case WindowConfirmItem.eProcess.SELECT_BUY:
			this.UpdateInputSelectBuy();
			break;
		case WindowConfirmItem.eProcess.SELECT_USE:
			this.UpdateInputSelectUse();
			break;
		case WindowConfirmItem.eProcess.MESSAGE:
			this.UpdateInputMessage();
			break;
		}
		// The process stored here is the state after the handlers, so a decision shows up as CLOSE
		// or MESSAGE in the same call.
		this.m_Connect.Set(this.m_InputEnable, this.m_Process);
		return enable && !this.m_InputEnable;
	}

	/// <summary>
	/// Returns the shared object itself; read it before the next UpdateInput call overwrites it.
	/// </summary>
	public WindowConfirmItem.ConnectData GetConnectData()
	{
		return this.m_Connect;
	}

	public void Finish()
	{
	}

	public void SetActiveObject(bool active)
	{
		base.gameObject.SetActive(active);
	}

	/// <summary>
	/// Takes effect at the next UpdateInput call and stays until cleared.
	/// </summary>
	public void SetDisableInput(bool disable)
	{
		this.m_DisableInput = disable;
	}

	private void UpdateWait()
	{
	}

	/// <summary>
	/// Moves to the mode's select state once clip 0 on that mode's center sprite has stopped.
	/// </summary>
	private void UpdateOpen()
	{
		bool opened = false;
		switch (this.m_Mode)
		{
		case WindowConfirmItem.eMode.BUY:
		{
			int centerSprite = (int)eSprite.BUY_WINDOW_CENTER;
			opened = !this.m_Sprite[centerSprite].IsAnim(0);
			if (opened)
			{
				this.m_Process = WindowConfirmItem.eProcess.SELECT_BUY;
			}
			break;
		}
		case WindowConfirmItem.eMode.USE:
		{
			int centerSprite = (int)eSprite.USE_WINDOW_CENTER;
			opened = !this.m_Sprite[centerSprite].IsAnim(0);
			if (opened)
			{
				this.m_Process = WindowConfirmItem.eProcess.SELECT_USE;
			}
			break;
		}
		}
	}

	/// <summary>
	/// Restarts clip 0 on each enabled count arrow whenever it has stopped, so the arrow clip
	/// repeats while the arrow is usable.
	/// </summary>
	private void UpdateSelectBuy()
	{
		if (this.m_EnableLeft && !this.m_Button[(int)eButton.BUY_SELECT_NUM_L].IsAnim(0))
		{
			this.m_Button[(int)eButton.BUY_SELECT_NUM_L].AnimPlay(0, -1);
		}
		if (this.m_EnableRight && !this.m_Button[(int)eButton.BUY_SELECT_NUM_R].IsAnim(0))
		{
			this.m_Button[(int)eButton.BUY_SELECT_NUM_R].AnimPlay(0, -1);
		}
	}

	/// <summary>
	/// Same loop for the use window's arrows.
	/// </summary>
	private void UpdateSelectUse()
	{
		if (this.m_EnableLeft && !this.m_Button[(int)eButton.USE_SELECT_NUM_L].IsAnim(0))
		{
			this.m_Button[(int)eButton.USE_SELECT_NUM_L].AnimPlay(0, -1);
		}
		if (this.m_EnableRight && !this.m_Button[(int)eButton.USE_SELECT_NUM_R].IsAnim(0))
		{
			this.m_Button[(int)eButton.USE_SELECT_NUM_R].AnimPlay(0, -1);
		}
	}

	private void UpdateMessage()
	{
	}

	/// <summary>
	/// Waits for clip 3, the clip CloseAnimation starts, to stop on the mode's center sprite; then
	/// it hides everything and returns both markers to WAIT so Open can be called again.
	/// </summary>
	private void UpdateClose()
	{
		bool closed = false;
		switch (this.m_Mode)
		{
		case WindowConfirmItem.eMode.BUY:
		{
			int centerSprite = (int)eSprite.BUY_WINDOW_CENTER;
			closed = !this.m_Sprite[centerSprite].IsAnim(3);
			break;
		}
		case WindowConfirmItem.eMode.USE:
		{
			int centerSprite = (int)eSprite.USE_WINDOW_CENTER;
			closed = !this.m_Sprite[centerSprite].IsAnim(3);
			break;
		}
		}
		if (closed)
		{
			this.ClearDraw();
			this.m_WindowCond = WindowConfirmItem.eProcess.WAIT;
			this.m_Process = WindowConfirmItem.eProcess.WAIT;
		}
	}

	/// <summary>
	/// Fills the buy window from the item data: icon, name, description, unit prices and up to six
	/// effect plates. AddBuyItemNum, called right after it in Open, replaces the price texts and
	/// sets the count display.
	/// </summary>
	private void SetDispBuy()
	{
		ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(this.m_ItemID);
		this.m_DisableBuyNJS = ((this.m_ItemNJS >= 0) ? false : true);
		this.m_DisableBuyNJG = ((this.m_ItemNJG >= 0) ? false : true);
		for (int i = (int)eSprite.BUY_WINDOW_TOP; i <= (int)eSprite.BUY_ITEM_EFFECT_05; i++)
		{
			this.m_Sprite[i].gameObject.SetActive(true);
		}
		string consumeItemIconTexturePath = MenuCommon.GetConsumeItemIconTexturePath(this.m_ItemID, true);
		// The icon texture is applied over a rectangle of the layout entry's width and height
		// starting at the origin.
		Rect uvRect = new Rect(0f, 0f, this.m_SpriteInit[(int)eLayout.BUY_ITEM_ICON].m_Rect.width, this.m_SpriteInit[(int)eLayout.BUY_ITEM_ICON].m_Rect.height);
		this.m_Sprite[(int)eSprite.BUY_ITEM_ICON].ChangeSpriteTexture(consumeItemIconTexturePath, uvRect, false);
		for (int j = (int)eButton.BUY_NJS; j <= (int)eButton.BUY_SELECT_NUM_R; j++)
		{
			this.m_Button[j].gameObject.SetActive(true);
		}
		this.m_Button[(int)eButton.BUY_NJS].SetDisable((this.m_DisableBuyNJS) ? true : false, false);
		this.m_Button[(int)eButton.BUY_NJG].SetDisable((this.m_DisableBuyNJG) ? true : false, false);
		for (int k = (int)eText.BUY_QUESTION; k <= (int)eText.BUY_ITEM_EFFECT_05; k++)
		{
			this.m_Text[k].gameObject.SetActive(true);
		}
		string priceNJS = (this.m_ItemNJS >= 0) ? this.m_ItemNJS.ToString() : "----";
		string priceNJG = (this.m_ItemNJG >= 0) ? this.m_ItemNJG.ToString() : "----";
		string question = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_QUESTION_BUY_ITEM);
		string numberX = "X";
		string explain = data.Description;
		// The description holds the two characters backslash and n for line breaks; they are
		// turned into real newlines here.
		explain = explain.Replace("\\n", "\n");
		this.m_Text[(int)eText.BUY_QUESTION].SetText(question);
		this.m_Text[(int)eText.BUY_ITEM_NAME].SetText(data.Name);
		this.m_Text[(int)eText.BUY_ITEM_EXPLAIN].SetText(explain);
		this.m_Text[(int)eText.BUY_PRICE_NJS].SetText(priceNJS);
		this.m_Text[(int)eText.BUY_PRICE_NJG].SetText(priceNJG);
		// The count mark starts at the PIECE spot; AddBuyItemNum moves it to NUMBER_MAX when no
		// more can be bought.
		this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].transform.localPosition = new Vector3(this.m_FontPos[(int)eFontKind.PIECE].x, this.m_FontPos[(int)eFontKind.PIECE].y, this.m_FontPos[(int)eFontKind.PIECE].z);
		this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].SetText(numberX);
		for (int l = (int)eNumber.BUY_NUM; l <= (int)eNumber.BUY_NUM; l++)
		{
			this.m_Number[l].SetVisible(true);
		}
		// For each slot, a NULL effect hides its plate and text; any other effect gets a plate and
		// a "+amount" text.
		for (int m = 0; m < WindowConfirmItem.ITEM_EFFECT_MAX; m++)
		{
			int spriteNo = (int)eSprite.BUY_ITEM_EFFECT_00 + m;
			int textNo = (int)eText.BUY_ITEM_EFFECT_00 + m;
			ConsumeItemData.eItemEffect itemUsePoint = MenuServerDataMan.GetComponent().GetItemUsePoint(data, m, false);
			if (itemUsePoint == ConsumeItemData.eItemEffect.NULL)
			{
				this.m_Sprite[spriteNo].gameObject.SetActive(false);
				this.m_Text[textNo].gameObject.SetActive(false);
			}
			else
			{
				// Maps an effect value to an entry of m_ShopPlateSpriteInit; table entries 0 and 1
				// are both plate 0, and no entry gives plate 1 directly.
				int[] effectPlate = new int[]
				{
					0,
					0,
					2,
					3,
					9,
					5,
					6,
					7,
					8,
					4
				};
				int plate = effectPlate[(int)itemUsePoint];
				// Plate 1 is reached only through this override: with RecoverActionPoint 10 or
				// more a plate-0 effect switches to plate 1 and, below, its text becomes the
				// COMMON_NAME_FULL text instead of "+amount"; with 9 it keeps plate 0 and the
				// number.
				if (plate == 0 && data.RecoverActionPoint >= 10)
				{
					plate = 1;
				}
				string effectText = "+" + MenuServerDataMan.GetComponent().GetItemPointEffect(data, itemUsePoint);
				if (plate == 1 && data.RecoverActionPoint >= 10)
				{
					effectText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_FULL);
				}
				this.m_Text[textNo].SetText(effectText);
				this.m_Sprite[spriteNo].ChangeSpriteTexture(this.m_ShopPlateSpriteInit[plate]);
				this.m_Sprite[spriteNo].gameObject.SetActive(true);
				this.m_Text[textNo].gameObject.SetActive(true);
			}
		}
		this.m_WindowCamera.gameObject.SetActive(true);
	}

	/// <summary>
	/// Fills the use window: icon, name, description, question and effect plates, plus the count
	/// arrows, count mark and number only for usable multi-use items. The no and yes buttons always
	/// appear, yes disabled when the item cannot be used; the sell button appears only when both
	/// sell flags are set. AddUseItemNum, called after it in Open, may then rescale the effect
	/// texts for the count.
	/// </summary>
	private void SetDispUse()
	{
		ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(this.m_ItemID);
		for (int i = (int)eSprite.USE_WINDOW_TOP; i <= (int)eSprite.USE_ITEM_EFFECT_05; i++)
		{
			this.m_Sprite[i].gameObject.SetActive(true);
		}
		string consumeItemIconTexturePath = MenuCommon.GetConsumeItemIconTexturePath(this.m_ItemID, true);
		Rect uvRect = new Rect(0f, 0f, this.m_SpriteInit[(int)eLayout.USE_ITEM_ICON].m_Rect.width, this.m_SpriteInit[(int)eLayout.USE_ITEM_ICON].m_Rect.height);
		this.m_Sprite[(int)eSprite.USE_ITEM_ICON].ChangeSpriteTexture(consumeItemIconTexturePath, uvRect, false);
		for (int j = (int)eButton.USE_NO; j <= (int)eButton.USE_YES; j++)
		{
			this.m_Button[j].gameObject.SetActive(true);
		}
		this.m_Button[(int)eButton.USE_YES].SetDisable((!this.m_EnableUseItem) ? true : false, false);
		if (this.m_EnableSell && this.m_EnableSellItem)
		{
			for (int k = (int)eButton.USE_SELL; k <= (int)eButton.USE_SELL; k++)
			{
				this.m_Button[k].gameObject.SetActive(true);
			}
		}
		if (this.m_EnableUseItem && data.IsUseMulti)
		{
			for (int l = (int)eButton.USE_SELECT_NUM_L; l <= (int)eButton.USE_SELECT_NUM_R; l++)
			{
				this.m_Button[l].gameObject.SetActive(true);
			}
		}
		// USE_ITEM_NUMBER_X is skipped here and shown below only together with the count arrows.
		for (int m = (int)eText.USE_QUESTION; m <= (int)eText.USE_ITEM_EFFECT_05; m++)
		{
			if (m != (int)eText.USE_ITEM_NUMBER_X)
			{
				this.m_Text[m].gameObject.SetActive(true);
			}
		}
		if (this.m_EnableUseItem && data.IsUseMulti)
		{
			for (int n = (int)eText.USE_ITEM_NUMBER_X; n <= (int)eText.USE_ITEM_NUMBER_X; n++)
			{
				this.m_Text[n].gameObject.SetActive(true);
			}
		}
		string explain = data.Description;
		explain = explain.Replace("\\n", "\n");
		string useQuestion = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_QUESTION_USE_ITEM);
		string numberX = "X";
		// The first effect decides whether the gacha-ticket wording replaces the default question.
		ConsumeItemData.eItemEffect itemUsePoint = MenuServerDataMan.GetComponent().GetItemUsePoint(data, 0, true);
		string question = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_QUESTION_USE_ITEM);
		if (itemUsePoint == ConsumeItemData.eItemEffect.PLAY_GACHA)
		{
			question = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_QUESTION_USE_ITEM_GACHA_TICKET);
		}
		// An unusable item shows the reason from GetNotUseReasonText instead of any question.
		if (!this.m_EnableUseItem)
		{
			question = this.GetNotUseReasonText(this.m_ItemID);
		}
		// USE_QUESTION is written twice; the later SetText with question is the one that stays.
		this.m_Text[(int)eText.USE_QUESTION].SetText(useQuestion);
		this.m_Text[(int)eText.USE_ITEM_NAME].SetText(data.Name);
		this.m_Text[(int)eText.USE_ITEM_EXPLAIN].SetText(explain);
		this.m_Text[(int)eText.USE_ITEM_NUMBER_X].SetText(numberX);
		this.m_Text[(int)eText.USE_QUESTION].SetText(question);
		if (this.m_EnableUseItem && data.IsUseMulti)
		{
			for (int numberNo = (int)eNumber.USE_NUM; numberNo <= (int)eNumber.USE_NUM; numberNo++)
			{
				this.m_Number[numberNo].SetVisible(true);
			}
		}
		// Same plate selection as in SetDispBuy, applied to the use window's slots.
		for (int effectNo = 0; effectNo < WindowConfirmItem.ITEM_EFFECT_MAX; effectNo++)
		{
			int spriteNo = (int)eSprite.USE_ITEM_EFFECT_00 + effectNo;
			int textNo = (int)eText.USE_ITEM_EFFECT_00 + effectNo;
			ConsumeItemData.eItemEffect effectUsePoint = MenuServerDataMan.GetComponent().GetItemUsePoint(data, effectNo, false);
			if (effectUsePoint == ConsumeItemData.eItemEffect.NULL)
			{
				this.m_Sprite[spriteNo].gameObject.SetActive(false);
				this.m_Text[textNo].gameObject.SetActive(false);
			}
			else
			{
				int[] effectPlate = new int[]
				{
					0,
					0,
					2,
					3,
					9,
					5,
					6,
					7,
					8,
					4
				};
				int plate = effectPlate[(int)effectUsePoint];
				if (plate == 0 && data.RecoverActionPoint >= 10)
				{
					plate = 1;
				}
				string effectText = "+" + MenuServerDataMan.GetComponent().GetItemPointEffect(data, effectUsePoint);
				if (plate == 1 && data.RecoverActionPoint >= 10)
				{
					effectText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_NAME_FULL);
				}
				this.m_Text[textNo].SetText(effectText);
				this.m_Sprite[spriteNo].ChangeSpriteTexture(this.m_ShopPlateSpriteInit[plate]);
				this.m_Sprite[spriteNo].gameObject.SetActive(true);
				this.m_Text[textNo].gameObject.SetActive(true);
			}
		}
		this.m_WindowCamera.gameObject.SetActive(true);
	}

	/// <summary>
	/// Opens the message window at a fixed spot and size and shows the text for m_Message with the
	/// two confirmation buttons; the caller then sets m_Process to MESSAGE so UpdateInput routes
	/// presses to UpdateInputMessage.
	/// </summary>
	private void SetDispMessage()
	{
		this.m_WindowMessage.SetPosition(480f, 320f, -1f);
		this.m_WindowMessage.SetSize(420f, 260f);
		this.m_WindowMessage.Open(string.Empty, true);
		// Entries follow eMessage order (BUY_GOLD, HAVE_MAX, ONLY_HAVE), since m_Message indexes
		// this array.
		string[] messages = new string[]
		{
			MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_QUESTION_PURCHASE),
			MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_QUESTION_HAVE_COUNT_MAX),
			MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_QUESTION_HAVE_ALREADY)
		};
		this.m_Text[(int)eText.MESSAGE].gameObject.SetActive(true);
		this.m_Text[(int)eText.MESSAGE].SetText(messages[(int)this.m_Message]);
		this.m_Text[(int)eText.MESSAGE].SetAnchor(TextAnchor.MiddleCenter);
		// The text and buttons are placed relative to the message window root they were parented
		// to in Init.
		this.m_Text[(int)eText.MESSAGE].transform.localPosition = new Vector3(0f, 0.2f, -1f);
		this.m_Text[(int)eText.MESSAGE].SetVisible(true);
		this.m_Button[(int)eButton.PURCHASE_NO].gameObject.SetActive(true);
		this.m_Button[(int)eButton.PURCHASE_YES].gameObject.SetActive(true);
		MenuCommon.SetGameObjectPosXY(this.m_Button[(int)eButton.PURCHASE_NO].transform, 0f, 0f);
		MenuCommon.SetGameObjectPosXY(this.m_Button[(int)eButton.PURCHASE_YES].transform, 0f, 0f);
	}

	/// <summary>
	/// Hides every element and the window camera; numbers are hidden through SetVisible rather than
	/// deactivated. Init and UpdateClose call it, so a reopened window starts with nothing shown.
	/// </summary>
	private void ClearDraw()
	{
		for (int i = 0; i < (int)eSprite.MAX; i++)
		{
			this.m_Sprite[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < (int)eButton.MAX; j++)
		{
			this.m_Button[j].gameObject.SetActive(false);
		}
		for (int k = 0; k < (int)eText.MAX; k++)
		{
			this.m_Text[k].gameObject.SetActive(false);
		}
		for (int l = 0; l < (int)eNumber.MAX; l++)
		{
			this.m_Number[l].SetVisible(false);
		}
		this.m_WindowCamera.gameObject.SetActive(false);
	}

	/// <summary>
	/// Checks buttons in a fixed priority: first price kind, second price kind, cancel, decrease,
	/// increase. A press reported by IsButton acts and returns; a button reporting IsDown spends
	/// the input budget so lower buttons ignore this call. A buy press plays a sound and either
	/// records a purchase and closes, or opens a message.
	/// </summary>
	private void UpdateInputSelectBuy()
	{
		for (int i = (int)eButton.BUY_NJS; i <= (int)eButton.BUY_NJS; i++)
		{
			if (this.m_InputEnable)
			{
				if (this.m_Button[i].IsButton())
				{
					this.m_InputEnable = false;
					// The purchase goes ahead only for a real total the player can afford; for
					// example a unit price of 100 with a count of 3 gives 300, and with GameMoney
					// 250 the BUY_GOLD message opens instead. A total of -1 also leads to that
					// message.
					if (this.m_BuyItemNJS >= 0 && MonoSingleton<UserData>.instance.GameMoney >= this.m_BuyItemNJS)
					{
						ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(this.m_ItemID);
						// A one-only item already held gets ONLY_HAVE; a held count at or above
						// CONSUME_ITEM_MAX gets HAVE_MAX.
						if (data.IsOnlyOne && data.HaveNum >= 1)
						{
							this.m_Message = WindowConfirmItem.eMessage.ONLY_HAVE;
							this.SetDispMessage();
							this.m_Process = WindowConfirmItem.eProcess.MESSAGE;
						}
						else if (data.HaveNum < BattleConst.CONSUME_ITEM_MAX)
						{
							this.m_Connect.m_Condition = WindowConfirmItem.eCondition.INPUT_BUTTON;
							this.m_Connect.m_Input = WindowConfirmItem.eInput.BUY_MONEY;
							MenuServerDataMan.ShopItemParam shopItemConsumeItemData = MenuServerDataMan.GetComponent().GetShopItemConsumeItemData(this.m_ItemID);
							// The shop id recorded is the one for this price kind; m_EnoughMoney
							// is true on this path and false on the PURCHASE_YES path in
							// UpdateInputMessage.
							this.m_Connect.m_ShopItemID = shopItemConsumeItemData.m_MoneyShopID;
							this.m_Connect.m_BuyItemNum = this.m_BuyNum;
							this.m_Connect.m_ItemID = this.m_ItemID;
							this.m_Connect.m_EnoughMoney = true;
							Debug.Log(string.Concat(new object[]
							{
								"Buy consume item for money : mode[",
								this.m_Mode,
								"] input[",
								this.m_Connect.m_Input,
								"] item id[",
								this.m_ItemID,
								"] buy num[",
								this.m_BuyNum,
								"] shop item id[",
								shopItemConsumeItemData.m_ID,
								"] enough money[",
								this.m_Connect.m_EnoughMoney,
								"]"
							}));
							this.Close();
						}
						else
						{
							this.m_Message = WindowConfirmItem.eMessage.HAVE_MAX;
							this.SetDispMessage();
							this.m_Process = WindowConfirmItem.eProcess.MESSAGE;
						}
					}
					else
					{
						this.m_Message = WindowConfirmItem.eMessage.BUY_GOLD;
						this.SetDispMessage();
						this.m_Process = WindowConfirmItem.eProcess.MESSAGE;
					}
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					return;
				}
				if (this.m_Button[i].IsDown())
				{
					this.m_InputEnable = false;
					break;
				}
			}
		}
		// Same flow for the second price kind, checked against SpecialMoney and recording
		// m_GoldShopID.
		for (int j = (int)eButton.BUY_NJG; j <= (int)eButton.BUY_NJG; j++)
		{
			if (this.m_InputEnable)
			{
				if (this.m_Button[j].IsButton())
				{
					this.m_InputEnable = false;
					if (this.m_BuyItemNJG >= 0 && MonoSingleton<UserData>.instance.SpecialMoney >= this.m_BuyItemNJG)
					{
						ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(this.m_ItemID);
						if (data.IsOnlyOne && data.HaveNum >= 1)
						{
							this.m_Message = WindowConfirmItem.eMessage.ONLY_HAVE;
							this.SetDispMessage();
							this.m_Process = WindowConfirmItem.eProcess.MESSAGE;
						}
						else if (data.HaveNum < BattleConst.CONSUME_ITEM_MAX)
						{
							this.m_Connect.m_Condition = WindowConfirmItem.eCondition.INPUT_BUTTON;
							this.m_Connect.m_Input = WindowConfirmItem.eInput.BUY_GOLD;
							MenuServerDataMan.ShopItemParam shopItemConsumeItemData = MenuServerDataMan.GetComponent().GetShopItemConsumeItemData(this.m_ItemID);
							this.m_Connect.m_ShopItemID = shopItemConsumeItemData.m_GoldShopID;
							this.m_Connect.m_BuyItemNum = this.m_BuyNum;
							this.m_Connect.m_ItemID = this.m_ItemID;
							this.m_Connect.m_EnoughMoney = true;
							Debug.Log(string.Concat(new object[]
							{
								"Buy consume item for gold : mode[",
								this.m_Mode,
								"] input[",
								this.m_Connect.m_Input,
								"] item id[",
								this.m_ItemID,
								"] buy num[",
								this.m_BuyNum,
								"] shop item id[",
								shopItemConsumeItemData.m_ID,
								"] enough money[",
								this.m_Connect.m_EnoughMoney,
								"]"
							}));
							this.Close();
						}
						else
						{
							this.m_Message = WindowConfirmItem.eMessage.HAVE_MAX;
							this.SetDispMessage();
							this.m_Process = WindowConfirmItem.eProcess.MESSAGE;
						}
					}
					else
					{
						this.m_Message = WindowConfirmItem.eMessage.BUY_GOLD;
						this.SetDispMessage();
						this.m_Process = WindowConfirmItem.eProcess.MESSAGE;
					}
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					return;
				}
				if (this.m_Button[j].IsDown())
				{
					this.m_InputEnable = false;
					break;
				}
			}
		}
		// Cancel records BUY_CANCEL and closes with no further checks.
		for (int k = (int)eButton.BUY_CANCEL; k <= (int)eButton.BUY_CANCEL; k++)
		{
			if (this.m_InputEnable)
			{
				if (this.m_Button[k].IsButton())
				{
					this.m_InputEnable = false;
					this.m_Connect.m_Condition = WindowConfirmItem.eCondition.INPUT_BUTTON;
					this.m_Connect.m_Input = WindowConfirmItem.eInput.BUY_CANCEL;
					this.Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				if (this.m_Button[k].IsDown())
				{
					this.m_InputEnable = false;
					break;
				}
			}
		}
		for (int l = (int)eButton.BUY_SELECT_NUM_L; l <= (int)eButton.BUY_SELECT_NUM_L; l++)
		{
			// Decrease reacts only while the count is 2 or more, so the count cannot fall below 1
			// here.
			if (this.m_InputEnable && this.m_Button[l].IsRepeat() && this.m_BuyNum >= 2)
			{
				this.m_InputEnable = false;
				this.AddBuyItemNum(-1);
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				break;
			}
		}
		for (int m = (int)eButton.BUY_SELECT_NUM_R; m <= (int)eButton.BUY_SELECT_NUM_R; m++)
		{
			if (this.m_InputEnable && this.m_Button[m].IsRepeat())
			{
				ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(this.m_ItemID);
				// Increase reacts only while held plus selected is below the limit: 1 for a
				// one-only item, CONSUME_ITEM_MAX otherwise; AddBuyItemNum enforces the same
				// bounds.
				if (data.IsOnlyOne)
				{
					if (this.m_BuyNum + this.m_ItemHaveNum < 1)
					{
						this.m_InputEnable = false;
						this.AddBuyItemNum(1);
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						break;
					}
				}
				else if (this.m_BuyNum + this.m_ItemHaveNum < BattleConst.CONSUME_ITEM_MAX)
				{
					this.m_InputEnable = false;
					this.AddBuyItemNum(1);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Same priority scheme for the use window: no, yes, sell, decrease, increase. No and yes close
	/// the window; sell records its input without closing, leaving the window in SELECT_USE for the
	/// owner to handle.
	/// </summary>
	private void UpdateInputSelectUse()
	{
		for (int i = (int)eButton.USE_NO; i <= (int)eButton.USE_NO; i++)
		{
			if (this.m_InputEnable)
			{
				if (this.m_Button[i].IsButton())
				{
					this.m_InputEnable = false;
					this.m_Connect.m_Condition = WindowConfirmItem.eCondition.INPUT_BUTTON;
					this.m_Connect.m_Input = WindowConfirmItem.eInput.USE_NO;
					this.Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				if (this.m_Button[i].IsDown())
				{
					this.m_InputEnable = false;
					break;
				}
			}
		}
		for (int j = (int)eButton.USE_YES; j <= (int)eButton.USE_YES; j++)
		{
			if (this.m_InputEnable)
			{
				if (this.m_Button[j].IsButton())
				{
					this.m_InputEnable = false;
					this.m_Connect.m_Condition = WindowConfirmItem.eCondition.INPUT_BUTTON;
					this.m_Connect.m_Input = WindowConfirmItem.eInput.USE_YES;
					MenuServerDataMan.ShopItemParam shopItemConsumeItemData = MenuServerDataMan.GetComponent().GetShopItemConsumeItemData(this.m_ItemID);
					// Items without a shop entry are recorded with shop id 0.
					this.m_Connect.m_ShopItemID = ((shopItemConsumeItemData != null) ? shopItemConsumeItemData.m_ID : 0);
					this.m_Connect.m_ItemID = this.m_ItemID;
					this.m_Connect.m_UseItemNum = this.m_UseNum;
					Debug.Log(string.Concat(new object[]
					{
						"Use consume item : mode[",
						this.m_Mode,
						"] input[",
						this.m_Connect.m_Input,
						"] item id[",
						this.m_ItemID,
						"] shop item id[",
						this.m_Connect.m_ShopItemID,
						"] use num[",
						this.m_Connect.m_UseItemNum,
						"]"
					}));
					this.Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					return;
				}
				if (this.m_Button[j].IsDown())
				{
					this.m_InputEnable = false;
					break;
				}
			}
		}
		// The sell button is checked only under the same flags that showed it in SetDispUse.
		if (this.m_EnableSell && this.m_EnableSellItem)
		{
			for (int k = (int)eButton.USE_SELL; k <= (int)eButton.USE_SELL; k++)
			{
				if (this.m_InputEnable)
				{
					if (this.m_Button[k].IsButton())
					{
						this.m_InputEnable = false;
						this.m_Connect.m_Condition = WindowConfirmItem.eCondition.INPUT_BUTTON;
						this.m_Connect.m_Input = WindowConfirmItem.eInput.USE_SELL;
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						return;
					}
					if (this.m_Button[k].IsDown())
					{
						this.m_InputEnable = false;
						break;
					}
				}
			}
		}
		for (int l = (int)eButton.USE_SELECT_NUM_L; l <= (int)eButton.USE_SELECT_NUM_L; l++)
		{
			if (this.m_InputEnable && this.m_Button[l].IsRepeat() && this.m_UseNum >= 2)
			{
				this.m_InputEnable = false;
				this.AddUseItemNum(-1);
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				break;
			}
		}
		for (int m = (int)eButton.USE_SELECT_NUM_R; m <= (int)eButton.USE_SELECT_NUM_R; m++)
		{
			// Increase is bounded here by the held count; AddUseItemNum then clamps further to the
			// largest count the check accepts.
			if (this.m_InputEnable && this.m_Button[m].IsRepeat() && this.m_UseNum < this.m_ItemHaveNum)
			{
				this.m_InputEnable = false;
				this.AddUseItemNum(1);
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				break;
			}
		}
	}

	/// <summary>
	/// Works in two phases. While the message window is open, its no and yes buttons close it and
	/// store the choice in m_YesFlag; once it reports closed, the choice becomes a ConnectData
	/// result and the state leaves MESSAGE, so that phase runs once. While the window is neither
	/// open nor closed, nothing happens.
	/// </summary>
	private void UpdateInputMessage()
	{
		if (this.m_WindowMessage.IsOpen())
		{
			for (int i = (int)eButton.PURCHASE_NO; i <= (int)eButton.PURCHASE_NO; i++)
			{
				if (this.m_InputEnable)
				{
					if (this.m_Button[i].IsButton())
					{
						this.m_InputEnable = false;
						this.m_WindowMessage.Close(true);
						this.m_YesFlag = false;
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						return;
					}
					if (this.m_Button[i].IsDown())
					{
						this.m_InputEnable = false;
						break;
					}
				}
			}
			for (int j = (int)eButton.PURCHASE_YES; j <= (int)eButton.PURCHASE_YES; j++)
			{
				if (this.m_InputEnable)
				{
					if (this.m_Button[j].IsButton())
					{
						this.m_InputEnable = false;
						this.m_WindowMessage.Close(true);
						this.m_YesFlag = true;
						// For HAVE_MAX the closing clip starts now, alongside the message window's
						// own closing.
						if (this.m_Message == WindowConfirmItem.eMessage.HAVE_MAX)
						{
							this.CloseAnimation();
						}
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
						return;
					}
					if (this.m_Button[j].IsDown())
					{
						this.m_InputEnable = false;
						break;
					}
				}
			}
		}
		else if (this.m_WindowMessage.IsClose())
		{
			// Hides the message text and buttons; the message window itself was already closed by
			// the button press.
			this.m_Text[(int)eText.MESSAGE].SetVisible(false);
			this.m_Button[(int)eButton.PURCHASE_NO].gameObject.SetActive(false);
			this.m_Button[(int)eButton.PURCHASE_YES].gameObject.SetActive(false);
			// After a BUY_GOLD refusal the window stays up and returns to the select state; a yes
			// is passed on as PURCHASE_YES with the count and m_EnoughMoney false.
			if (this.m_Message == WindowConfirmItem.eMessage.BUY_GOLD)
			{
				if (!this.m_YesFlag)
				{
					this.m_Connect.m_Condition = WindowConfirmItem.eCondition.INPUT_BUTTON;
					this.m_Connect.m_Input = WindowConfirmItem.eInput.PURCHASE_NO;
				}
				else
				{
					this.m_Connect.m_Condition = WindowConfirmItem.eCondition.INPUT_BUTTON;
					this.m_Connect.m_Input = WindowConfirmItem.eInput.PURCHASE_YES;
					this.m_Connect.m_BuyItemNum = this.m_BuyNum;
					this.m_Connect.m_EnoughMoney = false;
				}
				switch (this.m_Mode)
				{
				case WindowConfirmItem.eMode.BUY:
					this.m_Process = WindowConfirmItem.eProcess.SELECT_BUY;
					break;
				case WindowConfirmItem.eMode.USE:
					this.m_Process = WindowConfirmItem.eProcess.SELECT_USE;
					break;
				}
			}
			else if (this.m_Message == WindowConfirmItem.eMessage.HAVE_MAX || this.m_Message == WindowConfirmItem.eMessage.ONLY_HAVE)
			{
				// These two messages are opened only from buy mode, so both answers return to
				// SELECT_BUY.
				if (!this.m_YesFlag)
				{
					this.m_Connect.m_Condition = WindowConfirmItem.eCondition.INPUT_BUTTON;
					this.m_Connect.m_Input = WindowConfirmItem.eInput.PURCHASE_NO;
					this.m_Process = WindowConfirmItem.eProcess.SELECT_BUY;
				}
				else
				{
					// A yes records USE_YES with the item and shop id; m_UseItemNum is not written
					// on this path, so it keeps its previous value.
					this.m_Connect.m_Condition = WindowConfirmItem.eCondition.INPUT_BUTTON;
					this.m_Connect.m_Input = WindowConfirmItem.eInput.USE_YES;
					MenuServerDataMan.ShopItemParam shopItemConsumeItemData = MenuServerDataMan.GetComponent().GetShopItemConsumeItemData(this.m_ItemID);
					this.m_Connect.m_ShopItemID = shopItemConsumeItemData.m_ID;
					this.m_Connect.m_ItemID = this.m_ItemID;
					Debug.Log(string.Concat(new object[]
					{
						"Message Use consume item : mode[",
						this.m_Mode,
						"] input[",
						this.m_Connect.m_Input,
						"] item id[",
						this.m_ItemID,
						"] shop item id[",
						shopItemConsumeItemData.m_ID,
						"]"
					}));
					// m_Process goes back to SELECT_BUY first because Close accepts only a select
					// state; for HAVE_MAX the clip is already running and CloseAnimation's guard
					// keeps it from restarting.
					this.m_Process = WindowConfirmItem.eProcess.SELECT_BUY;
					this.Close();
				}
			}
		}
	}

	/// <summary>
	/// Plays clip 3 on the current mode's center sprite once; later calls do nothing until
	/// m_WindowCond leaves CLOSE, which UpdateClose and Open do. It leaves m_Process unchanged.
	/// </summary>
	public void CloseAnimation()
	{
		if (this.m_WindowCond == WindowConfirmItem.eProcess.CLOSE)
		{
			return;
		}
		int centerSprite = 0;
		if (this.m_Mode == WindowConfirmItem.eMode.BUY)
		{
			centerSprite = (int)eSprite.BUY_WINDOW_CENTER;
		}
		else if (this.m_Mode == WindowConfirmItem.eMode.USE)
		{
			centerSprite = (int)eSprite.USE_WINDOW_CENTER;
		}
		this.m_Sprite[centerSprite].AnimPlay(3, -1);
		this.m_Sprite[centerSprite].AnimSample();
		this.m_WindowCond = WindowConfirmItem.eProcess.CLOSE;
	}

	/// <summary>
	/// Returns why an item cannot be used. It walks the item's effects in order, stopping at
	/// EffectNum or the first NULL effect, and answers for the first effect that fails
	/// CheckUseConsumeItemEffect. If none fails, the generic not-usable text is returned.
	/// </summary>
	public string GetNotUseReasonText(int itemID)
	{
		string text = string.Empty;
		ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(itemID);
		for (int i = 0; i < data.EffectNum; i++)
		{
			ConsumeItemData.eItemEffect itemUsePoint = MenuServerDataMan.GetComponent().GetItemUsePoint(data, i, true);
			if (itemUsePoint == ConsumeItemData.eItemEffect.NULL)
			{
				break;
			}
			bool tagFlag = false;
			if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
			{
				tagFlag = true;
			}
			if (!MenuServerDataMan.GetComponent().CheckUseConsumeItemEffect(itemUsePoint, 0, tagFlag))
			{
				// Indexed directly by the effect's numeric value, so entries must follow the
				// effect values: entry 0 is empty, 10 to 18 share one text, and there are 28
				// entries in all.
				string[] reasonTexts = new string[]
				{
					string.Empty,
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_FIGHTING_SPIRIT_MAX),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_STAMINA_MAX),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_GUTS_MAX),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_CONDITION_MAX),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_LASTING_POINT_NECK_MAX),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_LASTING_POINT_ARM_MAX),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_LASTING_POINT_WAIST_MAX),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_LASTING_POINT_LEG_MAX),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_INJURY),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_COUNT_UP_SKILL),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_COUNT_UP_SKILL),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_COUNT_UP_SKILL),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_COUNT_UP_SKILL),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_COUNT_UP_SKILL),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_COUNT_UP_SKILL),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_COUNT_UP_SKILL),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_COUNT_UP_SKILL),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_COUNT_UP_SKILL),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_FORM_JR_HEAVY_ALREADY),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_FORM_HEAVY_ALREADY),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_FORM_SUPER_HEAVY_ALREADY),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_FORM_SUMO_ALREADY),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_FORM_MACHO_ALREADY),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_STYLE_STRONG),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_STYLE_SUBMISSION),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_STYLE_POWER),
					MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_STYLE_STRIKE)
				};
				// These effects get their own texts instead of a table entry; the skill range
				// covers every effect from DISCIPLINE_USE_SKILL_ALL to DISCIPLINE_USE_SKILL_LV5.
				if (itemUsePoint == ConsumeItemData.eItemEffect.PLAY_GACHA)
				{
					text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_PLAY_GACHA);
				}
				else if (itemUsePoint == ConsumeItemData.eItemEffect.CHANGE_WALLPAPER)
				{
					text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_WALL_ALREADY);
				}
				else if (ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_ALL <= itemUsePoint && itemUsePoint <= ConsumeItemData.eItemEffect.DISCIPLINE_USE_SKILL_LV5)
				{
					text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_POWER_UP_SKILL);
				}
				else if (itemUsePoint == ConsumeItemData.eItemEffect.TAG_BONUS_SELECT)
				{
					text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_NOT_COUNT_HAVE);
				}
				else if (itemUsePoint == ConsumeItemData.eItemEffect.RECOVER_EVENT_ACTION_POINT)
				{
					text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_EVENT_ACTION_POINT_MAX);
				}
				else
				{
					text += reasonTexts[(int)itemUsePoint];
				}
				return text;
			}
		}
		text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_NOT_USE_ITEM);
		return text;
	}

	/// <summary>
	/// Applies a count change, clamps it, and refreshes the arrows, totals, price texts, count mark
	/// and number; Open calls it with 0 to clamp and draw the first state. The count is raised to
	/// at least 1, then capped so held plus bought stays within the limit: 1 for one-only items,
	/// CONSUME_ITEM_MAX otherwise.
	/// </summary>
	private void AddBuyItemNum(int add = 0)
	{
		this.m_EnableLeft = true;
		this.m_EnableRight = true;
		this.m_BuyNum += add;
		ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(this.m_ItemID);
		if (this.m_BuyNum <= 1)
		{
			this.m_BuyNum = 1;
			this.m_EnableLeft = false;
		}
		if (data.IsOnlyOne)
		{
			// For a one-only item held 0 times the count stays 1; held once, it becomes 0 and the
			// increase arrow turns off.
			if (this.m_BuyNum + this.m_ItemHaveNum >= 1)
			{
				this.m_BuyNum = 1 - this.m_ItemHaveNum;
				this.m_EnableRight = false;
			}
		}
		else if (this.m_BuyNum + this.m_ItemHaveNum >= BattleConst.CONSUME_ITEM_MAX)
		{
			// For example, holding CONSUME_ITEM_MAX minus 2 with a count of 5 leaves a count of 2;
			// holding exactly the limit leaves 0.
			this.m_BuyNum = BattleConst.CONSUME_ITEM_MAX - this.m_ItemHaveNum;
			this.m_EnableRight = false;
		}
		// Totals follow the count, and a -1 unit price keeps its total at -1 so that price kind
		// stays unavailable.
		this.m_BuyItemNJS = ((this.m_ItemNJS >= 0) ? (this.m_ItemNJS * this.m_BuyNum) : -1);
		this.m_BuyItemNJG = ((this.m_ItemNJG >= 0) ? (this.m_ItemNJG * this.m_BuyNum) : -1);
		this.m_Button[(int)eButton.BUY_SELECT_NUM_L].SetVisible(this.m_EnableLeft);
		this.m_Button[(int)eButton.BUY_SELECT_NUM_R].SetVisible(this.m_EnableRight);
		string priceNJS = "----";
		string priceNJG = "----";
		if (this.m_BuyItemNJS >= 0)
		{
			// A total the player cannot afford is wrapped in a red rich-text color tag.
			priceNJS = ((MonoSingleton<UserData>.instance.GameMoney >= this.m_BuyItemNJS) ? this.m_BuyItemNJS.ToString() : ("<color=#ff2222ff>" + this.m_BuyItemNJS + "</color>"));
		}
		if (this.m_BuyItemNJG >= 0)
		{
			priceNJG = ((MonoSingleton<UserData>.instance.SpecialMoney >= this.m_BuyItemNJG) ? this.m_BuyItemNJG.ToString() : ("<color=#ff2222ff>" + this.m_BuyItemNJG + "</color>"));
		}
		this.m_Text[(int)eText.BUY_PRICE_NJS].SetText(priceNJS);
		this.m_Text[(int)eText.BUY_PRICE_NJG].SetText(priceNJG);
		// A count of 0 means nothing more can be held: the count mark moves to the NUMBER_MAX spot
		// and shows the limit notice in red, and the number is hidden.
		bool haveCountMax = (this.m_BuyNum == 0) ? true : false;
		if (haveCountMax)
		{
			string notice = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCI_NOTICE_HAVE_COUNT_MAX);
			this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].transform.localPosition = new Vector3(this.m_FontPos[(int)eFontKind.NUMBER_MAX].x, this.m_FontPos[(int)eFontKind.NUMBER_MAX].y, this.m_FontPos[(int)eFontKind.NUMBER_MAX].z);
			this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].SetText(notice);
			this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].SetColor(Color.red.r, Color.red.g, Color.red.b, 1f);
		}
		else
		{
			this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].transform.localPosition = new Vector3(this.m_FontPos[(int)eFontKind.PIECE].x, this.m_FontPos[(int)eFontKind.PIECE].y, this.m_FontPos[(int)eFontKind.PIECE].z);
			this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].SetText("X");
			this.m_Text[(int)eText.BUY_ITEM_NUMBER_X].SetColor(Color.yellow.r, Color.yellow.g, Color.yellow.b, 1f);
		}
		this.m_Number[(int)eNumber.BUY_NUM].ChangeDisp(this.m_BuyNum);
		this.m_Number[(int)eNumber.BUY_NUM].SetVisible(haveCountMax ? false : true);
	}

	/// <summary>
	/// Applies a count change for use mode and refreshes the arrows, effect texts and number. Items
	/// that are not multi-use, or are one-only, are fixed at 1 with both arrows off and return
	/// before any display is touched.
	/// </summary>
	private void AddUseItemNum(int add = 0)
	{
		ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(this.m_ItemID);
		if (!data.IsUseMulti)
		{
			this.m_EnableLeft = false;
			this.m_EnableRight = false;
			this.m_UseNum = 1;
			return;
		}
		if (data.IsOnlyOne)
		{
			this.m_EnableLeft = false;
			this.m_EnableRight = false;
			this.m_UseNum = 1;
			return;
		}
		this.m_EnableLeft = true;
		this.m_EnableRight = true;
		this.m_UseNum += add;
		bool tagFlag = false;
		if (MonoSingleton<UserData>.instance.GameMatchMode == UserData.eMatch.TAG)
		{
			tagFlag = true;
		}
		// haveUseNum divides the held count by OnceNum, treated as at least 1. For example,
		// holding 7 with OnceNum 2 allows up to 3 tries; if the check accepts 1 and 2 but refuses
		// 3, useMax is 2.
		int onceNum = (data.OnceNum <= 1) ? 1 : data.OnceNum;
		int useMax = 0;
		int haveUseNum = this.m_ItemHaveNum / onceNum;
		// Probes counts from 1 upward and stops at the first refusal, so useMax is the largest
		// count for which every smaller count also passed.
		for (int i = 0; i < haveUseNum; i++)
		{
			int tryNum = i + 1;
			if (!MenuServerDataMan.GetComponent().CheckUseConsumeItemMulti(this.m_ItemID, false, tryNum, tagFlag))
			{
				break;
			}
			useMax = tryNum;
		}
		if (this.m_UseNum <= 1)
		{
			this.m_UseNum = 1;
			this.m_EnableLeft = false;
		}
		// This cap runs after the minimum-1 clamp. If even one use fails the check, useMax is 0 and
		// m_UseNum ends at 0.
		if (this.m_UseNum >= useMax)
		{
			this.m_UseNum = useMax;
			this.m_EnableRight = false;
		}
		this.m_Button[(int)eButton.USE_SELECT_NUM_L].SetVisible(this.m_EnableLeft);
		this.m_Button[(int)eButton.USE_SELECT_NUM_R].SetVisible(this.m_EnableRight);
		for (int j = 0; j < WindowConfirmItem.ITEM_EFFECT_MAX; j++)
		{
			int textNo = (int)eText.USE_ITEM_EFFECT_00 + j;
			ConsumeItemData.eItemEffect itemUsePoint = MenuServerDataMan.GetComponent().GetItemUsePoint(data, j, false);
			if (itemUsePoint != ConsumeItemData.eItemEffect.NULL)
			{
				int itemPointEffect = MenuServerDataMan.GetComponent().GetItemPointEffect(data, itemUsePoint);
				// Effect texts show the per-use amount times the count, with a count of 0 treated
				// as 1; for example 30 with a count of 2 gives "+60".
				int effectValue = itemPointEffect * ((this.m_UseNum <= 0) ? 1 : this.m_UseNum);
				this.m_Text[textNo].SetText("+" + effectValue);
			}
		}
		this.m_Number[(int)eNumber.USE_NUM].ChangeDisp(this.m_UseNum);
	}

	/// <summary>
	/// Kind of result in ConnectData; the handlers here set only INPUT_BUTTON, and NULL after Clear
	/// means no decision in this call.
	/// </summary>
	public enum eCondition
	{
		CHANGE_PROCESS,
		INPUT_BUTTON,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Which decision the owner should act on, left in ConnectData.m_Input; it persists across
	/// calls, so m_Condition must be checked first.
	/// </summary>
	public enum eInput
	{
		BUY_MONEY,
		BUY_GOLD,
		BUY_CANCEL,
		USE_NO,
		USE_YES,
		USE_SELL,
		PURCHASE_NO,
		PURCHASE_YES,
		MAX,
		NULL = -1,
		BUY_DIAMOND = BUY_MONEY,	// アイテム選択タブでの呼び名
	}

	/// <summary>
	/// Result record shared with the owner. Clear resets the per-call fields (enable, process,
	/// condition); the input kind and payload fields change only when a handler sets them.
	/// </summary>
	public class ConnectData
	{
		public bool m_InputEnable;

		public WindowConfirmItem.eProcess m_Process;

		public WindowConfirmItem.eCondition m_Condition;

		public WindowConfirmItem.eInput m_Input;

		public int m_ItemID;

		public int m_ShopItemID;

		public int m_BuyItemNum;

		public bool m_EnoughMoney;

		public int m_UseItemNum;

		public ConnectData()
		{
			this.Clear();
			this.m_Input = WindowConfirmItem.eInput.NULL;
			this.m_ItemID = 0;
			this.m_ShopItemID = 0;
			this.m_BuyItemNum = 0;
			this.m_EnoughMoney = false;
			// The use count starts at 1; every other payload field starts at 0 or false.
			this.m_UseItemNum = 1;
		}

		public void Clear()
		{
			this.m_InputEnable = false;
			this.m_Process = WindowConfirmItem.eProcess.NULL;
			this.m_Condition = WindowConfirmItem.eCondition.NULL;
		}

		public void Set(bool input, WindowConfirmItem.eProcess proc)
		{
			this.m_InputEnable = input;
			this.m_Process = proc;
		}
	}

	/// <summary>
	/// Order matters: the layout table in Init follows it, and SetDispBuy and SetDispUse activate
	/// buttons by index ranges such as BUY_NJS to BUY_SELECT_NUM_R.
	/// </summary>
	private enum eButton
	{
		BUY_NJS,
		BUY_NJG,
		BUY_CANCEL,
		BUY_SELECT_NUM_L,
		BUY_SELECT_NUM_R,
		USE_NO,
		USE_YES,
		USE_SELL,
		USE_SELECT_NUM_L,
		USE_SELECT_NUM_R,
		PURCHASE_NO,
		PURCHASE_YES,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Indices into m_FontPos.
	/// </summary>
	private enum eFontKind
	{
		PIECE,
		NUMBER_MAX,
		MAX
	}

	private enum eItemIcon
	{
		ICON_01,
		ICON_02,
		ICON_03,
		ICON_04,
		ICON_05,
		ICON_06,
		ICON_07,
		ICON_08,
		ICON_09,
		ICON_10,
		ICON_MAX,
		ICON_S_01 = 10,
		ICON_S_02,
		ICON_S_03,
		ICON_S_04,
		ICON_S_05,
		ICON_S_06,
		ICON_S_07,
		ICON_S_08,
		ICON_S_09,
		ICON_S_10,
		ICON_S_MAX = 10,
		COIN_A = 20,
		COIN_B,
		COIN_MAX = 2,
		MAX = 22
	}

	/// <summary>
	/// Its first 22 values match eSprite so sprite and layout indices coincide; the two NUMBER
	/// entries anchor the count displays. START shares 0 with BUY_WINDOW_TOP.
	/// </summary>
	private enum eLayout
	{
		START,
		BUY_WINDOW_TOP = 0,
		BUY_WINDOW_CENTER,
		BUY_WINDOW_BOTTOM,
		BUY_ITEM_ICON,
		BUY_PRICE_KIND_NJS,
		BUY_PRICE_KIND_NJG,
		BUY_ITEM_EFFECT_00,
		BUY_ITEM_EFFECT_01,
		BUY_ITEM_EFFECT_02,
		BUY_ITEM_EFFECT_03,
		BUY_ITEM_EFFECT_04,
		BUY_ITEM_EFFECT_05,
		USE_WINDOW_TOP,
		USE_WINDOW_CENTER,
		USE_WINDOW_BOTTOM,
		USE_ITEM_ICON,
		USE_ITEM_EFFECT_00,
		USE_ITEM_EFFECT_01,
		USE_ITEM_EFFECT_02,
		USE_ITEM_EFFECT_03,
		USE_ITEM_EFFECT_04,
		USE_ITEM_EFFECT_05,
		NUMBER_BUY_NUM,
		NUMBER_USE_NUM,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Indexes the message array in SetDispMessage, so its order must match that array.
	/// </summary>
	private enum eMessage
	{
		BUY_GOLD,
		HAVE_MAX,
		ONLY_HAVE,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Only BUY and USE are handled by the mode switches.
	/// </summary>
	public enum eMode
	{
		BUY,
		USE,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Indices into m_Number and m_NumberSpriteLayout.
	/// </summary>
	private enum eNumber
	{
		BUY_NUM,
		USE_NUM,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// States of m_Process; m_WindowCond reuses WAIT, OPEN and CLOSE as a separate visual marker.
	/// </summary>
	public enum eProcess
	{
		WAIT,
		OPEN,
		SELECT_BUY,
		SELECT_USE,
		MESSAGE,
		CLOSE,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Buy sprites are 0 to 11 and use sprites 12 to 21; SetDispBuy and SetDispUse activate them as
	/// these blocks.
	/// </summary>
	private enum eSprite
	{
		BUY_WINDOW_TOP,
		BUY_WINDOW_CENTER,
		BUY_WINDOW_BOTTOM,
		BUY_ITEM_ICON,
		BUY_PRICE_KIND_NJS,
		BUY_PRICE_KIND_NJG,
		BUY_ITEM_EFFECT_00,
		BUY_ITEM_EFFECT_01,
		BUY_ITEM_EFFECT_02,
		BUY_ITEM_EFFECT_03,
		BUY_ITEM_EFFECT_04,
		BUY_ITEM_EFFECT_05,
		USE_WINDOW_TOP,
		USE_WINDOW_CENTER,
		USE_WINDOW_BOTTOM,
		USE_ITEM_ICON,
		USE_ITEM_EFFECT_00,
		USE_ITEM_EFFECT_01,
		USE_ITEM_EFFECT_02,
		USE_ITEM_EFFECT_03,
		USE_ITEM_EFFECT_04,
		USE_ITEM_EFFECT_05,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Index ranges decide parenting in Init: 0 to 11 buy, 12 to 21 use, MESSAGE last; the order
	/// must also match textPos.
	/// </summary>
	private enum eText
	{
		BUY_QUESTION,
		BUY_ITEM_NAME,
		BUY_ITEM_EXPLAIN,
		BUY_PRICE_NJS,
		BUY_PRICE_NJG,
		BUY_ITEM_NUMBER_X,
		BUY_ITEM_EFFECT_00,
		BUY_ITEM_EFFECT_01,
		BUY_ITEM_EFFECT_02,
		BUY_ITEM_EFFECT_03,
		BUY_ITEM_EFFECT_04,
		BUY_ITEM_EFFECT_05,
		USE_QUESTION,
		USE_ITEM_NAME,
		USE_ITEM_EXPLAIN,
		USE_ITEM_NUMBER_X,
		USE_ITEM_EFFECT_00,
		USE_ITEM_EFFECT_01,
		USE_ITEM_EFFECT_02,
		USE_ITEM_EFFECT_03,
		USE_ITEM_EFFECT_04,
		USE_ITEM_EFFECT_05,
		MESSAGE,
		MAX,
		NULL = -1
	}
}
