/*
 * Destroys whatever enters this trigger, and costs the linked FastGameScript a life when the
 * object is an otter showing neither happy sprite.
 */
using UnityEngine;

public class FastCleanUp : MonoBehaviour {

	public FastGameScript fastGameScript;
	public Sprite happyOtter;
	public Sprite fastHappyOtter;

	void OnTriggerEnter2D(Collider2D other){

		if (other.gameObject.tag == "Otter") {
			SpriteRenderer otterRenderer = other.gameObject.GetComponent<SpriteRenderer> ();
			if (otterRenderer.sprite != happyOtter && otterRenderer.sprite != fastHappyOtter) {
				fastGameScript.lives--;
			}
		}
		Destroy (other.gameObject);
	}
}
