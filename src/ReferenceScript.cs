/*
 * Keeps an inspector-assigned sprite list; GetSprite does a linear search by exact name and
 * returns the first match, or null.
 */
using UnityEngine;

public class ReferenceScript : MonoBehaviour 
{
	public Sprite[] sprites;

	private void DestroyMainMenu()
	{
		Object.Destroy (GameObject.FindWithTag ("MainMenu"));
	}
	internal Sprite GetSprite(string name)
	{
		for(int i = 0; i < sprites.Length; i++)
		{
			if(sprites[i].name.Equals(name))
			{
				return sprites [i];
			}
		}
		return null;
	}
}
