/*
 * Runs the catching game: it moves the catching otter toward the first touch, spawns falling food,
 * garbage, gators and life pickups on timed schedules, and shows the score, the lives and the end
 * or pause panels. Start reads the stored high score, sets the horizontal spawn range and calls
 * Restart. Restart clears objects, resets every counter and flag, and starts one CreateFood
 * schedule. FixedUpdate adds extra spawn schedules as foodCount reaches milestones, and calls
 * GameOver once lives drop below 1; GameOver stops all schedules, saves a new best and shows the
 * end panel. PauseGame and ResumeGame switch Time.timeScale, which also freezes or resumes the
 * schedules.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class ClamCatch : MonoBehaviour
{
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

	public int score = 0;
	public int lives = 3;

	/// <summary>
	/// Restart, which Start calls before any spawn, replaces these starting speeds with 200 and
	/// 225.
	/// </summary>
	private float minFallSpeed = 100;
	private float maxFallSpeed = 125;
	private float minXLocation;
	private float maxXLocation;
	private float foodCount = 1;
	private bool AddSpawns10 = true;
	private bool AddSpawns20 = true;
	private bool AddSpawns50 = true;
	private bool AddSpawns100 = true;
	private bool AddSpawns150 = true;
	private bool AddSpawns200 = true;
	private bool AddSpawns300 = true;
	private bool AddSpawns500 = true;
	private bool AddSpawns1000 = true;
	private bool gameStart;
	private bool fastFoods = false;
	public GameObject EndOtter;
	private float originalY;
	private float floatStrength = 30;
	private bool GatorsAdded = false;
	// Ad info
	private BannerView bannerAd;
	private int highscore;

	private Vector2 COTargetPos;

	// Use this for initialization
	void Start()
	{
		highscore = PlayerPrefs.GetInt("High Score Food");
		// Spawn x falls between +0.45 and -0.45 of the view width around world x 0; a 10-unit-wide
		// view gives 4.5 and -4.5.
		minXLocation = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)))*0.45f;
		maxXLocation = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)))*-0.45f;
		Restart();
    }



	void FixedUpdate()
	{

		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			// Only a first touch that is held or moving retargets the otter, and y is pinned to -3
			// so the otter only slides sideways.
			if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
				COTargetPos = Camera.main.ScreenToWorldPoint (Input.GetTouch(0).position);

				COTargetPos = new Vector3 (COTargetPos.x, -3f, 0);
			}
		}

		if (COTargetPos.x != CatchingOtter.transform.position.x) {
			// Inside FixedUpdate, deltaTime is the fixed step, so with a step of 0.02 s the otter
			// closes 20% of the remaining gap each step.
			CatchingOtter.transform.position = Vector3.Lerp(CatchingOtter.transform.position, COTargetPos, 10 * Time.deltaTime);
		}
		if (gameStart) {

			Text theScore = ScoreDisplay.GetComponent<Text> ();
			theScore.text = string.Empty + score;

			Text theLives = LifeDisplay.GetComponent<Text> ();
			theLives.text = ": " + lives;

			// GameOver sets gameStart to false, so it runs once per game and the text stops
			// updating.
			if (lives < 1) {
				GameOver ();
			}

			// Each milestone adds another pair of repeating CreateGarbage/CreateFood calls on top
			// of those already running, and its flag lets it fire only once per game. Spawn rates
			// therefore only rise until GameOver or Restart cancels them all. A foodCount of 20
			// passes both this test and the next, but this flag has already been cleared.
			if (foodCount % 10 == 0 && AddSpawns10) {	//10+ HARD
				InvokeRepeating ("CreateGarbage", 1f, 4.4f);
				InvokeRepeating ("CreateFood", 1f, 4.3f);
					AddSpawns10 = false;

			}

			if (foodCount % 20 == 0 && AddSpawns20) {	//20+ HARD
				InvokeRepeating ("CreateGarbage", 1f, 4.5f);
				InvokeRepeating ("CreateFood", 1f, 4.4f);
					AddSpawns20 = false;

			}

			if (foodCount % 50 == 0 && AddSpawns50) {	//50+ HARD				
				InvokeRepeating("CreateGarbage", 1f,5.2f);
				InvokeRepeating("CreateFood", 1f,5.1f);
				// Once 50 foods have spawned, CreateFood may produce fast food and CreateGarbage
				// may produce gators.
				fastFoods = true;
					GatorsAdded = true;
					AddSpawns50 = false;
			}

			if(foodCount % 100 == 0  && AddSpawns100)	//100+
			{				
					InvokeRepeating("CreateGarbage", 1f,6.7f);
					InvokeRepeating("CreateFood", 1f,6.6f);
					AddSpawns100 = false;
			}

			if(foodCount % 150 == 0  && AddSpawns150)	//150+ HARD
			{
				InvokeRepeating("CreateGarbage", 1f,7.2f);
				InvokeRepeating("CreateFood", 1f,7.1f);
					AddSpawns150 = false;
			}

			if(foodCount % 200 == 0  && AddSpawns200)	//200+ WAY HARD
			{
				InvokeRepeating("CreateGarbage", 1f,8.7f);
				InvokeRepeating("CreateFood", 1f,8.6f);
					AddSpawns200 = false;
			}

			if (foodCount % 300 == 0 && AddSpawns300) {	//300 DEMENTIA
				InvokeRepeating ("CreateGarbage", 1f,2.6f);
				InvokeRepeating ("CreateFood", 1f,2.5f);
					AddSpawns300 = false;

			}

			if(foodCount % 500 == 0  && AddSpawns500)	//500 NIGHTMARE
			{
				InvokeRepeating ("CreateGarbage", 1f,7.7f);
				InvokeRepeating ("CreateFood", 1f,.5f);
					AddSpawns500 = false;
			}

			if(foodCount % 1000 == 0  && AddSpawns1000)	// 1000 NIGHTMARE
			{
				// At 1000, gators and fast food spawn directly every half second, skipping the
				// random choices.
				InvokeRepeating("CreateGator", 1f, .5f);
				InvokeRepeating("CreatefastFood", 1f, .5f);
					AddSpawns1000 = false;
			}
		} else {
			// While no game is running, the end-screen otter bobs 30 units above and below the y
			// captured in GameOver.
			EndOtter.transform.position = new Vector3(EndOtter.transform.position.x, originalY + Mathf.Sin(Time.time) * floatStrength, EndOtter.transform.position.z);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			PauseGame ();
		}
	}




	public void PauseGame(){
		// A time scale of 0 halts FixedUpdate and the Invoke schedules. Spawns and falls stay
		// frozen until ResumeGame or Restart sets it back to 1.
		Time.timeScale = 0f;
		Text theScore = EndScoreDisplayPause.GetComponent<Text> ();
		theScore.text = "Score: " + score;
		Text highscoreText = HighScoreDisplayPause.GetComponent<Text> ();
		highscoreText.text = "Best: " + highscore;
		PauseBg.SetActive (true);
	}

	public void ResumeGame(){
		Time.timeScale = 1;
		PauseBg.SetActive (false);
	}
	void CreateFood()
	{

		// Random.Range(0, 99) on ints returns 0 to 98, so this branch has a 10 in 99 chance. The
		// life check below makes a separate draw where 91 to 98 pass, an 8 in 99 chance.
		if (fastFoods && UnityEngine.Random.Range (0, 99) < 10) {
			
			CreatefastFood();
			
		} else if (UnityEngine.Random.Range (0, 99) > 90) {
			CreateLife (); 
		} else {
			// Only normal and fast food advance foodCount, which drives the milestones; lives and
			// garbage do not.
			foodCount += 1;

			GameObject newFood = Instantiate(Food);

			newFood.transform.position = new Vector3(UnityEngine.Random.Range(minXLocation, maxXLocation), 10, 0);
			// The downward push is this object's up vector negated, times a random speed between
			// the current minimum and maximum.
			newFood.GetComponent<Rigidbody2D>().AddForce(transform.up * -1 * UnityEngine.Random.Range(minFallSpeed, maxFallSpeed));

			// Both speeds grow by 1 / foodCount^(1/7): about 0.91 at a count of 2 and 0.5 at a
			// count of 128, so the increments shrink slowly over time.
			minFallSpeed = minFallSpeed + 1/Mathf.Pow(foodCount,1/7f);	// will make food faster
			maxFallSpeed = maxFallSpeed + (1/Mathf.Pow(foodCount,1/7f));
		}

	}
	void CreateLife()
	{
		GameObject newLife = Instantiate(Life);

		newLife.transform.position = new Vector3(UnityEngine.Random.Range(minXLocation, maxXLocation), 10, 0);
		newLife.GetComponent<Rigidbody2D>().AddForce(transform.up * -1 * UnityEngine.Random.Range(minFallSpeed, maxFallSpeed));

	}

	void CreatefastFood()
	{
		foodCount += 1;

		GameObject newFastFood = Instantiate(FastFood);

		newFastFood.transform.position = new Vector3(UnityEngine.Random.Range(minXLocation, maxXLocation), 10, 0);
		// Fast food gets a fixed push of 1.25 times the current maximum speed instead of a random
		// one.
		newFastFood.GetComponent<Rigidbody2D>().AddForce(transform.up * -1.25f * maxFallSpeed);

	}
	void CreateGarbage()
	{
		// Gator must also be an assigned object that still exists. Once gators are on, about 10 in
		// 99 garbage spawns become gators.
		if (GatorsAdded && Gator && UnityEngine.Random.Range (0, 99) < 10) {
			CreateGator();
		} else {
			GameObject newGarbage = Instantiate (Garbage);

			newGarbage.transform.position = new Vector3 (UnityEngine.Random.Range (minXLocation, maxXLocation), 10, 0);
			newGarbage.GetComponent<Rigidbody2D> ().AddForce (transform.up * -1 * UnityEngine.Random.Range (minFallSpeed, maxFallSpeed));
		}
	}

	void CreateGator()
	{
		GameObject newGator = Instantiate(Gator);

		newGator.transform.position = new Vector3(UnityEngine.Random.Range(minXLocation, maxXLocation), 10, 0);
		newGator.GetComponent<Rigidbody2D>().AddForce(transform.up * -1.25f * maxFallSpeed);

	}

	void GameOver()
	{
		CancelInvoke();
		gameStart = false;
		// The current y is stored as the centre point for the end-screen bobbing in FixedUpdate.
		originalY = EndOtter.transform.position.y;

		if(score>highscore)
		{
			highscore = score;
			// The best score is kept under the same PlayerPrefs key that Start reads.
			PlayerPrefs.SetInt("High Score Food", highscore);
			Debug.Log("High Score is "+highscore);
		}
		this.CleanUp ();
		EndBg.SetActive(true);
		TopPanel.SetActive (false);
		Text theScore = EndScoreDisplay.GetComponent<Text>();
		theScore.text = "Score: " + score;
		Text highscoreText = HighScoreDisplay.GetComponent<Text>();
		highscoreText.text = "Best: " + highscore;
	}

	void CleanUp()
	{
		// Only objects tagged Food, Enemy or Life are removed; anything spawned with another tag
		// stays.
		GameObject[] Foods = GameObject.FindGameObjectsWithTag("Food");
		for (int i = 0; i < Foods.Length; i++)
		{
			Destroy(Foods[i]);
		}

		GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < Enemies.Length; i++)
		{
			Destroy(Enemies[i]);
		}
		GameObject[] Lifes = GameObject.FindGameObjectsWithTag("Life");
		for (int i = 0; i < Lifes.Length; i++)
		{
			Destroy(Lifes[i]);
		}
	}

	public void Restart()
	{
		CatchingOtter.transform.position = new Vector2(0 , -3);	// start position of catching otter
		COTargetPos = CatchingOtter.transform.position;
		// Cancelling before the new CreateFood schedule starts stops schedules from an earlier
		// game from stacking with it.
		CancelInvoke();
		this.CleanUp();
		PauseBg.SetActive (false);
		EndBg.SetActive (false);
		TopPanel.SetActive(true);
		score = 0;
		lives = 3;
		foodCount = 1;
		minFallSpeed = 200;
		maxFallSpeed = 225;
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
		// Resetting the time scale lets Restart work even from the paused state.
		Time.timeScale = 1;
		InvokeRepeating("CreateFood", 1f,1f);
		ShowAd ();
	}

	void ShowAd(){

		string adUnitId = "YOUR_AD_UNIT_ID";

		// The previous banner is destroyed first, so only one banner remains after each restart.
		if (bannerAd != null) {
			bannerAd.Destroy ();
		}
		bannerAd = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder () 
			.AddTestDevice("SIMULATOR")
			.AddTestDevice("YOUR_TEST_DEVICE_ID")
			.Build ();
		bannerAd.LoadAd (request);
		bannerAd.Show ();
	}
	public void LoadMainMenu(){
		bannerAd.Destroy ();
		// The time scale is reset before leaving, because pausing may have set it to 0 and the
		// value carries into the next scene.
		Time.timeScale = 1;
		PauseBg.SetActive (false);
		SceneManager.LoadScene (0);
	}
}
