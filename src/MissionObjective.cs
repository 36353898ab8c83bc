/*
 * Spawns the MissionTypeWriter prefab from Resources, deferred through a zero-delay Invoke.
 */
using UnityEngine;

public class MissionObjective : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Invoke ("instantiateMissionObjective",0);
	}
	void instantiateMissionObjective (){
		Instantiate(Resources.Load("uGUIMenus/MissionTypeWriter"));
	}
}
