/*
 * Adjusts sprite layout rects between the fixed 960 by 640 layout space and the real screen. ePos
 * flags can push a position into the blank margin on one side, chosen by whether the screen is
 * taller or wider than 3:2, and the result is converted back to layout space. Sizes can be scaled
 * by the ratio of the device screen to GameScreenMan's screen size. ReInitialize rewrites the
 * rects of a SpriteInit array in place from a list of SpriteReInit entries. All screen measures
 * come from GameScreenMan, which must be set up first.
 */
using UnityEngine;

public class GameDeviceScreenMan : MonoSingleton<GameDeviceScreenMan>
{
	/// <summary>
	/// One rewrite request: an index into the SpriteInit array plus position and size flags for
	/// that entry.
	/// </summary>
	public class SpriteReInit
	{
		public int m_Index;
		public ePos m_ePos;
		public eSize m_eSize;

		public SpriteReInit(int index,ePos pos, eSize size)
		{
			m_Index = index;
			m_ePos = pos;
			m_eSize = size;
		}
	};

	/// <summary>
	/// Bit flags meant to be combined with |; CalcPos tests them with &amp;.
	/// </summary>
	public enum ePos
	{
		DEFAULT	= 0x00,

		UP		= 0x01,
		DOWN	= 0x02,
		LEFT	= 0x04,
		RIGHT	= 0x08,
	};

	/// <summary>
	/// Also bit values; ReInitialize passes them to CalcSize.
	/// </summary>
	public enum eSize
	{
		DEFAULT			= 0x00,
		FULL_WIDTH		= 0x01,
		FULL_HEIGHT		= 0x02,
		FULL_SAME_SIZE	= 0x04,
		ADJUST_WIDTH	= 0x08,
		ADJUST_HEIGHT	= 0x10,
	};

	//--------------------------------------------------------------
	public Rect GetSpriteInitDraw( string[] init )
	{
		// Reads entries 3 to 6 as x, y, width and height, so init needs at least seven entries;
		// float.Parse uses the current culture and throws on text it cannot read.
		Rect rb;
		rb = new Rect( float.Parse( init[3] ),float.Parse( init[4] ),float.Parse( init[5] ),float.Parse( init[6] ) );
		return rb;
	}
	public Vector2 ReverseConvertAspectXY( float x, float y ) {
		float				adjustX = MonoSingleton<GameScreenMan>.instance.GetBlancSpaceWidth();
		float				adjustY = MonoSingleton<GameScreenMan>.instance.GetBlancSpaceHeight();
		float				screenWidth = MonoSingleton<GameScreenMan>.instance.GetScreenWidth();
		float				screenHeight = MonoSingleton<GameScreenMan>.instance.GetScreenHeight();

		float				BASE_WIDTH = 960;
		float				BASE_HEIGHT = 640;

		Vector2					result;
		// Undoes the aspect conversion: subtract the blank margin, divide by the screen extent,
		// then scale to the layout base. With a margin of 88 and a screen width of 960, x = 568
		// gives 960 * 480 / 960 = 480.
		result.x = BASE_WIDTH * ( ( x - adjustX ) / screenWidth );
		result.y = BASE_HEIGHT * ( ( y - adjustY ) / screenHeight );

		return result;
	}
//--------------------------------------------------------------
	public Vector2 ReverseConvertAspectWH( float width, float height )
	{
		float				adjustWidth = MonoSingleton<GameScreenMan>.instance.GetScaleWidth();
		float				adjustHeight = MonoSingleton<GameScreenMan>.instance.GetScaleHeight();

		Vector2					result;
		// Divides by GameScreenMan's scale factors; a zero scale gives infinity.
		result.x = width / adjustWidth;
		result.y = height / adjustHeight;

		return result;
	}

	//--------------------------------------------------------------
	public Vector2 CalcPos( Rect rect, int pos )
	{
		// Returns the rect's position as given; pos does not change the result.
		float x = rect.x;
		float y = rect.y;

		return new Vector2( x, y );
	}

	//--------------------------------------------------------------
	public Vector2 CalcPos( float x, float y, int pos ) {
		float				baseWidth = 960;
		float				baseHeight = 640;
		// The base ratio is 640 / 960, about 0.667. On a 1024x768 screen retWH is 0.75, which is
		// larger, so the spare space lies above and below and only UP and DOWN move y; on a wider
		// screen only LEFT and RIGHT move x.
		float				baseWH = baseHeight / baseWidth;

		float				retWH = ( float )Screen.height / ( float )Screen.width;

		float				adjustX = MonoSingleton<GameScreenMan>.instance.GetBlancSpaceWidth();
		float				adjustY = MonoSingleton<GameScreenMan>.instance.GetBlancSpaceHeight();

		// The shift is applied in screen coordinates, after converting from layout space and
		// before converting back.
		Vector2				tPos = MonoSingleton<GameScreenMan>.instance.ConvertAspectXY( x, y );
		x = tPos.x;
		y = tPos.y;

		if( baseWH < retWH ) {
			if( 0 != ( pos & ( int )ePos.UP ) ) {
				// UP subtracts the margin and DOWN adds it, so setting both cancels out.
				y -= adjustY;
			}
			if( 0 != ( pos & ( int )ePos.DOWN ) ) {
				y += adjustY;
			}
		} else {
			if( 0 != ( pos & ( int )ePos.LEFT ) ) {
				x -= adjustX;
			}
			if( 0 != ( pos & ( int )ePos.RIGHT ) ) {
				x += adjustX;
			}
		}
		Vector2				result = ReverseConvertAspectXY( x, y );
		x = result.x;
		y = result.y;

		return new Vector2( x , y );
	}

	//--------------------------------------------------------------
	public Vector2 CalcSize( Rect rect, int size )
	{
		// Returns width and height as given; size does not change the result.
		float x = rect.width;
		float y = rect.height;
		return new Vector2( x, y );
	}

	//--------------------------------------------------------------
	public Vector2 CalcFullSize( Rect rect, int setting = 0 ) {
		float bx = rect.width;
		float by = rect.height;

		// Ratio of the device screen to GameScreenMan's screen size, per axis.
		float ix = Screen.width / MonoSingleton<GameScreenMan>.instance.GetScreenWidth();
		float iy = Screen.height / MonoSingleton<GameScreenMan>.instance.GetScreenHeight();

		// Setting 0 takes the larger ratio, 1 the width ratio and 2 the height ratio; any other
		// value acts as 0. With ratios 1.2 and 1.0 and setting 0, a 100 by 50 rect becomes 120 by
		// 60.
		float i = Mathf.Max( ix, iy );
		if( 1 == setting )  i = ix;
		else
			if( 2 == setting )  i = iy;

		bx *= i;
		by *= i;

		return new Vector2( bx, by );
	}

	//--------------------------------------------------------------
	// 再設定
	public void ReInitialize( GameSpriteMan.SpriteInit[] inits, SpriteReInit[] reInitInfos )
	{

		for( int n = 0; n < reInitInfos.Length; n++ ) {
			int inIndex = reInitInfos[n].m_Index;
			// Indexes past the end are skipped; a negative index still throws.
			if( inIndex >= inits.Length ) continue;

			GameSpriteMan.SpriteInit si		= inits[inIndex];
			Vector2 pos = CalcPos( si.m_Rect, (int)reInitInfos[n].m_ePos);
			Vector2	size = CalcSize( si.m_Rect, (int)reInitInfos[n].m_eSize);
			// Writes back through the array element, so the caller's array is changed in place.
			inits[inIndex].m_Rect = new Rect( pos.x, pos.y, size.x, size.y );
		}
	}
}
