// Stand-in for the iTween plug-in: RotateBy turns an object by the given parts of a full turn on each
// axis, evenly over the time given.
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Vector3 turnPerSecond;
	private float remainingTime;

	public static void RotateBy(GameObject target, Vector3 amount, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.turnPerSecond = amount * 360f / time;
		tween.remainingTime = time;
	}

	void Update()
	{
		float step = Mathf.Min(Time.deltaTime, remainingTime);
		transform.Rotate(turnPerSecond * step);
		remainingTime -= step;
		if (remainingTime <= 0)
		{
			Destroy(this);
		}
	}
}
