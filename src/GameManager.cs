/*
 * Acts as the single game-wide controller for screen flow, sound flags, currency and in-app
 * purchases. ChangeState(GameState) records the previous and current state, may show a rate-us
 * prompt, asks SubMenuManager to switch menus, and then triggers ads or analytics for the new
 * state. ChangeState(SoundState) stores the sound state and then calls SoundManager. Currency
 * helpers change UserPrefs totals and save after every change. A successful purchase grants the
 * matching package and notifies MenuManager.
 */
using System;
using UnityEngine;

public class GameManager : SingeltonBase<GameManager>
{
	public delegate void StateHandler(GameState state);

	public enum GameState
	{
		INTRO,
		MAINMENU,
		EPISODEMENU,
		LEVELSELECTIONMENU,
		VEHICLESELECTIONMENU,
		CAMERAROTATION,
		CRASHED,
		TIMEOVER,
		PAUSED,
		GAMEPLAY,
		RATEUS,
		OUTOFCOINS,
		STORE,
		LEVELCOMPLETE,
		LEVELFAIL,
		LEVELSKIP,
		LEVELSETTINGS,
		PAUSEMENU,
		THANKYOU,
		EPISODEUNLOCK,
		LOADING,
		REWARDMENU,
		UNLOCKALLLEVELS,
		LOCKEDLEVELUNLOCK,
		DOOROPENED,
		TUTORIAL,
		DOORCLOSED,
		ATTACKINSTRUCTIONS,
		Escape,
		EVOLVEMENU,
		FAMILYMENU,
		PLAYERSELECTIONMENU,
		BUYMOREHINTS
	}

	public enum SoundState
	{
		BUTTONCLICKSOUND,
		MUTESOUND,
		UNMUTESOUND,
		MENUSOUND,
		QUESTCOMPLETIONSOUND,
		LEVELUPSOUND,
		STINGBOMBSOUND,
		PREYEATSOUND,
		PLAYERATTACKSOUND,
		DIGSOUND,
		PLAYERRUNSOUND,
		PLAYERDEATHSOUND,
		WATERSPLASHSOUND,
		PLAYERHEALTHDOWNSOUND,
		PREYATTACKSOUND,
		PREYDEATHSOUND,
		MUTEMUSIC,
		UNMUTEMUSIC,
		HITSOUND,
		UPGRADESOUND,
		THUNDERSOUND,
		RUNSOUND,
		NIGHTBGSOUND,
		GAMEPLAYSOUND,
		JUMPSPLASHSOUND,
		NONE,
	}

	/// <summary>
	/// Written only by SetGameState, so it always holds the state that was current just before the
	/// last game-state change.
	/// </summary>
	private GameState previousGameState;
	private GameState currentGameState;
	private SoundState currentSoundState;
	/// <summary>
	/// Stays true until the first MAINMENU entry shows an ad, so the first main menu after launch
	/// always gets one.
	/// </summary>
	bool gameLaunch = true;
	/// <summary>
	/// Counts GAMEPLAY entries since the last rate-us prompt; the prompt fires only when this
	/// equals 2 at the moment MAINMENU is entered.
	/// </summary>
	int RateUsCount;
	public event StateHandler OnStateChange;

	void Awake()
	{
		// Loads in Awake so the music and sound flags are populated before Start reads them.
		UserPrefs.Load();
	}

	void Start()
	{
		Constants.AdsCounter = 0;
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GameLaunch:Splash");
		// Saved mute preferences are reapplied through ChangeState, so each one also goes through
		// SoundManager.PlaySound.
		if (UserPrefs.isMusic == false)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(SoundState.MUTEMUSIC);
		}
		if (UserPrefs.isSound == false)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(SoundState.MUTESOUND);

		}
	}

	void Update()
	{
		
	}

	public GameState GetCurrentGameState()
	{
		return currentGameState;
	}

	public GameState GetPreviousGameState()
	{
		return previousGameState;
	}

	public SoundState GetSoundState()
	{
		return currentSoundState;
	}

	private void SetGameState(GameState state)
	{
		// Re-entering the same state still shifts it, e.g. GAMEPLAY then GAMEPLAY leaves previous
		// as GAMEPLAY.
		this.previousGameState = currentGameState;
		this.currentGameState = state;
	}

	private void SetSoundState(SoundState state)
	{
		this.currentSoundState = state;
	}
	private void InstRateUs()
	{
		UnityEngine.Object.Instantiate(Resources.Load("uGUIMenus/LevelRateUs"));
	}

	public void ChangeState(GameState state)
	{
		SetGameState(state);
		// Example: two GAMEPLAY entries followed by MAINMENU, with isRatesUS false, reset the
		// count to 0 and load the LevelRateUs prefab.
		if ((RateUsCount == 2) && (state == GameState.MAINMENU) && (UserPrefs.isRatesUS == false))
		{
			RateUsCount = 0;
			InstRateUs();
		}
		// The menu switch happens for every state, before the per-state ad and analytics work
		// below.
		SingeltonBase<SubMenuManager>.Instance.SwitchMenu(state);
		switch (currentGameState)
		{
			case GameState.INTRO:
				{
					break;
				}
			case GameState.MAINMENU:
				{
					// From GAMEPLAY, PAUSEMENU or PLAYERSELECTIONMENU back to MAINMENU an ad is
					// shown; from EPISODEMENU it is not, except on the first launch.
					if ((SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameState.PLAYERSELECTIONMENU) ||
						(SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameState.PAUSEMENU) ||
						(gameLaunch == true) ||
						(SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameState.GAMEPLAY))
					{
						SingeltonBase<AdsManager>.Instance.DisplayAd();
						gameLaunch = false;
					}
					break;
				}
			case GameState.TIMEOVER:
				{
					break;
				}
			case GameState.PAUSED:
				{
					break;
				}
			case GameState.LEVELCOMPLETE:
				{
					break;
				}
			case GameState.GAMEPLAY:
				{
					// Every entry into gameplay counts toward the rate-us prompt, logs a start
					// event and requests an ad.
					RateUsCount++;
					SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayArea:Start");
					SingeltonBase<AdsManager>.Instance.DisplayAd();
					break;
				}
			case GameState.CRASHED:
				{
					break;
				}
		}
	}

	public void ChangeState(SoundState soundState)
	{
		// The state is stored before PlaySound, which is called with no argument of its own.
		SetSoundState(soundState);
		SingeltonBase<SoundManager>.Instance.PlaySound();
	}

	public void ChangeState(SoundState soundState, GameState gameState)
	{
		// Sound is applied first, then the game state transition.
		ChangeState(soundState);
		ChangeState(gameState);
	}

	public void PurchasePackage(string package)
	{
		SingeltonBase<StoreManager>.Instance.PurchasePackage(package);

		// The try event carries the integer from GetPackagePrice, which is 0 for an unknown
		// package.
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:IAP:Try:" + GetPackagePrice(package));
	}

	public void Restore()
	{
		SingeltonBase<StoreManager>.Instance.RestoreCompletedTransactions();
	}

	public void AddCoins(int coins)
	{
		// Adds to both the spendable total and the lifetime collected count, then saves on every
		// call.
		UserPrefs.totalCoins += coins;
		UserPrefs.coinsCollected += coins;
		UserPrefs.Save();
	}

	public void AddGems(int gems)
	{
		// The challenge bonus is added on each call while challengeState is true, even for
		// AddGems(0); a coins2000 purchase during a challenge therefore also grants
		// CHALLENGE_GEMS_REWARD gems.
		if (Variables.challengeState == true)
		{
			UserPrefs.totalGems += Constants.CHALLENGE_GEMS_REWARD;
		}
		UserPrefs.totalGems += gems;
		UserPrefs.gemsCollected += gems;
		UserPrefs.Save();
	}

	public void SubtractCoins(int coins)
	{
		// No lower bound is enforced here; callers must check the balance first.
		UserPrefs.totalCoins -= coins;
		UserPrefs.Save();
	}

	public void SubtractGems(int gems)
	{
		UserPrefs.totalGems -= gems;
		UserPrefs.Save();
	}

	public void PurchaseProductResult(string package, bool result, string purchaseData, string signature)
	{
		// Both logging calls run for success and failure; only a successful result changes
		// UserPrefs or notifies MenuManager.
		LogGAEvent(package, result, purchaseData, signature);
		LogResourceEvent(package);

		if (result == true)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Shop:IAP:Success");
			// Set for any successful purchase, including an unrecognized package id that grants no
			// currency.
			UserPrefs.isIgnoreAds = true;
			SingeltonBase<SoundManager>.Instance.PlaySound();
			if (package == "com.brilaro.mermaid.coins2000")
			{
				// The currentPackage values record what was granted, so they match the amounts
				// passed to AddCoins and AddGems.
				Variables.currentPackageCoins = 2000;
				Variables.currentPackageGems = 0;
				AddCoins(2000);
				AddGems(0);
				UserPrefs.isCoinsPurchsed = true;
			}
			else if (package == "com.brilaro.mermaid.coins2500gems8")
			{
				Variables.currentPackageCoins = 2500;
				Variables.currentPackageGems = 8;
				AddCoins(2500);
				AddGems(8);
				UserPrefs.isCoinsPurchsed = true;
			}
			else if (package == "com.brilaro.mermaid.coins6500")
			{
				Variables.currentPackageCoins = 6000;
				Variables.currentPackageGems = 0;
				AddCoins(6000);
				AddGems(0);
				UserPrefs.isCoinsPurchsed = true;
			}
			else if (package == "com.brilaro.mermaid.gems35")
			{
				Variables.currentPackageCoins = 0;
				Variables.currentPackageGems = 35;
				AddCoins(0);
				AddGems(35);
				UserPrefs.isCoinsPurchsed = true;
			}
			else if (package == "com.brilaro.mermaid.coins7500gems45")
			{
				Variables.currentPackageCoins = 7500;
				Variables.currentPackageGems = 45;
				AddCoins(7500);
				AddGems(45);
				UserPrefs.isCoinsPurchsed = true;
			}
			else if (package == "com.brilaro.mermaid.vgpseatreasure")
			{
				Variables.currentPackageCoins = 7500;
				Variables.currentPackageGems = 45;
				AddCoins(7500);
				AddGems(45);
				UserPrefs.isCoinsPurchsed = true;
			}

			// Every player slot is unlocked on any successful purchase, whatever package was
			// bought.
			for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)
			{
				UserPrefs.playerUnlockArray[i] = true;
			}

			UserPrefs.Save();

			// MenuManager is told only on success, after the save.
			SingeltonBase<MenuManager>.Instance.PurchaseProductResult(package, result);
		}
	}

	private void LogGAEvent(string package, bool result, string purchaseData, string signature)
	{
		if (result == true)
		{
			// On success the package price is logged as the amount of a business event along with
			// the purchase data and signature; on failure a design event is logged instead.
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(GetPackagePrice(package), "COINSGEMS", null, purchaseData, signature);
		}
		else
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:IAP:Fail:" + GetPackagePrice(package));
		}
	}

	private void LogResourceEvent(string packageID)
	{
		int gems = 0;
		int coins = 0;
		if (packageID == "com.brilaro.mermaid.coins2000")
		{
			gems = 0;
			coins = 2000;
		}
		else if (packageID == "com.brilaro.mermaid.coins2500gems8")
		{
			gems = 8;
			coins = 2500;
		}
		else if (packageID == "com.brilaro.mermaid.coins6500")
		{
			gems = 0;
			coins = 6000;
		}
		else if (packageID == "com.brilaro.mermaid.gems35")
		{
			gems = 35;
			coins = 0;
		}
		else if (packageID == "com.brilaro.mermaid.coins7500gems45")
		{
			gems = 45;
			coins = 7500;
		}
		else if (packageID == "com.brilaro.mermaid.vgpseatreasure")
		{
			gems = 45;
			coins = 7500;
		}
	}

	private int GetPackagePrice(string package)
	{
		int price = 0;
		if (package == "com.brilaro.mermaid.coins2000")
		{
			price = 99;
		}
		else if (package == "com.brilaro.mermaid.coins2500gems8")
		{
			price = 99;
		}
		else if (package == "com.brilaro.mermaid.coins6500")
		{
			price = 299;
		}
		else if (package == "com.brilaro.mermaid.gems35")
		{
			price = 499;
		}
		else if (package == "com.brilaro.mermaid.coins7500gems45")
		{
			price = 999;
		}
		else if (package == "com.brilaro.mermaid.vgpseatreasure")
		{
			price = 799;
		}
		// Unrecognized package ids fall through every branch and return 0.
		return price;
	}

	public void AddTime(float time)
	{
		// Forwards the value by SendMessage to the object tagged Thumb; FindWithTag returns null
		// when no such object exists, so the call then throws.
		GameObject.FindWithTag("Thumb").SendMessage("AddTime", time);
	}

	public void ShowTime(int price)
	{
		// Passes the integer argument unchanged to ScaledTimerText on the object tagged TimerText.
		GameObject.FindWithTag("TimerText").SendMessage("ScaledTimerText", price);
	}
}
