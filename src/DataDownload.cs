/*
 * Drives the startup screen that checks service status and brings locally stored game data up to
 * date before the login scene loads. Update calls one phase method per frame, chosen by m_Phase.
 * The early checks (service end, maintenance window, link list, server status, client version,
 * pending purchases, share text, battle parameters) each start a request once under the
 * m_InitPhase guard, poll until it ends, and move on through ChangePhase; a blocking outcome shows
 * a dialog and quits. The asset phases then set m_Phase directly in START/WAIT pairs, choosing
 * between a full pack install, a per-file update and a short simulated progress run. m_NextPhase
 * names the phase that follows a fade and, when it is NEXT_LEVEL, tells the version phase to save
 * the server list instead of comparing it.
 */
#define RELEASE
using Ionic.Zip;
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataDownload : MonoBehaviour
{
	//------------------------------------------------------
	enum eSprite
	{
		/// <summary>
		/// Order must match the entries in m_GuiSpriteLayout, because Awake creates sprite i from
		/// m_SpriteInit[i]; the first four are the animations picked by index in Awake, and MAX is
		/// the array length.
		/// </summary>
		GIANT_SWING_ANIM = 0,
		CHOP_ANIM,
		ROLLING_CREADLE_ANIM,
		SQUAT_ANIM,
		DOWNLOAD_BG,
		DATA_DOWNLOAD,
		DATA_INSTALL,
		DATA_CHECK,
		DOWNLOAD_GAUGE_BASE,
		DOWNLOAD_GAUGE,
		MAINTENANCE_BG,
		MAX
	};

	/// <summary>
	/// Phases run one per frame through Update; NULL is the default "no follow-up" value that
	/// ChangePhase stores in m_NextPhase.
	/// </summary>
	enum ePhase
	{
		DOWNLOAD_SERVICE_END_FILE = 0,
		DISP_SERVICE_END,
		DOWNLOAD_SERVER_MAINTENANCE_FILE,
		DISP_SERVER_MAINTENANCE,
		DOWNLOAD_REFERENCE_URL,
		COMMUNICATION_SERVER_CONDITION,
		DISP_SERVER_CONDITION,
		RETRY_SERVER_CONDITION,
		RETRY_SERVER_WAIT,
		DOWNLOAD_CLIENT_VERSION_UPDATE_FILE,
		DISP_CLIENT_VERSION_UPDATE,
		CHECK_PURCHASE,
		DOWNLOAD_SNS_MESSAGE_FILE,
		DOWNLOAD_BATTLE_PARAM_FILE,
		FILE_CHECK,
		ZIP_FILE_DOWNLOAD_START,
		ZIP_FILE_DOWNLOAD_WAIT,
		ZIP_DOWNLOAD_START,
		ZIP_DOWNLOAD_WAIT,
		ZIP_INSTALL_START,
		ZIP_INSTALL_WAIT,
		VERSION_FILE_DOWNLOAD_START,
		VERSION_FILE_DOWNLOAD_WAIT,
		FILE_DOWNLOAD_START,
		FILE_DWONLOAD_WAIT,
		FILE_DOWNLOAD_WITHOUT_START,
		FILE_DOWNLOAD_WITHOUT_WAIT,
		FADE_IN,
		FADE_OUT,
		NEXT_LEVEL,
		MAX,

		NULL = -1
	};

	/// <summary>
	/// Full pixel width of the progress gauge at ratio 1.0; setProgressBar scales it, so 0.25 gives
	/// 97.5.
	/// </summary>
	const float PROGRESS_BAR_WIDTH = 390.0f;
	const float DEFAULT_TRAINING_TIME = 0.1f;

	[SerializeField] GameObject m_Gui;
	[SerializeField] GameObject m_Btn;
	[SerializeField] GameObject m_Font;
	[SerializeField] TextAsset m_GuiSpriteLayout;

	//------------------------------------------------------
	GameSpriteMan.SpriteInit[] m_SpriteInit;
	GameSprite2D[] m_Sprite;
	/// <summary>
	/// One of the four animation sprites, chosen at random in Awake and shown only while data is
	/// being prepared.
	/// </summary>
	GameSprite2D m_AnimSprite;
	GameFont m_Counter;

	Waiting m_Waiting;

	/// <summary>
	/// m_NextPhase is read by the fade phases when their fade completes.
	/// phaseVersionFileDownloadWait also checks whether it equals NEXT_LEVEL to tell a post-install
	/// pass from a comparison pass.
	/// </summary>
	ePhase m_Phase;
	ePhase m_NextPhase;

	/// <summary>
	/// False on the first frame of a ChangePhase-driven phase, so the request or dialog is started
	/// exactly once; resetting it to false makes the phase start over on the next frame (used for
	/// retries).
	/// </summary>
	bool m_InitPhase;
	/// <summary>
	/// Seconds spent in the current phase, reset by ChangePhase; only phaseRetryServerWait reads
	/// it.
	/// </summary>
	float m_PhaseTimer;
	/// <summary>
	/// Message carried from a check phase to the dialog phase it switches to.
	/// </summary>
	string m_PhaseText;

	ZipFile m_ZipFile;
	/// <summary>
	/// Shared counter: the entry index inside m_ZipFile during pack install, and the index into
	/// m_DownloadFileList during per-file download.
	/// </summary>
	int m_FileCount;

	Dictionary<string, string> m_NetFileVersion;
	Dictionary<string, string> m_LocalFileVersion;
	List<string> m_DownloadFileList;
	/// <summary>
	/// Fake progress ratio for the no-download path, raised by 0.05 per frame until it reaches 1.0.
	/// </summary>
	float m_DownloadWithoutTime;

	List<string> m_PackFileList;
	/// <summary>
	/// Index into m_PackFileList, first counting downloaded packs and then, after being reset to 0,
	/// counting installed packs.
	/// </summary>
	int m_PackFileCount;
	/// <summary>
	/// Total entries across all packs, computed once all packs are on disk; m_ZipTotalCount counts
	/// entries extracted so far so the install bar spans every pack.
	/// </summary>
	int m_ZipMaxCount;
	int m_ZipTotalCount;

	/// <summary>
	/// Last ret_id from the server status check; phaseDispServerCondition opens the update page
	/// only when it is 2.
	/// </summary>
	int m_ServerCheck;

	/// <summary>
	/// Shapes of the JSON text files fetched by the check phases; LitJson maps fields by these
	/// member names, so renaming a field breaks the mapping.
	/// </summary>
	public class ServiceEndCheck
	{
		public string end_date;
		public string end_message;
	}
	public class ClientVersionCheck
	{
		public int client_ver;
		public int server_ver;
		public string release_date;
	}
	public class MaintenanceCheck
	{
		public string maintenance_start;
		public string maintenance_end;
	}
	public class SnsMessageCheck
	{
		public string sns_string1;
		public string sns_string2;
	}


	//------------------------------------------------------
	/*************************************************
	*************************************************/
	void Awake()
	{
		// Must come before any other call here, as the existing note explains; later lines already
		// use MonoSingleton managers.
		this.gameObject.AddComponent<GlobalScriptManLoader>();	// GlobalScriptManLoaderがAwakeで各Managerをロードしてくる前にGlobalManagerにアクセスされると落ちるのでその問題に対応

		// Runs at 60 fps while downloading; phaseNextLevel restores 30 before leaving the scene.
		Application.targetFrameRate = 60;
		MenuCommon.InitializeScene();


		//------------------------------------------------------
		// スプライト生成.

		// GUI用.

		// データロード、スプライトインス作成.
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteLayout, -1);

		// スプライト生成.
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		// Every sprite starts hidden on the front layer; phases reveal what they need.
		for(int i = 0; i < (int)eSprite.MAX; i ++)
		{
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			m_Sprite[i].SetVisible(false);
		}

		// The four animation sprites get UV animations that all use DEFAULT_TRAINING_TIME, and
		// they stay disabled until a download phase enables the chosen one.
		m_Sprite[(int)eSprite.GIANT_SWING_ANIM].SetUvAnim(8, 122.0f, 128.0f, DEFAULT_TRAINING_TIME, false);
		m_Sprite[(int)eSprite.CHOP_ANIM].SetUvAnim(13, 180.0f, 128.0f, DEFAULT_TRAINING_TIME, false);
		m_Sprite[(int)eSprite.ROLLING_CREADLE_ANIM].SetUvAnim(12, 160.0f, 128.0f, DEFAULT_TRAINING_TIME, false);
		m_Sprite[(int)eSprite.SQUAT_ANIM].SetUvAnim(10, 86.0f, 128.0f, DEFAULT_TRAINING_TIME, false);

		{
			// Weighted pick of the animation: weights 40, 35, 5 and 20 sum to 100, matching
			// Random.Range(0, 100), which yields 0 to 99. For example, ratio 77 gives running sums
			// 40, 75, 80, so index 2 is chosen; any ratio below 40 picks index 0.
			int[] animSpriteRatio = new int[4] { 40, 35, 5, 20 };
			int animSpriteIdx = 0;
			int ratio = UnityEngine.Random.Range(0, 100);
			int ratioSum = 0;
			for(int i = 0; i < animSpriteRatio.Length; i++)
			{
				ratioSum += animSpriteRatio[i];
				if(ratioSum > ratio)
				{
					animSpriteIdx = i;
					break;
				}
			}
			m_AnimSprite = m_Sprite[animSpriteIdx];
			m_AnimSprite.SetVisible(false);
			m_AnimSprite.UvAnimEnable(false);
		}

		// Hides the background, labels, gauge and maintenance image, leaving DATA_INSTALL as set
		// above.
		for(int i = (int)eSprite.DOWNLOAD_BG; i < (int)eSprite.MAX; i ++)
		{
			if (i == (int)eSprite.DATA_INSTALL)
				continue;
			m_Sprite[i].SetVisible(false);
		}

		// Collapses the gauge to zero width before anything can show it.
		setProgressBar(0);


		//------------------------------------------------------
		m_Counter = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480.0f, 440.0f, string.Empty, m_Font.transform);
		m_Counter.SetSize(0.75f);			// 文字サイズ.
		m_Counter.SetVisible(false);		// 見えない.
		m_Counter.SetAnchor(TextAnchor.MiddleCenter);


		//------------------------------------------------------
		m_Waiting = gameObject.GetComponent<Waiting>();

		// The scene opens with a fade-in, and when it completes phaseFadeIn moves to m_NextPhase,
		// so the first real step is the service-end check.
		m_Phase = ePhase.FADE_IN;
		m_NextPhase = ePhase.DOWNLOAD_SERVICE_END_FILE;

		m_InitPhase = false;
		m_PhaseTimer = 0.0f;
		m_PhaseText = string.Empty;

		m_ZipFile = null;
		m_FileCount = 0;

		m_NetFileVersion = null;
		m_LocalFileVersion = null;
		m_DownloadFileList = new List<string>();
		m_DownloadWithoutTime = 0;

		m_PackFileList = null;
		m_PackFileCount = 0;

		m_ServerCheck = 0;

		MonoSingleton<GameScreenMan>.instance.SetFrameVisible(false);
	}

	/*************************************************
	*************************************************/
	void Update()
	{
		// Any value without a case here (MAX, NULL) makes Update do nothing, which stalls the
		// scene.
		switch( m_Phase )
		{
			case ePhase.DOWNLOAD_REFERENCE_URL:					phase_Download_ReferenceURL(); break;

			case ePhase.DOWNLOAD_SERVICE_END_FILE:				phaseDownloadServiceEndFile(); break;
			case ePhase.DISP_SERVICE_END:						phaseDispServiceEnd(); break;

			case ePhase.DOWNLOAD_SERVER_MAINTENANCE_FILE:		phaseDownloadServerMaintenanceFile(); break;
			case ePhase.DISP_SERVER_MAINTENANCE:				phaseDispServerMaintenance(); break;

			case ePhase.COMMUNICATION_SERVER_CONDITION:			phaseCommunicationServerCondition(); break;
			case ePhase.DISP_SERVER_CONDITION:					phaseDispServerCondition(); break;
			case ePhase.RETRY_SERVER_CONDITION:					phaseRetryServerCondition(); break;
			case ePhase.RETRY_SERVER_WAIT:						phaseRetryServerWait(); break;

			case ePhase.DOWNLOAD_CLIENT_VERSION_UPDATE_FILE:	phaseDownloadClientVersionUpdateFile(); break;
			case ePhase.DISP_CLIENT_VERSION_UPDATE:				phaseDispClientVersionUpdate(); break;

			case ePhase.CHECK_PURCHASE:							phaseCheckPurchase(); break;

			case ePhase.DOWNLOAD_SNS_MESSAGE_FILE:				phaseDownloadSnsMessageFile(); break;

			case ePhase.DOWNLOAD_BATTLE_PARAM_FILE:				phaseDownloadBattleParamFile(); break;

			case ePhase.FILE_CHECK:							phaseFileCheck(); break;

			//------------------------------------------------------
			case ePhase.ZIP_FILE_DOWNLOAD_START:			phaseZipFileDownloadStart(); break;
			case ePhase.ZIP_FILE_DOWNLOAD_WAIT:				phaseZipFileDownloadWait(); break;

			case ePhase.ZIP_DOWNLOAD_START:					phaseZipDownloadStart();	break;
			case ePhase.ZIP_DOWNLOAD_WAIT:					phaseZipDownloadWait();		break;

			case ePhase.ZIP_INSTALL_START:					phaseZipInstallStart();		break;
			case ePhase.ZIP_INSTALL_WAIT:					phaseZipInstallWait();		break;

			case ePhase.VERSION_FILE_DOWNLOAD_START:		phaseVersionFileDownloadStart();	break;
			case ePhase.VERSION_FILE_DOWNLOAD_WAIT:			phaseVersionFileDownloadWait();		break;

			//------------------------------------------------------
			case ePhase.FILE_DOWNLOAD_START:				phaseFileDownloadStart();		break;
			case ePhase.FILE_DWONLOAD_WAIT:					phaseFileDownloadWait();		break;

			case ePhase.FILE_DOWNLOAD_WITHOUT_START:		phaseFileDownloadWithoutStart();break;
			case ePhase.FILE_DOWNLOAD_WITHOUT_WAIT:			phaseFileDownloadWithoutWait();	break;

			//------------------------------------------------------
			case ePhase.FADE_IN:							phaseFadeIn();		break;
			case ePhase.FADE_OUT:							phaseFadeOut();		break;
			case ePhase.NEXT_LEVEL:							phaseNextLevel();	break;
		}
	}

	/*************************************************
	*************************************************/
	void phase_Download_ReferenceURL()
	{
		// Same poll pattern as the other text-file phases: start the read once, wait for
		// IsReadFile, and on failure re-arm m_InitPhase only when ErrorWait returns true, so the
		// read is retried on the next frame.
		if( ! m_InitPhase )
		{
			string URL = NetworkUtility.SP_PROW_RESOURCE_URL + "Text/url_list.txt";
			MonoSingleton<NetworkUtility>.instance.FileRead(URL);

			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		if( MonoSingleton<NetworkUtility>.instance.IsReadFile() == false )
		{
			// 終わっていない.
			return;
		}

		// 終了.
		if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == false )
		{
			// 失敗.
			if( MonoSingleton<NetworkUtility>.instance.ErrorWait() == true )
			{
				m_InitPhase = false;
			}
			return;
		}

		// 応答取得.
		string response = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
		JsonData refineData = JsonMapper.ToObject(response);

		// The six link entries under URL_LIST are passed to Set_URL in this fixed order, so the
		// array position is what identifies each link.
		string[] urlList = new string[6];

		urlList[0] = (string)refineData["URL_LIST"]["OFFICIAL_SITE"];
		urlList[1] = (string)refineData["URL_LIST"]["INQUIRY"];
		urlList[2] = (string)refineData["URL_LIST"]["INFORMATION"];
		urlList[3] = (string)refineData["URL_LIST"]["POLICY"];
		urlList[4] = (string)refineData["URL_LIST"]["SERIAL"];
		urlList[5] = (string)refineData["URL_LIST"]["REGULATION"];

		MonoSingleton<NetworkUtility>.instance.Set_URL(urlList);

		// 次の状態へ.
		ChangePhase(ePhase.COMMUNICATION_SERVER_CONDITION);
	}

	void phase_Dis_ReferenceURL()
	{
	}

	/*************************************************
	*************************************************/
	void phaseDownloadServiceEndFile()
	{
		// First gate: the service-end file decides whether the app may run at all.
		if( ! m_InitPhase )
		{
			string URL = NetworkUtility.SP_PROW_RESOURCE_URL + "Text/android_service_end.txt";
			MonoSingleton<NetworkUtility>.instance.FileRead(URL);

			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		if( MonoSingleton<NetworkUtility>.instance.IsReadFile() == false )
		{
			// 終わっていない.
			return;
		}

		// 終了.
		if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == false )
		{
			// 失敗.
			if( MonoSingleton<NetworkUtility>.instance.ErrorWait() == true )
			{
				m_InitPhase = false;
			}
			return;
		}

		// サービス終了カウントダウンテキスト取得.
		string response = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
		ServiceEndCheck checkData = LitJson.JsonMapper.ToObject<ServiceEndCheck>(response);

		// Parsed as local time by DateTime.Parse and compared with local now; once the end date
		// has passed, the server's own end_message is shown and the app quits.
		DateTime serviceEndDate = DateTime.Parse(checkData.end_date);
		DateTime now = System.DateTime.Now;
		
		if (serviceEndDate < now)
		{
			m_PhaseText = checkData.end_message;
			ChangePhase(ePhase.DISP_SERVICE_END);
		}
		else
		{
			ChangePhase(ePhase.DOWNLOAD_SERVER_MAINTENANCE_FILE);
		}
	}

	/*************************************************
	*************************************************/
	void phaseDispServiceEnd()
	{
		// Terminal phase: the only way out is OK, which closes the dialog and quits the
		// application.
		if( ! m_InitPhase )
		{
			MonoSingleton<GameDialog>.instance.OpenDialog(m_PhaseText, false, GameDialog.eType.OK);
			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		if( MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK) == true )
		{
			MonoSingleton<GameDialog>.instance.CloseDialog();
			Application.Quit();
		}
	}

	/*************************************************
	*************************************************/
	void phaseDownloadServerMaintenanceFile()
	{
		if (!m_InitPhase)
		{
			// Second gate: maintenance applies only strictly between maintenance_start and
			// maintenance_end.
			string URL = NetworkUtility.SP_PROW_RESOURCE_URL + "Text/android_server_maintenance.txt";
			MonoSingleton<NetworkUtility>.instance.FileRead(URL);

			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		if (MonoSingleton<NetworkUtility>.instance.IsReadFile() == false)
		{
			// 終わっていない.
			return;
		}

		// 終了.
		if (MonoSingleton<NetworkUtility>.instance.IsSuccess() == false)
		{
			// 失敗.
			if (MonoSingleton<NetworkUtility>.instance.ErrorWait() == true)
			{
				m_InitPhase = false;
			}
			return;
		}

		// サーバーメンテナンスカウントダウンテキスト取得.
		string response = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
		MaintenanceCheck checkData = LitJson.JsonMapper.ToObject<MaintenanceCheck>(response);
		DateTime maintenance_start = DateTime.Parse(checkData.maintenance_start);
		DateTime maintenance_end = DateTime.Parse(checkData.maintenance_end);
		DateTime now = System.DateTime.Now;

		if (maintenance_start < now && now < maintenance_end)
		{
			// The end time string is passed to the program text so the message can show when
			// maintenance finishes.
			m_PhaseText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.DD_MESSAGE_PLAY_SERVER_MAINTENANCE, checkData.maintenance_end);
			ChangePhase(ePhase.DISP_SERVER_MAINTENANCE);
		}
		else
		{
			// Outside the window the flow continues to the link list, which then leads to the
			// server status request.
			ChangePhase(ePhase.DOWNLOAD_REFERENCE_URL);
		}
	}

	/*************************************************
	*************************************************/
	void phaseDispServerMaintenance()
	{
		if (!m_InitPhase)
		{
			MonoSingleton<GameDialog>.instance.OpenDialog(m_PhaseText, false, GameDialog.eType.OK);
			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		if (MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK) == true)
		{
			MonoSingleton<GameDialog>.instance.CloseDialog();
			Application.Quit();
		}
	}

	/*************************************************
	*************************************************/
	void phaseCommunicationServerCondition()
	{
		if( ! m_InitPhase )
		{
			// The request body is this number turned into a string; it is sent as given.
			float TWITTER_MESSAGE = 0.71f;
			string[] json = { TWITTER_MESSAGE.ToString() };
			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0001, json);

			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		// Server requests are polled with IsEnd and read with GetData, unlike the text files,
		// which use IsReadFile and GetReadFileText.
		if( MonoSingleton<NetworkUtility>.instance.IsEnd() == false )
		{
			// 終わっていない.
			return;
		}

		// サーバ応答が帰ってきた.
		if(MonoSingleton<NetworkUtility>.instance.IsSuccess() == true)
		{
			// 処理成功.
			string response = MonoSingleton<NetworkUtility>.instance.GetData();
			JsonData refineData = JsonMapper.ToObject(response);

			// ret_id 0 continues, 2 asks for a client update, 1 shows the server's text and offers
			// a retry, and any other value shows a fixed maintenance message and ends in quit. A
			// reply without ret_id is treated like 0.
			if(MenuCommon.IsJsonDataContainsKey(refineData, "ret_id") == true)
			{
				// パラメーターがある.
				int retID = (int)refineData["ret_id"];
				string retText = (string)refineData["text"];

				m_ServerCheck = retID;
				if (retID == 0)
				{
					Debug.Log("バージョンチェック データベース：クライアント[" + GameDefine.CLIENT_VERSION + "] 本日[" + DateTime.Now + "] 結果[" + retID + "] = 正常");
					m_Sprite[(int)eSprite.MAINTENANCE_BG].SetVisible(false);
					ChangePhase(ePhase.DOWNLOAD_CLIENT_VERSION_UPDATE_FILE);
				}
				else if (retID == 2)
				{
					Debug.Log("バージョンチェック データベース：クライアント[" + GameDefine.CLIENT_VERSION + "] 本日[" + DateTime.Now + "] 結果[" + retID + "] = バージョンアップリクエスト");
					m_PhaseText = GetRequestClientUpdateText();
					ChangePhase(ePhase.DISP_SERVER_CONDITION);

				}
				else if (retID == 1)
				{
					// The maintenance background stays visible through the retry loop and is
					// hidden again only when a later attempt returns 0.
					m_Sprite[(int)eSprite.MAINTENANCE_BG].SetVisible(true);
					Debug.Log("バージョンチェック データベース：クライアント[" + GameDefine.CLIENT_VERSION + "] 本日[" + DateTime.Now + "] 結果[" + retID + "] = メンテナンス中");
					m_PhaseText = retText;
					ChangePhase(ePhase.RETRY_SERVER_CONDITION);
				}
				else
				{
					Debug.Log("バージョンチェック データベース：クライアント[" + GameDefine.CLIENT_VERSION + "] 本日[" + DateTime.Now + "] 結果[" + retID + "] = メンテナンス中");
					m_PhaseText = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NU_MESSAGE_SERVER_MAINTENANCE);
					ChangePhase(ePhase.DISP_SERVER_CONDITION);
				}
			}
			else
			{
				Debug.Log("バージョンチェック データベース：クライアント[" + GameDefine.CLIENT_VERSION + "] 本日[" + DateTime.Now + "] サーバーチェックで該当パラメータがない＝サーバーが古い");
				ChangePhase(ePhase.DOWNLOAD_CLIENT_VERSION_UPDATE_FILE);
			}
		}
		else if(MonoSingleton<NetworkUtility>.instance.ErrorWait() == true)
		{
			// リトライ.
			m_InitPhase = false;
		}
	}

	/*************************************************
	*************************************************/
	void phaseDispServerCondition()
	{
		// After OK the app always quits; for ret_id 2 the update page is opened first.
		if( ! m_InitPhase )
		{
			MonoSingleton<GameDialog>.instance.OpenDialog(m_PhaseText, false, GameDialog.eType.OK);
			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		if( MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK) == true )
		{
			MonoSingleton<GameDialog>.instance.CloseDialog();
			if (m_ServerCheck == 2)
			{
				OpenClientUpdateApplication();
			}
			Application.Quit();
		}
	}

	/*************************************************
	*************************************************/
	void phaseRetryServerCondition()
	{
		// Centres the dialog text for the server message, and the alignment is put back to Left on
		// OK so later dialogs are unaffected.
		if( ! m_InitPhase )
		{
			MonoSingleton<GameDialog>.instance.SetAlignment(TextAlignment.Center);
			MonoSingleton<GameDialog>.instance.OpenDialog(m_PhaseText, false, GameDialog.eType.OK);
			m_InitPhase = true;
			return;
		}

		if( MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK) == true )
		{
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);

			MonoSingleton<GameDialog>.instance.SetAlignment(TextAlignment.Left);
			MonoSingleton<GameDialog>.instance.CloseDialog();
			ChangePhase(ePhase.RETRY_SERVER_WAIT);
		}
	}

	/*************************************************
	 *************************************************/
	void phaseRetryServerWait()
	{
		// Shows the communication icon for two seconds and then re-sends the status request.
		// ChangePhase resets m_PhaseTimer, so each retry waits the full two seconds.
		if (!m_InitPhase)
		{
			MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION, 0.0f, 0.0f);
			m_InitPhase = true;
			return;
		}

		m_PhaseTimer += Time.deltaTime;
		if (m_PhaseTimer >= 2)
		{
			MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);
			ChangePhase(ePhase.COMMUNICATION_SERVER_CONDITION);
		}
	}

	/*************************************************
	*************************************************/
	void phaseDownloadClientVersionUpdateFile()
	{
		if( ! m_InitPhase )
		{
			// The server_ver from this file is stored in UserData whatever the comparison below
			// decides.
			string URL = NetworkUtility.SP_PROW_RESOURCE_URL + "Text/android_client_ver.txt";
			MonoSingleton<NetworkUtility>.instance.FileRead(URL);

			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		if( MonoSingleton<NetworkUtility>.instance.IsReadFile() == false )
		{
			// 終わっていない.
			return;
		}

		// 終了.
		if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == false )
		{
			// 失敗.
			if( MonoSingleton<NetworkUtility>.instance.ErrorWait() == true )
			{
				m_InitPhase = false;
			}
			return;
		}

		string response = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
		JsonData refineData = JsonMapper.ToObject(response);

		ClientVersionCheck clientVersion = new ClientVersionCheck();
		clientVersion.client_ver = (int)refineData["client_ver"];
		clientVersion.server_ver = (int)refineData["server_ver"];
		clientVersion.release_date = (string)refineData["release_date"];
		MonoSingleton<UserData>.instance.ServerVersion = clientVersion.server_ver;

		Debug.Log("バージョンチェック サーバーテキスト：クライアント定義[" + GameDefine.CLIENT_VERSION + "] 要求クライアントバージョン[" + clientVersion.client_ver + "] 現在のサーバーバージョン[" + clientVersion.server_ver + "] リリース[" + clientVersion.release_date + "] 本日[" + System.DateTime.Now + "]");
		// An update is forced only when the required client_ver is above the built-in version and
		// its release_date has passed. For example, client_ver 12 against a build of 11 with a
		// release date still in the future lets the app continue.
		if (clientVersion.client_ver > GameDefine.CLIENT_VERSION)
		{
			DateTime releaseDate = DateTime.Parse(clientVersion.release_date);
			DateTime now = System.DateTime.Now;

			if (releaseDate < now)
			{
				Debug.Log("クライアントバージョンアップリクエスト発生 : 旧テキスト式");
				m_PhaseText = GetRequestClientUpdateText();
				ChangePhase(ePhase.DISP_CLIENT_VERSION_UPDATE);
				return;
			}
		}
		ChangePhase(ePhase.CHECK_PURCHASE);
	}

	/*************************************************
	*************************************************/
	void phaseDispClientVersionUpdate()
	{
		// Opens the update page, then quits, so an outdated client cannot get past this phase.
		if( ! m_InitPhase )
		{
			MonoSingleton<GameDialog>.instance.OpenDialog(m_PhaseText, false, GameDialog.eType.OK);
			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		if( MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK) == true )
		{
			MonoSingleton<GameDialog>.instance.CloseDialog();
			OpenClientUpdateApplication();
			Application.Quit();
		}
	}

	/*************************************************
	*************************************************/
	void phaseCheckPurchase()
	{
		// With nothing pending this phase is skipped in its first frame; otherwise it sends the
		// stored purchases before continuing.
		if( ! m_InitPhase )
		{
			int count = MonoSingleton<UserData>.instance.GetPurchaseCount();

			if( count <= 0 )
			{
				ChangePhase(ePhase.DOWNLOAD_SNS_MESSAGE_FILE);
				return;
			}

			// Row i belongs to purchase id i and column 1 is the amount added to SpecialMoney, so
			// every purchase id must be 0 to 5 for the lookup to stay in range.
			int[,] moneyTable =
			{
				{2, 3},
				{4, 10},
				{9, 25},
				{15, 50},
				{28, 100},
				{56, 220},
			};

			// Money is added only in this first frame; the retry below re-sends the body without
			// adding it again.
			for( int i=0; i<count; i++ )
			{
				MonoSingleton<UserData>.instance.SpecialMoney += moneyTable[MonoSingleton<UserData>.instance.GetPurchaseId(i), 1];
			}

			string[] json = { MonoSingleton<UserData>.instance.GetNetBodyJson() };
			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0202, json);

			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		// Purchases are cleared and saved only after the server accepts the request, so pending
		// purchases remain stored until a send succeeds.
		if( MonoSingleton<NetworkUtility>.instance.IsEnd() == false )
		{
			return;
		}

		// サーバ応答が帰ってきた.
		if(MonoSingleton<NetworkUtility>.instance.IsSuccess() == true)
		{
			// 処理成功.
			MonoSingleton<UserData>.instance.PurchaseClear();
			MonoSingleton<UserData>.instance.Save();
			ChangePhase(ePhase.DOWNLOAD_SNS_MESSAGE_FILE);
		}
		else if(MonoSingleton<NetworkUtility>.instance.ErrorWait() == true)
		{
			// リトライ.
			string[] json = { MonoSingleton<UserData>.instance.GetNetBodyJson() };
			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0202, json);
		}
	}

	/*************************************************
	*************************************************/
	void phaseDownloadSnsMessageFile()
	{
		if( ! m_InitPhase )
		{
			// The two strings from this file are stored on NetworkUtility for later use.
			string URL = NetworkUtility.SP_PROW_RESOURCE_URL + "Text/twitter_message.txt";
			MonoSingleton<NetworkUtility>.instance.FileRead(URL);

			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		if( MonoSingleton<NetworkUtility>.instance.IsReadFile() == false )
		{
			// 終わっていない.
			return;
		}

		// 終了.
		if( MonoSingleton<NetworkUtility>.instance.IsSuccess() == false )
		{
			// 失敗.
			if( MonoSingleton<NetworkUtility>.instance.ErrorWait() == true )
			{
				m_InitPhase = false;
			}
			return;
		}

		// サーバーSNSテキスト取得.
		string response = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
		SnsMessageCheck snsMessage = LitJson.JsonMapper.ToObject<SnsMessageCheck>(response);

		MonoSingleton<NetworkUtility>.instance.Set_SnsMessage(snsMessage.sns_string1, snsMessage.sns_string2);

		// 次の状態に変更.
		ChangePhase(ePhase.DOWNLOAD_BATTLE_PARAM_FILE);
	}

	/*************************************************
	 *************************************************/
	void phaseDownloadBattleParamFile()
	{
		if (!m_InitPhase)
		{
			string URL = NetworkUtility.SP_PROW_RESOURCE_URL + "Text/battle_param.txt";
			// The minute-resolution timestamp in the query string makes the request URL change
			// each minute.
			URL = URL + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");
			MonoSingleton<NetworkUtility>.instance.FileRead(URL);

			// フェースを初期化済みにセット.
			m_InitPhase = true;
			return;
		}

		if (MonoSingleton<NetworkUtility>.instance.IsReadFile() == false)
		{
			// 終わっていない.
			return;
		}

		// 終了.
		if (MonoSingleton<NetworkUtility>.instance.IsSuccess() == false)
		{
			// 失敗.
			if (MonoSingleton<NetworkUtility>.instance.ErrorWait() == true)
			{
				m_InitPhase = false;
			}
			return;
		}

		// The table updates run only after a successful read and follow the parameter text being
		// set.
		BattleConst.SetBattleParamText();

		// スキルタイプ別必殺技存在テーブル更新.
		BattleConst.Set_SkillDiscipline();

		// 二連携必殺技適用テーブル更新.
		BattleConst.Set_TwoPlatoonsSkill();

		// ボスバトルのデータを更新.
		BattleConst.Set_BossBattle();

		// タッグボスバトルのデータを更新.
		BattleConst.Set_TagBossBattle();

		// オンラインバトルのデータを更新.
		BattleConst.Set_OnlineBattle();

		// 共通設定テーブル更新.
		BattleConst.Set_CommonParam();

		// 次の状態に変更.
		ChangePhase(ePhase.FILE_CHECK);
	}

	private void phaseFileCheck()
	{
		// Unity's never-sleep setting keeps the screen on during the downloads; phaseNextLevel
		// returns it to the system setting.
		Screen.sleepTimeout = -1;

		// A local file_version.txt means data was installed before, so only a version comparison
		// is needed. Without it, every pack is downloaded and installed.
		if (System.IO.File.Exists(MonoSingleton<GameDataMan>.instance.GetDataPath() + "file_version.txt"))
		{
            if (System.IO.File.Exists(MonoSingleton<GameDataMan>.instance.GetDataPath() + "Pack.bin"))
            {
                System.IO.File.Delete(MonoSingleton<GameDataMan>.instance.GetDataPath() + "Pack.bin");
            }

            // 変更通知ファイルを調べるフェーズへ移行
            m_Phase = ePhase.VERSION_FILE_DOWNLOAD_START;
			// Any value other than NEXT_LEVEL makes phaseVersionFileDownloadWait compare lists
			// instead of saving.
			m_NextPhase = ePhase.VERSION_FILE_DOWNLOAD_WAIT;
		}
		else
		{
			// Reveals the download screen: the chosen animation plus every UI sprite except
			// DATA_INSTALL, which appears only when extraction starts. Positions place the labels
			// and gauge near the bottom of the screen.
			m_AnimSprite.SetVisible(true);
			m_AnimSprite.UvAnimEnable(true);
			for (int i = (int)eSprite.DOWNLOAD_BG; i < (int)eSprite.MAX; i++)
			{
				if (i == (int)eSprite.DATA_INSTALL)
					continue;
				m_Sprite[i].SetVisible( true);
			}
			// The gauge sits at x 285, which is 480 minus half of PROGRESS_BAR_WIDTH, so its left
			// end lines up with the left end of the centred gauge base.
			m_Sprite[(int)eSprite.DATA_DOWNLOAD].SetPosition( new Vector2(480.0f, 500.0f));
			m_Sprite[(int)eSprite.DATA_INSTALL].SetPosition( new Vector2(480.0f, 500.0f));
			m_Sprite[(int)eSprite.DOWNLOAD_GAUGE_BASE].SetPosition(new Vector2(480.0f, 529.0f));
			m_Sprite[(int)eSprite.DOWNLOAD_GAUGE].SetPosition(new Vector2(285.0f, 529.0f));
			m_AnimSprite.SetPosition(new Vector2(130.0f, 530.0f));
			m_Counter.SetPosition(new Vector2(480.0f, 575.0f));

			// 待機アイコン表示.
			m_Waiting.SetExec( true, false );		// 待機アイコン表示開始.

			// 新規ファイルリストをダウンロードしてインストールするフェーズへ移行
			m_Phase = ePhase.ZIP_FILE_DOWNLOAD_START;
		}
	}

	/*************************************************
	*************************************************/
	private void phaseZipFileDownloadStart()
	{
		// pack_file.txt holds a JSON array of pack file names, each relative to the asset bundle
		// path on the server and to the data path locally.
		string URL = MonoSingleton<NetworkUtility>.instance.GetAssetBundlePath() + "pack_file.txt";
		URL = URL + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");
		MonoSingleton<NetworkUtility>.instance.FileRead(URL);

		m_Phase = ePhase.ZIP_FILE_DOWNLOAD_WAIT;
	}

	/*************************************************
	*************************************************/
	private void phaseZipFileDownloadWait()
	{
		if (!MonoSingleton<NetworkUtility>.instance.IsReadFile())
		{
			return;
		}

		// On success the list replaces m_PackFileList and the counter starts as a percentage; on
		// failure the same timestamped URL is requested again once ErrorWait returns true.
		if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
		{
			// リストファイル取得.
			m_PackFileList = new List<string>();
			m_PackFileList = LitJson.JsonMapper.ToObject<List<string>>(MonoSingleton<NetworkUtility>.instance.GetReadFileText());

			setProgressBar(0);
			m_Counter.SetVisible(true);
			m_Counter.SetText("[ " + 0.ToString("0.0%") + " ]");
			m_Sprite[(int)eSprite.DATA_DOWNLOAD].SetVisible(true);

			m_PackFileCount = 0;
			m_Phase = ePhase.ZIP_DOWNLOAD_START;
		}
		else if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
		{
			string URL = MonoSingleton<NetworkUtility>.instance.GetAssetBundlePath() + "pack_file.txt";
			URL = URL + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");
			MonoSingleton<NetworkUtility>.instance.FileRead(URL);
		}
	}

	/*************************************************
	 *************************************************/
	private void phaseZipDownloadStart()
	{
		// Downloads the pack at m_PackFileCount; the wait phase moves the index forward.
		MonoSingleton<NetworkUtility>.instance.FileRead(MonoSingleton<NetworkUtility>.instance.GetAssetBundlePath() + m_PackFileList[m_PackFileCount]);

		m_Phase = ePhase.ZIP_DOWNLOAD_WAIT;
	}

	/*************************************************
	 *************************************************/
	private void phaseZipDownloadWait()
	{
		if (MonoSingleton<NetworkUtility>.instance.IsReadFile() == true)
		{
			if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
			{
				// Each pack is written whole into the data directory, which is created the first
				// time.
				if (!System.IO.Directory.Exists(MonoSingleton<GameDataMan>.instance.GetDataPath()))
				{
					System.IO.Directory.CreateDirectory(MonoSingleton<GameDataMan>.instance.GetDataPath());
				}
				System.IO.File.WriteAllBytes(MonoSingleton<GameDataMan>.instance.GetDataPath() + m_PackFileList[m_PackFileCount], MonoSingleton<NetworkUtility>.instance.GetReadFileByte());

				m_PackFileCount++;
				// When every pack is on disk, each one is opened to add up its entry count. That
				// total fixes the denominator of the install progress before extraction starts.
				if (m_PackFileCount >= (int)m_PackFileList.Count)
				{
					// 全てのzipファイルのインストール数を数える
					m_ZipMaxCount = 0;
					for (int i = 0 ; i < (int)m_PackFileList.Count; ++i)
					{
						ZipFile zipFile = ZipFile.Read(MonoSingleton<GameDataMan>.instance.GetDataPath() + m_PackFileList[i]);
						m_ZipMaxCount += zipFile.Count;
					}
					m_ZipTotalCount = 0;

					m_PackFileCount = 0;
					m_Counter.SetVisible(true);
					// The counter switches to an entries-done : entries-total display, for example
					// "[ 00000 : 00340 ]".
					m_Counter.SetText("[ " + m_ZipTotalCount.ToString("D5") + " : " + m_ZipMaxCount.ToString("D5") + " ]");

					m_Sprite[(int)eSprite.DATA_DOWNLOAD].SetVisible(false);
					m_Sprite[(int)eSprite.DATA_INSTALL].SetVisible(true);
					m_Phase = ePhase.ZIP_INSTALL_START;
				}
				else
				{
					m_Phase = ePhase.ZIP_DOWNLOAD_START;
				}
			}
			else
			{
				if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
				{
					MonoSingleton<NetworkUtility>.instance.FileRead(MonoSingleton<NetworkUtility>.instance.GetAssetBundlePath() + m_PackFileList[m_PackFileCount]);
				}
			}
		}
		else
		{
			// DLが進んでいるときにloading情報を更新する
			setProgressBar((MonoSingleton<NetworkUtility>.instance.GetReadFileProgress() + m_PackFileCount) / m_PackFileList.Count);
			// The current file's fraction is added to the count of finished packs. For example,
			// with 4 packs, 1 finished and the current one half done, the result is 1.5 / 4 =
			// 0.375, shown as 37.50 %.
			float progress = (MonoSingleton<NetworkUtility>.instance.GetReadFileProgress() + m_PackFileCount) / m_PackFileList.Count;
			m_Counter.SetText("[ " + progress.ToString("P") + " ]");
		}
	}

	/*************************************************
	 *************************************************/
	private void phaseZipInstallStart()
	{
		// Opens the pack at m_PackFileCount, which was reset to 0 after downloading, and starts
		// its entries at index 0.
		m_ZipFile = ZipFile.Read(MonoSingleton<GameDataMan>.instance.GetDataPath() + m_PackFileList[m_PackFileCount]);
		m_FileCount = 0;
		m_Phase = ePhase.ZIP_INSTALL_WAIT;
	}

	/*************************************************
	*************************************************/
	private void phaseZipInstallWait()
	{
		// Extracts one entry per frame, overwriting existing files, so the counter and bar redraw
		// between entries. A null entry is skipped but still counted, so the total still reaches
		// m_ZipMaxCount.
		if (m_FileCount < m_ZipFile.Count)
		{
			ZipEntry file = m_ZipFile[m_FileCount];
			if (file != null)
			{
				file.Extract(MonoSingleton<GameDataMan>.instance.GetDataPath(), ExtractExistingFileAction.OverwriteSilently);
			}

			m_FileCount++;
			m_ZipTotalCount++;

			setProgressBar((float)m_ZipTotalCount / m_ZipMaxCount);
			m_Counter.SetText("[ " + m_ZipTotalCount.ToString("D5") + " : " + m_ZipMaxCount.ToString("D5") + " ]");
		}
		else
		{
			// Each pack is deleted once all its entries are extracted.
			System.IO.File.Delete(MonoSingleton<GameDataMan>.instance.GetDataPath() + m_PackFileList[m_PackFileCount]);

			// The version download is the default next step, and it is replaced by
			// ZIP_INSTALL_START while packs remain. After the last pack, m_NextPhase = NEXT_LEVEL
			// tells the version phase to save the server list as the new local list.
			m_Phase = ePhase.VERSION_FILE_DOWNLOAD_START;
			m_PackFileCount++;

			if (m_PackFileCount >= m_PackFileList.Count)
			{
				m_NextPhase = ePhase.NEXT_LEVEL;
			}
			else
			{
				m_Phase = ePhase.ZIP_INSTALL_START;
			}
		}
	}

	/*************************************************
	*************************************************/
	private void phaseVersionFileDownloadStart()
	{
		string URL = MonoSingleton<NetworkUtility>.instance.GetAssetBundlePath() + "file_version.txt";
		URL = URL + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");
		MonoSingleton<NetworkUtility>.instance.FileRead(URL);

		m_Phase = ePhase.VERSION_FILE_DOWNLOAD_WAIT;
	}

	/*************************************************
	*************************************************/
	private void phaseVersionFileDownloadWait()
	{
		if (!MonoSingleton<NetworkUtility>.instance.IsReadFile())
		{
			return;
		}

		// Two roles: right after a full install the fetched list is saved and the scene fades out;
		// otherwise it is compared with the local list.
		if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
		{
			// Zipインストール済みファイルをディスクに保存
			if (m_NextPhase == ePhase.NEXT_LEVEL)
			{
				System.IO.File.WriteAllText(MonoSingleton<GameDataMan>.instance.GetDataPath() + "file_version.txt", MonoSingleton<NetworkUtility>.instance.GetReadFileText());

				m_Phase = ePhase.FADE_OUT;
				m_NextPhase = ePhase.NEXT_LEVEL;
			}
			else
			{
				// リストファイル取得.
				m_NetFileVersion = LitJson.JsonMapper.ToObject<Dictionary<string, string>>(MonoSingleton<NetworkUtility>.instance.GetReadFileText());
				// A file is queued when its key is missing locally or its version string differs.
				// Keys present only in the local list are ignored.
				m_LocalFileVersion = LitJson.JsonMapper.ToObject<Dictionary<string, string>>(System.IO.File.ReadAllText(MonoSingleton<GameDataMan>.instance.GetDataPath() + "file_version.txt"));

				// クライアントデータロード終了.
				// クライアントデータが壊れていたり、サーバ上のデータとクライアント上のデータバージョンに差があれば、再ダウンロード.
				foreach (var pair in m_NetFileVersion)
				{
					if (!m_LocalFileVersion.ContainsKey(pair.Key))
					{
						m_DownloadFileList.Add(pair.Key);
					}
					else
					{
						string key = pair.Key;
						if ((string)m_LocalFileVersion[key] != (string)m_NetFileVersion[key])
						{
							m_DownloadFileList.Add(key);
						}
					}
				}

				// Integer division of the server entry count. For example, 500 entries give 100:
				// no differences go to the simulated progress run, 30 go file by file, and 100 or
				// more reinstall every pack. With fewer than 5 entries the threshold is 0, so any
				// difference triggers the full reinstall.
				int ReDownloadThreshold = m_NetFileVersion.Count / 5;
				if (m_DownloadFileList.Count <= 0)
				{
					Debug.Log("Not need download asset ZIP : dif[" + m_DownloadFileList.Count + "] local[" + m_LocalFileVersion.Count + "] server[" + m_NetFileVersion.Count + "] redownload[" + ReDownloadThreshold + "]");
					m_Phase = ePhase.FILE_DOWNLOAD_WITHOUT_START;
				}
				else if (m_DownloadFileList.Count >= ReDownloadThreshold)
				{
					// 新しいファイル一覧をダウンロードをしてインストールするフェーズへ移行
					Debug.Log("Redownload asset ZIP : dif[" + m_DownloadFileList.Count + "] local[" + m_LocalFileVersion.Count + "] server[" + m_NetFileVersion.Count + "] redownload[" + ReDownloadThreshold + "]");


					m_AnimSprite.SetVisible(true);
					m_AnimSprite.UvAnimEnable(true);
					for (int i = (int)eSprite.DOWNLOAD_BG; i < (int)eSprite.MAX; i++)
					{
						if (i == (int)eSprite.DATA_INSTALL)
							continue;
                        m_Sprite[i].SetVisible(true);
					}

					m_Sprite[(int)eSprite.DATA_DOWNLOAD].SetPosition(new Vector2(480.0f, 500.0f));
					m_Sprite[(int)eSprite.DATA_INSTALL].SetPosition(new Vector2(480.0f, 500.0f));
					m_Sprite[(int)eSprite.DOWNLOAD_GAUGE_BASE].SetPosition(new Vector2(480.0f, 529.0f));
					m_Sprite[(int)eSprite.DOWNLOAD_GAUGE].SetPosition(new Vector2(285.0f, 529.0f));
					m_AnimSprite.SetPosition(new Vector2(130.0f, 530.0f));
					m_Counter.SetPosition(new Vector2(480.0f, 575.0f));

					// 待機アイコン表示.
					m_Waiting.SetExec(true, false);         // 待機アイコン表示開始.

					// m_NextPhase still holds VERSION_FILE_DOWNLOAD_WAIT here, so this pass
					// compares; the last pack's install sets NEXT_LEVEL.
					m_Phase = ePhase.ZIP_FILE_DOWNLOAD_START;
				}
				else
				{
					// クライアント上のデータをダウンロードして差分出力する
					Debug.Log("Need download asset ZIP : dif[" + m_DownloadFileList.Count + "] local[" + m_LocalFileVersion.Count + "] server[" + m_NetFileVersion.Count + "] redownload[" + ReDownloadThreshold + "]");

					m_AnimSprite.SetVisible(true);
					m_AnimSprite.UvAnimEnable(true);
					for (int i = (int)eSprite.DOWNLOAD_BG; i < (int)eSprite.MAX; i++)
					{
						if (i == (int)eSprite.DATA_INSTALL)
							continue;
						m_Sprite[i].SetVisible(true);
					}

					m_Sprite[(int)eSprite.DATA_DOWNLOAD].SetPosition(new Vector2(480.0f, 500.0f));
					m_Sprite[(int)eSprite.DATA_INSTALL].SetPosition(new Vector2(480.0f, 500.0f));
					m_Sprite[(int)eSprite.DOWNLOAD_GAUGE_BASE].SetPosition(new Vector2(480.0f, 529.0f));
					m_Sprite[(int)eSprite.DOWNLOAD_GAUGE].SetPosition(new Vector2(285.0f, 529.0f));
					m_AnimSprite.SetPosition(new Vector2(130.0f, 530.0f));
					m_Counter.SetPosition(new Vector2(480.0f, 575.0f));

					// 待機アイコン表示.
					m_Waiting.SetExec(true, false);         // 待機アイコン表示開始.
					// m_FileCount now indexes m_DownloadFileList, and the counter reads done :
					// queued.
					m_FileCount = 0;

					m_Counter.SetVisible(true);
					m_Counter.SetText("[ " + m_FileCount.ToString("D5") + " : " + m_DownloadFileList.Count.ToString("D5") + " ]");
					setProgressBar(0);
					m_Phase = ePhase.FILE_DOWNLOAD_START;
				}
			}
		}
		else
		{
			// On failure the list is requested again once ErrorWait returns true, with a fresh
			// timestamp in the URL.
			if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
			{
				// リトライ.
				string URL = MonoSingleton<NetworkUtility>.instance.GetAssetBundlePath() + "file_version.txt";
				URL = URL + "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");
				MonoSingleton<NetworkUtility>.instance.FileRead(URL);
			}
		}
	}

	/*************************************************
	*************************************************/
	private void phaseFileDownloadStart()
	{
		// Fetches the file at m_FileCount, using the same relative path on the server as in the
		// data directory.
		MonoSingleton<NetworkUtility>.instance.FileRead(MonoSingleton<NetworkUtility>.instance.GetAssetBundlePath() + m_DownloadFileList[m_FileCount]);

		m_Phase = ePhase.FILE_DWONLOAD_WAIT;
	}

	/*************************************************
	*************************************************/
	private void phaseFileDownloadWait()
	{
		if (MonoSingleton<NetworkUtility>.instance.IsReadFile() == true)
		{
			if (MonoSingleton<NetworkUtility>.instance.IsSuccess())
			{
				// ダウンロード成功.
				if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(MonoSingleton<GameDataMan>.instance.GetDataPath() + m_DownloadFileList[m_FileCount])))
				{
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(MonoSingleton<GameDataMan>.instance.GetDataPath() + m_DownloadFileList[m_FileCount]));
				}
				System.IO.File.WriteAllBytes(MonoSingleton<GameDataMan>.instance.GetDataPath() + m_DownloadFileList[m_FileCount], MonoSingleton<NetworkUtility>.instance.GetReadFileByte());

				// The local version is updated and file_version.txt rewritten after every file. If
				// the run stops midway, finished files already match the server and only the rest
				// differ next time.
				if (!m_LocalFileVersion.ContainsKey(m_DownloadFileList[m_FileCount]))
				{
					m_LocalFileVersion.Add(m_DownloadFileList[m_FileCount], m_NetFileVersion[m_DownloadFileList[m_FileCount]]);
				}
				else
				{
					m_LocalFileVersion[m_DownloadFileList[m_FileCount]] = m_NetFileVersion[m_DownloadFileList[m_FileCount]];
				}
				// dictionary to JsonData
				string saveString = JsonMapper.ToJson(m_LocalFileVersion);
				System.IO.File.WriteAllText(MonoSingleton<GameDataMan>.instance.GetDataPath() + "file_version.txt", saveString);

				m_FileCount++;

				// After the last file the scene fades out. The counter and bar below still redraw
				// in this frame with the final values, for example "[ 00030 : 00030 ]" and a full
				// gauge.
				if (m_FileCount >= m_DownloadFileList.Count)
				{
					// 差分ダウンロードしてきたファイル全てインストールした.
					m_FileCount = m_DownloadFileList.Count;
					m_Phase = ePhase.FADE_OUT;
					m_NextPhase = ePhase.NEXT_LEVEL;
				}
				else
				{
					m_Phase = ePhase.FILE_DOWNLOAD_START;
				}

				m_Counter.SetText("[ " + m_FileCount.ToString("D5") + " : " + m_DownloadFileList.Count.ToString("D5") + " ]");

				// With 30 files, after the 12th the bar is 12 / 30 = 0.4 of its width.
				setProgressBar(((float)m_FileCount / (float)m_DownloadFileList.Count));
			}
			else
			{
				if (MonoSingleton<NetworkUtility>.instance.ErrorWait())
				{
					// リトライ.
					MonoSingleton<NetworkUtility>.instance.FileRead(MonoSingleton<NetworkUtility>.instance.GetAssetBundlePath() + m_DownloadFileList[m_FileCount]);
				}
			}
		}
	}

	/// <summary>
	/// Nothing needs downloading, but the progress screen is still shown briefly. Both label
	/// sprites stay hidden and only the bar and percentage counter run.
	/// </summary>
	private void phaseFileDownloadWithoutStart()
	{
		m_DownloadWithoutTime = 0;

		m_AnimSprite.SetVisible(true);
		m_AnimSprite.UvAnimEnable(true);
		for (int i = (int)eSprite.DOWNLOAD_BG; i < (int)eSprite.MAX; ++i)
		{
			if (i == (int)eSprite.DATA_INSTALL || i == (int)eSprite.DATA_DOWNLOAD)
			{
				continue;
			}
			m_Sprite[i].SetVisible(true);
		}

		setProgressBar(m_DownloadWithoutTime);
		m_Counter.SetVisible(true);
		m_Counter.SetText("[ " + m_DownloadWithoutTime.ToString("P") + " ]");

		m_Phase = ePhase.FILE_DOWNLOAD_WITHOUT_WAIT;
	}

	private void phaseFileDownloadWithoutWait()
	{
		// The ratio is checked before the 0.05 step, so the bar fills over roughly 20 frames
		// before the fade-out begins.
		if (m_DownloadWithoutTime >= 1.0f)
		{
			m_Phase = ePhase.FADE_OUT;
			m_NextPhase = ePhase.NEXT_LEVEL;
		}

		setProgressBar(m_DownloadWithoutTime);
		m_Counter.SetText("[ " + m_DownloadWithoutTime.ToString("P") + " ]");

		m_DownloadWithoutTime += 1.0f / 20.0f;
	}

	/*************************************************
	*************************************************/
	private void phaseFadeIn()
	{
		// FadeIn returns true once the fade has finished, and only then does control pass to
		// m_NextPhase.
		if (MonoSingleton<FadeScreen>.instance.FadeIn() == true)
		{
			// フェードが完了.
			m_Phase = m_NextPhase;
		}
	}

	/*************************************************
	*************************************************/
	private void phaseFadeOut()
	{
		if (MonoSingleton<FadeScreen>.instance.FadeOut() == true)
		{
			m_Phase = m_NextPhase;
		}
	}

	/*************************************************
	*************************************************/
	private void phaseNextLevel()
	{
		// Restores the settings changed for this scene (frame rate, sleep timeout, frame
		// visibility) and reloads the model shader before loading the login scene.
		MenuCommon.FinalizeScene();
		Application.targetFrameRate = 30;

		// タイトルシーンでロードし直すカスタムシェーダー
		MonoSingleton<GameDataMan>.instance.LoadModelShader();

		// -2 is Unity's value for returning screen sleep to the system setting, which undoes the
		// never-sleep set in phaseFileCheck.
		Screen.sleepTimeout= -2;

		MonoSingleton<GameScreenMan>.instance.SetFrameVisible(true);
		
		MonoSingleton<GameDataMan>.instance.CacheClear();

		// 正式ログイン
		Application.LoadLevel("PreTitleLogIn");

		return;
	}

	/*************************************************
	*************************************************/
	private void setProgressBar(float ratio)
	{
		// The gauge width grows with ratio, and the position shift of half that width goes with
		// the centre origin used at creation. For example, ratio 0.5 gives width 195 and an offset
		// of 97.5.
		float width = PROGRESS_BAR_WIDTH * ratio;
		m_Sprite[(int)eSprite.DOWNLOAD_GAUGE].SetVerticesOffset(width, 24, 0, 0);
		m_Sprite[(int)eSprite.DOWNLOAD_GAUGE].SetPosOffset(width * 0.5f, 0);
	}

	/// <summary>
	/// Returns true for null, for empty text, or for "null" in the three casings listed. With
	/// checkResult it also parses the text as JSON, unless it is "[]", and returns true when
	/// "status" equals "faild".
	/// </summary>
	bool CheckNullText(string text, bool checkResult = false)
	{
		if (text == null || text == "null" || text == "Null" || text == "NULL" || text == string.Empty)
		{
			return true;
		}
		if(checkResult == true)
		{
			if(text != "[]")
			{
				JsonData retData = LitJson.JsonMapper.ToObject(text);
				if (MenuCommon.IsJsonDataContainsKey(retData, "status") && (string)retData["status"] == "faild")
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Every ChangePhase-driven phase starts uninitialised with a zero timer. m_NextPhase becomes
	/// NULL unless given, so a pending fade target is overwritten here.
	/// </summary>
	void ChangePhase(ePhase phase, ePhase next = ePhase.NULL)
	{
		m_Phase = phase;
		m_NextPhase = next;
		m_InitPhase = false;
		m_PhaseTimer = 0.0f;
	}


	/*****************************************************************
	*	クライアントアップデートアプリケーションを開く
	*****************************************************************/
	void OpenClientUpdateApplication()
	{
		// リリース確認
		Application.OpenURL("market://details?id=com.example.fightapp");
	}

	/*****************************************************************
	*	クライアントアプデ要求文言
	*****************************************************************/
	string GetRequestClientUpdateText()
	{
		// The update request text shown by both the server status check and the client version
		// check.
		string text = string.Empty;
		text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.DD_MESSAGE_DOWNLOAD_NEW_VERSION_GOOGLE_PLAY);
		return text;
	}
}
