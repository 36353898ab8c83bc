/*
 * Holds scene references for the jewels and a quest dolphin; showQuestDolphin activates the
 * dolphin and returns it.
 */
using UnityEngine;

public class ObjectsResetManager : SingletonForScripts<ObjectsResetManager>
{
	public Transform[] jewels;
	Transform[] jewelsCopy;
	public GameObject questDolphin;
	// Use this for initialization
	void Start()
	{

	}

	public GameObject showQuestDolphin()
	{
		questDolphin.SetActive(true);
		return questDolphin;
	}
}
