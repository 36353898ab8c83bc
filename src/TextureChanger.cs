using UnityEngine;

public class TextureChanger : MonoBehaviour
{
	// The boss's textures as it is hurt, the last on death.
	public Texture[] textures;

	public void changeTexture(int index)
	{
		GetComponent<Renderer>().material.mainTexture = textures[index];
	}
}
