/*
 * Keeps ground planes coming. Awake moves the spawner forward by planeSize times drawDistance. A
 * coroutine started in Start then repeatedly takes a pooled planeMaker at a fixed interval, gives
 * it selectedMaterial and parents it to this object. changeMaterial reapplies selectedMaterial to
 * every child plane and hides or shows their renderers according to the current planet's Flatlands
 * modifier.
 */
using UnityEngine;
using System.Collections;

public class GroundSpawn : MonoBehaviour {
    public planeMaker groundPrefab;
    public int drawDistance;
    public float planeSize;
    public planeMaker[] planes;
    public float velocity;
    public float overlapTweak;
    public float obstacleSpawnWidth;
    public Material[] groundMaterials;
    public Material selectedMaterial;
    private GameObject worldData;
    private WorldDataScript worldDataScr;
    
    void Start () {

        StartCoroutine(timer());

        Screen.autorotateToPortrait = false;
        Screen.orientation = ScreenOrientation.AutoRotation;

        worldData = GameObject.Find("WorldData");
        worldDataScr = worldData.GetComponent<WorldDataScript>();
	}

    void Awake()
    {
        transform.Translate((planeSize * drawDistance), 0, 0);
    }

    IEnumerator timer()
    {
        while(true){
            // The wait is planeSize * overlapTweak / velocity seconds; for example, 100 * 0.9 / 60
            // gives 1.5 seconds between planes.
            yield return new WaitForSeconds(planeSize * overlapTweak / velocity);
            replacer();
        }
    }

    public void replacer(){
        planeMaker newPlane = groundPrefab.GetPooledInstance<planeMaker>();
        newPlane.GetComponentInChildren<MeshRenderer>().material = selectedMaterial;
        newPlane.transform.SetParent(transform);
    }

    public void changeMaterial(){
        foreach (Transform plane in transform) {
            plane.GetComponentInChildren<MeshRenderer>().material = selectedMaterial;
        }
        if (worldDataScr.currentPlanet.Modifier.Flatlands){
            foreach (Transform plane in transform) {
                plane.GetComponentInChildren<MeshRenderer>().enabled = false;
            }
        }
        else{
            foreach (Transform plane in transform) {
                plane.GetComponentInChildren<MeshRenderer>().enabled = true;
            }
        }
    }

}
