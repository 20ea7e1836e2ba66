/*
 * Runs the title screen as a per-frame state machine: Awake resets the state and starts the first
 * phase, and Update calls the handler for the current phase. The first four communication phases
 * each send one server request on their first frame, then wait for it to finish. The texture phase
 * does the same for two GPS button textures. Loading then builds the sprites, buttons and web
 * view, waits 0.1 seconds, sets up the display and fades in to the button-polling phase. A button
 * press records the target scene and fades out, and the last phase restores the camera and loads
 * that scene. ChangePhase clears m_InitPhase, so each phase's setup block runs once per entry; the
 * fade and wait phases pass on to whatever m_NextPhase holds.
 */
using UnityEngine;

public class Title : MonoBehaviour
{
	//============================================================================
	// プライベート定数.
	//==============================
	// ボタン.
	private enum eButton
	{
		/// <summary>
		/// Values index m_Button and fix the order in which buttons are created. Each button takes
		/// its sprite entries from m_BtnSpriteInit in this order, so reordering them moves which
		/// layout entries each button gets. MAX (5) must equal the length of BUTTON_SIZE_H in
		/// phaseLoadData.
		/// </summary>
		START = 0,			// タイトル.
		START_SINGLE,

		START_TAG,

		GPS,

		DELETE,

		MAX
	};

	//==============================
	// レイアウトファイル.
	private enum eLayout
	{
		/// <summary>
		/// m_Sprite[i] is built from m_SpriteInit[i], so this order must match eSprite entry for
		/// entry; both MAX values are 10.
		/// </summary>
		START = 0,

		BG = START,				// 背景.
		TITLE_LOGO,				// タイトルロゴ.
		COPYRIGHT,				// 著作権.
		/// <summary>
		/// TITLE_LOGO_2 through BG_FLASH_R_03 form one contiguous block (indices 3 to 9), which
		/// phaseLoadData loops over by index range.
		/// </summary>
		TITLE_LOGO_2,	

		BG_FLASH_B_01,
		BG_FLASH_B_02,
		BG_FLASH_B_03,
		BG_FLASH_R_01,
		BG_FLASH_R_02,
		BG_FLASH_R_03,

		MAX
	};

	// sprite.
	private enum eSprite
	{
		BG = 0,				// 背景.
		TITLE_LOGO,				// タイトルロゴ.
		COPYRIGHT,				// 著作権.
		TITLE_LOGO_2,

		BG_FLASH_B_01,
		BG_FLASH_B_02,
		BG_FLASH_B_03,
		BG_FLASH_R_01,
		BG_FLASH_R_02,
		BG_FLASH_R_03,

		MAX
	};

	//==============================
	private enum eLoadKind
	{
		/// <summary>
		/// Order matches the textureid array in phaseCommunicationTexture. MAX (2) is the number of
		/// GPS texture requests made there.
		/// </summary>
		GPS_BUTTON_OFF = 0,
		GPS_BUTTON_ON,

		MAX,
		NULL = -1
	};

	private enum ePhase
	{
		COMMUNICATION_COUNT = 0,		// 通信中(カウント取得).
		COMMUNICATION_BG,				// 通信中(BG取得).
		COMMUNICATION_VOICE,			// 通信中(ボイス取得).
		COMMUNICATION_GPS,				// 通信中(GPS有効取得).
		COMMUNICATION_TEXTURE,			// 通信(テクスチャ取得).
		LOAD_DATA,			// データロード.
		INIT_DISP,			// 初期化.
		MAIN,				// ゲーム開始待ち.
		INFORMATION,		// インフォメーション表示.
		FADE_IN,			// フェードイン.
		FADE_OUT,			// フェードアウト.
		WAIT,				// 一定時間待つ.
		NEXT_LEVEL,			// シーン遷移.

		MAX,
		/// <summary>
		/// Update's switch has no case for NULL, so nothing runs while the phase is NULL.
		/// </summary>
		NULL = -1
	};

	private enum eNextScene
	{
		MAIN_MENU = 0,		// メインメニュー.
		MAIN_MENU_TAG,		// メインメニュー(タッグ).
		OPTION,				// オプション.

		MAX,
		/// <summary>
		/// phaseNextLevel has no case for NULL, so no scene is loaded unless TransNextScene has set
		/// a target.
		/// </summary>
		NULL = -1
	};

	//============================================================================
	// プライベート変数.
	[SerializeField]
	GameObject		m_Gui = null;
	[SerializeField]
	GameObject		m_Btn = null;

	[SerializeField]
	TextAsset		m_SpriteLayout = null;
	[SerializeField]
	TextAsset		m_BtnSpriteLayout = null;

	GameSpriteMan.SpriteInit[]	m_SpriteInit = null;
	GameSprite2D[]				m_Sprite = null;

	GameSpriteMan.SpriteInit[]	m_BtnSpriteInit = null;
	GameButton[]				m_Button = null;

	/// <summary>
	/// m_Phase is the handler Update runs. m_NextPhase is where FADE_IN, FADE_OUT and WAIT go once
	/// they finish.
	/// </summary>
	ePhase			m_Phase = ePhase.NULL;
	ePhase			m_NextPhase = ePhase.NULL;
	/// <summary>
	/// False on the first frame of a phase. Handlers use it to run their one-time setup or request,
	/// then set it true and poll on later frames.
	/// </summary>
	bool			m_InitPhase = false;
	float			m_WaitTimer = 0.0f;

	bool			m_InputEnable = false;
	eNextScene		m_NextScene = eNextScene.NULL;

	/// <summary>
	/// Index of the GPS button texture request currently in flight; it counts 0, then 1, then
	/// reaches 2.
	/// </summary>
	int				m_LoadDataNum = 0;

	WindowWebView	m_WindowWebView = null;
	[SerializeField]
	GameObject		m_WindowWebViewPrefab = null;

	/// <summary>
	/// Holds the back sprite camera's viewport from before phaseInitDisp widened it, so
	/// phaseNextLevel can put it back.
	/// </summary>
	Rect			m_InitCameraRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
	/// <summary>
	/// When true, phaseMain ignores presses of the GPS button.
	/// </summary>
	bool			m_GpsBanner = false;
	
	//============================================================================
	// プライベート関数.

	//----------------------------------------------------------------------------
	/*
		関数名 : Awake()
		説明   : Updateの前の初期化処理.
	　*/
	//----------------------------------------------------------------------------
	void Awake()
	{
		// Webなどの重要なスクリプト.
		gameObject.AddComponent<GlobalScriptManLoader>();

		// メニュー関係の重要なスクリプト.
		MenuServerDataMan.AddComponent();

		// State is reset here so that the first Update starts from COMMUNICATION_COUNT with its
		// request not yet sent.
		MenuCommon.InitializeScene();

		m_Phase = ePhase.NULL;
		m_NextPhase = ePhase.NULL;
		m_InitPhase = false;
		m_WaitTimer = 0.0f;

		m_InputEnable = false;
		m_NextScene = eNextScene.NULL;

		m_LoadDataNum = 0;

		m_InitCameraRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		m_GpsBanner = false;

		ChangePhase(ePhase.COMMUNICATION_COUNT);

		// Menu BGM starts at once, before any server data arrives, and is set to loop.
		MonoSingleton<GameBgmMan>.instance.Play( GameBgmMan.eBgmNum.MENU_BGM );
		MonoSingleton<GameBgmMan>.instance.SetLoop( true );
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : Update()
		説明   : 毎フレーム毎に呼び出される処理
	*/
	//----------------------------------------------------------------------------
	void Update()
	{
		// Exactly one handler runs per frame, and a phase change made inside it takes effect from
		// the next frame.
		switch(m_Phase){
			case ePhase.COMMUNICATION_COUNT:
				// 通信中(カウント取得).
				phaseCommunicationCount();
				break;

			case ePhase.COMMUNICATION_BG:
				// 通信中(BG取得).
				phaseCommunicationBG();
				break;

			case ePhase.COMMUNICATION_VOICE:
				// 通信中(ボイス取得).
				phaseCommunicationVoice();
				break;
			case ePhase.COMMUNICATION_GPS:
				// 通信中(GPS有効取得).
				phaseCommunicationGps();
				break;
			case ePhase.COMMUNICATION_TEXTURE:
				// 通信中(テクスチャ取得).
				phaseCommunicationTexture();
				break;

			case ePhase.LOAD_DATA:
				// データロード.
				phaseLoadData();
				break;

			case ePhase.INIT_DISP:
				// 初期化.
				phaseInitDisp();
				break;

			case ePhase.MAIN:
				// メインメニュー開始待ち.
				phaseMain();
				break;

			case ePhase.INFORMATION:
				// インフォメーション表示.
				phaseInformation();
				break;

			case ePhase.FADE_IN:
				// フェードイン.
				phaseFadeIn();
				break;

			case ePhase.FADE_OUT:
				// フェードアウト.
				phaseFadeOut();
				break;

			case ePhase.WAIT:
				// 一定時間待つ.
				phaseWait();
				break;

			case ePhase.NEXT_LEVEL:
				// シーン遷移.
				phaseNextLevel();
				break;
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : OnDestroy()
		説明   : 破棄時処理
	*/
	//----------------------------------------------------------------------------
	void OnDestroy()
	{
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseCommunicationCount()
		説明   : 通信中(カウント取得.)
	*/
	//----------------------------------------------------------------------------
	void phaseCommunicationCount()
	{
		// First frame sends the request for the title background count and shows the communication
		// icon; that icon stays up until both GPS textures are done. Later frames only poll
		// IsComplete.
		if(m_InitPhase == false){
			MenuServerDataMan.GetComponent().Request(
										MenuServerDataMan.eKind.RECEIVE_TITLE_BG_COUNT ,
										0,
										0,
										0f,
										string.Empty,
										null,
										false
										);

			MonoSingleton<IconMan>.instance.Set(IconMan.eKind.COMMUNICATION, 0, 0);

			m_InitPhase = true;

		}else{
			if(MenuServerDataMan.GetComponent().IsComplete() != false){
				//画像取得へ.
				ChangePhase( ePhase.COMMUNICATION_BG );
			}
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseCommunicationBG()
		説明   : 通信中(BG).
	*/
	//----------------------------------------------------------------------------
	void phaseCommunicationBG()
	{
		if(m_InitPhase == false){
			//画像取得開始.
			//-----------------------
			MenuServerDataMan.GameSettingParam param = MenuServerDataMan.GetComponent().GetGameSettingData();
			
			int picID = -1;
			int index = -1;
			// With no setting data or a count of 0, index and picID stay -1 and the request is
			// still sent with -1. Random.Range on ints excludes the maximum, so a count of 3 picks
			// index 0, 1 or 2 and reads m_TitleBGID at that index.
			int max = (param == null)? 0 : param.m_TitleBGCount;

			if(max >= 1){
				index = Random.Range(0, max);
				picID = param.m_TitleBGID[index];
			}
			Debug.Log("タイトル画像ロードリクエスト : max[" + max.ToString() + "] index[" + index.ToString() + "] pic id[" + picID.ToString() + "]");

			MenuServerDataMan.GetComponent().Request(
										MenuServerDataMan.eKind.RECEIVE_TITLE_BG_TEXTURE ,
										picID,
										0,
										0f,
										string.Empty,
										null,
										false
										);

			m_InitPhase = true;

		}else{
			if(MenuServerDataMan.GetComponent().IsComplete() != false){
				//ボイス取得へ.
				ChangePhase( ePhase.COMMUNICATION_VOICE );
			}
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseCommunicationVoice()
		説明   : 通信中(ボイス).
	*/
	//----------------------------------------------------------------------------
	void phaseCommunicationVoice()
	{
		if(m_InitPhase == false){
			//ボイス取得開始.
			//-----------------------
			MenuServerDataMan.GameSettingParam param = MenuServerDataMan.GetComponent().GetGameSettingData();
			
			int picID = -1;
			int index = -1;
			// Same random pick as the background phase, using the voice count and ID list; a count
			// of 0 sends -1.
			int max = (param == null)? 0 : param.m_TitleVoiceCount;

			if(max >= 1){
				index = Random.Range(0, max);
				picID = param.m_TitleVoiceID[index];
			}
			Debug.Log("タイトルボイスロードリクエスト : max[" + max.ToString() + "] index[" + index.ToString() + "] voice id[" + picID.ToString() + "]");

			MenuServerDataMan.GetComponent().Request(
										MenuServerDataMan.eKind.RECEIVE_TITLE_VOICE_AUDIO ,
										picID,
										0,
										0f,
										string.Empty,
										null,
										false
										);

			m_InitPhase = true;

		}else{
			if(MenuServerDataMan.GetComponent().IsComplete() != false){
				//GPS有効取得へ.
				ChangePhase( ePhase.COMMUNICATION_GPS );
			}
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseCommunicationGps()
		説明   : 通信中(GPS有効取得).
	*/
	//----------------------------------------------------------------------------
	void phaseCommunicationGps()
	{
		if(m_InitPhase == false){
			// Requests the GPS-jump setting, which IsGpsEnable and IsGpsBanner report in
			// phaseInitDisp.
			MenuServerDataMan.GetComponent().Request(
										MenuServerDataMan.eKind.RECEIVE_TITLE_GPS_JUMP_ENABLE ,
										0,
										0,
										0f,
										string.Empty,
										null,
										false
										);

			m_InitPhase = true;

		}else{
			if(MenuServerDataMan.GetComponent().IsComplete() != false){
				//次へ.
				ChangePhase(ePhase.COMMUNICATION_TEXTURE,ePhase.NULL);
			}
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseCommunicationTexture()
		説明   : 通信中(テクスチャ取得)
	*/
	//----------------------------------------------------------------------------
	void phaseCommunicationTexture()
	{
		if(m_InitPhase == false){

			// Array order matches eLoadKind: index 0 is the OFF texture and index 1 is the ON
			// texture.
			MenuServerDataMan.eKind[] textureid ={
				MenuServerDataMan.eKind.RECEIVE_TITLE_GPS_BUTTON_OFF_TEXTURE ,
				MenuServerDataMan.eKind.RECEIVE_TITLE_GPS_BUTTON_ON_TEXTURE
			};
			MenuServerDataMan.GetComponent().Request(
										textureid[m_LoadDataNum],
										0,
										0,
										0f,
										string.Empty,
										null,
										false
										);
			m_InitPhase = true;
		}else{
			if(MenuServerDataMan.GetComponent().IsComplete() != false){
				// Worked case: the first completion moves the index to 1, which is less than 2, so
				// clearing m_InitPhase sends the ON request next frame. The second completion
				// reaches 2 and ends the phase.
				m_LoadDataNum++;
				if( m_LoadDataNum < (int)eLoadKind.MAX) {
					m_InitPhase = false;
				} else { 
					// アイコン削除
					MonoSingleton<IconMan>.instance.Reset(IconMan.eKind.COMMUNICATION);

					//リクエストのフラグをクリアしていないと、通信処理が途中で止まり始める
					MenuServerDataMan.GetComponent().ClearContinueFlag();

					//次へ.
					ChangePhase(ePhase.LOAD_DATA);
				}
			}
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseLoadData()
		説明   : データロード.
	*/
	//----------------------------------------------------------------------------
	void phaseLoadData()
	{
		//ロード
		// スプライト初期化
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_SpriteLayout, (int)eLayout.MAX);
		{
			// The background layout rect is widened to the full size GameDeviceScreenMan computes
			// before any sprite is created from it.
			Vector2 full = MonoSingleton<GameDeviceScreenMan>.instance.CalcFullSize(m_SpriteInit[(int)eLayout.BG].m_Rect, 1);
			m_SpriteInit[(int)eLayout.BG].m_Rect.width = full.x;
			m_SpriteInit[(int)eLayout.BG].m_Rect.height = full.y;
		}
		m_Sprite = new GameSprite2D[(int)eSprite.MAX];
		for( int i = 0; i < (int)eSprite.MAX; i++ ) {
			int l = i;
			// Every sprite is created under m_Gui on the BACK layer from the layout entry with the
			// same index.
			m_Sprite[i] = MonoSingleton<GameSpriteMan>.instance.Create( m_SpriteInit[l], GameSpriteMan.eOriginMode.CENTER, m_Gui.transform );
			m_Sprite[i].SetLayer( GameSpriteMan.eLayer.BACK );
		}

		for( int i = (int)eSprite.TITLE_LOGO_2; i <= (int)eSprite.BG_FLASH_R_03; i++ ) {
			// Additive blending and animation 0 apply only to the logo-2 and flash sprites,
			// indices 3 to 9.
			m_Sprite[ i ].SetMaterial( GameSpriteMan.eMaterial.ALPHA_ADD );
		}
		for( int i = (int)eSprite.TITLE_LOGO_2; i <= (int)eSprite.BG_FLASH_R_03; i++ ) {
			m_Sprite[i].AnimPlay( 0 );
		}

		//背景
		MenuServerDataMan.GameSettingParam param = MenuServerDataMan.GetComponent().GetGameSettingData();
		// The background texture is taken from the setting data after the earlier requests and
		// placed on the BG sprite.
		Texture texture = param.m_TitleBGTexture;
		m_Sprite[ (int)eSprite.BG ].SetTexture( texture );

		//ボタン　横のサイズ
		int[] BUTTON_SIZE_H	 ={ 1,1,1,1,1};
		// Running offset into m_BtnSpriteInit. Each button takes BUTTON_SIZE_H[j] + 1 = 2 entries,
		// so the five buttons start at offsets 0, 2, 4, 6 and 8.
		int BUTTON_OFS_H = 0;

		// ボタン
		m_BtnSpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_BtnSpriteLayout, -1);
		{
			m_Button = new GameButton[(int)eButton.MAX];
			for( int j = 0; j < (int)eButton.MAX; j++ ) {
				// m_BtnSpriteInit is passed by ref, and BUTTON_OFS_H is advanced by the same count
				// used here, so each button reads its own slice.
				m_Button[j] = MonoSingleton<GameButtonMan>.instance.Create(ref m_BtnSpriteInit, (BUTTON_SIZE_H[j] + 1), BUTTON_OFS_H, m_Btn.transform);
				m_Button[j].SetLayer(GameSpriteMan.eLayer.FRONT);
				BUTTON_OFS_H += (BUTTON_SIZE_H[j] + 1);
			}
		}

		//ゆるGoの時は、ローカルチュートリアルだけ非表示
		m_Button[(int)(eButton.DELETE)].SetVisible(false);

		// With tag play disabled, only START stays visible. Otherwise START is hidden, SINGLE and
		// TAG are shown, and TAG is disabled and greyed until both the tutorial and the tutorial
		// battle are done.
		if( BattleConst.m_Disable_Tag == true ) {
			//ゆるGo！でタグを禁止する場合は、シングルとタグのボタンを非表示とする
			m_Button[(int)eButton.START_SINGLE].SetVisible(false);
			m_Button[(int)eButton.START_TAG].SetVisible(false);
		} else {
			//タグが許されている場合は、通常開始ボタンは非表示
			m_Button[(int)eButton.START].SetVisible(false);

			//チュートリアルを終えているかどうか
			if ((MonoSingleton<UserData>.instance.Tutorial == false)	// チュートリアル未完
			 || (MonoSingleton<UserData>.instance.TutorialBattle == false)  // または　チュートリアル未完の戦闘
			) {
				//チュートリアルを終えていない場合 タグボタンを使用不可にする
				m_Button[ (int)eButton.START_TAG].SetDisable (true, false) ;
				// The greyscale material goes on the inactive sprite, which is the one a disabled
				// button shows.
				m_Button[(int)eButton.START_TAG].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
			}
		}

		//GPSボタン
		Texture OffTexture = MenuServerDataMan.GetComponent().GetTitleGpsButtonOffTexture();
		Texture OnTexture = MenuServerDataMan.GetComponent().GetTitleGpsButtonOnTexture();
		// The OFF texture goes on the inactive sprite and the ON texture on the active one.
		m_Button[(int)eButton.GPS].GetInActiveSprite().SetTexture(OffTexture);
		m_Button[(int)eButton.GPS].GetActiveSprite().SetTexture(OnTexture);
		//画像のuvマップ設定
		Rect OffRect = new Rect(0, 0, OffTexture.width, OffTexture.height);
		Rect OnRect	= new Rect(0, 0, OnTexture.width, OnTexture.height);
		
		m_Button[(int)eButton.GPS].GetInActiveSprite().SetUv(OffRect, false);
		m_Button[(int)eButton.GPS].GetActiveSprite().SetUv(OnRect, false);

		//できるだけ早くWEBVIEWを呼ぶ
		//ウィンドウ初期化
		GameObject obj = (GameObject)GameObject.Instantiate(m_WindowWebViewPrefab);
		// The web view window is created here with empty strings and draws on the WINDOW_2 layer.
		m_WindowWebView = obj.GetComponent<WindowWebView>();
		m_WindowWebView.Init(string.Empty, string.Empty, GameSpriteMan.eLayer.WINDOW_2, false );//描画レイヤーが重要。後ろでも表示出来ていたため、このような処理に　さらに枠装飾つなし
		
		// Loading takes a single frame, followed by a 0.1 second wait before INIT_DISP.
		// ChangePhase does not touch m_WaitTimer, so setting the timer after it is fine.
		ChangePhase(ePhase.WAIT, ePhase.INIT_DISP);

		m_WaitTimer = 0.1f;
	}


	//描画開始
	void phaseInitDisp()
	{
		//上の処理でキャンバンのカメラを消しているため、それ以降では通信中画面が表示出来ていないため
		//ここでキャンバスの設定を戻す
		Camera cameraSprite = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.SPRITE_2D_BACK);
		// The viewport is saved before being set to cover the whole screen, and phaseNextLevel
		// restores it just before the scene changes.
		m_InitCameraRect = cameraSprite.rect;
		cameraSprite.rect = new Rect(0,0,1,1);
		

		//このタイミングでGPSの情報の更新.
		if( ! MonoSingleton<UserData>.instance.Tutorial ) {
			// The GPS button is shown only when the tutorial is done and the server reports GPS as
			// enabled.
			m_Button[(int)eButton.GPS].SetVisible(false);
		} else {
		  if (MenuServerDataMan.GetComponent().IsGpsEnable() == false) {
			m_Button[(int)eButton.GPS].SetVisible(false);
		  }
		}
		m_GpsBanner = MenuServerDataMan.GetComponent().IsGpsBanner();

		if ((MonoSingleton<UserData>.instance.Tutorial == false)
		 || (MonoSingleton<UserData>.instance.TutorialBattle == false)) {
			m_Button[(int)eButton.START_TAG].SetDisable();
			m_Button[(int)eButton.START_TAG].GetInActiveSprite().SetMaterial(GameSpriteMan.eMaterial.GRAY_SCALE);
		}

		// The screen fades in first, and MAIN starts once the fade reports it is done.
		ChangePhase(ePhase.FADE_IN, ePhase.MAIN);
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseMain()
		説明   : メイン
	*/
	//----------------------------------------------------------------------------
	void phaseMain()
	{
		// 初期設定.
		if( m_InitPhase == false ) {
			//音声の再生を開始する.
			MenuServerDataMan.GameSettingParam param = MenuServerDataMan.GetComponent().GetGameSettingData();
			// The title voice from the setting data plays once, on the first MAIN frame after the
			// fade-in. The return skips button checks on that frame.
			MonoSingleton<GameSeMan>.instance.Play( param.m_TitleVoiceFile );

			m_InitPhase = true;
			return;
		}

		// ボタン.
		if( m_Button[(int)(eButton.START)].IsButton() ) {
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
			TransNextScene( eNextScene.MAIN_MENU );
			return;
		}

		if(m_Button[(int)(eButton.START_SINGLE)].IsButton()){
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
			TransNextScene( eNextScene.MAIN_MENU );
			return;
		}

		if(m_Button[(int)eButton.START_TAG].IsButton()){
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
			TransNextScene( eNextScene.MAIN_MENU_TAG );
			return;
		}
		
		// The GPS press is honoured only when m_GpsBanner is false, and it leads to the Option
		// scene.
		if( (m_GpsBanner == false)&&(m_Button[(int)(eButton.GPS)].IsButton()) ) {
			MonoSingleton<GameSeMan>.instance.MenuPlay( GameSeMan.eMenuSeNum.SE_M_002 );
			//ゆるGoの説明ウインドウへ
			TransNextScene( eNextScene.OPTION );
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseInformation()
		説明   : インフォメーション表示
	*/
	//----------------------------------------------------------------------------
	void phaseInformation()
	{
		// 初期化時.
		if( m_InitPhase == false ){
			string url = NetworkUtility.SP_PROW_RESOURCE_URL + "html/information/info.html";

			url += "?" + System.DateTime.Now.ToString( "yyyyMMddHHmm" );

			string caption = "お知らせ";

			if( m_WindowWebView.Open( url, caption ) == false ) {
				return;
			}

			m_InitPhase = true;
			return;
		}

		m_InputEnable = true;
		m_InputEnable &= m_WindowWebView.UpdateInput( m_InputEnable ) ? false : true;

		WindowWebView.ConnectData connectData = m_WindowWebView.GetConnectData();
		WindowWebView.eCondition connectState = connectData.m_Condition;
		switch( connectState ) {
			case WindowWebView.eCondition.SUCCESS:
				//ネットワーク環境によりこちらに入ってきたりすることがわかったのでここで再度メニュー開始へ
				ChangePhase( ePhase.FADE_OUT ,ePhase.NEXT_LEVEL );
				break;
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseFadeIn()
		説明   : フェードイン
	*/
	//----------------------------------------------------------------------------
	void phaseFadeIn()
	{
		// FadeIn is called every frame until it returns true, and then the phase queued in
		// m_NextPhase starts.
		if( MonoSingleton<FadeScreen>.instance.FadeIn() != false ) {
			ChangePhase( m_NextPhase );
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseFadeOut()
		説明   : フェードアウト
	*/
	//----------------------------------------------------------------------------
	void phaseFadeOut()
	{
		// Same as the fade-in, but it leads to NEXT_LEVEL when started by TransNextScene.
		if( MonoSingleton<FadeScreen>.instance.FadeOut() != false ) {
			ChangePhase( m_NextPhase );
		}
	}


	//----------------------------------------------------------------------------
	/*
		関数名 : phaseWait()
		説明   : 一定時間待つ.
	*/
	//----------------------------------------------------------------------------
	void phaseWait()
	{
		// The timer counts down by frame time; 0.1 seconds at 60 frames per second lasts about six
		// frames.
		m_WaitTimer -= Time.deltaTime;

		if( m_WaitTimer <= 0.0f ) {
			ChangePhase( m_NextPhase );
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : phaseNextLevel()
		説明   : シーン遷移.
	*/
	//----------------------------------------------------------------------------
	void phaseNextLevel()
	{
		// The menu scene is finalized, the camera viewport restored and the data cache cleared
		// before any scene load.
		MenuCommon.FinalizeScene();

		//Webの設定を戻す.
		Camera cameraSprite = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.SPRITE_2D_BACK );
		cameraSprite.rect = m_InitCameraRect;

		// データキャッシュなし.
		MonoSingleton<GameDataMan>.instance.CacheClear();

		switch( m_NextScene ){
			case eNextScene.MAIN_MENU:
				// シーン遷移.
				Application.LoadLevel("MainMenu");
				break;
			case eNextScene.MAIN_MENU_TAG:
				// Tag play goes to MainMenuTag only when a tag team is registered and the tag-mode
				// start tutorial is done. Otherwise it goes to WrestlerMakingTag.
				if ((MonoSingleton<UserData>.instance.IsRegistTag == true)
				 && (MonoSingleton<UserData>.instance.TutorialStartTagMode == true)) {
					// シーン遷移.
					Application.LoadLevel("MainMenuTag");
				} else {
					//チュートリアルスタートタグチームをやっていなかったらチーム作成から始める
					// シーン遷移.
					Application.LoadLevel("WrestlerMakingTag");
				}
				break;

			case eNextScene.OPTION:
				// シーン遷移.
				Option.s_SourceScene = Option.eNextScene.TITLE;
				Application.LoadLevel("Option");
				break;
		}
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : ChangePhase()
		説明   : フェーズを変更する.
		引数   : phase ： フェーズ.
		戻り値 : 無し.
	*/
	//----------------------------------------------------------------------------
	void ChangePhase( ePhase phase, ePhase next = ePhase.NULL )
	{
		// next defaults to NULL, so only the fade and wait phases need a second argument. Clearing
		// m_InitPhase makes the new phase run its first-frame block.
		m_Phase = phase;
		m_NextPhase = next;
		m_InitPhase = false;
	}

	//----------------------------------------------------------------------------
	/*
		関数名 : TransNextScene
		説明   : 指定シーンに遷移する.
		引数   : scene ： シーン.
		戻り値 : 無し.
	*/
	//----------------------------------------------------------------------------
	void TransNextScene( eNextScene scene )
	{
		// The target scene is stored first, because phaseNextLevel reads it only after the
		// fade-out ends.
		m_NextScene = scene;
		ChangePhase( ePhase.FADE_OUT, ePhase.NEXT_LEVEL );
	}
}
