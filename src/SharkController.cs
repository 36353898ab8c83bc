/*
 * Drives a shark enemy with 20 health that wakes and sleeps with the player's detection sphere.
 * Inside attack range it faces the player and attacks on a four-second cooldown. Farther out it
 * chases to 80 units and roams to 110, and the enemy health bar is hidden beyond chase distance.
 * getHit shows health on the HUD, spawns blood and swaps boss textures. On death it counts toward
 * animal-killing missions and destroys the object after five seconds.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0618
using UnityEngine;

public class SharkController : NPCEnemy {
	
	public bool isActive;
	
	private EnemyBO shark;
	private GameObject bloodEffect;
	
	private int attack_range;
	
	void Awake () {
		
		initializeComponents();
		float minSpeed = 2;
		float maxSpeed = 5.0f;
		setParameters(minSpeed, maxSpeed);
		
		int damageLevel = 6;
		float attackDuration = 4.0f;
		setAttackAttributes(damageLevel, attackDuration);
		
		int totalhealth = 20;
		setHealth(totalhealth);
		
		isActive = false;
		
		shark = new EnemyBO(EnemyBO.Enemies.Shark);
		shark.enemyPosition = NPCTransform.position;
		shark.enemyRotation = NPCTransform.rotation;
		
	}
	
	// Use this for initialization
	void Start () {
		
		eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
		
		bloodEffect = Resources.Load("Effects/BloodSpurt") as GameObject;
		
		getPlayer();
		
		// The attack range defaults to 7 units. FixedUpdate raises it to 17 on levels 2 and 13.
		attack_range = 7;
		
	}
	
	// Update is called once per frame
	//Shark Attack
	void FixedUpdate () {
		
		//If player is in Range
		if(isActive && !npcHealth.getDeathStatus()) {
			
			if(UserPrefs.currentLevel.Equals(2) || UserPrefs.currentLevel.Equals(13)) {
				
				attack_range = 17;
			}
			
			if(Vector3.Distance(playerTransform.position, NPCTransform.position) < attack_range) {
				
				NPCTransform.LookAt(playerTransform.position);
				
				//Attack
				if(Time.time > attackTimeStamp + attackDuration){
					
					attackTimeStamp = Time.time;
					deliverAttack();
					
					float resetDelay = 1.5f;
					// After 1.5 seconds ResetAttack returns the animator to idle, well before the
					// four-second cooldown ends.
					Invoke("ResetAttack",resetDelay);
				}
				
			}else if(Vector3.Distance(playerTransform.position, NPCTransform.position) < 80.0f){ //Chase
			
				chasePlayer();
				
			}else if(Vector3.Distance(playerTransform.position, NPCTransform.position) < 110.0f){	//Navigate
				
				navigate();

				if(Variables.isEnemyHealthBarShowing) {
					
					eventHandler.hideEnemyHealthBar();
					
				}
			}else {
				
				// Past the roaming distance the health bar is hidden.
				if(Variables.isEnemyHealthBarShowing) {
					
					eventHandler.hideEnemyHealthBar();
					
				}
			}
			
		}
		
	}
	
	void ResetAttack() {
		
		NPCAnim.idleAnimation();
		
	}
	
	void OnTriggerEnter(Collider obj) {
		
		// Touching an object tagged Enemy clears the human-area flag and refreshes the HUD button
		// image.
		if(obj.CompareTag("Enemy")) {
			
			Variables.isHumanArea = false;
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().SetBtnImage();
			
		}
		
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
			
			// Boss sharks show damage in stages. At 13 health or less they use texture 0, at 6 or
			// less texture 1, and on death texture 2; above 13 the texture is unchanged.
			if(name.Contains("Boss")) {
				
				if(npcHealth.getDeathStatus()) {
					
					GetComponentInChildren<TextureChanger>().changeTexture(2);
					
				}else if(npcHealth.getCurrentHealth() <= 6) {
					
					GetComponentInChildren<TextureChanger>().changeTexture(1);
					
				}else if(npcHealth.getCurrentHealth() <= 13) {
					
					GetComponentInChildren<TextureChanger>().changeTexture(0);	
				}
				
			}
			
			// Blood spawns one unit in front of the shark on each hit taken while it is alive.
			Instantiate(bloodEffect,NPCTransform.position + NPCTransform.forward, bloodEffect.transform.rotation);
			
			if(npcHealth.getDeathStatus()) {
				
				eventHandler.hideEnemyHealthBar();
				
				NPCAnim.deathAnimation();
				
				// On animal-killing levels each shark death lowers the remaining count. At zero or
				// below, killCount is cleared and the level completes immediately.
				if(Constants.currentLevelType.Equals(Constants.LevelType.ANIMAL_KILLING)) {
					
					Variables.currentMissionCount --;
					Variables.killCount = Variables.currentMissionCount;
					GameObject.FindWithTag("Hud").GetComponent<EventHandler>().SetKillCount();
					
					if(Variables.currentMissionCount <= 0) {
						
						Variables.killCount = 0;
						Camera.main.GetComponent<GameOverManager>().LevelComplete();
						
					}
				}
				
				float time = 5f;
				if(NPCObject != null) {
					// The radar search is passed 5.2, which is 0.2 past the destroy delay.
					GameObject.FindWithTag("Radar").GetComponent<Radar>().StartSearch(time + 0.2f);
					Destroy(NPCObject,time);
				}
			}
		}
		
		// The Arrow3D child is hidden on every hit, including hits after death.
		if(NPCTransform.FindChild("Arrow3D")) {
			NPCTransform.FindChild("Arrow3D").gameObject.SetActive(false);
		}
		
	}
	
}
