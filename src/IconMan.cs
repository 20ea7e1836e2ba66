using UnityEngine;

/// <summary>
/// アイコンマネージャクラス
/// </summary>
public class IconMan : MonoSingleton<IconMan>
{
	public enum eKind
	{
		COMMUNICATION,	// 交信中アイコン
		
		MAX,

		NULL = -1,
	};

	[SerializeField]
	private GameObject[] m_IconPrefab = new GameObject[(int)eKind.MAX];
	private GameObject[] m_ObjectIcon;	// 配下の各アイコン管理オブジェクト.

	private IconCommunication m_IconCommunication;

	private bool[] m_EnableFlag;

	/// <summary>
	/// Init this instance.
	/// </summary>
	public override void Init()
	{
		m_EnableFlag = new bool[(int)eKind.MAX];
		for(int i = 0; i < (int)eKind.MAX; ++i)
		{
			m_EnableFlag[i] = false;
		}

		m_ObjectIcon = new GameObject[(int)eKind.MAX];
		for(int i = 0; i < (int)eKind.MAX; ++i)
		{
			// Each prefab slot must be assigned, or Instantiate receives null. Instances are
			// parented under this manager.
			m_ObjectIcon[i] = (GameObject)GameObject.Instantiate(m_IconPrefab[i]);
			m_ObjectIcon[i].transform.parent = this.transform;
		}

		// Assumes the communication prefab carries an IconCommunication component.
		m_IconCommunication = m_ObjectIcon[(int)eKind.COMMUNICATION].GetComponent<IconCommunication>();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
	}

	/// <summary>
	/// Sets the specified kind.
	/// </summary>
	/// <returns><c>true</c>, if kind was set, <c>false</c> otherwise.</returns>
	/// <param name="kind">Kind.</param>
	/// <param name="offsetX">Offset x.</param>
	/// <param name="offsetY">Offset y.</param>
	public bool Set(eKind kind, float offsetX=0.0f, float offsetY=0.0f)
	{
		// Stops the same kind from being started twice. Reset must run before Set will succeed
		// again.
		if(m_EnableFlag[(int)kind])
		{
			return false;
		}

		switch(kind)
		{
		case eKind.COMMUNICATION:
			m_IconCommunication.Play();
			Vector2 pos = new Vector2(offsetX, offsetY);
			m_IconCommunication.SetOffsetPos(pos);
			break;
		default:
			break;
		}

		// The flag is set even for kinds with no case, so Reset has to be called for those too.
		m_EnableFlag[(int)kind] = true;
		return true;
	}

	/// <summary>
	/// Reset the specified kind.
	/// </summary>
	/// <returns><c>true</c>, if was reseted, <c>false</c> otherwise.</returns>
	/// <param name="kind">Kind.</param>
	public bool Reset(eKind kind)
	{
		if(m_EnableFlag[(int)kind] == false)
		{
			return false;
		}

		switch(kind)
		{
		case eKind.COMMUNICATION:
			m_IconCommunication.Stop();
			break;
		default:
			break;
		}

		m_EnableFlag[(int)kind] = false;
		return true;
	}

	/// <summary>
	/// Sets the position of the offset.
	/// </summary>
	/// <returns><c>true</c>, if offset position was set, <c>false</c> otherwise.</returns>
	/// <param name="kind">Kind.</param>
	/// <param name="offset">Offset.</param>
	public bool SetOffsetPos(eKind kind, Vector2 offset)
	{
		// Returns false for a kind that is not shown, so no position change reaches a stopped
		// icon.
		if(m_EnableFlag[(int)kind] == false)
		{
			return false;
		}
		
		switch(kind)
		{
		case eKind.COMMUNICATION:
			m_IconCommunication.SetOffsetPos(offset);
			break;
		default:
			break;
		}

		return true;
	}

	/// <summary>
	/// Finish this instance.
	/// </summary>
	public void Finish()
	{ }
}
