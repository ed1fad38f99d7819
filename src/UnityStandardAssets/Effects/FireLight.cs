/*
 * Flickers a Light and jitters its local position with Perlin noise while it burns, and Extinguish
 * stops both and switches the light off. A random offset per instance keeps separate fires out of
 * step.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.Effects
{
	public class FireLight : MonoBehaviour
	{
		private void Start()
		{
			// An offset between 0 and 100 makes each instance sample a different region of the
			// noise.
			m_Rnd = UnityEngine.Random.value * 100f;
			m_Light = GetComponent<Light>();
		}


		private void Update()
		{
			if (!m_Burning)
			{
				return;
			}
			// Perlin noise stays roughly in 0 to 1, so intensity varies between about 0 and 2.
			m_Light.intensity = 2f * Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1f + Time.time * 3f);
			// Subtracting 0.5 centers each offset on the parent origin, about half a unit either
			// way.
			float x = Mathf.PerlinNoise(m_Rnd + Time.time * 2f, m_Rnd + 1f + Time.time * 2f) - 0.5f;
			float y = Mathf.PerlinNoise(m_Rnd + 2f + Time.time * 2f, m_Rnd + 3f + Time.time * 2f) - 0.5f;
			float z = Mathf.PerlinNoise(m_Rnd + 4f + Time.time * 2f, m_Rnd + 5f + Time.time * 2f) - 0.5f;
			transform.localPosition = new Vector3(x, y, z);
		}


		public void Extinguish()
		{
			m_Burning = false;
			m_Light.enabled = false;
		}


		private float m_Rnd;


		private Light m_Light;


		private bool m_Burning = true;
	}
}
