/*
 * Pulses a CanvasGroup's alpha between about 0.2 and 0.8 while startFade is set, and holds it at 0
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeedPlayerController : MonoBehaviour {

	CanvasGroup canvas_group;
	float fadeFactor = 0.8f;
	bool fadein;
	bool fadeout;
	public bool startFade;

	// Use this for initialization
	void Start () 
	{
		canvas_group = GetComponent<CanvasGroup>();
		fadein = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if(startFade)
		{
			if(fadeout)
			{
				// At 0.8 per second, a swing from 0.8 down to 0.2 takes about 0.75 seconds before
				// the direction flips.
				canvas_group.alpha -= Time.deltaTime * fadeFactor;
				fadein =false;
				if(canvas_group.alpha < 0.2f)
				{
					fadein = true;
					fadeout =false;
				}
			}
			else 
			{
				canvas_group.alpha += Time.deltaTime * fadeFactor;
				fadeout=false;
				if(canvas_group.alpha > 0.8f)
				{
					fadeout = true;
					fadein =false;
				}
			}
		}
		else {
			canvas_group.alpha = 0;
		}
		
	}
		
}
