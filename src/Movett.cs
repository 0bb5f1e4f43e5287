using UnityEngine;

public class Movett : MonoBehaviour {
	public GameObject oktt;
	private int leftRight = -80;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Adds a leftward force of 80 to this object's own Rigidbody2D on every frame.
		gameObject.GetComponent<Rigidbody2D> ().AddForce(new Vector2(leftRight, 0), ForceMode2D.Force);
	}
}
