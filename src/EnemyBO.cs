using UnityEngine;

/// <summary>
/// Creating Enemy Tasks so that it can be useful everywhere 
/// </summary>

public class EnemyBO
{
	/// <summary>
	/// Enemies enumuration for selecting enemies without harcoding in level designing
	/// </summary>
	public enum Enemies
	{
		Null,
		Shark,
		KillerWhale,
		JellyFish
	};

	/// <summary>
	/// pre-saved value of all parameters including position, rotation and name
	/// </summary>
	public Enemies enemyName;
	public Vector3 enemyPosition;
	public Quaternion enemyRotation;

	/// <summary>
	/// Null marks an entry with no enemy chosen; position and rotation start at the origin with no
	/// turn.
	/// </summary>
	public EnemyBO()
	{
		enemyName = Enemies.Null;
		enemyPosition = Vector3.zero;
		enemyRotation = Quaternion.identity;


	}

	public EnemyBO (Enemies name)
	{
		enemyName = name;
		enemyPosition = Vector3.zero;
		enemyRotation = Quaternion.identity;

	}
}
