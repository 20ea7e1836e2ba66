/*
 * Drives the battle camera by registering animation clips on one shared Animation component from
 * GameCameraMan and playing them by name. Awake fetches the main and effect cameras, turns both to
 * -90 degrees on Y, and registers the fixed common clips. Skill and performance clips are added
 * later per id through BattleConst.GetCameraAnimName: with its last flag true it names the clip to
 * load, and with it false it names the key the clip is stored and played under. Each play method
 * first turns the animation's parent to 0 or 180 degrees on Y by character type. IsCommon and
 * IsSkill poll the last started names, and RemoveBattleAnimationClip drops the battle clips
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleCamera : MonoBehaviour
{
	/*======================================================================*/
	/*	Publicプロパティ、Private変数
	/*======================================================================*/
	private const string CAMERA_COMMON_ANIMATION_PATH = "Animations/camera/common/";
	private const string CAMERA_PERFORMANCE_ANIMATION_PATH = "Animations/camera/performance/";
	private const string CAMERA_SKILL_ANIMATION_PATH = "Animations/camera/skill/";

	private Camera m_Camera;			//	メインカメラ
	private Camera m_CameraEffect;		//	エフェクトカメラ

	private Animation m_CameraAnimation;	//	カメラ制御用アニメーションコンポーネント
	/// <summary>
	/// Index of the clip last started by CommonPlay, or NULL when none is tracked; IsCommon resets
	/// it to NULL once that clip stops playing.
	/// </summary>
	private eCommonAnim m_CommonPlayAnimNum;
	/// <summary>
	/// Same tracking as m_CommonPlayAnimNum, but for CommonPlayQue; only one queued index is held,
	/// so a second queued call overwrites the first.
	/// </summary>
	private eCommonAnim m_CommonPlayQueAnimNum;
	/// <summary>
	/// Skill id last started by SkillPlay or SkillLoopPlay; -1 means none, and IsSkill sets it back
	/// to -1 when playback ends.
	/// </summary>
	private int m_SkillPlayAnimNum;
	/// <summary>
	/// Performance id last passed to PerformancePlay; starts at 0 in Awake.
	/// </summary>
	private int m_PerformancePlayAnimNum;

	/// <summary>
	/// Created in Awake and cleared and released in OnDestroy.
	/// </summary>
	private List<string> m_AddAnimName;
	/// <summary>
	/// Clip keys indexed by eCommonAnim, so the order must match the enum and the count must equal
	/// MAX (17); for example (int)PIN_FALL is 7, which selects "cam_pinfall".
	/// </summary>
	private string[] m_CommonAnimName ={
		"cam_fallloop",
		"cam_fallrev",
		"cam_fallwin",
		"cam_grap",
		"cam_graploop0",
		"cam_graploop1",
		"cam_graploop2",
		"cam_pinfall",
		"cam_stand",
		"cam_win",
		"cam_lose",
		"cam_noskill",
		"cam_powerup",
		"cam_touch",
		"cam_touch2",
		"cam_touchcut",
		"cam_touchcut2"
	};


	/// <summary>
	/// Values 0 to 16 index m_CommonAnimName; MAX is only the loop bound for registration, and NULL
	/// (-1) marks "nothing tracked" and must never be used as an index.
	/// </summary>
	public enum eCommonAnim
	{
		FALL_LOOP,
		FALL_REV,
		FALL_WIN,
		GRAP,
		GRAP_LOOP_0,
		GRAP_LOOP_1,
		GRAP_LOOP_2,
		PIN_FALL,			//	フォール時のピンアニメーション
		STAND,
		WIN,
		LOSE,
		NO_SKILL,
		POWER_UP,
		TOUCH,
		TOUCH_DAMAGE,
		TOUCH_CUT,
		TOUCH_DAMAGE_CUT,		//	タッチカットアニメーション

		MAX,
		NULL = -1
	}

	void Awake()
	{
		// Added before any of the singleton calls below.
		gameObject.AddComponent<GlobalScriptManLoader>();

		m_Camera = GameCameraMan.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
		// Both cameras start at -90 degrees on Y; InitPos restores the same rotation later.
		m_Camera.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -90.0f, 0.0f));
		m_CameraEffect = GameCameraMan.instance.GetCamera(GameCameraMan.eCamera.CAMERA_EFFECT);
		m_CameraEffect.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -90.0f, 0.0f));

		// Every clip this class adds, plays or removes goes through this one component.
		m_CameraAnimation = GameCameraMan.instance.GetCameraAnimation();

		//	カメラ共通アニメーションを登録
		for (int i = 0; i < (int)eCommonAnim.MAX; i++)
		{
			// The load path is the folder plus the name, e.g.
			// "Animations/camera/common/cam_stand", but the clip is stored under the bare name so
			// later calls can play it straight from m_CommonAnimName.
			AnimationClip clip = GameDataMan.instance.LoadAnimationClip(CAMERA_COMMON_ANIMATION_PATH + m_CommonAnimName[i]);
			m_CameraAnimation.AddClip(clip, m_CommonAnimName[i]);
		}

		// Tracking fields start empty, so IsCommon and IsSkill return false until something is
		// played.
		m_CommonPlayAnimNum = eCommonAnim.NULL;
		m_CommonPlayQueAnimNum = eCommonAnim.NULL;
		m_SkillPlayAnimNum = -1;
		m_AddAnimName = new List<string>();
		m_PerformancePlayAnimNum = 0;
	}

	void OnDestroy()
	{
		m_AddAnimName.Clear();
		m_AddAnimName = null;
	}

	//==============================================================================
	/*!
	 *	@brief	カメラ座標初期化
	 *			常に同じ位置にいる必要がある場合に呼び出す
	 *	@param	なし
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void InitPos()
	{
		// Resets the animated position through GameCameraMan first, then puts both cameras back at
		// the local origin with the same -90 degree Y rotation Awake sets.
		GameCameraMan.instance.CameraAnimationPosReset();
		m_Camera.transform.localPosition = Vector3.zero;
		m_Camera.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -90.0f, 0.0f));
		m_CameraEffect.transform.localPosition = Vector3.zero;
		m_CameraEffect.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -90.0f, 0.0f));
	}


	//==============================================================================
	/*!
	 *	@brief	キャラ演出アニメーションを登録
	 *	@param	perfId : 演出ID
	 *	@param	act : アクション
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void AddPerformanceAnimation(int perfId, BattleConst.eAction act)
	{
		//	登録
		AnimationClip clip = GameDataMan.instance.LoadAnimationClip(
            BattleConst.GetCameraAnimName(perfId, act,
                BattleConst.eAnimationType.PERFORMANCE, false, true));
		// The clip is stored under the key form of the name, so PerformancePlay must later be
		// called with the same perfId and act to find it.
		m_CameraAnimation.AddClip(clip, BattleConst.GetCameraAnimName(perfId, act, BattleConst.eAnimationType.PERFORMANCE, false, false));
	}


	//==============================================================================
	/*!
	 *	@brief	キャラ演出アニメーション 再生
	 *	@param	perfId : 演出ID
	 *	@param	act : アクション
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void PerformancePlay(int perfId, BattleConst.eAction act = BattleConst.eAction.ATTACK)
	{
		m_PerformancePlayAnimNum = perfId;

		// Plays by key, so the clip must already be registered by AddPerformanceAnimation with
		// this perfId and act.
		m_CameraAnimation.Play(BattleConst.GetCameraAnimName(m_PerformancePlayAnimNum, act, BattleConst.eAnimationType.PERFORMANCE, false, false));
	}


	//==============================================================================
	/*!
	 *	@brief	カメラ共通アニメーション再生
	 *	@param	anim : アニメーションのタイプ
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void CommonPlay(eCommonAnim anim, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
	{
		m_CommonPlayAnimNum = anim;

        // PLAYER keeps the parent at 0 degrees; every other character type turns it 180 degrees on
        // Y, so the same clip views the battle from the opposite side.
        switch (type)
        {
            case BattleConst.eCharaType.PLAYER:
                m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                break;

            default:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                break;
        }

        // Animation.Play in its default mode stops other clips on the same layer, so this replaces
        // whatever was playing.
        m_CameraAnimation.Play(m_CommonAnimName[(int)m_CommonPlayAnimNum]);
	}


	//==============================================================================
	/*!
	 *	@brief	カメラ共通アニメーション再生 ※キュー登録
	 *	@param	anim : アニメーションのタイプ
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void CommonPlayQue(eCommonAnim anim, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
	{
		m_CommonPlayQueAnimNum = anim;

        switch (type)
        {
            case BattleConst.eCharaType.PLAYER:
                m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                break;

            default:
                m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                break;
        }

        // PlayQueued starts the clip after the current one finishes instead of cutting it off.
        m_CameraAnimation.PlayQueued(m_CommonAnimName[(int)m_CommonPlayQueAnimNum]);
	}


	//==============================================================================
	/*!
	 *	@brief	共通アニメーション実行チェック
	 *	@param	なし
	 *	@retval	bool	再生中 : true, それ以外 false
	 *
	 */
	//==============================================================================
	public bool IsCommon()
	{
		bool result = false;

		// The direct clip is checked first; if it has ended its index is cleared so later calls
		// skip it.
		if (m_CommonPlayAnimNum != eCommonAnim.NULL)
		{
			result = m_CameraAnimation.IsPlaying(m_CommonAnimName[(int)m_CommonPlayAnimNum]);
		
			if (!result)
			{
				m_CommonPlayAnimNum = eCommonAnim.NULL;
			}
			
		}
		// The queued clip is only checked when the direct one is not playing. E.g. after
		// CommonPlay(GRAP) and CommonPlayQue(GRAP_LOOP_0): while "cam_grap" runs the result is
		// true; once it ends m_CommonPlayAnimNum becomes NULL and "cam_graploop0" is checked
		// instead.
		if (!result && m_CommonPlayQueAnimNum != eCommonAnim.NULL)
		{
			result = m_CameraAnimation.IsPlaying(m_CommonAnimName[(int)m_CommonPlayQueAnimNum]);
			
			if(!result)
			{
				m_CommonPlayQueAnimNum = eCommonAnim.NULL;
			}
			
		}

		return result;
	}


	//==============================================================================
	/*!
	 *	@brief	スキルアニメーションを登録
	 *	@param	skillId : スキルID
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void AddSkillAnimation(int skillId)
	{
        AnimationClip clip = GameDataMan.instance.LoadAnimationClip(
            BattleConst.GetCameraAnimName(skillId, BattleConst.eAction.NULL, BattleConst.eAnimationType.SKILL, false, true));
		// The plain skill clip is registered for every skill id.
		m_CameraAnimation.AddClip(clip, BattleConst.GetCameraAnimName(skillId, BattleConst.eAction.NULL, BattleConst.eAnimationType.SKILL, false, false));

		//	落とすかどうか ある場合は登録
		if (MonoSingleton<SkillInfo>.instance.GetData(skillId).FallType != BattleConst.eFallType.NONE)
		{
            AnimationClip fallLoop = GameDataMan.instance.LoadAnimationClip(
                BattleConst.GetCameraAnimName(skillId, BattleConst.eAction.NULL, BattleConst.eAnimationType.SKILL, true, true));

            AnimationClip escape = GameDataMan.instance.LoadAnimationClip(
                BattleConst.GetCameraAnimName(skillId, BattleConst.eAction.NULL, BattleConst.eAnimationType.ESCAPE, false, true));

            m_CameraAnimation.AddClip(fallLoop, BattleConst.GetCameraAnimName(skillId, BattleConst.eAction.NULL, BattleConst.eAnimationType.SKILL, true, false));
			m_CameraAnimation.AddClip(escape, BattleConst.GetCameraAnimName(skillId, BattleConst.eAction.NULL, BattleConst.eAnimationType.ESCAPE, false, false));
		}

		// Only GIVEUP skills get the give-up clip that GiveupPlay needs.
		if (MonoSingleton<SkillInfo>.instance.GetData(skillId).FallType == BattleConst.eFallType.GIVEUP)
		{
            AnimationClip giveup = GameDataMan.instance.LoadAnimationClip(
                BattleConst.GetCameraAnimName(skillId, BattleConst.eAction.NULL, BattleConst.eAnimationType.GIVEUP, false, true));

			m_CameraAnimation.AddClip(giveup, BattleConst.GetCameraAnimName(skillId, BattleConst.eAction.NULL, BattleConst.eAnimationType.GIVEUP, false, false));
		}
	}


	//==============================================================================
	/*!
	 *	@brief	スキルアニメーション 再生
	 *	@param	skillId : スキルID
	 *	@param	type : キャラタイプ
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void SkillPlay(int skillId, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
	{
		m_SkillPlayAnimNum = skillId;

        switch (type)
        {
            case BattleConst.eCharaType.PLAYER:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                break;

            default:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                break;
        }

		// Uses the plain key registered by AddSkillAnimation, so that call must come first for
		// this skill id.
		m_CameraAnimation.Play(BattleConst.GetCameraAnimName(m_SkillPlayAnimNum, BattleConst.eAction.NULL, BattleConst.eAnimationType.SKILL, false, false));
	}
	/// <summary>
	/// Same as SkillPlay but plays the loop key, which AddSkillAnimation registers only when the
	/// skill's FallType is not NONE.
	/// </summary>
	public void SkillLoopPlay(int skillId, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
	{
		m_SkillPlayAnimNum = skillId;

        switch (type)
        {
            case BattleConst.eCharaType.PLAYER:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                break;

            default:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                break;
        }

		m_CameraAnimation.Play(BattleConst.GetCameraAnimName(m_SkillPlayAnimNum, BattleConst.eAction.NULL, BattleConst.eAnimationType.SKILL, true, false));
	}


	//==============================================================================
	/*!
	 *	@brief	スキルアニメーション実行チェック
	 *	@param	なし
	 *	@retval	bool	再生中 : true, それ以外 false
	 *
	 */
	//==============================================================================
	public bool IsSkill()
	{
		bool result = false;
		if (m_SkillPlayAnimNum != -1)
		{
			// Checks only the plain skill key, so while only the loop clip from SkillLoopPlay runs
			// this returns false and resets the id to -1.
			result = m_CameraAnimation.IsPlaying(BattleConst.GetCameraAnimName(m_SkillPlayAnimNum, BattleConst.eAction.NULL, BattleConst.eAnimationType.SKILL, false, false));

			if (!result)
			{
				m_SkillPlayAnimNum = -1;
			}
		}

		return result;
	}


	//==============================================================================
	/*!
	 *	@brief	ギブアップアニメーション 再生
	 *	@param	skillId : スキルID
	 *	@param	type : キャラタイプ
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void GiveupPlay(int skillId, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
	{
		// The give-up clip exists only if AddSkillAnimation ran for a skill whose FallType is
		// GIVEUP.
		int _skillId = skillId;

        switch (type)
        {
            case BattleConst.eCharaType.PLAYER:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                break;

            default:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                break;
        }

		m_CameraAnimation.Play(BattleConst.GetCameraAnimName(_skillId, BattleConst.eAction.NULL, BattleConst.eAnimationType.GIVEUP, false, false));
	}


	//==============================================================================
	/*!
	 *	@brief	脱出アニメーション 再生
	 *	@param	skillId : スキルID
	 *	@param	type : キャラタイプ
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void EscapePlay(int skillId, BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
	{
		// The escape clip exists only if AddSkillAnimation ran for a skill whose FallType is not
		// NONE.
		int _skillId = skillId;

        switch (type)
        {
            case BattleConst.eCharaType.PLAYER:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                break;

            default:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                break;
        }

		m_CameraAnimation.Play(BattleConst.GetCameraAnimName(_skillId, BattleConst.eAction.NULL, BattleConst.eAnimationType.ESCAPE, false, false));
	}


	//==============================================================================
	/*!
	 *	@brief	アニメーション全てを停止させる
	 *	@param	なし
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void AnimationAllStop()
	{
		// Stops every clip on the component, queued ones included; the tracking fields are left as
		// they are until IsCommon or IsSkill sees nothing playing.
		m_CameraAnimation.Stop();
	}


	//==============================================================================
	/*!
	 *	@brief	位置情報を初期化
	 *	@param	なし
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void ClearTransform()
	{
		// Returns the parent to the PLAYER orientation of 0 degrees without touching the clips.
		m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
	}
	
	
	//==============================================================================
	/*!
	 *	@brief	アニメーションのカメラ位置を設定
	 *	@param	type : キャラタイプ
	 *	@retval	なし
	 *
	 */
	//==============================================================================
	public void SetRotationAnimation(BattleConst.eCharaType type = BattleConst.eCharaType.PLAYER)
	{
		// Applies the same side rule as the play methods without starting a clip.
		switch (type)
		{
			case BattleConst.eCharaType.PLAYER:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
				break;
				
			default:
				m_CameraAnimation.transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
				break;
		}
	}


    //==============================================================================
    /*!
	 *	@brief	バトルで使用したアニメーションを削除
	 *	@param	なし
	 *	@retval	なし
	 *
	 */
    //==============================================================================
    public void RemoveBattleAnimationClip()
	{
		// Names are collected first and removed in a second loop, so RemoveClip is not called
		// while the states are being enumerated.
		List<string> keys = new List<string>();

		//	戦闘で使用したアニメーションのプレフィックス
		string[] prefix = {
			"cam_s_",	// スキル
			"cam_e_",	// エスケープ
			"cam_g_",	// ギブアップ
			"cam_p_",	// 演出

		};
		int prefixMax = prefix.Length;
		// Contains matches the prefix anywhere in the name, and the break stops one name being
		// added twice. Common clips survive: "cam_pinfall" contains "cam_pi", not "cam_p_", and
		// "cam_stand" contains "cam_st", not "cam_s_".
		foreach(AnimationState animState in m_CameraAnimation.GetComponent<Animation>())
		{
			for (int i = 0 ; i < prefixMax; i++)
			{
				if(animState.name.Contains(prefix[i]))
				{
					keys.Add(animState.name);
					break;
				}
			}
		}

		for(int i=0; i<keys.Count;i++)
		{
			// Only the battle clips with the prefixes above are dropped, so the common clips from
			// Awake stay registered for the next battle.
			m_CameraAnimation.RemoveClip(keys[i]);
		}
		
		keys.Clear();
		keys = null;
	}
}
