/*
 * On start it reads the saved level and, for levels 7 to 9, copies the flag texture of the team
 * image held by StoreHandler onto every opponent piece. It then snaps the pieces into a
 * HandleFormation formation. AI() picks the opponent best lined up behind the football toward
 * playerpost and applies an impulse; a positive alignment also checks the ball's x against both
 * posts. Unlike opponenethandler and opponenethandlerSP, the turn is always handed to the player
 * afterwards through the gamehandler component, even when no branch fires, and the shared angle
 * field is then zeroed.
 */
using UnityEngine;
using UnityEngine.UI;

public class opponenethandlerExpert : MonoBehaviour {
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
	public GameObject post;
	public GameObject gamehandler;
	int counterflags;
	public Texture [] flagsP;
	int levelnum;
	Image oppoflags;
	Texture opponentFlags;
	// Use this for initialization
	void Start () {
	// Start needs a HandleFormation on this GameObject and at least one opponent-tagged object,
	// since opponents[0] is read. Saved keys default to 0.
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
		// Wraps counter to 0 past the last formation. For example, with 3 formations a saved
		// FormAI of 5 places formation 0 and leaves counter at 1.
		if (counter < GetComponent<HandleFormation> ().jagged.Length) {
			counter = counter;
		} else if (counter >= GetComponent<HandleFormation> ().jagged.Length) {
			counter = 0;
		}
		
		moveposition ();
		
	}
	void moveposition(){
		// Slot i moves opponents[i], so there must be at least as many opponents as slots. counter
		// then points at the next formation.
		for (int i = 0; i < GetComponent<HandleFormation> ().jagged [counter].formations.Length; i++) {
			opponents [i].transform.position = GetComponent<HandleFormation> ().jagged [counter].formations [i].transform.position;
		}
		counter++;
		
	}
void setflagsAI(){
		// Uses the flagsP texture whose name equals the name of the sprite the StoreHandler image
		// shows.
		if(levelnum==7){
			// Level 7 takes the first knockoutteams entry; levels 8 and 9 below use
			// Semifianlopponent[0] and finalopponent. Other levels leave materials unchanged.
			oppoflags=StoreHandler.knockoutteams [0].GetComponent<Image> ();
			for( int i=0;i<flagsP.Length;i++){
				// The scan does not stop at a hit, so the last matching texture wins. With no
				// match, opponentFlags keeps its prior value, which is null on first use.
				if(flagsP[i].name == oppoflags.sprite.name){
					opponentFlags=flagsP[i];
				}}
			for(int j=0;j<opponents.Length;j++){
				opponents [j].GetComponent<MeshRenderer>().material.mainTexture = opponentFlags;
			}
			}
	else if(levelnum==8){
			oppoflags=StoreHandler.Semifianlopponent[0];
			for( int i=0;i<flagsP.Length;i++){
				if(flagsP[i].name == oppoflags.sprite.name){
					opponentFlags=flagsP[i];
				}}
			for( int i=0;i<opponents.Length;i++){
				opponents [i].GetComponent<MeshRenderer>().material.mainTexture = opponentFlags;
			}
			}
		else if(levelnum==9){
			oppoflags = StoreHandler.finalopponent;
			for( int i=0;i<flagsP.Length;i++){
				if(flagsP[i].name == oppoflags.sprite.name){
					opponentFlags=flagsP[i];
				}}
			for(int i=0;i<opponents.Length;i++){
				opponents [i].GetComponent<MeshRenderer>().material.mainTexture = opponentFlags; 
			}
			}
	}
	public void AI(){
		for (int i = 0; i<opponents.Length; i++) {
			// Keeps the opponent whose opponent-to-ball vector makes the widest angle with the
			// post-to-ball vector, so the one lined up most nearly behind the ball toward
			// playerpost. Ties keep the earlier pick.
			if(Vector3.Angle (football.transform.position-opponents [i].transform.position,football.transform.position - playerpost.transform.position)> angle){
				angle = Vector3.Angle (football.transform.position-opponents [i].transform.position,football.transform.position - playerpost.transform.position);
				opponent = opponents [i];
			}
			else{
				angle = angle;
				opponent = opponent;
			}
		}

				firpos = football.transform.position - opponent.transform.position;
				Secpos=football.transform.position - playerpost.transform.position;
				// dotpr is the cosine of that angle, from -1 (directly behind the ball toward the
				// post) up to 1.
				dotpr = Vector3.Dot (firpos.normalized,Secpos.normalized);
				forcdir = firpos;
				forcdir.Normalize ();
				// A negative cosine adds a bias to x: -0.6 becomes -1.1, adding 0.11, so x gains
				// 0.08 to 0.15 before scaling by 50.
				if (dotpr < 0 && dotpr != -1) {
					if (dotpr <= -0.5f) {
						dotpr = dotpr + -0.5f;
						
					} else if (dotpr > -0.5) {
						dotpr = dotpr + -0.8f;
					}
					
					opponent.GetComponent<Rigidbody> ().AddForce (new Vector3 (forcdir.x+ dotpr*-0.1f,forcdir.y,forcdir.z)*50f, ForceMode.Impulse);
					} else if (dotpr > 0) {
			// Within 2 units of either post in x, the shot goes along forcdir at 50. Whenever this
			// test fails, the next one always holds. The impulse is then the opponent-to-post
			// offset in x and z times 1.5.
			if(football.transform.position.x <playerpost.transform.position.x + 2 || football.transform.position.x > post.transform.position.x - 2){
				opponent.GetComponent<Rigidbody>().AddForce(new Vector3(forcdir.x,forcdir.y,forcdir.z)*50f, ForceMode.Impulse);
			}
			else if(football.transform.position.x > playerpost.transform.position.x + 1 || football.transform.position.x < post.transform.position.x - 1){
				// Example: post at x=10, z=0 and opponent at x=4, z=2 give an impulse of
				// (6,0,-2)*1.5 = (9,0,-3), with no height component.
				opponent.GetComponent<Rigidbody>().AddForce(new Vector3(post.transform.position.x-opponent.transform.position.x,0,post.transform.position.z-opponent.transform.position.z)*1.5f,ForceMode.Impulse);
			}
					} else if (dotpr == -1) {
						// A cosine of exactly -1 shoots straight along forcdir at 50. A cosine of
						// exactly 0 matches no branch and applies no impulse.
						opponent.GetComponent<Rigidbody>().AddForce(new Vector3(forcdir.x,forcdir.y,forcdir.z)*50f, ForceMode.Impulse);
					}
				// Runs on every path, so the turn passes to the player even when no impulse was
				// applied.
				playerturnon ();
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
