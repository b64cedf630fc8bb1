/*
 * Sets up a turn-based match by applying the saved sound setting, gathering tagged player and
 * opponent objects with their child "ring" markers, placing players in a saved formation, giving
 * them a saved flag texture, and resetting the ball. Each physics step it advances a shared turn
 * timer: the player's turn lasts 10 seconds and the AI's 5, and the scene's AI handler is called
 * on every step of the AI turn. Each turn change swaps which side's rings are shown and zeroes the
 * timer. Other scripts call footballpos, moveposition, timereset and the input and ring toggles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gamehandler : MonoBehaviour {

    public GameObject football;

    public Transform startpos;
    private Rigidbody rb;
    private GameObject[] players;
    public bool playerturn;
    private float time;

    public GameObject opponenthandler;
    private GameObject[] ringsPlayer;
    private GameObject[] oppponents;
    private GameObject[] ringsOpponent;
    private int counter;
    private int counterflags;
    public Texture[] flagsP;
    private string scenename;
    private int vol;
    

	// Use this for initialization
	void Start () {

        vol = PlayerPrefs.GetInt("SoundSetting", 1);
        // Any saved value other than 0 or 1 leaves the current volume unchanged.
        if (vol == 0)
        {
            AudioListener.volume = 0;
        }
        else if (vol == 1)
        {
            AudioListener.volume = 1;
        }
        Scene scene = SceneManager.GetActiveScene();
        scenename = scene.name;
        // counter selects the entry of HandleFormationP's jagged array that moveposition uses, and
        // counterflags selects the texture in flagsP.
        counter = PlayerPrefs.GetInt("FormP", 0);
        counterflags = PlayerPrefs.GetInt("flagP", 0);
        time = 0; //reset time
        oppponents = GameObject.FindGameObjectsWithTag("opponent");
        // rb must be fetched before footballpos, which zeroes its velocities.
        rb = football.GetComponent<Rigidbody>(); 
        footballpos();
        players = GameObject.FindGameObjectsWithTag("Player");
        // The ring arrays run parallel to the tagged objects, and each tagged object needs a
        // direct child named "ring".
        ringsPlayer = new GameObject[players.Length];
        ringsOpponent = new GameObject[oppponents.Length];
        for(int i = 0; i < players.Length; i++)
        {
            ringsPlayer[i] = players[i].transform.Find("ring").gameObject; 
        }
        for (int i = 0; i < oppponents.Length; i++)
        {
            ringsOpponent[i] = oppponents[i].transform.Find("ring").gameObject;
        }
        
        setflagsPlayer();
        moveposition();//starting position
        // Both ring sets start hidden, and the player's show only if playerturn was already true
        // at start.
        disableringsPlayer();
        disableringsOpponent();
        if(playerturn)
        {
            enableringsPlayer();
        }
	}
    public void moveposition() //move players to starting positions
    {
        // The loop runs over the formation's markers, so players must hold at least that many
        // objects.
        for(int i = 0; i < GetComponent<HandleFormationP>().jagged[counter].formations.Length; i++)
        {
            players[i].transform.position = GetComponent<HandleFormationP>().jagged[counter].formations[i].transform.position;
        }
    }
    private void setflagsPlayer()
    {
        for(int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<MeshRenderer> ().material.mainTexture = flagsP[counterflags];
        }
    }
	// Update is called once per frame
	void FixedUpdate () {
        // Running in FixedUpdate means time grows by the fixed step, so a 0.02-second step gives
        // the player 500 steps.
        if(playerturn)
        {
            playersturn();
        }
        else if(!playerturn)
        {
            AIturn();
        }
	}
    public void disableringsPlayer() 
    {
        for (int i = 0; i < ringsPlayer.Length; i++)
        {
            ringsPlayer[i].gameObject.SetActive(false);
        }
    }
    public void disableringsOpponent()
    {
        for (int i = 0; i < ringsOpponent.Length; i++)
        {
            ringsOpponent[i].gameObject.SetActive(false);
        }
    }
    public void enableringsPlayer()
    {
        for (int i = 0; i < ringsPlayer.Length; i++)
        {
            ringsPlayer[i].gameObject.SetActive(true);
        }
    }
    public void enableringsOpponent()
    {
        for (int i = 0; i < ringsOpponent.Length; i++)
        {
            ringsOpponent[i].gameObject.SetActive(true);
        }
    }
    public void footballpos() //move football to starting position and zero its rotation
    {
        // Velocities are cleared before the ball is moved so it does not keep moving from the
        // reset position.
        rb.velocity = new Vector3(0f, 0f, 0f);//thus ball stops
        rb.angularVelocity = new Vector3(0f, 0f, 0f);//this stops the rotation .
        football.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0)); //set quaternion values to 0 
        //rotation is zeroed
        football.transform.position = startpos.position;//ball moves back to the start position
    }
    public void turnInputoff()
    {
        for (int i = 0; i < players.Length; i++ )
        {
            // Every Player-tagged object must carry an inputplayer component; disabling it makes
            // its mouse handlers ignore input.
            players[i].GetComponent<inputplayer>().enabled = false;
        }
    }
    public void turnInputon()
    {
        for(int i = 0; i < players.Length; i++)    
        {
            players[i].GetComponent<inputplayer>().enabled = true;
        }
    }
    public void playersturn() //method called when player plays
    {
        time += Time.deltaTime;
        if(time < 10) //within 10 seconds of the player's turn
        {
            if(!playerturn)
            {
                playerturn = true;
            }
        }
        else if (time >= 10) // 10 seconds is over
        {
            // When 10 seconds pass, the turn passes to the AI, rings swap, and the timer restarts
            // so AIturn counts its 5 seconds from zero.
            if (playerturn)
            {
                playerturn = false;
            }
            enableringsOpponent();
            disableringsPlayer();
            timereset();
        }
        
    }
    public void AIturn() //method called when AI plays
    {
        
        time += Time.deltaTime;
        
        // AI() is called on every fixed step of the first 5 seconds, not once; in a scene with no
        // matching name, the turn still returns to the player when time runs out.
        if(time < 5)//within 5 seconds of AI's turn
        {
            if(playerturn)
            {
                playerturn = false;
            }
            if(scenename == "levelQualifier")
            {
                opponenthandler.GetComponent<opponenethandlerQualifier>().AI();
            }
            else if(scenename == "levelGroup")
            {
                opponenthandler.GetComponent<opponenethandler>().AI();
            }
            else if (scenename == "levelKnockout")
            {
                opponenthandler.GetComponent<opponenethandlerExpert>().AI();
            }
        }
        else if(time >= 5)
        {
            // After 5 seconds control returns to the player, the player's rings show, and the
            // timer restarts.
            if(!playerturn)
            {
                playerturn = true;
            }
            enableringsPlayer();
            disableringsOpponent();
            timereset();
        }
        
    }
    public void timereset()
    {
        time = 0;
    }
}
