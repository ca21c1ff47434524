/*
 * Steers a defender toward the last ball holder for a fixed time window. think accepts a baller
 * only when there is a last holder, that holder is not a goalkeeper, and the baller is its team's
 * best defender; it then stores that holder for execute. execute turns the body collider off, aims
 * at a point near the holder, limits that point's x to a lane in the baller's activity scope,
 * drains energy once, and waits out the animation timings. Every exit from execute goes through
 * stopThisAi, which turns the collider back on and clears isFollowDefense.
 */
using UnityEngine;
using System.Collections;
using System.Linq;



public class BreakThroughForwardAI : DefenseAI
{
    /// <summary>
    /// Set by think to the last holding baller and read by execute; if it is null, execute stops at
    /// once.
    /// </summary>
    protected Baller lastDefinder_;
    protected float sqr_min_distance = 500;//球员破坏范围
    protected float twoballers_min_distance = 5f;
    protected float twoballers_max_distance = float.MaxValue;
    protected float mMinDistance_ = 1f;
    protected float mMaxDistance_ = float.MaxValue;
    /// <summary>
    /// Adds 10 to the inherited level and sets the base tuning values.
    /// </summary>
    public BreakThroughForwardAI()
        : base()
    {
        level += 10;
        ratio = 0.6f;
        type = AIType.Basis;
        priority = AIPriority.HighesetHigher;
        colorButton = 0;
        sqrDitanceOfExecutingAnimation = 0.04f;
    }
    /// <summary>
    /// If the holder has no lastDefenseBaller yet, the team reselects its defender first, so the
    /// best-defender comparison below uses a fresh choice.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        if (CoreGameManager.current.lastHoldingBaller == null)
            return false;
        // Checks the card position of the holder's activity scope, not its formation position.
        if (CoreGameManager.current.lastHoldingBaller.scopeOfActivities.cardPosition == CardPostion.GK)
            return false;
        var lastDefinder = CoreGameManager.current.lastHoldingBaller;
        if (lastDefinder.lastDefenseBaller == null)
        {
            currentBaller.team.reselectDefinder(false);
        }
        if (currentBaller.team.myTeamBestDefender != currentBaller)
            return false;
        currentBaller.team.selectedDefinder = currentBaller;
        this.lastDefinder_ = lastDefinder;
        return true;
    }
    /// <summary>
    /// Returns the team-mates that share this baller's formation card position, ordered by
    /// ascending table formation x; execute uses this order to pick the baller's lane.
    /// </summary>
    private Baller[] GetBallerCandidate(Baller currentBaller)
    {
        var candidatesOrder_ = currentBaller.team.ballers.Where(a =>
        {
            return a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition;
        }).OrderBy(a =>
        {
            return a.tableFormationPosition.x;
        }).ToArray();
        return candidatesOrder_;
    }
    protected override IEnumerator execute(Baller currentBaller)
    {
        // Clears a set stopTickMoveTo flag before ForwardTo is called below.
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }

        // The collider stays off for the whole run and is turned back on in stopThisAi.
        currentBaller.setBodyColliderEnabled(false);
        var footBall = CoreGameManager.current.football;

        if (lastDefinder_ == null)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        var ldd_ = lastDefinder_;
        currentBaller.isFollowDefense = true;
        float maxVelocity = currentBaller.getMaxVelocity();
        var target = lastDefinder_.transform.position;
        bool Collide_ = false;
        bool outsideBack = false;
        // Example: attackForward.z = 1, holder at z = 10, defender at z = 20, so the defender is
        // ahead of the holder. Then curpos = 10 - 5 = 5 and pos_z = 20 - 5 = 15. The target is at
        // the holder's x and z = 15. A gap under 5 gives curpos 0, so the defender keeps its z.
        // Collide_ marks this case.
        if (currentBaller.transform.position.z * ldd_.team.attackForward.z
            > ldd_.transform.position.z * ldd_.team.attackForward.z)
        {
            float curpos = (Mathf.Abs(currentBaller.transform.position.z - ldd_.transform.position.z)) - 5f;
            if (curpos < 0)
                curpos = 0f;

            float pos_z = currentBaller.transform.position.z;
            if (ldd_.team.attackForward.z > 0)
            {
                pos_z -= curpos;
            }
            else
            {
                pos_z += curpos;
            }
            target = new Vector3(ldd_.transform.position.x, currentBaller.transform.position.y, pos_z);
            Collide_ = true;
        }
        var candidatesOrder_ = GetBallerCandidate(currentBaller);
        int len = candidatesOrder_.Length;
        int index = 0;
        // Finds the first candidate with the same table x as this baller. If none matches, index
        // stays 0.
        for(int ii = 0; ii < candidatesOrder_.Length; ii++)
        {
            if (currentBaller.tableFormationPosition.x == candidatesOrder_[ii].tableFormationPosition.x)
            {
                index = ii;
                break;
            }
        }
        float xPosMin = 0;
        float xPosMax = 0;
        // Splits the scope width into len equal lanes. Example: X1 = -30, X2 = 30, len = 3, index
        // = 1 gives a lane from -10 to 10.
        var rectScopeLen = (currentBaller.scopeOfActivities.X2 - currentBaller.scopeOfActivities.X1) / len;
        xPosMin = currentBaller.scopeOfActivities.X1 + rectScopeLen * index;
        xPosMax = currentBaller.scopeOfActivities.X1 + rectScopeLen * (index + 1);
        // Shifting the ball x by 34 × attackForward.z and dividing by 68 turns the ball's x into a
        // fraction of the lane. Example: ball x = 0 gives |±34| / 68 = 0.5, so destX = 0 in the
        // lane above.
        var destX_ = xPosMin + (xPosMax - xPosMin) *
            Mathf.Abs(footBall.transform.position.x + 34f * currentBaller.team.attackForward.z) /
                68f;
        destX_ = Mathf.Max(destX_, -34f);
        destX_ = Mathf.Min(destX_, 34f);
        float CurrentPositionMaximumOffset =5f;
        // Keeps target x within 5 of destX. Example: destX 0 and target.x 12 give 5.
        if (target.x > destX_ + CurrentPositionMaximumOffset)
        {
            target.x = destX_ + CurrentPositionMaximumOffset;
        }
        else if(target.x < destX_ - CurrentPositionMaximumOffset)
        {
            target.x = destX_ - CurrentPositionMaximumOffset;
        }
        Debug.DrawLine(currentBaller.transform.position, target, Color.blue, 0.1f);
        if (Vector3.Distance(currentBaller.transform.position, target) < 0.1f)//防止侧身跑动过快的时候导致无法正常设置目标点和转身
        {
            // Moves x by 1 so ForwardTo gets a target it can turn toward. In the ahead case, the
            // speed is capped to that short distance.
            target = new Vector3(target.x + 1f, target.y, target.z);
            float distantest = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, target);
            if (Collide_ && distantest < maxVelocity)
            {
                maxVelocity = distantest;
            }
        }
        // In the long-pass training state, one fixed pair of baller data ids replaces the target
        // with a point at the baller's x and z = 46.
        if (CoreGameManager.current.matchState == MatchState.TrainLongPassBall)
        {
            if (currentBaller.data.id == 90067 && CoreGameManager.current.possessingBaller != null && CoreGameManager.current.possessingBaller.data.id == 90041)
            {
                target = new Vector3(currentBaller.transform.position.x,0,46);
            }
        }
        currentBaller.ForwardTo(target, maxVelocity, target);
        ConsumeEnergy(lastDefinder_, currentBaller);
        float time_ = 1.0f;
        // Runs only when the defender is not ahead, and at most once per second for each team. It
        // hands the catch-up role to this baller and stamps the team time.
        if (!Collide_ && currentBaller.team.lastCantCatchUpTime < Time.time - time_)
        {
            currentBaller.team.resetCanCatchUp(false);
            currentBaller.isCanCatchUp = true;
            currentBaller.team.lastCantCatchUpTime = Time.time;
        }
        yield return new WaitForEndOfFrame();
        // time_ starts at 1.0 from the window above, not 0. If hitTime is 1 or less, this loop is
        // skipped.
        while (time_ < AnimatorParam.BreakThrough.hitTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            time_ += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Uses the same counter, so the total wait ends at waitingTimeWhenEnding. It also aborts
        // once the match leaves the Normal state.
        while (time_ < AnimatorParam.BreakThrough.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI || CoreGameManager.current.matchState != MatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            time_ += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Stamped on the holder's team only when the run completes normally.
        lastDefinder_.team.lastCantCatchUpTime = Time.time;
        stopThisAi(currentBaller);
    }
    /// <summary>
    /// Example: speed 5000 gives s = 0.5. Then -0.666 × 0.25 + 1.499 × 0.5 + 0.167 = 0.75. With
    /// steps 0 that becomes 0.75 × 0.33 = 0.2475, and with time factor 1 at 60 fps it is × 45 =
    /// about 11.14.
    /// </summary>
    protected void ConsumeEnergy(Baller lastHoldingBaller, Baller currentBaller)
    {
        bool log = false;
        float consumeParamA = -0.666f;
        float consumeParamB = 1.499f;
        float consumeParamC = 0.167f;
        float consumeParamD = 0.33f;
        float consumeParamE = 0.007f;

        float timeDynamicFactor = CoreGameManager.current.getTimeDynamicFactor();
        int frameRate = Application.targetFrameRate;

        float speed = currentBaller.dataRevise.speed;

        int bankMatchStep = currentBaller.data.steps;
        // A steps value of -99 is treated as 0.
        if (bankMatchStep == -99) bankMatchStep = 0;

        float energyNum = (consumeParamA * Mathf.Pow((speed / 10000f), 2)
            + consumeParamB * speed / 10000f
            + consumeParamC) * (consumeParamD + consumeParamE * bankMatchStep) * (2700f / (timeDynamicFactor * frameRate));
        currentBaller.consumeEnergy(energyNum, log);
    }

    /// <summary>
    /// Does not call the base version. It undoes only what execute set here: the collider and the
    /// follow flag.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.isFollowDefense = false;
        currentBaller.setBodyColliderEnabled(true);
    }
}
