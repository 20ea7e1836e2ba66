/*
 * Holds the shared enumerations and small helpers of a skill-editing tab for a tag (two-platoon)
 * deck: process and condition codes, slot and layout indices, a ConnectData record that carries
 * input state and the current slot selections, and helpers for one pop-up message window, the
 * combo mark and the sort buttons. OpenMessage and CloseMessage only set m_MessageTask and a close
 * flag, so UpdateMessage must run every frame to actually open and close m_WindowMessage.
 * SetDispCombo works out whether the current selection forms a combo and stores the result in
 * m_CompleteCombo and m_ComboID. UpdateInpuComboIcon reads those fields to turn a tap on the combo
 * mark into an explanation shown through the same message window.
 */
using UnityEngine;

public partial class TabSkillEditTag : MonoBehaviour
{
	/// <summary>
	/// Steps of the tab's flow; the ordinary values run 0 to 15, so MAX is 16, and NULL (-1) is
	/// what ConnectData.Clear stores for "no process".
	/// </summary>
	public enum eProcess
	{
		WAIT_EFFECT = 0,		// 待機
		SELECT_SLOT,			// スロットを選択
		SELECT_SKILL,			// スキルを選択する
		EXPLAIN_SKILL,			// スキルの説明
		CONFIRM_SELL_SKILL,		// スキル売却の確認
		SORT_SKILL,				// スキルソート対象の編集
		SELECT_PERFORMANCE,		// パフォーマンスを選択する
		EXPLAIN_PERFORMANCE,	// パフォーマンスの説明
		SELECT_VOICE,			// ボイスを選択する
		EXPLAIN_VOICE,			// ボイスの説明
		SELECT_TWO_PLATOONS,	// タグスキルを選択する
		EXPLAIN_TWO_PLATOONS,	// タグスキルの説明
		CONFIRM_BUY_SKILL,			// スキルの購入
		CONFIRM_BUY_PERFORMANCE,	// パフォーマンスの購入
		CONFIRM_BUY_VOICE,			// ボイスの購入
		CONFIRM_BUY_TWO_PLATOONS_SKILL,	// タグスキルの購入
		MAX,
		NULL = -1
	};
	private enum eType
	{
		NORMAL = 0,	// 通常
		REGULATION,	// 制限付き
		MAX,
		NULL = -1,

		// Modes the drawing pieces test for; nothing sets them yet.
		SELL = MAX + 1,		// 売却画面として使う
		EASY,				// 簡易表示(コンボ、戦力を出さない)
	};
	/// <summary>
	/// Result codes reported through ConnectData.m_Condition; Clear resets it to NULL, and Set
	/// leaves it untouched, so a condition stays in place until it is explicitly overwritten.
	/// </summary>
	public enum eCondition
	{
		BACK_SCENE = 0,		// スキル編集から編成戦に戻った
		CHANGE_PROCESS,		// プロセスが変わった
		SELECT_SKILL,		// スキルを選択した
		SELECT_PERFORMANCE,	// パフォーマンスを選択した
		SELECT_VOICE,		// ボイスを選択した
		SELECT_TWO_PLATOONS,	// タグスキルを選択した
		PLAY_ANIMATION_SKILL,			// スキルのアニメーションを再生した
		PLAY_ANIMATION_PERFORMANCE,		// パフォーマンスのアニメーションを再生した
		PLAY_VOICE,							// ボイスを再生した
		PLAY_ANIMATION_TWO_PLATOONS,		// タグスキルのアニメーションを再生した
		USE_ITEM,			// アイテムを使用した
		BUY_SKILL,			// スキルを購入した
		BUY_PERFORMANCE,	// パフォーマンスを購入した
		BUY_VOICE,			// ボイスを購入した
		BUY_TWO_PLATOONS,	// タグスキルを購入した
		SELECT_NEW_SKILL,				// スキルを新たに選択した
		SELECT_NEW_PERFORMANCE,			// パフォーマンスを新たに選択した
		SELECT_NEW_VOICE,				// ボイスを新たに選択した
		SELECT_NEW_TWO_PLATOONS_SKILL,	// タグスキルを新たに選択した
		SELL_SKILL,			// スキルを売却した
		PLAY_PURCHASE,		// 購入中アニメを再生中
		MAX,
		NULL = -1
	};
	/// <summary>
	/// Record of the tab's state: input flags, process, condition and the saved item of each slot.
	/// m_SelectItem always has eSlot.MAX (6) entries, indexed by eSlot.
	/// </summary>
	public class ConnectData
	{
		public bool					m_InputEnable;						// 入力を受け付けるか
		public eProcess				m_Process;							// 処理種類
		public eCondition			m_Condition;						// 処理結果
		public bool					m_EnableControl3D;					// 3Dコントローラーの有効
		public bool					m_DisableParentInput;				// ボタンのみを制御したい
		public int					m_SelectSlot;						// 現在のスロット （eSlot）
		public int[]				m_SelectItem = new int[ (int)eSlot.MAX ];	// 現在の保存されているアイテム（eSlot）
		public int					m_PlayAnimeID;						// 再生したアニメID
		public int					m_BuyItemID;						// 購入したアイテムID
		public int					m_SelectItemID;						// 選択したアイテムID
		public int					m_SellSkillID;						// 売却したスキルID
		public int					m_SellSkillNum;						// 売却したスキル数
		/// <summary>
		/// Clear resets only the flags, process and condition, so the constructor zeroes the slot,
		/// the saved items and the IDs itself.
		/// </summary>
		public ConnectData()
		{
			Clear();
			m_SelectSlot = 0;
			for( int i = 0 ; i < (int)eSlot.MAX ; i++ )
			{
				m_SelectItem[ i ] = 0;
			}
			m_PlayAnimeID = 0;
			m_BuyItemID = 0;
			m_SelectItemID = 0;
			m_SellSkillID = 0;
			m_SellSkillNum = 0;
		}
		public void Clear()
		{
			m_InputEnable = false;
			m_Process = eProcess.NULL;
			m_Condition = eCondition.NULL;
			m_EnableControl3D = false;
			m_DisableParentInput = false;
		}
		/// <summary>
		/// Copies exactly eSlot.MAX entries out of item, so the array passed in must hold at least
		/// six values. The values are copied into the record's own array, not kept by reference,
		/// and m_Condition and the buy, sell and select IDs are left unchanged.
		/// </summary>
		public void Set( bool input , eProcess proc , int slot , int[] item , int anime )
		{
			m_InputEnable = input;
			m_Process = proc;
			m_SelectSlot = slot;
			for( int i = 0 ; i < (int)eSlot.MAX ; i++ )
			{
				m_SelectItem[ i ] = item[ i ];
			}
			m_PlayAnimeID = anime;
		}
	}
	
	/// <summary>
	/// The sprite block from WindowBase to PriceKindExplainTwoPlatoonsB lines up one for one with
	/// eSprite (0 to 37). That is why m_Sprite is indexed with eLayout values in this file. From
	/// Number_SelectDeck on, the numbering keeps counting from 38 and no longer matches eNumber,
	/// eGaugeMeter or eIcon.
	/// </summary>
	private enum eLayout
	{
		START = 0,
		
		// スプライト
		WindowBase = 0,
		MarkCombo,
		TextParts,
		TextStyle,
		WindowSelectSlot,
		TextSelectSkillAttack,
		PlateSkillAttackFade,
		WindowSelectSkill,
		WindowTitleSelectSkill,
		TextSelectSkillAttackNow,
		TitleCombo,
		MarkComboPercent,
		
		WindowExplainSkill,
		TextDisciplinePoint,
		PhotoExplainSkill,
		PriceKindExplainSkillA,
		PriceKindExplainSkillB,
		
		WindowSelectPerformance,
		WindowTitleSelectPerformance,
		
		WindowExplainPerformance,
		PriceKindExplainPerformanceA,
		PriceKindExplainPerformanceB,
		BlackExplainPerformance,
		
		WindowSelectVoice,
		WindowTitleSelectVoice,
		
		WindowExplainVoice,
		PriceKindExplainVoiceA,
		PriceKindExplainVoiceB,
		BlackExplainVoice,
		
		
		WindowSelectTwoPlatoons,
		WindowTitleSelectTwoPlatoons,
		TextSelectTwoPlatoonsAttack,
		MarkComboTwoPlatoons,
		
		WindowExplainTwoPlatoons,
		TextDisciplinePointTwoPlatoons,
		PhotoExplainTwoPlatoons,
		PriceKindExplainTwoPlatoonsA,
		PriceKindExplainTwoPlatoonsB,
		
		// テキスト
		Number_SelectDeck,
		Number_TotalPower,
		Number_RegulationMaxPower,
		Number_NowSkillPower,
		Number_PowerUpTotal,
		Number_PowerUpParts,
		Number_PowerUpLevel,
		Number_PowerUpCondition,
		Number_PowerUpSkillType,
		Number_PowerUpDiscipline,
		Number_PowerUpDisciplineUp,
		Number_PowerUpCombo,
		Number_SelectSkillTotalPower,
		Number_SelectSkillRegulationMaxPower,
		Number_ExplainDiscipline,
		Number_ExplainDisciplineTwoPlatoons,
		
		// ゲージ
		Gauge_Power,
		Gauge_SkillDisciplinePoint,
		Gauge_TwoPlatoonsPower,
		Gauge_TwoPlatoonsDisciplinePoint,
		
		// アイコン
		Icon_SlotSkillType01,
		Icon_SlotSkillType02,
		Icon_SlotSkillType03,
		Icon_TwoPlatoonsSkillType,
		Icon_ExplainSkillType,
		Icon_ExplainSkillTypeTwoPlatoons,
		Icon_SkillIconUpStyle,
		Icon_PowerUpTotal,
		Icon_PowerUpParts,
		Icon_PowerUpLevel,
		Icon_PowerUpCondition,
		
		// アイテムウィンドウ
		ItemWindow_SelectSkill,
		ItemWindow_SelectPerformance,
		ItemWindow_SelectVoice,
		ItemWindow_SelectTwoPlatoons,
		
		PlateOnSelectSkill,
		PlateOnSelectPerformance,
		PlateOnSelectVoice,
		PlateOnSelectTwoPlatoons,
		
		PlateDisableSkill,
		PlateDisablePerformance,
		PlateDisableVoice,
		PlateDisableTwoPlatoons,
		
		ScrollButton_SelectSkill,
		ScrollButton_SelectPerformance,
		ScrollButton_SelectVoice,
		ScrollButton_SelectTwoPlatoons,
		
		MAX,
		NULL = -1
	};
	
	private enum eSwipe
	{
		SCROLL_ITEM_WINDOW = 0,	// アイテム選択スクロールウィンドウ
		SELECT_SKILL_DECK,		// スキルデッキのスワイプ
		MAX,
		NULL = -1
	};
	
	/// <summary>
	/// Slots 0 to 2 are the three skills, followed by performance, voice and the support skill. The
	/// short names after NULL are aliases that share the same values, for example VOICE is 4.
	/// </summary>
	public enum eSlot
	{
		SKILL_SLOT_1 = 0,
		SKILL_SLOT_2,
		SKILL_SLOT_3,
		PERFORMANCE_SLOT,
		VOICE_SLOT,
		TWO_PLATOONS_SLOT,
		MAX,
		NULL = -1,

		SKILL_3 = SKILL_SLOT_3,
		PERFORMANCE = PERFORMANCE_SLOT,
		VOICE = VOICE_SLOT,
		TWO_PLATOONS = TWO_PLATOONS_SLOT,
	};
	
	/// <summary>
	/// There are 34 buttons (0 to 33). The names after NULL are aliases, so a comparison against
	/// either spelling matches the same button; for example EXPLAIN_SELL and SkillSale are both 14.
	/// </summary>
	private enum eButton
	{
		Equipment_Plate_Skill01 = 0,
		Equipment_Plate_Skill02,
		Equipment_Plate_Skill03,
		Equipment_Plate_Performance,
		Equipment_Plate_Voice,
		Equipment_Plate_TwoPlatoons,
		Select_Deck_L,
		Select_Deck_R,
		SelectSkill_Back,
		SkillSort,
		ExplainSkill_Back,
		SkillPlay,
		SkillBuy,
		SkillEquipment,
		SkillSale,
		SelectPerformance_Back,
		SelectPerformance_SortHave,
		ExplainPerformance_Back,
		PerformancePlay,
		PerformanceBuy,
		PerformanceEquipment,
		SelectVoice_Back,
		SelectVoice_SortHave,
		ExplainVoice_Back,
		VoicePlay,
		VoiceBuy,
		VoiceEquipment,
		SelectTwoPlatoons_Back,
		SelectTwoPlatoons_SortHave,
		ExplainTwoPlatoons_Back,
		TwoPlatoonsPlay,
		TwoPlatoonsBuy,
		TwoPlatoonsEquipment,
		TwoPlatoonsSale,
		MAX,
		NULL = -1,

		// Names used by the input pieces for the same buttons.
		SELECT_SKILL_1 = Equipment_Plate_Skill01,
		SELECT_ICON_3 = Equipment_Plate_Skill03,
		SELECT_PERFORMANCE = Equipment_Plate_Performance,
		SELECT_VOICE = Equipment_Plate_Voice,
		SELECT_TWO_PLATOONS = Equipment_Plate_TwoPlatoons,
		SELECT_DECK_L = Select_Deck_L,
		SELECT_DECK_R = Select_Deck_R,
		SELECT_CANCEL = SelectSkill_Back,
		SELECT_SORT = SkillSort,
		EXPLAIN_CANCEL = ExplainSkill_Back,
		EXPLAIN_ANIMATION = SkillPlay,
		EXPLAIN_BUY = SkillBuy,
		EXPLAIN_ADD = SkillEquipment,
		EXPLAIN_SELL = SkillSale,
		BUTTON_PERFORMANCE_SORT = SelectPerformance_SortHave,
		BUTTON_PERFORMANCE_INFO = PerformancePlay,
		BUTTON_PERFORMANCE_BUY = PerformanceBuy,
		BUTTON_PERFORMANCE_DECIDE = PerformanceEquipment,
		BUTTON_VOICE_SORT = SelectVoice_SortHave,
		BUTTON_VOICE_VOICE = VoicePlay,
		BUTTON_VOICE_BUY = VoiceBuy,
		BUTTON_VOICE_DECIDE = VoiceEquipment,
		BUTTON_TWO_PLATOONS_SORT = SelectTwoPlatoons_SortHave,
	};
	
	/// <summary>
	/// Hit-area aliases: DIALOG_EXPLAIN_BODY is 0 and DIALOG_EXPLAIN_MESSAGE_BODY is 12.
	/// </summary>
	private enum eSprite
	{
		WindowBase = 0,
		MarkCombo,
		TextParts,
		TextStyle,
		WindowSelectSlot,
		TextSelectSkillAttack,
		PlateSkillAttackFade,
		WindowSelectSkill,
		WindowTitleSelectSkill,
		TextSelectSkillAttackNow,
		TitleCombo,
		MarkComboPercent,
		
		WindowExplainSkill,
		TextDisciplinePoint,
		PhotoExplainSkill,
		PriceKindExplainSkillA,
		PriceKindExplainSkillB,
		
		WindowSelectPerformance,
		WindowTitleSelectPerformance,
		
		WindowExplainPerformance,
		PriceKindExplainPerformanceA,
		PriceKindExplainPerformanceB,
		BlackExplainPerformance,
		
		WindowSelectVoice,
		WindowTitleSelectVoice,
		
		WindowExplainVoice,
		PriceKindExplainVoiceA,
		PriceKindExplainVoiceB,
		BlackExplainVoice,
		
		WindowSelectTwoPlatoons,
		WindowTitleSelectTwoPlatoons,
		TextSelectTwoPlatoonsAttack,
		MarkComboTwoPlatoons,
		
		WindowExplainTwoPlatoons,
		TextDisciplinePointTwoPlatoons,
		PhotoExplainTwoPlatoons,
		PriceKindExplainTwoPlatoonsA,
		PriceKindExplainTwoPlatoonsB,
		MAX,
		NULL = -1,

		// Hit areas of the explanation: a tap inside the body but outside the message closes it.
		DIALOG_EXPLAIN_BODY = WindowBase,
		DIALOG_EXPLAIN_MESSAGE_BODY = WindowExplainSkill,
	};
	
	private enum eText
	{
		SKILL_DAMAGE_REVISE = 0,
		MESSAGE,
		MAX,
		NULL = -1
	};
	
	private enum eClip
	{
		WINDOW_CAMERA_1 = 0,
		WINDOW_CAMERA_2,
		MAX,
		NULL = -1
	};
	
	private enum eNumber
	{
		SELECT_DECK = 0,
		TOTAL_POWER,
		REGULATION_MAX_POWER,
		NOW_SKILL_POWER,
		POWER_UP_TOTAL,
		POWER_UP_PARTS,
		POWER_UP_LEVEL,
		POWER_UP_CONDITION,
		POWER_UP_SKILL_TYPE,
		POWER_UP_DISCIPLINE,
		POWER_UP_DISCIPLINE_UP,
		POWER_UP_COMBO,
		SELECT_SKILL_TOTAL_POWER,
		SELECT_SKILL_REGULATION_MAX_POWER,
		EXPLAIN_DISCIPLINE,
		EXPLAIN_DISCIPLINE_TWO_PLATOONS,
		MAX,
		NULL = -1,

		/// <summary>
		/// DAMAGE is an alias for NOW_SKILL_POWER, value 3.
		/// </summary>
		DAMAGE = NOW_SKILL_POWER,
	};
	
	private enum eGaugeMeter
	{
		POWER = 0,
		SKILL_DISCIPLINE_POINT,
		TWO_PLATOONS_POWER,
		TWO_PLATOONS_DISCIPLINE_POINT,
		MAX,
		NULL = -1
	};
	
	/// <summary>
	/// The aliases after NULL reuse existing slots: LV5_ADD_SKILL is 6 and UP_DOWN1 to UP_DOWN3 are
	/// 8, 9 and 10, the parts, level and condition power-up icons.
	/// </summary>
	private enum eIcon
	{
		SLOT_SKILL_ICON_01 = 0,
		SLOT_SKILL_ICON_02,
		SLOT_SKILL_ICON_03,
		TWO_PLATOONS_SKILL_ICON,
		SKILL_ICON_DETAIL,		// スキルデッキの詳細ウィンドウのスキル種類
		SKILL_ICON_DETAIL_TWO_PLATOONS,
		SKILL_ICON_UP_STYLE,	// スキルデッキの威力アップ内訳のスキル種類
		
		POWER_UP_TOTAL,
		POWER_UP_PARTS,
		POWER_UP_LEVEL,
		POWER_UP_CONDITION,
		POWER_UP_COMBO,
		
		MAX,
		NULL = -1,

		LV5_ADD_SKILL = SKILL_ICON_UP_STYLE,
		UP_DOWN1 = POWER_UP_PARTS,
		UP_DOWN2 = POWER_UP_LEVEL,
		UP_DOWN3 = POWER_UP_CONDITION,
	};
	
	private enum eIconPowerUp
	{
		UP = 0,
		DOWN,
		MAX,
		NULL = -1
	};
	
	private enum eWindow
	{
		SELECT_SKILL = 0,
		SELECT_PERFORMANCE,
		SELECT_VOICE,
		SELECT_TWO_PLATOONS,
		MAX,
		NULL = -1
	};
	
	private enum eTextExplainSkill
	{
		NAME,
		LEVEL,
		DAMAGE,
		DISCIPLINE,
		USE,
		PRICE_A,
		PRICE_B,
		EXPLAIN,
		GET_MEANS,
		MAX,
		NULL = -1
	};
	
	private enum eTextExplainTwoPlatoons
	{
		NAME,
		LEVEL,
		DAMAGE,
		DISCIPLINE,
		USE,
		PRICE_A,
		PRICE_B,
		EXPLAIN,
		GET_MEANS,
		MAX,
		NULL = -1
	};
	
	private enum eTextExplainPerformance
	{
		NAME,
		PRICE_A,
		PRICE_B,
		GET_MEANS,
		MAX,
		NULL = -1
	};
	
	private enum eTextExplainVoice
	{
		NAME,
		PRICE_A,
		PRICE_B,
		EXPLAIN,
		GET_MEANS,
		MAX,
		NULL = -1
	};
	
	private enum eScrollButton
	{
		SELECT_SKILL_SCROLL = 0,
		SELECT_PERFORMANCE_SCROLL,
		SELECT_VOICE_SCROLL,
		SELECT_TWO_PLATOONS_SCROLL,
		MAX,
		NULL = -1,

		SELECT_SKILL = SELECT_SKILL_SCROLL,
	};
	
	private enum eItemWindow
	{
		SELECT_SKILL = 0,
		PERFORMANCE,
		VOICE,
		TWO_PLATOONS,
		MAX,
		NULL = -1
	};

	/// <summary>
	/// Keeps the values of eSwipe, so either enum can index the same swipe data: SELECT_SKILL is 0
	/// and SELECT_SKILL_DECK is 1.
	/// </summary>
	private enum eInputSwipe
	{
		SELECT_SKILL = (int)eSwipe.SCROLL_ITEM_WINDOW,
		SELECT_SKILL_DECK = (int)eSwipe.SELECT_SKILL_DECK,
	};

	/// <summary>
	/// INCREMENTAL_SMALL has the value of eGaugeMeter.POWER, 0.
	/// </summary>
	private enum eGauge
	{
		INCREMENTAL_SMALL = (int)eGaugeMeter.POWER,
	};

	/// <summary>
	/// Number of edit-parts slots passed to the special parts (combo) search.
	/// </summary>
	private enum ePartsSlot
	{
		SkillEditSet = 17,
	};

	/// <summary>
	/// Plain index names used by the drawing pieces (IDX_nn is nn) for sprites, buttons and icons.
	/// </summary>
	private enum eName
	{
		IDX_00 = 0,
		IDX_01,
		IDX_02,
		IDX_03,
		IDX_04,
		IDX_05,
		IDX_06,
		IDX_07,
		IDX_08,
		IDX_09,
		IDX_10,
		IDX_11,
		IDX_12,
		IDX_13,
		IDX_14,
		IDX_15,
		IDX_16,
		IDX_17,
		IDX_18,
		IDX_19,
		IDX_20,
		IDX_21,
		IDX_22,
		IDX_23,
		IDX_24,
		IDX_25,
		IDX_26,
		IDX_27,
		IDX_28,
		IDX_29,
		IDX_30,
		IDX_31,
		IDX_32,
		IDX_33,
		IDX_34,
		IDX_35,
		IDX_36,
		IDX_37,
		IDX_38,
		IDX_39,
		MAX
	};

	/// <summary>
	/// Plain index names for the six slots (three skills, performance, voice, support skill).
	/// </summary>
	private enum eName06
	{
		IDX_00 = 0,
		IDX_01,
		IDX_02,
		IDX_03,
		IDX_04,
		IDX_05,
		MAX
	};

	/// <summary>
	/// Direction of the skill tab animation: BACK plays the frames in reverse (NORMAL type).
	/// </summary>
	private static class TAB
	{
		/// <summary>
		/// eType.NORMAL is 0.
		/// </summary>
		public const eType BACK = eType.NORMAL;
	}

	/// <summary>
	/// Does nothing unless the requested state differs from m_SkillAttackFade. On each change it
	/// restarts the fade at alpha 0 with step 1.0. Enabling also activates the plate's GameObject
	/// so the fade can be seen; disabling only sets the alpha back to 0.
	/// </summary>
	private void SetSkillAttackFade( bool enable = false )
	{
		if( m_SkillAttackFade != enable )
		{
			int layoutNumber = (int)eLayout.PlateSkillAttackFade;
			
			m_SkillAttackFade = enable;
			m_SkillAttackFadeAlpha = 0.0f;
			m_SkillAttackFadeAdd = 1.0f;
			
			if( m_SkillAttackFade )
			{
				m_Sprite[ layoutNumber ].gameObject.SetActive( true );
				m_Sprite[ layoutNumber ].SetAlpha( m_SkillAttackFadeAlpha );
			}
			else
			{
				m_Sprite[ layoutNumber ].SetAlpha( m_SkillAttackFadeAlpha );
			}
		}
	}
	
	#region メッセージ
	
	/// <summary>
	/// States of the message window. OpenMessage moves WAIT to OPEN, UpdateMessage moves OPEN to
	/// MAIN, a close request moves MAIN to CLOSE, and the finished close returns it to WAIT.
	/// </summary>
	private enum eMessageTask
	{
		WAIT = 0,
		OPEN,
		MAIN,
		CLOSE,
		MAX,
		NULL = -1
	};
	/// <summary>
	/// Advances at most one state per call. MAIN and CLOSE return early until the window reports
	/// that its open or close animation has finished.
	/// </summary>
	private void UpdateMessage()
	{
		switch( m_MessageTask )
		{
			case eMessageTask.OPEN:
				{
					int layoutText = (int)eText.MESSAGE;
					// The shared MESSAGE text is reparented under the window root and centred on x
					// and y while keeping its z, so it moves with the window.
					m_Text[ layoutText ].transform.parent = m_WindowMessage.GetRootTransform();
					m_Text[ layoutText ].SetText( m_MessageText );
					Vector3 pos = new Vector3( 0.0f , 0.0f , m_Text[ layoutText ].transform.localPosition.z );
					m_Text[ layoutText ].transform.localPosition = pos;
					m_Text[ layoutText ].SetVisible( true );
					m_Text[ layoutText ].gameObject.layer = 26;
					m_Text[ layoutText ].SetSize( 0.6f );
					m_Text[ layoutText ].SetLineSpacing( 0.6f );
					m_Text[ layoutText ].SetAnchor( TextAnchor.MiddleCenter );
					
	                m_WindowMessage.SetPosition( 480.0f , 320.0f , -1.0f );
					m_WindowMessage.SetSize( 480.0f , 280.0f );
	                m_WindowMessage.Open("" , true );
					
					m_MessageTask = eMessageTask.MAIN;
					// Clearing the flag here drops any close request made before this open, so a
					// new message is not closed by a stale request.
					m_RequestCloseMessage = false;
				}
				break;
			case eMessageTask.MAIN:
				if( m_WindowMessage.IsOpen() == false ){ return; }
				// A close requested while the window is still opening stays pending, because the
				// early return above keeps this check from running until IsOpen is true.
				if( m_RequestCloseMessage )
				{
	                m_WindowMessage.Close( true );
					m_MessageTask = eMessageTask.CLOSE;
					m_RequestCloseMessage = false;
				}
				break;
			case eMessageTask.CLOSE:
				if( m_WindowMessage.IsClose() == false ){ return; }
				// The text is hidden only after the close finishes, so it stays visible for the
				// whole close animation.
				m_Text[ (int)eText.MESSAGE ].SetVisible( false );
				m_MessageTask = eMessageTask.WAIT;
				break;
		}
	}
	
	/// <summary>
	/// Only one message can be shown at a time. The request is refused and returns false in every
	/// state but WAIT, so the caller learns the text was dropped. The window itself opens on the
	/// next UpdateMessage.
	/// </summary>
	private bool OpenMessage( string text )
	{
		if( m_MessageTask == eMessageTask.WAIT )
		{
			m_MessageTask = eMessageTask.OPEN;
			m_MessageText = text;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Succeeds only in MAIN. During OPEN or CLOSE it returns false and nothing is queued.
	/// </summary>
	private bool CloseMessage()
	{
		if( m_MessageTask == eMessageTask.MAIN )
		{
			m_RequestCloseMessage = true;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns true for OPEN, MAIN and CLOSE, so the message still counts as open while it is
	/// animating shut.
	/// </summary>
	private bool IsOpenMessage()
	{
		if( m_MessageTask == eMessageTask.WAIT )
		{
			return false;
		}
		return true;
	}
	
	#endregion
	
	#region レギュレーション変更案内
	
	/// <summary>
	/// m_OnceBootChangeRegulationFlag is set even when OpenMessage refuses the text, so the notice
	/// is attempted only once per flag reset.
	/// </summary>
	private void OpenMessageRegulation()
	{
		if( m_OnceBootChangeRegulationFlag == false )
		{
			// レギュレーション変更案内
			string text = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.TSE_MESSAGE_REGULATION_EXPLAIN );
			OpenMessage( text );
			m_OnceBootChangeRegulationFlag = true;
		}
	}
	/// <summary>
	/// Returns true when the skill in m_TempSelectItem is too strong for the current tag stage and
	/// a notice is requested. For example, with a stage limit of 500, a skill of damage 600 returns
	/// true and one of damage 500 returns false. The result depends only on this check, not on
	/// whether OpenMessage accepted the text.
	/// </summary>
	private bool OpenDisableTagSkill()
	{
		SkillInfoData skillInfo = MonoSingleton<SkillInfo>.instance.GetData( m_TempSelectItem );
		
		// Stage numbers are treated as 1-based, so stage 1 reads entry 0 of the limit table;
		// TagStageNumber is expected to be at least 1.
		int respectNumber = MonoSingleton<UserData>.instance.TagStageNumber - 1;
		int limitSkillDamage = BattleConst.m_TagBossBattle_StageEnableSkillPower[ respectNumber ];
		
		if( skillInfo.Damage <= limitSkillDamage )
		{
			return false;
		}
		
		string limitSkillDamageText = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.TSET_MESSAGE_NOT_EQUIP_SKILL , limitSkillDamage );
		OpenMessage( limitSkillDamageText );
		
		return true;
	}
	
	#endregion
	
	#region コンボ入力
	
	/// <summary>
	/// Builds the candidate set from the three saved skills plus the performance and voice passed
	/// in, optionally replacing one skill with an edited one. It then looks the set up as a combo
	/// and shows or hides the combo mark to match.
	/// </summary>
	private void SetDispCombo( int performanceID , int voiceID , int skillSlot = -1 , int skillID = 0 )
	{
		bool active = false;
		int iconNumber = -1;
		int skill1 = m_SelectItem[ (int)eSlot.SKILL_SLOT_1 ];
		int skill2 = m_SelectItem[ (int)eSlot.SKILL_SLOT_2 ];
		int skill3 = m_SelectItem[ (int)eSlot.SKILL_SLOT_3 ];
		int performance = performanceID;
		int voice = voiceID;
		
		// The override applies only for a positive skillID whose slot is one of the three skill
		// slots. The default skillSlot of -1 matches none of them, so only the saved skills are
		// used.
		if( skillID > 0 )
		{
			// 編集したパラメータをセットする スキル
			if( skillSlot == (int)eSlot.SKILL_SLOT_1 )
			{
				skill1 = skillID;
			}
			else if( skillSlot == (int)eSlot.SKILL_SLOT_2 )
			{
				skill2 = skillID;
			}
			else if( skillSlot == (int)eSlot.SKILL_SLOT_3 )
			{
				skill3 = skillID;
			}
		}

		SpecialPartsData specialPartsData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti(
			MonoSingleton<UserData>.instance.GetTagEditPartsParamId(),
			(int)ePartsSlot.SkillEditSet,
			skill1 ,
			skill2 ,
			skill3 ,
			performance ,
			voice
		);
		// Both m_CompleteCombo and m_ComboID are rewritten on every call, so a set that no longer
		// forms a combo clears the tap target used by UpdateInpuComboIcon.
		if( specialPartsData != null )
		{
			active = true;
			iconNumber = specialPartsData.m_IconID;
			m_CompleteCombo = true;
			m_ComboID = specialPartsData.m_ComboID;
		}
		else
		{
			active = false;
			m_CompleteCombo = false;
			m_ComboID = 0;
		}
		
		int layoutNumber = (int)eLayout.MarkCombo;
		m_Sprite[ layoutNumber ].gameObject.SetActive( active );
		
		// With no combo, iconNumber stays -1, the mark is hidden and its texture is left as it
		// was.
		if( iconNumber >= 0 )
		{
			string resPath = "Ui/Textures/Icon/combo_icon";
			// The icon number is zero-padded to two digits: 7 gives "combo_icon_07.png" and 12
			// gives "combo_icon_12.png".
			string spriteName = "combo_icon_" + iconNumber.ToString("00") + ".png";
			m_Sprite[ layoutNumber ].ChangeSpriteTexture( resPath , spriteName , false );
		}
	}
	
	/// <summary>
	/// Returns whether the caller may still handle input this frame. It returns false when a tap
	/// here opened or closed the combo message, so the same tap is not handled twice.
	/// </summary>
	private bool UpdateInpuComboIcon( bool inputEnable , bool checkClose = false )
	{
		if( inputEnable )
		{
			if( m_CompleteCombo )
			{
				// ボタンを押したときの処理
				if( Input.GetMouseButtonDown(0) )
				{
					// Input.mousePosition counts y from the bottom of the screen; subtracting it
					// from Screen.height gives a y measured from the top for IsInside.
					Vector3 origPos = new Vector3( Input.mousePosition.x , Screen.height - Input.mousePosition.y , 0.0f );
					
					int layoutNumber = (int)eLayout.MarkCombo;
					if( m_Sprite[ layoutNumber ].IsInside( origPos.x , origPos.y ) )
					{
						SpecialPartsData specialPartsData = MonoSingleton<RegulationBattleInfo>.instance.GetSpecialPartsDataMulti( m_ComboID );
						if( specialPartsData != null )
						{
							string text = MonoSingleton<ProgramTextMan>.instance.GetText(ProgramTextMan.eTarget.TSE_EXPLAIN_COMP_PRE_TEXT);
							for( int i = 0 ; i < specialPartsData.m_UpData.m_SkillNum ; i++ )
							{
								SkillInfoData skillInfo = MonoSingleton<SkillInfo>.instance.GetData( specialPartsData.m_UpData.m_SkillID[ i ] );
								text += ( "　" + skillInfo.SkillName + "\n" );
							}
							text += MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.TSE_EXPLAIN_COMP_POST_TEXT , specialPartsData.m_UpData.m_SkillAttack );
							
							// The input is consumed and the sound played only if the message was
							// accepted; a tap while another message is showing passes through.
							if( OpenMessage( text ) )
							{
								inputEnable = false;
								
								// SE再生
								MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
							}
						}
					}
				}
			}
		}
		
		if( checkClose )
		{
			if( IsOpenMessage() )
			{
				if( Input.GetMouseButtonDown(0) )
				{
					Vector3 origPos = new Vector3( Input.mousePosition.x , Screen.height - Input.mousePosition.y , 0.0f );
					
					// メッセージを閉じる
					int layoutNumber = (int)eLayout.MarkCombo;
					// Only taps outside the mark close the message. The tap that just opened it
					// lands on the mark, so it cannot close the message in the same frame.
					if( m_Sprite[ layoutNumber ].IsInside( origPos.x , origPos.y ) == false )
					{
						// CloseMessage succeeds only after the window has fully opened, so taps
						// during the open animation are ignored and input is not consumed.
						if( CloseMessage() )
						{
							SetSkillAttackFade( false );
							MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );
							inputEnable = false;
						}
					}
				}
			}
		}
		
		return inputEnable;
	}
	
	#endregion
	
	/// <summary>
	/// Shows the performance sort button's on or off look. When the flag is set it uses the entry
	/// after the base index m_SortHavePerformanceButtonLayout, for example base 4 gives 5 when on
	/// and 4 when off. Both the active and inactive sprites get the same texture, so the press
	/// state does not change the look.
	/// </summary>
	private void SetDispButtonSortHavePerformance()
	{
		int layoutNumber = (int)eButton.SelectPerformance_SortHave;
		int sortEnable = m_SortHavePerformanceButtonLayout;
		
		if( m_SortHavePerformanceFlag )
		{
			m_Button[ layoutNumber ].GetInActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable + 1 ] );
			m_Button[ layoutNumber ].GetActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable + 1 ] );
		}
		else
		{
			m_Button[ layoutNumber ].GetInActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable ] );
			m_Button[ layoutNumber ].GetActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable ] );
		}
	}
	/// <summary>
	/// Works the same way for the voice sort button, driven by m_SortHaveVoiceFlag and
	/// m_SortHaveVoiceButtonLayout.
	/// </summary>
	private void SetDispButtonSortHaveVoice()
	{
		int layoutNumber = (int)eButton.SelectVoice_SortHave;
		int sortEnable = m_SortHaveVoiceButtonLayout;
		
		if( m_SortHaveVoiceFlag )
		{
			m_Button[ layoutNumber ].GetInActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable + 1 ] );
			m_Button[ layoutNumber ].GetActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable + 1 ] );
		}
		else
		{
			m_Button[ layoutNumber ].GetInActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable ] );
			m_Button[ layoutNumber ].GetActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable ] );
		}
	}
	/// <summary>
	/// Works the same way for the support skill sort button, driven by m_SortHaveTwoPlatoonsFlag
	/// and m_SortHaveTwoPlatoonsButtonLayout.
	/// </summary>
	private void SetDispButtonSortHaveTwoPlatoons()
	{
		int layoutNumber = (int)eButton.SelectTwoPlatoons_SortHave;
		int sortEnable = m_SortHaveTwoPlatoonsButtonLayout;
		
		if( m_SortHaveTwoPlatoonsFlag )
		{
			m_Button[ layoutNumber ].GetInActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable + 1 ] );
			m_Button[ layoutNumber ].GetActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable + 1 ] );
		}
		else
		{
			m_Button[ layoutNumber ].GetInActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable ] );
			m_Button[ layoutNumber ].GetActiveSprite().ChangeSpriteTexture( m_BtnSpriteInit[ sortEnable ] );
		}
	}
}
