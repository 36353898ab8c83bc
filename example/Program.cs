// The start: loads the gameplay scene of level 0 as the engine would, holds the joystick forward and
// runs frames until the level is complete, printing what changes. Exits 0 on LEVELCOMPLETE.
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Seconds of game time the run may take; each pass of the loop adds Engine.FrameTime, so the
	/// loop ends after about TimeLimit / Engine.FrameTime frames and the method returns 1.
	/// </summary>
	const float TimeLimit = 60f;

	public static int Main()
	{
		// StartLevel has to run before the spawn loop below, because it sets
		// Variables.currentMissionCount from the level table, and that count decides how many
		// humans are made.
		GameManager gameManager = Scene.StartLevel(0, Constants.LevelType.HUMAN_KILLING);
		GameObject orca = Scene.Gameplay(new Vector3(0, 100, 0));
		List<HumanController> humans = new List<HumanController>();
		for (int i = 0; i < Variables.currentMissionCount; i++)
		{
			// Humans are named Male1, Male2 and so on, and are placed 40 units apart on z,
			// beginning 30 ahead of the orca; for example, the second is at z = 70.
			humans.Add(Scene.Npc<HumanController>("Male" + (i + 1), "Human", new Vector3(0, 100, 30 + 40 * i)));
		}
		// The stick is held fully forward for the whole run.
		GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>().position = new Vector2(0, 1);
		Transform camera = Camera.main.transform;
		Transform mouth = orca.GetComponent<PlayerController>().playerMouth;
		GameManager.GameState state = gameManager.GetCurrentGameState();
		int missionCount = Variables.currentMissionCount;
		// HashSet.Add returns false for a message it already holds, so each human's flee line and
		// eaten line prints only once.
		HashSet<string> told = new HashSet<string>();
		Debug.Log("Level 1: " + missionCount + " humans to eat; " + UserPrefs.totalCoins + " coins saved; state " + state);
		for (int frame = 0; frame * Engine.FrameTime < TimeLimit; frame++)
		{
			Engine.Frame();
			foreach (HumanController human in humans)
			{
				// The bare human test skips a human whose object no longer exists before its
				// components are read.
				if (human && human.GetComponent<Animator>().GetFloat("Speed") > 0 && told.Add(human.name + " flees"))
				{
					Debug.Log(human.name + " flees at " + human.transform.position);
				}
				// A human counts as eaten once it has been parented to the orca's mouth transform.
				if (human && human.transform.parent == mouth && told.Add(human.name + " eaten"))
				{
					Debug.Log(human.name + " is eaten");
				}
			}
			if (Variables.currentMissionCount != missionCount)
			{
				missionCount = Variables.currentMissionCount;
				Debug.Log("Mission count: " + missionCount);
			}
			if (gameManager.GetCurrentGameState() != state)
			{
				state = gameManager.GetCurrentGameState();
				Debug.Log("State: " + state);
			}
			// This fires on frame 0 and then on every 50th frame.
			if (frame % 50 == 0)
			{
				Debug.Log(string.Format("t={0:F1}s orca at {1}", Time.time, orca.transform.position));
			}
			if (state == GameManager.GameState.CAMERAROTATION && frame % 25 == 0)
			{
				Debug.Log(string.Format("Camera orbits at {0}, heading {1:F0}", camera.position, camera.eulerAngles.y));
			}
			// The state was refreshed just above, so completion is seen in the same frame it
			// happens.
			if (state == GameManager.GameState.LEVELCOMPLETE)
			{
				Debug.Log("Level complete");
				return 0;
			}
		}
		Debug.Log("The level did not complete within " + TimeLimit + " s");
		return 1;
	}
}
