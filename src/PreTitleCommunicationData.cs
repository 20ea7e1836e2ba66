/*
 * Downloads a fixed chain of server data sets into singleton holders, one phase at a time, then
 * loads the title screen. The data sets are skill, user skill, wrestler, edit parts, user edit
 * parts, consume item, user consume item, achievement and card mission. Awake sets up the scene
 * and enters the first phase, and Update calls the method for the current m_Phase once per frame.
 * Each network phase sends its request on the first frame, then polls NetworkUtility until IsEnd,
 * stores GetData in the matching singleton and calls ChangePhase for the next phase, so every load
 * waits for the one before it. After the loads it reads a regulation JSON, sends user data only
 * when UserData.InitRetryBoss is set, and finishes in NEXT_LEVEL, which saves and loads the
 * "Title" scene.
 */
using UnityEngine;

public class PreTitleCommunicationData : MonoBehaviour {
	/// <summary>
	/// Phases listed in the order the chain walks them, except FADE_IN and FADE_OUT, which are
	/// entered through ChangePhase with a follow-up phase; MAX and NULL have no case in Update, so
	/// while m_Phase is NULL (as it is until Awake calls ChangePhase) Update does nothing.
	/// </summary>
	enum ePhase
	{
		//----.----.----.----.----.----.----.----
		COMMUNICATION_LOAD_SKILL_INFO,
		COMMUNICATION_LOAD_USER_SKILL,
		COMMUNICATION_LOAD_WRESTLER_INFO,
		COMMUNICATION_LOAD_EDIT_PARTS_INFO,
		COMMUNICATION_LOAD_USER_EDIT_PARTS,
		COMMUNICATION_LOAD_CONSUME_ITEM_INFO,
		COMMUNICATION_LOAD_USER_CONSUME_ITEM,
		COMMUNICATION_LOAD_ACHIEVEMENT_INFO,
		COMMUNICATION_LOAD_CARD_MISSION_INFO,
		COMMUNICATION_LOAD_REGULATION_TEXT,
		COMMUNICATION_SAVE_USER_DATA,
		FADE_IN,
		FADE_OUT,
		NEXT_LEVEL,
		MAX,
		NULL = -1,
	};
	/// <summary>
	/// Phase whose method Update calls this frame.
	/// </summary>
	ePhase		m_Phase;
	/// <summary>
	/// Phase a fade phase switches to once its fade reports done; ChangePhase resets it to NULL
	/// unless a second argument is given.
	/// </summary>
	ePhase		m_NextPhase;
	/// <summary>
	/// False on the first Update of a phase, so each phase method can run its one-time setup
	/// (usually sending a request) before it starts polling on later frames.
	/// </summary>
	bool		m_InitPhase;
	/// <summary>
	/// Waiting component on this GameObject, switched on in the first phase and off once the
	/// regulation data is loaded.
	/// </summary>
	Waiting		m_Waiting;

	//----.----.----.----.----.----.----.----
	// Use this for initialization
	void Awake () {
		// Scene setup runs before any phase, so the singletons used by the phase methods are in
		// place when Update first runs.
		gameObject.AddComponent<GlobalScriptManLoader>();
		MenuServerDataMan.AddComponent();
		MenuCommon.InitializeScene();

		// 情報初期化
		m_Phase = ePhase.NULL;
		m_NextPhase = ePhase.NULL;
		m_InitPhase = false;

		m_Waiting = gameObject.GetComponent<Waiting>();

		// Starts the chain; the first request is sent on the next Update, not here.
		ChangePhase( ePhase.COMMUNICATION_LOAD_SKILL_INFO );
	}
	
	//----.----.----.----.----.----.----.----
	// Update is called once per frame
	void Update () {
		// Dispatches to one phase method per frame; each method either does setup, polls, or
		// advances, so a phase always takes at least two frames.
		switch( m_Phase )
		{
		case ePhase.COMMUNICATION_LOAD_SKILL_INFO:
			phaseCommunicationLoadSkillInfo();
			break;
		case ePhase.COMMUNICATION_LOAD_USER_SKILL:
			phaseCommunicationLoadUserSkill();
			break;
		case ePhase.COMMUNICATION_LOAD_WRESTLER_INFO:
			phaseCommunicationLoadWrestlerInfo();
			break;
		case ePhase.COMMUNICATION_LOAD_EDIT_PARTS_INFO:
			phaseCommunicationLoadEditPartsInfo();
			break;
		case ePhase.COMMUNICATION_LOAD_USER_EDIT_PARTS:
			phaseCommunicationLoadUserEditParts();
			break;
		case ePhase.COMMUNICATION_LOAD_CONSUME_ITEM_INFO:
			phaseCommunicationLoadConsumeItem();
			break;
		case ePhase.COMMUNICATION_LOAD_USER_CONSUME_ITEM:
			phaseCommunicationLoadUserConsumeItem();
			break;
		case ePhase.COMMUNICATION_LOAD_ACHIEVEMENT_INFO:
			phaseCommunicationLoadAchievementInfo();
			break;
		case ePhase.COMMUNICATION_LOAD_CARD_MISSION_INFO:
			phaseCommunicationLoadCardMissionInfo();
			break;
		case ePhase.COMMUNICATION_LOAD_REGULATION_TEXT:
			phaseCommunicationLoadRegulationText();
			break;
		case ePhase.COMMUNICATION_SAVE_USER_DATA:
			phaseCommunicationSaveUserData();
			break;
		case ePhase.FADE_IN:
			phaseFadeIn();
			break;
		case ePhase.FADE_OUT:
			phaseFadeOut();
			break;
		case ePhase.NEXT_LEVEL:
			phaseNextLevel();
			break;
		}
	}

	//----.----.----.----.----.----.----.----
	void OnDestroy () {
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadSkillInfo()
	{
		// First frame: shows the communication icon and the waiting display once for the whole
		// chain, then sends this phase's request; later frames only poll.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;

			// 通信中アイコン表示
			MonoSingleton<IconMan>.instance.Set( IconMan.eKind.COMMUNICATION, 0.0f, 0.0f );
			MonoSingleton<IconMan>.instance.SetOffsetPos( IconMan.eKind.COMMUNICATION, new Vector2( 320.0f, 240.0f ) );

			// 待機中アイコン表示
			m_Waiting.SetExec( true );

			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1107 );
		}
		else
		{
			// Nothing happens until the request has ended; the phase simply repeats this check
			// every frame.
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				// On success the response text is handed to SkillInfo and the chain moves on; on
				// failure the else branch retries the same request.
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// 情報設定
					MonoSingleton<SkillInfo>.instance.SetInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );

					// 次
					ChangePhase( ePhase.COMMUNICATION_LOAD_USER_SKILL );
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						// Resends the same stub only when ErrorWait returns true; while it returns
						// false, this phase keeps calling ErrorWait each frame without sending
						// anything.
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1107 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadUserSkill()
	{
		// Same request/poll/retry pattern as the previous phase, without the icon setup, which
		// stays from the first phase.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;

			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1006 );
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					// The user skill response goes to SkillInfo through SetUserInfoData, a
					// separate call from the SetInfoData used for the previous response.
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// 情報設定
					MonoSingleton<SkillInfo>.instance.SetUserInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );

					// 次
					ChangePhase( ePhase.COMMUNICATION_LOAD_WRESTLER_INFO );
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1006 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadWrestlerInfo()
	{
		// Wrestler data load; same pattern, stored in WrestlerInfo.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;

			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1110 );
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// 情報設定
					MonoSingleton<WrestlerInfo>.instance.SetInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );

					// 次
					ChangePhase( ePhase.COMMUNICATION_LOAD_EDIT_PARTS_INFO );
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1110 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadEditPartsInfo()
	{
		// Edit parts data load, stored through EditPartsInfo.SetEditPartsData.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;

			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1105 );
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// 情報設定
					MonoSingleton<EditPartsInfo>.instance.SetEditPartsData( MonoSingleton<NetworkUtility>.instance.GetData() );

					// 次
					ChangePhase( ePhase.COMMUNICATION_LOAD_USER_EDIT_PARTS );
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1105 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadUserEditParts()
	{
		// User edit parts load, stored in the same EditPartsInfo singleton as the previous phase
		// through SetUserInfoData.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;

			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1004 );
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// 情報設定
					MonoSingleton<EditPartsInfo>.instance.SetUserInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );

					// 次
					ChangePhase( ePhase.COMMUNICATION_LOAD_CONSUME_ITEM_INFO );
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1004 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadConsumeItem()
	{
		// Consume item data load into ConsumeItemInfo.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;

			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1106 );
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// 情報設定
					MonoSingleton<ConsumeItemInfo>.instance.SetInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );

					// 次
					ChangePhase( ePhase.COMMUNICATION_LOAD_USER_CONSUME_ITEM );
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1106 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadUserConsumeItem()
	{
		// User consume item load into ConsumeItemInfo through SetUserInfoData.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;

			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1003 );
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// 情報設定
					MonoSingleton<ConsumeItemInfo>.instance.SetUserInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );

					// 次
					ChangePhase( ePhase.COMMUNICATION_LOAD_ACHIEVEMENT_INFO );
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1003 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadAchievementInfo()
	{
		if( m_InitPhase == false )
		{
			m_InitPhase = true;

			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1102 );
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					// Besides storing the data, this phase also calls AchievementInfo.ListSort
					// immediately afterwards, before moving on.
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// 情報設定
					MonoSingleton<AchievementInfo>.instance.SetInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );
					// リストソート
					MonoSingleton<AchievementInfo>.instance.ListSort();

					// 次
					ChangePhase( ePhase.COMMUNICATION_LOAD_CARD_MISSION_INFO );
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1102 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadCardMissionInfo()
	{
		// Card mission data load into MissionInfo; the last network phase before the regulation
		// step.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;

			// 通信開始
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1401 );
		}
		else
		{
			if( MonoSingleton<NetworkUtility>.instance.IsEnd() == true )
			{
				if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == true )
				{
					MonoSingleton<NetworkUtility>.instance.DebugLogData();

					// 情報設定
					MonoSingleton<MissionInfo>.instance.SetInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );

					// 次
					ChangePhase( ePhase.COMMUNICATION_LOAD_REGULATION_TEXT );
				}
				else
				{
					// 失敗したらリトライ
					if( MonoSingleton<NetworkUtility>.instance.ErrorWait( GameConstants.eMenuID.NULL ) == true )
					{
						MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1401 );
					}
				}
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationLoadRegulationText()
	{
		// No request here: the first frame only sets the flag, then each later frame calls
		// LoadJson until it returns true, and only then is the JSON analysed.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;
		}
		else
		{
			// json読み込み
			if( MonoSingleton<RegulationBattleInfo>.instance.LoadJson() == true )
			{
				// json解析
				bool ret = MonoSingleton<RegulationBattleInfo>.instance.AnalyzeJson();
				// An analysis failure only logs a warning; the phase still sets the open event and
				// advances, so later code runs with whatever RegulationBattleInfo holds.
				if( ret == false )
				{
					// jsonの構造がおかしい(解析エラー)
					Debug.LogWarning("限定線情報の初期化に失敗しました");
				}

				// 開催するイベントを設定する
				MonoSingleton<RegulationBattleInfo>.instance.SetOpenSeriesEventID(0, 0, 0);

				// The waiting display started in the first phase is switched off here, after every
				// load has finished.
				m_Waiting.SetExec( false );

				// 次
				ChangePhase( ePhase.COMMUNICATION_SAVE_USER_DATA );
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseCommunicationSaveUserData()
	{
		// When InitRetryBoss is false no request is made: the phase fades out and then goes to
		// NEXT_LEVEL. Otherwise it builds the retry boss and extra fight texts and asks
		// MenuServerDataMan to send the user data.
		if( m_InitPhase == false )
		{
			if( MonoSingleton<UserData>.instance.InitRetryBoss == false )
			{
				ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
				return;
			}

			// These two calls sit before the Request check, so each frame on which Request returns
			// false repeats them along with the request attempt, because m_InitPhase stays false.
			MonoSingleton<UserData>.instance.CreateRetryBossText();
			MonoSingleton<UserData>.instance.CreateExtraFightText();

			if( MenuServerDataMan.GetComponent().Request( MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA ) == false )
			{
				return;
			}
			Debug.Log("Init user data retry boss[" + MonoSingleton<UserData>.instance.InitRetryBoss + "]");
			// Set only after the request was accepted, so polling starts on the next frame.
			m_InitPhase = true;
		}
		else
		{
			// Waits for the transmission to complete, then clears InitRetryBoss so a later pass
			// through this phase takes the no-request path, and goes straight to NEXT_LEVEL
			// without the fade.
			if( MenuServerDataMan.GetComponent().IsComplete() == true )
			{
				MonoSingleton<UserData>.instance.InitRetryBoss = false;
				ChangePhase( ePhase.NEXT_LEVEL );
			}
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseFadeIn()
	{
		// FadeIn is called every frame until it reports true, then m_NextPhase is entered;
		// ChangePhase without a second argument also resets m_NextPhase to NULL.
		if( MonoSingleton<FadeScreen>.instance.FadeIn() == true )
		{
			ChangePhase( m_NextPhase );
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseFadeOut()
	{
		// Same as the fade-in, using FadeOut; the InitRetryBoss-false path reaches NEXT_LEVEL
		// through this.
		if( MonoSingleton<FadeScreen>.instance.FadeOut() == true )
		{
			ChangePhase( m_NextPhase );
		}
	}
	
	//----.----.----.----.----.----.----.----
	void phaseNextLevel()
	{
		// Split over two frames: the first sets extra fight data, saves UserData only when
		// InitAddData returns true and clears the communication icon; the second tears down the
		// scene and loads Title.
		if( m_InitPhase == false )
		{
			m_InitPhase = true;

			// 挑戦ブロック情報をセット
			MonoSingleton<ExtraFightInfo>.instance.SetInfoData();

			if( MonoSingleton<UserData>.instance.InitAddData() == true )
			{
				MonoSingleton<UserData>.instance.Save();
			}
			MonoSingleton<IconMan>.instance.Reset( IconMan.eKind.COMMUNICATION );
		}
		else
		{
			// Scene teardown and cache clearing happen before LoadLevel, on the frame after the
			// save.
			MenuCommon.FinalizeScene();
			MonoSingleton<GameDataMan>.instance.CacheClear();
			Application.LoadLevel("Title");
		}
	}
	
	//----.----.----.----.----.----.----.----
	// フェーズ変更
	//----.----.----.----.----.----.----.----
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		// Resets m_InitPhase so the new phase runs its setup on its next Update; passing the
		// current phase restarts it from that setup.
		m_Phase = phase;
		m_NextPhase = next;
		m_InitPhase = false;
	}
	
}
