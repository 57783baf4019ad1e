/*
 * Runs the falling-catch round. Items spawn at the top at a random x and are pushed down, the
 * player drags the catcher along a fixed row by touch, and the round ends when lives drop below
 * one. InvokeRepeating drives spawning: as the count of spawned food reaches set thresholds, more
 * repeating spawners are stacked on, and fast food and gators are switched on. Score and lives are
 * public so the catcher's script can change them, and this script shows them each physics step.
 * GameOver and Restart share the CancelInvoke/CleanUp pair to clear spawners and items, and each
 * Restart recreates the bottom banner ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class FastClamCatch : MonoBehaviour {

	public GameObject CatchingOtter;
	public GameObject Food;
	public GameObject FastFood;
	public GameObject Garbage;
	public GameObject Gator;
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
	/// Spawn x bounds are 45% of the screen's world width on either side of x 0. The min is the
	/// positive bound and the max the negative, an order Random.Range accepts.
	/// </summary>
	private float minXLocation;
	private float maxXLocation;


	/// <summary>
	/// Starting push range for falling items. Both bounds rise with each plain food spawned, so
	/// items are pushed harder as the round goes on.
	/// </summary>
	private float minFallSpeed = 200f;
	private float maxFallSpeed = 225f;
	private bool gameStart;
	/// <summary>
	/// Counts spawned food, plain and fast, starting from 1. It is a float but only moves in whole
	/// steps, so the modulo checks below match exactly.
	/// </summary>
	private float foodCount = 1f;
	private bool fastFoods;
	private bool GatorsAdded;
	public int lives = 3;
	/// <summary>
	/// One-shot flags, one per threshold, so each threshold adds its spawners only once per round.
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
	/// <summary>
	/// Amplitude of the end-screen bob of EndOtter around originalY.
	/// </summary>
	private float floatStrength = 30f;
	public GameObject EndOtter;
	/// <summary>
	/// Point the catcher eases toward; its y is pinned to -3.
	/// </summary>
	private Vector2 COTargetPos;
	private BannerView bannerAd;

	// Use this for initialization
	void Start () {

		// PlayerPrefs.GetInt returns 0 for a missing key, so the first run starts with a best of
		// 0.
		highscore = PlayerPrefs.GetInt ("High Score Fast Food");
		minXLocation = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)) , Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)))*0.45f;
		maxXLocation = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)) , Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)))*-0.45f;
		Restart ();
	}

	void FixedUpdate(){ 
		// Only the first touch steers, and only on Began or Moved, so a finger held still keeps
		// the last target.
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (0).phase == TouchPhase.Began) {
				
				COTargetPos = Camera.main.ScreenToWorldPoint(Input.GetTouch (0).position);
				COTargetPos = new Vector3 (COTargetPos.x, -3, 0);
			}
		}
		// Lerp covers 10 × deltaTime of the gap per step. With a 0.02 s physics step that is 20%
		// each time, so the catcher eases in rather than jumping.
		if (COTargetPos.x != CatchingOtter.transform.position.x) {
			CatchingOtter.transform.position = Vector3.Lerp (CatchingOtter.transform.position, COTargetPos, 10f * Time.deltaTime);
		}

		if (gameStart) {
			Text score_text = ScoreDisplay.GetComponent<Text> ();
			score_text.text = "" + score;

			Text life_text = LifeDisplay.GetComponent<Text> ();
			life_text.text = ": " + lives;

			// GameOver clears gameStart, so this fires once and later steps take the else branch.
			if (lives < 1) {
				GameOver ();
			}

			//update scene every 10
			if ((foodCount % 10) == 0 && AddSpawns10) {
				InvokeRepeating ("CreateGarbage", 1f, 2.2f);
				InvokeRepeating ("CreateFood", 1f, 2.1f);
				AddSpawns10 = false;
			} 
			//update scene every 20
			if ((foodCount % 20) == 0 && AddSpawns20) {
				InvokeRepeating ("CreateGarbage", 1f, 4.5f);
				InvokeRepeating ("CreateFood", 1f, 4.4f);
				AddSpawns20 = false;
			} 
			//update scene every 50
			if ((foodCount % 50) == 0 && AddSpawns50) {
				InvokeRepeating ("CreateGarbage", 1f, 3.2f);
				InvokeRepeating ("CreateFood", 1f, 3.1f);
				// From 50 on, the random fast-food and gator branches in CreateFood and
				// CreateGarbage are active.
				fastFoods = true;
				GatorsAdded = true;
				AddSpawns50 = false;
			} 
			//update scene every 100
			if ((foodCount % 100) == 0 && AddSpawns100) {		
				InvokeRepeating ("CreateGarbage", 1f, 4.7f);
				InvokeRepeating ("CreateFood", 1f, 4.6f);
				AddSpawns100 = false;
			}
			//update scene every 150
			if ((foodCount % 150) == 0 && AddSpawns150) {
				InvokeRepeating ("CreateGarbage", 1f, 3.2f);
				InvokeRepeating ("CreateFood", 1f, 3.1f);
				AddSpawns150 = false;
			} 
			//update scene every 200
			if ((foodCount % 200) == 0 && AddSpawns200) {
				InvokeRepeating ("CreateGarbage", 1f, 2.7f);
				InvokeRepeating ("CreateFood", 1f, 2.6f);
				AddSpawns200 = false;
			} 
			//update scene every 300
			if ((foodCount % 300) == 0 && AddSpawns300) {
				InvokeRepeating ("CreateGarbage", 1f, 1.35f);
				InvokeRepeating ("CreateFood", 1f, 1.25f);
				AddSpawns300 = false;
			} 
			//update scene every 500
			if ((foodCount % 500) == 0 && AddSpawns500) {
				InvokeRepeating ("CreateGarbage", 1f, 0.6f);
				InvokeRepeating ("CreateFood", 1f, 0.5f);
				AddSpawns500 = false;
			} 
			//update scene every 1000
			if ((foodCount % 1000) == 0 && AddSpawns1000) {
				// At 1000, gators and fast food get dedicated spawners on top of the random
				// branches.
				InvokeRepeating ("CreateGator", 1f, 0.5f);
				InvokeRepeating ("CreatefastFood", 1f, 0.25f);
				AddSpawns1000 = false;
			} 
		} else {
			// Once the round is over, EndOtter bobs by floatStrength following sin(Time.time).
			EndOtter.transform.position = new Vector3 (EndOtter.transform.position.x, originalY + Mathf.Sin (Time.time) * floatStrength, EndOtter.transform.position.z);
		}
	}

	/// <summary>
	/// Escape is read in Update, which keeps running while timeScale is 0, while FixedUpdate and
	/// Invoke timers halt.
	/// </summary>
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			PauseGame ();
		}

	}

	public void PauseGame(){
		// Zeroing timeScale freezes physics and the spawners. The pause panel then gets the
		// current score and best.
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
	/// Each condition draws separately from 0 to 98. With fast food on, 10 of 99 values give fast
	/// food; otherwise 8 of 99 (91 to 98) give a life; the rest spawn plain food.
	/// </summary>
	void CreateFood(){

		if (fastFoods == true && Random.Range (0, 99) < 10) {
			CreatefastFood ();
		} else if(Random.Range(0,99) > 90){
			CreateLife ();
		} else {
			foodCount += 1;
			GameObject food = Instantiate (Food);
			food.transform.position = new Vector3 (Random.Range (minXLocation, maxXLocation), 10f, 0f);
			food.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1f * Random.Range(minFallSpeed, maxFallSpeed));
			// Speeds grow by 2 / foodCount^0.2, a step that shrinks as the count rises: about 1.74
			// at count 2 and 1.0 at count 32.
			minFallSpeed = minFallSpeed + (2/Mathf.Pow(foodCount, 0.2f));
			maxFallSpeed = maxFallSpeed + (2/Mathf.Pow(foodCount, 0.2f));
		}
	}

	/// <summary>
	/// Life items use the current push range but do not count toward foodCount.
	/// </summary>
	void CreateLife(){
		GameObject life = Instantiate (Life);
		life.transform.position = new Vector3 (Random.Range (minXLocation, maxXLocation), 10f, 0f);
		life.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1f * Random.Range(minFallSpeed, maxFallSpeed));
	}

	/// <summary>
	/// Fast food gets a fixed push of 1.25 × maxFallSpeed with no random spread. It counts toward
	/// foodCount without raising fall speeds.
	/// </summary>
	void CreatefastFood(){
		foodCount += 1;
		GameObject food = Instantiate (FastFood);
		food.transform.position = new Vector3 (Random.Range (minXLocation, maxXLocation), 10f, 0f);
		food.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1.25f * (maxFallSpeed));
	}

	void CreateGarbage(){

		// With gators on, 10 of 99 draws spawn a gator in place of garbage.
		if (GatorsAdded && Random.Range (0, 99) < 10) {
			CreateGator ();
		} else {

			GameObject garbage = Instantiate (Garbage);
			garbage.transform.position = new Vector3 (Random.Range (minXLocation, maxXLocation), 10f, 0f);
			garbage.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1f * Random.Range(minFallSpeed, maxFallSpeed));
		}
	}

	void CreateGator(){

		GameObject gator = Instantiate (Gator);
		gator.transform.position = new Vector3 (Random.Range (minXLocation, maxXLocation), 10f, 0f);
		gator.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1.25f * (maxFallSpeed));
	}




	void GameOver(){

		// CancelInvoke first stops every spawner. originalY is captured before FixedUpdate's else
		// branch starts bobbing around it.
		CancelInvoke ();
		gameStart = false;
		originalY = EndOtter.transform.position.y;

		// The best is saved only when beaten, under this mode's own key.
		if (score > highscore) {
			highscore = score;
			PlayerPrefs.SetInt ("High Score Fast Food", highscore);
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

	/// <summary>
	/// Removes items tagged Food, Enemy and Life; Destroy takes effect at frame end.
	/// </summary>
	void CleanUp(){

		GameObject[] food = GameObject.FindGameObjectsWithTag ("Food");
		for (int i = 0; i < food.Length; i++) {
			Destroy (food [i]);
		}

		GameObject[] garbage = GameObject.FindGameObjectsWithTag ("Enemy");
		for (int j = 0; j < garbage.Length; j++) {
			Destroy (garbage [j]);
		}

		GameObject[] lives = GameObject.FindGameObjectsWithTag ("Life");
		for (int k = 0; k < lives.Length; k++) {
			Destroy (lives [k]);
		}
	}

	/// <summary>
	/// Start also runs this, so all round state is reset here. CancelInvoke comes before the new
	/// spawner so repeating spawners from the last round do not carry over.
	/// </summary>
	public void Restart(){

		CatchingOtter.transform.position = new Vector2 (0, -3);

		// Resetting the target along with the position keeps the catcher from easing back to an
		// old touch point.
		COTargetPos = CatchingOtter.transform.position;
		CancelInvoke ();
		CleanUp ();
		PauseBg.SetActive (false);
		EndBg.SetActive (false);
		TopPanel.SetActive (true);
		score = 0;
		lives = 3;
		foodCount = 1;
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
		fastFoods = false;
		GatorsAdded = false;
		gameStart = true;
		// timeScale goes back to 1 in case Restart is called from the pause panel.
		Time.timeScale = 1;
		InvokeRepeating ("CreateFood", 1f, 1f);
		ShowAd ();
	}

	void ShowAd(){
		string adUnitId = "YOUR_AD_UNIT_ID";
		// Any previous banner is destroyed first, so each restart leaves one banner.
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
		// timeScale is global and persists across scene loads, so it is reset before leaving.
		Time.timeScale = 1;
		PauseBg.SetActive (false);
		SceneManager.LoadScene(0);
	}
}
