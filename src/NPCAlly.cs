/*
 * Base movement for non-hostile NPCs, moving the rigidbody each call by speed times
 * Time.deltaTime. Subclasses call setParameters first, then one movement method per physics step.
 * The choices are a steady turning drift, a loop through waypoints, a one-way scripted human
 * route, or moves toward or along the player. Speeds, turn settings and the waypoint index come
 * from setParameters and are shared by all of these.
 */
using UnityEngine;
using RAIN.Core;

public class NPCAlly : NPC
{
	public Transform[] wayPoints;
	protected int wayPointIndex;
	float acceptableWayPointDistance;
	
	float casualMoveSpeed;
	protected NPCHealth npcHealth;
	float followMoveSpeed;
	float escapeMoveSpeed;
	
	protected float turnSpeed;
	protected Vector3 turnAngle;
	
	protected Vector3 moveDirection;
	
	bool isAnimatorPresent;
	BoxCollider boxCollider;
	
	protected void setParameters (float casualSpeed, float followSpeed, float escapeSpeed, float turnSpeed, float WayPointDistance)
	{
		casualMoveSpeed = casualSpeed;
		followMoveSpeed = followSpeed;
		escapeMoveSpeed = escapeSpeed;
		
		this.turnSpeed = turnSpeed;
		
		// Callers normalise turnAngle, so only its direction matters.
		turnAngle.Set (0f, 30f, 0f);
		
		wayPointIndex = 0;
		acceptableWayPointDistance = WayPointDistance;
	
	}
	
	public override void navigate ()
	{
		
		if (isAnimatorPresent && !NPCAnim.currentAnimationEquals ("IsLocomotion"))
		{
			NPCAnim.locomotionAnimation();
		}
		
		NPCRigidbody.MovePosition (NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
		// Turns turnSpeed degrees about Y per call whatever turnAngle's length; for example, 0.15
		// gives 0.15 degrees per step.
		NPCRigidbody.MoveRotation (NPCRigidbody.rotation * Quaternion.Euler(turnAngle.normalized * turnSpeed));
		
	}
	
	public void navigate_Tropical()
	{
		
		NPCRigidbody.MovePosition (NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
		NPCRigidbody.MoveRotation (NPCRigidbody.rotation * Quaternion.Euler(turnAngle.normalized * turnSpeed));
		
	}
	
	
	
	public void navigateThroughWayPoints ()
	{
		if (!NPCAnim.currentAnimationEquals ("IsLocomotion"))
		{
			NPCAnim.locomotionAnimation();
		}
		
		// wayPoints must be non-empty; within acceptableWayPointDistance the target advances,
		// wrapping to 0 after the last.
		if (Vector3.Distance (NPCTransform.position, wayPoints[wayPointIndex].position) < acceptableWayPointDistance)
		{
			wayPointIndex ++;
			if (wayPointIndex >= wayPoints.Length)
			{
				wayPointIndex = 0;
			}
		}
		
		UtilityFunctions.lookAtTarget (NPCTransform, wayPoints[wayPointIndex], turnSpeed);
		
		NPCRigidbody.MovePosition (NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
	}

	
	public void navigateThroughWayPointsHuman ()
	{
		if (!NPCAnim.currentAnimationEquals ("IsLocomotion"))
		{
			NPCAnim.locomotionAnimation();
		}
		
		// The distance check reads wayPoints[wayPointIndex] before any bounds test, so the array
		// needs an entry for every index the counter reaches, including 7 and beyond once steering
		// stops.
		if (Vector3.Distance (NPCTransform.position, wayPoints[wayPointIndex].position) < acceptableWayPointDistance)
		{
			
			if (wayPointIndex >= wayPoints.Length)
			{
				NPCAnim.idleAnimation();
			}
			// Each index is handled once as it is reached: at 4 the NPC starts running, is freed
			// to move vertically and gets a new box collider; at 5 gravity turns on; at 6 it
			// shouts. Step 6 reuses the collider fetched at step 4.
			if (wayPointIndex == 4)
			{
				NPCAnim.RunAnimation();
				NPCRigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
				
				boxCollider = NPCObject.GetComponent<BoxCollider>();
				boxCollider.size = new Vector3 (0.3526582f, 1.477912f, 0.2587835f);
				boxCollider.center = new Vector3 (-0.01334254f, 0.8601815f, 0.02124728f);
			}
			if (wayPointIndex == 5)
			{
				NPCRigidbody.useGravity = true;
			}
			if (wayPointIndex == 6)
			{
				boxCollider.size = new Vector3 (0.3526582f, 1.624282f, 0.3383709f);
				boxCollider.center = new Vector3 (-0.009403763f, 0.7844067f, 0.06237832f);
				NPCAnim.shoutingAnimation();
			}
			
			wayPointIndex ++;
			
		}
		
		// Steering and movement stop once waypoint 6 has been passed.
		if (wayPointIndex < 7)
		{
			UtilityFunctions.lookAtTarget (NPCTransform, wayPoints[wayPointIndex], turnSpeed);
			NPCRigidbody.MovePosition (NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
		}
	}
	
	public void navigateBoats ()
	{
		if (Vector3.Distance (NPCTransform.position, wayPoints[wayPointIndex].position) < acceptableWayPointDistance)
		{
			wayPointIndex ++;
			if (wayPointIndex >= wayPoints.Length)
			{
				wayPointIndex = 0;
			}
		}
		
		UtilityFunctions.lookAtTarget (NPCTransform, wayPoints[wayPointIndex], turnSpeed);
		
		NPCRigidbody.MovePosition (NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
	}
	
	public void followPlayer ()
	{
		if (!NPCAnim.currentAnimationEquals ("IsLocomotion"))
		{
			NPCAnim.locomotionAnimation();
		}
		UtilityFunctions.lookAtTarget (NPCTransform, playerTransform, turnSpeed);
		NPCRigidbody.MovePosition (NPCTransform.position + NPCTransform.forward * Time.deltaTime * followMoveSpeed);
	}
	
	public void escapePlayer ()
	{
		if (!NPCAnim.currentAnimationEquals ("IsLocomotion"))
		{
			NPCAnim.locomotionAnimation();
		}
		moveDirection = NPCTransform.position - playerTransform.position;
		moveDirection.Set (0f, moveDirection.y, 0f);
		
		NPCRigidbody.MovePosition (NPCTransform.position + NPCTransform.forward * Time.deltaTime * escapeMoveSpeed);
		
	}
	
	public void turn ()
	{
		Vector3 rotation;
		// The integer Range excludes its maximum, so this is 0 or 1, giving a 90-degree turn left
		// or right.
		int randomNumber = Random.Range (0, 2);
		if (randomNumber == 0)
		{
			rotation = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y - 90, transform.eulerAngles.z);
		}
		else
		{
			rotation = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y + 90, transform.eulerAngles.z);
		}		
		// Setting the rotation directly makes the turn instant.
		NPCRigidbody.rotation = Quaternion.Euler (rotation);
	}
	
	public void escapeTropical()
	{
		// The larger Y value does not speed the turn, since it is normalised below, and it stays
		// set for later navigate_Tropical calls.
		turnAngle.Set (0f, 50f, 0f);
		NPCRigidbody.MovePosition (NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * escapeMoveSpeed);
		NPCRigidbody.MoveRotation (NPCRigidbody.rotation * Quaternion.Euler(turnAngle.normalized * turnSpeed));
	}
	
	public void shout ()
	{
		NPCAnim.shoutingAnimation();
	}
	
	public void useAnimator (bool toggle)
	{
		// Only navigate checks this before setting the locomotion animation.
		isAnimatorPresent = toggle;
	}
	
}
