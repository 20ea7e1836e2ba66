using UnityEngine;

/// <summary>
/// 技リストの絞り込み(限定)ボタンの番号. 訓練画面と技編集画面の並び替えウィンドウが使う.
/// </summary>
public class InterfaceSkillList : MonoBehaviour
{
	/// <summary>
	/// 限定ボタンの種類: 0 がイベント限定、1 が2部隊(タッグ時のみ).
	/// </summary>
	public enum eSortLimitedIndex
	{
		EVENT = 0,
		TWO_PLATOONS,
		NUM,
		NULL = -1
	}

	/// <summary>
	/// 限定ボタンのレイアウト番号. NULL はまだ作られていないボタン.
	/// </summary>
	public enum eSortLimitedLayout
	{
		NULL = -1
	}
}
