/*
 * Runs the continue prompt for boss fights as a per-frame phase machine. StartContinue checks the
 * fight mode and the balance, then Update steps through opening the window, waiting for a button,
 * sending the purchase request when the player accepts, and closing. Each phase method does its
 * setup on the first frame after ChangePhase clears m_InitPhase, and polls on later frames. The
 * caller polls IsFinish and reads IsContinue once the window has closed. The window sprite, two
 * buttons and one message text are built in Awake, with the buttons and text parented to the
 * window sprite.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// コンティニュー選択.
/// </summary>
public class BattleSelectContinue : MonoBehaviour {



	/// <summary>
	/// フェーズ.
	/// </summary>
	private enum ePhase {
		STANDBY = 0,
		OPEN_CONTINUE,
		SELECT_CONTINUE,
		CLOSE_CONTINUE,
		NETWORK_CONTINUE,

		NULL = -1,
	};

	/// <summary>
	/// スプライト一覧.
	/// </summary>
	private enum eSprite {
		WINDOW_SELECT_CONTINUE = 0,	// コンティニュー選択ウィンドウ.

		MAX,
	};

	/// <summary>
	/// ボタン一覧.
	/// </summary>
	private enum eButton {
		CONTINUE_NO = 0,
		CONTINUE_YES,

		MAX,
	};

	/// <summary>
	/// フォント一覧.
	/// </summary>
	private enum eFont {
		MESSAGE = 0,

		MAX,
	};



	/// <summary>
	/// ゲームオブジェクト.
	/// </summary>
	[SerializeField] private GameObject m_Gui;			// UI.
	[SerializeField] private GameObject m_Btn;			// ボタン.
	[SerializeField] private GameObject m_Font;			// フォント.

	/// <summary>
	/// スプライトレイアウトデータ.
	/// </summary>
	[SerializeField] private TextAsset m_GuiSpriteLayout;		//デザインレイアウトデータ.
	[SerializeField] private TextAsset m_BtnSpriteLayout;		//デザインレイアウトデータ.

	private GameSpriteMan.SpriteInit[] m_SpriteInit;
	private GameSprite2D[] m_Sprite;

	private GameSpriteMan.SpriteInit[] m_BtnSpriteInit;
	private GameButton[] m_Button;

	private GameFont[] m_Text;
	private ePhase m_Phase;
	/// <summary>
	/// False on the first frame of a phase, telling the phase method to run its one-time setup; it
	/// is reset only by ChangePhase.
	/// </summary>
	private bool m_InitPhase;
	/// <summary>
	/// Holds the last choice and is not cleared by StartContinue, so it is only meaningful once
	/// IsFinish returns true.
	/// </summary>
	private bool m_ContinueYes;
	private bool m_Finish;
	private int m_ContinueCount;
	private int m_UsePrice;
	private bool m_EnableContinue;



	void Awake() {
		gameObject.AddComponent<GlobalScriptManLoader>();

		// スプライト.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_GuiSpriteLayout, -1 );
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for( int i=0; i<(int)eSprite.MAX; i++ ) {
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.FRONT );
			m_Sprite[i].SetVisible( false );
		}

		// ボタン.
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_BtnSpriteLayout, -1 );
		m_Button = new GameButton[(int)eButton.MAX];
		for( int i=0; i<(int)eButton.MAX; i++ ) {
			// Button i takes layout entries 2i and 2i+1; for example, CONTINUE_YES uses entries 2
			// and 3. The button layout must therefore hold two entries per button, in eButton
			// order.
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create( m_BtnSpriteInit[i * 2], m_BtnSpriteInit[i * 2 + 1], m_Btn.transform, (string)null );
			m_Button[i].SetLayer( GameSpriteMan.eLayer.FRONT );
			((Component)m_Button[i]).transform.parent = ((Component)m_Sprite[(int)eSprite.WINDOW_SELECT_CONTINUE]).transform;
			m_Button[i].SetVisible( false );
		}

		// フォント.
		m_Text = new GameFont[(int)eFont.MAX];
		for( int i=0; i<(int)eFont.MAX; i++ ) {
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create( GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, string.Empty, m_Font.transform );
			m_Text[i].SetSize( 0.7f );
			m_Text[i].SetAnchor( TextAnchor.MiddleCenter );
			((Component)m_Text[i]).transform.parent = ((Component)m_Sprite[(int)eSprite.WINDOW_SELECT_CONTINUE]).transform;
			m_Text[i].SetVisible( false );
		}
		m_Text[(int)eFont.MESSAGE].SetPosition( new Vector2( 480.0f, 280.0f ) );
		m_Text[(int)eFont.MESSAGE].SetLineSpacing( 0.8f );

		// The component stays idle in STANDBY until StartContinue moves it into OPEN_CONTINUE.
		m_Phase = ePhase.STANDBY;
		m_InitPhase = false;
		m_ContinueYes = false;
		m_Finish = false;
		m_ContinueCount = 0;
		m_UsePrice = 0;
		m_EnableContinue = false;
	}

	void Update() {
		switch( m_Phase ) {
		case ePhase.STANDBY:
			break;
		case ePhase.OPEN_CONTINUE:
			phaseOpenContinue();
			break;
		case ePhase.SELECT_CONTINUE:
			phaseSelectContinue();
			break;
		case ePhase.CLOSE_CONTINUE:
			phaseCloseContinue();
			break;
		case ePhase.NETWORK_CONTINUE:
			phaseNetworkContinue();
			break;
		}
	}



	/// <summary>
	/// コンティニュー開始.
	/// </summary>
	public bool StartContinue( int count, int usePrice ) {
		// Returns false without changing phase for non-boss fights, or when the balance cannot pay
		// for one continue, so the caller must handle a refused start.
		if( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode.BOSS ) {
			return false;
		}
		if( MonoSingleton<UserData>.instance.SpecialMoney < usePrice ) {
			return false;
		}

		ChangePhase( ePhase.OPEN_CONTINUE );
		// Cleared so that a true left over from an earlier run does not end this one at once.
		m_Finish = false;
		m_ContinueCount = count;
		m_UsePrice = usePrice;
		return true;
	}

	/// <summary>
	/// 終了したか.
	/// </summary>
	public bool IsFinish() { return m_Finish; }

	/// <summary>
	/// コンティニューするか.
	/// </summary>
	public bool IsContinue() { return m_ContinueYes; }



	/// <summary>
	/// コンティニューウィンドウを開く.
	/// </summary>
	private void phaseOpenContinue() {
		if( !m_InitPhase ) {
			m_Sprite[(int)eSprite.WINDOW_SELECT_CONTINUE].SetVisible( true );
			for( int i=0; i<(int)eButton.MAX; i++ ) {
				m_Button[i].SetVisible( true );
			}
			m_Text[(int)eFont.MESSAGE].SetVisible( true );

			// 可能なコンティニュー回数.
			int money = MonoSingleton<UserData>.instance.SpecialMoney;
			int continueNum = 0;
			// Counts how many continues the balance can pay for: with 2500 money at price 1000, it
			// gives 2. The m_UsePrice > 0 guard stops a zero price from looping forever, and
			// leaves the count at 0.
			while( m_UsePrice > 0 && money >= m_UsePrice ) {
				money -= m_UsePrice;
				continueNum++;
			}

			// The balance is checked again here, because it is read afresh rather than carried
			// over from StartContinue.
			m_EnableContinue = MonoSingleton<UserData>.instance.SpecialMoney >= m_UsePrice;

			string message = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.BSC_MESSAGE_QUESTION_PLAY_CONTINUE, m_UsePrice, MonoSingleton<UserData>.instance.SpecialMoney, continueNum );
			if( !m_EnableContinue ) {
				// When the balance is short, the localized message is replaced with built-in text
				// that shows the price, the balance and a red notice.
				message = m_UsePrice + " NJG使用して\nコンティニューしますか？\n\u3000所持 " + MonoSingleton<UserData>.instance.SpecialMoney + " NJG\n<color=#ff2222ff>所持NJGが不足しているため、\nコンティニューできません。</color>";
			}
			m_Text[(int)eFont.MESSAGE].SetText( message );

			if( !m_EnableContinue ) {
				// With YES hidden, only NO can be pressed, so the prompt can only close without a
				// purchase.
				m_Button[(int)eButton.CONTINUE_YES].SetVisible( false );
			}

			// Animation 0 is played and sampled, so the window shows its starting pose this frame.
			// Later frames wait until IsAnim(0) turns false before input is accepted.
			m_Sprite[(int)eSprite.WINDOW_SELECT_CONTINUE].AnimPlay( 0 );
			m_Sprite[(int)eSprite.WINDOW_SELECT_CONTINUE].AnimSample();
			m_InitPhase = true;
			return;
		}

		if( m_Sprite[(int)eSprite.WINDOW_SELECT_CONTINUE].IsAnim( 0 ) ) {
			return;
		}
		ChangePhase( ePhase.SELECT_CONTINUE );
	}

	/// <summary>
	/// コンティニュー選択.
	/// </summary>
	private void phaseSelectContinue() {
		// The first frame only marks the phase as set up, so button input is read from the next
		// frame onward.
		if( !m_InitPhase ) {
			m_InitPhase = true;
			return;
		}

		if( m_Button[(int)eButton.CONTINUE_NO].IsButton() ) {
			m_ContinueYes = false;
			ChangePhase( ePhase.CLOSE_CONTINUE );
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
			return;
		}
		// While NO is held down, YES is not checked, so pressing both buttons never registers as
		// YES.
		if( m_Button[(int)eButton.CONTINUE_NO].IsDown() ) {
			return;
		}

		if( m_Button[(int)eButton.CONTINUE_YES].IsButton() ) {
			m_ContinueYes = true;
			// YES does not close the window directly; the close phase is entered only after the
			// server request succeeds.
			ChangePhase( ePhase.NETWORK_CONTINUE );
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
			return;
		}
	}

	/// <summary>
	/// コンティニューウィンドウを閉じる.
	/// </summary>
	private void phaseCloseContinue() {
		if( !m_InitPhase ) {
			// Animation 3 is the closing animation; the window, buttons and text are hidden only
			// after it finishes.
			m_Sprite[(int)eSprite.WINDOW_SELECT_CONTINUE].AnimPlay( 3 );
			m_Sprite[(int)eSprite.WINDOW_SELECT_CONTINUE].AnimSample();
			m_InitPhase = true;
			return;
		}

		if( m_Sprite[(int)eSprite.WINDOW_SELECT_CONTINUE].IsAnim( 3 ) ) {
			return;
		}

		m_Sprite[(int)eSprite.WINDOW_SELECT_CONTINUE].SetVisible( false );
		for( int i=0; i<(int)eButton.MAX; i++ ) {
			m_Button[i].SetVisible( false );
		}
		m_Text[(int)eFont.MESSAGE].SetVisible( false );

		// m_Finish is set only after everything is hidden, so a caller that sees it true can move
		// on without a visible window.
		m_Finish = true;
		ChangePhase( ePhase.STANDBY );
	}

	/// <summary>
	/// コンティニュー通信.
	/// </summary>
	private void phaseNetworkContinue() {
		if( !m_InitPhase ) {
			string[] param = new string[] { m_UsePrice.ToString() };
			// The price is the request's only parameter, and the request is sent once on the
			// phase's first frame.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0208, param );
			m_InitPhase = true;
			return;
		}

		// Polled each frame. On success, the balance from the response's "special_money" replaces
		// the local value and the window closes. On failure, each time ErrorWait returns true the
		// same request is sent again, and the phase does not move on until a success.
		if( MonoSingleton<NetworkUtility>.instance.IsEnd() ) {
			if( MonoSingleton<NetworkUtility>.instance.IsSuccess() ) {
				JsonData json = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
				MonoSingleton<UserData>.instance.SpecialMoney = (int)json["special_money"];
				ChangePhase( ePhase.CLOSE_CONTINUE );
			} else if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL, null ) ) {
				Debug.Log( "Retry ------------------------------------------------------------------- ID0208 " );
				string[] param = new string[] { m_UsePrice.ToString() };
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0208, param );
			}
		}
	}

	/// <summary>
	/// フェーズ変更.
	/// </summary>
	private void ChangePhase( ePhase phase ) {
		// Every phase change goes through here, so the next phase always runs its setup on its
		// first frame.
		m_Phase = phase;
		m_InitPhase = false;
	}

	/// <summary>
	/// コンティニュー価格取得.
	/// </summary>
	public int GetContinuePrice( int count ) {
		int price = 0;
		// Counts 0 to 5 index this table directly, so count must not be negative.
		int[] priceTable = new int[] { 0, 1000, 5000, 10000, 30000, 50000 };
		if( count <= 5 ) {
			price = priceTable[count];
		} else {
			// Above 5, the price is 50000 plus 10000 for each count past 5; for example, count 7
			// gives 50000 + 2 × 10000 = 70000.
			price = priceTable[5];
			for( int i=6; i<=count; i++ ) {
				price += 10000;
			}
		}
		return price;
	}
}
