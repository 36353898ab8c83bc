using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, first-run progress and start-of-level state.
/// </summary>
public abstract class GameTest
{
	protected static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".txt");

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.path = prefsFile;
		PlayerPrefs.DeleteAll();
		UserPrefs.Load();
		Variables.Reset();
		Variables.rateCount = 0;
		Constants.currentLevelType = Constants.LevelType.HUMAN_KILLING;
	}

	protected static void Run(float seconds)
	{
		Engine.Run(seconds);
	}

	/// <summary>
	/// The gameplay scene of a level with the orca at the given place, after its first frame unless
	/// asked not to start.
	/// </summary>
	protected static GameObject Level(int level, Constants.LevelType type, float z = 0, bool start = true)
	{
		Scene.StartLevel(level, type);
		GameObject orca = Scene.Gameplay(new Vector3(0, 100, z));
		if (start)
		{
			Engine.Frame();
		}
		return orca;
	}

	protected static GAManager Analytics
	{
		get { return SingeltonBase<GAManager>.Instance; }
	}

	protected static string LoadedLevel
	{
		get { return Application.loadedLevels.Count > 0 ? Application.loadedLevels[Application.loadedLevels.Count - 1] : null; }
	}

	/// <summary>
	/// Gives a popup's prefab the tag its listeners look it up by.
	/// </summary>
	protected static void TagPrefab(string path, string tag)
	{
		((GameObject)Resources.Load(path)).tag = tag;
	}

	protected static EventHandler Hud
	{
		get { return GameObject.FindWithTag("Hud").GetComponent<EventHandler>(); }
	}

	protected static GameManager.GameState State
	{
		get { return GameManager.Instance.GetCurrentGameState(); }
	}

	protected static T Npc<T>(string name, string tag, float z) where T : Component
	{
		return Scene.Npc<T>(name, tag, new Vector3(0, 100, z));
	}

	protected static T Add<T>(string name, string tag = "Untagged") where T : Component
	{
		return Scene.Spawn(name, tag, Vector3.zero, null, typeof(T)).GetComponent<T>();
	}

	/// <summary>
	/// A popup's button carrying the popup's listener, as the popups' prefabs have them.
	/// </summary>
	protected static T PopupButton<T>(string name, Transform popup = null) where T : Component
	{
		return Scene.Spawn(name, "Untagged", Vector3.zero, popup, typeof(RectTransform), typeof(Image), typeof(Button), typeof(T)).GetComponent<T>();
	}

	protected static bool Exists(string name)
	{
		return GameObject.Find(name) != null;
	}
}
