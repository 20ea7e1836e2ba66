/*
 * Loads game assets by path and caches them per type. Load picks the source: a path flagged for
 * Resources, or one with no downloaded .bin under the data path, comes from Resources. Otherwise
 * the .bin is opened as an AssetBundle, the asset named after the path's last segment is read, and
 * a coroutine unloads the bundle two frames later. The typed loaders check their dictionary first,
 * consult a fixed per-type list of paths that must come from Resources, and store whatever Load
 * returned. Init must run before any loader, because it creates the dictionaries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class GameDataMan : MonoSingleton<GameDataMan>
{
	#region VARIABLE
	const				string															EDITOR_DIR = "Assets/EditorResources/";
	/// <summary>
	/// Keyed by the path the caller passed; LoadModelTexture also stores here, keyed without its
	/// Model/ prefix.
	/// </summary>
	Dictionary<string, Texture>				m_TextureCache;
	Dictionary<string, AnimationClip>		m_AnimationClipCache;
	Dictionary<string, TextAsset>			m_TextCache;
	Dictionary<string, GameObject>			m_ModelCache;
	#endregion

	public override void Init()
	{
		m_TextureCache = new Dictionary<string, Texture>();
		m_AnimationClipCache = new Dictionary<string, AnimationClip>();
		m_TextCache = new Dictionary<string, TextAsset>();
		m_ModelCache = new Dictionary<string, GameObject>();
	}

	/// <summary>
	/// Only drops the cached references, without destroying or unloading the objects; the next load
	/// reads from the bundle or Resources again.
	/// </summary>
	public void CacheClear()
	{
		m_TextureCache.Clear();
		m_AnimationClipCache.Clear();
		m_TextCache.Clear();
		m_ModelCache.Clear();
	}

	public string GetDataPath()
	{
		// Downloaded files live under persistentDataPath/Data/ followed by NetworkUtility's target
		// path; Load appends fullpath and .bin to this.
		return Application.persistentDataPath + "/Data/" + MonoSingleton<NetworkUtility>.instance.GetTargetPath();
	}

	public string GetTempPath()
	{
		return Application.temporaryCachePath + "/";
	}

	public Object Load<T>( string fullpath, bool forceResource = false ) where T : Object
	{
		Object obj = null;

		if( forceResource ) {
			obj = Resources.Load( fullpath, typeof( T ) );
		} else if( File.Exists( this.GetDataPath() + fullpath + ".bin" ) ) {
			// These two paths use Resources even when a downloaded .bin exists.
			if( fullpath == "Data/HintMessage" || fullpath == "Data/WaitingFileInfo" ) {
				obj = Resources.Load( fullpath, typeof( T ) );
			} else {
				AssetBundle assetBundle = AssetBundle.LoadFromFile( this.GetDataPath() + fullpath + ".bin" );
				// The asset name inside the bundle is the last path segment, so Data/Foo loads
				// asset Foo from Data/Foo.bin.
				obj = assetBundle.LoadAsset( Path.GetFileName( fullpath ), typeof( T ) );
				// The coroutine is started by its name, so renaming Unload stops it from starting;
				// the bundle stays open until it runs.
				StartCoroutine( "Unload", assetBundle );
			}
		} else {
			obj = Resources.Load( fullpath, typeof( T ) );
		}
		return obj;
	}
	/// <summary>
	/// Waits two frames, then Unload(false) closes the bundle but keeps the assets already loaded
	/// from it, so the object Load returned stays usable.
	/// </summary>
	private IEnumerator Unload( AssetBundle assetBundle )
	{
		yield return null;
		yield return null;
		assetBundle.Unload( false );
	}

	public AudioClip LoadAudioClip( string fullpath )
	{
		AudioClip				obj = null;

		// The audio force check is false for every path, and audio clips are not cached, so each
		// call loads again.
		bool					forceLoadResources = this.IsForceLoadResourcesAudio( fullpath );
		obj = ( AudioClip )this.Load<AudioClip>( fullpath, forceLoadResources );

		return obj;
	}

	public Texture LoadTexture( string fullpath )
	{
		Texture				obj = null;

		if( m_TextureCache.ContainsKey( fullpath ) ) {
			return m_TextureCache[fullpath];
		}

		bool					forceLoadResources = this.IsForceLoadResourcesTexture( fullpath );
		obj = ( Texture )this.Load<Texture>( fullpath, forceLoadResources );

		// A null result is cached too, so a missing asset keeps returning null until CacheClear.
		m_TextureCache.Add( fullpath, obj );

		return obj;
	}

	public Texture LoadModelTexture( string fullpath ) {
		Texture					obj = null;

		if( m_TextureCache.ContainsKey( fullpath ) ) {
			return m_TextureCache[fullpath];
		}

		bool					forceLoadResources = this.IsForceLoadResourcesModelTexture( "Model/" + fullpath );
		// Model textures are loaded under "Model/" and the force check tests the same prefixed
		// path.
		obj = ( Texture )this.Load<Texture>( "Model/" + fullpath, forceLoadResources );

		// Cached under the unprefixed path in the same dictionary as LoadTexture, so one string
		// passed to both methods returns whichever texture was loaded first.
		m_TextureCache.Add( fullpath, obj );

		return obj;
	}

	public AnimationClip LoadAnimationClip( string fullpath )
	{
		AnimationClip				obj = null;

		if( m_AnimationClipCache.ContainsKey( fullpath ) ) {
			return m_AnimationClipCache[fullpath];
		}

		bool						forceLoadResources = this.IsForceLoadResourcesAnimation( fullpath );
		obj = ( AnimationClip )this.Load<AnimationClip>( fullpath, forceLoadResources );

		// Same caching rule as LoadTexture; the animation force check is false for every path.
		m_AnimationClipCache.Add( fullpath, obj );

		return obj;
	}

	public TextAsset LoadTextAsset( string fullpath )
	{
		TextAsset				obj = null;

		if( m_TextCache.ContainsKey( fullpath ) ) {
			return m_TextCache[fullpath];
		}

		bool					forceLoadResources = this.IsForceLoadResourcesText( fullpath );
		obj = ( TextAsset )this.Load<TextAsset>( fullpath, forceLoadResources );

		m_TextCache.Add( fullpath, obj );

		return obj;
	}

	public GameObject LoadModel( string fullpath )
	{
		GameObject				obj = null;

		if( m_ModelCache.ContainsKey( fullpath ) ) {
			return m_ModelCache[fullpath];
		}

		bool						forceLoadResources = this.IsForceLoadResourcesModel( "Model/" + fullpath );
		// Loaded from under Model/ but cached by the path as passed.
		obj = ( GameObject )this.Load<GameObject>( "Model/" + fullpath, forceLoadResources );

		m_ModelCache.Add( fullpath, obj );

		return obj;
	}

	public GameObject LoadInstanceModel( string fullpath )
	{
		GameObject				ret = null;

		// Each call returns a new clone of the cached prefab; the caller owns the clone, while the
		// cached original is shared.
		GameObject				origin = this.LoadModel( fullpath );
		if( origin != null ) {
			ret = GameObject.Instantiate( origin ) as GameObject;
		}

		return ret;
	}

	public GameObject LoadInstanceModelOrigin( string fullpath )
	{
		GameObject				ret = null;

		GameObject				origin = this.LoadModel( fullpath );
		if( origin != null ) {
			// Same as LoadInstanceModel, but places the clone at the world origin with no rotation
			// instead of using the prefab's stored transform.
			ret = GameObject.Instantiate( origin, Vector3.zero, Quaternion.identity ) as GameObject;
		}

		return ret;
	}

	//--------------------------------------------------------
	public void loadShader(string fullpath)
	{

		// Always reads the downloaded .bin, with no Resources fallback, and LoadAllAssets loads
		// every asset in it into memory.
		AssetBundle obj = AssetBundle.LoadFromFile(GetDataPath() + fullpath+".bin");

		obj.LoadAllAssets();
	}
	//--------------------------------------------------------
	public void LoadModelShader()
	{
    Debug.Log("================================================ LOAD SHADER");
		loadShader("Shaders/fp/fp_Hair");
		loadShader("Shaders/fp/fp_Basic");
		loadShader("Shaders/fp/fp_Face");
		loadShader("Shaders/fp/fp_Face2");
		loadShader("Shaders/fp/fp_Suit");
		loadShader("Shaders/fp/fp_5Tint");
		loadShader("Shaders/fp/fp_A_Diffuse");
    Debug.Log("================================================ LOAD SHADER");
    // Runs after the seven bundle loads so that their shaders are included in the warm-up.
    Shader.WarmupAllShaders();

  }

	//------------------------------------------
	private bool IsForceLoadResourcesTexture( string fullpath )
	{
		// Paths listed here come from Resources even if a .bin exists under the data path.
		if( fullpath == "Ui/Textures/EditPartsIcon/l/i_xp029_100_hair_l" || fullpath == "Ui/Textures/EditPartsIcon/l/i_cp200_000_l" ) {
			return true;
		}

		return false;
	}

	//------------------------------------------
	private bool IsForceLoadResourcesText( string fullpath )
	{
		// Each of these text paths, and the single path checked after them, bypasses the
		// downloaded bundle.
		if( fullpath == "Data/EditPartsFlexData/flex_cp029_001_hair" 
			|| fullpath == "Data/EditPartsData/xp029_100_hair"
			|| fullpath == "Data/EditPartsFlexData/flex_cp200_000_hair"
			|| fullpath == "Data/EditPartsMimicData/mimic_cp200_000_head"
			|| fullpath == "Data/WrestlerShapeScale/cp200_000"
			|| fullpath == "Data/EditPartsSetData/cp200_000"
			|| fullpath == "Data/EditPartsData/cp200_000_busts" 
			|| fullpath == "Data/EditPartsData/cp200_000_heads"
			|| fullpath == "Data/EditPartsData/cp200_000_legs"
			|| fullpath == "Data/EditPartsData/cp200_000_skin"
			)
		{
			return true;
		}

		if( fullpath == "Data/EditPartsData/fp085_000_hige" )
		{
			return true;
		}

		return false;
	}

	//------------------------------------------
	private bool IsForceLoadResourcesAudio( string fullpath )
	{
		return false;
	}

	//------------------------------------------
	private bool IsForceLoadResourcesModelTexture( string fullpath )
	{
		// Compared with the Model/ prefix included, as LoadModelTexture passes it.
		if( fullpath == "Model/Textures/bust_cp200_000_color" 
			|| fullpath == "Model/Textures/bust_skin_cp200_000"
			|| fullpath == "Model/Textures/em_cp200_000_color"
			|| fullpath == "Model/Textures/glove_skin_cp200_000"
			|| fullpath == "Model/Textures/hair_cp200_000_color"
			|| fullpath == "Model/Textures/hair_cp200_000_layer"
			|| fullpath == "Model/Textures/leg_cp200_000_color"
			|| fullpath == "Model/Textures/leg_skin_cp200_000"
			)
		{
			return true;
		}

		return false;
	}

	//------------------------------------------
	private bool IsForceLoadResourcesModel( string fullpath )
	{
		// Also compared with the Model/ prefix that LoadModel adds.
		if( fullpath == "Model/Parts/hair/hair_cp029_001"
			|| fullpath == "Model/Parts/bust/bust_cp200_000"
			|| fullpath == "Model/Parts/bust/hair_cp200_000"
			|| fullpath == "Model/Parts/hair/head_cp200_000"
			|| fullpath == "Model/Parts/leg/leg_cp200_000"
			)
		{
			return true;
		}

		if( fullpath == "Model/Parts/hair2/hair2_fp085_000" )
		{
			return true;
		}

		return false;
	}

	//------------------------------------------
	private bool IsForceLoadResourcesAnimation( string fullpath )
	{
		return false;
	}
}
