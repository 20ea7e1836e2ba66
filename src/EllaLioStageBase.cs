using UnityEngine;

public class EllaLioStageBase : MonoBehaviour
{
	public enum eCondition
	{
		CHANGE_PROCESS,		// プロセスの移動
		INPUT_BUTTON,		// ボタン入力
		CHANGE_WRESTLER,	// レスラー変更

		MAX,
		NULL = -1
	}

	public enum eInput
	{
		FIGHT = 0,

		MAX,
		NULL = -1
	}


	public class ConnectData
	{
		public bool m_InputEnable;
		public int m_Process;
		public eCondition m_Condition;
		public eInput m_Input;
		public int m_SelectWrestlerID;

		public ConnectData()
		{
			Clear();
			m_Input = eInput.NULL;
			m_SelectWrestlerID = 0;
		}

		public void Clear()
		{
			m_InputEnable = false;
			m_Process = -1;
			m_Condition = eCondition.NULL;
		}
	}

	protected GameObject m_Gui;
	protected GameObject m_Btn;
	protected GameObject m_BG;
	protected ConnectData	m_Connect;

	private void Awake()
	{
		m_Connect = new ConnectData();
		m_Gui = new GameObject("GUI");
		m_Gui.transform.parent = this.transform;
		m_Btn = new GameObject("BTN");
		m_Btn.transform.parent = this.transform;
		m_BG = new GameObject("BG");
		m_BG.transform.parent = this.transform;
	}


	private void Update()
	{
	}

	public virtual void InitializeSeries(int seriesID, MenuServerDataMan.eNJSDifficulty difficulty, int clearCount, int firstSelect)
	{
	}

	public virtual bool UpdateInput(bool enable=true)
	{
		m_Connect.Clear();
		return false;
	}

	public ConnectData GetConnectData()
	{
		return m_Connect;
	}

	public virtual void Finish()
	{
	}

	public virtual void SetActiveObject( bool active )
	{
		this.gameObject.SetActive( active );
	}

	public virtual bool Open()
	{
		return true;
	}

	public virtual bool Close()
	{
		return true;
	}
}
