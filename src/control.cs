using UnityEngine;


public class control : MonoBehaviour {

	public GameObject[] ThienThach;
	public GameObject[] ThienThach2;
	/// <summary>
	/// This is static, so its value carries over when the scene reloads.
	/// </summary>
	public static float countTimeTT=1;

	public Transform pos1;
	public Transform pos2;

	public GameObject look;
	public GameObject tenlua;
	bool pauseG = false;

	public GameObject diamond;
	float Dtime=40f;

	public GameObject canvasObj;
	public static bool popupB=false;

	// Update is called once per frame
	void Update () {
		adddiamond ();
		TTcontrol ();
		pauseGame ();
	}

	void pauseGame(){
		// After game over time stays frozen behind the popup.
		if (popupB)
			return;
		if (pauseG == false) {
			if (ETCInput.GetButtonDown ("pause")) {
				// The "pause" button switches between 1.5x speed and normal speed rather than
				// stopping the game.
				Time.timeScale = 1.5f;
				pauseG = true;
			}
		}
		else if(pauseG==true)
		{
			if (ETCInput.GetButtonDown ("pause")) {
				Time.timeScale = 1;
				pauseG = false;
			}
		}
	}
		
	public void menu(){
		Application.LoadLevel ("Start");
		// popupB is static and outlives the scene load. If it stays set, Ball_script reopens the
		// popup at once.
		popupB = false;
		// gameover left time at 0. menuRestart skips this step because Ball_script.Awake freezes
		// time again anyway.
		Time.timeScale = 1f;
	}
	public void menuRestart(){
		Application.LoadLevel ("Main");
		popupB = false;
	}

	void adddiamond(){
		Dtime -= Time.deltaTime;
		if (Dtime < 0) {

			var a = Instantiate (diamond, new Vector2(550,UnityEngine.Random.Range(-350, 350)), Quaternion.identity)as GameObject;
			// Movett pushes the diamond leftward across the screen.
			a.AddComponent<Movett> ().enabled=true;
			Dtime = 40;
		}
	}

	void TTcontrol(){
		countTimeTT -= Time.deltaTime;
		if (countTimeTT <= 0) {
			int rn = UnityEngine.Random.Range (0, 2);


			if (rn == 1) {
				thienthachFunc (pos1,ThienThach);
			} else if (rn == 0) {
				thienthachFunc (pos2,ThienThach2);
			}
			countTimeTT = 0.7f;
		}
	}

	void thienthachFunc(Transform colle, GameObject[] tt){

		// Index 0 to 4, so each array needs five prefabs.
		Instantiate (tt[UnityEngine.Random.Range (0, 5)], new Vector2 (colle.position.x, UnityEngine.Random.Range (-400, 400)), Quaternion.identity);
	}
}
