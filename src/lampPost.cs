/*
 * Makes a street light tagged StreetLight fall under physics once this object hits it.
 */
using UnityEngine;

public class lampPost : MonoBehaviour {

	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.CompareTag("StreetLight"))
		{
			collision.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		}
	}
}
