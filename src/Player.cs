using UnityEngine;

/// <summary>
/// The player's state: alive until death, the multiplier taken each frame from the near-miss box, and the
/// planets visited.
/// </summary>
public class Player : MonoBehaviour {
	public bool alive = true;
	public int multiplier = 1;
	public int planetsVisited;
	private NearMissScript nearMissScr;

	void Start () {
		nearMissScr = GetComponentInChildren<NearMissScript>();
	}

	void Update () {
		multiplier = nearMissScr.multiplier;
	}

	public void death () {
		alive = false;
	}
}
