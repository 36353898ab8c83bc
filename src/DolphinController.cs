/*
 * Swims a dolphin along a steady turning path while the player's detection sphere overlaps it, and
 * switches to the faster escape movement once the player touches it. Detection ends six seconds
 * after the player leaves, unless the player returns first. GetEaten moves the dolphin into the
 * player's mouth, counts it in dolphin-eating levels and destroys it.
 */
using UnityEngine;
using System;

public class DolphinController : NPCAlly
{

	public bool isActive;
	public bool isScarable;
	bool isDetected;
	
	

	void Awake ()
	{
		initializeBoatsComponents();
		// Escape runs at 7.5 against a casual 2, and turnSpeed 0.005 is the degrees turned per
		// step in both modes.
		float casualSpeed = 2f;
		float followSpeed = 2;
		float escapeSpeed = 7.5f;
		float turnSpeed = 0.005f;
		float WayPointDistanceOffset = 25f;
		setParameters (casualSpeed, followSpeed, escapeSpeed, turnSpeed, WayPointDistanceOffset);

	}
	
	void Start()
	{
		getPlayer();
	}
	
	void FixedUpdate ()
	{
		if (isActive)
		{
			if (!isDetected)
			{
				navigate_Tropical();
			}
			
			else if (isDetected)
			{
				escapeTropical();
			}
			
		}
		
		
	}
	
	void SetActiveStatus (bool toggle)
	{
		isActive = toggle;
	}
	
	void OnTriggerEnter (Collider obj)
	{
		if (obj.CompareTag ("Player"))
		{
			SingeltonBase<SoundManager>.Instance.playDolphinSound();
			Variables.isEatableFishArea = true;
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().SetBtnImage();
			// Cancels a pending SlowDown, so a player who returns within six seconds keeps the
			// dolphin escaping.
			CancelInvoke("SlowDown");
			if(!isDetected)
			{					
				isDetected = true;
			}
		}
		if (obj.CompareTag ("PlayerDetectionSphere"))
		{
			SetActiveStatus (true);
		}
	}

	void OnTriggerExit (Collider obj)
	{
		if (obj.CompareTag ("Player"))
		{
			Variables.isEatableFishArea = false;
			if (isDetected)
			{
				float resetTime = 6f;
				Invoke ("SlowDown", resetTime);
			}
		}
		if (obj.CompareTag ("PlayerDetectionSphere"))
		{
			SetActiveStatus (false);

		}
	}
	
	void SlowDown ()
	{
		isDetected = false;
	}

	public void GetEaten (Transform playerMouth)
	{
		Variables.isEatableFishArea = false;
		
		// The blood cloud spawns two units ahead of the player.
		Instantiate (Resources.Load ("Effects/BloodCloud"), playerTransform.position + playerTransform.forward * 2 , NPCTransform.rotation);
		if (Constants.currentLevelType.Equals (Constants.LevelType.DOLPHIN_EATING))
		{
			Variables.currentMissionCount --;
			Variables.killCount = Variables.currentMissionCount;
			GameObject.FindWithTag ("Hud").GetComponent<EventHandler>().SetBtnImage();
			GameObject.FindWithTag ("Hud").GetComponent<EventHandler>().SetKillCount();
			if (Variables.currentMissionCount <= 0)
			{
				Variables.killCount = 0;
				Camera.main.GetComponent<GameOverManager>().LevelComplete();
				
			}
		}
		
		SetActiveStatus (false);
		NPCTransform.parent = playerMouth;
		NPCTransform.localPosition = new Vector3 (0f, -1f, 0f);
		NPCTransform.localRotation = playerMouth.localRotation;
		// This world-space rotation replaces the local rotation set just above.
		NPCTransform.transform.eulerAngles = new Vector3 (0f , 180f, 0f);
		float waitTime = 2.5f;
		
		// The radar search starts 0.2 s after the destroy, at 2.7 s.
		GameObject.FindWithTag("Radar").GetComponent<Radar>().StartSearch(waitTime + 0.2f);
		Destroy (NPCObject, waitTime);
		
	}
}
