/*
 * Runs a tackle skill as a coroutine. It takes the last defender, skips invalid targets and chases
 * the target until within 1.5 units or until the time limit runs out. It then aims with a lead
 * along the target's velocity, rolls for success, and plays the side tackle with a fire effect
 * attached to the matching foot. It consumes energy and calls doSideTackle. After a fixed wait it
 * chases the ball briefly if the tackle succeeded, and every path after the target check ends in
 * stopThisAi.
 */
using System.Collections;
using UnityEngine;
using IFix;
    public class PRIVORATackleRepeatSkillAI : PRIVORATackleSkillAI
    {
        public PRIVORATackleRepeatSkillAI() : base()
        {
            level = 200;
            ratio = 0.1116f;
            param = PRIVORAAnimatorParam.SkillTackleRepeat;
            type = DFCAIType.Initiative;
            priority = DFCAIPriority.HighesetHigher;
        }

        private const string TackleRepeatL = "TackleRepeatL";
        private const string TackleRepeatR = "TackleRepeatR";

        override protected IEnumerator execute(PRIVORABaller currentBaller)
        {
            PRIVORAFootball football = PRIVORACoreGameManager.current.football;
            lastDefinder_ = getLastDefinder(currentBaller);

            // Aborts when there is no target, against the opposing keeper, against itself, or
            // against a teammate.
            if (!lastDefinder_ || lastDefinder_ == currentBaller.theOtherTeam.GKBaller || lastDefinder_ == currentBaller || (lastDefinder_ && lastDefinder_.team == currentBaller.team)) yield break;
            PRIVORABaller target = lastDefinder_;

            // The time limit is counted down by deltaTime, so the chase lasts at most 20 of
            // accumulated frame time.
            followTimeLimit = 20;

            while (
                (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, target.transform.position) > 1.5f) &&
                (followTimeLimit > 0)
                ) 
            {
                // Stops when no best defender exists, play is not normal, an external stop is set,
                // or the baller's own team last held the ball.
                if ((currentBaller.team.myTeamBestDefender == null) ||
                    (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal) ||
                    currentBaller.stopAI ||
                    (PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.team))
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                currentBaller.ForwardTo(target.transform.position, currentBaller.getMaxVelocity(), target.transform.position);
                yield return mms;
                followTimeLimit -= CMM.current.deltaTime;
            }

            // 放火球
            Transform leftFootTransform = currentBaller.leftFootTransform;
            Transform rightFootTransform = currentBaller.rightFootTransform;

            // The effect starts on the right foot and is reparented to the foot matching the
            // tackle side once the side is known.
            GameObject firedBallSkillEffect_ = PRIVORACoreGameManager.current.showSkillEffect(rightFootTransform, 107);
             

            // 铲断技能音效
            string soundEffectId = currentBaller.data.skills[0].soundEffectId;
            CMM.current.playSoundEffectBackup1(string.Concat("Audio/skillAudio/", soundEffectId));

            // The integer overload excludes its upper bound, giving 1 to 99, which becomes a roll
            // of 0.01 to 0.99 for SideTackleSuccessRate.
            int slideRange = Random.Range(1, 100);

            Vector3 local_position = currentBaller.transform.InverseTransformPoint(target.transform.position);
            // A target on the baller's local left picks the L animation; the same test later
            // chooses the effect's foot.
            string animatorName = local_position.x < 0 ? TackleRepeatL : TackleRepeatR;
            float stateTime_ = 1.0668f;

            // 标记防止通过技能判断是否应该铲漏的逻辑
            target.lastGrabOrSlideBaller = currentBaller;

            doPassiveSkill(currentBaller, target);

            Vector3 point = target.transform.position;
            // Unless the two are moving more than 120 degrees apart, the aim leads 0.6 along the
            // target's heading. Running side by side gives a dot of 1 and a lead, while head-on
            // gives -1 and aims at the target itself.
            if (Vector3.Dot(currentBaller.GetComponent<Rigidbody>().velocity.normalized, target.GetComponent<Rigidbody>().velocity.normalized) > -0.5f)
            {
                point = target.transform.position + target.GetComponent<Rigidbody>().velocity.normalized * 0.6f;
            }
            currentBaller.TurnToAtOnce(point);

            // 播放动作
            currentBaller.setTempVelocity(Vector3.zero);

            // 播动作设置RootMotion 
            currentBaller.useRootMotionBySkill = true;

            bool defenderBraked = SideTackleSuccessRate(currentBaller, lastDefinder_, false, slideRange / 100f);

            // An active dribbling steal lock on the target overrides a successful roll.
            if (target.skillDribblingAIForbitStealTime > 0) defenderBraked = false;

            if (target.isSkillKuangFeng() || target.isSkillXiaDiKuangFeng() || target.isSkillXingYunLiuShui()) defenderBraked = false; // 狂风系列和行云流水被防能攻克。

            // 对决等级火球攻下
            if (target.isSkillMessiLighting() && UnityEngine.Random.Range(1, 100) < 50)
            { 
                // Random.Range(1, 100) yields 1 to 99, so values below 50 give 49 chances in 99.
                PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 2241); // 梅西火球
                PRIVORACoreGameManager.current.addBuffDelay(target, currentBaller);
            }

            // Recorded before the animation starts; the tackle direction below is taken from here
            // to the aim point.
            Vector3 oldPosition = currentBaller.transform.position;

            currentBaller.animator.Play(animatorName, 0, 0f);
            currentBaller.animator.Update(0);

            // 修改粒子特效的值
            bool useParent = local_position.x < 0;
            if (firedBallSkillEffect_)
            {
                if (useParent)
                {
                    firedBallSkillEffect_.transform.SetParent(leftFootTransform);
                }
                else
                {
                    firedBallSkillEffect_.transform.SetParent(rightFootTransform);
                }

                // Zeroing the local position snaps the effect onto the chosen foot.
                firedBallSkillEffect_.transform.localPosition = Vector3.zero;
            }

            // 播放粒子 
            if (firedBallSkillEffect_) showOrHideEffect(firedBallSkillEffect_, true);


            // 消耗两个玩家能量
            ConsumeEnergy(target, currentBaller);

            if (defenderBraked)
            {
                // Only on success does the target also lose extra energy.
                PRIVORACoreGameManager.current.consumeExtEnergy(target);
            }

            // 动态方向铲断 
            float _rangeValue = 1f;
            // Builds a point one unit from the baller along the unit direction from the old
            // position to the aim; from (0,0,0) toward (3,0,4) the direction is (0.6,0,0.8).
            point = currentBaller.transform.position + (point - oldPosition).normalized * _rangeValue;
            doSideTackle(currentBaller, target, defenderBraked, false, point, false, true);


            float stateTime = 0; 
            // The animation wait runs its full 1.0668 with no stop check.
            while (stateTime < stateTime_)
            {  
                stateTime += CMM.current.deltaTime;
                yield return mms;
            }

            if (firedBallSkillEffect_) showOrHideEffect(firedBallSkillEffect_, false);

            // 铲断成功
            if(defenderBraked)
            {
                // After a successful tackle the baller runs toward the ball for up to 0.5,
                // stopping within 1 unit or on the same abort conditions as the first chase.
                followTimeLimit = 0.5f;
                while (
                    (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) > 1) &&
                    (followTimeLimit > 0)
                    )
                {
                    if ((currentBaller.team.myTeamBestDefender == null) ||
                        (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal) ||
                        currentBaller.stopAI ||
                        (PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.team))
                    {
                        stopThisAi(currentBaller);
                        yield break;
                    }
                    currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(), football.transform.position);
                    yield return mms;
                    followTimeLimit -= CMM.current.deltaTime;
                }
            }

            stopThisAi(currentBaller);

            yield break;
        }
    }
