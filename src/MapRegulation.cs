using UnityEngine;

/// <summary>
/// MapRegulation シーン.
/// Its level script is not among the scripts; this is the small host its callers imply for the
/// regulation battles' rewards: the header and the reward window (WindowRegulationReward) listing
/// the open event's rewards read through MenuServerDataMan, once the header's users/main_menu has
/// said which event is open. The other scenes use s_SourceScene to say which scene they were
/// entered from before loading it.
/// </summary>
public class MapRegulation : MonoBehaviour
{
	public enum eNextScene
	{
		MAIN_MENU = 0,
		BATTLE,
		ITEM,
		PARTS,
		RANKING,

		MAX,
		NULL = -1
	}

	public static eNextScene s_SourceScene = eNextScene.NULL;

	[SerializeField] private GameObject m_MainMenuInterfacePrefab = null;
	[SerializeField] private GameObject m_WindowRegulationRewardPrefab = null;

	private MainMenuInterface m_MainMenuGUI = null;
	private WindowRegulationReward m_Reward = null;
	private bool m_MainMenuUpdate = false;
	private bool m_Requested = false;
	private bool m_Received = false;

	void Start()
	{
		MenuServerDataMan.AddComponent();
		s_SourceScene = eNextScene.NULL;

		//	メインメニューインターフェース.
		m_MainMenuGUI = MenuCommon.CreateMainMenuInterface(m_MainMenuInterfacePrefab);

		m_Reward = ((GameObject)Object.Instantiate(m_WindowRegulationRewardPrefab)).GetComponent<WindowRegulationReward>();
	}

	void Update()
	{
		//	開催中のイベントはヘッダーの通信(users/main_menu)で決まる: その後にポイントと報酬.
		if( !m_Requested )
		{
			if( !m_MainMenuUpdate )
			{
				m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);
				m_MainMenuUpdate = m_MainMenuGUI.IsCommunicationMainMenu();
				return;
			}
			if( m_MainMenuGUI.IsCommunicationMainMenu() )
			{
				return;
			}
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.RECEIVE_SERIES_EVENT_POINT, MonoSingleton<RegulationBattleInfo>.instance.GetOpenSeriesEventID());
			m_Requested = true;
			return;
		}
		if( !m_Received )
		{
			if( !MenuServerDataMan.GetComponent().IsComplete() )
			{
				return;
			}
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			m_Reward.Init(WindowRegulationReward.eType.REGULATION);
			m_Received = true;
		}

		bool input = m_MainMenuGUI.UpdateInput(true) ? false : true;
		if( m_MainMenuGUI.GetConnectData().m_Condition == MainMenuInterface.eCondition.BACK_SCENE )
		{
			Application.LoadLevel("MainMenu");
			return;
		}
		m_Reward.UpdateInput(input);
		if( m_Reward.GetConnectData().m_Condition == WindowRegulationReward.eCondition.BACK_SCENE )
		{
			m_Reward.Close();
		}
	}
}
