using UnityEngine;

/// <summary>
/// Player Wrestler.
/// </summary>
public class PlayerWrestler : MonoBehaviour {
	private void Awake() {
		// Keeps this object across scene loads.
		DontDestroyOnLoad(this);
	}
}
