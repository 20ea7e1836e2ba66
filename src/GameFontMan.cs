/*
 * Builds on-screen text objects. Create clones the prefab kept for the chosen font type and
 * parents it if a parent is given. It then gives the clone's GameFont component the font camera
 * and the matching material, places it and sets any text. The camera is the one Init fetched, so a
 * font made before Init runs gets a null camera. GameFontInit bundles the same arguments so a font
 * setup can be kept as one value.
 */
using UnityEngine;

/// <summary>
/// ゲームフォントマネージャー.
/// </summary>
public class GameFontMan : MonoSingleton<GameFontMan>
{
	//デフォルトフォントのサイズ.
	public const int ASCII_FONT_DEFAULT_SIZE_X = 4;
	public const int ASCII_FONT_DEFAULT_SIZE_Y = 4;
	public const int JAPANESE_FONT_DEFAULT_SIZE_X = 20;
	public const int JAPANESE_FONT_DEFAULT_SIZE_Y = 20;

	//アスキーフォント.
	[SerializeField]
	GameObject m_AsciiFont;
	[SerializeField]
	Material m_AsciiMaterial;
	//日本語フォント.
	[SerializeField]
	GameObject m_JapaneseFont;
	[SerializeField]
	Material m_JapaneseMaterial;
	//英語フォント.
	[SerializeField]
	GameObject m_EnglishFont;
	[SerializeField]
	Material m_EnglishMaterial;

	//カメラ.
	Camera m_2dCamera = null;
	
	public override void Init()
	{
		//カメラ取得.
		m_2dCamera = MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.FONT );
	}

	/// <summary>
	/// フォント作成初期化の構造体.
	/// </summary>
	public struct GameFontInit
	{
		public eFontType m_Type;
		public float m_PosX;
		public float m_PosY;
		public string m_Text;
		
		public GameFontInit( eFontType type, float x, float y, string text )
		{
			m_Type = type;
			m_PosX = x;
			m_PosY = y;
			m_Text = text;
		}
	}

	public enum eFontType
	{
		ASCII,
		JAPANESE,
		ENGLISH,
	}

	/// <summary>
	/// The second switch picks the material from the same type as the first, so each font type
	/// needs both its prefab and its material set in the inspector. The prefab must carry a
	/// GameFont component.
	/// </summary>
	public GameFont Create( eFontType type, float x=0f, float y=0f, string text=null, Transform parent=null )
	{
		GameObject go = null;
		switch( type )
		{
			case eFontType.ASCII:   
				{
					go = (GameObject)Instantiate( m_AsciiFont );
					go.name = "GameFontASCII";
					break;
				}
			case eFontType.JAPANESE:   
				{
					go = (GameObject)Instantiate( m_JapaneseFont );
					go.name = "GameFontJapanese";
					break;
				}
			case eFontType.ENGLISH:   
				{
					go = (GameObject)Instantiate( m_EnglishFont );
					go.name = "GameFontEnglish";
					break;
				}
		}

		if( parent != null )
		{
			go.transform.parent = parent;
		}

		GameFont gf = go.GetComponent<GameFont>();
		gf.SetCamera( m_2dCamera );
		switch( type )
		{
			case eFontType.ASCII:   
				{
					gf.SetMaterial( m_AsciiMaterial );
					break;
				}
			case eFontType.JAPANESE:   
				{
					gf.SetMaterial( m_JapaneseMaterial );
					break;
				}
			case eFontType.ENGLISH:   
				{
					gf.SetMaterial( m_EnglishMaterial );
					break;
				}
		}
		// The z passed here is fixed at 2 for every font made by this method.
		gf.SetPosition( x, y, 2f );

		// A null text leaves the text unset so the caller can set it later; an empty string is
		// still passed on.
		if( text != null )
		{			
			gf.SetText( text );
		}

		return gf;
	}

	public GameFont Create( GameFontInit init, Transform parent=null )
	{
		return Create( init.m_Type, init.m_PosX, init.m_PosY, init.m_Text, parent );
	}
}
