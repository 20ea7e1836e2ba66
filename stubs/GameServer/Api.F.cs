// Stands in for the game's server: the paths of wrestler making and the body edit (part F).
// edit_items/load: the parts master with each part's category as the client reads it
// (BattleConst.eEditPartsCategory, by the part's type), so that the body edit lists each slot's parts.
using LitJson;

namespace GameServer
{
	public partial class Api
	{
		// The category (eEditPartsCategory) of each part type (eEditPartsType, the index in PartsId).
		static readonly int[] s_CategoryOfType = {
			1,	// HAIR			-> HAIR
			2,	// HEAD			-> HEAD
			5,	// MASK			-> MASK
			4,	// HIGE			-> HIGE
			3,	// PAINT		-> PAINT
			6,	// ACCE_HEAD	-> ACCE_HEAD
			4,	// ACCE_HIGE	-> HIGE
			7,	// BUST			-> BUST
			8,	// ARM			-> ARM
			14,	// ELBOW		-> ELBOW
			15,	// ACCE_ARM		-> ACCE_ARM
			9,	// LEG			-> LEG
			10,	// FOOT			-> FOOT
			11,	// KNEE			-> ACCE_LEG
			11,	// ACCE_FOOT	-> ACCE_LEG
			12,	// SKIN			-> SKIN
			13,	// DRARIREN		-> DRARIREN
		};

		partial void RegisterF()
		{
			m_User["edit_items/load"] = c =>
			{
				JsonData items = Master.EditItems();
				foreach (JsonData e in items)
				{
					e["category"] = s_CategoryOfType[(int)e["type"]];
					e["is_condition_display"] = false;
				}
				return J.Obj("EditItem", items);
			};
		}
	}
}
