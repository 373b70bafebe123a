/*
 * Each frame copies the Player's multiplier and writes it to the label only while the player is
 * alive, so 3 shows as "+3" and the last value stays after death.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayMult : MonoBehaviour {
    public Text multiplierLabel;
    public int multiplier = 1;
	
	void Update () {
        GameObject playerObject = GameObject.Find("Player");
        Player playerScript = playerObject.GetComponent<Player>();

        multiplier = playerScript.multiplier;

        if (playerScript.alive == true)
        {
        	multiplierLabel.text = "+" + multiplier.ToString();
        }
    }
}
