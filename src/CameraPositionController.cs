/*
 * Moves the main camera to a fixed per-level viewpoint for a hint, and later back to a point on
 * the player. SetCameraPosition disables SmoothFollow, copies the pose of the entry for
 * UserPrefs.currentLevel, and deactivates the objects tagged Hud, Joystick and Radar while keeping
 * references to them. ResetCamera relies on those references, so it must come after a
 * SetCameraPosition call. It re-enables the follow script, copies the pose of the player's
 * EmptyBody child and reactivates the three objects.
 */
using UnityEngine;

public class CameraPositionController : SingletonForScripts<CameraPositionController> 
{
	private const int cameraSwitchTime = 8;
	private const string originalCameraPos = "EmptyBody";

	public Transform level1CameraPositions;
	public Transform level2CameraPositions;
	public Transform level3CameraPositions;
	public Transform level4CameraPositions;
	public Transform level5CameraPositions;
	public Transform level6CameraPositions;
	public Transform level7CameraPositions;
	public Transform level8CameraPositions;
	public Transform level9CameraPositions;
	public Transform level10CameraPositions;
	public Transform level11CameraPositions;
	public Transform level12CameraPositions;
	public Transform level13CameraPositions;
	public Transform level14CameraPositions;
	public Transform level15CameraPositions;
	public Transform level16CameraPositions;
	public Transform level17CameraPositions;
	public Transform level18CameraPositions;

	/// <summary>
	/// There are 18 slots in level order: currentLevel 0 selects level1CameraPositions and 17
	/// selects level18CameraPositions.
	/// </summary>
	Transform[] cameraPositions;

	SmoothFollow smoothFollow;
	Transform player;
	Transform originalCamera;
	public GameObject joystickHide;
	public GameObject hudHide;
	public GameObject radarHide;

	// Use this for initialization
	void Start () 
	{
		smoothFollow = Camera.main.GetComponent<SmoothFollow>();
		player = GameObject.FindWithTag("Player").transform;
		// This is the pose the camera returns to in ResetCamera.
		originalCamera = player.FindChild(originalCameraPos);

		cameraPositions = new Transform[]{level1CameraPositions, level2CameraPositions, level3CameraPositions, level4CameraPositions,
			level5CameraPositions, level6CameraPositions, level7CameraPositions, level8CameraPositions, level9CameraPositions, 
			level10CameraPositions, level11CameraPositions, level12CameraPositions, level13CameraPositions, level14CameraPositions,
			level15CameraPositions, level16CameraPositions, level17CameraPositions, level18CameraPositions
		};


	}

	public void SetCameraPosition()
	{
		//set camera position to the required hints camera positions

		smoothFollow.enabled = false;
		Camera.main.transform.position = cameraPositions[UserPrefs.currentLevel].position;
		Camera.main.transform.rotation = cameraPositions[UserPrefs.currentLevel].rotation;
		// References are stored before deactivation because FindWithTag does not return inactive
		// objects, so ResetCamera could not look them up again.
		joystickHide = GameObject.FindWithTag("Joystick");
		hudHide = GameObject.FindWithTag("Hud");
 		radarHide = GameObject.FindWithTag("Radar");
		GameObject.FindWithTag("Hud").SetActive(false);
		GameObject.FindWithTag("Joystick").SetActive(false);
		GameObject.FindWithTag("Radar").SetActive(false);
		Invoke("Hide", 5);
	}

	void Hide()
	{
	}
	
	public void ResetCamera()
	{
		//reset Camera position to original position
		smoothFollow.enabled = true;
		Camera.main.transform.position = originalCamera.position;
		Camera.main.transform.rotation = originalCamera.rotation;
		// Reactivates the objects that SetCameraPosition deactivated.
		joystickHide.SetActive(true);
		hudHide.SetActive(true);
		radarHide.SetActive(true);
	}
}
