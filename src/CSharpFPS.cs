using UnityEngine;
using UnityEngine.UI;
public class CSharpFPS : MonoBehaviour 
{
	public float updateInterval = 0.5F;
	
	private float accum   = 0; // FPS accumulated over the interval
	private float frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	Text fps;
	
	void  Start()
	{
		fps = GetComponent<Text>();
		if( !fps )
		{
			print("FramesPerSecond needs a GUIText component!");
			return;
		}
		Application.targetFrameRate = 60;
		timeleft = updateInterval;  
	}
	
	void  Update()
	{
		timeleft -= Time.deltaTime;
		// Sums per-frame FPS scaled by timeScale, so at half speed the readout shows half the real
		// rate.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			fps.text = "FPS = " + (accum/frames).ToString("f2");

			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
