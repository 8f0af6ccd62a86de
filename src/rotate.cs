using UnityEngine;

public class rotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 0.5 degrees each frame about its own centre, so spin speed follows frame rate.
        this.transform.RotateAround(transform.position, -Vector3.forward, 0.5f);
	}
}
