/*
 * Pitches the player and swims it vertically while the up or down button is held, and eases the
 * pitch back toward level when both are released. At the surface it fixes pitch and height, and a
 * jump moves the body along its local up axis. It derives from Player and calls
 * InitializeComponents itself, so its isOnSurface, health and references are separate from
 * PlayerController's. Each FixedUpdate ends by resetting isOnSurface from height and refreshing
 * the HUD jump button. NavigatePlayer reads IsUpBtn, IsDownBtn and Jump from this component.
 */
using System;
using UnityEngine;

public class RotatePlayerUpDown : Player
{
	#region Variables
	Transform emptyBody;
	public float surfaceLimit;
	float rotationSpeed;
	float rotationFactor;
	float upLimit;
	float downLimit;
	float speed;
	
	Vector3 upRotation;
	Vector3 downRotation;
	Vector3 tempAngles;
	Vector3 verticalMoveDirection;
	
	bool isUpBtn;
	bool isDownBtn;
	bool gotoZero;
	bool jump;
	bool jumpUp;
	bool jumpDown;
	
	#endregion
	public bool Jump{
		get{ return jump; }
		set{ jump=value; }
	}
	public bool JumpUp{
		get{ return jumpUp; }
		set{ jumpUp=value; }
	}
	public bool JumpDown{
		get{ return jumpDown; }
		set{ jumpDown=value; }
	}
	public bool IsUpBtn{
		get{return isUpBtn;}
	}
	public bool IsDownBtn{
		get{return isDownBtn;}
	}
	// Use this for initialization
	void Start ()
	{

		InitializeComponents();

		rotationSpeed=1f;
		rotationFactor = 30f;
		// Pitch limits in Unity's 0–360 euler x: 330 means 30° nose-up and 30 means 30° nose-down.
		upLimit = 330f;
		downLimit = 30f;
		speed = 2.0f;
		surfaceLimit = 110.03f;

		downRotation = new Vector3 (rotationFactor, 0, 0);
		upRotation = new Vector3 (-rotationFactor, 0, 0);
		emptyBody = playerTransform.Find ("EmptyBody");
		verticalMoveDirection = Vector3.zero;
		isUpBtn = false;
		isDownBtn = false;
		gotoZero = true;

	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// Up takes priority: rotatePlayerUp does not clear isDownBtn, so when both are set only
		// this branch runs.
		if (isUpBtn) {
			if (!isOnSurface) {

				if(!Variables.isVerticalNavigation){
					Variables.isVerticalNavigation=true;
				}
				// Keeps pitching up while x is above 330° or at most 33°, so the pitch stops near
				// 330°, at 30 × rotationSpeed = 30°/s.
				if (playerTransform.eulerAngles.x > upLimit && playerTransform.eulerAngles.x <= 360) {
						playerTransform.Rotate (upRotation * Time.deltaTime * rotationSpeed);
				} else if (playerTransform.eulerAngles.x <= downLimit+3) {
						playerTransform.Rotate (upRotation * Time.deltaTime*rotationSpeed);
				}
				
				if (playerTransform.position.y < surfaceLimit) {
	
						isOnSurface = false;
						// Moves along the body's local up axis at 6 × speed = 12 units/s, and only
						// below the surface height.
						verticalMoveDirection = new Vector3 (0, 6, 0);
						verticalMoveDirection = transform.TransformDirection (verticalMoveDirection);
						verticalMoveDirection *= speed;
						
						controller.Move (verticalMoveDirection * Time.deltaTime);

					if(!UserPrefs.isTutorialFinished ){
						if(UserPrefs.currentLevel.Equals(2) && Variables.currentTutorial.Equals(0)){
							Variables.currentTutorial+=1;
							float timeDelay=2.0f;
							SingletonForScripts<TutorialManager>.Instance.Invoke("HideTutorialPanel",timeDelay);
						}
					}
					
				} else {
						isOnSurface = true;
				}

			} else {
				// At the surface the up button holds a fixed slight nose-up pitch with zero roll
				// and keeps height at most surfaceLimit.
				tempAngles = transform.eulerAngles;
			tempAngles.Set(-5.621033f, tempAngles.y, 0);
				transform.rotation = Quaternion.Euler(tempAngles);
				playerTransform.position = new Vector3 (playerTransform.position.x, Mathf.Clamp (playerTransform.position.y, -2, surfaceLimit), playerTransform.position.z);
			}
		} else if (isDownBtn) {
			isOnSurface = false;

			if(!Variables.isVerticalNavigation){
				Variables.isVerticalNavigation=true;
			}

			// Mirror of the up case: pitches down while x is above 327° or at most 30°, so the
			// pitch stops near 30°.
			if (playerTransform.eulerAngles.x > upLimit-3 && playerTransform.eulerAngles.x <= 360) {
				playerTransform.Rotate (downRotation * Time.deltaTime * rotationSpeed);
			} else if (playerTransform.eulerAngles.x <= downLimit) {
				playerTransform.Rotate (downRotation * Time.deltaTime*rotationSpeed);
			}
			
			verticalMoveDirection = new Vector3 (0, 6, 0);
			verticalMoveDirection = transform.TransformDirection (verticalMoveDirection);
			verticalMoveDirection *= speed;
			
			// Moves along the local down direction at 12 units/s, even from the surface, because
			// isOnSurface was cleared above.
			controller.Move (-verticalMoveDirection * Time.deltaTime);

			if(!UserPrefs.isTutorialFinished ){
				if(UserPrefs.currentLevel.Equals(2) && Variables.currentTutorial.Equals(0)){
					Variables.currentTutorial+=1;
					float timeDelay=2.0f;
					
					SingletonForScripts<TutorialManager>.Instance.Invoke("HideTutorialPanel",timeDelay);
				}
			}
			
		}
		else if (!isDownBtn && !isUpBtn && gotoZero) {

			if(Variables.isVerticalNavigation){
				Variables.isVerticalNavigation=false;
			}
			
			if (!isOnSurface) {
			#region Normal
				if (!isOnSurface) {
					// Eases back toward level at 0.7 × 30 = 21°/s: x in [1, 33) pitches up and x
					// in [327, 360) pitches down. Within 1° above level, nothing rotates.
					if(playerTransform.eulerAngles.x >= 1f){
						if(playerTransform.eulerAngles.x < downLimit+3){
							playerTransform.Rotate (upRotation * Time.deltaTime*0.7f);
						}
					}
					
					if(playerTransform.eulerAngles.x >= upLimit-3){
						if(playerTransform.eulerAngles.x < 360){
							playerTransform.Rotate (downRotation * Time.deltaTime*0.7f);
						}
					}

				
				} else {
						isOnSurface = true;
				}
			#endregion
			} else {
				// Each step while jump stays set, moves up or down along local up at 5 × speed =
				// 10 units/s; setJump clears jump.
				if (jump) {
					if(jumpUp){
						jumpPlayerUp();
					}
					else{
						jumpPlayerDown();
					}
				} else {
					
					tempAngles = transform.eulerAngles;
					tempAngles.Set(-5.621033f, tempAngles.y, 0);
					transform.rotation = Quaternion.Euler(tempAngles);
					
					playerTransform.position = new Vector3 (playerTransform.position.x, Mathf.Clamp (playerTransform.position.y, -2, surfaceLimit), playerTransform.position.z);


					if(!UserPrefs.isTutorialFinished ){
						if(UserPrefs.currentLevel.Equals(2) && Variables.currentTutorial.Equals(0)){
							Variables.currentTutorial+=1;
							float timeDelay=2.0f;
							SingletonForScripts<TutorialManager>.Instance.Invoke("HideTutorialPanel",timeDelay);
						}
					}
				}
			}
		}
		
		// Recomputed every step from height, overriding the assignments above and the trigger
		// callbacks.
		if(playerTransform.position.y<surfaceLimit){
			isOnSurface = false;
		}else{
			isOnSurface = true;
		}
		
		if( !Variables.levelFail ){
			// The HUD jump button is refreshed every step until the level fails.
			eventHandler.setJumpButtonStatus();
		}
	}
	
	public void jumpPlayerUp(){
		verticalMoveDirection = new Vector3 (0, 5, 0);
		verticalMoveDirection = transform.TransformDirection (verticalMoveDirection);
		verticalMoveDirection *= speed*1;
		controller.Move (verticalMoveDirection * Time.deltaTime);
	}
	
	public void jumpPlayerDown(){
		verticalMoveDirection = new Vector3 (0, 5, 0);

		verticalMoveDirection = transform.TransformDirection (verticalMoveDirection);
		verticalMoveDirection *= speed*1;
		controller.Move (-verticalMoveDirection * Time.deltaTime);
	}
	
	void setJump(){
		// Clears only jump; jumpUp keeps its value for the next jump.
		jump = false;
	}
	public void rotatePlayerUp(){
		isUpBtn = true;

	}
	/// <summary>
	/// Releases both buttons, turns easing to level back on, and sets the idle flag.
	/// </summary>
	public void idleAnim(int btn_decision){
		
		isUpBtn = false;
		isDownBtn = false;
		gotoZero = true;
		playerAnimation.IdleAnimation();
		
		
	}
	
	public void rotatePlayerDown(){
		isDownBtn = true;

	}
	
	void OnTriggerEnter(Collider obj){
		if(obj.CompareTag("Water")){
			// Acts only below surfaceLimit; the height check at the end of the next FixedUpdate
			// sets the flag again.
			if(playerTransform.position.y < surfaceLimit){
				isOnSurface = true;
			}
		}
	}
	
	void OnTriggerExit(Collider obj){
		if(obj.CompareTag("Water")){
			if(playerTransform.position.y < surfaceLimit){
				isOnSurface= false;
			}
		}
	}

}
