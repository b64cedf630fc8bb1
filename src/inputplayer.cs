using UnityEngine;

/// <summary>
/// One per player piece: press on it, drag to aim, release to flick it.
/// </summary>
public class inputplayer : MonoBehaviour {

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
    // Use this for initialization
    void Start () {
        child = transform.GetChild(0).gameObject;
        onplayer = false;
        rb = GetComponent<Rigidbody>();
        child.gameObject.SetActive(false);
         // forangle is the screen's up axis and forDot its right axis, both in pixels. They turn
         // the drag into an arrow angle.
         forangle = Camera.main.ViewportToScreenPoint(new Vector3(0f,1f,0f)) - Camera.main.ViewportToScreenPoint(new Vector3(0f,0f,0f));
        forDot = Camera.main.ViewportToScreenPoint(new Vector3(1f, 0f, 0f)) - Camera.main.ViewportToScreenPoint(new Vector3(0f, 0f, 0f));
    }
	
	// Update is called once per frame
	void Update () {
        hitBall();
	}
    public void hitBall() //to call when needed to add force to the ball
    {
        if (onplayer && gamehandler.GetComponent<gamehandler>().playerturn && Input.GetMouseButtonUp(0)) //if the player's shooting and the player is on mouse
        {
            Secpos = Input.mousePosition;
            // direction player shooting 
            forcdir = Secpos - firpos;
            // Drags of a pixel or more become unit length, so only draging sets strength. Shorter
            // drags keep their smaller length.
            if (forcdir.magnitude >= 1f)
            {
                forcdir.Normalize();
            }
            // add force
            rb.AddForce(new Vector3(forcdir.x, 0f, forcdir.y) * timesforce * -draging, ForceMode.Impulse);
            child.gameObject.SetActive(false);
            onplayer = false; //cant shoot twice
            // The turn ends 3 s after the shot, letting pieces roll before the AI moves.
            Invoke("playerturnoff", 3f);
            // Input is turned off for every piece, not only this one.
            gamehandler.GetComponent<gamehandler>().turnInputoff(); //cannot shoot until players turn is on
            gamehandler.GetComponent<gamehandler>().disableringsPlayer(); //disable player's rings
            gamehandler.GetComponent<gamehandler>().enableringsOpponent(); //enable opponent's rings
        }
    }
    void OnMouseDown()
    {
        // Runs on every press and turns off collisions between layers 0 and 5 for the whole scene.
        Physics.IgnoreLayerCollision(0, 5);
        if (enabled)    //if input is on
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
            // Vector3.Angle is unsigned, 0 to 180. Adding 180 points the arrow away from the drag,
            // and the dot sign picks the rotation direction.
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
        gamehandler.GetComponent<gamehandler>().playerturn = false;
        gamehandler.GetComponent<gamehandler>().timereset();
    }
    
}
