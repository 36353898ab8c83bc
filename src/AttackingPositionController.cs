/*
 * Eases a scene object, found by name, between its starting local position and a fixed offset. The
 * ChangeEmptyBody flag, which Player sets, picks which of the two it moves toward each frame.
 */
using UnityEngine;


public class AttackingPositionController : MonoBehaviour
{
	Vector3 emptyBodyAttackingPosition;
	Vector3 emptyBodyOriginalPosition;
	GameObject emptyBody;



	bool changeEmptyBody;


	public bool ChangeEmptyBody{
		get{return changeEmptyBody;}
		set{changeEmptyBody=value;}
	}

	
	
	// Use this for initialization
    void Start () {
		emptyBody = GameObject.Find("EmptyBody2");
		emptyBodyOriginalPosition = emptyBody.transform.localPosition;
		emptyBodyAttackingPosition = new Vector3(-0.5f, 7.1f, -4.2f);


    }
	
	// Update is called once per frame
    void Update () {

        if (changeEmptyBody)
        {
            if (emptyBody.transform.localPosition != emptyBodyAttackingPosition)
            {
                // Each frame covers Time.deltaTime*2 of the remaining gap, about 3.3% per frame at
                // 60 fps, so the approach slows as it nears the target. Unity's Vector3 inequality
                // is approximate, so the easing stops once the object is within a tiny distance.
                emptyBody.transform.localPosition = Vector3.Lerp(emptyBody.transform.localPosition, emptyBodyAttackingPosition, Time.deltaTime * 2);
            }
        }
        else if (emptyBody.transform.localPosition != emptyBodyOriginalPosition)
        {
            emptyBody.transform.localPosition = Vector3.Lerp(emptyBody.transform.localPosition, emptyBodyOriginalPosition, Time.deltaTime * 2);
        }
   



    }
	
}
