/*
 * Fits the 960x640 virtual game screen into the real screen at a fixed 3:2 ratio. Init compares
 * the screen's height/width ratio with 2/3 and stores the centred viewport, the size of the fitted
 * area, the blank margin on one axis and the virtual-to-real scale. The Convert and Get methods
 * all read these stored values, so they return zeros until Init has run. Init also fills the
 * margins with frame sprites built from CSV rows, and SetFrameVisible later toggles them.
 */
using UnityEngine;

/// <summary>
/// スクリーンマネージャ:ゲーム用のスクリーン調整、画面回転などをここでやる.
/// </summary>
public class GameScreenMan : MonoSingleton<GameScreenMan> {

	/// <summary>
	/// Row order in the frame layout CSV: row i is read as the sprite setup for value i, and MAX is
	/// the row count.
	/// </summary>
	private enum eSprite
	{
		UP,
		DOWN,
		LEFT,
		RIGHT,

		MAX,
	}

	/// <summary>
	/// ゲームスクリーンの仮想サイズ.
	/// </summary>
	public const float GAME_SCREEN_WIDTH = 960.0f;
	public const float GAME_SCREEN_HEIGHT = 640.0f;

	public const float FRAME_UD_TEXTURE_SIZE = 128.0f;
	public const float FRAME_LR_TEXTURE_SIZE = 256.0f;

	[SerializeField]
	TextAsset m_GameFrameSpriteLayout;//ゲームフレームスプライトレイアウト

	float m_BaseAspect;//基本のアス比
	float m_RealMachineAspect;//実機アス比
	float m_ConvertAspect;//変換するアス比
	float m_ConvertScreenWidth;//幅
	float m_ConvertScreenHeight;//高さ
	/// <summary>
	/// After Init only one of the two blank sizes is non-zero; each is the margin on one side in
	/// screen pixels.
	/// </summary>
	float m_BlankSpaceSizeWidth;//ブランク横
	float m_BlankSpaceSizeHeight;//ブランク縦
	float m_ScaleWidth;//拡大横
	float m_ScaleHeight;//拡大縦

	Rect m_ViewPortRect;//ビューポートサイズ

	//スプライト
	GameSpriteMan.SpriteInit[] m_SpriteInit;//スプライトイニット
	GameSprite2D[] m_Sprite;//スプライト
	int m_SpriteCount = 0;//スプライト数

	GameObject m_SpriteRoot;

	//初期化処理
	/// <summary>
	/// 初期化.
	/// </summary>
	public override void Init()
	{
		// Both aspects are height over width; 640/960 is 2/3.
		m_BaseAspect = 2.0f / 3.0f;
		m_RealMachineAspect = (float)Screen.height / (float)Screen.width;//スクリーン縦/スクリーン横
		
		
		//実機アス比は仮想でつくられ加工された横と縦の比の値よりも大きいならー上下が黒枠　小さいなら左右が黒枠
		
		if( m_BaseAspect > m_RealMachineAspect )//画面の横と縦の比率が設定の横と縦の比率よりも大きい=短い距離の場合
		{
			// The screen is wider than 3:2, so the bars go left and right. At 1920x1080: real
			// 0.5625, convert 0.84375, viewport x 0.078125, fitted width 1620, blank width 150,
			// both scales 1.6875.
			m_ConvertAspect    = m_RealMachineAspect / m_BaseAspect;//コンバートアス比=縦横比率/設定の横横比率
			m_ViewPortRect     = new Rect( ( 1.0f - m_ConvertAspect ) * 0.5f, 0, m_ConvertAspect, 1 );//ビューポートサイズを作る

			m_ConvertScreenWidth = Screen.width * m_ConvertAspect;//スクリーン横*コンバートアス比
			m_ConvertScreenHeight = Screen.height;//スクリーン縦
			
			m_BlankSpaceSizeWidth  = ( Screen.width  - m_ConvertScreenWidth  ) * 0.5f;//ブランク横=スクリーン横-コンバートスクリーン横/2
			m_BlankSpaceSizeHeight = 0;
			
			m_ScaleWidth  = m_ConvertScreenWidth  / GAME_SCREEN_WIDTH;//コンバートスクリーン横/960.0
			m_ScaleHeight = m_ConvertScreenHeight / GAME_SCREEN_HEIGHT;
		}
		else//画面の横と縦の比率が設定の横と縦の比率よりも小さい=長い距離の場合
		{
			// The screen is 3:2 or taller, so the bars go top and bottom. At 1024x768: real 0.75,
			// convert about 0.889, fitted height about 682.7, blank height about 42.7, both scales
			// about 1.067. At exactly 3:2 both blanks are 0 and no frame sprites are built.
			m_ConvertAspect = m_BaseAspect / m_RealMachineAspect;
			
			m_ViewPortRect = new Rect( 0, ( 1.0f - m_ConvertAspect ) * 0.5f, 1, m_ConvertAspect );

			m_ConvertScreenWidth  = Screen.width;
			m_ConvertScreenHeight = Screen.height * m_ConvertAspect;

			m_BlankSpaceSizeWidth  = 0;
			m_BlankSpaceSizeHeight = ( Screen.height - m_ConvertScreenHeight ) *
			                         0.5f;

			m_ScaleWidth  = m_ConvertScreenWidth  / GAME_SCREEN_WIDTH;
			m_ScaleHeight = m_ConvertScreenHeight / GAME_SCREEN_HEIGHT;
		}

		// The layout asset needs at least four rows, one per eSprite value in order. The root made
		// next is parented to this manager, so all frame sprites sit under it.
		CsvToArray array = new CsvToArray( m_GameFrameSpriteLayout );

		m_SpriteInit = new GameSpriteMan.SpriteInit[ (int)eSprite.MAX ];
		
		//このrootに入れてく
		m_SpriteRoot = new GameObject( "GAME_FRAME_ROOT" );
		m_SpriteRoot.transform.parent = this.gameObject.transform;

		for( int i=0; i<(int)eSprite.MAX; i++ )
		{
			m_SpriteInit[i] = GameSpriteMan.instance.CreateSpriteInit( array.GetArray( i ) );
		}
		
		//black screen upper and lower
		if( m_BlankSpaceSizeHeight > 0.0f )
		{
			m_SpriteCount = 2;
			m_Sprite = new GameSprite2D[ m_SpriteCount ];
			m_Sprite[ 0 ] = GameSpriteMan.instance.Create( m_SpriteInit[ (int)eSprite.UP ], GameSpriteMan.eOriginMode.CENTER, m_SpriteRoot.transform );
			m_Sprite[ 0 ].SetVisible( true );
			m_Sprite[ 0 ].GetGameObject().layer = 8;

			m_Sprite[ 0 ].SetVertices( Screen.width, m_BlankSpaceSizeHeight, false ); 
			m_Sprite[ 1 ] = GameSpriteMan.instance.Create( m_SpriteInit[ (int)eSprite.UP ], GameSpriteMan.eOriginMode.CENTER, m_SpriteRoot.transform );
			m_Sprite[ 1 ].SetVisible( true );
			m_Sprite[ 1 ].GetGameObject().layer = 8;
			m_Sprite[ 1 ].SetVertices( Screen.width, m_BlankSpaceSizeHeight, false );

			
			// Each band is centred in its margin at half the screen height minus half the blank,
			// times 0.01: up for the first sprite and down for the second. At 1024x768 that is
			// about 3.63.
			m_Sprite[0].transform.localPosition = new Vector3( 
				0, 
				(Screen.height*0.5f - m_BlankSpaceSizeHeight*0.5f)*0.01f,
				30f );

			m_Sprite[1].transform.localPosition = new Vector3( 0, -((Screen.height*0.5f - m_BlankSpaceSizeHeight*0.5f)*0.01f), 30f );
		}

		//black screen left and right
		if( m_BlankSpaceSizeWidth > 0.0f )
		{
			// The margins are tiled with square sprites whose side equals the blank width, since
			// 256 times this scale gives it back. The count is the height over that side plus one,
			// truncated; at 1920x1080 that is (int)(1080/150 + 1) = 8 per side, 16 in all.
			float scale = m_BlankSpaceSizeWidth / (FRAME_LR_TEXTURE_SIZE);
			
			m_SpriteCount = (int)(Screen.height / (FRAME_LR_TEXTURE_SIZE*scale) + 1.0f);
			m_Sprite = new GameSprite2D[ m_SpriteCount*2 ];

			float pos_y = 0;
			// The start y centres the column on 0: with 8 tiles of 150 it is (600 - 75) * 0.01 =
			// 5.25. Each step down of 1.5 puts the last tile at -5.25.
			pos_y = ( m_SpriteCount*0.5f*(FRAME_LR_TEXTURE_SIZE*scale) - FRAME_LR_TEXTURE_SIZE*scale*0.5f )*0.01f;

			for( int i=0; i<m_SpriteCount; i++ )
			{
				m_Sprite[ i ] = GameSpriteMan.instance.Create( m_SpriteInit[ (int)eSprite.LEFT ], GameSpriteMan.eOriginMode.CENTER, m_SpriteRoot.transform );
				m_Sprite[ i ].SetVisible( true );
				m_Sprite[ i ].GetGameObject().layer = 8;
				m_Sprite[ i ].SetVertices( m_BlankSpaceSizeWidth, m_BlankSpaceSizeWidth, false );
				// x is the middle of the left margin, -(960 - 75) * 0.01 = -8.85 at 1920x1080.
				m_Sprite[ i ].transform.localPosition = new Vector3(
					- ((Screen.width*0.5f - m_BlankSpaceSizeWidth*0.5f)*0.01f),
					pos_y, 
					30f );
				pos_y -= (FRAME_LR_TEXTURE_SIZE*scale)*0.01f;
			}

			// The start y is reset so the right column mirrors the left one.
			pos_y = (m_SpriteCount*0.5f*(FRAME_LR_TEXTURE_SIZE*scale) - FRAME_LR_TEXTURE_SIZE*scale*0.5f)*0.01f;
			for( int i=m_SpriteCount; i<m_SpriteCount*2; i++ )
			{
				m_Sprite[ i ] = GameSpriteMan.instance.Create( m_SpriteInit[ (int)eSprite.RIGHT ], GameSpriteMan.eOriginMode.CENTER, m_SpriteRoot.transform );
				m_Sprite[ i ].SetVisible( true );
				m_Sprite[ i ].GetGameObject().layer = 8;
				m_Sprite[ i ].SetVertices( m_BlankSpaceSizeWidth, m_BlankSpaceSizeWidth, false );
				m_Sprite[ i ].transform.localPosition = new Vector3(
					( Screen.width*0.5f - m_BlankSpaceSizeWidth*0.5f )*0.01f, 
					pos_y, 
					30f );
				pos_y -= (FRAME_LR_TEXTURE_SIZE*scale)*0.01f;
			}
			
			// m_SpriteCount ends as the total for both sides, which SetFrameVisible loops over.
			m_SpriteCount = (int)(Screen.height / (FRAME_LR_TEXTURE_SIZE*scale) + 1.0f);
			
			m_SpriteCount *= 2;//スプライト数

		}
	}
	
	//スクリーン情報設定
	/// <summary>
	/// ビューポート取得.
	/// </summary>
	public Rect GetViewPort()
	{
		return m_ViewPortRect;
	}

	/// <summary>
	/// 仮想スクリーン解像度の描画レクトをビューポートレクトに補正変換する.
	/// </summary>
	/// <param name="rect">Rect.</param>
	public Rect ConvertAspect( Rect rect )
	{
		// Scales the virtual position into the fitted area and shifts it past the blank margin. At
		// 1920x1080, x = 480 becomes 1620 * 0.5 + 150 = 960, the screen centre. The size is only
		// scaled, not shifted.
		float x = m_ConvertScreenWidth * ( rect.x / GAME_SCREEN_WIDTH ) + m_BlankSpaceSizeWidth;
		float y = m_ConvertScreenHeight * ( rect.y / GAME_SCREEN_HEIGHT ) + m_BlankSpaceSizeHeight;
		float width = rect.width * m_ScaleWidth;
		float height = rect.height * m_ScaleHeight;

		Rect retrect = new Rect( x, y, width, height );
		return retrect;
	}
	
	/// <summary>
	/// 仮想スクリーン解像度の座標をビューポートレクトに補正変換する.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public Vector2 ConvertAspectXY( float x, float y )
	{
		Vector2 convert;
		convert.x = m_ConvertScreenWidth * ( x / GAME_SCREEN_WIDTH ) + m_BlankSpaceSizeWidth;
		convert.y = m_ConvertScreenHeight * ( y / GAME_SCREEN_HEIGHT ) + m_BlankSpaceSizeHeight;

		return convert;
	}
	
	/// <summary>
	/// 仮想スクリーン解像度の幅と高さをビューポートレクトに補正変換する.
	/// </summary>
	/// <param name="width">The width.</param>
	/// <param name="height">The height.</param>
	public Vector2 ConvertAspectWH( float width, float height )
	{
		Vector2 convert;

		convert.x = width * m_ScaleWidth;
		convert.y = height * m_ScaleHeight;

		return convert;
	}
	
	/// <summary>
	/// ビューポートレクトを実際のスクリーンのレクトの大きさに補正変換する.
	/// </summary>
	/// <param name="rect">レクト情報</param>
	public Rect ConvertAspectScreen( Rect rect )
	{
		// Unlike the other conversions, this stretches to the whole screen with separate x and y
		// scales and adds no margin, so the 3:2 ratio is not kept.
		float scalex = Screen.width / GAME_SCREEN_WIDTH;
		float scaley = Screen.height / GAME_SCREEN_HEIGHT;

		float x = rect.x * scalex;
		float y = rect.y * scaley;
		float width = rect.width * scalex;
		float height = rect.height * scaley;

		Rect retrect = new Rect( x, y, width, height );
		return retrect;
	}

	/// <summary>
	/// 実際のスクリーンの幅を取得する.
	/// </summary>
	public float GetScreenWidth()
	{
		// Returns the width of the fitted 3:2 area, not the full screen width.
		return m_ConvertScreenWidth;
	}
	
	/// <summary>
	/// 実際のスクリーンの高さを取得する.
	/// </summary>
	public float GetScreenHeight()
	{
		return m_ConvertScreenHeight;
	}
	
	/// <summary>
	/// ブランクスペースの横サイズを取得する
	/// </summary>
	public float GetBlancSpaceWidth()
	{
		return m_BlankSpaceSizeWidth;
	}
	
	/// <summary>
	/// ブランクスペースの縦サイズを取得する.
	/// </summary>
	public float GetBlancSpaceHeight()
	{
		return m_BlankSpaceSizeHeight;
	}

	/// <summary>
	/// 横のスケールを取得する.
	/// </summary>
	public float GetScaleWidth()
	{
		return m_ScaleWidth;
	}

	/// <summary>
	/// 縦のスケールを取得する.
	/// </summary>
	public float GetScaleHeight()
	{
		return m_ScaleHeight;
	}

	/// <summary>
	/// スプライト2dを配置するワールド座標を取得する.
	/// </summary>
	/// <returns></returns>
	public Vector3 GetPosition2D( float x, float y, float depth = 0f )
	{
		Vector3 pos = ( Vector3 )ConvertAspectXY( x, y );
		// Flips y, since virtual y grows down from the top while Unity screen y grows up from the
		// bottom. Depth becomes the z that ScreenToWorldPoint takes as the distance from the
		// camera.
		pos.y = Screen.height - pos.y;
		pos.z = depth;

		Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.SPRITE_2D_BACK );
		return camera.ScreenToWorldPoint( pos );
	}
	
	/// <summary>
	/// 移動用の座標を取得する.
	/// </summary>
	/// <returns></returns>
	public Vector3 GetDistance2D( float x, float y, float depth )
	{
		// Adding half the virtual screen makes (0,0) the virtual centre, so x and y are offsets
		// from it.
		x += 480;
		y += 320;
		Vector3 pos = ( Vector3 )ConvertAspectXY( x, y );
		pos.y = Screen.height - pos.y;
		pos.z = depth;

		Camera camera = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.SPRITE_2D_BACK );
		return camera.ScreenToWorldPoint( pos ); 
	}

	/// <summary>
	/// フレームの表示切替.
	/// </summary>
	/// <param name="visible"></param>
	public void SetFrameVisible( bool visible )
	{
		// Does nothing when Init built no frame, as on an exact 3:2 screen.
		if( m_Sprite != null )
		{
			for( int i=0; i<m_SpriteCount; i++ )
			{
				m_Sprite[ i ].SetVisible( visible );
			}
		}
	}
}
