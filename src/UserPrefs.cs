/*
 * Holds saved progress in static fields and moves it to and from PlayerPrefs. Load reads the saved
 * fields with first-run defaults, and Save writes the same keys back and flushes them. Booleans
 * are stored as the ints 1 and 0 through GetBool and SetBool. Array entries use the array name
 * plus the index as the key, for example unlockLevelsArrays0. Load must run before the fields are
 * read, or they keep their C# defaults.
 */
using UnityEngine;

/// <summary>
/// Saved progress, read from and written to PlayerPrefs. Episodes are 1-based: unlockLevelsArrays
/// holds the count of unlocked levels of each episode.
/// </summary>
public class UserPrefs
{
	public static bool isMusic;
	public static bool isSound;
	public static bool isRatesUS;
	public static int totalCoins;
	public static int coinsCollected;
	public static int totalGems;
	public static int gemsCollected;
	public static bool isIgnoreAds;
	public static bool isCoinsPurchsed;
	/// <summary>
	/// The length of this array fixes how many playerUnlockArray keys Load and Save handle.
	/// </summary>
	public static bool[] playerUnlockArray = new bool[1];
	public static int currentLevel;
	public static int currentEpisode;
	public static int[] unlockLevelsArrays = new int[1];
	public static bool[] episodeUnlockArray = new bool[1];
	public static bool isFirstTimeBiteMove;
	public static bool isFirstTimeGrabMove;
	public static bool isFirstTimeJoystickMove;
	public static bool isTutorialFinished;
	// A build setting, not saved progress.
	public static bool isAmazonBuild = false;

	/// <summary>
	/// A first run gets sound and music on, level 0 of episode 1 unlocked and current, and the
	/// first-time flags set.
	/// </summary>
	public static void Load()
	{
		isMusic = GetBool("isMusic", true);
		isSound = GetBool("isSound", true);
		isRatesUS = GetBool("isRatesUS", false);
		totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
		coinsCollected = PlayerPrefs.GetInt("coinsCollected", 0);
		totalGems = PlayerPrefs.GetInt("totalGems", 0);
		gemsCollected = PlayerPrefs.GetInt("gemsCollected", 0);
		isIgnoreAds = GetBool("isIgnoreAds", false);
		isCoinsPurchsed = GetBool("isCoinsPurchsed", false);
		for (int i = 0; i < playerUnlockArray.Length; i++)
		{
			// Only index 0 defaults to true, so a first run has the first player unlocked.
			playerUnlockArray[i] = GetBool("playerUnlockArray" + i, i == 0);
		}
		currentLevel = PlayerPrefs.GetInt("currentLevel", 0);
		// The default is 1 because episodes are 1-based; Scene.StartLevel uses currentEpisode - 1
		// as the row of totalFoodPerLevel.
		currentEpisode = PlayerPrefs.GetInt("currentEpisode", 1);
		for (int i = 0; i < unlockLevelsArrays.Length; i++)
		{
			// On a first run, episode index 0 gets 1 unlocked level and any later index gets 0.
			unlockLevelsArrays[i] = PlayerPrefs.GetInt("unlockLevelsArrays" + i, i == 0 ? 1 : 0);
			// This uses the same index as unlockLevelsArrays, so episodeUnlockArray must be at
			// least as long; it is in Save too.
			episodeUnlockArray[i] = GetBool("episodeUnlockArray" + i, i == 0);
		}
		isFirstTimeBiteMove = GetBool("isFirstTimeBiteMove", true);
		isFirstTimeGrabMove = GetBool("isFirstTimeGrabMove", true);
		isFirstTimeJoystickMove = GetBool("isFirstTimeJoystickMove", true);
		isTutorialFinished = GetBool("isTutorialFinished", false);
	}

	public static void Save()
	{
		SetBool("isMusic", isMusic);
		SetBool("isSound", isSound);
		SetBool("isRatesUS", isRatesUS);
		PlayerPrefs.SetInt("totalCoins", totalCoins);
		PlayerPrefs.SetInt("coinsCollected", coinsCollected);
		PlayerPrefs.SetInt("totalGems", totalGems);
		PlayerPrefs.SetInt("gemsCollected", gemsCollected);
		SetBool("isIgnoreAds", isIgnoreAds);
		SetBool("isCoinsPurchsed", isCoinsPurchsed);
		for (int i = 0; i < playerUnlockArray.Length; i++)
		{
			SetBool("playerUnlockArray" + i, playerUnlockArray[i]);
		}
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		PlayerPrefs.SetInt("currentEpisode", currentEpisode);
		for (int i = 0; i < unlockLevelsArrays.Length; i++)
		{
			PlayerPrefs.SetInt("unlockLevelsArrays" + i, unlockLevelsArrays[i]);
			SetBool("episodeUnlockArray" + i, episodeUnlockArray[i]);
		}
		SetBool("isFirstTimeBiteMove", isFirstTimeBiteMove);
		SetBool("isFirstTimeGrabMove", isFirstTimeGrabMove);
		SetBool("isFirstTimeJoystickMove", isFirstTimeJoystickMove);
		SetBool("isTutorialFinished", isTutorialFinished);
		// PlayerPrefs.Save writes the values to storage now, rather than waiting for the
		// application to quit.
		PlayerPrefs.Save();
	}

	private static bool GetBool(string key, bool defaultValue)
	{
		// Any stored value other than 1 reads as false; for example, 2 gives false.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	private static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
