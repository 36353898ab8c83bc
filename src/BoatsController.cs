/*
 * Moves a boat with a rider along waypoints while the player's detection sphere overlaps it, and
 * throws the rider and boat off once it is beaten. The third GetHit call reaches ThrowHumanDown.
 * destroyBoat gets there sooner: it sets the boat on fire, zeroes the hit count and calls GetHit
 * four seconds later. ThrowHumanDown detaches both pieces, and two coroutines let them fall until
 * each is below a height. Then the boat is destroyed and the rider becomes a HumanController.
 */
using UnityEngine;
using System.Collections;
using System;


public class BoatsController : NPCAlly
{
	public bool isActive;
	Transform human ;
	Transform boat ;
	Transform BoatParent;
	/// <summary>
	/// Stage of ThrowHumanDown: 0 before the first call, 1 once the children are found, 2 after
	/// they are thrown, and -1 after the mission count has been reduced.
	/// </summary>
	int count;
	public RuntimeAnimatorController anim;
	public Avatar avataranim;
	int boatHits;
	GameObject boatHitEffect;
	bool boatDestroyed;
	ShakeObject shakeObject;
	
	void Awake ()
	{
		initializeBoatsComponents();
		shakeObject = GetComponent<ShakeObject>();
		boatDestroyed =false;
		
		float casualSpeed = 5f;
		float followSpeed = 5;
		float turnSpeed = 2f;
		float WayPointDistanceOffset = 25f;
		setParameters (casualSpeed, followSpeed, followSpeed, turnSpeed, WayPointDistanceOffset);
		// Must come after setParameters, which resets turnAngle to (0, 30, 0).
		turnAngle.Set (0f, 2f, 0f);
		boatHits = 2;
	}
	
	void Start()
	{
		getPlayer();
		boatHitEffect  = (GameObject) Resources.Load ("Effects/BoatHitEffect");
	}
	
	void FixedUpdate ()
	{
		if (isActive)
		{
			navigateBoats();
		}
	}
	void OnTriggerEnter (Collider obj)
	{
		if (obj.CompareTag ("PlayerDetectionSphere"))
		{
			isActive = true;
		}
		// On level 9 with the tutorial unfinished, the flag is saved at once, so the boat-attack
		// panel appears a single time and hides after five seconds.
		if (obj.CompareTag ("Player") && !UserPrefs.isTutorialFinished && UserPrefs.currentLevel.Equals(9))
		{
			UserPrefs.isTutorialFinished = true;
			UserPrefs.Save();
			SingletonForScripts<TutorialManager>.Instance.ShowTutorialPanel(SingletonForScripts<TutorialManager>.Instance.GetPanel(TutorialManager.TutorialType.BoatAttackTutorial));
			float tutorialDuration = 5f;
			
			SingletonForScripts<TutorialManager>.Instance.Invoke("HideTutorialPanel",tutorialDuration);
			
		}
		
	}

	void OnTriggerExit (Collider obj)
	{
		if (obj.CompareTag ("PlayerDetectionSphere"))
		{
			isActive = false;
		}
	}
	
	void OnCollisionStay (Collision collision)
   	{	
		// OnCollisionStay fires on every physics step of contact, so boatDestroyed is what keeps
		// destroyBoat to a single run for a jumping player.
		if(collision.gameObject.tag.Equals("Player") && playerObject.GetComponent<RotatePlayerUpDown>().Jump && !boatDestroyed)
		{
			boatDestroyed = true;
			destroyBoat();
		}
	}
	
	public void GetHit ()
	{
		Instantiate  (Resources.Load("Effects/BoatHitEffect"), NPCTransform.position, NPCTransform.rotation);
		SingeltonBase<SoundManager>.Instance.playNonLivingSound(0);
		shakeObject.shakeObject();
		if (boatHits > 0)
		{
			boatHits --;
		}
		else
		{
			ThrowHumanDown();
		}
		
	}
	
	IEnumerator gravityOff_human()
	{
		
		human.GetComponent<Rigidbody>().useGravity = true;
		human.GetComponent<Rigidbody>().drag = 1;
		
		human.gameObject.AddComponent<Animator>().runtimeAnimatorController = anim;
		human.gameObject.GetComponent<Animator>().avatar = avataranim;
		

    while (human.position.y > 112)
    {
        // suspend execution for a single frame
        yield return new WaitForFixedUpdate();
    }
		
		
		// Once the rider is at 112 or lower, gravity is turned off and Y position plus all
		// rotation are frozen, so the rider stays at that height while the trigger sphere and
		// HumanController take over.
		human.gameObject.AddComponent<SphereCollider>().radius = 4f;
		human.GetComponent<SphereCollider>().isTrigger=true;
		human.GetComponent<Rigidbody>().useGravity = false;
		human.gameObject.AddComponent<HumanController>();
		human.gameObject.GetComponent<HumanController>().isActive=true;
		human.gameObject.GetComponent<Animator>().enabled = true;
		human.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX |
            RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY;
		
	}
	
	IEnumerator gravityOff_boat()
	{
	    boat.GetComponent<Rigidbody>().useGravity = true;
		boat.GetComponent<Rigidbody>().drag = 5;
	    while (boat.position.y > 100)
	    {
	        // suspend execution for a single frame
	        yield return new WaitForFixedUpdate();
	    }
		
		 Destroy(boat.gameObject);
	    Destroy(BoatParent.gameObject);
	}

	
	
	public void destroyBoat()
	{
		GameObject fireParticle = Instantiate (Resources.Load ("Effects/Fire"), transform.position, Quaternion.identity) as GameObject;
		fireParticle.transform.parent = transform;
		
		// The fire shows for four seconds, and because boatHits is zeroed just below, this delayed
		// GetHit takes the ThrowHumanDown branch.
		Invoke("GetHit", 4);
		
		boatHits = 0;
	}
	
	public void ThrowHumanDown()
	{
		
		if (count == 0)
		{
			
			human = NPCTransform.FindChild("Woman");
			boat = NPCTransform.FindChild("boat");
			BoatParent = NPCTransform;
			// The rider's own Animator is removed at once, so the one gravityOff_human rebuilds
			// from anim and avataranim is the only one.
			DestroyImmediate (human.GetComponent<Animator>());
			count ++;

		}
		
		if (human != null && count ==1)
		{
			human.parent = null;
			boat.parent = null;
			BoatParent.parent = null;
			count++;
			// Both get an upward and a forward push of 260 along the player's facing, but the
			// boat's upward part is halved to 130, so the rider is lifted higher.
			int force1 = 260;
			
			human.gameObject.AddComponent<Rigidbody>();
			boat.gameObject.AddComponent<Rigidbody>();
			human.GetComponent<Rigidbody>().AddForce(NPCTransform.up*force1 + playerTransform.forward*force1);
			boat.GetComponent<Rigidbody>().AddForce(NPCTransform.up*force1*0.5f + playerTransform.forward*force1);
			human.GetComponent<Rigidbody>().mass = 2; 
			StartCoroutine(gravityOff_boat() );				
			StartCoroutine(gravityOff_human() );	
			if (transform.FindChild("Fire(Clone)"))
			{
				transform.FindChild("Fire(Clone)").gameObject.SetActive(false);
			}
		}
		
		if (!UserPrefs.isTutorialFinished && UserPrefs.currentLevel.Equals(9))
		{
			UserPrefs.isTutorialFinished = true;
			UserPrefs.Save();
			
			++Variables.currentTutorial;
			float tutorialDuration = 2f;
			SingletonForScripts<TutorialManager>.Instance.Invoke("HideTutorialPanel",tutorialDuration);
		}
		if (Constants.currentLevelType.Equals (Constants.LevelType.BOAT_DESTRUCTION))
		{
			
			// count is 2 after a throw, so the mission count drops once and count becomes -1;
			// later calls then skip both the throw and this decrement.
			if (count>= 1)
			{
				count = -1;
		    	Variables.currentMissionCount --;
				Variables.killCount = Variables.currentMissionCount;
				GameObject.FindWithTag ("Hud").GetComponent<EventHandler>().SetKillCount();
				
			}
			
			if (Variables.currentMissionCount <= 0)
			{
				Variables.killCount = 0;
				Camera.main.GetComponent<GameOverManager>().LevelComplete();
				
			}
		
		}
		
		
	}
	
}
