using UnityEngine;

/// <summary>
/// Reward window for a mission card: shows up to three rewards with notes and closes on its button.
/// </summary>
public class WindowCardReward : MonoBehaviour
{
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
	private GameSpriteMan.SpriteInit[] m_SpriteInit;
	private GameSprite2D[] m_Sprite;
	private Vector3[] m_SpriteDefaultScale;
	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
	private GameButton[] m_Button;
	private GameFont[] m_Text;
    private IconBase[] m_Icon;
	private bool m_InputEnable;
	private eProcess m_Process;
	private eProcess m_NextProcess;
	private bool[] m_CancelProcessFlag;
	private bool m_InitProcess;
	private float m_ProcessTimer;
	private bool m_ProcessPlayAnimeStart;
	private bool m_ProcessPlayAnimeEnd;
	private bool m_ProcessClearDraw;
	private ConnectData m_Connect;

	private void Awake()
    {
		this.m_InputEnable = false;
		this.m_Process = eProcess.NULL;
		this.m_NextProcess = eProcess.NULL;
		// Six flags, one per eProcess value from INIT to CLOSE.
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

	public void Init(bool open = true)
    {
        // Seven window sprites use layout entries 0 to 6; entries 7 to 15 feed the nine icons
        // below, so the layout must hold 16 entries.
        this.m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		this.m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_SpriteLayout, (int)eLayout.MAX);
		for (int i = 0; i < (int)eSprite.MAX; i++)
        {
			this.m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(this.m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, this.m_Gui.transform);
			this.m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}
        this.m_Button = new GameButton[(int)eButton.MAX];
		this.m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_BtnSpriteLayout, -1);
		int[] array = new int[]
        {
			1
		};
		int num2 = 0;
		for (int j = 0; j < (int)eButton.MAX; j++)
        {
			// Each button takes array[j]+1 sprite entries from the button layout, starting at
			// num2; one button uses entries 0 and 1.
			this.m_Button[j] = MonoSingleton<GameButtonMan>.instance.Create(ref this.m_BtnSpriteInit, array[j] + 1, num2, this.m_Btn.transform, null);
			this.m_Button[j].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
			num2 += array[j] + 1;
		}
		this.m_Text = new GameFont[(int)eText.MAX];
		Vector3[] array2 = new Vector3[]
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
		float[] array3 = new float[]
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
		float[] array4 = new float[]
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
		TextAnchor[] array5 = new TextAnchor[]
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
			this.m_Text[k] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, array2[k].x, array2[k].y, string.Empty, null);
			this.m_Text[k].SetSize(array3[k]);
			this.m_Text[k].SetLineSpacing(array4[k]);
			this.m_Text[k].SetAnchor(array5[k]);
			this.m_Text[k].SetVisible(true);
			// Layer 26 matches the icon layer below so text and icons draw together.
			this.m_Text[k].gameObject.layer = (int)GameSpriteMan.eLayer.WINDOW_2;
			MenuCommon.SetGameObjectPosZ(this.m_Text[k].transform, array2[k].z);
			this.m_Text[k].transform.localScale = Vector3.one;
		}
        this.m_Icon = new IconBase[(int)eIcon.MAX];
		GameSpriteMan.SpriteInit[] array6 = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_IconSkillTypeSpriteLayout, -1);
		for (int l = (int)eIcon.SKILL_TYPE_00; l <= (int)eIcon.SKILL_TYPE_02; l++)
        {
			this.m_Icon[l] = IconBase.Initialize(this.m_SpriteInit[(int)eLayout.ICON_SKILL_TYPE_00 + l], this.m_Gui.transform, array6, 0);
			this.m_Icon[l].SetLayer((int)GameSpriteMan.eLayer.WINDOW_2);
		}
		GameSpriteMan.SpriteInit[] array7 = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_IconSkillLevelSpriteLayout, -1);
		for (int m = (int)eIcon.SKILL_LEVEL_00; m <= (int)eIcon.SKILL_LEVEL_02; m++)
        {
			this.m_Icon[m] = IconBase.Initialize(this.m_SpriteInit[(int)eLayout.ICON_SKILL_TYPE_00 + m], this.m_Gui.transform, array7, 0);
			this.m_Icon[m].SetLayer((int)GameSpriteMan.eLayer.WINDOW_2);
		}
		GameSpriteMan.SpriteInit[] array8 = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(this.m_IconNewSSpriteLayout, -1);
		for (int n = (int)eIcon.GET_ITEM_NEW_00; n <= (int)eIcon.GET_ITEM_NEW_02; n++)
        {
			this.m_Icon[n] = IconBase.Initialize(this.m_SpriteInit[(int)eLayout.ICON_SKILL_TYPE_00 + n], this.m_Gui.transform, array8, 0);
			this.m_Icon[n].SetLayer((int)GameSpriteMan.eLayer.WINDOW_2);
			this.m_Icon[n].StartAnime(0.1f);
		}
		// Everything is parented to the main window sprite so its open and close animations move
		// and scale the whole window.
		Transform transform = this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].transform;
		this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_01].transform.parent = transform;
		this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_03].transform.parent = transform;
		for (int num6 = (int)eSprite.PLATE_TITLE_CONFIRM_BONUS; num6 <= (int)eSprite.SKILL_TYPE_03; num6++)
        {
			this.m_Sprite[num6].transform.parent = transform;
		}
		for (int num7 = (int)eButton.CLOSE_CONFIRM_BONUS; num7 <= (int)eButton.CLOSE_CONFIRM_BONUS; num7++)
        {
			this.m_Button[num7].transform.parent = transform;
		}
		for (int num8 = (int)eText.BONUS_NAME; num8 <= (int)eText.SKILL_COND_02; num8++)
        {
			this.m_Text[num8].transform.parent = transform;
		}
		for (int num9 = (int)eIcon.SKILL_TYPE_00; num9 <= (int)eIcon.GET_ITEM_NEW_02; num9++)
        {
			this.m_Icon[num9].transform.parent = transform;
		}
		this.m_SpriteDefaultScale = new Vector3[(int)eSprite.MAX];
		for (int num10 = 0; num10 < (int)eSprite.MAX; num10++)
        {
			this.m_SpriteDefaultScale[num10] = this.m_Sprite[num10].transform.localScale;
		}
		// Without open, the window starts in INIT and hides its parts over the next frames before
		// reaching WAIT.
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

	public bool Open()
    {
		// Opening is allowed only from WAIT, so a call during init, open or close is ignored.
		if (this.m_Process != eProcess.WAIT)
        {
			return false;
		}
		// Display is built before the state becomes OPEN; UpdateOpen then waits on the open
		// animation of sprite 1.
		this.SetDrawWaitEffect(eProcess.CONFIRM, true);
		this.m_Process = eProcess.OPEN;
		return true;
	}

	public bool Close()
    {
		// Only OPEN... no: closing is allowed only from CONFIRM, since values up to WAIT_EFFECT
		// and from CLOSE on are rejected.
		if (this.m_Process <= eProcess.WAIT_EFFECT || eProcess.CLOSE <= this.m_Process)
        {
			return false;
		}
		// Animation 3 on the main window sprite is the close animation that UpdateClose waits for.
		this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimPlay(3);
		this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].AnimSample();
		this.m_Process = eProcess.CLOSE;
		return true;
	}

	public bool UpdateInput(bool enable = true)
    {
		// Connect data is rebuilt every call, so callers must read it after each UpdateInput.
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
		// True only when input was requested and this call used it up by a button press or touch
		// down.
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
	/// Counts as open from the wait effect up to but not including closing.
	/// </summary>
	public bool IsOpen()
    {
		return (eProcess.WAIT_EFFECT <= this.m_Process && this.m_Process < eProcess.CLOSE) ? true : false;
	}

	/// <summary>
	/// Closed means idle in WAIT, so INIT and NULL also report not closed.
	/// </summary>
	public bool IsClose()
    {
		return (this.m_Process != eProcess.WAIT) ? false : true;
	}

	private void UpdateInit()
    {
		// The first frame in INIT only sets the flag; hiding and the move to WAIT happen on the
		// next frame.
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

	private void UpdateOpen()
    {
		bool flag = true;
		this.m_Connect.m_DisableParentInput = true;
		// Animation 0 is the open animation; once it ends the window accepts input in CONFIRM.
		flag = !this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].IsAnim(0);
		if (flag)
        {
			this.m_Process = eProcess.CONFIRM;
		}
	}

	private void UpdateWaitEffect()
    {
		bool flag = false;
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
            // Only a change to CONFIRM ever completes, after 0.2 seconds; any other next process
            // would stay in WAIT_EFFECT.
            flag = (this.m_ProcessTimer >= 0.2f);
            break;
        case eProcess.CLOSE:
            break;
        }
		if (flag)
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
			// Switching process resets all per-process flags and the timer so the next transition
			// starts clean.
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

	private void UpdateConfirm()
    {
	}

	private void UpdateClose()
    {
		bool flag = false;
		flag = !this.m_Sprite[(int)eSprite.WINDOW_CONFIRM_BONUS_02].IsAnim(3);
		if (flag)
        {
			this.ClearDraw();
			this.m_Process = eProcess.WAIT;
		}
	}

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
				// A touch-down without release also consumes input for this frame so the parent
				// does not react to it.
				if (this.m_Button[i].IsDown())
                {
					this.m_InputEnable = false;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Marks the current process as cancelled, plays the close animation for a cancelled confirm,
	/// prepares the next process's display, then waits in WAIT_EFFECT until UpdateWaitEffect
	/// switches to it.
	/// </summary>
	private void SetDrawWaitEffect(eProcess nextProcess, bool changeProcess = false)
    {
		if (this.m_Process != eProcess.NULL)
        {
			// eProcess values 0 to 5 index the six cancel flags, so NULL (-1) must be skipped.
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
		this.m_Process = eProcess.WAIT_EFFECT;
		this.m_NextProcess = nextProcess;
		this.m_ProcessTimer = 0f;
	}

	private void SetDispConfirm(bool changeProcess = false)
    {
		MenuServerDataMan.SelectMissionCardParam selectMissionCardData = MenuServerDataMan.GetComponent().GetSelectMissionCardData();
		// Rewards past the third are never shown; only three name rows, note rows and icon slots
		// exist.
		int num = (selectMissionCardData.m_ItemNum > WindowCardReward.MAX_CARD_REWARD_ITEM_NUM) ? WindowCardReward.MAX_CARD_REWARD_ITEM_NUM : selectMissionCardData.m_ItemNum;
		// Index 3 is skipped, so the title plate sprite stays as it was while the three window
		// sprites are turned on.
		for (int i = (int)eSprite.WINDOW_CONFIRM_BONUS_01; i <= (int)eSprite.PLATE_TITLE_CONFIRM_BONUS; i++)
        {
			if (i != (int)eSprite.PLATE_TITLE_CONFIRM_BONUS)
            {
				this.m_Sprite[i].gameObject.SetActive(true);
			}
		}
		for (int j = 0; j < WindowCardReward.MAX_CARD_REWARD_ITEM_NUM; j++)
        {
			int index = (int)eSprite.SKILL_TYPE_01 + j;
			// Item icon sprites 4 to 6 are only active for the rewards actually present; with zero
			// rewards all three stay hidden.
			bool active = (j >= num) ? false : true;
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
			bool isDraw = (m >= num) ? false : true;
			this.m_Text[(int)eText.SKILL_NAME_00 + m].SetVisible(isDraw);
			this.m_Text[(int)eText.SKILL_COND_00 + m].SetVisible(isDraw);
		}
		this.m_Text[(int)eText.BONUS_NAME].SetText(selectMissionCardData.m_Title);
		this.m_Text[(int)eText.TITLE_WINDOW].SetText(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_TEXT_COMPLETE_REWARD));
		// Skill type icons are always hidden here and never turned back on in this method.
		for (int n = 0; n < WindowCardReward.MAX_CARD_REWARD_ITEM_NUM; n++)
        {
			this.m_Icon[n].SetVisible(false);
		}
		for (int num2 = 0; num2 < num; num2++)
        {
			int num3 = selectMissionCardData.m_ItemID[num2];
			string text2 = string.Empty;
			bool normalIconFix = false;
			string text3 = string.Empty;
			float size = 0.6f;
			int num4 = -1;
			switch (selectMissionCardData.m_ItemKind[num2])
            {
            case MenuServerDataMan.eItemKind.MONEY:
                text2 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_CONTENT_GET_NJS, new object[]
                {
                    selectMissionCardData.m_ItemValue[num2]
                });
                normalIconFix = true;
                {
                    // The sum is an int, so a very large held amount plus the reward could
                    // overflow and wrap negative, which would skip the over-cap note.
                    int num5 = MonoSingleton<UserData>.instance.GameMoney + selectMissionCardData.m_ItemValue[num2];
                    // Money above 999999999 after adding the reward shows the "not get" note
                    // instead of a count.
                    if (num5 > BattleConst.MONEY_MAX)
                    {
                        text3 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_NOT_GET);
                    }
                }
                break;
            case MenuServerDataMan.eItemKind.GOLD:
                text2 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_CONTENT_GET_NJG, new object[]
                {
                    selectMissionCardData.m_ItemValue[num2]
                });
                normalIconFix = true;
                {
                    int num6 = MonoSingleton<UserData>.instance.SpecialMoney + selectMissionCardData.m_ItemValue[num2];
                    // The special currency cap checked here is 9999.
                    if (num6 > BattleConst.GOLD_MAX)
                    {
                        text3 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_NOT_GET);
                    }
                }
                break;
            case MenuServerDataMan.eItemKind.CONSUME_ITEM:
                {
                    ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData(num3);
                    text2 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_CONSUME_ITEM_SYMPLE, new object[]
                    {
                    selectMissionCardData.m_ItemValue[num2],
                    data.Name
                    });
                    normalIconFix = true;
                    int num7 = data.HaveNum + selectMissionCardData.m_ItemValue[num2];
                    // Consumables show the after-receipt count up to 99; above that the "not get"
                    // note replaces it, e.g. 98 held plus 3 gives 101.
                    text3 = ((num7 <= BattleConst.CONSUME_ITEM_MAX) ? MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_CONTENT_GET_AFTER_COUNT, new object[]
                    {
                    num7
                    }) : MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_NOT_GET));
                    break;
                }
            case MenuServerDataMan.eItemKind.EDIT_PARTS:
                {
                    EditPartsData data2 = MonoSingleton<EditPartsInfo>.instance.GetData(num3);
                    int length_Card = 34;
                    text2 = MenuCommon.ConvertCheckCodeText(data2.Name, length_Card);
                    normalIconFix = data2.HaveFlag;
                    if (normalIconFix)
                    {
                        text3 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_HAVE_ITEM);
                    }
                    break;
                }
            case MenuServerDataMan.eItemKind.TECHNIC:
                {
                    SkillInfoData data3 = MonoSingleton<SkillInfo>.instance.GetData(num3);
                    text2 = "\n" + data3.SkillName;
                    normalIconFix = data3.HaveFlag;
                    num4 = data3.SkillRange;
                    if (normalIconFix)
                    {
                        int defaultCount = data3.DefaultCount;
                        int baseAddCount = data3.BaseAddCount;
                        int num8 = defaultCount + baseAddCount;
                        if (num8 >= BattleConst.SKILL_COUNT_MAX)
                        {
                            text3 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_MAX_SKILL_USE_COUNT);
                        }
                        else
                        {
                            int num9 = num8 + 1;
                            // The bonus shown after "＋" drops by one when the new count plus
                            // AddCount would pass 99, e.g. 95+1=96 with AddCount 4 gives 100, so
                            // "＋3" is shown; a result below 1 shows no bonus at all.
                            int i = (num9 + data3.AddCount <= BattleConst.SKILL_COUNT_MAX) ? data3.AddCount : (data3.AddCount - 1);
                            string arg = (i >= 1) ? ("＋" + i) : string.Empty;
                            string param = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.COMMON_PARAM_SKILL_USE_COUNT_STRING, new object[]
                            {
                            num9 + arg
                            });
                            text3 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_GET_AFTER_SKILL_USE_COUNT, new object[]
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
                    PerformanceInfoData data4 = MonoSingleton<PerformanceInfo>.instance.GetData(num3);
                    text2 = data4.m_Name;
                    normalIconFix = data4.m_HaveFlag;
                    if (normalIconFix)
                    {
                        text3 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_HAVE_ITEM);
                    }
                    break;
                }
            case MenuServerDataMan.eItemKind.VOICE:
                {
                    int voiceCharacterID = MenuCommon.GetVoiceCharacterID(num3);
                    VoiceInfoData data5 = MonoSingleton<VoiceInfo>.instance.GetData(voiceCharacterID);
                    text2 = data5.m_Name;
                    normalIconFix = data5.m_HaveFlag;
                    if (normalIconFix)
                    {
                        text3 = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCR_MESSAGE_HAVE_ITEM);
                    }
                    break;
                }
            }
			this.m_Text[(int)eText.SKILL_NAME_00 + num2].SetText(text2);
			this.m_Text[(int)eText.SKILL_COND_00 + num2].SetText(text3);
			this.m_Text[(int)eText.SKILL_COND_00 + num2].SetSize(size);
			string name = string.Empty;
			string path = string.Empty;
			// A true result means a plain texture is loaded and its full size used as the UV rect;
			// otherwise the sprite is switched by name and path.
			bool itemIconTexturePath = MenuCommon.GetItemIconTexturePath(ref name, ref path, selectMissionCardData.m_ItemKind[num2], num3, true);
			int num10 = (int)eSprite.SKILL_TYPE_01 + num2;
			if (itemIconTexturePath)
            {
				Texture texture = MonoSingleton<GameDataMan>.instance.LoadTexture(name);
				this.m_Sprite[num10].SetTexture(texture);
				this.m_Sprite[num10].SetUv(new Rect(0f, 0f, (float)texture.width, (float)texture.height), false);
			}
            else
            {
				this.m_Sprite[num10].ChangeSpriteTexture(name, path, true);
			}
			// These kinds get their icon scaled to 0.85 of its scale at Init; the others get that
			// scale back.
			if (selectMissionCardData.m_ItemKind[num2] == MenuServerDataMan.eItemKind.PERFORMANCE || selectMissionCardData.m_ItemKind[num2] == MenuServerDataMan.eItemKind.VOICE || selectMissionCardData.m_ItemKind[num2] == MenuServerDataMan.eItemKind.EDIT_PARTS)
            {
				this.m_Sprite[num10].transform.localScale = this.m_SpriteDefaultScale[num10] * 0.85f;
			}
            else
            {
				this.m_Sprite[num10].transform.localScale = this.m_SpriteDefaultScale[num10];
			}
			// Only skills set a range, so the level icon appears only for technique rewards.
			if (num4 >= 0)
            {
				this.m_Icon[(int)eIcon.SKILL_LEVEL_00 + num2].SetVisible(true);
				this.m_Icon[(int)eIcon.SKILL_LEVEL_00 + num2].ChangeDisp(num4);
			}
			// The animated "new" mark shows for rewards the player does not yet hold; money, gold
			// and consumables always count as held.
			if (!normalIconFix)
            {
				this.m_Icon[(int)eIcon.GET_ITEM_NEW_00 + num2].SetVisible(true);
				this.m_Icon[(int)eIcon.GET_ITEM_NEW_00 + num2].StartAnime(0.125f);
			}
		}
		// Setting CONFIRM here is overwritten at once by SetDrawWaitEffect, which moves to
		// WAIT_EFFECT after this returns.
		this.m_Process = eProcess.CONFIRM;
	}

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
		public void Clear()
        {
			this.m_InputEnable = false;
			this.m_Process = WindowCardReward.eProcess.NULL;
			this.m_Condition = WindowCardReward.eCondition.NULL;
			this.m_DisableParentInput = false;
			this.m_Input = WindowCardReward.eInput.NULL;
			this.m_ItemID = 0;
		}
		public void Set(bool input, WindowCardReward.eProcess proc)
        {
			this.m_InputEnable = input;
			this.m_Process = proc;
		}
	}
}
