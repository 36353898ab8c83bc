/*
 * Drives the level-complete panel: on Start it logs the completion, hides the radar and HUD and
 * pauses play, then raises the episode's unlock counter and saves. Each button handler disables
 * all three panel buttons, requests the level-end ad and sets Time.timeScale back to 1. It then
 * goes to the menu, reloads the current level, moves to the next level or episode, or only
 * destroys the panel. Levels are zero-based with indices 0–17 per episode, episodes are one-based,
 * and setMissionType must run after currentLevel changes so the level type and mission count match
 * the level about to load.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteListener : MonoBehaviour
{
	private void Start()
	{
		// The event uses the one-based level number, so currentLevel 4 logs
		// "GamePlay:LevelComplete5".
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete" + (UserPrefs.currentLevel + 1));
		// FindWithTag returns null when no radar exists; the HUD and Manager lookups inside this
		// branch rely on those objects being present whenever the radar is.
		if (GameObject.FindWithTag("Radar"))
		{
			GameObject.FindWithTag("Radar").SetActive(false);
			GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha = 0f;
			GameObject.FindWithTag("Manager").GetComponent<PauseResume>().pauseGame();
		}
		SingeltonBase<SoundManager>.Instance.playOtherSound(1);
		// The counter grows only when the level just finished was the last unlocked one: finishing
		// index 4 with 5 unlocked gives 6, while replaying index 2 changes nothing. The
		// currentLevel < 17 test keeps it from passing 17.
		if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] == UserPrefs.currentLevel + 1 && UserPrefs.currentLevel < 17)
		{
			UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]++;
		}
		UserPrefs.Save();
		// Index 17 is the last level of an episode, so Next is hidden and disabled and Home and
		// Retry are moved into the freed space.
		if (UserPrefs.currentLevel == 17)
		{
			GameObject.Find("btn_Next").GetComponent<Image>().enabled = false;
			GameObject.Find("btn_Next").GetComponent<Button>().interactable = false;
			GameObject.Find("btn_Home").GetComponent<RectTransform>().anchoredPosition = new Vector2(-88f, -193f);
			GameObject.Find("btn_Retry").GetComponent<RectTransform>().anchoredPosition = new Vector2(59f, -193f);
		}
	}

	public void onHomeBtnClick()
	{
		setInteractable();
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale = 1f;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
	}

	public void onRetryBtnClick()
	{
		setInteractable();
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets();
		// Refreshes level type and mission count for the unchanged current level before the scene
		// reloads after a one-second delay.
		setMissionType();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1f));
	}

	public void onNextBtnClick()
	{
		setInteractable();
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale = 1f;
		NextLevel();
	}

	public void onCloseBtnClick()
	{
		setInteractable();
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets();
		// Removes only the panel; no level, scene or game state is changed.
		UnityEngine.Object.Destroy(GameObject.FindWithTag("LevelComplete"));
	}

	/// <summary>
	/// Despite the name, it turns all three buttons off so a second tap cannot start another
	/// transition while the ad or scene load runs.
	/// </summary>
	private void setInteractable()
	{
		GameObject.Find("btn_Next").GetComponent<Button>().interactable = false;
		GameObject.Find("btn_Home").GetComponent<Button>().interactable = false;
		GameObject.Find("btn_Retry").GetComponent<Button>().interactable = false;
	}

	private void NextLevel()
	{
		// Past index 17 the next step is a new episode. If one exists, it is unlocked, the level
		// resets to 0, progress is saved and gameplay loads; otherwise play returns to the menu.
		// For example, episode 2 of 3 at level 17 moves to episode 3, level 0.
		if (UserPrefs.currentLevel + 1 >= 18)
		{
			if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
			{
				// currentEpisode is one-based, so using it unchanged as an index reaches the
				// following episode's slot.
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode] = true;
				UserPrefs.currentEpisode++;
				UserPrefs.currentLevel = 0;
				UserPrefs.Save();
				setMissionType();
				Resources.UnloadUnusedAssets();
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
				StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0f));
				return;
			}
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
			Application.LoadLevel("MenuScene");
		}
		else
		{
			// The cap keeps the index within 0–17 so the totalFoodPerLevel lookup in
			// setMissionType stays in the table's level range.
			if (UserPrefs.currentLevel < 17)
			{
				UserPrefs.currentLevel++;
			}
			setMissionType();
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0f));
		}
	}

	/// <summary>
	/// Steps the level forward, capped at 17, then opens vehicle selection in the menu scene if
	/// MenuManager reports that menu; otherwise it loads gameplay directly.
	/// </summary>
	private void LevelOfNextEp()
	{
		if (UserPrefs.currentLevel < 17)
		{
			UserPrefs.currentLevel++;
		}
		if (SingeltonBase<MenuManager>.Instance.isVehicleMenuPresent)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
			Application.LoadLevel("MenuScene");
		}
		else
		{
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0f));
		}
	}

	/// <summary>
	/// Acts only when currentLevel is 18 or more and a further episode exists. It marks that
	/// episode unlocked, sets the finished episode's unlock count to 6 and the new one's to 1, then
	/// saves.
	/// </summary>
	private void UnlockNextEpisode()
	{
		if (UserPrefs.currentLevel >= 18)
		{
			Debug.Log("Next Episode Unlocked");
			if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
			{
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode] = true;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] = 6;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode] = 1;
				UserPrefs.Save();
			}
		}
	}

	/// <summary>
	/// Maps the zero-based level index to a level type: 0–4, 6, 10, 12, 14 and 16 are human, 7, 11,
	/// 13 and 17 are animal, and 5, 8 and 15 are dolphin. In 0–17 only index 9 matches none and
	/// falls through to BOAT_DESTRUCTION.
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
		// The target count is read by zero-based episode and level, so episode 1, level 9 reads
		// totalFoodPerLevel[0, 9].
		Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel];
	}
}
