// Stand-in for the SmoothFollow camera script (a Unity plug-in): eases the camera to a point behind
// and above its target, looking at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float damping = 3f;

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		Vector3 wantedPosition = target.position - target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wantedPosition, damping * Time.deltaTime);
		transform.LookAt(target);
	}
}
