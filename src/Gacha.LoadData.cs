/*
 * Builds every object the gacha screen needs in one pass, then hands off to the next phase. Sprite
 * init tables come from layout data and feed sprites, buttons, numbers and icons, while gacha
 * entries from MenuServerDataMan decide which group and category buttons are created and filled
 * in. After that come the result icon grids, the ticket list window with its scroll bar and swipe
 * input, three shared popup windows, the two wrestler models and the camera window rect. Last,
 * child objects are parented under their panel roots. Order matters: later steps read arrays
 * filled earlier, such as m_SpriteInit, m_BtnSpriteInit, m_ItemWindow and m_GachaButtonCategory.
 */
using UnityEngine;

public partial class Gacha : MonoBehaviour
{
	// Phase処理：データ読み込み
	void phaseLoadData()
	{
		// 背景
		m_SpriteBGInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteBGLayout, (int)eTexBG.NUM);
		// The full-screen background and ray layers get their init data resized for the device and
		// written back into the array, which must happen before the creation loop below reads
		// these entries.
		m_SpriteBGInit[(int)eTexBG.BG] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteBGInit[(int)eTexBG.BG]);
		m_SpriteBGInit[(int)eTexBG.RAY_L_OUT] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteBGInit[(int)eTexBG.RAY_L_OUT]);
		m_SpriteBGInit[(int)eTexBG.RAY_L_IN1] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteBGInit[(int)eTexBG.RAY_L_IN1]);
		m_SpriteBGInit[(int)eTexBG.RAY_L_IN2] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteBGInit[(int)eTexBG.RAY_L_IN2]);
		m_SpriteBGInit[(int)eTexBG.RAY_R_IN3] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteBGInit[(int)eTexBG.RAY_R_IN3]);
		m_SpriteBGInit[(int)eTexBG.RAY_R_IN2] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteBGInit[(int)eTexBG.RAY_R_IN2]);
		m_SpriteBGInit[(int)eTexBG.RAY_R_IN1] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteBGInit[(int)eTexBG.RAY_R_IN1]);
		// One background sprite per eTexBG entry, all centred under m_GuiBG and first put on the
		// FRONT layer; later loops only change material or rotation on ranges of this array.
		m_SpriteBG = new GameSprite2D[(int)eTexBG.NUM];
		for (int i = 0; i < (int)eTexBG.NUM; i++) {
			int init_index = (int)i;
			m_SpriteBG[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteBGInit[init_index], GameSpriteMan.eOriginMode.CENTER, m_GuiBG.transform);
			m_SpriteBG[i].SetLayer(GameSpriteMan.eLayer.FRONT);
		}
		// Every entry from STAR_1U to STAR_5L, inclusive, switches to additive alpha, so the stars
		// must stay contiguous in eTexBG for this range to cover them.
		for (int id = (int)eTexBG.STAR_1U; id <= (int)eTexBG.STAR_5L; id++) {
			m_SpriteBG[id].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		}
		// Fixed starting z angles in degrees for the light sprites, one per light from LIGHT_1 on.
		// For example LIGHT_3 gives index 2 and a start angle of -40.8511; the LIGHT_1..LIGHT_5
		// range must not exceed these five entries.
		float[] init_rot = new float[] {
			-31.68204f, 63.75092f, -40.8511f, -15.70587f, 48.69717f
		};
		for (int id = (int)eTexBG.LIGHT_1; id <= (int)eTexBG.LIGHT_5; id++) {
			int index = id - (int)eTexBG.LIGHT_1;
			m_SpriteBG[id].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, init_rot[index]);
		}
		// アニメーション開始
		PlayAnimationBG();

		// 描画
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eTex.NUM);
		// Same device full-screen adjustment as the background, for the black fade and message
		// overlays, done before their sprites are created.
		m_SpriteInit[(int)eTex.BLACK] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)eTex.BLACK]);
		m_SpriteInit[(int)eTex.MESSAGE_CLOSE] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)eTex.MESSAGE_CLOSE]);
		m_SpriteInit[(int)eTex.MESSAGE_BLACK] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)eTex.MESSAGE_BLACK]);
		m_SpriteInit[(int)eTex.MESSAGE_CLOSE2] = MonoSingleton<GameSpriteMan>.instance.AdjustDeviceSpriteInitFullScreen(m_SpriteInit[(int)eTex.MESSAGE_CLOSE2]);
		// Sprites are built only for entries up to MESSAGE_CLOSE2. Later steps still read other
		// m_SpriteInit entries directly as templates for numbers, icons, windows and the cursor.
		m_Sprite = new GameSprite2D[(int)eTex.MESSAGE_CLOSE2 + 1];
		for (int i = 0; i < (int)eTex.MESSAGE_CLOSE2 + 1; i++) {
			int init_index = (int)i;
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[init_index], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
		}
		// Ray, ball overlay, star overlays and the two ticket detail effects use additive alpha,
		// unlike the rest of this array.
		m_Sprite[(int)eTex.RAY].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.BALL_OVERLAY1].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.STAR_3_OVERLAY1].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.STAR_3_OVERLAY2].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.STAR_3_OVERLAY3].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.STAR_3_OVERLAY4].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.STAR_3_OVERLAY5].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.STAR_3_OVERLAY6].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.STAR_3_OVERLAY7].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.STAR_3_OVERLAY8].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.REGISTANCE_TICKET_DETAIL_SUB_SMASHING_DAMAGE_SPECIAL].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		m_Sprite[(int)eTex.REGISTANCE_TICKET_DETAIL_SUB_REFLECTING_SHIELD].SetMaterial(GameSpriteMan.eMaterial.ALPHA_ADD);
		// This range holds a single entry, so only MESSAGE_CLOSE moves from FRONT to WINDOW_2.
		for (int id = (int)eTex.MESSAGE_CLOSE; id <= (int)eTex.MESSAGE_CLOSE; id++) {
			m_Sprite[id].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}
		// MESSAGE_BLACK through MESSAGE_CLOSE2 go on WINDOW_3, above the WINDOW_2 close overlay.
		for (int id = (int)eTex.MESSAGE_BLACK; id <= (int)eTex.MESSAGE_CLOSE2; id++) {
			m_Sprite[id].SetLayer(GameSpriteMan.eLayer.WINDOW_3);
		}
		// 閉じているゲート
		SetDispGate(true);

		// ボタン
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
		// Each value is the number of extra sprites a button uses beyond one. The loop reads one
		// value per eButton entry, so this table needs at least eButton.NUM values.
		int[] btn_num = new int[] {
			 1, 1, 1, 1, 1,
			 1, 1, 1, 1, 1,
			 1, 1, 1, 1, 1,
			 1
		};
		int sprite_index = 0;
		m_Button = new GameButton[(int)eButton.NUM];
		for (int i = 0; i < (int)eButton.NUM; i++) {
			// Each button consumes btn_num[i] + 1 consecutive sprite inits starting at
			// sprite_index. With every value at 1, button 0 uses inits 0-1, button 1 uses 2-3, and
			// so on.
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, btn_num[i] + 1, sprite_index, m_Btn.transform);
			m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			sprite_index += (btn_num[i]+1);
		}
		// SKIP through USE, inclusive, are raised to WINDOW_2 so they draw with the popup windows
		// they are later parented to.
		for (int id = (int)eButton.SKIP; id <= (int)eButton.USE; id++) {
			m_Button[id].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}
		m_Button[(int)eButton.CLOSE].SetVisible(false);

		// テキスト
		m_Text = new GameFont[(int)eText.NUM];
		// One screen position per eText entry; x and y place the text, and z is applied separately
		// below.
		Vector3 [] text_position = new Vector3[] {
			new Vector3(480.0f, 300.0f, 6.0f),
			new Vector3(480.0f, 220.0f, 7.0f),
			new Vector3(480.0f, 240.0f, 7.0f),
			new Vector3(480.0f, 260.0f, 7.0f),
			new Vector3(480.0f, 280.0f, 7.0f),
			new Vector3(380.0f, 370.0f, 7.0f),
			new Vector3(380.0f, 395.0f, 7.0f),
			new Vector3(380.0f, 415.0f, 7.0f),
			new Vector3(380.0f, 440.0f, 7.0f),
			new Vector3(480.0f, 310.0f, 6.0f),
			new Vector3(480.0f, 240.0f, 7.0f),
			new Vector3(480.0f, 260.0f, 7.0f),
			new Vector3(480.0f, 280.0f, 7.0f),
			new Vector3(480.0f, 300.0f, 7.0f),
			new Vector3(480.0f, 512.0f, 2.0f),
			new Vector3(480.0f, 280.0f, 2.0f),
			new Vector3(480.0f, 310.0f, 2.0f),
			new Vector3(480.0f, 300.0f, 6.0f)
		};
		// Unity layer index per text, matched by position to text_position; both tables need
		// eText.NUM entries.
		int [] text_layout = new int[] {
			26, 26, 26, 26, 26,
			26, 26, 26, 26, 26,
			21, 21, 21, 21, 21,
			21, 21, 21
		};
		for (int i = 0; i < (int)eText.NUM; ++i) {
			// The cast drops z, because the font manager takes only x and y; depth is set
			// afterwards with SetGameObjectPosZ.
			Vector2 text = (Vector2)text_position[i];
			m_Text[i] = MonoSingleton<GameFontMan>.instance.Create(GameFontMan.eFontType.JAPANESE, text.x, text.y, string.Empty);
			m_Text[i].SetSize(0.6f);
			m_Text[i].SetVisible(true);
			m_Text[i].SetLineSpacing(0.7f);
			m_Text[i].SetAnchor(TextAnchor.MiddleCenter);
			m_Text[i].gameObject.layer = text_layout[i];
			m_Text[i].transform.parent = m_Gui.transform;
			m_Text[i].transform.localScale = Vector3.one;
			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, text_position[i].z);
		}

		// 所持金
		m_Number = new NumberBase[(int)eNumber.NUM];
		// Money and gold counters, each nine digits and right-aligned; the order must match
		// eNumber, since entry i is used for slot i.
		NumberBase.InitParam[] number_init = new NumberBase.InitParam[] {
			new NumberBase.InitParam(m_Money, 9, NumberBase.ePivot.RIGHT, true, false, false, 17.0f, 24.0f),
			new NumberBase.InitParam(m_Gold, 9, NumberBase.ePivot.RIGHT, true, false, false, 17.0f, 24.0f)
		};
		// Runs from slot 0 through GOLD inclusive. Each counter takes its base init from
		// eTex.NUMBER_BASE plus i, so those eTex entries must sit next to each other.
		for(int i = 0; i <= (int)eNumber.GOLD; ++i){
			GameSpriteMan.SpriteInit[] number_sprite = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_NumberSpriteLayout[i], -1);
			int sprite_init_index = (int)eTex.NUMBER_BASE + i;
			m_Number[i] = NumberBase.Initialize(m_SpriteInit[sprite_init_index], m_Gui.transform, number_sprite, number_init[i]);
			m_Number[i].SetLayer(21);
		}

		// ガチャボタン生成
		m_GroupNum = 0;
		int button_id = (int)eBtnTex.L_BUTTON1_00;
		// Top-left of the first group button, taken from its layout rect and depth; every group
		// button is offset from here.
		Vector3 top_position = new Vector3(m_BtnSpriteInit[button_id].m_Rect.x, m_BtnSpriteInit[button_id].m_Rect.y, m_BtnSpriteInit[button_id].m_Depth);
		// Room for 21 buttons, but only types 1 to 11 pass the switch, so at most 11 slots are
		// filled and m_GroupNum counts them.
		m_GachaButtonGroup = new GachaButton[21];
		for(int i = 0; i < 21; ++i) {
			int type = 1 + i;

			switch(type) {
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
				break;
			default:
				continue;
			}
			// A missing entry skips the type without using up a slot, so the remaining buttons
			// close ranks in the grid.
			MenuServerDataMan.GachaParam gacha_data = MenuServerDataMan.GetComponent().GetGachaDataForIndex(type, 0);
			if(gacha_data == null) {
				continue;
			}

			int group = gacha_data.m_GroupNum;
			// Only entries whose group number is 0 or 1 pass their own category and price; all
			// others get -1 for both.
			bool sub_window = (group <= 1);
			int category = sub_window ? gacha_data.m_Category : -1;
			int price = sub_window ? gacha_data.m_Price : -1;
			int price_category = gacha_data.m_PriceCategory;

			int group_line_num = 2;
			Vector3 position = top_position;
			// Buttons fill a two-column grid by creation order. For example the third created
			// button has m_GroupNum 2, giving column 0 and row 1, so x stays at the top position
			// and y moves by one GACHA_SPACE_GROUP_Y.
			position.x += (float)(GACHA_SPACE_GROUP_X * (m_GroupNum % group_line_num));
			position.y += (float)(GACHA_SPACE_GROUP_Y * (m_GroupNum / group_line_num));
			m_GachaButtonGroup[m_GroupNum] = CreateGachaButton(position, GameSpriteMan.eLayer.FRONT, m_GroupNum, type, category, price, price_category, gacha_data.m_Description, true);
			// m_Index records the slot in m_GachaButtonGroup, which can differ from type - 1 once
			// any type has been skipped.
			m_GachaButtonGroup[m_GroupNum].m_Index = m_GroupNum;
			++m_GroupNum;
		}

		// ガチャボタン生成 : 特殊(イベント)
		int event_index = -1;
		// Only the first created button whose m_Group is 3 is used; any later one keeps its layout
		// texture.
		for(int i = 0; i < m_GroupNum; ++i) {
			if(m_GachaButtonGroup[i].m_Group == 3) {	// 特殊
				event_index = i;
				break;
			}
		}
		if(event_index != -1) {
			Texture event_texture = MenuServerDataMan.GetComponent().GetEventGachaTexture();
			m_GachaButtonGroup[event_index].m_Button.GetInActiveSprite().SetTexture(event_texture);
			m_GachaButtonGroup[event_index].m_Button.GetActiveSprite().SetTexture(event_texture);
			// The UV rect spans the whole event texture in pixels, and both the active and
			// inactive sprites get the same texture and rect, so the button looks the same in
			// either state.
			Rect uv = new Rect(0.0f, 0.0f, (float)event_texture.width, (float)event_texture.height);
			m_GachaButtonGroup[event_index].m_Button.GetInActiveSprite().SetUv(uv);
			m_GachaButtonGroup[event_index].m_Button.GetActiveSprite().SetUv(uv);
		}

		// 確率で引く
		int gacha_num = MenuServerDataMan.GetComponent().GetGachaMax();
		// m_GroupButtonMax ends as the largest m_GroupNum over all gacha entries. It stays 0 when
		// GetGachaMax returns 0, and then the category array below is empty.
		m_GroupButtonMax = 0;
		for (int id = 0; id < gacha_num; ++id) {
			MenuServerDataMan.GachaParam gacha_data = MenuServerDataMan.GetComponent().GetGachaDataForIndex(id);
			if(m_GroupButtonMax < gacha_data.m_GroupNum) {
				m_GroupButtonMax = gacha_data.m_GroupNum;
			}
		}

		int cat_button_id = (int)eBtnTex.R_BUTTON02_00;
		// Category buttons start from the R_BUTTON02_00 layout position and step down one
		// GACHA_SPACE_CATEGORY each, in a single column.
		Vector3 cat_top_position = new Vector3(m_BtnSpriteInit[cat_button_id].m_Rect.x, m_BtnSpriteInit[cat_button_id].m_Rect.y, m_BtnSpriteInit[cat_button_id].m_Depth);
		m_GachaButtonCategory = new GachaButton[m_GroupButtonMax];
		for (int i = 0; i < m_GroupButtonMax; ++i) {
			// Every category button is created as type 14 with its index as category, price 0 and
			// price category 1; real data is filled in only by the loop below.
			m_GachaButtonCategory[i] = CreateGachaButton(cat_top_position, GameSpriteMan.eLayer.FRONT, i, 14, i, 0, 1, string.Empty, false);
			m_GachaButtonCategory[i].m_Index =  i;
			cat_top_position.y += GACHA_SPACE_CATEGORY;
		}

		{
			// 確率で引く テクスチャ変更
			int index = 14;
			int bg_tex = (int)eTex.GACHA_ONCE_BG;
			string tex_name = "Ui/Textures/Gacha/gacha_03";
			string sprite_name = GetGroupTextureName(index);
			m_Sprite[bg_tex].ChangeSpriteTexture(tex_name, sprite_name, false);
		}
		// Only the first GetGachaNum(14) buttons receive server data and a visibility update; any
		// extra buttons up to m_GroupButtonMax keep their creation defaults.
		m_GroupButtonNum = MenuServerDataMan.GetComponent().GetGachaNum(14);
		for (int i = 0; i < m_GroupButtonMax; ++i) {
			if(i >= m_GroupButtonNum) {
				continue;
			}
			MenuServerDataMan.GachaParam gacha_data = MenuServerDataMan.GetComponent().GetGachaDataForIndex(14, i);
			m_GachaButtonCategory[i].SetParam(gacha_data.m_ID, gacha_data.m_Group, gacha_data.m_Category, gacha_data.m_Price, gacha_data.m_Description);
			SetVisibleGacharButton(m_GachaButtonCategory[i]);
		}

		// アイコン
		m_Icon = new IconBase[(int)eIconIndex.NUM];
		{
			int idx = (int)eIconIndex.ANIMATION;
			// The icon base init is eTex.ANIMATION offset by the icon index, here ANIMATION itself
			// since idx is the ANIMATION slot.
			int sprite_init_index = (int)eTex.ANIMATION + idx;
			GameSpriteMan.SpriteInit[] icon_sprite = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconSpriteLayout[idx], -1);
			m_Icon[idx] = IconBase.Initialize(m_SpriteInit[sprite_init_index], m_Gui.transform, icon_sprite, 0);
			m_Icon[idx].SetLayer(21);
			m_Icon[idx].StartAnime(0.1f);
		}

		// 演出リザルト
		int result_init_index = (int)eTex.ITEM_QUEST_1;
		// One copy of the ITEM_QUEST_1 init is changed in place on each pass, setting a fresh rect
		// before each Create call.
		GameSpriteMan.SpriteInit init_param = new GameSpriteMan.SpriteInit(m_SpriteInit[result_init_index]);
		m_SpriteResult = new GameSprite2D[(int)eConstant.ONE_TIME_MAX_NUM];
		for (int i = 0; i < (int)eConstant.ONE_TIME_MAX_NUM; ++i) {
			// Results lie in rows of five. For example i = 7 gives column 2 and row 1, so the rect
			// is at x = 200 + 2 * GACHA_ITEM_LIST_WIDTH and y = 180 + 160 = 340.
			int x = i % 5;
			int y = i / 5;
			init_param.m_Rect.x = 200.0f + x * GACHA_ITEM_LIST_WIDTH;
			init_param.m_Rect.y = 180.0f + y * 160;
			init_param.m_Rect.width = 128.0f;
			init_param.m_Rect.height = 128.0f;
			m_SpriteResult[i] = MonoSingleton<GameSpriteMan>.instance.Create(init_param, GameSpriteMan.eOriginMode.CENTER, m_Gui.transform);
			m_SpriteResult[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			// Object names carry the column and row, so each result icon can be found by name in
			// the hierarchy.
			m_SpriteResult[i].transform.name = "GACHA_RESULT_ICON_" + x + "_" + y;
		}

		// アイコンリザルト : NewS
		GameSpriteMan.SpriteInit[] icon_new_sprite = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconNewSSpriteLayout, -1);
		m_IconResultNewS = new IconBase[(int)eConstant.ONE_TIME_MAX_NUM];
		for (int i = 0; i < (int)eConstant.ONE_TIME_MAX_NUM; ++i) {
			int x = i % 5;
			int y = i / 5;
			// A fresh copy of the result init is made for each icon, sized to the first NewS
			// layout sprite.
			GameSpriteMan.SpriteInit icon_new_param = new GameSpriteMan.SpriteInit(m_SpriteInit[result_init_index]);
			icon_new_param.m_Rect.x = 200.0f + x * GACHA_ITEM_LIST_WIDTH;
			icon_new_param.m_Rect.y = 180.0f + y * 160;
			icon_new_param.m_Rect.width = icon_new_sprite[0].m_Rect.width;
			icon_new_param.m_Rect.height = icon_new_sprite[0].m_Rect.height;
			// Compared with the result icon below it, the NEW badge sits 62 units further in y and
			// one depth step lower, and it starts on the NEW frame with animation.
			icon_new_param.m_Rect.y += 62.0f;
			icon_new_param.m_Depth--;
			m_IconResultNewS[i] = IconBase.Initialize(icon_new_param, m_Gui.transform, icon_new_sprite, (int)eIconNewSIndex.NEW);
			m_IconResultNewS[i].SetLayer(21);
			m_IconResultNewS[i].StartAnime(0.1f);
			m_IconResultNewS[i].transform.name = "GACHA_RESULT_ICON_NEW_" + x + "_" + y;
		}

		// アイコンリザルト : Level
		GameSpriteMan.SpriteInit[] icon_level_sprite = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_IconLevelSpriteLayout, -1);
		m_IconResultLevel = new IconBase[(int)eConstant.ONE_TIME_MAX_NUM];
		for (int i = 0; i < (int)eConstant.ONE_TIME_MAX_NUM; ++i) {
			int x = i % 5;
			int y = i / 5;
			GameSpriteMan.SpriteInit icon_level_param = new GameSpriteMan.SpriteInit(m_SpriteInit[result_init_index]);
			icon_level_param.m_Rect.x = 200.0f + x * GACHA_ITEM_LIST_WIDTH;
			icon_level_param.m_Rect.y = 180.0f + y * 160;
			icon_level_param.m_Rect.width = icon_level_sprite[0].m_Rect.width;
			icon_level_param.m_Rect.height = icon_level_sprite[0].m_Rect.height;
			// The level badge sits 60 units back in y from the result icon with depth one lower,
			// starts on frame 0 and is not animated.
			icon_level_param.m_Rect.y -= 60.0f;
			icon_level_param.m_Depth--;
			m_IconResultLevel[i] = IconBase.Initialize(icon_level_param, m_Gui.transform, icon_level_sprite, 0);
			m_IconResultLevel[i].SetLayer(21);
			m_IconResultLevel[i].transform.name = "GACHA_RESULT_ICON_LEVEL_" + x + "_" + y;
		}

		Rect window_size = new Rect(0, 0, Screen.width, Screen.height);
		// Visible size of the ticket list area; the camera window rect and the swipe area below
		// are both derived from it.
		Vector2 window_area = new Vector2(480.0f, 466.0f);
		m_ItemWindow = new ItemWindowBase[(int)eWindowIndex.NUM];
		{
			int idx = (int)eWindowIndex.LIST;
			int init_index2 = (int)eTex.TEST_04;
			Vector2 sprite_size = new Vector2((float)m_SpriteInit[init_index2].m_Rect.width, (float)m_SpriteInit[init_index2].m_Rect.height);
			// Vertical list with one column, on WINDOW_1, each cell the size of the TEST_04
			// sprite.
			ItemWindowBase.InitParam param = new ItemWindowBase.InitParam(
				false,
				ItemWindowBase.eScroll.VERTICAL,
				window_area.x, window_area.y,
				sprite_size.x, sprite_size.y,
				1,
				GameSpriteMan.eLayer.WINDOW_1
			);
			// The list gets one cell per ticket kind the player holds, in ConsumeItemInfo order;
			// with no tickets an empty array is passed.
			int num = MonoSingleton<ConsumeItemInfo>.instance.GetHaveGachaTicketKindNum();
			int[] item_ids = new int[num];
			for(int i = 0; i < num; ++i) {
				item_ids[i] = MonoSingleton<ConsumeItemInfo>.instance.GetHaveGachaTicketID(i);
			}
			ItemWindowGachaTicket.CreateParam create_param = new ItemWindowGachaTicket.CreateParam(m_SpriteInit[init_index2],  m_Gui.transform, null, param, item_ids, item_ids.Length);
			m_ItemWindow[idx] = ItemWindowGachaTicket.Initialize(create_param);
			int cursor_index = (int)eTex.TOUCH_CURSOR;
			m_ItemWindow[idx].InitTouchCursor(m_SpriteInit[cursor_index]);
		}

		// ボタンスクロールバー
		m_ScrollButton = new ScrollButtonBase[(int)eScrollButton.NUM];
		{
			// The scroll bar uses six sprite inits from the first scroll button layout.
			GameSpriteMan.SpriteInit[] sprite_init = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_ScrollButtonLayout[0], 6);
			// eScrollButton.LIST indexes the item window array and the one-entry parameter table
			// as well, so its value must be a valid slot in both, which means 0 for the parameter
			// table.
			int index = (int)eScrollButton.LIST;
			// The bar is sized from the list's visible height and its total content height, so the
			// item window must already exist.
			float window_height = m_ItemWindow[index].GetWindowHeight();
			float window_size_y = m_ItemWindow[index].GetMaxSizeY();
			ScrollButtonBase.InitParam[] scroll_button_param = new ScrollButtonBase.InitParam[] {
				new ScrollButtonBase.InitParam(ScrollButtonBase.eDir.VERTICAL, window_size_y, window_height, 0.0f, true)
			};
			int setsumei = (int)eTex.SCROLLBUTTON_V;
			m_ScrollButton[index] = ScrollButtonBase.Initialize(m_SpriteInit[setsumei], m_Gui.transform, sprite_init, scroll_button_param[index]);
			m_ScrollButton[index].SetLayer(21);
		}

		// 各種ウィンドウ
		{
			// 共通
			// ウィンドウアニメ
			AnimationClip CommonWindow_anime_in = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
			AnimationClip CommonWindow_anime_out = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
			GameObject window = GameObject.Instantiate(m_WindowCommonPrefab) as GameObject;
			m_WindowCommon = window.GetComponent<WindowCommon>();
			m_WindowCommon.transform.parent = this.transform;
			m_WindowCommon.Init(GameSpriteMan.eLayer.WINDOW_2, false, CommonWindow_anime_in, CommonWindow_anime_out, 9.0f);
		}

		{
			// チケット詳細
			AnimationClip CommonWindow_anime_in = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
			AnimationClip CommonWindow_anime_out = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
			GameObject window2 = GameObject.Instantiate(m_WindowCommonPrefab) as GameObject;
			m_WindowTicket = window2.GetComponent<WindowCommon>();
			m_WindowTicket.transform.parent = this.transform;
			m_WindowTicket.Init(GameSpriteMan.eLayer.WINDOW_2, false, CommonWindow_anime_in, CommonWindow_anime_out, 9.0f);
		}

		{
			// メッセージ
			AnimationClip CommonWindow_anime_in = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_in");
			AnimationClip CommonWindow_anime_out = MonoSingleton<GameDataMan>.instance.LoadAnimationClip("Ui/Animations/Equip/SkillText_out");
			GameObject window3 = GameObject.Instantiate(m_WindowCommonPrefab) as GameObject;
			m_WindowMessage = window3.GetComponent<WindowCommon>();
			m_WindowMessage.transform.parent = this.transform;
			m_WindowMessage.Init(GameSpriteMan.eLayer.WINDOW_2, false, CommonWindow_anime_in, CommonWindow_anime_out, 9.0f);
		}

		// プレイヤー生成
		m_PlayerWrestler = new GameObject[(int)PlayerIndex.NUM];
		m_PlayerController = new WrestlerController[(int)PlayerIndex.NUM];
		{
			int idx = (int)PlayerIndex.PLAYER;
			// The player model must already be in the scene under this exact name; it is moved to
			// the hide position, faced forward and given the attack gacha animation and the user's
			// chosen voice.
			m_PlayerWrestler[idx] = GameObject.Find( "PlayerWrestler" );
			m_PlayerController[idx] = m_PlayerWrestler[idx].GetComponent<WrestlerController>();
			m_PlayerWrestler[idx].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
			m_PlayerWrestler[idx].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			m_PlayerController[idx].SetGachaAnim(BattleConst.eAction.ATTACK);
			m_PlayerController[idx].SetCryVoice(MonoSingleton<UserData>.instance.VoiceNumber);
		}

		{
			int idx = (int)PlayerIndex.PARTNER;
			m_PlayerWrestler[idx] = GameObject.Find( "PartnerWrestler" );
			// When no partner model is in the scene, an empty object is made, given a
			// WrestlerController, parented under GlobalGameMan and dressed as default_A. An
			// existing partner only has its parts reset to default_A.
			if(m_PlayerWrestler[idx] == null){
				m_PlayerWrestler[idx] = new GameObject( "PartnerWrestler" );
				m_PlayerController[idx] = m_PlayerWrestler[idx].AddComponent<WrestlerController>();
				m_PlayerController[idx].SetEditParts( "default_A", false );
				m_PlayerWrestler[idx].transform.parent = GameObject.Find( "GlobalGameMan" ).transform;
			} else {
				m_PlayerController[idx] = m_PlayerWrestler[idx].GetComponent<WrestlerController>();
				m_PlayerController[idx].SetEditParts( "default_A", false );
			}
			m_PlayerWrestler[idx].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
			m_PlayerWrestler[idx].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			// The partner gets the defense animation, pairing with the player's attack.
			m_PlayerController[idx].SetGachaAnim(BattleConst.eAction.DEFENSE);
		}

		m_CameraAnimation = MonoSingleton<GameCameraMan>.instance.GetCameraAnimation();

		// ウィンドウの座標をカメラに与える
		Vector2 window_center = m_ItemWindow[0].GetCenterPos();
		// Top-left corner of the list area, found by taking half the area size off the window
		// centre. For example a centre of (480, 300) gives (240, 67).
		Vector2 sw_lt = new Vector2(window_center.x - window_area.x * 0.5f, window_center.y - window_area.y * 0.5f);
		// The WINDOW_1 camera gets a strip the full landscape width wide and as tall as the list,
		// starting at that top edge.
		window_size = new Rect(0, sw_lt.y, (int)eConstant.DEVICE_LANDSCAPE_WIDTH, window_area.y);
		MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(window_size, GameCameraMan.eCamera.WINDOW_1, false);
		// window_size is reassigned to the list rect itself, which becomes the touch area for
		// swiping.
		window_size = new Rect(sw_lt.x, sw_lt.y, window_area.x, window_area.y);

		GameObject camera_3 = GameObject.Instantiate(m_WindowCamera3Prefab) as GameObject;
		// The third window camera is detached to the scene root instead of staying under any
		// parent.
		camera_3.transform.parent = null;

		// スワイプ処理用初期化
		m_InputSwipe = new InputSwipe[(int)eSwipeIndex.NUM];
		{
			int index = (int)eSwipeIndex.LIST;
			int scroll_index = (int)eScroll.WINDOW_1_UI;
			// Swiping can scroll from 0 down to minus the list's largest scroll offset, so content
			// moves up as the finger drags. The item window is picked with the eScroll.WINDOW_1_UI
			// value as its index.
			float scrap_max = m_ItemWindow[scroll_index].GetMaxScrollY() * -1.0f;
			float scrap_min = 0.0f;
			m_InputSwipe[index] = new InputSwipe();
			m_InputSwipe[index].SetSwipeParam(10.0f, 0.78f, 0.88f, 0.03f);
			m_InputSwipe[index].SetEnableArea(window_size);
			m_InputSwipe[index].Initialize(scrap_max, scrap_min, m_Scroll[index], 0);
		}

		// 子：親セット
		// ガチャ1枚
		{
			// From here, child objects are parented under a root sprite or window root, so their
			// transforms follow the root when it moves or scales.
			Transform root = m_Sprite[(int)eTex.WINDOW_1_UI].transform;
			m_Sprite[(int)eTex.GACHA_1_FRAME].transform.parent = root;
			m_Sprite[(int)eTex.GACHA_1_FRAME_HEAD].transform.parent = root;
			m_Sprite[(int)eTex.GACHA_ONCE_BG].transform.parent = root;
			m_Sprite[(int)eTex.SCROLL_BUTTON_SIZE_WINDOW2].transform.parent = root;
			m_Sprite[(int)eTex.SCROLL_BUTTON_GROOVE_OUTSIDE].transform.parent = root;
			m_Button[(int)eButton.SKIP].transform.parent = root;
			// The category buttons join the single-draw panel, so this step must follow their
			// creation and uses the same m_GroupButtonMax count.
			for (int i = 0; i < m_GroupButtonMax; ++i) {
				m_GachaButtonCategory[i].m_Button.transform.parent = root;
			}
		}

		// ガチャチケット一覧
		{
			// The ticket list panel groups its decoration sprites, the CLOSE2 button, the list
			// window and its scroll bar.
			Transform root = m_Sprite[(int)eTex.WINDOW_2_UI].transform;
			m_Sprite[(int)eTex.SCAN_LINE].transform.parent = root;
			m_Sprite[(int)eTex.WINDOW_2_KEIGEN2].transform.parent = root;
			m_Sprite[(int)eTex.WINDOW_2_KEIGEN].transform.parent = root;
			m_Sprite[(int)eTex.WINDOW_2_UI02].transform.parent = root;
			m_Button[(int)eButton.CLOSE2].transform.parent = root;
			m_ItemWindow[(int)eWindowIndex.LIST].transform.parent = root;
			m_ScrollButton[(int)eScrollButton.LIST].transform.parent = root;
		}

		// 回数選択
		{
			// The draw-count popup holds the 1, 10 and 30 buttons and the attention, quantity and
			// item description texts.
			Transform root = m_WindowCommon.GetRootTransform();
			m_Button[(int)eButton.NO_1].transform.parent = root;
			m_Button[(int)eButton.NO_10].transform.parent = root;
			m_Button[(int)eButton.NO_30].transform.parent = root;
			m_Text[(int)eText.DETAIL_ATTENTION1].transform.parent = root;
			m_Text[(int)eText.DETAIL_ATTENTION2].transform.parent = root;
			m_Text[(int)eText.QUANTITY].transform.parent = root;
			m_Text[(int)eText.ITEM_GACHA_DESCRIPTION].transform.parent = root;
			m_Text[(int)eText.ITEM_GACHA_QUANTITY].transform.parent = root;
			m_Text[(int)eText.ITEM_GACHA_ARTIST].transform.parent = root;
			m_Text[(int)eText.ATTENTION1].transform.parent = root;
			m_Text[(int)eText.ATTENTION2].transform.parent = root;
		}
		
		// アイテム詳細
		{
			// The ticket detail popup holds the ticket sprite, its close and use buttons, and the
			// name and three explanation texts.
			Transform root = m_WindowTicket.GetRootTransform();
			m_Sprite[(int)eTex.TICKET_DETAIL].transform.parent = root;
			m_Button[(int)eButton.CLOSE1].transform.parent = root;
			m_Button[(int)eButton.USE].transform.parent = root;
			m_Text[(int)eText.TICKET_DETAIL_NAME].transform.parent = root;
			m_Text[(int)eText.TICKET_DETAIL_EXPLAIN_PART1].transform.parent = root;
			m_Text[(int)eText.TICKET_DETAIL_EXPLAIN_PART2].transform.parent = root;
			m_Text[(int)eText.TICKET_DETAIL_EXPLAIN_PART3].transform.parent = root;
		}

		{
			// The message popup holds only the message text.
			Transform root = m_WindowMessage.GetRootTransform();
			m_Text[(int)eText.MESSAGE_TEXT].transform.parent = root;
		}

		// 確認
		{
			// The confirmation dialog is rooted at its question sprite and holds the OK and NO
			// buttons plus the detail text.
			Transform root = m_Sprite[(int)eTex.CHECK_QUESTION].transform;
			m_Sprite[(int)eTex.CHECK_FRAME].transform.parent = root;
			m_Sprite[(int)eTex.CHECK_BALLOON].transform.parent = root;
			m_Sprite[(int)eTex.CHECK_BUTTON_SEPARATE].transform.parent = root;
			m_Button[(int)eButton.OK].transform.parent = root;
			m_Button[(int)eButton.NO].transform.parent = root;
			m_Text[(int)eText.CHECK_DETAIL].transform.parent = root;
		}

		// リザルト
		{
			// The result panel holds the result caption, the price board, the OK and retry
			// buttons, and the item name and count texts.
			Transform root = m_Sprite[(int)eTex.RESULT].transform;
			m_Sprite[(int)eTex.RESULT_CALL_TEXT].transform.parent = root;
			m_Sprite[(int)eTex.RESULT_PRICING_BOARD].transform.parent = root;
			m_Button[(int)eButton.RESULT_OK].transform.parent = root;
			m_Button[(int)eButton.RESULT_RETRY].transform.parent = root;
			m_Text[(int)eText.GET_ITEM_NAME].transform.parent = root;
			m_Text[(int)eText.ITEM_GET_NUM].transform.parent = root;
		}

		{
			// The notice dialog holds its frame, balloon, OK button and detail text.
			Transform root = m_Sprite[(int)eTex.NOTICE].transform;
			m_Sprite[(int)eTex.NOTICE_FRAME].transform.parent = root;
			m_Sprite[(int)eTex.NOTICE_BALLOON].transform.parent = root;
			m_Button[(int)eButton.NOTICE_OK].transform.parent = root;
			m_Text[(int)eText.NOTICE_DETAIL].transform.parent = root;
		}

		// チュートリアル
		TutorialMan.eScene gacha_tutorial_scene = TutorialMan.eScene.GACHA;
		// The tutorial manager is created only when the gacha tutorial is enabled; otherwise
		// m_TutorialMan keeps its earlier value.
		if(TutorialMan.IsEnableTutorial(gacha_tutorial_scene)) {
			GameObject tutorial_man_ = GameObject.Instantiate(m_TutorialManPrefab) as GameObject;
			m_TutorialMan = tutorial_man_.GetComponent<TutorialMan>();
			m_TutorialMan.transform.parent = this.transform;
			m_TutorialMan.Init(gacha_tutorial_scene);
		}

		// ガチャ確率表記用WEBVIEW
		GameObject web_view = GameObject.Instantiate(m_WindowWebViewPrefab) as GameObject;
		m_WindowWebView = web_view.GetComponent<WindowWebView>();
		m_WindowWebView.transform.name = "WindowWebView";
		// The web view starts with empty strings on WINDOW_3 and is set up here with nothing to
		// show.
		m_WindowWebView.Init(string.Empty, string.Empty, GameSpriteMan.eLayer.WINDOW_3, false, -1.0f);

		// ガチャボーナス
		GameObject gacha_bonus = GameObject.Instantiate(m_WindowGachaBonusPrefab) as GameObject;
		m_WindowGachaBonus = gacha_bonus.GetComponent<WindowGachaBonus>();
		// The bonus window is initialized with 0 and false; the bonus-get window goes on WINDOW_3.
		m_WindowGachaBonus.Init(0, false);

		// ガチャボーナス取得
		GameObject gacha_bonus_get = GameObject.Instantiate(m_WindowGachaBonusGetPrefab) as GameObject;
		m_WindowGachaBonusGet = gacha_bonus_get.GetComponent<WindowGachaBonusGet>();
		m_WindowGachaBonusGet.Init(GameSpriteMan.eLayer.WINDOW_3, false);

		// 取得通知
		if(m_TutorialMan != null) {
			GameObject notice_item_get_ = GameObject.Instantiate(m_NoticeItemGetPrefab) as GameObject;
			m_NoticeItemGet = notice_item_get_.GetComponent<NoticeItemGet>();
		}

		// Loading ends by switching to WAIT with INIT_DISP as the following phase and a 0.1 wait
		// timer.
		ChangePhase(ePhase.WAIT, ePhase.INIT_DISP);
		m_WaitTimer = 0.1f;
	}
}
