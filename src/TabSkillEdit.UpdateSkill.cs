/*
 * Runs the per-frame input handling for each step of the skill edit menu: choosing a slot or deck,
 * browsing and explaining skills, confirming a sale, sorting, and browsing performances. Each
 * Update method reads buttons, swipes and list windows, and when input asks for another step it
 * calls SetDrawWaitEffect with the target eProcess instead of switching at once. UpdateWaitEffect
 * then waits 0.2 seconds, clears the drawing of flagged steps, moves m_NextProcess into m_Process
 * and reports CHANGE_PROCESS through m_Connect. The shared m_InputEnable flag is cleared by a
 * control that reacts, so later checks gated on it in the same call are skipped. Some paths set
 * m_ProcessPlayAnimeStart, m_ProcessPlayAnimeEnd and m_ProcessClearDraw before requesting a step,
 * and results meant for the owner, such as a sale or a new-item selection, are written into
 * m_Connect fields.
 */
using UnityEngine;

public partial class TabSkillEdit : MonoBehaviour
{
	// 待機演出.
	private void UpdateWaitEffect()
	{
		// process_end stays false when m_NextProcess is NULL or any value not listed in the
		// switch, so no transition happens until a listed step has been requested.
		bool	process_end = false;
		// m_InitProcess only records that this wait has started; it is cleared again when the
		// transition completes.
		if( !m_InitProcess ) {
			// 初回設定.
			m_InitProcess = true;
		}
		// 演出完了待ち.
		m_ProcessTimer += Time.deltaTime;
		// The timer sums Time.deltaTime each call, so a listed step ends on the first frame at or
		// after 0.2 seconds, about the 12th frame at 60 frames per second.
		switch( m_NextProcess ) {
		case eProcess.SELECT_SLOT:				process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.SELECT_SKILL:				process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.EXPLAIN_SKILL:			process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.CONFIRM_SELL_SKILL:		process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.SORT_SKILL:				process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.SELECT_PERFORMANCE:		process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.EXPLAIN_PERFORMANCE:		process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.SELECT_VOICE:				process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.EXPLAIN_VOICE:			process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.CONFIRM_BUY_SKILL:		process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.CONFIRM_BUY_PERFORMANCE:	process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.CONFIRM_BUY_VOICE:		process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		case eProcess.CONFIRM_COMP_SET:			process_end = ( m_ProcessTimer >= 0.2f ) ? true : false;	break;
		}
		// The clearing block below runs only when m_ProcessClearDraw is set; paths that set it
		// false, such as opening the sort window, leave the earlier screen drawn under the new
		// one.
		if( process_end ) {
			// 描画設定解除.
			if( m_ProcessClearDraw ) {
				// Each flag index i is cast to the eProcess of the same value, and only flagged
				// steps have their drawing cleared; an index with no matching case does nothing.
				for( int i=0;i<14;i++ ) {
					if( m_CancelProcessFlag[i] ) {
						switch( (eProcess)i ) {
						case eProcess.SELECT_SLOT:				ClearDrawSelectSlot();					break;
						case eProcess.SELECT_SKILL:				ClearDrawSelectSkill();					break;
						case eProcess.EXPLAIN_SKILL:			ClearDrawExplainSkill();				break;
						case eProcess.CONFIRM_SELL_SKILL:		ClearDrawConfirmSellSkill();			break;
						case eProcess.SORT_SKILL:				ClearDrawSortSkill();					break;
						case eProcess.SELECT_PERFORMANCE:		ClearDrawSelectPerformance();			break;
						case eProcess.EXPLAIN_PERFORMANCE:		ClearDrawExplainPerformance();			break;
						case eProcess.SELECT_VOICE:				ClearDrawSelectVoice();					break;
						case eProcess.EXPLAIN_VOICE:			ClearDrawExplainVoice();				break;
						case eProcess.CONFIRM_BUY_SKILL:		ClearDrawConfirmBuySkill();				break;
						case eProcess.CONFIRM_BUY_PERFORMANCE:	ClearDrawConfirmBuyPerformance();		break;
						case eProcess.CONFIRM_BUY_VOICE:		ClearDrawConfirmBuyVoice();				break;
						case eProcess.CONFIRM_COMP_SET:			ClearDrawConfirmCompSet();				break;
						}
					}
				}
			}
			// 演出完了.
			m_Process = m_NextProcess;
			// After m_Process takes the requested step, m_NextProcess goes back to NULL so this
			// wait does nothing further until another step is requested.
			m_NextProcess = eProcess.NULL;
			// All clear flags are dropped so they do not carry over into the next transition.
			for( int i=0;i<14;i++ ) {
				m_CancelProcessFlag[i] = false;
			}
			m_InitProcess = false;
			m_ProcessTimer = 0.0f;
			// The animation and clear-draw flags return to true as the default for the next
			// request, and the owner is then told through m_Connect.m_Condition that the step
			// changed.
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = true;
			m_ProcessClearDraw = true;
			// 状態変更.
			m_Connect.m_Condition = eCondition.CHANGE_PROCESS;
		}
	}


	// スロット選択.
	private void UpdateSelectSlot()
	{
		// button_down makes the method return right after a slot or deck button fires, so the
		// later button groups are not checked.
		bool	button_down = false;

		m_Connect.m_EnableControl3D = true;

		// [INPUT_SKILL]
		// スワイプ入力.
		int	select_skill_swipe = 1;
		// Swipe index 1 pages decks horizontally: a negative value goes to the next deck and a
		// positive one to the previous, bounded to 0 through DeckNum-1, so with DeckNum 3 and
		// SelectDeck 2 a negative swipe does nothing.
		m_InputSwipe[select_skill_swipe].Update( m_InputEnable );
		if( m_InputSwipe[select_skill_swipe].IsEndSlide() ) {
			float	swipe = m_InputSwipe[select_skill_swipe].GetSwipeScrollH();
			if( swipe < 0.0f ) {
				if( MonoSingleton<UserData>.instance.SelectDeck < MonoSingleton<UserData>.instance.DeckNum-1 ) {
					// Clearing m_InputEnable here makes every button loop below skip on this call.
					m_InputEnable = false;
					MonoSingleton<UserData>.instance.SelectDeck ++;
					// ApplyFullParam recomputes parameters for the newly selected deck before
					// SetDrawSelectSlot redraws the slots.
					MonoSingleton<UserData>.instance.ApplyFullParam();
					SetDrawSelectSlot( false );
					CloseMessage();
					SetSkillAttackFade( false );
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				}
			} else if( swipe > 0.0f ) {
				if( 0 < MonoSingleton<UserData>.instance.SelectDeck ) {
					m_InputEnable = false;
					MonoSingleton<UserData>.instance.SelectDeck --;
					MonoSingleton<UserData>.instance.ApplyFullParam();
					SetDrawSelectSlot( false );
					CloseMessage();
					SetSkillAttackFade( false );
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				}
			}
		}

		// [INPUT_SKILL_SLOT]
		int	select_skill_slot_start	= 0;
		int	select_skill_slot_end	= 2;
		// Buttons 0 to 2 are the three skill slots; the loop index becomes m_SelectSlot, which the
		// skill screens later use to index m_SelectItem.
		for( int i=select_skill_slot_start;i<=select_skill_slot_end;i++ ) {
			if( m_InputEnable ) {
				if( m_Button[i].IsButton() ) {
					button_down = true;
					m_InputEnable = false;
					m_SelectSlot = i;
					SetWindowCameraRect( true, false );
					SetDrawWaitEffect( eProcess.SELECT_SKILL, true );
					CloseMessage();
					SetSkillAttackFade( false );
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				} else if( m_Button[i].IsDown() ) {
					// A button that is only held down clears m_InputEnable and stops the loop
					// without acting, so no other gated control reacts on this call.
					m_InputEnable = false;
					break;
				}
			}
		}
		if( button_down ) {
			return;
		}

		// [INPUT_PERFORMANCE_SLOT]
		int	select_performance_slot_start	= 3;
		int	select_performance_slot_end		= 3;
		for( int i=select_performance_slot_start;i<=select_performance_slot_end;i++ ) {
			if( m_InputEnable ) {
				if( m_Button[i].IsButton() ) {
					button_down = true;
					m_InputEnable = false;
					// The performance and voice groups each hold one button, so m_SelectSlot is
					// set to the fixed 3 or 4, and SetDrawWaitEffect gets no second argument,
					// unlike the skill slots.
					m_SelectSlot = 3;
					SetWindowCameraRect( true, false );
					SetDrawWaitEffect( eProcess.SELECT_PERFORMANCE );
					CloseMessage();
					SetSkillAttackFade( false );
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				} else if( m_Button[i].IsDown() ) {
					m_InputEnable = false;
					break;
				}
			}
		}
		if( button_down ) {
			return;
		}

		// [INPUT_VOICE_SLOT]
		int	select_voice_slot_start		= 4;
		int	select_voice_slot_end		= 4;
		for( int i=select_voice_slot_start;i<=select_voice_slot_end;i++ ) {
			if( m_InputEnable ) {
				if( m_Button[i].IsButton() ) {
					button_down = true;
					m_InputEnable = false;
					m_SelectSlot = 4;
					SetWindowCameraRect( true, false );
					SetDrawWaitEffect( eProcess.SELECT_VOICE );
					CloseMessage();
					SetSkillAttackFade( false );
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				} else if( m_Button[i].IsDown() ) {
					m_InputEnable = false;
					break;
				}
			}
		}
		if( button_down ) {
			return;
		}

		// Buttons 5 and 6 step the deck down or up and clamp at the ends, so pressing 5 at deck 0
		// keeps deck 0 but still redraws and plays the sound.
		int	select_deck_start	= 5;
		int	select_deck_end		= 6;
		for( int i=select_deck_start;i<=select_deck_end;i++ ) {
			if( m_InputEnable ) {
				if( m_Button[i].IsButton() ) {
					button_down = true;
					m_InputEnable = false;
					if( i == select_deck_start ) {
						MonoSingleton<UserData>.instance.SelectDeck = ( 0 < MonoSingleton<UserData>.instance.SelectDeck ) ? MonoSingleton<UserData>.instance.SelectDeck-1 : 0;
					} else {
						MonoSingleton<UserData>.instance.SelectDeck = ( MonoSingleton<UserData>.instance.SelectDeck < MonoSingleton<UserData>.instance.DeckNum-1 ) ? MonoSingleton<UserData>.instance.SelectDeck+1 : MonoSingleton<UserData>.instance.DeckNum-1;
					}
					MonoSingleton<UserData>.instance.ApplyFullParam();
					SetDrawSelectSlot( false );
					CloseMessage();
					SetSkillAttackFade( false );
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					break;
				} else if( m_Button[i].IsDown() ) {
					m_InputEnable = false;
					break;
				}
			}
		}
		if( button_down ) {
			return;
		}

		// [コンボアイコン入力]
		if( m_InputEnable ) {
			// UpdateInpuComboIcon takes and returns the input-enable state, so a combo icon that
			// uses the touch blocks later input.
			m_InputEnable = UpdateInpuComboIcon( m_InputEnable );
		}

		// デッキ変更ボタンアニメーション.
		if( m_EnableSelectDeckL ) {
			// While m_EnableSelectDeckL or m_EnableSelectDeckR is set, the matching PUSH animation
			// is restarted whenever it is not already playing, keeping it repeating.
			if( !m_Button[5].IsAnim( (int)GameButton.eButtonAnimation.PUSH ) ) {
				m_Button[5].AnimPlay( (int)GameButton.eButtonAnimation.PUSH );
			}
		}
		if( m_EnableSelectDeckR ) {
			if( !m_Button[6].IsAnim( (int)GameButton.eButtonAnimation.PUSH ) ) {
				m_Button[6].AnimPlay( (int)GameButton.eButtonAnimation.PUSH );
			}
		}
	}


	// スキル選択.
	private void UpdateSelectSkill()
	{
		// select_skill_flag marks a call where nothing in the list is touched, so the preview
		// falls back to the equipped skill.
		bool		select_skill_flag	= false;
		bool		button_down			= false;

		m_Connect.m_EnableControl3D = true;

		// [INPUT_BACK]
		// 戻るボタン入力.
		int	button_back	= 7;
		// The back button returns to slot selection and ends this call before the sort button and
		// the list are looked at.
		if( m_InputEnable ) {
			if( m_Button[button_back].IsButton() ) {
				button_down = true;
				m_InputEnable = false;
				SetDrawWaitEffect( eProcess.SELECT_SLOT );
				CloseMessage();
				SetSkillAttackFade( false );
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			} else if( m_Button[button_back].IsDown() ) {
				m_InputEnable = false;
			}
		}
		if( button_down ) {
			return;
		}

		// [INPUT_SKILL_SORT]
		int	button_sort = 8;
		if( m_InputEnable ) {
			if( m_Button[button_sort].IsButton() ) {
				button_down = true;
				// The sort canvas is shown first and SORT_SKILL is requested with
				// m_ProcessClearDraw false, so UpdateWaitEffect leaves the skill list drawn
				// beneath the sort window.
				m_SortWindow.SetCanvasVisible( true );
				m_InputEnable = false;
				m_ProcessPlayAnimeStart = true;
				m_ProcessPlayAnimeEnd = false;
				m_ProcessClearDraw = false;
				SetDrawWaitEffect( eProcess.SORT_SKILL );
				CloseMessage();
				SetSkillAttackFade( false );
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			} else if( m_Button[button_sort].IsDown() ) {
				m_InputEnable = false;
			}
		}
		if( button_down ) {
			return;
		}

		// スキル選択.
		int	item_window_skill	= 0;
		int	input_skill			= 0;
		int	scroll_button_skill	= 0;
		// The code treats -1 from either lookup as no element chosen or touched.
		int chosen_element = m_ItemWindow[item_window_skill].GetCursorElement();
		int touch_element = m_ItemWindow[item_window_skill].GetTouchCursorElement();
		// A confirmed choice stores the element in m_TempSelectItem for the explanation step,
		// applies it to m_SelectSlot as a trial through ApplyFullParam, and opens EXPLAIN_SKILL
		// over the list, then pauses the list window for 0.5 seconds.
		if( chosen_element != -1 && m_ItemWindow[item_window_skill].IsChosenItem() ) {
			// 選択したとき.
			SkillInfoData	skill = MonoSingleton<SkillInfo>.instance.GetData( chosen_element );
			m_TempSelectItem = chosen_element;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = false;
			m_ProcessClearDraw = false;
			MonoSingleton<UserData>.instance.ApplyFullParam( m_SelectSlot, chosen_element );
			SetDrawWaitEffect( eProcess.EXPLAIN_SKILL );
			// 新規スキルか.
			if( skill != null && skill.NewFlag ) {
				// A skill whose NewFlag is set also reports SELECT_NEW_SKILL and its ID to the
				// owner through m_Connect.
				m_Connect.m_Condition = eCondition.SELECT_NEW_SKILL;
				m_Connect.m_SelectItemID = chosen_element;
			}
			m_ItemWindow[item_window_skill].SetDisableTime( 0.5f );
			CloseMessage();
			SetSkillAttackFade( false );
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		} else if( m_TouchSkillID != touch_element ) {
			// 触ったとき.
			if( touch_element == -1 ) {
				// This preview runs only when the touched element differs from m_TouchSkillID; a
				// touch of -1 falls back to the skill equipped in the current slot.
				select_skill_flag = true;
				touch_element = m_SelectItem[m_SelectSlot];
			}
			// パワー計算.
			MonoSingleton<UserData>.instance.ApplyFullParam( m_SelectSlot, touch_element );
			// Damage for the equipped and the touched skill uses the same condition value, after
			// ApplyFullParam has put the touched skill in the slot. For example, equipped 120 and
			// touched 150 give dalta_power 30, so the gauge goes from m_EquipPower to
			// m_EquipPower+30; on the fallback both are the same skill and the delta is 0.
			int	condition	= MenuCommon.GetPlayerDamageCondition();	// 自分への評価値
			int	select_skill_last_power	= (int)GetDamage( m_SelectItem[m_SelectSlot], condition );
			int	select_skill_power		= (int)GetDamage( touch_element, condition );
			int	dalta_power				= select_skill_power-select_skill_last_power;
			// セレクト画面の表示切り替え.
			m_TouchSkillID = touch_element;
			if( select_skill_flag ) {
				m_Number[(int)eSkillNext.POWER].ChangeDisp( select_skill_last_power );
				ChangeDispUserTotalPowerUpRate( m_TouchSkillID );
				// When falling back, the regulation display gets the three equipped skills
				// unchanged.
				int[]	select_element = new int[3]{ m_SelectItem[0], m_SelectItem[1], m_SelectItem[2] };
				SetDispSelectSkillRegulationLimit( true, select_element );
			} else {
				m_Number[(int)eSkillNext.POWER].ChangeDisp( select_skill_power );
				ChangeDispUserTotalPowerUpRate( touch_element );
				// When previewing, only the entry for the slot being edited is replaced by the
				// touched skill; with m_SelectSlot equal to SKILL_2 and equipped {4,9,7}, touching
				// 12 gives {4,12,7}.
				int[]	select_element = new int[3]{ m_SelectSlot==(int)eSelectSlot.SKILL_1 ? m_TouchSkillID : m_SelectItem[0], m_SelectSlot==(int)eSelectSlot.SKILL_2 ? m_TouchSkillID : m_SelectItem[1], m_SelectSlot==(int)eSelectSlot.SKILL_3 ? m_TouchSkillID : m_SelectItem[2] };
				SetDispSelectSkillRegulationLimit( true, select_element );
			}
            m_GaugeMeter[0].ChangeDisp( m_EquipPower, m_EquipPower+dalta_power );
			if(select_skill_flag) {
				// Passing -1 and 0 shows the combo for the current setup with no trial skill;
				// otherwise the touched skill is tried in m_SelectSlot.
				SetDispCombo( MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0 );
			} else {
				SetDispCombo( MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, m_SelectSlot, touch_element );
			}
			// 元に戻す.
			if( select_skill_flag ) {
				// Resetting m_TouchSkillID to -1 makes the next untouched call match a
				// touch_element of -1, so the fallback runs once instead of every frame.
				m_TouchSkillID = -1;
			} else {
				CloseMessage();
				SetSkillAttackFade( false );
			}
		}
		// While the list window is taking input, other gated controls are blocked for the rest of
		// this call.
		m_InputEnable &= (m_ItemWindow[item_window_skill].IsInput()) ? false : true;

		// アイテム窓の入力.
		bool	inputV = false;
		m_InputSwipe[input_skill].Update( true );	// リストクリック対応のため、操作不能時間でも受け付ける.
		// The swipe is updated even with input disabled, and its vertical scroll is copied to
		// m_Scroll and the list window on every call.
		m_Scroll[input_skill] = m_InputSwipe[input_skill].GetScrollV();
		m_ItemWindow[item_window_skill].SetScrollV( m_Scroll[input_skill] );
		m_InputEnable &= (m_InputSwipe[input_skill].IsInput()) ? false : true;
		inputV |= m_InputSwipe[input_skill].IsInput();

		// スクロールボタン.
		bool	scroll_button	= false;
		scroll_button = m_ScrollButton[scroll_button_skill].UpdateInput( m_InputEnable );
		m_InputEnable &= (scroll_button) ? false : true;

		// UI対応.
		if( inputV ) {
			// During a swipe the scroll bar rate is the current scroll divided by GetMinScrollV;
			// with a minimum of -400 and a scroll of -100 the rate is 0.25.
			float	max_y	= m_InputSwipe[input_skill].GetMinScrollV();
			float	rate_y	= MenuCommon.Division( m_Scroll[input_skill], max_y, 0.0f );
			m_ScrollButton[scroll_button_skill].ChangeDispRate( rate_y );
		} else if( scroll_button ) {
			// Dragging the scroll bar stops the swipe scroll and maps the rate back linearly: rate
			// 0 gives GetMaxScrollV and rate 1 gives GetMinScrollV, so with max 0, min -400 and
			// rate 0.25 the list goes to -100, matching the rate shown during a swipe.
			float	slider_rate		= m_ScrollButton[scroll_button_skill].GetMoveRate();
			m_InputSwipe[input_skill].StopScroll();
			float	min_y	= m_InputSwipe[input_skill].GetMinScrollV();
			float	max_y	= m_InputSwipe[input_skill].GetMaxScrollV();
			float	scroll_v = max_y + ( min_y-max_y )*slider_rate;
			m_InputSwipe[input_skill].SetScrollV( scroll_v );
			m_ItemWindow[item_window_skill].SetScrollV( scroll_v );
		} else {
			// With neither input active, the bar is still updated from the scroll value so it
			// follows any change made without a touch.
			float	max_y	= m_InputSwipe[input_skill].GetMinScrollV();
			float	rate_y	= MenuCommon.Division( m_Scroll[input_skill], max_y, 0.0f );
			m_ScrollButton[scroll_button_skill].ChangeDispRate( rate_y );
		}

		// [コンボアイコン入力]
		if( m_InputEnable ) {
			// コンボアイコン入力.
			if( m_InputEnable ) {
				// The combo icons get input last, only if nothing earlier in this call used it.
				m_InputEnable = UpdateInpuComboIcon( m_InputEnable );
			}
		}
	}


	// スキル説明.
	private void UpdateExplainSkill()
	{
		int		item_window_skill	= 0;

		m_Connect.m_EnableControl3D = true;
		// Setting a 100-second disable time on every call keeps the list behind the explanation
		// inactive while it is shown; each way out resets it to 0.5.
		m_ItemWindow[item_window_skill].SetDisableTime( 100.0f );

		// スキル説明.
		// 戻るボタン入力.
		int	select_button_back	= 9;
		// Each button below clears m_InputEnable when it reacts, so later buttons in this call are
		// skipped.
		if( m_InputEnable ) {
			if( m_Button[select_button_back].IsButton() ) {
				m_InputEnable = false;
				// Back leaves the list drawn with only the end animation, and ApplyFullParam with
				// no arguments drops the trial skill before the return to SELECT_SKILL.
				m_ProcessPlayAnimeStart = false;
				m_ProcessPlayAnimeEnd = true;
				m_ProcessClearDraw = true;
				MonoSingleton<UserData>.instance.ApplyFullParam();
				SetDrawWaitEffect( eProcess.SELECT_SKILL, false );
				m_ItemWindow[item_window_skill].SetDisableTime( 0.5f );
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			} else if( m_Button[select_button_back].IsDown() ) {
				m_InputEnable = false;
			}
		}

		// スキル説明演出.
		int		skill_Anime_button	= 10;
		if( m_InputEnable ) {
			if( m_Button[skill_Anime_button].IsButton() ) {
				m_InputEnable = false;
				// The skill demonstration is requested from the owner through m_Connect; the
				// current step does not change.
				m_Connect.m_Condition = eCondition.PLAY_ANIMATION_SKILL;
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			} else if( m_Button[skill_Anime_button].IsDown() ) {
				m_InputEnable = false;
			}
		}

		// スキル購入.
		int	select_button_buy	= 11;
		if( m_InputEnable ) {
			if( m_Button[select_button_buy].IsButton() ) {
				m_InputEnable = false;
				// Buying turns m_ProcessClearDraw off so the explanation stays drawn under the
				// purchase confirmation.
				m_ProcessPlayAnimeStart = true;
				m_ProcessPlayAnimeEnd = false;
				m_ProcessClearDraw = false;
				SetDrawWaitEffect( eProcess.CONFIRM_BUY_SKILL, false );
				m_ItemWindow[item_window_skill].SetDisableTime( 0.5f );
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			} else if( m_Button[select_button_buy].IsDown() ) {
				m_InputEnable = false;
			}
		}

		// スロットに装備.
		int	select_button_set	= 12;
		if( m_InputEnable ) {
			if( m_Button[select_button_set].IsButton() ) {
				m_InputEnable = false;
				// 同じスキルがすでに装備されているか.
				{
					// If the chosen skill already sits in one of the three slots, it trades places
					// with the skill in the edited slot so no skill is equipped twice: slots
					// {5,8,2}, m_SelectSlot 0 and m_TempSelectItem 8 give {8,5,2}. A match in the
					// edited slot itself swaps with itself.
					for( int i=0;i<=2;i++ ) {
						if( m_SelectItem[i] == m_TempSelectItem ) {
							int	temp	= m_SelectItem[i];
							m_SelectItem[i] = m_SelectItem[m_SelectSlot];
							m_SelectItem[m_SelectSlot] = temp;
							break;
						}
					}
				}
				// スキルを装備.
				m_SelectItem[m_SelectSlot] = m_TempSelectItem;
                SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData(m_TempSelectItem);
                if (skill != null && skill.NewFlag) {
					m_Connect.m_Condition = eCondition.SELECT_NEW_SKILL;
					m_Connect.m_SelectItemID = m_TempSelectItem;
				}
				// SetUserData stores the new loadout and ApplyFullParam recomputes parameters from
				// it.
				SetUserData();
				MonoSingleton<UserData>.instance.ApplyFullParam();
				// The explanation is flagged because this path goes straight to slot selection, so
				// UpdateWaitEffect clears its drawing too once the wait ends.
				m_CancelProcessFlag[(int)eProcess.EXPLAIN_SKILL] = true;
				SetDrawWaitEffect( eProcess.SELECT_SLOT );
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			} else if( m_Button[select_button_set].IsDown() ) {
				m_InputEnable = false;
			}
		}

		// スキル売却.
		int	select_button_sell	= 13;
		if( m_InputEnable ) {
			if( m_Button[select_button_sell].IsButton() ) {
				m_InputEnable = false;
				// Selling keeps the explanation drawn under the sell window, the same way as
				// buying.
				m_ProcessPlayAnimeStart = true;
				m_ProcessPlayAnimeEnd = false;
				m_ProcessClearDraw = false;
				SetDrawWaitEffect( eProcess.CONFIRM_SELL_SKILL, false );
				m_ItemWindow[item_window_skill].SetDisableTime( 0.5f );
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			} else if( m_Button[select_button_sell].IsDown() ) {
				m_InputEnable = false;
			}
		}

		if( m_InputEnable ) {
			if( Input.GetMouseButtonDown(0) ) {
				// Input.mousePosition has its origin at the bottom left, so y is flipped to
				// Screen.height minus y before the sprite hit tests.
				Vector3	m_ManualPoint = new Vector3( Input.mousePosition.x, Screen.height-Input.mousePosition.y, 0.0f );
				// A click inside the background but outside the window closes the explanation
				// exactly as the back button does.
				if( m_Sprite[(int)eSkillExplain.BACK_GROUND].IsInside( m_ManualPoint.x, m_ManualPoint.y ) && !m_Sprite[(int)eSkillExplain.WINDOW].IsInside( m_ManualPoint.x, m_ManualPoint.y ) ) {
					// ウィンドウ外.
					// スキル説明: スキル説明を閉じる.
					m_InputEnable = false;
					m_ProcessPlayAnimeStart = false;
					m_ProcessPlayAnimeEnd = true;
					m_ProcessClearDraw = true;
					MonoSingleton<UserData>.instance.ApplyFullParam();
					SetDrawWaitEffect( eProcess.SELECT_SKILL, false );
					m_ItemWindow[item_window_skill].SetDisableTime( 0.5f );
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				} else {
					// Any other click goes to the combo icons with false as the second argument;
					// if input is still enabled and CloseMessage returns true, the attack fade is
					// reset and the sound plays.
					m_InputEnable = UpdateInpuComboIcon( m_InputEnable, false );
					if( m_InputEnable && CloseMessage()) {
						SetSkillAttackFade( false );
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					}
				}
			}
		}
	}


	// スキル売却.
	private void UpdateConfirmSellSkill()
	{
		bool	InputFlag;

		// The skill list stays disabled on every call while the sell window is open.
		m_ItemWindow[0].SetDisableTime( 100.0f );

		// On calls where the sell window's UpdateInput returns true, the rest of this screen's
		// input is blocked.
		InputFlag = m_WindowSellSkill.UpdateInput(m_InputEnable);
		m_InputEnable &= ( InputFlag )? false : true;

        WindowSellSkill.ConnectData windowConnect = m_WindowSellSkill.GetConnectData();
		WindowSellSkill.eCondition	wind_condition = windowConnect.m_Condition;
		// Only INPUT_BUTTON is acted on; any other condition leaves the window open for another
		// call.
		switch( wind_condition ) {
		case WindowSellSkill.eCondition.INPUT_BUTTON:
			if( windowConnect.m_Input == WindowSellSkill.eInput.SELL_EXEC ) {
				// On SELL_EXEC the window's skill ID and count go to m_Connect and SELL_SKILL is
				// reported before returning to EXPLAIN_SKILL with m_ProcessClearDraw on;
				// SELL_CANCEL returns the same way without reporting a sale.
				m_Connect.m_SellSkillID = windowConnect.m_SkillID;
				m_Connect.m_SellSkillNum = windowConnect.m_SkillNum;
				m_Connect.m_Condition = eCondition.SELL_SKILL;
				m_ProcessPlayAnimeStart = false;
				m_ProcessPlayAnimeEnd = true;
				m_ProcessClearDraw = true;
				SetDrawWaitEffect( eProcess.EXPLAIN_SKILL );
				m_ItemWindow[0].SetDisableTime( 0.5f );
			} else if( windowConnect.m_Input == WindowSellSkill.eInput.SELL_CANCEL ) {
				m_ProcessPlayAnimeStart = false;
				m_ProcessPlayAnimeEnd = true;
				m_ProcessClearDraw = true;
				SetDrawWaitEffect( eProcess.EXPLAIN_SKILL );
				m_ItemWindow[0].SetDisableTime( 0.5f );
			}
			break;
		default:
			break;
		}
		
	}


	// スキルソート.
	private void UpdateSortSkill()
	{
		bool	InputFlag;

		// m_DisableParentInput is set on every call so the owner holds its own input while
		// sorting.
		m_Connect.m_DisableParentInput = true;
		m_ItemWindow[0].SetDisableTime( 100.0f );

		InputFlag = m_WindowSortSkill.UpdateInput(m_InputEnable);
		m_InputEnable &= ( InputFlag )? false : true;
		
        WindowSortSkill.ConnectData windowConnect = m_WindowSortSkill.GetConnectData();
        WindowSortSkill.eCondition wind_condition = windowConnect.m_Condition;
		switch( wind_condition ) {
		case WindowSortSkill.eCondition.INPUT_BUTTON:
			if( windowConnect.m_Input == WindowSortSkill.eInput.OK ) {
				m_InputEnable = false;
				// On OK the type, level, wrestler and two limited flags are copied from the window
				// before the return to SELECT_SKILL.
				m_SortSkillType = windowConnect.m_SortSkillType;
				m_SortSkillLevel = windowConnect.m_SortSkillLevel;
				m_SortSkillWrestler = windowConnect.m_SortSkillWrestler;
				for( int i=0;i<2;i++ ) {
					m_SortLimitedFlag[i] = windowConnect.m_SortLimitedFlag[i];
				}
				// A nonzero m_SortSkillWrestler turns on the comp marks in the skill list, which
				// is cast to ItemWindowSkill for this call.
				bool isSortWrestler = ( m_SortSkillWrestler == 0 ) ? false : true;
				((ItemWindowSkill)m_ItemWindow[0]).SetEnableCompMark( isSortWrestler );//都合上クラス外のこっちで処理を書きました
				m_ProcessPlayAnimeStart = false;
				m_ProcessPlayAnimeEnd = true;
				m_ProcessClearDraw = true;
				SetDrawWaitEffect( eProcess.SELECT_SKILL );
				m_ItemWindow[0].SetDisableTime( 0.5f );
			} else if( windowConnect.m_Input == WindowSortSkill.eInput.CANCEL ) {
				// Cancel copies no settings and passes false as the second argument when returning
				// to SELECT_SKILL.
				m_InputEnable = false;
				m_ProcessPlayAnimeStart = false;
				m_ProcessPlayAnimeEnd = true;
				m_ProcessClearDraw = true;
				SetDrawWaitEffect( eProcess.SELECT_SKILL , false );
				m_ItemWindow[0].SetDisableTime( 0.5f );
			}
			break;
		default:
			break;
		}

		// This check runs after the button handling on every call: whenever the sort canvas is not
		// visible, a return to SELECT_SKILL is requested with the start animation on and the
		// earlier drawing kept.
		if( !m_SortWindow.GetCanvasVisible() )
		{
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = false;
			m_ProcessClearDraw = false;
			SetDrawWaitEffect( eProcess.SELECT_SKILL );
		}
	}


	// パフォーマンス選択.
	private void UpdateSelectPerformance()
	{
		// select_performance_flag marks a call where nothing in the list is touched, so the combo
		// preview falls back to the saved performance.
		bool		select_performance_flag	= false;
		bool		button_down				= false;

		// [INPUT_BACK]
		// 戻るボタン入力.
		int	button_back = 14;
		// The back button returns to slot selection and ends this call before anything else is
		// looked at.
		if( m_InputEnable ) {
			if( m_Button[button_back].IsButton() ) {
				button_down = true;
				m_InputEnable = false;
				SetDrawWaitEffect( eProcess.SELECT_SLOT );
				CloseMessage();
				SetSkillAttackFade( false );
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			} else if( m_Button[button_back].IsDown() ) {
				m_InputEnable = false;
			}
		}
		if( button_down ) {
			return;
		}

		// [INPUT_PERFORMANCE_SORT]
		int	button_sort = 15;
		// The sort button flips m_SortHavePerformanceFlag on press-down, once per press thanks to
		// m_SortHavePerformanceOnTimingFlag; a completed press clears that guard and redraws the
		// list, and a cancelled press flips the flag back. Trace: false, then down gives true with
		// the guard set, held calls change nothing, and release redraws the list sorted with true.
		if( m_InputEnable ) {
			if( m_Button[button_sort].IsButton() ) {
				m_InputEnable = false;
				// ソート時間表示を解除.
				m_SortHavePerformanceOnTimingFlag = false;
				m_ProcessPlayAnimeStart = false;
				SetDrawSelectPerformance( true );
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			} else if( m_Button[button_sort].IsDown() ) {
				m_InputEnable = false;
				if( !m_SortHavePerformanceOnTimingFlag ) {
					m_SortHavePerformanceOnTimingFlag = true;
					m_SortHavePerformanceFlag = ( m_SortHavePerformanceFlag ) ? false : true;
					SetDispButtonSortHavePerformance();
				}
			} else if( m_Button[button_sort].IsCancel() ) {
				m_InputEnable = false;
				m_SortHavePerformanceFlag = ( m_SortHavePerformanceFlag ) ? false : true;
				SetDispButtonSortHavePerformance();
				m_SortHavePerformanceOnTimingFlag = false;
			}
		}

		// パフォーマンス選択.
		int	item_window_skill	= 1;
		// The performance list uses item window 1 and scroll button 1 but shares swipe and scroll
		// index 0 with the skill list.
		int	input_performance	= 0;
		int	scroll_button_performance	= 1;
		int chosen_element = m_ItemWindow[item_window_skill].GetCursorElement();
		int touch_element = m_ItemWindow[item_window_skill].GetTouchCursorElement();
		// A confirmed choice stores the element for the explanation and opens EXPLAIN_PERFORMANCE
		// over the list; a performance whose m_NewFlag is set also reports SELECT_NEW_PERFORMANCE
		// and its ID.
		if( chosen_element != -1 && m_ItemWindow[item_window_skill].IsChosenItem() ) {
			// 選択したとき.
			PerformanceInfoData	skill = MonoSingleton<PerformanceInfo>.instance.GetData( chosen_element );
			m_TempSelectItem = chosen_element;
			m_ProcessPlayAnimeStart = true;
			m_ProcessPlayAnimeEnd = false;
			m_ProcessClearDraw = false;
			SetDrawWaitEffect( eProcess.EXPLAIN_PERFORMANCE );
			// 新規スキルか.
			if( skill != null && skill.m_NewFlag ) {
				m_Connect.m_Condition = eCondition.SELECT_NEW_PERFORMANCE;
				m_Connect.m_SelectItemID = chosen_element;
			}
			m_ItemWindow[item_window_skill].SetDisableTime( 0.5f );
			CloseMessage();
			SetSkillAttackFade( false );
			MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			return;
		} else if( m_TouchPerformanceID != touch_element ) {
			// 触ったとき.
			if( touch_element == -1 ) {
				// A touch of -1 falls back to m_SelectItem[m_SelectSlot], the entry for the slot
				// chosen on the slot screen (3 for the performance button).
				select_performance_flag = true;
				touch_element = m_SelectItem[m_SelectSlot];
			}
			// セレクト画面の表示切り替え.
			m_TouchPerformanceID = touch_element;
			// The combo preview puts the touched performance in place of the saved one, while the
			// fallback shows the saved performance from UserData.
			if( select_performance_flag ) {
				SetDispCombo( MonoSingleton<UserData>.instance.Performance, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0 );
			} else {
				SetDispCombo( m_TouchPerformanceID, MonoSingleton<UserData>.instance.VoiceNumber, -1, 0 );
			}
			// 元に戻す.
			if( select_performance_flag ) {
				// Resetting to -1 makes the fallback run once rather than on every untouched call.
				m_TouchPerformanceID = -1;
			} else {
				CloseMessage();
				SetSkillAttackFade( false );
			}
		}
		m_InputEnable &= (m_ItemWindow[item_window_skill].IsInput()) ? false : true;

		// アイテム窓の入力.
		bool	inputV = false;
		m_InputSwipe[input_performance].Update( true );	// リストクリック対応のため、操作不能時間でも受け付ける.
		m_Scroll[input_performance] = m_InputSwipe[input_performance].GetScrollV();
		m_ItemWindow[item_window_skill].SetScrollV( m_Scroll[input_performance] );
		m_InputEnable &= (m_InputSwipe[input_performance].IsInput()) ? false : true;
		inputV |= m_InputSwipe[input_performance].IsInput();
		// Unlike the skill list, swiping this list also closes any open message and resets the
		// attack fade.
		if( inputV ) {
			CloseMessage();
			SetSkillAttackFade( false );
		}

		// スクロールボタン.
		bool	scroll_button	= false;
		scroll_button = m_ScrollButton[scroll_button_performance].UpdateInput( m_InputEnable );
		m_InputEnable &= (scroll_button) ? false : true;

		// UI対応.
		if( inputV ) {
			float	max_y	= m_InputSwipe[input_performance].GetMinScrollV();
			float	rate_y	= MenuCommon.Division( m_Scroll[input_performance], max_y, 0.0f );
			m_ScrollButton[scroll_button_performance].ChangeDispRate( rate_y );
		} else if( scroll_button ) {
			// The scroll bar maps back to the list linearly, the same way as for the skill list:
			// rate 0 gives the maximum scroll and rate 1 the minimum.
			float	slider_rate		= m_ScrollButton[scroll_button_performance].GetMoveRate();
			m_InputSwipe[input_performance].StopScroll();
			float	min_y	= m_InputSwipe[input_performance].GetMinScrollV();
			float	max_y	= m_InputSwipe[input_performance].GetMaxScrollV();
			float	scroll_v = max_y + ( min_y-max_y )*slider_rate;
			m_InputSwipe[input_performance].SetScrollV( scroll_v );
			m_ItemWindow[item_window_skill].SetScrollV( scroll_v );
		} else {
			float	max_y	= m_InputSwipe[input_performance].GetMinScrollV();
			float	rate_y	= MenuCommon.Division( m_Scroll[input_performance], max_y, 0.0f );
			m_ScrollButton[scroll_button_performance].ChangeDispRate( rate_y );
		}

		// [コンボアイコン入力]
		if( m_InputEnable ) {
			// コンボアイコン入力.
			if( m_InputEnable ) {
				m_InputEnable = UpdateInpuComboIcon( m_InputEnable );
			}
		}
	}
}
