using UnityEngine;

/// <summary>
/// Whether the player has paid to remove ads. No store can be reached, so paid stays false; the object is
/// kept across scene loads because the game scene's scripts find StoreManager.
/// </summary>
public class StoreBilling : MonoBehaviour {
	public bool paid;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
