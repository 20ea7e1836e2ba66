/*
 * Awake marks this singleton to persist across scene loads.
 */
using UnityEngine;

//
// NOTE: アプリケーションネットワーク関連の動作を追加したいときにこのクラスを利用する.
//
public class GlobalNetworkMan : MonoSingleton<GlobalNetworkMan> 
{
	void Awake(){
		DontDestroyOnLoad(this);
	}
}
