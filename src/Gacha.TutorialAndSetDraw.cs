/*
 * Drives the gacha scene's tutorial, fade, wait and exit phases, and builds the screens for gacha
 * selection, play confirmation, ticket confirmation, purchase prompt and draw results. The
 * tutorial phase reacts only while the tutorial manager is paused, using the last message number
 * and m_TutorialCount as a small step machine. The fade and wait phases poll each frame and then
 * call ChangePhase(m_NextPhase). phaseNextLevel releases the camera, wrestlers and caches, then
 * loads a scene chosen from m_NextScene and s_SourceScene. The SetDraw methods share the m_Sprite,
 * m_Text and m_Button arrays indexed by enums, and read the selected gacha through
 * m_SelectGroupIndex and m_SelectCategoryIndex.
 */
#define RELEASE

using UnityEngine;
using System;

// ガチャクラス
public partial class Gacha : MonoBehaviour
{
	//
	// チュートリアルフェーズ
	//
	void phaseTutorial()
	{
		// On the first call the else branch starts the tutorial and sets m_InitPhase, so the
		// checks below run only from the next call on.
		if (m_InitPhase) {
			// Once the tutorial has finished, user data is saved before the scene change is
			// requested, so progress is stored before leaving.
			if (m_TutorialMan.IsFinish()) {
				// データをセーブ
				MonoSingleton<UserData>.instance.Save();

				TransNextScene(eNextScene.MAIN_MENU);
			}
			else {
				// Each advance to a new message resets the step counter to 0, so the step sequence
				// for the next message starts fresh.
				if (m_TutorialMan.IsAdvance()) {
					// カウントを初期化.
					m_TutorialCount = 0;
				}

				// Work is done only while the tutorial is paused on a message. For messages 6 and
				// 8, step 0 does the action, step 1 waits and then requests the advance, and step
				// 2 matches no branch, so nothing happens until the next advance resets the
				// counter.
				if (m_TutorialMan.IsPause()) {
					// 最後に出てきたメッセージ番号.
					int messageNumber = m_TutorialMan.GetLastAppearMessage();

					// Step 0 grants one unit of consumable 89 through the bonus notice. Step 1
					// then polls the notice every call until it reports a result.
					if (messageNumber == 6) {
						// ガチャキャンペーンへ.
						if (m_TutorialCount == 0) {
							// 消費アイテム「謎の花束」を贈与.
							m_NoticeItemGet.SetOneShotBonus(NoticeItemGet.eItemType.CONSUME, 89 ,1);
							// The counter moves to 1 right after the notice starts, so the grant
							// is issued only once for this message.
							m_NoticeItemGet.StartOneShotBonus();

							m_TutorialCount = 1;
						}
						else if (m_TutorialCount == 1) {
							// Until the notice reports its result this branch does nothing, and
							// the tutorial stays paused on message 6.
							if (m_NoticeItemGet.IsResult()) {
								// 贈与が終わっていたら次のメッセージへ.
								m_TutorialMan.RequestOutputAdvance();

								m_TutorialCount = 2;
							}
						}
					}
					else if (messageNumber == 8) {
						// ガチャをクリックさせるやつ.
						if (m_TutorialCount == 0) {
							// ガチャボタン全部を無効化する.
							for (int i=0; i<m_GroupNum; i++) {
								// Detail buttons are disabled and greyed for every group before
								// the group check, so groups 8 and 9 lose only their detail
								// button.
								m_GachaButtonGroup[i].m_DetailButton.SetDisable(true, false);
								m_GachaButtonGroup[i].m_DetailButton.GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);

								// 必ず引けるやつは無効にしない.
								if(m_GachaButtonGroup[i].m_Group == 8 || m_GachaButtonGroup[i].m_Group == 9)
								{
									// Skipping here leaves the play button and number of groups 8
									// and 9 active, so those are the only gachas the player can
									// press.
									continue;
								}

								// Only groups other than 8 and 9 reach this point and lose their
								// play button, button sprite colour and number colour.
								m_GachaButtonGroup[i].m_Button.SetDisable(true, false);
								m_GachaButtonGroup[i].m_Button.GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
								m_GachaButtonGroup[i].m_Number.SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
							}

							// ガチャを一度でもやったら次へ.
							m_TutorialPhaseChangeCond = eTutorialChangeCond.PLAY_GACHA_SKILL;
							// The counter is set to 1 before the phase change. On the next call
							// while message 8 is still paused, the step-1 branch requests the
							// advance.
							m_TutorialCount = 1;

							// ガチャ選択に移動.
							ChangePhase(ePhase.SELECT_GACHA, ePhase.NULL);
						}
						else if (m_TutorialCount == 1) {
							// 移動してきたら次のに行く.
							m_TutorialMan.RequestOutputAdvance();

							// Step 2 stops the advance from being requested again on later calls.
							m_TutorialCount = 2;
						}
					}
				}
			}
		}
		else
		{
			// 表示.
			m_TutorialMan.Play();

			// フェーズの初期化が終わった
			m_InitPhase = true;
		}
	}

	//
	// フェードインフェーズ
	//
	void phaseFadeIn()
	{
		// フェードインが終了するのを待つ
		if (MonoSingleton<FadeScreen>.instance.FadeIn())
		{
			// 終わったら指定フェーズに移る
			ChangePhase(m_NextPhase);
		}
	}

	//
	// フェードアウトフェーズ
	//
	void phaseFadeOut()
	{
		// フェードアウトが終了するのを待つ
		if (MonoSingleton<FadeScreen>.instance.FadeOut())
		{
			// 終わったら指定フェーズに移る
			ChangePhase(m_NextPhase);
		}
	}

	//
	// ウエイトフェーズ
	//
	void phaseWait()
	{
		// ウエイトする
		m_WaitTimer -= Time.deltaTime;
		// The timer loses the frame time each call. For example, 0.5 seconds at 60 frames per
		// second lasts about 30 calls. A timer already at zero or below changes phase on the first
		// call.
		if (m_WaitTimer <= 0.0f)
		{
			// ウエイトが終わったら指定フェーズに移る
			ChangePhase(m_NextPhase);
		}
	}

	/// <summary>
	/// Tears the scene down in order: camera clip, camera window, player objects, tutorial and
	/// cache. It then picks the scene to load. The player arrays are set to null here, so no other
	/// code may use them after this runs.
	/// </summary>
	void phaseNextLevel()
	{
		MenuCommon.FinalizeScene();

		// 攻め側のカメラアニメの終了
		if (m_CameraAnimeNameGacha != string.Empty) {
			// The clip name is cleared after removal, so a second pass skips the RemoveClip call.
			m_CameraAnimation.RemoveClip(m_CameraAnimeNameGacha);
			m_CameraAnimeNameGacha = string.Empty;
		}

		// カメラの解像度を戻す
		{
			// Camera window 1 is set back to a 960 by 640 rect at the origin before the scene is
			// left.
			Rect rect = new Rect(0, 0, 960, 640);
			MonoSingleton<GameCameraMan>.instance.SetWindowSizeEx(rect, GameCameraMan.eCamera.WINDOW_1, false);
		}

		// プレイヤーを有効化する
		m_PlayerWrestler[0].SetActive(true);

		// チュートリアル片付け.
		if (m_TutorialMan != null) {
			// The tutorial manager is closed only when one exists.
			m_TutorialMan.Close();
		}

		// プレイヤーのプレハブはゲームデータなので削除しなくてよい
		for (int i = 0; i < 2; ++i)
		{
			// Both wrestler slots are hidden and stopped, so both arrays need at least two
			// entries.
			m_PlayerWrestler[i].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
			m_PlayerController[i].AnimationStop();
			// Gacha animations are kept only when the next scene is the purchase screen. Every
			// other exit removes them.
			if(m_NextScene != eNextScene.PURCHASE)
			{
				// 課金に遷移するときはガチャで使用した技などを残したいので、ガチャアニメクリアしちゃだめ.
				m_PlayerController[i].RemoveGachaAnim();
			}
			// The elements are cleared first and then the arrays, so the references are dropped
			// before the level load.
			m_PlayerController[i] = null;
			m_PlayerWrestler[i] = null;
		}
		m_PlayerController = null;
		m_PlayerWrestler = null;
		m_CameraAnimation = null;

		// キャッシュのクリア
		MonoSingleton<GameDataMan>.instance.CacheClear();

		// シーン破棄
		if (m_NextScene == eNextScene.MAIN_MENU)
		{
			// 次のシーンを呼び出す
			if (s_SourceScene == eNextScene.NULL)
			{
				// メインメニューへ戻る
				Application.LoadLevel("MainMenu");
			}
			else if (s_SourceScene == eNextScene.MAP) {
				// Each map branch writes the target scene's static s_SourceScene before LoadLevel,
				// so the loaded scene knows it was entered from the gacha. The partner variants
				// pass GACHA_TAG instead of GACHA.
				MapMenu.s_SourceScene = MapMenu.eNextScene.GACHA;

				// マップ遷移
				Application.LoadLevel("MapMenu");
			}
			else if (s_SourceScene == eNextScene.MAIN_MENU_TAG) {
				// タッグ用メインメニューへ戻る
				Application.LoadLevel("MainMenuTag");
			}
			else if (s_SourceScene == eNextScene.MAP_TAG) {
				MapMenuTag.s_SourceScene = MapMenuTag.eNextScene.GACHA;

				// タッグ用マップ遷移
				Application.LoadLevel("MapMenuTag");
			}
			else if (s_SourceScene == eNextScene.MAP_TAG_PARTNER) {
				MapMenuTag.s_SourceScene = MapMenuTag.eNextScene.GACHA_TAG;

				// タッグ用マップ遷移
				Application.LoadLevel("MapMenuTag");
			}
			else if (s_SourceScene == eNextScene.MAP_ONLINE_TAG) {
				MapOnlineTag.s_SourceScene = MapOnlineTag.eNextScene.GACHA;

				// オンライン用マップ遷移
				Application.LoadLevel("MapOnlineTag");
			}
			else if (s_SourceScene == eNextScene.MAP_ONLINE_TAG_PARTNER) {
				MapOnlineTag.s_SourceScene = MapOnlineTag.eNextScene.GACHA_TAG;

				// オンライン用マップ遷移
				Application.LoadLevel("MapOnlineTag");
			}
			else if (s_SourceScene == eNextScene.MAP_REGULATION_TAG) {
				MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.GACHA;

				// 規制用マップ遷移
				Application.LoadLevel("MapRegulationTag");
			}
			else if (s_SourceScene == eNextScene.MAP_REGULATION_TAG_PARTNER) {
				MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.GACHA_TAG;

				// 規制用マップ遷移
				Application.LoadLevel("MapRegulationTag");
			}
			else if (s_SourceScene == eNextScene.MAP_RAID_TAG) {
				MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.GACHA;

				// レイド用マップ遷移
				Application.LoadLevel("MapRaidTag");
			}
			else if (s_SourceScene == eNextScene.MAP_RAID_TAG_PARTNER) {
				MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.GACHA_TAG;

				// レイド用マップ遷移
				Application.LoadLevel("MapRaidTag");
			}
			else if (s_SourceScene == eNextScene.MAP_STAR_TAG) {
				MapStarTag.s_SourceScene = MapStarTag.eNextScene.GACHA;

				// 星取りトーナメント用マップ遷移
				Application.LoadLevel("MapStarTag");
			}
			else if (s_SourceScene == eNextScene.MAP_STAR_TAG_PARTNER) {
				MapStarTag.s_SourceScene = MapStarTag.eNextScene.GACHA_TAG;

				// 星取りトーナメント用マップ遷移
				Application.LoadLevel("MapStarTag");
			}
			else if (s_SourceScene == eNextScene.ELLALIO_STAGE) {
				// NJステージへ戻る
				EllaLioStage.s_SourceScene = EllaLioStage.eNextScene.GACHA;
				// The stage follows the same rule: its s_SourceScene is set before the level
				// loads.
				Application.LoadLevel("EllaLioStage");
			}
			else {
				// メインメニューへ戻る
				Application.LoadLevel("MainMenu");
			}
		}
		else if (m_NextScene == eNextScene.PURCHASE)
		{
			// The selected group and category are logged before the scene switches to the purchase
			// screen.
			Debug.Log("課金遷移 : group[" + MonoSingleton<UserData>.instance.SelectedGachaGroup + "] category[" + MonoSingleton<UserData>.instance.SelectedGachaCategory + "]");

			// The purchase scene is marked as entered from the gacha before it loads.
			Purchase.s_SourceScene = Purchase.eNextScene.GACHA;

			// 購入画面へ遷移する
			Application.LoadLevel("Purchase");
		}
		else
		{
			// メインメニューへ戻る
			Application.LoadLevel("MainMenu");
		}
	}

	//
	// 抽選選択描画
	//
	void SetDrawSelectGachaGroup(bool changeProcess = false)
	{
		// ガチャ選択描画
		for (int i = (int)eSprite.TOP_LINE; i <= (int)eSprite.BOTTOM_LINE; ++i)
		{
			// Every sprite from TOP_LINE to BOTTOM_LINE is shown, so the selection screen relies
			// on those enum values being consecutive.
			m_Sprite[i].SetVisible(true);
		}

		// 選択しているグループボタンをリソース切り替え
		SelectGroupButton(m_SelectGroupIndex);

		// ガチャボタンの描画
		for (int i=0; i < m_GroupNum; i++) {
			// Each gacha group button decides its own visibility.
			SetVisibleGacharButton(m_GachaButtonGroup[i]);
		}

		// The block is empty, so the changeProcess argument has no effect here.
		if (changeProcess)
		{
		}
	}

	//
	// 抽選確認(通常)描画
	//
	void SetDrawConfirmPlay(bool changeProcess = false)
	{
		// パラメータを取得して描画
		int group = m_GachaButtonGroup[m_SelectGroupIndex].m_Group;
		// The gacha shown is the one for the selected button's group and the selected category
		// index.
		MenuServerDataMan.GachaParam param = MenuServerDataMan.GetComponent().GetGachaDataForIndex(group ,m_SelectCategoryIndex);
		string name = param.m_Name;

		// Names longer than 18 characters widen the window by 20 per extra character. For example,
		// a 25-character name adds 7 × 20 = 140, giving a width of 600. The check comes before the
		// subtraction, so the uint value never wraps.
		uint testStrlen = (uint)name.Length;
		testStrlen = (testStrlen <= 18) ? 0 : (testStrlen-18);
		float addWidth = testStrlen * 20;

		float buttonPos = 0;

		// ガチャキャンペーン中かどうか.
		int bonusIndex = 0; // 現在は抽選のみ
		// Only bonus entry 0 is read. A null entry counts as no campaign.
		MenuServerDataMan.GachaBonusParam gparam = MenuServerDataMan.GetComponent().GachaBonusDataForIndex(bonusIndex);
		bool enableBonus = (gparam != null ? gparam.m_EnableReceive : false);

		// キャンペーン中.
		if(enableBonus)
		{
			// NJGかNJSかで背景が違う.
			if (param.m_PriceCategory == 1 && param.m_Price > 0)
			{
				// A campaign on a paid currency-1 gacha needs a 400-high window for the bonus
				// lines. Buttons and main texts are shifted by -80 to make room.
				m_WindowCommon.SetPosition(480, 320, -1.0f);
				m_WindowCommon.SetSize(460 + addWidth, 400);
				buttonPos = -80;
			}
			else
			{
				m_WindowCommon.SetPosition(480, 320, -1.0f);
				m_WindowCommon.SetSize(460 + addWidth, 260);
			}
		}
		else
		{
			m_WindowCommon.SetPosition(480, 320, -1.0f);
			m_WindowCommon.SetSize(460 + addWidth, 260);
		}

		// プレイやめるボタンは共用.
		m_Button[(int)eButton.YES_PLAY		].SetVisible(true);
		// The yes and no buttons are shown in every case.
		m_Button[(int)eButton.NO_PLAY		].SetVisible(true);

		// The buttons are placed at XY 0 first, so SetPosOffset below sets their final offset from
		// a known base.
		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.YES_PLAY		].transform, 0, 0);
		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.NO_PLAY		].transform, 0, 0);

		m_Button[(int)eButton.YES_PLAY		].SetPosOffset(0, buttonPos);
		m_Button[(int)eButton.NO_PLAY		].SetPosOffset(0, buttonPos);

		// 警告の有無でテキストの位置と間隔が変わる
		float textPosY = (m_WarningMessage == string.Empty) ? 240 : 223;
		float textSpace = (m_WarningMessage == string.Empty) ? 30 : 25;

		// テキストの表示と位置設定
		for (int i = (int)eText.NAME; i <= (int)eText.WARNING; ++i)
		{
			m_Text[i].SetVisible(true);
			m_Text[i].SetPosition(new Vector2(480, textPosY + i * textSpace + buttonPos));

			// テキストはWindowより手前に表示.
			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, -2.0f);		// "Windowとかぶって見えない"
			m_Text[i].SetAnchor(TextAnchor.MiddleCenter);
			// Each text is put on layer 26.
			m_Text[i].gameObject.layer = 26;

		}

		// 警告テキストは警告エリアに表示
		{
			int i=(int)eText.WARNING;
			// The warning row is moved again after the loop to a fixed 310 + buttonPos with a top
			// anchor, overriding the loop's position.
			m_Text[i].SetPosition(new Vector2(480, 310 + buttonPos) );
			MenuCommon.SetGameObjectPosZ(m_Text[i].transform, -2.0f);		// "Windowとかぶって見えない"
			m_Text[i].SetAnchor(TextAnchor.UpperCenter);
			m_Text[i].SetText(m_WarningMessage);
		}

		// キャンペーン確認表示用テキスト初期化.
		{
			// The four positions map in order to BONUS_CAMPAING through BONUS_TEXT. Each text is
			// cleared, so campaign text from an earlier screen does not remain when there is no
			// campaign.
			Vector2[] bonusPosTbl = new Vector2[]{ new Vector2(380, 370), new Vector2(380, 395), new Vector2(380, 415), new Vector2(380, 440) };
			for (int i = (int)eText.BONUS_CAMPAING; i <= (int)eText.BONUS_TEXT; ++i)
			{
				int index = i - (int)eText.BONUS_CAMPAING;
				m_Text[i].SetVisible(true);
				m_Text[i].SetPosition(bonusPosTbl[index]);
				MenuCommon.SetGameObjectPosZ(m_Text[i].transform, -2.0f);		// "Windowとかぶって見えない"
				m_Text[i].SetAnchor(TextAnchor.MiddleLeft);
				m_Text[i].SetText(string.Empty);
			}
		}

		// キャンペーン中はボーナス情報とアイコンを表示
		if(enableBonus && param.m_PriceCategory == 1 && param.m_Price > 0)
		{
			// キャンペーン情報.
			{
				// 開始終了日.
				string startDate = gparam.m_StartTime.Year + "年" + gparam.m_StartTime.Month + "月" + gparam.m_StartTime.Day + "日";
				string endDate = gparam.m_EndTime.Year + "年" + gparam.m_EndTime.Month + "月" + gparam.m_EndTime.Day + "日";

				// ボーナスまでの残りNJG.
				int modValue = (gparam.m_GetNJG > 0) ? (m_GachaBonusUseNJG % gparam.m_GetNJG) : 0;
				// Example: bonus every 100, 250 used gives a remainder of 50, 50 left to the next
				// bonus, and 2 repeats. A zero interval gives 0 for all three values.
				int nextValue = gparam.m_GetNJG - modValue;
				// リピート回数.
				int repeatValue = (gparam.m_GetNJG > 0) ? (m_GachaBonusUseNJG / gparam.m_GetNJG) : 0;

				string bonusMsg = "ボーナスまで残り" + "<color=#ff2222ff>" + nextValue + "NJG</color>";
				// A campaign that does not repeat shows the already-earned message once at least
				// one bonus interval has been used.
				if(!gparam.m_Repeat && (repeatValue >= 1))
				{
					bonusMsg = "<color=#ff2222ff>ボーナスは獲得済みです</color>";
				}

				// The four campaign lines are filled only in this case. Otherwise they stay empty
				// from the reset above.
				m_Text[(int)eText.BONUS_CAMPAING].SetText("<color=#edde00ff>ガチャキャンペーン中</color>");
				m_Text[(int)eText.BONUS_START].SetText(startDate);
				m_Text[(int)eText.BONUS_END].SetText( "～" + endDate);
				m_Text[(int)eText.BONUS_TEXT].SetText(bonusMsg);
			}
			// The icon button is shown only with the campaign details, at XY 0.
			m_Button[(int)eButton.ICON].SetVisible(true);
			MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.ICON].transform, 0, 0);
		}

		// プレイヤーのNJGを取得.
		int playerGold = m_Gold;

		// プレイヤーのNJSを取得.
		int playerMoney = m_Money;

		//NJGかNJSかで中身を変更する
		if (param.m_Price > 0)
		{
			// Only price categories 1 and 2 fill the name, question and price lines. Any other
			// paid category leaves them as they were.
			if (param.m_PriceCategory == 1)
			{
				// NJGで引く場合

				// 引いた後の金額を表示
				int setGold = playerGold - param.m_Price;
				//10 NJG → 0 NJG
				string gold = playerGold + "NJG → " + "<color=#ff2222ff>" + setGold + "</color>"+ "NJG";

				// The price line shows the balance before and after. For example, a balance of 10
				// and a price of 3 gives "10NJG → 7NJG".
				m_Text[(int)eText.NAME].SetText(name);
				m_Text[(int)eText.START].SetText("\nNJGを使用してガチャを回しますか？\n");
				m_Text[(int)eText.PRICE].SetText(gold);
			}
			else if (param.m_PriceCategory == 2)
			{
				// NJSで引く場合
				// 引いた後の金額を表示
				int setMoney = playerMoney - param.m_Price;

				//10 NJS → 0 NJS
				string money = playerMoney + "NJS → " + "<color=#ff2222ff>" + setMoney + "</color>"+ "NJS";

				m_Text[(int)eText.NAME].SetText(name);
				m_Text[(int)eText.START].SetText("\nNJSを使用してガチャを回しますか？\n");
				m_Text[(int)eText.PRICE].SetText(money);
			}
		}
		else
		{
			// NJG問わず引く場合
			m_Text[(int)eText.NAME].SetText(string.Empty);
			// For a free gacha the name goes into the question line, and the name and price lines
			// are emptied.
			m_Text[(int)eText.START].SetText(name + "を回しますか？");
			m_Text[(int)eText.PRICE].SetText(string.Empty);
		}

		// The window opens only after its size and all texts are set.
		m_WindowCommon.Open(string.Empty, true);

		// This empty block leaves changeProcess without effect.
		if (changeProcess)
		{
		}
	}

	//
	// 抽選確認(チケット)描画
	//
	void SetDrawConfirmTicket(bool changeProcess = false)
	{
		// パラメータを取得して描画
		int group = m_GachaButtonGroup[m_SelectGroupIndex].m_Group;
		// The selected gacha is read the same way as on the normal confirmation screen.
		MenuServerDataMan.GachaParam param = MenuServerDataMan.GetComponent().GetGachaDataForIndex(group ,m_SelectCategoryIndex);
		string name = param.m_Name;

		// The same rule widens the window as on the normal screen: 20 per character beyond 18.
		uint testStrlen = (uint)name.Length;
		testStrlen = (testStrlen <= 18) ? 0 : (testStrlen-18);
		float addWidth = testStrlen * 20;

		// チケット情報
		ConsumeItemData itemData = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_TicketID);

		// The ticket window starts from a base of 480 by 320 before the name widening.
		m_WindowTicket.SetPosition(480, 320, -1.0f);
		m_WindowTicket.SetSize(480 + addWidth, 320);

		// 警告有無でメッセージ位置が変わる
		float messagePosY = (m_WarningMessage == string.Empty) ? 340 : 300;

		// アイテム画像を変更
		int i = (int)eSprite.TICKET_TEXTURE;
		// The ticket icon sits at x 320, and a warning moves it up from 340 to 300.
		m_Sprite[i].SetVisible(true);

		Vector2 pos = new Vector2(320, messagePosY);
		m_Sprite[i].SetPosition(pos);
		{
			Texture texture = MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture(m_TicketID);
			m_Sprite[i].SetTexture(texture);
			// The UV covers the whole texture in pixels, so the icon shows full size.
			Rect uv = new Rect(0, 0, texture.width, texture.height);
			m_Sprite[i].SetUv(uv);
			m_Sprite[i].SetLayer(GameSpriteMan.eLayer.WINDOW_2);
		}

		// プレイやめるボタンは共用.
		m_Button[(int)eButton.YES_PLAY_TICKET].SetVisible(true);
		// The ticket screen uses its own yes and no buttons, and places them at XY 0.
		m_Button[(int)eButton.NO_PLAY_TICKET	].SetVisible(true);

		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.YES_PLAY_TICKET	].transform, 0, 0);
		MenuCommon.SetGameObjectPosXY(m_Button[(int)eButton.NO_PLAY_TICKET	].transform, 0, 0);

		//警告の有無で表示位置を変える
		//確認テキストは変動する、警告テキストは常に同じ位置.
		{
			// Both tables are indexed by j minus TOTAL_TICKET. Their four entries must follow the
			// eText order from TOTAL_TICKET to WARNING_TICKET.
			Vector2[] posTbl = new Vector2[] {
				new Vector2(480, (m_WarningMessage == string.Empty) ? 220 : 200),	// ガチャ名.
				new Vector2(480, (m_WarningMessage == string.Empty) ? 270 : 240),	// 確認テキスト.
				new Vector2(380, messagePosY),										// チケット名と所持数.
				new Vector2(480, 350),												// 警告.
			};
			TextAnchor[] anchorTbl = new TextAnchor[]{
				TextAnchor.MiddleCenter,
				TextAnchor.MiddleCenter,
				TextAnchor.MiddleLeft,
				TextAnchor.UpperCenter,
			};

			// テキストの表示と位置設定
			for (int j = (int)eText.TOTAL_TICKET; j <= (int)eText.WARNING_TICKET; ++j)
			{
				int index = j-(int)eText.TOTAL_TICKET;
				m_Text[j].SetVisible(true);
				m_Text[j].SetPosition(posTbl[index]);
				m_Text[j].SetAnchor(anchorTbl[index]);
				m_Text[j].gameObject.layer = 26;
			}
		}

		{
			// The line shows the name and the owned count. While the tutorial waits for a skill
			// gacha, the count is shown as 1.
			string itemMessage = itemData.Name + " x " + itemData.HaveNum;
			// チュートリアルの場合は半端な数のチケットが出てくるので1.
			if (m_TutorialPhaseChangeCond == eTutorialChangeCond.PLAY_GACHA_SKILL)
			{
				itemMessage = itemData.Name + " x " + 1;
			}

			// The line breaks right before that word. The message must contain it, because IndexOf
			// returns -1 otherwise and Insert rejects a negative index.
			int breakCount = itemMessage.IndexOf("ガチャチケット");
			itemMessage = itemMessage.Insert(breakCount, "\n");
			
			// The gacha name goes in the title row and the ticket line in the count row. The
			// warning text is copied in as it is, empty or not.
			m_Text[(int)eText.TOTAL_TICKET].SetText(name);	// ガチャ名がタイトル
			m_Text[(int)eText.START_TICKET].SetText("チケットを１枚消費してガチャを回しますか？");	// 確認テキストは変動.
			m_Text[(int)eText.PRICE_TICKET].SetText(itemMessage);	// チケットの数.
			m_Text[(int)eText.WARNING_TICKET].SetText(m_WarningMessage);
		}

		// The window opens after all ticket texts and the icon are set.
		m_WindowTicket.Open(string.Empty, true);

		if (changeProcess)
		{
		}
	}

	//
	// 抽選課金誘導(通常)描画
	//
	void SetDrawQuestionPurchase(bool changeProcess = false)
	{
		// パラメータを取得して描画
		int group = m_GachaButtonGroup[m_SelectGroupIndex].m_Group;
		// The category is 1-based and is used below as a column in GACHA_PARAM_TABLE.
		MenuServerDataMan.GachaParam param = MenuServerDataMan.GetComponent().GetGachaDataForIndex(group ,m_SelectCategoryIndex);
		int category = param.m_Category;

		// ウィンドウ表示
		for (int i = 15; i <= (int)eSprite.WINDOW_SPRITE; ++i)
		{
			// Sprites from index 15 through WINDOW_SPRITE are shown as the window.
			m_Sprite[i].SetVisible(true);
		}

		int textureNo = (int)eSprite.WINDOW_SPRITE;
		string dir      = "Ui/Textures/Gacha/gacha_03";

		// The column is category - 1, so category 1 reads column 0 of the group's row.
		string category_file = GACHA_PARAM_TABLE[group, category-1].m_TextureFile;

		m_Sprite[textureNo].ChangeSpriteTexture(dir, category_file, false);

		// チケットガチャボタンのアニメーションを終了させる
		if (changeProcess)
		{
			// The range covers only TICKET_BUTTON. Its animation is reset to frame 0 and sampled,
			// only when changeProcess is true.
			for (int i = (int)eSprite.TICKET_BUTTON; i <= (int)eSprite.TICKET_BUTTON; ++i)
			{ 
				m_Sprite[i].AnimPlay(0);
				m_Sprite[i].AnimSample();
			}
		}

		// ボタン表示
		for (int i = (int)eButton.YES_BUY; i <= (int)eButton.NO_BUY; ++i)
		{
			// All buttons from YES_BUY to NO_BUY are shown.
			m_Button[i].SetVisible(true);
		}

		// テキスト表示
		for (int i = (int)eText.BUY; i <= (int)eText.BUY; ++i)
		{
			m_Text[i].SetVisible(true);
		}

		// Only price categories 1 and 2 set the prompt. Any other category keeps the earlier text.
		if (param.m_PriceCategory == 1)
		{
			m_Text[(int)eText.BUY].SetText("NJGが不足しています。\nNJGを購入しますか？");
		}
		else if (param.m_PriceCategory == 2)
		{
			m_Text[(int)eText.BUY].SetText("NJSが不足しています。\nNJSを購入しますか？");
		}
	}

	//
	// 抽選ボーナス選択(通常)描画
	//
	void SetDrawConfirmBonus(bool changeProcess = false)
	{
	}

	//
	// 抽選アイテム獲得(通常)描画
	//
	void SetDrawGetItem(bool changeProcess = false)
	{
		// These sprites are enabled through their Renderer component directly, not through
		// SetVisible.
		for (int i = (int)eSprite.GET_BACK; i <= (int)eSprite.GET_ITEM_IMAGE; ++i)
		{
			m_Sprite[i].GetComponent<Renderer>().enabled = true;
		}

		// ガチャボタンのアニメーションを終了させる
		for (int i = (int)eSprite.GET_BACK; i <= (int)eSprite.GET_ITEM_IMAGE; ++ i)
		{ 
			// AnimPlay(0) followed by AnimSample applies the first frame at once, so no stale pose
			// shows for a frame.
			m_Sprite[i].AnimPlay(0);
			m_Sprite[i].AnimSample();
		}

		// ゲットしたアイテムにあった描画処理
		switch (m_ItemKind)
		{
		// Item kinds not listed here leave the image and text as they were.
		case MenuServerDataMan.eItemKind.MONEY:
			{
				string dir      = "Ui/Textures/Gacha/gacha_03";
				string gachaGetTexture = "gacha_button_coin2.png";
				// Money and gold differ only by the coin texture and the unit in the text.
				m_Sprite[(int)eSprite.GET_ITEM_IMAGE].ChangeSpriteTexture(dir, gachaGetTexture, true);

				// テキスト情報更新
				m_Text[(int)eText.GET_ITEM].SetText(m_ItemValue+"NJS獲得した");
			}
			break;
		case MenuServerDataMan.eItemKind.GOLD:
			{
				string dir      = "Ui/Textures/Gacha/gacha_03";
				string gachaGetTexture = "gacha_button_coin.png";
				m_Sprite[(int)eSprite.GET_ITEM_IMAGE].ChangeSpriteTexture(dir, gachaGetTexture, true);

				// テキスト情報更新
				m_Text[(int)eText.GET_ITEM].SetText(m_ItemValue+"NJG獲得した");
			}
			break;
		case MenuServerDataMan.eItemKind.CONSUME_ITEM:
			{
				// Consumable and edit part results also show their own background range and take
				// the icon texture straight from the item data.
				ConsumeItemData itemData = MonoSingleton<ConsumeItemInfo>.instance.GetData(m_ItemID);

				for (int i = (int)eSprite.GET_BACK_ITEM; i <= (int)eSprite.GET_NEW_ITEM; ++i)
				{
					m_Sprite[i].GetComponent<Renderer>().enabled = true;
				}
				// ガチャボタンのアニメーションを終了させる
				for (int i = (int)eSprite.GET_BACK_ITEM; i <= (int)eSprite.GET_NEW_ITEM; ++ i)
				{ 
					m_Sprite[i].AnimPlay(0);
					m_Sprite[i].AnimSample();
				}

				{
					// The icon texture is fetched with true as the second argument. The UV is set
					// to its full pixel size.
					Texture texture = MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture(m_ItemID, true);
					m_Sprite[(int)eSprite.GET_ITEM_IMAGE].SetTexture(texture);
					Rect uv = new Rect(0, 0, texture.width, texture.height);
					m_Sprite[(int)eSprite.GET_ITEM_IMAGE].SetUv(uv);
				}

				// テキスト情報更新
				m_Text[(int)eText.GET_ITEM].SetText("消費アイテム\n" + "「" +itemData.Name + "」" + "を" + m_ItemValue + "個 獲得した");
			}
			break;
		case MenuServerDataMan.eItemKind.EDIT_PARTS:
			{
				EditPartsData itemData = MonoSingleton<EditPartsInfo>.instance.GetData(m_ItemID);

				for (int i = (int)eSprite.EDIT_BACK_ITEM; i <= (int)eSprite.EDIT_NEW_ITEM; ++i)
				{
					m_Sprite[i].GetComponent<Renderer>().enabled = true;
				}
				// ガチャボタンのアニメーションを終了させる
				for (int i = (int)eSprite.EDIT_BACK_ITEM; i <= (int)eSprite.EDIT_NEW_ITEM; ++ i)
				{ 
					m_Sprite[i].AnimPlay(0);
					m_Sprite[i].AnimSample();
				}

				{
					Texture texture = MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture(m_ItemID, true);
					m_Sprite[(int)eSprite.GET_ITEM_IMAGE].SetTexture(texture);
					Rect uv = new Rect(0, 0, texture.width, texture.height);
					m_Sprite[(int)eSprite.GET_ITEM_IMAGE].SetUv(uv);
				}

				// テキスト情報更新
				m_Text[(int)eText.GET_ITEM].SetText("エディットパーツ\n" + "「" +itemData.Name + "」" + "を" + "獲得した");
			}
			break;
		case MenuServerDataMan.eItemKind.TECHNIC:
			{
				SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(m_ItemID);

				for (int i = (int)eSprite.SKILL_BACK_ITEM; i <= (int)eSprite.SKILL_NEW_ITEM; ++i)
				{
					m_Sprite[i].GetComponent<Renderer>().enabled = true;
				}
				// ガチャボタンのアニメーションを終了させる
				for (int i = (int)eSprite.SKILL_BACK_ITEM; i <= (int)eSprite.SKILL_NEW_ITEM; ++ i)
				{ 
					m_Sprite[i].AnimPlay(0);
					m_Sprite[i].AnimSample();
				}

				// アイテム技
				string resultMessage = "";
				
				// Eb, Ob, Sb, Itemは順番がずれてるので並び替え.
				string[] tec_icon = {
					"techiconL_02.png",
					"techiconL_01.png",
					"techiconL_03.png",
					"tag_icon03_off.png",
				};
				// The skill attribute indexes the icon table directly, so its value must be 0 to
				// 3. The file order in the table does not follow the attribute order.
				int tec_icon_index = (int)skillData.AttackAttribute;
				string dir      = DataPath.IMAGE_BATTLE + "skill_icon_2";
				string filename = tec_icon[tec_icon_index];
				m_Sprite[(int)eSprite.GET_ITEM_IMAGE].ChangeSpriteTexture(dir, filename, true);
					
				{
					string techStr = skillData.SkillName;
					uint count = (uint)techStr.Length;

					// 21文字以上なら折り返す。
					if(count >= 21)
					{
						// Names of 21 or more characters get a line break after the 18th
						// character. For example, a 24-character name becomes 18 characters, a
						// newline, then 6.
						uint breakCount = 18;	// 折り返し位置。
						techStr = techStr.Insert((int)breakCount, "\n");
					}

					// Lv技
					resultMessage = "レベル " + skillData.SkillRange + " 技\n" + "「" +techStr + "」" + "を獲得した";

					// ツープラトン技
					if(skillData.TwoPlatoonsFlag)
					{
						// A two-platoon skill replaces the level message, so the level is not
						// shown for it.
						resultMessage = "ツープラトン技\n" + "「" + techStr + "」" + "を獲得した";
					}
				}

				// テキスト情報更新
				m_Text[(int)eText.GET_ITEM].SetText(resultMessage);
			}
			break;
		case MenuServerDataMan.eItemKind.PERFORMANCE:
			{
				PerformanceInfoData itemData = MonoSingleton<PerformanceInfo>.instance.GetData(m_ItemID);

				for (int i = (int)eSprite.PERFORMANCE_BACK_ITEM; i <= (int)eSprite.PERFORMANCE_ITEM_DARK; ++i)
				{
					m_Sprite[i].GetComponent<Renderer>().enabled = true;
				}
				// ガチャボタンのアニメーションを終了させる
				for (int i = (int)eSprite.PERFORMANCE_BACK_ITEM; i <= (int)eSprite.PERFORMANCE_ITEM_DARK; ++ i)
				{ 
					m_Sprite[i].AnimPlay(0);
					m_Sprite[i].AnimSample();
				}

				{
					string dir      = "Ui/Textures/Gacha/gacha_get_01";
					string gachaGetTexture = "GachaGet_Performance_icon.png";
					m_Sprite[(int)eSprite.GET_ITEM_IMAGE].ChangeSpriteTexture(dir, gachaGetTexture, true);
				}

				// テキスト情報を更新
				{
					// Performance and voice results use a fixed icon from gacha_get_01 and take
					// the name from m_Name.
					m_Text[(int)eText.GET_ITEM].SetText("パフォーマンス\n" + "「" + itemData.m_Name + "」" + "を獲得した");
				}
			}
			break;
		case MenuServerDataMan.eItemKind.VOICE:
			{
				VoiceInfoData itemData = MonoSingleton<VoiceInfo>.instance.GetData(m_ItemID);

				for (int i = (int)eSprite.VOICE_BACK_ITEM; i <= (int)eSprite.VOICE_ITEM_DARK; ++i)
				{
					m_Sprite[i].GetComponent<Renderer>().enabled = true;
				}
				// ガチャボタンのアニメーションを終了させる
				for (int i = (int)eSprite.VOICE_BACK_ITEM; i <= (int)eSprite.VOICE_ITEM_DARK; ++ i)
				{ 
					m_Sprite[i].AnimPlay(0);
					m_Sprite[i].AnimSample();
				}

				{
					string dir      = "Ui/Textures/Gacha/gacha_get_01";
					string gachaGetTexture = "GachaGet_Voice_icon.png";
					m_Sprite[(int)eSprite.GET_ITEM_IMAGE].ChangeSpriteTexture(dir, gachaGetTexture, true);
				}

				// テキスト情報を更新
				{
					m_Text[(int)eText.GET_ITEM].SetText("ボイス\n" + "「" + itemData.m_Name + "」" + "を獲得した");
				}
			}
			break;
		}
	}

	//
	// 抽選アイテム獲得(10連回)描画
	//
	void SetDrawGetItemResult(bool changeProcess = false)
	{
		// Every sprite from GET_BACK through SKIP_ITEM is enabled for the multi-draw result.
		for (int i = (int)eSprite.GET_BACK; i <= (int)eSprite.SKIP_ITEM; ++i)
		{
			m_Sprite[i].GetComponent<Renderer>().enabled = true;
		}

		// 抽選ボタンのアニメーションを終了させる
		for (int i = (int)eSprite.GET_BACK; i <= (int)eSprite.SKIP_ITEM - 1; ++ i)
		{ 
			// All of these except SKIP_ITEM are reset to frame 0.
			m_Sprite[i].AnimPlay(0);
			m_Sprite[i].AnimSample();
		}

		// タップできるアニメを最終フレームで表示し続けたいので特別処理
		for (int i = (int)eSprite.SKIP_ITEM; i <= (int)eSprite.SKIP_ITEM; ++ i)
		{ 
			// SKIP_ITEM is stopped and its scale set to one, so it stays still at full size.
			m_Sprite[i].AnimStop(0);
			m_Sprite[i].transform.localScale = Vector3.one;
		}

		// 個別用
		for (int i = (int)eSprite.GET_ITEM_IMAGE; i <= (int)eSprite.GET_ITEM_IMAGE; ++i)
		{
			// The single-item image is hidden because the result grid replaces it.
			m_Sprite[i].GetComponent<Renderer>().enabled = false;
		}

		// タップボタンを表示
		for (int i = (int)eButton.GET_ITEM_BACK; i <= (int)eButton.GET_ITEM_BACK; ++i)
		{
			// The tap button is shown so the player can leave the result.
			m_Button[i].SetVisible(true);
		}

		// スキップボタンを非表示
		for (int i = (int)eButton.GET_ITEM_SKIP; i <= (int)eButton.GET_ITEM_SKIP; ++i)
		{
			// The skip button is hidden on the result screen.
			m_Button[i].SetVisible(false);
		}

		// ゲットしたアイテム情報
		MenuServerDataMan.GetGachaParam getData = MenuServerDataMan.GetComponent().GetGachaData();


		// One result slot is filled per drawn item. m_SpriteResult, m_IconResultLevel and
		// m_IconResultNewS must hold at least m_ItemMax entries.
		for (int i = 0; i < getData.m_ItemMax; ++i)
		{
			m_SpriteResult[i].SetVisible(true);

			// ゲットしたアイテムにあった描画処理
			switch (getData.m_ItemKindArray[i])
			{
			case MenuServerDataMan.eItemKind.MONEY:
				{
					string dir      = "Ui/Textures/Gacha/gacha_03";
					string gachaGetTexture = "gacha_button_coin2.png";
					m_SpriteResult[i].ChangeSpriteTexture(dir, gachaGetTexture, true);
				}
				break;
			case MenuServerDataMan.eItemKind.GOLD:
				{
					string dir      = "Ui/Textures/Gacha/gacha_03";
					string gachaGetTexture = "gacha_button_coin.png";
					m_SpriteResult[i].ChangeSpriteTexture(dir, gachaGetTexture, true);
				}
				break;
			case MenuServerDataMan.eItemKind.CONSUME_ITEM:
				{
					Texture texture = MonoSingleton<ConsumeItemInfo>.instance.GetDataIconTexture(getData.m_ItemIDArray[i], true);
					m_SpriteResult[i].SetTexture(texture);
					Rect uv = new Rect(0, 0, texture.width, texture.height);
					m_SpriteResult[i].SetUv(uv);
				}
				break;
			case MenuServerDataMan.eItemKind.EDIT_PARTS:
				{
					Texture texture = MonoSingleton<EditPartsInfo>.instance.GetDataIconTexture(getData.m_ItemIDArray[i], true);
					m_SpriteResult[i].SetTexture(texture);
					Rect uv = new Rect(0, 0, texture.width, texture.height);
					m_SpriteResult[i].SetUv(uv);
				}
				break;
			case MenuServerDataMan.eItemKind.TECHNIC:
				{
					SkillInfoData skillData = MonoSingleton<SkillInfo>.instance.GetData(getData.m_ItemIDArray[i]);

					// Eb, Ob, Sb, Itemは順番がずれてるので並び替え.
					string[] tec_icon = {
						"techiconL_02.png",
						"techiconL_01.png",
						"techiconL_03.png",
						"tag_icon03_off.png",
					};
					int tec_icon_index = (int)skillData.AttackAttribute;
					string dir      = DataPath.IMAGE_BATTLE + "skill_icon_2";
					string filename = tec_icon[tec_icon_index];
					m_SpriteResult[i].ChangeSpriteTexture(dir, filename, true);

					// The level badge shows the skill range, and two-platoon skills hide it.
					if (skillData.TwoPlatoonsFlag)
					{
						// ツープラトンはレベル表示なし.
						m_IconResultLevel[i].SetVisible(false);

					}
					else
					{
						m_IconResultLevel[i].SetVisible(true);
						m_IconResultLevel[i].ChangeDisp((int)skillData.SkillRange);
					}
				}
				break;
			case MenuServerDataMan.eItemKind.PERFORMANCE:
				{
					string dir      = "Ui/Textures/Gacha/gacha_get_01";
					string gachaGetTexture = "GachaGet_Performance_icon.png";
					m_SpriteResult[i].ChangeSpriteTexture(dir, gachaGetTexture, true);
				}
				break;
			case MenuServerDataMan.eItemKind.VOICE:
				{
					string dir      = "Ui/Textures/Gacha/gacha_get_01";
					string gachaGetTexture = "GachaGet_Voice_icon.png";
					m_SpriteResult[i].ChangeSpriteTexture(dir, gachaGetTexture, true);
				}
				break;
			}

			// The NEW badge is only shown here, never hidden, so its hidden state has to be set
			// before this runs.
			if (getData.m_NewArray[i])
			{
				// NEWを表示する
				m_IconResultNewS[i].SetVisible(true);
			}

		}

		// 獲得アイテムの数で位置補正処理が異なる
		float posYOffset = (getData.m_ItemMax <= 5) ? 80 : 0;
		// Results of five or fewer get an offset of 80 on every slot icon. For example, 5 items
		// are offset by 80 and 10 items by 0.
		for (int i = 0; i < getData.m_ItemMax; ++i)
		{
			m_SpriteResult[i].SetPosOffset(0, posYOffset);
			m_IconResultNewS[i].SetPosOffset(0, posYOffset);
			m_IconResultLevel[i].SetPosOffset(0, posYOffset);
		}
		
		// 説明テキストを表示
		m_Text[(int)eText.GET_ITEM].SetVisible(true);
		// Passing -1 hides the item detail icon until the player taps a result.
		SetDrawGetItemResultIcon(-1);	// 初期化で見えなくする
		string messageTemp = "アイコンをタッチすると\nゲットしたアイテムの説明が見れます。";
		m_Text[(int)eText.GET_ITEM].SetText(messageTemp);
	}
};
