/*
 * Runs one round of a falling-object game. A repeating spawner drops otters, and as otterCount
 * reaches milestones (10, 20, 50 up to 1000) more otter and fish spawners are stacked on and fast
 * variants are enabled, while fall speed creeps up with each otter. FixedUpdate copies score and
 * lives into the UI and calls GameOver once lives drop below 1; after that it only bobs EndOtter.
 * Restart, which Start calls, resets every counter, flag and spawner. PauseGame and ResumeGame
 * toggle Time.timeScale, GameOver saves the best score to PlayerPrefs, and a bottom banner ad is
 * recreated on each Restart.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;

public class GameScript : MonoBehaviour
{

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
    /// Within this class only Restart assigns score and lives; FixedUpdate reads both every step,
    /// and lives below 1 ends the round.
    /// </summary>
    public int score;
    public int lives = 3;
    public GameObject EndOtter;


    /// <summary>
    /// Start sets this to +45% of the screen width in world units and maxXLocation to -45%. For a
    /// view 10 units wide that gives 4.5 and -4.5, the range used for every spawn's x.
    /// </summary>
    private float minXLocation;
    private float maxXLocation;
    /// <summary>
    /// Force range for regular drops. Both ends grow as otters spawn, and Restart puts them back to
    /// 100 and 125.
    /// </summary>
    private float minFallSpeed = 100f;
    private float maxFallSpeed = 125f;
    private bool fastOtters;
    private bool fastFish;
    private int highscore;
    /// <summary>
    /// Height of the EndOtter bob after game over, in world units either side of originalY.
    /// </summary>
    private float floatStrength = 30;
    private float originalY;
    /// <summary>
    /// Starts at 1 and counts regular and fast otters but not lives. The milestone checks in
    /// FixedUpdate test its multiples.
    /// </summary>
    private float otterCount = 1;
    /// <summary>
    /// One flag per milestone, so each milestone adds its spawners once per round; Restart sets
    /// them all back to true.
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
    /// <summary>
    /// True while a round is in play. GameOver clears it, which switches FixedUpdate to the end
    /// animation.
    /// </summary>
    private bool gameStart = true;

    private BannerView bannerAd;


    // Use this for initialization
    void Start()
    {
        // Reads the same key that GameOver writes; PlayerPrefs returns 0 when the key has never
        // been set.
        this.highscore = PlayerPrefs.GetInt("High Score");
        //Creates the boundaries for x location of random otters
        this.minXLocation = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0))) * .45f;
        this.maxXLocation = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0))) * -.45f;


        // Restart also starts the first spawner and the banner, so a round begins as soon as the
        // scene loads.
        Restart();

    }

    void FixedUpdate()
    {
        if (gameStart)
        {
            Text scoreText = ScoreDisplay.GetComponent<Text>();
            scoreText.text = "" + score;

            Text livesText = LifeDisplay.GetComponent<Text>();
            livesText.text = ": " + lives;

            // GameOver sets gameStart to false, so this branch stops running after the first time
            // it fires.
            if (this.lives < 1)
            {
                GameOver();
            }

            // Each milestone adds further repeating spawners on top of the ones already running,
            // so the spawn rate rises in steps. At otterCount 100 the 10, 20 and 50 flags are
            // already false, so only the 100 block can add spawners.
            if (this.otterCount % 10 == 0 && AddSpawns10)
            {
                InvokeRepeating("CreateFish", 1, 4.4f);
                InvokeRepeating("CreateOtter", 1, 4.3f);
                AddSpawns10 = false;
            }
            //Once the otters count is a multiple of 20 add more spawns
            if (this.otterCount % 20 == 0 && AddSpawns20)
            {
                InvokeRepeating("CreateFish", 1, 4.5f);
                InvokeRepeating("CreateOtter", 1, 4.4f);
                AddSpawns20 = false;
            }

            //Once the otters count is a multiple of 50 add more spawns and fast fish
            if (this.otterCount % 50 == 0 && AddSpawns50)
            {
                InvokeRepeating("CreateFish", 1, 5.2f);
                InvokeRepeating("CreateOtter", 1, 5.1f);
                // From here on CreateOtter and CreateFish may divert to their fast variants.
                this.fastOtters = true;
                this.fastFish = true;
                AddSpawns50 = false;

            }
            //Once the otters count is a multiple of 100 add more spawns
            if (this.otterCount % 100 == 0 && AddSpawns100)
            {
                InvokeRepeating("CreateFish", 1, 6.7f);
                InvokeRepeating("CreateOtter", 1, 6.6f);
                AddSpawns100 = false;
            }
            //Once the otters count is a multiple of 150 add more spawns
            if (this.otterCount % 150 == 0 && AddSpawns150)
            {
                InvokeRepeating("CreateFish", 1, 7.2f);
                InvokeRepeating("CreateOtter", 1, 7.1f);
                AddSpawns150 = false;
            }
            //Once the otters count is a multiple of 200 add more spawns
            if (this.otterCount % 200 == 0 && AddSpawns200)
            {
                InvokeRepeating("CreateFish", 1, 8.7f);
                InvokeRepeating("CreateOtter", 1, 8.6f);
                AddSpawns200 = false;
            }
            //Once the otters count is a multiple of 300 add more spawns
            if (this.otterCount % 300 == 0 && AddSpawns300)
            {
                InvokeRepeating("CreateFish", 1, 2.6f);
                InvokeRepeating("CreateOtter", 1, 2.5f);
                AddSpawns300 = false;
            }
            //Once the otters count is a multiple of 500 add more spawns
            if (this.otterCount % 500 == 0 && AddSpawns500)
            {
                InvokeRepeating("CreateFish", 1, 7.7f);
                InvokeRepeating("CreateOtter", 1, 0.5f);
                AddSpawns500 = false;
            }
            //Once the otters count is a multiple of 1000 add more spawns
            if (this.otterCount % 1000 == 0 && AddSpawns1000)
            {
                // At 1000, fast spawners are added directly, each firing every half second.
                InvokeRepeating("CreateFastFish", 1, 0.5f);
                InvokeRepeating("CreateFastOtter", 1, 0.5f);
                AddSpawns1000 = false;
            }
        }
        else
        {
            // Bobs EndOtter by up to 30 units around the y captured in GameOver, one full cycle
            // every 2π seconds of Time.time.
            EndOtter.transform.position = new Vector3(EndOtter.transform.position.x, originalY + Mathf.Sin(Time.time) * floatStrength, EndOtter.transform.position.z);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }

    }

    public void PauseGame()
    {
        // At timeScale 0 the invoked spawners and FixedUpdate stop too; Escape, read in Update,
        // only pauses again. Play resumes only through ResumeGame.
        Time.timeScale = 0;

        // Fills the pause panel with the current score and the stored best.
        Text endScoreText = EndScoreDisplayPause.GetComponent<Text>();
        endScoreText.text = "Score: " + score;

        Text highScoreText = HighScoreDisplayPause.GetComponent<Text>();
        highScoreText.text = "Best: " + highscore;

        PauseBg.SetActive(true);
    }

    public void ResumeGame()
    {
        PauseBg.SetActive(false);
        // Restores normal time, so the invoked spawners and FixedUpdate run again.
        Time.timeScale = 1;
    }

    private void CreateOtter()
    {
        // Random.Range(int, int) excludes its upper bound and gives 0 to 98, so under 5 is 5 of 99
        // rolls. The separate roll above 90 (91 to 98) is 8 of 99.
        if (this.fastOtters && UnityEngine.Random.Range(0, 99) < 5)
        {
            CreateFastOtter();
        }
        else if (UnityEngine.Random.Range(0, 99) > 90)
        {
            // A life does not count toward otterCount and does not raise fall speed.
            CreateLife();
        }
        else
        {
            this.otterCount++;
            GameObject otter = GameObject.Instantiate(Otter);
            otter.transform.position = new Vector3(UnityEngine.Random.Range(minXLocation, maxXLocation), 10, 0);
            // One push along this object's down direction, sized between the current min and max
            // fall speed.
            otter.GetComponent<Rigidbody2D>().AddForce(transform.up * -1 * UnityEngine.Random.Range(minFallSpeed, maxFallSpeed));

            //Each time an Otter is successfuly created make the fall speed just a bit higher so that it gets progressively harder over time.
            minFallSpeed = minFallSpeed + 1/Mathf.Pow(otterCount, .2f);
            // The step shrinks as otterCount grows: at otterCount 2 it is about 0.87, and at 32 it
            // is 1/2, which is 0.5.
            maxFallSpeed = maxFallSpeed + 1/Mathf.Pow(otterCount, .2f);
        }
    }

    private void CreateLife()
    {
        GameObject life= GameObject.Instantiate(Life);
        life.transform.position = new Vector3(UnityEngine.Random.Range(minXLocation, maxXLocation), 10, 0);
        life.GetComponent<Rigidbody2D>().AddForce(transform.up * -1 * UnityEngine.Random.Range(minFallSpeed, maxFallSpeed));

    }
    private void CreateFastOtter()
    {
        // Fast otters also advance otterCount, but they leave fall speed unchanged.
        this.otterCount++;
        GameObject fastOtter = GameObject.Instantiate(FastOtter);
        fastOtter.transform.position = new Vector3(UnityEngine.Random.Range(minXLocation, maxXLocation), 10, 0);
        // Fast drops use a fixed 1.25 times maxFallSpeed, for example 156.25 at the starting value
        // of 125.
        fastOtter.GetComponent<Rigidbody2D>().AddForce(transform.up * -1.25f * maxFallSpeed);
    }

    private void CreateFish()
    {
        if (this.fastFish && UnityEngine.Random.Range(0, 99) < 5)
        {
            CreateFastFish();
        }
        else
        {
            GameObject fish = GameObject.Instantiate(Fish);
            fish.transform.position = new Vector3(UnityEngine.Random.Range(minXLocation, maxXLocation), 10, 0);
            fish.GetComponent<Rigidbody2D>().AddForce(transform.up * -1 * UnityEngine.Random.Range(minFallSpeed, maxFallSpeed));
        }
    }
    private void CreateFastFish()
    {
        GameObject fastFish = GameObject.Instantiate(FastFish);
        fastFish.transform.position = new Vector3(UnityEngine.Random.Range(minXLocation, maxXLocation), 10, 0);
        fastFish.GetComponent<Rigidbody2D>().AddForce(transform.up * -1.25f * maxFallSpeed);
    }

    private void GameOver()
    {

        // Stops every Invoke on this component, including every spawner added at a milestone.
        CancelInvoke();
        gameStart = false;
        // Captured before the bob starts, so the animation centres on where EndOtter was placed.
        this.originalY = EndOtter.transform.position.y;
        if (score > highscore)
        {
            highscore = score;
            // Saved here so that Start shows it as the best score on the next load.
            PlayerPrefs.SetInt("High Score", highscore);
            print("High Score is " + highscore);
        }
        // Removes the drops still falling, so none land after the round has ended.
        this.CleanUp();
        EndBg.SetActive(true);
        TopPanel.SetActive(false);

        Text endScoreText = EndScoreDisplay.GetComponent<Text>();
        endScoreText.text = "Score: " + score;

        Text highScoreText = HighScoreDisplay.GetComponent<Text>();
        highScoreText.text = "Best: " + highscore;
    }

    /// <summary>
    /// Destroys every active object tagged Otter, Fish or Life; fast variants are removed only if
    /// their prefabs carry one of these tags.
    /// </summary>
    private void CleanUp()
    {
        //Cleanup Otters
        GameObject[] otters = GameObject.FindGameObjectsWithTag("Otter");
        for (int i = 0; i < otters.Length; i++)
        {
            Destroy(otters[i]);
        }
        //Cleanup Fish
        GameObject[] fish = GameObject.FindGameObjectsWithTag("Fish");
        for (int i = 0; i < fish.Length; i++)
        {
            Destroy(fish[i]);
        }
        //Cleanup Lives
        GameObject[] lives = GameObject.FindGameObjectsWithTag("Life");
        for (int i = 0; i < lives.Length; i++)
        {
            Destroy(lives[i]);
        }
    }

    public void Restart()
    {
        // Cancelled first so that spawners from the previous round, including the milestone ones,
        // do not keep running alongside the new round.
        CancelInvoke();
        this.CleanUp();
        PauseBg.SetActive(false);
        EndBg.SetActive(false);
        TopPanel.SetActive(true);
        score = 0;
        lives = 3;
        otterCount = 1;
        minFallSpeed = 100f;
        maxFallSpeed = 125f;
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
        this.gameStart = true;
        // Needed when restarting from the pause panel, where timeScale is 0.
        Time.timeScale = 1f;
        // The base spawner drops its first otter after 1 second and then one every 2 seconds.
        InvokeRepeating("CreateOtter", 1, 2);
        ShowAd();
    }

    private void ShowAd()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";

        // The earlier banner is destroyed first, so each restart leaves a single banner.
        if (bannerAd != null)
        {
            bannerAd.Destroy();
        }

        bannerAd = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        bannerAd.LoadAd(request);
        bannerAd.Show();
    }

    public void LoadMainMenu()
    {
        // Removes the banner so it does not stay on screen in the menu scene.
        bannerAd.Destroy();
        // Time.timeScale is global and carries over into the next scene, so it is reset before
        // leaving.
        Time.timeScale = 1f;
        PauseBg.SetActive(false);
        SceneManager.LoadScene(0);
    }

}
