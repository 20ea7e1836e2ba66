/*
 * Re-exports the virtual screen width and the font sprite layer numbers as plain constants.
 */
using UnityEngine;

//
//	画面とレイヤーの共通定義.
//
public class GlobalDefine
{
	public const float	SCREEN_WIDTH		= GameScreenMan.GAME_SCREEN_WIDTH;	// 仮想画面の横幅.

	public const int	FONT_LAYER			= (int)GameSpriteMan.eLayer.FONT;		// フォントのレイヤー.
	public const int	WINDOW_4_FONT_LAYER	= (int)GameSpriteMan.eLayer.WINDOW_4;	// ウィンドウ4のフォントのレイヤー.
}
