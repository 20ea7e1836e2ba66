using UnityEngine;

/// <summary>
/// 交信中アイコンクラス
/// </summary>
public class IconCommunication : MonoBehaviour
{
	/// <summary>
	/// 表示リソース.
	/// </summary>
	private enum eLayout
	{
		START = 0,
		Icon_Communication = START,

		MAX,

		NULL = -1,
	};

	/// <summary>
	/// 使い方.
	/// </summary>
	public enum eProcess
	{
		INIT,
		WAIT,
		DISP,

		MAX,

		NULL = -1,
	};

	/// <summary>
	/// 種別.
	/// </summary>
	public enum eType
	{
		GIANT_SWING,
		CHOP_BATTLE,
		ROLLING_CRADLE,
		SQUAT,

		MAX,

		NULL = -1,
	};


	[SerializeField]
	private TextAsset m_SpriteLayout;

	[SerializeField]
	private TextAsset[] m_IconSpriteLayout = new TextAsset[(int)eType.MAX];

	private GameSpriteMan.SpriteInit[] m_SpriteInit;

	private IconBase m_Icon;

	private eProcess m_Process;
	private bool m_InitProcess;

	private eType m_Type;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
	    m_SpriteInit = null;

	    m_Icon = null;

	    m_Process = eProcess.NULL;
	    m_InitProcess = false;

	    m_Type = eType.GIANT_SWING;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		switch(m_Process)
		{
		case eProcess.INIT:
			this.UpdateInit();
			break;
		case eProcess.WAIT:
			this.UpdateWait();
			break;
		case eProcess.DISP:
			this.UpdateDisp();
			break;
		}
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		if(m_Type == eType.NULL)
		{
			m_Type = eType.GIANT_SWING;
		}
		this.InitSprite();
	}
	
	/// <summary>
	/// Finish this instance.
	/// </summary>
	public void Finish()
	{
		if(m_Icon != null)
		{
			m_Icon.transform.parent = null;
			m_Icon.Release();
			GameObject.Destroy(m_Icon.gameObject);
		}
		m_Icon = null;
		m_SpriteInit = null;
		
		m_Process = eProcess.NULL;
		m_Type = eType.NULL;
	}

	/// <summary>
	/// Play the specified type.
	/// </summary>
	/// <param name="type">Type.</param>
	public void Play(eType type = eType.NULL)
	{
		// A running icon must be stopped with Stop or Finish before Play will start again.
		if(m_Process != eProcess.NULL)
		{
			return;
		}

		if(type == eType.NULL)
		{
			// The weights add up to 100 to match Random.Range(0, 100). A roll of 57 passes 40 and
			// stops at 75, giving index 1 (CHOP_BATTLE).
			int[] table = {
				40, 35, 5, 20, //プロレス技
			};
			
			int rankNo = 0;
			int rate = UnityEngine.Random.Range(0, 100);
			int sum = 0;
			
			// Stops at the first running total that is above the roll, so each weight is that
			// type's chance out of 100.
			for(int i = 0; i < 4; ++i)
			{
				sum += table[i];
				if(sum > rate)
				{
					rankNo = i;
					break;
				}
			}
			type = (eType)rankNo;
		}

		m_Type = type;

		// InitSprite leaves the process in WAIT. Setting INIT afterwards is what makes Update
		// reveal the icon.
		this.InitSprite();
		m_Process = eProcess.INIT;
	}

	/// <summary>
	/// Stop this instance.
	/// </summary>
	public void Stop()
	{
		this.Finish();
	}

	/// <summary>
	/// Sets the visible.
	/// </summary>
	/// <param name="visible">If set to <c>true</c> visible.</param>
	public void SetVisible(bool visible)
	{
		// Without this check, m_Icon may be null after Finish or before Play.
		if(m_Process == eProcess.NULL)
		{
			return;
		}
		
		m_Icon.SetVisible(visible);
		m_Process = visible ? eProcess.DISP : eProcess.WAIT;
	}

	/// <summary>
	/// 初期位置をセットするため、基準位置からのオフセット値でセットする.
	/// </summary>
	/// <param name="offset">オフセット.</param>
	public void SetOffsetPos(Vector2 offset)
	{
		if(m_Process == eProcess.NULL)
		{
			return;
		}

		Vector3 size = MonoSingleton<GameScreenMan>.instance.GetDistance2D(offset.x, offset.y, 0.0f);
		MenuCommon.SetGameObjectPosXY(m_Icon.transform, size.x, size.y);
	}
	
	/// <summary>
	/// Updates the init.
	/// </summary>
	private void UpdateInit()
	{
		// The first INIT update only sets a flag. The icon is shown on the next update, one frame
		// after Play.
		if(m_InitProcess == false)
		{
			m_InitProcess = true;
		}
		else
		{
			this.SetVisible(true);
		}
	}

	/// <summary>
	/// Updates the wait.
	/// </summary>
	private void UpdateWait()
	{ }

	/// <summary>
	/// Updates the disp.
	/// </summary>
	private void UpdateDisp()
	{
	}

	/// <summary>
	/// Inits the sprite.
	/// </summary>
	private void InitSprite()
	{
		// Releases any earlier icon first, so Play never leaves two icons under this object.
		if(m_Icon != null)
		{
			m_Icon.transform.parent = null;
			m_Icon.Release();
			GameObject.Destroy(m_Icon.gameObject);
		}
		m_Icon = null;

		// The base layout is loaded once and kept. Only the per-type sprite array is rebuilt on
		// every call.
		if(m_SpriteInit == null)
		{
			m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		}
		
		GameSpriteMan.SpriteInit[] addSprite = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[(int)m_Type], -1);
		int index = (int)eLayout.Icon_Communication - (int)eLayout.START;
		m_Icon = IconBase.Initialize(m_SpriteInit[index] , transform, addSprite, 0);
		
		m_Icon.SetLayer(30);
		m_Icon.StartAnime(0.125f);

		// Set before SetVisible, because SetVisible does nothing while the process is NULL.
		m_Process = eProcess.WAIT;
		
		SetVisible(false);
	}
}
