/*
 * Destroys its GameObject if StoreBilling reports a paid purchase at Start, and checks once more
 * on the next frame, since yielding a plain number resumes the coroutine one frame later.
 */
using UnityEngine;
using System.Collections;

public class HideOnPaid : MonoBehaviour {

	private GameObject billingObj;
	private StoreBilling billingScr;

	void Start () {
		billingObj = GameObject.Find("StoreManager");
		billingScr = billingObj.GetComponent<StoreBilling>();
		
		if(billingScr.paid){
			Destroy(this.gameObject);
		}
		else{
			StartCoroutine(Wait5Frames());
		}
	}

	IEnumerator Wait5Frames(){
		yield return 5;
		if(billingScr.paid){
			Destroy(this.gameObject);
		}
	}
}
