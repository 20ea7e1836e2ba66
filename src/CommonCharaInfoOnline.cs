/*
 * @file	CommonCharaInfoOnline.cs
 * @brief	オンライン対戦のキャラ情報で共通に使う定義
 */

// @brief	オンライン対戦キャラ情報の共通定義
public class CommonCharaInfoOnline
{
	// @brief	オンライン対戦のクラス (値は保存データにそのまま入る; 新規データは SECOND から)
	public enum eOnlineClass : int
	{
		NONE	= 0,
		FIRST	= 1,
		SECOND	= 2,
		MAX,
	}
}
