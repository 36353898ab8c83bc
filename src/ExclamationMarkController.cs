/*
 * Spins the object about its local Y axis at 20 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class ExclamationMarkController : MonoBehaviour 
{
	Transform exclamationTransform;
	float rotateSpeed;

	void Awake()
	{
		exclamationTransform = transform;
		rotateSpeed = 20;

	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		exclamationTransform.Rotate(0, rotateSpeed * Time.deltaTime,  0);
	}
}
