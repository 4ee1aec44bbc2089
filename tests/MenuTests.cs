/*
 * Provides the shared test base and checks the two menu scenes. Because xUnit builds a new
 * test-class instance for each test, the SceneTest constructor wipes PlayerPrefs, restores the
 * time scale and audio, and registers the scenes before every test. The assembly attribute runs
 * tests one at a time, since they share static state such as Engine, PlayerPrefs and
 * GameManager.Instance. The helpers find objects by name, and each press is followed by one 1/60 s
 * frame, so the asserts see the next frame's state. MenuTests walks through car browsing, car
 * choice, rewarded car ads and level choice.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes afresh for each test, with empty PlayerPrefs.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.pause = false;
        Scenes.Register();
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected static bool Shown(string name) { return Find(name) != null; }
    protected static bool Enabled(string name) { return Get<tk2dButton>(name).enabled; }
    protected static void Frame() { Engine.Frame(1f / 60); }
    protected static void Load(string scene) { Engine.LoadScene(scene); Frame(); }
    /// <summary>
    /// The message is followed by one frame so that effects deferred to the next update show up;
    /// the int overload passes a number such as a car or a level.
    /// </summary>
    protected static void Press(string name, string method) { Find(name).SendMessage(method); Frame(); }
    protected static void Press(string name, string method, int n) { Find(name).SendMessage(method, n); Frame(); }

    // Makes the next ad ready, ending in result, and presses the object's ad button.
    protected static void ShowAd(string name, ShowResult result)
    {
        Advertisement.ReadyForTest(result);
        Press(name, "ShowRewardedAd");
    }
}

public class MenuTests : SceneTest
{
    [Fact]
    public void BrowseCars_ShowsOneCarAndSwitchesTheEndButtons()
    {
        // A fresh start has only car 1 unlocked: Lock1 is hidden and Lock2 shown.
        Load("0_MainMenu");
        Assert.Equal(1, PlayerPrefs.GetInt("Car"));
        Assert.False(Shown("Lock1"));
        Assert.True(Shown("Lock2"));

        // The end buttons switch off at the first and third cars; one btnRight from car 1 shows
        // car 2 together with its lock.
        Press("CarSelection", "btnLeft");
        Assert.False(Enabled("Left"));
        Press("CarSelection", "btnRight");
        Assert.True(Enabled("Left"));
        Assert.True(Shown("Car2") && Shown("CarLock2"));
        Assert.False(Shown("Car1") || Shown("CarLock1"));
        Press("CarSelection", "btnRight");
        Press("CarSelection", "btnRight");
        Assert.True(Shown("Car3"));
        Assert.False(Enabled("Right"));
        Press("CarSelection", "btnLeft");
        Assert.True(Enabled("Right") && Shown("Car2"));

        Press("CarSelection", "btnMenu");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("CarSelect"));
    }

    [Fact]
    public void ChooseCar_LoadsLevelsOnlyForAnUnlockedCar()
    {
        Load("0_MainMenu");
        Press("CarSelection", "btnRight");
        // Car 2 is still locked, so choosing it keeps the main menu and leaves its button enabled.
        Press("CarSelection", "btnCar", 2);
        Assert.Equal("0_MainMenu", Engine.scene);
        Assert.True(Enabled("Car2"));

        PlayerPrefs.SetInt("Car", 2);
        // This is sent without a frame, so the test sees the button disabled at once, and only
        // after Frame the stored car_selection and the scene change.
        Find("CarSelection").SendMessage("btnCar", 2);
        Assert.False(Enabled("Car2"));
        Frame();
        Assert.Equal(2, GameManager.Instance.car_selection);
        Assert.Equal("1_Levels", Engine.scene);
    }

    [Fact]
    public void RewardedCarAd_UnlocksOnlyWhenFinished()
    {
        Load("0_MainMenu");
        // The popup is still up at 1.3 s and gone by 1.6 s.
        Press("CarSelection", "ShowRewardedAd");
        Assert.True(Shown("Popup"));
        Engine.Run(1.3f);
        Assert.True(Shown("Popup"));
        Engine.Run(0.3f);
        Assert.False(Shown("Popup"));

        foreach (ShowResult nothing in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            ShowAd("CarSelection", nothing);
            Assert.Equal(1, PlayerPrefs.GetInt("Car"));
        }
        // Each Finished ad unlocks the next car; once car 3 is unlocked, the ad button and Lock3
        // are gone a frame later.
        ShowAd("CarSelection", ShowResult.Finished);
        Assert.Equal(2, PlayerPrefs.GetInt("Car"));
        Assert.False(Shown("Lock2"));
        Assert.True(Shown("AdButton"));
        ShowAd("CarSelection", ShowResult.Finished);
        Frame();
        Assert.Equal(3, PlayerPrefs.GetInt("Car"));
        Assert.False(Shown("Lock3") || Shown("AdButton"));
    }

    [Fact]
    public void ChooseLevel_PlaysOnlyAnUnlockedLevel()
    {
        // PlayerPrefs start empty, so reading 1 for both keys shows the level list stores level 1
        // as the highest and the chosen level.
        Load("1_Levels");
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelConditions"));
        Assert.False(Shown("Lock1"));
        Assert.True(Shown("Lock2"));

        // Selecting a level enlarges its outline to 1.2; playing a locked level stays on the list
        // and shows no Loading screen.
        Press("Levels", "btnLevel", 2);
        Assert.Equal(1.2f, Find("Outline2").transform.localScale.x);
        Assert.Equal(1f, Find("Outline1").transform.localScale.x);
        Press("Levels", "btnPlay");
        Assert.Equal("1_Levels", Engine.scene);
        Assert.False(Shown("Loading"));

        Press("Levels", "btnLevel", 1);
        Assert.Equal(1f, Find("Outline2").transform.localScale.x);
        // Playing an unlocked level disables the back, select and level buttons and shows Loading
        // at once; the scene switches on the next frame.
        Find("Levels").SendMessage("btnPlay");
        Assert.False(Enabled("Back") || Enabled("Select") || Enabled("Level1") || Enabled("Level12"));
        Assert.True(Shown("Loading"));
        Frame();
        Assert.Equal("2_GamePlay", Engine.scene);
        Assert.Equal(1, PlayerPrefs.GetInt("levelConditions"));

        Load("1_Levels");
        Press("Levels", "btnMenu");
        Assert.Equal("0_MainMenu", Engine.scene);
    }
}
