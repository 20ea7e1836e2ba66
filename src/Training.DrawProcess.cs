/*
 * Phase switching, scene exit and the show and hide routines for each process of the Training
 * screen, plus helpers for skill power, skill lists and training kind. Each SetDraw routine makes
 * one process's sprites, buttons, text, numbers and skill panels visible, then records that
 * process in m_Process. The matching ClearDraw routine hides them again. Most elements are shown
 * or hidden in inclusive ranges between two enum members, so the eSprite, eButton, eText and
 * eNumber members of each process must stay contiguous and in order. The changeProcess flag marks
 * the first entry into a process: it allows the opening animation to play and, for sorting, takes
 * a snapshot of the current settings.
 */
using UnityEngine;

//----------------------------------------------------------------------------
/*!
	@brief	トレーニング：フェーズ遷移、画面遷移、各処理の表示と消去.
*/
//----------------------------------------------------------------------------
public partial class Training : MonoBehaviour
{
	//------------------------------------------------------------------------
	// フェーズ遷移. next は FADE_IN / FADE_OUT / WAIT の後に進むフェーズ.
	//------------------------------------------------------------------------
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		m_Phase		= phase;
		m_NextPhase	= next;
		// Clearing m_InitPhase makes the next phase run its first-frame branch.
		m_InitPhase	= false;
	}

	//------------------------------------------------------------------------
	// 次のシーンへ. ユーザー情報を送ってからフェードアウトし NEXT_LEVEL で読み込む.
	//------------------------------------------------------------------------
	void TransNextScene( eNextScene scene )
	{
		// m_NextScene is stored for the later level load. The phase change alone starts the
		// user-data send.
		m_NextScene = scene;
		ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA_LAST );
	}

	//------------------------------------------------------------------------
	// メニュー側のウィンドウが開いている間は処理の入力を止める.
	//------------------------------------------------------------------------
	void SetDisableInputProcess( bool disable )
	{
		// Both flags always hold the same value after this call.
		m_DisableInputProcess	= disable;
		m_DisableInput			= disable;
	}

	//------------------------------------------------------------------------
	// 暗幕の表示.
	//------------------------------------------------------------------------
	void SetVisibleBlack( bool visible )
	{
		m_Sprite[ (int)eSprite.BLACK ].SetVisible( visible );
	}

	//------------------------------------------------------------------------
	// 背景(2D)の表示.
	//------------------------------------------------------------------------
	void SetVisibleBG( bool visible )
	{
		// Every background sprite is updated, and an empty array does nothing.
		for( int i = 0; i < m_SpriteBG.Length; i++ )
		{
			m_SpriteBG[ i ].SetVisible( visible );
		}
	}

	//------------------------------------------------------------------------
	// 修練度が上限の技を選んだときのメッセージ.
	//------------------------------------------------------------------------
	void SetDispMessageDisciplineMax()
	{
		// The window opens at a fixed position and size with an empty string. The message is then
		// drawn by the MESSAGE text element instead of by the window.
		m_WindowMessage.SetPosition( 480.0f, 320.0f, -1.0f );
		m_WindowMessage.SetSize( 420.0f, 200.0f );
		m_WindowMessage.Open( string.Empty );

		// The text comes from the program text table. It is centred, in white, at scale 0.6,
		// placed just in front of the window.
		string text = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.TG_MESSAGE_LIMIT_SKILL_DISCIPLINE );
		m_Text[ (int)eText.MESSAGE ].SetText( text );
		m_Text[ (int)eText.MESSAGE ].SetAnchor( TextAnchor.MiddleCenter );
		m_Text[ (int)eText.MESSAGE ].transform.localPosition = new Vector3( 0.0f, 0.0f, -1.0f );
		m_Text[ (int)eText.MESSAGE ].gameObject.layer = 26;
		m_Text[ (int)eText.MESSAGE ].SetColor( 1.0f, 1.0f, 1.0f, 1.0f );
		m_Text[ (int)eText.MESSAGE ].SetSize( 0.6f );
		m_Text[ (int)eText.MESSAGE ].SetVisible( true );
	}

	//------------------------------------------------------------------------
	// 所持技の実効パワー(現在の修練度、スタイル、レベルでの威力)を算出する.
	//------------------------------------------------------------------------
	void SetSkillRealPower()
	{
		SkillInfo info = MonoSingleton<SkillInfo>.instance;
		UserData user = MonoSingleton<UserData>.instance;
		// Read once and used for every skill in the list.
		int condition = MenuCommon.GetPlayerDamageCondition();
		for( int i = 0; i < info.GetListDataMax(); i++ )
		{
			SkillInfoData data = info.GetListData( i );
			if( data == null ) continue;
			// Uses the user's current style, level, attack and combination bonuses and hurt
			// category, together with each skill's own Discipline, as the MAIN member. The
			// remaining zero arguments are constant.
			float damage = BattleConst.GetDamage( data.SkillId, user.Style, true, user.level,
				user.AttackUpRateFullPoint, user.CombinationUpSkillId, user.CombinationUpSkillNum,
				user.CombinationUpSkillAttack, user.HurtCategory, condition, 0, data.Discipline, BattleConst.eMemberType.MAIN, 0 );
			// The cast truncates toward zero; a damage of 123.9 is stored as 123.
			data.RealPower = (int)damage;
		}
	}

	//------------------------------------------------------------------------
	// 現在の並び順のリストから技IDの一覧を作る.
	//------------------------------------------------------------------------
	int[] CreateSkillIDList()
	{
		// Follows SkillInfo's list order, so the IDs come out in the current sort.
		SkillInfo info = MonoSingleton<SkillInfo>.instance;
		int max = info.GetListDataMax();
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>( max );
		for( int i = 0; i < max; i++ )
		{
			SkillInfoData data = info.GetListData( i );
			// Null entries are skipped, so the array can be shorter than GetListDataMax.
			if( data == null ) continue;
			list.Add( data.SkillId );
		}
		return list.ToArray();
	}

	//------------------------------------------------------------------------
	// 技の訓練の種類. 選択中のトレーナーの訓練表を技の修練度で引く.
	// (各訓練の修練度幅を先頭から足して、修練度が収まる訓練を使う)
	//------------------------------------------------------------------------
	MenuServerDataMan.eTrainingKind GetSkillTraining( int skillID )
	{
		// SQUAT is returned when the skill or trainer is missing, when the trainer has no training
		// table, or when the chosen ID falls outside the range of eTrainingKind.
		MenuServerDataMan.eTrainingKind kind = MenuServerDataMan.eTrainingKind.SQUAT;
		SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData( skillID );
		MenuServerDataMan.TrainerParam trainer = MenuServerDataMan.GetComponent().GetTrainerData( MonoSingleton<UserData>.instance.SelectTrainerID );
		if( skill == null || trainer == null || trainer.m_TrainingID == null || trainer.m_TrainingCount <= 0 )
		{
			return kind;
		}

		// The last entry is the default for a discipline beyond the total of all ranges.
		int trainingID = trainer.m_TrainingID[ trainer.m_TrainingCount - 1 ];
		int sum = 0;
		// The check is a strict less-than, so a discipline equal to a boundary belongs to the next
		// training. Example: ranges [10, 20, 30] with IDs [A, B, C]. A discipline of 9 gives A, 10
		// gives B, 25 gives B, and 60 never satisfies 60 < 60, so it keeps C.
		for( int i = 0; i < trainer.m_TrainingCount; i++ )
		{
			sum += trainer.m_TrainingDiscipline[ i ];
			if( skill.Discipline < sum )
			{
				trainingID = trainer.m_TrainingID[ i ];
				break;
			}
		}

		// An ID outside SQUAT..MAX leaves the SQUAT default.
		if( trainingID >= (int)MenuServerDataMan.eTrainingKind.SQUAT && trainingID < (int)MenuServerDataMan.eTrainingKind.MAX )
		{
			kind = (MenuServerDataMan.eTrainingKind)trainingID;
		}
		return kind;
	}

	//------------------------------------------------------------------------
	// 表示：各処理.
	//------------------------------------------------------------------------
	void SetVisibleSprite( eSprite first, eSprite last, bool visible )
	{
		// Both ends are inclusive; when first is after last, the loop does nothing.
		for( int i = (int)first; i <= (int)last; i++ )
		{
			m_Sprite[ i ].SetVisible( visible );
		}
	}

	void SetVisibleButton( eButton first, eButton last, bool visible )
	{
		for( int i = (int)first; i <= (int)last; i++ )
		{
			m_Button[ i ].SetVisible( visible );
		}
	}

	void SetVisibleText( eText first, eText last, bool visible )
	{
		for( int i = (int)first; i <= (int)last; i++ )
		{
			m_Text[ i ].SetVisible( visible );
		}
	}

	void PlayOpenAnime( eSprite sprite, bool changeProcess )
	{
		// Redraws that are not first entries, or runs where m_ProcessPlayAnimeStart is off, leave
		// the animation as it is. Otherwise it restarts from animation 0 and is sampled at once.
		if( changeProcess && m_ProcessPlayAnimeStart )
		{
			m_Sprite[ (int)sprite ].AnimPlay( 0 );
			m_Sprite[ (int)sprite ].AnimSample();
		}
	}

	void SetDrawSortSkill( bool changeProcess = false )
	{
		// A range of one sprite: only the sort window itself.
		SetVisibleSprite( eSprite.SORT_SKILL_WINDOW, eSprite.SORT_SKILL_WINDOW, true );
		PlayOpenAnime( eSprite.SORT_SKILL_WINDOW, changeProcess );
		SetVisibleButton( eButton.SORT_SKILL_TYPE_POWER, eButton.SORT_SKILL_ACT, true );
		// The two-platoon sort button belongs only to tag mode.
		if( !m_TagFlag )
		{
			m_Button[ (int)eButton.SORT_SKILL_TWO_PLATOONS ].SetVisible( false );
		}
		// Done only on first entry, so redrawing the open window does not overwrite the snapshot
		// with settings the user has since changed.
		if( changeProcess )
		{
			// 開いたときの並び順を覚えておき、閉じたときに比較する.
			m_OldSortSkillType	= m_SortSkillType;
			m_OldSortSkillLevel	= m_SortSkillLevel;
			// Copies element by element, so m_SortLimitedOnTimingFlag must be at least as long as
			// m_SortLimitedFlag.
			for( int i = 0; i < m_SortLimitedFlag.Length; i++ )
			{
				m_SortLimitedOnTimingFlag[ i ] = m_SortLimitedFlag[ i ];
			}
		}
		SetDispButtonToggleSortType( true );
		SetDispButtonToggleSortLevel( true );
		SetDispButtonSortLimited();
		// m_Process is set last, after every element is drawn.
		m_Process = eProcess.SORT_SKILL;
	}

	void SetDrawSelectTraining( bool changeProcess = false )
	{
		SetVisibleSprite( eSprite.SELECT_TRAINING_WINDOW_01, eSprite.SELECT_TRAINING_MESSAGE_02, true );
		PlayOpenAnime( eSprite.SELECT_TRAINING_WINDOW_01, changeProcess );

		// 所持していない技は「新規習得」の確認を通る.
		SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData( m_SelectSkillID );
		// An unknown skill counts as owned, so the ordinary training buttons are shown.
		bool newSkill = ( skill != null && skill.HaveFlag == false );
		m_Button[ (int)eButton.CONFIRM_TRAINING_PLAYER ].SetVisible( !newSkill );
		m_Button[ (int)eButton.CONFIRM_TRAINING_NJG ].SetVisible( !newSkill );
		m_Button[ (int)eButton.CONFIRM_RUN_NEW_SKILL ].SetVisible( newSkill );
		m_Button[ (int)eButton.CONFIRM_RUN_NEW_NJG ].SetVisible( newSkill );
		m_Button[ (int)eButton.CANCEL_SELECT_TRAINING ].SetVisible( true );

		m_Number[ (int)eNumber.SELECT_TRAINING_NJG ].SetVisible( true );
		// Shows the NJG cost held in m_TrainingNeedNJG.
		m_Number[ (int)eNumber.SELECT_TRAINING_NJG ].ChangeDisp( m_TrainingNeedNJG );

		int idx = (int)eInterface.SELECT_TRAINING_SKILL;
		m_InterfaceTrainingSkill[ idx ].SetActiveObject( true );
		m_InterfaceTrainingSkill[ idx ].ChangeDisp( m_SelectSkillID, m_SelectSkillGrowUpFlag );
		m_Process = eProcess.SELECT_TRAINING;
	}

	void SetDrawConfirmTraining( bool changeProcess = false )
	{
		SetVisibleSprite( eSprite.CONFIRM_TRAINING_WINDOW_01, eSprite.CONFIRM_TRAINING_CHARACTER, true );
		PlayOpenAnime( eSprite.CONFIRM_TRAINING_WINDOW_01, changeProcess );
		SetVisibleButton( eButton.CONFIRM_TRAINING_START, eButton.CONFIRM_TRAINING_BACK, true );

		MenuServerDataMan.TrainerParam trainer = MenuServerDataMan.GetComponent().GetTrainerData( MonoSingleton<UserData>.instance.SelectTrainerID );
		if( trainer != null )
		{
			ChangeTrainerPhoto( (int)eSprite.CONFIRM_TRAINING_CHARACTER, trainer.m_PicID, 1 );
			// NJG mode uses the trainer's special line, and every other mode uses the normal line.
			// Without a trainer, the message keeps its previous text but is still made visible.
			string serif = ( m_TrainingMode == MenuServerDataMan.eTrainingMode.NJG ) ? trainer.m_SpecialTrainingSerifText : trainer.m_NormalTrainingSerifText;
			m_Text[ (int)eText.CONFIRM_TRAINING_MESSAGE ].SetText( GetTrainerConvertText( serif, m_SelectSkillID ) );
		}
		m_Text[ (int)eText.CONFIRM_TRAINING_MESSAGE ].SetVisible( true );

		int idx = (int)eInterface.CONFIRM_TRAINING_SKILL;
		m_InterfaceTrainingSkill[ idx ].SetActiveObject( true );
		m_InterfaceTrainingSkill[ idx ].ChangeDisp( m_SelectSkillID, m_SelectSkillGrowUpFlag );
		m_Process = eProcess.CONFIRM_TRAINING;
	}

	void SetDrawConfirmLernNewSkill( bool changeProcess = false )
	{
		SetVisibleSprite( eSprite.CONFIRM_LERN_NEW_SKILL_WINDOW_01, eSprite.CONFIRM_LERN_NEW_SKILL_LOGO, true );
		PlayOpenAnime( eSprite.CONFIRM_LERN_NEW_SKILL_WINDOW_01, changeProcess );
		SetVisibleButton( eButton.CONFIRM_LERN_NEW_SKILL_START, eButton.CONFIRM_LERN_NEW_SKILL_BACK, true );
		m_Text[ (int)eText.CONFIRM_LERN_NEW_SKILL_MESSAGE ].SetVisible( true );
		m_Icon[ (int)eIcon.CONFIRM_LERN_NEW_SKILL_ARROW ].SetVisible( true );

		m_InterfaceTrainingSkill[ (int)eInterface.CONFIRM_LERN_NEW_SKILL_BEFORE_SKILL ].SetActiveObject( true );
		m_InterfaceTrainingSkill[ (int)eInterface.CONFIRM_LERN_NEW_SKILL_BEFORE_SKILL ].ChangeDisp( m_SelectSkillID, m_SelectSkillGrowUpFlag );
		// A positive m_ChangeSkillID is shown as the result. Zero or below shows the selected
		// skill on both sides.
		int after = ( m_ChangeSkillID > 0 ) ? m_ChangeSkillID : m_SelectSkillID;
		m_InterfaceTrainingSkill[ (int)eInterface.CONFIRM_LERN_NEW_SKILL_AFTER_SKILL ].SetActiveObject( true );
		m_InterfaceTrainingSkill[ (int)eInterface.CONFIRM_LERN_NEW_SKILL_AFTER_SKILL ].ChangeDisp( after, m_SelectSkillGrowUpFlag );
		m_Process = eProcess.CONFIRM_LERN_NEW_SKILL;
	}

	/// <summary>
	/// The fade processes draw nothing of their own; only m_Process changes, and their ClearDraw
	/// routines are empty.
	/// </summary>
	void SetDrawTrainingStartFade( bool changeProcess = false )
	{
		m_Process = eProcess.TRAINING_START_FADE;
	}

	void SetDrawPlayTraining( bool changeProcess = false )
	{
		SetVisibleSprite( eSprite.PLAY_TRAINING_FRAME_SKILL, eSprite.PLAY_TRAINING_TIME_SEC_10, true );
		// Inclusive range from the current count to the minutes digit.
		for( int i = (int)eNumber.PLAY_TRAINING_COUNT_NOW; i <= (int)eNumber.PLAY_TRAINING_TIME_MIN; i++ )
		{
			m_Number[ i ].SetVisible( true );
		}
		int idx = (int)eInterface.INTERFACE_PLAY_TRAINING_SKILL;
		m_InterfaceTrainingSkill[ idx ].SetActiveObject( true );
		m_InterfaceTrainingSkill[ idx ].ChangeDisp( m_SelectSkillID, m_SelectSkillGrowUpFlag );
		m_Process = eProcess.PLAY_TRAINING;
	}

	void SetDrawTimingTraining( bool changeProcess = false )
	{
		SetVisibleSprite( eSprite.TIMING_TRAINING_FRAME_SKILL, eSprite.TIMING_TRAINING_POINT_TOTAL_VINCULUM, true );
		for( int i = (int)eNumber.TIMING_TRAINING_POINT_NOW; i <= (int)eNumber.TIMING_TRAINING_POINT_TOTAL_MAX; i++ )
		{
			m_Number[ i ].SetVisible( true );
		}
		int idx = (int)eInterface.INTERFACE_TIMING_TRAINING_SKILL;
		m_InterfaceTrainingSkill[ idx ].SetActiveObject( true );
		m_InterfaceTrainingSkill[ idx ].ChangeDisp( m_SelectSkillID, m_SelectSkillGrowUpFlag );
		m_Process = eProcess.TIMING_TRAINING;
	}

	void SetDrawSpecialTraining( bool changeProcess = false )
	{
		SetVisibleSprite( eSprite.SPECIAL_TRAINING_FRAME_SKILL, eSprite.SPECIAL_TRAINING_LOGO_FLASH, true );
		// Each logo object is activated and its animation started without sampling.
		// ClearDrawSpecialTraining reactivates the same range before hiding it.
		for( int i = (int)eSprite.SPECIAL_TRAINING_LOGO_00; i <= (int)eSprite.SPECIAL_TRAINING_LOGO_FLASH; i++ )
		{
			m_Sprite[ i ].gameObject.SetActive( true );
			m_Sprite[ i ].AnimPlay( 0 );
		}
		int idx = (int)eInterface.INTERFACE_SPECIAL_TRAINING_SKILL;
		m_InterfaceTrainingSkill[ idx ].SetActiveObject( true );
		m_InterfaceTrainingSkill[ idx ].ChangeDisp( m_SelectSkillID, m_SelectSkillGrowUpFlag );
		m_Process = eProcess.SPECIAL_TRAINING;
	}

	void SetDrawFinishTraining( bool changeProcess = false )
	{
		SetVisibleSprite( eSprite.FINISH_TRAINING_WINDOW_01, eSprite.FINISH_TRAINING_COUNT_TOTAL_VINCULUM, true );
		PlayOpenAnime( eSprite.FINISH_TRAINING_WINDOW_01, changeProcess );
		// Close and retry are shown, while the yes/no pair of the retry question starts hidden.
		SetVisibleButton( eButton.FINISH_TRAINING_CLOSE, eButton.FINISH_TRAINING_RETRY, true );
		SetVisibleButton( eButton.FINISH_TRAINING_RETRY_NO, eButton.FINISH_TRAINING_RETRY_YES, false );
		m_Text[ (int)eText.FINISH_TRAINING_MESSAGE ].SetVisible( true );
		m_Number[ (int)eNumber.FINISH_TRAINING_COUNT_TOTAL_NOW ].SetVisible( true );
		m_Number[ (int)eNumber.FINISH_TRAINING_COUNT_TOTAL_NOW ].ChangeDisp( m_TrainingTotalPushCount );
		m_Number[ (int)eNumber.FINISH_TRAINING_COUNT_TOTAL_MAX ].SetVisible( true );
		// Shows the total push count next to the count needed to level up.
		m_Number[ (int)eNumber.FINISH_TRAINING_COUNT_TOTAL_MAX ].ChangeDisp( m_TrainingLevelUpCount );
		int idx = (int)eInterface.FINISH_TRAINING_SKILL;
		m_InterfaceTrainingSkill[ idx ].SetActiveObject( true );
		m_InterfaceTrainingSkill[ idx ].ChangeDisp( m_SelectSkillID, m_SelectSkillGrowUpFlag );
		m_Process = eProcess.FINISH_TRAINING;
	}

	void SetDrawLevelUpSkillStart( bool changeProcess = false )
	{
		SetVisibleSprite( eSprite.LEVEL_UP_SKILL_START_LOGO, eSprite.LEVEL_UP_SKILL_START_LOGO_FLASH, true );
		for( int i = (int)eSprite.LEVEL_UP_SKILL_START_LOGO; i <= (int)eSprite.LEVEL_UP_SKILL_START_LOGO_FLASH; i++ )
		{
			m_Sprite[ i ].AnimPlay( 0 );
			m_Sprite[ i ].AnimSample();
		}
		m_Process = eProcess.LEVEL_UP_SKILL_START;
	}

	void SetDrawLevelUpSkill( bool changeProcess = false )
	{
		SetVisibleSprite( eSprite.LEVEL_UP_SKILL_WINDOW_01, eSprite.LEVEL_UP_SKILL_CHARACTER, true );
		PlayOpenAnime( eSprite.LEVEL_UP_SKILL_WINDOW_01, changeProcess );
		SetVisibleButton( eButton.LEVEL_UP_SKILL_CLOSE, eButton.LEVEL_UP_SKILL_RETRY, true );
		SetVisibleButton( eButton.LEVEL_UP_SKILL_RETRY_NO, eButton.LEVEL_UP_SKILL_RETRY_YES, false );
		m_Text[ (int)eText.LEVEL_UP_SKILL_MESSAGE ].SetVisible( true );
		m_Icon[ (int)eIcon.LEVEL_UP_SKILL_ARROW ].SetVisible( true );

		// 訓練前と訓練後の修練度を並べて表示する.
		MenuServerDataMan.SkillDisciplineParam param = MenuServerDataMan.GetComponent().GetSkillDisciplineData();
		InterfaceTrainingSkill before = m_InterfaceTrainingSkill[ (int)eInterface.LEVEL_UP_BEFORE_SKILL ];
		InterfaceTrainingSkill after = m_InterfaceTrainingSkill[ (int)eInterface.LEVEL_UP_AFTER_SKILL ];
		before.SetActiveObject( true );
		after.SetActiveObject( true );
		before.ChangeDisp( m_SelectSkillID, m_SelectSkillGrowUpFlag );
		// The after panel is drawn with the SUCCESS kind.
		after.ChangeDisp( m_SelectSkillID, m_SelectSkillGrowUpFlag, InterfaceTrainingSkill.eKind.SUCCESS );
		if( param != null )
		{
			// The discipline points are truncated to int for display.
			before.ChangeDispDiscipline( param.m_SkillBeforeDiscipline, (int)param.m_SkillBeforeDisciplinePoint );
			after.ChangeDispDiscipline( param.m_SkillAfterDiscipline, (int)param.m_SkillAfterDisciplinePoint );
		}
		m_Process = eProcess.LEVEL_UP_SKILL;
	}

	void SetDrawTrainingFinishFade( bool changeProcess = false )
	{
		m_Process = eProcess.TRAINING_FINISH_FADE;
	}

	//------------------------------------------------------------------------
	// 消去：各処理.
	//------------------------------------------------------------------------
	void ClearDrawSelectSkill()
	{
		// Hides the skill selection screen together with its item window and scroll buttons.
		SetVisibleSprite( eSprite.SELECT_SKILL_TITLE, eSprite.SELECT_SKILL_BAR_BASE, false );
		SetVisibleButton( eButton.SELECT_SKILL_SELECT_TRAINER, eButton.SELECT_SKILL_SORT, false );
		m_Text[ (int)eText.SELECT_SKILL_CHARACTER_SERIF ].SetVisible( false );
		m_ItemWindow[ (int)eItemWindow.SINGLE ].SetVisible( false );
		m_ScrollButton[ (int)eScrollButton.SELECT_SKILL ].SetVisible( false );
	}

	void ClearDrawSelectTrainer()
	{
		SetVisibleSprite( eSprite.SELECT_TRAINER_WINDOW_01, eSprite.SELECT_TRAINER_SELECT_NAME_PLATE_02, false );
		m_Button[ (int)eButton.SELECT_TRAINER_OK ].SetVisible( false );
		SetVisibleText( eText.SELECT_TRAINER_CHARACTER_NAME_00, eText.SELECT_TRAINER_CHARACTER_SERIF, false );
	}

	void ClearDrawSortSkill()
	{
		SetVisibleSprite( eSprite.SORT_SKILL_WINDOW, eSprite.SORT_SKILL_WINDOW, false );
		SetVisibleButton( eButton.SORT_SKILL_TYPE_POWER, eButton.SORT_SKILL_ACT, false );
	}

	void ClearDrawSelectTraining()
	{
		SetVisibleSprite( eSprite.SELECT_TRAINING_WINDOW_01, eSprite.SELECT_TRAINING_MESSAGE_02, false );
		SetVisibleButton( eButton.SELECT_TRAINING_01, eButton.SELECT_TRAINING_BACK, false );
		m_Number[ (int)eNumber.SELECT_TRAINING_NJG ].SetVisible( false );
		m_InterfaceTrainingSkill[ (int)eInterface.SELECT_TRAINING_SKILL ].SetActiveObject( false );
	}

	void ClearDrawConfirmTraining()
	{
		SetVisibleSprite( eSprite.CONFIRM_TRAINING_WINDOW_01, eSprite.CONFIRM_TRAINING_CHARACTER, false );
		SetVisibleButton( eButton.CONFIRM_TRAINING_START, eButton.CONFIRM_TRAINING_BACK, false );
		m_Text[ (int)eText.CONFIRM_TRAINING_MESSAGE ].SetVisible( false );
		m_InterfaceTrainingSkill[ (int)eInterface.CONFIRM_TRAINING_SKILL ].SetActiveObject( false );
	}

	void ClearDrawConfirmLernNewSkill()
	{
		SetVisibleSprite( eSprite.CONFIRM_LERN_NEW_SKILL_WINDOW_01, eSprite.CONFIRM_LERN_NEW_SKILL_LOGO, false );
		SetVisibleButton( eButton.CONFIRM_LERN_NEW_SKILL_START, eButton.CONFIRM_LERN_NEW_SKILL_BACK, false );
		m_Text[ (int)eText.CONFIRM_LERN_NEW_SKILL_MESSAGE ].SetVisible( false );
		m_Icon[ (int)eIcon.CONFIRM_LERN_NEW_SKILL_ARROW ].SetVisible( false );
		m_InterfaceTrainingSkill[ (int)eInterface.CONFIRM_LERN_NEW_SKILL_BEFORE_SKILL ].SetActiveObject( false );
		m_InterfaceTrainingSkill[ (int)eInterface.CONFIRM_LERN_NEW_SKILL_AFTER_SKILL ].SetActiveObject( false );
	}

	void ClearDrawTrainingStartFade()
	{
	}

	void ClearDrawPlayTraining()
	{
		// The shared count-down and finish logos are hidden along with this process's own range.
		SetVisibleSprite( eSprite.COMMON_TRAINING_LOGO_COUNT_3, eSprite.COMMON_TRAINING_LOGO_FINISH_FLASH_01, false );
		SetVisibleSprite( eSprite.PLAY_TRAINING_FRAME_SKILL, eSprite.PLAY_TRAINING_LOGO_BONUS, false );
		for( int i = (int)eNumber.PLAY_TRAINING_COUNT_NOW; i <= (int)eNumber.PLAY_TRAINING_BONUS; i++ )
		{
			m_Number[ i ].SetVisible( false );
		}
		m_InterfaceTrainingSkill[ (int)eInterface.INTERFACE_PLAY_TRAINING_SKILL ].SetActiveObject( false );
	}

	void ClearDrawTimingTraining()
	{
		SetVisibleSprite( eSprite.COMMON_TRAINING_LOGO_COUNT_3, eSprite.COMMON_TRAINING_LOGO_FINISH_FLASH_01, false );
		SetVisibleSprite( eSprite.TIMING_TRAINING_FRAME_SKILL, eSprite.TIMING_TRAINING_LOGO_BONUS, false );
		// The total-point range is set active before it is hidden, so the next
		// SetDrawTimingTraining finds active objects.
		for( int i = (int)eSprite.TIMING_TRAINING_FRAME_POINT_TOTAL; i <= (int)eSprite.TIMING_TRAINING_POINT_TOTAL_VINCULUM; i++ )
		{
			// 結果表示で非アクティブにしたものを戻しておく.
			m_Sprite[ i ].gameObject.SetActive( true );
			m_Sprite[ i ].SetVisible( false );
		}
		for( int i = (int)eNumber.TIMING_TRAINING_POINT_NOW; i <= (int)eNumber.TIMING_TRAINING_BONUS; i++ )
		{
			m_Number[ i ].SetVisible( false );
		}
		m_InterfaceTrainingSkill[ (int)eInterface.INTERFACE_TIMING_TRAINING_SKILL ].SetActiveObject( false );
	}

	void ClearDrawSpecialTraining()
	{
		// The logos are reactivated first, so they end up active but invisible.
		for( int i = (int)eSprite.SPECIAL_TRAINING_LOGO_00; i <= (int)eSprite.SPECIAL_TRAINING_LOGO_FLASH; i++ )
		{
			m_Sprite[ i ].gameObject.SetActive( true );
		}
		SetVisibleSprite( eSprite.SPECIAL_TRAINING_FRAME_SKILL, eSprite.SPECIAL_TRAINING_LOGO_FLASH, false );
		m_InterfaceTrainingSkill[ (int)eInterface.INTERFACE_SPECIAL_TRAINING_SKILL ].SetActiveObject( false );
	}

	void ClearDrawFinishTraining()
	{
		SetVisibleSprite( eSprite.FINISH_TRAINING_WINDOW_01, eSprite.FINISH_TRAINING_LOGO, false );
		// This button range runs through RETRY_YES, so it also hides the yes/no pair of the retry
		// question.
		SetVisibleButton( eButton.FINISH_TRAINING_CLOSE, eButton.FINISH_TRAINING_RETRY_YES, false );
		m_Text[ (int)eText.FINISH_TRAINING_MESSAGE ].SetVisible( false );
		m_Number[ (int)eNumber.FINISH_TRAINING_COUNT_TOTAL_NOW ].SetVisible( false );
		m_Number[ (int)eNumber.FINISH_TRAINING_COUNT_TOTAL_MAX ].SetVisible( false );
		m_InterfaceTrainingSkill[ (int)eInterface.FINISH_TRAINING_SKILL ].SetActiveObject( false );
	}

	void ClearDrawLevelUpSkillStart()
	{
		SetVisibleSprite( eSprite.LEVEL_UP_SKILL_START_LOGO, eSprite.LEVEL_UP_SKILL_START_LOGO_FLASH, false );
	}

	void ClearDrawLevelUpSkill()
	{
		SetVisibleSprite( eSprite.LEVEL_UP_SKILL_WINDOW_01, eSprite.LEVEL_UP_SKILL_LOGO, false );
		// As in the finish process, this range includes the retry yes/no buttons.
		SetVisibleButton( eButton.LEVEL_UP_SKILL_CLOSE, eButton.LEVEL_UP_SKILL_RETRY_YES, false );
		m_Text[ (int)eText.LEVEL_UP_SKILL_MESSAGE ].SetVisible( false );
		m_Icon[ (int)eIcon.LEVEL_UP_SKILL_ARROW ].SetVisible( false );
		m_InterfaceTrainingSkill[ (int)eInterface.LEVEL_UP_BEFORE_SKILL ].SetActiveObject( false );
		m_InterfaceTrainingSkill[ (int)eInterface.LEVEL_UP_AFTER_SKILL ].SetActiveObject( false );
	}

	/// <summary>
	/// Empty because the finish fade process draws nothing.
	/// </summary>
	void ClearDrawTrainingFinishFade()
	{
	}
}
