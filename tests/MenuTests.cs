/*
 * Drives the game's menus through whole scenarios: the level-complete and level-fail camera
 * orbits, the popups' button listeners, the rating prompts, the pause menu, state-driven ads and
 * analytics, sound, coins and gems, purchases and saved progress. Each test starts from GameTest's
 * reset and builds its scene with Level, Scene.Spawn and Scene.Make and the helpers below. It then
 * advances time with Engine.Frame and Run and checks GameManager's state, UserPrefs, PlayerPrefs
 * and the recorded ad requests, analytics events and loaded levels. Some tests check two cases in
 * turn and call Engine.Reset between them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LevelCompleteOrbitsTheCameraAtHalfSpeedThenEntersLevelComplete()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING);
		Transform camera = Camera.main.transform;
		// LevelComplete takes effect at once: half time scale, player control and camera follow
		// off, and the description panel hidden. Coins go from the fresh run's 0 to exactly
		// CHALLENGE_REWARD.
		Camera.main.GetComponent<GameOverManager>().LevelComplete();
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.False(orca.GetComponent<PlayerController>().enabled);
		Assert.False(camera.GetComponent<SmoothFollow>().enabled);
		Assert.Equal(0f, Hud.levelDescriptionPanel.alpha);
		Assert.Equal(Constants.CHALLENGE_REWARD, UserPrefs.totalCoins);
		// The camera should orbit the orca. Its distance stays within 0.01, yet it ends farther
		// than that radius from where it began, so it has turned more than 60 degrees, since the
		// chord 2r·sin(θ/2) exceeds r only above θ = 60°.
		Vector3 start = camera.position;
		float distance = Vector3.Distance(start, orca.transform.position);
		Run(2);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Assert.Equal(distance, Vector3.Distance(camera.position, orca.transform.position), 0.01f);
		Assert.True(Vector3.Distance(start, camera.position) > distance);
		// The switch to LEVELCOMPLETE falls between 2 and 2.4 seconds of Run and restores full
		// time scale. With rateCount still 0 from GameTest, no rating confirmation opens.
		Run(0.4f);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Exists("LevelComplete(Clone)"));
		Assert.False(Exists("RateUsConfirmation(Clone)"));
	}

	[Fact]
	public void TheThirdWinAsksForARatingUnlessRated()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		// With rateCount at 2 before the win, the rating confirmation opens within 2.5 seconds
		// while the state stays LEVELCOMPLETE.
		Variables.rateCount = 2;
		Camera.main.GetComponent<GameOverManager>().LevelComplete();
		Run(2.5f);
		Assert.True(Exists("RateUsConfirmation(Clone)"));
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);

		// The second case starts from a reset engine; isRatesUS is set after the level loads and
		// still keeps the confirmation closed.
		Engine.Reset();
		Level(0, Constants.LevelType.HUMAN_KILLING);
		UserPrefs.isRatesUS = true;
		Variables.rateCount = 2;
		Camera.main.GetComponent<GameOverManager>().LevelComplete();
		Run(2.5f);
		Assert.False(Exists("RateUsConfirmation(Clone)"));
	}

	[Fact]
	public void LevelFailOrbitsOnlyFromGameplayThenEntersLevelFail()
	{
		GameObject orca = Level(0, Constants.LevelType.HUMAN_KILLING);
		GameOverManager gameOver = Camera.main.GetComponent<GameOverManager>();
		// LevelFail from PAUSED must leave the state alone; only from GAMEPLAY does the orbit
		// start, with the Death flag and half time scale.
		GameManager.Instance.ChangeState(GameManager.GameState.PAUSED);
		gameOver.LevelFail();
		Assert.Equal(GameManager.GameState.PAUSED, State);
		GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
		gameOver.LevelFail();
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Assert.True(orca.GetComponent<Animator>().GetBool("Death"));
		Assert.Equal(0.5f, Time.timeScale);
		Run(2.5f);
		Assert.Equal(GameManager.GameState.LEVELFAIL, State);
		Assert.True(Variables.levelFail);
		Assert.True(Exists("LevelFail(Clone)"));
	}

	/// <summary>
	/// Spawns one popup button per name, without a parent popup, and runs a frame before returning,
	/// so state the listeners set on their first frame is already in place. Results come back in
	/// name order.
	/// </summary>
	static T[] Buttons<T>(params string[] names) where T : Component
	{
		T[] buttons = new T[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			buttons[i] = PopupButton<T>(names[i]);
		}
		Engine.Frame();
		return buttons;
	}

	/// <summary>
	/// Home leaves for the menu; Close restores time and removes the popup with the given tag. Each
	/// shows the closing ad.
	/// </summary>
	static void GoesHomeAndCloses(System.Action home, System.Action close, int closingAds, string popupTag)
	{
		home();
		Assert.Equal(GameManager.GameState.MAINMENU, State);
		Assert.Equal("MenuScene", LoadedLevel);
		// Stopped time and an object named and tagged popupTag give Close something to restore and
		// something to remove.
		Time.timeScale = 0;
		Add<Transform>(popupTag, popupTag);
		close();
		Assert.Equal(1f, Time.timeScale);
		// The count covers every ShowMopubAdOnLevelEnd request since the test began, so closingAds
		// includes the caller's earlier clicks, not only Home and Close.
		Assert.Equal(closingAds, SingeltonBase<AdsManager>.Instance.requests.FindAll(r => r == "ShowMopubAdOnLevelEnd").Count);
		// Destroy takes effect at the end of a frame, so the tagged object is gone only after this
		// frame.
		Engine.Frame();
		Assert.Null(GameObject.FindWithTag(popupTag));
	}

	[Fact]
	public void LevelCompletePopupUnlocksTheNextLevelAndItsButtonsGoOnRetryOrLeave()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		LevelCompleteListener[] buttons = Buttons<LevelCompleteListener>("btn_Next", "btn_Home", "btn_Retry");
		// Winning level index 0 on a first run raises the unlock count from 1 to 2, both in memory
		// and in PlayerPrefs. The event logs the level one-based, as LevelComplete1.
		Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevelsArrays0"));
		Assert.Contains("GamePlay:LevelComplete1", Analytics.events);
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(GameObject.FindWithTag("Radar"));
		// Next locks Home against a second click, restores time and moves currentLevel from 0 to 1
		// with that level's food count. The gameplay scene loads only on the following frame.
		buttons[0].onNextBtnClick();
		Assert.False(buttons[1].GetComponent<Button>().interactable);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, UserPrefs.currentLevel);
		Assert.Equal(Constants.totalFoodPerLevel[0, 1], Variables.currentMissionCount);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Engine.Frame();
		Assert.Equal("Killer_Whale_Sim2", LoadedLevel);

		// The list is cleared so that LoadedLevel reads null until Retry's delayed load, which
		// lands between 0.9 and 1.1 seconds after the click.
		Application.loadedLevels.Clear();
		buttons[2].onRetryBtnClick();
		Assert.Equal(GameManager.GameState.LOADING, State);
		Run(0.9f);
		Assert.Null(LoadedLevel);
		Run(0.2f);
		Assert.Equal("Killer_Whale_Sim2", LoadedLevel);
		GoesHomeAndCloses(buttons[1].onHomeBtnClick, buttons[0].onCloseBtnClick, 4, "LevelComplete");
	}

	[Fact]
	public void TheLastLevelHidesNextAndGoesHomeWhileReplaysUnlockNothing()
	{
		// This case has level index 17 and 18 levels unlocked. The count does not grow, Next is
		// hidden and disabled, Home moves to x = -88, and Next then goes to the main menu.
		Level(17, Constants.LevelType.ANIMAL_KILLING);
		UserPrefs.unlockLevelsArrays[0] = 18;
		LevelCompleteListener[] buttons = Buttons<LevelCompleteListener>("btn_Next", "btn_Home", "btn_Retry");
		Assert.Equal(18, UserPrefs.unlockLevelsArrays[0]);
		Assert.False(buttons[0].GetComponent<Image>().enabled);
		Assert.False(buttons[0].GetComponent<Button>().interactable);
		Assert.Equal(-88f, buttons[1].GetComponent<RectTransform>().anchoredPosition.x);
		buttons[0].onNextBtnClick();
		Assert.Equal(GameManager.GameState.MAINMENU, State);
		Assert.Equal("MenuScene", LoadedLevel);

		// Replaying level index 2 with 6 levels already unlocked must leave the count at 6.
		Engine.Reset();
		Level(2, Constants.LevelType.HUMAN_KILLING);
		UserPrefs.unlockLevelsArrays[0] = 6;
		Buttons<LevelCompleteListener>("btn_Next", "btn_Home", "btn_Retry");
		Assert.Equal(6, UserPrefs.unlockLevelsArrays[0]);
	}

	/// <summary>
	/// Sets the typewriter's serialized Text, as the prefab holds it.
	/// </summary>
	static void TypesInto(MissionTypeWriterController writer, Text text)
	{
		// levelPrintText is private, so it is set by reflection. If the field is renamed, GetField
		// returns null and this line throws NullReferenceException.
		typeof(MissionTypeWriterController).GetField("levelPrintText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(writer, text);
	}

	[Fact]
	public void PopupPrefabsOpenAsCopiesThatWorkOnTheirOwnParts()
	{
		Level(17, Constants.LevelType.ANIMAL_KILLING);
		// The buttons sit under the prefab itself, so opening LevelComplete clones them. The
		// checks read the clone's own children, laid out for the last level.
		Transform prefab = ((GameObject)Resources.Load("uGUIMenus/LevelComplete")).transform;
		foreach (string name in new[] { "btn_Next", "btn_Home", "btn_Retry" })
		{
			PopupButton<LevelCompleteListener>(name, prefab);
		}
		GameManager.Instance.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		Engine.Frame();
		Transform popup = GameObject.Find("LevelComplete(Clone)").transform;
		Assert.False(popup.Find("btn_Next").GetComponent<Image>().enabled);
		Assert.Equal(-88f, popup.Find("btn_Home").GetComponent<RectTransform>().anchoredPosition.x);

		// The writer prefab gets a Text child and a typewriter pointing at it. After 0.04 seconds
		// the clone's Text shows one character while the prefab's stays empty, so the clone writes
		// into its own copy.
		GameObject writer = (GameObject)Resources.Load("uGUIMenus/MissionTypeWriter");
		Text prefabText = Scene.Spawn("Typed", "Untagged", Vector3.zero, writer.transform, typeof(Text)).GetComponent<Text>();
		TypesInto(writer.AddComponent<MissionTypeWriterController>(), prefabText);
		Add<MissionObjective>("MissionObjective");
		Run(0.04f);
		Assert.Equal("B", GameObject.Find("MissionTypeWriter(Clone)").GetComponentInChildren<Text>().text);
		Assert.Equal("", prefabText.text);
	}

	[Fact]
	public void LevelFailRetryRemovesTheHudAndReloadsAndHomeLeaves()
	{
		Level(3, Constants.LevelType.HUMAN_KILLING);
		LevelFailListener[] buttons = Buttons<LevelFailListener>("btn_Skip", "btn_Home", "btn_Retry");
		// Failing level index 3 logs LevelFailed4, one-based like the complete event.
		Assert.Contains("GamePlay:LevelFailed4", Analytics.events);
		// Zeroing the count first makes Retry's reset to level index 3's food count visible. Retry
		// also locks Skip.
		Variables.currentMissionCount = 0;
		buttons[2].onRetryBtnClick();
		Assert.Equal(GameManager.GameState.LOADING, State);
		Assert.Equal(Constants.totalFoodPerLevel[0, 3], Variables.currentMissionCount);
		Assert.False(buttons[0].GetComponent<Button>().interactable);
		Run(1);
		Assert.Null(GameObject.FindWithTag("Hud"));
		Assert.Null(GameObject.FindWithTag("Joystick"));
		Assert.Equal("Killer_Whale_Sim2", LoadedLevel);
		GoesHomeAndCloses(buttons[1].onHomeBtnClick, buttons[0].onCloseBtnClick, 3, "LevelFail");
	}

	[Fact]
	public void SkipIsFreeForAnUnlockedLevelElseNeedsFiftyCoins()
	{
		Level(3, Constants.LevelType.HUMAN_KILLING);
		LevelFailListener skip = Buttons<LevelFailListener>("btn_Skip", "btn_Home", "btn_Retry")[0];
		// With 6 levels unlocked, skipping from level index 3 is free: currentLevel becomes 4 and
		// play resumes. Once the count drops to 5, 50 coins open LevelSkip without charging yet
		// and 49 open OutOfCoins, so 50 is the least that suffices.
		UserPrefs.unlockLevelsArrays[0] = 6;
		skip.onSkipBtnClick();
		Assert.Equal(4, UserPrefs.currentLevel);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		UserPrefs.unlockLevelsArrays[0] = 5;
		UserPrefs.totalCoins = 50;
		skip.onSkipBtnClick();
		Assert.Equal(GameManager.GameState.LEVELSKIP, State);
		Assert.True(Exists("LevelSkip(Clone)"));
		Assert.Equal(50, UserPrefs.totalCoins);
		UserPrefs.totalCoins = 49;
		skip.onSkipBtnClick();
		Assert.Equal(GameManager.GameState.OUTOFCOINS, State);
		Assert.True(Exists("OutOfCoins(Clone)"));
	}

	[Fact]
	public void PauseMenuPausesAndResumesToTheStateBefore()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		// Tagging the prefab lets its clone be found by tag, so its removal after Resume and
		// Cancel can be checked.
		TagPrefab("uGUIMenus/LevelExit", "LevelExit");
		GameManager.Instance.ChangeState(GameManager.GameState.PAUSEMENU);
		LevelExitListener resume = Buttons<LevelExitListener>("btn_Resume")[0];
		AudioSource sound = SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>();
		// Pausing sets isPaused, stops time, disables the radar and mutes the sound manager's
		// source. Resume undoes all four and returns to GAMEPLAY, the state before the pause.
		Assert.True(Variables.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(GameObject.FindWithTag("Radar").GetComponent<Radar>().enabled);
		Assert.True(sound.mute);
		resume.BtnOnClick();
		Assert.False(Variables.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(GameObject.FindWithTag("Radar").GetComponent<Radar>().enabled);
		Assert.False(sound.mute);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Engine.Frame();
		Assert.Null(GameObject.FindWithTag("LevelExit"));
		// Cancel is checked on a fresh pause and must clear isPaused and remove the popup.
		GameManager.Instance.ChangeState(GameManager.GameState.PAUSEMENU);
		Buttons<LevelExitListener>("btnCancel")[0].BtnOnClick();
		Assert.False(Variables.isPaused);
		Engine.Frame();
		Assert.Null(GameObject.FindWithTag("LevelExit"));
	}

	[Fact]
	public void PauseMenuRestartReloadsTheLevelAndHomeResetsItsState()
	{
		Level(3, Constants.LevelType.HUMAN_KILLING);
		LevelExitListener[] buttons = Buttons<LevelExitListener>("btn_Restart", "btn_Home");
		// A nonzero killCount makes Restart's reset to 0 visible, next to level index 3's food
		// count.
		Variables.killCount = 2;
		buttons[0].BtnOnClick();
		Assert.Equal("Killer_Whale_Sim2", LoadedLevel);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Assert.Equal(0, Variables.killCount);
		Assert.Equal(Constants.totalFoodPerLevel[0, 3], Variables.currentMissionCount);
		// Home must clear isHumanArea, the tutorial step and the mission count set here, while
		// rateCount keeps 1 and the HUD is disabled.
		Variables.isHumanArea = true;
		Variables.currentTutorial = 2;
		Variables.rateCount = 1;
		buttons[1].BtnOnClick();
		Assert.False(Variables.isHumanArea);
		Assert.Equal(0, Variables.currentTutorial);
		Assert.Equal(0, Variables.currentMissionCount);
		Assert.Equal(1, Variables.rateCount);
		Assert.False(Hud.enabled);
		Assert.Equal("MenuScene", LoadedLevel);
		Assert.Equal(GameManager.GameState.MAINMENU, State);
	}

	/// <summary>
	/// Builds an object with five children named child plus 1 to 5, for example Image1 to Image5.
	/// The children are switched on before the panel, so all are active in hierarchy once the panel
	/// is.
	/// </summary>
	static GameObject Panel(string name, string tag, string child, params System.Type[] childComponents)
	{
		GameObject panel = Scene.Make(name, tag, Vector3.zero, null);
		for (int i = 1; i <= 5; i++)
		{
			Scene.Make(child + i, "Untagged", Vector3.zero, panel.transform, childComponents).SetActive(true);
		}
		panel.SetActive(true);
		return panel;
	}

	[Fact]
	public void RatingWithStarsOpensTheStoreAndSavesTheRatedFlag()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		GameObject stars = Panel("StarsPanel", "StarsPanel", "Image", typeof(Toggle));
		GameObject popup = Panel("LevelRateUs", "RateUs", "Line");
		LevelRateUsListener star = Buttons<LevelRateUsListener>("btn_Star4")[0];
		// Moving the star under the popup puts it inside the popup it closes. The popup == null
		// check below relies on Object's rule that a destroyed object equals null, which
		// Assert.Null would not see.
		star.transform.parent = popup.transform;
		star.BtnOnClick();
		Assert.True(stars.transform.Find("Image4").GetComponent<Toggle>().isOn);
		Assert.False(stars.transform.Find("Image5").GetComponent<Toggle>().isOn);
		// neverRateUs is set at once. The store link and the saved rated flag arrive only within
		// the 0.5 seconds run below.
		Assert.True(Variables.neverRateUs);
		Assert.Empty(Application.openedURLs);
		Run(0.5f);
		Assert.True(UserPrefs.isRatesUS);
		Assert.Equal(1, PlayerPrefs.GetInt("isRatesUS"));
		Assert.StartsWith("market://", Assert.Single(Application.openedURLs));
		Assert.True(popup == null);
	}

	[Fact]
	public void RatePopupNeverAndCancelCloseItUnratedAndYesOnAStoreBuildOpensThatStore()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		CanvasGroup levelComplete = Add<CanvasGroup>("LevelComplete", "LevelComplete");
		foreach (string name in new[] { "btn_Never", "btn_Cancel" })
		{
			GameObject popup = Panel("LevelRateUs", "RateUs", "Line");
			// Each pass builds a new popup and hides LevelComplete. Never and Cancel must both
			// remove the popup after a frame and bring LevelComplete back to full alpha, leaving
			// the game unrated.
			levelComplete.alpha = 0;
			Buttons<LevelRateUsListener>(name)[0].BtnOnClick();
			Engine.Frame();
			Assert.True(popup == null);
			Assert.Equal(1f, levelComplete.alpha);
		}
		Assert.False(UserPrefs.isRatesUS);
		UserPrefs.isAmazonBuild = true;
		Buttons<LevelRateUsListener>("btn_Yes")[0].BtnOnClick();
		Run(0.5f);
		UserPrefs.isAmazonBuild = false;
		Assert.StartsWith("amzn://", Assert.Single(Application.openedURLs));
	}

	[Fact]
	public void RateUsControllerFillsTheStarsThenRatesAndCompletesTheLevel()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		GameObject filled = Panel("FilledStars", "Untagged", "Image");
		GameObject empty = Panel("EmptyStars", "Untagged", "Image");
		// Image3 of the filled row starts hidden. Star3 shows it and hides the third empty star
		// while the fourth stays. Within 0.5 seconds the game is rated, one link is opened and the
		// state is LEVELCOMPLETE.
		filled.transform.Find("Image3").gameObject.SetActive(false);
		Buttons<RateUsContoller>("Star3")[0].BtnOnClick();
		Assert.True(filled.transform.Find("Image3").gameObject.activeSelf);
		Assert.False(empty.transform.Find("Image3").gameObject.activeSelf);
		Assert.True(empty.transform.Find("Image4").gameObject.activeSelf);
		Run(0.5f);
		Assert.True(UserPrefs.isRatesUS);
		Assert.Single(Application.openedURLs);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
	}

	[Fact]
	public void RateConfirmationHidesLevelCompleteNoSavesRatedYesOpensTheRating()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		CanvasGroup levelComplete = Add<CanvasGroup>("LevelComplete", "LevelComplete");
		RateUsConfirmationListener confirmation = Add<RateUsConfirmationListener>("RateUsConfirmation");
		// The confirmation's first frame hides LevelComplete and disables the radar. Yes opens
		// LevelRateUs and removes the confirmation; No on a second confirmation restores
		// LevelComplete and saves isRatesUS as 1.
		Engine.Frame();
		Assert.Equal(0f, levelComplete.alpha);
		Assert.False(GameObject.FindWithTag("Radar").GetComponent<Radar>().enabled);
		confirmation.onBtnYes();
		Engine.Frame();
		Assert.True(Exists("LevelRateUs(Clone)"));
		Assert.True(confirmation == null);
		Add<RateUsConfirmationListener>("RateUsConfirmation").onBtnNo();
		Assert.Equal(1f, levelComplete.alpha);
		Assert.Equal(1, PlayerPrefs.GetInt("isRatesUS"));
	}

	[Fact]
	public void ThankYouShowsThePurchaseOrTheRestoreTextAndOkCloses()
	{
		foreach (bool restore in new[] { false, true })
		{
			// Both passes share one engine. The popup is switched on only after its images are
			// assigned, so its first frame shows the purchase image for a purchase and the
			// unlocked image for a restore. OK then removes it.
			Variables.isBtnRestoreSource = restore;
			GameObject popup = Scene.Make("LevelThankyou", "LevelThankyou", Vector3.zero, null, typeof(LevelThankyouListener));
			LevelThankyouListener listener = popup.GetComponent<LevelThankyouListener>();
			listener.successful_purchase_text = Add<Image>("Purchased");
			listener.successul_unlocked_text = Add<Image>("Unlocked");
			popup.SetActive(true);
			Engine.Frame();
			Assert.Equal(!restore, listener.successful_purchase_text.enabled);
			Assert.Equal(restore, listener.successul_unlocked_text.enabled);
			listener.OnOkBtnClick();
			Engine.Frame();
			Assert.True(popup == null);
		}
	}

	[Fact]
	public void StateChangesOpenPopupsShowAdsAndLogEvents()
	{
		GameManager game = GameManager.Instance;
		// After GameManager's first frame, MAINMENU requests one ad and GAMEPLAY a second, with
		// the two events logged in that order. A later MAINMENU after LEVELFAIL adds no ad and
		// keeps LEVELFAIL as the previous state.
		Engine.Frame();
		AdsManager ads = SingeltonBase<AdsManager>.Instance;
		game.ChangeState(GameManager.GameState.MAINMENU);
		Assert.Single(ads.requests);
		game.ChangeState(GameManager.GameState.GAMEPLAY);
		Assert.Equal(2, ads.requests.Count);
		Assert.Equal(new[] { "GameLaunch:Splash", "PlayArea:Start" }, Analytics.events);
		game.ChangeState(GameManager.GameState.LEVELFAIL);
		Assert.True(Exists("LevelFail(Clone)"));
		game.ChangeState(GameManager.GameState.MAINMENU);
		Assert.Equal(2, ads.requests.Count);
		Assert.Equal(GameManager.GameState.LEVELFAIL, game.GetPreviousGameState());
	}

	[Fact]
	public void SoundStatesReachTheSoundManagerAndSavedMuteChoicesApplyAtLaunch()
	{
		// isMusic is saved off before GameManager.Instance is first used, so launch reads it.
		// FindObjectsOfType lists sources in scene order, and by that order index 2 is muted at
		// launch and index 0 is not.
		UserPrefs.isMusic = false;
		UserPrefs.Save();
		Assert.NotNull(GameManager.Instance);
		SoundManager sound = SingeltonBase<SoundManager>.Instance;
		AudioSource[] sources = Object.FindObjectsOfType<AudioSource>();
		AudioClip bite = new AudioClip();
		// The array is sized by SoundState.NONE and only PLAYERATTACKSOUND gets a clip, so after
		// the attack and hit sounds source 0 has played only bite.
		sound.soundClips = new AudioClip[(int)GameManager.SoundState.NONE];
		sound.soundClips[(int)GameManager.SoundState.PLAYERATTACKSOUND] = bite;
		Engine.Frame();
		Assert.True(sources[2].mute);
		Assert.False(sources[0].mute);
		GameManager.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
		GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
		Assert.Equal(new[] { bite }, sources[0].played);
		GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
		Assert.True(sources[0].mute && sources[1].mute);
		GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
		Assert.False(sources[2].mute);
	}

	[Fact]
	public void CoinsAndGemsAddSubtractAndPersist()
	{
		GameManager game = GameManager.Instance;
		// Coins are 100 - 30 = 70, while coinsCollected counts only the 100 added. Gems at 5 + 1 -
		// 2 would be 4, so the AddGems(1) made with challengeState on must add 1 +
		// CHALLENGE_GEMS_REWARD.
		game.AddCoins(100);
		game.SubtractCoins(30);
		game.AddGems(5);
		Variables.challengeState = true;
		game.AddGems(1);
		game.SubtractGems(2);
		Assert.Equal(70, UserPrefs.totalCoins);
		Assert.Equal(100, UserPrefs.coinsCollected);
		Assert.Equal(4 + Constants.CHALLENGE_GEMS_REWARD, UserPrefs.totalGems);
		// Reloading from the same file must give the same totals, so they reached PlayerPrefs.
		PlayerPrefs.path = prefsFile;
		UserPrefs.Load();
		Assert.Equal(70, UserPrefs.totalCoins);
		Assert.Equal(4 + Constants.CHALLENGE_GEMS_REWARD, UserPrefs.totalGems);
	}

	[Fact]
	public void PurchasesThroughTheStoreStayUnpaidAndAPaidResultUnlocksAndThanks()
	{
		GameManager game = GameManager.Instance;
		// A purchase through the store stays unpaid here: no coins and no ad removal, with the
		// fail event logged before the try event. Restore also leaves ads on.
		game.PurchasePackage("coins");
		Assert.Equal(0, UserPrefs.totalCoins);
		Assert.False(UserPrefs.isIgnoreAds);
		Assert.Equal(new[] { "Store:IAP:Fail:0", "Store:IAP:Try:0" }, Analytics.events);
		Assert.False(Exists("LevelThankyou(Clone)"));
		game.Restore();
		Assert.False(UserPrefs.isIgnoreAds);

		// The thank-you prefab gets its listener and two images before the paid result arrives.
		// With isBtnRestoreSource on, the clone shows the unlocked image, not the purchase one.
		GameObject thanks = (GameObject)Resources.Load("uGUIMenus/LevelThankyou");
		LevelThankyouListener listener = thanks.AddComponent<LevelThankyouListener>();
		listener.successful_purchase_text = Scene.Spawn("Purchased", "Untagged", Vector3.zero, thanks.transform, typeof(Image)).GetComponent<Image>();
		listener.successul_unlocked_text = Scene.Spawn("Unlocked", "Untagged", Vector3.zero, thanks.transform, typeof(Image)).GetComponent<Image>();
		Variables.isBtnRestoreSource = true;
		game.PurchaseProductResult("coins", true, "receipt", "signature");
		Engine.Frame();
		Assert.True(UserPrefs.isIgnoreAds);
		Assert.True(UserPrefs.playerUnlockArray[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("isIgnoreAds"));
		Assert.Contains("Shop:IAP:Success", Analytics.events);
		Assert.Equal(GameManager.GameState.THANKYOU, State);
		Transform popup = GameObject.Find("LevelThankyou(Clone)").transform;
		Assert.False(popup.Find("Purchased").GetComponent<Image>().enabled);
		Assert.True(popup.Find("Unlocked").GetComponent<Image>().enabled);
	}

	[Fact]
	public void ProgressSavedInOneRunIsReadBackByTheNextRunsGameManager()
	{
		// After saving, the engine is reset, the path set again as GameTest's constructor does,
		// and the in-memory coins and level zeroed, so the checked values must come from the file.
		// isMusic was never changed and keeps its first-run true.
		UserPrefs.totalCoins = 120;
		UserPrefs.currentLevel = 4;
		UserPrefs.unlockLevelsArrays[0] = 5;
		UserPrefs.isTutorialFinished = true;
		UserPrefs.isSound = false;
		UserPrefs.isFirstTimeBiteMove = false;
		UserPrefs.Save();
		Engine.Reset();
		PlayerPrefs.path = prefsFile;
		UserPrefs.totalCoins = 0;
		UserPrefs.currentLevel = 0;
		Assert.NotNull(GameManager.Instance);
		Assert.Equal(120, UserPrefs.totalCoins);
		Assert.Equal(4, UserPrefs.currentLevel);
		Assert.Equal(5, UserPrefs.unlockLevelsArrays[0]);
		Assert.True(UserPrefs.isTutorialFinished);
		Assert.False(UserPrefs.isSound);
		Assert.False(UserPrefs.isFirstTimeBiteMove);
		Assert.True(UserPrefs.isMusic);
	}

	[Fact]
	public void AFirstRunStartsWithSoundOnAndLevelOneOfEpisodeOneUnlocked()
	{
		// On a first run, sound and music are on and the player is at level index 0 of episode 1,
		// with one level and the first episode unlocked. The first-time hints are still pending
		// and there are no coins.
		Assert.NotNull(GameManager.Instance);
		Assert.True(UserPrefs.isSound && UserPrefs.isMusic);
		Assert.Equal(0, UserPrefs.currentLevel);
		Assert.Equal(1, UserPrefs.currentEpisode);
		Assert.Equal(1, UserPrefs.unlockLevelsArrays[0]);
		Assert.True(UserPrefs.episodeUnlockArray[0]);
		Assert.True(UserPrefs.isFirstTimeBiteMove && UserPrefs.isFirstTimeGrabMove && UserPrefs.isFirstTimeJoystickMove);
		Assert.False(UserPrefs.isTutorialFinished || UserPrefs.isAmazonBuild || UserPrefs.isRatesUS);
		Assert.Equal(0, UserPrefs.totalCoins);
	}

	[Fact]
	public void TheMissionIsTypedACharacterEveryFifteenHundredthsAndCancelStartsPlay()
	{
		Level(0, Constants.LevelType.HUMAN_KILLING);
		Add<MissionObjective>("MissionObjective");
		// Both objects are switched on only after their Text is assigned; the typewriter's private
		// Text goes in through TypesInto.
		GameObject display = Scene.Make("Goal", "Untagged", Vector3.zero, null, typeof(MissionObjectiveDisplay));
		display.GetComponent<MissionObjectiveDisplay>().missionObjective = Add<Text>("GoalText");
		display.SetActive(true);
		GameObject panel = Scene.Make("MissionTypeWriter", "LevelStart", Vector3.zero, null, typeof(MissionTypeWriterController));
		Text typed = Add<Text>("Typed");
		TypesInto(panel.GetComponent<MissionTypeWriterController>(), typed);
		panel.SetActive(true);
		Engine.Frame();
		// After one frame the goal text is set and one character is typed. The next 0.3 seconds
		// add two more, so the typewriter adds one character per 0.15 seconds.
		Assert.Equal("Your food is escaping \n towards beach.", display.GetComponent<MissionObjectiveDisplay>().missionObjective.text);
		Assert.True(Exists("MissionTypeWriter(Clone)"));
		Assert.Equal("Y", typed.text);
		Run(0.3f);
		Assert.Equal("You", typed.text);

		// Cancel requests an ad, allows the tutorial, shows the HUD's swim tutorial and turns
		// camera follow back on. The LevelStart object is gone after the next frame.
		panel.GetComponent<MissionTypeWriterController>().OnBtnCancel();
		Assert.Contains("RequestForMopubAd", SingeltonBase<AdsManager>.Instance.requests);
		Assert.True(Variables.allowTutorial);
		Assert.True(GameObject.FindWithTag("Hud").transform.Find("SwimTutorial").gameObject.activeSelf);
		Assert.True(Camera.main.GetComponent<SmoothFollow>().enabled);
		Engine.Frame();
		Assert.Null(GameObject.FindWithTag("LevelStart"));
	}
}
