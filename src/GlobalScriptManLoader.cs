/*
 * Makes sure each of three persistent manager objects exists once in the scene. For each, if no
 * object named NAME or NAME(Clone) is found, it loads the prefab from Resources, instantiates it
 * and renames it to NAME. A loader in a later scene then finds that object by name and skips it.
 * Finally the loader removes its own component.
 */
using UnityEngine;

//
// NOTE: 各スクリプトを格納しているGlobalMonoBehavior関連のオブジェクトを追加したときは、ここのGameObjectNameとPrefabPath(場所)を追加する.
//
public class GlobalScriptManLoader : MonoBehaviour
{
	public const string	GLOBAL_SCRIPT_MAN_NAME = "GlobalScriptMan";
	public const string	GLOBAL_SCRIPT_MAN_PREFAB = "Prefabs/System/GlobalScriptMan";
	public const string	GLOBAL_GAME_NAME = "GlobalGameMan";
	public const string	GLOBAL_GAME_PREFAB = "Prefabs/System/GlobalGameMan";
	public const string	GLOBAL_NETWORK_MAN_NAME = "GlobalNetworkMan";
	public const string	GLOBAL_NETWORK_MAN_PREFAB = "Prefabs/System/GlobalNetworkMan";

	void Awake()
	{
		GameObject original			= null;
		GameObject gameObject		= null;
		GameObject cloneObject		= null;
		GameObject instanceObject	= null;

		gameObject	= GameObject.Find( GLOBAL_SCRIPT_MAN_NAME );
		// Instantiate appends "(Clone)" to the name, so both spellings are checked.
		cloneObject	= GameObject.Find( GLOBAL_SCRIPT_MAN_NAME + "(Clone)" );

		if( gameObject == null &&
			cloneObject == null)
		{
			original = (GameObject)Resources.Load( GLOBAL_SCRIPT_MAN_PREFAB, typeof(GameObject) );
			instanceObject =  (GameObject)GameObject.Instantiate( original );
			instanceObject.name = GLOBAL_SCRIPT_MAN_NAME;
		}

		gameObject	= GameObject.Find( GLOBAL_GAME_NAME );
		cloneObject	= GameObject.Find( GLOBAL_GAME_NAME + "(Clone)" );

		if( gameObject == null &&
			cloneObject == null)
		{
			original = (GameObject)Resources.Load( GLOBAL_GAME_PREFAB, typeof(GameObject) );
			instanceObject =  (GameObject)GameObject.Instantiate( original );
			instanceObject.name = GLOBAL_GAME_NAME;
		}

		gameObject	= GameObject.Find( GLOBAL_NETWORK_MAN_NAME );
		cloneObject	= GameObject.Find( GLOBAL_NETWORK_MAN_NAME + "(Clone)" );

		if( gameObject == null &&
			cloneObject == null)
		{
			original = (GameObject)Resources.Load( GLOBAL_NETWORK_MAN_PREFAB, typeof(GameObject) );
			instanceObject =  (GameObject)GameObject.Instantiate( original );
			instanceObject.name = GLOBAL_NETWORK_MAN_NAME;
		}

		// Destroy(this) removes only this component, not the GameObject it sits on.
		Destroy( this ); 
	}
}
