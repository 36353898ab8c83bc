/*
 * Shows at most one tutorial panel at a time: ShowTutorialPanel hides the panel shown last before
 * showing the new one. SetTutorialManager picks the first panel from the current level, and only
 * while the tutorial is unfinished and allowed.
 */
using UnityEngine;

public class TutorialManager : SingletonForScripts<TutorialManager>
{
	public enum TutorialType
	{
		SwimTutorial,
		DiveTutorial,
		ChaseTutorial,
		AttackTutorial,
		BoatAttackTutorial
	}

	// By TutorialType, set in the scene.
	public GameObject[] tutorialPanels;

	private GameObject shownPanel;

	public GameObject GetPanel(TutorialType type)
	{
		// Panels are indexed by the enum's value, so the array must follow TutorialType's order,
		// which is the order Scene.Hud creates them in.
		return tutorialPanels[(int)type];
	}

	public void ShowTutorialPanel(GameObject panel)
	{
		HideTutorialPanel();
		shownPanel = panel;
		shownPanel.SetActive(true);
	}

	public void HideTutorialPanel()
	{
		if (shownPanel != null)
		{
			shownPanel.SetActive(false);
			shownPanel = null;
		}
	}

	/// <summary>
	/// Shows the level's first panel while the tutorial is unfinished and allowed.
	/// </summary>
	public void SetTutorialManager()
	{
		if (UserPrefs.isTutorialFinished || !Variables.allowTutorial)
		{
			return;
		}
		// Levels not listed here, such as 1 or 4, show no panel.
		switch (UserPrefs.currentLevel)
		{
			case 0:
				ShowTutorialPanel(GetPanel(TutorialType.SwimTutorial));
				break;
			case 2:
				ShowTutorialPanel(GetPanel(TutorialType.DiveTutorial));
				break;
			case 3:
				ShowTutorialPanel(GetPanel(TutorialType.ChaseTutorial));
				break;
		}
	}
}
