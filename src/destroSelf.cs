/*
 * Destroys its GameObject once time seconds have passed after Start.
 */
using UnityEngine;
using System.Collections;

public class destroSelf : MonoBehaviour {

	public float time = 5.0f;
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
