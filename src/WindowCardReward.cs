/*
 * Shows a reward popup for the selected mission card: up to three rewards, each with an icon, a
 * name and a note, plus one close button. An Update-driven state machine runs it, and the owner
 * reads results from the ConnectData returned by GetConnectData. Init builds the sprites, button,
 * texts and icons, then either opens at once or parks in INIT, which hides everything and settles
 * in WAIT. Open fills the content through SetDispConfirm and moves to OPEN, and UpdateOpen waits
 * for the window's open animation before entering CONFIRM. In CONFIRM the owner's UpdateInput call
 * polls the close button, which calls Close; UpdateClose waits for the close animation, hides
 * everything and returns to WAIT.
 */
using UnityEngine;

public class WindowCardReward : MonoBehaviour
{
	/// <summary>
	/// Most rewards one window shows. SetDispConfirm clamps the server's item count to this, and
	/// the three skill sprites, the three name/note text pairs and each group of three icons are
	/// sized to match it.
	/// </summary>
	private const int MAX_CARD_REWARD_ITEM_NUM = 3;

    [SerializeField]
	private TextAsset m_SpriteLayout;
	[SerializeField]
	private TextAsset m_BtnSpriteLayout;
	[SerializeField]
	private TextAsset m_IconNewSSpriteLayout;
	[SerializeField]
	private TextAsset m_IconSkillTypeSpriteLayout;
	[SerializeField]
	private TextAsset m_IconSkillLevelSpriteLayout;
	private GameObject m_Gui;
    private GameObject m_Btn;
	/// <summary>
	/// Sprite entries read from m_SpriteLayout in Init, eLayout.MAX (16) of them. The first
	/// eSprite.MAX (7) back m_Sprite, and entries 7 to 15 place the nine icons.
	/// </summary>
	private GameSpriteMan.SpriteInit[] m_SpriteInit;
	private GameSprite2D[] m_Sprite;
	/// <summary>
	/// Local scales captured in Init after reparenting. SetDispConfirm scales icons from these
	/// values, so reopening the window does not stack the 0.85 shrink.
	/// </summary>
	private Vector3[] m_SpriteDefaultScale;
	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
	private GameButton[] m_Button;
	private GameFont[] m_Text;
    private IconBase[] m_Icon;
	private bool m_InputEnable;
	private eProcess m_Process;
	private eProcess m_NextProcess;
	/// <summary>
	/// One flag per eProcess value, marking a process that SetDrawWaitEffect has cancelled.
	/// UpdateWaitEffect reads the flags to clear what that process drew, then resets them all.
	/// </summary>
	private bool[] m_CancelProcessFlag;
	/// <summary>
	/// Makes UpdateInit spend one frame before hiding everything. UpdateWaitEffect also sets it and
	/// clears it on a switch.
	/// </summary>
	private bool m_InitProcess;
	private float m_ProcessTimer;
	/// <summary>
	/// Gate for the open animation in SetDispConfirm. It is reset to true after each switch in
	/// UpdateWaitEffect.
	/// </summary>
	private bool m_ProcessPlayAnimeStart;
	/// <summary>
	/// Gate for the close animation that SetDrawWaitEffect plays when it cancels CONFIRM.
	/// </summary>
	private bool m_ProcessPlayAnimeEnd;
	private bool m_ProcessClearDraw;
	/// <summary>
	/// Owned here and handed out by reference through GetConnectData. UpdateInput clears it at the
	/// start of every call, so a flag set by Update stays visible only until the owner's next
	/// UpdateInput.
	/// </summary>
	private ConnectData m_Connect;

	/// <summary>
	/// Sets every state flag to its idle value before Init runs. The GUI and BTN children made here
	/// must exist before Init, which parents all sprites, texts and buttons under them.
	/// </summary>
	private void Awake()
    {
		this.m_InputEnable = false;
		this.m_Process = eProcess.NULL;
		this.m_NextProcess = eProcess.NULL;
		this.m_CancelProcessFlag = new bool[(int)eProcess.MAX];
		for (int i = 0; i < (int)eProcess.MAX; i++)
        {
			this.m_CancelProcessFlag[i] = false;
		}
		this.m_InitProcess = false;
		this.m_ProcessTimer = 0f;
		this.m_ProcessPlayAnimeStart = true;
		this.m_ProcessPlayAnimeEnd = true;
		this.m_ProcessClearDraw = true;
		this.m_Connect = new ConnectData();
		this.m_Gui = new GameObject("GUI");
		this.m_Gui.transform.parent = base.transform;
        this.m_Btn = new GameObject("BTN");
        this.m_Btn.transform.parent = base.transform;
    }

	/// <summary>
	/// Runs the handler for the current process once per frame. NULL (before Init) and MAX match no
	/// case, so nothing happens then.
	/// </summary>
	private void Update()
    {
		switch (this.m_Process)
        {
        case eProcess.INIT:
            this.UpdateInit();
            break;
        case eProcess.WAIT:
            this.UpdateWait();
            break;
        case eProcess.OPEN:
            this.UpdateOpen();
            break;
        case eProcess.WAIT_EFFECT:
            this.UpdateWaitEffect();
            break;
        case eProcess.CONFIRM:
            this.UpdateConfirm();
            break;
        case eProcess.CLOSE:
            this.UpdateClose();
            break;
        }
	}

	/// <summary>
	/// Builds every drawable, then starts the window. With open true it enters WAIT and calls Open
	/// at once. With open false it enters INIT, and two Update frames later everything is hidden
	/// and the process is WAIT.
	/// </summary>
	public void Init(bool open = true)
    {
        this.m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		this.m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_SpriteLayout, (int)eLayout.MAX);
		for (int i = 0; i < (int)eSprite.MAX; i++)
        {
			this.m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(this.m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, this.m_Gui.transform);
			this.m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}
        this.m_Button = new GameButton[(int)eButton.MAX];
		this.m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_BtnSpriteLayout, -1);
		// Extra sprite counts per button, one entry per eButton value. Its length must match
		// eButton.MAX (1).
		int[] array = new int[]
        {
			1
		};
		int topIndex = 0;
		for (int j = 0; j < (int)eButton.MAX; j++)
        {
			// Each button takes array[j]+1 sprite entries from the button layout, starting at
			// topIndex; one button uses entries 0 and 1.
			this.m_Button[j] = MonoSingleton<GameButtonMan>.instance.Create(ref this.m_BtnSpriteInit, array[j] + 1, topIndex, this.m_Btn.transform, null);
			this.m_Button[j].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
			topIndex += array[j] + 1;
		}
		this.m_Text = new GameFont[(int)eText.MAX];
		// Position, size, line spacing and anchor arrays are indexed by eText: entries 0 and 1 are
		// the bonus name and window title, 2 to 4 the reward names, and 5 to 7 the reward notes.
		// Each array needs eText.MAX (8) entries.
		Vector3[] textPos = new Vector3[]
        {
			new Vector3(220f, 175f, 4f),
			new Vector3(480f, 150f, 4f),
			new Vector3(295f, 252f, 4f),
			new Vector3(295f, 326f, 4f),
			new Vector3(295f, 400f, 4f),
			new Vector3(652f, 254f, 4f),
			new Vector3(652f, 328f, 4f),
			new Vector3(652f, 402f, 4f)
		};
		float[] textSize = new float[]
        {
			0.8f,
			0.8f,
			0.6f,
			0.6f,
			0.6f,
			0.5f,
			0.5f,
			0.5f
		};
		float[] textLineSpacing = new float[]
        {
			0.6f,
			0.6f,
			0.5f,
			0.5f,
			0.5f,
			0.6f,
			0.6f,
			0.6f
		};
		TextAnchor[] textAnchor = new TextAnchor[]
        {
			TextAnchor.UpperLeft,
			TextAnchor.MiddleCenter,
			TextAnchor.MiddleLeft,
			TextAnchor.MiddleLeft,
			TextAnchor.MiddleLeft,
			TextAnchor.MiddleLeft,
			TextAnchor.MiddleLeft,
			TextAnchor.MiddleLeft
		};
		for (int k = 0; k < (int)eText.MAX; k++)
        {
			this.m_Text[k] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, textPos[k].x, textPos[k].y, string.Empty, null);
			this.m_Text[k].SetSize(textSize[k]);
			this.m_Text[k].SetLineSpacing(textLineSpacing[k]);
			this.m_Text[k].SetAnchor(textAnchor[k]);
			this.m_Text[k].SetVisible(true);
			this.m_Text[k].gameObject.layer = (int)GameSpriteMan.eLayer.WINDOW_2;
			// The text's z is set apart from x and y, which the Create call at its start received.
			// This places it in depth against the window sprites.
			MenuCommon.SetGameObjectPosZ(this.m_Text[k].transform, textPos[k].z);
			this.m_Text[k].transform.localScale = Vector3.one;
		}
        this.m_Icon = new IconBase[(int)eIcon.MAX];
		GameSpriteMan.SpriteInit[] skillTypeSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_IconSkillTypeSpriteLayout, -1);
		// Each icon's placement comes from eLayout.ICON_SKILL_TYPE_00 plus the icon's eIcon index.
		// Index 0 reads layout 7, and index 8 (GET_ITEM_NEW_02) reads layout 15, so eIcon and the
		// tail of eLayout must stay in the same order.
		for (int l = (int)eIcon.SKILL_TYPE_00; l <= (int)eIcon.SKILL_TYPE_02; l++)
        {
			this.m_Icon[l] = IconBase.Initialize(this.m_SpriteInit[(int)eLayout.ICON_SKILL_TYPE_00 + l], this.m_Gui.transform, skillTypeSpriteInit, 0);
			this.m_Icon[l].SetLayer((int)GameSpriteMan.eLayer.WINDOW_2);
		}
		GameSpriteMan.SpriteInit[] skillLevelSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_IconSkillLevelSpriteLayout, -1);
		for (int m = (int)eIcon.SKILL_LEVEL_00; m <= (int)eIcon.SKILL_LEVEL_02; m++)
        {
			this.m_Icon[m] = IconBase.Initialize(this.m_SpriteInit[(int)eLayout.ICON_SKILL_TYPE_00 + m], this.m_Gui.transform, skillLevelSpriteInit, 0);
			this.m_Icon[m].SetLayer((int)GameSpriteMan.eLayer.WINDOW_2);
		}
		GameSpriteMan.SpriteInit[] newSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_IconNewSSpriteLayout, -1);
		// The "new" badges get a default animation speed of 0.1 here. SetDispConfirm restarts them
		// at 0.125 when it shows them.
		for (int n = (int)eIcon.GET_ITEM_NEW_00; n <= (int)eIcon.GET_ITEM_NEW_02; n++)
        {
			this.m_Icon[n] = IconBase.Initialize(this.m_SpriteInit[(int)eLayout.ICON_SKILL_TYPE_00 + n], this.m_Gui.transform, newSpriteInit, 0);
			this.m_Icon[n].SetLayer((int)GameSpriteMan.eLayer.WINDOW_2);
			this.m_Icon[n].StartAnime(0.1f);
		}
		// Hangs every confirm drawable under WINDOW_CONFIRM_BONUS_02: the other two window parts,
		// sprites 3 to 6, the button, all eight texts and all nine icons. The open (clip 0) and
		// close (clip 3) animations played on that sprite's transform then carry all of them.
		Transform windowTransform = this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].transform;
		this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_01].transform.parent = windowTransform;
		this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_03].transform.parent = windowTransform;
		for (int spriteNo = (int)eSprite.PLATE_TITLE_CONFIRM_BONUS; spriteNo <= (int)eSprite.SKILL_TYPE_03; spriteNo++)
        {
			this.m_Sprite[spriteNo].transform.parent = windowTransform;
		}
		for (int buttonNo = (int)eButton.CLOSE_CONFIRM_BONUS; buttonNo <= (int)eButton.CLOSE_CONFIRM_BONUS; buttonNo++)
        {
			this.m_Button[buttonNo].transform.parent = windowTransform;
		}
		for (int textNo = (int)eText.BONUS_NAME; textNo <= (int)eText.SKILL_COND_02; textNo++)
        {
			this.m_Text[textNo].transform.parent = windowTransform;
		}
		for (int iconNo = (int)eIcon.SKILL_TYPE_00; iconNo <= (int)eIcon.GET_ITEM_NEW_02; iconNo++)
        {
			this.m_Icon[iconNo].transform.parent = windowTransform;
		}
		// Taken after the reparenting at its start, so each value is the scale relative to the
		// window sprite.
		this.m_SpriteDefaultScale = new Vector3[(int)eSprite.MAX];
		for (int spriteNo = 0; spriteNo < (int)eSprite.MAX; spriteNo++)
        {
			this.m_SpriteDefaultScale[spriteNo] = this.m_Sprite[spriteNo].transform.localScale;
		}
		if (open)
        {
			this.m_Process = eProcess.WAIT;
			this.Open();
		}
        else
        {
			this.m_Process = eProcess.INIT;
		}
	}

	/// <summary>
	/// Accepted only in WAIT and returns false otherwise. SetDrawWaitEffect fills the content and
	/// plays the open clip, and then leaves the process at WAIT_EFFECT. The very next line
	/// overwrites that with OPEN, so UpdateOpen, not UpdateWaitEffect, decides when CONFIRM begins.
	/// </summary>
	public bool Open()
    {
		if (this.m_Process != eProcess.WAIT)
        {
			return false;
		}
		this.SetDrawWaitEffect(eProcess.CONFIRM, true);
		this.m_Process = eProcess.OPEN;
		return true;
	}

	/// <summary>
	/// The range test leaves CONFIRM as the only accepted process. NULL (-1) and INIT through
	/// WAIT_EFFECT fall below it, and CLOSE and MAX fall at or above it. Clip 3 is sampled at once
	/// so its first frame shows on this frame.
	/// </summary>
	public bool Close()
    {
		if (this.m_Process <= eProcess.WAIT_EFFECT || eProcess.CLOSE <= this.m_Process)
        {
			return false;
		}
		this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimPlay(3);
		this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimSample();
		this.m_Process = eProcess.CLOSE;
		return true;
	}

	/// <summary>
	/// Call once per frame from the owner. Returns true only when the caller passed enable=true and
	/// this call used that input up. In CONFIRM, a completed click on the close button or a press
	/// still held down both count. In WAIT_EFFECT it asks the owner to block its own input. The
	/// owner learns the result through ConnectData.
	/// </summary>
	public bool UpdateInput(bool enable = true)
    {
		this.m_Connect.Clear();
		if (this.m_Process == eProcess.NULL)
        {
			return false;
		}
		this.m_InputEnable = enable;
		switch (this.m_Process)
        {
        case eProcess.WAIT_EFFECT:
            this.m_Connect.m_DisableParentInput = true;
            break;
        case eProcess.CONFIRM:
            this.UpdateInputConfirm();
            break;
        }
		this.m_Connect.Set(this.m_InputEnable, this.m_Process);
		return enable && !this.m_InputEnable;
	}

	public ConnectData GetConnectData()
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
	/// True in WAIT_EFFECT and CONFIRM only. OPEN (2) sorts below WAIT_EFFECT (3), so the window
	/// counts as neither open nor closed while its open animation runs.
	/// </summary>
	public bool IsOpen()
    {
		return (eProcess.WAIT_EFFECT <= this.m_Process && this.m_Process < eProcess.CLOSE) ? true : false;
	}

	public bool IsClose()
    {
		// True only in WAIT. INIT, OPEN and CLOSE report neither state.
		return (this.m_Process != eProcess.WAIT) ? false : true;
	}

	/// <summary>
	/// On the first frame it only marks itself started. On the second it hides everything and parks
	/// in WAIT. The flag is not reset here.
	/// </summary>
	private void UpdateInit()
    {
		if (!this.m_InitProcess)
        {
			this.m_InitProcess = true;
			return;
		}
		this.ClearDraw();
		this.m_Process = eProcess.WAIT;
	}

	private void UpdateWait()
    {
	}

	/// <summary>
	/// Keeps the owner's input blocked while clip 0 plays on the window sprite, then hands over to
	/// CONFIRM once that clip stops.
	/// </summary>
	private void UpdateOpen()
    {
		bool opened = true;
		this.m_Connect.m_DisableParentInput = true;
		opened = !this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].IsAnim(0);
		if (opened)
        {
			this.m_Process = eProcess.CONFIRM;
		}
	}

	/// <summary>
	/// Counts time since SetDrawWaitEffect. Only a pending CONFIRM has a trigger: after 0.2 seconds
	/// it switches. On the switch it clears what any cancelled CONFIRM drew (if m_ProcessClearDraw
	/// is set), moves to m_NextProcess, resets the timer, flags and animation gates, and reports
	/// CHANGE_PROCESS to the owner.
	/// </summary>
	private void UpdateWaitEffect()
    {
		bool changeProcess = false;
		if (!this.m_InitProcess)
        {
			this.m_InitProcess = true;
		}
		this.m_ProcessTimer += Time.deltaTime;
		switch (this.m_NextProcess)
        {
        case eProcess.WAIT:
            break;
        case eProcess.OPEN:
            break;
        case eProcess.CONFIRM:
            changeProcess = (this.m_ProcessTimer >= 0.2f);
            break;
        case eProcess.CLOSE:
            break;
        }
		if (changeProcess)
        {
			if (this.m_ProcessClearDraw)
            {
				for (int i = 0; i < (int)eProcess.MAX; i++)
                {
					if (this.m_CancelProcessFlag[i])
                    {
						switch ((eProcess)i)
                        {
                        case eProcess.WAIT:
                            break;
                        case eProcess.OPEN:
                            break;
                        case eProcess.CONFIRM:
                            this.ClearDrawConfirm();
                            break;
                        case eProcess.CLOSE:
                            break;
                        default:
                            break;
                        }
					}
				}
			}
			this.m_Process = this.m_NextProcess;
			this.m_NextProcess = eProcess.NULL;
			for (int j = 0; j < (int)eProcess.MAX; j++)
            {
				this.m_CancelProcessFlag[j] = false;
			}
			this.m_InitProcess = false;
			this.m_ProcessTimer = 0f;
			this.m_ProcessPlayAnimeStart = true;
			this.m_ProcessPlayAnimeEnd = true;
			this.m_ProcessClearDraw = true;
			this.m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
		}
	}

	/// <summary>
	/// Empty: CONFIRM is advanced by the owner's UpdateInput through UpdateInputConfirm, not by
	/// Update.
	/// </summary>
	private void UpdateConfirm()
    {
	}

	/// <summary>
	/// Waits for the close clip (3) started by Close to stop playing, then hides every drawable and
	/// returns to WAIT so Open can run again.
	/// </summary>
	private void UpdateClose()
    {
		bool closed = false;
		closed = !this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].IsAnim(3);
		if (closed)
        {
			this.ClearDraw();
			this.m_Process = eProcess.WAIT;
		}
	}

	/// <summary>
	/// Polls the one close button only while input is still enabled. A completed click uses the
	/// input, reports INPUT_BUTTON with CANCEL, starts Close and plays a menu sound. A press still
	/// held down only uses the input, so UpdateInput returns true and the owner ignores other input
	/// that frame, without closing.
	/// </summary>
	private void UpdateInputConfirm()
    {
		for (int i = (int)eButton.CLOSE_CONFIRM_BONUS; i <= (int)eButton.CLOSE_CONFIRM_BONUS; i++)
        {
			if (this.m_InputEnable)
            {
				if (this.m_Button[i].IsButton())
                {
					this.m_InputEnable = false;
					this.m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					this.m_Connect.m_Input = eInput.CANCEL;
					this.Close();
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				if (this.m_Button[i].IsDown())
                {
					this.m_InputEnable = false;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Marks the current process as cancelled and plays the closing clip for a cancelled CONFIRM
	/// when its gate allows. It prepares nextProcess's display and then enters WAIT_EFFECT with a
	/// zeroed timer. Open calls it only from WAIT, so only the WAIT flag is set on that path.
	/// </summary>
	private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
    {
		if (this.m_Process != eProcess.NULL)
        {
			this.m_CancelProcessFlag[(int)this.m_Process] = true;
		}
		for (int i = 0; i < (int)eProcess.MAX; i++)
        {
			if (this.m_CancelProcessFlag[i])
            {
				switch ((eProcess)i)
                {
                case eProcess.WAIT:
                    break;
                case eProcess.OPEN:
                    break;
                case eProcess.CONFIRM:
                    if (this.m_ProcessPlayAnimeEnd)
                    {
                        this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimPlay(3);
                        this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimSample();
                    }
                    break;
                case eProcess.CLOSE:
                    break;
                default:
                    break;
                }
			}
		}
		switch (nextProcess)
        {
        case eProcess.WAIT:
            break;
        case eProcess.OPEN:
            break;
        case eProcess.CONFIRM:
            this.SetDispConfirm(changeProcess);
            break;
        case eProcess.CLOSE:
            break;
        default:
            break;
        }
		// Comes after SetDispConfirm, so it replaces the CONFIRM that SetDispConfirm left in
		// m_Process.
		this.m_Process = eProcess.WAIT_EFFECT;
		this.m_NextProcess = nextProcess;
		this.m_ProcessTimer = 0f;
	}

	/// <summary>
	/// Fills the confirm view from the server's selected mission card data. With changeProcess true
	/// it also starts the window's open clip. It shows only the first itemNum reward slots and
	/// hides the rest.
	/// </summary>
	private void SetDispConfirm(bool changeProcess = false)
    {
		MenuServerDataMan.SelectMissionCardParam selectMissionCardData = MenuServerDataMan.GetComponent().GetSelectMissionCardData();
		// Clamps the server's count to three. For example, m_ItemNum 5 gives itemNum 3, and
		// m_ItemNum 2 gives 2.
		int itemNum = (selectMissionCardData.m_ItemNum > WindowCardReward.MAX_CARD_REWARD_ITEM_NUM) ? WindowCardReward.MAX_CARD_REWARD_ITEM_NUM : selectMissionCardData.m_ItemNum;
		// Turns on the three window parts. The plate title sprite is skipped and keeps whatever
		// active state it already had.
		for (int i = (int)eSprite.WINDOW_CONFIRM_BONUS_01; i <= (int)eSprite.PLATE_TITLE_CONFIRM_BONUS; i++)
        {
			if (i != (int)eSprite.PLATE_TITLE_CONFIRM_BONUS)
            {
				this.m_Sprite[i].gameObject.SetActive(true);
			}
		}
		// Slot j uses sprite SKILL_TYPE_01 + j. With itemNum 2, sprites 4 and 5 are shown and
		// sprite 6 is hidden.
		for (int j = 0; j < WindowCardReward.MAX_CARD_REWARD_ITEM_NUM; j++)
        {
			int index = (int)eSprite.SKILL_TYPE_01 + j;
			bool active = (j >= itemNum) ? false : true;
			this.m_Sprite[index].gameObject.SetActive(active);
		}
		if (changeProcess && this.m_ProcessPlayAnimeStart)
        {
			this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimPlay(0);
			this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimSample();
		}
		for (int k = (int)eButton.CLOSE_CONFIRM_BONUS; k <= (int)eButton.CLOSE_CONFIRM_BONUS; k++)
        {
			this.m_Button[k].SetVisible(true);
		}
		for (int l = (int)eText.BONUS_NAME; l <= (int)eText.TITLE_WINDOW; l++)
        {
			this.m_Text[l].SetVisible(true);
		}
		for (int m = 0; m < WindowCardReward.MAX_CARD_REWARD_ITEM_NUM; m++)
        {
			bool isDraw = (m >= itemNum) ? false : true;
			this.m_Text[(int)eText.SKILL_NAME_00 + m].SetVisible(isDraw);
			this.m_Text[(int)eText.SKILL_COND_00 + m].SetVisible(isDraw);
		}
		this.m_Text[(int)eText.BONUS_NAME].SetText(selectMissionCardData.m_Title);
		this.m_Text[(int)eText.TITLE_WINDOW].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_TEXT_COMPLETE_REWARD));
		// Hides only the three skill-type icons. The level and "new" icons are not reset here:
		// they are turned on per item below and hidden again by ClearDraw when the window closes.
		for (int n = 0; n < WindowCardReward.MAX_CARD_REWARD_ITEM_NUM; n++)
        {
			this.m_Icon[n].SetVisible(false);
		}
		for (int itemNo = 0; itemNo < itemNum; itemNo++)
        {
			int itemID = selectMissionCardData.m_ItemID[itemNo];
			string itemName = string.Empty;
			bool normalIconFix = false;
			string note = string.Empty;
			// Default note size. Only the skill-count note below shrinks it to 0.5.
			float size = 0.6f;
			// Stays -1 for every kind but TECHNIC. A non-negative value shows the skill level icon
			// for this slot.
			int skillRange = -1;
			switch (selectMissionCardData.m_ItemKind[itemNo])
            {
            case MenuServerDataMan.eItemKind.MONEY:
                itemName = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_CONTENT_GET_NJS, new object[]
                {
                    selectMissionCardData.m_ItemValue[itemNo]
                });
                // Currency rewards never show the "new" badge. The note warns only when the
                // current amount plus the reward would exceed the cap.
                normalIconFix = true;
                {
                    int money = MonoSingleton<UserData>.instance.GameMoney + selectMissionCardData.m_ItemValue[itemNo];
                    if (money > BattleConst.MONEY_MAX)
                    {
                        note = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_NOT_GET);
                    }
                }
                break;
            case MenuServerDataMan.eItemKind.GOLD:
                itemName = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_CONTENT_GET_NJG, new object[]
                {
                    selectMissionCardData.m_ItemValue[itemNo]
                });
                normalIconFix = true;
                {
                    int gold = MonoSingleton<UserData>.instance.SpecialMoney + selectMissionCardData.m_ItemValue[itemNo];
                    if (gold > BattleConst.GOLD_MAX)
                    {
                        note = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_NOT_GET);
                    }
                }
                break;
            case MenuServerDataMan.eItemKind.CONSUME_ITEM:
                {
                    ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(itemID);
                    itemName = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_CONSUME_ITEM_SYMPLE, new object[]
                    {
                    selectMissionCardData.m_ItemValue[itemNo],
                    data.Name
                    });
                    normalIconFix = true;
                    // The note shows the count after receipt when that stays within
                    // CONSUME_ITEM_MAX, and the can't-get message when it goes over.
                    int haveNum = data.HaveNum + selectMissionCardData.m_ItemValue[itemNo];
                    note = ((haveNum <= BattleConst.CONSUME_ITEM_MAX) ? MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_AFTER_COUNT, new object[]
                    {
                    haveNum
                    }) : MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_NOT_GET));
                    break;
                }
            case MenuServerDataMan.eItemKind.EDIT_PARTS:
                {
                    EditPartsData data = MonoSingleton<EditPartsInfo>.instance.GetData(itemID);
                    int length_Card = 34;
                    itemName = MenuCommon.ConvertCheckCodeText(data.Name, length_Card);
                    // Owned parts get the already-have note, and only unowned parts get the "new"
                    // badge.
                    normalIconFix = data.HaveFlag;
                    if (normalIconFix)
                    {
                        note = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_HAVE_ITEM);
                    }
                    break;
                }
            case MenuServerDataMan.eItemKind.TECHNIC:
                {
                    SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(itemID);
                    // The leading newline puts the skill name on the text's second line.
                    itemName = "\n" + data.SkillName;
                    normalIconFix = data.HaveFlag;
                    skillRange = data.SkillRange;
                    // For an owned skill the note shows the use count after receipt. useCount is
                    // DefaultCount plus BaseAddCount, and at or above SKILL_COUNT_MAX the note
                    // says the count is maxed.
                    if (normalIconFix)
                    {
                        int defaultCount = data.DefaultCount;
                        int baseAddCount = data.BaseAddCount;
                        int useCount = defaultCount + baseAddCount;
                        if (useCount >= BattleConst.SKILL_COUNT_MAX)
                        {
                            note = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_MAX_SKILL_USE_COUNT);
                        }
                        else
                        {
                            int newCount = useCount + 1;
                            // newCount is one more than useCount. The bonus shown is AddCount,
                            // dropped by one when newCount plus AddCount would pass the cap. For
                            // example, with a cap of 9, useCount 7 and AddCount 2: newCount is 8,
                            // 8 + 2 = 10 exceeds 9, so the text reads "8＋1".
                            int addCount = (newCount + data.AddCount <= BattleConst.SKILL_COUNT_MAX) ? data.AddCount : (data.AddCount - 1);
                            string addText = (addCount >= 1) ? ("＋" + addCount) : string.Empty;
                            string param = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, new object[]
                            {
                            newCount + addText
                            });
                            note = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_GET_AFTER_SKILL_USE_COUNT, new object[]
                            {
                            param
                            });
                            size = 0.5f;
                        }
                    }
                    break;
                }
            case MenuServerDataMan.eItemKind.PERFORMANCE:
                {
                    PerformanceInfoData data = MonoSingleton<PerformanceInfo>.instance.GetData(itemID);
                    itemName = data.m_Name;
                    normalIconFix = data.m_HaveFlag;
                    if (normalIconFix)
                    {
                        note = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_HAVE_ITEM);
                    }
                    break;
                }
            case MenuServerDataMan.eItemKind.VOICE:
                {
                    // Voice rewards look up their data by the character ID derived from the item
                    // ID, not by the item ID itself.
                    int voiceCharacterID = MenuCommon.GetVoiceCharacterID(itemID);
                    VoiceInfoData data = MonoSingleton<VoiceInfo>.instance.GetData(voiceCharacterID);
                    itemName = data.m_Name;
                    normalIconFix = data.m_HaveFlag;
                    if (normalIconFix)
                    {
                        note = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_HAVE_ITEM);
                    }
                    break;
                }
            }
			// Slot itemNo writes name text SKILL_NAME_00 + itemNo and note text SKILL_COND_00 +
			// itemNo. The size is set every time because earlier slots or earlier opens may have
			// left 0.5.
			this.m_Text[(int)eText.SKILL_NAME_00 + itemNo].SetText(itemName);
			this.m_Text[(int)eText.SKILL_COND_00 + itemNo].SetText(note);
			this.m_Text[(int)eText.SKILL_COND_00 + itemNo].SetSize(size);
			string texPath = string.Empty;
			string spriteName = string.Empty;
			// When the path names a standalone texture, the whole image is loaded and its UV spans
			// the full width and height in pixels. Otherwise the sprite switches to the named
			// sprite on the path's texture.
			bool isTexture = MenuCommon.GetItemIconTexturePath(ref texPath, ref spriteName, selectMissionCardData.m_ItemKind[itemNo], itemID, true);
			int spriteNo = (int)eSprite.SKILL_TYPE_01 + itemNo;
			if (isTexture)
            {
				Texture texture = MonoSingleton<GameDataMan>.instance.LoadTexture(texPath);
				this.m_Sprite[spriteNo].SetTexture(texture);
				this.m_Sprite[spriteNo].SetUv(new Rect(0f, 0f, (float)texture.width, (float)texture.height), false);
			}
            else
            {
				this.m_Sprite[spriteNo].ChangeSpriteTexture(texPath, spriteName, true);
			}
			// These kinds get their icon scaled to 0.85 of its scale at Init; the others get that
			// scale back.
			if (selectMissionCardData.m_ItemKind[itemNo] == MenuServerDataMan.eItemKind.PERFORMANCE || selectMissionCardData.m_ItemKind[itemNo] == MenuServerDataMan.eItemKind.VOICE || selectMissionCardData.m_ItemKind[itemNo] == MenuServerDataMan.eItemKind.EDIT_PARTS)
            {
				this.m_Sprite[spriteNo].transform.localScale = this.m_SpriteDefaultScale[spriteNo] * 0.85f;
			}
            else
            {
				this.m_Sprite[spriteNo].transform.localScale = this.m_SpriteDefaultScale[spriteNo];
			}
			if (skillRange >= 0)
            {
				this.m_Icon[(int)eIcon.SKILL_LEVEL_00 + itemNo].SetVisible(true);
				this.m_Icon[(int)eIcon.SKILL_LEVEL_00 + itemNo].ChangeDisp(skillRange);
			}
			// A false normalIconFix means a reward the player lacks, so its "new" badge for this
			// slot is shown and animated.
			if (!normalIconFix)
            {
				this.m_Icon[(int)eIcon.GET_ITEM_NEW_00 + itemNo].SetVisible(true);
				this.m_Icon[(int)eIcon.GET_ITEM_NEW_00 + itemNo].StartAnime(0.125f);
			}
		}
		// This value does not last on the path from Open: SetDrawWaitEffect overwrites it right
		// after this method returns.
		this.m_Process = eProcess.CONFIRM;
	}

	/// <summary>
	/// Hides everything the confirm view can show: sprites 0 to 6, the button, all eight texts and
	/// all nine icons. UpdateWaitEffect uses it when a CONFIRM was cancelled.
	/// </summary>
	private void ClearDrawConfirm()
    {
		for (int i = (int)eSprite.WINDOW_CONFIRM_BONUS_01; i <= (int)eSprite.SKILL_TYPE_03; i++)
        {
			this.m_Sprite[i].gameObject.SetActive(false);
		}
		for (int j = (int)eButton.CLOSE_CONFIRM_BONUS; j <= (int)eButton.CLOSE_CONFIRM_BONUS; j++)
        {
			this.m_Button[j].SetVisible(false);
		}
		for (int k = (int)eText.BONUS_NAME; k <= (int)eText.SKILL_COND_02; k++)
        {
			this.m_Text[k].SetVisible(false);
		}
		for (int l = (int)eIcon.SKILL_TYPE_00; l <= (int)eIcon.GET_ITEM_NEW_02; l++)
        {
			this.m_Icon[l].SetVisible(false);
		}
	}

	/// <summary>
	/// Hides every drawable in every array. It needs Init to have run, since it reads all four
	/// arrays.
	/// </summary>
	private void ClearDraw()
    {
		for (int i = 0; i < (int)eSprite.MAX; i++)
        {
			this.m_Sprite[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < (int)eButton.MAX; j++)
        {
			this.m_Button[j].SetVisible(false);
		}
		for (int k = 0; k < (int)eText.MAX; k++)
        {
			this.m_Text[k].SetVisible(false);
		}
		for (int l = 0; l < (int)eIcon.MAX; l++)
        {
			this.m_Icon[l].SetVisible(false);
		}
	}

	public enum eCondition
	{
		BACK_SCENE,
		CHANGE_PROCESS,
		INPUT_BUTTON,
		MAX,
		NULL = -1
	}

	public enum eInput
	{
		CANCEL,
		DETAIL,
		RECEIVE,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// The order matters: Close and IsOpen compare processes as ranges, and m_CancelProcessFlag is
	/// indexed by these values up to MAX.
	/// </summary>
	public enum eProcess
	{
		INIT,
		WAIT,
		OPEN,
		WAIT_EFFECT,
		CONFIRM,
		CLOSE,
		MAX,
		NULL = -1
	}

	private enum eButton
	{
		CLOSE_CONFIRM_BONUS,
		/// <summary>
		/// MAX is one, so every button loop here runs only for CLOSE_CONFIRM_BONUS.
		/// </summary>
		MAX = 1,
		NULL = -1
	}

	private enum eIcon
	{
		SKILL_TYPE_00,
		SKILL_TYPE_01,
		SKILL_TYPE_02,
		SKILL_LEVEL_00,
		SKILL_LEVEL_01,
		SKILL_LEVEL_02,
		GET_ITEM_NEW_00,
		GET_ITEM_NEW_01,
		GET_ITEM_NEW_02,
		MAX,
		NULL = -1
	}

	private enum eItemCond
	{
		UNUSE,
		USE,
		MAX_SKILL_USE_COUNT,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// Entries 0 to 6 must line up with eSprite, since Init builds sprite i from layout entry i.
	/// Entries 7 to 15 must follow eIcon's order.
	/// </summary>
	private enum eLayout
	{
		WINDOW_CONFIRM_BONUS_01,
		WINDOW_CONFIRM_BONUS_02,
		WINDOW_CONFIRM_BONUS_03,
		PLATE_TITLE_CONFIRM_BONUS,
		SKILL_TYPE_01,
		SKILL_TYPE_02,
		SKILL_TYPE_03,
		ICON_SKILL_TYPE_00,
		ICON_SKILL_TYPE_01,
		ICON_SKILL_TYPE_02,
		ICON_SKILL_LEVEL_00,
		ICON_SKILL_LEVEL_01,
		ICON_SKILL_LEVEL_02,
		ICON_GET_ITEM_NEW_00,
		ICON_GET_ITEM_NEW_01,
		ICON_GET_ITEM_NEW_02,
		MAX,
		NULL = -1,
		START = 0
	}

	private enum eSprite
	{
		WINDOW_CONFIRM_BONUS_01,
		WINDOW_CONFIRM_BONUS_02,
		WINDOW_CONFIRM_BONUS_03,
		PLATE_TITLE_CONFIRM_BONUS,
		SKILL_TYPE_01,
		SKILL_TYPE_02,
		SKILL_TYPE_03,
		MAX,
		NULL = -1
	}

	private enum eText
	{
		BONUS_NAME,
		TITLE_WINDOW,
		SKILL_NAME_00,
		SKILL_NAME_01,
		SKILL_NAME_02,
		SKILL_COND_00,
		SKILL_COND_01,
		SKILL_COND_02,
		MAX,
		NULL = -1
	}

	/// <summary>
	/// The snapshot the owner reads after each UpdateInput: whether input is still enabled, the
	/// current process, a condition such as CHANGE_PROCESS or INPUT_BUTTON, the chosen input, and
	/// whether the owner should block its own input.
	/// </summary>
	public class ConnectData
	{
		public bool m_InputEnable;
		public WindowCardReward.eProcess m_Process;
		public WindowCardReward.eCondition m_Condition;
		public bool m_DisableParentInput;
		public WindowCardReward.eInput m_Input;
		public int m_ItemID;
		public ConnectData()
        {
			this.Clear();
		}
		/// <summary>
		/// Resets every field to NULL, false or zero. Both the constructor and each UpdateInput
		/// call use it.
		/// </summary>
		public void Clear()
        {
			this.m_InputEnable = false;
			this.m_Process = WindowCardReward.eProcess.NULL;
			this.m_Condition = WindowCardReward.eCondition.NULL;
			this.m_DisableParentInput = false;
			this.m_Input = WindowCardReward.eInput.NULL;
			this.m_ItemID = 0;
		}
		/// <summary>
		/// Records the input and process state at the end of UpdateInput, after any button handling
		/// has changed them.
		/// </summary>
		public void Set(bool input, WindowCardReward.eProcess proc)
        {
			this.m_InputEnable = input;
			this.m_Process = proc;
		}
	}
}
