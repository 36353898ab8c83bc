/*
 * Controls a small fish that patrols until the player's body touches it, then escapes until six
 * seconds after contact ends. The detection sphere switches its movement on and off, and the
 * eatable-fish flag tells the HUD button when the fish is in reach. GetEaten spawns blood ahead of
 * the player and destroys the fish after a quarter second.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0618
using UnityEngine;

public class TropicalController : NPCAlly {

	public bool isActive;
	public bool isScarable;
	
	private bool isDetected;
	
	void Awake () {
		
		initializeBoatsComponents();
		float patrolSpeed = 2.0f;
		float escapeSpeed = 2.0f;
		float acceleration = 7.5f;
		float angularSpeed = 0.005f;
		float range = 25.0f;
		setParameters(patrolSpeed, escapeSpeed, acceleration, angularSpeed, range);
		
	}
	
	void Start () {
		
		getPlayer();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		if(isActive) {
			
			if(!isDetected) {
				
				navigate_Tropical();
				
			}else if(isDetected) {
				
				escapeTropical();
				
			}
			
		}
		
	}
	
	void SetActiveStatus (bool toggle) {
		
		isActive = toggle;
		
	}
	
	void OnTriggerEnter(Collider obj) {
		
		if(obj.CompareTag("Player")) {
			
			Variables.isEatableFishArea = true;
			
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().SetBtnImage();
			
			// Cancelling the pending SlowDown keeps a re-entering player from ending the escape
			// early.
			CancelInvoke("SlowDown");
			
			if(!isDetected) {
				
				isDetected = true;
				
			}
			
		}
		
		if(obj.CompareTag("PlayerDetectionSphere")) {
			
			SetActiveStatus(true);
		
		}
		
	}
	
	void OnTriggerExit(Collider obj) {
		
		if(obj.CompareTag("Player")) {
			
			Variables.isEatableFishArea = false;
			
			if(isDetected) {
				
				float disableTimeOut = 6.0f;
				Invoke("SlowDown",disableTimeOut);
				
			}
			
		}
		if(obj.CompareTag("PlayerDetectionSphere")) {
			
			SetActiveStatus(false);
			
		}
		
	}
	
	
	void SlowDown() {
		
		isDetected = false;
		
	}
	
	
	public void GetEaten (Transform playerMouth) {
		
		Variables.isEatableFishArea = false;
		
		// The blood cloud is placed two units in front of the player, not at the fish's position.
		Instantiate(Resources.Load("Effects/BloodCloud"),playerTransform.position + playerTransform.forward * 2,NPCTransform.rotation);
		
		if(NPCTransform.FindChild("Arrow3D")) {
			NPCTransform.FindChild("Arrow3D").gameObject.SetActive(false);
		}
		
		float time = 0.25f;
		
		Destroy(NPCObject,time);
		
	}
	
}
