/*
 * Fades the whole screen through one screen-sized sprite whose alpha Update moves toward 1 or 0 at
 * three units per second, so a fade takes about a third of a second. FadeOut and FadeIn are meant
 * to be polled each frame: the first call starts the fade and later calls report when it is done.
 * Once Update settles the alpha, it returns the phase to UNPROCESSED, and the IsFinish methods
 * still report completion in that state.
 */
using UnityEngine;

public class FadeScreen : MonoSingleton<FadeScreen>
{
	private enum Phase
	{
		UNPROCESSED,
		FADE_OUT,
		FADE_IN
	}

	private enum eSprite
	{
		FADE_FULL,
		MAX
	}

	private GameSprite2D[] m_Sprite;

	private FadeScreen.Phase m_Phase;

	private float m_Alpha;

	public override void Init()
	{
		this.m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		Rect pos = new Rect(480f, 320f, 960f, 640f);
		Rect uv = new Rect(0f, 0f, 32f, 32f);
		this.m_Sprite[(int)eSprite.FADE_FULL] = MonoSingleton<GameSpriteMan>.instance.Create(pos, uv, false, 2f, GameSpriteMan.eOriginMode.CENTER, null, MonoSingleton<GlobalScriptMan>.instance.transform, "FADE_SCREEN", null);
		this.m_Sprite[(int)eSprite.FADE_FULL].GetGameObject().layer = 30;
		this.m_Sprite[(int)eSprite.FADE_FULL].SetVertices((float)Screen.width, (float)Screen.height, false);
		this.m_Sprite[(int)eSprite.FADE_FULL].SetColor(0f, 0f, 0f, 0f);
		this.m_Alpha = 0f;
		this.m_Phase = FadeScreen.Phase.UNPROCESSED;
	}

	private void Update()
	{
		switch (this.m_Phase)
		{
		case FadeScreen.Phase.FADE_OUT:
			// Alpha can pass 1 for one frame; the next frame clamps it and ends the fade.
			if (this.m_Alpha >= 1f)
			{
				this.m_Alpha = 1f;
				this.m_Phase = FadeScreen.Phase.UNPROCESSED;
			}
			else
			{
				this.m_Alpha += Time.deltaTime * 3f;
			}
			this.m_Sprite[(int)eSprite.FADE_FULL].SetAlpha(this.m_Alpha);
			break;
		case FadeScreen.Phase.FADE_IN:
			if (this.m_Alpha <= 0f)
			{
				this.m_Alpha = 0f;
				this.m_Phase = FadeScreen.Phase.UNPROCESSED;
			}
			else
			{
				this.m_Alpha -= Time.deltaTime * 3f;
			}
			this.m_Sprite[(int)eSprite.FADE_FULL].SetAlpha(this.m_Alpha);
			break;
		}
	}

	/// <summary>
	/// Returns false on the call that starts the fade, and true once alpha has reached 1 while
	/// still in FADE_OUT. A call made after Update has already moved to UNPROCESSED starts a new
	/// fade from 0.
	/// </summary>
	public bool FadeOut()
	{
		bool result = false;
		if (this.m_Phase != FadeScreen.Phase.FADE_OUT)
		{
			this.m_Alpha = 0f;
			this.m_Phase = FadeScreen.Phase.FADE_OUT;
		}
		else if (this.m_Alpha >= 1f)
		{
			result = true;
		}
		return result;
	}

	public bool FadeIn()
	{
		bool result = false;
		if (this.m_Phase != FadeScreen.Phase.FADE_IN)
		{
			this.m_Alpha = 1f;
			this.m_Phase = FadeScreen.Phase.FADE_IN;
		}
		else if (this.m_Alpha <= 0f)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Also true after the fade has settled, but false while fading in, even when alpha is still at
	/// 1.
	/// </summary>
	public bool IsFinishFadeOut()
	{
		bool result = false;
		if (this.m_Phase == FadeScreen.Phase.FADE_OUT || this.m_Phase == FadeScreen.Phase.UNPROCESSED)
		{
			if (this.m_Alpha >= 1f)
			{
				result = true;
			}
		}
		return result;
	}

	public bool IsFinishFadeIn()
	{
		bool result = false;
		if (this.m_Phase == FadeScreen.Phase.FADE_IN || this.m_Phase == FadeScreen.Phase.UNPROCESSED)
		{
			if (this.m_Alpha <= 0f)
			{
				result = true;
			}
		}
		return result;
	}

	public void SetFadeOn()
	{
		this.m_Alpha = 1f;
		this.m_Sprite[(int)eSprite.FADE_FULL].SetAlpha(this.m_Alpha);
	}

	public void SetFadeOff()
	{
		this.m_Alpha = 0f;
		this.m_Sprite[(int)eSprite.FADE_FULL].SetAlpha(this.m_Alpha);
	}

	/// <summary>
	/// Keeps the current alpha, so recolouring does not interrupt a fade.
	/// </summary>
	public void SetColor(float r, float g, float b)
	{
		this.m_Sprite[(int)eSprite.FADE_FULL].SetColor(r, g, b, this.m_Alpha);
	}

	/// <summary>
	/// Leaves the phase unchanged, so a running fade carries on from the new value.
	/// </summary>
	public void SetForceAlpha(float a)
	{
		this.m_Alpha = a;
		this.m_Sprite[(int)eSprite.FADE_FULL].SetAlpha(this.m_Alpha);
	}

	public float GetAlpha()
	{
		return this.m_Alpha;
	}
}
