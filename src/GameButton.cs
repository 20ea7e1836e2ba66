// ----------------------------------------------------------------------------
// 汎用ボタン
// ----------------------------------------------------------------------------
public class GameButton : UnityEngine.MonoBehaviour
{	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンのアニメーション(スプライトのアニメ枠番号)
	/// </summary>
	//--------------------------------------------------------------------------
	public enum eButtonAnimation
	{
		/// <summary>
		/// The value is the sprite anime slot number given to each icon's AnimPlay, taken from
		/// GameSpriteMan.eLayoutAnime.START so that the two stay in step; AnimPlay and IsAnim use
		/// it as their default index.
		/// </summary>
		PUSH	= GameSpriteMan.eLayoutAnime.START,	// 押下を促すアニメ
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 初期化処理
	/// </summary>
	//--------------------------------------------------------------------------
	private void Awake()
	{		
		// (-100, -100, 0) is the "no press" marker for m_NowPosition; every path that ends or
		// drops a press writes it back, so GetPosition returns it whenever nothing is held.
		m_NowPosition 		= new UnityEngine.Vector3( -100, -100, 0 );
		// With a zero-size rect, IsInputArea cannot return true, because its strict comparisons (x
		// > 0 and x < 0) never both hold; SetButton or SetPosition must run before any input
		// method can react.
		m_InputRect			= new UnityEngine.Rect( 0, 0, 0, 0 );
		m_InActiveIcon 		= null;			// 非アクティブ時表示
		m_ActiveIcon 		= null;			// アクティブ時表示
		m_DisableIcon 		= null;			// 無効時時表示
		m_DownFlag 			= false;		// 押下フラグ
		m_CancelFlag 		= false;		// キャンセルフラグ
		m_Visible			= true;			// 表示フラグ
		m_Toggle			= false;		// トグルフラグを使うかどうか
		m_ToggleOnFlag 		= false;		// トグル状態
		m_ToggleReactionOff	= false;		// トグル時、ボタン反応無しに切り替える
		m_DisableFlag 		= false;		// ボタンの反応を切っているか
		m_InputAdjustSize	= UnityEngine.Vector2.zero;
		// Both repeat timers start at zero; only IsRepeat reads or advances them.
		m_RepeatTimer		= 0.0f;
		m_RepeatOldTimer	= 0.0f;
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// インプットの矩形を設定
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetInputRect( UnityEngine.Rect rect )
	{
		// 矩形調整
		var adjustRect 		= new UnityEngine.Rect();
		// SetInputRect treats rect.x and rect.y as the centre of the button, then grows the rect
		// by m_InputAdjustSize on every side and converts it to top-left form. For example, rect
		// (200, 300, 100, 40) with adjust (10, 5) gives x = 200 - 50 - 10 = 140, y = 300 - 20 - 5
		// = 275, width 120 and height 50. Whatever ConvertAspect returns is stored as-is and
		// compared directly against y-down touch coordinates in IsInputArea.
		adjustRect.x 		= rect.x 		- rect.width * 0.5f 	- m_InputAdjustSize.x;
		adjustRect.y 		= rect.y 		- rect.height * 0.5f 	- m_InputAdjustSize.y;
		adjustRect.width 	= rect.width 	+ m_InputAdjustSize.x 	* 2;  		
		adjustRect.height 	= rect.height 	+ m_InputAdjustSize.y 	* 2; 		
		
		// アスペクト矩形変換
		m_InputRect 		= GameScreenMan.instance.ConvertAspect( adjustRect );
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// アイコンの設定
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetIcon( GameSprite2D inActive, GameSprite2D active, GameSprite2D disable )
	{
		// アイコン設定
		m_InActiveIcon 		= inActive;
		// Any of the three icons may be null, and every method below checks each one before use.
		// Only the inactive icon keeps its current visibility, so a freshly set button shows its
		// normal state.
		m_ActiveIcon		= active;
		m_DisableIcon		= disable;

		// アイコンの状態を設定
		// --------------------------------------------
		if(m_ActiveIcon){ m_ActiveIcon.SetVisible( false ); }
		if(m_DisableIcon){ m_DisableIcon.SetVisible( false ); }
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// レイヤー設定
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetLayer( GameSpriteMan.eLayer layer )
	{
		// The same layer goes to all three icons, so whichever icon is showing draws at the same
		// depth.
		if( m_InActiveIcon != null ){ m_InActiveIcon.SetLayer( layer ); }
		if( m_ActiveIcon != null ){ m_ActiveIcon.SetLayer( layer ); }
		if( m_DisableIcon != null ){ m_DisableIcon.SetLayer( layer ); }
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンの設定
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetButton( UnityEngine.Rect rect, GameSprite2D inActive = null, GameSprite2D active = null, GameSprite2D disable = null )
	{
		// 座標の保存
		m_OriginRect 		= rect;

		// インプットエリア設定
		SetInputRect( rect );

		// アイコン設定
		SetIcon( inActive, active, disable );
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタン可視性
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetVisible( bool isVisible )
	{
		// Only the inactive icon follows the argument; the active and disable icons are always
		// hidden here, even when the button is disabled. SetVisibleDisable is the variant that
		// keeps the disable icon on screen.
		bool visible = isVisible;

		// 可視性
		m_Visible = visible;

		// ボタン状態可視
		if(m_DisableIcon){ m_DisableIcon.SetVisible( false ); }
		if(m_ActiveIcon){ m_ActiveIcon.SetVisible( false ); }
		if(m_InActiveIcon){ m_InActiveIcon.SetVisible( visible ); }
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタン可視性
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetVisibleDisable( bool visible )
	{
		// 可視性
		m_Visible = visible;

		// ボタン状態可視
		if(m_DisableIcon && m_DisableFlag ){ m_DisableIcon.SetVisible( visible ); visible = false; }
		// When the button is disabled and has a disable icon, the previous line shows that icon
		// instead and forces visible to false, so the inactive icon is hidden. In every other
		// case, the inactive icon follows the argument and the disable icon is left untouched.
		if(m_ActiveIcon){ m_ActiveIcon.SetVisible( false ); }
		if(m_InActiveIcon){ m_InActiveIcon.SetVisible( visible ); }
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタン判定
	/// </summary>
	//-------------------------------------------------------------------------
	public bool IsButton()
	{
		// 戻り地
		bool isButton = false;
		
		// 状態リセット
		m_CancelFlag = false;
		
		// 表示切り
		if( !m_Visible ){ return false; }
		
		// ボタンを解除
		ClearToggle();
		
		// 無効化されている
		if( m_DisableFlag == true ){ return false; }

		// タップ判定
		if( UnityEngine.Input.touchCount > 0 )
		{	
			// IsButton returns true only on the frame touch 0 ends inside the area after it began
			// there. If the finger is outside the area on any frame while held, the else branch
			// drops the press and flags a cancel. Sliding back in and lifting then reports
			// nothing. When touchCount is 0, no state changes at all.
			if( IsInputArea() == true )
			{
				// 押下初回
				if( UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began )
				{
					// アクティブ状態
					if(m_ActiveIcon)
					{	
						m_ActiveIcon.SetVisible( true );
						if(m_InActiveIcon)
						{
							m_InActiveIcon.SetVisible( false );
						}
					}
				
					// 入力座標
					m_NowPosition.x 	= UnityEngine.Input.GetTouch(0).position.x;
					// Unity touch positions have a bottom-left origin. Subtracting from
					// Screen.height flips the value to y-down, the same form IsInputArea uses. For
					// example, on a 1920-high screen, a touch at y 1800 is stored as 120.
					m_NowPosition.y 	= UnityEngine.Screen.height - UnityEngine.Input.GetTouch(0).position.y;
					m_NowPosition.z 	= 0.0f;
					
					// 押下判定
					m_DownFlag = true;
				}
			}
			else
			{
				// アクティブ状態
				if(m_ActiveIcon)
				{	
					m_ActiveIcon.SetVisible( false );
					if(m_InActiveIcon)
					{
						m_InActiveIcon.SetVisible( true );
					}
				}
				
				// 座標リセット
				m_NowPosition 	= new UnityEngine.Vector3( -100, -100, 0 );
				// The cancel flag is set only when a press was in progress as the finger left the
				// area. Because IsButton clears it at the start of every call, IsCancel reports
				// only the most recent call.
				m_CancelFlag	= m_DownFlag ? true : false;	// 外側で離した
				m_DownFlag		= false;				
			}
			
			// 押下中
			if( m_DownFlag )
			{			
				// 押上検出
				if( UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Ended )
				{
					// アクティブ状態
					if(m_ActiveIcon)
					{
						m_ActiveIcon.SetVisible( false );
						if(m_InActiveIcon)
						{
							m_InActiveIcon.SetVisible( true );
						}
					}
				
					// エリア判定(ズレても判定させる)
					if( IsInputArea() == true )
					{
						// On a release inside the area, the held position goes back to the marker
						// and this call reports the click.
						m_NowPosition	= new UnityEngine.Vector3( -100, -100, 0 );
						isButton 		= true;
					}
					
					// 押下判定
					m_DownFlag = false;
				}
			}
		}
		
		return ( isButton );
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンキャンセル反応
	/// </summary>
	//-------------------------------------------------------------------------
	public bool CancelButtonOn()
	{
		// 戻り値
		bool isButton = false;

		// 押下中
		if( m_DownFlag )
		{			
			// アクティブ状態
			if(m_ActiveIcon)
			{
				// CancelButtonOn force-ends a held press without reporting a click. Inside this
				// branch m_DownFlag is true, so m_CancelFlag and the return value are both true.
				// When nothing is held, it returns false and changes nothing.
				m_ActiveIcon.SetVisible( false );
				if(m_InActiveIcon)
				{
					m_InActiveIcon.SetVisible( true );
				}
			}
			
			// 座標リセット
			m_NowPosition 	= new UnityEngine.Vector3( -100, -100, 0 );
			m_CancelFlag	= m_DownFlag ? true : false;	// 外側で離した
			isButton		= m_CancelFlag;
			
			// 押下判定
			m_DownFlag = false;
		}

		return ( isButton );
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// リピート判定
	/// </summary>
	//-------------------------------------------------------------------------
	public bool IsRepeat()
	{
		// 戻り地
		bool isButton = false;
		
		// 表示切り
		if( !m_Visible ){ return false; }
		
		// ボタンを解除
		ClearToggle();
		
		// 無効化されている
		if( m_DisableFlag == true ){ return false; }
			
		// 押下1秒後からリピート
		float fRepeatTime		= 1.0f;
		// IsRepeat returns true on the Began frame, again once the touch has been held for 1.0 s,
		// and then every 0.1 s. At most one repeat fires per frame, so frames longer than the
		// interval slow the rate to the frame rate.
		float fRepeathInterval	= 0.1f;

		// タップ判定
		if( UnityEngine.Input.touchCount > 0 )
		{	
			// As in IsButton, a touch outside the area resets the press and both timers, so
			// sliding off stops repeating at once. Unlike IsButton, nothing here sets
			// m_CancelFlag.
			if( IsInputArea() )
			{
				// 押下初回
				if( UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began )
				{
					// アクティブ状態
					if(m_ActiveIcon)
					{	
						m_ActiveIcon.SetVisible( true );
						if(m_InActiveIcon)
						{
							m_InActiveIcon.SetVisible( false );
						}
					}
				
					// 入力座標
					m_NowPosition.x 	= UnityEngine.Input.GetTouch(0).position.x;
					m_NowPosition.y 	= UnityEngine.Screen.height - UnityEngine.Input.GetTouch(0).position.y;
					m_NowPosition.z 	= 0.0f;

					// 押下判定
					m_DownFlag = true;
					
					// リピートタイマー初期化
					m_RepeatTimer		= 0.0f;
					
					isButton			= true;
				}
			}
			else
			{
				// アクティブ状態
				if(m_ActiveIcon)
				{	
					m_ActiveIcon.SetVisible( false );
					if(m_InActiveIcon)
					{
						m_InActiveIcon.SetVisible( true );
					}
				}
				
				// 座標リセット
				m_NowPosition 	= new UnityEngine.Vector3( -100, -100, 0 );
								
				// 押下判定
				m_DownFlag		= false;
				
				// リピートタイマー初期化
				m_RepeatTimer	= 0.0f;
				m_RepeatOldTimer= 0.0f;				
			}
			
			// 押下中
			if( m_DownFlag )
			{			
				// 押下継続判定
				if( UnityEngine.Input.GetTouch( 0 ).phase == UnityEngine.TouchPhase.Began ||
					UnityEngine.Input.GetTouch( 0 ).phase == UnityEngine.TouchPhase.Stationary ||
					UnityEngine.Input.GetTouch( 0 ).phase == UnityEngine.TouchPhase.Moved )
				{
					// リピートタイマー加算
					m_RepeatTimer += UnityEngine.Time.deltaTime;

					// The first condition waits for the hold time; the second spaces repeats by at
					// least the interval since the last one. With deltaTime 0.05, the timer
					// reaches about 1.0 on the 20th frame. m_RepeatOldTimer is still 0, so it
					// fires and records 1.0. The next fire comes at about 1.1.
					if( m_RepeatTimer >= fRepeatTime && ( m_RepeatTimer - m_RepeatOldTimer ) >= fRepeathInterval )
					{
						isButton		= true;
						m_RepeatOldTimer= m_RepeatTimer;
					}
				}
				else
				{
					// アクティブ状態
					if(m_ActiveIcon)
					{
						// Ended and Canceled are the phases that reach here; they end the hold,
						// restore the inactive icon and clear the timers.
						m_ActiveIcon.SetVisible( false );
						if(m_InActiveIcon)
						{
							m_InActiveIcon.SetVisible( true );
						}
					}
					
					// 座標リセット
					m_NowPosition 	= new UnityEngine.Vector3( -100, -100, 0 );
								
					// 押下判定
					m_DownFlag		= false;
			
					// リピートタイマー初期化
					m_RepeatTimer	= 0.0f;
					m_RepeatOldTimer= 0.0f;				
				}
			}
			
		}
		else
		{
			// アクティブ状態
			if(m_ActiveIcon)
			{	
				// With no touches at all, IsRepeat also clears the press and the timers, whereas
				// IsButton leaves its state untouched in that case.
				m_ActiveIcon.SetVisible( false );
				if(m_InActiveIcon)
				{
					m_InActiveIcon.SetVisible( true );
				}
			}
			
			// 座標リセット
			m_NowPosition 	= new UnityEngine.Vector3( -100, -100, 0 );
								
			// 押下判定
			m_DownFlag		= false;
			
			// リピートタイマー初期化
			m_RepeatTimer	= 0.0f;
			m_RepeatOldTimer= 0.0f;				
		}
		
		return ( isButton );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// プッシュ判定
	/// </summary>
	//-------------------------------------------------------------------------
	public bool IsPush()
	{
		// 戻り値
		bool isButton = false;
		
		// 表示切り
		if( !m_Visible ){ return false; }
		
		// ボタンを解除
		ClearToggle();
		
		// 無効化されている
		if( m_DisableFlag == true ){ return false; }
		
		// タップ判定
		if( UnityEngine.Input.touchCount > 0 )
		{	
			// 座標更新
			m_NowPosition.x 	= UnityEngine.Input.GetTouch(0).position.x;
			// IsPush records touch 0 every frame in y-down form and returns m_DownFlag. That makes
			// it true on every frame from a Began inside the area until an Ended or Canceled, even
			// if the finger later leaves the area.
			m_NowPosition.y 	= UnityEngine.Screen.height - UnityEngine.Input.GetTouch(0).position.y;
			m_NowPosition.z 	= 0.0f;
			
			// タッチ情報
			switch( UnityEngine.Input.GetTouch(0).phase )
			{
				// 押下初回
				case UnityEngine.TouchPhase.Began:
					// ボタンエリア判定
					if( IsInputArea() )
					{
						// 入力座標
						m_NowPosition.x 	= UnityEngine.Input.GetTouch(0).position.x;
						// A touch that begins outside the area leaves m_DownFlag as it was, so
						// IsPush stays false.
						m_NowPosition.y 	= UnityEngine.Screen.height - UnityEngine.Input.GetTouch(0).position.y;
						m_NowPosition.z 	= 0.0f;
						
						// 押下判定
						m_DownFlag = true;
					}
					break;
				// 押下移動
				case UnityEngine.TouchPhase.Moved:
					// 座標差分
					m_NowPosition.x += UnityEngine.Input.GetTouch(0).deltaPosition.x;
					m_NowPosition.y += UnityEngine.Input.GetTouch(0).deltaPosition.y;
					break;
				// 押下
				case UnityEngine.TouchPhase.Stationary:
					// Stationary keeps the press unchanged, so IsPush keeps returning true while
					// the finger rests.
					break;
				// キャンセル
				case UnityEngine.TouchPhase.Canceled:
				// 終了
				case UnityEngine.TouchPhase.Ended:
					// 座標リセット
					m_NowPosition = new UnityEngine.Vector3( -100, -100, 0 );
											
					// 押下判定
					m_DownFlag = false;
					// Ended and Canceled both clear the press in the same frame, so the frame the
					// finger lifts already returns false.
					break;
			}
		}
		
		// 戻り値
		isButton = m_DownFlag;

		// IsPush never changes icons; its result is simply the current press flag.
		return ( isButton );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// トグル判定
	/// </summary>
	/// <param name='disableDist'>画面外に出た時、無効にする距離（マイナス値を指定すると、距離による判定を行わない）</param>
	//-------------------------------------------------------------------------
	public bool IsToggle( float disableDist = -1.0f )
	{		
		// トグルフラグで設定する場合
		const bool v = true;
		
		// 戻り値
		bool isToggle = false;
		
		// 表示切り
		if( !m_Visible ){ return false; }
		
		// 無効化されている
		if( m_DisableFlag == true ){ return false; }
		
		// トグルフラグを使う
		if( m_Toggle == false )
		{
			// The first call switches the button into toggle mode with the state OFF. That also
			// happens after ClearToggle has turned the mode off. IsButton, IsRepeat and IsPush
			// each call ClearToggle, so mixing them with IsToggle on one button resets the toggle
			// every frame.
			m_Toggle = true;
			m_ToggleOnFlag = false;
		}
		
		// タップ判定
		if( UnityEngine.Input.touchCount <= 0 ){ return false; }
		
		// There are three cases. A Began inside the area previews the opposite icon and starts a
		// press. A held touch inside the area is checked against disableDist. A held touch outside
		// the area restores the icon for the unchanged state and drops the press. While the state
		// is ON, m_ToggleReactionOff makes a Began return false before any press starts.
		if( IsInputArea() )
		{
			//------------------------------------------------
			// タッチ座標にある場合

			if( IsInputTouch() ) {
				//--------------------------------------------
				// ただ今、タッチした時
				if( m_DownFlag == false )
				{
					// トグルフラグを使う場合
					if( m_ToggleOnFlag == true )
					{
						// トグル時、ボタン反応無しに切り替える
						if( m_ToggleReactionOff ) { return false; }
						
						// アクティブ状態
						SetDispOff();
					}
					else
					{
						// アクティブ状態
						SetDispOn();
					}
				
					// 入力座標
					m_NowPosition.x 	= UnityEngine.Input.GetTouch(0).position.x;
					// The press start is stored in y-down form, so the later distance check
					// measures drag from this point.
					m_NowPosition.y 	= UnityEngine.Screen.height - UnityEngine.Input.GetTouch(0).position.y;
					m_NowPosition.z 	= 0.0f;
					
					// 押下判定
					m_DownFlag = true;
				}
			} else {
				//--------------------------------------------
				// 押下中の時
				if( m_DownFlag ) {
					// 座標更新
					UnityEngine.Vector3	pos;
					
					// Here pos is the current touch point in y-down form. Vector2.Distance
					// converts both Vector3 values and uses only their x and y.
					pos.x = UnityEngine.Input.GetTouch(0).position.x;
					pos.y = UnityEngine.Screen.height - UnityEngine.Input.GetTouch(0).position.y;
					pos.z = 0.0f;
					
					// A negative disableDist (the default is -1) skips the check, so only a
					// release or leaving the area ends the press. With disableDist 30 and a press
					// at (100, 200), a finger now at (100, 235) is 35 away. That is at least 30,
					// so the press is dropped and nothing toggles.
					if( disableDist >= 0.0f ) {
						if( UnityEngine.Vector2.Distance(pos, m_NowPosition) >= disableDist ) {
							// The icon goes back to match the unchanged state, with active for ON
							// and inactive for OFF, which undoes the preview shown on Began.
							if( m_ToggleOnFlag ) {
								SetDispOn();
							} else {
								SetDispOff();
							}
						
							// 座標リセット
							m_NowPosition = new UnityEngine.Vector3( -100, -100, 0 );
							
							// 押下判定
							m_DownFlag = false;
						}
					}
				}
			}
		} else {
			//--------------------------------------------
			// タッチ座標にない場合
			if( m_DownFlag )
			{
				// トグルフラグを使う場合
				if( m_ToggleOnFlag == true )
				{
					// アクティブ状態
					SetDispOn();
				}
				else
				{
					// アクティブ状態
					SetDispOff();
				}
				
				// 座標リセット
				m_NowPosition = new UnityEngine.Vector3( -100, -100, 0 );
									
				// 押下判定
				m_DownFlag = false;
			}
		}
		
		// 押下中
		if( m_DownFlag && ( IsInputDetach() ) )
		{
			// 指を離した時
			// エリア判定
			if( IsInputArea() )
			{
				// 座標リセット
				m_NowPosition = new UnityEngine.Vector3( -100, -100, 0 );
				// XOR with the constant true flips the state. The icon already shows the new state
				// from the Began preview, so no icon change is needed. For example, from OFF,
				// Began calls SetDispOn, and an Ended inside the area turns the flag ON and
				// returns true. An Ended outside was already handled by the outside branch above.
				isToggle = true;
				
			    // トグル状態変更
				m_ToggleOnFlag ^= v;
			}
			
			// 押下判定
			m_DownFlag = false;
		}
		
		// 戻り値
		return ( isToggle );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// 座標取得
	/// </summary>
	//--------------------------------------------------------------------------
	public UnityEngine.Vector3 GetPosition()
	{
		// This is the last press point recorded by an input method, in y-down screen coordinates,
		// or the (-100, -100) marker when no press is held.
		return ( m_NowPosition );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンリセット
	/// </summary>
	//--------------------------------------------------------------------------
	public void ResetButton()
	{
		// 押下判定
		m_DownFlag = false;
		// ResetButton clears the press and re-enables the button without touching any icon, so a
		// disable icon stays shown. The cancel flag it sets lasts until the next IsButton call
		// clears it.
		m_DisableFlag = false;
		
		// キャンセル
		m_CancelFlag = true;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタン無効化
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetDisable()
	{
		// This overload only sets the flag; the icons stay as they are, unlike SetDisable(bool,
		// bool).
		m_DisableFlag = true;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタン無効化状態
	/// </summary>
	//--------------------------------------------------------------------------	
	public bool IsDisable()
	{
		return ( m_DisableFlag );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ポジション設定(中央設定)
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetPosition( float x, float y )
	{
		// ずらす座標
		var offsetPos 		= new UnityEngine.Vector2( x, y );
		
		// ずらした場所
		var offsetRect 		= new UnityEngine.Rect( x, y, m_OriginRect.width, m_OriginRect.height );
				
		// アクティブアイコン
		if( m_ActiveIcon ){ m_ActiveIcon.SetPosition( offsetPos ); }
		
		// 非アクティブアイコン
		if( m_InActiveIcon ){ m_InActiveIcon.SetPosition( offsetPos ); }
		
		// 無効アイコン
		if( m_DisableIcon ){ m_DisableIcon.SetPosition( offsetPos ); }
		
		// 受付矩形
		m_OriginRect = offsetRect;
		// (x, y) is the new centre. The rect keeps the original size, and SetInputRect subtracts
		// half of it, as in SetButton. Overwriting m_OriginRect makes later SetPosOffset and
		// SetInputAdjustSize calls work from this position.
		SetInputRect( offsetRect );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ポジションオフセット
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetPosOffset( float x, float y )
	{
		// アクティブアイコン
		if( m_ActiveIcon ){ m_ActiveIcon.SetPosOffset( x, y ); }
		
		// 非アクティブアイコン
		if( m_InActiveIcon ){ m_InActiveIcon.SetPosOffset( x, y ); }
		
		// 無効アイコン
		if( m_DisableIcon ){ m_DisableIcon.SetPosOffset( x, y ); }
		
		// 受付矩形
		SetInputRect( new UnityEngine.Rect( m_OriginRect.x + x, m_OriginRect.y + y, m_OriginRect.width, m_OriginRect.height ) );
		
		// 差分座標
		m_OffsetPos.x = x;
		// m_OriginRect is left unchanged here, so offsets do not add up on the input area. With
		// the origin centred at (200, 300), SetPosOffset(10, -5) puts the area at (210, 295), and
		// a second identical call gives the same result.
		m_OffsetPos.y = y;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// インプットエリアサイズ
	/// </summary>
	/// <remarks>Input area of real size.</remarks>
	//--------------------------------------------------------------------------
	public void SetInputAdjustSize( float x, float y )
	{
		// インプットエリアサイズ
		m_InputAdjustSize = new UnityEngine.Vector2( x, y );
		
		// インプットエリアを再設定
		SetInputRect( m_OriginRect );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// アニメーション開始
	/// </summary>
	/// <param name="index">Index.</param>
	//--------------------------------------------------------------------------
	public void AnimPlay( int index = (int)eButtonAnimation.PUSH )
	{
		// アニメーション
		if( m_ActiveIcon && m_ActiveIcon.gameObject.activeSelf ) 
		{
			// Only icons whose GameObject is activeSelf are started; the default index is the PUSH
			// slot.
			m_ActiveIcon.AnimPlay( index ); 
		}
		if( m_InActiveIcon && m_InActiveIcon.gameObject.activeSelf ) 
		{
			m_InActiveIcon.AnimPlay( index ); 
		}
		if( m_DisableIcon && m_DisableIcon.gameObject.activeSelf ) 
		{
			m_DisableIcon.AnimPlay( index ); 
		}
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// アニメーション開始(time が0以上ならその時間から)
	/// </summary>
	//--------------------------------------------------------------------------
	public void AnimPlay( int index, float time )
	{
		// This overload has the same activeSelf filter and passes the start time through to each
		// icon.
		if( m_ActiveIcon && m_ActiveIcon.gameObject.activeSelf ) { m_ActiveIcon.AnimPlay( index, time ); }
		if( m_InActiveIcon && m_InActiveIcon.gameObject.activeSelf ) { m_InActiveIcon.AnimPlay( index, time ); }
		if( m_DisableIcon && m_DisableIcon.gameObject.activeSelf ) { m_DisableIcon.AnimPlay( index, time ); }
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// アニメーション停止
	/// </summary>
	/// <param name="index">Index.</param>
	//--------------------------------------------------------------------------
	public void AnimStop( int index )
	{
		// アニメーション停止
		if( m_ActiveIcon ){ m_ActiveIcon.AnimStop( index ); }
		// AnimStop has no activeSelf check, so the stop reaches every non-null icon, including
		// ones whose GameObject is inactive.
		if( m_InActiveIcon ){ m_InActiveIcon.AnimStop( index ); }
		if( m_DisableIcon ){ m_DisableIcon.AnimStop( index ); }
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// アニメーション
	/// </summary>
	/// <param name="index">Index.</param>
	//--------------------------------------------------------------------------
	public bool IsAnim( int index = (int)eButtonAnimation.PUSH )
	{
		// アニメーション
		if( m_ActiveIcon && m_ActiveIcon.gameObject.activeSelf ) { return( m_ActiveIcon.IsAnim( index ) ); }
		// Only the first active icon in the order active, inactive, disable is asked; the others
		// are ignored.
		if( m_InActiveIcon && m_InActiveIcon.gameObject.activeSelf ) { return( m_InActiveIcon.IsAnim( index ) ); }
		if( m_DisableIcon && m_DisableIcon.gameObject.activeSelf ) { return( m_DisableIcon.IsAnim( index ) ); }
		
		// The result is false when all icons are null or none has an active GameObject.
		return (false);
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ずっと押べているか？
	/// </summary>
	//--------------------------------------------------------------------------
	public bool IsDown()
	{
		// IsButton, IsRepeat, IsPush, IsToggle and CancelButtonOn all share this flag, so it
		// reflects whichever of them ran last.
		return ( m_DownFlag );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// Is the pressed but was out of the cancel?
	/// </summary>
	//--------------------------------------------------------------------------
	public bool IsCancel()
	{
		// The flag is set by a press sliding off the area in IsButton, by CancelButtonOn or by
		// ResetButton. IsButton clears it again at the start of each call.
		return ( m_CancelFlag );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// トグルフラグを返す
	/// </summary>
	//--------------------------------------------------------------------------
	public bool IsToggleOn()
	{
		return ( m_ToggleOnFlag );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// 外部からトグルをキャンセルする
	/// </summary>
	//--------------------------------------------------------------------------
	public void ClearToggle()
	{
		// While the button is disabled nothing happens, so the toggle state survives disabling.
		if(m_DisableFlag) { return; }
		if(!m_Toggle) { return; }
		
		// An ON toggle gets its inactive icon back. SetDispOff's re-enable has no effect here,
		// because a disabled button returned above.
		if( m_ToggleOnFlag == true )
		{
			// アクティブ状態
			SetDispOff();
			
			// トグルフラグ状態変更
			m_ToggleOnFlag = false;
		}
		
		// トグル状態変更
		m_Toggle = false;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// トグル状態をONに強制変更する。
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetToggleOn()
	{
		if(m_DisableFlag) { return; }
		
		// SetToggleOn enters toggle mode even when the state is already ON. Only an OFF to ON
		// change swaps the icon.
		m_Toggle = true;
		if( m_ToggleOnFlag == false )
		{
			SetDispOn();
			
			// トグルフラグ状態変更
			m_ToggleOnFlag = true;
		}
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// トグル状態をOFFに強制変更する。
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetToggleOff()
	{
		if(m_DisableFlag) { return; }
		
		// SetToggleOff also enters toggle mode. Only an ON to OFF change swaps back to the
		// inactive icon.
		m_Toggle = true;
		if( m_ToggleOnFlag == true )
		{
			SetDispOff();
			
			// トグルフラグ状態変更
			m_ToggleOnFlag = false;
		}
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// トグル時、ボタン反応無しに切り替えるかを設定
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetToggleReactionOff( bool bOn )
	{
		// When set, an ON toggle ignores new touches in IsToggle, so only SetToggleOff or
		// ClearToggle can turn it OFF.
		m_ToggleReactionOff = bOn;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタン状態無効化
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetDisable( bool flag, bool force = false )
	{
		// Icons change only when the flag actually changes or force is set, and only when a
		// disable icon exists. Without one, this call just stores the flag.
		if( flag )
		{
			if(!m_DisableFlag || force)
			{
				if( m_DisableIcon )
				{
					m_DisableIcon.SetVisible( true );
					
					if( m_ActiveIcon ) { m_ActiveIcon.SetVisible( false ); }
					if( m_InActiveIcon ) { m_InActiveIcon.SetVisible( false ); }
				}
			}
		} else {
			if( m_DisableFlag || force)
			{
				if( m_DisableIcon )
				{
					m_DisableIcon.SetVisible( false );
					
					if( m_ActiveIcon ) { m_ActiveIcon.SetVisible( false ); }
					if( m_InActiveIcon ){ m_InActiveIcon.SetVisible( true ); }
				}
			}
		}
		
		// The flag is stored in every case, even when the icons were left alone.
		m_DisableFlag = flag;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタン無効化フラグを変更
	/// アイコン状態は変更しない
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetDisableFlag( bool flag )
	{
		m_DisableFlag = flag;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ディスプレイ切り替え(OFF)
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetDispOff()
	{
		// SetDispOff first re-enables the button through SetDisable(false, false), which hides a
		// disable icon that was shown. When there is no active icon, nothing else changes.
		SetDisable( false, false );
		
		// アクティブ状態
		if(m_ActiveIcon)
		{
			m_ActiveIcon.SetVisible( false );
			if(m_InActiveIcon)
			{
				m_InActiveIcon.SetVisible( true );
			}
		}
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ディスプレイ切り替え(ON)
	/// </summary>
	//--------------------------------------------------------------------------
	public void SetDispOn()
	{
		// SetDispOn likewise re-enables the button first. Calling SetDispOn or SetDispOff on a
		// disabled button therefore clears m_DisableFlag.
		SetDisable( false, false );
		
		// アクティブ状態
		if(m_ActiveIcon)
		{	
			m_ActiveIcon.SetVisible( true );
			if(m_InActiveIcon)
			{
				m_InActiveIcon.SetVisible( false );
			}
		}
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// タッチした時のアイコンがONかどうか
	/// </summary>
	//--------------------------------------------------------------------------
	public bool IsDispOn()
	{
		// IsDispOn is false when there is no active icon, even if the toggle state is ON.
		if( m_ActiveIcon && m_ActiveIcon.IsVisible() ){ return ( true ); }
		
		return ( false );
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンの位置でタップしているかどうか
	/// ※座標系は変化するかも
	/// </summary>
	//--------------------------------------------------------------------------	
	public bool IsInputArea()
	{
		// 表示切り
		if( !m_Visible ){ return ( false ); }
		
		if( UnityEngine.Input.touchCount > 0 )
		{
			// Only touch 0 is tested, and the strict comparisons count a touch exactly on an edge
			// as outside. With rect (140, 275, 120, 50) on a 1920-high screen, a touch at (150,
			// 1600) becomes y 320. Since 140 < 150 < 260 and 275 < 320 < 325, it is inside.
			if( UnityEngine.Input.GetTouch(0).position.x > m_InputRect.x && 
				UnityEngine.Input.GetTouch(0).position.x < m_InputRect.x + m_InputRect.width &&
				UnityEngine.Screen.height - UnityEngine.Input.GetTouch(0).position.y > m_InputRect.y && 
				UnityEngine.Screen.height - UnityEngine.Input.GetTouch(0).position.y < m_InputRect.y + m_InputRect.height )
			{
				return( true );
			}			
		}
		
		return( false );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンにタッチしてるかどうか
	/// ※座標系は変化するかも
	/// </summary>
	//--------------------------------------------------------------------------
	private bool IsInputTouch()
	{
		if( UnityEngine.Input.touchCount > 0 )
		{
		    // IsInputTouch is true only on the frame touch 0 begins, wherever it is; IsToggle
		    // checks the area separately.
		    if ( UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began )
			{
				return( true );
			}			
		}
		
		return( false );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンから離して始めた時
	/// ※座標系は変化するかも
	/// </summary>
	//--------------------------------------------------------------------------
	private bool IsInputDetach()
	{
		if( UnityEngine.Input.touchCount > 0 )
		{
		    // Only the Ended phase counts here; a Canceled touch does not.
		    if ( UnityEngine.Input.GetTouch( 0 ).phase == UnityEngine.TouchPhase.Ended )
			{
				return( true );
			}			
		}
		
		return( false );
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 非アクティブスプライトを取得
	/// </summary>
	//--------------------------------------------------------------------------
	public GameSprite2D GetInActiveSprite()
	{
		return ( m_InActiveIcon );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// アクティブスプライトを取得
	/// </summary>
	//--------------------------------------------------------------------------
	public GameSprite2D GetActiveSprite()
	{
		return ( m_ActiveIcon );
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// 無効化スプライトを取得
	/// </summary>
	//--------------------------------------------------------------------------
	public GameSprite2D GetDisableSprite()
	{
		return ( m_DisableIcon );
	}
	

	// ---------------------------------
	// private
	
	UnityEngine.Vector3 m_NowPosition; 			// ボタン現状座標
	/// <summary>
	/// The input area is in top-left form with y down, as produced by SetInputRect.
	/// </summary>
	UnityEngine.Rect    m_InputRect; 			// インプット矩形
	GameSprite2D		m_InActiveIcon;			// 非アクティブ時表示
	GameSprite2D		m_ActiveIcon;			// アクティブ時表示
	GameSprite2D		m_DisableIcon;			// 無効時時表示	
	/// <summary>
	/// This flag is set on a press that begins inside the area and cleared on release, cancel or
	/// leaving the area.
	/// </summary>
	bool				m_DownFlag;				// 押下フラグ	
	bool				m_CancelFlag;			// キャンセルフラグ
	bool				m_Visible;				// 表示フラグ
	UnityEngine.Vector3 m_OffsetPos;			// 表示の差分座標
	/// <summary>
	/// This rect is centre-based and keeps the size given to SetButton; SetPosOffset and
	/// SetInputAdjustSize rebuild the input area from it.
	/// </summary>
	UnityEngine.Rect	m_OriginRect;			// 本来の矩形
	/// <summary>
	/// Toggle mode is entered by IsToggle, SetToggleOn and SetToggleOff, and left by ClearToggle.
	/// </summary>
	bool 				m_Toggle;				// トグルフラグを使うかどうか
	bool 				m_ToggleOnFlag;			// トグルフラグ状態
	bool				m_ToggleReactionOff;	// トグル時、ボタン反応無しに切り替える
	/// <summary>
	/// Every input method checks this flag before reading touches.
	/// </summary>
	bool				m_DisableFlag;			// ボタンの反応を切っているかどうか（優先度は最も高い）
	/// <summary>
	/// This margin is added on each side of the input area, so the area grows by twice the value in
	/// each axis.
	/// </summary>
	UnityEngine.Vector2	m_InputAdjustSize;		// 矩形サイズ差分
	float 				m_RepeatTimer;			// リピートタイマー
	/// <summary>
	/// This holds the m_RepeatTimer value at the last repeat, so IsRepeat can space repeats by the
	/// interval.
	/// </summary>
	float 				m_RepeatOldTimer;		// リピートタイマー
}
