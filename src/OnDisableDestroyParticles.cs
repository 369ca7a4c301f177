/*
 * Clears each listed particle system on disable or when DestroyParticles is called. A null or
 * empty array does nothing.
 */
using UnityEngine;

public class OnDisableDestroyParticles : MonoBehaviour {
	public ParticleSystem[] particleSystems = null;

	private void OnDisable() {
		DestroyParticles();
	}

	public void DestroyParticles() {

		if (particleSystems != null && particleSystems.Length > 0) {
			for (int i = 0; i < particleSystems.Length; i++){
				particleSystems[i].Clear();
			}
		}
	}

}
