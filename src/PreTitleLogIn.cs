/*
 * Picks the player's account and the next scene at start-up. If no usable user id is saved, it
 * registers a new user with the OS name and version and stores the returned username and password.
 * Whether the user is new or existing, it then logs in and loads user data into UserData. As in
 * the other pre-title scene, Update runs one phase method per frame, and ChangePhase resets
 * m_InitPhase so each phase sends its request once and then polls NetworkUtility. The final phase
 * reads m_CreatedUser and UserData.InitStep to load either "WrestlerMaking" or
 * "PreTitleCommunicationData".
 */
using UnityEngine;
using System;
using LitJson;

public class PreTitleLogIn : MonoBehaviour {
	/// <summary>
	/// Instantiated once in Awake and parented under the GlobalScriptMan object.
	/// </summary>
	[SerializeField] GameObject		m_TutorialDialogPrefab;
	enum ePhase
	{
		//----.----.----.----.----.----.----.----
		CHECK_USER_DATA,
		COMMUNICATION_ADD_USER,
		COMMUNICATION_LOG_IN,
		COMMUNICATION_LOAD_USER_DATA,
		FADE_IN,
		FADE_OUT,
		WAIT,
		NEXT_LEVEL,
		MAX,
		NULL = -1,
	};
	ePhase		m_Phase;
	ePhase		m_NextPhase;
	bool		m_InitPhase;
	/// <summary>
	/// Counted down by Time.deltaTime in the WAIT phase, which advances once it reaches zero or
	/// below.
	/// </summary>
	float		m_WaitTimer;
	/// <summary>
	/// True when a usable user id was already saved at the check; false sends the flow through
	/// registration and later to the WrestlerMaking scene.
	/// </summary>
	bool		m_CreatedUser;
	/// <summary>
	/// OS name and version are filled only on the registration path; they are sent with the
	/// add-user request and appear in the failure logs.
	/// </summary>
	string		m_OSName;
	string		m_OSVersion;

	Waiting		m_Waiting;

	//----.----.----.----.----.----.----.----
	void Awake () {
		gameObject.AddComponent<GlobalScriptManLoader>();
		MenuServerDataMan.AddComponent();
		MenuCommon.InitializeScene();

		GameObject dialog = (GameObject)Instantiate(m_TutorialDialogPrefab);
		// Requires an object named GlobalScriptMan to exist at this point; Find returns null
		// otherwise and the parent assignment throws.
		GameObject g = GameObject.Find("GlobalScriptMan");
		dialog.transform.parent = g.transform;

		// 情報初期化
		m_Phase = ePhase.NULL;
		m_NextPhase = ePhase.NULL;
		m_InitPhase = false;
		m_WaitTimer = 0.0f;
		m_CreatedUser = false;
		m_OSName = string.Empty;
		m_OSVersion = string.Empty;

		m_Waiting = gameObject.GetComponent<Waiting>();

		ChangePhase( ePhase.CHECK_USER_DATA );
	}
	
	//----.----.----.----.----.----.----.----
	void Update () {
		switch( m_Phase )
		{
		case ePhase.CHECK_USER_DATA:
			phaseCheckUserData();
			break;
		case ePhase.COMMUNICATION_ADD_USER:
			phaseCommunicationAddUser();
			break;
		case ePhase.COMMUNICATION_LOG_IN:
			phaseCommunicationLogIn();
			break;
		case ePhase.COMMUNICATION_LOAD_USER_DATA:
			phaseCommunicationLoadUserData();
			break;
		case ePhase.FADE_IN:
			phaseFadeIn();
			break;
		case ePhase.FADE_OUT:
			phaseFadeOut();
			break;
		case ePhase.WAIT:
			phaseWait();
			break;
		case ePhase.NEXT_LEVEL:
			phaseNextLevel();
			break;
		}
	}
	
	//----.----.----.----.----.----.----.----
	void OnDestroy ()
	{
	}
	
	//----.----.----.----.----.----.----.----
	// フェーズ実行
	//----.----.----.----.----.----.----.----
	void phaseCheckUserData()
	{
		if( m_InitPhase == false )
		{
			// 通信中アイコン表示
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );
			MonoSingleton<IconMan>.instance.SetOffsetPos( IconMan.eKind.COMMUNICATION, new Vector2( 320.0f, 240.0f ) );

			// 待機中アイコン表示
			m_Waiting.SetExec( true );

			m_InitPhase = true;
		}
		else
		{
			// CheckNullText is true for null, empty, "null", "Null" or "NULL", so a saved id of
			// "NULL" counts as no user and leads to registration.
			m_CreatedUser = CheckNullText( MonoSingleton<UserData>.instance.UserId ) ? false : true;
			if( m_CreatedUser == false )
			{
				// Captured here so retries of the add-user request send the same values.
				m_OSName = SystemInfo.operatingSystem;
				m_OSVersion = System.Environment.OSVersion.Version.ToString();
				ChangePhase( ePhase.COMMUNICATION_ADD_USER );
			}
			else
			{
				ChangePhase( ePhase.COMMUNICATION_LOG_IN );
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationAddUser()
	{
		if( m_InitPhase == false )
		{
			// 通信開始
			string[] paramList = { m_OSName, m_OSVersion };
			// Parameters go in the order OS name, then OS version.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0101, paramList );

			// The communication icon is set again here because this phase can be re-entered on
			// retry.
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );
			m_InitPhase = true;
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					MonoSingleton<NetworkUtility>.instance.DebugLogData();
					// A successful HTTP result still counts as failure when the body is empty or
					// null text, or its JSON status is "faild" or contains "err"; the phase is
					// then re-entered, which resends the request on the next frame.
					if( CheckNullText( MonoSingleton<NetworkUtility>.instance.GetData(), true ) == true )
					{
						Debug.LogError("Failed regist user. os:" + m_OSName + ", os ver:" + m_OSVersion);
						// リトライ
						ChangePhase( ePhase.COMMUNICATION_ADD_USER );
					}
					else
					{
						JsonData json = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
						// Expects the response to hold User.username and User.password as strings;
						// they are stored with InitStep 1 and saved before logging in.
						string userId = (string)json["User"]["username"];
						string password = (string)json["User"]["password"];
						MonoSingleton<UserData>.instance.UserId = userId;
						MonoSingleton<UserData>.instance.Password = password;
						MonoSingleton<UserData>.instance.InitStep = 1;
						MonoSingleton<UserData>.instance.Save();

						// 次
						ChangePhase( ePhase.COMMUNICATION_LOG_IN );
					}
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						// 通信開始
						string[] paramList = { m_OSName, m_OSVersion };
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0101, paramList );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLogIn()
	{
		if( m_InitPhase == false )
		{
			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0102 );
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );
			m_InitPhase = true;
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// Uses the same body check as registration.
					if( CheckNullText( MonoSingleton<NetworkUtility>.instance.GetData(), true ) == true )
					{
						Debug.LogError("Failed log in user. os:" + m_OSName + ", os ver:" + m_OSVersion + ", user id:" + MonoSingleton<UserData>.instance.UserId);
						// リトライ
						MonoSingleton<UserData>.instance.UserId = "null";
						ChangePhase( ePhase.CHECK_USER_DATA );
					}
					else
					{
						// 次
						ChangePhase( ePhase.COMMUNICATION_LOAD_USER_DATA );
					}
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						// 通信開始
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0102 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadUserData()
	{
		if( m_InitPhase == false )
		{
			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0201 );
			m_InitPhase = true;
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// ユーザーデータ設定
					MonoSingleton<UserData>.instance.SetNetBody( MonoSingleton<NetworkUtility>.instance.GetData() );

					// Turns off the waiting display started in CHECK_USER_DATA once user data is
					// loaded.
					m_Waiting.SetExec( false );

					ChangePhase( ePhase.NEXT_LEVEL );
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						// 通信開始
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0201 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseFadeIn()
	{
		if( MonoSingleton<FadeScreen>.instance.FadeIn() == true )
		{
			ChangePhase( m_NextPhase );
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseFadeOut()
	{
		if( MonoSingleton<FadeScreen>.instance.FadeOut() == true )
		{
			ChangePhase( m_NextPhase );
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseWait()
	{
		// Example: a timer of 0.5 at 60 frames per second reaches zero after about 30 frames, then
		// m_NextPhase is entered.
		m_WaitTimer -= Time.deltaTime;
		if( m_WaitTimer <= 0.0f )
		{
			ChangePhase( m_NextPhase );
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseNextLevel()
	{
		// The first frame only sets the flag; the scene is chosen and loaded on the next frame.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;
		}
		else
		{
			MenuCommon.FinalizeScene();
			// 新規ユーザーなのでプロフィールシーンへ
			if( m_CreatedUser == false )
			{
				MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );
				MonoSingleton<GameDataMan>.instance.CacheClear();
				Application.LoadLevel("WrestlerMaking");
			}
			else
			{
				// An existing user whose InitStep is still 1 goes to WrestlerMaking like a new
				// user. Any other step is set to 2, saved, and sent to PreTitleCommunicationData,
				// whose first phase sets the communication icon again.
				if( MonoSingleton<UserData>.instance.InitStep == 1 )
				{
					MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );
					MonoSingleton<GameDataMan>.instance.CacheClear();
					Application.LoadLevel("WrestlerMaking");
				}
				else
				{
					// 要素矛盾が出たので移動から再移動
					MonoSingleton<UserData>.instance.InitStep = 2;
					MonoSingleton<UserData>.instance.Save();
					MonoSingleton<GameDataMan>.instance.CacheClear();
					Application.LoadLevel("PreTitleCommunicationData");
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	// フェーズ変更
	//----.----.----.----.----.----.----.----
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		// Same reset as in the other pre-title scene: the new phase runs its setup on its next
		// Update.
		m_Phase = phase;
		m_NextPhase = next;
		m_InitPhase = false;
	}
	
	//----.----.----.----.----.----.----.----
	// 文字列が空かどうかチェック
	//----.----.----.----.----.----.----.----
	bool CheckNullText( string text, bool checkResult = false )
	{
		// Returns true for null, empty and the three casings of "null"; other casings such as
		// "nULL" are not caught here.
		if( text == null || text == "null" || text == "Null" || text == "NULL" || text == string.Empty )
		{
			return true;
		}
		// With checkResult, any text other than "[]" is parsed as JSON. Example:
		// {"status":"error"} contains "err" and returns true, while {"status":"ok"} returns false.
		if( checkResult == true && text != "[]" )
		{
			// エラーステータスなら失敗扱い
			JsonData json = JsonMapper.ToObject( text );
			if( MenuCommon.IsJsonDataContainsKey( json, "status" ) == true )
			{
				// The status value is cast to string, so a non-string status value throws here.
				string status = (string)json["status"];
				if( status == "faild" )
				{
					return true;
				}
				if( status.IndexOf( "err" ) >= 0 )
				{
					return true;
				}
			}
		}
		return false;
	}
}
