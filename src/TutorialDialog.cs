/*
 * Runs a single tutorial dialog made of a message window, a character portrait, highlight sprites,
 * an arrow cursor and one OK button. Awake builds every sprite, button and font from a CSV layout,
 * hides them and disables the component. OpenDialog shows the window and character, sets the text
 * through setText and places the parts from the resulting row count. If OpenDialog is given a
 * script, it disables that script and enables this component, so Update polls the OK button; a
 * press re-enables the caller and calls CloseDialog. The cursor and flash sprites are switched on
 * and off by separate calls, and the cursor only fades while something outside calls Update_Cursor
 * each frame.
 */
using UnityEngine;

public class TutorialDialog : MonoSingleton<TutorialDialog> 
{
	#region ENUM
	public enum eLayer
	{
		BACK_2D = 0,
		FRONT_2D,
		WINDOW_1,
		WINDOW_2,
		WINDOW_3,
		WINDOW_4,
		MAX
	};
	// Unity レイヤー番号(GameSpriteMan.eLayer の値). ダイアログの窓・文字・矢印は
	// ボタン(SCREEN_FADE)と同じレイヤーに置く; SetSpriteArrowLayer の既定値も同じ.
	enum eLayerEx
	{
		TUTORIAL_DIALOG = (int)GameSpriteMan.eLayer.SCREEN_FADE,
	};
	public enum eButton
	{
		OK = 0,

		MAX
	};
	/// <summary>
	/// Only indices below MAX get a live GameSprite2D. The rows from CHARACTER_01 to OK_ON exist
	/// only in m_SpriteInit, as sources for the portrait textures, the cursor sprite and the button
	/// states.
	/// </summary>
	enum eSprite
	{
		INNER = 0,

		LU,
		LD,
		RU,
		RD,

		U,
		D,
		L,
		R,

		TUTORIAL_WINDOW,
		MARK_WINDOW_NEXT,

		FLASH_OK_BUTTON,
		FLASH_CONDITION_ICON,
		FLASH_MENU_BUTTON,
		FLASH_FIGHT_BUTTON,
		FLASH_FIGHT_ICON,

		CHARACTER,

		MAX,
		/// <summary>
		/// CHARACTER_01 equals MAX, so CHARACTER + n for n = 0..5 walks from the CHARACTER row
		/// itself through CHARACTER_05, which is six portraits.
		/// </summary>
		CHARACTER_01 = MAX,
		CHARACTER_02,
		CHARACTER_03,
		CHARACTER_04,
		CHARACTER_05,

		TUTORIAL_ARROW,
		
		OK_OFF,
		OK_ON,
		
		LAYOUT_MAX,
	}
	enum eFont
	{
		MESSAGE = 0,

		MAX
	};
	enum eChara
	{
		CAPTAIN_ELLALIO_00 = 0,
		CAPTAIN_ELLALIO_01,
		CAPTAIN_ELLALIO_02,
		YAMAMOTO_KOTETSU_00,
		YAMAMOTO_KOTETSU_01,
		YAMAMOTO_KOTETSU_02,
		MAX
	};

	/// <summary>
	/// Values match the order of the FLASH_* sprites, so SetFlash_Active can add them to
	/// FLASH_OK_BUTTON.
	/// </summary>
	public enum eFlash
	{
		OK_BUTTON = 0,
		CONDITION_ICON,
		MENU_BUTTON,
		FIGHT_BUTTON,
		FIGHT_ICON,

		MAX,
	};
	public enum eType
	{
		MESSAGE = 0,
		OK,

		MAX
	}
	#endregion
	
	#region FIELD
	/// <summary>
	/// CSV layout read row by row: row i is the SpriteInit for eSprite value i, up to LAYOUT_MAX.
	/// </summary>
	[SerializeField] TextAsset		m_DialogSpriteLayout;
	GameSpriteMan.SpriteInit[]		m_SpriteInit;
	GameSprite2D[]					m_Sprite;
	GameButton[]					m_Button;
	GameFont[]						m_Font;

	/// <summary>
	/// Script paused while the dialog waits; it is re-enabled on an OK press and by CloseDialog.
	/// </summary>
	MonoBehaviour					m_RequestClass;
	eButton							m_PushButton;

	public  float					cursor_x;		// カーソル座標(X)
	public  float					cursor_y;		// カーソル座標(Y)
	public  float					cursor_angle;	// カーソル角度
	public  float					cursor_reverse = 1.0f;	// カーソル反転状態
	public  float					window_x;
	public  float					window_y;
	/// <summary>
	/// window_w and window_h come from the TUTORIAL_WINDOW layout rect set in setSize; they feed
	/// the character's X position.
	/// </summary>
	public  float					window_w;
	public  float					window_h;

	public const float				WINDOW_DEFAULT_WIDTH	= 420f;								// ダイアログウィンドウの幅指定
	public const float				WINDOW_DEFAULT_HEIGHT	= 28f;								// ダイアログウィンドウの高さ指定

	public const int				LINE_STRING_MAX			= 20;

	public const int 				CHARACTER_FACE_NUM		= 3;
	int								m_TextRow;					// 現在の行数
	/// <summary>
	/// The OK button's Y offset grows by this much per text row, plus 16.
	/// </summary>
	float							m_ButtonOffsetSize;			// 各行ごとのボタンの描画位置のオフセット

	bool							m_flg_Cursor;				// カーソル描画動作中フラグ ( true： 表示中  false：停止中 )
	GameSprite2D					m_CursorSprite;				// 矢印カーソルスプライト
	float							m_CursorAlpha;				// カーソルα
	#endregion
	
	#region PROPERTY
	// MonoBehavior
	void Awake()
	{
		// 座標データの読み込み
		CsvToArray DialogLayout = new CsvToArray(m_DialogSpriteLayout);

		// ダイアログスプライトの生成
		m_SpriteInit = new GameSpriteMan.SpriteInit[ (int)eSprite.LAYOUT_MAX ];
		m_Sprite = new GameSprite2D[ (int)eSprite.MAX ];
		for( int i = 0; i < (int)eSprite.LAYOUT_MAX; i++ )
		{
			m_SpriteInit[i] = GameSpriteMan.instance.CreateSpriteInit(DialogLayout.GetArray(i));
		}

		for(int i = 0; i < (int)eSprite.MAX; i++)
		{
			m_Sprite[i] = GameSpriteMan.instance.Create( m_SpriteInit[i], GameSpriteMan.eOriginMode.CENTER, gameObject.transform);

			// ダイアログウィンドウ、左側キャラの描画はメッセージが出るまで非表示
			if(i == (int)eSprite.CHARACTER)
			{
				// The character only has its Renderer turned off, not SetVisible, and OpenDialog
				// and CloseDialog toggle that same Renderer.
				m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;		// キャラクター
			}
			else
			{
				m_Sprite[i].SetVisible( false );
			}
			m_Sprite[i].GetGameObject().layer = (int)eLayerEx.TUTORIAL_DIALOG;
		}
		// Must run after m_Sprite is filled, because setSize positions the TUTORIAL_WINDOW sprite.
		setSize(WINDOW_DEFAULT_WIDTH, WINDOW_DEFAULT_HEIGHT);
		
		// ボタンスプライト生成
		m_Button = new GameButton[ (int)eButton.MAX ];
		// One row per eButton, holding the layout indices of the released and pressed states.
		eSprite[,] ButtonList =
		{
			{ eSprite.OK_OFF, eSprite.OK_ON },			// OKボタン
		};
		for( int i = 0; i < (int)eButton.MAX; i++) 
		{
			m_Button[i] = GameButtonMan.instance.Create(m_SpriteInit[(int)ButtonList[i,0]], m_SpriteInit[(int)ButtonList[i,1]], this.gameObject.transform, null);
			m_Button[i].SetVisible( false );
			m_Button[i].SetLayer( GameSpriteMan.eLayer.SCREEN_FADE );
		}
		
		// フォントの生成
		m_Font = new GameFont[ (int)eFont.MAX ];
		GameFontMan.GameFontInit[] FontList =
		{
			// メッセージ
			new GameFontMan.GameFontInit( GameFontMan.eFontType.JAPANESE, 0.0f, 0.0f, string.Empty),
		};
		for(int i = 0; i < (int)eFont.MAX; i++)
		{
			m_Font[i] = GameFontMan.instance.Create(FontList[i], this.gameObject.transform);
			m_Font[i].SetColor( 1.0f, 1.0f, 1.0f, 1.0f );
			m_Font[i].SetSize( 0.7f );
			m_Font[i].SetVisible( false );
			// (480, 320) is the same screen centre that setSize uses for the window.
			m_Font[i].SetPosition( 480.0f, 320.0f, 9.0f );
			m_Font[i].SetLineSpacing( 0.6f );
			m_Font[i].GetInstance().layer = (int)eLayerEx.TUTORIAL_DIALOG;
			m_Font[i].SetAnchor( TextAnchor.MiddleCenter );
		}
		m_TextRow = 0;
		m_ButtonOffsetSize = 8;

		// カーソル初期化
		m_flg_Cursor = false;
		m_CursorSprite = GameSpriteMan.instance.Create( m_SpriteInit[(int)eSprite.TUTORIAL_ARROW], GameSpriteMan.eOriginMode.CENTER, this.gameObject.transform);
		m_CursorSprite.GetGameObject().name = "CURSOR";
		m_CursorSprite.GetGameObject().transform.localPosition = new Vector3( 0, 0, 10);
		m_CursorSprite.GetGameObject().layer = (int)eLayerEx.TUTORIAL_DIALOG;
		m_CursorSprite.SetVisible(false);
		m_CursorAlpha = 1.0f;
		m_CursorSprite.SetVisible( false );

		// Stays off so Update does not poll buttons until OpenDialog is given a script.
		this.enabled = false;
	}

	void Update()
	{
		// ボタン入力判定
		for( int i = 0; i < (int)eButton.MAX; i++ )
		{
			if( m_Button[i].IsButton() )
			{
				// Recorded for GetPushButton before the dialog closes.
				m_PushButton = (eButton)i;
				this.enabled = false;
				m_RequestClass.enabled = true;
				GameSeMan.instance.MenuPlay(GameSeMan.eMenuSeNum.SE_M_001);
				// Uses the default all = true, so flash highlights are hidden as well.
				CloseDialog();
			}
		}
	}
	
	/// <summary>
	/// カーソル情報の更新
	/// </summary>
	/// <returns></returns>
	public void Update_Cursor()
	{
		// アクティブカーソル
		if( m_flg_Cursor )
		{
			m_CursorSprite.SetVisible( true );
			m_CursorSprite.SetColor( 1.0f,1.0f,1.0f, m_CursorAlpha );

			// Alpha drops by 2 per second, so it goes from 1 to below 0 in about half a second,
			// then snaps back to 1 and blinks. The colour is applied before the decrement.
			m_CursorAlpha -= Time.deltaTime * 2.0f;
			if( m_CursorAlpha < 0.0f )
			{
				m_CursorAlpha = 1.0f;
			}
		}
	}
	#endregion
	
	#region FUNCTION
	/// <summary>
	/// カーソルを有効化
	/// </summary>
	/// <returns></returns>
	public void SetCursor_Active( float x, float y, float angle, float reverse )
	{
		cursor_x = x;
		cursor_y = y;
		cursor_angle = angle;
		cursor_reverse = reverse;

		m_flg_Cursor = true;
		m_CursorSprite.SetVisible( true );
		// The offset is measured from the (480, 320) centre; for example x = 400, y = 300 gives an
		// offset of (80, 20).
		m_CursorSprite.SetPosOffset( 480 - x, 320 - y );
		m_CursorSprite.GetGameObject().transform.localRotation = Quaternion.Euler( new Vector3(0,0,angle) );
		// A reverse of -1 mirrors the arrow horizontally, and 1 leaves it as is.
		m_CursorSprite.GetGameObject().transform.localScale = new Vector3( cursor_reverse, 1, 1);
	}
	
	/// <summary>
	/// カーソルを消去
	/// </summary>
	/// <returns></returns>
	public void SetCursor_Disable()
	{
		m_flg_Cursor = false;
		m_CursorSprite.SetVisible( false );
	}

	/// <summary>
	/// 点滅開始
	/// </summary>
	/// <returns></returns>
	public void SetFlash_Active( int flash, int layer, float x, float y, float depth )
	{
		// For example flash = 3 (eFlash.FIGHT_BUTTON) gives FLASH_OK_BUTTON + 3, which is
		// FLASH_FIGHT_BUTTON; only 0..4 reach a flash sprite.
		int FlashIndex = (int)eSprite.FLASH_OK_BUTTON + flash;
		m_Sprite[FlashIndex].SetVisible( true );
		// layer is an index 0..5 into this table, not a Unity layer number itself.
		int[] LAYER = { 20, 21, 25, 26, 27, 28 };
		m_Sprite[FlashIndex].gameObject.layer = LAYER[layer];
		m_Sprite[FlashIndex].SetPosition( x, y, depth );
		m_Sprite[FlashIndex].AnimPlay(0);
		m_Sprite[FlashIndex].AnimSample();
	}

	/// <summary>
	/// 点滅終了
	/// </summary>
	/// <returns></returns>
	public void SetFlash_Deactive( int flash )
	{
		int FlashIndex = (int)eSprite.FLASH_OK_BUTTON + flash;
		m_Sprite[FlashIndex].SetVisible( false );
	}

	/// <summary>
	/// 指定された文字列をカウントする
	/// </summary>
	/// <returns></returns>
	public int countString( string s, string c )
	{
		// The removed length is the number of matches times c.Length, so this is a plain count
		// only for one-character c. For example "a\nb\nc" gives 5 - 3 = 2.
		return s.Length - s.Replace( c, string.Empty ).Length;
	}
	
	/// <summary>
	/// テキストの変更(20文字で自動改行)
	/// </summary>
	/// <returns></returns>
	public void setText(string text, bool auto_row = false)
	{
		// この行に収まる数
		int allow_string_num = LINE_STRING_MAX;
		// 現在の改行タグを除いた文字列数
		int length_row = text.Length / allow_string_num;
		// 行の文字数
		int current_string = allow_string_num;

		// 行数
		m_TextRow = 1;
		// Inserts a newline every 20 characters, and each insert shifts the text right by one,
		// hence the step of 21. For 45 characters: length_row = 2, with breaks at 20 and 41,
		// giving lines of 20/20/5 and m_TextRow = 2.
		if( auto_row )
		{
			// 改行タグを除いた文字列数
			m_TextRow = text.Length / LINE_STRING_MAX;
			for( int i = 0; i < length_row; ++i )
			{
				// 改行タグを挿入して次の行で取得
				text = text.Insert( current_string, "\n" );
				current_string += ( allow_string_num + 1 );
			}
		}
		else
		{
			// 改行タグの数により行数設定
			m_TextRow = countString( text, "\n" );
		}

		// テキスト情報の設定
		m_Font[0].SetText(text);
	}

	/// <summary>
	/// ウィンドウのサイズ変更
	/// </summary>
	/// <returns></returns>
	public void setSize(float width, float height)
	{
		// Both values are read from the layout rect; the width and height arguments are not used
		// in the body.
		window_w = m_SpriteInit[(int)eSprite.TUTORIAL_WINDOW].m_Rect.width;
		window_h = m_SpriteInit[(int)eSprite.TUTORIAL_WINDOW].m_Rect.height;

		// ウィンドウの描画座標を画面中央に強制
		Vector2 changePos = new Vector2(480, 320 );
		m_Sprite[(int)eSprite.TUTORIAL_WINDOW].SetPosition( changePos );
	}
	
	/// <summary>
	/// テクスチャ左上座標（スクリーン座標）基準で指定座標にウィンドウのオフセット位置を移動
	/// </summary>
	/// <returns></returns>
	public void set_OffsetPosition(float x, float y)
	{
		// Kept so setResize and OpenDialog can place the character next to the window.
		window_x = x;
		window_y = y;

		// ダイアログウィンドウのオフセット位置を調整
		m_Sprite[(int)eSprite.TUTORIAL_WINDOW].SetPosOffset( x, y );
		m_Sprite[(int)eSprite.MARK_WINDOW_NEXT].SetPosOffset( x, y );

		// ボタンの表示位置を補正
		for( int i = 0; i < (int)eButton.MAX; i++ )
		{
			// OKボタン
			m_Button[i].SetPosOffset( x, y + 40 );
		}

		// 解説テキストの表示位置を補正
		for(int i = 0; i < (int)eFont.MAX; i++)
		{
			m_Font[i].SetPosOffset( x, y );
		}
	}

	/// <summary>
	/// ウィンドウの位置、サイズを指定
	/// </summary>
	/// <returns></returns>
	public void setResize(float x, float y, float width, float height)
	{
		// Order matters: window_x is set here and window_w in setSize, and both are read for the
		// character X below.
		set_OffsetPosition( x, y );
		setSize( width, height );

		// キャラクターの表示位置も微調整
		float ChangeCharacterX = (window_x - (window_w * 0.5f)) - (m_SpriteInit[(int)eSprite.CHARACTER].m_Rect.width * 0.5f);
		m_Sprite[(int)eSprite.CHARACTER].SetPosOffset( ChangeCharacterX, window_y );
	}
	
	/// <summary>
	/// キャラクター画像の変更
	/// </summary>
	/// <returns></returns>
	public void ChangeCharacter(int index)  
	{ 
		// Clamped to 0..5, so -3 becomes 0 and 9 becomes 5; 0 selects the base CHARACTER row.
		int Chara = index < 0 ? 0 : index >= 6 ? 5 : index;
		m_Sprite[(int)eSprite.CHARACTER].ChangeSpriteTexture(m_SpriteInit[(int)eSprite.CHARACTER + Chara]);
	}
	
	/// <summary>
	/// 最低限出すダイアログ生成処理
	/// </summary>
	/// <returns></returns>
	public void OpenDialog( string message, bool autoRow, eType type=eType.MESSAGE, MonoBehaviour script=null )
	{
		// ウィンドウ、キャラの描画
		for( int i = (int)eSprite.TUTORIAL_WINDOW; i <= (int)eSprite.MARK_WINDOW_NEXT; i++ )
		{
			// Covers only TUTORIAL_WINDOW and MARK_WINDOW_NEXT.
			m_Sprite[i].SetVisible(true);
		}
		m_Sprite[(int)eSprite.MARK_WINDOW_NEXT].AnimPlay(0);

		// ウィンドウ、キャラの描画
		m_Sprite[(int)eSprite.CHARACTER].transform.GetComponent<Renderer>().enabled = true;
		
		// メッセージ
		// テキストの設定
		setText(message, autoRow );

		// テキストを表示する
		m_Font[0].SetVisible(true);

		// ウィンドウのサイズ変更
		m_TextRow++;

		// ウィンドウ内の表示項目の出し分け
		float ChangeWindowHeight = 0.0f;
		// MESSAGE shows no button; OK shows the button and adds 33 to the computed window height.
		switch( type )
		{
			case eType.MESSAGE:
				break;

			case eType.OK:
				m_Button[(int)eButton.OK].SetVisible( true );
				// For example two rows give 8 * 2 + 16 = 32.
				m_Button[(int)eButton.OK].SetPosOffset( 0, (m_ButtonOffsetSize * m_TextRow) + 16 );
				ChangeWindowHeight = 33;
				break;
		}

		// テキストのアンカーが中心固定なので、テキストウィンドウが広がる左に座標をずらす
		float textX = 504;

		// オーダー再設定
		float textY = 320;
		// The text is anchored at its middle, so X is 24 right of the 480 centre.
		m_Font[0].SetPosition( textX, textY, 9.0f );

		// ウィンドウ描画座標
		float ChangeWindowY = WINDOW_DEFAULT_HEIGHT * m_TextRow + ChangeWindowHeight;
				
		// ウィンドウのサイズ変更
		setSize( WINDOW_DEFAULT_WIDTH, ChangeWindowY );
		
		// ウィンドウ座標のオフセット設定
		set_OffsetPosition( 0, 0 );

		// キャラクターの表示位置も微調整
		float ChangeCharacterX = (window_x - (window_w * 0.5f)) - (m_SpriteInit[(int)eSprite.CHARACTER].m_Rect.width * 0.5f);
		// After set_OffsetPosition(0, 0), window_x is 0, so this is -window_w / 2 minus half the
		// character width.
		m_Sprite[(int)eSprite.CHARACTER].SetPosOffset( ChangeCharacterX, window_y );

		// 点滅演出用にスクリプトを渡す
		if( script != null )
		{
			// The caller stays paused until OK is pressed or CloseDialog runs.
			script.enabled = false;
			m_RequestClass = script;
			this.enabled = true;
		}
		else
		{
			// With no script, Update never runs, so the dialog stays open until CloseDialog is
			// called from outside.
			this.enabled = false;
			m_RequestClass = null;
		}
	}

	/// <summary>
	/// ダイアログを閉じる
	/// </summary>
	/// <returns></returns>
	public void CloseDialog( bool all = true )
	{	
		// With all = false the five flash sprites stay as they are, so highlights can outlive the
		// window.
		for( int i = 0; i < (int)eSprite.MAX; i++ )
		{
			//全て非表示するかフラグ分けした表示物以外（OKボタン点滅にかかわるものを非表示対象から除く）を非表示
			if( !all && ( i == (int)eSprite.FLASH_OK_BUTTON || 
						  i == (int)eSprite.FLASH_CONDITION_ICON ||
						  i == (int)eSprite.FLASH_MENU_BUTTON ||
						  i == (int)eSprite.FLASH_FIGHT_BUTTON ||
						  i == (int)eSprite.FLASH_FIGHT_ICON
						 ))
			{
				continue;
			}
			
			if(i == (int)eSprite.CHARACTER)
			{
				// ダイアログウィンドウ、左側キャラの描画はメッセージが出るまで非表示
				m_Sprite[i].transform.GetComponent<Renderer>().enabled = false;		// キャラクター
			}
			else
			{
				m_Sprite[i].SetVisible(false);    
			}
		}
		for( int i = 0; i < (int)eButton.MAX; i++ )
		{
			m_Button[i].SetVisible( false );
		}
		for(int i = 0; i < (int)eFont.MAX; i++)
		{
			m_Font[i].SetVisible( false );
		}
		this.enabled = false;

		if( m_RequestClass != null )
		{
			// m_RequestClass is not cleared here, so each later CloseDialog enables the same
			// script again.
			m_RequestClass.enabled = true;
		}
	}

	/// <summary>
	/// ボタンが押されたか
	/// </summary>
	/// <returns></returns>
	public bool IsButton( eButton type )
	{
		return m_Button[(int)type].IsButton();
	}

	/// <summary>
	/// どのボタンが押されたか取得
	/// </summary>
	/// <returns></returns>
	public eButton GetPushButton()
	{
		// Returns the last press; before any press it is OK, the enum's zero value.
		return m_PushButton;
	}
	
	/// <summary>
	/// 矢印カーソルを表示するレイヤーの変更
	/// </summary>
	public void SetSpriteArrowLayer( GameSpriteMan.eLayer layer = GameSpriteMan.eLayer.SCREEN_FADE )
	{
		// The default layer matches the layer Awake gives the cursor.
		m_CursorSprite.SetLayer( layer );
	}
	#endregion
}
