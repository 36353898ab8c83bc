using UnityEngine;

public class DestroyParticles : MonoBehaviour {

	// Update is called once per frame
	void LateUpdate () 
	{
		if(!GetComponent<ParticleSystem>().IsAlive())
		{
			Destroy(gameObject);
		}
	}
}
