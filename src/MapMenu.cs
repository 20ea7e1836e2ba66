using UnityEngine;

/// <summary>
/// MapMenu シーン.
/// The game's own short host of the map scene, whose level script is not among the scripts: it runs
/// the map's tutorial steps (TutorialMan, MAP and, back from the first battle, MAP_2, after which the
/// main tutorial is over), then a tap chooses the player's stage and goes to its opponent select
/// (BossSelect), which goes on to the battle; the battle and BossSelect come back here. The other
/// scenes use s_SourceScene to say which scene they were entered from before loading it.
/// </summary>
public class MapMenu : MonoBehaviour
{
	public enum eNextScene
	{
		BATTLE = 0,
		ITEM,
		PARTS,
		GACHA,

		MAX,
		NULL = -1
	}

	public static eNextScene s_SourceScene = eNextScene.NULL;

	//*************************************************
	// private.
	//*************************************************
	private enum ePhase
	{
		TUTORIAL = 0,		// チュートリアル.
		MAIN,				// メイン(ステージ選択).
		FADE_OUT,			// フェードアウト.
		NEXT_LEVEL,			// 次のシーンへ.

		MAX,
		NULL = -1
	}

	[SerializeField]
	private GameObject m_TutorialManPrefab = null;		// チュートリアルマネージャプレハブ.

	private TutorialMan	m_TutorialMan	= null;
	private ePhase		m_Phase			= ePhase.NULL;
	private ePhase		m_NextPhase		= ePhase.NULL;
	private bool		m_InitPhase		= false;

	/// <summary>
	/// 開始.
	/// </summary>
	void Start()
	{
		// チュートリアル(1回目のマップと、最初の試合のあとの2回目).
		TutorialMan.eScene tScene = TutorialMan.eScene.MAP;
		if( TutorialMan.IsEnableTutorial(tScene) ){
			GameObject tObject = Instantiate(m_TutorialManPrefab) as GameObject;
			m_TutorialMan = tObject.GetComponent<TutorialMan>();
			m_TutorialMan.transform.parent = this.transform;
			m_TutorialMan.Init(tScene);
		}

		if( m_TutorialMan == null || !m_TutorialMan.IsReady() ){
			ChangePhase( ePhase.MAIN );
		}else{
			ChangePhase( ePhase.TUTORIAL );
		}
	}

	/// <summary>
	/// 毎フレーム.
	/// </summary>
	void Update()
	{
		switch( m_Phase ){
		case ePhase.TUTORIAL:		phaseTutorial();	break;
		case ePhase.MAIN:			phaseMain();		break;
		case ePhase.FADE_OUT:		if( MonoSingleton<FadeScreen>.instance.FadeOut() ){ ChangePhase( m_NextPhase ); }	break;
		case ePhase.NEXT_LEVEL:		phaseNextLevel();	break;
		}
	}

	/// <summary>
	/// チュートリアル: タップで進み、終わったらステップを保存. MAP_2 を過ぎたらチュートリアル終了
	/// (TutorialMan.AnalyzeTutorialFlag と同じ条件).
	/// </summary>
	void phaseTutorial()
	{
		if( !m_InitPhase ){
			// チュートリアル開始.
			m_TutorialMan.Play();
			m_InitPhase = true;
			return;
		}
		if( m_TutorialMan.IsFinish() ){
			MonoSingleton<UserData>.instance.Tutorial = MonoSingleton<UserData>.instance.TutorialStep > (int)TutorialMan.eType.MAP_2;
			MonoSingleton<UserData>.instance.Save();
			ChangePhase( ePhase.MAIN );
		}
	}

	/// <summary>
	/// メイン: タップでステージのボス選択へ.
	/// </summary>
	void phaseMain()
	{
		if( Input.GetMouseButtonDown(0) ){
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
			ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
		}
	}

	/// <summary>
	/// 次のシーンへ: プレイヤーのステージのボス戦(シングル).
	/// </summary>
	void phaseNextLevel()
	{
		SetStageBossFight();
		MonoSingleton<GameDataMan>.instance.CacheClear();
		Application.LoadLevel("BossSelect");
	}

	/// <summary>
	/// ボス選択の設定: プレイヤーのステージのボス戦(シングル).
	/// </summary>
	public static void SetStageBossFight()
	{
		UserData user = MonoSingleton<UserData>.instance;
		user.NowStageNumber		= user.StageNumber;
		user.FightMode			= BattleConst.eFightMode.BOSS;
		user.NetworkMatch_Mode	= 0;
	}

	/// <summary>
	/// フェーズ変更.
	/// </summary>
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		m_Phase		= phase;
		m_NextPhase	= next;
		m_InitPhase	= false;
	}
}
