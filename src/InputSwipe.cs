/*
 * Tracks a two-axis scroll position that follows a primary mouse or touch drag and keeps moving
 * with decaying inertia after release. Each Update resets the one-frame flags and decides whether
 * input is accepted. UpdateDevice then reads button 0 and fills the touch position, the per-frame
 * drag delta and the swipe speed. UpdateScroll adds the drag delta while the button is held, or
 * the speed otherwise. CheckScrollLimit then clamps or wraps each axis and records min/max hits.
 * The range comes from the Initialize methods, and queries read the state left by the last Update.
 */
using UnityEngine;
using System;

public class InputSwipe
{
	/// <summary>
	/// Used as indexes into the per-axis bool arrays; MAX is the axis count, 2.
	/// </summary>
	public enum eScroll
	{
		HORIZON		= 0,			// 水平
		VERTICAL,					// 垂直

		MAX,
	};

	// 定数.
	public const float DEF_SWIPE_START_SPEED = 8.0f;			// スワイプ開始速度.
	/// <summary>
	/// Multiplies the last drag delta into the release speed; e.g. a delta of 20 gives a speed of
	/// 16.
	/// </summary>
	public const float DEF_SWIPE_TRANS_SPEED = 0.8f;			// かかり速度.
	/// <summary>
	/// Applied to the speed on each idle frame: 16, 14.4, 12.96 and so on.
	/// </summary>
	public const float DEF_SWIPE_BRAKE_RATE = 0.9f;			// 減衰率.
	public const float DEF_SWIPE_STOP_SPEED = 0.01f;			// 停止速度.

	// メンバ変数.
	bool				m_Locked;							// ロック.
	Vector2				m_MinScroll;						// スクロール範囲最小.
	Vector2				m_MaxScroll;						// スクロール範囲最大.
	Vector2				m_InitScroll;						// 初期スクロール位置.
	bool[]				m_LoopScroll;						// ループするか判定.
	/// <summary>
	/// Length of the range, used as the step when a looping axis wraps.
	/// </summary>
	Vector2				m_DistScroll;						// スクロール距離.

	float				m_SwipeStartSpeed;					// スワイプ開始速度.
	float				m_SwipeTransSpeed;					// かかり速度.
	float				m_SwipeBrakeRate;					// 減衰率.
	float				m_SwipeStopSpeed;					// 停止速度.

	Rect				m_EnableArea;						// 入力を有効にしておく範囲.
	int					m_DisableCount;						// 操作無効カウント.

	/// <summary>
	/// Set only when UpdateDevice ran with input accepted; it gates UpdateScroll and is Update's
	/// return value.
	/// </summary>
	bool				m_ActUpdateDevice;					// 画面のスクロールを動かしていたか.
	/// <summary>
	/// Lets a drag start without a button-down event when input becomes accepted while the button
	/// is already held.
	/// </summary>
	bool				m_PrevEnableUpdate;					// 無効になる直前の有効フラグ.

	bool				m_Touch;							// 有効状態.
	bool				m_TouchPush;						// 入力のタイミング.
	bool				m_TouchOn;							// 入力中か.
	bool				m_TouchRelease;						// 入力が終わったタイミング.
	/// <summary>
	/// Set to 1 on press, incremented on each held frame, and reset to 0 on release or when idle.
	/// </summary>
	int					m_TouchFrame;						// 入力したフレーム数.
	Vector2				m_TouchPos;							// タッチ座標.
	Vector2				m_TouchDist;						// タッチ距離.
	Vector2				m_Scroll;							// 現在のスクロール位置( ワールド座標をーで回したものがスクロール値 ).
	Vector2				m_ScrollSpeed;						// 現在のスワイプスピード( =スクロールスピード ).
	bool[]				m_ScrollMinFlag;					// スクロール最小に達しているか.
	bool[]				m_ScrollMaxFlag;					// スクロール最大に達しているか.

	// コンストラクタ.
	public InputSwipe()
	{
		Clear();
	}

	//デストラクタ.
	~InputSwipe()
	{
	}

	// クリア.
	public void Clear()
	{
		m_Locked = false;
		m_MinScroll = Vector2.zero;
		m_MaxScroll = Vector2.zero;
		m_InitScroll = Vector2.zero;
		m_LoopScroll = new bool[(int)eScroll.MAX];
		for(int i=0;i<(int)eScroll.MAX;i++){
			m_LoopScroll[i] = false;
		}
		m_DistScroll = Vector2.zero;

		m_SwipeStartSpeed = DEF_SWIPE_START_SPEED;
		m_SwipeTransSpeed = DEF_SWIPE_TRANS_SPEED;
		m_SwipeBrakeRate = DEF_SWIPE_BRAKE_RATE;
		m_SwipeStopSpeed = DEF_SWIPE_STOP_SPEED;

		// Defaults to the whole screen; it is passed through GameScreenMan's ConvertAspect before
		// each hit test.
		m_EnableArea = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
		m_DisableCount = 0;

		m_ActUpdateDevice = false;
		m_PrevEnableUpdate = false;

		m_Touch = false;
		m_TouchPush = false;
		m_TouchOn = false;
		m_TouchRelease = false;
		m_TouchFrame = 0;
		m_TouchPos = Vector2.zero;
		m_TouchDist = Vector2.zero;
		m_Scroll = Vector2.zero;
		m_ScrollSpeed = Vector2.zero;
		m_ScrollMinFlag = new bool[(int)eScroll.MAX];
		m_ScrollMaxFlag = new bool[(int)eScroll.MAX];
		for( int i = 0; i < (int)eScroll.MAX; i++ )
		{
			m_ScrollMinFlag[i] = false;
			m_ScrollMaxFlag[i] = false;
		}
	}

	// 初期化.
	public void Initialize( float min, float max, float init=0.0f, int disable_time=0 )
	{
		// If min > max, the range collapses to the single point max; e.g. min 10, max 5 gives
		// [5,5] with distance 0.
		min = ( ( min > max ) ? max : min );
		m_MinScroll = new Vector2( min, min );
		m_MaxScroll = new Vector2( max, max );
		m_DistScroll = new Vector2( ( max - min ), ( max - min ) );
		m_InitScroll = new Vector2( init, init );
		m_Scroll = new Vector2( init, init );
		m_DisableCount = disable_time;
		// Clamps init at once; with range 0..100 and init 0, the position stays 0 and the min flag
		// is set, because the test uses <=.
		CheckScrollLimit();
	}

	// 初期化(水平用).
	public void InitializeHorizon( float min, float max, float init=0.0f, int disable_time=0 )
	{
		// Only the x axis changes, but disable_time overwrites the counter shared by both axes.
		min = ( ( min > max ) ? max : min );
		m_MinScroll.x = min;
		m_MaxScroll.x = max;
		m_DistScroll.x = ( max - min );
		m_InitScroll.x = init;
		m_Scroll.x = init;
		m_DisableCount = disable_time;
		CheckScrollLimit();
	}

	// 初期化(垂直用).
	public void InitializeVertical( float min, float max, float init=0.0f, int disable_time=0 )
	{
		min = ( ( min > max ) ? max : min );
		m_MinScroll.y = min;
		m_MaxScroll.y = max;
		m_DistScroll.y = ( max - min );
		m_InitScroll.y = init;
		m_Scroll.y = init;
		m_DisableCount = disable_time;
		CheckScrollLimit();
	}

	// 更新処理.
	// 返し値が true なら入力を受け付けている
	public bool Update(bool enable = true)
	{
		// Cleared first so that IsStart, IsSlide and IsEndSlide reflect only this frame.
		bool enable_inp_dev = true;
		m_ActUpdateDevice = false;
		m_TouchPush = false;
		m_TouchOn = false;
		m_TouchRelease = false;

		// The countdown takes priority over the lock and the caller's flag; disable_time N blocks
		// the next N Updates.
		if( m_DisableCount > 0 )
		{
			// This also zeroes the inertia speed, so a swipe in progress stops dead.
			ClearInput();
			enable_inp_dev = false;
			m_DisableCount--;
		}
		else if( m_Locked )
		{
			ClearInput();
			enable_inp_dev = false;
		}
		else if( !enable )
		{
			ClearInput();
			enable_inp_dev = false;
		}

		// 更新値の初期化以外の入力を処理しない状態か.
		UpdateDevice( enable_inp_dev );
		// When input was refused, UpdateDevice returned early, so this adds nothing and Update
		// returns false.
		UpdateScroll();
		CheckScrollLimit();

		// Stored after use so that the next UpdateDevice sees this frame's state.
		m_PrevEnableUpdate = enable_inp_dev;
		return m_ActUpdateDevice;	// falseの場合Update処理以降をスキップする.
	}

	// 入力更新.
	private void UpdateDevice( bool enable=true )
	{
		const int DEF_MOUSE_BUTTON_NUM = 0;

		// 入力を受け付けていないならどうにもできない.
		if( !enable )
		{
			return;
		}

		// 画面タッチ.
		// マウスボタンが押されていたら最初の座標を登録する
		if( m_PrevEnableUpdate == false && enable && Input.GetMouseButton( DEF_MOUSE_BUTTON_NUM ) )
		{
			Rect inp_area = MonoSingleton<GameScreenMan>.instance.ConvertAspect( m_EnableArea );
			Vector2	mouse_pos2d = Input.mousePosition;
			// Input.mousePosition has its origin at the bottom left, so y is flipped to match the
			// top-left Rect.
			mouse_pos2d.y = Screen.height - mouse_pos2d.y;
			if( inp_area.Contains( mouse_pos2d ) )
			{
				m_TouchPos.x = mouse_pos2d.x;
				m_TouchPos.y = mouse_pos2d.y;
				m_Touch = true;
				m_TouchFrame = 1;
				m_TouchDist = Vector2.zero;
				m_ScrollSpeed = Vector2.zero;
			}
		}

		// 画面をタッチされた.
		if( Input.GetMouseButtonDown( DEF_MOUSE_BUTTON_NUM ) )
		{
			Rect	inp_area = MonoSingleton<GameScreenMan>.instance.ConvertAspect( m_EnableArea );
			Vector2	mouse_pos2d = Input.mousePosition;
			mouse_pos2d.y = Screen.height - mouse_pos2d.y;
			if( inp_area.Contains( mouse_pos2d ) )
			{
				m_TouchPos.x = mouse_pos2d.x;
				m_TouchPos.y = mouse_pos2d.y;
				m_Touch = true;
				m_TouchPush = true;
				m_TouchFrame = 1;
				m_TouchDist = Vector2.zero;
				m_ScrollSpeed = Vector2.zero;
			}
		}
		// 画面をタッチしている.
		else if( Input.GetMouseButton( DEF_MOUSE_BUTTON_NUM ) )
		{
			// スワイプ.
			if( m_Touch )
			{
				Vector2	mouse_pos2d = Input.mousePosition;
				mouse_pos2d.y = Screen.height - mouse_pos2d.y;
				Vector2	point = m_TouchPos;
				m_TouchPos.x = mouse_pos2d.x;
				m_TouchPos.y = mouse_pos2d.y;
				// The delta is the current position minus last frame's position.
				m_TouchDist = m_TouchPos - point;
				
				// UIが拡大されてるので、移動量を正しく計算し直す.
				float ratio = (float)Screen.height / Screen.width;
				float CANVAS_RATIO = 640f / 960f;
				// Scales to a 960x640 reference; at 1920x1080 the ratio is 0.5625 < 0.667, so
				// magRatio = 1080/640 = 1.6875 and a 33.75 px move becomes 20.
				float magRatio = ratio > CANVAS_RATIO ? Screen.width / 960f : Screen.height / 640f;
				m_TouchDist /= magRatio;

				if( !m_Touch )
				{
					m_TouchDist = Vector2.zero;
				}

				// スワイプ中.
				m_Touch = true;
				m_TouchOn = true;
				// Reaches 2 on the first held frame after the press, which is what IsTouchOnOnce
				// checks.
				m_TouchFrame++;
			}
		}
		// ボタンを離した瞬間は速度を決定する.
		else if( Input.GetMouseButtonUp( DEF_MOUSE_BUTTON_NUM ) )
		{
			// 初めて入力した場合は慣性スクロールの初期値を設定.
			if( m_Touch )
			{
				// スワイプ指定速度以下の場合はスワイプ開始速度は生成しない.
				m_ScrollSpeed.x = ( ( Math.Abs( m_TouchDist.x ) >= m_SwipeStartSpeed ) ? ( m_TouchDist.x * m_SwipeTransSpeed ) : 0.0f );
				m_ScrollSpeed.y = ( ( Math.Abs( m_TouchDist.y ) >= m_SwipeStartSpeed ) ? ( m_TouchDist.y * m_SwipeTransSpeed ) : 0.0f );

				// スワイプ終了.
				m_Touch = false;
				m_TouchFrame = 0;

				// スワイプ終了.
				m_TouchRelease = true;
			}
		}
		else
		{
			// 慣性スクロールの速度を次フレーム用に計算する.
			m_ScrollSpeed *= m_SwipeBrakeRate;
			// With the defaults, a speed of 8 falls to 0.01 or below after about 64 frames, since
			// 8·0.9^64 < 0.01.
			if( Math.Abs( m_ScrollSpeed.x ) <= m_SwipeStopSpeed )
			{
				m_ScrollSpeed.x = 0.0f;
			}
			if( Math.Abs( m_ScrollSpeed.y ) <= m_SwipeStopSpeed )
			{
				m_ScrollSpeed.y = 0.0f;
			}

			// 初期化.
			m_Touch = false;
			m_TouchFrame = 0;
		}

		// Reached on every path once input is accepted, including idle frames.
		m_ActUpdateDevice = true;
	}

	// スクロール値更新.
	private void UpdateScroll()
	{
		// 画面を移動中だけ移動量を取得する.
		if( m_ActUpdateDevice )
		{
			// On the release frame m_Touch is already false, so the new speed applies in that same
			// frame.
			if( m_Touch )
			{
				// 直接の移動量を足しこみ.
				m_Scroll += m_TouchDist;
			}
			else
			{
				// スワイプの移動量を足しこみ.
				m_Scroll += m_ScrollSpeed;
			}
		}
	}

	// スクロールが規定範囲を超えないようチェック.
	private void CheckScrollLimit()
	{
		// Reset on each call, so the flags describe only the latest check.
		for( int i = 0; i < (int)eScroll.MAX; i++ )
		{
			m_ScrollMinFlag[i] = false;
			m_ScrollMaxFlag[i] = false;
		}

		// horizon.
		int spr_no = (int)eScroll.HORIZON;
		// A non-looping axis clamps at min, and reaching min exactly counts; a looping axis adds
		// the range until it rises above min, e.g. range 0..100 turns -30 into 70.
		while( m_Scroll.x <= m_MinScroll.x )
		{
			if( !m_LoopScroll[spr_no] )
			{
				m_Scroll.x = m_MinScroll.x;
				m_ScrollMinFlag[spr_no] = true;
				break;
			}
			else if( m_DistScroll.x < 1.0f )
			{
				m_Scroll.x = m_MinScroll.x;
				break;
			}
			m_Scroll.x += m_DistScroll.x;
		}

		// Wraps downward, e.g. 250 becomes 150 and then 50; exactly 100 becomes 0.
		while( m_Scroll.x >= m_MaxScroll.x )
		{
			if( !m_LoopScroll[spr_no] )
			{
				m_Scroll.x = m_MaxScroll.x;
				m_ScrollMaxFlag[spr_no] = true;
				break;
			}
			else if( m_DistScroll.x < 1.0f )
			{
				m_Scroll.x = m_MinScroll.x;
				break;
			}
			m_Scroll.x -= m_DistScroll.x;
		}

		// When the range is a single point, the max clamp also lands on min; this pass then sets
		// the min flag too, so both flags end up true.
		if( m_MinScroll.x == m_MaxScroll.x )
		{
			while( m_Scroll.x <= m_MinScroll.x )
			{
				if( !m_LoopScroll[spr_no] )
				{
					m_Scroll.x = m_MinScroll.x;
					m_ScrollMinFlag[spr_no] = true;
					break;
				}
				else if( m_DistScroll.x < 1.0f )
				{
					m_Scroll.x = m_MinScroll.x;
					break;
				}
				m_Scroll.x += m_DistScroll.x;
			}
		}

		// The vertical axis follows the same rules using y.
		spr_no = (int)eScroll.VERTICAL;
		while( m_Scroll.y <= m_MinScroll.y )
		{
			if( !m_LoopScroll[spr_no] )
			{
				m_Scroll.y = m_MinScroll.y;
				m_ScrollMinFlag[spr_no] = true;
				break;
			}
			else if( m_DistScroll.y < 1.0f )
			{
				m_Scroll.y = m_MinScroll.y;
				break;
			}
			m_Scroll.y += m_DistScroll.y;
		}

		while( m_Scroll.y >= m_MaxScroll.y )
		{
			if( !m_LoopScroll[spr_no] )
			{
				m_Scroll.y = m_MaxScroll.y;
				m_ScrollMaxFlag[spr_no] = true;
				break;
			}
			else if( m_DistScroll.y < 1.0f )
			{
				m_Scroll.y = m_MinScroll.y;
				break;
			}
			m_Scroll.y -= m_DistScroll.y;
		}
		
		if( m_MinScroll.y == m_MaxScroll.y )
		{
			while( m_Scroll.y <= m_MinScroll.y )
			{
				if( !m_LoopScroll[spr_no] )
				{
					m_Scroll.y = m_MinScroll.y;
					m_ScrollMinFlag[spr_no] = true;
					break;
				}
				else if( m_DistScroll.y < 1.0f )
				{
					m_Scroll.y = m_MinScroll.y;
					break;
				}
				m_Scroll.y += m_DistScroll.y;
			}
		}
	}

	// 入力クリア.
	private void ClearInput()
	{
		// The one-frame flags are left alone here; Update resets those itself.
		m_Touch = false;
		m_TouchFrame = 0;
		m_TouchPos = Vector2.zero;
		m_TouchDist = Vector2.zero;
		m_ScrollSpeed = Vector2.zero;
	}

	//===================================

	// ロック.
	public void SetLock( bool flag )
	{
		// Unlike the disable countdown, the lock persists until it is cleared.
		m_Locked = flag;
	}

	// スクロール範囲設定.
	public void SetScrollLimitH( float min, float max )
	{
		// Only the bounds change here; the wrap distance from the last Initialize call stays, and
		// nothing is re-checked until the next Update or setter.
		m_MinScroll.x = min;
		m_MaxScroll.x = max;
	}
	public void SetScrollLimitV( float min, float max )
	{
		m_MinScroll.y = min;
		m_MaxScroll.y = max;
	}

	// 画面をループさせるかどうか設定する.
	public void SetScrollLoop( bool flag_h, bool flag_v = false )
	{
		// Index 0 is horizontal and index 1 is vertical, matching eScroll.
		m_LoopScroll[0] = flag_h;
		m_LoopScroll[1] = flag_v;
	}

	// スワイプ用パラメータ設定.
	public void SetSwipeParam( float start, float trans, float brake, float stop )
	{
		// Negative values fall back to the defaults, while 0 is accepted.
		m_SwipeStartSpeed = ( ( start >= 0.0f ) ? start : DEF_SWIPE_START_SPEED );
		m_SwipeTransSpeed = ( ( trans >= 0.0f ) ? trans : DEF_SWIPE_TRANS_SPEED );
		m_SwipeBrakeRate = ( ( brake >= 0.0f ) ? brake : DEF_SWIPE_BRAKE_RATE );
		m_SwipeStopSpeed = ( ( stop >= 0.0f ) ? stop : DEF_SWIPE_STOP_SPEED );
	}
	/// <summary>
	/// Every release gives speed × 0 = 0, and brake 0 with stop 1 zeroes any leftover speed, so the
	/// content moves only while it is dragged.
	/// </summary>
	public void SetSwipeParamSlideOnly()
	{
		m_SwipeStartSpeed = 0f;
		m_SwipeTransSpeed = 0f;
		m_SwipeBrakeRate = 0f;
		m_SwipeStopSpeed = 1f;
	}

	// タッチスクロールが有効な領域を設定する.
	public void SetEnableArea( Rect area )
	{
		m_EnableArea = area;
	}

	// 入力とスクロールをクリアする.
	public void ResetScroll()
	{
		// Returns to the position from the last Initialize call and applies the limits again.
		ClearInput();
		m_ScrollSpeed = Vector2.zero;
		m_Scroll = m_InitScroll;
		CheckScrollLimit();
	}

	// 入力とスクロール速度をクリアする.
	public void StopScroll()
	{
		ClearInput();
		m_ScrollSpeed = Vector2.zero;
		CheckScrollLimit();
	}

	// スクロール直接指定.
	public void SetScrollH( float scroll )
	{
		// Limits apply at once, so on a looping axis the given value is wrapped.
		m_Scroll.x = scroll;
		CheckScrollLimit();
	}

	// スクロール直接指定.
	public void SetScrollV( float scroll )
	{
		m_Scroll.y = scroll;
		CheckScrollLimit();
	}

	// スクロール直接指定.
	public void AddScrollH( float scroll )
	{
		m_Scroll.x += scroll;
		CheckScrollLimit();
	}

	// スクロール直接指定.
	public void AddScrollV( float scroll )
	{
		m_Scroll.y += scroll;
		CheckScrollLimit();
	}

	//===================================

	// スクロール値を取得する.
	public float GetScrollH()
	{
		return m_Scroll.x;
	}

	// スクロール値を取得する.
	public float GetScrollV()
	{
		return m_Scroll.y;
	}

	// スクロール値の最小値を取得する.
	public float GetMinScrollH()
	{
		return m_MinScroll.x;
	}
	public float GetMinScrollV()
	{
		return m_MinScroll.y;
	}
	
	// スクロール値の最大値を取得する.
	public float GetMaxScrollH()
	{
		return m_MaxScroll.x;
	}
	public float GetMaxScrollV()
	{
		return m_MaxScroll.y;
	}

	// スワイプスクロール値を取得する.
	public float GetSwipeScrollH()
	{
		// Speed in scroll units added per Update; it is 0 while dragging, since a press zeroes it.
		return m_ScrollSpeed.x;
	}

	// スワイプスクロール値を取得する.
	public float GetSwipeScrollV()
	{
		return m_ScrollSpeed.y;
	}

	// タッチスクロールが有効な領域を取得する.
	public Rect GetEnableArea()
	{
		return m_EnableArea;
	}

	// スクロールが最小値に達したかどうか.
	public bool IsScrollMinH()
	{
		return m_ScrollMinFlag[0];		// [0]は横方向のスクロール値.
	}
	public bool IsScrollMinV()
	{
		return m_ScrollMinFlag[1];		// [1]は縦方向のスクロール値.
	}

	public bool IsScrollMaxH()
	{
		return m_ScrollMaxFlag[0];		// [0]は横方向のスクロール値.
	}
	public bool IsScrollMaxV()
	{
		return m_ScrollMaxFlag[1];		// [1]は縦方向のスクロール値.
	}

	// 入力一瞬.
	public bool IsTouchOnOnce()
	{
		// True only on the first held frame after a press, when the frame count has gone from 1 to
		// 2.
		return ( m_TouchOn && m_TouchFrame == 2 );
	}

	// タッチスワイプ中かどうか.
	public bool IsInput()
	{
		// True from the press through the held frames, and cleared on release or when input is
		// refused.
		return m_Touch;
	}

	// 画面をタッチされたかどうか.
	public bool IsStart()
	{
		// Not set when a drag begins through the enable-while-held path.
		return m_TouchPush;
	}
	
	// スワイプ中かどうか.
	public bool IsSlide()
	{
		return m_TouchOn;
	}

	// スワイプが終了したかどうか.
	public bool IsEndSlide()
	{
		return m_TouchRelease;
	}

	// スワイプ中かどうか.
	public bool IsSwipeScrollH()
	{
		// Stays nonzero until the braking brings the speed down to the stop threshold.
		return ( m_ScrollSpeed.x != 0.0f );
	}

	// スワイプ中かどうか.
	public bool IsSwipeScrollV()
	{
		return ( m_ScrollSpeed.y != 0.0f );
	}
};
