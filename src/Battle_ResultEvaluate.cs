/*
 * Runs a timed evaluation window in which three buttons can be pressed repeatedly for 5, 3 or 1
 * points, and each press spawns a floating plus popup. Start_Window arms the window, and Update
 * then moves through four sequence steps: show and enable, take input for 4.5 seconds, wait for
 * the popups to finish plus one second, then hide and deactivate. Popups come from a fixed pool of
 * 32 slots; the m_Popup entries and the m_PopupSprite entries are paired by index. Callers poll
 * Is_Active or IsActive and read the total with Get_Point or GetEvaluatePoint once the window has
 * closed.
 */
using UnityEngine;



public class Battle_ResultEvaluate : MonoBehaviour {

	/// <summary>
	/// Layout entry order; each button uses its OFF entry and the ON entry right after it, so the
	/// OFF and ON pairs must stay adjacent.
	/// </summary>
	enum eTexture : int{
		WINDOW,
		BTN_GREAT_OFF,
		BTN_GREAT_ON,
		BTN_NICE_OFF,
		BTN_NICE_ON,
		BTN_GOOD_OFF,
		BTN_GOOD_ON,
		PLUS_1,
		PLUS_3,
		PLUS_5,
		MAX,
	};
	
	enum eButton : int{
		GREAT,
		NICE,
		GOOD,
		MAX,
	};
	
	/// <summary>
	/// Seconds during which button input is accepted.
	/// </summary>
	const float EVALUATE_WINDOW_DISP_TIME = 4.5f;
	/// <summary>
	/// Size of the popup pool; a press that comes while all 32 slots are active adds points but
	/// shows no popup.
	/// </summary>
	const int	POPUP_BUFFER_MAX = 32;

	/// <summary>
	/// Motion state for one popup slot, matched by index with a sprite in m_PopupSprite.
	/// </summary>
	public struct POPUP {
		public bool active;
		public Vector3 offset_pos;
		public float alpha;
		public float height;
	};

	[SerializeField] private GameObject		m_Gui;		//2d表示のレイヤー
	[SerializeField] private GameObject 	m_Btn;		//BTN表示レイヤー
	[SerializeField] private TextAsset 		m_GuiSpriteLayout;

	private POPUP[] 						m_Popup;
	GameSpriteMan.SpriteInit[] 				m_SpriteInit;
	private GameSprite2D 					m_WindowSprite;		//Window Sprite
	private GameSprite2D[] 					m_PopupSprite;		//Popup Sprite
	private GameButton[] 					m_Button;			//Button

	private float 							m_EvaluateWindow_DispTime;

	private bool							m_flg_Active;		//動いているかどうか　
	private int 							m_sequence;			//シーケンス番号
	private float 							m_CloseDelay;		//閉じたままは寂しいよ

	private bool 							m_flg_Popup_Active; //ポップアップがまだ上がってるか休んでいるか
	
	//================================
	
	private int m_Evaluate_Point;		//加点 とりあえず達成値 評価点数
	//これに難易度かけて最終的な値に足し込む　というか難易度で最終位置を決める、最高何点限界
	//イベント参加ポイントは何ポイントと決めて難易度で決める

	//================================
	public int GetEvaluatePoint(){
		return m_Evaluate_Point;
	}

	public bool IsActive(){
		return m_flg_Active;
	}

	//================================
	//初期化 ローカル変数初期化
	//================================
	void Awake () {
		
		gameObject.AddComponent<GlobalScriptManLoader>();
		
		m_SpriteInit = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInitArray(m_GuiSpriteLayout);
		
		//ウィンドウ表示
		m_WindowSprite = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[(int)eTexture.WINDOW],GameSpriteMan.eOriginMode.CENTER,m_Gui.transform);
		m_WindowSprite.SetLayer(GameSpriteMan.eLayer.FRONT);
		m_WindowSprite.SetVisible(false);
		
		//ボタン表示
		m_Button = new GameButton[(int)eButton.MAX];
		
		// The index starts at BTN_GREAT_OFF (1) and steps by 2, so GREAT uses entries 1 and 2,
		// NICE 3 and 4, and GOOD 5 and 6; the ON entry is passed for both later states.
		int index = (int)eTexture.BTN_GREAT_OFF;
		for(int i = 0;i < (int)eButton.MAX;i++){
			m_Button[i] = MonoSingleton<GameButtonMan>.instance.Create(
				m_SpriteInit[index], m_SpriteInit[index+1],m_SpriteInit[index+1], m_Btn.transform, "BUTTON_RES_EVAUATE");
			m_Button[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			m_Button[i].SetVisible(false);
			index += 2;
		}

		//スプライト生成
		m_PopupSprite = new GameSprite2D[POPUP_BUFFER_MAX];

		// Every pooled sprite starts with the PLUS_1 image; Popup_Generate swaps in the correct
		// image when a slot is used.
		index = (int)eTexture.PLUS_1;
		for(int i = 0;i < POPUP_BUFFER_MAX;i++) {
			m_PopupSprite[i] = MonoSingleton<GameSpriteMan>.instance.Create(m_SpriteInit[index],GameSpriteMan.eOriginMode.CENTER,m_Gui.transform);
			m_PopupSprite[i].SetLayer(GameSpriteMan.eLayer.FRONT);
			m_PopupSprite[i].SetVisible(false);
		}

		//生成ここまで、以下変数の初期化
		m_flg_Active = false;

	
		// Must be allocated before Initalize_Popup, which writes both this array and the sprite
		// pool.
		m_Popup = new POPUP[POPUP_BUFFER_MAX];

		Initalize_Popup();


	}

//======================================
//ポップアップ変数初期化
//======================================
	public void Initalize_Popup(){
		// Clears every slot and hides its sprite; Update calls this when the window opens and
		// again when it closes.
		for(int i = 0;i < POPUP_BUFFER_MAX;i++){
			m_Popup[i].active        = false;
			m_Popup[i].offset_pos    = Vector3.zero;
			m_Popup[i].alpha         = 1.0f;
			m_Popup[i].height        = 20f;
			m_PopupSprite[i].SetVisible(false);
		}
	}
//======================================
//ポップアップ生成　int表示種類
//======================================
	private void Popup_Generate(int index){
		// Maps button to image: GREAT (0) gives 9, which is PLUS_5; NICE (1) gives 8, PLUS_3; GOOD
		// (2) gives 7, PLUS_1. This matches the points added in UserInput.
		int tex_index = 9 - index;

		for(int i = 0;i < POPUP_BUFFER_MAX;i++){
			
			if(m_Popup[i].active)continue;
			
			m_Popup[i].active        = true;
			m_Popup[i].alpha         = 1.0f;
			m_Popup[i].height        = 20f;

			// Places the popup above its button column: x is 340, 480 or 620 for GREAT, NICE and
			// GOOD, and y starts at 390.
			m_Popup[i].offset_pos.x = 340.0f + ( (float)index * 140.0f );
			m_Popup[i].offset_pos.y = 390.0f;
			
			m_PopupSprite[i].SetPosOffset(m_Popup[i].offset_pos.x, m_Popup[i].offset_pos.y);
			
			m_PopupSprite[i].SetAlpha(1.0f);
			// Left hidden here; Popup_Update shows it on its next pass.
			m_PopupSprite[i].SetVisible(false);
			m_PopupSprite[i].ChangeSpriteTexture(m_SpriteInit[tex_index]);
			
			break;
		}
		
	}

	private void Popup_Update(){

		//更新時ポップアップがアクティブだったらtrue,表示非表示でも動かせるように大枠張った真実は闇に
		m_flg_Popup_Active = false;

		// The step shrinks by 0.65 each update (13, 8.45, 5.49 and so on from 20), so the total y
		// travel stays under about 37; the step falls below 1 on the seventh update, and alpha
		// then falls below 0.1 after seven more updates at 0.7 each. All of this is counted per
		// frame, not per second.
		for(int i = 0;i < POPUP_BUFFER_MAX;i++){
			
			if(!m_Popup[i].active)continue;
			
			m_flg_Popup_Active = true;
			
			m_PopupSprite[i].SetVisible(true);

			m_Popup[i].height *= 0.65f;

			m_Popup[i].offset_pos.y  -= m_Popup[i].height;
			
			m_PopupSprite[i].SetPosOffset(m_Popup[i].offset_pos.x, m_Popup[i].offset_pos.y);

			if(m_Popup[i].height < 1.0f){
				m_Popup[i].alpha *= 0.7f;
				
				m_PopupSprite[i].SetAlpha(m_Popup[i].alpha);
				
				if(m_Popup[i].alpha < 0.1f){
					m_Popup[i].active = false;
					m_PopupSprite[i].SetVisible(false);
				}
			}
		}
	}


	void Start () {

	}


	//================================
	//外部から起動時に必要な準備  この段階でｔ値が入ってないと扱い微妙
	//================================
	public void Start_Window(){

		// Popups are not cleared here; sequence step 0 does that on the next Update.
		m_flg_Active = true;
		m_EvaluateWindow_DispTime = 0.0f;
		m_sequence = 0;
		m_Evaluate_Point = 0;

	}
	//================================
	//外部から参照して終了を検知する用		その前にアクティブフラグをoffにしてしまえば良い
	//================================
	public bool Is_Active(){
		return m_flg_Active;
	}
	//================================
	//終了判定後に参照する得点
	//================================
	public int Get_Point(){
		return m_Evaluate_Point;
	}
	//================================
	//ウィンドウ制御
	//================================
	private void Visible_Element(bool flg){
		//ウィンドウ制御
		m_WindowSprite.SetVisible(flg);
		
		//ボタン
		for(int i = 0;i < (int)eButton.MAX;i++) {
			m_Button[i].SetVisible(flg);
		}
	}
	//================================
	//ボタンは制御のためのボタン全てを表示するためのボタンもし表示してしまった場合は、選択不可にしておく
	//================================
	private void Disable_Button(bool flg){
		for(int i = 0;i < (int)eButton.MAX;i++){
			m_Button[i].SetDisable(flg,false);
		}
	}

	//================================
	//ボタン入力処理
	//================================
	private void UserInput(){
		//ボタン入力処理
		if(m_Button[(int)eButton.GREAT].IsButton()){
			// The else-if chain counts at most one button per update, with GREAT checked first.
			Popup_Generate((int)eButton.GREAT);			//引数はPopupの種類を変更
			m_Evaluate_Point += 5;						//加点数を変更
		}else if(m_Button[(int)eButton.NICE].IsButton()){
			Popup_Generate((int)eButton.NICE);			//引数はPopupの種類を変更
			m_Evaluate_Point += 3;						//加点数を変更
		}else if(m_Button[(int)eButton.GOOD].IsButton()){
			Popup_Generate((int)eButton.GOOD);			//引数はPopupの種類を変更
			m_Evaluate_Point += 1;						//加点数を変更
		}
	}
	//================================
	//更新処理 
	//================================
	void Update () {

		//アクティブでなければ更新しない
		if(!m_flg_Active)return;

		//ポップアップは必ず更新して止まってください
		Popup_Update();
		
		//シーケンス制御
		switch(m_sequence){
		//================================
		case 0:
			//変数初期化
			Initalize_Popup();			//Popup変数初期化
			//UI表示
			Visible_Element(true);		//エレメント
			// Input is enabled only after the window and buttons are shown; the step then changes
			// so this runs once.
			Disable_Button(false);		//入力受付
			m_sequence ++ ;				//次のシーケンスへ
			break;
		//================================
		case 1:
			//ボタン入力処理
			UserInput();
			
			//更新時間をインクリメント
			m_EvaluateWindow_DispTime += Time.deltaTime;
			
			//ボタン入力受付の時間が過ぎたとき
			if(m_EvaluateWindow_DispTime > EVALUATE_WINDOW_DISP_TIME){
				//ボタン入力不許可
				Disable_Button(true);
				// Zeroed here because step 2 adds to it, and it is not reset elsewhere.
				m_CloseDelay = 0.0f;
				m_sequence ++ ;			//次へ
			}
			break;
		//================================
		case 2:

			//ポップアップアクティブならシーケンスをすすめない
			if(m_flg_Popup_Active)break;

			//ポップアップもぷく終了している場合時間経過
			//入力最終受付時間　閉じた後秒待ち
			m_CloseDelay +=  Time.deltaTime;
			
			//待ち時間終了していたら次のシーケンスへ
			if(m_CloseDelay > 1.0f){
				// Step 2 counts time only while no popup is active, so the window closes one
				// second after the last popup fades.
				m_sequence ++ ;			//次へ
			}
			break;
		//================================
		case 3:						//終了
			// Step 3 runs once; the step then becomes 4, which no case handles, but the cleared
			// flag already makes Update return early.
			m_flg_Active = false;

			//UI閉じる
			Visible_Element(false);
			Initalize_Popup();			//Popup変数初期化
			m_sequence ++ ;			//次へ
			break;
		//================================
		}
	}


}
