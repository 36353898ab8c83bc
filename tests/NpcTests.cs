/*
 * Tests how NPCs react to the orca. The helpers place the orca relative to an NPC, step frames,
 * and measure how far the NPC moved. That distance, taken over one second, is its speed, and the
 * tests compare it with fixed wander and flee speeds. The cases cover humans, sharks, killer
 * whales, jellyfish, boats, fish, friendly animals and quest NPCs: waking, chasing, attacking,
 * calming down, and how kills affect mission counters and game state. The boat tests build their
 * boat by hand with Boat<T>, a rider child included.
 */
using UnityEngine;
using Xunit;

public class NpcTests : GameTest
{
	/// <summary>
	/// Returns the straight-line distance the NPC covers while Run lets the given seconds pass with
	/// the orca left where it is.
	/// </summary>
	static float Moved(Component npc, float seconds)
	{
		Vector3 before = npc.transform.position;
		Run(seconds);
		return Vector3.Distance(before, npc.transform.position);
	}

	/// <summary>
	/// How far the NPC moves while the orca keeps the given distance behind it: 20 is inside the
	/// detection sphere but outside the NPC's trigger, 6 inside both.
	/// </summary>
	static float Trailed(GameObject orca, Component npc, float seconds, float distance = 20)
	{
		Vector3 before = npc.transform.position;
		// The count test is seconds / FrameTime - 0.5, so the loop runs the rounded whole number
		// of frames. With a frame time of 0.02, one second gives i < 49.5, which is 50 frames, and
		// a float error such as 49.9999 neither drops nor adds one. The orca is re-placed before
		// each frame because the NPC moves away from it.
		for (int i = 0; i < seconds / Engine.FrameTime - 0.5f; i++)
		{
			// Keeps the orca straight behind the NPC on z, so its distance stays fixed even as the
			// NPC runs.
			orca.transform.position = npc.transform.position - new Vector3(0, 0, distance);
			Engine.Frame();
		}
		return Vector3.Distance(before, npc.transform.position);
	}

	static void Touch(GameObject orca, Component npc)
	{
		// Six units behind is inside the NPC's trigger (see Trailed), so a single frame registers
		// contact.
		orca.transform.position = npc.transform.position - new Vector3(0, 0, 6);
		Engine.Frame();
	}

	static T Facing<T>(T npc, float yaw) where T : Component
	{
		// Sets only the yaw, leaving the NPC upright and facing the given compass heading.
		npc.transform.eulerAngles = new Vector3(0, yaw, 0);
		return npc;
	}

	/// <summary>
	/// The human stays still and its Animator is off until the orca is within the detection sphere.
	/// It then wanders at 1.5 units/s and, once touched, flees at 5. It keeps fleeing through 1 +
	/// 4.9 seconds after the touch, and by 6.4 seconds its Speed is back to 0 and isHumanArea is
	/// cleared. With currentLevel set to 3, a human facing yaw 0 turns sideways to 90 or 270 and
	/// stays upright.
	/// </summary>
	[Fact]
	public void HumansWakeOnTheDetectionSphereFleeAndCalmDownSixSecondsAfterThePlayerLeaves()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING, -100);
		HumanController human = Npc<HumanController>("Male1", "Human", 0);
		Animator animator = human.GetComponent<Animator>();
		Assert.Equal(0f, Moved(human, 1));
		Assert.False(animator.enabled);
		Trailed(orca, human, 0.02f);
		Assert.True(human.isActive && animator.enabled);
		Assert.Equal(1.5f, Trailed(orca, human, 1), 0.01f);
		Touch(orca, human);
		Assert.True(Variables.isHumanArea);
		Assert.Equal(1f, animator.GetFloat("Speed"));
		Assert.Equal(5f, Trailed(orca, human, 1), 0.01f);
		Trailed(orca, human, 4.9f);
		Assert.Equal(1f, animator.GetFloat("Speed"));
		Trailed(orca, human, 0.5f);
		Assert.Equal(0f, animator.GetFloat("Speed"));
		Assert.False(Variables.isHumanArea);
		UserPrefs.currentLevel = 3;
		Touch(orca, Facing(human, 0));
		Engine.Frame();
		Assert.Contains(System.Math.Round(human.transform.eulerAngles.y), new double[] { 90, 270 });
		Assert.Equal(1f, human.transform.up.y, 0.001f);
		Assert.Equal(1f, animator.GetFloat("Speed"));
	}

	/// <summary>
	/// A human 3.5 units ahead is grabbed on the first frame: it is parented to the mouth, dies,
	/// drops the mission count from 2 to 1, shows "1" on the HUD, spawns a blood cloud, and within
	/// 0.3 s is replaced by body parts. The radar then retargets the remaining human. Eating that
	/// last one zeroes the count, and the state switches from GAMEPLAY to CAMERAROTATION between 1
	/// and 1.6 s later.
	/// </summary>
	[Fact]
	public void AnEatenHumanCountsDownBleedsIsTornApartAndTheLastCompletesTheLevel()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING);
		Transform mouth = orca.GetComponent<PlayerController>().playerMouth;
		Variables.currentMissionCount = 2;
		HumanController first = Npc<HumanController>("Male1", "Human", 3.5f);
		HumanController last = Npc<HumanController>("Female2", "Human", 60);
		Engine.Frame();
		Assert.Same(mouth, first.transform.parent);
		Assert.True(first.GetComponent<Animator>().GetBool("IsDead"));
		Assert.Equal(1, Variables.currentMissionCount);
		Assert.Equal("1", Hud.killCountText.text);
		Assert.True(Exists("BloodCloud(Clone)"));
		Run(0.3f);
		Assert.True(Exists("BodyParts(Clone)"));
		Assert.True(first == null);
		Run(0.2f);
		Assert.Same(last.transform, GameObject.FindWithTag("Radar").GetComponent<Radar>().target);

		Run(1.5f);
		// Putting the orca 3.5 units behind the second human repeats the grab distance of the
		// first.
		orca.transform.position = last.transform.position - new Vector3(0, 0, 3.5f);
		Engine.Frame();
		Assert.Equal(0, Variables.currentMissionCount);
		Run(1);
		Assert.Same(mouth, last.transform.parent);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Run(0.6f);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
	}

	/// <summary>
	/// Waypoint z values are 6 * min(2, max(0, i - 3)): waypoints 0–3 sit at z 0, waypoint 4 at z
	/// 6, and 5 and 6 at z 12, all at height 100. The human stays at y 100 and silent for 4.5 s. By
	/// 5.5 s it has dropped below 99 and is shouting.
	/// </summary>
	[Fact]
	public void ScriptedHumansRunFallAndShoutAtTheirLastWaypoints()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING, -300);
		HumanController human = Npc<HumanController>("diver", "Human", 0);
		human.isRestrictedPath = true;
		human.isActive = true;
		human.wayPoints = new Transform[7];
		for (int i = 0; i < 7; i++)
		{
			human.wayPoints[i] = Add<Transform>("WayPoint" + i);
			human.wayPoints[i].position = new Vector3(0, 100, 6 * System.Math.Min(2, System.Math.Max(0, i - 3)));
		}
		Animator animator = human.GetComponent<Animator>();
		Run(0.5f);
		Assert.False(animator.GetBool("IsAlive"));
		Run(0.5f);
		Assert.True(animator.GetBool("IsAlive"));
		Run(3.5f);
		Assert.Equal(100f, human.transform.position.y, 0.001f);
		Assert.False(animator.GetBool("IsShout"));
		Run(1);
		Assert.True(human.transform.position.y < 99);
		Assert.True(animator.GetBool("IsShout"));
	}

	/// <summary>
	/// The shark is spawned at z 30 facing the orca (yaw 180) and covers 5 units in the first
	/// second. Its first bite lands between 4.5 and 4.7 s and takes health to 0.86, and the next
	/// lands 4 s later at 0.72, so each attack costs 0.14.
	/// </summary>
	[Fact]
	public void SharksChaseAndAttackEveryFourSecondsWithinRange()
	{
		Level(7, Constants.LevelType.ANIMAL_KILLING);
		SharkController shark = Facing(Npc<SharkController>("Shark", "Enemy", 30), 180);
		Run(1);
		Assert.Equal(25f, shark.transform.position.z, 0.1f);
		Run(3.5f);
		Assert.Equal(1f, Hud.playerHealthBar.fillAmount);
		Run(0.2f);
		Assert.True(shark.GetComponent<Animator>().GetBool("IsAttack"));
		Assert.Equal(0.86f, Hud.playerHealthBar.fillAmount, 0.001f);
		Run(3.8f);
		Assert.Equal(0.86f, Hud.playerHealthBar.fillAmount, 0.001f);
		Run(0.2f);
		Assert.Equal(0.72f, Hud.playerHealthBar.fillAmount, 0.001f);
		RoamsBetween80And110(shark);
	}

	/// <summary>
	/// Between 80 and 110 units an active enemy roams on its own heading instead of chasing.
	/// </summary>
	static void RoamsBetween80And110(Component enemy)
	{
		// Widening the detection sphere to 100 makes an enemy at z 95 active. It faces away (yaw
		// 0) and still gains z, so it keeps its own heading instead of turning toward the orca.
		GameObject.FindWithTag("PlayerDetectionSphere").GetComponent<SphereCollider>().radius = 100;
		Facing(enemy, 0).transform.position = new Vector3(0, 100, 95);
		Run(1);
		Assert.True(enemy.transform.position.z > 96);
	}

	/// <summary>
	/// One attack within 5 s costs 0.22 here. Thirty hits of 1 kill the whale. The single
	/// dead-enemy record keeps the spawn position z 30, not the z 95 it was moved to while roaming,
	/// and the body is gone 5.1 s later.
	/// </summary>
	[Fact]
	public void KillerWhalesChaseAttackAndDieWithTheirSpawnSaved()
	{
		Level(13, Constants.LevelType.ANIMAL_KILLING);
		EnemyKillerWhaleController whale = Facing(Npc<EnemyKillerWhaleController>("KillerWhale", "Enemy", 30), 180);
		Run(5);
		Assert.Equal(0.78f, Hud.playerHealthBar.fillAmount, 0.001f);
		RoamsBetween80And110(whale);
		for (int hit = 0; hit < 30; hit++)
		{
			whale.getHit(1);
		}
		Assert.True(whale.GetComponent<Animator>().GetBool("IsDead"));
		EnemyBO record = Assert.Single(GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().deadEnemies);
		Assert.Equal(EnemyBO.Enemies.KillerWhale, record.enemyName);
		Assert.Equal(new Vector3(0, 100, 30), record.enemyPosition);
		Run(5.1f);
		Assert.True(whale == null);
	}

	/// <summary>
	/// At z 60 the jellyfish stays at y 100. At z 20 it bobs above 100.1. At 3.5 units it stings
	/// for 0.14 and shoves the orca back past z -0.2.
	/// </summary>
	[Fact]
	public void JellyfishBobWhileActiveAndStingAndPushTheOrcaOnContact()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING);
		JellyFishController jellyfish = Npc<JellyFishController>("JellyFish", "Enemy", 60);
		Run(1);
		Assert.Equal(100f, jellyfish.transform.position.y);
		jellyfish.transform.position = new Vector3(0, 100, 20);
		Run(1);
		Assert.True(jellyfish.transform.position.y > 100.1f);
		jellyfish.transform.position = new Vector3(0, 100, 3.5f);
		Run(0.5f);
		Assert.Equal(0.86f, Hud.playerHealthBar.fillAmount, 0.001f);
		Assert.True(orca.transform.position.z < -0.2f);
	}

	static BoatsController Boat<T>(out Transform woman) where T : Component
	{
		// Builds the boat inactive so its parts, box and waypoints are in place before SetActive
		// runs its components. Gravity is off so it stays at height 113.
		GameObject go = Scene.Make("FishingBoat", "boat", new Vector3(0, 113, 2), null, typeof(Rigidbody), typeof(BoxCollider), typeof(ShakeObject), typeof(T));
		go.GetComponent<Rigidbody>().useGravity = false;
		go.GetComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		Scene.Make("boat", "Untagged", Vector3.zero, go.transform).SetActive(true);
		woman = Scene.Make("Woman", "Untagged", new Vector3(0, 1, 0), go.transform, typeof(Animator)).transform;
		woman.gameObject.SetActive(true);
		// Casting through Component lets the type parameter T be converted to NPCAlly, which C#
		// does not allow directly from T.
		NPCAlly boat = (NPCAlly)(Component)go.GetComponent<T>();
		boat.wayPoints = new Transform[] { Add<Transform>("Far"), Add<Transform>("Back") };
		boat.wayPoints[0].position = new Vector3(0, 113, 100);
		boat.wayPoints[1].position = new Vector3(0, 113, -100);
		go.SetActive(true);
		return go.GetComponent<BoatsController>();
	}

	/// <summary>
	/// The first two bites leave the rider on board while the boat patrols toward the far waypoint
	/// past z 3. The third bite throws her, counts the kill and shows "1". Within 2 s she is an
	/// active HumanController using the boat's avatar. Within 10 more seconds the boat is destroyed
	/// but she remains.
	/// </summary>
	[Fact]
	public void BoatsPatrolAbsorbTwoBitesAndTheThirdThrowsTheRiderWhileTheBoatSinks()
	{
		GameObject orca = Level(9, Constants.LevelType.BOAT_DESTRUCTION);
		orca.transform.position = new Vector3(0, 110, 0);
		Transform woman;
		BoatsController boat = Boat<BoatsController>(out woman);
		boat.avataranim = new Avatar();
		Engine.Frame();
		Assert.True(boat.isActive);
		for (int bite = 1; bite <= 2; bite++)
		{
			orca.GetComponent<PlayerController>().BiteAttack();
			Run(0.25f);
			Assert.Same(boat.transform, woman.parent);
		}
		Assert.True(boat.transform.position.z > 3);
		orca.GetComponent<PlayerController>().BiteAttack();
		Assert.Null(woman.parent);
		Assert.Equal(1, Variables.currentMissionCount);
		Assert.Equal("1", Hud.killCountText.text);
		Run(2);
		HumanController landed = woman.GetComponent<HumanController>();
		Assert.True(landed != null && landed.isActive);
		Assert.Same(boat.avataranim, woman.GetComponent<Animator>().avatar);
		Run(10);
		Assert.True(boat == null);
		Assert.True(woman != null);
	}

	/// <summary>
	/// A jump landing sets the boat alight within 0.04 s. The rider is thrown between 3.94 and 4.14
	/// s, and with the mission count starting at 1 this ends the level in CAMERAROTATION.
	/// </summary>
	[Fact]
	public void AJumpLandingSetsABoatOnFireAndTheLastBoatCompletesTheMission()
	{
		GameObject orca = Level(9, Constants.LevelType.BOAT_DESTRUCTION);
		orca.transform.position = new Vector3(0, 110, 0);
		Variables.currentMissionCount = 1;
		Transform woman;
		BoatsController boat = Boat<BoatsController>(out woman);
		orca.GetComponent<RotatePlayerUpDown>().Jump = true;
		Run(0.04f);
		Assert.NotNull(boat.transform.Find("Fire(Clone)"));
		Run(3.9f);
		Assert.Same(boat.transform, woman.parent);
		Run(0.2f);
		Assert.Null(woman.parent);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
	}

	/// <summary>
	/// The first ram knocks the boat off y 113 and spawns a hit effect without fire. After the orca
	/// moves away, 0.6 s restores the height, and a second ram sets the boat on fire.
	/// </summary>
	[Fact]
	public void RamsShakeAShooterBoatAndTheSecondSetsItOnFire()
	{
		GameObject orca = Level(9, Constants.LevelType.BOAT_DESTRUCTION, -50);
		Transform woman;
		Boat<BoatsWithShooterController>(out woman);
		Transform boat = woman.parent;
		Run(0.5f);
		orca.transform.position = boat.position;
		Engine.Frame();
		Assert.NotEqual(113f, boat.position.y);
		Assert.True(Exists("BoatHitEffect(Clone)"));
		Assert.Null(boat.Find("Fire(Clone)"));
		orca.transform.position = new Vector3(0, 100, -50);
		Run(0.6f);
		Assert.Equal(113f, boat.position.y, 0.0001f);
		orca.transform.position = boat.position;
		Engine.Frame();
		Assert.NotNull(boat.Find("Fire(Clone)"));
	}

	/// <summary>
	/// A fish is still until the orca is in range, then wanders at 2/s. A touch sets
	/// isEatableFishArea, and after a second of fleeing at 7.5/s the flag is cleared. It is still
	/// fleeing from 5.8 to 6.0 s after the touch (1.5 = 7.5 * 0.2). After 0.1 s more it is back to
	/// 2/s.
	/// </summary>
	static void WanderFleeAndCalmDown<T>(string tag) where T : Component
	{
		GameObject orca = Level(5, Constants.LevelType.DOLPHIN_EATING, -100);
		T fish = Npc<T>("Fish", tag, 0);
		Assert.Equal(0f, Moved(fish, 1));
		Trailed(orca, fish, 0.02f);
		Assert.Equal(2f, Trailed(orca, fish, 1), 0.01f);
		Touch(orca, fish);
		Assert.True(Variables.isEatableFishArea);
		Assert.Equal(7.5f, Trailed(orca, fish, 1), 0.01f);
		Assert.False(Variables.isEatableFishArea);
		Trailed(orca, fish, 4.8f);
		Assert.Equal(1.5f, Trailed(orca, fish, 0.2f), 0.01f);
		Trailed(orca, fish, 0.1f);
		Assert.Equal(2f, Trailed(orca, fish, 1), 0.01f);
	}

	[Fact]
	public void DolphinsWanderFleeOnContactAndCalmDownSixSecondsAfter()
	{
		WanderFleeAndCalmDown<DolphinController>("EatableDolphin");
	}

	[Fact]
	public void TropicalFishWanderFleeOnContactAndCalmDownSixSecondsAfter()
	{
		WanderFleeAndCalmDown<TropicalController>("EatableAnimal");
	}

	/// <summary>
	/// A player coming back within six seconds cancels the pending calm-down.
	/// </summary>
	static void TouchedAgainKeepsFleeing<T>(string tag, float fleeSpeed) where T : Component
	{
		// The NPC starts 6 units out, so Touch's placement starts contact at once. The second
		// touch comes 3 s after the first, and the measured second runs from 4 to 5 s after it,
		// which is past six seconds from the first touch. Fleeing speed there shows the timer
		// restarted.
		GameObject orca = Level(5, Constants.LevelType.DOLPHIN_EATING);
		T npc = Npc<T>("Fish", tag, 6);
		Touch(orca, npc);
		Trailed(orca, npc, 3);
		Touch(orca, npc);
		Trailed(orca, npc, 4);
		Assert.Equal(fleeSpeed, Trailed(orca, npc, 1), 0.01f);
	}

	[Fact]
	public void DolphinsTouchedAgainWithinSixSecondsKeepFleeing()
	{
		TouchedAgainKeepsFleeing<DolphinController>("EatableDolphin", 7.5f);
	}

	[Fact]
	public void TropicalFishTouchedAgainWithinSixSecondsKeepFleeing()
	{
		TouchedAgainKeepsFleeing<TropicalController>("EatableAnimal", 7.5f);
	}

	[Fact]
	public void HumansTouchedAgainWithinSixSecondsKeepFleeing()
	{
		TouchedAgainKeepsFleeing<HumanController>("Human", 7f);
	}

	/// <summary>
	/// A scarable turtle wanders at 1.5/s. It flees at 3/s while the orca stays 6 units behind, and
	/// one frame after the orca drops back to 20 it wanders at 1.5 again. Given a waypoint 100
	/// units along +x, within 10 s it turns past yaw 45 toward it.
	/// </summary>
	[Fact]
	public void FriendlyAnimalsWanderFleeWhenScarableAndWalkTheirWaypoints()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING, -30);
		FriendlyAnimalController animal = Npc<FriendlyAnimalController>("Turtle", "Animal", 0);
		animal.isScarable = true;
		Trailed(orca, animal, 0.02f);
		Assert.Equal(1.5f, Trailed(orca, animal, 1), 0.01f);
		Touch(orca, animal);
		Assert.Equal(3f, Trailed(orca, animal, 1, 6), 0.01f);
		Trailed(orca, animal, 0.02f);
		Assert.Equal(1.5f, Trailed(orca, animal, 1), 0.01f);
		animal.isRestrictedPath = true;
		animal.wayPoints = new Transform[] { Add<Transform>("WayPoint") };
		animal.wayPoints[0].position = animal.transform.position + new Vector3(100, 0, 0);
		Run(10);
		Assert.True(animal.transform.eulerAngles.y > 45);
	}

	[Fact]
	public void QuestNpcsWalkAndIdleOnTheirTimerAndTurnWhenWalkingResumes()
	{
		// initializeComponents runs by hand on the new NPCQuest. The meaning of setParameters' two
		// arguments comes from its own code.
		NPCQuest quest = Add<Animator>("QuestDolphin").gameObject.AddComponent<NPCQuest>();
		quest.initializeComponents();
		quest.setParameters(2, 1);
		Engine.Frame();
		Animator animator = quest.GetComponent<Animator>();
		// Each step calls navigate and then advances one frame.
		System.Action<int> walk = frames =>
		{
			for (int i = 0; i < frames; i++)
			{
				quest.navigate();
				Engine.Frame();
			}
		};
		// The NPC walks to z ≈ 2 in 49 frames, then idles in place through the next 50. It resumes
		// walking within 45 more, and within 10 after that it has turned to yaw 180.
		walk(49);
		Assert.Equal(2f, quest.transform.position.z, 0.05f);
		Assert.True(animator.GetBool("IsLocomotion"));
		walk(50);
		Assert.True(animator.GetBool("IsIdle"));
		Assert.Equal(2f, quest.transform.position.z, 0.05f);
		walk(45);
		Assert.True(animator.GetBool("IsLocomotion"));
		walk(10);
		Assert.Equal(180f, quest.transform.eulerAngles.y, 0.01f);
	}
}
