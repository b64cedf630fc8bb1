/*
 * Handles a goal trigger. When the ball enters, it credits a side through MenuHandler according to
 * this object's tag, plays the goal sound at full volume, shows a message, and one second later
 * resets the ball, the players and the scene's opponent formation. Players and opponents inside
 * the trigger are pushed along transform.right, and once the ball leaves, the volume drops and the
 * message hides after half a second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class goal : MonoBehaviour {

    public GameObject gamehandler;
    private GameObject opponentHandler;
    private string scenename;
    private AudioSource audiogoal;
    public GameObject text;
	void Start () {
        // The opponent handler is looked up by tag once, so setpos uses whichever object held that
        // tag at start.
        opponentHandler = GameObject.FindGameObjectWithTag("opponentHandler");
        Scene scene = SceneManager.GetActiveScene();
        scenename = scene.name;
        audiogoal = gamehandler.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider other)
    {
        // check whether the goal is hit
        if (other.tag == "football")
        {
            // IF POST PLAYER AI GOAL AND TO ADD SCORE
            if (transform.tag == "PostAI") 
            {
                // A ball in the AI's post scores for the player, and a ball in the player's post
                // scores for the AI.
                gamehandler.GetComponent<MenuHandler>().PlayerScore();
            }
            else if (transform.tag == "PostPlayer")
            {
                gamehandler.GetComponent<MenuHandler>().AIScore();
            }
            // The one-second delay leaves the ball in the net before everything is reset.
            Invoke("setpos", 1f);
            audiogoal.volume = 1;
            text.gameObject.SetActive(true);

        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" || other.tag == "opponent")
        {
            // An impulse of 0.5 is added on every physics step a player or opponent stays inside
            // the trigger.
            other.GetComponent<Rigidbody>().AddForce(transform.right * 0.5f, ForceMode.Impulse);
        }
        else if(other.tag == "football")
        {
          audiogoal.volume = 1;
        }
    }
    void OnTriggerExit(Collider other)//when ball goes out lower the audio volume
    {
        if(other.tag == "football")
        Invoke("slowvol", 0.5f);//lowers the volume after a delay
    }
    void slowvol()
    {
        // The goal sound settles at 0.32 rather than going silent.
        audiogoal.volume = 0.32f;
        text.gameObject.SetActive(false);
    }
    void setpos()
    {
        gamehandler.GetComponent<gamehandler>().footballpos();
        gamehandler.GetComponent<gamehandler>().moveposition();
        // Scene names are matched as in gamehandler, and other scenes reset only the ball and
        // players.
        if (scenename == "levelQualifier")
        {
            opponentHandler.GetComponent<opponenethandlerQualifier>().setformation();
        }
        else if (scenename == "levelGroup")
        {
            opponentHandler.GetComponent<opponenethandler>().setformation();
        }
        else if (scenename == "levelKnockout")
        {
            opponentHandler.GetComponent<opponenethandlerExpert>().setformation();
        }

    }
}
