/*
 * Union guidance that runs only after receiveExUinon hands it a UnionBallers group while awake.
 * tick then waits up to breakOtherWaitTime seconds for the baller to become free, holding stopAI
 * up meanwhile. It starts the execution coroutine once ready passes, and OnYieldExecuteEnd puts it
 * back to sleep.
 */
using UnityEngine;

// 联盟指引
public abstract class ExUnionAI : ExAI
{
    protected UnionBallers unionBallers;
    protected float elapsedOfThinking;
    /// <summary>
    /// Separate from sleep: sleep gates receiving a group, while AISleep gates tick and is set
    /// again when an execution ends.
    /// </summary>
    protected bool AISleep = true;
    protected bool canBreakOther = true;
    protected float breakOtherWaitTime = 0.9f;

    public ExUnionAI()
    {

        level = 18;
        priority = AIPriority.HighesetHigher;
    }

    public virtual bool isSleeping()
    {
        return sleep;
    }

    public virtual bool receiveExUinon(Baller receiver, UnionBallers ub)
    {
        if (!sleep)
        {
            receive(receiver, ub);
            return true;
        }
        return false;
    }

    protected override bool ready(Baller currentBaller)
    {
        return currentBaller.gameObject.activeSelf && aiEnabled && executeState == AIExecuteState.NotSet && !isTargetBusy(currentBaller) && currentBaller.onGround;
    }

    public override bool tick(Baller currentBaller)
    {
        if (!AISleep)
        {
            if (currentBaller.currentExeAI == this && currentBaller.AIBusy)
                return true;

            if (canBreakOther)
            {
                elapsedOfThinking += GM.current.fixedDeltaTime;

                // At 0.02 s per fixed step the wait lasts about 45 ticks; afterwards sleep blocks
                // new groups until wakeup, and since the timer is not reset later ticks also
                // return here.
                if (elapsedOfThinking > breakOtherWaitTime)
                {
                    sleep = true;
                    currentBaller.stopAI = false;
                    return false;
                }

                if (currentBaller.AIBusy)
                {
                    currentBaller.stopAI = true;
                    return false;
                }

                else currentBaller.stopAI = false;
            }

            if (ready(currentBaller))
            {
                currentBaller.StartCoroutine(yieldExecute(currentBaller));
                return true;
            }
        }

        return false;
    }

    protected override void OnYieldExecuteEnd()
    {
        AISleep = true;
    }

    virtual protected void receive(Baller receiver, UnionBallers ub)
    {
        unionBallers = ub;
        AISleep = false;
        elapsedOfThinking = 0;
    }
}
