using UnityEngine;

public class ShipScript : MonoBehaviour {

	private float timeShip=2f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		timeShip -= Time.deltaTime;
		if (timeShip < 0) {
			// timeShip is never reset, so after 2 seconds this impulse is added again on every
			// frame.
			gameObject.GetComponent<Rigidbody2D> ().AddForce(new Vector2(15, 0), ForceMode2D.Impulse);
		}
	}
}
