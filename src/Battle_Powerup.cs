/*
 * Shows a rising or falling value effect made of an arrow, a two-digit number, a text sprite and
 * stacked icon layers. StartAnimation takes a signed value; a positive value selects the up
 * textures, and zero or a negative value selects the down textures with the magnitude.
 * ResetMatrial then sets the UVs for the text, arrow and digits, shows the ten player sprites and
 * restarts their clips. Each frame, AnimationObserve steps the arrow through four frames and hides
 * everything after two seconds. A second, enemy set of sprites is built the same way and kept
 * hidden; display, position and animation calls below drive only the player set.
 */
using UnityEngine;

/*
 *	タップ成功時、フリック成功時ベース値が上昇する演出
 * 
 * */

public class Battle_Powerup : MonoBehaviour {

	/// <summary>
	/// Argument to SetPosition, which maps each value to an offset for the player sprites.
	/// </summary>
	public enum POS : int{
		CENTER,
		PLAYER,
		ENEMY,
	};

	/// <summary>
	/// Layout entries used as UV frames; each run of ten digit entries is contiguous, so digit d is
	/// NUM_UP_0 + d or NUM_DOWN_0 + d.
	/// </summary>
	private enum eTexture : int {
		DUMMY			= 9,
		ARROW_DOWN_1	= 10,
		ARROW_DOWN_2,
		ARROW_DOWN_3,
		ARROW_DOWN_4,
		ARROW_UP_1,
		ARROW_UP_2,
		ARROW_UP_3,
		ARROW_UP_4,
		NUM_DOWN_0,
		NUM_DOWN_1,
		NUM_DOWN_2,
		NUM_DOWN_3,
		NUM_DOWN_4,
		NUM_DOWN_5,
		NUM_DOWN_6,
		NUM_DOWN_7,
		NUM_DOWN_8,
		NUM_DOWN_9,
		DOWN_FLASH,
		DOWN_ICON_01,
		DOWN_ICON_02,
		DOWN_ICON_03,
		DOWN_ICON_04,
		DOWN_ICON_05,
		DOWN_ICON_06,
		DOWN_MOJI,
		NUM_UP_0,
		NUM_UP_1,
		NUM_UP_2,
		NUM_UP_3,
		NUM_UP_4,
		NUM_UP_5,
		NUM_UP_6,
		NUM_UP_7,
		NUM_UP_8,
		NUM_UP_9,
		UP_FLASH,
		UP_ICON_01,
		UP_ICON_02,
		UP_ICON_03,
		UP_ICON_04,
		UP_ICON_05,
		UP_ICON_06,
		UP_MOJI,
		MAX,
	};

	/// <summary>
	/// One sprite per slot, created from layout entries 0 to 9; ARROW is 0, and UpdateAnimation
	/// relies on that by using m_Sprite_Player[0] directly.
	/// </summary>
	enum eSprite : int{
		ARROW,
		NUM1,
		NUM2,
		MOJI,
		ICON_LAYER_FLASH,
		ICON_LAYER_5,
		ICON_LAYER_4,
		ICON_LAYER_3,
		ICON_LAYER_2,
		ICON_LAYER_1,
		MAX,
	};

	/// <summary>
	/// Indexes m_UiAnim, so the inspector clip order must follow this enum.
	/// </summary>
	enum eAniClip : int{ 
		ARROW_DOWN,
		ARROW_UP,
		ICON_01,
		ICON_02,
		ICON_03,
		ICON_04,
		ICON_05,
		ICON_FLASH,
		MOJI,
		NUMBER_1,
		NUMBER_2,
	};

	[SerializeField] private GameObject m_Gui;		 //2d表示のレイヤー
	[SerializeField] private TextAsset m_GuiSpriteLayout;
	[SerializeField] private AnimationClip[] m_UiAnim;

	GameSpriteMan.SpriteInit[] 	m_SpriteInit;
	GameSprite2D[] 				m_Sprite_Player;
	GameSprite2D[] 				m_Sprite_Enemy;

	/// <summary>
	/// Always non-negative after StartAnimation; it is split into a tens digit and a ones digit.
	/// </summary>
	private int m_value;

	private bool m_flg_active;
	/// <summary>
	/// True only for a positive value; it selects the UP textures and clip slot 1 of the arrow.
	/// </summary>
	private bool m_flg_Mode_Ascensin;
	/// <summary>
	/// Seconds since StartAnimation; AnimationObserve ends the effect once it reaches 2.0.
	/// </summary>
	private float m_time;

	private bool m_flg_active_Player;        //プレイヤー側で実行される
	private bool m_flg_active_Enemy;		 //敵側で実行されるかどうか

	
	void Awake () {
		gameObject.AddComponent<GlobalScriptManLoader>();

		//２Ｄ生成
		//プレイヤー側
		{
			// Both sprite sets are created from this one parsed layout.
			m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteLayout,-1);
			m_Sprite_Player = new GameSprite2D[(int)eSprite.MAX];

			for(int i = 0;i < (int)eSprite.MAX;i++){
				m_Sprite_Player[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i],GameSpriteMan.eOriginMode.CENTER,m_Gui.transform);
				m_Sprite_Player[i].SetLayer(GameSpriteMan.eLayer.FRONT);
				m_Sprite_Player[i].SetVisible(false);
			}
		}
		//敵プレイヤー
		{
			
			// Built exactly like the player set but kept hidden; no materials or clips are set on
			// it below.
			m_Sprite_Enemy = new GameSprite2D[(int)eSprite.MAX];
			
			for(int i = 0;i < (int)eSprite.MAX;i++){
				m_Sprite_Enemy[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i],GameSpriteMan.eOriginMode.CENTER,m_Gui.transform);
				m_Sprite_Enemy[i].SetLayer(GameSpriteMan.eLayer.FRONT);
				m_Sprite_Enemy[i].SetVisible(false);
			}
		}

		//効果をADDに変更
		m_Sprite_Player[(int)eSprite.ICON_LAYER_FLASH].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		// The flash and icon layers of the player set are drawn with the additive alpha material.
		m_Sprite_Player[(int)eSprite.ICON_LAYER_5].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite_Player[(int)eSprite.ICON_LAYER_4].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite_Player[(int)eSprite.ICON_LAYER_3].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite_Player[(int)eSprite.ICON_LAYER_2].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite_Player[(int)eSprite.ICON_LAYER_1].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);

		//アニメーション登録
		m_Sprite_Player[(int)eSprite.ARROW].AddAnimation(0,m_UiAnim[(int)eAniClip.ARROW_DOWN],"ARROW_DOWN");
		// ARROW holds two clips: slot 0 is the down arrow and slot 1 the up arrow, chosen in
		// ResetMatrial by mode.
		m_Sprite_Player[(int)eSprite.ARROW].AddAnimation(1,m_UiAnim[(int)eAniClip.ARROW_UP  ],"ARROW_UP");
		m_Sprite_Player[(int)eSprite.NUM1 ].AddAnimation(0,m_UiAnim[(int)eAniClip.NUMBER_1 ],"NUMBER_1");
		m_Sprite_Player[(int)eSprite.NUM2 ].AddAnimation(0,m_UiAnim[(int)eAniClip.NUMBER_2 ],"NUMBER_2");
		m_Sprite_Player[(int)eSprite.MOJI ].AddAnimation(0,m_UiAnim[(int)eAniClip.MOJI     ],"MOJI");

	
		m_Sprite_Player[(int)eSprite.ICON_LAYER_FLASH].AddAnimation(0,m_UiAnim[(int)eAniClip.ICON_FLASH],"ICON_LAYER_FLASH");
		m_Sprite_Player[(int)eSprite.ICON_LAYER_5    ].AddAnimation(0,m_UiAnim[(int)eAniClip.ICON_05    ],"ICON_LAYER_5");
		m_Sprite_Player[(int)eSprite.ICON_LAYER_4    ].AddAnimation(0,m_UiAnim[(int)eAniClip.ICON_04    ],"ICON_LAYER_4");
		m_Sprite_Player[(int)eSprite.ICON_LAYER_3    ].AddAnimation(0,m_UiAnim[(int)eAniClip.ICON_03    ],"ICON_LAYER_3");
		m_Sprite_Player[(int)eSprite.ICON_LAYER_2    ].AddAnimation(0,m_UiAnim[(int)eAniClip.ICON_02    ],"ICON_LAYER_2");
		m_Sprite_Player[(int)eSprite.ICON_LAYER_1    ].AddAnimation(0,m_UiAnim[(int)eAniClip.ICON_01    ],"ICON_LAYER_1");
		 
		m_flg_active = false;
		m_flg_Mode_Ascensin = false;

		arrow_anim_time = 0.0f;
		arrow_anim_index = 0;
	}

	/// <summary>
	/// Reads m_value and m_flg_Mode_Ascensin, so StartAnimation must set them first; it then sets
	/// textures, shows all ten player sprites and restarts every clip from the start.
	/// </summary>
	private void ResetMatrial(){

		//基本UVのアニメに値を反映させて作る
		GameSprite2D[] sprites = m_Sprite_Player;

		//上下画像を設定する
		int index_moji,index_arrow;

		
		if(m_flg_Mode_Ascensin){
			index_moji = (int)eTexture.UP_MOJI;
			index_arrow = (int)eTexture.ARROW_UP_1;
		}else{
			index_moji = (int)eTexture.DOWN_MOJI;
			index_arrow = (int)eTexture.ARROW_DOWN_1;
		}

		sprites[(int)eSprite.MOJI ].SetUv(m_SpriteInit[index_moji].m_TexUv,m_SpriteInit[index_moji].m_Rot);
		sprites[(int)eSprite.ARROW].SetUv(m_SpriteInit[index_arrow].m_TexUv,m_SpriteInit[index_arrow].m_Rot);

		//数の画像を設定する
		int keta_1 = m_value / 10;
		// For example, 37 in up mode gives tens 3 and ones 7, which become layout entries 39 and
		// 43; digits map only while the value stays between 0 and 99.
		int keta_2 = m_value % 10;

		//上下画像を設定する
		if(m_flg_Mode_Ascensin){
			keta_2 += (int)eTexture.NUM_UP_0;
			keta_1 += (int)eTexture.NUM_UP_0;
		}else{
			keta_2 += (int)eTexture.NUM_DOWN_0;
			keta_1 += (int)eTexture.NUM_DOWN_0;
		}


		sprites[(int)eSprite.NUM2].SetUv(m_SpriteInit[keta_2].m_TexUv,m_SpriteInit[keta_2].m_Rot);
		sprites[(int)eSprite.NUM1].SetUv(m_SpriteInit[keta_1].m_TexUv,m_SpriteInit[keta_1].m_Rot);

		//すべて表示する
		sprites[(int)eSprite.ARROW].SetVisible(true);
		sprites[(int)eSprite.NUM1 ].SetVisible(true);
		sprites[(int)eSprite.NUM2 ].SetVisible(true);
		sprites[(int)eSprite.MOJI ].SetVisible(true);
		sprites[(int)eSprite.ICON_LAYER_FLASH    ].SetVisible(true);
		sprites[(int)eSprite.ICON_LAYER_5        ].SetVisible(true);
		sprites[(int)eSprite.ICON_LAYER_4        ].SetVisible(true);
		sprites[(int)eSprite.ICON_LAYER_3        ].SetVisible(true);
		sprites[(int)eSprite.ICON_LAYER_2        ].SetVisible(true);
		sprites[(int)eSprite.ICON_LAYER_1        ].SetVisible(true);

		//アニメーションはすべて基本位置で起動する
		if(m_flg_Mode_Ascensin){
			// The arrow clip slot follows the mode, matching the order in which the clips were
			// added in Awake.
			sprites[(int)eSprite.ARROW].AnimPlay(1);
		}else{
			sprites[(int)eSprite.ARROW].AnimPlay(0);			
		}
		sprites[(int)eSprite.NUM1 ].AnimPlay(0);
		sprites[(int)eSprite.NUM2 ].AnimPlay(0);
		sprites[(int)eSprite.MOJI ].AnimPlay(0);
		sprites[(int)eSprite.ICON_LAYER_FLASH    ].AnimPlay(0);
		sprites[(int)eSprite.ICON_LAYER_5        ].AnimPlay(0);
		sprites[(int)eSprite.ICON_LAYER_4        ].AnimPlay(0);
		sprites[(int)eSprite.ICON_LAYER_3        ].AnimPlay(0);
		sprites[(int)eSprite.ICON_LAYER_2        ].AnimPlay(0);
		sprites[(int)eSprite.ICON_LAYER_1        ].AnimPlay(0);

		
		//矢印タイミング初期化
		arrow_anim_time = 0.0f;
		// The arrow frame stepping restarts at its first frame, in step with the restarted clips.
		arrow_anim_index = 0;
	}

	//============================================================

	private float arrow_anim_time;		//コマ送りうごかすアニメーションのタイミング
	/// <summary>
	/// Ranges from 0 to 3 and selects one of the four arrow frames for the current mode.
	/// </summary>
	private int arrow_anim_index;		//添え字

	//============================================================

	private void UpdateAnimation(){
		//上下画像を設定する
		int index;
		//Arrowテクスチャをコマ送り
		

		if(m_flg_Mode_Ascensin){
			index = (int)eTexture.ARROW_UP_1 + arrow_anim_index;
		}else{
			index = (int)eTexture.ARROW_DOWN_1 + arrow_anim_index;			
		}

		// Slot 0 is ARROW, so this swaps the arrow's UV while its clip keeps moving it.
		m_Sprite_Player[0].SetUv(m_SpriteInit[index].m_TexUv,m_SpriteInit[index].m_Rot);
		
		arrow_anim_time += Time.deltaTime;
		
		// The timer resets to zero when it passes 0.1 s; at 60 fps that is about every seventh
		// update, so one four-frame cycle takes roughly 28 updates.
		if(arrow_anim_time > 0.1f){
			
			arrow_anim_time = 0.0f;
			
			arrow_anim_index++;
			
			if(arrow_anim_index >= 4 ) arrow_anim_index = 0;
		}
	}


	//経過time観測
	private bool AnimationObserve(){

		// Returns false on every path, and Update ignores the result.
		if(!m_flg_active)return false;
		
		m_time += Time.deltaTime;
		
		//ちょっとの間、表示を続けるためにアニメーションを続ける
		UpdateAnimation();


		// For the first two seconds only the arrow frames change; after that, every player sprite
		// is hidden, its slot 0 clip is stopped and the effect goes inactive.
		if(m_time < 2.0f)return false;

		for(int i = 0;i < (int)eSprite.MAX;i++){
			m_Sprite_Player[i].SetVisible(false);
			m_Sprite_Player[i].AnimStop(0);
		}
		
		m_flg_active = false;

		return false;
	}


	//================================================
	//サーバーから送られてきたパワーアップパラメータ
	//マイナスかプラスで上昇か降下か判断する
	//================================================
	void Update () {

		AnimationObserve();
	}



	/// <summary>
	/// タップ成功時、フリック成功時処理の途中
	/// </summary>
	/// <param name="value">Value.</param>
	public void StartAnimation(int value){

		// A value of 5 gives up mode with 5; -12 gives down mode with 12; 0 gives down mode with
		// 0, shown as "00".
		m_value = value;
		m_flg_Mode_Ascensin = false;		//descention
		if(value > 0){
			//アセンション中
			m_flg_Mode_Ascensin = true;
		}else{
			//ディセンション中
			m_value = value * -1;
		}

		m_flg_active = true;				//アクティブフラグオン
		m_time = 0.0f;						//タイマーリセット
		ResetMatrial();						//テクスチャ定義
	}
	//ポジション位置指定関数
	//値はテストベリ決め
	public void SetPosition(POS pos){
		// CENTER and ENEMY both leave the offset at (0, 0); PLAYER uses (-220, 280). The offset is
		// applied to the player set only.
		float x = 0.0f,y = 0.0f;

		switch(pos){
		case POS.CENTER:
			x=0.0f;y=0.0f;break;
		case POS.PLAYER:
			x=-220.0f;y=280.0f;break;
		case POS.ENEMY:
			break;
		}
		
		m_Sprite_Player[(int)eSprite.ARROW    ].SetPosOffset(x,y);
		m_Sprite_Player[(int)eSprite.NUM1     ].SetPosOffset(x,y);
		m_Sprite_Player[(int)eSprite.NUM2     ].SetPosOffset(x,y);
		m_Sprite_Player[(int)eSprite.MOJI     ].SetPosOffset(x,y);
		m_Sprite_Player[(int)eSprite.ICON_LAYER_FLASH].SetPosOffset(x,y);
		m_Sprite_Player[(int)eSprite.ICON_LAYER_5    ].SetPosOffset(x,y);
		m_Sprite_Player[(int)eSprite.ICON_LAYER_4    ].SetPosOffset(x,y);
		m_Sprite_Player[(int)eSprite.ICON_LAYER_3    ].SetPosOffset(x,y);
		m_Sprite_Player[(int)eSprite.ICON_LAYER_2    ].SetPosOffset(x,y);
		m_Sprite_Player[(int)eSprite.ICON_LAYER_1    ].SetPosOffset(x,y);
	}


	public void SetVisible(bool visible){
		
	}

	
}
