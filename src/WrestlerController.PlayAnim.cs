/*
 * Registers, plays and polls the wrestler's motion clips on the five Animation slots in
 * m_Animations, for performance, skill (main, loop, escape and give-up phases), gacha and training
 * motions. Each Set/Add method loads a clip by a name built with the fifth flag true, adds it to
 * every non-null slot under the name built with that flag false, and registers matching face/hand
 * and effect data; the paired Remove method rebuilds the same keys to drop them. Each Play method
 * clears the animation flags, stores the id being played, plays the key on every slot and restarts
 * face/hand and effect data from the start. The Is methods poll playback and reset the stored id
 * to its idle value once it stops, and the time/length getters read slot 2 only, returning -1 or 0
 * when idle.
 */
using UnityEngine;

public partial class WrestlerController : MonoBehaviour {

	/// <summary>
	/// Only m_PerfAnimId is set here, so nothing plays until PerformancePlay copies it into
	/// m_PerfAnimNum; calling this again with another id adds another clip without removing the
	/// earlier one.
	/// </summary>
	public void SetPerformance(BattleConst.ePerformanceAnim anim) {

		m_PerfAnimId = anim;
		// The load name and the registration key differ only in the fifth flag (true here, false
		// in AddClip); Play, IsPlaying and RemoveClip must all use the false form or the clip is
		// not found.
		var clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(
			BattleConst.GetWrestlerAnimName(
			(int)m_PerfAnimId,
			BattleConst.eAction.NULL,
			BattleConst.eAnimationType.PERFORMANCE,
			false, true, false));

		// The same clip object goes to each slot, and null slots are skipped; each Animation then
		// keeps its own state under the key.
		for (int i = 0; i < 5; ++i) {

			if (m_Animations[i] != null) {
				m_Animations[i].AddClip(clip, BattleConst.GetWrestlerAnimName(
					(int)m_PerfAnimId,
					BattleConst.eAction.NULL,
					BattleConst.eAnimationType.PERFORMANCE,
					false, false, false));
			}
		}
		// PERFORMANCE_040 is the one performance with a hand prop: it is spawned, parented to node
		// "r_item", moved to the local origin with a 90° X rotation and left inactive.
		if (anim == BattleConst.ePerformanceAnim.PERFORMANCE_040) {
			m_PerfomanceItemModel = GameObject.Instantiate(MonoSingleton<GameDataMan>.instance.LoadModel("Weapon/acce_hand_dvd_right"), Vector3.zero, Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f)));
			m_PerfomanceItemModel.transform.parent = GetNode("r_item");
			m_PerfomanceItemModel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			m_PerfomanceItemModel.transform.localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
			m_PerfomanceItemModel.SetActive(false);
		}
		// Face/hand and effect data are registered for the same performance; RemovePerformance
		// removes both again.
		addFaceHandPerformanceAnimData(anim);
		addEffAnimDataPerformance(anim);
	}

	/// <summary>
	/// Keys are built from the passed anim rather than m_PerfAnimId, so the caller must pass the
	/// value given to SetPerformance; the final reset of m_PerfAnimNum makes IsPerformance report
	/// false, while GetPerformance still returns the old id.
	/// </summary>
	public void RemovePerformance(BattleConst.ePerformanceAnim anim) {

		for (int i = 0; i < 5; ++i) {

			if (m_Animations[i] != null) {
				m_Animations[i].RemoveClip(BattleConst.GetWrestlerAnimName(
					(int)anim, 
					BattleConst.eAction.NULL, 
					BattleConst.eAnimationType.PERFORMANCE, 
					false, false, false));
			}
		}

		// Only PERFORMANCE_040 created a prop, so only that case destroys it.
		if (anim == BattleConst.ePerformanceAnim.PERFORMANCE_040) {
			if (m_PerfomanceItemModel != null) {
				Destroy(m_PerfomanceItemModel);
			}
		}
		removeFaceHandPerformanceAnimData(anim);
		removeEffAnimDataPerformance(anim);
		m_PerfAnimNum = BattleConst.ePerformanceAnim.NULL;
	}

	/// <summary>
	/// m_PerfAnimNum, not m_PerfAnimId, is what IsPerformance and the time getters read, so this
	/// copy is what starts tracking; without a prior SetPerformance the key is built from whatever
	/// id was stored last.
	/// </summary>
	public void PerformancePlay() {
		//アニメーションフラグ初期化
		AnimationFlagClear();
		m_PerfAnimNum = m_PerfAnimId;
		//Animation実行
		for (int i = 0; i < 5; ++i) {
			if (m_Animations[i] != null) {
				m_Animations[i].Play(BattleConst.GetWrestlerAnimName(
					(int)m_PerfAnimNum,
					BattleConst.eAction.NULL,
					BattleConst.eAnimationType.PERFORMANCE,
					false, false, false));
			}
		}

		//表情、ハンドアニメーション再生開始
		faceHandAnimationReset(BattleConst.GetWrestlerAnimName(
			(int)m_PerfAnimNum,
			BattleConst.eAction.NULL,
			BattleConst.eAnimationType.PERFORMANCE,
			false, false, false));

		//エフェクトアニメーションデータ再生開始
		effectAnimDataReset(BattleConst.GetWrestlerAnimName(
			(int)m_PerfAnimNum,
			BattleConst.eAction.NULL,
			BattleConst.eAnimationType.PERFORMANCE,
			false, false, false));
	}

	/// <summary>
	/// Only slot 2 is checked; a false result also resets m_PerfAnimNum to NULL, so polling doubles
	/// as cleanup and afterwards the time getter returns -1 and the length getter 0.
	/// </summary>
	public bool IsPerformance() {

		bool isPlay = false;
		if (m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL) {
			isPlay = m_Animations[2].IsPlaying(BattleConst.GetWrestlerAnimName(
				(int)m_PerfAnimNum,
				BattleConst.eAction.NULL,
				BattleConst.eAnimationType.PERFORMANCE,
				false, false, false));
		}
		if (!isPlay) {
			m_PerfAnimNum = BattleConst.ePerformanceAnim.NULL;
		}

		return isPlay;
	}

	/// <summary>
	/// Playback time of the tracked performance on slot 2, or -1 when no performance is tracked,
	/// while the length getter returns 0 in that case.
	/// </summary>
	public float GetPerformancePlayTime()
	{
		if (m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL) {
			string animeName = BattleConst.GetWrestlerAnimName(
				(int)m_PerfAnimNum, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, false, false);
			return m_Animations[2][animeName].time;
		}
		return -1.0f;
	}
	public float GetPerformancePlayLength()
	{
		if (m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL) {
			string animeName = BattleConst.GetWrestlerAnimName(
				(int)m_PerfAnimNum, BattleConst.eAction.NULL, BattleConst.eAnimationType.PERFORMANCE, false, false, false);
			return m_Animations[2][animeName].length;
		}
		return 0.0f;
	}

	/// <summary>
	/// Returns the id from SetPerformance; neither IsPerformance nor RemovePerformance clears it,
	/// so it can name a performance that is no longer playing.
	/// </summary>
	public BattleConst.ePerformanceAnim GetPerformance() {
		return m_PerfAnimId;
	}

	/// <summary>
	/// Up to four clips are registered, chosen by FallType: the main clip always, loop and escape
	/// when FallType is not NONE, and give-up only for GIVEUP; e.g. GIVEUP gives four keys, NONE
	/// one. Each phase passes its own rope flag from SkillInfoData as the sixth argument, so every
	/// later call must read the same flag to rebuild the key.
	/// </summary>
	public void AddSkillAnimation(int skillId, BattleConst.eAction act) {

		AnimationClip skillPlayClip = null;
		AnimationClip skillLoopPlayClip = null;
		AnimationClip escapePlayClip = null;
		AnimationClip giveupPlayClip = null;

		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		bool isRope = data.IsPlayRopeAnim();
		bool isRopeLoop = data.IsPlayRopeAnimLoop();
		bool isRopeEscape = data.IsPlayRopeAnimEscape();
		bool isRopeGiveup = data.IsPlayRopeAnimGiveup();

		//必ず存在
		skillPlayClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(BattleConst.GetWrestlerAnimName(
			skillId, act, BattleConst.eAnimationType.SKILL, false, true, isRope));
		// Clips for excluded phases stay null, and the same FallType tests in the slot loop keep
		// them from being added.
		if (data.FallType != BattleConst.eFallType.NONE) {
			skillLoopPlayClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(BattleConst.GetWrestlerAnimName(
				skillId, act, BattleConst.eAnimationType.SKILL, true, true, isRopeLoop));
			escapePlayClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(BattleConst.GetWrestlerAnimName(
				skillId, act, BattleConst.eAnimationType.ESCAPE, false, true, isRopeEscape));
		}
		if (data.FallType == BattleConst.eFallType.GIVEUP) {
			giveupPlayClip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(BattleConst.GetWrestlerAnimName(
				skillId, act, BattleConst.eAnimationType.GIVEUP, false, true, isRopeGiveup));
		}

		for (int i = 0; i < 5; ++i) {
			if (m_Animations[i] != null) {
				m_Animations[i].AddClip(skillPlayClip, BattleConst.GetWrestlerAnimName(
					skillId, act, BattleConst.eAnimationType.SKILL, false, false, isRope));
				if (data.FallType != BattleConst.eFallType.NONE) {
					m_Animations[i].AddClip(skillLoopPlayClip, BattleConst.GetWrestlerAnimName(
						skillId, act, BattleConst.eAnimationType.SKILL, true, false, isRopeLoop));
					m_Animations[i].AddClip(escapePlayClip, BattleConst.GetWrestlerAnimName(
						skillId, act, BattleConst.eAnimationType.ESCAPE, false, false, isRopeEscape));
				}
				if (data.FallType == BattleConst.eFallType.GIVEUP) {
					m_Animations[i].AddClip(giveupPlayClip, BattleConst.GetWrestlerAnimName(
						skillId, act, BattleConst.eAnimationType.GIVEUP, false, false, isRopeGiveup));
				}
			}
		}

		//アイテム切り替えのデータ取得
		int[] itemDataList = null;
		// The skill's effect text lists the props it uses; up to eight entries are read and a
		// negative one ends the list, so a list beginning {a, b, -1} handles two items.
		TextAsset text = MonoSingleton<GameDataMan>.instance.LoadTextAsset(
			BattleConst.GetEffectAnimDataName(skillId, act, BattleConst.eAnimationType.SKILL, false, true, false));
		itemDataList = getEffAnimItemDataList(text);

		for (int i = 0; i < 8; ++i) {

			if (itemDataList[i] < 0) {
				break;
			}

			//指定のアイテム
			switch (itemDataList[i]) {
				case (int)BattleConst.eUseItemType.TYPE_REDPIPEISU:
					{
						if (m_ItemRedPipeIsuModel == null) {
							m_ItemRedPipeIsuModel = GameObject.Instantiate(MonoSingleton<GameDataMan>.instance.LoadModel(
								"Weapon/hand_redpipeisu_right"), Vector3.zero,
								Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f)));
						}
						m_ItemRedPipeIsuModel.SetActive(false);
					}
					break;
				case (int)BattleConst.eUseItemType.TYPE_HAND:
					{
						if (m_ItemHandModel == null) {
							m_ItemHandModel = GameObject.Instantiate(MonoSingleton<GameDataMan>.instance.LoadModel(
								"Weapon/acce_hand_iffh_right"), Vector3.zero,
								Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f)));

						}
						m_ItemHandModel.SetActive(false);
					}
					break;
				// Chair, fight and kneepad types create no model in this method.
				case (int)BattleConst.eUseItemType.TYPE_CHAIR:
					{

					}
					break;
				case (int)BattleConst.eUseItemType.TYPE_FIGHT:
					{

					}
					break;
				case (int)BattleConst.eUseItemType.TYPE_GUITAR:
					{
						if (m_ItemGuitarModel == null) {
							m_ItemGuitarModel = GameObject.Instantiate(MonoSingleton<GameDataMan>.instance.LoadModel(
								"Weapon/acce_guitar"), Vector3.zero,
								Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f)));
						}
						m_ItemGuitarModel.SetActive(false);
					}
					break;
				case (int)BattleConst.eUseItemType.TYPE_GUITAR2:
					{
						if (m_ItemGuitar2Model == null) {
							m_ItemGuitar2Model = GameObject.Instantiate(MonoSingleton<GameDataMan>.instance.LoadModel(
								"Weapon/acce_guitar_02"), Vector3.zero,
								Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f)));
						}
						m_ItemGuitar2Model.SetActive(false);
					}
					break;
				case (int)BattleConst.eUseItemType.TYPE_HUMMER:
					{
						if (m_ItemHummerModel == null) {
							m_ItemHummerModel = GameObject.Instantiate(MonoSingleton<GameDataMan>.instance.LoadModel(
								"Weapon/acce_hummer"), Vector3.zero,
								Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f)));
						}
						m_ItemHummerModel.SetActive(false);
					}
					break;
				// The silver pipe reuses the red pipe model and sets "_MainTex" to
				// "Textures/pipeisu2", only on first creation; Renderer.material gives this
				// instance its own material copy, so the red pipe model keeps its texture.
				case (int)BattleConst.eUseItemType.TYPE_SILVERPIPEISU:
					{
						if (m_ItemSilverPipeIsuModel == null) {
							m_ItemSilverPipeIsuModel = GameObject.Instantiate(MonoSingleton<GameDataMan>.instance.LoadModel(
								"Weapon/hand_redpipeisu_right"), Vector3.zero,
								Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f)));

							MeshRenderer meshes = m_ItemSilverPipeIsuModel.GetComponent<MeshRenderer>();
							if (meshes != null) {
								if (meshes.material != null) {
									Texture tex = MonoSingleton<GameDataMan>.instance.LoadModelTexture("Textures/pipeisu2");
									meshes.material.SetTexture("_MainTex", tex);
								}
							}
						}
						m_ItemSilverPipeIsuModel.SetActive(false);
					}
					break;
				case (int)BattleConst.eUseItemType.TYPE_KNEEPAD:
					{
						//今のところ炭素繊維の差し替えのみである為、
						//モデル追加処理は使わない
						//モデル自体がそのものの物を読み込む
					}
					break;
				// The open pipe is spawned with no rotation, unlike the -90° X rotation of the
				// other props.
				case (int)BattleConst.eUseItemType.TYPE_OPENPIPEISU:
					{
						if (m_ItemOpenPipeIsuModel == null) {
							m_ItemOpenPipeIsuModel = GameObject.Instantiate(MonoSingleton<GameDataMan>.instance.LoadModel(
								"Weapon/wpn_pipeisuopen"), Vector3.zero,
								Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f)));
						}
						m_ItemOpenPipeIsuModel.SetActive(false);
					}
					break;
			}
		}
		//表情、ハンドアニメーションデータを追加
		addFaceHandSkillAnimData(skillId, act);
		//エフェクト関係のアニメーションデータを追加
		addSkillEffectAnimationData(skillId, act);
	}

	/// <summary>
	/// Rebuilds the keys of AddSkillAnimation from the current SkillInfoData, so removal only
	/// matches if the skill's FallType and rope flags are unchanged; prop models created there are
	/// kept.
	/// </summary>
	public void RemoveSkillAnimation(int skillId, BattleConst.eAction act) {

		for (int i = 0; i < 5; ++i) {
			if (m_Animations[i] != null) {

				// Skill data is fetched again for each non-null slot; each fetch yields the same
				// flags for the keys.
				SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
				bool isRope = data.IsPlayRopeAnim();
				bool isRopeLoop = data.IsPlayRopeAnimLoop();
				bool isRopeEscape = data.IsPlayRopeAnimEscape();
				bool isRopeGiveup = data.IsPlayRopeAnimGiveup();

				m_Animations[i].RemoveClip(BattleConst.GetWrestlerAnimName(
					skillId, act, BattleConst.eAnimationType.SKILL, false, false, isRope));

				if (data.FallType != BattleConst.eFallType.NONE) {
					m_Animations[i].RemoveClip(BattleConst.GetWrestlerAnimName(
						skillId, act, BattleConst.eAnimationType.SKILL, true, false, isRopeLoop));
					m_Animations[i].RemoveClip(BattleConst.GetWrestlerAnimName(
						skillId, act, BattleConst.eAnimationType.ESCAPE, false, false, isRopeEscape));
				}
				if (data.FallType == BattleConst.eFallType.GIVEUP) {
					m_Animations[i].RemoveClip(BattleConst.GetWrestlerAnimName(
						skillId, act, BattleConst.eAnimationType.GIVEUP, false, false, isRopeGiveup));
				}
			}
		}

		//表情、ハンドアニメーションデータを削除
		removeFaceHandSkillAnimData(skillId, act);
		//エフェクト関係のアニメーションデータを削除
		removeEffectAnimDataSkill(skillId, act);
	}

	// スキル発動モーション
	public void SkillPlay(int skillId, BattleConst.eAction act) {
		//アニメーションフラグ初期化
		AnimationFlagClear();

		// These fields are what IsSkill and the skill time getters read to rebuild the key.
		m_SkillPlayAnimNum	= skillId;
		m_SkillPlayAction	= act;

		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		bool isRope = data.IsPlayRopeAnim();
		// animeName carries the rope flag and drives the clip and face/hand data, while dataKey
		// forces that flag to false, so effect data is always looked up by the non-rope key.
		string animeName = BattleConst.GetWrestlerAnimName(
			m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL, false, false, isRope);
		string dataKey = BattleConst.GetWrestlerAnimName(
			m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL, false, false, false);

		//Animation実行
		for (int i = 0; i < 5; ++i) {
			if (m_Animations[i] != null) {
				m_Animations[i].Play(animeName);
			}
		}

		//表情、ハンドアニメーション再生開始
		faceHandAnimationReset(animeName);

		//エフェクトアニメーションデータ再生開始
		effectAnimDataReset(dataKey);
	}

	// スキル発動モーション再生中かどうかを取得
	public bool IsSkill() {

		// Each non-null slot overwrites isPlay, so the result is the state of the last non-null
		// slot; on false the id resets to -1 and the action to NULL, and the getters then return
		// -1 and 0.
		bool isPlay = false;
		if (m_SkillPlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SkillPlayAnimNum);
			bool isRope = data.IsPlayRopeAnim();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL, false, false, isRope);

			for (int i = 0; i < 5; ++i) {
				if (m_Animations[i] != null) {
					isPlay = m_Animations[i].IsPlaying(animeName);
				}
			}
		}

		if (!isPlay) {
			m_SkillPlayAnimNum = -1;
			m_SkillPlayAction = BattleConst.eAction.NULL;
		}

		return isPlay;
	}

	// スキル発動モーションの再生時間を取得
	public float GetSkillPlayTime() {

		// Rebuilds the key with the same rope flag SkillPlay used and reads time from slot 2 only;
		// -1 when no skill is tracked.
		if (m_SkillPlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SkillPlayAnimNum);
			bool isRope = data.IsPlayRopeAnim();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL, false, false, isRope);

			return m_Animations[2][animeName].time;
		}
		return -1.0f;
	}

	/// <summary>
	/// Clip length from slot 2, or 0 when no skill is tracked.
	/// </summary>
	public float GetSkillPlayLength() {

		if (m_SkillPlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SkillPlayAnimNum);
			bool isRope = data.IsPlayRopeAnim();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_SkillPlayAnimNum, m_SkillPlayAction, BattleConst.eAnimationType.SKILL, false, false, isRope);

			return m_Animations[2][animeName].length;
		}
		return 0.0f;
	}

	// スキル発動モーション実行中のループモーション
	public void SkillLoopPlay(int skillId, BattleConst.eAction act) {
		//アニメーションフラグ初期化
		AnimationFlagClear();

		// Tracked in fields separate from SkillPlay, so the main and loop phases are polled and
		// reset independently.
		m_SkillLoopPlayAnimNum = skillId;
		m_SkillLoopPlayAction = act;

		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		// The loop phase uses IsPlayRopeAnimLoop and the fourth flag true, matching the loop key
		// added in AddSkillAnimation.
		bool isRope = data.IsPlayRopeAnimLoop();
		string animeName = BattleConst.GetWrestlerAnimName(
			m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true, false, isRope);
		string dataKey = BattleConst.GetWrestlerAnimName(
			m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true, false, false);

		//Animation実行
		for (int i = 0; i < 5; ++i) {
			if (m_Animations[i] != null) {
				m_Animations[i].Play(animeName);
			}
		}
		//表情、ハンドアニメーション再生開始
		faceHandAnimationReset(animeName);

		//エフェクトアニメーションデータ再生開始
		effectAnimDataReset(dataKey);
	}

	// スキル発動モーション再生中のループモーション再生中かどうかを取得
	public bool IsSkillLoop() {

		// Same polling as IsSkill: the last non-null slot decides, and a false result resets the
		// loop id to -1 and its action to NULL.
		bool isPlay = false;
		if (m_SkillLoopPlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SkillLoopPlayAnimNum);
			bool isRope = data.IsPlayRopeAnimLoop();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true, false, isRope);

			for (int i = 0; i < 5; ++i) {
				if (m_Animations[i] != null) {
					isPlay = m_Animations[i].IsPlaying(animeName);
				}
			}
		}

		if (!isPlay) {
			m_SkillLoopPlayAnimNum = -1;
			m_SkillLoopPlayAction = BattleConst.eAction.NULL;
		}

		return isPlay;
	}

	// スキル発動モーション再生中のループモーションの再生時間を取得
	public float GetSkillLoopPlayTime() {

		// Loop time from slot 2, -1 when idle; the length getter below returns 0 when idle.
		if (m_SkillLoopPlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SkillLoopPlayAnimNum);
			bool isRope = data.IsPlayRopeAnimLoop();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true, false, isRope);

			return m_Animations[2][animeName].time;
		}
		return -1.0f;
	}
	public float GetSkillLoopPlayLength() {

		if (m_SkillLoopPlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SkillLoopPlayAnimNum);
			bool isRope = data.IsPlayRopeAnimLoop();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction, BattleConst.eAnimationType.SKILL, true, false, isRope);

			return m_Animations[2][animeName].length;
		}
		return 0.0f;
	}

	// 脱出モーション
	public void EscapePlay(int skillId, BattleConst.eAction act) {
		//アニメーションフラグ初期化
		AnimationFlagClear();

		// The escape key exists only if the skill's FallType was not NONE when AddSkillAnimation
		// ran.
		m_EscapePlayAnimNum = skillId;
		m_EscapePlayAction = act;

		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		// Escape has its own rope flag; effect data again uses the non-rope dataKey.
		bool isRope = data.IsPlayRopeAnimEscape();
		string animeName = BattleConst.GetWrestlerAnimName(
			m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE, false, false, isRope);
		string dataKey = BattleConst.GetWrestlerAnimName(
			m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE, false, false, false);

		//Animation実行
		for (int i = 0; i < 5; ++i) {
			if (m_Animations[i] != null) {
				m_Animations[i].Play(animeName);
			}
		}
		//表情、ハンドアニメーション再生開始
		faceHandAnimationReset(animeName);

		//エフェクトアニメーションデータ再生開始
		effectAnimDataReset(dataKey);
	}

	// 脱出モーション再生中かどうかを取得
	public bool IsEscape() {

		// The last non-null slot decides; on false the escape id resets to -1 and the action to
		// NULL.
		bool isPlay = false;
		if (m_EscapePlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_EscapePlayAnimNum);
			bool isRope = data.IsPlayRopeAnimEscape();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE, false, false, isRope);

			for (int i = 0; i < 5; ++i) {
				if (m_Animations[i] != null) {
					isPlay = m_Animations[i].IsPlaying(animeName);
				}
			}
		}

		if (!isPlay) {
			m_EscapePlayAnimNum = -1;
			m_EscapePlayAction = BattleConst.eAction.NULL;
		}

		return isPlay;
	}

	/// <summary>
	/// Escape time and length come from slot 2, -1 and 0 when idle.
	/// </summary>
	public float GetEscapePlayTime() {

		if (m_EscapePlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_EscapePlayAnimNum);
			bool isRope = data.IsPlayRopeAnimEscape();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE, false, false, isRope);

			return m_Animations[2][animeName].time;
		}
		return -1.0f;
	}
	public float GetEscapePlayLength() {

		if (m_EscapePlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_EscapePlayAnimNum);
			bool isRope = data.IsPlayRopeAnimEscape();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_EscapePlayAnimNum, m_EscapePlayAction, BattleConst.eAnimationType.ESCAPE, false, false, isRope);

			return m_Animations[2][animeName].length;
		}
		return 0.0f;
	}

	// ギブアップモーション
	public void GiveupPlay(int skillId, BattleConst.eAction act) {
		//アニメーションフラグ初期化
		AnimationFlagClear();

		// The give-up key exists only for skills whose FallType was GIVEUP when added.
		m_GiveupPlayAnimNum = skillId;
		m_GiveupPlayAction = act;

		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(skillId);
		bool isRope = data.IsPlayRopeAnimGiveup();
		string animeName = BattleConst.GetWrestlerAnimName(
			m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP, false, false, isRope);
		string dataKey = BattleConst.GetWrestlerAnimName(
			m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP, false, false, false);

		//Animation実行
		for (int i = 0; i < 5; ++i) {
			if (m_Animations[i] != null) {
				m_Animations[i].Play(animeName);
			}
		}
		//表情、ハンドアニメーション再生開始
		faceHandAnimationReset(animeName);

		//エフェクトアニメーションデータ再生開始
		effectAnimDataReset(dataKey);
	}

	// ギブアップモーション再生中かどうかを取得
	public bool IsGiveup() {

		// The last non-null slot decides; on false the give-up id resets to -1 and the action to
		// NULL.
		bool isPlay = false;
		if (m_GiveupPlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_GiveupPlayAnimNum);
			bool isRope = data.IsPlayRopeAnimGiveup();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP, false, false, isRope);

			for (int i = 0; i < 5; ++i) {
				if (m_Animations[i] != null) {
					isPlay = m_Animations[i].IsPlaying(animeName);
				}
			}
		}

		if (!isPlay) {
			m_GiveupPlayAnimNum = -1;
			m_GiveupPlayAction = BattleConst.eAction.NULL;
		}

		return isPlay;
	}
	/// <summary>
	/// Give-up time and length come from slot 2, -1 and 0 when idle.
	/// </summary>
	public float GetGiveupPlayTime() {

		if (m_GiveupPlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_GiveupPlayAnimNum);
			bool isRope = data.IsPlayRopeAnimGiveup();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP, false, false, isRope);

			return m_Animations[2][animeName].time;
		}
		return -1.0f;
	}
	public float GetGiveupPlayLength() {

		if (m_GiveupPlayAnimNum != -1) {

			SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_GiveupPlayAnimNum);
			bool isRope = data.IsPlayRopeAnimGiveup();
			string animeName = BattleConst.GetWrestlerAnimName(
				m_GiveupPlayAnimNum, m_GiveupPlayAction, BattleConst.eAnimationType.GIVEUP, false, false, isRope);

			return m_Animations[2][animeName].length;
		}
		return 0.0f;
	}

	// ガチャモーション
	public void SetGachaAnim(BattleConst.eAction action) {

		// Every gacha index from 0 up to MAX is loaded under this action; later Remove and Play
		// calls build keys from m_GachaAction, so a second call with another action before
		// RemoveGachaAnim leaves the first action's keys registered.
		m_GachaAction = action;
		for (int j = 0; j < (int)BattleConst.eGachaAnim.MAX; ++j) {
			AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(BattleConst.GetWrestlerAnimName(
				j, m_GachaAction, BattleConst.eAnimationType.GACHA, false, true, false));

			for (int i = 0; i < 5; ++i) {
				if (m_Animations[i] != null) {
					m_Animations[i].AddClip(clip, BattleConst.GetWrestlerAnimName(
						j, m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
				}
			}
			//表情、ハンドアニメーションデータを追加
			addFaceHandGachaAnimData((BattleConst.eGachaAnim)j);

			//エフェクト関係のアニメーションデータを追加
			addEffAnimDataGacha((BattleConst.eGachaAnim)j);

			//ガチャボイス読み込み
			if (m_GachaAction == BattleConst.eAction.YOUNG) {
				// Only the YOUNG action loads voices: GET_RB10 fills slots 0 and 1 of
				// m_GachaVoiceClip and CHANGE_RB10 fills slot 2, using the numeric ids passed
				// here.
				switch (j) {
					case (int)BattleConst.eGachaAnim.GET_RB10:
						m_GachaVoiceClip[0] = MonoSingleton<GameDataMan>.instance.LoadAudioClip(
							BattleConst.GetCryVoiceFullPathDataName(90));
						m_GachaVoiceClip[1] = MonoSingleton<GameDataMan>.instance.LoadAudioClip(
							BattleConst.GetCryVoiceFullPathDataName(93));
						break;
					case (int)BattleConst.eGachaAnim.CHANGE_RB10:
						m_GachaVoiceClip[2] = MonoSingleton<GameDataMan>.instance.LoadAudioClip(
							BattleConst.GetCryVoiceFullPathDataName(2));
						break;
				}
			}
		}
	}

	// ガチャモーションの削除
	public void RemoveGachaAnim() {
		// Removes clips, face/hand and effect data for each gacha index under the stored action.
		for (int j = 0; j < (int)BattleConst.eGachaAnim.MAX; ++j) {
			//リピートガチャシーンは無しのアニメーション
			if (j == (int)BattleConst.eGachaAnim.REPEAT_GACHA_CLICK ||
				j == (int)BattleConst.eGachaAnim.REPEAT_GACHA_START ||
				j == (int)BattleConst.eGachaAnim.REPEAT_GACHA_FADEOUT ||
				j == (int)BattleConst.eGachaAnim.REPEAT_GACHA_END ||
				j == (int)BattleConst.eGachaAnim.COMPLETE_GACHA_TITLE) {
				// These five indexes get no RemoveClip or data removal here, so anything
				// registered for them stays.
				continue;
			}
			for (int i = 0; i < 5; ++i) {
				if (m_Animations[i] != null) {
					m_Animations[i].RemoveClip(BattleConst.GetWrestlerAnimName(j,
						m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
				}
			}
			//表情、ハンドアニメーションデータを削除
			removeFaceHandGachaAnimData((BattleConst.eGachaAnim)j);
			//エフェクト関係のアニメーションデータを削除
			removeEffAnimDataGacha((BattleConst.eGachaAnim)j);
		}

		// All three voice slots are cleared whatever action was set.
		m_GachaVoiceClip[0] = null;
		m_GachaVoiceClip[1] = null;
		m_GachaVoiceClip[2] = null;
	}

	public void GachaPlay(BattleConst.eGachaAnim anim) {
		//アニメーションフラグ初期化
		AnimationFlagClear();

		// Stored for IsGacha and the gacha getters, which combine it with m_GachaAction to rebuild
		// the key.
		m_GachaPlayAnimNum = anim;

		for (int i = 0; i < 5; ++i) {
			if (m_Animations[i] != null) {
				m_Animations[i].Play(BattleConst.GetWrestlerAnimName((int)anim,
					m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
			}
		}

		//表情、ハンドアニメーション再生開始
		faceHandAnimationReset(BattleConst.GetWrestlerAnimName((int)anim,
			m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));

		//エフェクトアニメーションデータ再生開始
		effectAnimDataReset(BattleConst.GetWrestlerAnimName((int)anim,
			m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
	}

	public bool IsGacha() {
		bool isPlay = false;
		// The last non-null slot decides; on false the id resets to NULL, and the getters then
		// return -1 and 0.
		if (m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL) {
			for (int i = 0; i < 5; ++i) {
				if (m_Animations[i] != null) {
					isPlay = m_Animations[i].IsPlaying(BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum,
						m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false));
				}
			}
			if (!isPlay) {
				m_GachaPlayAnimNum = BattleConst.eGachaAnim.NULL;
			}
		}
		return isPlay;
	}

	/// <summary>
	/// Gacha time from slot 2, or -1 when no gacha motion is tracked.
	/// </summary>
	public float GetGachaPlayTime()
	{
		if (m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL) {
			return m_Animations[2][BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum,
				m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false)].time;
		}
		return -1.0f;
	}
	/// <summary>
	/// Gacha length from slot 2, or 0 when no gacha motion is tracked.
	/// </summary>
	public float GetGachaPlayLength()
	{
		if (m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL) {
			return m_Animations[2][BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum,
				m_GachaAction, BattleConst.eAnimationType.GACHA, false, false, false)].length;
		}
		return 0.0f;
	}

	// トレーニングモーション
	public void SetTrainingAnim(BattleConst.eAction action) {
		// While an action is set, this returns at once, so a call with a different action keeps
		// the first one's clips until RemoveTrainingAnim clears it.
		if (m_TrainingPlayAction != BattleConst.eAction.NULL)
		{
			//もうセットしてある
			return;
		}
		m_TrainingPlayAction = action;
		// Loads every training index from 0 up to SPECIAL_MAX with its face/hand and effect data.
		for (int j = 0; j < (int)BattleConst.eTrainingAnim.SPECIAL_MAX; ++j) {
			AnimationClip clip = MonoSingleton<GameDataMan>.instance.LoadAnimationClip(BattleConst.GetWrestlerAnimName(
				j, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, true, false));

			for (int i = 0; i < 5; ++i) {
				if (m_Animations[i] != null) {
					m_Animations[i].AddClip(clip, BattleConst.GetWrestlerAnimName(
						j, m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
				}
			}
			//表情、ハンドアニメーションデータを追加
			addFaceHandTrainingAnimData((BattleConst.eTrainingAnim)j);

			//エフェクト関係のアニメーションデータを追加
			addEffAnimDataTraining((BattleConst.eTrainingAnim)j);
		}
	}

	// トレーニングモーションの削除
	public void RemoveTrainingAnim() {
		// Returns at once when nothing is set; the reset at the end lets the next SetTrainingAnim
		// load again.
		if (m_TrainingPlayAction == BattleConst.eAction.NULL) {
			//もう消してある
			return;
		}
		for (int j = 0; j < (int)BattleConst.eTrainingAnim.SPECIAL_MAX; ++j) {
			for (int i = 0; i < 5; ++i) {
				if (m_Animations[i] != null) {
					m_Animations[i].RemoveClip(BattleConst.GetWrestlerAnimName(j,
						m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
				}
			}
			//表情、ハンドアニメーションデータを削除
			removeFaceHandTrainingAnimData((BattleConst.eTrainingAnim)j);
			//エフェクト関係のアニメーションデータを削除
			removeEffAnimDataTraining((BattleConst.eTrainingAnim)j);
		}
		m_TrainingPlayAction = BattleConst.eAction.NULL;
	}

	public void TrainingPlay(BattleConst.eTrainingAnim anim) {
		//アニメーションフラグ初期化
		AnimationFlagClear();

		// The key is built from m_TrainingPlayAction, so SetTrainingAnim must have run with the
		// intended action before this.
		m_TrainingPlayAnimNum = anim;

		for (int i = 0; i < 5; ++i) {
			if (m_Animations[i] != null) {
				m_Animations[i].Play(BattleConst.GetWrestlerAnimName((int)anim,
					m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
			}
		}

		//表情、ハンドアニメーション再生開始
		faceHandAnimationReset(BattleConst.GetWrestlerAnimName((int)anim,
			m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));

		//エフェクトアニメーションデータ再生開始
		effectAnimDataReset(BattleConst.GetWrestlerAnimName((int)anim,
			m_TrainingPlayAction, BattleConst.eAnimationType.TRAINING, false, false, false));
	}
}
