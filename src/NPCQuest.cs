/*
 * Walks a quest NPC in bouts. A repeating invoke flips isMove every walkInterval seconds, and
 * navigate walks or idles by that flag. Each restart of walking first rotates the NPC half a turn
 * over one second.
 */
using UnityEngine;

public class NPCQuest : NPC
{
	Vector3 rotationAngle;
	float casualMoveSpeed;

    protected bool isMove;
	
	
	public void setParameters (float moveSpeed, float walkInterval)
	{
		
		casualMoveSpeed = moveSpeed;
	
		rotationAngle.Set (0f, 0.5f, 0f);
		
		// Each setParameters call adds another repeating invoke, so it is meant to be called once.
		InvokeRepeating ("changeMoveStatus", walkInterval, walkInterval);
		
		isMove = true;
	}
	
	public override void navigate()
	{
        if (isMove)
        {
            if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
            {
                NPCAnim.locomotionAnimation();
            }
			
			NPCTransform.Translate (0f, 0f, casualMoveSpeed * Time.deltaTime);
        }
        else
        {
            if (!NPCAnim.currentAnimationEquals("IsIdle"))
            {
                NPCAnim.idleAnimation();
            }
        }
    }
	
	public virtual void giveChallenge (int areaID)
	{
	
	}
	
	public virtual void acceptChallenge (string obj)
	{
		
	}
	
	public void changeMoveStatus()
	{
		isMove = !isMove;
		
		if (isMove.Equals(true))
		{
			iTween.RotateBy (NPCObject, rotationAngle, 1f);
		}
	}
	
}
