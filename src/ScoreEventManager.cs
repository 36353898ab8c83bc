/*
 * Shows and hides a HUD event banner by changing the alpha of a canvas group. Start hides the
 * banner, and ratRunEvent shows the rat message and hides it again after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreEventManager : SingletonForScripts<ScoreEventManager>
{
	private const float eventPanelTime = 4.0f;
	public CanvasGroup eventCanvasGroup;
    public Text eventText;

	void Start () 
	{

			eventCanvasGroup = GameObject.FindWithTag("bg_Event").GetComponent<CanvasGroup> ();
       
		eventText = GameObject.FindWithTag ("lbl_EventDescription").GetComponent<Text> ();
   
		hideEventPanel();
	}

	public void showEventPanel()
	{
       
			// The canvas group is looked up again along Hud/TopCenter/bg_Event each time,
			// replacing the one found in Start.
			eventCanvasGroup = GameObject.FindWithTag("Hud").transform.FindChild("TopCenter").FindChild("bg_Event").GetComponent<CanvasGroup>();

		eventCanvasGroup.alpha = 1.0f;
	}

	public void HideScore()
	{
		// Invoke names the method as a string, so renaming hideEventPanel would silently stop this
		// two-second hide.
		Invoke ("hideEventPanel", 2.0f);
	}

	public void hideEventPanel()
	{
      
			eventCanvasGroup = GameObject.FindWithTag("Hud").transform.FindChild("TopCenter").FindChild("bg_Event").GetComponent<CanvasGroup>();

		eventCanvasGroup.alpha = 0.0f;
	}

	public void ratRunEvent()
	{
		showEventPanel();
		GameObject.FindWithTag("lbl_EventDescription").GetComponent<Text>().text = "<size=40><color=red>CATCH THE </color></size><size=70><color=yellow>RAT</color></size>";

		// The banner stays visible for eventPanelTime, 4 seconds, twice as long as HideScore
		// waits.
		Invoke ("hideEventPanel", eventPanelTime);
	}

}
