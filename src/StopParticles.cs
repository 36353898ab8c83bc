/*
 * Stops emission of the attached particle system three seconds of scaled time after the object
 * wakes.
 */
using UnityEngine;

public class StopParticles : MonoBehaviour {

	private const float stopTime = 3;
	ParticleSystem successEffect;
	// Use this for initialization
	void Awake () 
	{
		successEffect = GetComponent<ParticleSystem>();
		Invoke("stopParticles", stopTime);
	}

	void stopParticles()
	{
		successEffect.Stop();
	}
}
