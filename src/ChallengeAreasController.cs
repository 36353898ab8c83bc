/*
 * Makes a challenge area bob up and down, and opens the quest pick panel when the player walks
 * into it. Awake derives the area ID from the object's name; any other name leaves it at 0. On
 * entry, the code sets Variables.areaID and spawns the panel from Resources, unless a panel
 * already exists or a challenge is running. On exit, it schedules the panel's removal.
 */
using UnityEngine;

public class ChallengeAreasController : MonoBehaviour 
{
	private const string challengeArea1 = "ChallengeArea1";
	private const string challengeArea2 = "ChallengeArea2";
	private const string challengeArea3 = "ChallengeArea3";
	private const string challengeArea4 = "ChallengeArea4";
	private const string challengeArea5 = "ChallengeArea5";
	private const string challengeArea9 = "ChallengeArea9";
	private const string questPickPanel = "uGUIMenus/QuestPickPanel";

	Transform challengeTransform;
	float translationFactor;
	float oscillationAmplitude;
	int areaID;
	
	void Awake()
	{
		challengeTransform = transform;
		oscillationAmplitude = 0.001f;
		translationFactor = 2;

		// challengeArea9 maps to ID 9, so the IDs are not contiguous.
		if(gameObject.name.Equals(challengeArea1))
		{
			areaID = 0;
		}
		else if(gameObject.name.Equals(challengeArea2))
		{
			areaID = 1;
		}
		else if(gameObject.name.Equals(challengeArea3))
		{
			areaID = 2;
		}
		else if(gameObject.name.Equals(challengeArea4))
		{
			areaID = 3;
		}
		else if(gameObject.name.Equals(challengeArea5))
		{
			areaID = 4;
		}
		else if(gameObject.name.Equals(challengeArea9))
		{
			areaID = 9;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		//oscillate
		challengeTransform.Translate(0, oscillationAmplitude * Mathf.Cos(Time.time*translationFactor), 0);
	}

	void OnTriggerEnter(Collider obj)
	{
		// The panel check stops a second panel from spawning while one is already shown.
		if(obj.CompareTag("Player") 
		   && GameObject.FindWithTag("QuestPickPanel") == null
		   && !Variables.isChallengeOn) 
		{
			Variables.areaID = areaID;
			Instantiate(Resources.Load(questPickPanel));
		}
	}

	void OnTriggerExit(Collider obj)
	{
		// Once the player leaves, the panel is destroyed 2.5 seconds later if still present.
		if(obj.CompareTag("Player"))
		{
			Invoke("DestroyPanel", 2.5f);
		}

	}

	void DestroyPanel()
	{
		GameObject pickPanel = GameObject.FindWithTag("QuestPickPanel");
		if(pickPanel != null)
		{
			Destroy(pickPanel);
			// Assets are unloaded only after a panel has actually been removed.
			Resources.UnloadUnusedAssets();
		}
	}

}
