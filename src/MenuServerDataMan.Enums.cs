using UnityEngine;

public partial class MenuServerDataMan : MonoBehaviour
{
	public enum eTagChampion
	{
		NON = 0,
		IWGP_JR_HEAVY,
		IWGP_HEAVY,
		MAX,
		NULL = -1
	}

	public enum eTrainingKind
	{
		NON = 0,

		SQUAT,
		PUSH_UP,
		BREAK_FALL,
		ROPE_WALK,
		BODY_SLUM,

		MAX,
		NULL = -1
	}

	public enum eTrainingMode
	{
		PLAYER = 0,
		NJG,
		MAX,
		NULL = -1,
		NORMAL = PLAYER,	// 通常(プレイヤーの)トレーニング
	}

	/// <summary>
	/// Init-flag slots that a shop tab request marks besides its own kind: the shop item lists
	/// the tab is built from (see ClearData for the same tab-to-list pairs).
	/// </summary>
	private enum eInitIndex
	{
		SKILL		= (int)eKind.RECEIVE_SHOP_ITEM_SKILL,
		PERF		= (int)eKind.RECEIVE_SHOP_ITEM_PERFORMANCE,
		VOICE		= (int)eKind.RECEIVE_SHOP_ITEM_VOICE,
		USER		= (int)eKind.RECEIVE_SHOP_ITEM_CONSUME_ITEM,
		USER_OP		= (int)eKind.RECEIVE_SHOP_ITEM_PARTS,
		EQUIPITEM	= (int)eKind.RECEIVE_SHOP_ITEM_MONEY,
	}

	/// <summary>
	/// Price category of a gacha (GachaParam.m_PriceCategory): 1 charges NJG (gold), 2 charges NJS
	/// (money), 0 costs nothing.
	/// </summary>
	public enum eCategory : int
	{
		FREE		= 0,
		NIVOT_GATE	= 1,
		NIVOT_SKILL	= 2,
		MAX,
	}

	/// <summary>
	/// The param of IsAllGetGachaItem: NO asks whether every prize is owned, YES whether every
	/// prize is also at its maximum (fully enhanced or used 99 times).
	/// </summary>
	public enum eAddCountMax : int
	{
		NO	= 0,
		YES	= 1,
	}

	/// <summary>
	/// The item type of TRANSMIT_SELL_SHOP_ITEM (param0), the index of its type-name table.
	/// </summary>
	public enum eSellKind : int
	{
		MONEY		= 0,
		GOLD,
		ITEM,
		EDIT_PARTS,
		TECHNIC,
		PERFORMANCE,
		VOICE,
		TRIVIA,
		MAX,
	}
}
