/*
 * Scales every child particle system's start size and speed by multiplier, and its lifetime by the
 * midpoint between multiplier and 1, then restarts each system.
 */
namespace UnityStandardAssets.Effects
{
    using UnityEngine;

    public class ParticleSystemMultiplier : MonoBehaviour
    {
        public float multiplier = 1;


        private void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                // With multiplier 3, lifetime is scaled by 2.
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
                system.Clear();
                system.Play();
            }
        }
    }
}
