using UnityEngine;

public class hint : MonoBehaviour {

	public GameObject gamealert;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D coll){

		// Only logs on meteor contact. Game state is unchanged.
		if (coll.gameObject.tag == "thienthach") {
			Debug.Log ("ti chet");
		}

	}
}
