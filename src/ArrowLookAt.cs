using UnityEngine;

public class ArrowLookAt : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Aims at the first child of the checkpoint numbered by the levelConditions preference.
		if(GameObject.Find ("Check_Point" + PlayerPrefs.GetInt ("levelConditions")).transform.childCount>0){
			transform.LookAt(GameObject.Find ("Check_Point" + PlayerPrefs.GetInt ("levelConditions")).transform.GetChild (0).transform);

		}
	}
}
