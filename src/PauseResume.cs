/*
 * Freezes game time with a time scale of 0, and restores it with 1.
 */
using UnityEngine;

public class PauseResume : MonoBehaviour
{
	public void pauseGame()
	{
		Time.timeScale = 0;
	}

	public void resumeGame()
	{
		Time.timeScale = 1;
	}
}
