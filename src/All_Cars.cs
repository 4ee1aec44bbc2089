/*
 * Keeps a static reference to itself once started, so other scripts can switch every listed car's
 * Rigidbody between kinematic and physics-driven at once.
 */
using UnityEngine;


public class All_Cars : MonoBehaviour {

	public GameObject[] cars;
	public static All_Cars Static;


	// Use this for initialization
	void Start () {

		Static = this;
	
	}
	
	public void  kinematic_true(){
		
		foreach(GameObject car in cars){
			car.GetComponent<Rigidbody>().isKinematic = true;
		}
	}
	
	public void  kinematic_false(){
		
		foreach(GameObject car in cars){
			car.GetComponent<Rigidbody>().isKinematic = false;
		}
	}

}
