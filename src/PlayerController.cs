/*
 * Drives the player each physics step. Start sets up the shared Player state. FixedUpdate updates
 * the surface flag from height, advances the movement tutorial on the first forward push, then
 * calls NavigatePlayer. Attacks from the UI or from collisions run Bite or Grab and schedule
 * SetFree to re-enable input.
 */
using UnityEngine;
using System;


public class PlayerController : Player
{
	
	#region Variable
	public Transform playerMouth;
	float surfaceLimit;
	float speed;
	float backSpeed;
	float rotateSpeed;
	bool  isBusy;
	float regenerateHealthDelay;
	float regenerateTimeStamp;
	#endregion
	
	#region Method
	
	// Use this for initialization
	void Start ()
	{
        // The level number is logged one-based: currentLevel 0 logs LevelStart1.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelStart" + (UserPrefs.currentLevel + 1));

        // Same height as RotatePlayerUpDown.surfaceLimit; at or above it, this component counts
        // the player as on the surface.
        surfaceLimit = 110.03f;
		speed = 6.0f;
		backSpeed = speed*-0.75f;
		rotateSpeed = 1.6f;
		regenerateHealthDelay = 6;
		regenerateTimeStamp = Time.time;

		// The order matters: joystick, then components, then parameters. NavigatePlayer needs all
		// three.
		InitializeJoystick();
		InitializeComponents ();
		float swimSpeed = 3.5f;
		float turnSpeed = 2.5f;
		IntializeParamters (swimSpeed, turnSpeed);
		isBusy = false;
	}

	
	
	// Update is called once per frame
	void FixedUpdate ()
	{

		if (!isBusy) {


			if (!playerHealth.getDeathStatus () && !Variables.isDead) {

				if (playerTransform.position.y >= surfaceLimit) {

						if (!isOnSurface) {
								isOnSurface = true;
						}
				} else {
					if (isOnSurface) {
						
						isOnSurface = false;
					}
				}
				
				if (!UserPrefs.isTutorialFinished) {
					if (joystick.position.y>0.15f) {
						// On level index 0 the tutorial panel hides after 0.5 s and the analytics
						// step logs once; on level index 3 it hides after 2 s. Incrementing
						// currentTutorial stops either from repeating.
						if (UserPrefs.currentLevel.Equals (0) && Variables.currentTutorial.Equals (0)) {
								Variables.currentTutorial+=1;
								float timeDelay=0.5f;
								
							if(UserPrefs.isFirstTimeJoystickMove){
								UserPrefs.isFirstTimeJoystickMove=false;
								SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:TutorialStep1");
								UserPrefs.Save();
							}
								SingletonForScripts<TutorialManager>.Instance.Invoke ("HideTutorialPanel", timeDelay);
							}
						if (UserPrefs.currentLevel.Equals (3) && Variables.currentTutorial.Equals (0)) {
								Variables.currentTutorial+=1;

								float timeDelay=2.0f;
								SingletonForScripts<TutorialManager>.Instance.Invoke ("HideTutorialPanel", timeDelay);
							}
					}

				}
				
				NavigatePlayer();

			}
		}
	}
	
	
	/// <summary>
	/// Invoked by name after an attack; clearing isAttack allows new attacks and animation switches
	/// again.
	/// </summary>
	void SetFree(){
		isBusy = false;
        isAttack = false;
	}
	
	void MoveBackCamera(){
		GameObject.FindWithTag("Manager").GetComponent<CameraPositionController>().ResetCamera();
	}
	
	void OnCollisionEnter(Collision collision){
		// Touching a Human or ArmyMan starts a grab, under the same isAttack guard.
		if(collision.gameObject.tag.Equals("Human"))
        {
			GrabAttack();

		}
		if(collision.gameObject.tag.Equals("ArmyMan"))
        {
			GrabAttack();
			
		}

	}
	
	public void BiteAttack(){

			if(!isAttack && !playerHealth.getDeathStatus() && !Variables.isDead){

					float timeDelay=0.2f;
					Bite();
					// A bite unlocks input after 0.2 s; a grab waits 1.5 s.
					Invoke("SetFree",timeDelay);
			}


	}
	
	
	public void GrabAttack(){

        if (!isAttack && !playerHealth.getDeathStatus() && !Variables.isDead)
        {

            float timeDelay = 1.5f;
            Grab(playerMouth);
            Invoke("SetFree", timeDelay);
        }
	}
	/// <summary>
	/// Only sets the jump animation; RotatePlayerUpDown moves the body when its jump flags are set.
	/// </summary>
	public void JumpAttack(){

        if (!isAttack && !playerHealth.getDeathStatus() && !Variables.isDead)
        {
            playerAnimation.JumpAnimation();
        }
	}
	#endregion
	
}
