/*
 * Static helpers shared by the menu scenes: scene setup and teardown, small JSON, transform and
 * arithmetic helpers, text wrapping and filtering, voice and condition arithmetic, item names and
 * icon paths, boss index mapping, the persistent main menu header and the battle-start request.
 * Most methods read game data through MonoSingleton managers or find the scene's MenuServerDataMan
 * under the "LevelScript" object, usually falling back to empty strings, 0 or null when data is
 * missing. Voice IDs and boss indices are plain arithmetic over VOICE_ID_BASE and per-stage boss
 * counts, so each inverse mapping must stay consistent with its forward one. Starting a battle
 * takes two steps: RequestBattleStart sends the request, then IsEndBattleStart is polled until it
 * returns true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LitJson;

//
//	メニュー共通処理.
//
public class MenuCommon
{
	// レスラーを画面外に隠すときの座標.
	public static readonly Vector3 WRESTLER_HIDE_POSITION = new Vector3( 0.0f, -10000.0f, 0.0f );

	// ボイスIDの並び (1キャラ3つのボイス: キャラクターID * VOICE_ID_BASE + 1 〜 がそのキャラクターのボイス, キャラクターIDは0から).
	public const int VOICE_ID_BASE = 3;

	// ウィンドウアニメーション番号.
	public enum eAnimState
	{
		OPEN	= 0,	// 開く.
		CLOSE	= 1,	// 閉じる.
	}

	// テクスチャサイズ.
	public enum eSize
	{
		S,		// 小.
		L,		// 大.
	}

	// テキスト初期化パラメータ.
	public struct InitTextParam
	{
		public bool						m_Visible;		// 表示の有無.
		public Vector3					m_Position;		// 座標.
		public float					m_Size;			// サイズ.
		public float					m_LineSpace;	// 行間.
		public TextAnchor				m_Anchor;		// アンカー.
		public GameSpriteMan.eLayer		m_Layer;		// レイヤー.
		public string					m_Text;			// テキスト.
		public GameFontMan.eFontType	m_FontType;		// フォント.
		public int						m_NumberPool;	// 数字用の予約数.

		/// <summary>
		/// fontType defaults to JAPANESE and numberPool to 0, so only the first seven values are
		/// required.
		/// </summary>
		public InitTextParam( bool visible, Vector3 position, float size, float lineSpace, TextAnchor anchor, GameSpriteMan.eLayer layer, string text, GameFontMan.eFontType fontType = GameFontMan.eFontType.JAPANESE, int numberPool = 0 )
		{
			m_Visible		= visible;
			m_Position		= position;
			m_Size			= size;
			m_LineSpace		= lineSpace;
			m_Anchor		= anchor;
			m_Layer			= layer;
			m_Text			= text;
			m_FontType		= fontType;
			m_NumberPool	= numberPool;
		}
	}

	//==========================================================================
	// シーン
	//==========================================================================

	// シーン開始時の共通処理.
	public static void InitializeScene()
	{
		// 時間の進みを元に戻す.
		Time.timeScale = 1.0f;
		// メニューはシングルタッチ.
		Input.multiTouchEnabled = false;
		// 画面を消灯させない.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// シーン終了時の共通処理.
	public static void FinalizeScene()
	{
		// 使わなくなったリソースの解放.
		Resources.UnloadUnusedAssets();
		// A full garbage collection follows the unload request so managed objects left by the
		// finished scene are reclaimed too.
		System.GC.Collect();
	}

	//==========================================================================
	// 汎用
	//==========================================================================

	// Json に key が含まれているか.
	public static bool IsJsonDataContainsKey( JsonData data, string key )
	{
		// Null data or key and non-object JSON such as arrays, numbers or strings all report false
		// instead of reaching the dictionary cast.
		if( data == null || key == null ) return false;
		if( !data.IsObject ) return false;
		// Contains tests the key without reading its value.
		return ((IDictionary)data).Contains( key );
	}

	// JSON の数値(整数・小数・真偽・文字列)を int で読む. キーが無いか読めなければ def.
	public static int ReadJsonInt( JsonData json, string key, int def )
	{
		// A key that is present but holds JSON null also falls back to def.
		if( !IsJsonDataContainsKey( json, key ) || json[key] == null ) return def;
		JsonData v = json[key];
		if( v.IsInt ) return (int)v;
		// A long outside the int range is narrowed by an unchecked cast and keeps only its low 32
		// bits.
		if( v.IsLong ) return (int)(long)v;
		// Doubles are truncated toward zero, so 2.9 gives 2 and -2.9 gives -2.
		if( v.IsDouble ) return (int)(double)v;
		if( v.IsBoolean ) return (bool)v ? 1 : 0;
		int r;
		// Anything else, such as the string "42", is parsed from its text; text that does not
		// parse returns def.
		return int.TryParse( v.ToString(), out r ) ? r : def;
	}

	// 配列確保用サイズ (0 以下でも 1 つは確保する).
	public static int ArraySize( int num )
	{
		// Zero or negative counts give 1, so an array made with this size always has at least one
		// element.
		return ( num > 0 ) ? num : 1;
	}

	// ローカル座標の XY を設定 (Z はそのまま).
	public static void SetGameObjectPosXY( Transform trans, float x, float y )
	{
		// A null transform is ignored, as are nulls in the other position setters.
		if( trans == null ) return;
		Vector3 pos = trans.localPosition;
		pos.x = x;
		pos.y = y;
		trans.localPosition = pos;
	}

	public static void SetGameObjectPosXY( GameObject obj, float x, float y )
	{
		// The GameObject overload checks for null itself and then forwards to the Transform
		// version.
		if( obj == null ) return;
		SetGameObjectPosXY( obj.transform, x, y );
	}

	// ローカル座標の Z を設定 (XY はそのまま).
	public static void SetGameObjectPosZ( Transform trans, float z )
	{
		if( trans == null ) return;
		Vector3 pos = trans.localPosition;
		pos.z = z;
		trans.localPosition = pos;
	}

	public static void SetGameObjectPosZ( GameObject obj, float z )
	{
		if( obj == null ) return;
		SetGameObjectPosZ( obj.transform, z );
	}

	// 割り算 (割る数が 0 のときは zero を返す).
	public static float Division( float value, float divisor, float zero )
	{
		// Only an exact zero divisor is caught, so Division(5, 0, -1) returns -1 while very small
		// divisors still divide normally.
		if( divisor == 0.0f ) return zero;
		return value / divisor;
	}

	// 指定した桁の数字 (place = 1, 10, 100...) を取り出す.
	public static int DigitNumber( int value, int place )
	{
		// A place of 0 or less returns 0 rather than dividing by it.
		if( place <= 0 ) return 0;
		// The sign is dropped first, so DigitNumber(-345, 10) works on 345 and returns 34 % 10 =
		// 4.
		if( value < 0 ) value = -value;
		return ( value / place ) % 10;
	}

	//==========================================================================
	// 文字列
	//==========================================================================

	// 半角として数える文字か.
	private static bool IsHalfWidthChar( char c )
	{
		// Every code point below 0x80 counts as one column, as does the half-width katakana block
		// FF61 to FF9F; everything else, accented Latin letters included, counts as two.
		if( c < 0x0080 ) return true;						// ASCII.
		if( c >= 0xFF61 && c <= 0xFF9F ) return true;		// 半角カナ.
		return false;
	}

	// 文字コードを調べて、一行の幅 (半角 1、全角 2) が length を超えるところで改行を入れる.
	// 表示できない制御文字は取り除く. 変換しなかったときは同じ文字列を返す.
	public static string ConvertCheckCodeText( string text, int length )
	{
		// Null, empty or a non-positive length return the input unchanged.
		if( string.IsNullOrEmpty( text ) ) return text;
		if( length <= 0 ) return text;

		StringBuilder sb = new StringBuilder( text.Length + 4 );
		int lineWidth = 0;
		bool changed = false;
		foreach( char c in text ) {
			// Existing newlines are kept and reset the running width.
			if( c == '\n' ) {
				sb.Append( c );
				lineWidth = 0;
				continue;
			}
			// Other control characters such as tabs or carriage returns are dropped, which counts
			// as a change.
			if( char.IsControl( c ) ) {
				changed = true;
				continue;
			}
			int w = IsHalfWidthChar( c ) ? 1 : 2;
			// A break goes in only when the line already holds something, so a wide character
			// wider than the limit still gets its own line; with length 4, "ABあい" reaches 4 after
			// あ, い would make 6, and the result is "ABあ\nい".
			if( lineWidth + w > length && lineWidth > 0 ) {
				sb.Append( '\n' );
				lineWidth = 0;
				changed = true;
			}
			sb.Append( c );
			lineWidth += w;
		}
		// When nothing was dropped or inserted the original string object is returned.
		return changed ? sb.ToString() : text;
	}

	// 名前に使えない文字を取り除く.
	// (制御文字、サロゲート (絵文字など)、通信の Json を壊す記号).
	public static string CheckStringDisableChar( string text )
	{
		if( string.IsNullOrEmpty( text ) ) return text;

		// Characters in this set are removed as well: double quote, backslash, apostrophe, angle
		// brackets, ampersand, braces, comma and backtick.
		const string disable = "\"\\'<>&{},`";
		StringBuilder sb = new StringBuilder( text.Length );
		foreach( char c in text ) {
			if( char.IsControl( c ) ) continue;
			// Both halves of a surrogate pair are dropped, which removes every character outside
			// the Basic Multilingual Plane.
			if( char.IsSurrogate( c ) ) continue;
			if( c >= 0xE000 && c <= 0xF8FF ) continue;		// 私用領域.
			// FE0F is variation selector 16 and 200D is the zero width joiner.
			if( c == 0xFE0F || c == 0x200D ) continue;		// 絵文字の修飾.
			if( disable.IndexOf( c ) >= 0 ) continue;
			sb.Append( c );
		}
		// Unlike ConvertCheckCodeText, a new string is always built here, even when nothing was
		// removed; only null or empty input comes back as is.
		return sb.ToString();
	}

	// ID の各文字の種類を漢字で表す (大 = 英大文字, 小 = 英小文字, 数 = 数字, 記 = 記号).
	// 読み間違いやすい文字 (l と 1、O と 0 など) を見分けるためのふりがな. group 文字ごとに空白で区切る.
	public static string CreateChineseCharacter( string text, int group )
	{
		if( string.IsNullOrEmpty( text ) ) return string.Empty;

		StringBuilder sb = new StringBuilder( text.Length * 2 );
		for( int i = 0; i < text.Length; i++ ) {
			// A space goes before every group-th character, so "Ab1?x" with group 2 gives "大小 数記
			// 小"; a group of 0 or less adds no spaces.
			if( i > 0 && group > 0 && ( i % group ) == 0 ) sb.Append( ' ' );
			char c = text[i];
			// Only ASCII letters and digits are classed; full-width letters and any other
			// character become 記.
			if( c >= 'A' && c <= 'Z' )		sb.Append( '大' );
			else if( c >= 'a' && c <= 'z' )	sb.Append( '小' );
			else if( c >= '0' && c <= '9' )	sb.Append( '数' );
			else							sb.Append( '記' );
		}
		return sb.ToString();
	}

	// key 付き SHA-256 (HMAC) を 16 進の小文字で返す.
	public static string sha256( string text, string key )
	{
		// Null text or key are hashed as empty strings, and both are encoded as UTF-8 first.
		byte[] keyBytes	= Encoding.UTF8.GetBytes( key ?? string.Empty );
		byte[] textBytes	= Encoding.UTF8.GetBytes( text ?? string.Empty );
		byte[] hash;
		using( HMACSHA256 hmac = new HMACSHA256( keyBytes ) ) {
			hash = hmac.ComputeHash( textBytes );
		}
		StringBuilder sb = new StringBuilder( hash.Length * 2 );
		// Each byte becomes two lowercase hex digits, giving a 64-character string for the 32-byte
		// hash.
		foreach( byte b in hash ) sb.Append( b.ToString( "x2" ) );
		return sb.ToString();
	}

	//==========================================================================
	// ボイス
	//==========================================================================

	// ボイスID → キャラクターID.
	public static int GetVoiceCharacterID( int voiceID )
	{
		// Voice IDs start at 1 with VOICE_ID_BASE per character: IDs 1 to 3 belong to character 0
		// and 4 to 6 to character 1, so voice 5 gives (5 - 1) / 3 = 1; zero and negative IDs map
		// to character 0.
		if( voiceID <= 0 ) return 0;
		return ( voiceID - 1 ) / VOICE_ID_BASE;
	}

	// キャラクターID → そのキャラクターの先頭ボイスID.
	public static int GetCharacterVoiceID( int characterID )
	{
		if( characterID < 0 ) return 0;
		// Character 1 gives 1 * 3 + 1 = 4; negative character IDs give 0.
		return characterID * VOICE_ID_BASE + 1;
	}

	// ボイスID → 同じキャラクターの先頭ボイスID.
	public static int GetCharacterVoiceStartID( int voiceID )
	{
		// Rounds any voice ID down to its character's first voice: 6 goes to character 1 and back
		// to 4, and voice 0 or below gives 1.
		return GetCharacterVoiceID( GetVoiceCharacterID( voiceID ) );
	}

	//==========================================================================
	// コンディション
	//==========================================================================

	// パーツダメージからコンディションレベル (0:絶好調 〜 9:ドクターストップ) を求める.
	// 一番ダメージの大きいパーツで決まる. 25 ポイントごとに 1 レベル.
	public static int GetPlayerDamageCondition( int neck, int arm, int leg, int waist )
	{
		int maxDamage = 0;
		// The worst of the four parts decides the level; negative values never raise it above the
		// starting 0.
		int[] damage = { neck, arm, leg, waist };
		for( int i = 0; i < damage.Length; i++ ) {
			if( maxDamage < damage[i] ) maxDamage = damage[i];
		}

		maxDamage--;		// 1 ポイント以下は 0 ポイント扱い.
		// Clamping to 0..249 keeps the level within 0..9: damage 26 becomes 25 and gives level 1,
		// damage 25 becomes 24 and gives 0, and anything from 226 up gives 9.
		if( maxDamage >= 250 )	maxDamage = 249;
		else if( maxDamage < 0 )	maxDamage = 0;

		int condLevel = maxDamage / 25;
		if( condLevel >= 10 ) condLevel = 9;
		return condLevel;
	}

	// プレイヤーのコンディションレベル.
	public static int GetPlayerDamageCondition()
	{
		UserData user = MonoSingleton<UserData>.instance;
		return GetPlayerDamageCondition( user.NeckDamage, user.ArmDamage, user.LegDamage, user.WaistDamage );
	}

	// パートナー (タッグ相方) のコンディションレベル.
	public static int GetPartnerDamageCondition()
	{
		UserData user = MonoSingleton<UserData>.instance;
		// The partner goes through the same formula over UserData's Tag*Hp fields.
		return GetPlayerDamageCondition( user.TagNeckHp, user.TagArmHp, user.TagLegHp, user.TagWaistHp );
	}

	// タッグの二人のうち良い方 (低い方) のコンディションレベル.
	public static int GetTagGoodDamageCondition()
	{
		int player	= GetPlayerDamageCondition();
		int partner	= GetPartnerDamageCondition();
		// A lower level is the better condition, so the smaller of the two is returned.
		return ( player < partner ) ? player : partner;
	}

	// タッグの二人のうち良い方 (低い方) の負傷レベル.
	public static int GetTagGoodHurt()
	{
		UserData user = MonoSingleton<UserData>.instance;
		int player	= user.HurtCategory;
		int partner	= user.TagHurtCategory;
		// Hurt categories follow the same rule: the smaller value wins.
		return ( player < partner ) ? player : partner;
	}

	//==========================================================================
	// アイテム
	//==========================================================================

	// アイテム名.
	public static string GetItemName( MenuServerDataMan.eItemKind kind, int id )
	{
		// Kinds without a case and lookups that return null leave the name empty, and a null name
		// from the data becomes an empty string at the end.
		string name = string.Empty;
		switch( kind ) {
		case MenuServerDataMan.eItemKind.MONEY:
			name = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_NJS );
			break;
		case MenuServerDataMan.eItemKind.GOLD:
			name = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.COMMON_NAME_NJG );
			break;
		case MenuServerDataMan.eItemKind.CONSUME_ITEM: {
				ConsumeItemData data = MonoSingleton<ConsumeItemInfo>.instance.GetData( id );
				if( data != null ) name = data.Name;
			}
			break;
		case MenuServerDataMan.eItemKind.EDIT_PARTS: {
				EditPartsData data = MonoSingleton<EditPartsInfo>.instance.GetData( id );
				if( data != null ) name = data.Name;
			}
			break;
		case MenuServerDataMan.eItemKind.TECHNIC: {
				SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( id );
				if( data != null ) name = data.SkillName;
			}
			break;
		case MenuServerDataMan.eItemKind.PERFORMANCE: {
				PerformanceInfoData data = MonoSingleton<PerformanceInfo>.instance.GetData( id );
				if( data != null ) name = data.m_Name;
			}
			break;
		case MenuServerDataMan.eItemKind.VOICE: {
				// ボイス情報はキャラクターIDで引く.
				VoiceInfoData data = null;
				// VoiceInfo is keyed by character ID, so the voice ID is first reduced with
				// GetVoiceCharacterID; a KeyNotFoundException from the lookup is treated as no
				// data.
				try { data = MonoSingleton<VoiceInfo>.instance.GetData( GetVoiceCharacterID( id ) ); }
				catch( KeyNotFoundException ) { data = null; }
				if( data != null ) name = data.m_Name;
			}
			break;
		case MenuServerDataMan.eItemKind.TRIVIA: {
				// Trivia titles come from the scene's server data, so they stay empty when no
				// LevelScript object carries a MenuServerDataMan.
				MenuServerDataMan.TriviaParam data = GetTriviaData( id );
				if( data != null ) name = data.m_Title;
			}
			break;
		}
		return name ?? string.Empty;
	}

	// アイテム名と数量 (素材は「名前」、アイテムは「名前 ×数量」). 一行が changeLine の幅を超えると改行する.
	public static string GetItemNameAndValue( MenuServerDataMan.eItemKind kind, int id, int num, int changeLine )
	{
		string text = GetItemName( kind, id );
		switch( kind ) {
		case MenuServerDataMan.eItemKind.MONEY:
		case MenuServerDataMan.eItemKind.GOLD:
		case MenuServerDataMan.eItemKind.CONSUME_ITEM:
			// Only money, gold and consumables get a count, for example "name ×3"; other kinds
			// show the bare name.
			text += " ×" + num;
			break;
		}
		// The wrap width counts "×" (U+00D7) as two columns, since it is not ASCII.
		return ConvertCheckCodeText( text, changeLine );
	}

	// 入手方法のテキスト.
	public static string GetItemMeansText( MenuServerDataMan.eItemMeans means )
	{
		// Means without a case here return an empty string.
		switch( means ) {
		case MenuServerDataMan.eItemMeans.INITIALIZE:			return "初期所持";
		case MenuServerDataMan.eItemMeans.ACHIEVEMENT:			return "実績報酬で入手";
		case MenuServerDataMan.eItemMeans.BUY_SHOP:				return "ショップで購入";
		case MenuServerDataMan.eItemMeans.GACHA:				return "ガチャで入手";
		case MenuServerDataMan.eItemMeans.PRESENT:				return "プレゼントで入手";
		case MenuServerDataMan.eItemMeans.GACHA_CAMPAIGN:		return "キャンペーンガチャで入手";
		case MenuServerDataMan.eItemMeans.GACHA_SKILL:			return "技ガチャで入手";
		case MenuServerDataMan.eItemMeans.EVENT:				return "イベントで入手";
		case MenuServerDataMan.eItemMeans.GPS:					return "GPSで入手";
		case MenuServerDataMan.eItemMeans.CAMPAIGN:				return "キャンペーンで入手";
		case MenuServerDataMan.eItemMeans.GACHA_SPECIAL:		return "スペシャルガチャで入手";
		case MenuServerDataMan.eItemMeans.EXTRA_FIGHT:			return "エクストラマッチで入手";
		case MenuServerDataMan.eItemMeans.MISSION:				return "ミッションで入手";
		case MenuServerDataMan.eItemMeans.AFTER_GACHA_CAMPAIGN:	return "キャンペーンガチャで入手 (終了)";
		case MenuServerDataMan.eItemMeans.AFTER_GACHA_SKILL:	return "技ガチャで入手 (終了)";
		case MenuServerDataMan.eItemMeans.SET_BUY:				return "セット購入で入手";
		case MenuServerDataMan.eItemMeans.AFTER_EVENT:			return "イベントで入手 (終了)";
		case MenuServerDataMan.eItemMeans.AFTER_CAMPAIGN:		return "キャンペーンで入手 (終了)";
		case MenuServerDataMan.eItemMeans.AFTER_SET_BUY:		return "セット購入で入手 (終了)";
		case MenuServerDataMan.eItemMeans.AFTER_GACHA:			return "ガチャで入手 (終了)";
		case MenuServerDataMan.eItemMeans.NOT_GET:				return "入手できません";
		case MenuServerDataMan.eItemMeans.CARD_MISSION:			return "カードミッションで入手";
		case MenuServerDataMan.eItemMeans.LOGIN_BONUS:			return "ログインボーナスで入手";
		case MenuServerDataMan.eItemMeans.EVENT_REGULATION:		return "レギュレーション戦で入手";
		case MenuServerDataMan.eItemMeans.EVENT_CHAMPIONSHIP:	return "選手権で入手";
		case MenuServerDataMan.eItemMeans.EVENT_G1:				return "G1で入手";
		case MenuServerDataMan.eItemMeans.EVENT_ELLALIO_CUP:	return "エラリオカップで入手";
		case MenuServerDataMan.eItemMeans.EVENT_ROB_STAR:		return "スター争奪戦で入手";
		case MenuServerDataMan.eItemMeans.EVENT_REWARD:			return "イベント報酬で入手";
		case MenuServerDataMan.eItemMeans.GACHA_NOW_CAMPAIGN_5:	return "キャンペーンガチャ5連で入手";
		case MenuServerDataMan.eItemMeans.GACHA_NOW_SKILL_10:	return "技ガチャ10連で入手";
		case MenuServerDataMan.eItemMeans.GACHA_CAMPAIGN_5:		return "キャンペーンガチャ5連で入手 (終了)";
		case MenuServerDataMan.eItemMeans.GACHA_SKILL_10:		return "技ガチャ10連で入手 (終了)";
		case MenuServerDataMan.eItemMeans.GACHA_TICKET:			return "ガチャチケットで入手";
		case MenuServerDataMan.eItemMeans.TRAINING_HALL:		return "道場で入手";
		case MenuServerDataMan.eItemMeans.BELT_MATCH:			return "ベルトマッチで入手";
		case MenuServerDataMan.eItemMeans.BOSS_RETRY:			return "ボス再戦で入手";
		case MenuServerDataMan.eItemMeans.SERIAL_CODE:			return "シリアルコードで入手";
		case MenuServerDataMan.eItemMeans.DAILY_FIGHT:			return "デイリーファイトで入手";
		}
		return string.Empty;
	}

	// シーンの MenuServerDataMan (まだ無いときは null).
	private static MenuServerDataMan GetServerDataMan()
	{
		// GameObject.Find searches active objects by name on every call, so each lookup is a scene
		// search.
		GameObject level = GameObject.Find( "LevelScript" );
		return ( level != null ) ? level.GetComponent<MenuServerDataMan>() : null;
	}

	// 豆知識情報 (サーバーデータが無いときは null).
	private static MenuServerDataMan.TriviaParam GetTriviaData( int triviaID )
	{
		MenuServerDataMan server = GetServerDataMan();
		return ( server != null ) ? server.GetTriviaData( triviaID ) : null;
	}

	//==========================================================================
	// テクスチャパス
	//==========================================================================

	public const string ICON_ATLAS_PATH			= "Ui/Textures/Icon/item_icon";			// アイテム種別アイコンのアトラス.
	public const string EDIT_PARTS_ICON_PATH	= "Ui/Textures/EditPartsIcon/";			// エディットパーツアイコン.
	public const string SKILL_PHOTO_PATH		= "Ui/Textures/SkillPhoto/";			// 技の写真.
	public const string MISSION_PHOTO_PATH		= "Ui/Textures/MissionCard/";			// ミッションカードの写真.
	public const string TRIVIA_PHOTO_PATH		= "Ui/Textures/Trivia/Photo/";			// 豆知識の写真.
	public const string BOSS_CHARA_PATH			= "Ui/Textures/BossSelect/Character/";	// ボスキャラクターのプレート.
	public const string TAG_BOSS_CHARA_PATH		= "Ui/Textures/BossSelectTag/Character/";	// タッグボスのプレート.

	// 消費アイテムのアイコン.
	public static string GetConsumeItemIconTexturePath( int id, bool large = true )
	{
		// The path is built entirely by ConsumeItemInfo.
		return MonoSingleton<ConsumeItemInfo>.instance.GetConsumeItemIconTexturePath( id, large );
	}

	// エディットパーツのアイコン (例: Ui/Textures/EditPartsIcon/l/i_cp200_000_l).
	public static string GetEditPartsIconTexturePath( int id, bool large = true )
	{
		string size = large ? "l" : "s";
		EditPartsData data = MonoSingleton<EditPartsInfo>.instance.GetData( id );
		string file = ( data != null ) ? data.FileName : string.Empty;
		// A missing part leaves the file part empty, so the large path ends in "l/i__l".
		return EDIT_PARTS_ICON_PATH + size + "/i_" + file + "_" + size;
	}

	// アイテムのアイコン.
	// 戻り値 [true] path 単体のテクスチャ [false] path のアトラスの name のスプライト.
	public static bool GetItemIconTexturePath( ref string path, ref string name, MenuServerDataMan.eItemKind kind, int id, bool large )
	{
		// The return value tells callers how to load: true means a standalone texture at path with
		// name emptied, false a sprite called name inside the atlas at path.
		switch( kind ) {
		case MenuServerDataMan.eItemKind.CONSUME_ITEM:
			path = GetConsumeItemIconTexturePath( id, large );
			name = string.Empty;
			return true;
		case MenuServerDataMan.eItemKind.EDIT_PARTS:
			path = GetEditPartsIconTexturePath( id, large );
			name = string.Empty;
			return true;
		case MenuServerDataMan.eItemKind.TECHNIC: {
				// 技は攻撃属性のアイコン.
				SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( id );
				int attr = ( data != null ) ? (int)data.AttackAttribute : 0;
				path = ICON_ATLAS_PATH;
				// Attribute 3 gives "icon_skill_03.png"; a missing skill uses attribute 0.
				name = "icon_skill_" + attr.ToString( "00" ) + ".png";
			}
			return false;
		case MenuServerDataMan.eItemKind.MONEY:
			path = ICON_ATLAS_PATH;
			name = "icon_njs.png";
			return false;
		case MenuServerDataMan.eItemKind.GOLD:
			path = ICON_ATLAS_PATH;
			name = "icon_njg.png";
			return false;
		case MenuServerDataMan.eItemKind.PERFORMANCE:
			path = ICON_ATLAS_PATH;
			name = "icon_performance.png";
			return false;
		case MenuServerDataMan.eItemKind.VOICE:
			path = ICON_ATLAS_PATH;
			name = "icon_voice.png";
			return false;
		case MenuServerDataMan.eItemKind.TRIVIA:
			path = ICON_ATLAS_PATH;
			name = "icon_trivia.png";
			return false;
		}
		// Kinds without a case fall back to the none icon in the same atlas.
		path = ICON_ATLAS_PATH;
		name = "icon_none.png";
		return false;
	}

	// 技の写真.
	public static string GetSkillPhotoTexturePath( int skillID )
	{
		// IDs of 0 or below become 1, and the number is padded to four digits, so 25 gives
		// "s_0025".
		int id = ( skillID > 0 ) ? skillID : 1;
		return SKILL_PHOTO_PATH + "s_" + id.ToString( "0000" );
	}

	// ミッションカードの写真.
	public static string GetMissionPhotoTexturePath( string fileName, eSize size )
	{
		string sizeName = ( size == eSize.L ) ? "l" : "s";
		// The folder uses the upper-case size letter and the file suffix the lower-case one:
		// eSize.L gives MISSION_PHOTO_PATH + "L/" + fileName + "_l".
		return MISSION_PHOTO_PATH + sizeName.ToUpper() + "/" + fileName + "_" + sizeName;
	}

	// 豆知識の写真.
	public static string GetTriviaPhotoTexturePath( int triviaID )
	{
		MenuServerDataMan.TriviaParam data = GetTriviaData( triviaID );
		// A file name from the server data wins; otherwise the name is built from the ID, so 7
		// gives "trivia_0007".
		if( data != null && !string.IsNullOrEmpty( data.m_File ) ) {
			return TRIVIA_PHOTO_PATH + data.m_File;
		}
		return TRIVIA_PHOTO_PATH + "trivia_" + triviaID.ToString( "0000" );
	}

	// ステージ名 → 画像ファイル名に使う識別子 (英数字の小文字、他は '_').
	public static string GetStageNameToPictureIdentifier( string stageName )
	{
		if( string.IsNullOrEmpty( stageName ) ) return string.Empty;
		StringBuilder sb = new StringBuilder( stageName.Length );
		// The input is trimmed first, and each character other than an ASCII letter or digit
		// becomes one underscore, so " Big Ring 2 " gives "big_ring_2".
		foreach( char c in stageName.Trim() ) {
			if( ( c >= 'a' && c <= 'z' ) || ( c >= '0' && c <= '9' ) )	sb.Append( c );
			else if( c >= 'A' && c <= 'Z' )								sb.Append( char.ToLower( c ) );
			else														sb.Append( '_' );
		}
		return sb.ToString();
	}

	//==========================================================================
	// ボス
	//==========================================================================

	// ステージ stage の index 番目のボスの通し番号 (ステージ 1 の先頭が 0).
	public static int GetBossCharaTotalIndex( int stage, int index )
	{
		int total = 0;
		// Boss counts of stages 1 to stage - 1 are summed before adding index: with 3 bosses in
		// stage 1 and 4 in stage 2, stage 3 index 1 gives 3 + 4 + 1 = 8.
		for( int s = 1; s < stage; s++ ) total += BattleConst.GetStageBossCharaCount( s );
		return total + index;
	}

	// 通し番号 → ステージとステージ内の番号.
	private static bool GetBossCharaStageIndex( int totalIndex, out int stage, out int index )
	{
		// Inverse of GetBossCharaTotalIndex over at most BOSS_STAGE_MAX stages: with the same
		// counts, 8 passes stage 1 (rest 5) and stage 2 (rest 1) and stops at stage 3, index 1, if
		// stage 3 has at least two bosses.
		int rest = totalIndex;
		for( stage = 1; stage <= BOSS_STAGE_MAX; stage++ ) {
			int count = BattleConst.GetStageBossCharaCount( stage );
			if( rest < count ) {
				index = rest;
				return true;
			}
			rest -= count;
		}
		// A total index past the last stage returns false with stage and index both 0.
		stage = 0;
		index = 0;
		return false;
	}

	/// <summary>
	/// These caps bound the stage walks above and below; stage numbers start at 1.
	/// </summary>
	public const int BOSS_STAGE_MAX		= 20;	// ボスステージ数.
	public const int TAG_BOSS_STAGE_MAX	= 11;	// タッグボスステージ数.

	// 通し番号 → ボスのレスラーID (ボス化フラグがステージ番号のレスラーを ID 順に並べた index 番目).
	public static int GetBossCharaWrestlerID( int totalIndex )
	{
		int stage, index;
		if( !GetBossCharaStageIndex( totalIndex, out stage, out index ) ) return 0;

		WrestlerInfo info = MonoSingleton<WrestlerInfo>.instance;
		// ListSort is called with the stage before the list is read, and an index outside the list
		// or a missing entry gives 0.
		info.ListSort( stage );
		if( index < 0 || index >= info.GetListDataMax() ) return 0;
		WrestlerInfoData data = info.GetListData( index );
		return ( data != null ) ? data.Id : 0;
	}

	// ボスキャラクターのプレート画像.
	public static string GetCharacterTexturePath( int totalIndex )
	{
		// The index is padded to three digits, so 12 gives "boss_chara_012".
		return BOSS_CHARA_PATH + "boss_chara_" + totalIndex.ToString( "000" );
	}

	// タッグステージ stage の index 番目のチームの通し番号 (ステージ 1 の先頭が 0).
	public static int GetTagBossTeamTotalIndex( int stage, int index )
	{
		int total = 0;
		// Same summing as for single bosses, but over the tag stage counts.
		for( int s = 1; s < stage; s++ ) total += BattleConst.GetTagStageBossCharaCount( s );
		return total + index;
	}

	// 通し番号 → タッグボスチームID (ボスフラグがステージ番号のチームの index 番目).
	public static int GetTagBossTeamID( int totalIndex )
	{
		int rest = totalIndex;
		// Walks at most TAG_BOSS_STAGE_MAX stages and searches the server data only once the stage
		// is found; a missing server, team or stage gives 0.
		for( int stage = 1; stage <= TAG_BOSS_STAGE_MAX; stage++ ) {
			int count = BattleConst.GetTagStageBossCharaCount( stage );
			if( rest < count ) {
				MenuServerDataMan server = GetServerDataMan();
				if( server == null ) return 0;
				MenuServerDataMan.TagTeamParam team = server.GetTagTeamDataForBossFlagIndex( stage, rest );
				return ( team != null ) ? team.m_ID : 0;
			}
			rest -= count;
		}
		return 0;
	}

	// タッグボスチームのメンバー (0 / 1) のプレート画像.
	public static string GetCharacterTexturePathTagBossTeam( int stage, int member )
	{
		// Both numbers are padded to two digits: stage 3, member 1 gives "tag_boss_03_01".
		return TAG_BOSS_CHARA_PATH + "tag_boss_" + stage.ToString( "00" ) + "_" + member.ToString( "00" );
	}

	//
	//	メインメニューインターフェース: the header kept under "PARENT_MAIN_MENU_UI" across scenes, made from the
	//	prefab the first time and set up again after that (the host scenes use it).
	//
	public static MainMenuInterface CreateMainMenuInterface( GameObject prefab )
	{
		// The parent is found by name or created once with DontDestroyOnLoad, so the header
		// outlives scene loads and later calls reuse it.
		GameObject parent = GameObject.Find("PARENT_MAIN_MENU_UI");
		if( parent == null )
		{
			parent = new GameObject("PARENT_MAIN_MENU_UI");
			GameObject.DontDestroyOnLoad(parent);
		}
		MainMenuInterface menu;
		Transform localMenu = parent.transform.Find("MAIN_MENU_UI");
		if( localMenu == null )
		{
			// On first use the prefab is instantiated and initialised, and the clone is renamed to
			// MAIN_MENU_UI so the Find under the parent locates it next time.
			GameObject pref = (GameObject)Object.Instantiate(prefab);
			menu = pref.GetComponent<MainMenuInterface>();
			menu.Init(MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_3, GameSpriteMan.eLayer.FRONT, MainMenuInterface.eBackType.BACK);
			pref.transform.name = "MAIN_MENU_UI";
			menu.transform.parent = parent.transform;
		}
		else
		{
			// Later calls reuse the kept instance and run Reinit with the same settings instead of
			// Init.
			menu = localMenu.GetComponent<MainMenuInterface>();
			menu.Reinit(MainMenuInterface.eBGType.NORMAL, GameSpriteMan.eLayer.WINDOW_3, GameSpriteMan.eLayer.FRONT, MainMenuInterface.eBackType.BACK);
		}
		// Both paths end in the default display mode.
		menu.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
		return menu;
	}

	/// <summary>
	/// 試合開始(users/battle_start: 行動力を使う)を送る. 対戦選択(オンラインはマップ)が試合へ向かう時. 対戦種別は BattleSendData と同じ.
	/// </summary>
	public static void RequestBattleStart()
	{
		// Online fight mode sends "human" and every other mode "cpu"; the two leading "0"
		// parameters are fixed.
		string versus = ( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE ) ? "human" : "cpu";
		MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0205, new string[]{ "0", "0", versus });
	}

	/// <summary>
	/// 試合開始の通信が終わったか. 成功ならユーザーデータを更新して success = true, 失敗ならエラー表示の後 success = false.
	/// </summary>
	public static bool IsEndBattleStart( out bool success )
	{
		NetworkUtility net = MonoSingleton<NetworkUtility>.instance;
		success = false;
		// While the request is still running this returns false with success false.
		if( !net.IsEnd() ) { return false; }
		if( net.IsSuccess() ) {
			// On success the "User" object of the response is serialised back to JSON and handed
			// to UserData.
			MonoSingleton<UserData>.instance.SetNetBody(JsonMapper.ToObject(net.GetData())["User"].ToJson());
			success = true;
			return true;
		}
		// On failure the return value of ErrorWait decides whether the call counts as finished,
		// and success stays false.
		return net.ErrorWait();
	}
}
