using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts the race laps that FinishLine reports. A player lap counts only when the post-finish
/// line and then the midline were crossed since the last counted lap; the reset line cancels
/// the lap in progress.
/// </summary>
public class Racing_GamePlay : MonoBehaviour
{
    public int laps = 3;

    private int lap;
    private bool post;
    private bool mid;
    private bool enemyFinished;
    private Dictionary<GameObject, int> enemyLaps = new Dictionary<GameObject, int>();

    public void postWay()
    {
        post = true;
    }

    public void midWay()
    {
        if (post)
        {
            mid = true;
        }
    }

    public void resetWay()
    {
        post = false;
        mid = false;
    }

    public void increaseLap()
    {
        if (mid)
        {
            lap++;
            resetWay();

            if (lap == laps)
            {
                GamePlayScript.Static.Level_Complete();
            }
        }
    }

    public void countEnemyLap(GameObject enemy)
    {
        int count;
        enemyLaps.TryGetValue(enemy, out count);
        enemyLaps[enemy] = count + 1;

        // The first enemy to finish the race fails the level.
        if (count + 1 >= laps && !enemyFinished)
        {
            enemyFinished = true;
            GamePlayScript.Static.Level_Fail();
        }
    }
}
