/*
 * Tracks the mouse every frame and records in a single ConnectData instance the chosen sort unit
 * and the held state of the left and right arrows; GetConnectData returns that same instance, not
 * a copy.
 */
using UnityEngine;

public class UnitSort : MonoBehaviour {
	public class ConnectData{
		public int m_SortUnit;
		public bool m_Decision;
		public bool m_ArrowLeft;
		public bool m_ArrowRight;

		public ConnectData(){
			m_SortUnit = 0;
			m_Decision = false;
		}
	};

	Vector3 nowPos;
	Vector3 clickPos;
	ConnectData m_Connect;

	// Use this for initialization
	void Start () {
		nowPos = Vector3.zero;
		clickPos = Vector3.zero;
		this.m_Connect = new ConnectData ();
	}
	
	// Update is called once per frame
	void Update () {
		this.nowPos = Input.mousePosition;

		if(Input.GetMouseButtonDown(0))
		{
			this.clickPos = Input.mousePosition;
		}
	}

	public void PartsSortUnit(int unit)
	{
		// A pick counts only if the mouse moved under 20 pixels horizontally since the last press,
		// so a press at x=100 with the mouse now at 115 is accepted but at 125 it is treated as a
		// drag and ignored.
		if(Mathf.Abs (this.clickPos.x - this.nowPos.x) < 20.0f)
		{
			m_Connect.m_SortUnit = unit;
			m_Connect.m_Decision = true;
		}
	}

	public void ArrowLeftDown()
	{
		m_Connect.m_ArrowLeft = true;		
	}

	public void ArrowRightDown()
	{
		m_Connect.m_ArrowRight = true;
	}

	public void ArrowLeftUp()
	{
		m_Connect.m_ArrowLeft = false;
	}

	public void ArrowRightUp()
	{
		m_Connect.m_ArrowRight = false;
	}

	public ConnectData GetConnectData()
	{
		return m_Connect;
	}
}
