/*
 * Shows tap and flick gesture prompts on a 2D GUI layer, then a kick-out or escape result effect.
 * Awake builds one hidden sprite for each eSprite entry from a sprite layout and attaches effect
 * clips to some of them. StartAnimation_Tap and StartAnimation_Flick show their prompt sprites and
 * set a flag; while the flag is set, Update steps the finger icon's UV through frames taken from
 * later layout entries. FinishAnimation hides every prompt and clears both flags.
 * FinishAnimation_Start plays a sound and shows KICK_OUT or ESCAPE, and UpdateAnimation_Success
 * hides them again after 1.5 seconds.
 */
using UnityEngine;


public class Battle_FingerGesture : MonoBehaviour {

	/// <summary>
	/// Indexes m_Sprite, and also the first layout entries used to create each sprite; MAX is the
	/// sprite count.
	/// </summary>
	enum eSprite : int{
		TAP_ICON,
		ESCAPE,			//全ての方向制覇ならち文字のかたまりでも表示する感じ
		FLICK_MOJI_01,
		FLICK_MOJI_02,
		FLICK_ICON,
		KICK_OUT,
		FLASH_01,
		FLASH_02,
		HIT_MOJI_01,
		HIT_MOJI_02,
		MAX,
	};

	/// <summary>
	/// Layout entries used only as UV frames for the finger icons; tap frame k is entry TAP_ICON_01
	/// + k, which is 10 + k.
	/// </summary>
	enum eTexture : int{
		DUMMY = 9,
		TAP_ICON_01,
		TAP_ICON_02,
		TAP_ICON_03,
		TAP_ICON_04,
		ESCAPE,
		FLICK_MOJI_01,
		FLICK_MOJI_02,
		FLICK_ICON_01,
		FLICK_ICON_02,
		FLICK_ICON_03,
		FLICK_ICON_04,
		FLICK_ICON_05,
		FLICK_ICON_06,
		FLICK_ICON_07,
		FLICK_ICON_08,
		KICK_OUT,
		FLASH_01,
		FLASH_02,
		HIT_MOJI_01,
		HIT_MOJI_02,
		MAX,
	};

	/// <summary>
	/// Indexes m_EffectAnim, so the clip order in the inspector array must match this enum.
	/// </summary>
	enum eAnimClip : int{
		ESCAPE_01,
		ESCAPE_02,
		ESCAPE_FLASH,
		FLICK_FLASH_01,
		FLICK_FLASH_02,
		FLICK_MOJI_02,
		HIT_MOJI_02,
		KICK_OUT,
		KICK_OUT_FLASH,
	};

	[SerializeField] private GameObject m_Gui;		 //2d表示のレイヤー
	[SerializeField] private TextAsset m_GuiSpriteLayout;
	[SerializeField] private AnimationClip[] m_EffectAnim;

	/// <summary>
	/// The parsed layout serves twice: entries 0 to 9 create the sprites, and later entries supply
	/// the UV frames.
	/// </summary>
	GameSpriteMan.SpriteInit[] m_SpriteInit;
	GameSprite2D[] m_Sprite;

	private float m_time;
	

	void Awake () {
		gameObject.AddComponent<GlobalScriptManLoader>();

		//２Ｄ生成
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteLayout);
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];

		for(int i = 0;i < (int)eSprite.MAX;i++){
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i],GameSpriteMan.eOriginMode.CENTER,m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			m_Sprite[i].SetVisible(false);
		}

		//アニメーション登録
		m_Sprite[(int)eSprite.FLICK_MOJI_02].AddAnimation(0,m_EffectAnim[(int)eAnimClip.FLICK_MOJI_02 ],"FLICK_MOJI_02");
		// Every clip goes into slot 0, which is the slot the AnimPlay(0) and AnimStop(0) calls
		// below address; sprites without a registered clip are only shown and hidden.
		m_Sprite[(int)eSprite.HIT_MOJI_02  ].AddAnimation(0,m_EffectAnim[(int)eAnimClip.HIT_MOJI_02   ],"HIT_MOJI_02");
		m_Sprite[(int)eSprite.KICK_OUT     ].AddAnimation(0,m_EffectAnim[(int)eAnimClip.KICK_OUT      ],"KICK_OUT");
		m_Sprite[(int)eSprite.ESCAPE       ].AddAnimation(0,m_EffectAnim[(int)eAnimClip.ESCAPE_01     ],"ESCAPE_01");
		m_Sprite[(int)eSprite.FLASH_01     ].AddAnimation(0,m_EffectAnim[(int)eAnimClip.FLICK_FLASH_01],"FLASH_01");


		// All flags start off, so Update does nothing until one of the start methods is called.
		flg_Tap_Animation = false;
		flg_Flick_Animation = false;
		flg_Success_Anim = false;

	}

//タップ時アニメーション
	public void StartAnimation_Tap(){
		flg_Tap_Animation = true;
		// Turning the finish flag off halts its timer, and the KICK_OUT and ESCAPE sprites are
		// hidden here.
		flg_Success_Anim = false;		//決果アニメーションがもし動いていたら止める
		m_Sprite[(int)eSprite.ESCAPE].SetVisible(false);
		m_Sprite[(int)eSprite.ESCAPE].AnimStop(0);
		m_Sprite[(int)eSprite.KICK_OUT].SetVisible(false);
		m_Sprite[(int)eSprite.KICK_OUT].AnimStop(0);
		// The frame counters are shared by the tap and flick animations, so every start restarts
		// the finger on its first frame.
		tex_anim_index = 0;
		tex_anim_frame = 0.0f;
		m_Sprite[(int)eSprite.TAP_ICON].SetVisible(true);
		m_Sprite[(int)eSprite.HIT_MOJI_01].SetVisible(true);
		m_Sprite[(int)eSprite.HIT_MOJI_02].SetVisible(true);
		m_Sprite[(int)eSprite.HIT_MOJI_02].AnimPlay(0);
		m_Sprite[(int)eSprite.FLASH_01].SetVisible(true);
		m_Sprite[(int)eSprite.FLASH_01].AnimPlay(0);
	}

//フリック時アニメーション

	public void StartAnimation_Flick(){
		// Works like the tap start but shows the flick sprites; FLASH_01 is not shown here.
		flg_Flick_Animation = true;
		flg_Success_Anim = false;		//決果アニメーションがもし動いていたら止める
		m_Sprite[(int)eSprite.ESCAPE].SetVisible(false);
		m_Sprite[(int)eSprite.ESCAPE].AnimStop(0);
		m_Sprite[(int)eSprite.KICK_OUT].SetVisible(false);
		m_Sprite[(int)eSprite.KICK_OUT].AnimStop(0);
		tex_anim_index = 0;
		tex_anim_frame = 0.0f;
		m_Sprite[(int)eSprite.FLICK_ICON].SetVisible(true);
		m_Sprite[(int)eSprite.FLICK_MOJI_01].SetVisible(true);
		m_Sprite[(int)eSprite.FLICK_MOJI_02].SetVisible(true);
		m_Sprite[(int)eSprite.FLICK_MOJI_02].AnimPlay(0);
	}

	//ひとまずフリック、タップ両方の最終演出を以下の関数で行う
	public void FinishAnimation(bool success){
		// Clears both gesture flags so the finger UVs stop stepping, then hides every prompt
		// sprite and stops its slot 0 clip; it does not touch the result sprites.
		flg_Flick_Animation = false;
		flg_Tap_Animation = false;
		m_Sprite[(int)eSprite.TAP_ICON].SetVisible(false);
		m_Sprite[(int)eSprite.FLICK_ICON].SetVisible(false);
		m_Sprite[(int)eSprite.FLICK_MOJI_01].SetVisible(false);
		m_Sprite[(int)eSprite.FLICK_MOJI_02].SetVisible(false);
		m_Sprite[(int)eSprite.FLICK_MOJI_02].AnimStop(0);
		m_Sprite[(int)eSprite.HIT_MOJI_01].SetVisible(false);
		m_Sprite[(int)eSprite.HIT_MOJI_02].SetVisible(false);
		m_Sprite[(int)eSprite.HIT_MOJI_02].AnimStop(0);
		m_Sprite[(int)eSprite.FLASH_01].SetVisible(false);
		m_Sprite[(int)eSprite.FLASH_01].AnimStop(0);
	}

	/// <summary>
	/// The timer is zeroed before the flag is raised, so UpdateAnimation_Success always counts from
	/// zero; true shows KICK_OUT, false shows ESCAPE.
	/// </summary>
	public void FinishAnimation_Start(bool flg){
		Success_Anim_frame = 0.0f;
		flg_Success_Anim = true;
		MonoSingleton<GameSeMan>.instance.BattleCommonPlay( GameSeMan.eBattleCommonNum.SE_BC_009);
		//決め演出、逃げ演出はここで
		if(flg == true){
			//決め演出
			m_Sprite[(int)eSprite.KICK_OUT].SetVisible(true);
			m_Sprite[(int)eSprite.KICK_OUT].AnimPlay(0);
		}else{
			//逃げ演出
			m_Sprite[(int)eSprite.ESCAPE].SetVisible(true);
			m_Sprite[(int)eSprite.ESCAPE].AnimPlay(0);
		}
	}

	/// <summary>
	/// Seconds elapsed since FinishAnimation_Start; read and reset only by UpdateAnimation_Success.
	/// </summary>
	private float Success_Anim_frame;


	private void UpdateAnimation_Success(){

		if(!flg_Success_Anim)return;			//フラグオフになってるならリターン
		
		Success_Anim_frame += Time.deltaTime;
		
		// At 60 fps the result sprites are hidden on about the 91st update, once the sum passes
		// 1.5.
		if(Success_Anim_frame > 1.5f){
			m_Sprite[(int)eSprite.ESCAPE].SetVisible(false);
			m_Sprite[(int)eSprite.ESCAPE].AnimStop(0);
			m_Sprite[(int)eSprite.KICK_OUT].SetVisible(false);
			m_Sprite[(int)eSprite.KICK_OUT].AnimStop(0);
			flg_Success_Anim = false;
			Success_Anim_frame = 0.0f;
		}

	}



	private bool flg_Tap_Animation;
	private bool flg_Flick_Animation;
	private bool flg_Success_Anim;

	private int tex_anim_index;			//アニメーション用テクスチャの添え字
	private float tex_anim_frame;		//アニメーションのタイミング計算用

	private void UpdateAnimation_Tap(){	

		if(!flg_Tap_Animation) return;			//フラグがオフならスルー
		// The UV is applied before the timer advances, so each update shows the frame chosen by
		// the previous step.
		int index = (int)eTexture.TAP_ICON_01 + tex_anim_index;

		//指のアニメーション
		m_Sprite[(int)eSprite.TAP_ICON].SetUv(m_SpriteInit[index].m_TexUv,m_SpriteInit[index].m_Rot);

		tex_anim_frame += Time.deltaTime;

		//タイマー判定
		if(tex_anim_frame > 0.03f){

			// The timer drops to zero instead of subtracting 0.03, so leftover time is lost; at 60
			// fps (about 0.0167 s per update) the frame advances every second update.
			tex_anim_frame = 0f;
			tex_anim_index++;
			if(tex_anim_index >= 4 ) tex_anim_index = 0;	//0~3まで

		}
	}

	//======================================
	//フリック時アニメーション（指のアニメを始め、数万回動くアニメーション+フラッシュはアニメーションクリップで行う）
	//======================================
	private void UpdateAnimation_Flick(){	

		if(!flg_Flick_Animation)return;				//フラグがオフならリターン
		// Flick uses eight frames, FLICK_ICON_01 to FLICK_ICON_08, so the index wraps at 8 instead
		// of 4.
		int index = (int)eTexture.FLICK_ICON_01 + tex_anim_index;

		//指のアニメーション
		m_Sprite[(int)eSprite.FLICK_ICON].SetUv(m_SpriteInit[index].m_TexUv,m_SpriteInit[index].m_Rot);

		tex_anim_frame += Time.deltaTime;
		//タイマー判定
		if(tex_anim_frame > 0.03f){

			tex_anim_frame = 0f;
			tex_anim_index++;
			if(tex_anim_index >= 8 ) tex_anim_index = 0;	//0~7まで

		}

	}

	//================================================
	// 初期化
	//================================================
	void Start () {
		
	}
	
	/// <summary>
	/// Each animation method returns at once when its flag is off, so calling all three every frame
	/// is cheap.
	/// </summary>
	void Update () {

		//アニメーション関数
		UpdateAnimation_Tap();
		UpdateAnimation_Flick();
		UpdateAnimation_Success();
	}


}
