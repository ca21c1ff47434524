/*
 * Base for guidance behaviours that stay asleep until wakeup is called: tick does nothing while
 * sleep is set, and ready also requires an active, grounded baller.
 */
using System.Collections;
using UnityEngine;

public abstract class ExAI : SingleMatchNoramlAI
{
    protected bool sleep = true;

    public ExAI()
    {

        priority = AIPriority.Low;
        type = AIType.Extend;
        
    }

    protected override bool ready(Baller currentBaller)
    {
        return currentBaller.gameObject.activeSelf && base.ready(currentBaller) && currentBaller.onGround;
    }

    public override bool tick(Baller currentBaller)
    {
        if (!sleep)
            return base.tick(currentBaller);
        else
            return false;
    }

    /// <summary>
    /// Empty override, so finishing an execution leaves sleep unchanged.
    /// </summary>
    protected override void OnYieldExecuteEnd()
    {

    }

    // 唤醒指引
    public virtual void wakeup(Baller currentBaller)
    {
        sleep = false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        yield return new WaitForFixedUpdate();
    }
}
