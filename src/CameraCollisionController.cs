/*
 * Moves the camera body between its original local pose and the pose of cameraBodyUpTranform when
 * a "Terrain" trigger is entered or left. Both coroutines share lerpPercentage, a progress value
 * from 0 to 100, and the offset fields. Because of this, a switch that starts partway through
 * continues from the current blend instead of jumping. Each trigger event stops any running switch
 * before starting the opposite one. Only the X rotation is blended; Y and Z keep the values the
 * transform already has.
 */
using UnityEngine;
using System.Collections;

public class CameraCollisionController : MonoBehaviour 
{
	/// <summary>
	/// Captured in Awake, before any switch runs, as the pose at zero percent.
	/// </summary>
	Vector3 cameraOriginalPosition;
	Vector3 cameraOriginalRotation;

	public Transform cameraBodyTransform;
	public Transform cameraBodyUpTranform;
	public Transform cameraBodyCloseUpTransform;

	Transform playerTransform;
	/// <summary>
	/// Given in percent per second, so at 300 a full switch takes about a third of a second of game
	/// time (100 / 300).
	/// </summary>
	int cameraSwitchSpeed;

	// for Position changes
	float positionX;
	float positionChangeX;

	float positionY;
	float positionChangeY;

	float positionZ;
	float positionChangeZ;

	float rotationX;
	float rotationChangeX;

	float lerpPercentage;

	// Use this for initialization
	void Awake () 
	{
		cameraOriginalPosition = cameraBodyTransform.localPosition;
		cameraOriginalRotation = cameraBodyTransform.transform.localEulerAngles;
		cameraSwitchSpeed = 300;
		lerpPercentage = 0;
	}

	IEnumerator OnCollisionCameraSwitch()
	{
		// The last step can overshoot 100; Mathf.Lerp clamps its t to 0..1, so the pose stops
		// exactly at the target. For example, 98 plus 0.02 × 300 gives 104, and t clamps to 1.
		while(lerpPercentage < 100)
		{
			//increment the lerp percentage
			lerpPercentage += Time.deltaTime * cameraSwitchSpeed;

			positionX = Mathf.Lerp(cameraOriginalPosition.x,cameraOriginalPosition.x +positionChangeX, lerpPercentage/100);
			positionY = Mathf.Lerp(cameraOriginalPosition.y,cameraOriginalPosition.y +positionChangeY, lerpPercentage/100);
			positionZ = Mathf.Lerp(cameraOriginalPosition.z,cameraOriginalPosition.z +positionChangeZ, lerpPercentage/100);

			// rotationChangeX is a raw difference of Euler angles; an original of 10 and an up
			// pose of 25 blend over 15 degrees.
			rotationX = Mathf.Lerp(cameraOriginalRotation.x,cameraOriginalRotation.x +rotationChangeX, lerpPercentage/100);

			cameraBodyTransform.localPosition = new Vector3(positionX, positionY, positionZ);
			cameraBodyTransform.localEulerAngles = new Vector3(rotationX, cameraBodyTransform.localEulerAngles.y, cameraBodyTransform.localEulerAngles.z);

			//wait for next frame
			yield return new WaitForFixedUpdate();
		}
	}

	IEnumerator OnNoCollisionCameraSwitch()
	{
		// Runs back toward 0; an undershoot below 0 is clamped by Mathf.Lerp to the original pose.
		while(lerpPercentage > 0)
		{
			//decrement the lerp percentage
			lerpPercentage -= Time.deltaTime * cameraSwitchSpeed;

			positionX = Mathf.Lerp(cameraOriginalPosition.x,cameraOriginalPosition.x +positionChangeX, lerpPercentage/100);
			positionY = Mathf.Lerp(cameraOriginalPosition.y,cameraOriginalPosition.y +positionChangeY, lerpPercentage/100);
			positionZ = Mathf.Lerp(cameraOriginalPosition.z,cameraOriginalPosition.z +positionChangeZ, lerpPercentage/100);

			rotationX = Mathf.Lerp(cameraOriginalRotation.x,cameraOriginalRotation.x +rotationChangeX, lerpPercentage/100);

			cameraBodyTransform.localPosition = new Vector3(positionX, positionY, positionZ);
			cameraBodyTransform.localEulerAngles = new Vector3(rotationX, cameraBodyTransform.localEulerAngles.y, cameraBodyTransform.localEulerAngles.z);

			//wait for next frame
			yield return new WaitForFixedUpdate();
		}
	}

	void OnTriggerEnter(Collider obj)
	{
		if(obj.CompareTag("Terrain"))
		{
			//Calculate position changes
			positionChangeX = cameraBodyUpTranform.localPosition.x - cameraOriginalPosition.x;
			positionChangeY = cameraBodyUpTranform.localPosition.y - cameraOriginalPosition.y;
			positionChangeZ = cameraBodyUpTranform.localPosition.z - cameraOriginalPosition.z;

			//Calculate rotation changes
			rotationChangeX = cameraBodyUpTranform.localEulerAngles.x - cameraOriginalRotation.x;
			// Stops any reverse switch still running, so two coroutines never write the transform
			// at the same time.
			StopAllCoroutines();
			StartCoroutine(OnCollisionCameraSwitch());
		}
	}

	void OnTriggerExit(Collider obj)
	{
		if(obj.CompareTag("Terrain"))
		{
			//Calculate position changes
			positionChangeX = cameraBodyUpTranform.localPosition.x - cameraOriginalPosition.x;
			positionChangeY = cameraBodyUpTranform.localPosition.y - cameraOriginalPosition.y;
			positionChangeZ = cameraBodyUpTranform.localPosition.z - cameraOriginalPosition.z;

			//Calculate rotation changes
			rotationChangeX = cameraBodyUpTranform.localEulerAngles.x - cameraOriginalRotation.x;
			StopAllCoroutines();
			StartCoroutine(OnNoCollisionCameraSwitch());
		}

	}
}
