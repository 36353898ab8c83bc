/*
 * Handles the rate-us dialog's buttons by dispatching on the clicked object's name. Never and
 * Cancel log their choice, restore the level-complete panel's opacity if that panel exists, and
 * close the dialog. Yes and every star button schedule RateUs half a second later, which logs the
 * choice, saves the rated flag, opens the store page and closes the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelRateUsListener : MonoBehaviour
{
	private GameObject starsPanel;

	private void Start()
	{
		starsPanel = GameObject.FindWithTag("StarsPanel");
		if (base.gameObject.name.Equals("btn_Never"))
		{
			SingeltonBase<SubMenuManager>.Instance.EnableBackground();
		}
	}

	public void BtnOnClick()
	{
		if (base.name.Equals("btn_Never"))
		{
			if ((bool)GameObject.FindGameObjectWithTag("LevelComplete"))
			{
				GameObject.FindGameObjectWithTag("LevelComplete").GetComponent<CanvasGroup>().alpha = 1f;
			}
			SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Later");
			UnityEngine.Object.Destroy(GameObject.FindWithTag("RateUs"));
		}
		else if (base.name.Equals("btn_Cancel"))
		{
			if ((bool)GameObject.FindGameObjectWithTag("LevelComplete"))
			{
				GameObject.FindGameObjectWithTag("LevelComplete").GetComponent<CanvasGroup>().alpha = 1f;
			}
			SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Cancel");
			UnityEngine.Object.Destroy(GameObject.FindWithTag("RateUs"));
		}
		else if (base.name.Equals("btn_Yes"))
		{
			// Invoke calls RateUs by name after 0.5 seconds of scaled time; neverRateUs is set at
			// once, before that call.
			Invoke("RateUs", 0.5f);
			Variables.neverRateUs = true;
		}
		else
		{
			string text = base.name;
			// A star button's name ends in its rating digit: a name ending in "4" turns on toggles
			// Image1 to Image4. char.GetNumericValue gives -1 for a non-digit, so the loop then
			// runs zero times.
			int num = (int)char.GetNumericValue(text[text.Length - 1]);
			for (int i = 1; i <= num; i++)
			{
				string text2 = "Image" + i;
				starsPanel.transform.FindChild(text2).gameObject.GetComponent<Toggle>().isOn = true;
			}
			Invoke("RateUs", 0.5f);
			Variables.neverRateUs = true;
		}
	}

	private void RateUs()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Rate");
		UserPrefs.isRatesUS = true;
		UserPrefs.Save();
		// The build flag chooses which store app the link opens.
		if (UserPrefs.isAmazonBuild)
		{
			Application.OpenURL("amzn://apps/android?p=com.brilaro.angry.shark2016");
		}
		else
		{
			Application.OpenURL("market://details?id=com.brilaro.angry.shark2016");
		}
		if ((bool)GameObject.FindGameObjectWithTag("LevelComplete"))
		{
			GameObject.FindGameObjectWithTag("LevelComplete").GetComponent<CanvasGroup>().alpha = 1f;
		}
		// The dialog is destroyed only after the store link opens, and assets it used are then
		// released.
		UnityEngine.Object.Destroy(GameObject.FindWithTag("RateUs"));
		Resources.UnloadUnusedAssets();
	}

	private void sendRateUsCall()
	{
		Debug.Log("sendRateUsCall");
		Application.OpenURL("market://details?id=com.brilaro.angry.shark2016");
	}
}
