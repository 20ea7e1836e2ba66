/*
 * Game-wide constants: the client version and enums whose values are taken from
 * GameSpriteMan.eLayer, so they cast to and from that enum and to the int layer numbers that
 * SetLayer writes.
 */
using UnityEngine;

//
//	ゲーム全体の定義.
//
public class GameDefine
{
	// クライアントバージョン (サーバーの要求バージョンより小さいとバージョンアップ要求になる).
	public const int CLIENT_VERSION = 1;

	// 通信対戦のマッチモード (UserData.NetworkMatch_Mode の値).
	public enum eNetworkMatch_Mode
	{
		SINGLE	= 0,	// シングル.
		TAG		= 1,	// タッグ.
	}

	// カメラが参照するレイヤー (GameSpriteMan.eLayer と同じ番号).
	public enum eLayer
	{
		UI_GAME_FRAME		= GameSpriteMan.eLayer.FRAME,
		UI_GAME_BACK		= GameSpriteMan.eLayer.BACK,
		UI_GAME_FRONT		= GameSpriteMan.eLayer.FRONT,
		UI_GAME_FONT		= GameSpriteMan.eLayer.FONT,
		UI_GAME_WINDOW_1	= GameSpriteMan.eLayer.WINDOW_1,
		UI_GAME_WINDOW_2	= GameSpriteMan.eLayer.WINDOW_2,
		UI_GAME_WINDOW_3	= GameSpriteMan.eLayer.WINDOW_3,
		UI_GAME_WINDOW_4	= GameSpriteMan.eLayer.WINDOW_4,
	}

	// オブジェクトのレイヤー.
	public enum eObjectLayer
	{
		UI_BACK		= GameSpriteMan.eLayer.BACK,
		UI_FRONT	= GameSpriteMan.eLayer.FRONT,
		UI_FONT		= GameSpriteMan.eLayer.FONT,
		/// <summary>
		/// Shares WINDOW_4's value, so casting it back gives GameSpriteMan.eLayer.WINDOW_4.
		/// </summary>
		UI_WINDOW	= GameSpriteMan.eLayer.WINDOW_4,	// ウィンドウ (最前面のウィンドウ).
	}
}
