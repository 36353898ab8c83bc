using UnityEngine;

public class RotateEffect : MonoBehaviour 
{
	Transform particleTransform;
	int rotationFactor;


	void Awake()
	{
		particleTransform = transform;

		// Random.Range with int bounds excludes the upper bound, so each direction is chosen half
		// the time.
		if(Random.Range(0,2) == 0) 
		{
			rotationFactor = 60;
		} 
		else 
		{
			rotationFactor = -60;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		//slow rotation of the effect
		particleTransform.Rotate(0, 0, rotationFactor * Time.deltaTime);
	}
}
