/*
 * Stops the football's rigidbody and teleports the ball four units above the world origin.
 */
using System.Collections;

using UnityEngine;

public class PRIVORAResetBall : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current
            .football
            .GetComponent<Rigidbody>()
                .velocity = Vector3.zero;

        // Setting Rigidbody.position moves the body directly; its transform catches up after the
        // next physics step.
        PRIVORACoreGameManager.current
            .football
            .GetComponent<Rigidbody>()
                .position = Vector3.up * 4f;

        yield return new WaitForEndOfFrame();
    }
}
