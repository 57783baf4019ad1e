/*
 * Destroys each object that enters this 2D trigger and logs its name.
 */
using UnityEngine;

public class FalloutCleanUp : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		Debug.Log ("I cleaned a " + other.gameObject);
		Destroy (other.gameObject);
	}
}
