/*
 * Drives a killer whale enemy. Awake sets its speeds, its attack damage and cooldown and 30
 * health, and records its spawn pose in an EnemyBO. A trigger on the player's detection sphere
 * switches the whale and its animator on. Each physics step then chooses attack, chase or roam by
 * distance to the player. getHit updates the HUD health bar, and on death it hands the recorded
 * pose to the SpawnManager and destroys the object five seconds later.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0618
using UnityEngine;

public class EnemyKillerWhaleController : NPCEnemy {
	
	public bool isActive;
	private EnemyBO whale;
	
	void Awake () {
		
		initializeComponents();
		float minSpeed = 2;
		float maxSpeed = 5.0f;
		setParameters(minSpeed, maxSpeed);
		
		int damageLevel = 5;
		float attackDuration = 4.0f;
		setAttackAttributes(damageLevel, attackDuration);
		
		int totalhealth = 30;
		setHealth(totalhealth);
		
		// The whale stays dormant until the player's detection sphere enters its trigger.
		isActive = false;
		
		// The pose is captured in Awake, before any movement, so the SpawnManager later receives
		// the starting position and not the place where the whale died.
		whale = new EnemyBO(EnemyBO.Enemies.KillerWhale);
		whale.enemyPosition = NPCTransform.position;
		whale.enemyRotation = NPCTransform.rotation;

	}
	
	// Use this for initialization
	void Start () {
		
		eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
		getPlayer();
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		//If player is in Range
		if(isActive && !npcHealth.getDeathStatus()) {
			
			// Each test only runs when the ones before fail, so within 7 units the whale attacks,
			// chases out to 80 units and roams on out to 110.
			if(Vector3.Distance(playerTransform.position, NPCTransform.position) < 7.0f) {
				
				//Attack
				if(Time.time > attackTimeStamp + attackDuration){
					// This restarts the cooldown. With attackDuration 4, an attack at time 10
					// blocks the next one until Time.time passes 14.
					attackTimeStamp = Time.time;
					deliverAttack();
				}
				
			}else if(Vector3.Distance(playerTransform.position, NPCTransform.position) < 80.0f){ //Chase
			
				chasePlayer();
				
			}else if(Vector3.Distance(playerTransform.position, NPCTransform.position) < 110.0f){	//Navigate
				
				navigate();
				if(Variables.isEnemyHealthBarShowing) {
					eventHandler.hideEnemyHealthBar();
				}
				
			}
		}
		
	}
	
	void OnTriggerEnter(Collider obj) {
		
		if(obj.CompareTag("PlayerDetectionSphere")) {
			isActive = true;
			NPCAnim.turnOnAnimator();
		}
		
	}
	
	void OnTriggerExit(Collider obj) {
		
		if(obj.CompareTag("PlayerDetectionSphere")) {
			isActive = false;
			NPCAnim.turnOffAnimator();
		}
		
	}
	
	private void setActiveStatus (bool toggle) {
		isActive = toggle;
	}
	
	public override void getHit(int damage) {
		
		if(!npcHealth.getDeathStatus()) {
		
			npcHealth.reduceHealth(damage);
			//set Health Bar
			eventHandler.showEnemyHealthBar();
			eventHandler.setEnemyHealth(npcHealth.getCurrentHealth(),npcHealth.getTotalHealth());
			
			if(npcHealth.getDeathStatus()) {
				eventHandler.hideEnemyHealthBar();
				NPCAnim.deathAnimation();
				
				GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveEnemyTransform(whale);
				float time = 5f;
				
				if(NPCObject != null) {
					Destroy(NPCObject,time);
				}
			}
		}
		
	}

}
