using System.Collections;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	private const string gamePlayScene = "Killer_Whale_Sim2";

	// This game has no vehicle menu.
	public bool isVehicleMenuPresent = false;

	/// <summary>
	/// Loads the gameplay scene after the delay. The load is scheduled on this lasting object, so it
	/// still happens when the popup that started the coroutine is destroyed first.
	/// </summary>
	public IEnumerator LoadScene(float delay)
	{
		Invoke("LoadGamePlayScene", delay);
		yield break;
	}

	private void LoadGamePlayScene()
	{
		Application.LoadLevel(gamePlayScene);
	}

	/// <summary>
	/// Opens the thank-you popup for a purchase.
	/// </summary>
	public void PurchaseProductResult(string package, bool result)
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.THANKYOU);
	}
}
