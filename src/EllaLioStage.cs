/*
 * Runs the stage screen as a phase machine that Update advances each frame. It first asks
 * MenuServerDataMan for four data sets one after another, works out the stage and difficulty after
 * the first reply, and sends that stage's ID with the later requests. It then opens either the
 * reward window, when an achievement can be collected, or the road, where the player picks an
 * opponent. Leaving the road loads MainMenu; FIGHT writes the stage, difficulty and opponent into
 * UserData and loads Battle.
 */
using UnityEngine;

/// <summary>
/// EllaLioStage シーン.
/// Its level script is not among the scripts; this is the small host its callers imply: the header,
/// the stage's road (EllaLioStageRoadTo) and its reward window (WindowEllaLioStageReward), the stage
/// read through MenuServerDataMan, and Battle loaded with the chosen wrestler. The other scenes use
/// s_SourceScene to say which scene they were entered from before loading it.
/// </summary>
public class EllaLioStage : MonoBehaviour
{
	public enum eNextScene
	{
		ITEM = 0,
		PARTS,
		GACHA,

		MAX,
		NULL = -1
	}

	/// <summary>
	/// Static, so it outlives scene loads; Start resets it to NULL each time this scene opens.
	/// </summary>
	public static eNextScene s_SourceScene = eNextScene.NULL;

	/// <summary>
	/// NEXT has no case in Update, so after a scene load has started, no further input or requests
	/// are handled.
	/// </summary>
	private enum ePhase
	{
		COMMUNICATION = 0,
		REWARD,
		SELECT,
		NEXT,
	}

	[SerializeField] private GameObject m_MainMenuInterfacePrefab = null;
	[SerializeField] private GameObject m_EllaLioStageRoadToPrefab = null;
	[SerializeField] private GameObject m_WindowEllaLioStageRewardPrefab = null;

	private MainMenuInterface m_MainMenuGUI = null;
	private EllaLioStageRoadTo m_Road = null;
	private WindowEllaLioStageReward m_Reward = null;
	private ePhase m_Phase = ePhase.COMMUNICATION;
	/// <summary>
	/// Index of the next data kind to request; it counts 0 to 4, and 4 means all four have arrived.
	/// </summary>
	private int m_LoadDataNum = 0;
	/// <summary>
	/// True once a request has been accepted; if Request returns false, the same kind is tried
	/// again next frame.
	/// </summary>
	private bool m_Requested = false;
	private MenuServerDataMan.EllaLioStageParam m_Stage = null;
	private int m_Difficulty = 0;
	private int m_SelectWrestlerID = 0;
	/// <summary>
	/// True while an achievement collection is waiting for the server, which blocks reward input.
	/// </summary>
	private bool m_Fetching = false;

	void Start()
	{
		// Runs first because every phase reads the manager through GetComponent.
		MenuServerDataMan.AddComponent();
		s_SourceScene = eNextScene.NULL;

		//	メインメニューインターフェース.
		m_MainMenuGUI = MenuCommon.CreateMainMenuInterface(m_MainMenuInterfacePrefab);

		// Object.Instantiate returns Object, so the copy is cast to GameObject before its
		// component is read.
		m_Road = ((GameObject)Object.Instantiate(m_EllaLioStageRoadToPrefab)).GetComponent<EllaLioStageRoadTo>();
		m_Road.Init();
		m_Reward = ((GameObject)Object.Instantiate(m_WindowEllaLioStageRewardPrefab)).GetComponent<WindowEllaLioStageReward>();
		m_Reward.Initialize();

		//	レベルアップ率(ロードの表示).
		BattleConst.Set_EnemyLevel_ExtraStage();
	}

	void Update()
	{
		switch( m_Phase )
		{
		case ePhase.COMMUNICATION:	phaseCommunication();	break;
		case ePhase.REWARD:			phaseReward();			break;
		case ePhase.SELECT:			phaseSelect();			break;
		}
	}

	//	ステージ、レスラー、クリア状況、達成報酬を順に取得する.
	void phaseCommunication()
	{
		MenuServerDataMan man = MenuServerDataMan.GetComponent();
		if( !m_Requested )
		{
			MenuServerDataMan.eKind[] kind =
			{
				MenuServerDataMan.eKind.RECEIVE_ELLALIO_STAGE,
				MenuServerDataMan.eKind.RECEIVE_ELLALIO_STAGE_WRESTLER,
				MenuServerDataMan.eKind.RECEIVE_ELLALIO_STAGE_WRESTLER_CLEAR,
				MenuServerDataMan.eKind.RECEIVE_ELLALIO_STAGE_ACHIEVEMENT,
			};
			// The first request goes out with ID 0 because the stage is not known yet. The
			// difficulty is sent one higher, so index 0 goes out as 1.
			int id = (m_Stage != null) ? m_Stage.m_ID : 0;
			m_Requested = man.Request(kind[m_LoadDataNum], id, m_Difficulty + 1);
			return;
		}
		if( !man.IsComplete() )
		{
			return;
		}
		m_Requested = false;
		// Advances only after IsComplete, so the four kinds are requested strictly one at a time.
		m_LoadDataNum++;
		// Right after the first kind arrives, the stage is resolved, so the three later requests
		// carry its ID.
		if( m_LoadDataNum == 1 )
		{
			//	選んだステージ、無ければ最初の大会の最新年代.
			UserData user = MonoSingleton<UserData>.instance;
			m_Stage = man.GetEllaLioStageData(user.EllaLioStageID);
			if( m_Stage == null )
			{
				MenuServerDataMan.EllaLioStageTournamentParam tournament = man.GetEllaLioStageTournamentData();
				// With no saved stage, falls back to the first tournament entry and its latest
				// year.
				m_Stage = man.GetEllaLioStageData(tournament.m_TournamentName[0], tournament.m_LatestYear[0]);
			}
			m_Difficulty = user.EllaLioStageDifficulty;
		}
		if( m_LoadDataNum < 4 )
		{
			return;
		}
		man.ClearContinueFlag();

		// Clear counts and progress are stored per difficulty and indexed by the saved difficulty.
		int clearCount = m_Stage.m_StageClearCount[m_Difficulty];
		int progress = m_Stage.m_StageProgress[m_Difficulty];
		m_Road.InitializeSeries(m_Stage.m_ID, (MenuServerDataMan.eNJSDifficulty)m_Difficulty, clearCount, progress);
		// When progress has reached the number of squares, no square opponent is picked and the
		// previous selection stays.
		if( progress < man.GetEllaLioStageWrestlerSquareDataMax() )
		{
			m_SelectWrestlerID = man.GetEllaLioStageWrestlerDataForSquareIndex(progress).m_ID;
		}
		m_Reward.InitializeSeries(m_Stage.m_ID);

		//	受け取れる達成報酬があれば先に報酬ウィンドウ.
		if( m_Stage.m_ReceivableFlag )
		{
			m_Reward.Open();
			m_Phase = ePhase.REWARD;
		}
		else
		{
			m_Road.Open();
			m_Phase = ePhase.SELECT;
		}
	}

	//	報酬ウィンドウ: 受け取った報酬をサーバーから得る、戻るでロードへ.
	void phaseReward()
	{
		MenuServerDataMan man = MenuServerDataMan.GetComponent();
		// Once the collection reply arrives, the continue flag is cleared and input is allowed
		// again.
		if( m_Fetching && man.IsComplete() )
		{
			man.ClearContinueFlag();
			m_Fetching = false;
		}
		bool input = !m_Fetching;
		// If the header handles this frame's input, it is not also passed to the reward window.
		input &= m_MainMenuGUI.UpdateInput(input) ? false : true;
		if( m_MainMenuGUI.GetConnectData().m_Condition == MainMenuInterface.eCondition.BACK_SCENE )
		{
			m_Reward.Close();
			m_Road.Open();
			m_Phase = ePhase.SELECT;
			return;
		}
		m_Reward.UpdateInput(input);
		WindowEllaLioStageReward.ConnectData data = m_Reward.GetConnectData();
		if( data.m_Condition == WindowEllaLioStageReward.eCondition.GET_ACHIEVEMENT )
		{
			// A refused request leaves m_Fetching false, so the window keeps taking input and the
			// player can try again.
			m_Fetching = man.Request(MenuServerDataMan.eKind.TRANSMIT_GET_ELLALIO_STAGE_ACHIEVEMENT, data.m_SelectAchievementID);
		}
	}

	//	ロード: レスラーを選んでFIGHT、戻るでメインメニューへ.
	void phaseSelect()
	{
		bool input = m_MainMenuGUI.UpdateInput(true) ? false : true;
		if( m_MainMenuGUI.GetConnectData().m_Condition == MainMenuInterface.eCondition.BACK_SCENE )
		{
			m_Phase = ePhase.NEXT;
			// The phase changes to NEXT before loading, so later frames in this scene do nothing.
			Application.LoadLevel("MainMenu");
			return;
		}
		m_Road.UpdateInput(input);
		EllaLioStageBase.ConnectData data = m_Road.GetConnectData();
		if( data.m_Condition == EllaLioStageBase.eCondition.CHANGE_WRESTLER )
		{
			// Changing the wrestler only records the choice; nothing is sent to the server.
			m_SelectWrestlerID = data.m_SelectWrestlerID;
		}
		else if( data.m_Condition == EllaLioStageBase.eCondition.INPUT_BUTTON && data.m_Input == EllaLioStageBase.eInput.FIGHT )
		{
			Fight();
		}
	}

	//	選んだレスラー(全マスクリア後はボス)で試合へ.
	void Fight()
	{
		MenuServerDataMan man = MenuServerDataMan.GetComponent();
		UserData user = MonoSingleton<UserData>.instance;
		bool boss = man.IsEllaLioStageAllClearFlag();
		// Once every square is cleared, the boss is fought and the road selection is ignored.
		MenuServerDataMan.EllaLioStageWrestlerParam w = boss ? man.GetEllaLioStageWrestlerDataForBossFlag(1) : man.GetEllaLioStageWrestlerData(m_SelectWrestlerID);

		user.FightMode = boss ? BattleConst.eFightMode.ELLALIO_STAGE_BOSS : BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD;
		user.EllaLioStageID = m_Stage.m_ID;
		user.EllaLioStageDifficulty = m_Difficulty;
		user.EllaLioStageWrestlerID = w.m_ID;
		user.LastEllaLioStageID = m_Stage.m_ID;
		user.LastEllaLioStageDifficulty = m_Difficulty;
		// The Last values keep the stage, difficulty and clear count as they were when the fight
		// started.
		user.LastEllaLioStageClearCount = m_Stage.m_StageClearCount[m_Difficulty];

		WrestlerInfoData info = new WrestlerInfoData();
		info.TeamName = w.m_Serif;
		info.Id = w.m_ID;
		info.FileId = w.m_FileID;
		info.SubId = w.m_SubID;
		info.Name = w.m_Name;
		info.Level = w.m_Level;
		info.Appeal = w.m_Performance;
		info.Style = w.m_Style;
		info.Stamina = w.m_Stamina;
		// The skill and extra-count arrays must have at least three entries, or these reads throw.
		info.SkillId_1 = w.m_SkillID[0];
		info.SkillId_2 = w.m_SkillID[1];
		info.SkillId_3 = w.m_SkillID[2];
		info.AddSkillCnt_1 = w.m_AddSkillCount[0];
		info.AddSkillCnt_2 = w.m_AddSkillCount[1];
		info.AddSkillCnt_3 = w.m_AddSkillCount[2];
		info.TotalDamage = w.m_TotalDamage;
		info.Boss = w.m_BossFlag;
		info.CryNumber = w.m_Voice;
		info.GatsuPoint = w.m_Guts;
		user.EllaLioStageWrestlerData = info;

		// NEXT stops Update from running another phase while Battle loads.
		m_Phase = ePhase.NEXT;
		Application.LoadLevel("Battle");
	}
}
