/*
 * Base behaviour for hostile NPCs. setParameters fixes speeds and turn settings, setHealth must
 * run before chasePlayer or navigate because both read npcHealth, and setAttackAttributes stores
 * the damage and interval. Movement stops once the health reports death.
 */
using UnityEngine;

public class NPCEnemy : NPC
{
	
	protected EventHandler eventHandler;
	
    protected NPCHealth npcHealth;
	
	float casualMoveSpeed;
	float chaseMoveSpeed;
	
	float turnSpeed;
	
	float verticalSinFactor;
	
	Vector3 turnAngle;
	Vector3 tiltAngle;	
	
	int attackDamage;
	protected float attackDuration;
	protected float attackTimeStamp;

	
	public virtual void getHit (int damage)
	{
		
	}
	

	public void setParameters (float casualSpeed, float chaseSpeed)
	{
		
		casualMoveSpeed = casualSpeed;
		chaseMoveSpeed = chaseSpeed;
	
		turnSpeed = 2f;
		
		tiltAngle = Vector3.zero;
	
		turnAngle.Set (0f, 10f, 0f);
	}
	
	
	public void setHealth (int health)
	{
		npcHealth = new NPCHealth (health);
	}
	
	public void setAttackAttributes (int attackDamage, float attackInterval)
	{
		this.attackDamage = attackDamage;
		attackDuration = attackInterval;
		attackTimeStamp = Time.time;
	}
	
	public void chasePlayer ()
	{
		if (!npcHealth.getDeathStatus())
		{
		
			if (!NPCAnim.currentAnimationEquals ("IsLocomotion"))
			{
				NPCAnim.locomotionAnimation();
			}
			UtilityFunctions.lookAtTarget (NPCTransform, playerTransform, turnSpeed);
			NPCRigidbody.MovePosition (NPCTransform.position + NPCTransform.forward * Time.deltaTime * chaseMoveSpeed);
		}
	}
	
	public override void navigate ()
	{
		if (!npcHealth.getDeathStatus())
		{
			if (!NPCAnim.currentAnimationEquals ("IsLocomotion"))
			{
				NPCAnim.locomotionAnimation();
			}
			
			NPCRigidbody.MovePosition (NPCTransform.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
			// The angle is normalised, so this turns Time.deltaTime degrees about Y per call; a
			// 0.02 s step gives 0.02 degrees.
			NPCRigidbody.MoveRotation (NPCTransform.rotation * Quaternion.Euler(turnAngle.normalized * Time.deltaTime));
		}
	}
	
	public void verticalNavigation ()
	{
		// Each call moves the NPC up or down by chaseMoveSpeed times a sine of time, so it bobs;
		// with casualMoveSpeed 2, one cycle takes about 3.14 s.
		NPCTransform.Translate (0f, chaseMoveSpeed * Mathf.Sin (Time.time * casualMoveSpeed), 0f);
	}
	
	
	public void deliverAttack ()
	{
		playerObject.GetComponent<Player>().GetHit(attackDamage);
		NPCAnim.attackAnimation();
	}
	
}
