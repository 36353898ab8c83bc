/*
 * Runs the Animator found on this object or a parent only while this object's renderer is visible
 * to some camera.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0618
using UnityEngine;

public class ComponentHandler : MonoBehaviour {

	private Animator anim;
	
	void Awake () {
		
		anim = gameObject.transform.GetComponentInParent<Animator>();
		
	}
	
	void OnBecameVisible() {
		
		anim.enabled = true;
		
	}
	
	void OnBecameInvisible() {
		
		anim.enabled = false;
		
	}
	
}
