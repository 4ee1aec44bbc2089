/*
 * Each frame, switches this car's CarAIControl target: the car chases the object named Player_Car
 * while within 15 units of it, and heads for WayPoint otherwise.
 */
using UnityEngine;

public class checkDistance1 : MonoBehaviour {

	public GameObject player,WayPoint;
	float xDist, Distance, y_euler;
	bool once;

	void Start () {
		once = false;
		// This lookup replaces any player set in the Inspector, so an object named Player_Car must
		// exist.
		player = GameObject.Find ("Player_Car");
	}

	void Update () {
		Distance = Vector3.Distance(player.transform.position, gameObject.transform.position);

		// Example: a player 10 units away becomes the target; at 15.1 units the car goes back to
		// WayPoint.
		if(Distance>=-15&&Distance<=15)
        {
            gameObject.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().enabled = false;
            gameObject.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().SetTarget(player.transform);
            gameObject.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().enabled = false;
            gameObject.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().SetTarget(WayPoint.transform);
            gameObject.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().enabled = true;
        }
	}
}
