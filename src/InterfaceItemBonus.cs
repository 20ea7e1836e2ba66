/*
 * Shows a bonus plate with a rate mark and an hours, minutes and seconds countdown, built from two
 * layout text assets. Init creates the sprites and number displays and parents them under the
 * plate base sprite, so positioning that one transform places the whole group. ChangeDisp selects
 * a kind and a remaining time in seconds. While the kind is UP_WRESTLER_POINT, Update subtracts
 * each elapsed whole second through ConvertRestTime and redraws the digits, and at zero it
 * switches itself to NON, which hides everything. Init must run before ChangeDisp, which indexes
 * the arrays Init fills.
 */
using UnityEngine;

public class InterfaceItemBonus : MonoBehaviour
{
	//! レイアウトファイル
	[SerializeField]
	private TextAsset m_SpriteLayout = null;
	[SerializeField]
	private TextAsset m_NumberSpriteLayout = null;

	//! ボード
	private GameObject m_Gui = null;

	//! レイアウト読み込みクラス
	private GameSpriteMan.SpriteInit[] m_SpriteInit = null;

	private GameSprite2D[] m_Sprite = null;

	//! ナンバー
	private NumberBase[] m_Number = null;

	/*! レイヤー */
	private GameSpriteMan.eLayer m_Layer = GameSpriteMan.eLayer.BACK;

	/// <summary>
	/// m_Kind starts as NULL, which matches no case in Update or ChangeDisp, so nothing counts down
	/// or changes until ChangeDisp selects NON or UP_WRESTLER_POINT.
	/// </summary>
	public enum eKind : int
	{
		// 空欄
		NON = 0,
		// プロデュースポイント上昇
		UP_WRESTLER_POINT,

		MAX,
		NULL = -1,
	}

	/*! 種類 */
	private eKind m_Kind = eKind.NULL;

	/*! 基準位置 */
	private Vector3 m_DispPos = Vector3.zero;

	/*! 上昇率 */
	private int m_UpRate = 0;

	/*! 残り時間 */
	private int m_Hour = 0;
	private int m_Minute = 0;
	private int m_Second = 0;
	private int m_RestTime = 0;

	/// <summary>
	/// Seconds accumulated by Update since the last ChangeDisp; m_TimeCount holds how many whole
	/// seconds of it have already been subtracted from m_RestTime.
	/// </summary>
	private float m_Timer = 0.0f;
	private int m_TimeCount = 0;

	/// <summary>
	/// Indexes into the layout read from m_SpriteLayout: the first two entries line up with
	/// eSprite, and the three time entries follow at indexes 2 to 4 for the number displays.
	/// </summary>
	private enum eLayout : int
	{
		START = 0,

		PLATE_BASE = 0,
		MARK_NUMBER_RATE,
		NUMBER_TIME_HOUR,
		NUMBER_TIME_MINUTE,
		NUMBER_TIME_SECOND,

		MAX,

		NULL = -1,

	}

	private enum eSprite : int
	{
		PLATE_BASE = 0,
		MARK_NUMBER_RATE,

		MAX,

		NULL = -1,

	}

	private enum eNumber : int
	{
		TIME_HOUR = 0,
		TIME_MINUTE,
		TIME_SECOND,

		MAX,

		NULL = -1,

	}

	void Awake()
	{
		//変数初期化
		m_Layer = GameSpriteMan.eLayer.BACK;

		m_Kind = eKind.NULL;

		//座標
		m_DispPos = Vector3.zero;

		m_UpRate = 0;

		m_Hour = 0;
		m_Minute = 0;
		m_Second = 0;
		m_RestTime = 0;

		m_Timer = 0.0f;
		m_TimeCount = 0;

		//----------
		if(m_UpRate==0)
		{
		}
		//----------
	}

	void Update()
	{
		switch (m_Kind)
		{
			case eKind.NON: // 空欄
				{
				}
				break;

			case eKind.UP_WRESTLER_POINT: // プロデュースポイント上昇
				{
					m_Timer += Time.deltaTime;
					// Only whole seconds count: with m_Timer at 2.3 and m_TimeCount at 1, tmpTimer
					// is 2 and one second is taken off m_RestTime; a long frame that spans several
					// seconds subtracts them all at once.
					int tmpTimer = (int)m_Timer;

					if (m_TimeCount < tmpTimer)
					{
						int tmpAdd = (tmpTimer - m_TimeCount);
						ConvertRestTime(m_RestTime-tmpAdd);
						ChangeDispRestTime();

						// Recording the seconds already applied keeps the fraction carried in
						// m_Timer, so the same second is never subtracted twice.
						m_TimeCount = tmpTimer;
						if (m_RestTime <= 0)
						{
							// At zero the kind becomes NON, which hides the plate and numbers and
							// leaves Update idle from then on.
							ChangeDisp(eKind.NON, 0, 0);
						}
					}
				}
				break;
		}
	}

	//----------------------------------------------------------------
	// 初期化処理。
	//----------------------------------------------------------------
	public void Init(GameSpriteMan.eLayer layer, float x, float y, float z)
	{
		//レイヤー
		m_Layer = layer;
		m_Kind = eKind.NULL;

		//座標
		m_DispPos = new Vector3(x, y, z);

		m_UpRate = 0;

		m_Hour = 0;
		m_Minute = 0;
		m_Second = 0;
		m_RestTime = 0;

		m_Timer = 0.0f;
		m_TimeCount = 0;

		//ボード
		m_Gui = new GameObject("GUI");
		// Every sprite and number below is created under this child object of the component.
		m_Gui.transform.parent = transform;

		//ルートポジション
		Transform tmpPos = null;

		//----レイアウト読み込み----
		m_SpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);

		//----スプライト初期化----
		//生成
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];

		for (int nCnt0 = 0; nCnt0 < (int)eSprite.MAX; nCnt0++)
		{
			int tmpIndex = nCnt0;

			// eSprite and the start of eLayout share indexes, so sprite n is built from layout
			// entry n.
			m_Sprite[nCnt0] = GameSpriteMan.instance.Create(m_SpriteInit[tmpIndex], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[nCnt0].SetLayer(m_Layer);
		}

		tmpPos = m_Sprite[(int)eSprite.PLATE_BASE].transform;
		// The plate base becomes the root transform; the mark and, below, the numbers are
		// reparented under it so they follow its position.
		m_Sprite[(int)eSprite.MARK_NUMBER_RATE].transform.parent = tmpPos;

		//----ナンバー初期化----
		m_Number = new NumberBase[(int)eNumber.MAX];

		// Each time field is zero here because Init has just reset it, so the displays start at
		// zero; entries are in eNumber order: hours, minutes, seconds.
		NumberBase.InitParam[] tmpInitNumberParam = new NumberBase.InitParam[]{
			(new NumberBase.InitParam(m_Hour, 2, NumberBase.ePivot.RIGHT, false, true, false, 13.0f, 13.0f, false, 0.0f)),//残り時間（時）
			(new NumberBase.InitParam(m_Minute, 2, NumberBase.ePivot.RIGHT, false, true, false, 13.0f, 13.0f, false, 0.0f)),//残り時間（分）
			(new NumberBase.InitParam(m_Second, 2, NumberBase.ePivot.RIGHT, false, true, false, 13.0f, 13.0f, false, 0.0f)),//残り時間（秒）
		};

		GameSpriteMan.SpriteInit[] tmpSpriteInit = GameSpriteMan.instance.CreateSpriteInitArray(m_NumberSpriteLayout, -1);

		for (int nCnt0 = 0; nCnt0 <= 2; nCnt0++)
		{
			// Counter values 0 to 2 map to layout entries 2, 3 and 4 (hour, minute, second).
			int tmpIndex = (int)eLayout.NUMBER_TIME_HOUR + nCnt0;
			m_Number[nCnt0] = NumberBase.Initialize(m_SpriteInit[tmpIndex], m_Gui.transform, tmpSpriteInit, tmpInitNumberParam[nCnt0]);
			m_Number[nCnt0].SetLayer((int)m_Layer);
			m_Number[nCnt0].transform.parent = tmpPos;
		}

		//----ポジション----
		Vector3 tmpDispPos = MonoSingleton<GameScreenMan>.instance.GetPosition2D(m_DispPos.x, m_DispPos.y, m_DispPos.z);
		// Setting only the root's local position moves the plate, mark and digits together.
		tmpPos.transform.localPosition = tmpDispPos;
	}

	public void InitDisp()
	{
	}

	//----------------------------------------------------------------
	// 終了処理。
	//----------------------------------------------------------------
	public void Finish()
	{
	}

	//----------------------------------------------------------------------------
	//					パブリック関数
	//----------------------------------------------------------------------------

	//----------------------------------------------------------------
	// 表示変更
	//----------------------------------------------------------------
	public void ChangeDisp(eKind kind, int upRate,int restSecond)
	{
		m_Kind = kind;

		m_UpRate = upRate;

		// Resetting the timer and counter restarts the countdown from restSecond, so a new call
		// does not carry over a fraction from the previous countdown.
		m_Timer = 0.0f;
		m_TimeCount = 0;

		// With restSecond 0 and UP_WRESTLER_POINT the digits show zero, and the first Update that
		// passes a whole second clamps the result to 0 and switches to NON.
		ConvertRestTime(restSecond);

		switch (m_Kind)
		{
			case eKind.NON: // 空欄
				{
					ClearDisp();
				}
				break;

			case eKind.UP_WRESTLER_POINT: // プロデュースポイント上昇
				{
					m_Sprite[(int)eSprite.PLATE_BASE].SetVisible(true);
					int cnt = (int)eSprite.MARK_NUMBER_RATE;
					m_Sprite[cnt].SetVisible(true);

					for (int nCnt0 = 0; nCnt0 <= 2; nCnt0++)
					{
						m_Number[nCnt0].SetVisible(true);
					}
					ChangeDispRestTime();
				}
				break;
		}
	}

	//----------------------------------------------------------------
	// オブジェクト自体の描画設定
	//----------------------------------------------------------------
	public void SetActiveObject(bool active)
	{
		gameObject.SetActive(active);
	}

	//----------------------------------------------------------------
	// 残り時間　変換　秒⇒時間、分、秒
	//----------------------------------------------------------------
	public void ConvertRestTime(int restSecond)
	{
		// Clamping keeps the countdown from going below zero when Update subtracts more seconds
		// than remain.
		if(restSecond<0)
		{
			restSecond = 0;
		}

		m_RestTime = restSecond;
		// Hours wrap at 24 while m_RestTime keeps the full count: 90061 seconds gives 25 hours,
		// shown as 1, with 1 minute and 1 second.
		m_Hour = (restSecond / 60 / 60) % 24;
		m_Minute = (restSecond / 60) % 60;
		m_Second = restSecond % 60;
	}

	//----------------------------------------------------------------
	// 残り時間　表示変更
	//----------------------------------------------------------------
	public void ChangeDispRestTime()
	{
		// Indexes 0 to 2 follow eNumber order and read the fields ConvertRestTime last wrote, so
		// it must run first.
		m_Number[0].ChangeDisp(m_Hour);
		m_Number[1].ChangeDisp(m_Minute);
		m_Number[2].ChangeDisp(m_Second);
	}

	//----------------------------------------------------------------
	// 表示クリア
	//----------------------------------------------------------------
	public void ClearDisp()
	{
		// Hides the plate as well as the mark; ChangeDisp for UP_WRESTLER_POINT re-shows the
		// plate, the mark and the numbers.
		for (int nCnt0 = 0; nCnt0 < (int)eSprite.MAX; nCnt0++)
		{
			m_Sprite[nCnt0].SetVisible(false);
		}

		for (int nCnt0 = 0; nCnt0 < (int)eNumber.MAX; nCnt0++)
		{
			m_Number[nCnt0].SetVisible(false);
		}
	}


}
