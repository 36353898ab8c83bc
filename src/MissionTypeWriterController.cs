/*
 * Types out the current level's mission description one character at a time, and on cancel
 * requests an ad, enables the tutorial, resets the camera and removes the level-start popup. The
 * description table matches the one in MissionObjectiveDisplay and is indexed by
 * UserPrefs.currentLevel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MissionTypeWriterController : MonoBehaviour {
	[SerializeField]
	private Text levelPrintText;
	/// <summary>
	/// The table has eighteen entries, so UserPrefs.currentLevel must fall in 0 to 17.
	/// </summary>
	private string[] LEVEL_DESCRIPTION = new string[]{ "Your food is escaping \n towards beach.","Kill and eat \nhumans running away.","Hunt humans and \nrule waters.","Sea divers are escaping \ngo and get them.",
		"Humans are polluting \nyour habitat , take \nyour revenge.","Dolphins are your \nfood for today.","Kill humans escaping \ndeep sea.","Defeat your enemy \nshark.","Kill and eat \ndolphins for your food.","Destroy fishing \nboats.","Your food is \nescaping.",
		"Beat evil sharks.","Kill and eat humans \npolluting water.","Evil whale is danger \nfor sea life, \nGo kill it.","Kill and eat \nhumans.","Dolphins are your food \nfor today.","Kill and eat \nhumans","Beat evil sharks."};
	void Start () {

		var stringlevelText = LEVEL_DESCRIPTION[UserPrefs.currentLevel];
		StartCoroutine(TypeWriter(stringlevelText));

	}
	IEnumerator TypeWriter(string stringlevelText)
	{
		int index=0;
		string displayText = string.Empty;
		// Each pass appends one character and then waits 0.15 s, so the last of 18 characters
		// appears after 2.55 s.
		while (index< stringlevelText.Length) {
			displayText += stringlevelText[index++];
			levelPrintText.text = displayText;
			yield return new WaitForSeconds(0.15f);
		}
	}
	public void OnBtnCancel(){


		SingeltonBase<AdsManager>.Instance.RequestForMopubAd ();
		Variables.allowTutorial = true;
		SingletonForScripts<TutorialManager>.Instance.SetTutorialManager ();
		SingletonForScripts<CameraPositionController>.Instance.ResetCamera ();
		Destroy(GameObject.FindGameObjectWithTag("LevelStart"));	

	}

}
