/// <summary>
/// Holds one skill's data as public fields, with helpers that test its wrestler list and its option
/// bits.
/// </summary>
public class SkillInfoData {
	public int Index;
	public string SkillName;
	public int SkillId;
	public int RevSkillId;
	public int CutSkillId;
	public int MisSkillId;
	public int Damage;
	public int AddInjury;
	public BattleConst.eAttackAttribute AttackAttribute;
	public BattleConst.eFallType FallType;
	public BattleConst.ePartsDamage AttackerDamagedParts;
	public int SkillRange;
	public int MaxEnhanceLevel;
	public int NeckDamage;
	public int ArmDamage;
	public int WaistDamage;
	public int LegDamage;
	public int MinPartsDamageRate;
	public int Option;
	public int DefaultCount;
	public string SkillComment;
	public string SkillShortName;
	public bool DisplayFlag;
	public bool TwoPlatoonsFlag;
	public bool Wrestler4Flag;
	public int SalesType;
	public int SortBy;
	public int[] WrestlerSort;
	public int GroupSort;
	public int SalePrice;
	public bool IsSale;
	public bool HaveFlag;
	public bool NewFlag;
	public int BaseAddCount;
	public int AddCount;
	public int Discipline;
	public float DisciplinePoint;
	public int WrestlerSortNum;
	public int RealPower;

	public bool IsWrestlerSort(int wrestler) {
		// Zero or a negative value matches every skill. Otherwise only the first WrestlerSortNum
		// entries are searched, so a count of 0 matches nothing.
		if (wrestler <= 0) {
			return true;
		}

		if (WrestlerSortNum <= 0) {
			return false;
		}

		for (int i = 0; i < WrestlerSortNum; i++) {
			if (WrestlerSort[i] == wrestler) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Option is a bit set: this method and the next three each test one bit, 1, 2, 4 and 8, so any
	/// combination can be set at once.
	/// </summary>
	public bool IsPlayRopeAnim() {
		return (Option & 1) != 0;
	}

	public bool IsPlayRopeAnimLoop() {
		return (Option & 2) != 0;
	}

	public bool IsPlayRopeAnimEscape() {
		return (Option & 4) != 0;
	}

	public bool IsPlayRopeAnimGiveup() {
		return (Option & 8) != 0;
	}
}
