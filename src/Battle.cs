/*
 * Sets up the battle scene of a wrestling match: `Awake` creates the hidden UI sprites, name fonts
 * and message window, then picks up sibling presentation components and resets every battle field
 * to its starting value. It then wires up four wrestler slots, where 0 and 1 are the player side
 * and 2 and 3 the enemy side, and slots 1 and 3 are only created for tag matches. The many state
 * fields declared here form a shared store that the phase logic of this partial class reads and
 * writes. The small public methods expose player injury state, enemy level gain and the online
 * COM-battle flag.
 */
using UnityEngine;

public partial class Battle : MonoBehaviour
{
	// フェーズ
	//-------------------------------------------------
	public const float TIME_OUT_SYNC_START_LOAD = 20.0f;							// ロード通信待ち時間
	/// <summary>
	/// These timeouts all share the value 20.0 and sit beside `TIME_OUT_SYNC_START_LOAD`, so
	/// changing one does not change the others.
	/// </summary>
	public const float TIME_OUT_SELECT_ENEMY_SKILL = 20.0f;							// 敵技選択時間
	public const float TIME_OUT_SYNC_SKILL_ICON = 20.0f;							// 技選択をしていない時間
	public const float TIME_OUT_SYNC_TOUCH_TELOP = 20.0f;							// テロップ表示終了時間
	public const float TIME_OUT_ENEMY_REVERSE_GIVEUP = 20.0f;						// 反撃キャンセル時間
	public const float TIME_OUT_ENEMY_REVERSE_FALL = 20.0f;							// 反撃フォール時間
	/// <summary>
	/// A float rate of 0.05 reads as five percent per turn for the reserve wrestler of a tag team.
	/// </summary>
	private const float TAG_SUB_TURN_RECOVER_RATE = 0.05f;							// タッグ控え選手のターン毎回復率
	/// <summary>
	/// This equals the literal 32 used for the second dimension of `m_WrestlerAttackSkillIDTable`
	/// in `Awake`, so both must change together.
	/// </summary>
	private const int SAVE_CHARA_ALL_SKILL_NUM = 32;								// 保持するキャラ毎の技数
	//-------------------------------------------------

	//=========================================================================
	// カスタムデータ
	//=========================================================================

	// UI
	[SerializeField] private GameObject m_Gui = null;
	/// <summary>
	/// `Awake` dereferences `m_Gui`, `m_Btn` and `m_Font` with no null check, so they must be
	/// assigned in the inspector; `m_Model` is only needed in tag matches, where the partner
	/// wrestler objects are parented under it.
	/// </summary>
	[SerializeField] private GameObject m_Btn = null;
	[SerializeField] private GameObject m_Font = null;
	[SerializeField] private GameObject m_Model = null;
	/// <summary>
	/// This layout asset feeds `CreateSpriteInitArray`, and `Awake` reads entries 0 to 3 of the
	/// result, so it must describe at least four sprites.
	/// </summary>
	[SerializeField] private TextAsset m_GuiSpriteLayout = null;

	// ロープ・リング
	[SerializeField] private GameObject m_Ring = null;
	/// <summary>
	/// Only this object's `Animation` component is fetched, so the rope prefab must carry one for
	/// `m_RopeAnimation` to be usable.
	/// </summary>
	[SerializeField] private GameObject m_Rope = null;

	// BG
	[SerializeField] private GameObject m_Stage = null;

	// 相手レスラー
	[SerializeField] private GameObject m_EnemyWrestler = null;

	// ライト
	[SerializeField] private GameObject m_DirLight = null;

	// デストロイウォン石像エフェクト
	[SerializeField] private GameObject m_PrefabEffectDeathMode = null;

	// 反撃モーション
	[SerializeField] private AnimationClip[] m_ReverseAnim = null;

	// プレハブ取得
	[SerializeField] private GameObject m_WindowCommonPrefab = null;

	//チュートリアルダイアログ用プレハブ取得
	[SerializeField] private GameObject m_TutorialDialogPrefab = null;

	//=========================================================================
	// システムデータ
	//=========================================================================

	// UI
	private GameSpriteMan.SpriteInit[] m_SpriteInit;
	/// <summary>
	/// Holds four sprites built from `m_SpriteInit[0..3]`; all start hidden on the FRONT layer.
	/// </summary>
	private GameSprite2D[] m_Sprite;
	private GameFont m_PlayerName;
	private GameFont m_EnemyName;
	private GameFont m_SkillName;
	private GameButton m_TouchScreen;
	private Animation m_RopeAnimation;
	private WindowCommon m_WindowMessage;
	private GameFont m_MessageText;
	/// <summary>
	/// Like the other presentation components, this is fetched with `GetComponent` from the same
	/// GameObject and stays null if that component is not attached.
	/// </summary>
	private Waiting m_Waiting;

	// レスラー
	private GameObject[] m_WrestlerObject;
	/// <summary>
	/// Indexed 0 to 3 alongside `m_WrestlerObject` and `m_WrestlerName`: 0 is the player, 2 the
	/// enemy, and 1 and 3 are tag partners that stay null when `m_WrestlerNum` is 1.
	/// </summary>
	private WrestlerController[] m_Wrestler;
	private string[] m_WrestlerName;
	/// <summary>
	/// Set to 1 when `UserData.NetworkMatch_Mode` is 0 and to 2 otherwise, which is also the count
	/// of wrestlers per side.
	/// </summary>
	private int m_WrestlerNum;
	/// <summary>
	/// The active player starts in slot 0 and the enemy in slot 2, and the "old" indices start on
	/// the partner slots 1 and 3, so each side's pair is {0,1} and {2,3}.
	/// </summary>
	private int m_PlayerWrestlerIndex;
	private int m_EnemyWrestlerIndex;
	private int m_OldPlayerWrestlerIndex;
	private int m_OldEnemyWrestlerIndex;

	// 全スキルデータ
	private int[,] m_WrestlerSkillIDTable;			// レスラーの必殺技スキルIDテーブル
	/// <summary>
	/// Allocated as 2 rows by 32 columns and zero-filled; two rows rather than four, unlike the
	/// table above.
	/// </summary>
	private int[,] m_WrestlerAttackSkillIDTable;	// レスラーの固有技スキルIDテーブル

	// フォール・関節技
	private bool m_IsSecond;
	private int m_SecondAnime;

	// 画面演出
	private BattleCamera m_BattleCamera;
	private VsMenu m_VsMenu;
	private SkillPower m_SkillPower;
	private SkillIcon m_SkillIcon;
	private BattleHpBar m_BattleHpBar;
	private BattleTelop m_BattleTelop;
	private BattleBg m_BattleBg;
	private BattleRule m_BattleRule;
	private BattleSelectContinue m_BattleSelectContinue;
	private BattleResult m_BattleResult;
	private Battle_Powerup m_BattlePowerup;
	private Battle_SkillRevival m_Battle_SkillRevival;

	// CPU
	private BattleAI[] m_BattleAi;

	// ボーナス
	private BonusPointData m_BonusPointData;

	// 送信データ成型	
	private BattleSendData m_SendData;

	// エキサイトデータ
	private ExtraFightCheckData m_ExtraFightCheckData;

	// フェーズ
	//-------------------------------------------------
	private ePhase m_Phase;
	/// <summary>
	/// Both this and `m_Phase` start as INITIALIZE in `Awake`.
	/// </summary>
	private ePhase m_NextPhase;
	private int m_GrapLoopAnim;
	private bool m_InitPhase;
	private bool m_InitPartner;

	// バトルデータ
	private BattleConst.eCharaType m_AttackChara;
	private int m_PlayerAttackSkill;
	private int m_EnemyAttackSkill;
	private int m_PlayerSkillSlot;
	private int m_EnemySkillSlot;
	private bool m_PlayerSkillSuccess;
	private bool m_EnemySkillSuccess;
	/// <summary>
	/// Four entries, one per wrestler slot, while `m_WrestlerDamage` below has only two; both start
	/// at zero.
	/// </summary>
	private float[] m_WrestlerDamageRatio;
	private float[] m_WrestlerDamage;
	private bool m_EnemyHpEmpty;
	private int m_EnemyPartsNeckDamage;
	private int m_EnemyPartsArmDamage;
	private int m_EnemyPartsWaistDamage;
	private int m_EnemyPartsLegDamage;
	private int m_PlayerTotalDamage;
	private int m_EnemyTotalDamage;
	//-------------------------------------------------

	// タッグチーム演出
	//-------------------------------------------------
	private Vector3 m_HideWrestlerPos;
	private Vector3 m_PlayerTagVSMenuMainPos;
	private Vector3 m_PlayerTagVSMenuSubPos;
	private Vector3 m_EnemyTagVSMenuMainPos;
	private Vector3 m_EnemyTagVSMenuSubPos;
	private int m_TagCutPhase;
	private int m_TagCutSkillID;
	private bool m_TagPrevTurnTouchFlag;
	//-------------------------------------------------

	// ロード待ち
	private bool m_CompleteLoadEnemyAttackAnime;
	//-------------------------------------------------

	// 決着演出
	//-------------------------------------------------
	private int m_PhaseThunder;								// 雷エフェクトで使用するフェーズ
	private ePhaseThreeCount m_ThreeCountPhase;				// 3カウントで使用するフェーズ
	private ePhaseThreeCountAnim m_ThreeCountAnimPhase;		// 3カウントアニメで使用するフェーズ
	private ePhaseGiveup m_GiveupPhase;						// ギブアップで使用するフェーズ
	private int m_VictoryOrDefeatPhase;						// 勝敗演出のフェーズ
	//-------------------------------------------------
	private int m_EnemyEscapePhase;							// 相手が逃げる時に使用するフェーズ
	private float m_EnemyEscapeTime;						// 技返し失敗、フォール失敗して逃げる時に使用する時間
	private float m_TapCount;								// 連打数でのフォール脱出で使用する変数
	private float m_ReverseTapTime;							// 技返し用連打タイミング
	/// <summary>
	/// Filled in `Awake` with ascending thresholds 7, 20, 45, 150 and 9999999, so the last entry
	/// acts as a ceiling no realistic count reaches.
	/// </summary>
	private int[] m_TapEscapeCntTbl;						// フォール脱出時の相手の連打回数判定テーブル
	/// <summary>
	/// The swipe counterpart of the table above, with float thresholds 8, 18, 40, 250 and 9999999.
	/// </summary>
	private float[] m_SwipeEscapeCntTbl;					// フォール脱出時の相手のスワイプ回数判定テーブル
	/// <summary>
	/// This field and `m_script_BattleTutorialManager` are public, yet `Awake` still resets them to
	/// false and null, so anything set on them in the inspector is cleared at startup.
	/// </summary>
	public bool m_flg_Tutorial;
	public Battle_TutorialMan m_script_BattleTutorialManager;
	private float m_BattleWaitTime;							// バトル進行時のウエイト時間
	private int m_EnemyWrestlerNum;							// 相手のレスラーの番号
	private bool m_VoiceFlag;								// ボイス管理フラグ
	private bool m_SeFlag;									// SE管理フラグ
	/// <summary>
	/// Starts at 0 in `Awake`.
	/// </summary>
	private float m_TimeOut;								// 応答時間カウンタ
	private bool m_Reverse;									// 連打・スワイプ攻撃後、相手が倒れていたら「false」
	private bool m_TagTouchCut;
	private int m_Turn;										// ターン数
	private int m_Escape;									// 脱出判定用
	private bool m_ReverseFlag;								// 技返し時のタイミングで「true」
	private bool m_MistakeFlag;								// タイミング失敗で「true」

	//-------------------------------------------------

	// オンライン技選択時間
	//-------------------------------------------------
	private float m_OnlineSkillSelectTime;
	/// <summary>
	/// Both online select-time fields start at 0.0.
	/// </summary>
	private float m_OnlineSkillSelectTimeSave;
	//-------------------------------------------------

	// ポップアップ
	private int m_Player_LevelBonus;						// プレイヤーのレベルボーナス
	/// <summary>
	/// Multiplies the user level in `Awake`: for example, level 10 gives `m_Player_LevelBonus` = 10
	/// * 3 = 30.
	/// </summary>
	private const int m_Player_LevelBonus_Gain = 3;		// プレイヤーのレベル1毎のボーナス倍率
	private int m_BossCondition;
	private bool m_ChangeEnemyDeathTurnFlag;				// 破壊ウォンモードへの移行のターンフラグ
	private float m_ChangeEnemyDeathModeTime;				// 破壊ウォンモードへの移行までの時間
	private float m_ChangeEnemyDeathModeWait;				// 破壊ウォンモードへの移行のウエイト
	private GameObject m_ChangeEnemyDeathModeObject;		// 破壊ウォンモードへの移行の爆弾のオブジェクト
	private bool m_EnemyDeathFlag;							// 破壊ウォンへの移行の実行時に「true」

	//-------------------------------------------------

	// スキル発動
	//-------------------------------------------------
	private int m_EnemySpecialSkillSlot;					// CPUの必殺技スロットの使用判定
	
	//-------------------------------------------------

	// ワザ返し
	//-------------------------------------------------
	private bool m_EnemyTagCutFlag;						    // 敵がタッグカットしたかチェックするやつ
	/// <summary>
	/// Starts at 0.
	/// </summary>
	private int m_EnemyTwoPlatoonsSkillID;					// スキルテーブルのIDを保持
	
	//-------------------------------------------------

	// バトル継続
	//-------------------------------------------------
	private int m_ContinueCount;							// 途中計算結果表示用カウンタ

	//-------------------------------------------------

	// 被撃破
	//-------------------------------------------------
	private bool m_IsContinue;								// 撃破されている状態で継続を行う時に「true」

	// 撃破時のランダムスキル
	//  撃破なのに「撃破される」となってしまう状態を防ぐ為
	//-------------------------------------------------
	private int m_PlayerFirstStamina;						// 最初のスタミナを保持しておく
	/// <summary>
	/// Both first-base-skill arrays are allocated with three entries in `Awake` and zero-filled
	/// alongside their stamina counterparts.
	/// </summary>
	private int[] m_PlayerFirstBaseSkillCount;				// 最初の通常技を保持しておく

	private int m_PlayerTagFirstStamina;					// 最初のスタミナを保持しておく
	private int[] m_PlayerTagFirstBaseSkillCount;			// 最初の通常技を保持しておく

	//-------------------------------------------------

	// フリックのパクリ
	//-------------------------------------------------
	private Battle_FingerGesture m_Battle_FingerGesture;	// フリック取得用
	private float swipe_length;
	private bool flg_swipe_start;
	private Vector3 swipe_tap_pos;
	//-------------------------------------------------

	// 連打の計算
	//-------------------------------------------------
	private int[] m_Enemy_SkillCount;					// 連打攻撃で何回攻撃された時にどの技が出るかの計算
	//-------------------------------------------------

	// オンライン通信保存データ オンラインで通信の再生処理を行う際に使用する
	//-------------------------------------------------
	private int m_SaveRetryCount;							// リトライ保存データ
	/// <summary>
	/// Every field in this retry group starts at 0 in `Awake`.
	/// </summary>
	private int m_SaveRetryProg;							// リトライ保存データ
	private int m_SaveRewardProb;							// リトライ保存データ
	private int m_SaveRewardCount;							// リトライ保存データ
	private int m_SaveRewardType;							// リトライ保存データ
	private int m_SaveChallengeID;							// リトライ保存データ
	private int m_SaveUpdateHour;							// リトライ保存データ
	//-------------------------------------------------

	// ボーナス稼ぎ
	//-------------------------------------------------
	private int m_AddNJG;									// 新日本データのNJGに足される値
	//-------------------------------------------------

	// スーパーアタックを使わないフラグEX専用
	private bool m_NoSuperAttackFlag;

	// バトル前の気を付けて野郎に付与される効果情報
	private int m_FallEscapeMax;
	
	// じゃんけん
	private bool m_BattleJankenFlag;		//じゃんけんフラグ

	//-------------------------------------------------

	public bool m_flg_OnlineBattle;
	/// <summary>
	/// Starts false, while the public `m_flg_OnlineBattle` is not touched in `Awake`.
	/// </summary>
	private bool m_ValidOnlineBattleFlag;
	//---
	private float m_VanishDialogTimer;
	//-------------------------------------------------

	// オンライン:回数制限などでユーザーの選択肢無しに処理が進む場合に行う処理
	private bool	m_flg_Network_Disconnect;
	private float	m_delay_network_error;
	/// <summary>
	/// Public, and not initialised in `Awake`, so it starts at the int default of 0.
	/// </summary>
	public  int		m_phase_network_error;
	//-------------------------------------------------

	// オンライン:可能・不可能によらずCOMの挙動を取る
	private bool m_flg_Network_ComBattle;						// COMバトルフラグ
	//-------------------------------------------------

	// フラグ管理
	//-------------------------------------------------
	private bool m_ReverseCritical;							// クリティカルアタック攻撃のガード成功で「true」が入る
	/// <summary>
	/// Both flags start false in `Awake`.
	/// </summary>
	private bool m_SuperAttack;								// 渾身の一撃時に「true」が入る
	//-------------------------------------------------

	// デバッグ用情報保持
	//-------------------------------------------------
	private int m_DebugLastAutoRevProb;						// デバッグ用最終反撃危惧率（未使用）
	private bool m_DebugLastAutoRevSuccess;					// デバッグ用死に技反撃（未使用）


	//-------------------------------------------------

	// チュートリアル管理
	private GameObject m_Obj_TutorialDialog;
	private int m_Tutorial_Step;
	private bool m_Tutorial_Active;
	private int m_Tutorial_No;

	// チュートリアルのダイアログ投票演出管理フラグ
	private bool m_Tutorial_Flag;

	//-------------------------------------------------

	//ブラックアウト用　コンポーネント
	private ScreenEffect_Negative m_script_ScreenEffect_Negative;
	private float m_fade_alpha;


//*******************************************************************
//	メソッドリスト
//*******************************************************************



	public bool Get_PlayerDestroyInjury(){
		// Reads the wrestler at the current player index, so it depends on `Awake` having filled
		// `m_Wrestler` and the index pointing at a non-null slot.
		return m_Wrestler[m_PlayerWrestlerIndex].Get_DestroyInjury();
	}
	public int Get_EnemyLevelGain(){
		// Delegates to the `BonusPointData` instance created in `Awake`; calling it before `Awake`
		// runs would dereference null.
		return m_BonusPointData.GetEnemyLevelGain();
	}

	// ＣＯＭバトルだよフラグを立てる
	public void Set_Network_ComBattle()
	{
		// `Awake` resets this flag to false, and no method shown here clears it afterwards, so
		// once set it holds for the rest of the battle.
		m_flg_Network_ComBattle = true;
	}
	public bool Get_Network_ComBattle()
	{
		return m_flg_Network_ComBattle;
	}


	/*----------------------------------------------------------------*/
	/*!
		@brief  スクリーンブラックアウト用コンポーネントの追加
	*/
	/*----------------------------------------------------------------*/
	private void Add_ScreenEffect_Component()
	{

	}



	/*----------------------------------------------------------------*/
	/*!
		@brief  ネガポジ反転オープニング実行
		@param[in]	flg		
	*/
	/*----------------------------------------------------------------*/
	public void Set_ScreenEffect(bool flg)
	{
		if( m_script_ScreenEffect_Negative == null ) return;
		
		if(flg == true)
		{
			return;
		}
	}


	//*******************************************************************
	private void Awake()
	{
		// Added before any `MonoSingleton` instance is used below.
		gameObject.AddComponent<GlobalScriptManLoader>();
			 
		// Clears the timeout and tag-order state held by the shared `NetworkUtility` singleton, so
		// values left from an earlier scene do not carry into this battle.
		MonoSingleton<NetworkUtility> .instance.ClearTimeout();
		MonoSingleton<NetworkUtility> .instance.ClearSelectTagOrder();
		
		
		// UI系
		//-------------------------------------------------
		m_SpriteInit = MonoSingleton<GameSpriteMan> .instance.CreateSpriteInitArray( m_GuiSpriteLayout , -1 );

		// Sprites are created from index 3 down to 0, each under `m_Gui`, centre-origin, hidden
		// and on the FRONT layer, until later battle code shows them.
		m_Sprite = new GameSprite2D[4];
		m_Sprite[3] = MonoSingleton<GameSpriteMan> .instance.Create( m_SpriteInit[3] , GameSpriteMan .eOriginMode .CENTER, m_Gui .transform );
		m_Sprite[3].SetVisible( false );
		m_Sprite[3].SetLayer( GameSpriteMan .eLayer .FRONT );
		m_Sprite[2] = MonoSingleton<GameSpriteMan> .instance.Create( m_SpriteInit[2] , GameSpriteMan .eOriginMode .CENTER, m_Gui .transform );
		m_Sprite[2].SetVisible( false );
		m_Sprite[2].SetLayer( GameSpriteMan .eLayer .FRONT );
		m_Sprite[1] = MonoSingleton<GameSpriteMan> .instance.Create( m_SpriteInit[1] , GameSpriteMan .eOriginMode .CENTER, m_Gui .transform );
		m_Sprite[1].SetVisible( false );
		m_Sprite[1].SetLayer( GameSpriteMan .eLayer .FRONT );
		m_Sprite[0] = MonoSingleton<GameSpriteMan> .instance.Create( m_SpriteInit[0] , GameSpriteMan .eOriginMode .CENTER, m_Gui .transform );
		m_Sprite[0].SetVisible( false );
		m_Sprite[0].SetLayer( GameSpriteMan .eLayer .FRONT );

		// Sprites 1 and 2 pass true as the last argument while sprite 3 passes false and uses 1/20
		// instead of 1/15; sprite 0 gets no UV animation.
		m_Sprite[1].SetUvAnim( 6 , 204.0f , 640.0f , ( 1.0f / 15.0f ) , true );
		m_Sprite[2].SetUvAnim( 6 , 229.0f , 234.0f , ( 1.0f / 15.0f ) , true );
		m_Sprite[3].SetUvAnim( 4 , 128.0f , 128.0f , ( 1.0f / 20.0f ) , false );

		// A single full-screen button under `m_Btn` stands in for screen taps during battle.
		m_TouchScreen = MonoSingleton<GameButtonMan> .instance.CreateFullScreen( m_Btn .transform );
		//-------------------------------------------------



		// フォント
		//-------------------------------------------------
		string	enemy_name = "レスラー";
			// The enemy name is chosen in a fixed order: regulation mode 4 is checked before any
			// `FightMode`, then the daily champion, then either stage mode, then online; every
			// branch overwrites the default, so "レスラー" is never used as is.
			if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 4 )	// トライアルバトル(レイド)のときだけ
			{
				WrestlerInfoData rd = MonoSingleton<UserData>.instance.RaidWrestlerData;
				enemy_name = rd.Name;
			}
			else if(MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode .DAILY_CHAMPION_MATCH )	// デイリーチャンピオン戦
			{
				WrestlerInfoData wrestlerInfoData = MonoSingleton<UserData>.instance.DailyChampionWrestlerInfoData;
				enemy_name = wrestlerInfoData.Name;
			}
			else if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode .ELLALIO_STAGE_UNDERCARD
			     ||  MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode .ELLALIO_STAGE_BOSS ){
			WrestlerInfoData wd = MonoSingleton<UserData>.instance.EllaLioStageWrestlerData;
			enemy_name = wd.Name;
			}
			else if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE )
			{
				// Online opponents get a fixed label here instead of a looked-up wrestler name.
				enemy_name = "オンラインユーザー";
			}
		else
		{
			// Any other fight mode looks up the name by `EnemyWrestlerId`, so that id must exist
			// in `WrestlerInfo` or `wrestlerData` may not be usable.
			WrestlerInfoData wrestlerData = MonoSingleton<WrestlerInfo>.instance.GetData( MonoSingleton<UserData>.instance.EnemyWrestlerId );
			enemy_name = wrestlerData.Name;
		}
		// Enemy and player names sit at mirrored x positions 758 and 180 with the same y of 35,
		// and the skill name is centred higher at 480, 95; all three start hidden.
		m_EnemyName = MonoSingleton<GameFontMan> .instance.Create( GameFontMan .eFontType .JAPANESE , 758.0f , 35.0f , enemy_name , m_Font .transform );
		m_EnemyName.SetSize( 1.0f );
		m_EnemyName.SetVisible( false );
		m_EnemyName.SetAnchor( TextAnchor .LowerCenter );
		m_EnemyName.transform.name = "FONT_ENEMY_NAME";

		m_PlayerName = MonoSingleton<GameFontMan> .instance.Create( GameFontMan .eFontType .JAPANESE , 180.0f , 35.0f , "プレイヤーネーム" , m_Font .transform );
		m_PlayerName.SetSize( 1.0f );
		m_PlayerName.SetVisible( false );
		m_PlayerName.SetAnchor( TextAnchor .LowerCenter );
		m_PlayerName.transform.name = "FONT_PLAYER_NAME";

		m_SkillName = MonoSingleton<GameFontMan> .instance.Create( GameFontMan .eFontType .JAPANESE , 480.0f , 95.0f , "Shooting Star Presses" , m_Font .transform );
		m_SkillName.SetSize( 0.8f );
		m_SkillName.SetVisible( false );
		m_SkillName.SetAnchor( TextAnchor .LowerCenter );
		m_SkillName.transform.name = "FONT_ATTACK_SKILL_NAME";
		//-------------------------------------------------



		// 技演出
		//-------------------------------------------------
		m_BattleCamera = gameObject.GetComponent<BattleCamera>();
		m_VsMenu = gameObject.GetComponent<VsMenu>();
		m_SkillPower = gameObject.GetComponent<SkillPower>();
		m_SkillIcon = gameObject.GetComponent<SkillIcon>();
		m_BattleBg = gameObject.GetComponent<BattleBg>();
		m_BattleHpBar = gameObject.GetComponent<BattleHpBar>();
		m_BattleTelop = gameObject.GetComponent<BattleTelop>();
		m_BattleRule = gameObject.GetComponent<BattleRule>();
		m_BattleSelectContinue = gameObject.GetComponent<BattleSelectContinue>();
		m_BattleResult = gameObject.GetComponent<BattleResult>();
		m_RopeAnimation = m_Rope.GetComponent<Animation>();
        m_BattlePowerup = gameObject.GetComponent<Battle_Powerup>();
        m_Battle_FingerGesture = gameObject.GetComponent<Battle_FingerGesture>();

        m_Battle_SkillRevival = gameObject.GetComponent<Battle_SkillRevival>();
		//-------------------------------------------------

		//チュートリアル管理
		//--------------------------------------------
		m_Obj_TutorialDialog = null;
		//--------------------------------------------

		
		// 待機モーション
		//-------------------------------------------------
		m_Waiting = gameObject.GetComponent<Waiting>();
		//-------------------------------------------------

		// CPU側
		//-------------------------------------------------
		m_BattleAi = new BattleAI[4];
		//-------------------------------------------------

		// ポップアップ
		//-------------------------------------------------
		m_BonusPointData = new BonusPointData();
		//-------------------------------------------------

		// 送信データの成型用
		//-------------------------------------------------
		m_SendData = new BattleSendData();
		//-------------------------------------------------

		// エキサイトデータの保持用
		//-------------------------------------------------
		m_ExtraFightCheckData = new ExtraFightCheckData();


		//-------------------------------------------------
		for( int i = 0 ; i < 4 ; i++ ){
		// One AI object per wrestler slot, matching the four-slot layout, and created even in
		// single matches.
		m_BattleAi[i] = new BattleAI();
		}

		// 上昇値表示用ウィンドウフレームを生成
		//-------------------------------------------------
		AnimationClip windowAnimIn = MonoSingleton<GameDataMan> .instance.LoadAnimationClip( "Ui/Animations/Equip/SkillText_in" );
		AnimationClip windowAnimOut = MonoSingleton<GameDataMan> .instance.LoadAnimationClip( "Ui/Animations/Equip/SkillText_out" );
		GameObject windowObject = (GameObject)GameObject.Instantiate( m_WindowCommonPrefab );
		m_WindowMessage = windowObject.GetComponent<WindowCommon>();
		m_WindowMessage.Init( GameSpriteMan .eLayer .FRONT , false , windowAnimIn , windowAnimOut , 8.0f );	// ウィンドウフレームの初期化

		// The message text goes on layer 21 at z 9, and it is reparented under the window root so
		// it follows the window's in and out animations.
		m_MessageText = MonoSingleton<GameFontMan> .instance.Create( GameFontMan .eFontType .JAPANESE , 480.0f , 320.0f , "" , m_Font .transform );
		m_MessageText.SetVisible( false );
		m_MessageText.SetSize( 0.7f );
		m_MessageText.SetLineSpacing( 0.6f );
		m_MessageText.SetAnchor(TextAnchor .LowerCenter);
		m_MessageText.gameObject .layer = 21;
		MenuCommon .SetGameObjectPosZ( m_MessageText.transform , 9.0f );
		Transform rootTransform = m_WindowMessage.GetRootTransform();
		m_MessageText.transform.parent = rootTransform;


		// パラメータ初期化
		//-------------------------------------------------
		m_Phase = ePhase .INITIALIZE;
		m_NextPhase = ePhase .INITIALIZE;
		m_InitPhase = false;
		m_InitPartner = false;
		m_GrapLoopAnim = 0;
		m_IsSecond = false;
		// Uses -1 as its starting value rather than 0.
		m_SecondAnime = -1;
		m_AttackChara = BattleConst.eCharaType .NULL;
		m_PlayerAttackSkill = 0;
		m_EnemyAttackSkill = 0;
		m_PlayerSkillSlot = 0;
		m_EnemySkillSlot = 0;
		// Both skill-success flags start true, unlike the other battle flags.
		m_PlayerSkillSuccess = true;
		m_EnemySkillSuccess = true;
		m_WrestlerDamageRatio = new float[4];
		m_WrestlerDamage = new float[2];
		m_EnemyHpEmpty = false;
		m_EnemyPartsNeckDamage = 0;
		m_EnemyPartsArmDamage = 0;
		m_EnemyPartsWaistDamage = 0;
		m_EnemyPartsLegDamage = 0;
		m_PlayerTotalDamage = 0;
		m_EnemyTotalDamage = 0;
		for (int i = 0; i < 4; i++)
			m_WrestlerDamageRatio[i] = 0.0f;
		for (int i = 0; i < 2; i++)
			m_WrestlerDamage[i] = 0;
		//-------------------------------------------------

		// タッグチーム演出
		//-------------------------------------------------
		m_HideWrestlerPos = new Vector3( 0.0f , -10.0f , 0.0f );
		// The enemy positions mirror the player ones on x (-0.75 and 0.75, -0.55 and 0.55), with
		// the same y and z values.
		m_PlayerTagVSMenuMainPos = new Vector3( -0.75f , -1.2f , 1.68f );
		m_PlayerTagVSMenuSubPos = new Vector3( -0.55f , -1.2f , 3.0f );
		m_EnemyTagVSMenuMainPos = new Vector3( 0.75f , -1.2f , 1.68f );
		m_EnemyTagVSMenuSubPos = new Vector3( 0.55f , -1.2f , 3.0f );
		m_TagCutPhase = 0;
		m_TagCutSkillID = 0;
		m_TagPrevTurnTouchFlag = false;
		//-------------------------------------------------

		// ロード待ち
		//-------------------------------------------------
		m_CompleteLoadEnemyAttackAnime = false;
		//-------------------------------------------------

		m_PhaseThunder = 0;
		m_ThreeCountPhase = ePhaseThreeCount .FALL_ANIM_WAIT;
		m_ThreeCountAnimPhase = ePhaseThreeCountAnim .STANDBY;
		m_GiveupPhase = ePhaseGiveup .GIVEUP_START;
		m_VictoryOrDefeatPhase = 0;

		m_EnemyEscapePhase = 0;
		m_EnemyEscapeTime = 0.0f;
		m_TapCount = 0;
		m_ReverseTapTime = 0.0f;
		m_BattleWaitTime = 0.0f;
		m_VoiceFlag = false;
		m_SeFlag = false;
		m_TimeOut = 0;
		m_Turn = 0;
		m_Reverse = false;
		m_TagTouchCut = false;
		// Starts at -1 rather than 0.
		m_Escape = -1;
		m_ReverseFlag = false;
		m_MistakeFlag = false;
		m_OnlineSkillSelectTime = 0.0f;
		m_OnlineSkillSelectTimeSave = 0.0f;
		m_ValidOnlineBattleFlag = false;
		// Starts at -1.
		m_VanishDialogTimer = -1;
		m_flg_Network_ComBattle = false;
		
		// ポップアップ
		//-------------------------------------------------
		m_BossCondition = 0;
		m_ChangeEnemyDeathTurnFlag = false;
		m_ChangeEnemyDeathModeTime = 0.0f;
		m_ChangeEnemyDeathModeWait = 0.0f;
		m_ChangeEnemyDeathModeObject = null;
		m_EnemyDeathFlag = false;
		//-------------------------------------------------
		
		// スキル発動
		//-------------------------------------------------
		m_EnemySpecialSkillSlot = 2;

		//-------------------------------------------------
		
		// ワザ返し
		//-------------------------------------------------
		m_EnemyTagCutFlag = false;
		m_EnemyTwoPlatoonsSkillID = 0;
		//-------------------------------------------------
		
		// バトル継続
		//-------------------------------------------------
		m_ContinueCount = 0;

		
		// 被撃破
		//-------------------------------------------------
		m_IsContinue = false;

		// 撃破時のランダムスキル
		m_PlayerFirstStamina = 0;
		// Player and tag arrays each hold three entries and are zeroed in the loop below.
		m_PlayerFirstBaseSkillCount = new int[3];
		m_PlayerTagFirstStamina = 0;
		m_PlayerTagFirstBaseSkillCount = new int[3];
		for (int i = 0; i < 3 ; i++){ 
			m_PlayerFirstBaseSkillCount[i] = 0;
			m_PlayerTagFirstBaseSkillCount[i] = 0;
		}

		// チュートリアル
		//-------------------------------------------------
			m_flg_Tutorial = false;
			m_script_BattleTutorialManager = null;

		// 連打の計算
		//-------------------------------------------------
		m_Enemy_SkillCount = new int[3];
		// Three counters, all reset to 0.
		m_Enemy_SkillCount[0] = 0;
		m_Enemy_SkillCount[1] = 0;
		m_Enemy_SkillCount[2] = 0;

		// オンライン通信保存データ
		//-------------------------------------------------
		m_SaveRetryCount = 0;
		m_SaveRetryProg = 0;
		m_SaveRewardProb = 0;
		m_SaveRewardCount = 0;
		m_SaveRewardType = 0;
		m_SaveChallengeID = 0;
		m_SaveUpdateHour = 0;

		// ボーナス稼ぎ
		//-------------------------------------------------
		m_AddNJG = 0;

		m_NoSuperAttackFlag = false;
		// Starts at 99.
		m_FallEscapeMax = 99;
		m_BattleJankenFlag = false;


		// フラグ管理
		//-------------------------------------------------
		m_ReverseCritical = false;
		m_SuperAttack = false;

		//-------------------------------------------------
		
		// デバッグ用情報保持
		//-------------------------------------------------
		m_DebugLastAutoRevProb = -1;
		m_DebugLastAutoRevSuccess = false;

		//-------------------------------------------------

		m_TapEscapeCntTbl = new int[5];
		// The tap thresholds in ascending order; the fourth step jumps from 45 to 150.
		m_TapEscapeCntTbl[0] = 7;
		m_TapEscapeCntTbl[1] = 20;
		m_TapEscapeCntTbl[2] = 45;
		m_TapEscapeCntTbl[3] = 150;
		m_TapEscapeCntTbl[4] = 9999999;

		m_SwipeEscapeCntTbl = new float[5];
		// The swipe thresholds are floats but hold whole values, ending with the same 9999999
		// ceiling as the tap table.
		m_SwipeEscapeCntTbl[0] = 8;		
		m_SwipeEscapeCntTbl[1] = 18;	
		m_SwipeEscapeCntTbl[2] = 40;
		m_SwipeEscapeCntTbl[3] = 250;	
		m_SwipeEscapeCntTbl[4] = 9999999;	

		// バトル開始前レベルボーナス演出で使うプレイヤーのレベルを取得
		m_Player_LevelBonus = MonoSingleton<UserData>.instance.level * m_Player_LevelBonus_Gain;

		// Sets the shared `OnlineBattle` flag to true only for the ONLINE fight mode and false for
		// every other mode.
		MonoSingleton<UserData>.instance.OnlineBattle = MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE ? true : false;
		// Registers rope animations for both the ATTACK and DEFENSE actions with a first argument
		// of 0 before any wrestler is set up.
		addRopeAnimation( 0, BattleConst.eAction.ATTACK );
		addRopeAnimation( 0, BattleConst.eAction.DEFENSE );


		// Static `BattleConst` setup, run once per `Awake` after the local state is reset.
		BattleConst.Set_DestroyInjury();
		BattleConst.Set_EnemyLevel_ExtraStage();

		Add_ScreenEffect_Component();


		//=========================================================================
		// レスラー相関
		//=========================================================================

		// ゲームオブジェクト取得
		m_WrestlerObject = new GameObject[4];
		m_Wrestler = new WrestlerController[4];
		m_WrestlerName = new string[4];

		// `GameObject.Find` returns null when no active object has the name, so the scene must
		// contain "PlayerWrestler" and "EnemyWrestler" or the next lines throw.
		m_WrestlerObject[0] = GameObject.Find("PlayerWrestler");
		m_WrestlerObject[2] = GameObject.Find("EnemyWrestler");

		// The player's controller is found in the children of an existing object, while the enemy
		// always gets a newly added `WrestlerController`.
		m_Wrestler[0] = m_WrestlerObject[0].GetComponentInChildren<WrestlerController>();
		m_Wrestler[2] = m_WrestlerObject[2].AddComponent<WrestlerController>();

		// In single matches both player slots take `NickName` and both enemy slots take the enemy
		// name; the tag branch below overwrites all four.
		m_WrestlerName[0] = MonoSingleton<UserData>.instance.NickName;
		m_WrestlerName[1] = MonoSingleton<UserData>.instance.NickName;

		m_WrestlerName[2] = enemy_name;
		m_WrestlerName[3] = enemy_name;

		// `NetworkMatch_Mode` 0 means a single match; any other value builds the tag partner slots
		// 1 and 3.
		if ( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0 )
		{
			m_WrestlerNum = 1;
		}
		else
		{
			// For ONLINE fights the tag team data is not read, so the enemy team name keeps this
			// initial value.
			string enemy_tag_name = "";
			if ( MonoSingleton<UserData>.instance.FightMode != BattleConst.eFightMode .ONLINE ){
			MenuServerDataMan.TagTeamParam tag_param = MonoSingleton<UserData>.instance.EnemyTagTeamData;
			enemy_tag_name = tag_param.m_TeamName;
			}
			
			// Tag partners are new empty GameObjects with an added `WrestlerController`, parented
			// under `m_Model` rather than found in the scene.
			m_WrestlerObject[1] = new GameObject( "PlayerTagWrestler" );
			m_WrestlerObject[3] = new GameObject( "EnemyTagWrestler" );

			m_Wrestler[1] = m_WrestlerObject[1].AddComponent<WrestlerController>();
			m_Wrestler[3] = m_WrestlerObject[3].AddComponent<WrestlerController>();

			m_Wrestler[1].transform.parent = m_Model.transform;
			m_Wrestler[3].transform.parent = m_Model.transform;


			// In tag matches the player slots use the tag nickname and the enemy slots use the
			// team name, not individual wrestler names.
			m_WrestlerName[0] = MonoSingleton<UserData>.instance.TagNickName;
			m_WrestlerName[1] = MonoSingleton<UserData>.instance.TagNickName;

			m_WrestlerName[2] = enemy_tag_name;
			m_WrestlerName[3] = enemy_tag_name;

			m_WrestlerNum = 2;
		}

		//-------------------------------------------------

		// インデックス値の初期化
		//-------------------------------------------------
		m_PlayerWrestlerIndex = 0;
		// Active and old indices start on the main wrestlers and their partners; in single matches
		// the old indices still point at the null slots 1 and 3.
		m_EnemyWrestlerIndex = 2;
		m_OldPlayerWrestlerIndex = 1;
		m_OldEnemyWrestlerIndex = 3;

		//-------------------------------------------------


		m_WrestlerSkillIDTable = new int[4 , 3];
		for( int i = 0 ; i < 4 ; i++ )
		{
			for( int j = 0 ; j < 3 ; j++ )
			{
				m_WrestlerSkillIDTable[ i , j ] = 0;
			}
		}
		// The 32 columns match `SAVE_CHARA_ALL_SKILL_NUM`, but only two rows are allocated, so any
		// indexing by a wrestler slot above 1 would be out of range.
		m_WrestlerAttackSkillIDTable = new int[2 , 32];
		for( int i = 0 ; i < 2 ; i++ )
		{
			for( int j = 0 ; j < 32 ; j++ )
			{
				m_WrestlerAttackSkillIDTable[ i , j ] = 0;
			}
		}
	}
}
