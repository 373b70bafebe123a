/*
 * Makes a pooled pickup a random kind at Start: it is placed at height 31 somewhere across the
 * spawn width, then a roll from 0 to 999 is compared with spawnProbs to choose the tag and
 * material, and Update spins it 3 degrees each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickUps : PooledObject {
    private float spawnWidth;
    public Material[] pickUpMaterials;
    private int randNum;
	public List<int> spawnProbs = new List<int>();

	void Start () {
        GameObject groundObj = GameObject.Find("Ground");
        GroundSpawn groundScr = groundObj.GetComponent<GroundSpawn>();
        
        spawnWidth = groundScr.obstacleSpawnWidth;
        transform.localPosition = new Vector3(0, 31, Random.Range(-spawnWidth, spawnWidth));
        transform.localRotation = Quaternion.Euler(45, Random.Range(0, 90), 45);

        randNum = Random.Range(0, 1000);

        if (randNum < spawnProbs[0])
        {
            gameObject.tag = "points";
            gameObject.GetComponent<MeshRenderer>().material = pickUpMaterials[0];
        }
        else if (randNum < spawnProbs[1])
        {
            gameObject.tag = "invincibility";
            gameObject.GetComponent<MeshRenderer>().material = pickUpMaterials[1];
        }
	}


	void Update () {
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 3, transform.localEulerAngles.z);
    }
}
