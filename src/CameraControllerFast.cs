/*
 * Handles taps in the fast mode the same way CameraController does, except that every score and
 * life change goes to the FastGameScript component on myGUI. Awake caches the AudioSource and
 * Start places the side walls once. Update raycasts at each touch that has just begun. The hit
 * object's tag and current sprite decide whether to add points, take or give a life, play a sound
 * and swap the sprite. A scoring or damaging tap replaces the sprite, so a second tap on the same
 * object no longer matches any branch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class CameraControllerFast : MonoBehaviour
{
	public GameObject myGUI;
	public Sprite happyOtter;
	public Sprite sadOtter;
	public Sprite fastSadOtter;
	public Sprite fastHappyOtter;
	public Sprite sadFish;
	public Sprite madFish;
	public Sprite madFastFish;
	public Sprite fastSadFish;

	public AudioClip clickOtter,clickLife,clickFish;

	AudioSource source;

	RaycastHit2D hit;
	public GameObject RightWall;
	public GameObject LeftWall;

	public float zPosition;
	private Vector2 screenSize;

	/// <summary>
	/// These are the ranges for the random tap volume and for the random semitone shift (3 to 8)
	/// that Update turns into AudioSource.pitch.
	/// </summary>
	float volLowRange = .75f;
	float volHighRange = 1f;
	float pitchLowRange = 3f;
	float pitchHighRange = 8f;

	/// <summary>
	/// Indexed by fingerId; Update grows it when a higher finger id comes.
	/// </summary>
	Vector2[] touches  = new Vector2[5];
	public float colThickness = 4;

	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	void Start()
	{
		createWalls();

	}

	void Update(){

		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				// Resizing to fingerId + 1 makes room for any id past the fifth slot; for example,
				// id 5 grows the array to 6.
				if (touch.fingerId >= touches.Length) Array.Resize (ref touches, touch.fingerId + 1);

				touches[touch.fingerId] = Camera.main.ScreenToWorldPoint (touch.position);
				if (touch.phase == TouchPhase.Began) {
					// With Vector2.zero as the direction, the raycast tests only the touch point
					// itself.
					hit = Physics2D.Raycast (touches[touch.fingerId], Vector2.zero);
					if (hit.collider != null) {

						if (hit.transform.gameObject.tag == "Otter") {

							SpriteRenderer otter = hit.transform.gameObject.GetComponent<SpriteRenderer> ();

							// An otter that already shows a happy sprite is ignored: no sound and
							// no score.
							if (otter.sprite == happyOtter || otter.sprite == fastHappyOtter) {	// took a happy otter
							} else if (otter.sprite == sadOtter) {				// took a sad otter


								float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
								float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

								// 2^(1/12) raised to a value between 3 and 8 gives a pitch of
								// roughly 1.19 to 1.59.
								source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
								source.PlayOneShot (clickOtter, vol);

								SpriteRenderer newSprite = hit.transform.gameObject.GetComponent<SpriteRenderer> ();
								newSprite.sprite = happyOtter;
								// A plain sad otter adds 1 to FastGameScript.score, and the sprite
								// swap above stops a repeat.
								myGUI.GetComponent<FastGameScript> ().score++;

							} else if (otter.sprite == fastSadOtter) {			// took a fast sad otter

								float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
								float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

								source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
								source.PlayOneShot (clickOtter, vol);

								SpriteRenderer newSprite = hit.transform.gameObject.GetComponent<SpriteRenderer> ();
								newSprite.sprite = fastHappyOtter;
								// A fast sad otter adds 5 points.
								myGUI.GetComponent<FastGameScript> ().score = myGUI.GetComponent<FastGameScript> ().score + 5;

							}



						} else if (hit.transform.gameObject.tag == "Fish") {

							SpriteRenderer fish = hit.transform.gameObject.GetComponent<SpriteRenderer> ();
							if (fish.sprite == sadFish) {					// took a sad fish
								float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
								float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

								source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
								source.PlayOneShot (clickFish, vol);

								// Each kind of sad fish costs one life when tapped and then turns
								// mad, so tapping can take at most one life per fish.
								myGUI.GetComponent<FastGameScript> ().lives--;

								SpriteRenderer newSprite = hit.transform.gameObject.GetComponent<SpriteRenderer> ();
								newSprite.sprite = madFish;
							} else if (fish.sprite == fastSadFish) {					// took a fast sad fish

								float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
								float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

								source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
								source.PlayOneShot (clickFish, vol);

								myGUI.GetComponent<FastGameScript> ().lives--;

								SpriteRenderer newSprite = hit.transform.gameObject.GetComponent<SpriteRenderer> ();
								newSprite.sprite = madFastFish;
							}

						} else if (hit.transform.gameObject.tag == "Life") {

							float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
							// This sound keeps the pitch from the last otter or fish tap, if there
							// was one.
							source.PlayOneShot (clickLife, vol);

							myGUI.GetComponent<FastGameScript> ().lives++;
							// Destroying the life object stops it from being collected a second
							// time.
							Destroy (hit.collider.gameObject);
						}
					}
				}

			}
		}
	}

	void createWalls(){

		Vector3 pos = Camera.main.transform.position;
		// This is half the visible width in world units, measured along the bottom edge of the
		// screen.
		screenSize.x = Vector2.Distance (Camera.main.ScreenToWorldPoint (new Vector2 (0, 0)), Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width, 0))) * 0.5f;

		// The walls go 4 units below the camera at each edge of the view, for example at x ±5 for
		// a 10-unit-wide view centred on 0.
		RightWall.transform.position = new Vector3 (pos.x + screenSize.x, pos.y-4f, zPosition);
		LeftWall.transform.position = new Vector3 (pos.x - screenSize.x, pos.y-4f, zPosition);

	}

}
