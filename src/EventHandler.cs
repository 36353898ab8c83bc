/*
 * Drives the HUD's bars, kill count, attack and jump buttons and level description panel, and the
 * game's scripts call its public methods. Start hides both bars, finds the Player-tagged object
 * and begins fading the description out. The player's bar is shown on a hit, and Update hides it
 * once 3 seconds pass after the last showPlayerHealthBar or setPlayerHitTimeStamp call. The enemy
 * bar's visibility is copied into Variables.isEnemyHealthBarShowing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD: the player's and the enemy's health bars, the kill count, the attack and jump buttons
/// and the level's description panel.
/// </summary>
public class EventHandler : MonoBehaviour
{
	private const float healthBarShowTime = 3.0f;
	private const float levelDescriptionTime = 4.0f;

	public Image playerHealthBar;
	public Image enemyHealthBar;
	public Text killCountText;
	public Image attackButton;
	public Sprite biteSprite;
	public Sprite grabSprite;
	public Button jumpButton;
	public CanvasGroup levelDescriptionPanel;

	private RotatePlayerUpDown player;
	private int playerCurrentHealth;
	private int playerTotalHealth;
	private float playerHitTimeStamp;

	void Start()
	{
		// An object tagged Player with a RotatePlayerUpDown has to exist when Start runs;
		// setJumpButtonStatus reads it later.
		player = GameObject.FindWithTag("Player").GetComponent<RotatePlayerUpDown>();
		playerHealthBar.enabled = false;
		hideEnemyHealthBar();
		StartCoroutine(fadeLevelDescription());
	}

	/// <summary>
	/// The player's bar hides a few seconds after it was last shown or hit.
	/// </summary>
	void Update()
	{
		if (playerHealthBar.enabled && Time.time > playerHitTimeStamp + healthBarShowTime)
		{
			playerHealthBar.enabled = false;
		}
	}

	IEnumerator fadeLevelDescription()
	{
		levelDescriptionPanel.alpha = 1;
		yield return new WaitForSeconds(levelDescriptionTime);
		while (levelDescriptionPanel.alpha > 0)
		{
			// Alpha falls by the frame time each frame, so a fully shown panel fades in about one
			// second, for example 50 frames of 0.02 s. Clamp01 stops alpha at exactly 0, which
			// ends the loop.
			levelDescriptionPanel.alpha = Mathf.Clamp01(levelDescriptionPanel.alpha - Time.deltaTime);
			yield return null;
		}
	}

	public void reduceHealth(float amount)
	{
		// This lowers the fill directly and leaves playerCurrentHealth alone, so a later
		// updateHealthBar replaces the reduction with current / total. isPlayerDead tests this
		// fill.
		playerHealthBar.fillAmount -= amount;
	}

	public bool isPlayerDead()
	{
		return playerHealthBar.fillAmount <= 0;
	}

	public void setPlayerHealth(int current, int total)
	{
		playerCurrentHealth = current;
		playerTotalHealth = total;
		updateHealthBar();
	}

	public void updateHealthBar()
	{
		// The guard stops a zero total from dividing and leaves the bar as it was. For example, 30
		// of 120 gives a fill of 0.25.
		if (playerTotalHealth > 0)
		{
			playerHealthBar.fillAmount = (float)playerCurrentHealth / playerTotalHealth;
		}
	}

	public void showPlayerHealthBar()
	{
		playerHealthBar.enabled = true;
		setPlayerHitTimeStamp();
	}

	public void setPlayerHitTimeStamp()
	{
		playerHitTimeStamp = Time.time;
	}

	public void showEnemyHealthBar()
	{
		enemyHealthBar.enabled = true;
		Variables.isEnemyHealthBarShowing = true;
	}

	public void hideEnemyHealthBar()
	{
		enemyHealthBar.enabled = false;
		Variables.isEnemyHealthBarShowing = false;
	}

	public void setEnemyHealth(int current, int total)
	{
		enemyHealthBar.fillAmount = (float)current / total;
	}

	public void SetKillCount()
	{
		killCountText.text = Variables.killCount.ToString();
	}

	/// <summary>
	/// Grab inside a human or eatable-fish area, bite elsewhere.
	/// </summary>
	public void SetBtnImage()
	{
		attackButton.sprite = (Variables.isHumanArea || Variables.isEatableFishArea) ? grabSprite : biteSprite;
	}

	public void setJumpButtonStatus()
	{
		jumpButton.interactable = player.isOnSurface;
	}

	public void StopFading()
	{
		// This also halts the description fade, which leaves the panel at whatever alpha it had
		// reached.
		StopAllCoroutines();
	}

	public void InstantHidePanel(CanvasGroup panel)
	{
		panel.alpha = 0;
	}

	public void StopEverything()
	{
		StopFading();
		enabled = false;
	}
}
