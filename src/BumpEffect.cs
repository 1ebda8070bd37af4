/*
 * Removes its object once the particle system has stopped emitting or is missing.
 */
using UnityEngine;

public class BumpEffect : MonoBehaviour
{
	public ParticleSystem ps;

	public void Update()
	{
		if (ps == null || !ps.IsAlive())
		{
			Destroy(gameObject);
		}
	}
}
