/*
 * Handles a star button in the rating popup by filling the stars up to the clicked one. After half
 * a second it logs an event, opens the store page for the build type, marks rating as done, closes
 * the popup and returns the game to level complete.
 */
using UnityEngine;

public class RateUsContoller : MonoBehaviour
{
		GameObject filledStarsPanel;
		GameObject emptyStarsPanel;

		void Start ()
		{
				filledStarsPanel = GameObject.Find ("FilledStars");
				emptyStarsPanel = GameObject.Find ("EmptyStars");
		}

		void Update ()
		{



		}
		
		public void BtnOnClick ()
		{
		
				string tempStarNo = this.name;
				
				// The star count is the last character of this object's name, so a name ending in
				// 3 shows filled Image1 to Image3 and hides the matching empty ones. A non-digit
				// gives -1, and then no star changes.
				int starNo = ((int)(char.GetNumericValue (tempStarNo [tempStarNo.Length - 1])));
				for (int i=1; i<=starNo; i++) {
						string starName = "Image" + i.ToString ();
						filledStarsPanel.transform.FindChild (starName).gameObject.SetActive (true);
				}
				for (int i=1; i<=starNo; i++) {
						string starName = "Image" + i.ToString ();
						emptyStarsPanel.transform.FindChild (starName).gameObject.SetActive (false);
				}

				Invoke ("RateUs", 0.5f);
				Variables.neverRateUs = true;
		
		}
		
		void RateUs ()
		{
				SingeltonBase<GAManager>.Instance.LogDesignEvent ("RateUS:Rate");

				if (UserPrefs.isAmazonBuild) {
						Application.OpenURL ("amzn://apps/android?p=com.brilaro.angry.shark2016");
				} else {
						Application.OpenURL ("market://details?id=com.brilaro.angry.shark2016");
				}

				UserPrefs.isRatesUS = true;
				Destroy (GameObject.FindWithTag ("RateUs"));
				Resources.UnloadUnusedAssets ();
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);

		}
		void sendRateUsCall ()
		{
				Debug.Log ("sendRateUsCall");

				Application.OpenURL ("market://details?id=com.brilaro.angry.shark2016");
		}
}
