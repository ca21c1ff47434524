/*
 * Runs a set-piece pass: the baller walks to the foul spot, switches FreeKick to Normal, and
 * stops. It then picks a receiver, preferring a header target when a high ball is needed, and
 * plays the mirrored long-pass animation. At hitTime it kicks and flags the pass, then waits out
 * the animation before cleanup. stopThisAi restores Normal if FreeKick is still active, so an
 * early abort does not leave the match stuck.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PRIVORAFixedPointPassSkillAI : PRIVORAPassAI
{
    public PRIVORAFixedPointPassSkillAI()
        : base()
    {
		type = DFCAIType.Initiative;
		ratio = 0.2124f;
		level = 100;
		param = PRIVORAAnimatorParam.LongpassNew;
		priority = DFCAIPriority.HighesetHigher;
		colorButton = 3;
	}

    protected override bool think(PRIVORABaller baller)
    {
        // Returning false means the regular think pass never selects this skill; it runs only when
        // started directly.
        return false;
    }


    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
		var freekickBallPos = PRIVORACoreGameManager.current.foulPlace;


		// 移动至freekick的位置
		while (currentBaller.disBetweenTwoPoints(freekickBallPos, currentBaller.transform.position) > 0.3f)
		{
            // Moves at 70% of maximum speed and repeats each frame until within 0.3 of the foul
            // spot.
            currentBaller.ForwardTo(freekickBallPos, currentBaller.getMaxVelocity() * 0.7f, freekickBallPos);
            yield return mms;
		}

        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick)
        {
            PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
        }

        currentBaller.setBodyColliderEnabled(false);
		
        PRIVORAFootball aFootball = PRIVORACoreGameManager.current.football;


		// 和passAi 不同, 开始传球，停止跑动
		currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);

		nextBaller_ = findPassedBaller(currentBaller);
		
		// 是否需要高球
		bool needHighBall = isNeedPassHighBall(currentBaller, nextBaller_);
		
		needHeading_ = needHighBall;

		// Strikers in the heading area and deeper than 36 along the attack direction are tried
		// first. If there are none, any non-goalkeeper meeting the same checks is used.
		if (needHighBall)
		{
			ballersInHeadingArea_.Clear();

			PRIVORABaller[] ballers = currentBaller.team.ballers;
            for (int i = 0; i < ballers.Length; i++)
            {
				PRIVORABaller aBaller = ballers[i];
				if (aBaller.positionType != PRIVORACardPostionMini.GK)
				{
                    if (currentBaller.inHeadingArea(currentBaller, aBaller))
					{
						if (aBaller.positionType == PRIVORACardPostionMini.ST)
                        {
							// 用 >36 而不是 >33 因为 射门站位一些一直不动的前锋 射门会miss
							if (aBaller.transform.position.z * aBaller.team.attackForward.z > 36f)
							{
								ballersInHeadingArea_.Add(aBaller);
							}
						}
					}
				}
			}

            if (ballersInHeadingArea_.Count == 0)
            {
				for (int i = 0; i < ballers.Length; i++)
				{
					PRIVORABaller aBaller = ballers[i];
					if (aBaller.positionType != PRIVORACardPostionMini.GK)
					{
						if (currentBaller.inHeadingArea(currentBaller, aBaller))
						{
							// 用 >36 而不是 >33 因为 射门站位一些一直不动的前锋 射门会miss
							if (aBaller.transform.position.z * aBaller.team.attackForward.z > 36f)
							{
								ballersInHeadingArea_.Add(aBaller);
							}
						}
					}
				}
			}

			if (ballersInHeadingArea_.Count > 0)
			{
				var ballersThatCanHit = ballersInHeadingArea_.OrderByDescending(a => a.data.header).ToArray();
				var counts = ballersThatCanHit.Length;
				var randomVal = PRIVORAMath.RandaomA_B(0, counts);
				// The candidates are sorted by header rating, and the index is capped at 2, so at
				// most the third-best header is chosen.
				randomVal = Mathf.Min(2, randomVal);
				nextBaller_ = ballersThatCanHit[randomVal];
			}

		}
		
        // 传球点
		Vector3 passPoint = nextBaller_.transform.position;
        if (needHeading_)
        {
			// A heading pass aims at a generated ball position instead of the receiver's feet.
			passPoint = GenerateHeadBallPosition(currentBaller, aFootball, nextBaller_);
		}


        currentBaller.isHeadIKEnabled = true;
        currentBaller.useRootMotionBySkill = true;
		
		// 播放动画
		param = getParam(currentBaller, passPoint);
		L = this.param.stateName + "L";
		R = this.param.stateName + "R";


		currentBaller.animator.SetFloat(this.param.paramName, this.param.startParamValue);
		// A target on the left plays the R state, and one on the right plays L.
		string stateName = currentBaller.isLeftOfMe(passPoint) ? this.R : L;
		currentBaller.animator.Play(stateName, 0, 0f);
		currentBaller.animator.Update(0f);
		

		PRIVORACoreGameManager.current.nextBaller = nextBaller_;
		// 等待
		for (float time = 0f; time < param.hitTime; time += CMM.current.deltaTime)
		{
			// stopAI 立即退出
			if (currentBaller.stopAI)
			{
                stopThisAi(currentBaller);
				yield break;
			}
			yield return mms;
		}
		
		// 踢球 hitTime

		var soundindex = Random.Range(1, 4);
		var soundkey = "Audio/_21KickBall" + soundindex;
		CMM.current.playSoundEffect(soundkey);



		// 防止有动画不播放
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

		currentBaller.lastPassBallTime = Time.time;

		if (needHeading_)
		{
			PRIVORACoreGameManager.current.keepIdle = needHeading_;
		}

		PRIVORACoreGameManager.current.isOffLineAction
			= PRIVORACoreGameManager.current.isBallerOffLine(nextBaller_);

		// A receiver judged offline gets the ball at its own position, which overrides any heading
		// point.
		if (PRIVORACoreGameManager.current.isOffLineAction)
		{
			passPoint = nextBaller_.transform.position;
		}

		// A high ball is used only for heading passes deep in a half. For example, passPoint.z =
		// -40 gives 40 > 36, so the ball goes high.
		if (needHeading_ && Mathf.Abs(passPoint.z) > 36f)
		{

			currentBaller.passBall(passPoint, nextBaller_, PRIVORAPassType.HighBall);
		}
		else
		{

			currentBaller.passBall(passPoint, nextBaller_, PRIVORAPassType.Normal);
		}



        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal
            || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass)
        {
            if (nextBaller_ != null && currentBaller.team == nextBaller_.team)
            {
                CMM.current.playCommentary("_21pass", 2);

            }
            else if (nextBaller_ == null)
            {
                CMM.current.playCommentary("_22pass_miss", 2);

            }
        }

		// 剩余动画 waitingTimeWhenEnding
		for (float time = 0f; time < param.waitingTimeWhenEnding; time += CMM.current.deltaTime)
		{
			if (currentBaller.stopAI)
			{
				// The pass is already made, so isPassedBall is set even when aborting.
				PRIVORACoreGameManager.current.isPassedBall = true;
                stopThisAi(currentBaller);
				yield break;
			}
			yield return mms;
		}

		PRIVORACoreGameManager.current.isPassedBall = true;

		stopThisAi(currentBaller);
		yield break;
	}


    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
		// This covers an abort during the walk, before execute has switched the state to Normal.
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick)
		{
			PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
		}

		base.stopThisAi(currentBaller);
    }
}
