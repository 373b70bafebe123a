/*
 * Rewards near misses. When an obstacle enters this trigger while the player lives, multiplier
 * goes up by one and a yellow vignette flashes for 0.2 seconds. Each increase starts a delayed
 * check: if no further increase comes within multiplierDelay seconds, multiplier drops back to
 * baseMultiplier, which follows planetsVisited + 1, and a black vignette fades out over 1 second.
 * Awake finds the four vignette panels by name and deactivates them, so they must be active when
 * it runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NearMissScript : MonoBehaviour {

    public float multiplierDelay;
    private GameObject yellowPanel;
    private GameObject blackPanel;
    private GameObject redPanel;
    private GameObject bluePanel;
    private Player playerScript;
    
    public int baseMultiplier;
    public int multiplier = 1;
    public bool newInstanceOfIncrease = true;

    void Awake(){
        GameObject playerObject = GameObject.Find("Player");
        playerScript = playerObject.GetComponent<Player>();

        yellowPanel = GameObject.Find("VignetterYellow");
        yellowPanel.SetActive(false);

        blackPanel = GameObject.Find("Vignetter");
        blackPanel.SetActive(false);

        redPanel = GameObject.Find("VignetterRed");
        redPanel.SetActive(false);

        bluePanel = GameObject.Find("VignetterBlue");
        bluePanel.SetActive(false);

    }

    void Update()
    {
        baseMultiplier = playerScript.planetsVisited + 1;
    }

    void OnTriggerEnter(Collider enteredCollider) {
        if (enteredCollider.CompareTag("obstacle") && playerScript.alive)
        {
            multiplier = multiplier+1;
            newInstanceOfIncrease = true;
            StartCoroutine(decreasePause(multiplier));
            yellowPanel.SetActive(true);
            StartCoroutine(multiplierTimer());
        }
    }

    IEnumerator decreasePause(int myMultCount)
    {
        yield return new WaitForSeconds(multiplierDelay);

        // Only the check whose captured value still equals multiplier resets it; for example,
        // increases to 3 then 4 make the first check see 3 != 4 and do nothing.
        if (myMultCount == multiplier && playerScript.alive == true)
        {
            multiplier = baseMultiplier;
            blackPanel.SetActive(true);
            StartCoroutine(multiplierResetTimer());
        }
    }

    IEnumerator multiplierTimer()
    {   
        yellowPanel.GetComponent<Image>().canvasRenderer.SetAlpha(1);
        yellowPanel.GetComponent<Image>().CrossFadeAlpha(0, 0.2f, true);
        yield return new WaitForSeconds(0.2f);
        yellowPanel.SetActive(false);

    }

    IEnumerator multiplierResetTimer()
    {   
        blackPanel.GetComponent<Image>().canvasRenderer.SetAlpha(1);
        blackPanel.GetComponent<Image>().CrossFadeAlpha(0, 1f, true);
        yield return new WaitForSeconds(1f);
        blackPanel.SetActive(false);

    }
}
