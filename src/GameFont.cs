/*
 * Wraps the TextMesh and MeshRenderer on a font object: most setters write straight into those
 * components, which are reached through Util.GetComponentOnce with a cached field. Text, size,
 * visibility and position are also kept in fields, and their getters return those fields rather
 * than reading the components back. Position is held as virtual x, y and depth plus a separate
 * offset, and every change to any of them rebuilds transform.localPosition through
 * GameSprite2D.VirtualToWorld.
 */
using UnityEngine;

/// <summary>
/// ゲームフォント.
/// One text of the 960x640 virtual screen, made by GameFontMan.Create from a font prefab: the text
/// and its look are kept on the object's TextMesh; visibility is the renderer's enabled. Position is
/// in virtual pixels (y down) and maps to the world as GameSprite2D does.
/// </summary>
public class GameFont : MonoBehaviour
{
	private Camera			m_Camera		= null;
	private TextMesh		m_TextMesh		= null;
	private MeshRenderer	m_Renderer		= null;
	/// <summary>
	/// Holds whatever SetMaterial was given; the renderer receives it as sharedMaterial, so it is
	/// not instanced and edits to it reach every renderer using the same material.
	/// </summary>
	private Material		m_Material		= null;

	private string		m_Text			= string.Empty;
	private Vector3		m_Position		= Vector3.zero;		// 仮想画面上の位置(x,y)と深度(z).
	private Vector2		m_PosOffset		= Vector2.zero;
	private float		m_Size			= 1.0f;
	private bool		m_Visible		= true;

	private TextMesh GetTextMesh()	{ return Util.GetComponentOnce( this, ref m_TextMesh ); }
	private MeshRenderer GetRenderer()	{ return Util.GetComponentOnce( this, ref m_Renderer ); }

	//! このフォントのGameObject.
	public GameObject GetInstance()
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

	public void SetMaterial( Material material )
	{
		m_Material = material;
		GetRenderer().sharedMaterial = material;
	}
	public Material GetMaterial()
	{
		return m_Material;
	}

	//
	//	Text.
	//
	public void SetText( string text )
	{
		// A null text is stored as empty, so GetText never returns null.
		m_Text = (text != null) ? text : string.Empty;
		GetTextMesh().text = m_Text;
	}
	public string GetText()
	{
		return m_Text;
	}

	public void SetAnchor( TextAnchor anchor )
	{
		GetTextMesh().anchor = anchor;
	}
	public void SetAlignment( TextAlignment alignment )
	{
		GetTextMesh().alignment = alignment;
	}
	public void SetAlignmentCenter()
	{
		SetAlignment( TextAlignment.Center );
	}
	public void SetStyle( FontStyle style )
	{
		GetTextMesh().fontStyle = style;
	}
	public void SetFontSize( int size )
	{
		GetTextMesh().fontSize = size;
	}
	//! 文字の大きさ(倍率).
	public void SetSize( float size )
	{
		// characterSize scales the glyphs on top of fontSize; the value is also kept so GetSize
		// returns exactly what was set.
		m_Size = size;
		GetTextMesh().characterSize = size;
	}
	public float GetSize()
	{
		return m_Size;
	}
	public void SetLineSpacing( float spacing )
	{
		GetTextMesh().lineSpacing = spacing;
	}

	public void SetColor( float r, float g, float b, float a )
	{
		SetColor( new Color( r, g, b, a ) );
	}
	public void SetColor( Color color )
	{
		GetTextMesh().color = color;
	}
	public Color GetColor()
	{
		return GetTextMesh().color;
	}
	public void SetAlpha( float alpha )
	{
		// Color is a struct, so the copy must be written back for the alpha change to take effect.
		Color c = GetTextMesh().color;
		c.a = alpha;
		GetTextMesh().color = c;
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
		// Keeps the current depth; only the z overload or SetDepth changes it.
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
	public void SetDepth( float depth )
	{
		m_Position.z = depth;
		UpdateTransform();
	}
	public float GetDepth()
	{
		return m_Position.z;
	}
	public void SetPosOffset( float x, float y )
	{
		m_PosOffset = new Vector2( x, y );
		UpdateTransform();
	}
	public Vector2 GetPosOffset()
	{
		return m_PosOffset;
	}

	private void UpdateTransform()
	{
		// The offset is added in virtual pixels before conversion, so position 100,50 with offset
		// 10,-5 is placed as 110,45; the result goes into localPosition, relative to any parent.
		transform.localPosition = GameSprite2D.VirtualToWorld( m_Camera, m_Position.x + m_PosOffset.x, m_Position.y + m_PosOffset.y, m_Position.z );
	}

	//
	//	Visible / Layer.
	//
	public void SetVisible( bool isVisible )
	{
		m_Visible = isVisible;
		// Only the renderer is switched; the object stays active.
		GetRenderer().enabled = isVisible;
	}
	public bool GetVisible()
	{
		return m_Visible;
	}
	public bool IsVisible()
	{
		return m_Visible;
	}
	public void SetLayer( int layer )
	{
		// Sets this object's layer only; children keep their own.
		gameObject.layer = layer;
	}
	public void SetLayer( GameSpriteMan.eLayer layer )
	{
		SetLayer( (int)layer );
	}
}
