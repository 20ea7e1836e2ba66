/*
 * A persistent controller that caps the frame rate at 30, forces a garbage collection every 30
 * frames and runs the escape-key quit flow. m_EscapeStep drives that flow: 0 waits for Escape, 1
 * waits for YES or NO on the application dialog, and 2 is set once quitting starts. Pause turns
 * every Behaviour under the LevelScript object off or back on.
 */
using UnityEngine;
using System;

public class GlobalScriptMan : MonoSingleton<GlobalScriptMan> 
{
	private int		m_EscapeStep;
	private bool	m_DisableEscape;
	private bool	m_PauseFlag;

	private int		m_FrameFreq			= 30;

	void Awake()
	{
		DontDestroyOnLoad(this);

		Application.targetFrameRate		= 30;
	}

	void Update()
	{
		// With m_FrameFreq at 30, GC.Collect runs on frames 30, 60, 90 and so on, about once a
		// second at the 30 fps target.
		if((Time.frameCount % m_FrameFreq) == 0)
		{
			GC.Collect();
		}

		// 終了確認処理.
		if(m_EscapeStep == 0)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(m_DisableEscape == false)
				{
					Pause( true );
					MonoSingleton<ApplicationDialog>.instance.OpenDialog( "Would you like to close the application?", false, ApplicationDialog.eType.YES_NO, null );
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001  );
					m_EscapeStep = 1;
				}
			}
		}
		else if(m_EscapeStep == 1)
		{
			// YESならアプリ終了.
			if(MonoSingleton<ApplicationDialog>.instance.IsButton( ApplicationDialog.eButton.YES ))
			{
				m_EscapeStep = 2;
				Application.Quit();
			}
			// NOならもとに戻す.
			else if(MonoSingleton<ApplicationDialog>.instance.IsButton( ApplicationDialog.eButton.NO ))
			{
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001  );
				m_EscapeStep = 0;
				MonoSingleton<ApplicationDialog>.instance.CloseDialog();
				Pause( false );
			}
		}
	}
	//! マニュアルポーズ.
	private void Pause(bool pause){
		// If no LevelScript object exists, nothing is toggled and m_PauseFlag keeps its old value.
		GameObject levelScript = GameObject.Find("LevelScript");
		if(levelScript != null)
		{
			Behaviour[] array = levelScript.GetComponentsInChildren<Behaviour>();
			foreach(Behaviour element in array)
			{
				element.enabled = (pause?false:true);
			}

			m_PauseFlag = pause;
		}
	}
	//! ポーズされているならtrue.
	public bool IsPause(){ return m_PauseFlag; }

	//! エスケープ禁止.
	public void SetDisableEscape(bool disable){ m_DisableEscape = disable; }
}
