/*
 * On start, gathers the colliders within 150 units of the Player-tagged object and keeps those
 * that carry an NPC component and whose names lack the TropicalFishGroup marker.
 */
using UnityEngine;

public class NPCManager : MonoBehaviour {

    const float detectionSphereRadius = 150;

    const string tropicalFishGroup = "TropicalFishGroup";  

	// Use this for initialization
	void Start () 
	{
        GameObject mPlayer = GameObject.FindWithTag("Player");

        Collider[] nerbygameObject = Physics.OverlapSphere(mPlayer.transform.position, detectionSphereRadius);

        for (int i = 0; i < nerbygameObject.Length; i++)
        {
            if(nerbygameObject[i].GetComponent<NPC>())
            {
                if(!nerbygameObject[i].name.Contains(tropicalFishGroup))
                {
                }
            }

        }
	}
}
