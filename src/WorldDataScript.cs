using UnityEngine;

/// <summary>
/// The planets of the game and the current one; a new planet also gives the ground its material.
/// </summary>
public class WorldDataScript : MonoBehaviour {
	public Planet[] planets;
	public Planet currentPlanet;

	void Awake () {
		currentPlanet = planets[0];
	}

	public void NewPlanet () {
		int planetIndex = Random.Range(0, planets.Length);
		currentPlanet = planets[planetIndex];

		GroundSpawn groundScr = GameObject.Find("Ground").GetComponent<GroundSpawn>();
		groundScr.selectedMaterial = groundScr.groundMaterials[planetIndex];
		groundScr.changeMaterial();
	}
}
