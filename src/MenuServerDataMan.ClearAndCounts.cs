/*
 * Caches server data per request kind and manages each kind's status flags. It clears a kind's
 * cached fields, decides whether a new request may start, and exposes count getters that only
 * answer once that kind's enable flag is set. ClearData(kind) is the single reset path: it does
 * the kind-specific clearing, resets that kind's init and enable flags, and drops the one shared
 * in-flight communication state. The protect flag lets a caller exempt a kind from clearing.
 * Finish nulls the flag arrays that every other method here indexes, so it must come after all
 * other calls.
 */
using UnityEngine;

public partial class MenuServerDataMan : MonoBehaviour {

	public void ClearData()
	{
		// Every integer from 0 to MAX-1 is passed in as a kind, so each kind has its flags reset,
		// including kinds with no case of their own. Protected kinds are skipped by the check
		// inside ClearData(kind).
		for( int i = 0; i < (int)eKind.MAX; i++ ) {
			ClearData( (eKind)i );
		}
	}

	// 保持しているデータをクリアする
	public void ClearData( eKind kind )
	{
		// データの保護
		if( m_ProtectFlag[(int)kind] ) { return; }

		// 特殊データのクリア
		switch( kind )
		{
		// All three policy kinds share one m_PolicyData object, so clearing any one of them drops
		// the text and the texture together. The fields are emptied before the reference is
		// dropped, so any other holder of the same object also sees them cleared.
		case eKind.RECEIVE_POLICY_VERSION:
			{
				if( m_PolicyData != null )
				{
					m_PolicyData.m_Text = null;
					m_PolicyData.m_Texture = null;
				}

				m_PolicyData = null;
			}
			break;
		case eKind.RECEIVE_POLICY:
			{
				if( m_PolicyData != null )
				{
					m_PolicyData.m_Text = null;
					m_PolicyData.m_Texture = null;
				}

				m_PolicyData = null;
			}
			break;
		case eKind.RECEIVE_POLICY_TEXTURE:
			{
				if( m_PolicyData != null )
				{
					m_PolicyData.m_Text = null;
					m_PolicyData.m_Texture = null;
				}

				m_PolicyData = null;
			}
			break;
		// The alert count and alert texture kinds both clear only the alert texture. The null
		// check covers a clear that arrives before any game setting data exists.
		case eKind.RECEIVE_ALERT_COUNT:
			{
				if( m_GameSettingData != null ) {
					m_GameSettingData.m_AlertTexture = null;
				}
			}
			break;
		case eKind.RECEIVE_ALERT_TEXTURE:
			{
				if( m_GameSettingData != null ) {
					m_GameSettingData.m_AlertTexture = null;
				}
			}
			break;
		// Only the status flags and the communication state at the end of the method are reset for
		// this kind.
		case eKind.RECEIVE_TITLE_BG_COUNT:
			break;
		case eKind.RECEIVE_TITLE_BG_TEXTURE:
			{
				if( m_GameSettingData != null ) {
					m_GameSettingData.m_TitleBGTexture = null;
				}
			}
			break;
		case eKind.RECEIVE_TITLE_VOICE_COUNT:
			{
			}
			break;
		case eKind.RECEIVE_TITLE_VOICE_AUDIO:
			{
				if( m_GameSettingData != null ) {
					m_GameSettingData.m_TitleVoiceFile = null;
				}
			}
			break;
		case eKind.RECEIVE_TITLE_GPS_JUMP_ENABLE:
			{
				// Clearing leaves the feature flag off (false) rather than in an unknown state.
				m_GpsEnable = false;	// GPS機能抑制
			}
			break;
		case eKind.RECEIVE_TITLE_GPS_BUTTON_OFF_TEXTURE:
			{
				m_TextureTitleGpsButtonOff = null;
			}
			break;
		case eKind.RECEIVE_TITLE_GPS_BUTTON_ON_TEXTURE:
			{
				m_TextureTitleGpsButtonOn = null;
			}
			break;
		case eKind.RECEIVE_GACHA_EVENT_TEXTURE:
			{
				m_TextureGachaEvent = null;
			}
			break;
		case eKind.RECEIVE_GACHA_PICKUP_TEXTURE:
			{
				m_TextureGachaPickupData = null;
			}
			break;
		case eKind.RECEIVE_TRIVIA_PHOTO_TEXTURE:
			{
				m_TextureTriviaPhoto = null;
			}
			break;
		case eKind.RECEIVE_ENABLE_RANKING:
			{
				if( m_GameSettingData != null ) {
				}
			}
			break;
		case eKind.RECEIVE_GACHA_LAYOUT_PARAM:
			{
			}
			break;
		case eKind.RECEIVE_REGULATION_PARAM:
			{
				// Set to string.Empty rather than null. m_RegulationSubTextureID is left unchanged
				// here and is reset only by Finish.
				m_RegulationText = string.Empty;
			}
			break;
		case eKind.RECEIVE_REGULATION_BUTTON_OFF_TEXTURE:
			{
				m_TextureRegulationButtonOff = null;
			}
			break;
		case eKind.RECEIVE_REGULATION_BUTTON_ON_TEXTURE:
			{
				m_TextureRegulationButtonOn = null;
			}
			break;
		case eKind.RECEIVE_REGULATION_SUB_BUTTON_OFF_TEXTURE:
			{
				m_TextureRegulationSubButtonOff = null;
			}
			break;
		case eKind.RECEIVE_REGULATION_SUB_BUTTON_ON_TEXTURE:
			{
				m_TextureRegulationSubButtonOn = null;
			}
			break;
		case eKind.RECEIVE_REGULATION_TITLE_TEXTURE:
			{
				m_TextureRegulationTitle = null;
			}
			break;
		case eKind.RECEIVE_RAID_TITLE_TEXTURE:
			{
				m_TextureRaidTitle = null;
			}
			break;
		case eKind.RECEIVE_USER_DATA:
			{
			}
			break;
		case eKind.RECEIVE_USER_TAG_DATA:
			{
			}
			break;
		case eKind.RECEIVE_WRESTLER_EDIT:
			{
			}
			break;
		case eKind.RECEIVE_WRESTLER_EDIT_PARAM:
			{
			}
			break;
		case eKind.RECEIVE_MAIL:
			{
				// The total, the page index, the received count and the array are reset together.
				// GetNewMailMax walks m_MailData up to m_TotalMainMax, so the count and the array
				// must stay consistent.
				m_TotalMainMax = 0;
				m_PageIndex = 0;
				m_MailMax = 0;
				m_MailData = null;
			}
			break;
		case eKind.RECEIVE_CHAMPION:
			{
				m_ChampionMax = 0;
				m_ChampionData = null;
			}
			break;
		case eKind.RECEIVE_MISSION:
			{
				m_MissionMax = 0;
				m_MissionData = null;
			}
			break;
		case eKind.RECEIVE_RAID:
			{
				m_RaidMax = 0;
				m_RaidData = null;
			}
			break;
		case eKind.RECEIVE_WRESTLER:
			{
			}
			break;
		case eKind.RECEIVE_PARTS:
			{
			}
			break;
		case eKind.RECEIVE_SKILL:
			{
			}
			break;
		case eKind.RECEIVE_PERFORMANCE:
			{
				m_PerformanceMax = 0;
				m_PerformanceData = null;
			}
			break;
		case eKind.RECEIVE_VOICE:
			{
				m_VoiceMax = 0;
				m_VoiceData = null;
			}
			break;
		case eKind.RECEIVE_RANKING:
			{
				// The group count and the entry group are reset here as well, because their
				// getters are gated on RECEIVE_RANKING and not on a kind of their own.
				m_RankingMax = 0;
				m_EventRankingGroupNum = 0;
				m_EventRankingEntryGroup = 0;
				m_RankingData = null;
				m_OpenRanking = null;
				m_AggregateRanking = null;
				m_RankingUpdateDate = null;
			}
			break;
		case eKind.RECEIVE_RANKING_EVENT:
			{
				m_EventRankingMax = 0;
				m_EventRankingData = null;
				// The update date goes back to an empty string, while the ranking kind above nulls
				// its own update date.
				m_EventRankingUpdateDate = string.Empty;
				m_EventMyRank = 0;
			}
			break;
		case eKind.RECEIVE_LOGIN_BONUS:
			{
				m_LoginBonusMax = 0;
				m_LoginBonusData = null;
			}
			break;
		case eKind.RECEIVE_GACHA:
			{
				m_GachaMax = 0;
				m_GachaData = null;
			}
			break;
		case eKind.RECEIVE_GACHA_ITEM:
			{
				m_GachaItemMax = 0;
				m_GachaItemData = null;
			}
			break;
		case eKind.RECEIVE_GACHA_BONUS:
			{
				m_GachaBonusMax = 0;
				m_GachaBonusData = null;
			}
			break;
		case eKind.RECEIVE_EXTRA_REWARD:
			{
			}
			break;
		case eKind.RECEIVE_TECHNIC_ADD_ENHANCE_POINTS:
			{
				// Unlike the integer counts of other kinds, these Max fields are set to null, so
				// they are reference-typed values stored alongside their data.
				m_SkillAddEnhanceMax = null;
				m_SkillAddEnhanceData = null;
				m_TwoPlatoonsSkillAddEnhanceMax = null;
				m_TwoPlatoonsSkillAddEnhanceData = null;
			}
			break;
		case eKind.RECEIVE_TRAINER:
			{
				m_TrainerMax = 0;
				m_TrainerData = null;
			}
			break;
		case eKind.RECEIVE_TRAINER_TRAINING:
			{
			}
			break;
		case eKind.RECEIVE_TAG_TEAM:
			{
				m_TagTeamMax = 0;
				m_TagTeamData = null;
			}
			break;
		case eKind.RECEIVE_SERIES_EVENT_POINT:
			{
				m_SeriesEventPointMax = 0;
				m_SeriesEventPointDataMax = 0;
				m_SeriesEventPointData = null;
				m_SeriesEventUserPoint = 0;
			}
			break;
		case eKind.RECEIVE_SERIES_EVENT:
			{
				m_SeriesEventMax = 0;
				m_SeriesEventData = null;
			}
			break;
		case eKind.RECEIVE_SERIES_EVENT_RAID_BOSS:
			{
				m_SeriesEventRaidBossMax = 0;
				m_SeriesEventRaidBossData = null;
				m_SeriesEventRaidBossRetryNum = 0;
			}
			break;
		case eKind.RECEIVE_SERIES_EVENT_SUPER_STAR:
			{
				m_SeriesEventStarData = null;
			}
			break;
		case eKind.RECEIVE_ELLALIO_STAGE:
			{
                // The tournament data belongs to the stage kind and is cleared with the stage
                // count and the stage array.
                m_EllaLioStageTournamentData = null;
				m_EllaLioStageMax = 0;
				m_EllaLioStageData = null;
			}
			break;
		case eKind.RECEIVE_ELLALIO_STAGE_WRESTLER:
			{
				m_EllaLioStageWrestlerMax = 0;
				m_EllaLioStageWrestlerSquareMax = 0;
				m_EllaLioStageWrestlerData = null;
				// The all-clear flag is reset with the wrestler data because
				// IsEllaLioStageAllClearFlag is gated on RECEIVE_ELLALIO_STAGE_WRESTLER.
				m_EllaLioStageAllClearFlag = false;
			}
			break;
		case eKind.RECEIVE_ELLALIO_STAGE_ACHIEVEMENT:
			{
				m_EllaLioStageAchievementMax = 0;
				m_EllaLioStageAchievementData = null;
			}
			break;
		case eKind.RECEIVE_ELLALIO_STAGE_WRESTLER_CLEAR:
			{
			}
			break;
		case eKind.RECEIVE_HAVE_CARD:
			{
				m_MissionCardMax = 0;
				m_MissionCardData = null;
				// The played card ID is reset along with the owned card list.
				m_PlayMissionCardID = 0;
			}
			break;
		case eKind.RECEIVE_PROGRESS_CARD:
			{
				// Only the selected card is dropped. The owned card list of RECEIVE_HAVE_CARD is
				// kept.
				m_SelectMissionCardData = null;
			}
			break;
		case eKind.RECEIVE_HAVE_SKILL:
			{
			}
			break;
		case eKind.RECEIVE_HAVE_PERFORMANCE:
			{
				m_HavePerformanceNum = 0;
			}
			break;
		case eKind.RECEIVE_HAVE_VOICE:
			{
				m_HaveVoiceNum = 0;
			}
			break;
		case eKind.RECEIVE_HAVE_ACHIEVEMENT:
			{
				// Every achievement tally and the array indexed by achievement Id are reset
				// together, so GetNoGetAchievementMax can only run against data received afresh.
				m_AchievementDataMax = 0;
				m_HaveAchievementNum = 0;
				m_HaveSingleAchievementNum = 0;
				m_HaveTagAchievementNum = 0;
				m_HaveAchievementData = null;
			}
			break;
		case eKind.RECEIVE_HAVE_TRIVIA:
			{
				m_TriviaDataMax = 0;
				m_HaveTriviaNum = 0;
				m_TriviaData = null;
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_SKILL:
			{
				m_SISkillMax = 0;
				m_SISkillData = null;
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_PERFORMANCE:
			{
				m_SIPerformanceMax = 0;
				m_SIPerformanceData = null;
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_VOICE:
			{
				m_SIVoiceMax = 0;
				m_SIVoiceData = null;
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_CONSUME_ITEM:
			{
				m_SIConsumeItemMax = 0;
				m_SIConsumeItemData = null;
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_PARTS:
			{
				m_SIPartsMax = 0;
				m_SIPartsData = null;
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_MONEY:
			{
				m_SIMoneyMax = 0;
				m_SIMoneyData = null;
			}
			break;
		case eKind.RECEIVE_SET_ITEM:
			{
				m_SetItemMax = 0;
				m_SetItemData = null;
			}
			break;
			
		// Composite shop kinds clear by recursing into their base kinds. Each nested call applies
		// the base kind's own protect check, resets the base kind's flags and the shared
		// communication state, and then this kind's flags are reset after the switch.
		case eKind.RECEIVE_SHOP_ITEM_ITEM:
			{
				ClearData( eKind.RECEIVE_SHOP_ITEM_CONSUME_ITEM );
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_BODY_MAKE:
			{
				ClearData( eKind.RECEIVE_SHOP_ITEM_PARTS );
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_SKILL_EDIT:
			{
				ClearData( eKind.RECEIVE_SHOP_ITEM_SKILL );
				ClearData( eKind.RECEIVE_SHOP_ITEM_PERFORMANCE );
				ClearData( eKind.RECEIVE_SHOP_ITEM_VOICE );
			}
			break;
		// Example: clearing EQUIP makes four nested calls (skill, performance, voice, consume
		// item). That resets five kinds' flags in total, counting EQUIP itself, and skips any base
		// kind that is protected.
		case eKind.RECEIVE_SHOP_ITEM_EQUIP:
			{
				ClearData( eKind.RECEIVE_SHOP_ITEM_SKILL );
				ClearData( eKind.RECEIVE_SHOP_ITEM_PERFORMANCE );
				ClearData( eKind.RECEIVE_SHOP_ITEM_VOICE );

				ClearData( eKind.RECEIVE_SHOP_ITEM_CONSUME_ITEM );
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_PROFILE:
			{
				ClearData( eKind.RECEIVE_SHOP_ITEM_PARTS );
			}
			break;
		case eKind.RECEIVE_SHOP_ITEM_PURCHASE:
			{
				ClearData( eKind.RECEIVE_SHOP_ITEM_MONEY );
			}
			break;
		// For this transmit kind and the other empty cases, only the status flags and the shared
		// communication state at the end are reset.
		case eKind.TRANSMIT_UPDATE_USER_DATA:
			{
			}
			break;
		case eKind.TRANSMIT_UPDATE_USER_TAG_DATA:
			{
			}
			break;
		case eKind.TRANSMIT_UPDATE_WRESTLER_EDIT:
			{
			}
			break;
		case eKind.TRANSMIT_UPDATE_WRESTLER_EDIT_PARAM:
			{
			}
			break;
		case eKind.TRANSMIT_UPDATE_USER_MAIN:
			{
			}
			break;
		case eKind.TRANSMIT_UPDATE_USER_TAG_MAIN:
			{
			}
			break;
		case eKind.TRANSMIT_SET_USER_BURST_TYPE:
			{
			}
			break;
		case eKind.TRANSMIT_READ_MAIL:
			{
			}
			break;
		case eKind.TRANSMIT_GET_MAIL_ITEM:
			{
			}
			break;
		case eKind.TRANSMIT_DELETE_MAIL:
			{
			}
			break;
		case eKind.TRANSMIT_BUY_SHOP_ITEM:
			{
			}
			break;
		case eKind.TRANSMIT_SELL_SHOP_ITEM:
			{
			}
			break;
		case eKind.TRANSMIT_BUY_SET_ITEM:
			{
			}
			break;
		case eKind.TRANSMIT_USE_CONSUME_ITEM:
			{
			}
			break;
		case eKind.TRANSMIT_USE_CONSUME_ITEM_COUNT_UP:
			{
			}
			break;
		case eKind.TRANSMIT_ADD_CONSUME_ITEM:
			{
			}
			break;
		case eKind.TRANSMIT_GET_ACHIEVEMENT:
			{
			}
			break;
		case eKind.TRANSMIT_REHABILITATION:
			{
			}
			break;
		case eKind.TRANSMIT_PARTNER_SELECT_REHABILITATION:
			{
			}
			break;
		case eKind.TRANSMIT_BUY_ACTION_POINT:
			{
			}
			break;
		case eKind.TRANSMIT_BUY_EVENT_ACTION_POINT:
			{
			}
			break;
		case eKind.TRANSMIT_BUY_STAR:
			{
			}
			break;
		case eKind.TRANSMIT_START_SLOT:
			{
			}
			break;
		case eKind.TRANSMIT_PARTNER_SELECT_BONUS:
			{
			}
			break;
		case eKind.TRANSMIT_GET_ELLALIO_STAGE_ACHIEVEMENT:
			{
			}
			break;
		case eKind.TRANSMIT_SKILL_TRAINING:
			{
				// Transmit kinds drop the result object left by their last send, so a stale result
				// cannot be read after the clear.
				m_SkillDisciplineData = null;
			}
			break;
		case eKind.TRANSMIT_PLAY_GACHA:
			{
				m_GetGachaData = null;
				// The gacha ID is zeroed along with the draw result.
				m_GachaID = 0;
			}
			break;
		case eKind.TRANSMIT_GET_EXTRA_REWARD:
			{
				m_GetExtraRewardData = null;
			}
			break;
		case eKind.TRANSMIT_GET_CARD_REWARD:
			{
				m_GetCardRewardData = null;
			}
			break;
		case eKind.TRANSMIT_CHECK_GPS:
			{
				m_GetGpsData = null;	// GPSを利用した技取得
			}
			break;
		case eKind.TRANSMIT_CHECK_SERIAL_CODE:
			{
				m_GetSerialData = null;	// シリアルコードを利用した技取得
			}
			break;
		case eKind.TRANSMIT_CHECK_SHARE_SERIAL_CODE:
			{
				// Both serial code kinds share m_GetSerialData, so clearing either one drops the
				// other's result too.
				m_GetSerialData = null;	// シリアルコードを利用した技取得
			}
			break;
		}

		// Once the init flag is false, IsEnableRequest can accept this kind again. Once the enable
		// flag is false, every getter gated on this kind logs a warning and returns 0 or false.
		m_InitFlag[(int)kind] = false;
		m_EnableFlag[(int)kind] = false;

		// 通信処理の破棄
		m_CommunicationFlag = false;
		// There is only one in-flight communication slot, so clearing any kind drops it whichever
		// kind it belonged to. For example, clearing RECEIVE_MAIL during a RECEIVE_GACHA exchange
		// resets the gacha communication state as well.
		m_CommunicationKind = eKind.NULL;
		// クエリパラメータの初期化
		for( int i = 0; i < 4; i++ ) {
			// Exactly four query parameters are zeroed, so m_CommunicationParam must hold at least
			// four entries.
			m_CommunicationParam[i] = 0;
		}
		m_CommunicationFile = false;
		m_CommunicationContinueFlag = false;
	}

	// 初期化時に保持しているデータをクリアする
	public void Finish()
	{
		// After the next two lines, any call that indexes m_InitFlag or m_EnableFlag will throw a
		// NullReferenceException. m_ProtectFlag is not touched here.
		m_InitFlag = null;
		m_EnableFlag = null;
		m_PolicyData = null;
		m_GameSettingData = null;
		m_TextureTitleGpsButtonOff = null;
		m_TextureTitleGpsButtonOn = null;
		m_TextureGachaEvent = null;
		m_TextureGachaPickupData = null;
		m_TextureTriviaPhoto = null;
		m_RegulationText = string.Empty;
		m_TextureRegulationButtonOff = null;
		m_TextureRegulationButtonOn = null;
		// Set to -1, a value that ClearData never assigns.
		m_RegulationSubTextureID = -1;
		m_TextureRegulationSubButtonOff = null;
		m_TextureRegulationSubButtonOn = null;
		m_TextureRegulationTitle = null;
		m_TextureRaidTitle = null;
		m_MailData = null;
		m_ChampionData = null;
		m_MissionData = null;
		m_RaidData = null;
		m_PerformanceData = null;
		m_VoiceData = null;
		m_RankingData = null;
		m_OpenRanking = null;
		m_AggregateRanking = null;
		m_GachaData = null;
		m_SeriesEventPointData = null;
		m_SeriesEventData = null;
		m_SeriesEventRaidBossData = null;
		m_SeriesEventStarData = null;
        m_EllaLioStageTournamentData = null;
		m_EllaLioStageMax = 0;
		m_EllaLioStageData = null;
		m_EllaLioStageWrestlerMax = 0;
		m_EllaLioStageWrestlerSquareMax = 0;
		m_EllaLioStageWrestlerData = null;
		m_EllaLioStageAllClearFlag = false;
		m_EllaLioStageAchievementMax = 0;
		m_EllaLioStageAchievementData = null;
		m_HaveAchievementData = null;
		m_SISkillData = null;
		m_SIPerformanceData = null;
		m_SIVoiceData = null;
		m_SIConsumeItemData = null;
		m_SIPartsData = null;
		m_SIMoneyData = null;
		m_TrainerData = null;
		m_GetGachaData = null;
		m_GetExtraRewardData = null;
		m_GetCardRewardData = null;
		m_SkillDisciplineData = null;
		m_SkillAddEnhanceMax = null;
		m_SkillAddEnhanceData = null;
		m_TwoPlatoonsSkillAddEnhanceMax = null;
		m_TwoPlatoonsSkillAddEnhanceData = null;
		m_GetGpsData = null;	// GPSを利用した技取得
		m_GetSerialData = null;	// シリアルコードを利用した技取得
	}

	// 要求可能状態の判定
	public bool IsEnableRequest( eKind kind )
	{
		// A request is allowed only when the kind lies in RECEIVE_POLICY_VERSION to MAX-1, no
		// communication is active, and the kind's init flag is clear. A kind whose init flag is
		// already set stays refused until ClearData resets it.
		if( kind < eKind.RECEIVE_POLICY_VERSION || eKind.MAX <= kind
		||  m_CommunicationFlag != false || m_InitFlag[(int)kind] != false ) {
			Debug.Log( "Disable communication : com act[" + m_CommunicationFlag + "] cotinue com[" + m_CommunicationContinueFlag + "] com kind[" + m_CommunicationKind + "] req kind[" + kind + "] init[" + m_InitFlag[(int)kind] + "] enable[" + m_EnableFlag[(int)kind] + "]" );
			return false;
		}
		return true;
	}

	// データ取得状態の判定
	public bool IsCompleteData( eKind kind )
	{
		// For an in-range kind, the result is the enable flag only when the init flag is set;
		// otherwise it is false. So a kind that has been cleared reports as not complete.
		if( kind < eKind.RECEIVE_POLICY_VERSION || eKind.MAX <= kind || m_InitFlag[(int)kind] != false ) { return m_EnableFlag[(int)kind]; }
		return false;
	}

	// クエリパラメータを元に失敗時に再要求する状態を解除する
	public void ClearContinueFlag()
	{
		// This resets only the continue flag. ClearData also resets it as part of dropping the
		// communication state.
		m_CommunicationContinueFlag = false;
	}

	// クエリパラメータを元に失敗時に再要求する状態かを判定する
	public bool IsContinueFlag()
	{
		return m_CommunicationContinueFlag;
	}

	///////////////////////////////////////////////////////////////////////////
	//
	// 通信共通
	//
	///////////////////////////////////////////////////////////////////////////

	// 保護状態の設定
	public void SetProtectFlag( eKind kind, bool flag )
	{
		// While the flag is set, ClearData(kind) returns at once. The kind's data, its flags and
		// the shared communication state are then left alone, including during ClearData() and
		// composite shop clears.
		m_ProtectFlag[(int)kind] = flag;
	}

	///////////////////////////////////////////////////////////////////////////
	//
	// 通信固有
	//
	///////////////////////////////////////////////////////////////////////////

	// メールの全体の取得数を取得する
	public int GetTotalMailMax()
	{
		// Every gated getter follows the same pattern: until the named kind's enable flag is set,
		// it logs a warning and returns 0 instead of the cached value.
		if( !m_EnableFlag[(int)eKind.RECEIVE_MAIL] ) { Debug.LogWarning( "[RECEIVE_MAIL] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_TotalMainMax;
	}

	// メールか受け取れる最大数を取得する
	public int GetMailMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_MAIL] ) { Debug.LogWarning( "[RECEIVE_MAIL] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_MailMax;
	}

	// 新規受け取っていないメールの最大数を取得する
	public int GetNewMailMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_MAIL] ) { Debug.LogWarning( "[RECEIVE_MAIL] のデータを先にサーバーから取得して下さい。" ); return 0; }

		int count = 0;
		// The loop bound is the total count, not m_MailMax. Only entries whose m_New is set are
		// counted, e.g. three entries with one new give 1.
		for( int i = 0; i < m_TotalMainMax; i++ ) {
			if( m_MailData[i].m_New ) { count++; }
		}

		return count;
	}

	// チャンピオンイベントの最大数を取得する
	public int GetChampionMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_CHAMPION] ) { Debug.LogWarning( "[RECEIVE_CHAMPION] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_ChampionMax;
	}

	// 小ミッションの最大数を取得する
	public int GetMissionMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_MISSION] ) { Debug.LogWarning( "[RECEIVE_MISSION] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_MissionMax;
	}

	// レイドイベントの最大数を取得する
	public int GetRaidMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_RAID] ) { Debug.LogWarning( "[RECEIVE_RAID] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_RaidMax;
	}

	// シリーズイベントポイントの全体の取得数を取得する
	public int GetSeriesEventPointMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_SERIES_EVENT_POINT] ) { Debug.LogWarning( "[RECEIVE_SERIES_EVENT_POINT] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_SeriesEventPointMax;
	}

	// シリーズイベントポイントの取得したデータ数を取得する
	public int GetSeriesEventPointDataMax()
	{
		// This is a different count under the same kind: how many point records were received, as
		// opposed to the overall total returned above.
		if( !m_EnableFlag[(int)eKind.RECEIVE_SERIES_EVENT_POINT] ) { Debug.LogWarning( "[RECEIVE_SERIES_EVENT_POINT] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_SeriesEventPointDataMax;
	}

	// シリーズイベントの取得したデータ数を取得する
	public int GetSeriesEventDataMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_SERIES_EVENT] ) { Debug.LogWarning( "[RECEIVE_SERIES_EVENT] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_SeriesEventMax;
	}

	// シリーズイベント個別ボスデータの全体の取得数を取得する
	public int GetSeriesEventRaidBossDataMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_SERIES_EVENT_RAID_BOSS] ) { Debug.LogWarning( "[RECEIVE_SERIES_EVENT_RAID_BOSS] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_SeriesEventRaidBossMax;
	}

	// シリーズイベントデータのチャレンジ回数を取得する
	public int GetSeriesEventRaidBossRetryDataMax()
	{
		// This returns the retry count stored with the raid boss data, not a number of entries.
		if( !m_EnableFlag[(int)eKind.RECEIVE_SERIES_EVENT_RAID_BOSS] ) { Debug.LogWarning( "[RECEIVE_SERIES_EVENT_RAID_BOSS] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_SeriesEventRaidBossRetryNum;
	}

	// ELLALIO STAGEの全体の取得数を取得する
	public int GetEllaLioStageDataMax()
	{
        if( !m_EnableFlag[(int)eKind.RECEIVE_ELLALIO_STAGE] ) { Debug.LogWarning( "[RECEIVE_ELLALIO_STAGE] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_EllaLioStageMax;
	}

	// ELLALIO STAGEレスラー情報の全体の取得数を取得する
	public int GetEllaLioStageWrestlerDataMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_ELLALIO_STAGE_WRESTLER] ) { Debug.LogWarning( "[RECEIVE_ELLALIO_STAGE_WRESTLER] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_EllaLioStageWrestlerMax;
	}

	public bool IsEllaLioStageAllClearFlag()
	{
		// When the wrestler data is not loaded, this returns false, so an unloaded stage never
		// reads as all cleared.
		if( !m_EnableFlag[(int)eKind.RECEIVE_ELLALIO_STAGE_WRESTLER] ) { Debug.LogWarning( "[RECEIVE_ELLALIO_STAGE_WRESTLER] のデータを先にサーバーから取得して下さい。" ); return false; }
		return m_EllaLioStageAllClearFlag;
	}

	// ELLALIO STAGEのマス対応レスラー情報の全体の取得数を取得する
	public int GetEllaLioStageWrestlerSquareDataMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_ELLALIO_STAGE_WRESTLER] ) { Debug.LogWarning( "[RECEIVE_ELLALIO_STAGE_WRESTLER] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_EllaLioStageWrestlerSquareMax;
	}

	// ELLALIO STAGE引き継ぎ情報の全体の取得数を取得する
	public int GetEllaLioStageAchievementDataMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_ELLALIO_STAGE_ACHIEVEMENT] ) { Debug.LogWarning( "[RECEIVE_ELLALIO_STAGE_ACHIEVEMENT] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_EllaLioStageAchievementMax;
	}

	// ミッションカードの全体の取得数を取得する
	public int GetMissionCardDataMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_HAVE_CARD] ) { Debug.LogWarning( "[RECEIVE_HAVE_CARD] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_MissionCardMax;
	}

	// サーバーから受け取った入場SEの全体の取得数を取得する
	public int GetPerformanceMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_PERFORMANCE] ) { Debug.LogWarning( "[RECEIVE_PERFORMANCE] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_PerformanceMax;
	}

	// サーバーから受け取った選手台詞の全体の取得数を取得する
	public int GetVoiceMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_VOICE] ) { Debug.LogWarning( "[RECEIVE_VOICE] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_VoiceMax;
	}

	// 受け取ったが達成未報告の実績数を取得する
	public int GetNoGetAchievementMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_HAVE_ACHIEVEMENT] ) { Debug.LogWarning( "[RECEIVE_HAVE_ACHIEVEMENT] のデータを先にサーバーから取得して下さい。" ); return 0; }

		int count = 0;
		// Walks the AchievementInfo singleton's list and uses each entry's Id, not its list
		// position, as the index into m_HaveAchievementData.
		int len = MonoSingleton<AchievementInfo>.instance.GetListDataMax();
		for( int i = 0; i < len; i++ ) {
			AchievementInfoData data = MonoSingleton<AchievementInfo>.instance.GetListData(i);
			int id = data.Id;
			// An achievement counts when it is achieved but not yet collected. For example, with
			// Ids 3 and 7 in the list, where Id 3 is achieved and not collected and Id 7 is
			// collected, the result is 1.
			if( m_HaveAchievementData[id].m_Achieve && !m_HaveAchievementData[id].m_Get ) {
				count++;
			}
		}

		return count;
	}

	// ランキングデータの全体の取得数を取得する
	public int GetRankingMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_RANKING] ) { Debug.LogWarning( "[RECEIVE_RANKING] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_RankingMax;
	}

	// ランキング情報の取得数を取得する
	public int GetRankingNum( eRanking category, int group = -1 )
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_RANKING] ) { Debug.LogWarning( "[RECEIVE_RANKING] のデータを先にサーバーから取得して下さい。" ); return 0; }

		int count = 0;
		for( int i = 0; i < m_RankingMax; i++ ) {
			if( m_RankingData[i].m_Category == (int)category && m_RankingData[i].m_Enable ) {
				// A negative group, including the default -1, matches every group. For example,
				// three enabled entries of a category in groups 0, 0 and 1 give 3 for -1 and 2 for
				// group 0. Entries whose m_Enable is false are never counted.
				if( group < 0 || group == m_RankingData[i].m_GroupID ) {
					count++;
				}
			}
		}

		return count;
	}

	// ランキングのグループ数を取得する
	public int GetEventRankingGroupNum()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_RANKING] ) { Debug.LogWarning( "[RECEIVE_RANKING] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_EventRankingGroupNum;
	}

	// ランキングのエントリー済みプレイヤーのグループIDを取得する
	public int GetEventRankingEntryGroup()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_RANKING] ) { Debug.LogWarning( "[RECEIVE_RANKING] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_EventRankingEntryGroup;
	}

	// ランキングイベントデータの全体の取得数を取得する
	public int GetEventRankingMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_RANKING_EVENT] ) { Debug.LogWarning( "[RECEIVE_RANKING_EVENT] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_EventRankingMax;
	}

	// ログインボーナスデータの全体の取得数を取得する
	public int GetLoginBonusMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_LOGIN_BONUS] ) { Debug.LogWarning( "[RECEIVE_LOGIN_BONUS] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_LoginBonusMax;
	}

	// ログインボーナススタンプの最大数を取得する
	public int GetLoginBonusStampMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_LOGIN_BONUS] ) { Debug.LogWarning( "[RECEIVE_LOGIN_BONUS] のデータを先にサーバーから取得して下さい。" ); return 0; }

		// Returns the largest stamp count among the entries, and 0 when there are none.
		int max = 0;
		for( int i = 0; i < m_LoginBonusMax; i++ ) {
			if( max < m_LoginBonusData[i].m_StampMax ) {
				max = m_LoginBonusData[i].m_StampMax;
			}
		}
		return max;
	}

	// ログインボーナスの取得アイテム数を取得する
	public int GetLoginBonusGetItemMax()
	{
		// This getter and the next two are not gated on an enable flag. They return the stored
		// field as it stands, and the array getter returns the same array object, not a copy.
		return m_LoginBonusGetItemMax;
	}

	// ログインボーナスの取得アイテムの種類数を取得する
	public int GetLoginBonusGetItemKindNum()
	{
		return m_LoginBonusGetItemKindNum;
	}

	// ログインボーナスの取得アイテム種類の配列を取得する
	public int[] GetLoginBonusGetItemBonusID()
	{
		return m_LoginBonusGetItemBonusID;
	}

	// ガチャの数を取得する
	public int GetGachaNum( int group )
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_GACHA] ) { Debug.LogWarning( "[RECEIVE_GACHA] のデータを先にサーバーから取得して下さい。" ); return 0; }

		// Returns m_GroupNum of the first entry whose group matches; it does not count entries. If
		// no entry matches, the result is 0.
		for( int i = 0; i < m_GachaMax; i++ ) {
			if( m_GachaData[i].m_Group == group ) { return m_GachaData[i].m_GroupNum; }
		}
		return 0;
	}

	// ガチャの全体の取得数を取得する
	public int GetGachaMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_GACHA] ) { Debug.LogWarning( "[RECEIVE_GACHA] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_GachaMax;
	}

	// ガチャアイテムの取得数を取得する
	public int GetGachaItemNum( int gachaID )
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_GACHA_ITEM] ) { Debug.LogWarning( "[RECEIVE_GACHA_ITEM] のデータを先にサーバーから取得して下さい。" ); return 0; }

		int count = 0;
		// Counts the item entries whose gacha ID matches, so an ID with no items gives 0.
		for( int i = 0; i < m_GachaItemMax; i++ ) {
			if( m_GachaItemData[i].m_GachaID == gachaID ) {
				count++;
			}
		}

		return count;
	}

	// ガチャアイテムの全体の取得数を取得する
	public int GetGachaItemMax()
	{
		if( !m_EnableFlag[(int)eKind.RECEIVE_GACHA_ITEM] ) { Debug.LogWarning( "[RECEIVE_GACHA_ITEM] のデータを先にサーバーから取得して下さい。" ); return 0; }
		return m_GachaItemMax;
	}
}
