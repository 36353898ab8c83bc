// Stand-in for the EasyMobileJoystick plug-in's on-screen joystick: position is the stick's push on
// each axis, -1 to 1, which the host sets.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
	public Vector2 position;
}
