using UnityEngine;

public class Collectible : MonoBehaviour 
{
	/// <summary>
	/// SphereCollider for collecting collectible and as trigger for collectible success
	/// </summary>
	protected SphereCollider collectibleCollider;

	/// <summary>
	/// Value of currency associated with the collectible
	/// </summary>
	protected int currencyValue;

	/// <summary>
	/// Rotationfactor of the collectible.
	/// 80degree/sec for each collectible
	/// </summary>
	protected int rotationfactor;
	

	public virtual void showEffect()
	{

	}

	/// <summary>
	/// Must run before accessCollider is read; until then the collider reference is null.
	/// </summary>
	public void initializeParameters(int value)
	{
		collectibleCollider = GetComponent<SphereCollider>();
		rotationfactor = 80;
		currencyValue = value;
	}

	/// <summary>
	/// Gets the collider so that it can be disabled when caught once
	/// </summary>
	/// <value>The access collider.</value>
	public SphereCollider accessCollider
	{
		get
		{
			return collectibleCollider;
		}
	}

}
