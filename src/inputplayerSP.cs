using UnityEngine;

/// <summary>
/// One per piece in scenes driven by GameHandlerSP: press, drag to aim, release to flick.
/// </summary>
public class inputplayerSP : MonoBehaviour {

    private bool onplayer;
    private Vector3 firpos; // first position of mouse
    private Vector3 Secpos; // second position of mouse
    private Vector3 forcdir;
    private Rigidbody rb;
    public float timesforce; // multiply force by this to add force to the ball
    public GameObject gamehandler;
    private GameObject child;
    private float draging; // force of the drag based on ensity 
    private Vector3 forangle;
    private Vector3 forDot;
    private AudioSource audiohit;
    // Use this for initialization
    void Start () {
        child = transform.GetChild(0).gameObject;
        onplayer = false;
        rb = GetComponent<Rigidbody>();
        child.gameObject.SetActive(false);
         // forangle is the screen's up axis and forDot its right axis, in pixels. They are used to
         // aim the arrow.
         forangle = Camera.main.ViewportToScreenPoint(new Vector3(0f,1f,0f)) - Camera.main.ViewportToScreenPoint(new Vector3(0f,0f,0f));
        forDot = Camera.main.ViewportToScreenPoint(new Vector3(1f, 0f, 0f)) - Camera.main.ViewportToScreenPoint(new Vector3(0f, 0f, 0f));
    }
	
	// Update is called once per frame
	void Update () {
        hitBall();
	}
    public void hitBall() //to call when needed to add force to the ball
    {
        if (onplayer && gamehandler.GetComponent<GameHandlerSP>().playerturn && Input.GetMouseButtonUp(0)) //if the player's shooting and the player is on mouse
        {
            Secpos = Input.mousePosition;
            // direction player shooting 
            forcdir = Secpos - firpos;
            // Only drags of at least a pixel are made unit length, so draging alone sets the
            // strength.
            if (forcdir.magnitude >= 1f)
            {
                forcdir.Normalize();
            }
            // add force
            rb.AddForce(new Vector3(forcdir.x, 0f, forcdir.y) * timesforce * -draging, ForceMode.Impulse);
            child.gameObject.SetActive(false);
            onplayer = false; //cant shoot twice
            // Control passes to the other side 3 s after the shot, once pieces have moved.
            Invoke("playerturnoff", 3f);
            // Blocks input on all pieces until the next player turn.
            gamehandler.GetComponent<GameHandlerSP>().turnInputoff(); //cannot shoot until players turn is on
            gamehandler.GetComponent<GameHandlerSP>().disableringsPlayer(); //disable player's rings
            gamehandler.GetComponent<GameHandlerSP>().enableringsOpponent(); //enable opponent's rings
        }
    }
    void OnMouseDown()
    {
        if (enabled)//if input is on
        {
            onplayer = true;
            firpos = Input.mousePosition;
            child.gameObject.SetActive(true);
        }
    }
    void OnMouseDrag()//while mouse is being dragged
    {
        if (enabled)//if input is on
        {
            Vector3 mousepos = Input.mousePosition;
            Vector3 arrowpos = Camera.main.WorldToScreenPoint(child.transform.position); //position of chlld/ shooting arrow
            Vector3 forDir = mousepos - arrowpos;
            // calculate intensity of drag
            // clamp values between 0.1 and 0.8 
            draging = Mathf.Clamp((forDir / 400f).magnitude, 0.1f, 0.8f);
            //get scale of the child
            child.transform.localScale = Vector3.Lerp(child.transform.localScale, new Vector3(draging * 5f, draging * 5f, draging * 5f), 0.5f);
            float angle = Vector3.Angle(forangle, forDir);// angle between forDir and forangle
            forDot = forDot.normalized;
            forDir = forDir.normalized;
            float dott = Vector3.Dot(forDot, forDir);
            // Angle is unsigned. The extra 180 points the arrow back from the drag, and the dot
            // sign against screen right picks the rotation direction.
            angle += 180;
            if (dott < 0f)
            {
                child.transform.rotation = Quaternion.AngleAxis(-angle, child.transform.up);//set child rotation
            }
            else if (dott >= 0f)
            {
                child.transform.rotation = Quaternion.AngleAxis(angle, child.transform.up);//set child rotation
            }
        }
    }
    void playerturnoff()
    {
        gamehandler.GetComponent<GameHandlerSP>().playerturn = false;
        gamehandler.GetComponent<GameHandlerSP>().timereset();
    }
    
}
