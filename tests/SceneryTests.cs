/*
 * Tests scenery, camera and HUD components: the hint camera pose, camera blending inside terrain,
 * underwater fog and bubbles, wave scrolling, self-removing effects, challenge areas, hint arrows
 * and HUD extras. Most tests build their objects inactive with Scene.Make, set fields, then
 * activate them so Start-time code sees the configured state. They then step frames or seconds and
 * check transforms, render settings, flags and object lifetimes. The last few tests call small
 * helpers directly: an animation wrapper, collectibles, sprite lookup, a singleton reset manager,
 * the NPC manager and a props serializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests : GameTest
{
	[Fact]
	public void TheHintCameraTakesTheLevelsPoseHidingTheHudAndMovesBack()
	{
		// For level 0, SetCameraPosition copies level1CameraPositions' pose onto the main camera,
		// turns off SmoothFollow and removes the HUD, joystick and radar. MoveBackCamera puts the
		// camera at the orca's EmptyBody, turns SmoothFollow back on and restores all three.
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING, 0, false);
		CameraPositionController cameras = GameObject.FindWithTag("Manager").GetComponent<CameraPositionController>();
		cameras.level1CameraPositions = Add<Transform>("HintPose");
		cameras.level1CameraPositions.position = new Vector3(50, 120, 50);
		cameras.level1CameraPositions.eulerAngles = new Vector3(30, 0, 0);
		Engine.Frame();
		Transform camera = Camera.main.transform;
		cameras.SetCameraPosition();
		Assert.Equal(new Vector3(50, 120, 50), camera.position);
		Assert.Equal(30f, camera.eulerAngles.x, 0.01f);
		Assert.False(camera.GetComponent<SmoothFollow>().enabled);
		Assert.Null(GameObject.FindWithTag("Hud"));
		Assert.Null(GameObject.FindWithTag("Joystick"));
		Assert.Null(GameObject.FindWithTag("Radar"));
		orca.SendMessage("MoveBackCamera");
		Assert.Equal(orca.transform.Find("EmptyBody").position, camera.position);
		Assert.True(camera.GetComponent<SmoothFollow>().enabled);
		Assert.NotNull(GameObject.FindWithTag("Hud"));
		Assert.NotNull(GameObject.FindWithTag("Joystick"));
		Assert.NotNull(GameObject.FindWithTag("Radar"));
	}

	[Fact]
	public void TheCameraBlendsToItsUpPoseInsideTerrainAndBack()
	{
		// The rig is a gravity-free trigger sphere, so it can sit inside the terrain box without
		// being pushed out. Over the box the body takes the up pose (0, 12, -6) at 40° pitch
		// within 0.5 s, and away from it returns to (0, 5, -10) at 0°.
		GameObject rig = Scene.Make("CameraRig", "Untagged", Vector3.zero, null, typeof(Rigidbody), typeof(SphereCollider), typeof(CameraCollisionController));
		rig.GetComponent<Rigidbody>().useGravity = false;
		rig.GetComponent<SphereCollider>().isTrigger = true;
		CameraCollisionController controller = rig.GetComponent<CameraCollisionController>();
		controller.cameraBodyTransform = Scene.Spawn("CameraBody", "Untagged", new Vector3(0, 5, -10), rig.transform).transform;
		controller.cameraBodyUpTranform = Scene.Spawn("CameraBodyUp", "Untagged", new Vector3(0, 12, -6), rig.transform).transform;
		controller.cameraBodyUpTranform.localEulerAngles = new Vector3(40, 0, 0);
		rig.SetActive(true);
		Add<BoxCollider>("Rock", "Terrain").transform.position = new Vector3(0, 0, 100);
		rig.transform.position = new Vector3(0, 0, 100);
		Run(0.5f);
		Assert.Equal(new Vector3(0, 12, -6), controller.cameraBodyTransform.localPosition);
		Assert.Equal(40f, controller.cameraBodyTransform.localEulerAngles.x, 0.01f);
		rig.transform.position = Vector3.zero;
		Run(0.5f);
		Assert.Equal(new Vector3(0, 5, -10), controller.cameraBodyTransform.localPosition);
		Assert.Equal(0f, controller.cameraBodyTransform.localEulerAngles.x, 0.01f);
	}

	[Fact]
	public void UnderWaterTurnsOnFogAndBubblesBelowItsLevelAndTheSurfaceWaves()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		// Fog values are set beforehand so the test can check they come back after the eye
		// resurfaces.
		Color sky = new Color(0.5f, 0.7f, 1f);
		RenderSettings.fogColor = sky;
		RenderSettings.fog = false;
		RenderSettings.fogDensity = 0.02f;
		GameObject eye = Scene.Make("UnderWater", "Untagged", new Vector3(0, 120, 0), null, typeof(UnderWater));
		eye.GetComponent<UnderWater>().underwaterLevel = 100;
		ParticleSystem bubbles = Scene.Spawn("Bubbles", "Untagged", Vector3.zero, eye.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		Scene.Spawn("Specs", "Untagged", Vector3.zero, eye.transform, typeof(ParticleSystem));
		eye.SetActive(true);
		Run(0.1f);
		Assert.False(bubbles.isPlaying || bubbles.IsAlive());
		// Below the underwater level of 100 the bubbles play, fog turns on and the underwater
		// colours apply. Back above it the original fog colour, the off state and the density 0.02
		// all return.
		eye.transform.position = new Vector3(0, 50, 0);
		Engine.Frame();
		Assert.True(bubbles.isPlaying);
		Assert.True(RenderSettings.fog);
		Assert.Equal(11f / 255f, Camera.main.backgroundColor.r, 0.0001f);
		Assert.Equal(49f / 255f, RenderSettings.fogColor.g, 0.0001f);
		eye.transform.position = new Vector3(0, 120, 0);
		Engine.Frame();
		Assert.False(bubbles.IsAlive());
		Assert.Equal(sky.g, RenderSettings.fogColor.g);
		Assert.False(RenderSettings.fog);
		Assert.Equal(0.02f, RenderSettings.fogDensity);

		GameObject water = Scene.Make("WaterSurface", "Untagged", Vector3.zero, null, typeof(MeshRenderer), typeof(WaterSurfaceEffect));
		water.GetComponent<WaterSurfaceEffect>().waveSpeed = 0.5f;
		water.SetActive(true);
		Run(1);
		// The texture scrolls on y at waveSpeed per second of game time.
		Assert.Equal(Time.time * 0.5f, water.GetComponent<MeshRenderer>().material.mainTextureOffset.y, 0.0001f);
	}

	[Fact]
	public void EffectsStopRotateAndRemoveThemselves()
	{
		// After 1 s the exclamation mark has turned 20° and the spinner ±60°. Hiding the skin
		// disables its parent's Animator and showing it re-enables it. The splash stops by 3 s and
		// is removed between 7 and 9.1 s. The blood object is removed between 3 and 7 s, after its
		// 1 s non-looping child finishes.
		GameObject splash = Scene.Spawn("Splash", "Untagged", Vector3.zero, null, typeof(ParticleSystem), typeof(StopParticles), typeof(DestroyParticles));
		GameObject blood = Scene.Spawn("Blood", "Untagged", Vector3.zero, null);
		GameObject drops = Scene.Make("Drops", "Untagged", Vector3.zero, blood.transform, typeof(ParticleSystem), typeof(DestroyChildParticles));
		drops.GetComponent<ParticleSystem>().loop = false;
		drops.GetComponent<ParticleSystem>().duration = 1;
		drops.SetActive(true);
		GameObject spinner = Scene.Spawn("Effect", "Untagged", Vector3.zero, null, typeof(RotateEffect));
		GameObject mark = Scene.Spawn("Exclamation", "Untagged", Vector3.zero, null, typeof(ExclamationMarkController));
		GameObject body = Scene.Spawn("Shark", "Untagged", Vector3.zero, null, typeof(Animator));
		GameObject skin = Scene.Spawn("Skin", "Untagged", Vector3.zero, body.transform, typeof(ComponentHandler));
		Run(1);
		Assert.Equal(20f, mark.transform.eulerAngles.y, 0.01f);
		Assert.Contains(Math.Round(spinner.transform.eulerAngles.z), new double[] { 60, 300 });
		skin.SendMessage("OnBecameInvisible");
		Assert.False(body.GetComponent<Animator>().enabled);
		skin.SendMessage("OnBecameVisible");
		Assert.True(body.GetComponent<Animator>().enabled);
		Run(2);
		Assert.False(splash.GetComponent<ParticleSystem>().isPlaying);
		Assert.True(blood != null);
		Run(4);
		Assert.True(blood == null);
		Assert.True(splash != null);
		Run(2.1f);
		Assert.True(splash == null);
	}

	[Fact]
	public void ChallengeAreasBobOpenTheQuestPanelAndRemoveItAfterTheExit()
	{
		// The area bobs off y 100 within a second. When the orca enters, areaID becomes 2 and
		// exactly one quest panel opens. After the orca leaves, the panel remains for 2.4 s and is
		// gone by 2.6 s.
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING, -200);
		TagPrefab("uGUIMenus/QuestPickPanel", "QuestPickPanel");
		GameObject area = Scene.Make("ChallengeArea3", "Untagged", new Vector3(0, 100, 0), null, typeof(SphereCollider), typeof(ChallengeAreasController));
		area.GetComponent<SphereCollider>().radius = 5;
		area.GetComponent<SphereCollider>().isTrigger = true;
		area.SetActive(true);
		Run(1);
		Assert.NotEqual(100f, area.transform.position.y);
		orca.transform.position = new Vector3(0, 100, 0);
		Engine.Frame();
		Assert.Equal(2, Variables.areaID);
		Assert.Single(GameObject.FindGameObjectsWithTag("QuestPickPanel"));
		orca.transform.position = new Vector3(0, 100, -200);
		Run(2.4f);
		Assert.NotNull(GameObject.FindWithTag("QuestPickPanel"));
		Run(0.2f);
		Assert.Null(GameObject.FindWithTag("QuestPickPanel"));
	}

	[Fact]
	public void HintArrowsPointAtTheNearestTargetAndHide()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		GameObject arrow = Scene.Make("Arrow", "AlignedArrow", new Vector3(0, 100, 0), null);
		MeshRenderer mesh = Scene.Spawn("Mesh", "Untagged", Vector3.zero, arrow.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		arrow.SetActive(true);
		ArrowDirectionController hints = Add<ArrowDirectionController>("Hints");
		// The target at (30, 100, 0) is nearer than the one at z 60, so the arrow turns to yaw 90.
		Add<Transform>("Male").position = new Vector3(0, 100, 60);
		Add<Transform>("Male").position = new Vector3(30, 100, 0);
		Engine.Frame();
		Assert.False(mesh.enabled);
		hints.EnableHintArrow();
		Engine.Frame();
		Assert.True(mesh.enabled && Variables.hintActive);
		Assert.Equal(90f, arrow.transform.eulerAngles.y, 0.01f);
		hints.HideArrow();
		Assert.False(mesh.enabled || Variables.hintActive);
		// Entering area 9 makes the arrow aim at the Boss at x -30, which is yaw 270.
		GameObject area = Scene.Make("ChallengeArea9", "Untagged", new Vector3(0, 100, 0), null, typeof(SphereCollider), typeof(ChallengeAreasController));
		area.GetComponent<SphereCollider>().isTrigger = true;
		area.SetActive(true);
		Add<Transform>("Boss").position = new Vector3(-30, 100, 0);
		Engine.Frame();
		Assert.Equal(9, Variables.areaID);
		hints.EnableHintArrow();
		Engine.Frame();
		Assert.Equal(270f, arrow.transform.eulerAngles.y, 0.01f);

		ArrowController hudArrow = Add<ArrowController>("HudArrow");
		hudArrow.transform.position = new Vector3(0, 0, 10);
		Engine.Frame();
		// Given an empty list, the HUD arrow at z 10 turns to yaw 180.
		hudArrow.EnableHintArrow(new List<int>());
		Engine.Frame();
		Assert.Equal(180f, hudArrow.transform.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void HudExtrasShowFpsEventsTheFeedingPulseAndTheAttackPose()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING);
		Text fps = Add<Text>("FPS");
		fps.gameObject.AddComponent<CSharpFPS>();
		GameObject topCenter = Scene.Spawn("TopCenter", "Untagged", Vector3.zero, GameObject.FindWithTag("Hud").transform);
		CanvasGroup eventPanel = Scene.Make("bg_Event", "bg_Event", Vector3.zero, topCenter.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
		eventPanel.gameObject.SetActive(true);
		Text eventText = Add<Text>("lbl_EventDescription", "lbl_EventDescription");
		ScoreEventManager events = Add<ScoreEventManager>("ScoreEvents");
		CanvasGroup feed = Add<CanvasGroup>("Feed");
		FeedPlayerController feeding = feed.gameObject.AddComponent<FeedPlayerController>();
		// After 0.6 s the FPS label reads 50.00, and the event panel and feed overlay start
		// hidden. ratRunEvent shows the panel with text containing RAT, and 4.1 s later it has
		// faded out. With startFade set, the feed overlay is mid-pulse, between 0.15 and 0.85
		// alpha.
		Run(0.6f);
		Assert.Equal("FPS = 50.00", fps.text);
		Assert.Equal(0f, eventPanel.alpha);
		Assert.Equal(0f, feed.alpha);
		events.ratRunEvent();
		Assert.Equal(1f, eventPanel.alpha);
		Assert.Contains("RAT", eventText.text);
		feeding.startFade = true;
		Run(4.1f);
		Assert.Equal(0f, eventPanel.alpha);
		Assert.InRange(feed.alpha, 0.15f, 0.85f);

		Transform attackBody = orca.transform.Find("EmptyBody2");
		// ChangeEmptyBody moves EmptyBody2 to the attack offset within 4 s, and clearing it
		// returns the body to (0, 5, -10).
		orca.GetComponent<AttackingPositionController>().ChangeEmptyBody = true;
		Run(4);
		Assert.Equal(0f, Vector3.Distance(new Vector3(-0.5f, 7.1f, -4.2f), attackBody.localPosition), 0.01f);
		orca.GetComponent<AttackingPositionController>().ChangeEmptyBody = false;
		Run(4);
		Assert.Equal(0f, Vector3.Distance(new Vector3(0, 5, -10), attackBody.localPosition), 0.01f);
	}

	[Fact]
	public void NpcAnimationModifieKeepsOneStateAndFiresAttacksAsATrigger()
	{
		Animator animator = Add<Animator>("Fish");
		// Each state call sets one locomotion bool and clears the other, while attack adds its
		// flag on top of locomotion. Death clears both locomotion and attack.
		NPCAnimationModifie animation = new NPCAnimationModifie(animator);
		animation.moveAnimation();
		Assert.True(animator.GetBool("IsMove") && !animator.GetBool("IsIdle"));
		animation.locomotionAnimation();
		Assert.True(animator.GetBool("IsLocomotion") && !animator.GetBool("IsMove"));
		animation.attackAnimation();
		Assert.True(animator.GetBool("IsAttack") && animator.GetBool("IsLocomotion"));
		animation.deathAnimation();
		Assert.True(animator.GetBool("IsDeath") && !animator.GetBool("IsLocomotion") && !animator.GetBool("IsAttack"));
		animation.turnOffAnimator();
		Assert.False(animator.enabled);
	}

	[Fact]
	public void CollectiblesFindTheirSphereWhenInitialized()
	{
		Collectible collectible = Add<SphereCollider>("Coin").gameObject.AddComponent<Collectible>();
		Assert.Null(collectible.accessCollider);
		// accessCollider stays null until initializeParameters looks up the object's
		// SphereCollider.
		collectible.initializeParameters(10);
		Assert.Same(collectible.GetComponent<SphereCollider>(), collectible.accessCollider);
	}

	[Fact]
	public void ReferenceScriptFindsSpritesByName()
	{
		ReferenceScript references = Add<ReferenceScript>("References");
		references.sprites = new[] { new Sprite { name = "Bite" }, new Sprite { name = "Grab" } };
		// Sprites are matched by name, and a name with no match gives null.
		Assert.Same(references.sprites[1], references.GetSprite("Grab"));
		Assert.Null(references.GetSprite("Jump"));
	}

	[Fact]
	public void ObjectsResetManagerShowsTheQuestDolphin()
	{
		ObjectsResetManager manager = Add<ObjectsResetManager>("ObjectsReset");
		manager.questDolphin = Scene.Make("QuestDolphin", "Untagged", Vector3.zero, null);
		// The singleton instance is the manager added above, and showQuestDolphin activates and
		// returns its questDolphin.
		Assert.Same(manager.questDolphin, SingletonForScripts<ObjectsResetManager>.Instance.showQuestDolphin());
		Assert.True(manager.questDolphin.activeSelf);
	}

	[Fact]
	public void NpcManagerLooksOverTheNpcsAroundThePlayerAtStart()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		Npc<HumanController>("Male1", "Human", 20);
		Npc<TropicalController>("TropicalFishGroup", "EatableAnimal", 30);
		// Only checks that NPCManager's start-up pass over nearby NPCs leaves it alive after a
		// frame.
		NPCManager manager = Add<NPCManager>("NPCManager");
		Engine.Frame();
		Assert.True(manager != null);
	}

	[Fact]
	public void DecorationPropsSerializerStampsWhenThePropsWereKept()
	{
		Hashtable props = new Hashtable { { "Rock", 3 } };
		DateTime before = DateTime.Now;
		// The serializer keeps the same Hashtable reference and stamps appPauseTime with the
		// construction time.
		DecorationPropsSerializer serializer = new DecorationPropsSerializer(props);
		Assert.Same(props, serializer.propsData);
		Assert.InRange(serializer.appPauseTime, before, DateTime.Now);
	}
}
