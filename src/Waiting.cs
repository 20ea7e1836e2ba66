/**
 * @file	　Wating.cs
 * @brief	　ローディング表示
 * @date	2018/08/17	実装開始
 */

// using
using System;
using UnityEngine;

//! ローディング表示
public class Waiting : MonoBehaviour
{
	#region public member

	#endregion

	#region private member
	

	
	/// <summary>
	/// There is one sprite slot. MAX sizes the sprite array and sets how many layout entries are
	/// consumed.
	/// </summary>
	private enum eSprite
	{
		WAITING_IMAGE = 0,
		
		MAX
	}
	
	/// <summary>
	/// The picture and hint advance automatically after this many seconds of display.
	/// </summary>
	private const float CHANGE_TIME = 10.0F;
	private const float CHANGE_MIN_TIME = 3.0F;

	//! プレハブ
	[SerializeField] private GameObject  m_Gui;
	[SerializeField] private GameObject m_Btn;
	[SerializeField] private GameObject m_Font;

	//! テキストアセット
	[SerializeField] private TextAsset m_GuiSpriteLayout;
	private GameSpriteMan.SpriteInit[]   m_SpriteInit;
	private GameSprite2D[]               m_Sprite;
	private GameFont					 m_HintFont;
	private GameButton m_FullScreen;

	/// <summary>
	/// Each set lists texture file names. m_SelectImageSet picks the set, and it is set to 0 in
	/// Awake.
	/// </summary>
	private WaitingImageSet[] m_WaitingImageSet;
	private string[] m_HintMessage;
	private bool m_ExecFlag;
	private int m_ImageMax;
	private float m_WaitingTime;
	private int m_SelectImageSet;
	/// <summary>
	/// The flag arrays mark which hints and pictures were already shown in the current cycle, so
	/// each one appears before any repeats.
	/// </summary>
	private bool[] m_HintFlag;
	private int m_HintIndex;
	private bool[] m_ImageFlag;
	private int m_ImageIndex;

	#endregion

	#region MonoBehaviour methods

	void Awake()
	{
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_GuiSpriteLayout, -1 );
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for( int i=0; i<(int)eSprite.MAX; i++ ) {
			// Sprites are created hidden. SetExec(true) makes them visible.
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.SCREEN_FADE );
			m_Sprite[i].SetRender( false );
		}

		m_HintFont = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480.0F, 440.0F
																, string.Empty, m_Font.transform );
		m_HintFont.SetSize(0.75f);
		m_HintFont.SetVisible( false );
		
		//設定
		m_HintFont.SetAnchor(TextAnchor.UpperCenter);
		m_HintFont.SetAlignment(TextAlignment.Center);
		((Component)m_HintFont).gameObject.layer = 30;
		m_HintFont.SetPosition(480.0F,410.0F,1.5f);
		m_HintFont.SetLineSpacing(0.5f);
		
		
		
		m_FullScreen = MonoSingleton<GameButtonMan>.instance.CreateFullScreen( m_Btn.transform );
		
		TextAsset hintMessageAsset = MonoSingleton<GameDataMan>.instance.LoadTextAsset("Data/HintMessage");
		string convert = hintMessageAsset.text;
		m_HintMessage = LitJson.JsonMapper.ToObject<string[]>(convert);

		TextAsset assetMessage = MonoSingleton<GameDataMan>.instance.LoadTextAsset("Data/WaitingFileInfo");
		string convert2 = assetMessage.text;
		m_WaitingImageSet = LitJson.JsonMapper.ToObject<WaitingImageSet[]>(convert2);
		
		// m_ImageMax is the longest file list across all sets, so m_ImageFlag can be indexed for
		// any set.
		int setNum = m_WaitingImageSet.Length;
		m_SelectImageSet = 0;
		m_ImageMax = 0;
		for( int i=0; i<setNum; i++ ) {
			if (m_ImageMax < m_WaitingImageSet[i].TextureFileName.Length)
			{
				m_ImageMax = m_WaitingImageSet[i].TextureFileName.Length;
			}
		}

		m_ExecFlag = false;
		m_WaitingTime = 0.0F;

		// Random.Range with ints excludes the upper bound. The starting hint and picture are
		// chosen at random and marked as shown, which requires at least one hint and at least one
		// picture in set 0.
		m_HintIndex = UnityEngine.Random.Range(0, m_HintMessage.Length);
		m_HintFlag = new bool[m_HintMessage.Length];
		for (int i = 0; i < m_HintMessage.Length; i++)
		{
			m_HintFlag[i] = false;
		}
		m_HintFlag[m_HintIndex] = true;

		
		m_ImageIndex = UnityEngine.Random.Range(0, m_WaitingImageSet[m_SelectImageSet].TextureFileName.Length);
		m_ImageFlag = new bool[m_ImageMax];
		for (int i = 0; i < m_ImageMax; i++)
		{
			m_ImageFlag[i] = false;
		}
		m_ImageFlag[m_ImageIndex] = true;
			
		// The first picture and hint are loaded now, while still hidden.
		setDisp();
		
	}

	void Update()
	{
		// The timer runs only while active. Both a tap and the 10-second timeout call change,
		// which resets the timer, so in one frame the timeout check after a tap sees zero and does
		// not switch a second time.
		if (m_ExecFlag)
		{
			m_WaitingTime += Time.deltaTime;
			if (m_FullScreen.IsButton())
			{
				change();
			}
			if (m_WaitingTime >= CHANGE_TIME)
			{
				change();
			}
		}
		
	}

	#endregion

	#region private method
	
	//! 切り替え
	private void change()
	{
		int num = 0;
		for (int i = 0; i < m_WaitingImageSet[m_SelectImageSet].TextureFileName.Length; i++)
		{
			if (m_ImageFlag[i])
			{
				num++;
			}
		}
		// When every picture in the set has been shown, the flags reset with only the current one
		// kept. For example, with 3 pictures all shown and current 2, the flags become {F,F,T}, so
		// the next pick is 0 or 1.
		if (num == m_WaitingImageSet[m_SelectImageSet].TextureFileName.Length)
		{
			for (int i = 0; i < m_WaitingImageSet[m_SelectImageSet].TextureFileName.Length; i++)
			{
				m_ImageFlag[i] = false;
			}
			m_ImageFlag[m_ImageIndex] = true;	
		}

		// Picks an unshown picture other than the current one; with a one-picture set no candidate
		// exists and the current picture is kept.
		while (m_WaitingImageSet[m_SelectImageSet].TextureFileName.Length > 1)
		{
			// This is rejection sampling. A random index is drawn and retried until it is neither
			// the current picture nor one already shown in this cycle.
			int random = UnityEngine.Random.Range(0, m_WaitingImageSet[m_SelectImageSet].TextureFileName.Length);
			if (random == m_ImageIndex)
			{
				continue;
			}
			if (m_ImageFlag[random])
			{
				continue;
			}
			else
			{
				m_ImageIndex = random;
				m_ImageFlag[m_ImageIndex] = true;	
				break;
			}
		}
		
		num = 0;
		for (int i = 0; i < m_HintMessage.Length; i++)
		{
			if (m_HintFlag[i])
			{
				num++;
			}
		}
		// The hints reset the same way once every hint has been shown.
		if (num == m_HintMessage.Length)
		{
			for (int i = 0; i < m_HintMessage.Length; i++)
			{
				m_HintFlag[i] = false;
			}

			m_HintFlag[m_HintIndex] = true;
		}

		// Same rule for hints: with one hint the current hint is kept.
		while (m_HintMessage.Length > 1)
		{
			int random = UnityEngine.Random.Range(0, m_HintMessage.Length);
			if (random == m_HintIndex)
			{
				continue;
			}
			if (m_HintFlag[random])
			{
				continue;
			}
			else
			{
				m_HintIndex = random;
				m_HintFlag[m_HintIndex] = true;	
				break;
			}
		}
		
		// The timer restarts, so the next automatic switch comes a full 10 seconds after this one,
		// whatever triggered it.
		m_WaitingTime = 0.0F;

		setDisp();
	}

	//! 表示
	private void setDisp()
	{
		// The texture is loaded by path on every display, from the selected set and the current
		// picture index.
		string FileName = "Ui/Textures/Common/" + m_WaitingImageSet[m_SelectImageSet].TextureFileName[m_ImageIndex];
		
		UnityEngine.Texture tex = MonoSingleton<GameDataMan>.instance.LoadTexture(FileName);			
		m_Sprite[(int)eSprite.WAITING_IMAGE].SetTexture(tex);

		string str = m_HintMessage[m_HintIndex];

		m_HintFont.SetText(str);
	}
	
	#endregion

	#region public method
	//! 実行設定
	//! @param	exec	実行フラグ
	//! @param	flip	描画フリップ
	public void SetExec( bool exec, bool flip = false )
	{
		// Passing false hides the picture and hint and stops the timer. Passing true shows them
		// and either advances to a new pair (flip) or redisplays the current pair.
		m_ExecFlag = exec;
		m_WaitingTime = 0.0F;
		bool render = m_ExecFlag ? true : false;
		m_Sprite[(int)eSprite.WAITING_IMAGE].SetRender( render );
		m_HintFont.SetVisible( render );
		
		
		
		if (m_ExecFlag)
		{
			if (flip)
			{
				change();
			}
			else
			{
				setDisp();
			}
		}
	}

	/// <summary>
	/// This is the JSON element shape for WaitingFileInfo: each set holds a TextureFileName array.
	/// </summary>
	public class WaitingImageSet
	{
		public string[] TextureFileName;
	}
	
	#endregion
}
