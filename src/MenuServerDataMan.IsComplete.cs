/*
 * Turns a finished server exchange into client state: IsComplete is polled until the current
 * request has ended, then it decodes the reply by the kind of request that was started and writes
 * the results into this manager's fields and into shared singletons such as UserData, SkillInfo,
 * PerformanceInfo, VoiceInfo, EditPartsInfo and ConsumeItemInfo. The request itself is set up
 * elsewhere through m_CommunicationFlag, m_CommunicationKind, m_CommunicationFile and the
 * parameter fields, and those must be in place before polling begins. Failed replies go to
 * NetworkUtility's error wait, which can reset the request and issue a new one. After a successful
 * decode, the kind's enable flag is set, its init flag may be cleared, and the manager goes back
 * to idle.
 */
using UnityEngine;
using LitJson;
using System;

public partial class MenuServerDataMan : MonoBehaviour
{
	//--------------------------------------------------------------
	/*! 通信完了判断
	@param	none
	@retval	TRUE=通信完了/FALSE=通信未完了
	*/
	//--------------------------------------------------------------
	public bool IsComplete(){
		// With no request running, or with the init flag for the current kind already cleared,
		// there is nothing to wait for, so callers see the request as finished at once. After the
		// final reset below sets m_CommunicationKind to NULL and clears m_CommunicationFlag, every
		// later poll takes this exit until a new request starts.
		if( !m_CommunicationFlag || !m_InitFlag[(int)m_CommunicationKind] ){
			return(true);
		}
		// m_CommunicationFile picks which NetworkUtility readiness test applies: IsEnd for an
		// ordinary API exchange, IsReadFile for a file download. The file-based cases below read
		// their payload through GetReadFileText, GetReadFileTexture or GetReadFileAudio, while the
		// API cases use GetData.
		if( !m_CommunicationFile ){
			if( !MonoSingleton<NetworkUtility>.instance.IsEnd() ){
				return(false);
			}
		}else{
			if( !MonoSingleton<NetworkUtility>.instance.IsReadFile() ){
				return(false);
			}
		}
		// Failures go through the shared error handling, with two exceptions. The serial-code
		// kinds skip it and handle their own error codes in their cases. Error number "err3004"
		// also skips it for any kind, so such a reply falls through to the switch even though
		// IsSuccess is false.
		if( !MonoSingleton<NetworkUtility>.instance.IsSuccess() &&
			m_Kind != eKind.TRANSMIT_CHECK_SERIAL_CODE && m_Kind != eKind.TRANSMIT_CHECK_SHARE_SERIAL_CODE &&
			MonoSingleton<NetworkUtility>.instance.GetErrorNumber() != "err3004" ){
			// ErrorWait is polled each frame while the error is shown. Only once it returns true
			// is the request state torn down: the kind is marked enabled but not initialised, and
			// the manager goes idle.
			if( MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL) ){
				m_EnableFlag[(int)m_CommunicationKind] = true;
				m_InitFlag[(int)m_CommunicationKind] = false;
				m_CommunicationFlag = false;
				m_CommunicationKind = eKind.NULL;
				// When m_RequestInt or m_RequestString is set, a NULL-kind Request is issued with
				// the matching overload and placeholder arguments. Which overload runs depends on
				// those two flags; if neither is set, no new request is made.
				if( m_RequestInt ){
					Request( eKind.NULL, 0, 0, 0.0f, string.Empty, null, true );
				}else if( m_RequestString ){
					Request( eKind.NULL, "NULL", "NULL", true );
				}
			}
			// False is returned on every error path, including the frame where ErrorWait resets
			// the state. The caller therefore sees the finished state only on a later poll, when
			// the early exit at the top applies.
			return(false);
		}

		// complete decides whether the kind's init flag is cleared at the end. Cases that leave it
		// false still set the enable flag and end the request, but m_InitFlag for that kind stays
		// as it was.
		bool	complete = false;
		switch( m_CommunicationKind ){
		// The downloaded text is parsed as JSON and only its "Version" number is kept. A missing
		// key or a non-integer value makes the cast throw.
		case eKind.RECEIVE_POLICY_VERSION:
			{
				string	str = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
				Debug.Log( str );
				// The policy holder is created on first use, so the version, text and texture
				// downloads can arrive in any order and fill the same object.
				if( m_PolicyData == null ){
					m_PolicyData = new PolicyParam();
				}
				JsonData	json = JsonMapper.ToObject( str );
				m_PolicyData.m_Version = (int)json["Version"];
				complete = true;
			}
			break;
		// The policy body is stored as the raw downloaded text, with no JSON parsing.
		case eKind.RECEIVE_POLICY:
			{
				string	str = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
				Debug.Log( str );
				if( m_PolicyData == null ){
					m_PolicyData = new PolicyParam();
				}
				m_PolicyData.m_Text = str;
				complete = true;
			}
			break;
		// The downloaded texture replaces any policy texture held before.
		case eKind.RECEIVE_POLICY_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				if( m_PolicyData == null ){
					m_PolicyData = new PolicyParam();
				}
				m_PolicyData.m_Texture = null;
				m_PolicyData.m_Texture = texture;
				complete = true;
			}
			break;
		// The "Alert" → "Bg" array sets the count and the ID list. For example, a "Bg" array of
		// [3, 5] gives m_AlertCount 2 and m_AlertID {3, 5}. If "Bg" is an empty array the count
		// becomes 0 and m_AlertID keeps its earlier value, because the array is only reallocated
		// for counts of one or more. If either key is absent, both fields keep their earlier
		// values.
		case eKind.RECEIVE_ALERT_COUNT:
			{
				string	str = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
				Debug.Log( str );
				if( m_GameSettingData == null ){
					m_GameSettingData = new GameSettingParam();
				}
				JsonData	json = JsonMapper.ToObject( str );
				string	str0 = "Alert";
				// MenuCommon.IsJsonDataContainsKey guards each level, so a reply without "Alert"
				// or "Bg" still finishes as complete with the settings left unchanged.
				if( MenuCommon.IsJsonDataContainsKey( json, str0 ) ){
					string	str1 = "Bg";
					if( MenuCommon.IsJsonDataContainsKey( json[str0], str1 ) ){
						m_GameSettingData.m_AlertCount = json[str0][str1].Count;
						string	str2 = "使用可能な警告画像[" + m_GameSettingData.m_AlertCount + "] ID[";
						if( m_GameSettingData.m_AlertCount >= 1 ){
							m_GameSettingData.m_AlertID = new int[m_GameSettingData.m_AlertCount];
							for( int i = 0;i < m_GameSettingData.m_AlertCount;i++ ){
								m_GameSettingData.m_AlertID[i] = (int)json[str0][str1][i];
								str2 += m_GameSettingData.m_AlertID[i] + ", ";
							}
						}
						Debug.Log( str2 + "]" );
					}
				}
				complete = true;
			}
			break;
		// The alert image download overwrites the texture held in the shared game-setting data.
		case eKind.RECEIVE_ALERT_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				if( m_GameSettingData == null ){
					m_GameSettingData = new GameSettingParam();
				}
				m_GameSettingData.m_AlertTexture = null;
				m_GameSettingData.m_AlertTexture = texture;
				complete = true;
			}
			break;
		// One reply holds two lists under "Title": "Bg" (background IDs) and "Voice" (voice IDs).
		// Each list is parsed on its own, and a missing list leaves that half of the settings
		// untouched.
		case eKind.RECEIVE_TITLE_BG_COUNT:
			{
				string	str = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
				Debug.Log( str );
				if( m_GameSettingData == null ){
					m_GameSettingData = new GameSettingParam();
				}
				JsonData	json = JsonMapper.ToObject( str );
				if( MenuCommon.IsJsonDataContainsKey( json, "Title" ) ){
					if( MenuCommon.IsJsonDataContainsKey( json["Title"], "Bg" ) ){
						m_GameSettingData.m_TitleBGCount = json["Title"]["Bg"].Count;
						string	str2 = "使用可能なタイトル背景[" + m_GameSettingData.m_TitleBGCount + "] ID[";
						// The ID array is allocated only for a count of one or more. With zero
						// entries the count is 0 and the earlier ID array stays in place.
						if( m_GameSettingData.m_TitleBGCount >= 1 ){
							m_GameSettingData.m_TitleBGID = new int[m_GameSettingData.m_TitleBGCount];
							for( int i = 0;i < m_GameSettingData.m_TitleBGCount;i++ ){
								m_GameSettingData.m_TitleBGID[i] = (int)json["Title"]["Bg"][i];
								str2 += m_GameSettingData.m_TitleBGID[i] + ", ";
							}
						}
						Debug.Log( str2 + "]" );
					}
					// This mirrors the "Bg" block. For example, a "Voice" array of [1] gives
					// m_TitleVoiceCount 1 and m_TitleVoiceID {1}.
					if( MenuCommon.IsJsonDataContainsKey( json["Title"], "Voice" ) ){
						m_GameSettingData.m_TitleVoiceCount = json["Title"]["Voice"].Count;
						string	str2 = "使用可能なタイトル掛け声[" + m_GameSettingData.m_TitleVoiceCount + "] ID[";
						if( m_GameSettingData.m_TitleVoiceCount >= 1 ){
							m_GameSettingData.m_TitleVoiceID = new int[m_GameSettingData.m_TitleVoiceCount];
							for( int i = 0;i < m_GameSettingData.m_TitleVoiceCount;i++ ){
								m_GameSettingData.m_TitleVoiceID[i] = (int)json["Title"]["Voice"][i];
								str2 += m_GameSettingData.m_TitleVoiceID[i] + ", ";
							}
						}
						Debug.Log( str2 + "]" );
					}
				}
				complete = true;
			}
			break;
		case eKind.RECEIVE_TITLE_BG_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				if( m_GameSettingData == null ){
					m_GameSettingData = new GameSettingParam();
				}
				m_GameSettingData.m_TitleBGTexture = null;
				m_GameSettingData.m_TitleBGTexture = texture;
				complete = true;
			}
			break;
		// The same "Title" object is parsed here as in RECEIVE_TITLE_BG_COUNT, so both the
		// background and voice counts and ID lists are refreshed from whichever of the two lists
		// the reply contains.
		case eKind.RECEIVE_TITLE_VOICE_COUNT:
			{
				string	str = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
				Debug.Log( str );
				if( m_GameSettingData == null ){
					m_GameSettingData = new GameSettingParam();
				}
				JsonData	json = JsonMapper.ToObject( str );
				if( MenuCommon.IsJsonDataContainsKey( json, "Title" ) ){
					if( MenuCommon.IsJsonDataContainsKey( json["Title"], "Bg" ) ){
						m_GameSettingData.m_TitleBGCount = json["Title"]["Bg"].Count;
						string	str2 = "使用可能なタイトル背景[" + m_GameSettingData.m_TitleBGCount + "] ID[";
						if( m_GameSettingData.m_TitleBGCount >= 1 ){
							m_GameSettingData.m_TitleBGID = new int[m_GameSettingData.m_TitleBGCount];
							for( int i = 0;i < m_GameSettingData.m_TitleBGCount;i++ ){
								m_GameSettingData.m_TitleBGID[i] = (int)json["Title"]["Bg"][i];
								str2 += m_GameSettingData.m_TitleBGID[i] + ", ";
							}
						}
						Debug.Log( str2 + "]" );
					}
					if( MenuCommon.IsJsonDataContainsKey( json["Title"], "Voice" ) ){
						m_GameSettingData.m_TitleVoiceCount = json["Title"]["Voice"].Count;
						string	str2 = "使用可能なタイトル掛け声[" + m_GameSettingData.m_TitleVoiceCount + "] ID[";
						if( m_GameSettingData.m_TitleVoiceCount >= 1 ){
							m_GameSettingData.m_TitleVoiceID = new int[m_GameSettingData.m_TitleVoiceCount];
							for( int i = 0;i < m_GameSettingData.m_TitleVoiceCount;i++ ){
								m_GameSettingData.m_TitleVoiceID[i] = (int)json["Title"]["Voice"][i];
								str2 += m_GameSettingData.m_TitleVoiceID[i] + ", ";
							}
						}
						Debug.Log( str2 + "]" );
					}
				}
				complete = true;
			}
			break;
		// The downloaded clip becomes the title voice in the game-setting data, replacing any
		// earlier clip.
		case eKind.RECEIVE_TITLE_VOICE_AUDIO:
			{
				AudioClip clip = MonoSingleton<NetworkUtility>.instance.GetReadFileAudio();
				if( m_GameSettingData == null ){
					m_GameSettingData = new GameSettingParam();
				}
				m_GameSettingData.m_TitleVoiceFile = null;
				m_GameSettingData.m_TitleVoiceFile = clip;
				complete = true;
			}
			break;
		// The three GPS outputs are reset first. Unless a button entry passes every check below,
		// the feature stays disabled, with texture ID -1 and no banner.
		case eKind.RECEIVE_TITLE_GPS_JUMP_ENABLE:
			{
				string	str = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
				Debug.Log( str );
				m_GpsEnable = false;
				m_GpsTextureID = -1;
				m_GpsBanner = false;
				JsonData	json = JsonMapper.ToObject( str );
				string	str0 = "Gps";
				string	str1 = "Button";
				if( MenuCommon.IsJsonDataContainsKey( json, str0 ) &&
					MenuCommon.IsJsonDataContainsKey( json[str0], str1 ) ){
					// DateTime.Now is read once, so every entry is compared against the same local
					// moment.
					DateTime	now = DateTime.Now;
					int			i_max = json[str0][str1].Count;
					// Entries are checked in array order. The first one whose window contains now
					// wins, and the break after it stops the scan.
					for( int i = 0;i < i_max;i++ ){
						string	str2 = "START_DATE";
						// An entry with no "START_DATE" is skipped. One with a start but no
						// "END_DATE" is skipped too.
						if( !MenuCommon.IsJsonDataContainsKey( json[str0][str1][i], str2 ) ){
							continue;
						}
						string	start = (string)json[str0][str1][i][str2];
						// DateTime.Parse uses the current culture and throws on a string it cannot
						// read. The start and end fields keep the last values parsed, so after the
						// loop they can belong to an entry that was skipped.
						m_GpsStartTime  = DateTime.Parse( start );
						// The window includes both ends. With now equal to the start time or to
						// the end time, neither test skips, so the entry is accepted.
						if( now			< m_GpsStartTime ){
							continue;
						}
						string	str3 = "END_DATE";
						if( !MenuCommon.IsJsonDataContainsKey( json[str0][str1][i], str3 ) ){
							continue;
						}
						string	end = (string)json[str0][str1][i][str3];
						m_GpsEndTime  = DateTime.Parse( end );
						if( m_GpsEndTime < now ){
							continue;
						}
						// "TEXTURE_ID" and "BANNER" are optional. When absent, the texture ID
						// stays -1 and the banner stays false even though GPS is enabled.
						m_GpsEnable = true;
						string	str4 = "TEXTURE_ID";
						if( MenuCommon.IsJsonDataContainsKey( json[str0][str1][i], str4 ) ){
							m_GpsTextureID = (int)json[str0][str1][i][str4];
						}
						string	str5 = "BANNER";
						if( MenuCommon.IsJsonDataContainsKey( json[str0][str1][i], str5 ) ){
							m_GpsBanner = (bool)json[str0][str1][i][str5];
						}
						break;
					}
					// The summary is logged only when the "Gps" → "Button" structure exists.
					// Without it the reset values stand and nothing is logged.
					Debug.Log( "タイトルGPS日付 : 開始[" + m_GpsStartTime + "] 終了[" + m_GpsEndTime + "] 本日[" + now + "] 有効[" + m_GpsEnable + "] テクスチャ[" + m_GpsTextureID + "] バナー[" + m_GpsBanner + "]" );
				}
				complete = true;
			}
			break;
		// The off and on button images for the title GPS button arrive as two separate downloads,
		// each kept in its own field.
		case eKind.RECEIVE_TITLE_GPS_BUTTON_OFF_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				m_TextureTitleGpsButtonOff = null;
				m_TextureTitleGpsButtonOff = texture;
				complete = true;
			}
			break;
		case eKind.RECEIVE_TITLE_GPS_BUTTON_ON_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				m_TextureTitleGpsButtonOn = null;
				m_TextureTitleGpsButtonOn = texture;
				complete = true;
			}
			break;
		// The gacha event image is held on this manager rather than in the game-setting data.
		case eKind.RECEIVE_GACHA_EVENT_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				m_TextureGachaEvent = null;
				m_TextureGachaEvent = texture;
				complete = true;
			}
			break;
		case eKind.RECEIVE_GACHA_PICKUP_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				// m_Param0 picks the slot in m_TextureGachaPickupData that receives the image. It
				// must be a valid index for that collection, and one download fills one slot.
				m_TextureGachaPickupData[m_Param0] = texture;
				complete = true;
			}
			break;
		// The trivia photo download replaces the single trivia photo texture.
		case eKind.RECEIVE_TRIVIA_PHOTO_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				m_TextureTriviaPhoto = null;
				m_TextureTriviaPhoto = texture;
				complete = true;
			}
			break;
		// Each "Ranking" entry's "is_enable" is copied into m_EnableRanking at the same index. The
		// reply's order has to match the slot order of m_EnableRanking, and the reply must not
		// hold more entries than the array has slots.
		case eKind.RECEIVE_ENABLE_RANKING:
			{
				string	str = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
				Debug.Log( str );
				if( m_GameSettingData == null ){
					m_GameSettingData = new GameSettingParam();
				}
				JsonData	json = JsonMapper.ToObject( str );
				int			i_max = json["Ranking"].Count;
				for( int i = 0;i < i_max;i++ ){
					bool 	enable = (bool)json["Ranking"][i]["is_enable"];
					m_GameSettingData.m_EnableRanking[i] = enable;
				}
				// The event-ranking flag is taken from the slot at eRanking.EVENT, so it reflects
				// whatever the reply put at that position. The log that follows reads slots 0 to
				// 6.
				m_GameSettingData.m_EnableEventRanking = m_GameSettingData.m_EnableRanking[(int)eRanking.EVENT];
				Debug.Log( "Enable ranking[" + m_GameSettingData.m_EnableRanking[0] + ", " + m_GameSettingData.m_EnableRanking[1] + ", " + m_GameSettingData.m_EnableRanking[2] + ", " + m_GameSettingData.m_EnableRanking[3] + ", " + m_GameSettingData.m_EnableRanking[4] + ", " + m_GameSettingData.m_EnableRanking[5] + ", " + m_GameSettingData.m_EnableRanking[6] + "] event[" + m_GameSettingData.m_EnableEventRanking + "]" );
				complete = true;
			}
			break;
		// The gacha banner layout is rebuilt from scratch whenever "Gacha" → "Banners" is present:
		// m_GachaBannerDataNum and a new m_GachaBannerData array replace the earlier ones.
		case eKind.RECEIVE_GACHA_LAYOUT_PARAM:
			{
				string	str = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
				Debug.Log( str );
				if( m_GameSettingData == null ){
					m_GameSettingData = new GameSettingParam();
				}
				JsonData	json = JsonMapper.ToObject( str );
				string	str0 = "Gacha";
				string	str1 = "Banner";
				// The key looked up is "Banners", since the second assignment replaces the first.
				str1 = "Banners";
				if( MenuCommon.IsJsonDataContainsKey( json, str0 ) &&
					MenuCommon.IsJsonDataContainsKey( json[str0], str1 ) ){
					int	i_max = json[str0][str1].Count;
					m_GameSettingData.m_GachaBannerDataNum = i_max;
					m_GameSettingData.m_GachaBannerData = new GachaBannerParam[i_max];
					// A GachaBannerParam is stored for every entry, even a disabled one, so the
					// array length always equals the number of entries and disabled slots keep
					// their default state.
					for( int i = 0;i < i_max;i++ ){
						GachaBannerParam	param = new GachaBannerParam();
						m_GameSettingData.m_GachaBannerData[i] = param;
						bool 	enable = (bool)json[str0][str1][i]["ENABLE"];
						if( !enable ){
							continue;
						}
						// The number of pictures used is the shortest of the five lists. For
						// example, PICTURE_ID 3, ITEM_ID 2, ITEM_KIND 3, PRE_EXPLAIN 3 and
						// POST_EXPLAIN 3 give num 2, so only the first two of each list are read.
						int	max0 = json[str0][str1][i]["PICTURE_ID"].Count;
						int	max1 = json[str0][str1][i]["ITEM_ID"].Count;
						int	max2 = json[str0][str1][i]["ITEM_KIND"].Count;
						int	max3 = json[str0][str1][i]["PRE_EXPLAIN"].Count;
						int	max4 = json[str0][str1][i]["POST_EXPLAIN"].Count;
						int	num = max0;
						if( num > max1 ){
							num = max1;
						}
						if( num > max2 ){
							num = max2;
						}
						if( num > max3 ){
							num = max3;
						}
						if( num > max4 ){
							num = max4;
						}
						// If any of the five lists is empty, num is 0 and the banner stays with
						// m_EnableFlag unset, even though its "ENABLE" was true.
						if( num < 1 ){
							continue;
						}
						param.m_EnableFlag = true;
						param.m_PictureCount = num;
						param.m_PictureID = new int[num];
						param.m_ItemID = new int[num];
						param.m_ItemKind = new eItemKind[num];
						param.m_PreExplain = new string[num];
						param.m_PostExplain = new string[num];
						for( int j = 0;j < num;j++ ){
							int		item_id   = (int)   json[str0][str1][i]["ITEM_ID"][j];
							string	item_kind = (string)json[str0][str1][i]["ITEM_KIND"][j];
							param.m_PictureID[j]   = (int)   json[str0][str1][i]["PICTURE_ID"][j];
							param.m_ItemID[j]      = item_id;
							// GetItemKind maps the item-kind string, together with the item ID, to
							// an eItemKind for each picture.
							param.m_ItemKind[j]    = GetItemKind( item_kind, item_id );
							param.m_PreExplain[j]  = (string)json[str0][str1][i]["PRE_EXPLAIN"][j];
							param.m_PostExplain[j] = (string)json[str0][str1][i]["POST_EXPLAIN"][j];
						}
						// The position is read only for banners that got past both skips, so
						// disabled or empty banners need no "POS_X" or "POS_Y".
						int	pos_x = (int)json[str0][str1][i]["POS_X"];
						int	pos_y = (int)json[str0][str1][i]["POS_Y"];
						param.m_Position = new Vector2( pos_x, pos_y );
					}
				}
				complete = true;
			}
			break;
		// The regulation text is kept as the raw download and logged.
		case eKind.RECEIVE_REGULATION_PARAM:
			{
				m_RegulationText = MonoSingleton<NetworkUtility>.instance.GetReadFileText();
				Debug.Log( m_RegulationText );
				complete = true;
			}
			break;
		// The regulation screen uses five separately downloaded images: main button off and on,
		// sub button off and on, and a title. Each case here replaces exactly one field.
		case eKind.RECEIVE_REGULATION_BUTTON_OFF_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				m_TextureRegulationButtonOff = null;
				m_TextureRegulationButtonOff = texture;
				complete = true;
			}
			break;
		case eKind.RECEIVE_REGULATION_BUTTON_ON_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				m_TextureRegulationButtonOn = null;
				m_TextureRegulationButtonOn = texture;
				complete = true;
			}
			break;
		case eKind.RECEIVE_REGULATION_SUB_BUTTON_OFF_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				m_TextureRegulationSubButtonOff = null;
				m_TextureRegulationSubButtonOff = texture;
				complete = true;
			}
			break;
		case eKind.RECEIVE_REGULATION_SUB_BUTTON_ON_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				m_TextureRegulationSubButtonOn = null;
				m_TextureRegulationSubButtonOn = texture;
				complete = true;
			}
			break;
		case eKind.RECEIVE_REGULATION_TITLE_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				m_TextureRegulationTitle = null;
				m_TextureRegulationTitle = texture;
				complete = true;
			}
			break;
		// The raid title image download replaces the single raid title texture.
		case eKind.RECEIVE_RAID_TITLE_TEXTURE:
			{
				Texture	texture = MonoSingleton<NetworkUtility>.instance.GetReadFileTexture();
				m_TextureRaidTitle = null;
				m_TextureRaidTitle = texture;
				complete = true;
			}
			break;
		// The raw reply string goes to UserData.SetNetBody, which does the parsing. The tag
		// variant below hands its reply to SetNetTagBody instead.
		case eKind.RECEIVE_USER_DATA:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			MonoSingleton<UserData>.instance.SetNetBody( MonoSingleton<NetworkUtility>.instance.GetData() );
			complete = true;
			break;
		case eKind.RECEIVE_USER_TAG_DATA:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			MonoSingleton<UserData>.instance.SetNetTagBody( MonoSingleton<NetworkUtility>.instance.GetData() );
			complete = true;
			break;
		// The two wrestler-edit reads only log the reply here and store nothing in this method.
		case eKind.RECEIVE_WRESTLER_EDIT:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			complete = true;
			break;
		case eKind.RECEIVE_WRESTLER_EDIT_PARAM:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			complete = true;
			break;
		// The mail list is parsed by AnalyzeMail, which works on the current reply, and this kind
		// clears its init flag.
		case eKind.RECEIVE_MAIL:
			AnalyzeMail();
			complete = true;
			break;
		// From here on, many receive kinds hand the reply to an Analyze method or a singleton and
		// leave complete false. Their enable flag is still set at the end, but their init flag is
		// not cleared.
		case eKind.RECEIVE_CHAMPION:
			AnalyzeChampion();
			break;
		case eKind.RECEIVE_MISSION:
			AnalyzeMission();
			break;
		case eKind.RECEIVE_RAID:
			AnalyzeRaid();
			break;
		// The wrestler, parts, skill, performance and voice master data are each passed as the raw
		// reply string to the owning singleton's loader.
		case eKind.RECEIVE_WRESTLER:
			MonoSingleton<WrestlerInfo>.instance.SetInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );
			break;
		case eKind.RECEIVE_PARTS:
			MonoSingleton<EditPartsInfo>.instance.SetEditPartsData( MonoSingleton<NetworkUtility>.instance.GetData() );
			break;
		case eKind.RECEIVE_SKILL:
			MonoSingleton<SkillInfo>.instance.SetInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );
			break;
		case eKind.RECEIVE_PERFORMANCE:
			MonoSingleton<PerformanceInfo>.instance.SetInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );
			break;
		case eKind.RECEIVE_VOICE:
			MonoSingleton<VoiceInfo>.instance.SetInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );
			break;
		case eKind.RECEIVE_RANKING:
			AnalyzeRanking();
			break;
		case eKind.RECEIVE_RANKING_EVENT:
			AnalyzeEventRanking();
			break;
		case eKind.RECEIVE_LOGIN_BONUS:
			AnalyzeLoginBonus();
			break;
		case eKind.RECEIVE_GACHA:
			AnalyzeGacha();
			break;
		// The gacha item and gacha bonus replies are parsed by their Analyze methods and both
		// clear the init flag.
		case eKind.RECEIVE_GACHA_ITEM:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			AnalyzeGachaItem();
			complete = true;
			break;
		case eKind.RECEIVE_GACHA_BONUS:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			AnalyzeGachaBonus();
			complete = true;
			break;
		// For this kind nothing is read, yet the request still ends and the kind is marked
		// enabled.
		case eKind.RECEIVE_EXTRA_REWARD:
			break;
		case eKind.RECEIVE_TECHNIC_ADD_ENHANCE_POINTS:
			AnalyzeSkillAddEnhance();
			break;
		case eKind.RECEIVE_TRAINER:
			AnalyzeTrainer();
			break;
		case eKind.RECEIVE_TRAINER_TRAINING:
			AnalyzeTrainerTraining();
			break;
		case eKind.RECEIVE_TAG_TEAM:
			AnalyzeTagTeam();
			break;
		case eKind.RECEIVE_SERIES_EVENT_POINT:
			AnalyzeSeriesEventPoint();
			break;
		case eKind.RECEIVE_SERIES_EVENT:
			AnalyzeSeriesEvent();
			break;
		case eKind.RECEIVE_SERIES_EVENT_RAID_BOSS:
			AnalyzeSeriesEventRaidBoss();
			break;
		case eKind.RECEIVE_SERIES_EVENT_SUPER_STAR:
			AnalyzeSeriesEventSuperStar();
			break;
		case eKind.RECEIVE_ELLALIO_STAGE:
			AnalyzeEllaLioStage();
			break;
		// Of the EllaLio stage kinds, only the wrestler, achievement and wrestler-clear replies
		// clear the init flag. The plain stage reply leaves it set.
		case eKind.RECEIVE_ELLALIO_STAGE_WRESTLER:
			AnalyzeEllaLioStageWrestler();
			complete = true;
			break;
		case eKind.RECEIVE_ELLALIO_STAGE_ACHIEVEMENT:
			AnalyzeEllaLioStageAchievement();
			complete = true;
			break;
		case eKind.RECEIVE_ELLALIO_STAGE_WRESTLER_CLEAR:
			AnalyzeEllaLioStageWrestlerClaear();
			complete = true;
			break;
		// The owned-card reply leaves complete false, while the progress-card reply below sets it.
		case eKind.RECEIVE_HAVE_CARD:
			AnalyzeMissionCard();
			break;
		case eKind.RECEIVE_PROGRESS_CARD:
			AnalyzeSelectMissionCard();
			complete = true;
			break;
		// The user's owned skills, performances and voices go to the SetUserInfoData loaders,
		// which are separate from the master-data loaders above.
		case eKind.RECEIVE_HAVE_SKILL:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			MonoSingleton<SkillInfo>.instance.SetUserInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );
			break;
		case eKind.RECEIVE_HAVE_PERFORMANCE:
			MonoSingleton<PerformanceInfo>.instance.SetUserInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );
			break;
		case eKind.RECEIVE_HAVE_VOICE:
			MonoSingleton<VoiceInfo>.instance.SetUserInfoData( MonoSingleton<NetworkUtility>.instance.GetData() );
			break;
		case eKind.RECEIVE_HAVE_ACHIEVEMENT:
			AnalyzeHaveAchievement();
			break;
		case eKind.RECEIVE_HAVE_TRIVIA:
			AnalyzeHaveTrivia();
			break;
		case eKind.RECEIVE_SHOP_ITEM_SKILL:
			AnalyzeShopItemSkill();
			break;
		case eKind.RECEIVE_SHOP_ITEM_PERFORMANCE:
			AnalyzeShopItemPerformance();
			break;
		case eKind.RECEIVE_SHOP_ITEM_VOICE:
			AnalyzeShopItemVoice();
			break;
		case eKind.RECEIVE_SHOP_ITEM_CONSUME_ITEM:
			AnalyzeShopItemConsumeItem();
			break;
		case eKind.RECEIVE_SHOP_ITEM_PARTS:
			AnalyzeShopItemParts();
			break;
		case eKind.RECEIVE_SHOP_ITEM_MONEY:
			AnalyzeShopItemMoney();
			break;
		case eKind.RECEIVE_SET_ITEM:
			AnalyzeSetItem();
			break;
		// The combined shop kinds reuse the single-category parsers on one reply. They also set
		// the enable flag of each category they filled, so those categories count as loaded
		// without a request of their own.
		case eKind.RECEIVE_SHOP_ITEM_ITEM:
			AnalyzeShopItemConsumeItem();
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_CONSUME_ITEM] = true;
			break;
		case eKind.RECEIVE_SHOP_ITEM_BODY_MAKE:
			AnalyzeShopItemParts();
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_PARTS] = true;
			break;
		// The skill-edit shop reply fills the skill, performance and voice lists at once. All
		// three parsers read the same reply.
		case eKind.RECEIVE_SHOP_ITEM_SKILL_EDIT:
			AnalyzeShopItemSkill();
			AnalyzeShopItemPerformance();
			AnalyzeShopItemVoice();
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_SKILL] = true;
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_PERFORMANCE] = true;
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_VOICE] = true;
			break;
		// The equip shop reply feeds four parsers and marks four categories as loaded. A reply
		// missing a category depends on how each Analyze method copes with it.
		case eKind.RECEIVE_SHOP_ITEM_EQUIP:
			AnalyzeShopItemSkill();
			AnalyzeShopItemPerformance();
			AnalyzeShopItemVoice();
			AnalyzeShopItemConsumeItem();
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_SKILL] = true;
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_PERFORMANCE] = true;
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_VOICE] = true;
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_CONSUME_ITEM] = true;
			break;
		case eKind.RECEIVE_SHOP_ITEM_PROFILE:
			AnalyzeShopItemParts();
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_PARTS] = true;
			break;
		case eKind.RECEIVE_SHOP_ITEM_PURCHASE:
			AnalyzeShopItemMoney();
			m_EnableFlag[(int)eKind.RECEIVE_SHOP_ITEM_MONEY] = true;
			break;
		// These update calls need no data back. The reply is only logged, and the request counts
		// as complete once it succeeds.
		case eKind.TRANSMIT_UPDATE_USER_DATA:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			complete = true;
			break;
		case eKind.TRANSMIT_UPDATE_USER_TAG_DATA:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			complete = true;
			break;
		case eKind.TRANSMIT_UPDATE_WRESTLER_EDIT:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			complete = true;
			break;
		case eKind.TRANSMIT_UPDATE_WRESTLER_EDIT_PARAM:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			complete = true;
			break;
		case eKind.TRANSMIT_UPDATE_USER_MAIN:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			complete = true;
			break;
		case eKind.TRANSMIT_UPDATE_USER_TAG_MAIN:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			complete = true;
			break;
		case eKind.TRANSMIT_SET_USER_BURST_TYPE:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			complete = true;
			break;
		case eKind.TRANSMIT_READ_MAIL:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			// m_CommunicationParam[0] is the mail identifier passed when the request was made. It
			// is applied locally through ReadMail only after the server confirms.
			ReadMail( m_CommunicationParam[0] );
			complete = true;
			break;
		// Receiving mail items returns an array in which each element holds one reward category.
		// The else-if chain means that only the first matching key in an element's checking order
		// is applied.
		case eKind.TRANSMIT_GET_MAIL_ITEM:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			ReceiveMail( m_CommunicationParam[0] );
			JsonData	json2 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			for( int i = 0,max = json2.Count;i < max;i++ ){
				if( MenuCommon.IsJsonDataContainsKey( json2[i], "UserNumberItem" ) ){
					// For "UserNumberItem", id 2 sets GameMoney and id 1 sets SpecialMoney. The
					// value replaces the stored amount rather than adding to it, and any other id
					// is ignored.
					int	key = (int)json2[i]["UserNumberItem"]["id"];
					int	val = (int)json2[i]["UserNumberItem"]["value"];
					if( key == 2 ){
						MonoSingleton<UserData>.instance.GameMoney = val;
					}else if( key == 1 ){
						MonoSingleton<UserData>.instance.SpecialMoney = val;
					}
				}else if( MenuCommon.IsJsonDataContainsKey( json2[i], "UserConsumeItem" ) ){
					int	key = (int)json2[i]["UserConsumeItem"]["consume_item_id"];
					int	val = (int)json2[i]["UserConsumeItem"]["value"];
					MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( key, val );
				}else if( MenuCommon.IsJsonDataContainsKey( json2[i], "UserTechnic" ) ){
					int	id = (int)json2[i]["UserTechnic"]["technic_id"];
					SkillInfoData	skill = MonoSingleton<SkillInfo>.instance.GetData( id );
					if( MenuCommon.IsJsonDataContainsKey( json2[i]["UserTechnic"], "is_new" ) ){
						skill.NewFlag = (bool)json2[i]["UserTechnic"]["is_new"];
					}
					if( MenuCommon.IsJsonDataContainsKey( json2[i]["UserTechnic"], "plus_attack_number" ) ){
						skill.BaseAddCount = (int)json2[i]["UserTechnic"]["plus_attack_number"];
					}
					if( MenuCommon.IsJsonDataContainsKey( json2[i]["UserTechnic"], "item_attack_number" ) ){
						skill.AddCount = (int)json2[i]["UserTechnic"]["item_attack_number"];
					}
					if( MenuCommon.IsJsonDataContainsKey( json2[i]["UserTechnic"], "enhance_level" ) ){
						skill.Discipline = (int)json2[i]["UserTechnic"]["enhance_level"];
					}
					if( MenuCommon.IsJsonDataContainsKey( json2[i]["UserTechnic"], "enhance_exp" ) ){
						skill.DisciplinePoint = (int)json2[i]["UserTechnic"]["enhance_exp"];
					}
					skill.HaveFlag = true;
				}else if( MenuCommon.IsJsonDataContainsKey( json2[i], "UserPerformance" ) ){
					int	id = (int)json2[i]["UserPerformance"]["performance_id"];
					PerformanceInfoData	performance = MonoSingleton<PerformanceInfo>.instance.GetData( id );
					if( performance != null ){
						performance.m_HaveFlag = true;
						performance.m_NewFlag = true;
					}
				}else if( MenuCommon.IsJsonDataContainsKey( json2[i], "UserVoice" ) ){
					// Voices are stored per character, so the voice ID is first turned into a
					// character ID with GetVoiceCharacterID, and that character's entry is
					// flagged.
					int	id = (int)json2[i]["UserVoice"]["voice_id"];
					int	cid = MenuCommon.GetVoiceCharacterID( id );
					VoiceInfoData	voice = MonoSingleton<VoiceInfo>.instance.GetData( cid );
					if( voice != null ){
						voice.m_HaveFlag = true;
						voice.m_NewFlag = true;
					}
				}else if( MenuCommon.IsJsonDataContainsKey( json2[i], "UserEditItem" ) ){
					int	id = (int)json2[i]["UserEditItem"]["edit_item_id"];
					EditPartsData p = MonoSingleton<EditPartsInfo>.instance.GetData( id );
					p.HaveFlag = true;
					p.NewFlag = true;
				}
			}
			complete = true;
			break;
		// The server confirms the deletion, and then the mail is removed locally by the ID given
		// at request time.
		case eKind.TRANSMIT_DELETE_MAIL:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			DeleteMail( m_CommunicationParam[0] );
			complete = true;
			break;
		// After the server acknowledges that a new item was viewed, the local "new" marker for the
		// ID in m_CommunicationParam[0] is cleared. The skill, performance and parts lookups are
		// used without a null check.
		case eKind.TRANSMIT_SELECT_NEW_SKILL:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			int	new_skill_id = m_CommunicationParam[0];
			SkillInfoData	skill_info = MonoSingleton<SkillInfo>.instance.GetData( new_skill_id );
			skill_info.NewFlag = false;
			complete = true;
			break;
		case eKind.TRANSMIT_SELECT_NEW_PERFORMANCE:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			int	performance_id = m_CommunicationParam[0];
			PerformanceInfoData	performance_info = MonoSingleton<PerformanceInfo>.instance.GetData( performance_id );
			performance_info.m_NewFlag = false;
			complete = true;
			break;
		// The voice ID is converted to its character ID before lookup, matching how VoiceInfo is
		// keyed elsewhere in this method.
		case eKind.TRANSMIT_SELECT_NEW_VOICE:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			int	voice_id = m_CommunicationParam[0];
			int	character_id = MenuCommon.GetVoiceCharacterID( voice_id );
			VoiceInfoData	voice_info = MonoSingleton<VoiceInfo>.instance.GetData( character_id );
			voice_info.m_NewFlag = false;
			complete = true;
			break;
		case eKind.TRANSMIT_SELECT_NEW_PARTS:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			int	parts_id = m_CommunicationParam[0];
			EditPartsData	parts_info = MonoSingleton<EditPartsInfo>.instance.GetData( parts_id );
			parts_info.NewFlag = false;
			complete = true;
			break;
		case eKind.TRANSMIT_SELECT_NEW_TRIVIA:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			int	trivia_id = m_CommunicationParam[0];
			// Trivia entries are found through GetTriviaDataForUserID and are null-checked, so an
			// unknown ID still completes without changes.
			TriviaParam	trivia_info = GetTriviaDataForUserID( trivia_id );
			if( trivia_info != null ){
				trivia_info.m_NewFlag = false;
			}
			complete = true;
			break;
		// A single purchase reply carries the user's new balance under "User" and at most one
		// purchased item at the top level.
		case eKind.TRANSMIT_BUY_SHOP_ITEM:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json3 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			JsonData	json30 = json3["User"];
			// Only one currency is updated. "game_money" is checked first, and "special_money" is
			// read only when game money is absent.
			if( MenuCommon.IsJsonDataContainsKey( json30, "game_money" ) ){
				MonoSingleton<UserData>.instance.GameMoney = (int)json30["game_money"];
				Debug.Log( "Buy change money[" + MonoSingleton<UserData>.instance.GameMoney + "]" );
			}else if( MenuCommon.IsJsonDataContainsKey( json30, "special_money" ) ){
				MonoSingleton<UserData>.instance.SpecialMoney = (int)json30["special_money"];
				Debug.Log( "Buy change gold[" + MonoSingleton<UserData>.instance.SpecialMoney + "]" );
			}
			// The item categories are tried in a fixed order, and the first key found is the only
			// one applied. Technic and edit-item lookups are not null-checked, whereas performance
			// and voice lookups are.
			if( MenuCommon.IsJsonDataContainsKey( json3, "UserTechnic" ) ){
				int	id = (int)json3["UserTechnic"]["technic_id"];
				SkillInfoData	skill = MonoSingleton<SkillInfo>.instance.GetData( id );
				skill.HaveFlag = true;
				skill.NewFlag = true;
				Debug.Log( "Get skill id[" + id + "] have[" + skill.HaveFlag + "] new[" + skill.NewFlag + "]" );
			}else if( MenuCommon.IsJsonDataContainsKey( json3, "UserPerformance" ) ){
				int	id = (int)json3["UserPerformance"]["performance_id"];
				PerformanceInfoData	p = MonoSingleton<PerformanceInfo>.instance.GetData( id );
				if( p != null ){
					p.m_HaveFlag = true;
					p.m_NewFlag = true;
					Debug.Log( "Get performance id[" + id + "] have[" + p.m_HaveFlag + "] new[" + p.m_NewFlag + "]" );
				}
			}else if( MenuCommon.IsJsonDataContainsKey( json3, "UserVoice" ) ){
				int	id = (int)json3["UserVoice"]["voice_id"];
				int	cid = MenuCommon.GetVoiceCharacterID( id );
				VoiceInfoData	v = MonoSingleton<VoiceInfo>.instance.GetData( cid );
				if( v != null ){
					v.m_HaveFlag = true;
					v.m_NewFlag = true;
					Debug.Log( "Get voice id[" + id + "] voice chara[" + cid + "] have[" + v.m_HaveFlag + "] new[" + v.m_NewFlag + "]" );
				}
			}else if( MenuCommon.IsJsonDataContainsKey( json3, "UserConsumeItem" ) ){
				int	id = (int)json3["UserConsumeItem"]["consume_item_id"];
				int	num = (int)json3["UserConsumeItem"]["value"];
				MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( id, num );
				Debug.Log( "Add consume item id[" + id + "] num[" + num + "]" );
			}else if( MenuCommon.IsJsonDataContainsKey( json3, "UserEditItem" ) ){
				int	id = (int)json3["UserEditItem"]["edit_item_id"];
				EditPartsData p = MonoSingleton<EditPartsInfo>.instance.GetData( id );
				p.HaveFlag = true;
				p.NewFlag = true;
				Debug.Log( "Get parts id[" + id + "] have[" + p.HaveFlag + "] new[" + p.NewFlag + "]" );
			}else if( MenuCommon.IsJsonDataContainsKey( json3, "UserNumberItem" ) ){
				int	key = (int)json3["UserNumberItem"]["id"];
				int	val = (int)json3["UserNumberItem"]["value"];
				if( key == 2 ){
					MonoSingleton<UserData>.instance.GameMoney = val;
				}else if( key == 1 ){
					MonoSingleton<UserData>.instance.SpecialMoney = val;
				}
				Debug.Log( "Get money kind[" + key + "] price[" + val + "]" );
			}
			complete = true;
			break;
		// The sell reply puts the money keys at the top level rather than under "User", and again
		// only one currency is updated.
		case eKind.TRANSMIT_SELL_SHOP_ITEM:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json4 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			if( MenuCommon.IsJsonDataContainsKey( json4, "game_money" ) ){
				MonoSingleton<UserData>.instance.GameMoney = (int)json4["game_money"];
				Debug.Log( "Sell change money[" + MonoSingleton<UserData>.instance.GameMoney + "]" );
			}else if( MenuCommon.IsJsonDataContainsKey( json4, "special_money" ) ){
				MonoSingleton<UserData>.instance.SpecialMoney = (int)json4["special_money"];
				Debug.Log( "Sell change gold[" + MonoSingleton<UserData>.instance.SpecialMoney + "]" );
			}
			complete = true;
			break;
		// A set purchase returns an array of granted items, walked element by element with the
		// same category order as the mail rewards.
		case eKind.TRANSMIT_BUY_SET_ITEM:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json5 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			for( int i = 0,max = json5.Count;i < max;i++ ){
				if( MenuCommon.IsJsonDataContainsKey( json5[i], "UserTechnic" ) ){
					int	id = (int)json5[i]["UserTechnic"]["technic_id"];
					SkillInfoData	skill = MonoSingleton<SkillInfo>.instance.GetData( id );
					// Here HaveFlag is set only when the item carries "is_new", so an entry
					// without it changes only the counts.
					if( MenuCommon.IsJsonDataContainsKey( json5[i]["UserTechnic"], "is_new" ) ){
						skill.NewFlag = (bool)json5[i]["UserTechnic"]["is_new"];
						skill.HaveFlag = true;
					}
					// "plus_attack_number" is read unguarded for every technic entry, while
					// "value" is optional and, when present, sets AddCount.
					skill.BaseAddCount = (int)json5[i]["UserTechnic"]["plus_attack_number"];
					if( MenuCommon.IsJsonDataContainsKey( json5[i]["UserTechnic"], "value" ) ){
						skill.AddCount = (int)json5[i]["UserTechnic"]["value"];
					}
					Debug.Log( "Get skill : item[" + i + "/" + max + "] id[" + id + "] have[" + skill.HaveFlag + "] new[" + skill.NewFlag + "] add base[" + skill.BaseAddCount + "] add item[" + skill.AddCount + "]" );
				}else if( MenuCommon.IsJsonDataContainsKey( json5[i], "UserPerformance" ) ){
					int	id = (int)json5[i]["UserPerformance"]["performance_id"];
					PerformanceInfoData	p = MonoSingleton<PerformanceInfo>.instance.GetData( id );
					if( p != null ){
						if( MenuCommon.IsJsonDataContainsKey( json5[i]["UserPerformance"], "is_new" ) ){
							p.m_NewFlag = (bool)json5[i]["UserPerformance"]["is_new"];
							p.m_HaveFlag = true;
						}
						Debug.Log( "Get performance : item[" + i + "/" + max + "] id[" + id + "] have[" + p.m_HaveFlag + "] new[" + p.m_NewFlag + "]" );
					}
				}else if( MenuCommon.IsJsonDataContainsKey( json5[i], "UserVoice" ) ){
					int	id = (int)json5[i]["UserVoice"]["voice_id"];
					int	cid = MenuCommon.GetVoiceCharacterID( id );
					VoiceInfoData	v = MonoSingleton<VoiceInfo>.instance.GetData( cid );
					if( v != null ){
						if( MenuCommon.IsJsonDataContainsKey( json5[i]["UserVoice"], "is_new" ) ){
							v.m_NewFlag = (bool)json5[i]["UserVoice"]["is_new"];
							v.m_HaveFlag = true;
						}
						Debug.Log( "Get voice : item[" + i + "/" + max + "] id[" + id + "] voice chara[" + cid + "] have[" + v.m_HaveFlag + "] new[" + v.m_NewFlag + "]" );
					}
				}else if( MenuCommon.IsJsonDataContainsKey( json5[i], "UserConsumeItem" ) ){
					int	id = (int)json5[i]["UserConsumeItem"]["consume_item_id"];
					int	num = (int)json5[i]["UserConsumeItem"]["value"];
					MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( id, num );
					Debug.Log( "Add consume item : item[" + i + "/" + max + "] id[" + id + "] num[" + num + "]" );
				}else if( MenuCommon.IsJsonDataContainsKey( json5[i], "UserEditItem" ) ){
					int	id = (int)json5[i]["UserEditItem"]["edit_item_id"];
					EditPartsData p = MonoSingleton<EditPartsInfo>.instance.GetData( id );
					// For parts the same rule applies: ownership is set only alongside "is_new".
					if( MenuCommon.IsJsonDataContainsKey( json5[i]["UserEditItem"], "is_new" ) ){
						p.NewFlag = (bool)json5[i]["UserEditItem"]["is_new"];
						p.HaveFlag = true;
					}
					Debug.Log( "Get parts : item[" + i + "/" + max + "] id[" + id + "] have[" + p.HaveFlag + "] new[" + p.NewFlag + "]" );
				}else if( MenuCommon.IsJsonDataContainsKey( json5[i], "UserNumberItem" ) ){
					int	key = (int)json5[i]["UserNumberItem"]["id"];
					int	val = (int)json5[i]["UserNumberItem"]["value"];
					if( key == 2 ){
						MonoSingleton<UserData>.instance.GameMoney = val;
					}else if( key == 1 ){
						MonoSingleton<UserData>.instance.SpecialMoney = val;
					}
					Debug.Log( "Get money : item[" + i + "/" + max + "] kind[" + key + "] price[" + val + "]" );
				}
			}
			complete = true;
			break;
		// Using an item returns the whole "User" object. It is serialised back to JSON and passed
		// to SetNetBody, and the item's remaining count replaces the stored count.
		case eKind.TRANSMIT_USE_CONSUME_ITEM:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json6 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			string	user_str0 = json6["User"].ToJson();
			MonoSingleton<UserData>.instance.SetNetBody( user_str0 );
			int	id0 = (int)json6["UserConsumeItem"]["consume_item_id"];
			int	num0 = (int)json6["UserConsumeItem"]["value"];
			MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( id0, num0 );
			complete = true;
			break;
		// A count-up item returns the remaining count and, under "UserTechnic", each affected
		// skill's new item count, which replaces AddCount.
		case eKind.TRANSMIT_USE_CONSUME_ITEM_COUNT_UP:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json7 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			int	id1 = (int)json7["UserConsumeItem"]["consume_item_id"];
			int	num1 = (int)json7["UserConsumeItem"]["value"];
			MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( id1, num1 );
			for( int i = 0,i_max = json7["UserTechnic"].Count;i < i_max;i++ ){
				int	skill_id = (int)json7["UserTechnic"][i]["technic_id"];
				int	add_count = (int)json7["UserTechnic"][i]["value"];
				SkillInfoData	skill = MonoSingleton<SkillInfo>.instance.GetData( skill_id );
				skill.AddCount = add_count;
				Debug.Log( "Use consume item add skill count index[" + i + "/" + i_max + "] id[" + skill_id + "] add count[" + add_count + "]" );
			}
			complete = true;
			break;
		// Each "UserTechnic" entry gives the new level and experience, but the skill ID comes from
		// m_StringParam0, set at request time, through int.Parse. Every entry therefore updates
		// the same skill, and a non-numeric string makes int.Parse throw.
		case eKind.TRANSMIT_USE_CONSUME_ITEM_DISCIPLINE:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json8 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			int	id2 = (int)json8["UserConsumeItem"]["consume_item_id"];
			int	num2 = (int)json8["UserConsumeItem"]["value"];
			MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( id2, num2 );
			for( int i = 0,i_max = json8["UserTechnic"].Count;i < i_max;i++ ){
				int	skill_id = int.Parse( m_StringParam0 );
				int	discipline = (int)json8["UserTechnic"][i]["enhance_level"];
				int	discipline_point = (int)json8["UserTechnic"][i]["enhance_exp"];
				SkillInfoData	skill = MonoSingleton<SkillInfo>.instance.GetData( skill_id );
				skill.Discipline = discipline;
				skill.DisciplinePoint = discipline_point;
				Debug.Log( "Use consume item add skill discipline index[" + i + "/" + i_max + "] id[" + skill_id + "] discipline[" + discipline + "] point[" + discipline_point + "]" );
			}
			complete = true;
			break;
		// A tag consume item sets the tag style directly from "UserTag" → "style" and updates the
		// item count.
		case eKind.TRANSMIT_USE_TAG_CONSUME_ITEM:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json9 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			MonoSingleton<UserData>.instance.TagStyle = (int)json9["UserTag"]["style"];
			int	consume_item_id9 = (int)json9["UserConsumeItem"]["consume_item_id"];
			int	value9 = (int)json9["UserConsumeItem"]["value"];
			MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( consume_item_id9, value9 );
			complete = true;
			break;
		// The bonus-select variant passes the whole "UserTag" object, re-serialised, to
		// SetNetTagBody instead of setting a single field.
		case eKind.TRANSMIT_USE_TAG_CONSUME_ITEM_BONUS_SELECT:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json10 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			string	user_str10 = json10["UserTag"].ToJson();
			MonoSingleton<UserData>.instance.SetNetTagBody( user_str10 );
			int	consume_item_id10 = (int)json10["UserConsumeItem"]["consume_item_id"];
			int	value10 = (int)json10["UserConsumeItem"]["value"];
			MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( consume_item_id10, value10 );
			complete = true;
			break;
		// Adding a consume item only updates the held count from the reply.
		case eKind.TRANSMIT_ADD_CONSUME_ITEM:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json11 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			int	id3 = (int)json11["UserConsumeItem"]["consume_item_id"];
			int	num3 = (int)json11["UserConsumeItem"]["value"];
			MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( id3, num3 );
			complete = true;
			break;
		// After a billing purchase, the special-money balance is replaced with the server's
		// figure.
		case eKind.TRANSMIT_PURCHASE_BILLING:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json12 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			int	money12 = (int)json12["special_money"];
			MonoSingleton<UserData>.instance.SpecialMoney = money12;
			complete = true;
			break;
		case eKind.TRANSMIT_GET_ACHIEVEMENT:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			// The achievement ID from m_CommunicationParam[0] is marked as claimed.
			// GetHaveAchievementData's result is used without a null check.
			int	achievement_id = m_CommunicationParam[0];
			HaveAchievementParam	ach = GetHaveAchievementData( achievement_id );
			ach.m_Get = true;
			JsonData	json13 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			// Unlike the mail reward reply, this one groups rewards into one array per category,
			// and every category present is processed, not just the first.
			if( MenuCommon.IsJsonDataContainsKey( json13, "UserNumberItem" ) ){
				for( int i = 0,max = json13["UserNumberItem"].Count;i < max;i++ ){
					int	key = (int)json13["UserNumberItem"][i]["id"];
					if( key == 2 ){
						MonoSingleton<UserData>.instance.GameMoney = (int)json13["UserNumberItem"][i]["value"];
					}else if( key == 1 ){
						MonoSingleton<UserData>.instance.SpecialMoney = (int)json13["UserNumberItem"][i]["value"];
					}
				}
			}
			if( MenuCommon.IsJsonDataContainsKey( json13, "UserConsumeItem" ) ){
				for( int i = 0,max = json13["UserConsumeItem"].Count;i < max;i++ ){
					int	consume_id = (int)json13["UserConsumeItem"][i]["consume_item_id"];
					int	consume_num = (int)json13["UserConsumeItem"][i]["value"];
					MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( consume_id, consume_num );
				}
			}
			if( MenuCommon.IsJsonDataContainsKey( json13, "UserTechnic" ) ){
				for( int i = 0,max = json13["UserTechnic"].Count;i < max;i++ ){
					int	technic_id = (int)json13["UserTechnic"][i]["technic_id"];
					SkillInfoData	s = MonoSingleton<SkillInfo>.instance.GetData( technic_id );
					s.HaveFlag = true;
					s.NewFlag = true;
				}
			}
			if( MenuCommon.IsJsonDataContainsKey( json13, "UserEditItem" ) ){
				for( int i = 0,max = json13["UserEditItem"].Count;i < max;i++ ){
					int	id4 = (int)json13["UserEditItem"][i]["edit_item_id"];
					EditPartsData p = MonoSingleton<EditPartsInfo>.instance.GetData( id4 );
					p.HaveFlag = true;
					p.NewFlag = true;
				}
			}
			complete = true;
			break;
		// Rehabilitation returns the new action point and the four body-part HP values, all
		// required. "hurt_category" is optional and, if absent, leaves the stored category
		// unchanged.
		case eKind.TRANSMIT_REHABILITATION:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json14 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			MonoSingleton<UserData>.instance.ActionPoint = (int)json14["User"]["action_point"];
			if( MenuCommon.IsJsonDataContainsKey( json14["UserWrestler"], "hurt_category" ) ){
				MonoSingleton<UserData>.instance.HurtCategory = (int)json14["UserWrestler"]["hurt_category"];
			}
			MonoSingleton<UserData>.instance.NeckDamage = (int)json14["UserWrestler"]["neck_hp"];
			MonoSingleton<UserData>.instance.ArmDamage = (int)json14["UserWrestler"]["arm_hp"];
			MonoSingleton<UserData>.instance.WaistDamage = (int)json14["UserWrestler"]["waist_hp"];
			MonoSingleton<UserData>.instance.LegDamage = (int)json14["UserWrestler"]["leg_hp"];
			Debug.Log( "finish rehabili : act[" + MonoSingleton<UserData>.instance.ActionPoint + "] hurt[" + MonoSingleton<UserData>.instance.HurtCategory + "] dam[" + MonoSingleton<UserData>.instance.NeckDamage + ", " + MonoSingleton<UserData>.instance.ArmDamage + ", " + MonoSingleton<UserData>.instance.WaistDamage + ", " + MonoSingleton<UserData>.instance.LegDamage + "]" );
			complete = true;
			break;
		// The partner version reads "UserTagWrestler" and writes the Tag-prefixed UserData fields,
		// leaving the main wrestler's values alone.
		case eKind.TRANSMIT_PARTNER_SELECT_REHABILITATION:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json15 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			MonoSingleton<UserData>.instance.ActionPoint = (int)json15["User"]["action_point"];
			if( MenuCommon.IsJsonDataContainsKey( json15["UserTagWrestler"], "hurt_category" ) ){
				MonoSingleton<UserData>.instance.TagHurtCategory = (int)json15["UserTagWrestler"]["hurt_category"];
			}
			MonoSingleton<UserData>.instance.TagNeckHp = (int)json15["UserTagWrestler"]["neck_hp"];
			MonoSingleton<UserData>.instance.TagArmHp = (int)json15["UserTagWrestler"]["arm_hp"];
			MonoSingleton<UserData>.instance.TagWaistHp = (int)json15["UserTagWrestler"]["waist_hp"];
			MonoSingleton<UserData>.instance.TagLegHp = (int)json15["UserTagWrestler"]["leg_hp"];
			Debug.Log( "finish rehabili : act[" + MonoSingleton<UserData>.instance.ActionPoint + "] hurt[" + MonoSingleton<UserData>.instance.TagHurtCategory + "] dam[" + MonoSingleton<UserData>.instance.TagNeckHp + ", " + MonoSingleton<UserData>.instance.TagArmHp + ", " + MonoSingleton<UserData>.instance.TagWaistHp + ", " + MonoSingleton<UserData>.instance.TagLegHp + "]" );
			complete = true;
			break;
		// Buying action points updates both the current and maximum values. The event variant
		// below does the same with the event fields.
		case eKind.TRANSMIT_BUY_ACTION_POINT:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json16 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			MonoSingleton<UserData>.instance.ActionPoint = (int)json16["User"]["action_point"];
			MonoSingleton<UserData>.instance.MaxActionPoint = (int)json16["User"]["max_action_point"];
			complete = true;
			break;
		case eKind.TRANSMIT_BUY_EVENT_ACTION_POINT:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json17 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			MonoSingleton<UserData>.instance.EventActionPoint = (int)json17["User"]["event_action_point"];
			MonoSingleton<UserData>.instance.MaxEventActionPoint = (int)json17["User"]["max_event_action_point"];
			complete = true;
			break;
		case eKind.TRANSMIT_BUY_STAR:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json18 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			// special_money is a required key here, and the balance is replaced rather than
			// adjusted.
			MonoSingleton<UserData>.instance.SpecialMoney = (int)json18["special_money"];
			// RECEIVE_SERIES_EVENT_SUPER_STAR must already be enabled for the star count to be
			// updated. Otherwise only SpecialMoney changes.
			if( m_EnableFlag[(int)eKind.RECEIVE_SERIES_EVENT_SUPER_STAR] ){
				// シリーズイベント取得したスター情報を更新
				if( m_SeriesEventStarData != null ){
					m_SeriesEventStarData.m_HaveStar = (int)json18["super_star_point"];
				}
			}
			complete = true;
			break;
		// Starting the slot only updates the special-money balance from the reply.
		case eKind.TRANSMIT_START_SLOT:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json20 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			MonoSingleton<UserData>.instance.SpecialMoney = (int)json20["special_money"];
			complete = true;
			break;
		// All eight partner bonus values are required in the reply, and each replaces the matching
		// Tag bonus field in UserData.
		case eKind.TRANSMIT_PARTNER_SELECT_BONUS:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json21 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			MonoSingleton<UserData>.instance.TagBonusStaminaPoint = (int)json21["bonus_stamina_point"];
			MonoSingleton<UserData>.instance.TagBonusTechnicPoint = (int)json21["bonus_technic_point"];
			MonoSingleton<UserData>.instance.TagBonusTwoPlatoons = (int)json21["bonus_two_platoons"];
			MonoSingleton<UserData>.instance.TagBonusGutsPoint = (int)json21["bonus_guts_point"];
			MonoSingleton<UserData>.instance.TagBonusNeckLastingPoint = (int)json21["bonus_neck_lasting_point"];
			MonoSingleton<UserData>.instance.TagBonusArmLastingPoint = (int)json21["bonus_arm_lasting_point"];
			MonoSingleton<UserData>.instance.TagBonusWaistLastingPoint = (int)json21["bonus_waist_lasting_point"];
			MonoSingleton<UserData>.instance.TagBonusLegLastingPoint = (int)json21["bonus_leg_lasting_point"];
			complete = true;
			break;
		// EllaLio achievement rewards use the same per-element category chain as mail rewards,
		// including the rules that technic fields are optional and that HaveFlag is always set.
		case eKind.TRANSMIT_GET_ELLALIO_STAGE_ACHIEVEMENT:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json22 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			for( int i = 0,max = json22.Count;i < max;i++ ){
				if( MenuCommon.IsJsonDataContainsKey( json22[i], "UserNumberItem" ) ){
					int	key = (int)json22[i]["UserNumberItem"]["id"];
					int	val = (int)json22[i]["UserNumberItem"]["value"];
					if( key == 2 ){
						MonoSingleton<UserData>.instance.GameMoney = val;
					}else if( key == 1 ){
						MonoSingleton<UserData>.instance.SpecialMoney = val;
					}
				}else if( MenuCommon.IsJsonDataContainsKey( json22[i], "UserConsumeItem" ) ){
					int	key = (int)json22[i]["UserConsumeItem"]["consume_item_id"];
					int	val = (int)json22[i]["UserConsumeItem"]["value"];
					MonoSingleton<ConsumeItemInfo>.instance.SetConsumeItemHaveNum( key, val );
				}else if( MenuCommon.IsJsonDataContainsKey( json22[i], "UserTechnic" ) ){
					int	id = (int)json22[i]["UserTechnic"]["technic_id"];
					SkillInfoData	skill = MonoSingleton<SkillInfo>.instance.GetData( id );
					if( MenuCommon.IsJsonDataContainsKey( json22[i]["UserTechnic"], "is_new" ) ){
						skill.NewFlag = (bool)json22[i]["UserTechnic"]["is_new"];
					}
					if( MenuCommon.IsJsonDataContainsKey( json22[i]["UserTechnic"], "plus_attack_number" ) ){
						skill.BaseAddCount = (int)json22[i]["UserTechnic"]["plus_attack_number"];
					}
					if( MenuCommon.IsJsonDataContainsKey( json22[i]["UserTechnic"], "item_attack_number" ) ){
						skill.AddCount = (int)json22[i]["UserTechnic"]["item_attack_number"];
					}
					if( MenuCommon.IsJsonDataContainsKey( json22[i]["UserTechnic"], "enhance_level" ) ){
						skill.Discipline = (int)json22[i]["UserTechnic"]["enhance_level"];
					}
					if( MenuCommon.IsJsonDataContainsKey( json22[i]["UserTechnic"], "enhance_exp" ) ){
						skill.DisciplinePoint = (int)json22[i]["UserTechnic"]["enhance_exp"];
					}
					skill.HaveFlag = true;
				}else if( MenuCommon.IsJsonDataContainsKey( json22[i], "UserPerformance" ) ){
					int	id = (int)json22[i]["UserPerformance"]["performance_id"];
					PerformanceInfoData	performance = MonoSingleton<PerformanceInfo>.instance.GetData( id );
					if( performance != null ){
						performance.m_HaveFlag = true;
						performance.m_NewFlag = true;
					}
				}else if( MenuCommon.IsJsonDataContainsKey( json22[i], "UserVoice" ) ){
					int	id = (int)json22[i]["UserVoice"]["voice_id"];
					int	cid = MenuCommon.GetVoiceCharacterID( id );
					VoiceInfoData	voice = MonoSingleton<VoiceInfo>.instance.GetData( cid );
					if( voice != null ){
						voice.m_HaveFlag = true;
						voice.m_NewFlag = true;
					}
				}else if( MenuCommon.IsJsonDataContainsKey( json22[i], "UserEditItem" ) ){
					int	id = (int)json22[i]["UserEditItem"]["edit_item_id"];
					EditPartsData p = MonoSingleton<EditPartsInfo>.instance.GetData( id );
					p.HaveFlag = true;
					p.NewFlag = true;
				}
			}
			complete = true;
			break;
		// Only the first element of "enhance" is read. A new SkillDisciplineParam is made each
		// time, so data from an earlier training is dropped only when this key is present.
		case eKind.TRANSMIT_SKILL_TRAINING:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			JsonData	json23 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			string		json23_str0 = "enhance";
			if( MenuCommon.IsJsonDataContainsKey( json23, json23_str0 ) ){
				m_SkillDisciplineData = new SkillDisciplineParam();
				m_SkillDisciplineData.m_SkillID = (int)json23[json23_str0][0]["technic_id"];
				m_SkillDisciplineData.m_SkillBeforeDiscipline = (int)json23[json23_str0][0]["before"]["enhance_level"];
				// The experience value may come back as a JSON double or an integer. IsDouble
				// chooses the cast because LitJson will not convert between them. For example,
				// 12.5 is stored as 12.5f and 12 as 12.0f.
				if( json23[json23_str0][0]["before"]["enhance_exp"].IsDouble ){
					m_SkillDisciplineData.m_SkillBeforeDisciplinePoint = (float)(double)json23[json23_str0][0]["before"]["enhance_exp"];
				}else{
					m_SkillDisciplineData.m_SkillBeforeDisciplinePoint = (int)json23[json23_str0][0]["before"]["enhance_exp"];
				}
				m_SkillDisciplineData.m_SkillAfterDiscipline = (int)json23[json23_str0][0]["after"]["enhance_level"];
				if( json23[json23_str0][0]["after"]["enhance_exp"].IsDouble ){
					m_SkillDisciplineData.m_SkillAfterDisciplinePoint = (float)(double)json23[json23_str0][0]["after"]["enhance_exp"];
				}else{
					m_SkillDisciplineData.m_SkillAfterDisciplinePoint = (int)json23[json23_str0][0]["after"]["enhance_exp"];
				}
				m_SkillDisciplineData.m_Enable = true;
				// The skill's stored level and experience are set to the "after" values, and the
				// before and after pair stays in m_SkillDisciplineData for the results screen.
				SkillInfoData	skill = MonoSingleton<SkillInfo>.instance.GetData( m_SkillDisciplineData.m_SkillID );
				skill.Discipline = m_SkillDisciplineData.m_SkillAfterDiscipline;
				skill.DisciplinePoint = m_SkillDisciplineData.m_SkillAfterDisciplinePoint;
				Debug.Log( "トレーニング通信リザルト : 有効[" + m_SkillDisciplineData.m_Enable + "] 技[" + m_SkillDisciplineData.m_SkillID + "] 変更前lv[" + m_SkillDisciplineData.m_SkillBeforeDiscipline + "] 経験値[" + m_SkillDisciplineData.m_SkillBeforeDisciplinePoint + "] 変更前lv[" + m_SkillDisciplineData.m_SkillAfterDiscipline + "] 経験値[" + m_SkillDisciplineData.m_SkillAfterDisciplinePoint + "]" );
			}
			complete = true;
			break;
		// Each gacha play builds a fresh GetGachaParam, tagged with the m_GachaID set at request
		// time. m_ItemMax records how many results came back.
		case eKind.TRANSMIT_PLAY_GACHA:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			m_GetGachaData = new GetGachaParam();
			m_GetGachaData.m_GachaID = m_GachaID;
			JsonData	json24 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			int			i_max24 = json24["lot_result"].Count;
			m_GetGachaData.m_ItemMax = i_max24;
			// For each result, the scalar fields of m_GetGachaData serve as a scratch record. They
			// are filled, applied to the owning singleton, and then copied into the per-index
			// arrays at the end of the loop body.
			for( int i = 0;i < i_max24;i++ ){
				m_GetGachaData.m_ItemID = (int)json24["lot_result"][i]["item_id"];
				m_GetGachaData.m_Value = (int)json24["lot_result"][i]["value"];
				string	value = (string)json24["lot_result"][i]["item_type"];
				m_GetGachaData.m_ItemKind = GetItemKind( value, m_GetGachaData.m_ItemID );
				// The add and discipline fields are reset per result, so values from an earlier
				// result never carry into a kind that does not set them.
				m_GetGachaData.m_BaseAddCount = 0;
				m_GetGachaData.m_AddCount = 0;
				m_GetGachaData.m_Discipline = 0;
				// Consume items are added to the held count with AddConsumeItemHaveNum rather than
				// set, and are never reported as new.
				if( m_GetGachaData.m_ItemKind == eItemKind.CONSUME_ITEM ){
					MonoSingleton<ConsumeItemInfo>.instance.AddConsumeItemHaveNum( m_GetGachaData.m_ItemID, m_GetGachaData.m_Value );
					m_GetGachaData.m_New = false;
				}else if( m_GetGachaData.m_ItemKind == eItemKind.TECHNIC ){
					SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData( m_GetGachaData.m_ItemID );
					int add_base_count = (int)json24["lot_result"][i]["plus_attack_number"];
					int add_item_count = (int)json24["lot_result"][i]["item_attack_number"];
					int discipline = 0;
					if( MenuCommon.IsJsonDataContainsKey( json24["lot_result"][i], "enhance_level" ) ){
						discipline = (int)json24["lot_result"][i]["enhance_level"];
					}
					// A two-platoon skill is new when "enhance_level" is 0 or absent; otherwise
					// its level is updated. Any other skill is new when "plus_attack_number" is 0;
					// otherwise its base and item counts are replaced. For example, plus 2 with
					// item 1 stores BaseAddCount 2 and AddCount 1 and reports it as not new.
					if( skill.TwoPlatoonsFlag ){
						if( discipline == 0 ){
							skill.HaveFlag = true;
							skill.NewFlag = true;
							m_GetGachaData.m_New = true;
						}else{
							skill.Discipline = discipline;
							m_GetGachaData.m_Discipline = discipline;
							m_GetGachaData.m_New = false;
						}
					}else if( add_base_count == 0 ){
						skill.HaveFlag = true;
						skill.NewFlag = true;
						m_GetGachaData.m_New = true;
					}else{
						skill.BaseAddCount = add_base_count;
						skill.AddCount = add_item_count;
						m_GetGachaData.m_BaseAddCount = add_base_count;
						m_GetGachaData.m_AddCount = add_item_count;
						m_GetGachaData.m_New = false;
					}
				}else if( m_GetGachaData.m_ItemKind == eItemKind.PERFORMANCE ){
					int	id = m_GetGachaData.m_ItemID;
					PerformanceInfoData	performance = MonoSingleton<PerformanceInfo>.instance.GetData( id );
					if( performance != null ){
						performance.m_HaveFlag = true;
						performance.m_NewFlag = true;
					}
					m_GetGachaData.m_New = true;
				}else if( m_GetGachaData.m_ItemKind == eItemKind.VOICE ){
					int	id = m_GetGachaData.m_ItemID;
					int	cid = MenuCommon.GetVoiceCharacterID( id );
					VoiceInfoData	voice = MonoSingleton<VoiceInfo>.instance.GetData( cid );
					if( voice != null ){
						voice.m_HaveFlag = true;
						voice.m_NewFlag = true;
					}
					// For a voice, the stored item ID becomes the character ID, so whoever reads
					// the result arrays gets character IDs for voice results.
					m_GetGachaData.m_ItemID = cid;
					m_GetGachaData.m_New = true;
				}else if( m_GetGachaData.m_ItemKind == eItemKind.EDIT_PARTS ){
					EditPartsData p = MonoSingleton<EditPartsInfo>.instance.GetData( m_GetGachaData.m_ItemID );
					p.HaveFlag = true;
					p.NewFlag = true;
					m_GetGachaData.m_New = true;
				}else if( m_GetGachaData.m_ItemKind == eItemKind.NUM_NULL ){
					MonoSingleton<UserData>.instance.GameMoney += m_GetGachaData.m_Value;
					m_GetGachaData.m_New = false;
				}else if( m_GetGachaData.m_ItemKind == eItemKind.GOLD ){
					MonoSingleton<UserData>.instance.SpecialMoney += m_GetGachaData.m_Value;
					m_GetGachaData.m_New = false;
				}
				// The index arrays must be at least as long as "lot_result". Index i of every
				// array describes the i-th result.
				m_GetGachaData.m_ItemIDArray[i]		= m_GetGachaData.m_ItemID;
				m_GetGachaData.m_ValueArray[i]		= m_GetGachaData.m_Value;
				m_GetGachaData.m_ItemKindArray[i]	= m_GetGachaData.m_ItemKind;
				m_GetGachaData.m_NewArray[i]		= m_GetGachaData.m_New;
				m_GetGachaData.m_BaseAddCountArray[i]	= m_GetGachaData.m_BaseAddCount;
				m_GetGachaData.m_AddCountArray[i]		= m_GetGachaData.m_AddCount;
				m_GetGachaData.m_DisciplineArray[i]		= m_GetGachaData.m_Discipline;
			}
			// "is_gacha_bonus" and "server_time" are optional, and the fields keep their defaults
			// when absent.
			if( MenuCommon.IsJsonDataContainsKey( json24, "is_gacha_bonus" ) ){
				m_GetGachaData.m_ReceiveBonus = (bool)json24["is_gacha_bonus"];
			}
			if( MenuCommon.IsJsonDataContainsKey( json24, "server_time" ) ){
				int	t = (int)json24["server_time"];
				// server_time counts seconds from the Unix epoch in UTC and is shown in local
				// time. For example, 86400 becomes 1970-01-02 00:00 UTC, then that moment in the
				// device's time zone.
				m_GetGachaData.m_PlayTime = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc ).AddSeconds(t).ToLocalTime();
			}
			// Copy(0) is called only after every result has been stored in the arrays.
			m_GetGachaData.Copy(0);
			complete = true;
			break;
		// Extra rewards follow the gacha loop, with two differences: there is no two-platoon
		// branch, and no "new" flag is recorded per result.
		case eKind.TRANSMIT_GET_EXTRA_REWARD:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			m_GetExtraRewardData = new GetGachaParam();
			JsonData	json25 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			int			i_max25 = json25["lot_result"].Count;
			m_GetExtraRewardData.m_ItemMax = i_max25;
			for( int i = 0;i < i_max25;i++ ){
				m_GetExtraRewardData.m_ItemID = (int)json25["lot_result"][i]["item_id"];
				m_GetExtraRewardData.m_Value = (int)json25["lot_result"][i]["value"];
				string	value = (string)json25["lot_result"][i]["item_type"];
				m_GetExtraRewardData.m_ItemKind = GetItemKind( value, m_GetExtraRewardData.m_ItemID );
				m_GetExtraRewardData.m_BaseAddCount = 0;
				m_GetExtraRewardData.m_AddCount = 0;
				m_GetExtraRewardData.m_Discipline = 0;
				Debug.Log( "Analyze gacha kind[" + value + " -> " + m_GetExtraRewardData.m_ItemKind + "] id[" + m_GetExtraRewardData.m_ItemID + "] val[" + m_GetExtraRewardData.m_Value + "]" );
				if( m_GetExtraRewardData.m_ItemKind == eItemKind.CONSUME_ITEM ){
					MonoSingleton<ConsumeItemInfo>.instance.AddConsumeItemHaveNum( m_GetExtraRewardData.m_ItemID, m_GetExtraRewardData.m_Value );
					Debug.Log( "Gacha get Consume item kind[" + m_GetExtraRewardData.m_ItemID + "] num[" + m_GetExtraRewardData.m_Value + "]" );
				}else if( m_GetExtraRewardData.m_ItemKind == eItemKind.TECHNIC ){
					SkillInfoData skill = MonoSingleton<SkillInfo>.instance.GetData( m_GetExtraRewardData.m_ItemID );
					int add_base_count = (int)json25["lot_result"][i]["plus_attack_number"];
					int add_item_count = (int)json25["lot_result"][i]["item_attack_number"];
					// Here a technic with "plus_attack_number" 0 is simply marked owned and new.
					// Otherwise the base and item counts replace the skill's values and are
					// recorded in the result.
					if( add_base_count == 0 ){
						skill.HaveFlag = true;
						skill.NewFlag = true;
					}else{
						skill.BaseAddCount = add_base_count;
						skill.AddCount = add_item_count;
						m_GetExtraRewardData.m_BaseAddCount = add_base_count;
						m_GetExtraRewardData.m_AddCount = add_item_count;
					}
					Debug.Log( "Gacha get Skill kind[" + m_GetExtraRewardData.m_ItemID + "] have[" + skill.HaveFlag + "] new[" + skill.NewFlag + "] base add[" + skill.BaseAddCount + "] item add[" + m_GetExtraRewardData.m_AddCount + "]" );
				}else if( m_GetExtraRewardData.m_ItemKind == eItemKind.PERFORMANCE ){
					int	id = m_GetExtraRewardData.m_ItemID;
					PerformanceInfoData	performance = MonoSingleton<PerformanceInfo>.instance.GetData( id );
					if( performance != null ){
						performance.m_HaveFlag = true;
						performance.m_NewFlag = true;
						Debug.Log( "Gacha get Performance id[" + m_GetExtraRewardData.m_ItemID + "] have[" + performance.m_HaveFlag + "] new[" + performance.m_NewFlag + "]" );
					}
				}else if( m_GetExtraRewardData.m_ItemKind == eItemKind.VOICE ){
					int	id = m_GetExtraRewardData.m_ItemID;
					int	cid = MenuCommon.GetVoiceCharacterID( id );
					VoiceInfoData	voice = MonoSingleton<VoiceInfo>.instance.GetData( cid );
					if( voice != null ){
						voice.m_HaveFlag = true;
						voice.m_NewFlag = true;
						Debug.Log( "Gacha get Voice id[" + id + " -> " + cid + "] have[" + voice.m_HaveFlag + "] new[" + voice.m_NewFlag + "]" );
					}
					m_GetExtraRewardData.m_ItemID = cid;
				}else if( m_GetExtraRewardData.m_ItemKind == eItemKind.EDIT_PARTS ){
					EditPartsData p = MonoSingleton<EditPartsInfo>.instance.GetData( m_GetExtraRewardData.m_ItemID );
					p.HaveFlag = true;
					p.NewFlag = true;
					Debug.Log( "Gacha get Parts kind[" + m_GetExtraRewardData.m_ItemID + "] have[" + p.HaveFlag + "] new[" + p.NewFlag + "]" );
				}else if( m_GetExtraRewardData.m_ItemKind == eItemKind.NUM_NULL ){
					MonoSingleton<UserData>.instance.GameMoney += m_GetExtraRewardData.m_Value;
				}else if( m_GetExtraRewardData.m_ItemKind == eItemKind.GOLD ){
					MonoSingleton<UserData>.instance.SpecialMoney += m_GetExtraRewardData.m_Value;
				}
				m_GetExtraRewardData.m_ItemIDArray[i]			= m_GetExtraRewardData.m_ItemID;
				m_GetExtraRewardData.m_ValueArray[i]			= m_GetExtraRewardData.m_Value;
				m_GetExtraRewardData.m_ItemKindArray[i]			= m_GetExtraRewardData.m_ItemKind;
				m_GetExtraRewardData.m_BaseAddCountArray[i]		= m_GetExtraRewardData.m_BaseAddCount;
				m_GetExtraRewardData.m_AddCountArray[i]			= m_GetExtraRewardData.m_AddCount;
				m_GetExtraRewardData.m_DisciplineArray[i]		= m_GetExtraRewardData.m_Discipline;
			}
			m_GetExtraRewardData.Copy(0);
			complete = true;
			break;
		// Card rewards are only recorded into a new GetGachaParam from "item_list". Unlike the
		// gacha and extra-reward cases, nothing is applied to user data in this method.
		case eKind.TRANSMIT_GET_CARD_REWARD:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			m_GetCardRewardData = new GetGachaParam();
			JsonData	json26 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			string		json26_str0 = "item_list";
			int			i_max26 = json26[json26_str0].Count;
			m_GetCardRewardData.m_ItemMax = i_max26;
			for( int i = 0;i < i_max26;i++ ){
				m_GetCardRewardData.m_ItemID = (int)json26[json26_str0][i]["item_id"];
				m_GetCardRewardData.m_Value = (int)json26[json26_str0][i]["value"];
				string	value = (string)json26[json26_str0][i]["item_type"];
				m_GetCardRewardData.m_ItemKind = GetItemKind( value, m_GetCardRewardData.m_ItemID );
				m_GetCardRewardData.m_BaseAddCount = 0;
				m_GetCardRewardData.m_AddCount = 0;
				m_GetCardRewardData.m_Discipline = 0;
				m_GetCardRewardData.m_ItemIDArray[i]			= m_GetCardRewardData.m_ItemID;
				m_GetCardRewardData.m_ValueArray[i]				= m_GetCardRewardData.m_Value;
				m_GetCardRewardData.m_ItemKindArray[i]			= m_GetCardRewardData.m_ItemKind;
				m_GetCardRewardData.m_BaseAddCountArray[i]		= m_GetCardRewardData.m_BaseAddCount;
				m_GetCardRewardData.m_AddCountArray[i]			= m_GetCardRewardData.m_AddCount;
				m_GetCardRewardData.m_DisciplineArray[i]		= m_GetCardRewardData.m_Discipline;
			}
			m_GetCardRewardData.Copy(0);
			complete = true;
			break;
		// The location-event check records one slot per entry in "LocationEvent". m_Enable is true
		// only when at least one entry came back.
		case eKind.TRANSMIT_CHECK_GPS:
			MonoSingleton<NetworkUtility>.instance.DebugLogData();
			m_GetGpsData = new GetGpsParam();
			JsonData	json27 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
			int			i_max27 = json27["LocationEvent"].Count;
			m_GetGpsData.m_Enable = (i_max27 == 0) ? false : true;
			m_GetGpsData.m_GetNum = i_max27;
			m_GetGpsData.m_EnableGetNum = 0;
			for( int i = 0;i < i_max27;i++ ){
				bool 	get = (bool)json27["LocationEvent"][i]["is_get"];
				// m_Get[i] is the inverse of the server's "is_get", while m_EnableGetNum counts
				// the entries whose "is_get" is true. For example, entries with is_get true,
				// false, true give m_Get {false, true, false} and m_EnableGetNum 2.
				m_GetGpsData.m_Get[i] = (get) ? false : true;
				string	item_type = (string)json27["LocationEvent"][i]["item_type"];
				// The GPS and serial-code items are mapped with item ID 0, so GetItemKind here
				// depends on the kind string alone.
				eItemKind	value = GetItemKind( item_type, 0 );
				m_GetGpsData.m_ItemKind[i] = value;
				m_GetGpsData.m_ItemID[i] = (int)json27["LocationEvent"][i]["item_id"];
				m_GetGpsData.m_ItemNum[i] = (int)json27["LocationEvent"][i]["value"];
				m_GetGpsData.m_Promoter = 0;
				// m_Promoter is a single field reset to 0 for each entry, so after the loop it
				// holds the last entry's "promoter", or 0 if that entry has none.
				if( MenuCommon.IsJsonDataContainsKey( json27["LocationEvent"][i], "promoter" ) ){
					m_GetGpsData.m_Promoter = (int)json27["LocationEvent"][i]["promoter"];
				}
				if( get ){ m_GetGpsData.m_EnableGetNum++; }
				Debug.Log( "Get gps item num[" + i + "/" + i_max27 + "] enable[" + m_GetGpsData.m_Enable + "] suc num[" + m_GetGpsData.m_EnableGetNum + "] get[" + m_GetGpsData.m_Get[i] + "] kind[" + m_GetGpsData.m_ItemKind[i] + "] id[" + m_GetGpsData.m_ItemID[i] + "] num[" + m_GetGpsData.m_ItemNum[i] + "]" );
			}
			complete = true;
			break;
		case eKind.TRANSMIT_CHECK_SERIAL_CODE:
			// Serial codes bypass the shared error wait, so both the success and failure replies
			// arrive here. Even a successful reply can carry a "msg" key, and that is then handled
			// by error number.
			if( MonoSingleton<NetworkUtility>.instance.IsSuccess() ){
				MonoSingleton<NetworkUtility>.instance.DebugLogData();
				m_GetSerialData = new GetSerialParam();
				JsonData	json28 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
				// When "msg" is present, "err3004" clears both flags and "err3005" sets both. Any
				// other error number leaves the defaults of the new GetSerialParam.
				if( MenuCommon.IsJsonDataContainsKey( json28, "msg" ) ){
					string	error = MonoSingleton<NetworkUtility>.instance.GetErrorNumber();
					switch( error ){
					case "err3004":
						m_GetSerialData.m_Enable = false;
						m_GetSerialData.m_Get = false;
						break;
					case "err3005":
						m_GetSerialData.m_Enable = true;
						m_GetSerialData.m_Get = true;
						break;
					}
					Debug.Log( "Failed serial item suc[" + MonoSingleton<NetworkUtility>.instance.IsSuccess() + "] err[" + MonoSingleton<NetworkUtility>.instance.GetErrorNumber() + "] en[" + m_GetSerialData.m_Enable + "] get[" + m_GetSerialData.m_Get + "]" );
				}else{
					// A usable code sets m_Enable, clears m_Get, and reads the granted item's
					// kind, ID and amount from "SerialCode".
					m_GetSerialData.m_Enable = true;
					m_GetSerialData.m_Get = false;
					string	item_type = (string)json28["SerialCode"]["item_type"];
					eItemKind	value = GetItemKind( item_type, 0 );
					m_GetSerialData.m_ItemKind = value;
					m_GetSerialData.m_ItemID = (int)json28["SerialCode"]["item_id"];
					m_GetSerialData.m_ItemNum = (int)json28["SerialCode"]["value"];
					Debug.Log( "Get serial item enable[" + m_GetSerialData.m_Enable + "] get[" + m_GetSerialData.m_Get + "] kind[" + item_type + " -> " + m_GetSerialData.m_ItemKind + "] id[" + m_GetSerialData.m_ItemID + "] val[" + m_GetSerialData.m_ItemNum + "]" );
				}
			}else{
				// On failure, the same two error numbers are recognised, and every other number
				// clears both flags.
				MonoSingleton<NetworkUtility>.instance.DebugLogData();
				m_GetSerialData = new GetSerialParam();
				string	error = MonoSingleton<NetworkUtility>.instance.GetErrorNumber();
				switch( error ){
				case "err3004":
					m_GetSerialData.m_Enable = false;
					m_GetSerialData.m_Get = false;
					break;
				case "err3005":
					m_GetSerialData.m_Enable = true;
					m_GetSerialData.m_Get = true;
					break;
				default:
					m_GetSerialData.m_Enable = false;
					m_GetSerialData.m_Get = false;
					break;
				}
				Debug.Log( "Failed serial item suc[" + MonoSingleton<NetworkUtility>.instance.IsSuccess() + "] err[" + MonoSingleton<NetworkUtility>.instance.GetErrorNumber() + "] en[" + m_GetSerialData.m_Enable + "] get[" + m_GetSerialData.m_Get + "]" );
			}
			complete = true;
			break;
		// The share serial code is handled exactly like the ordinary serial code and writes to the
		// same m_GetSerialData. Only the log text differs.
		case eKind.TRANSMIT_CHECK_SHARE_SERIAL_CODE:
			if( MonoSingleton<NetworkUtility>.instance.IsSuccess() ){
				MonoSingleton<NetworkUtility>.instance.DebugLogData();
				m_GetSerialData = new GetSerialParam();
				JsonData	json29 = JsonMapper.ToObject( MonoSingleton<NetworkUtility>.instance.GetData() );
				if( MenuCommon.IsJsonDataContainsKey( json29, "msg" ) ){
					string	error = MonoSingleton<NetworkUtility>.instance.GetErrorNumber();
					switch( error ){
					case "err3004":
						m_GetSerialData.m_Enable = false;
						m_GetSerialData.m_Get = false;
						break;
					case "err3005":
						m_GetSerialData.m_Enable = true;
						m_GetSerialData.m_Get = true;
						break;
					}
					Debug.Log( "Failed serial item suc[" + MonoSingleton<NetworkUtility>.instance.IsSuccess() + "] err[" + MonoSingleton<NetworkUtility>.instance.GetErrorNumber() + "] en[" + m_GetSerialData.m_Enable + "] get[" + m_GetSerialData.m_Get + "]" );
				}else{
					m_GetSerialData.m_Enable = true;
					m_GetSerialData.m_Get = false;
					string	item_type = (string)json29["SerialCode"]["item_type"];
					eItemKind	value = GetItemKind( item_type, 0 );
					m_GetSerialData.m_ItemKind = value;
					m_GetSerialData.m_ItemID = (int)json29["SerialCode"]["item_id"];
					m_GetSerialData.m_ItemNum = (int)json29["SerialCode"]["value"];
					Debug.Log( "Get share serial item enable[" + m_GetSerialData.m_Enable + "] get[" + m_GetSerialData.m_Get + "] kind[" + item_type + " -> " + m_GetSerialData.m_ItemKind + "] id[" + m_GetSerialData.m_ItemID + "] val[" + m_GetSerialData.m_ItemNum + "]" );
				}
			}else{
				MonoSingleton<NetworkUtility>.instance.DebugLogData();
				m_GetSerialData = new GetSerialParam();
				string	error = MonoSingleton<NetworkUtility>.instance.GetErrorNumber();
				switch( error ){
				case "err3004":
					m_GetSerialData.m_Enable = false;
					m_GetSerialData.m_Get = false;
					break;
				case "err3005":
					m_GetSerialData.m_Enable = true;
					m_GetSerialData.m_Get = true;
					break;
				default:
					m_GetSerialData.m_Enable = false;
					m_GetSerialData.m_Get = false;
					break;
				}
				Debug.Log( "Failed serial item suc[" + MonoSingleton<NetworkUtility>.instance.IsSuccess() + "] err[" + MonoSingleton<NetworkUtility>.instance.GetErrorNumber() + "] en[" + m_GetSerialData.m_Enable + "] get[" + m_GetSerialData.m_Get + "]" );
			}
			complete = true;
			break;
		}
		// Any reply that reached the switch, even of a kind with no case, marks its kind as
		// enabled. The init flag is cleared only when the case set complete.
		m_EnableFlag[(int)m_CommunicationKind] = true;
		if( complete ){
			m_InitFlag[(int)m_CommunicationKind] = false;
		}
		// Going idle last means that the next poll takes the early exit until a new request is
		// started.
		m_CommunicationFlag = false;
		m_CommunicationKind = eKind.NULL;
		return(true);
	}
}
