namespace ProductName.DataManager
{
	/// <summary>
	/// 技の習熟(コンプ)段階. LEVEL_MAX is the number of mastery steps a voice or performance
	/// combination can reach; the explain screens show one reference button per step.
	/// </summary>
	public static class TypeSkillState
	{
		public const int LEVEL_MAX = 4;
	}
}
