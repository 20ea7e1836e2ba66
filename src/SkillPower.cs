/*
 * A Unity component that draws the battle power numbers for three player skill slots, three enemy
 * skill slots and one combined two-platoon value per side, each as five digit sprites created in
 * Awake. SetPower and SetPowerTwoPlatoons set a value at once. SetAnimPower sets a target that
 * phaseCountAnim walks toward on each Update, calling SetPower with anim set so the target is
 * kept. SetVisible and SetVisibleTwoPlatoons show or hide a group and record its visibility, which
 * SetPower reuses when it redraws. For the clash animation, call SetPowerBattlePos for each side
 * and SetWinChara before BattleAnimStart, because phaseBattleAnim reads the stored indices and
 * winner.
 */
using UnityEngine;

public class SkillPower : MonoBehaviour {
	// ============ Param ============
	private	const	int		PLAYER_SKILL_MAX	= 3;
	private	const	int		ENEMY_SKILL_MAX		= 3;
	/// <summary>
	/// The number of digit sprites per value, so five digits and a cap of 99999. It also sizes the
	/// digit axis of the position tables.
	/// </summary>
	private const	int		POWER_SPRITE_MAX	= 5;
			// 1体のパワーを表示するのに使用する数
	private enum eSprite {
		/// <summary>
		/// There are 40 sprite slots in five-sprite groups: 0–14 for the player slots, 15–29 for
		/// the enemy slots, 30–34 for the player two-platoon value and 35–39 for the enemy's. Group
		/// start = index * 5 for the single slots, plus 15 on the enemy side.
		/// </summary>
		PLAYER_SKILL_NUM_1_10000,	// プレイヤースキル１番目の表示位置。一万の位から...
		PLAYER_SKILL_NUM_1_1000,
		PLAYER_SKILL_NUM_1_100,
		PLAYER_SKILL_NUM_1_10,
		PLAYER_SKILL_NUM_1_1,
		PLAYER_SKILL_NUM_2_10000,	// プレイヤースキル２番目
		PLAYER_SKILL_NUM_2_1000,
		PLAYER_SKILL_NUM_2_100,
		PLAYER_SKILL_NUM_2_10,
		PLAYER_SKILL_NUM_2_1,
		PLAYER_SKILL_NUM_3_10000,	// プレイヤースキル３番目
		PLAYER_SKILL_NUM_3_1000,
		PLAYER_SKILL_NUM_3_100,
		PLAYER_SKILL_NUM_3_10,
		PLAYER_SKILL_NUM_3_1,
		ENEMY_SKILL_NUM_1_10000,	// エネミースキル１番目。一万の位から...
		ENEMY_SKILL_NUM_1_1000,	
		ENEMY_SKILL_NUM_1_100,	
		ENEMY_SKILL_NUM_1_10,	
		ENEMY_SKILL_NUM_1_1,	
		ENEMY_SKILL_NUM_2_10000,	// エネミースキル２番目
		ENEMY_SKILL_NUM_2_1000,			
		ENEMY_SKILL_NUM_2_100,			
		ENEMY_SKILL_NUM_2_10,			
		ENEMY_SKILL_NUM_2_1,			
		ENEMY_SKILL_NUM_3_10000,	// エネミースキル３番目
		ENEMY_SKILL_NUM_3_1000,			
		ENEMY_SKILL_NUM_3_100,			
		ENEMY_SKILL_NUM_3_10,			
		ENEMY_SKILL_NUM_3_1,			
		PLAYER_TWO_PLATOONS_SKILL_NUM_10000,	// プレイヤースキル２部隊攻撃。一万の位から...
		PLAYER_TWO_PLATOONS_SKILL_NUM_1000,	
		PLAYER_TWO_PLATOONS_SKILL_NUM_100,	
		PLAYER_TWO_PLATOONS_SKILL_NUM_10,	
		PLAYER_TWO_PLATOONS_SKILL_NUM_1,	
		ENEMY_TWO_PLATOONS_SKILL_NUM_10000,	// エネミースキル２部隊攻撃。一万の位から...
		ENEMY_TWO_PLATOONS_SKILL_NUM_1000,			
		ENEMY_TWO_PLATOONS_SKILL_NUM_100,			
		ENEMY_TWO_PLATOONS_SKILL_NUM_10,			
		ENEMY_TWO_PLATOONS_SKILL_NUM_1,			
		MAX,
	}
	
	/// <summary>
	/// These are 40 frame indices into m_SpriteInit, ten digit frames for each of four attributes.
	/// A digit's frame is its attribute base (0, 10, 20 or 30) plus the digit.
	/// </summary>
	private	enum eSpriteInit {
		STRIKE_NUM_0 = 0,
		STRIKE_NUM_1,
		STRIKE_NUM_2,
		STRIKE_NUM_3,
		STRIKE_NUM_4,
		STRIKE_NUM_5,
		STRIKE_NUM_6,
		STRIKE_NUM_7,
		STRIKE_NUM_8,
		STRIKE_NUM_9,
		CHOKE_NUM_0,
		CHOKE_NUM_1,
		CHOKE_NUM_2,
		CHOKE_NUM_3,
		CHOKE_NUM_4,
		CHOKE_NUM_5,
		CHOKE_NUM_6,
		CHOKE_NUM_7,
		CHOKE_NUM_8,
		CHOKE_NUM_9,
		FLIP_NUM_0,
		FLIP_NUM_1,
		FLIP_NUM_2,
		FLIP_NUM_3,
		FLIP_NUM_4,
		FLIP_NUM_5,
		FLIP_NUM_6,
		FLIP_NUM_7,
		FLIP_NUM_8,
		FLIP_NUM_9,
		JUMP_NUM_0,
		JUMP_NUM_1,
		JUMP_NUM_2,
		JUMP_NUM_3,
		JUMP_NUM_4,
		JUMP_NUM_5,
		JUMP_NUM_6,
		JUMP_NUM_7,
		JUMP_NUM_8,
		JUMP_NUM_9,
		MAX,
	}
	
	/// <summary>
	/// The place order matches the sprite order inside each five-sprite group, so splitNumber[i]
	/// always belongs to sprite disp+i.
	/// </summary>
	private	enum	eDigit
	{
		PLACE_10000,	// 一万の位
		PLACE_1000,		// 千の位
		PLACE_100,		// 百の位
		PLACE_10,		// 十の位
		PLACE_1,		// 一の位

		MAX
	}

	/// <summary>
	/// These scales apply to the sprites at their home positions. SetPowerBattlePos sets the scale
	/// to 1 for the clash, and PowerReset restores these values.
	/// </summary>
	private	const	float	PLAYER_SKILL_POWER_NUMBER_SCALE	= 0.65f;	// プレイヤーパワー数字倍率
	private	const	float	ENEMY_SKILL_POWER_NUMBER_SCALE	= 0.45f;	// エネミーパワー数字倍率

	/// <summary>
	/// phaseCountAnim advances at most one step per Update call, because its timer resets to zero
	/// rather than carrying the remainder.
	/// </summary>
	private	const	float	POWER_NUMBER_ANIM_TIME			= 0.001f;	// パワー数字表示アニメ間隔(秒数)

	// ============ Object ============
    [SerializeField]
	private GameObject			m_Gui;
    /// <summary>
    /// m_Gui is the parent transform of every digit sprite. This layout asset is turned into
    /// m_SpriteInit in Awake.
    /// </summary>
    [SerializeField]
    private TextAsset           m_GuiSpriteLayout;

	/// <summary>
	/// These are the frame descriptions taken from the layout asset, indexed by eSpriteInit values.
	/// Each one supplies the UV and rotation for a digit frame.
	/// </summary>
	private GameSpriteMan.SpriteInit[]	m_SpriteInit;
	/// <summary>
	/// There is one sprite per eSprite value, all created in Awake.
	/// </summary>
	private	GameSprite2D[]				m_Sprite;
	/// <summary>
	/// This maps (int)attr to the attribute's first digit frame, so attr must cast to 0–3.
	/// </summary>
	private	eSpriteInit[]				m_SpriteInitTable;

	private	SkillIcon					m_script_SkillIcon;

	// ============ 変数 ============
	private	int[]						m_PlayerPowerNumber;			// プレイヤーパワー値
	private	int[]						m_EnemyPowerNumber;				// エネミーパワー値

	/// <summary>
	/// These are the count-up targets. A slot animates while its target differs from the matching
	/// m_*PowerNumber entry.
	/// </summary>
	private	int[]						m_PlayerAnimPowerNumber;		// プレイヤーアニメーションパワー値
	private	int[]						m_EnemyAnimPowerNumber;			// エネミーアニメーションパワー値

	private	BattleConst.eAttackAttribute[]		m_PlayerAttackAttrib;	// プレイヤー攻撃属性
	private	BattleConst.eAttackAttribute[]		m_EnemyAttackAttrib;	// エネミー攻撃属性
	/// <summary>
	/// These hold the last combined values, already clamped to 99999, which
	/// spriteVisibleTwoPlatoons reads to find the leading zeros.
	/// </summary>
	private int m_PlayerTwoPlatoonsPowerNumber;//プレイヤー2部隊分のパワー値
	private int m_EnemyTwoPlatoonsPowerNumber; //エネミー2部隊分のパワー値
	
	/// <summary>
	/// The indices are [side 0 player / 1 enemy, slot, digit]. The values are the home positions
	/// set in Awake.
	/// </summary>
	private	UnityEngine.Vector2[,,]				m_PowerPos;				// パワースプライト位置
	private UnityEngine.Vector2[,]				m_TwoPlatoonsPowerPos;	// 2部隊分のパワースプライト位置
	/// <summary>
	/// These are the clash endpoints per side. MOVE_CENTER lerps INIT→COLLISION and MOVE_OUTSIDE
	/// lerps COLLISION→FINISH.
	/// </summary>
	private	enum	eBattlePos {
		PLAYER_INIT,
		PLAYER_COLLISION,
		PLAYER_FINISH,
		ENEMY_INIT,
		ENEMY_COLLISION,
		ENEMY_FINISH,
		MAX
	};
	private	UnityEngine.Vector2[,]				m_BattlePos;			// 戦闘アニメーション位置

	/// <summary>
	/// The array is written at (int)type in SetPowerBattlePos and read at 0 for the player and 1
	/// for the enemy, so those casts must agree. The value 11 selects the two-platoon group.
	/// </summary>
	private	int[]						m_BattleAnimIndex;				// 戦闘アニメーション対象 0:player 1:enemy
	private	bool						m_BattleAnimFlag;				// 戦闘アニメーション中です
	/// <summary>
	/// The phase advances MOVE_CENTER → (SHAKE) → MOVE_OUTSIDE → FINISH, and then FINISH resets it
	/// to NULL. TUTORIAL is only entered from BattleAnimStart.
	/// </summary>
	private	enum	ePhaseBattleAnim {
		TUTORIAL				= 1000,	// チュートリアル用

		MOVE_CENTER				= 0,	// 中央に移動
		SHAKE					= 1,	// 必殺技の時だけ揺らす
		MOVE_OUTSIDE			= 2,	// 外側に移動
		FINISH					= 3,	// 終了
		MAX,
		NULL					= -1,
	}
	private	ePhaseBattleAnim			m_PhaseBattleAnim;				// フェーズ
	private	float						m_BattleAnimTime;				// 戦闘アニメーション時間
	private	BattleConst.eCharaType				m_BattleWinChara;				// 戦闘アニメーション勝利キャラ
	/// <summary>
	/// This delay is counted down in seconds before MOVE_OUTSIDE starts moving. It is 0.15 after
	/// MOVE_CENTER and 0 after SHAKE.
	/// </summary>
	private	float						m_BattleAnimDelay;				// 戦闘アニメーション遅延時間

	private	bool						m_CountAnimFlag;				// カウントアニメーション中です
	private	float						m_CountAnimTime;					// カウントアニメ間隔時間
	/// <summary>
	/// There is one step size per side, shared by all three slots on that side. The most recent
	/// SetAnimPower call on a side sets the step for every slot there.
	/// </summary>
	private	int							m_Player_CountUp;				// プレイヤー表示上昇値
	private	int							m_Enemy_CountUp;					// エネミー表示上昇値

	/// <summary>
	/// These flags record the requested visibility, which SetPower uses to re-show a group before
	/// hiding its leading zeros.
	/// </summary>
	private	bool[]						m_PlayerVisible;				// プレイヤー表示フラグ
	private	bool[]						m_EnemyVisible;					// エネミー表示フラグ
	private bool m_PlayerTwoPlatoonsVisible;//プレイヤー2部隊分の表示フラグ
	private bool m_EnemyTwoPlatoonsVisible; //エネミー2部隊分の表示フラグ

	/// <summary>
	/// While this is true, spriteVisible and spriteVisibleTwoPlatoons ignore requests to show enemy
	/// digits, but requests to hide them still apply.
	/// </summary>
	private	bool						m_EnemyDeathFlag;				// 敵部隊撃破状態
	/// <summary>
	/// This is not set in Awake, so it starts false. It is set by Tutorial_Set_Press_ReverseButton
	/// and cleared when the TUTORIAL phase ends.
	/// </summary>
	private	bool						m_Tutorial_Waiting_Push_ReverseButton;	// チュートリアル ボタン押下待ち

	// ============ Public ============
	
	// 必殺技時に敵部隊撃破状態にオーラなどのスプライトの非表示を行わないようにするためのモードをセットする関数
	public void		SetDeathMode( bool flag )
	{
		// This only affects later show requests. Enemy digits that are already visible stay
		// visible.
		m_EnemyDeathFlag	= flag;
	}// public inline void		SetDeathMode( bool flag )
	// ============ Private ============

	void Awake()
	{
		// The component is added before any MonoSingleton instance is used below.
		gameObject.AddComponent<GlobalScriptManLoader>();

		// エネミー部隊表示の数字位置を変更するために、マルチプレイ時に上方向に持っていくようにする
		float	multi_add_y	= 0.0f;
		// In mode 1, both enemy rows are raised by 40 in y.
		if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 ) multi_add_y	= 40.0f;

		// ============ パワースプライト定数 ============
		// パワースプライト表示位置							// 構造		文字列数-1   部隊N(0～2)    
		m_PowerPos		= new UnityEngine.Vector2[ 2, PLAYER_SKILL_MAX, POWER_SPRITE_MAX ];
		// プレイヤー
		UnityEngine.Vector3[]	pos_list	= new UnityEngine.Vector3[ PLAYER_SKILL_MAX ]
		{
			new UnityEngine.Vector3(  39f, 479f+26f, 0f ),
			new UnityEngine.Vector3( 200f, 479f+26f, 0f ),
			new UnityEngine.Vector3( 361f, 479f+26f, 0f ),
		};
		// The player slots start at x 39, 200 and 361, and each digit moves 23 to the right. For
		// example, slot 2's ones digit (j=4) is at x 361+92=453, y 505.
		for( int i=0; i < PLAYER_SKILL_MAX; i++ )
		{
			for( int j=0; j < POWER_SPRITE_MAX; j++ )
			{
				m_PowerPos[ 0, i, j ]	= new UnityEngine.Vector2( pos_list[i].x + ( j * 23.0f ), pos_list[i].y );
			}
		}
		pos_list	= new UnityEngine.Vector3[ PLAYER_SKILL_MAX ]
		{
			new UnityEngine.Vector3( 646f, 99.5f + multi_add_y, 0f ),
			new UnityEngine.Vector3( 753f, 99.5f + multi_add_y, 0f ),
			new UnityEngine.Vector3( 860f, 99.5f + multi_add_y, 0f ),
		};
		// Enemy digits are spaced 16 apart, narrower than the player's 23, which matches their
		// smaller 0.45 scale.
		for( int i=0; i < PLAYER_SKILL_MAX; i++ )
		{
			for( int j=0; j < POWER_SPRITE_MAX; j++ )
			{
				m_PowerPos[ 1, i, j ]	= new UnityEngine.Vector2( pos_list[i].x + ( j * 16.0f ), pos_list[i].y );
			}
		}

		//パワースプライト定数 2部隊攻撃
		m_TwoPlatoonsPowerPos = new UnityEngine.Vector2[2, POWER_SPRITE_MAX];
		//プレイヤー
		UnityEngine.Vector2 playerPos = new UnityEngine.Vector2(201f, 479f + 26f);
		// The player's combined value sits at x 201, y 505, so its ones digit is at 201+4*23=293.
		for (int i = 0; i < POWER_SPRITE_MAX; i++)
		{
			m_TwoPlatoonsPowerPos[0,i] =
				new UnityEngine.Vector2( playerPos.x + (i*23.0f),playerPos.y );
						  //プレイヤーの座標                        //一つの座標を足す
		}
		//敵
		UnityEngine.Vector2 enemyPos = new UnityEngine.Vector2(539f, 49.5f + multi_add_y);
		// The enemy's combined value sits 50 below its single-slot row (49.5 against 99.5), and
		// both rows are moved by the same network offset.
		for (int i = 0; i < POWER_SPRITE_MAX; i++)
		{
			//一つの座標分だけずらす。
			m_TwoPlatoonsPowerPos[1,i] =
				new UnityEngine.Vector2(enemyPos.x + (i * 16.0f),enemyPos.y);
		}
		// Every sprite later takes its frames from this array. Index 0 is only the initial frame
		// used at creation.
		m_SpriteInit		= MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_GuiSpriteLayout, -1 );

		m_Sprite			= new GameSprite2D[ (int)eSprite.MAX ];
		for( int i = 0 ; i < (int)eSprite.MAX ; ++i ) {
			// Each sprite starts hidden. It is only shown by SetVisible, SetVisibleTwoPlatoons or
			// SetPower once its visibility flag is set.
			m_Sprite[i]		= MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[0], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetVisible( false );
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.FRONT );
			m_Sprite[i].transform.name	= "NUMBER_" + (eSprite)i;
			
			//1部隊分の処理
			if( i <= (int)eSprite.ENEMY_SKILL_NUM_3_1 ) {
				int		prm		= i;
				// For i 0–29, i/5%3 gives the slot, i%5 the digit and i/15%2 the side. For
				// example, i=22 gives slot 1, digit 2 (hundreds), side 1, which is
				// ENEMY_SKILL_NUM_2_100.
				int		num_five	= prm / 5 % 3;
				int		num_ten		= prm % 5;
				int		sort		= prm / 15 % 2;
				m_Sprite[i].SetPosition( m_PowerPos[sort, num_five, num_ten] );
				float	scale		= ( i >= (int)eSprite.ENEMY_SKILL_NUM_1_10000 ) ? ENEMY_SKILL_POWER_NUMBER_SCALE : PLAYER_SKILL_POWER_NUMBER_SCALE;
				m_Sprite[i].SetScale( scale, scale );
			}
			//2部隊攻撃
			else if (i <= (int)eSprite.ENEMY_TWO_PLATOONS_SKILL_NUM_1)
			{
				// The first two-platoon sprite is index 30, so prm is 0–9. prm/5 picks the side
				// and prm%5 the digit; for example, i=37 gives enemy, hundreds place.
				int prm = i - 30;
				int num_five = prm / 5 % 2;//部隊プレイヤーか敵か
				int num_ten = prm % 5;//5ケタの数字計算
				m_Sprite[i].SetPosition(m_TwoPlatoonsPowerPos[num_five, num_ten]);
				float scale = (i >= (int)eSprite.ENEMY_TWO_PLATOONS_SKILL_NUM_10000) ? ENEMY_SKILL_POWER_NUMBER_SCALE : PLAYER_SKILL_POWER_NUMBER_SCALE;
				m_Sprite[i].SetScale(scale, scale);
			}
		}

		// スプライトのインデックステーブル
		m_SpriteInitTable		= new eSpriteInit[ 4 ]
		{
			eSpriteInit.STRIKE_NUM_0,
			eSpriteInit.CHOKE_NUM_0,
			eSpriteInit.FLIP_NUM_0,
			eSpriteInit.JUMP_NUM_0,
		};
		// Both value arrays and both target arrays start at zero, so no count animation runs until
		// a target is set.
		m_PlayerPowerNumber			= new int[ PLAYER_SKILL_MAX ];
		m_EnemyPowerNumber			= new int[ ENEMY_SKILL_MAX ];
		m_PlayerAnimPowerNumber		= new int[ PLAYER_SKILL_MAX ];
		m_EnemyAnimPowerNumber		= new int[ ENEMY_SKILL_MAX ];
		for( int i = 0 ; i < PLAYER_SKILL_MAX ; ++i ) {
			m_PlayerPowerNumber[i]		= 0;
			m_EnemyPowerNumber[i]		= 0;
			m_PlayerAnimPowerNumber[i]	= 0;
			m_EnemyAnimPowerNumber[i]	= 0;
		}
		
		// The attribute defaults to STRIKE, so an unset slot uses frame table entry 0.
		m_PlayerAttackAttrib		= new BattleConst.eAttackAttribute[ PLAYER_SKILL_MAX ];
		m_EnemyAttackAttrib			= new BattleConst.eAttackAttribute[ ENEMY_SKILL_MAX ];
		for( int i = 0 ; i < PLAYER_SKILL_MAX ; ++i ) {
			m_PlayerAttackAttrib[i]		= BattleConst.eAttackAttribute.STRIKE;
			m_EnemyAttackAttrib[i]		= BattleConst.eAttackAttribute.STRIKE;
		}
		m_PlayerTwoPlatoonsPowerNumber = 0;
		m_EnemyTwoPlatoonsPowerNumber = 0;
		// ============== 戦闘アニメーション ==============
		float		playerY		= 255f;
		float		basisInitX	= 184.5f;
		float		basisFinishX= 83.5f;
		float		enemyInitX	= 629.5f;
		float		basisEndX	= 739.5f;
		float		offset		= 35f;

		// 戦闘アニメーション表示位置									部隊番号
		m_BattlePos		= new UnityEngine.Vector2[ (int)eBattlePos.MAX, POWER_SPRITE_MAX ];
		for( int i = 0 ; i < POWER_SPRITE_MAX ; ++i ) {
			// The variable name holds an x coordinate, and num, starting at 0, is the PLAYER_INIT
			// row.
			float	bufName	= i * offset;
			int		num	= 0;
			float	name = basisInitX + bufName;
			m_BattlePos[ num, i ]			= new UnityEngine.Vector2( name, playerY );
			num	= (int)eBattlePos.PLAYER_COLLISION;
			name = ( basisInitX + 103.0f ) + bufName;
			m_BattlePos[ num, i ]			= new UnityEngine.Vector2( name, playerY );
			num	= (int)eBattlePos.PLAYER_FINISH;
			name = basisFinishX + bufName;
			m_BattlePos[ num, i ]			= new UnityEngine.Vector2( name , playerY );

			num	= (int)eBattlePos.ENEMY_INIT;
			name = enemyInitX + bufName;
			m_BattlePos[ num, i ]			= new UnityEngine.Vector2( name, playerY );
			num	= (int)eBattlePos.ENEMY_COLLISION;
			name = ( enemyInitX - 104.0f ) + bufName;
			m_BattlePos[ num, i ]			= new UnityEngine.Vector2( name, playerY );
			num	= (int)eBattlePos.ENEMY_FINISH;
			name = basisEndX + bufName;
			m_BattlePos[ num, i ]			= new UnityEngine.Vector2( name, playerY );
		}
		// Both sides default to slot 0.
		m_BattleAnimIndex	= new int[ 2 ];
		for( int i = 0 ; i < 2 ; ++i ) {
			m_BattleAnimIndex[i]	= 0;
		}

		m_BattleAnimFlag	= false;
		// NULL with the flag false means no clash animation is running.
		m_PhaseBattleAnim	= ePhaseBattleAnim.NULL;
		m_BattleAnimTime	= 0.0f;
		m_BattleWinChara	= BattleConst.eCharaType.NULL;
		m_BattleAnimDelay	= 0.0f;

		m_CountAnimFlag		= false;
		m_CountAnimTime		= 0.0f;
		m_Player_CountUp	= 0;
		m_Enemy_CountUp		= 0;

		m_PlayerVisible		= new bool[ PLAYER_SKILL_MAX ];
		m_EnemyVisible		= new bool[ ENEMY_SKILL_MAX ];
		for( int i = 0 ; i < PLAYER_SKILL_MAX ; ++i ) {
			m_PlayerVisible[i]	= false;
			m_EnemyVisible[i]	= false;
		}
		m_PlayerTwoPlatoonsVisible = false;
		m_EnemyTwoPlatoonsVisible = false;

		m_EnemyDeathFlag	= false;
	}
	
	void Start ()
	{
		GameObject		buf;
		
		// 必殺スクリプトを取得しておく
		buf		= GameObject.Find( "LevelScript" );
		// This reference is needed by the tutorial wait and the special-skill check in
		// phaseBattleAnim, so Start must run before a clash animation.
		m_script_SkillIcon	= buf.GetComponent<SkillIcon>();
	}
	
	void Update()
	{
		// The count-up runs before the clash animation in the same frame.
		if( m_CountAnimFlag ) phaseCountAnim();
		if( m_BattleAnimFlag )phaseBattleAnim();
	}

	// public

	// パワーを数字の上がる感じに設定する
	public void		SetAnimPower( BattleConst.eCharaType type, int index, int power )
	{
		// Index 11 is not accepted here, so two-platoon values cannot be count-animated.
		if( index >= PLAYER_SKILL_MAX ) {
			Debug.LogWarning( "Index Over. [" + index + "] type[" + type + "] pow[" + power + "]" );
			return;
		}
		if( type == BattleConst.eCharaType.PLAYER ) {
			m_PlayerAnimPowerNumber[index]		= power;
			// The step is a quarter of the gap, truncated toward zero. For example, 100→110 gives
			// 10/4=2, which reaches 110 in five steps, and 1000→0 gives -250, which takes four
			// steps.
			m_Player_CountUp	= ( power - m_PlayerPowerNumber[index] ) / 4;
			// A gap under 4 truncates to 0, so the step is forced to ±1 to keep the animation
			// moving. For example, 7→5 gives -1. phaseCountAnim uses only the absolute value and
			// picks the direction by comparison.
			if( m_Player_CountUp == 0 ) m_Player_CountUp	= ( power < m_PlayerPowerNumber[index] ) ? -1 : 1;
			m_CountAnimFlag		= true;
		} else if( type == BattleConst.eCharaType.ENEMY ) {
			m_EnemyAnimPowerNumber[index]		= power;
			m_Enemy_CountUp	= ( power - m_EnemyPowerNumber[index] ) / 4;
			if( m_Enemy_CountUp == 0 ) m_Enemy_CountUp	= ( power < m_EnemyPowerNumber[index] ) ? -1 : 1;
			m_CountAnimFlag		= true;
		}
	}// public void		SetAnimPower( BattleConst.eCharaType type, int index, int power )

	// パワーを瞬時に更新する
	public void		SetPower( BattleConst.eCharaType type, int index, int power, BattleConst.eAttackAttribute attr, bool anim = false )
	{
		int		prm			= power;
		// Five digit sprites cap the display at 99999. The clamped value is also what gets stored.
		if( prm > 99999 ) prm = 99999;

		int[]	splitNumber	= new int[ (int)eDigit.MAX ];
		// Each place value is treated as a digit 0–9 and added to an attribute base to choose a
		// frame. The array runs from ten-thousands at 0 to ones at 4, matching sprite order.
		splitNumber[ (int)eDigit.PLACE_1 ]		= MenuCommon.DigitNumber( prm, 1 );
		splitNumber[ (int)eDigit.PLACE_10 ]		= MenuCommon.DigitNumber( prm, 10 );
		splitNumber[ (int)eDigit.PLACE_100 ]	= MenuCommon.DigitNumber( prm, 100 );
		splitNumber[ (int)eDigit.PLACE_1000 ]	= MenuCommon.DigitNumber( prm, 1000 );
		splitNumber[ (int)eDigit.PLACE_10000 ]	= MenuCommon.DigitNumber( prm, 10000 );
		
		if( type == BattleConst.eCharaType.PLAYER ) {
			m_PlayerAttackAttrib[index]	= attr;
			m_PlayerPowerNumber[index]	= prm;
			if( !anim ) {
				// Without anim, the target is moved to the new value so the count-up stops for
				// this slot. phaseCountAnim passes anim=true so its target survives each step.
				m_PlayerAnimPowerNumber[index]	= prm;
			}
			// The player's groups start at 0, 5 and 10.
			int		disp		= index * 5;
			// The group is only re-shown when it was requested visible. A hidden group gets new
			// frames but stays hidden.
			if( m_PlayerVisible[index] ) {
				for( int i = 0 ; i < 5 ; ++i ) {
					m_Sprite[disp+i].SetVisible( true );
				}
			}
			
			// This hides leading zeros from the ten-thousands place down and stops at the first
			// nonzero digit. The ones place is never checked, so 305 shows "305" and 0 shows a
			// single "0".
			for( int i = 0 ; i < (int)eDigit.MAX-1 ; ++i ) {
				if( (int)splitNumber[i] > 0 ) break;
				
				m_Sprite[disp+i].SetVisible( false );
			}
			for( int i = 0 ; i < (int)eDigit.MAX ; ++i ) {
				// The frame is the attribute base plus the digit. For example, CHOKE (base 10)
				// with digit 3 uses frame 13.
				int	num		= (int)m_SpriteInitTable[(int)attr] + (int)splitNumber[i];
				m_Sprite[disp+i].SetUv( m_SpriteInit[num].m_TexUv, m_SpriteInit[num].m_Rot );
			}
			
		} else if( type == BattleConst.eCharaType.ENEMY ) {
			m_EnemyAttackAttrib[index]	= attr;
			m_EnemyPowerNumber[index]	= prm;
			if( !anim ) {
				m_EnemyAnimPowerNumber[index]	= prm;
			}
			
			// The enemy's groups start at 15, 20 and 25.
			int		disp		= (int)eSprite.ENEMY_SKILL_NUM_1_10000 + (index * 5);
			if( m_EnemyVisible[index] ) {
				for( int i = 0 ; i < 5 ; ++i ) {
					m_Sprite[disp+i].SetVisible( true );
				}
			}
			
			for( int i = 0 ; i < (int)eDigit.MAX-1 ; ++i ) {
				if( (int)splitNumber[i] > 0 ) break;

				m_Sprite[disp+i].SetVisible( false );
			}
			for( int i = 0 ; i < (int)eDigit.MAX ; ++i ) {
				int	num		= (int)m_SpriteInitTable[(int)attr] + (int)splitNumber[i];
				m_Sprite[disp+i].SetUv( m_SpriteInit[num].m_TexUv, m_SpriteInit[num].m_Rot );
			}
		}
	}// public void		SetPower( BattleConst.eCharaType type, int index, int power, BattleConst.eAttackAttribute attr, bool anim = false )

	//パワース２部隊攻撃
	public void SetPowerTwoPlatoons(BattleConst.eCharaType type,int power)
	{
		// This uses the same clamp, split and leading-zero rule as SetPower, but stores no
		// attribute and has no count animation.
		int prm = power;
		if (prm > 99999) prm = 99999;
		int[] splitNumber = new int[(int)eDigit.MAX];
		splitNumber[(int)eDigit.PLACE_1] = MenuCommon.DigitNumber(prm, 1);
		splitNumber[(int)eDigit.PLACE_10] = MenuCommon.DigitNumber(prm, 10);
		splitNumber[(int)eDigit.PLACE_100] = MenuCommon.DigitNumber(prm, 100);
		splitNumber[(int)eDigit.PLACE_1000] = MenuCommon.DigitNumber(prm, 1000);
		splitNumber[(int)eDigit.PLACE_10000] = MenuCommon.DigitNumber(prm, 10000);

		if (type == BattleConst.eCharaType.PLAYER)
		{
			m_PlayerTwoPlatoonsPowerNumber = prm;
			int disp = (int)eSprite.PLAYER_TWO_PLATOONS_SKILL_NUM_10000;
			if (m_PlayerTwoPlatoonsVisible)
			{
				for (int i = 0; i < 5; i++)
				{
					m_Sprite[disp + i].SetVisible(true);
				}
			}
			//スプライトの表示・削除
			for (int i = 0; i < (int)eDigit.MAX - 1; i++)
			{
				if ((int)splitNumber[i] > 0) break;
				m_Sprite[disp + i].SetVisible(false);
			}
			//数字のスプライトを表示・削除
			for (int i = 0; i < (int)eDigit.MAX; i++)
			{
				// The frame is 30 plus the digit, which is m_SpriteInit entries 30–39, for any
				// attribute.
				int num = (int)eSprite.PLAYER_TWO_PLATOONS_SKILL_NUM_10000 + (int)splitNumber[i];
				m_Sprite[disp + i].SetUv(m_SpriteInit[num].m_TexUv, m_SpriteInit[num].m_Rot);
			}
		}else if (type == BattleConst.eCharaType.ENEMY)
		{
			m_EnemyTwoPlatoonsPowerNumber = prm;
			int disp = (int)eSprite.ENEMY_TWO_PLATOONS_SKILL_NUM_10000;
			if (m_EnemyTwoPlatoonsVisible)
			{
				for (int i = 0; i < 5; i++)
				{
					m_Sprite[disp + i].SetVisible(true);
				}
			}
			//スプライトの表示・削除
			for (int i = 0; i < (int)eDigit.MAX - 1; i++)
			{
				if ((int)splitNumber[i] > 0) break;
				m_Sprite[disp + i].SetVisible(false);
			}
			//数字のスプライトを表示・削除
			for (int i = 0; i < (int)eDigit.MAX; i++)
			{
				// This uses the same 30-plus-digit frame range as the player side.
				int num = (int)eSprite.PLAYER_TWO_PLATOONS_SKILL_NUM_10000 + (int)splitNumber[i];
				m_Sprite[disp + i].SetUv(m_SpriteInit[num].m_TexUv, m_SpriteInit[num].m_Rot);
			}
		}
	}//public void SetPower()

	// パワーの表示・非表示を行う
	public void		SetVisible( BattleConst.eCharaType type, bool visible )
	{
		// Any type other than PLAYER goes to the enemy branch here.
		if( BattleConst.eCharaType.PLAYER == type ) {
			for( int i = 0 ; i < PLAYER_SKILL_MAX ; ++i ) {
				SetVisible( type, visible, i );
			}
		}
		else {
			for( int i = 0 ; i < ENEMY_SKILL_MAX ; ++i ) {
				SetVisible( type, visible, i );
			}
		}
	}// public void		SetVisible( BattleConst.eCharaType type, bool visible )

	//部隊攻撃用の表示・非表示を行う
	public void SetVisibleTwoPlatoons(BattleConst.eCharaType type,bool visible)
	{
		// The sprites are updated before the flag is stored. The later SetPowerTwoPlatoons calls
		// read that flag to decide whether to re-show all five digits.
		spriteVisibleTwoPlatoons(type,visible);
		if (type == BattleConst.eCharaType.PLAYER)
		{
			m_PlayerTwoPlatoonsVisible = visible;
		}
		else
		{
			m_EnemyTwoPlatoonsVisible = visible;
		}
	}//public void SetVisibleTwoPlatoons()
	
	// パワーの表示・非表示を行う 部隊番号指定
	public void		SetVisible( BattleConst.eCharaType type, bool visible, int index )
	{
		// The flag is stored even when spriteVisible skipped a show request because of death mode,
		// so a later SetPower on that enemy slot will show its digits.
		spriteVisible( type, index, visible );
		if( BattleConst.eCharaType.PLAYER == type ) {
			m_PlayerVisible[index]	= visible;
			
		} else {
			m_EnemyVisible[index]	= visible;
		}
	}// public void		SetVisible( BattleConst.eCharaType type, bool visible, int index )

	// パワーアニメーション中かを確認する
	public bool		IsPowerAnimation()
	{
		return ( m_CountAnimFlag ) ? true : false;
	}// public inline bool		IsPowerAnimation()

	// 戦闘アニメーションの位置を設定する
	public void		SetPowerBattlePos( BattleConst.eCharaType type, int index )
	{
		// Valid indices are 0–2 for single slots, or 11 for the side's two-platoon group.
		if( index >= PLAYER_SKILL_MAX && index != 11 ) {
			Debug.LogWarning( "Index Over. [" + index + "] type[" + type + "]" );
			return;
		}
		
		if( type == BattleConst.eCharaType.PLAYER ) {
			m_BattleAnimIndex[(int)type]	= index;
			int		disp		= index * 5;
			// 11 * 5 would overrun the array, so the two-platoon group start is used instead.
			if( index == 11 ) disp	= (int)eSprite.PLAYER_TWO_PLATOONS_SKILL_NUM_10000;

			for( int i = 0 ; i < 5 ; ++i ) {
				// The scale is reset to 1 and the digits are placed at the clash start row, digit
				// by digit. PowerReset undoes both.
				m_Sprite[disp+i].SetScale( 1f, 1f );
				m_Sprite[disp+i].SetPosition( m_BattlePos[(int)eBattlePos.PLAYER_INIT,i] );
			}
		} else if( type == BattleConst.eCharaType.ENEMY ) {
			m_BattleAnimIndex[(int)type]	= index;
			int		disp		= (int)eSprite.ENEMY_SKILL_NUM_1_10000 + (index * 5);
			if( index == 11 ) disp	= (int)eSprite.ENEMY_TWO_PLATOONS_SKILL_NUM_10000;

			for( int i = 0 ; i < 5 ; ++i ) {
				m_Sprite[disp+i].SetScale( 1f, 1f );
				m_Sprite[disp+i].SetPosition( m_BattlePos[(int)eBattlePos.ENEMY_INIT,i] );
			}
		}
	}// public void		SetPowerBattlePos( BattleConst.eCharaType type, int index )

	// 選択していないスプライトの表示・非表示を行う
	public void		SetUnSelectVisible( BattleConst.eCharaType type, int index, bool visible )
	{
		// This only changes the sprites and leaves the stored visibility flags alone. An index
		// outside 0–2, such as 11, toggles all three slots.
		for( int i = 0 ; i < PLAYER_SKILL_MAX ; ++i ) {
			if( i != index ) {
				spriteVisible( type, i, visible );
			}
		}
	}// public void		SetUnSelectVisible( BattleConst.eCharaType type, int index, bool visible )

	// リセットを行う
	public void		PowerReset()
	{
		// This restores sprites 0–29 to their Awake positions, scales and full opacity, undoing
		// SetPowerBattlePos and the fade in phaseBattleAnim.
		for( int i = 0 ; i <= (int)eSprite.ENEMY_SKILL_NUM_3_1 ; ++i ) {
			int		prm		= i;
			int		num_five	= prm / 5 % 3;
			int		num_ten		= prm % 5;
			int		sort		= prm / 15 % 2;
			m_Sprite[i].SetPosition( m_PowerPos[sort, num_five, num_ten] );
			m_Sprite[i].SetColor( 1f, 1f, 1f, 1f );
			float	scale		= ( i >= (int)eSprite.ENEMY_SKILL_NUM_1_10000 ) ? ENEMY_SKILL_POWER_NUMBER_SCALE : PLAYER_SKILL_POWER_NUMBER_SCALE;
			m_Sprite[i].SetScale( scale, scale );
		}

		//2部隊攻撃
		for (int i = (int)eSprite.PLAYER_TWO_PLATOONS_SKILL_NUM_10000;
			 i <= (int)eSprite.ENEMY_TWO_PLATOONS_SKILL_NUM_1;
			 ++i)
		{
			// This uses the same side/digit split as in Awake. The color of these sprites is not
			// reset here; spriteVisibleTwoPlatoons resets it when they are shown or hidden.
			int prm = i - 30;
			int num_five = prm / 5 % 2;
			int num_ten = prm % 5;
			m_Sprite[i].SetPosition(m_TwoPlatoonsPowerPos[num_five, num_ten]);
			float scale = (i >= (int)eSprite.ENEMY_TWO_PLATOONS_SKILL_NUM_10000) ? ENEMY_SKILL_POWER_NUMBER_SCALE : PLAYER_SKILL_POWER_NUMBER_SCALE;
			m_Sprite[i].SetScale(scale, scale);
		}
	}// public inline void		PowerReset()
	
	// 戦闘アニメーション勝利キャラを設定する
	public void		SetWinChara( BattleConst.eCharaType type )
	{
		m_BattleWinChara	= type;
	}// public void		SetWinChara( BattleConst.eCharaType type )
	
	public void		BattleAnimStart()
	{
		// The time starts at 0, so the first MOVE_CENTER frame draws the digits exactly at INIT.
		m_BattleAnimFlag	= true;
		m_PhaseBattleAnim	= ePhaseBattleAnim.MOVE_CENTER;
		m_BattleAnimTime	= 0.0f;

		// チュートリアル
		if( m_Tutorial_Waiting_Push_ReverseButton )
		{
			// The start is deferred until SkillIcon stops reporting the wait. The movement then
			// begins from the TUTORIAL phase.
			m_PhaseBattleAnim	= ePhaseBattleAnim.TUTORIAL;
		}
	}// public void		BattleAnimStart()
	
	// 戦闘アニメーション中か確認する
	public bool		IsBattleAnim()
	{
		return ( m_BattleAnimFlag ) ? true : false;
	}// public bool		IsBattleAnim()

	// チュートリアル ボタン押下待ちを設定する
	public void		Tutorial_Set_Press_ReverseButton()
	{
		m_Tutorial_Waiting_Push_ReverseButton	= true;
	}// public void		Tutorial_Set_Press_ReverseButton()

	// ポーズ時のα設定用API
	public void		sprite_SetAlpha( int index, float alpha )
	{
		// This indexes the whole sprite array in five-sprite groups: 0–2 are player slots, 3–5
		// enemy slots, 6 the player two-platoon group and 7 the enemy's.
		int		disp		= index * 5;
		
		for( int i = 0 ; i < 5 ; ++i ) {
			m_Sprite[disp+i].SetAlpha( alpha );
		}
	}// public void		sprite_SetAlpha( int index, float alpha )
	
	// ポーズ時のα設定用API ボタン用
	public void		sprite_SetAlpha_Button( float alpha , bool flg )
	{
		// flg selects the enemy's three slot groups (sprites 15–29); otherwise the player's (0–14)
		// are used. The two-platoon groups are not touched.
		int		disp		= (flg) ? (int)eSprite.ENEMY_SKILL_NUM_1_10000 : 0;
		
		for( int i = 0 ; i < PLAYER_SKILL_MAX ; ++i ) {
			for( int j = 0 ; j < 5 ; ++j ) {
				m_Sprite[disp + j].SetAlpha( alpha );
			}
			disp	+= 5;
		}
	}// public void		sprite_SetAlpha_Button( float alpha , bool flg )
	
	bool	is_PhaseBattleAnim_Wait()
	{
		// This depends on m_script_SkillIcon, which is set in Start.
		return	m_script_SkillIcon.is_PhaseBattleAnim_Wait();
	}// bool	is_PhaseBattleAnim_Wait()

	private void	phaseCountAnim()
	{
		// Time accumulates until the interval passes, then one step is applied to every slot that
		// has not reached its target.
		m_CountAnimTime	+= Time.deltaTime;

		if( m_CountAnimTime >= POWER_NUMBER_ANIM_TIME ) {
			// The timer resets to zero instead of subtracting the interval, so a long frame still
			// gives only one step.
			m_CountAnimTime = 0f;
			bool flg	= false;


			// プレイヤー
			for( int i = 0 ; i < PLAYER_SKILL_MAX ; ++i ) {
				// 増やすとき
				if( m_PlayerAnimPowerNumber[i] > m_PlayerPowerNumber[i] ) {
					// The absolute value is used because the direction is chosen by the comparison
					// above. Overshoot is clamped to the target, so with step 2 the sequence
					// 100→110 ends exactly at 110.
					m_PlayerPowerNumber[i] += Mathf.Abs( m_Player_CountUp );
					if( m_PlayerAnimPowerNumber[i] < m_PlayerPowerNumber[i] ) {
						m_PlayerPowerNumber[i]	= m_PlayerAnimPowerNumber[i];
					}
					// anim=true keeps the target, since the anim=false path would copy the
					// intermediate value into it.
					SetPower( BattleConst.eCharaType.PLAYER, i, m_PlayerPowerNumber[i], m_PlayerAttackAttrib[i], true );
				}
				// 減らすとき
				else if( m_PlayerAnimPowerNumber[i] < m_PlayerPowerNumber[i] ) {
					m_PlayerPowerNumber[i] -= Mathf.Abs( m_Player_CountUp );
					if( m_PlayerAnimPowerNumber[i] > m_PlayerPowerNumber[i] ) {
						m_PlayerPowerNumber[i]	= m_PlayerAnimPowerNumber[i];
					}
					SetPower( BattleConst.eCharaType.PLAYER, i, m_PlayerPowerNumber[i], m_PlayerAttackAttrib[i], true );
				}

				// A slot still short of its target keeps the animation flag set for the next tick.
				if( m_PlayerAnimPowerNumber[i] != m_PlayerPowerNumber[i] ) flg = true;
			}
			// エネミー
			for( int i = 0 ; i < ENEMY_SKILL_MAX ; ++i ) {
				// 増やすとき
				if( m_EnemyAnimPowerNumber[i] > m_EnemyPowerNumber[i] ) {
					m_EnemyPowerNumber[i] += Mathf.Abs( m_Enemy_CountUp );
					if( m_EnemyAnimPowerNumber[i] < m_EnemyPowerNumber[i] ) {
						m_EnemyPowerNumber[i]	= m_EnemyAnimPowerNumber[i];
					}
					SetPower( BattleConst.eCharaType.ENEMY, i, m_EnemyPowerNumber[i], m_EnemyAttackAttrib[i], true );
				}
				// 減らすとき
				else if( m_EnemyAnimPowerNumber[i] < m_EnemyPowerNumber[i] ) {
					m_EnemyPowerNumber[i] -= Mathf.Abs( m_Enemy_CountUp );
					if( m_EnemyAnimPowerNumber[i] > m_EnemyPowerNumber[i] ) {
						m_EnemyPowerNumber[i]	= m_EnemyAnimPowerNumber[i];
					}
					SetPower( BattleConst.eCharaType.ENEMY, i, m_EnemyPowerNumber[i], m_EnemyAttackAttrib[i], true );
				}

				if( m_EnemyAnimPowerNumber[i] != m_EnemyPowerNumber[i] ) flg = true;
			}
			
			// The count animation ends only when every player and enemy slot equals its target.
			m_CountAnimFlag	= flg;
		}
	}// private void	phaseCountAnim()

	private void	phaseBattleAnim()
	{
		switch( m_PhaseBattleAnim ) {
			// The phase holds here until SkillIcon's wait clears, then moves on to MOVE_CENTER.
			case ePhaseBattleAnim.TUTORIAL:
				// ボタンを押すまで何もしない
				if( is_PhaseBattleAnim_Wait() == false )
				{
					// 中央へ設定
					m_PhaseBattleAnim	= ePhaseBattleAnim.MOVE_CENTER;
					m_Tutorial_Waiting_Push_ReverseButton	= false;
					// Starting at 0.1, the positions drawn are 0.1, 0.35, 0.6 and 0.85. The next
					// value, 1.1, ends MOVE_CENTER after four frames instead of five.
					m_BattleAnimTime	= 0.1f;
				}
				break;
			case ePhaseBattleAnim.MOVE_CENTER:
				// 中央へ...
				UnityEngine.Vector2		vec;
				// Single slots use index*5, or 15+index*5 for the enemy. Index 11 is replaced by
				// the two-platoon group start, as in SetPowerBattlePos.
				int				disp_p		= m_BattleAnimIndex[0] * 5;
				int				disp_e		= (int)eSprite.ENEMY_SKILL_NUM_1_10000 + (m_BattleAnimIndex[1] * 5);
				if( m_BattleAnimIndex[0] == 11 ) disp_p	= (int)eSprite.PLAYER_TWO_PLATOONS_SKILL_NUM_10000;
				if( m_BattleAnimIndex[1] == 11 ) disp_e	= (int)eSprite.ENEMY_TWO_PLATOONS_SKILL_NUM_10000;

				for( int i = 0 ; i < 5 ; ++i ) {
					vec		= UnityEngine.Vector2.Lerp( m_BattlePos[(int)eBattlePos.PLAYER_INIT,i], m_BattlePos[(int)eBattlePos.PLAYER_COLLISION,i], m_BattleAnimTime );
					m_Sprite[disp_p+i].SetPosition( vec );
					vec		= UnityEngine.Vector2.Lerp( m_BattlePos[(int)eBattlePos.ENEMY_INIT,i], m_BattlePos[(int)eBattlePos.ENEMY_COLLISION,i], m_BattleAnimTime );
					m_Sprite[disp_e+i].SetPosition( vec );
				}
				// The time advances 0.25 per frame, not by elapsed time. From 0, the positions
				// drawn are 0, 0.25, 0.5, 0.75 and 1.0, and the next value, 1.25, ends the phase.
				m_BattleAnimTime	+= 0.25f;
				if( m_BattleAnimTime > 1.0f ) {
					m_BattleAnimTime = 0.0f;
					m_PhaseBattleAnim	= ePhaseBattleAnim.MOVE_OUTSIDE;
					m_BattleAnimDelay	= 0.15f;
					// SHAKE is only used when the player wins and SkillIcon reports a special
					// skill. SHAKE also sets the MOVE_OUTSIDE delay to zero.
					if( m_BattleWinChara == BattleConst.eCharaType.PLAYER && m_script_SkillIcon.Get_Select_SpecialSkill() ) {
						m_PhaseBattleAnim	= ePhaseBattleAnim.SHAKE;
					}
				}
				break;
			case ePhaseBattleAnim.SHAKE:
				// This phase moves no sprite. It waits 0.75 s of real time before MOVE_OUTSIDE.
				m_BattleAnimTime	+= Time.deltaTime;
				if( m_BattleAnimTime > 0.75f ) {
					m_BattleAnimTime		= 0.0f;
					m_BattleAnimDelay		= 0.0f;
					m_PhaseBattleAnim		= ePhaseBattleAnim.MOVE_OUTSIDE;
				}
				break;
			case ePhaseBattleAnim.MOVE_OUTSIDE:
				// The delay (0.15 s after MOVE_CENTER) holds the digits at the collision point
				// before they move outward.
				if( m_BattleAnimDelay > 0f ) {
					m_BattleAnimDelay -= Time.deltaTime;
				} else {
					// 外へ...
					disp_p		= m_BattleAnimIndex[0] * 5;
					// disp_p and disp_e are the variables declared in the MOVE_CENTER section,
					// since switch sections share one scope. They are assigned again here because
					// this section can run on a later frame.
					disp_e		= (int)eSprite.ENEMY_SKILL_NUM_1_10000 + (m_BattleAnimIndex[1] * 5);
					if( m_BattleAnimIndex[0] == 11 ) disp_p	= (int)eSprite.PLAYER_TWO_PLATOONS_SKILL_NUM_10000;
					if( m_BattleAnimIndex[1] == 11 ) disp_e	= (int)eSprite.ENEMY_TWO_PLATOONS_SKILL_NUM_10000;

					for( int i = 0 ; i < 5 ; ++i ) {
						vec		= UnityEngine.Vector2.Lerp( m_BattlePos[(int)eBattlePos.PLAYER_COLLISION,i], m_BattlePos[(int)eBattlePos.PLAYER_FINISH,i], m_BattleAnimTime );
						m_Sprite[disp_p+i].SetPosition( vec );
						vec		= UnityEngine.Vector2.Lerp( m_BattlePos[(int)eBattlePos.ENEMY_COLLISION,i], m_BattlePos[(int)eBattlePos.ENEMY_FINISH,i], m_BattleAnimTime );
						m_Sprite[disp_e+i].SetPosition( vec );
					}
					// アルファ...
					if( m_BattleWinChara == BattleConst.eCharaType.PLAYER ) {
						for( int i = 0 ; i < 5 ; ++i ) {
							m_Sprite[disp_e+i].SetColor( 1f, 1f, 1f, 1f-m_BattleAnimTime );
						}
					} else if( m_BattleWinChara == BattleConst.eCharaType.ENEMY ) {
						for( int i = 0 ; i < 5 ; ++i ) {
							m_Sprite[disp_p+i].SetColor( 1f, 1f, 1f, 1f-m_BattleAnimTime );
						}
					} else { // bothなので...
						for( int i = 0 ; i < 5 ; ++i ) {
							m_Sprite[disp_e+i].SetColor( 1f, 1f, 1f, 1f-m_BattleAnimTime );
						}
						for( int i = 0 ; i < 5 ; ++i ) {
							m_Sprite[disp_p+i].SetColor( 1f, 1f, 1f, 1f-m_BattleAnimTime );
						}
					}
					// The time advances 0.1 per frame, so the outward move and fade take about ten
					// frames after the delay.
					m_BattleAnimTime	+= 0.1f;
					if( m_BattleAnimTime >= 1.0f ) {
						// 念のための処理漏れ対策
						if( m_BattleWinChara == BattleConst.eCharaType.PLAYER ) {
							// The last drawn frame used a time near 0.9, which leaves the loser at
							// about 0.1 alpha, so the loser's digits are set fully transparent
							// here. A winner other than PLAYER or ENEMY, including NULL, fades
							// both sides.
							for( int i = 0 ; i < 5 ; ++i ) {
								m_Sprite[disp_e+i].SetColor( 1f, 1f, 1f, 0f );
							}
						} else if( m_BattleWinChara == BattleConst.eCharaType.ENEMY ) {
							for( int i = 0 ; i < 5 ; ++i ) {
								m_Sprite[disp_p+i].SetColor( 1f, 1f, 1f, 0f );
							}
						} else { // both
							for( int i = 0 ; i < 5 ; ++i ) {
								m_Sprite[disp_e+i].SetColor( 1f, 1f, 1f, 0f );
							}
							for( int i = 0 ; i < 5 ; ++i ) {
								m_Sprite[disp_p+i].SetColor( 1f, 1f, 1f, 0f );
							}
						}
						m_BattleAnimTime = 0.0f;
						m_PhaseBattleAnim	= ePhaseBattleAnim.FINISH;
					}
				}
				break;
			case ePhaseBattleAnim.FINISH:
				// IsBattleAnim becomes false one frame after MOVE_OUTSIDE ends. The digits stay at
				// FINISH with their faded alpha until PowerReset or a show call.
				m_BattleAnimFlag	= false;
				m_PhaseBattleAnim	= ePhaseBattleAnim.NULL;
				m_BattleAnimTime	= 0.0f;
				break;
		}
	}// private void	phaseBattleAnim()
	
	private void		spriteVisible( BattleConst.eCharaType type, int index, bool visible )
	{
		// A type other than PLAYER or ENEMY leaves target at 0 and matches neither branch below,
		// so nothing changes.
		int		target		= 0;
		if( type == BattleConst.eCharaType.PLAYER ) {
			// The stored value, already clamped by SetPower, determines which leading zeros to
			// hide.
			target = m_PlayerPowerNumber[index];
		} else if( type == BattleConst.eCharaType.ENEMY ) {
			target = m_EnemyPowerNumber[index];
		}
		int[]	splitNumber		= new int[ (int)eDigit.MAX ];
		splitNumber[ (int)eDigit.PLACE_1 ]		= MenuCommon.DigitNumber( target, 1 );
		splitNumber[ (int)eDigit.PLACE_10 ]		= MenuCommon.DigitNumber( target, 10 );
		splitNumber[ (int)eDigit.PLACE_100 ]	= MenuCommon.DigitNumber( target, 100 );
		splitNumber[ (int)eDigit.PLACE_1000 ]	= MenuCommon.DigitNumber( target, 1000 );
		splitNumber[ (int)eDigit.PLACE_10000 ]	= MenuCommon.DigitNumber( target, 10000 );
		
		if( type == BattleConst.eCharaType.PLAYER ) {
			// The sprite groups start at 0, 5 and 10, the same as in SetPower.
			int		disp	= index * 5;
			for( int i = 0 ; i < 5 ; ++i ) {
				m_Sprite[disp+i].SetVisible( visible );
			}
			// This pass runs even when hiding; it only hides sprites, so it keeps leading zeros
			// hidden whenever the group is shown.
			for( int i = 0 ; i < (int)eDigit.MAX-1 ; ++i ) {
				if( (int)splitNumber[i] > 0 ) break;
				
				m_Sprite[disp+i].SetVisible( false );
			}
		} else if( type == BattleConst.eCharaType.ENEMY ) {
			// In death mode, a show request returns before touching any sprite, so hiding still
			// works but showing does not.
			if(visible && m_EnemyDeathFlag) return;						// マスクで非表示なら、なにもしない
			int		disp	= (int)eSprite.ENEMY_SKILL_NUM_1_10000 + (index * 5);
			for( int i = 0 ; i < 5 ; ++i ) {
				m_Sprite[disp+i].SetVisible( visible );
			}
			for( int i = 0 ; i < (int)eDigit.MAX-1 ; ++i ) {
				if( (int)splitNumber[i] > 0 ) break;

				m_Sprite[disp+i].SetVisible( false );
			}
		}
	}// private void		spriteVisible( BattleConst.eCharaType type, int index, bool visible )

	/// <summary>
	/// This works like spriteVisible for the combined value, but also resets every digit's color to
	/// opaque white, clearing any fade left by phaseBattleAnim.
	/// </summary>
	private void spriteVisibleTwoPlatoons(BattleConst.eCharaType type,bool visible)
	{
		int target = 0; //ターゲットの初期化
		if (type == BattleConst.eCharaType.PLAYER)
		{
			target = m_PlayerTwoPlatoonsPowerNumber;
		}
		else if (type == BattleConst.eCharaType.ENEMY)
		{
			target = m_EnemyTwoPlatoonsPowerNumber;
		}
		//５ケタの桁を決める
		int[] splitNumber = new int[(int)eDigit.MAX];
		splitNumber[(int)eDigit.PLACE_1] = MenuCommon.DigitNumber(target,1);//１ケタ目
		splitNumber[(int)eDigit.PLACE_10] = MenuCommon.DigitNumber(target,10);//２ケタ
		splitNumber[(int)eDigit.PLACE_100] = MenuCommon.DigitNumber(target,100);//３ケタ
		splitNumber[(int)eDigit.PLACE_1000] = MenuCommon.DigitNumber(target,1000);//４ケタ
		splitNumber[(int)eDigit.PLACE_10000] = MenuCommon.DigitNumber(target,10000);//５ケタ

		if (type == BattleConst.eCharaType.PLAYER)
		{
			int disp = (int)eSprite.PLAYER_TWO_PLATOONS_SKILL_NUM_10000;
			for (int i = 0; i < 5; i++)
			{
				m_Sprite[disp + i].SetVisible(visible);
				// The color is reset even when hiding, so the next show starts fully opaque.
				m_Sprite[disp + i].SetColor(1f, 1f, 1f, 1f);
			}
			for (int i = 0; i < (int)eDigit.MAX - 1; i++)
			{
				if ((int)splitNumber[i] > 0) break;
				m_Sprite[disp + i].SetVisible(false);
			}
		}
		else if (type == BattleConst.eCharaType.ENEMY)
		{
			// The same death-mode rule applies here: a show request for the enemy group returns
			// before any sprite or color change.
			if (visible && m_EnemyDeathFlag) return;//visibleのときは表示。　敵全滅=マスクだから表示しない。
			int disp = (int)eSprite.ENEMY_TWO_PLATOONS_SKILL_NUM_10000;
			for (int i = 0; i < 5; i++)
			{
				m_Sprite[disp + i].SetVisible(visible);
				m_Sprite[disp + i].SetColor(1f, 1f, 1f, 1f);
			}
			for (int i = 0; i < (int)eDigit.MAX - 1; i++)
			{
				if ((int)splitNumber[i] > 0) break;
				m_Sprite[disp + i].SetVisible(false);
			}
		}
	}

}
