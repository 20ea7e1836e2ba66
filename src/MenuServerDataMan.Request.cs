/*
 * Sends one server request per call, chosen by a request kind, and records what is now in flight.
 * Request saves the kind and its arguments in member fields unless it is a retry, then asks
 * IsEnableRequest whether the stored kind may go out. After that a switch on the stored kind takes
 * one of two paths. Resource kinds build a URL under RESOURCE_BASE_URL, add a query stamped to the
 * minute and call NetworkUtility.FileRead. The other kinds call WwwRequest with a stub ID and a
 * string argument array. When a call is actually sent, the shared block at the end raises the
 * communication flags and records the kind and the transport, so the rest of the class can follow
 * the pending exchange.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// サーバーデータ受信・送信管理.
/// </summary>
public partial class MenuServerDataMan : MonoBehaviour {
	/// <summary>
	/// リソース取得先.
	/// </summary>
	// The resource folder of the game server (NetworkUtility reads the GAME_SERVER_URL setting).
	private static string RESOURCE_BASE_URL { get { return NetworkUtility.SP_PROW_RESOURCE_URL; } }

	/// <summary>
	/// 通信リクエスト.
	/// </summary>
	public bool Request( eKind kind, int param0 = 0, int param1 = 0, float param2 = 0, string paramText = "", int[] paramArray = null, bool retry = false ) {
		// 初回リクエスト保存.
		if( !retry ) {
			// Only a first call (retry false) stores the kind and its arguments. Most branches
			// below read these stored fields rather than the parameters, so a call with retry true
			// resends what the last first call stored and ignores its own arguments.
			m_Kind = kind;
			m_Param0 = param0;
			m_Param1 = param1;
			m_Param2 = param2;
			m_StringParam0 = paramText;
			m_ArrayParam0 = paramArray;

			// This pair of flags is written only on a first call. A retry therefore keeps the
			// values set by the previous first call.
			m_RequestInt = true;
			m_RequestString = false;
		}
		// The check uses the stored m_Kind, not the kind argument, so on a retry the stored kind
		// decides. When it is refused, false is returned and no flag below is touched.
		if( !IsEnableRequest( m_Kind ) ) {
			// 通信リクエスト可能か
			return false;
		}
		

		// Every FileRead branch sets this to true, and the WwwRequest branches leave it false. It
		// is copied into m_CommunicationFile at the end to record which transport the pending
		// exchange uses.
		bool fileRead = false;
		// URL作成.
		switch( m_Kind )
		{
		// 規約.
		case eKind.RECEIVE_POLICY_VERSION:
			fileRead = true;
			// The version text and the full text on the next branch are two separate files, each
			// fetched on its own request kind.
			string verFilePath = RESOURCE_BASE_URL + "Text/tos_ver.txt";
			// DateTime.Now gives local device time. Two requests made within the same minute build
			// the same URL, while a request in the next minute gets a different query.
			verFilePath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( verFilePath );
			break;
		case eKind.RECEIVE_POLICY:
			fileRead = true;
			string tosFilePath = RESOURCE_BASE_URL + "Text/tos.txt";
			tosFilePath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( tosFilePath );
			break;
		case eKind.RECEIVE_POLICY_TEXTURE:
			{
				// The accepted range 0 to 6 matches the seven entries of tosTexturePath. For
				// example, m_Param0 = 7 logs a warning and returns false before any flag is set,
				// while 6 is accepted.
				if( m_Param0 < 0 ||
					7 <= m_Param0 ) {
					// テクスチャ指定がおかしい.
					Debug.LogWarning( "[RECEIVE_POLICY_TEXTURE] out of index[" + 0 + " - " + 7 + "] index[" + m_Param0 + "]" );
					return false;
				}
				fileRead = true;
				string[] tosTexturePath = {
					"Image/tos_1.png",
					"Image/tos_2.png",
					"Image/tos_3.png",
					"Image/tos_4.png",
					"Image/tos_5.png",
					"Image/tos_6.png",
					"Image/tos_7.png",
				};
				// The array starts at tos_1.png, so the file number is the index plus one. For
				// example, m_Param0 = 0 loads tos_1.png and 6 loads tos_7.png.
				string tosUrl = RESOURCE_BASE_URL + tosTexturePath[ m_Param0 ];
				tosUrl += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ));	// クエリ(1分毎自動更新).
				MonoSingleton<NetworkUtility>.instance.FileRead( tosUrl );
			}
			break;
		// ランダムアラート文言数.
		case eKind.RECEIVE_ALERT_COUNT:
			fileRead = true;
			// The same game_setting.txt is requested for the alert count, title background count,
			// title voice count, ranking enable and gacha layout kinds. The kind recorded in
			// m_CommunicationKind at the end is what tells these requests apart.
			string alermCountFilePath = RESOURCE_BASE_URL + "Text/game_setting.txt";
			alermCountFilePath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( alermCountFilePath );
			break;
		// アラートテクスチャ.
		case eKind.RECEIVE_ALERT_TEXTURE:
			fileRead = true;
			// D3 pads the number to three digits. For example, 5 gives apptext_005.png and 123
			// gives apptext_123.png, while a negative value is formatted with a leading minus, as
			// in -005.
			string alertTexturePath = string.Format( "Image/alert/apptext_{0:D3}.png", param0 );
			string alertUrl = RESOURCE_BASE_URL + alertTexturePath;
			
			// The log is written before the time query is appended, so it shows the path without
			// the stamp.
			Debug.Log( "警告キャラ画像ロード : id[" + param0 + "] path[" + alertUrl + "]" );
			alertUrl += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( alertUrl  );
			break;
		// タイトル背景画像数.
		case eKind.RECEIVE_TITLE_BG_COUNT:
			fileRead = true;
			string titleBgCountFilePath = RESOURCE_BASE_URL + "Text/game_setting.txt";
			titleBgCountFilePath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( titleBgCountFilePath );
			break;
		// タイトル背景テクスチャ.
		case eKind.RECEIVE_TITLE_BG_TEXTURE:
			fileRead = true;
			string titleTexturePath = string.Empty;
			// A negative ID picks the single default title_bg.png. Zero or more picks a numbered
			// file padded to four digits by D4; for example, 12 gives title_bg/title_bg_0012.png.
			if( param0 < 0 ) {
				string[] titleDefaultPath = {
					"Image/title_bg.png",
				};
				 titleTexturePath = RESOURCE_BASE_URL + titleDefaultPath[ 0 ];
			} else {
				string paramTitleTexturePath = string.Format( "Image/title_bg/title_bg_{0:D4}.png", param0 );
				titleTexturePath = RESOURCE_BASE_URL + paramTitleTexturePath;
			}
			Debug.Log( "タイトル画像ロード : id[" + param0 + "] path[" + titleTexturePath + "]" );
			titleTexturePath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( titleTexturePath );
			break;

		// タイトルボイス数.
		case eKind.RECEIVE_TITLE_VOICE_COUNT:
			fileRead = true;
			string titleVoiceCountFilePath = RESOURCE_BASE_URL + "Text/game_setting.txt";
			titleVoiceCountFilePath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( titleVoiceCountFilePath );
			break;
		// タイトルボイス.
		case eKind.RECEIVE_TITLE_VOICE_AUDIO:
			fileRead = true;
			string titleVoiceAudioPath = string.Empty;
			// A negative ID picks se_m_000.wav. An ID of 0 formats with D3 to the same file name,
			// and 7 gives se_m_007.wav.
			if( param0 < 0 ) {
				string[] titleDefaultPath = {
					"Sound/title/se_m_000.wav",
				};
				titleVoiceAudioPath = RESOURCE_BASE_URL + titleDefaultPath[ 0 ];
			} else {
				string paramTitleVoiceAudioPath = string.Format( "Sound/title/se_m_{0:D3}.wav", param0 );
				titleVoiceAudioPath= RESOURCE_BASE_URL + paramTitleVoiceAudioPath;
			}
			Debug.Log( "タイトルボイスロード : id[" + param0 + "] path[" + titleVoiceAudioPath + "]" );
			titleVoiceAudioPath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( titleVoiceAudioPath );
			break;
		// タイトルのGPSジャンプ許可フラグ取得.
		case eKind.RECEIVE_TITLE_GPS_JUMP_ENABLE:
			fileRead = true;
			// This reads regulation_battle_param.txt, the same file fetched for
			// RECEIVE_REGULATION_PARAM further down, not game_setting.txt.
			string titleJumpEnableFilePath = RESOURCE_BASE_URL + "Text/regulation_battle_param.txt";
			titleJumpEnableFilePath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( titleJumpEnableFilePath );
			break;
		// タイトルのGPSオフ時画像.
		case eKind.RECEIVE_TITLE_GPS_BUTTON_OFF_TEXTURE:
			fileRead = true;
			string[] titleGpsOffPngPath = {
				"Image/gps_button/gps_button_off.png",
				"Image/gps_button/gps_button_",
			};
			// The URL starts as the fixed gps_button_off.png and switches to a numbered file only
			// when m_GpsTextureID is zero or more. That ID is a field this method only reads, not
			// a parameter of the call. The "00" format pads to two digits, so an ID of 3 gives
			// gps_button_03_off.png.
			string titleGpsOffPath = RESOURCE_BASE_URL + titleGpsOffPngPath[ 0 ];
			if( 0 <= m_GpsTextureID ) {
				titleGpsOffPath = RESOURCE_BASE_URL + titleGpsOffPngPath[ 1 ] + m_GpsTextureID.ToString( "00" ) + "_off.png";
			}
			titleGpsOffPath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( titleGpsOffPath );
			break;
		// タイトルのGPSオン時画像.
		case eKind.RECEIVE_TITLE_GPS_BUTTON_ON_TEXTURE:
			fileRead = true;
			string[] titleGpsOnPngPath = {
				"Image/gps_button/gps_button_on.png",
				"Image/gps_button/gps_button_",
			};
			// This mirrors the off image: the same m_GpsTextureID rule applies, with an _on.png
			// suffix. For example, ID 3 gives gps_button_03_on.png, and a negative ID gives
			// gps_button_on.png.
			string titleGpsOnPath = RESOURCE_BASE_URL + titleGpsOnPngPath[ 0 ];
			if( 0 <= m_GpsTextureID ) {
				titleGpsOnPath = RESOURCE_BASE_URL + titleGpsOnPngPath[ 1 ] + m_GpsTextureID.ToString( "00" ) + "_on.png";
			}
			titleGpsOnPath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( titleGpsOnPath );
			break;
		// シュビレベントのガチャイベント画像.
		case eKind.RECEIVE_GACHA_EVENT_TEXTURE:
			fileRead = true;
			string[] gachaEventPath = {
				"Image/Events_Gacha.png"
			};
			
			// This kind always fetches one fixed image, with no parameter in the path.
			string gachaEventUrl = RESOURCE_BASE_URL + gachaEventPath[0];
			gachaEventUrl += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( gachaEventUrl );
			break;
		// ガチャピックアップ画像.
		case eKind.RECEIVE_GACHA_PICKUP_TEXTURE:
			// The dictionary is created on first use with an initial capacity of 8 and is kept
			// across calls, so later pickup requests check the same instance.
			if( m_TextureGachaPickupData == null ) {
				m_TextureGachaPickupData = new Dictionary<int, Texture>( 8 );
			}
			// An index that is already a key is refused with false before fileRead or any flag is
			// set, so no FileRead is issued for it.
			if( m_TextureGachaPickupData.ContainsKey( param0 ) ) {
				// 取得済みは通さない.
				return false;
			}

			fileRead = true;
			// The "00" format pads to two digits, so param0 = 4 gives gacha_pickup_04.png, and
			// values of 100 or more keep all their digits.
			string[] gachaPickupPngPath = {
				"Image/pickup/gacha_pickup_" + ( param0 ).ToString( "00" ) + ".png",
			};
			string gachaPickupPath = RESOURCE_BASE_URL + gachaPickupPngPath[ 0 ];
			gachaPickupPath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( gachaPickupPath );
			break;
		// トリビア写真テクスチャ.
		case eKind.RECEIVE_TRIVIA_PHOTO_TEXTURE:
			{
				// This kind is refused on this path: an error is logged and false is returned,
				// with no request issued and no flag set.
				Debug.LogError( "Disable request[" + m_Kind + "] this param(int, int)" );
				return false;
			}
		case eKind.RECEIVE_ENABLE_RANKING:
			fileRead = true;
			// This is the same game_setting.txt fetch as the count kinds above, told apart only by
			// the kind recorded at the end.
			string tosVersionGetFilePath = RESOURCE_BASE_URL + "Text/game_setting.txt";
			tosVersionGetFilePath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( tosVersionGetFilePath );
			break;
		case eKind.RECEIVE_GACHA_LAYOUT_PARAM:
			fileRead = true;
			// The gacha layout parameters come from game_setting.txt as well, with the same
			// per-minute query.
			string gachaLayoutFilePath = RESOURCE_BASE_URL + "Text/game_setting.txt";
			gachaLayoutFilePath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( gachaLayoutFilePath );
			break;
		// 期間限定規定.
		// 規定数.
		case eKind.RECEIVE_REGULATION_PARAM:
			fileRead = true;
			// This is the same file as RECEIVE_TITLE_GPS_JUMP_ENABLE; only the recorded kind
			// differs.
			string regulationBattleParamFilePath = RESOURCE_BASE_URL + "Text/regulation_battle_param.txt";
			regulationBattleParamFilePath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( regulationBattleParamFilePath );
			break;
		// トップバナー.
		case eKind.RECEIVE_REGULATION_BUTTON_OFF_TEXTURE:
			fileRead = true;
			string[] regBuffOffPngPath = {
				"Image/regulation/MM_LIMITED_Button_off.png",
			};
			// The top banner off and on images are fixed names with no ID, unlike the sub-banner
			// images below.
			string regBuffOffPath = RESOURCE_BASE_URL + regBuffOffPngPath[ 0 ];
			regBuffOffPath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( regBuffOffPath );
			break;
		case eKind.RECEIVE_REGULATION_BUTTON_ON_TEXTURE:
			fileRead = true;
			string[] regBuffOnPngPath = {
				"Image/regulation/MM_LIMITED_Button_on.png",
			};
			string regBuffOnPath = RESOURCE_BASE_URL + regBuffOnPngPath[ 0 ];
			regBuffOnPath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( regBuffOnPath );
			break;
		// サブバナー.
		case eKind.RECEIVE_REGULATION_SUB_BUTTON_OFF_TEXTURE:
			fileRead = true;
			string[] regSubBuffOffPngPath = {
				"Image/regulation/MM_LIMITED_Button_off.png",
				"Image/regulation/MM_LIMITED_Button_",	// MM_LIMITED_Button_03_off.png
			};
			string regSubBuffOffPath = RESOURCE_BASE_URL + regSubBuffOffPngPath[ 0 ];
			// Unlike the GPS buttons, the sub-banner ID comes from the argument and is kept in
			// m_RegulationSubTextureID after the call. A negative value falls back to the plain
			// off image, while 3 gives MM_LIMITED_Button_03_off.png.
			m_RegulationSubTextureID = param0;
			if( 0 <= m_RegulationSubTextureID ) {
				regSubBuffOffPath = RESOURCE_BASE_URL + regSubBuffOffPngPath[ 1 ] + m_RegulationSubTextureID.ToString( "00" ) + "_off.png";
			}
			regSubBuffOffPath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( regSubBuffOffPath );
			break;
		case eKind.RECEIVE_REGULATION_SUB_BUTTON_ON_TEXTURE:
			fileRead = true;
			string[] regSubBuffOnPngPath = {
				"Image/regulation/MM_LIMITED_Button_on.png",
				"Image/regulation/MM_LIMITED_Button_",	// MM_LIMITED_Button_03_on.png
			};
			string regSubBuffOnPath = RESOURCE_BASE_URL + regSubBuffOnPngPath[ 0 ];
			// This writes the shared m_RegulationSubTextureID again, so the off and on requests
			// each overwrite it and the field holds whichever value was sent last.
			m_RegulationSubTextureID = param0;
			if( 0 <= m_RegulationSubTextureID ) {
				regSubBuffOnPath = RESOURCE_BASE_URL + regSubBuffOnPngPath[ 1 ] + m_RegulationSubTextureID.ToString( "00" ) + "_on.png";
			}
			regSubBuffOnPath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( regSubBuffOnPath );
			break;
		// 動的タイトル.
		case eKind.RECEIVE_REGULATION_TITLE_TEXTURE:
			fileRead = true;
			string[] regTitleBuffPngPath = {
				"Image/regulation/LimitedStage_Plate.png",
			};
			// The regulation title here and the raid title on the next branch fetch the same
			// LimitedStage_Plate.png; the two requests differ only in the kind recorded at the
			// end.
			string regTitleBuffPath = RESOURCE_BASE_URL + regTitleBuffPngPath[ 0 ];
			regTitleBuffPath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( regTitleBuffPath );
			break;
		// レイドタイトル.
		case eKind.RECEIVE_RAID_TITLE_TEXTURE:
			fileRead = true;
			string[] raidTitleBuffPngPath = {
				"Image/regulation/LimitedStage_Plate.png",
			};
			// This is the same image and URL as RECEIVE_REGULATION_TITLE_TEXTURE; the raid kind is
			// stored in m_CommunicationKind so the reply can be routed separately.
			string raidTitleBuffPath = RESOURCE_BASE_URL + raidTitleBuffPngPath[ 0 ];
			raidTitleBuffPath += ( "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" ) );	// クエリ(1分毎自動更新).
			MonoSingleton<NetworkUtility>.instance.FileRead( raidTitleBuffPath );
			break;

		// ユーザーデータ取得.
		case eKind.RECEIVE_USER_DATA:
			// From here on, the branches call WwwRequest with a stub ID instead of FileRead, so
			// fileRead stays false and m_CommunicationFile ends up false.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0201 );
			break;
		// ユーザータグデータ取得.
		case eKind.RECEIVE_USER_TAG_DATA:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1502 );
			break;
		// 編成レスラー取得.
		case eKind.RECEIVE_WRESTLER_EDIT:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0301 );
			break;
		// 編成パラメータ取得.
		case eKind.RECEIVE_WRESTLER_EDIT_PARAM:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0303 );
			break;
		// メールリスト取得.
		case eKind.RECEIVE_MAIL:
			{
				// The start page and the page size are sent as decimal strings.
				string[] argChampion = {
					m_Param0.ToString(),	// 受信開始ページ.
					m_Param1.ToString(),	// 一度の受信数.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0701, argChampion );
				// The page index is stored zero-based. For example, a start page of 1 stores 0 and
				// a start page of 3 stores 2.
				m_PageIndex = m_Param0-1;
			}
			break;
		// 王者への道取得.
		case eKind.RECEIVE_CHAMPION:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1001 );
			break;
		// ミッション取得.
		case eKind.RECEIVE_MISSION:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1010 );
			break;
		case eKind.RECEIVE_RAID:
			{
				// The only argument is m_Param0, sent as a string.
				string[] arg = {
					m_Param0.ToString(),	// 難易度.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1303, arg );
			}
			break;
		// レスラー取得.
		case eKind.RECEIVE_WRESTLER:
			// When WrestlerInfo already reports ready, the request is answered without the
			// network. The init and enable flags for this kind and the continue flag are set, and
			// true is returned. m_CommunicationFlag and m_CommunicationKind are left unchanged,
			// and nothing is sent.
			if( MonoSingleton<WrestlerInfo>.instance.IsReady() ) {
				// レスラーマスター.
				m_InitFlag[ (int)m_Kind ] = true;
				m_EnableFlag[ (int)m_Kind ] = true;
				m_CommunicationContinueFlag = true;
				return true;
			}
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1110 );
			break;
		// 各種パーツ取得(頭、肉体).
		case eKind.RECEIVE_PARTS:
			// This follows the same ready shortcut as RECEIVE_WRESTLER, using EditPartsInfo. Only
			// when that data is not ready is stub ID1105 requested.
			if( MonoSingleton<EditPartsInfo>.instance.IsReady() ) {
				m_InitFlag[ (int)m_Kind ] = true;
				m_EnableFlag[ (int)m_Kind ] = true;
				m_CommunicationContinueFlag = true;
				return true;
			}
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1105 );
			break;
		// スキル取得.
		case eKind.RECEIVE_SKILL:
			// This is the same ready shortcut, using SkillInfo. A true return here does not mean
			// anything was sent.
			if( MonoSingleton<SkillInfo>.instance.IsReady() ) {
				m_InitFlag[ (int)m_Kind ] = true;
				m_EnableFlag[ (int)m_Kind ] = true;
				m_CommunicationContinueFlag = true;
				return true;
			}
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1107 );
			break;
		// 演出取得.
		case eKind.RECEIVE_PERFORMANCE:
			// PerformanceInfo is asked with IsReady(false) here, while RECEIVE_HAVE_PERFORMANCE
			// asks the same singleton with IsReady(true). The argument decides which readiness
			// this kind depends on.
			if( MonoSingleton<PerformanceInfo>.instance.IsReady( false ) ) {
				m_InitFlag[ (int)m_Kind ] = true;
				m_EnableFlag[ (int)m_Kind ] = true;
				m_CommunicationContinueFlag = true;
				return true;
			}
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1109 );
			break;
		// ボイス取得.
		case eKind.RECEIVE_VOICE:
			// VoiceInfo follows the same split: IsReady(false) here and IsReady(true) for
			// RECEIVE_HAVE_VOICE.
			if( MonoSingleton<VoiceInfo>.instance.IsReady( false ) ) {
				m_InitFlag[ (int)m_Kind ] = true;
				m_EnableFlag[ (int)m_Kind ] = true;
				m_CommunicationContinueFlag = true;
				return true;
			}
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1108 );
			break;
		// ランキング.
		case eKind.RECEIVE_RANKING:
			// This sends no arguments. The event ranking below uses a different stub with fixed
			// arguments.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0801 );
			break;
		// シュビレランキング.
		case eKind.RECEIVE_RANKING_EVENT:
			// The ranking ID and the two arguments after it are fixed in code, so this kind
			// ignores every stored parameter.
			int rankingId = 20008;
			string[] rankingArg = {
				rankingId.ToString(),
				"4",
				"4",
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0803, rankingArg );
			break;
		// ログインボーナス.
		case eKind.RECEIVE_LOGIN_BONUS:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1112 );
			break;
		// ガチャ取得.
		case eKind.RECEIVE_GACHA:
			// The gacha list and the gacha contents are requested through separate stubs, ID0901
			// and ID1104, each without arguments.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0901 );
			break;
		// ガチャ内容取得.
		case eKind.RECEIVE_GACHA_ITEM:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1104 );
			break;
		// ガチャボーナス.
		case eKind.RECEIVE_GACHA_BONUS:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0905 );
			break;
		// エクストラ報酬.
		case eKind.RECEIVE_EXTRA_REWARD:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0903 );
			break;

		// 洗脳成功時の追加ボーナス取得.
		case eKind.RECEIVE_TECHNIC_ADD_ENHANCE_POINTS:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1111 );
			break;
		// トレーナー.
		case eKind.RECEIVE_TRAINER:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1113 );
			break;
		// トレーナー所持経験値.
		case eKind.RECEIVE_TRAINER_TRAINING:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1114 );
			break;
		// タッグチーム.
		case eKind.RECEIVE_TAG_TEAM:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1115 );
			break;
		// シリーズイベントポイント.
		case eKind.RECEIVE_SERIES_EVENT_POINT:
			{
				string[] argSeriesEventPoint = {
					m_Param0.ToString(),	// シリーズイベントID.
				};
				// The series event ID is the only argument, taken from m_Param0. The raid boss and
				// super star requests below send the same single argument to different stubs.
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1011, argSeriesEventPoint );
			}
			break;
		// シリーズイベント.
		case eKind.RECEIVE_SERIES_EVENT:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1301 );
			break;
		// シリーズイベントレイドボス.
		case eKind.RECEIVE_SERIES_EVENT_RAID_BOSS:
			{
				string[] argRaidBoss = {
					m_Param0.ToString(),	// シリーズイベントID.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1302, argRaidBoss );
			}
			break;
		// シリーズイベントスーパースター.
		case eKind.RECEIVE_SERIES_EVENT_SUPER_STAR:
			{
				string[] argSuperStar = {
					m_Param0.ToString(),	// シリーズイベントID.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1304, argSuperStar );
			}
			break;
		// 記念リーグ所持情報取得.
		case eKind.RECEIVE_ELLALIO_STAGE:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1601 );
			break;
		// 記念リーグ他プレイヤーのレスラー所持情報取得.
		case eKind.RECEIVE_ELLALIO_STAGE_WRESTLER:
			{
				string[] argEllaLioStage = {
					m_Param0.ToString(),	// 所持レスラーマスターID.
					m_Param1.ToString(),	// スロット番号.
				};
				// The wrestler ID goes first and the slot number second, matching the order of
				// m_Param0 then m_Param1.
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1602, argEllaLioStage );
			}
			break;
		// 記念リーグ達成状況.
		case eKind.RECEIVE_ELLALIO_STAGE_ACHIEVEMENT:
			{
				string[] arg = {
					m_Param0.ToString(),	// 記念リーグスロット番号.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1603, arg );
			}
			break;
		// 記念リーグレスラークリア状況.
		case eKind.RECEIVE_ELLALIO_STAGE_WRESTLER_CLEAR:
			{
				string[] argEllaLioStageWrestlerClear = {
					m_Param0.ToString(),	// 記念リーグスロット番号.
					m_Param1.ToString(),	// 記念リーグレスラースロット番号.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1604, argEllaLioStageWrestlerClear );
			}
			break;
		// 獲得済みレスラーカード取得.
		case eKind.RECEIVE_HAVE_CARD:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1402 );
			break;
		// レスラーカード進行状況取得.
		case eKind.RECEIVE_PROGRESS_CARD:
			string[] argProgressCard = {
				m_Param0.ToString(),	// カードID.
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1403, argProgressCard );
			break;
		// 洗脳済みスキルリスト.
		case eKind.RECEIVE_HAVE_SKILL:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1006 );
			break;
		// 演出リスト.
		case eKind.RECEIVE_HAVE_PERFORMANCE:
			// This is the ready shortcut with IsReady(true). If the data is not ready, stub ID1005
			// is requested.
			if( MonoSingleton<PerformanceInfo>.instance.IsReady( true ) ) {
				m_InitFlag[ (int)m_Kind ] = true;
				m_EnableFlag[ (int)m_Kind ] = true;
				m_CommunicationContinueFlag = true;
				return true;
			}
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1005 );
			break;
		// ボイスリスト.
		case eKind.RECEIVE_HAVE_VOICE:
			if( MonoSingleton<VoiceInfo>.instance.IsReady( true ) ) {
				m_InitFlag[ (int)m_Kind ] = true;
				m_EnableFlag[ (int)m_Kind ] = true;
				m_CommunicationContinueFlag = true;
				return true;
			}
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1007 );
			break;
		// 実績達成リスト.
		case eKind.RECEIVE_HAVE_ACHIEVEMENT:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0601 );
			break;
		// トリビアリスト.
		case eKind.RECEIVE_HAVE_TRIVIA:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1009 );
			break;
		// ショップアイテムリスト.
		case eKind.RECEIVE_SHOP_ITEM_SKILL:
			// The six shop tabs from here to RECEIVE_SHOP_ITEM_MONEY all send stub ID0501 without
			// arguments. Only the kind recorded in m_CommunicationKind tells them apart.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			break;
		case eKind.RECEIVE_SHOP_ITEM_PERFORMANCE:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			break;
		case eKind.RECEIVE_SHOP_ITEM_VOICE:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			break;
		case eKind.RECEIVE_SHOP_ITEM_CONSUME_ITEM:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			break;
		case eKind.RECEIVE_SHOP_ITEM_PARTS:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			break;
		case eKind.RECEIVE_SHOP_ITEM_MONEY:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			break;
		case eKind.RECEIVE_SET_ITEM:
			{
				string[] arg = {
					m_Param0.ToString(),	// sale_type.
				};
				// The sale type from m_Param0 is the single argument of stub ID0505.
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0505, arg );
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_ITEM:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			// Besides the init flag for its own kind, which is set after the switch, this kind
			// also sets the slot indexed by eInitIndex.USER in the same m_InitFlag array.
			m_InitFlag[ (int)eInitIndex.USER ] = true;
			break;
		case eKind.RECEIVE_SHOP_ITEM_BODY_MAKE:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			// The body-make tab sets the eInitIndex.USER_OP slot in addition to its own kind's
			// flag.
			m_InitFlag[ (int)eInitIndex.USER_OP ] = true;
			break;
		case eKind.RECEIVE_SHOP_ITEM_SKILL_EDIT:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			// The skill edit tab sets three extra slots, SKILL, PERF and VOICE, along with its own
			// flag.
			m_InitFlag[ (int)eInitIndex.SKILL ] = true;
			m_InitFlag[ (int)eInitIndex.PERF ] = true;
			m_InitFlag[ (int)eInitIndex.VOICE ] = true;
			break;
		case eKind.RECEIVE_SHOP_ITEM_EQUIP:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			// The equip tab sets the same three slots as skill edit, plus USER.
			m_InitFlag[ (int)eInitIndex.SKILL ] = true;
			m_InitFlag[ (int)eInitIndex.PERF ] = true;
			m_InitFlag[ (int)eInitIndex.VOICE ] = true;
			m_InitFlag[ (int)eInitIndex.USER ] = true;
			break;
		case eKind.RECEIVE_SHOP_ITEM_PROFILE:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			m_InitFlag[ (int)eInitIndex.USER_OP ] = true;
			break;
		// 課金相当のタブ.
		case eKind.RECEIVE_SHOP_ITEM_PURCHASE:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0501 );
			// This tab sets the EQUIPITEM slot in addition to its own kind's flag.
			m_InitFlag[ (int)eInitIndex.EQUIPITEM ] = true;
			break;
		// ユーザーデータ送信.
		case eKind.TRANSMIT_UPDATE_USER_DATA:
			// The JSON body is built from UserData when the request is made. A retry therefore
			// sends the current user state, not the body from the first attempt.
			string userData = MonoSingleton<UserData>.instance.GetNetBodyJson();
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0202, new string[]{ userData } );
			break;
		// ユーザータグデータ送信.
		case eKind.TRANSMIT_UPDATE_USER_TAG_DATA:
			// The tag variant builds its body with GetNetTagBodyJson and sends it to stub ID1503.
			string userTagData = MonoSingleton<UserData>.instance.GetNetTagBodyJson();
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1503, new string[]{ userTagData } );
			break;
		// 編成レスラー送信.
		case eKind.TRANSMIT_UPDATE_WRESTLER_EDIT:
			// This kind is refused on this path: an error is logged and false is returned with no
			// flag set. The edit-param kind below behaves the same way.
			Debug.LogError( "Disable request[" + m_Kind + "] this param(int, int)" );
			return false;
		// 編成パラメータ送信.
		case eKind.TRANSMIT_UPDATE_WRESTLER_EDIT_PARAM:
			Debug.LogError( "Disable request[" + m_Kind + "] this param(int, int)" );
			return false;
		// ユーザートップ.
		case eKind.TRANSMIT_UPDATE_USER_MAIN:
			// The second argument is a constant in code, not taken from the parameters. The tag
			// variant below sends the same constant.
			float maxStamina = 0.71f;
			string[] argUserMain = {
				m_Param0.ToString(),	// スタミナ回復現在時間.
				maxStamina.ToString(),	// スタミナ最大割合.
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0203, argUserMain );
			break;
		// ユーザータグトップ.
		case eKind.TRANSMIT_UPDATE_USER_TAG_MAIN:
			// This is the same pair as TRANSMIT_UPDATE_USER_MAIN, sent to stub ID1504: the
			// recovery time from m_Param0 and the fixed ratio.
			float tagMaxStamina = 0.71f;
			string[] argTagUserMain = {
				m_Param0.ToString(),	// スタミナ回復現在時間.
				tagMaxStamina.ToString(),	// スタミナ最大割合.
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1504, argTagUserMain );
			break;
		// 接続状態.
		case eKind.TRANSMIT_SET_USER_BURST_TYPE:
			// Both values are sent as given. The inline notes list 0 and 1 as the expected values
			// for each.
			string[] argSetUserBaurstType = {
				m_Param0.ToString(),	// 0:通常以外 1:通常通信.
				m_Param1.ToString(),	// 0:入場前.1:入場中.
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0209, argSetUserBaurstType );
			break;
		// メールを読んだことにする.
		case eKind.TRANSMIT_READ_MAIL:
			{
				string[] argReadMail = {
					m_Param0.ToString(),	// id.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0703, argReadMail );
				// The mail ID is also kept in m_CommunicationParam[0], so it remains readable from
				// this object after the call returns. The read, get-item and delete mail requests
				// all store it this way.
				m_CommunicationParam[ 0 ] = m_Param0;
			}
			break;
		// メール報酬取得.
		case eKind.TRANSMIT_GET_MAIL_ITEM:
			{
				string[] argMail = {
					m_Param0.ToString(),	// id.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0702, argMail );
				m_CommunicationParam[ 0 ] = m_Param0;
			}
			break;
		// メールを削除.
		case eKind.TRANSMIT_DELETE_MAIL:
			{
				string[] argDeleteMail = {
					m_Param0.ToString(),	// id.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0704, argDeleteMail );
				m_CommunicationParam[ 0 ] = m_Param0;
			}
			break;
		// 技の入替.
		case eKind.TRANSMIT_SELECT_NEW_SKILL:
			{
				// The same stub, ID0405, serves techniques, performances, voices and parts. Only
				// the leading type string changes, and the ID is kept in m_CommunicationParam[0]
				// as well.
				string[] arg = {
					"Technic",	// 空からNEWマークを削除する技のタイプ(SkillData.eType.TECHNIC).
					m_Param0.ToString(),
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0405, arg );
				m_CommunicationParam[ 0 ] = m_Param0;
			}
			break;
		// 演出の入替.
		case eKind.TRANSMIT_SELECT_NEW_PERFORMANCE:
			{
				string[] arg = {
					"Performance",	// 空からNEWマークを削除する演出のタイプ(SkillData.eType.PERFORMANCE).
					m_Param0.ToString(),
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0405, arg );
				m_CommunicationParam[ 0 ] = m_Param0;
			}
			break;
		// ボイスの入替.
		case eKind.TRANSMIT_SELECT_NEW_VOICE:
			{
				string[] arg = {
					"Voice",	// 空からNEWマークを削除するボイスのタイプ(SkillData.eType.VOICE).
					m_Param0.ToString(),
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0405, arg );
				m_CommunicationParam[ 0 ] = m_Param0;
			}
			break;
		// パーツの入替(頭、肉体).
		case eKind.TRANSMIT_SELECT_NEW_PARTS:
			{
				string[] arg = {
					"EditItem",	// 空からNEWマークを削除するパーツのタイプ(SkillData.eType.EDIT_PARTS).
					m_Param0.ToString(),
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0405, arg );
				m_CommunicationParam[ 0 ] = m_Param0;
			}
			break;
		// トリビアの確認.
		case eKind.TRANSMIT_SELECT_NEW_TRIVIA:
			{
				string[] arg = {
					m_Param0.ToString(),	// new_flagを立てる配列.
				};
				// Trivia uses its own stub, ID0406, with just the ID and no type string.
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0406, arg );
				m_CommunicationParam[ 0 ] = m_Param0;
			}
			break;
		// 洗脳.
		case eKind.TRANSMIT_BUY_SHOP_ITEM:
			{
				// Both values are integers sent as decimal strings: the shop ID first, then the
				// count.
				string[] arg = {
					m_Param0.ToString(),	// ショップIDリスト.
					m_Param1.ToString(),	// buy_num.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0502, arg );
			}
			break;
		// 売却.
		case eKind.TRANSMIT_SELL_SHOP_ITEM:
			{
				// m_Param0 picks the item-type string by position and must lie between 0 and 7.
				// For example, 0 sends "MONEY" and 4 sends "Technic".
				string[] typeList = {
					"MONEY",
					"GOLD",
					"ConsumeItem",
					"EDIT_PARTS",	// 頭・肉体(合成パーツ)
					"Technic",
					"PERFORMANCE",
					"VOICE",
					"TRIVIA",
				};
				// The sell count comes from the float m_Param2 through float.ToString. For
				// example, 3f is sent as "3".
				string[] arg = {
					typeList[ m_Param0 ],	// 所持アイテムタイプ.
					m_Param1.ToString(),	// ショップIDリスト.
					m_Param2.ToString(),	// sell_num.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0503, arg );
			}
			break;
		// 課金相当のリクエスト.
		case eKind.TRANSMIT_BUY_SET_ITEM:
			{
				string[] argSet = {
					m_Param0.ToString(),	// 商品セットID.
					m_Param1.ToString(),	// 商品セットページ.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0506, argSet );
			}
			break;
		// アイテム使用.
		case eKind.TRANSMIT_USE_CONSUME_ITEM:
			// The item type is fixed to "ConsumeItem" in second place, between the shop ID and the
			// use count.
			string[] argUseItem = {
				m_Param0.ToString(),	// ショップIDリスト.
				"ConsumeItem",			// アイテムタイプ.
				m_Param1.ToString(),	// use_num
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0403, argUseItem );
			break;
		// 調教.
		case eKind.TRANSMIT_USE_CONSUME_ITEM_COUNT_UP:
			// The wrestler list comes from the saved m_StringParam0, so a retry sends the text
			// passed to the first call.
			string[] argCountUp = {
				m_Param0.ToString(),	// 相手側のユーザーID.
				"ConsumeItem",			// アイテムタイプ.
				m_Param1.ToString(),	// use_num.
				m_StringParam0,			// 使用するレスラーリスト(changewrestler_list).
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0404, argCountUp );
			break;
		// 躾.
		case eKind.TRANSMIT_USE_CONSUME_ITEM_DISCIPLINE:
			// As with TRANSMIT_USE_CONSUME_ITEM_COUNT_UP, the list text comes from the stored
			// m_StringParam0 and is sent as the fourth argument, here to stub ID0407.
			string[] argDiscipline = {
				m_Param0.ToString(),	// 相手側のユーザーID.
				"ConsumeItem",			// アイテムタイプ.
				m_Param1.ToString(),	// use_num.
				m_StringParam0,			// 使用するレスラーリストと技IDのリスト(changewrestler_list).
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0407, argDiscipline );
			break;
		// タッグトレーニング.
		case eKind.TRANSMIT_USE_TAG_CONSUME_ITEM:
			string[] argUseTagItem = {
				m_Param0.ToString(),	// ショップIDリスト.
				"ConsumeItem",			// アイテムタイプ.
				m_Param1.ToString(),	// use_num
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0408, argUseTagItem );
			break;
		// タッグトレーニングボーナス選択.
		case eKind.TRANSMIT_USE_TAG_CONSUME_ITEM_BONUS_SELECT:
			// m_ArrayParam0 must hold at least eight entries. Elements 0 to 7 follow the shop ID,
			// type and count, giving eleven arguments in all.
			string[] argUseTagItemBonusSelect = {
				m_Param0.ToString(),	// ショップIDリスト.
				"ConsumeItem",			// アイテムタイプ.
				m_Param1.ToString(),	// use_num
				m_ArrayParam0[0].ToString(),
				m_ArrayParam0[1].ToString(),
				m_ArrayParam0[2].ToString(),
				m_ArrayParam0[3].ToString(),
				m_ArrayParam0[4].ToString(),
				m_ArrayParam0[5].ToString(),
				m_ArrayParam0[6].ToString(),
				m_ArrayParam0[7].ToString(),
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0409, argUseTagItemBonusSelect );
			break;

		// イベントアイテム追加.
		case eKind.TRANSMIT_ADD_CONSUME_ITEM:
			// The event ID goes first and the item ID second. Both are stored integers.
			string[] argAddItem = {
				m_Param0.ToString(),	// シリーズイベントID.
				m_Param1.ToString(),	// 追加するアイテムID.
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1207, argAddItem );
			break;
		// 課金.
		case eKind.TRANSMIT_PURCHASE_BILLING:
			// The transaction text comes from the stored m_StringParam0, so a retry resends the
			// string given on the first call.
			string[] argBilling = {
				m_Param0.ToString(),	// 決済機関:1-> Google Play , 2-> App Store .
				m_Param1.ToString(),	// 原因:1->スターを購入.
				m_StringParam0,			// COMMERCE_transactionid.
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0504, argBilling );
			break;
		// 実績達成報酬を受け取る.
		case eKind.TRANSMIT_GET_ACHIEVEMENT:
			string[] argAchievement = {
				m_Param0.ToString(),	// 実績達成ID.
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0602, argAchievement );
			// The achievement ID is kept in m_CommunicationParam[0] after the send, as with the
			// mail requests.
			m_CommunicationParam[ 0 ] = m_Param0;
			break;
		// リハビリ.
		case eKind.TRANSMIT_REHABILITATION:
			// The two rehabilitation kinds use different stubs, ID0204 and ID0211, and neither
			// sends arguments.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0204 );
			break;
		// リハビリ.
		case eKind.TRANSMIT_PARTNER_SELECT_REHABILITATION:
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0211 );
			break;
		// アクションポイント購入.
		case eKind.TRANSMIT_BUY_ACTION_POINT:
			{
				// The payment source from m_Param0 is the single argument.
				string[] argBuy = {
					m_Param0.ToString(),	// 決済機関:1-> MONEY , 2-> GOLD .
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0207, argBuy );
			}
			break;
		// アクションポイント(イベント)購入.
		case eKind.TRANSMIT_BUY_EVENT_ACTION_POINT:
			{
				// ID固定.
				string[] argBuy = {
					"3"
				};
				// This shares stub ID0207 with TRANSMIT_BUY_ACTION_POINT but sends a fixed
				// argument instead of m_Param0.
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0207, argBuy );
			}
			break;
		// スター購入.
		case eKind.TRANSMIT_BUY_STAR:
			{
				string[] argBuyStar = {
					m_Param0.ToString(),	// 決済機関:1-> Google Play , 2-> App Store .
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1208, argBuyStar );
			}
			break;
		case eKind.TRANSMIT_START_SLOT:
			{
				string[] argStartSlot = {
					m_Param0.ToString(),	// ID.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1209, argStartSlot );
			}
			break;
		// タッグパートナー選択ボーナス.
		case eKind.TRANSMIT_PARTNER_SELECT_BONUS:
			// Only the array is sent: elements 0 to 7 of m_ArrayParam0 in order. At least eight
			// entries are required, and m_Param0 and m_Param1 are not used.
			string[] argTagSelectBonus = {
				m_ArrayParam0[0].ToString(),
				m_ArrayParam0[1].ToString(),
				m_ArrayParam0[2].ToString(),
				m_ArrayParam0[3].ToString(),
				m_ArrayParam0[4].ToString(),
				m_ArrayParam0[5].ToString(),
				m_ArrayParam0[6].ToString(),
				m_ArrayParam0[7].ToString(),
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1507, argTagSelectBonus );
			break;
		// 記念リーグスロット達成賞受け取り.
		case eKind.TRANSMIT_GET_ELLALIO_STAGE_ACHIEVEMENT:
			string[] argNewJpanStageAchievement = {
				m_Param0.ToString(),
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1605, argNewJpanStageAchievement );
			break;
		// スキル洗脳.
		case eKind.TRANSMIT_SKILL_TRAINING:
			string[] argSkillTraining = {
				m_Param0.ToString(),	// プロフィールID.
				m_Param1.ToString(),	// スキルID.
				m_Param2.ToString(),	// 使用アイテム数.
			};
			// The third argument is the float m_Param2 formatted with ToString, while the first
			// two are integers.
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1206, argSkillTraining );
			break;
		// ガチャ.
		case eKind.TRANSMIT_PLAY_GACHA:
			// m_Param1 is reduced to a flag: 0 sends "false" and any other value sends "true". For
			// example, 2 sends "true".
			string[] argGacha = {
				m_Param0.ToString(),					// ガチャID.
				( m_Param1 == 0 ) ? "false" : "true",	// 仁王立ち・おまけ付き・チケット1回分ガチャか・イベントガチャか
			};
			// The gacha ID stays in m_GachaID after this call returns.
			m_GachaID = m_Param0;
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0902, argGacha );
			break;
		// エクストラ報酬受け取り.
		case eKind.TRANSMIT_GET_EXTRA_REWARD:
			// The count comes from m_Param0 and the gacha ID from m_Param1, the reverse of the
			// order used by TRANSMIT_PLAY_GACHA.
			string[] argExtraReword = {
				m_Param0.ToString(),	// カウント.
				m_Param1.ToString(),	// ガチャID.
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID0904, argExtraReword );
			break;
		// レスラーカード報酬取得.
		case eKind.TRANSMIT_GET_CARD_REWARD:
			{
				string[] arg = {
					m_Param0.ToString(),					// カードID.
				};
				MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1404, arg );
			}
			break;
		// GPSチェック.
		case eKind.TRANSMIT_CHECK_GPS:
			// Latitude and longitude travel as the integer fields m_Param0 and m_Param1, so only
			// whole values can be sent on this path.
			string[] argCheckGps = {
				m_Param0.ToString(),					// 緯度.
				m_Param1.ToString(),					// 経度.
			};
			MonoSingleton<NetworkUtility>.instance.WwwRequest( NetworkUtility.eStub.ID1202, argCheckGps );
			break;
		// サービスコードチェック.
		case eKind.TRANSMIT_CHECK_SERIAL_CODE:
			// Both serial-code kinds are refused on this path: an error is logged and false is
			// returned with no flag set.
			Debug.LogError( "Disable request[" + m_Kind + "] this param(int, int)" );
			return false;
		// 独自規格のサービスコードチェック.
		case eKind.TRANSMIT_CHECK_SHARE_SERIAL_CODE:
			Debug.LogError( "Disable request[" + m_Kind + "] this param(int, int)" );
			return false;
		}

		// Initフラグを立てる.
		m_InitFlag[ (int)m_Kind ] = true;

		// 以下、共通処理.
		// 通信フラグを立てる.
		m_CommunicationFlag = true;
		// Only branches that issued a FileRead or WwwRequest get this far. Early returns and the
		// ready shortcuts skip this block, so m_CommunicationKind and m_CommunicationFile always
		// describe the last request actually sent.
		m_CommunicationKind = m_Kind;
		m_CommunicationFile = fileRead;
		m_CommunicationContinueFlag = true;
		// A true return from here means a request was issued, whereas the earlier true returns
		// mean the data was already ready and nothing was sent.
		return true;
	}
}
