/*
 * Reacts to objects entering this catcher's trigger and updates the linked ClamCatch. Food adds a
 * point and a life pickup adds a life. Anything else costs a life, unless a hit was already taken
 * in the last second. Every object that enters is destroyed, even one that is ignored during that
 * second. A damaging hit turns on invincibility, disables this object's CapsuleCollider2D, starts
 * a flashing coroutine and schedules ResetInvulnerability one second later, which undoes all
 * three.
 */
using UnityEngine;
using System.Collections;
using System;

public class CatchFood : MonoBehaviour 
{
	
	public ClamCatch gameScript;
	public Color normal;
	public Color white;

	public AudioClip catchFood,catchLife,catchBad;

	AudioSource source;

	bool invincible;

	float volLowRange = .75f;
	float volHighRange = 1f;
	float pitchLowRange = 3f;
	float pitchHighRange = 8f;


	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Food") {

			float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
			float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

			// Each sound gets a random volume and a pitch of 2^(n/12), where n is random between 3
			// and 8, giving about 1.19 to 1.59.
			source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
			source.PlayOneShot (catchFood, vol);

			gameScript.score++;

		} else if (other.gameObject.tag == "Life") {

			float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
			float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

			source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
			source.PlayOneShot (catchLife, vol);	
			
			gameScript.lives++;
		} else if (!invincible) {
			
			float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
			float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

			source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
			source.PlayOneShot (catchBad, vol);

			gameScript.lives--;
			invincible = true;
			GetComponent<CapsuleCollider2D> ().enabled = false;
			StartCoroutine ("DamageIndicator");
			// The coroutine is started by name so that the name-based StopCoroutine in
			// ResetInvulnerability can stop it.
			Invoke ("ResetInvulnerability", 1);

		}

		Destroy (other.gameObject);
	}

	void ResetInvulnerability()
	{
		invincible = false;
		StopCoroutine ("DamageIndicator");
		// The coroutine may be stopped while on its white frame, so the normal color is set again
		// explicitly.
		GetComponent<SpriteRenderer>().color = normal;

		GetComponent<CapsuleCollider2D>().enabled = true;
	}

	IEnumerator DamageIndicator()
	{
		// The color flips between normal and white every 0.1 seconds, so about five flashes fit in
		// the one-second window.
		while (invincible)
		{
			GetComponent<SpriteRenderer>().color = normal;
			yield return new WaitForSeconds (0.1f);
			GetComponent<SpriteRenderer> ().color = white;
			yield return new WaitForSeconds (0.1f);
		}
	}
}
