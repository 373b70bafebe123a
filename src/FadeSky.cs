using UnityEngine;

public class FadeSky : MonoBehaviour {
	public Color colour1;
	public Color colour2;
	public float duration;
	
	void Start () {
	
	}
	

	void Update () {
		// PingPong makes lerp go 0 to 1 and back over 2 * duration; duration must be non-zero or
		// this divides by zero.
		float lerp = Mathf.PingPong(Time.time, duration) / duration;
		GetComponent<Camera>().backgroundColor = Color.Lerp(colour1, colour2, lerp);
    	 // Sets the background color of the camera to the lerp point between color1 and color2
	}
}
