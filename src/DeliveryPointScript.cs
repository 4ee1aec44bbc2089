/*
 * Completes the level the first time an object named "Collider(Clone)" enters this trigger; later
 * entries are ignored.
 */
using UnityEngine;

public class DeliveryPointScript : MonoBehaviour {
	bool onetime;
	// Use this for initialization
	void Start () {
		onetime = true;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name == "Collider(Clone)" && onetime)
		{
			GamePlayScript.Static.Level_Complete ();
			onetime = false;
		}
	}
}
