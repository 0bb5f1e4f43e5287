using UnityEngine;

public class des : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void delete(){
		// Destroys the whole GameObject, not just this component.
		Destroy (gameObject);
	}
}
