//============================================================
// [ItemWindowTrivia.cs]
// Description：トリビアウィンドウ
//============================================================

//============================================================
// クラス定義(ItemWindowTrivia)
// トリビアウィンドウ
//============================================================
public class ItemWindowTrivia : ItemWindowBase
{
    //============================================================
    // 列挙型定義(eKind)
    // 種別
    //============================================================
    private enum eKind
    {
        /// <summary>
        /// Each value indexes the four-entry offset array built per slot in InitSprite: 0 places
        /// the No. sprite, 1 the ID number, 2 the title font and 3 the NEW icon. MAX equals that
        /// entry count.
        /// </summary>
        SPRITE_NO = 0,                  // ID番号のスプライト
        NUMBER_ID = 1,                  // ID番号
        TEXT_NAME = 2,                  // 名前
        ICON_NEW = 3,                   // NEWアイコン
        MAX = 4,
    }

    //============================================================
    // パラメータ
    //============================================================
    protected GameSpriteMan.SpriteInit m_SpriteInitDisableFrame;                        // 所有フレーム差し込み画像情報
    /// <summary>
    /// Template for each slot's No. sprite. InitSprite passes CreateSprite a new copy of it for
    /// each slot, not this instance.
    /// </summary>
    protected GameSpriteMan.SpriteInit m_SpriteInitNo;                                  // No.差し込み画像表示情報
    /// <summary>
    /// Glyph sprite data passed unchanged to NumberBase.Initialize for every slot's ID number.
    /// </summary>
    protected GameSpriteMan.SpriteInit[] m_SpriteInitNumber;                            // 番号差し込み表示情報
    /// <summary>
    /// Sprite data passed to IconBase.Initialize, with 0 as its last argument, for every slot's NEW
    /// icon.
    /// </summary>
    protected GameSpriteMan.SpriteInit[] m_SpriteInitIconNew;                           // アイコン差し込み画像情報

    /// <summary>
    /// The per-slot arrays from here down are all sized m_SpriteItemNum in InitSprite and indexed
    /// by slot, not by element. RecycleItem rewrites a slot's entries in place when the slot shows
    /// a different ID, so it creates no new objects.
    /// </summary>
    protected GameSprite2D[] m_ItemParamTriviaDisableSprite;                            // 無効画像
    protected GameSprite2D[] m_ItemParamTriviaSpriteNo;                                 // テキスト
    protected NumberBase[] m_ItemParamTriviaNumber;                                     // 数字
    protected GameFont[] m_ItemParamTriviaName;                                         // 名前
    protected IconBase[] m_ItemParamTriviaNew;                                          // NEWアイコン
    /// <summary>
    /// Holds the server's new flag for the ID currently in each slot. It is written in InitSprite
    /// and again in RecycleItem.
    /// </summary>
    protected bool[] m_ItemParamTriviaNewFlag;                                          // NEWフラグ

    //============================================================
    // [ItemWindowTrivia]初期化パラメーター構造体
    // Description：初期化に使用するパラメーター種別
    //============================================================
    public class CreateParam
    {
        /// <summary>
        /// Its m_Name names the window's GameObject and its m_Rect gives the window position in
        /// Initialize. GetSpriteInit copies its rect size and texture into every item sprite.
        /// </summary>
        public GameSpriteMan.SpriteInit m_SpriteInitBase;                               // 画像差し込み情報
        public GameSpriteMan.SpriteInit m_SpriteInitDisableFrame;                       // 所有フレーム画像差し込み情報
        public GameSpriteMan.SpriteInit m_SpriteInitNo;                                 // No画像差し込み情報
        public GameSpriteMan.SpriteInit[] m_SpriteInitNumber;                           // 番号差し込み画像情報
        public GameSpriteMan.SpriteInit[] m_SpriteInitIconNew;                          // アイコン差し込み画像情報
        public UnityEngine.Transform m_Parent;                                          // 親（ゲームオブジェクト情報）
        public CsvToArray m_CsvToArray;                                                 // 変換後のCSV情報
        public ItemWindowBase.InitParam m_InitParam;                                    // パラメータ情報
        /// <summary>
        /// Trivia IDs for the list and how many of them count. Initialize passes both to InitItem
        /// before any sprite is built.
        /// </summary>
        public int[] m_IDList;                                                          // IDリスト
        public int m_IDNum;                                                             // IDの数

        /// <summary>
        /// Assigns each argument to its field. The array arguments are held by reference, so the
        /// window later shares them with the caller.
        /// </summary>
        public CreateParam
        (
            GameSpriteMan.SpriteInit spriteInitBase,
            GameSpriteMan.SpriteInit spriteInitDisableFrame,
            GameSpriteMan.SpriteInit spriteInitNo,
            GameSpriteMan.SpriteInit[] spriteInitNumber,
            GameSpriteMan.SpriteInit[] spriteInitIconNew,
            UnityEngine.Transform parent,
            CsvToArray csvToArray,
            ItemWindowBase.InitParam initParam,
            int[] idList, int idNum
        )
        {
            m_SpriteInitBase = spriteInitBase;
            m_SpriteInitDisableFrame = spriteInitDisableFrame;
            m_SpriteInitNo = spriteInitNo;
            m_SpriteInitNumber = spriteInitNumber;
            m_SpriteInitIconNew = spriteInitIconNew;
            m_Parent = parent;
            m_CsvToArray = csvToArray;
            m_InitParam = initParam;
            m_IDList = idList;
            m_IDNum = idNum;
        }
    }

    //============================================================
    // [Awake]初期化
    // Description：初期化の直前
    //============================================================
    private void Awake()
    {
        // リストの情報を消去
        Clear();

        // スプライトの表示レイヤーを設定
        m_SpriteLayer = GameSpriteMan.eLayer.WINDOW_1;
    }

    //============================================================
    // [Update]更新
    // Description：休眠状態では実行されずシリアライズされない状態。
    //============================================================
    private void Update()
    {
        // ポーズ中の場合
        if (MonoSingleton<GlobalScriptMan>.instance.IsPause())
        {
            // 処理しない
            return;
        }

        // 入力の更新処理
        UpdateInput();

        // 再利用の更新処理
        UpdateRecycle();
    }

    //============================================================
    // [Initialize]インスタンスから生成要求を受け、各パラメータを代入する
    // Description：インスタンスから生成要求で初期化処理を行う
    // Returns：this（このインスタンス）
    //============================================================
    public static ItemWindowTrivia Initialize(CreateParam createParam)
    {
        UnityEngine.GameObject gameObject = null;
        ItemWindowTrivia itemWindowTrivia = null;

        // The window's GameObject takes its name from the base sprite data. It starts active, so
        // AddComponent below runs Awake at once.
        gameObject = new UnityEngine.GameObject(createParam.m_SpriteInitBase.m_Name);
        // With no parent given, the window stays at the scene root.
        if (createParam.m_Parent != null)
        {
            gameObject.transform.parent = createParam.m_Parent;
        }

        // Awake has run by the time this returns, so its Clear and the WINDOW_1 layer are in place
        // before the Init calls that follow. Every sprite that InitSprite creates reads that
        // layer.
        itemWindowTrivia = gameObject.AddComponent<ItemWindowTrivia>();
        itemWindowTrivia.InitDispParam(createParam.m_InitParam);
        // Must come before InitSprite. InitSprite reads the No., number and NEW icon data from
        // these fields, and it builds the disable plate from the frame data through
        // GetSpriteInitDisablePlate.
        itemWindowTrivia.InitSpriteFix(createParam.m_SpriteInitDisableFrame, createParam.m_SpriteInitNo, createParam.m_SpriteInitNumber, createParam.m_SpriteInitIconNew);
        // InitSprite reads m_ElementList, m_ElementNum and m_ItemNum to decide which IDs go in
        // which slot, so the ID list is handed over before the sprites are built.
        itemWindowTrivia.InitItem(createParam.m_IDList, createParam.m_IDNum);
        itemWindowTrivia.InitSprite(createParam.m_SpriteInitBase);
        // The base rect's x and y are treated as the window's center and converted to its corner.
        // A rect at x 400, y 300 with width 200 and height 100 gives 300 and 250. The depth passes
        // through as is.
        itemWindowTrivia.SetPosition
        (
            createParam.m_SpriteInitBase.m_Rect.x - (createParam.m_SpriteInitBase.m_Rect.width / 2.0f),
            createParam.m_SpriteInitBase.m_Rect.y - (createParam.m_SpriteInitBase.m_Rect.height / 2.0f),
            createParam.m_SpriteInitBase.m_Depth
        );
        return itemWindowTrivia;
    }

    //============================================================
    // [InitSprite]スプライトの初期化
    // Description：ウィンドウで使用される各スプライトの初期化を行う
    //============================================================
    public override void InitSprite(GameSpriteMan.SpriteInit spriteInitBase)
    {
        // 引数：画像差し込み情報を取得
        m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

        // スプライトの情報を元にプレハブを作成
        m_SpriteParent = new UnityEngine.GameObject("SpriteParent");
        // Parenting the container under the window means moving the window carries every slot
        // sprite with it.
        m_SpriteParent.transform.parent = transform;

        // スプライト同士を結合させる
        m_SpriteItemNum = m_ItemMax.num;                                                                        // 行数（元となるブロックの数。容量はこの倍の数になる）
        // Holds one item sprite per slot. Each slot's overlays are parented to that sprite's
        // transform.
        m_SpriteItem = new GameSprite2D[m_SpriteItemNum];                                                       // 行列より最大数参照
        // Both index arrays are allocated fresh here and again in ChangeSprite, and
        // InitElementIndex runs after every pass.
        m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];                                  // 現在の要素インデックスのX位置を保存する
        m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];                                  // 現在の要素インデックスのY位置を保存する
        // True when the slot's ID is not owned, which includes IDs with no server data. It drives
        // the disable plate's visibility.
        m_DisableItem = new bool[m_SpriteItemNum];                                                              // 無効アイテムかどうか
        m_ItemParamTriviaDisableSprite = new GameSprite2D[m_SpriteItemNum];                                     // 無効
        m_ItemParamTriviaSpriteNo = new GameSprite2D[m_SpriteItemNum];                                          // テキスト
        m_ItemParamTriviaNumber = new NumberBase[m_SpriteItemNum];                                              // 数字
        m_ItemParamTriviaName = new GameFont[m_SpriteItemNum];                                                  // 名前
        m_ItemParamTriviaNew = new IconBase[m_SpriteItemNum];                                                   // NEWアイコン
        m_ItemParamTriviaNewFlag = new bool[m_SpriteItemNum];                                                   // NEWフラグ

        // 実際の項目数
        int index = 0;
        // Slots are walked row by row, with y outer and x inner, and index counts them in that
        // order. Slot numbers never depend on the scroll direction; only the element read into
        // each slot does.
        for (int y = 0; y < m_ItemMax.y; ++y)
        {
            for (int x = 0; x < m_ItemMax.x; ++x)
            {
                // 実際に読み込む番号
                int elementIndex;

                // スクロール方向に応じた並び順
                elementIndex = (int)m_ScrollDir == (int)FAVORITE_DIR.NORMAL ? x * m_ItemLineMax + y : y * m_ItemLineMax + x;

                // An elementIndex past the list yields element 0. Worked example with
                // m_ItemLineMax 3 at x 1, y 2: NORMAL scrolling reads element index 1*3+2 = 5, and
                // any other direction reads 2*3+1 = 7.
                int element = (elementIndex < m_ElementNum.num) ? m_ElementList[elementIndex] : 0;
                // The element value is the trivia ID itself: it keys the server lookup and is the
                // number displayed. A missing server entry gives null, which the steps below treat
                // as not owned, not new and untitled.
                int id = element;

                // サーバーから受信したデータを参照
                MenuServerDataMan.TriviaParam triviaParam = MenuServerDataMan.GetComponent().GetTriviaData(id);

                // 所持フラグ
                bool mHaveFlag = triviaParam != null ? triviaParam.m_HaveFlag : false;

                // 未所持かどうか
                m_DisableItem[index] = (mHaveFlag) ? false : true;

                // 本体
                GameSprite2D gameSprite2D = CreateSprite(index, element, x, y);
                // Records which element index this slot shows. GetCursorText uses it to map slots
                // back to IDs.
                m_ItemIndexList[index] = elementIndex;

                // 表示状態
                bool visible = ((index + 1) > m_ItemNum) ? false : true;
                // Only slots below the item count are shown. With m_ItemNum 5, slots 0 to 4 are
                // visible, while slot 5 gives 6 > 5 and is hidden. The same flag is passed to the
                // overlays created below.
                gameSprite2D.transform.GetComponent<UnityEngine.Renderer>().enabled = visible;



                // Overlay offsets as fractions of the item size, all at z -1. With an item 400
                // wide, the title sits at x -88 and the NEW icon at 168. The array is indexed by
                // eKind values.
                UnityEngine.Vector3[] pVec =
                {
                    new UnityEngine.Vector3(m_ItemSize.x * -0.43f,		m_ItemSize.y * -0.26f,	-1.0f		),  // 無効フレーム
					new UnityEngine.Vector3(m_ItemSize.x * -0.28f,		m_ItemSize.y * -0.26f,	-1.0f		),  // NO.##
					new UnityEngine.Vector3(m_ItemSize.x * -0.22f,		m_ItemSize.y *  0.03f,	-1.0f		),  // タイトル文字
					new UnityEngine.Vector3(m_ItemSize.x *  0.42f,		m_ItemSize.y * -0.28f,	-1.0f		),  // NEWアイコン
				};

                // Overlays are parented to the slot sprite, so they follow it when recycling
                // reuses the slot.
                UnityEngine.Transform itemTransform = m_SpriteItem[index].transform;

                // 差し込みサイズ
                float renderSize = 0.55f;

                // トリビアのタイトル
                string titleText = triviaParam != null ? triviaParam.m_Title : string.Empty;
                // The font is drawn at 0.55 scale and starts with the slot's visibility.
                m_ItemParamTriviaName[index] = CreateFont(titleText, itemTransform, pVec[(int)eKind.TEXT_NAME].x, pVec[(int)eKind.TEXT_NAME].y, pVec[(int)eKind.TEXT_NAME].z, renderSize, (int)m_SpriteLayer, visible);

                // No.##
                int num = (int)eKind.SPRITE_NO;
                // Each slot gets its own copy of the No. template, so CreateSprite never receives
                // the shared m_SpriteInitNo instance.
                GameSpriteMan.SpriteInit spriteInitNo = new GameSpriteMan.SpriteInit(m_SpriteInitNo);
                m_ItemParamTriviaSpriteNo[index] = CreateSprite(spriteInitNo, itemTransform, pVec[num].x, pVec[num].y, pVec[num].z, 1.0f, (int)m_SpriteLayer, visible);

                // 無効フレーム
                GameSpriteMan.SpriteInit spriteInitDisable = GetSpriteInitDisablePlate(x, y);
                // The plate sits at the slot's grid position with the frame data's rect and depth
                // -1.5. It is created with a centered origin and no parent.
                m_ItemParamTriviaDisableSprite[index] = MonoSingleton<GameSpriteMan>.instance.Create(spriteInitDisable, GameSpriteMan.eOriginMode.CENTER, null);                        // 無効用プレートを生成（モザイク画像差し込み）
                m_ItemParamTriviaDisableSprite[index].SetLayer(m_SpriteLayer);
                // Reparented after creation so the plate moves with its slot.
                m_ItemParamTriviaDisableSprite[index].transform.parent = m_SpriteItem[index].transform;
                // Plate visibility depends only on ownership, not on the slot's visible flag.
                m_ItemParamTriviaDisableSprite[index].SetVisible(m_DisableItem[index]);                                                                                                     // デフォルト表示を設定

                // 数値グラフィック表示
                int spl = (int)eKind.NUMBER_ID;
                // 差し込み情報作成
                NumberBase.InitParam[] numberParam =
                {
                    // 番号表示
                    new NumberBase.InitParam
                    (
                        element,                                            // 現在表示番号
						3,													// 桁数
						NumberBase.ePivot.RIGHT,							// 基準にする場所
						false,												// スペース保持
						true,												// 左ゼロをスペースで表示
						false,												// ＋マイナス表示
						12.0f,												// 文字間隔
						16.0f,												// H方向の間隔
						false,												// HVを文字サイズ準拠しない
						0.0f												// レンダー倍率（大きく表示したい場合は、上の倍率の値とセットで）
					),
                };

                // 数字イメージを表示（ビルドルーチンを簡略化）
                m_ItemParamTriviaNumber[index] = NumberBase.Initialize(m_SpriteInitBase, itemTransform, m_SpriteInitNumber, numberParam[0]);
                // The number object just built shows the element ID with three digits and a right
                // pivot. Its offset goes through GetDistance2D before becoming a local position,
                // whereas the font and No. sprite are handed the raw offsets.
                UnityEngine.Vector3 distanceSpl = MonoSingleton<GameScreenMan>.instance.GetDistance2D(pVec[spl].x, pVec[spl].y, pVec[spl].z);
                m_ItemParamTriviaNumber[index].gameObject.transform.localPosition = distanceSpl;
                m_ItemParamTriviaNumber[index].SetLayer((int)m_SpriteLayer);


                // 未所持、既読かどうかで、NEWアイコンの表示フラグを変える
                int icn = (int)eKind.ICON_NEW;
                // A missing server entry counts as not new.
                bool newFlag = triviaParam != null ? triviaParam.m_NewFlag : false;
                m_ItemParamTriviaNewFlag[index] = newFlag;

                m_ItemParamTriviaNew[index] = IconBase.Initialize(m_SpriteInitBase, itemTransform, m_SpriteInitIconNew, 0);
                // The NEW icon shows only on a visible slot whose ID is flagged new.
                bool iconVisible = visible && newFlag;
                m_ItemParamTriviaNew[index].SetVisible(iconVisible);

                UnityEngine.Vector3 distanceIcn = MonoSingleton<GameScreenMan>.instance.GetDistance2D(pVec[icn].x, pVec[icn].y, pVec[icn].z);
                m_ItemParamTriviaNew[index].gameObject.transform.localPosition = distanceIcn;
                m_ItemParamTriviaNew[index].SetLayer((int)m_SpriteLayer);
                // The animation is started even when the icon is hidden.
                m_ItemParamTriviaNew[index].StartAnime(0.125f);

                // 表示順で使うため順にカウントアップしていく
                index++;

                // IDの数が多い場合に中断させる
                if (index >= m_ItemMax.num)
                {
                    // ループ終了用
                    x = m_ItemMax.x;
                    // Setting both counters to their limits and breaking leaves both loops,
                    // because the outer ++y then fails its test. This keeps index below
                    // m_ItemMax.num, the length of every per-slot array, when num is less than x
                    // times y.
                    y = m_ItemMax.y;
                    break;
                }
            }
        }
        // 要素のインデックス情報を更新
        InitElementIndex();
    }

    //============================================================
    // [初期化]NOパネル情報
    //============================================================
    public void InitSpriteFix(GameSpriteMan.SpriteInit spriteInitDisableFrame, GameSpriteMan.SpriteInit spriteInitNo, GameSpriteMan.SpriteInit[] spriteInitNumber, GameSpriteMan.SpriteInit[] spriteInitIconNew)
    {
        // Only stores references. InitSprite reads these fields when it builds the slots, so this
        // must be called first.
        m_SpriteInitDisableFrame = spriteInitDisableFrame;
        m_SpriteInitNo = spriteInitNo;
        m_SpriteInitNumber = spriteInitNumber;
        m_SpriteInitIconNew = spriteInitIconNew;
    }

    //============================================================
    // [GetSpriteInit]画像情報を取得
    // Params：element(読み込む要素）
    // Params：iItemH（アイテムの横位置）
    // Params：iItemV（アイテムの縦位置）
    //============================================================
    protected override GameSpriteMan.SpriteInit GetSpriteInit(int element, int iItemH, int iItemV)
    {
        // 各パラメータの初期化
        GameSpriteMan.SpriteInit spriteInit;                                                                    // スプライト情報
        // A new instance is built on each call, so each item sprite gets its own data.
        spriteInit = new GameSpriteMan.SpriteInit();

        // 画像情報を取得
        UnityEngine.Vector3 pos = GetSpritePos(iItemH, iItemV);                                                         // 画像位置を取得
        // Width and height come from the base sprite data, while x and y are replaced with the
        // grid position from GetSpritePos.
        spriteInit.m_Rect = m_SpriteInitBase.m_Rect;                                                                    // 切り出し領域設定用の短形情報を取得
        spriteInit.m_Rect.x = pos.x;                                                                                    // x位置
        spriteInit.m_Rect.y = pos.y;                                                                                    // y位置
        // The item sits at depth 0, and its disable plate at -1.5.
        spriteInit.m_Depth = 0;                                                                                         // 奥行
        spriteInit.m_Tex = m_SpriteInitBase.m_Tex;                                                                      // テクスチャ
        spriteInit.m_TexUv = m_SpriteInitBase.m_TexUv;                                                                  // UV座標情報
        spriteInit.m_Rot = m_SpriteInitBase.m_Rot;                                                                      // 回転
        // Names carry row then column: the slot at iItemH 1, iItemV 2 is named SpriteItem_2_1.
        spriteInit.m_Name = "SpriteItem_" + iItemV + "_" + iItemH;                                                      // 名前

        // インスタンスを返還
        return spriteInit;
    }

    //============================================================
    // [GetSpriteInitDisablePlate]無効プレート用情報
    // Params：iItemH（アイテムの横位置）
    // Params：iItemV（アイテムの縦位置）
    //============================================================
    protected virtual GameSpriteMan.SpriteInit GetSpriteInitDisablePlate(int iItemH, int iItemV)
    {
        // 各パラメータの初期化
        GameSpriteMan.SpriteInit spriteInit;                                                                    // スプライト情報
        // Builds plate data fresh for each slot from the frame template given to InitSpriteFix,
        // which must already be set.
        spriteInit = new GameSpriteMan.SpriteInit();

        // 画像情報を取得
        UnityEngine.Vector3 pos = GetSpritePos(iItemH, iItemV);                                                     // 画像位置を取得
        // Width and height come from the frame data, and the position matches the slot's item
        // sprite.
        spriteInit.m_Rect = m_SpriteInitDisableFrame.m_Rect;                                                        // 切り出し領域設定用の短形情報を取得
        spriteInit.m_Rect.x = pos.x;                                                                                // x位置
        spriteInit.m_Rect.y = pos.y;                                                                                // y位置
        spriteInit.m_Depth = -1.5f;                                                                                 // 奥行
        spriteInit.m_Tex = m_SpriteInitDisableFrame.m_Tex;                                                          // テクスチャ
        spriteInit.m_TexUv = m_SpriteInitDisableFrame.m_TexUv;                                                      // UV座標情報
        spriteInit.m_Rot = m_SpriteInitDisableFrame.m_Rot;                                                          // 回転
        // Every plate gets the same name, so plates can be told apart only by their parent slot.
        spriteInit.m_Name = "SpriteDisablePlate";                                                                   // 名前

        // インスタンスを返還
        return spriteInit;
    }

    //============================================================
    // [RecycleItem]要素の更新
    // Params：elementIndex（リスト番号）
    // Params：iIndex（スプライト用配列インデックス）
    // Params：element（読み込む要素）
    // Params：iItemH（アイテムの横位置）
    // Params：iItemV（アイテムの縦位置）
    //============================================================
    protected override GameSprite2D RecycleItem(int elementIndex, int iIndex, int element, int iItemH, int iItemV)
    {
        // ID
        int id = element;

        // サーバーから受信したデータを参照
        MenuServerDataMan.TriviaParam triviaParam = MenuServerDataMan.GetComponent().GetTriviaData(id);

        // 所持フラグ
        bool mHaveFlag = triviaParam != null ? triviaParam.m_HaveFlag : false;

        // 未所持かどうか
        m_DisableItem[iIndex] = (mHaveFlag) ? false : true;

        // スプライトを更新
        GameSprite2D gameSprite2D = ChangeSprite(iIndex, id, iItemH, iItemV);

        // トリビアのタイトル
        string titleText = triviaParam != null ? triviaParam.m_Title : string.Empty;
        // Reuses the slot's existing font, number, icon and plate and changes only their content,
        // after ChangeSprite above updates the slot sprite for this ID and grid position.
        m_ItemParamTriviaName[iIndex].SetText(titleText);

        // 番号
        m_ItemParamTriviaNumber[iIndex].ChangeDisp(id);

        // ニューかどうか
        bool newFlag = triviaParam != null ? triviaParam.m_NewFlag : false;
        // Keeps the stored flag in step with the ID now in this slot.
        m_ItemParamTriviaNewFlag[iIndex] = newFlag;
        // Here the icon's visibility follows the new flag alone. The caller then toggles only the
        // slot sprite's own renderer.
        m_ItemParamTriviaNew[iIndex].SetVisible((newFlag) ? true : false);

        // The plate follows the ownership computed at the top of this method.
        m_ItemParamTriviaDisableSprite[iIndex].SetVisible(m_DisableItem[iIndex]);

        // The caller enables or hides this sprite's renderer by slot position.
        return gameSprite2D;
    }

    //============================================================
    // [ChangeSprite]スプライトを変形させる
    // Description：スプライトを生成し直す時にスプライトの移動量を算出する
    //============================================================
    public override void ChangeSprite()
    {
        // 各パラメータの初期化
        m_ElementDataIndexX = new int[MenuCommon.ArraySize(m_ElementNum.num)];                                  // 現在の要素インデックスのX位置を保存する
        m_ElementDataIndexY = new int[MenuCommon.ArraySize(m_ElementNum.num)];                                  // 現在の要素インデックスのY位置を保存する

        // 実際の項目数
        int index = 0;

        // Walks the same row-major grid as InitSprite, but refreshes existing slots through
        // RecycleItem instead of creating objects, so InitSprite must have run first.
        for (int y = 0; y < m_ItemMax.y; ++y)
        {
            for (int x = 0; x < m_ItemMax.x; ++x)
            {
                // 実際に読み込む番号
                int elementIndex = (int)m_ScrollDir == (int)FAVORITE_DIR.NORMAL ? x * m_ItemLineMax + y : y * m_ItemLineMax + x;
                // Past the list, the slot gets ID 0, as in InitSprite.
                int element = (elementIndex < m_ElementNum.num) ? m_ElementList[elementIndex] : 0;

                // 本体
                GameSprite2D gameSprite2D = RecycleItem(elementIndex, index, element, x, y);
                // Keeps the slot-to-element map current for GetCursorText.
                m_ItemIndexList[index] = elementIndex;

                // 表示状態
                index++;
                // index is already incremented, so index > m_ItemNum here matches InitSprite's
                // index + 1 > m_ItemNum: with m_ItemNum 5, the sixth slot is hidden. Overlay
                // renderers are not touched here.
                gameSprite2D.transform.GetComponent<UnityEngine.Renderer>().enabled = ((index) > m_ItemNum) ? false : true;

                // IDの数が多い場合に中断させる
                if (index >= m_ItemMax.num)
                {
                    // ループ終了用
                    x = m_ItemMax.x;
                    // Same double exit as in InitSprite, keeping index within the per-slot arrays.
                    y = m_ItemMax.y;
                    break;
                }
            }
        }
        // 要素のインデックス情報を更新
        InitElementIndex();
    }

    //============================================================
    // [SetVisible]表示状態を設定
    // Params：表示状態
    //============================================================
    public override void SetVisible(bool visible)
    {
        // 表示非表示調整用
        if (m_SpriteItemNum > m_ItemNum)
        {
            // Each slot below m_ItemNum takes the requested visibility, and the rest are forced
            // off. The foreach reaches only direct children, the overlays, and gives them the same
            // renderer flag regardless of the plate's ownership or the icon's new state.
            for (int i = 0; i < m_SpriteItemNum; i++) { bool flag = (i < m_ItemNum) ? visible : false; m_SpriteItem[i].transform.GetComponent<UnityEngine.Renderer>().enabled = flag; foreach (UnityEngine.Transform child in m_SpriteItem[i].transform) { child.GetComponent<UnityEngine.Renderer>().enabled = flag; } }    // スプライト表示設定
        }
        else
        {
            for (int i = 0; i < m_SpriteItemNum; i++) { bool flag = (i < m_ItemNum) ? visible : false; m_SpriteItem[i].transform.GetComponent<UnityEngine.Renderer>().enabled = flag; foreach (UnityEngine.Transform child in m_SpriteItem[i].transform) { child.GetComponent<UnityEngine.Renderer>().enabled = flag; } }    // スプライト表示設定
        }

        // カーソルのリフレッシュ
        if (visible)
        {
            // Showing again redraws the cursor at the current selection.
            SetCursor(m_SelectCursor);
        }
        else if (m_SpriteCursor)
        {
            // The cursor object may be absent; Unity's object-to-bool check skips it in that case.
            m_SpriteCursor.transform.GetComponent<UnityEngine.Renderer>().enabled = false;
        }

        // 表示状態を設定
        m_Visible = visible;
    }

    //============================================================
    // [GetCursorText]カーソルテクストを取得
    // Returns：テクストを返す
    //============================================================
    public override string GetCursorText()
    {
        // カーソルが無効化されている場合はハジく
        if (m_EnableCursor == false)
        {
            // No title is returned while the cursor is disabled.
            return string.Empty;
        }

        // 配置した要素のアイテムとその名前をリストから検索し、
        // 現在選択中のものであればリストからテクストを参照
        for (int i = 0; i < m_ItemMax.num; ++i)
        {
            // Each slot is mapped back to its ID through m_ItemIndexList. m_SelectCursor holds an
            // ID, not a slot index, and the first matching slot supplies the title.
            int elementIndex = m_ItemIndexList[i];
            // Out-of-range element indexes map to ID 0, the same rule used when building slots.
            int element = (elementIndex < m_ElementNum.num) ? m_ElementList[elementIndex] : 0;
            int id = element;
            if (m_SelectCursor == id)
            {
                // The title is read back from the slot's font, so it reflects the last InitSprite
                // or RecycleItem pass.
                return m_ItemParamTriviaName[i].GetText();
            }
        }

        // ないなら非表示テキストを返す
        return string.Empty;
    }
}
