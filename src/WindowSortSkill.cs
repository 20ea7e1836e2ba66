/*
 * Builds and runs a skill sort window: a frame of nine stretched sprite pieces plus a title plate,
 * toggle buttons for sort type, level and wrestler, two limited-filter buttons, a sort button and
 * a close button. Init creates all of these under the GUI and BTN children made in Awake. Open and
 * Close start the center piece's animation, and Update steps the INIT/WAIT/OPEN/DISP/CLOSE process
 * until that animation ends. While the window is in DISP the owner calls UpdateInput each frame
 * and reads the outcome from the ConnectData returned by GetConnectData. A sort press runs
 * SkillInfo.ListSort and copies the chosen indices into that ConnectData.
 */
using UnityEngine;

public class WindowSortSkill : MonoBehaviour
{
	//-------------------------------------------------------------------------
	// DEFINE.
	//-------------------------------------------------------------------------
	private const float PIECE_SIZE = 32f;

	//-------------------------------------------------------------------------
	// ENUM.
	//-------------------------------------------------------------------------
	public enum eCondition
	{
		CHANGE_PROCESS = 0,
		/// <summary>
		/// INPUT_BUTTON is the condition UpdateInputDisp writes for sort, close or a tap outside
		/// the frame; Clear resets the condition to NULL at the start of every UpdateInput.
		/// </summary>
		INPUT_BUTTON,

		MAX,
		NULL = -1,
	};

	public enum eInput
	{
		/// <summary>
		/// OK comes only from the sort button; CANCEL comes from the close button or a tap outside
		/// the frame.
		/// </summary>
		OK = 0,
		CANCEL,

		MAX,
		NULL = -1,
	};

	public enum eProcess
	{
		/// <summary>
		/// Runs INIT to WAIT once, then WAIT, OPEN, DISP, CLOSE and back to WAIT for each opening;
		/// Open needs WAIT and Close needs DISP.
		/// </summary>
		INIT = 0,
		WAIT,
		OPEN,
		DISP,
		CLOSE,

		MAX,
		NULL = -1,
	}
	private enum eSprite
	{
		/// <summary>
		/// Indices into m_Sprite. CC is the center piece that every other piece, button and text is
		/// parented to; the letters give the side and row SetSize puts each piece in, so LU is the
		/// left upper corner.
		/// </summary>
		CC = 0,
		LU,
		LD,
		RU,
		RD,
		CU,
		CD,
		LC,
		RC,
		PLATE_TITLE,

		MAX,
		NULL = -1,
	}

	private enum eLayout
	{
		START = 0,

		CC = 0,
		LU = 1,
		LD = 2,
		RU = 3,
		RD = 4,
		CU = 5,
		CD = 6,
		LC = 7,
		RC = 8,
		PLATE_TITLE = 9,

		MAX,
		NULL = -1,
	}

	private enum eText
	{
		MESSAGE = 0,

		MAX,
	}

	private enum eButton
	{
		/// <summary>
		/// Buttons by index: 0-4 sort type, 5-11 level, 12 and 13 the HAVE and EVENT limited
		/// buttons, 14-49 wrestler, PLAY_SORT 50 and CLOSE 51, so MAX is 52. A group's selection
		/// index is the button index minus the group's first index.
		/// </summary>
		SORT_00_01 = 0,
		SORT_00_02,
		SORT_00_03,
		SORT_00_04,
		SORT_00_05,
		SORT_01_01,
		SORT_01_02,
		SORT_01_03,
		SORT_01_04,
		SORT_01_05,
		SORT_01_06,
		SORT_01_07,
		SORT_02_01,
		SORT_02_02,
		SORT_03_01,
		SORT_03_02,
		SORT_03_03,
		SORT_03_04,
		SORT_03_05,
		SORT_03_06,
		SORT_03_07,
		SORT_03_08,
		SORT_03_09,
		SORT_03_10,
		SORT_03_11,
		SORT_03_12,
		SORT_03_13,
		SORT_03_14,
		SORT_03_15,
		SORT_03_16,
		SORT_03_17,
		SORT_03_18,
		SORT_03_19,
		SORT_03_20,
		SORT_03_21,
		SORT_03_22,
		SORT_03_23,
		SORT_03_24,
		SORT_03_25,
		SORT_03_26,
		SORT_03_27,
		SORT_03_28,
		SORT_03_29,
		SORT_03_30,
		SORT_03_31,
		SORT_03_32,
		SORT_03_33,
		SORT_03_34,
		SORT_03_35,
		SORT_03_36,
		PLAY_SORT,
		CLOSE,

		MAX,
		NULL = -1,

		// 追加.
		SORT_LAST_TYPE = 4,
		/// <summary>
		/// These reuse button indices as group ends: SORT_LAST_LEVEL+1 and +2 are the limited
		/// buttons, and the wrestler group starts at SORT_LAST_LEVEL+3, index 14.
		/// </summary>
		SORT_LAST_LEVEL = 11,
		SORT_LAST_WRESTLER = 49,
	}

	public enum eSortLimited
	{
		/// <summary>
		/// HAVE pairs with button 12 and EVENT with button 13; the limited arrays in Awake have
		/// size 2 to match MAX.
		/// </summary>
		HAVE = 0,
		EVENT,

		MAX,
		NULL = -1,
	}

	//-------------------------------------------------------------------------
	// INNER CLASS.
	//-------------------------------------------------------------------------
	public class ConnectData
	{
		//-------------------------------------------------------------------------
		// MEMBER VARIABLE.
		//-------------------------------------------------------------------------
		public bool m_InputEnable;
		/// <summary>
		/// Set writes m_InputEnable and m_Process at the end of each UpdateInput that reaches DISP;
		/// Clear resets them at its start.
		/// </summary>
		public eProcess m_Process;

		public eCondition m_Condition;
		/// <summary>
		/// Clear does not reset m_Input, so it keeps its last value; check that m_Condition is
		/// INPUT_BUTTON before reading it.
		/// </summary>
		public eInput m_Input;

		/// <summary>
		/// Last sorted selection: type 0-4, level 0-6 (6 means all levels) and wrestler 0-35. These
		/// are written only when the sort button is pressed.
		/// </summary>
		public int m_SortSkillType;
		public int m_SortSkillLevel;
		public int m_SortSkillWrestler;
		public bool[] m_SortLimitedFlag;

		//-------------------------------------------------------------------------
		// PROC.
		//-------------------------------------------------------------------------
		public ConnectData()
		{
			Clear();
			m_Input = eInput.NULL;
			m_SortSkillType = 0;
			// Level 6 matches the default in Awake; the PLAY_SORT table turns it into -1, all
			// levels.
			m_SortSkillLevel = 6;
			m_SortSkillWrestler = 0;
			// Sized by eSortLimited.MAX so the sort branch can copy both flags by index.
			m_SortLimitedFlag = new bool[(int)eSortLimited.MAX];
			for(int i=0; i<(int)eSortLimited.MAX; ++i)
			{
				m_SortLimitedFlag[i] = false;
			}
		}

		/// <summary>
		/// Resets only the per-call fields; the sort selection and m_Input survive.
		/// </summary>
		public void Clear()
		{
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
		}

		public void Set(bool input, eProcess proc)
		{
			m_InputEnable = input;
			m_Process = proc;
		}
	}

	//-------------------------------------------------------------------------
	// MEMBER VARIABLE.
	//-------------------------------------------------------------------------
	[SerializeField]
	private TextAsset m_SpriteLayout;   // 窓のレイアウトデータ.
	/// <summary>
	/// Init reads this data two consecutive entries per button, walking it with blayout.
	/// </summary>
	[SerializeField]
	private TextAsset m_BtnSpriteLayout;   // ボタンのレイアウトデータ.

	private GameObject m_Gui;
	private GameObject m_Btn;
	private GameSpriteMan.SpriteInit[] m_SpriteInit;
	private GameSprite2D[] m_Sprite;
	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
	private GameButton[] m_Button;
	private GameFont[] m_Text;
	private GameSpriteMan.eLayer m_Layer;
	/// <summary>
	/// A value of -1 keeps each piece's depth from the layout data; Init applies this depth only
	/// when it is 1 or more.
	/// </summary>
	private float m_Depth;

	private bool m_InputEnable;
	private Vector2 m_WindowSize;

	private int m_SortSkillType;
	private int m_SortSkillLevel;
	private int m_SortSkillWrestler;
	/// <summary>
	/// Holds the committed value while a button of that group is held for a preview; -1 means no
	/// preview is showing.
	/// </summary>
	private int m_OldSortSkillType;
	private int m_OldSortSkillLevel;
	private int m_OldSortSkillWrestler;
	private bool[] m_SortLimitedFlag;              // ソートする条件で限定かどうか.
	private bool[] m_SortLimitedOnTimingFlag;      // タッチしている瞬間だけ処理を行うためのフラグ.
	private int[] m_SortLimitedButtonLayout;       // 限定ボタンのレイアウト種類管理用.

	private eProcess m_Process;
	/// <summary>
	/// Lets UpdateInit wait one extra frame before hiding everything.
	/// </summary>
	private bool m_InitProcess;

	/// <summary>
	/// GetConnectData always returns this same instance. UpdateInput clears it first, and
	/// UpdateInputDisp writes results into it.
	/// </summary>
	private ConnectData m_Connect;

	//-------------------------------------------------------------------------
	// PROC.
	//-------------------------------------------------------------------------
	void Awake()
	{
		m_Layer = GameSpriteMan.eLayer.FRONT;
		m_Depth = -1f;
		m_InputEnable = false;
		m_WindowSize = Vector2.zero;
		m_SortSkillType = 0;
		m_SortSkillLevel = 6;
		m_SortSkillWrestler = 0;
		m_OldSortSkillType = -1;
		m_OldSortSkillLevel = -1;
		m_OldSortSkillWrestler = -1;
		// The literal size 2 equals eSortLimited.MAX; a layout of -1 marks limited buttons that
		// Init has not created yet.
		m_SortLimitedFlag = new bool[2];
		m_SortLimitedOnTimingFlag = new bool[2];
		m_SortLimitedButtonLayout = new int[2];
		for (int i=0; i<2; ++i) {
			m_SortLimitedFlag[i] = false;
			m_SortLimitedOnTimingFlag[i] = false;
			m_SortLimitedButtonLayout[i] = -1;
		}

		m_Process = eProcess.NULL;
		m_InitProcess = false;

		m_Connect = new ConnectData();

		// These two children are the parents Init passes when it creates the window pieces and the
		// buttons.
		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = this.transform;

		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = this.transform;

	}

	void Update()
	{
		// NULL, the value from Awake, matches no case, so nothing runs until Init sets a process.
		switch(m_Process)
		{
		case eProcess.INIT:	UpdateInit();	break;					
		case eProcess.WAIT:	UpdateWait();	break;
		case eProcess.OPEN:	UpdateOpen();	break;
		case eProcess.DISP:	UpdateDisp();	break;
		case eProcess.CLOSE:	UpdateClose();	break;
		}
	}

	/// <summary>
	/// Must run before any other public call, since it allocates m_Sprite, m_Button and m_Text,
	/// which they all index. With open true the window goes to WAIT and opens at once. With open
	/// false it starts in INIT, and UpdateInit hides everything on the second Update.
	/// </summary>
	public void Init(GameSpriteMan.eLayer layer, bool open=true, float depth=-1f)
	{
		m_Layer = layer;
		m_Depth = depth;

		//------------------------------------------------------.
		// 窓.
		//------------------------------------------------------.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eSprite.MAX);
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for(int j=0; j<(int)eSprite.MAX; ++j)
		{
			int l = j;
			// Any depth below 1, including the default -1, leaves the layout data's depth.
			if(m_Depth >= 1f)
			{
				m_SpriteInit[l].m_Depth = m_Depth;
			}
			m_Sprite[j] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[l], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[j].SetLayer(m_Layer);
		}

		//------------------------------------------------------.
		// ボタン.
		//------------------------------------------------------.
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
		// Each entry is one less than the number of layout entries a button takes. With all ones,
		// every button takes two entries and button j starts at entry 2j.
		int[] btnLayoutCount = new int[] {
			1, 1, 1, 1, 1, 	// SORT_00_01 ~ SORT_00_05.
			1, 1, 1, 1, 1, 1, 1,	// SORT_01_01 ~ SORT_01_07.
			1, 1,		// SORT_02_01 ~ SORT_02_02.
			// ここから格闘家リスト.
			1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
			1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 
			1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 
			1, 1, 1, 1, 1, 1,

			1, 1,								// PLAY_SORT, CLOSE.
		};
		int blayout = 0;
		m_Button = new GameButton[(int)eButton.MAX];
		for(int j=0; j<(int)eButton.MAX; ++j)
		{
			m_Button[j] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, btnLayoutCount[j]+1, blayout, m_Btn.transform);
			m_Button[j].SetLayer(m_Layer);

			// 限定ボタンのレイアウト種類を記録しておく.
			if(j == 12) {
				// With every count at 1 this stores entry 24 for button 12 and 26 for button 13;
				// SetDispButtonSortLimited uses entry n when the flag is off and n+1 when it is
				// on.
				m_SortLimitedButtonLayout[(int)eSortLimited.HAVE] = blayout;
			}else if(j == 13) {
				m_SortLimitedButtonLayout[(int)eSortLimited.EVENT] = blayout;
			}

			// This +1 must match the count given to Create above, or every later button starts at
			// the wrong entry.
			blayout += btnLayoutCount[j]+1;
		}
		// Only the type, level and wrestler groups get this call; the loops jump from
		// SORT_LAST_LEVEL to SORT_LAST_LEVEL+3, skipping buttons 12-13, and stop before PLAY_SORT
		// and CLOSE.
		for(int j=0; j<=(int)eButton.SORT_LAST_TYPE; ++j)
		{
			m_Button[j].SetToggleReactionOff(true);
		}
		for(int j=(int)eButton.SORT_LAST_TYPE+1; j<=(int)eButton.SORT_LAST_LEVEL; ++j)
		{
			m_Button[j].SetToggleReactionOff(true);
		}
		for(int j=(int)eButton.SORT_LAST_LEVEL+3; j<=(int)eButton.SORT_LAST_WRESTLER; ++j)
		{
			m_Button[j].SetToggleReactionOff(true);
		}

		//------------------------------------------------------.
		// フォント.
		//------------------------------------------------------.
		m_Text = new GameFont[(int)eText.MAX];
		// A single message text under the center piece; it starts hidden and SetDisp shows it.
		for(int j=0; j<(int)eText.MAX; ++j)
		{
			m_Text[j] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 0f, 0f, string.Empty, null);
			m_Text[j].SetSize(0.6f);
			m_Text[j].SetLineSpacing(0.7f);
			m_Text[j].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[j].SetVisible(false);
			m_Text[j].gameObject.layer = (int)m_Layer;
			m_Text[j].transform.parent = m_Sprite[(int)eSprite.CC].transform;
			m_Text[j].transform.localPosition = new Vector3(0f,0f,-1f);	// タイトルの次に表示されるように少しZ値調整.
			m_Text[j].transform.localScale = Vector3.one;
			m_Text[j].transform.name = "FONT_WINDOW_MESSAGE";
		}

		// この下に続くエレメントが親の設定.
		Transform parent = m_Sprite[0].transform;
		// Parenting all pieces and buttons to the center piece lets SetPosition move the whole
		// window by moving only m_Sprite[0].
		m_Sprite[1].transform.parent = parent;
		m_Sprite[2].transform.parent = parent;
		m_Sprite[3].transform.parent = parent;
		m_Sprite[4].transform.parent = parent;
		m_Sprite[5].transform.parent = parent;
		m_Sprite[6].transform.parent = parent;
		m_Sprite[7].transform.parent = parent;
		m_Sprite[8].transform.parent = parent;
		m_Sprite[9].transform.parent = parent;
		// The four loops cover buttons 0-4, 5-11, 12-13 and 14-49; with the two lines after them,
		// every button is reparented.
		for(int j=0; j<=(int)eButton.SORT_LAST_TYPE; ++j)
		{
			m_Button[j].transform.parent = parent;
		}
		for(int j=(int)eButton.SORT_LAST_TYPE+1; j<=(int)eButton.SORT_LAST_LEVEL; ++j)
		{
			m_Button[j].transform.parent = parent;
		}
		for(int j=(int)eButton.SORT_LAST_LEVEL+1; j<=(int)eButton.SORT_LAST_LEVEL+2; ++j)
		{
			m_Button[j].transform.parent = parent;
		}
		for(int j=(int)eButton.SORT_LAST_LEVEL+3; j<=(int)eButton.SORT_LAST_WRESTLER; ++j)
		{
			m_Button[j].transform.parent = parent;
		}
		m_Button[(int)eButton.PLAY_SORT].transform.parent = parent;
		m_Button[(int)eButton.CLOSE].transform.parent = parent;

		if(open)
		{
			m_Process = eProcess.WAIT;

			Open();
		}else{
			m_Process = eProcess.INIT;
		}
	}

	/// <summary>
	/// Returns false unless in WAIT, so calls during OPEN, DISP or CLOSE are ignored. It shows
	/// everything and starts the center piece's OPEN animation; UpdateOpen moves to DISP when that
	/// animation ends.
	/// </summary>
	public bool Open()
	{
		if(m_Process != eProcess.WAIT)
		{
			return false;
		}

		// 表示をセット.
		SetDisp();

		int i = (int)eSprite.CC;
		m_Sprite[i].AnimPlay((int)GameSprite2D.ANIM_DEFAULT.OPEN);
		m_Sprite[i].AnimSample();
		
		m_Process = eProcess.OPEN;

		return true;
	}
	
	/// <summary>
	/// Works only from DISP. UpdateClose hides everything and returns to WAIT once the CLOSE
	/// animation stops.
	/// </summary>
	public bool Close()
	{
		if(m_Process != eProcess.DISP)
		{
			return false;
		}

		int i = (int)eSprite.CC;
		m_Sprite[i].AnimPlay((int)GameSprite2D.ANIM_DEFAULT.CLOSE);
		m_Sprite[i].AnimSample();

		m_Process = eProcess.CLOSE;

		return true;
	}

	/// <summary>
	/// The owner calls this each frame. Clearing m_Connect first means a result is visible only for
	/// the call that produced it. Returns true only when input was allowed and a button took it. A
	/// tap outside the frame sets CANCEL but leaves m_InputEnable true, so that call returns false
	/// and the cancel must be read from ConnectData.
	/// </summary>
	public bool UpdateInput(bool enable=true)
	{
		m_Connect.Clear();

		if(m_Process != eProcess.DISP)
		{
			return false;
		}
		
		m_InputEnable = enable;
		
		UpdateInputDisp();
		
		// The flag is recorded after handling, so it is false when this call took the input.
		m_Connect.Set(m_InputEnable, m_Process);
		
		return enable == true && m_InputEnable == false;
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
		gameObject.SetActive(active);
	}
	
	// ポジション設定.
	public void SetPosition(float x, float y, float z=-1f)
	{
		// A negative z, the default, keeps the center piece's current z.
		z = z < 0f ? m_Sprite[0].transform.localPosition.z : z;
		m_Sprite[0].SetPosition(x, y, z);
	}

	// ウインドウのサイズセット.
	public void SetSize(float width, float height)
	{
		// The center piece's current position is taken as the window center, so call SetPosition
		// before SetSize.
		Vector2 pos = m_Sprite[0].GetPosition();

		// Each side is clamped to 64 so the stretched middle never goes negative; a width of 50
		// becomes 64, giving a w2 of 0.
		float min = PIECE_SIZE*2f;
		width = width < min ? min : width;
		height = height < min ? min : height;
		m_WindowSize = new Vector2(width, height);

		// w2 and h2 are the stretched inner size; corners stay 32 by 32, and each edge stretches
		// along one axis only.
		float w2 = width - PIECE_SIZE*2f;
		float h2 = height - PIECE_SIZE*2f;

		for(int i=0; i<(int)eSprite.MAX; ++i)
		{
			m_Sprite[i].transform.localScale = Vector3.one;
		}

		// PLATE_TITLE, index 9, is neither sized nor moved here.
		m_Sprite[1].SetVertices(PIECE_SIZE, PIECE_SIZE, true);
		m_Sprite[5].SetVertices(w2, PIECE_SIZE, true);
		m_Sprite[3].SetVertices(PIECE_SIZE, PIECE_SIZE, true);
		m_Sprite[7].SetVertices(PIECE_SIZE, h2, true);
		m_Sprite[0].SetVertices(w2, h2, true);
		m_Sprite[8].SetVertices(PIECE_SIZE, h2, true);
		m_Sprite[2].SetVertices(PIECE_SIZE, PIECE_SIZE, true);
		m_Sprite[6].SetVertices(w2, PIECE_SIZE, true);
		m_Sprite[4].SetVertices(PIECE_SIZE, PIECE_SIZE, true);

		// For 200 by 100: w2 is 136, h2 is 36, x is 84 and y is 34, so after the offset the left
		// upper corner sits at pos.x-82, pos.y-32.
		float x = w2 * 0.5f + PIECE_SIZE*0.5f;
		float y = h2 * 0.5f + PIECE_SIZE*0.5f;
		float z = m_Sprite[0].transform.localPosition.z;
		// Pulls each outer piece 2 units toward the center so it overlaps its neighbour. In the
		// example the corner spans 66 to 98 from the center and the top edge spans -68 to 68.
		float offset = 2f;
		m_Sprite[1].SetPosition(new Vector3(pos.x - x + offset, pos.y - y + offset, z));
		m_Sprite[5].SetPosition(new Vector3(pos.x, pos.y - y + offset, z));
		m_Sprite[3].SetPosition(new Vector3(pos.x + x - offset, pos.y - y + offset, z));
		m_Sprite[7].SetPosition(new Vector3(pos.x - x + offset, pos.y, z));
		m_Sprite[0].SetPosition(new Vector3(pos.x, pos.y, z));
		m_Sprite[8].SetPosition(new Vector3(pos.x + x - offset, pos.y, z));
		m_Sprite[2].SetPosition(new Vector3(pos.x - x + offset, pos.y + y - offset, z));
		m_Sprite[6].SetPosition(new Vector3(pos.x, pos.y + y - offset, z));
		m_Sprite[4].SetPosition(new Vector3(pos.x + x - offset, pos.y + y - offset, z));

	}

	public Vector2 GetSize() { return m_WindowSize; }
	
	// 開いてる？.
	public bool IsOpen()
	{
		// True only after the open animation has finished, not while OPEN or CLOSE is playing.
		return m_Process == eProcess.DISP ? true : false;
	}
	
	// 終了してる？.
	public bool IsClose()
	{
		// WAIT counts as closed; INIT does not, so a window made with open false reports closed
		// only after UpdateInit's second frame.
		return m_Process == eProcess.WAIT ? true : false;
	}

	// 枠のルートTransform取得.
	public Transform GetRootTransform()
	{
		return m_Sprite[(int)eSprite.CC].transform;
	}

	// レイヤー設定.
	public void SetLayer(GameSpriteMan.eLayer layer)
	{
		m_Layer = layer;

		// Needs Init first; reapplies the layer to every piece, button and text object.
		for(int l=0; l<(int)eSprite.MAX; ++l)
		{
			m_Sprite[l].SetLayer(m_Layer);
		}

		for(int i=0; i<(int)eButton.MAX; ++i)
		{
			m_Button[i].SetLayer(m_Layer);
		}

		for(int i=0; i<(int)eText.MAX; ++i)
		{
			m_Text[i].gameObject.layer = (int)m_Layer;
		}
	}

	// ソート条件をセット.
	public void SetSortCategory(int type, int level, int wrestler, bool[] limited)
	{
		// Restores a selection, such as the indices copied into ConnectData on sort. It needs Init
		// first, limited must hold at least eSortLimited.MAX entries, and the values are not
		// range-checked here. Drawing with true sets the real toggle state.
		m_SortSkillType = type;
		m_SortSkillLevel = level;
		m_SortSkillWrestler = wrestler;
		for(int i=0; i<(int)eSortLimited.MAX; ++i)
		{
			m_SortLimitedFlag[i] = limited[i];
		}

		SetDispButtonToggleSortType(true);
		SetDispButtonToggleSortLevel(true);
		SetDispButtonToggleSortWrestler(true);
		SetDispButtonSortLimited();
	}

	//---------------------------------------------------------------.
	private void UpdateInit()
	{
		// The first call only sets the flag; the second hides everything and enters WAIT. The
		// delay happens once, since nothing resets m_InitProcess.
		if(m_InitProcess == false)
		{
			m_InitProcess = true;
		}else{
			ClearDraw();
			
			m_Process = eProcess.WAIT;
		}
	}

	private void UpdateWait()
	{
	}
	
	private void UpdateOpen()
	{
		bool flag = true;
		
		int i = (int)eSprite.CC;
		// Only the center piece's animation is polled.
		flag = m_Sprite[i].IsAnim((int)GameSprite2D.ANIM_DEFAULT.OPEN) == false ? true : false;
		
		// 全てのアニメーションが終了したらオープンプロセス終了.
		if(flag)
		{
			m_Process = eProcess.DISP;
		}
	}
	
	private void UpdateDisp()
	{
	}
	
	private void UpdateClose()
	{
		bool flag = true;
		
		int i = (int)eSprite.CC;
		flag = m_Sprite[i].IsAnim((int)GameSprite2D.ANIM_DEFAULT.CLOSE) == false ? true : false;
		
		// 全てのアニメーションが終了したらクローズプロセス終了.
		if(flag)
		{
			ClearDraw();
			
			// Restores unit scale on every piece after hiding.
			for(int j=0; j<(int)eSprite.MAX; ++j)
			{
				m_Sprite[j].transform.localScale = new Vector3(1f,1f,1f);
			}
			
			m_Process = eProcess.WAIT;
		}
	}

	private void SetDisp()
	{
		for(int i=0; i<(int)eSprite.MAX; ++i)
		{
			// Everything is shown at the start of Open.
			m_Sprite[i].gameObject.SetActive(true);
		}
		// Buttons and text appear along with the frame; ClearDraw undoes this and also empties the
		// text.
		for(int i=0; i<(int)eButton.MAX; ++i)
		{
			m_Button[i].gameObject.SetActive(true);
		}
		for(int i=0; i<(int)eText.MAX; ++i)
		{
			m_Text[i].SetVisible(true);
		}
	}

	private void ClearDraw()
	{
		for(int i=0; i<(int)eSprite.MAX; ++i)
		{
			m_Sprite[i].gameObject.SetActive(false);
		}
		for(int i=0; i<(int)eButton.MAX; ++i)
		{
			m_Button[i].gameObject.SetActive(false);
		}
		for(int i=0; i<(int)eText.MAX; ++i)
		{
			m_Text[i].SetText(string.Empty);
			m_Text[i].SetVisible(false);
		}
	}

	/// <summary>
	/// Handles one frame of input in a fixed order: type, level, wrestler, the two limited buttons,
	/// sort, close, then an outside tap. The first group to take input clears m_InputEnable, so
	/// later groups skip their checks, and a committed toggle returns at once. A held toggle only
	/// previews by marking the display without changing the committed value.
	/// </summary>
	private void UpdateInputDisp()
	{
		bool found1 = false;
		for(int i=0; i<=(int)eButton.SORT_LAST_TYPE; ++i)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsToggle())
				{
					m_InputEnable = false;
					m_SortSkillType = i;
					m_OldSortSkillType = -1;
					SetDispButtonToggleSortType(true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				if(m_Button[i].IsDown())
				{
					m_InputEnable = false;
					// The preview is drawn once per press; the saved value stays until the toggle
					// commits or the press ends.
					if(m_OldSortSkillType == -1) {
						m_OldSortSkillType = m_SortSkillType;
						m_SortSkillType = i;
						SetDispButtonToggleSortType(false);
						m_SortSkillType = m_OldSortSkillType;	// 一時的に表示の変更を行っただけなので値は戻しておく.
					}
					found1 = true;
					break;
				}
			}
		}
		// This also runs when input was already disabled, so a preview is undone on the first
		// frame no button of the group is held.
		if(found1 == false && m_OldSortSkillType != -1)
		{
			m_SortSkillType = m_OldSortSkillType;
			SetDispButtonToggleSortType(false);
			m_OldSortSkillType = -1;
		}

		bool found2 = false;
		for(int i=(int)eButton.SORT_LAST_TYPE+1; i<=(int)eButton.SORT_LAST_LEVEL; ++i)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsToggle())
				{
					m_InputEnable = false;
					// Level index is the button index minus 5, so button 11 gives 6, which
					// PLAY_SORT turns into all levels.
					m_SortSkillLevel = i - ((int)eButton.SORT_LAST_TYPE+1);
					m_OldSortSkillLevel = -1;
					SetDispButtonToggleSortLevel(true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				if(m_Button[i].IsDown())
				{
					m_InputEnable = false;
					if(m_OldSortSkillLevel == -1) {
						m_OldSortSkillLevel = m_SortSkillLevel;
						m_SortSkillLevel = i - ((int)eButton.SORT_LAST_TYPE+1);
						SetDispButtonToggleSortLevel(false);
						m_SortSkillLevel = m_OldSortSkillLevel;	// 一時的に表示の変更を行っただけなので値は戻しておく.
					}
					found2 = true;
					break;
				}
			}
		}
		if(found2 == false && m_OldSortSkillLevel != -1)
		{
			m_SortSkillLevel = m_OldSortSkillLevel;
			SetDispButtonToggleSortLevel(false);
			m_OldSortSkillLevel = -1;
		}

		bool found3 = false;
		for(int i=(int)eButton.SORT_LAST_LEVEL+3; i<=(int)eButton.SORT_LAST_WRESTLER; ++i)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsToggle())
				{
					m_InputEnable = false;
					// Wrestler index is the button index minus 14, giving 0-35.
					m_SortSkillWrestler = i - ((int)eButton.SORT_LAST_LEVEL+3);
					m_OldSortSkillWrestler = -1;
					SetDispButtonToggleSortWrestler(true);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					return;
				}
				if(m_Button[i].IsDown())
				{
					m_InputEnable = false;
					if(m_OldSortSkillWrestler == -1) {
						m_OldSortSkillWrestler = m_SortSkillWrestler;
						m_SortSkillWrestler = i - ((int)eButton.SORT_LAST_LEVEL+3);
						SetDispButtonToggleSortWrestler(false);
						m_SortSkillWrestler = m_OldSortSkillWrestler;	// 一時的に表示の変更を行っただけなので値は戻しておく.
					}
					found3 = true;
					break;
				}
			}
		}
		if(found3 == false && m_OldSortSkillWrestler != -1)
		{
			m_SortSkillWrestler = m_OldSortSkillWrestler;
			SetDispButtonToggleSortWrestler(false);
			m_OldSortSkillWrestler = -1;
		}

		// 条件で限定ボタン.
		for(int i=(int)eButton.SORT_LAST_LEVEL+1; i<=(int)eButton.SORT_LAST_LEVEL+1; ++i)
		{
			// Each limited loop runs once, here for button 12; continue only skips it when input
			// is already taken.
			if(!m_InputEnable) continue;	// ここで抜ける.

			int sortLimitedNum = (int)eSortLimited.HAVE;
			if(m_Button[i].IsButton()) {
				m_InputEnable = false;
				m_SortLimitedOnTimingFlag[sortLimitedNum] = false;
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				break;
			}else if(m_Button[i].IsDown()){
				m_InputEnable = false;
				// The flag flips only on the first down frame of a press; the timing flag blocks
				// repeats until IsButton or IsCancel clears it.
				if(m_SortLimitedOnTimingFlag[sortLimitedNum] == false) {
					m_SortLimitedOnTimingFlag[sortLimitedNum] = true;
					m_SortLimitedFlag[sortLimitedNum] = m_SortLimitedFlag[sortLimitedNum] ? false : true;
					SetDispButtonSortLimited();
				}
				break;
			}else if(m_Button[i].IsCancel()) {
				m_InputEnable = false;
				// Flips the flag back, undoing the flip made on the first down frame.
				m_SortLimitedFlag[sortLimitedNum] = m_SortLimitedFlag[sortLimitedNum] ? false : true;
				SetDispButtonSortLimited();
				m_SortLimitedOnTimingFlag[sortLimitedNum] = false;
				break;
			}
		}
		
		// 時期で限定ボタン.
		for(int i=(int)eButton.SORT_LAST_LEVEL+2; i<=(int)eButton.SORT_LAST_LEVEL+2; ++i)
		{
			if(!m_InputEnable) continue;	// ここで抜ける.

			// Same handling as above, for button 13 and the EVENT flag.
			int sortLimitedNum = (int)eSortLimited.EVENT;
			if(m_Button[i].IsButton()) {
				m_InputEnable = false;
				m_SortLimitedOnTimingFlag[sortLimitedNum] = false;
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				break;
			}else if(m_Button[i].IsDown()){
				m_InputEnable = false;
				if(m_SortLimitedOnTimingFlag[sortLimitedNum] == false) {
					m_SortLimitedOnTimingFlag[sortLimitedNum] = true;
					m_SortLimitedFlag[sortLimitedNum] = m_SortLimitedFlag[sortLimitedNum] ? false : true;
					SetDispButtonSortLimited();
				}
				break;
			}else if(m_Button[i].IsCancel()) {
				m_InputEnable = false;
				m_SortLimitedFlag[sortLimitedNum] = m_SortLimitedFlag[sortLimitedNum] ? false : true;
				SetDispButtonSortLimited();
				m_SortLimitedOnTimingFlag[sortLimitedNum] = false;
				break;
			}
		}

		for(int i=(int)eButton.PLAY_SORT; i<=(int)eButton.PLAY_SORT; ++i)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					m_InputEnable = false;

					// Type index 0-4 picks a sort type in button order.
					SkillInfo.eSortType[] sortType = new SkillInfo.eSortType[] {
						SkillInfo.eSortType.POWER,
						SkillInfo.eSortType.AIUEO,
						SkillInfo.eSortType.STRIKE,
						SkillInfo.eSortType.CHOKE,
						SkillInfo.eSortType.FLIP
					};
					// Level indices 0-5 pass through unchanged and 6 becomes -1, so the default
					// level 6 sorts all levels.
					int[] sortLevel = new int[] {
						0,
						1,
						2,
						3,
						4,
						5,
						-1, // 全て
					};
					bool sortLimitedHave = m_SortLimitedFlag[(int)eSortLimited.HAVE] ? true : false;
					bool sortLimitedEvent = m_SortLimitedFlag[(int)eSortLimited.EVENT] ? true : false;
					// The wrestler index is passed as it is, and the last two arguments are always
					// false.
					MonoSingleton<SkillInfo>.instance.ListSort(sortType[m_SortSkillType], sortLevel[m_SortSkillLevel],
						m_SortSkillWrestler, sortLimitedHave, sortLimitedEvent, false, false);

					// Copies the selection so the owner can read it on this call and later give it
					// to SetSortCategory.
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_Input = eInput.OK;
					m_Connect.m_SortSkillType = m_SortSkillType;
					m_Connect.m_SortSkillLevel = m_SortSkillLevel;
					m_Connect.m_SortSkillWrestler = m_SortSkillWrestler;
					for(int j=0; j<(int)eSortLimited.MAX; ++j) {
						m_Connect.m_SortLimitedFlag[j] = m_SortLimitedFlag[j];
					}

					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);

					break;
				}
				// A press still in progress only takes the input, so the close button and the
				// outside tap are not checked.
				if(m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		
		for(int i=(int)eButton.CLOSE; i<=(int)eButton.CLOSE; ++i)
		{
			if(m_InputEnable)
			{
				if(m_Button[i].IsButton())
				{
					m_InputEnable = false;
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_Input = eInput.CANCEL;
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				}
				if(m_Button[i].IsDown())
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		
		if(m_InputEnable)
		{
			// Reached only if no button took input this frame. Mouse y is flipped with
			// Screen.height before the hit test.
			bool down = Input.GetMouseButtonDown(0);
			if(down)
			{
				Vector3 pos = new Vector3(Input.mousePosition.x, Screen.height-Input.mousePosition.y, 0f);
				bool inside = false;
				// Tests pieces CC to RC, indices 0-8; the title plate is outside the hit area, so
				// a tap landing only on it counts as outside.
				for(int i=0; i<=(int)eSprite.RC; ++i)
				{
					if(m_Sprite[i].IsInside(pos.x, pos.y))
					{
						inside = true;
						break;
					}
				}
				if(!inside)
				{
					m_Connect.m_Condition = eCondition.INPUT_BUTTON;
					m_Connect.m_Input = eInput.CANCEL;
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				}
			}
		}
	}

	// ソート条件設定用ボタンの文字列反映・トグルボタンをセットする.
	void SetDispButtonToggleSortType(bool flag)
	{
		// トグルボタン.
		for(int i=0; i<=(int)eButton.SORT_LAST_TYPE; ++i)
		{
			// With flag true this sets the lasting toggle state; with false it changes only the
			// display, which is how previews leave the committed toggles alone.
			if(m_SortSkillType == i) {
				if(flag) m_Button[i].SetToggleOn();
				else m_Button[i].SetDispOn();
			}else{
				if(flag) m_Button[i].SetToggleOff();
				else m_Button[i].SetDispOff();
			}
		}
	}
	/// <summary>
	/// Same as the type version for buttons 5-11, matching a level index of i minus 5.
	/// </summary>
	void SetDispButtonToggleSortLevel(bool flag)
	{
		// トグルボタン.
		int start = ((int)eButton.SORT_LAST_TYPE+1);
		int end = (int)eButton.SORT_LAST_LEVEL;
		for(int i=start; i<=end; ++i)
		{
			if(m_SortSkillLevel == i - start) {
				if(flag) m_Button[i].SetToggleOn();
				else m_Button[i].SetDispOn();
			}else{
				if(flag) m_Button[i].SetToggleOff();
				else m_Button[i].SetDispOff();
			}
		}
	}
	/// <summary>
	/// Same as the type version for buttons 14-49, matching a wrestler index of i minus 14.
	/// </summary>
	void SetDispButtonToggleSortWrestler(bool flag)
	{
		// トグルボタン.
		int start = (int)eButton.SORT_LAST_LEVEL+3;
		int end = (int)eButton.SORT_LAST_WRESTLER;
		for(int i=start; i<=end; ++i)
		{
			if(m_SortSkillWrestler == i - start) {
				if(flag) m_Button[i].SetToggleOn();
				else m_Button[i].SetDispOn();
			}else{
				if(flag) m_Button[i].SetToggleOff();
				else m_Button[i].SetDispOff();
			}
		}
	}

	// 限定ボタンの表示切り替え.
	void SetDispButtonSortLimited()
	{
		// Sets both sprites of each limited button to layout entry n when its flag is off and n+1
		// when it is on, using the start entries Init records, so this needs Init first.
		int limitedNum = 0;
		{
			int btnNumNow = (int)eButton.SORT_LAST_LEVEL+1;
			int blayoutNow = m_SortLimitedButtonLayout[limitedNum];
			if(m_SortLimitedFlag[limitedNum]) {
				m_Button[btnNumNow].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[blayoutNow+1]);
				m_Button[btnNumNow].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[blayoutNow+1]);
			}else{
				m_Button[btnNumNow].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[blayoutNow]);
				m_Button[btnNumNow].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[blayoutNow]);
			}
		}

		limitedNum = 1;
		{
			int btnNumNow = (int)eButton.SORT_LAST_LEVEL+2;
			int blayoutNow = m_SortLimitedButtonLayout[limitedNum];
			if(m_SortLimitedFlag[limitedNum]) {
				m_Button[btnNumNow].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[blayoutNow+1]);
				m_Button[btnNumNow].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[blayoutNow+1]);
			}else{
				m_Button[btnNumNow].GetInActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[blayoutNow]);
				m_Button[btnNumNow].GetActiveSprite().ChangeSpriteTexture(m_BtnSpriteInit[blayoutNow]);
			}
		}
	}
}
