/*
 * Plays the meteor sound at 0.4 volume and spawns hintBg at the origin whenever a
 * "thienthach"-tagged collider enters this trigger.
 */
using UnityEngine;

public class hintScript : MonoBehaviour {

	public AudioClip thienthach;

	private AudioSource source;
	public GameObject hintBg;

	void Awake(){
		source = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D coll){

		if(coll.gameObject.tag=="thienthach"){

			source.PlayOneShot (thienthach, 0.4f);
			Instantiate (hintBg,new Vector2(0,0), Quaternion.identity);
			
		}
	}
}
