using System.Collections.Generic;
using UnityEngine;
using System;

// プロレスラー行動管理用クラス
/// <summary>
/// Wrestler controller.
/// </summary>
public partial class WrestlerController:MonoBehaviour{
	/// <summary>
	/// The face ME s h_ MA.
	/// </summary>
	const int FACE_MESH_MAX = 7;
	/// <summary>
	/// The hand ME s h_ MA.
	/// </summary>
	const int HAND_MESH_MAX = 16;
	/// <summary>
	/// The supe s k i l l_ effec t_ I.
	/// </summary>
	const int SUPER_SKILL_EFFECT_ID = 100;
	/// <summary>
	/// The tex t_ s k i l l_ effec t_ I.
	/// </summary>
	const int TEXT_SKILL_EFFECT_ID = 50;
	/// <summary>
	/// The ma x_ s k i l l_ leve l_ NUM.
	/// </summary>
	const int MAX_SKILL_LEVEL_NUM = 6;
	
	/// <summary>
	/// The parts point N.
	/// </summary>
	const int PARTS_POINT_NUM = 5;

	// --- アニメーションデータ ------------------------------------------
	private WrestlerEditParts			m_WrestlerEditParts;	// プロレスラーモデル編集パラメータ
	private Animation[]					m_Animations;			// アニメーションコンポーネント
	private MeshRenderer[]				m_FaceMesh;				// 顔メッシュレンダラー
	private MeshRenderer[]				m_HandMesh;				// 手メッシュレンダラー

	// --- 攻撃動作用 ----------------------------------------------------
	private const int MOTION_ITEM_MAX = 8;

	// --- アニメーションキー用 ------------------------------------------
	private BattleConst.eCommonAnim		m_CommonPlayAnimNum;	// 待機アニメーション
	private BattleConst.eAction			m_CommonPlayAction;		// 待機アニメーション種類

	private BattleConst.ePerformanceAnim m_PerfAnimNum;
	private BattleConst.ePerformanceAnim m_PerfAnimId;
	
	private int							m_SkillPlayAnimNum;		// スキルアニメーション
	private BattleConst.eAction			m_SkillPlayAction;		// アニメーション種類
	private int							m_SkillLoopPlayAnimNum;	// スキルループアニメーション
	private BattleConst.eAction			m_SkillLoopPlayAction;	// アニメーション種類
	
	private int							m_EscapePlayAnimNum;	// 抜けアニメーション
	private BattleConst.eAction			m_EscapePlayAction;		// 抜けアニメーション種類
	private int							m_GiveupPlayAnimNum;	// ギブアップアニメーション
	private BattleConst.eAction			m_GiveupPlayAction;		// ギブアップアニメーション種類

	// ---- サウンド用 -----------------------------------------------------
	// --------------------------------------------------------------------
	// SE
	Dictionary<string, EffAnimInfo>	m_SeEffAnimInfo;
	// エフェクト
	Dictionary<string, EffAnimInfo> m_EffectEffAnimInfo;
	// パートダメージ
	Dictionary<string, EffAnimInfo> m_DamageEffAnimInfo;
	// インジャリー
	Dictionary<string, EffAnimInfo> m_InjuryEffAnimInfo;
	// アイテム
	Dictionary<string, EffAnimInfo> m_ItemEffAnimInfo;
	// ボイス
	Dictionary<string, EffAnimInfo> m_VoiceEffAnimInfo;

	// --------------------------------------------------------------------
	// フェイスアニメーション
	Dictionary<string, FaceHandAnimInfo>m_FaceAnimInfo;
	// ハンドアニメーション
	Dictionary<string, FaceHandAnimInfo> m_HandAnimInfo;
	float m_FaceHandAnimOldTime;
	bool[] m_RightHandFlag;

	// --- スキル関連 -----------------------------------------------------
	private int[]						m_SkillId;										// 使用スキル種類
	private int[]						m_SkillLevel;									// 使用スキルレベル

	// --- レスラー種別・スタミナ・ガッツ ---------------------------------
	private BattleConst.eWrestlerType	m_WrestlerType;
	private float						m_BaseStamina;
	private float						m_BaseGatsu;
	private float						m_Stamina;
	private float						m_Gatsu;
	private float						m_RealStamina;

	// --- カウンター -----------------------------------------------------
	private int							m_EscapeCount;
	private int							m_EscapePowerUpCount;
	private int							m_DamageEscapeCount;
	private int							m_OverDamageEscapeCount;
	private int							m_ReverseCount;
	private int							m_MistakeCount;
	private int							m_StayTurnCount;
	private int							m_SuperAttackCount;
	private int							m_SuperAttackDamageCount;

	// --- パートダメージ -------------------------------------------------
	private int[]						m_PartsDamageTotal;
	private int[]						m_PartsDamage;
	private int[]						m_CheckHurt;
	private int[]						m_LastingPoint;
	private bool[]						m_HurtFlag;
	private int							m_HurtCategory;
	private int							m_HurtParts;
	private int							m_OldHurtCategory;

	// --- タッグ ---------------------------------------------------------
	private int							m_TwoPlattonsSkillId;
	private int							m_TwoPlattonsSkillLevel;
	private int							m_TagBonusTechnicPoint;
	private int							m_TagBonusTwoPlatoons;
	private int							m_BondsPoint;
	private int							m_PartnerLevel;
	private int							m_PartnerEscapeCount;
	private int[]						m_PartnerPartsDamage;
	private int							m_PartnerHurtCategory;
	private float						m_PartnerAttackUpRateFullPoint;
	
	private AudioClip[] 				m_CryVoiceClip;   // 叫び声ボイス
	private int							m_CryNumber;
	private AudioClip[] 				m_GachaVoiceClip; // ガチャ用
	private BattleConst.eAction			m_GachaAction;
	private BattleConst.eGachaAnim		m_GachaPlayAnimNum;

	private BattleConst.eAction			m_TrainingPlayAction;
	private BattleConst.eTrainingAnim	m_TrainingPlayAnimNum;
	
	// --- 引き技 -------------------------------------------------------
	private GameObject					m_PerfomanceItemModel;
	private GameObject					m_ItemHandModel;
	private GameObject					m_ItemRedPipeIsuModel;							// 使用小道具
	private GameObject					m_ItemHummerModel;								// 使用小道具
	private GameObject					m_ItemGuitarModel;								// 使用小道具
	private GameObject					m_ItemGuitar2Model;								// 使用小道具
	private GameObject					m_ItemSilverPipeIsuModel;						// 使用小道具
	private GameObject					m_ItemOpenPipeIsuModel;							// 使用小道具
	// --- エフェクト -----------------------------------------------------
	private GameObject[]				m_EffectPrefab;

	private float[,]					m_WrestlerTypeUp;
	private float[,]					m_ChemistryUp;

	// --- エフェクトを出さないフラグ（トレーニングモードのレジャー用） -----
	private bool						m_DisableEffectSound;

	// キャラ種別
	private BattleConst.eCharaType		m_CharType;
	private Battle						m_script_Battle;

	/// <summary>
	/// The injurytext.
	/// </summary>
	private GameFont 					m_InjuryText;
	/// <summary>
	/// The injurytext2.
	/// </summary>
	private GameFont 					m_InjuryText2;

	/// <summary>
	/// Public fields, written and read directly by other battle code.
	/// </summary>
	public int 	m_Powerup_Value;
	public int 	m_Powerup_Befor_Value;

	/// <summary>
	/// The level.
	/// </summary>
	private int 						m_Level;
	/// <summary>
	/// The hurt penarty base.
	/// </summary>
	private float 						m_HurtPenartyBase;
	
    /// <summary>
    /// The flg_is player.
    /// </summary>
    private bool 						m_flg_isPlayer;
	/// <summary>
	/// The flg_enemy use param.
	/// </summary>
	private bool 						m_flg_enemyUseParam;

	// メンバー種別
	private BattleConst.eMemberType		m_MemberType;

	// 使用スキルをカウントしておく
	private int[]						m_use_skill_count;

	// インジャリー部位ごとになっているカウンター
	private int [] 						m_Destruct_PartsDamage;
	// インジャリーによるパートダメージ当たり判定完全無効化
	private bool						m_flg_DestructInjury;

	/// <summary>
	/// The enemy death flag.
	/// </summary>
	private bool 						m_EnemyDeathFlag;
	// 特殊な追加効果を無効
	private bool						m_DisableSpecialAdd;

	// レイドパワーアップ
	private float						m_RaidPowerUpRate;
	// ☆掛け算
	private float						m_StarMyPowerUpRate;
	private float						m_StarEnemyPowerUpRate;
	// ☆連携
	private float						m_StarTwoPlatoonsPowerMyUpRate;
	private float						m_StarTwoPlatoonsPowerEnemyUpRate;
	// ☆スタミナ
	private int							m_StarRecoverStaminaUpRate;

	// 初期化済みフラグ
	private bool						m_InitFlag;
	private GameObject					m_Effect_Prefab_PoisonGus;
	private Transform					m_EffectTransform;
	private Battle_DrawnLettering		m_script_DrawnLettering;

	// --- ヒットストップ -------------------------------------------------
	private bool						m_flg_HitStop;
	private float						m_HitStop_StartFrame;
	private float						m_HitStop_WhiteAlpha;
	private float						m_HitStop_KeepFrame;
	private float						m_HitStop_AjustFrame;
	/// <summary>
	/// The hit-stop time scale runs at 1 percent speed, and the injury version at 0.1 percent for a
	/// longer freeze.
	/// </summary>
	private const float					HIT_STOP_FRAME = 0.3f;
	private const float					HIT_STOP_TIME_SCALE = 0.01f;
	private bool						m_flg_HitStopInjury;
	private float						m_HitStop_StartFrameInjury;
	private float						m_HitStop_Injury_WhiteAlpha;
	private const float					HIT_STOP_INJURY_FRAME = 2.0f;
	private const float					HIT_STOP_INJURY_TIME_SCALE = 0.001f;

	private int							m_Skill_LoopCount;

	/// <summary>
	/// Gets the destruct injury flag.
	/// </summary>
	/// <returns><c>true</c> if part damage is disabled by injury.</returns>
	public bool Get_DestroyInjury()
	{
		return this.m_flg_DestructInjury;
	}
	/// <summary>
	/// Sets the disable special add flag.
	/// </summary>
	/// <param name="flag">Flag.</param>
	public void SetDisableSpecialAdd(bool flag)
	{
		this.m_DisableSpecialAdd = flag;
	}
	/// <summary>
	/// Sets the rate of the raid power up.
	/// </summary>
	/// <param name="rate">Rate.</param>
	public void Set_RaidPowerUpRate(float rate = 1)
	{
		this.m_RaidPowerUpRate = rate;
	}
	/// <summary>
	/// Sets my power up rate.
	/// </summary>
	/// <param name="rate">Rate.</param>
	public void Set_StarMyPowerUpRate(float rate = 1)
	{
		this.m_StarMyPowerUpRate = rate;
	}
	/// <summary>
	/// Sets the enemy power up rate.
	/// </summary>
	/// <param name="rate">Rate.</param>
	public void Set_StarEnemyPowerUpRate(float rate = 1)
	{
		this.m_StarEnemyPowerUpRate = rate;
	}
	/// <summary>
	/// Sets the two platoons power my up rate.
	/// </summary>
	/// <param name="rate">Rate.</param>
	public void Set_StarTwoPlatoonsPowerMyUpRate(float rate = 1)
	{
		this.m_StarTwoPlatoonsPowerMyUpRate = rate;
	}
	/// <summary>
	/// Sets the two platoons power enemy up rate.
	/// </summary>
	/// <param name="rate">Rate.</param>
	public void Set_StarTwoPlatoonsPowerEnemyUpRate(float rate = 1)
	{
		this.m_StarTwoPlatoonsPowerEnemyUpRate = rate;
	}
	/// <summary>
	/// Sets the star recover stamina up rate.
	/// </summary>
	/// <param name="rate">Rate.</param>
	public void Set_StarRecoverStaminaUpRate(int rate = 1)
	{
		// An int rate. The default of 1 is neutral.
		this.m_StarRecoverStaminaUpRate = rate;
	}
	/// <summary>
	/// Gets the star recover stamina up rate.
	/// </summary>
	/// <returns>The star recover stamina up rate.</returns>
	public int Get_StarRecoverStaminaUpRate()
	{
		return this.m_StarRecoverStaminaUpRate;
	}

	// _必殺値向上
	private float						m_AttackUpRateFullPoint;
	/// <summary>
	/// Sets the attack up rate full point.
	/// </summary>
	/// <param name="point">Point.</param>
	public void Set_AttackUpRateFullPoint(float point)
	{
		this.m_AttackUpRateFullPoint = point;
	}
	/// <summary>
	/// Gets the attack up rate full point.
	/// </summary>
	/// <returns>The attack up rate full point.</returns>
	public float Get_AttackUpRateFullPoint()
	{
		return this.m_AttackUpRateFullPoint;
	}

	// _コンビネーションアップ対象スキル
	int[]	m_CombinationUpSkillId;
	// _コンビネーションアップ数
	int		m_CombinationUpSkillNum;
	// _上昇数
	int		m_CombinationUpSkillAttack;

	/// <summary>
	/// Sets the combination up skill.
	/// </summary>
	/// <param name="skill">Skill.</param>
	/// <param name="num">Number.</param>
	/// <param name="up">Up.</param>
	public void Set_CombinationUpSkill(int[] skill, int num, int up)
	{
		// Keeps the caller's array itself rather than a copy, so later changes to that array are
		// seen here.
		this.m_CombinationUpSkillId		= skill;
		this.m_CombinationUpSkillNum	= num;
		this.m_CombinationUpSkillAttack	= up;
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// The parts component is added in Awake, so the node animations read just below come from
		// it in the same frame.
		m_WrestlerEditParts = this.gameObject.AddComponent< WrestlerEditParts >();

		m_Animations = new Animation[(int)BattleConst.ePartsNode.MAX];
		for (int no = 0; no < (int)BattleConst.ePartsNode.MAX; no++ ) {
			m_Animations[no] = m_WrestlerEditParts.GetPartsNodeAnimation((BattleConst.ePartsNode)no);
			// The head, bust and leg nodes are read without null checks (the lower body, index 2,
			// times every animation). A body whose costume no script here loads (the player's own,
			// dressed by the main menu's level script, which no file holds; the tag partner Battle
			// makes bare) gets a plain node that carries the animation, so clips still register and play.
			if(m_Animations[no] == null && no >= (int)BattleConst.eNodeListNum.NODE_LIST_FACE && no <= (int)BattleConst.eNodeListNum.NODE_LIST_WAIST) {
				GameObject node = new GameObject("AnimNode" + no);
				node.transform.parent = this.transform;
				m_Animations[no] = node.AddComponent<Animation>();
			}
			if(m_Animations[no] != null) {
				// AlwaysAnimate keeps the part animations running while off screen, so poses stay
				// current when not visible.
				m_Animations[no].cullingType = AnimationCullingType.AlwaysAnimate;
			}
		}

		// The face and hand arrays are sized before they are filled, so the two setter calls need
		// these lengths.
		m_FaceMesh = new MeshRenderer[FACE_MESH_MAX];
		SetFaceMeshRenderer();
		m_HandMesh = new MeshRenderer[HAND_MESH_MAX];
		SetHandMeshRenderer();

		m_SeEffAnimInfo		= new Dictionary<string, EffAnimInfo>();
		m_EffectEffAnimInfo = new Dictionary<string, EffAnimInfo>();
		m_DamageEffAnimInfo = new Dictionary<string, EffAnimInfo>();
		m_InjuryEffAnimInfo = new Dictionary<string, EffAnimInfo>();
		m_ItemEffAnimInfo   = new Dictionary<string, EffAnimInfo>();
		m_VoiceEffAnimInfo  = new Dictionary<string, EffAnimInfo>();
		m_FaceAnimInfo		= new Dictionary<string, FaceHandAnimInfo>();
		m_HandAnimInfo		= new Dictionary<string, FaceHandAnimInfo>();
		// The dictionaries above must exist before setCommonAnim runs.
		setCommonAnim();

		m_CommonPlayAnimNum = BattleConst.eCommonAnim.NULL;
		m_CommonPlayAction = BattleConst.eAction.NULL;

		m_SkillPlayAnimNum = -1;
		m_SkillPlayAction = BattleConst.eAction.NULL;
		m_SkillLoopPlayAnimNum = -1;
		m_SkillLoopPlayAction = BattleConst.eAction.NULL;

		m_EscapePlayAnimNum = -1;
		m_EscapePlayAction = BattleConst.eAction.NULL;
		m_GiveupPlayAnimNum = -1;
		m_GiveupPlayAction = BattleConst.eAction.NULL;

		m_PerfAnimNum = BattleConst.ePerformanceAnim.NULL;
		m_GachaVoiceClip = new AudioClip[(int)BattleConst.eGachaAnim.MAX];
		m_GachaPlayAnimNum = BattleConst.eGachaAnim.NULL;
		m_GachaAction = BattleConst.eAction.NULL;

		m_TrainingPlayAnimNum = BattleConst.eTrainingAnim.NULL;
		m_TrainingPlayAction = BattleConst.eAction.NULL;

		m_FaceHandAnimOldTime = 0.0f;
		// One flag per hand mesh, in four blocks of four: true, false, true, false. The array
		// length matches HAND_MESH_MAX.
		m_RightHandFlag = new bool[HAND_MESH_MAX];
		{
			m_RightHandFlag[0] = true;
			m_RightHandFlag[1] = true;
			m_RightHandFlag[2] = true;
			m_RightHandFlag[3] = true;

			m_RightHandFlag[4] = false;
			m_RightHandFlag[5] = false;
			m_RightHandFlag[6] = false;
			m_RightHandFlag[7] = false;

			m_RightHandFlag[8] = true;
			m_RightHandFlag[9] = true;
			m_RightHandFlag[10] = true;
			m_RightHandFlag[11] = true;

			m_RightHandFlag[12] = false;
			m_RightHandFlag[13] = false;
			m_RightHandFlag[14] = false;
			m_RightHandFlag[15] = false;
		}

		// Defaults stay in place until the battle code sets the real values. Stamina starts at
		// 1000 with current and real equal to it.
		m_WrestlerType = BattleConst.eWrestlerType.STRONG;
		m_BaseStamina = 1000.0f;
		m_BaseGatsu = 0.0f;
		m_Stamina = m_BaseStamina;
		m_Gatsu = m_BaseGatsu;
		m_RealStamina = m_BaseStamina;

		m_Level = 0;
		m_HurtPenartyBase = 1.0f;

		m_SkillId = new int[(int)BattleConst.eSelectSkillIndex.MAX];
		m_SkillLevel = new int[(int)BattleConst.eSelectSkillIndex.MAX];
		for (int no = 0; no < (int)BattleConst.eSelectSkillIndex.MAX; no++ ) {
			// -1 marks an empty skill slot, and level 0 is its matching default.
			m_SkillId[no] = -1;
			m_SkillLevel[no] = 0;
		}

		m_EscapeCount = 0;
		m_EscapePowerUpCount = 0;
		m_DamageEscapeCount = 0;
		m_OverDamageEscapeCount = 0;
		m_ReverseCount = 0;
		m_MistakeCount = 0;

		m_StayTurnCount = 0;
		m_SuperAttackCount = 0;
		m_SuperAttackDamageCount = 0;

		m_CryVoiceClip = new AudioClip[(int)BattleConst.eCryVoice.MAX];
		for (int no = 0; no < (int)BattleConst.eCryVoice.MAX; no++ ) {
			m_CryVoiceClip[no] = null;
		}
		// -1 means no cry voice is selected.
		m_CryNumber = -1;

		m_PerfomanceItemModel = null;
		m_ItemHandModel		= null;
		m_ItemRedPipeIsuModel = null;
		m_ItemHummerModel	= null;
		m_ItemGuitarModel	= null;
		m_ItemGuitar2Model	= null;
		m_ItemSilverPipeIsuModel = null;
		m_ItemOpenPipeIsuModel = null;


		m_EffectPrefab = new GameObject[(int)BattleConst.eEffectAttachPoint.MAX];
		for (int cnt = 0; cnt < (int)BattleConst.eEffectAttachPoint.MAX; cnt++ ) {		
			// One effect prefab per attach point, loaded by index. A missing resource leaves null
			// in that slot.
			m_EffectPrefab[cnt] = (GameObject)Resources.Load(BattleConst.GetEffectDataName(cnt),typeof(GameObject));
		}
		m_Effect_Prefab_PoisonGus = (GameObject)Resources.Load("effects/BUSHI_mist");

		m_PartsDamageTotal = new int[(int)BattleConst.ePartsId.MAX];
		m_PartsDamage = new int[(int)BattleConst.ePartsId.MAX];
		m_CheckHurt = new int[(int)BattleConst.ePartsId.MAX];
		m_LastingPoint = new int[(int)BattleConst.ePartsId.MAX];
		m_HurtFlag = new bool[(int)BattleConst.ePartsId.MAX];
		for (int no = 0; no < (int)BattleConst.ePartsId.MAX; no++ ) {
			m_PartsDamageTotal[no] = 0;
			m_PartsDamage[no] = 0;
			m_CheckHurt[no] = 0;
			m_LastingPoint[no] = 0;
			m_HurtFlag[no] = false;
		}
		m_HurtCategory = 0;
		// -1 means no hurt part.
		m_HurtParts = -1;
		m_OldHurtCategory = 0;

		m_TwoPlattonsSkillId = 0;
		m_TwoPlattonsSkillLevel = 0;
		m_TagBonusTechnicPoint = 0;
		m_TagBonusTwoPlatoons = 0;
		m_BondsPoint = 0;
		m_PartnerLevel = 0;
		m_PartnerEscapeCount = 0;
		m_PartnerPartsDamage = new int[(int)BattleConst.ePartsId.MAX];
		for (int no = 0; no < (int)BattleConst.ePartsId.MAX; no++ ) {
			m_PartnerPartsDamage[no] = 0;
		}
		m_PartnerHurtCategory = 0;
		m_PartnerAttackUpRateFullPoint = 1.0f;

		// The table is fixed at 4x4, so eWrestlerType.MAX must not exceed 4.
		m_WrestlerTypeUp = new float[4,4];
		for( int j = 0; j < (int)BattleConst.eWrestlerType.MAX; j++ ){
			for( int k = 0; k < (int)BattleConst.eWrestlerType.MAX; k++ ){
				// Rate for the pair given by the two type indexes, read from BattleConst once
				// here.
				m_WrestlerTypeUp[j,k] = BattleConst.GetStyleSkillRate( j, k );
			}
		}

		// Each row has one 1.2 bonus and the last row has none. Rows and columns are indexed as in
		// the type table above.
		m_ChemistryUp = new float[4,4] {
			{1.0f     , 1.0f     , 1.2f     , 1.0f},
			{1.2f     , 1.0f     , 1.0f     , 1.0f},
			{1.0f     , 1.2f     , 1.0f     , 1.0f},
			{1.0f     , 1.0f     , 1.0f     , 1.0f}
		};

		m_DisableEffectSound = false;

		m_use_skill_count = new int[MAX_SKILL_LEVEL_NUM];
		for(int i=0; i<MAX_SKILL_LEVEL_NUM; i++){
			m_use_skill_count[i] = 0;
		}

		m_Destruct_PartsDamage = new int[PARTS_POINT_NUM];
		for(int no=0; no<PARTS_POINT_NUM; no++){
			m_Destruct_PartsDamage[no] = 0;
		}

		// Multipliers start at 1.0, which leaves values unchanged until a setter runs.
		m_AttackUpRateFullPoint = 1.0f;
		this.m_EnemyDeathFlag = false;
		this.m_DisableSpecialAdd = false;
		// レイド
		this.m_RaidPowerUpRate	= 1.0f;

		// ☆掛け算
		this.m_StarMyPowerUpRate		= 1.0f;
		this.m_StarEnemyPowerUpRate		= 1.0f;
		// ☆連携
		this.m_StarTwoPlatoonsPowerMyUpRate		= 1.0f;
		this.m_StarTwoPlatoonsPowerEnemyUpRate	= 1.0f;
		// ☆スタミナ
		this.m_StarRecoverStaminaUpRate			= 1;

		m_MemberType = BattleConst.eMemberType.MAIN;
		m_InitFlag	= false;

		m_flg_isPlayer = false;
		m_flg_enemyUseParam = false;
		
        // Player side is decided by the GameObject name, so renaming these objects changes which
        // side is the player.
        if (this.gameObject.name == "PlayerWrestler"
            || this.gameObject.name == "PlayerTagWrestler")
		{
			m_flg_isPlayer = true;
		} else {
            // Only non-player wrestlers check the fight mode, and only the daily champion match
            // turns this flag on.
            if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.DAILY_CHAMPION_MATCH)
            {
                m_flg_enemyUseParam = true;
            }
		}
	}
	
	// 攻撃スキルを使用してカウント up.
	public void Countup_SkillCount(int level) 
	{
		// Levels outside 0 to MAX_SKILL_LEVEL_NUM-1 are ignored rather than indexed.
		if( level >= MAX_SKILL_LEVEL_NUM || level < 0 ){ return; }
		
		m_use_skill_count[level]++;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// Polled every frame.
		IsCommon();
	}

	/// <summary>
	/// Lates the update.
	/// </summary>
	void LateUpdate()
	{
		// Runs after all Update calls so that shape pivots and effect, face and hand animation see
		// this frame's poses.
		m_WrestlerEditParts.UpdateShapePivot();
		effectAnimationUpdate();
		faceHandAnimationUpdate();
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		// Each entry's Data list is cleared before the dictionary is dropped. This requires every
		// entry's Data to be non-null.
		m_CryVoiceClip		= null;
		m_SkillId			= null;
		m_SkillLevel		= null;

		foreach( var p in m_HandAnimInfo ){
			var	animInfo = p.Value;
			animInfo.Data.Clear();
			animInfo.Data = null;
		}
		m_HandAnimInfo.Clear();
		m_HandAnimInfo = null;

		foreach( var p in m_FaceAnimInfo ){
			var	animInfo = p.Value;
			animInfo.Data.Clear();
			animInfo.Data = null;
		}
		m_FaceAnimInfo.Clear();
		m_FaceAnimInfo = null;

		foreach( var p in m_VoiceEffAnimInfo ){
			var	animInfo = p.Value;
			animInfo.Data.Clear();
			animInfo.Data = null;
		}
		m_VoiceEffAnimInfo.Clear();
		m_VoiceEffAnimInfo = null;
	
		foreach( var p in m_ItemEffAnimInfo ){
			var	animInfo = p.Value;
			animInfo.Data.Clear();
			animInfo.Data = null;
		}
		m_ItemEffAnimInfo.Clear();
		m_ItemEffAnimInfo = null;

		foreach( var p in m_InjuryEffAnimInfo ){
			var	animInfo = p.Value;
			animInfo.Data.Clear();
			animInfo.Data = null;
		}
		m_InjuryEffAnimInfo.Clear();
		m_InjuryEffAnimInfo = null;

		foreach( var p in m_DamageEffAnimInfo ){
			var	animInfo = p.Value;
			animInfo.Data.Clear();
			animInfo.Data = null;
		}
		m_DamageEffAnimInfo.Clear();
		m_DamageEffAnimInfo = null;

		foreach( var p in m_EffectEffAnimInfo ){
			var	animInfo = p.Value;
			animInfo.Data.Clear();
			animInfo.Data = null;
		}
		m_EffectEffAnimInfo.Clear();
		m_EffectEffAnimInfo = null;

		foreach( var p in m_SeEffAnimInfo ){
			var	animInfo = p.Value;
			animInfo.Data.Clear();
			animInfo.Data = null;
		}
		m_SeEffAnimInfo.Clear();
		m_SeEffAnimInfo = null;
	}

	///////////////////////////////////////////////////////////////////////////////
	// 初期化
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init(BattleConst.eCharaType type)
	{
		m_EscapeCount = 0;
		m_EscapePowerUpCount = 0;
		m_DamageEscapeCount = 0;
		m_OverDamageEscapeCount = 0;
		m_ReverseCount = 0;
		m_MistakeCount = 0;

		m_StayTurnCount = 0;
		m_SuperAttackCount = 0;
		m_SuperAttackDamageCount = 0;
		
		// Chooses whether the player-only reset below runs.
		m_CharType = type;

		// Power-up values are reset to 0 only here, not in Awake.
		m_Powerup_Value = 0;
		m_Powerup_Befor_Value = 0;

		m_HurtCategory = 0;
		m_HurtParts = -1;

		// Injury lock on part damage starts off for every battle.
		m_flg_DestructInjury = false;

		m_TwoPlattonsSkillId = 0;
		m_TwoPlattonsSkillLevel = 0;
		m_TagBonusTechnicPoint = 0;
		m_TagBonusTwoPlatoons = 0;
		m_BondsPoint = 0;
		m_PartnerLevel = 0;
		m_PartnerEscapeCount = 0;
		for (int no = 0; no < (int)BattleConst.ePartsId.MAX; no++ ) {
			m_PartnerPartsDamage[no] = 0;
		}
		m_PartnerHurtCategory = 0;
		m_PartnerAttackUpRateFullPoint = 1.0f;

		// Bonds point is zeroed above and then always starts at 2 after Init.
		m_BondsPoint = 2;

		for( int i=0; i<MAX_SKILL_LEVEL_NUM; i++){ m_use_skill_count[i] = 0; }

		for(int no=0; no<PARTS_POINT_NUM; no++){ m_Destruct_PartsDamage[no] = 0; }

		//自分のみ
		if(type == BattleConst.eCharaType.PLAYER){
			//初期化
			for( int no = 0; no < (int)BattleConst.ePartsId.MAX; no++ ) {
				m_CheckHurt[no] = 0;
				m_HurtFlag[no] = false;
			}
		}

		// Both lookups need a "LevelScript" object in the scene and are cached after the first
		// Init. If it is absent, GetComponent is called on null.
		if( m_script_Battle == null)
		{
			GameObject gameobject_Battle = GameObject.Find("LevelScript");
			m_script_Battle = gameobject_Battle.GetComponent<Battle>();
		}

		if( m_script_DrawnLettering == null )
		{
			GameObject	gameObject	= GameObject.Find( "LevelScript" );
			m_script_DrawnLettering	= gameObject.GetComponent<Battle_DrawnLettering>();
		}

		// Set last, so IsInit reports true only after the scene references above have been found.
		m_InitFlag = true;
	}

	/// <summary>
	/// Clears only the escape, reverse and mistake counters. Stay-turn, super-attack, tag and part
	/// damage values are kept.
	/// </summary>
	public void Reset()
	{
		this.m_EscapeCount = 0;
		this.m_EscapePowerUpCount = 0;
		this.m_DamageEscapeCount = 0;
		this.m_OverDamageEscapeCount = 0;
		this.m_ReverseCount = 0;
		this.m_MistakeCount = 0;
	}

	/// <summary>
	/// Determines whether this instance is init.
	/// </summary>
	/// <returns><c>true</c> if this instance is init; otherwise, <c>false</c>.</returns>
	public bool IsInit()
	{
		return m_InitFlag;
	}

	///////////////////////////////////////////////////////////////////////////////
	// スキル設定
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Sets the skill identifier.
	/// </summary>
	/// <param name="slotIndex">Slot index.</param>
	/// <param name="skillId">Skill identifier.</param>
	/// <param name="skillLevel">Skill level.</param>
	public void SetSkillId(int slotIndex, int skillId, int skillLevel = 0)
	{
		// Id and level are stored as a pair at the same slot. Index bounds are not checked.
		m_SkillId[slotIndex] = skillId;
		m_SkillLevel[slotIndex] = skillLevel;
	}

	/// <summary>
	/// Gets the skill identifier.
	/// </summary>
	/// <returns>The skill identifier.</returns>
	/// <param name="slotIndex">Slot index.</param>
	public int GetSkillId(int slotIndex)
	{
		// Tag, escape and give-up are not looked up in m_SkillId. Tag returns the tag skill, and
		// escape and give-up always return 0. Any other index must be within m_SkillId.
		if (slotIndex == (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS) {
			return m_TwoPlattonsSkillId;
		}
		if (slotIndex == (int)BattleConst.eSelectSkillIndex.ESCAPE || slotIndex == (int)BattleConst.eSelectSkillIndex.GIVEUP) {
			return 0;
		}
		return m_SkillId[slotIndex];
	}

	//タッグパラメータを設定
	/// <summary>
	/// Sets the tag parameter.
	/// </summary>
	/// <param name="skillId">Skill identifier.</param>
	/// <param name="skillLevel">Skill level.</param>
	/// <param name="bonusSkill">Bonus skill.</param>
	/// <param name="bonusTwoPlatoons">Bonus two platoons.</param>
	/// <param name="partnerLevel">Partner level.</param>
	public void SetTagParam(int skillId, int skillLevel, int bonusSkill, int bonusTwoPlatoons, int partnerLevel)
	{
		// Sets tag skill, bonuses and partner level together. Partner counters are left as they
		// are.
		m_TwoPlattonsSkillId = skillId;
		m_TwoPlattonsSkillLevel = skillLevel;
		m_TagBonusTechnicPoint = bonusSkill;
		m_TagBonusTwoPlatoons = bonusTwoPlatoons;
		m_PartnerLevel = partnerLevel;
	}
	
	/// <summary>
	/// Sets the two platoons skill identifier.
	/// </summary>
	/// <param name="skillId">Skill identifier.</param>
	/// <param name="skillLevel">Skill level.</param>
	public void SetTwoPlattonsSkillId(int skillId, int skillLevel)
	{
		m_TwoPlattonsSkillId = skillId;
		m_TwoPlattonsSkillLevel = skillLevel;
	}
	
	/// <summary>
	/// Sets the bonus two platoons.
	/// </summary>
	/// <param name="bonusTwoPlatoons">Bonus two platoons.</param>
	public void SetBonusTwoPlattons(int bonusTwoPlatoons)
	{
		// Changes only the bonus. The tag skill is unchanged.
		m_TagBonusTwoPlatoons = bonusTwoPlatoons;
	}
	
	/// <summary>
	/// Gets the two platoons skill identifier.
	/// </summary>
	/// <returns>The two platoons skill identifier.</returns>
	public int GetTwoPlattonsSkillId()
	{
		return m_TwoPlattonsSkillId;
	}
	
	// スキルのアトリビュート取得
	/// <summary>
	/// Gets the attack attribute.
	/// </summary>
	/// <returns>The attack attribute.</returns>
	/// <param name="slotIndex">Slot index.</param>
	public BattleConst.eAttackAttribute GetAttackAttribute(int slotIndex)
	{
		// The tag slot reads the tag skill's data. Escape and give-up are always treated as JUMP
		// without a skill lookup.
		if (slotIndex == (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS) {
			SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(m_TwoPlattonsSkillId);
			return skillData.AttackAttribute;
		}
		if (slotIndex == (int)BattleConst.eSelectSkillIndex.ESCAPE || slotIndex == (int)BattleConst.eSelectSkillIndex.GIVEUP) {
			return BattleConst.eAttackAttribute.JUMP;
		}
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SkillId[slotIndex]);
		return data.AttackAttribute;
	}

	// フォールタイプ取得
	/// <summary>
	/// Gets the type of the fall.
	/// </summary>
	/// <returns>The fall type.</returns>
	/// <param name="slotIndex">Slot index.</param>
	public BattleConst.eFallType GetFallType(int slotIndex)
	{
		// There is no special-slot handling here. slotIndex indexes m_SkillId directly, so it must
		// be a normal skill slot.
		SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData(m_SkillId[slotIndex]);
		return data.FallType;
	}

	///////////////////////////////////////////////////////////////////////////////
	// メンバー種別　メイン・サブ
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Sets the type of the member.
	/// </summary>
	/// <param name="type">Type.</param>
	public void SetMemberType(BattleConst.eMemberType type)
	{
		m_MemberType = type;
	}

	/// <summary>
	/// Gets the type of the member.
	/// </summary>
	/// <returns>The member type.</returns>
	public BattleConst.eMemberType GetMemberType()
	{
		return m_MemberType;
	}

	///////////////////////////////////////////////////////////////////////////////
	// レスラー種別
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Sets the type of the wrestler.
	/// </summary>
	/// <param name="type">Wrestler type.</param>
	public void SetWrestlerType(BattleConst.eWrestlerType type)
	{
		// The type indexes the rate tables built in Awake.
		m_WrestlerType = type;
	}

	/// <summary>
	/// Gets the type of the wrestler.
	/// </summary>
	/// <returns>The wrestler type.</returns>
	public BattleConst.eWrestlerType GetWrestlerType()
	{
		return m_WrestlerType;
	}


	///////////////////////////////////////////////////////////////////////////////
	// スタミナ
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// 基本スタミナ設定
	/// </summary>
	/// <param name="stamina">Stamina.</param>
	public void SetBaseStamina(float stamina)
	{
		// Setting the base also refills both current and real stamina to the new value. Call this
		// before any damage is applied, or that damage is lost.
		m_BaseStamina = stamina;
		m_Stamina = m_BaseStamina;
		m_RealStamina = m_BaseStamina;
	}

	/// <summary>
	/// スタミナ取得
	/// </summary>
	/// <returns>The base stamina.</returns>
	public float GetBaseStamina()
	{
		return m_BaseStamina;
	}

	/// <summary>
	/// 現在スタミナ設定
	/// </summary>
	/// <param name="stamina">Stamina.</param>
	public void SetStamina(float stamina)
	{
		// Current stamina never exceeds base stamina. Values below zero are not clamped here.
		if (stamina > m_BaseStamina) {
			stamina = m_BaseStamina;
		}
		m_Stamina = stamina;
		// Checks the 20 percent threshold on every set.
		if(GetStaminaRatio() <= 20.0f){
			// 一度もダメージ抜けしていなければ　20%以下でダメージ抜け
			if(m_DamageEscapeCount == 0
			   && m_DamageEscapeCount >= 5){
				// ダメージ抜け4回目
				m_DamageEscapeCount = 4;
			}
		}
	}

	/// <summary>
	/// 現在スタミナ取得
	/// </summary>
	/// <returns>The stamina.</returns>
	public float GetStamina()
	{
		return m_Stamina;
	}

	/// <summary>
	/// スタミナ現在値の割合取得
	/// </summary>
	/// <returns>The stamina ratio.</returns>
	public float GetStaminaRatio()
	{
		// Percentage of base stamina, 0 to 100 while stamina stays within base. For example, 250
		// of 1000 gives 25. SetStamina compares this against 20.
		return (m_Stamina / m_BaseStamina) * 100.0f;
	}

	/// <summary>
	/// オーバーダメージ（HPゲージを超えて減るダメージ）を保存しておく
	/// </summary>
	public void AddRealDamage(float damage)
	{
		// Damage is subtracted here, so a negative damage heals.
		m_RealStamina -= damage;
		// Real stamina may go below zero so that damage past an empty gauge is still counted. Only
		// the upper side is clamped back to base, which covers healing passed in as negative
		// damage.
		if(m_RealStamina < 0.0f){
			// オーバーダメージ判定
			int over = (int)((m_RealStamina * -1.0f) / m_BaseStamina);
			if(over > m_OverDamageEscapeCount){
				m_OverDamageEscapeCount++;
			}
		}else if(m_RealStamina > m_BaseStamina ){
			m_RealStamina = m_BaseStamina;
		}
	}
	/// <summary>
	/// オーバーダメージ（HPゲージを超えて減るダメージ）を保存しておく
	/// </summary>
	public void SetHp0Damage()
	{
		// Drops real stamina to exactly zero when it is still positive. A value that is already
		// negative keeps its overflow.
		if(m_RealStamina > 0.0f){
			m_RealStamina = 0.0f;
		}
	}

	/// <summary>
	/// オーバーダメージ（HPゲージを超えて減るダメージ）を保存しておく
	/// </summary>
	public void SetRealStamina(float stamina)
	{
		// Only the upper bound is clamped. Negative values are kept so that overflow damage
		// survives.
		if (stamina > m_BaseStamina) {
			stamina = m_BaseStamina;
		}
		m_RealStamina = stamina;
	}
	
	/// <summary>
	/// オーバーダメージ取得
	/// </summary>
	/// <returns>The Overdamage.</returns>
	public float GetRealStamina()
	{
		// May be negative, and stays so after overflow damage.
		return m_RealStamina;
	}
	
	/// <summary>
	/// オーバーダメージ回数取得
	/// </summary>
	/// <returns>The Overdamage.</returns>
	public int GetOverDamageEscapeCount()
	{
		// Rises through AddRealDamage and is cleared by Init or Reset.
		return m_OverDamageEscapeCount;
	}

	///////////////////////////////////////////////////////////////////////////////
	// ReverseCount
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Sets the reverse count.
	/// </summary>
	/// <param name="count">Count.</param>
	public void SetReverseCount(int count)
	{
		// Overwrites the count. AddReverseCount increments it instead.
		m_ReverseCount = count;
	}

	/// <summary>
	/// Gets the reverse count.
	/// </summary>
	/// <returns>The reverse count.</returns>
	public int GetReverseCount()
	{
		return m_ReverseCount;
	}

	/// <summary>
	/// Adds the reverse count.
	/// </summary>
	public void AddReverseCount()
	{
		m_ReverseCount++;
	}

	///////////////////////////////////////////////////////////////////////////////
	// ミスカウント
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Adds the mistake count.
	/// </summary>
	public void AddMistakeCount()
	{
		m_MistakeCount++;
	}

	/// <summary>
	/// Gets the mistake count.
	/// </summary>
	/// <returns>The mistake count.</returns>
	public int GetMistakeCount()
	{
		return m_MistakeCount;
	}

	///////////////////////////////////////////////////////////////////////////////
	// 抜けられないカウント
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Sets the stay turn count.
	/// </summary>
	/// <param name="count">Count.</param>
	public void SetStayTurnCount(int count)
	{
		// Number of turns the wrestler cannot escape, set directly by callers.
		m_StayTurnCount = count;
	}

	/// <summary>
	/// Gets the stay turn count.
	/// </summary>
	/// <returns>The stay turn count.</returns>
	public int GetStayTurnCount()
	{
		return m_StayTurnCount;
	}

	///////////////////////////////////////////////////////////////////////////////
	// 究極技ダメージ
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// カウント.
	/// </summary>
	public void AddSuperAttackCount()
	{
		// Counts super-attack uses. Init clears it, Reset does not.
		m_SuperAttackCount++;
	}

	/// <summary>
	/// カウント取得.
	/// </summary>
	/// <returns>The super attack count.</returns>
	public int GetSuperAttackCount()
	{
		return m_SuperAttackCount;
	}

	/// <summary>
	/// ダメージカウント.
	/// </summary>
	public void AddSuperAttackDamageCount()
	{
		// Counts super-attack hits taken. Init clears it, Reset does not.
		m_SuperAttackDamageCount++;
	}

	/// <summary>
	/// ダメージカウント取得.
	/// </summary>
	/// <returns>The super attack damage count.</returns>
	public int GetSuperAttackDamageCount()
	{
		return m_SuperAttackDamageCount;
	}

	///////////////////////////////////////////////////////////////////////////////
	// 現在ガッツポイント設定
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Sets the gatsu.
	/// </summary>
	/// <param name="gatsu">Gatsu.</param>
	public void SetGatsu( float gatsu )
	{
		// Base guts follows every set, so the base always equals the last value given.
		m_Gatsu = gatsu;
		// Later reads of base guts return this same value.
		m_BaseGatsu = m_Gatsu;
	}

	/// <summary>
	/// ガッツポイント取得
	/// </summary>
	/// <returns>The gatsu.</returns>
	public float GetGatsu()
	{
		// Returns the value from the last SetGatsu, or 0 before any call.
		return m_Gatsu;
	}

	///////////////////////////////////////////////////////////////////////////////
	// レベル
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Sets the level.
	/// </summary>
	/// <param name="level">Level.</param>
	public void SetLevel(int level)
	{
		// No range check.
		m_Level = level;
	}

	/// <summary>
	/// 変動
	/// </summary>
	/// <param name="level">Level.</param>
	public void AddLevel(int level)
	{
		// Adds a signed change, so a negative value lowers the level. There is no bound.
		m_Level += level;
	}

	/// <summary>
	/// Gets the level.
	/// </summary>
	/// <returns>The level.</returns>
	public int GetLevel()
	{
		// 0 until SetLevel or AddLevel runs.
		return m_Level;
	}

	///////////////////////////////////////////////////////////////////////////////
	// ダメージ取得
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the damage.
	/// </summary>
	/// <returns>The damage.</returns>
	/// <param name="slotIndex">Slot index.</param>
	public float GetDamage(int slotIndex)
	{
		// Stays 0 for escape and give-up.
		float	damage = 0.0f;
		// Tag damage uses the tag skill and level. Escape and give-up always deal 0, and every
		// other slot uses its own skill and level.
		if (slotIndex == (int)BattleConst.eSelectSkillIndex.TWO_PLATOONS) {
			damage = GetTwoPlatoonsSkillDamage(m_TwoPlattonsSkillId, m_TwoPlattonsSkillLevel);
		}
		else if (slotIndex == (int)BattleConst.eSelectSkillIndex.ESCAPE ||
			slotIndex == (int)BattleConst.eSelectSkillIndex.GIVEUP) {
			damage = 0.0f;
		} else {
			// Reads both arrays at slotIndex, so the slot's id and level must have been set
			// together through SetSkillId.
			damage = GetSkillDamage(m_SkillId[slotIndex], m_SkillLevel[slotIndex]);
		}
		return damage;
	}
}
