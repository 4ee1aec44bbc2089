/*
 * Drives the 2_GamePlay scene through whole play sessions. Each test loads a level with chosen
 * PlayerPrefs, sends the messages the scene's buttons and triggers would send, and advances the
 * engine clock. It then reads positions, flags and texts from the scene and from
 * GameManager.Instance. Panel x positions show whether a menu is off screen or has arrived, so
 * many checks wait out a slide with Engine.Run. Run times such as 0.6 s or 2.2 s sit on either
 * side of the moment a panel stops moving.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : SceneTest
{
    static GameManager Game { get { return GameManager.Instance; } }
    static float X(string name) { return Find(name).transform.localPosition.x; }
    static float Y(string name) { return Find(name).transform.localPosition.y; }
    static bool Kinematic { get { return Get<Rigidbody>("body").isKinematic; } }
    /// <summary>
    /// Both must hold: the Gas gauge at full width and GamePlayScript.onetime false.
    /// </summary>
    static bool HudShown { get { return Find("Gas").transform.localScale.x == 1 && !Find("GamePlay").GetComponent<GamePlayScript>().onetime; } }

    /// <summary>
    /// Level is the highest unlocked level and levelConditions the level to play; both are set
    /// before loading so the new scene starts from them.
    /// </summary>
    static void Play(int level, int highest)
    {
        PlayerPrefs.SetInt("Level", highest);
        PlayerPrefs.SetInt("levelConditions", level);
        Load("2_GamePlay");
    }

    /// <summary>
    /// The HUD test shows the timer stays blank until ColorChangeToOne is pressed, so this press is
    /// what brings the HUD in; the half second covers its entry.
    /// </summary>
    static void PlayWithHud(int level, int highest)
    {
        Play(level, highest);
        Press("GamePlay", "ColorChangeToOne");
        Engine.Run(0.5f);
    }

    [Fact]
    public void LevelStart_PlacesTheBikeAndHidesTheHud()
    {
        // These are set to the opposite of a fresh level, so the assertions below prove that
        // loading resets them and are not just seeing defaults.
        Game.win = Game.gameover = true;
        Game.life = 0;
        Play(7, 7);
        Assert.True(Shown("Level7"));
        Assert.False(Shown("Level1") || Shown("Level8"));
        Assert.Equal(10f, X("Motorcycle"));
        Assert.Equal(1f, Y("Motorcycle"));
        Assert.False(Game.win || Game.gameover);
        Assert.Equal(3, Game.life);
        Assert.True(Shown("CountDown"));
        Engine.Run(0.5f);
        // Half a second after loading without the HUD press, the Brake button is still collapsed
        // and Remaining and Pause sit at y 4.
        Assert.Equal(0f, Find("Brake").transform.localScale.x);
        Assert.Equal(4f, Y("Remaining"), 3);
        Assert.Equal(4f, Y("Pause"), 3);

        // The bike's start depends on the level played, not the highest one: level 7 puts it at
        // (10, 1) and level 1 at x -4.65.
        Play(1, 7);
        Assert.Equal(-4.65f, X("Motorcycle"));
    }

    [Fact]
    public void Hud_ShowsAndTheTimerCountsOnlyWhileItShows()
    {
        Play(1, 1);
        // Two seconds without the HUD press leave the timer blank, while life already reads 3.
        Engine.Run(2);
        Assert.Equal("", Get<tk2dTextMesh>("Timer").text);
        Assert.Equal("3", Get<tk2dTextMesh>("Life").text);

        Press("GamePlay", "ColorChangeToOne");
        // 65 s of run time reads as 01:05: whole minutes, then the remaining seconds, each with
        // two digits.
        Engine.Run(65);
        Assert.True(HudShown);
        Assert.Equal(1.7f, Y("TimerBg"), 3);
        Assert.Equal("01:05", Get<tk2dTextMesh>("Timer").text);
    }

    [Fact]
    public void Nitro_FillsUseAndDone()
    {
        Play(1, 1);
        // Two presses take the gauge to full, half a gauge per press.
        Press("GamePlay", "fill_nitro");
        Assert.Equal(0.5f, Get<Image>("Filling").fillAmount);
        Press("GamePlay", "fill_nitro");
        Assert.Equal(1f, Get<Image>("Filling").fillAmount);

        // Using nitro shows the Nitro object and sets the bike's speed to 120; done_nitro hides
        // the object and sets the speed to 65.
        Press("GamePlay", "use_nitro");
        Assert.True(Shown("Nitro"));
        Assert.Equal(120f, Get<Motorcycle_Controller>("Motorcycle").speed);
        Press("GamePlay", "done_nitro");
        Assert.False(Shown("Nitro"));
        Assert.Equal(65f, Get<Motorcycle_Controller>("Motorcycle").speed);
    }

    [Fact]
    public void PauseAndResume_FreezeTheBikeAndSwapTheMenu()
    {
        PlayWithHud(1, 1);
        // Pausing mutes all audio and freezes the body; 0.6 s is long enough for the pause menu to
        // reach x 0.
        Press("GamePlay", "btnPause");
        Engine.Run(0.6f);
        Assert.True(AudioListener.pause && Kinematic);
        Assert.Equal(0f, X("Pause_menu"));
        Assert.False(HudShown);

        // Resume lifts the mute and the freeze at once, but the menu needs another 0.6 s to slide
        // back to x -20.
        Press("GamePlay", "btnResume");
        Assert.False(AudioListener.pause || Kinematic);
        Engine.Run(0.6f);
        Assert.Equal(-20f, X("Pause_menu"));
        Assert.True(HudShown);
    }

    [Fact]
    public void AfterAWin_PauseAndFailOpenNoPanel()
    {
        PlayWithHud(1, 1);
        // With win already set, pause and fail still mute the audio and set gameover, yet neither
        // panel moves, the body stays free and the HUD stays.
        Game.win = true;
        Press("GamePlay", "btnPause");
        Press("GamePlay", "Level_Fail");
        Engine.Run(3);
        Assert.True(AudioListener.pause && Game.gameover);
        Assert.False(Kinematic);
        Assert.Equal(-20f, X("Pause_menu"));
        Assert.Equal(-10f, X("GameOver"));
        Assert.True(HudShown);
    }

    [Fact]
    public void Delivery_CompletesTheLevelOnce()
    {
        PlayWithHud(1, 1);
        // The trigger gets the bike's Collider(Clone), as a real collision would pass it, and
        // Level becomes 2 at once.
        Find("DeliveryPoint").SendMessage("OnTriggerEnter", Get<Collider>("Collider(Clone)"));
        Assert.True(Game.win);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        // By 1.6 s the bike is frozen and the HUD hidden; at 3.1 s the LevelComplete panel is
        // still moving, and by 3.7 s it has arrived and the audio is paused.
        Engine.Run(1.6f);
        Assert.True(Kinematic);
        Assert.False(HudShown);
        Engine.Run(1.5f);
        Assert.NotEqual(0f, X("LevelComplete"));
        Engine.Run(0.6f);
        Assert.Equal(0f, X("LevelComplete"));
        Assert.True(AudioListener.pause);

        // With win cleared by hand, touching the point again leaves win false, so a delivery
        // counts once per level.
        Game.win = false;
        Find("DeliveryPoint").SendMessage("OnTriggerEnter", Get<Collider>("Collider(Clone)"));
        Assert.False(Game.win);
    }

    [Fact]
    public void LevelComplete_UnlocksOnlyFromTheHighestAndNotPastTwelve()
    {
        // Completing level 3 while 5 is unlocked leaves Level at 5, and completing 12 leaves it at
        // 12; at 12 the Win panel comes in instead of LevelComplete.
        Play(3, 5);
        GamePlayScript.Static.Level_Complete();
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));

        Play(12, 12);
        GamePlayScript.Static.Level_Complete();
        Assert.Equal(12, PlayerPrefs.GetInt("Level"));
        Engine.Run(3.6f);
        Assert.Equal(0f, X("Win"));
        Assert.NotEqual(0f, X("LevelComplete"));
    }

    [Fact]
    public void FailAndContinue_ResetsLevelSixAndBringsTheHudBack()
    {
        PlayWithHud(6, 6);
        // The rock is moved out of place and set falling so the test can see that continuing puts
        // it back and stops it.
        Transform rock = Find("Rock").transform;
        Vector3 start = rock.position;
        rock.position = new Vector3(0, -5, 0);
        Get<Rigidbody>("Rock").velocity = new Vector3(0, -3, 0);

        Press("GamePlay", "Level_Fail");
        Assert.True(Game.gameover);
        Assert.False(HudShown);
        // The GameOver panel is still sliding at 2.2 s and rests at x 0 by 2.7 s.
        Engine.Run(2.2f);
        Assert.NotEqual(0f, X("GameOver"));
        Engine.Run(0.5f);
        Assert.Equal(0f, X("GameOver"));

        // Continue clears gameover, sets _iscontinue and restores the rock's height with zero
        // velocity; within 0.3 s the panel is back at x -10.
        Press("GamePlay", "btnContinue");
        Assert.False(Game.gameover);
        Assert.True(Game._iscontinue);
        Assert.Equal(start.y, rock.position.y);
        Assert.Equal(0f, Get<Rigidbody>("Rock").velocity.magnitude);
        Engine.Run(0.3f);
        Assert.Equal(-10f, X("GameOver"));
        Assert.True(HudShown);

        // With no lives left, one frame later Continue is hidden and the ad button takes its
        // place.
        Game.life = 0;
        Frame();
        Assert.False(Shown("Continue"));
        Assert.True(Shown("AdButton"));
    }

    [Fact]
    public void RewardedContinueAd_ContinuesOnlyWhenFinished()
    {
        PlayWithHud(1, 1);
        Press("GamePlay", "Level_Fail");
        // The popup is gone 1.1 s after it appears.
        Press("GamePlay", "ShowRewardedAd");
        Assert.True(Shown("Popup"));
        Engine.Run(1.1f);
        Assert.False(Shown("Popup"));

        // Skipped and Failed ads leave the game over; only a Finished ad continues it.
        foreach (ShowResult nothing in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            ShowAd("GamePlay", nothing);
            Assert.True(Game.gameover);
        }
        ShowAd("GamePlay", ShowResult.Finished);
        Assert.False(Game.gameover);
        Assert.True(Game._iscontinue);
    }

    [Fact]
    public void AfterALevel_NextReplayMenuAndRespawn()
    {
        Play(1, 2);
        Vector3 body = Find("body").transform.localPosition;
        // Respawn moves the body up by 1 and forward by 1.8 from where it stood.
        Press("GamePlay", "btnRespawn");
        Assert.Equal(body.x + 1.8f, Find("body").transform.localPosition.x, 3);
        Assert.Equal(body.y + 1f, Find("body").transform.localPosition.y, 3);

        Press("GamePlay", "use_nitro");
        // Replay reloads the game scene, which drops the nitro effect started just before it.
        Press("GamePlay", "btnReplay");
        Assert.Equal("2_GamePlay", Engine.scene);
        Assert.False(Shown("Nitro"));

        // Next level leads to the level list, with levelConditions set one past the level just
        // played.
        Press("GamePlay", "btnNextLevel");
        Assert.Equal("1_Levels", Engine.scene);
        Assert.Equal(2, PlayerPrefs.GetInt("levelConditions"));

        Play(1, 1);
        Press("GamePlay", "btnMenu");
        Assert.Equal("0_MainMenu", Engine.scene);
    }

    [Fact]
    public void Fade_RaisesThenLowersTheImageWithTheTimerStopped()
    {
        PlayWithHud(1, 1);
        // The loop ends once FadeImage is gone, capped at 600 frames, ten seconds at 1/60 s; on
        // every frame the audio must stay paused and onetime stay set.
        Press("Fade", "fadeOut");
        Assert.True(AudioListener.pause);
        float highest = 0;
        for (int i = 0; i < 600 && Shown("FadeImage"); i++)
        {
            highest = System.Math.Max(highest, Get<Image>("FadeImage").color.a);
            Assert.True(AudioListener.pause && GamePlayScript.Static.onetime);
            Frame();
        }
        // The fade has to reach full opacity along the way and end transparent, with the audio
        // pause and onetime both released.
        Assert.True(highest >= 1f);
        Assert.False(Shown("FadeImage"));
        Assert.True(Find("Fade").GetComponent<fade_script>().fadeImg.GetComponent<Image>().color.a <= 0f);
        Assert.False(AudioListener.pause || GamePlayScript.Static.onetime);
    }

    [Fact]
    public void Followers_TrackTheBikeAndTheCheckPoint()
    {
        Play(2, 2);
        // After one frame the camera sits on the body's x and y, at z -10.
        Frame();
        Vector3 body = Find("body").transform.position;
        Assert.Equal(body.x, Find("Main Camera").transform.position.x);
        Assert.Equal(body.y, Find("Main Camera").transform.position.y);
        Assert.Equal(-10f, Find("Main Camera").transform.position.z);

        // Check_Point2's child stands at (20, 2), the arrow at (0, 3): it turns to +x.
        Assert.Equal(90f, Find("Arrow").transform.eulerAngles.y, 2);

        // One second of run time should move the Follower about 3 units, and it should face the
        // body. Atan2(x, z) gives the yaw in degrees, with 0 along +z and 90 along +x.
        Vector3 start = Find("Follower").transform.position;
        Engine.Run(1);
        Transform follower = Find("Follower").transform;
        Assert.InRange(Vector3.Distance(start, follower.position), 2.9f, 3.01f);
        Vector3 toBike = body - follower.position;
        Assert.Equal(System.Math.Atan2(toBike.x, toBike.z) * 180 / System.Math.PI, follower.eulerAngles.y, 2);
    }
}
