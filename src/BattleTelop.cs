/*
 * Shows and hides groups of 2D sprite telops for battle events such as fight, win, count and cut.
 * Awake builds one hidden sprite per eSprite entry from a layout asset and binds each sprite to an
 * animation clip from the serialized arrays. Each eType then maps to a contiguous run of those
 * sprites. Play reveals and starts a run and can store a countdown in m_AutoEndTimer, which Update
 * decrements each frame and hands to Stop at zero to hide the run again. Play and Stop share the
 * same type-to-range table, so their two switches must be kept in step.
 */
using UnityEngine;

public class BattleTelop : MonoBehaviour
{
	/// <summary>
	/// Indexes both m_Sprite and the layout's sprite init array, so its order must match the layout
	/// asset; there are 73 entries before MAX. Each telop is a contiguous run, and Awake, Play and
	/// Stop all loop from a run's first member to its last, inclusive.
	/// </summary>
	enum eSprite : int
	{
		FIGHT_BASE,
		FIGHT_01,
		FIGHT_02,
		FIGHT_W01,
		FIGHT_W02,
		FIGHT_W03,
		DRAW,
		DRAW_W01,
		DRAW_W02,
		GIVEUP_01,
		GIVEUP_02,
		GIVEUP_03,
		GIVEUP_04,
		GIVEUP_05,
		GIVEUP_06,
		GIVEUP_W01,
		GIVEUP_W02,
		KO_01,
		KO_02,
		KO_03,
		KO_W01,
		LOSE_01,
		LOSE_02,
		LOSE_03,
		LOSE_04,
		WIN_01,
		WIN_02,
		WIN_W01,
		WIN_W02,
		WIN_W03,
		COUNT_1,
		COUNT_1_W01,
		COUNT_1_W02,
		COUNT_2,
		COUNT_2_W01,
		COUNT_2_W02,
		COUNT_3,
		COUNT_3_W01,
		COUNT_3_W02,
		REVERSE_L,
		REVERSE_L_W01,
		REVERSE_L_W02,
		REVERSE_R,
		REVERSE_R_W01,
		REVERSE_R_W02,
		SUPER_ATTACK_01,
		SUPER_ATTACK_02,
		SUPER_ATTACK_W,
		CRITICAL_01,
		CRITICAL_02,
		CRITICAL_W,
		CONGRATULATIONS_1,
		CONGRATULATIONS_2,
		CONGRATULATIONS_3,
		CONGRATULATIONS_4,
		CONGRATULATIONS_5,
		CONGRATULATIONS_6,
		CONGRATULATIONS_W_1,
		CONGRATULATIONS_W_2,
		CUT_L,
		CUT_L_W01,
		CUT_L_W02,
		CUT_R,
		CUT_R_W01,
		CUT_R_W02,
		TOUCH_L,
		TOUCH_L_W01,
		TOUCH_L_W02,
		TOUCH_R,
		TOUCH_R_W01,
		TOUCH_R_W02,
		MISTAKE_L,
		MISTAKE_R,
		MAX
	};

	/// <summary>
	/// Public telop kinds passed to Play and Stop; also indexes m_AutoEndTimer, which has one slot
	/// per kind below MAX.
	/// </summary>
	public enum eType
	{
		FIGHT,
		DRAW,
		GIVEUP,
		KO,
		LOSE,
		WIN,
		COUNT_1,
		COUNT_2,
		COUNT_3,
		REVERSE_PLAYER,
		REVERSE_ENEMY,
		SUPER_ATTACK,
		CRITICAL,
		CONGRATULATIONS,
		CUT_PLAYER,
		CUT_ENEMY,
		TOUCH_PLAYER,
		TOUCH_ENEMY,
		MISTAKE_PLAYER,
		MISTAKE_ENEMY,
		MAX
	};

	[SerializeField] private GameObject m_Gui = null;
	[SerializeField] private TextAsset m_GuiSpriteLayout = null;
	/// <summary>
	/// Each clip array is indexed by a sprite's offset within its run, so its length must cover the
	/// run: FIGHT_BASE to FIGHT_W03 is six sprites, so six clips.
	/// </summary>
	[SerializeField] private AnimationClip[] m_FightAnim = null;
	[SerializeField] private AnimationClip[] m_DrawAnim = null;
	[SerializeField] private AnimationClip[] m_GiveupAnim = null;
	[SerializeField] private AnimationClip[] m_KoAnim = null;
	[SerializeField] private AnimationClip[] m_LoseAnim = null;
	[SerializeField] private AnimationClip[] m_WinAnim = null;
	/// <summary>
	/// Holds three clips only, because Awake takes the offset modulo 3, so each digit's base, W01
	/// and W02 sprites share clips 0, 1 and 2.
	/// </summary>
	[SerializeField] private AnimationClip[] m_CountAnim = null;
	/// <summary>
	/// Also read by the CUT and TOUCH runs at offsets 0 to 5, so six clips here serve all three
	/// six-sprite groups.
	/// </summary>
	[SerializeField] private AnimationClip[] m_ReverseAnim = null;
	[SerializeField] private AnimationClip[] m_OverAttackAnim = null;
	[SerializeField] private AnimationClip[] m_CriticalAnim = null;
	[SerializeField] private AnimationClip[] m_CongratulationsAnim = null;
	[SerializeField] private AnimationClip[] m_MistakeAnim = null;

	/// <summary>
	/// Built from m_GuiSpriteLayout; Awake reads it by eSprite index, so it needs at least
	/// eSprite.MAX entries.
	/// </summary>
	private GameSpriteMan.SpriteInit[] m_SpriteInit = null;
	/// <summary>
	/// One sprite per eSprite entry, all created hidden in Awake.
	/// </summary>
	private GameSprite2D[] m_Sprite = null;
	/// <summary>
	/// Seconds left before each eType stops on its own; a value at or below zero means no
	/// countdown, and -1 is the idle value that Awake, Play's default and Stop write.
	/// </summary>
	private float[] m_AutoEndTimer = null;

	void Awake()
	{
		gameObject.AddComponent<GlobalScriptManLoader>();
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteLayout, -1);
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for(int i = 0; i < (int)eSprite.MAX; i++)
		{
			// Parented to m_Gui with a centred origin; every sprite starts hidden, so nothing
			// shows until Play reveals its run.
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			m_Sprite[i].SetVisible(false);
		}
		for(int i = (int)eSprite.FIGHT_BASE; i <= (int)eSprite.FIGHT_W03; i++)
		{
			// Every AddAnimation call registers its clip in slot 0, the slot Play and Stop drive,
			// under a name built from group and offset, e.g. FightAnim0 to FightAnim5.
			m_Sprite[i].AddAnimation(0, m_FightAnim[i-(int)eSprite.FIGHT_BASE], "FightAnim" + (i-(int)eSprite.FIGHT_BASE));
		}
		// Only the three W sprites of FIGHT switch to additive alpha; the base, 01 and 02 sprites
		// keep the material Create gave them.
		m_Sprite[(int)eSprite.FIGHT_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.FIGHT_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.FIGHT_W03].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		for(int i = (int)eSprite.DRAW; i <= (int)eSprite.DRAW_W02; i++)
		{
			m_Sprite[i].AddAnimation(0, m_DrawAnim[i-(int)eSprite.DRAW], "DrawAnim" + (i-(int)eSprite.DRAW));
		}
		for(int i = (int)eSprite.GIVEUP_01; i <= (int)eSprite.GIVEUP_W02; i++)
		{
			m_Sprite[i].AddAnimation(0, m_GiveupAnim[i-(int)eSprite.GIVEUP_01], "GiveupAnim" + (i-(int)eSprite.GIVEUP_01));
		}
		for(int i = (int)eSprite.KO_01; i <= (int)eSprite.KO_W01; i++)
		{
			m_Sprite[i].AddAnimation(0, m_KoAnim[i-(int)eSprite.KO_01], "KoAnim" + (i-(int)eSprite.KO_01));
		}
		for(int i = (int)eSprite.LOSE_01; i <= (int)eSprite.LOSE_04; i++)
		{
			m_Sprite[i].AddAnimation(0, m_LoseAnim[i-(int)eSprite.LOSE_01], "LoseAnim" + (i-(int)eSprite.LOSE_01));
		}
		for(int i = (int)eSprite.WIN_01; i <= (int)eSprite.WIN_W03; i++)
		{
			m_Sprite[i].AddAnimation(0, m_WinAnim[i-(int)eSprite.WIN_01], "WinAnim" + (i-(int)eSprite.WIN_01));
		}
		m_Sprite[(int)eSprite.WIN_02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.WIN_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.WIN_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.WIN_W03].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		for(int i = (int)eSprite.COUNT_1; i <= (int)eSprite.COUNT_3_W02; i++)
		{
			// Example: COUNT_2_W01 sits at index 34, offset 4 from COUNT_1, so it gets clip 4 % 3
			// = 1 but the name CountAnim4.
			m_Sprite[i].AddAnimation(0, m_CountAnim[(i-(int)eSprite.COUNT_1) % 3], "CountAnim" + (i-(int)eSprite.COUNT_1));
		}
		m_Sprite[(int)eSprite.COUNT_1_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.COUNT_1_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.COUNT_2_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.COUNT_2_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.COUNT_3_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.COUNT_3_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		for(int i = (int)eSprite.REVERSE_L; i <= (int)eSprite.REVERSE_R_W02; i++)
		{
			m_Sprite[i].AddAnimation(0, m_ReverseAnim[i-(int)eSprite.REVERSE_L], "ReverseAnim" + (i-(int)eSprite.REVERSE_L));
		}
		m_Sprite[(int)eSprite.REVERSE_L_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.REVERSE_L_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.REVERSE_R_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.REVERSE_R_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		for(int i = (int)eSprite.SUPER_ATTACK_01; i <= (int)eSprite.SUPER_ATTACK_W; i++)
		{
			m_Sprite[i].AddAnimation(0, m_OverAttackAnim[i-(int)eSprite.SUPER_ATTACK_01], "OverAttackAnim" + (i-(int)eSprite.SUPER_ATTACK_01));
		}
		for(int i = (int)eSprite.CRITICAL_01; i <= (int)eSprite.CRITICAL_W; i++)
		{
			m_Sprite[i].AddAnimation(0, m_CriticalAnim[i-(int)eSprite.CRITICAL_01], "CriticalAnim" + (i-(int)eSprite.CRITICAL_01));
		}
		for(int i = (int)eSprite.CONGRATULATIONS_1; i <= (int)eSprite.CONGRATULATIONS_W_2; i++)
		{
			m_Sprite[i].AddAnimation(0, m_CongratulationsAnim[i-(int)eSprite.CONGRATULATIONS_1], "CongratulationsAnim" + (i-(int)eSprite.CONGRATULATIONS_1));
		}
		for(int i = (int)eSprite.CUT_L; i <= (int)eSprite.CUT_R_W02; i++)
		{
			// The offset is taken from CUT_L, so CUT_L to CUT_R_W02 line up with m_ReverseAnim 0
			// to 5 exactly as REVERSE_L to REVERSE_R_W02 do.
			m_Sprite[i].AddAnimation(0, m_ReverseAnim[i-(int)eSprite.CUT_L], "CutAnim" + (i-(int)eSprite.CUT_L));
		}
		m_Sprite[(int)eSprite.CUT_L_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.CUT_L_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.CUT_R_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.CUT_R_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		for(int i = (int)eSprite.TOUCH_L; i <= (int)eSprite.TOUCH_R_W02; i++)
		{
			m_Sprite[i].AddAnimation(0, m_ReverseAnim[i-(int)eSprite.TOUCH_L], "TouchAnim" + (i-(int)eSprite.TOUCH_L));
		}
		m_Sprite[(int)eSprite.TOUCH_L_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.TOUCH_L_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.TOUCH_R_W01].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eSprite.TOUCH_R_W02].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		// MISTAKE_L and MISTAKE_R get one clip each and keep their material.
		for(int i = (int)eSprite.MISTAKE_L; i <= (int)eSprite.MISTAKE_R; i++)
		{
			m_Sprite[i].AddAnimation(0, m_MistakeAnim[i-(int)eSprite.MISTAKE_L], "MistakeAnim" + (i-(int)eSprite.MISTAKE_L));
		}

		// Every type starts idle at -1 so Update ignores it until Play sets a positive time.
		m_AutoEndTimer = new float[(int)eType.MAX];
		for(int i = 0; i < (int)eType.MAX; i++)
		{
			m_AutoEndTimer[i] = -1.0f;
		}
	}

	void Update()
	{
		for(int i = 0; i < (int)eType.MAX; i++)
		{
			// Only positive timers count down, so a Play with -1 or 0 leaves the telop shown until
			// Stop is called directly.
			if(m_AutoEndTimer[i] > 0.0f)
			{
				m_AutoEndTimer[i] -= Time.deltaTime;
				// Fires once per countdown, because Stop resets the slot to -1 and later frames
				// skip it. Example: Play(WIN, 1.5f) at a steady 60 fps stops after about 90
				// frames.
				if(m_AutoEndTimer[i] <= 0.0f)
				{
					Stop((eType)i);
				}
			}
		}
	}

    /// <summary>
    /// Shows the run of sprites for type and restarts each one's slot-0 animation. time is seconds
    /// until Update stops it; the default -1, or any value at or below zero, keeps it up until
    /// Stop. Calling again for a type already showing restarts its animations and replaces its
    /// timer.
    /// </summary>
    public void Play(eType type, float time = -1.0f)
	{
		int start = 0;
		int end = 0;

		// Each case picks the first and last eSprite of the type's run, inclusive; these must stay
		// identical to the ranges in Stop.
		switch(type)
		{
			case eType.FIGHT:
				start = (int)eSprite.FIGHT_BASE;
				end = (int)eSprite.FIGHT_W03;
				break;
			case eType.DRAW:
				start = (int)eSprite.DRAW;
				end = (int)eSprite.DRAW_W02;
				break;
			case eType.GIVEUP:
				start = (int)eSprite.GIVEUP_01;
				end = (int)eSprite.GIVEUP_W02;
				break;
			case eType.KO:
				start = (int)eSprite.KO_01;
				end = (int)eSprite.KO_W01;
				break;
			case eType.LOSE:
				start = (int)eSprite.LOSE_01;
				end = (int)eSprite.LOSE_04;
				break;
			case eType.WIN:
				start = (int)eSprite.WIN_01;
				end = (int)eSprite.WIN_W03;
				break;
			case eType.COUNT_1:
				start = (int)eSprite.COUNT_1;
				end = (int)eSprite.COUNT_1_W02;
				break;
			case eType.COUNT_2:
				start = (int)eSprite.COUNT_2;
				end = (int)eSprite.COUNT_2_W02;
				break;
			case eType.COUNT_3:
				start = (int)eSprite.COUNT_3;
				end = (int)eSprite.COUNT_3_W02;
				break;
			case eType.REVERSE_PLAYER:
				start = (int)eSprite.REVERSE_L;
				end = (int)eSprite.REVERSE_L_W02;
				break;
			case eType.REVERSE_ENEMY:
				start = (int)eSprite.REVERSE_R;
				end = (int)eSprite.REVERSE_R_W02;
				break;
			case eType.SUPER_ATTACK:
				start = (int)eSprite.SUPER_ATTACK_01;
				end = (int)eSprite.SUPER_ATTACK_W;
				break;
			case eType.CRITICAL:
				start = (int)eSprite.CRITICAL_01;
				end = (int)eSprite.CRITICAL_W;
				break;
			case eType.CONGRATULATIONS:
				start = (int)eSprite.CONGRATULATIONS_1;
				end = (int)eSprite.CONGRATULATIONS_W_2;
				break;
			case eType.CUT_PLAYER:
				start = (int)eSprite.CUT_L;
				end = (int)eSprite.CUT_L_W02;
				break;
			case eType.CUT_ENEMY:
				start = (int)eSprite.CUT_R;
				end = (int)eSprite.CUT_R_W02;
				break;
			case eType.TOUCH_PLAYER:
				start = (int)eSprite.TOUCH_L;
				end = (int)eSprite.TOUCH_L_W02;
				break;
			case eType.TOUCH_ENEMY:
				start = (int)eSprite.TOUCH_R;
				end = (int)eSprite.TOUCH_R_W02;
				break;
			// The MISTAKE types are single-sprite runs, so start equals end.
			case eType.MISTAKE_PLAYER:
				start = (int)eSprite.MISTAKE_L;
				end = (int)eSprite.MISTAKE_L;
				break;
			case eType.MISTAKE_ENEMY:
				start = (int)eSprite.MISTAKE_R;
				end = (int)eSprite.MISTAKE_R;
				break;
		}
		// Sprites of other types are not touched, so several telops can be visible at once.
		for(int i = start; i <= end; i++)
		{
			m_Sprite[i].SetVisible(true);
			m_Sprite[i].AnimPlay(0);
		}

		m_AutoEndTimer[(int)type] = time;
	}

	/// <summary>
	/// Hides the type's run, stops slot-0 animation on each sprite, then clears its timer so Update
	/// no longer counts it down. Update calls this when a countdown ends; calling it for a type
	/// that is not showing just hides sprites that are already hidden.
	/// </summary>
	public void Stop(eType type)
	{
		int start = 0;
		int end = 0;

		// Same type-to-range table as Play; a range changed in one switch but not the other would
		// leave sprites visible or hide the wrong ones.
		switch(type)
		{
			case eType.FIGHT:
				start = (int)eSprite.FIGHT_BASE;
				end = (int)eSprite.FIGHT_W03;
				break;
			case eType.DRAW:
				start = (int)eSprite.DRAW;
				end = (int)eSprite.DRAW_W02;
				break;
			case eType.GIVEUP:
				start = (int)eSprite.GIVEUP_01;
				end = (int)eSprite.GIVEUP_W02;
				break;
			case eType.KO:
				start = (int)eSprite.KO_01;
				end = (int)eSprite.KO_W01;
				break;
			case eType.LOSE:
				start = (int)eSprite.LOSE_01;
				end = (int)eSprite.LOSE_04;
				break;
			case eType.WIN:
				start = (int)eSprite.WIN_01;
				end = (int)eSprite.WIN_W03;
				break;
			case eType.COUNT_1:
				start = (int)eSprite.COUNT_1;
				end = (int)eSprite.COUNT_1_W02;
				break;
			case eType.COUNT_2:
				start = (int)eSprite.COUNT_2;
				end = (int)eSprite.COUNT_2_W02;
				break;
			case eType.COUNT_3:
				start = (int)eSprite.COUNT_3;
				end = (int)eSprite.COUNT_3_W02;
				break;
			case eType.REVERSE_PLAYER:
				start = (int)eSprite.REVERSE_L;
				end = (int)eSprite.REVERSE_L_W02;
				break;
			case eType.REVERSE_ENEMY:
				start = (int)eSprite.REVERSE_R;
				end = (int)eSprite.REVERSE_R_W02;
				break;
			case eType.SUPER_ATTACK:
				start = (int)eSprite.SUPER_ATTACK_01;
				end = (int)eSprite.SUPER_ATTACK_W;
				break;
			case eType.CRITICAL:
				start = (int)eSprite.CRITICAL_01;
				end = (int)eSprite.CRITICAL_W;
				break;
			case eType.CONGRATULATIONS:
				start = (int)eSprite.CONGRATULATIONS_1;
				end = (int)eSprite.CONGRATULATIONS_W_2;
				break;
			case eType.CUT_PLAYER:
				start = (int)eSprite.CUT_L;
				end = (int)eSprite.CUT_L_W02;
				break;
			case eType.CUT_ENEMY:
				start = (int)eSprite.CUT_R;
				end = (int)eSprite.CUT_R_W02;
				break;
			case eType.TOUCH_PLAYER:
				start = (int)eSprite.TOUCH_L;
				end = (int)eSprite.TOUCH_L_W02;
				break;
			case eType.TOUCH_ENEMY:
				start = (int)eSprite.TOUCH_R;
				end = (int)eSprite.TOUCH_R_W02;
				break;
			case eType.MISTAKE_PLAYER:
				start = (int)eSprite.MISTAKE_L;
				end = (int)eSprite.MISTAKE_L;
				break;
			case eType.MISTAKE_ENEMY:
				start = (int)eSprite.MISTAKE_R;
				end = (int)eSprite.MISTAKE_R;
				break;
		}
		for(int i = start; i <= end; i++)
		{
			m_Sprite[i].SetVisible(false);
			m_Sprite[i].AnimStop(0);
		}

		// -1 marks the type idle; a new countdown needs another Play with a positive time.
		m_AutoEndTimer[(int)type] = -1.0f;
	}
}
