/*
 * Runs a scripted battle tutorial by pulling commands from a MessageDataMan and sending them to
 * the TutorialDialog singleton. Awake picks the default message asset; Init optionally swaps it,
 * creates and loads the MessageDataMan and marks the tutorial ready; Play enables it and can jump
 * to a scene. While ready, playing and not finished, Update takes one command per frame: text
 * waits for a tap, pause waits for RequestOutputAdvance, and a scene command or the end of the
 * script finishes the tutorial. A half-second exit delay then clears the playing flag. Init must
 * come before Play with a nonzero scene, because that call uses the MessageDataMan.
 */
using UnityEngine;

public class Battle_TutorialMan : MonoBehaviour
{
	public const float	WINDOW_DEFAULT_WIDTH		= 420f;
	public const float	WINDOW_DEFAULT_HEIGHT		= 120f;
	
	public enum eScene
	{
		STEP_00	= 0,	//	無し
		STEP_01,
		STEP_02,
		STEP_03,
		STEP_04,
		STEP_05,
		STEP_06,
		WRESTLER_MAKING,
		MAIN_MENU,
		PROFILE,
		EQUIP,
		MAP,

		MAX,
		
		NULL	= -1,
	}
	
	public enum eTask
	{
		ADVANCE,
		WAIT_MESSAGE,
		WAIT_OUTPUT,
		
		MAX,
		
		NULL	= -1,
	}
	
	public enum eType
	{
		WRESTLER_MAKING,
		MAIN_MENU,
		MAP,
		
		MAX,
		
		NULL	= -1,
	}
	
	public struct WINDOW_PARAM
	{
		public int x;
		public int y;
		public int w;
		public int h;
	}
	
	public struct CURSOR_PARAM
	{
		public bool flg_Active;
		public int x;
		public int y;
		public int angle;
		public int reverse;
	}
	
	private WINDOW_PARAM		m_WindowParam;
	private CURSOR_PARAM		m_CursorParam;
	
	private TextAsset			m_TutorialMessageText;
	private MessageDataMan		m_MessageDataMan;
	
	/// <summary>
	/// Holds the scene number the script was started from, or eScene.NULL (-1) before Init and
	/// after Finish.
	/// </summary>
	private int					m_TutorialStep;
	private eTask				m_TutorialTask;
	
	private int					m_TutorialNo;
	
	private bool				m_ReadyFlag;
	private bool				m_PlayFlag;
	private bool				m_FinishFlag;
	
	private bool				m_AdvanceFlag;
	/// <summary>
	/// A one-frame signal: it is set to the pushed text count on the frame a TEXT command opens the
	/// dialog and is reset to -1 at the start of the next normal Update.
	/// </summary>
	private int					m_AppearMessage;
	private bool				m_RequestOutputAdvanceFlag;
	
	// キャラクター指定ダイアログ
	private int					m_TutorialCharacter;
	/// <summary>
	/// Stays 0 until Play receives a nonzero scene, so Init called before any Play starts the
	/// script at scene 0.
	/// </summary>
	private int					m_Tutorial_Progress;
	// シーンおしりで空白が残る問題
	private bool				m_flg_SceneExit;
	/// <summary>
	/// Counts seconds after a finish so the playing flag is cleared only after a short delay.
	/// </summary>
	private float				m_SceneExitDelay;

	/*
	 * 機能	: ウィンドウパラメータ設定
	 * 引数	: x	X座標
	 * 		: y	Y座標
	 * 		: width	ウィンドウの幅
	 * 		: height	ウィンドウの高さ
	 * 戻値	: なし
	 */
	public void SetWindowParam( int x, int y, int w, int h )
	{
		m_WindowParam.x = x;
		m_WindowParam.y = y;
		m_WindowParam.w = w;
		m_WindowParam.h = h;
	}
	
	/*
	 * 機能	: カーソルパラメータ設定
	 * 引数	: x	X座標
	 * 		: y	Y座標
	 * 		: angle	矢印スプライトの回転
	 * 		: reverse	矢印スプライトの反転
	 * 戻値	: なし
	 */
	public void SetCursorParam( int x, int y, int angle, int reverse, bool flg = true )
	{
		m_CursorParam.flg_Active = flg;
		m_CursorParam.x = x;
		m_CursorParam.y = y;
		m_CursorParam.angle = angle;
		m_CursorParam.reverse = reverse;
	}
	
	/*
	 * 機能	: 初期化処理
	 * 引数	: なし
	 * 戻値	: なし
	 */
	void Awake()
	{
		m_MessageDataMan = null;
		
		m_TutorialStep = (int)eScene.NULL;
		m_TutorialTask = eTask.ADVANCE;
		m_TutorialNo = 0;
		
		m_ReadyFlag = false;
		m_PlayFlag = false;
		m_FinishFlag = false;
		
		m_AdvanceFlag = false;
		m_AppearMessage = -1;
		m_TutorialCharacter = 1;
		m_RequestOutputAdvanceFlag = false;
		
		// メッセージデータ格納用のテキストアセット読み込み
		string chara = "Ui/Text/Battle_TutorialMessage" + m_TutorialCharacter.ToString("00");
		// With m_TutorialCharacter at 1, the "00" format gives the suffix "01"; Resources.Load
		// returns null if no asset exists at that path.
		m_TutorialMessageText = Resources.Load(chara) as TextAsset;
	}
	
	/*
	 * 機能	: メインアップデート
	 * 引数	: なし
	 * 戻値	: なし
	 */
	void Update()
	{
		// During the delay the per-frame resets below are skipped, so IsAdvance and
		// GetAppearMessage keep the values from the frame that started the exit until about 0.5 s
		// have passed.
		if( m_flg_SceneExit ){
			m_SceneExitDelay += Time.deltaTime;
			if( m_SceneExitDelay > 0.5f ){
				m_PlayFlag = false;
				m_flg_SceneExit = false;
				m_SceneExitDelay = 0;
			}
			return;
		}

		// Both flags are cleared every frame, so callers see them only on the single frame they
		// were raised.
		m_AdvanceFlag = false;
		m_AppearMessage = -1;
		
		if( !m_ReadyFlag || !m_PlayFlag || m_FinishFlag )
		{
			return;
		}
		
		if( m_TutorialTask == eTask.ADVANCE )
		{
			string					out_Buf = string.Empty;;
			// Pops one command per frame; out_Buf receives the text for TEXT commands.
			MessageDataMan.eProperty out_Prop = m_MessageDataMan.Push( ref out_Buf );
			
			// チュートリアル情報を進める
			m_AdvanceFlag = true;
			
			// メッセージを解析し、処理を実行する
			switch( out_Prop )
			{
			case MessageDataMan.eProperty.WINDOW:
				MonoSingleton<TutorialDialog>.instance.setResize( m_WindowParam.x,m_WindowParam.y,m_WindowParam.w,m_WindowParam.h);
				break;
				
			case MessageDataMan.eProperty.CURSOR:
				MonoSingleton<TutorialDialog>.instance.SetCursor_Active( m_CursorParam.x, m_CursorParam.y, m_CursorParam.angle, m_CursorParam.reverse );
				break;
				
			case MessageDataMan.eProperty.CURSOR_OFF:
				MonoSingleton<TutorialDialog>.instance.SetCursor_Disable();
				break;
				
			case MessageDataMan.eProperty.TEXT:
				MonoSingleton<TutorialDialog>.instance.OpenDialog( out_Buf, false, TutorialDialog.eType.MESSAGE );
				MonoSingleton<TutorialDialog>.instance.setResize( m_WindowParam.x,m_WindowParam.y,m_WindowParam.w,m_WindowParam.h);
				// Stops further commands until the player taps; the WAIT_MESSAGE branch below
				// returns to ADVANCE.
				m_TutorialTask = eTask.WAIT_MESSAGE;
				// 出現したメッセージ番号を保持しておき、次のUpdateで消えることを担保する
				m_AppearMessage = m_MessageDataMan.GetPushTextCount();
				break;
				
			case MessageDataMan.eProperty.PAUSE:
				MonoSingleton<TutorialDialog>.instance.CloseDialog( true );
				m_TutorialTask = eTask.WAIT_OUTPUT;
				break;
				
			case MessageDataMan.eProperty.SCENE:
				MonoSingleton<TutorialDialog>.instance.SetCursor_Disable();
				MonoSingleton<TutorialDialog>.instance.CloseDialog( true );
				// The scene command's parameter is stored as the player's next tutorial step
				// before the tutorial finishes.
				MonoSingleton<UserData>.instance.TutorialStep = m_MessageDataMan.GetParam();
				m_flg_SceneExit = true;
				m_SceneExitDelay = 0;
				m_FinishFlag = true;
				break;
			case MessageDataMan.eProperty.NONE:
				// 台本の終わり(SCENE が無いまま尽きた): このシーンの説明を閉じて終える
				if( !m_MessageDataMan.IsPause() ) {
					MonoSingleton<TutorialDialog>.instance.SetCursor_Disable();
					MonoSingleton<TutorialDialog>.instance.CloseDialog( true );
					m_flg_SceneExit = true;
					m_SceneExitDelay = 0;
					m_FinishFlag = true;
				}
				break;
			case MessageDataMan.eProperty.CHANGE_CHARACTER:
				// The dialog character index is the parameter offset by three per tutorial
				// character; with character 1 and a parameter of 2 it is 5.
				int n = m_MessageDataMan.GetParam();
				n += m_TutorialCharacter * 3;
				MonoSingleton<TutorialDialog>.instance.ChangeCharacter( n );
				break;

			}
		}
		else if( m_TutorialTask == eTask.WAIT_MESSAGE )
		{
			// タッチで消える
			MonoSingleton<TutorialDialog>.instance.Update_Cursor();
			// A press of the primary mouse button, or a touch handled the same way by Unity, plays
			// a sound and lets the next frame read the next command.
			if( Input.GetMouseButtonDown(0) )
			{
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
				m_TutorialTask = eTask.ADVANCE;
			}
		}
		else if( m_TutorialTask == eTask.WAIT_OUTPUT )
		{
			MonoSingleton<TutorialDialog>.instance.Update_Cursor();
			
			// 任意のタイミングで進行チュートリアル再開を受けられる
			if( m_RequestOutputAdvanceFlag )
			{
				// The request is consumed once; the MessageDataMan resumes and the next frame
				// pushes the next command.
				m_RequestOutputAdvanceFlag = false;
				m_MessageDataMan.Restart();
				m_TutorialTask = eTask.ADVANCE;
			}
		}
	}
	
	/// <summary>
	/// Returns true for every scene, whatever is passed.
	/// </summary>
	public static bool IsEnableTutorial( eScene scene )
	{
		// アプリアップデートに耐えられるようにスキップするようにします
		return true;
	}
	
	public void Init( int no )
	{
		// 出力領域のサイズ
		m_WindowParam.w = (int)WINDOW_DEFAULT_WIDTH;
		// Init resets only the size; the window position keeps whatever was set earlier, or zero.
		m_WindowParam.h = (int)WINDOW_DEFAULT_HEIGHT;
		
		m_TutorialNo = no;
		
		// メッセージデータ格納用のテキストアセット読み込み
		if( no == 1)
		{
			// Tutorial number 1 switches to the alternate message asset for the same character
			// suffix; any other number keeps the asset chosen in Awake.
			string chara = "Ui/Text/BattleTag_TutorialMessage" + m_TutorialCharacter.ToString("00");
			m_TutorialMessageText = Resources.Load(chara) as TextAsset;
		}
		
		// チュートリアルメッセージ管理用インスタンス生成
		m_MessageDataMan = gameObject.AddComponent<MessageDataMan>();
		// Each Init adds a new MessageDataMan component to this GameObject.
		m_MessageDataMan.SetScript( this );
		m_MessageDataMan.Analyze( m_TutorialMessageText );

		//チュートリアル番号からスクリプト開始番号を計算
		m_TutorialStep = m_Tutorial_Progress;
		// Starting in ADVANCE makes the first playing frame push a command right away.
		m_TutorialTask = eTask.ADVANCE;
		m_MessageDataMan.SetStartScene( m_TutorialStep );
		m_ReadyFlag = true;
	}
	
	public void Play( int scene_no )
	{
		// A scene of 0 only resumes playback; a nonzero scene rewinds the script and clears the
		// finished flag so Update runs again.
		if (scene_no != 0)
		{
		m_Tutorial_Progress = scene_no;
		m_TutorialStep = m_Tutorial_Progress;
		m_MessageDataMan.SetStartScene( m_TutorialStep );
		m_FinishFlag = false;
		}
		m_PlayFlag = true;
	}
	
	public void Finish()
	{
		// Drops the reference and resets every flag, so IsReady is false and Init is needed before
		// the next Play.
		m_MessageDataMan = null;
		
		m_TutorialStep = (int)eScene.NULL;
		m_TutorialTask = eTask.ADVANCE;
		
		m_ReadyFlag = false;
		m_PlayFlag = false;
		m_FinishFlag = false;
		
		m_AdvanceFlag = false;
		m_AppearMessage = -1;
		m_RequestOutputAdvanceFlag = false;
	}
	
	/// <summary>
	/// Requests made outside WAIT_OUTPUT are ignored, not queued.
	/// </summary>
	public void RequestOutputAdvance()
	{
		if( m_TutorialTask == eTask.WAIT_OUTPUT )
		{
			m_RequestOutputAdvanceFlag = true;
		}
	}
	
	public int GetTutorialStep()
	{
		return m_TutorialStep;
	}
	
	public bool IsReady()
	{
		return m_ReadyFlag;
	}
	
	public bool IsPlay()
	{
		return m_PlayFlag;
	}
	
	public bool IsFinish()
	{
		return m_FinishFlag;
	}
	
	public bool IsAdvance()
	{
		return m_AdvanceFlag;
	}
	
	public int GetAppearMessage()
	{
		return m_AppearMessage;
	}
	
	/// <summary>
	/// Returns -1 before Init; otherwise it asks the MessageDataMan directly, so unlike
	/// GetAppearMessage it is not cleared each frame.
	/// </summary>
	public int GetLastAppearMessage()
	{
		if( !IsReady() )
		{
			return -1;
		}
		
		return m_MessageDataMan.GetPushTextCount();
	}
	
	public bool IsPause()
	{
		if( !IsReady() )
		{
			return false;
		}
		
		return m_MessageDataMan.IsPause();
	}
	
	public int GetStepIndex()
	{
		return m_MessageDataMan.GetIndex();
	}
}
