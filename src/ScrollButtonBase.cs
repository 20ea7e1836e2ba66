/*
 * Drives a scrollbar thumb made of up to six sprites: a body stretched to the fraction of the
 * content that one page shows, optional end pieces, and optional ON_ variants of each. Initialize
 * calls SetTextureAtlas, InitDispParam and InitSprite in that order, because the travel range
 * needs the body size from the atlas and the sprites need both. The thumb offset m_Move is clamped
 * to the body's free travel. It is set from code through ChangeDisp or ChangeDispRate, or by
 * dragging the first touch in UpdateInput. SetScaleSprite turns the offset into sprite positions
 * and the screen hit centre.
 */
using UnityEngine;

public class ScrollButtonBase : DispObject {
	public enum eDir : int {
		HORIZON,
		VERTICAL,
		MAX
	}

	public enum eSetting : int {
		TOP,
		BODY,
		BOTTOM,
		ON_TOP,
		ON_BODY,
		ON_BOTTOM,
		MAX
	}

	/// <summary>
	/// InitDispParam raises m_PageMax and m_PageSize to at least 1 and uses m_Move as the starting
	/// offset. m_LittleVanish hides the whole control whenever one page covers all the content.
	/// </summary>
	public struct InitParam {
		public eDir m_Dir;
		public float m_PageMax;
		public float m_PageSize;
		public float m_Move;
		public bool m_LittleVanish;

		public InitParam(eDir dir, float max, float page, float move = 0f, bool vanish = false) {
			m_Dir = dir;
			m_PageMax = max;
			m_PageSize = page;
			m_Move = move;
			m_LittleVanish = vanish;
		}
	}

	protected GameSpriteMan.SpriteInit m_SpriteInitBase;
	protected GameSprite2D[] m_Sprite;
	protected eDir m_Dir;
	protected bool m_UsePiece;
	protected bool m_UseOn;
	protected bool m_LittleVanish;
	protected Vector2 m_BodySize;
	protected Vector2 m_BodySizeWorld;
	protected Vector2 m_PieceSize;
	protected Vector2 m_PieceSizeWorld;
	protected float m_PageMax;
	protected float m_PageSize;
	/// <summary>
	/// Thumb length as a fraction of the body, page size over page max capped at 1. The travel
	/// range m_MoveMax is the body length times one minus this.
	/// </summary>
	protected float m_Percent;
	protected float m_MovePageMax;
	protected float m_MoveMax;
	protected float m_Move;
	protected float m_MoveRate;
	protected Vector2 m_ButtonScreenPos;
	/// <summary>
	/// Captured when a touch begins inside the hit box, so a drag moves relative to where it
	/// started.
	/// </summary>
	protected Vector2 m_PushPos;
	protected float m_PushMove;
	protected bool m_Touch;
	protected GameSpriteMan.SpriteInit[] m_SpriteParam;

	private void Awake() {
		m_Visible = true;
		m_ScreenPos = Vector3.zero;
		m_Position = Vector3.zero;
		m_Rot = Vector3.zero;
		m_Scale = Vector2.one;

		m_Sprite = null;
		m_Dir = eDir.HORIZON;
		m_UsePiece = false;
		m_UseOn = false;
		m_LittleVanish = false;
		m_BodySize = Vector2.zero;
		m_BodySizeWorld = Vector2.zero;
		m_PieceSize = Vector2.zero;
		m_PieceSizeWorld = Vector2.zero;
		m_PageMax = 0f;
		m_PageSize = 0f;
		m_Percent = 0f;
		m_MovePageMax = 0f;
		m_MoveMax = 0f;
		m_Move = 0f;
		m_MoveRate = 0f;
		m_ButtonScreenPos = Vector2.zero;
		m_PushPos = Vector2.zero;
		m_PushMove = 0f;
		m_Touch = false;
		// Allocated here because AddComponent runs Awake at once, before SetTextureAtlas fills it.
		m_SpriteParam = new GameSpriteMan.SpriteInit[(int)eSetting.MAX];
	}

	private void Update() {
		// Empty
	}

	private void OnDestroy() {
		// Empty
	}

	/// <summary>
	/// Only names, parents and positions the object. SetTextureAtlas, InitDispParam and InitSprite
	/// must follow, since ChangeDisp and SetVisible index m_Sprite, which stays null until
	/// InitSprite.
	/// </summary>
	public static ScrollButtonBase Create(GameSpriteMan.SpriteInit spriteInitBase, Transform parent = null) {
		GameObject obj = new GameObject(spriteInitBase.m_Name);

		if (parent != null) {
			obj.transform.parent = parent;
		}

		ScrollButtonBase button = obj.AddComponent<ScrollButtonBase>();
		button.SetPosition(spriteInitBase.m_Rect.x, spriteInitBase.m_Rect.y, spriteInitBase.m_Depth);

		return button;
	}

	public static ScrollButtonBase Initialize(GameSpriteMan.SpriteInit spriteInitBase, Transform parent, GameSpriteMan.SpriteInit[] spriteInit, InitParam initParam) {
		GameObject obj = new GameObject(spriteInitBase.m_Name);

		if (parent != null) {
			obj.transform.parent = parent;
		}

		ScrollButtonBase button = obj.AddComponent<ScrollButtonBase>();
		button.SetTextureAtlas(spriteInit);
		button.InitDispParam(initParam);
		button.InitSprite(spriteInitBase);
		button.SetPosition(spriteInitBase.m_Rect.x, spriteInitBase.m_Rect.y, spriteInitBase.m_Depth);

		return button;
	}

	public void SetTextureAtlas(GameSpriteMan.SpriteInit[] spriteInit) {
		// Needs exactly one entry per setting and a body texture. Otherwise it logs and returns
		// before changing any field.
		if (spriteInit.Length != (int)eSetting.MAX) {
			Debug.LogError("Error : Use atlas data count, Need count difference. (" + spriteInit.Length + " != " + (int)eSetting.MAX + ") object:" + transform.name);
			return;
		}

		if (spriteInit[(int)eSetting.BODY].m_Tex == null) {
			Debug.LogError("Error : Necessary texture dataUse nothing. object:" + transform.name);
			return;
		}

		for (int i = 0; i < (int)eSetting.MAX; i++) {
			m_SpriteParam[i] = new GameSpriteMan.SpriteInit(spriteInit[i]);
		}

		m_BodySize = new Vector2(spriteInit[(int)eSetting.BODY].m_Rect.width, spriteInit[(int)eSetting.BODY].m_Rect.height);
		Vector3 bodyWorld = MonoSingleton<GameScreenMan>.instance.GetDistance2D(m_BodySize.x, m_BodySize.y, 0f);
		m_BodySizeWorld = new Vector2(bodyWorld.x, bodyWorld.y);

		// When both end textures exist, the end-piece size comes from the top rect, and the ON_
		// variants count only if all three exist. Otherwise only ON_BODY is checked and the piece
		// size is zero, so the piece's world size is computed from -2 on each axis.
		if (spriteInit[(int)eSetting.TOP].m_Tex != null && spriteInit[(int)eSetting.BOTTOM].m_Tex != null) {
			m_UsePiece = true;
			m_UseOn = (spriteInit[(int)eSetting.ON_TOP].m_Tex != null && spriteInit[(int)eSetting.ON_BODY].m_Tex != null && spriteInit[(int)eSetting.ON_BOTTOM].m_Tex != null);
			m_PieceSize = new Vector2(spriteInit[(int)eSetting.TOP].m_Rect.width, spriteInit[(int)eSetting.TOP].m_Rect.height);
		}
		else {
			m_UsePiece = false;
			m_UseOn = (spriteInit[(int)eSetting.ON_BODY].m_Tex != null);
			m_PieceSize = Vector2.zero;
		}

		Vector3 pieceWorld = MonoSingleton<GameScreenMan>.instance.GetDistance2D(m_PieceSize.x - 2f, m_PieceSize.y - 2f, 0f);
		m_PieceSizeWorld = new Vector2(pieceWorld.x, pieceWorld.y);
	}

	/// <summary>
	/// Max 10 and page 4 give a percent of 0.4, so a horizontal body 200 wide travels 120. A page
	/// of 12 caps the percent at 1 and the travel at 0. The forced ChangeDisp then clamps init into
	/// the new range and moves even inactive sprites.
	/// </summary>
	public void ChangeDispParam(float max, float page, float init) {
		m_PageMax = (max < 1f) ? 1f : max;
		m_PageSize = (page < 1f) ? 1f : page;
		m_Percent = (m_PageSize > m_PageMax) ? 1f : (m_PageSize / m_PageMax);
		m_MovePageMax = m_PageMax - m_PageSize;
		m_MoveMax = ((m_Dir == eDir.HORIZON) ? m_BodySize.x : m_BodySize.y) * (1f - m_Percent);

		ChangeDisp(init, true);
	}

	public void InitSprite(GameSpriteMan.SpriteInit spriteInitBase) {
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

		// SetScaleSprite reads m_SpriteInitBase, so it is copied before this loop. Sprites without
		// a texture are still created, but hidden.
		m_Sprite = new GameSprite2D[(int)eSetting.MAX];

		for (int i = 0; i < (int)eSetting.MAX; i++) {
			GameSpriteMan.SpriteInit init = GetSpriteInit(i);
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(init, GameSpriteMan.eOriginMode.CENTER, transform);
			SetScaleSprite(i, init.m_Rect.x, init.m_Rect.y, init.m_Depth);

			bool enable = (m_SpriteParam[i].m_Tex != null);
			m_Sprite[i].SetVisible(enable);
		}

		if (m_LittleVanish && m_Percent >= 1f) {
			SetVisible(false);
		}
	}

	/// <summary>
	/// Only active sprites move unless forced. The visibility step shows the control again on every
	/// call unless the little-vanish rule hides it.
	/// </summary>
	public void ChangeDisp(float param, bool force = false) {
		SetParam(param);

		for (int i = 0; i < (int)eSetting.MAX; i++) {
			if (m_Sprite[i].gameObject.activeSelf || force) {
				Vector3 pos = GetSpritePos(i);
				SetScaleSprite(i, pos.x, pos.y, pos.z);
			}
		}

		if (m_LittleVanish && m_Percent >= 1f) {
			SetVisible(false);
		}
		else {
			SetVisible(true);
		}
	}

	public void ChangeDispRate(float rate) {
		float move = m_MoveMax * rate;
		ChangeDisp(move);
	}

	public void InitDispParam(InitParam init) {
		m_Dir = init.m_Dir;
		m_PageMax = (init.m_PageMax < 1f) ? 1f : init.m_PageMax;
		m_PageSize = (init.m_PageSize < 1f) ? 1f : init.m_PageSize;
		m_Percent = (m_PageSize > m_PageMax) ? 1f : (m_PageSize / m_PageMax);
		m_MovePageMax = m_PageMax - m_PageSize;
		m_MoveMax = ((m_Dir == eDir.HORIZON) ? m_BodySize.x : m_BodySize.y) * (1f - m_Percent);
		m_LittleVanish = init.m_LittleVanish;

		SetParam(init.m_Move);
	}

	public virtual bool UpdateInput(bool enable = true) {
		if (!m_Visible) {
			m_Touch = false;
			return false;
		}

		if (!enable) {
			m_Touch = false;
			return false;
		}

		bool pushFlg = false;
		bool pullFlg = false;
		bool leavFlg = false;
		Vector3 screenPos = new Vector3(-1000f, -1000f, 0f);

		if (Input.touchCount > 0) {
			pushFlg = Input.GetTouch(0).phase == TouchPhase.Began;
			pullFlg = (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary);
			leavFlg = Input.GetTouch(0).phase == TouchPhase.Ended;
			// Unity counts touch y from the bottom of the screen, so it is flipped to count from
			// the top.
			screenPos = new Vector3(Input.GetTouch(0).position.x, Screen.height - Input.GetTouch(0).position.y, 0f);
		}

		if (pushFlg) {
			// Along the scroll axis, the half-extent is half the thumb plus one full end piece;
			// across it, half the body plus 2. A horizontal body 200 wide at 0.4 with pieces 10
			// wide gives 50 before ConvertAspectWH.
			float hitX = (m_Dir == eDir.HORIZON) ? m_BodySize.x * m_Percent * 0.5f + m_PieceSize.x : m_BodySize.x * 0.5f + 2f;
			float hitY = (m_Dir == eDir.VERTICAL) ? m_BodySize.y * m_Percent * 0.5f + m_PieceSize.y : m_BodySize.y * 0.5f + 2f;

			Vector2 area = MonoSingleton<GameScreenMan>.instance.ConvertAspectWH(hitX, hitY);

			if (screenPos.x < m_ButtonScreenPos.x - area.x || m_ButtonScreenPos.x + area.x < screenPos.x || screenPos.y < m_ButtonScreenPos.y - area.y || m_ButtonScreenPos.y + area.y < screenPos.y) {
				return false;
			}

			m_PushPos = screenPos;
			m_PushMove = m_Move;
			m_Touch = true;

			if (m_UseOn) {
				// Empty
			}
		}
		else if (pullFlg) {
			if (m_Touch) {
				Vector2 unit = MonoSingleton<GameScreenMan>.instance.ConvertAspectWH(1f, 1f);
				// Dividing by the size of one unit turns the screen delta back into sprite-rect
				// units. Dragging 50 units right from an offset of 30 asks for 80, which SetParam
				// then clamps.
				Vector2 posSub = new Vector2((screenPos.x - m_PushPos.x) / unit.x, (screenPos.y - m_PushPos.y) / unit.y);
				float move = (m_Dir == eDir.HORIZON) ? (m_PushMove + posSub.x) : (m_PushMove + posSub.y);

				ChangeDisp(move);
			}
		}
		else if (leavFlg) {
			if (m_UseOn) {
				// Empty
			}

			m_Touch = false;
		}
		else {
			m_Touch = false;
		}

		return m_Touch;
	}

	/// <summary>
	/// Each sprite shows only if its setting has a texture. m_Visible also gates UpdateInput.
	/// </summary>
	public override void SetVisible(bool visible) {
		if (visible && m_LittleVanish && m_Percent >= 1f) {
			visible = false;
		}

		for (int i = 0; i < (int)eSetting.MAX; i++) {
			bool enable = visible;
			enable &= (m_SpriteParam[i].m_Tex != null);

			m_Sprite[i].SetVisible(enable);
		}

		m_Visible = visible;
	}

	protected GameSpriteMan.SpriteInit GetSpriteInit(int setting) {
		GameSpriteMan.SpriteInit init = new GameSpriteMan.SpriteInit();

		Vector3 pos = GetSpritePos(setting);

		init.m_Rect = m_SpriteParam[setting].m_Rect;
		init.m_Rect.x = pos.x;
		init.m_Rect.y = pos.y;
		init.m_Depth = pos.z;
		init.m_TexUv = m_SpriteParam[setting].m_TexUv;
		init.m_Rot = m_SpriteParam[setting].m_Rot;
		init.m_Tex = m_SpriteParam[setting].m_Tex;
		init.m_Name = m_SpriteParam[setting].m_Name;

		return init;
	}

	protected Vector3 GetSpritePos(int setting) {
		Vector3 pos = Vector3.zero;

		// A fixed 480 and 320 are added to each atlas rect position, so a rect x of 10 becomes
		// 490.
		pos.x += 480f;
		pos.y += 320f;

		pos.x += m_SpriteParam[setting].m_Rect.x;
		pos.y += m_SpriteParam[setting].m_Rect.y;
		pos.z += m_SpriteParam[setting].m_Depth;

		return pos;
	}

	protected void SetParam(float param) {
		// With a travel of 120, a value of 150 becomes 120 with a rate of 1. A travel of 0 gives a
		// rate of 0 rather than dividing by zero.
		m_Move = (param < 0f) ? 0f : ((param > m_MoveMax) ? m_MoveMax : param);
		m_MoveRate = (m_MoveMax == 0f) ? 0f : (m_Move / m_MoveMax);
	}

	protected void SetScaleSprite(int setting, float x, float y, float depth) {
		Vector3 scaleItem = MonoSingleton<GameScreenMan>.instance.GetPosition2D(x, y, depth);

		if (setting == (int)eSetting.BODY) {
			m_ButtonScreenPos = new Vector2(m_SpriteInitBase.m_Rect.x, m_SpriteInitBase.m_Rect.y);
		}

		float percent = m_Percent;

		if (setting == (int)eSetting.BODY || setting == (int)eSetting.ON_BODY) {
			float[,] sizeChange = { { percent, 1f }, { 1f, percent } };
			m_Sprite[setting].SetVertices(m_BodySize.x * sizeChange[(int)m_Dir,0], m_BodySize.y * sizeChange[(int)m_Dir,1], true);
		}

		// Shifts every sprite back by half the unused body length, so at zero travel the thumb's
		// leading edge meets the body's start. A body 200 wide at 0.4 gives a thumb 80 wide
		// centred at -60, with its edge at -100.
		float[,] sizeRect = { { -0.5f + percent * 0.5f, 0f }, { 0f, -0.5f + percent * 0.5f } };
		scaleItem.x += m_BodySizeWorld.x * sizeRect[(int)m_Dir,0];
		scaleItem.y += m_BodySizeWorld.y * sizeRect[(int)m_Dir,1];

		// The top piece sits half a thumb plus half a piece before the thumb's centre, and the
		// bottom piece the same distance after it.
		if (setting == (int)eSetting.TOP || setting == (int)eSetting.ON_TOP) {
			scaleItem.x -= (m_Dir == eDir.HORIZON) ? m_BodySizeWorld.x * percent * 0.5f : 0f;
			scaleItem.y -= (m_Dir == eDir.VERTICAL) ? m_BodySizeWorld.y * percent * 0.5f : 0f;
			
			scaleItem.x -= (m_Dir == eDir.HORIZON) ? m_PieceSizeWorld.x * 0.5f : 0f;
			scaleItem.y -= (m_Dir == eDir.VERTICAL) ? m_PieceSizeWorld.y * 0.5f : 0f;
		}
		else if (setting == (int)eSetting.BOTTOM || setting == (int)eSetting.ON_BOTTOM) {
			scaleItem.x += (m_Dir == eDir.HORIZON) ? m_BodySizeWorld.x * percent * 0.5f : 0f;
			scaleItem.y += (m_Dir == eDir.VERTICAL) ? m_BodySizeWorld.y * percent * 0.5f : 0f;
			
			scaleItem.x += (m_Dir == eDir.HORIZON) ? m_PieceSizeWorld.x * 0.5f : 0f;
			scaleItem.y += (m_Dir == eDir.VERTICAL) ? m_PieceSizeWorld.y * 0.5f : 0f;
		}

		// The hit centre starts from the base rect, takes the same shift and travel in rect units,
		// and is converted to screen space at the end.
		if (setting == (int)eSetting.BODY) {
			m_ButtonScreenPos.x += m_BodySize.x * sizeRect[(int)m_Dir,0];
			m_ButtonScreenPos.y += m_BodySize.y * sizeRect[(int)m_Dir,1];
		}

		Vector3 moveDist = MonoSingleton<GameScreenMan>.instance.GetDistance2D(m_Move, m_Move, 0f);
		scaleItem.x += (m_Dir == eDir.HORIZON) ? moveDist.x : 0f;
		scaleItem.y += (m_Dir == eDir.VERTICAL) ? moveDist.y : 0f;

		if (setting == (int)eSetting.BODY) {
			m_ButtonScreenPos.x += (m_Dir == eDir.HORIZON) ? m_Move : 0f;
			m_ButtonScreenPos.y += (m_Dir == eDir.VERTICAL) ? m_Move : 0f;
		}

		if (setting == (int)eSetting.BODY) {
			m_ButtonScreenPos = MonoSingleton<GameScreenMan>.instance.ConvertAspectXY(m_ButtonScreenPos.x, m_ButtonScreenPos.y);
		}

		m_Sprite[setting].transform.localPosition = scaleItem;
	}

	public float GetMoveRate() {
		return m_MoveRate;
	}

	public float GetMove() {
		return m_Move;
	}

	public bool IsInput() {
		return m_Touch;
	}
}
