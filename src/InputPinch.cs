/*
 * Tracks a two-finger pinch from Unity touch input and turns the change in finger distance into a
 * value clamped between a minimum and a maximum. The caller runs Update once per frame. Update
 * decides whether touches are read at all: not while a disable countdown runs, while the object is
 * locked, or when enable is false. UpdateDevice then measures the finger distance, scaled to a
 * 960x640 reference screen. UpdatePinch adds the change in that distance since the pinch began,
 * times a multiplier, to the value held when the pinch began.
 */
using UnityEngine;

// インプットピンチクラス
public class InputPinch
{
	// ロック
	private bool					m_Locked;

	private float					m_MinPinch;
	private float					m_MaxPinch;
	/// <summary>
	/// Multiplier from scaled distance change to pinch value; Clear does not reset it, so it stays
	/// zero until Initialize or SetPinchVariation sets it.
	/// </summary>
	private float					m_PinchVariation;

	// 操作制限エリア
	private Rect					m_EnableArea;

	// 機能停止カウンタ
	private int						m_DisableCount;

	// デバイス情報更新アクトフラグ
	private bool					m_ActUpdateDevice;

	// ピンチ
	private bool					m_Pinch;
	private float					m_NowPinch;
	private float					m_DifPinch;
	private float					m_StartPinch;
	private float					m_StartPinchDist;	// ピンチを開始した距離
	private float					m_PinchDist;		// 現在のピンチの距離
	private Vector2					m_StartPinchCenter;	// ピンチの中心座標

	private bool					m_PinchMinFlag;
	private bool					m_PinchMaxFlag;
	
	
	// コンストラクタ
	public InputPinch()
	{
		// クリア設定
		Clear();
	}
	// デストラクタ
	~InputPinch()
	{
		
	}
	// クリア
	public void Clear()
	{
		m_Locked = false;
		m_MinPinch = 0.0f;
		m_MaxPinch = 0.0f;
		// The area uses a top-left origin, which is why touch y is flipped before the containment
		// test.
		m_EnableArea = new Rect( 0.0f, 0f, (float)Screen.width, (float)Screen.height );
		m_DisableCount = 0;
		m_ActUpdateDevice = false;
		
		// ピンチ
		m_Pinch = false;
		m_NowPinch = 0.0f;
		m_DifPinch = 0.0f;
		m_StartPinch = 0.0f;
		m_StartPinchDist = 0.0f;
		m_PinchDist = 0.0f;
		m_StartPinchCenter = Vector2.zero;
		
		m_PinchMinFlag = false;
		m_PinchMaxFlag = false;
	}

	public void Initialize( float min, float max, float init=0f, float var=1f, int disable_time=0 )
	{
		m_MinPinch = min;
		m_MaxPinch = max;
		
		m_NowPinch = init;
		m_PinchVariation = var;
		
		// Number of Update calls that skip touch input before the pinch starts working.
		m_DisableCount = disable_time;
		
		CheckPinchLimit();
	}

	// 更新
	public bool Update( bool enable = true )
	{
		bool act_device = true;
		
		// ディスエーブルカウンタにより、処理がスキップされている場合はデバイスを処理しない
		m_ActUpdateDevice = false;
		
		// The countdown drops by one per Update call, so disable_time 2 skips two calls;
		// m_ActUpdateDevice stays false, so UpdatePinch does nothing and Update returns false.
		if( m_DisableCount > 0 )
		{
			// 初期化
			ClearInput();
			
			act_device = false;

			m_DisableCount--;
		}
		else if( m_Locked ){
			
			// 初期化
			ClearInput();
			
			act_device = false;
		}
		else if( !enable ){
			
			// 初期化
			ClearInput();
			
			act_device = false;
		}
		
		// デバイス処理と更新
		UpdateDevice( act_device );
		
		// ピンチ処理更新
		UpdatePinch();
		
		
		// 更新結果を返す
		return m_ActUpdateDevice;
	}
	// デバイス情報更新
	private void UpdateDevice( bool enable=true )
	{
		if( !enable )
		{
			return;
		}

		// タッチデータ
		int 	touch_num = 0;
		Vector2 touch_pos01 = Vector2.zero;
		Vector2 touch_pos02 = Vector2.zero;
		
		// タッチ
		if( Input.touchCount == 2 )
		{
			Touch touch01 = Input.GetTouch(0);
			Touch touch02 = Input.GetTouch(1);
			
			touch_num = Input.touchCount;
			touch_pos01 = touch01.position;
			touch_pos02 = touch02.position;
		}
		
		bool act = false;

		if( touch_num == 2 )
		{
			if( m_Pinch == false )
			{
				Vector2 vec01 = touch_pos01;
				// Unity touch positions have a bottom-left origin, so y is flipped to match the
				// area rectangle.
				vec01.y = (float)Screen.height - vec01.y;
				
				Vector2 vec02 = touch_pos02;
				vec02.y = (float)Screen.height - vec02.y;
				
				// The area is tested only when a pinch starts; the fingers may leave it while the
				// pinch continues.
				if( (m_EnableArea.Contains( vec01 ) == true) &&
					(m_EnableArea.Contains( vec02 ) == true) )
				{
					Vector2 va_direction_base = (touch_pos01-touch_pos02);
					float va_size = (va_direction_base.magnitude);

					float now_aspect  = Screen.height / ((float)Screen.width);
					float base_aspect = 640.0f / 960.0f;
					
					// On a 1920x1080 screen now_aspect is 0.5625, below 0.667, so base_size is
					// 1080/640 = 1.6875 and a 337.5 pixel spread becomes 200.
					float base_size = (now_aspect > base_aspect ? 
						                (float)Screen.width  / 960.0f :
						                (float)Screen.height / 640.0f);

					va_size /= base_size;

					m_StartPinch = m_NowPinch;
					m_StartPinchDist = va_size;
					// The midpoint of the two touches, kept in unflipped screen coordinates.
					m_StartPinchCenter = touch_pos02 + (va_direction_base*0.5f);
										 
					m_Pinch = true;
					m_PinchDist = va_size;
					act = true;
				}
			}
			else
			{
				Vector2 va_direction_base = (touch_pos01 - touch_pos02);
				float va_size = (va_direction_base.magnitude);

				float now_aspect  = Screen.height / ((float)Screen.width);
				float base_aspect = 640.0f / 960.0f;
				
				float base_size = (now_aspect > base_aspect ? 
					               (float)Screen.width  / 960.0f :
					               (float)Screen.height / 640.0f );
	
				va_size /= base_size;

				m_Pinch = true;
				m_PinchDist = va_size;
				act = true;
			}
		}
		
		// 入力データが無い場合はクリア
		if( !act )
		{
			ClearInput();
		}
		
		// アクト
		m_ActUpdateDevice = true;
	}
	// ピンチのアップデート
	private void UpdatePinch()
	{
		if( m_ActUpdateDevice )
		{
			if( m_Pinch )
			{
				// 現在のピンチ値を保存する
				float old_pinch = m_NowPinch;
				
				// With a start distance of 200, a current distance of 260, variation 0.01 and a
				// start value of 1, the new value is 1.6.
				float set_pinch = m_PinchDist - m_StartPinchDist;
				
				// ピンチ計算
				m_NowPinch = m_StartPinch + (set_pinch * m_PinchVariation);
			
				// When the value is clamped, the start point moves to the limit, so reversing
				// direction changes the value at once instead of first undoing the overshoot.
				if( CheckPinchLimit() )
				{
					// ピンチ開始地点を更新
					m_StartPinch = m_NowPinch;
					m_StartPinchDist = m_PinchDist;
				}

				// 計算結果を更新
				m_DifPinch = m_NowPinch - old_pinch;
			}
		}
	}
	// ピンチリミットの確認
	private bool CheckPinchLimit()
	{
		// Both limits are zero until Initialize or SetPinchLimit sets them, so any value clamps to
		// zero.
		m_PinchMinFlag = false;
		m_PinchMaxFlag = false;

		// MIN値
		if( m_NowPinch <= m_MinPinch )
		{
			// 値を補正
			m_NowPinch = m_MinPinch;
			
			m_PinchMinFlag = true;
			
			// MIN
			return true;
		}
		
		//MAX値
		if( m_NowPinch >= m_MaxPinch )
		{
			// 値を補正
			m_NowPinch = m_MaxPinch;
			
			m_PinchMaxFlag = true;
			
			// MAX
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// m_NowPinch is kept, so the next pinch starts from the last value.
	/// </summary>
	private void ClearInput()
	{
		// ピンチ
		m_Pinch  = false;
		m_DifPinch = 0.0f;
		m_StartPinch = 0.0f;
		m_StartPinchDist = 0.0f;
		m_PinchDist = 0.0f;
		m_StartPinchCenter = Vector2.zero;

		m_PinchMinFlag = false;
		m_PinchMaxFlag = false;
	}
	
	public void SetLock( bool flag )
	{
		m_Locked = flag;
	}

	public void SetPinchLimit( float min, float max )
	{
		// The current value is not re-clamped here; that happens on the next pinch update or on
		// SetPinch.
		m_MinPinch = min;
		m_MaxPinch = max;
	}
	public void SetEnableArea( Rect area )
	{
		m_EnableArea = area;
	}
	public void SetPinch( float pinch )
	{
		m_NowPinch = pinch;
		
		CheckPinchLimit();
	}
	public void SetPinchVariation( float var )
	{
		m_PinchVariation = var;
	}
	public float GetPinch()
	{
		return m_NowPinch;
	}
	public float GetDifPinch()
	{
		// Zero whenever no pinch was active in the last Update, because ClearInput resets it.
		return m_DifPinch;
	}
	public Vector2 GetStartPinchCenter()
	{
		return m_StartPinchCenter;
	}
	public bool IsPinch()
	{
		return m_Pinch;
	}
	public bool IsPinchMin()
	{
		return m_PinchMinFlag;
	}
	public bool IsPinchMax()
	{
		return m_PinchMaxFlag;
	}
}
