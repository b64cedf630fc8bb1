/*
 * Opponent controller whose shot is always a straight impulse. On start it tints every opponent
 * piece with a flag chosen by the saved level (0 to 3) and places the pieces in a HandleFormation
 * formation. AI() picks the piece best lined up behind the football toward playerpost and pushes
 * it along its direction to the ball at strength 50. The counter field walks
 * HandleFormation.jagged, and angle holds the best candidate only within one AI() call. Afterwards
 * the turn always passes to the player through the gamehandler component.
 */
using UnityEngine;

public class opponenethandlerQualifier : MonoBehaviour {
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
	public Texture [] oppoQualFlags;
	int levelnum;
	// Use this for initialization
	void Start () {
		// Start needs a HandleFormation on this GameObject and at least one opponent-tagged
		// object, since opponents[0] is read. Saved keys default to 0.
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
		// Wraps counter to 0 past the last formation. For example, with 2 formations a saved
		// FormAI of 2 places formation 0 and leaves counter at 1.
		if (counter < GetComponent<HandleFormation> ().jagged.Length) {
			counter = counter;
		} else if (counter >= GetComponent<HandleFormation> ().jagged.Length) {
			counter = 0;
		}
		
		moveposition ();
		
	}
void setflagsAI(){
		// levelnum 0 to 3 indexes oppoQualFlags directly; any other level leaves the materials
		// unchanged.
		if(levelnum==0){
			for(int i=0;i<opponents.Length;i++){
			opponents [i].GetComponent<MeshRenderer>().material.mainTexture = oppoQualFlags [0];
			}
		}
		else if(levelnum==1){
			for(int i=0;i<opponents.Length;i++){
			opponents [i].GetComponent<MeshRenderer>().material.mainTexture = oppoQualFlags [1];
			}
			}
		else if(levelnum==2){
			for(int i=0;i<opponents.Length;i++){
			opponents [i].GetComponent<MeshRenderer>().material.mainTexture = oppoQualFlags [2];
			}
		}
		else if(levelnum==3){
			for(int i=0;i<opponents.Length;i++){
			opponents [i].GetComponent<MeshRenderer>().material.mainTexture = oppoQualFlags [3];
			}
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
	
	System.Collections.IEnumerator movePosition(){
		
		float timeinseconds = 0; 
		while(true){
			
			
			// Each frame moves every piece by Time.deltaTime*3 of its remaining gap. The coroutine
			// ends once opponents[0] matches its slot under Unity's approximate Vector3 equality,
			// after advancing counter.
			timeinseconds +=Time.deltaTime;
			
			for(int i = 0;i<GetComponent<HandleFormation>().jagged[counter].formations.Length;i++){
				opponents[i].transform.position = Vector3.Lerp(opponents[i].transform.position,GetComponent<HandleFormation>().jagged[counter].formations[i].transform.position,Time.deltaTime*3);	
			}
			if(opponents[0].transform.position==GetComponent<HandleFormation>().jagged[counter].formations[0].transform.position){
				counter++;
			yield break;	
		}
		yield return null;
	}
	
}
	
	void FixedUpdate () {
		
	}
	
	public void AI(){
		for (int i = 0; i<opponents.Length; i++) {
			// Keeps the opponent whose opponent-to-ball vector makes the widest angle with the
			// post-to-ball vector, so the one most nearly behind the ball toward playerpost. Ties
			// keep the earlier pick.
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
		// forcdir is the unit direction from the chosen opponent to the ball, so the impulse is 50
		// along it whatever the distance.
		forcdir.Normalize ();
		opponent.GetComponent<Rigidbody>().AddForce(new Vector3(forcdir.x,forcdir.y,forcdir.z)*50f, ForceMode.Impulse);
		playerturnon ();
		// Resets the running angle so the next AI() call compares from zero.
		angle = 0;
		gamehandler.GetComponent<gamehandler> ().turnInputon ();

	}
	
	void playerturnon(){
		// Switches the gamehandler to the player's turn: player rings on, opponent rings off,
		// playerturn set, timer reset.
		gamehandler.GetComponent<gamehandler> ().enableringsPlayer ();
		gamehandler.GetComponent<gamehandler> ().disableringsOpponent ();
		gamehandler.GetComponent<gamehandler> ().playerturn = true;
		gamehandler.GetComponent<gamehandler> ().timereset ();
	}
}
