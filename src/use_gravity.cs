using UnityEngine;

/// <summary>
/// A falling object of level 6. GamePlayScript.btnContinue sets reset, and the next Update puts
/// the object back where it began and stops it.
/// </summary>
public class use_gravity : MonoBehaviour
{
    public bool reset;

    private Vector3 startPosition;
    private Vector3 startRotation;

    void Start()
    {
        startPosition = transform.position;
        startRotation = transform.eulerAngles;
    }

    void Update()
    {
        if (reset)
        {
            transform.position = startPosition;
            transform.eulerAngles = startRotation;

            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null)
            {
                body.velocity = Vector3.zero;
            }
            reset = false;
        }
    }
}
