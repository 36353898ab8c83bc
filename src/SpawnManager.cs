using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
	// Dead enemies, with the pose they spawned at.
	public List<EnemyBO> deadEnemies = new List<EnemyBO>();

	public void saveEnemyTransform(EnemyBO enemy)
	{
		deadEnemies.Add(enemy);
	}
}
