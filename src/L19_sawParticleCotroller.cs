/*
 * Switches a particle system between a strong setting (emission 1000, speed 6) and a weaker one
 * (300, speed 2), through the public methods or the triggerStart and triggerStop flags, which
 * Update clears as soon as it acts on them.
 */
using UnityEngine;

public class L19_sawParticleCotroller : MonoBehaviour {

	public ParticleSystem particles;
	public bool triggerStart = false;
	public bool triggerStop = false;
	
	void Update () {
		if(triggerStart == true){
			triggerStart = !triggerStart;
			StartParticles();
		}

		if(triggerStop == true){
			triggerStop = !triggerStop;
			StopParticles();
		}
	}

	public void StartParticles(){
		particles.emissionRate = 1000;
		particles.startSpeed = 6;
	}

	public void StopParticles(){
		particles.emissionRate =300;
		particles.startSpeed =2f;
	}
}
