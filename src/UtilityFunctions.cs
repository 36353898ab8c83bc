using UnityEngine;

public class UtilityFunctions
{
	/// <summary>
	/// Maps value from fromMin..fromMax onto toMin..toMax in a straight line.
	/// </summary>
	public static float scale(float fromMin, float fromMax, float toMin, float toMax, float value)
	{
		return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
	}

	/// <summary>
	/// Turns self toward the target, by turnSpeed of the remaining turn per second.
	/// </summary>
	public static void lookAtTarget(Transform self, Transform target, float turnSpeed)
	{
		Vector3 direction = target.position - self.position;
		if (direction != Vector3.zero)
		{
			self.rotation = Quaternion.Slerp(self.rotation, Quaternion.LookRotation(direction), turnSpeed * Time.deltaTime);
		}
	}
}
