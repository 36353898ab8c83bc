/*
 * Moves a boat along waypoints while the player's detection sphere overlaps it, and counts each
 * collision with the player as a hit with an effect, sound and shake.
 */
using UnityEngine;
using System;


public class BoatsWithShooterController : NPCAlly
{
	public bool isActive;
		
	Transform human;
	Transform boat;
	Transform BoatParent;
	int count;
	
	int boatHits;
	GameObject boatHitEffect;
	bool boatDestroyed;
	ShakeObject shakeObject;
	
	void Awake ()
	{
		initializeBoatsComponents();
		shakeObject = GetComponent<ShakeObject>();
		boatDestroyed =false;
		
		float casualSpeed = 5f;
		float followSpeed = 5;
		float turnSpeed = 2f;
		float WayPointDistanceOffset = 25f;
		setParameters (casualSpeed, followSpeed, followSpeed, turnSpeed, WayPointDistanceOffset);
		// Must follow setParameters, which resets turnAngle.
		turnAngle.Set (0f, 2f, 0f);
		boatHits = 2;
	}
	
	void Start()
	{
		getPlayer();
		boatHitEffect  = (GameObject) Resources.Load ("Effects/BoatHitEffect");
	}
	
	void FixedUpdate ()
	{
		if (isActive)
		{
			navigateBoats();
		}
		
	}
	void OnTriggerEnter (Collider obj)
	{
		if (obj.CompareTag ("PlayerDetectionSphere"))
		{
			isActive = true;
		}
	}

	void OnTriggerExit (Collider obj)
	{
		if (obj.CompareTag ("PlayerDetectionSphere"))
		{
			isActive = false;

		}
	}
	
	void OnCollisionEnter (Collision collision)
   	{	
		if (collision.gameObject.tag.Equals ("Player"))
		{	
			Instantiate  (Resources.Load("Effects/BoatHitEffect"), NPCTransform.position, NPCTransform.rotation);
			SingeltonBase<SoundManager>.Instance.playNonLivingSound(0);
			shakeObject.shakeObject();
			// boatHits starts at 2, so the second player collision sets the boat on fire; later
			// collisions push it below zero and fail the equality check, so the fire is added
			// once.
			boatHits --;
			if (boatHits == 0)
			{
				destroyBoat();
			}
			
			
		}
	}

	public void destroyBoat()
	{
		GameObject fireParticle = Instantiate (Resources.Load ("Effects/Fire"), transform.position, Quaternion.identity) as GameObject;
		fireParticle.transform.parent = transform;
		boatHits = 0;
	}
}
