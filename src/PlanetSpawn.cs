/*
 * Scatters 10 to 19 planet copies around this spawner, destroying any earlier ones first, and
 * slowly rolls the spawner about Z each frame. Each copy is placed by turning the spawner to a
 * random angle and offsetting the copy along local X. The copies are then re-parented, keeping
 * their world positions. After that the spawner is reset to a fixed rotation, which swings all of
 * them together.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlanetSpawn : MonoBehaviour {
	public float planetSpeed;
	public GameObject planet;
	
    public int xspawnDistMin;
    public int xspawnDistMax;
	public int planetNumber;
	public List<GameObject> Planets;
	void Start () {
		MakePlanets();
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0, 0, -0.02f);
	}
	
	public void MakePlanets() {
		//DESTROY OLD PLANETS
		foreach (GameObject Planet in Planets) {
			Destroy(Planet);
		}
		Planets.Clear();
		
		//CREATE NEW PLANETS
		 planetNumber = Random.Range(10, 20);
		while (planetNumber > 0) {
			transform.localRotation = Quaternion.Euler(0, Random.Range(-15, 15), Random.Range(0,360));
			
			GameObject newPlanet = Instantiate(planet);
			newPlanet.transform.parent = transform;
			newPlanet.transform.localPosition = new Vector3(Random.Range(xspawnDistMin, xspawnDistMax), 0, 0);
			newPlanet.transform.localRotation = Random.rotation;
			
			// Detached so the next loop pass, which turns the spawner again, does not move the
			// planets already placed.
			newPlanet.transform.SetParent(null);
			
			Planets.Add(newPlanet);
			
			planetNumber --;
		}
		//ADD PLANETS TO SPAWN SCRIPT FOR PARENTING
		foreach (GameObject Planet in Planets) {
			Planet.transform.parent = transform;
		}
		
		transform.localRotation = Quaternion.Euler(0, 180, 0);
	}
}
