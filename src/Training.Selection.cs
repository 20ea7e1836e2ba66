/*
 * Drives the selection part of the training menu as a per-frame state machine. Each Update method
 * handles one eProcess: it reads button, tap and swipe input, sets display flags and calls
 * SetDrawWaitEffect with the next process. UpdateWaitEffect then counts 0.2 seconds, clears the
 * drawings of processes flagged in m_CancelProcessFlag when asked, moves m_NextProcess into
 * m_Process and resets the shared per-process state. Every handler uses m_InitProcess the same
 * way: the first frame after a switch only sets it, along with any setup, and returns, so input is
 * read from the next frame. m_InputEnable is shared by all widgets in a frame, so the first button
 * that is tapped or held turns it off and later checks in that frame are skipped. The path runs
 * from skill selection through training choice and confirmation to the start fade, which waits out
 * the periodic update before choosing the playable training.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
// The periodic-update check asks the menu server manager under its game-start name.
using GameStart = MenuServerDataMan;

/// <summary>
/// Training
/// </summary>
public partial class Training : MonoBehaviour
{
	//-----------------------------------------------

	/// <summary>
	/// 待機処理
	/// </summary>
	private void UpdateWaitEffect()
	{
		// Stays false unless m_NextProcess is one of the listed processes and the timer has
		// reached its wait, so a NULL or unlisted next process keeps this step waiting on every
		// frame.
		bool	change_process = false;
		
		m_DisableInputPhase = true;		// フェイズの入力を無効
		
		// 初期化完了後
		if( m_InitProcess == false )
		{
			// Nothing else is prepared on the first frame; the flag only marks that the wait has
			// begun.
			m_InitProcess = true;

		}
		
		// Accumulated in seconds from zero, which the previous switch left in place; at 60 fps the
		// 0.2 second threshold is passed around the twelfth frame.
		m_ProcessTimer += Time.deltaTime;

		// 次の処理ごとに待機する時間を判定
		switch( m_NextProcess ) {
		// Each case carries its own threshold, all 0.2 seconds here, so editing one line changes
		// the delay before only that process.
		case eProcess.SELECT_SKILL:			change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.SELECT_TRAINER:		change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.SORT_SKILL:			change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.SELECT_TRAINING:		change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.CONFIRM_TRAINING:		change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.CONFIRM_LERN_NEW_SKILL:	change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.TRAINING_START_FADE:	change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.PLAY_TRAINING:		change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.TIMING_TRAINING:		change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.SPECIAL_TRAINING:		change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.FINISH_TRAINING:		change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.LEVEL_UP_SKILL_START:	change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.LEVEL_UP_SKILL:		change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		case eProcess.TRAINING_FINISH_FADE:	change_process = ( m_ProcessTimer >= 0.2f ) ? true : false; break;
		default:
			break;
		}
		
		// 処理を切り替える場合、キャンセルされた処理の絵を消す
		if( change_process == true ) {
			
			// The flag is only honoured when the requesting handler left m_ProcessClearDraw on;
			// forward moves that keep the current screen underneath set it to false before
			// requesting the wait.
			if( m_ProcessClearDraw == true ) {
				// Walks indices 0 to 14 and casts each one to eProcess; an index with no matching
				// case below clears nothing, and the flags array must have at least 15 entries.
				for( int i = 0; i < 15; ++i ) {
					if( m_CancelProcessFlag[i] == true ) {
						switch( (eProcess)i ) {
						case eProcess.SELECT_SKILL: 		ClearDrawSelectSkill();			break;
						case eProcess.SELECT_TRAINER:		ClearDrawSelectTrainer();		break;
						case eProcess.SORT_SKILL:			ClearDrawSortSkill();			break;
						case eProcess.SELECT_TRAINING:		ClearDrawSelectTraining();		break;
						case eProcess.CONFIRM_TRAINING:		ClearDrawConfirmTraining();		break;
						case eProcess.CONFIRM_LERN_NEW_SKILL:	ClearDrawConfirmLernNewSkill();	break;
						case eProcess.TRAINING_START_FADE:	ClearDrawTrainingStartFade();	break;
						case eProcess.PLAY_TRAINING:		ClearDrawPlayTraining();		break;
						case eProcess.TIMING_TRAINING:		ClearDrawTimingTraining();		break;
						case eProcess.SPECIAL_TRAINING:		ClearDrawSpecialTraining();		break;
						case eProcess.FINISH_TRAINING:		ClearDrawFinishTraining();		break;
						case eProcess.LEVEL_UP_SKILL_START:	ClearDrawLevelUpSkillStart();	break;
						case eProcess.LEVEL_UP_SKILL:		ClearDrawLevelUpSkill();		break;
						case eProcess.TRAINING_FINISH_FADE:	ClearDrawTrainingFinishFade();	break;
						}
					}
				}
			}
			
			// 次の処理へ
			m_Process = m_NextProcess;
			// Reset so that the wait step has no target until a handler requests another process.
			m_NextProcess = eProcess.NULL;
			
			// Cancel flags apply to one switch only and are dropped here whether or not any
			// drawing was cleared.
			for( int i = 0; i < 15; ++i ) {
				m_CancelProcessFlag[i] = false;
			}
			
			// Forces the next handler through its first-frame branch.
			m_InitProcess = false;
			m_ProcessTimer = 0;
			// Timer and state restart from zero for the new process, and the animation and
			// clear-draw flags go back to on, so a handler that wants other values must set them
			// before its next request.
			m_ProcessState = 0;
			m_ProcessPlayAnimeStart = true;		// スタート側のアニメを再生する
			m_ProcessPlayAnimeEnd = true;		// エンド側のアニメを再生する
			m_ProcessClearDraw = true;			// なくす
		}
	}
	
	//-----------------------------------------------
	
	/// <summary>
	/// スキルを選択する
	/// </summary>
	private void UpdateSelectSkill()
	{
		// First frame: both the 3D camera and the effect camera are centred at local (0, 0, 5)
		// with no rotation, then the method returns without reading input.
		if( m_InitProcess == false ) {
			Camera	cam_rt3d = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );

			cam_rt3d.gameObject.transform.localPosition = new Vector3( 0, 0, 5.0f );	// 範囲の中央座標
			cam_rt3d.gameObject.transform.localRotation = Quaternion.Euler( Vector3.zero );

			Camera	ce_rt3d = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_EFFECT );

			ce_rt3d.gameObject.transform.localPosition = new Vector3( 0, 0, 5.0f );	// 範囲の中央座標
			ce_rt3d.gameObject.transform.localRotation = Quaternion.Euler( Vector3.zero );

			m_InitProcess = true;
			return;
		}
		// トレーニング終了後はフェードインまで待つ
		if( m_FinishTraining == true ) {
			// FadeIn is polled each frame, and while it returns false nothing else, including
			// input, is handled.
			if( MonoSingleton<FadeScreen>.instance.FadeIn() == false ) return;
			
			// トレーニング終了
			m_FinishTraining = false;
			// The frame that completes the fade is also spent without reading input.
			return;
		}

		// クリックだけの処理を先に
		// トレーナー選択に進む
		for( int i = (int)eButton.SELECT_TRAINER; i <= (int)eButton.SELECT_TRAINER; ++i ) {
			// Single-element loops over eButton ranges keep the same shape as the multi-button
			// groups; only this one button is tested.
			if( m_InputEnable == true ) {
				// A completed tap disables the item window and requests the trainer screen as an
				// overlay, with the start animation on, the end animation off and the skill list
				// left drawn.
				if( m_Button[i].IsButton() == true ) {
					// 早期終了
					m_InputEnable = false;
					m_ItemWindow[0].SetDisableSelect( true );	// アイテムウインドウを選択無効
					
					m_ProcessPlayAnimeStart = true;		// スタート側のアニメを再生する
					m_ProcessPlayAnimeEnd   = false;	// エンド側のアニメを再生しない
					m_ProcessClearDraw      = false;	// 何もしない
					
					// 処理セット
					SetDrawWaitEffect( eProcess.SELECT_TRAINER, true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
					return;
				}
			}
		}
		
		// ソート設定に進む
		for( int i = (int)eButton.SORT_SKILL; i <= (int)eButton.SORT_SKILL; ++i ) {
			if( m_InputEnable == true ) {
				if( m_Button[i].IsButton() == true ) {

					// 早期終了
					m_InputEnable = false;
					m_ItemWindow[0].SetDisableSelect( true );	// アイテムウインドウを選択無効
					
					m_ProcessPlayAnimeStart = true;		// スタート側のアニメを再生する
					m_ProcessPlayAnimeEnd   = false;	// エンド側のアニメを再生しない
					m_ProcessClearDraw      = false;	// 何もしない
					
					// 処理セット
					SetDrawWaitEffect( eProcess.SORT_SKILL, true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					// Holding the sort button without releasing it only blocks the item window,
					// swipe and scroll button for this frame.
					m_InputEnable = false;
					break;
				}
			}
		}
		
		// スキル選択へ
		int		win_index = 0;
		int		drag_index = 0;
		int		s_index = 0;
		// -1 is treated as no choice; any other value is used directly as the skill ID for
		// SkillInfo and m_SelectSkillID.
		int		i_index = m_ItemWindow[win_index].GetChosenElement();
		if( ( i_index != -1 ) && ( m_ItemWindow[win_index].IsChosenItem() == true ) ) {
			// Choosing a skill first checks action points; below m_TrainingNeedAP the phase
			// switches to recharge and no skill is stored.
			if( MonoSingleton<UserData>.instance.ActionPoint < m_TrainingNeedAP ) {
				// 足りないので回復処理に進む
				m_RechargeAction = MainMenuInterface.eAction.NULL;
				ChangePhase( ePhase.SELECT_RECHARGE, ePhase.NULL );
				m_ItemWindow[0].SetDisableSelect( true );	// アイテムウインドウを選択無効

				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
			} else {
				// 限界突破を終えたキャラかどうか確認
				SkillInfoData	skill_data = MonoSingleton<SkillInfo>.instance.GetData( i_index );
				
				// 現在選択中のスキルIDを保存(トレーニング画面で、情報を参照できるようにする)
				m_SelectSkillID = i_index;

				// Server time, not the device clock, is passed to the bonus calculation.
				System.DateTime	gettime = m_MainMenuGUI.GetServerTime();

				// トレーニング隠しボーナスを発生させるかどうか
				float	limited = BattleConst.Get_Training_LimitedUp( true, m_SelectSkillID, gettime );
				// Any multiplier above 1.0 sets the hidden bonus flag; for example 1.5 sets it,
				// and exactly 1.0 clears it.
				m_SelectSkillGrowUpFlag = ( limited > 1.0f ) ? true : false;

				// A skill whose Discipline has reached MaxEnhanceLevel cannot be trained further,
				// so the message phase is shown instead of the training choice and the item window
				// stays selectable.
				if( skill_data.Discipline >= skill_data.MaxEnhanceLevel ) {
					ChangePhase( ePhase.MESSAGE, ePhase.NULL );

					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
				} else {
					m_ProcessPlayAnimeStart = true;		// スタート側のアニメを再生する
					m_ProcessPlayAnimeEnd   = false;	// エンド側のアニメを再生しない
					m_ProcessClearDraw      = false;	// 何もしない
					
					// 処理セット
					SetDrawWaitEffect( eProcess.SELECT_TRAINING, true );
					// The black overlay turned on here is turned off again by the cancel path of
					// UpdateSelectTraining and by the start fade.
					SetVisibleBlack( true );

					// アイテムウインドウの選択を無効にする
					m_ItemWindow[0].SetDisableSelect( true );

					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
				}
			}
		} else {
			// With nothing chosen, any input reported by the item window turns off m_InputEnable
			// for the widgets that follow in this frame.
			m_InputEnable &= ( m_ItemWindow[win_index].IsInput() == true ) ? false : true;
			
			// スキルスクロール処理
			bool	isInputSwipe = false;
			// The swipe is updated every frame and its vertical scroll is copied into m_Scroll and
			// the item window, so the list follows the finger.
			m_InputSwipe[drag_index].Update( true );
			m_Scroll[drag_index] = m_InputSwipe[drag_index].GetScrollV();
			
			m_ItemWindow[win_index].SetScrollV( m_Scroll[drag_index] );

			m_InputEnable &= ( m_InputSwipe[drag_index].IsInput() == true ) ? false : true;
			isInputSwipe   = m_InputSwipe[drag_index].IsInput();

			bool	isInputButton = false;
			// The scroll button receives the current m_InputEnable, so it is ignored when the item
			// window or the swipe already used the frame.
			isInputButton = m_ScrollButton[s_index].UpdateInput( m_InputEnable );
			m_InputEnable &= ( isInputButton == true ) ? false : true;
			
			// While swiping, the current scroll and the minimum scroll go through
			// MenuCommon.Division to set the scroll button's display rate, keeping the knob in
			// step with the list.
			if( isInputSwipe == true ) {
				float max = m_InputSwipe[drag_index].GetMinScrollV();
				float rate = MenuCommon.Division( m_Scroll[drag_index], max, 0.0f );
				m_ScrollButton[s_index].ChangeDispRate( rate );
			} else if( isInputButton == true ) {
				// While the scroll button is dragged, StopScroll is called on the swipe, and then
				// the button's move rate is mapped onto the swipe range and written to both the
				// swipe and the item window.
				float move_rate = m_ScrollButton[s_index].GetMoveRate();

				m_InputSwipe[drag_index].StopScroll();

				float min = m_InputSwipe[drag_index].GetMinScrollV();
				float max = m_InputSwipe[drag_index].GetMaxScrollV();

				// A rate of 0 gives max and 1 gives min; with min -400, max 0 and rate 0.25 the
				// result is 0 + (-400 - 0) * 0.25 = -100.
				float scroll_v = max + ( ( min - max ) * move_rate );	// maxからminの間の値
				
				m_InputSwipe[drag_index].SetScrollV( scroll_v );

				m_ItemWindow[win_index].SetScrollV( scroll_v );
			} else {
				// With no input, the knob is still refreshed from the scroll value on each frame.
				float max = m_InputSwipe[drag_index].GetMinScrollV();
				float rate = MenuCommon.Division( m_Scroll[drag_index], max, 0.0f );
				m_ScrollButton[s_index].ChangeDispRate( rate );
			}
		}
	}
	
	//-----------------------------------------------
	
	/// <summary>
	/// トレーナーを選択する
	/// </summary>
	private void UpdateSelectTrainer()
	{
		// Set on every frame, as in the other handlers here; UpdateSelectSkill is the only handler
		// in this file that leaves it unset.
		m_DisableInputPhase = true;
		
		// 初期化完了後
		if( m_InitProcess == false ) {
			m_InitProcess = true;
			return;
		}
		
		// クリックだけの処理を先に
		// スキル選択に戻る
		for( int i = (int)eButton.FLAME_DAY; i <= (int)eButton.FLAME_DAY; ++i ) {
			if( m_InputEnable == true ) {
				// FLAME_DAY closes the trainer overlay with no start animation, the end animation
				// on, and the overlay's drawing cleared when the skill screen returns.
				if( m_Button[i].IsButton() == true ) {
					// 早期終了
					m_InputEnable = false;
					m_ProcessPlayAnimeStart = false;	// スタート側のアニメを再生しない
					m_ProcessPlayAnimeEnd = true;		// エンド側のアニメを再生する
					m_ProcessClearDraw = true;			// 「クリア」
					
					// 処理セット
					SetDrawWaitEffect( eProcess.SELECT_SKILL, false );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}
		
		if( m_InputEnable == true ) {
			// Trainers are hit-tested with the raw mouse position against their sprites rather
			// than through buttons.
			bool	is_input = Input.GetMouseButtonDown( 0 );	// タップ判定
			if( is_input == true ) {
				// Unity's mouse origin is bottom-left; flipping y gives the top-left origin that
				// IsInside is called with, so y 1000 on a 1080-high screen becomes 80.
				Vector3	mouse_pos = new Vector3(
					 Input.mousePosition.x,
					-Input.mousePosition.y + Screen.height,
					0
				);
				// 選択されたトレーナー
				for( int i = (int)eMenuSprite.BROTHER_A; i < (int)eMenuSprite.BROTHER_A + m_TrainerNum; ++i ) {
					// Sprites from BROTHER_A onward, one per trainer up to m_TrainerNum, line up
					// with m_TrainerList by their offset from BROTHER_A.
					if( m_Sprite[i].IsInside( mouse_pos.x, mouse_pos.y ) == true ) {
						// A hit disables input whether or not SelectTrainer accepts the trainer;
						// only the sound depends on its result.
						m_InputEnable = false;
						
						int		index = i - (int)eMenuSprite.BROTHER_A;

						bool	set = SelectTrainer( m_TrainerList[index], false );
						if( set == true ) {
							MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
						}
						break;
					}
				}
			}
		}
	}
	
	//-----------------------------------------------
	
	/// <summary>
	/// スキルの並び替え
	/// </summary>
	private void UpdateSortSkill()
	{
		m_DisableInputPhase = true;
		
		// 初期化完了後
		if( m_InitProcess == false ) {
			m_InitProcess = true;
			return;
		}
		
		// 並び替え種別
		bool	first_toggle = false;
		// The five type buttons act as a radio group that commits on a finished toggle and
		// previews while a button is held.
		for( int i = (int)eButton.SORT_SKILL_TYPE0; i <= (int)eButton.SORT_SKILL_TYPE4; ++i ) {
			if( m_InputEnable == true ) {
				// A finished toggle commits the type, drops any saved preview and redraws with
				// true.
				if( m_Button[i].IsToggle() == true ) {
					m_InputEnable = false;
					m_SortSkillType = i - (int)eButton.SORT_SKILL_TYPE0;
					m_OldSortSkillType = -1;
					
					SetDispButtonToggleSortType( true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					// While a button is held, the pressed type is shown as a preview: the current
					// type is saved in m_OldSortSkillType, swapped in only for the false redraw,
					// then restored, so with type 0 current, holding button 2 draws 2 but keeps 0.
					if( m_OldSortSkillType == -1 ) {
						m_OldSortSkillType = m_SortSkillType;
						m_SortSkillType = i - (int)eButton.SORT_SKILL_TYPE0;
						SetDispButtonToggleSortType( false );
						m_SortSkillType = m_OldSortSkillType;
					}
					first_toggle = true;
					break;
				}
			}
		}
		// No type button is held this frame but a preview is saved, so the saved type is redrawn
		// and the preview cleared.
		if( ( first_toggle == false ) && ( m_OldSortSkillType != -1 ) ) {
			m_SortSkillType = m_OldSortSkillType;
			SetDispButtonToggleSortType( false );
			m_OldSortSkillType = -1;
		}

		bool	second_toggle = false;
		// Level buttons follow the same preview scheme, using m_SortSkillLevel and
		// m_OldSortSkillLevel.
		for( int i = (int)eButton.SORT_SKILL_LEVEL0; i <= (int)eButton.SORT_SKILL_LEVEL6; ++i ) {
			if( m_InputEnable == true ) {
				if( m_Button[i].IsToggle() == true ) {
					m_InputEnable = false;
					m_SortSkillLevel = i - (int)eButton.SORT_SKILL_LEVEL0;
					m_OldSortSkillLevel = -1;
					
					SetDispButtonToggleSortLevel( true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					if( m_OldSortSkillLevel == -1 ) {
						m_OldSortSkillLevel = m_SortSkillLevel;
						m_SortSkillLevel = i - (int)eButton.SORT_SKILL_LEVEL0;
						SetDispButtonToggleSortLevel( false );
						m_SortSkillLevel = m_OldSortSkillLevel;
					}
					second_toggle = true;
					break;
				}
			}
		}
		if( ( second_toggle == false ) && ( m_OldSortSkillLevel != -1 ) ) {
			m_SortSkillLevel = m_OldSortSkillLevel;
			SetDispButtonToggleSortLevel( false );
			m_OldSortSkillLevel = -1;
		}

		// 発生条件限定
		for( int i = (int)eButton.SORT_SKILL_LIMITED_DAILY; i <= (int)eButton.SORT_SKILL_LIMITED_DAILY; ++i ) {
			if( m_InputEnable == true ) {
				// Index 0 of the limited flags belongs to this daily button and index 1 to the tag
				// button.
				int		index = 0;
				// A completed tap keeps the state already flipped on press and only releases the
				// latch.
				if( m_Button[i].IsButton() == true ) {
					m_InputEnable = false;
					m_SortLimitedOnTimingFlag[index] = false;
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
					break;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					// m_SortLimitedOnTimingFlag latches so the flag flips once per press, not on
					// every frame while held.
					if( m_SortLimitedOnTimingFlag[index] == false ) {
						m_SortLimitedOnTimingFlag[index] = true;
						m_SortLimitedFlag[index] = ( m_SortLimitedFlag[index] == true ) ? false : true;
						SetDispButtonSortLimited();
					}
					break;
				} else if( m_Button[i].IsCancel() == true ) {
					// A cancelled press flips the flag back, undoing the change made on press, and
					// releases the latch.
					m_InputEnable = false;
					m_SortLimitedFlag[index] = ( m_SortLimitedFlag[index] == true ) ? false : true;
					SetDispButtonSortLimited();
					m_SortLimitedOnTimingFlag[index] = false;
					break;
				}
			}
		}
		// The tag filter only takes input while m_TagFlag is set, and otherwise keeps its last
		// state.
		if( m_TagFlag == true ) {
			for( int i = (int)eButton.SORT_SKILL_LIMITED_TAG; i <= (int)eButton.SORT_SKILL_LIMITED_TAG; ++i ) {
				if( m_InputEnable == true ) {
					int		index = 1;
					if( m_Button[i].IsButton() == true ) {
						m_InputEnable = false;
						m_SortLimitedOnTimingFlag[index] = false;
						
						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
						break;
					} else if( m_Button[i].IsDown() == true ) {
						m_InputEnable = false;
						if( m_SortLimitedOnTimingFlag[index] == false ) {
							m_SortLimitedOnTimingFlag[index] = true;
							m_SortLimitedFlag[index] = ( m_SortLimitedFlag[index] == true ) ? false : true;
							SetDispButtonSortLimited();
						}
						break;
					} else if( m_Button[i].IsCancel() == true ) {
						m_InputEnable = false;
						m_SortLimitedFlag[index] = ( m_SortLimitedFlag[index] == true ) ? false : true;
						SetDispButtonSortLimited();
						m_SortLimitedOnTimingFlag[index] = false;
						break;
					}
				}
			}
		}
		// 確定
		for( int i = (int)eButton.SORT_SKILL_DECIDE; i <= (int)eButton.SORT_SKILL_DECIDE; ++i ) {
			if( m_InputEnable == true ) {
				if( m_Button[i].IsButton() == true ) {
					m_InputEnable = false;
					
					// Indexed by m_SortSkillType, so buttons TYPE0 to TYPE4 map to these five
					// entries in order.
					SkillInfo.eSortType[]	sort_type_table = {
						SkillInfo.eSortType.REAL_POWER,
						SkillInfo.eSortType.AIUEO,
						SkillInfo.eSortType.REAL_POWER_STRIKE,
						SkillInfo.eSortType.REAL_POWER_CHOKE,
						SkillInfo.eSortType.REAL_POWER_FLIP,
					};

					// Indexed by m_SortSkillLevel for LEVEL0 to LEVEL6; the seventh button passes
					// -1.
					int[]	sort_level_table = {
						0,
						1,
						2,
						3,
						4,
						5,
						-1,
					};
					
					int		num = 0;

					bool	limited_daily  = ( m_SortLimitedFlag[0] == true )  ? true : false;
					// The flag of the tag button, index 1, is passed as the timing filter
					// argument.
					bool	limited_timing = ( m_SortLimitedFlag[1] == true ) ? true : false;
					// The list is only sorted on confirm; the toggles above change only the
					// displayed selection.
					MonoSingleton<SkillInfo>.instance.ListSort( sort_type_table[m_SortSkillType], sort_level_table[m_SortSkillLevel], num, true, limited_daily, limited_timing, false );
					
					m_ProcessPlayAnimeStart = false;	// スタート側のアニメを再生しない
					m_ProcessPlayAnimeEnd = true;		// エンド側のアニメを再生する
					m_ProcessClearDraw = true;			// 「クリア」
					
					// 処理セット
					SetDrawWaitEffect( eProcess.SELECT_SKILL, true );
					
					// ソートを適用して見せた直後は操作させない
					m_ItemWindow[0].SetDisableTime( 0.5f );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}
		
		// 枠の外をタップしたらスキル選択に戻る
		if( m_InputEnable == true ) {
			bool	press = Input.GetMouseButtonDown( 0 );
			if( press == true ) {
				Vector3	mouse_pos = new Vector3(
					Input.mousePosition.x,
					-Input.mousePosition.y + Screen.height,
					0
					);
				
				bool	hit = false;
				hit |= m_Sprite[(int)eMenuSprite.SORT_SKILL_FRAME].IsInside( mouse_pos.x, mouse_pos.y );
				// A tap outside SORT_SKILL_FRAME leaves without sorting, and the list returns
				// unchanged and blocked for 0.5 seconds, as after a confirm.
				if( hit == false ) {
					m_InputEnable = false;
					m_ProcessPlayAnimeStart = false;	// スタート側のアニメを再生しない
					m_ProcessPlayAnimeEnd = true;		// エンド側のアニメを再生する
					m_ProcessClearDraw = true;			// 「クリア」
					
					// 処理セット
					SetDrawWaitEffect( eProcess.SELECT_SKILL, false );
					
					m_ItemWindow[0].SetDisableTime( 0.5f );		// 選択を無効中
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
					return;
				}
			}
		}
	}
	
	//-----------------------------------------------
	
	/// <summary>
	/// トレーニングの種類を選択する
	/// </summary>
	private void UpdateSelectTraining()
	{
		m_DisableInputPhase = true;
		
		// 初期化完了後
		if( m_InitProcess == false ) {
			m_InitProcess = true;
			return;
		}

		// Four ways forward: the NJG and PLAYER buttons go to CONFIRM_TRAINING and the two
		// new-skill buttons go to CONFIRM_LERN_NEW_SKILL, each storing the m_TrainingMode that the
		// start fade later reads.
		for( int i = (int)eButton.CONFIRM_TRAINING_NJG; i <= (int)eButton.CONFIRM_TRAINING_NJG; ++i ) {
			if( m_InputEnable == true ) {
				if( m_Button[i].IsButton() == true ) {
					m_InputEnable = false;

					// ニンジン不足
					if( MonoSingleton<UserData>.instance.SpecialMoney < m_TrainingNeedNJG ) {
						// ニンジンが足りないので購入処理に進む
						ChangePhase( ePhase.SELECT_PURCHASE, ePhase.NULL );

						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
					} else {
						// The mode is only set after SpecialMoney covers m_TrainingNeedNJG; a
						// shortfall switches to the purchase phase and leaves the mode as it was.
						m_TrainingMode = MenuServerDataMan.eTrainingMode.NJG;
						// 処理セット
						SetDrawWaitEffect( eProcess.CONFIRM_TRAINING, true );
						
						MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );	// SE
					}
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}
		for( int i = (int)eButton.CONFIRM_TRAINING_PLAYER; i <= (int)eButton.CONFIRM_TRAINING_PLAYER; ++i ) {
			if( m_InputEnable == true ) {
				if( m_Button[i].IsButton() == true ) {
					m_InputEnable = false;
					
					m_TrainingMode = MenuServerDataMan.eTrainingMode.PLAYER;
					
					// 処理セット
					SetDrawWaitEffect( eProcess.CONFIRM_TRAINING, true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}
		for( int i = (int)eButton.CONFIRM_RUN_NEW_SKILL; i <= (int)eButton.CONFIRM_RUN_NEW_SKILL; ++i ) {
			if( m_InputEnable == true ) {
				if( m_Button[i].IsButton() == true ) {
					m_InputEnable = false;
					
					m_TrainingMode = MenuServerDataMan.eTrainingMode.PLAYER;
					// 処理セット
					SetDrawWaitEffect( eProcess.CONFIRM_LERN_NEW_SKILL, true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}
		for( int i = (int)eButton.CONFIRM_RUN_NEW_NJG; i <= (int)eButton.CONFIRM_RUN_NEW_NJG; ++i ) {
			if( m_InputEnable == true ) {
				if( m_Button[i].IsButton() == true ) {
					m_InputEnable = false;
					
					m_TrainingMode = MenuServerDataMan.eTrainingMode.NJG;
					// 処理セット
					SetDrawWaitEffect( eProcess.CONFIRM_LERN_NEW_SKILL, true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}

		// スキル選択に戻る
		for( int i = (int)eButton.CANCEL_SELECT_TRAINING; i <= (int)eButton.CANCEL_SELECT_TRAINING; ++i ) {
			if( m_InputEnable == true ) {
				if( m_Button[i].IsButton() == true ) {
					// 早期終了
					m_InputEnable = false;
					
					// 処理セット
					SetDrawWaitEffect( eProcess.SELECT_SKILL, false );
					// Undoes the black overlay shown when UpdateSelectSkill moved here.
					SetVisibleBlack( false );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}
	}

	//-----------------------------------------------
	
	/// <summary>
	/// トレーニングを行う前の確認
	/// </summary>
	private void UpdateConfirmTraining()
	{
		m_DisableInputPhase = true;
		
		// 初期化完了後
		if( m_InitProcess == false ) {
			m_InitProcess = true;
			return;
		}
		
		// トレーニングへ
		for( int i = (int)eButton.CONFIRM_TRAINING;  i <= (int)eButton.CONFIRM_TRAINING; ++i ) {
			if( m_InputEnable == true ) {
				if( m_Button[i].IsButton() == true ) {
					m_InputEnable = false;
					
					// Confirming keeps the current screen under the fade; the start fade later
					// flags SELECT_SKILL and CONFIRM_TRAINING for clearing instead.
					m_ProcessPlayAnimeStart = true;		// スタート側のアニメを再生する
					m_ProcessPlayAnimeEnd   = false;	// エンド側のアニメを再生しない
					m_ProcessClearDraw      = false;	// 何もしない
					
					// 処理セット
					SetDrawWaitEffect( eProcess.TRAINING_START_FADE, true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}
		
		// 戻る
		for( int i = (int)eButton.CANCEL_TRAINING;  i <= (int)eButton.CANCEL_TRAINING; ++i ) {
			if( m_InputEnable == true ) {
				// Going back leaves the animation and clear-draw flags as the last switch set
				// them.
				if( m_Button[i].IsButton() == true ) {
					m_InputEnable = false;
					
					// 処理セット
					SetDrawWaitEffect( eProcess.SELECT_TRAINING, true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}
	}
	
	//-----------------------------------------------
	
	/// <summary>
	/// 新しいスキルを覚えるトレーニングの確認ダイアログ
	/// </summary>
	private void UpdateConfirmLernNewSkill()
	{
		m_DisableInputPhase = true;
		
		// 初期化完了後
		if( m_InitProcess == false ) {
			m_InitProcess = true;
			return;
		}
		
		// トレーニング選択へ
		for( int i = (int)eButton.LERN_NEW_SKILL_OK; i <= (int)eButton.LERN_NEW_SKILL_OK; ++i ) {
			if( m_InputEnable == true ) {
				// OK and cancel both return to SELECT_TRAINING and differ only in the sound
				// played.
				if( m_Button[i].IsButton() == true ) {
					m_InputEnable = false;
					
					// 処理セット
					SetDrawWaitEffect( eProcess.SELECT_TRAINING, true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}
		for( int i = (int)eButton.LERN_NEW_SKILL_CANCEL; i <= (int)eButton.LERN_NEW_SKILL_CANCEL; ++i ) {
			if( m_InputEnable == true ) {
				if( m_Button[i].IsButton() == true ) {
					m_InputEnable = false;
					
					// 処理セット
					SetDrawWaitEffect( eProcess.SELECT_TRAINING, true );
					
					MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );	// SE
					return;
				} else if( m_Button[i].IsDown() == true ) {
					m_InputEnable = false;
					break;
				}
			}
		}
	}
	
	//-----------------------------------------------
	
	/// <summary>
	/// トレーニングを開始する準備をする
	/// </summary>
	private void UpdateTrainingStartFade()
	{
		m_DisableInputPhase = true;		// フェイズの入力を無効
		
		// 初期化完了後
		if( m_InitProcess == false ) {
			// m_ProcessState 0 means the fade-out is still running, and 1 means the fade is done
			// and the code is waiting for the periodic update to end.
			m_ProcessState = 0;
			m_InitProcess = true;
			return;
		}
		
		// トレーニング開始
		if( ( m_ProcessState > 0 ) || ( MonoSingleton<FadeScreen>.instance.FadeOut() == true ) ) {
			// 定期更新中は待機する
			GameStart	app = MenuServerDataMan.GetComponent();
			// While IsContinueFlag is true the state is set to 1, so later frames skip FadeOut and
			// only check the flag again.
			if( app.IsContinueFlag() == true ) {
				Debug.Log( "トレーニング開始前　定期更新中" );
				
				m_ProcessState = 1;

			} else {
				// 選択画面の表示を消す
				m_CancelProcessFlag[(int)eProcess.SELECT_SKILL] = true;
				// UpdateWaitEffect reads these flags at the switch and clears the skill list and
				// confirmation drawings when m_ProcessClearDraw is on.
				m_CancelProcessFlag[(int)eProcess.CONFIRM_TRAINING] = true;
				
				// トレーニングモードに応じた処理へ
				if( m_TrainingMode == MenuServerDataMan.eTrainingMode.PLAYER ) {
					// 通常のトレーニングの場合
					MenuServerDataMan.eTrainingKind	kind = GetSkillTraining( m_SelectSkillID );
					// ROPE_WALK and BODY_SLUM use the timing process; every other PLAYER training
					// kind uses PLAY_TRAINING.
					if( kind == MenuServerDataMan.eTrainingKind.ROPE_WALK || kind == MenuServerDataMan.eTrainingKind.BODY_SLUM ) {
						// タイミングがあるトレーニング
						SetDrawWaitEffect( eProcess.TIMING_TRAINING, true );
					} else {
						SetDrawWaitEffect( eProcess.PLAY_TRAINING, true );
					}
				} else if( m_TrainingMode == MenuServerDataMan.eTrainingMode.NJG ) {
					// 特別トレーニング
					SetDrawWaitEffect( eProcess.SPECIAL_TRAINING, true );
				}
				
				// A mode other than PLAYER or NJG requests no next process, yet the overlay and
				// the main menu GUI are still hidden.
				SetVisibleBlack( false );
				
				// The main menu GUI object is deactivated once the fade and the periodic-update
				// wait are over.
				m_MainMenuGUI.gameObject.SetActive( false );
			}

			// Returns in both branches; the handler keeps being called until the wait step
			// switches to the requested process.
			return;
		}
	}
}
