using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the object briefly about the path it keeps moving on, then puts it back on that path.
/// </summary>
public class ShakeObject : MonoBehaviour
{
	private const float shakeTime = 0.5f;
	private const float shakeAmount = 0.3f;

	private Vector3 offset;
	private float shakeEndTime;
	private bool isShaking;

	public void shakeObject()
	{
		shakeEndTime = Time.time + shakeTime;
		if (!isShaking)
		{
			StartCoroutine(shake());
		}
	}

	IEnumerator shake()
	{
		isShaking = true;
		while (Time.time < shakeEndTime)
		{
			Vector3 next = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
			transform.position += next - offset;
			offset = next;
			yield return null;
		}
		transform.position -= offset;
		offset = Vector3.zero;
		isShaking = false;
	}
}
