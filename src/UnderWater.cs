/*
 * Switches underwater effects on and off as this object's height crosses underwaterLevel. Start
 * saves the scene's fog settings, skybox and camera background. LateUpdate plays two child
 * particle systems and applies the underwater fog and background below the level, and restores the
 * saved settings above it. isUnderWaterFog makes each switch happen once per crossing rather than
 * on every frame.
 */
using UnityEngine;

public class UnderWater : MonoBehaviour
{
	public int underwaterLevel = 0;

	private bool underSurface;
	private ParticleSystem underWaterBubbles;
	private ParticleSystem underWaterSpecs;
	private Transform cameraTransform;
	private bool defaultFog;
	private Color defaultFogColor;
	private float defaultFogDensity;
	private Material defaultSkybox;
	private Material noSkybox;
	private Color underWaterFog;
	private Color defaultBackgroundColor;
	private bool  isUnderWaterFog;
	
	void Start () 
	{
		underWaterBubbles = transform.GetChild(0).GetComponent<ParticleSystem>();
		underWaterSpecs = transform.GetChild(1).GetComponent<ParticleSystem>();
		underWaterFog = new Color(11f/255f, 49f/255, 68f/255);
		defaultFog = RenderSettings.fog;
		defaultFogColor = RenderSettings.fogColor;
		// The fog colour is changed here already, but fog stays on or off as before until the
		// object first goes below the level.
		RenderSettings.fogColor = underWaterFog;
		defaultFogDensity = RenderSettings.fogDensity;
		defaultSkybox = RenderSettings.skybox;
		defaultBackgroundColor = Camera.main.backgroundColor;
		cameraTransform = transform;
		isUnderWaterFog = false;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		// The comparison is strict, so a height exactly at underwaterLevel counts as above water.
		if(cameraTransform.position.y < underwaterLevel)
		{
			if(!underWaterBubbles.isPlaying)
			{
				underWaterBubbles.Play();
				underWaterSpecs.Play();
			}

			if(!isUnderWaterFog)
			{
				isUnderWaterFog = true;
				RenderSettings.fog = true;
				RenderSettings.fogColor = underWaterFog;
				RenderSettings.fogDensity = 0.005f;
				// noSkybox is not assigned anywhere here, so this clears the skybox.
				RenderSettings.skybox = noSkybox;
				Camera.main.backgroundColor = underWaterFog;
			}
		}
		else
		{
			// Only the bubbles' state is checked; the specs are stopped and cleared along with
			// them.
			if(!underWaterBubbles.isStopped)
			{
				
				underWaterBubbles.Stop();
				underWaterBubbles.Clear();
				underWaterSpecs.Stop();
				underWaterSpecs.Clear();
			}

			if(isUnderWaterFog)
			{
				isUnderWaterFog = false;
				RenderSettings.fog = defaultFog;
				RenderSettings.fogColor = defaultFogColor;
				RenderSettings.fogDensity = defaultFogDensity;
				RenderSettings.skybox = defaultSkybox;
				Camera.main.backgroundColor = defaultBackgroundColor;
			}

		}
	}
}
