/*
 * Moves the floating text up 40 units over 0.6×duration, then 30 more while fading out over
 * 0.5×duration, then calls end: about 1.1×duration in all.
 */
using UnityEngine;

public class NumberDownFX : NumberFX
{
    protected override void Start()
    {
        TransformExtend.runActions(transform, new CCFiniteTimeAction[] {
             new CCMoveByAP(new Vector3(0, 40, 0), 0.6f*duration),
            new CCSpawn(new CCFiniteTimeAction[]{
               new CCMoveByAP(new Vector3(0, 30, 0), 0.4f*duration),
               new CCFadeAllTo(0f, 0.5f*duration)
            }),
            new CCCallFunc(end)
        });
    }


}
