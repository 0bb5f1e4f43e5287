using UnityEngine;

public class dellAll : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D coll){

		// Destroys whatever enters this trigger, whatever its tag.
		if(coll.gameObject){
			Destroy (coll.gameObject);
		}
	}
}
