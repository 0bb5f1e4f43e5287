using UnityEngine;

public class movett2 : MonoBehaviour {

	public GameObject oktt;
	private int leftRight = 60;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Pushes oktt's Rigidbody2D, not this object's, rightward by 60 on every frame.
		oktt.GetComponent<Rigidbody2D> ().AddForce(new Vector2(leftRight, 0), ForceMode2D.Force);
	}
}
