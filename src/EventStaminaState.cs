/*
 * @file	EventStaminaState.cs
 * @brief	イベント(レイド)ボスのスタミナ状態の定義
 */

// @brief	イベントボスのスタミナ状態
public class EventStaminaState
{
	// @brief	バースト状態 (値は保存データ last_raid_burst_state にそのまま入る)
	public enum eBurstState : int
	{
		NONE	= 0,	// バーストしていない
		BURST,			// バースト中
		MAX,
	}
}
