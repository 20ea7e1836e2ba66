using System;
using System.Collections.Generic;
using UnityEngine;

public partial class WrestlerController : UnityEngine.MonoBehaviour
{
	public bool IsTraining()
	{
		// The result is true when the training state plays on any non-null layer. When none is
		// playing, the training number is reset, so later
		// time and length queries return -1 and 0.
		bool flag = false;
		if (this.m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
		{
			for (int i = 0; i < 5; i++)
			{
				if (this.m_Animations[i] != null)
				{
					flag |= this.m_Animations[i].IsPlaying(BattleConst.GetWrestlerAnimName((int)this.m_TrainingPlayAnimNum, this.m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
				}
			}
			if (!flag)
			{
				this.m_TrainingPlayAnimNum = BattleConst.eTrainingAnim.NULL;
			}
		}
		return flag;
	}

	public float GetTrainingPlayTime()
	{
		if (this.m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
		{
			// Time and length are read from layer 2 only, and the named state must exist on it.
			return this.m_Animations[2][BattleConst.GetWrestlerAnimName((int)this.m_TrainingPlayAnimNum, this.m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false)].time;
		}
		return -1f;
	}

	public float GetTrainingPlayLength()
	{
		if (this.m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
		{
			return this.m_Animations[2][BattleConst.GetWrestlerAnimName((int)this.m_TrainingPlayAnimNum, this.m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false)].length;
		}
		return 0f;
	}

	public void AnimationStop()
	{
		for (int i = 0; i < 5; i++)
		{
			if (this.m_Animations[i] != null)
			{
				this.m_Animations[i].Stop();
			}
		}
		this.m_CommonPlayAnimNum = BattleConst.eCommonAnim.NULL;
		this.m_SkillPlayAnimNum = -1;
		this.m_SkillLoopPlayAnimNum = -1;
		this.m_EscapePlayAnimNum = -1;
		this.m_GiveupPlayAnimNum = -1;
		this.m_GachaPlayAnimNum = BattleConst.eGachaAnim.NULL;
		this.m_TrainingPlayAnimNum = BattleConst.eTrainingAnim.NULL;
	}

	/// <summary>
	/// Unlike AnimationStop this does not stop playback, and it also clears the performance number
	/// and skill loop count.
	/// </summary>
	private void AnimationFlagClear()
	{
		this.m_CommonPlayAnimNum = BattleConst.eCommonAnim.NULL;
		this.m_SkillPlayAnimNum = -1;
		this.m_SkillLoopPlayAnimNum = -1;
		this.m_EscapePlayAnimNum = -1;
		this.m_GiveupPlayAnimNum = -1;
		this.m_GachaPlayAnimNum = BattleConst.eGachaAnim.NULL;
		this.m_TrainingPlayAnimNum = BattleConst.eTrainingAnim.NULL;
		this.m_PerfAnimNum = BattleConst.ePerformanceAnim.NULL;
		this.m_Skill_LoopCount = 0;
	}

	/// <summary>
	/// Sets the speed on every state of every layer, including states that are not playing.
	/// </summary>
	public void SetAnimationPlaySpeed(float speed = 1f)
	{
		for (int i = 0; i < 5; i++)
		{
			if (this.m_Animations[i] != null)
			{
				UnityEngine.Animation animation = this.m_Animations[i];
				foreach (AnimationState animationState in animation)
				{
					animationState.speed = speed;
				}
			}
		}
	}

	private void addEffAnimDataCommon(BattleConst.eCommonAnim anim, BattleConst.eAction act)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, act, BattleConst.eAnimationType.COMMON, false, true, false));
		this.addEffAnimDataList(text, BattleConst.GetEffectAnimDataName((int)anim, act, BattleConst.eAnimationType.COMMON, false, false, false));
	}

	private void removeEffAnimDataCommon(BattleConst.eCommonAnim anim, BattleConst.eAction act)
	{
		this.removeEffAnimData(BattleConst.GetEffectAnimDataName((int)anim, act, BattleConst.eAnimationType.COMMON, false, false, false));
	}

	private void addEffAnimDataPerformance(BattleConst.ePerformanceAnim anim)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, true, false));
		// The table is read from the effect-data name but stored under the wrestler animation
		// name, the same key removeEffAnimDataPerformance uses.
		this.addEffAnimDataList(text, BattleConst.GetWrestlerAnimName((int)anim, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, false, false));
	}

	private void removeEffAnimDataPerformance(BattleConst.ePerformanceAnim anim)
	{
		this.removeEffAnimData(BattleConst.GetWrestlerAnimName((int)anim, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, false, false));
	}

	private void addSkillEffectAnimationData(int skillId, BattleConst.eAction act)
	{
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		UnityEngine.TextAsset textAsset = null;
		textAsset = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, false, true, false));
		this.addEffAnimDataList(textAsset, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, false, false, false));
		// Any skill with a fall type also loads the fall-variant skill table and the escape table.
		// Only GIVEUP adds the give-up table on top.
		if (data.FallType != BattleConst.eFallType.NULL)
		{
			UnityEngine.TextAsset text = null;
			UnityEngine.TextAsset text2 = null;
			text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, true, true, false));
			this.addEffAnimDataList(text, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, true, false, false));
			text2 = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.ESCAPE, false, true, false));
			this.addEffAnimDataList(text2, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.ESCAPE, false, false, false));
		}
		if (data.FallType == BattleConst.eFallType.GIVEUP)
		{
			UnityEngine.TextAsset text3 = null;
			text3 = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.GIVEUP, false, true, false));
			this.addEffAnimDataList(text3, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.GIVEUP, false, false, false));
		}
	}

	private void removeEffectAnimDataSkill(int skillId, BattleConst.eAction act)
	{
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		// Keys here come from GetWrestlerAnimName, while addSkillEffectAnimationData stores them
		// under GetEffectAnimDataName. Removal only finds the entry when both names are equal for
		// the same arguments.
		this.removeEffAnimData(BattleConst.GetWrestlerAnimName(skillId, act, BattleConst.eAnimationType.SKILL, false, false, false));
		if (data.FallType != BattleConst.eFallType.NULL)
		{
			this.removeEffAnimData(BattleConst.GetWrestlerAnimName(skillId, act, BattleConst.eAnimationType.SKILL, true, false, false));
			this.removeEffAnimData(BattleConst.GetWrestlerAnimName(skillId, act, BattleConst.eAnimationType.ESCAPE, false, false, false));
		}
		if (data.FallType == BattleConst.eFallType.GIVEUP)
		{
			this.removeEffAnimData(BattleConst.GetWrestlerAnimName(skillId, act, BattleConst.eAnimationType.GIVEUP, false, false, false));
		}
	}

	private void addEffAnimDataGacha(BattleConst.eGachaAnim anim)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, this.m_GachaAction, BattleConst.eAnimationType.GACHA, false, true, false));
		this.addEffAnimDataList(text, BattleConst.GetEffectAnimDataName((int)anim, this.m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
	}

	private void removeEffAnimDataGacha(BattleConst.eGachaAnim anim)
	{
		this.removeEffAnimData(BattleConst.GetEffectAnimDataName((int)anim, this.m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
	}

	private void addEffAnimDataTraining(BattleConst.eTrainingAnim anim)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, this.m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, true, false));
		this.addEffAnimDataList(text, BattleConst.GetEffectAnimDataName((int)anim, this.m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
	}

	private void removeEffAnimDataTraining(BattleConst.eTrainingAnim anim)
	{
		this.removeEffAnimData(BattleConst.GetEffectAnimDataName((int)anim, this.m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
	}

	private void addEffAnimDataList(UnityEngine.TextAsset text, string animName)
	{
		// The SE table is the guard for all six tables: once an animation name is present, the
		// whole row set is skipped, so loading the same animation twice keeps the first parse and
		// its playback position.
		if (this.m_SeEffAnimInfo.ContainsKey(animName))
		{
			return;
		}
		CsvToArray csvToArray = new CsvToArray(text);
		List<WrestlerController.EffAnimData> list = new List<WrestlerController.EffAnimData>();
		List<WrestlerController.EffAnimData> list2 = new List<WrestlerController.EffAnimData>();
		List<WrestlerController.EffAnimData> list3 = new List<WrestlerController.EffAnimData>();
		List<WrestlerController.EffAnimData> list4 = new List<WrestlerController.EffAnimData>();
		List<WrestlerController.EffAnimData> list5 = new List<WrestlerController.EffAnimData>();
		List<WrestlerController.EffAnimData> list6 = new List<WrestlerController.EffAnimData>();
		for (int i = 0; i < csvToArray.GetLineCount(); i++)
		{
			string[] array = csvToArray.GetArray(i);
			if (array[2] == "SE")
			{
				// An SE row whose id column is -1 is dropped, so it never appears in the SE list
				// and does not count toward its Length.
				if (int.Parse(array[3]) != -1)
				{
					list.Add(new WrestlerController.EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.SE, int.Parse(array[3]), "NULL"));
				}
			}
			else if (array[2] == "EFF_ON")
			{
				list2.Add(new WrestlerController.EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.EFFECT_ON, int.Parse(array[3]), array[4]));
			}
			else if (array[2] == "EFF_OFF")
			{
				list2.Add(new WrestlerController.EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.EFFECT_OFF, int.Parse(array[3]), array[4]));
			}
			else if (array[2] == "S_EFF_ON")
			{
				// S_EFF rows share the effect list with EFF rows but their id is shifted by
				// SUPER_SKILL_EFFECT_ID, which keeps their keys apart from plain effect ids.
				int key = int.Parse(array[3]) + WrestlerController.SUPER_SKILL_EFFECT_ID;
				list2.Add(new WrestlerController.EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.EFFECT_ON, key, array[4]));
			}
			else if (array[2] == "S_EFF_OFF")
			{
				int key2 = int.Parse(array[3]) + WrestlerController.SUPER_SKILL_EFFECT_ID;
				list2.Add(new WrestlerController.EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.EFFECT_OFF, key2, array[4]));
			}
			else if (array[2] == "DAMAGE")
			{
				list3.Add(new WrestlerController.EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.DAMAGE, 0, "NULL"));
				// Each DAMAGE row also schedules an INJURY event 0.1677 seconds later on the same
				// animation, so a damage row at 1.2 s yields an injury event at 1.3677 s. The
				// injury list is sorted separately and shares the key of this animation.
				list4.Add(new WrestlerController.EffAnimData(float.Parse(array[1]) + 0.1677f, BattleConst.eEffectAnimType.INJURY, 0, "NULL"));
			}
			else if (array[2] == "ITEM_ON")
			{
				list5.Add(new WrestlerController.EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.ITEM_ON, int.Parse(array[3]), array[4]));
			}
			else if (array[2] == "ITEM_OFF")
			{
				list5.Add(new WrestlerController.EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.ITEM_OFF, int.Parse(array[3]), "NULL"));
			}
			else if (array[2] == "VOICE")
			{
				list6.Add(new WrestlerController.EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.VOICE, int.Parse(array[3]), "NULL"));
			}
		}
		// The comparer scales seconds to milliseconds before truncating to int, so two events less
		// than 1 ms apart compare as equal and their relative order after the sort is not
		// guaranteed, since List.Sort is unstable. Example: 0.5004 and 0.5000 give (int)0.4, which
		// is 0.
		list.Sort((WrestlerController.EffAnimData data1, WrestlerController.EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		list2.Sort((WrestlerController.EffAnimData data1, WrestlerController.EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		list3.Sort((WrestlerController.EffAnimData data1, WrestlerController.EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		list4.Sort((WrestlerController.EffAnimData data1, WrestlerController.EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		list5.Sort((WrestlerController.EffAnimData data1, WrestlerController.EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		list6.Sort((WrestlerController.EffAnimData data1, WrestlerController.EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		WrestlerController.EffAnimInfo effAnimInfo = new WrestlerController.EffAnimInfo();
		effAnimInfo.Length = list.Count;
		effAnimInfo.KeyNum = 0;
		effAnimInfo.LoopCnt = -1;
		effAnimInfo.Data = list;
		// All six dictionaries are filled under the same key in a fixed order. removeEffAnimData
		// and effectAnimDataReset rely on this, since they index the other five directly after
		// checking only the SE table.
		this.m_SeEffAnimInfo.Add(animName, effAnimInfo);
		WrestlerController.EffAnimInfo effAnimInfo2 = new WrestlerController.EffAnimInfo();
		effAnimInfo2.Length = list2.Count;
		effAnimInfo2.KeyNum = 0;
		effAnimInfo2.LoopCnt = -1;
		effAnimInfo2.Data = list2;
		this.m_EffectEffAnimInfo.Add(animName, effAnimInfo2);
		WrestlerController.EffAnimInfo effAnimInfo3 = new WrestlerController.EffAnimInfo();
		effAnimInfo3.Length = list3.Count;
		effAnimInfo3.KeyNum = 0;
		effAnimInfo3.LoopCnt = -1;
		effAnimInfo3.Data = list3;
		this.m_DamageEffAnimInfo.Add(animName, effAnimInfo3);
		WrestlerController.EffAnimInfo effAnimInfo4 = new WrestlerController.EffAnimInfo();
		effAnimInfo4.Length = list4.Count;
		effAnimInfo4.KeyNum = 0;
		effAnimInfo4.LoopCnt = -1;
		effAnimInfo4.Data = list4;
		this.m_InjuryEffAnimInfo.Add(animName, effAnimInfo4);
		WrestlerController.EffAnimInfo effAnimInfo5 = new WrestlerController.EffAnimInfo();
		effAnimInfo5.Length = list5.Count;
		effAnimInfo5.KeyNum = 0;
		effAnimInfo5.LoopCnt = -1;
		effAnimInfo5.Data = list5;
		this.m_ItemEffAnimInfo.Add(animName, effAnimInfo5);
		WrestlerController.EffAnimInfo effAnimInfo6 = new WrestlerController.EffAnimInfo();
		effAnimInfo6.Length = list6.Count;
		effAnimInfo6.KeyNum = 0;
		effAnimInfo6.LoopCnt = -1;
		effAnimInfo6.Data = list6;
		this.m_VoiceEffAnimInfo.Add(animName, effAnimInfo6);
	}

	/// <summary>
	/// Collects the ids of up to 8 ITEM_ON rows in file order; unused slots stay -1, and any rows
	/// past the eighth are ignored.
	/// </summary>
	private int[] getEffAnimItemDataList(UnityEngine.TextAsset text)
	{
		CsvToArray csvToArray = new CsvToArray(text);
		int lineCount = csvToArray.GetLineCount();
		int[] array = new int[8];
		int num = 0;
		for (int i = 0; i < 8; i++)
		{
			array[i] = -1;
		}
		for (int j = 0; j < lineCount; j++)
		{
			string[] array2 = csvToArray.GetArray(j);
			if (array2[2] == "ITEM_ON")
			{
				if (num < 8)
				{
					array[num] = int.Parse(array2[3]);
					num++;
				}
			}
		}
		return array;
	}

	/// <summary>
	/// Returns quietly when the name was never loaded. The other five lookups use the indexer, so
	/// they need the same name to have been added by addEffAnimDataList.
	/// </summary>
	private void removeEffAnimData(string animName)
	{
		if (!this.m_SeEffAnimInfo.ContainsKey(animName))
		{
			return;
		}
		WrestlerController.EffAnimInfo effAnimInfo = this.m_SeEffAnimInfo[animName];
		// Tables with Length 0 keep their empty list; only non-empty lists are cleared before the
		// entry is removed.
		if (effAnimInfo != null && effAnimInfo.Length > 0)
		{
			effAnimInfo.Data.Clear();
			effAnimInfo.Data = null;
		}
		this.m_SeEffAnimInfo.Remove(animName);
		WrestlerController.EffAnimInfo effAnimInfo2 = this.m_EffectEffAnimInfo[animName];
		if (effAnimInfo2 != null && effAnimInfo2.Length > 0)
		{
			effAnimInfo2.Data.Clear();
			effAnimInfo2.Data = null;
		}
		this.m_EffectEffAnimInfo.Remove(animName);
		WrestlerController.EffAnimInfo effAnimInfo3 = this.m_DamageEffAnimInfo[animName];
		if (effAnimInfo3 != null && effAnimInfo3.Length > 0)
		{
			effAnimInfo3.Data.Clear();
			effAnimInfo3.Data = null;
		}
		this.m_DamageEffAnimInfo.Remove(animName);
		WrestlerController.EffAnimInfo effAnimInfo4 = this.m_InjuryEffAnimInfo[animName];
		if (effAnimInfo4 != null && effAnimInfo4.Length > 0)
		{
			effAnimInfo4.Data.Clear();
			effAnimInfo4.Data = null;
		}
		this.m_InjuryEffAnimInfo.Remove(animName);
		WrestlerController.EffAnimInfo effAnimInfo5 = this.m_ItemEffAnimInfo[animName];
		if (effAnimInfo5 != null && effAnimInfo5.Length > 0)
		{
			effAnimInfo5.Data.Clear();
			effAnimInfo5.Data = null;
		}
		this.m_ItemEffAnimInfo.Remove(animName);
		WrestlerController.EffAnimInfo effAnimInfo6 = this.m_VoiceEffAnimInfo[animName];
		if (effAnimInfo6 != null && effAnimInfo6.Length > 0)
		{
			effAnimInfo6.Data.Clear();
			effAnimInfo6.Data = null;
		}
		this.m_VoiceEffAnimInfo.Remove(animName);
	}

	/// <summary>
	/// Rewinds every table of one animation to its first key and clears the loop count, and hides
	/// all held item models, so a replay starts without a prop left over from the previous run. The
	/// name must already be loaded; unlike removal there is no presence check.
	/// </summary>
	private void effectAnimDataReset(string animName)
	{
		WrestlerController.EffAnimInfo effAnimInfo = this.m_SeEffAnimInfo[animName];
		if (effAnimInfo != null && effAnimInfo.Length > 0)
		{
			effAnimInfo.KeyNum = 0;
			effAnimInfo.LoopCnt = -1;
		}
		this.m_SeEffAnimInfo[animName] = effAnimInfo;
		WrestlerController.EffAnimInfo effAnimInfo2 = this.m_EffectEffAnimInfo[animName];
		if (effAnimInfo2 != null && effAnimInfo2.Length > 0)
		{
			effAnimInfo2.KeyNum = 0;
			effAnimInfo2.LoopCnt = -1;
		}
		this.m_EffectEffAnimInfo[animName] = effAnimInfo2;
		WrestlerController.EffAnimInfo effAnimInfo3 = this.m_DamageEffAnimInfo[animName];
		if (effAnimInfo3 != null && effAnimInfo3.Length > 0)
		{
			effAnimInfo3.KeyNum = 0;
			effAnimInfo3.LoopCnt = -1;
		}
		this.m_DamageEffAnimInfo[animName] = effAnimInfo3;
		WrestlerController.EffAnimInfo effAnimInfo4 = this.m_InjuryEffAnimInfo[animName];
		if (effAnimInfo4 != null && effAnimInfo4.Length > 0)
		{
			effAnimInfo4.KeyNum = 0;
			effAnimInfo4.LoopCnt = -1;
		}
		this.m_InjuryEffAnimInfo[animName] = effAnimInfo4;
		WrestlerController.EffAnimInfo effAnimInfo5 = this.m_ItemEffAnimInfo[animName];
		if (effAnimInfo5 != null && effAnimInfo5.Length > 0)
		{
			effAnimInfo5.KeyNum = 0;
			effAnimInfo5.LoopCnt = -1;
		}
		this.m_ItemEffAnimInfo[animName] = effAnimInfo5;
		if (this.m_ItemRedPipeIsuModel != null)
		{
			this.m_ItemRedPipeIsuModel.SetActive(false);
		}
		if (this.m_ItemHandModel != null)
		{
			this.m_ItemHandModel.SetActive(false);
		}
		if (this.m_ItemHummerModel != null)
		{
			this.m_ItemHummerModel.SetActive(false);
		}
		if (this.m_ItemGuitarModel != null)
		{
			this.m_ItemGuitarModel.SetActive(false);
		}
		if (this.m_ItemGuitar2Model != null)
		{
			this.m_ItemGuitar2Model.SetActive(false);
		}
		if (this.m_ItemSilverPipeIsuModel != null)
		{
			this.m_ItemSilverPipeIsuModel.SetActive(false);
		}
		if (this.m_ItemOpenPipeIsuModel != null)
		{
			this.m_ItemOpenPipeIsuModel.SetActive(false);
		}
		if (this.m_PerfomanceItemModel != null)
		{
			this.m_PerfomanceItemModel.SetActive(false);
		}
		WrestlerController.EffAnimInfo effAnimInfo6 = this.m_VoiceEffAnimInfo[animName];
		if (effAnimInfo6 != null && effAnimInfo6.Length > 0)
		{
			effAnimInfo6.KeyNum = 0;
			effAnimInfo6.LoopCnt = -1;
		}
		this.m_VoiceEffAnimInfo[animName] = effAnimInfo6;
	}

	private void effectAnimationUpdate()
	{
		this.seEffAnimUpdate();
		this.effectEffAnimUpdate();
		this.itemEffAnimUpdate();
		this.voiceEffAnimUpdate();
		this.injuryEffAnimUpdate();
		this.update_HitStop_Damage();
		this.update_HitStop_Injury();
	}

	/// <summary>
	/// Only runs in the Battle scene and never restarts a flash already running. Timing uses
	/// realtimeSinceStartup because timeScale is lowered and scaled time would stretch the flash.
	/// </summary>
	private void set_HitStop_Damage(float frame)
	{
		if (Application.loadedLevelName != "Battle")
		{
			return;
		}
		if (this.m_flg_HitStop)
		{
			return;
		}
		this.m_flg_HitStop = true;
		Time.timeScale = WrestlerController.HIT_STOP_TIME_SCALE;
		this.m_HitStop_StartFrame = Time.realtimeSinceStartup;
		this.m_HitStop_WhiteAlpha = 1f;
		MonoSingleton<FadeScreen>.instance.SetColor(1f, 1f, 1f);
		MonoSingleton<FadeScreen>.instance.SetForceAlpha(1f);
		this.m_script_Battle.Set_ScreenEffect(false);
	}

	private void update_HitStop_Damage()
	{
		if (!this.m_flg_HitStop)
		{
			return;
		}
		// After 0.04 s of real time the white alpha falls by 20% on each call, so it decays with
		// frame rate, not time. Example: 1, 0.8, 0.64.
		if (Time.realtimeSinceStartup - this.m_HitStop_StartFrame > 0.04f)
		{
			this.m_HitStop_WhiteAlpha *= 0.8f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(this.m_HitStop_WhiteAlpha);
		}
		// The end of the flash restores timeScale to 1 outright, which also overrides any other
		// slowdown active at that moment.
		if (Time.realtimeSinceStartup - this.m_HitStop_StartFrame > WrestlerController.HIT_STOP_FRAME)
		{
			this.m_flg_HitStop = false;
			Time.timeScale = 1f;
			this.m_HitStop_WhiteAlpha = 0f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(0f);
		}
	}

	private void Create_InjuryText()
	{
		string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WC_MESSAGE_GET_INJURY);
		UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("FNT");
		// The black copy sits one unit behind and is slightly larger at 1.4 against 1.395, which
		// gives the white text a dark outline.
		this.m_InjuryText2 = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 580f, text, null);
		this.m_InjuryText2.SetAnchor(TextAnchor.UpperCenter);
		this.m_InjuryText2.SetSize(1.4f);
		this.m_InjuryText2.SetVisible(false);
		this.m_InjuryText2.gameObject.layer = 26;
		this.m_InjuryText2.gameObject.transform.parent = gameObject.transform;
		this.m_InjuryText2.SetPosition(new Vector3(479.5f, 580f, 9f));
		this.m_InjuryText2.SetColor(0f, 0f, 0f, 1f);
		this.m_InjuryText2.transform.localScale = Vector3.one;
		this.m_InjuryText = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 580f, text, null);
		this.m_InjuryText.SetAnchor(TextAnchor.UpperCenter);
		this.m_InjuryText.SetSize(1.395f);
		this.m_InjuryText.SetVisible(false);
		this.m_InjuryText.gameObject.layer = 26;
		this.m_InjuryText.gameObject.transform.parent = gameObject.transform;
		this.m_InjuryText.SetPosition(new Vector3(480f, 580f, 10f));
		this.m_InjuryText.SetColor(1f, 1f, 1f, 1f);
		this.m_InjuryText.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Skipped in online fights, for partners, and when no injury applies. That is decided by the
	/// battle script when this character is attacking, and otherwise by a valid hurt part.
	/// </summary>
	private void set_HitStop_Injury()
	{
		if (Application.loadedLevelName != "Battle")
		{
			return;
		}
		if (this.m_flg_HitStopInjury)
		{
			return;
		}
		if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE || this.m_script_Battle.m_flg_OnlineBattle)
		{
			return;
		}
		if (this.m_MemberType == BattleConst.eMemberType.PARTNER)
		{
			return;
		}
		if (this.m_script_Battle.Check_AttackChar())
		{
			if (!this.m_script_Battle.Get_PlayerDestroyInjury())
			{
				return;
			}
		}
		else if (this.GetHurtParts() == -1)
		{
			return;
		}
		string message = string.Empty;
		switch ((BattleConst.eHurtCategory)this.GetHurtCategory())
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
		// Unknown categories fall back to the small-injury name.
		default:
			message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WC_NAME_INJURY_SMALL);
			break;
		}
		message = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WC_TEXT_POST_GET_INJURY, new string[]
		{
			message
		});
		// Both text objects are created together on first use, so checking one covers both.
		if (this.m_InjuryText2 == null)
		{
			this.Create_InjuryText();
		}
		this.m_InjuryText2.SetVisible(true);
		this.m_InjuryText2.SetText(message);
		TextMesh component = this.m_InjuryText2.GetInstance().GetComponent<TextMesh>();
		component.offsetZ = 1f;
		this.m_InjuryText.SetVisible(true);
		this.m_InjuryText.SetText(message);
		component = this.m_InjuryText.GetInstance().GetComponent<TextMesh>();
		component.offsetZ = 0f;
		this.m_flg_HitStopInjury = true;
		Time.timeScale = WrestlerController.HIT_STOP_INJURY_TIME_SCALE;
		this.m_HitStop_StartFrameInjury = Time.realtimeSinceStartup;
		this.m_HitStop_Injury_WhiteAlpha = 1f;
		MonoSingleton<FadeScreen>.instance.SetColor(1f, 0f, 0f);
		MonoSingleton<FadeScreen>.instance.SetForceAlpha(1f);
		MonoSingleton<GameSeMan>.instance.BattleSkillPlay(GameSeMan.eBattleSkillNum.SE_BS_015);
	}

	private void update_HitStop_Injury()
	{
		if (!this.m_flg_HitStopInjury)
		{
			return;
		}
		// After 0.1 s the red flash alpha drops by 5% per call. At 2 s of real time the text hides
		// and timeScale goes back to 1.
		if (Time.realtimeSinceStartup - this.m_HitStop_StartFrameInjury > 0.1f)
		{
			this.m_HitStop_Injury_WhiteAlpha *= 0.95f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(this.m_HitStop_Injury_WhiteAlpha);
		}
		if (Time.realtimeSinceStartup - this.m_HitStop_StartFrameInjury > 2f)
		{
			this.m_flg_HitStopInjury = false;
			Time.timeScale = 1f;
			this.m_HitStop_Injury_WhiteAlpha = 0f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(0f);
			this.m_InjuryText.SetVisible(false);
			this.m_InjuryText2.SetVisible(false);
		}
	}
}
