/*
 * Spins a planet about its Y axis by planetSpeed degrees each frame and, in scene index 1,
 * destroys it once the NormalBox collision script reports a portal hit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlanetBehaviour : MonoBehaviour {
	public float planetSpeed;
	private NormalBoxCollision collisionScript;

	void Start () {
		if(SceneManager.GetActiveScene().buildIndex == 1){
			GameObject collisionObj = GameObject.Find("NormalBox");
			collisionScript = collisionObj.GetComponent<NormalBoxCollision>();
		}
	}
	

	void Update () {
		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + planetSpeed, 0);
		
		if(SceneManager.GetActiveScene().buildIndex == 1 && collisionScript.portalHit){
			Destroy(gameObject);
		}
		
	}
}
