/*
 * Destroys the parent object once this child's particle system has finished.
 */
using UnityEngine;

public class DestroyChildParticles : MonoBehaviour {

	void LateUpdate () 
	{
		if(!GetComponent<ParticleSystem>().IsAlive())
		{
			UnityEngine.Object.Destroy(transform.parent.gameObject);
		}
	}
}
