/*
 * Flickers a fire's light by driving its intensity and local position from Perlin noise over time,
 * until Extinguish turns it off for good.
 */
namespace UnityStandardAssets.Effects
{
    using UnityEngine;

    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private Light m_Light;
        private bool m_Burning = true;


        private void Start()
        {
            // A random offset into the noise field keeps several fires from flickering in step.
            m_Rnd = Random.value*100;
            m_Light = GetComponent<Light>();
        }


        private void Update()
        {
            if (m_Burning)
            {
                // PerlinNoise returns roughly 0 to 1, so intensity spans about 0 to 2, and each
                // position offset stays within half a unit.
                m_Light.intensity = 2f*Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time*1);
                float offset = (Mathf.PerlinNoise(m_Rnd + Time.time*2, m_Rnd + 1 + Time.time*2) - 0.5f);
                float offset2 = (Mathf.PerlinNoise(m_Rnd + 2 + Time.time*2, m_Rnd + 3 + Time.time*2) - 0.5f);
                float offset3 = (Mathf.PerlinNoise(m_Rnd + 4 + Time.time*2, m_Rnd + 5 + Time.time*2) - 0.5f);
                transform.localPosition = Vector3.up + (new Vector3(offset, offset2, offset3)*1);
            }
        }


        public void Extinguish()
        {
            m_Burning = false;
            m_Light.enabled = false;
        }
    }
}
