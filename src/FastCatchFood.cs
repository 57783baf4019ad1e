/*
 * Handles what the catcher touches. Food adds a point, a life item adds a life, and anything else
 * costs a life unless a hit was just taken. Each catch plays its own clip at a random volume and a
 * randomly raised pitch, and the touched object is destroyed on every path. A hit starts a
 * one-second invulnerable window: the collider is off and the sprite flashes until
 * ResetInvulnerability ends it. Score and lives are held on the linked FastClamCatch, which reads
 * them each physics step.
 */
using UnityEngine;
using System.Collections;

public class FastCatchFood : MonoBehaviour {

	public FastClamCatch gameScript;

	public Color normal;
	public Color white;

	private float volLowRange = 0.75f;
	private float volHighRange = 1.0f;

	/// <summary>
	/// Pitch is set in semitones, 2^(n/12) for n in [3, 8), so it runs from about 1.19 to 1.59
	/// times normal.
	/// </summary>
	private float pitchLowRange = 3f;
	private float pitchHighRange = 8f;

	public AudioClip catchFood;
	public AudioClip catchLife;
	public AudioClip catchBad;

	private AudioSource source;

	/// <summary>
	/// Set for one second after a hit so that no further damage lands until ResetInvulnerability
	/// clears it.
	/// </summary>
	private bool invincible;

	void Awake() {
		source = GetComponent<AudioSource>();
	}


	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Food") {
			float vol = Random.Range(volLowRange, volHighRange);
			float semitone = Mathf.Pow(2, 1f/12f);
			source.pitch = Mathf.Pow(semitone, Random.Range (pitchLowRange, pitchHighRange));
			source.PlayOneShot (catchFood, vol);
			gameScript.score+=1;
		} else if (other.gameObject.tag == "Life") {
			float vol = Random.Range(volLowRange, volHighRange);
			float semitone = Mathf.Pow(2, 1f/12f);
			source.pitch = Mathf.Pow(semitone, Random.Range (pitchLowRange, pitchHighRange));
			source.PlayOneShot (catchLife, vol);
			gameScript.lives+=1;
		} else if (!invincible){ 
			float vol = Random.Range(volLowRange, volHighRange);
			float semitone = Mathf.Pow(2, 1f/12f);
			source.pitch = Mathf.Pow(semitone, Random.Range (pitchLowRange, pitchHighRange));
			source.PlayOneShot (catchBad, vol);
			gameScript.lives -= 1;
			invincible = true;
			// Turning the collider off keeps any trigger from firing during the window. Starting
			// the coroutine by name lets ResetInvulnerability stop it by the same name.
			GetComponent<CapsuleCollider2D> ().enabled = false;
			StartCoroutine ("DamageIndicator");
			Invoke ("ResetInvulnerability", 1f);
		}

		Destroy (other.gameObject);
	}

	void ResetInvulnerability(){ 

		invincible = false;
		StopCoroutine ("DamageIndicator");
		// The color is restored because the coroutine may have been stopped while the sprite was
		// white.
		GetComponent <SpriteRenderer> ().color = normal;
		GetComponent<CapsuleCollider2D> ().enabled = true;
	}

	/// <summary>
	/// Alternates normal and white every 0.1 s while invincible, so the one-second window gives
	/// about five flashes.
	/// </summary>
	IEnumerator DamageIndicator(){ 
		while (invincible) {
			GetComponent <SpriteRenderer> ().color = normal;
			yield return new WaitForSeconds (0.1f);
			GetComponent <SpriteRenderer> ().color = white;
			yield return new WaitForSeconds (0.1f);
		}
	}
}
