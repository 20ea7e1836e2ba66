using UnityEngine;

//##################################################
// 定数クラス
//##################################################
public class GameConstants
{
	//---------------------------------------------
	// PUBLIC
	//---------------------------------------------

	public const int REAL_CLIENT_VER = 70;				// 本番クライアントのバージョン
	/// <summary>
	/// Version numbers are plain integers; keep CLIENT_VER apart from REAL_CLIENT_VER so the two
	/// builds can be told apart.
	/// </summary>
	public const int CLIENT_VER = 71;				// クライアントのバージョン
	public const int YAROUZE_TEST_FLIGHT_VER	= 130;	// TESTFLIGHTビルドの時はこの値
	public const int OTORESU_TEST_FLIGHT_VER	= 140;	// Otoresu TESTFLIGHT Build Version

	//---------------------------------------------
	// 座標系
	
	// Spriteをスクリーンサイズに拡大する値（100にすると等倍）
	public const float SPRITE_SCREEN_SCALE = 0.01f;
	
	//---------------------------------------------
	// Save
	
	// データ保存のファイル名
	public const string SAVE_LOAD_FILE_NAME = "userdata.dat";
	
	//---------------------------------------------
	// メニューのID
	public enum eMenuID
	{
		/// <summary>
		/// The enum value order fixes the numbers; add new screens at the end so any stored or
		/// compared IDs keep their meaning.
		/// </summary>
		NULL,							// NULL

		PRE_TITLE,						// タイトル呼び込み前準備
		DOWNLOAD,						// ダウンロード
		PRE_TITLE_LOGIN,				// 端末登録
		WRESTLER_MAKING,				// レスラー作成
		WRESTLER_MAKING_CHANGE,			// 入れ替え選択
		WRESTLER_MAKING_CREATE,			// 作成しました
		PRE_TITLE_COMMUNICATION_DATA,	// 母艦データ取得待ち
		TITLE,
		MAIN_MENU,
		MAIN_MENU_RENAME,				// 名前変更

		STATUS,							// ステータス
		BODYMAKE,						// ボディメイク
		SKILL,							// スキル
		ITEM,							// アイテム
		RANKING,						// ランキング
		GACHA,							// ガチャ
		OPTION,							// オプション
		OPTION_GAME_SETTING,			// 環境設定
		OPTION_SERIAL,					// ユーザーシリアル
		OPTION_GPS,						// GPSの設定
		OPTION_POLICY,					// プライバシーポリシー確認
		OPTION_CREDIT,					// クレジット
		OPTION_HELP,					// ヘルプ
		OPTION_MODEL_CHANGE,			// モデル切り替え
		OPTION_LICEENCE,				// ライセンス情報
		TRIVIA,							// うんちく
		PURCHASE,						// 協賛デモ
		
		MAP_MENU,						// マップメニュー
		BOSS_SELECT,					// ボス選択
		
		BATTLE,							// 試合
	};
}
