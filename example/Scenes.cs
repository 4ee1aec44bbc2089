using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part that Unity's scene files would play: the game's three scenes, in build
/// order, with their objects built in code and the scripts' fields set as the Inspector would.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("0_MainMenu", MainMenu);
        Engine.AddScene("1_Levels", Levels);
        Engine.AddScene("2_GamePlay", GamePlay);
    }

    public static GameObject Make(string name, bool active = true, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    // prefix1 to prefix{count}; the first `on` of them active.
    static GameObject[] Row(string prefix, int count, int on)
    {
        return Enumerable.Range(1, count).Select(i => Make(prefix + i, i <= on)).ToArray();
    }

    static GameObject Button(GameObject go)
    {
        go.AddComponent<tk2dButton>();
        return go;
    }

    public static void MainMenu()
    {
        var s = Make("CarSelection").AddComponent<CarSelection>();
        s.Selection = new[] { Make("MainMenu", false), Make("CarSelect") };
        s.Cars = Row("Car", 3, 1).Select(Button).ToArray();
        s.locks = Row("Lock", 3, 3);
        s.cars_lock = Row("CarLock", 3, 1);
        s.left = Button(Make("Left"));
        s.right = Button(Make("Right"));
        s.popup = Make("Popup", false);
        s.ad_button = Make("AdButton");
    }

    public static void Levels()
    {
        var l = Make("Levels").AddComponent<LevelsScript>();
        l.levelActive = Row("Level", 12, 12).Select(Button).ToArray();
        l.locks = Row("Lock", 12, 12);
        l.outlines = Row("Outline", 12, 12);
        l.loadingMenu = Make("Loading", false);
        l.filling = Make("Filling");
        l.filling.AddComponent<Image>();
        Button(Make("Back"));
        Button(Make("Select"));
    }

    public static void GamePlay()
    {
        var play = Make("GamePlay");
        var levels = Row("Level", 12, 0);
        play.AddComponent<Game_Controller>().LPlay = levels;
        var g = play.AddComponent<GamePlayScript>();

        var bike = Make("Motorcycle");
        bike.AddComponent<Motorcycle_Controller>();
        var body = Make("body", true, bike);
        body.AddComponent<Rigidbody>();
        Make("Nitro", false, body);
        Make("Collider(Clone)", true, body).AddComponent<Collider>();
        foreach (GameObject level in levels)
        {
            var point = Make("DeliveryPoint", true, level, 40, 0);
            point.AddComponent<DeliveryPointScript>();
            point.AddComponent<Collider>();
        }
        var rock = Make("Rock", true, levels[5], 12, 6);
        rock.AddComponent<use_gravity>();
        rock.AddComponent<Rigidbody>();

        g.timer = Make("Timer").AddComponent<tk2dTextMesh>();
        g.life = Make("Life").AddComponent<tk2dTextMesh>();
        Make("Remaining", true, null, 0, 1.7f);
        Make("TimerBg", true, null, 0, 1.7f);
        g.pause = Make("Pause", true, null, 0, 1.7f);
        Make("Pause_menu", true, null, -20);
        Make("GameOver", true, null, -10);
        Make("LevelComplete", true, null, 20);
        Make("Win", true, null, 20);
        g.controls = new[] { "Gas", "Brake", "NitroButton" }.Select(n => new GameObject(n, typeof(RectTransform))).ToArray();
        g.count_down = Make("CountDown", false);
        g.popup = Make("Popup", false);
        g.conti = Make("Continue");
        g.ad_button = Make("AdButton", false);
        g.filling = Make("Filling");
        g.filling.AddComponent<Image>().fillAmount = 0;

        var camera = Make("Main Camera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<CameraFollow2D>().target = body.transform;
        for (int i = 1; i <= 12; i++)
        {
            Make("Target", true, Make("Check_Point" + i, true, null, 10 * i), 0, 2);
        }
        Make("Arrow", true, null, 0, 3).AddComponent<ArrowLookAt>();

        var fade = Make("Fade").AddComponent<fade_script>();
        fade.fadeImg = Make("FadeImage", false);
        fade.fadeImg.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        fade.gamePlayScript = play;
        Make("Follower", true, null, 30, 2).AddComponent<Look_At>().gamePlayScript = play;
    }
}
