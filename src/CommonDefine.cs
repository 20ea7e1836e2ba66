using UnityEngine;

//
//	共通定義.
//
public class CommonDefine
{
	// スプライトのアニメーション番号 (AddAnimation / AnimPlay の番号).
	public enum ANIME_ID
	{
		UI_IN		= 0,	// 表示開始.
		UI_OUT_USE	= 1,	// 表示終了.
	}
}
