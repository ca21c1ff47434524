/*
 * Runs the kick-off: in the KickStart match state the baller who last held the ball passes to a
 * teammate and the match switches to normal play. execute takes the nearest outfield teammate, or
 * when a high ball is needed one of the best headers in the heading area, starts the kick
 * animation and waits for its hit time. It then releases the ball through executeTarget, which
 * also shows the first- or second-half start UI once per half, and waits out the animation before
 * stopping the AI.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PRIVORAKickStartAI : PRIVORAPassAI
{
    /// <summary>
    /// Candidate buffer for findPassedBaller, cleared at the start of each call.
    /// </summary>
    List<PRIVORABaller> findPassedBallers = new List<PRIVORABaller>();
    /// <summary>
    /// One cached yield instruction shared by both wait loops in execute.
    /// </summary>
    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    public PRIVORAKickStartAI()
    {
        ratio += 0.132f;
        type = DFCAIType.Basis;
    }

    /// <summary>
    /// AI准备阶段
    /// 设置激活方式
    /// </summary>
    protected override bool ready(PRIVORABaller currentBaller)
    {
        return currentBaller.gameObject.activeSelf && currentBaller.onGround && !currentBaller.AIBusy;
    }

    /// <summary>
    /// AI逻辑判断
    /// 系统默认优先级设置操作
    /// 优先级：1 < 2 < 3 < ... < n
    ///
    /// 默认系统提供了Normal和Offective两种AI级别，
    /// 注意检查逻辑上配合不要产生异常，
    /// 比如当Offective AI检测到Normal AI不能运行的条件，
    /// Offective AI应该返回false,来保证当前运行的是Normal AI
    /// </summary>
    protected override bool think(PRIVORABaller currentBaller)
    {
        // Only the last holder qualifies during KickStart; executeTarget sets matchState to
        // Normal, which makes this false afterwards.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart &&
            PRIVORACoreGameManager.current.lastHoldingBaller == currentBaller)
        {
            return true;
        }

        return false;
    }

    protected override PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
    {
        // Nearest active outfield teammate by straight-line distance; with no candidate, indexing
        // [0] throws.
        findPassedBallers.Clear();
        foreach (var temp in currentBaller.team.ballers)
        {
            if (temp.gameObject.activeSelf && temp != currentBaller &&
                temp.positionType != PRIVORACardPostionMini.GK)
            {
                findPassedBallers.Add(temp);
            }
        }

        findPassedBallers = findPassedBallers.OrderBy(a =>
                Vector3.Distance(a.transform.position, currentBaller.transform.position))
            .ToList();
        return findPassedBallers[0];
    }

    protected void executeTarget(PRIVORABaller currentBaller, Vector3 newPositionForBall)
    {
        currentBaller.team.exitWaittingStand();
        currentBaller.theOtherTeam.exitWaittingStand();
        // Each half's banner shows once, guarded by its flag; in guide mode the first-half
        // commentary and banner are skipped but the flag is still set.
        if (!PRIVORACoreGameManager.current.hasEnterHalfTime)
        {
            if (!PRIVORACoreGameManager.current.hasShowEnterFirstTime)
            {
                PRIVORACoreGameManager.current.hasShowEnterFirstTime = true;

                if (!PRIVORACoreGameManager.current.guideState)
                {
                    CMM.current.StopCommentary();
                    if (UnityEngine.Random.Range(0, 100) < 50)
                    {
                        CMM.current.playCommentary("1_kickoff_1", 1);
                    }
                    else
                    {
                        CMM.current.playCommentary("2_kickoff_1", 1);
                    }

                    CMM.current.ui.show<PRIVORAFirstHalfStart>("Prefabs/UI/CoreGame/");
                }
            }
        }
        else
        {
            if (!PRIVORACoreGameManager.current.hasShowEnterSecondTime)
            {
                PRIVORACoreGameManager.current.hasShowEnterSecondTime = true;
                CMM.current.ui.show<PRIVORASecondHalfStart>("Prefabs/UI/CoreGame/");
            }
        }

        // nextBaller_ is set in execute before this call; switching matchState right after the
        // pass ends the KickStart condition in think.
        currentBaller.passBall(newPositionForBall, nextBaller_, PRIVORAPassType.Normal);
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
        PRIVORACoreGameManager.current.realGameStart = true;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        //获取足球
        currentBaller.setBodyColliderEnabled(false);
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        // Stops current movement before the kick.
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);

        nextBaller_ = findPassedBaller(currentBaller);

        // When a high ball is needed, the nearest teammate may be replaced by a player in the
        // heading area.
        bool needHeading = isNeedPassHighBall(currentBaller, nextBaller_);
        needHeading_ = needHeading;

        if (needHeading)
        {
            ballersInHeadingArea_.Clear();
            foreach (var temp in currentBaller.team.ballers)
            {
                if (temp.gameObject.activeSelf && temp != currentBaller &&
                    temp.positionType != PRIVORACardPostionMini.GK &&
                    currentBaller.inHeadingArea(currentBaller, temp))
                {
                    ballersInHeadingArea_.Add(temp);
                }
            }

            if (ballersInHeadingArea_.Count > 0)
            {
                // Sorted best header first; the random index is capped at 2, so no player below
                // the third-best header can be chosen.
                var tempList = ballersInHeadingArea_.OrderByDescending(a => a.data.header).ToArray();
                var count_ = tempList.Length;
                var random_ = PRIVORAMath.RandaomA_B(0, count_);

                random_ = Mathf.Min(2, random_);

                nextBaller_ = tempList[random_];
            }
        }


        //计算足球位置
        Vector3 newPositionForBall = GenerateBallNewPosition(currentBaller, football, nextBaller_);

        //播放动画
        currentBaller.isHeadIKEnabled = true;
        currentBaller.useRootMotionBySkill = true;
        // param supplies the animation state, its float parameter and the hit and ending times
        // used below; L and R hold the state name with each suffix.
        param = getParam(currentBaller, newPositionForBall);
        L = param.stateName + "L";
        R = param.stateName + "R";
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);

        // The receiver is published to the game manager before the kick.
        PRIVORACoreGameManager.current.nextBaller = nextBaller_;
        PRIVORACoreGameManager.current.isOffLineAction = PRIVORACoreGameManager.current.isBallerOffLine(nextBaller_);
        if (PRIVORACoreGameManager.current.isOffLineAction)
        {
            newPositionForBall = nextBaller_.transform.position;
        }

        //看动画周期，时间到了开始模拟动画击球
        float times = 0;
        // Waits until hitTime has passed in CMM frame time, checking at the end of each frame.
        while (times < param.hitTime)
        {
            times += CMM.current.deltaTime;
            yield return waitForEndOfFrame;
        }

        // Integer Random.Range excludes its upper bound, so this picks clip 1 to 3; a second clip,
        // 1 or 2, plays just below.
        int a1 = Random.Range(1, 4);
        string a = "Audio/_21KickBall" + a1;
        CMM.current.playSoundEffect(a);
        //模拟击球的时刻
        onAnimationExecuting(currentBaller);
        currentBaller.setFootIK(true);
        isKickWhenExecute = true;
        onBeforeRealExecute(currentBaller, nextBaller_);
        currentBaller.team.lastPassBaller = currentBaller;
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }

        // Possession is cleared before executeTarget makes the pass.
        PRIVORACoreGameManager.current.possessingBaller = null;
        executeTarget(currentBaller, newPositionForBall);

        //wait ai执行完毕
        times = 0;
        // Holds the AI until the animation's ending time, then marks the pass done and stops this
        // AI.
        while (times < param.waitingTimeWhenEnding)
        {
            times += CMM.current.deltaTime;
            yield return waitForEndOfFrame;
        }

        PRIVORACoreGameManager.current.isPassedBall = true;
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// The kick aims at the receiver's current position, without leading him.
    /// </summary>
    protected override UnityEngine.Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football,
        PRIVORABaller nextBaller)
    {
        return nextBaller.transform.position;
    }
}
