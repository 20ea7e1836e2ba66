using UnityEngine;

/// <summary>
/// MainMenu シーン.
/// The game's own short host of the MainMenu scene, whose level script is not among the scripts: as
/// the menu is entered it opens the windows no other script opens (today's login bonus stamp card,
/// the mail box, the mission card's reward when the card is complete), then runs the menu's tutorial
/// step (TutorialMan, MAIN_MENU). First it loads the player's stored body (SetEditBody).
/// Each window's conditions become the server requests the window's code leaves to its host. The
/// MainMenu scene's level object carries it.
/// </summary>
public class MainMenuWindows : MonoBehaviour
{
	//*************************************************
	// private.
	//*************************************************
	private enum ePhase
	{
		COMMUNICATION = 0,		// 通信(m_RequestKind、済んだら m_NextPhase へ).
		EDIT_PARAM,				// 通信-編成パラメータ(編成レスラーの受信後).
		EDIT_BODY,				// 着せ替えのロード.
		USER_MAIN,				// 通信-ユーザデータ(メインメニュー).
		LOAD_DATA,				// データのロード.
		LOGIN_BONUS,			// ログインボーナスのスタンプカード.
		MAIL_OPEN,				// メールボックスを開く.
		MAIL,					// メールボックス.
		MISSION_CARD,			// 達成したミッションカードの確認.
		CARD_REWARD,			// カード報酬の受け取り.
		CARD_RELOAD,			// 受け取り後のカードの進行.
		CARD,					// カード報酬ウインドウ.
		TUTORIAL,				// チュートリアル.
		MAIN,					// メイン.

		MAX,
		NULL = -1
	}

	[SerializeField]
	private GameObject m_TutorialManPrefab = null;				// チュートリアルマネージャプレハブ.
	[SerializeField]
	private GameObject m_WindowLoginBonusStampPrefab = null;	// ログインボーナスのスタンプカード.
	[SerializeField]
	private GameObject m_WindowMailPrefab = null;				// メールボックス.
	[SerializeField]
	private GameObject m_WindowCardRewardPrefab = null;			// ミッションカード報酬.

	private TutorialMan				m_TutorialMan	= null;
	private WindowLoginBonusStamp	m_Bonus			= null;
	private WindowMail				m_Mail			= null;
	private WindowCardReward		m_Card			= null;

	private ePhase	m_Phase			= ePhase.NULL;
	private ePhase	m_NextPhase		= ePhase.NULL;
	private bool	m_InitPhase		= false;
	private MenuServerDataMan.eKind	m_RequestKind;		// 通信の種類.
	private int		m_RequestParam	= 0;				// 通信のパラメータ.
	private WindowMail.eCondition	m_MailCondition	= WindowMail.eCondition.NULL;	// 通信したメールの操作.
	private int		m_CardID		= 0;				// 達成したミッションカード.
	private string	m_EditData		= string.Empty;		// 受信した編成レスラー.

	/// <summary>
	/// 生成時.
	/// </summary>
	void Awake()
	{
		if( MenuServerDataMan.GetComponent() == null ){ MenuServerDataMan.AddComponent(); }
	}

	/// <summary>
	/// 開始.
	/// </summary>
	void Start()
	{
		// チュートリアル.
		TutorialMan.eScene tScene = TutorialMan.eScene.MAIN_MENU;
		if( TutorialMan.IsEnableTutorial(tScene) ){
			GameObject tObject = Instantiate(m_TutorialManPrefab) as GameObject;
			m_TutorialMan = tObject.GetComponent<TutorialMan>();
			m_TutorialMan.transform.parent = this.transform;
			m_TutorialMan.Init(tScene);
		}

		Communicate( MenuServerDataMan.eKind.RECEIVE_WRESTLER_EDIT, 0, ePhase.EDIT_PARAM );
	}

	/// <summary>
	/// 毎フレーム.
	/// </summary>
	void Update()
	{
		switch( m_Phase ){
		case ePhase.COMMUNICATION:	phaseCommunication();	break;
		case ePhase.EDIT_PARAM:		m_EditData = MonoSingleton<NetworkUtility>.instance.GetData();	Communicate( MenuServerDataMan.eKind.RECEIVE_WRESTLER_EDIT_PARAM, 0, ePhase.EDIT_BODY );	break;
		case ePhase.EDIT_BODY:		SetEditBody( m_EditData, MonoSingleton<NetworkUtility>.instance.GetData() );	Communicate( MenuServerDataMan.eKind.RECEIVE_LOGIN_BONUS, 0, ePhase.USER_MAIN );	break;
		case ePhase.USER_MAIN:		Communicate( MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_MAIN, 0, ePhase.LOAD_DATA );	break;
		case ePhase.LOAD_DATA:		phaseLoadData();		break;
		case ePhase.TUTORIAL:		phaseTutorial();		break;
		case ePhase.LOGIN_BONUS:	phaseLoginBonus();		break;
		case ePhase.MAIL_OPEN:		phaseMailOpen();		break;
		case ePhase.MAIL:			phaseMail();			break;
		case ePhase.MISSION_CARD:	phaseMissionCard();		break;
		case ePhase.CARD_REWARD:	phaseCardReward();		break;
		case ePhase.CARD_RELOAD:	Communicate( MenuServerDataMan.eKind.RECEIVE_PROGRESS_CARD, m_CardID, ePhase.CARD );	break;
		case ePhase.CARD:			phaseCard();			break;
		}
	}

	/// <summary>
	/// 通信: MenuServerDataMan が受け付けたら(通信中は断る)完了を待ち、m_NextPhase へ.
	/// </summary>
	void phaseCommunication()
	{
		MenuServerDataMan data = MenuServerDataMan.GetComponent();
		if( !m_InitPhase ){
			m_InitPhase = data.Request( m_RequestKind, m_RequestParam, 0, 0f, string.Empty, null, false );
			return;
		}
		if( !data.IsComplete() ){ return; }
		data.ClearContinueFlag();
		ChangePhase( m_NextPhase );
	}

	/// <summary>
	/// データのロード: ユーザデータを反映し、ログインボーナスへ.
	/// </summary>
	void phaseLoadData()
	{
		LitJson.JsonData json = LitJson.JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
		MonoSingleton<UserData>.instance.SetNetBody( json["User"].ToJson() );
		ChangePhase( ePhase.LOGIN_BONUS );
	}

	/// <summary>
	/// 着せ替えのロード: 編成レスラー(RECEIVE_WRESTLER_EDIT)と編成パラメータ(RECEIVE_WRESTLER_EDIT_PARAM)の答えを
	/// UserData に反映し(分けたパラメータの保存がなければ見た目のパーツ)、PlayerWrestler に着せる.
	/// スタートの名前のシーンも、そのシーンの前にこれで着せる.
	/// </summary>
	public static void SetEditBody( string edit, string param )
	{
		UserData user = MonoSingleton<UserData>.instance;
		user.SetEditPartsId( edit );
		user.SetEditPartsIconId();
		string option = (string)LitJson.JsonMapper.ToObject( param )["option"];
		user.SetEditPartsParamId( option != string.Empty ? option : edit );
		user.SetEditPartsParamIconId();
		user.ApplyFullParam();
		GameObject.Find( "/GlobalGameMan/PlayerWrestler" ).GetComponent<WrestlerController>().SetEditPartsSaveData( edit, user.ShapeName );
	}

	/// <summary>
	/// ログインボーナス: 今日の分があればスタンプカード、閉じたらメールボックスへ.
	/// </summary>
	void phaseLoginBonus()
	{
		MenuServerDataMan data = MenuServerDataMan.GetComponent();
		if( !m_InitPhase ){
			if( data.AnalyzeLoginBonusGetItem() <= 0 ){
				Communicate( MenuServerDataMan.eKind.RECEIVE_MAIL, 1, ePhase.MAIL_OPEN );
				return;
			}
			if( m_Bonus == null ){
				m_Bonus = (Instantiate(m_WindowLoginBonusStampPrefab) as GameObject).GetComponent<WindowLoginBonusStamp>();
				m_Bonus.Init(false);
			}
			m_InitPhase = m_Bonus.Open( data.GetLoginBonusGetItemBonusID()[0] );
			return;
		}
		m_Bonus.UpdateInput();
		if( m_Bonus.GetConnectData().m_Condition == WindowLoginBonusStamp.eCondition.BACK_SCENE ){
			m_Bonus.Close();
			Communicate( MenuServerDataMan.eKind.RECEIVE_MAIL, 1, ePhase.MAIL_OPEN );
		}
	}

	/// <summary>
	/// メールボックスを開く.
	/// </summary>
	void phaseMailOpen()
	{
		if( !m_InitPhase ){
			m_Mail = (Instantiate(m_WindowMailPrefab) as GameObject).GetComponent<WindowMail>();
			m_Mail.Init(false);
			m_InitPhase = true;
			return;
		}
		if( m_Mail.Open() ){
			ChangePhase( ePhase.MAIL );
		}
	}

	/// <summary>
	/// メールボックス: 既読・受け取り・削除を通信し、閉じたらミッションカードへ.
	/// </summary>
	void phaseMail()
	{
		if( !m_InitPhase ){
			// 通信のあとの表示更新.
			if( m_MailCondition == WindowMail.eCondition.GET_MAIL ){ m_Mail.ChangeDispSelectTextual(); }
			if( m_MailCondition == WindowMail.eCondition.DELETE_MAIL ){ m_Mail.ChangeMailList(); }
			m_MailCondition = WindowMail.eCondition.NULL;
			m_InitPhase = true;
		}
		m_Mail.UpdateInput();
		WindowMail.ConnectData connect = m_Mail.GetConnectData();
		switch( connect.m_Condition ){
		case WindowMail.eCondition.READ_MAIL:	Communicate( MenuServerDataMan.eKind.TRANSMIT_READ_MAIL, connect.m_MailID, ePhase.MAIL );		break;
		case WindowMail.eCondition.GET_MAIL:	Communicate( MenuServerDataMan.eKind.TRANSMIT_GET_MAIL_ITEM, connect.m_MailID, ePhase.MAIL );	break;
		case WindowMail.eCondition.DELETE_MAIL:	Communicate( MenuServerDataMan.eKind.TRANSMIT_DELETE_MAIL, connect.m_MailID, ePhase.MAIL );	break;
		case WindowMail.eCondition.BACK_SCENE:
			m_Mail.Close();
			Communicate( MenuServerDataMan.eKind.RECEIVE_HAVE_CARD, 0, ePhase.MISSION_CARD );
			return;
		}
		m_MailCondition = connect.m_Condition;
	}

	/// <summary>
	/// ミッションカード: 達成したカードの進行を取得.
	/// </summary>
	void phaseMissionCard()
	{
		m_CardID = MenuServerDataMan.GetComponent().CheckEnableMissionCard( System.DateTime.Now );
		if( m_CardID <= 0 ){
			ChangePhase( ePhase.TUTORIAL );
			return;
		}
		Communicate( MenuServerDataMan.eKind.RECEIVE_PROGRESS_CARD, m_CardID, ePhase.CARD_REWARD );
	}

	/// <summary>
	/// カード報酬: 達成していて未受け取りなら受け取る.
	/// </summary>
	void phaseCardReward()
	{
		MenuServerDataMan.SelectMissionCardParam card = MenuServerDataMan.GetComponent().GetSelectMissionCardData();
		if( !card.m_IsComplete || card.m_IsFinish ){
			ChangePhase( ePhase.TUTORIAL );
			return;
		}
		Communicate( MenuServerDataMan.eKind.TRANSMIT_GET_CARD_REWARD, m_CardID, ePhase.CARD_RELOAD );
	}

	/// <summary>
	/// カード報酬ウインドウ: ボタンで閉じる.
	/// </summary>
	void phaseCard()
	{
		if( !m_InitPhase ){
			if( m_Card == null ){
				m_Card = (Instantiate(m_WindowCardRewardPrefab) as GameObject).GetComponent<WindowCardReward>();
				m_Card.Init(false);
			}
			m_InitPhase = m_Card.Open();
			return;
		}
		m_Card.UpdateInput();
		if( m_Card.GetConnectData().m_Condition == WindowCardReward.eCondition.INPUT_BUTTON ){
			ChangePhase( ePhase.TUTORIAL );
		}
	}

	/// <summary>
	/// チュートリアル: タップで進み、終わったらステップを保存.
	/// </summary>
	void phaseTutorial()
	{
		if( !m_InitPhase ){
			if( m_TutorialMan == null || !m_TutorialMan.IsReady() ){
				ChangePhase( ePhase.MAIN );
				return;
			}
			// チュートリアル開始.
			m_TutorialMan.Play();
			m_InitPhase = true;
			return;
		}
		if( m_TutorialMan.IsFinish() ){
			MonoSingleton<UserData>.instance.Save();
			ChangePhase( ePhase.MAIN );
		}
	}

	/// <summary>
	/// 通信してから次のフェーズへ.
	/// </summary>
	void Communicate( MenuServerDataMan.eKind kind, int param, ePhase next )
	{
		m_RequestKind	= kind;
		m_RequestParam	= param;
		ChangePhase( ePhase.COMMUNICATION, next );
	}

	/// <summary>
	/// フェーズ変更.
	/// </summary>
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		m_Phase		= phase;
		m_NextPhase	= next;
		m_InitPhase	= false;
	}
}
