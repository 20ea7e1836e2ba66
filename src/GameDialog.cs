/*
 * Shows a single window built from layout sprites, one text mesh and four buttons. Awake builds
 * all of these hidden from a CSV layout and disables the component. OpenDialog wraps or counts the
 * text lines, sizes the frame to the line count and shows the buttons for the chosen type. When a
 * requesting MonoBehaviour is passed, it is disabled and this component is enabled, so Update
 * polls the buttons, records the one pressed, re-enables the requester and closes the window.
 * Without a requester, callers poll IsButton and call CloseDialog themselves.
 */
using UnityEngine;

public class GameDialog : MonoSingleton<GameDialog> {
    /// <summary>
    /// MESSAGE shows no button; each other value shows the buttons named in the OpenDialog switch.
    /// </summary>
    public enum eType
    {
        MESSAGE,
        OK,
        YES_NO,
        STOP,
        MAX
    }
    public enum eButton
    {
        OK,
        YES,
        NO,
        STOP,
        MAX
    }
    private enum eFont
    {
        MESSAGE_01,
        MAX
    }
    
    /// <summary>
    /// Order matters: OpenDialog shows indices INNER through R as the frame, and row i of the
    /// layout CSV builds entry i.
    /// </summary>
    private enum eSprite
    {
        INNER,
        LU,
        LD,
        RU,
        RD,
        U,
        D,
        L,
        R,
        YES_OFF,
        YES_ON,
        NO_OFF,
        NO_ON,
        OK_OFF,
        OK_ON,
        STOP_OFF,
        STOP_ON,
        MAX
    }
    public const float WINDOW_DEFAULT_WIDTH = 490.0f;
    /// <summary>
    /// Used as the height of one text line; OpenDialog multiplies the base height by the line
    /// count.
    /// </summary>
    public const float WINDOW_DEFAULT_HEIGHT = 28.0f;
    /// <summary>
    /// Characters per line when OpenDialog is called with autoRow.
    /// </summary>
    public const int LINE_STRING_MAX = 20;
    [SerializeField] TextAsset m_DialogSpriteLayout;
    private GameObject              m_RootObject;
    private GameSpriteMan.SpriteInit[]  m_SpriteInit = null;
    private GameSprite2D[]          m_Sprite = null;
    private GameButton[]            m_Button = null;
    private GameFontMan.GameFontInit[]  m_FontInit = new GameFontMan.GameFontInit[(int)eFont.MAX] {
        new GameFontMan.GameFontInit(GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, string.Empty)
    };
    private GameFont[]              m_Font;
    private MonoBehaviour           m_RequestClass = null;
    private eButton                 m_PushButton;
    /// <summary>
    /// After setText this holds the line count minus one; OpenDialog adds one to make it the line
    /// count.
    /// </summary>
    private int m_TextRow;
    /// <summary>
    /// Vertical step per text line used to place the buttons and the text.
    /// </summary>
    private float m_ButtonOffsetSize = 0;
    private Vector2 m_BaseSize;
    /// <summary>
    /// Last button offsets set by OpenDialog, kept so SetOffsetPos can add a shift to them; buttons
    /// not yet shown keep zero.
    /// </summary>
    private Vector2[] m_ButtonOffset;

    private void Awake() {
        // Row i of the CSV feeds the sprite init for eSprite i, so the file's row order must
        // follow eSprite.
        CsvToArray file = new CsvToArray(m_DialogSpriteLayout);
        m_RootObject = new GameObject("GameDialog");
        m_RootObject.transform.parent = this.gameObject.transform;
        Transform rootTransform = this.m_RootObject.transform;

        m_SpriteInit = new GameSpriteMan.SpriteInit[(int)eSprite.MAX];
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        for (int i = 0; i < (int)eSprite.MAX; i++) {
            m_SpriteInit[i] = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInit(file.GetArray(i));
            
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, rootTransform);
            m_Sprite[i].SetVisible(false);
            m_Sprite[i].GetGameObject().layer = (int)GameSpriteMan.eLayer.MESSAGE_WINDOW;
        }
        setSize(GameDialog.WINDOW_DEFAULT_WIDTH, GameDialog.WINDOW_DEFAULT_HEIGHT);
        SetBaseSize(GameDialog.WINDOW_DEFAULT_WIDTH, GameDialog.WINDOW_DEFAULT_HEIGHT);
        m_Button = new GameButton[(int)eButton.MAX];
        // Rows are in eButton order (OK, YES, NO, STOP), giving each button its off and on sprite.
        eSprite[,] bbb = new eSprite[(int)eButton.MAX, 2] {
            {eSprite.OK_OFF, eSprite.OK_ON},
            {eSprite.YES_OFF, eSprite.YES_ON},
            {eSprite.NO_OFF, eSprite.NO_ON},
            {eSprite.STOP_OFF, eSprite.STOP_ON}
        };
        for (int i = 0; i < (int)eButton.MAX; i++) {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(m_SpriteInit[(int)bbb[i, 0]], m_SpriteInit[(int)bbb[i, 1]], rootTransform, null);
            m_Button[i].SetVisible(false);
            m_Button[i].SetLayer(GameSpriteMan.eLayer.SCREEN_FADE);
        }

        m_Font = new GameFont[(int)eFont.MAX];
        for (int i = 0; i < (int)eFont.MAX; i++) {
            m_Font[i] = MonoSingleton<GameFontMan>.instance.Create(m_FontInit[i], rootTransform);
            m_Font[i].SetColor(1.0f, 1.0f, 1.0f, 1.0f);
            m_Font[i].SetSize(0.6f);
            m_Font[i].SetVisible(false);
            m_Font[i].SetPosition(480.0f, 336.0f, 1.3f);
            m_Font[i].SetLineSpacing(0.525f);
            m_Font[i].GetInstance().layer = (int)GameSpriteMan.eLayer.MESSAGE_WINDOW;
        }

        for (int i = 0; i < (int)eFont.MAX; i++) {
            m_Font[i].gameObject.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
        }
        
        m_TextRow = 0;
        m_ButtonOffsetSize = 8;
 
        m_ButtonOffset = new Vector2[(int)eButton.MAX];
        for (int i = 0; i < (int)eButton.MAX; i++) m_ButtonOffset[i] = Vector2.zero;        

        // Disabled so Update does not poll buttons until OpenDialog is given a requester.
        this.enabled = false; 
    } 

    // Update is called once per frame 
    void Update() {
        // The first button reporting a press is recorded, control returns to the requester and the
        // window closes.
        for (int i = 0; i < (int)eButton.MAX; i++) {            
            if (m_Button[i].IsButton()) {
                m_PushButton = (eButton)i;
                this.enabled = false;
                m_RequestClass.enabled = true;
                MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
                CloseDialog();
            }
        }
    }

    /// <summary>
    /// Returns the number of characters removed, which equals the occurrence count only when c is
    /// one character; "a\nb\nc" with "\n" gives 5 - 3 = 2.
    /// </summary>
    public int countString(string s, string c) {
        return s.Length - s.Replace(c, string.Empty).Length;
    }
    
    /**
     * 1Pの文字数で改行。
     * 既に改行された文字は含まない
     */
    private void setText(string text,bool auto_row = false) {
        int length = LINE_STRING_MAX;
        string new_text = text;
        int text_length = new_text.Length;
        // Number of line breaks to insert; for 45 characters this is 2, placed at 20 and 41.
        int div_length = text_length / length;
        int inser_space = length;
        m_TextRow = 1;
        
        if (auto_row == true) {
            var b = new_text.Length / LINE_STRING_MAX;
            m_TextRow = b;
            for (int i = 0; i < div_length; i++) {
                new_text = new_text.Insert(inser_space,"\n");
                // The next position skips the line just added plus the newline just inserted,
                // hence 20 + 1.
                inser_space = inser_space + LINE_STRING_MAX + 1;
            }
        } else {
            // Counts the existing breaks, so both branches leave the break count rather than the
            // line count.
            m_TextRow = countString(new_text,"\n");
        }        
                
        m_Font[0].SetText(new_text);
    }

    //width height
    public void setSize(float width, float height) {
        // Lays out a nine-slice frame centred on (480, 320). Edges sit 15 above and below and 16
        // left and right of the inner half-size, and corners take both offsets. With 490 x 28, U
        // sits at y 291, D at y 349, L at x 219 and R at x 741.
        Vector2 SIZE = new Vector2(width,height);
        Vector2 POS = new Vector2(480f,320f);
        m_Sprite[(int)eSprite.INNER].SetVertices(SIZE.x + 2.0f, SIZE.y, true);
        m_Sprite[(int)eSprite.INNER].SetPosition(POS);
        m_Sprite[(int)eSprite.U].SetPosition(new Vector2(POS.x, POS.y - (SIZE.y * 0.5f + 15.0f)));
        m_Sprite[(int)eSprite.U].SetVertices(SIZE.x + 2.0f, 32, true);
        m_Sprite[(int)eSprite.D].SetPosition(new Vector2(POS.x, POS.y + (SIZE.y * 0.5f + 15.0f)));
        m_Sprite[(int)eSprite.D].SetVertices(SIZE.x + 2.0f, 32, true);
        m_Sprite[(int)eSprite.L].SetPosition(new Vector2(POS.x - (SIZE.x * 0.5f + 16.0f), POS.y));
        m_Sprite[(int)eSprite.L].SetVertices(32.0f, SIZE.y, true);
        m_Sprite[(int)eSprite.R].SetPosition(new Vector2(POS.x + (SIZE.x * 0.5f + 16.0f), POS.y));
        m_Sprite[(int)eSprite.R].SetVertices(32.0f, SIZE.y, true);
        m_Sprite[(int)eSprite.LU].SetPosition(new Vector2(POS.x - (SIZE.x * 0.5f + 16.0f), POS.y - (SIZE.y * 0.5f + 15.0f)));
        m_Sprite[(int)eSprite.LD].SetPosition(new Vector2(POS.x - (SIZE.x * 0.5f + 16.0f), POS.y + (SIZE.y * 0.5f + 15.0f)));
        m_Sprite[(int)eSprite.RU].SetPosition(new Vector2(POS.x + (SIZE.x * 0.5f + 16.0f), POS.y - (SIZE.y * 0.5f + 15.0f)));
        m_Sprite[(int)eSprite.RD].SetPosition(new Vector2(POS.x + (SIZE.x * 0.5f + 16.0f), POS.y + (SIZE.y * 0.5f + 15.0f)));
    }

    //type   
    public void OpenDialog(string message, bool autoRow = false, eType type = eType.MESSAGE, MonoBehaviour script = null) {
        // Shows only the frame sprites; the button sprites stay hidden because the buttons are
        // separate objects.
        for (int i = 0; i <= (int)eSprite.R; i++) {
            m_Sprite[i].SetVisible(true);
        }

        setText(message, autoRow);
        m_Font[0].SetVisible(true);
        // Turns the break count into the line count.
        m_TextRow++;
        var posOffset = 0.0f;
        float sizeAddPos = -16.0f;
        
        switch (type) {
            case eType.OK:
                m_Button[(int)eButton.OK].SetVisible(true);
                // Button y offset is 8 per line plus 16; three lines give 40.
                m_Button[(int)eButton.OK].SetPosOffset(0, m_ButtonOffsetSize * m_TextRow + 16.0f);
                m_ButtonOffset[(int)eButton.OK] = new Vector2(0,m_ButtonOffsetSize * m_TextRow + 16.0f);
                sizeAddPos = -38.0f;
                posOffset = 33.0f;
                break;
            case eType.YES_NO:
                m_Button[(int)eButton.YES].SetVisible(true);
                m_Button[(int)eButton.NO].SetVisible(true);

                m_Button[(int)eButton.YES].SetPosOffset(0, m_ButtonOffsetSize * m_TextRow + 16.0f);
                m_Button[(int)eButton.NO].SetPosOffset(0, m_ButtonOffsetSize * m_TextRow + 16.0f);
                m_ButtonOffset[(int)eButton.YES] = new Vector2(0, m_ButtonOffsetSize * m_TextRow + 16.0f);
                m_ButtonOffset[(int)eButton.NO] = new Vector2(0, m_ButtonOffsetSize * m_TextRow + 16.0f);

                sizeAddPos = -38.0f;
                posOffset = 33.0f;
                break;
            case eType.STOP:
                m_Button[(int)eButton.STOP].SetVisible(true);
                m_Button[(int)eButton.STOP].SetPosOffset(0, m_ButtonOffsetSize * m_TextRow + 16.0f);
                m_ButtonOffset[(int)eButton.STOP] = new Vector2(0, m_ButtonOffsetSize * m_TextRow + 16.0f);
                sizeAddPos = -38.0f;
                posOffset = 33.0f;
                break;
        }

        // Raises the text by one step per line; three lines give 336 - 24 - 38 = 274 with a
        // button, or 336 - 24 - 16 = 296 without.
        float pos = 336.0f - (m_ButtonOffsetSize) * (m_TextRow) + sizeAddPos;
        m_Font[(int)eFont.MESSAGE_01].SetPosition(480.0f, pos, 1.3f);
        
        // Frame height is the base line height per line plus room for a button; three lines give
        // 28 * 3 + 33 = 117 with a button, or 84 without.
        float size = m_BaseSize.y * m_TextRow + posOffset;
        setSize(m_BaseSize.x,size);

        // The requester stays disabled until a button press or CloseDialog re-enables it.
        if (script != null) {
            script.enabled = false;
            m_RequestClass = script;
            this.enabled = true;
        } else {
            this.enabled = false;
            m_RequestClass = null;
        }
    }

    public void CloseDialog() {
        for (int i = 0; i < (int)eButton.MAX; i++) {
            m_Button[i].SetVisible(false);
        }

        for (int i = 0; i < (int)eSprite.MAX; i++) {
            m_Sprite[i].SetVisible(false);
        }

        for (int i = 0; i < (int)eFont.MAX; i++) {
            m_Font[i].SetVisible(false);
        }

        this.enabled = false;
        // m_RequestClass is kept until the next OpenDialog, so each CloseDialog in between
        // re-enables it again.
        if (m_RequestClass != null)
            m_RequestClass.enabled = true;
    }

    /// <summary>
    /// For callers that opened the dialog without a requester and poll for a press themselves.
    /// </summary>
    public bool IsButton(eButton type) {
        return m_Button[(int)type].IsButton();
    }

    /// <summary>
    /// Set only by Update; before any press it returns OK, the enum's zero value.
    /// </summary>
    public eButton GetPushButton() {
        return m_PushButton;
    }

    public void SetLineSpacing(float spacing) {
        for (int i = 0; i < (int)eFont.MAX; i++) {
            m_Font[i].SetLineSpacing(spacing);
        }
    }

    public void SetAlignment(TextAlignment alignment ) {
        for (int i = 0; i < (int)eFont.MAX; i++) {
            m_Font[i].SetAlignment(alignment);
        }
    }

    /// <summary>
    /// The width is used as given, while the height is the per-line height that OpenDialog
    /// multiplies by the line count.
    /// </summary>
    public void SetBaseSize(float w = GameDialog.WINDOW_DEFAULT_WIDTH,float h = GameDialog.WINDOW_DEFAULT_HEIGHT) {
        m_BaseSize = new Vector2(w,h);
    }

    public void SetOffsetPos(float x,float y) {
        // The root is moved by the converted distance and keeps its z, while the buttons below get
        // the raw x and y.
        var offset = MonoSingleton<GameScreenMan>.instance.GetDistance2D(x,y,0.0f);
        var pos = new Vector3(offset.x,offset.y,m_RootObject.transform.localPosition.z);
        m_RootObject.transform.localPosition = pos;
        Debug.Log("game dialog offset(" + x + ", " + y + ") pos:" + pos);
        // The shift is added to the offsets last stored by OpenDialog, so call this after opening
        // to keep the buttons in line with the text.
        for (int i = 0 ; i < (int)eButton.MAX ; i++) {
            var posX = m_ButtonOffset[i].x + x;
            var posY = m_ButtonOffset[i].y + y;

            m_Button[i].SetPosOffset(posX,posY);
        }
    }
}
