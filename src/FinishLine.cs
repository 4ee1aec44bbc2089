/*
 * Routes trigger entries to the race script by this collider's role. The finish line counts laps
 * for enemies and for the player, while midline, reseter and postFinish markers react only to the
 * player.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour {

	public Racing_GamePlay obj;

	public finishType colType;
	public enum finishType {finishLine,reseter , midline ,postFinish};

	void OnTriggerEnter(Collider other) {
	if(colType == finishType.finishLine)
	{
		if (other.tag == "enemy")
		{
			obj.countEnemyLap(other.transform.gameObject);
		}
		else if (other.tag == "Player") {
			obj.increaseLap();
		}
	}


	else if (colType == finishType.midline && other.tag =="Player")
	{
		obj.midWay();
	}

	else if (colType == finishType.reseter && other.tag =="Player")
	{
		obj.resetWay();
	}
	else if (colType == finishType.postFinish && other.tag =="Player")
	{
		obj.postWay();
	}
	}
}
