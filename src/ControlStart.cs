/*
 * Runs the start menu, spawning one meteor per second on a random side at a random height with a
 * random sprite. Pressing "Start_btn" loads the "Main" scene.
 */
using UnityEngine;

public class ControlStart: MonoBehaviour {

	public GameObject ThienthachL;
	public GameObject thienthachR;
	public Sprite[] TtSprite;
	private float timeTT=1;
	private int left =  543;
	private int right = -543;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		timeTT -= Time.deltaTime;
		if (timeTT < 0) {
			timeTT = 1;
			// The integer upper bound is exclusive, so rn is always 0 or 1.
			int rn = Random.Range (0, 2);
			if (rn == 0) 
			{
				addThienthach (ThienthachL, left);
			} 
			else if (rn == 1)
			{
				addThienthach (thienthachR, right);
			}
		}


		if (ETCInput.GetButtonDown ("Start_btn")) {
			Application.LoadLevel ("Main");
			Debug.Log ("asfsf");
		}

	}

	void addThienthach(GameObject LeftRight, int pos){
		var item = Instantiate (LeftRight, new Vector2 (pos,  Random.Range (-500,  500)), Quaternion.identity)as GameObject;

		var ram = item.GetComponent<SpriteRenderer> ();
		// Picks index 0, 1 or 2, so TtSprite needs at least three sprites.
		ram.sprite = TtSprite [Random.Range (0, 3)];
	}
}
