/*
 * Places a pooled obstacle when it starts, using the current planet's settings from
 * WorldDataScript and the spawn width from the Ground's GroundSpawn. An object named "Giant
 * Worm(Clone)" on a planet that does not use worms as obstacles is placed as a worm, and Update
 * then moves it along its local Y axis by the planet's worm speed every frame. Everything else is
 * placed as a static obstacle with a random lateral position, rotation and scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class Obstacles : PooledObject {
	private float spawnWidth;
	private GameObject worldData;
	private WorldDataScript worldDataScr;
	public bool AvatarOn;
	public List<Bounds> otherBounds = new List<Bounds>();

	private Vector3 translation;
    public bool DEBUG;
	private float currentYOffset;
    private float currentWormSpeed;
    public bool worm;

    void Start () {
		GameObject groundObj  =  GameObject.Find("Ground");
		GroundSpawn groundScr = groundObj.GetComponent<GroundSpawn>();
		worldData = GameObject.Find("WorldData");
		worldDataScr = worldData.GetComponent<WorldDataScript>();
		
		spawnWidth = groundScr.obstacleSpawnWidth;

		if(gameObject.name == "Giant Worm(Clone)" && !worldDataScr.currentPlanet.Modifier.UsingWormsAsObstacles){
			WormSpawn();
            worm = true;
		}
		else{
			StaticSpawn();
		}
			// Read for every obstacle, but Update only uses it when worm is set.
			currentWormSpeed = worldDataScr.currentPlanet.WormOptions.wormSpeed;
    }

	void Avatarer(){
		// In avatar mode the obstacle is placed 150 to 299 units up, since integer Range excludes
		// the maximum, with a flipped Z rotation, and its collider's X and Z sizes are halved.
		transform.localPosition = new Vector3(0, Random.Range(150, 300), Random.Range(-spawnWidth, spawnWidth));
		transform.localRotation = Quaternion.Euler(0, Random.Range(0,360), 180);
		var ourBox = GetComponent<BoxCollider>();
		ourBox.size = new Vector3(ourBox.size.x * 0.5f, ourBox.size.y, ourBox.size.z * 0.5f);
	}
    
    void Update () {
        if (worm)
        {
            transform.Translate(new Vector3(0, currentWormSpeed, 0));
        }
	}
	
	void StaticSpawn(){
		// A planet offset of 0 counts as unset and falls back to 25.
		if (worldDataScr.currentPlanet.obstacleYOffset != 0){
			currentYOffset = worldDataScr.currentPlanet.obstacleYOffset; 
		}
		else{
			currentYOffset = 25;
		}
		
		if(AvatarOn){
			Avatarer();
		}
		else{
			if (worldDataScr.currentPlanet.Modifier.UsingWormsAsObstacles){
				transform.localPosition = new Vector3(30, currentYOffset, Random.Range(-spawnWidth, spawnWidth));
			}
			else{
				transform.localPosition = new Vector3(0, currentYOffset, Random.Range(-spawnWidth, spawnWidth));
			}
			if (!worldDataScr.currentPlanet.Modifier.DisableRotation){
				transform.localRotation = Quaternion.Euler(0, Random.Range(0,360), 0);
			}
			else{
				transform.RotateAround(transform.position, Vector3.up, worldDataScr.currentPlanet.Modifier.lockRotationTo);
			}
		}
		
		transform.localScale = transform.localScale * Random.Range(worldDataScr.currentPlanet.obstacleScaleMin, worldDataScr.currentPlanet.obstacleScaleMax);
		
		if(worldDataScr.currentPlanet.ExtraHeightVariation != 0){
			// Stretches only Y by a factor between 1 and ExtraHeightVariation; with 2, an obstacle
			// 10 units tall can grow up to 20.
			transform.localScale = new Vector3 (transform.localScale.x, transform.localScale.y * Random.Range(1f,worldDataScr.currentPlanet.ExtraHeightVariation), transform.localScale.z);
		}
	}
	
	void WormSpawn(){
		if (worldDataScr.currentPlanet.WormOptions.wormYoffset != 0){
			currentYOffset = worldDataScr.currentPlanet.WormOptions.wormYoffset; 
		}
		else{
			currentYOffset = 45;
		}
		
		// Worms can spawn 10 units further out on each side than static obstacles, and about half
		// of them are turned 180 degrees.
		transform.localPosition = new Vector3(0, currentYOffset, Random.Range(-spawnWidth -10, spawnWidth +10));
		if (Random.value > 0.5){
			transform.RotateAround(transform.position, Vector3.up, 180);
		}
		
		transform.localScale = transform.localScale * Random.Range(worldDataScr.currentPlanet.WormOptions.wormScaleMin, worldDataScr.currentPlanet.WormOptions.wormScaleMax);
	}
}
