/*
 * Draws an integer as a row of 2D sprites: one sprite per digit up to a fixed digit count, one
 * comma sprite for each full group of three digits above the lowest group, and one sign sprite.
 * The static Initialize runs the calls in the order they need: SetTextureAtlas copies glyph data
 * into m_SpriteParam, InitDispParam stores the layout options and clamps the value through
 * SetNumber, and InitSprite creates the sprites before the object is positioned. Later, ChangeDisp
 * reruns SetNumber and moves, resizes and re-textures the same sprites. GetSpritePos,
 * GetSpritePosComma and GetSpritePosSymbol turn a digit index and the pivot mode into a position,
 * and digit index 0 is the ones digit.
 */
using UnityEngine;

/// <summary>
/// Number基底クラス.
/// </summary>
public class NumberBase : DispObject {
	/// <summary>
	/// 表示用パラメータ.
	/// </summary>
	public struct InitParam {
		/// <summary>
		/// The first constructor fills these in declaration order; m_Number is the value to show
		/// and m_MaxDigit the number of digit sprites, which InitDispParam raises to 1 when it is
		/// smaller.
		/// </summary>
		public int m_Number;							// 現在の数値.
		public int m_MaxDigit;							// 有効桁数.
		public ePivot m_Pivot;							// 支点.
		public bool m_UseComma;							// カンマ挿入フラグ.
		public bool m_EmptyDisp0;						// 0が1桁の時の表示無しフラグ.
		public bool m_UseSymbol;						// 記号表示フラグ.
		public float m_SpaceSize;						// スペース差サイズ.
		public float m_CommaSpaceSize;					// コンマスペース差サイズ.
		public bool m_UseSymbolMinusOnly;				// 記号Mマイナスのみ表示するかフラグ.
		public float m_VerticalMove;					// 縦スライスサイズ.
		/// <summary>
		/// The last two arguments default to false and 0, which leaves the sign visible for
		/// positive values and keeps the digits on one horizontal line.
		/// </summary>
		public InitParam(int number, int max, ePivot pivot, bool comma, bool empty, bool symbol, float space, float space_c, bool minus_only = false, float vertical = 0.0f) {
			m_Number = number;
			m_MaxDigit = max;
			m_Pivot = pivot;
			m_UseComma = comma;
			m_EmptyDisp0 = empty;
			m_UseSymbol = symbol;
			m_SpaceSize = space;
			m_CommaSpaceSize = space_c;
			m_UseSymbolMinusOnly = minus_only;
			m_VerticalMove = vertical;
		}
		// The stage screens name every value (in the order above): the same parameters by those names.
		public InitParam(ePivot pivot, int maxNumber, int dispColum, bool dispEasy, bool dispDistance, bool dispLine, float width, float diameter, bool minus, float emStep)
			: this(maxNumber, dispColum, pivot, dispEasy, dispDistance, dispLine, width, diameter, minus, emStep) {}
	};

	/// <summary>
	/// SpriteChangeTexture.
	/// </summary>
	public struct SpriteChangeTexture{
		/// <summary>
		/// Holds one glyph: m_Rect gives its size and its offset from the layout anchor, m_TexUv
		/// and m_Rot give the texture region and rotation, and m_Tex gives the texture;
		/// m_SpriteParam holds one of these per eSetting entry.
		/// </summary>
		public Rect		m_Rect;
		public Rect		m_TexUv;
		public bool		m_Rot;
		public Texture	m_Tex;
		public SpriteChangeTexture(Rect rect, Rect texUv, bool rot, Texture tex) {
			m_Rect		= rect;
			m_TexUv		= texUv;
			m_Rot		= rot;
			m_Tex		= tex;
		}
	}

	/// <summary>
	/// 数字の種類(数字レイアウトの数).
	/// </summary>
	public enum eKind {
		NORMAL = 0,	// 通常の数字.
		NUM
	};

	/// <summary>
	/// ピボット.
	/// </summary>
	public enum ePivot {
		/// <summary>
		/// By the code, RIGHT keeps the ones digit at the anchor with higher digits stepping left,
		/// and LEFT keeps the highest of m_MaxDigit digits at the anchor with lower digits stepping
		/// right. The _DISP variants use the shown digit count m_DispDigit instead, and the CENTER
		/// variants center the span on the anchor.
		/// </summary>
		RIGHT = 0,	// 左をプラス.
		LEFT,		// 右をプラス.
		LEFT_DISP,	// 左をプラス_表示基準.
		CENTER,		// 中間.
		CENTER_DISP,// 中間_表示基準.
		MAX
	};

	/// <summary>
	/// 定数.
	/// </summary>
	public enum eSetting {
		/// <summary>
		/// The order is an index contract: SetTextureAtlas expects the atlas array in this order,
		/// with digits 0 to 9 at their own values, the comma at 10, and plus and minus at 11 and
		/// 12. m_SpriteParam is indexed the same way, so a digit value can be used directly as an
		/// index.
		/// </summary>
		NUMBER_0,								// 0.
		NUMBER_1,								// 1.
		NUMBER_2,								// 2.
		NUMBER_3,								// 3.
		NUMBER_4,								// 4.
		NUMBER_5,								// 5.
		NUMBER_6,								// 6.
		NUMBER_7,								// 7.
		NUMBER_8,								// 8.
		NUMBER_9,								// 9.
		COMMA,									// , .
		PLUS,									// + .
		MINUS,									// - .
		MAX
	};

	protected GameSpriteMan.SpriteInit	m_SpriteInitBase;				// 元データ.
	/// <summary>
	/// Digit sprites, with element 0 for the ones digit; InitSprite sizes the array to m_MaxDigit.
	/// </summary>
	protected GameSprite2D[]			m_SpriteNumber;					// 数字用スプライト.
	/// <summary>
	/// Holds (m_MaxDigit - 1) / 3 entries, for example 2 for seven digits.
	/// </summary>
	protected GameSprite2D[]			m_SpriteComma;					// カンマスプライト.
	protected GameSprite2D				m_SpriteSymbol;					// 記号スプライト.
	protected int						m_SpriteNumberNum;				// 数字用スプライトサイズ.
	protected int						m_SpriteCommaNum;				// カンマスプライトサイズ.
	protected Animation					m_Animation;					// アニメーション.
	protected AnimationClip[]			m_AnimeClip;					// アニメーションクリップ.
	protected string[]					m_AnimeName;					// アニメーションクリップ名称.
	/// <summary>
	/// Awake allocates one slot per eSetting entry and SetTextureAtlas fills them.
	/// </summary>
	protected SpriteChangeTexture[]		m_SpriteParam;					// スプライトテクスチュア情報.
	/// <summary>
	/// SetTextureAtlas sets these two flags from the atlas length; when one is false, InitDispParam
	/// forces m_UseComma or m_UseSymbol off.
	/// </summary>
	protected bool						m_EnableComma;					// カンマデータ存在フラグ.
	protected bool						m_EnableSymbol;					// 記号データ存在フラグ.

	/// <summary>
	/// The largest magnitude that fits the digit count, 10^m_MaxDigit - 1, for example 999 for
	/// three digits.
	/// </summary>
	protected int						m_MaxNumber;					// 最大値.
	protected int						m_MaxDigit;						// 有効桁数.
	protected ePivot					m_Pivot;						// ピボット.
	protected bool						m_UseComma;						// カンマを挿入するか.
	/// <summary>
	/// By the code, true shows every digit sprite including leading zeros and makes m_DispDigit
	/// equal m_MaxDigit; false hides leading zeros.
	/// </summary>
	protected bool						m_EmptyDisp0;					// 0が1桁の時に表示しないか.
	protected bool						m_UseSymbol;					// 記号を挿入するか.
	protected float						m_SpaceSize;					// スペース差.
	protected float						m_CommaSpaceSize;				// コンマスペース差.
	protected bool						m_UseSymbolMinusOnly;			// 記号Mマイナスのみ表示するか.
	protected float						m_VerticalMove;					// 縦に動かすサイズ.
	protected float						m_NumberWidth;					// 数字1つ分の幅.
	protected float						m_NumberHeight;					// 数字1つ分の高さ.
	/// <summary>
	/// Signed value that SetNumber clamps to 0..m_MaxNumber, or to -m_MaxNumber..m_MaxNumber while
	/// the sign is in use.
	/// </summary>
	protected int						m_RealNumber;					// 不変数値.
	protected int						m_Number;						// 現在の数値.
	/// <summary>
	/// Decimal digit count of m_Number, for example 3 for 120 and 1 for 0; it decides which commas
	/// show.
	/// </summary>
	protected int						m_NumberDigit;					// 表示対象が何桁か.
	/// <summary>
	/// The digit count that the DISP pivots and the sign position lay out: m_MaxDigit when
	/// m_EmptyDisp0 is set, otherwise m_NumberDigit.
	/// </summary>
	protected int						m_DispDigit;					// 何桁分表示するか.
	/// <summary>
	/// True only while the sign is in use and the last value passed to SetNumber was negative.
	/// </summary>
	protected bool						m_MinusNumber;					// マイナス数値か.
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() {
		// Clear resets every field except m_SpriteParam, so the table is allocated afterwards; the
		// AddComponent call in Initialize runs this Awake before SetTextureAtlas writes into the
		// table.
		Clear();

		m_SpriteParam = new SpriteChangeTexture[(int)eSetting.MAX];
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update() {
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy() {
	}

	// 初期化.
	/// <summary>
	/// Initialize the specified spriteInitBase, parent and spriteInit.
	/// </summary>
	/// <param name="spriteInitBase">Sprite init base.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="spriteInit">Sprite init.</param>
	public static NumberBase Initialize(GameSpriteMan.SpriteInit spriteInitBase, Transform parent, GameSpriteMan.SpriteInit[] spriteInit, InitParam initParam) {
		// Builds a number display on a new GameObject. The calls below must keep their order:
		// InitDispParam reads the enable flags that SetTextureAtlas sets, and InitSprite needs
		// both the glyph table and the clamped value and digit counts.
		GameObject baseObject = null;
		NumberBase instance = null;
		
		// Baseオブジェクト作成.
		baseObject = new GameObject(spriteInitBase.m_Name);
		
		// 親設定.
		if(parent != null) {
			// Without a parent the object stays at the scene root.
			baseObject.transform.parent = parent;
		}
		
		// コンポーネント作成.
		instance = baseObject.AddComponent<NumberBase>();
		
		// テクスチュア情報取得.
		instance.SetTextureAtlas(spriteInit);
		// パラメータ情報取得.
		instance.InitDispParam(initParam);
		// スプライト設定.
		instance.InitSprite(spriteInitBase);
		// ポジション設定.
		instance.SetPosition(spriteInitBase.m_Rect.x, spriteInitBase.m_Rect.y, spriteInitBase.m_Depth);
		
		return instance;
	}
	/// <summary>
	/// Copies atlas entries into m_SpriteParam and substitutes entry 0, the glyph for digit 0, for
	/// any comma or sign glyph the array lacks, so every slot is filled.
	/// </summary>
	public virtual void SetTextureAtlas(GameSpriteMan.SpriteInit[] spriteInit) {
		// NUMBER_0～9は必須、NULLはfalseで良い.
		if(spriteInit.Length <= (int)eSetting.NUMBER_9) {
			// Fewer than ten entries means some digit has no glyph; the method logs and returns,
			// and the enable flags stay false from Clear.
			Debug.LogError("Error : Use atlas data count, Need count difference. (" + spriteInit.Length + " <= " + ((int)eSetting.NUMBER_9) + ") object:" + transform.name );
			return;
		}
		// 存在する.
		m_EnableComma = spriteInit.Length > (int)eSetting.COMMA ? true : false;
		// A length of 11 or 12 enables only the comma, because MINUS is index 12 and the sign
		// needs 13 or more entries.
		m_EnableSymbol = spriteInit.Length > (int)eSetting.MINUS ? true : false;
		// テクスチュアパラメータ初期化.
		for(int i = 0; i < (int)eSetting.MAX; ++i) {
			int data = i;
			// Trace for 11 entries: COMMA keeps index 10, while PLUS and MINUS fall back to 0; for
			// 10 entries all three fall back to 0.
			data = !m_EnableComma	&& i >= (int)eSetting.COMMA	? 0 : data;
			data = !m_EnableSymbol	&& i >= (int)eSetting.PLUS	? 0 : data;
			m_SpriteParam[i] = new SpriteChangeTexture(spriteInit[data].m_Rect, spriteInit[data].m_TexUv, spriteInit[data].m_Rot, spriteInit[data].m_Tex);
		}
	}

	/// <summary>
	/// InitDispParam.
	/// </summary>
	public void InitDispParam(InitParam init) {
		// パラメータ取得.
		m_MaxDigit			= init.m_MaxDigit < 1 ? 1 : init.m_MaxDigit;
		m_Pivot				= init.m_Pivot;
		// The comma and sign can only be turned on when SetTextureAtlas found glyphs for them.
		m_UseComma			= !m_EnableComma	? false : init.m_UseComma;
		m_EmptyDisp0		= init.m_EmptyDisp0;
		m_UseSymbol			= !m_EnableSymbol	? false : init.m_UseSymbol;
		m_SpaceSize			= init.m_SpaceSize;
		m_CommaSpaceSize	= init.m_CommaSpaceSize;
		m_UseSymbolMinusOnly = init.m_UseSymbolMinusOnly;
		m_VerticalMove		= init.m_VerticalMove;

		// 最大値設定.
		m_MaxNumber = 1;
		// Builds 10^m_MaxDigit by repeated multiplication; for m_MaxDigit 4 this gives 10000, and
		// then 9999 after the subtraction below.
		for(int i = 0; i < m_MaxDigit; ++i) {
			m_MaxNumber *= 10;
		}
		m_MaxNumber -= 1;	// 一桁分減らす.
		// SetNumber runs last because it reads m_UseSymbol, m_MaxNumber and m_EmptyDisp0, which
		// are set above.
		SetNumber(init.m_Number);
	}

	// Sprite番号初期化.
	public virtual void InitSprite(GameSpriteMan.SpriteInit spriteInitBase) {
		// 基本情報保存.
		m_SpriteInitBase = new GameSpriteMan.SpriteInit(spriteInitBase);

		// 数字.
		int num = m_Number;
		// 桁数.
		m_SpriteNumberNum = m_MaxDigit;
		// 配列生成数分作る.
		m_SpriteNumber = new GameSprite2D[m_SpriteNumberNum];
		// Each pass peels off one decimal digit, ones first; for example, 305 with four digits
		// gives 5, 0, 3 and 0 for sprites 0 to 3.
		for(int i = 0; i < m_SpriteNumberNum; ++i) {
			// 桁数別で振り分ける.
			int range = num % 10;
			
			// スプライト生成.
			GameSpriteMan.SpriteInit temp = GetSpriteInit(i, range);
			// Each sprite is created from a SpriteInit whose rect size, UVs and texture come from
			// the glyph for that digit and whose position comes from GetSpritePos.
			m_SpriteNumber[i] = MonoSingleton<GameSpriteMan>.instance.Create(temp, GameSpriteMan.eOriginMode.CENTER, transform);
			// ポジション設定.
			m_SpriteNumber[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(temp.m_Rect.x, temp.m_Rect.y, temp.m_Depth);
			// スプライト情報設定.
			bool visible = (m_EmptyDisp0 || num >= 1 || i == 0) ? true : false;
			// A digit shows when leading zeros are wanted, when digits remain at or above it (num
			// >= 1), or when it is the ones digit, so zero still displays as a single 0. For 305
			// with four digits, sprite 1 shows its 0 and sprite 3 is hidden.
			m_SpriteNumber[i].SetVisible(visible);
			// 一桁分ずらす.
			num /= 10;
		}
		// カンマ.
		int comma_range = (int)eSetting.COMMA;
		// 桁数.
		m_SpriteCommaNum = (m_MaxDigit - 1) / 3;
		// 配列生成.
		m_SpriteComma = new GameSprite2D[m_SpriteCommaNum];
		// Commas always use the COMMA glyph, so only their position and visibility depend on the
		// value.
		for(int i = 0; i < m_SpriteCommaNum; ++i) {
			// 描画.
			int range = comma_range;

			// スプライト生成.
			GameSpriteMan.SpriteInit temp = GetSpriteInitComma(i, range);
			m_SpriteComma[i] = MonoSingleton<GameSpriteMan>.instance.Create(temp, GameSpriteMan.eOriginMode.CENTER, transform);
			// ポジション設定.
			m_SpriteComma[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(temp.m_Rect.x, temp.m_Rect.y, temp.m_Depth);
			// スプライト情報設定.
			bool visible = (m_EmptyDisp0 || m_NumberDigit >= 4 + (i*3)) ? true : false;
			// Comma i needs at least 4 + 3i digits in the value, so comma 0 shows from 1000 and
			// comma 1 from 1000000, unless leading zeros show; m_UseComma must be on in either
			// case.
			visible &= m_UseComma;
			m_SpriteComma[i].SetVisible(visible);
		}
		// 記号.
		int symbol_range = m_MinusNumber ? (int)eSetting.MINUS : (int)eSetting.PLUS;
		// 1つしか無いので配列版分ける必要がない.
		int range_s = symbol_range;

		// スプライト生成.
		GameSpriteMan.SpriteInit temp_s = GetSpriteInitSymbol(range_s);
		// The sign sprite starts with the minus or plus glyph chosen by m_MinusNumber; ChangeDisp
		// swaps the glyph later.
		m_SpriteSymbol = MonoSingleton<GameSpriteMan>.instance.Create(temp_s, GameSpriteMan.eOriginMode.CENTER, transform);
		// ポジション設定.
		m_SpriteSymbol.transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(temp_s.m_Rect.x, temp_s.m_Rect.y, temp_s.m_Depth);
		// スプライト情報設定.
		bool visible_s = true;
		visible_s &= m_UseSymbol;
		// The sign is hidden when it is off, or when only minus is wanted and the value is not
		// negative; zero counts as not negative.
		visible_s &= (!m_MinusNumber && m_UseSymbolMinusOnly) ? false : true;
		m_SpriteSymbol.SetVisible(visible_s);

		// アニメーション情報.
		if(m_SpriteInitBase.m_AnimeClip != null) {
			// The Animation component is added only when the base SpriteInit carries clips, and
			// PlayAnime relies on m_AnimeClip staying null otherwise.
			m_Animation = gameObject.AddComponent<Animation>();
			m_AnimeClip = new AnimationClip[5];
			m_AnimeName = new string[5];
			// Slot i of the source clip array is registered under the i-th name here, so the
			// source array needs at least five entries.
			string[] enumName = new string[]{ "start", "wait", "reaction", "end", "sub" };
			for(int i = 0; i < 5; ++i) {
				if(m_SpriteInitBase.m_AnimeClip[i] != null) {
					m_AnimeClip[i] = m_SpriteInitBase.m_AnimeClip[i];
					m_AnimeName[i] = enumName[i];
					m_Animation.AddClip(m_AnimeClip[i], enumName[i]);
				} else {
					m_AnimeClip[i] = null;
					// Empty slots get the marker "NULL" so that PlayAnime can skip them.
					m_AnimeName[i] = "NULL";
				}
			}
		}
	}

	/// <summary>
	/// 再表示.
	/// </summary>
	public virtual void ChangeDisp(int number) {
		// Requires InitSprite to have run, because the existing sprites are reused rather than
		// rebuilt. SetNumber runs first so the positions below see the new m_DispDigit.
		SetNumber(number);

		// 数字.
		int num = m_Number;
		for(int i = 0; i < m_SpriteNumberNum; ++i) {
			// 桁数別で振り分ける.
			int range = num % 10;
			// 位置変更.
			Vector3 pos = GetSpritePos(i, range);
			// Positions are recomputed because each glyph has its own rect offset and, with the
			// DISP pivots, the layout shifts as the digit count changes.
			m_SpriteNumber[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);
			// スプライト情報設定.
			m_SpriteNumber[i].SetVertices(m_SpriteParam[range].m_Rect.width, m_SpriteParam[range].m_Rect.height, true);
			// スプライト情報設定.
			m_SpriteNumber[i].SetUv(m_SpriteParam[range].m_TexUv, m_SpriteParam[range].m_Rot);
			bool visible = (m_EmptyDisp0 || num >= 1 || i == 0) ? true : false;
			m_SpriteNumber[i].SetVisible(visible);
			// 一桁分ずらす.
			num /= 10;
		}
		// カンマ.
		int comma_range = (int)eSetting.COMMA;
		for(int i = 0; i < m_SpriteCommaNum; ++i) {
			// 描画.
			int range = comma_range;

			// 位置変更.
			Vector3 pos = GetSpritePosComma(i, range);
			m_SpriteComma[i].transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos.x, pos.y, pos.z);
			// スプライト情報設定.
			bool visible = (m_EmptyDisp0 || m_NumberDigit >= 4 + (i*3)) ? true : false;
			visible &= m_UseComma;
			m_SpriteComma[i].SetVisible(visible);
		}
		// 記号.
		int symbol_range = m_MinusNumber ? (int)eSetting.MINUS : (int)eSetting.PLUS;
		// 1つしか無いので配列版分ける必要がない.
		int range_s = symbol_range;
		// 位置変更.
		Vector3 pos_s = GetSpritePosSymbol();
		// The sign moves with m_DispDigit and gets the plus or minus glyph for the new value.
		m_SpriteSymbol.transform.localPosition = MonoSingleton<GameScreenMan>.instance.GetPosition2D(pos_s.x, pos_s.y, pos_s.z);
		// スプライト情報設定.
		m_SpriteSymbol.SetVertices(m_SpriteParam[range_s].m_Rect.width, m_SpriteParam[range_s].m_Rect.height, true);
		// スプライト情報設定.
		m_SpriteSymbol.SetUv(m_SpriteParam[range_s].m_TexUv, m_SpriteParam[range_s].m_Rot);
		bool visible_s = true;
		visible_s &= m_UseSymbol;
		visible_s &= (!m_MinusNumber && m_UseSymbolMinusOnly) ? false : true;
		m_SpriteSymbol.SetVisible(visible_s);
	}

	/// <summary>
	/// SetUseSymbol.
	/// </summary>
	public void SetUseSymbol(bool enable) {
		// Changes only the flag and the sign's visibility; the stored value and m_MinusNumber keep
		// what the last SetNumber computed, so the signed clamping takes effect on the next
		// ChangeDisp.
		m_UseSymbol = enable;
		// スプライト情報設定.
		bool visible = true;
		visible &= m_UseSymbol;
		visible &= (!m_MinusNumber && m_UseSymbolMinusOnly) ? false : true;
		m_SpriteSymbol.SetVisible(visible);
	}

	// アニメのセット.
	/// <summary>
	/// アニメセット.
	/// </summary>
	/// <param name="boot">定数:ePattern.</param>
	/// <param name="time">Time.</param>
	/// <param name="initPattern">初期パターン.</param>
	public virtual void SetAnime(bool boot, float time = 1.0f, int initPattern = 0) {
	}

	// パターンをの切り替え.
	/// <summary>
	/// 定数切り替え.
	/// </summary>
	/// <param name="pattern">定数:ePattern.</param>
	public virtual bool ChangePattern(int pattern) {
		// The base class has no patterns and returns false.
		return false;
	}

	// 数値取得.
	/// <summary>
	/// 数値取得.
	/// </summary>
	/// <returns>数値.</returns>
	public int GetNumber() {
		return m_Number;
	}

	// 数字スプライト取得.
	/// <summary>
	/// 数字取得.
	/// </summary>
	public GameSprite2D GetSpriteNumber(int fig) {
		// fig counts from the ones digit; an out-of-range index returns null instead of throwing.
		if(fig < 0 || m_SpriteNumberNum <= fig) {
			return null;
		}
		return m_SpriteNumber[fig];
	}

	/// <summary>
	/// SetMaterial.
	/// </summary>
	public virtual void SetMaterial(GameSpriteMan.eMaterial material) {
		// 数字.
		for(int i = 0; i < m_SpriteNumberNum; ++i) {
			// Requires InitSprite to have created all the sprites.
			m_SpriteNumber[i].SetMaterial(material);
		}
		// カンマ.
		for(int i = 0; i < m_SpriteCommaNum; ++i) {
			m_SpriteComma[i].SetMaterial(material);
		}
		// 記号.
		m_SpriteSymbol.SetMaterial(material);
	}
	
	/// <summary>
	/// PlayAnime.
	/// </summary>
	public virtual void PlayAnime(int index) {
		// index must be 0 to 4, matching the names start, wait, reaction, end and sub set in
		// InitSprite; with no clips, m_AnimeClip is null and the call does nothing.
		if(m_AnimeClip != null && m_AnimeClip[index] != null && m_AnimeName[index] != "NULL") {
			m_Animation.Play(m_AnimeName[index]);
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected void Clear() {
		// DispObjectを初期化.
		ClearBase();
		// 自分自身を初期化.
		m_SpriteNumber			= null;
		m_SpriteComma			= null;
		m_SpriteSymbol			= null;
		m_SpriteNumberNum		= 0;
		m_SpriteCommaNum		= 0;
		m_Animation			= null;
		m_AnimeClip				= null;
		m_AnimeName				= null;
		m_EnableComma			= false;
		m_EnableSymbol			= false;

		m_MaxNumber				= 0;
		m_MaxDigit				= 0;
		// These defaults give a right-anchored display with no comma, no sign and no leading
		// zeros.
		m_Pivot					= ePivot.RIGHT;
		m_UseComma				= false;
		m_EmptyDisp0			= false;
		m_UseSymbol				= false;
		m_SpaceSize				= 0.0f;
		m_CommaSpaceSize		= 0.0f;
		m_UseSymbolMinusOnly	= false;
		m_VerticalMove			= 0.0f;
		m_NumberWidth			= 0.0f;
		m_NumberHeight			= 0.0f;
		m_RealNumber			= 0;
		m_Number				= 0;
		m_NumberDigit			= 0;
		m_DispDigit				= 0;
		m_MinusNumber			= false;
	}

	// 位置指定.
	/// <summary>
	/// Gets the sprite init.
	/// </summary>
	/// <returns>The sprite init.</returns>
	/// <param name="digit">Digit.</param>
	/// <param name="number">Number.</param>
	protected GameSpriteMan.SpriteInit GetSpriteInit(int digit, int number) {
		// Starts from the glyph's rect so that its width and height carry over, then overwrites x
		// and y with the computed position and takes the depth from z.
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
		
		Vector3 pos = GetSpritePos(digit, number);
		// 座標.
		spriteInit.m_Rect = m_SpriteParam[number].m_Rect;
		spriteInit.m_Rect.x = pos.x;
		spriteInit.m_Rect.y = pos.y;
		spriteInit.m_Depth = pos.z;
		// テクスチュア情報.
		spriteInit.m_TexUv = m_SpriteParam[number].m_TexUv;
		// 回転フラグ.
		spriteInit.m_Rot = m_SpriteParam[number].m_Rot;
		// テクスチュア.
		spriteInit.m_Tex = m_SpriteParam[number].m_Tex;

		// The name carries the digit index, for example NumberBase_0 for the ones digit.
		spriteInit.m_Name = "NumberBase_" + digit;

		return spriteInit;
	}

	// 位置指定.
	/// <summary>
	/// Gets the sprite init comma.
	/// </summary>
	/// <returns>The sprite init comma.</returns>
	/// <param name="digit">Digit.</param>
	/// <param name="number">Number.</param>
	protected GameSpriteMan.SpriteInit GetSpriteInitComma(int digit, int number) {
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
		
		// number is the glyph slot, which InitSprite passes as COMMA.
		Vector3 pos = GetSpritePosComma(digit, number);
		// 座標.
		spriteInit.m_Rect = m_SpriteParam[number].m_Rect;
		spriteInit.m_Rect.x = pos.x;
		spriteInit.m_Rect.y = pos.y;
		spriteInit.m_Depth = pos.z;
		// テクスチュア情報.
		spriteInit.m_TexUv = m_SpriteParam[number].m_TexUv;
		// 回転フラグ.
		spriteInit.m_Rot = m_SpriteParam[number].m_Rot;
		// テクスチュア.
		spriteInit.m_Tex = m_SpriteParam[number].m_Tex;
		
		spriteInit.m_Name = "SpriteComma_" + digit;

		return spriteInit;
	}
	
	// 位置指定.
	/// <summary>
	/// Gets the sprite init symbol.
	/// </summary>
	/// <returns>The sprite init symbol.</returns>
	/// <param name="number">Number.</param>
	protected GameSpriteMan.SpriteInit GetSpriteInitSymbol(int number) {
		GameSpriteMan.SpriteInit spriteInit = new GameSpriteMan.SpriteInit();
		
		// The position does not depend on number; only the glyph data does.
		Vector3 pos = GetSpritePosSymbol();
		// 座標.
		spriteInit.m_Rect = m_SpriteParam[number].m_Rect;
		spriteInit.m_Rect.x = pos.x;
		spriteInit.m_Rect.y = pos.y;
		spriteInit.m_Depth = pos.z;
		// テクスチュア情報.
		spriteInit.m_TexUv = m_SpriteParam[number].m_TexUv;
		// 回転フラグ.
		spriteInit.m_Rot = m_SpriteParam[number].m_Rot;
		// テクスチュア.
		spriteInit.m_Tex = m_SpriteParam[number].m_Tex;
		
		spriteInit.m_Name = "SpriteSymbol";

		return spriteInit;
	}
	/// <summary>
	/// 位置情報取得.
	/// </summary>
	protected Vector3 GetSpritePos(int digit, int number) {
		// Starts from the fixed anchor (480, 320) and adds the glyph's own rect offset, then the
		// shift for this digit under the current pivot. Each step between neighbouring digits
		// moves by m_SpaceSize, or by m_CommaSpaceSize where commas are used and a comma sits, and
		// adds m_VerticalMove to y.
		Vector3 pos = Vector3.zero;
		pos.x += 480.0f;
		pos.y += 320.0f;

		pos.x += m_SpriteParam[number].m_Rect.x;
		pos.y += m_SpriteParam[number].m_Rect.y;
		// For RIGHT, step i goes from digit i-1 to digit i, and steps 3, 6 and so on cross a
		// comma. With space 20 and comma 30, digit 4 lands at -20-20-30-20 = -90.
		if(m_Pivot == ePivot.RIGHT) {
			for(int i = 1; i <= digit; ++i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 0) {
					pos.x -= m_CommaSpaceSize;
				} else {
					pos.x -= m_SpaceSize;
				}
				pos.y += m_VerticalMove;
			}
		} else if(m_Pivot == ePivot.LEFT) {
			// For LEFT, step i goes from digit i+1 to digit i, so i = 2, 5 and so on cross a
			// comma. With four digits, space 20 and comma 30, digit 0 lands at +30+20+20 = 70.
			for(int i = m_MaxDigit - 2; i >= digit; --i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 2) {
					pos.x += m_CommaSpaceSize;
				} else {
					pos.x += m_SpaceSize;
				}
				pos.y += m_VerticalMove;
			}
		} else if(m_Pivot == ePivot.LEFT_DISP) {
			// LEFT_DISP walks the same way from digit m_DispDigit-1, so the leftmost shown digit
			// stays on the anchor, and digits at or above m_DispDigit get no shift.
			for(int i = m_DispDigit - 2; i >= digit; --i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 2) {
					pos.x += m_CommaSpaceSize;
				} else {
					pos.x += m_SpaceSize;
				}
				pos.y += m_VerticalMove;
			}
		} else if(m_Pivot == ePivot.CENTER) {
			// 全体の差を求める.
			float space = 0.0f;
			// Sums the m_MaxDigit-1 gaps; half of that total moves the ones digit right, centering
			// the row. Three digits with space 20 give a total of 40, so digit 0 sits at +20 and
			// digit 2 at -20.
			for(int i = 1; i < m_MaxDigit; ++i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 0) {
					space += m_CommaSpaceSize;
				} else {
					space += m_SpaceSize;
				}
			}
			// ちょうど中間をずらす.
			pos.x += space * 0.5f;
			for(int i = 1; i <= digit; ++i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 0) {
					pos.x -= m_CommaSpaceSize;
				} else {
					pos.x -= m_SpaceSize;
				}
				pos.y += m_VerticalMove;
			}
		} else if(m_Pivot == ePivot.CENTER_DISP) {
			// 全体の差を求める.
			float space = 0.0f;
			// Works as CENTER does, but the total covers only the m_DispDigit shown digits.
			for(int i = 1; i < m_DispDigit; ++i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 0) {
					space += m_CommaSpaceSize;
				} else {
					space += m_SpaceSize;
				}
			}
			// ちょうど中間をずらす.
			pos.x += space * 0.5f;
			for(int i = 1; i <= digit; ++i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 0) {
					pos.x -= m_CommaSpaceSize;
				} else {
					pos.x -= m_SpaceSize;
				}
				pos.y += m_VerticalMove;
			}
		}
		return pos;
	}

	/// <summary>
	/// 位置情報取得.
	/// </summary>
	protected Vector3 GetSpritePosComma(int digit, int number) {
		Vector3 pos = Vector3.zero;
		pos.x += 480.0f;
		pos.y += 320.0f;

		// The base offset comes from the comma glyph's rect, since callers pass COMMA as number.
		pos.x += m_SpriteParam[number].m_Rect.x;
		pos.y += m_SpriteParam[number].m_Rect.y;
		// For RIGHT, walks the gaps leftward from the ones digit; at each gap that is a multiple
		// of three, it counts down digit or, for the requested comma, stops halfway through that
		// gap. With space 20 and comma 30, comma 0 goes -20, -20, then halfway from -40 to -70,
		// which is -55. This walk does not check m_UseComma.
		if(m_Pivot == ePivot.RIGHT) {
			for(int i = 1; i < m_MaxDigit; ++i) {
				// カンマ考慮.
				if((i > 0) && (i % 3) == 0) {
					float prev = pos.x;
					pos.x -= m_CommaSpaceSize;
					// digitが0なら微調整して抜ける.
					if(digit == 0) {
						pos.x = prev + (pos.x - prev)/2.0f;
						break;
					} else {
						--digit;
					}

				} else {
					pos.x -= m_SpaceSize;
				}
				pos.y += m_VerticalMove;
			}
		} else if(m_Pivot == ePivot.LEFT) {
			int temp = 0;
			// For LEFT, walks down from the top gap and stops halfway through gap digit*3+2, so
			// comma 0 sits between digits 3 and 2. With four digits and comma 30, gap 2 is the
			// first step, giving +15. With m_UseComma off no gap matches and the walk runs to the
			// end, but the comma is hidden then.
			for(int i = m_MaxDigit - 2; i >= 0; --i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 2) {
					float prev = pos.x;
					pos.x += m_CommaSpaceSize;
					// digitが0なら微調整して抜ける.
					if(i == digit * 3 + 2) {
						pos.x = prev + (pos.x - prev)/2.0f;
						break;
					} else {
						++temp;
					}
				} else {
					pos.x += m_SpaceSize;
				}
				pos.y += m_VerticalMove;
			}
		} else if(m_Pivot == ePivot.LEFT_DISP) {
			int temp = 0;
			// For LEFT_DISP, walks from the top shown gap and numbers commas in the order it meets
			// them, so comma 0 is the leftmost separator among the shown digits; with seven shown
			// digits, comma 0 lands in gap 5 and comma 1 in gap 2.
			for(int i = m_DispDigit - 2; i >= 0; --i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 2) {
					float prev = pos.x;
					pos.x += m_CommaSpaceSize;
					// digitが0なら微調整して抜ける.
					if(temp == digit) {
						pos.x = prev + (pos.x - prev)/2.0f;
						break;
					} else {
						++temp;
					}
				} else {
					pos.x += m_SpaceSize;
				}
				pos.y += m_VerticalMove;
			}
		} else if(m_Pivot == ePivot.CENTER) {
			// 全体の差を求める.
			float space = 0.0f;
			// For CENTER, sums gaps 1 to m_MaxDigit, shifts right by half that total, then places
			// the comma with the same leftward walk as RIGHT.
			for(int i = 1; i <= m_MaxDigit; ++i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 0) {
					space += m_CommaSpaceSize;
				} else {
					space += m_SpaceSize;
				}
			}
			// ちょうど中間をずらす.
			pos.x += space * 0.5f;
			for(int i = 1; i < m_MaxDigit; ++i) {
				// カンマ考慮.
				if((i > 0) && (i % 3) == 0) {
					float prev = pos.x;
					pos.x -= m_CommaSpaceSize;
					// digitが0なら微調整して抜ける.
					if(digit == 0) {
						pos.x = prev + (pos.x - prev)/2.0f;
						break;
					} else {
						--digit;
					}
				} else {
					pos.x -= m_SpaceSize;
				}
				pos.y += m_VerticalMove;
			}
		} else if(m_Pivot == ePivot.CENTER_DISP) {
			// 全体の差を求める.
			float space = 0.0f;
			// For CENTER_DISP, the total comes from the shown digits, while the walk still runs
			// over the m_MaxDigit gaps.
			for(int i = 1; i <= m_DispDigit; ++i) {
				// カンマ考慮.
				if(m_UseComma && (i > 0) && (i % 3) == 0) {
					space += m_CommaSpaceSize;
				} else {
					space += m_SpaceSize;
				}
			}
			// ちょうど中間をずらす.
			pos.x += space * 0.5f;
			for(int i = 1; i < m_MaxDigit; ++i) {
				// カンマ考慮.
				if((i > 0) && (i % 3) == 0) {
					float prev = pos.x;
					pos.x -= m_CommaSpaceSize;
					// digitが0なら微調整して抜ける.
					if(digit == 0) {
						pos.x = prev + (pos.x - prev)/2.0f;
						break;
					} else {
						--digit;
					}
				} else {
					pos.x -= m_SpaceSize;
				}
				pos.y += m_VerticalMove;
			}
		}
		return pos;
	}

	/// <summary>
	/// 位置情報取得.
	/// </summary>
	protected Vector3 GetSpritePosSymbol() {
		// Takes the position of the highest shown digit using glyph 0's offset, then adds one more
		// space step to the left and one vertical step; under RIGHT with three shown digits and
		// space 20, -40 becomes -60.
		Vector3 pos = GetSpritePos(m_DispDigit-1, 0); // 1桁効いているので-1.
		pos.x -= m_SpaceSize;
		pos.y += m_VerticalMove;
		return pos;
	}

	// 設定系.
	// 数値設定.
	protected void SetNumber(int number) {
		// 数値値制限.
		int mi = 0;
		int ma = m_MaxNumber;
		// Negative values are kept only while the sign is in use; otherwise the lower bound stays
		// 0.
		if(m_UseSymbol) {
			// マイナスフラグ.
			m_MinusNumber = number < 0 ? true : false;
			// マイナスは負数にする.
			mi = m_MaxNumber * -1;
		} else {
			m_MinusNumber = false;
		}
		
		// 真の値.
		m_RealNumber = number > ma ? ma : number;
		// Trace with three digits and the sign on: -1234 clamps to -999; with the sign off, -5
		// clamps to 0.
		m_RealNumber = m_RealNumber < mi ? mi : m_RealNumber;

		// 表示値.
		number = System.Math.Abs(number);
		// The shown magnitude ignores the sign, so with the sign off -5 still shows as 5, and
		// -1234 shows as 999.
		m_Number = number > m_MaxNumber ? m_MaxNumber : number;
		// 文字列の長さ.
		m_NumberDigit = m_Number.ToString().Length;
		// 表示値.
		m_DispDigit = m_EmptyDisp0 ? m_MaxDigit : m_NumberDigit;
	}
}
