/*
 * Shows a direction arrow that points up for a positive value, down for a negative one and hides
 * itself for zero, cycling through four frames per direction. Initialize builds the object,
 * registers the eight atlas entries, then sets the value and starts the timer. Update advances the
 * frame, and ChangeDispSprite turns frame plus direction into a sprite index.
 */
using UnityEngine;

/// <summary>
/// 方向切り替えアイコンクラス
/// </summary>
public class IconArrowUpDown : IconBase
{
	/// <summary>
	/// 呼び出しパターンの番号.
	/// </summary>
	public enum eParamCond
	{
		UP,
		DOWN,
		PARAM_0,
		MAX,
	};

	/// <summary>
	/// 表示リソース.
	/// </summary>
	public enum eSettingSub
	{
		ARROW_UP_00,
		ARROW_UP_01,
		ARROW_UP_02,
		ARROW_UP_03,

		ARROW_DOWN_00,
		ARROW_DOWN_01,
		ARROW_DOWN_02,
		ARROW_DOWN_03,

		MAX,

		/// <summary>
		/// Four frames per direction; the DOWN frames sit right after the UP ones, so a down
		/// frame's index is its frame number plus 4.
		/// </summary>
		ANIMATION_MAX = ARROW_UP_03 + 1,
	};

	protected int m_CheckParam;
	protected eParamCond m_ParamCond;			// 呼び出しパターンの番号.

	/// <summary>
	/// Current frame number within a direction, kept in 0 to 3.
	/// </summary>
	protected int m_ArrowAnimation;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		m_CheckParam = 0;
		m_ParamCond = eParamCond.PARAM_0;

		m_ArrowAnimation = 0;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if (m_BootAnimeFlag && m_SpriteParamNum >= 2) {
			m_AnimeTimer += Time.deltaTime;
			float diffTime = m_AnimeTimer - m_AnimeChangeTime;
			if (diffTime >= 0.0f) {
				// Counts the steps that have elapsed, so a late update can skip frames: with a
				// change time of 0.1 and a timer of 0.25, diff is 0.15, n is 2, the frame moves
				// two steps and the timer keeps 0.05.
				int n = (int)(diffTime / m_AnimeChangeTime) + 1;
				int no = (m_ArrowAnimation + n) % (int)eSettingSub.ANIMATION_MAX;
				m_AnimeTimer %= m_AnimeChangeTime;
				ChangeDispSprite(no);
			}
		}
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="spriteInit">Sprite init.</param>
	public static IconArrowUpDown Initialize(GameSpriteMan.SpriteInit spriteInitBase, Transform parent, GameSpriteMan.SpriteInit[] spriteInit, int checkParam, float time)
	{
		GameObject gameObject = null;
		IconArrowUpDown script = null;
		{
			gameObject = new GameObject(spriteInitBase.m_Name);
			if (parent != null) {
				gameObject.transform.parent = parent;
			}
			// AddComponent on the new active object runs Awake at once, so the defaults are set
			// before the calls below.
			script = gameObject.AddComponent<IconArrowUpDown>();
			{
				script.SetTextureAtlas(spriteInit);

				script.InitSprite(spriteInitBase);
				script.SetPosition(spriteInitBase.m_Rect.x, spriteInitBase.m_Rect.y, spriteInitBase.m_Depth);

				// Runs after SetTextureAtlas because it picks a sprite from the registered
				// entries.
				script.ChangeDisp(checkParam);

				script.StartAnime(time);
			}
		}
		return script;
	}

	/// <summary>
	/// テクスチャアトラスを使っているなら情報を登録.
	/// </summary>
	/// <param name="spriteInit">Sprite init.</param>
	public override void SetTextureAtlas(GameSpriteMan.SpriteInit[] spriteInit)
	{
		// With fewer than eight entries the atlas stays unregistered; when more are passed, only
		// the first eight are copied.
		if (spriteInit.Length < (int)eSettingSub.MAX) {
			Debug.LogError("Error : Use atlas data count, Need count difference. (" + spriteInit.Length + " <= " + (int)eSettingSub.MAX + ") object:" + transform.name);
			return;
		}

		m_SpriteParamNum = spriteInit.Length;
		m_SpriteParam = new IconBase.SpriteChangeTexture[m_SpriteParamNum];
		for (int i = 0; i < (int)eSettingSub.MAX; i++) {
			m_SpriteParam[i] = new IconBase.SpriteChangeTexture(spriteInit[i].m_Rect , spriteInit[i].m_TexUv , spriteInit[i].m_Rot , spriteInit[i].m_Tex);
		}

		m_Behavior = eBehavior.TEXTURE_PACKER;
	}

	/// <summary>
	/// 見た目を変える.
	/// </summary>
	public override void ChangeDisp(int checkParam)
	{
		m_CheckParam = checkParam;
		if (m_CheckParam == 0) {
			m_ParamCond = eParamCond.PARAM_0;
		}
		else {
			m_ParamCond = (m_CheckParam > 0) ? eParamCond.UP : eParamCond.DOWN;
		}
		ChangeDispSprite(m_ArrowAnimation);
	}
	private void ChangeDispSprite(int anime)
	{
		m_ArrowAnimation = anime >= (int)eSettingSub.ANIMATION_MAX ? 0 : anime;
		// For example, DOWN at frame 2 gives 2 + 4 = 6, which is ARROW_DOWN_02.
		int index = m_ArrowAnimation + (m_ParamCond == eParamCond.DOWN ? (int)eSettingSub.ANIMATION_MAX : 0);
		base.ChangeDisp(index);

		bool visible = GetVisible();
		// Keeps the current visibility but forces hiding when the value is zero.
		if (m_ParamCond == eParamCond.PARAM_0) {
			visible = false;
		}
		SetVisible(visible, false);
	}
}
