/*
 * Same Animator wrapper as NPCAnimation, but for controllers with a move state. Idle, locomotion
 * and move each set their own flag and clear the other two, attack fires a trigger, and death sets
 * IsDeath.
 */
using UnityEngine;


public class NPCAnimationModifie
{
	Animator NPCAnim;
	
	public NPCAnimationModifie (Animator animator)
	{
		this.NPCAnim = animator;
	}
	
	public void turnOnAnimator()
	{
		NPCAnim.enabled = true;
	}
	public void turnOffAnimator()
	{
		NPCAnim.enabled = false;
	}
	
	/// <summary>
	/// Reads the parameter back, not the playing state.
	/// </summary>
	public bool currentAnimationEquals (string animationState)
	{
		return NPCAnim.GetBool (animationState);
	}
	
	public float currentAnimationBlendEquals (string animationState)
	{
		return NPCAnim.GetFloat (animationState);
	}
	
	public void idleAnimation ()
	{
		NPCAnim.SetBool ("IsIdle", true);
		NPCAnim.SetBool ("IsLocomotion", false);
		NPCAnim.SetBool ("IsAttack", false);
		NPCAnim.SetBool ("IsMove", false);
	}
	
	public void locomotionAnimation ()
	{
		
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsLocomotion", true);
		NPCAnim.SetBool ("IsAttack", false);
		NPCAnim.SetBool ("IsMove", false);
		
	}
	
	public void moveAnimation ()
	{
		
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsMove", true);
		NPCAnim.SetBool ("IsAttack", false);
		NPCAnim.SetBool ("IsLocomotion", false);
		
	}
	
	public void setLocomotionSpeed (float speed)
	{
		NPCAnim.SetFloat ("Speed", speed);
	}
	
	/// <summary>
	/// A trigger resets itself once consumed, so the attack plays once per call and no other flag
	/// is cleared.
	/// </summary>
	public void attackAnimation ()
	{
		NPCAnim.SetTrigger("IsAttack");

	}
	
	public void deathAnimation ()
	{
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsLocomotion", false);
		NPCAnim.SetBool ("IsAttack", false);
		NPCAnim.SetBool ("IsDeath", true);
		NPCAnim.SetBool ("IsMove", false);

	}
	
	
	bool isAnimationAvailable (string layerName, string animationName)
	{
		
		return NPCAnim.HasState (NPCAnim.GetLayerIndex (layerName), Animator.StringToHash (animationName));
		
	}
}
