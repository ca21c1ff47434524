/*
 * Runs a long-range shot skill as a coroutine. If the ball is still flying, execute first steers
 * the holder toward the pass point until the remaining flight time runs out. It then switches the
 * baller to root motion and stops the kinetic simulation, waiting until its update ends before
 * placing the ball. Next it picks the shot result and point, plays the L or R animation according
 * to the side of the point, and runs three timed phases, kicking the ball between the second and
 * third. Every exit from execute goes through stopThisAi, which undoes the collider, velocity,
 * root-motion, camera and shot-flag changes.
 */
using System.Collections;
using UnityEngine;
using IFix;
using DG.Tweening;
using System.Linq;

    public class PRIVORAShootOverBearingCEOAI : PRIVORALongBallSkillAI
    {
        /// <summary>
        /// Durations in seconds of the first two animation phases, measured by summing
        /// CMM.current.deltaTime; the kick lands after about 0.17 + 0.752 = 0.922 s of the
        /// animation.
        /// </summary>
        private const float hitTime1 = 0.17f;
        private const float hitTime2 = 0.752f;
        private const float waitWhenEndingTime = 0.8f;
        /// <summary>
        /// Multiplies the yaw offset in setFootballPoint; with the int default of 0 the offset is 0
        /// degrees.
        /// </summary>
        private int k;

        public PRIVORAShootOverBearingCEOAI ()
        {
            ratio = 0.1119f;
            // Animator state names; execute plays L when the shot point lies to the baller's left
            // and R otherwise.
            L = "KingL";
            R = "KingR";
        }

        override protected IEnumerator execute(PRIVORABaller currentBaller)
        {
            PRIVORACoreGameManager.current.football.isTapShootButton = true;
            // Starts at -1, so only a save, push or goal result below raises it to 1; stopThisAi
            // sets it back to -1.
            currentBaller.skillShootAIForbitStealTime = -1;

            if (currentBaller.isDribblingThinkShootOK)
            {
                currentBaller.isDribblingThinkShootOK = false;
            }

            PRIVORAFootball football = PRIVORACoreGameManager.current.football;
            // The body collider stays off for the whole skill and is re-enabled only in
            // stopThisAi.
            currentBaller.setBodyColliderEnabled(false);

            if (PRIVORACoreGameManager.current.isFlying())
            {
                Vector3 passPoint = football.passPosition;
                // Remaining flight time; for example a flyTime of 1.2 with 0.5 already elapsed
                // gives 0.7 s of waiting.
                float shootWaitingTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
                float waitingTimer = 0;
                bool bIsEnteredTime = false;

                while (waitingTimer < shootWaitingTime)
                {
                    // Losing possession, leaving normal match state or an external stop ends the
                    // skill at once.
                    if (!currentBaller.isHolder() ||
                        !isMatchNormal() ||
                        currentBaller.stopAI)
                    {
                        stopThisAi(currentBaller);
                        yield break;
                    }

                    waitingTimer += CMM.current.deltaTime;

                    // Outside a 0.2 radius the baller runs at full speed toward the pass point;
                    // inside it, it is held with a zero temporary velocity.
                    if (!currentBaller.IsEnterArea(passPoint, 0.2f))
                    {
                        currentBaller.ForwardTo(passPoint, currentBaller.getMaxVelocity(), passPoint);
                    }
                    else
                    {
                        if (!bIsEnteredTime)
                        {
                            currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);
                        }
                    }

                    yield return mms;
                }
                currentBaller.resetTempVelocity();
                passPoint = Vector3.zero;
            }

            // 显示效果
            if (DFCGM.current.showSlowCamera)
            {
                PRIVORACoreGameManager.current.ScaleTimeTemporarily(0.5f, 2f);
            }

            // The effect object may be missing, so each later use is guarded by a truth test on
            // it.
            GameObject toKing = PRIVORACoreGameManager.current.showSkillEffect(DFCGM.current.transform, 118);

            if (toKing)
            {
                toKing.transform.position = currentBaller.transform.position;
                toKing.transform.rotation = currentBaller.transform.rotation;
            }

            // 播动作设置RootMotion 
            currentBaller.setTempVelocity(Vector3.zero, 0, 0);
            currentBaller.useRootMotionBySkill = true;
            // Yields one frame after zeroing the velocity and enabling root motion, before the
            // sound and the kinetic stop.
            yield return mms;

            // The sound path is the first skill's soundEffectId appended to the Audio/skillAudio/
            // folder.
            string soundEffectId = currentBaller.data.skills[0].soundEffectId;
            CMM.current.playSoundEffectBackup1(string.Concat("Audio/skillAudio/", soundEffectId));
            PRIVORACoreGameManager.current.stopKinetic();

            // 等待逻辑帧计算完成 
            while (PRIVORACoreGameManager.current.isKineticUpdate())
            {
                // Logs an error on every frame it has to wait.
                Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
                yield return mms;
            }

            // 点球的点
            football.resetRigidbodyVelocity();
            // Velocity is cleared and the rigidbody switched off before the ball is teleported, so
            // physics does not carry it away from the set point.
            football.setRigiboadyfalse();

            football.transform.position = setFootballPoint(currentBaller);

            // Distance threshold from the ball to the opposing goal center; the teammate show runs
            // only beyond it, for example at 20 units but not at 10.
            float shortDis = 12f;

            float mydis = currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
            PRIVORASaveType shootResult = currentBaller.getShootResult();
            // The result and this point are passed unchanged to shootBallByResult after the second
            // phase.
            Vector3 shootPoint = currentBaller.getShootingPoint(shootResult);

            // The local x of the shoot point is relative to the player, so the side stays
            // consistent for both attacking directions; 1 selects L.
            int xIndex = (currentBaller.transform.InverseTransformPoint(shootPoint).x) < 0 ? 1 : 0;

            bool skilledBall = false;
            // Only these three results lock out steals for 1 and count as a skilled ball; any
            // other result leaves the lock at -1.
            if (shootResult == PRIVORASaveType.HasPushed ||
                shootResult == PRIVORASaveType.HasSaved ||
                shootResult == PRIVORASaveType.GoalIn)
            {
                currentBaller.skillShootAIForbitStealTime = 1;
                skilledBall = true;
            }
            // 远投王者前的 队友动作。传给那个人
            if (skilledBall && mydis > shortDis && currentBaller.team == PRIVORACoreGameManager.current.teamA) // 由于时间限制，这里只适用于人类。
            {
                PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
                // The camera opened here is closed in stopThisAi.
                PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime;
                PRIVORACoreGameManager.current.openShootCamera(0.15f, 3f);
            }

            // 执行射击动作 
            string animatorName = xIndex != 0 ? L : R;
            currentBaller.animator.Play(animatorName, 0, 0f); // 技能1名称
            // Updating by zero applies the new state immediately, so deltaPosition in the first
            // phase loop already comes from this animation.
            currentBaller.animator.Update(0);

            // 第一阶段
            float stateTime1 = 0;
            // Each phase yields before adding deltaTime and moves the effect by the animator's
            // root-motion delta, so the effect tracks the baller.
            while (stateTime1 < hitTime1)
            {
                if (currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                if (toKing) toKing.transform.position += currentBaller.animator.deltaPosition;
                yield return mms;
                stateTime1 += CMM.current.deltaTime;
            }

            // 第二阶段 
            float stateTime2 = 0;
            // Same body as phase one; the split only marks where the kick happens, after hitTime2.
            while (stateTime2 < hitTime2)
            {
                if (currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                if (toKing) toKing.transform.position += currentBaller.animator.deltaPosition;
                yield return mms;
                stateTime2 += CMM.current.deltaTime;
            }


            // Set even when the ball is inactive; the hold, collider and kick steps below need an
            // active ball.
            PRIVORACoreGameManager.current.lastShootBaller = currentBaller;

            if (football.gameObject.activeSelf)
            {
                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                football.setColliderEnabled(true);
                currentBaller.isUseOtherSHootAudio = true;

                // Positions the ball at the foot before shootBallByResult launches it; reversing
                // the order would launch from the earlier placement.
                shootBallMoveing(currentBaller);
                currentBaller.shootBallByResult(shootResult, shootPoint);
            }

            // 第三阶段
            float stateTime3 = 0;
            // The end phase lasts param.waitingTimeWhenEnding seconds, after which the skill ends
            // normally.
            while (stateTime3 < param.waitingTimeWhenEnding)
            {
                if (currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                if (toKing) toKing.transform.position += currentBaller.animator.deltaPosition;
                yield return mms;
                stateTime3 += CMM.current.deltaTime;
            }

            stopThisAi(currentBaller);
            yield break;
        }

        // 结束后 
        override protected void stopThisAi(PRIVORABaller currentBaller)
        {
            // Reverses what execute set up, closing the shot camera and restoring the body
            // collider, whichever path led here.
            PRIVORACoreGameManager.current.closeShootCamera();
            currentBaller.setBodyColliderEnabled(true);

            currentBaller.resetTempVelocity(0f);
            currentBaller.skillShootAIForbitStealTime = -1; // 射门禁止铲断时间
            currentBaller.useRootMotionBySkill = false;

            // Clears the ball's shot-start flag, so the next shot begins from a cleared state.
            PRIVORACoreGameManager.current.football.shootStarting = false;
        }

        /// <summary>
        /// Calls generateNewPoint with a pitch offset of 0, a yaw offset of 32 * k and a distance
        /// of 0.45, then fixes the height at 0.28. A baller at the origin facing +z with k at 0
        /// gives (0, 0.28, 0.45).
        /// </summary>
        private Vector3 setFootballPoint(PRIVORABaller currentBaller)
        {
            float yOutAngle = 0.45f; // Y轴上射
            float xInAngle = 0f;
            float zOffset = 32f * k;
            Vector3 point = generateNewPoint(currentBaller, xInAngle, zOffset, yOutAngle);
            point.y = 0.28f;
            return point;
        }
        /// <summary>
        /// Copies the baller's pose into a temporary object, adds the first offset to pitch and the
        /// second to yaw, and steps the given distance along the rotated forward axis. It returns
        /// that point with a non-negative y, and the temporary object is destroyed before
        /// returning.
        /// </summary>
        virtual protected Vector3 generateNewPoint(PRIVORABaller currentBaller, float xOffsetAngle, float yOffsetAngle, float distance)// 传入补偿的x轴角度、y轴角度、离目标的距离
        {
            GameObject tempObj = new GameObject();
            tempObj.name = "tempGameObject";
            tempObj.transform.rotation = currentBaller.transform.rotation;
            tempObj.transform.position = currentBaller.transform.position;

            Quaternion aroundFacingRot = Quaternion.Euler(tempObj.transform.rotation.eulerAngles.x + xOffsetAngle, tempObj.transform.rotation.eulerAngles.y + yOffsetAngle, tempObj.transform.rotation.eulerAngles.z);
            Vector3 newTargetPos = tempObj.transform.position + aroundFacingRot * Vector3.forward * distance;
            // Taking the absolute value means a downward pitch mirrors the point above y = 0
            // instead of below it.
            newTargetPos = new Vector3(newTargetPos.x, Mathf.Abs(newTargetPos.y), newTargetPos.z);
            Object.DestroyImmediate(tempObj);
            return newTargetPos;
        }
        override protected void shootBallMoveing(PRIVORABaller currentBaller)
        {
            PRIVORACoreGameManager.current.football.setCollosionEnabled(true);

            // Places the ball 0.35 ahead of the baller and 0.11 above it in the baller's local
            // space.
            PRIVORACoreGameManager.current.football.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * 0.35f + Vector3.up * 0.11f);
            PRIVORACoreGameManager.current.loadGrassFX();
            PRIVORACoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
        }

       
    }
