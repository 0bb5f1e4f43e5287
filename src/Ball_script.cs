/*
 * Moves the ball and a hint object every frame along their own up axis at a signed speed, and
 * flips that sign when the button is pressed or a brick is entered. Trigger contacts drive the
 * game: bricks count toward spawning a coin, coins add 1 point and diamonds add 5, and touching a
 * "Ship" or "thienthach" ends the game. A timer spawns a warning and a ship at the ball's height
 * every 20 seconds of game time. Game over saves the high score, freezes time and sets the static
 * control.popupB flag, which Update then reads to show the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ball_script : MonoBehaviour {

	public GameObject newball;
	private bool activeBtn=false;
	public GameObject fx1;
	public int speed = 600;
	private bool btnCollision =true;
	public GameObject coin;
	public Transform ballpos;
	private float startDelay=2f;
	public AudioSource sourch2;
	public AudioClip[] musicGame;
	public GameObject hintObject;
	private float ShipTime=20f;
	public GameObject ship;
	public GameObject canhbao;
	public GameObject PopupThongbao;
	public Text scoreEnd;
	public Text HighScoreEnd;
	/// <summary>
	/// Starts at 1, so the first brick raises it to 2 and already triggers a coin in coinRespon.
	/// </summary>
	private int brickHits=1;
	private bool coinSpawned=false;
	public string InterstitialUnityId;
	private void Awake(){
		sourch2 = GetComponent<AudioSource>();
		// Starts the scene frozen. DelayStart lowers startDelay by a fixed 0.04 per frame instead of
		// deltaTime, which is zero while frozen, so about 50 frames pass before time resumes.
		Time.timeScale = 0;
	}
	// Update is called once per frame
	void Update () {
		CountShip ();
		// The flag is static and stays set until control's menu methods clear it, so the popup is
		// reactivated on every frame until then.
		if (control.popupB)
		{
			PopupThongbao.SetActive (true);
		}
		if (startDelay > 0) {
			DelayStart ();
		}
		// ball fall
		newball.transform.Translate (Vector3.up * speed * Time.deltaTime);
		// Uses the same signed speed as the ball, so both objects reverse together.
		hintObject.transform.Translate (Vector3.up * speed * Time.deltaTime);
		btnClick ();
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "brick") {
			brickHits++;
			collisionBall ();
			// Cleared right after collisionBall runs, so every new brick entry flips direction
			// again.
			activeBtn = false;
			coinRespon ();
		}
		// While the ball is inside an "okok" trigger, btnClick ignores presses; OnTriggerExit2D
		// re-enables them.
		if (coll.gameObject.tag == "okok") {
			btnCollision = false;
		}
		if (coll.gameObject.tag == "Ship")
		{
			gameover ();
		}
		if (coll.gameObject.tag == "thienthach")
		{
			gameover ();
		}

		if (coll.gameObject.tag == "Coin") {
			Destroy (coll.gameObject);
			Instantiate (fx1, new Vector2(0f,0f), Quaternion.identity);
			coinSpawned = false;
			// Picking up a coin restarts the brick count, so the next coin needs two more brick
			// hits.
			brickHits =0;
			scoreScript.score++;
			audioadd ();
		}
		if (coll.gameObject.tag == "Diamond") {
			Instantiate (fx1, coll.GetComponent<Transform> ().position, Quaternion.identity);
			Destroy (coll.gameObject);
			scoreScript.score +=5;
			audioadd ();
		}
	}

	void OnTriggerExit2D(Collider2D coll){
		if (coll.gameObject.tag == "okok") {
			btnCollision = true;
		}
	}

	void DelayStart(){
		startDelay -= 0.04f;
		if (startDelay < 0) {
			Time.timeScale = 1;
		}
	}

	void btnClick(){
		if (ETCInput.GetButtonDown ("demob") && btnCollision) {
			setspeed ();
			sourch2.PlayOneShot (musicGame[1], 0.3f);
		}
	}

	void collisionBall(){
		if (activeBtn == false) {
			activeBtn = true;
			Instantiate (fx1, ballpos.position, Quaternion.identity);
			setspeed ();
			sourch2.PlayOneShot (musicGame[2],0.2f);

		}
	}

	void CountShip(){
		ShipTime -= Time.deltaTime;
		if (ShipTime < 0) {
			// Counts scaled game time, so no ships come while time is frozen, and at 1.5x speed
			// one comes about every 13.3 real seconds.
			ShipTime = 20;
			AddShip ();
		}
	}

	void audioadd(){
		sourch2.PlayOneShot(musicGame[0],1f);
	}

	void coinRespon(){
		// A coin spawns after two brick hits, and only if no earlier coin is still uncollected.
		// coinSpawned clears only when the coin is picked up.
		if (brickHits >= 2 && coinSpawned==false) {
			brickHits = 0;
			coinSpawned = true;
			Instantiate (coin, new Vector2 (0f, 0f), Quaternion.identity);
			Instantiate (fx1, new Vector2 (0f, 0f), Quaternion.identity);
		}
	}

	void setspeed(){
		if (speed > 0) {
			speed = -speed;
			// The -2 here and the +2 below cancel over a pair of flips, bringing the y scale back
			// to where it started.
			newball.transform.localScale += new Vector3 (0, -2f, 0);
		}
		else if (speed < 0) {
			// A speed of zero never flips.
			speed = -speed;
			newball.transform.localScale += new Vector3 (0,+2f, 0);
		}
	}

	void gameover(){
		sourch2.PlayOneShot (musicGame [3],1f);
		// PlayerPrefs.GetInt returns 0 when the key is absent, so the first positive score is
		// stored.
		if (scoreScript.score > PlayerPrefs.GetInt("highS"))
		{
			PlayerPrefs.SetInt("highS", scoreScript.score);
		}
		scoreEnd.text = "Score: " + scoreScript.score;
		HighScoreEnd.text = "HighScore: " + PlayerPrefs.GetInt ("highS");
		Time.timeScale = 0;
		control.popupB = true;
		// Reset only after both texts are filled, so the popup still shows the final score.
		scoreScript.score = 0;
	}

	void AddShip(){
		float ypos=newball.transform.position.y;
		// The warning appears at x -250 and the ship at x -550, both at the ball's current height.
		Instantiate (canhbao, new Vector2(-250,ypos), Quaternion.identity);
		Instantiate (ship, new Vector2(-550 ,ypos), Quaternion.identity);
	}
}
