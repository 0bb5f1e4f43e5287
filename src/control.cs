/*
 * Drives the main scene. It spawns meteors from one of two points every 0.7 seconds and a
 * left-moving diamond every 40 seconds. It also toggles 1.5x speed on the "pause" button and
 * provides the menu and restart handlers that clear the game-over flag.
 */
using UnityEngine;


public class control : MonoBehaviour {

	public GameObject[] ThienThach;
	public GameObject[] ThienThach2;
	/// <summary>
	/// Static, so its value carries over when the scene is reloaded.
	/// </summary>
	public static float countTimeTT=1;

	public Transform pos1;
	public Transform pos2;

	public GameObject look;
	public GameObject tenlua;
	bool spedUp = false;

	public GameObject diamond;
	float diamondTime=40f;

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
		if (spedUp == false) {
			if (ETCInput.GetButtonDown ("pause")) {
				Time.timeScale = 1.5f;
				spedUp = true;
			}
		}
		else if(spedUp==true)
		{
			if (ETCInput.GetButtonDown ("pause")) {
				Time.timeScale = 1;
				spedUp = false;
			}
		}
	}
		
	public void menu(){
		Application.LoadLevel ("Start");
		popupB = false;
		Time.timeScale = 1f;
	}
	public void menuRestart(){
		Application.LoadLevel ("Main");
		popupB = false;
	}

	void adddiamond(){
		diamondTime -= Time.deltaTime;
		if (diamondTime < 0) {

			var a = Instantiate (diamond, new Vector2(550,UnityEngine.Random.Range(-350, 350)), Quaternion.identity)as GameObject;
			// Movett pushes the diamond left with a constant force of -80 each frame.
			a.AddComponent<Movett> ().enabled=true;
			diamondTime = 40;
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
			// The first spawn waits 1 second, and later spawns come every 0.7 seconds.
			countTimeTT = 0.7f;
		}
	}

	void thienthachFunc(Transform spawnPoint, GameObject[] tt){

		// Indices 0 to 4 are chosen, so both meteor arrays need at least five prefabs.
		Instantiate (tt[UnityEngine.Random.Range (0, 5)], new Vector2 (spawnPoint.position.x, UnityEngine.Random.Range (-400, 400)), Quaternion.identity);
	}
}
