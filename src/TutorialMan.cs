/*
 * Runs scripted tutorial sequences. A MessageDataMan parses a TextAsset and yields one entry per
 * frame, and Update turns each entry into a call on the TutorialDialog singleton (window, cursor,
 * flash, text, character image) or into a wait state. One of the Init overloads must run first to
 * create the parser and set the ready flag. Play or Reinit then sets the play flag, and Update
 * does nothing until both flags are set and the finish flag is clear. Progress lives in the
 * UserData singleton: a SCENE entry writes the next step, and the static checks decide whether a
 * scene or event tutorial should run. TogetherTutorialFlag and AnalyzeTutorialFlag pack the
 * per-tutorial flags into WrestlerFileId as bit (1 << eType value) and unpack them again.
 */
using UnityEngine;


// チュートリアル.
public class TutorialMan: MonoBehaviour
{
    //--------------------------------------.
    // 定数.
    public const float WINDOW_DEFAULT_WIDTH = 420.0f;
    /// <summary>
    /// Init and Reinit copy these into the window width and height, truncated to int (420 and 120);
    /// x and y come only from SetWindowParam.
    /// </summary>
    public const float WINDOW_DEFAULT_HEIGHT = 120.0f;

    //--------------------------------------.
    public enum eType
    {
        /// <summary>
        /// Values serve both as bit positions in the WrestlerFileId mask and as TutorialStep
        /// values. WRESTLER_MAKING 0 through MAP 3, plus MAP_2 12, form the main sequence; the
        /// other values are one-time event tutorials.
        /// </summary>
        WRESTLER_MAKING,        // レスラー作成時に起動.
        MAIN_MENU,              // メニュー画面に起動.
        GACHA,                  // ガチャ時に起動.
        MAP,                    // マップ時に起動.

        NO_FIGHTING_SPIRIT,     // 気合い無しで終了イベント.
        DOWN_CONDITION_NORMAL,  // コンディションが平常以下になった.
        INJURY_MYSELF,          // 自分の怪我が軽症以上になった.
        INJURY_MYSELF_2,        // 自分の怪我が軽症以上になった.
        LEVEL_UP_2,             // レベルが2に上がった.
        LOSE_DRARIREN,              // 負け_新日.
        FIRST_EDIT,             // レスラー登録後.
        BATTLE,                 // 戦闘中.
        MAP_2,                  // マップ2回目時に起動.
        START_DRARIREN_LV1,         // 新日Lv1戦の試合開始.
        START_DRARIREN_ATTACK400,   // 攻撃力400超え.
        LOSE_3_STAGE_1,         // ステージ1を3回連続で敗北.
        LOSE_5_STAGE_1_DRARIREN,    // ステージ1新日を5回連続で敗北.
        STAGE_9_FIRST_SELECT,   // ステージ9を初回選択.
        START_TAG_MODE,         // タッグモード開始.
        FIRST_TAG_MAIN,         // タッグの最初のメニュー.
        FIRST_TAG_BATTLE,       // タッグバトル開始.

        /// <summary>
        /// MAX is 21, so the mask uses bits 0 to 20 and fits in an int; the debug loop in
        /// AnalyzeTutorialFlag walks exactly these 21 bits.
        /// </summary>
        MAX,
        NULL = -1,
    }

    // チュートリアルキャラ.
    public enum eCharacter
    {
        /// <summary>
        /// The index chooses the message file suffix and shifts CHANGE_CHARACTER image numbers by 3
        /// per character.
        /// </summary>
        CAPTAIN_ELLALIO,
        YAMAMOTO_KOTETSU,

        MAX,
        NULL = -1,
    }

    // シーン.
    public enum eScene
    {
        /// <summary>
        /// Only WRESTLER_MAKING, MAIN_MENU, GACHA and MAP can enable a tutorial in
        /// IsEnableTutorial; every other scene falls through to false.
        /// </summary>
        WRESTLER_MAKING = 0,    // レスラー作成.

        MAIN_MENU,              // メインメニュー.
        PROFILE,                // プロフィール.
        EQUIP,                  // 装備.
        TRAINING,               // トレーニング.
        GACHA,                  // ガチャ.

        MAP,                    // マップ.
        MAP_ONLINE,             // マップ_オンライン.
        MAP_REGULATION,         // マップ_変則マッチ.
        MAP_RAID,               // マップ_レイドモード.
        MAP_G1,                 // マップ_G1CLIMAX.
        MAP_STAR,               // マップ_世界の強豪.

        WRESTLER_MAKING_TAG,    // レスラー作成(タッグ).

        MAX,
        NULL = -1,
    }

    // タスク.
    public enum eTask
    {
        /// <summary>
        /// ADVANCE consumes one message entry per frame, WAIT_MESSAGE holds until a left mouse
        /// press, and WAIT_OUTPUT holds until RequestOutputAdvance is called.
        /// </summary>
        ADVANCE,        // 進行.
        WAIT_MESSAGE,   // テキスト表示待ち.
        WAIT_OUTPUT,    // 指定出力待ち.

        MAX,
        NULL = -1,
    }

    // 表示メッセージ番号(GetAppearMessage / GetLastAppearMessage の値).
    // Status.cs compares these with the message counts; StatusTag.cs compares the same
    // messages as 2, 3 and 5.
    public enum eMessageList
    {
        STATUS_BODY_BUTTON          = 2,    // 身体能力ボタンの案内.
        STATUS_CANCEL_BODY_BUTTON   = 3,    // 身体能力ボタンの案内終了.
        STATUS_CANCEL_BACK_BUTTON   = 5,    // 戻るボタンの案内.
    }

    /// <summary>
    /// Pending dialog rectangle; Update applies it on WINDOW entries and again right after opening
    /// a TEXT message.
    /// </summary>
    public struct WINDOW_PARAM
    {
        public int x;   // 座標X.
        public int y;   // 座標Y.
        public int w;   // 幅.
        public int h;   // 高さ.
    }

    /// <summary>
    /// Read by the CURSOR entry; SetCursorParam stores flg_Active, but the CURSOR branch passes
    /// only position, angle and reverse to the dialog.
    /// </summary>
    public struct CURSOR_PARAM
    {
        public bool flg_Active; // アクティブフラグ.
        public int x;           // 座標X.
        public int y;           // 座標Y.
        public int angle;       // 回転角度.
        public int reverse;     // リバースフラグ.
    }

    /// <summary>
    /// FLASH passes all five values while FLASH_OFF passes only type, so a flash is turned off
    /// using whatever type was last stored here.
    /// </summary>
    public struct FLASH_PARAM
    {
        public bool flg_Active; // アクティブフラグ.
        public int type;        // パスタイプ.
        public int layer;       // レイヤータイプ.
        public int x;           // 座標X.
        public int y;           // 座標Y.
        public int depth;       // 座標DEPTH.
    }



    private WINDOW_PARAM m_WindowParam;
    private CURSOR_PARAM m_CursorParam;
    private FLASH_PARAM m_FlashParam;

    //--------------------------------------.
    [SerializeField]
    private TextAsset m_TutorialMessageText;              // チュートリアルメッセージ.
    /// <summary>
    /// Created by Init through AddComponent; null before Init and after Finish. Update, Reinit,
    /// GetLastAppearMessage and IsPause all dereference it once the ready flag is set.
    /// </summary>
    private MessageDataMan m_MessageDataMan;

    /// <summary>
    /// Start position in the message data: set from UserData.TutorialStep by Init(scene), or from
    /// messageType by the other Init and by Reinit; -1 when idle.
    /// </summary>
    private int m_TutorialStep;             // 現在のチュートリアルステップ.
    private eTask m_TutorialTask;           // 現在のチュートリアルタスク.

    /// <summary>
    /// Ready is set by Init, play by Play or Reinit, and finish by a SCENE entry; Update runs only
    /// while ready and playing and not finished.
    /// </summary>
    private bool m_ReadyFlag;               // 準備完了フラグ.
    private bool m_PlayFlag;                // 再生開始フラグ.
    private bool m_FinishFlag;              // 終了フラグ.
    /// <summary>
    /// The advance flag and appear message are cleared at the start of every Update, so IsAdvance
    /// and GetAppearMessage describe only the current frame's step.
    /// </summary>
    private bool m_AdvanceFlag;             // 進行フラグ.
    private int m_AppearMessage;            // 表示されたメッセージ.
    /// <summary>
    /// Set by RequestOutputAdvance only while the task is WAIT_OUTPUT; Update consumes it and
    /// clears it.
    /// </summary>
    private bool m_RequestOutputAdvanceFlag;// 指定出力進行リクエスト.

    /// <summary>
    /// Character index chosen by Init; CHANGE_CHARACTER adds three times this value to the entry's
    /// parameter.
    /// </summary>
    private int m_TutorialCharacter;        // 表示する立ち絵.
    /// <summary>
    /// Defaults to true in Awake. SCENE uses it to decide whether the cursor is hidden and what
    /// CloseDialog receives. It is changed by FINISH_ALL_CLEAR entries or SetEndSceneClearFlag, and
    /// Finish does not reset it.
    /// </summary>
    private bool m_EndSceneClearFlag;       // シーン終了時の吹き出し消去フラグ.


	//--------------------------------------------------------------------------------.
	// ウィンドウ座標設定.
    public void SetWindowParam(int x, int y, int w, int h)
	{
        // Only stores the rectangle; nothing moves on screen until Update meets a WINDOW or TEXT
        // entry.
        this.m_WindowParam.x = x;
        this.m_WindowParam.y = y;
        this.m_WindowParam.w = w;
        this.m_WindowParam.h = h;
	}

	//--------------------------------------------------------------------------------.
	// カーソル設定.
	public void SetCursorParam(int x, int y, int angle, int reverse, bool flg = true)
	{
		// flg defaults to true; the stored values take effect only when a CURSOR entry is
		// processed.
		this.m_CursorParam.flg_Active = flg;

        this.m_CursorParam.x = x;
        this.m_CursorParam.y = y;
        this.m_CursorParam.angle = angle;
        this.m_CursorParam.reverse = reverse;
	}

	//--------------------------------------------------------------------------------.
	// フラッシュ設定.
	public void SetFlashParam(bool flg, int type, int layer = 0, int x = 0, int y = 0, int depth = 0)
	{
		// Stored for the FLASH and FLASH_OFF entries; layer, position and depth default to 0 when
		// omitted.
		this.m_FlashParam.flg_Active = flg;
		this.m_FlashParam.type = type;
		this.m_FlashParam.layer = layer;
		this.m_FlashParam.x = x;
		this.m_FlashParam.y = y;
		this.m_FlashParam.depth = depth;
	}


	//--------------------------------------------------------------------------------.
    // 起動時に一度だけ呼ばれる初期化処理.
	void Awake()
	{
        // The same idle values that Finish restores, except the character index and the end-scene
        // clear flag, which only Awake sets.
        this.m_MessageDataMan               = null;
        this.m_TutorialStep                 = -1;
        this.m_TutorialTask                 = eTask.ADVANCE;

        this.m_ReadyFlag                    = false;
        this.m_PlayFlag                     = false;
        this.m_FinishFlag                   = false;
        this.m_AdvanceFlag                  = false;
        this.m_AppearMessage                = -1;
        this.m_RequestOutputAdvanceFlag     = false;

        this.m_TutorialCharacter            = 0;
        this.m_EndSceneClearFlag            = true;
	}


	//--------------------------------------------------------------------------------.
	// 毎フレーム更新関数.
	void Update()
	{
        // Cleared before the early return, so callers polling on a frame that is not playing see
        // false and -1.
        this.m_AdvanceFlag = false;
        this.m_AppearMessage = -1;

        // 準備未完了、もしくは再生準備完了以外は行わない.
        if( !this.m_ReadyFlag ||
            !this.m_PlayFlag ||
            this.m_FinishFlag ){
            return;
        }

        //----------------------------------------------------.
        switch( this.m_TutorialTask ) {
        case eTask.ADVANCE:
            {
                string str = string.Empty;
                // Push returns the next entry's property and fills str for TEXT. One entry is
                // handled per frame, so a run of setup entries takes one frame each.
                MessageDataMan.eProperty prop = this.m_MessageDataMan.Push(ref str);
                // Set for every pushed entry, whatever its property.
                this.m_AdvanceFlag = true;
                switch( prop ) {
                // ウィンドウ座標設定.
                case MessageDataMan.eProperty.WINDOW:
                    {
                        // Applies the rectangle last given to SetWindowParam, or the default width
                        // and height from Init.
                        MonoSingleton<TutorialDialog>.instance.setResize( this.m_WindowParam.x, this.m_WindowParam.y, this.m_WindowParam.w, this.m_WindowParam.h );
                    }
                    break;

                // ウィンドウを閉じる.
                case MessageDataMan.eProperty.WINDOW_OFF:
                    {
                        MonoSingleton<TutorialDialog>.instance.CloseDialog( true );
                    }
                    break;

                // カーソルを表示する.
                case MessageDataMan.eProperty.CURSOR:
                    {
                        MonoSingleton<TutorialDialog>.instance.SetCursor_Active(this.m_CursorParam.x, this.m_CursorParam.y, this.m_CursorParam.angle, this.m_CursorParam.reverse);
                    }
                    break;

                // カーソルを消す.
                case MessageDataMan.eProperty.CURSOR_OFF:
                    {
                        MonoSingleton<TutorialDialog>.instance.SetCursor_Disable();
                    }
                    break;

                // フラッシュを表示する.
                case MessageDataMan.eProperty.FLASH:
                    {
                        MonoSingleton<TutorialDialog>.instance.SetFlash_Active(this.m_FlashParam.type, this.m_FlashParam.layer, this.m_FlashParam.x, this.m_FlashParam.y, this.m_FlashParam.depth );
                    }
                    break;

                // フラッシュを消す.
                case MessageDataMan.eProperty.FLASH_OFF:
                    {
                        MonoSingleton<TutorialDialog>.instance.SetFlash_Deactive(this.m_FlashParam.type);
                    }
                    break;

                // テキストを表示.
                case MessageDataMan.eProperty.TEXT:
                    {
                        // メッセージ.
                        MonoSingleton<TutorialDialog>.instance.OpenDialog( str, false, TutorialDialog.eType.MESSAGE, null );
                        // Applies the stored rectangle to the dialog that OpenDialog has just
                        // opened.
                        MonoSingleton<TutorialDialog>.instance.setResize(this.m_WindowParam.x, this.m_WindowParam.y, this.m_WindowParam.w, this.m_WindowParam.h);
                        // No further entries are pushed until a left mouse press in WAIT_MESSAGE
                        // returns the task to ADVANCE.
                        this.m_TutorialTask = eTask.WAIT_MESSAGE;
                        // Only this branch assigns the text count, so GetAppearMessage returns it
                        // only on the frame a text entry opens; callers compare it with
                        // eMessageList values.
                        this.m_AppearMessage = this.m_MessageDataMan.GetPushTextCount();
                    }
                    break;

                // テキストの送りを待つ.
                case MessageDataMan.eProperty.PAUSE:
                    {
                        MonoSingleton<TutorialDialog>.instance.CloseDialog( true );
                        // Parsing stops here until another component calls RequestOutputAdvance;
                        // Update then calls Restart on the parser before pushing again.
                        this.m_TutorialTask = eTask.WAIT_OUTPUT;
                    }
                    break;

                // シーン終了.
                case MessageDataMan.eProperty.SCENE:
                    {
                        // シーンを終了するさいの処理.
                        if( this.m_EndSceneClearFlag ){
                            // When the end-scene clear flag is false, the cursor stays visible and
                            // CloseDialog receives false.
                            MonoSingleton<TutorialDialog>.instance.SetCursor_Disable();
                        }
                        
                        bool flg = this.m_EndSceneClearFlag ? true : false;
                        MonoSingleton<TutorialDialog>.instance.CloseDialog( flg );

                        // The entry's parameter becomes the saved next step, which
                        // IsEnableTutorial compares with eType values; for example, a parameter of
                        // 2 lets the GACHA scene start its tutorial.
                        MonoSingleton<UserData>.instance.TutorialStep = this.m_MessageDataMan.GetParam();
                        Debug.Log("Finish this scene tutorial. next tutorial["+MonoSingleton<UserData>.instance.TutorialStep+"] tutorial finish["+MonoSingleton<UserData>.instance.Tutorial+"]");
                        
                        // チュートリアル終了.
                        this.m_FinishFlag = true;
                    }
                    break;

                // 立ち絵変更.
                case MessageDataMan.eProperty.CHANGE_CHARACTER:
                    {
                        int param = this.m_MessageDataMan.GetParam();
                        // With character index 1, the image number shifts by 3: a parameter of 2
                        // becomes 5.
                        param += this.m_TutorialCharacter * 3;
                        MonoSingleton<TutorialDialog>.instance.ChangeCharacter( param );
                    }
                    break;

                // 終了時の表示を消すかどうか.
                case MessageDataMan.eProperty.FINISH_ALL_CLEAR:
                    {
                        int flg_val = this.m_MessageDataMan.GetParam();
                        // Any non-zero parameter means true. Only 0 makes a following SCENE entry
                        // skip hiding the cursor and pass false to CloseDialog.
                        bool flg = flg_val == 0 ? false : true;
                        this.m_EndSceneClearFlag = flg;
                    }
                    break;

                // テキストの消去.
                case MessageDataMan.eProperty.CLEAR_TEXT:
                    {
                        // Sets the dialog text to empty; this branch does not close the window.
                        MonoSingleton<TutorialDialog>.instance.setText( string.Empty, false );
                    }
                    break;
                }
            }
            break;

        // テキスト表示待ち.
        case eTask.WAIT_MESSAGE:
            {
                // Update_Cursor is called every frame in both wait states.
                MonoSingleton<TutorialDialog>.instance.Update_Cursor();

                // ユーザ操作による送り.
                if( Input.GetMouseButtonDown(0) ){
                    // Any left mouse press advances. The sound plays now, and the next entry is
                    // pushed on the following frame.
                    MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
                    // 次のタスクへ.
                    this.m_TutorialTask = eTask.ADVANCE;
                }
            }
            break;

        // 指定出力があるまで待つ.
        case eTask.WAIT_OUTPUT:
            {
                MonoSingleton<TutorialDialog>.instance.Update_Cursor();

                if( this.m_RequestOutputAdvanceFlag ){
                    // The request is cleared before use, so one call to RequestOutputAdvance
                    // releases exactly one pause.
                    this.m_RequestOutputAdvanceFlag = false;
                    this.m_MessageDataMan.Restart();

                    // 次のタスクへ.
                    this.m_TutorialTask = eTask.ADVANCE;
                }
            }
            break;
        }
	}


	//--------------------------------------------------------------------------------------------------------------.
	// チュートリアルが有効かどうか.
    static public bool IsEnableTutorial(TutorialMan.eScene scene)
    {
        // Once the main tutorial flag is set, no scene tutorial is enabled. Otherwise the saved
        // step must equal the eType value paired with the scene.
        if( !MonoSingleton<UserData>.instance.Tutorial){
            switch (scene)
            {
                case TutorialMan.eScene.WRESTLER_MAKING:    // レスラー作成.
                    if( MonoSingleton<UserData>.instance.TutorialStep == (int)TutorialMan.eType.WRESTLER_MAKING  ){
                        return true;
           			}
                    break;

        		case TutorialMan.eScene.MAIN_MENU:               // メインメニュー.
                    if( MonoSingleton<UserData>.instance.TutorialStep == (int)TutorialMan.eType.MAIN_MENU  ){
                        return true;
           			}
                    break;

                case TutorialMan.eScene.PROFILE:                // プロフィール.
                    break;

                case TutorialMan.eScene.EQUIP:                  // 装備.
                    break;

                case TutorialMan.eScene.TRAINING:               // トレーニング.
                    break;

                case TutorialMan.eScene.GACHA:                  // ガチャ.
                    if( MonoSingleton<UserData>.instance.TutorialStep == (int)TutorialMan.eType.GACHA  ){
                        return true;
            		}
                    break;

                case TutorialMan.eScene.MAP:                    // マップ.
                    // The map scene serves two steps: step 3 for MAP and step 12 for MAP_2.
                    if( MonoSingleton<UserData>.instance.TutorialStep == (int)TutorialMan.eType.MAP ||
                        MonoSingleton<UserData>.instance.TutorialStep == (int)TutorialMan.eType.MAP_2 ){
                        return true;
           			}
                    break;

                case TutorialMan.eScene.MAP_ONLINE:             // マップ_オンライン.
                    break;

                case TutorialMan.eScene.MAP_REGULATION:         // マップ_変則マッチ.
                    break;

                case TutorialMan.eScene.MAP_RAID:               // マップ_レイドモード.
                    break;

                case TutorialMan.eScene.MAP_G1:                 // マップ_G1CLIMAX.
                    break;

                case TutorialMan.eScene.MAP_STAR:               // マップ_世界の強豪.
                    break;

                case TutorialMan.eScene.WRESTLER_MAKING_TAG:    // レスラー(タッグ).
                    break;
            }
        }
        return false;
    }


    //--------------------------------------------------------------------------------------------------------------.
	// 特殊ケースのチュートリアルが有効かどうか.
    static public bool IsEnableTutorialSpecial(TutorialMan.eType type)
    {
        // Each case requires its one-time flag in UserData to be false plus a game-state
        // condition. Types without a case (the main sequence, BATTLE, MAP_2, MAX, NULL) always
        // return false.
        switch (type)
        {
           	case TutorialMan.eType.NO_FIGHTING_SPIRIT:  // 気合い無しで終了.
           		// チュートリアルが一度も挿入されていない.
           		if( !MonoSingleton<UserData>.instance.TutorialNoSpirit ){
                    // 気合いが無くなっている.
                    if( MonoSingleton<UserData>.instance.ActionPoint <= 0 ){
               		    return true;
               		}
               	}
                break;

           	case TutorialMan.eType.DOWN_CONDITION_NORMAL:   // コンディションが通常以下になった.
           		// チュートリアルが一度も挿入されていない.
           		if( !MonoSingleton<UserData>.instance.TutorialNormalCondition ){
                    // 現在のコンディションを取得.
                    int con = MenuCommon.GetPlayerDamageCondition();
               		// A condition value of 3 or higher enables it; 2 does not.
               		if( con >= 3 ){
                   		return true;
               		}
               	}
                break;

           	case TutorialMan.eType.INJURY_MYSELF:           // 自分の怪我が軽症.
           		// チュートリアルが一度も挿入されていない.
           		if( !MonoSingleton<UserData>.instance.TutorialInjury ){
                    // A HurtCategory of 2 or more enables it; 1 does not.
                    if( MonoSingleton<UserData>.instance.HurtCategory >= 2 ){
                   		return true;
                	}
               	}
                break;

            case TutorialMan.eType.INJURY_MYSELF_2: // 自分の怪我が軽症2.
                // The second injury tutorial needs the first one already marked as shown, plus a
                // current HurtCategory of 2 or more.
                if( !MonoSingleton<UserData>.instance.TutorialInjury2 &&
                    MonoSingleton<UserData>.instance.HurtCategory >= 2 && 
                    MonoSingleton<UserData>.instance.TutorialInjury ){
                    return true;
                }
                break;

            case TutorialMan.eType.LEVEL_UP_2:              // レベルが2に上がった.
                // Uses level 2 or higher, so it still triggers at a later level if it was not
                // shown at level 2.
                if( !MonoSingleton<UserData>.instance.TutorialLevelUp2 &&
                    MonoSingleton<UserData>.instance.level >= 2){
                    return true;
                }
                break;

            case TutorialMan.eType.LOSE_DRARIREN:               // 負け_新日.
                // Requires the last finished fight to be a BOSS fight whose result was a loss.
                if( !MonoSingleton<UserData>.instance.TutorialLoseDrariren &&
                    MonoSingleton<UserData>.instance.LastFinishFightMode == BattleConst.eFightMode.BOSS &&
                    MonoSingleton<UserData>.instance.BattleResult == UserData.eBattleResult.LOSE){
                    return true;
                }
                break;

            case TutorialMan.eType.FIRST_EDIT:              // レスラー登録後.
                // Enabled only while the loaded scene is named BodyMake;
                // Application.loadedLevelName gives the active scene's name.
                if( !MonoSingleton<UserData>.instance.TutorialFirstEdit &&
                    Application.loadedLevelName == "BodyMake"){
                    return true;
                }
                break;

            case TutorialMan.eType.START_DRARIREN_LV1:          // 新日Lv1戦の試合開始.
                // Requires stage 1 and a level of at most 1; level 2 on stage 1 keeps it off.
                if( !MonoSingleton<UserData>.instance.TutorialStartDrarirenLv1 &&
                    MonoSingleton<UserData>.instance.StageNumber == 1 &&
                    MonoSingleton<UserData>.instance.level <= 1){
                    return true;
                }
                break;

            case TutorialMan.eType.START_DRARIREN_ATTACK400:    // 攻撃力400超え.
                // Only the shown flag and stage number 1 are checked here.
                if( !MonoSingleton<UserData>.instance.TutorialStartDrarirenAttack400 &&
                    MonoSingleton<UserData>.instance.StageNumber == 1 ){
                    return true;
                }
                break;

            case TutorialMan.eType.LOSE_3_STAGE_1:          // ステージ1を3回連続で敗北.
                // Needs stage 1, the latest result a loss, and LoseCount of 3 or more; for
                // example, LoseCount 3 enables it and 2 does not.
                if( !MonoSingleton<UserData>.instance.TutorialLose3Stage1 &&
                    MonoSingleton<UserData>.instance.StageNumber == 1 &&
                    MonoSingleton<UserData>.instance.BattleResult == UserData.eBattleResult.LOSE &&
                    MonoSingleton<UserData>.instance.LoseCount >= 3) {
                    Debug.Log("チュートリアル有効["+type+"]");
                    return true;
                }
                break;

            case TutorialMan.eType.LOSE_5_STAGE_1_DRARIREN:     // ステージ1新日を5回連続で敗北.
                // Both LoseCount and LoseStage1DrarirenCount must be 5 or more, so a count of 4 in
                // either keeps it off.
                if( !MonoSingleton<UserData>.instance.TutorialLose5Stage1Drariren &&
                    MonoSingleton<UserData>.instance.StageNumber == 1 &&
                    MonoSingleton<UserData>.instance.BattleResult == UserData.eBattleResult.LOSE &&
                    MonoSingleton<UserData>.instance.LoseCount >= 5 &&
                    MonoSingleton<UserData>.instance.LoseStage1DrarirenCount >= 5) {
                    Debug.Log("チュートリアル有効["+type+"]");
                    return true;
                }
                break;

            case TutorialMan.eType.STAGE_9_FIRST_SELECT:    // ステージ9を初回選択.
                // No game-state check: returns true until the flag is set.
                if( !MonoSingleton<UserData>.instance.TutorialStage9FirstSelect ){
                    return true;
                }
                break;

            case TutorialMan.eType.START_TAG_MODE:          // タッグモード開始.
                if( !MonoSingleton<UserData>.instance.TutorialStartTagMode ){
                    return true;
                }
                break;

            case TutorialMan.eType.FIRST_TAG_MAIN:          // タッグの最初のメニュー.
                if( !MonoSingleton<UserData>.instance.TutorialFirstTagMain ){
                    return true;
                }
                break;

            case TutorialMan.eType.FIRST_TAG_BATTLE:        // タッグバトル開始.
                if( !MonoSingleton<UserData>.instance.TutorialFirstTagBattle ){
                    return true;
                }
                break;
        }
        return false;
    }


    //--------------------------------------------------------------------------------------------------------------.
	// 終了していないチュートリアルがあるか.
    static public bool IsPossibleTutorial()
    {
    	// 全フラグオンかどうかチェック.
    	if( MonoSingleton<UserData>.instance.Tutorial &&        // チュートリアル終了.
            MonoSingleton<UserData>.instance.TutorialBattle &&  // 戦闘.
            MonoSingleton<UserData>.instance.TutorialNoSpirit &&    // 気合い無し.
            MonoSingleton<UserData>.instance.TutorialNormalCondition &&     // 通常コンディション.
       		MonoSingleton<UserData>.instance.TutorialInjury &&   // 怪我.
            MonoSingleton<UserData>.instance.TutorialInjury2 &&   // 怪我2.
            MonoSingleton<UserData>.instance.TutorialLevelUp2 && // Lv2.
            MonoSingleton<UserData>.instance.TutorialLoseDrariren && // 負け_新日.
            MonoSingleton<UserData>.instance.TutorialFirstEdit && // 初登録.
            MonoSingleton<UserData>.instance.TutorialStartDrarirenLv1 &&    // 新日Lv1.
            MonoSingleton<UserData>.instance.TutorialStartDrarirenAttack400 &&    // 攻撃力400.
            MonoSingleton<UserData>.instance.TutorialLose3Stage1 &&         // ステージ1を3回連続で敗北.
            MonoSingleton<UserData>.instance.TutorialLose5Stage1Drariren &&     // ステージ1新日を5回連続で敗北.
            MonoSingleton<UserData>.instance.TutorialStage9FirstSelect &&  // ステージ9を初回選択.
            MonoSingleton<UserData>.instance.TutorialStartTagMode &&    // タッグモード開始.
            MonoSingleton<UserData>.instance.TutorialFirstTagMain &&    // タッグの最初のメニュー.
            MonoSingleton<UserData>.instance.TutorialFirstTagBattle ){  // タッグバトル開始.
            // Returns false only when all 17 flags are set; any single unset flag makes a tutorial
            // possible.
            return false;
        }
        return true;
    }

	//--------------------------------------------------------------------------------------------------------------.
	// フラグを一つにまとめ、折りたたまれた状態に.
    static public void TogetherTutorialFlag()
    {
        // Bit n of value corresponds to eType value n, and the finished mask overwrites
        // WrestlerFileId.
        int value = 0;

        // チュートリアル未終了.
        if (!MonoSingleton<UserData>.instance.Tutorial){
            // レスラー作成.
            int type0 = (int)TutorialMan.eType.WRESTLER_MAKING;
            // A main bit is set only once TutorialStep has moved past that type. Step 3 sets bits
            // 0, 1 and 2 (value 7), and a step of -1 or 0 sets none.
            value |= MonoSingleton<UserData>.instance.TutorialStep <= type0 ? 0 : 1 << type0;

            // メインメニュー.
            int type1 = (int)TutorialMan.eType.MAIN_MENU;
            value |= MonoSingleton<UserData>.instance.TutorialStep <= type1 ? 0 : 1 << type1;

            // ガチャ.
            int type2 = (int)TutorialMan.eType.GACHA;
            value |= MonoSingleton<UserData>.instance.TutorialStep <= type2 ? 0 : 1 << type2;

            // マップ.
            int type3 = (int)TutorialMan.eType.MAP;
            value |= MonoSingleton<UserData>.instance.TutorialStep <= type3 ? 0 : 1 << type3;

            // マップ2.
            int type12 = (int)TutorialMan.eType.MAP_2;
            // MAP_2 uses bit 12 (value 4096) because its eType value is 12.
            value |= MonoSingleton<UserData>.instance.TutorialStep <= type12 ? 0 : 1 << type12;

        //--------------------------------------------------.
        // チュートリアル終了.
        }else{
            // チュートリアルメイン反映.
            value |= 1 << (int)TutorialMan.eType.WRESTLER_MAKING;
            // With the main tutorial finished, all five main bits are set whatever TutorialStep
            // holds: 1+2+4+8+4096 = 4111.
            value |= 1 << (int)TutorialMan.eType.MAIN_MENU;
            value |= 1 << (int)TutorialMan.eType.GACHA;
            value |= 1 << (int)TutorialMan.eType.MAP;
            value |= 1 << (int)TutorialMan.eType.MAP_2;
        }

        // 特殊チュートリアル反映.
        // 気合い無し.
        value |= !MonoSingleton<UserData>.instance.TutorialNoSpirit ? 0 : 1 << (int)TutorialMan.eType.NO_FIGHTING_SPIRIT;
        // 通常コンディション.
        value |= !MonoSingleton<UserData>.instance.TutorialNormalCondition ? 0 : 1 << (int)TutorialMan.eType.DOWN_CONDITION_NORMAL;
		// 怪我.
		value |= !MonoSingleton<UserData>.instance.TutorialInjury ? 0 : 1 << (int)TutorialMan.eType.INJURY_MYSELF;
        // 怪我2.
        value |= !MonoSingleton<UserData>.instance.TutorialInjury2 ? 0 : 1 << (int)TutorialMan.eType.INJURY_MYSELF_2;
        // lv2.
        value |= !MonoSingleton<UserData>.instance.TutorialLevelUp2 ? 0 : 1 << (int)TutorialMan.eType.LEVEL_UP_2;
        // 負け_新日.
        value |= !MonoSingleton<UserData>.instance.TutorialLoseDrariren ? 0 : 1 << (int)TutorialMan.eType.LOSE_DRARIREN;
        // 初登録.
        value |= !MonoSingleton<UserData>.instance.TutorialFirstEdit ? 0 : 1 << (int)TutorialMan.eType.FIRST_EDIT;
        // 新日lv1.
        value |= !MonoSingleton<UserData>.instance.TutorialStartDrarirenLv1 ? 0 : 1 << (int)TutorialMan.eType.START_DRARIREN_LV1;
        // 攻撃力400.
        value |= !MonoSingleton<UserData>.instance.TutorialStartDrarirenAttack400 ? 0 : 1 << (int)TutorialMan.eType.START_DRARIREN_ATTACK400;
        // ステージ1を3回連続で敗北.
        value |= !MonoSingleton<UserData>.instance.TutorialLose3Stage1 ? 0 : 1 << (int)TutorialMan.eType.LOSE_3_STAGE_1;
        // ステージ1新日を5回連続で敗北.
        value |= !MonoSingleton<UserData>.instance.TutorialLose5Stage1Drariren ? 0 : 1 << (int)TutorialMan.eType.LOSE_5_STAGE_1_DRARIREN;
        // ステージ9を初回選択.
        value |= !MonoSingleton<UserData>.instance.TutorialStage9FirstSelect ? 0 : 1 << (int)TutorialMan.eType.STAGE_9_FIRST_SELECT;
        // タッグモード開始.
        value |= !MonoSingleton<UserData>.instance.TutorialStartTagMode ? 0 : 1 << (int)TutorialMan.eType.START_TAG_MODE;
        // タッグの最初のメニュー.
        value |= !MonoSingleton<UserData>.instance.TutorialFirstTagMain ? 0 : 1 << (int)TutorialMan.eType.FIRST_TAG_MAIN;
        // タッグバトル開始.
        value |= !MonoSingleton<UserData>.instance.TutorialFirstTagBattle ? 0 : 1 << (int)TutorialMan.eType.FIRST_TAG_BATTLE;

        // 戦闘.
        value |= !MonoSingleton<UserData>.instance.TutorialBattle ? 0 : 1 << (int)TutorialMan.eType.BATTLE;

        // ユーザデータに反映.
        MonoSingleton<UserData>.instance.WrestlerFileId = value;
    }

	//--------------------------------------------------------------------------------------------------------------.
	// 折りたたまれたフラグを個別フラグに展開.
    static public void AnalyzeTutorialFlag()
	{
        // Rebuilds TutorialStep, Tutorial and every one-time flag in UserData from the mask
        // written by TogetherTutorialFlag; each flag is overwritten, not merged.
        int flgs = MonoSingleton<UserData>.instance.WrestlerFileId;

        //----------------------------.
        // チュートリアル未終了.
        MonoSingleton<UserData>.instance.TutorialStep = 0;

        // レスラー作成.
        int type0 = (int)TutorialMan.eType.WRESTLER_MAKING;
        int v0 = 1 << type0;
        // Checks run in the order 0, 1, 2, 3, 12, and each set bit overwrites the step with
        // type+1, so the last set bit in that order wins. Mask 7 gives step 3, mask 15 gives step
        // 4, and an empty mask leaves 0.
        MonoSingleton<UserData>.instance.TutorialStep = (flgs & v0) != 0 ? type0 + 1 : MonoSingleton<UserData>.instance.TutorialStep;

        // メインメニュー.
        int type1 = (int)TutorialMan.eType.MAIN_MENU;
        int v1 = 1 << type1;
        MonoSingleton<UserData>.instance.TutorialStep = (flgs & v1) != 0 ? type1 + 1 : MonoSingleton<UserData>.instance.TutorialStep;

        // ガチャ.
        int type2 = (int)TutorialMan.eType.GACHA;
        int v2 = 1 << type2;
        MonoSingleton<UserData>.instance.TutorialStep = (flgs & v2) != 0 ? type2 + 1 : MonoSingleton<UserData>.instance.TutorialStep;

        // マップ.
        int type3 = (int)TutorialMan.eType.MAP;
        int v3 = 1 << type3;
        MonoSingleton<UserData>.instance.TutorialStep = (flgs & v3) != 0 ? type3 + 1 : MonoSingleton<UserData>.instance.TutorialStep;

        // マップ2.
        int type12 = (int)TutorialMan.eType.MAP_2;
        int v12 = 1 << type12;
        MonoSingleton<UserData>.instance.TutorialStep = (flgs & v12) != 0 ? type12 + 1 : MonoSingleton<UserData>.instance.TutorialStep;

        // 終了条件成立時の値.
        if( (flgs & (v0 | v1 | v2 | v3 | v12)) == (v0 | v1 | v2 | v3 | v12) ){
            // With all five main bits set the step is 13, one past MAP_2; the Tutorial flag below
            // is true only for a step above 12.
            MonoSingleton<UserData>.instance.TutorialStep = (int)TutorialMan.eType.MAP_2 + 1;
        }

        // チュートリアル終了フラグ.
        MonoSingleton<UserData>.instance.Tutorial = MonoSingleton<UserData>.instance.TutorialStep > (int)TutorialMan.eType.MAP_2 ? true : false;

        //----------------------------.
        // 気合い無し.
        int type4 = (int)TutorialMan.eType.NO_FIGHTING_SPIRIT;
        int v4 = 1 << type4;
        // Each one-time flag is true exactly when its eType bit is set, for example bit 4 (value
        // 16) for NO_FIGHTING_SPIRIT.
        MonoSingleton<UserData>.instance.TutorialNoSpirit = (flgs & v4) != 0 ? true : false;

        // 通常コンディション.
        int type5 = (int)TutorialMan.eType.DOWN_CONDITION_NORMAL;
        int v5 = 1 << type5;
        MonoSingleton<UserData>.instance.TutorialNormalCondition = (flgs & v5) != 0 ? true : false;

        // 軽症.
        int type6 = (int)TutorialMan.eType.INJURY_MYSELF;
        int v6 = 1 << type6;
        MonoSingleton<UserData>.instance.TutorialInjury = (flgs & v6) != 0 ? true : false;

        // 軽症2.
        int type7 = (int)TutorialMan.eType.INJURY_MYSELF_2;
        int v7 = 1 << type7;
        MonoSingleton<UserData>.instance.TutorialInjury2 = (flgs & v7) != 0 ? true : false;

        // レベルアップ2.
        int type8 = (int)TutorialMan.eType.LEVEL_UP_2;
        int v8 = 1 << type8;
        MonoSingleton<UserData>.instance.TutorialLevelUp2 = (flgs & v8) != 0 ? true : false;

        // 負け_新日.
        int type9 = (int)TutorialMan.eType.LOSE_DRARIREN;
        int v9 = 1 << type9;
        MonoSingleton<UserData>.instance.TutorialLoseDrariren = (flgs & v9) != 0 ? true : false;

        // 初登録後.
        int type10 = (int)TutorialMan.eType.FIRST_EDIT;
        int v10 = 1 << type10;
        MonoSingleton<UserData>.instance.TutorialFirstEdit = (flgs & v10) != 0 ? true : false;

        // 戦闘.
        int type11 = (int)TutorialMan.eType.BATTLE;
        int v11 = 1 << type11;
        MonoSingleton<UserData>.instance.TutorialBattle = (flgs & v11) != 0 ? true : false;

        // 新日Lv1.
        int type13 = (int)TutorialMan.eType.START_DRARIREN_LV1;
        int v13 = 1 << type13;
        MonoSingleton<UserData>.instance.TutorialStartDrarirenLv1 = (flgs & v13) != 0 ? true : false;

        // 攻撃力400.
        int type14 = (int)TutorialMan.eType.START_DRARIREN_ATTACK400;
        int v14 = 1 << type14;
        MonoSingleton<UserData>.instance.TutorialStartDrarirenAttack400 = (flgs & v14) != 0 ? true : false;

        //ステージ1を3回連続で敗北.
        int type15 = (int)TutorialMan.eType.LOSE_3_STAGE_1;
        int v15 = 1 << type15;
        MonoSingleton<UserData>.instance.TutorialLose3Stage1 = (flgs & v15) != 0 ? true : false;

        //ステージ1新日を5回連続で敗北.
        int type16 = (int)TutorialMan.eType.LOSE_5_STAGE_1_DRARIREN;
        int v16 = 1 << type16;
        MonoSingleton<UserData>.instance.TutorialLose5Stage1Drariren = (flgs & v16) != 0 ? true : false;

        // ステージ9を初回選択.
        int type17 = (int)TutorialMan.eType.STAGE_9_FIRST_SELECT;
        int v17 = 1 << type17;
        MonoSingleton<UserData>.instance.TutorialStage9FirstSelect = (flgs & v17) != 0 ? true : false;

        // タッグモード開始.
        int type18 = (int)TutorialMan.eType.START_TAG_MODE;
        int v18 = 1 << type18;
        MonoSingleton<UserData>.instance.TutorialStartTagMode = (flgs & v18) != 0 ? true : false;

        // タッグの最初のメニュー.
        int type19 = (int)TutorialMan.eType.FIRST_TAG_MAIN;
        int v19 = 1 << type19;
        MonoSingleton<UserData>.instance.TutorialFirstTagMain = (flgs & v19) != 0 ? true : false;

        // タッグバトル開始.
        int type20 = (int)TutorialMan.eType.FIRST_TAG_BATTLE;
        int v20 = 1 << type20;
        MonoSingleton<UserData>.instance.TutorialFirstTagBattle = (flgs & v20) != 0 ? true : false;

        Debug.Log(
            "Analyze tutorial["+flgs+"]"+
            " menu["+MonoSingleton<UserData>.instance.Tutorial+"]"+
            " stp["+MonoSingleton<UserData>.instance.TutorialStep+"]"+
            " btl["+MonoSingleton<UserData>.instance.TutorialBattle+"]"+
            " no sp["+MonoSingleton<UserData>.instance.TutorialNoSpirit+"]"+
            " cond["+MonoSingleton<UserData>.instance.TutorialNormalCondition+"]"+
            " inj["+MonoSingleton<UserData>.instance.TutorialInjury+"]"+
            " inj2["+MonoSingleton<UserData>.instance.TutorialInjury2+"]"+
            " lv2["+MonoSingleton<UserData>.instance.TutorialLevelUp2+"]"+
            " lose njp["+MonoSingleton<UserData>.instance.TutorialLoseDrariren+"]"+
            " fst edit["+MonoSingleton<UserData>.instance.TutorialFirstEdit+"]"+
            " lv1["+MonoSingleton<UserData>.instance.TutorialStartDrarirenLv1+"]"+
            " atk400["+MonoSingleton<UserData>.instance.TutorialStartDrarirenAttack400+"]"+
            " lose3["+MonoSingleton<UserData>.instance.TutorialLose3Stage1+"]"+
            " lose5["+MonoSingleton<UserData>.instance.TutorialLose5Stage1Drariren + "]" +
            " stg1 drariren lose["+MonoSingleton<UserData>.instance.LoseStage1DrarirenCount+"]"+
            " stg9 first select["+MonoSingleton<UserData>.instance.TutorialStage9FirstSelect+"]"+
            " tag making["+MonoSingleton<UserData>.instance.TutorialStartTagMode+"]"+
            " tag main["+MonoSingleton<UserData>.instance.TutorialFirstTagMain+"]"+
            " tag btl["+MonoSingleton<UserData>.instance.TutorialFirstTagBattle+"]"
        );

        // Builds a log line listing each of the 21 bits as its value or 0; for example, mask 7
        // begins "1 + 2 + 4 + 0".
        string str = "Tutorial flag decide : "+flgs+" = ";
        for( int cnt = 0; cnt < (int)TutorialMan.eType.MAX; cnt++ )
        {
            int val = 1 << cnt;
            if( (flgs & val) == val ){
                str += val.ToString();
            }else{
                str += "0";
            }
            if( cnt < (int)TutorialMan.eType.MAX-1 ){
                str += " + ";
            }
        }
        Debug.Log(str);
    }


    //--------------------------------------------------------------------------------------------------------------.
	// 初期化.
	public void Init( TutorialMan.eScene scene )
	{
        // Does nothing unless IsEnableTutorial approves the scene, in which case the ready flag
        // stays false and Update stays idle.
        if( IsEnableTutorial(scene) )
        {
            this.m_WindowParam.w = (int)WINDOW_DEFAULT_WIDTH;
            this.m_WindowParam.h = (int)WINDOW_DEFAULT_HEIGHT;

            // Each successful call adds a new MessageDataMan component to this GameObject;
            // SetScript hands it this instance.
            this.m_MessageDataMan = this.gameObject.AddComponent<MessageDataMan>();
            this.m_MessageDataMan.SetScript(this);

            this.m_TutorialCharacter = Random.Range(0, (int)TutorialMan.eCharacter.MAX );
            if( scene == TutorialMan.eScene.WRESTLER_MAKING ||
                scene == TutorialMan.eScene.MAIN_MENU ||
                scene == TutorialMan.eScene.GACHA ||
                scene == TutorialMan.eScene.MAP )
            {
                // メニューは上司のみ.
                this.m_TutorialCharacter = 1;
            }
            // The index used below is always 1 whatever the scene, giving file suffix 01 and a
            // CHANGE_CHARACTER offset of 3.
            this.m_TutorialCharacter = 1;

            // テキストの読み込み.
            string filename = "Ui/Text/TutorialMessage" + this.m_TutorialCharacter.ToString("00");
            // Resources.Load returns null when no asset exists at the path, and the as cast yields
            // null for a non-text asset; the result is parsed immediately.
            this.m_TutorialMessageText = Resources.Load(filename) as TextAsset;
            this.m_MessageDataMan.Analyze( this.m_TutorialMessageText );
            // The saved step, such as 2 for GACHA, selects where in the message data playback
            // begins.
            this.m_TutorialStep = MonoSingleton<UserData>.instance.TutorialStep;

            this.m_TutorialTask = eTask.ADVANCE;

            // 開始位置.
            this.m_MessageDataMan.SetStartType(this.m_TutorialStep, -1);

            // Ready but not yet playing: Play must be called before Update does anything.
            this.m_ReadyFlag = true;
        }
	}
//--------------------------------------
	public void Init( TutorialMan.eType type, int messageType )
	{
        // Unlike the scene overload, this one has no enable check and takes its start position
        // directly from messageType.
        this.m_WindowParam.w = (int)WINDOW_DEFAULT_WIDTH;
        this.m_WindowParam.h = (int)WINDOW_DEFAULT_HEIGHT;

        this.m_MessageDataMan = this.gameObject.AddComponent<MessageDataMan>();
        this.m_MessageDataMan.SetScript(this);

        this.m_TutorialCharacter = Random.Range(0, (int)TutorialMan.eCharacter.MAX );
        if( type == TutorialMan.eType.WRESTLER_MAKING ||
            type == TutorialMan.eType.MAIN_MENU ||
            type == TutorialMan.eType.GACHA ||
            type == TutorialMan.eType.MAP ||
            type == TutorialMan.eType.MAP_2 ){
            // メニューは上司のみ.
            this.m_TutorialCharacter = 1;
        }
        this.m_TutorialCharacter = 1;

        // テキストの読み込み.
        string filename = "Ui/Text/TutorialMessage" + this.m_TutorialCharacter.ToString("00");
        this.m_TutorialMessageText = Resources.Load(filename) as TextAsset;
        this.m_MessageDataMan.Analyze( this.m_TutorialMessageText );
        this.m_TutorialStep = messageType;

        this.m_TutorialTask = eTask.ADVANCE;

        // 開始位置.
        this.m_MessageDataMan.SetStartType(messageType, -1);

        this.m_ReadyFlag = true;
	}


    //--------------------------------------------------------------------------------------------------------------.
	// 再初期化.
	public void Reinit( TutorialMan.eType type, int messageType)
	{
        // Reinit reuses the parser from Init, so without a prior Init it only logs a warning.
        if( !this.m_ReadyFlag ){
            Debug.LogWarning("Failed Reinit : type["+type+"] msg["+messageType+"]");
            return;
        }

        // 有効かどうか.
        if( !IsEnableTutorialSpecial( type ) ){
            // If the event tutorial is not enabled, all current state, including any running
            // sequence, is left untouched.
            return;
        }

        this.m_WindowParam.w = (int)WINDOW_DEFAULT_WIDTH;
        this.m_WindowParam.h = (int)WINDOW_DEFAULT_HEIGHT;

        // Restarts playback at messageType and sets the play flag itself, so no Play call is
        // needed; clearing the finish flag revives Update after a SCENE entry.
        this.m_TutorialStep = messageType;
        this.m_TutorialTask = eTask.ADVANCE;
        this.m_MessageDataMan.SetStartType(this.m_TutorialStep, -1);

        this.m_PlayFlag = true;
        this.m_FinishFlag = false;
        this.m_AdvanceFlag = false;
        this.m_AppearMessage = -1;
        this.m_RequestOutputAdvanceFlag = false;
	}

    //--------------------------------------------------------------------------------------------------------------.
	// 再生.
	public void Play()
	{
        // Has effect only after Init has set the ready flag; until then Update still returns
        // early.
        this.m_PlayFlag = true;
	}


    //--------------------------------------------------------------------------------------------------------------.
	// 閉じる.
	public void Close()
	{
        // 吹き出し削除.
        MonoSingleton<TutorialDialog>.instance.SetCursor_Disable();
        // Hides the cursor and closes the dialog without changing any state flags; Finish calls
        // this first.
        MonoSingleton<TutorialDialog>.instance.CloseDialog( true );
	}

    //--------------------------------------------------------------------------------------------------------------.
	// 終了.
	public void Finish()
	{
        // 吹き出し削除.
        Close();

        // パラメータクリア.
        this.m_MessageDataMan               = null;
        // The MessageDataMan reference is dropped, but the component added by Init stays on the
        // GameObject; with ready false, a new Init is needed before playing again.
        this.m_TutorialStep                 = -1;
        this.m_TutorialTask                 = eTask.ADVANCE;

        this.m_ReadyFlag                    = false;
        this.m_PlayFlag                     = false;
        this.m_FinishFlag                   = false;
        this.m_AdvanceFlag                  = false;
        this.m_AppearMessage                = -1;
        this.m_RequestOutputAdvanceFlag     = false;
	}

    //--------------------------------------------------------------------------------------------------------------.
	// 指定出力の次進行リクエストの発行.
	public void RequestOutputAdvance()
	{
        // Requests made in any other task are dropped rather than queued, so a call that arrives
        // before the PAUSE entry is processed has no effect.
        if( this.m_TutorialTask == eTask.WAIT_OUTPUT ){
            this.m_RequestOutputAdvanceFlag = true;
        }
	}

    //--------------------------------------------------------------------------------------------------------------.
	// フラッシュのアクティブ.
	public void SetActiveFlash(int type, int layer, float x, float y, float depth)
	{
        // Goes straight to the dialog and bypasses the stored FLASH_PARAM, so a later FLASH_OFF
        // entry still uses the type from SetFlashParam.
        MonoSingleton<TutorialDialog>.instance.SetFlash_Active(type, layer, x, y, depth);
	}

    //--------------------------------------------------------------------------------------------------------------.
	// 終了するチュートリアルが吹き出しを消すかどうか.
	public void SetEndSceneClearFlag(bool flag)
	{
        // The same flag that a FINISH_ALL_CLEAR entry sets; whichever is applied last before the
        // SCENE entry wins.
        this.m_EndSceneClearFlag = flag;
	}

    //--------------------------------------------------------------------------------------------------------------.
	// 現在のチュートリアルステップを取得.
	public int GetTutorialStep()
	{
        // Returns the start position given to Init or Reinit, not the UserData step that a SCENE
        // entry writes.
        return this.m_TutorialStep;
	}

    //--------------------------------------------------------------------------------------------------------------.
	// 状態取得.
	public bool IsReady()
	{
        // True from Init until Finish.
        return this.m_ReadyFlag;
	}
	public bool IsPlay()
	{
        // Set by Play or Reinit and cleared only by Finish.
        return this.m_PlayFlag;
	}
	public bool IsFinish()
	{
        // True after a SCENE entry; Reinit or Finish clears it.
        return this.m_FinishFlag;
	}
    public bool IsAdvance()
    {
        // True only on frames where the ADVANCE task pushed an entry.
        return this.m_AdvanceFlag;
    }

    //--------------------------------------------------------------------------------------------------------------.
	// 表示されたメッセージを取得.
	public int GetAppearMessage()
	{
        // Returns -1 except on the frame a TEXT entry was shown.
        return this.m_AppearMessage;
	}

    //--------------------------------------------------------------------------------------------------------------.
	// 表示された最後のメッセージを取得.
	public int GetLastAppearMessage()
	{
        // Returns -1 before Init; afterwards the count is read from the parser on every call
        // rather than cleared each frame.
        if( !IsReady() ){
            return -1;
        }
        return this.m_MessageDataMan.GetPushTextCount();
	}

    //--------------------------------------------------------------------------------------------------------------.
	// ポーズ中かどうか.
	public bool IsPause()
	{
        // Returns false before Init; otherwise it reports the parser's own pause state, which is
        // kept separately from the WAIT_OUTPUT task.
        if( !IsReady() ){
            return false;
        }
        return this.m_MessageDataMan.IsPause();
	}


};
