/*
 * Controls a human the player can eat. While the player's detection sphere is near, the human
 * either walks a fixed waypoint route and then idles, or roams freely. Once the player touches a
 * free human, it escapes, with escape speed rising with the level and timed turns above level two,
 * until a slow-down six seconds after contact ends. GetEaten fixes the body in the player's mouth,
 * advances tutorial and kill-mission counters, and then either tears the body into parts or keeps
 * it held.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0618
using UnityEngine;
using System.Collections;

public class HumanController : NPCAlly {
	
	public bool isRestrictedPath;
	public bool isActive;
	
	private bool isDetected;
	private bool isEaten;
	private bool isEscaping;

	/// <summary>
	/// This gates turnFromPlayer so only one turn runs at a time. It is set true when an escape
	/// starts and restored three seconds after each turn.
	/// </summary>
	private bool take_turn;


	
	private float baseEscapeSpeed = 5;
	
	void Awake () {
		
		initializeComponents();
		float minSpeed = 1.5f;
		float maxSpeed = 3.0f;
		// Escape speed rises with the level; for example, level 4 gives 5 + 2 = 7.
		float escapeSpeed = baseEscapeSpeed + (UserPrefs.currentLevel / 2);
		float accelaration = 0.1f;
		float angularSpeed = 5f;
		setParameters(minSpeed, maxSpeed, escapeSpeed, accelaration, angularSpeed);
		
		if(!isActive) {
			NPCAnim.turnOffAnimator();
		}else{
			NPCAnim.turnOnAnimator();
		}
		
		isDetected = false;
		isEaten = false;
		
	}
	
	// Use this for initialization
	void Start () {
		
		// Only in the gameplay state, every object tagged ignore_Collider stops colliding with
		// this human's BoxCollider, if it has one.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) {
			
			GameObject[] ignoreColliders = GameObject.FindGameObjectsWithTag("ignore_Collider");
			
			for (int i = 0; i < ignoreColliders.Length; i++) {
				
				if(NPCTransform.GetComponent<BoxCollider>()) {
					Physics.IgnoreCollision(ignoreColliders [i].GetComponent<Collider>() , NPCTransform.GetComponent<BoxCollider>());
				}
				
			}
			
		}
		
		getPlayer();
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		if(isActive) {
			
			if(isRestrictedPath) {
				
				// Once wayPointIndex reaches the end of wayPoints the human idles. The animation
				// check avoids restarting idle on every physics step.
				if(wayPointIndex < wayPoints.Length) {
					
					navigateThroughWayPointsHuman();
					
				}else{
					
					if(!NPCAnim.currentAnimationEquals("IsIdle")){
						NPCAnim.idleAnimation();
					}
					
				}
				
			}else {
				
				// A free human wanders until the player touches it, then escapes until
				// SlowDownSwimSpeed clears both flags.
				if(!isDetected) {
					navigate();
				}else if (isDetected && isEscaping) {
					
					// Above level two the turn coroutine starts only while take_turn is true, and
					// it clears the flag at once, so there is at most one turn every three
					// seconds.
					if(take_turn && UserPrefs.currentLevel > (int)Constants.LEVEL.TWO) {
						
						StartCoroutine(turnFromPlayer());
						
					}
					
					escapePlayer();
				}
				
			}
			
		}
		
	}
	
	IEnumerator turnFromPlayer() {
		
		take_turn = false;
		
		turn();

		yield return new WaitForSeconds(3.0f);
		
		take_turn = true;
		
	}
	
	void OnTriggerEnter(Collider obj) {
		
		if(obj.CompareTag("Player") && !isEaten) {
			
			isDetected = true;
			
			Variables.isHumanArea = true;
			
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().SetBtnImage();
			
			// Only an entry that starts an escape speeds up; cancelling the pending slow-down keeps
			// a re-entering player from ending the escape early.
			CancelInvoke("SlowDownSwimSpeed");
			if(!isEscaping) {
				
				isEscaping = true;
				take_turn = true;
				SpeedUpSwimSpeed();
				
			}
			
			// At tutorial step one of level zero, contact advances to step two and shows the
			// attack tutorial panel, which is hidden four seconds later.
			if(!UserPrefs.isTutorialFinished && UserPrefs.currentLevel.Equals((int)Constants.LEVEL.ZERO) && Variables.currentTutorial.Equals((int)Constants.LEVEL.ONE)) {
				
				Variables.currentTutorial++;	//setting it to two	
				
				SingletonForScripts<TutorialManager>.Instance.ShowTutorialPanel(SingletonForScripts<TutorialManager>.Instance.GetPanel(TutorialManager.TutorialType.AttackTutorial));
				
				float timetoHide = 4.0f;
				SingletonForScripts<TutorialManager>.Instance.Invoke("HideTutorialPanel",timetoHide);
				
			}
		}
			
		if(obj.CompareTag("PlayerDetectionSphere") && !isEaten) {
			
			//checking if player is in zone
			SetActiveStatus(true);
			NPCAnim.turnOnAnimator();
		}
		
	}
	
	void OnTriggerExit(Collider obj) {
		
		if(obj.CompareTag("Player")) {
			
			Variables.isHumanArea = false;
			
			// The restricted-path branch of FixedUpdate never reads the escape flags, so only a
			// free, escaping human schedules the six-second slow-down.
			if(!isRestrictedPath && isEscaping) {
				
				float disableTimeOut = 6.0f;
				Invoke("SlowDownSwimSpeed",disableTimeOut);
				
			}
			
		}
		
		if(obj.CompareTag("PlayerDetectionSphere")) {
			
			//checking if player is in zone
			SetActiveStatus(false);
			
			// An eaten human keeps its animator running so the death animation can play after the
			// sphere leaves.
			if(!isEaten) {
				NPCAnim.turnOffAnimator();
			}
			
		}
		
	}
	
	//Change Swim Speed to Run Speed
	void SpeedUpSwimSpeed() {
		
		float animSpeedMultiplier = 1.0f;
		
		NPCAnim.setLocomotionSpeed(animSpeedMultiplier);
		
	}
	
	/// <summary>
	/// Clearing isDetected sends the human back to normal navigation on the next step, and clearing
	/// isEscaping lets the next entry start a new escape.
	/// </summary>
	void SlowDownSwimSpeed() {
		
		isDetected = false;
		isEscaping = false;
		
		float animSpeedMultiplier = 0.0f;
		
		NPCAnim.setLocomotionSpeed(animSpeedMultiplier);
		
	}
	
	
	public void SetActiveStatus (bool toggle) {
		
		isActive = toggle;
		
	}
	
	public void GetEaten (Transform playerMouth) {
		
		// The human is marked eaten first so both trigger handlers ignore it from now on.
		isEaten = true;
		SetActiveStatus(false);
		
		if(NPCTransform.FindChild("Arrow3D")) {
			NPCTransform.FindChild("Arrow3D").gameObject.SetActive(false);
		}
		
		// At tutorial step two of level zero, eating advances the step and hides the panel after
		// two seconds.
		if(!UserPrefs.isTutorialFinished && UserPrefs.currentLevel.Equals((int)Constants.LEVEL.ZERO) && Variables.currentTutorial.Equals((int)Constants.LEVEL.TWO)) {
			
			Variables.currentTutorial++;
			
			float timetoHide = 2.0f;
			SingletonForScripts<TutorialManager>.Instance.Invoke("HideTutorialPanel",timetoHide);
			
		}
		
		
		// On human-killing levels each kill lowers the remaining count. Reaching zero or below
		// clears killCount and completes the level 1.5 seconds later.
		if(Constants.currentLevelType.Equals(Constants.LevelType.HUMAN_KILLING)) {
			
			Variables.currentMissionCount--;
			Variables.killCount = Variables.currentMissionCount;
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().SetKillCount();
			
			if(Variables.currentMissionCount <= 0) {
				
				Variables.killCount = 0;
				
				float levelCompleteDelay = 1.5f;
				Camera.main.GetComponent<GameOverManager>().Invoke("LevelComplete",levelCompleteDelay);
				
			}
			
		}
		
		NPCAnim.deathAnimation();
		
		NPCTransform.parent = playerMouth;
		NPCTransform.localPosition = Vector3.zero;
		
		string maleSuffix = "Male";
		
		if(name.Contains(maleSuffix)) {
			SingeltonBase<SoundManager>.Instance.playHumanSound((int)Constants.HUMAN.MALE);
		}else {
			SingeltonBase<SoundManager>.Instance.playHumanSound((int)Constants.HUMAN.FEMALE);
		}
		
		// This stops the body's BoxCollider from pushing against the player's CapsuleCollider
		// while it sits in the mouth.
		if(NPCTransform.GetComponent<BoxCollider>()) {
			Physics.IgnoreCollision(NPCTransform.GetComponent<BoxCollider>() , playerTransform.GetComponent<CapsuleCollider>());
		}
		
		Variables.isHumanArea = false;
		
		Instantiate(Resources.Load("Effects/BloodCloud"),NPCTransform.position,NPCTransform.rotation);
		
		float spawnOffset = 0.2f;
		GameObject.FindWithTag("Radar").GetComponent<Radar>().StartSearch(spawnOffset + 0.2f);
		
		// With killCount above zero the body is torn into parts and destroyed after 0.2 seconds.
		// At zero, as after the final kill, it stays in the mouth with physics frozen and yaw set
		// to 180.
		if(Variables.killCount > (int)Constants.LEVEL.ZERO) {
			
			StartCoroutine(tearApart(playerMouth));
			
			Destroy(NPCObject,spawnOffset);
			
		}else {
			
			if(name.Contains("diver")) {
				
				NPCRigidbody.isKinematic = true;
				
			}
			
			if(NPCObject.GetComponent<BoxCollider>()) {
				
				NPCObject.GetComponent<BoxCollider>().enabled = false;
				NPCRigidbody.isKinematic = true;
				
			}
			
			NPCTransform.localPosition = Vector3.zero;
			NPCTransform.localRotation = playerMouth.localRotation;
			NPCTransform.transform.eulerAngles = new Vector3(0,180,0);
			
		}
		
	}
	
	IEnumerator tearApart(Transform playerMouth) {
		
		// Waiting 0.15 seconds stays inside the 0.2-second destroy delay, so NPCObject still
		// exists when its position is read.
		yield return new WaitForSeconds(0.15f);
		string prefixForFemale = "Female";
		
		GameObject body_parts;
		
		if(NPCObject.name.Contains(prefixForFemale)) {
			
			body_parts = Resources.Load("BodyPartsFemale") as GameObject;
			
		}else{
			
			body_parts = Resources.Load("BodyParts") as GameObject;
			
		}
		
		GameObject parts = (GameObject)Instantiate(body_parts,NPCObject.transform.position,body_parts.transform.rotation);
		
		yield return null;
	}
	
}
