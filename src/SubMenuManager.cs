using UnityEngine;

/// <summary>
/// Opens the popup of each game state that has one.
/// </summary>
public class SubMenuManager : MonoBehaviour
{
	private const string menusPath = "uGUIMenus/";

	private GameObject background;

	public void SwitchMenu(GameManager.GameState state)
	{
		string menu = null;
		switch (state)
		{
			case GameManager.GameState.LEVELCOMPLETE:
				menu = "LevelComplete";
				break;
			case GameManager.GameState.LEVELFAIL:
				menu = "LevelFail";
				break;
			case GameManager.GameState.LEVELSKIP:
				menu = "LevelSkip";
				break;
			case GameManager.GameState.OUTOFCOINS:
				menu = "OutOfCoins";
				break;
			case GameManager.GameState.THANKYOU:
				menu = "LevelThankyou";
				break;
			case GameManager.GameState.PAUSEMENU:
				menu = "LevelExit";
				break;
		}
		if (menu != null)
		{
			Instantiate(Resources.Load(menusPath + menu));
		}
	}

	/// <summary>
	/// Shows the dimmed background behind a popup.
	/// </summary>
	public void EnableBackground()
	{
		if (background == null)
		{
			background = (GameObject)Instantiate(Resources.Load(menusPath + "Background"));
		}
		background.SetActive(true);
	}
}
