/*
 * Finds the mission target nearest the Player-tagged object. search runs once at Start and again
 * whenever StartSearch schedules it after a delay. It leaves target null when no object carries
 * the tag.
 */
using UnityEngine;

/// <summary>
/// Keeps the nearest of the current mission's targets.
/// </summary>
public class Radar : MonoBehaviour
{
	// Target tags by Constants.LevelType.
	private static readonly string[] missionTargetTags = { "Human", "Enemy", "EatableDolphin", "boat" };

	public Transform target;

	void Start()
	{
		search();
	}

	public void StartSearch(float delay)
	{
		Invoke("search", delay);
	}

	void search()
	{
		Vector3 playerPosition = GameObject.FindWithTag("Player").transform.position;
		float nearest = float.MaxValue;
		target = null;
		// The tag is chosen by using the level type's numeric value as an index; for example,
		// DOLPHIN_EATING (2) picks EatableDolphin.
		foreach (GameObject candidate in GameObject.FindGameObjectsWithTag(missionTargetTags[(int)Constants.currentLevelType]))
		{
			float distance = Vector3.Distance(playerPosition, candidate.transform.position);
			if (distance < nearest)
			{
				nearest = distance;
				target = candidate.transform;
			}
		}
	}
}
