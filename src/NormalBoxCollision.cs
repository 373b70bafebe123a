/*
 * Handles the player's collision box. Hitting an obstacle while alive and not invincible kills the
 * player, shows the death menu, hides the pause button and asks both ad managers to show ads.
 * Points pickups add 500 to ScoreCount and flash a red panel. Invincibility pickups turn off
 * obstacle deaths and start a timer keyed by a counter. Portals, or the space key on platforms
 * other than Android, call NewWorld. Start finds StoreManager, DeathMenu, Pause, Player and
 * AdManager by name, so these must exist and be active then.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NormalBoxCollision : MonoBehaviour {
    
    public int invincibleDuration;
    public GameObject bluePanel;
    public float pointsDuration;
    public GameObject redPanel;
    public bool portalHit = false;
    private GameObject deathMenu;
    private GameObject pauseButton;
    private Player playerScript;
    private GameObject adManagerObj;
    private AdManagerScript adManagerScr;
    private AmazonAdManagerScript amazonAdManagerScr;
    private GameObject storeManagerObj;
    private StoreBilling storeBillingScr;
    /// <summary>
    /// Set only from StoreBilling in Start; NewWorld swaps planets and raises portalHit only when
    /// this is true.
    /// </summary>
    public bool paid;

    public bool baseAlive = true;
    private bool notInvincible = true;
    /// <summary>
    /// Counts invincibility pickups; each invincibleTimer remembers its count, so only the newest
    /// timer ends invincibility.
    /// </summary>
    private int invincibleCount;

    void Start()
    {
        storeManagerObj = GameObject.Find("StoreManager");
        storeBillingScr = storeManagerObj.GetComponent<StoreBilling>();
        
        if(storeBillingScr.paid){
            paid = true;
        }
            
        bluePanel.SetActive(false);
        redPanel.SetActive(false);

        deathMenu = GameObject.Find("DeathMenu");
        // Found before being deactivated, because GameObject.Find cannot find inactive objects.
        deathMenu.SetActive(false);

        pauseButton = GameObject.Find("Pause");

        GameObject playerObj = GameObject.Find("Player");
        playerScript = playerObj.GetComponent<Player>();

        adManagerObj = GameObject.Find("AdManager");
        adManagerScr = adManagerObj.GetComponent<AdManagerScript>();
        amazonAdManagerScr = adManagerObj.GetComponent<AmazonAdManagerScript>();
    }
    
    void Update(){
        // Lets any platform other than Android trigger a world change with the space key.
        if (Application.platform != RuntimePlatform.Android && Input.GetKeyDown("space"))
        {
            NewWorld();
        }
    }
    
    void OnTriggerEnter (Collider enteredCollider) {
        
        if (enteredCollider.CompareTag("obstacle") && baseAlive && notInvincible)
        {
        	playerScript.death();
            // Every branch below requires baseAlive, so all later triggers are ignored after
            // death.
            baseAlive = false;
            deathMenu.SetActive(true);
            pauseButton.SetActive(false);
            adManagerScr.showAd();
            amazonAdManagerScr.showAd();
        }
        
        else if (enteredCollider.CompareTag("points") && baseAlive)
        {
            GameObject scoreObj = GameObject.Find("ScoreText");
            ScoreCount scoreScr = scoreObj.GetComponent<ScoreCount>();
            scoreScr.score += 500;
            
            redPanel.SetActive(true);	       
            StartCoroutine(pointsTimer());
        }
        
        else if (enteredCollider.CompareTag("invincibility") && baseAlive)
        {     
            // Cleared again by invincibleTimer invincibleDuration seconds after the last pickup.
            notInvincible = false;
            invincibleCount++;

            bluePanel.SetActive(true);
            
            StartCoroutine(invincibleTimer(invincibleCount));
        }
    
        else if (enteredCollider.CompareTag("portal") && baseAlive)
        {     
            Debug.Log("Entered portal");

            NewWorld();
        }
   }

    IEnumerator invincibleTimer(int myInvincibleCount)
    {       
        bluePanel.GetComponent<Image>().canvasRenderer.SetAlpha(1);
        yield return new WaitForSeconds(invincibleDuration);
        // A later pickup started its own timer, so this older one does nothing.
        if (myInvincibleCount != invincibleCount) yield break;
        notInvincible = true;

        bluePanel.GetComponent<Image>().CrossFadeAlpha(0, 0.5f, true);
        yield return new WaitForSeconds(0.5f);
        bluePanel.SetActive(false);
    }
    
    IEnumerator pointsTimer()
    {       
        redPanel.GetComponent<Image>().canvasRenderer.SetAlpha(1);
        redPanel.GetComponent<Image>().CrossFadeAlpha(0, pointsDuration, true);
        yield return new WaitForSeconds(pointsDuration);
        redPanel.SetActive(false);
    }
    
    void NewWorld()
    {
        if(paid){
            GameObject.Find("WorldData").GetComponent<WorldDataScript>().NewPlanet();
            portalHit = true;
        }
        // Counted on every call, paid or not; NearMissScript reads it to raise its base
        // multiplier.
        playerScript.planetsVisited++;
    }   
    
}
