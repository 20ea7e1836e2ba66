/*
 * Owns the game's layered camera rig. Init clones a camera prefab, parents it under
 * GlobalScriptMan and looks up one Camera per eCamera slot, plus the animated 3D camera root, by
 * fixed child paths. It sets orthographic sizes from screen height, and most cameras get the
 * viewport from GameScreenMan. The window setters later turn a rectangle in layout pixels into a
 * normalized viewport rect and an orthographic size for one camera. Init must run before any other
 * member, and GameScreenMan and GlobalScriptMan must already be usable.
 */
using UnityEngine;

public class GameCameraMan : MonoSingleton<GameCameraMan>
{
	/// <summary>
	/// Values double as indexes into m_Camera and MAX is the array length, so a new camera goes
	/// before MAX and needs its own Find in Init.
	/// </summary>
	public enum eCamera {
		SKYBOX = 0,
		FRAME,
		SPRITE_2D_BACK,
		CAMERA_3D,
		CAMERA_EFFECT,
		SPRITE_2D_FRONT,
		SPRITE_3D,
		FONT,
		WINDOW_1,
		WINDOW_2,
		FADE,
		MAX
	};

	[SerializeField] private GameObject		m_GameCameraPrefab;
					 private GameObject		m_GameCamera		= null;
					 private Camera[]		m_Camera			= null;
					 private Animation		m_CameraAnimation	= null;
					 private GameObject		m_Camera3DObject	= null;
					 /// <summary>
					 /// Set in Init; when true, the loop there assigns viewports and
					 /// SetWindowSizeEx logs rects outside the layout area.
					 /// </summary>
					 bool					m_CutViewport		= false;

	public override void Init() {
		m_Camera		= new Camera[(int)eCamera.MAX];
		m_CutViewport	= false;

		// The prefab's child names must match the paths passed to Find below; a missing child
		// makes Find return null and the following GetComponent throws.
		m_GameCamera = Instantiate( m_GameCameraPrefab ) as GameObject;
		m_GameCamera.name = "GameCamera";

		m_GameCamera.transform.parent = GlobalScriptMan.instance.transform;

		m_Camera = new Camera[(int)eCamera.MAX];
		m_Camera[(int)eCamera.SKYBOX] = m_GameCamera.transform.Find( "CameraSkybox" ).GetComponent<Camera>();
		m_Camera[(int)eCamera.FRAME] = m_GameCamera.transform.Find( "Frame" ).GetComponent<Camera>();
		m_Camera[(int)eCamera.SPRITE_2D_BACK] = m_GameCamera.transform.Find( "Sprite2D_Back" ).GetComponent<Camera>();
		m_Camera[(int)eCamera.CAMERA_3D] = m_GameCamera.transform.Find( "Camera3D/Animation/Camera" ).GetComponent<Camera>();
		m_Camera[(int)eCamera.CAMERA_EFFECT] = m_GameCamera.transform.Find( "Camera3D/Animation/CameraEffect" ).GetComponent<Camera>();
		m_Camera[(int)eCamera.SPRITE_2D_FRONT] = m_GameCamera.transform.Find( "Sprite2D_Front" ).GetComponent<Camera>();
		m_Camera[(int)eCamera.SPRITE_3D] = m_GameCamera.transform.Find( "Sprite3D" ).GetComponent<Camera>();
		m_Camera[(int)eCamera.FONT] = m_GameCamera.transform.Find( "CameraFont" ).GetComponent<Camera>();
		m_Camera[(int)eCamera.WINDOW_1] = m_GameCamera.transform.Find( "CameraWindow_1" ).GetComponent<Camera>();
		m_Camera[(int)eCamera.WINDOW_2] = m_GameCamera.transform.Find( "CameraWindow_2" ).GetComponent<Camera>();
		m_Camera[(int)eCamera.FADE] = m_GameCamera.transform.Find( "CameraFade" ).GetComponent<Camera>();
		m_CameraAnimation = m_GameCamera.transform.Find( "Camera3D/Animation" ).GetComponent<Animation>();
		m_Camera3DObject = m_GameCamera.transform.Find( "Camera3D" ).gameObject;

		m_CutViewport	= true;

		// Two heights are used below: Screen.height for the skybox, frame and fade cameras, and
		// GameScreenMan's screen height for the 2D, font and window cameras. Either way the size
		// is half the height times 0.01, so a height of 640 gives 3.2.
		float	screenHeight	= GameScreenMan.instance.GetScreenHeight();
		
		m_Camera[(int)eCamera.SKYBOX].orthographicSize	= Screen.height * 0.5f * 0.01f;
		m_Camera[(int)eCamera.FRAME].orthographicSize	= Screen.height * 0.5f * 0.01f;
		m_Camera[(int)eCamera.SPRITE_2D_BACK].orthographicSize	= screenHeight * 0.5f * 0.01f;
		m_Camera[(int)eCamera.SPRITE_2D_FRONT].orthographicSize	= screenHeight * 0.5f * 0.01f;
		m_Camera[(int)eCamera.FONT].orthographicSize			= screenHeight * 0.5f * 0.01f;
		m_Camera[(int)eCamera.WINDOW_1].orthographicSize		= screenHeight * 0.5f * 0.01f;
		m_Camera[(int)eCamera.WINDOW_2].orthographicSize		= screenHeight * 0.5f * 0.01f;
		m_Camera[(int)eCamera.FADE].orthographicSize			= Screen.height * 0.5f * 0.01f;

		if( m_CutViewport ) {
			// Starting at 1 leaves SKYBOX (0) with its prefab viewport, and FADE and FRAME are
			// skipped; every other camera, including the 3D and effect cameras, gets
			// GameScreenMan's viewport.
			for( int i = 1; i < ( int )eCamera.MAX; i++ ) {
				if( i == ( int )eCamera.FADE || i == ( int )eCamera.FRAME ) continue;

				m_Camera[i].rect	= MonoSingleton<GameScreenMan>.instance.GetViewPort();
			}
		}
	}
	
	/// <summary>
	/// No range check: MAX or an out-of-range cast value throws IndexOutOfRangeException.
	/// </summary>
	public Camera GetCamera( eCamera index )
	{
		return m_Camera[(int)index];
	}

	public GameObject Get3DCameraRootObject() {
		return m_Camera3DObject;
	}
	
	public Animation GetCameraAnimation()
	{
		return m_CameraAnimation;
	}

	/// <summary>
	/// Resets the world position and rotation of the animated node that parents the 3D and effect
	/// cameras.
	/// </summary>
	public void CameraAnimationPosReset() {
		m_CameraAnimation.transform.position = Vector3.zero;
		m_CameraAnimation.transform.rotation = Quaternion.Euler( Vector3.zero );
	}
	
	public void Enable( eCamera index, bool enable )
	{
		m_Camera[(int)index].enabled = enable;
	}
	
	// ウインドウサイズを変更する
	public void SetWindowSize( Rect rect )
	{
		// ウインドウの位置＋サイズを調整
		Rect	r	= MonoSingleton<GameScreenMan>.instance.ConvertAspect( rect );
		
		// Converts the aspect-adjusted rect to viewport fractions; rect y counts from the top and
		// viewport y from the bottom, hence the flip. On a 960x640 screen, r = (0, 0, 480, 320)
		// gives (0, 0.5, 0.5, 0.5), the top-left quarter.
		float	x	= r.x / Screen.width;
		float	y	= 1.0f - ( r.y + r.height ) / Screen.height;
		float	w	= r.width / Screen.width;
		float	h	= r.height / Screen.height;
		
		// 表示領域サイズを決定
		m_Camera[(int)eCamera.WINDOW_1].rect		= new Rect( x, y, w, h );
		// A height of 320 gives a size of 1.6, a view 3.2 units tall, which keeps 100 pixels per
		// world unit inside the window.
		m_Camera[(int)eCamera.WINDOW_1].orthographicSize	= r.height * 0.5f * 0.01f;
	}

	//--------------------------------------------------------------
	// ウインドウサイズを変更する
	public void SetWindowSize2( Rect rect )
	{
		// ウインドウの位置＋サイズを調整
		Rect	r	= MonoSingleton<GameScreenMan>.instance.ConvertAspect( rect );
		
		// Same conversion as SetWindowSize, applied to WINDOW_2.
		float	x	= r.x / Screen.width;
		float	y	= 1.0f - ( r.y + r.height ) / Screen.height;
		float	w	= r.width / Screen.width;
		float	h	= r.height / Screen.height;
		
		// 表示領域サイズを決定
		m_Camera[(int)eCamera.WINDOW_2].rect		= new Rect( x, y, w, h );
		m_Camera[(int)eCamera.WINDOW_2].orthographicSize	= r.height * 0.5f * 0.01f;
	}

	/// <summary>
	/// Defaults to WINDOW_1; cam must be below MAX.
	/// </summary>
	public void SetWindowSizeEx( Rect rect, eCamera cam = eCamera.WINDOW_1, bool full = false ) {
		Camera	camera	= m_Camera[( int )cam];

		SetWindowSizeEx( rect, camera, full );
	}

	public void SetWindowSizeEx( Rect rect, Camera camera, bool full = false ) {
		// Checks the unconverted rect against the 0..960 by 0..640 layout area (1024 - 64 is 960).
		// An out-of-area rect only logs a warning, and only when m_CutViewport is set; it is still
		// applied unchanged.
		if( 0 > rect.x || ( 1024 - 64 ) < ( rect.x + rect.width ) || 0 > rect.y || ( 640 ) < ( rect.y + rect.height ) ) {
			if( m_CutViewport ) {
				Debug.LogWarning( "SetWindowSizeEx : target camera area out of screen. " + rect + "=> max(w:" + ( rect.x + rect.width ) +", h:"+ ( rect.y + rect.height ) +") > Screen(w:" + 960 +", h:" + 640 +")" );
			}
		}
		
		// ウインドウの位置＋サイズを調整
		Rect	r	= MonoSingleton<GameScreenMan>.instance.ConvertAspect( rect );

		// Same viewport fractions as SetWindowSize, so this overload works on any Camera, not just
		// one from m_Camera.
		float	x	= r.x / Screen.width;
		float	y	= 1.0f - ( r.y + r.height ) / Screen.height;
		float	w	= r.width / Screen.width;
		float	h	= r.height / Screen.height;
		
		// 表示領域サイズを決定
		camera.rect				= new Rect( x, y, w, h );
		// OME用にx0.01
		camera.orthographicSize	= r.height * 0.5f * 0.01f;	// Defaultで640pのサイズ
		// The camera is also moved so that its center matches the rect's center in 2D world space;
		// z is kept so its depth does not change.
		Vector3	pos	= MonoSingleton<GameScreenMan>.instance.GetPosition2D( rect.x + rect.width*0.5f, rect.y + rect.height*0.5f );
		pos.z	= camera.transform.localPosition.z;
		camera.transform.localPosition	= pos;
	}
}
