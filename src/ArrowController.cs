using UnityEngine;
using System.Collections.Generic;

public class ArrowController : MonoBehaviour 
{
	GameObject arrow;
	GameObject currTarget;
	GameObject player;
	
	Rigidbody[] animals;
	Dictionary <int, string> targets;

	void Start()
	{
		arrow = gameObject;
		animals = FindObjectsOfType<Rigidbody>() as Rigidbody[];
		player = GameObject.FindWithTag("Player");
		targets = new Dictionary<int, string>();
		populateObjectiveDictionary();
	}

	void LateUpdate()
	{
		if(arrow != null && currTarget != null)
		{
			arrow.transform.LookAt(currTarget.transform.position);
		}
	}

	public void EnableHintArrow(List<int> objectives)
	{
		// Objects 1000 units away or more are never picked as target.
		float min = 1000;

		GameObject[] allObjects = GameObject.FindGameObjectsWithTag("Hud");
		// Picks the nearest object tagged Hud; the objectives list does not affect the choice.
		for (int x =0 ; x < allObjects.Length; x ++ )
		{
			if(!player)
			{
				player = GameObject.FindWithTag("Player");
			}
			float distance = Vector3.Distance(player.transform.position, allObjects[x].transform.position);
			if(distance < min)
			{
				currTarget = allObjects[x];
				min = distance;
			}
		}
	}

	public void UpdateArrowTarget()
	{
		//call from challenge objective when needs to switch the arrow target
	}

	public void EnableHintArrow()
	{
		//call from hint when needs to switch the arrow target
	}

	void populateObjectiveDictionary()
	{
		//populate challenge objectives with the id
	}


	string getObjectiveName(int key)
	{
		return targets[key];
	}
}
