/*
 * Runs a simple menu screen as a phase state machine that Update steps once per frame. Awake
 * starts the menu BGM and enters LOAD_DATA. phaseLoadData builds the sprites, four buttons, two
 * texts, a two-digit price number and a message window, then fades in to MAIN. In MAIN the buttons
 * change the price in steps of ten within 0 to 99, open the message window, or fade out and load
 * another scene. ChangePhase stores the current and follow-up phase and clears m_InitPhase, which
 * phaseMessage uses to run its setup once each time it is entered.
 */
using UnityEngine;

// メニュー.
public class SampleMenu : MonoBehaviour
{
    // レイアウトファイルリスト.
    private enum eLayout
    {
        /// <summary>
        /// Indexes into m_SpriteInit; the first three entries become sprites, while the
        /// NUMBER_PRICE entry is passed to NumberBase.Initialize instead.
        /// </summary>
        BG = 0,         // 背景.
        PLATE,          // 金額枠.
        NAME_AREA,      // 名前枠.
        NUMBER_PRICE,   // 金額の数字.
 
        MAX,
    }

    // スプライトの種類.
    private enum eSprite
    {
        BG = 0,         // 背景.
        PLATE,          // 金額枠.
        NAME_AREA,      // 名前枠.
 
        MAX,
        /// <summary>
        /// The first three values match eLayout so that m_SpriteInit[i] belongs to sprite i.
        /// </summary>
        NULL = -1,
    }

    // ボタンの種類.
    private enum eButton
    {
        BACK = 0,   // 戻る.
        BUY,        // 購入.

        /// <summary>
        /// In phaseMain, NO lowers the price and YES raises it.
        /// </summary>
        NO,         // いいえ.
        YES,        // はい.
 
        MAX,
    }

    // 数字の種類.
    private enum eNumber
    {
        PRICE = 0,  // 金額.

        MAX,
    }

    // テキストの種類.
    private enum eText
    {
        NAME = 0,   // 名前.
        MESSAGE,    // メッセージ.

        MAX,
    }

    // レイアウトファイル.
    [SerializeField] private GameObject m_Gui;
    [SerializeField] private GameObject m_Btn;
    [SerializeField] private TextAsset m_SpriteLayout;      // 画像.
    [SerializeField] private TextAsset m_BtnSpriteLayout;   // ボタン画像.

    // 数字貼り付け用のレイアウトファイル.
    [SerializeField] private TextAsset[] m_NumberSpriteLayout = new TextAsset[(int)eNumber.MAX];

    // WindowCommonのPrefabオブジェクト.
    [SerializeField] private GameObject m_WindowCommonPrefab;

    // スプライト初期化パラメータ.
    private GameSpriteMan.SpriteInit[] m_SpriteInit;
    private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;

    // 2Dスプライト.
    private GameSprite2D[] m_Sprite;
    // ボタン.
    private GameButton[] m_Button;

    // 数字.
    private NumberBase[] m_Number;
    // テキスト.
    private GameFont[] m_Text;

    // メッセージ表示用ウィンドウ.
    private WindowCommon m_WindowMessage;

    // フェーズ.
    private enum ePhase
    {
        LOAD_DATA = 0,         // データ読み込みフェーズ.
        MAIN,                  // メインフェーズ.
        MESSAGE,               // メッセージフェーズ.
        FADE_IN,               // フェードインフェーズ.
        FADE_OUT,              // フェードアウトフェーズ.
        NEXT_LEVEL,            // 次に進むフェーズ.

        MAX,
        NULL = -1,
    };
    /// <summary>
    /// Only the fade phases read m_NextPhase, and they switch to it when the fade finishes.
    /// </summary>
    private ePhase m_Phase;
    private ePhase m_NextPhase;

    // 初期化フェーズフラグ.
    private bool m_InitPhase;

    // 金額.
    private int m_Price;
    // レスラー番号.
    private int m_WrestlerIndex;

	// 初期化.
	private void Awake()
	{
        // Global系スクリプトマネージャを生成.
        gameObject.AddComponent<GlobalScriptManLoader>();

        // フェーズ.
        m_Phase         = ePhase.NULL;
        m_NextPhase     = ePhase.NULL;

        // 初期化フェーズフラグ.
        m_InitPhase     = false;

        // 金額をセット.
        m_Price = 5;
        // レスラー番号.
        m_WrestlerIndex = 0;

        // BGMを再生.
        MonoSingleton<GameBgmMan>.instance.Play(GameBgmMan.eBgmNum.MENU_BGM);
        MonoSingleton<GameBgmMan>.instance.SetLoop(true);

        // 最初はデータ読み込みフェーズから.
        ChangePhase(ePhase.LOAD_DATA);
	}
	
	// 更新.
	void Update ()
	{
        // Nothing runs while the phase is NULL or MAX, so the screen stays idle until a real phase
        // is set.
        switch (m_Phase){
        case ePhase.LOAD_DATA:  // データ読み込みフェーズ.
            phaseLoadData();
            break;
        case ePhase.MAIN:       // メインフェーズ.
            phaseMain();
            break;
        case ePhase.MESSAGE:    // メッセージフェーズ.
            phaseMessage();
            break;
        case ePhase.FADE_IN:    // フェードインフェーズ.
            phaseFadeIn();
            break;
        case ePhase.FADE_OUT:   // フェードアウトフェーズ.
            phaseFadeOut();
            break;
        case ePhase.NEXT_LEVEL: // 次のレベルへ.
            phaseNextLevel();
            break;
        }
    }

    // データ読み込みフェーズ.
    private void phaseLoadData()
    {
        // 作る分だけ、配列の入れ物を作る.
        m_Sprite = new GameSprite2D[(int)eSprite.MAX];
        // 画像をスプライト初期化配列にしておく（デフォルトは全て1個ずつにしておく）.
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);

        // 画像作成.
        for (int i = 0; i < (int)eSprite.MAX; i++){
            // Only the first eSprite.MAX entries are created here, leaving the NUMBER_PRICE entry
            // for the number.
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
        }

        // ボタン.
        m_Button = new GameButton[(int)eButton.MAX];

        // ボタン画像.
        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout);

        // ボタンレイアウト作成.
        {
            // Button i takes cell[i] + 1 consecutive entries of m_BtnSpriteInit starting at count.
            // With all ones, BACK uses entries 0-1, BUY 2-3, NO 4-5 and YES 6-7, so the layout
            // needs eight entries. The array length must match eButton.MAX.
            int[] cell = { 1, 1, 1, 1 };

            int count = 0;
            for (int i = 0; i < (int)eButton.MAX; i++){
                // ボタン作成.
                m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, cell[i] + 1, count, m_Btn.transform);
                count += cell[i] + 1;
            }
        }

        // テキスト作成    
        m_Text = new GameFont[(int)eText.MAX];
        for (int i = 0; i < (int)eText.MAX; i++){
            // Both texts start with the same string; the NAME text is changed later by the
            // name-area click.
            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 620f, 40.0f, "棚橋　弘至");
            m_Text[i].SetSize(0.7f);
            m_Text[i].SetLineSpacing(0.7f);
            m_Text[i].SetAnchor(TextAnchor.MiddleCenter);
            m_Text[i].transform.parent = m_Gui.transform;
            m_Text[i].gameObject.layer = 21;
        }
        // The message text stays hidden until phaseMessage moves it into the window and shows it.
        m_Text[(int)eText.MESSAGE].SetVisible(false);

        // 数字作成.
        m_Number = new NumberBase[(int)eNumber.MAX];
        // 初期化パラメータ.
        NumberBase.InitParam[] numberInitParam = {
            new NumberBase.InitParam(
                m_Price,                          // 表示する数値.
                2,                                // 表示する数字の桁数.
                NumberBase.ePivot.RIGHT,          // 基点.
                false,                            // ３桁ごとにカンマを表示するか.
                false,                            // 名前を表示するか.
                false,                            // 単位を表示するか.
                27.0f, 27.0f,                     // 表示する数字とゼロのサイズ.
                false                             // とりあえず非表示にするか.
                ),
        };
        // spriteIndex is NUMBER_PRICE + i; for PRICE (i = 0) this is 3, the fourth layout entry.
        for (int i = 0; i < (int)eNumber.MAX; i++){
            // 対応するスプライトレイアウト.
            int spriteIndex = ((int)eLayout.NUMBER_PRICE + i);
            // 数字配列作成.
            GameSpriteMan.SpriteInit[] numberSpriteInitArray = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i]);
            // 生成.
            m_Number[i] = NumberBase.Initialize(
                m_SpriteInit[spriteIndex],     // 数字の「.」に相当するスプライト初期化パラメータ.
                m_Gui.transform,               // 数字を生成する親オブジェクト.
                numberSpriteInitArray,         // 数字初期化配列.
                numberInitParam[i]             // 各種初期化パラメータ.
                );
        }

        // WindowCommon生成.
        AnimationClip openAnimation = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");   // ウィンドウのオープンアニメーション.
        AnimationClip closeAnimation = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");   // ウィンドウのクローズアニメーション.

        // The window is created here, but it is only positioned, sized and opened in phaseMessage.
        GameObject obj_0 = (GameObject)UnityEngine.Object.Instantiate(m_WindowCommonPrefab);
        m_WindowMessage = obj_0.GetComponent<WindowCommon>();
        m_WindowMessage.Init(GameSpriteMan.eLayer.FRONT, false, openAnimation, closeAnimation);

        // メインフェーズへ.
        ChangePhase(ePhase.FADE_IN, ePhase.MAIN);
    }

    // メインフェーズ.
    private void phaseMain()
    {
        // 戻るボタン.
        if (m_Button[((int)eButton.BACK)].IsButton()){
            // Each button branch returns, so only one action is handled per frame, and the checks
            // run in this order.
            ChangePhase(ePhase.FADE_OUT, ePhase.NEXT_LEVEL);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
            return;
        }

        // 購入ボタン.
        if (m_Button[((int)eButton.BUY)].IsButton()){
            ChangePhase(ePhase.MESSAGE);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
            return;
        }
        
        // 数値増やすボタン.
        if (m_Button[((int)eButton.YES)].IsButton()){
            // The compound assignment adds 10 only once. The price wraps inside 0-99: starting at
            // 5 it goes 15, 25 ... 95, then 105 becomes 5. It always stays two digits.
            m_Price = m_Price += 10;
            if (m_Price >= 100){
                m_Price -= 100;
            }
            m_Number[((int)eNumber.PRICE)].ChangeDisp(m_Price);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            return;
        }
        
        // 数値減らすボタン.
        if (m_Button[((int)eButton.NO)].IsButton()){
            // Lowering wraps the other way: 5 becomes -5, then 95.
            m_Price = m_Price -= 10;
            if (m_Price < 0){
                m_Price += 100;
            }
            m_Number[((int)eNumber.PRICE)].ChangeDisp(m_Price);
            MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
            return;
        }

        // テスト用に名前を表示するスプライトを押したらレスラーを切り替える.
        if (Input.GetMouseButtonDown(0)) {
            // Input.mousePosition counts y from the bottom of the screen, so y is flipped to count
            // from the top before the hit test.
            Vector3 touchPos = new Vector3(Input.mousePosition.x, Screen.height-Input.mousePosition.y, 0);
            if (m_Sprite[((int)eSprite.NAME_AREA)].IsInside(touchPos.x, touchPos.y) == true) {
                // インデックスを切り替える.
                m_WrestlerIndex = (++m_WrestlerIndex % 2);

                // 文字を切り替える.
                string[] str = { "棚橋　弘至", "オカダ・カズチカ" };
                // Because m_WrestlerIndex is only 0 or 1, it is always a valid index into the
                // two-element array.
                m_Text[((int)eText.NAME)].SetText(str[m_WrestlerIndex]);

                // SE再生.
                MonoSingleton<GameSeMan>.instance.BattleCommonPlay(GameSeMan.eBattleCommonNum.SE_BC_000);
            }
        }
    }

    // メッセージフェーズ.
    private void phaseMessage()
    {
        // 初期化前.
        if (m_InitPhase == false){
            // ウィンドウの初期化.
            m_WindowMessage.SetPosition(480, 320, -1);
            // This setup runs only on the first frame after ChangePhase(MESSAGE), while
            // m_InitPhase is false.
            m_WindowMessage.SetSize(380, 220);

            // メッセージ.
            m_Text[((int)eText.MESSAGE)].transform.parent = m_WindowMessage.GetRootTransform();
            // The text is parented under the window's root transform and placed at the same point
            // the window was positioned at.
            m_Text[((int)eText.MESSAGE)].SetPosition(new Vector2(480, 320)); 
            m_Text[((int)eText.MESSAGE)].SetText("タッチで戻る");
            m_Text[((int)eText.MESSAGE)].SetVisible(true);

            // オープン開始.
            m_WindowMessage.Open("");
            // 初期化フェーズ終了.
            m_InitPhase = true;

            // Returning here means the open state is first checked on the next frame, after Open
            // has started.
            return;
        }

        // メッセージ表示中.
        if (m_WindowMessage.IsOpen()){
            // ウィンドウクローズ.
            if (Input.GetMouseButtonDown(0)){
                // A click closes the window only while it reports open. If neither IsOpen nor
                // IsClose is true, nothing happens this frame.
                m_WindowMessage.Close();
            }
        } else if (m_WindowMessage.IsClose()){
            // メインフェーズへ戻る.
            ChangePhase(ePhase.MAIN);
        }
    }
    // フェードインフェーズ.
    void phaseFadeIn()
    {
        // FadeIn is polled every frame until it returns true.
        bool bEnd = MonoSingleton<FadeScreen>.instance.FadeIn();

        // 次のフェーズへ.
        if (bEnd == true){
            // Both places that enter a fade phase supply a follow-up phase, so this never switches
            // to NULL.
            ChangePhase(m_NextPhase);
        }
    }
    // フェードアウトフェーズ.
    void phaseFadeOut()
    {
        bool bEnd = MonoSingleton<FadeScreen>.instance.FadeOut();

        // 次のフェーズへ.
        if (bEnd == true){
            ChangePhase(m_NextPhase);
        }
    }
    // 次のレベルロードフェーズ.
    private void phaseNextLevel()
    {
        // データのキャッシュをクリア.
        MonoSingleton<GameDataMan>.instance.CacheClear();
        
        // 次のシーンの読み込み.
        Application.LoadLevel("PreTitle");
    }

    // フェーズの切り替え.
    private void ChangePhase(ePhase phase, ePhase next = ePhase.NULL)
    {
        m_Phase = phase;
        m_NextPhase = next;

        // Clearing the flag here lets any phase that checks it run its one-time setup again on
        // entry.
        m_InitPhase = false;
    }
}
