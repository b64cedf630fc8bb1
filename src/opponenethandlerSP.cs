/*
 * Opponent controller that tints every opponent piece with flagsP[counterflags] taken from the
 * saved flagAI value, and reports to the GameHandlerSP component rather than gamehandler. Start
 * places the pieces in a HandleFormation formation chosen by the saved FormAI counter. AI() picks
 * the piece best lined up behind the football toward playerpost and fires it with an impulse of
 * 50, biased in x when the cosine is negative. After a shot, the turn is handed to the player and
 * input is turned back on.
 */
using UnityEngine;
using System.Collections;

public class opponenethandlerSP : MonoBehaviour {
	GameObject[] opponents;
	GameObject football;
	float angle;
	GameObject opponent;
	public GameObject playerpost;
	Vector3 firpos;
	Vector3 Secpos;
	Vector3 forcdir;
	int counter;
	float dotpr;
	public GameObject gamehandler;
	int counterflags;
	public Texture [] flagsP;
	// Use this for initialization
	void Start () {
	// flagAI must be a valid index into flagsP, and at least one opponent must exist, since
	// opponents[0] is read.
	counterflags = PlayerPrefs.GetInt("flagAI",0);
		counter = PlayerPrefs.GetInt ("FormAI",0);
		print ("counter AI "+counter);
			opponents = GameObject.FindGameObjectsWithTag ("opponent");
			football = GameObject.FindGameObjectWithTag ("football");
			angle = 0;
			opponent = opponents [0];
			setflagsAI ();
			setformation ();
	}

	public void setformation(){
		// Wraps counter to 0 past the last formation. For example, with 3 formations a saved
		// FormAI of 4 places formation 0 and leaves counter at 1.
		if (counter < GetComponent<HandleFormation> ().jagged.Length) {
			counter = counter;
		} else if (counter >= GetComponent<HandleFormation> ().jagged.Length) {
			counter = 0;
		}
		
		moveposition ();
		
	}
	void setflagsAI(){
		
			for(int i=0;i<opponents.Length;i++){
				opponents [i].GetComponent<MeshRenderer>().material.mainTexture = flagsP [counterflags];
			}
	}
	void moveposition(){
		// Slot i moves opponents[i], so there must be at least as many opponents as slots. counter
		// then points at the next formation.
		for (int i = 0; i < GetComponent<HandleFormation> ().jagged [counter].formations.Length; i++) {
			opponents [i].transform.position = GetComponent<HandleFormation> ().jagged [counter].formations [i].transform.position;
		}
		counter++;

	}

	IEnumerator movePosition(){
		
		float timeinseconds = 0; 
		while(true){
			

			// Each frame closes Time.deltaTime*3 of the gap. The loop stops when opponents[0]
			// reaches its slot under approximate Vector3 equality.
			timeinseconds +=Time.deltaTime;
			
			for(int i = 0;i<GetComponent<HandleFormation>().jagged[counter].formations.Length;i++){
				opponents[i].transform.position = Vector3.Lerp(opponents[i].transform.position,GetComponent<HandleFormation>().jagged[counter].formations[i].transform.position,Time.deltaTime*3);	
			}
			if(opponents[0].transform.position==GetComponent<HandleFormation>().jagged[counter].formations[0].transform.position){
				counter++;
				break;	
			}
			yield return null;
			}

		}
	
	public void AI(){
		for (int i = 0; i<opponents.Length; i++) {
			// Keeps the opponent with the widest angle between its ball direction and the
			// post-to-ball vector. Ties keep the earlier pick.
			if(Vector3.Angle (football.transform.position-opponents [i].transform.position, football.transform.position - playerpost.transform.position)> angle){
				angle = Vector3.Angle (football.transform.position-opponents [i].transform.position, football.transform.position - playerpost.transform.position);
				opponent = opponents [i];
			}
			else{
				angle = angle;
				opponent = opponent;
			}
		}
		firpos = football.transform.position - opponent.transform.position;
		Secpos=football.transform.position - playerpost.transform.position;
		dotpr = Vector3.Dot (firpos.normalized,Secpos.normalized);
		forcdir = firpos;
		forcdir.Normalize ();
		// A negative cosine adds a bias to x: -0.6 becomes -1.1, adding 0.11, so x gains 0.08 to
		// 0.15 before scaling by 50.
		if (dotpr < 0 && dotpr != -1) {
			if (dotpr <= -0.5f) {
				dotpr = dotpr + -0.5f;
				
			} else if (dotpr > -0.5) {
				dotpr = dotpr + -0.8f;
			}
			
			opponent.GetComponent<Rigidbody> ().AddForce (new Vector3 (forcdir.x + dotpr * -0.1f, forcdir.y, forcdir.z) * 50f, ForceMode.Impulse);
			playerturnon ();
		} else if (dotpr > 0 || dotpr == -1) {
			opponent.GetComponent<Rigidbody> ().AddForce (new Vector3 (forcdir.x, forcdir.y, forcdir.z) * 50f, ForceMode.Impulse);
			playerturnon ();
		}
		angle = 0;
		gamehandler.GetComponent<GameHandlerSP> ().turnInputon ();

	}

	void playerturnon(){
		// Switches GameHandlerSP to the player's turn: player rings on, opponent rings off,
		// playerturn set, timer reset.
		gamehandler.GetComponent<GameHandlerSP> ().enableringsPlayer ();
		gamehandler.GetComponent<GameHandlerSP> ().disableringsOpponent ();
		gamehandler.GetComponent<GameHandlerSP> ().playerturn = true;
		gamehandler.GetComponent<GameHandlerSP> ().timereset ();
	}
}
