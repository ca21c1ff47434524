/*
 * Queues a 15-unit upward move over 0.6 of duration, a fade to zero over half of duration, and a
 * call to end, which deactivates the object.
 */
using UnityEngine;

public class NumberFlyFX : NumberFX
{

    void Start()
    {

    }
    public void runAction()
    {
        transform.runActions(
                new CCMoveByAP(new Vector3(0, 15, 0), 0.6f * duration),
                new CCSpawn(
                    new CCFadeAllTo(0, 0.5f * duration)
                ),
            new CCCallFunc(end)
            );
    }
    protected override void end()
    {
        gameObject.SetActive(false);
    }
}
