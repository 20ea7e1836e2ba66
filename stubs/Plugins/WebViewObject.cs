// Stands in for WebViewObject of the unity-webview plugin: keeps the URL, margins and visibility; draws nothing.
using System;
using UnityEngine;

/// <summary>A web view that records what it is asked to show and shows nothing.</summary>
public class WebViewObject : MonoBehaviour
{
	private Action<string> m_Callback;
	private string m_Url;
	private bool m_Visibility;
	private int m_Left, m_Top, m_Right, m_Bottom;

	public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
	{
		m_Callback = cb;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		m_Left = left; m_Top = top; m_Right = right; m_Bottom = bottom;
	}

	public void SetVisibility(bool v) { m_Visibility = v; }
	public bool GetVisibility() { return m_Visibility; }

	public void LoadURL(string url) { m_Url = url; }
	public string GetURL() { return m_Url; }

	/// <summary>What the page's script would send to the game (Unity.call(msg)).</summary>
	public void CallFromJS(string message)
	{
		if (m_Callback != null) m_Callback(message);
	}
}
