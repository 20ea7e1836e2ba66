using UnityEngine;

/// <summary>
/// デバッグ入力切り替え
/// </summary>
public class DebugInputMan : MonoBehaviour {
}
