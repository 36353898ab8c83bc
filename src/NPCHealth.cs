/*
 * Tracks current against total health and flags death once health reaches zero or below.
 */
using UnityEngine;

public class NPCHealth
{
	int totalHealth;
	int currentHealth;
	
	bool isDead;
	
	public NPCHealth (int totalHealth)
	{
		this.totalHealth = totalHealth;
	
    	currentHealth = totalHealth;
    	isDead = false;
	}
	
	public int getTotalHealth ()
	{
		return totalHealth;
	}
	
	public int getCurrentHealth ()
	{
		return currentHealth;
	}
	
	public void setCurrentHealth (int health)
	{
		// Does not update isDead; the flag changes only on the next reduceHealth.
		currentHealth = health;
	}

	public void reduceHealth (int healthDecrement)
	{
		// For example, 10 minus 4 leaves 6 and alive; minus 6 more gives 0 and dead.
		currentHealth -= healthDecrement;
		isDead = checkDeathStatus();
	}
	
	public bool getDeathStatus ()
	{
		return isDead;
	}
	
	bool checkDeathStatus()
	{
		if (currentHealth <= 0)
		{
			return true;
		}	
		return false;
	}
	
}
