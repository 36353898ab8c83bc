/*
 * Points a tagged arrow object at a challenge target, and shows or hides the arrow's child mesh as
 * hints are turned on and off. EnableHintArrow looks up a target name in Constants.ARROW_TARGETS
 * using the current area and challenge IDs. For fetching quests it picks the nearest object with
 * that exact name; otherwise it takes the first object whose name matches, with or without a
 * "(Clone)" suffix. LateUpdate then turns the arrow toward that target each frame while the mesh
 * is shown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ArrowDirectionController : MonoBehaviour 
{
	GameObject arrow;
	GameObject[] allObjects;
	/// <summary>
	/// Keyed by distance from the player, so the first entry in sorted order is the nearest
	/// candidate.
	/// </summary>
	SortedDictionary <float, GameObject> targets;
	GameObject currTarget;
	MeshRenderer arrowRend;
	GameObject player;

	void Start()
	{
		arrow = GameObject.FindWithTag("AlignedArrow");

		if(arrow != null)
		{
			// The visible mesh is the arrow's first child, and it stays hidden until a hint is
			// requested.
			arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
			arrowRend.enabled = false;
		}

		targets = new SortedDictionary<float, GameObject>();
		allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		player = GameObject.FindWithTag("Player");
	}

	void LateUpdate()
	{
		// Rotation runs only while the mesh is shown and a target has been chosen.
		if(arrow != null && arrowRend.enabled && currTarget != null)
		{
			arrow.transform.LookAt(currTarget.transform.position);
		}
	}

	public void EnableHintArrow()
	{	

		// Looks up the arrow and its renderer again when Start did not find an arrow.
		if(arrow == null)
		{
			arrow = GameObject.FindWithTag("AlignedArrow");
			arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
		}

		if(player == null)
		{
			player = GameObject.FindWithTag("Player");
		}

		Variables.hintActive = true;
		// Rescanned on every call, so objects spawned since Start are also considered.
		allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

		if(isFetchingQuest())
		{
			// Cleared so that distances from an earlier call do not compete with the new ones.
			targets.Clear();
			//get the closest object in distance
			foreach(GameObject obj in allObjects)
			{
				if(obj != null && obj.name.Equals(Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID]))
				{
					// SortedDictionary keys must be unique, so two matches at exactly the same
					// distance would make Add throw.
					targets.Add(Vector3.Distance(player.transform.position, obj.transform.position), obj);
				}
			}
			if(targets != null && targets.Count > 0) 
			{
				// If nothing matches, currTarget keeps whatever value it had before.
				currTarget = targets.First().Value;
			}
		}
		else 
		{

			foreach(GameObject obj in allObjects)
			{
				if(obj != null)
				{
					string nameOfObj = Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID];
					// Unity appends "(Clone)" to instantiated objects, so both spellings are
					// accepted.
					string nameOfObjClone = nameOfObj +"(Clone)";
					if(obj.name.Equals(nameOfObj) || obj.name.Equals(nameOfObjClone))
					{
						currTarget = obj;
						// The first match in FindObjectsOfType order wins here, not the nearest
						// one.
						break;
					}
				}
			}
		}
		// The mesh is shown whether or not this call found a target.
		arrowRend.enabled = true;


	}

	public void HideArrow()
	{
		if(arrow == null)
		{
			arrow = GameObject.FindWithTag("AlignedArrow");
			arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
		}
		Variables.hintActive = false;
		arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
		arrowRend.enabled = false;
	}

	public void UpdateArrowTarget()
	{
		//call from challenge objective when needs to switch the arrow target
		if(Variables.areaID == 5 && Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 3) 
		{
		}
	}

	/// <summary>
	/// Returns true for areas 0 to 3 with challenges 0 to 4, and for area 5 with challenge 4; only
	/// these cases use the nearest-match search.
	/// </summary>
	bool isFetchingQuest()
	{
		//interest , sex, study,
		if((Variables.areaID >= 0 && Variables.areaID <= 3
			&& Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 4) 
		    || ( Variables.areaID == 5 && Variables.selectedChallengeID == 4 ))
		{
			return true;
		}
		return false;

	}

}
