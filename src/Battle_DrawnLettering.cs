/*
 * Shows the animated move-name lettering. Awake builds a fixed set of 2D sprites from a layout
 * asset, hides them and attaches one animation clip to slot 0 of each. StartAnimation_Type picks
 * one contiguous group of those sprites by TYPE, makes it visible but not rendered, and starts its
 * clips. Update then calls AnimationObserve every frame; it turns rendering on after a short frame
 * countdown, and hides and stops the group once none of its clips is still playing. StopAnimation
 * ends the current group early, and flg_AnimActive, m_Type and Anim_DispDisableCnt are the state
 * these paths share.
 */
using UnityEngine;

public class Battle_DrawnLettering : MonoBehaviour
{
	/// <summary>
	/// Selects a sprite group by fixed index range: MOJI1 uses sprites 0-3 (A01-A04), MOJI2 4-7
	/// (B01-B04), MOJI3 8-14 (C01-C07) and MOJI4 15-23 (the nine D sprites). These ranges are
	/// hard-coded in three methods, so they have to be kept in step with eSprite.
	/// </summary>
	public enum TYPE{
		MOJI1,					//通常技
		MOJI2,					//デスマッチ千切り
        MOJI3,					//必殺技
        MOJI4,					//超必殺技
	};

	/// <summary>
	/// Indexes m_EffectAnim and mirrors eSprite one for one (24 members). The clip array assigned
	/// in the inspector must therefore hold the clips in this order and have at least 24 entries.
	/// </summary>
	private enum eAnimClip
	{
		WAZA_MOJI_ANIM_A01,		//ケンカキック(インディア)
		WAZA_MOJI_ANIM_A02,		//ジョバ・ザ・ハット(マキャリスター)
		WAZA_MOJI_ANIM_A03,		//場外ドロップキック(マキャリスター)
		WAZA_MOJI_ANIM_A04,		//魂の叫び(マキャリスター)
		WAZA_MOJI_ANIM_B01,		//ジグザグチョップ(ハリケーン)
		WAZA_MOJI_ANIM_B02,		//ローリングクラッチ(ハリケーン)
		WAZA_MOJI_ANIM_B03,		//パイルドライバー(ハリケーン)
		WAZA_MOJI_ANIM_B04,		//タイフーンピービー(ハリケーン)
		WAZA_MOJI_ANIM_C01,		//タイフーンさそり固め(2HHH)
		WAZA_MOJI_ANIM_C02,		//グレート・ブリッジング・ジャーマン(2HHH)
		WAZA_MOJI_ANIM_C03,		//テネシースウィング(2HHH)
		WAZA_MOJI_ANIM_C04,		//ストンピング(2HHH)
		WAZA_MOJI_ANIM_C05,		//2打点!DDTからの炎上ジャーマン(2HHH)
		WAZA_MOJI_ANIM_C06,		//再生never-ever-ever(2HHH)
		WAZA_MOJI_ANIM_C07,		//ストンピング❤︎(2HHH)
		WAZA_MOJI_ANIM_D01,		//千切りビンタ
		WAZA_MOJI_ANIM_D01_1,   //千切りビンタ(WHITEアウト)
		WAZA_MOJI_ANIM_D01_2,   //千切りビンタ立ち絵    
		WAZA_MOJI_ANIM_D02,		//毘沙門天の千切り顔どつき
		WAZA_MOJI_ANIM_D02_1,   //毘沙門天の千切り顔どつき(WHITEアウト)
		WAZA_MOJI_ANIM_D02_2,   //毘沙門天の千切り顔どつき(立ち絵)    
		WAZA_MOJI_ANIM_D03,		//千切り鏡餅
		WAZA_MOJI_ANIM_D03_1,   //千切り鏡餅(WHITEアウト)
		WAZA_MOJI_ANIM_D03_2,   //千切り鏡餅　(立ち絵)  
	};

    /// <summary>
    /// Sprite slots in m_Sprite. MAX (24) sets how many sprites Awake creates and how many layout
    /// entries m_SpriteInit must provide. Inserting a member shifts the hard-coded group offsets 4,
    /// 8 and 15 used below.
    /// </summary>
    private enum eSprite
    {
        SPR_WAZA_MOJI_A01,		//ケンカキック(インディア)
        SPR_WAZA_MOJI_A02,		//ジョバ・ザ・ハット(マキャリスター)
        SPR_WAZA_MOJI_A03,		//場外ドロップキック(マキャリスター)
        SPR_WAZA_MOJI_A04,		//魂の叫び(マキャリスター)
        SPR_WAZA_MOJI_B01,		//ジグザグチョップ(ハリケーン)
        SPR_WAZA_MOJI_B02,		//ローリングクラッチ(ハリケーン)
        SPR_WAZA_MOJI_B03,		//パイルドライバー(ハリケーン)
        SPR_WAZA_MOJI_B04,		//タイフーンピービー(ハリケーン)
        SPR_WAZA_MOJI_C01,		//タイフーンさそり固め(2HHH)
        SPR_WAZA_MOJI_C02,		//グレート・ブリッジング・ジャーマン(2HHH)
        SPR_WAZA_MOJI_C03,		//テネシースウィング(2HHH)
        SPR_WAZA_MOJI_C04,		//ストンピング(2HHH)
        SPR_WAZA_MOJI_C05,      //2打点!DDTからの炎上ジャーマン(2HHH)
        SPR_WAZA_MOJI_C06,      //再生never-ever-ever(2HHH)
        SPR_WAZA_MOJI_C07,      //ストンピング❤︎(2HHH)
        SPR_WAZA_MOJI_D01,		//千切りビンタ
        SPR_WAZA_MOJI_D01_1,    //千切りビンタ(WHITEアウト)
        SPR_WAZA_MOJI_D01_2,    //千切りビンタ(立ち絵)
        SPR_WAZA_MOJI_D02,		//毘沙門天の千切り顔どつき
        SPR_WAZA_MOJI_D02_1,    //毘沙門天の千切り顔どつき(WHITEアウト)
        SPR_WAZA_MOJI_D02_2,    //毘沙門天の千切り顔どつき(立ち絵)
        SPR_WAZA_MOJI_D03,		//千切り鏡餅
        SPR_WAZA_MOJI_D03_1,    //千切り鏡餅(WHITEアウト)
        SPR_WAZA_MOJI_D03_2,    //千切り鏡餅(立ち絵)
        MAX
    };

    private enum eTexture
    {
        WAZA_MOJI_A01,		//ケンカキック(インディア)
        WAZA_MOJI_A02,		//ジョバ・ザ・ハット(マキャリスター)
        WAZA_MOJI_A03,		//場外ドロップキック(マキャリスター)
        WAZA_MOJI_A04,		//魂の叫び(マキャリスター)
        WAZA_MOJI_B01,		//ジグザグチョップ(ハリケーン)
        WAZA_MOJI_B02,		//ローリングクラッチ(ハリケーン)
        WAZA_MOJI_B03,		//パイルドライバー(ハリケーン)
        WAZA_MOJI_B04,		//タイフーンピービー(ハリケーン)
        WAZA_MOJI_C01,		//タイフーンさそり固め(2HHH)
        WAZA_MOJI_D01,		//千切りビンタ
        WAZA_MOJI_D02,		//毘沙門天の千切り顔どつき
        WAZA_MOJI_D03,		//千切り鏡餅
    
        MAX
    };

	/// <summary>
	/// Parent transform for every sprite created in Awake.
	/// </summary>
	[SerializeField] private GameObject			m_Gui;
	/// <summary>
	/// Layout data passed to CreateSpriteInitArray; its entries are consumed in eSprite order.
	/// </summary>
	[SerializeField] private TextAsset			m_GuiSpriteLayout;
	[SerializeField] private AnimationClip[]	m_EffectAnim;

    private GameSpriteMan.SpriteInit[]	m_SpriteInit;
	/// <summary>
	/// Indexed by eSprite and filled once in Awake.
	/// </summary>
	private GameSprite2D[]				m_Sprite;
	private float						m_time;				//表示開始からの経過時間

    /// <summary>
    /// True from StartAnimation_Type until StopAnimation runs or AnimationObserve finds the group
    /// finished. Both of those methods return at once while it is false.
    /// </summary>
    private	bool		flg_AnimActive;
    /// <summary>
    /// Group chosen by the last StartAnimation_Type call. StopAnimation and AnimationObserve act
    /// only on this group.
    /// </summary>
    private	TYPE		m_Type;
	/// <summary>
	/// Frames left before the started group gets rendering switched on. Each start sets it to 4,
	/// and AnimationObserve counts it down.
	/// </summary>
	int					Anim_DispDisableCnt;
	
	
    private void Awake()
    {
        gameObject.AddComponent<GlobalScriptManLoader>();

        m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteLayout, -1);
		m_Sprite = new GameSprite2D[( int )eSprite.MAX];
        // Each sprite is created centred under m_Gui on the FRONT layer and hidden until a group
        // is started. m_SpriteInit[i] has to exist for every i below eSprite.MAX.
        for (int i = 0; i < (int)eSprite.MAX; i++)
        {
            m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
            m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
            m_Sprite[i].SetVisible(false);
        }


		// Every sprite gets its clip in animation slot 0, the slot that StartAnimation_Type,
		// StopAnimation and AnimationObserve address. Sprite and clip share the same enum
		// position; for example, SPR_WAZA_MOJI_C03 (10) pairs with WAZA_MOJI_ANIM_C03 (10).
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_A01].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_A01], "FLICK_MOJI_02" );    //ケンカキック(インディア)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_A02].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_A02], "HIT_MOJI_02" );     //ジョバ・ザ・ハット(マキャリスター)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_A03].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_A03], "KICK_OUT" );        //場外ドロップキック(マキャリスター)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_A04].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_A04], "ESCAPE_01" );       //魂の叫び(マキャリスター)
                                                                                      
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_B01].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_B01], "FLICK_MOJI_02" );    //ジグザグチョップ(ハリケーン)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_B02].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_B02], "HIT_MOJI_02" );     //ローリングクラッチ(ハリケーン)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_B03].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_B03], "KICK_OUT" );        //パイルドライバー(ハリケーン)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_B04].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_B04], "ESCAPE_01" );       //タイフーンピービー(ハリケーン)
                                                                                      
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_C01].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_C01], "FLICK_MOJI_02" );    //タイフーンさそり固め(2HHH)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_C02].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_C02], "FLICK_MOJI_02" );    //グレート・ブリッジング・ジャーマン(2HHH)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_C03].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_C03], "FLICK_MOJI_02" );    //テネシースウィング(2HHH)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_C04].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_C04], "FLICK_MOJI_02" );    //ストンピング(2HHH)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_C05].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_C05], "FLICK_MOJI_02" );    //2打点!DDTからの炎上ジャーマン(2HHH)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_C06].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_C06], "FLICK_MOJI_02" );    //再生never-ever-ever(2HHH)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_C07].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_C07], "FLICK_MOJI_02" );    //ストンピング❤︎(2HHH)
                                                                                                                                              
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_D01].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_D01], "FLICK_MOJI_02" );    //千切りビンタ
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_D01_1].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_D01_1], "FLICK_MOJI_02" );  //千切りビンタ(WHITEアウト)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_D01_2].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_D01_2], "FLICK_MOJI_02" );  //千切りビンタ(立ち絵)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_D02].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_D02], "FLICK_MOJI_02" );    //毘沙門天の千切り顔どつき
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_D02_1].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_D02_1], "FLICK_MOJI_02" );  //毘沙門天の千切り顔どつき(WHITEアウト)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_D02_2].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_D02_2], "FLICK_MOJI_02" );  //毘沙門天の千切り顔どつき(立ち絵)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_D03].AddAnimation(0, m_EffectAnim[(int)eAnimClip.WAZA_MOJI_ANIM_D03], "FLICK_MOJI_02");    //千切り鏡餅
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_D03_1].AddAnimation( 0, m_EffectAnim[( int )eAnimClip.WAZA_MOJI_ANIM_D03_1], "FLICK_MOJI_02" );  //千切り鏡餅(WHITEアウト)
		m_Sprite[( int )eSprite.SPR_WAZA_MOJI_D03_2].AddAnimation(0, m_EffectAnim[(int)eAnimClip.WAZA_MOJI_ANIM_D03_2], "FLICK_MOJI_02");  //千切り鏡餅(立ち絵)
    }

	public void StartAnimation_Type(TYPE type)
	{
		// Only the chosen group's sprites change here, and a group started earlier is left as it
		// was. Because m_Type now names the new group, StopAnimation and AnimationObserve no
		// longer reach the old one.
		m_Type	= type;
		flg_AnimActive	= true;

		// A TYPE value outside the four cases touches no sprite, yet the flag and counter are
		// still set. The next AnimationObserve then finds nothing active and clears the flag.
		switch(type)
		{
        case TYPE.MOJI1:
            // Made visible with rendering switched off; AnimationObserve switches rendering on
            // once the countdown ends.
            for( int i = 0; i < 4; i++ )	//各技名文字アニメ
            {
                m_Sprite[i].SetVisible(true);
                m_Sprite[i].SetRender(false);
                m_Sprite[i].AnimPlay(0);
            }
            break;
			
		case TYPE.MOJI2:
            for( int i = 0; i < 4; i++ )	//各技名文字アニメ
            {
                m_Sprite[4+i].SetVisible(true);
                m_Sprite[4+i].SetRender(false);
                m_Sprite[4+i].AnimPlay(0);
            }
            break;

		case TYPE.MOJI3:
            // Seven sprites from offset 8, i.e. indices 8 to 14.
            for( int i = 0; i < 7; i++ )	//各技名文字アニメ
            {
                m_Sprite[8+i].SetVisible(true);
                m_Sprite[8+i].AnimPlay( 0 );
                m_Sprite[8+i].SetRender( false );
            }
			break;
		case TYPE.MOJI4:
			// Nine sprites from offset 15, i.e. indices 15 to 23, the last sprite before MAX.
			for( int i = 0; i < 9; i++ )	//各技名文字アニメ
			{
				m_Sprite[15 + i].SetVisible( true );
				m_Sprite[15 + i].AnimPlay( 0 );
				m_Sprite[15 + i].SetRender( false );
			}
			break;
		}

		// Countdown trace: the 1st to 3rd Update calls leave it at 3, 2 and 1, and the 4th brings
		// it to 0 and turns rendering on. From the 5th Update on, the group's IsAnim state is
		// checked.
		Anim_DispDisableCnt	= 4;
	}
	
	public void StopAnimation()
	{
		// Does nothing when no group is active, so a second call, or a call after the group ended
		// on its own, has no further effect.
		if(!flg_AnimActive)	return;
		
		// Hides and stops only the group in m_Type. Anim_DispDisableCnt is left as is, since the
		// next start resets it.
		switch(m_Type)
		{
        case TYPE.MOJI1:
            for( int i = 0; i < 4; i++ )	//各技名文字アニメ
            {
                m_Sprite[i].SetVisible(false);
                m_Sprite[i].AnimStop(0);
            }
            break;
			
		case TYPE.MOJI2:
            for( int i = 0; i < 4; i++ )	//各技名文字アニメ
            {
                m_Sprite[4+i].SetVisible(false);
                m_Sprite[4+i].AnimStop(0);
            }
            break;

		case TYPE.MOJI3:
            for( int i = 0; i < 7; i++ )	//各技名文字アニメ
            {
				m_Sprite[8 + i].SetVisible(false);
				m_Sprite[8 + i].AnimStop(0);
            }
            break;
		case TYPE.MOJI4:
            for( int i = 0; i < 9; i++ )	//各技名文字アニメ
            {
				m_Sprite[15 + i].SetVisible(false);
				m_Sprite[15 + i].AnimStop(0);
            }
            break;
		}

		flg_AnimActive	= false;
	}

	/// <summary>
	/// Runs once per frame from Update, and the group counts as active while the countdown runs.
	/// After the countdown, the group stays active while any of its sprites still plays slot 0. For
	/// example, in MOJI3 one sprite among 8-14 still animating keeps all seven visible, and only
	/// when all have finished is the group hidden and stopped.
	/// </summary>
	void AnimationObserve()
	{
		if(!flg_AnimActive)	return;
		
		// Stays false unless the countdown is running or some sprite still animates. A false value
		// at the end clears flg_AnimActive.
		bool	Read_AnimActive	= false;
		
		switch(m_Type)
		{
        case TYPE.MOJI1:
            if( Anim_DispDisableCnt > 0 )
            {
                Anim_DispDisableCnt--;
                // Rendering is switched on for the whole group at once, on the frame the counter
                // reaches zero.
                if( Anim_DispDisableCnt == 0 ) {
                    for( int i = 0; i < 4; i++ ) {
                        m_Sprite[i].SetRender( true );
                    }
                }
                Read_AnimActive	= true;
            } else {
                for( int i = 0; i < 4; i++ )	//各技名文字アニメ
                {
                    if(m_Sprite[i].IsAnim(0))
                        Read_AnimActive	= true;
                }

                // All four clips have ended, so the group is hidden and its animations stopped in
                // the same frame the flag is cleared below.
                if(!Read_AnimActive)
                {
                    for( int i = 0; i < 4; i++ )	//各技名文字アニメ
                    {
                        m_Sprite[i].SetVisible(false);
                        m_Sprite[i].AnimStop(0);
                    }
                }

				break;
            }
            break;
			
		case TYPE.MOJI2:
            if( Anim_DispDisableCnt > 0 )
            {
                Anim_DispDisableCnt--;
                if( Anim_DispDisableCnt == 0 ) {
                    for( int i = 0; i < 4; i++ ) {
                        m_Sprite[4 + i].SetRender( true );
                    }
                }
                Read_AnimActive	= true;
            } else {
                for( int i = 0; i < 4; i++ )	//各技名文字アニメ
                {
                    if(m_Sprite[4+i].IsAnim(0))
                        Read_AnimActive	= true;
                }

                if(!Read_AnimActive)
                {
                    for( int i = 0; i < 4; i++ )	//各技名文字アニメ
                    {
                        m_Sprite[4+i].SetVisible(false);
                        m_Sprite[4+i].AnimStop(0);
                    }
                }

				break;
            }
            break;

		case TYPE.MOJI3:
            if( Anim_DispDisableCnt > 0 )
            {
                Anim_DispDisableCnt--;
                if( Anim_DispDisableCnt == 0 ) {
                    for( int i = 0; i < 7; i++ ) {
                        m_Sprite[8 + i].SetRender( true );
                    }
                }
                Read_AnimActive	= true;
            } else {
                for( int i = 0; i < 7; i++ )	//各技名文字アニメ
                {
                    if(m_Sprite[8+i].IsAnim(0))
                        Read_AnimActive	= true;
                }

                if(!Read_AnimActive)
                {
                    for( int i = 0; i < 7; i++ )	//各技名文字アニメ
                    {
                        m_Sprite[8+i].SetVisible(false);
                        m_Sprite[8+i].AnimStop(0);
                    }
                }

				break;
            }
            break;
		case TYPE.MOJI4:
            if( Anim_DispDisableCnt > 0 )
            {
                Anim_DispDisableCnt--;
                if( Anim_DispDisableCnt == 0 ) {
                    for( int i = 0; i < 9; i++ ) {
                        m_Sprite[15 + i].SetRender( true );
                    }
                }
                Read_AnimActive	= true;
            } else {
                for( int i = 0; i < 9; i++ )	//各技名文字アニメ
                {
                    if(m_Sprite[15+i].IsAnim(0))
                        Read_AnimActive	= true;
                }

                if(!Read_AnimActive)
                {
                    for( int i = 0; i < 9; i++ )	//各技名文字アニメ
                    {
                        m_Sprite[15+i].SetVisible(false);
                        m_Sprite[15+i].AnimStop(0);
                    }
                }

				break;
            }
            break;
		}
		
		// Also reached when m_Type matches no case, which ends an active state the switch could
		// not handle.
		if(!Read_AnimActive)
		{
			flg_AnimActive	= false;
		}
	}

	void Start()
	{
		
	}

	void Update()
	{
		// The only per-frame driver of the countdown and end detection. Without it, a started
		// group would never get rendering switched on, nor be hidden when its clips finish.
		AnimationObserve();
	}
}
