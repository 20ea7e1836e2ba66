/*
 * Unity component that destroys its own GameObject a set time after Start, 1.5 seconds unless
 * changed in the Inspector.
 */
using UnityEngine;

/// <summary>
/// 指定時間経過後にオブジェクトを自身のオブジェクトを破棄する
/// エフェクトPrefabに付けることを想定
/// </summary>
public class EffectTimeDestroy : MonoBehaviour {
	const float DESTROY_TIME = 1.5f;
	
	[SerializeField]
	float m_DestroyTime = DESTROY_TIME;
    void Start() {
        // 指定時間経過後に、自己破壊させる
        Destroy(gameObject, m_DestroyTime);
    }
}
