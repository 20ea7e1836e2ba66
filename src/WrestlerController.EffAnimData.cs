/*
 * Turns CSV timing tables stored as text assets into per-animation lists of timed events, and
 * drives the hit-stop screen flashes for damage and injury. Six dictionaries keyed by animation
 * name hold these lists, one each for SE, effect, damage, injury, item and voice events. The add
 * and remove helpers for common, performance, skill, gacha and training animations build an asset
 * name and a key, then call addEffAnimDataList or removeEffAnimData, which fill or empty all six
 * dictionaries together. effectAnimDataReset rewinds each list's KeyNum and LoopCnt cursors before
 * replay, and effectAnimationUpdate runs the per-frame updaters. A hit stop begins in
 * set_HitStop_Damage or set_HitStop_Injury, which set a flag, Time.timeScale and a real-time start
 * stamp; the matching update method fades the FadeScreen and restores timeScale to 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class WrestlerController : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Whether the training animation is still playing on any body layer; a true result also keeps
	/// m_TrainingPlayAnimNum set for GetTrainingPlayTime and GetTrainingPlayLength.
	/// </summary>
	public bool IsTraining()
	{
		// The result is true when the training state plays on any non-null layer. When none is
		// playing, the training number is reset, so later
		// time and length queries return -1 and 0.
		bool playing = false;
		if (m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
		{
			for (int i = 0; i < (int)BattleConst.ePartsNode.MAX; i++)
			{
				if (m_Animations[i] != null)
				{
					playing |= m_Animations[i].IsPlaying(BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
				}
			}
			if (!playing)
			{
				m_TrainingPlayAnimNum = BattleConst.eTrainingAnim.NULL;
			}
		}
		return playing;
	}

	/// <summary>
	/// Reads the time only from the BUST layer, so the training clip must exist on that layer; -1
	/// marks that no training animation is recorded.
	/// </summary>
	public float GetTrainingPlayTime()
	{
		if (m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
		{
			return m_Animations[(int)BattleConst.ePartsNode.BUST][BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false)].time;
		}
		return -1f;
	}

	/// <summary>
	/// Like GetTrainingPlayTime, reads the BUST layer's clip, and returns 0 rather than -1 when
	/// nothing is recorded.
	/// </summary>
	public float GetTrainingPlayLength()
	{
		if (m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
		{
			return m_Animations[(int)BattleConst.ePartsNode.BUST][BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false)].length;
		}
		return 0f;
	}

	/// <summary>
	/// Stops every non-null layer and clears the play numbers, but leaves m_PerfAnimNum and
	/// m_Skill_LoopCount as they are; AnimationFlagClear resets those too but stops no animation.
	/// </summary>
	public void AnimationStop()
	{
		for (int i = 0; i < (int)BattleConst.ePartsNode.MAX; i++)
		{
			if (m_Animations[i] != null)
			{
				m_Animations[i].Stop();
			}
		}
		m_CommonPlayAnimNum = BattleConst.eCommonAnim.NULL;
		m_SkillPlayAnimNum = -1;
		m_SkillLoopPlayAnimNum = -1;
		m_EscapePlayAnimNum = -1;
		m_GiveupPlayAnimNum = -1;
		m_GachaPlayAnimNum = BattleConst.eGachaAnim.NULL;
		m_TrainingPlayAnimNum = BattleConst.eTrainingAnim.NULL;
	}

	private void AnimationFlagClear()
	{
		m_CommonPlayAnimNum = BattleConst.eCommonAnim.NULL;
		m_SkillPlayAnimNum = -1;
		m_SkillLoopPlayAnimNum = -1;
		m_EscapePlayAnimNum = -1;
		m_GiveupPlayAnimNum = -1;
		m_GachaPlayAnimNum = BattleConst.eGachaAnim.NULL;
		m_TrainingPlayAnimNum = BattleConst.eTrainingAnim.NULL;
		m_PerfAnimNum = BattleConst.ePerformanceAnim.NULL;
		m_Skill_LoopCount = 0;
	}

	/// <summary>
	/// Sets the same speed on every AnimationState of every non-null layer; the default of 1
	/// restores normal speed. Time.timeScale is left alone.
	/// </summary>
	public void SetAnimationPlaySpeed(float speed = 1f)
	{
		for (int i = 0; i < (int)BattleConst.ePartsNode.MAX; i++)
		{
			if (m_Animations[i] != null)
			{
				foreach (AnimationState animationState in m_Animations[i])
				{
					animationState.speed = speed;
				}
			}
		}
	}

	/// <summary>
	/// The asset name and the dictionary key differ only in the fifth argument of
	/// GetEffectAnimDataName, so the loaded file and the key under which its events are stored are
	/// named separately.
	/// </summary>
	private void addEffAnimDataCommon(BattleConst.eCommonAnim anim, BattleConst.eAction act)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, act, BattleConst.eAnimationType.COMMON, false, true, false));
		addEffAnimDataList(text, BattleConst.GetEffectAnimDataName((int)anim, act, BattleConst.eAnimationType.COMMON, false, false, false));
	}

	private void removeEffAnimDataCommon(BattleConst.eCommonAnim anim, BattleConst.eAction act)
	{
		removeEffAnimData(BattleConst.GetEffectAnimDataName((int)anim, act, BattleConst.eAnimationType.COMMON, false, false, false));
	}

	/// <summary>
	/// The key here comes from GetWrestlerAnimName, not GetEffectAnimDataName, and
	/// removeEffAnimDataPerformance builds it the same way.
	/// </summary>
	private void addEffAnimDataPerformance(BattleConst.ePerformanceAnim anim)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, true, false));
		addEffAnimDataList(text, BattleConst.GetWrestlerAnimName((int)anim, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, false, false));
	}

	private void removeEffAnimDataPerformance(BattleConst.ePerformanceAnim anim)
	{
		removeEffAnimData(BattleConst.GetWrestlerAnimName((int)anim, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, false, false));
	}

	/// <summary>
	/// Which tables load depends on the skill's FallType: the skill table always, fall and escape
	/// tables when FallType is not NULL, and a give-up table as well when it is GIVEUP.
	/// removeEffectAnimDataSkill checks the same conditions.
	/// </summary>
	private void addSkillEffectAnimationData(int skillId, BattleConst.eAction act)
	{
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		UnityEngine.TextAsset skillTable = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, false, true, false));
		addEffAnimDataList(skillTable, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, false, false, false));
		if (data.FallType != BattleConst.eFallType.NULL)
		{
			UnityEngine.TextAsset fallTable = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, true, true, false));
			addEffAnimDataList(fallTable, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, true, false, false));
			UnityEngine.TextAsset escapeTable = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.ESCAPE, false, true, false));
			addEffAnimDataList(escapeTable, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.ESCAPE, false, false, false));
		}
		if (data.FallType == BattleConst.eFallType.GIVEUP)
		{
			UnityEngine.TextAsset giveupTable = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.GIVEUP, false, true, false));
			addEffAnimDataList(giveupTable, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.GIVEUP, false, false, false));
		}
	}

	private void removeEffectAnimDataSkill(int skillId, BattleConst.eAction act)
	{
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		removeEffAnimData(BattleConst.GetWrestlerAnimName(skillId, act, BattleConst.eAnimationType.SKILL, false, false, false));
		if (data.FallType != BattleConst.eFallType.NULL)
		{
			removeEffAnimData(BattleConst.GetWrestlerAnimName(skillId, act, BattleConst.eAnimationType.SKILL, true, false, false));
			removeEffAnimData(BattleConst.GetWrestlerAnimName(skillId, act, BattleConst.eAnimationType.ESCAPE, false, false, false));
		}
		if (data.FallType == BattleConst.eFallType.GIVEUP)
		{
			removeEffAnimData(BattleConst.GetWrestlerAnimName(skillId, act, BattleConst.eAnimationType.GIVEUP, false, false, false));
		}
	}

	/// <summary>
	/// The name depends on m_GachaAction, so that field must hold the same value at remove time as
	/// at add time, or removeEffAnimData finds no matching key.
	/// </summary>
	private void addEffAnimDataGacha(BattleConst.eGachaAnim anim)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, m_GachaAction, BattleConst.eAnimationType.GACHA, false, true, false));
		addEffAnimDataList(text, BattleConst.GetEffectAnimDataName((int)anim, m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
	}

	private void removeEffAnimDataGacha(BattleConst.eGachaAnim anim)
	{
		removeEffAnimData(BattleConst.GetEffectAnimDataName((int)anim, m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
	}

	/// <summary>
	/// Uses m_TrainingPlayAction for the name, so the same rule holds as for gacha: the action must
	/// not change between add and remove.
	/// </summary>
	private void addEffAnimDataTraining(BattleConst.eTrainingAnim anim)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, true, false));
		addEffAnimDataList(text, BattleConst.GetEffectAnimDataName((int)anim, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
	}

	private void removeEffAnimDataTraining(BattleConst.eTrainingAnim anim)
	{
		removeEffAnimData(BattleConst.GetEffectAnimDataName((int)anim, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
	}

	/// <summary>
	/// A name already present in m_SeEffAnimInfo returns at once, so loading the same animation
	/// twice keeps the first tables. All six dictionaries get an entry at the end, so presence in
	/// the SE dictionary stands for presence in all.
	/// </summary>
	private void addEffAnimDataList(UnityEngine.TextAsset text, string animName)
	{
		if (m_SeEffAnimInfo.ContainsKey(animName))
		{
			return;
		}
		CsvToArray csvToArray = new CsvToArray(text);
		List<EffAnimData> seList = new List<EffAnimData>();
		List<EffAnimData> effectList = new List<EffAnimData>();
		List<EffAnimData> damageList = new List<EffAnimData>();
		List<EffAnimData> injuryList = new List<EffAnimData>();
		List<EffAnimData> itemList = new List<EffAnimData>();
		List<EffAnimData> voiceList = new List<EffAnimData>();
		// Column 1 is the event time, column 2 the tag, column 3 an id and column 4 a name. Rows
		// with any other tag are ignored, and columns are read without bounds checks.
		for (int i = 0; i < csvToArray.GetLineCount(); i++)
		{
			string[] row = csvToArray.GetArray(i);
			if (row[2] == "SE")
			{
				// An SE row whose id is -1 adds no event.
				if (int.Parse(row[3]) != -1)
				{
					seList.Add(new EffAnimData(float.Parse(row[1]), BattleConst.eEffectAnimType.SE, int.Parse(row[3]), "NULL"));
				}
			}
			else if (row[2] == "EFF_ON")
			{
				effectList.Add(new EffAnimData(float.Parse(row[1]), BattleConst.eEffectAnimType.EFFECT_ON, int.Parse(row[3]), row[4]));
			}
			else if (row[2] == "EFF_OFF")
			{
				effectList.Add(new EffAnimData(float.Parse(row[1]), BattleConst.eEffectAnimType.EFFECT_OFF, int.Parse(row[3]), row[4]));
			}
			else if (row[2] == "S_EFF_ON")
			{
				// S_EFF rows shift their id by SUPER_SKILL_EFFECT_ID, so id 3 is stored as 3 +
				// SUPER_SKILL_EFFECT_ID and kept apart from plain EFF ids in the same effect list.
				int key = int.Parse(row[3]) + SUPER_SKILL_EFFECT_ID;
				effectList.Add(new EffAnimData(float.Parse(row[1]), BattleConst.eEffectAnimType.EFFECT_ON, key, row[4]));
			}
			else if (row[2] == "S_EFF_OFF")
			{
				int key = int.Parse(row[3]) + SUPER_SKILL_EFFECT_ID;
				effectList.Add(new EffAnimData(float.Parse(row[1]), BattleConst.eEffectAnimType.EFFECT_OFF, key, row[4]));
			}
			else if (row[2] == "DAMAGE")
			{
				damageList.Add(new EffAnimData(float.Parse(row[1]), BattleConst.eEffectAnimType.DAMAGE, 0, "NULL"));
				// Each DAMAGE row also yields an injury event 0.1677 s later; a damage event at
				// 1.2 gives an injury event at 1.3677.
				injuryList.Add(new EffAnimData(float.Parse(row[1]) + 0.1677f, BattleConst.eEffectAnimType.INJURY, 0, "NULL"));
			}
			else if (row[2] == "ITEM_ON")
			{
				itemList.Add(new EffAnimData(float.Parse(row[1]), BattleConst.eEffectAnimType.ITEM_ON, int.Parse(row[3]), row[4]));
			}
			else if (row[2] == "ITEM_OFF")
			{
				itemList.Add(new EffAnimData(float.Parse(row[1]), BattleConst.eEffectAnimType.ITEM_OFF, int.Parse(row[3]), "NULL"));
			}
			else if (row[2] == "VOICE")
			{
				voiceList.Add(new EffAnimData(float.Parse(row[1]), BattleConst.eEffectAnimType.VOICE, int.Parse(row[3]), "NULL"));
			}
		}
		// The comparer takes the difference in milliseconds and truncates it to int, so times
		// closer than 1 ms count as equal; 0.5 and 0.5004 give (int)(-0.4) = 0. List.Sort is not
		// stable, so the order of such ties is not kept.
		seList.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		effectList.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		damageList.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		injuryList.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		itemList.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		voiceList.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		// Every table starts with KeyNum 0 and LoopCnt -1, the same values effectAnimDataReset
		// writes back. Length is the event count, and the other methods in this file check it
		// before touching Data.
		EffAnimInfo seInfo = new EffAnimInfo();
		seInfo.Length = seList.Count;
		seInfo.KeyNum = 0;
		seInfo.LoopCnt = -1;
		seInfo.Data = seList;
		m_SeEffAnimInfo.Add(animName, seInfo);
		EffAnimInfo effectInfo = new EffAnimInfo();
		effectInfo.Length = effectList.Count;
		effectInfo.KeyNum = 0;
		effectInfo.LoopCnt = -1;
		effectInfo.Data = effectList;
		m_EffectEffAnimInfo.Add(animName, effectInfo);
		EffAnimInfo damageInfo = new EffAnimInfo();
		damageInfo.Length = damageList.Count;
		damageInfo.KeyNum = 0;
		damageInfo.LoopCnt = -1;
		damageInfo.Data = damageList;
		m_DamageEffAnimInfo.Add(animName, damageInfo);
		EffAnimInfo injuryInfo = new EffAnimInfo();
		injuryInfo.Length = injuryList.Count;
		injuryInfo.KeyNum = 0;
		injuryInfo.LoopCnt = -1;
		injuryInfo.Data = injuryList;
		m_InjuryEffAnimInfo.Add(animName, injuryInfo);
		EffAnimInfo itemInfo = new EffAnimInfo();
		itemInfo.Length = itemList.Count;
		itemInfo.KeyNum = 0;
		itemInfo.LoopCnt = -1;
		itemInfo.Data = itemList;
		m_ItemEffAnimInfo.Add(animName, itemInfo);
		EffAnimInfo voiceInfo = new EffAnimInfo();
		voiceInfo.Length = voiceList.Count;
		voiceInfo.KeyNum = 0;
		voiceInfo.LoopCnt = -1;
		voiceInfo.Data = voiceList;
		m_VoiceEffAnimInfo.Add(animName, voiceInfo);
	}

	/// <summary>
	/// Collects the ids of the first 8 ITEM_ON rows in file order; later rows are dropped,
	/// duplicates are kept, and unused slots stay -1. Ids 5, 7, 5 give [5, 7, 5, -1, -1, -1, -1,
	/// -1].
	/// </summary>
	private int[] getEffAnimItemDataList(UnityEngine.TextAsset text)
	{
		CsvToArray csvToArray = new CsvToArray(text);
		int lineCount = csvToArray.GetLineCount();
		int[] itemIds = new int[8];
		int itemCount = 0;
		for (int i = 0; i < 8; i++)
		{
			itemIds[i] = -1;
		}
		for (int j = 0; j < lineCount; j++)
		{
			string[] row = csvToArray.GetArray(j);
			if (row[2] == "ITEM_ON")
			{
				if (itemCount < 8)
				{
					itemIds[itemCount] = int.Parse(row[3]);
					itemCount++;
				}
			}
		}
		return itemIds;
	}

	/// <summary>
	/// Only the SE dictionary is checked, so an unknown name does nothing. The other five are then
	/// indexed directly, which relies on addEffAnimDataList having added all six together.
	/// </summary>
	private void removeEffAnimData(string animName)
	{
		if (!m_SeEffAnimInfo.ContainsKey(animName))
		{
			return;
		}
		EffAnimInfo seInfo = m_SeEffAnimInfo[animName];
		// Empty lists are not cleared, but every entry is removed from its dictionary either way.
		if (seInfo != null && seInfo.Length > 0)
		{
			seInfo.Data.Clear();
			seInfo.Data = null;
		}
		m_SeEffAnimInfo.Remove(animName);
		EffAnimInfo effectInfo = m_EffectEffAnimInfo[animName];
		if (effectInfo != null && effectInfo.Length > 0)
		{
			effectInfo.Data.Clear();
			effectInfo.Data = null;
		}
		m_EffectEffAnimInfo.Remove(animName);
		EffAnimInfo damageInfo = m_DamageEffAnimInfo[animName];
		if (damageInfo != null && damageInfo.Length > 0)
		{
			damageInfo.Data.Clear();
			damageInfo.Data = null;
		}
		m_DamageEffAnimInfo.Remove(animName);
		EffAnimInfo injuryInfo = m_InjuryEffAnimInfo[animName];
		if (injuryInfo != null && injuryInfo.Length > 0)
		{
			injuryInfo.Data.Clear();
			injuryInfo.Data = null;
		}
		m_InjuryEffAnimInfo.Remove(animName);
		EffAnimInfo itemInfo = m_ItemEffAnimInfo[animName];
		if (itemInfo != null && itemInfo.Length > 0)
		{
			itemInfo.Data.Clear();
			itemInfo.Data = null;
		}
		m_ItemEffAnimInfo.Remove(animName);
		EffAnimInfo voiceInfo = m_VoiceEffAnimInfo[animName];
		if (voiceInfo != null && voiceInfo.Length > 0)
		{
			voiceInfo.Data.Clear();
			voiceInfo.Data = null;
		}
		m_VoiceEffAnimInfo.Remove(animName);
	}

	/// <summary>
	/// The dictionary indexers throw KeyNotFoundException when animName was never added, so the
	/// tables must be loaded before a reset.
	/// </summary>
	private void effectAnimDataReset(string animName)
	{
		EffAnimInfo seInfo = m_SeEffAnimInfo[animName];
		if (seInfo != null && seInfo.Length > 0)
		{
			seInfo.KeyNum = 0;
			seInfo.LoopCnt = -1;
		}
		m_SeEffAnimInfo[animName] = seInfo;
		EffAnimInfo effectInfo = m_EffectEffAnimInfo[animName];
		if (effectInfo != null && effectInfo.Length > 0)
		{
			effectInfo.KeyNum = 0;
			effectInfo.LoopCnt = -1;
		}
		m_EffectEffAnimInfo[animName] = effectInfo;
		EffAnimInfo damageInfo = m_DamageEffAnimInfo[animName];
		if (damageInfo != null && damageInfo.Length > 0)
		{
			damageInfo.KeyNum = 0;
			damageInfo.LoopCnt = -1;
		}
		m_DamageEffAnimInfo[animName] = damageInfo;
		EffAnimInfo injuryInfo = m_InjuryEffAnimInfo[animName];
		if (injuryInfo != null && injuryInfo.Length > 0)
		{
			injuryInfo.KeyNum = 0;
			injuryInfo.LoopCnt = -1;
		}
		m_InjuryEffAnimInfo[animName] = injuryInfo;
		EffAnimInfo itemInfo = m_ItemEffAnimInfo[animName];
		if (itemInfo != null && itemInfo.Length > 0)
		{
			itemInfo.KeyNum = 0;
			itemInfo.LoopCnt = -1;
		}
		m_ItemEffAnimInfo[animName] = itemInfo;
		// Between the item and voice resets, every non-null item model and the performance item
		// model is hidden; any item shown again must come from a later ITEM_ON event.
		if (m_ItemRedPipeIsuModel != null)
		{
			m_ItemRedPipeIsuModel.SetActive(false);
		}
		if (m_ItemHandModel != null)
		{
			m_ItemHandModel.SetActive(false);
		}
		if (m_ItemHummerModel != null)
		{
			m_ItemHummerModel.SetActive(false);
		}
		if (m_ItemGuitarModel != null)
		{
			m_ItemGuitarModel.SetActive(false);
		}
		if (m_ItemGuitar2Model != null)
		{
			m_ItemGuitar2Model.SetActive(false);
		}
		if (m_ItemSilverPipeIsuModel != null)
		{
			m_ItemSilverPipeIsuModel.SetActive(false);
		}
		if (m_ItemOpenPipeIsuModel != null)
		{
			m_ItemOpenPipeIsuModel.SetActive(false);
		}
		if (m_PerfomanceItemModel != null)
		{
			m_PerfomanceItemModel.SetActive(false);
		}
		EffAnimInfo voiceInfo = m_VoiceEffAnimInfo[animName];
		if (voiceInfo != null && voiceInfo.Length > 0)
		{
			voiceInfo.KeyNum = 0;
			voiceInfo.LoopCnt = -1;
		}
		m_VoiceEffAnimInfo[animName] = voiceInfo;
	}

	/// <summary>
	/// The event updaters run first and the two hit-stop updaters last, so a hit stop started by an
	/// event this frame already gets its first update in the same frame.
	/// </summary>
	private void effectAnimationUpdate()
	{
		seEffAnimUpdate();
		effectEffAnimUpdate();
		itemEffAnimUpdate();
		voiceEffAnimUpdate();
		injuryEffAnimUpdate();
		update_HitStop_Damage();
		update_HitStop_Injury();
	}

	/// <summary>
	/// Runs only in the scene named Battle and does nothing while a damage hit stop is active; the
	/// frame argument is not read here.
	/// </summary>
	private void set_HitStop_Damage(float frame)
	{
		if (Application.loadedLevelName != "Battle")
		{
			return;
		}
		if (m_flg_HitStop)
		{
			return;
		}
		m_flg_HitStop = true;
		Time.timeScale = HIT_STOP_TIME_SCALE;
		// The start is stamped with realtimeSinceStartup because timeScale is slowed; scaled time
		// would make the hit stop last longer.
		m_HitStop_StartFrame = Time.realtimeSinceStartup;
		m_HitStop_WhiteAlpha = 1f;
		MonoSingleton<FadeScreen>.instance.SetColor(1f, 1f, 1f);
		MonoSingleton<FadeScreen>.instance.SetForceAlpha(1f);
		m_script_Battle.Set_ScreenEffect(false);
	}

	/// <summary>
	/// Runs once per frame while the flag is set. Timing uses real seconds, so frame rate affects
	/// only how quickly the fade shrinks.
	/// </summary>
	private void update_HitStop_Damage()
	{
		if (!m_flg_HitStop)
		{
			return;
		}
		if (Time.realtimeSinceStartup - m_HitStop_StartFrame > 0.04f)
		{
			// Past 0.04 s the white alpha shrinks by a fifth each call: 1, 0.8, 0.64, 0.512.
			m_HitStop_WhiteAlpha *= 0.8f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(m_HitStop_WhiteAlpha);
		}
		if (Time.realtimeSinceStartup - m_HitStop_StartFrame > HIT_STOP_FRAME)
		{
			m_flg_HitStop = false;
			// Ending sets timeScale to 1 and alpha to 0, which also cuts short an injury hit stop
			// running at the same time.
			Time.timeScale = 1f;
			m_HitStop_WhiteAlpha = 0f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(0f);
		}
	}

	/// <summary>
	/// Builds two labels with the same text: a black one at x 479.5, z 9, size 1.4 behind a white
	/// one at x 480, z 10, size 1.395, drawn together as a shadowed message. Both start hidden
	/// under the object named FNT on layer 26.
	/// </summary>
	private void Create_InjuryText()
	{
		string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WC_MESSAGE_GET_INJURY);
		// GameObject.Find returns null when no object named FNT is active, and the parent
		// assignments below would then throw.
		UnityEngine.GameObject fontRoot = UnityEngine.GameObject.Find("FNT");
		m_InjuryText2 = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 580f, text, null);
		m_InjuryText2.SetAnchor(TextAnchor.UpperCenter);
		m_InjuryText2.SetSize(1.4f);
		m_InjuryText2.SetVisible(false);
		m_InjuryText2.gameObject.layer = 26;
		m_InjuryText2.gameObject.transform.parent = fontRoot.transform;
		m_InjuryText2.SetPosition(new Vector3(479.5f, 580f, 9f));
		m_InjuryText2.SetColor(0f, 0f, 0f, 1f);
		m_InjuryText2.transform.localScale = Vector3.one;
		m_InjuryText = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 580f, text, null);
		m_InjuryText.SetAnchor(TextAnchor.UpperCenter);
		m_InjuryText.SetSize(1.395f);
		m_InjuryText.SetVisible(false);
		m_InjuryText.gameObject.layer = 26;
		m_InjuryText.gameObject.transform.parent = fontRoot.transform;
		m_InjuryText.SetPosition(new Vector3(480f, 580f, 10f));
		m_InjuryText.SetColor(1f, 1f, 1f, 1f);
		m_InjuryText.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Shows the injury message with a red flash only in the Battle scene, not while one is active,
	/// not online, and not for a partner. When Check_AttackChar is true, Get_PlayerDestroyInjury
	/// must also be true; otherwise GetHurtParts must not be -1.
	/// </summary>
	private void set_HitStop_Injury()
	{
		if (Application.loadedLevelName != "Battle")
		{
			return;
		}
		if (m_flg_HitStopInjury)
		{
			return;
		}
		if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE || m_script_Battle.m_flg_OnlineBattle)
		{
			return;
		}
		if (m_MemberType == BattleConst.eMemberType.PARTNER)
		{
			return;
		}
		if (m_script_Battle.Check_AttackChar())
		{
			if (!m_script_Battle.Get_PlayerDestroyInjury())
			{
				return;
			}
		}
		else if (GetHurtParts() == -1)
		{
			return;
		}
		string message = string.Empty;
		// Any category other than middle or large uses the small-injury name.
		switch ((BattleConst.eHurtCategory)GetHurtCategory())
		{
		case BattleConst.eHurtCategory.HURT_SMALL:
			message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WC_NAME_INJURY_SMALL);
			break;
		case BattleConst.eHurtCategory.HURT_MIDDLE:
			message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WC_NAME_INJURY_MIDDLE);
			break;
		case BattleConst.eHurtCategory.HURT_LARGE:
			message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WC_NAME_INJURY_LARGE);
			break;
		default:
			message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WC_NAME_INJURY_SMALL);
			break;
		}
		// The injury name found above is passed as the only argument to the post-injury text, and
		// the result replaces message.
		message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WC_TEXT_POST_GET_INJURY, new string[]
		{
			message
		});
		// Both labels are created together, so checking m_InjuryText2 alone decides whether to
		// create them.
		if (m_InjuryText2 == null)
		{
			Create_InjuryText();
		}
		m_InjuryText2.SetVisible(true);
		m_InjuryText2.SetText(message);
		TextMesh textMesh = m_InjuryText2.GetInstance().GetComponent<TextMesh>();
		// offsetZ of 1 on the black label and 0 on the white one keeps the shadow behind the front
		// text.
		textMesh.offsetZ = 1f;
		m_InjuryText.SetVisible(true);
		m_InjuryText.SetText(message);
		textMesh = m_InjuryText.GetInstance().GetComponent<TextMesh>();
		textMesh.offsetZ = 0f;
		m_flg_HitStopInjury = true;
		Time.timeScale = HIT_STOP_INJURY_TIME_SCALE;
		m_HitStop_StartFrameInjury = Time.realtimeSinceStartup;
		m_HitStop_Injury_WhiteAlpha = 1f;
		MonoSingleton<FadeScreen>.instance.SetColor(1f, 0f, 0f);
		MonoSingleton<FadeScreen>.instance.SetForceAlpha(1f);
		MonoSingleton<GameSeMan>.instance.BattleSkillPlay(GameSeMan.eBattleSkillNum.SE_BS_015);
	}

	/// <summary>
	/// Past 0.1 s the alpha shrinks by 5 percent each call, so after 60 calls it is about 0.046.
	/// After 2 real seconds the flag clears, timeScale returns to 1 and both labels are hidden.
	/// </summary>
	private void update_HitStop_Injury()
	{
		if (!m_flg_HitStopInjury)
		{
			return;
		}
		if (Time.realtimeSinceStartup - m_HitStop_StartFrameInjury > 0.1f)
		{
			m_HitStop_Injury_WhiteAlpha *= 0.95f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(m_HitStop_Injury_WhiteAlpha);
		}
		if (Time.realtimeSinceStartup - m_HitStop_StartFrameInjury > 2f)
		{
			m_flg_HitStopInjury = false;
			// This also ends any damage hit-stop slowdown still running, since both share
			// Time.timeScale and the FadeScreen.
			Time.timeScale = 1f;
			m_HitStop_Injury_WhiteAlpha = 0f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(0f);
			m_InjuryText.SetVisible(false);
			m_InjuryText2.SetVisible(false);
		}
	}
}
