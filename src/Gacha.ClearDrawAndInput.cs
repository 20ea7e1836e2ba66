/*
 * Drives the visibility, texts and input of a gacha menu screen built from indexed arrays of
 * sprites, buttons, texts and numbers. SetDraw* methods show a panel's slots and fill its texts
 * from MenuServerDataMan gacha data and item info singletons, and the matching ClearDraw* methods
 * hide the same index ranges, so each pair must keep its ranges in step. The UpdateInput* methods
 * poll buttons and share the m_InputEnable flag: whichever handler takes a press or hold clears
 * it, so later checks that test the flag skip their buttons. m_OnWindowCategory and
 * m_OnWindowTicket decide which window gets input. ChangePhase moves the screen between phases and
 * resets per-phase state.
 */
using UnityEngine;

public partial class Gacha : MonoBehaviour
{
	/// <summary>
	/// Category index used whenever a group is chosen directly or a ticket maps to a group with a
	/// fixed category.
	/// </summary>
	private const int DEFAULT_CATEGORY = 0;
	/// <summary>
	/// Number of result slots that ClearDrawGetItemResult hides.
	/// </summary>
	private const int ITEM_MAX = 10;
	/// <summary>
	/// Count of m_SpriteBG entries toggled by SetDispOff and SetDrawDefault; PlayAnimationBG
	/// animates up to index 44, the last of them.
	/// </summary>
	private const int BG_MAX = 45;
	
	/// <summary>
	/// プレイ結果の指定表示アイコンを更新
	/// </summary>
	void SetDrawGetItemResultIcon(int select)
	{
		// Text stays empty if select is outside 0..m_ItemMax-1 or the kind has no case, so the
		// description label is then cleared.
		string text = string.Empty;
		m_SelectGetItemResultIndex = select;
		
        MenuServerDataMan.GetGachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaData();
		// Only the slot whose index equals the selection is described; the break after the switch
		// ends the loop once it is found.
		for( int i=0; i<gachaParam.m_ItemMax; i++ )
		{
			if( i == m_SelectGetItemResultIndex )
			{
				switch( gachaParam.m_ItemKindArray[i] )
				{
				// Money and gold entries show the value followed by a fixed currency suffix.
				case MenuServerDataMan.eItemKind.MONEY:// NJS
					text = gachaParam.m_ValueArray[i] + "NJS";
					break;
				case MenuServerDataMan.eItemKind.GOLD:// NJG
					text = gachaParam.m_ValueArray[i] + "NJG";
					break;
				case MenuServerDataMan.eItemKind.CONSUME_ITEM:// AS
					// The ID array picks the master data from the info singleton, and the value
					// array gives the count shown.
					ConsumeItemData consumeItemData = MonoSingleton<ConsumeItemInfo>.instance.GetData(gachaParam.m_ItemIDArray[i]);
					text = "消費アイテム" + "\n" + "「" + consumeItemData.Name + "」" + gachaParam.m_ValueArray[i] + "個";
					break;
				case MenuServerDataMan.eItemKind.EDIT_PARTS:// EP
					EditPartsData editPartsData = MonoSingleton<EditPartsInfo>.instance.GetData(gachaParam.m_ItemIDArray[i]);
					text = "エディットパーツ" + "\n" + "「" + editPartsData.Name + "」";
					break;
				case MenuServerDataMan.eItemKind.TECHNIC:// TEC
					SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(gachaParam.m_ItemIDArray[i]);
					// Two-platoon techniques add a discipline line when it is at least 1. Others
					// show SkillRange as the level, plus a use count when the base add is at least
					// 1. Example: DefaultCount 3 and add 2 display 5.
					if( skillInfoData.TwoPlatoonsFlag == true )
					{
						text = "ツープラトン技" + "\n" + "「" + skillInfoData.SkillName + "」";
						if( gachaParam.m_DisciplineArray[i] >= 1 )
						{
							text += "\n" + "技強化　<color=#ff7777ff>" + gachaParam.m_DisciplineArray[i] + "</color>　回";
						}
					}
					else
					{
						text = "レベル " + skillInfoData.SkillRange + " 技" + "\n" + "「" + skillInfoData.SkillName + "」";
						if( gachaParam.m_BaseAddCountArray[i] >= 1 )
						{
							int count = skillInfoData.DefaultCount + gachaParam.m_BaseAddCountArray[i];
							text += "\n" + "使用回数　<color=#ff7777ff>" + count + "</color>　回";
						}
					}
					break;
				case MenuServerDataMan.eItemKind.PERFORMANCE:// PER
                    PerformanceInfoData performanceInfoData = MonoSingleton<PerformanceInfo>.instance.GetData(gachaParam.m_ItemIDArray[i]);
					text = "パフォーマンス" + "\n" + "「" + performanceInfoData.m_Name + "」";
					break;
				case MenuServerDataMan.eItemKind.VOICE:// VOI
                    VoiceInfoData voiceInfoData = MonoSingleton<VoiceInfo>.instance.GetData(gachaParam.m_ItemIDArray[i]);
					text = "ボイス" + "\n" + "「" + voiceInfoData.m_Name + "」";
					break;
				}
				break;
			}
		}
		// m_Text[14] is also hidden by ClearDrawGetItem and ClearDrawGetItemReplay.
		m_Text[14].SetText(text); // アイテム説明テキスト
	}
	
	/// <summary>
	/// 確認ガチャチケット
	/// </summary>
	void SetDrawQuestionRetryTicket( bool changeProcess = false )
	{
		// Sprites 49..51 are toggled through Renderer.enabled instead of SetVisible, matching
		// ClearDrawQuestionRetry, which disables the same range.
		for( int layout = 49; layout <= 51; layout++ )
		{
			m_Sprite[layout].transform.GetComponent<Renderer>().enabled = true;
		}
		
		
		// When the state is entered, sprite 50 restarts animation 0, and AnimSample applies its
		// first frame at once.
		if( changeProcess )
		{
			for( int index = 50; index <= 50; index++ )
			{
				m_Sprite[index].AnimPlay(0);
				m_Sprite[index].AnimSample();
			}
		}
		
		
		for( int layout = 13; layout <= 14; layout++)
		{
			m_Button[layout].SetVisible(true);
		}
		
		for( int layout = 15; layout <= 16; layout++ )
		{
			m_Text[layout].SetVisible(true);
		}

		// Shows the owned ticket count and the count after one is spent, e.g. HaveNum 3 shows 3 →
		// 2 in red. m_TicketID is the ticket stored by UpdateInputSelectGachaTicket.
		ConsumeItemData item = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_TicketID);
		int restCount = item.HaveNum - 1;
		string costTicket = "チケット " + item.HaveNum + "枚" + " → " + "<color=#ff2222ff>" + restCount + "</color>" + "枚";
		m_Text[15].SetText("もう１回ガチャを回しますか？");
		m_Text[16].SetText(costTicket);
	}
	
	/// <summary>
	/// 確認リトライ
	/// </summary>
	void SetDrawQuestionRetry( bool changeProcess = false )
	{
		// The gacha is looked up by the selected group's m_Group and m_SelectCategoryIndex, the
		// same pair that the group, category and ticket handlers set.
		int matrixGroup = m_GachaButtonGroup[m_SelectGroupIndex].m_Group;
    	MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaDataForIndex(matrixGroup, m_SelectCategoryIndex);
		for( int layout = 49; layout <= 51; layout++ )
		{
			m_Sprite[layout].transform.GetComponent<Renderer>().enabled = true;
		}
		
		
		if( changeProcess )
		{
			for( int index = 50; index <= 50; index++ )
			{
				m_Sprite[index].AnimPlay(0);
				m_Sprite[index].AnimSample();
			}
		}
		
		
		for( int layout = 13; layout <= 14; layout++)
		{
			m_Button[layout].SetVisible(true);
		}
		
		for( int layout = 15; layout <= 16; layout++ )
		{
			m_Text[layout].SetVisible(true);
		}

		// Price category 1 deducts from m_Gold and 2 from m_Money. Example: 500 gold and price 300
		// show 500 → 200. For any other category, texts 15 and 16 keep whatever they held before.
		if( gachaParam.m_PriceCategory == 1 )
		{
			int restGold = m_Gold - gachaParam.m_Price;
			string costGold = m_Gold + "NJG" + " → " + "<color=#ff2222ff>" + restGold + "</color>" + "NJG";
			m_Text[15].SetText("もう１回ガチャを回しますか？");
			m_Text[16].SetText(costGold);
		}
		else if( gachaParam.m_PriceCategory == 2 )
		{
			int restMoney = m_Money - gachaParam.m_Price;
			string costMoney = m_Money + "NJS" + " → " + "<color=#ff2222ff>" + restMoney + "</color>" + "NJS";
			m_Text[15].SetText("もう１回ガチャを回しますか？");
			m_Text[16].SetText(costMoney);
		}
	}
	
	/// <summary>
	/// メッセージ
	/// </summary>
	void SetDrawMessage( bool changeProcess = false )
	{
		// Sprites 52..54, button 15 and text 17 form the message panel; ClearDrawMessage hides
		// exactly this set.
		for( int layout = 52; layout <= 54; layout++ )
		{
			m_Sprite[layout].transform.GetComponent<Renderer>().enabled = true;
		}
		
		
		if( changeProcess )
		{
			for( int index = 53; index <= 53; index++ )
			{
				m_Sprite[index].AnimPlay(0);
				m_Sprite[index].AnimSample();
			}
		}
		
		for( int layout = 15; layout <= 15; layout++)
		{
			m_Button[layout].SetVisible(true);
		}
		
		for( int layout = 17; layout <= 17; layout++ )
		{
			m_Text[layout].SetVisible(true);
		}
		// m_MessageText is shown as it stands; it is not set here.
		m_Text[17].SetText(m_MessageText);
	}
	
    #region ClearDraw
	/// <summary>
	/// ガチャグループ選択
	/// </summary>
	void ClearDrawSelectGachaGroup()
	{
		// Hides the group window frame sprites 2..3 and every group button and title, the same as
		// ClearDrawWindowGroup.
		for( int layout = 2; layout <= 3; layout++ )
		{
			m_Sprite[layout].SetVisible(false);
		}
		
		for( int index = 0; index < m_GroupNum; index++ )
		{
			m_GachaButtonGroup[index].m_Button.SetVisible(false);
			m_GachaButtonGroup[index].m_Title.SetRender(false);
		}
	}
	
	/// <summary>
	/// ガチャカテゴリー選択
	/// </summary>
	void ClearDrawSelectGachaCategory()
	{
		// Hides the same slots as ClearDrawWindowCategory.
		for( int layout = 4; layout <= 9; layout++ )
		{
			m_Sprite[layout].SetVisible(false);
		}
		
		for( int layout = 2; layout <= 2; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int index = 0; index < m_GroupButtonMax; index++ )
		{
			m_GachaButtonCategory[index].SetVisible(false);
		}
	}
	
	/// <summary>
	/// ガチャチケット選択
	/// </summary>
	void ClearDrawSelectGachaTicket()
	{
		// Hides the same slots as ClearDrawWindowTicket.
		for( int layout = 10; layout <= 14; layout++ )
		{
			m_Sprite[layout].SetVisible(false);
		}
		
		for( int layout = 3; layout <= 3; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int index = 0; index <= 0; index++ )
		{
			m_ItemWindow[index].SetVisible(false);
		}
	}
	
	/// <summary>
	/// 確認プレイ
	/// </summary>
	void ClearDrawConfirmPlay()
	{
		// Hides buttons 4..6 and texts 1..8 of the play confirmation panel.
		for( int layout = 4; layout <= 6; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int layout = 1; layout <= 8; layout++ )
		{
			m_Text[layout].SetVisible(false);
		}
	}
	
	/// <summary>
	/// 確認ガチャチケット
	/// </summary>
	void ClearDrawConfirmTicket()
	{
		// Sprite 19, buttons 9..10 and texts 10..13 belong to the ticket confirmation panel.
		for( int layout = 19; layout <= 19; layout++)
		{
			m_Sprite[layout].SetVisible(false);
		}
		
		for( int layout = 9; layout <= 10; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int layout = 10; layout <= 13; layout++ )
		{
			m_Text[layout].SetVisible(false);
		}
	}
	
	/// <summary>
	/// 確認購入
	/// </summary>
	void ClearDrawQuestionPurchase()
	{
		// Sprites 15..18, buttons 7..8 and text 9 belong to the purchase question panel.
		for( int layout = 15; layout <= 18; layout++ )
		{
			m_Sprite[layout].SetVisible(false);
		}
		
		for( int layout = 7; layout <= 8; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int layout = 9; layout <= 9; layout++ )
		{
			m_Text[layout].SetVisible(false);
		}
	}
	
	/// <summary>
	/// 購入ボーナス進呈表示（スロット準備前）
	/// </summary>
	void ClearDrawConfirmBonus()
	{
	}
	#endregion
	
	/// <summary>
	/// プレイ結果
	/// </summary>
	void ClearDrawGetItem()
	{
		// Stops the animation on every sprite from 20 to 54 before disabling its renderer. This
		// range also covers the retry (49..51) and message (52..54) panels, so those close too.
		for( int layout = 20; layout <= 54; layout++ )
		{
			m_Sprite[layout].AnimStop(0);
		}
		
		for( int layout = 20; layout <= 54; layout++ )
		{
			m_Sprite[layout].transform.GetComponent<Renderer>().enabled = false;
		}
		
		// Buttons 13..15 and texts 14..17 include the retry and message controls, so all
		// result-side panels are hidden at once.
		for( int layout = 13; layout <= 15; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int layout = 14; layout <= 17; layout++ )
		{
			m_Text[layout].SetVisible(false);
		}
	}
	
	/// <summary>
	/// 確認リトライ
	/// </summary>
	void ClearDrawQuestionRetry()
	{
		for( int layout = 49; layout <= 51; layout++ )
		{
			m_Sprite[layout].transform.GetComponent<Renderer>().enabled = false;
		}
		
		for( int layout = 13; layout <= 14; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int layout = 15; layout <= 16; layout++ )
		{
			m_Text[layout].SetVisible(false);
		}
	}
	
	/// <summary>
	/// メッセージ
	/// </summary>
	void ClearDrawMessage()
	{
		for( int layout = 52; layout <= 54; layout++ )
		{
			m_Sprite[layout].transform.GetComponent<Renderer>().enabled = false;
		}
		
		for( int layout = 15; layout <= 15; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int layout = 17; layout <= 17; layout++ )
		{
			m_Text[layout].SetVisible(false);
		}
	}
	
	/// <summary>
	/// フェーズ切り替え
	/// </summary>
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		// Clearing m_InitPhase marks the new phase as not yet set up, and the wait timer restarts
		// at zero. next is the phase to follow and defaults to NULL.
		m_Phase = phase;
		m_NextPhase = next;
		m_InitPhase = false;
        m_WaitTimer = 0.0f;
	}
	
	/// <summary>
	/// エフェクトタスク切り替え（フェイドみたいな）
	/// </summary>
	void ChangeEffectTask( eEffectTask task )
	{
		// Same pattern for the effect task: clear the init flag and restart the elapsed time.
		m_EffectTask = task;
		m_InitEffectTask = false;
        m_EffectTime = 0.0f;
	}
	
	/// <summary>
	/// シーン切り替え
	/// </summary>
	void TransNextScene( eNextScene scene )
	{
		// The scene is stored before the fade starts, and NEXT_LEVEL is queued as the phase that
		// follows FADE_OUT.
		m_NextScene = scene;
		ChangePhase(ePhase.FADE_OUT, ePhase.NEXT_LEVEL);
	}

	/// <summary>
	/// リセットボタンによる処理
	/// </summary>
	bool UpdateInputSelectButton()
	{
		// Button 0 returns to the main menu. The method returns false only when a press is acted
		// on; a hold only clears m_InputEnable and still returns true.
		for( int button = 0; button <= 0; button++ )
		{
			// The else binds to the inner if, so IsDown is tested only while input is enabled and
			// IsButton is false.
			if( m_InputEnable == true )
			if( m_Button[button].IsButton() )
			{
				m_InputEnable = false;
				TransNextScene(eNextScene.MAIN_MENU);
				MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
				return false;
			}
			else if( m_Button[button].IsDown() )
			{
				m_InputEnable = false;
				break;
			}
		}
		
		// Button 1 opens the ticket window only while neither window is open.
		// SetDrawWindowTicket(true) rebuilds the ticket list before the flag is set.
		if( m_OnWindowTicket == false
		&& m_OnWindowCategory == false )
		{
			for( int button = 1; button <= 1; button++ )
			{
				if( m_InputEnable == true )
				if( m_Button[button].IsButton() )
				{
					m_InputEnable = false;
					SetDrawWindowTicket(true);
					m_OnWindowTicket = true;
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					return false;
				}
				else if( m_Button[button].IsDown() )
				{
					m_InputEnable = false;
					break;
				}
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// ガチャグループボタン入力
	/// </summary>
	bool UpdateInputSelectGachaButton( )
	{
		// While the ticket window is open, group and category input is skipped and true is
		// returned.
		if(m_OnWindowTicket == true) return true;
		
		bool onButtonDown = false;
		if(m_OnWindowCategory == false)
		{
			for( int i=0; i<m_GroupNum; i++ )
			{
				// Each group's detail button is checked before its main button. A press stores the
				// group in m_SelectDetailGachaGroup and switches to WEB_VIEW.
				if( m_InputEnable == true )
				if( m_GachaButtonGroup[i].m_DetailButton.IsButton() )
				{
	            	m_InputEnable = false;
					m_SelectDetailGachaGroup = m_GachaButtonGroup[i].m_Group;
					ChangePhase(ePhase.WEB_VIEW);
					MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					break;
				}
				else if( m_GachaButtonGroup[i].m_DetailButton.IsDown() )
				{
					m_InputEnable = false;
					break;
				}
				else if( m_GachaButtonGroup[i].m_Button.IsButton() )
				{
					m_InputEnable = false;
					SelectGroupButton(i);

					// Groups with category -1 have their categories listed in the category window,
					// which opens on the default category. Other groups start play at once through
					// SetPlayGacha.
					if( m_GachaButtonGroup[i].m_Category == -1 )
                    {
						m_SelectCategoryIndex = DEFAULT_CATEGORY;
						SetDrawWindowCategory(true);
						m_OnWindowCategory = true;
						OnGroupButton(false, -1);
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
					}
					else
					{
						m_SelectCategoryIndex = DEFAULT_CATEGORY;
						SetPlayGacha(3);
					}
					return false;
				}
				else if( m_GachaButtonGroup[i].m_Button.IsDown() )
				{
					// A held group button is highlighted through OnGroupButton(true, i). If no
					// button is held during this pass, the highlight is cleared with (false, -1).
					m_InputEnable = false;
					OnGroupButton(true, i);
					onButtonDown = true;
					break;
				}
			}
			
			if(!onButtonDown)
			{
				OnGroupButton(false, -1);
			}
		}
		else
		{
			// While the category window is open, only the m_GroupButtonMax category buttons are
			// polled.
			for( int i=0; i<m_GroupButtonMax; i++ )
			{
				if( m_InputEnable == true )
				if( m_GachaButtonCategory[i].m_Button.IsButton() )
				{
					m_InputEnable = false;
					SelectCategoryButton( i );
					SetPlayGacha(3);
					return false;
				}
				else if( m_GachaButtonCategory[i].m_Button.IsDown() )
				{
					m_InputEnable = false;
					OnCategoryButton(true, i );
					onButtonDown = true;
					break;
				}
			}
			
			if(!onButtonDown)
			{
				OnCategoryButton(false, -1 );
			}
		}

		// Returns false after any press or hold in this method, true otherwise.
		return m_InputEnable;
	}
	
	/// <summary>
	/// ガチャチケット選択入力
	/// </summary>
	bool UpdateInputSelectGachaTicket()
	{
		if(m_OnWindowTicket == false) return true;
		
		// Index 0 of the item window, swipe and scroll arrays is the only ticket list.
		int itemWindow = 0;
		int swipe = 0;
		int scroll = 0;

		if(m_InputEnable == true)
		{
			int chosenElement = m_ItemWindow[itemWindow].GetChosenElement();
			
			// While the item window reports its own input, m_InputEnable is cleared so other
			// controls ignore this pass.
			m_InputEnable &= m_ItemWindow[itemWindow].IsInput() ? false : true;
			// The chosen element is matched against each gacha's m_TicketID. For groups with
			// category -1 every category is scanned; for other groups only category 0 is checked.
			if(chosenElement != -1 && m_ItemWindow[itemWindow].IsChosenItem() )
			{
				Debug.Log( "ガチャチケット選択[" + chosenElement + "]" );
					
				for(int i = 0; i < m_GroupNum; i++)
				{
					if(m_GachaButtonGroup[i].m_Category == -1)
					{
						int matrixGroup = m_GachaButtonGroup[i].m_Group;
						int matrixNum =	MenuServerDataMan.GetComponent().GetGachaNum(matrixGroup);
						for(int j = 0; j < matrixNum; j++)
						{
			    			MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaDataForIndex(matrixGroup, j);
							if(gachaParam.m_TicketID == chosenElement)
							{
								// If CheckPlayGacha passes, the ticket and selection are stored
								// and the phase moves to CONFIRM_TICKET; otherwise the phase moves
								// to MESSAGE and the stored selection stays as it was.
								bool enable = CheckPlayGacha(i, j);
								if(enable == true)
								{
									m_TicketID = gachaParam.m_TicketID;
									m_SelectGroupIndex = i;
									m_SelectCategoryIndex = j;
									// 指定チケット使用確認へ
									ChangePhase(ePhase.CONFIRM_TICKET);
									MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
								}
								else
								{
									ChangePhase(ePhase.MESSAGE);
									MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
								}
								Debug.Log ("ガチャチケット使用オープン for Ticket category : group idx[" + i + "] category idx[" + j + "] ticket[" + gachaParam.m_TicketID + "] play enable[" + enable + "]" );
								// Setting i to m_GroupNum ends the outer loop as well, so only the
								// first matching gacha is used.
								i = m_GroupNum;
								break;
							}
						}
					}
					else
					{
						int matrixGroup = m_GachaButtonGroup[i].m_Group;
			    		MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaDataForIndex(matrixGroup, 0);
						if(gachaParam.m_TicketID == chosenElement)
						{
							// m_SelectCategoryIndex is reset before the check, so it changes even
							// when play is refused.
							m_SelectCategoryIndex = DEFAULT_CATEGORY;
							bool enable = CheckPlayGacha(i, m_SelectCategoryIndex);
							if(enable == true)
							{
								m_TicketID = gachaParam.m_TicketID;
								m_SelectGroupIndex = i;
								// 指定チケット使用確認へ
								ChangePhase(ePhase.CONFIRM_TICKET);
								MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_002);
							}
							else
							{
								ChangePhase(ePhase.MESSAGE);
								MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
							}
							Debug.Log ("ガチャチケット使用オープン for Ticket group : group idx[" + i + "] category idx[0] ticket[" + gachaParam.m_TicketID + "] play enable[" + enable + "]" );
							i = m_GroupNum;
							break;
						}
					}
				}
			}
		}

		{
			// This block runs on every pass, even after a selection, so the list and scroll bar
			// stay in sync.
			bool inputMove = false;
			
			m_InputSwipe[swipe].Update(m_InputEnable);
		    m_Scroll[scroll] = m_InputSwipe[swipe].GetScrollV();

		    m_ItemWindow[itemWindow].SetScrollV( m_Scroll[scroll] );
      
            // 他子オブジェクトから実行中の排他処理
            m_InputEnable &= m_InputSwipe[swipe].IsInput() ? false : true;
			// inputMove records that the swipe took input. The scroll bar only receives input if
			// neither the window nor the swipe claimed it.
			inputMove |= m_InputSwipe[swipe].IsInput();
			
			bool fInput = false;
			fInput = m_ScrollButton[scroll].UpdateInput(m_InputEnable);
			m_InputEnable &= fInput ? false : true;
            
			// Three cases: while swiping, the bar follows the list; while the bar is dragged, the
			// list follows the bar; when idle, the bar follows the list again.
			if(inputMove)
			{
				float scrollMin = m_InputSwipe[swipe].GetMinScrollV();
				// The rate is the scroll value over the minimum scroll, with 0 as the fallback for
				// MenuCommon.Division. Example: scroll -100 with minimum -400 gives 0.25.
				float rate = MenuCommon.Division(m_Scroll[scroll], scrollMin, 0.0f);
				m_ScrollButton[scroll].ChangeDispRate(rate);
	        }
			else if(fInput)
			{
				float rate = m_ScrollButton[scroll].GetMoveRate();
				// Stops swipe inertia so it doesn't override the position set from the bar.
				m_InputSwipe[swipe].StopScroll();
				
				// The local max holds the swipe minimum and min holds its maximum. The value
				// therefore runs from the maximum at rate 0 to the minimum at rate 1. Example:
				// range -400..0 and rate 0.25 gives 0 + (-400 - 0) * 0.25 = -100.
				float max = m_InputSwipe[swipe].GetMinScrollV();
				float min = m_InputSwipe[swipe].GetMaxScrollV();
				
				float value = min + (max - min) * rate;
				m_InputSwipe[swipe].SetScrollV(value);
				
				m_ItemWindow[itemWindow].SetScrollV( value );
			}
			else
			{
				float scrollMin = m_InputSwipe[swipe].GetMinScrollV();
				float rate = MenuCommon.Division(m_Scroll[scroll], scrollMin, 0.0f);
				m_ScrollButton[scroll].ChangeDispRate(rate);
			}
		}
		
		return m_InputEnable;
	}
	
	/// <summary>
	/// ウインドウ(カテゴリー/チケット)クローズ
	/// </summary>
	bool UpdateInputCloseWindow()
	{
		// Button 2 closes the category window and button 3 the ticket window. The category window
		// is checked first, and each close returns false at once.
		if(m_InputEnable == true)
		{
			if(m_OnWindowCategory == true)
			{
				for( int button = 2; button <= 2; button++ )
				{
					if( m_InputEnable == true )
					if( m_Button[button].IsButton() )
					{
						m_InputEnable = false;
						ClearDrawWindowCategory();
						m_OnWindowCategory = false;
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						return false;
					}
					else if( m_Button[button].IsDown() )
					{
						m_InputEnable = false;
						break;
					}
				}
			}
			
			if(m_OnWindowTicket == true)
			{
				for( int button = 3; button <= 3; button++ )
				{
					if( m_InputEnable == true )
					if( m_Button[button].IsButton() )
					{
						m_InputEnable = false;
						ClearDrawWindowTicket();
						m_OnWindowTicket = false;
						MonoSingleton<GameSeMan>.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
						return false;
					}
					else if( m_Button[button].IsDown() )
					{
						m_InputEnable = false;
						break;
					}
				}
			}
		}
		return true;
	}
    
	/// <summary>
	/// UIオブジェクトの非表示
	/// </summary>
	void SetDispOff()
	{
		// Sprites 2..18 are hidden with SetVisible, while 20..54 only have their renderers
		// disabled, matching how each range is shown elsewhere.
		for( int layout = 0; layout < BG_MAX; layout++ )
		{
			m_SpriteBG[layout].SetVisible(false);
		}
		
		for( int layout = 2; layout <= 18; layout++ )
		{
			m_Sprite[layout].SetVisible(false);
		}
		
		for( int layout = 20; layout <= 54; layout++ )
		{
			m_Sprite[layout].transform.GetComponent<Renderer>().enabled = false;
		}
		
		for( int layout = 0; layout < 16; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int layout = 0; layout < 18; layout++ )
		{
			m_Text[layout].SetVisible(false);
		}
		
		for( int layout = 0; layout < 2; layout++ )
		{
			m_Number[layout].SetVisible(false);
		}
		
		// Group buttons are deactivated, not just hidden; SetDrawWindowGroup reactivates them.
		for( int index = 0; index < m_GroupNum; index++ )
		{
			m_GachaButtonGroup[index].SetActive(false);
		}
		
		for( int index = 0; index < m_GroupButtonMax; index++ )
		{
			m_GachaButtonCategory[index].SetVisible(false);
		}
	}
	
	/// <summary>
	/// UIオブジェクトの表示
	/// </summary>
	void SetDrawDefault()
	{
		// Shows all backgrounds, button 0 (the main menu return) and both currency counters.
		for( int layout = 0; layout < BG_MAX; layout++ )
		{
			m_SpriteBG[layout].SetVisible(true);
		}

		for( int layout = 0; layout <= 0; layout++ )
		{
			m_Button[layout].SetVisible(true);
		}
		
		for( int layout = 0; layout <= 1; layout++ )
		{
			m_Number[layout].SetVisible(true);
		}
	}

	void SetDrawReturnSelectGacha()
	{
		// Restores the selection screen. The category window is redrawn only if its flag is still
		// set, and the ticket window is not restored here.
		SetDrawDefault();
		SetDrawWindowGroup();

		if( m_OnWindowCategory )
			SetDrawWindowCategory();
	}
	
	/// <summary>
	/// ウインドウをガチャ表示する
	/// </summary>
	void SetDrawWindowGroup( bool changeProcess = false )
	{
		for( int layout = 2; layout <= 3; layout++ )
			m_Sprite[layout].SetVisible(true);
		
		// The remembered group selection is applied before the buttons are activated.
		// SetVisibleGacharButton then decides each button's visibility.
		SelectGroupButton(m_SelectGroupIndex);
		
		for( int i=0; i<m_GroupNum; i++ )
		{
			m_GachaButtonGroup[i].SetActive(true);
			SetVisibleGacharButton( m_GachaButtonGroup[i] );
		}
	}
	
	void SetDrawWindowCategory(bool changeProcess = false)
	{
		int matrixGroup = m_GachaButtonGroup[m_SelectGroupIndex].m_Group;
		for( int layout = 4; layout <= 9; layout++ )
			m_Sprite[layout].SetVisible(true);
		
		// Sprite 7 takes a title texture chosen by group ID through GetGroupTextureName, so the ID
		// must lie in 0..21.
		int index = 7;
		string textureDir = "Ui/Textures/Gacha/gacha_03";
		string textureName = GetGroupTextureName(matrixGroup);
		m_Sprite[index].ChangeSpriteTexture( textureDir, textureName, false );

		SelectCategoryButton(m_SelectCategoryIndex);
		
		for( int layout = 2; layout <= 2; layout++ )
		{
			m_Button[layout].SetVisible(true);
		}
			
		// Slots below the server's category count are filled from its data, and the rest are
		// hidden. Example: 3 categories with 5 slots fills 0..2 and hides 3..4; categories beyond
		// m_GroupButtonMax are never shown.
		m_GroupButtonNum = MenuServerDataMan.GetComponent().GetGachaNum(matrixGroup);
		
		for( int index2 = 0; index2 < m_GroupButtonMax; index2++ )
		{
			if( index2 >= m_GroupButtonNum )
			{
				m_GachaButtonCategory[index2].SetVisible(false);
			}
			else
			{
				MenuServerDataMan.GachaParam gachaParam = MenuServerDataMan.GetComponent().GetGachaDataForIndex(matrixGroup, index2);
				m_GachaButtonCategory[index2].SetParam(gachaParam.m_ID, gachaParam.m_Group, gachaParam.m_Category, gachaParam.m_Price, gachaParam.m_Description);
				SetVisibleGacharButton( m_GachaButtonCategory[index2] );
			}
		}
	}
	
	void SetDrawWindowTicket(bool changeProcess = false)
	{
		for( int layout = 10; layout <= 14; layout++ )
		{
			m_Sprite[layout].SetVisible(true);
		}
		
		for( int layout = 3; layout <= 3; layout++ )
		{
			m_Button[layout].SetVisible(true);
		}
		
		int itemWindow = 0;
		int swipe = 0;
		int scroll = 0;
		
		
		// Only when opening (changeProcess true) is the list rebuilt from owned gacha ticket IDs
		// and the scroll reset to the top. Other calls keep the previous list and position.
		if( changeProcess )
		{
			int num = MonoSingleton<ConsumeItemInfo>.instance.GetHaveGachaTicketKindNum();
			
			int[] ticketIDList = new int[num];
			for( int index = 0; index < num; index++ )
			{
				ticketIDList[index] = MonoSingleton<ConsumeItemInfo>.instance.GetHaveGachaTicketID(index);
			}
			
			// The ticket IDs serve as the element list, which is why GetChosenElement yields a
			// ticket ID in UpdateInputSelectGachaTicket.
			m_ItemWindow[itemWindow].Change(null, ticketIDList, ticketIDList.Length);
			
			m_Scroll[scroll] = 0.0f;
			m_ItemWindow[itemWindow].SetScrollV(m_Scroll[scroll]);
		}
		
		m_ItemWindow[itemWindow].SetVisible(true);
		m_ItemWindow[itemWindow].SetDisableTime(0.3f);
      	// The swipe range runs from minus the window's maximum scroll up to 0, starting at the
      	// current m_Scroll, so more negative values are further down the list.
      	float posMin = m_ItemWindow[itemWindow].GetMaxScrollY() * -1f;
		float posMax = 0.0f;
		
		m_InputSwipe[swipe].ResetScroll();
		m_InputSwipe[swipe].Initialize(posMin, posMax, m_Scroll[scroll], 0);
		
		// The scroll bar is sized from the content height, the window height and its own move
		// length.
		float windowSize = m_ItemWindow[itemWindow].GetWindowHeight();
		float elementSize = m_ItemWindow[itemWindow].GetMaxSizeY();
		float move = m_ScrollButton[scroll].GetMove();
		
	    m_ScrollButton[scroll].ChangeDispParam(elementSize, windowSize, move);
	}
	
	/// <summary>
	/// ウインドウガチャの非表示
	/// </summary>
	void ClearDrawWindowGroup()
	{
		for( int layout = 2; layout <= 3; layout++ )
		{
			m_Sprite[layout].SetVisible(false);
		}
		
		for( int index = 0; index < m_GroupNum; index++ )
		{
			m_GachaButtonGroup[index].m_Button.SetVisible(false);
			m_GachaButtonGroup[index].m_Title.SetRender(false);
		}
	}
	
	/// <summary>
	/// ウインドウカテゴリーの非表示
	/// </summary>
	void ClearDrawWindowCategory()
	{
		for( int layout = 4; layout <= 9; layout++ )
		{
			m_Sprite[layout].SetVisible(false);
		}
		
		for( int layout = 2; layout <= 2; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int index = 0; index < m_GroupButtonMax; index++ )
		{
			m_GachaButtonCategory[index].SetVisible(false);
		}
	}
	
	/// <summary>
	/// ウインドウチケットの非表示
	/// </summary>
	void ClearDrawWindowTicket()
	{
		for( int layout = 10; layout <= 14; layout++ )
		{
			m_Sprite[layout].SetVisible(false);
		}
		
		for( int layout = 3; layout <= 3; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int index = 0; index <= 0; index++ )
		{
			m_ItemWindow[index].SetVisible(false);
		}
	}

	/// <summary>
	/// ガチャ再生結果の非表示
	/// </summary>
	void ClearDrawGetItemReplay()
	{
		// Hides only sprites 29..48, leaving 20..28 and 49..54 as they were, plus texts 14..17 and
		// icon 0.
		for( int layout = 29; layout <= 48; layout++ )
		{
			m_Sprite[layout].transform.GetComponent<Renderer>().enabled = false;
		}
		
		for( int layout = 14; layout <= 17; layout++ )
		{
			m_Text[layout].SetVisible(false);
		}
		
		for( int index = 0; index <= 0; index++ )
		{
			m_Icon[index].SetVisible(false);
		}
	}

	/// <summary>
	/// ガチャ結果表示の非表示
	/// </summary>
	void ClearDrawGetItemResult()
	{
		// Hides every result slot together with its new and level badges, the result buttons
		// 11..12 and icon 0.
		for( int index = 0; index < ITEM_MAX; index++ )
		{
			m_SpriteResult[index].SetVisible(false);
			m_IconResultNewS[index].SetVisible(false);
			m_IconResultLevel[index].SetVisible(false);
		}
		
		for( int layout = 11; layout <= 12; layout++ )
		{
			m_Button[layout].SetVisible(false);
		}
		
		for( int index = 0; index <= 0; index++ )
		{
			m_Icon[index].SetVisible(false);
		}
	}
	
	void PlayAnimationBG()
	{
		// Starts animation 0 on backgrounds 5..44; backgrounds 0..4 are not animated.
		for( int layout = 5; layout <= 44; layout++ )
		{
			m_SpriteBG[layout].AnimPlay(0);
		}
	}
	
	/// <summary>
	/// プチオカネ、プチアロンダイトを更新描画する用
	/// </summary>
	public void ChangeDispInfo()
	{
		// Refreshes the cached m_Money and m_Gold from UserData. SetDrawQuestionRetry previews
		// costs from these cached values, so call this after balances change.
		m_Money = MonoSingleton<UserData>.instance.GameMoney;
		m_Gold = MonoSingleton<UserData>.instance.SpecialMoney;

		m_Number[0].ChangeDisp(m_Money);
		m_Number[1].ChangeDisp(m_Gold);
	}

	void SetDispGate( bool visible)
	{
		// Gate sprites 55 and 56 are shown and animated together. Hiding them does not stop their
		// animation.
		if( visible )
		{
			for( int layout = 55; layout <= 56; layout++ )
				m_Sprite[layout].SetVisible(true);

			for( int layout = 55; layout <= 56; layout++ )
				m_Sprite[layout].AnimPlay(0);
		}
		else 
			for( int layout = 55; layout <= 56; layout++ )
				m_Sprite[layout].SetVisible(false);
	}
	
	string GetGroupTextureName(int group)
	{
		// The group ID indexes a 22-entry table, and several groups share a texture. A group
		// outside 0..21 throws IndexOutOfRangeException.
		string[] name = new string[22]{"gacha_moji_01.png", "gacha_moji_05.png", "gacha_moji_05.png", "gacha_moji_01.png", "gacha_moji_15.png", "gacha_moji_15.png", "gacha_moji_16.png", "gacha_moji_16.png", "gacha_moji_19.png", "gacha_moji_19.png", "gacha_moji_20.png", "gacha_moji_20.png", "gacha_moji_17.png", "gacha_moji_18.png", "gacha_moji_02.png", "gacha_moji_03.png", "gacha_moji_14.png", "gacha_moji_04.png", "gacha_moji_02.png", "gacha_moji_03.png", "gacha_moji_14.png", "gacha_moji_04.png"};
		return name[group];
	}

	int GetGroupButtonLayoutIndex( int group, int category )
	{
		// Each table holds 22 entries indexed by group, and the two agree only for some groups.
		// Example: group 14 gives 62 with category -1 but 70 otherwise.
		if( category == -1 )
		{
			int[] index = new int[22]{36, 36, 38, 40, 42, 44, 46, 48, 50, 52, 54, 56, 58, 60, 62, 64, 66, 68, 62, 64, 66, 68};
			return index[group];
		}
		else
		{
			int[] index = new int[22]{36, 36, 38, 40, 42, 44, 46, 48, 50, 52, 54, 56, 58, 60, 70, 72, 66, 68, 66, 66, 68, 68};
			return index[group];
		}
	}
}
