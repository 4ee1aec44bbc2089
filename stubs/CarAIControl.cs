// Stand-in for Unity Standard Assets' car AI: it only keeps the target that the car drives to.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarAIControl : MonoBehaviour
    {
        public Transform target;

        public void SetTarget(Transform target)
        {
            this.target = target;
        }
    }
}
