/*
 * Wraps the player's Animator. Each state method sets one bool parameter true and clears the other
 * flags, so at most one of them is set at a time. The controllers test those flags to decide when
 * to switch. Only DeathAnimation sets IsDeath, and only JumpAnimation clears it.
 */
using UnityEngine;


/// <summary>
/// Int slots for animator parameter hashes; the methods below address parameters by name string
/// instead.
/// </summary>
public class AnimationHashes{
	public int isIdle;
	public int isLocomotion;
	public int isSurfaceLocomotion;
	public int isBiteAttack;
	public int isGrabAttack;
	public int isDeath;
	public int speed;
}

public class PlayerAnimation{
	private Animator playerAnim;
	
	public AnimationHashes animHashes;
	
	public PlayerAnimation(Animator animator){
		playerAnim = animator;
	}
	
	/// <summary>
	/// Reads the bool parameter, not the playing state, so it reports the last flag set even while
	/// a transition is in progress.
	/// </summary>
	public bool CurrentAnimationEquals(string animationState){
		return playerAnim.GetBool(animationState);
	}
	/// <summary>
	/// Returns the value of the named float parameter, such as Speed.
	/// </summary>
	public float CurrentAnimationBlendEquals(string animationState){
		return playerAnim.GetFloat(animationState);
	}

	public void IdleAnimation(){
		playerAnim.SetBool ("IsIdle", true);
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsSurfaceLocomotion", false);
		playerAnim.SetBool ("IsBiteAttack", false);
        playerAnim.SetBool("IsGrabAttack", false);
        playerAnim.SetBool("IsJump", false);
    }
	
	public void LocomotionAnimation(){
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsLocomotion", true);
		playerAnim.SetBool ("IsSurfaceLocomotion", false);
		playerAnim.SetBool ("IsBiteAttack", false);
        playerAnim.SetBool("IsGrabAttack", false);
        playerAnim.SetBool("IsJump", false);
    }
	
	public void SurfaceLocomotionAnimation(){
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsSurfaceLocomotion", true);
		playerAnim.SetBool ("IsBiteAttack", false);
        playerAnim.SetBool("IsGrabAttack", false);
        playerAnim.SetBool("IsJump", false);
    }
	
	/// <summary>
	/// Writes only the Speed float; the state flags are unchanged.
	/// </summary>
	public void SetLocomotionSpeed(float speed){
		playerAnim.SetFloat ("Speed", speed);
	}
	
	public void BiteAttackAnimation(){
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsSurfaceLocomotion", false);
		playerAnim.SetBool ("IsBiteAttack", true);
        playerAnim.SetBool("IsGrabAttack", false);
        playerAnim.SetBool("IsJump", false);
    }
	
	public void GrabAttackAnimation(){
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsSurfaceLocomotion", false);
		playerAnim.SetBool ("IsBiteAttack", false);
		playerAnim.SetBool ("IsGrabAttack", true);
        playerAnim.SetBool("IsJump", false);
    }
	
	/// <summary>
	/// After this, later Idle, Locomotion or attack calls leave IsDeath set.
	/// </summary>
	public void DeathAnimation(){
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsSurfaceLocomotion", false);
		playerAnim.SetBool ("IsBiteAttack", false);
		playerAnim.SetBool ("IsGrabAttack", false);
        playerAnim.SetBool("IsJump", false);
        playerAnim.SetBool("IsDeath", true);
	}

	public void JumpAnimation()
    {
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsSurfaceLocomotion", false);
        playerAnim.SetBool("IsBiteAttack", false);
        playerAnim.SetBool("IsGrabAttack", false);
        playerAnim.SetBool("IsDeath", false);
        playerAnim.SetBool("IsJump", true);
    }

}
