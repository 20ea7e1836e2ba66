/*
 * Builds 2D and 3D sprite objects from prefabs, and builds the SpriteInit records that feed them
 * from CSV layout rows. CreateSpriteInitArray parses each row of a layout TextAsset through
 * CreateSpriteInit. CreateSpriteInit first selects an atlas in GameSpriteAtlas and then reads the
 * sprite's UV and rotation from it, so selection must come before lookup. The records can be
 * reshaped for the device screen with AdjustDeviceSpriteInitArray and are then passed to Create or
 * Create3d. Those methods instantiate a prefab and attach the cameras and shared property block
 * from Init, so Init must run before any Create call.
 */
using UnityEngine;
using System;


//
//	Create/Init main.
//

public class GameSpriteMan : MonoSingleton<GameSpriteMan>
{
    //
	//	const enum.
	//
	public enum eLayer
	{	// NOTE: NGUIのLayerに合わせている。
		/// <summary>
		/// Values are Unity layer indices: FRAME sits at 8 and the rest run from 20 up to 31, the
		/// highest index Unity has.
		/// </summary>
		FRAME			= 8,
		BACK			= 20,	// すごい奥.
		FRONT			= 21,	// 内部系のゲームスプライト用(e.g. サルベージパーツ).
		FONT			= 22,	// NGUIのフォント用.
		BUTTON			= 23,	// ボタン.
		FONT_3			= 24,	// ウィンドウ上のフォント.
		WINDOW_1		= 25,	// ウィンドウ1つめ.
		WINDOW_2		= 26,	// ウィンドウ2つめ.
		WINDOW_3		= 27,	// ウィンドウ3つめ.
		WINDOW_4		= 28,	// ウィンドウ4つめ.
    	PURCHASE_COIN	= 29,	// コイン購入でのスプライト表示
		SCREEN_FADE		= 30,	// 画面フェード.
		MESSAGE_WINDOW	= 31,	// メッセージダイアログ(最前面).
	}
	public enum eSpriteInit
	{
		/// <summary>
		/// Column indices into one CSV layout row as read by CreateSpriteInit; MAX (15) is the
		/// exact field count a row needs before its five animation columns, 9 to 13, are read.
		/// </summary>
		NUMBER				= 0,
		PACK_TEX_NAME,
		TEX_NAME,
		DRAW_X,
		DRAW_Y,
		DRAW_W,
		DRAW_H,
		DEPTH,
		NAME,
		ANIME_START,
		ANIME_WAIT,
		ANIME_REACTION,
		ANIME_END,
		ANIME_SUB,
		EMPTY,
		MAX,
	}

	public enum eLayoutAnime
	{
		/// <summary>
		/// Slot order of every per-sprite AnimationClip array and of the name table in
		/// InitAnimation; slot i also maps to CSV column ANIME_START + i, so this order must match
		/// eSpriteInit's animation columns.
		/// </summary>
		START	= 0,
		WAIT,
		REACTION,
		END,
		SUB,
		MAX,
	}

	//! DevicExは画面の位置/大きさ調整の基準の角.
	public enum eOriginMode
	{
		UPPER_LEFT,	// 左上.
		CENTER,		// 中心.
	}
	// NOTE: アタッチしているShaderに依存する。
	public enum eMaterial
	{
		/// <summary>
		/// Each value indexes m_Material in GetMaterial, so the serialized material array must be
		/// laid out in this order; the aliases below share the same indices.
		/// </summary>
		DEFALT							= 0,
		UV_OFFSET,
		UV_SCROLL,
		ALPHA,
		ALPHA_UV_OFFSET,
		ALPHA_UV_SCROLL,
		ALPHA_ADD,
		ADDITIVE,
		GRAY_SCALE,

		// 別名.
		NORMAL							= DEFALT,
		BLEND							= ALPHA,
		GRAY							= GRAY_SCALE,
	}
	//! レイアウトのアニメ枠(eLayoutAnime の START/END).
	public enum eAnim
	{
		/// <summary>
		/// Lets callers name the START (0) and END (3) slots as in and out.
		/// </summary>
		IN		= eLayoutAnime.START,
		OUT		= eLayoutAnime.END,
	}
	//! 開閉アニメ(eLayoutAnime の START/END).
	public enum eAnimFlag
	{
		OPEN	= eLayoutAnime.START,
		CLOSE	= eLayoutAnime.END,
	}
	//
	//	Class.
	//
	public struct SpriteInit
	{
		/// <summary>
		/// m_Rect is draw position and size as read from the CSV; m_TexUv and m_Rot come from the
		/// atlas, and m_Tex is null for a blank sprite.
		/// </summary>
		public Rect		m_Rect;
		public Rect		m_TexUv;
		public float	m_Depth;
		public Texture	m_Tex;
		public bool		m_Rot;
		public string	m_Name;
		public AnimationClip[]	m_AnimeClip;

		// The item windows set a SpriteInit they fill later to null, as for a class: null gives the empty one.
		public sealed class Null { private Null() {} }
		public static implicit operator SpriteInit( Null none ) { return new SpriteInit(); }

		/// <summary>
		/// Always allocates its own five-slot clip array; a non-null clip must have at least five
		/// entries, since indices 0 to 4 are each read.
		/// </summary>
		public SpriteInit(Rect rect, Rect texUv, float depth, Texture tex, bool rot, string name, AnimationClip[] clip)
		{
			m_Rect		= rect;
			m_TexUv		= texUv;
			m_Depth		= depth;
			m_Tex		= tex;
			m_Rot		= rot;
			m_Name		= name;
			m_AnimeClip	= new AnimationClip[(int)GameSpriteMan.eLayoutAnime.MAX];

			for(int i = 0; i < (int)GameSpriteMan.eLayoutAnime.MAX; i++)
			{
				m_AnimeClip[i]	= (clip != null) ? clip[i] : null;
			}
		}

		/// <summary>
		/// The clip array is reallocated, so changing a slot in the copy leaves src's array alone,
		/// while the clips and texture are the same objects; a src with no clip array gives five
		/// null slots.
		/// </summary>
		public SpriteInit(SpriteInit src)
		{
			m_Rect		= new Rect(src.m_Rect.x,	src.m_Rect.y,	src.m_Rect.width,	src.m_Rect.height);
			m_TexUv		= new Rect(src.m_TexUv.x,	src.m_TexUv.y,	src.m_TexUv.width,	src.m_TexUv.height);
			m_Depth		= src.m_Depth;
			m_Tex		= src.m_Tex;
			m_Rot		= src.m_Rot;
			m_Name		= src.m_Name;
			m_AnimeClip	= new AnimationClip[(int)GameSpriteMan.eLayoutAnime.MAX];

			for(int i = 0; i < (int)GameSpriteMan.eLayoutAnime.MAX; i++)
			{
				m_AnimeClip[i]	= (src.m_AnimeClip != null) ? src.m_AnimeClip[i] : null;
			}
		}
	}

    //
	// Interuniversal Members.
	//
	[SerializeField]
	private GameObject	m_GameSprite2D_Prefab;
	[SerializeField]
	private GameObject	m_GameSprite3D_Prefab;
	/// <summary>
	/// Fallback texture for any sprite created without one.
	/// </summary>
	[SerializeField]
	private Texture		m_DummyTexture;
	/// <summary>
	/// Indexed by eMaterial, so it needs an entry for each of the nine distinct indices that enum
	/// defines.
	/// </summary>
	[SerializeField]
	private Material[]	m_Material;

	public	Camera		m_Sprite2dBackCamera	= null;
	private	Camera		m_Sprite3dCamera		= null;

	/// <summary>
	/// Created in Init; every sprite made here is handed this same block instance.
	/// </summary>
	public MaterialPropertyBlock	m_SpriteMatPropBlock;

	//
	//	Init.
	//
	public override void Init()
	{
		// Both cameras come from GameCameraMan, so that singleton must be ready when this Init
		// runs.
		m_Sprite2dBackCamera	= MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.SPRITE_2D_BACK );
		m_Sprite3dCamera		= MonoSingleton<GameCameraMan>.instance.GetCamera( GameCameraMan.eCamera.SPRITE_3D );
		m_SpriteMatPropBlock	= new MaterialPropertyBlock();
	}

	//
	// スプライトを画面上に作成する。
	// 渡されたスプライトのデータから作成するため、あらかじめ作成してリストとして渡す必要がある。
	//
	public GameSprite2D Create( Rect					rect, 
								Rect					tex_uv, 
								bool					rot, 
								float					depth, 
								eOriginMode				origin	= eOriginMode.CENTER, 
								Texture					tex		= null, 
								Transform				parent	= null, 
								string					name	= null,
								AnimationClip[]			clip	= null )
	{
		// With CENTER, rect.x and rect.y are the sprite's centre; with UPPER_LEFT they are the
		// top-left corner and are shifted by half the size below.
		GameObject	obj		= null;
		GameSprite2D spr	= null;

		// Object instantiate.
		obj = (GameObject)GameObject.Instantiate(m_GameSprite2D_Prefab, Vector3.zero, Quaternion.identity);

		// parent set.
		if(parent != null)		obj.transform.parent	= parent;
		if(name != null)		obj.name				= name;

		//
		// Mesh data init.
		//
		spr	= obj.GetComponent<GameSprite2D>();

		spr.SetCamera( m_Sprite2dBackCamera );
		spr.SetMeshFilter( obj.GetComponentInChildren<MeshFilter>() );

		// Every 2D sprite starts on the ALPHA material, and a null tex is replaced by
		// m_DummyTexture, so a sprite always has a texture.
		spr.SetMaterial( eMaterial.ALPHA );
		spr.SetMaterialPropertyBlock( m_SpriteMatPropBlock );

		if(tex != null)
		{
			spr.SetTexture( tex );
		}
		else
		{
			spr.SetTexture( m_DummyTexture );
		}

		//SetPositionの位置変更
		if(origin == eOriginMode.CENTER)
		{
			spr.SetPosition( rect.x, rect.y, depth );
		}
		else
		{
			// UPPER_LEFT example: rect (100, 50, 40, 20) puts the centre at (120, 60).
			spr.SetPosition( rect.x + rect.width*0.5f, rect.y + rect.height*0.5f, depth );
		}
		spr.SetVertices(	rect.width, rect.height, true );
		// Animation is attached afterwards, and only when clip holds exactly five slots.
		spr.SetUv( tex_uv, rot );

		//
		// Animation init.
		//
		InitAnimation( spr, clip );

		return spr;
	}

	//
	//	ボードデータから作るバージョン.
	//
	//	clip を渡すとボードデータのアニメの代わりに使う.
	public GameSprite2D Create(	SpriteInit	spriteInit, eOriginMode origin = eOriginMode.CENTER, Transform	parent = null, AnimationClip[] clip = null )
	{
		GameSprite2D spr = null;
		// A non-null clip replaces the record's clips as a whole array, not slot by slot.
		spr = Create( spriteInit.m_Rect, spriteInit.m_TexUv, spriteInit.m_Rot, spriteInit.m_Depth,
						origin, spriteInit.m_Tex, parent, spriteInit.m_Name, (clip != null) ? clip : spriteInit.m_AnimeClip );

		return spr;
	}

	//
	//	3Dスプライトを画面上に作成する.
	//
	public GameSprite3D Create3d( Rect					rect, 
								Rect					tex_uv, 
								bool					rot, 
								float					depth, 
								eOriginMode				origin	= eOriginMode.CENTER, 
								Texture					tex		= null, 
								Transform				parent	= null, 
								string					name	= null )
	{
		// Same flow as Create, but it uses the 3D camera and SetSize and always places the sprite
		// at z 0. It attaches no animation.
		GameObject	obj		= null;
		GameSprite3D spr	= null;

		// Object instantiate.
		obj = (GameObject)GameObject.Instantiate(m_GameSprite3D_Prefab, Vector3.zero, Quaternion.identity);

		// parent set.
		if(parent != null)		obj.transform.parent	= parent;
		if(name != null)		obj.name				= name;

		//
		// Mesh data init.
		//
		spr	= obj.GetComponent<GameSprite3D>();

		spr.SetCamera( m_Sprite3dCamera );
		spr.SetMeshFilter( obj.GetComponentInChildren<MeshFilter>() );

		spr.SetMaterial( eMaterial.ALPHA );
		spr.SetMaterialPropertyBlock( m_SpriteMatPropBlock );

		if(tex != null)
		{
			spr.SetTexture( tex );
		}
		else
		{
			spr.SetTexture( m_DummyTexture );
		}

		//SetPositionの位置変更
		if(origin == eOriginMode.CENTER)
		{
			spr.SetPosition( rect.x, rect.y, 0 );
		}
		else
		{
			spr.SetPosition( rect.x + rect.width*0.5f, rect.y + rect.height*0.5f, 0 );
		}
		spr.SetSize( rect.width, rect.height );
		spr.SetUv( tex_uv, rot );

		return spr;
	}

	//
	//	ボードデータから作るバージョン.
	//
	public GameSprite3D Create3d(	SpriteInit	spriteInit, eOriginMode origin = eOriginMode.CENTER, Transform	parent = null )
	{
		GameSprite3D spr = null;
		// The record's clips are not passed on, so 3D sprites built from board data get no
		// animation here.
		spr = Create3d( spriteInit.m_Rect, spriteInit.m_TexUv, spriteInit.m_Rot, spriteInit.m_Depth,
						origin, spriteInit.m_Tex, parent, spriteInit.m_Name );

		return spr;
	}

	//
	//	CSVデータとテクスチャからSpriteInit構造体を作る.
	//
	public SpriteInit CreateSpriteInit( String[] init )
	{
		// A row whose pack column is the literal "NULL" is a blank sprite: no atlas is selected,
		// m_Tex is null, and m_TexUv and m_Rot keep their zero defaults.
		SpriteInit spriteInit = new SpriteInit();

		//
		//	atlasを指定.
		//
		if(init[(uint)GameSpriteMan.eSpriteInit.PACK_TEX_NAME] != "NULL")
		{
			// The atlas asset name is the pack name plus "_atlas". It must be selected before
			// GetDrawInfo and GetRotated below, which read from the current atlas.
			MonoSingleton<GameSpriteAtlas>.instance.SetAtlasFile( init[(uint)GameSpriteMan.eSpriteInit.PACK_TEX_NAME] + "_atlas");
		}

		//
		// Set spriteInit.
		//
		spriteInit.m_Rect.x		= float.Parse( init[(uint)GameSpriteMan.eSpriteInit.DRAW_X] );
		spriteInit.m_Rect.y		= float.Parse( init[(uint)GameSpriteMan.eSpriteInit.DRAW_Y] );
		spriteInit.m_Rect.width	= float.Parse( init[(uint)GameSpriteMan.eSpriteInit.DRAW_W] );
		spriteInit.m_Rect.height= float.Parse( init[(uint)GameSpriteMan.eSpriteInit.DRAW_H] );

		// float.Parse throws on an empty or non-numeric field, so every row needs numeric
		// position, size and depth columns, blank sprites included.
		spriteInit.m_Depth		= float.Parse( init[(uint)GameSpriteMan.eSpriteInit.DEPTH] );

		//
		//	空白スプライトなら、情報がないはずなのでスキップ.
		//
		if(init[(uint)GameSpriteMan.eSpriteInit.PACK_TEX_NAME] == "NULL")
		{
			spriteInit.m_Tex = null;
		}
		else
		{
			//
			//	プレートのUVと描画時の回転情報を、パックファイルから取ってくる.
			//
			spriteInit.m_TexUv		= MonoSingleton<GameSpriteAtlas>.instance.GetDrawInfo( init[(uint)GameSpriteMan.eSpriteInit.TEX_NAME] );
			spriteInit.m_Rot		= MonoSingleton<GameSpriteAtlas>.instance.GetRotated( init[(uint)GameSpriteMan.eSpriteInit.TEX_NAME] );

			//
			//	texture name.
			//
			spriteInit.m_Tex		= MonoSingleton<GameDataMan>.instance.LoadTexture( init[(int)GameSpriteMan.eSpriteInit.PACK_TEX_NAME] );
		}

		//
		//	name.
		//
		spriteInit.m_Name = init[(uint)GameSpriteMan.eSpriteInit.NAME];

		//
		//	アニメのデータ読み込み.
		//
		if(init.Length == (uint)GameSpriteMan.eSpriteInit.MAX)
		{
			// Reached only when the row has exactly MAX (15) fields; any other length leaves
			// m_AnimeClip null, so InitAnimation later attaches nothing.
			spriteInit.m_AnimeClip = new AnimationClip[(int)GameSpriteMan.eLayoutAnime.MAX];

			for(int i = 0; i < (int)GameSpriteMan.eLayoutAnime.MAX; i++)
			{
				// Slot i reads column 9 + i; for example END (3) reads column 12.
				int arrayIdx = (int)GameSpriteMan.eSpriteInit.ANIME_START + i;

				// Empty or "NULL" fields mean no animation for that slot.
				if( (init[arrayIdx] != string.Empty) && (init[arrayIdx] != "NULL") )
				{
					//
                    //	ロードしてアニメ作成.
					//
					spriteInit.m_AnimeClip[i]	= MonoSingleton<GameDataMan>.instance.LoadAnimationClip( init[arrayIdx] );
					// A failed load is logged and the slot stays null, so building the record
					// still completes.
					if(spriteInit.m_AnimeClip[i] == null)
					{
						Debug.LogError(	"Failed load anime for SprMan[" + i + "/" + (int)GameSpriteMan.eLayoutAnime.MAX + "]" +
										" idx[" + arrayIdx + "] pack[" + init[(int)GameSpriteMan.eSpriteInit.PACK_TEX_NAME] + "]" +
										" tex[" + init[(int)GameSpriteMan.eSpriteInit.TEX_NAME] + "] path[" + init[arrayIdx] + "]" );
					}
				}
				else
				{
					//
					//	ここに来るならデータがない.
					//
					spriteInit.m_AnimeClip[i] = null;
				}
			}
		}

		return spriteInit;
	}
	//
	//	CSVデータとテクスチャからSpriteInit構造体を作る。ファイルアクセスがすでにあり必要なパックやテクスチャがすでに分かっている場合。
	//
	public SpriteInit CreateSpriteInit( String[] init, TextAsset atlas, Texture tex)
	{
		// Parses like the string-only overload, but the caller supplies the atlas and texture.
		// Here a null tex, not "NULL", marks a blank sprite, and the atlas is selected even for a
		// blank one.
		SpriteInit spriteInit = new SpriteInit();

		//
		//	atlasを指定.
		//
		MonoSingleton<GameSpriteAtlas>.instance.SetAtlasFile( atlas);

		//
		// Set spriteInit.
		//
		spriteInit.m_Rect.x		= float.Parse( init[(uint)GameSpriteMan.eSpriteInit.DRAW_X] );
		spriteInit.m_Rect.y		= float.Parse( init[(uint)GameSpriteMan.eSpriteInit.DRAW_Y] );
		spriteInit.m_Rect.width	= float.Parse( init[(uint)GameSpriteMan.eSpriteInit.DRAW_W] );
		spriteInit.m_Rect.height= float.Parse( init[(uint)GameSpriteMan.eSpriteInit.DRAW_H] );

		spriteInit.m_Depth		= float.Parse( init[(uint)GameSpriteMan.eSpriteInit.DEPTH] );

		//
		//	空白スプライトなら、情報がないはずなのでスキップ.
		//
		if(tex == null)
		{
			spriteInit.m_Tex = null;
		}
		else
		{
			//
			//	プレートのUVと描画時の回転情報を、パックファイルから取ってくる.
			//
			spriteInit.m_TexUv		= MonoSingleton<GameSpriteAtlas>.instance.GetDrawInfo( init[(uint)GameSpriteMan.eSpriteInit.TEX_NAME] );
			spriteInit.m_Rot		= MonoSingleton<GameSpriteAtlas>.instance.GetRotated( init[(uint)GameSpriteMan.eSpriteInit.TEX_NAME] );

			//
			//	texture name.
			//
			spriteInit.m_Tex		= tex;
		}

		//
		//	name.
		//
		spriteInit.m_Name = init[(uint)GameSpriteMan.eSpriteInit.NAME];

		//
		//	アニメのデータ読み込み.
		//
		if(init.Length == (uint)GameSpriteMan.eSpriteInit.MAX)
		{
			spriteInit.m_AnimeClip = new AnimationClip[(int)GameSpriteMan.eLayoutAnime.MAX];

			for(int i = 0; i < (int)GameSpriteMan.eLayoutAnime.MAX; i++)
			{
				int arrayIdx = (int)GameSpriteMan.eSpriteInit.ANIME_START + i;

				if( (init[arrayIdx] != string.Empty) && (init[arrayIdx] != "NULL") )
				{
					//
					//	ロードしてアニメ作成.
					//
					spriteInit.m_AnimeClip[i]	= MonoSingleton<GameDataMan>.instance.LoadAnimationClip( init[arrayIdx] );
					if(spriteInit.m_AnimeClip[i] == null)
						{
							Debug.LogError(	"Failed load anime for SprMan[" + i + "/" + (int)GameSpriteMan.eLayoutAnime.MAX + "]" +
										" idx[" + arrayIdx + "] pack[" + init[(int)GameSpriteMan.eSpriteInit.PACK_TEX_NAME] + "]" +
										" tex[" + init[(int)GameSpriteMan.eSpriteInit.TEX_NAME] + "] path[" + init[arrayIdx] + "]" );
					}
				}
				else
				{
					//
					//	ここに来るならデータがない.
					//
					spriteInit.m_AnimeClip[i] = null;
				}
			}
		}

		return spriteInit;
	}
	//
	//	レイアウトデータから初期化データの配列を作成.
	//
	public SpriteInit[] CreateSpriteInitArray( TextAsset textAsset, int checkMax = -1 )
	{
		// Each CSV line becomes one SpriteInit, kept in line order.
		CsvToArray csvToArray = new CsvToArray( textAsset );

		int dataLength = csvToArray.GetLineCount();

		//
		//	参照先データ数チェック.
        //
		if( (dataLength <= 0) ||
			( (0 < checkMax) && (checkMax != dataLength) ) )
		{	// NOTE: 参照先のアトラスにマスタのスプライト数が足りないか、指定の値とあっていない.
			// Reached when the text has no lines, or when checkMax is positive and differs from
			// the line count; checkMax 0 or below skips that check. Example: checkMax 12 against
			// 10 lines logs and returns null.
			Debug.LogError("Error : Use atlas data count, Need count difference. ([text]" + dataLength + " != [check]" + checkMax + ") object:" + textAsset.name );
			return null;
		}

		SpriteInit[] spriteInit					= new SpriteInit[dataLength];

		for(int i = 0; i < dataLength; i++)
		{
			// Every non-blank row reselects GameSpriteAtlas's current atlas, so afterwards the
			// last such row's atlas stays selected.
			spriteInit[i] = MonoSingleton<GameSpriteMan>.instance.CreateSpriteInit( csvToArray.GetArray( i ) );
		}

		return spriteInit;
	}
	//
	//	画面調整情報配列を適用したスプライト初期化配列を取得.
	//	e.g. Call after createSpriteInitArray
	//
	//	spriteInitArray		: スプライト情報配列先頭.
	//	adjustScreenParam	: 画面調整配列[GameDeviceScreenMan.eScreenfix] = {スプライト配列先頭,調整画面の先頭,調整画面の最後,サイズ調整,そこからいくつ変更するか}.
	//
	public SpriteInit[] AdjustDeviceSpriteInitArray( SpriteInit [] spriteInitArray, int[,] adjustScreenParam )
	{
		//
		//	nullチェックと、map情報配列の二次元配列サイズをチェックする.
		//
		if( spriteInitArray == null || adjustScreenParam == null || adjustScreenParam.GetLength(1) != 5){
			// Each adjust row must have exactly five columns: start index, two screen values, a
			// size value and a count.
			return null;
		}
		//
		//	その画面調整がシーンに必要か調べる.
		//
		for(int i = 0, max_i = adjustScreenParam.GetLength(0); i < max_i; i++)
		{
			// A row whose start index lies outside the array is logged and skipped, and the
			// remaining rows still apply.
			int at = adjustScreenParam[ i, 0 ];

			if( at < 0 || at >= spriteInitArray.Length )
			{
				Debug.Log( "Error : Adjust Count["+ i +"] Layout index["+ at +"] max init[" + spriteInitArray.Length + "]" );
				continue;
			}

			// Column 4 is how many consecutive entries from at are adjusted; e.g. a row with start
			// 3 and count 2 rewrites entries 3 and 4.
			for(int ii = 0; ii < adjustScreenParam[i,4]; ii++ )
			{
			//
			//	必要ならspriteInitの座標情報を更新.
			//
                Rect rect = spriteInitArray[at+ii].m_Rect;

				// Columns 1 and 2 are OR-ed into one value for CalcPos, and column 3 goes to
				// CalcSize; both start from the entry's current rect.
				Vector2 newPos = MonoSingleton<GameDeviceScreenMan>.instance.CalcPos( rect,
					adjustScreenParam[i,1] | adjustScreenParam[i,2] );
				Vector2 newSize = MonoSingleton<GameDeviceScreenMan>.instance.CalcSize( rect,
					adjustScreenParam[i,3] );

				// The entries are changed in place, so the returned array is the same one the
				// caller passed in.
				spriteInitArray[at+ii].m_Rect = new Rect( newPos.x, newPos.y, newSize.x, newSize.y );
			}
		}

		return spriteInitArray;
	}


	//
	//	画面調整情報を適用したスプライト初期化データを取得(画面全体を覆う).
	//
	public SpriteInit AdjustDeviceSpriteInitFullScreen( SpriteInit spriteInit )
	{
		//
		//	必要ならspriteInitの座標情報を更新.
		//
        Rect rect = spriteInit.m_Rect;
		// Only the size is recalculated, and x and y are kept. spriteInit is a copy, so the caller
		// sees the change only through the returned value.
		Vector2 newSize = MonoSingleton<GameDeviceScreenMan>.instance.CalcSize(
			rect,
			4 );

		spriteInit.m_Rect = new Rect( rect.x, rect.y, newSize.x, newSize.y );

		return spriteInit;
	}

    //
    //	Getter.
    //
    //! materialの取得.
	public Material	GetMaterial(	eMaterial	mat )
	{
		// mat must index inside the serialized m_Material array, or the lookup throws.
		return m_Material[(int)mat];
	}


	//
	//	アニメーション初期化.
	//
	public void InitAnimation(GameSprite2D sprite, AnimationClip[] clip)
	{
		// A null array, or one of any length other than five, is ignored as a whole.
		if(clip == null || clip.Length != (int)GameSpriteMan.eLayoutAnime.MAX)
		{
			return;
		}

		// Names follow eLayoutAnime order, so slot i is registered with index i under aniName[i].
		string[] aniName = {	"start",
								"wait",
								"reaction",
								"end",
								"sub" };

		for(int i = 0; i < (int)GameSpriteMan.eLayoutAnime.MAX; i++)
		{
			if(clip[i] == null)
			{
				continue;
			}

			sprite.AddAnimation( i, clip[i], aniName[i] );
		}
	}
}
