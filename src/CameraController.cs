/*
 * Turns touches into taps on falling sprites and updates the GameScript found on myGUI. Awake
 * caches the AudioSource that every tap sound uses. Start positions the two side walls once, using
 * the camera's view width. Each frame, Update converts every touch to world space, but only a
 * touch in its Began phase casts a ray; the hit object's tag, and then its current sprite, decide
 * the outcome. A tap that scores or does damage swaps the sprite, which keeps the same object from
 * counting twice.
 */
using UnityEngine;
using System;
public class CameraController : MonoBehaviour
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
	/// Each tap sound picks a random volume from this range and a random shift of 3 to 8 semitones,
	/// which is applied through AudioSource.pitch.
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
				// Finger ids can go past the first five slots. The array grows to exactly fingerId
				// + 1 (id 7 gives a length of 8) and never shrinks.
				if (touch.fingerId >= touches.Length) Array.Resize (ref touches, touch.fingerId + 1);

				// The Vector3 world point is narrowed to a Vector2, dropping z, which suits the 2D
				// raycast below.
				touches[touch.fingerId] = Camera.main.ScreenToWorldPoint (touch.position);
				if (touch.phase == TouchPhase.Began) {
					// With a zero direction the ray acts as a point query: it returns the collider
					// that overlaps the touch point, if there is one.
					hit = Physics2D.Raycast (touches[touch.fingerId], Vector2.zero);
					if (hit.collider != null) {

						if (hit.transform.gameObject.tag == "Otter") {

							SpriteRenderer otter = hit.transform.gameObject.GetComponent<SpriteRenderer> ();

							// An otter that is already happy falls through with no sound and no
							// score, so repeated taps on it are ignored.
							if (otter.sprite == happyOtter || otter.sprite == fastHappyOtter) {	// took a happy otter
							} else if (otter.sprite == sadOtter) {				// took a sad otter


								float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
								float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

								// tuningNo is the equal-tempered semitone ratio 2^(1/12). Raising
								// it to a random 3 to 8 gives a pitch from about 1.19 (2^(3/12))
								// to about 1.59 (2^(8/12)).
								source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
								source.PlayOneShot (clickOtter, vol);

								SpriteRenderer newSprite = hit.transform.gameObject.GetComponent<SpriteRenderer> ();
								// After the switch to the happy sprite, the next tap on this otter
								// lands in the empty first branch and does not score again.
								newSprite.sprite = happyOtter;
								myGUI.GetComponent<GameScript> ().score++;

							} else if (otter.sprite == fastSadOtter) {			// took a fast sad otter
								
								float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
								float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

								source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
								source.PlayOneShot (clickOtter, vol);

								SpriteRenderer newSprite = hit.transform.gameObject.GetComponent<SpriteRenderer> ();
								newSprite.sprite = fastHappyOtter;
								// A fast sad otter is worth 5 points instead of 1.
								myGUI.GetComponent<GameScript> ().score = myGUI.GetComponent<GameScript> ().score + 5;

							}



						} else if (hit.transform.gameObject.tag == "Fish") {

							SpriteRenderer fish = hit.transform.gameObject.GetComponent<SpriteRenderer> ();
							if (fish.sprite == sadFish) {					// took a sad fish
								float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
								float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

								source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
								source.PlayOneShot (clickFish, vol);

								// Tapping a sad fish costs a life. The sprite then changes to mad,
								// so later taps on it match neither branch and cost nothing.
								myGUI.GetComponent<GameScript> ().lives--;

								SpriteRenderer newSprite = hit.transform.gameObject.GetComponent<SpriteRenderer> ();
								newSprite.sprite = madFish;
							} else if (fish.sprite == fastSadFish) {					// took a fast sad fish
								float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
								float tuningNo = (float)Math.Pow (2, 1.0 / 12.0);

								source.pitch = (float)Math.Pow (tuningNo, UnityEngine.Random.Range (pitchLowRange, pitchHighRange));
								source.PlayOneShot (clickFish, vol);

								myGUI.GetComponent<GameScript> ().lives--;

								SpriteRenderer newSprite = hit.transform.gameObject.GetComponent<SpriteRenderer> ();
								newSprite.sprite = madFastFish;
							}

						} else if (hit.transform.gameObject.tag == "Life") {

							float vol = UnityEngine.Random.Range (volLowRange, volHighRange);
							// No pitch is set here, so the life sound plays at whatever pitch the
							// last otter or fish tap left on the shared source.
							source.PlayOneShot (clickLife, vol);

							myGUI.GetComponent<GameScript> ().lives++;
							// The life pickup is removed outright rather than swapped, so it can
							// be collected only once.
							Destroy (hit.collider.gameObject);
						}
					}
				}

			}
		}
	}

	void createWalls(){

		Vector3 pos = Camera.main.transform.position;
		// This is half the world-space distance between the bottom-left and bottom-right screen
		// corners; for a view 10 units wide it is 5.
		screenSize.x = Vector2.Distance (Camera.main.ScreenToWorldPoint (new Vector2 (0, 0)), Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width, 0))) * 0.5f;

		// The walls sit at the camera's x plus or minus that half width, 4 units below the camera,
		// at zPosition. With the camera at x 0 and a 10-unit view they land at x 5 and -5. They
		// are placed once, from Start, and do not follow later camera moves or resizes.
		RightWall.transform.position = new Vector3 (pos.x + screenSize.x, pos.y-4f, zPosition);
		LeftWall.transform.position = new Vector3 (pos.x - screenSize.x, pos.y-4f, zPosition);



	}

}
