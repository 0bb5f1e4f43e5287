using UnityEngine;

public class CanhBao : MonoBehaviour {

	private float timeShip=2f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Removes the warning after 2 seconds of scaled time. It does not expire while time is
		// frozen.
		timeShip -= Time.deltaTime;

		if (timeShip < 0) {
			Destroy (this.gameObject);
		}
	}
}
