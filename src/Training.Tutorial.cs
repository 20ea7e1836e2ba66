/*
 * Runs the training scene's tutorial, fade, wait, scene-exit and input phases, one call per frame.
 * The tutorial phase plays the tutorial manager and marks tutorial flags. While the tutorial is
 * paused, the step number and last shown message select a small sequence, counted in
 * m_TutorialCount, that grants an item, waits for its notice and stages m_Set* status values. It
 * then switches to the tutorial user-data communication phase and asks the tutorial to advance.
 * phaseNextLevel tears the scene down and loads the scene named by m_NextScene, while UpdateInput
 * gates input with the m_DisableInput flags and dispatches on m_Process.
 */
using UnityEngine;
using System;

//----------------------------------------------------------------------------
/*!
	@brief	レーニングシーンです。
*/
//----------------------------------------------------------------------------
public partial class Training : MonoBehaviour
{
	//------------------------------------------------------------------------
	/*!
		@brief	チュートリアルフェーズを更新します。
	*/
	//------------------------------------------------------------------------
	void	phaseTutorial()
	{
		// m_InitPhase false means the tutorial setup has not run yet; it plays the tutorial and
		// flags it, and the else branch handles the following frames.
		if( m_InitPhase == false )
		{
			// Playback starts before the seen-flags below are written.
			m_TutorialMan.Play();
			
			// Only these five tutorial values set a seen-flag in UserData; any other m_Tutorial
			// passes through with no flag change.
			switch( m_Tutorial )
			{
			case eTutorial.LEVEL_UP_2:			UserData.instance.TutorialLevelUp2 = true;	 break;
			case eTutorial.INJURY_MYSELF_2:		UserData.instance.TutorialInjury2 = true;	 break;
			case eTutorial.INJURY_MYSELF:		UserData.instance.TutorialInjury = true;	 break;
			case eTutorial.DOWN_CONDITION_NORMAL:	UserData.instance.TutorialNormalCondition = true; break;
			case eTutorial.NO_FIGHTING_SPIRIT:	UserData.instance.TutorialNoSpirit = true; break;
			}

			// Called after the flag above is written, so it sees this tutorial's flag already set.
			TutorialMan.TogetherTutorialFlag();
			// チュートリアルのガチャは普通にはできない
			if( m_Tutorial == eTutorial.INJURY_MYSELF_2 )
			{
				// The gacha ID is fixed here and the phase moves to the tutorial gacha
				// communication; m_InitPhase stays false on this path.
				m_PlayGachaID = 13;
				Debug.Log("Tutorial item bef im2 2 : gacha[" + m_PlayGachaID + "]");
				ChangePhase( ePhase.COMMUNICATION_PLAY_GACHA_TUTORIAL );
			}
			else
			{
				// Set only on the non-gacha path, so the next frame goes to the pause and finish
				// handling below.
				m_InitPhase = true;
			}
		}
		else
		{
			// Each time the manager reports an advance, the per-message counter goes back to 0, so
			// the next paused message starts its own sequence from the beginning.
			if( m_TutorialMan.IsAdvance() == true ) 
			{
				m_TutorialCount = 0;
			}
			// Finishing clears m_Tutorial and sets the general tutorial flag before saving, then
			// leaves through the user-data communication phase.
			if( m_TutorialMan.IsFinish() == true )
			{
				// このタイミングで、他の段階、チュートリアルを終えておく
				// 他のチュートリアルが表示されるのを回避する
				UserData.instance.Tutorial = true;
				// The finished tutorial is kept in m_TutorialFinish before m_Tutorial is cleared
				// to NULL.
				m_TutorialFinish = m_Tutorial;
				m_Tutorial = eTutorial.NULL;

				// Runs again after UserData.Tutorial is set and m_Tutorial is cleared, so it sees
				// the finished state.
				TutorialMan.TogetherTutorialFlag();

				// CSVダウンロード or 鯖アップロード完了パスを通る
				UserData.instance.Save();

				// はじめてのチュートリアルを終えたので、鯖に送る
				ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA );
			}
			else if( m_TutorialMan.IsPause() == true )
			{
				// The step number picks the branch and this message id picks the action inside it;
				// pairs not listed below do nothing while paused.
				int lastMessageId = (int)m_TutorialMan.GetLastAppearMessage();

				// チュートリアル：アイテム
				if( m_TutorialMan.GetTutorialStep ()==7 )
				{
					// Each handled message runs m_TutorialCount as a state: 0 starts the bonus
					// notice, 1 waits for its result then stages values and changes phase, 2
					// requests the advance, 3 idles until IsAdvance resets the count. At most one
					// state runs per call.
					if( lastMessageId == 6 )
					{
						// 鍛錬１
						if( m_TutorialCount == 0 )
						{
							// A consume item with id 12 and count 1 is queued and shown at once;
							// the count moves to 1 so the notice is not restarted next frame.
							m_NoticeItemGet.SetOneShotBonus( NoticeItemGet.eItemType.CONSUME, 12, 1 );
							m_NoticeItemGet.StartOneShotBonus();
							m_TutorialCount = 1;
						}
						else if( m_TutorialCount == 1 )
						{
							// Nothing is staged until the notice reports its result, so the count
							// stays 1 across frames until then.
							if( m_NoticeItemGet.IsResult() == true ) 
							{
								Debug.Log("Tutorial item bef im2 1 : ac[" + UserData.instance.ActionPoint + "/" + UserData.instance.MaxActionPoint 
									+ "] dam[" + UserData.instance.NeckDamage+", "+UserData.instance.ArmDamage+", "+UserData.instance.WaistDamage+", "+UserData.instance.LegDamage 
										+ "] hurt["+UserData.instance.HurtCategory + "] las[" + UserData.instance.NeckLastingPoint + ", " + UserData.instance.ArmLastingPoint + ", " + UserData.instance.WaistLastingPoint + ", " + UserData.instance.LegLastingPoint + "]");
								
								// The m_Set* fields carry the values for the tutorial
								// communication phase; here action point, damage and lasting are
								// copied unchanged and only the hurt value is forced to 1.
								m_SetActionPoint = UserData.instance.ActionPoint;
								m_SetNeckDamage = UserData.instance.NeckDamage;		// 首の疲労ポイント
								m_SetArmDamage = UserData.instance.ArmDamage;		// 腕の疲労ポイント
								m_SetWaistDamage = UserData.instance.WaistDamage;	// 腰の疲労ポイント
								m_SetLegDamage = UserData.instance.LegDamage;		// 足の疲労ポイント
								m_SetHurt = 1;
								m_SetNeckLasting = UserData.instance.NeckLastingPoint;
								m_SetArmLasting = UserData.instance.ArmLastingPoint;
								m_SetWaistLasting = UserData.instance.WaistLastingPoint;
								m_SetLegLasting = UserData.instance.LegLastingPoint;

								Debug.Log("Tutorial item aft im2 1 : ac[" + m_SetActionPoint + "] dam[" + m_SetNeckDamage + ", " + m_SetArmDamage + ", " + m_SetWaistDamage + ", " + m_SetLegDamage + "] hurt[" + m_SetHurt + "] las[" + m_SetNeckLasting + ", " + m_SetArmLasting + ", " + m_SetWaistLasting + ", " + m_SetLegLasting + "]");

								// The phase changes first; with the count at 2, the next run of
								// this branch requests the tutorial advance.
								ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA_TUTORIAL );
								m_TutorialCount = 2;
							}
						}
						else if( m_TutorialCount == 2 )
						{
							// After the advance request the count is 3, which no branch handles,
							// so this message does nothing more until IsAdvance resets the count
							// to 0.
							m_TutorialMan.RequestOutputAdvance();
							m_TutorialCount = 3;
						}
					}
					else if( lastMessageId == 7 )
					{
						// アイテム１
						if( m_TutorialCount == 0 )
						{
							// Same sequence as the message above, but with a consume item of id 9.
							m_NoticeItemGet.SetOneShotBonus( NoticeItemGet.eItemType.CONSUME, 9, 1 );
							m_NoticeItemGet.StartOneShotBonus();
							m_TutorialCount = 1;
						}
						else if( m_TutorialCount == 1 )
						{
							if( m_NoticeItemGet.IsResult() == true ) 
							{
								Debug.Log("Tutorial item bef im2 : ac[" + UserData.instance.ActionPoint + "/" + UserData.instance.MaxActionPoint 
									+ "] dam[" + UserData.instance.NeckDamage+", "+UserData.instance.ArmDamage+", "+UserData.instance.WaistDamage+", "+UserData.instance.LegDamage 
										+ "] hurt["+UserData.instance.HurtCategory + "] las[" + UserData.instance.NeckLastingPoint + ", " + UserData.instance.ArmLastingPoint + ", " + UserData.instance.WaistLastingPoint + ", " + UserData.instance.LegLastingPoint + "]");
								
								// This variant zeroes all four damage values and keeps the current
								// hurt category; action point and lasting values are copied
								// unchanged.
								m_SetActionPoint = UserData.instance.ActionPoint;
								m_SetNeckDamage = 0;		// 首の疲労ポイント
								m_SetArmDamage = 0;		// 腕の疲労ポイント
								m_SetWaistDamage = 0;	// 腰の疲労ポイント
								m_SetLegDamage = 0;		// 足の疲労ポイント
								m_SetHurt = UserData.instance.HurtCategory;
								m_SetNeckLasting = UserData.instance.NeckLastingPoint;
								m_SetArmLasting = UserData.instance.ArmLastingPoint;
								m_SetWaistLasting = UserData.instance.WaistLastingPoint;
								m_SetLegLasting = UserData.instance.LegLastingPoint;

								Debug.Log("Tutorial item aft im2 : ac[" + m_SetActionPoint + "] dam[" + m_SetNeckDamage + ", " + m_SetArmDamage + ", " + m_SetWaistDamage + ", " + m_SetLegDamage + "] hurt[" + m_SetHurt + "] las[" + m_SetNeckLasting + ", " + m_SetArmLasting + ", " + m_SetWaistLasting + ", " + m_SetLegLasting + "]");

								ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA_TUTORIAL );
								m_TutorialCount = 2;
							}
						}
						else if( m_TutorialCount == 2 )
						{
							m_TutorialMan.RequestOutputAdvance();
							m_TutorialCount = 3;
						}
					}
					else if( lastMessageId == 8 )
					{
						// アイテム2
						if( m_TutorialCount == 0 )
						{
							// The bonus here is an EDIT_PARTS item with id 260, count 1.
							m_NoticeItemGet.SetOneShotBonus( NoticeItemGet.eItemType.EDIT_PARTS, 260, 1 );
							m_NoticeItemGet.StartOneShotBonus();
							m_TutorialCount = 1;
						}
						else if( m_TutorialCount == 1 )
						{
							// This message has no communication phase. Once the notice finishes it
							// only sets the gacha ID and requests the advance. Count 2 has no
							// branch here, so the sequence ends at that point.
							if( m_NoticeItemGet.IsResult() == true ) 
							{
								// チュートリアルのガチャは普通にはできない
								m_PlayGachaID = 13;
								Debug.Log("Tutorial item bef im2 2 : gacha[" + m_PlayGachaID + "]");

								m_TutorialMan.RequestOutputAdvance();
								m_TutorialCount = 2;
							}
						}
					}
				}
				else if( m_TutorialMan.GetTutorialStep ()==6 )
				{
					// Step 6 repeats step 7's pattern, but its first message is 5 and its second
					// is 8.
					if( lastMessageId == 5 )
					{
						// 鍛錬１
						if( m_TutorialCount == 0 )
						{
							m_NoticeItemGet.SetOneShotBonus( NoticeItemGet.eItemType.CONSUME, 12, 1 );
							m_NoticeItemGet.StartOneShotBonus();
							m_TutorialCount = 1;
						}
						else if( m_TutorialCount == 1 )
						{
							if( m_NoticeItemGet.IsResult() == true ) 
							{
								Debug.Log("Tutorial item bef im 1 : ac[" + UserData.instance.ActionPoint + "/" + UserData.instance.MaxActionPoint 
									+ "] dam[" + UserData.instance.NeckDamage+", "+UserData.instance.ArmDamage+", "+UserData.instance.WaistDamage+", "+UserData.instance.LegDamage 
										+ "] hurt["+UserData.instance.HurtCategory + "] las[" + UserData.instance.NeckLastingPoint + ", " + UserData.instance.ArmLastingPoint + ", " + UserData.instance.WaistLastingPoint + ", " + UserData.instance.LegLastingPoint + "]");
								
								m_SetActionPoint = UserData.instance.ActionPoint;
								m_SetNeckDamage = UserData.instance.NeckDamage;		// 首の疲労ポイント
								m_SetArmDamage = UserData.instance.ArmDamage;		// 腕の疲労ポイント
								m_SetWaistDamage = UserData.instance.WaistDamage;	// 腰の疲労ポイント
								m_SetLegDamage = UserData.instance.LegDamage;		// 足の疲労ポイント
								// Staging matches step 7 message 6: values are copied and hurt is
								// forced to 1. At count 2 this branch also saves user data before
								// advancing.
								m_SetHurt = 1;
								m_SetNeckLasting = UserData.instance.NeckLastingPoint;
								m_SetArmLasting = UserData.instance.ArmLastingPoint;
								m_SetWaistLasting = UserData.instance.WaistLastingPoint;
								m_SetLegLasting = UserData.instance.LegLastingPoint;

								Debug.Log("Tutorial item aft im 1 : ac[" + m_SetActionPoint + "] dam[" + m_SetNeckDamage + ", " + m_SetArmDamage + ", " + m_SetWaistDamage + ", " + m_SetLegDamage + "] hurt[" + m_SetHurt + "] las[" + m_SetNeckLasting + ", " + m_SetArmLasting + ", " + m_SetWaistLasting + ", " + m_SetLegLasting + "]");

								ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA_TUTORIAL );
								m_TutorialCount = 2;
							}
						}
						else if( m_TutorialCount == 2 )
						{
							// ここだけは保存
							UserData.instance.Save();
							// The save comes before the advance request, so the stored data
							// already holds the state staged before the communication.
							m_TutorialMan.RequestOutputAdvance();
							m_TutorialCount = 3;
						}
					}
					else if( lastMessageId == 8 )
					{
						// アイテム１
						if( m_TutorialCount == 0 )
						{
							// The item granted at this message is consume id 16, the same id whose
							// growth values are read below.
							m_NoticeItemGet.SetOneShotBonus( NoticeItemGet.eItemType.CONSUME, 16, 1 );
							
							m_NoticeItemGet.StartOneShotBonus();
							m_TutorialCount = 1;
						}
						else if( m_TutorialCount == 1 )
						{
							if( m_NoticeItemGet.IsResult() == true ) 
							{
								Debug.Log("Tutorial item bef im 2 : ac[" + UserData.instance.ActionPoint + "/" + UserData.instance.MaxActionPoint 
									+ "] dam[" + UserData.instance.NeckDamage+", "+UserData.instance.ArmDamage+", "+UserData.instance.WaistDamage+", "+UserData.instance.LegDamage 
										+ "] hurt["+UserData.instance.HurtCategory + "] las[" + UserData.instance.NeckLastingPoint + ", " + UserData.instance.ArmLastingPoint + ", " + UserData.instance.WaistLastingPoint + ", " + UserData.instance.LegLastingPoint + "]");

								// The data for consume item 16 supplies per-part growth amounts.
								// They are added to the current lasting points rather than read
								// back after the item is used.
								ConsumeItemData data = ConsumeItemInfo.instance.GetData( 16 );

								m_SetActionPoint = UserData.instance.ActionPoint;
								m_SetNeckDamage = UserData.instance.NeckDamage;		// 首の疲労ポイント
								m_SetArmDamage = UserData.instance.ArmDamage;		// 腕の疲労ポイント
								m_SetWaistDamage = UserData.instance.WaistDamage;	// 腰の疲労ポイント
								m_SetLegDamage = UserData.instance.LegDamage;		// 足の疲労ポイント
								m_SetHurt = UserData.instance.HurtCategory;
								// Each lasting value is the current value plus that part's growth
								// from item 16; damage, hurt and action point are copied
								// unchanged.
								m_SetNeckLasting = UserData.instance.NeckLastingPoint + data.GrowHpNeck;
								m_SetArmLasting = UserData.instance.ArmLastingPoint + data.GrowHpArm;
								m_SetWaistLasting = UserData.instance.WaistLastingPoint + data.GrowHpWaist;
								m_SetLegLasting = UserData.instance.LegLastingPoint + data.GrowHpLeg;
								
								// Each sum is capped at 250. For example, 240 plus a growth of 20
								// gives 260, which is stored as 250; sums at or below 250 are
								// kept.
								m_SetNeckLasting = m_SetNeckLasting > 250 ? 250 : m_SetNeckLasting;
								m_SetArmLasting = m_SetArmLasting > 250 ? 250 : m_SetArmLasting;
								m_SetWaistLasting = m_SetWaistLasting > 250 ? 250 : m_SetWaistLasting;
								m_SetLegLasting = m_SetLegLasting > 250 ? 250 : m_SetLegLasting;

								Debug.Log("Tutorial item aft im 2 : ac[" + m_SetActionPoint + "] dam[" + m_SetNeckDamage + ", " + m_SetArmDamage + ", " + m_SetWaistDamage + ", " + m_SetLegDamage + "] hurt[" + m_SetHurt + "] las[" + m_SetNeckLasting + ", " + m_SetArmLasting + ", " + m_SetWaistLasting + ", " + m_SetLegLasting + "]");

								ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA_TUTORIAL );
								m_TutorialCount = 2;
							}
						}
						else if( m_TutorialCount == 2 )
						{
							m_TutorialMan.RequestOutputAdvance();
							m_TutorialCount = 3;
						}
					}
				}
				else if( m_TutorialMan.GetTutorialStep ()==5 )
				{
					// Step 5 handles only message 5. It grants consume id 9, zeroes damage like
					// step 7 message 7, and saves before advancing.
					if( lastMessageId == 5 )
					{
						// アイテム１
						if( m_TutorialCount == 0 )
						{
							m_NoticeItemGet.SetOneShotBonus( NoticeItemGet.eItemType.CONSUME, 9, 1 );
							
							m_NoticeItemGet.StartOneShotBonus();
							m_TutorialCount = 1;
						}
						else if( m_TutorialCount == 1 )
						{
							if( m_NoticeItemGet.IsResult() == true ) 
							{
								Debug.Log("Tutorial item bef cn : ac[" + UserData.instance.ActionPoint + "/" + UserData.instance.MaxActionPoint 
									+ "] dam[" + UserData.instance.NeckDamage+", "+UserData.instance.ArmDamage+", "+UserData.instance.WaistDamage+", "+UserData.instance.LegDamage 
										+ "] hurt["+UserData.instance.HurtCategory + "] las[" + UserData.instance.NeckLastingPoint + ", " + UserData.instance.ArmLastingPoint + ", " + UserData.instance.WaistLastingPoint + ", " + UserData.instance.LegLastingPoint + "]");
								
								m_SetActionPoint = UserData.instance.ActionPoint;
								m_SetNeckDamage = 0;		// 首の疲労ポイント
								m_SetArmDamage = 0;		// 腕の疲労ポイント
								m_SetWaistDamage = 0;	// 腰の疲労ポイント
								m_SetLegDamage = 0;		// 足の疲労ポイント
								m_SetHurt = UserData.instance.HurtCategory;
								m_SetNeckLasting = UserData.instance.NeckLastingPoint;
								m_SetArmLasting = UserData.instance.ArmLastingPoint;
								m_SetWaistLasting = UserData.instance.WaistLastingPoint;
								m_SetLegLasting = UserData.instance.LegLastingPoint;

								Debug.Log("Tutorial item aft cn : ac[" + m_SetActionPoint + "] dam[" + m_SetNeckDamage + ", " + m_SetArmDamage + ", " + m_SetWaistDamage + ", " + m_SetLegDamage + "] hurt[" + m_SetHurt + "] las[" + m_SetNeckLasting + ", " + m_SetArmLasting + ", " + m_SetWaistLasting + ", " + m_SetLegLasting + "]");

								ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA_TUTORIAL );
								m_TutorialCount = 2;
							}
						}
						else if( m_TutorialCount == 2 )
						{
							// ここだけは保存
							UserData.instance.Save();
							m_TutorialMan.RequestOutputAdvance();
							m_TutorialCount = 3;
						}
					}
				}
				else if( m_TutorialMan.GetTutorialStep ()==4 )
				{
					// Step 4 handles only message 3, with consume id 2. It is the one variant that
					// sets the action point to the maximum instead of copying the current value.
					if( lastMessageId == 3 )
					{
						// アイテム１
						if( m_TutorialCount == 0 )
						{
							m_NoticeItemGet.SetOneShotBonus( NoticeItemGet.eItemType.CONSUME, 2, 1 );
							
							m_NoticeItemGet.StartOneShotBonus();
							m_TutorialCount = 1;
						}
						else if( m_TutorialCount == 1 )
						{
							if( m_NoticeItemGet.IsResult() == true ) 
							{
								Debug.Log("Tutorial item bef fs : ac[" + UserData.instance.ActionPoint + "/" + UserData.instance.MaxActionPoint 
									+ "] dam[" + UserData.instance.NeckDamage+", "+UserData.instance.ArmDamage+", "+UserData.instance.WaistDamage+", "+UserData.instance.LegDamage 
										+ "] hurt["+UserData.instance.HurtCategory + "] las[" + UserData.instance.NeckLastingPoint + ", " + UserData.instance.ArmLastingPoint + ", " + UserData.instance.WaistLastingPoint + ", " + UserData.instance.LegLastingPoint + "]");
								
								// The action point is staged as MaxActionPoint. Damage, hurt and
								// lasting values are copied unchanged.
								m_SetActionPoint = UserData.instance.MaxActionPoint;
								m_SetNeckDamage = UserData.instance.NeckDamage;		// 首の疲労ポイント
								m_SetArmDamage = UserData.instance.ArmDamage;		// 腕の疲労ポイント
								m_SetWaistDamage = UserData.instance.WaistDamage;	// 腰の疲労ポイント
								m_SetLegDamage = UserData.instance.LegDamage;		// 足の疲労ポイント
								m_SetHurt = UserData.instance.HurtCategory;
								m_SetNeckLasting = UserData.instance.NeckLastingPoint;
								m_SetArmLasting = UserData.instance.ArmLastingPoint;
								m_SetWaistLasting = UserData.instance.WaistLastingPoint;
								m_SetLegLasting = UserData.instance.LegLastingPoint;

								Debug.Log("Tutorial item aft fs : ac[" + m_SetActionPoint + "] dam[" + m_SetNeckDamage + ", " + m_SetArmDamage + ", " + m_SetWaistDamage + ", " + m_SetLegDamage + "] hurt[" + m_SetHurt + "] las[" + m_SetNeckLasting + ", " + m_SetArmLasting + ", " + m_SetWaistLasting + ", " + m_SetLegLasting + "]");

								ChangePhase( ePhase.COMMUNICATION_UPDATE_USER_DATA_TUTORIAL );
								m_TutorialCount = 2;
							}
						}
						else if( m_TutorialCount == 2 )
						{
							// ここだけは保存
							UserData.instance.Save();
							m_TutorialMan.RequestOutputAdvance();
							m_TutorialCount = 3;
						}
					}
				}
			}
		}
	}

	//------------------------------------------------------------------------
	/*!
		@brief	フェードインフェーズを更新します。
	*/
	//------------------------------------------------------------------------
	void	phaseFadeIn()
	{
		// Called each frame; the phase moves to m_NextPhase only on the call where FadeIn returns
		// true, so m_NextPhase must be set before entering.
		if( MonoSingleton<FadeScreen>.instance.FadeIn() == true )
		{
			ChangePhase( m_NextPhase );
		}
	}

	//------------------------------------------------------------------------
	/*!
		@brief	フェードアウトフェーズを更新します。
	*/
	//------------------------------------------------------------------------
	void	phaseFadeOut()
	{
		// Same hand-over as phaseFadeIn, but driven by FadeOut.
		if( MonoSingleton<FadeScreen>.instance.FadeOut() == true )
		{
			ChangePhase( m_NextPhase );
		}
	}

	//------------------------------------------------------------------------
	/*!
		@brief	ウェイトフェーズを更新します。
	*/
	//------------------------------------------------------------------------
	void	phaseWait()
	{
		// The timer counts down by frame time. For example, 0.5 s at a steady 60 fps takes about
		// 30 calls before it reaches 0 or below and the phase changes.
		m_WaitTimer -= Time.deltaTime;
		if( m_WaitTimer <= 0.0f )
		{
			ChangePhase( m_NextPhase );
		}
	}

	//------------------------------------------------------------------------
	/*!
		@brief	次の画面へ進みます。
	*/
	//------------------------------------------------------------------------
	void	phaseNextLevel()
	{
		// Clears the scene state before loading the next scene. User data is saved, wrestlers are
		// hidden and reset, added animations and the camera clip are removed, and the cameras are
		// reset.
		MenuCommon.FinalizeScene();

		PlayCommonAnimation();

		MonoSingleton<GameVoiceMan>.instance.RemoveSampleCryVoice();

		UserData.instance.Save();

		// Wrestler slots 0 and 1 are used with no null check; slot 2 is optional and is checked
		// before each use.
		m_PlayerWrestler[0].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
		m_PlayerWrestler[0].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		m_PlayerWrestler[1].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
		m_PlayerWrestler[1].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

		if( m_PlayerWrestler[2] != null )
		{
			m_PlayerWrestler[2].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
			m_PlayerWrestler[2].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		}

		// Playback speed goes back to 1 on every present controller; slot 2 is guarded by the
		// wrestler check, not by the controller.
		m_PlayerController[0].SetAnimationPlaySpeed(1.0f);
		m_PlayerController[1].SetAnimationPlaySpeed(1.0f);
		if( m_PlayerWrestler[2] != null )
		{
			m_PlayerController[2].SetAnimationPlaySpeed(1.0f);
		}

		// 単個アニメを削除する
		m_PlayerController[0].RemoveTrainingAnim();
		// Removes the added training animation from slot 1; slot 2 is again guarded by the
		// wrestler null check.
		m_PlayerController[1].RemoveTrainingAnim();
		if( m_PlayerWrestler[2] != null )
		{
			m_PlayerController[2].RemoveTrainingAnim();
		}

		// The clip is removed only when a name is recorded, and the name is cleared so a second
		// call skips this block.
		if( m_CameraAnimeName != string.Empty )
		{
			m_CameraAnimation.Stop();
			m_CameraAnimation.RemoveClip( m_CameraAnimeName );
			m_CameraAnimeName = string.Empty;
		}

		// The camera animation position is reset before the 3D and effect cameras are put back at
		// local origin with zero rotation.
		MonoSingleton<GameCameraMan>.instance.CameraAnimationPosReset();

		Camera mainCamera = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
		mainCamera.gameObject.transform.localPosition = Vector3.zero;
		mainCamera.gameObject.transform.localRotation = Quaternion.Euler( Vector3.zero );

		Camera effectCamera = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_EFFECT );
		effectCamera.gameObject.transform.localPosition = Vector3.zero;
		effectCamera.gameObject.transform.localRotation = Quaternion.Euler( Vector3.zero );


		// The data cache is cleared just before the level load, after everything that used it is
		// torn down.
		MonoSingleton<GameDataMan>.instance.CacheClear();

		// Picks the scene from m_NextScene; a value other than these five loads no scene, though
		// the teardown above has already run.
		if ( m_NextScene == eNextScene.SKILL )
		{
			Application.LoadLevel( "Skill" );
		}
		else if ( m_NextScene == eNextScene.MAIN_MENU )
		{
			Application.LoadLevel( "MainMenu" );
		}
		else if ( m_NextScene == eNextScene.SKILL_TAG )
		{
			Application.LoadLevel( "SkillTag" );
		}
		else if ( m_NextScene == eNextScene.MAIN_MENU_TAG )
		{
			Application.LoadLevel( "MainMenuTag" );
		}
		else if ( m_NextScene == eNextScene.PURCHASE )
		{
			// Purchase is told its source scene before loading, since its static field is set here
			// and not passed through the load.
			Purchase.s_SourceScene = Purchase.eNextScene.TRAINING;
			Application.LoadLevel( "Purchase" );
		}
	}

	//------------------------------------------------------------------------
	/*!
		@brief	メインの入力受付
		@param	[bool]	true = インプットする
		@retval	[bool]	true = 入力を受け取った
	*/
	//------------------------------------------------------------------------
	bool	UpdateInputCommon( bool inputEnable )
	{
		// When the flag is set, the incoming value is returned as is and the GUI is not updated.
		// UpdateInput clears the flag at the start of each call.
		if( m_DisableInputPhase == true )
		{
			return inputEnable;
		}

		// If the menu GUI reports that it took the input, inputEnable becomes false for the rest
		// of this call.
		inputEnable &= ( m_MainMenuGUI.UpdateInput( inputEnable ) == true ) ? false : true;

		// Read after the GUI update, so it reflects this frame's menu actions; inputEnable is also
		// cleared while the condition window is open.
		MainMenuInterface.ConnectData connectData = m_MainMenuGUI.GetConnectData();

		// 体調がよくないとき
		inputEnable &= ( m_MainMenuGUI.IsClosePlayerCondition() == true ) ? true : false;

		// 現在時刻
		System.DateTime time = m_MainMenuGUI.GetServerTime();
		((ItemWindowTrainingSkill)m_ItemWindow[0]).SetNowTime( time );

		// Scene transitions and finished massage or rehabilitation processes return false at once,
		// skipping the disable check below.
		switch( connectData.m_Condition )
		{
		// 元の画面に戻る
		case MainMenuInterface.eCondition.BACK_SCENE:
			TransNextScene( s_SourceScene );
			return false;
		case MainMenuInterface.eCondition.PARCHASE_SCENE:
			TransNextScene( eNextScene.PURCHASE );
			return false;

		case MainMenuInterface.eCondition.FINISH_MASSAGE_PROCESS:
			// A failed massage moves to recharge selection and records the massage action in
			// m_RechargeAction; on success only false is returned.
			if( connectData.m_Failed == true )
			{
				ChangePhase( ePhase.SELECT_RECHARGE );
				m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_MASSAGE;
			}			
			return false;
		case MainMenuInterface.eCondition.FINISH_REHABILOTATION_PROCESS:
			if( connectData.m_Failed == true )
			{
				ChangePhase( ePhase.SELECT_RECHARGE );
				m_RechargeAction = MainMenuInterface.eAction.FIGHTING_SPIRIT_REHABILITATION;
			}
			return false;
		}

		// Input processing is disabled if any of these windows is open; SetDisableInputProcess
		// receives the result every call that gets this far.
		bool disable = false;
		disable |= ( connectData.m_OpenWindowRecharge == true ) ? true : false;		// 回復アイテムウィンドウを開いている
		disable |= ( connectData.m_SelectMassage == true ) ? true : false;					// マッサージを開いている
		disable |= ( connectData.m_SelectRehabilitation == true ) ? true : false;	// リハビリを開いている
		disable |= ( connectData.m_SelectRecharge == true ) ? true : false;				// 回復アイテムを開いている
		disable |= ( connectData.m_Rename == true ) ? true : false; 							// リネーム開いている
		disable |= ( m_MainMenuGUI.IsClosePlayerCondition() == false ) ? true : false;	// 体調不良ウィンドウ表示中

		SetDisableInputProcess( disable );
		return inputEnable;
	}

	//------------------------------------------------------------------------
	/*!
		@brief	入力を更新します。
		@param	[bool]	true = 入力を受け付ける
		@retval	[bool]	true = 入力を受け取った
	*/
	//------------------------------------------------------------------------
	public bool	UpdateInput( bool enable = true )
	{
		// Cleared on every call, so the early exit in UpdateInputCommon happens only when the flag
		// is set again after this point.
		m_DisableInputPhase = false;
		// With no active process, nothing is dispatched and false is returned.
		if( m_Process == eProcess.NULL )
		{
			return false;
		}

		// m_DisableInput masks the caller's flag, and the result is stored so the per-process
		// update methods can read it.
		enable &= ( m_DisableInput == true ) ? false : true;
		m_InputEnable = enable;

		// Process values not listed here dispatch nothing.
		switch( m_Process )
		{
		case eProcess.WAIT_EFFECT:				UpdateWaitEffect();				break;
		case eProcess.SELECT_SKILL:				UpdateSelectSkill();			break;
		case eProcess.SELECT_TRAINER:			UpdateSelectTrainer();			break;
		case eProcess.SORT_SKILL:				UpdateSortSkill();				break;
		case eProcess.SELECT_TRAINING:			UpdateSelectTraining();			break;
		case eProcess.CONFIRM_TRAINING:			UpdateConfirmTraining();		break;
		case eProcess.CONFIRM_LERN_NEW_SKILL:	UpdateConfirmLernNewSkill();	break;
		case eProcess.TRAINING_START_FADE:		UpdateTrainingStartFade();		break;
		case eProcess.PLAY_TRAINING:			UpdatePlayTraining();			break;
		case eProcess.TIMING_TRAINING:			UpdateTimingTraining();			break;
		case eProcess.SPECIAL_TRAINING:			UpdateSpecialTraining();		break;
		case eProcess.FINISH_TRAINING:			UpdateFinishTraining();			break;
		case eProcess.LEVEL_UP_SKILL_START:		UpdateLevelUpSkillStart();		break;
		case eProcess.LEVEL_UP_SKILL:			UpdateLevelUpSkill();			break;
		case eProcess.TRAINING_FINISH_FADE:		UpdateTrainingFinishFade();		break;
		}

		// True only when input was enabled after masking and m_InputEnable is false after the
		// dispatch, that is, when it was cleared during this call.
		return ( enable == true && m_InputEnable == false );
	}
}
