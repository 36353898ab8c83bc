/*
 * Fills a Text with the current level's mission description, picked from a fixed table indexed by
 * UserPrefs.currentLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionObjectiveDisplay : MonoBehaviour {

	/// <summary>
	/// The table has eighteen entries, so UserPrefs.currentLevel must be 0 to 17, and the embedded
	/// newlines split the text across lines.
	/// </summary>
	private string[] LEVEL_DESCRIPTION = new string[]{ "Your food is escaping \n towards beach.","Kill and eat \nhumans running away.","Hunt humans and \nrule waters.","Sea divers are escaping \ngo and get them.",
		"Humans are polluting \nyour habitat , take \nyour revenge.","Dolphins are your \nfood for today.","Kill humans escaping \ndeep sea.","Defeat your enemy \nshark.","Kill and eat \ndolphins for your food.","Destroy fishing \nboats.","Your food is \nescaping.",
		"Beat evil sharks.","Kill and eat humans \npolluting water.","Evil whale is danger \nfor sea life, \nGo kill it.","Kill and eat \nhumans.","Dolphins are your food \nfor today.","Kill and eat \nhumans","Beat evil sharks."};
	public Text missionObjective;

	/// <summary>
	/// This runs in Awake, so the text is set before any Start on the same object.
	/// </summary>
	void Awake(){
		missionObjective.text = LEVEL_DESCRIPTION[UserPrefs.currentLevel];
	}
}
