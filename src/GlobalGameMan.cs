/*
 * Awake marks this singleton to persist across scene loads.
 */
using UnityEngine;

//
// NOTE: アプリケーションゲーム関連の動作を追加したいときにこのクラスを利用する.
//
public class GlobalGameMan : MonoSingleton<GlobalGameMan>
{
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
}
