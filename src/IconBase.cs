/*
 * A Unity component that shows one frame from a list of sprite frames and can cycle through them
 * on a timer. Frames come either from an atlas array through SetTextureAtlas (TEXTURE_PACKER) or
 * from CSV rows through InitCsv (TEXTURE_SINGLE), which load a whole texture by path. The static
 * Initialize methods create the GameObject, fill the frame list, clamp the type and then call
 * InitSprite, in that order, because InitSprite and ChangeDisp index the frame list with m_Type.
 * m_Behavior selects which array ChangeDisp, GetSpriteInit, GetSpritePos and SetUVSpriteRect read,
 * and ChangeDisp refreshes m_Size, which IsInside uses for hit tests.
 */
using System.IO;
using UnityEngine;

////////////////////////////////////////////////////////////////////////////
public class IconBase : DispObject
{
	/// <summary>
	/// Copy of the init data given to InitSprite; IsInside takes its rect position as the icon
	/// centre.
	/// </summary>
	protected GameSpriteMan.SpriteInit	m_SpriteInitBase;
	protected GameSprite2D				m_Sprite;

	/// <summary>
	/// Chooses whether m_SpriteParam or m_SpritePathParam holds the frames; set by SetTextureAtlas
	/// or InitCsv.
	/// </summary>
	protected eBehavior	m_Behavior;
	/// <summary>
	/// Index of the frame shown, kept by SetType between 0 and m_SpriteParamNum - 1, or 0 when
	/// there are no frames.
	/// </summary>
	protected int		m_Type;

	/// <summary>
	/// Width and height of the current frame's rect, refreshed by ChangeDisp; zero until a frame is
	/// shown.
	/// </summary>
	protected Vector2	m_Size;

	//ブートアニメーション系統のフラグ
	protected bool	m_BootAnimeFlag;
	//経過時間
	protected float	m_AnimeTimer;
	//変更時間
	protected float	m_AnimeChangeTime;
	/// <summary>
	/// Per-frame intervals when the array overload of StartAnime is used; m_AnimeChangeTimeArrayNum
	/// holds its length, 0 for null.
	/// </summary>
	protected float[] m_AnimeChangeTimeArray;
	protected int   m_AnimeChangeTimeArrayNum;
	/// <summary>
	/// True when the array overload of StartAnime started the animation, so Update reads intervals
	/// from the array.
	/// </summary>
	protected bool  m_AnimeModeArrayFlag;

	
	//テクスチャーリスト
	protected SpriteChangeTexture[]			m_SpriteParam;
	protected SpriteChangeTexturePath[]		m_SpritePathParam;
	/// <summary>
	/// Frame count of whichever array is active; Release uses it to loop over both arrays.
	/// </summary>
	protected int							m_SpriteParamNum;

	//---------------------------------------------------------------
	/*
	 *	コンストラクタ
	 */
	void Awake()
	{
		// Release resets the same fields, so the component can be set up again after it.
		m_Visible		= true;
		m_ScreenPos		= Vector3.zero;
		m_Position		= Vector3.zero;
		m_Rot			= Vector3.zero;
		m_Scale			= Vector2.one;

		m_Sprite		= null;
		m_Behavior		= eBehavior.TEXTURE_PACKER;
		m_Type			= 0;
		m_Size          = Vector2.zero;

		m_BootAnimeFlag	= false;
		m_AnimeTimer	= 0.0f;
		m_AnimeChangeTime = 0.0f;
		m_AnimeChangeTimeArray = null;
		m_AnimeChangeTimeArrayNum = 0;
		m_AnimeModeArrayFlag = false;

		m_SpriteParam		= null;
		m_SpritePathParam	= null;
		m_SpriteParamNum	= 0;
	}
	
	/////////////////////////////////////////////////////
	/*
	 *	アップデート
	 */
	void Update()
	{
		//ブートアニメーション系統の処理
		if( m_BootAnimeFlag && m_SpriteParamNum >= 2) {

			// Only reached while animation is on and there are at least two frames to cycle
			// between.
			m_AnimeTimer += Time.deltaTime;

			float fChangeTime = m_AnimeChangeTime;
			if (m_AnimeModeArrayFlag)
			{
				// With a null or empty array, the single time is used, or 1 second when it is zero
				// or less; array mode sets it to 0, so this gives 1 second.
				if (m_AnimeChangeTimeArrayNum <= 0)
				{
					fChangeTime = (m_AnimeChangeTime <= 0.0f) ? 1.0f : m_AnimeChangeTime;
				}
				else if (m_SpriteParamNum <= m_AnimeChangeTimeArrayNum)
				{
					// The array has an entry for every frame, so the current frame's entry is used
					// directly.
					fChangeTime = m_AnimeChangeTimeArray[m_Type];
				}
				else
				{
					// Shorter array: frames past its end reuse its last entry, e.g. 4 frames with
					// {0.5, 1.0} give 0.5, 1.0, 1.0, 1.0.
					if (m_Type < m_AnimeChangeTimeArrayNum)
					{
						fChangeTime = m_AnimeChangeTimeArray[m_Type];
					}
					else
					{
						fChangeTime = m_AnimeChangeTimeArray[m_AnimeChangeTimeArrayNum - 1];
					}
				}
			}

			// In single-time mode a time of zero or less changes the frame on every update.
			if (m_AnimeTimer >= fChangeTime)
			{
				// Wraps after the last frame, e.g. 3 frames at type 2 give (2 + 1) % 3 = 0; the
				// timer then restarts at zero, dropping any leftover time.
				int nType = (m_Type + 1) % m_SpriteParamNum;
				ChangeDisp(nType);
				m_AnimeTimer = 0.0f;
			}
		}
	}

	/////////////////////////////////////////////////////
	/*
	 *	デストロイ
	 */
	void OnDestroy()
	{
	}
	


	//////////////////////////////////////////////////////////////////////////////////////////
	/*
	 *	静的メンバ
	 */
	/*
	 *	生成
	 */
	public static IconBase Initialize( GameSpriteMan.SpriteInit spriteInitBase, Transform parent, GameSpriteMan.SpriteInit[] spriteInit, int type = 0 )
	{
		// Frames must be loaded before SetType so the clamp uses the real count, and before
		// InitSprite, which reads the frame at m_Type.
		GameObject		obj		= null;
		IconBase		iconBase	= null;

		//ゲームオブジェクトの作成
		obj	= new GameObject( spriteInitBase.m_Name );

		//設定
		if( parent != null ) {
			// Without a parent the new object stays at the scene root.
			obj.transform.parent = parent;
		}

		//スクリプトを追加
		iconBase	= obj.AddComponent< IconBase >();

		//テクスチャーのアトラスを初期化
		iconBase.SetTextureAtlas( spriteInit );

		//表示する種類
		iconBase.SetType( type );

		//スプライトの初期化
		iconBase.InitSprite( spriteInitBase );

		//座標
		iconBase.SetPosition( spriteInitBase.m_Rect.x, spriteInitBase.m_Rect.y, spriteInitBase.m_Depth );

		return iconBase;
	}

	/*
	 *	生成
	 */
	public static IconBase Initialize(GameSpriteMan.SpriteInit spriteInitBase, Transform parent, CsvToArray csvToArray, int type)
	{
		// Same order as the atlas overload, but frames come from CSV rows and textures are loaded
		// by path when shown.
		GameObject obj = null;
		IconBase iconBase = null;

		//ゲームオブジェクトの作成
		obj = new GameObject(spriteInitBase.m_Name);

		//設定
		if (parent != null)
		{
			obj.transform.parent = parent;
		}

		//スクリプトを追加
		iconBase = obj.AddComponent<IconBase>();

		//CSVの作成された画像を元に初期化
		iconBase.InitCsv(csvToArray);

		//表示する種類
		iconBase.SetType(type);

		//スプライトの初期化
		iconBase.InitSprite(spriteInitBase);

		//座標
		iconBase.SetPosition(spriteInitBase.m_Rect.x, spriteInitBase.m_Rect.y, spriteInitBase.m_Depth);

		return iconBase;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////
	/*
	 *	テクスチャーリストを初期化
	 */	
	public virtual void SetTextureAtlas( GameSpriteMan.SpriteInit[] spriteInit )
	{
		// An empty array logs an error and leaves the frame list and behavior as they were.
		if (spriteInit.Length <= 0) {
			Debug.LogError("Error : Use atlas data count, Need count difference. (" + spriteInit.Length + " <= 0) object:" + base.transform.name);
			return;
		}

		// Each atlas entry becomes one frame holding its rect, UV rect, rotation flag and texture.
		m_SpriteParamNum	= spriteInit.Length;
		m_SpriteParam	= new SpriteChangeTexture[m_SpriteParamNum];

		for( int i = 0; i < m_SpriteParamNum; i++ ) {
			m_SpriteParam[i]	= new SpriteChangeTexture(  spriteInit[i].m_Rect, 
															spriteInit[i].m_TexUv,
															spriteInit[i].m_Rot,
															spriteInit[i].m_Tex
															);
		}

		m_Behavior	= eBehavior.TEXTURE_PACKER;
	}

	/*
	 *	テクスチャーリストを初期化
	 */	
	public void InitCsv(CsvToArray csvToArray)
	{
		// One frame per CSV line, each parsed by CreateSpriteInit.
		m_SpriteParamNum		= csvToArray.GetLineCount();

		m_SpritePathParam	= new SpriteChangeTexturePath[m_SpriteParamNum];
		
		for( int i = 0; i < m_SpriteParamNum; i++ ) {
			m_SpritePathParam[i]	= CreateSpriteInit( csvToArray.GetArray( i ) );
		}
		
		m_Behavior	= eBehavior.TEXTURE_SINGLE;
	}

	/*
	 *	表示する種類の設定
	 */	
	public void SetType( int type )
	{
		// With 3 frames, type 5 becomes 2 and -1 becomes 0; with no frames the first step gives -1
		// and the second lifts it to 0.
		m_Type			= (type >= m_SpriteParamNum)	? m_SpriteParamNum - 1	: type;
		m_Type			= (m_Type < 0)					? 0						: m_Type;
	}
	
	/*
	 *	スプライトの初期化
	 */	
	public void InitSprite( GameSpriteMan.SpriteInit spriteInitBase )
	{
		//スプライトの初期化情報		
		m_SpriteInitBase	= new GameSpriteMan.SpriteInit( spriteInitBase );
		// Built from the current frame at the position from GetSpritePos, which then also sets the
		// sprite's local position through GetPosition2D.
		GameSpriteMan.SpriteInit init	= GetSpriteInit();
		
		//スプライトを作成
		m_Sprite	= MonoSingleton< GameSpriteMan >.instance.Create( init, GameSpriteMan.eOriginMode.CENTER, this.transform );
			
		//表示
		ChangeDisp( m_Type );

		//座標
		m_Sprite.transform.localPosition	= MonoSingleton< GameScreenMan >.instance.GetPosition2D( init.m_Rect.x, init.m_Rect.y, init.m_Depth );
	}

	/*
	 *	解放
	 */	
	public void Release()
	{
		// Both loops use m_SpriteParamNum, the count of the array that was filled.
		if( m_SpriteParam != null ) {
			for( int i = 0; i < m_SpriteParamNum; i++ ) {
				m_SpriteParam[i].Clear();
			}
			m_SpriteParam	= null;
		}
		
		if( m_SpritePathParam != null ) {
			for( int i = 0; i < m_SpriteParamNum; i++ ) {
				m_SpritePathParam[i].Clear();
			}
			m_SpritePathParam	= null;
		}
		
		//ゲームオブジェクトを削除
		if( m_Sprite != null ) {
			// Destroys only the child sprite object, not the GameObject this component is on.
			GameObject.Destroy( m_Sprite.gameObject );
			m_Sprite	= null;
		}

		m_Visible		= true;
		m_ScreenPos		= Vector3.zero;
		m_Position		= Vector3.zero;
		m_Rot			= Vector3.zero;
		m_Scale			= Vector2.one;

		m_Sprite		= null;
		m_Behavior		= eBehavior.TEXTURE_PACKER;
		m_Type			= 0;
		
		m_BootAnimeFlag	= false;
		m_AnimeTimer	= 0.0f;
		m_AnimeChangeTime = 0.0f;
		m_AnimeChangeTimeArray = null;
		m_AnimeChangeTimeArrayNum = 0;
		m_AnimeModeArrayFlag = false;

		m_SpriteParam		= null;
		m_SpritePathParam	= null;
		m_SpriteParamNum	= 0;
	}
	
	/*
	 *	画像の変更
	 */
	public virtual void ChangeDisp( int type )
	{
		//表示切替
		SetType( type );
		
		//存在をチェック
		if( m_Type < 0 || m_SpriteParamNum <= m_Type ) {
			// Only reached when the frame list is empty, since SetType has already clamped the
			// index.
			return;
		}
		
		switch( m_Behavior ) {
		case eBehavior.TEXTURE_PACKER:
			// Vertex size comes from the frame rect; UV rect and rotation come from the atlas
			// entry.
			m_Sprite.SetVertices( m_SpriteParam[m_Type].m_Rect.width, m_SpriteParam[m_Type].m_Rect.height, true );
			m_Sprite.SetUv( m_SpriteParam[m_Type].m_TexUv, m_SpriteParam[m_Type].m_Rot );
            m_Size = new Vector2((float)m_SpriteParam[m_Type].m_Rect.width, (float)m_SpriteParam[m_Type].m_Rect.height);
			break;
			
		case eBehavior.TEXTURE_SINGLE:
			m_Sprite.SetVertices( m_SpritePathParam[m_Type].m_Rect.width, m_SpritePathParam[m_Type].m_Rect.height, true );
			
			// The texture is loaded on every frame change, and the UV spans the whole texture, so
			// the CSV rect only sets the displayed size.
			Texture texture	= MonoSingleton< GameDataMan >.instance.LoadTexture( m_SpritePathParam[m_Type].m_TexPath );
			m_Sprite.SetTexture( texture );
			
			//テクスチャーの大きさは、テクスチャー全部
			Rect rect	= new Rect( 	0.0f,
										0.0f,
										texture.width,
										texture.height
									);
									
			m_Sprite.SetUv( rect, m_SpritePathParam[m_Type].m_Rot );
            m_Size = new Vector2((float)m_SpritePathParam[m_Type].m_Rect.width, (float)m_SpritePathParam[m_Type].m_Rect.height);
            break;
		}
	}
	
	/*
	 *	スプライトの取得
	 */	
	public GameSprite2D GetSprite()
	{
		return m_Sprite;
	}

	/*
	 *	マテリアルの設定
	 */	
	public void SetMaterial( GameSpriteMan.eMaterial material )
	{
		m_Sprite.SetMaterial( material );
	}

	/*	
	 *	表示位置の移動
	 */
	public void SetPosOffset( float x, float y )
	{
		// Overwrites the local position set by InitSprite with the converted offset.
		Vector3		pos	= MonoSingleton< GameScreenMan >.instance.GetDistance2D( x, y, 0f );
		m_Sprite.transform.localPosition	= pos;
	}

	/// <summary>
	/// Fixed interval for every frame; clears any array from an earlier call.
	/// </summary>
	public void StartAnime( float time )
	{
		m_BootAnimeFlag		= true;
		m_AnimeTimer		= 0;
		m_AnimeChangeTime	= time;
		m_AnimeChangeTimeArray = null;
		m_AnimeChangeTimeArrayNum = 0;
		m_AnimeModeArrayFlag = false;
	}
	/// <summary>
	/// The array is kept by reference, so later changes to it affect the timing.
	/// </summary>
	public void StartAnime(float[] time)
	{
		m_BootAnimeFlag = true;
		m_AnimeTimer = 0;
		m_AnimeChangeTime = 0;
		m_AnimeChangeTimeArray = time;
		m_AnimeChangeTimeArrayNum = ((null == time) ? 0 : time.Length);
		m_AnimeModeArrayFlag = true;
	}

	public void StopAnime()
	{
		// Keeps the current frame and timer; the next StartAnime resets the timer.
		m_BootAnimeFlag		= false;
	}

	//Textureのサイズを直接設定します。
	//範囲テクスチャなどに切り取った部分等を利用したい場合Sprite内量は最初の切れ切れ情報を利用して
	//Uvの設定をこの関数を呼ぶ事で出来ます。
	public void SetUVTextureSize()
	{
		Texture texture	= m_Sprite.GetTexture();
		//テクスチャーの大きさは、テクスチャー全部
		Rect rect	= new Rect(	0.0f,
								0.0f,
								texture.width,
								texture.height
								);
									
		// The rotation flag is read from the CSV frame list whatever m_Behavior is, so this needs
		// frames loaded with InitCsv.
		m_Sprite.SetUv( rect, m_SpritePathParam[m_Type].m_Rot );
	}

	/// <summary>
	/// Restores the frame's stored UV rect; for CSV frames that is the rect parsed from columns 3
	/// to 6, not the full texture.
	/// </summary>
	public void SetUVSpriteRect()
	{
		switch (m_Behavior)
		{
			case eBehavior.TEXTURE_PACKER:
				m_Sprite.SetUv(m_SpriteParam[m_Type].m_TexUv, m_SpriteParam[m_Type].m_Rot );
				break;

			case eBehavior.TEXTURE_SINGLE:
				m_Sprite.SetUv(m_SpritePathParam[m_Type].m_TexUv, m_SpritePathParam[m_Type].m_Rot);
				break;

		}
	}

	/*
	 *	アイコンのはまり判定
	 */

	public bool IsInside( float x, float y )
	{
		// Uses the creation position as the centre, so later SetPosOffset moves are not taken into
		// account.
		return IsInside(m_SpriteInitBase.m_Rect.x, m_SpriteInitBase.m_Rect.y, x, y);
	}
	public bool IsInside(float centerX, float centerY, float x, float y)
	{
		Rect rect = new Rect();
		// E.g. centre (100, 50) with size 40 x 20 gives x 80..120 and y 40..60 before conversion;
		// points on the edge count as inside.
		rect.x = centerX - m_Size.x * 0.5f;
		rect.y = centerY - m_Size.y * 0.5f;
		rect.width = m_Size.x;
		rect.height = m_Size.y;
		// ConvertAspect adjusts the rect before the test, so x and y must be in the same space as
		// its result.
		rect = MonoSingleton<GameScreenMan>.instance.ConvertAspect(rect);
		if( rect.x <= x && x <= rect.x + rect.width 
			&& rect.y <= y && y <= rect.y + rect.height) {
			return true;
		}
		return false;
	}



	/////////////////////////////////////////////////////////////////////////////////////////////
	/*
	 *	CSVからの初期化
	 */
	protected virtual SpriteChangeTexturePath CreateSpriteInit( string[] init )
	{
		SpriteChangeTexturePath	result	= new SpriteChangeTexturePath();
		
		// Column 1 is the texture path, 3 to 6 the rect, 7 the depth and 8 the name; columns 0 and
		// 2 are not read, and float.Parse throws on text that is not a number.
		result.m_Rect.x		= float.Parse( init[3] );
		result.m_Rect.y		= float.Parse( init[4] );
		result.m_Rect.width	= float.Parse( init[5] );
		result.m_Rect.height= float.Parse( init[6] );
		result.m_Depth		= float.Parse( init[7] );

		// The UV rect starts as a copy of the placement rect.
		result.m_TexUv		= result.m_Rect;
		result.m_Rot		= false;	
		result.m_TexPath	= init[1];
		result.m_Name		= init[8];
		result.m_TexPack	= false;
	
		return result;
	}
	
	protected GameSpriteMan.SpriteInit GetSpriteInit()
	{
		GameSpriteMan.SpriteInit	result	= new GameSpriteMan.SpriteInit();
		Vector3						pos		= GetSpritePos();
		switch( m_Behavior ) {
		case eBehavior.TEXTURE_PACKER:
			result.m_Rect		= m_SpriteParam[m_Type].m_Rect;
			result.m_Rect.x		= pos.x;
			result.m_Rect.y		= pos.y;
			result.m_Depth		= pos.z;
			result.m_Rot		= m_SpriteParam[m_Type].m_Rot;
			result.m_Tex		= m_SpriteParam[m_Type].m_Tex;
			result.m_TexUv		= m_SpriteParam[m_Type].m_TexUv;
			break;
			
		case eBehavior.TEXTURE_SINGLE:
			result.m_Rect		= m_SpritePathParam[m_Type].m_Rect;
			result.m_Rect.x		= pos.x;
			result.m_Rect.y		= pos.y;
			result.m_Depth		= pos.z;
			result.m_Rot		= m_SpritePathParam[m_Type].m_Rot;
			result.m_Tex		= MonoSingleton< GameDataMan >.instance.LoadTexture( m_SpritePathParam[m_Type].m_TexPath );
			// For single textures the UV spans the whole loaded texture.
			result.m_TexUv		= new Rect( 0.0f, 0.0f, result.m_Tex.width, result.m_Tex.height );
			break;
		}
		result.m_Name		= "IconBase";

		return result;
	}
	
	protected Vector3 GetSpritePos()
	{
		Vector3	result	= Vector3.zero;

		// Adds a fixed 480, 320 offset to the frame's rect position before it is converted.
		result.x	+= 480f;
		result.y	+= 320f;
			
		switch( m_Behavior ) {
			case eBehavior.TEXTURE_PACKER:
				result.x	+= m_SpriteParam[m_Type].m_Rect.x;
				result.y	+= m_SpriteParam[m_Type].m_Rect.y;
				break;
				
			case eBehavior.TEXTURE_SINGLE:
				result.x	+= m_SpritePathParam[m_Type].m_Rect.x;
				result.y	+= m_SpritePathParam[m_Type].m_Rect.y;
				break;
		}
	
		return result;
	}
	
	////////////////////////////////////////////
	/*
	 *	TEXTURE_PACKER
	 */
	public struct SpriteChangeTexture
	{
		public Rect		m_Rect;
		public Rect		m_TexUv;
		public bool		m_Rot;
		public Texture	m_Tex;
		
		public SpriteChangeTexture( Rect rect, Rect texUv, bool rot, Texture tex )
		{
			m_Rect		= rect;
			m_TexUv		= texUv;
			m_Rot		= rot;
			m_Tex		= tex;
		}

		/// <summary>
		/// Drops the texture reference and rotation flag but keeps both rects.
		/// </summary>
		public void Clear()
		{
			m_Rot		= false;
			m_Tex		= null;
		}
	}

	////////////////////////////////////////////
	/*
	 *	TEXTURE_SINGLE
	 */
	public struct SpriteChangeTexturePath
	{
		public Rect		m_Rect;
		public Rect		m_TexUv;
		public float	m_Depth;
		public string	m_TexPath;
		public bool		m_Rot;
		public string	m_Name;
		public bool		m_TexPack;
		
		public SpriteChangeTexturePath( SpriteChangeTexturePath src )
		{
			// Copies every field from src.
			m_Rect		= src.m_Rect;
			m_TexUv		= src.m_TexUv;
			m_Depth		= src.m_Depth;
			m_TexPath	= src.m_TexPath;
			m_Rot		= src.m_Rot;
			m_Name		= src.m_Name;
			m_TexPack	= src.m_TexPack;
		}

		public void Clear()
		{
			// Leaves both rects as they were.
			m_Depth		= 0f;
			m_TexPath	= null;
			m_Rot		= false;
			m_Name		= null;
			m_TexPack	= false;
		}
	}

	////////////////////////////////////////////
	public enum eBehavior
	{
		TEXTURE_PACKER,
		TEXTURE_SINGLE,
		
		/// <summary>
		/// No switch in this class has a case for MAX, so with it ChangeDisp changes nothing on the
		/// sprite.
		/// </summary>
		MAX,
	}
};
