using UnityEngine;

/// <summary>
/// Every callback is empty, so this component adds no behaviour.
/// </summary>
public class collision : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnCollisionEnter(Collision other)
    {
    }
}
