// Stands in for the game's server: the paths of wrestler making and the body edit.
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

		// Parts the client names by id (WrestlerMaking's body presets, which also give the body
		// edit its slot icons, the tag wrestler's parts, and the empty beard 142 that a beard
		// accessory puts back), each under its part type.
		internal static readonly int[][] s_ClientParts = {
			new[] { 3, 5, 8 },					// HAIR
			new[] { 104, 105, 106, 107, 108 },	// HEAD
			new[] { 233 },						// MASK
			new[] { 142, 143, 145, 148, 149 },	// HIGE
			new[] { 131 },						// PAINT
			new[] { 243 },						// ACCE_HEAD
			new int[0],							// ACCE_HIGE
			new[] { 258 },						// BUST
			new[] { 313 },						// ARM
			new[] { 318 },						// ELBOW
			new[] { 506 },						// ACCE_ARM
			new[] { 329, 330, 331 },			// LEG
			new[] { 372, 373, 374 },			// FOOT
			new[] { 395 },						// KNEE
			new int[0],							// ACCE_FOOT
			new[] { 411 },						// SKIN
		};

		partial void RegisterWrestlerMaking()
		{
			m_User["edit_items/load"] = c =>
			{
				JsonData items = Master.EditItems();
				for (int t = 0; t < s_ClientParts.Length; t++)
					foreach (int id in s_ClientParts[t])
					{
						JsonData e = JsonMapper.ToObject(Master.FindEditItem(t * 100 + 1).ToJson());
						e["id"] = id;
						e["name"] = "パーツ" + t.ToString("00") + "-" + id;
						e["file_name"] = "parts_" + t.ToString("00") + "_" + id;
						e["sort_by"] = id;
						items.Add(e);
					}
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
