/*
 * Runs the main menu. Start activates Google Play Games, begins a sign-in that only logs its
 * result, hides the help screen and looks up the AdManager's AdManagerScript. The button handlers
 * load scene index 1 after setting the play label to "Loading", open the leaderboard or
 * achievements UI through Social, and show or hide the help screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;

public class MainMenuUI : MonoBehaviour {
    public GameObject helpScreen;
    private GameObject adManagerObj;
    private AdManagerScript adManagerScr;
    public Text playButtonTxt;

    void Start () 
    {
        //Activate Google Play Games SDK
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();        
        
        // The callback runs when sign-in finishes; the menu setup below does not wait for it.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("Login success");
            }
            else
            {
                Debug.Log("Login failure");
            }
        });

        helpScreen.SetActive(false);
        Debug.Log("Helpscreen Inactive");

        adManagerObj = GameObject.Find("AdManager");
        adManagerScr = adManagerObj.GetComponent<AdManagerScript>();

}

    void Update () {
	
	}
	
    public void loadLevel(){   
        playButtonTxt.text = "Loading";
        SceneManager.LoadScene(1);
    }

	public void showLeaderboards()
	{
		Social.ShowLeaderboardUI();
	}
	
	public void showAchievements()
	{
		Social.ShowAchievementsUI();	    
	}
	
	public void showHelp()
	{
		helpScreen.SetActive(true);	    
	}
	
	public void hideHelp()
	{
		helpScreen.SetActive(false);    
	}
}
