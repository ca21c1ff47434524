/*
 * Base for receive AIs that are armed by receive() and then polled through tick(). receive() wakes
 * the AI and resets its timer and counter. While awake, each tick either reports success if this
 * AI is already running on the baller, or starts the execute coroutine once ready() holds.
 * OnYieldExecuteEnd puts the AI back to sleep.
 */
using UnityEngine;

public abstract class UnionReceiveAI : SingleMatchNoramlAI
{
    protected UnionBallers unionBallers;
    /// <summary>
    /// While sleeping, tick() returns false without doing anything until receive() wakes the AI.
    /// </summary>
    protected bool sleep = true;
    protected float elapsedOfThinking;
    protected bool canBreakOther = true;
    protected float breakOtherWaitTime = 0.25f;
    private int number;

    public UnionReceiveAI()
    {
        priority = AIPriority.HighesetHigher;
        // Subclasses raise this base level of 16, typically by 1.
        level = 16;
    }

    protected override bool ready(Baller currentBaller)
    {
        // The AI starts only for an active, grounded baller whose AI is enabled, not yet
        // executing, and whose target is not busy.
        return currentBaller.gameObject.activeSelf && aiEnabled && executeState == AIExecuteState.NotSet && !isTargetBusy(currentBaller) && currentBaller.onGround;
    }

    public override bool tick(Baller currentBaller)
    {
        if (!sleep)
        {
            // Counts awake ticks; it is reset on arming, on timeout and on start.
            number++;
            if (currentBaller.currentExeAI == this && currentBaller.AIBusy)
            {
                this.sleep = true;
                currentBaller.stopAI = false;
                return true;
            }
            if (canBreakOther)
            {
                // The timer advances one fixed step per tick. After breakOtherWaitTime (0.25 s by
                // default) the AI gives up and sleeps.
                elapsedOfThinking += GM.current.fixedDeltaTime;
                if (elapsedOfThinking > breakOtherWaitTime)
                {
                    number = 0;
                    sleep = true;
                    currentBaller.stopAI = false;
                    // For these receive types, giving up also clears the manager's receiving
                    // baller so that another receiver can take over.
                    if (this is FootingReceiveAI || this is ChestingReceiveAI || this is HeadingPassSkillAI || this is HeadingReceiveAI || this is TakeLinePassAI || this is FootingReceiveAIGodSee || this is HeadShootAI)
                    {
                        CoreGameManager.current.receivingBaller = null;
                    }
                    return false;
                }
                if (currentBaller.AIBusy)
                {
                    // While a busy baller is still running another AI, stopAI is set to ask that
                    // AI to end. This tick then fails.
                    currentBaller.stopAI = true;
                    return false;
                }
                else
                {
                    currentBaller.stopAI = false;
                }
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

    public virtual void receive(Baller receiver, UnionBallers ub)
    {
        this.unionBallers = ub;
        this.sleep = false;
        this.elapsedOfThinking = 0f;
        this.number = 0;
    }
}
