/*
 * Runs a jellyfish enemy that drifts vertically only while the player's detection sphere is inside
 * its trigger, and that damages and pushes back the player on contact.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0618
using UnityEngine;

public class JellyFishController : NPCEnemy {

	public bool isActive;
	private EnemyBO jellyFish;
	
	void Awake () {
		
		initializeComponents();
		float minSpeed = 0.25f;
		float maxSpeed = 0.02f;
		setParameters(minSpeed, maxSpeed);
		
		int damageLevel = 3;
		float attackDuration = 4.0f;
		setAttackAttributes(damageLevel, attackDuration);
		
		// The starting pose is recorded as an EnemyBO in Awake.
		jellyFish = new EnemyBO(EnemyBO.Enemies.JellyFish);
		jellyFish.enemyPosition = NPCTransform.position;
		jellyFish.enemyRotation = NPCTransform.rotation;
		
	}
	
	void Start () {
		
		getPlayer();
		
	}
	
	void Update() {
		
		//if player is in range
		if(isActive) {
			verticalNavigation();
		}
	}
	
	/// <summary>
	/// Each collision with the player delivers an attack and pushes the player's Rigidbody with a
	/// force of 50 opposite the jellyfish's facing.
	/// </summary>
	void OnCollisionEnter(Collision obj) {
		
		if(obj.gameObject.CompareTag("Player")) {
			deliverAttack();
			
			int pushMultiplier = 50;
			playerObject.GetComponent<Rigidbody>().AddForce(NPCTransform.forward * -pushMultiplier);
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
	
}
