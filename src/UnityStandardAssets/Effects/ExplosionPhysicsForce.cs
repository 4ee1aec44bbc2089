/*
 * Pushes every rigidbody near an explosion outward one frame after it spawns, scaling radius,
 * force and upward lift by the sibling ParticleSystemMultiplier.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4.0f;

        private IEnumerator Start()
        {
            // wait one frame because some explosions instantiate debris which should then
            // be pushed by physics force
            yield return null;

            float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;
            // Radius grows with the multiplier: a multiplier of 2 gives a 20-unit sphere.
            float r = 10 * multiplier;
            var cols = Physics.OverlapSphere(transform.position, r);
            var rigidbodies = new List<Rigidbody>();
            foreach (var col in cols)
            {
                // Several colliders can share one rigidbody, so each body is collected once and is
                // not pushed twice.
                if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
                {
                    rigidbodies.Add(col.attachedRigidbody);
                }
            }
            foreach (var rb in rigidbodies)
            {
                rb.AddExplosionForce(explosionForce*multiplier, transform.position, r, 1.0f*multiplier, ForceMode.Impulse);
            }
        }
    }
}
