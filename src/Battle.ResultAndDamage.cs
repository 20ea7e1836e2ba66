/*
 * Runs the end of a battle and each exchange of moves as a set of per-frame handlers that move on
 * by assigning m_Phase, often with m_NextPhase as the phase to enter after a fade. Timed steps add
 * Time.deltaTime to m_BattleWaitTime, which is zeroed before each timed phase. After the result
 * screen, a battle goes through an optional daily-champion or stage celebration, then FADE_OUT,
 * then NEXT_LEVEL. phaseNextLevel saves user data, resets cameras and the wrestler, and loads a
 * scene chosen by regulation, online and fight mode. For each exchange, getEnemySkillSlot picks
 * the enemy move and checkAttackDecision picks the attacker; getDamage and setDamage then read
 * m_AttackChara to apply stamina loss.
 */
using UnityEngine;
using System;

/// <summary>
/// バトル
/// </summary>
public partial class Battle : MonoBehaviour
{
	/// <summary>
	/// リザルト開始
	/// </summary>
	void phaseResultStart()
	{
		// The result screen gets the send data and bonus points before it starts, and
		// phaseResultWait then polls it with IsResult.
		m_BattleResult.SetData( m_SendData, m_BonusPointData );
		m_BattleResult.StartResult();
		m_Phase = ePhase.RESULT_WAIT;
	}

	/// <summary>
	/// リザルト待ち
	/// </summary>
	void phaseResultWait()
	{
		// Nothing changes until the result screen reports it is done. Daily champion and both
		// stage modes go to their own celebration phase with the timer zeroed, and every other
		// mode goes straight to fade-out.
		if( m_BattleResult.IsResult() )
		{
			// デイリー選手権なら勝った場合はベルトゲットの演出
			if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.DAILY_CHAMPION_MATCH )
			{
				m_Phase = ePhase.DAILY_CHAMPION_MATCH_START;
				// Zeroed here because the next phase measures its one-second hold from this value.
				m_BattleWaitTime = 0.0f;
			}
			// 新日ステージの場合はボス戦ならベルトゲットの演出
			else if
			(
				MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD
			||	MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS
			)
			{
				m_Phase = ePhase.ELLALIO_STAGE_START;
				m_BattleWaitTime = 0.0f;
			}
			else
			{
				m_Phase = ePhase.FADE_OUT;
				// phaseFadeOut copies m_NextPhase into m_Phase once the fade ends, so both fields
				// have to be set together.
				m_NextPhase = ePhase.NEXT_LEVEL;
			}
		}
	}

	/// <summary>
	/// デイリー選手権チャンピオン開始
	/// </summary>
	void phaseDailyChampionMatchStart()
	{
		// 負けたら敵キャラが勝つだけなので演出なし
		if( m_AttackChara == BattleConst.eCharaType.PLAYER )
		{
			// 勝つと練習またはAPを取得してたらベルトゲット
			bool isChampion = m_BattleResult.getChampion();
			// A win without the belt skips the flash, belt and confetti and goes straight to the
			// message.
			if( isChampion == false )
			{
				// ベルトを取ってない場合はAP取得してないので演出なしで終了
				m_Phase = ePhase.DAILY_CHAMPION_MATCH_MESSAGE_START;
			}
			else
			{
				// Waits one second before the white flash, returning early each frame until
				// m_BattleWaitTime reaches 1.0.
				m_BattleWaitTime += Time.deltaTime;
				if( m_BattleWaitTime < 1.0f )
				{
					return;
				}

				// 白フェードアウト
				MonoSingleton<FadeScreen>.instance.SetColor( 1.0f, 1.0f, 1.0f );
				// The colour is set to white before the fade is turned on, and the WhiteIn phase
				// then fades back in from this white screen.
				MonoSingleton<FadeScreen>.instance.SetFadeOn();

				// ベルトを出す
				m_Wrestler[0].SetChampionBelt( BattleConst.eChampionBelt.DAILY_CHAMPION );
				m_Wrestler[0].ChampionBeltVisible( true );

				// 選手権装着
				MonoSingleton<UserData>.instance.ChampionBelt = 7;

				// 紙吹雪
				Instantiate( Resources.Load( "effects/Paper" ) );

				// Zeroed here so later timed phases start counting from zero.
				m_Phase = ePhase.DAILY_CHAMPION_MATCH_WHITE_IN;
				m_BattleWaitTime = 0.0f;
			}
		}
		else
		{
			// 演出なしで終了
			m_Phase = ePhase.DAILY_CHAMPION_MATCH_MESSAGE_START;
		}
	}

	/// <summary>
	/// デイリー選手権白フラッシュイン
	/// </summary>
	void phaseDailyChampionMatchWhiteIn()
	{
		// FadeIn returns true once the fade-in has finished, and until then this phase repeats
		// each frame.
		if( MonoSingleton<FadeScreen>.instance.FadeIn() == true )
		{
			// テロップ表示
			m_BattleTelop.Play( BattleTelop.eType.CONGRATULATIONS, -1.0f );
			// The telop is started with -1.0f and is stopped explicitly after the three-second
			// hold in phaseDailyChampionMatchCongratulations.
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );

			m_Phase = ePhase.DAILY_CHAMPION_MATCH_CONGRATULATIONS;
			m_BattleWaitTime = 0.0f;
		}
	}

	/// <summary>
	/// デイリー選手権祝勝テロップ
	/// </summary>
	void phaseDailyChampionMatchCongratulations()
	{
		m_BattleWaitTime += Time.deltaTime;
		// Holds the congratulations telop for three seconds.
		if( m_BattleWaitTime < 3.0f )
		{
			return;
		}

		// テロップを消す
		m_BattleTelop.Stop( BattleTelop.eType.CONGRATULATIONS );

		m_Phase = ePhase.DAILY_CHAMPION_MATCH_MESSAGE_START;
	}

	/// <summary>
	/// デイリー選手権メッセージ開始
	/// </summary>
	void phaseDailyChampionMatchMessageStart()
	{
		// The text depends on three outcomes: a loss, a win without the belt, or a win with the
		// belt.
		string messageText = string.Empty;
		if( m_AttackChara == BattleConst.eCharaType.PLAYER )
		{
			// 勝つとベルトゲットかどうかで変わる
			bool isChampion = m_BattleResult.getChampion();
			if( isChampion == false )
			{
				messageText = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.B_MESSAGE_DAILY_CHAMPION_WIN_OVER_TIME );
			}
			else
			{
				messageText = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.B_MESSAGE_DAILY_CHAMPION_WIN_GET_BELT );
				// Only the belt path resets the fade colour to black, replacing the white set for
				// the flash, so the later FADE_OUT goes to black.
				MonoSingleton<FadeScreen>.instance.SetColor( 0.0f, 0.0f, 0.0f );
			}
		}
		else
		{
			messageText = MonoSingleton<ProgramTextMan>.instance.GetText( ProgramTextMan.eTarget.B_MESSAGE_DAILY_CHAMPION_LOSE );
		}
		// The window and the text are both centred on the same point, 480 by 320.
		m_WindowMessage.SetPosition( 480.0f, 320.0f, -1.0f );
		m_WindowMessage.SetSize( 520.0f, 280.0f );
		m_MessageText.SetVisible( true );
		m_MessageText.SetText( messageText );
		m_MessageText.SetPosition( new Vector2( 480.0f, 320.0f ) );
		// Opened with an empty title, and a menu sound effect is played with it.
		m_WindowMessage.Open( string.Empty, true );
		MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_001 );

		m_Phase = ePhase.DAILY_CHAMPION_MATCH_MESSAGE_WAIT;
	}

	/// <summary>
	/// デイリー選手権メッセージ待ち
	/// </summary>
	void phaseDailyChampionMatchMessageWait()
	{
		// メッセージを表示している間は入力待ち
		if( m_WindowMessage.IsOpen() == true )
		{
			// Mouse button 0 starts the close. The handler returns every frame while the window is
			// open, so the phase cannot move on until the window is closed.
			if( Input.GetMouseButtonDown( 0 ) == true )
			{
				m_WindowMessage.Close( true );
			}
			return;
		}

		// If the window is neither open nor reported closed, this frame does nothing and the check
		// runs again on the next frame.
		if( m_WindowMessage.IsClose() == true )
		{
			m_Phase = ePhase.FADE_OUT;
			m_NextPhase = ePhase.NEXT_LEVEL;
		}
	}

	/// <summary>
	/// 新日ステージ開始
	/// </summary>
	void phaseEllaLioStageStart()
	{
		// 自分の勝ちで、ベルトがかかっているなら
		if( m_AttackChara == BattleConst.eCharaType.PLAYER )
		{
			// The celebration plays only when the player won and EllaLioStageBigMatch is set, and
			// every other case goes straight to fade-out.
			if( MonoSingleton<UserData>.instance.EllaLioStageBigMatch == true )
			{
				m_BattleTelop.Play( BattleTelop.eType.CONGRATULATIONS, -1.0f );
				MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );

				m_Phase = ePhase.ELLALIO_STAGECONGRATULATIONS;
				m_BattleWaitTime = 0.0f;
			}
			else
			{
				m_Phase = ePhase.FADE_OUT;
				m_NextPhase = ePhase.NEXT_LEVEL;
			}
		}
		// 自分が負けたら演出なしで報酬処理
		else
		{
			m_Phase = ePhase.FADE_OUT;
			m_NextPhase = ePhase.NEXT_LEVEL;
		}
	}

	/// <summary>
	/// 祝勝表示
	/// </summary>
	void phaseEllaLioStageCongratulations()
	{
		// Same three-second hold as the daily champion congratulations.
		m_BattleWaitTime += Time.deltaTime;
		if( m_BattleWaitTime < 3.0f )
		{
			return;
		}

		// テロップを消す
		m_BattleTelop.Stop( BattleTelop.eType.CONGRATULATIONS );

		// 次の処理へ
		m_Phase = ePhase.FADE_OUT;
		m_NextPhase = ePhase.NEXT_LEVEL;
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	void phaseFadeIn()
	{
		if( MonoSingleton<FadeScreen>.instance.FadeIn() == true )
		{
			// Hands over to m_NextPhase, which has to be set before this phase is entered.
			m_Phase = m_NextPhase;
		}
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	void phaseFadeOut()
	{
		if( MonoSingleton<FadeScreen>.instance.FadeOut() == true )
		{
			m_Phase = m_NextPhase;
		}
	}

	/// <summary>
	/// チュートリアル終了のフェードアウト
	/// </summary>
	void phase_Tutorial_FadeOut ()
	{
		// Unlike phaseFadeOut, this also calls phaseNextLevel in the same frame once the fade
		// finishes.
		if (MonoSingleton<FadeScreen>.instance.FadeOut() == true) {
			m_Phase = m_NextPhase;
			phaseNextLevel ();
		}
	}

	/// <summary>
	/// ネットワーク切断時の処理
	/// </summary>
	void phase_Network_Disconnect ()
	{
		// m_phase_network_error runs a small state machine: 0 sends the request, 1 waits up to 3 s
		// for a reply, 2 waits a further 6 s, and 3 waits for a black fade-out. Every path that
		// finishes resets it to 0.
		switch(m_phase_network_error){
		case 0:
			Debug.Log(
				"Battle : 切断されたのでキャンセル : my ap[" + MonoSingleton<UserData>.instance.ActionPoint + "] mode[" + MonoSingleton<UserData>.instance.FightMode
				+ "] match[" + (UserData.eOnlineMatch)MonoSingleton<UserData>.instance.NetworkBattle_Mode
				+ "] cpu online[" + m_flg_Network_ComBattle + "]");

			// With full AP, CureStartAt is set to null before UserData is serialised into the
			// request body.
			if( MonoSingleton<UserData>.instance.ActionPoint >= MonoSingleton<UserData>.instance.MaxActionPoint ) {
				MonoSingleton<UserData>.instance.CureStartAt = null;
			}
			// Sends stub ID0202 with the current user data as JSON, then moves to state 1 with its
			// timer at zero.
			MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0202, new string[]{ MonoSingleton<UserData>.instance.GetNetBodyJson()});
			m_phase_network_error = 1;
			m_delay_network_error = 0.0f;
			break;

		case 1:
			m_delay_network_error += Time.deltaTime;
			// After more than 3 seconds, state 2 is entered whatever the request did.
			if(m_delay_network_error > 3.0f){// 念のためタイムアウトを入れる.
				m_phase_network_error = 2;
				m_delay_network_error = 0.0f;
				break;
			}
			// A finished but unsuccessful request leaves the state at 1 until the timeout. When
			// ErrorWait returns true before the request ends, the state goes back to 0, which
			// sends the request again.
			if(MonoSingleton<NetworkUtility>.instance.IsEnd()){
				if(MonoSingleton<NetworkUtility>.instance.IsSuccess()){
					m_phase_network_error = 2;
				}
			} else if( MonoSingleton<NetworkUtility>.instance.ErrorWait(GameConstants.eMenuID.NULL, null) ) {
				// 通信失敗
				m_phase_network_error = 0;
			}
			break;

		case 2:
			m_delay_network_error += Time.deltaTime;
			// The timer restarted at zero, so this waits more than 6 s. If the fade-out has
			// already finished, the scene changes now; otherwise a black fade is set up and state
			// 3 waits for it.
			if(m_delay_network_error > 6.0f){
				if(MonoSingleton<FadeScreen>.instance.IsFinishFadeOut()){
					m_Phase = m_NextPhase;
					phaseNextLevel();
					m_phase_network_error = 0;
				} else {
					m_phase_network_error = 3;
					MonoSingleton<FadeScreen>.instance.SetColor(0.0f, 0.0f, 0.0f);
				}
			}
			break;

		case 3:
			// フェードアウト待ち
			if(MonoSingleton<FadeScreen>.instance.FadeOut()) {
				m_Phase = m_NextPhase;
				phaseNextLevel();
				m_phase_network_error = 0;
			}
			break;
		}
	}

	/// <summary>
	/// バトル終了後に次のシーンへ遷移
	/// </summary>
	void phaseNextLevel()
	{
		// These are set for every battle. The result is WIN when the player is the attacker at
		// this point, and LOSE otherwise.
		MonoSingleton<UserData>.instance.TutorialBattle = true;								// 初めてのバトル終了フラグ
		MonoSingleton<UserData>.instance.TutorialStep = 12;									// 次のステップ.
		MonoSingleton<UserData>.instance.BattleResult = (m_AttackChara == BattleConst.eCharaType.PLAYER) ? UserData.eBattleResult.WIN : UserData.eBattleResult.LOSE;

		// In a tutorial, BattleResult is replaced by NULL, and tutorial number 1 also sets
		// TutorialFirstTagBattle.
		if( m_flg_Tutorial ) {
			//	1戦目タグなら次の画面に進まず一旦セーブ.
			if(m_Tutorial_No == 1){
				MonoSingleton<UserData>.instance.TutorialFirstTagBattle = true;
			}
			// This runs before the stage 1 check below, so a tutorial battle is never counted as a
			// loss there.
			MonoSingleton<UserData>.instance.BattleResult = UserData.eBattleResult.NULL;
		}

		// 直前の戦闘タイプを覚えておく
		MonoSingleton<UserData>.instance.LastFinishFightMode = MonoSingleton<UserData>.instance.FightMode;

		// バトル終了時にチュートリアルフラグが立っている場合は連戦チュートリアルを行わずスキップする
		TutorialMan.TogetherTutorialFlag();

		// リセットしていた戦闘脱出コントロールを戻す
		MonoSingleton<GlobalScriptMan>.instance.SetDisableEscape( false );

		// ステージ1のボスに負けた回数を数える.
		if( MonoSingleton<UserData>.instance.StageNumber == 1							// ステージ1で
		&&	MonoSingleton<UserData>.instance.NetworkMatch_Mode == 0 &&					// シングル戦で
		MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.BOSS &&	// ボスと戦って
		MonoSingleton<UserData>.instance.BattleResult == UserData.eBattleResult.LOSE	// 負けたなら
		)
		{
			// Increases only for a loss to the boss in a single (NetworkMatch_Mode 0) stage 1
			// battle.
			MonoSingleton<UserData>.instance.LoseStage1DrarirenCount++;
		}

		// Saves after the result, tutorial, last fight mode and loss counter fields above have
		// been updated.
		MonoSingleton<UserData>.instance.Save();

		MonoSingleton<GameBgmMan>.instance.Stop();

		// アニメーションを全部止める
		m_BattleCamera.AnimationAllStop();
		m_BattleCamera.ClearTransform();
		// アニメーションを全部除去
		m_BattleCamera.RemoveBattleAnimationClip();
		// Stops and removes camera and player animations before the wrestler object is moved away.
		removePlayerAnimation();

		// バトル終了時にレスラーを非表示位置に戻す
		m_WrestlerObject[m_PlayerWrestlerIndex].transform.localPosition = MenuCommon.WRESTLER_HIDE_POSITION;
		m_WrestlerObject[m_PlayerWrestlerIndex].transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
		m_Wrestler[m_PlayerWrestlerIndex].AnimationStop();

		// 新日ステージ関連をここで削除する
		if
		(
			MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD ||
			MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS
		)
		{
			// ベルトを戻す.
			if( MonoSingleton<UserData>.instance.EllaLioStageBossBelt >= 2 )
			{
				// 今装着しているベルトを外す
				m_Wrestler[0].RemoveChampionBelt();
				// When EllaLioStageBossBelt is 2 or more, the worn belt is removed. It is put back
				// only when ChampionBelt is 2 or more.
				Debug.Log("新日ステージでベルト解除[" + MonoSingleton<UserData>.instance.EllaLioStageBossBelt + "] 通常時ベルト[" + MonoSingleton<UserData>.instance.ChampionBelt + "]" );

				// 以下の選手権ベルトでは一旦外したまま.
				if( MonoSingleton<UserData>.instance.ChampionBelt >= 2 )
				{
					// The stored value is offset by 2 to get the enum value; for example,
					// ChampionBelt 5 equips eChampionBelt value 3.
					int belt = MonoSingleton<UserData>.instance.ChampionBelt - 2;
					m_Wrestler[0].SetChampionBelt( (BattleConst.eChampionBelt)belt );
					Debug.Log("新日ステージ終了で通常のベルトを装着[" + MonoSingleton<UserData>.instance.ChampionBelt + "]" );
				}
			}
		}

		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD ||
			MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS){
			// 戦ったことを保存
			MonoSingleton<UserData>.instance.EllaLioStagePlayedBattle = true;
		}

		// カメラリセット
		MonoSingleton<GameCameraMan>.instance.CameraAnimationPosReset();
        //３Dカメラ
        Camera cameraComponent = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_3D );
		// Both the 3D camera and the effect camera are returned to their local origin with zero
		// rotation.
		cameraComponent.gameObject.transform.localPosition = Vector3.zero;
		cameraComponent.gameObject.transform.localRotation = Quaternion.Euler( new Vector3(0.0f,0.0f,0.0f) );
		//エフェクトカメラ
		cameraComponent = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.CAMERA_EFFECT );
		cameraComponent.gameObject.transform.localPosition = Vector3.zero;
		cameraComponent.gameObject.transform.localRotation = Quaternion.Euler( new Vector3(0.0f,0.0f,0.0f) );

		// ベルト戻す
		m_Wrestler[m_PlayerWrestlerIndex].ChampionBeltVisible( true );

		// サポーターを付ける
		m_Wrestler[m_PlayerWrestlerIndex].TakeOnSupporter();

		// キャッシュをクリアしてから遷移
		MonoSingleton<GameDataMan>.instance.CacheClear();

		// 先に黒くしておく
		MonoSingleton<FadeScreen>.instance.SetColor( 0.0f, 0.0f, 0.0f );

		// G1
		if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 5 ) {
			// Regulation modes 5, 4 and 6 are checked before the generic positive-mode branch, so
			// they never reach the regulation maps. Each map branch sets that scene's static
			// s_SourceScene to BATTLE before calling LoadLevel.
			MapG1.s_SourceScene = MapG1.eNextScene.BATTLE;
			Application.LoadLevel("MapG1");
		}
		// レイド
		else if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 4 ) {
			// NetworkMatch_Mode 1 picks the tag version of each map, here and in the branches
			// below.
			if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1) {	// タッグ
				MapRaidTag.s_SourceScene = MapRaidTag.eNextScene.BATTLE;
				Application.LoadLevel("MapRaidTag");
			}
			else{
				MapRaid.s_SourceScene = MapRaid.eNextScene.BATTLE;
				Application.LoadLevel("MapRaid");
			}
		}
		// スター
		else if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 6 ) {
			if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1) {	// タッグ
				MapStarTag.s_SourceScene = MapStarTag.eNextScene.BATTLE;
				Application.LoadLevel("MapStarTag");
			}
			else{
				MapStar.s_SourceScene = MapStar.eNextScene.BATTLE;
				Application.LoadLevel("MapStar");
			}
		}

		// ネットワーク大会
		else if (MonoSingleton<UserData>.instance.NetworkRegulation_Mode > 0) {
			// Reached by any positive regulation mode other than 4, 5 and 6.
			if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1) {	// タッグ
				MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.BATTLE;
				Application.LoadLevel("MapRegulationTag");
			} else {
				MapRegulation.s_SourceScene = MapRegulation.eNextScene.BATTLE;
				Application.LoadLevel("MapRegulation");
			}
		}
		else if (MonoSingleton<UserData>.instance.OnlineBattle == true) {
			// An online tournament battle (m_flg_OnlineBattle with NetworkBattle_Mode 2) goes to
			// the same regulation maps as the regulation modes.
			if ( m_flg_OnlineBattle && MonoSingleton<UserData>.instance.NetworkBattle_Mode == 2 ) {	// 大会
				if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1) {	// タッグ
					MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.BATTLE;
					Application.LoadLevel("MapRegulationTag");
				} else {
					MapRegulation.s_SourceScene = MapRegulation.eNextScene.BATTLE;
					Application.LoadLevel("MapRegulation");
				}
			} else if (MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1) {	// タッグ
				MapOnlineTag.s_SourceScene = MapOnlineTag.eNextScene.BATTLE;
				Application.LoadLevel("MapOnlineTag");
			} else {
				MapOnline.s_SourceScene = MapOnline.eNextScene.BATTLE;
				Application.LoadLevel("MapOnline");
			}
		}
		// 通常オンライン
		else if( m_flg_OnlineBattle && MonoSingleton<UserData>.instance.NetworkBattle_Mode == 2 ) {	// 大会
			// Reached only when OnlineBattle is false, with the same tournament test as above.
			if(MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1) {	// タッグ
				MapRegulationTag.s_SourceScene = MapRegulationTag.eNextScene.BATTLE;
				Application.LoadLevel("MapRegulationTag");
			}
			else{
				MapRegulation.s_SourceScene = MapRegulation.eNextScene.BATTLE;
				Application.LoadLevel("MapRegulation");
			}
		}
		// チャンピオンマッチ
		else if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.DAILY_CHAMPION_MATCH ) {
			// A daily champion match returns to MainMenu, whatever NetworkMatch_Mode is.
			Application.LoadLevel("MainMenu");
		}
		else if (MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_UNDERCARD ||
		         MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ELLALIO_STAGE_BOSS){
			Application.LoadLevel("EllaLioStage");
		}
		else if( MonoSingleton<UserData>.instance.NetworkMatch_Mode == 1 ) {	// タッグ
			// Plain battles go to the tag map menu or to the normal map menu.
			Application.LoadLevel("MapMenuTag");
		}
		else {
			Application.LoadLevel("MapMenu");
		}
	}

/***************************************************/
	/// <summary>
	/// バトルUIのベースの表示切替
	/// </summary>
	void battleUiBaseVisible( bool visible )
	{
		// The background, rule, names, HP bar and skill icons are shown or hidden together.
		m_BattleBg.SetVisible( visible );
		m_BattleRule.SetVisible( visible );

		m_PlayerName.SetVisible( visible );
		m_EnemyName.SetVisible( visible );
		m_BattleHpBar.SetVisible( visible );
		m_SkillIcon.SetVisible( visible );

		// Hiding uses the overload with no slot to hide every player power at once. Showing goes
		// through slots 0 to 2 and skips any slot whose icon count is 0.
		if( !visible ){
			m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, visible );
		} else {
			for( int i = 0; i < 3; i++ )
			{
				//スキルIconのカウント数がゼロのパワーは表示しない
				if( m_SkillIcon.GetSkillCount( BattleConst.eCharaType.PLAYER, i ) == 0 ){ continue; }
				m_SkillPower.SetVisible( BattleConst.eCharaType.PLAYER, visible, i );
			}
		}
		// The enemy side follows the same rule as the player side.
		if( !visible ){
			m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, visible );
		} else {
			for( int i = 0; i < 3; i++ )
			{
				//スキルIconのカウント数がゼロのパワーは表示しない
				if( m_SkillIcon.GetSkillCount( BattleConst.eCharaType.ENEMY, i ) == 0 ){ continue; }
				m_SkillPower.SetVisible( BattleConst.eCharaType.ENEMY, visible, i );
			}
		}
	}

	/// <summary>
	/// 相手のスロットで技を選択
	/// </summary>
	/// <returns>選んだスロット</returns>
	int getEnemySkillSlot()
	{
		// Stays 0 when the tutorial branch matches neither tutorial case below.
		int skillSlot = 0;
		// The server gives the move only in a real online battle, not in an online CPU battle
		// (m_flg_Network_ComBattle); all other battles use the AI or the tutorial script.
		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && m_flg_Network_ComBattle == false)	// オンラインバトル
		{
			// サーバから相手の技を取得
			skillSlot = MonoSingleton<NetworkUtility>.instance.GetBattleSkillSlot();

			// 技の回数設定
			if( skillSlot != -1 && skillSlot != 3 && 0 <= skillSlot && skillSlot <= 2 )
			{
				// Only slots 0 to 2 lower the shown count, and never below zero: a count of 1
				// becomes 0, and 0 stays 0.
				int count = m_SkillIcon.GetSkillCount( BattleConst.eCharaType.ENEMY, skillSlot );
				count--;
				if( count < 0 )
				{
					count = 0;
				}
				m_SkillIcon.SetSkillCount( BattleConst.eCharaType.ENEMY, skillSlot, count );
			}

			// 技成功判定
			if( skillSlot == 11 )	// タグ
			{
				// Only tag (slot 11) can fail, so every other slot counts as a success.
				m_EnemySkillSuccess = MonoSingleton<NetworkUtility>.instance.IsSkillSuccess();
			}
			else
			{
				// タグ以外は技都合判定はなし
				m_EnemySkillSuccess = true;
			}
		}
		else
		{
			// AIから取る
			if( m_flg_Tutorial ){
				// チュートリアル用の操作 
				if( m_Tutorial_No == 0 ){
					// Tutorial 0 follows its steps; for example, step 1 gives slot 0.
					skillSlot = m_Tutorial_Step - 1;
				} else if( m_Tutorial_No == 1 && m_Tutorial_Step == 2 ){
					// Tutorial 1, step 2 always tags successfully and returns early, so the skill
					// count is not updated.
					skillSlot = 11;	// タグ
					m_EnemySkillSuccess = true;
					return skillSlot;
				}
			} else {
				// Outside tutorials, the AI of the current enemy wrestler picks the slot.
				skillSlot = m_BattleAi[m_EnemyWrestlerIndex].GetSlot();
			}

			// 技の回数設定
			if( skillSlot != 3 )
			{
				// The count is copied from the AI's own count rather than lowered here, and slot 3
				// is skipped.
				m_SkillIcon.SetSkillCount( BattleConst.eCharaType.ENEMY, skillSlot, m_BattleAi[m_EnemyWrestlerIndex].GetSkillCount( skillSlot ) );
			}

			// 技成功判定
			if( skillSlot == 11 )	// タグ
			{
				// 相手のランダムを取る
				int randum = UnityEngine.Random.Range( 0, 100 );
				MenuServerDataMan.TagTeamParam data = MonoSingleton<UserData>.instance.EnemyTagTeamData;
				int skillId = m_Wrestler[m_EnemyWrestlerIndex].GetSkillId( skillSlot );
				// Random.Range(0, 100) with ints gives 0 to 99, and a roll below the mistake
				// percent is a failure. For example, a percent of 30 makes rolls 0 to 29 fail, a
				// 30% chance.
				int probability = MonoSingleton<SkillInfo>.instance.GetMistakePercent( skillId, data.m_FriendshipPoint, -1 );
				// 確率未満なら失敗
				m_EnemySkillSuccess = ( randum < probability ) ? false : true;
			}
			else
			{
				// タグ以外は技都合判定はなし
				m_EnemySkillSuccess = true;
			}
		}
		return skillSlot;
	}

	/// <summary>
	/// 攻撃判定
	/// </summary>
	BattleConst.eCharaType checkAttackDecision()
	{
		// The player is the default and is returned unchanged only through the paths below.
		BattleConst.eCharaType ret = BattleConst.eCharaType.PLAYER;

		//じゃんけんルールでの判定、基本ルールから独立させる
		if(m_BattleJankenFlag){

			//グラップ対決になった場合

			//相手が掴む行動の場合、こちらが掴みを取らない限りなんでも自分のターン
			if( m_EnemySkillSlot == 3 ){

				// 攻撃側は自分
				ret = BattleConst.eCharaType.PLAYER;

				// The enemy's slot 3 is checked first, so when both sides pick slot 3 the player
				// attacks.
				return ret;

			//自分が掴みがだった場合こちらが相手のターン
			} else if ( m_PlayerSkillSlot == 3 ){	

				// 攻撃側は相手
				ret = BattleConst.eCharaType.ENEMY;

				return ret; 
			}

			//結果が決まる行動の場合、結果から攻撃側を決定する
			BattleConst.eAttackAttribute PlayerAtk = m_Wrestler[m_PlayerWrestlerIndex].GetAttackAttribute(m_PlayerSkillSlot);	//プレイヤースキル攻撃属性
			BattleConst.eAttackAttribute EnemyAtk =  m_Wrestler[m_EnemyWrestlerIndex].GetAttackAttribute(m_EnemySkillSlot);	//エネミースキル攻撃属性

			//各属性のじゃんけん判定
			//グーパーチョキ .. BattleConst.eAttackAttribute enum順
			//　　　 自分属性[ABS][0-2]
			//エ[0][0,-1,1,0]
			//ネ[1][1,0,-1,0]
			//ミ[2][-1,1,0,0]
			//属[3][0, 0, 0,0]

			//属性
			int[,] Janken_ResultData = new int[,]
			{
				{ 0,-1, 1, 0},
				{ 1, 0,-1, 0},
				{-1, 1, 0, 0},
				{ 0, 0, 0, 0}
			};

			//各属性の勝敗を算出
			int Janken_Result = Janken_ResultData[(int)PlayerAtk,(int)EnemyAtk];

			//出力
			if (Janken_Result > 0) {
				ret = BattleConst.eCharaType.PLAYER;
			} else if (Janken_Result < 0) {
				ret = BattleConst.eCharaType.ENEMY;
			} else {
				// MAX marks a draw, which falls through to the damage comparison below.
				ret = BattleConst.eCharaType.MAX;
			}

			Debug.Log(
				"じゃんけんで攻撃側決定: 自分技[" + m_PlayerSkillSlot + "] 属性[" + PlayerAtk
				+ "] 敵技[" + m_EnemySkillSlot + "] 属性[" + EnemyAtk
				+ "] 勝敗[" + Janken_Result
				+ "] 攻撃者[" + ret + "]"
			);

			//ドロー以外なら決定
			if( ret != BattleConst.eCharaType.MAX ){
				// Only a clear janken result returns here; a draw, or janken being off, decides by
				// damage.
				return ret;
			}
		}

		// ダメージを算出
		// 自分の攻撃がスマくて技は自分
		float playerDamage = m_Wrestler[m_PlayerWrestlerIndex].GetAttackDamage( m_PlayerSkillSlot, m_Wrestler[m_EnemyWrestlerIndex].GetAttackAttribute( m_EnemySkillSlot ) );
		// 相手の攻撃がスマくて技は相手
		float enemyDamage = m_Wrestler[m_EnemyWrestlerIndex].GetAttackDamage( m_EnemySkillSlot, m_Wrestler[m_PlayerWrestlerIndex].GetAttackAttribute( m_PlayerSkillSlot ) );

		// 特殊を使っていたら技ボーナスが付く
		if( m_SkillIcon.Get_Select_SpecialSkill() ) {
			// The player's special-skill gain multiplies the damage used for this comparison.
			playerDamage *= m_SkillIcon.Get_SpecialSkill_Gain();
		}

		// Online, the enemy gain comes from the server. In regulation mode 3 it is ×1.5 only on a
		// special-skill turn when the enemy used m_EnemySpecialSkillSlot; for example, 40 becomes
		// 60.
		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && m_flg_Network_ComBattle == false)	// オンラインバトル
		{
			// 特殊を使っていたら技ボーナスが付く(技カウントがなくなった時だけ)
			enemyDamage *= MonoSingleton<NetworkUtility>.instance.GetSpecialGain();
		}
		else if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 3 ) {	// スペシャルマッチ
			if( m_SkillIcon.GetSpecialSkillTurn() ) {
				if( m_EnemySkillSlot == m_EnemySpecialSkillSlot ) {
					enemyDamage *= 1.5f;
				}
			}
		}

		BattleConst.eCharaType ret1;
		// オンラインバトル
		if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && m_flg_Network_ComBattle == false)
		{
			// ダメージが大きい方が攻撃側
			int damage1 = (int)playerDamage;
			int damage2 = (int)enemyDamage;
			// The player's selection time is scaled by 10000 and truncated so it can be compared
			// with the server's integer value. The smaller time wins, and an exact tie goes to
			// whichever side GetParent marks as parent.
			int skillSelectTime = (int)(m_OnlineSkillSelectTimeSave*10000);

			if( damage1 == damage2 )
			{
				// ダメージが同じなら技の決定が早い方
				if( skillSelectTime == MonoSingleton<NetworkUtility>.instance.GetSkillSelectTime() ) {
					// 全く一緒のタイミングは親子
					if( MonoSingleton<NetworkUtility>.instance.GetParent() ){
						ret1 = BattleConst.eCharaType.PLAYER;
					} else {
						ret1 = BattleConst.eCharaType.ENEMY;
					}
				} else if( skillSelectTime < MonoSingleton<NetworkUtility>.instance.GetSkillSelectTime() ) {
					ret1 = BattleConst.eCharaType.PLAYER;
				} else{
					ret1 = BattleConst.eCharaType.ENEMY;
				}
			}
			else if( damage1 > damage2 )
			{
				ret1 = BattleConst.eCharaType.PLAYER;
			}
			else
			{
				ret1 = BattleConst.eCharaType.ENEMY;
			}
		}
		else
		{
			int damage1 = (int)playerDamage;
			int damage2 = (int)enemyDamage;
			// Offline, equal truncated damage goes to the player.
			if( damage1 >= damage2 )
			{
				ret1 = BattleConst.eCharaType.PLAYER;
			}
			else
			{
				ret1 = BattleConst.eCharaType.ENEMY;
			}
		}

		return ret1;
	}

	/// <summary>
	/// ダメージ
	/// </summary>
	float[] getDamage()
	{
		// The array is indexed by the PLAYER and ENEMY enum values cast to int, and getDamage
		// reads m_AttackChara, so the attacker has to be decided first.
		float[] damage = new float[2];

		if( m_AttackChara == BattleConst.eCharaType.PLAYER )
		{
			// For attacker slot 4 the damage comes straight from the attacking skill's data,
			// without attribute or special gain, and the other side gets 0.
			if( m_PlayerSkillSlot == 4 ) {	// プレイヤー攻撃の場合で、しかもプレイヤーがグラップックの場合.
				damage[ (int)BattleConst.eCharaType.PLAYER ] = MonoSingleton<SkillInfo>.instance.GetData( m_PlayerAttackSkill ).Damage;
				damage[ (int)BattleConst.eCharaType.ENEMY ] = 0f;
			}
			else {
				// 自分の攻撃がスマくて技は自分	
				damage[ (int)BattleConst.eCharaType.PLAYER ] = m_Wrestler[m_PlayerWrestlerIndex].GetAttackDamage( m_PlayerSkillSlot, m_Wrestler[m_EnemyWrestlerIndex].GetAttackAttribute( m_EnemySkillSlot ) );
				// Each side's damage is computed against the other side's attribute, and only the
				// player's damage gets the special-skill gain in this branch.
				damage[ (int)BattleConst.eCharaType.ENEMY ] = m_Wrestler[m_EnemyWrestlerIndex].GetAttackDamage( m_EnemySkillSlot, m_Wrestler[m_PlayerWrestlerIndex].GetAttackAttribute( m_PlayerSkillSlot ) );
				if( m_SkillIcon.Get_Select_SpecialSkill() ) {
					damage[ (int)BattleConst.eCharaType.PLAYER ] *= m_SkillIcon.Get_SpecialSkill_Gain();
				}
			}
		}
		else
		{
			if( m_EnemySkillSlot == 4 ) {	// 敵攻撃の場合で、しかも敵がグラップなら.
				damage[ (int)BattleConst.eCharaType.ENEMY ] = MonoSingleton<SkillInfo>.instance.GetData( m_EnemyAttackSkill ).Damage;
				damage[ (int)BattleConst.eCharaType.PLAYER ] = 0f;
			} else {
				// 相手の攻撃がスマくて技は相手	
				damage[ (int)BattleConst.eCharaType.ENEMY ] = m_Wrestler[m_EnemyWrestlerIndex].GetAttackDamage( m_EnemySkillSlot, m_Wrestler[m_PlayerWrestlerIndex].GetAttackAttribute( m_PlayerSkillSlot ) );
				// For an enemy attack, the enemy's damage gets the same online or mode 3 bonus as
				// in checkAttackDecision, while the player's damage gets no special gain.
				damage[ (int)BattleConst.eCharaType.PLAYER ] = m_Wrestler[m_PlayerWrestlerIndex].GetAttackDamage( m_PlayerSkillSlot, m_Wrestler[m_EnemyWrestlerIndex].GetAttackAttribute( m_EnemySkillSlot ) );

				// 特殊技ならボーナス
				if( MonoSingleton<UserData>.instance.FightMode == BattleConst.eFightMode.ONLINE && m_flg_Network_ComBattle == false)	// 対オンラインバトル
				{
					// 特殊を使っていたら技ボーナスが付く(技カウントがなくなった時だけ)
					damage[ (int)BattleConst.eCharaType.ENEMY ] *= MonoSingleton<NetworkUtility>.instance.GetSpecialGain();
				}
				else if( MonoSingleton<UserData>.instance.NetworkRegulation_Mode == 3 ) {	// スペシャルマッチ
					if( m_SkillIcon.GetSpecialSkillTurn() ) {
						if( m_EnemySkillSlot == m_EnemySpecialSkillSlot ) {
							damage[ (int)BattleConst.eCharaType.ENEMY ] *= 1.5f;
						}
					}
				}
			}
		}

		// ダメージ通知
		m_WrestlerDamage[0] = damage[0];
		// The pair is stored in m_WrestlerDamage as well as returned.
		m_WrestlerDamage[1] = damage[1];
		return damage;
	}

	/// <summary>
	/// ダメージ設定
	/// </summary>
	void setDamage()
	{
		// Recomputes damage through getDamage, so m_AttackChara must already hold the attacker.
		float[] damage = getDamage();

		float damage1 = damage[ (int)BattleConst.eCharaType.PLAYER ];
		float damage2 = damage[ (int)BattleConst.eCharaType.ENEMY ];

		if( m_AttackChara == BattleConst.eCharaType.PLAYER )
		{
			// グラップックの場合.
			if
				( m_PlayerSkillSlot == 4 &&
					m_EnemySkillSlot == 11 &&
					!m_EnemySkillSuccess )
			{
				// 相手に直接ダメージを与える
				int enemyWrestlerIndex = getNextWrestlerIndex( BattleConst.eCharaType.ENEMY );
				// When slot 4 meets a failed tag (slot 11), the target is
				// getNextWrestlerIndex(ENEMY) rather than m_EnemyWrestlerIndex.
				float nokori = m_Wrestler[ enemyWrestlerIndex ].GetStamina();
				// Stamina below 0.01 lowers the AI escape point before any damage is applied.
				if( nokori < 0.01f )
				{
					// 残りスタミナがない
					m_BattleAi[enemyWrestlerIndex].Dec_EscapeCertifyPoint();
				}

				// Damage is clamped to the remaining stamina, and an exact match also flags HP as
				// empty. For example, stamina 30 and damage 45 become damage 30, stamina 0 and
				// m_EnemyHpEmpty true.
				if( damage1 >= nokori )
				{
					// ピッタリHP0になるようにケツ合わせ
					damage1 = nokori;
					// HPを使い切った
					m_EnemyHpEmpty = true;
				}
				if( damage1 > 0.0f )
				{
					float stamina = nokori - damage1;
					float baseStamina = m_Wrestler[ enemyWrestlerIndex ].GetBaseStamina();
					// The gauge ratio is damage divided by base stamina, capped at 1; for example,
					// 30 against a base of 100 gives 0.3.
					float ratio = damage1 / baseStamina;
					if( ratio > 1.0f )
					{
						// ゲージを超えてダメージ判定をしている為(サポーターなくてもゲージいっぱい減る)1以上にならないように制限
						ratio = 1.0f;
					}
					m_Wrestler[ enemyWrestlerIndex ].SetStamina( stamina );
					m_WrestlerDamageRatio[ enemyWrestlerIndex ] = ratio;
				}
				else
				{
					// Zero damage, including a clamp to stamina that is already 0, leaves stamina
					// untouched and sets the ratio to 0.
					m_WrestlerDamageRatio[ enemyWrestlerIndex ] = 0f;
				}
				// AddRealDamage receives the unclamped damage[0], not the clamped damage1.
				m_Wrestler[ enemyWrestlerIndex ].AddRealDamage(damage[0]);
				SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( m_PlayerAttackSkill );
				// Neck, arm, waist and leg damage come from the player's attacking skill's data.
				m_EnemyPartsNeckDamage = data.NeckDamage;
				m_EnemyPartsArmDamage = data.ArmDamage;
				m_EnemyPartsWaistDamage = data.WaistDamage;
				m_EnemyPartsLegDamage = data.LegDamage;
			}
			// 通常の場合.
			else
			{
				// The normal hit follows the same clamp and ratio steps but targets
				// m_EnemyWrestlerIndex.
				float nokori = m_Wrestler[ m_EnemyWrestlerIndex ].GetStamina();
				if( nokori < 0.01f )
				{
					// 残りスタミナがない
					m_BattleAi[m_EnemyWrestlerIndex].Dec_EscapeCertifyPoint();
				}

				if( damage1 >= nokori )
				{
					// ピッタリHP0になるようにケツ合わせ
					damage1 = nokori;
					// HPを使い切った
					m_EnemyHpEmpty = true;
				}
				if( damage1 > 0.0f )
				{
					float stamina = nokori - damage1;
					float baseStamina = m_Wrestler[ m_EnemyWrestlerIndex ].GetBaseStamina();
					float ratio = damage1 / baseStamina;
					if( ratio > 1.0f )
					{
						// ゲージを超えてダメージ判定をしている為(サポーターなくてもゲージいっぱい減る)1以上にならないように制限
						ratio = 1.0f;
					}
					m_Wrestler[ m_EnemyWrestlerIndex ].SetStamina( stamina );
					m_WrestlerDamageRatio[ m_EnemyWrestlerIndex ] = ratio;
				}
				else
				{
					m_WrestlerDamageRatio[ m_EnemyWrestlerIndex ] = 0f;
				}
				m_Wrestler[ m_EnemyWrestlerIndex ].AddRealDamage(damage[0]);
				SkillInfoData data = MonoSingleton<SkillInfo>.instance.GetData( m_PlayerAttackSkill );
				m_EnemyPartsNeckDamage = data.NeckDamage;
				m_EnemyPartsArmDamage = data.ArmDamage;
				m_EnemyPartsWaistDamage = data.WaistDamage;
				m_EnemyPartsLegDamage = data.LegDamage;
			}
		}
		else
		{
			// グラップックの場合.
			if
				( m_EnemySkillSlot == 4 &&
					m_PlayerSkillSlot == 11 &&
					!m_PlayerSkillSuccess )
			{
				// 自分に直接ダメージを与える
				int playerWrestlerIndex = getNextWrestlerIndex( BattleConst.eCharaType.PLAYER );
				// Unlike the enemy side, this side does not lower an AI escape point, does not set
				// an HP-empty flag and does not record part damage.
				float nokori = m_Wrestler[ playerWrestlerIndex ].GetStamina();
				if( damage2 >= nokori )
				{
					// ピッタリHP0になるようにケツ合わせ
					damage2 = nokori;
				}
				if( damage2 > 0.0f )
				{
					float stamina = nokori - damage2;
					float baseStamina = m_Wrestler[ playerWrestlerIndex ].GetBaseStamina();
					float ratio = damage2 / baseStamina;
					if( ratio > 1.0f )
					{
						// ゲージを超えてダメージ判定をしている為(サポーターなくてもゲージいっぱい減る)1以上にならないように制限
						ratio = 1.0f;
					}
					m_Wrestler[ playerWrestlerIndex ].SetStamina( stamina );
					m_WrestlerDamageRatio[ playerWrestlerIndex ] = ratio;
				}
				else
				{
					m_WrestlerDamageRatio[ playerWrestlerIndex ] = 0f;
				}
				// AddRealDamage receives the unclamped damage[1].
				m_Wrestler[ playerWrestlerIndex ].AddRealDamage(damage[1]);
			}
			// 通常の場合.
			else
			{
				// The normal hit on the player targets m_PlayerWrestlerIndex with the same clamp
				// and ratio steps.
				float nokori = m_Wrestler[ m_PlayerWrestlerIndex ].GetStamina();
				if( damage2 >= nokori )
				{
					// ピッタリHP0になるようにケツ合わせ
					damage2 = nokori;
				}
				if( damage2 > 0.0f )
				{
					float stamina = nokori - damage2;
					float baseStamina = m_Wrestler[ m_PlayerWrestlerIndex ].GetBaseStamina();
					float ratio = damage2 / baseStamina;
					if( ratio > 1.0f )
					{
						// ゲージを超えてダメージ判定をしている為(サポーターなくてもゲージいっぱい減る)1以上にならないように制限
						ratio = 1.0f;
					}
					m_Wrestler[ m_PlayerWrestlerIndex ].SetStamina( stamina );
					m_WrestlerDamageRatio[ m_PlayerWrestlerIndex ] = ratio;
				}
				else
				{
					m_WrestlerDamageRatio[ m_PlayerWrestlerIndex ] = 0f;
				}
				m_Wrestler[ m_PlayerWrestlerIndex ].AddRealDamage(damage[1]);
			}
		}
	}

}
