/*
 * Runs the level-failed panel. Start logs the failure with the one-based level number, plays a
 * sound and, on the last level, hides Skip and repositions Home and Retry. Every button disables
 * the three buttons, requests the level-end ad and resets Time.timeScale to 1 before acting. Retry
 * destroys the joystick, HUD and panel and reloads the same level after a delay. Skip moves on for
 * free when the next level is already unlocked; otherwise it hands off to a level-skip or
 * out-of-coins state, depending on the coin balance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelFailListener : MonoBehaviour
{
	private void Start()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelFailed" + (UserPrefs.currentLevel + 1));
		SingeltonBase<SoundManager>.Instance.playOtherSound(0);
		// Index 17 is the last level of an episode, so there is nothing to skip to and the button
		// is hidden and disabled.
		if (UserPrefs.currentLevel == 17)
		{
			GameObject.Find("btn_Skip").GetComponent<Image>().enabled = false;
			GameObject.Find("btn_Skip").GetComponent<Button>().interactable = false;
			GameObject.Find("btn_Home").GetComponent<RectTransform>().anchoredPosition = new Vector2(-104f, -157f);
			GameObject.Find("btn_Retry").GetComponent<RectTransform>().anchoredPosition = new Vector2(56f, -157f);
		}
	}

	public void onHomeBtnClick()
	{
		setInteractable();
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
		UnityEngine.Object.Destroy(GameObject.FindWithTag("LevelFail"));
	}

	public void onRetryBtnClick()
	{
		setInteractable();
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale = 1f;
		UnityEngine.Object.Destroy(GameObject.FindWithTag("Joystick"));
		UnityEngine.Object.Destroy(GameObject.FindWithTag("Hud"));
		Resources.UnloadUnusedAssets();
		// Recomputed for the unchanged level so the retried level gets its type and mission count.
		setMissionType();
		UnityEngine.Object.Destroy(GameObject.FindWithTag("LevelFail"));
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1f));
	}

	public void onSkipBtnClick()
	{
		setInteractable();
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale = 1f;
		ShowSkipMenu();
	}

	public void onCloseBtnClick()
	{
		setInteractable();
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets();
		UnityEngine.Object.Destroy(GameObject.FindWithTag("LevelFail"));
	}

	private void setInteractable()
	{
		GameObject.Find("btn_Skip").GetComponent<Button>().interactable = false;
		GameObject.Find("btn_Home").GetComponent<Button>().interactable = false;
		GameObject.Find("btn_Retry").GetComponent<Button>().interactable = false;
	}

	private void ShowSkipMenu()
	{
		// Levels are zero-based, so this branch needs currentLevel 18 or more; at 17 Start has
		// already disabled Skip.
		if (UserPrefs.currentLevel + 1 > 18)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
			Application.LoadLevel("MenuScene");
		}
		else if (UserPrefs.currentLevel + 1 < UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
		{
			NextLevel();
		}
		else if (UserPrefs.totalCoins >= 50)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSKIP);
		}
		else
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.OUTOFCOINS);
		}
	}

	private void NextLevel()
	{
		// There is no cap here; the only bound is ShowSkipMenu's check that the next index is
		// below the episode's unlock count.
		UserPrefs.currentLevel++;
		setMissionType();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0f));
	}

	/// <summary>
	/// Advances the level, then opens vehicle selection if MenuManager reports that menu; otherwise
	/// it loads gameplay directly.
	/// </summary>
	private void LevelOfNextEp()
	{
		UserPrefs.currentLevel++;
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
	/// Acts only at currentLevel 18 or more when a further episode exists. It unlocks that episode,
	/// sets the finished episode's count to 6 and the next one's to 1, then saves.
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
	/// Maps levels 0–4, 6, 10, 12, 14 and 16 to human, 7, 11, 13 and 17 to animal, and 5, 8 and 15
	/// to dolphin; index 9 is the only one in 0–17 that becomes BOAT_DESTRUCTION.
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
		// Reads the target count by zero-based episode and level, so episode 2, level 0 reads
		// totalFoodPerLevel[1, 0].
		Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel];
	}
}
