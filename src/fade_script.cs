/*
 * Fades a full-screen image up to opaque and back down, pausing audio and setting GamePlayScript's
 * onetime flag for the duration. fadeOut restarts itself every 0.07 s, adding 0.1 alpha, then
 * hands over to fadeIn, which lowers alpha every 0.15 s; both alpha fields persist between calls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class fade_script : MonoBehaviour
{
	[HideInInspector] public float tranparancy;
	public GameObject fadeImg;
	public GameObject gamePlayScript; 

	[HideInInspector] public float tranparancy1 = 1;
	void Start()
	{
		
	}

	public IEnumerator fadeOut()
	{
		fadeImg.SetActive (true);
		gamePlayScript.GetComponent<GamePlayScript> ().onetime = true;
		AudioListener.pause = true;

		yield return new WaitForSeconds (.07f);
		Color colr = fadeImg.GetComponent<Image> ().color;
		tranparancy = tranparancy + 0.1f;
		colr.a = tranparancy;		
		fadeImg.GetComponent<Image> ().color = colr;

		// Ten 0.1 steps from zero bring alpha to about 1, so the fade-out ends after roughly 0.7
		// s.
		if (fadeImg.GetComponent<Image> ().color.a < 1f) {
			StartCoroutine (fadeOut ());
		} else {
			yield return new WaitForSeconds (0.3f);
			StartCoroutine (fadeIn ());
		}
	}

	IEnumerator fadeIn()
	{
		yield return new WaitForSeconds (.15f);

		Color colr = fadeImg.GetComponent<Image> ().color;
		tranparancy1 = tranparancy1 - 0.1f;
		colr.a = tranparancy1;
		fadeImg.GetComponent<Image> ().color = colr;

		if ((fadeImg.GetComponent<Image> ().color.a > 0f)) {
			StartCoroutine (fadeIn ());

		} else {
			if (!GameManager.Instance.FadeProcess) {
				GameManager.Instance.FadeProcess = true;
				tranparancy = 0f;
				tranparancy1 = 1f;
			}
			fadeImg.SetActive (false);
			gamePlayScript.GetComponent<GamePlayScript> ().onetime = false;
			AudioListener.pause = false;
		}

	}
		
}
