/*
 * Plays a one-shot full-screen thunder and flash effect built from 21 additive-blended sprites,
 * each with its own animation clip. Awake creates all of them hidden. StartAnimation shows them
 * and starts their clips from the first frame. After one second of accumulated frame time, Update
 * hides and stops all of them again.
 */
using UnityEngine;

public class Battle_Special : MonoBehaviour {

	enum eSprite {
		SPECIAL_THUNDER_01,
		SPECIAL_THUNDER_02,
		SPECIAL_THUNDER_03,
		SPECIAL_THUNDER_04,
		SPECIAL_THUNDER_05,
		SPECIAL_THUNDER_11,
		SPECIAL_THUNDER_12,
		SPECIAL_THUNDER_13,
		SPECIAL_THUNDER_14,
		SPECIAL_THUNDER_15,
		SPECIAL_THUNDER_21,
		SPECIAL_THUNDER_22,
		SPECIAL_THUNDER_23,
		SPECIAL_THUNDER_24,
		SPECIAL_THUNDER_25,
		SPECIAL_THUNDER_31,
		SPECIAL_THUNDER_32,
		SPECIAL_THUNDER_33,
		SPECIAL_THUNDER_34,
		SPECIAL_THUNDER_35,
		SPECIAL_FLASH,
		MAX
	}

	[SerializeField]
	private GameObject			m_Gui;
	[SerializeField]
	private TextAsset			m_GuiSpriteLayout;
	[SerializeField]
	private AnimationClip[]		m_EffectAnim;

	private GameSpriteMan.SpriteInit[] m_SpriteInit;
	private GameSprite2D[] m_Sprite;

	private bool		m_flg_active;
	private float		m_time;

	void Awake () {
		gameObject.AddComponent<GlobalScriptManLoader>();
		
		// Create SpriteInit Array
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray( m_GuiSpriteLayout, -1 );
		
		// The layout asset must give at least 21 SpriteInit entries and m_EffectAnim at least 21
		// clips, in eSprite order, because both are indexed by the same counter.
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
		{
			m_Sprite[loop_Count] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[loop_Count], GameSpriteMan.eOriginMode.CENTER,m_Gui.transform);
			m_Sprite[loop_Count].SetLayer(GameSpriteMan.eLayer.FRONT);
			// Additive blending brightens what lies underneath, so overlapping bolts and the flash
			// add up in brightness rather than covering each other.
			m_Sprite[loop_Count].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
			m_Sprite[loop_Count].SetVisible(false);
		}
		
		for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++) {
	    	m_Sprite[loop_Count].AddAnimation(0, m_EffectAnim[loop_Count], "SpriteAnim" + loop_Count);
		}
		
		m_flg_active = false;
		m_time = 0;
	}
	
	/// <summary>
	/// Returns false on every path; the effect's end shows only through the sprites being hidden
	/// and m_flg_active being cleared.
	/// </summary>
	private bool AnimationObserve(){
		if( m_flg_active == false ){
			return false;
		}
		
		m_time += Time.deltaTime;
		// The timer starts at the first Update after StartAnimation; calling StartAnimation again
		// while active resets it, which extends the effect to a full second from that call.
		if( m_time < 1.0f ){
			return false;
		}
		
		for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
		{
			m_Sprite[loop_Count].SetVisible(false);
			m_Sprite[loop_Count].AnimStop(0);
		}
		
		m_flg_active = false;
		
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		AnimationObserve();
	}
	
	public void StartAnimation() {
 	
		m_flg_active = true;
		m_time = 0;
		
		for (int loop_Count = 0; loop_Count < (int)eSprite.MAX; loop_Count++)
		{
			m_Sprite[loop_Count].SetVisible(true);
			m_Sprite[loop_Count].AnimPlay(0);
			
			// この関数を呼ぶことでアニメーションの最初の1コマ目を描画します
			// すぐにアニメを走らせられます
			m_Sprite[loop_Count].AnimSample();
		}
		m_time = 0;
	}
	
	public void SetVisible(bool visible)
	{
		//アニメで表現するようになったので使っていない
	}
}
