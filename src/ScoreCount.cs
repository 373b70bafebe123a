using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds the player's multiplier to the score each frame while the player is alive, and shows the score.
/// </summary>
public class ScoreCount : MonoBehaviour {
	public int score;
	private Player playerScript;
	private Text scoreText;

	void Start () {
		playerScript = GameObject.Find("Player").GetComponent<Player>();
		scoreText = GetComponent<Text>();
	}

	void Update () {
		if (playerScript.alive) {
			score += playerScript.multiplier;
		}
		scoreText.text = score.ToString();
	}
}
