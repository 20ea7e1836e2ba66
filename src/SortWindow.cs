using UnityEngine;

/// <summary>
/// 技編集タブの並び替え画面のキャンバス. It sits on the tab's own object; the tab shows it when the
/// sort button is pressed and hides it when the sort process is cleared. While it is hidden the
/// sort process hands control back to skill selection.
/// </summary>
public class SortWindow : MonoBehaviour
{
	private bool	m_CanvasVisible = false;
	private Canvas	m_Canvas;

	private void Awake()
	{
		m_Canvas = GetComponentInChildren<Canvas>();
		ApplyCanvas();
	}

	public void SetCanvasVisible( bool visible )
	{
		m_CanvasVisible = visible;
		ApplyCanvas();
	}

	public bool GetCanvasVisible()
	{
		return m_CanvasVisible;
	}

	private void ApplyCanvas()
	{
		if( m_Canvas != null )
		{
			m_Canvas.enabled = m_CanvasVisible;
		}
	}
}
