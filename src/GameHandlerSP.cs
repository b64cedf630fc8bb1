/*
 * Runs the single-player match: it places the football and the player's pieces, applies the saved
 * flag and formation, and alternates turns on a timer. FixedUpdate adds elapsed time to one shared
 * counter. The player's turn lasts 10 seconds and the opponent's lasts 5, with the opponent
 * handler's AI called during the opponent's turn. At each switch the counter resets and the ring
 * children show which side may move, while footballpos and moveposition are also called from
 * outside to restore the kickoff.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameHandlerSP : MonoBehaviour
{
    public GameObject football;
    public Transform startpos;
    private Rigidbody rb;

    private GameObject[] players;
    public bool playerturn;
    private float time;
    public GameObject opponenthandler;

    private GameObject[] ringsPlayer;
    private GameObject[] oppponents ;
    private GameObject[] ringsOpponent;

    private int counter;
    private int counterflags;

    public Texture[] flagsP;
    private string scenename;
    void Start () {
        // Both indices come from preferences saved by the menu; FormP picks an entry of
        // HandleFormationP.jagged and flagP a texture of flagsP.
        counter = PlayerPrefs.GetInt("FormP", 0);
        counterflags = PlayerPrefs.GetInt("flagP", 0);
        time = 0;
        oppponents = GameObject.FindGameObjectsWithTag("opponent");
        // rb must be set before footballpos, which clears its velocities.
        rb = football.GetComponent<Rigidbody>();
        footballpos();
        players = GameObject.FindGameObjectsWithTag("Player");

        ringsPlayer = new GameObject[players.Length];
        ringsOpponent = new GameObject[oppponents.Length];

        for (int i =0; i < players.Length; i++)
        {
            // Each tagged piece needs a direct child named ring, found once here and toggled by
            // the ring methods.
            ringsPlayer[i] = players[i].transform.Find("ring").gameObject;
        }

        for (int i = 0; i < oppponents.Length; i++)
        {
            ringsOpponent[i] =  oppponents[i].transform.Find("ring").gameObject;
        }

        setflagsPlayer();
        moveposition();
        // All rings start hidden and only the player's come back if the match opens on the
        // player's turn.
        disableringsPlayer();
        disableringsOpponent();

        if (playerturn)
        {
            enableringsPlayer();
        }
    }

    public void moveposition()
    {
        // Piece i goes to the position of formation slot i, so the formation needs no more slots
        // than there are player pieces.
        for (int i = 0; i < GetComponent<HandleFormationP>().jagged[counter].formations.Length; i++)
        {
            players[i].transform.position = GetComponent<HandleFormationP>().jagged[counter].formations[i].transform.position;
        }
    }

    void setflagsPlayer()
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<MeshRenderer>().material.mainTexture = flagsP[counterflags];
        }
    }
    private void FixedUpdate()
    {
        // playerturn picks which timer runs; each turn method flips it when its time is up.
        if (playerturn)
        {
            playersturn();
        }
        else if (!playerturn)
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

    public void footballpos()
    {
        // Stops all motion before moving the ball, so it rests at the start point with no
        // rotation.
        rb.velocity = new Vector3(0f, 0f, 0f);
        rb.angularVelocity = new Vector3(0.0f, 0.0f, 0.0f);
        football.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        football.transform.position = startpos.transform.position;
    }

    public void turnInputoff()
    {
        for (int i=0; i < players.Length; i++)
        {
            players[i].GetComponent<inputplayerSP>().enabled = false;
        }
    }

    public void turnInputon()
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<inputplayerSP>().enabled = true;
        }
    }

    public void playersturn()
    {
        time += Time.deltaTime;
        // Example: after 10 accumulated seconds control passes to the opponent, its rings appear,
        // the player's hide and the counter returns to 0.
        if (time < 10)
        {
            if (!playerturn)
            {
                playerturn = true;
            }
        }
        else if (time >= 10)
        {
            if (playerturn)
            {
                playerturn = false;
            }
            enableringsOpponent();
            disableringsPlayer();
            timereset();
        }
    }

    public void AIturn()
    {
        time += Time.deltaTime;
        if (time < 5)
        {
            if (playerturn)
            {
                playerturn = false;
            }
            // Called on every physics step for the whole 5-second turn, not once per turn.
            opponenthandler.GetComponent<opponenethandlerSP>().AI();
        }
        else if (time >= 5)
        {
            if (!playerturn)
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
