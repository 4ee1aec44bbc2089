using UnityEngine;

/// <summary>
/// The bike on "Motorcycle". GamePlayScript's nitro sets speed to 120 and back to 65.
/// </summary>
public class Motorcycle_Controller : MonoBehaviour
{
    public float speed = 65f;
}
