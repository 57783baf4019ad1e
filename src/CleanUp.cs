/*
 * Destroys whatever enters this trigger. An otter that enters without a happy or fast-happy sprite
 * first costs the linked GameScript one life.
 */
using UnityEngine;

public class CleanUp : MonoBehaviour
{
	public GameScript gameScript;

	public Sprite happyOtter;
	public Sprite fastHappyOtter;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Otter") {
			SpriteRenderer otter = other.gameObject.GetComponent<SpriteRenderer> ();

			if (otter.sprite == happyOtter || otter.sprite == fastHappyOtter) {
			} else {
				gameScript.lives--;
			}
		}
		Destroy(other.gameObject);
	}
}
