using UnityEngine;

//
//	メニュー画面の定義.
//
public class MenuDefine
{
	// 2D画面の横幅に対する割合 (1.0 で画面全体).
	public const float	SCREEN2D_WIDTH_RATE	= 1.0f;
}
