using UnityEngine;

/// <summary>
/// 表示物の基底クラス.
/// Base of the icon, gauge, number, scroll-button and item-window classes: where the object stands
/// on screen and whether it is shown. The object's own transform stands at its screen position; its
/// sprites sit under it at layout offsets from the screen centre (480, 320), as GetSpritePos in the
/// subclasses computes.
/// </summary>
public class DispObject : MonoBehaviour
{
	protected Vector3	m_Position;		// 表示位置(ワールド).
	protected Vector3	m_Rot;			// 回転.
	protected Vector2	m_Scale;		// 拡大率.
	protected Vector3	m_ScreenPos;	// 画面上の位置(仮想画面 960x640, 左上原点).
	protected bool		m_Visible;		// 表示フラグ.

	//! 表示/非表示(オブジェクトごと. 配下のスプライトそれぞれの表示状態はそのまま残る).
	public virtual void SetVisible( bool bVisible )
	{
		m_Visible = bVisible;
		gameObject.SetActive( bVisible );
	}
	//! keep が false なら表示だけ変えて、表示フラグ(GetVisible)は元のまま.
	public void SetVisible( bool visible, bool keep )
	{
		bool save = m_Visible;
		SetVisible( visible );
		if( !keep )
		{
			m_Visible = save;
		}
	}

	public bool GetVisible()
	{
		return m_Visible;
	}

	//! DispObjectの初期化.
	protected void ClearBase()
	{
		m_Visible	= true;
		m_ScreenPos	= Vector3.zero;
		m_Position	= Vector3.zero;
		m_Rot		= Vector3.zero;
		m_Scale		= Vector2.one;
	}

	//
	//	位置.
	//
	//! 画面上の位置(仮想画面の座標)と深度に置く.
	public virtual void SetPosition( float x, float y, float depth )
	{
		m_ScreenPos	= new Vector3( x, y, depth );
		m_Position	= GameSprite2D.VirtualToWorld( null, x, y, depth );
		transform.localPosition = m_Position;
	}
	public void SetPosition( Vector3 pos )
	{
		SetPosition( pos.x, pos.y, pos.z );
	}
	public void SetPosition( Vector2 pos )
	{
		SetPosition( pos.x, pos.y, m_ScreenPos.z );
	}

	//
	//	レイヤー.
	//
	//! 自分と配下のスプライト/フォントすべてのレイヤーを変える.
	public virtual void SetLayer( int layer )
	{
		SetLayerRecursive( transform, layer );
	}
	public void SetLayer( GameSpriteMan.eLayer layer )
	{
		SetLayer( (int)layer );
	}
	private static void SetLayerRecursive( Transform t, int layer )
	{
		GameSprite2D sprite = t.GetComponent<GameSprite2D>();
		if( sprite != null )
		{
			sprite.SetLayer( layer );	// 配下も含めて変える.
		}
		else
		{
			t.gameObject.layer = layer;
		}
		foreach( Transform child in t )
		{
			SetLayerRecursive( child, layer );
		}
	}

	//! オブジェクトごと有効/無効.
	public void SetActive( bool active )
	{
		gameObject.SetActive( active );
	}
}
