/*
 * Every half second, starting after 0.1 seconds, turns on one random child object and turns it off
 * 0.1 seconds later.
 */
using UnityEngine;

public class CameraFlashes : MonoBehaviour {

	private GameObject currFlash;

	// Use this for initialization
	void Start ()
    {

        InvokeRepeating("Flash", 0.1f, 0.5f);
	}

    private void Flash()
    {
        currFlash = transform.GetChild(UnityEngine.Random.Range(0, transform.childCount)).gameObject;
        currFlash.SetActive(true);
        Invoke("HideFlash",0.1f);
    }

    private void HideFlash()
    {
        currFlash.SetActive(false);
    }

}
