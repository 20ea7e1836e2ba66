/*
 * Shows a window that previews one special-parts combination (wrestler, edit policy, up to five
 * skills, performance, voice, icon and a description) and can step through several combinations
 * with left and right arrow buttons. Init builds every sprite, button, text and a private camera
 * once, and then Open loads the IDs and draws them through SetDispMain. Update drives a WAIT,
 * OPEN, MAIN, CLOSE cycle that waits for the center panel's open and close animations. Input is
 * read only when the owner calls UpdateInput during MAIN, and the outcome of each call is
 * published through the shared ConnectData.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 構成確認ウインドウCSet.
 */
public class WindowConfirmCompSet : MonoBehaviour
{
  /// <summary>
  /// Layout asset read into m_SpriteInit; its entries are indexed by eSprite value, so their order
  /// has to follow that enum.
  /// </summary>
  [SerializeField]
  private TextAsset             m_SpriteLayout    = null;
  /// <summary>
  /// Layout for the arrow buttons; Init consumes it two entries per button, in eButton order.
  /// </summary>
  [SerializeField]
  private TextAsset             m_BtnSpriteLayout = null;
  /// <summary>
  /// Prefab instantiated once in Init to give this window its own camera, which SetDispMain
  /// switches on and ClearDraw switches off.
  /// </summary>
  [SerializeField]
  private GameObject            m_WindowCamera4Prefab = null;
  /// <summary>
  /// Holder objects that the window's sprites and buttons are created under; Awake creates them, so
  /// Init has to run after Awake.
  /// </summary>
  private GameObject            m_Gui             = null;
  private GameObject            m_Btn = null;
  /// <summary>
  /// Kept after Init because SetDispMain reads the skill label's base rectangle from it on every
  /// redraw.
  /// </summary>
  private GameSpriteMan.SpriteInit[]    m_SpriteInit    = null;
  private GameSprite2D[]        m_Sprite        = null;
  private GameSpriteMan.SpriteInit[]    m_BtnSpriteInit   = null;
  private GameButton[]          m_Button    = null;
  private GameFont[]            m_Text        = null;
  private Camera                m_WindowCamera      = null;

  /// <summary>
  /// Draw layer applied to every sprite, button and text that Init creates.
  /// </summary>
  private GameSpriteMan.eLayer  m_InitLayer     = GameSpriteMan.eLayer.FRONT;

  /// <summary>
  /// ID of the combination being drawn; SetDispMain draws nothing when it is zero or below.
  /// </summary>
  private int                   m_CompID          = 0;
  /// <summary>
  /// Compacted list of the positive IDs given to Open, with its count and the position of m_CompID
  /// inside it; the arrows wrap this position around the list.
  /// </summary>
  private int[]                 m_SelectCompIDList  = null;
  private int                   m_SelectCompIDListNum = 0;
  private int                   m_SelectCompIndex     = 0;
  /// <summary>
  /// Set by Open only when at least two IDs are listed; UpdateMain loops an arrow's animation only
  /// while its flag is set.
  /// </summary>
  private bool                  m_EnableLeft      = false;
  private bool                  m_EnableRight     = false;

  /// <summary>
  /// Per-call input permission; UpdateInputMain clears it as soon as one input is consumed, so a
  /// single call acts on at most one press.
  /// </summary>
  private bool                  m_InputEnable     = false;

  // レイアウトで配置した位置.
  private float         m_DefaultArrowY   = 0.0f;

  // 実行工程
  public enum eProcess
  {
    /// <summary>
    /// WAIT is idle and ready for Open; OPEN and CLOSE last while the center panel animation plays;
    /// MAIN is the only state that takes input; NULL is the state before Init.
    /// </summary>
    WAIT = 0,
    OPEN,
    MAIN,
    CLOSE,
    MAX,
    NULL = -1,
  };
  /// <summary>
  /// Changed only by Init, Open, Close, UpdateOpen and UpdateClose.
  /// </summary>
  private eProcess    m_Process = eProcess.NULL;
  /// <summary>
  /// Result of the latest UpdateInput call, cleared at its start and handed out by reference
  /// through GetConnectData.
  /// </summary>
  private ConnectData m_Connect = null;

  // 終了条件
  public enum eCondition
  {
    CHANGE_PROCESS = 0,
    INPUT_BUTTON,
    MAX,
    NULL = -1,
  };
  /// <summary>
  /// Snapshot an owner reads after UpdateInput: whether input is still enabled, the state after the
  /// call, and the reason it ended.
  /// </summary>
  public class ConnectData
  {
    public bool             m_InputEnable = false;
    public eProcess         m_Process = eProcess.NULL;
    public eCondition       m_Condition = eCondition.NULL;
    public ConnectData()
    {
      Clear();
    }
    public void Clear()
    {
      m_InputEnable = false;
      m_Process = eProcess.NULL;
      m_Condition = eCondition.NULL;
    }
    /// <summary>
    /// Leaves m_Condition untouched, so a condition written earlier in the same UpdateInput call
    /// survives.
    /// </summary>
    public void Set(bool input, eProcess proc)
    {
      m_InputEnable = input;
      m_Process = proc;
    }
  };
  // パネルスプライト
  private enum eSprite
  {
    /// <summary>
    /// Order has to match the sprite layout entries, since m_SpriteInit and m_Sprite are both
    /// indexed by these values.
    /// </summary>
    MAIN_WINDOW_TOP = 0,
    MAIN_WINDOW_CENTER,
    MAIN_WINDOW_BOTTOM,
    MAIN_TEXT_EDIT,
    MAIN_TEXT_SKILL,
    MAIN_TEXT_PERFORMANCE,
    MAIN_TEXT_VOICE,
    MAIN_ICON_COMP,
    MAX,
    NULL = -1,
  };
  // パネルボタン
  private enum eButton
  {
    /// <summary>
    /// Each button takes two consecutive layout entries, left first, then right.
    /// </summary>
    SELECT_COMP_L = 0,
    SELECT_COMP_R,
    MAX,
    NULL = -1,
  };
  // パネルレイアウト
  private enum eLayout
  {
    START = 0,
    MAIN_WINDOW_TOP = 0,
    MAIN_WINDOW_CENTER,
    MAIN_WINDOW_BOTTOM,
    MAIN_TEXT_EDIT,
    MAIN_TEXT_SKILL,
    MAIN_TEXT_PERFORMANCE,
    MAIN_TEXT_VOICE,
    MAIN_ICON_COMP,
    MAX,
    NULL = -1,
  };
  // パネルテキスト
  private enum eText
  {
    /// <summary>
    /// Order has to match the rows of the text parameter table in Init, which are read by these
    /// values.
    /// </summary>
    MAIN_WRESTLER_NAME = 0,
    MAIN_EDIT_NAME,
    MAIN_SKILL_NAME_01,
    MAIN_SKILL_NAME_02,
    MAIN_SKILL_NAME_03,
    MAIN_SKILL_NAME_04,
    MAIN_SKILL_NAME_05,
    MAIN_PERFORMANCE_NAME,
    MAIN_VOICE_NAME,
    MAIN_EXPLAIN,
    MAX,
    NULL = -1,
  };
  
  /// <summary>
  /// Number of skill lines the window has; skills beyond this count in the data are not shown.
  /// </summary>
  private const int DISP_SKILL_MAX = 5;
  
  /// <summary>
  /// Resets all state and creates the GUI and BTN holders that Init parents its sprites and buttons
  /// to.
  /// </summary>
  void Awake()
  {
    m_InitLayer = GameSpriteMan.eLayer.FRONT;
    m_CompID = 0;
    m_SelectCompIDList = null;
    m_SelectCompIDListNum = 0;
    m_SelectCompIndex = 0;
    m_EnableLeft = false;
    m_EnableRight = false;
    m_InputEnable = false;
    m_DefaultArrowY = 0.0f;
    m_Process = eProcess.NULL;
    m_Connect = new ConnectData();

    m_Gui = new GameObject("GUI");
    m_Gui.transform.parent = this.transform;

    m_Btn = new GameObject("BTN");
    m_Btn.transform.parent = this.transform;
  }

  /// <summary>
  /// Per-frame animation handling; before Init nothing runs, because the NULL state has no case.
  /// </summary>
  void Update()
  {
    switch(m_Process)
    {
      case eProcess.WAIT:   UpdateWait();   break;
      case eProcess.OPEN:   UpdateOpen();   break;
      case eProcess.MAIN:   UpdateMain();   break;
      case eProcess.CLOSE:  UpdateClose();  break;
    }
  }

  /// <summary>
  /// Builds the whole window once and leaves it in WAIT; with open set it opens compID at once,
  /// otherwise ClearDraw hides everything. It must run after Awake and before any Open.
  /// </summary>
  public void Init(GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.FRONT, int compID = 0, bool open = true)
  {
    m_InitLayer = layer;
  
    // GUIスプライト 構築.
    m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eSprite.MAX);
    m_Sprite = new GameSprite2D[(int)eSprite.MAX];
    for (int i = 0; i < (int)eSprite.MAX; i++)
    {
      int index = i;
      m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[index], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
      m_Sprite[i].SetLayer(m_InitLayer);
    }

    // GUIボタン 構築.
    m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
    // Entries per button minus one: each button uses line[i] + 1 layout entries starting at
    // selectIdxS, so the left button takes entries 0 and 1 and the right button takes 2 and 3.
    int[] line = 
    {
      1,  // SELECT_COMP_L
      1,  // SELECT_COMP_R
    };
    int selectIdxS = 0;
    m_Button = new GameButton[(int)eButton.MAX];
    for (int i = 0; i < (int)eButton.MAX; i++)
    {
      m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, line[i] + 1, selectIdxS, m_Btn.transform);
      m_Button[i].SetLayer(m_InitLayer);
      // Arrows stay hidden until UpdateOpen finds at least two combinations.
      m_Button[i].SetVisible(false);
      selectIdxS += line[i] + 1;
    }

    // The left arrow's laid-out height is stored so that UpdateOpen can put both arrows back on it
    // each time the window opens.
    m_DefaultArrowY = m_Button[(int)eButton.SELECT_COMP_L].GetInActiveSprite().transform.localPosition.y;

    // GUIテキスト 構築.
    m_Text = new GameFont[(int)eText.MAX];

    // Size      ...サイズ.
    // Visible   ...表示の有無.
    // LineSpace ...テキスト間の差.
    // Anchor    ...テキストの位置.
    // gameObject.layer ...どのカメラを参照するか.
    MenuCommon.InitTextParam[]
    m_InitTextDt = new MenuCommon.InitTextParam[]
    {
      new MenuCommon.InitTextParam(true, new Vector3( -200.0f,  -205.0f, -0.1f), 0.60f, 0.70f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty),  // MAIN_WRESTLER_NAME
      new MenuCommon.InitTextParam(true, new Vector3(  -92.0f,   -56.0f, -0.1f), 0.50f, 0.70f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty),  // MAIN_EDIT_NAME

      new MenuCommon.InitTextParam(true, new Vector3(  -92.0f,   -10.0f, -0.1f), 0.50f, 0.70f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty),  // MAIN_SKILL_NAME_01
      new MenuCommon.InitTextParam(true, new Vector3(  -92.0f,     8.0f, -0.1f), 0.50f, 0.70f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty),  // MAIN_SKILL_NAME_02
      new MenuCommon.InitTextParam(true, new Vector3(  -92.0f,    26.0f, -0.1f), 0.50f, 0.70f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty),  // MAIN_SKILL_NAME_03
      new MenuCommon.InitTextParam(true, new Vector3( -108.0f,    44.0f, -0.1f), 0.50f, 0.70f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty),  // MAIN_SKILL_NAME_04
      new MenuCommon.InitTextParam(true, new Vector3( -108.0f,    62.0f, -0.1f), 0.50f, 0.70f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty),  // MAIN_SKILL_NAME_05
      new MenuCommon.InitTextParam(true, new Vector3(  -92.0f,    73.0f, -0.1f), 0.50f, 0.70f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty),  // MAIN_PERFORMANCE_NAME
      new MenuCommon.InitTextParam(true, new Vector3(  -92.0f,   114.0f, -0.1f), 0.50f, 0.70f, TextAnchor.MiddleLeft, m_InitLayer, string.Empty),  // MAIN_VOICE_NAME

      new MenuCommon.InitTextParam(true, new Vector3(    0.0f,   196.0f, -0.1f), 0.55f, 0.60f, TextAnchor.MiddleCenter, m_InitLayer, string.Empty),  // MAIN_EXPLAIN
    };
    
    // Each text is created from its table row, then parented to the center panel at the converted
    // position, so it moves and scales with that panel.
    for (int i = 0; i < (int)eText.MAX; i++)
    {
      // Converts the table coordinates before the text is attached; the result becomes its local
      // position under the center panel.
      Vector3 pos = MonoSingleton<GameScreenMan>.instance.GetDistance2D(m_InitTextDt[i].m_Position.x, m_InitTextDt[i].m_Position.y, m_InitTextDt[i].m_Position.z);

      Transform parent = m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].transform;
      m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, m_InitTextDt[i].m_Position.x, m_InitTextDt[i].m_Position.y, m_InitTextDt[i].m_Text);
      m_Text[i].SetSize(m_InitTextDt[i].m_Size);
      m_Text[i].SetVisible(m_InitTextDt[i].m_Visible);
      m_Text[i].SetLineSpacing(m_InitTextDt[i].m_LineSpace);
      m_Text[i].SetAnchor(m_InitTextDt[i].m_Anchor);
      m_Text[i].gameObject.layer = (int)m_InitTextDt[i].m_Layer;
      m_Text[i].transform.parent = parent;
      m_Text[i].transform.localPosition = pos;
      m_Text[i].transform.localScale = Vector3.one;
      m_Text[i].transform.name = "GAME_FONT_" + ((eText)i).ToString();
    }

    // Everything is parented to the center panel, so the open and close animations played on that
    // one sprite carry the whole window.
    m_Sprite[(int)eSprite.MAIN_WINDOW_TOP].transform.parent     = m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].transform;
    m_Sprite[(int)eSprite.MAIN_WINDOW_BOTTOM].transform.parent  = m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].transform;

    m_Sprite[(int)eSprite.MAIN_TEXT_EDIT].transform.parent        = m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].transform;
    m_Sprite[(int)eSprite.MAIN_TEXT_SKILL].transform.parent       = m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].transform;
    m_Sprite[(int)eSprite.MAIN_TEXT_PERFORMANCE].transform.parent = m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].transform;
    m_Sprite[(int)eSprite.MAIN_TEXT_VOICE].transform.parent       = m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].transform;
    m_Sprite[(int)eSprite.MAIN_ICON_COMP].transform.parent        = m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].transform;

    m_Button[(int)eButton.SELECT_COMP_L].transform.parent         = m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].transform;
    m_Button[(int)eButton.SELECT_COMP_R].transform.parent         = m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].transform;

    // 個別にゲームウインドウ描画カメラ生成.
    GameObject cameraObject = GameObject.Instantiate(m_WindowCamera4Prefab);
    // The camera is made a child of this object, so it lives and is deactivated along with the
    // window.
    m_WindowCamera = cameraObject.GetComponent<Camera>();
    cameraObject.transform.parent = this.transform;

    // WAIT has to be set before Open, which refuses every other state.
    m_Process = eProcess.WAIT;

    if(open)
    {
      Open(compID, true);
    }
    else
    {
      ClearDraw();
    }
  }

  /// <summary>
  /// Opens with a single combination and no arrows; returns false and changes nothing unless the
  /// window is in WAIT. With anime false the state still becomes OPEN, and UpdateOpen moves on to
  /// MAIN once no OPEN animation is playing.
  /// </summary>
  public bool Open(int compID, bool anime = true)
  {
    if(m_Process != eProcess.WAIT)
    {
      return false;
    }
    m_SelectCompIDListNum = 1;
    m_SelectCompIDList = new int[m_SelectCompIDListNum];

    m_SelectCompIDList[0] = compID;
    m_SelectCompIndex = 0;
    m_CompID = m_SelectCompIDList[m_SelectCompIndex];
    
    m_EnableLeft = false;
    m_EnableRight = false;

    SetDispMain();

    if(anime) { int i = (int)eSprite.MAIN_WINDOW_CENTER; m_Sprite[i].AnimPlay((int)GameSprite2D.eMenuAnime.OPEN); m_Sprite[i].AnimSample(); }

    m_Process = eProcess.OPEN;
    return true;
  }

  /// <summary>
  /// Opens with a list from which zero and negative IDs are dropped; selectIndex picks the starting
  /// entry in the original list. For idList {0, 12, 0, 7} and selectIndex 3, the selected ID is 7,
  /// the compacted list is {12, 7} and the index becomes 1.
  /// </summary>
  public bool Open(int[] idList, int selectIndex, bool anime = true)
  {
    if(m_Process != eProcess.WAIT)
    {
      return false;
    }
    int length = idList.Length;
    int selectID = idList[selectIndex];

    // First pass counts the positive IDs to size the compacted list.
    int enableNum = 0;
    for(int i=0; i<length; i++)
    {
      if(idList[i] > 0)
      {
        enableNum++;
      }
    }
    m_SelectCompIDListNum = enableNum;
    m_SelectCompIDList = new int[m_SelectCompIDListNum];

    m_SelectCompIndex = 0;
    // Second pass copies them in order, with i walking the input and j the output. If the selected
    // ID appears twice, the later copy wins. If it is not positive, nothing matches, the index
    // stays 0 and m_CompID is not reassigned.
    for(int i=0,j=0; i<length; i++)
    {
      if(idList[i] > 0)
      {
        m_SelectCompIDList[j] = idList[i];
        if(selectID == idList[i])
        {
          m_SelectCompIndex = j;
          m_CompID = m_SelectCompIDList[m_SelectCompIndex];
        }
        j++;
      }
    }

    // Both arrows are enabled together, since the index wraps at either end.
    m_EnableLeft  = (m_SelectCompIDListNum >= 2)? true: false;
    m_EnableRight = (m_SelectCompIDListNum >= 2)? true: false;

    SetDispMain();

    if(anime) { int i = (int)eSprite.MAIN_WINDOW_CENTER; m_Sprite[i].AnimPlay((int)GameSprite2D.eMenuAnime.OPEN); m_Sprite[i].AnimSample(); }

    m_Process = eProcess.OPEN;
    return true;
  }

  /// <summary>
  /// Starts the close animation; it is valid only in MAIN, so a second call during CLOSE returns
  /// false.
  /// </summary>
  public bool Close()
  {
    if(m_Process != eProcess.MAIN)
    {
      return false;
    }
    {
      int i = (int)eSprite.MAIN_WINDOW_CENTER;
      m_Sprite[i].AnimPlay((int)GameSprite2D.eMenuAnime.CLOSE);
      m_Sprite[i].AnimSample();
    }

    m_Process = eProcess.CLOSE;
    return true;
  }

  /// <summary>
  /// The owner calls this each frame; input is read only in MAIN. Returns true when input was
  /// enabled and then consumed, whether by an arrow press, an arrow held down or a closing click.
  /// Outside MAIN it returns false and leaves m_Connect cleared.
  /// </summary>
  public bool UpdateInput(bool enable = true)
  {
    m_Connect.Clear();
    if(m_Process != eProcess.MAIN)
    {
      return false;
    }
    m_InputEnable = enable;

    // UpdateInputMain can switch m_Process to CLOSE through Close, and the Set call below records
    // that new state.
    switch(m_Process)
    {
      case eProcess.MAIN:
        UpdateInputMain();
        break;
    }

    m_Connect.Set(m_InputEnable, m_Process);
    return  enable && !m_InputEnable;
  }

  /// <summary>
  /// The same object is reused and cleared on every UpdateInput call, so its fields describe only
  /// the latest call.
  /// </summary>
  public ConnectData GetConnectData()
  {
    return m_Connect;
  }

  public void Finish()
  {
  }
  
  public void SetActiveObject(bool active)
  {
    this.gameObject.SetActive(active);
  }

  /// <summary>
  /// True in every state but WAIT, which includes NULL before Init and the whole close animation.
  /// </summary>
  public bool IsOpen()
  {
    return (m_Process != WindowConfirmCompSet.eProcess.WAIT)? true: false;
  }
  
  private void UpdateWait()
  {
  }

  /// <summary>
  /// Waits until the center panel's OPEN animation stops, then shows the arrows only when there are
  /// at least two combinations, and enters MAIN.
  /// </summary>
  private void UpdateOpen()
  {
    bool isOpenEnd = false;
    {
      int i = (int)eSprite.MAIN_WINDOW_CENTER;
      isOpenEnd = (!m_Sprite[i].IsAnim((int)GameSprite2D.eMenuAnime.OPEN))?   true: false;
    }
    
    if(isOpenEnd)
    {
      if(m_SelectCompIDListNum >= 2)
      {
        {
          // Only y is reset, to the height captured in Init; x keeps its layout value.
          Vector3 pos = m_Button[(int)eButton.SELECT_COMP_L].GetInActiveSprite().transform.localPosition;
          pos.y = m_DefaultArrowY;
          m_Button[(int)eButton.SELECT_COMP_L].GetInActiveSprite().transform.localPosition = pos;
        }
        {
          Vector3 pos = m_Button[(int)eButton.SELECT_COMP_R].GetInActiveSprite().transform.localPosition;
          pos.y = m_DefaultArrowY;
          m_Button[(int)eButton.SELECT_COMP_R].GetInActiveSprite().transform.localPosition = pos;
        }
        m_Button[(int)eButton.SELECT_COMP_L].SetVisible(true);
        m_Button[(int)eButton.SELECT_COMP_R].SetVisible(true);
      }
      else
      {
        m_Button[(int)eButton.SELECT_COMP_L].SetVisible(false);
        m_Button[(int)eButton.SELECT_COMP_R].SetVisible(false);
      }
      m_Process = eProcess.MAIN;
    }
  }

  /// <summary>
  /// Keeps each enabled arrow's first animation looping by restarting it whenever it stops; windows
  /// with one combination never play it.
  /// </summary>
  private void UpdateMain()
  {
    if(m_SelectCompIDListNum >= 2)
    {
      if(m_EnableLeft)
      {
        if(!m_Button[(int)eButton.SELECT_COMP_L].IsAnim(0))
        {
          m_Button[(int)eButton.SELECT_COMP_L].AnimPlay(0);
        }
      }
      if(m_EnableRight)
      {
        if(!m_Button[(int)eButton.SELECT_COMP_R].IsAnim(0))
        {
          m_Button[(int)eButton.SELECT_COMP_R].AnimPlay(0);
        }
      }
    }
  }

  /// <summary>
  /// Once the CLOSE animation has ended, hides everything and returns to WAIT, so the window can be
  /// opened again.
  /// </summary>
  private void UpdateClose()
  {
    bool isCloseEnd = false;
    {
      int i = (int)eSprite.MAIN_WINDOW_CENTER;
      isCloseEnd = (!m_Sprite[i].IsAnim((int)GameSprite2D.eMenuAnime.CLOSE))? true: false;
    }
    
    if(isCloseEnd)
    {
      ClearDraw();
      m_Process = eProcess.WAIT;
    }
  }

  // UI反映
  private void SetDispMain()
  {
    // Redraws every part for m_CompID and is called from both Open overloads and after each arrow
    // press. It returns early, leaving the previous drawing in place, when the ID is not positive
    // or has no data.
    if(m_CompID <= 0)
    {
      return;
    }

    SpecialPartsData    regData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti(m_CompID);
    if(regData == null)
    {
      return;
    }
    // 構成内容.
    int                 editType = 0;
    int[]               skillType = new int[DISP_SKILL_MAX];
    int                 perfType = 0;
    int                 voiceType = 0;
    int                 regSkillNum = 0;
    // チェック条件 取得.
    SpecialPartsData.ConditionData cData = regData.m_ConditionData;
    // Keeps the first item ID of each edit, performance and voice condition, plus skill IDs; when
    // one of those three kinds appears in several conditions, the later one overwrites the
    // earlier.
    for(int i=0; i<cData.m_ConditionDataNum; i++)
    {
      int itemNum = cData.m_ItemNum[i];
      switch(cData.m_ItemKind[i])
      {
        case MenuServerDataMan.eItemKind.EDIT_PARTS:
          if(itemNum > 0)
          {
            editType = cData.m_ItemID[i][0];
          }
          break;
        case MenuServerDataMan.eItemKind.TECHNIC:
          {
            // Skills past the fifth are dropped.
            for(int j=0; j<itemNum; j++)
            {
              if(j >= DISP_SKILL_MAX)
              {
                break;
              }
              skillType[j] = cData.m_ItemID[i][j];
              regSkillNum++;
            }
          }
          break;
        case MenuServerDataMan.eItemKind.PERFORMANCE:
          if(itemNum > 0)
          {
            perfType = cData.m_ItemID[i][0];
          }
          break;
        case MenuServerDataMan.eItemKind.VOICE:
          if(itemNum > 0)
          {
            voiceType = cData.m_ItemID[i][0];
          }
          break;
      }
    }
    
    // 座標合わせ用オフセット.
    float offsetY = 0;
    // Each skill beyond three shifts the skill label and all five skill lines by -10; five skills
    // give (5 - 3) * -10 = -20.
    if(regSkillNum > 3)
    {
      offsetY = (float)(regSkillNum - 3) * -10.0f;
    }
    // The skill label's parent is the center panel, so this resets the panel's scale.
    m_Sprite[(int)eSprite.MAIN_TEXT_SKILL].transform.parent.localScale = Vector3.one;

    m_Sprite[(int)eSprite.MAIN_WINDOW_TOP].SetVisible(true);
    m_Sprite[(int)eSprite.MAIN_WINDOW_CENTER].SetVisible(true);
    m_Sprite[(int)eSprite.MAIN_WINDOW_BOTTOM].SetVisible(true);

    // A label shows only when its part is set; an ID below 1 means none.
    bool dispEdit = (editType >= 1)? true: false;
    m_Sprite[(int)eSprite.MAIN_TEXT_EDIT].SetVisible(dispEdit);
    bool dispSkill = (regSkillNum >= 1)? true: false;
    m_Sprite[(int)eSprite.MAIN_TEXT_SKILL].SetVisible(dispSkill);
    // The position is rebuilt from the layout rectangle on every call, so the offset is never
    // stacked onto an earlier one.
    Vector2 skillPos = new Vector2(m_SpriteInit[(int)eSprite.MAIN_TEXT_SKILL].m_Rect.x, m_SpriteInit[(int)eSprite.MAIN_TEXT_SKILL].m_Rect.y + offsetY);
    m_Sprite[(int)eSprite.MAIN_TEXT_SKILL].SetPosition(skillPos);

    bool dispPerf = (perfType >= 1)? true: false;
    m_Sprite[(int)eSprite.MAIN_TEXT_PERFORMANCE].SetVisible(dispPerf);
    bool dispVoice = (voiceType >= 1)? true: false;
    m_Sprite[(int)eSprite.MAIN_TEXT_VOICE].SetVisible(dispVoice);

    m_Sprite[(int)eSprite.MAIN_ICON_COMP].SetVisible(true);

    // 更新.
    int sprite = (int)eSprite.MAIN_ICON_COMP;
    string iconTexPath = "Ui/Textures/Icon/combo_icon";
    // The icon ID is formatted to two digits, so ID 5 gives combo_icon_05.png.
    string iconSpriteName = "combo_icon" + "_" + regData.m_IconID.ToString("00") + ".png";
    m_Sprite[sprite].ChangeSpriteTexture(iconTexPath, iconSpriteName, false);
    
    // テキスト.
    for(int i=0; i<(int)eText.MAX; i++)
    {
      m_Text[i].SetVisible(true);
    }
    
    // 選手名.
    {
      int text = (int)eText.MAIN_WRESTLER_NAME;
      string name = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCCS_NAME_WRESTLER_COMP, regData.m_MarkNo, regData.m_WrestlerName);
      m_Text[text].SetText(name);
    }

    // 編集方針.
    {
      int text = (int)eText.MAIN_EDIT_NAME;
      string name = string.Empty;
      if(editType >= 1)
      {
        EditPartsData editPartsData = MonoSingleton<EditPartsInfo>.instance.GetData(editType);
        name = editPartsData.Name;
        // Removes everything up to and including the first full-width colon; with no colon,
        // IndexOf gives -1 and nothing is removed.
        int index = name.IndexOf("：");
        name = name.Remove(0, index + 1);
        // Splits the rest into lines of 30 characters; each insert adds one character, hence the
        // step of 31. A 65-character name gets breaks at 30 and 61, giving lines of 30, 30 and 5.
        int max = 30;
        int lineMax = name.Length / max;
        int insertSize = max;
        for(int i=0; i<lineMax; i++)
        {
          name = name.Insert(insertSize, "\n");
          insertSize += max + 1;
        }
      }
      m_Text[text].SetText(name);
    }

    // 技.
    for(int i=(int)eText.MAIN_SKILL_NAME_01; i<=(int)eText.MAIN_SKILL_NAME_05; i++)
    {
      int index = i - (int)eText.MAIN_SKILL_NAME_01;
      string text = string.Empty;
      // The fourth and fifth skills get a leading full-width colon, and their rows in the text
      // table sit further left.
      if(skillType[index] >= 1)
      {
        SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(skillType[index]);
        text = skillData.SkillName;
        if(index >= 3)
        {
          text = "：" + text;
        }
      }
      m_Text[i].SetText(text);
    }

    // パフォーマンス.
    {
      int text = (int)eText.MAIN_PERFORMANCE_NAME;
      string name = string.Empty;
      // Performance and voice names stay empty until their data sources report ready.
      if(perfType >= 1 && MonoSingleton<PerformanceInfo>.instance.IsReady(false))
      {
        PerformanceInfoData pData = MonoSingleton<PerformanceInfo>.instance.GetData(perfType);
        name = pData.m_Name;
      }
      m_Text[text].SetText(name);
    }

    // ボイス.
    {
      int text = (int)eText.MAIN_VOICE_NAME;
      string name = string.Empty;
      if(voiceType >= 1 && MonoSingleton<VoiceInfo>.instance.IsReady(false))
      {
        // The voice ID is mapped to a character ID before the lookup.
        int chara = MenuCommon.GetVoiceCharacterID(voiceType);
        VoiceInfoData vData = MonoSingleton<VoiceInfo>.instance.GetData(chara);
        name = vData.m_Name;
      }
      m_Text[text].SetText(name);
    }

    // 説明.
    {
      int text = (int)eText.MAIN_EXPLAIN;
      string name = string.Empty;
      name += MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WCCS_EXPLAIN_COMP, regData.m_UpData.m_SkillAttack, regData.m_ComboName);
      m_Text[text].SetText(name);
    }

    // 技名の位置を調整.
    for(int i=(int)eText.MAIN_SKILL_NAME_01; i<=(int)eText.MAIN_SKILL_NAME_05; i++)
    {
      // Adds the offset to each skill line's current position, then converts the result the same
      // way Init does.
      Vector2 pos = m_Text[i].GetPosition();
      Vector3 distance = MonoSingleton<GameScreenMan>.instance.GetDistance2D(pos.x, pos.y + offsetY, -0.1f);
      m_Text[i].transform.localPosition = distance;
    }
    
    // 画像表示ON.
    m_WindowCamera.gameObject.SetActive(true);
  }
  
  /// <summary>
  /// Hides the window by deactivating every sprite and text object, hiding both arrows and
  /// switching off the window camera; it relies on Init having built all of them.
  /// </summary>
  private void ClearDraw()
  {
    for(int i=0; i<(int)eSprite.MAX; i++)
    {
      m_Sprite[i].gameObject.SetActive(false);
    }
    for(int i=0; i<(int)eButton.MAX; i++)
    {
      m_Button[i].SetVisible(false);
    }
    for(int i=0; i<(int)eText.MAX; i++)
    {
      m_Text[i].gameObject.SetActive(false);
    }
    // 画像表示OFF.
    m_WindowCamera.gameObject.SetActive(false);
  }
  
  // MAIN入力更新
  private void UpdateInputMain()
  {
    // 左ボタン.
    for(int b = (int)eButton.SELECT_COMP_L; b <= (int)eButton.SELECT_COMP_L; b++)
    {
      // The loop runs once, so break ends this button's handling. A press steps back with
      // wrap-around: index 0 of 3 becomes (0 - 1 + 3) % 3 = 2.
      if(m_InputEnable)
      {
        if(m_Button[b].IsButton())
        {
          m_InputEnable = false;
          m_SelectCompIndex--;
          m_SelectCompIndex += m_SelectCompIDListNum;
          m_SelectCompIndex %= m_SelectCompIDListNum;
          m_CompID = m_SelectCompIDList[m_SelectCompIndex];
          SetDispMain();
          MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
          break;
        }
        else if(m_Button[b].IsDown())
        {
          // A held button consumes the input without changing the selection, which also blocks the
          // closing click below.
          m_InputEnable = false;
          break;
        }
      }
    }
    // 右ボタン.
    for(int b = (int)eButton.SELECT_COMP_R; b <= (int)eButton.SELECT_COMP_R; b++)
    {
      // Skipped when the left button already used the input. A press steps forward with
      // wrap-around: index 2 of 3 becomes 3 % 3 = 0.
      if(m_InputEnable)
      {
        if(m_Button[b].IsButton())
        {
          m_InputEnable = false;
          m_SelectCompIndex++;
          m_SelectCompIndex %= m_SelectCompIDListNum;
          m_CompID = m_SelectCompIDList[m_SelectCompIndex];
          SetDispMain();
          MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
          break;
        }
        else if(m_Button[b].IsDown())
        {
          m_InputEnable = false;
          break;
        }
      }
    }

    // キー入力.
    if(m_InputEnable && Input.GetMouseButtonDown(0))
    {
      // Any left click not taken by an arrow closes the window and records INPUT_BUTTON, which the
      // Set in UpdateInput keeps.
      m_InputEnable = false;
      m_Connect.m_Condition = eCondition.INPUT_BUTTON;
      Close();
      MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
      return;
    }
  }
}
