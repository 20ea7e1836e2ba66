/*
 * Shows a skill revival icon effect for the player side and the enemy side, each made of three
 * copies of the same nine-layer sprite icon. Awake builds all the sprites hidden and attaches one
 * animation clip to each layer. StartAnimation or StartAnimation_Enemy shows and positions a
 * side's icons and starts a scale pulse at a large size. Update then shrinks that pulse every
 * frame down to a resting size and hides the side once two seconds have passed. is_Active reports
 * whether either side is still running.
 */
using UnityEngine;

public class Battle_SkillRevival : MonoBehaviour {

	/// <summary>
	/// Names the nine layers of one icon; MAX (9) is the loop bound everywhere and must equal the
	/// hardcoded second dimension of both sprite arrays.
	/// </summary>
	enum eSprite {
		SKILL_REVIVAL_0,
		SKILL_REVIVAL_1,
		SKILL_REVIVAL_2,
		SKILL_REVIVAL_3,
		SKILL_REVIVAL_4,
		SKILL_REVIVAL_5,
		SKILL_REVIVAL_6,
		SKILL_REVIVAL_7,
		SKILL_REVIVAL_8,
		MAX,
	}

	[SerializeField]
	private GameObject			m_Gui;
	[SerializeField]
	private TextAsset			m_GuiSpriteLayout;
	[SerializeField]
	private AnimationClip[]		m_UiAnim;

	// Sprite Members
	private GameSpriteMan.SpriteInit[]	m_SpriteInit;
	/// <summary>
	/// Indexed [copy, layer]: three player icon copies, each built from the same nine layout
	/// entries, so every copy looks alike.
	/// </summary>
	private GameSprite2D[,]				m_Sprite;
	/// <summary>
	/// Separate sprites from m_Sprite, so the player and enemy effects can run at the same time
	/// without touching each other.
	/// </summary>
	private GameSprite2D[,]				m_SpriteEnemy;

	/// <summary>
	/// m_flg_active gates AnimationObserve, m_time counts seconds since the start, and m_scale is
	/// the current pulse size; the three enemy fields below work the same way.
	/// </summary>
	private bool		m_flg_active;
	private float		m_time;
	private float		m_scale;
	
	private bool		m_flg_active_enemy;
	private float		m_time_enemy;
	private float		m_scale_enemy;
	
	private const float	PLAYER_SKILL_ICON_SCALE = 0.75f;
	private const float ENEMY_SKILL_ICON_SCALE = 0.5f;
	
	
	void Awake () {
		gameObject.AddComponent<GlobalScriptManLoader>();
		
		// Create SpriteInit Array
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_GuiSpriteLayout, -1 );

		// The layout asset must yield at least nine SpriteInit entries and m_UiAnim must hold at
		// least nine clips, or the indexing below goes out of range.
		m_Sprite = new GameSprite2D[3,9];
		for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_Sprite[loop_fr,loop_Count] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[loop_Count], GameSpriteMan.eOriginMode.CENTER,m_Gui.transform);
				m_Sprite[loop_fr,loop_Count].SetLayer(GameSpriteMan.eLayer.FRONT);
				m_Sprite[loop_fr,loop_Count].SetVisible(false);
			}
			
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++) {
				m_Sprite[loop_fr,loop_Count].AddAnimation(0, m_UiAnim[loop_Count], "ANIM_SKILL_REVIVAL_" + loop_Count);
			}
		}
		
		m_SpriteEnemy = new GameSprite2D[3,9];
		for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_SpriteEnemy[loop_fr,loop_Count] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[loop_Count], GameSpriteMan.eOriginMode.CENTER,m_Gui.transform);
				m_SpriteEnemy[loop_fr,loop_Count].SetLayer(GameSpriteMan.eLayer.FRONT);
				m_SpriteEnemy[loop_fr,loop_Count].SetVisible(false);
			}
			
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_SpriteEnemy[loop_fr,loop_Count].AddAnimation(0, m_UiAnim[loop_Count], "ANIM_SKILL_REVIVAL_" + loop_Count);
			}
		}

		m_flg_active = false;
		m_time = 0;
		
		m_flg_active_enemy = false;
		m_time_enemy = 0;
	}

	void Start(){
	
	}
	
	public void StartAnimation(){
		// Set Pos
		float pos_x = 86;
		float pos_y = 548;
		float scale = PLAYER_SKILL_ICON_SCALE;
		// Each copy sits 160 units right of the previous one, giving x = 86, 246 and 406 at y =
		// 548.
		for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_Sprite[loop_fr,loop_Count].SetVisible(true);
				m_Sprite[loop_fr,loop_Count].AnimPlay(0);
				m_Sprite[loop_fr,loop_Count].SetPosOffset(pos_x, pos_y);
				m_Sprite[loop_fr,loop_Count].SetScale(scale, scale);// 拡大させろ
			}
			pos_x += 160;
		}
		
		m_flg_active = true;
		m_time = 0;
		
		// Replaces the scale set in the loop above, so the icons first appear at 3.75 and shrink
		// from there in AnimationObserve.
		m_scale = 3.75f;
		for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_Sprite[loop_fr,loop_Count].SetScale(m_scale,m_scale);	// 拡大させろ
			}
		}
		
		// スキル発動SE
		MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_011 );
	}
	
	public void StartAnimation_Enemy( bool death = false ){
		// Set Pos
		float pos_x = 681;
		float pos_y = 126;
		// A NetworkMatch_Mode of 1 moves the enemy icons from y = 126 to y = 166.
		if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 ){
			pos_y += 40;
		}
		float scale = ENEMY_SKILL_ICON_SCALE;
		// With death set, only copy 2 is shown, but pos_x still advances on every pass, so it
		// lands at 681 + 2 × 106.5 = 894; copies 0 and 1 keep whatever state they had.
		if( death ){
			for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
				if( loop_fr == 2 ){
				for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
				{
					m_SpriteEnemy[loop_fr,loop_Count].SetVisible(true);
					m_SpriteEnemy[loop_fr,loop_Count].AnimPlay(0);
					m_SpriteEnemy[loop_fr,loop_Count].SetPosOffset(pos_x, pos_y);
					m_SpriteEnemy[loop_fr,loop_Count].SetScale(scale, scale);// 拡大させろ
				}
				}
				pos_x += 106.5f;
			}
		}
		else{
		// Without death, all three copies show at x = 681, 787.5 and 894.
		for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_SpriteEnemy[loop_fr,loop_Count].SetVisible(true);
				m_SpriteEnemy[loop_fr,loop_Count].AnimPlay(0);
				m_SpriteEnemy[loop_fr,loop_Count].SetPosOffset(pos_x, pos_y);
				m_SpriteEnemy[loop_fr,loop_Count].SetScale(scale, scale);// 拡大させろ
			}
			pos_x += 106.5f;
		}
		}
		
		m_flg_active_enemy = true;
		m_time_enemy = 0;
		
		m_scale_enemy = 2.5f;
		for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_SpriteEnemy[loop_fr,loop_Count].SetScale(m_scale_enemy,m_scale_enemy);	// 拡大させろ
			}
		}

		// Plays the sound only when the player effect is not already running, so two overlapping
		// starts produce one sound.
		if( !m_flg_active ){
			// スキル発動SE
			MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_011 );
		}
	}
	
	private void AnimationObserve(){
		if( m_flg_active == false ){
			return;
		}
		
		// The decay is applied per frame and ignores deltaTime: 3.75 → 2.44 → 1.58 → 1.03 → 0.67,
		// which is clamped to 0.75, so the icon reaches its resting size on the fourth update.
		m_scale *= 0.65f;	// 段々、拡大具合を少なくしていこう
		if( m_scale < PLAYER_SKILL_ICON_SCALE ){
			m_scale = PLAYER_SKILL_ICON_SCALE;
		}
		for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_Sprite[loop_fr,loop_Count].SetScale(m_scale,m_scale);	// 拡大させろ
			}
		}
		
		// The two-second timeout runs separately from the scale pulse and hides every layer of
		// every copy, whatever size it has reached.
		m_time += Time.deltaTime;
		if( m_time < 2.0f ){
			return;
		}
		
		for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_Sprite[loop_fr,loop_Count].SetVisible(false);
				m_Sprite[loop_fr,loop_Count].AnimStop(0);
			}
		}
		
		m_flg_active = false;
	}
	
	private void AnimationObserve_Enemy(){
		if( m_flg_active_enemy == false ){
			return;
		}
		
		// Enemy pulse: 2.5 → 1.63 → 1.06 → 0.69 → 0.45, which is clamped to 0.5 on the fifth
		// update; every copy is rescaled, including ones left hidden in the death case.
		m_scale_enemy *= 0.65f;	// 段々、拡大具合を少なくしていこう
		if( m_scale_enemy < ENEMY_SKILL_ICON_SCALE ){
			m_scale_enemy = ENEMY_SKILL_ICON_SCALE;
		}
		for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_SpriteEnemy[loop_fr,loop_Count].SetScale(m_scale_enemy,m_scale_enemy);	// 拡大させろ
			}
		}
		
		m_time_enemy += Time.deltaTime;
		if( m_time_enemy < 2.0f ){
			return;
		}
		
		for( int loop_fr = 0 ; loop_fr < 3 ; loop_fr++ ){
			for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
			{
				m_SpriteEnemy[loop_fr,loop_Count].SetVisible(false);
				m_SpriteEnemy[loop_fr,loop_Count].AnimStop(0);
			}
		}
		
		m_flg_active_enemy = false;
	}
	
	/// <summary>
	/// Stays true while either side's effect is running.
	/// </summary>
	public bool is_Active(){
		if( m_flg_active == true || m_flg_active_enemy == true )
			return true;
		
		return false;
	}
	// Update is called once per frame
	void Update () {
		// The two sides are checked independently each frame, so one side finishing does not
		// affect the other.
		AnimationObserve();
		AnimationObserve_Enemy();
	}
}
