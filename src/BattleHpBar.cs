/*
 * Draws and animates the battle HP display: a main HP bar and a half-width tag bar for each side,
 * an enemy part-damage bar with crack and break icons, and, in the VOLTA match mode, a five-slot
 * gauge per side. Awake builds every sprite from one layout text asset, indexed by eSprite, and
 * keeps them hidden until SetVisible(true). Callers push new values through the Set* methods.
 * These size the black (total damage), red (fresh damage) and white (recovery) strips and raise
 * animation flags. Update then shrinks the red and white strips by a fixed ratio step each frame
 * and steps the break and gauge animations. Geometry is held as ratios of the bar width plus a
 * running start position per strip, so the Set* and Update* methods for one bar must agree on
 * those fields.
 */
using UnityEngine;
using UnityEngine.Assertions;

//=====================================================================
//バトルHPバー.
//=====================================================================
public class BattleHpBar : MonoBehaviour
{
	/************************************************************
	// enum
	************************************************************/
	enum eSprite {
		/// <summary>
		/// Each value is both an index into m_Sprite and the position of that sprite's line in the
		/// layout asset, so this order must match the layout file. Ranges such as
		/// PLAYER_TAG_HP_BASE..ENEMY_TAG_WHITE and the gauge blocks are walked as contiguous loops,
		/// so new entries must not be inserted inside a block.
		/// </summary>
		PLAYER_HP_BASE,		// HPバー枠(左を基準)
		PLAYER_HP,			// HPバー
		PLAYER_BRACK,		// HPバー(黒)(ダメージ表示に使えると思う)
		PLAYER_RED,			// HPバー赤(ダメージを受けると赤くなる演出)
		PLAYER_WHITE,		// HPバー白(赤になるとき、隠す為のもの)
		ENEMY_HP_BASE,		// HPバー枠(左を基準)
		ENEMY_HP,			// HPバー
		ENEMY_BRACK,		// HPバー(黒)(ダメージ表示に使えると思う)
		ENEMY_RED,			// HPバー赤(ダメージを受けると赤くなる演出)
		ENEMY_WHITE,		// HPバー白(赤になるとき、隠す為のもの)
		PLAYER_TAG_HP_BASE,	// HPバー枠(左を基準)
		PLAYER_TAG_HP,		// タッグHPバー
		PLAYER_TAG_BRACK,	// タッグHPバー(黒)(ダメージ表示に使えると思う)
		PLAYER_TAG_RED,		// タッグHPバー赤(ダメージを受けると赤くなる演出)
		PLAYER_TAG_WHITE,	// タッグHPバー白(赤になるとき、隠す為のもの)
		ENEMY_TAG_HP_BASE,	// HPバー枠(左を基準)
		ENEMY_TAG_HP,		// タッグHPバー
		ENEMY_TAG_BRACK,	// タッグHPバー(黒)(ダメージ表示に使えると思う)
		ENEMY_TAG_RED,		// タッグHPバー赤(ダメージを受けると赤くなる演出)
		ENEMY_TAG_WHITE,	// タッグHPバー白(赤になるとき、隠す為のもの)
		ENEMY_PARTS_HP_BASE, // 部位HPバー枠
		ENEMY_PARTS_HP,		// 部位HPバー
		ENEMY_PARTS_BRACK,	// 部位HPバー(黒)(ダメージ表示に使えると思う)
		ENEMY_PARTS_RED,	// 部位HPバー赤(ダメージを受けると赤くなる演出)
		ENEMY_PARTS_ICON,		// 部位ダメージアイコン
		ENEMY_PARTS_ICON_CRACK,	// 部位ダメージアイコン(ひび)
		ENEMY_PARTS_ICON_BREAK,	// 部位ダメージアイコン(破壊)

		//■バディバディゲージ
		PLAYER_BONDS_BASE,			// バディ枠
		/// <summary>
		/// The FRAME, GAUGE and EFFECT blocks each hold slots 1 to 5 of the gauge. Code reaches
		/// slot n by adding n-1 to the _00 value, so each block must stay contiguous and in slot
		/// order.
		/// </summary>
		PLAYER_BONDS_FRAME_00,		// バディ枠(0)
		PLAYER_BONDS_FRAME_01,		// バディ枠(1)
		PLAYER_BONDS_FRAME_02,		// バディ枠(2)
		PLAYER_BONDS_FRAME_03,		// バディ枠(3)
		PLAYER_BONDS_FRAME_04,		// バディ枠(4)
		PLAYER_BONDS_GAUGE_00,		// バディゲージ(0)
		PLAYER_BONDS_GAUGE_01,		// バディゲージ(1)
		PLAYER_BONDS_GAUGE_02,		// バディゲージ(2)
		PLAYER_BONDS_GAUGE_03,		// バディゲージ(3)
		PLAYER_BONDS_GAUGE_04,		// バディゲージ(4)
		PLAYER_BONDS_EFFECT_00,		// バディエフェクト(0)
		PLAYER_BONDS_EFFECT_01,		// バディエフェクト(1)
		PLAYER_BONDS_EFFECT_02,		// バディエフェクト(2)
		PLAYER_BONDS_EFFECT_03,		// バディエフェクト(3)
		PLAYER_BONDS_EFFECT_04,		// バディエフェクト(4)

		/// <summary>
		/// Enemy gauge block, laid out like the player block so the same offset arithmetic and loop
		/// bounds apply.
		/// </summary>
		ENEMY_BONDS_BASE,			// バディ枠
		ENEMY_BONDS_FRAME_00,		// バディ枠(0)
		ENEMY_BONDS_FRAME_01,		// バディ枠(1)
		ENEMY_BONDS_FRAME_02,		// バディ枠(2)
		ENEMY_BONDS_FRAME_03,		// バディ枠(3)
		ENEMY_BONDS_FRAME_04,		// バディ枠(4)
		ENEMY_BONDS_GAUGE_00,		// バディゲージ(0)
		ENEMY_BONDS_GAUGE_01,		// バディゲージ(1)
		ENEMY_BONDS_GAUGE_02,		// バディゲージ(2)
		ENEMY_BONDS_GAUGE_03,		// バディゲージ(3)
		ENEMY_BONDS_GAUGE_04,		// バディゲージ(4)
		ENEMY_BONDS_EFFECT_00,		// バディエフェクト(0)
		ENEMY_BONDS_EFFECT_01,		// バディエフェクト(1)
		ENEMY_BONDS_EFFECT_02,		// バディエフェクト(2)
		ENEMY_BONDS_EFFECT_03,		// バディエフェクト(3)
		ENEMY_BONDS_EFFECT_04,		// バディエフェクト(4)

		/// <summary>
		/// Count of sprites; Awake fills exactly this many SpriteInit entries from the layout.
		/// </summary>
		MAX,
	};

	// 試合形式(UserData.NetworkMatch_Mode の値)
	private enum eMatchMode{
		/// <summary>
		/// Compared as an int against UserData.NetworkMatch_Mode, so the numeric values matter;
		/// only VOLTA turns on the tag bars and gauges.
		/// </summary>
		SINGLE = 0,		// シングル
		VOLTA,			// タッグ(バディゲージあり)

		MAX,
	};

	/// <summary>
	/// Indexes m_BarDirCoefficient: LEFT gives -1 and RIGHT gives +1, which sets the way a strip's
	/// start moves in the Update methods.
	/// </summary>
	private enum eBarDir{
		LEFT,
		RIGHT,

		MAX,
	};

	//ひび状態.
	private enum ePartsCrack{
		/// <summary>
		/// Ordered by severity. SetPartsIconDamage compares levels with &lt; to detect a worsening
		/// crack, so the order must run from NORMAL up to BREAK.
		/// </summary>
		NORMAL,			//通常
		DAMAGE_01,		//ひび1
		DAMAGE_02,		//ひび2
		DAMAGE_03,		//ひび3
		BREAK,			//破壊

		MAX
	};

	/************************************************************
	// constant
	************************************************************/
	private const	float BAR_SPEED	= 0.005f	;
	/// <summary>
	/// Per-frame ratio steps, not scaled by deltaTime. Red strips shrink by BAR_SPEED (0.005), so a
	/// full-width loss drains in 200 frames; white recovery strips shrink by this value (0.002), so
	/// a full bar takes 500 frames.
	/// </summary>
	private const	float BAR_RECOVER_SPEED = 0.002f;

	/// <summary>
	/// Frame size passed to the base sprites; the fill bar inside uses the slightly smaller 272 by
	/// 12.
	/// </summary>
	private const	float HP_BAR_BASE_WIDTH = 278.0f;	//HPゲージの枠のサイズ
	private const	float HP_BAR_BASE_HEIGHT	= 21.0f	;	//

	/// <summary>
	/// Strip positions are measured from the bar centre, so ±136 (half of 272) are the two ends of
	/// the main bar. The code writes that half-width as TAG_HP_BAR_WIDTH, which equals HP_BAR_WIDTH
	/// / 2.
	/// </summary>
	private	const	float	HP_BAR_WIDTH	= 272.0f	;
	private	const	float	HP_BAR_HEIGHT	= 12.0f		;
	private const	float	HP_BAR_HEIGHT_BLACK = 13.0f	;

	/// <summary>
	/// Tag bars are half the main bar's width, so their ends sit at ±68 from their centre.
	/// </summary>
	private const	float	TAG_HP_BAR_BASE_WIDTH = HP_BAR_BASE_WIDTH / 2.0f;	//タッグHPゲージの枠のサイズ
	private const	float	TAG_HP_BAR_BASE_HEIGHT	= 16.0f	;

	/// <summary>
	/// Also used throughout as the main bar's half-width (136).
	/// </summary>
	private	const	float	TAG_HP_BAR_WIDTH	= HP_BAR_WIDTH / 2.0f;
	private	const	float	TAG_HP_BAR_HEIGHT	= 8.0f	;

	/// <summary>
	/// Part bar ends sit at ±124 from its centre, and its strips grow from the left end.
	/// </summary>
	private	const	float	PARTS_HP_BAR_WIDTH	= 248.0f;	//部位HPゲージサイズ
	private	const	float	PARTS_HP_BAR_HEIGHT	= 10.0f				;

	/// <summary>
	/// Number of break icon frames. UpdateEnemyPartsUI shows frames 1 to 4 and hides the icon when
	/// the frame counter reaches this value.
	/// </summary>
	private const	int	PARTS_BREAK_ANIME_MAX	= 4	;	//壊れるアニメ(ひびなど)最大数

	/************************************************************
	// property
	************************************************************/
	[SerializeField]
	private	GameObject	m_Gui = null;
	/// <summary>
	/// Layout text read by CsvToArray in Awake, one line per eSprite entry.
	/// </summary>
	[SerializeField]
	private TextAsset m_GuiSpriteLayout = null;
	/// <summary>
	/// Parallel arrays indexed by eSprite: the init data read from the layout, and the sprites
	/// built from it.
	/// </summary>
	private	GameSpriteMan.SpriteInit[]	m_SpriteInit	;
	private	GameSprite2D[]				m_Sprite		;

	//ライン方向.
	private	float[]	m_BarDirCoefficient = { -1.0f, 1.0f };

	//■プレイヤーバー情報
	//ダメージ.
	private float m_PlayerTotalDamageRatio;
	/// <summary>
	/// DamageRatio is the width ratio of the red strip still to drain, TotalDamageRatio that of the
	/// black strip (kept within 0..1), and RedBarStartPos the x of the red strip's moving edge. The
	/// Anim flags report whether a strip is still animating.
	/// </summary>
	private float m_PlayerDamageRatio;
	private float m_PlayerRedBarStartPos;
	private bool m_PlayerDamageAnim;
	//リカバー.
	private float m_PlayerRecoverRatio;
	/// <summary>
	/// White recovery strip: its remaining width ratio and the x of its moving edge.
	/// </summary>
	private float m_PlayerWhiteBarStartPos;
	private bool m_PlayerRecoverAnim;

	//■敵バー情報
	//ダメージ.
	private float m_EnemyTotalDamageRatio;
	/// <summary>
	/// Same roles as the player fields, mirrored: enemy strips grow from the left end (-136) and
	/// move right.
	/// </summary>
	private float m_EnemyDamageRatio;
	private float m_EnemyRedBarStartPos;
	private bool m_EnemyDamageAnim;
	//リカバー.
	private float m_EnemyRecoverRatio;
	private float m_EnemyWhiteBarStartPos;
	private bool m_EnemyRecoverAnim;


	//■プレイヤータグバー情報
	//ダメージ.
	private float m_PlayerTagTotalDamageRatio;
	/// <summary>
	/// Same roles on the player's tag bar, whose ends are at ±68.
	/// </summary>
	private float m_PlayerTagDamageRatio;
	private float m_PlayerTagRedBarStartPos;
	private bool m_PlayerTagDamageAnim;
	//リカバー.
	private float m_PlayerTagRecoverRatio;
	private float m_PlayerTagWhiteBarStartPos;
	private bool m_PlayerTagRecoverAnim;

	//■敵タグバー情報
	//ダメージ.
	private float m_EnemyTagTotalDamageRatio;
	/// <summary>
	/// Enemy tag bar fields, mirrored like the main enemy bar.
	/// </summary>
	private float m_EnemyTagDamageRatio;
	private float m_EnemyTagRedBarStartPos;
	private bool m_EnemyTagDamageAnim;
	//リカバー.
	private float m_EnemyTagRecoverRatio;
	private float m_EnemyTagWhiteBarStartPos;
	private bool m_EnemyTagRecoverAnim;

	//■敵部位UI情報
	//バー.
	private float m_EnemyPartsTotalDamageRatio;
	/// <summary>
	/// Red and black ratios of the part bar. MaxHP is the divisor that turns raw part damage into a
	/// ratio and is set by SetEnemyPartsPos.
	/// </summary>
	private float m_EnemyPartsDamageRatio;
	private float m_EnemyPartsRedBarStartPos;
	private bool m_EnemyPartsDamageAnim;
	private int m_EnemyPartsMaxHP;
	//部位.
	private BattleConst.ePartsDamage m_EnemyPartsPos;
	//破壊.
	private bool m_EnemyPartsDestroy;
	//死亡時、破壊モードにする.
	private bool m_EnemyDeathFlag;
	//ひび.
	private ePartsCrack	m_EnemyPartsCrack;
	//壊れる時のアニメーションフラグ.
	private bool m_EnemyPartsBreakAnime;
	//壊れる時のアニメーション番号.
	private int m_EnemyPartsBreakAnimeNo;
	//壊れる時のアニメーションタイマー.
	private float m_EnemyPartsBreakAnimeTimer;
	//0相当に補正する.
	private bool m_EnemyHpEmpty;

	//■バディゲージ.
	private bool	m_EnableBondsEffectFlag;	//点灯時のエフェクト描画を有効にするフラグ
	/// <summary>
	/// Number of lit gauge slots. It is stored only in VOLTA mode and is kept even while the gauge
	/// is hidden.
	/// </summary>
	private int		m_PlayerBondsPoint;		//ポイント
	private int		m_EnemyBondsPoint;		//ポイント
	/// <summary>
	/// Raised when a gauge slot starts an IN or OUT animation; UpdateBonds clears it once all five
	/// slots are idle.
	/// </summary>
	private bool	m_PlayerBondsGaugeAnimeFlag;
	private bool	m_EnemyBondsGaugeAnimeFlag;

	private void Awake()
	{
		// Added first, ahead of the singleton lookups that follow.
		this.gameObject.AddComponent<GlobalScriptManLoader>();

		//Layoutファイルからスプライト初期化情報をセットアップ.
		CsvToArray scsv = new CsvToArray( m_GuiSpriteLayout ) ;
		// The init array is sized by the layout's line count but filled only for the MAX enum
		// entries. The sprite loop below reads one init per layout line, so the layout must hold
		// exactly the MAX lines in eSprite order.
		m_SpriteInit = new GameSpriteMan.SpriteInit[scsv.GetLineCount()];
		for(int i = 0; i < (int)eSprite.MAX; i++){
			m_SpriteInit[i] = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInit(scsv.GetArray(i)) ;
		}

		m_Sprite = new GameSprite2D[scsv.GetLineCount()] ;

		for(int i = 0, max = scsv.GetLineCount() ; i < max ; i++){
			// Each sprite is created centred, parented to m_Gui and put on the front layer.
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform) ;
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT) ;
			// These ranges cover the gauge and flash sprites of both sides. Only their render
			// state is switched off here, and SetPlayerBondsPoint and SetEnemyBondsPoint later
			// decide slot by slot which ones render; every other sprite starts invisible.
			if((int)eSprite.PLAYER_BONDS_GAUGE_00 <= i && i <= (int)eSprite.PLAYER_BONDS_EFFECT_04 ||
			   (int)eSprite.ENEMY_BONDS_GAUGE_00 <= i && i <= (int)eSprite.ENEMY_BONDS_EFFECT_04)
			{
				//restartでビジブルがtrueにされると不要な画面が表示されるので回避.
				m_Sprite[i].SetRender(false) ;
			} else {
				m_Sprite[i].SetVisible(false) ;
			}
		}

		//HPバー見かけ用にサイズ設定.
		m_Sprite[(int)eSprite.PLAYER_HP_BASE].SetVerticesOffset(HP_BAR_BASE_WIDTH, HP_BAR_BASE_HEIGHT, 20.0f, 0.0f) ;
		// The fill bar gets full width, while the black, red and white strips start at zero width
		// and are widened by the Set* methods. Player sprites pass a positive third argument and
		// enemy sprites the negated value, mirroring the two sides.
		m_Sprite[(int)eSprite.PLAYER_HP].SetVerticesOffset(HP_BAR_WIDTH, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
		m_Sprite[(int)eSprite.PLAYER_BRACK].SetVerticesOffset(0.0f, HP_BAR_HEIGHT_BLACK, HP_BAR_HEIGHT_BLACK, 0.0f);
		m_Sprite[(int)eSprite.PLAYER_RED].SetVerticesOffset(0.0f, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
		m_Sprite[(int)eSprite.PLAYER_WHITE].SetVerticesOffset(0.0f, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
		// Enemy main bar: same sizes as the player's, with the third argument negated.
		m_Sprite[(int)eSprite.ENEMY_HP_BASE].SetVerticesOffset(HP_BAR_BASE_WIDTH, HP_BAR_BASE_HEIGHT, -20.0f, 0.0f) ;
		m_Sprite[(int)eSprite.ENEMY_HP].SetVerticesOffset(HP_BAR_WIDTH, HP_BAR_HEIGHT, -12.0f, 0.0f) ;
		m_Sprite[(int)eSprite.ENEMY_BRACK].SetVerticesOffset(0.0f, HP_BAR_HEIGHT_BLACK, -13.0f, 0.0f) ;
		m_Sprite[(int)eSprite.ENEMY_RED].SetVerticesOffset(0.0f, HP_BAR_HEIGHT, -12.0f, 0.0f) ;
		m_Sprite[(int)eSprite.ENEMY_WHITE].SetVerticesOffset(0.0f, HP_BAR_HEIGHT, -12.0f, 0.0f) ;
		// Tag bars use the same pattern with half width and their own heights.
		m_Sprite[(int)eSprite.PLAYER_TAG_HP_BASE].SetVerticesOffset(TAG_HP_BAR_BASE_WIDTH, TAG_HP_BAR_BASE_HEIGHT, 20.0f, 0.0f) ;
		m_Sprite[(int)eSprite.PLAYER_TAG_HP].SetVerticesOffset(TAG_HP_BAR_WIDTH, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
		m_Sprite[(int)eSprite.PLAYER_TAG_BRACK].SetVerticesOffset(0.0f, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
		m_Sprite[(int)eSprite.PLAYER_TAG_RED].SetVerticesOffset(0.0f, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
		m_Sprite[(int)eSprite.PLAYER_TAG_WHITE].SetVerticesOffset(0.0f, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
		m_Sprite[(int)eSprite.ENEMY_TAG_HP_BASE].SetVerticesOffset(TAG_HP_BAR_BASE_WIDTH, TAG_HP_BAR_BASE_HEIGHT, -20.0f, 0.0f) ;
		m_Sprite[(int)eSprite.ENEMY_TAG_HP].SetVerticesOffset(TAG_HP_BAR_WIDTH, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f) ;
		m_Sprite[(int)eSprite.ENEMY_TAG_BRACK].SetVerticesOffset(0.0f, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f) ;
		m_Sprite[(int)eSprite.ENEMY_TAG_RED].SetVerticesOffset(0.0f, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f) ;
		m_Sprite[(int)eSprite.ENEMY_TAG_WHITE].SetVerticesOffset(0.0f, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f) ;
		// The part base sprite gets no size override here and keeps its layout size.
		m_Sprite[(int)eSprite.ENEMY_PARTS_HP].SetVerticesOffset(PARTS_HP_BAR_WIDTH, PARTS_HP_BAR_HEIGHT, PARTS_HP_BAR_HEIGHT, 0.0f);
		m_Sprite[(int)eSprite.ENEMY_PARTS_BRACK].SetVerticesOffset(0.0f, PARTS_HP_BAR_HEIGHT, PARTS_HP_BAR_HEIGHT, 0.0f);
		m_Sprite[(int)eSprite.ENEMY_PARTS_RED].SetVerticesOffset(0.0f, PARTS_HP_BAR_HEIGHT, PARTS_HP_BAR_HEIGHT, 0.0f);

		//■バディゲージアニメの設定シーケンス.
		if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)eMatchMode.VOLTA ){

			//------------------------------------------
			//自分
			//------------------------------------------

			//アニメッションの設定.ここから
			AnimationClip animClipIn		= MonoSingleton<GameDataMan>.instance.LoadAnimationClip( "Ui/Animations/Battle/tag/kizuna_in" );
			AnimationClip animClipOut		= MonoSingleton<GameDataMan>.instance.LoadAnimationClip( "Ui/Animations/Battle/tag/kizuna_out_use" );
			AnimationClip animClipEffect	= MonoSingleton<GameDataMan>.instance.LoadAnimationClip( "Ui/Animations/Battle/tag/kizuna_in_flash" );

			// Each gauge slot gets IN and OUT clips under the CommonDefine ids that the
			// Set*BondsPoint methods and UpdateBonds play and poll. Flash sprites only get IN, and
			// both sides share the three loaded clips.
			for( int i=(int)eSprite.PLAYER_BONDS_GAUGE_00; i<=(int)eSprite.PLAYER_BONDS_GAUGE_04; i++){
				m_Sprite[i].AddAnimation((int)CommonDefine.ANIME_ID.UI_IN,		animClipIn,		"IN");
				m_Sprite[i].AddAnimation((int)CommonDefine.ANIME_ID.UI_OUT_USE,	animClipOut,	"OUT");
			}

			for( int i=(int)eSprite.PLAYER_BONDS_EFFECT_00; i<=(int)eSprite.PLAYER_BONDS_EFFECT_04; i++){
				m_Sprite[i].AddAnimation((int)CommonDefine.ANIME_ID.UI_IN, animClipEffect, "IN");
			}
			//アニメッションの設定.ここまで

			//------------------------------------------
			//相手
			//------------------------------------------

			//アニメッションの設定.ここから
			for( int i=(int)eSprite.ENEMY_BONDS_GAUGE_00; i<=(int)eSprite.ENEMY_BONDS_GAUGE_04; i++){
				m_Sprite[i].AddAnimation((int)CommonDefine.ANIME_ID.UI_IN,		animClipIn,		"IN");
				m_Sprite[i].AddAnimation((int)CommonDefine.ANIME_ID.UI_OUT_USE,	animClipOut,	"OUT");
			}

			for( int i=(int)eSprite.ENEMY_BONDS_EFFECT_00; i<=(int)eSprite.ENEMY_BONDS_EFFECT_04; i++){
				m_Sprite[i].AddAnimation((int)CommonDefine.ANIME_ID.UI_IN, animClipEffect, "IN");
			}
			//アニメッションの設定.ここまで
		}

		//部位アイコンは一時非表示.
		for(int i=(int)eSprite.ENEMY_PARTS_HP_BASE; i<=(int)eSprite.ENEMY_PARTS_ICON_BREAK; i++){
			// Part sprites stay hidden here. SetVisible(true) shows the part bar only when a part
			// has been set, and shows the icons through SetPartsIconDamage.
			m_Sprite[i].SetVisible(false) ;
		}

		//■バーの初期位置などの情報.
		//プレイヤーバー情報
		m_PlayerTotalDamageRatio = 0.0f;
		m_PlayerDamageRatio		 = 0.0f;
		// Red strip edges start at the bar end where damage begins: +136 for the player (right
		// end), -136 for the enemy (left end), ±68 for the tag bars and -124 for the part bar.
		m_PlayerRedBarStartPos = TAG_HP_BAR_WIDTH;
		m_PlayerDamageAnim = false;
		m_PlayerRecoverRatio = 0.0f;
		m_PlayerWhiteBarStartPos = 0.0f;
		m_PlayerRecoverAnim = false;

		//敵バー情報
		m_EnemyTotalDamageRatio = 0.0f;
		m_EnemyDamageRatio		= 0.0f;
		m_EnemyRedBarStartPos = -TAG_HP_BAR_WIDTH;
		m_EnemyDamageAnim = false;
		m_EnemyRecoverRatio = 0.0f;
		m_EnemyWhiteBarStartPos = 0.0f;
		m_EnemyRecoverAnim = false;

		//プレイヤータグバー情報
		m_PlayerTagTotalDamageRatio = 0.0f;
		m_PlayerTagDamageRatio		 = 0.0f;
		m_PlayerTagRedBarStartPos = TAG_HP_BAR_WIDTH / 2.0f;
		m_PlayerTagDamageAnim = false;
		m_PlayerTagRecoverRatio = 0.0f;
		m_PlayerTagWhiteBarStartPos = 0.0f;
		m_PlayerTagRecoverAnim = false;

		//敵タグバー情報
		m_EnemyTagTotalDamageRatio = 0.0f;
		m_EnemyTagDamageRatio		= 0.0f;
		m_EnemyTagRedBarStartPos = -TAG_HP_BAR_WIDTH / 2.0f;
		m_EnemyTagDamageAnim = false;
		m_EnemyTagRecoverRatio = 0.0f;
		m_EnemyTagWhiteBarStartPos = 0.0f;
		m_EnemyTagRecoverAnim = false;

		//敵部位UI情報.
		m_EnemyPartsTotalDamageRatio = 0.0f;
		m_EnemyPartsDamageRatio = 0.0f;
		m_EnemyPartsRedBarStartPos = -PARTS_HP_BAR_WIDTH * 0.5f;
		m_EnemyPartsDamageAnim = false;
		m_EnemyPartsMaxHP = 0;	//使用されない想定なのでぱっと見で分かるように0.
		// MAX means no part. SetEnemyPartsDamage, SetDeathMode and SetVisible all treat pos >= MAX
		// as no part bar.
		m_EnemyPartsPos = BattleConst.ePartsDamage.MAX;
		m_EnemyPartsDestroy = false;
		m_EnemyPartsCrack = ePartsCrack.NORMAL;
		m_EnemyPartsBreakAnime = false;
		// -1 means the break flash has never started. SetPartsIconDamage moves it to 0 only once,
		// and nothing here resets it, so the flash plays at most once per component.
		m_EnemyPartsBreakAnimeNo = -1;
		m_EnemyPartsBreakAnimeTimer = 0.0f;
		m_EnemyHpEmpty = false;

		//■バディゲージ.
		m_EnableBondsEffectFlag = false;
		m_PlayerBondsPoint = 0;
		m_EnemyBondsPoint = 0;
		m_PlayerBondsGaugeAnimeFlag = false;
		m_EnemyBondsGaugeAnimeFlag = false;
	}
	// Update is called once per frame
	private void Update()
	{
		UpdatePlayerHpBar();
		UpdateEnemyHpBar();
		UpdatePlayerTagHpBar();
		UpdateEnemyTagHpBar();
		UpdateEnemyPartsUI();
		UpdateBonds();
	}

	//--------------------------------------------------------------------
	//時限爆弾であるかどうかをセット.
	//--------------------------------------------------------------------
	public void	SetEnemyPartsPos(BattleConst.ePartsDamage pos, int hp = 0)
	{
		// hp becomes the divisor for every later part damage, so this must be called before
		// SetEnemyPartsDamage.
		m_EnemyPartsPos = pos;
		m_EnemyPartsMaxHP = hp;

		// Only a real part gets an icon. The file list is indexed by the part's enum value, so its
		// order must follow BattleConst.ePartsDamage.
		if((int)pos < (int)BattleConst.ePartsDamage.MAX){
			string path = "Ui/Textures/Battle/battle_main";
			string[] normalFile = {
				"BossGimmick_icon01.png",
				"BossGimmick_icon02.png",
				"BossGimmick_icon04.png",
				"BossGimmick_icon03.png",
			};
			m_Sprite[(int)eSprite.ENEMY_PARTS_ICON].ChangeSpriteTexture(path, normalFile[(int)pos], false);
		}
	}

	//--------------------------------------------------------------------
	//バディゲージが点灯する際のエフェクトのオンオフ.
	//--------------------------------------------------------------------
	public void	SetEnableBondsEffect(bool flag)
	{
		// Read only by the Set*BondsPoint methods. With the flag off, slots simply appear or
		// disappear with no IN/OUT animation or flash.
		m_EnableBondsEffectFlag = flag;
	}


	//--------------------------------------------------------------------
	//プレイヤーのバディゲージポイントを設定.
	//--------------------------------------------------------------------
	public void	SetPlayerBondsPoint(int point, bool disp = false)
	{
		// Outside VOLTA the point is not stored at all, so GetPlayerBondsPoint keeps returning 0.
		if( MonoSingleton<UserData>.instance.NetworkMatch_Mode != (int)eMatchMode.VOLTA ){
			return;
		}

		// The previous count decides which slots were newly lit or newly emptied.
		int prevBondsPoint = m_PlayerBondsPoint;
		m_PlayerBondsPoint = point;

		// Without disp, only the stored count changes. The sprites are redrawn later, for example
		// by SetVisible(true), which calls this with disp true.
		if(disp){
			for(int i = (int)eSprite.PLAYER_BONDS_GAUGE_00; i <= (int)eSprite.PLAYER_BONDS_GAUGE_04; i++){
				// Slot idx 0..4 stands for point number idx+1; with point 3, slots 0, 1 and 2
				// render.
				int idx					= i-(int)eSprite.PLAYER_BONDS_GAUGE_00;
				int number				= idx+1;
				bool render				= (idx < point) ? true : false;
				int pattern				= -1;
				if(m_EnableBondsEffectFlag==true){
					if(render==true){
						// Newly lit slot: going from prev 1 to point 3 lights slots 1 and 2 this
						// way, and each also plays its flash sprite. Slots that were already lit
						// replay IN without a flash.
						if(prevBondsPoint < number && point >= number){
							pattern = (int)CommonDefine.ANIME_ID.UI_IN;
							m_Sprite[ (int)eSprite.PLAYER_BONDS_EFFECT_00+idx ].SetRender( render );
							m_Sprite[ (int)eSprite.PLAYER_BONDS_EFFECT_00+idx ].AnimPlay( (int)CommonDefine.ANIME_ID.UI_IN );
						}else{
							pattern = (int)CommonDefine.ANIME_ID.UI_IN;
						}
					}else{
						// Slot just emptied: it keeps rendering so its OUT_USE animation can be
						// seen. Going from prev 4 to point 1 plays OUT on slots 1 to 3.
						if(prevBondsPoint >= number && point < number){
							pattern = (int)CommonDefine.ANIME_ID.UI_OUT_USE;
							render = true;
						}
					}
				}
				m_Sprite[i].SetRender( render );
				// AnimSample follows AnimPlay for every slot that starts an animation. The flag
				// hands the slots to UpdateBonds, which watches them until all are idle.
				if(pattern >= 0){
					m_Sprite[i].AnimPlay( pattern );
					m_Sprite[i].AnimSample();
					m_PlayerBondsGaugeAnimeFlag = true;
				}
			}
		}
	}

	//--------------------------------------------------------------------
	//敵のバディゲージポイントを設定.
	//--------------------------------------------------------------------
	public void	SetEnemyBondsPoint(int point, bool disp = false)
	{
		// Enemy version of SetPlayerBondsPoint, with the same slot rules.
		if( MonoSingleton<UserData>.instance.NetworkMatch_Mode != (int)eMatchMode.VOLTA ){
			return;
		}

		int prevBondsPoint = m_EnemyBondsPoint;
		m_EnemyBondsPoint = point;

		if(disp){
			for(int i = (int)eSprite.ENEMY_BONDS_GAUGE_00; i <= (int)eSprite.ENEMY_BONDS_GAUGE_04; i++){
				int idx					= i-(int)eSprite.ENEMY_BONDS_GAUGE_00;
				int number				= idx+1;
				bool render				= (idx < point) ? true : false;
				int pattern				= -1;
				if(m_EnableBondsEffectFlag==true){
					if(render==true){
						if(prevBondsPoint < number && point >= number){
							pattern = (int)CommonDefine.ANIME_ID.UI_IN;
							m_Sprite[ (int)eSprite.ENEMY_BONDS_EFFECT_00+idx ].SetRender( render );
							m_Sprite[ (int)eSprite.ENEMY_BONDS_EFFECT_00+idx ].AnimPlay( (int)CommonDefine.ANIME_ID.UI_IN );
						}else{
							pattern = (int)CommonDefine.ANIME_ID.UI_IN;
						}
					}else{
						if(prevBondsPoint >= number && point < number){
							pattern = (int)CommonDefine.ANIME_ID.UI_OUT_USE;
							render = true;
						}
					}
				}
				m_Sprite[i].SetRender( render );
				if(pattern >= 0){
					m_Sprite[i].AnimPlay( pattern );
					m_Sprite[i].AnimSample();
					m_EnemyBondsGaugeAnimeFlag = true;
				}
			}
		}
	}

	//--------------------------------------------------------------------
	//プレイヤーのバディゲージポイントを取得.
	//--------------------------------------------------------------------
	public int GetPlayerBondsPoint()
	{
		// Returns 0 outside VOLTA, whatever count is stored.
		if( MonoSingleton<UserData>.instance.NetworkMatch_Mode != (int)eMatchMode.VOLTA ){
			return 0;
		}

		return m_PlayerBondsPoint;
	}

	//--------------------------------------------------------------------
	//敵のバディゲージポイントを取得.
	//--------------------------------------------------------------------
	public int GetEnemyBondsPoint()
	{
		if( MonoSingleton<UserData>.instance.NetworkMatch_Mode != (int)eMatchMode.VOLTA ){
			return 0;
		}

		return m_EnemyBondsPoint;
	}

	//--------------------------------------------------------------------
	//ダメージ割合設定.
	//--------------------------------------------------------------------
	public void	SetDamageRatio(BattleConst.eCharaType type, float damageRatio)
	{
		// damageRatio is the fresh loss as a fraction of the full bar. The red strip is laid out
		// from the current red start toward the centre. For example, start 136 and ratio 0.2 give
		// width 54.4 centred at 108.8, covering x 81.6..136, and UpdatePlayerHpBar drains it in 40
		// frames. A new call replaces any red still draining.
		if(type == BattleConst.eCharaType.PLAYER){
			m_PlayerDamageRatio = damageRatio;
			float damageBarWidth = HP_BAR_WIDTH * m_PlayerDamageRatio;
			m_Sprite[(int)eSprite.PLAYER_RED].SetVerticesOffset(damageBarWidth, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_RED].SetPosOffset(m_PlayerRedBarStartPos - damageBarWidth * 0.5f, 0.0f);

			//ブラックをセット.
			m_PlayerTotalDamageRatio += damageRatio;
			if(m_PlayerTotalDamageRatio > 1.0f){
				m_PlayerTotalDamageRatio = 1.0f;
			}
			float totalDamageWidth = HP_BAR_WIDTH * m_PlayerTotalDamageRatio;
			m_Sprite[(int)eSprite.PLAYER_BRACK].SetVerticesOffset(totalDamageWidth, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_BRACK].SetPosOffset(TAG_HP_BAR_WIDTH - totalDamageWidth * 0.5f, 0.0f);

			// Read through GetHpAnim and cleared by UpdatePlayerHpBar when the red strip empties.
			m_PlayerDamageAnim = true;
		}
		// Enemy mirror: the red strip extends right from its start, and black grows from the left
		// end at -136.
		if(type == BattleConst.eCharaType.ENEMY){
			m_EnemyDamageRatio = damageRatio;
			float damageBarWidth = HP_BAR_WIDTH * m_EnemyDamageRatio;
			m_Sprite[(int)eSprite.ENEMY_RED].SetVerticesOffset(damageBarWidth, HP_BAR_HEIGHT, -HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_RED].SetPosOffset(m_EnemyRedBarStartPos + damageBarWidth * 0.5f, 0.0f);

			//ブラックをセット.
			m_EnemyTotalDamageRatio += damageRatio;
			if(m_EnemyTotalDamageRatio > 1.0f){
				m_EnemyTotalDamageRatio = 1.0f;
			}
			float totalDamageWidth = HP_BAR_WIDTH * m_EnemyTotalDamageRatio;
			m_Sprite[(int)eSprite.ENEMY_BRACK].SetVerticesOffset(totalDamageWidth, HP_BAR_HEIGHT, -HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_BRACK].SetPosOffset(-(TAG_HP_BAR_WIDTH - totalDamageWidth * 0.5f), 0.0f);

			m_EnemyDamageAnim = true;
		}
	}

	//--------------------------------------------------------------------
	//ダメージ割合設定.
	//--------------------------------------------------------------------
	public void	SetTagDamageRatio(BattleConst.eCharaType type, float damageRatio)
	{
		// Same as SetDamageRatio on the tag bar, whose half-width is 68; a ratio of 0.5 gives a
		// red width of 68.
		if(type == BattleConst.eCharaType.PLAYER){
			m_PlayerTagDamageRatio = damageRatio;
			float damageBarWidth = TAG_HP_BAR_WIDTH * m_PlayerTagDamageRatio;
			m_Sprite[(int)eSprite.PLAYER_TAG_RED].SetVerticesOffset(damageBarWidth, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_TAG_RED].SetPosOffset(m_PlayerTagRedBarStartPos - damageBarWidth * 0.5f, 0.0f);

			//ブラックをセット.
			m_PlayerTagTotalDamageRatio += damageRatio;
			if(m_PlayerTagTotalDamageRatio > 1.0f){
				m_PlayerTagTotalDamageRatio = 1.0f;
			}
			float totalDamageWidth = TAG_HP_BAR_WIDTH * m_PlayerTagTotalDamageRatio;
			m_Sprite[(int)eSprite.PLAYER_TAG_BRACK].SetVerticesOffset(totalDamageWidth, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_TAG_BRACK].SetPosOffset(TAG_HP_BAR_WIDTH / 2.0f - totalDamageWidth * 0.5f, 0.0f);

			m_PlayerTagDamageAnim = true;
		}
		if(type == BattleConst.eCharaType.ENEMY){
			m_EnemyTagDamageRatio = damageRatio;
			float damageBarWidth = TAG_HP_BAR_WIDTH * m_EnemyTagDamageRatio;
			m_Sprite[(int)eSprite.ENEMY_TAG_RED].SetVerticesOffset(damageBarWidth, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_TAG_RED].SetPosOffset(m_EnemyTagRedBarStartPos + damageBarWidth * 0.5f, 0.0f);

			//ブラックをセット.
			m_EnemyTagTotalDamageRatio += damageRatio;
			if(m_EnemyTagTotalDamageRatio > 1.0f){
				m_EnemyTagTotalDamageRatio = 1.0f;
			}
			float totalDamageWidth = TAG_HP_BAR_WIDTH * m_EnemyTagTotalDamageRatio;
			m_Sprite[(int)eSprite.ENEMY_TAG_BRACK].SetVerticesOffset(totalDamageWidth, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_TAG_BRACK].SetPosOffset(-(TAG_HP_BAR_WIDTH / 2.0f - totalDamageWidth * 0.5f), 0.0f);

			m_EnemyTagDamageAnim = true;
		}
	}

	//--------------------------------------------------------------------
	//回復割合設定.
	//--------------------------------------------------------------------
	public void SetRecoverRatio(BattleConst.eCharaType type, float recoverRatio)
	{
		// Zero or negative recovery is ignored, leaving the white strip and flags untouched.
		if (recoverRatio <= 0.0f)
		{
			return;
		}

		if (type == BattleConst.eCharaType.PLAYER)
		{
			// The white strip is placed at the current HP boundary, -136 + 272 × (1 - total). For
			// example, total 0.5 puts it at 0, and recovery 0.1 gives width 27.2 centred at -13.6;
			// UpdatePlayerHpBar then drains it in 50 frames.
			m_PlayerRecoverRatio = recoverRatio;
			float totalDamageWidthRatio = 1.0f - m_PlayerTotalDamageRatio;
			float ratio = m_PlayerTotalDamageRatio - recoverRatio;
			if (ratio < 0.0f) ratio = 0.0f;
			m_PlayerWhiteBarStartPos = -TAG_HP_BAR_WIDTH;
			m_PlayerWhiteBarStartPos += HP_BAR_WIDTH * totalDamageWidthRatio;
			float whiteBarWidth = HP_BAR_WIDTH * m_PlayerRecoverRatio;
			float posX = m_PlayerWhiteBarStartPos - whiteBarWidth * 0.5f;
			m_Sprite[(int)eSprite.PLAYER_WHITE].SetVerticesOffset(whiteBarWidth, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_WHITE].SetPosOffset(posX, 0.0f);

			//ブラックをセット.
			m_PlayerTotalDamageRatio -= recoverRatio;
			if (m_PlayerTotalDamageRatio < 0.0f)
			{
				m_PlayerTotalDamageRatio = 0.0f;
			}
			float totalDamageWidth = HP_BAR_WIDTH * m_PlayerTotalDamageRatio;
			float offsetX = TAG_HP_BAR_WIDTH - totalDamageWidth * 0.5f;
			m_Sprite[(int)eSprite.PLAYER_BRACK].SetVerticesOffset(totalDamageWidth, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_BRACK].SetPosOffset(offsetX, 0.0f);

			// The red start moves to the new boundary plus any red still draining: 136 - 272 ×
			// total + 272 × damage. A red strip in mid-animation therefore continues from the
			// recovered edge; with total 0.4 and no red left, it lands at 27.2.
			m_PlayerRedBarStartPos = TAG_HP_BAR_WIDTH;
			m_PlayerRedBarStartPos -= HP_BAR_WIDTH * m_PlayerTotalDamageRatio;
			m_PlayerRedBarStartPos += HP_BAR_WIDTH * m_PlayerDamageRatio;
			m_PlayerRecoverAnim = true;
		}
		else if (type == BattleConst.eCharaType.ENEMY)
		{
			// Enemy mirror: the white start is 136 - 272 × (1 - total), so total 0.5 gives 0, and
			// the red start becomes -136 + 272 × (total - damage).
			m_EnemyRecoverRatio = recoverRatio;
			float totalDamageWidthRatio = 1.0f - m_EnemyTotalDamageRatio;
			float ratio = m_EnemyTotalDamageRatio - recoverRatio;
			if (ratio < 0.0f) ratio = 0.0f;
			m_EnemyWhiteBarStartPos = TAG_HP_BAR_WIDTH;
			m_EnemyWhiteBarStartPos -= HP_BAR_WIDTH * totalDamageWidthRatio;
			float whiteBarWidth = HP_BAR_WIDTH * m_EnemyRecoverRatio;
			float posX = m_EnemyWhiteBarStartPos + whiteBarWidth * 0.5f;
			m_Sprite[(int)eSprite.ENEMY_WHITE].SetVerticesOffset(whiteBarWidth, HP_BAR_HEIGHT, -HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_WHITE].SetPosOffset(posX, 0.0f);

			//ブラックをセット.
			m_EnemyTotalDamageRatio -= recoverRatio;
			if (m_EnemyTotalDamageRatio < 0.0f)
			{
				m_EnemyTotalDamageRatio = 0.0f;
			}
			float totalDamageWidth = HP_BAR_WIDTH * m_EnemyTotalDamageRatio;
			float offsetX = -(TAG_HP_BAR_WIDTH - totalDamageWidth * 0.5f);
			m_Sprite[(int)eSprite.ENEMY_BRACK].SetVerticesOffset(totalDamageWidth, HP_BAR_HEIGHT, -HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_BRACK].SetPosOffset(offsetX, 0.0f);

			m_EnemyRedBarStartPos = -TAG_HP_BAR_WIDTH;
			m_EnemyRedBarStartPos += HP_BAR_WIDTH * m_EnemyTotalDamageRatio;
			m_EnemyRedBarStartPos -= HP_BAR_WIDTH * m_EnemyDamageRatio;
			m_EnemyRecoverAnim = true;
		}
	}

	//--------------------------------------------------------------------
	//回復割合設定(タッグ).
	//--------------------------------------------------------------------
	public void SetTagRecoverRatio(BattleConst.eCharaType type, float recoverRatio)
	{
		// Tag version of SetRecoverRatio: the same steps on the 136-wide tag bar with ends at ±68.
		// For example, total 0.5 puts the player's white start at -68 + 68 = 0.
		if (recoverRatio <= 0.0f)
		{
			return;
		}

		if (type == BattleConst.eCharaType.PLAYER)
		{
			m_PlayerTagRecoverRatio = recoverRatio;
			float totalDamageWidthRatio = 1.0f - m_PlayerTagTotalDamageRatio;
			float ratio = m_PlayerTagTotalDamageRatio - recoverRatio;
			if (ratio < 0.0f) ratio = 0.0f;
			m_PlayerTagWhiteBarStartPos = -TAG_HP_BAR_WIDTH / 2.0f;
			m_PlayerTagWhiteBarStartPos += TAG_HP_BAR_WIDTH * totalDamageWidthRatio;
			float whiteBarWidth = TAG_HP_BAR_WIDTH * m_PlayerTagRecoverRatio;
			float posX = m_PlayerTagWhiteBarStartPos - whiteBarWidth * 0.5f;
			m_Sprite[(int)eSprite.PLAYER_TAG_WHITE].SetVerticesOffset(whiteBarWidth, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_TAG_WHITE].SetPosOffset(posX, 0.0f);

			//ブラックをセット.
			m_PlayerTagTotalDamageRatio -= recoverRatio;
			if (m_PlayerTagTotalDamageRatio < 0.0f)
			{
				m_PlayerTagTotalDamageRatio = 0.0f;
			}
			float totalDamageWidth = TAG_HP_BAR_WIDTH * m_PlayerTagTotalDamageRatio;
			float offsetX = TAG_HP_BAR_WIDTH / 2.0f - totalDamageWidth * 0.5f;
			m_Sprite[(int)eSprite.PLAYER_TAG_BRACK].SetVerticesOffset(totalDamageWidth, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_TAG_BRACK].SetPosOffset(offsetX, 0.0f);

			m_PlayerTagRedBarStartPos = TAG_HP_BAR_WIDTH / 2.0f;
			m_PlayerTagRedBarStartPos -= TAG_HP_BAR_WIDTH * m_PlayerTagTotalDamageRatio;
			m_PlayerTagRedBarStartPos += TAG_HP_BAR_WIDTH * m_PlayerTagDamageRatio;
			m_PlayerTagRecoverAnim = true;
		}
		else if (type == BattleConst.eCharaType.ENEMY)
		{
			m_EnemyTagRecoverRatio = recoverRatio;
			float totalDamageWidthRatio = 1.0f - m_EnemyTagTotalDamageRatio;
			float ratio = m_EnemyTagTotalDamageRatio - recoverRatio;
			if (ratio < 0.0f) ratio = 0.0f;
			m_EnemyTagWhiteBarStartPos = TAG_HP_BAR_WIDTH / 2.0f;
			m_EnemyTagWhiteBarStartPos -= TAG_HP_BAR_WIDTH * totalDamageWidthRatio;
			float whiteBarWidth = TAG_HP_BAR_WIDTH * m_EnemyTagRecoverRatio;
			float posX = m_EnemyTagWhiteBarStartPos + whiteBarWidth * 0.5f;
			m_Sprite[(int)eSprite.ENEMY_TAG_WHITE].SetVerticesOffset(whiteBarWidth, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_TAG_WHITE].SetPosOffset(posX, 0.0f);

			//ブラックをセット.
			m_EnemyTagTotalDamageRatio -= recoverRatio;
			if (m_EnemyTagTotalDamageRatio < 0.0f)
			{
				m_EnemyTagTotalDamageRatio = 0.0f;
			}
			float totalDamageWidth = TAG_HP_BAR_WIDTH * m_EnemyTagTotalDamageRatio;
			float offsetX = -(TAG_HP_BAR_WIDTH / 2.0f - totalDamageWidth * 0.5f);
			m_Sprite[(int)eSprite.ENEMY_TAG_BRACK].SetVerticesOffset(totalDamageWidth, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_TAG_BRACK].SetPosOffset(offsetX, 0.0f);

			m_EnemyTagRedBarStartPos = -TAG_HP_BAR_WIDTH / 2.0f;
			m_EnemyTagRedBarStartPos += TAG_HP_BAR_WIDTH * m_EnemyTagTotalDamageRatio;
			m_EnemyTagRedBarStartPos -= TAG_HP_BAR_WIDTH * m_EnemyTagDamageRatio;
			m_EnemyTagRecoverAnim = true;
		}
	}

	//--------------------------------------------------------------------
	//敵の部位ダメージ割合設定.
	//--------------------------------------------------------------------
	public void	SetEnemyPartsDamage(	int		neckDamage,
										int		armDamage,
										int		waistDamage,
										int		legDamage,
										float	attributeUp=1.0f,
										float	specialUp=1.0f,
										bool	hpEmpty=false
	){
		// pos >= MAX means no part: the call only logs its inputs and returns, leaving the bars
		// unchanged.
		if(m_EnemyPartsPos >= BattleConst.ePartsDamage.MAX){
			Debug.Log("対戦相手に部位ダメージ:部位[" + m_EnemyPartsPos + "]"
						+ " ダメージ首[" + neckDamage + "]"
						+ " 腕[" + armDamage + "]"
						+ " 腰[" + waistDamage + "]"
						+ " 脚[" + legDamage + "]"
						+ " 最大部位HP[" + m_EnemyPartsMaxHP + "]"
						+ " 総ダメージ[" + m_EnemyPartsTotalDamageRatio + "]"
						+ " 現ダメージ[" + m_EnemyPartsDamageRatio + "]"
						+ " 属性上昇[" + attributeUp + "]"
						+ " 必殺技上昇[" + specialUp + "]"
						+ " Hp0扱い[" + hpEmpty + "]"
			);
			//時限爆弾.
			return;
		}

		// Both multipliers scale the raw damage. The list is ordered neck, arm, leg, waist and
		// m_EnemyPartsPos picks one entry, so a pos value of 2 selects legDamage.
		float coefficient = attributeUp * specialUp;
		float[] damageList = {
			neckDamage * coefficient,
			armDamage * coefficient,
			legDamage * coefficient,
			waistDamage * coefficient
		};
		//HPバーのサイズ算出.
		float damage = (float)damageList[(int)m_EnemyPartsPos] / (float)m_EnemyPartsMaxHP;
		float oldTotalDamageRatio = m_EnemyPartsTotalDamageRatio;
		m_EnemyPartsTotalDamageRatio += damage;
		// Reaching 1 marks the part destroyed. The total stays capped at 1, and GetEnemyPartsBreak
		// then reports a break.
		if(m_EnemyPartsTotalDamageRatio >= 1.0f){
			m_EnemyPartsTotalDamageRatio = 1.0f;
			m_EnemyPartsDestroy = true;
		}
		// The fresh damage is cut to what was left: total 0.9 plus 0.3 leaves total 1.0 and a red
		// strip of 0.1.
		if(oldTotalDamageRatio + damage > 1.0f){
			damage = 1.0f - oldTotalDamageRatio;
		}
		m_EnemyPartsDamageRatio = damage;

		// The part's red strip extends right from its start (initially -124, the left end), and
		// black grows from the left end; total 0.5 gives a black width of 124 centred at -62.
		float damageBarWidth = PARTS_HP_BAR_WIDTH * m_EnemyPartsDamageRatio;
		m_Sprite[(int)eSprite.ENEMY_PARTS_RED].SetVerticesOffset(damageBarWidth, PARTS_HP_BAR_HEIGHT, PARTS_HP_BAR_HEIGHT, 0.0f);
		m_Sprite[(int)eSprite.ENEMY_PARTS_RED].SetPosOffset(m_EnemyPartsRedBarStartPos + damageBarWidth * 0.5f, 0.0f);

		float totalDamageWidth = PARTS_HP_BAR_WIDTH * m_EnemyPartsTotalDamageRatio;
		m_Sprite[(int)eSprite.ENEMY_PARTS_BRACK].SetVerticesOffset(totalDamageWidth, PARTS_HP_BAR_HEIGHT, PARTS_HP_BAR_HEIGHT, 0.0f);
		m_Sprite[(int)eSprite.ENEMY_PARTS_BRACK].SetPosOffset(-(PARTS_HP_BAR_WIDTH * 0.5f - totalDamageWidth * 0.5f), 0.0f);

		m_EnemyPartsDamageAnim = true;
		// hpEmpty overwrites the stored flag on every call, so a later call with the default false
		// clears it.
		m_EnemyHpEmpty = hpEmpty;

		//ひびアイコン状態を切り替え.
		SetPartsIconDamage(m_EnemyPartsTotalDamageRatio);
	}

	//--------------------------------------------------------------------
	//敵HPが空の状態にする.
	//--------------------------------------------------------------------
	public void SetEnemyHpEmpty(bool hpEmpty)
	{
		// Read by GetEnemyPartsBreak, which treats true like a fully damaged enemy.
		m_EnemyHpEmpty = hpEmpty;
	}

	//--------------------------------------------------------------------
	//HPバー割合設定.
	//見た目のためにフラグがセットされるので注意.
	//--------------------------------------------------------------------
	public void SetHpBar(BattleConst.eCharaType type, float hpRatio)
	{

		//プレイヤーはHPでリアルタイムに残HPが変わり画面遷移が発生するので、
		//ここで設定したものが反映されない。(マッチングのタイミングによって変化するティム調整→再チーム編成が発生する)
		//そのため見た目のためにフラグを立てているので注意。.
		bool animFlag = true;
		// Rebuilds the bar from an absolute HP ratio rather than a delta. Both damage fields start
		// at 1 - hpRatio, and input outside 0..1 is clamped: below 0 means full damage, above 1
		// means none.
		if(type == BattleConst.eCharaType.PLAYER){
			//HP計算.
			m_PlayerRedBarStartPos = TAG_HP_BAR_WIDTH;
			m_PlayerDamageRatio = 1.0f - hpRatio;
			m_PlayerTotalDamageRatio = 1.0f - hpRatio;	//[total]血晶で攻撃力アップした場合を表現できないので警告.
			if(hpRatio < 0.0f){
				hpRatio = 0.0f;
				m_PlayerDamageRatio = 1.0f;
			}else if(hpRatio > 1.0f){
				hpRatio = 1.0f;
				m_PlayerDamageRatio = 0.0f;
			}

			//ブラックをセット.
			m_PlayerTotalDamageRatio = 1.0f - hpRatio;
			float totalDamageWidth = HP_BAR_WIDTH * m_PlayerTotalDamageRatio;
			m_Sprite[(int)eSprite.PLAYER_BRACK].SetVerticesOffset(totalDamageWidth, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_BRACK].SetPosOffset(TAG_HP_BAR_WIDTH - totalDamageWidth * 0.5f, 0.0f);

			//バーが伸びるアニメーション.
			while(animFlag){
				float animSpeed = BAR_SPEED;
				m_PlayerDamageRatio -= animSpeed;
				if(m_PlayerDamageRatio <= 0.0f){
					animSpeed = BAR_SPEED + m_PlayerDamageRatio;
					m_PlayerDamageRatio = 0.0f;
					animFlag = false;
				}

				m_PlayerRedBarStartPos -= HP_BAR_WIDTH * animSpeed;
			}

			// Width is 0 after the loop, leaving an empty red strip at the boundary. The Anim flag
			// is not touched here.
			float hpBarWidth = HP_BAR_WIDTH * m_PlayerDamageRatio;
			m_Sprite[(int)eSprite.PLAYER_RED].SetVerticesOffset(hpBarWidth, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_RED].SetPosOffset(m_PlayerRedBarStartPos - hpBarWidth * 0.5f, 0.0f);
		}
		// Enemy mirror: the start begins at -136 and moves right to the boundary.
		if(type == BattleConst.eCharaType.ENEMY){
			//HP計算.
			m_EnemyRedBarStartPos = -TAG_HP_BAR_WIDTH;
			m_EnemyDamageRatio = 1.0f - hpRatio;
			m_EnemyTotalDamageRatio = 1.0f - hpRatio;
			if(hpRatio < 0.0f){
				hpRatio = 0.0f;
				m_EnemyDamageRatio = 1.0f;
			}else if(hpRatio > 1.0f){
				hpRatio = 1.0f;
				m_EnemyDamageRatio = 0.0f;
			}

			//ブラックをセット.
			m_EnemyTotalDamageRatio = 1.0f - hpRatio;
			float totalDamageWidth = HP_BAR_WIDTH * m_EnemyTotalDamageRatio;
			m_Sprite[(int)eSprite.ENEMY_BRACK].SetVerticesOffset(totalDamageWidth, HP_BAR_HEIGHT, -HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_BRACK].SetPosOffset(-(TAG_HP_BAR_WIDTH - totalDamageWidth * 0.5f), 0.0f);

			//バーが伸びるアニメーション.
			while(animFlag){
				float animSpeed = BAR_SPEED;
				m_EnemyDamageRatio -= animSpeed;
				if(m_EnemyDamageRatio <= 0.0f){
					animSpeed = BAR_SPEED + m_EnemyDamageRatio;
					m_EnemyDamageRatio = 0.0f;
					animFlag = false;
				}
				m_EnemyRedBarStartPos += HP_BAR_WIDTH * animSpeed;
			}

			float hpBarWidth = HP_BAR_WIDTH * m_EnemyDamageRatio;
			m_Sprite[(int)eSprite.ENEMY_RED].SetVerticesOffset(hpBarWidth, HP_BAR_HEIGHT, -HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_RED].SetPosOffset(m_EnemyRedBarStartPos + hpBarWidth * 0.5f, 0.0f);
		}
	}

	//--------------------------------------------------------------------
	//タグHPバー割合設定.
	//見た目のためにフラグがセットされるので注意.
	//--------------------------------------------------------------------
	public void SetTagHpBar(BattleConst.eCharaType type, float hpRatio)
	{

		//プレイヤーはHPでリアルタイムに残HPが変わり画面遷移が発生するので、
		//ここで設定したものが反映されない。(マッチングのタイミングによって変化するティム調整→再チーム編成が発生する)
		//そのため見た目のためにフラグを立てているので注意。.
		bool animFlag = true;
		// Tag version of SetHpBar: the same clamping and synchronous drain, with the 136-wide bar
		// and ends at ±68.
		if (type == BattleConst.eCharaType.PLAYER)
		{
			//HP計算.
			m_PlayerTagRedBarStartPos = TAG_HP_BAR_WIDTH / 2.0f;
			m_PlayerTagDamageRatio = 1.0f - hpRatio;
			m_PlayerTagTotalDamageRatio = 1.0f - hpRatio;   //[total]血晶で攻撃力アップした場合を表現できないので警告.
			if (hpRatio < 0.0f)
			{
				hpRatio = 0.0f;
				m_PlayerTagDamageRatio = 1.0f;
			}
			else if (hpRatio > 1.0f)
			{
				hpRatio = 1.0f;
				m_PlayerTagDamageRatio = 0.0f;
			}

			//ブラックをセット.
			m_PlayerTagTotalDamageRatio = 1.0f - hpRatio;
			float totalDamageWidth = TAG_HP_BAR_WIDTH * m_PlayerTagTotalDamageRatio;
			m_Sprite[(int)eSprite.PLAYER_TAG_BRACK].SetVerticesOffset(totalDamageWidth, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_TAG_BRACK].SetPosOffset(TAG_HP_BAR_WIDTH / 2.0f - totalDamageWidth * 0.5f, 0.0f);

			//バーが伸びるアニメーション.
			while (animFlag)
			{
				float animSpeed = BAR_SPEED;
				m_PlayerTagDamageRatio -= animSpeed;
				if (m_PlayerTagDamageRatio <= 0.0f)
				{
					animSpeed = BAR_SPEED + m_PlayerTagDamageRatio;
					m_PlayerTagDamageRatio = 0.0f;
					animFlag = false;
				}

				m_PlayerTagRedBarStartPos -= TAG_HP_BAR_WIDTH * animSpeed;
			}

			float hpBarWidth = TAG_HP_BAR_WIDTH * m_PlayerTagDamageRatio;
			m_Sprite[(int)eSprite.PLAYER_TAG_RED].SetVerticesOffset(hpBarWidth, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_TAG_RED].SetPosOffset(m_PlayerTagRedBarStartPos - hpBarWidth * 0.5f, 0.0f);
		}
		if (type == BattleConst.eCharaType.ENEMY)
		{
			//HP計算.
			m_EnemyTagRedBarStartPos = -TAG_HP_BAR_WIDTH / 2.0f;
			m_EnemyTagDamageRatio = 1.0f - hpRatio;
			m_EnemyTagTotalDamageRatio = 1.0f - hpRatio;
			if (hpRatio < 0.0f)
			{
				hpRatio = 0.0f;
				m_EnemyTagDamageRatio = 1.0f;
			}
			else if (hpRatio > 1.0f)
			{
				hpRatio = 1.0f;
				m_EnemyTagDamageRatio = 0.0f;
			}

			//ブラックをセット.
			m_EnemyTagTotalDamageRatio = 1.0f - hpRatio;
			float totalDamageWidth = TAG_HP_BAR_WIDTH * m_EnemyTagTotalDamageRatio;
			m_Sprite[(int)eSprite.ENEMY_TAG_BRACK].SetVerticesOffset(totalDamageWidth, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_TAG_BRACK].SetPosOffset(-(TAG_HP_BAR_WIDTH / 2.0f - totalDamageWidth * 0.5f), 0.0f);

			//バーが伸びるアニメーション.
			while (animFlag)
			{
				float animSpeed = BAR_SPEED;
				m_EnemyTagDamageRatio -= animSpeed;
				if (m_EnemyTagDamageRatio <= 0.0f)
				{
					animSpeed = BAR_SPEED + m_EnemyTagDamageRatio;
					m_EnemyTagDamageRatio = 0.0f;
					animFlag = false;
				}
				m_EnemyTagRedBarStartPos += TAG_HP_BAR_WIDTH * animSpeed;
			}

			float hpBarWidth = TAG_HP_BAR_WIDTH * m_EnemyTagDamageRatio;
			m_Sprite[(int)eSprite.ENEMY_TAG_RED].SetVerticesOffset(hpBarWidth, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_TAG_RED].SetPosOffset(m_EnemyTagRedBarStartPos + hpBarWidth * 0.5f, 0.0f);
		}
	}

	//--------------------------------------------------------------------
	//プレイヤーHPバー反転.
	//--------------------------------------------------------------------
	public void	FlipPlayerHpBar()
	{
		// Snapshots both bars before either is rewritten. SetHpBar and SetDamageRatio on the main
		// bar overwrite the very fields the tag half needs next.
		float totalDamage = m_PlayerTotalDamageRatio;
		float damage = m_PlayerDamageRatio;
		bool damageAnim = m_PlayerDamageAnim;
		float totalTagDamage = m_PlayerTagTotalDamageRatio;
		float tagDamage = m_PlayerTagDamageRatio;
		bool tagDamageAnim = m_PlayerTagDamageAnim;

		// HP shown without the pending red is the total minus the red still draining. For example,
		// tag total 0.4 with 0.1 red gives 0.7. SetHpBar(0.7) sets the main total to 0.3, then
		// SetDamageRatio(0.1) adds the red back, restoring total 0.4 with a fresh 0.1 red strip at
		// the boundary.
		float newTagHpTotal = totalTagDamage - tagDamage;
		float newTagHp = 1.0f-newTagHpTotal;
		SetHpBar(BattleConst.eCharaType.PLAYER, newTagHp);			//HPをタグに設定.
		SetDamageRatio(BattleConst.eCharaType.PLAYER, tagDamage);
		// SetDamageRatio always raises the anim flag, so the saved tag flag is put back
		// afterwards.
		m_PlayerDamageAnim = tagDamageAnim;

		float newHpTotal = totalDamage - damage;
		float newHp = 1.0f-newHpTotal;
		SetTagHpBar(BattleConst.eCharaType.PLAYER, newHp);		//HPをタグを設定.
		SetTagDamageRatio(BattleConst.eCharaType.PLAYER, damage);
		m_PlayerTagDamageAnim = damageAnim;
	}

	//--------------------------------------------------------------------
	//敵HPバー反転.
	//--------------------------------------------------------------------
	public void	FlipEnemyHpBar()
	{
		// Same swap for the enemy bars, with the same need to snapshot first.
		float totalDamage = m_EnemyTotalDamageRatio;
		float damage = m_EnemyDamageRatio;
		bool damageAnim = m_EnemyDamageAnim;
		float totalTagDamage = m_EnemyTagTotalDamageRatio;		//反転してはいけないHPの値.
		float tagDamage = m_EnemyTagDamageRatio;
		bool tagDamageAnim = m_EnemyTagDamageAnim;

		float newTagHpTotal = totalTagDamage - tagDamage;
		float newTagHp = 1.0f-newTagHpTotal;
		SetHpBar(BattleConst.eCharaType.ENEMY, newTagHp);			//HPをタグに設定.
		SetDamageRatio(BattleConst.eCharaType.ENEMY, tagDamage);
		m_EnemyDamageAnim = tagDamageAnim;

		float newHpTotal = totalDamage - damage;
		float newHp = 1.0f-newHpTotal;
		SetTagHpBar(BattleConst.eCharaType.ENEMY, newHp);		//HPをタグを設定.
		SetTagDamageRatio(BattleConst.eCharaType.ENEMY, damage);
		m_EnemyTagDamageAnim = damageAnim;
	}

	//--------------------------------------------------------------------
	//HP面画アニメーションフラグ取得.
	//--------------------------------------------------------------------
	public	bool	GetHpAnim(BattleConst.eCharaType type)
	{
		//HPバーアニメーション.
		bool hpAnimFlag = false;
		// Only the main bar's red-strip flag counts; tag, part and white strips are not waited on.
		if(type == BattleConst.eCharaType.PLAYER){
			hpAnimFlag = m_PlayerDamageAnim;
		}
		if(type == BattleConst.eCharaType.ENEMY){
			hpAnimFlag = m_EnemyDamageAnim;
		}
		//背面HPバー、部位HPアニメーションは余韻.

		return hpAnimFlag;
	}

	//--------------------------------------------------------------------
	//敵部位破壊取得.
	//-1=その他, 0=通常演出へ, 1=破壊演出へ.
	//--------------------------------------------------------------------
	public	int		GetEnemyPartsBreak()
	{
		// Part destruction is checked first, so a destroyed part returns 1 even when the enemy is
		// also dead or marked empty.
		if(m_EnemyPartsTotalDamageRatio >= 1.0f){
			//部位破壊.
			return	1;
		}

		// A full black bar or the SetEnemyHpEmpty flag returns -1 when the part is not broken;
		// every other case returns 0.
		if(m_EnemyTotalDamageRatio >= 1.0f || m_EnemyHpEmpty == true){
			//本体死亡.
			return	-1;
		}

		return	0;
	}

	//--------------------------------------------------------------------
	//死亡モードに変更する.
	//レイドボスは死亡モードにしない.
	//--------------------------------------------------------------------
	public	void	SetDeathMode(bool flag)
	{
		// Without a part this does nothing, so the death flag keeps its last value.
		if(m_EnemyPartsPos >= BattleConst.ePartsDamage.MAX){
			return;
		}

		m_EnemyDeathFlag = flag;
		if(m_EnemyPartsPos < BattleConst.ePartsDamage.MAX){
			//時限爆弾以外.
			string path = "Ui/Textures/Battle/battle_main";
			// Both file lists are indexed by the part's enum value, so their order must follow
			// BattleConst.ePartsDamage.
			if(!m_EnemyDeathFlag){
				string[] normalFile = {
					"BossGimmick_icon01.png",
					"BossGimmick_icon02.png",
					"BossGimmick_icon04.png",
					"BossGimmick_icon03.png",
				};
				int index = (int)m_EnemyPartsPos;
				m_Sprite[(int)eSprite.ENEMY_PARTS_ICON].ChangeSpriteTexture(path, normalFile[index], false);

			}else{
				string[] deathFile = {
					"BossGimmick_icon01_2.png",
					"BossGimmick_icon02_2.png",
					"BossGimmick_icon04_2.png",
					"BossGimmick_icon03_2.png",
				};
				int index = (int)m_EnemyPartsPos;
				// The death flag also makes later SetPartsIconDamage calls keep the crack icon
				// hidden.
				m_Sprite[(int)eSprite.ENEMY_PARTS_ICON].ChangeSpriteTexture(path, deathFile[index], false);

				//ひびを非表示.
				m_Sprite[(int)eSprite.ENEMY_PARTS_ICON_CRACK].SetVisible(false);
			}
		}
	}

	//--------------------------------------------------------------------
	//ビジブル設定.
	//--------------------------------------------------------------------
	public void	SetVisible(bool visible)
	{
		// Showing is selective. Main bars from PLAYER_HP_BASE through ENEMY_RED are always shown,
		// the part bar only when a part is set, and tag bars and gauges only in VOLTA mode. Icons
		// and gauge slots are driven through SetPartsIconDamage and the Set*BondsPoint methods
		// rather than switched on directly.
		if(visible){
			//表示時.
			for(int i = 0; i <= (int)eSprite.ENEMY_RED; i++){
				m_Sprite[i].SetVisible(visible);
			}

			//部位あれば.
			if(m_EnemyPartsPos < BattleConst.ePartsDamage.MAX){
				// Part bar sprites up to ENEMY_PARTS_RED; the three icon sprites are left to
				// SetPartsIconDamage, which decides which of them show.
				for(int i = (int)eSprite.ENEMY_PARTS_HP_BASE; i <= (int)eSprite.ENEMY_PARTS_RED; i++){
					m_Sprite[i].SetVisible(visible);
				}

				//ひびアイコン状態を切り替え.
				SetPartsIconDamage(m_EnemyPartsTotalDamageRatio);
			}

			//バディバディ.
			if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == (int)eMatchMode.VOLTA ){

				// ■タッグHPバー
				for(int i=(int)eSprite.PLAYER_TAG_HP_BASE ; i<=(int)eSprite.ENEMY_TAG_WHITE ; i++){
					m_Sprite[i].SetVisible(visible);
				}

				// ■バディゲージ
				for(int i=(int)eSprite.PLAYER_BONDS_BASE ; i<=(int)eSprite.PLAYER_BONDS_FRAME_04 ; i++){
					m_Sprite[i].SetVisible(visible);
				}
				for(int i=(int)eSprite.ENEMY_BONDS_BASE ; i<=(int)eSprite.ENEMY_BONDS_FRAME_04 ; i++){
					m_Sprite[i].SetVisible(visible);
				}
				// バディゲージ表示.
				SetPlayerBondsPoint( m_PlayerBondsPoint, true );
				SetEnemyBondsPoint( m_EnemyBondsPoint, true );
			}
		}else{
			//非表示時.
			for(int i = 0; i < (int)eSprite.MAX; i++){

				// Hiding covers every sprite. Gauge and flash sprites are switched through
				// SetRender, as in Awake.
				if( (int)eSprite.PLAYER_BONDS_GAUGE_00 <= i && i <= (int)eSprite.PLAYER_BONDS_EFFECT_04 ||
				    (int)eSprite.ENEMY_BONDS_GAUGE_00 <= i && i <= (int)eSprite.ENEMY_BONDS_EFFECT_04 ) {
					//restartでビジブルがtrueにされると不要な画面が表示されるので回避.
					m_Sprite[i].SetRender(visible) ;
				} else {
					m_Sprite[i].SetVisible(visible) ;
				}
			}
		}
	}

	//--------------------------------------------------------------------
	//ひびアイコン表示を切り替える.
	//--------------------------------------------------------------------
	public	void	SetPartsIconDamage(float damageRate)
	{
		// Maps the part's total damage ratio to a crack level in quarters: below 0.25 normal, then
		// crack 1, 2 and 3, and 1.0 or more broken. For example, 0.6 gives DAMAGE_02 with the
		// damage02 crack texture.
		bool iconFlag = true;		//通常部位アイコン.
		bool crackFlag = true;		//ひび割れアイコン.
		bool breakFlag = false;		//破壊されたアイコン.

		string crackPath = "BossGimmick_icon_damage01.png";
		string breakPath = "BossGimmick_icon_Break01.png";
		string path = "Ui/Textures/Battle/battle_main";

		// newCrack holds the level from the previous call. The crack sound plays only when the
		// level rises, so repeated calls at the same level stay silent.
		ePartsCrack newCrack = m_EnemyPartsCrack;
		if(damageRate < 0.25f){
			//通常.
			m_EnemyPartsCrack = ePartsCrack.NORMAL;
			crackFlag = false;

		}else if(damageRate < 0.50f){
			//ひび1.
			m_EnemyPartsCrack = ePartsCrack.DAMAGE_01;
			if(newCrack < m_EnemyPartsCrack){
				MonoSingleton<GameSeMan>.instance.BattleSkillPlay( GameSeMan.eBattleSkillNum.SE_BS_018 );
			}

		}else if(damageRate < 0.75f){
			//ひび2.
			m_EnemyPartsCrack = ePartsCrack.DAMAGE_02;
			crackPath = "BossGimmick_icon_damage02.png";
			if(newCrack < m_EnemyPartsCrack){
				MonoSingleton<GameSeMan>.instance.BattleSkillPlay( GameSeMan.eBattleSkillNum.SE_BS_018 );
			}

		}else if(damageRate < 1.0f){
			//ひび3.
			m_EnemyPartsCrack = ePartsCrack.DAMAGE_03;
			crackPath = "BossGimmick_icon_damage03.png";
			if(newCrack < m_EnemyPartsCrack){
				MonoSingleton<GameSeMan>.instance.BattleSkillPlay( GameSeMan.eBattleSkillNum.SE_BS_018 );
			}

		}else{
			//破壊.
			m_EnemyPartsCrack = ePartsCrack.BREAK;
			crackFlag = false;
			breakFlag = true;
			iconFlag = false;
			// The first call at full damage starts the break flash and plays its sound. Once the
			// flash has passed PARTS_BREAK_ANIME_MAX frames, later calls keep the break icon
			// hidden. While the flash is running, a call resets its texture to the first break
			// frame.
			if(m_EnemyPartsBreakAnimeNo < 0){
				m_EnemyPartsBreakAnimeNo = 0;
				m_EnemyPartsBreakAnime = true;
				MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_010 );
			}else if(m_EnemyPartsBreakAnimeNo >= PARTS_BREAK_ANIME_MAX){
				breakFlag = false;
			}
		}

		// Death mode hides the crack icon at any damage level.
		if(m_EnemyDeathFlag){
			//死亡時は上書き.
			crackFlag = false;
		}

		// Crack and break textures are reassigned on every call, even when their sprite is hidden.
		m_Sprite[(int)eSprite.ENEMY_PARTS_ICON].SetVisible(iconFlag);
		m_Sprite[(int)eSprite.ENEMY_PARTS_ICON_CRACK].SetVisible(crackFlag);
		m_Sprite[(int)eSprite.ENEMY_PARTS_ICON_CRACK].ChangeSpriteTexture(path, crackPath, false);
		m_Sprite[(int)eSprite.ENEMY_PARTS_ICON_BREAK].SetVisible(breakFlag);
		m_Sprite[(int)eSprite.ENEMY_PARTS_ICON_BREAK].ChangeSpriteTexture(path, breakPath, false);
	}

	//--------------------------------------------------------------------
	//更新.
	//--------------------------------------------------------------------
	private void UpdatePlayerHpBar()
	{
		// Each frame removes BAR_SPEED from the red ratio and moves the red start left by the same
		// width (272 × 0.005 = 1.36). The strip lies left of its start, so its left edge stays at
		// the HP boundary while the right edge closes in. On the last step the move is cut to the
		// remainder: 0.003 left becomes -0.002 after subtracting, so only 0.003 is moved.
		if (m_PlayerDamageRatio > 0.0f)
		{
			float animSpeed = BAR_SPEED;
			m_PlayerDamageRatio -= animSpeed;
			if(m_PlayerDamageRatio <= 0.0f){
				animSpeed = BAR_SPEED + m_PlayerDamageRatio;		//超過補正.
				m_PlayerDamageRatio = 0.0f;
				m_PlayerDamageAnim = false;
			}
			int dir = (int)eBarDir.LEFT;
			m_PlayerRedBarStartPos += HP_BAR_WIDTH * animSpeed * m_BarDirCoefficient[dir];
			float hpBarWidth = HP_BAR_WIDTH * m_PlayerDamageRatio;
			float posX = m_PlayerRedBarStartPos + hpBarWidth * 0.5f * m_BarDirCoefficient[dir];
			m_Sprite[(int)eSprite.PLAYER_RED].SetVerticesOffset(hpBarWidth, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_RED].SetPosOffset(posX, 0.0f);
		}
		// White strip: its start moves right by 272 × 0.002 = 0.544 per frame while its width
		// shrinks by the same amount, with the same remainder handling. Here the strip is laid to
		// the right of the start (posX = start + width / 2).
		if (m_PlayerRecoverRatio > 0.0f)
		{
			float recoverSpeed = BAR_RECOVER_SPEED;
			m_PlayerRecoverRatio -= recoverSpeed;
			if(m_PlayerRecoverRatio <= 0.0f){
				recoverSpeed = BAR_RECOVER_SPEED + m_PlayerRecoverRatio;		//超過補正.
				m_PlayerRecoverRatio = 0.0f;
				m_PlayerRecoverAnim = false;
			}
			int dir = (int)eBarDir.RIGHT;
			m_PlayerWhiteBarStartPos += HP_BAR_WIDTH * recoverSpeed * m_BarDirCoefficient[dir];
			float whiteBarWidth = HP_BAR_WIDTH * m_PlayerRecoverRatio;
			float posX = m_PlayerWhiteBarStartPos + whiteBarWidth * 0.5f * m_BarDirCoefficient[dir];
			m_Sprite[(int)eSprite.PLAYER_WHITE].SetVerticesOffset(whiteBarWidth, HP_BAR_HEIGHT, HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_WHITE].SetPosOffset(posX, 0.0f);
		}
	}

	private void UpdateEnemyHpBar()
	{
		// Enemy mirror: the red start moves right by 1.36 per frame and the strip lies to its
		// right, so its right edge stays fixed while the left edge closes in.
		if (m_EnemyDamageRatio > 0.0f)
		{
			float animSpeed = BAR_SPEED;
			m_EnemyDamageRatio -= animSpeed;
			if(m_EnemyDamageRatio <= 0.0f){
				animSpeed = BAR_SPEED + m_EnemyDamageRatio;		//超過補正.
				m_EnemyDamageRatio = 0.0f;
				m_EnemyDamageAnim = false;
			}
			int dir = (int)eBarDir.RIGHT;
			m_EnemyRedBarStartPos += HP_BAR_WIDTH * animSpeed * m_BarDirCoefficient[dir];
			float hpBarWidth = HP_BAR_WIDTH * m_EnemyDamageRatio;
			float posX = m_EnemyRedBarStartPos + hpBarWidth * 0.5f * m_BarDirCoefficient[dir];
			m_Sprite[(int)eSprite.ENEMY_RED].SetVerticesOffset(hpBarWidth, HP_BAR_HEIGHT, -HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_RED].SetPosOffset(posX, 0.0f);
		}
		// The enemy's white start moves left by 0.544 per frame, with the strip laid to the left
		// of it.
		if (m_EnemyRecoverRatio > 0.0f)
		{
			float recoverSpeed = BAR_RECOVER_SPEED;
			m_EnemyRecoverRatio -= recoverSpeed;
			if(m_EnemyRecoverRatio <= 0.0f){
				recoverSpeed = BAR_RECOVER_SPEED + m_EnemyRecoverRatio;		//超過補正.
				m_EnemyRecoverRatio = 0.0f;
				m_EnemyRecoverAnim = false;
			}
			int dir = (int)eBarDir.LEFT;
			m_EnemyWhiteBarStartPos += HP_BAR_WIDTH * recoverSpeed * m_BarDirCoefficient[dir];
			float whiteBarWidth = HP_BAR_WIDTH * m_EnemyRecoverRatio;
			float posX = m_EnemyWhiteBarStartPos + whiteBarWidth * 0.5f * m_BarDirCoefficient[dir];
			m_Sprite[(int)eSprite.ENEMY_WHITE].SetVerticesOffset(whiteBarWidth, HP_BAR_HEIGHT, -HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_WHITE].SetPosOffset(posX, 0.0f);
		}
	}

	/// <summary>
	/// Same drain on the player's tag bar; the per-frame steps are 136 × 0.005 = 0.68 for red and
	/// 136 × 0.002 = 0.272 for white.
	/// </summary>
	private void UpdatePlayerTagHpBar()
	{
		if (m_PlayerTagDamageRatio > 0.0f)
		{
			float animSpeed = BAR_SPEED;
			m_PlayerTagDamageRatio -= animSpeed;
			if (m_PlayerTagDamageRatio <= 0.0f)
			{
				animSpeed = BAR_SPEED + m_PlayerTagDamageRatio;     //超過補正.
				m_PlayerTagDamageRatio = 0.0f;
				m_PlayerTagDamageAnim = false;
			}
			int dir = (int)eBarDir.LEFT;
			m_PlayerTagRedBarStartPos += TAG_HP_BAR_WIDTH * animSpeed * m_BarDirCoefficient[dir];
			float hpBarWidth = TAG_HP_BAR_WIDTH * m_PlayerTagDamageRatio;
			float posX = m_PlayerTagRedBarStartPos + hpBarWidth * 0.5f * m_BarDirCoefficient[dir];
			m_Sprite[(int)eSprite.PLAYER_TAG_RED].SetVerticesOffset(hpBarWidth, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_TAG_RED].SetPosOffset(posX, 0.0f);
		}
		if (m_PlayerTagRecoverRatio > 0.0f)
		{
			float recoverSpeed = BAR_RECOVER_SPEED;
			m_PlayerTagRecoverRatio -= recoverSpeed;
			if (m_PlayerTagRecoverRatio <= 0.0f)
			{
				recoverSpeed = BAR_RECOVER_SPEED + m_PlayerTagRecoverRatio;     //超過補正.
				m_PlayerTagRecoverRatio = 0.0f;
				m_PlayerTagRecoverAnim = false;
			}
			int dir = (int)eBarDir.RIGHT;
			m_PlayerTagWhiteBarStartPos += TAG_HP_BAR_WIDTH * recoverSpeed * m_BarDirCoefficient[dir];
			float whiteBarWidth = TAG_HP_BAR_WIDTH * m_PlayerTagRecoverRatio;
			float posX = m_PlayerTagWhiteBarStartPos + whiteBarWidth * 0.5f * m_BarDirCoefficient[dir];
			m_Sprite[(int)eSprite.PLAYER_TAG_WHITE].SetVerticesOffset(whiteBarWidth, TAG_HP_BAR_HEIGHT, TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.PLAYER_TAG_WHITE].SetPosOffset(posX, 0.0f);
		}
	}

	/// <summary>
	/// Enemy tag bar, mirrored like UpdateEnemyHpBar with the tag bar's smaller steps.
	/// </summary>
	private void UpdateEnemyTagHpBar()
	{
		if (m_EnemyTagDamageRatio > 0.0f)
		{
			float animSpeed = BAR_SPEED;
			m_EnemyTagDamageRatio -= animSpeed;
			if (m_EnemyTagDamageRatio <= 0.0f)
			{
				animSpeed = BAR_SPEED + m_EnemyTagDamageRatio;      //超過補正.
				m_EnemyTagDamageRatio = 0.0f;
				m_EnemyTagDamageAnim = false;
			}
			int dir = (int)eBarDir.RIGHT;
			m_EnemyTagRedBarStartPos += TAG_HP_BAR_WIDTH * animSpeed * m_BarDirCoefficient[dir];
			float hpBarWidth = TAG_HP_BAR_WIDTH * m_EnemyTagDamageRatio;
			float posX = m_EnemyTagRedBarStartPos + hpBarWidth * 0.5f * m_BarDirCoefficient[dir];
			m_Sprite[(int)eSprite.ENEMY_TAG_RED].SetVerticesOffset(hpBarWidth, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_TAG_RED].SetPosOffset(posX, 0.0f);
		}
		if (m_EnemyTagRecoverRatio > 0.0f)
		{
			float recoverSpeed = BAR_RECOVER_SPEED;
			m_EnemyTagRecoverRatio -= recoverSpeed;
			if (m_EnemyTagRecoverRatio <= 0.0f)
			{
				recoverSpeed = BAR_RECOVER_SPEED + m_EnemyTagRecoverRatio;      //超過補正.
				m_EnemyTagRecoverRatio = 0.0f;
				m_EnemyTagRecoverAnim = false;
			}
			int dir = (int)eBarDir.LEFT;
			m_EnemyTagWhiteBarStartPos += TAG_HP_BAR_WIDTH * recoverSpeed * m_BarDirCoefficient[dir];
			float whiteBarWidth = TAG_HP_BAR_WIDTH * m_EnemyTagRecoverRatio;
			float posX = m_EnemyTagWhiteBarStartPos + whiteBarWidth * 0.5f * m_BarDirCoefficient[dir];
			m_Sprite[(int)eSprite.ENEMY_TAG_WHITE].SetVerticesOffset(whiteBarWidth, TAG_HP_BAR_HEIGHT, -TAG_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_TAG_WHITE].SetPosOffset(posX, 0.0f);
		}
	}

	private void UpdateEnemyPartsUI()
	{
		//赤HPバー.
		if (m_EnemyPartsDamageRatio > 0.0f)
		{
			// Drains by BAR_SPEED per frame and moves the start right by 248 × 0.005 = 1.24. Here
			// the start moves a full step on every frame, including the last.
			m_EnemyPartsDamageRatio -= BAR_SPEED;
			if(m_EnemyPartsDamageRatio <= 0.0f){
				m_EnemyPartsDamageRatio = 0.0f;
				m_EnemyPartsDamageAnim = false;
			}
			m_EnemyPartsRedBarStartPos += PARTS_HP_BAR_WIDTH * 0.005f;
			float hpBarWidth = PARTS_HP_BAR_WIDTH * m_EnemyPartsDamageRatio;
			float posX = m_EnemyPartsRedBarStartPos + hpBarWidth * 0.5f;
			m_Sprite[(int)eSprite.ENEMY_PARTS_RED].SetVerticesOffset(hpBarWidth, PARTS_HP_BAR_HEIGHT, PARTS_HP_BAR_HEIGHT, 0.0f);
			m_Sprite[(int)eSprite.ENEMY_PARTS_RED].SetPosOffset(posX, 0.0f);
		}

		//破壊UIの点滅.
		if(m_EnemyPartsBreakAnime){
			// Each 0.1 s of Time.deltaTime advances one frame, and subtracting the interval keeps
			// the leftover time. Frames 1 to 3 load Break02 to Break04 (number + 1); frame 4 hides
			// the icon and ends the flash, about 0.4 s after it started.
			float breakInterval = 0.1f;
			m_EnemyPartsBreakAnimeTimer += Time.deltaTime;
			if(m_EnemyPartsBreakAnimeTimer >= breakInterval){
				m_EnemyPartsBreakAnimeTimer -= breakInterval;
				m_EnemyPartsBreakAnimeNo++;
				if(m_EnemyPartsBreakAnimeNo < PARTS_BREAK_ANIME_MAX){
					//アイコン更新.
					string fileName = "BossGimmick_icon_Break0" + (m_EnemyPartsBreakAnimeNo + 1) + ".png";
					string path = "Ui/Textures/Battle/battle_main";
					m_Sprite[(int)eSprite.ENEMY_PARTS_ICON_BREAK].ChangeSpriteTexture(path, fileName, false);
				}else{
					//点滅アニメーション終了.
					m_Sprite[(int)eSprite.ENEMY_PARTS_ICON_BREAK].SetVisible(false);
					m_EnemyPartsBreakAnime = false;
				}
			}
		}
	}

	//--------------------------------------------------------------------
	//バディバディ
	//--------------------------------------------------------------------
	private void UpdateBonds()
	{
		// バディゲージアニメ再生.
		if(m_PlayerBondsGaugeAnimeFlag){
			// A slot counts as idle when neither IN nor OUT_USE is playing, and idle slots get
			// both stopped. The flag clears only once all five slots are idle in the same frame;
			// flash sprites are not checked here.
			bool mAnimFlag = false;
			for(int i=(int)eSprite.PLAYER_BONDS_GAUGE_00 ; i<=(int)eSprite.PLAYER_BONDS_GAUGE_04 ; i++){
				if(!m_Sprite[i].IsAnim( (int)CommonDefine.ANIME_ID.UI_IN )
				&& !m_Sprite[i].IsAnim( (int)CommonDefine.ANIME_ID.UI_OUT_USE ) ){

					m_Sprite[i].AnimStop( (int)CommonDefine.ANIME_ID.UI_IN );
					m_Sprite[i].AnimStop( (int)CommonDefine.ANIME_ID.UI_OUT_USE );

				}else{
					mAnimFlag = true;
				}
			}
			if(mAnimFlag == false){
				m_PlayerBondsGaugeAnimeFlag = false;
			}
		}
		// バディゲージアニメ再生.
		if(m_EnemyBondsGaugeAnimeFlag){
			// Same polling for the enemy gauge slots.
			bool mAnimFlag = false;
			for(int i=(int)eSprite.ENEMY_BONDS_GAUGE_00 ; i<=(int)eSprite.ENEMY_BONDS_GAUGE_04 ; i++){
				if(!m_Sprite[i].IsAnim( (int)CommonDefine.ANIME_ID.UI_IN )
				&& !m_Sprite[i].IsAnim( (int)CommonDefine.ANIME_ID.UI_OUT_USE ) ){

					m_Sprite[i].AnimStop( (int)CommonDefine.ANIME_ID.UI_IN );
					m_Sprite[i].AnimStop( (int)CommonDefine.ANIME_ID.UI_OUT_USE );

				}else{
					mAnimFlag = true;
				}
			}
			if(mAnimFlag == false){
				m_EnemyBondsGaugeAnimeFlag = false;
			}
		}

	}
}
