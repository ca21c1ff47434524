/*
 * Moves the player back and forth along the x axis, reversing direction after every three seconds
 * of accumulated fixed time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class CatadioptricRunAI : SingleAI {
    private float duration_ = 3;
    private float v = 1;
    private float elapsed_;
    
    protected override IEnumerator execute(Baller currentBaller) {
        // Time advances by one fixedDeltaTime per execute call, so the timing assumes one call per
        // fixed step. With 0.02 s steps, the sign flips after about 150 calls.
        elapsed_+=GM.current.fixedDeltaTime;
        if(elapsed_>duration_){
            elapsed_=0;
            v = -v;
        }
        

        Vector3 direction = Vector3.left * v;
        onBeforeRealExecute(currentBaller);
        currentBaller.ForwardBy(direction);

        yield return new WaitForFixedUpdate();
    }
}
