/*
 * Stops a fire effect by switching off emission on the child particle systems gathered at Start,
 * so particles already alive play out their lifetime.
 */
namespace UnityStandardAssets.Effects
{
    using UnityEngine;

    public class ExtinguishableParticleSystem : MonoBehaviour
    {
        public float multiplier = 1;
        private ParticleSystem[] m_Systems;


        private void Start()
        {
            m_Systems = GetComponentsInChildren<ParticleSystem>();
        }


        // call this to stop the fire burning:
        public void Extinguish()
        {
            // Start must have run first, since m_Systems is filled there.
            foreach (ParticleSystem system in m_Systems)
            {
                var emission = system.emission;
                emission.enabled = false;
            }
        }
    }
}
