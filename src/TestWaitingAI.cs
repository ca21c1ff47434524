/*
 * Keyboard test mover: execute never ends and, on each physics step, calls moveBallerDir3, which
 * moves the baller toward the baller transform at 0.9 while the up arrow is held, facing the
 * football. The two static variants read the same arrow keys into a world direction instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestWaitingAI : SingleAI
{
    [SerializeField]
    public Transform baller;
    [SerializeField]
    public Transform football;
    protected override IEnumerator execute(Baller currentBaller)
    {
        while (true)
	    {
            moveBallerDir3(currentBaller);
		    yield return new WaitForFixedUpdate();
        }
    }

   /// <summary>
   /// Up/Down set world x to -4/+4 and Left/Right set z to -4/+4, scaled by 0.25; only the local z
   /// of that direction reaches the LateralAmount parameter.
   /// </summary>
   static void moveBallerDir(Baller currentBaller)
   {
		Vector3 moveDir = Vector3.zero;
		float moveSpeed = 0.25f;
		if (Input.GetKey(KeyCode.UpArrow))
		{   
			moveDir.x = -4.0f;        
		}
		else if(Input.GetKey(KeyCode.DownArrow)) 
		{
			moveDir.x = 4.0f; 
		}

		if (Input.GetKey(KeyCode.LeftArrow))
		{   
			moveDir.z = -4.0f;        
		}
		else if(Input.GetKey(KeyCode.RightArrow)) 
		{
			moveDir.z = 4.0f; 
		}
       moveDir *= moveSpeed;
       Vector3 localMoveDir = currentBaller.transform.InverseTransformDirection(moveDir);
       currentBaller.animator.SetFloat("LateralAmount", localMoveDir.z);
   }

    /// <summary>
    /// Shift raises the scale to 1.0 and Control lowers it to 0.1 from 0.5; e.g. Shift+Up passes
    /// (-4, 0, 0) to ForwardBy.
    /// </summary>
    static void moveBallerDir2(Baller currentBaller)
    {
        Vector3 moveDir = Vector3.zero;
		float moveSpeed = 0.5f;
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            moveSpeed = 1.0f;
        }
        else if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            moveSpeed = 0.1f;
        }
		if (Input.GetKey(KeyCode.UpArrow))
		{   
			moveDir.x = -4.0f;        
		}
		else if(Input.GetKey(KeyCode.DownArrow)) 
		{
			moveDir.x = 4.0f; 
		}

		if (Input.GetKey(KeyCode.LeftArrow))
		{   
			moveDir.z = -4.0f;        
		}
		else if(Input.GetKey(KeyCode.RightArrow)) 
		{
			moveDir.z = 4.0f; 
		}
       
        moveDir *= moveSpeed;
        currentBaller.ForwardBy(moveDir);
    }

    private void moveBallerDir3(Baller currentBaller)
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            currentBaller.ForwardToWithVelocity(baller.position, 0.9f, CoreGameManager.current.football.transform.position);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {

        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {

        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {

        }
    }
}
