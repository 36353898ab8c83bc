using UnityEngine;

/// <summary>
/// Base of the NPC scripts: the references they move and animate, and the player they react to.
/// </summary>
public class NPC : MonoBehaviour
{
	protected GameObject NPCObject;
	protected Transform NPCTransform;
	protected Rigidbody NPCRigidbody;
	protected NPCAnimation NPCAnim;

	protected GameObject playerObject;
	protected Transform playerTransform;

	public void initializeComponents()
	{
		initializeBoatsComponents();
		NPCAnim = new NPCAnimation(GetComponent<Animator>());
	}

	/// <summary>
	/// For boats, dolphins and fish, which have no animator.
	/// </summary>
	public void initializeBoatsComponents()
	{
		NPCObject = gameObject;
		NPCTransform = transform;
		NPCRigidbody = GetComponent<Rigidbody>();
	}

	public void getPlayer()
	{
		playerObject = GameObject.FindWithTag("Player");
		playerTransform = playerObject.transform;
	}

	public virtual void navigate()
	{
	}
}
