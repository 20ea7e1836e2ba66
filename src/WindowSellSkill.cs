/*
 * Drives a modal window for selling copies of one skill for NJS. Init builds the sprites, buttons,
 * texts, number displays, icons, confirmation window and camera once, and Open then loads the
 * skill's owned count and sale price and shows the selection view. Update only waits for the open
 * and close animations, while the owner calls UpdateInput to handle buttons and then reads
 * GetConnectData for the outcome. In SELECT the arrows step the sale count between 1 and the owned
 * count, and OK opens a yes/no confirmation in MESSAGE. A confirmed yes records SELL_OK with the
 * skill ID and count; the close button records SELL_CANCEL and plays the closing animation, after
 * which everything is hidden and the window returns to WAIT.
 */
using System;
using UnityEngine;

public class WindowSellSkill : MonoBehaviour
{
	/// <summary>
	/// Outcome record handed to the owner after each UpdateInput call. Clear runs at the start of
	/// every call and resets only the flag, process and condition, so m_Input, m_SkillID and
	/// m_SkillNum keep their last values; read them only in the call where m_Condition is
	/// INPUT_BUTTON.
	/// </summary>
	public class ConnectData
	{
		public bool m_InputEnable;

		public eProcess m_Process;

		public eCondition m_Condition;

		public eInput m_Input;

		public int m_SkillID;

		public int m_SkillNum;

		public ConnectData()
		{
			Clear();
			m_Input = eInput.NULL;
			m_SkillID = 0;
			m_SkillNum = 0;
		}

		public void Clear()
		{
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
		}

		/// <summary>
		/// Called at the end of UpdateInput, after the handlers run, so m_Process already shows any
		/// change made in that call, such as MESSAGE after OK or CLOSE after cancel.
		/// </summary>
		public void Set(bool input, eProcess proc)
		{
			m_InputEnable = input;
			m_Process = proc;
		}
	}

	/// <summary>
	/// Indices into m_Button, in the order Init creates them. The first four are parented to the
	/// center sprite, and the two CONFIRM buttons to the message window root.
	/// </summary>
	private enum eButton
	{
		SELL_CLOSE = 0,
		SELL_OK = 1,
		SELECT_SELL_NUM_L = 2,
		SELECT_SELL_NUM_R = 3,
		CONFIRM_NO = 4,
		CONFIRM_YES = 5,
		MAX = 6,
		NULL = -1
	}

	public enum eCondition
	{
		CHANGE_PROCESS = 0,
		INPUT_BUTTON = 1,
		MAX = 2,
		NULL = -1
	}

	private enum eIcon
	{
		PARAM_CHANGE_ARROW = 0,
		SKILL_ATTRIBUTE = 1,
		MAX = 2,
		NULL = -1
	}

	/// <summary>
	/// SELL_OK is written when the confirmation is answered yes, and SELL_CANCEL when the close
	/// button is pressed.
	/// </summary>
	public enum eInput
	{
		SELL_OK = 0,
		SELL_CANCEL = 1,
		MAX = 2,
		NULL = -1,
		// The skill tab names the confirmed sale by what it does.
		SELL_EXEC = SELL_OK,
	}

	/// <summary>
	/// Indices into m_SpriteInit. START and SELL_WINDOW_TOP share 0, so entries 0-5 are the six
	/// sprites, 6-8 the numbers and 9-10 the icons. Init uses these offsets as literals (i + 0, 6 +
	/// l, 9 + icon), so a reorder here must be matched there.
	/// </summary>
	private enum eLayout
	{
		START = 0,
		SELL_WINDOW_TOP = 0,
		SELL_WINDOW_CENTER = 1,
		SELL_WINDOW_BOTTOM = 2,
		SELL_COIN_NJS_BEFORE = 3,
		SELL_COIN_NJS_AFTER = 4,
		SELL_SKILL_PHOTO = 5,
		NUMBER_SELL_NUM = 6,
		NUMBER_NJS_BEFORE = 7,
		NUMBER_NJS_AFTER = 8,
		ICON_PARAM_CHANGE_ARROW = 9,
		ICON_SKILL_ATTRIBUTE = 10,
		MAX = 11,
		NULL = -1
	}

	private enum eNumber
	{
		SELL_NUM = 0,
		NJS_BEFORE = 1,
		NJS_AFTER = 2,
		MAX = 3,
		NULL = -1
	}

	public enum eProcess
	{
		WAIT = 0,
		OPEN = 1,
		SELECT = 2,
		MESSAGE = 3,
		CLOSE = 4,
		MAX = 5,
		NULL = -1
	}

	private enum eSprite
	{
		SELL_WINDOW_TOP = 0,
		SELL_WINDOW_CENTER = 1,
		SELL_WINDOW_BOTTOM = 2,
		SELL_COIN_NJS_BEFORE = 3,
		SELL_COIN_NJS_AFTER = 4,
		SELL_SKILL_PHOTO = 5,
		MAX = 6,
		NULL = -1
	}

	/// <summary>
	/// COMMON_LAST_INDEX shares 5 with SELL_SKILL_USE. Texts up to it belong to the sell view and
	/// are parented to the center sprite in Init; the two after it belong to the confirmation
	/// window.
	/// </summary>
	private enum eText
	{
		SELL_QUESTION = 0,
		SELL_SKILL_NAME = 1,
		SELL_SKILL_LEVEL = 2,
		SELL_SKILL_DAMAGE = 3,
		SELL_SKILL_DISCIPLINE = 4,
		SELL_SKILL_USE = 5,
		COMMON_LAST_INDEX = 5,
		CONFIRM_QUESTION = 6,
		CONFIRM_MESSAGE = 7,
		MAX = 8,
		NULL = -1
	}

	[SerializeField]
	private TextAsset m_SpriteLayout;

	[SerializeField]
	private TextAsset m_BtnSpriteLayout;

	/// <summary>
	/// Sized to match eNumber: one layout per number display.
	/// </summary>
	[SerializeField]
	private TextAsset[] m_NumberSpriteLayout = new TextAsset[3];

	/// <summary>
	/// Sized to match eIcon: one layout per icon.
	/// </summary>
	[SerializeField]
	private TextAsset[] m_IconSpriteLayout = new TextAsset[2];

	[SerializeField]
	private GameObject m_WindowCommonPrefab;

	[SerializeField]
	private GameObject m_WindowCamera4Prefab;

	private GameObject m_Gui;

	private GameObject m_Btn;

	private GameSpriteMan.SpriteInit[] m_SpriteInit;

	private GameSprite2D[] m_Sprite;

	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;

	private GameButton[] m_Button;

	private GameFont[] m_Text;

	private IconBase[] m_Icon;

	private NumberBase[] m_Number;

	private WindowCommon m_WindowMessage;

	private Camera m_WindowCamera;

	private int m_SkillID;

	/// <summary>
	/// Taken from BaseAddCount and used as the upper bound of m_SkillSellNum.
	/// </summary>
	private int m_SkillHaveNum;

	private int m_SkillSellNum;

	private int m_SkillSellPrice;

	private int m_SkillDefaultUseNum;

	private int m_SkillItemAddUseNum;

	/// <summary>
	/// Money read from UserData when Open runs; m_AfterNJS is this plus price times sell count.
	/// </summary>
	private int m_BeforeNJS;

	private int m_AfterNJS;

	/// <summary>
	/// Consumed within one UpdateInput call: once a button acts or is pressed, the flag goes false
	/// and the buttons checked after it are skipped. Its final value decides UpdateInput's return.
	/// </summary>
	private bool m_InputEnable;

	private bool m_DisableInput;

	/// <summary>
	/// Set when a confirmation button is chosen and read only once the message window reports
	/// closed.
	/// </summary>
	private bool m_YesFlag;

	/// <summary>
	/// Whether the sell count can go down or up; AddSellSkillNum sets both and shows or hides the
	/// arrow buttons to match.
	/// </summary>
	private bool m_EnableLeft;

	private bool m_EnableRight;

	private eProcess m_Process;

	private ConnectData m_Connect;

	/// <summary>
	/// Init parents sprites and buttons under the GUI and BTN holders made here, so Init cannot
	/// work before this runs.
	/// </summary>
	private void Awake()
	{
		m_SkillID = 0;
		m_SkillHaveNum = 0;
		m_SkillSellNum = 0;
		m_SkillSellPrice = 0;
		m_SkillDefaultUseNum = 0;
		m_SkillItemAddUseNum = 0;
		m_BeforeNJS = 0;
		m_AfterNJS = 0;
		m_InputEnable = false;
		m_DisableInput = false;
		m_YesFlag = false;
		m_EnableLeft = false;
		m_EnableRight = false;
		m_Process = eProcess.NULL;
		m_Connect = new ConnectData();
		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = base.transform;
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = base.transform;
	}

	/// <summary>
	/// Only the OPEN, SELECT and CLOSE handlers do anything; state changes caused by buttons come
	/// from UpdateInput. While m_Process is NULL, before Init, nothing runs.
	/// </summary>
	private void Update()
	{
		switch (m_Process)
		{
		case eProcess.WAIT:
			UpdateWait();
			break;
		case eProcess.OPEN:
			UpdateOpen();
			break;
		case eProcess.SELECT:
			UpdateSelect();
			break;
		case eProcess.MESSAGE:
			UpdateMessage();
			break;
		case eProcess.CLOSE:
			UpdateClose();
			break;
		}
	}

	/// <summary>
	/// partsID is passed to Open as the skill ID when open is true.
	/// </summary>
	public void Init(int partsID, bool open = true)
	{
		// 11 matches eLayout.MAX.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, 11);
		m_Sprite = new GameSprite2D[6];
		for (int i = 0; i < 6; i++)
		{
			int layoutIndex = i + 0;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[layoutIndex], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
		}
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
		// Each button takes frames + 1 consecutive entries from the button layout, so start runs
		// 0, 2, 4 ... 10 and the layout needs 12 entries in eButton order.
		int[] buttonFrames = new int[6] { 1, 1, 1, 1, 1, 1 };
		int start = 0;
		m_Button = new GameButton[6];
		for (int j = 0; j < 6; j++)
		{
			m_Button[j] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, buttonFrames[j] + 1, start, m_Btn.transform);
			m_Button[j].SetLayer(GameSpriteMan.eLayer.WINDOW_4);
			start += buttonFrames[j] + 1;
		}
		m_Text = new GameFont[8];
		Vector3[] textPositions = new Vector3[8]
		{
			new Vector3(0f, -64f, -0.1f),
			new Vector3(-134f, -252f, -0.1f),
			new Vector3(0f, -212f, -0.1f),
			new Vector3(0f, -187f, -0.1f),
			new Vector3(0f, -162f, -0.1f),
			new Vector3(0f, -150f, -0.1f),
			new Vector3(0f, 0f, -0.1f),
			new Vector3(0f, 0f, -0.1f)
		};
		string[] textStrings = new string[8]
		{
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		};
		float[] textSizes = new float[8] { 0.6f, 0.55f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f };
		for (int k = 0; k < 8; k++)
		{
			Vector3 distance2D = MonoSingleton<GameScreenMan>.instance.GetDistance2D(textPositions[k].x, textPositions[k].y, textPositions[k].z);
			Transform textParent = null;
			// Texts 0-5 follow the center sprite; 6 and 7 get no parent here and are moved under
			// the message window root further down.
			if (k <= 5)
			{
				textParent = m_Sprite[(int)eSprite.SELL_WINDOW_CENTER].transform;
			}
			m_Text[k] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, textStrings[k]);
			m_Text[k].SetSize(textSizes[k]);
			m_Text[k].SetVisible(true);
			m_Text[k].SetLineSpacing(0.7f);
			m_Text[k].gameObject.layer = 28;
			m_Text[k].transform.parent = textParent;
			m_Text[k].transform.localPosition = distance2D;
			m_Text[k].transform.localScale = Vector3.one;
		}
		m_Text[(int)eText.SELL_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
		m_Text[(int)eText.SELL_SKILL_NAME].SetAnchor(TextAnchor.MiddleLeft);
		m_Text[(int)eText.SELL_SKILL_LEVEL].SetAnchor(TextAnchor.MiddleLeft);
		m_Text[(int)eText.SELL_SKILL_DAMAGE].SetAnchor(TextAnchor.MiddleLeft);
		m_Text[(int)eText.SELL_SKILL_DISCIPLINE].SetAnchor(TextAnchor.MiddleLeft);
		m_Text[(int)eText.SELL_SKILL_USE].SetAnchor(TextAnchor.UpperLeft);
		m_Text[(int)eText.CONFIRM_QUESTION].SetAnchor(TextAnchor.MiddleCenter);
		m_Text[(int)eText.CONFIRM_MESSAGE].SetAnchor(TextAnchor.MiddleCenter);
		m_Text[(int)eText.SELL_SKILL_NAME].SetLineSpacing(0.5f);
		m_Text[(int)eText.SELL_SKILL_USE].SetLineSpacing(0.5f);
		m_Text[(int)eText.SELL_QUESTION].SetLineSpacing(0.6f);
		// The fields are still 0 here; Open fills the real values through ChangeDisp in
		// SetDispSelect.
		NumberBase.InitParam[] numberParams = new NumberBase.InitParam[3]
		{
			new NumberBase.InitParam(m_SkillSellNum, 2, NumberBase.ePivot.CENTER_DISP, false, false, false, 30f, 30f),
			new NumberBase.InitParam(m_BeforeNJS, 9, NumberBase.ePivot.LEFT_DISP, false, false, false, 20f, 20f),
			new NumberBase.InitParam(m_AfterNJS, 9, NumberBase.ePivot.LEFT_DISP, false, false, false, 20f, 20f)
		};
		m_Number = new NumberBase[3];
		for (int l = 0; l < 3; l++)
		{
			// l = 0, 1, 2 maps to NUMBER_SELL_NUM, NUMBER_NJS_BEFORE and NUMBER_NJS_AFTER.
			int numberLayoutIndex = 6 + l;
			GameSpriteMan.SpriteInit[] init = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[l], -1);
			m_Number[l] = NumberBase.Initialize(m_SpriteInit[numberLayoutIndex], m_Gui.transform, init, numberParams[l]);
			m_Number[l].SetLayer(28);
		}
		m_Icon = new IconBase[2];
		// Icon index 0 maps to layout 9 (ICON_PARAM_CHANGE_ARROW), and index 1 below maps to 10.
		int arrowIcon = 0;
		int arrowLayoutIndex = 9 + arrowIcon;
		GameSpriteMan.SpriteInit[] init2 = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[arrowIcon], -1);
		m_Icon[arrowIcon] = IconBase.Initialize(m_SpriteInit[arrowLayoutIndex], m_Gui.transform, init2, 0);
		m_Icon[arrowIcon].SetLayer(28);
		m_Icon[arrowIcon].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Icon[arrowIcon].StartAnime(0.25f);
		int attributeIcon = 1;
		int attributeLayoutIndex = 9 + attributeIcon;
		GameSpriteMan.SpriteInit[] init3 = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[attributeIcon], -1);
		m_Icon[attributeIcon] = IconBase.Initialize(m_SpriteInit[attributeLayoutIndex], m_Gui.transform, init3, 0);
		m_Icon[attributeIcon].SetLayer(28);
		AnimationClip animationClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
		AnimationClip animationClip2 = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
		GameObject gameObject = UnityEngine.Object.Instantiate(m_WindowCommonPrefab);
		m_WindowMessage = gameObject.GetComponent<WindowCommon>();
		m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_4, false, animationClip, animationClip2, 9f);
		// Everything in the sell view is parented to the center sprite, the same sprite whose
		// animation Open and Close play, so it all moves with it.
		Transform centerTransform = m_Sprite[(int)eSprite.SELL_WINDOW_CENTER].transform;
		m_Sprite[(int)eSprite.SELL_WINDOW_TOP].transform.parent = centerTransform;
		m_Sprite[(int)eSprite.SELL_WINDOW_BOTTOM].transform.parent = centerTransform;
		m_Sprite[(int)eSprite.SELL_COIN_NJS_BEFORE].transform.parent = centerTransform;
		m_Sprite[(int)eSprite.SELL_COIN_NJS_AFTER].transform.parent = centerTransform;
		m_Sprite[(int)eSprite.SELL_SKILL_PHOTO].transform.parent = centerTransform;
		m_Button[(int)eButton.SELL_CLOSE].transform.parent = centerTransform;
		m_Button[(int)eButton.SELL_OK].transform.parent = centerTransform;
		m_Button[(int)eButton.SELECT_SELL_NUM_L].transform.parent = centerTransform;
		m_Button[(int)eButton.SELECT_SELL_NUM_R].transform.parent = centerTransform;
		m_Number[(int)eNumber.SELL_NUM].transform.parent = centerTransform;
		m_Number[(int)eNumber.NJS_BEFORE].transform.parent = centerTransform;
		m_Number[(int)eNumber.NJS_AFTER].transform.parent = centerTransform;
		m_Icon[(int)eIcon.PARAM_CHANGE_ARROW].transform.parent = centerTransform;
		m_Icon[(int)eIcon.SKILL_ATTRIBUTE].transform.parent = centerTransform;
		// The confirmation buttons and texts live under the message window so they appear and
		// disappear with it.
		Transform rootTransform = m_WindowMessage.GetRootTransform();
		m_Button[(int)eButton.CONFIRM_NO].transform.parent = rootTransform;
		m_Button[(int)eButton.CONFIRM_YES].transform.parent = rootTransform;
		m_Text[(int)eText.CONFIRM_QUESTION].transform.parent = rootTransform;
		m_Text[(int)eText.CONFIRM_MESSAGE].transform.parent = rootTransform;
		GameObject cameraObject = UnityEngine.Object.Instantiate(m_WindowCamera4Prefab);
		m_WindowCamera = cameraObject.GetComponent<Camera>();
		cameraObject.transform.parent = base.transform;
		// Starts hidden and in WAIT, the only state Open accepts.
		ClearDraw();
		m_Process = eProcess.WAIT;
		if (open)
		{
			Open(partsID, false, true);
		}
	}

	/// <summary>
	/// Returns false unless in WAIT. A skill ID of 0 or less only logs a warning, and the data
	/// lookup still runs. With 3 owned, price 50 and 1000 money, AddSellSkillNum(0) leaves count 1,
	/// left arrow off, right on and after-money 1050. With 0 owned the count is set to 1 and then
	/// clamped to 0, both arrows go off and after-money equals before-money.
	/// </summary>
	public bool Open(int skillID, bool disable = false, bool anime = true)
	{
		if (m_Process != eProcess.WAIT)
		{
			return false;
		}
		if (skillID <= 0)
		{
			Debug.LogWarning((object)("Disable skill id:" + skillID));
		}
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillID);
		m_SkillID = skillID;
		m_SkillHaveNum = data.BaseAddCount;
		m_SkillSellNum = 1;
		m_SkillSellPrice = data.SalePrice;
		m_BeforeNJS = MonoSingleton<UserData>.instance.GameMoney;
		m_SkillDefaultUseNum = data.DefaultCount;
		m_SkillItemAddUseNum = data.AddCount;
		AddSellSkillNum();
		SetDispSelect();
		if (anime)
		{
			// Index 1 is SELL_WINDOW_CENTER. UpdateOpen waits for its animation to end before
			// moving to SELECT.
			int centerIndex = 1;
			m_Sprite[centerIndex].AnimPlay();
			m_Sprite[centerIndex].AnimSample();
		}
		m_Process = eProcess.OPEN;
		return true;
	}

	/// <summary>
	/// Only accepted in SELECT. It plays animation 3 on the center sprite, the same one UpdateClose
	/// polls before hiding everything.
	/// </summary>
	public bool Close()
	{
		if (m_Process != eProcess.SELECT)
		{
			return false;
		}
		int centerIndex = 1;
		m_Sprite[centerIndex].AnimPlay(3);
		m_Sprite[centerIndex].AnimSample();
		m_Process = eProcess.CLOSE;
		return true;
	}

	/// <summary>
	/// Returns true only when enable is true and some button acted or was pressed in this call.
	/// When nothing is touched the flag stays true and the result is false. Outside SELECT and
	/// MESSAGE the connect data is still cleared but Set is skipped, so its process stays NULL.
	/// </summary>
	public bool UpdateInput(bool enable = true)
	{
		m_Connect.Clear();
		if (m_Process != eProcess.SELECT && m_Process != eProcess.MESSAGE)
		{
			return false;
		}
		m_InputEnable = enable;
		switch (m_Process)
		{
		case eProcess.SELECT:
			UpdateInputSelect();
			break;
		case eProcess.MESSAGE:
			UpdateInputMessage();
			break;
		}
		m_Connect.Set(m_InputEnable, m_Process);
		return enable && !m_InputEnable;
	}

	public ConnectData GetConnectData()
	{
		return m_Connect;
	}

	public void Finish()
	{
	}

	public void SetActiveObject(bool active)
	{
		base.gameObject.SetActive(active);
	}

	/// <summary>
	/// True in OPEN, SELECT, MESSAGE and CLOSE, and also while still NULL before Init.
	/// </summary>
	public bool IsOpen()
	{
		return m_Process != eProcess.WAIT;
	}

	private void UpdateWait()
	{
	}

	/// <summary>
	/// Close and UpdateInput are ignored until this switch to SELECT happens.
	/// </summary>
	private void UpdateOpen()
	{
		int centerIndex = 1;
		if (!m_Sprite[centerIndex].IsAnim())
		{
			m_Process = eProcess.SELECT;
		}
	}

	/// <summary>
	/// Restarts each available arrow's animation whenever it ends, so it loops while that direction
	/// is allowed.
	/// </summary>
	private void UpdateSelect()
	{
		if (m_EnableLeft && !m_Button[(int)eButton.SELECT_SELL_NUM_L].IsAnim())
		{
			m_Button[(int)eButton.SELECT_SELL_NUM_L].AnimPlay();
		}
		if (m_EnableRight && !m_Button[(int)eButton.SELECT_SELL_NUM_R].IsAnim())
		{
			m_Button[(int)eButton.SELECT_SELL_NUM_R].AnimPlay();
		}
	}

	private void UpdateMessage()
	{
	}

	/// <summary>
	/// Once the closing animation ends, everything is hidden and Open becomes possible again.
	/// </summary>
	private void UpdateClose()
	{
		int centerIndex = 1;
		if (!m_Sprite[centerIndex].IsAnim(3))
		{
			ClearDraw();
			m_Process = eProcess.WAIT;
		}
	}

	/// <summary>
	/// The total is DefaultCount + BaseAddCount and the remainder is that minus the sell count.
	/// With default 5, base 3, AddCount 2 and sell 1, the text shows 8＋2, then an arrow, then 7＋2
	/// in red.
	/// </summary>
	private void SetDispSelect()
	{
		int skillID = m_SkillID;
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillID);
		for (int i = 0; i <= 5; i++)
		{
			m_Sprite[i].gameObject.SetActive(true);
		}
		int photoIndex = 5;
		string skillPhotoTexturePath = MenuCommon.GetSkillPhotoTexturePath(skillID);
		// Takes a 192 by 192 region of the photo texture.
		Rect texCoords = new Rect(0f, 0f, 192f, 192f);
		m_Sprite[photoIndex].ChangeSpriteTexture(skillPhotoTexturePath, texCoords);
		for (int j = 0; j <= 1; j++)
		{
			m_Button[j].SetVisible(true);
		}
		if (m_EnableLeft)
		{
			for (int k = 2; k <= 2; k++)
			{
				m_Button[k].SetVisible(true);
			}
		}
		if (m_EnableRight)
		{
			for (int l = 3; l <= 3; l++)
			{
				m_Button[l].SetVisible(true);
			}
		}
		for (int m = 0; m <= 5; m++)
		{
			m_Text[m].gameObject.SetActive(true);
		}
		int damage = data.Damage;
		int discipline = data.Discipline;
		int defaultCount = data.DefaultCount;
		int baseAddCount = data.BaseAddCount;
		int useCount = defaultCount + baseAddCount;
		string addText = ((data.AddCount >= 1) ? ("＋" + data.AddCount) : string.Empty);
		int remainCount = useCount - m_SkillSellNum;
		string questionText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSS_QUESTION_SELL_SKILL_USE_COUNT);
		string skillName = data.SkillName;
		string levelText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, data.SkillRange);
		string damageText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage);
		string disciplineText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE, discipline);
		string useText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, useCount + addText) + "\n\u3000↓\n" + MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, "<color=#ff2222ff>" + remainCount + "</color>" + addText);
		// Names of 17 or more characters get a line break after the 15th; a 16-character name
		// stays on one line.
		if (skillName.Length >= 17)
		{
			skillName = skillName.Insert(15, "\n");
		}
		m_Text[(int)eText.SELL_QUESTION].SetText(questionText);
		m_Text[(int)eText.SELL_SKILL_NAME].SetText(skillName);
		m_Text[(int)eText.SELL_SKILL_LEVEL].SetText(levelText);
		m_Text[(int)eText.SELL_SKILL_DAMAGE].SetText(damageText);
		m_Text[(int)eText.SELL_SKILL_DISCIPLINE].SetText(disciplineText);
		m_Text[(int)eText.SELL_SKILL_USE].SetText(useText);
		for (int n = 0; n <= 2; n++)
		{
			m_Number[n].SetVisible(true);
		}
		m_Number[(int)eNumber.SELL_NUM].ChangeDisp(m_SkillSellNum);
		m_Number[(int)eNumber.NJS_BEFORE].ChangeDisp(m_BeforeNJS);
		m_Number[(int)eNumber.NJS_AFTER].ChangeDisp(m_AfterNJS);
		for (int iconIndex = 0; iconIndex <= 1; iconIndex++)
		{
			m_Icon[iconIndex].SetVisible(true);
		}
		m_Icon[(int)eIcon.SKILL_ATTRIBUTE].ChangeDisp((int)data.AttackAttribute);
		m_WindowCamera.gameObject.SetActive(true);
	}

	/// <summary>
	/// Fills the confirmation with the sell count and skill name, then opens the window.
	/// UpdateInputMessage waits until it reports open before checking YES and NO.
	/// </summary>
	private void SetDispMessage()
	{
		m_WindowMessage.SetPosition(480f, 320f, -1f);
		m_WindowMessage.SetSize(420f, 260f);
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SkillID);
		string confirmText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WSS_CONFIRM_SELL_SKILL_USE_COUNT, m_SkillSellNum, data.SkillName);
		string noticeText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_EXPLAIN_FINISH_AFTER_NOT_RETURN);
		m_Text[(int)eText.CONFIRM_QUESTION].gameObject.SetActive(true);
		m_Text[(int)eText.CONFIRM_MESSAGE].gameObject.SetActive(true);
		m_Text[(int)eText.CONFIRM_QUESTION].SetText(confirmText);
		m_Text[(int)eText.CONFIRM_QUESTION].SetPosition(new Vector2(480f, 270f));
		m_Text[(int)eText.CONFIRM_QUESTION].SetVisible(true);
		m_Text[(int)eText.CONFIRM_MESSAGE].SetText(noticeText);
		m_Text[(int)eText.CONFIRM_MESSAGE].SetPosition(new Vector2(480f, 340f));
		m_Text[(int)eText.CONFIRM_MESSAGE].SetVisible(true);
		m_Button[(int)eButton.CONFIRM_NO].SetVisible(true);
		m_Button[(int)eButton.CONFIRM_YES].SetVisible(true);
		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CONFIRM_NO].transform, 0f, 0f);
		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.CONFIRM_YES].transform, 0f, 0f);
		m_WindowMessage.Open(string.Empty);
	}

	/// <summary>
	/// Used by Init and at the end of closing. It turns off the window camera too, which
	/// SetDispSelect turns back on.
	/// </summary>
	private void ClearDraw()
	{
		for (int i = 0; i < 6; i++)
		{
			m_Sprite[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < 6; j++)
		{
			m_Button[j].SetVisible(false);
		}
		for (int k = 0; k < 8; k++)
		{
			m_Text[k].gameObject.SetActive(false);
		}
		for (int l = 0; l <= 2; l++)
		{
			m_Number[l].SetVisible(false);
		}
		for (int m = 0; m <= 1; m++)
		{
			m_Icon[m].SetVisible(false);
		}
		m_WindowCamera.gameObject.SetActive(false);
	}

	/// <summary>
	/// Buttons are checked in the order close, OK, left, right. The single-pass loops let break end
	/// one button's check, and the cleared flag makes the later checks skip. Only close and OK
	/// return at once: close cancels and starts closing, and OK moves to MESSAGE.
	/// </summary>
	private void UpdateInputSelect()
	{
		for (int i = 0; i <= 0; i++)
		{
			if (m_InputEnable)
			{
				if (m_Button[i].IsButton())
				{
					m_InputEnable = false;
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_Input = eInput.SELL_CANCEL;
					Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay();
					return;
				}
				if (m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		for (int j = 1; j <= 1; j++)
		{
			if (m_InputEnable)
			{
				if (m_Button[j].IsButton())
				{
					m_InputEnable = false;
					SetDispMessage();
					m_Process = eProcess.MESSAGE;
					MonoSingleton<GameSeMan>.instance.MenuPlay();
					return;
				}
				if (m_Button[j].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		for (int k = 2; k <= 2; k++)
		{
			// Decreases only while the count is at least 2, so this path never goes below 1.
			if (m_InputEnable && m_Button[k].IsRepeat() && m_SkillSellNum >= 2)
			{
				m_InputEnable = false;
				AddSellSkillNum(-1);
				m_Number[(int)eNumber.SELL_NUM].ChangeDisp(m_SkillSellNum);
				m_Number[(int)eNumber.NJS_AFTER].ChangeDisp(m_AfterNJS);
				// Rebuilds the use text from the fields cached in Open, with the same formula
				// SetDispSelect uses.
				int skillDefaultUseNum = m_SkillDefaultUseNum;
				int skillHaveNum = m_SkillHaveNum;
				int useCount = skillDefaultUseNum + skillHaveNum;
				string addText = ((m_SkillItemAddUseNum >= 1) ? ("＋" + m_SkillItemAddUseNum) : string.Empty);
				int remainCount = useCount - m_SkillSellNum;
				string useText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, useCount + addText) + "\n\u3000↓\n" + MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, "<color=#ff2222ff>" + remainCount + "</color>" + addText);
				m_Text[(int)eText.SELL_SKILL_USE].SetText(useText);
				MonoSingleton<GameSeMan>.instance.MenuPlay();
				break;
			}
		}
		for (int l = 3; l <= 3; l++)
		{
			// Increases only while the count is below the owned count.
			if (!m_InputEnable || !m_Button[l].IsRepeat() || m_SkillSellNum >= m_SkillHaveNum)
			{
				continue;
			}
			m_InputEnable = false;
			AddSellSkillNum(1);
			m_Number[(int)eNumber.SELL_NUM].ChangeDisp(m_SkillSellNum);
			m_Number[(int)eNumber.NJS_AFTER].ChangeDisp(m_AfterNJS);
			int skillDefaultUseNum2 = m_SkillDefaultUseNum;
			int skillHaveNum2 = m_SkillHaveNum;
			int useCount2 = skillDefaultUseNum2 + skillHaveNum2;
			string addText2 = ((m_SkillItemAddUseNum >= 1) ? ("＋" + m_SkillItemAddUseNum) : string.Empty);
			int remainCount2 = useCount2 - m_SkillSellNum;
			string useText2 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, useCount2 + addText2) + "\n\u3000↓\n" + MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, "<color=#ff2222ff>" + remainCount2 + "</color>" + addText2);
			m_Text[(int)eText.SELL_SKILL_USE].SetText(useText2);
			MonoSingleton<GameSeMan>.instance.MenuPlay();
			break;
		}
	}

	/// <summary>
	/// Works in two phases. While the window is open, NO or YES closes it and sets m_YesFlag, with
	/// YES playing a different sound. Once it reports closed, the confirmation widgets are hidden,
	/// a yes writes SELL_OK with the skill ID and count, and the state returns to SELECT. While the
	/// window is opening or closing nothing happens, so the owner must keep calling UpdateInput for
	/// the second phase to run.
	/// </summary>
	private void UpdateInputMessage()
	{
		if (m_WindowMessage.IsOpen())
		{
			for (int i = 4; i <= 4; i++)
			{
				if (m_InputEnable)
				{
					if (m_Button[i].IsButton())
					{
						m_InputEnable = false;
						m_WindowMessage.Close();
						m_YesFlag = false;
						MonoSingleton<GameSeMan>.instance.MenuPlay();
						return;
					}
					if (m_Button[i].IsDown())
					{
						m_InputEnable = false;
						break;
					}
				}
			}
			for (int j = 5; j <= 5; j++)
			{
				if (m_InputEnable)
				{
					if (m_Button[j].IsButton())
					{
						m_InputEnable = false;
						m_WindowMessage.Close();
						m_YesFlag = true;
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
						break;
					}
					if (m_Button[j].IsDown())
					{
						m_InputEnable = false;
						break;
					}
				}
			}
			return;
		}
		if (m_WindowMessage.IsClose())
		{
			m_Text[(int)eText.CONFIRM_QUESTION].SetVisible(false);
			m_Text[(int)eText.CONFIRM_MESSAGE].SetVisible(false);
			m_Button[(int)eButton.CONFIRM_NO].SetVisible(false);
			m_Button[(int)eButton.CONFIRM_YES].SetVisible(false);
			if (m_YesFlag)
			{
				m_Connect.m_Condition = eCondition.INPUT_BUTTON;
				m_Connect.m_Input = eInput.SELL_OK;
				m_Connect.m_SkillID = m_SkillID;
				m_Connect.m_SkillNum = m_SkillSellNum;
				Close();
			}
			// Close() does nothing from MESSAGE. Back in SELECT, the owner's Close, as its view
			// leaves the sale, plays the close.
			m_Process = eProcess.SELECT;
		}
	}

	/// <summary>
	/// With add 0 it only re-clamps and refreshes. The lower bound of 1 is applied before the upper
	/// bound of the owned count, so the upper bound wins. Example: 3 owned, price 50, 1000 money,
	/// count 2 plus 1 gives 3, the right arrow turns off and after-money is 1150.
	/// </summary>
	private void AddSellSkillNum(int add = 0)
	{
		m_EnableLeft = true;
		m_EnableRight = true;
		m_SkillSellNum += add;
		if (m_SkillSellNum <= 1)
		{
			m_SkillSellNum = 1;
			m_EnableLeft = false;
		}
		if (m_SkillSellNum >= m_SkillHaveNum)
		{
			m_SkillSellNum = m_SkillHaveNum;
			m_EnableRight = false;
		}
		m_AfterNJS = m_BeforeNJS + m_SkillSellPrice * m_SkillSellNum;
		m_Button[(int)eButton.SELECT_SELL_NUM_L].SetVisible(m_EnableLeft);
		m_Button[(int)eButton.SELECT_SELL_NUM_R].SetVisible(m_EnableRight);
	}
}
