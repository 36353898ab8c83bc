/*
 * Backs the pause dialog's buttons, each of which carries this script. Every button's Start
 * applies the pause: it sets isPaused, disables the radar, freezes time and mutes when sound is
 * on. BtnOnClick always unfreezes time and unmutes first, then dispatches on the object's own
 * name. Resume or cancel undo the pause and restore the previous game state, restart reloads the
 * gameplay scene, and home resets shared variables and loads the menu.
 */
using System;
using UnityEngine;

public class LevelExitListener : MonoBehaviour
{
	private GameObject manager;

	private void Start()
	{
		// Cached so the resume branch can reach PauseResume without another lookup.
		manager = GameObject.FindWithTag("Manager");
		// Several buttons run this Start, so the background and music steps are tied to one named
		// button and run from its Start only.
		if (base.gameObject.name.Equals("btnCancel"))
		{
			SingeltonBase<SubMenuManager>.Instance.EnableBackground();
		}
		if (base.name.Equals("btn_Restart"))
		{
			SingeltonBase<SoundManager>.Instance.MuteMusic();
		}
		// These pause steps repeat in each button's Start, and repeating them gives the same
		// paused state.
		Variables.isPaused = true;
		if ((bool)GameObject.FindGameObjectWithTag("Radar"))
		{
			GameObject.FindGameObjectWithTag("Radar").GetComponent<Radar>().enabled = false;
		}
		Time.timeScale = 0f;
		if (UserPrefs.isSound)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
		}
	}

	public void BtnOnClick()
	{
		Time.timeScale = 1f;
		if (UserPrefs.isSound)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		}
		if (base.name.Equals("btn_Resume") || base.name.Equals("btnCancel"))
		{
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
			if ((bool)GameObject.FindGameObjectWithTag("Radar"))
			{
				GameObject.FindGameObjectWithTag("Radar").GetComponent<Radar>().enabled = true;
			}
			manager.GetComponent<PauseResume>().resumeGame();
			Variables.isPaused = false;
			UnityEngine.Object.Destroy(GameObject.FindWithTag("LevelExit"));
			Resources.UnloadUnusedAssets();
			// Returns to whichever state was active before the pause rather than a fixed one.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
		}
		else if (base.name.Equals("btn_Restart"))
		{
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			Variables.isPaused = false;
			Variables.killCount = 0;
			UnityEngine.Object.Destroy(GameObject.FindWithTag("LevelExit"));
			Resources.UnloadUnusedAssets();
			// Reloads the gameplay scene by name; setMissionType then recomputes type and mission
			// count for the same level.
			Application.LoadLevel("Killer_Whale_Sim2");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			setMissionType();
		}
		else if (base.name.Equals("btn_Home"))
		{
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
			Variables.isPaused = false;
			UnityEngine.Object.Destroy(GameObject.FindWithTag("LevelExit"));
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			// The reset and the HUD's StopEverything run before the scene load, while the HUD
			// object can still be found by tag.
			Variables.Reset();
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().StopEverything();
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("MenuScene");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		}
	}

	/// <summary>
	/// Uses the same mapping as the level-complete panel: index 9 is the only level in 0–17 that
	/// becomes BOAT_DESTRUCTION, and the mission count comes from totalFoodPerLevel by zero-based
	/// episode and level.
	/// </summary>
	private void setMissionType()
	{
		if (UserPrefs.currentLevel == 0 || UserPrefs.currentLevel == 1 || UserPrefs.currentLevel == 2 || UserPrefs.currentLevel == 3 || UserPrefs.currentLevel == 4 || UserPrefs.currentLevel == 6 || UserPrefs.currentLevel == 10 || UserPrefs.currentLevel == 12 || UserPrefs.currentLevel == 14 || UserPrefs.currentLevel == 16)
		{
			Constants.currentLevelType = Constants.LevelType.HUMAN_KILLING;
		}
		else if (UserPrefs.currentLevel == 7 || UserPrefs.currentLevel == 11 || UserPrefs.currentLevel == 13 || UserPrefs.currentLevel == 17)
		{
			Constants.currentLevelType = Constants.LevelType.ANIMAL_KILLING;
		}
		else if (UserPrefs.currentLevel == 5 || UserPrefs.currentLevel == 8 || UserPrefs.currentLevel == 15)
		{
			Constants.currentLevelType = Constants.LevelType.DOLPHIN_EATING;
		}
		else
		{
			Constants.currentLevelType = Constants.LevelType.BOAT_DESTRUCTION;
		}
		Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel];
	}
}
