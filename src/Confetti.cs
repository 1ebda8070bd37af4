/*
 * Gathers the child particle systems at Start and silences them. Play stops and clears each one
 * before replaying, so a repeated call restarts the burst from the beginning.
 */
using System.Collections.Generic;
using UnityEngine;

public class Confetti : MonoBehaviour
{
	private List<ParticleSystem> particles;

	private void Start()
	{
		particles = new List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>());
		Disable();
	}

	public void Play()
	{
		foreach (ParticleSystem particle in particles)
		{
			particle.Stop();
			particle.Clear();
			particle.Play();
		}
	}

	public void Disable()
	{
		foreach (ParticleSystem particle in particles)
		{
			particle.Stop();
			particle.Clear();
		}
	}
}
