/*
 * Plays this object's own AudioSource whenever it collides with an object tagged Player or
 * opponent. Start also fetches the AudioSource of the GameController-tagged object.
 */
using UnityEngine;

public class audiohandler : MonoBehaviour {
	AudioSource audiohit;
	AudioSource audiogoal;
	GameObject gamehandler;
	// Use this for initialization
	void Start () {
		audiohit = GetComponent<AudioSource>();
		// Start requires an object tagged GameController that has an AudioSource.
		gamehandler = GameObject.FindGameObjectWithTag ("GameController");
		audiogoal = gamehandler.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "opponent")
						audiohit.Play ();
		
	}
}
