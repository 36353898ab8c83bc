/*
 * Moves an animal along waypoints or on a turning path while the player's detection sphere
 * overlaps it, turning its Animator on and off with that sphere. Touching the player switches a
 * scarable animal to escapePlayer.
 */
using UnityEngine;

public class FriendlyAnimalController : NPCAlly
{

	public bool isRestrictedPath;
	public bool isScarable;
	public bool isActive;
	
	bool isDetected;

	void Awake ()
	{
		initializeComponents();
		float casualSpeed = 1.5f;
		float followSpeed = 3;
		float turnSpeed = 0.15f;
		float WayPointDistanceOffset = 25f;
		setParameters (casualSpeed, followSpeed, followSpeed, turnSpeed, WayPointDistanceOffset);

		if (!isActive)
		{
			NPCAnim.turnOffAnimator();
		}
		
		isDetected = false;
		

	}
	
	void Start()
	{
		getPlayer();
	}
	
	void FixedUpdate ()
	{

		if (isActive)
		{
			
			if (isRestrictedPath)
			{
				// navigateThroughWayPoints wraps the index back to 0, so the walk loops; the idle
				// branch is taken when wayPoints is empty.
				if (wayPointIndex < wayPoints.Length)
				{
					navigateThroughWayPoints();
				}
				else if (!NPCAnim.currentAnimationEquals ("IsIdle"))
				{
					NPCAnim.idleAnimation();
				}
			}
			else
			{
				if (!isDetected)
				{
					navigate();
				}
				else if (isScarable)
				{
					escapePlayer();
				}
				else
				{
					navigate();
				}
			}
			
		}
	}
	
	void OnTriggerEnter (Collider obj)
	{
		if (obj.CompareTag ("Player"))
		{
			isDetected = true;
		}
		if (obj.CompareTag ("PlayerDetectionSphere"))
		{
			SetActiveStatus (true);
			NPCAnim.turnOnAnimator();
		}
	}

	void OnTriggerExit (Collider obj)
	{
		// On a restricted path detection is never cleared once set, but that branch does not read
		// it.
		if (obj.CompareTag ("Player") && !isRestrictedPath)
		{
			isDetected = false;
		}
		if (obj.CompareTag ("PlayerDetectionSphere"))
		{
			SetActiveStatus (false);
			NPCAnim.turnOffAnimator();

		}
	}
	
	void SetActiveStatus (bool toggle)
	{
		isActive = toggle;
	}
	
	public void GetEaten (Transform playerMouth)
	{
		Variables.isEatableFishArea = false;
		
		Destroy (NPCObject);
		
	}
}
