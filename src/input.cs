using UnityEngine;
using UnityEngine.SceneManagement;

public class input : MonoBehaviour
{
	
	private Vector3 firstPressPos;
	private Vector3 secondPressPos;
	private Vector3 currentSwipe;

	Rigidbody2D rb;

	// Use this for initialization
	void Start ()
	{
		// Null when this GameObject has no Rigidbody2D attached.
		rb = GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
        
	}
}
