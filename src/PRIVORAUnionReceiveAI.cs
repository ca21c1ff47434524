/*
 * Base AI for a baller who is about to receive the ball. Calling receive stores the passing group,
 * wakes the AI and resets its counters. Each tick then polls while the AI is awake. With
 * canBreakOther set, it raises stopAI while the baller is busy and gives up once
 * breakOtherWaitTime of accumulated fixed steps has passed. Once ready holds, it starts
 * yieldExecute as a coroutine. OnYieldExecuteEnd puts it back to sleep.
 */
using UnityEngine;

public abstract class PRIVORAUnionReceiveAI : PRIVORASingleMatchNoramlAI
{
    protected PRIVORAUnionBallers unionBallers;

    protected float elapsedOfThinking;

    private int number;

    /// <summary>
    /// Starting asleep means tick does nothing until receive is called.
    /// </summary>
    protected bool sleep = true;

    protected bool canBreakOther = true;

    protected float breakOtherWaitTime = 0.25f;

    public PRIVORAUnionReceiveAI()
    {
        priority = DFCAIPriority.HighesetHigher;
        level = 16;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        // The AI can start only if the baller is active and on the ground, the AI is enabled and
        // Waiting, and the target is not busy.
        return currentBaller.gameObject.activeSelf && aiEnabled && executeState == DFCAIExecuteState.Waiting && !isTargetBusy(currentBaller) && currentBaller.onGround;
    }

    public override bool tick(PRIVORABaller currentBaller)
    {
        if (!sleep)
        {
            number++;
            // This AI is already running on the baller, so it sleeps again and releases stopAI.
            if (currentBaller.currentExeAI == this && currentBaller.AIBusy)
            {
                sleep = true;
                currentBaller.stopAI = false;
                return false;
            }
            if (canBreakOther)
            {
                elapsedOfThinking += Time.fixedDeltaTime;
                // With fixedDeltaTime 0.02, the sum is 0.24 after 12 ticks and 0.26 after 13, so
                // it gives up on the 13th.
                if (elapsedOfThinking > breakOtherWaitTime)
                {
                    number = 0;
                    sleep = true;
                    currentBaller.stopAI = false;
                    // Only these receive and pass types clear the manager's receiving baller when
                    // they give up.
                    if (this is PRIVORAFootingReceiveAI || this is PRIVORAChestingReceiveAI || this is PRIVORAHeadingPassSkillAI || this is PRIVORAHeadingReceiveAI || this is PRIVORATakeLinePassAI || this is PRIVORAFootingReceiveAIGodSee || this is PRIVORAHeadShootAI)
                    {
                        PRIVORACoreGameManager.current.receivingBaller = null;
                    }
                    return false;
                }
                if (currentBaller.AIBusy)
                {
                    // While another AI keeps the baller busy, stopAI stays raised and the ready
                    // check is skipped.
                    currentBaller.stopAI = true;
                    return false;
                }
                currentBaller.stopAI = false;
            }
            if (ready(currentBaller))
            {
                number = 0;
                currentBaller.StartCoroutine(yieldExecute(currentBaller));
                return true;
            }
        }
        return false;
    }

    protected override void OnYieldExecuteEnd()
    {
        sleep = true;
    }

    public virtual void receive(PRIVORABaller receiver, PRIVORAUnionBallers ub)
    {
        unionBallers = ub;
        sleep = false;
        elapsedOfThinking = 0f;
        number = 0;
    }
}
public sealed class PRIVORAUnionBallers
{
    public PRIVORABaller sourcer;

    public PRIVORABaller[] others;

    public PRIVORAUnionBallers(PRIVORABaller sourcer, PRIVORABaller[] others)
    {
        this.sourcer = sourcer;
        this.others = others;
    }

    /// <summary>
    /// Leaves others null.
    /// </summary>
    public PRIVORAUnionBallers(PRIVORABaller sourcer)
    {
        this.sourcer = sourcer;
    }
}
