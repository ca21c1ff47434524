/*
 * Each fixed step, moves the player almost at right angles to the ball, which traces a rough
 * circle around it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class CircleAroundBallAI : SingleAI {
    
    protected override IEnumerator execute(Baller currentBaller) {
        Vector3 direction = (CoreGameManager.current.football.transform.position - currentBaller.transform.position).normalized;
        // Turning the unit vector toward the ball by 84 degrees still leaves about a tenth of each
        // step (cos 84° ≈ 0.10) pointing at the ball.
        direction = CCMath.RotateYByCW(direction, -84);
        onBeforeRealExecute(currentBaller);
        currentBaller.ForwardBy(direction);
        
        yield return new WaitForFixedUpdate();
    }
}
