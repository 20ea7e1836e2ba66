/*
 * Shakes the three UI root objects found by name in Start by giving them the same random offset
 * each frame. StarShake sets the strength; Update shrinks it and sets all three positions back to
 * zero once it falls below a small limit.
 */
using UnityEngine;

public class Battle_UiShake : MonoBehaviour {
	private GameObject		m_Object_Font;
	private GameObject		m_Object_Button;
	private GameObject		m_Object_Sprite;

	private float			m_ShakePow;
	private bool			m_flg_active;
	
	// Use this for initialization
	void Awake () {
		m_flg_active = false;
	}
	
	void Start () {
		m_Object_Font = GameObject.Find("FNT");
		m_Object_Button = GameObject.Find("BTN");
		m_Object_Sprite = GameObject.Find("GUI");
	}
	
	public void StarShake(){
		m_ShakePow = 0.3f;
	    m_flg_active = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_flg_active == false){
			return;
		}
		
		// ゆらす
		Vector3	vec = Vector3.zero;
		// A random angle with sine and cosine gives an offset whose length is exactly m_ShakePow,
		// in any direction on the x–y plane.
		float	rad = Random.Range( 0.0f, 360.0f ) * Mathf.Deg2Rad;

		vec.x = Mathf.Sin(rad) * m_ShakePow;
		vec.y = Mathf.Cos(rad) * m_ShakePow;
		
		m_Object_Font.transform.localPosition = vec;
		m_Object_Button.transform.localPosition = vec;
		m_Object_Sprite.transform.localPosition = vec;
		
		// The strength drops by 30% per frame, so 0.3 falls below 0.01 on the tenth update (0.3 ×
		// 0.7^10 ≈ 0.0085), when the positions are set back to zero.
		m_ShakePow *= 0.7f;
		// 時間で消し込み
		if( m_ShakePow < 0.01f){
			vec = Vector3.zero;
			
			m_Object_Font.transform.localPosition = vec;
			m_Object_Button.transform.localPosition = vec;
			m_Object_Sprite.transform.localPosition = vec;
			
			m_flg_active = false;
		}
	}
}
