// The engine's part of loading the gameplay scene: the objects of a level built from the game's
// classes, with the children and references that the scripts look up.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// An inactive object, so that its public fields can be set before it is activated and awakes.
	/// </summary>
	public static GameObject Make(string name, string tag, Vector3 position, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.localPosition = position;
		foreach (Type type in components)
		{
			go.AddComponent(type);
		}
		return go;
	}

	/// <summary>
	/// An object made and activated at once, for parts whose fields need no setting first.
	/// </summary>
	public static GameObject Spawn(string name, string tag, Vector3 position, Transform parent, params Type[] components)
	{
		GameObject go = Make(name, tag, position, parent, components);
		go.SetActive(true);
		return go;
	}

	static T Part<T>(string name, Transform parent) where T : Component
	{
		return Spawn(name, "Untagged", Vector3.zero, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>
	/// Starts a level as the menus do: the game manager with the saved progress, the level, its
	/// mission type and count, and the GAMEPLAY state.
	/// </summary>
	public static GameManager StartLevel(int level, Constants.LevelType missionType)
	{
		GameManager gameManager = SingeltonBase<GameManager>.Instance;
		UserPrefs.currentLevel = level;
		Constants.currentLevelType = missionType;
		Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, level];
		gameManager.ChangeState(GameManager.GameState.GAMEPLAY);
		return gameManager;
	}

	/// <summary>
	/// The HUD with its bars, kill count, buttons, description panel and tutorial panels.
	/// </summary>
	public static EventHandler Hud()
	{
		GameObject go = Make("HUD", "Hud", Vector3.zero, null, typeof(CanvasGroup), typeof(EventHandler), typeof(TutorialManager));
		EventHandler hud = go.GetComponent<EventHandler>();
		hud.playerHealthBar = Part<Image>("PlayerHealthBar", go.transform);
		hud.enemyHealthBar = Part<Image>("EnemyHealthBar", go.transform);
		hud.killCountText = Part<Text>("KillCount", go.transform);
		hud.attackButton = Part<Image>("btn_Attack", go.transform);
		hud.jumpButton = Part<Button>("btn_Jump", go.transform);
		hud.levelDescriptionPanel = Part<CanvasGroup>("LevelDescription", go.transform);
		hud.biteSprite = new Sprite { name = "Bite" };
		hud.grabSprite = new Sprite { name = "Grab" };
		string[] panels = Enum.GetNames(typeof(TutorialManager.TutorialType));
		GameObject[] tutorialPanels = new GameObject[panels.Length];
		for (int i = 0; i < panels.Length; i++)
		{
			tutorialPanels[i] = Make(panels[i], "Untagged", Vector3.zero, go.transform);
		}
		go.GetComponent<TutorialManager>().tutorialPanels = tutorialPanels;
		go.SetActive(true);
		return hud;
	}

	/// <summary>
	/// The orca with the children that its scripts look up: water effects, camera bodies, the mouth
	/// and the detection sphere.
	/// </summary>
	public static GameObject Orca(Vector3 position)
	{
		GameObject orca = Make("KillerWhale", "Player", position, null, typeof(Rigidbody), typeof(CapsuleCollider), typeof(CharacterController), typeof(Animator),
			typeof(PlayerController), typeof(RotatePlayerUpDown), typeof(AttackingPositionController));
		orca.GetComponent<Rigidbody>().useGravity = false;
		orca.GetComponent<Rigidbody>().drag = 2;
		orca.GetComponent<CapsuleCollider>().height = 6;
		Part<ParticleSystem>("SurfaceWaterEffect", orca.transform).playOnAwake = false;
		Part<ParticleSystem>("UnderSurfaceWaterEffect", orca.transform).playOnAwake = false;
		Spawn("EmptyBody", "Untagged", new Vector3(0, 5, -12), orca.transform);
		Spawn("EmptyBody2", "Untagged", new Vector3(0, 5, -10), orca.transform);
		GameObject mouth = Spawn("Mouth", "Untagged", new Vector3(0, 0, 3), orca.transform);
		orca.GetComponent<PlayerController>().playerMouth = mouth.transform;
		GameObject detection = Make("DetectionSphere", "PlayerDetectionSphere", Vector3.zero, orca.transform, typeof(SphereCollider));
		detection.GetComponent<SphereCollider>().radius = 40;
		detection.GetComponent<SphereCollider>().isTrigger = true;
		detection.SetActive(true);
		orca.SetActive(true);
		return orca;
	}

	/// <summary>
	/// An NPC such as a human, waiting inactive and facing forward, with its rigidbody, animator, body
	/// box, trigger sphere and controller.
	/// </summary>
	public static T Npc<T>(string name, string tag, Vector3 position) where T : Component
	{
		GameObject go = Make(name, tag, position, null, typeof(Rigidbody), typeof(Animator), typeof(BoxCollider), typeof(SphereCollider), typeof(T));
		Rigidbody body = go.GetComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		go.GetComponent<BoxCollider>().size = new Vector3(0.5f, 1.8f, 0.5f);
		go.GetComponent<SphereCollider>().radius = 4;
		go.GetComponent<SphereCollider>().isTrigger = true;
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	/// <summary>
	/// The gameplay scene around the orca: HUD, joystick, manager object, radar and the main camera
	/// following the orca. Returns the orca.
	/// </summary>
	public static GameObject Gameplay(Vector3 orcaPosition)
	{
		EventHandler hud = Hud();
		GameObject joystick = Spawn("Joystick", "Joystick", Vector3.zero, null, typeof(EasyMobileJoystick));
		GameObject radar = Spawn("Radar", "Radar", Vector3.zero, null, typeof(Radar));
		GameObject orca = Orca(orcaPosition);
		GameObject camera = Make("Main Camera", "MainCamera", orcaPosition + new Vector3(0, 5, -12), null, typeof(Camera), typeof(SmoothFollow), typeof(GameOverManager));
		camera.GetComponent<SmoothFollow>().target = orca.transform;
		camera.SetActive(true);
		GameObject manager = Make("Manager", "Manager", Vector3.zero, null, typeof(PauseResume), typeof(SpawnManager), typeof(CameraPositionController));
		CameraPositionController cameraPositions = manager.GetComponent<CameraPositionController>();
		cameraPositions.hudHide = hud.gameObject;
		cameraPositions.joystickHide = joystick;
		cameraPositions.radarHide = radar;
		manager.SetActive(true);
		return orca;
	}
}
