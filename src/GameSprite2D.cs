/*
 * Draws one textured quad on the virtual screen and keeps its whole look in fields, so each setter
 * stores a value and then rebuilds what depends on it: UpdateMesh rewrites the four vertices, UVs
 * and vertex colours, and UpdateTransform rewrites localPosition. Texture regions are given in
 * texture pixels with a top-left origin and PixelUvToMesh turns them into 0..1 UVs. Update drives
 * two per-frame effects, a frame-stepping UV animation through ApplyUvAnimFrame and an alpha blink
 * through SetAlpha. Animation clips are registered under slot indices, and GetScreenRect feeds
 * both hit tests.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 2Dスプライト.
/// One sprite of the 960x640 virtual screen: a GameObject with MeshFilter/MeshRenderer made by
/// GameSpriteMan.Create. Keeps its position (virtual pixels, y down, centre of the sprite), size,
/// scale, uv, colour, material, layer and animation clips; visibility is the renderer's enabled.
/// World position as GameScreenMan.GetPosition2D places it: 100 real screen pixels per unit, the
/// centre of the screen at 0,0. IsInside tests real screen pixels, top-left origin.
/// </summary>
public class GameSprite2D : MonoBehaviour
{
	//
	//	const enum.
	//
	//! レイアウトのアニメ枠(GameSpriteMan.eLayoutAnime と同じ並び).
	public enum eAnim
	{
		START	= 0,
		WAIT,
		REACTION,
		END,
		SUB,
		MAX,
	}
	//! メニューの開閉アニメ.
	public enum eMenuAnime
	{
		OPEN	= eAnim.START,
		CLOSE	= eAnim.END,
	}
	//! 開閉アニメ(旧名).
	public enum ANIM_DEFAULT
	{
		OPEN	= eAnim.START,
		CLOSE	= eAnim.END,
	}
	//! 出入りアニメ.
	public enum eAnimState
	{
		IN		= eAnim.START,
		OUT		= eAnim.END,
	}

	public const float	PIXEL_TO_UNIT	= 0.01f;	// 100ピクセルで1ユニット.

	//
	//	Members.
	//
	private Camera					m_Camera		= null;
	/// <summary>
	/// UpdateMesh reads only this field and returns while it is null, so no vertices or UVs are
	/// built until SetMeshFilter has filled it.
	/// </summary>
	private MeshFilter				m_MeshFilter	= null;
	private MeshRenderer			m_Renderer		= null;
	private Animation				m_Animation		= null;
	private MaterialPropertyBlock	m_MatPropBlock	= null;
	private Material				m_Material		= null;
	private Texture					m_Texture		= null;

	private Vector3		m_Position		= Vector3.zero;		// 仮想画面上の中心(x,y)と深度(z).
	private Vector2		m_PosOffset		= Vector2.zero;		// 位置オフセット.
	private Vector2		m_Scale			= Vector2.one;		// 拡大率.
	private float		m_Width			= 0.0f;				// 頂点の幅.
	private float		m_Height		= 0.0f;				// 頂点の高さ.
	/// <summary>
	/// When true, width, height and the slant offset go through ConvertAspectWH before use, both in
	/// UpdateMesh and in GetScreenRect.
	/// </summary>
	private bool		m_SizeAspect	= true;				// サイズが仮想画面単位か(false:実画面ピクセル).
	private Vector2		m_VertOffset	= Vector2.zero;		// 頂点の上辺ずらし(HPバーの平行四辺形).
	private Rect		m_Uv			= new Rect(0, 0, 0, 0);	// テクスチャ上のピクセル範囲(左上原点).
	private bool		m_UvRot			= false;
	private Color		m_Color			= Color.white;
	private bool		m_Visible		= true;
	/// <summary>
	/// Second switch beside m_Visible; the renderer is enabled only while both are true.
	/// </summary>
	private bool		m_Render		= true;

	// アニメ枠番号 -> 登録名.
	private Dictionary<int, string>	m_AnimName	= new Dictionary<int, string>();
	/// <summary>
	/// Slot index of the clip last started by AnimPlay, or -1 when none.
	/// </summary>
	private int			m_PlayAnim		= -1;


	// UVアニメ.
	private bool		m_UvAnimEnable	= false;
	private int			m_UvAnimCount	= 0;
	private float		m_UvAnimWidth	= 0.0f;
	private float		m_UvAnimHeight	= 0.0f;
	private float		m_UvAnimTime	= 0.0f;
	private bool		m_UvAnimLoop	= false;
	private float		m_UvAnimTimer	= 0.0f;
	private int			m_UvAnimFrame	= 0;
	/// <summary>
	/// Rect of frame 0; SetUv and SetUvAnim both reset it, and every frame is measured from it.
	/// </summary>
	private Rect		m_UvAnimBase	= new Rect(0, 0, 0, 0);

	// 点滅.
	private bool		m_BlinkEnable	= false;
	private float		m_BlinkFrom		= 1.0f;
	private float		m_BlinkTo		= 0.0f;
	private float		m_BlinkTime		= 1.0f;
	private bool		m_BlinkLoop		= true;
	private float		m_BlinkTimer	= 0.0f;

	// シェーダーUVスクロール.
	private Vector2		m_UvScroll		= Vector2.zero;
	private float		m_UvScrollSpeed	= 0.0f;

	//
	//	Components.
	//
	private MeshRenderer GetRenderer()	{ return Util.GetComponentOnce( this, ref m_Renderer ); }
	private MeshFilter GetMeshFilter()	{ return Util.GetComponentOnce( this, ref m_MeshFilter ); }
	/// <summary>
	/// A component added here has playAutomatically turned off, so registered clips only start
	/// through AnimPlay.
	/// </summary>
	private Animation GetAnimation()
	{
		if( m_Animation == null )
		{
			m_Animation = GetComponent<Animation>();
			if( m_Animation == null )
			{
				m_Animation = gameObject.AddComponent<Animation>();
				m_Animation.playAutomatically = false;
			}
		}
		return m_Animation;
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}

	public void SetCamera( Camera camera )
	{
		m_Camera = camera;
	}
	public Camera GetCamera()
	{
		return m_Camera;
	}

	public void SetMeshFilter( MeshFilter meshFilter )
	{
		m_MeshFilter = meshFilter;
		// Passing null looks the filter up on this object instead of leaving the field empty.
		if( m_MeshFilter == null )	GetMeshFilter();
		UpdateMesh();
	}

	public void SetMaterialPropertyBlock( MaterialPropertyBlock block )
	{
		m_MatPropBlock = block;
		if( block != null )	GetRenderer().SetPropertyBlock( block );
	}

	//
	//	Material / Texture.
	//
	public void SetMaterial( GameSpriteMan.eMaterial material )
	{
		Material src = MonoSingleton<GameSpriteMan>.instance.GetMaterial( material );
		// Copies the managed material so texture and colour edits stay on this sprite; with no
		// managed material, a shader is looked up by the enum member's name.
		m_Material = (src != null) ? new Material( src ) : new Material( Shader.Find( material.ToString() ) );
		m_Material.mainTexture = m_Texture;
		m_Material.color = m_Color;
		GetRenderer().material = m_Material;
	}
	public Material GetMaterial()
	{
		return m_Material;
	}

	public void SetTexture( Texture tex )
	{
		m_Texture = tex;
		if( m_Material != null )	m_Material.mainTexture = tex;
		UpdateMesh();
	}
	public Texture GetTexture()
	{
		return m_Texture;
	}

	//
	//	テクスチャ差し替え.
	//
	//! レイアウトの初期化データの絵(テクスチャとUV)に差し替える. 表示の大きさと位置はそのまま.
	public void ChangeSpriteTexture( GameSpriteMan.SpriteInit spriteInit )
	{
		SetTexture( spriteInit.m_Tex );
		SetUv( spriteInit.m_TexUv, spriteInit.m_Rot );
	}
	//! テクスチャ1枚全体に差し替える.
	public void ChangeSpriteTexture( string texPath )
	{
		Texture tex = MonoSingleton<GameDataMan>.instance.LoadTexture( texPath );
		SetTexture( tex );
		// Covers the whole texture; a texture that fails to load gives an empty rect.
		SetUv( (tex != null) ? new Rect( 0, 0, tex.width, tex.height ) : new Rect( 0, 0, 0, 0 ), false );
	}
	//! パックテクスチャの中の1枚に差し替える. setSize ならアトラスの絵の大きさに頂点を合わせる.
	public void ChangeSpriteTexture( string packPath, string spriteName, bool setSize = false )
	{
		GameSpriteAtlas atlas = MonoSingleton<GameSpriteAtlas>.instance;
		// The atlas file name is packPath plus "_atlas", and it must be set before GetDrawInfo and
		// GetRotated are asked about spriteName.
		atlas.SetAtlasFile( packPath + "_atlas" );
		SetTexture( MonoSingleton<GameDataMan>.instance.LoadTexture( packPath ) );
		SetUv( atlas.GetDrawInfo( spriteName ), atlas.GetRotated( spriteName ) );
		if( setSize )
		{
			Rect frame = atlas.GetDrawInfo( spriteName );
			Vector2 size = new Vector2( frame.width, frame.height );
			// A frame with no width or height leaves the current vertices as they were.
			if( size.x > 0.0f && size.y > 0.0f )
			{
				SetVertices( size.x, size.y, true );
			}
		}
	}
	//! テクスチャ1枚の指定範囲(ピクセル, 左上原点)に差し替える.
	public void ChangeSpriteTexture( string texPath, Rect uv, bool rot = false )
	{
		SetTexture( MonoSingleton<GameDataMan>.instance.LoadTexture( texPath ) );
		SetUv( uv, rot );
	}

	//
	//	UV: テクスチャ上のピクセル範囲(左上原点). rot はアトラスに90度回して詰めてあるとき.
	//
	public void SetUv( Rect uv, bool rot = false )
	{
		m_Uv	= uv;
		m_UvRot	= rot;
		// Also moves the UV animation's base, so an animation started later begins at this region.
		m_UvAnimBase = uv;
		UpdateMesh();
	}

	//! 並んだコマを順に送るUVアニメ(今のUVの位置から右へ、テクスチャの右端で次の段へ).
	//! count:コマ数 width/height:1コマのピクセル time:1コマの秒.
	public void SetUvAnim( int count, float width, float height, float time, bool loop )
	{
		m_UvAnimCount	= count;
		m_UvAnimWidth	= width;
		m_UvAnimHeight	= height;
		m_UvAnimTime	= time;
		m_UvAnimLoop	= loop;
		m_UvAnimTimer	= 0.0f;
		m_UvAnimFrame	= 0;
		// The base is taken from the current UV, so call SetUv first to choose frame 0.
		m_UvAnimBase	= m_Uv;
	}
	public void UvAnimEnable( bool enable )
	{
		m_UvAnimEnable	= enable;
		m_UvAnimTimer	= 0.0f;
		m_UvAnimFrame	= 0;
		ApplyUvAnimFrame();
	}
	private void ApplyUvAnimFrame()
	{
		if( m_UvAnimCount <= 0 || m_UvAnimWidth <= 0.0f )	return;
		int cols = m_UvAnimCount;
		if( m_Texture != null && m_Texture.width > 0 )
		{
			// Columns that fit from the base to the texture's right edge: a 512-wide texture, base
			// x 32 and frame width 96 give 480/96 = 5, so frame 7 is column 2 of row 1, at x 224
			// and one frame height down. Without a texture all frames lie in one row.
			cols = Mathf.Max( 1, (int)((m_Texture.width - m_UvAnimBase.x) / m_UvAnimWidth) );
		}
		int col = m_UvAnimFrame % cols;
		int row = m_UvAnimFrame / cols;
		m_Uv = new Rect( m_UvAnimBase.x + m_UvAnimWidth * col, m_UvAnimBase.y + m_UvAnimHeight * row, m_UvAnimWidth, m_UvAnimHeight );
		UpdateMesh();
	}

	//! シェーダーでのUVスクロール(x,y方向と速さ).
	public void SetShaderUvScroll( float x, float y, float speed )
	{
		m_UvScroll		= new Vector2( x, y );
		m_UvScrollSpeed	= speed;
		// The values reach only the material present at this call, so it belongs after
		// SetMaterial.
		if( m_Material != null )
		{
			m_Material.SetFloat( "_ScrollX", x );
			m_Material.SetFloat( "_ScrollY", y );
			m_Material.SetFloat( "_ScrollSpeed", speed );
		}
	}

	//
	//	Vertices.
	//
	//! 頂点(表示の大きさ). aspect:仮想画面の大きさ(true)か実画面のピクセル(false)か.
	public void SetVertices( float width, float height, bool aspect = true )
	{
		m_Width			= width;
		m_Height		= height;
		m_SizeAspect	= aspect;
		// Clears any slant left by SetVerticesOffset.
		m_VertOffset	= Vector2.zero;
		UpdateMesh();
	}
	//! 上辺を offsetX/offsetY ずらした頂点(HPバーの斜め).
	public void SetVerticesOffset( float width, float height, float offsetX, float offsetY )
	{
		m_Width			= width;
		m_Height		= height;
		m_SizeAspect	= true;
		m_VertOffset	= new Vector2( offsetX, offsetY );
		UpdateMesh();
	}
	public Vector2 GetSize()
	{
		return new Vector2( m_Width, m_Height );
	}

	private void UpdateMesh()
	{
		MeshFilter mf = m_MeshFilter;
		if( mf == null )	return;
		Mesh mesh = mf.mesh;
		if( mesh == null )	return;

		// 頂点は実画面のピクセル(aspect なら仮想画面の大きさを変換)で置く.
		Vector2 size = new Vector2( m_Width, m_Height );
		Vector2 off = m_VertOffset;
		if( m_SizeAspect )
		{
			GameScreenMan screen = MonoSingleton<GameScreenMan>.instance;
			size = screen.ConvertAspectWH( m_Width, m_Height );
			off = screen.ConvertAspectWH( m_VertOffset.x, m_VertOffset.y );
		}
		// Half size in world units: 200 pixels wide gives hw = 1.0.
		float hw = size.x * 0.5f * PIXEL_TO_UNIT;
		float hh = size.y * 0.5f * PIXEL_TO_UNIT;
		float ox = off.x * PIXEL_TO_UNIT;
		float oy = off.y * PIXEL_TO_UNIT;
		// Order is top-left, top-right, bottom-left, bottom-right to match PixelUvToMesh and the
		// triangles; the slant shifts only the top two, so the bottom edge stays centred.
		mesh.vertices = new Vector3[] {
			new Vector3( -hw + ox,  hh + oy, 0 ),
			new Vector3(  hw + ox,  hh + oy, 0 ),
			new Vector3( -hw,      -hh,      0 ),
			new Vector3(  hw,      -hh,      0 ),
		};
		mesh.uv = PixelUvToMesh( m_Uv, m_UvRot, m_Texture );
		mesh.colors = new Color[] { m_Color, m_Color, m_Color, m_Color };
		// Two triangles, 0-1-2 and 2-1-3, share the 1-2 diagonal.
		mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
	}

	//! ピクセルのUV範囲(左上原点)をメッシュの4頂点(左上,右上,左下,右下)のUV(0..1, 左下原点)にする.
	//! 回して詰めた絵は、テクスチャ上で幅と高さが入れ替わっている.
	public static Vector2[] PixelUvToMesh( Rect uv, bool rot, Texture tex )
	{
		// A missing or zero-sized texture divides by 1, leaving the pixel values as they are.
		float tw = (tex != null && tex.width > 0) ? tex.width : 1.0f;
		float th = (tex != null && tex.height > 0) ? tex.height : 1.0f;
		// A rotated picture occupies height by width on the texture, so the sides are swapped
		// before the region is measured.
		float w = rot ? uv.height : uv.width;
		float h = rot ? uv.width : uv.height;
		float u0 = uv.x / tw;
		float u1 = (uv.x + w) / tw;
		// V is flipped for the bottom-left origin: on a 256-high texture, uv.y 0 with height 64
		// gives v1 = 1 and v0 = 0.75.
		float v1 = 1.0f - uv.y / th;
		float v0 = 1.0f - (uv.y + h) / th;
		Vector2 tl = new Vector2( u0, v1 );
		Vector2 tr = new Vector2( u1, v1 );
		Vector2 bl = new Vector2( u0, v0 );
		Vector2 br = new Vector2( u1, v0 );
		// 時計回りに90度回して詰めてある: 絵の左上はテクスチャ範囲の右上.
		return rot ? new Vector2[] { tr, br, tl, bl } : new Vector2[] { tl, tr, bl, br };
	}

	//
	//	Position.
	//
	public void SetPosition( float x, float y, float depth )
	{
		m_Position = new Vector3( x, y, depth );
		UpdateTransform();
	}
	public void SetPosition( float x, float y )
	{
		SetPosition( x, y, m_Position.z );
	}
	public void SetPosition( Vector2 pos )
	{
		SetPosition( pos.x, pos.y, m_Position.z );
	}
	public void SetPosition( Vector3 pos )
	{
		SetPosition( pos.x, pos.y, pos.z );
	}
	public Vector2 GetPosition()
	{
		return new Vector2( m_Position.x, m_Position.y );
	}
	public float GetDepth()
	{
		return m_Position.z;
	}
	public void SetDepth( float depth )
	{
		m_Position.z = depth;
		UpdateTransform();
	}

	public void SetPosOffset( float x, float y )
	{
		m_PosOffset = new Vector2( x, y );
		UpdateTransform();
	}
	public void SetPosOffset( Vector2 offset )
	{
		SetPosOffset( offset.x, offset.y );
	}
	public Vector2 GetPosOffset()
	{
		return m_PosOffset;
	}

	public void SetScale( float x, float y )
	{
		m_Scale = new Vector2( x, y );
		// Only the transform is scaled; the mesh keeps its size, but GetScreenRect reads
		// lossyScale, so hit tests follow the scale.
		transform.localScale = new Vector3( x, y, 1.0f );
	}
	public void SetScale( float x, float y, float z )
	{
		m_Scale = new Vector2( x, y );
		transform.localScale = new Vector3( x, y, z );
	}
	public void SetScale( float scale )
	{
		SetScale( scale, scale );
	}
	public Vector2 GetScale()
	{
		return m_Scale;
	}

	private void UpdateTransform()
	{
		transform.localPosition = VirtualToWorld( m_Camera, m_Position.x + m_PosOffset.x, m_Position.y + m_PosOffset.y, m_Position.z );
	}

	//
	//	座標変換.
	//
	//! 仮想画面(960x640, 左上原点)の点を2Dカメラのワールド座標にする(実画面1ピクセル=0.01, 画面中心が原点).
	//! GameScreenMan.GetPosition2D と同じ置き方.
	public static Vector3 VirtualToWorld( Camera camera, float x, float y, float depth )
	{
		// The converted point is treated as real screen pixels and centred: on a 1920x1080 screen,
		// real 1160,340 becomes world 2.0,2.0.
		Vector2 real = MonoSingleton<GameScreenMan>.instance.ConvertAspectXY( x, y );
		return new Vector3(	(real.x - Screen.width * 0.5f) * PIXEL_TO_UNIT,
							(Screen.height * 0.5f - real.y) * PIXEL_TO_UNIT,
							depth );
	}
	//! ワールド座標を実画面の座標(左上原点, ピクセル)にする.
	public static Vector2 WorldToScreen( Vector3 world )
	{
		// Reverses only the centring and unit step, so the result is in real pixels, not virtual
		// ones.
		return new Vector2(	world.x / PIXEL_TO_UNIT + Screen.width * 0.5f,
							Screen.height * 0.5f - world.y / PIXEL_TO_UNIT );
	}

	//
	//	Colour.
	//
	public void SetColor( float r, float g, float b, float a )
	{
		SetColor( new Color( r, g, b, a ) );
	}
	public void SetColor( Color color )
	{
		m_Color = color;
		// Colour is applied both as the material colour and, through UpdateMesh, as the vertex
		// colours.
		if( m_Material != null )	m_Material.color = color;
		UpdateMesh();
	}
	public Color GetColor()
	{
		return m_Color;
	}
	public void SetAlpha( float alpha )
	{
		Color c = m_Color;
		c.a = alpha;
		SetColor( c );
	}
	public float GetAlpha()
	{
		return m_Color.a;
	}

	//! 点滅設定. from から to へ time 秒(loop なら往復を繰り返す).
	public void SetBlink( float from, float to, float time, bool loop )
	{
		m_BlinkFrom		= from;
		m_BlinkTo		= to;
		m_BlinkTime		= time;
		m_BlinkLoop		= loop;
		m_BlinkTimer	= 0.0f;
	}
	//! 点滅の開始/停止. reset なら最初から.
	public void BlinkEnable( bool enable, bool reset = true )
	{
		m_BlinkEnable = enable;
		if( reset )
		{
			m_BlinkTimer = 0.0f;
			// With reset the alpha jumps to the start value at once, before the next Update.
			SetAlpha( m_BlinkFrom );
		}
	}

	//
	//	Visible / Layer.
	//
	public void SetVisible( bool isVisible )
	{
		m_Visible = isVisible;
		// Visible alone cannot show the sprite while SetRender has turned rendering off.
		GetRenderer().enabled = m_Visible && m_Render;
	}
	public bool IsVisible()
	{
		return m_Visible;
	}
	public bool GetVisible()
	{
		return m_Visible;
	}
	public void SetRender( bool render )
	{
		m_Render = render;
		GetRenderer().enabled = m_Visible && m_Render;
	}

	public void SetLayer( int layer )
	{
		SetLayerRecursive( transform, layer );
	}
	public void SetLayer( GameSpriteMan.eLayer layer )
	{
		SetLayer( (int)layer );
	}
	private static void SetLayerRecursive( Transform t, int layer )
	{
		t.gameObject.layer = layer;
		// Children take the same layer, so attached objects are drawn by the same camera.
		foreach( Transform child in t )
		{
			SetLayerRecursive( child, layer );
		}
	}

	//
	//	Animation.
	//
	public void AddAnimation( int index, AnimationClip clip, string name )
	{
		if( clip == null )	return;
		Animation anim = GetAnimation();
		anim.AddClip( clip, name );
		// A second clip registered on the same index replaces the name kept for it.
		m_AnimName[index] = name;
	}
	public string GetAnimName( int index )
	{
		string name;
		return m_AnimName.TryGetValue( index, out name ) ? name : null;
	}

	//! アニメ再生. time が0以上ならその時間から.
	public void AnimPlay( int index = (int)eAnim.START, float time = -1.0f )
	{
		string name = GetAnimName( index );
		if( name == null )	return;
		// 無効なオブジェクトのアニメは再生されない.
		if( !gameObject.activeInHierarchy )	return;
		Animation anim = GetAnimation();
		anim.Play( name );
		// A negative time keeps Play's own start point; a non-negative one jumps into the clip.
		if( time >= 0.0f && anim[name] != null )
		{
			anim[name].time = time;
		}
		m_PlayAnim = index;
	}
	public void AnimStop( int index )
	{
		string name = GetAnimName( index );
		// Nothing is created just to stop; without a component there is nothing playing.
		if( name == null || m_Animation == null )	return;
		m_Animation.Stop( name );
		if( m_PlayAnim == index )	m_PlayAnim = -1;
	}
	public void AnimStop()
	{
		if( m_Animation != null )	m_Animation.Stop();
		m_PlayAnim = -1;
	}
	public void AnimSample()
	{
		if( m_Animation != null )	m_Animation.Sample();
	}
	public bool IsAnim( int index )
	{
		string name = GetAnimName( index );
		if( name == null || m_Animation == null )	return false;
		return m_Animation.IsPlaying( name );
	}
	public bool IsAnim()
	{
		return m_Animation != null && m_Animation.isPlaying;
	}
	public void ResetAnim()
	{
		if( m_Animation != null )
		{
			m_Animation.Stop();
			m_Animation.Rewind();
		}
		m_PlayAnim = -1;
	}

	//
	//	Hit test.
	//
	//! 実画面の座標(左上原点, y下向き)が表示範囲に入っているか.
	public bool IsInside( float x, float y )
	{
		Rect rect = GetScreenRect();
		// Edges are inclusive, so a point exactly on the border counts as inside.
		return rect.x <= x && x <= rect.x + rect.width && rect.y <= y && y <= rect.y + rect.height;
	}
	//! 表示範囲の各辺を大きさの割合だけ外へ広げて(負なら内へ)判定する.
	public bool IsInside( float x, float y, float left, float top, float right, float bottom )
	{
		Rect rect = GetScreenRect();
		// Each margin is a fraction of the size: a 100-pixel-wide rect with left 0.1 reaches 10
		// pixels further left.
		float xMin = rect.x - rect.width * left;
		float xMax = rect.x + rect.width + rect.width * right;
		float yMin = rect.y - rect.height * top;
		float yMax = rect.y + rect.height + rect.height * bottom;
		return xMin <= x && x <= xMax && yMin <= y && y <= yMax;
	}

	//! 実画面上の表示範囲(左上原点, ピクセル).
	public Rect GetScreenRect()
	{
		// Uses the world position, so parents' offsets count, and the absolute lossy scale keeps
		// mirrored sprites a positive size; the vertex slant is not included.
		Vector2 center = WorldToScreen( transform.position );
		Vector3 lossy = transform.lossyScale;
		Vector2 size = new Vector2( m_Width, m_Height );
		if( m_SizeAspect )
		{
			size = MonoSingleton<GameScreenMan>.instance.ConvertAspectWH( m_Width, m_Height );
		}
		size.x *= Mathf.Abs( lossy.x );
		size.y *= Mathf.Abs( lossy.y );
		return new Rect( center.x - size.x * 0.5f, center.y - size.y * 0.5f, size.x, size.y );
	}

	//
	//	Update.
	//
	void Update()
	{
		float dt = Time.deltaTime;

		if( m_UvAnimEnable && m_UvAnimCount > 0 && m_UvAnimTime > 0.0f )
		{
			m_UvAnimTimer += dt;
			// The frame comes from total elapsed time: with 0.1 seconds a frame and 0.35 elapsed
			// it is frame 3, which becomes 0 with 3 looping frames or stays at 2 without looping.
			int frame = (int)(m_UvAnimTimer / m_UvAnimTime);
			if( frame >= m_UvAnimCount )
			{
				if( m_UvAnimLoop )
				{
					frame %= m_UvAnimCount;
				}
				else
				{
					frame = m_UvAnimCount - 1;
				}
			}
			// The mesh is rebuilt only when the frame actually changes.
			if( frame != m_UvAnimFrame )
			{
				m_UvAnimFrame = frame;
				ApplyUvAnimFrame();
			}
		}

		if( m_BlinkEnable && m_BlinkTime > 0.0f )
		{
			m_BlinkTimer += dt;
			float t;
			if( m_BlinkLoop )
			{
				// PingPong runs from to and back again: with time 0.5 and 0.75 elapsed, t is 0.5
				// on the way back.
				t = Mathf.PingPong( m_BlinkTimer / m_BlinkTime, 1.0f );
			}
			else
			{
				t = Mathf.Clamp01( m_BlinkTimer / m_BlinkTime );
				// A single run ends by itself with the alpha left at the target value.
				if( t >= 1.0f )	m_BlinkEnable = false;
			}
			SetAlpha( Mathf.Lerp( m_BlinkFrom, m_BlinkTo, t ) );
		}
	}
}
