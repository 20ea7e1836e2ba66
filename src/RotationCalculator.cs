/*
 * Lays out a list of items along one axis as a looping strip and tracks when their order on screen
 * changes. Callers add items with AddList, which keeps a running total length, set a scroll amount
 * with SetRotationH or SetRotationV, then call Update each frame. UpdateRotation places every item
 * around the top offset, moves items past the strip's midpoint to the far side of item 0, and
 * flags which ones overlap the visible area. CheckRotationOffset sorts item indices by position,
 * and IsRotation reports whether that order differs from the previous Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class RotationCalculator {
	public enum eDir : int {
		HORIZON,
		VERTICAL,
		MAX
	}

	public class ControlData {
		public GameObject m_Object;
		public Vector2 m_Size;
		public Vector2 m_Offset;
		public bool m_Visible;
		/// <summary>
		/// Cleared by the forward pass of Update for items whose centre is at or past half the
		/// total, which tells the backward pass to place them; every item ends the pass with it
		/// set.
		/// </summary>
		public bool m_Used;
	}

	private const int ARRAY_DATA_NUM = 16;

	private List<ControlData> m_ControlDataList;
	private eDir m_Dir;
	/// <summary>
	/// Half-extents, not full size: an item is visible when any part of it lies between minus and
	/// plus this value, and scrolling needs a total of at least twice it.
	/// </summary>
	private Vector2 m_VisibleAreaSize;
	private Vector2 m_TopOffset;
	private Vector2 m_SpaceSize;
	private Vector2 m_Rotation;
	/// <summary>
	/// Main axis: full item sizes plus one spacing between each neighbouring pair. Other axis: the
	/// largest item size.
	/// </summary>
	private Vector2 m_ControlDataTotalSize;
	/// <summary>
	/// Its length always stays greater than the item count. After an Update, slots past the item
	/// count hold 0 rather than -1.
	/// </summary>
	private int[] m_RotateIndexArray;
	private int[] m_PrevRotateIndexArray;
	private bool m_RotationFlag;

	public RotationCalculator() {
		m_ControlDataList = new List<ControlData>();
		m_Dir = eDir.HORIZON;
		m_VisibleAreaSize = new Vector2(480f, 320f);
		m_TopOffset = Vector2.zero;
		m_SpaceSize = Vector2.zero;
		m_Rotation = Vector2.zero;
		m_ControlDataTotalSize = Vector2.zero;
		m_RotateIndexArray = new int[ARRAY_DATA_NUM];
		m_PrevRotateIndexArray = new int[ARRAY_DATA_NUM];
		m_RotationFlag = false;

		for (int i = 0; i < ARRAY_DATA_NUM; i++) {
			m_RotateIndexArray[i] = -1;
			m_PrevRotateIndexArray[i] = -1;
		}
	}

	~RotationCalculator() {
		Release();
	}

	public void Update() {
		UpdateRotation();
	}

	public void InitParam(eDir dir, Vector2 size, Vector2 offset, Vector2 space) {
		m_Dir = dir;
		m_VisibleAreaSize = size;
		m_TopOffset = offset;
		m_SpaceSize = space;
	}

	/// <summary>
	/// Returns the new count, one more than the new item's index. Three horizontal items of width
	/// 100 with spacing 10 grow the total to 100, 210 and then 320.
	/// </summary>
	public int AddList(Vector2 size, GameObject obj = null) {
		ControlData control = new ControlData();

		control.m_Object = obj;
		control.m_Size = new Vector2(size.x * 0.5f, size.y * 0.5f);
		control.m_Offset = Vector2.zero;
		control.m_Visible = false;
		control.m_Used = false;
		m_ControlDataList.Add(control);

		if (m_Dir == eDir.HORIZON) {
			m_ControlDataTotalSize.x += size.x;
			m_ControlDataTotalSize.y = (m_ControlDataTotalSize.y < size.y) ? size.y : m_ControlDataTotalSize.y;

			m_ControlDataTotalSize.x += (m_ControlDataList.Count == 1) ? 0f : m_SpaceSize.x;
		}
		else if (m_Dir == eDir.VERTICAL) {
			m_ControlDataTotalSize.x = (m_ControlDataTotalSize.x < size.x) ? size.x : m_ControlDataTotalSize.x;
			m_ControlDataTotalSize.y += size.y;

			m_ControlDataTotalSize.y += (m_ControlDataList.Count == 1) ? 0f : m_SpaceSize.y;
		}

		// Growing as soon as the count reaches the length keeps both arrays longer than the list,
		// so CheckRotationOffset has a slot for every item. The 16th add grows them from 16 to 32
		// and fills the new slots with -1.
		if (m_ControlDataList.Count >= m_RotateIndexArray.Length) {
			int newSize = m_RotateIndexArray.Length + ARRAY_DATA_NUM;
			int[] tempRotIdx = new int[newSize];
			int[] tempPrevRotIdx = new int[newSize];

			for (int i = 0; i < m_RotateIndexArray.Length; i++) {
				tempRotIdx[i] = m_RotateIndexArray[i];
				tempPrevRotIdx[i] = m_PrevRotateIndexArray[i];
			}

			for (int i = m_RotateIndexArray.Length; i < newSize; i++) {
				tempRotIdx[i] = -1;
				tempPrevRotIdx[i] = -1;
			}

			m_RotateIndexArray = tempRotIdx;
			m_PrevRotateIndexArray = tempPrevRotIdx;
		}

		return m_ControlDataList.Count;
	}

	public void SetListData(int index, Vector2 size, GameObject obj = null) {
		ControlData control = GetData(index);
		if (control == null) {
			return;
		}

		// The stored half-size is doubled to get the old full size. Only the main-axis total
		// changes, so a width of 100 replaced by 140 adds 40.
		Vector2 beforeSize = control.m_Size * 2f;

		control.m_Object = obj;
		control.m_Size = new Vector2(size.x * 0.5f, size.y * 0.5f);

		if (m_Dir == eDir.HORIZON) {
			m_ControlDataTotalSize.x -= beforeSize.x;
			m_ControlDataTotalSize.x += size.x;
		}
		else if (m_Dir == eDir.VERTICAL) {
			m_ControlDataTotalSize.y -= beforeSize.y;
			m_ControlDataTotalSize.y += size.y;
		}
	}

	public void ClearList() {
		m_ControlDataList.Clear();
		m_ControlDataTotalSize = Vector2.zero;
	}

	public void Release() {
		m_ControlDataList = null; 
	}

	public void SetRotationH(float rot) {
		m_Rotation.x = rot;

		// Wraps the rotation into [-total/2, total/2]. With a total of 320, an input of 500
		// becomes 180. A total of zero leaves the rotation as given, but a negative total would
		// never leave the first loop.
		if (m_ControlDataTotalSize.x == 0f) {
			return;
		}
		while (m_Rotation.x < m_ControlDataTotalSize.x * -0.5f) {
			m_Rotation.x += m_ControlDataTotalSize.x;
		}

		while (m_Rotation.x > m_ControlDataTotalSize.x * 0.5f) {
			m_Rotation.x -= m_ControlDataTotalSize.x;
		}
	}

	public void SetRotationV(float rot) {
		m_Rotation.y = rot;

		if (m_ControlDataTotalSize.y == 0f) {
			return;
		}
		while (m_Rotation.y < m_ControlDataTotalSize.y * -0.5f) {
			m_Rotation.y += m_ControlDataTotalSize.y;
		}

		while (m_Rotation.y > m_ControlDataTotalSize.y * 0.5f) {
			m_Rotation.y -= m_ControlDataTotalSize.y;
		}
	}

	public int GetListCount() {
		return m_ControlDataList.Count;
	}

	public ControlData GetData(int index) {
		if (index < 0 || m_ControlDataList.Count <= index) {
			Debug.Log("Disable target rotation index[" + index + "] max[" + m_ControlDataList.Count + "]");
			return null;
		}

		return m_ControlDataList[index];
	}

	public float GetTotalSizeH() {
		return m_ControlDataTotalSize.x;
	}

	public float GetTotalSizeV() {
		return m_ControlDataTotalSize.y;
	}

	public bool IsRotation() {
		return m_RotationFlag;
	}

	private void UpdateRotation() {
		m_RotationFlag = false;
		if (m_ControlDataList.Count == 0) {
			return;
		}

		// Moving the current order into the previous array and resetting it to -1 happens before
		// placing, so the check at the end compares this pass against the last one.
		Vector2 rot = m_Rotation;
		for (int i = 0; i < m_RotateIndexArray.Length; i++) {
			m_PrevRotateIndexArray[i] = m_RotateIndexArray[i];
			m_RotateIndexArray[i] = -1;
		}

		if (m_Dir == eDir.HORIZON) {
			// A strip shorter than the visible width ignores the rotation and stays fixed around
			// the top offset. With an even count, it also starts back by half of the first item.
			if (!IsOverDataSizeThanVisibleH()) {
				rot.x = 0f;
			}

			Vector2 pos = m_TopOffset + rot;
			if (!IsOverDataSizeThanVisibleH() && m_ControlDataList.Count % 2 == 0) {
				pos.x -= m_ControlDataList[0].m_Size.x * 1f;
			}
			pos.y = 0f;

			// Item 0 is centred at the start, and each later item follows after one spacing. With
			// three items of width 100, spacing 10, a total of 320 and no offset, the centres are
			// 0, 110 and 220. Since 220 is not below 160, the third item is left for the backward
			// pass.
			for (int i = 0; i < m_ControlDataList.Count; i++) {
				ControlData control = m_ControlDataList[i];
				if (i != 0) {
					pos.x += m_SpaceSize.x;
					pos.x += control.m_Size.x;
				}

				control.m_Offset = pos;
				control.m_Visible = IsVisibleDataH(pos, control.m_Size);
				control.m_Used = (pos.x < m_ControlDataTotalSize.x * 0.5f);

				pos.x += control.m_Size.x;

				m_ControlDataList[i] = control;
			}

			// Starting from item 0's left edge and walking from the last item down, each step
			// takes a spacing and a full item even for items already placed. An unplaced item
			// therefore lands as if in a copy of the list just before item 0: in the example, the
			// third item moves from 220 to -110.
			pos.x = m_TopOffset.x + rot.x;
			pos.x -= m_ControlDataList[0].m_Size.x;
			if (!IsOverDataSizeThanVisibleH() && m_ControlDataList.Count % 2 == 0) {
				pos.x -= m_ControlDataList[0].m_Size.x * 1f;
			}

			for (int i = m_ControlDataList.Count - 1; i >= 0; i--) {
				ControlData control = m_ControlDataList[i];
				pos.x -= m_SpaceSize.x;
				pos.x -= control.m_Size.x;

				if (!control.m_Used) {
					control.m_Offset = pos;
					control.m_Visible = IsVisibleDataH(pos, control.m_Size);
					control.m_Used = true;
				}

				pos.x -= control.m_Size.x;

				m_ControlDataList[i] = control;
			}
		}
		else if (m_Dir == eDir.VERTICAL) {
			if (!IsOverDataSizeThanVisibleV()) {
				rot.y = 0f;
			}

			Vector2 pos = m_TopOffset + rot;
			if (!IsOverDataSizeThanVisibleV() && m_ControlDataList.Count % 2 == 0) {
				pos.y -= m_ControlDataList[0].m_Size.y * 1f;
			}
			pos.x = 0f;

			for (int i = 0; i < m_ControlDataList.Count; i++) {
				ControlData control = m_ControlDataList[i];
				if (i != 0) {
					pos.y += m_SpaceSize.y;
					pos.y += control.m_Size.y;
				}

				control.m_Offset = pos;
				control.m_Visible = IsVisibleDataV(pos, control.m_Size);
				control.m_Used = (pos.y < m_ControlDataTotalSize.y * 0.5f);

				pos.y += control.m_Size.y;

				m_ControlDataList[i] = control;
			}

			pos.y = m_TopOffset.y + rot.y;
			pos.y -= m_ControlDataList[0].m_Size.y;
			if (!IsOverDataSizeThanVisibleV() && m_ControlDataList.Count % 2 == 0) {
				pos.y -= m_ControlDataList[0].m_Size.y * 1f;
			}

			for (int i = m_ControlDataList.Count - 1; i >= 0; i--) {
				ControlData control = m_ControlDataList[i];
				pos.y -= m_SpaceSize.y;
				pos.y -= control.m_Size.y;

				if (!control.m_Used) {
					control.m_Offset = pos;
					control.m_Visible = IsVisibleDataV(pos, control.m_Size);
					control.m_Used = true;
				}

				pos.y -= control.m_Size.y;

				m_ControlDataList[i] = control;
			}
		}

		// If any slot differs from the previous Update, the flag is raised. This always happens on
		// the first Update that finds items, because the previous slots still hold -1.
		int[] rotIdx = CheckRotationOffset();

		int count = rotIdx.Length;
		for (int i = 0; i < count; i++) {
			m_RotateIndexArray[i] = rotIdx[i];
		}

		for (int i = 0; i < m_RotateIndexArray.Length; i++) {
			if (m_PrevRotateIndexArray[i] != m_RotateIndexArray[i]) {
				m_RotationFlag = true;
				break;
			}
		}
	}

	/// <summary>
	/// Pairs each index with its centre on the main axis and exchange-sorts both arrays by
	/// ascending centre. The result has the index array's length, so slots past the item count stay
	/// 0.
	/// </summary>
	private int[] CheckRotationOffset() {
		int[] rotIdx = new int[m_RotateIndexArray.Length];
		float[] posArray = new float[m_RotateIndexArray.Length];

		if (m_Dir == eDir.HORIZON) {
			for (int i = 0; i < m_ControlDataList.Count; i++) {
				ControlData control = m_ControlDataList[i];
				rotIdx[i] = i;
				posArray[i] = control.m_Offset.x;
			}
		}
		else if (m_Dir == eDir.VERTICAL) {
			for (int i = 0; i < m_ControlDataList.Count; i++) {
				ControlData control = m_ControlDataList[i];
				rotIdx[i] = i;
				posArray[i] = control.m_Offset.y;
			}
		}

		for (int i = 0; i < m_ControlDataList.Count; i++) {
			for (int j = i + 1; j < m_ControlDataList.Count; j++) {
				if (posArray[i] > posArray[j]) {
					int tempIdx = rotIdx[i];
					rotIdx[i] = rotIdx[j];
					rotIdx[j] = tempIdx;

					float tempPos = posArray[i];
					posArray[i] = posArray[j];
					posArray[j] = tempPos;
				}
			}
		}

		return rotIdx;
	}

	/// <summary>
	/// Compares against the full visible width. With the default half-width of 480, the strip
	/// scrolls only from a total of 960.
	/// </summary>
	private bool IsOverDataSizeThanVisibleH() {
		return m_ControlDataTotalSize.x >= m_VisibleAreaSize.x * 2f;
	}

	private bool IsOverDataSizeThanVisibleV() {
		return m_ControlDataTotalSize.y >= m_VisibleAreaSize.y * 2f;
	}

	private bool IsVisibleDataH(Vector2 pos, Vector2 size) {
		return (m_VisibleAreaSize.x * -1f <= pos.x + size.x && pos.x - size.x <= m_VisibleAreaSize.x);
	}

	private bool IsVisibleDataV(Vector2 pos, Vector2 size) {
		return (m_VisibleAreaSize.y * -1f <= pos.y + size.y && pos.y - size.y <= m_VisibleAreaSize.y);
	}
}
