/*
 * Shared swimming logic for the player components. A subclass's Start must first call
 * InitializeJoystick, InitializeComponents and IntializeParamters, because NavigatePlayer and the
 * attacks read the joystick, animator wrapper, health, effects and HUD handler that those calls
 * set. NavigatePlayer runs each physics step from PlayerController: it reads the stick, switches
 * animator flags, drives the CharacterController forward, backward or in a timed glide, and yaws
 * the body. Bite and Grab search a sphere ahead of the player and notify what they hit. GetHit
 * passes damage through the HUD handler and schedules the fail screen on death.
 */
using System;
using UnityEngine;
using RAIN.Motion;

public class Player :MonoBehaviour
{

	protected EasyMobileJoystick joystick;
	protected EventHandler eventHandler;

	private RotatePlayerUpDown rotatePlayer;
	
	protected CharacterController controller;
	protected GameObject playerObject;
	protected Transform playerTransform;
	protected Rigidbody playerRigidbody;
	
	protected PlayerAnimation playerAnimation;
	protected PlayerHealth playerHealth;
   
	private float swimSpeed;
	private float turnSpeed;
	
	private Vector3 moveDirection;
	private Vector3 restrictedRotationY;
	private Vector3 eulerAngles;
	
	private bool isVerticalSwim;
	/// <summary>
	/// Subclasses set this from height. Each component deriving from Player keeps its own copy, so
	/// PlayerController and RotatePlayerUpDown track the surface separately.
	/// </summary>
	public bool isOnSurface;
	
	/// <summary>
	/// Blocks new attacks and most animation switches until PlayerController.SetFree clears it
	/// after a delay.
	/// </summary>
	protected bool isAttack;
	/// <summary>
	/// Time the stick went into the dead zone; with inertiaTimeDuration it bounds the glide after
	/// release.
	/// </summary>
	private float stopTimeStamp;
	private float inertiaTimeDuration;
	/// <summary>
	/// Set by a forward push. Cleared by attacks, by backward input when the animation switches,
	/// and by the glide timeout.
	/// </summary>
	private bool isMoving;
	
	private ParticleSystem surfaceWaterEffect;
	private ParticleSystem underSurfaceWaterEffect;

	/// <summary>
	/// Taken from the same GameObject; a forward push resets its flag and a bite that reaches an
	/// Enemy sets it.
	/// </summary>
	private AttackingPositionController attacking_position_controller;
	

	
public void InitializeJoystick(){

		// FindWithTag returns null when no active object has the tag, so the GetComponent call
		// would then throw.
		joystick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
	}
	public  void InitializeComponents(){
		playerObject = gameObject;
		playerTransform = transform;


		playerRigidbody=GetComponent<Rigidbody> ();


        playerAnimation = new PlayerAnimation (GetComponent<Animator> ());
		// Health starts at 30, the same cap that PlayerHealth.regenerateHealth uses.
		playerHealth = new PlayerHealth (30);
		rotatePlayer = GetComponent<RotatePlayerUpDown> ();

		controller=GetComponent<CharacterController>();
		
        attacking_position_controller = GetComponent<AttackingPositionController>();
		
		string surfaceWaterEffectName = "SurfaceWaterEffect";
		string underSurfaceWaterEffectName = "UnderSurfaceWaterEffect";
		
		// Both effects must exist as children of the player under these names, or the GetComponent
		// calls throw.
		surfaceWaterEffect = playerTransform.FindChild (surfaceWaterEffectName).GetComponent <ParticleSystem> ();
		underSurfaceWaterEffect = playerTransform.FindChild (underSurfaceWaterEffectName).GetComponent <ParticleSystem> ();
		
		eventHandler = GameObject.FindWithTag ("Hud").GetComponent <EventHandler>();

	    // Clears the global death flag that NavigatePlayer and GetHit also check; each subclass's
	    // Start reaches this line.
	    Variables.isDead = false;



    }

	public void IntializeParamters(float speed,float turnSpeed){
		swimSpeed = speed;
		this.turnSpeed = turnSpeed;	
		isOnSurface = false;
		// After the stick is released the player keeps gliding for 4 seconds (see NavigatePlayer).
		inertiaTimeDuration = 4.0f;
	}

	public void NavigatePlayer()
    {
		// Both the local death flag and the global Variables.isDead must be clear; GetHit sets
		// them together.
		if (!playerHealth.getDeathStatus ()&&!Variables.isDead) {


				// Dead zone: both axes strictly within ±0.1. Forward and backward start at ±0.15,
				// so a stick with |y| between 0.1 and 0.15, or with only x outside the dead zone,
				// matches no branch and gets no forward or backward movement.
				if (((joystick.position.y >-0.1f) && (joystick.position.y < 0.1f)) && ((joystick.position.x > -0.1f) && (joystick.position.x < 0.1f))) {

				
				
				// While an up or down button is held, RotatePlayerUpDown sets
				// isVerticalNavigation, so releasing the stick keeps the swim animation instead of
				// going idle.
				if (Variables.isVerticalNavigation) {
					
					if (!playerAnimation.CurrentAnimationEquals ("IsLocomotion") && !isAttack) {
						playerAnimation.LocomotionAnimation ();
					}
				} else {
							if (!playerAnimation.CurrentAnimationEquals ("IsIdle")) {
								if (!isAttack)
								{
									playerAnimation.IdleAnimation ();
									// Stamped only on the switch into idle, so the glide timer
									// starts at the first frame of release.
									stopTimeStamp = Time.time;
									moveDirection = new Vector3 (0, 0, 5);
								}
							} 
					}
					// Any surface splash and its run sound stop as soon as the stick is released.
					if (!surfaceWaterEffect.isStopped) {
						SingeltonBase<SoundManager>.Instance.stopRunSound ();
						surfaceWaterEffect.Stop ();
					}

				// Glide: moves forward at 1.5 × swimSpeed per second (5.25 units/s with
				// PlayerController's 3.5) until Time.time passes stopTimeStamp + 4. The frame that
				// clears isMoving still moves.
				if (isMoving) {
					if (Time.time > stopTimeStamp + inertiaTimeDuration) {
						isMoving = false;
					}
					// Clamps height to [-2, 240] before the move, so this step's move can still
					// end slightly outside that range.
					playerTransform.position = new Vector3 (playerTransform.position.x, Mathf.Clamp (playerTransform.position.y, -2, 240), playerTransform.position.z);
					underSurfaceWaterEffect.Stop ();
					moveDirection = new Vector3 (0, 0, 1.5f);
					
					// TransformDirection turns the local forward push into world space, so
					// movement follows the current facing, including pitch.
					moveDirection = transform.TransformDirection (moveDirection);
					moveDirection *= swimSpeed;
					
					controller.Move (moveDirection * Time.deltaTime);
				}


					
			} else if (joystick.position.y > .15f) {
					
					// A forward push starts isMoving only on the frame the animation switches,
					// which is when the IsLocomotion flag is not already set.
					if (!playerAnimation.CurrentAnimationEquals ("IsLocomotion") && !isAttack) {
						
						if (!isOnSurface) {
						// A forward push sends the offset object back to its original position.
						attacking_position_controller.ChangeEmptyBody=false;
							playerAnimation.LocomotionAnimation ();
										isMoving = true;
										underSurfaceWaterEffect.Play ();
									} else {
						attacking_position_controller.ChangeEmptyBody=false;

							playerAnimation.SurfaceLocomotionAnimation ();
										isMoving = true;
									}
								}
									
									if (isOnSurface) {
						// No splash starts while RotatePlayerUpDown reports a jump.
						if (!surfaceWaterEffect.isPlaying && !rotatePlayer.Jump) {
							if(UserPrefs.isSound){
							SingeltonBase<SoundManager>.Instance.playRunSound ();
							}
										surfaceWaterEffect.Play ();
									}
										// Splash rate rises in steps with the push: y = 0.47 gives
										// 4 × ceil(4.7) = 20 per second, and a full push gives 40.
										surfaceWaterEffect.emissionRate = 4.0f * Mathf.Ceil (joystick.position.y * 10);
									} else {
										if (!surfaceWaterEffect.isStopped) {
							SingeltonBase<SoundManager>.Instance.stopRunSound ();
											surfaceWaterEffect.Stop ();
										}
									}
								
								playerAnimation.SetLocomotionSpeed (UtilityFunctions.scale (0.1f, 1.0f, 0.6f, 1, joystick.position.y));
								
								// Sets the swim flag again every frame unless an up/down button or
								// an attack controls the animation.
								if (!rotatePlayer.IsUpBtn && !rotatePlayer.IsDownBtn && !isAttack) {
									if (!isOnSurface) {
										playerAnimation.LocomotionAnimation ();
									} else {
										playerAnimation.SurfaceLocomotionAnimation ();
									}
								}
								
								playerTransform.position = new Vector3 (playerTransform.position.x, Mathf.Clamp (playerTransform.position.y, -2, 240), playerTransform.position.z);
								moveDirection = new Vector3 (0, 0, 5);
								
								moveDirection = transform.TransformDirection (moveDirection);
								moveDirection *= swimSpeed;

					
								// Speed is local 5 × swimSpeed scaled by the push: a full push at
								// swimSpeed 3.5 covers 17.5 units/s, and y = 0.5 covers half that.
								controller.Move (moveDirection * Time.deltaTime * Mathf.Abs (joystick.position.y));
							} else if (joystick.position.y < -.15f) {

					
								// Backward input ends a glide only inside this switch, so frames
								// where the IsLocomotion flag is already set leave isMoving as it
								// was.
								if (!playerAnimation.CurrentAnimationEquals ("IsLocomotion") && !playerAnimation.CurrentAnimationEquals ("IsBiteAttack") && !playerAnimation.CurrentAnimationEquals ("IsGrabAttack") && !isAttack) {
									if (!isOnSurface) {
										playerAnimation.LocomotionAnimation ();
					isMoving=false;

									} else {
										playerAnimation.SurfaceLocomotionAnimation ();
					isMoving=false;
									}
								}
								
								if (isOnSurface) {
									if (!surfaceWaterEffect.isPlaying) {
							if(UserPrefs.isSound){
							SingeltonBase<SoundManager>.Instance.playRunSound ();
							}
										surfaceWaterEffect.Play ();
									}
									// Here y is negative, so the push is taken as its size.
									surfaceWaterEffect.emissionRate = 4.0f * Mathf.Ceil (Mathf.Abs (joystick.position.y) * 10);
								} else {
									if (!surfaceWaterEffect.isStopped) {
							SingeltonBase<SoundManager>.Instance.stopRunSound ();
										surfaceWaterEffect.Stop ();
									}
								}
								
								playerAnimation.SetLocomotionSpeed (UtilityFunctions.scale (-1.0f, -0.1f, 0f, .4f, joystick.position.y));
								
								playerTransform.position = new Vector3 (playerTransform.position.x, Mathf.Clamp (playerTransform.position.y, -2, 240), playerTransform.position.z);
								moveDirection = new Vector3 (0, 0, 2.5f);
								
								moveDirection = transform.TransformDirection (moveDirection);
								moveDirection *= swimSpeed;
								
								// Backward uses local 2.5 × swimSpeed scaled by |y| and negated: a
								// full pull at 3.5 moves 8.75 units/s backward, half the forward
								// rate.
								controller.Move (-moveDirection * Time.deltaTime *Mathf.Abs(joystick.position.y));
							}


			// A straight forward push does not turn the player; otherwise any x beyond ±0.1 turns
			// the body.
			if (((joystick.position.x >-0.1f) && (joystick.position.x < 0.1f))&&(joystick.position.y>0.15f)) {

			} else
				if ((joystick.position.x > .1f) || (joystick.position.x < -.1f)) {
			
				if (!playerAnimation.CurrentAnimationEquals ("IsLocomotion") && !playerAnimation.CurrentAnimationEquals ("IsBiteAttack") && !playerAnimation.CurrentAnimationEquals ("IsGrabAttack")) {
					
					if (!isOnSurface) {
						playerAnimation.LocomotionAnimation ();
					} else {
						playerAnimation.SurfaceLocomotionAnimation ();
					}
				}
				
				if (!isVerticalSwim) {
					restrictedRotationY.Set (0, joystick.position.x, 0);
				}

				
				// Yaw rate is x × 30 × turnSpeed degrees per second: full right with turnSpeed 2.5
				// gives 75°/s, full left gives -75°/s.
				playerTransform.Rotate (restrictedRotationY * Time.deltaTime * 30 * turnSpeed);
				eulerAngles = playerTransform.eulerAngles;
				// Rebuilds the rotation with roll set to zero, dropping any roll the local-axis
				// turn introduced.
				eulerAngles.Set (eulerAngles.x, eulerAngles.y, 0);
				playerTransform.rotation = Quaternion.Euler (eulerAngles);
				

			}
		}
	}
    
	
	protected void Bite(){

        // Skipped while an attack is running or the bite flag is still set.
        if (!isAttack && !playerAnimation.CurrentAnimationEquals("IsBiteAttack"))
        {
			// Logs the tutorial analytics step only on the first bite recorded in UserPrefs, then
			// saves the flag.
			if(UserPrefs.isFirstTimeBiteMove){
				UserPrefs.isFirstTimeBiteMove=false;
				 

				  
				
				SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:TutorialStep2");
				UserPrefs.Save();

			}
			isAttack=true;
			isMoving=false;
			playerAnimation.BiteAttackAnimation();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
			float damageRadius = 4.5f;
			// Hit test: every collider within 4.5 units of a point 3 units ahead, so the bite
			// reaches up to 7.5 units forward.
			Vector3 attackPoint = playerTransform.position + playerTransform.forward*3.0f;
			Collider[] hitColliders = Physics.OverlapSphere(attackPoint, damageRadius);
			
			for(int i=0;i<hitColliders.Length;i++){
				// Each Enemy collider takes 1 damage and sends the offset object to its attack
				// position; boat colliders get GetHit instead.
				if(hitColliders[i].CompareTag("Enemy")){
					hitColliders[i].GetComponent<NPCEnemy>().getHit(1);
                    attacking_position_controller.ChangeEmptyBody = true;
				
				}

				if(hitColliders[i].CompareTag("boat")){
					hitColliders[i].GetComponent<BoatsController>().GetHit();

                }
			
			}
			
		}
	}
	
	protected void Grab(Transform playerMouth){
		if(!isAttack && !playerAnimation.CurrentAnimationEquals("IsGrabAttack")) {
			if(UserPrefs.isFirstTimeGrabMove){
				UserPrefs.isFirstTimeGrabMove=false;


				
				
				SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:TutorialStep3");
				UserPrefs.Save();
			}
			isAttack=true;
			isMoving=false;
			// Animation choice: more than one kill plays the bite; otherwise an egg level plays
			// the grab; every other case plays the bite.
			if(Variables.killCount>1){
				playerAnimation.BiteAttackAnimation();
			}
			else if ((int)Constants.currentLevelType==(int)Constants.levelType.EGGLEVEL)
			{
				playerAnimation.GrabAttackAnimation();
			}
			 else {
				playerAnimation.BiteAttackAnimation();
			}

			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PREYATTACKSOUND);
			float damageRadius = 4.5f;
			Vector3 attackPoint = playerTransform.position + playerTransform.forward*3.0f;
			Collider[] hitColliders = Physics.OverlapSphere(attackPoint, damageRadius);
			
			// Order matters. The first Human ends the search. Each ArmyMan in range is eaten and
			// the search goes on. The first eatable animal or dolphin also refreshes the health
			// bar and ends the search.
			for(int i=0;i<hitColliders.Length;i++){
                if(hitColliders[i].CompareTag("Human")){
					
					hitColliders[i].gameObject.GetComponent<HumanController>().GetEaten(playerMouth);
					break;
				}
				if(hitColliders[i].CompareTag("ArmyMan")){
					hitColliders[i].gameObject.GetComponent<ShooterController>().GetEaten(playerMouth);
				}
			else if(hitColliders[i].CompareTag("EatableAnimal")){
                        hitColliders[i].gameObject.GetComponent<TropicalController>().GetEaten(playerMouth);
                        eventHandler.showPlayerHealthBar();
                        eventHandler.updateHealthBar();
                        eventHandler.setPlayerHealth(playerHealth.getCurrentHealth(), playerHealth.getTotalHealth());
                        break;
                    }
                else if (hitColliders[i].CompareTag("EatableDolphin"))
                {
                  
                    hitColliders[i].gameObject.GetComponent<DolphinController>().GetEaten(playerMouth);
                    eventHandler.showPlayerHealthBar();
                    eventHandler.updateHealthBar();
                    eventHandler.setPlayerHealth(playerHealth.getCurrentHealth(), playerHealth.getTotalHealth());
                    break;
                }
			}
		}
	}
	
	public void GetHit(int damage){
		
		if (!playerHealth.getDeathStatus () && !Variables.isDead) {
			// A hit costs 0.22 on levels 2 and 13 and 0.14 on every other level.
			if(UserPrefs.currentLevel==2||UserPrefs.currentLevel==13){
				eventHandler.reduceHealth (0.22f);
				
			}
			else{

				eventHandler.reduceHealth (0.14f);
				
            }


            eventHandler.showPlayerHealthBar ();
			eventHandler.setPlayerHitTimeStamp ();
			// The HUD handler decides death, and this line copies its answer into PlayerHealth.
			playerHealth.setDeathStatus (eventHandler.isPlayerDead ());
			
			if (playerHealth.getDeathStatus ()) {
				Variables.isDead=true;
				float timeDelay=2.0f;
				playerAnimation.DeathAnimation ();
				
				// Invoke calls the method by name, so renaming LevelFailPopup stops the fail
				// screen. The 2-second delay lets the death animation play.
				Invoke("LevelFailPopup",timeDelay);
			}

		}
	}

	void LevelFailPopup(){
		
		Variables.levelFail=true;
		
		// FindWithTag only finds active objects, so an already hidden radar is skipped.
		if (GameObject.FindWithTag ("Radar")) {
			GameObject.FindWithTag("Radar").SetActive(false);
		}
		// Hides the HUD by alpha and pauses the game before the state change to LEVELFAIL.
		GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha=0;
		GameObject.FindWithTag("Manager").GetComponent<PauseResume>().pauseGame();
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE,GameManager.GameState.LEVELFAIL);

	}
	void restartGamePlay(){
		
		// Loads the gameplay scene by name; the scene must be in the build settings.
		Application.LoadLevel("Killer_Whale_Sim2");
		
	}
	
	public void playAttackSound(){
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
		
	}
	
	
}
