using System;
using UnityEngine;
using Xunit;

using static Game.Tests.Read;

namespace Game.Tests
{
	/// <summary>Scripts that the player loop's OnGUI drives: the developer scene AnimCheck.</summary>
	public class OnGuiTests
	{
		/// <summary>
		/// `-- AnimCheck` logs in with its test account, loads the user and the move list, then a tap on a mode's
		/// button and one on its list's second row plays that row on the wrestlers: a move on both, a common
		/// animation on both, a pose on the player.
		/// </summary>
		[Fact]
		public void AnimCheck_LoadsTheMovesAndPlaysTheTappedRow()
		{
			lock (Harness.Lock)
			{
				string dir = Harness.Boot();
				Func<AnimCheck> scene = UnityEngine.Object.FindObjectOfType<AnimCheck>;
				Func<string, WrestlerController> wrestler = name => Field<WrestlerController>(scene(), name);

				Action open = () => Harness.Play(dir, "AnimCheck", () => scene() != null && Phase(scene(), "END")(), 600);
				open();
				string[] moves = Field<string[]>(scene(), "m_SkillNameList");
				Assert.NotEmpty(moves);
				Harness.Run("tap 480 210", "wait 3", "tap 100 67", "wait 3");
				int id = MonoSingleton<SkillInfo>.instance.GetListData(1).SkillId;
				Assert.Equal(id, Field<int>(wrestler("m_PlayerController"), "m_SkillPlayAnimNum"));
				Assert.Equal(id, Field<int>(wrestler("m_EnemyController"), "m_SkillPlayAnimNum"));

				open();
				Harness.Run("tap 480 100", "wait 3", "tap 850 67", "wait 3");
				Assert.Equal(BattleConst.eCommonAnim.FALL_REV, Field<BattleConst.eCommonAnim>(wrestler("m_PlayerController"), "m_CommonPlayAnimNum"));
				Assert.Equal(BattleConst.eCommonAnim.FALL_REV, Field<BattleConst.eCommonAnim>(wrestler("m_EnemyController"), "m_CommonPlayAnimNum"));

				open();
				Harness.Run("tap 480 320", "wait 3", "tap 100 67", "wait 3");
				Assert.Equal(BattleConst.ePerformanceAnim.PERFORMANCE_002, Field<BattleConst.ePerformanceAnim>(wrestler("m_PlayerController"), "m_PerfAnimNum"));
				Assert.Empty(Engine.Exceptions);
			}
		}
	}
}
