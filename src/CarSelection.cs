/*
 * Runs a car-selection screen. The left and right buttons step a displayed index through three car
 * models. The saved "Car" preference counts the unlocked models and hides their lock icons. A
 * finished rewarded video ad raises that count by one. Picking an unlocked car stores a one-based
 * index in GameManager and loads the level list scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class CarSelection : MonoBehaviour {

	public GameObject[] Cars;
	public GameObject[] Selection;
	public GameObject[] locks;
	public GameObject[] cars_lock;
	public GameObject left,right,popup,ad_button;
	/// <summary>
	/// Index of the car model on display, kept between 0 and 2 by btnLeft and btnRight.
	/// </summary>
	private int Count;
	private string game_id="YOUR_GAME_ID";



	void Start () {

		AudioListener.pause = false;

		Count = 0;
		GameManager.Instance.car = 0;
		// GetInt yields 0 when the key was never saved, so a first run starts with one unlocked
		// car.
		if (PlayerPrefs.GetInt ("Car") == 0) {
			PlayerPrefs.SetInt ("Car", 1);
		}

		// Car counts unlocked models, so a value of 2 hides locks[0] and locks[1]; locks needs at
		// least that many entries.
		for (int i = 0; i < PlayerPrefs.GetInt("Car"); i++) {
			locks [i].SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Car") == 3) {
			ad_button.SetActive (false);
		}

		if (Advertisement.isSupported) {
			Advertisement.Initialize (game_id);
		}
	}
	
	void btnLeft(){


		if(Count > 0){
			Count--;

			foreach(GameObject car in Cars){
				car.SetActive(false);
			}
			foreach(GameObject lock_car in cars_lock){
				lock_car.SetActive(false);
			}
			Cars[Count].SetActive(true);
			if(PlayerPrefs.GetInt("Car") <= 3)
				cars_lock[Count].SetActive(true);
			right.GetComponent<tk2dButton>().enabled = true;
		}
		else{
			left.GetComponent<tk2dButton>().enabled = false;
		}
	}

	void btnRight(){

		// Count stops at 2; pressing again at the end disables the right button instead of moving.
		if(Count < 2){
			Count++;

			foreach(GameObject car in Cars){
				car.SetActive(false);
			}
			foreach(GameObject lock_car in cars_lock){
				lock_car.SetActive(false);
			}
			Cars[Count].SetActive(true);
			if(PlayerPrefs.GetInt("Car") <= 3)
				cars_lock[Count].SetActive(true);
			left.GetComponent<tk2dButton>().enabled = true;
		}
		else{
			right.GetComponent<tk2dButton>().enabled = false;
		}
	}

	void btnCar(int num){ 
		if(num <= PlayerPrefs.GetInt("Car"))
		{
			foreach(GameObject car in Cars){
				car.GetComponent<tk2dButton>().enabled = false;
			}
			// The stored selection follows the displayed Count, not num: with Count 1 the
			// selection becomes 2.
			GameManager.Instance.car_selection = Count + 1;
			Application.LoadLevel ("1_Levels");
		}
	}
	// Update is called once per frame
	void Update () {

		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (Input.GetKey (KeyCode.Escape)) {
		}
		// Repeated every frame, so a car unlocked by the ad callback loses its lock icon without
		// the scene reloading.
		for (int i = 0; i < PlayerPrefs.GetInt("Car"); i++) {
			locks [i].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Car") == 3) {
			ad_button.SetActive (false);
		}

	}

	void btnMenu(){
		Selection[0].SetActive(true);
		Selection[1].SetActive(false);
	}


	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else {
			popup.SetActive(true);
			Invoke("active_false",1.5f);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			unlock_Cars();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	void active_false(){
		popup.SetActive(false);
	}

	void unlock_Cars(){

		if (Advertisement.isSupported) {
			Advertisement.Initialize (game_id);
		}
			
			// Each finished ad adds one unlocked car: 1 becomes 2, 2 becomes 3, and 3 stays 3.
			if(PlayerPrefs.GetInt("Car") == 1){
			PlayerPrefs.SetInt("Car",2);
			}
			else if(PlayerPrefs.GetInt("Car") == 2){
			PlayerPrefs.SetInt("Car",3);
			}
	}
}
