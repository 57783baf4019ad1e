/*
 * Runs the otter round. Otters, fish and life items spawn at a random x at the top and are pushed
 * down, and FastCleanUp takes a life when an otter reaches it without a happy sprite. Spawning
 * works as in FastClamCatch: as the otter count crosses thresholds, more InvokeRepeating spawners
 * are stacked on, and at 50 fast otters and fast fish turn on. There is no steering; each physics
 * step refreshes the score and lives text and ends the round when lives drop below one. GameOver
 * and Restart both cancel spawners and destroy items tagged Otter, Fish and Life, and Restart
 * recreates the banner ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class FastGameScript : MonoBehaviour {

	public GameObject Otter;
	public GameObject FastOtter;
	public GameObject Fish;
	public GameObject FastFish;
	public GameObject Life;
	public GameObject LifeDisplay;
	public GameObject ScoreDisplay;
	public GameObject EndScoreDisplay;
	public GameObject HighScoreDisplay;
	public GameObject EndScoreDisplayPause;
	public GameObject HighScoreDisplayPause;
	public GameObject EndBg;
	public GameObject PauseBg;
	public GameObject TopPanel;

	/// <summary>
	/// Spawn x bounds are 45% of the screen's world width either side of x 0. The min is positive
	/// and the max negative, an order Random.Range accepts.
	/// </summary>
	private float minXLocation;
	private float maxXLocation;


	private float minFallSpeed = 200f;
	private float maxFallSpeed = 225f;
	private bool gameStart;
	/// <summary>
	/// Counts spawned otters, plain and fast, from 1. Whole steps keep the modulo checks exact.
	/// </summary>
	private float otterCount = 1f;
	private bool fastOtters;
	private bool fastFish;
	public int lives = 3;
	/// <summary>
	/// One-shot flags, so each threshold adds its spawners once per round.
	/// </summary>
	private bool AddSpawns10 = true;
	private bool AddSpawns20 = true;
	private bool AddSpawns50 = true;
	private bool AddSpawns100 = true;
	private bool AddSpawns150 = true;
	private bool AddSpawns200 = true;
	private bool AddSpawns300 = true;
	private bool AddSpawns500 = true;
	private bool AddSpawns1000 = true;
	public int score;
	private int highscore;
	private float originalY;
	private float floatStrength = 30f;
	public GameObject EndOtter;
	private BannerView bannerAd;


	// Use this for initialization
	void Start () {

		// This mode's best sits under its own key and reads as 0 until first saved.
		highscore = PlayerPrefs.GetInt ("High Score Fast");
		minXLocation = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)) , Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)))*0.45f;
		maxXLocation = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)) , Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)))*-0.45f;
		Restart ();
	}

	void FixedUpdate(){ 
		
		// FastCleanUp lowers lives through the public field. This step shows both values and ends
		// the round below one life.
		if (gameStart) {
			Text score_text = ScoreDisplay.GetComponent<Text> ();
			score_text.text = "" + score;

			Text life_text = LifeDisplay.GetComponent<Text> ();
			life_text.text = ": " + lives;

			if (lives < 1) {
				GameOver ();
			}

			//update scene every 10
			if ((otterCount % 10) == 0 && AddSpawns10) {
				InvokeRepeating ("CreateFish", 1f, 2.2f);
				InvokeRepeating ("CreateOtter", 1f, 2.1f);
				AddSpawns10 = false;
			} 
			//update scene every 20
			if ((otterCount % 20) == 0 && AddSpawns20) {
				InvokeRepeating ("CreateFish", 1f, 4.5f);
				InvokeRepeating ("CreateOtter", 1f, 4.4f);
				AddSpawns20 = false;
			} 
			//update scene every 50
			if ((otterCount % 50) == 0 && AddSpawns50) {
				InvokeRepeating ("CreateFish", 1f, 3.2f);
				InvokeRepeating ("CreateOtter", 1f, 3.1f);
				// From 50 on, the 5-in-99 fast branches in CreateOtter and CreateFish are active.
				fastOtters = true;
				fastFish = true;
				AddSpawns50 = false;
			} 
			//update scene every 100
			if ((otterCount % 100) == 0 && AddSpawns100) {		
				InvokeRepeating ("CreateFish", 1f, 4.7f);
				InvokeRepeating ("CreateOtter", 1f, 4.6f);
				AddSpawns100 = false;
			}
			//update scene every 150
			if ((otterCount % 150) == 0 && AddSpawns150) {
				InvokeRepeating ("CreateFish", 1f, 3.2f);
				InvokeRepeating ("CreateOtter", 1f, 3.1f);
				AddSpawns150 = false;
			} 
			//update scene every 200
			if ((otterCount % 200) == 0 && AddSpawns200) {
				InvokeRepeating ("CreateFish", 1f, 2.7f);
				InvokeRepeating ("CreateOtter", 1f, 2.6f);
				AddSpawns200 = false;
			} 
			//update scene every 300
			if ((otterCount % 300) == 0 && AddSpawns300) {
				InvokeRepeating ("CreateFish", 1f, 1.35f);
				InvokeRepeating ("CreateOtter", 1f, 1.25f);
				AddSpawns300 = false;
			} 
			//update scene every 500
			if ((otterCount % 500) == 0 && AddSpawns500) {
				InvokeRepeating ("CreateFish", 1f, 0.6f);
				InvokeRepeating ("CreateOtter", 1f, 0.5f);
				AddSpawns500 = false;
			} 
			//update scene every 1000
			if ((otterCount % 1000) == 0 && AddSpawns1000) {
				// At 1000, fast fish and fast otters get dedicated spawners.
				InvokeRepeating ("CreateFastFish", 1f, 0.5f);
				InvokeRepeating ("CreateFastOtter", 1f, 0.25f);
				AddSpawns1000 = false;
			} 
		} else {
			// After the round, EndOtter bobs by floatStrength around originalY.
			EndOtter.transform.position = new Vector3 (EndOtter.transform.position.x, originalY + Mathf.Sin (Time.time) * floatStrength, EndOtter.transform.position.z);
		}
	}

	/// <summary>
	/// Update keeps running at timeScale 0, so Escape is read here rather than in FixedUpdate.
	/// </summary>
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			PauseGame ();
		}
	}

	public void PauseGame(){
		Time.timeScale = 0;
		Text score_text = EndScoreDisplayPause.GetComponent<Text> ();
		score_text.text = "Score: " + score;

		Text highscore_text = HighScoreDisplayPause.GetComponent<Text> ();
		highscore_text.text = "Best: " + highscore;

		PauseBg.SetActive (true);
	}

	public void ResumeGame(){
		Time.timeScale = 1;
		PauseBg.SetActive (false);
	}

	/// <summary>
	/// Separate draws from 0 to 98. With fast otters on, 5 of 99 values give a fast otter;
	/// otherwise 8 of 99 give a life; the rest spawn a plain otter.
	/// </summary>
	void CreateOtter(){

		if (fastOtters == true && Random.Range (0, 99) < 5) {
			CreateFastOtter ();
		} else if(Random.Range(0,99) > 90){
			CreateLife ();
		} else {
			otterCount += 1;
			GameObject Waterotter = Instantiate (Otter);
			Waterotter.transform.position = new Vector3 (Random.Range (minXLocation, maxXLocation), 10f, 0f);
			Waterotter.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1f * Random.Range(minFallSpeed, maxFallSpeed));
			// The cube root, 2 / otterCount^(1/3), gives about 1.59 at count 2 and 1.0 at count 8.
			// For counts above 1, speeds climb more slowly than with FastClamCatch's fifth-root
			// step.
			minFallSpeed = minFallSpeed + (2/Mathf.Pow (otterCount, 1/3f));
			maxFallSpeed = maxFallSpeed + (2/Mathf.Pow (otterCount, 1/3f));
		}
	}

	void CreateLife(){
		GameObject life = Instantiate (Life);
		life.transform.position = new Vector3 (Random.Range (minXLocation, maxXLocation), 10f, 0f);
		life.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1f * Random.Range(minFallSpeed, maxFallSpeed));
	}

	/// <summary>
	/// Fast otters get a fixed push of 1.25 × maxFallSpeed and count toward otterCount without
	/// raising speeds.
	/// </summary>
	void CreateFastOtter(){
		otterCount += 1;
		GameObject waterOtter = Instantiate (FastOtter);
		waterOtter.transform.position = new Vector3 (Random.Range (minXLocation, maxXLocation), 10f, 0f);
		waterOtter.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1.25f * (maxFallSpeed));
	}

	void CreateFish(){

		// With fast fish on, 5 of 99 draws spawn a fast fish instead.
		if (fastFish == true && Random.Range (0, 99) < 5) {
			CreateFastFish ();
		} else {
			
			GameObject fish = Instantiate (Fish);
			fish.transform.position = new Vector3 (Random.Range (minXLocation, maxXLocation), 10f, 0f);
			fish.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1f * Random.Range(minFallSpeed, maxFallSpeed));
		}
	}

	void CreateFastFish(){

		GameObject fish = Instantiate (FastFish);
		fish.transform.position = new Vector3 (Random.Range (minXLocation, maxXLocation), 10f, 0f);
		// Fast fish use the same fixed 1.25 × maxFallSpeed push as fast otters but leave
		// otterCount unchanged.
		fish.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1.25f * (maxFallSpeed));
	}




	void GameOver(){

		// Spawners stop first, and originalY is captured before the end-screen bob uses it.
		CancelInvoke ();
		gameStart = false;
		originalY = EndOtter.transform.position.y;

		// The best is saved only when beaten.
		if (score > highscore) {
			highscore = score;
			PlayerPrefs.SetInt ("High Score Fast", highscore);
			Debug.Log ("High Score is " + highscore);
		}
		CleanUp ();
		EndBg.SetActive (true);
		TopPanel.SetActive (false);

		Text score_text = EndScoreDisplay.GetComponent<Text> ();
		score_text.text = "Score: " + score;

		Text highscore_text = HighScoreDisplay.GetComponent<Text> ();
		highscore_text.text = "Best: " + highscore;
	}

	void CleanUp(){

		GameObject[] otters = GameObject.FindGameObjectsWithTag ("Otter");
		for (int i = 0; i < otters.Length; i++) {
			Destroy (otters [i]);
		}

		GameObject[] fish = GameObject.FindGameObjectsWithTag ("Fish");
		for (int j = 0; j < fish.Length; j++) {
			Destroy (fish [j]);
		}

		GameObject[] lives = GameObject.FindGameObjectsWithTag ("Life");
		for (int k = 0; k < lives.Length; k++) {
			Destroy (lives [k]);
		}
	}

	/// <summary>
	/// Start also runs this. Spawners are cancelled before the single 1 s otter spawner restarts,
	/// so none carry over from the last round.
	/// </summary>
	public void Restart(){
		
		CancelInvoke ();
		CleanUp ();
		PauseBg.SetActive (false);
		EndBg.SetActive (false);
		TopPanel.SetActive (true);
		score = 0;
		lives = 3;
		otterCount = 1;
		minFallSpeed = 200f;
		maxFallSpeed = 225f;
		AddSpawns10 = true;
		AddSpawns20 = true;
		AddSpawns50 = true;
		AddSpawns100 = true;
		AddSpawns150 = true;
		AddSpawns200 = true;
		AddSpawns300 = true;
		AddSpawns500 = true;
		AddSpawns1000 = true;
		fastOtters = false;
		fastFish = false;
		gameStart = true;
		// timeScale is restored in case Restart is called from the pause panel.
		Time.timeScale = 1;
		InvokeRepeating ("CreateOtter", 1f, 1f);
		ShowAd ();
	}
	void ShowAd(){
		string adUnitId = "YOUR_AD_UNIT_ID";
		// The old banner is destroyed first, so only one exists after each restart.
		if (bannerAd != null) {
			bannerAd.Destroy ();
		}
		bannerAd = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().
			AddTestDevice(AdRequest.TestDeviceSimulator).
			AddTestDevice("YOUR_TEST_DEVICE_ID").
			Build();
		bannerAd.LoadAd(request);
		bannerAd.Show ();
	}

	public void LoadMainMenu(){
		bannerAd.Destroy ();
		// timeScale persists across scene loads, so it is reset before leaving.
		Time.timeScale = 1;
		PauseBg.SetActive (false);
		SceneManager.LoadScene(0);
	}
}
