/*
 * Runs one gameplay session. On start it resets the per-run flags and the life count on the shared
 * GameManager.Instance, keeps an mm:ss timer and a life readout current each frame, and slides the
 * pause, game-over and level-complete panels in and out with iTween. The onetime flag stops the
 * timer: ColorChangeToZero sets it and hides the controls and HUD, and ColorChangeToOne clears it
 * and shows them again. The win, fail, resume and continue paths each end in one of those two.
 * iTween oncomplete callbacks and Invoke reach methods by their names, and the object named "body"
 * is looked up again before each use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GamePlayScript : MonoBehaviour
{
    /// <summary>
    /// True while the timer is stopped. It is public, so other scripts can read or set it, but it
    /// is hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public bool onetime;
    /// <summary>
    /// These controls are hidden by scaling to 0 and shown by scaling to 1, so they stay active the
    /// whole time.
    /// </summary>
    public GameObject[] controls;
    public GameObject Player;
    public GameObject pause;
    public GameObject count_down;

    public GameObject popup;
    public GameObject conti;
    public GameObject ad_button;
    public GameObject filling;

    public tk2dTextMesh timer;
    public tk2dTextMesh life;

    /// <summary>
    /// Elapsed play time in seconds. It advances only while onetime is false and is never reset
    /// here, so after a pause the timer carries on from where it stopped.
    /// </summary>
    private float Count;
    private bool twotime;
    private bool once;

    private string car1;
    private string car2;
    private int count;

    private string game_id = "YOUR_UNITY_ADS_GAME_ID";

    /// <summary>
    /// Assigned in Start, so code that reads it before then gets whatever was last assigned, or
    /// null.
    /// </summary>
    public static GamePlayScript Static;

	// Use this for initialization
	void Awake ()
    {
        count = 0;
        once = false;
        // Time scale is global and outlives scene loads, so it is set back to normal here.
        Time.timeScale = 1;
        Destroy(GameObject.Find("AudioSource"));

        Player = GameObject.Find("body");
	}

    // Use this for initialization
    void Start()
    {
        Static = this;
        AudioListener.pause = false;
        // Clears every per-run flag on the shared manager so values left by an earlier run don't
        // carry over. Life starts at 3, and set_buttons swaps in the ad button once it reaches 0.
        GameManager.Instance.steering = false;
        GameManager.Instance.check_cam = false;
        GameManager.Instance.gameover = false;
        GameManager.Instance.win = false;
        GameManager.Instance.first_time = true;
        GameManager.Instance.timeover = false;
        GameManager.Instance._iscontinue = false;
        GameManager.Instance.isreset = false;
        GameManager.Instance.life = 3;

        // Keeps the timer stopped until ColorChangeToOne clears the flag.
        onetime = true;
        twotime = false;

        timer = GameObject.Find("Timer").GetComponent<tk2dTextMesh>();

        // Hides the controls and slides the HUD up and out while the countdown object is shown.
        ColorChangeToZero();
        
        count_down_start();

        TsAdsManager.InitializeAdmobInterstitial();
        TsAdsManager.HideAdmob();
    }

    public void use_nitro()
    {
        Player = GameObject.Find("body");
        // Turns on the first child of body and raises the controller speed to 120.
        // GetComponentInParent searches body and then its parents. done_nitro undoes both and sets
        // the speed to 65.
        Player.transform.GetChild(0).gameObject.SetActive(true);
        Player.GetComponentInParent<Motorcycle_Controller>().speed = 120f;
    }

    public void done_nitro()
    {
        Player = GameObject.Find("body");
        Player.transform.GetChild(0).gameObject.SetActive(false);
        Player.GetComponentInParent<Motorcycle_Controller>().speed = 65f;
    }

    public void fill_nitro()
    {
        if (filling.GetComponent<Image>().fillAmount < 1f)
        {
            // Two calls fill the bar from 0 to 1. From 0.75 a call gives 1, as fillAmount is
            // clamped to 1.
            filling.GetComponent<Image>().fillAmount += 0.5f;
        }
    }

    void count_down_start()
    {
        count_down.SetActive(true);
    }

	// Update is called once per frame
	void Update () 
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        if (!onetime)
        {
            Count += Time.deltaTime;

            // Example: Count = 125.4 gives min = FloorToInt(2.09) = 2 and sec = FloorToInt(5.4) =
            // 5, which shows as "02:05".
            float min = Mathf.FloorToInt(Count / 60);
            float sec = Mathf.FloorToInt(Count % 60);

            timer.text = string.Format("{0:00}:{1:00}", min, sec);
        }

        // The life text is rewritten every frame, so a change made elsewhere appears on the next
        // frame.
        life.text = GameManager.Instance.life.ToString();

        set_buttons();
    }

    public void btnRespawn()
    { 
        Player = GameObject.Find("body");
        // Nudges body 1.8 along local x and 1 up from where it is now, rather than moving it to a
        // fixed point.
        Player.transform.localPosition = new Vector3(Player.transform.localPosition.x + 1.8f, Player.transform.localPosition.y + 1f, Player.transform.localPosition.z);
        
    }

    void btnNextLevel()
    {
        // Advances the level to play. Game_Controller reads this key to lay out the next gameplay
        // scene.
        int levelNumber = PlayerPrefs.GetInt("levelConditions") + 1;
        PlayerPrefs.SetInt("levelConditions", levelNumber);

        TsAdsManager.VisibleAdmob();
        Application.LoadLevel("1_Levels");
    }

    void btnPause()
    {
        AudioListener.pause = true;
        // Audio is paused either way, but the player is frozen and the menu shown only while no
        // end state is set.
        if (!GameManager.Instance.gameover && !GameManager.Instance.timeover && !GameManager.Instance.win)
        {
            Player = GameObject.Find("body");
            // Pausing freezes the body's physics through isKinematic and leaves Time.timeScale
            // alone. btnResume clears it again.
            Player.GetComponent<Rigidbody>().isKinematic = true;
            ColorChangeToZero();
            iTween.MoveTo(GameObject.Find("Pause_menu"), iTween.Hash("x", 0f, "y", 0f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    IEnumerator TimeZero()
    {
        yield return new WaitForSeconds(1f);
        Time.timeScale = 0f;
    }

    void btnMenu()
    {
        // Time scale is global, so it is restored before leaving the scene.
        Time.timeScale = 1;
        TsAdsManager.VisibleAdmob();
        TsAdsManager.ShowAdmobInterstitial();
        SceneManager.LoadScene("0_MainMenu");
    }

    void btnReplay()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);

        GameObject.Find("Main Camera").transform.eulerAngles = new Vector3(transform.eulerAngles.x, 30, 0);
    }

    void btnContinue()
    {
        Time.timeScale = 1;

        GameManager.Instance.gameover = false;
        // Clears gameover and marks the run as continued. On level 6 every use_gravity object also
        // gets its reset flag set.
        GameManager.Instance._iscontinue = true;

        if (PlayerPrefs.GetInt("levelConditions") == 6)
        {
            use_gravity[] grav = FindObjectsOfType<use_gravity>();
            
            foreach (use_gravity g in grav)
            {
                g.reset = true;
            }
        }

        GameObject.Find("Main Camera").transform.eulerAngles = new Vector3(transform.eulerAngles.x, 30, 0);
        // Moves the game-over panel to x -10 in 0.1 s. Its oncomplete runs ColorChangeToOne, which
        // restarts the timer and shows the controls.
        iTween.MoveTo(GameObject.Find("GameOver"), iTween.Hash("x", -10f, "y", 0f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "ColorChangeToOne", "oncompletetarget", gameObject));

        // Looks up body again 0.7 s later, so Player refers to whatever object carries that name
        // by then.
        Invoke("set_player", 0.7f);
    }

    void set_player()
    {
        Player = GameObject.Find("body");
    }

    void btnResume()
    {
        AudioListener.pause = false;
        Player = GameObject.Find("body");
        Player.GetComponent<Rigidbody>().isKinematic = false;
        iTween.MoveTo(GameObject.Find("Pause_menu"), iTween.Hash("x", -20f, "y", 0f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "ColorChangeToOne", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Runs as an iTween oncomplete and reverses ColorChangeToZero. The HUD returns to y 1.7, where
    /// ColorChangeToZero moves it to y 4.
    /// </summary>
    public void ColorChangeToOne()
    {
        AudioListener.pause = false;
        onetime = false;

        foreach (GameObject c in controls)
        {
            c.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
        iTween.MoveTo(GameObject.Find("Remaining"), iTween.Hash("y", 1.7f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("TimerBg"), iTween.Hash("y", 1.7f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(pause, iTween.Hash("y", 1.7f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    public void ColorChangeToZero()
    {
        onetime = true;

        foreach (GameObject c in controls)
        {
            c.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        }
        iTween.MoveTo(GameObject.Find("Remaining"), iTween.Hash("y", 4f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutElastic));
        iTween.MoveTo(GameObject.Find("TimerBg"), iTween.Hash("y", 4f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutElastic));
        iTween.MoveTo(pause, iTween.Hash("y", 4f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutElastic));
    }

    void moveDeliveryPoint(string name, Vector3 pos, Vector3 rot)
    {
        GameObject.Find(name).transform.localPosition = pos;
        GameObject.Find(name).transform.eulerAngles = rot;
    }

    public void Level_Complete()
    {
        // win is set before the check, so a Level_Fail after this sees win and shows no game-over
        // panel.
        GameManager.Instance.win = true;

        if (!GameManager.Instance.gameover && !GameManager.Instance.timeover)
        {
            openLock();
            ColorChangeToZero();

            //kinematic for player
            Invoke("_kinematic", 1.5f);

            // Level 12 shows the Win panel and every other level shows LevelComplete. Both arrive
            // after a 3 s delay and then call show_chart.
            if (PlayerPrefs.GetInt("levelConditions") == 12)
            {
                iTween.MoveTo(GameObject.Find("Win"), iTween.Hash("x", 0f, "y", 0f, "time", 0.5f, "delay", 3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "show_chart", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(GameObject.Find("LevelComplete"), iTween.Hash("x", 0f, "y", 0f, "time", 0.5f, "delay", 3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "show_chart", "oncompletetarget", gameObject));
            }
        }
    }

    void _kinematic()
    {
        Player = GameObject.Find("body");
        Player.GetComponent<Rigidbody>().isKinematic = true;
    }

    void openLock()
    {
        // Unlocks the next level only when the level just finished is the highest one unlocked,
        // and never past 12. Example: Level 4 with levelConditions 4 becomes Level 5, while
        // replaying level 2 leaves it at 4.
        if (PlayerPrefs.GetInt("Level") < 12)
        {
            if (PlayerPrefs.GetInt("levelConditions") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            }
        }
    }

    void show_chart()
    {
        AudioListener.pause = true;
        TsAdsManager.ShowChartboost();
    }

    public void Level_Fail()
    {
        // gameover is set first, so a Level_Complete after this skips its panel.
        GameManager.Instance.gameover = true;

        if (!GameManager.Instance.timeover && !GameManager.Instance.win)
        {
            ColorChangeToZero();
            iTween.MoveTo(GameObject.Find("GameOver"), iTween.Hash("x", 0f, "y", 0f, "time", 0.5f, "delay", 2f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "show_unity", "oncompletetarget", gameObject));
        }
    }

    void show_unity()
    {
        AudioListener.pause = true;
        TsAdsManager.ShowUnityAd();
    }

    public void set_buttons()
    {
        // This swap goes one way only, since nothing here switches the buttons back if life rises
        // again.
        if (GameManager.Instance.life == 0)
        {
            conti.SetActive(false);
            ad_button.SetActive(true);
        }
    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            // When no rewarded video is ready, a notice shows for 1 s and active_false then hides
            // it.
            popup.SetActive(true);
            Invoke("active_false", 1f);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only a finished video leads to a continue. A skipped or failed one leaves the game-over
        // panel as it is.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                continue_after_ad();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    void active_false()
    {
        popup.SetActive(false);
    }

    void continue_after_ad()
    {
        // A finished rewarded video ends in a continue.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(game_id);
        }

        btnContinue();
    }
}
