/*
 * Builds the whole training screen in one pass: background sprites, UI sprites, buttons, texts,
 * number displays, icons, the scrolling skill list with its scroll gauge, the skill panels, the
 * message window, the cameras, swipe input, the wrestler objects and the rope animations. Most
 * parts are cut from one shared sprite-init table, m_SpriteInit, by fixed index ranges: 0–110
 * become plain sprites, 111–123 numbers, 124–125 icons, 126–127 the item window and its cursor,
 * 128 the scroll gauge, and 129 onward the skill panels. The finished objects are then re-parented
 * under panel sprites, so each panel moves and shows as one group. Last, the phase is changed so
 * the screen can start displaying.
 */
using UnityEngine;


public partial class Training : MonoBehaviour
{
	/// <summary>
	/// Must run before any code that reads m_Sprite, m_Button, m_Text, m_Number, m_ItemWindow or
	/// m_PlayerController, because every one of these arrays is allocated and filled here.
	/// </summary>
	private void phaseLoadData()
    {
        // BGの構築
        m_SpriteBGInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteBGLayout, 15);
        // Only background entry 0 is stretched to the device's full screen; the other 14 keep
        // their layout rects.
        m_SpriteBGInit[0] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteBGInit[0]);
        m_SpriteBG = new GameSprite2D[15];
        for (int i = 0; i < 15; i++)
        {
            int idx = i;
            // Each background sprite is parented to m_GuiBG and given the BACK layer, so the whole
            // background stays behind the UI windows parented to m_Gui.
            m_SpriteBG[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteBGInit[idx], GameSpriteMan.eOriginMode.CENTER, m_GuiBG.transform);
            m_SpriteBG[i].SetLayer(GameSpriteMan.eLayer.BACK);
        }

        // UI構築
        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, 139);
        m_Sprite = new GameSprite2D[111];
        for (int i = 0; i < 111; i++)
        {
            int idx = i;
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[idx], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            // Sprites 0–24 go on WINDOW_2 and the rest on WINDOW_3. Sprites 16–24 include the mask
            // panels at 17 and 22 that are parented further down.
            GameSpriteMan.eLayer layer = (i < 25) ? GameSpriteMan.eLayer.WINDOW_2 : GameSpriteMan.eLayer.WINDOW_3;
            m_Sprite[i].SetLayer(layer);
        }
        m_Sprite[0].SetLayer(GameSpriteMan.eLayer.WINDOW_2);

        for (int i = 1; i <= 15; i++)
        {
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
        }

        for (int i = 5; i <= 7; i++)
        {
            // Only sprites 5–7 start an animation at load time; the other sprites stay static
            // until code elsewhere drives them.
            m_Sprite[i].AnimPlay(0);
        }

        m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
        // Each entry plus one is the number of consecutive m_BtnSpriteInit entries the button at
        // that position consumes. Most buttons take 2, and buttons 30 and 34 take 3, so the table
        // is read as 35×2 + 2×3 = 76 entries in all.
        int[] numArrayBtn = 
        {
            1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
            1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 1, 1, 1, 2, 1, 1
        };
        // Running start index into m_BtnSpriteInit. It is advanced by each button's entry count,
        // so buttons 0–29 start at 2×i, button 30 at 60, button 31 at 63, and button 35 at 72.
        int layoutIdx = 0;
        m_Button = new GameButton[37];
        for (int i = 0; i < 37; i++)
        {
            m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, numArrayBtn[i]+1, layoutIdx, m_Btn.transform);
            // Buttons 0–3 sit on WINDOW_2 and the rest on WINDOW_3, which puts them on the same
            // layers as the panels they are parented to further down.
            GameSpriteMan.eLayer layer = (i < 4) ? GameSpriteMan.eLayer.WINDOW_2 : GameSpriteMan.eLayer.WINDOW_3;
            m_Button[i].SetLayer(layer);
            // The layout start indices of buttons 17 and 18 (34 and 36 by the running sum) are
            // stored so that other code can find those buttons' entries in m_BtnSpriteInit again.
            if (i == 17)
            {
                m_SortLimitedButtonLayout[0] = layoutIdx;
            }
            else if (i == 18)
            {
                m_SortLimitedButtonLayout[1] = layoutIdx;
            }

            layoutIdx += numArrayBtn[i] + 1;
        }
        // Buttons 5–16 get SetToggleReactionOff(true). They are parented to the orderlimited panel
        // further down, together with buttons 17–19.
        for (int i = 5; i <= 16; i++)
        {
            m_Button[i].SetToggleReactionOff(true);
        }
        // Without tag mode, button 18 is both hidden and deactivated, so it stays out of view even
        // if code elsewhere makes it visible without reactivating its GameObject.
        if (!m_TagFlag)
        {
            m_Button[18].SetVisible(false);
            m_Button[18].gameObject.SetActive(false);
        }

        
        // The array length comes from MINI_GAME_TIME, and the loop below indexes textPos with the
        // same bound, so the two must agree: textPos holds 10 positions, and m_Text[9] is parented
        // further down.
        m_Text = new GameFont[MINI_GAME_TIME];
        // Only x and y are passed to GameFontMan.Create. The z value is applied afterwards, and
        // only to texts 1–5, through SetGameObjectPosZ.
        Vector3[] textPos = 
        {
            new Vector3(480.0f, 320.0f, 0.0f),
            new Vector3(206.0f, 274.0f, 18.0f),
            new Vector3(244.0f, 492.0f, CAMERA_TARGET_DIST_MAX),
            new Vector3(480.0f, 492.0f, CAMERA_TARGET_DIST_MAX),
            new Vector3(713.0f, 492.0f, CAMERA_TARGET_DIST_MAX),
            new Vector3(180.0f, 565.0f, CAMERA_TARGET_DIST_MAX),
            new Vector3(360.0f, 410.0f, 0.0f),
            new Vector3(340.0f, 450.0f, 0.0f),
            new Vector3(256.0f, 480.0f, 0.0f),
            new Vector3(340.0f, 450.0f, 0.0f),
        };
        for (int i = 0; i < MINI_GAME_TIME; i++)
        {
            // Every text starts empty, black, scaled 0.7 and anchored middle-left. Texts 0–1 go on
            // WINDOW_2 and the rest on WINDOW_3, set directly on the GameObject layer because
            // GameFont is given no SetLayer call here.
            m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, textPos[i].x, textPos[i].y, string.Empty);
            m_Text[i].SetSize(0.7f);
            m_Text[i].SetVisible(true);
            m_Text[i].SetLineSpacing(0.6f);
            m_Text[i].SetColor(0.0f, 0.0f, 0.0f, 1.0f);
            m_Text[i].SetAnchor(TextAnchor.MiddleLeft);
            GameSpriteMan.eLayer layer = (i < 2) ? GameSpriteMan.eLayer.WINDOW_2 : GameSpriteMan.eLayer.WINDOW_3;
            m_Text[i].gameObject.layer = (int)layer;
            // Each text is first parented to m_Gui. Texts 0–9 are re-parented to their panels
            // further down.
            m_Text[i].transform.parent = m_Gui.transform;
            m_Text[i].transform.localScale = Vector3.one;
        }
        MenuCommon.SetGameObjectPosZ(m_Text[1].transform, textPos[1].z);
        // Texts 2–5 are then overridden to a smaller white style and given their own z values from
        // textPos. These are the four texts later grouped under the orderby panel.
        for (int i = 2; i <= 5; i++)
        {
            m_Text[i].SetSize(0.55f);
            m_Text[i].SetColor(1.0f, 1.0f, 1.0f, 1.0f);
            MenuCommon.SetGameObjectPosZ(m_Text[i].transform, textPos[i].z);
        }
        // Numberの生成
        m_Number = new NumberBase[13];
        // 構造体
        NumberBase.InitParam[] numberInitParam = new NumberBase.InitParam[]
        {
            new NumberBase.InitParam(m_TrainingNeedNJG, 3, NumberBase.ePivot.RIGHT, false, false, false, 22.0f, 28.0f, false, 0.0f),
            new NumberBase.InitParam(m_TrainingNowPushCount, 4, NumberBase.ePivot.RIGHT, false, false, false, 38.0f, 38.0f, false, 0.0f),
            new NumberBase.InitParam(m_TrainingTotalPushCount, 5, NumberBase.ePivot.RIGHT, false, false, false, 28.0f, 28.0f, false, 0.0f),
            new NumberBase.InitParam(m_TrainingLevelUpCount, 5, NumberBase.ePivot.LEFT_DISP, false, false, false, 28.0f, 28.0f, false, 0.0f),

            new NumberBase.InitParam((int)m_GameTime, 2, NumberBase.ePivot.RIGHT, false, true, false, 42.0f, 42.0f, false, 0.0f), // GameTime
            new NumberBase.InitParam((int)m_GameTime, 2, NumberBase.ePivot.RIGHT, false, true, false, 42.0f, 42.0f, false, 0.0f), // GameTime
            new NumberBase.InitParam(0, 3, NumberBase.ePivot.RIGHT, false, false, true, 42.0f, 42.0f, false, 0.0f), // TapPoint Time
            new NumberBase.InitParam(m_TrainingTotalTapPoint, 4, NumberBase.ePivot.RIGHT, false, false, false, 38.0f, 38.0f, false, 0.0f),
            new NumberBase.InitParam(m_TrainingTotalPushCount, 5, NumberBase.ePivot.RIGHT, false, false, false, 28.0f, 28.0f, false, 0.0f),
            new NumberBase.InitParam(m_TrainingLevelUpCount, 5, NumberBase.ePivot.LEFT_DISP, false, false, false, 28.0f, 28.0f, false, 0.0f),

            new NumberBase.InitParam(0, 3, NumberBase.ePivot.RIGHT, false, false, true, 42.0f, 42.0f, false, 0.0f),
            new NumberBase.InitParam(m_TrainingTotalPushCount, 5, NumberBase.ePivot.RIGHT, false, false, false, 28.0f, 28.0f, false, 0.0f),
            new NumberBase.InitParam(m_TrainingLevelUpCount, 5, NumberBase.ePivot.LEFT_DISP, false, false, false, 28.0f, 28.0f, false, 0.0f),
        };

        // Number i is anchored at sprite-init entry 111+i, so numbers 0–12 use entries 111–123.
        // Each number also gets its own digit layout from m_NumberSpriteLayout[i].
        for (int i = 0; i < 13; i++)
        {
            int spriteIdx = 111 + i;
            GameSpriteMan.SpriteInit[] initArrayNum = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i], -1);
            // Only numbers 4 and 5, the two marked GameTime, are built as NumberAnime; all the
            // others are plain NumberBase.
            if (i == 4 || i == 5)
            {
                m_Number[i] = NumberAnime.Initialize(m_SpriteInit[spriteIdx], m_Gui.transform, initArrayNum, numberInitParam[i], 0);
            }
            else
            {
                m_Number[i] = NumberBase.Initialize(m_SpriteInit[spriteIdx], m_Gui.transform, initArrayNum, numberInitParam[i]);
            }
            // The condition i < 0 never holds for this loop, so every number ends up on WINDOW_3.
            GameSpriteMan.eLayer layer = (i < 0) ? GameSpriteMan.eLayer.WINDOW_2 : GameSpriteMan.eLayer.WINDOW_3;
            m_Number[i].SetLayer((int)layer);
        }

        // Iconの生成
        m_Icon = new IconBase[2];
        GameSpriteMan.SpriteInit[] initArrayIcon = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout, -1);
        for (int i = 0; i < 2; i++)
        {
            // Icons use sprite-init entries 124 and 125. Both share one icon layout and get
            // additive alpha blending with a looping anime, here started with 0.25.
            int spriteIdx = 124 + i;

            // 生成タイプをtypeで渡す
            m_Icon[i] = IconBase.Initialize(m_SpriteInit[spriteIdx], m_Gui.transform, initArrayIcon, 0);

            m_Icon[i].SetLayer((int)GameSpriteMan.eLayer.WINDOW_3);

            // マテリアルの設定
            m_Icon[i].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
            m_Icon[i].StartAnime(0.25f);
        }

        Rect rect = new Rect(0, 0, Screen.width, Screen.height);

        // Fixed size of the visible skill list area. It is reused below to place the WINDOW_1
        // camera rectangle and the swipe area.
        Vector2 itemWindowSize = new Vector2(456, 484);

        // ItemWindowの生成
        m_ItemWindow = new ItemWindowBase[1];
        {
            CsvToArray csvToArray = new CsvToArray(m_ItemWindowSpriteLayout);
            GameSpriteMan.SpriteInit[] initArrayNum = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberItemWindowSpriteLayout, -1);
            GameSpriteMan.SpriteInit[] initArrayMeter = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_MeterItemWindowSpriteLayout, -1);
            GameSpriteMan.SpriteInit[] initArrayIconItem = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconItemWindowSpriteLayout, -1);
            int idxWindow = 0;
            int spriteIdx = 126;
            // Row size comes from sprite-init entry 126, with 10 added to the height as spacing
            // between rows. For example, a 100-tall entry gives rows 110 apart.
            Vector2 contentsSize = new Vector2(m_SpriteInit[spriteIdx].m_Rect.width, m_SpriteInit[spriteIdx].m_Rect.height + 10);
            ItemWindowBase.InitParam initParam = new ItemWindowBase.InitParam(false, ItemWindowBase.eScroll.VERTICAL,
                itemWindowSize.x, itemWindowSize.y, contentsSize.x, contentsSize.y, 1, GameSpriteMan.eLayer.WINDOW_1);

            // The skill ID list and its length both go into the create parameters, so the list
            // decides how many rows the window builds.
            int[] skillids = CreateSkillIDList();

            // The server time, not the device clock, is passed to the skill window when it is
            // created.
            System.DateTime dt = m_MainMenuGUI.GetServerTime();

            ItemWindowTrainingSkill.CreateParam createTrainingParam = new ItemWindowTrainingSkill.CreateParam(m_SpriteInit[spriteIdx],
                initArrayNum, initArrayMeter, initArrayIconItem, dt, m_Gui.transform, csvToArray, initParam, skillids, skillids.Length);

            m_ItemWindow[idxWindow] = ItemWindowTrainingSkill.Initialize(createTrainingParam);
            // The touch cursor of the item window is drawn from sprite-init entry 127.
            m_ItemWindow[idxWindow].InitTouchCursor(m_SpriteInit[127]);
        }

        // スクロールゲージの生成
        m_ScrollButton = new ScrollButtonBase[1];
        GameSpriteMan.SpriteInit[] initArrayScroll = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonSpriteLayout, 6);
        for (int i = 0; i < 1; i++)
        {
            int windowIdx = i;
            // The scroll gauge is sized from the item window's visible height and its total
            // content height. For that reason it has to be built after the item window has been
            // filled with skills.
            float windowHeight = m_ItemWindow[windowIdx].GetWindowHeight();
            float contentsHeight = m_ItemWindow[windowIdx].GetMaxSizeY();
            ScrollButtonBase.InitParam scrollparam = new ScrollButtonBase.InitParam(ScrollButtonBase.eDir.VERTICAL, contentsHeight, windowHeight, 0.0f, true);

            int spriteIdx = 128 + i;
            m_ScrollButton[i] = ScrollButtonBase.Initialize(m_SpriteInit[spriteIdx], m_Gui.transform, initArrayScroll, scrollparam);
            m_ScrollButton[i].SetLayer((int)GameSpriteMan.eLayer.WINDOW_2);
        }

        // スキルウィンドウの生成
        m_InterfaceTrainingSkill = new InterfaceTrainingSkill[MINI_GAME_TIME];
        // Every skill panel starts on the first skill in SkillInfo's list; code elsewhere can
        // switch each panel to another skill.
        int defaultSkillId = MonoSingleton<SkillInfo>.instance.GetListData(0).SkillId;
        for (int i = 0; i < MINI_GAME_TIME; i++)
        {
            // Panel i takes its position and depth from sprite-init entry 129+i. Because the table
            // has 139 entries, this leaves room for 10 panels.
            int spriteIdx = 129 + i;
            GameObject obj = (GameObject)Object.Instantiate(m_InterfaceTrainingSkillPrefab);
            m_InterfaceTrainingSkill[i] = obj.GetComponent<InterfaceTrainingSkill>();
            // As with the numbers, i is never negative here, so every skill panel is put on
            // WINDOW_3.
            GameSpriteMan.eLayer layer = (i < 0) ? GameSpriteMan.eLayer.WINDOW_2 : GameSpriteMan.eLayer.WINDOW_3;
            m_InterfaceTrainingSkill[i].Init(layer, m_SpriteInit[spriteIdx].m_Rect.x, m_SpriteInit[spriteIdx].m_Rect.y, m_SpriteInit[spriteIdx].m_Depth, defaultSkillId, InterfaceTrainingSkill.eKind.NORMAL);
        }

        GameObject go = (GameObject)Object.Instantiate(m_InterfaceFingerGesturePrefab);
        m_InterfaceFingerGesture = go.GetComponent<Battle_FingerGesture>();

        // Both clips are loaded by resource path and handed to the message window's Init as its in
        // and out animations.
        AnimationClip in_Anim = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
        AnimationClip out_Anim = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
        GameObject winobj = (GameObject)Object.Instantiate(m_WindowCommonPrefab);
        m_WindowMessage = winobj.GetComponent<WindowCommon>();
        m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_2, false, in_Anim, out_Anim, 5.0f);

        Camera cam = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
        // The 3D camera and the effect camera are both placed at local (0, 0, 5) with no rotation,
        // so the two views line up.
        cam.gameObject.transform.localPosition = new Vector3(0, 0, 5.0f);
        cam.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);

        Camera cameffect = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_EFFECT);
        cameffect.gameObject.transform.localPosition = new Vector3(0, 0, 5.0f);
        cameffect.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);

        Vector2 centerPos = m_ItemWindow[0].GetCenterPos();
        // The bottom-left corner is the list's center minus half its size. For example, a center
        // of (480, 320) with the 456×484 size gives (252, 78).
        Vector2 downLeftPos = new Vector2(centerPos.x - (itemWindowSize.x * 0.5f), centerPos.y - (itemWindowSize.y * 0.5f));

        rect = new Rect(downLeftPos.x, downLeftPos.y, itemWindowSize.x, itemWindowSize.y);
        // The WINDOW_1 camera is limited to the list rectangle. This matches the WINDOW_1 layer
        // given to the item window's contents, so the list rows only show inside that area.
        MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(rect, GameCameraMan.eCamera.WINDOW_1, false);

        rect = new Rect(downLeftPos.x, downLeftPos.y, itemWindowSize.x, itemWindowSize.y);

        m_CameraAnimation = MonoSingleton<GameCameraMan>.instance.GetCameraAnimation();

        // スワイプ入力
        m_InputSwipe = new InputSwipe[1];
        for (int i = 0; i <= 0; i++)
        {
            m_InputSwipe[i] = new InputSwipe();
            // Swipes are only taken inside the same rectangle as the list, so dragging elsewhere
            // on the screen does not scroll it.
            m_InputSwipe[i].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
            m_InputSwipe[i].SetEnableArea(rect);
        }

        // プレイヤーのセットアップ
        m_PlayerWrestler = new GameObject[3];
        m_PlayerController = new WrestlerController[3];

        if (m_TagFlag == true)
        {
            int i = 0;

            m_PlayerWrestler[i] = GameObject.Find("TagWrestler");
            m_PlayerController[i] = m_PlayerWrestler[i].GetComponent<WrestlerController>();
            m_PlayerWrestler[i].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
            m_PlayerWrestler[i].transform.localRotation = Quaternion.Euler(0, 0, 0);

            m_PlayerController[i].SetTrainingAnim(BattleConst.eAction.ATTACK);
            m_PlayerController[i].SetCryVoice(MonoSingleton<UserData>.instance.TagVoiceNumber);

            i = 1;
            
            m_PlayerWrestler[i] = GameObject.Find("PartnerWrestler");
            // If no partner object exists, one is made with the "default_A" edit parts and
            // parented under GlobalGameMan, so that it can be found by name again later.
            if (m_PlayerWrestler[i] == null)
            {
                m_PlayerWrestler[i] = new GameObject("PartnerWrestler");
                m_PlayerController[i] = m_PlayerWrestler[i].AddComponent<WrestlerController>();
                m_PlayerController[i].SetEditParts("default_A");
                m_PlayerWrestler[i].transform.parent = GameObject.Find("GlobalGameMan").transform;
            }
            else
            {
                m_PlayerController[i] = m_PlayerWrestler[i].GetComponent<WrestlerController>();
            }

            // Every wrestler that is set up is moved to WRESTLER_HIDE_POSITION with zero rotation,
            // keeping it off screen until code elsewhere places it.
            m_PlayerWrestler[i].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
            m_PlayerWrestler[i].transform.localRotation = Quaternion.Euler(0, 0, 0);

            m_PlayerController[i].SetTrainingAnim(BattleConst.eAction.DEFENSE);

            i = 2;

            m_PlayerWrestler[i] = GameObject.Find("PlayerWrestler");
            m_PlayerController[i] = m_PlayerWrestler[i].GetComponent<WrestlerController>();
            m_PlayerWrestler[i].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
            m_PlayerWrestler[i].transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            int i = 0;

            m_PlayerWrestler[i] = GameObject.Find("PlayerWrestler");
            m_PlayerController[i] = m_PlayerWrestler[i].GetComponent<WrestlerController>();
            m_PlayerWrestler[i].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
            m_PlayerWrestler[i].transform.localRotation = Quaternion.Euler(0, 0, 0);

            m_PlayerController[i].SetTrainingAnim(BattleConst.eAction.ATTACK);
            m_PlayerController[i].SetCryVoice(MonoSingleton<UserData>.instance.VoiceNumber);

            i = 1;
            // 味方のエディットをロード
            m_PlayerWrestler[i] = GameObject.Find("PartnerWrestler");
            if (m_PlayerWrestler[i] == null) {
                m_PlayerWrestler[i] = new GameObject("PartnerWrestler");
                m_PlayerController[i] = m_PlayerWrestler[i].AddComponent<WrestlerController>();
                m_PlayerController[i].SetEditParts("default_A");
                m_PlayerWrestler[i].transform.parent = GameObject.Find("GlobalGameMan").transform;
            }
            else {
                m_PlayerController[i] = m_PlayerWrestler[i].GetComponent<WrestlerController>();
            }
            m_PlayerWrestler[i].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
            m_PlayerWrestler[i].transform.localRotation = Quaternion.Euler(0, 0, 0);
            m_PlayerController[i].SetTrainingAnim(BattleConst.eAction.DEFENSE);

            i = 2;
            m_PlayerWrestler[i] = GameObject.Find("TagWrestler");
            // Outside tag mode, TagWrestler may not exist. In that case slot 2 stays null, and its
            // controller slot is left unset.
            if (m_PlayerWrestler[i] != null)
            {
                m_PlayerController[i] = m_PlayerWrestler[i].GetComponent<WrestlerController>();
                m_PlayerWrestler[i].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
                m_PlayerWrestler[i].transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }

        m_RopeAnimation = m_Rope.GetComponent<Animation>();

        // Clips are added to the rope's Animation for skill 0 and for training anims 0–4, so later
        // calls can play them by name.
        AddSkillRopeAnimation(0);
        for (int i = 0; i < 5; i++)
        {
            AddRopeAnimation((BattleConst.eTrainingAnim)i);
        }

        // ペアレント
        Transform idx0 = m_WindowMessage.GetRootTransform();
        m_Button[0].transform.parent = idx0;
        m_Button[1].transform.parent = idx0;
        m_Text[0].transform.parent = idx0;

        // The first child is parented under sprite 17 and sprite 22 is used as the parent of the
        // second group. The second group also takes the item window and the scroll gauge, so the
        // list moves together with its frame.
        Transform mask = m_Sprite[17].transform;
        m_Sprite[16].transform.parent = mask;
        m_Sprite[18].transform.parent = mask;
        m_Sprite[19].transform.parent = mask;
        m_Sprite[20].transform.parent = mask;
        m_Button[2].transform.parent = mask;
        m_Text[1].transform.parent = mask;

        Transform mask2 = m_Sprite[22].transform;
        m_Sprite[21].transform.parent = mask2;
        m_Sprite[23].transform.parent = mask2;
        m_Sprite[24].transform.parent = mask2;
        m_Button[3].transform.parent = mask2;
        m_ItemWindow[0].transform.parent = mask2;
        m_ScrollButton[0].transform.parent = mask2;


        Transform orderby = m_Sprite[26].transform;
        m_Sprite[25].transform.parent = orderby;
        for (int i = 27; i <= 44; ++i)
        {
            m_Sprite[i].transform.parent = orderby;
        }
        m_Button[4].transform.parent = orderby;
        for (int i = 2; i <= 5; ++i)
        {
            m_Text[i].transform.parent = orderby;
        }

        Transform orderlimited = m_Sprite[45].transform;
        // The orderlimited panel holds buttons 5–19, which covers the toggle buttons 5–16 and the
        // two buttons whose layout starts were stored above.
        for (int i = 5; i <= 19; ++i)
        {
            m_Button[i].transform.parent = orderlimited;
        }

        Transform max_lvup = m_Sprite[47].transform;
        m_Sprite[46].transform.parent = max_lvup;
        m_Sprite[48].transform.parent = max_lvup;
        m_Sprite[49].transform.parent = max_lvup;
        // ADD_BONUS_MAX is used here as an index into m_Sprite, and the sprite it selects becomes
        // one of the children of the max_lvup panel.
        m_Sprite[ADD_BONUS_MAX].transform.parent = max_lvup;
        m_Sprite[51].transform.parent = max_lvup;
        m_Button[20].transform.parent = max_lvup;
        m_Button[21].transform.parent = max_lvup;
        m_Button[22].transform.parent = max_lvup;
        m_Button[23].transform.parent = max_lvup;
        m_Button[24].transform.parent = max_lvup;
        m_Number[0].transform.parent = max_lvup;
        m_InterfaceTrainingSkill[0].transform.parent = max_lvup;
        

        Transform max1set = m_Sprite[53].transform;
        m_Sprite[52].transform.parent = max1set;
        m_Sprite[54].transform.parent = max1set;
        m_Sprite[55].transform.parent = max1set;
        m_Sprite[56].transform.parent = max1set;
        m_Sprite[57].transform.parent = max1set;
        m_Button[25].transform.parent = max1set;
        m_Button[26].transform.parent = max1set;
        m_Text[6].transform.parent = max1set;
        m_InterfaceTrainingSkill[1].transform.parent = max1set;

        Transform varituy = m_Sprite[59].transform;
        m_Sprite[58].transform.parent = varituy;
        m_Sprite[60].transform.parent = varituy;
        m_Sprite[61].transform.parent = varituy;
        m_Sprite[62].transform.parent = varituy;
        m_Sprite[63].transform.parent = varituy;
        m_Button[27].transform.parent = varituy;
        m_Button[28].transform.parent = varituy;
        m_Text[7].transform.parent = varituy;
        m_Icon[0].transform.parent = varituy;
        m_InterfaceTrainingSkill[2].transform.parent = varituy;
        m_InterfaceTrainingSkill[3].transform.parent = varituy;

        Transform exp_condition = m_Sprite[64].transform;
        for (int i = 65; i <= 72; ++i)
        {
            m_Sprite[i].transform.parent = exp_condition;
        }
        for (int i = 1; i <= 6; ++i)
        {
            // Numbers 1–6 go under the exp_condition panel, including the two animated GameTime
            // numbers at 4 and 5.
            m_Number[i].transform.parent = exp_condition;
        }
        m_InterfaceTrainingSkill[4].transform.parent = exp_condition;

        Transform result_w = m_Sprite[74].transform;
        for (int i = 75; i <= 86; ++i)
        {
            m_Sprite[i].transform.parent = result_w;
        }
        m_Number[7].transform.parent = result_w;
        m_Number[8].transform.parent = result_w;
        m_Number[9].transform.parent = result_w;
        m_Number[MINI_GAME_TIME].transform.parent = result_w;
        m_InterfaceTrainingSkill[5].transform.parent = result_w;

        Transform skill_w = m_Sprite[88].transform;
        for (int i = 89; i <= 93; ++i)
        {
            m_Sprite[i].transform.parent = skill_w;
        }
        m_InterfaceTrainingSkill[6].transform.parent = skill_w;

        Transform select_w = m_Sprite[95].transform;
        m_Sprite[94].transform.parent = select_w;
        for (int i = 96; i <= 100; ++i)
        {
            m_Sprite[i].transform.parent = select_w;
        }
        for (int i = 29; i <= 32; ++i)
        {
            m_Button[i].transform.parent = select_w;
        }
        m_Text[8].transform.parent = select_w;
        m_Number[11].transform.parent = select_w;
        m_Number[12].transform.parent = select_w;
        m_InterfaceTrainingSkill[7].transform.parent = select_w;

        Transform max2set = m_Sprite[105].transform;
        m_Sprite[104].transform.parent = max2set;
        m_Sprite[106].transform.parent = max2set;
        m_Sprite[107].transform.parent = max2set;
        m_Sprite[108].transform.parent = max2set;
        m_Sprite[110].transform.parent = max2set;
        m_Button[33].transform.parent = max2set;
        m_Button[34].transform.parent = max2set;
        m_Button[35].transform.parent = max2set;
        m_Button[36].transform.parent = max2set;
        m_Text[9].transform.parent = max2set;
        m_Icon[1].transform.parent = max2set;
        m_InterfaceTrainingSkill[8].transform.parent = max2set;
        m_InterfaceTrainingSkill[9].transform.parent = max2set;

        // フェーズ初期化
        ChangePhase(ePhase.WAIT, ePhase.INIT_DISP);
        m_WaitTimer = 0.1f;
    }
}
