/*
 * Keeps a sprite board's state in fields and mirrors it onto its Unity components: position goes
 * straight to the transform, while size and uv are rebuilt into the assigned mesh by UpdateMesh.
 * Pixel values are scaled by GameSprite2D.PIXEL_TO_UNIT, with screen-style y turned into world-up
 * y. A mesh filter must be set before size or uv changes can reach a mesh, because UpdateMesh
 * returns early without one. Setting the texture before SetMaterial lets the new material copy
 * take it at once.
 */
using UnityEngine;

/// <summary>
/// 3Dスプライト.
/// A sprite board placed in the 3D sprite camera's world (GameSpriteMan.Create3d): keeps its
/// position, size, uv, texture and material on its MeshFilter/MeshRenderer; draws nothing itself.
/// Position and size are in pixels, 100 pixels per world unit.
/// </summary>
public class GameSprite3D : MonoBehaviour
{
	private Camera					m_Camera		= null;
	private MeshFilter				m_MeshFilter	= null;
	private MeshRenderer			m_Renderer		= null;
	private MaterialPropertyBlock	m_MatPropBlock	= null;
	private Material				m_Material		= null;
	private Texture					m_Texture		= null;

	private Vector3		m_Position	= Vector3.zero;
	private float		m_Width		= 0.0f;
	private float		m_Height	= 0.0f;
	private Rect		m_Uv		= new Rect( 0, 0, 0, 0 );	// テクスチャ上のピクセル範囲(左上原点).
	private bool		m_UvRot		= false;
	private bool		m_Visible	= true;

	/// <summary>
	/// The renderer is looked up through Util.GetComponentOnce and cached in m_Renderer for later
	/// calls.
	/// </summary>
	private MeshRenderer GetRenderer()	{ return Util.GetComponentOnce( this, ref m_Renderer ); }

	public GameObject GetGameObject()
	{
		return gameObject;
	}
	public void SetCamera( Camera camera )
	{
		m_Camera = camera;
	}
	public void SetMeshFilter( MeshFilter meshFilter )
	{
		m_MeshFilter = meshFilter;
		UpdateMesh();
	}
	public void SetMaterialPropertyBlock( MaterialPropertyBlock block )
	{
		m_MatPropBlock = block;
		if( block != null )	GetRenderer().SetPropertyBlock( block );
	}
	public void SetMaterial( GameSpriteMan.eMaterial material )
	{
		Material src = MonoSingleton<GameSpriteMan>.instance.GetMaterial( material );
		// The material is always a new instance, so changing its texture later touches only this
		// sprite; when the manager has no material, a shader whose name equals the enum name is
		// looked up instead.
		m_Material = (src != null) ? new Material( src ) : new Material( Shader.Find( material.ToString() ) );
		m_Material.mainTexture = m_Texture;
		GetRenderer().material = m_Material;
	}
	public void SetTexture( Texture tex )
	{
		m_Texture = tex;
		if( m_Material != null )	m_Material.mainTexture = tex;
	}
	public Texture GetTexture()
	{
		return m_Texture;
	}

	public void SetPosition( float x, float y, float z )
	{
		m_Position = new Vector3( x, y, z );
		// Only x and y are scaled, and y is negated while z stays in world units: if PIXEL_TO_UNIT
		// is 0.01, pixel (200, 50, 3) lands at local (2, -0.5, 3).
		transform.localPosition = new Vector3( x * GameSprite2D.PIXEL_TO_UNIT, -y * GameSprite2D.PIXEL_TO_UNIT, z );
	}
	public Vector3 GetPosition()
	{
		return m_Position;
	}
	public void SetSize( float width, float height )
	{
		m_Width = width;
		m_Height = height;
		UpdateMesh();
	}
	public void SetUv( Rect uv, bool rot )
	{
		m_Uv = uv;
		m_UvRot = rot;
		UpdateMesh();
	}
	public void SetVisible( bool visible )
	{
		m_Visible = visible;
		GetRenderer().enabled = visible;
	}
	public bool GetVisible()
	{
		return m_Visible;
	}

	private void UpdateMesh()
	{
		// Without a mesh filter or mesh nothing is rebuilt, but the stored size and uv are used
		// when SetMeshFilter later calls this again.
		if( m_MeshFilter == null || m_MeshFilter.mesh == null )	return;
		Mesh mesh = m_MeshFilter.mesh;
		// Half extents centre the quad on the object's origin: a 200 x 100 pixel sprite at 0.01
		// units per pixel spans x from -1 to 1 and y from -0.5 to 0.5.
		float hw = m_Width * 0.5f * GameSprite2D.PIXEL_TO_UNIT;
		float hh = m_Height * 0.5f * GameSprite2D.PIXEL_TO_UNIT;
		mesh.vertices = new Vector3[] {
			new Vector3( -hw,  hh, 0 ), new Vector3( hw,  hh, 0 ),
			new Vector3( -hw, -hh, 0 ), new Vector3( hw, -hh, 0 ),
		};
		mesh.uv = GameSprite2D.PixelUvToMesh( m_Uv, m_UvRot, m_Texture );
		// Vertices run top-left, top-right, bottom-left, bottom-right, and the triangles 0-1-2 and
		// 2-1-3 share the diagonal from vertex 1 to vertex 2.
		mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
	}
}
