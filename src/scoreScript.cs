using UnityEngine;
using UnityEngine.UI;

public class scoreScript : MonoBehaviour {

	Text textScore;

	public static int score = 0;
	public static int HighScore = 0;

	// Use this for initialization
	void Start () {
		textScore = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Redrawn every frame from the static score, which survives scene loads. gameover is what
		// resets it.
		textScore.text = "Score: " + score;
	}	
	
}
