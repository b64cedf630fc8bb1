/*
 * Goal trigger: when the football enters, the goal's tag decides whether the player or the AI
 * scores through MenuHandler, the goal sound goes to full volume and a message appears. One second
 * later setpos puts the ball, player pieces and opponent pieces back in formation.
 */
using UnityEngine;

public class GoalSP : MonoBehaviour {
    public GameObject gamehandler;
    private GameObject opponentHandler;
    private AudioSource audiogoal;
    public GameObject text;

	void Start () {
        opponentHandler = GameObject.FindGameObjectWithTag("opponentHandler");
        audiogoal = this.gamehandler.GetComponent<AudioSource>();
    }
	
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "football")
        {
            if (transform.tag == "PostAI")
            {
                this.gamehandler.GetComponent<MenuHandler>().PlayerScore();
            }
            else if (transform.tag == "PostPlayer")
            {
                this.gamehandler.GetComponent<MenuHandler>().AIScore();
            }
            Invoke("setpos", 1f);
            audiogoal.volume = 1f;
            text.gameObject.SetActive(true);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" || other.tag == "opponent")
        {
            // Pieces inside the goal get an impulse of 0.5 along the goal's right axis on every
            // physics step they stay.
            other.GetComponent<Rigidbody>().AddForce(transform.right * 0.5f, ForceMode.Impulse);
        }
        else if (other.tag == "football")
        {
            audiogoal.volume = 1f;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "football") {
            // Half a second after the ball leaves, the volume drops back to 0.32 and the message
            // hides.
            Invoke("slowvol", 0.5f);
        }
    }

    void slowvol()
    {
        audiogoal.volume = 0.32f;
        text.gameObject.SetActive(false);
    }

    void setpos()
    {
        this.gamehandler.GetComponent<GameHandlerSP>().footballpos();
        this.gamehandler.GetComponent<GameHandlerSP>().moveposition();
        opponentHandler.GetComponent<opponenethandlerSP>().setformation();
    }
}
