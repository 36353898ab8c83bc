/// <summary>
/// Gameplay flags and counters shared by the scripts.
/// </summary>
public class Variables
{
	public static bool isDead;
	public static bool isVerticalNavigation;
	public static int killCount;
	public static bool levelFail;
	public static bool challengeState;
	public static int currentPackageCoins;
	public static int currentPackageGems;
	public static bool isHumanArea;
	public static bool isEatableFishArea;
	public static int currentTutorial;
	public static int currentMissionCount;
	public static bool isEnemyHealthBarShowing;
	// Wins counted toward the rate prompt and the player's rating answer last across levels.
	public static int rateCount;
	public static bool neverRateUs;
	public static bool isPaused;
	public static bool hintActive;
	public static int areaID;
	public static int selectedChallengeID;
	public static bool isChallengeOn;
	public static bool allowTutorial;
	public static bool isBtnRestoreSource;

	/// <summary>
	/// Puts the level's flags and counters back to their start-of-level values.
	/// </summary>
	public static void Reset()
	{
		isDead = false;
		isVerticalNavigation = false;
		killCount = 0;
		levelFail = false;
		challengeState = false;
		currentPackageCoins = 0;
		currentPackageGems = 0;
		isHumanArea = false;
		isEatableFishArea = false;
		currentTutorial = 0;
		currentMissionCount = 0;
		isEnemyHealthBarShowing = false;
		isPaused = false;
		hintActive = false;
		areaID = 0;
		selectedChallengeID = 0;
		isChallengeOn = false;
		allowTutorial = false;
		isBtnRestoreSource = false;
	}
}
