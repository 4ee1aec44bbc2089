using UnityEngine;

public class CameraFollow2D : MonoBehaviour {

	public Transform target;

	private Transform cam;

	// Use this for initialization
	void Start () {
        
        cam = transform;
	}

    // Update is called once per frame
    void Update()
    {
        // Takes the target's x and y but keeps the camera's own z, so its depth never changes.
        cam.position = new Vector3(target.position.x ,target.position.y, cam.position.z);
      }
}
