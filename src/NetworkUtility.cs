/*
 * Acts as the client's single network hub. It turns a request id into a JSON POST to a server path
 * and runs it as a coroutine. The outcome lands in fields that callers poll through IsEnd,
 * IsSuccess, GetError and GetData. A second coroutine fetches plain files such as text, textures,
 * audio and asset-bundle data, and reports them through polled fields in the same way. For online
 * battles it opens a WebSocket and sends hand-built JSON events carrying the session code taken
 * from a server cookie; Update then turns the queued replies into per-battle fields read by getter
 * methods. Every request overwrites the same fields, so one HTTP request or file read has to end
 * before the next starts.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using WebSocketSharp;

/// <summary>
/// Reached through MonoSingleton&lt;NetworkUtility&gt;.instance. As a MonoBehaviour it can start
/// the request coroutines and receives Update each frame.
/// </summary>
public class NetworkUtility : MonoSingleton<NetworkUtility>
{
	// The one setting: the environment variable GAME_SERVER_URL names the game server's HTTP base
	// URL ("http://HOST:PORT/"). The CGI base, the resource URL and the WebSocket URL all follow it;
	// unset, the address as written is used.
	public const string SERVER_URL_SETTING = "GAME_SERVER_URL";

	/// <summary>
	/// Fallback HTTP base, used when GAME_SERVER_URL is unset or empty. It already ends in a slash,
	/// so GetServerBaseUrl adds nothing to it.
	/// </summary>
	private const string DEFAULT_SERVER_URL = "http://203.0.113.10:10080/";

	/// <summary>
	/// Fallback socket address, used only while GAME_SERVER_URL is unset or empty. Once the
	/// variable is set, the socket address is derived from it instead, so this value and
	/// DEFAULT_SERVER_URL have to be changed together.
	/// </summary>
	private const string DEFAULT_WEBSOCKET_URL = "ws://203.0.113.10:13000";

	/// <summary>
	/// A property rather than a stored value, so every URL built in GetUrl reflects the environment
	/// variable at the moment of the call.
	/// </summary>
	private static string SP_PROW_BASE_URL { get { return GetServerBaseUrl(); } }

	/// <summary>
	/// Evaluated each time ConnectRequest opens a socket, so a change to GAME_SERVER_URL takes
	/// effect on the next connection.
	/// </summary>
	private static string NODE_JS_URL { get { return GetWebSocketUrl(); } }

	/// <summary>
	/// Always the HTTP base followed by 'resources/'. GetAssetBundlePath builds on it.
	/// </summary>
	public static string SP_PROW_RESOURCE_URL { get { return GetServerBaseUrl() + "resources/"; } }

	/// <summary>
	/// The HTTP base URL, ending in "/": GAME_SERVER_URL when set, else the address as written.
	/// </summary>
	public static string GetServerBaseUrl()
	{
		string url = System.Environment.GetEnvironmentVariable( SERVER_URL_SETTING );
		// Unset and empty are treated the same, so an empty variable falls back to the default
		// address.
		if( string.IsNullOrEmpty( url ) ){
			url = DEFAULT_SERVER_URL;
		}
		url = url.Trim();
		if( !url.EndsWith( "/" ) ){
			url += "/";
		}
		return url;
	}

	/// <summary>
	/// The WebSocket URL: with GAME_SERVER_URL set, ws:// on the same host and port; else the address as written.
	/// </summary>
	public static string GetWebSocketUrl()
	{
		// The variable itself is tested here rather than the result of GetServerBaseUrl. A
		// variable that happens to name the same address as the default still derives the socket
		// URL.
		if( string.IsNullOrEmpty( System.Environment.GetEnvironmentVariable( SERVER_URL_SETTING ) ) ){
			return DEFAULT_WEBSOCKET_URL;
		}
		System.Uri uri = new System.Uri( GetServerBaseUrl() );
		return "ws://" + uri.Host + ":" + uri.Port.ToString();
	}

	//アセットバンドル置き場のディレクトリ
	public const string AB_DATA_PATH = "Data/";

	//参照URLリスト
	public const string REFERENCE_URL_LIST = "Text/url_list.txt";

	/// <summary>
	/// Not const, because Set_URL replaces it with the first entry of a URL list. Sns_Post does not
	/// read it and appends its own fixed link instead.
	/// </summary>
	public string URL_OFFICIAL_SITE = "http://www.game-site.example/";

	public const string URL_INQUIRY = "http://support.example/";

	/// <summary>
	/// Relative path; nothing in this class prefixes it with a base URL.
	/// </summary>
	public const string URL_HTML_INFORMATION = "html/information/ob_yarouze.html";

	public const string URL_HTML_POLICY = "html/kiyaku.html";

	public const string URL_HTML_SERIAL_CODE = "html/SerialCode/sc_yarouze.html";

	/// <summary>
	/// Ends in an underscore rather than '.html', so the rest of the file name must be appended
	/// before use; URL_HTML_MISSION_DETAIL works the same way.
	/// </summary>
	public const string URL_HTML_GACHA_DETAIL = "html/gacha/gacha_detail_";

	public const string URL_HTML_GACHA_BONUS_DETAIL = "html/gacha/gacha_bonus_detail.html";

	public const string URL_HTML_REGULATION_DETAIL = "html/regulation/regulation_detail.html";

	public const string URL_HTML_MISSION_DETAIL = "html/mission/mission_detail_";

	//TOSバージョン
	public const string TOS_VERSION = "Text/tos_ver.txt";

	//TOS本文
	public const string TOS_TEXT = "Text/tos.txt";

	//TOSに記載されてる図入りのテクスチャ
	public const string TOS_TEXTURE_1 = "Image/tos_1.png";
	public const string TOS_TEXTURE_2 = "Image/tos_2.png";
	public const string TOS_TEXTURE_3 = "Image/tos_3.png";
	public const string TOS_TEXTURE_4 = "Image/tos_4.png";
	public const string TOS_TEXTURE_5 = "Image/tos_5.png";
	public const string TOS_TEXTURE_6 = "Image/tos_6.png";
	public const string TOS_TEXTURE_7 = "Image/tos_7.png";

	//カウントファイル名
	public const string ALERT_COUNT = "Text/alert_count.txt";

	//ゲーム設定
	public const string GAME_SETTING = "Text/game_setting.txt";

	//レギュレーション情報
	public const string REGULATION_PARAM = "Text/regulation_battle_param.txt";

	//OSディレクトリ

	public const string IOS_DIR = "iOS/";
	public const string ANDROID_DIR = "Android/";
	public const string WINDOWS_DIR = "Win/";

	//Packファイル名

	public const string PACK_FILENAME = "Pack.bin";
	public const string PACK_FILE_LIST = "pack_file.txt";
	public const string AB_VERSION_FILENAME = "file_version.txt";
	public const string SERVICE_END_FILENAME = "android_service_end.txt";
	public const string CLIENT_VERSION_FILENAME = "android_client_ver.txt";
	public const string MAINTENANCE_FILENAME = "android_server_maintenance.txt";
	public const string SNS_MESSAGE_FILENAME = "twitter_message.txt";
	public const string BATTLE_PARAM_FILENAME = "battle_param.txt";

	//WWW CGI呼び出し用定義

	private const string CHECK_SERVER = "config/check_server";

	/// <summary>
	/// Server paths relative to SP_PROW_BASE_URL, which ends in '/', so none of them starts with a
	/// slash. GetUrl joins one of them to the base for each eStub value.
	/// </summary>
	private const string ADD_USER_URL = "users/regist";
	private const string LOGIN_URL = "users/login";
	private const string CHANGE_DEVICE_URL = "users/change_device";
	private const string LOGOUT_URL = "users/logout";
	private const string CONNECT_URL = "users/connect";

	private const string GET_USER_DATA = "users/load";
	private const string SET_USER_DATA = "users/update";
	private const string USER_MAIN_MENU = "users/main_menu";
	private const string USER_REST = "users/rest";
	private const string USER_BATTLE_START = "users/battle_start";
	private const string USER_BATTLE_FINISH = "users/battle_finish";
	private const string USER_BUY_AP = "users/buy_ap";
	private const string USER_BATTLE_CONTINUE = "users/battle_continue";
	private const string USER_SET_BURST_TYPE = "users/set_burst_type";

	private const string USER_TAG_BATTLE_FINISH = "user_tags/battle_finish";
	private const string USER_TAG_REST = "user_tags/rest";

	private const string WRESTLER_EDIT_LOAD = "user_wrestlers/edit_load";
	private const string WRESTLER_EDIT_SAVE = "user_wrestlers/edit_update";
	private const string USER_WRESTLER_LOAD = "user_wrestlers/load";
	private const string USER_WRESTLER_UPDATE = "user_wrestlers/update";

	private const string USER_ITEMS_LOAD = "user_items/load";
	private const string USER_ITEMS_UPDATE = "user_items/update";
	private const string USER_ITEMS_APPLY = "user_items/apply";
	private const string USER_ITEMS_UNSET_NEW = "user_items/unset_new";

	private const string USER_TRIVIAS_UNSET_NEW = "user_trivias/unset_new";

	private const string SHOP_ITEMS_LOAD = "shop_items/load";
	private const string SHOP_ITEMS_BUY = "shop_items/buy";
	private const string SHOP_ITEMS_SELL = "shop_items/sell";
	private const string SHOP_ITEMS_BILLING = "shop_items/billing";
	private const string SET_ITEM_CAMPAIGNS_LOAD = "set_item_campaigns/load";
	private const string SET_ITEM_CAMPAIGNS_BUY = "set_item_campaigns/buy";

	private const string USER_ACHIEVEMENTS_LOAD = "user_achievements/load";
	private const string USER_ACHIEVEMENTS_GET = "user_achievements/get";

	private const string USER_INFORMATIONS_LOAD = "user_informations/load";
	private const string USER_INFORMATIONS_GET = "user_informations/get";
	private const string USER_INFORMATIONS_UNSET_NEW = "user_informations/unset_new";
	private const string USER_INFORMATIONS_DELETE = "user_informations/delete";

	private const string USER_RANKINGS_LOAD = "user_rankings/load";
	private const string USER_RANKINGS_MAKE = "user_rankings/make";
	private const string USER_RANKINGS_LOAD_MYSELF = "user_rankings/load_myself";
	private const string USER_RANKINGS_LOAD_RANKING_RESULT = "user_rankings/load_ranking_result";


	private const string GACHAS_LOAD = "gachas/load";
	private const string GACHAS_LOT = "gachas/lot";

	private const string EXTRA_GACHAS_LOAD = "extra_gachas/load";
	private const string EXTRA_GACHAS_LOT = "extra_gachas/lot";

	private const string GACHA_BONUSES_LOAD = "gacha_bonuses/load";

	private const string USER_CHAMPIONS_LOAD = "user_champions/load";
	private const string USER_SERIES_EVENTS_LOAD = "user_series_events/load";
	private const string USER_CONSUME_ITEMS_LOAD = "user_consume_items/load";
	private const string USER_EDIT_ITEMS_LOAD = "user_edit_items/load";
	private const string USER_PERFORMANCES_LOAD = "user_performances/load";
	private const string USER_TECHNICS_LOAD = "user_technics/load";
	private const string USER_VOICES_LOAD = "user_voices/load";
	private const string USER_WRESTLER_RESULTS_LOAD = "user_wrestler_results/load";
	private const string USER_TRIVIAS_LOAD = "user_trivias/load";
	private const string USER_MISSIONS_LOAD = "user_missions/load";
	private const string USER_SERIES_EVENT_POINTS_LOAD = "user_series_event_points/load";


	private const string INFORMATION_LOAD = "information/load";
	private const string ACHIEVEMENTS_LOAD = "achievements/load";
	private const string NGWORDS_LOAD = "ngwords/load";
	private const string GACHA_ITEMS_LOAD = "gacha_items/load";
	private const string EDIT_ITEMS_LOAD = "edit_items/load";
	private const string CONSUME_ITEM_INFO_LOAD = "consume_items/load";
	private const string TECHNICS_LOAD = "technics/load";
	private const string VOICES_LOAD = "voices/load";
	private const string PERFORMANCES_LOAD = "performances/load";
	private const string WRESTLERS_LOAD = "wrestlers/load";
	private const string TECHNIC_ADD_ENHANCE_POINTS_LOAD = "technic_add_enhance_points/load";
	private const string LOGIN_BONUS_LOAD = "login_bonuses/load";
	private const string TECHNIC_TRAINERS_LOAD = "technic_trainers/load";
	private const string TECHNIC_TRAINER_TRAININGS_LOAD = "technic_trainer_trainings/load";
	private const string WRESTLER_TAGS_LOAD = "wrestler_tags/load";

	private const string USER_SERIAL_CODES_REGIST = "user_serial_codes/regist";
	private const string LOCATION_EVENTS_CHECK = "location_events/check";
	private const string SERIAL_CODES_MAKE = "serial_codes/make";
	private const string USER_SHARE_SERIAL_CODES_REGIST = "user_public_serial_codes/regist";

	private const string USER_TECHNICS_ADD = "user_technics/add";
	private const string USER_TECHNICS_TRAINING = "user_technics/training";

	private const string USER_CONSUME_ITEMS_ADD = "user_consume_items/add";

	private const string USER_SERIES_EVENT_SUPER_STARS_BUY_SUPER_STAR = "user_series_event_super_stars/buy_super_star";
	private const string USER_SERIES_EVENT_SUPER_STARS_BUY_SLOT_RANKUP = "user_series_event_super_stars/buy_slot_rankup";

	private const string SERIES_EVENT_LOAD = "series_events/load";
	private const string SERIES_EVENT_RAID_BOSS_LOAD = "series_event_solo_rade_bosses/load";

	private const string USER_SERIES_EVENT_RAID_LOAD = "user_series_event_solo_rades/load";
	private const string USER_SERIES_EVENT_SUPER_STARS_LOAD = "user_series_event_super_stars/load";

	private const string USER_SERIES_EVENT_SUPER_STARS_BATTLE_INFO = "user_series_event_super_stars/battle_info";

	private const string CARD_MISSION_DETAILS_LOAD = "card_mission_details/load";

	private const string USER_CARDS_LOAD = "user_cards/load";
	private const string USER_CARD_DETAILS_LOAD = "user_cards/load_detail";
	private const string USER_CARD_GET_COMPLETE_ITEM = "user_cards/get_complete_item";

	private const string USER_TAGS_REGIST = "user_tags/regist";

	private const string USER_TAGS_LOAD = "user_tags/load";

	private const string USER_TAGS_UPDATE = "user_tags/update";
	
	private const string USER_TAGS_MAIN_MENU = "user_tags/main_menu";

	/// <summary>
	/// Same text as USER_TAGS_LOAD and USER_TAGS_UPDATE. The requests using these are told apart
	/// only by the option_id in their body.
	/// </summary>
	private const string USER_TAG_WRESTLERS_EDIT_LOAD = "user_tags/load";
	private const string USER_TAG_WRESTLERS_EDIT_UPDATE = "user_tags/update";
	private const string USER_TAG_WRESTLERS_LEVEL_UP_BONUS = "user_tag_wrestlers/level_up_bonus";

	private const string ELLALIO_STAGE_LOAD = "ellalio_stages/load";
	private const string ELLALIO_STAGE_BOSS_LOAD = "ellalio_stage_wrestlers/load";
	private const string ELLALIO_STAGE_ACHIEVEMENT_LOAD = "ellalio_stage_achievements/load";
	private const string USER_ELLALIO_STAGE_BOSS_LOAD = "user_ellalio_stage_vs_bosses/load";
	private const string USER_ELLALIO_STAGE_ACHIEVEMENT_GET = "user_ellalio_stage_achievements/get";

	// IconBattleEndRequest の reverse の値 (アイコンバトル後に返し技を選んだか).
	public static class eIconReverse
	{
		/// <summary>
		/// Sent as reverse in IconBattleEndRequest. On the receiving side Update stores the
		/// opponent's value in m_Reverse, where -1 means none has arrived yet.
		/// </summary>
		public const int NO_REVERSE = 0;
		public const int DO_REVERSE = 1;
	}

	/// <summary>
	/// Request ids. GetPost picks the JSON body and GetUrl the server path for each value, so a new
	/// request needs a case in both switches. Values count up from 0 in the order written, so
	/// inserting one in the middle renumbers every later value.
	/// </summary>
	public enum eStub
	{
		ID0001 = 0,
		ID0101,
		ID0102,
		ID0103,
		ID0104,
		ID0105,
		ID0201,
		ID0202,
		ID0203,
		ID0204,
		ID0205,
		ID0206,
		ID0207,
		ID0208,
		ID0209,
		ID0210,
		ID0211,
		ID0301,
		ID0302,
		ID0303,
		ID0304,
		ID0305,
		ID0306,
		ID0401,
		ID0402,
		ID0403,
		ID0404,
		ID0405,
		ID0406,
		ID0407,
		ID0408,
		ID0409,
		ID0501,
		ID0502,
		ID0503,
		ID0504,
		ID0505,
		ID0506,
		ID0601,
		ID0602,
		ID0701,
		ID0702,
		ID0703,
		ID0704,
		ID0801,
		ID0802,
		ID0803,
		ID0804,
		ID0901,
		ID0902,
		ID0903,
		ID0904,
		ID0905,
		ID1001,
		ID1002,
		ID1003,
		ID1004,
		ID1005,
		ID1006,
		ID1007,
		ID1008,
		ID1009,
		ID1010,
		ID1011,
		ID1101,
		ID1102,
		ID1103,
		ID1104,
		ID1105,
		ID1106,
		ID1107,
		ID1108,
		ID1109,
		ID1110,
		ID1111,
		ID1112,
		ID1113,
		ID1114,
		ID1115,
		ID1201,
		ID1202,
		ID1203,
		ID1204,
		ID1205,
		ID1206,
		ID1207,
		ID1208,
		ID1209,
		ID1301,
		ID1302,
		ID1303,
		ID1304,
		ID1401,
		ID1402,
		ID1403,
		ID1404,
		ID1501, 
		ID1502,
		ID1503,
		ID1504,
		ID1505,
		ID1506,
		ID1507,
		ID1601,
		ID1602,
		ID1603,
		ID1604,
		ID1605,
		ID5001,
		ID5002,
		ID5003,
		ID5004,
		ID5005,
	};

	/// <summary>
	/// Result of the most recent HTTP request. It is reset when a request starts and read through
	/// GetData, GetError, GetErrorNumber, IsSuccess and IsEnd. A second request started before the
	/// first ends overwrites it.
	/// </summary>
	private string m_WwwData;
	/// <summary>
	/// Holds the transport error text, or the server status string when the body's status is not
	/// 'success'. ErrorWait treats any non-empty value as a pending error and clears it once the
	/// player confirms.
	/// </summary>
	private string m_WwwError;
	private string m_WwwErrorMsg;
	/// <summary>
	/// Set only from a server status, never from a transport error. After a connection failure it
	/// stays null, and ErrorWait falls through to its default case.
	/// </summary>
	private string m_WwwErrorNumber;
	private bool m_WwwSuccess;
	/// <summary>
	/// Set last in _WwwRequest, so once IsEnd returns true the other result fields are final.
	/// </summary>
	private bool m_WwwEnd;

	/// <summary>
	/// The last file fetch. The GetReadFile accessors read from it, and the next FileRead call
	/// replaces it.
	/// </summary>
	private WWW m_WwwFileRead;
	private bool m_FileRead;

	/// <summary>
	/// Headers sent with every HTTP request. Awake seeds the dictionary with a User-Agent, and
	/// saveCookie adds or replaces the 'Cookie' entry.
	/// </summary>
	private Dictionary<string, string> m_Cookie;
	/// <summary>
	/// Holds the value of the SID cookie stored by saveCookie. Every socket message sends it as
	/// 'token', and IsEnableSessionCode reports whether one has been received. Marked
	/// SerializeField, so Unity serializes it with the component.
	/// </summary>
	[SerializeField]
	private string m_SessionCode;

	/* オンライン対戦用 */

	//ストリーム用データ
	private WebSocket m_WebSocket;
	/// <summary>
	/// Last parsed socket message; only Update writes it.
	/// </summary>
	private JsonData m_WebSocketResultJson;

	//マッチングで開放されるユーザ固有コード
	private string m_OnlineUserPublicCode;

	//マッチング結果取得
	private bool m_MatchResult;

	//ok/NG結果取得
	private int m_DecidedCancelResult;

	//バトル開始OK/NG結果取得
	private int m_BattleStartResult;
	//バトル開始ロードシンク
	private bool m_BattleStartLoadSyncEnd;

	//スキルスロットのNo
	private int m_BattleSkillSlot;

	//リバーサル用
	private bool m_IconBattleEnd;

	//タッグ時 タッチカット/インターセプト
	private bool m_TagTouchTelopEnd;

	//リバーサル選択
	private int m_Reverse;

	//タッチカット選択
	private int m_TouchCut;

	//エスケープ選択
	private int m_Escape;

	//親子判断
	private bool m_Parent;

	//スペシャル溜まり量
	private float m_SpGain;

	//スキル成功か否か
	private bool m_SkillSuccess;

	//人気ポイント
	private int m_PopularPoint;

	//選出順
	private int m_SelectTagOrder;

	//タイムアウト
	private bool m_TimeOut;
	//タイムアウトの種類
	private string m_TimeOutIssue;

	//終了送信済
	private int m_BattleFinish;

	//バトル結果取得
	private string m_OnlineResult;

	//スキル選択時間
	private int m_SkillSelectTime;
	
	//通信状態
	private bool m_Online_ConnectStatus;

	//キューのObjを作成
	private Queue m_MessageQueue;

	/// <summary>
	/// Text built by Sns_Post and finished by SNS_Share. It lives in a field because the coroutine
	/// appends a tag to it after a one-second wait.
	/// </summary>
	private string post_message;
	/// <summary>
	/// Optional replacements set by Set_SnsMessage. An empty value means Sns_Post uses its built-in
	/// lead text or its fixed link.
	/// </summary>
	private string m_sns_message1 = string.Empty;
	private string m_sns_message2 = string.Empty;

	// リクエスト 

	private void Awake()
	{
		// Puts every result and battle field into its idle state. For the int selections, -1 means
		// no choice received; 1.0 is the neutral special gain; skill success defaults to true.
		m_WwwData = null;
		m_WwwError = null;
		m_WwwErrorMsg = null;
		m_WwwErrorNumber = null;
		m_WwwSuccess = false;
		m_WwwEnd = false;

		m_WwwFileRead = null;
		m_FileRead = false;

		m_Cookie = new Dictionary<string, string>();
		// Always added, so the header dictionary is non-empty and _WwwRequest uses the
		// header-taking WWW constructor unless saveCookie has cleared the dictionary.
		m_Cookie.Add("User-Agent", "spproClient");

		/* オンライン対戦用 */
		m_MatchResult = false;
		m_DecidedCancelResult = -1;
		m_BattleStartResult = 0;
		m_BattleStartLoadSyncEnd = false;
		m_BattleSkillSlot = -1;
		m_IconBattleEnd = false;
		m_TagTouchTelopEnd = false;
		m_Reverse = -1;
		m_TouchCut = -1;
		m_Escape = -1;
		m_Parent = false;
		m_SpGain = 1.0f;
		m_SkillSuccess = true;
		m_PopularPoint = -1;
		m_SelectTagOrder = -1;
		m_TimeOut = false;
		m_BattleFinish = 0;
		m_OnlineResult = null;
		m_SkillSelectTime = 0;
		// Synchronized because two sides use it: the socket's OnMessage handler, which
		// WebSocketSharp raises on its own thread, fills it, and Update drains it. Update also
		// locks SyncRoot around the whole drain.
		m_MessageQueue = Queue.Synchronized(new Queue());
	}

	/// <summary>
	/// Runs each frame on the main thread and turns queued socket messages into the battle fields
	/// returned by the Get methods. It does nothing until ConnectRequest has created the socket.
	/// </summary>
	void Update()
	{
		// Holding SyncRoot keeps the handler from enqueuing while the loop reads Count and
		// dequeues.
		lock (m_MessageQueue.SyncRoot)
		{
			if(m_WebSocket != null){
				// DESERIALIZE THE MESSAGE
				for(int i = 0; i < m_MessageQueue.Count; i++)
				{
					// Each message is a JSON object whose 'event' string selects which fields to
					// update.
					string json = (string)m_MessageQueue.Dequeue();
				
					m_WebSocketResultJson = JsonMapper.ToObject(json);
					string resultEvent = (string)m_WebSocketResultJson["event"];

					// On a 'match' event the opponent's public_code is kept for the ID5001 to
					// ID5005 requests. Role 'parent' makes this client the parent; any other role
					// makes it the child.
					if (resultEvent == "match") {
						m_MatchResult = true;
						m_OnlineUserPublicCode = (string)m_WebSocketResultJson["data"]["public_code"];
						
						string role = (string)m_WebSocketResultJson["data"]["role"];
						if (role == "parent") {
							m_Parent = true;
						}
						else {
							m_Parent = false;
						}
						continue;
					}
					// On a 'finish' event the whole raw message is kept for GetOnlineResult, and
					// is_BattleFinish turns to 1.
					if (resultEvent == "finish") {
						m_BattleFinish = 1;
						m_OnlineResult = json;

						continue;
					}
					
					// Unlike the other events this one has no continue, so the remaining
					// comparisons still run, but none of them matches 'battle_start'.
					if (resultEvent == "battle_start") {
						m_BattleStartResult = 1;
					}
					
					// m_DecidedCancelResult is 1 after 'decide' and 2 after 'cancel'. It stays -1
					// until either arrives, and ClearRequest or FinishRequest set it back to -1.
					if (resultEvent == "decide") {
						m_DecidedCancelResult = 1;
						continue;
					}
					if (resultEvent == "cancel") {
						m_DecidedCancelResult = 2;
						continue;
					}

					// Once this is set, every sync sender returns without sending until
					// ClearTimeout runs. data.result says which timeout occurred and is exposed
					// through GetTimeoutIssue.
					if (resultEvent == "timeout") {
						m_TimeOut = true;
						m_TimeOutIssue = (string)m_WebSocketResultJson["data"]["result"];
						continue;
					}

					// A 'send' event relays the opponent's sync message. data.type is the number
					// the sender used: 0 SkillSlotRequest, 1 IconBattleEndRequest, 2
					// EscapeRequest, 3 PopularRequest, 5 SelectTagOrderRequest, 6
					// TagTouchTelopRequest, 7 BattleStartLoadSyncRequest. Any other type changes
					// nothing.
					if (resultEvent == "send") {
						int syncType = (int)m_WebSocketResultJson["data"]["type"];
						switch(syncType)
						{
							case 0:
								m_BattleSkillSlot = (int)m_WebSocketResultJson["data"]["slot"];
								int pow = (int)m_WebSocketResultJson["data"]["gain"];
								// Undoes the sender's scaling by ten: a sent gain of 15 becomes
								// 1.5. Precision is one decimal, because the sender truncates
								// before sending.
								m_SpGain = (float)pow / 10.0f;
								// Stored as sent, still scaled by 10000, so 25000 stands for 2.5
								// seconds.
								m_SkillSelectTime = (int)m_WebSocketResultJson["data"]["time"];
								m_SkillSuccess = (bool)m_WebSocketResultJson["data"]["success"];
								break;
								
							case 1://リバーサル
								m_IconBattleEnd = true;
								m_Reverse = (int)m_WebSocketResultJson["data"]["reverse"];
								break;

							case 2://エスケープ
								m_Escape = (int)m_WebSocketResultJson["data"]["escape"];
								break;
								
							case 3://人気度
								m_PopularPoint = (int)m_WebSocketResultJson["data"]["p_point"];
								break;
								
							case 5://選出順
								m_SelectTagOrder = (int)m_WebSocketResultJson["data"]["order"];
								break;
							case 6://タッチ/インターセプト
								m_TagTouchTelopEnd = true;
								m_TouchCut = (int)m_WebSocketResultJson["data"]["cut"];
								break;
							case 7://バトル開始ロードシンク
								m_BattleStartLoadSyncEnd = true;
								break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs one HTTP POST to completion and records its outcome; callers start it through
	/// WwwRequest, poll IsEnd, and then check IsSuccess or call ErrorWait. Success needs two
	/// things: a transport without error, and, when the body has a 'status' key, the value
	/// 'success'. A body without that key counts as success.
	/// </summary>
	private IEnumerator _WwwRequest(eStub stub, string[] param)
	{
		// Cleared first, so a caller polling IsEnd after starting a new request cannot read the
		// previous request's outcome.
		m_WwwData = null;
		m_WwwError = null;
		m_WwwErrorMsg = null;
		m_WwwErrorNumber = null;
		m_WwwSuccess = false;
		m_WwwEnd = false;

		// GetPost indexes param according to the chosen case without length checks, so the array
		// must hold every index that case reads.
		string post = GetPost(stub, param);
		string url  = GetUrl(stub);
		
		// Both branches POST the UTF-8 bytes of the body. The first also sends the headers,
		// including the session cookie once saveCookie has stored one.
		WWW www = ((m_Cookie.Count > 0) ? new WWW(url, System.Text.Encoding.UTF8.GetBytes(post), m_Cookie) : new WWW(url, System.Text.Encoding.UTF8.GetBytes(post)));

		// Suspends the coroutine until the download finishes or fails.
		yield return www;

		if(www != null)
		{
			if(!string.IsNullOrEmpty(www.error))
			{
				m_WwwError = www.error;
			}
			else
			{
				m_WwwData = www.text;
				// A substring test before parsing: only bodies that mention 'status' somewhere are
				// parsed as JSON.
				if(m_WwwData.Contains("status"))
				{
					JsonData json = JsonMapper.ToObject(m_WwwData);
					if(MenuCommon.IsJsonDataContainsKey(json, "status"))
					{
						string status   = (string)json["status"];
						string msg      = string.Empty;
						if(MenuCommon.IsJsonDataContainsKey(json, "msg"))
						{
							msg = (string)json["msg"];
						}
						// The status string itself becomes the error number. ErrorWait's cases
						// such as 'err0503' or 'err0401' are therefore the literal status values
						// the server returns.
						if(status != "success")
						{
							m_WwwError = status;
							m_WwwErrorMsg = msg;
							m_WwwErrorNumber = status;
						}
						else
						{
							m_WwwSuccess = true;
						}
					}
					else
					{
						m_WwwSuccess = true;
					}
				}
				else
				{
					m_WwwSuccess = true;
				}

				// Runs after any response without a transport error, including one whose status
				// reports failure, so a new session cookie is picked up even then.
				saveCookie(www);
			}
		}

		// Set after every other field, so a poller that sees IsEnd true also sees the final data
		// and error values.
		m_WwwEnd = true;

		yield break;
	}

	/// <summary>
	/// Scans the response headers for Set-Cookie. From the first SID entry that is not a deletion,
	/// it stores the session code and rebuilds the Cookie request header. Header names are compared
	/// in lower case, since HTTP header names are case-insensitive.
	/// </summary>
	private void saveCookie(WWW www)
	{
		Dictionary<string, string> responseHeaders = www.responseHeaders;

		foreach(KeyValuePair<string, string> responseHeader in responseHeaders)
		{
			if(responseHeader.Key.ToLower().Equals("set-cookie"))
			{
				string cookie = string.Empty;
				string sep    = string.Empty;
				
				// Splits on comma and semicolon, trying the two-character separators first so ', '
				// and '; ' are consumed whole. 'SID=abc; path=/, X' gives ['SID=abc', 'path=/',
				// 'X'].
				string[] strAry1 = responseHeader.Value.Split(new string[] {", ", "; ", ",", ";"}, System.StringSplitOptions.None);
				
				// These are the separators placed before the second to fifth joined tokens. The
				// first token gets none, because sep starts empty.
				string[] sepAry = new string[] {"; ", ", ", "; ", "; ", string.Empty};
				
				for(int i = 0; i < strAry1.Length; i++)
				{
					// Takes any token containing 'SID=', but skips one whose value is 'deleted',
					// which a server sends to remove the cookie.
					if(strAry1[i].IndexOf("SID=") != -1 && strAry1[i].ToLower().IndexOf("sid=deleted") == -1){
						string[] s = strAry1[i].Split('=');
						// Takes the text between the first and second '=': for 'SID=abc' this is
						// 'abc'.
						m_SessionCode = s[1];

						// Joins the SID token with the four tokens that follow it.
						// ['SID=abc','expires=X','Y','path=/','Z'] becomes 'SID=abc; expires=X, Y;
						// path=/; Z'.
						for(int j = 0; j < 5; j++)
						{
							cookie += sep + strAry1[i + j];
							
							sep = sepAry[j];
						}

						// Replaces any earlier session cookie and keeps the User-Agent entry.
						if(cookie.Length > 0)
						{
							m_Cookie["Cookie"] = cookie;
						}
						else
						{
							m_Cookie.Clear();
						}

						// Only the first usable SID in each Set-Cookie header is taken.
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the JSON body for a request id by concatenating strings. A quoted field wraps its
	/// value in quotes. An unquoted field inserts the value raw, so that param must already be a
	/// JSON literal such as 12 or true. Values are inserted unescaped, so a param must not contain
	/// a double quote or backslash. The tabs and CRLFs are only layout inside the text.
	/// </summary>
	private string GetPost(eStub stub, string[] param)
	{
		string post = null;
		switch(stub)
		{
			// 初期処理
			// バージョンチェック
			case eStub.ID0001:
				post = "{\r\n" +
					"							\"client_version\" : \"" + param[0] + "\"\r\n" +
					"						}";
				break;

			// ユーザ登録
			// 認証 : CHECK_OUT
			case eStub.ID0101:
				post = "{\r\n" +
					"							\"os_name\"    : \"" + param[0] + "\",\r\n" +
					"							\"os_version\" : \"" + param[1] + "\"\r\n" +
					"						}";
				break;
			// ユーザログイン
			// 認証 : CHECK_OUT
			case eStub.ID0102:
				// Takes no params: the credentials come from the UserData singleton.
				post = "{\r\n" + 
					   "						\"User\" : {\r\n" + 
					   "							\"username\" : \"" + MonoSingleton<UserData>.instance.UserId + "\",\r\n" + 
					   "							\"password\" : \"" + MonoSingleton<UserData>.instance.Password + "\"\r\n" +
					   "						}\r\n" + 
					   "					}";
				break;

			// デバイス変更
			// 認証 : CHECK_OUT
			case eStub.ID0103:
				post = "{\r\n" +
					"							\"change_code\" : \"" + param[0] + "\",\r\n" +
					"							\"username\"    : \"" + param[1] + "\",\r\n" +
					"							\"os_name\"     : \"" + param[2] + "\",\r\n" +
					"							\"os_version\"  : \"" + param[3] + "\"\r\n" +
					"						}";
				break;
			// ユーザログアウト
			// 認証 : CHECK_OUT
			case eStub.ID0104:
			 	// Endpoints that need no input get the literal text '{dummy}' as their body.
			 	post = "{dummy}";
			 	break;
			// ユーザ接続
			// 認証 : CHECK_IN
			case eStub.ID0105:
				post = "{dummy}";
				break;

				
			// メインメニュー関連
			// 認証 : CHECK_IN
			
			// ユーザロード
			// 認証 : CHECK_IN
			 case eStub.ID0201:
			 	post = "{dummy}";
			 	break;
			
			// ユーザ保存
			// 認証 : CHECK_IN
			case eStub.ID0202:
				// The caller supplies the complete JSON body in param[0], and it is sent
				// unchanged; ID0302 and ID1503 do the same.
				post = param[0];
				break;
			
			// メインメニュー取得
			// 認証 : CHECK_IN
			case eStub.ID0203:
				post = "{\r\n" +
					"							\"menu_type\"      : \"" + param[0] + "\",\r\n" +
					"							\"client_version\" : \"" + param[1] + "\"\r\n" +
					"						}";
				break;
			
			// ユーザ疲労回復
			// 認証 : CHECK_IN
			case eStub.ID0204:
				post = "{dummy}";
				break;
			
			// バトル開始取得
			// 認証 : CHECK_IN
			case eStub.ID0205:
				post = "{\r\n" +
					"							\"series_event_id\"        : \"" + param[0] + "\",\r\n" +
					"							\"use_event_action_point\" : \"" + param[1] + "\",\r\n" +
					"							\"versus\"                 : \"" + param[2] + "\"\r\n" +
					"						}";
				break;
			// バトル終了取得
			// 認証 : CHECK_IN
			case eStub.ID0206:
				// Reads param[0] through param[31]. param[28] is not a field but an optional extra
				// JSON fragment, so the array needs at least 32 entries even when the fragment is
				// empty. The numeric fields are unquoted.
				post =  "{\r\n" +
						"							\"result\"                          : \"" + param[0] + "\",\r\n" +
						"							\"versus\"                          : \"" + param[1] + "\",\r\n" +
						"							\"target_public_code\"              : \"" + param[2] + "\",\r\n" +
						"							\"stage_number\"                    : " + param[3] + ",\r\n" +
						"							\"wrestler_point\"                  : " + param[4] + ",\r\n" +
						"							\"popular_point\"                   : " + param[5] + ",\r\n" +
						"							\"game_money\"                      : " + param[6] + ",\r\n" +
						"							\"neck_hp\"                         : " + param[7] + ",\r\n" +
				        "                           \"arm_hp\"                          : " + param[8] + ",\r\n" +
						"							\"waist_hp\"                        : " + param[9] + ",\r\n" +
						"							\"leg_hp\"                          : " + param[10] + ",\r\n" +
						"							\"hurt_category\"                   : " + param[11] + ",\r\n" +
						"							\"stage_boss_count\"                : " + param[12] + ",\r\n" +
						"							\"skill_count1\"                    : " + param[13] + ",\r\n" +
						"							\"skill_count2\"                    : " + param[14] + ",\r\n" +
						"							\"skill_count3\"                    : " + param[15] + ",\r\n" +
						"							\"is_daily_faight\"                 : " + param[16] + ",\r\n" +
						"							\"technic_win\"                     : " + param[17] + ",\r\n" +
						"							\"comeback_win\"                    : " + param[18] + ",\r\n" +
						"							\"wrestler_no\"                     : " + param[19] + ",\r\n" +
						"							\"play_mode\"                       : " + param[20] + ",\r\n" +
						"							\"is_cleared_army_stage\"           : " + param[21] + ",\r\n" +
				        "                           \"special_technic_id\"              : \"" + param[22] + "\",\r\n" +
						"							\"special_technic_using\"           : " + param[23] + ",\r\n" +
						"							\"series_event_id\"                 : " + param[24] + ",\r\n" +
						"							\"series_event_boss_stamina_point\" : " + param[25] + ",\r\n" +
						"							\"use_event_action_point\"          : " + param[26] + ",\r\n" +
						"							\"total_battle_super_star_point\"   : " + param[27] + ",\r\n" +
						"							\"ellalio_stage_id\"              : " + param[29] + ",\r\n" +
						"							\"ellalio_stage_level\"           : " + param[30] + ",\r\n" +
						"							\"ellalio_stage_wrestler_id\"     : " + param[31] + "\r\n" +
						"					";
						
				// With param[31] '5' and param[28] '"a":1', the body ends with ': 5', a line break
				// and tabs, then ',"a":1}'. With an empty string only the closing brace is added.
				// The fragment is spliced in as written, so it must be comma-separated key/value
				// pairs without surrounding braces.
				if (param[28] != string.Empty) {
					post = post + "," + param[28];
					post = post + "}";
				}
				else {
					post = post + "}";
				}
				break;
				
			// APを超スターポイントで回復
			// 認証 : CHECK_IN
			case eStub.ID0207:
				post = "{\r\n" +
					"							\"category\" : \"" + param[0] + "\"\r\n" +
					"						}";
				break;
				
			// バトル再デ
			// 認証 : CHECK_IN
			case eStub.ID0208:
				post = "{\r\n" +
					"							\"special_money\" : \"" + param[0] + "\"\r\n" +
					"						}";
				break;

			//バーストカード設定
			// 認証 : CHECK_IN
			case eStub.ID0209:
				post = "{\r\n" +
					"							\"event_burst_type\" : \"" + param[0] + "\",\r\n" +
					"							\"series_event_id\"  : \"" + param[1] + "\"\r\n" +
					"						}";
				break;


			// バトル終了送信(タッグ)
			// 認証 : CHECK_IN
			case eStub.ID0210:
				// Sends two objects: UserTag holds the tag battle's values and User the player's
				// own. Tag-only values come from indexes 100 to 113, and shared values reuse the
				// single-battle indexes. The array therefore needs at least 114 entries; indexes
				// 19 and 28 to 99 are not read.
				post =  "{\r\n" +
						"							\"UserTag\" :\r\n" +
						"							{\r\n" +
						"								\"result\"               : \"" + param[0] + "\",\r\n" +
						"								\"versus\"               : \"" + param[1] + "\",\r\n" +
						"								\"target_public_code\"   : \"" + param[2] + "\",\r\n" +
						"								\"stage_number\"         : " + param[3] + ",\r\n" +
						"								\"wrestler_point\"       : " + param[100] + ",\r\n" +
						"								\"popular_point\"        : " + param[5] + ",\r\n" +
						"								\"game_money\"           : " + param[6] + ",\r\n" +
						"								\"neck_hp\"              : " + param[108] + ",\r\n" +
						"								\"arm_hp\"               : " + param[109] + ",\r\n" +
						"								\"waist_hp\"             : " + param[110] + ",\r\n" +
						"								\"leg_hp\"               : " + param[111] + ",\r\n" +
				        "               				\"hurt_category\"        : " + param[112] + ",\r\n" +
						"								\"stage_boss_count\"     : " + param[12] + ",\r\n" +
						"								\"skill_count1\"         : " + param[101] + ",\r\n" +
						"								\"skill_count2\"         : " + param[102] + ",\r\n" +
						"								\"skill_count3\"         : " + param[103] + ",\r\n" +
						"								\"is_daily_faight\"      : " + param[16] + ",\r\n" +
						"								\"technic_win\"          : " + param[17] + ",\r\n" +
						"								\"comeback_win\"         : " + param[18] + ",\r\n" +
						"								\"play_mode\"            : " + param[20] + ",\r\n" +
						"								\"is_cleared_army_stage\": " + param[21] + ",\r\n" +
						"								\"stage_loop_count\"     : " + param[113] + ",\r\n" +
						"								\"special_technic_id\"   : \"" + param[104] + "\",\r\n" +
						"								\"special_technic_using\": " + param[105] + ",\r\n" +
				        "								\"two_technic_id\"       : \"" + param[106] + "\",\r\n" +
						"								\"two_technic_using\"    : " + param[107] + ",\r\n" +
						"								\"series_event_id\"      : " + param[24] + ",\r\n" +
						"								\"series_event_boss_stamina_point\" : " + param[25] + ",\r\n" +
						"								\"use_event_action_point\": " + param[26] + ",\r\n" +
						"								\"total_battle_super_star_point\": " + param[27] + "\r\n" +
						"							},\r\n" +
						"							\"User\" :\r\n" +
						"							{\r\n" +
						"								\"wrestler_point\"       : " + param[4] + ",\r\n" +
						"								\"popular_point\"        : " + param[5] + ",\r\n" +
						"								\"game_money\"           : " + param[6] + ",\r\n" +
						"								\"neck_hp\"              : " + param[7] + ",\r\n" +
						"								\"arm_hp\"               : " + param[8] + ",\r\n" +
						"								\"waist_hp\"             : " + param[9] + ",\r\n" +
						"								\"leg_hp\"               : " + param[10] + ",\r\n" +
				        "               \"hurt_category\"        : " + param[11] + ",\r\n" +
						"								\"skill_count1\"         : " + param[13] + ",\r\n" +
						"								\"skill_count2\"         : " + param[14] + ",\r\n" +
						"								\"skill_count3\"         : " + param[15] + ",\r\n" +
						"								\"special_technic_id\"   : \"" + param[22] + "\",\r\n" +
						"								\"special_technic_using\": " + param[23] + "\r\n" +
						"							}\r\n" +
						"						}";
				break;

			// タッグレスト送信
			// 認証 : CHECK_IN
			case eStub.ID0211:
				post = "{dummy}";
				break;
				
			// ユーザーレスラー制御関連
			// 認証 : CHECK_IN
			
			// レスラーエディット情報単体ロード
			// 認証 : CHECK_IN
			case eStub.ID0301:
				post = "{dummy}";
				break;
			
			// レスラーエディット情報更新
			// 認証 : CHECK_IN
			case eStub.ID0302:
				post = param[0];
				break;
			
			// レスラーエディット情報単体取得
			// 認証 : CHECK_IN
			case eStub.ID0303:
				// option_id is the integer value of GlobalVariables.eOption.CHARACTER, sent
				// unquoted. ID0301 posts to the same path with only '{dummy}'.
				post = "{\r\n" +
					   "						\"option_id\" : " + (int)GlobalVariables.eOption.CHARACTER + "\r\n" +
					   "					}";
				break;
			
			// レスラーエディット情報更新
			// 認証 : CHECK_IN
			case eStub.ID0304:
				post = "{\r\n" +
					   "						\"option_id\" : " + (int)GlobalVariables.eOption.CHARACTER + ",\r\n" +
					   "						\"option\"    : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			
			// レスラーエディット情報オールロード
			// 認証 : CHECK_IN
			case eStub.ID0305:
				break;
				
			// レスラーエディット情報オールアップデート
			// 認証 : CHECK_IN
			case eStub.ID0306:
				break;

			// ユーザーアイテム制御関連
			// 認証 : CHECK_IN
			
			// ユーザアイテム情報ロード
			// 認証 : CHECK_IN
			case eStub.ID0401:
				break;
			
			// ユーザアイテム情報アップデート
			// 認証 : CHECK_IN
			case eStub.ID0402:
				break;
			
			// アイテムを適用させる(装備品・エフェクト・テクニックカード)
			// 認証 : CHECK_IN
			case eStub.ID0403:
				post = "{\r\n" +
					   "						\"item_id\" : \"" + param[0] + "\",\r\n" +
					   "						\"type\"    : \"" + param[1] + "\",\r\n" +
					   "						\"number\"  : \"" + param[2] + "\"\r\n" +
					   "					}";
				break;
			
			// アイテムを適用させる(スロットカード)
			// 認証 : CHECK_IN
			case eStub.ID0404:
				post = "{\r\n" +
					   "						\"item_id\"    : \"" + param[0] + "\",\r\n" +
					   "						\"type\"       : \"" + param[1] + "\",\r\n" +
					   "						\"number\"     : \"" + param[2] + "\",\r\n" +
					   "						\"technic_id\" : \"" + param[3] + "\"\r\n" +
					   "					}";
				break;
			
			// 新規フラグを立てているアイテムを削除する
			// 認証 : CHECK_IN
			case eStub.ID0405:
				post = "{\r\n" +
					   "						\"item_type\" : \"" + param[0] + "\",\r\n" +
					   "						\"item_id\"   : \"" + param[1] + "\"\r\n" +
					   "					}";
				break;
			
			// 新規フラグを立てているユーザートリビアを削除する
			// 認証 : CHECK_IN
			case eStub.ID0406:
				post = "{\r\n" +
					   "						\"user_trivia_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;

			// アイテム適用アイテム変更
			// 認証 : CHECK_IN
			case eStub.ID0407:
				post = "{\r\n" +
					   "						\"item_id\"    : \"" + param[0] + "\",\r\n" +
					   "						\"type\"       : \"" + param[1] + "\",\r\n" +
					   "						\"number\"     : \"" + param[2] + "\",\r\n" +
					   "						\"technic_id\" : \"" + param[3] + "\"\r\n" +
					   "					}";
				break;

			// タッグアイテムを装着する
			// 認証 : CHECK_IN
			 case eStub.ID0408:
			 	// The same body as ID0403 plus a literal is_tag true, posted to the same apply
			 	// path.
			 	post = "{\r\n" +
					   "						\"item_id\" : \"" + param[0] + "\",\r\n" +
					   "						\"type\"    : \"" + param[1] + "\",\r\n" +
					   "						\"number\"  : \"" + param[2] + "\",\r\n" +
					   "						\"is_tag\"  : true\r\n" +
					   "					}";
			 	break;

			// タッグアイテム変更
			// 認証 : CHECK_IN
			case eStub.ID0409:
				// Adds eight bonus values from param[3] to param[10], each sent as a string.
				post = "{\r\n" +
					   "						\"item_id\"                   : \"" + param[0] + "\",\r\n" +
					   "						\"type\"                      : \"" + param[1] + "\",\r\n" +
					   "						\"number\"                    : \"" + param[2] + "\",\r\n" +
					   "						\"is_tag\"                    : true,\r\n" +
					   "						\"bonus_stamina_point\"       : \"" + param[3] + "\",\r\n" +
					   "						\"bonus_guts_point\"          : \"" + param[4] + "\",\r\n" +
					   "						\"bonus_technic_point\"       : \"" + param[5] + "\",\r\n" +
					   "						\"bonus_two_platoons\"        : \"" + param[6] + "\",\r\n" +
					   "						\"bonus_neck_lasting_point\"  : \"" + param[7] + "\",\r\n" +
					   "						\"bonus_arm_lasting_point\"   : \"" + param[8] + "\",\r\n" +
					   "						\"bonus_waist_lasting_point\" : \"" + param[9] + "\",\r\n" +
					   "						\"bonus_leg_lasting_point\"   : \"" + param[10] + "\"\r\n" +
					   "					}";
				break;
			
			// ライブ関連
			// 認証 : CHECK_IN
			
			// ゲームショップアイテム一覧取得
			// 認証 : CHECK_IN
			case eStub.ID0501:
				post = "{dummy}";
				break;
			
			// ゲームショップアイテムレア購入
			// 認証 : CHECK_IN
			case eStub.ID0502:
				post = "{\r\n" +
					   "						\"shop_item_id\" : \"" + param[0] + "\",\r\n" +
					   "						\"number\"       : \"" + param[1] + "\"\r\n" +
					   "					}";
				break;
			
			// 買取アイテム売却
			// 認証 : CHECK_IN
			case eStub.ID0503:
				// Always wraps the single item from param[0] to param[2] in an item_list array of
				// one element.
				post = "{\r\n" +
					   "						\"item_list\" : [\r\n" +
					   "							{\r\n" +
					   "								\"item_type\" : \"" + param[0] + "\",\r\n" +
					   "								\"item_id\"   : \"" + param[1] + "\",\r\n" +
					   "								\"number\"    : \"" + param[2] + "\"\r\n" +
					   "							}\r\n" +
					   "						]\r\n" +
					   "					}";
				break;
			
			// スペシャルミニーの情報取得(課金情報)(ゲームミニーの情報)
			// 認証 : CHECK_IN
			case eStub.ID0504:
				post = "{\r\n" +
					   "						\"payment\"       : \"" + param[0] + "\",\r\n" +
					   "						\"special_money\" : \"" + param[1] + "\",\r\n" +
					   "						\"guid\"          : \"" + param[2] + "\"\r\n" +
					   "					}";
				break;
				
			// セットアイテムキャンペーン情報
			// 認証 : CHECK_IN
			case eStub.ID0505:
				// set_item_campaign_id is unquoted, so param[0] must be a number literal.
				post = "{\r\n" +
					   "						\"set_item_campaign_id\"  : " + param[0] + "\r\n" +
					   "					}";
				break;
				
			// セットアイテムキャンペーン購入
			// 認証 : CHECK_IN
			case eStub.ID0506:
				post = "{\r\n" +
					   "						\"set_item_campaign_id\"  : " + param[0] +  ",\r\n" +
					   "						\"set_item_id\"           : " + param[1] +  "\r\n" +
					   "					}";
				break;

			// ユーザーアチーブメント
			// 認証 : CHECK_IN
			
			// ユーザアチーブメント情報取得
			// 認証 : CHECK_IN
			case eStub.ID0601:
				post = "{dummy}";
				break;
			
			// ユーザアチーブメント獲得
			// 認証 : CHECK_IN
			case eStub.ID0602:
				post = "{\r\n" +
					   "						\"id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;

			// ユーザーインフォメーション
			// 認証 : CHECK_IN
			
			// ユーザーインフォメーション取得
			// 認証 : CHECK_IN
			case eStub.ID0701:
				post = "{\r\n" +
					   "						\"page_no\"       : \"" + param[0] + "\",\r\n" +
					   "						\"sort_category\" : \"" + param[1] + "\"\r\n" +
					   "					}";
				break;
			
			// ユーザーインフォメーションを開封
			// 認証 : CHECK_IN
			case eStub.ID0702:
				post = "{\r\n" +
					   "						\"user_information_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			
			// 新着インフォメーションを削除
			// 認証 : CHECK_IN
			case eStub.ID0703:
				post = "{\r\n" +
					   "						\"user_information_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			
			// ユーザーインフォメーションを削除
			// 認証 : CHECK_IN
			case eStub.ID0704:
				post = "{\r\n" +
					   "						\"user_informations_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;

			// ユーザーランキング
			// 認証 : CHECK_IN
			
			// ランキング情報取得
			// 認証 : CHECK_IN
			case eStub.ID0801:
				post = "{dummy}";
				break;
			
			// 本日のランキングを表示
			// 認証 : CHECK_IN
			case eStub.ID0802:
				break;
			
			// ランキング続投付き情報取得
			// 認証 : CHECK_IN
			case eStub.ID0803:
				post = "{\r\n" +
					   "						\"category\" : \"" + param[0] + "\",\r\n" +
					   "						\"up\"       : \"" + param[1] + "\",\r\n" +
					   "						\"down\"     : \"" + param[2] + "\"\r\n" +
					   "					}";
				break;
			
			// ランキング情報取得
			// 認証 : CHECK_IN
			case eStub.ID0804:
				// Unlike ID0803, these three values are inserted unquoted.
				post = "{\r\n" +
					   "						\"category\"    : " + param[0] + ",\r\n" +
					   "						\"top_ranking\" : " + param[1] + ",\r\n" +
					   "						\"low_ranking\" : " + param[2] + "\r\n" +
					   "					}";
				break;

			// ガチャ処理
			// 認証 : CHECK_IN
			
			// ガチャ一覧取得
			// 認証 : CHECK_IN
			case eStub.ID0901:
				post = "{dummy}";
				break;
			
			// ガチャ抽選
			// 認証 : CHECK_IN
			case eStub.ID0902:
				// is_ticket is quoted, so a param[1] of 'true' is sent as the string "true", not a
				// boolean.
				post = "{\r\n" +
					   "						\"gacha_id\" : \"" + param[0] + "\",\r\n" +
					   "						\"is_ticket\" : \"" + param[1] + "\"\r\n" +
					   "					}";
				break;

			// 追加ガチャ一覧取得
			// 認証 : CHECK_IN
			case eStub.ID0903:
				post = "{dummy}";
				break;
			
			// 追加ガチャ抽選
			// 認証 : CHECK_IN
			case eStub.ID0904:
				post = "{\r\n" +
					   "						\"group\" : \"" + param[0] + "\",\r\n" +
					   "						\"category\" : \"" + param[1] + "\"\r\n" +
					   "					}";
				break;
			
			// ガチャボーナス情報取得
			// 認証 : CHECK_IN
			case eStub.ID0905:
				post = "{dummy}";
				break;

			// チャンピオン情報
			// 認証 : CHECK_IN
			
			// チャンピオン情報取得
			// 認証 : CHECK_IN
			case eStub.ID1001:
				post = "{dummy}";
				break;

			// ユーザーシリーズイベント
			// 認証 : CHECK_IN
			
			// ユーザーシリーズイベント情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1002:
				break;
			
			// ユーザーイベントアイテム情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1003:
				post = "{dummy}";
				break;
				
			// ユーザーイベント装備品情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1004:
				post = "{dummy}";
				break;
				
			// ユーザーイベントパフォーマンス情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1005:
				post = "{dummy}";
				break;
				
			// ユーザーイベントテクニック情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1006:
				post = "{dummy}";
				break;
				
			// ユーザーイベントボイス情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1007:
				post = "{dummy}";
				break;
				
			// ユーザーイベントレスラー対戦情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1008:
				break;
				
			// ユーザーイベントシリーズイベントトリビア開放情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1009:
				post = "{dummy}";
				break;
			
			// ユーザーイベントシリーズイベントミッション取得
			// 認証 : CHECK_IN
			 case eStub.ID1010:
			 	post = "{dummy}";
			 	break;
			
			// ユーザーシリーズイベントポイント情報
			// 認証 : CHECK_IN
			case eStub.ID1011:
				post = "{\r\n" +
					   "						\"series_event_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			
			// マスター情報
			// 認証 : CHECK_IN
			
			// インフォメーション取得
			// 認証 : CHECK_IN
			case eStub.ID1101:
				break;
			
			// アチーブメント取得
			// 認証 : CHECK_IN
			case eStub.ID1102:
				post = "{dummy}";
				break;
			
			// NGワード取得
			// 認証 : CHECK_IN
			case eStub.ID1103:
				break;
				
			// ガチャアイテム情報取得
			// 認証 : CHECK_IN
			case eStub.ID1104:
				post = "{dummy}";
				break;
			
			// イベント装備品情報取得
			// 認証 : CHECK_IN
			case eStub.ID1105:
				post = "{dummy}";
				break;
			
			// イベントアイテム情報取得
			// 認証 : CHECK_IN
			case eStub.ID1106:
				post = "{dummy}";
				break;
				
			// テクニック情報取得
			// 認証 : CHECK_IN
			case eStub.ID1107:
				post = "{dummy}";
				break;
				
			// ボイス情報取得
			// 認証 : CHECK_IN
			case eStub.ID1108:
				post = "{dummy}";
				break;
				
			// パフォーマンス情報取得
			// 認証 : CHECK_IN
			case eStub.ID1109:
				post = "{dummy}";
				break;
				
			// レスラー情報取得
			// 認証 : CHECK_IN
			case eStub.ID1110:
				post = "{dummy}";
				break;
				
			// テクニック追加育成項目取得
			// 認証 : CHECK_IN
			case eStub.ID1111:
				post = "{dummy}";
				break;
				
			// ログインボーナス情報
			// 認証 : CHECK_IN
			 case eStub.ID1112:
			 	post = "{dummy}";
			 	break;
			
			// テクニック情報取得
			// 認証 : CHECK_IN
			 case eStub.ID1113:
			 	post = "{dummy}";
			 	break;
			
			// テクニック情報取得
			// 認証 : CHECK_IN
			 case eStub.ID1114:
			 	post = "{dummy}";
			 	break;
			
			// マスター情報
			// 認証 : CHECK_IN
			 case eStub.ID1115:
			 	post = "{dummy}";
			 	break;
			 
			// イベント処理
			// 認証 : CHECK_IN
			// シリアルコード登録
			// 認証 : CHECK_IN
			case eStub.ID1201:
				post = "{\r\n" +
					   "						\"serial_code\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			// 位置情報チェック
			// 認証 : CHECK_IN
			case eStub.ID1202:
				// Latitude and longitude are sent as strings, exactly as the caller formatted
				// them.
				post = "{\r\n" +
					   "						\"latitude\"  : \"" + param[0] + "\",\r\n" +
					   "						\"longitude\" : \"" + param[1] + "\"\r\n" +
					   "					}";
				break;
			// シリアルコード生成処理
			// シリアルコードを作り出す処理
			// 認証 : CHECK_IN
			case eStub.ID1203:
				break;
			// シリアルコード登録(誰か個人に対して存在を知らせる場合)
			// 認証 : CHECK_IN
			case eStub.ID1204:
				post = "{\r\n" +
					   "						\"serial_code\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			// テクニック習得
			// 認証 : CHECK_IN
			case eStub.ID1205:
				post = "{\r\n" +
					   "						\"technic_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			// テクニック強化/強化値リセット/ロック
			// 認証 : CHECK_IN
			case eStub.ID1206:
				post = "{\r\n" +
					   "						\"type\"       : \"" + param[0] + "\",\r\n" +
					   "						\"technic_id\" : \"" + param[1] + "\",\r\n" +
					   "						\"times\"      : \"" + param[2] + "\"\r\n" +
					   "					}";
				break;
			// 獲得していないアイテム取得
			// 認証 : CHECK_IN
			 case eStub.ID1207:
			 	post = "{\r\n" +
					   "						\"item_id\" : \"" + param[0] + "\",\r\n" +
					   "						\"number\"  : \"" + param[1] + "\"\r\n" +
					   "					}";
			 	break;
			// 超レスラーのスロット解放情報
			// 認証 : CHECK_IN
			case eStub.ID1208:
				post = "{\r\n" +
					   "						\"series_event_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
				
			// 超レスラーの枠ランクアップ
			// 認証 : CHECK_IN
			 case eStub.ID1209:
			 	post = "{\r\n" +
					   "						\"rankup\" : \"" + param[0] + "\"\r\n" +
					   "					}";
			 	break;
			
			// イベントマスター
			// 認証 : CHECK_IN
			
			// ゲーム中で開放されているシリーズイベントの情報を取得する
			// 認証 : CHECK_IN
			case eStub.ID1301:
				post = "{dummy}";
				break;
			// シリーズイベント内のレイドボス情報
			// 認証 : CHECK_IN
			case eStub.ID1302:
				post = "{\r\n" +
					   "						\"series_event_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			// シリーズイベントのユーザーレイド情報
			// 認証 : CHECK_IN
			case eStub.ID1303:
				post = "{\r\n" +
					   "						\"series_event_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			// シリーズイベントの超レスラー戦開放情報
			// 認証 : CHECK_IN
			case eStub.ID1304:
				post = "{\r\n" +
					   "						\"series_event_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			
			// ミッションカード
			// 認証 : CHECK_IN
			
			// カードミッション詳細情報
			// 認証 : CHECK_IN
			case eStub.ID1401:
				post = "{dummy}";
				break;
			
			// 所持しているミッションカード一覧
			// 認証 : CHECK_IN
			case eStub.ID1402:
				post = "{dummy}";
				break;
			
			// ミッションカードの単体情報
			// 認証 : CHECK_IN
			case eStub.ID1403:
				post = "{\r\n" +
					   "						\"card_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
			
			// ミッションカードのコンプリートアイテム入手
			// 認証 : CHECK_IN
			 case eStub.ID1404:
			 	post = "{\r\n" +
					   "						\"card_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
			 	break;
			
			// 新タイッグバトル
			// 認証 : CHECK_IN
			
			// ユーザータッグチーム登録
			// 認証 : CHECK_IN
			case eStub.ID1501:
				post = "{dummy}";
				break;
			
			// ユーザータッグチーム情報取得
			// 認証 : CHECK_IN
			case eStub.ID1502:
				post = "{dummy}";
				break;
			
			// ユーザータッグチーム情報更新
			// 認証 : CHECK_IN
			case eStub.ID1503:
				post = param[0];
				break;
			
			// ユーザータッグチームメインメニュー
			// 認証 : CHECK_IN
			case eStub.ID1504:
				post = "{\r\n" +
					   "						\"menu_type\"      : \"" + param[0] + "\",\r\n" +
					   "						\"client_version\" : \"" + param[1] + "\"\r\n" +
					   "					}";
				break;
			
			// ユーザータッグチームレスラー編成情報取得
			// 認証 : CHECK_IN
			case eStub.ID1505:
				// Both tag edit requests share a path with ID1502 and ID1503. The option_id,
				// TwoPlatoon here and UserTag in ID1506, is what differs in the body.
				post = "{\r\n" +
					   "						\"option_id\" : " + (int)GlobalVariables.eOption.UserTagWrestlerEditEnum.TwoPlatoon + "\r\n" +
					   "					}";
				break;
			
			// ユーザータッグチームレスラー編成情報更新
			// 認証 : CHECK_IN
			case eStub.ID1506:
				post = "{\r\n" +
					   "						\"option_id\" : " + (int)GlobalVariables.eOption.UserTagWrestlerEditEnum.UserTag + ",\r\n" +
					   "						\"option\"    : \"" + param[0] + "\",\r\n" +
					   "						\"package\"   : \"" + param[1] + "\"\r\n" +
					   "					}";
				break;

			// ユーザータッグレスラーレベルアップボーナス
			// 認証 : CHECK_IN
			case eStub.ID1507:
				post = "{\r\n" +
					   "						\"bonus_stamina_point\"       : \"" + param[0] + "\",\r\n" +
					   "						\"bonus_guts_point\"          : \"" + param[1] + "\",\r\n" +
					   "						\"bonus_technic_point\"       : \"" + param[2] + "\",\r\n" +
					   "						\"bonus_two_platoons\"        : \"" + param[3] + "\",\r\n" +
					   "						\"bonus_neck_lasting_point\"  : \"" + param[4] + "\",\r\n" +
					   "						\"bonus_arm_lasting_point\"   : \"" + param[5] + "\",\r\n" +
					   "						\"bonus_waist_lasting_point\" : \"" + param[6] + "\",\r\n" +
					   "						\"bonus_leg_lasting_point\"   : \"" + param[7] + "\"\r\n" +
					   "					}";
				break;
			 
			// ステージモード
			// 認証 : CHECK_IN
			
			// ステージモードのステージ
			// 認証 : CHECK_IN
			case eStub.ID1601:
				post = "{dummy}";
				break;
			// ステージモードのボス
			// 認証 : CHECK_IN
			case eStub.ID1602:
				post = "{\r\n" +
					   "						\"ellalio_stage_id\"  : \"" + param[0] + "\",\r\n" +
					   "						\"stage_level\"         : \"" + param[1] + "\"\r\n" +
					   "					}";
				
				break;
			
			// ステージモードのアチーブメント
			// 認証 : CHECK_IN
			 case eStub.ID1603:
			 	post = "{\r\n" +
					   "						\"ellalio_stage_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
			 	break;
			
			// ユーザーのステージモードボス情報
			// 認証 : CHECK_IN
			case eStub.ID1604:
				post = "{\r\n" +
					   "						\"ellalio_stage_id\"    : \"" + param[0] + "\",\r\n" +
					   "						\"stage_level\"           : \"" + param[1] + "\"\r\n" +
					   "					}";
				break;
			
			// ユーザーのステージモードアチーブメント取得
			// 認証 : CHECK_IN
			case eStub.ID1605:
				post = "{\r\n" +
					   "						\"ellalio_stage_achievement_id\" : \"" + param[0] + "\"\r\n" +
					   "					}";
				break;
				
				
			// オンライン対戦
			// 認証 : CHECK_IN
			case eStub.ID5001:
				// ID5001 to ID5005 read the opponent code that Update stored from the 'match'
				// event. Until that event arrives the code is null, and concatenation puts an
				// empty string in public_code.
				post = "{\"public_code\":\"" + m_OnlineUserPublicCode + "\"}";
				break;
			// 認証 : CHECK_IN
			case eStub.ID5002:
				post = "{\"public_code\":\"" + m_OnlineUserPublicCode + "\"}";
				break;
			// 認証 : CHECK_IN
			case eStub.ID5003:
				// Uses UserWrestlerEditEnum.Character, while ID0303 uses eOption.CHARACTER.
				post = "{\r\n" +
					   "						\"option_id\"   : " + (int)GlobalVariables.eOption.UserWrestlerEditEnum.Character + ",\r\n" +
					   "						\"public_code\" : \"" + m_OnlineUserPublicCode + "\"\r\n" +
					   "					}";
				break;
			case eStub.ID5004:
				// The only online request that also takes a param: the series event id in
				// param[0].
				post = "{\r\n" +
					   "						\"series_event_id\" : \"" + param[0] + "\",\r\n" +
					   "						\"public_code\"     : \"" + m_OnlineUserPublicCode + "\"\r\n" +
					   "					}";
				break;
			case eStub.ID5005:
				post = "{\"public_code\":\"" + m_OnlineUserPublicCode + "\"}";
				break;
		}

		return post;
	}

	/// <summary>
	/// Maps each request id to SP_PROW_BASE_URL plus one path constant, re-reading the base from
	/// the environment on every call. Several ids share a path and differ only by their body; for
	/// example ID0403, ID0404, ID0407, ID0408 and ID0409 all post to the item apply path.
	/// </summary>
	private string GetUrl(eStub stub)
	{
		string url = null;
		switch(stub)
		{
			// 初期処理
			// バージョンチェック
			case eStub.ID0001:
				url = SP_PROW_BASE_URL + CHECK_SERVER;
				break;
			
			// ユーザ登録
			// 認証 : CHECK_OUT
			case eStub.ID0101:
				url = SP_PROW_BASE_URL + ADD_USER_URL;
				break;
			// ユーザログイン
			// 認証 : CHECK_OUT
			case eStub.ID0102:
				url = SP_PROW_BASE_URL + LOGIN_URL;
				break;
			// デバイス変更
			// 認証 : CHECK_OUT
			case eStub.ID0103:
				url = SP_PROW_BASE_URL + CHANGE_DEVICE_URL;
				break;
			// ユーザログアウト
			// 認証 : CHECK_OUT
			case eStub.ID0104:
				url = SP_PROW_BASE_URL + LOGOUT_URL;
				break;
			case eStub.ID0105:
				url = SP_PROW_BASE_URL + CONNECT_URL;
				break;
				
			// メインメニュー関連
			// 認証 : CHECK_IN
			
			// ユーザロード
			// 認証 : CHECK_IN
			 case eStub.ID0201:
			 	url = SP_PROW_BASE_URL + GET_USER_DATA;
			 	break;
			
			// ユーザ保存
			// 認証 : CHECK_IN
			case eStub.ID0202:
				url = SP_PROW_BASE_URL + SET_USER_DATA;
				break;
			
			// メインメニュー取得
			// 認証 : CHECK_IN
			case eStub.ID0203:
				url = SP_PROW_BASE_URL + USER_MAIN_MENU;
				break;
			
			// ユーザ疲労回復
			// 認証 : CHECK_IN
			case eStub.ID0204:
				url = SP_PROW_BASE_URL + USER_REST;
				break;
				
			// バトル開始取得
			// 認証 : CHECK_IN
			case eStub.ID0205:
				url = SP_PROW_BASE_URL + USER_BATTLE_START;
				break;
			// バトル終了取得
			// 認証 : CHECK_IN
			case eStub.ID0206:
				url = SP_PROW_BASE_URL + USER_BATTLE_FINISH;
				break;
			// APを超スターポイントで回復
			// 認証 : CHECK_IN
			case eStub.ID0207:
				url = SP_PROW_BASE_URL + USER_BUY_AP;
				break;
			// バトル再デ
			// 認証 : CHECK_IN
			case eStub.ID0208:
				url = SP_PROW_BASE_URL + USER_BATTLE_CONTINUE;
				break;
			case eStub.ID0209:
				url = SP_PROW_BASE_URL + USER_SET_BURST_TYPE;
				break;


			// バトル終了送信(タッグ)
			// 認証 : CHECK_IN
			case eStub.ID0210:
				url = SP_PROW_BASE_URL + USER_TAG_BATTLE_FINISH;
				break;
			// タッグレスト送信
			// 認証 : CHECK_IN
			case eStub.ID0211:
				url = SP_PROW_BASE_URL + USER_TAG_REST;
				break;
				
			// ユーザーレスラー制御関連
			// 認証 : CHECK_IN
			
			// レスラーエディット情報単体ロード
			// 認証 : CHECK_IN
			case eStub.ID0301:
				url = SP_PROW_BASE_URL + WRESTLER_EDIT_LOAD;
				break;
			
			// レスラーエディット情報更新
			// 認証 : CHECK_IN
			case eStub.ID0302:
				url = SP_PROW_BASE_URL + WRESTLER_EDIT_SAVE;
				break;
			
			// レスラーエディット情報単体取得
			// 認証 : CHECK_IN
			case eStub.ID0303:
				url = SP_PROW_BASE_URL + WRESTLER_EDIT_LOAD;
				break;
			
			// レスラーエディット情報更新
			// 認証 : CHECK_IN
			case eStub.ID0304:
				url = SP_PROW_BASE_URL + WRESTLER_EDIT_SAVE;
				break;
			
			// レスラーエディット情報オールロード
			// 認証 : CHECK_IN
			case eStub.ID0305:
				url = SP_PROW_BASE_URL + USER_WRESTLER_LOAD;
				break;
			
			// レスラーエディット情報オールアップデート
			// 認証 : CHECK_IN
			case eStub.ID0306:
				url = SP_PROW_BASE_URL + USER_WRESTLER_UPDATE;
				break;
			
			// ユーザーアイテム制御関連
			// 認証 : CHECK_IN
			
			// ユーザアイテム情報ロード
			// 認証 : CHECK_IN
			case eStub.ID0401:
				url = SP_PROW_BASE_URL + USER_ITEMS_LOAD;
				break;
			
			// ユーザアイテム情報アップデート
			// 認証 : CHECK_IN
			case eStub.ID0402:
				url = SP_PROW_BASE_URL + USER_ITEMS_UPDATE;
				break;
			
			// アイテムを適用させる(装備品・エフェクト・テクニックカード)
			// 認証 : CHECK_IN
			case eStub.ID0403:
				url = SP_PROW_BASE_URL + USER_ITEMS_APPLY;
				break;
			
			// アイテムを適用させる(スロットカード)
			// 認証 : CHECK_IN
			case eStub.ID0404:
				url = SP_PROW_BASE_URL + USER_ITEMS_APPLY;
				break;
			
			// 新規フラグを立てているアイテムを削除する
			// 認証 : CHECK_IN
			case eStub.ID0405:
				url = SP_PROW_BASE_URL + USER_ITEMS_UNSET_NEW;
				break;
			
			// 新規フラグを立てているユーザートリビアを削除する
			// 認証 : CHECK_IN
			case eStub.ID0406:
				url = SP_PROW_BASE_URL + USER_TRIVIAS_UNSET_NEW;
				break;

			case eStub.ID0407:
				url = SP_PROW_BASE_URL + USER_ITEMS_APPLY;
				break;

			// タッグアイテムを装着する
			// 認証 : CHECK_IN
			 case eStub.ID0408:
			 	url = SP_PROW_BASE_URL + USER_ITEMS_APPLY;
			 	break;
			// タッグアイテム変更
			// 認証 : CHECK_IN
			case eStub.ID0409:
				url = SP_PROW_BASE_URL + USER_ITEMS_APPLY;
				break;
			
			// ライブ関連
			// 認証 : CHECK_IN
			
			// ゲームショップアイテム一覧取得
			// 認証 : CHECK_IN
			case eStub.ID0501:
				url = SP_PROW_BASE_URL + SHOP_ITEMS_LOAD;
				break;
			
			// ゲームショップアイテムレア購入
			// 認証 : CHECK_IN
			case eStub.ID0502:
				url = SP_PROW_BASE_URL + SHOP_ITEMS_BUY;
				break;
			
			// 買取アイテム売却
			// 認証 : CHECK_IN
			case eStub.ID0503:
				url = SP_PROW_BASE_URL + SHOP_ITEMS_SELL;
				break;
			
			// スペシャルミニーの情報取得(課金情報)(ゲームミニーの情報)
			// 認証 : CHECK_IN
			case eStub.ID0504:
				url = SP_PROW_BASE_URL + SHOP_ITEMS_BILLING;
				break;
				
			// セットアイテムキャンペーン情報
			// 認証 : CHECK_IN
			case eStub.ID0505:
				url = SP_PROW_BASE_URL + SET_ITEM_CAMPAIGNS_LOAD;
				break;
				
			// セットアイテムキャンペーン購入
			// 認証 : CHECK_IN
			case eStub.ID0506:
				url = SP_PROW_BASE_URL + SET_ITEM_CAMPAIGNS_BUY;
				break;

			// ユーザーアチーブメント
			// 認証 : CHECK_IN
			
			// ユーザアチーブメント情報取得
			// 認証 : CHECK_IN
			case eStub.ID0601:
				url = SP_PROW_BASE_URL + USER_ACHIEVEMENTS_LOAD;
				break;
			
			// ユーザアチーブメント獲得
			// 認証 : CHECK_IN
			case eStub.ID0602:
				url = SP_PROW_BASE_URL + USER_ACHIEVEMENTS_GET;
				break;

			// ユーザーインフォメーション
			// 認証 : CHECK_IN
			
			// ユーザーインフォメーション取得
			// 認証 : CHECK_IN
			case eStub.ID0701:
				url = SP_PROW_BASE_URL + USER_INFORMATIONS_LOAD;
				break;
			
			// ユーザーインフォメーションを開封
			// 認証 : CHECK_IN
			case eStub.ID0702:
				url = SP_PROW_BASE_URL + USER_INFORMATIONS_GET;
				break;
			
			// 新着インフォメーションを削除
			// 認証 : CHECK_IN
			case eStub.ID0703:
				url = SP_PROW_BASE_URL + USER_INFORMATIONS_UNSET_NEW;
				break;
			
			// ユーザーインフォメーションを削除
			// 認証 : CHECK_IN
			case eStub.ID0704:
				url = SP_PROW_BASE_URL + USER_INFORMATIONS_DELETE;
				break;
				
			// ユーザーランキング
			// 認証 : CHECK_IN
			
			// ランキング情報取得
			// 認証 : CHECK_IN
			case eStub.ID0801:
				url = SP_PROW_BASE_URL + USER_RANKINGS_LOAD;
				break;
			
			// 本日のランキングを表示
			// 認証 : CHECK_IN
			case eStub.ID0802:
				url = SP_PROW_BASE_URL + USER_RANKINGS_MAKE;
				break;
			
			// ランキング続投付き情報取得
			// 認証 : CHECK_IN
			case eStub.ID0803:
				url = SP_PROW_BASE_URL + USER_RANKINGS_LOAD_MYSELF;
				break;
			
			// ランキング情報取得
			// 認証 : CHECK_IN
			case eStub.ID0804:
				url = SP_PROW_BASE_URL + USER_RANKINGS_LOAD_RANKING_RESULT;
				break;


			// ガチャ処理
			// 認証 : CHECK_IN
			
			// ガチャ一覧取得
			// 認証 : CHECK_IN
			case eStub.ID0901:
				url = SP_PROW_BASE_URL + GACHAS_LOAD;
				break;
			
			// ガチャ抽選
			// 認証 : CHECK_IN
			case eStub.ID0902:
				url = SP_PROW_BASE_URL + GACHAS_LOT;
				break;

			// 追加ガチャ一覧取得
			// 認証 : CHECK_IN
			case eStub.ID0903:
				url = SP_PROW_BASE_URL + EXTRA_GACHAS_LOAD;
				break;
			
			// 追加ガチャ抽選
			// 認証 : CHECK_IN
			case eStub.ID0904:
				url = SP_PROW_BASE_URL + EXTRA_GACHAS_LOT;
				break;
			
			// ガチャボーナス情報取得
			// 認証 : CHECK_IN
			case eStub.ID0905:
				url = SP_PROW_BASE_URL + GACHA_BONUSES_LOAD;
				break;

			// チャンピオン情報
			// 認証 : CHECK_IN
			
			// チャンピオン情報取得
			// 認証 : CHECK_IN
			case eStub.ID1001:
				url = SP_PROW_BASE_URL + USER_CHAMPIONS_LOAD;
				break;

			// ユーザーシリーズイベント
			// 認証 : CHECK_IN
			
			// ユーザーシリーズイベント情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1002:
				url = SP_PROW_BASE_URL + USER_SERIES_EVENTS_LOAD;
				break;
			
			// ユーザーイベントアイテム情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1003:
				url = SP_PROW_BASE_URL + USER_CONSUME_ITEMS_LOAD;
				break;
				
			// ユーザーイベント装備品情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1004:
				url = SP_PROW_BASE_URL +  USER_EDIT_ITEMS_LOAD;
				break;
				
			// ユーザーイベントパフォーマンス情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1005:
				url = SP_PROW_BASE_URL + USER_PERFORMANCES_LOAD;
				break;
				
			// ユーザーイベントテクニック情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1006:
				url = SP_PROW_BASE_URL + USER_TECHNICS_LOAD;
				break;
				
			// ユーザーイベントボイス情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1007:
				url = SP_PROW_BASE_URL + USER_VOICES_LOAD;
				break;
				
			// ユーザーイベントレスラー対戦情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1008:
				url = SP_PROW_BASE_URL + USER_WRESTLER_RESULTS_LOAD;
				break;
				
			// ユーザーイベントシリーズイベントトリビア開放情報一覧取得
			// 認証 : CHECK_IN
			case eStub.ID1009:
				url = SP_PROW_BASE_URL + USER_TRIVIAS_LOAD;
				break;
				
			// ユーザーイベントシリーズイベントミッション取得
			// 認証 : CHECK_IN
			case eStub.ID1010:
				url = SP_PROW_BASE_URL + USER_MISSIONS_LOAD;
				break;
			
			// ユーザーシリーズイベントポイント情報
			// 認証 : CHECK_IN
			case eStub.ID1011:
				url = SP_PROW_BASE_URL + USER_SERIES_EVENT_POINTS_LOAD;
				break;
			
			// マスター情報
			// 認証 : CHECK_IN
			
			// インフォメーション取得
			// 認証 : CHECK_IN
			case eStub.ID1101:
				url = SP_PROW_BASE_URL + INFORMATION_LOAD;
				break;
			
			// アチーブメント取得
			// 認証 : CHECK_IN
			case eStub.ID1102:
				url = SP_PROW_BASE_URL + ACHIEVEMENTS_LOAD;
				break;
			
			// NGワード取得
			// 認証 : CHECK_IN
			case eStub.ID1103:
				url = SP_PROW_BASE_URL + NGWORDS_LOAD;
				break;
				
			// ガチャアイテム情報取得
			// 認証 : CHECK_IN
			case eStub.ID1104:
				url = SP_PROW_BASE_URL + GACHA_ITEMS_LOAD;
				break;
			
			// イベント装備品情報取得
			// 認証 : CHECK_IN
			case eStub.ID1105:
				url = SP_PROW_BASE_URL + EDIT_ITEMS_LOAD;
				break;
			
			// イベントアイテム情報取得
			// 認証 : CHECK_IN
			case eStub.ID1106:
				url = SP_PROW_BASE_URL + CONSUME_ITEM_INFO_LOAD;
				break;
				
			// テクニック情報取得
			// 認証 : CHECK_IN
			case eStub.ID1107:
				url = SP_PROW_BASE_URL + TECHNICS_LOAD;
				break;
				
			// ボイス情報取得
			// 認証 : CHECK_IN
			case eStub.ID1108:
				url = SP_PROW_BASE_URL + VOICES_LOAD;
				break;
				
			// パフォーマンス情報取得
			// 認証 : CHECK_IN
			case eStub.ID1109:
				url = SP_PROW_BASE_URL + PERFORMANCES_LOAD;
				break;
				
			// レスラー情報取得
			// 認証 : CHECK_IN
			case eStub.ID1110:
				url = SP_PROW_BASE_URL + WRESTLERS_LOAD;
				break;
				
			// テクニック追加育成項目取得
			// 認証 : CHECK_IN
			case eStub.ID1111:
				url = SP_PROW_BASE_URL + TECHNIC_ADD_ENHANCE_POINTS_LOAD;
				break;
				
			// ログインボーナス情報
			// 認証 : CHECK_IN
			 case eStub.ID1112:
			 	url = SP_PROW_BASE_URL + LOGIN_BONUS_LOAD;
			 	break;
			
			// テクニック情報取得
			// 認証 : CHECK_IN
			 case eStub.ID1113:
			 	url = SP_PROW_BASE_URL + TECHNIC_TRAINERS_LOAD;
			 	break;
			
			// テクニック情報取得
			// 認証 : CHECK_IN
			 case eStub.ID1114:
			 	url = SP_PROW_BASE_URL + TECHNIC_TRAINER_TRAININGS_LOAD;
			 	break;
			
			// マスター情報
			// 認証 : CHECK_IN
			 case eStub.ID1115:
			 	url = SP_PROW_BASE_URL + WRESTLER_TAGS_LOAD;
			 	break;
			 
			// イベント処理
			// 認証 : CHECK_IN
			
			// シリアルコード登録
			// 認証 : CHECK_IN
			case eStub.ID1201:
				url = SP_PROW_BASE_URL + USER_SERIAL_CODES_REGIST;
				break;
			// 位置情報チェック
			// 認証 : CHECK_IN
			case eStub.ID1202:
				url = SP_PROW_BASE_URL + LOCATION_EVENTS_CHECK;
				break;
			// シリアルコード生成処理
			// シリアルコードを作り出す処理
			// 認証 : CHECK_IN
			case eStub.ID1203:
				url = SP_PROW_BASE_URL + SERIAL_CODES_MAKE;
				break;
			// シリアルコード登録(誰か個人に対して存在を知らせる場合)
			// 認証 : CHECK_IN
			case eStub.ID1204:
				url = SP_PROW_BASE_URL + USER_SHARE_SERIAL_CODES_REGIST;
				break;
			// テクニック習得
			// 認証 : CHECK_IN
			case eStub.ID1205:
				url = SP_PROW_BASE_URL + USER_TECHNICS_ADD;
				break;
			// テクニック強化/強化値リセット/ロック
			// 認証 : CHECK_IN
			case eStub.ID1206:
				url = SP_PROW_BASE_URL + USER_TECHNICS_TRAINING;
				break;
			// 獲得していないアイテム取得
			// 認証 : CHECK_IN
			 case eStub.ID1207:
			 	url = SP_PROW_BASE_URL + USER_CONSUME_ITEMS_ADD;
			 	break;
			// 超レスラーのスロット解放情報
			// 認証 : CHECK_IN
			case eStub.ID1208:
				url = SP_PROW_BASE_URL + USER_SERIES_EVENT_SUPER_STARS_BUY_SUPER_STAR;
				break;
			// 超レスラーの枠ランクアップ
			// 認証 : CHECK_IN
			 case eStub.ID1209:
			 	url = SP_PROW_BASE_URL + USER_SERIES_EVENT_SUPER_STARS_BUY_SLOT_RANKUP;
			 	break;
			
			// イベントマスター
			// 認証 : CHECK_IN
			
			// ゲーム中で開放されているシリーズイベントの情報を取得する
			// 認証 : CHECK_IN
			case eStub.ID1301:
				url = SP_PROW_BASE_URL + SERIES_EVENT_LOAD;
				break;
			// シリーズイベント内のレイドボス情報
			// 認証 : CHECK_IN
			case eStub.ID1302:
				url = SP_PROW_BASE_URL + SERIES_EVENT_RAID_BOSS_LOAD;
				break;
			// シリーズイベントのユーザーレイド情報
			// 認証 : CHECK_IN
			case eStub.ID1303:
				url = SP_PROW_BASE_URL + USER_SERIES_EVENT_RAID_LOAD;
				break;
			// シリーズイベントの超レスラー戦開放情報
			// 認証 : CHECK_IN
			case eStub.ID1304:
				url = SP_PROW_BASE_URL + USER_SERIES_EVENT_SUPER_STARS_LOAD;
				break;
			
			// ミッションカード
			// 認証 : CHECK_IN
			
			// カードミッション詳細情報
			// 認証 : CHECK_IN
			case eStub.ID1401:
				url = SP_PROW_BASE_URL + CARD_MISSION_DETAILS_LOAD;
				break;
			
			// 所持しているミッションカード一覧
			// 認証 : CHECK_IN
			case eStub.ID1402:
				url = SP_PROW_BASE_URL + USER_CARDS_LOAD;
				break;
			
			// ミッションカードの単体情報
			// 認証 : CHECK_IN
			case eStub.ID1403:
				url = SP_PROW_BASE_URL + USER_CARD_DETAILS_LOAD;
				break;
			
			// ミッションカードのコンプリートアイテム入手
			// 認証 : CHECK_IN
			 case eStub.ID1404:
			 	url = SP_PROW_BASE_URL + USER_CARD_GET_COMPLETE_ITEM;
			 	break;
			
			// 新タイッグバトル
			// 認証 : CHECK_IN
			
			// ユーザータッグチーム登録
			// 認証 : CHECK_IN
			case eStub.ID1501:
				url = SP_PROW_BASE_URL + USER_TAGS_REGIST;
				break;
			
			// ユーザータッグチーム情報取得
			// 認証 : CHECK_IN
			case eStub.ID1502:
				url = SP_PROW_BASE_URL + USER_TAGS_LOAD;
				break;
			
			// ユーザータッグチーム情報更新
			// 認証 : CHECK_IN
			case eStub.ID1503:
				url = SP_PROW_BASE_URL + USER_TAGS_UPDATE;
				break;
			
			// ユーザータッグチームメインメニュー
			// 認証 : CHECK_IN
			case eStub.ID1504:
				url = SP_PROW_BASE_URL + USER_TAGS_MAIN_MENU;
				break;
			
			// ユーザータッグチームレスラー編成情報取得
			// 認証 : CHECK_IN
			case eStub.ID1505:
				url = SP_PROW_BASE_URL + USER_TAG_WRESTLERS_EDIT_LOAD;
				break;
			 
			// ユーザータッグチームレスラー編成情報更新
			// 認証 : CHECK_IN
			case eStub.ID1506:
				url = SP_PROW_BASE_URL + USER_TAG_WRESTLERS_EDIT_UPDATE;
				break;
			
			// ユーザータッグレスラーレベルアップボーナス
			// 認証 : CHECK_IN
			case eStub.ID1507:
				url = SP_PROW_BASE_URL + USER_TAG_WRESTLERS_LEVEL_UP_BONUS;
				break;

			// ステージモード
			// 認証 : CHECK_IN
			
			// ステージモードのステージ
			// 認証 : CHECK_IN
			case eStub.ID1601:
				url = SP_PROW_BASE_URL + ELLALIO_STAGE_LOAD;
				break;
			// ステージモードのボス
			// 認証 : CHECK_IN
			case eStub.ID1602:
				url = SP_PROW_BASE_URL + ELLALIO_STAGE_BOSS_LOAD;
				break;
			
			// ステージモードのアチーブメント
			// 認証 : CHECK_IN
			 case eStub.ID1603:
			 	url = SP_PROW_BASE_URL + ELLALIO_STAGE_ACHIEVEMENT_LOAD;
			 	break;
			
			// ユーザーのステージモードボス情報
			// 認証 : CHECK_IN
			case eStub.ID1604:
				url = SP_PROW_BASE_URL + USER_ELLALIO_STAGE_BOSS_LOAD;
				break;
			
			// ユーザーのステージモードアチーブメント取得
			// 認証 : CHECK_IN
			case eStub.ID1605:
				url = SP_PROW_BASE_URL + USER_ELLALIO_STAGE_ACHIEVEMENT_GET;
				break;
				
				
			// オンライン対戦
			// 認証 : CHECK_IN
			case eStub.ID5001:
				// The online ids reuse the user load, wrestler-edit load and tag load paths,
				// adding the opponent's public_code to the body.
				url = SP_PROW_BASE_URL + GET_USER_DATA;
				break;
			// 認証 : CHECK_IN
			case eStub.ID5002:
				url = SP_PROW_BASE_URL + WRESTLER_EDIT_LOAD;
				break;
			// 認証 : CHECK_IN
			case eStub.ID5003:
				url = SP_PROW_BASE_URL + WRESTLER_EDIT_LOAD;
				break;
			case eStub.ID5004:
				url = SP_PROW_BASE_URL + USER_SERIES_EVENT_SUPER_STARS_BATTLE_INFO;
				break;
			case eStub.ID5005:
				url = SP_PROW_BASE_URL + USER_TAGS_LOAD;
				break;
		}

		return url;
	}

	/// <summary>
	/// Fetches url with a GET request. It records completion in m_FileRead and success in
	/// m_WwwSuccess, and leaves the response in m_WwwFileRead for the GetReadFile accessors. It
	/// shares m_WwwError and m_WwwSuccess with _WwwRequest, so a file read and an HTTP request must
	/// not run at the same time.
	/// </summary>
	private IEnumerator _FileRead(string url)
	{
		if(m_WwwFileRead != null)
		{
			m_WwwFileRead = null;
		}

		m_WwwError = null;
		m_WwwSuccess = false;
		m_FileRead = false;

		// Appends the local time to the minute as a query, '?' followed by twelve digits. The URL
		// therefore changes from one minute to the next, while two reads of the same file within
		// one minute use the same URL.
		string timestamp = "?" + System.DateTime.Now.ToString("yyyyMMddHHmm");

		m_WwwFileRead = new WWW(url + timestamp);

		yield return m_WwwFileRead;

		if(m_WwwFileRead != null)
		{
			if(m_WwwFileRead.error != null)
			{
				m_WwwError = m_WwwFileRead.error;
				Debug.Log("error: " + m_WwwFileRead.error + " url: " + m_WwwFileRead.url);

				Debug.Log( m_WwwFileRead.error );
			}
			else
			{
				m_WwwSuccess = true;
			}
		}
	
		// Set whether or not the fetch succeeded; callers check IsReadFile first and then
		// IsSuccess or GetError.
		m_FileRead = true;

		yield break;
	}

	/// <summary>
	/// Starts _WwwRequest as a coroutine on this component and returns at once; the result is ready
	/// when IsEnd returns true. param is passed on as the array that GetPost indexes.
	/// </summary>
	public void WwwRequest(eStub stub, params string[] param)
	{

		StartCoroutine(_WwwRequest(stub, param));
	}
	
	public bool WwwRequestStream(eStub stub, params string[] param)
	{
		return false;
	}

	/// <summary>
	/// Raw response text. It is set even when the server status reports failure, and stays null
	/// after a transport error.
	/// </summary>
	public string GetData()
	{
		return m_WwwData;
	}

	/// <summary>
	/// Server status string of the last request whose status was not 'success', such as the codes
	/// ErrorWait matches. Null after a success or a transport failure.
	/// </summary>
	public string GetErrorNumber()
	{
		return m_WwwErrorNumber;
	}

	/// <summary>
	/// Non-empty while a failure is pending; ErrorWait clears it once the player confirms a
	/// recoverable error.
	/// </summary>
	public string GetError()
	{
		return m_WwwError;
	}

	/// <summary>
	/// True only when the request ended with no transport error and a status of 'success' or no
	/// status key at all.
	/// </summary>
	public bool IsSuccess()
	{
		return m_WwwSuccess;
	}

	public bool IsEnd()
	{
		return m_WwwEnd;
	}


	/// <summary>
	/// Starts _FileRead and returns at once; poll IsReadFile to learn when it has finished.
	/// </summary>
	public void FileRead(string url)
	{
		StartCoroutine(_FileRead(url));
	}

	/// <summary>
	/// _FileRead sets it to false when a fetch starts and to true when the fetch ends, whatever the
	/// outcome.
	/// </summary>
	public bool IsReadFile()
	{
		return m_FileRead;
	}

	/// <summary>
	/// Meaningful once IsReadFile returns true; returns null before the first FileRead.
	/// </summary>
	public string GetReadFileText()
	{
		if(m_WwwFileRead != null)
		{
			return m_WwwFileRead.text;
		}
		
		return null;
	}

	/// <summary>
	/// Decodes the download as an image on each call.
	/// </summary>
	public Texture GetReadFileTexture()
	{
		if(m_WwwFileRead != null)
		{
			return m_WwwFileRead.texture;
		}

		return null;
	}

	/// <summary>
	/// Overload that fills an existing Texture2D in place instead of returning a new texture. It
	/// does nothing before the first FileRead.
	/// </summary>
	public void GetReadFileTexture(Texture2D tex)
	{
		if(m_WwwFileRead != null)
		{
			m_WwwFileRead.LoadImageIntoTexture ( tex );
		}
	}

	public AudioClip GetReadFileAudio()
	{
		if(m_WwwFileRead != null)
		{
			// Decodes the download as WAV audio, neither 3D nor streamed.
			return m_WwwFileRead.GetAudioClip(false, false, AudioType.WAV);
		}
		
		return null;
	}

	public byte[] GetReadFileByte()
	{
		if(m_WwwFileRead != null)
		{
			return m_WwwFileRead.bytes;
		}
		
		return null;
	}

	/// <summary>
	/// Returns 0 before any FileRead; otherwise the download's progress from 0 to 1.
	/// </summary>
	public float GetReadFileProgress()
	{
		if(m_WwwFileRead != null)
		{
			return m_WwwFileRead.progress;
		}
		
		return 0.0f;
	}

	/// <summary>
	/// Returns false when there is no error, and also while the error dialog waits for OK. It
	/// checks for the OK button right after opening the dialog, so it only works when called
	/// repeatedly. On OK for a recoverable error it clears m_WwwError, closes the dialog and
	/// returns true. The version, maintenance and certification cases quit on OK instead, so they
	/// never return true.
	/// </summary>
	public bool ErrorWait(GameConstants.eMenuID menuId = GameConstants.eMenuID.NULL, MonoBehaviour script = null)
	{
		bool isError = false;

		if(string.IsNullOrEmpty(m_WwwError))
		{
			return isError;
		}

		// The error number is the server status string. A transport failure leaves it null and
		// lands in the default case.
		switch(MonoSingleton<NetworkUtility>.instance.GetErrorNumber())
		{
			case "err1006":
				MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.DD_MESSAGE_DOWNLOAD_NEW_VERSION_GOOGLE_PLAY), false, GameDialog.eType.OK);
				if(MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
				{
					// Opens the store page for the app's package and then quits.
					Application.OpenURL("market://details?id=com.example.game");
					Application.Quit();
				}
				break;

			case "err3004":
				// err3004 is handled only on the listed menus. Anywhere else the error stays set
				// and ErrorWait keeps returning false.
				if (menuId == GameConstants.eMenuID.WRESTLER_MAKING_CHANGE){
					
					MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NU_MESSAGE_DISABLE_CHANGE_ID), false,  GameDialog.eType.OK);
					if(MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
					{
						m_WwwError = null;
						MonoSingleton<GameDialog>.instance.CloseDialog();
						
						isError = true;
					}
					
				}
				else if (menuId == GameConstants.eMenuID.WRESTLER_MAKING_CREATE || menuId == GameConstants.eMenuID.MAIN_MENU_RENAME) {

					// The dialog is widened for this message and set back to its usual size after
					// OK.
					MonoSingleton<GameDialog>.instance.SetBaseSize(650.0f, 28.0f);
					MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NU_MESSAGE_DISABLE_WORD), false, GameDialog.eType.OK);
					if(MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
					{
						m_WwwError = null;
						MonoSingleton<GameDialog>.instance.CloseDialog();
						MonoSingleton<GameDialog>.instance.SetBaseSize(490.0f, 28.0f);
						
						isError = true;
					}
				}
				
				break;
				
			case "err3005":
				{
					// err3005 is handled only on OPTION_SERIAL, and its message text is written
					// inline rather than taken from ProgramTextMan.
					if (menuId == GameConstants.eMenuID.OPTION_SERIAL){
						
					MonoSingleton<GameDialog>.instance.OpenDialog("入力されたシリアルコードのアイテムは\n既に獲得しています。", false, GameDialog.eType.OK);
						if(MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
						{
							m_WwwError = null;
							MonoSingleton<GameDialog>.instance.CloseDialog();
							
							isError = true;
						}
						
					}
					
				}
				break;
				
			case "err0503":
				// The maintenance error here and the certification error below end the application
				// once confirmed, leaving m_WwwError set.
				MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NU_MESSAGE_SERVER_MAINTENANCE), false, GameDialog.eType.OK);
				if(MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
				{
					Application.Quit();
				}
				break;
				
			case "err0401":
				MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NU_MESSAGE_DISCONNECT_USER_CERTIFICATION), false, GameDialog.eType.OK);
				if(MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
				{
					Application.Quit();
				}
				break;
			
			default:
				// Any other code, including null from a transport failure, shows the generic
				// communication error and lets the caller continue after OK.
				MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NU_MESSAGE_COMMUNICATION_ERROR), false, GameDialog.eType.OK);
				if(MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
				{
					m_WwwError = null;
					MonoSingleton<GameDialog>.instance.CloseDialog();

					isError = true;
				}
				break;
		}

		return isError;
	}


	/// <summary>
	/// Uses the same dispatch as ErrorWait but takes no menu and returns nothing. err3004 and
	/// err3005 are ignored and leave the error set, and the generic case quits the application
	/// after OK instead of letting the caller carry on.
	/// </summary>
	private void updateErrorWait()
	{	
		if(string.IsNullOrEmpty(m_WwwError))
		{
			return;
		}
		
		switch(MonoSingleton<NetworkUtility>.instance.GetErrorNumber())
		{
			case "err1006":
				MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.DD_MESSAGE_DOWNLOAD_NEW_VERSION_GOOGLE_PLAY), false, GameDialog.eType.OK);
				if(MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
				{
					Application.OpenURL("market://details?id=com.example.game");
					Application.Quit();
				}
				break;
				
			case "err3004":
				break;
			
			case "err3005":
				break;
			
			case "err0503":
				MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NU_MESSAGE_SERVER_MAINTENANCE), false, GameDialog.eType.OK);
				if(MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
				{
					Application.Quit();
				}
				break;
			
			default:
				MonoSingleton<GameDialog>.instance.OpenDialog(MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.NU_MESSAGE_COMMUNICATION_ERROR), false, GameDialog.eType.OK);
				if(MonoSingleton<GameDialog>.instance.IsButton(GameDialog.eButton.OK))
				{
					m_WwwError = null;
					MonoSingleton<GameDialog>.instance.CloseDialog();
					Application.Quit();
				}
				break;
		}

	}

	///<summary>
	/// AssetBundleのパスを取得する(プラットフォームに依存する部分なので分けている)
	///</summary>
	public string GetTargetPath()
	{
		// Always the Android folder, so asset bundles are fetched from the Android directory on
		// every platform.
		return ANDROID_DIR;
	}
	
	///<summary>
	/// アセットバンドルのパス。
	///</summary>
	public string GetAssetBundlePath()
	{
		return SP_PROW_RESOURCE_URL + AB_DATA_PATH + GetTargetPath();
	}
	
	///////////////////////
	// オンライン対戦 
	
	//接続 (マッチングは非処理でやる。)
	public void ConnectRequest()
	{
		// Each call creates a new socket for the current NODE_JS_URL. The handlers only log,
		// except OnMessage, which queues the raw text for Update.
		m_WebSocket = new WebSocket(NODE_JS_URL);
		
		// Clears the last battle result, so GetOnlineResult returns null until the next 'finish'
		// event.
		m_OnlineResult = null;
		m_Online_ConnectStatus = true;
		m_WebSocket.OnError += (object sender, ErrorEventArgs e) => {
			Debug.Log("m_WebSocket.OnError: " + e.Message);
		};
		
		m_WebSocket.OnOpen += (object sender, System.EventArgs e) => {
			Debug.Log("m_WebSocket.OnOpen");
		};
		
		m_WebSocket.OnMessage += (object sender, MessageEventArgs e) => { 
			// Only queues the text; parsing and field updates happen in Update on the main thread.
			m_MessageQueue.Enqueue(e.Data);
		};
		
		m_WebSocket.OnClose += (object sender, CloseEventArgs e) => {
			Debug.Log("m_WebSocket.OnClose");
		};
		
		m_WebSocket.Connect();
	}
	
	//バトル相手検索
	public void MatchRequest(int stageNum, int batte_mode, bool is_tag)
	{
		// Sends the 'match' event with the session token. series_event_id is 0 here and is
		// replaced by the open series event id when the player is in event match mode. is_tag is
		// written as the literal true or false. The answer comes back as a 'match' message,
		// visible through GetMatchResult.
		string mes = "{\"event\" : \"match\"," +
					"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
					"\r\n\t\t\t\t\t\t\t\"data\"  :\t{" +
					"\r\n\t\t\t\t\t\t\t\t\t\t\t\"stage_number\" 		: " + stageNum + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\t\"online_battle_style\" : " + batte_mode + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\t\"series_event_id\"     : " + 0 +
					"," + "\r\n\t\t\t\t\t\t\t\t\t\t\t\"is_tag\"              : " + (is_tag ? "true" : "false") +
					"\r\n\t\t\t\t\t\t\t\t\t\t}" +
					"\r\n\t\t\t\t\t\t }";

		//イベントバトルならシリーズイベント番号をAPIパラメタに含める
		if(MonoSingleton<UserData>.instance.NetworkBattle_Mode == (int)UserData.NetworkBattleMode.EventMatch){
			mes = "{\"event\" : \"match\"," +
				"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
					"\r\n\t\t\t\t\t\t\t\"data\"  :\t{" +
					"\r\n\t\t\t\t\t\t\t\t\t\t\t\"stage_number\" 		: " + stageNum + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\t\"online_battle_style\" : " + batte_mode + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\t\"series_event_id\"     : " + MonoSingleton<RegulationBattleInfo>.instance.GetOpenSeriesEventID().ToString() +
					"," + "\r\n\t\t\t\t\t\t\t\t\t\t\t\"is_tag\"              : " + (is_tag ? "true" : "false") +
					"\r\n\t\t\t\t\t\t\t\t\t\t}" +
					"\r\n\t\t\t\t\t\t }";
		}
		
		// ConnectRequest must run first, since m_WebSocket is null until it does.
		m_WebSocket.Send(mes);
		
		//通信状態
		m_Online_ConnectStatus = true;
	}
	
	//対戦相手見つかったか
	public bool GetMatchResult()
	{
		return m_MatchResult;
	}
	
	//通信状態取得
	public bool GetConnectStatus()
	{
		return m_Online_ConnectStatus;
	}
	
	//切断
	public void BreakRequest()
	{
		// Tells the server this client is leaving, then closes the socket. The battle fields keep
		// their values until ClearRequest.
		string mes = "{\"event\":\"break\", \"token\":\"" + m_SessionCode + "\"}";
		m_WebSocket.Send(mes);
		m_WebSocket.Close();
	}
	
	//対戦成立
	public void DecidedRequest()
	{
		string mes = "{\"event\":\"decide\", \"token\":\"" + m_SessionCode + "\"}";
		
		m_WebSocket.Send(mes);
	}
	
	//対戦不成立
	public void CancelRequest()
	{
		string mes = "{\"event\":\"cancel\", \"token\":\"" + m_SessionCode + "\"}";
		
		m_WebSocket.Send(mes);
	}
	
	//初期化
	public void ClearRequest()
	{
		// Resets the per-battle results to the values Awake gives them. It leaves m_Parent, the
		// timeout flag, the opponent code and the last online result unchanged.
		m_MatchResult = false;
		m_DecidedCancelResult = -1;
		m_BattleStartResult = 0;
		m_BattleStartLoadSyncEnd = false;
		m_BattleSkillSlot = -1;
		m_IconBattleEnd = false;
		m_TagTouchTelopEnd = false;
		m_Reverse = -1;
		m_TouchCut = -1;
		m_Escape = -1;
		m_SpGain = 1.0f;
		m_SkillSuccess = true;
		m_PopularPoint = -1;
		m_SelectTagOrder = -1;
		m_BattleFinish = 0;
		m_SkillSelectTime = 0;
	}
	
	
	//スキル使用情報をシンク
	public void SkillSlotRequest(int skillSlotNum, int turn, float spGain, float skillSelectTime, bool skillSuccess)
	{
		// Like every sync sender, returns without sending while a timeout is pending.
		if(m_TimeOut)
		{
			return;
		}
	
		//スペシャル溜まり情報は送る前に合わせておく
		int pow = (int)((float)spGain * 10.0f);
		
		//スキルスロット選択にかかった時間を送る。
		int sec = (int)((float)skillSelectTime * 10000.0f);
		
		// spGain and skillSelectTime are sent as scaled integers: spGain 1.57 becomes gain 15
		// after truncation, and skillSelectTime 2.5 becomes time 25000. 'trun' carries the turn,
		// and type 0 makes the opponent's Update route the message to its skill fields.
		string mes = "{\"event\" : \"sync\"," +
					"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
					"\r\n\t\t\t\t\t\t\t\"data\"  : {\"type\"   : " + (int)0 + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"trun\"    : " + turn + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"slot\"    : " + skillSlotNum + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"gain\"    : " + pow + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"time\"    : " + sec + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"success\" : " + (skillSuccess ? "true" : "false") +
					"\r\n\t\t\t\t\t\t\t\t\t\t}" +
					"\r\n\t\t\t\t\t\t}";
		
		m_WebSocket.Send(mes);
	}
	//リバーサル選択
	public void IconBattleEndRequest(int reverse, int turn)
	{
		if(m_TimeOut)
		{
			return;
		}
	
		// Type 1. reverse is one of eIconReverse's values; the opponent sees it through
		// GetReverse, with GetIconBattleEnd turning true.
		string mes = "{\"event\" : \"sync\"," +
					"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
					"\r\n\t\t\t\t\t\t\t\"data\"  : {\"type\"    : " + (int)1 + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"trun\"    : " + turn + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"reverse\" : " + reverse +
					"\r\n\t\t\t\t\t\t\t\t\t\t}" +
					"\r\n\t\t\t\t\t\t}";
		
		m_WebSocket.Send(mes);
	}
	
	// エスケープ選択
	public void EscapeRequest(int escape, int turn)
	{
		if(m_TimeOut)
		{
			return;
		}
	
		// Type 2; the opponent reads the value through GetEscape.
		string mes = "{\"event\" : \"sync\"," +
					"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
					"\r\n\t\t\t\t\t\t\t\"data\"  : {\"type\"    : " + (int)2 + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"trun\"    : " + turn + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"escape\"  : " + escape +
					"\r\n\t\t\t\t\t\t\t\t\t\t}" +
					"\r\n\t\t\t\t\t\t}";
		
		m_WebSocket.Send(mes);
	}
	
	//人気ポイント選択
	public void PopularRequest(int point)
	{
		if(m_TimeOut)
		{
			return;
		}
	
		// Type 3, with no turn; the opponent reads it through GetPopular.
		string mes = "{\"event\" : \"sync\"," +
					"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
					"\r\n\t\t\t\t\t\t\t\"data\"  : {\"type\"    : " + (int)3 + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"p_point\" : " + point + "}" +
					"\r\n\t\t\t\t\t\t}";
		
		m_WebSocket.Send(mes);
	}
	
	//選出順
	public void SelectTagOrderRequest(int order)
	{
		if(m_TimeOut)
		{
			return;
		}
	
		// Type 5, with no turn; the opponent reads it through GetSelectTagOrder, which
		// SetRandomSelectTagOrder can also set locally.
		string mes = "{\"event\" : \"sync\"," +
					"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
					"\r\n\t\t\t\t\t\t\t\"data\"  : {\"type\"    : " + (int)5 + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"order\" : " + order + "}" +
					"\r\n\t\t\t\t\t\t}";
		
		m_WebSocket.Send(mes);
	}

	// タッチカット
	public void TagTouchTelopRequest(int cut, int turn)
	{
		if(m_TimeOut)
		{
			return;
		}
		
		// Type 6; the opponent reads it through GetTouchCut, with GetTagTouchTelopEnd turning
		// true.
		string mes = "{\"event\" : \"sync\"," +
					"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
					"\r\n\t\t\t\t\t\t\t\"data\"  : {\"type\"    : " + (int)6 + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"trun\"    : " + turn + "," +
					"\r\n\t\t\t\t\t\t\t\t\t\t\"cut\" : " + cut + "}" +
					"\r\n\t\t\t\t\t\t}";
 		
 		m_WebSocket.Send(mes);
	}

	// バトル開始時点で相手の読み込み状態を待ち合わせている
	public void BattleStartLoadSyncRequest()
	{ 
		if(m_TimeOut)
		{
			return;
		}
		
		// Type 7 carries no data. GetBattleStartLoadSyncEnd turns true on the side that receives
		// it.
		string mes = "{\"event\" : \"sync\"," +
					"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
					"\r\n\t\t\t\t\t\t\t\"data\"  : {\"type\"    : " + (int)7 + "}" +
					"\r\n\t\t\t\t\t\t}";
		
		m_WebSocket.Send(mes);
	}

	//対戦成立/不成立の結果をゲット
	public int GetDecidedCancelResult()
	{
		// -1 when nothing has arrived yet, 1 after decide, 2 after cancel.
		return m_DecidedCancelResult;
	}
	
	//バトル開始OK/NG結果をゲット
	public int GetBattleStartResult()
	{
		// 0 until a 'battle_start' event arrives, then 1.
		return m_BattleStartResult;
	}
	
	//バトル開始ロードシンク完了をゲット
	public bool GetBattleStartLoadSyncEnd()
	{
		return m_BattleStartLoadSyncEnd;
	}
	
	//親子判断
	public bool GetParent()
	{
		// True when the last 'match' event named this client's role 'parent'.
		return m_Parent;
	}
	
	//スキルスロットのNoをゲット
	public int GetBattleSkillSlot()
	{
		return m_BattleSkillSlot;
	}
	
	//スペシャル溜まり量
	public float GetSpecialGain()
	{
		return m_SpGain;
	}
	
	//スキル成功か否か
	public bool IsSkillSuccess()
	{
		return m_SkillSuccess;
	}
	
	public int GetSkillSelectTime()
	{
		// The opponent's selection time in the units sent, 1/10000 of a second: 25000 means 2.5
		// seconds.
		return m_SkillSelectTime;
	}
	
	
	//リバーサル選択
	public bool GetIconBattleEnd()
	{
		return m_IconBattleEnd;
	}

	//タッチカット/インターセプト
	public bool GetTagTouchTelopEnd()
	{
		return m_TagTouchTelopEnd;
	}

	//リバーサル選択をゲット
	public int GetReverse()
	{
		return m_Reverse;
	}

	//タッチカット選択をゲット
	public int GetTouchCut()
	{
		return m_TouchCut;
	}

	//エスケープ選択
	public int GetEscape()
	{
		return m_Escape;
	}
	
	//人気ポイントゲット
	public int GetPopular()
	{
		return m_PopularPoint;
	}
	
	//選出順ゲット
	public int GetSelectTagOrder()
	{
		return m_SelectTagOrder;
	}
	
	//選出順ランダム設定
	public void SetRandomSelectTagOrder(int num)
	{
		// With ints, Random.Range excludes the upper bound, so num 3 yields 0, 1 or 2.
		m_SelectTagOrder = UnityEngine.Random.Range(0, num);
	}
	
	//選出順選択番号クリア
	public void ClearSelectTagOrder()
	{
		m_SelectTagOrder = -1;
	}

	/// <summary>
	/// The only place m_TimeOut is cleared; until this runs, every sync sender stays silent.
	/// </summary>
	public void ClearTimeout()
	{
		m_TimeOut = false;
		m_TimeOutIssue = string.Empty;
	}
	
	//タイムアウトゲット
	public bool GetTimeout()
	{
		return m_TimeOut;
	}

	public string GetTimeoutIssue()
	{
		return m_TimeOutIssue;
	}

	public bool IsEnableSessionCode()
	{
		// True once saveCookie has stored a non-empty SID value.
		return (m_SessionCode != null) && (m_SessionCode != string.Empty) ? true : false;
	}

	public void WebSocketClose()
	{
		// Closes without sending 'break', unlike BreakRequest.
		m_WebSocket.Close();
	}

	/// <summary>
	/// バトル終了情報をサーバに投げる
	/// </summary>
	/// <param name='param'>
	/// Parameter. NetworkUtility.FinishRequest()のコードを参照のこと
	/// </param>
	public void FinishRequest (params string[] param)
	{
		// Sends the single-battle result over the socket, using the same param indexes as
		// GetPost's ID0206. It reads neither index 16 nor index 28, so an array built for ID0206,
		// with at least 32 entries, can be passed unchanged.
		string mes = "{\"event\" : \"finish\"," +
			"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
			"\r\n\t\t\t\t\t\t\t\"data\"  : {\"result\"              : \"" + param[0] + "\"," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"versus\"               : \"" + param[1] + "\"," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"target_public_code\"   : \"" + param[2] + "\"," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"stage_number\"         : " + param[3] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"wrestler_point\"       : " + param[4] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"popular_point\"        : " + param[5] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"game_money\"           : " + param[6] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"neck_hp\"              : " + param[7] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"arm_hp\"               : " + param[8] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"weist_hp\"             : " + param[9] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"leg_hp\"               : " + param[10] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"hurt_category\"        : " + param[11] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"stage_boss_count\"     : " + param[12] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"skill_count1\"         : " + param[13] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"skill_count2\"         : " + param[14] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"skill_count3\"         : " + param[15] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"technic_win\"          : " + param[17] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"comeback_win\"         : " + param[18] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"wrestler_no\"          : " + param[19] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"play_mode\"            : " + param[20] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"is_cleared_army_stage\": " + param[21] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"special_technic_id\"   : \"" + param[22] + "\"," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"special_technic_using\": " + param[23] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"series_event_id\"      : " + param[24] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"series_event_boss_stamina_point\" : " + param[25] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"use_event_action_point\": " + param[26] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"total_battle_super_star_point\" : " + param[27] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"ellalio_stage_id\"    : " + param[29] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"ellalio_stage_level\" : " + param[30] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\"ellalio_stage_wrestler_id\" : " + param[31] +
			"\r\n\t\t\t\t\t\t\t\t\t\t}" +
			"\r\n\t\t\t\t\t\t }";
		
		// Resets the match and battle-start state before sending. Unlike ClearRequest, it leaves
		// escape, touch cut, popular point, tag order, gain, success and selection time untouched.
		m_MatchResult = false;
		m_DecidedCancelResult = -1;
		m_BattleStartResult = 0;
		m_BattleStartLoadSyncEnd = false;
		m_BattleSkillSlot = -1;
		m_Reverse = -1;
		m_BattleFinish = 0;
		
		m_WebSocket.Send(mes);
	}
	
	/// <summary>
	/// バトル終了情報をサーバに投げる
	/// </summary>
	/// <param name='param'>
	/// Parameter. NetworkUtility.FinishRequest()のコードを参照のこと
	/// </param>
	public void FinishRequestTag (params string[] param)
	{
		// Tag version of FinishRequest, with the UserTag and User split and the indexes of
		// GetPost's ID0210. It reads indexes up to 112, so it needs at least 113 entries, and it
		// sends neither stage_loop_count nor is_cleared_army_stage.
		string mes = "{\"event\" : \"finish\"," +
			"\r\n\t\t\t\t\t\t\t\"token\" : \"" + m_SessionCode + "\"," +
			"\r\n\t\t\t\t\t\t\t\"data\"  : {" +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\"UserTag\" :" +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t{" +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"result\"               : \"" + param[0] + "\"," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"versus\"               : \"" + param[1] + "\"," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"target_public_code\"   : \"" + param[2] + "\"," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"stage_number\"         : " + param[3] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"wrestler_point\"       : " + param[100] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"popular_point\"        : " + param[5] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"game_money\"           : " + param[6] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"neck_hp\"              : " + param[108] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"arm_hp\"               : " + param[109] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"waist_hp\"             : " + param[110] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"leg_hp\"               : " + param[111] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"hurt_category\"        : " + param[112] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"stage_boss_count\"     : " + param[12] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"skill_count1\"         : " + param[101] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"skill_count2\"         : " + param[102] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"skill_count3\"         : " + param[103] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"is_daily_faight\"      : " + param[16] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"technic_win\"          : " + param[17] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"comeback_win\"         : " + param[18] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"play_mode\"            : " + param[20] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"special_technic_id\"   : \"" + param[104] + "\"," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"special_technic_using\": " + param[105] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"two_technic_id\"       : \"" + param[106] + "\"," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"two_technic_using\"    : " + param[107] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"series_event_id\"      : " + param[24] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"series_event_boss_stamina_point\" : " + param[25] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"use_event_action_point\": " + param[26] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"total_battle_super_star_point\": " + param[27] + "" +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t}," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\"User\" :" +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t{" +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"wrestler_point\"       : " + param[4] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"popular_point\"        : " + param[5] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"game_money\"           : " + param[6] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"neck_hp\"              : " + param[7] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"arm_hp\"               : " + param[8] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"waist_hp\"             : " + param[9] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"leg_hp\"               : " + param[10] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"hurt_category\"        : " + param[11] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"skill_count1\"         : " + param[13] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"skill_count2\"         : " + param[14] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"skill_count3\"         : " + param[15] + "," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"special_technic_id\"   : \"" + param[22] + "\"," +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t\t\"special_technic_using\": " + param[23] +
			"\r\n\t\t\t\t\t\t\t\t\t\t\t}" +
			"\r\n\t\t\t\t\t\t\t\t\t}" +
			"\r\n\t\t\t\t\t\t }";

		m_MatchResult = false;
		m_DecidedCancelResult = -1;
		m_BattleStartResult = 0;
		m_BattleStartLoadSyncEnd = false;
		m_BattleSkillSlot = -1;
		m_Reverse = -1;
		m_BattleFinish = 0;
		
		m_WebSocket.Send(mes);
	}

	//バトル終了
	public string GetOnlineResult()
	{
		// Raw JSON text of the last 'finish' event, or null until one arrives after
		// ConnectRequest.
		return m_OnlineResult;
	}

	//バトル終了
	public int is_BattleFinish()
	{
		// 0 until a 'finish' event, then 1; FinishRequest, FinishRequestTag and ClearRequest set
		// it back to 0.
		return m_BattleFinish;
	}
	
	//マッチングで開放されるユーザ固有コード
	public string GetOnlineUserPublicCode()
	{
		// Null until the first 'match' event; after that it keeps the last opponent's code.
		return m_OnlineUserPublicCode;
	}

	public void DebugLogData()
	{
	}

	// snsメッセージ
	public void Set_SnsMessage(string mes1, string mes2)
	{
		// Empty strings restore the defaults that Sns_Post falls back to.
		m_sns_message1 = mes1;
		m_sns_message2 = mes2;
	}
	
	public void Sns_Post(){
		
		// Starts from a built-in lead text, which the first custom message replaces when one is
		// set.
		this.post_message = "現在「プロレスやろうぜ！」に参戦中です！ ";
		if (m_sns_message1 != string.Empty){
			post_message = m_sns_message1;
		}
		
		System.DateTime t = System.DateTime.Now;
		// Appends the local month/day/year and hour:minute without zero padding. Month 3, day 7
		// and 9:05 give ' [3/7/' + year + ']9:5 '.
		this.post_message = this.post_message + " [" + t.Month + "/" + t.Day + "/" + t.Year + "]" + t.Hour + ":" + t.Minute + " ";
		
		if (m_sns_message2 != string.Empty){
			
			this.post_message += m_sns_message2;
		}
		else{
			// Without a second custom message, the fixed site link is appended.
			this.post_message += "http://www.game-site.example/ ";
		}
		
		StartCoroutine( SNS_Share() );

		return;
	}

	
	/// <summary>
	/// Saves a screenshot, waits one second, then hands the text and the screenshot's path to
	/// SocialConnector's share dialog.
	/// </summary>
	private IEnumerator SNS_Share()
	{
		ScreenCapture.CaptureScreenshot("screenShot.png");
		// The capture is written later in the frame, so the wait gives the file time to appear
		// before its path is passed on.
		yield return new WaitForSeconds(1.0f);

		// A single space as the link argument; the text already holds any link.
		string url = " ";
		// Read from persistentDataPath, where CaptureScreenshot writes a relative file name on
		// mobile platforms.
		string texture_url = Application.persistentDataPath +"/screenShot.png";
		//ダミーのハッシュタグを入れる
		post_message += " #dornelio ";
		
		Debug.Log ("post_message " + post_message );
		SocialConnector.PostMessage( SocialConnector.ServiceType.Dialog,
		                            post_message,
		                            url,
		                            texture_url);
		
	}

	public void Set_URL(string[] url_list)
	{
		// Only the first entry is used, so the array must hold at least one.
		URL_OFFICIAL_SITE = url_list[0];
    }
}
