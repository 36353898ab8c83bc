/*
 * Holds integer health and a death flag for the player. Player creates it with 30 and sets the
 * flag from the HUD through setDeathStatus.
 */
using System;
using UnityEngine;

public class PlayerHealth
{
	private int currentHealth;
	private int totalhealth;
	private bool isDead;
	
	protected EventHandler eventHandler;
	
	public PlayerHealth (int totalhealth)
	{
		this.totalhealth=totalhealth;
		currentHealth=totalhealth;
		
		isDead=false;

	}
	public int getTotalHealth(){
		return totalhealth;
	}
	public int getCurrentHealth(){
		return currentHealth;
	}
	public void setCurrentHealth(int health){
		currentHealth=health;
	}
	
	public void reduceHealth(int healthDecrement){
		Debug.LogError("ReduceHealth : " + currentHealth);
		// Health can go below zero: 3 - 5 gives -2 and marks death. Once health is at or below
		// zero, further calls change nothing.
		if (currentHealth > 0) {
						currentHealth -= healthDecrement;
						
						isDead = checkDeathStatus ();
				}
	}
	public void regenerateHealth(){
		Debug.LogError("RegenerateHealth : " + currentHealth);
		// Caps at 30, the same total Player passes in.
		if (currentHealth < 30) {
			currentHealth++;	
		}
	}
	
	public bool getDeathStatus(){
		return isDead;
	}
	
	public void setDeathStatus(bool deathStatus){
		isDead=deathStatus;
	}
	
	private bool checkDeathStatus(){
		if (currentHealth <= 0) {
			return true;
				}
		return false;
	}
	


}
