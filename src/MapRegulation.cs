using UnityEngine;

/// <summary>
/// MapRegulation シーン.
/// Its level script is not among the scripts; this is the small host its callers imply for the
/// regulation battles' rewards: the header and the reward window (WindowRegulationReward) listing
/// the open event's rewards read through MenuServerDataMan. The other scenes use s_SourceScene to
/// say which scene they were entered from before loading it.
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
	private bool m_Received = false;

	void Start()
	{
		MenuServerDataMan.AddComponent();
		s_SourceScene = eNextScene.NULL;

		//	メインメニューインターフェース.
		m_MainMenuGUI = MenuCommon.CreateMainMenuInterface(m_MainMenuInterfacePrefab);

		m_Reward = ((GameObject)Object.Instantiate(m_WindowRegulationRewardPrefab)).GetComponent<WindowRegulationReward>();

		//	開催中のイベントのポイントと報酬.
		MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.RECEIVE_SERIES_EVENT_POINT, MonoSingleton<RegulationBattleInfo>.instance.GetOpenSeriesEventID());
	}

	void Update()
	{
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
