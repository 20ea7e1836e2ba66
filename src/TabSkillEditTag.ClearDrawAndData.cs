/*
 * Drives a skill-customization screen. SetDraw methods fill one screen state, either a
 * two-platoons skill's explanation panel or a purchase-confirmation window, and record it in
 * m_Process. ClearDraw methods hide the sprite, button, icon, number and text index ranges that
 * each state uses. Damage helpers send a skill ID to BattleConst.GetDamage or GetTwoPlatoonsDamage
 * with the user's tag values, and the results feed m_EquipPower and m_SelectPower for the power
 * gauge. List builders filter SkillInfo, PerformanceInfo and VoiceInfo entries into exact-length
 * ID arrays and set the matching count fields, while per-frame helpers advance a tab frame counter
 * and a pulsing alpha.
 */
using UnityEngine;
using System.Resources;
using UnityEngine.UI;

public partial class TabSkillEditTag : MonoBehaviour
{
  //画面表示用処理関数

    //: 現在の進行状態から変遷して次の表示状態を表示する --->
    //2体共通解説表示
    private void SetDrawExplainTwoPlatoons( bool changeProcess=false ){
        // The skill shown comes from m_TempSelectItem, so that field must hold the chosen ID
        // before this runs.
        int skillId = m_TempSelectItem;
        SkillInfoData skillData = SkillInfo.instance.GetData( skillId );
        MenuServerDataMan.ShopItemParam shopParam = MenuServerDataMan.GetComponent().GetShopItemSkillData( skillId );
        // A skill with no data counts as not owned, so missing data always takes the "not owned"
        // display and button paths below.
        bool haveFlag = (skillData!=null) ? skillData.HaveFlag : false;
        // This flag is simply the inverse of ownership: price sprites and price texts are shown
        // only for skills the user does not own.
        bool eneableFlag = (haveFlag) ? false : true ;//買える場合のみ表示(振り落とし)


        //お金の計算
        m_EnableBuy = false;
        // m_EnableBuy is reset and then OR'd per currency, so either currency is enough. For
        // example, with a money price of 500 against 300 held and a gold price of 10 against 20
        // held, the result is true through gold. A price of 0 or less skips that currency
        // entirely.
        if( shopParam != null && shopParam.m_Money > 0 ){ m_EnableBuy |= (UserData.instance.GameMoney >= shopParam.m_Money) ? true : false ; }
        if( shopParam != null && shopParam.m_Gold > 0 ){ m_EnableBuy |= (UserData.instance.SpecialMoney >= shopParam.m_Gold) ? true : false ; }

        // Passing -1 for the equipped ID keeps the stored m_EquipPower and recomputes only
        // m_SelectPower and m_AddPower; gauge 2 near the end of this method reads both.
        SetSkillPowerForID( -1, skillId );//攻撃力計算

        //エフェクト(演出時に表示)
        for( int i=33; i<=37; i++ ){
            // Sprites 33–37 are activated here and ClearDrawExplainTwoPlatoons deactivates the
            // same range, so the two ranges must be changed together.
            m_Sprite[ i ].gameObject.SetActive( true );
        }

        //買う
        m_Sprite[ 36 ].SetVisible( eneableFlag );
        m_Sprite[ 37 ].SetVisible( eneableFlag );
        // The shop entry's own m_EnableBuy flag is separate from the funds check above. When it is
        // false, the purchase sprites stay hidden even for an unowned skill.
        if (shopParam != null && !shopParam.m_EnableBuy){ //タイムリミットで買えないスキルだった場合
            m_Sprite[36].SetVisible(false );
            m_Sprite[37].SetVisible(false );
        }

        //スキルアイコン(新しい画像をロード)
        int iconIndex = 35;
        string iconSpriteFile = MenuCommon.GetSkillPhotoTexturePath( skillId );
        // The new texture is cut from the origin at the sprite's initial rect size, so the icon
        // keeps its authored dimensions whatever file is loaded.
        Rect iconSpriteRect = new Rect(0, 0, m_SpriteInit[iconIndex].m_Rect.width, m_SpriteInit[iconIndex].m_Rect.height);
        m_Sprite[iconIndex].ChangeSpriteTexture(iconSpriteFile, iconSpriteRect);

        //窓
        if( changeProcess && m_ProcessPlayAnimeStart ){
            for( int i=33; i<=33; i++ ){
                m_Sprite[ i ].AnimPlay ();
                m_Sprite[ i ].AnimSample ();
            }
        }

        

        //ボタン
        for( int i=29; i<=33; i++ ){
            // Buttons 29–33 are activated together, but button 29 is never passed to SetDisable
            // here, so it keeps whatever enabled state it already had.
            m_Button[ i ].gameObject.SetActive( true );
        }
        // Owned skill: buying is off. Equipping is off when the skill already sits in the current
        // slot m_SelectItem[m_SelectSlot]. Selling is off when data is missing, BaseAddCount is 0
        // or less, or IsSale is false.
        if (haveFlag) {
            m_Button[ 30 ].SetDisable( false ); //回転
            m_Button[ 31 ].SetDisable( true ); //買う
            m_Button[ 32 ].SetDisable( false ); //今の機能ボタン
            m_Button[ 33 ].SetDisable( false ); //売却項目
            if( m_SelectItem[m_SelectSlot] == skillId ) { m_Button[ 32 ].SetDisable( true ); } //今の機能ボタン(機能していない時は反応しない)
            if (skillData == null || skillData.BaseAddCount <= 0 || !skillData.IsSale ) { m_Button[ 33 ].SetDisable(true ); } //売却
        } else  {
            // Unowned skill with a positive price in either currency: buying depends only on the
            // shop entry's m_EnableBuy, not on the funds check stored in this.m_EnableBuy.
            if( shopParam!=null && (shopParam.m_Money>0 || shopParam.m_Gold>0) ){ //買えるスキルである
                m_Button[ 30 ].SetDisable( false ); //回転
                m_Button[ 31 ].SetDisable( false ); //買う
                m_Button[ 32 ].SetDisable( true ); //今の機能ボタン
                m_Button[ 33 ].SetDisable( true ); //売却項目
                if (!shopParam.m_EnableBuy){ m_Button[31].SetDisable(true );} //タイムリミットで買えないスキルだった場合
            }
            else{ //買えるスキルでない
                // Unowned skill with no price: only button 30 stays usable.
                m_Button[ 30 ].SetDisable( false ); //回転
                m_Button[ 31 ].SetDisable( true ); //買う
                m_Button[ 32 ].SetDisable( true ); //今の機能ボタン
                m_Button[ 33 ].SetDisable( true ); //売却項目
            }
        }
        
        //数値
        int maxEnhanceLevel = (skillData!=null) ? skillData.MaxEnhanceLevel : 0;
        // Number 15 shows MaxEnhanceLevel, which falls back to 0 without data.
        m_Number[15].ChangeDisp( maxEnhanceLevel );
        m_Number[15].SetVisible( true );
        
        bool next = (haveFlag) ? true : false;//訓練点
        // The discipline gauge is visible only for owned skills. Its value is kept in
        // m_SelectDisciplinePoint and drawn against a maximum of 100.
        for( int i=3; i<=3; i++ ){ m_GaugeMeter[ i ].SetVisible( next ); }
        m_SelectDisciplinePoint = (skillData!=null) ? skillData.DisciplinePoint : 0;
        m_GaugeMeter[ 3 ].ChangeDisp( m_SelectDisciplinePoint, 100 );

        //アイコン
        int skillTypeIndex = (int)(skillData!=null ? skillData.AttackAttribute : BattleConst.eAttackAttribute.STRIKE);
        m_Icon[ 5 ].ChangeDisp( skillTypeIndex );
        for( int i=5; i<=5; i++ ){ m_Icon[ i ].SetVisible( true ); };

        //文章
        for( int i=0; i<9; i++ ){
            // Texts 5 and 6 are the two prices and get their visibility below. Text 7 is made
            // visible here but hidden again after its text is set.
            if( i == 5 || i == 6 ) { continue; }//お値段は別に設定
            m_TwoPlatoonsExplain[ i ].SetVisible( true );
        }
        m_TwoPlatoonsExplain[5].SetVisible(eneableFlag); //お値段
        m_TwoPlatoonsExplain[6].SetVisible(eneableFlag);
        if (shopParam != null && !shopParam.m_EnableBuy) { //タイムリミットで買えないスキルだった場合
            m_TwoPlatoonsExplain[5].SetVisible(false );
            m_TwoPlatoonsExplain[6].SetVisible(false );
        }

        //文章
        string name = (skillData!=null) ? skillData.SkillName : "DisableData";
        int damage = (skillData!=null) ? skillData.Damage : 1;
        int discipline = (skillData!=null) ? skillData.Discipline : 0;
        int maxEnhance = (skillData!=null) ? skillData.MaxEnhanceLevel : 0;
        int moneyPrice = (shopParam!=null) ? shopParam.m_Money : -1;
        int hundlinaPrice = (shopParam!=null) ? shopParam.m_Gold : -1;
        int notSkillPercent = SkillInfo.instance.GetMistakePercent( skillId );

        
        // Discipline at or above the maximum enhance level shows a red MAX. For example,
        // discipline 5 with maximum 5 gives MAX, and with no data both are 0, so MAX also appears.
        string disciplineText = (discipline >= maxEnhance) ? "<color=#ff2222ff>MAX</color>" : discipline.ToString();
        
        string typeText =                    ProgramTextMan.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_LEVEL, (skillData!=null) ? skillData.SkillRange : 0 );
        string attackText =                    ProgramTextMan.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DAMAGE, damage );
        string disciplineText2 =            ProgramTextMan.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_DISCIPLINE_STRING, disciplineText );
        string notActionText =                ProgramTextMan.instance.GetText( ProgramTextMan.eTarget.COMMON_PARAM_SKILL_MISTAKE, notSkillPercent );

        // Any price of 0 or less shows "----", so a missing shop entry (-1) and a free currency
        // (0) look the same.
        string moneyText = (moneyPrice > 0)? moneyPrice.ToString() : "----";
        string hundlinaText = (hundlinaPrice > 0)? hundlinaPrice.ToString() : "----";

        m_TwoPlatoonsExplain[ 0 ].SetText( name );
        m_TwoPlatoonsExplain[ 1 ].SetText( typeText );
        m_TwoPlatoonsExplain[ 2 ].SetText( attackText );
        m_TwoPlatoonsExplain[ 3 ].SetText( disciplineText2 );
        m_TwoPlatoonsExplain[ 4 ].SetText( notActionText );
        m_TwoPlatoonsExplain[ 5 ].SetText( moneyText );
        m_TwoPlatoonsExplain[ 6 ].SetText( hundlinaText );

        // Names over 16 characters are squashed horizontally by 0.035 per extra character. For
        // example, a 20-character name gets 1 - 4 × 0.035 = 0.86 on X while Y stays 1.
        int firstTextLengthMax = 16;/* 1行16文字まで表示 */
        if( name.Length <= firstTextLengthMax ){
            m_TwoPlatoonsExplain[ 0 ].transform.localScale = Vector3.one;
        }else{
            float s = 1.0f - ( name.Length - firstTextLengthMax ) * 0.035f;
            m_TwoPlatoonsExplain[ 0 ].transform.localScale = new Vector3( s, 1.0f, 1.0f );
        }

        string text = (skillData!=null) ? skillData.SkillComment : "DisableData";

        //解説文章
        int textLen = text.Length;
        // Reducing the length by one keeps a break from being added at the very end when the
        // length is an exact multiple of the line width.
        textLen--;
        int lineNum = TEXT_LINE_CHANGE_NUM;
        // Breaks are inserted from the highest offset down so earlier offsets stay valid. With a
        // width of 20, 41 characters give textLen 40 and inserts at 40, then 20; 40 characters
        // give textLen 39 and a single insert at 20.
        for( int i=textLen/lineNum; i>0; i-- ){ text = text.Insert(lineNum * i, "\n"); }
        m_TwoPlatoonsExplain[ 7 ].SetText( text );
        // The comment text is prepared but left hidden in this state.
        m_TwoPlatoonsExplain[ 7 ].SetVisible( false );

        //入手方法
        if(haveFlag || moneyPrice > 0 || hundlinaPrice > 0){
            m_TwoPlatoonsExplain[ 8 ].SetVisible( false );
            m_TwoPlatoonsExplain[ 8 ].SetText( string.Empty );
        }else{
            int salesTypeNum = (skillData != null) ? skillData.SalesType : 0;
            string salesTypeText = MenuCommon.GetItemMeansText((MenuServerDataMan.eItemMeans)salesTypeNum);
            salesTypeText = '(' + salesTypeText + ')';//()で囲む
            m_TwoPlatoonsExplain[ 8 ].SetVisible( true );
            m_TwoPlatoonsExplain[ 8 ].SetText( salesTypeText );
        }
        

        //GaugeBox
        int myDamage = (skillData!=null) ? (int)GetDamage( skillId ) : 1;
        m_Number[ 3 ].ChangeDisp( myDamage );      //自身の最大ダメージ値表示
        m_GaugeMeter[ 2 ].ChangeDisp( m_EquipPower, m_SelectPower );    //総合力表示

        // The state is recorded last, after every display element for it is set.
        m_Process = eProcess.EXPLAIN_TWO_PLATOONS;
    }
    //<--- 現在の進行状態から変遷して次の表示状態を表示する 
    
    //: 現在の進行状態から変遷して次の表示状態を表示する --->
    //戦闘スキル購入確認
    private void SetDrawConfirmBuySkill( bool changeProcess=false ){
        /* 購入確認ウィンドウ(名前から判別) */
        m_WindowConfirmSkill.Open( WindowConfirmSkill.eMode.SKILL, m_TempSelectItem, true );

        if( m_ProcessPlayAnimeStart ){}

        // Skill and two-platoons-skill confirmations both open the window in SKILL mode. Only the
        // m_Process value recorded afterwards tells them apart.
        m_Process = eProcess.CONFIRM_BUY_SKILL;

        if( changeProcess ){
        }
    }
    //<--- 現在の進行状態から変遷して次の表示状態を表示する 

    //: 現在の進行状態から変遷して次の表示状態を表示する --->
    //パフォーマンス購入確認
    private void SetDrawConfirmBuyPerformance( bool changeProcess=false ){
        /* 購入確認ウィンドウ(名前から判別) */
        m_WindowConfirmSkill.Open( WindowConfirmSkill.eMode.PERFORMANCE, m_TempSelectItem, true );

        if( m_ProcessPlayAnimeStart ){}

        // Performance confirmation opens the same window in PERFORMANCE mode with the temporary
        // selection.
        m_Process = eProcess.CONFIRM_BUY_PERFORMANCE;

        if( changeProcess ){
        }
    }
    //<--- 現在の進行状態から変遷して次の表示状態を表示する 

    //: 現在の進行状態から変遷して次の表示状態を表示する --->
    //ボイス購入確認
    private void SetDrawConfirmBuyVoice( bool changeProcess=false ){
        /* 購入確認ウィンドウ(名前から判別) */
        m_WindowConfirmSkill.Open( WindowConfirmSkill.eMode.VOICE, m_TempSelectItem, true );

        if( m_ProcessPlayAnimeStart ){}

        // Voice confirmation opens the window in VOICE mode; the other confirm methods differ only
        // in mode and recorded state.
        m_Process = eProcess.CONFIRM_BUY_VOICE;

        if( changeProcess ){
        }
    }
    //<--- 現在の進行状態から変遷して次の表示状態を表示する 

    //: 現在の進行状態から変遷して次の表示状態を表示する --->
    //2体訓練スペシャル戦闘スキル購入確認
    private void SetDrawConfirmBuyTwoPlatoonsSkill( bool changeProcess=false ){
        /* 2体訓練スペシャル戦闘スキル購入確認用 */
        m_WindowConfirmSkill.Open( WindowConfirmSkill.eMode.SKILL, m_TempSelectItem, true );

        if( m_ProcessPlayAnimeStart ){}

        m_Process = eProcess.CONFIRM_BUY_TWO_PLATOONS_SKILL;

        if( changeProcess ){
        }
    }
    //<--- 現在の進行状態から変遷して次の表示状態を表示する    

    private void ClearDrawSelectSlot(){
        // スプライト
        for( int i=4; i<=6; i++ ){
            // Hides the slot-selection sprites 4–6.
            m_Sprite[ i ].gameObject.SetActive( false );
        }
        
        // ボタン
        for( int i=0; i<=5; i++ ){
            // Buttons 0–5 have their GameObjects deactivated, while 6 and 7 are only made
            // invisible and stay active objects.
            m_Button[ i ].gameObject.SetActive( false );
        }
        for( int i=6; i<=7; i++ ){ m_Button[ i ].SetVisible( false ); }
        
        //アイコン
        for( int i=0; i<=3; i++ ){ m_Icon[ i ].SetVisible( false ); }
        
        // スロット文章
        const int WINDOW_MAX = 6;
        
        // Each slot text array entry is null-checked, so unassigned entries are skipped. The loop
        // covers indices 0–5, the same count as the six m_SelectItem entries GetUserData fills.
        for( int i=0; i<WINDOW_MAX; i++ ){
            if( m_SelectSlotName[ i ] != null ) { m_SelectSlotName[ i ].SetVisible( false ); }
            if( m_SelectSlotExplain[ i ] != null ) { m_SelectSlotExplain[ i ].SetVisible( false ); }
            if( m_SelectSlotExplainDiscipline[ i ] != null ) { m_SelectSlotExplainDiscipline[ i ].SetVisible( false ); }
            if( m_SelectSlotExplainCount[ i ] != null ) { m_SelectSlotExplainCount[ i ].SetVisible( false ); }
        }
        
        // 総合力
        for( int i=0; i<=2; i++ ){
            m_Number[ i ].SetVisible( false );
        }
    }
    /// <summary>
    /// Hides the skill-list state: sprites 7–11, buttons 8–9, icon 6, numbers 12–13, and item
    /// window 0 with its scroll button.
    /// </summary>
    private void ClearDrawSelectSkill(){
        //エフェクト(演出時に表示)
        for( int i=7; i<=11; i++ ){
            m_Sprite[ i ].gameObject.SetActive( false );
        }

        //ボタン
        for( int i=8; i<=9; i++ ){ m_Button[ i ].gameObject.SetActive( false ); }

        //アイコン
        for( int i=6; i<=6; i++ ){ m_Icon[ i ].SetVisible( false ); }

        //数値
        for( int i=12; i<=13; i++ ){ m_Number[ i ].SetVisible( false ); }
            
        //スキル選択ウィンドウ
        m_ItemWindow[ 0 ].SetVisible( false );
        m_ScrollButton[ 0 ].SetVisible( false );
        
    }

    /// <summary>
    /// Hides the skill-explanation state: sprites 12–16, buttons 10–14, number 14, gauge 1, icon 4
    /// and the nine skill explanation texts.
    /// </summary>
    private void ClearDrawExplainSkill(){

        //エフェクト(演出時に表示)
        for( int i=12; i<=16; i++ ){ m_Sprite[ i ].gameObject.SetActive( false ); }

        //ボタン
        for( int i=10; i<=14; i++ ){ m_Button[ i ].gameObject.SetActive( false ); }
        
        //数値
        for( int i=14; i<=14; i++ ){ m_Number[ i ].SetVisible( false ); }
        
        //メーター
        for( int i=1; i<=1; i++ ){ m_GaugeMeter[ i ].SetVisible( false ); }
        
        //アイコン
        for( int i=4; i<=4; i++ ){ m_Icon[ i ].SetVisible( false ); }
        //文章
        for( int i=0; i<9; i++ ){ m_SkillExplain[ i ].SetVisible( false ); }
        
    }

    /// <summary>
    /// The sell confirmation only hides the sort window's canvas.
    /// </summary>
    private void ClearDrawConfirmSellSkill(){
        //ソートウィンドウを消す
        m_SortWindow.SetCanvasVisible(false);
    }

    private void ClearDrawSortSkill(){

    }

    /// <summary>
    /// Hides the performance list: sprites 17–18, buttons 15–16, and item window 1 with scroll
    /// button 1.
    /// </summary>
    private void ClearDrawSelectPerformance(){

    	//エフェクト(演出時に表示)
        for( int i=17; i<=18; i++ ){ m_Sprite[ i ].gameObject.SetActive( false ); }

        //ボタン
        for( int i=15; i<=16; i++ ){ m_Button[ i ].gameObject.SetActive( false ); }

        //スキル選択ウィンドウ
        m_ItemWindow[ 1 ].SetVisible( false );
        m_ScrollButton[ 1 ].SetVisible( false );
    }

    /// <summary>
    /// Hides the performance explanation sprites 19–22 and its four texts.
    /// </summary>
    private void ClearDrawExplainPerformance(){

		//エフェクト(演出時に表示)
        for( int i=19; i<=22; i++ ){ m_Sprite[ i ].gameObject.SetActive( false ); }

        //ボタン
        for( int i=17; i<=TEXT_LINE_CHANGE_NUM; i++ ){ m_Button[ i ].gameObject.SetActive( false ); }
        
        //文章
        for( int i=0; i<4; i++ ){ m_PerformanceExplain[ i ].SetVisible( false ); }
        
    }

    /// <summary>
    /// Hides the voice list: sprites 23–24, buttons 21–22, and item window 2 with scroll button 2.
    /// </summary>
    private void ClearDrawSelectVoice(){

		//エフェクト(演出時に表示)
        for( int i=23; i<=24; i++ ){ m_Sprite[ i ].gameObject.SetActive( false ); }

        //ボタン
        for( int i=21; i<=22; i++ ){ m_Button[ i ].gameObject.SetActive( false ); }

        //スキル選択ウィンドウ
        m_ItemWindow[ 2 ].SetVisible( false );
        m_ScrollButton[ 2 ].SetVisible( false );

    }

    /// <summary>
    /// Hides the voice explanation: sprites 25–28, buttons 23–26 and five texts.
    /// </summary>
    private void ClearDrawExplainVoice(){

		//エフェクト(演出時に表示)
        for( int i=25; i<=28; i++ ){ m_Sprite[ i ].gameObject.SetActive( false ); }

        //ボタン
        for( int i=23; i<=26; i++ ){ m_Button[ i ].gameObject.SetActive( false ); }
        
        //文章
        for( int i=0; i<5; i++ ){ m_VoiceExplain[ i ].SetVisible( false ); }
        
    }

    /// <summary>
    /// Hides the two-platoons list: sprites 29–32, buttons 27–28, and item window 3 with scroll
    /// button 3.
    /// </summary>
    private void ClearDrawSelectTwoPlatoons(){

        //エフェクト(演出時に表示)
        for( int i=29; i<=32; i++ ){
            m_Sprite[ i ].gameObject.SetActive( false );
        }

        //ボタン
        for( int i=27; i<=28; i++ ){ m_Button[ i ].gameObject.SetActive( false ); }
            
        //スキル選択ウィンドウ
        m_ItemWindow[ 3 ].SetVisible( false );
        m_ScrollButton[ 3 ].SetVisible( false );
    }

    /// <summary>
    /// Mirrors SetDrawExplainTwoPlatoons range for range: sprites 33–37, buttons 29–33, number 15,
    /// gauge 3, icon 5 and texts 0–8.
    /// </summary>
    private void ClearDrawExplainTwoPlatoons(){

        //エフェクト(演出時に表示)
        for( int i=33; i<=37; i++ ){ m_Sprite[ i ].gameObject.SetActive( false ); }

        //ボタン
        for( int i=29; i<=33; i++ ){ m_Button[ i ].gameObject.SetActive( false ); }
        
        //数値
        for( int i=15; i<=15; i++ ){ m_Number[ i ].SetVisible( false ); }
        
        //メーター
        for( int i=3; i<=3; i++ ){ m_GaugeMeter[ i ].SetVisible( false ); }
        
        //アイコン
        for( int i=5; i<=5; i++ ){ m_Icon[ i ].SetVisible( false ); }
        //文章
        for( int i=0; i<9; i++ ){ m_TwoPlatoonsExplain[ i ].SetVisible( false ); }
        
    }

    private void ClearDrawConfirmBuySkill(){
    }

    private void ClearDrawConfirmBuyPerformance(){
    }

    private void ClearDrawConfirmBuyVoice(){
    }

    private void ClearDrawConfirmBuyTwoPlatoonsSkill(){
    }
    
    //ステータス計算用処理関数
    
    public int GetMaxDamage()
    {
        // Finds the highest truncated damage among non-two-platoons skills at skill level 1 and
        // enforce level 0. It uses UserData.TagLevel rather than m_TypeLevel, and returns 0 if no
        // skill qualifies.
        int maxPower = 0;
        SkillInfoData skill;
        int dataMax = SkillInfo.instance.GetListDataMax ();
        
        for( int i=0; i<dataMax; i++ ){
            skill = SkillInfo.instance.GetListData( i );
            int skillID = skill.SkillId;
            
            int skillComboMaxUp = RegulationBattleInfo.instance.GetSkillComboMaxUp( skillID );
            int[] useSkillId = new int[1] { skillID };
            // The skill counts as its own combo entry only when its combo max-up value is
            // positive, and that same value is passed as the combo attack.
            int useSkillNum = (skillComboMaxUp>0) ? 1 : 0 ;
            int useAttack = skillComboMaxUp;
            int useSkillLv = 1;
            int useSkillEnforceLevel = 0;
            
            if( skill.TwoPlatoonsFlag ){ continue; }
            // Unowned skills whose DisplayFlag is set are left out of the maximum.
            if( !skill.HaveFlag && skill.DisplayFlag ){ continue; }

            float damage = BattleConst.GetDamage( skillID, UserData.instance.TagStyle, true, UserData.instance.TagLevel, UserData.instance.AttackUpRateFullPoint, useSkillId, useSkillNum, useAttack, useSkillLv, useSkillEnforceLevel, 0,-1, BattleConst.eMemberType.PARTNER, UserData.instance.TagBonusTechnicPoint );
            // Damage is truncated before comparing, so 99.9 competes as 99.
            if( maxPower < (int)damage ){ maxPower = (int)damage; }
        }
        
        return maxPower;
    }

    /// <summary>
    /// Same scan restricted to two-platoons skills, using GetTwoPlatoonsDamage with the user level,
    /// 0 and TagBonusTwoPlatoons as extra arguments.
    /// </summary>
    public int GetMaxTwoPlatoonsDamage()
    {
        int maxPower = 0;
        SkillInfoData skill;
        int dataMax = SkillInfo.instance.GetListDataMax();
        
        for( int i=0; i<dataMax; i++ ){
            skill = SkillInfo.instance.GetListData( i );
            int skillID = skill.SkillId;
            
            int skillComboMaxUp = RegulationBattleInfo.instance.GetSkillComboMaxUp( skillID );
            int[] useSkillId = new int[1] { skillID };
            int useSkillNum = (skillComboMaxUp>0) ? 1 : 0 ;
            int useAttack = skillComboMaxUp;
            int useSkillLv = 1;
            int useSkillEnforceLevel = 0;
            
            if (!skill.TwoPlatoonsFlag ){ continue; }
            if (!skill.HaveFlag && skill.DisplayFlag){continue;}
            
            float damage = BattleConst.GetTwoPlatoonsDamage( skillID, UserData.instance.TagStyle, true, UserData.instance.TagLevel, UserData.instance.AttackUpRateFullPoint, useSkillId, useSkillNum, useAttack, useSkillLv, useSkillEnforceLevel, 0,-1, BattleConst.eMemberType.PARTNER, UserData.instance.TagBonusTechnicPoint, UserData.instance.level, 0, UserData.instance.TagBonusTwoPlatoons );
            if( maxPower < (int)damage ){ maxPower = (int)damage; }
        }
        
        return maxPower;
    }

    //ローカル処理
    
    private void GetUserData(){
        // Indices 0–2 are the three deck skills of the current TagSkillSetId, 3 is the
        // performance, 4 the voice converted to a character ID, and 5 the two-platoons skill.
        // SetUserData writes back with the same index layout.
        m_SelectItem[ 0 ] = UserData.instance.GetTagDeckSkillId( UserData.instance.TagSkillSetId, 0 );
        m_SelectItem[ 1 ] = UserData.instance.GetTagDeckSkillId( UserData.instance.TagSkillSetId, 1 );
        m_SelectItem[ 2 ] = UserData.instance.GetTagDeckSkillId( UserData.instance.TagSkillSetId, 2 );
        m_SelectItem[ 3 ] = UserData.instance.TagPerformance;
        m_SelectItem[ 4 ] = MenuCommon.GetVoiceCharacterID( UserData.instance.TagVoiceNumber );
        m_SelectItem[ 5 ] = UserData.instance.TagTwoPlatoonsSkill;

    }

    private void GetUserDataCondition( bool isTwoPlatoons = false ){

        //-------------------------------------------------------
        //調整能力値取得
        //-------------------------------------------------------
        
        //部位
        float skillComboPoint = UserData.instance.AttackUpRateFullPoint;
        // Converts a rate into a percentage offset with half-up rounding on the last digit. For
        // example, 1.25 → 1250 → 125 → 25, and 0.875 → 875, where the remainder 5 adds 10 to give
        // 885 → 88 → -12.
        int skillComboPointInt = (int)( skillComboPoint*1000 );
        skillComboPointInt += ( ( skillComboPointInt % 10 ) >= 5 ) ? 10 : 0;
        skillComboPointInt /= 10;
        int partsLevel = skillComboPointInt-100;

        //キューブ化で変更
        if( isTwoPlatoons ){
            partsLevel = UserData.instance.TagBonusTwoPlatoons * 3;
        }else{
            partsLevel = (int)(UserData.instance.TagBonusTechnicPoint * 0.5f);
        }
        
        
        m_PowerUpParts= partsLevel;

        //レベル
        /* キューブ化で変更 */
        int typeLevel = m_TypeLevel * 3;
        // For two-platoons the user level is added before tripling; m_TypeLevel 4 and level 10
        // give 42.
        if( isTwoPlatoons ){
            typeLevel = ( m_TypeLevel + UserData.instance.level ) * 3;
        }

        m_PowerUpLevel = typeLevel;

        //ダメージ状況
        float dungeonDamage = 0;
        
        // Each mode uses the hurt rate when its hurt value is 2 or more and a condition rate
        // otherwise. Two-platoons reads the tag-good hurt and condition, while the normal mode
        // reads TagHurtCategory and the partner condition.
        if (isTwoPlatoons)
        {
            //怪我状態取得
            int characterID = MenuCommon.GetTagGoodHurt();
            
            if(characterID>=2){ dungeonDamage = BattleConst.GetHurtPowerRate( characterID ); }
            else{
                int tagGoodCondition = MenuCommon.GetTagGoodDamageCondition();
                dungeonDamage = BattleConst.GetConditionPowerRate( tagGoodCondition );
            }
        }
        else
        {
            if( UserData.instance.TagHurtCategory >= 2 ){
                dungeonDamage = BattleConst.GetHurtPowerRate( UserData.instance.TagHurtCategory );
            }else{
                int partnerGoodCondition = MenuCommon.GetPartnerDamageCondition();
                dungeonDamage = BattleConst.GetConditionPowerRate( partnerGoodCondition );
            }
        }
        
        if( !isTwoPlatoons )
        {
        }
        
        // Uses the same half-up percentage conversion as above; a rate of 0.75 gives 750 → 75 →
        // -25 in m_PowerUpCondition.
        int dungeonDamageInt = (int)( dungeonDamage*1000 );
        dungeonDamageInt += ( ( dungeonDamageInt % 10 ) >= 5 ) ? 10 : 0;
        dungeonDamageInt /= 10;
        int dungeonDamageLevel = dungeonDamageInt - 100;
        m_PowerUpCondition= dungeonDamageLevel;

        //スタイル
        int skillType = 0;
        // Assumes GetData returns data for any ID of 1 or more. Without an ID, type 0 still feeds
        // the style rate, but m_SelectSkillType records -1.
        if (m_LastTotalCalcSkillID>=1)
        {
            //スキルデータ取得
            SkillInfoData skillData = SkillInfo.instance.GetData( m_LastTotalCalcSkillID );
            skillType = (int)skillData.AttackAttribute;
            m_SelectSkillType = skillType;
        }
        else
        {
            m_SelectSkillType = -1;
        }
        
        float styleSkillRate = BattleConst.GetStyleSkillRate(UserData.instance.TagStyle, skillType);
        // Two-platoons mode replaces the style rate with AttackUpRateFullPoint before the same
        // percentage conversion.
        if( isTwoPlatoons ){ styleSkillRate = UserData.instance.AttackUpRateFullPoint; }
        int styleSkillRateInt = (int)( styleSkillRate*1000 );
        styleSkillRateInt += ( ( styleSkillRateInt % 10 ) >= 5 ) ? 10 : 0;
        styleSkillRateInt /= 10;
        int styleSkillRateLevel = styleSkillRateInt - 100;
        m_PowerUpSkillType= styleSkillRateLevel;

        
        //訓練復習
        if (m_LastTotalCalcSkillID>=1)
        {
            //スキルデータ取得
            SkillInfoData skillData = SkillInfo.instance.GetData( m_LastTotalCalcSkillID );
            int disciplineLevel = skillData.Discipline;

            // A negative m_TypeDisciplineMax means no cap. Otherwise discipline 8 with a cap of 5
            // becomes 5, and the bonus becomes 5 × m_SkillDisciplineUp_Num. Both fields stay
            // unchanged when no skill ID is set.
            disciplineLevel = ( m_TypeDisciplineMax>=0 && disciplineLevel > m_TypeDisciplineMax ) ? m_TypeDisciplineMax : disciplineLevel ;//上限設定

            m_PowerUpDiscipline= disciplineLevel;

            //訓練補正
            m_PowerUpDisciplineUp = m_PowerUpDiscipline * BattleConst.m_SkillDisciplineUp_Num;
        }
        
        //部位合成
        float skillComboPoint2 = UserData.instance.AttackUpRateFullPoint;
        int skillComboPointInt2 = (int)( skillComboPoint2*1000 );
        skillComboPointInt2 += ( ( skillComboPointInt2 % 10 ) >= 5 ) ? 10 : 0;
        skillComboPointInt2 /= 10;
        int skillComboLevel = skillComboPointInt2-100;

        m_PowerUpCombo= skillComboLevel;

        m_PowerUpCombo= 0;
    }



    private void GetUserTotalSkillAttack()
    {
        //装備中スキルの攻撃力
        m_TotalPower = 0;
        
        // Sums the three deck skills stored in UserData, not m_SelectItem. Each damage is
        // truncated before adding, so 10.7 three times gives 30, not 32.
        for( int num=0; num<=2; num++ )
        {
            int id = UserData.instance.GetTagDeckSkillId( UserData.instance.TagSkillSetId, num );
            float value = GetDamage( id ); 
            m_TotalPower += (int)value;
        }
        
    }
    
    private void SetUserData(){
        // Writes m_SelectItem back to UserData in the same layout GetUserData reads, converting
        // index 4 from a character ID back to a voice number.
        UserData.instance.SetTagDeckSkillId( UserData.instance.TagSkillSetId, 0, m_SelectItem[ 0 ] );
        UserData.instance.SetTagDeckSkillId( UserData.instance.TagSkillSetId, 1, m_SelectItem[ 1 ] );
        UserData.instance.SetTagDeckSkillId( UserData.instance.TagSkillSetId, 2, m_SelectItem[ 2 ] );
        UserData.instance.TagPerformance = m_SelectItem[ 3 ];
        UserData.instance.TagVoiceNumber = MenuCommon.GetCharacterVoiceID( m_SelectItem[4] );
        UserData.instance.TagTwoPlatoonsSkill = m_SelectItem[5];
    }



    //データ設定用処理関数
    
    private int[] CreateSkillIDList(){
        int dataMax = SkillInfo.instance.GetListDataMax ();
        // The buffer is sized to the full table as an upper bound and trimmed to buffIndex at the
        // end.
        int[] buff = new int[ dataMax ];
        int buffIndex = 0;
        
        for( int i=0; i<dataMax; i++ ){
            SkillInfoData skill = SkillInfo.instance.GetListData( i );
            int skillID = skill.SkillId;
            bool haveFlag = (skill!=null) ? skill.HaveFlag : false ;
            if( skill.TwoPlatoonsFlag ){ continue; }
            int stageNumber = UserData.instance.StageNumber;

            // Owned skills are always listed. An unowned skill is listed only when DisplayFlag is
            // false and its SkillRange fits the stage: at most 2 on stage 1, 3 on stage 2, 4 on
            // stage 3 and 5 on stage 4 or later. Stage 0 or below lists no unowned skills.
            if( haveFlag ){
                buff[ buffIndex ] = skillID;
                buffIndex ++;
            }else if( !skill.DisplayFlag ){
                if( stageNumber == 1 && skill.SkillRange <= 2 ){
                    buff[ buffIndex ] = skillID;
                    buffIndex ++;
                }
                if( stageNumber == 2 && skill.SkillRange <= 3 ){
                    buff[ buffIndex ] = skillID;
                    buffIndex ++;
                }
                if( stageNumber == 3 && skill.SkillRange <= 4 ){
                    buff[ buffIndex ] = skillID;
                    buffIndex ++;
                }
                if( stageNumber >= 4 && skill.SkillRange <= 5 ){
                    buff[ buffIndex ] = skillID;
                    buffIndex ++;
                }
            }
        }
        
        // m_SkillMax is set as a side effect and matches the returned array's length.
        m_SkillMax = buffIndex;

        int[] buff2 = new int[ m_SkillMax ];

        for( int i=0; i<m_SkillMax; i++ ){
            buff2[i] = buff[i];
        }

        return buff2;
    }
    
    private int[] CreatePerformanceIDList(){
        int dataMax = PerformanceInfo.instance.GetListDataMax ();
        int[] buff = new int[ dataMax ];
        int buffIndex = 0;
        
        for( int i=0; i<dataMax; i++ ){
            PerformanceInfoData data = PerformanceInfo.instance.GetListData( i );
            int id = data.m_ID;
            // Ownership here comes from MenuServerDataMan, not from the table entry.
            bool haveFlag = MenuServerDataMan.GetComponent().IsHavePerformance(id);
            // With the owned-only sort flag, only owned entries are kept. Otherwise unowned
            // entries with m_DisplayFlag false are added, in table order.
            if( m_SortHavePerformanceFlag ){
                if( haveFlag ){
                    buff[ buffIndex ] = id;
                    buffIndex ++;
                }
            }else{
                if( haveFlag ){
                    buff[ buffIndex ] = id;
                    buffIndex ++;
                }else if( !data.m_DisplayFlag ){
                    buff[ buffIndex ] = id;
                    buffIndex ++;
                }
            }
        }
        
        m_PerformanceMax = buffIndex;

        int[] buff2 = new int[ m_PerformanceMax ];

        for( int i=0; i<m_PerformanceMax; i++ ){
            buff2[i] = buff[i];
        }

        return buff2;
    }
    
    private int[] CreateVoiceIDList(){
        int dataMax = VoiceInfo.instance.GetListDataMax ();
        int[] buff = new int[ dataMax ];
        int buffIndex = 0;
        
        for( int i=0; i<dataMax; i++ ){
            VoiceInfoData data = VoiceInfo.instance.GetListData( i );
            int id = data.m_ID;
            // Voices use the same rule as performances, driven by m_SortHaveVoiceFlag, and
            // m_VoiceMax receives the count.
            bool haveFlag = MenuServerDataMan.GetComponent().IsHaveVoice(id);
            if( m_SortHaveVoiceFlag ){
                if( haveFlag ){
                    buff[ buffIndex ] = id;
                    buffIndex ++;
                }
            }else{
                if( haveFlag ){
                    buff[ buffIndex ] = id;
                    buffIndex ++;
                }else if( !data.m_DisplayFlag ){
                    buff[ buffIndex ] = id;
                    buffIndex ++;
                }
            }
        }
        
        m_VoiceMax = buffIndex;

        int[] buff2 = new int[ m_VoiceMax ];

        for( int i=0; i<m_VoiceMax; i++ ){
            buff2[i] = buff[i];
        }

        return buff2;
    }
    
    private int[] CreateTwoPlatoonsIDList(){
        // Reads the dedicated two-platoons table. Entries that are not flagged as two-platoons, or
        // whose SkillRange equals 99, are skipped before the owned or display filtering.
        int dataMax = SkillInfo.instance.GetListTwoPlatoonsDataMax ();
        int[] buff = new int[ dataMax ];
        int buffIndex = 0;
        
        for( int i=0; i<dataMax; i++ ){
            SkillInfoData skill = SkillInfo.instance.GetListTwoPlatoonsData( i );
            int skillID = skill.SkillId;
            bool haveFlag = (skill!=null) ? skill.HaveFlag : false ;
            if( !skill.TwoPlatoonsFlag ){ continue; }
            if (skill.SkillRange == 99) { continue; }

            if( m_SortHaveTwoPlatoonsFlag ){
                if( haveFlag ){
                    buff[ buffIndex ] = skillID;
                    buffIndex ++;
                }
            }else{
                if( haveFlag ){
                    buff[ buffIndex ] = skillID;
                    buffIndex ++;
                }else if( !skill.DisplayFlag ){
                    buff[ buffIndex ] = skillID;
                    buffIndex ++;
                }
            }
        }
        
        m_TwoPlatoonsMax = buffIndex;

        int[] buff2 = new int[ m_TwoPlatoonsMax ];

        for( int i=0; i<m_TwoPlatoonsMax; i++ ){
            buff2[i] = buff[i];
        }

        return buff2;
    }
    
    private void SetSkillPower( int equipSkillPower=0, int selectSkillPower=0 ){

        m_EquipPower = equipSkillPower;
        m_SelectPower = selectSkillPower;
        // m_AddPower is the difference between the selected and equipped power; 150 selected
        // against 120 equipped gives 30.
        m_AddPower = m_SelectPower - m_EquipPower;
    }

    /// <summary>
    /// An ID below 0 keeps the currently stored power for that side. The partner condition is
    /// always passed, so GetDamage's own default condition lookup runs only if that value is
    /// negative.
    /// </summary>
    private void SetSkillPowerForID( int equipSkillID=-1, int selectSkillID=-1 ){
        //スキル設定

        int equipSkillPower = m_EquipPower;
        int selectSkillPower = m_SelectPower;
        int partnerCondition = MenuCommon.GetPartnerDamageCondition();
        if( equipSkillID >= 0 ){
            equipSkillPower = (int)GetDamage( equipSkillID, partnerCondition );
        }
        if( selectSkillID >= 0 ){
            selectSkillPower = (int)GetDamage( selectSkillID, partnerCondition );
        }

        SetSkillPower( equipSkillPower, selectSkillPower );		
    }
    
    private float GetDamage(int skillID, int damageCond = -1){
        //スキルデータ取得
        SkillInfoData skill = SkillInfo.instance.GetData( skillID );
        int needDisciplineStrengthenLevel = (skill!=null) ? skill.Discipline : 0;
        // Discipline is capped exactly as in GetUserDataCondition, and falls back to 0 when the
        // skill has no data.
        needDisciplineStrengthenLevel = ( m_TypeDisciplineMax>=0 && needDisciplineStrengthenLevel > m_TypeDisciplineMax ) ? m_TypeDisciplineMax : needDisciplineStrengthenLevel ;//上限設定

        float damage = 0;
        // A skill with no data takes the normal GetDamage path.
        if ( skill != null && skill.TwoPlatoonsFlag ) {
            int hurtPower = MenuCommon.GetTagGoodHurt();
            if( damageCond < 0 ){ damageCond = MenuCommon.GetTagGoodDamageCondition(); }

            // Two-platoons damage uses the larger of the two attack-up rates; 1.1 and 1.25 give
            // 1.25.
            float maxLimit = (UserData.instance.AttackUpRateFullPoint > UserData.instance.TagAttackUpRateFullPoint) ? UserData.instance.AttackUpRateFullPoint : UserData.instance.TagAttackUpRateFullPoint ;
            damage = BattleConst.GetTwoPlatoonsDamage( skillID, UserData.instance.TagStyle, true, m_TypeLevel, maxLimit, UserData.instance.TagCombinationUpSkillId, UserData.instance.TagCombinationUpSkillNum, UserData.instance.TagCombinationUpSkillAttack, hurtPower, damageCond, 0, needDisciplineStrengthenLevel, BattleConst.eMemberType.PARTNER, UserData.instance.TagBonusTechnicPoint, UserData.instance.level, 0, UserData.instance.TagBonusTwoPlatoons );
        }else{
            // The normal path defaults to the partner condition and uses TagHurtCategory and
            // TagAttackUpRateFullPoint.
            if( damageCond < 0 ){ damageCond = MenuCommon.GetPartnerDamageCondition(); }
            damage = BattleConst.GetDamage( skillID, UserData.instance.TagStyle, true, m_TypeLevel, UserData.instance.TagAttackUpRateFullPoint, UserData.instance.TagCombinationUpSkillId, UserData.instance.TagCombinationUpSkillNum, UserData.instance.TagCombinationUpSkillAttack, UserData.instance.TagHurtCategory, damageCond, 0, needDisciplineStrengthenLevel, BattleConst.eMemberType.PARTNER, UserData.instance.TagBonusTechnicPoint );
        }

        return damage;
    }
    
    
    //スキルタブ処理
    private void UpdateSkillTabAnimation()
    {
        // A value of -1 means idle. Each call advances at most one step once 0.02 seconds have
        // built up, and subtracting the interval keeps the leftover time.
        if( m_SkillTabAnime > -1 )
        {
            float time = 0.02f;
            m_SkillTabTimer += Time.deltaTime;
            if( m_SkillTabTimer >= time )
            {
                m_SkillTabTimer -= time;
                int max = 5;
                int id = 0;
                if( m_Type == TAB.BACK )
                {
                    // After the step is chosen, forward play uses frames 1 to 5 and BACK uses 5
                    // down to 1. For example, counter 0 gives frame 5 for BACK and frame 1
                    // otherwise, and after five steps the counter returns to -1.
                    id = max - m_SkillTabAnime;
                }
                else
                {
                    id = m_SkillTabAnime + 1;
                }
                ChangeSkillTabTexture( id );
                ++m_SkillTabAnime;
                if( m_SkillTabAnime >= max )
                {
                    m_SkillTabAnime = -1;
                }
            }
        }
    }
    
    private void StartSkillTabAnimation()
    {
        // A start request during a running animation is ignored, so repeated calls do not restart
        // it.
        if( m_SkillTabAnime == -1 )
        {
            m_SkillTabTimer = 0;
            m_SkillTabAnime = 0;
        }
    }
    
    private void ChangeSkillTabTexture( int id )
    {
    }
    
    private void UpdateSkillAttackFade()
    {
        // Alpha moves back and forth between 0 and 1, clamping and reversing at each end. For
        // example, 0.98 with a rate of +1 and a frame time of 0.03 gives 1.01, which is clamped to
        // 1 with the rate set to -1.
        if( m_SkillAttackFade )
        {
            m_SkillAttackFadeAlpha += ( m_SkillAttackFadeAdd * Time.deltaTime );
            if( m_SkillAttackFadeAdd >= 0.0f)
            {
                if( m_SkillAttackFadeAlpha >= 1.0f )
                {
                    m_SkillAttackFadeAlpha = 1.0f;
                    m_SkillAttackFadeAdd = -1.0f;
                }
            }
            else
            {
                if( m_SkillAttackFadeAlpha <= 0.0f )
                {
                    m_SkillAttackFadeAlpha = 0.0f;
                    m_SkillAttackFadeAdd = 1.0f;
                }
            }
            // Only sprite 6 receives the pulsing alpha.
            m_Sprite[6].SetAlpha( m_SkillAttackFadeAlpha );
        }
    }
}
