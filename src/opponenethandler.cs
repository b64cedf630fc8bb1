/*
 * Runs the computer side of a turn. On start it tints every opponent-tagged piece with a
 * level-dependent flag texture and snaps the pieces into a formation taken from the sibling
 * HandleFormation. AI() then picks one piece and fires it at the football with an impulse. The
 * shared counter indexes HandleFormation.jagged and advances after each placement, while angle
 * tracks the best candidate within one AI() call and is zeroed afterwards. After a shot, control
 * passes back to the gamehandler component: player rings on, opponent rings off, playerturn set,
 * timer reset, then turnInputon.
 */
using UnityEngine;
using System.Collections;

public class opponenethandler : MonoBehaviour {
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
	public Texture [] oppoGrpFlags;
	int levelnum;
	// Use this for initialization
	void Start () {
	// Start needs a HandleFormation on this GameObject and at least one opponent-tagged object,
	// since opponents[0] is read. Saved keys default to 0 when absent.
	levelnum=PlayerPrefs.GetInt("levelnum",0);	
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
		// Wraps counter to 0 once it passes the last formation. For example, with 3 formations a
		// saved FormAI of 3 places formation 0 and leaves counter at 1.
		if (counter < GetComponent<HandleFormation> ().jagged.Length) {
			counter = counter;
		} else if (counter >= GetComponent<HandleFormation> ().jagged.Length) {
			counter = 0;
		}
		
		moveposition ();
		
	}
	void setflagsAI(){
		// Levels 4, 5 and 6 map to oppoGrpFlags[0], [1] and [2]; any other level leaves the
		// materials as they are.
		if(levelnum==4){
			for(int i=0;i<opponents.Length;i++){
			opponents [i].GetComponent<MeshRenderer>().material.mainTexture = oppoGrpFlags [0];
			}
		}
		else if(levelnum==5){
			for(int i=0;i<opponents.Length;i++){
			opponents [i].GetComponent<MeshRenderer>().material.mainTexture = oppoGrpFlags [1];
			}
			}
		else if(levelnum==6){
			for(int i=0;i<opponents.Length;i++){
			opponents [i].GetComponent<MeshRenderer>().material.mainTexture = oppoGrpFlags [2];
			}
		}	
	}
	void moveposition(){
		// Slot i of the formation moves opponents[i], so there must be at least as many opponents
		// as slots. Afterwards counter points at the next formation.
		for (int i = 0; i < GetComponent<HandleFormation> ().jagged [counter].formations.Length; i++) {
			opponents [i].transform.position = GetComponent<HandleFormation> ().jagged [counter].formations [i].transform.position;
		}
		counter++;

	}

	IEnumerator movePosition(){
		
		float timeinseconds = 0; 
		while(true){
			

			// Each frame moves every piece by Time.deltaTime*3 of its remaining gap, so it eases
			// in. The loop stops once opponents[0] reaches its slot under Unity's approximate
			// Vector3 equality, then advances counter.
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
	
	void FixedUpdate () {

	}

	public void AI(){
		for (int i = 0; i<opponents.Length; i++) {
			// Keeps the opponent whose opponent-to-ball vector makes the widest angle with the
			// post-to-ball vector, i.e. the one lined up most nearly behind the ball toward
			// playerpost. Ties keep the earlier pick, and if no angle exceeds 0 the previous
			// opponent stays.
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
		// dotpr is the cosine of that angle, from -1 (directly behind the ball toward the post) up
		// to 1.
		dotpr = Vector3.Dot (firpos.normalized,Secpos.normalized);
		forcdir = firpos;
		forcdir.Normalize ();
		// A negative cosine adds a bias to x: -0.6 becomes -1.1, adding 0.11, and -0.3 also
		// becomes -1.1. Overall the bias adds 0.08 to 0.15 to x before scaling by 50.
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
		// Resets the running angle so the next AI() call compares from zero.
		angle = 0;
		gamehandler.GetComponent<gamehandler> ().turnInputon ();

	}

	void playerturnon(){
		// Hands the turn to the player; this is reached only after an impulse is applied.
		gamehandler.GetComponent<gamehandler> ().enableringsPlayer ();
		gamehandler.GetComponent<gamehandler> ().disableringsOpponent ();
		gamehandler.GetComponent<gamehandler> ().playerturn = true;
		gamehandler.GetComponent<gamehandler> ().timereset ();
	}
}
