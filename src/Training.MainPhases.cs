/*
 * Runs the training menu's phases, one handler per phase, each called repeatedly while its phase
 * is active. Most handlers use m_InitPhase the same way: the first call does one-time setup or
 * keeps retrying a server request until it is accepted, then sets the flag, and later calls poll
 * for input or completion before calling ChangePhase with a phase and a follow-up phase. The
 * handlers share the selected skill ID, the m_InputEnable gate and the UserData singleton. The
 * skill ID is stored before the purchase scene and read back by the initial display phase when the
 * menu is shown again.
 */
using UnityEngine;
using System;

public partial class Training : MonoBehaviour {

	/// <summary>
	/// 初期表示
	/// </summary>
	void phaseInitDisp() {
		// 訓錬選択の情報を保存.
		m_TrainingNeedAP = m_MainMenuGUI.GetPlayTrainingAP();
		m_TrainingNeedNJG = m_MainMenuGUI.GetPlayTrainingNJG();
		
		// 訓錬役選択の情報を保存.
		MenuServerDataMan.TrainerParam param = null;
		m_TrainerNum = MenuServerDataMan.GetComponent().GetTrainerMax();
		// Caps the trainer count at three. A server maximum of 5 gives 3 and 2 stays 2, and the
		// loop fills only that many slots of m_TrainerList.
		m_TrainerNum = (m_TrainerNum <= 3) ? m_TrainerNum : 3;
		for (int i = 0; i < m_TrainerNum; i++) {
			param = MenuServerDataMan.GetComponent().GetTrainerDataForIndex(i);
			m_TrainerList[i] = param.m_ID;
		}
		param = MenuServerDataMan.GetComponent().GetTrainerData(UserData.instance.SelectTrainerID);
		// If the saved trainer ID is not in the server's trainer data, the first listed trainer
		// becomes the selection. With a trainer count of zero, slot 0 is never filled by the loop
		// above.
		if (param == null) {
			UserData.instance.SelectTrainerID = m_TrainerList[0];
		}

		// 共通アニメーション.
		PlayCommonAnimation();
		m_Ring.SetActive(false);
		m_Rope.SetActive(false);
		
		// MainMenuInterface初期表示.
		m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
		m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);

		// 表示.
		SetDrawWaitEffect(eProcess.SELECT_SKILL, true);
		// Resets the drawing of every sub-screen so nothing from an earlier state shows when the
		// menu opens.
		ClearDrawSelectTrainer();
		ClearDrawSortSkill();
		ClearDrawSelectTraining();
		ClearDrawSelectTraining();
		ClearDrawConfirmTraining();
		ClearDrawConfirmLernNewSkill();
		ClearDrawTrainingStartFade();
		ClearDrawPlayTraining();
		ClearDrawTimingTraining();
		ClearDrawSpecialTraining();
		ClearDrawFinishTraining();
		ClearDrawLevelUpSkillStart();
		ClearDrawLevelUpSkill();
		ClearDrawTrainingFinishFade();

		SetVisibleBlack(false);
		SetVisibleBG(false);
		
		// 表記.		
		m_Waiting.SetExec(false, false);

		// スキル画面から遷移.
		if (UserData.instance.SelectedTrainingSkill > 0) {
			// 登録済スキル装備の情報を保存.
			m_SelectSkillID = UserData.instance.SelectedTrainingSkill;
			// 上限オープンチケットを使用済みかどうか.
			DateTime date = m_MainMenuGUI.GetServerTime();
			float openFlag = BattleConst.Get_Training_LimitedUp(true, m_SelectSkillID, date);
			// The limit-up factor turns into a flag. 1.0 or less gives false and, for example, 1.5
			// gives true.
			m_SelectSkillGrowUpFlag = (openFlag > 1.0f) ? true : false;

			// Returning with a preselected skill skips ahead to the training selection process.
			// These process flags are cleared before its wait effect is set, and the skill list is
			// locked behind the black overlay.
			m_ProcessPlayAnimeStart = false;
			m_ProcessPlayAnimeEnd = false;
			m_ProcessClearDraw = false;

			// 表示.
			SetDrawWaitEffect(eProcess.SELECT_TRAINING, true);
			SetVisibleBlack(true);
			m_ItemWindow[0].SetDisableSelect(true);
		}
		// 遷移情報をクリア.
		UserData.instance.SelectedTrainingSkill = 0;

		// Fades in first, then runs the main phase.
		ChangePhase(ePhase.FADE_IN, ePhase.MAIN);
	}

	/// <summary>
	/// メイン処理
	/// </summary>
	void phaseMain() {
		// 入力可能.
		m_InputEnable = true;
		
		// 共通入力処理.
		m_InputEnable = UpdateInputCommon(m_InputEnable);
		// When the common input handler takes the input, this frame does no screen-specific input
		// handling. Otherwise m_InputEnable stays true only if UpdateInput reports that nothing
		// was handled.
		if (!m_InputEnable) {
			return;
		}
		
		// 入力処理.
		m_InputEnable &= UpdateInput(m_InputEnable) ? false : true;
	}

	/// <summary>
	/// 消費アイテム回復画面を開く前の初回処理
	/// </summary>
	void phaseSelectRecharge() {
		// The first call only opens the recharge selection, so input is not polled until the next
		// call.
		if (!m_InitPhase) {
			Debug.Log("Trans before recharge : act["+UserData.instance.ActionPoint+" / "+UserData.instance.MaxActionPoint+"]");
			// 消費アイテム回復選択.
			m_MainMenuGUI.SetSelectRecharge();
			m_InitPhase = true;
			return;
		}
		
		// 入力可能.
		m_InputEnable = true;
		
		// 入力処理.
		m_InputEnable &= m_MainMenuGUI.UpdateInput(m_InputEnable) ? false : true;
		
		// 消費アイテム回復画面.
		if (m_MainMenuGUI.IsSelectRecharge()) {
			// Each of these returns keeps this phase running for another call. It waits while the
			// selection screen is up, while recharge communication runs, and until the
			// consume-item wait reports it is done.
			return;
		}
		
		// 通信中.
		if (m_MainMenuGUI.IsRecharge()) {
			return;
		}
		
		// 消費アイテム使用通信待ち.
		if (!m_MainMenuGUI.IsCommunicationWaitUseConsumeItem()) {
			return;
		}
		
		// 次の動作を選択.
		MainMenuInterface.eAction	action = m_MainMenuGUI.GetAction();
		
		// Every branch except purchase returns to MAIN with no follow-up phase.
		ePhase	phase = ePhase.MAIN;
		// NJG回復.
		if (action == MainMenuInterface.eAction.NJG_RECHARGE) {
			m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
			ChangePhase(phase, ePhase.NULL);
			
			// If the recharge was opened from a fighting-spirit massage or rehabilitation action,
			// a communication flag is set so the menu goes back to that flow.
			if (m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION) {
				// 体力回復の体に戻るために通信フラグをセットしておく.
				m_MainMenuGUI.SetCommunicationRehabilitation();
			}
		} else 
		// 体力薬使用.
		if (action == MainMenuInterface.eAction.USE_ITEM_STAMINA_DRINK) {	
			m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.DEFAULT);
			
			// The stamina drink branch and the final else clear the continue flag, while the NJG
			// branch does not.
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			
			ChangePhase(phase, ePhase.NULL);
			
			if (m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE || m_RechargeAction == MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION) {
				// 体力回復の体に戻るために通信フラグをセットしておく.
				m_MainMenuGUI.SetCommunicationRehabilitation();
			}
		}
		// 課金.
		else if (action == MainMenuInterface.eAction.PURCHASE) {
			// 次のシーンに飛ぶ情報（スキル）をクリア.
			UserData.instance.SelectedSkill = 0;
			// Clears the pending selections so the purchase scene starts with no skill,
			// performance, voice or slot chosen.
			UserData.instance.SelectedPerformance = 0;
			UserData.instance.SelectedVoice = 0;
			UserData.instance.SelectedSkillSlot = 0;
			// 訓練スキル情報をクリア.
			UserData.instance.SelectedTrainingSkill = 0;
			// シーン遷移.
			TransNextScene(eNextScene.PURCHASE);
		} else {
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			ChangePhase(phase, ePhase.NULL);
		}

		// Runs after every branch, including purchase.
		if (m_Process == eProcess.SELECT_SKILL) {
			// キャンセルを選択できるように戻す.
			m_ItemWindow[0].SetDisableSelect(false);
		}
	}

	/// <summary>
	/// 課金が必要な時。
	/// </summary>
	void phaseSelectPurchase() {
		if (!m_InitPhase) {
			SetDispMessagePurchase();
			m_InitPhase = true;
			return;
		}
		// 入力可能.
		m_InputEnable = true;
		
		if (m_WindowMessage.IsOpen()) {
			// Each loop checks one button, CANCEL first and then YES. A button that is only held
			// down, not yet pressed, clears m_InputEnable, so the other button is ignored on that
			// call. m_YesFlag records the choice for when the window has finished closing.
			for (int i = (int)eButton.CANCEL; i <= (int)eButton.CANCEL; i++) {
				if (m_InputEnable) {
					if (m_Button[i].IsButton()) {
						m_InputEnable = false;
						// ウインドウを閉じる.
						m_WindowMessage.Close(true);
						m_YesFlag = false;
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
					} else if (m_Button[i].IsDown()) {
						m_InputEnable = false;
						break;
					}
				}
			}
			
			for (int i = (int)eButton.YES; i <= (int)eButton.YES; i++) {
				if (m_InputEnable) {
					if (m_Button[i].IsButton()) {
						m_InputEnable = false;
						// ウインドウを閉じる.
						m_WindowMessage.Close(true);
						m_YesFlag = true;
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					} else if (m_Button[i].IsDown()) {
						m_InputEnable = false;
						break;
					}
				}
			}
			// ウインドウを閉じ終了.
		} else if (m_WindowMessage.IsClose()) {
			// After the window has closed, the message and both buttons are hidden before the
			// choice is acted on.
			m_Text[(int)eText.MESSAGE].SetVisible(false);
			m_Button[(int)eButton.CANCEL].SetVisible(false);
			m_Button[(int)eButton.YES].SetVisible(false);
			
			// キャンセル.
			if (!m_YesFlag) {
				ChangePhase(ePhase.MAIN, ePhase.NULL);
			} else {
				// 課金画面遷移のためにスキル情報を保存.
				UserData.instance.SelectedTrainingSkill = m_SelectSkillID;
				TransNextScene(eNextScene.PURCHASE);
			}
			return;
		} 
	}
	
	void phaseMessage() {
		// Shows the discipline-max message and locks the skill list. Any left mouse press closes
		// the message, and the list is unlocked once the window has closed.
		if (!m_InitPhase) {
			SetDispMessageDisciplineMax();
			// スキル欄を非選択にする.
			m_ItemWindow[0].SetDisableSelect(true);
			m_InitPhase = true;
			return;
		}
		// 入力可能.
		m_InputEnable = true;
		
		if (m_WindowMessage.IsOpen()) {
			if (m_InputEnable && Input.GetMouseButtonDown(0)) {
				m_InputEnable = false;
				// ウインドウを閉じる.
				m_WindowMessage.Close(true);
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
			}
			// ウインドウを閉じ終了.
		} else if (m_WindowMessage.IsClose()) {
			// メッセージを非表示にする.
			m_Text[(int)eText.MESSAGE].SetVisible(false);
			// スキル欄の非選択を解除する.
			m_ItemWindow[0].SetDisableSelect(false);
			
			ChangePhase(ePhase.MAIN, ePhase.NULL);
		} 
	}

	/// <summary>
	/// サーバから通知：0057 訓練スキルの実行結果
	/// </summary>
	void phaseCommunicationTrainingSkill() {
		// The request is retried on each call until Request accepts it. Nothing is sent while the
		// continue flag is set, and the flag is cleared when the request completes.
		if (!m_InitPhase) {
			if (MenuServerDataMan.GetComponent().IsContinueFlag()) {
				return;
			}
			// The last request argument depends on the mode: NORMAL sends m_AddDisciplinePoint and
			// every other mode sends m_AddBattleNumTrainingNJG.
			if(m_TrainingMode == MenuServerDataMan.eTrainingMode.NORMAL) {
				if(!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_SKILL_TRAINING, (int)m_TrainingMode, m_SelectSkillID, m_AddDisciplinePoint)) {
					return;
				}
			} else {
				if(!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_SKILL_TRAINING, (int)m_TrainingMode, m_SelectSkillID, m_AddBattleNumTrainingNJG)) {
					return;
				}
			}
			m_InitPhase = true;
			return;
		}
		// 通信完了待ち.
		if (MenuServerDataMan.GetComponent().IsComplete()) {
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			ChangePhase(ePhase.MAIN, ePhase.NULL);
		}
	}


	/// <summary>
	/// (サーバから通知)0024：ユーザ情報更新
	/// </summary>
	void phaseCommunicationUpdateUserDataLast() {
		if (!m_InitPhase) {
			if (MenuServerDataMan.GetComponent().IsContinueFlag()) {
				return;
			}
			if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA, 0, 0, 0)) {
				return;
			}
			// Main-menu communication is disabled while this request is pending. On completion the
			// phase fades out to NEXT_LEVEL instead of returning to MAIN.
			m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);
			m_InitPhase = true;
			return;
		}
		// 通信完了待ち.
		if (MenuServerDataMan.GetComponent().IsComplete()) {
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			ChangePhase(ePhase.FADE_OUT, ePhase.NEXT_LEVEL);
		}
	}


	/// <summary>
	/// (サーバから通知)0024：ユーザ情報更新(チュートリアル用)
	/// </summary>
	void phaseCommunicationUpdateUserDataTutorial() {
		if (!m_InitPhase) {
			if (MenuServerDataMan.GetComponent().IsContinueFlag()) {
				return;
			}
			// ユーザデータの更新.
			UserData.instance.ActionPoint = m_SetActionPoint;
			UserData.instance.NeckDamage = m_SetNeckDamage;
			UserData.instance.ArmDamage = m_SetArmDamage;
			UserData.instance.WaistDamage = m_SetWaistDamage;
			UserData.instance.LegDamage = m_SetLegDamage;
			UserData.instance.HurtCategory = m_SetHurt;
			UserData.instance.NeckLastingPoint = m_SetNeckLasting;
			UserData.instance.ArmLastingPoint = m_SetArmLasting;
			UserData.instance.WaistLastingPoint = m_SetWaistLasting;
			UserData.instance.LegLastingPoint = m_SetLegLasting;
			
			TutorialMan.TogetherTutorialFlag();
			
			if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA, 0, 0, 0)) {
				return;
			}
			m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);
			m_InitPhase = true;
			return;
		}
		// 通信完了待ち.
		if (MenuServerDataMan.GetComponent().IsComplete()) {
			m_MainMenuGUI.ChangeDisp(MainMenuInterface.eMode.INTERFACE);
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			
			// At tutorial step 4 main-menu communication is re-enabled, so the consume-item
			// recharge can be opened as action points run out.
			if (m_TutorialMan.GetTutorialStep() == 4) {
				// アクションポイントがゼロになるので消費アイテム回復を表示可能にしておく.
				// 訓練終了後だと押下してもスルーしてた.
				m_MainMenuGUI.SetEnableCommunicationMainMenu(true, true);
			}
			
			ChangePhase(ePhase.TUTORIAL, ePhase.NULL);
			m_InitPhase = true;
		}
	}
	
	/// <summary>
	/// Same request as the other user-data updates, but the main menu stays enabled and the phase
	/// returns to MAIN.
	/// </summary>
	void phaseCommunicationUpdateUserData() {
		if (!m_InitPhase) {
			if (MenuServerDataMan.GetComponent().IsContinueFlag()) {
				return;
			}
			if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_DATA, 0, 0, 0)) {
				return;
			}
			m_InitPhase = true;
			return;
		}
		// 通信完了待ち.
		if (MenuServerDataMan.GetComponent().IsComplete()) {
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			ChangePhase(ePhase.MAIN, ePhase.NULL);
		}
	}
	
	// ガチャ実行のチュートリアル用
	void phaseCommunicationPlayGachaTutorial() {
		if (!m_InitPhase) {
			if (MenuServerDataMan.GetComponent().IsContinueFlag()) {
				return;
			}
			// The gacha request passes only the gacha ID.
			if (!MenuServerDataMan.GetComponent().Request(MenuServerDataMan.eKind.TRANSMIT_PLAY_GACHA, m_PlayGachaID)) {
				return;
			}
			m_MainMenuGUI.SetEnableCommunicationMainMenu(false, false);
			m_InitPhase = true;
			return;
		}

		// 通信完了待ち
		if (MenuServerDataMan.GetComponent().IsComplete()) {
			MenuServerDataMan.GetComponent().ClearContinueFlag();
			m_MainMenuGUI.SetEnableCommunicationMainMenu(true, false);	// ガチャ直後に訓練になるのでスタミナ回復の戻るためのフラグを上げとく

			ChangePhase(ePhase.TUTORIAL, ePhase.NULL);
			m_InitPhase = true;

			// UserData is saved once the gacha result has completed.
			UserData.instance.Save();
		}
	}
}
