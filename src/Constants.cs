public class Constants
{
	public enum LevelType
	{
		HUMAN_KILLING,
		ANIMAL_KILLING,
		DOLPHIN_EATING,
		BOAT_DESTRUCTION
	}

	public enum levelType
	{
		EGGLEVEL
	}

	public enum LEVEL
	{
		ZERO,
		ONE,
		TWO
	}

	public enum HUMAN
	{
		MALE,
		FEMALE
	}

	public static LevelType currentLevelType;

	/// <summary>
	/// Mission count of each level, by [episode - 1, level].
	/// </summary>
	public static readonly int[,] totalFoodPerLevel = new int[,] { { 3, 4, 4, 5, 5, 3, 5, 1, 4, 2, 5, 2, 5, 1, 6, 5, 6, 3 } };

	public const int CHALLENGE_REWARD = 50;
	public const int CHALLENGE_GEMS_REWARD = 2;
	public static int AdsCounter;

	/// <summary>
	/// Names of the objects the hint arrow points at, by [areaID][challengeID].
	/// </summary>
	public static readonly string[][] ARROW_TARGETS = new string[][]
	{
		new string[] { "Male", "Female", "diver", "Woman", "boat" },
		new string[] { "Female", "Male", "Woman", "diver", "TropicalFishGroup" },
		new string[] { "diver", "Woman", "Male", "Female", "boat" },
		new string[] { "Woman", "diver", "Female", "Male", "TropicalFishGroup" },
		new string[] { "Shark", "KillerWhale", "JellyFish", "Boss", "boat" },
		new string[] { "KillerWhale", "Shark", "Boss", "JellyFish", "Woman" },
		// No area hands out IDs 6 to 8.
		null,
		null,
		null,
		new string[] { "Boss", "KillerWhale", "Shark", "JellyFish", "boat" }
	};
}
