/*
 * Drives the main menu. It bobs WelcomeOtter up and down, opens an exit confirmation on Escape,
 * and switches from the mode panel to the feed or collect panel. It also loads one of four game
 * scenes by build index or quits the app.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour {

    public GameObject WelcomeOtter;
    public GameObject ExitBg;
    public GameObject GameModePanel;
    public GameObject FeedPanel;
    public GameObject CollectPanel;
    private float originalY;
    private float floatStrength = 0.25f;

	// Use this for initialization
	void Start () {
        // Captured once, so the bob centres on the position set in the scene.
        this.originalY = WelcomeOtter.transform.position.y;	
	}
	
	void FixedUpdate () {

        // Moves WelcomeOtter 0.25 units either side of originalY, following the sine of Time.time.
        WelcomeOtter.transform.position = new Vector3(WelcomeOtter.transform.position.x, originalY + Mathf.Sin(Time.time) * floatStrength, WelcomeOtter.transform.position.z);
	}

	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only opens the confirmation panel; Exit quits, and ExitGameMenu hides the
            // panel again.
            ExitBg.SetActive(true);
        }
	}

    public void LoadEasy()
    {
        SceneManager.LoadScene(1);

    }
    public void LoadHard()
    {
        SceneManager.LoadScene(2);

    }

    public void LoadFood()
    {
        SceneManager.LoadScene(3);

    }
    public void LoadFastFood()
    {
        SceneManager.LoadScene(4);

    }

    public void Exit()
    {
        Application.Quit();
    }

    public void ExitGameMenu()
    {
        ExitBg.SetActive(false);
    }

    public void ShowFeedPanel()
    {
        // Hides the mode panel so the chosen panel replaces it rather than overlapping it.
        GameModePanel.SetActive(false);
        FeedPanel.SetActive(true);
    }
    public void ShowCollectPanel()
    {
        GameModePanel.SetActive(false);
        CollectPanel.SetActive(true);
    }
}
