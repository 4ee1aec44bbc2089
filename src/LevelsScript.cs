/*
 * Runs the level-select screen. It gives the saved progress keys their starting values, hides the
 * lock on each unlocked level, tracks the chosen level button and loads the gameplay scene.
 * "Level" holds the highest unlocked level and "levelConditions" the level to play, which btnPlay
 * writes just before the load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsScript : MonoBehaviour 
{
    public AsyncOperation bar;
    bool btnPress;

    public GameObject[] levelActive;
    public GameObject[] locks;
    public GameObject[] outlines;

    public GameObject loadingMenu;
    public GameObject filling;

    private bool isOk;
    private int level_num;

	// Use this for initialization
	void Start () 
    {
        btnPress = false;
        level_num = 1;

        //start level number
        if (PlayerPrefs.GetInt("Level") == 0)
        {
            PlayerPrefs.SetInt("Level", 1);
        }

        if (PlayerPrefs.GetInt("levelConditions") == 0)
        {
            PlayerPrefs.SetInt("levelConditions", 1);
        }

        // Example: Level 3 hides locks[0] to locks[2]. locks needs at least Level entries.
        for (int i = 0; i < PlayerPrefs.GetInt("Level"); i++)
        {
            locks[i].SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        if (Input.GetKey(KeyCode.Escape)) { }
    }

    void btnMenu()
    {
        SceneManager.LoadScene("0_MainMenu");
    }

    void btnLevel(int num)
    {
        level_num = num;
        foreach (GameObject go in outlines)
        {
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        // num is 1-based. The chosen outline grows to 1.2 and every other outline goes back to 1.
        outlines[level_num - 1].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    void btnPlay()
    {
        //if it's avaliable
        if (!btnPress && level_num <= PlayerPrefs.GetInt("Level"))
        {
            GameObject.Find("Back").GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("Select").GetComponent<tk2dButton>().enabled = false;
            
            TsAdsManager.ShowAdmobInterstitial();

            foreach (GameObject g in levelActive)
            {
                g.GetComponent<tk2dButton>().enabled = false;
            }
            PlayerPrefs.SetInt("levelConditions", level_num); // save our value are we selected

            loadingMenu.SetActive(true);

            // The public AsyncOperation field keeps the load in progress.
            bar = SceneManager.LoadSceneAsync("2_GamePlay");
        }
    }
}
