/// <summary>
/// The state that the scenes share: held by no scene object, made on first use and kept for the
/// run.
/// </summary>
public class GameManager
{
    private static GameManager instance;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    public int car;
    public int car_selection;
    public int life;

    public bool steering;
    public bool check_cam;
    public bool gameover;
    public bool win;
    public bool first_time;
    public bool timeover;
    public bool _iscontinue;
    public bool isreset;
    public bool FadeProcess;
}
