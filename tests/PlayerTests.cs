/*
 * Tests the orca's own controls and health. Joystick and button input move, dive, surface and jump
 * it, and the tests check the resulting positions, pitches, animator flags and surface splash.
 * Bites and grabs wear down a boss shark, eat prey and restore health. Incoming hits drain the
 * health bar until the orca dies, which leads to the level-fail screen about two seconds later.
 * Each test builds a fresh level through Level and measures over fixed runs of time.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	/// <summary>
	/// Full forward for 1 s moves 17.5 units. Full back for 1 s returns half of that, to 8.75. Full
	/// right turns to yaw 75. After release the orca glides 5.25 units in the next second while
	/// idling and is stationary by 4.5 s.
	/// </summary>
	[Fact]
	public void JoystickSwimsTurnsGlidesAndSplashesAtTheSurface()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING);
		EasyMobileJoystick joystick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
		Animator animator = orca.GetComponent<Animator>();
		joystick.position = new Vector2(0, 1);
		Run(1);
		Assert.Equal(17.5f, orca.transform.position.z, 0.01f);
		Assert.True(animator.GetBool("IsLocomotion"));
		joystick.position = new Vector2(0, -1);
		Run(1);
		Assert.Equal(8.75f, orca.transform.position.z, 0.01f);
		joystick.position = new Vector2(1, 0);
		Run(1);
		Assert.Equal(75f, orca.transform.eulerAngles.y, 0.01f);
		joystick.position = new Vector2(0, 0);
		Vector3 released = orca.transform.position;
		Run(1);
		Assert.True(animator.GetBool("IsIdle"));
		Assert.Equal(5.25f, Vector3.Distance(released, orca.transform.position), 0.01f);
		Run(3.5f);
		Vector3 stopped = orca.transform.position;
		Run(1);
		Assert.Equal(stopped, orca.transform.position);

		// 110.03 is the height the orca holds at the surface, as the later assertion checks.
		// Swimming there plays the surface splash at emission rate 40 and switches to surface
		// locomotion.
		orca.transform.position = new Vector3(0, 110.03f, 0);
		joystick.position = new Vector2(0, 1);
		Run(0.5f);
		ParticleSystem splash = orca.transform.Find("SurfaceWaterEffect").GetComponent<ParticleSystem>();
		Assert.True(splash.isPlaying);
		Assert.Equal(40f, splash.emissionRate);
		Assert.True(animator.GetBool("IsSurfaceLocomotion"));
		Assert.Equal(110.03f, orca.transform.position.y, 0.001f);
	}

	[Fact]
	public void ButtonsDiveAndRiseToTheSurfaceWhereTheOrcaJumps()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING);
		RotatePlayerUpDown vertical = orca.GetComponent<RotatePlayerUpDown>();
		// Diving for 1 s pitches the orca to about 30° and takes it below y 90, with vertical
		// navigation on and the jump button disabled. idleAnim(0) then rotatePlayerUp brings it
		// back to 110.03 within 5 s, where jumping is enabled again.
		vertical.rotatePlayerDown();
		Run(1);
		Assert.True(orca.transform.position.y < 90);
		Assert.Equal(30f, orca.transform.eulerAngles.x, 1f);
		Assert.True(Variables.isVerticalNavigation);
		Assert.False(Hud.jumpButton.interactable);
		vertical.idleAnim(0);
		vertical.rotatePlayerUp();
		Run(5);
		Assert.Equal(110.03f, orca.transform.position.y, 0.001f);
		Assert.True(Hud.jumpButton.interactable);

		vertical.idleAnim(0);
		// With JumpUp held for 0.5 s the orca rises above 114.9. Releasing it brings the orca back
		// within 0.5 of the surface in another 0.5 s.
		vertical.Jump = true;
		vertical.JumpUp = true;
		Run(0.5f);
		Assert.True(orca.transform.position.y > 114.9f);
		vertical.JumpUp = false;
		Run(0.5f);
		Assert.Equal(110.03f, orca.transform.position.y, 0.5f);
	}

	/// <summary>
	/// Each bite takes 5% (0.95 after the first), so 20 bites kill the shark. The skin texture
	/// stays unset until bite 7, then switches to textures[0], to [1] at bite 14 and to [2] at bite
	/// 20. The kill hides the enemy health bar, finishes the mission and starts CAMERAROTATION.
	/// </summary>
	[Fact]
	public void BitesHurtABossSharkUntilItDiesAndTheMissionCompletes()
	{
		GameObject orca = Level(7, Constants.LevelType.ANIMAL_KILLING);
		SharkController shark = Npc<SharkController>("BossShark", "Enemy", 5);
		GameObject skin = Scene.Make("Skin", "Untagged", Vector3.zero, shark.transform, typeof(MeshRenderer), typeof(TextureChanger));
		Texture[] textures = { new Texture(), new Texture(), new Texture() };
		skin.GetComponent<TextureChanger>().textures = textures;
		skin.SetActive(true);
		Engine.Frame();
		Animator sharkAnimator = shark.GetComponent<Animator>();
		Material material = skin.GetComponent<MeshRenderer>().material;
		for (int bite = 1; bite <= 20; bite++)
		{
			orca.GetComponent<PlayerController>().BiteAttack();
			Run(0.25f);
			if (bite == 1)
			{
				Assert.True(Hud.enemyHealthBar.enabled);
				Assert.Equal(0.95f, Hud.enemyHealthBar.fillAmount, 0.001f);
			}
			Assert.Same(bite >= 20 ? textures[2] : bite >= 14 ? textures[1] : bite >= 7 ? textures[0] : null, material.mainTexture);
		}
		Assert.True(sharkAnimator.GetBool("IsDead"));
		Assert.False(Variables.isEnemyHealthBarShowing);
		Assert.Equal(0, Variables.currentMissionCount);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Run(10);
		Assert.True(shark == null);
	}

	[Fact]
	public void GrabEatsArmyMenFishAndDolphinsAndEatingRefillsHealth()
	{
		GameObject orca = Level(5, Constants.LevelType.DOLPHIN_EATING);
		ShooterController armyMan = Npc<ShooterController>("ArmyMan", "ArmyMan", 4);
		TropicalController fish = Npc<TropicalController>("Fish", "EatableAnimal", 5);
		Engine.Frame();
		// Health is halved first so the grab's refill to a full bar is visible.
		Hud.reduceHealth(0.5f);
		orca.GetComponent<PlayerController>().GrabAttack();
		Assert.Equal(1f, Hud.playerHealthBar.fillAmount);
		Assert.True(Hud.playerHealthBar.enabled);
		Assert.Same(orca.GetComponent<PlayerController>().playerMouth, armyMan.transform.parent);
		Run(0.5f);
		Assert.True(fish == null);

		Run(1.5f);
		DolphinController dolphin = Npc<DolphinController>("Dolphin", "EatableDolphin", 5);
		Engine.Frame();
		orca.GetComponent<PlayerController>().GrabAttack();
		Assert.Same(orca.GetComponent<PlayerController>().playerMouth, dolphin.transform.parent);
		// Eating the dolphin takes one off the food total read from totalFoodPerLevel[0, 5].
		Assert.Equal(Constants.totalFoodPerLevel[0, 5] - 1, Variables.currentMissionCount);
		Run(3);
		Assert.True(dolphin == null);
	}

	/// <summary>
	/// On level 2 each shark attack costs 0.22, so the fifth (1.1 total) kills. Death sets IsDeath,
	/// and the state holds GAMEPLAY until between 1.9 and 2.1 s later. It then becomes LEVELFAIL,
	/// with the fail screen shown, time frozen, the radar removed and the HUD faded out.
	/// </summary>
	[Fact]
	public void HitsEmptyTheHealthBarAndDeathFailsTheLevelTwoSecondsLater()
	{
		GameObject orca = Level(2, Constants.LevelType.HUMAN_KILLING);
		SharkController shark = Npc<SharkController>("Shark", "Enemy", 30);
		Engine.Frame();
		shark.deliverAttack();
		Assert.Equal(0.78f, Hud.playerHealthBar.fillAmount, 0.001f);
		Assert.True(Hud.playerHealthBar.enabled);
		for (int hit = 2; hit <= 5; hit++)
		{
			Assert.False(Variables.isDead);
			shark.deliverAttack();
		}
		Assert.True(Variables.isDead);
		Assert.True(orca.GetComponent<Animator>().GetBool("IsDeath"));
		Run(1.9f);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Run(0.2f);
		Assert.Equal(GameManager.GameState.LEVELFAIL, State);
		Assert.True(Exists("LevelFail(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Variables.levelFail);
		Assert.Null(GameObject.FindWithTag("Radar"));
		Assert.Equal(0f, GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha);
	}

	/// <summary>
	/// On level 0 each hit of 1 costs 0.14, so seven hits leave 0.02 and the eighth kills. After
	/// death a bite no longer starts its animation.
	/// </summary>
	[Fact]
	public void OtherLevelsTakeSevenHitsAndTheDeadTakeNoMore()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING);
		Player player = orca.GetComponent<PlayerController>();
		for (int hit = 1; hit <= 7; hit++)
		{
			player.GetHit(1);
		}
		Assert.False(Variables.isDead);
		Assert.Equal(0.02f, Hud.playerHealthBar.fillAmount, 0.001f);
		player.GetHit(1);
		Assert.True(Variables.isDead);
		orca.GetComponent<PlayerController>().BiteAttack();
		Assert.False(orca.GetComponent<Animator>().GetBool("IsBiteAttack"));
	}

	/// <summary>
	/// The second hit, 2 s after the first, restarts the countdown. The bar is still shown 2 s
	/// after it and hidden by 3.1 s.
	/// </summary>
	[Fact]
	public void TheHealthBarHidesThreeSecondsAfterTheLastHit()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING);
		orca.GetComponent<PlayerController>().GetHit(1);
		Run(2);
		orca.GetComponent<PlayerController>().GetHit(1);
		Run(2);
		Assert.True(Hud.playerHealthBar.enabled);
		Run(1.1f);
		Assert.False(Hud.playerHealthBar.enabled);
	}
}
