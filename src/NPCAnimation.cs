/*
 * Wraps an Animator and sets groups of its bool parameters, so each call switches the controller
 * toward one state; the query methods read parameters back rather than the playing state.
 */
using UnityEngine;

public class NPCAnimation
{
	Animator NPCAnim;
	
	public NPCAnimation (Animator animator)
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
	/// Sets IsDeath, a different parameter from the IsDead set by deathAnimation.
	/// </summary>
	public void destroyBoatAnimation (){
		NPCAnim.SetBool ("IsDeath",true);
	}
	/// <summary>
	/// Returns the bool last set, not the state the controller is actually in.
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
		
	}
	
	public void shoutingAnimation ()
	{
		NPCAnim.SetBool ("IsShout", true);
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsLocomotion", false);
		NPCAnim.SetBool ("IsAttack", false);
	}
	
	public void locomotionAnimation ()
	{
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsLocomotion", true);
		NPCAnim.SetBool ("IsAttack", false);
		NPCAnim.SetBool ("IsDead",false);
		
	}
	
	public void moveAnimation ()
	{
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsMove", true);
		NPCAnim.SetBool ("IsAttack", false);
	}
	
	
	/// <summary>
	/// Leaves IsIdle and IsAttack as they were.
	/// </summary>
	public void RunAnimation ()
	{
		NPCAnim.SetBool ("IsLocomotion", false);
		NPCAnim.SetBool ("IsAlive", true);
		NPCAnim.SetBool ("IsDead", false);
	}
	
	public void setLocomotionSpeed (float speed)
	{
		NPCAnim.SetFloat ("Speed", speed);
	}
	
	public void attackAnimation ()
	{
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsLocomotion", false);
		NPCAnim.SetBool ("IsAttack", true);
	}
	
	public void deathAnimation ()
	{
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsLocomotion", false);
		NPCAnim.SetBool ("IsAttack", false);
		NPCAnim.SetBool ("IsDead", true);
	}
	
	
	/// <summary>
	/// Looks up the layer by name and checks for a state whose name hashes to the same value.
	/// </summary>
	bool isAnimationAvailable (string layerName, string animationName)
	{
		return NPCAnim.HasState (NPCAnim.GetLayerIndex (layerName), Animator.StringToHash (animationName));
	}
}
