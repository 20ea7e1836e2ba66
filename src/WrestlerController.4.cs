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
		if (m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
		{
			for (int i = 0; i < 5; i++)
			{
				if (m_Animations[i] != null)
				{
					flag |= m_Animations[i].IsPlaying(BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
				}
			}
			if (!flag)
			{
				m_TrainingPlayAnimNum = BattleConst.eTrainingAnim.NULL;
			}
		}
		return flag;
	}

	public float GetTrainingPlayTime()
	{
		if (m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
		{
			// Time and length are read from layer 2 only, and the named state must exist on it.
			return m_Animations[2][BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false)].time;
		}
		return -1f;
	}

	public float GetTrainingPlayLength()
	{
		if (m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
		{
			return m_Animations[2][BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false)].length;
		}
		return 0f;
	}

	public void AnimationStop()
	{
		for (int i = 0; i < 5; i++)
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

	/// <summary>
	/// Unlike AnimationStop this does not stop playback, and it also clears the performance number
	/// and skill loop count.
	/// </summary>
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
	/// Sets the speed on every state of every layer, including states that are not playing.
	/// </summary>
	public void SetAnimationPlaySpeed(float speed = 1f)
	{
		for (int i = 0; i < 5; i++)
		{
			if (m_Animations[i] != null)
			{
				UnityEngine.Animation animation = m_Animations[i];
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
		addEffAnimDataList(text, BattleConst.GetEffectAnimDataName((int)anim, act, BattleConst.eAnimationType.COMMON, false, false, false));
	}

	private void removeEffAnimDataCommon(BattleConst.eCommonAnim anim, BattleConst.eAction act)
	{
		removeEffAnimData(BattleConst.GetEffectAnimDataName((int)anim, act, BattleConst.eAnimationType.COMMON, false, false, false));
	}

	private void addEffAnimDataPerformance(BattleConst.ePerformanceAnim anim)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, true, false));
		// The table is read from the effect-data name but stored under the wrestler animation
		// name, the same key removeEffAnimDataPerformance uses.
		addEffAnimDataList(text, BattleConst.GetWrestlerAnimName((int)anim, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, false, false));
	}

	private void removeEffAnimDataPerformance(BattleConst.ePerformanceAnim anim)
	{
		removeEffAnimData(BattleConst.GetWrestlerAnimName((int)anim, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, false, false));
	}

	private void addSkillEffectAnimationData(int skillId, BattleConst.eAction act)
	{
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		UnityEngine.TextAsset textAsset = null;
		textAsset = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, false, true, false));
		addEffAnimDataList(textAsset, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, false, false, false));
		// Any skill with a fall type also loads the fall-variant skill table and the escape table.
		// Only GIVEUP adds the give-up table on top.
		if (data.FallType != BattleConst.eFallType.NULL)
		{
			UnityEngine.TextAsset text = null;
			UnityEngine.TextAsset text2 = null;
			text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, true, true, false));
			addEffAnimDataList(text, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, true, false, false));
			text2 = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.ESCAPE, false, true, false));
			addEffAnimDataList(text2, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.ESCAPE, false, false, false));
		}
		if (data.FallType == BattleConst.eFallType.GIVEUP)
		{
			UnityEngine.TextAsset text3 = null;
			text3 = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.GIVEUP, false, true, false));
			addEffAnimDataList(text3, BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.GIVEUP, false, false, false));
		}
	}

	private void removeEffectAnimDataSkill(int skillId, BattleConst.eAction act)
	{
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		// Keys here come from GetWrestlerAnimName, while addSkillEffectAnimationData stores them
		// under GetEffectAnimDataName. Removal only finds the entry when both names are equal for
		// the same arguments.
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

	private void addEffAnimDataGacha(BattleConst.eGachaAnim anim)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, m_GachaAction, BattleConst.eAnimationType.GACHA, false, true, false));
		addEffAnimDataList(text, BattleConst.GetEffectAnimDataName((int)anim, m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
	}

	private void removeEffAnimDataGacha(BattleConst.eGachaAnim anim)
	{
		removeEffAnimData(BattleConst.GetEffectAnimDataName((int)anim, m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
	}

	private void addEffAnimDataTraining(BattleConst.eTrainingAnim anim)
	{
		UnityEngine.TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(BattleConst.GetEffectAnimDataName((int)anim, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, true, false));
		addEffAnimDataList(text, BattleConst.GetEffectAnimDataName((int)anim, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
	}

	private void removeEffAnimDataTraining(BattleConst.eTrainingAnim anim)
	{
		removeEffAnimData(BattleConst.GetEffectAnimDataName((int)anim, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
	}

	private void addEffAnimDataList(UnityEngine.TextAsset text, string animName)
	{
		// The SE table is the guard for all six tables: once an animation name is present, the
		// whole row set is skipped, so loading the same animation twice keeps the first parse and
		// its playback position.
		if (m_SeEffAnimInfo.ContainsKey(animName))
		{
			return;
		}
		CsvToArray csvToArray = new CsvToArray(text);
		List<EffAnimData> list = new List<EffAnimData>();
		List<EffAnimData> list2 = new List<EffAnimData>();
		List<EffAnimData> list3 = new List<EffAnimData>();
		List<EffAnimData> list4 = new List<EffAnimData>();
		List<EffAnimData> list5 = new List<EffAnimData>();
		List<EffAnimData> list6 = new List<EffAnimData>();
		for (int i = 0; i < csvToArray.GetLineCount(); i++)
		{
			string[] array = csvToArray.GetArray(i);
			if (array[2] == "SE")
			{
				// An SE row whose id column is -1 is dropped, so it never appears in the SE list
				// and does not count toward its Length.
				if (int.Parse(array[3]) != -1)
				{
					list.Add(new EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.SE, int.Parse(array[3]), "NULL"));
				}
			}
			else if (array[2] == "EFF_ON")
			{
				list2.Add(new EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.EFFECT_ON, int.Parse(array[3]), array[4]));
			}
			else if (array[2] == "EFF_OFF")
			{
				list2.Add(new EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.EFFECT_OFF, int.Parse(array[3]), array[4]));
			}
			else if (array[2] == "S_EFF_ON")
			{
				// S_EFF rows share the effect list with EFF rows but their id is shifted by
				// SUPER_SKILL_EFFECT_ID, which keeps their keys apart from plain effect ids.
				int key = int.Parse(array[3]) + SUPER_SKILL_EFFECT_ID;
				list2.Add(new EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.EFFECT_ON, key, array[4]));
			}
			else if (array[2] == "S_EFF_OFF")
			{
				int key2 = int.Parse(array[3]) + SUPER_SKILL_EFFECT_ID;
				list2.Add(new EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.EFFECT_OFF, key2, array[4]));
			}
			else if (array[2] == "DAMAGE")
			{
				list3.Add(new EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.DAMAGE, 0, "NULL"));
				// Each DAMAGE row also schedules an INJURY event 0.1677 seconds later on the same
				// animation, so a damage row at 1.2 s yields an injury event at 1.3677 s. The
				// injury list is sorted separately and shares the key of this animation.
				list4.Add(new EffAnimData(float.Parse(array[1]) + 0.1677f, BattleConst.eEffectAnimType.INJURY, 0, "NULL"));
			}
			else if (array[2] == "ITEM_ON")
			{
				list5.Add(new EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.ITEM_ON, int.Parse(array[3]), array[4]));
			}
			else if (array[2] == "ITEM_OFF")
			{
				list5.Add(new EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.ITEM_OFF, int.Parse(array[3]), "NULL"));
			}
			else if (array[2] == "VOICE")
			{
				list6.Add(new EffAnimData(float.Parse(array[1]), BattleConst.eEffectAnimType.VOICE, int.Parse(array[3]), "NULL"));
			}
		}
		// The comparer scales seconds to milliseconds before truncating to int, so two events less
		// than 1 ms apart compare as equal and their relative order after the sort is not
		// guaranteed, since List.Sort is unstable. Example: 0.5004 and 0.5000 give (int)0.4, which
		// is 0.
		list.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		list2.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		list3.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		list4.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		list5.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		list6.Sort((EffAnimData data1, EffAnimData data2) => (int)(data1.Time * 1000f - data2.Time * 1000f));
		EffAnimInfo effAnimInfo = new EffAnimInfo();
		effAnimInfo.Length = list.Count;
		effAnimInfo.KeyNum = 0;
		effAnimInfo.LoopCnt = -1;
		effAnimInfo.Data = list;
		// All six dictionaries are filled under the same key in a fixed order. removeEffAnimData
		// and effectAnimDataReset rely on this, since they index the other five directly after
		// checking only the SE table.
		m_SeEffAnimInfo.Add(animName, effAnimInfo);
		EffAnimInfo effAnimInfo2 = new EffAnimInfo();
		effAnimInfo2.Length = list2.Count;
		effAnimInfo2.KeyNum = 0;
		effAnimInfo2.LoopCnt = -1;
		effAnimInfo2.Data = list2;
		m_EffectEffAnimInfo.Add(animName, effAnimInfo2);
		EffAnimInfo effAnimInfo3 = new EffAnimInfo();
		effAnimInfo3.Length = list3.Count;
		effAnimInfo3.KeyNum = 0;
		effAnimInfo3.LoopCnt = -1;
		effAnimInfo3.Data = list3;
		m_DamageEffAnimInfo.Add(animName, effAnimInfo3);
		EffAnimInfo effAnimInfo4 = new EffAnimInfo();
		effAnimInfo4.Length = list4.Count;
		effAnimInfo4.KeyNum = 0;
		effAnimInfo4.LoopCnt = -1;
		effAnimInfo4.Data = list4;
		m_InjuryEffAnimInfo.Add(animName, effAnimInfo4);
		EffAnimInfo effAnimInfo5 = new EffAnimInfo();
		effAnimInfo5.Length = list5.Count;
		effAnimInfo5.KeyNum = 0;
		effAnimInfo5.LoopCnt = -1;
		effAnimInfo5.Data = list5;
		m_ItemEffAnimInfo.Add(animName, effAnimInfo5);
		EffAnimInfo effAnimInfo6 = new EffAnimInfo();
		effAnimInfo6.Length = list6.Count;
		effAnimInfo6.KeyNum = 0;
		effAnimInfo6.LoopCnt = -1;
		effAnimInfo6.Data = list6;
		m_VoiceEffAnimInfo.Add(animName, effAnimInfo6);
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
		if (!m_SeEffAnimInfo.ContainsKey(animName))
		{
			return;
		}
		EffAnimInfo effAnimInfo = m_SeEffAnimInfo[animName];
		// Tables with Length 0 keep their empty list; only non-empty lists are cleared before the
		// entry is removed.
		if (effAnimInfo != null && effAnimInfo.Length > 0)
		{
			effAnimInfo.Data.Clear();
			effAnimInfo.Data = null;
		}
		m_SeEffAnimInfo.Remove(animName);
		EffAnimInfo effAnimInfo2 = m_EffectEffAnimInfo[animName];
		if (effAnimInfo2 != null && effAnimInfo2.Length > 0)
		{
			effAnimInfo2.Data.Clear();
			effAnimInfo2.Data = null;
		}
		m_EffectEffAnimInfo.Remove(animName);
		EffAnimInfo effAnimInfo3 = m_DamageEffAnimInfo[animName];
		if (effAnimInfo3 != null && effAnimInfo3.Length > 0)
		{
			effAnimInfo3.Data.Clear();
			effAnimInfo3.Data = null;
		}
		m_DamageEffAnimInfo.Remove(animName);
		EffAnimInfo effAnimInfo4 = m_InjuryEffAnimInfo[animName];
		if (effAnimInfo4 != null && effAnimInfo4.Length > 0)
		{
			effAnimInfo4.Data.Clear();
			effAnimInfo4.Data = null;
		}
		m_InjuryEffAnimInfo.Remove(animName);
		EffAnimInfo effAnimInfo5 = m_ItemEffAnimInfo[animName];
		if (effAnimInfo5 != null && effAnimInfo5.Length > 0)
		{
			effAnimInfo5.Data.Clear();
			effAnimInfo5.Data = null;
		}
		m_ItemEffAnimInfo.Remove(animName);
		EffAnimInfo effAnimInfo6 = m_VoiceEffAnimInfo[animName];
		if (effAnimInfo6 != null && effAnimInfo6.Length > 0)
		{
			effAnimInfo6.Data.Clear();
			effAnimInfo6.Data = null;
		}
		m_VoiceEffAnimInfo.Remove(animName);
	}

	/// <summary>
	/// Rewinds every table of one animation to its first key and clears the loop count, and hides
	/// all held item models, so a replay starts without a prop left over from the previous run. The
	/// name must already be loaded; unlike removal there is no presence check.
	/// </summary>
	private void effectAnimDataReset(string animName)
	{
		EffAnimInfo effAnimInfo = m_SeEffAnimInfo[animName];
		if (effAnimInfo != null && effAnimInfo.Length > 0)
		{
			effAnimInfo.KeyNum = 0;
			effAnimInfo.LoopCnt = -1;
		}
		m_SeEffAnimInfo[animName] = effAnimInfo;
		EffAnimInfo effAnimInfo2 = m_EffectEffAnimInfo[animName];
		if (effAnimInfo2 != null && effAnimInfo2.Length > 0)
		{
			effAnimInfo2.KeyNum = 0;
			effAnimInfo2.LoopCnt = -1;
		}
		m_EffectEffAnimInfo[animName] = effAnimInfo2;
		EffAnimInfo effAnimInfo3 = m_DamageEffAnimInfo[animName];
		if (effAnimInfo3 != null && effAnimInfo3.Length > 0)
		{
			effAnimInfo3.KeyNum = 0;
			effAnimInfo3.LoopCnt = -1;
		}
		m_DamageEffAnimInfo[animName] = effAnimInfo3;
		EffAnimInfo effAnimInfo4 = m_InjuryEffAnimInfo[animName];
		if (effAnimInfo4 != null && effAnimInfo4.Length > 0)
		{
			effAnimInfo4.KeyNum = 0;
			effAnimInfo4.LoopCnt = -1;
		}
		m_InjuryEffAnimInfo[animName] = effAnimInfo4;
		EffAnimInfo effAnimInfo5 = m_ItemEffAnimInfo[animName];
		if (effAnimInfo5 != null && effAnimInfo5.Length > 0)
		{
			effAnimInfo5.KeyNum = 0;
			effAnimInfo5.LoopCnt = -1;
		}
		m_ItemEffAnimInfo[animName] = effAnimInfo5;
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
		EffAnimInfo effAnimInfo6 = m_VoiceEffAnimInfo[animName];
		if (effAnimInfo6 != null && effAnimInfo6.Length > 0)
		{
			effAnimInfo6.KeyNum = 0;
			effAnimInfo6.LoopCnt = -1;
		}
		m_VoiceEffAnimInfo[animName] = effAnimInfo6;
	}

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
	/// Only runs in the Battle scene and never restarts a flash already running. Timing uses
	/// realtimeSinceStartup because timeScale is lowered and scaled time would stretch the flash.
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
		m_HitStop_StartFrame = Time.realtimeSinceStartup;
		m_HitStop_WhiteAlpha = 1f;
		MonoSingleton<FadeScreen>.instance.SetColor(1f, 1f, 1f);
		MonoSingleton<FadeScreen>.instance.SetForceAlpha(1f);
		m_script_Battle.Set_ScreenEffect(false);
	}

	private void update_HitStop_Damage()
	{
		if (!m_flg_HitStop)
		{
			return;
		}
		// After 0.04 s of real time the white alpha falls by 20% on each call, so it decays with
		// frame rate, not time. Example: 1, 0.8, 0.64.
		if (Time.realtimeSinceStartup - m_HitStop_StartFrame > 0.04f)
		{
			m_HitStop_WhiteAlpha *= 0.8f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(m_HitStop_WhiteAlpha);
		}
		// The end of the flash restores timeScale to 1 outright, which also overrides any other
		// slowdown active at that moment.
		if (Time.realtimeSinceStartup - m_HitStop_StartFrame > HIT_STOP_FRAME)
		{
			m_flg_HitStop = false;
			Time.timeScale = 1f;
			m_HitStop_WhiteAlpha = 0f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(0f);
		}
	}

	private void Create_InjuryText()
	{
		string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.WC_MESSAGE_GET_INJURY);
		UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("FNT");
		// The black copy sits one unit behind and is slightly larger at 1.4 against 1.395, which
		// gives the white text a dark outline.
		m_InjuryText2 = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 580f, text, null);
		m_InjuryText2.SetAnchor(TextAnchor.UpperCenter);
		m_InjuryText2.SetSize(1.4f);
		m_InjuryText2.SetVisible(false);
		m_InjuryText2.gameObject.layer = 26;
		m_InjuryText2.gameObject.transform.parent = gameObject.transform;
		m_InjuryText2.SetPosition(new Vector3(479.5f, 580f, 9f));
		m_InjuryText2.SetColor(0f, 0f, 0f, 1f);
		m_InjuryText2.transform.localScale = Vector3.one;
		m_InjuryText = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, 480f, 580f, text, null);
		m_InjuryText.SetAnchor(TextAnchor.UpperCenter);
		m_InjuryText.SetSize(1.395f);
		m_InjuryText.SetVisible(false);
		m_InjuryText.gameObject.layer = 26;
		m_InjuryText.gameObject.transform.parent = gameObject.transform;
		m_InjuryText.SetPosition(new Vector3(480f, 580f, 10f));
		m_InjuryText.SetColor(1f, 1f, 1f, 1f);
		m_InjuryText.transform.localScale = Vector3.one;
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
		if (m_InjuryText2 == null)
		{
			Create_InjuryText();
		}
		m_InjuryText2.SetVisible(true);
		m_InjuryText2.SetText(message);
		TextMesh component = m_InjuryText2.GetInstance().GetComponent<TextMesh>();
		component.offsetZ = 1f;
		m_InjuryText.SetVisible(true);
		m_InjuryText.SetText(message);
		component = m_InjuryText.GetInstance().GetComponent<TextMesh>();
		component.offsetZ = 0f;
		m_flg_HitStopInjury = true;
		Time.timeScale = HIT_STOP_INJURY_TIME_SCALE;
		m_HitStop_StartFrameInjury = Time.realtimeSinceStartup;
		m_HitStop_Injury_WhiteAlpha = 1f;
		MonoSingleton<FadeScreen>.instance.SetColor(1f, 0f, 0f);
		MonoSingleton<FadeScreen>.instance.SetForceAlpha(1f);
		MonoSingleton<GameSeMan>.instance.BattleSkillPlay(GameSeMan.eBattleSkillNum.SE_BS_015);
	}

	private void update_HitStop_Injury()
	{
		if (!m_flg_HitStopInjury)
		{
			return;
		}
		// After 0.1 s the red flash alpha drops by 5% per call. At 2 s of real time the text hides
		// and timeScale goes back to 1.
		if (Time.realtimeSinceStartup - m_HitStop_StartFrameInjury > 0.1f)
		{
			m_HitStop_Injury_WhiteAlpha *= 0.95f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(m_HitStop_Injury_WhiteAlpha);
		}
		if (Time.realtimeSinceStartup - m_HitStop_StartFrameInjury > 2f)
		{
			m_flg_HitStopInjury = false;
			Time.timeScale = 1f;
			m_HitStop_Injury_WhiteAlpha = 0f;
			MonoSingleton<FadeScreen>.instance.SetForceAlpha(0f);
			m_InjuryText.SetVisible(false);
			m_InjuryText2.SetVisible(false);
		}
	}
}
