/*
 * Shows a modal message window built from separate frame sprites, an optional set of buttons and
 * one text mesh, all on the screen-fade layer. Awake reads a CSV sprite layout once, builds every
 * piece and hides it. OpenDialog wraps the message into rows and uses the row count to size the
 * frame and place the text and buttons; it can also suspend a caller script. While that script is
 * suspended, Update polls the buttons, records the pushed one, plays a menu sound, closes the
 * window and re-enables the caller, which can then read GetPushButton. CloseDialog hides every
 * piece, and it is the only way to close a window opened without a caller script.
 */
using System;
using UnityEngine;

public class ApplicationDialog : MonoSingleton<ApplicationDialog>
{
	/// <summary>
	/// The order here is the row order of the off/on sprite-pair table in Awake, and each value
	/// indexes m_Button.
	/// </summary>
	public enum eButton
	{
		OK = 0,
		YES,
		NO,
		STOP,
		MAX
	}

	private enum eFont
	{
		MESSAGE_01 = 0,
		MAX
	}

	public enum eType
	{
		MESSAGE = 0,
		OK,
		YES_NO,
		STOP,
		MAX
	}

	/// <summary>
	/// Each value is also the row index of the CSV layout row that sets up that sprite, so
	/// reordering entries means reordering the layout rows to match.
	/// </summary>
	private enum eSprite
	{
		INNER = 0,
		LU,
		LD,
		RU,
		RD,
		U,
		D,
		L,
		R,
		YES_OFF,
		YES_ON,
		NO_OFF,
		NO_ON,
		OK_OFF,
		OK_ON,
		STOP_OFF,
		STOP_ON,
		MAX
	}

	public const float WINDOW_DEFAULT_WIDTH = 420f;

	public const float WINDOW_DEFAULT_HEIGHT = 28f;

	/// <summary>
	/// Number of characters after which setText breaks a line when auto wrapping is requested.
	/// </summary>
	public const int LINE_STRING_MAX = 20;

	[SerializeField]
	private TextAsset m_DialogSpriteLayout;

	private GameObject m_RootObject;

	private GameSpriteMan.SpriteInit[] m_SpriteInit;

	private GameSprite2D[] m_Sprite;

	private GameButton[] m_Button;

	private GameFont[] m_Font;

	/// <summary>
	/// Script that stays disabled while the dialog waits for input and is re-enabled when a button
	/// is pushed or the dialog closes; null when the dialog was opened without one.
	/// </summary>
	private MonoBehaviour m_RequestClass;

	private GameFontMan.GameFontInit[] m_FontInit = new GameFontMan.GameFontInit[] { new GameFontMan.GameFontInit(GameFontMan.eFontType.JAPANESE, 0f, 0f, string.Empty) };

	/// <summary>
	/// Last button recorded by Update; it keeps its value across dialogs until another push
	/// overwrites it.
	/// </summary>
	private ApplicationDialog.eButton m_PushButton;

	/// <summary>
	/// Row count set by setText and then raised by one in OpenDialog; it drives the frame height,
	/// the text position and the button offset.
	/// </summary>
	private int m_TextRow;

	private float m_ButtonOffsetSize;

	/// <summary>
	/// Size of one text row; OpenDialog multiplies its height by the row count.
	/// </summary>
	private Vector2 m_BaseSize;

	private void Awake()
	{
		// Layout rows are read in eSprite order, so row i becomes the sprite init for sprite i.
		CsvToArray csvToArray = new CsvToArray(this.m_DialogSpriteLayout);
		this.m_RootObject = new GameObject("ApplicationDialog");
		this.m_RootObject.transform.parent = base.gameObject.transform;
		Transform parent = this.m_RootObject.transform;
		this.m_SpriteInit = new GameSpriteMan.SpriteInit[(int)eSprite.MAX];
		this.m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		// The same shift is applied to every sprite's depth and to the font's depth, so the window
		// pieces keep their order relative to each other.
		float depthOffset = -0.2f;
		for (int i = 0; i < (int)eSprite.MAX; i++)
		{
			this.m_SpriteInit[i] = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInit(csvToArray.GetArray(i));
			this.m_SpriteInit[i].m_Depth += depthOffset;
			this.m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(this.m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, parent, null);
			this.m_Sprite[i].SetVisible(false);
			this.m_Sprite[i].GetGameObject().layer = (int)GameSpriteMan.eLayer.SCREEN_FADE;
		}
		this.setSize(ApplicationDialog.WINDOW_DEFAULT_WIDTH, ApplicationDialog.WINDOW_DEFAULT_HEIGHT);
		this.SetBaseSize(ApplicationDialog.WINDOW_DEFAULT_WIDTH, ApplicationDialog.WINDOW_DEFAULT_HEIGHT);
		this.m_Button = new GameButton[(int)eButton.MAX];
		// Rows follow eButton order and give the off and on sprite for each button, reusing the
		// sprite inits loaded above.
		ApplicationDialog.eSprite[,] buttonSprite = new ApplicationDialog.eSprite[,]
		{
			{
				ApplicationDialog.eSprite.OK_OFF,
				ApplicationDialog.eSprite.OK_ON
			},
			{
				ApplicationDialog.eSprite.YES_OFF,
				ApplicationDialog.eSprite.YES_ON
			},
			{
				ApplicationDialog.eSprite.NO_OFF,
				ApplicationDialog.eSprite.NO_ON
			},
			{
				ApplicationDialog.eSprite.STOP_OFF,
				ApplicationDialog.eSprite.STOP_ON
			}
		};
		for (int j = 0; j < (int)eButton.MAX; j++)
		{
			this.m_Button[j] = MonoSingleton<GameButtonMan>.instance.Create(this.m_SpriteInit[(int)buttonSprite[j, 0]], this.m_SpriteInit[(int)buttonSprite[j, 1]], parent);
			this.m_Button[j].SetVisible(false);
			this.m_Button[j].SetLayer(GameSpriteMan.eLayer.SCREEN_FADE);
		}
		this.m_Font = new GameFont[(int)eFont.MAX];
		for (int k = 0; k < (int)eFont.MAX; k++)
		{
			this.m_Font[k] = MonoSingleton<GameFontMan>.instance.Create(this.m_FontInit[k], parent);
			this.m_Font[k].SetColor(1f, 1f, 1f, 1f);
			this.m_Font[k].SetSize(0.6f);
			this.m_Font[k].SetVisible(false);
			this.m_Font[k].SetPosition(480f, 336f, 1.3f + depthOffset);
			this.m_Font[k].SetLineSpacing(0.525f);
			this.m_Font[k].GetInstance().layer = (int)GameSpriteMan.eLayer.SCREEN_FADE;
		}
		for (int l = 0; l < (int)eFont.MAX; l++)
		{
			// Centre anchoring keeps the text centred on x 480 whatever its width.
			this.m_Font[l].gameObject.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
		}
		this.m_TextRow = 0;
		this.m_ButtonOffsetSize = 8f;
		// Stays disabled so that Update polls buttons only while a caller script is waiting.
		base.enabled = false;
	}

	private void Update()
	{
		// Runs only while enabled, and OpenDialog enables it only when given a caller script.
		for (int i = 0; i < (int)eButton.MAX; i++)
		{
			if (this.m_Button[i].IsButton())
			{
				this.m_PushButton = (ApplicationDialog.eButton)i;
				base.enabled = false;
				this.m_RequestClass.enabled = true;
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001, false);
				this.CloseDialog();
			}
		}
	}

	/// <summary>
	/// Returns the number of occurrences of c times the length of c; for a one-character c such as
	/// a newline this is the count, so "a\nb\nc" gives 2.
	/// </summary>
	public int countString(string s, string c)
	{
		return s.Length - s.Replace(c, string.Empty).Length;
	}

	private void setText(string text, bool auto_row = false)
	{
		int lineStringMax = ApplicationDialog.LINE_STRING_MAX;
		// With auto_row, a 45-character text gets 2 newlines, at positions 20 and then 41, because
		// each inserted newline pushes the next cut one place further; m_TextRow becomes 2.
		// Without auto_row, the row count equals the newline count, so "a\nb" gives 1. OpenDialog
		// then adds one in both cases.
		int insertNum = text.Length / lineStringMax;
		int insertPos = lineStringMax;
		this.m_TextRow = 1;
		if (auto_row)
		{
			this.m_TextRow = text.Length / ApplicationDialog.LINE_STRING_MAX;
			for (int i = 0; i < insertNum; i++)
			{
				text = text.Insert(insertPos, "\n");
				insertPos += 21;
			}
		}
		else
		{
			this.m_TextRow = this.countString(text, "\n");
		}
		this.m_Font[(int)eFont.MESSAGE_01].SetText(text);
	}

	/// <summary>
	/// Centres the inner panel at (480, 320) and places the edge strips and corners just outside
	/// it. Vertical offsets are half the height plus 15 and horizontal offsets half the width plus
	/// 16, and the strips are 32 thick. A width of 420 puts the left edge at 480 - 226 = 254.
	/// </summary>
	public void setSize(float width, float height)
	{
		Vector2 size = new Vector2(width, height);
		Vector2 pos = new Vector2(480f, 320f);
		this.m_Sprite[(int)eSprite.INNER].SetVertices(size.x + 2f, size.y, true);
		this.m_Sprite[(int)eSprite.INNER].SetPosition(pos);
		this.m_Sprite[(int)eSprite.U].SetPosition(new Vector2(pos.x, pos.y - (size.y * 0.5f + 15f)));
		this.m_Sprite[(int)eSprite.U].SetVertices(size.x + 2f, 32f, true);
		this.m_Sprite[(int)eSprite.D].SetPosition(new Vector2(pos.x, pos.y + (size.y * 0.5f + 15f)));
		this.m_Sprite[(int)eSprite.D].SetVertices(size.x + 2f, 32f, true);
		this.m_Sprite[(int)eSprite.L].SetPosition(new Vector2(pos.x - (size.x * 0.5f + 16f), pos.y));
		this.m_Sprite[(int)eSprite.L].SetVertices(32f, size.y, true);
		this.m_Sprite[(int)eSprite.R].SetPosition(new Vector2(pos.x + (size.x * 0.5f + 16f), pos.y));
		this.m_Sprite[(int)eSprite.R].SetVertices(32f, size.y, true);
		this.m_Sprite[(int)eSprite.LU].SetPosition(new Vector2(pos.x - (size.x * 0.5f + 16f), pos.y - (size.y * 0.5f + 15f)));
		this.m_Sprite[(int)eSprite.LD].SetPosition(new Vector2(pos.x - (size.x * 0.5f + 16f), pos.y + (size.y * 0.5f + 15f)));
		this.m_Sprite[(int)eSprite.RU].SetPosition(new Vector2(pos.x + (size.x * 0.5f + 16f), pos.y - (size.y * 0.5f + 15f)));
		this.m_Sprite[(int)eSprite.RD].SetPosition(new Vector2(pos.x + (size.x * 0.5f + 16f), pos.y + (size.y * 0.5f + 15f)));
	}

	public void OpenDialog(string message, bool autoRow, ApplicationDialog.eType type = ApplicationDialog.eType.MESSAGE, MonoBehaviour script = null)
	{
		// Shows the inner panel, corners and edges; the button sprite entries after R stay hidden,
		// because buttons are shown through m_Button.
		for (int i = (int)eSprite.INNER; i <= (int)eSprite.R; i++)
		{
			this.m_Sprite[i].SetVisible(true);
		}
		this.setText(message, autoRow);
		this.m_Font[(int)eFont.MESSAGE_01].SetVisible(true);
		this.m_TextRow++;
		float heightOffset = 0f;
		float textOffsetY = -16f;
		// MESSAGE shows no buttons and keeps the smaller text offset with no extra height. For OK
		// with 3 rows, the button sits 8*3+16 = 40 below its base, the text moves to y 336 - 24 -
		// 38 = 274 and the frame height becomes 28*3+33 = 117.
		switch (type)
		{
		case ApplicationDialog.eType.OK:
			this.m_Button[(int)eButton.OK].SetVisible(true);
			this.m_Button[(int)eButton.OK].SetPosOffset(0f, this.m_ButtonOffsetSize * (float)this.m_TextRow + 16f);
			textOffsetY = -38f;
			heightOffset = 33f;
			break;
		case ApplicationDialog.eType.YES_NO:
			this.m_Button[(int)eButton.YES].SetVisible(true);
			this.m_Button[(int)eButton.NO].SetVisible(true);
			this.m_Button[(int)eButton.YES].SetPosOffset(0f, this.m_ButtonOffsetSize * (float)this.m_TextRow + 16f);
			this.m_Button[(int)eButton.NO].SetPosOffset(0f, this.m_ButtonOffsetSize * (float)this.m_TextRow + 16f);
			textOffsetY = -38f;
			heightOffset = 33f;
			break;
		case ApplicationDialog.eType.STOP:
			this.m_Button[(int)eButton.STOP].SetVisible(true);
			this.m_Button[(int)eButton.STOP].SetPosOffset(0f, this.m_ButtonOffsetSize * (float)this.m_TextRow + 16f);
			textOffsetY = -38f;
			heightOffset = 33f;
			break;
		}
		this.m_Font[(int)eFont.MESSAGE_01].SetPosition(new Vector2(480f, 336f - this.m_ButtonOffsetSize * (float)this.m_TextRow + textOffsetY));
		this.setSize(this.m_BaseSize.x, this.m_BaseSize.y * (float)this.m_TextRow + heightOffset);
		// With a script, the caller is paused and Update starts polling. Without one, nothing
		// polls, so the window stays up until CloseDialog is called.
		if (script != null)
		{
			script.enabled = false;
			this.m_RequestClass = script;
			base.enabled = true;
		}
		else
		{
			base.enabled = false;
			this.m_RequestClass = null;
		}
	}

	/// <summary>
	/// Hides every button, sprite and font, stops polling, and resumes the caller script stored by
	/// OpenDialog if there is one.
	/// </summary>
	public void CloseDialog()
	{
		for (int i = 0; i < (int)eButton.MAX; i++)
		{
			this.m_Button[i].SetVisible(false);
		}
		for (int j = 0; j < (int)eSprite.MAX; j++)
		{
			this.m_Sprite[j].SetVisible(false);
		}
		for (int k = 0; k < (int)eFont.MAX; k++)
		{
			this.m_Font[k].SetVisible(false);
		}
		base.enabled = false;
		if (this.m_RequestClass != null)
		{
			this.m_RequestClass.enabled = true;
		}
	}

	/// <summary>
	/// Reads the button state directly, whether or not Update is polling.
	/// </summary>
	public bool IsButton(ApplicationDialog.eButton type)
	{
		return this.m_Button[(int)type].IsButton();
	}

	public ApplicationDialog.eButton GetPushButton()
	{
		return this.m_PushButton;
	}

	public void SetLineSpacing(float spacing)
	{
		for (int i = 0; i < (int)eFont.MAX; i++)
		{
			this.m_Font[i].SetLineSpacing(spacing);
		}
	}

	/// <summary>
	/// Affects only later OpenDialog calls; a frame already on screen keeps its size.
	/// </summary>
	public void SetBaseSize(float w = ApplicationDialog.WINDOW_DEFAULT_WIDTH, float h = ApplicationDialog.WINDOW_DEFAULT_HEIGHT)
	{
		this.m_BaseSize = new Vector2(w, h);
	}
}
