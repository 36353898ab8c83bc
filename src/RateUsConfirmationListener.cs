/*
 * A rate-us confirmation popup that hides the level-complete panel while it is open. Yes swaps in
 * the rating popup, and No marks rating as done, saves and shows the panel again.
 */
using UnityEngine;

public class RateUsConfirmationListener : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if (GameObject.FindGameObjectWithTag ("LevelComplete")) {
			// Setting alpha to 0 hides the panel without deactivating it, so onBtnNo can bring it
			// back.
			GameObject.FindGameObjectWithTag ("LevelComplete").GetComponent<CanvasGroup> ().alpha = 0;
		}
	}


	void Start () {
		if (GameObject.FindWithTag ("Radar")) {
			FindObjectOfType<Radar> ().enabled = false;
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public void onBtnYes () {

		Instantiate (Resources.Load ("uGUIMenus/LevelRateUs"));


		Destroy (gameObject);

	}

	public void onBtnNo () {


		UserPrefs.isRatesUS = true;
		UserPrefs.Save ();
				if (GameObject.FindGameObjectWithTag ("LevelComplete")) {
						GameObject.FindGameObjectWithTag ("LevelComplete").GetComponent<CanvasGroup> ().alpha = 1;
				}

		Destroy (gameObject);
	}
}
