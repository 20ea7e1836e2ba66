/*
 * Sets up a two-wrestler scene for viewing animations. Awake attaches a WrestlerController to each
 * wrestler, places the 3D camera and builds the menu data, then Update walks a chain of network
 * requests, moving one phase forward each time a response completes. OnGUI draws nothing until the
 * phase reaches END, because the skill lists are only filled in the last phase. Common and skill
 * picks play on both wrestlers, with the player attacking and the enemy defending. A performance
 * plays on the player alone, and Update returns the player to the grapple loop once it finishes.
 */
using UnityEngine;

public class AnimCheck : MonoBehaviour {
    [SerializeField] GameObject m_PlayerWrestler;       //!< 選手の村紋
    [SerializeField] GameObject m_EnemyWrestler;        //!< 相手選手の村紋
    BattleCamera		m_BattleCamera;						//!< バトル用カメラ

	private Vector2		m_ScrollViewPos;
	/// <summary>
	/// Skill ids in the same order as m_SkillNameList; both stay null until phaseSkillInfoWait
	/// fills them.
	/// </summary>
	private int[]		m_SkillIndexList;
	private string[]	m_SkillNameList;

	private Vector2		m_CommonScrollViewPos;
	private string[]	m_CommonNameList;

	private WrestlerController m_PlayerController;		//!< プレイヤー側がわのワレスラーコントロール
	private WrestlerController m_EnemyController;		//!< 敵側のワレスラーコントロール

    enum ePhase
    {
        LOGIN = 0,      //!< ロクイン
        LOGIN_WAIT,     //!< ログイン待ち
        USER_DATA_WAIT, //!< ユーザーデータ受け取り待ち
		SKILL_INFO_WAIT,//!< 技情報受けとり待ち
        END,            //!< 終わりー
    }
    ePhase m_Phase;     //!< 遷移フェーズ

	private enum eAnimMode
	{
		SELECT = 0,
		COMMON,
		SKILL,
		PERFOMANCE
	};

    /// アシメーション確認
    private eAnimMode m_AnimMode;

    private Rect[] m_SelectRect;

	// パフォーマンス
	private string[] m_PerformanceNameList;
	private Vector2 m_PerformanceScrollViewPos;
	/// <summary>
	/// Index of the performance last started, kept so Update can pass the same value to
	/// RemovePerformance when it ends.
	/// </summary>
	private int m_PerformancePlayNum;
	/// <summary>
	/// True from a performance click until Update sees that the player's performance has stopped.
	/// </summary>
	private bool m_PerformancePlay;

    void Awake()
    {
        gameObject.AddComponent<GlobalScriptManLoader>();

        // The component is added and then fetched, so the controller reference below is the one
        // just attached.
        m_PlayerWrestler.AddComponent<WrestlerController>();

        m_PlayerController = (m_PlayerWrestler.GetComponent(typeof(WrestlerController)) as WrestlerController);
        m_PlayerController.SetEditParts("cp010_000", false);
        // Both wrestlers start in the same grapple loop, with the player as attacker and the enemy
        // as defender.
        m_PlayerController.CommonPlay(BattleConst.eCommonAnim.GRAP_LOOP,BattleConst.eAction.ATTACK);



        m_EnemyWrestler.AddComponent<WrestlerController>();

        m_EnemyController = (m_EnemyWrestler.GetComponent(typeof(WrestlerController)) as WrestlerController);
        m_EnemyController.SetEditParts("cp011_000", false);
        m_EnemyController.CommonPlay(BattleConst.eCommonAnim.GRAP_LOOP,BattleConst.eAction.DEFENSE);

		Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
		// The camera sits at x = 6, 1.5 up, turned -90 degrees about y so it looks back along -x
		// toward the wrestlers.
		camera.gameObject.transform.position = new Vector3(6.0f,1.5f,0.0f);
		camera.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0.0f,-90.0f,0.0f));
		
		//カメラの準備
		gameObject.AddComponent<BattleCamera>();
		m_BattleCamera = gameObject.GetComponent<BattleCamera>();

		m_ScrollViewPos = Vector2.zero;

        m_AnimMode = eAnimMode.SELECT;

        m_SelectRect = new Rect[3];
        m_SelectRect[0] = MonoSingleton<GameScreenMan>.instance.ConvertAspect(new Rect( 330, 50, 300, 100));      // 共通
        m_SelectRect[1] = MonoSingleton<GameScreenMan>.instance.ConvertAspect(new Rect( 330, 160, 300, 100));     // 技
        m_SelectRect[2] = MonoSingleton<GameScreenMan>.instance.ConvertAspect(new Rect( 330, 270, 300, 100));     // パフォーマンス

		// Names come back in the enum's value order, and the common menu relies on that order to
		// turn a clicked row back into an enum value.
		m_CommonNameList = System.Enum.GetNames( typeof(BattleConst.eCommonAnim) );


		// パフォーマンス
		m_PerformanceNameList = new string[50] { "両手ガッツ","片手ガッツ","ロープ持ってうな垂れ","片足ついてうな垂れ","大の字","首かっ斬る",
												"終わりだ","右手上げ","何もしないでガン飛ばし","汎用その１","汎用その２","汎用その３",
												"汎用その４","汎用その５","汎用その６","汎用その７","汎用その８","進撃",
												"タイムスプリッター","串田その２","腰くね","ゼア（敬礼）","ボマイエ出す前の地団駄","イヤォ",
												"ロープを持ってのクネリ","羽広げポーズ","指差し、なんじゃこりゃ","来いよ！オラッ","アイアンフィンガーでガー唸る","レインメーカーポーズ",
												"逸材ポーズ","愛してます","エアギター", "両手広げ","打ち取ったり","片手目を開く",
												"コケシ頭を叩く", "デニーロ", "ビデオ見ろ", "ヤノ・トー・ルー", "元気玉", "ヒーローポーズ",
												"腕サポーター外し", "いっちゃうぞ", "ホー", "腕振り", "フォー", "金の雨が降るぞ",
												"マシンガン", "腕組" };

		m_PerformancePlayNum = 0;
		m_PerformancePlay = false;


		// ログイン情報
		MonoSingleton<UserData>.instance.UserId = "testuser_1";
        MonoSingleton<UserData>.instance.Password = "hoge";

	    // Login details are stored and saved here in Awake, before Update's first LOGIN phase
	    // sends the first request.
	    MonoSingleton<UserData>.instance.Save();

		m_Phase = ePhase.LOGIN;
    }

    void Update()
    {
        switch (m_Phase)
        {
            case ePhase.LOGIN:                  phaseLogin();break;             // サーバへログイン
            case ePhase.LOGIN_WAIT:             phaseLoginWait();break;         // ウェイト
            case ePhase.USER_DATA_WAIT:         phaseUserDataWait();break;      // ユーザーデータ受け取り待ち
			case ePhase.SKILL_INFO_WAIT:		phaseSkillInfoWait();break;		// 技情報受け取り待ち		
        }

		// This polls every frame whether a started performance is still running; once it stops,
		// the player goes back to the grapple loop and that performance is removed.
		if( m_PerformancePlay == true && m_PlayerController.IsPerformance() == false )
		{
			m_PerformancePlay = false;
			m_PlayerController.CommonPlay(BattleConst.eCommonAnim.GRAP_LOOP,BattleConst.eAction.ATTACK);
			m_PlayerController.RemovePerformance( (BattleConst.ePerformanceAnim)m_PerformancePlayNum );
		}
    }

    void OnGUI()
    {
        // m_SkillNameList is null until the skill phase finishes, so drawing earlier would fail in
        // skill mode.
        if (m_Phase != ePhase.END)
            return;     // まだデータ受け取りとか終わってないー

		if( m_AnimMode == eAnimMode.SELECT )
		{
	        
			if( GUI.Button(m_SelectRect[0], "共通アニメーション" ) )
	        {
				m_AnimMode = eAnimMode.COMMON;
	        }

	        if( GUI.Button(m_SelectRect[1], "技アニメーション") )
	        {
				m_AnimMode = eAnimMode.SKILL;
	        }
	        
			if( GUI.Button(m_SelectRect[2], "パフォーマンスアニメーション") )
	        {
				m_AnimMode = eAnimMode.PERFOMANCE;
	        }
        }
		else if( m_AnimMode == eAnimMode.COMMON )
		{
			m_CommonScrollViewPos = GUI.BeginScrollView(new Rect(750,30,220,400),m_CommonScrollViewPos,new Rect(750,0,0,m_CommonNameList.Length*25));
			// The selected index passed in is Length-2, so with no click the grid returns that
			// value, and only a click on a row changes it. Because it is not stored, the next
			// frame falls back to Length-2 again.
			int selectCommonNumberId = GUI.SelectionGrid(new Rect(750,0,200,m_CommonNameList.Length*25), m_CommonNameList.Length-2, m_CommonNameList, 1);
			GUI.EndScrollView();

			// Example with 10 names: no click returns 8, which plays nothing, and a click on row 3
			// returns 3, which plays. Rows 8 and 9 can never play, since they return a value that
			// is not below 8.
			if( selectCommonNumberId < m_CommonNameList.Length-2 )
			{
				// The row index is cast straight to the enum, so it matches only while the enum
				// values run 0, 1, 2 and so on.
				commonPlay((BattleConst.eCommonAnim)selectCommonNumberId, BattleConst.eCharaType.PLAYER);
			}
		}
		else if( m_AnimMode == eAnimMode.SKILL )
		{
			m_ScrollViewPos = GUI.BeginScrollView(new Rect(0,30,220,400),m_ScrollViewPos,new Rect(0,0,0,m_SkillNameList.Length*25));
			// Passing Length as the selection gives an out-of-range value with no click, so any
			// row that is clicked is reported once.
			int selectSkillIndex = GUI.SelectionGrid(new Rect(0,0,200,m_SkillNameList.Length*25), m_SkillNameList.Length, m_SkillNameList, 1);
			GUI.EndScrollView();

			if( selectSkillIndex != m_SkillNameList.Length )
			{
				//カメラの位置リセット
				MonoSingleton<GameCameraMan>.instance.CameraAnimationPosReset();
				Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
				// The camera's local transform is reset before BattleCamera plays the skill's
				// camera work from that start.
				camera.gameObject.transform.localPosition = Vector3.zero;
				camera.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,-90.0f,0.0f));

				m_BattleCamera.SkillPlay(m_SkillIndexList[selectSkillIndex], BattleConst.eCharaType.PLAYER );
				// The camera, the player and the enemy all receive the same skill id from
				// m_SkillIndexList.
				skillPlay(m_SkillIndexList[selectSkillIndex], BattleConst.eCharaType.PLAYER);
			}
		}
		else if( m_AnimMode == eAnimMode.PERFOMANCE )
		{
			// Each row is 25 units tall, so 50 performances make content 1250 high inside a
			// 400-high view, which scrolls.
			m_PerformanceScrollViewPos = GUI.BeginScrollView(new Rect(0,30,220,400),m_PerformanceScrollViewPos,new Rect(0,0,0,m_PerformanceNameList.Length*25));
			int selectPerformanceIndex = GUI.SelectionGrid(new Rect(0,0,200,m_PerformanceNameList.Length*25), m_PerformanceNameList.Length, m_PerformanceNameList, 1);
			GUI.EndScrollView();

			if( selectPerformanceIndex != m_PerformanceNameList.Length )
			{
				//プレイヤーの位置を変更
				m_PlayerController.transform.localPosition = new Vector3(-2.0f,0.0f,-2.0f);
				m_PlayerController.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,45.0f,0.0f));

				m_PerformancePlayNum = selectPerformanceIndex;
				// The row index is cast to the performance enum by position, so the hard-coded
				// name list must stay in the enum's order. SetPerformance is called before
				// PerformancePlay.
				m_PlayerController.SetPerformance( (BattleConst.ePerformanceAnim)selectPerformanceIndex );

				m_PlayerController.PerformancePlay();
    			m_PerformancePlay = true;

				// Only the player appears in a performance, so the enemy is hidden.
				m_EnemyController.SetVisible(false);
			}
		}
     }

    void phaseLogin()
    {

        MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0102);
        // Every phase sends its request once and then waits in the next phase, polling IsEnd each
        // frame.
        m_Phase = ePhase.LOGIN_WAIT;
    }

    void phaseLoginWait()
    {
        if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
            {
            MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0201);
            m_Phase = ePhase.USER_DATA_WAIT;
        }
    }

    void phaseUserDataWait()
    {
        if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
            {
            // The user data response is handed to UserData before the skill info request replaces
            // the pending result.
            MonoSingleton<UserData>.instance.SetNetBody( MonoSingleton<NetworkUtility>.instance.GetData() );

			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID1107);

			m_Phase = ePhase.SKILL_INFO_WAIT;
        }

    }

	void phaseSkillInfoWait()
	{
		if( MonoSingleton<NetworkUtility>.instance.IsEnd() )
		{
			MonoSingleton<SkillInfo>.instance.SetInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );
			// The list is sorted before the menu arrays are built, so menu order follows the
			// sorted order.
			MonoSingleton<SkillInfo>.instance.ListSort( SkillInfo.eSortType.ALL );

			m_SkillIndexList = new int[MonoSingleton<SkillInfo>.instance.GetListDataMax()];
			m_SkillNameList = new string[MonoSingleton<SkillInfo>.instance.GetListDataMax()];
			int num=0;
			for( int i=0;i<MonoSingleton<SkillInfo>.instance.GetListDataMax();i++ )
			{
				// A label reads as the position, then " : ", then the name, for example "0 : "
				// followed by the first skill's name.
				m_SkillNameList[num] = i + " : " + MonoSingleton<SkillInfo>.instance.GetListData(i).SkillName;
				m_SkillIndexList[num] = MonoSingleton<SkillInfo>.instance.GetListData(i).SkillId;
				num++;
				Debug.Log( MonoSingleton<SkillInfo>.instance.GetListData(i).SkillName );

				// Each skill's animation is registered on the attacker, the defender and the
				// camera, ready for later SkillPlay calls.
				m_PlayerController.AddSkillAnimation(MonoSingleton<SkillInfo>.instance.GetListData(i).SkillId,BattleConst.eAction.ATTACK);
				m_EnemyController.AddSkillAnimation(MonoSingleton<SkillInfo>.instance.GetListData(i).SkillId,BattleConst.eAction.DEFENSE);
				m_BattleCamera.AddSkillAnimation(MonoSingleton<SkillInfo>.instance.GetListData(i).SkillId);
			}

			m_Phase = ePhase.END;
		}
	}

	private void commonPlay(BattleConst.eCommonAnim anim,BattleConst.eCharaType type=BattleConst.eCharaType.PLAYER)
	{
		// Every caller in this class passes PLAYER. The other branch turns both wrestlers 180
		// degrees and swaps attacker and defender.
		if( type == BattleConst.eCharaType.PLAYER )
		{
			m_PlayerController.transform.localRotation = Quaternion.Euler(Vector3.zero);
			m_EnemyController.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			m_PlayerController.CommonPlay(anim,BattleConst.eAction.ATTACK);
			m_EnemyController.CommonPlay(anim,BattleConst.eAction.DEFENSE);
		}
		else
		{
			m_PlayerController.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,0.0f));
			m_EnemyController.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,0.0f));

			m_PlayerController.CommonPlay(anim,BattleConst.eAction.DEFENSE);
			m_EnemyController.CommonPlay(anim,BattleConst.eAction.ATTACK);
		}
	}

	private void skillPlay(int skillIndex,BattleConst.eCharaType type=BattleConst.eCharaType.PLAYER)
	{
		if( type == BattleConst.eCharaType.PLAYER )
		{
			m_PlayerController.transform.localRotation = Quaternion.Euler(Vector3.zero);
			m_EnemyController.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			// The value received here is a skill id taken from m_SkillIndexList.
			m_PlayerController.SkillPlay(skillIndex,BattleConst.eAction.ATTACK);
			m_EnemyController.SkillPlay(skillIndex,BattleConst.eAction.DEFENSE);
		}
		else
		{
			m_PlayerController.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,0.0f));
			m_EnemyController.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,0.0f));
			
			m_PlayerController.SkillPlay(skillIndex,BattleConst.eAction.DEFENSE);
			m_EnemyController.SkillPlay(skillIndex,BattleConst.eAction.ATTACK);
		}
	}
}
