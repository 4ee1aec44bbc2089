/*
 * Runs in Awake and reads the saved levelConditions value. It places the motorcycle and turns on
 * the matching level layout, LPlay[value - 1], for values 1 to 12. Levels 7 and 8 start at x 10
 * and the rest at x -4.65, all at y 1 with no rotation. Any other value leaves the motorcycle
 * where it is and turns on no layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_Controller : MonoBehaviour
{
    /// <summary>
    /// Needs at least 12 entries in level order, because the index used is levelConditions minus 1.
    /// </summary>
    public GameObject[] LPlay;

    void Awake()
    {
        // Awake runs before any Start, so the motorcycle is placed and the layout is active before
        // GamePlayScript begins its countdown.
        set_initial();
    }

    void set_initial()
    {
        if (PlayerPrefs.GetInt("levelConditions") == 1)
        {
            movePlayer("Motorcycle", new Vector3(-4.65f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[0].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 2)
        {
            movePlayer("Motorcycle", new Vector3(-4.65f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[1].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 3)
        {
            movePlayer("Motorcycle", new Vector3(-4.65f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[2].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 4)
        {
            movePlayer("Motorcycle", new Vector3(-4.65f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[3].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 5)
        {
            movePlayer("Motorcycle", new Vector3(-4.65f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[4].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 6)
        {
            movePlayer("Motorcycle", new Vector3(-4.65f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[5].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 7)
        {
            movePlayer("Motorcycle", new Vector3(10f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[6].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 8)
        {
            movePlayer("Motorcycle", new Vector3(10f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[7].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 9)
        {
            movePlayer("Motorcycle", new Vector3(-4.65f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[8].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 10)
        {
            movePlayer("Motorcycle", new Vector3(-4.65f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[9].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 11)
        {
            movePlayer("Motorcycle", new Vector3(-4.65f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[10].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 12)
        {
            movePlayer("Motorcycle", new Vector3(-4.65f, 1f, 0f), new Vector3(0f, 0f, 0f));
            LPlay[11].SetActive(true);
        }
    }

    void movePlayer(string name, Vector3 pos, Vector3 rot)
    {
        // Position is set in the parent's local space, but rotation is set in world space.
        GameObject.Find(name).transform.localPosition = pos;
        GameObject.Find(name).transform.eulerAngles = rot;
    }
}
