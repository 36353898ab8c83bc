using UnityEngine;

public class WaterSurfaceEffect : MonoBehaviour 
{
	// Speed of wave
	public float waveSpeed;

	Renderer rend;
	float offset;
	
	void Awake()
	{
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		// Offset grows with time without bound; the texture wraps, so only the fractional part
		// shows.
		offset = Time.time * waveSpeed;
		// Renderer.material makes a per-object material copy on first access.
		rend.material.mainTextureOffset = new Vector2 (0, offset);
	}
}
