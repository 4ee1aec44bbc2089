using UnityEngine;

/// <summary>
/// Moves steadily left while always facing the player object that GamePlayScript holds.
/// </summary>
public class Look_At : MonoBehaviour
{
    Transform target;
    private float speed = 3;

    public GameObject gamePlayScript;

    // Use this for initialization
    void Start()
    {
        // Read only once. GamePlayScript.Awake must assign Player before this, and a player that
        // is found again later is not followed.
        target = gamePlayScript.GetComponent<GamePlayScript>().Player.transform;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
        transform.LookAt(target);

        
    }
}
