/*
 * Runs a player's special skill as a coroutine. It swaps the player's body and head materials for
 * one created material, moves the player to where the flying ball will land, plays the skill
 * animation, and at the animation's hit time puts the ball at the player's right hand and calls
 * headShootBall. The long-move path is tried when the player is in the skill long-pass goal area
 * or the pass lands in the team's goal head-receive area; otherwise the shorter path runs. Every
 * exit the coroutine takes calls stopThisAi, which restores the materials saved at the start of
 * execute and undoes the player and game flags set along the way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// Heading-shoot skill AI whose fields hold the renderers of the player using the skill, plus the
/// materials applied during the skill and the ones to restore afterwards.
/// </summary>
public class PRIVORAGodHandsSkillAI : PRIVORAHeadingShootSkillAI
{

    /// <summary>
    /// Both renderer fields are overwritten from the player at the start of each execute, so values
    /// set elsewhere do not survive a run.
    /// </summary>
    public SkinnedMeshRenderer bodyRenderer;
    public SkinnedMeshRenderer headRenderer;
    /// <summary>
    /// During execute every new material slot, body and head, is set to the same single created
    /// material.
    /// </summary>
    public Material newBodyMaterial1_;
    public Material newBodyMaterial2_;
    public Material newBodyMaterial3_;
    public Material newBodyMaterial4_;
    public Material newBodyMaterial5_;
    public Material newHeadMaterial1_;
    /// <summary>
    /// Execute saves only body slots 0 and 1 into oldBodyMaterial1_ and oldBodyMaterial2_, and head
    /// slot 0 into oldHeadMaterial1_; stopThisAi hands these back to changeMaterial.
    /// </summary>
    public Material oldBodyMaterial1_;
    public Material oldBodyMaterial2_;
    public Material oldBodyMaterial3_;
    public Material oldBodyMaterial4_;
    public Material oldBodyMaterial5_;
    public Material oldHeadMaterial1_;

    /// <summary>
    /// Adds 0.31222 to the inherited ratio and starts param at GodHandsSkill, which getParam also
    /// returns later.
    /// </summary>
    public PRIVORAGodHandsSkillAI()
    {
        ratio += 0.31222f;
        param = PRIVORAAnimatorParam.GodHandsSkill;
    }

    /// <summary>
    /// Builds a fresh two-entry array from mat1 and mat2 for the body renderer and a one-entry
    /// array from mat6 for the head renderer. Assigning Renderer.materials replaces the whole
    /// array, so the body ends with exactly two slots even if it had more.
    /// </summary>
    public void changeMaterial(PRIVORABaller currentBaller, Material mat1, Material mat2, Material mat3, Material mat4, Material mat5, Material mat6)
    {
        Material[] mats = new Material[2];
        Material[] mats1 = new Material[1];
        mats[0] = mat1;
        mats[1] = mat2;
        mats1[0] = mat6;
        bodyRenderer.materials = mats;
        headRenderer.materials = mats1;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        bodyRenderer = currentBaller.bodySkinnedMeshRenderer;
        headRenderer = currentBaller.headSkinnedMeshRenderer;
        // Requires at least two body material slots and one head slot; with fewer, the indexing
        // throws IndexOutOfRangeException before any material changes.
        oldBodyMaterial1_ = bodyRenderer.materials[0];
        oldBodyMaterial2_ = bodyRenderer.materials[1];
        oldHeadMaterial1_ = headRenderer.materials[0];
        String mtlName = "dress4";
        Material newMtl = CMM.current.ui.createMaterial(mtlName);
        newBodyMaterial1_ = newBodyMaterial2_ = newBodyMaterial3_ = newBodyMaterial4_ = newBodyMaterial5_ = newHeadMaterial1_ = newMtl;
        changeMaterial(currentBaller, newBodyMaterial1_, newBodyMaterial2_, newBodyMaterial3_, newBodyMaterial4_, newBodyMaterial5_, newHeadMaterial1_);
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        CMM.current.playSoundEffectBackup1("Audio/lineupAbilityUp");
	// Only the first branch sets this true. It goes back to false when the run or wait ends
	// through the time limit or through the player gaining possession, which sends control to the
	// shorter path below.
	bool isLongMove = false;
        if (currentBaller.isSkillLongPassGoalArea() || currentBaller.team.isInGoalHeadReceiveArea(football.passPosition))
	{
            isLongMove = true;
            Vector3 targetPosition = football.passPosition;
            Vector3 targetPosition1 = targetPosition;
            // Ground-level copy of the landing point, used for the arrival test and the run target
            // so the ball's height does not matter.
            targetPosition1.y = 0f;
            football.needChangeVelicity = false;
            // Flight time still left, for example flyTime 2.0 with 0.6 already elapsed gives 1.4.
            float remainFlyTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
            param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
            // The last moment the run may end so that hitTime more seconds of animation still
            // finish as the ball arrives; with 1.4 left and hitTime 0.5 this is 0.9.
            float targetEnterTime = remainFlyTime - param.hitTime;

            if (DFCGM.current.showSkill)
            {
                DFCFXAutoTime fxAutoTime = currentBaller.bodyTranform.GetComponentInChildren<DFCFXAutoTime>();
                if (fxAutoTime != null)
                {
                    // Keeps the effect alive through the flight, the hit and half a second more,
                    // for example 1.4 + 0.5 + 0.5 = 2.4.
                    fxAutoTime.exeTime = remainFlyTime + param.hitTime + 0.5f;
                }
            }
            currentBaller.resetTempVelocity(0, 0);
            // A very large start value so the first distance comparison always passes.
            currentMagnitude = 999999f;
            float ellappsedTime = .0f;
            // Each frame, until the player is within 0.2 of the ground target, the run continues
            // only while the ball keeps getting closer to the landing point, someone other than
            // this player has possession, and this player is still the last holder.
            while (!currentBaller.IsEnterArea(targetPosition1, 0.2f))
            {
                float deltaMagnitude = currentBaller.disBetweenTwoPoints(football.transform.position, targetPosition);
                // A distance no larger than the previous frame's means the ball is still
                // approaching the landing point; once it moves away, control falls through to the
                // checks below.
                if (deltaMagnitude <= currentMagnitude && PRIVORACoreGameManager.current.possessingBaller != currentBaller && currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller)
                {
                    if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
                    {
                        stopThisAi(currentBaller);
                        yield break;
                    }
                    currentBaller.ForwardTo(targetPosition1, currentBaller.getMaxVelocity(), targetPosition1);
                    yield return mms;
                    currentMagnitude = deltaMagnitude;
                    ellappsedTime += CMM.current.deltaTime;
                    continue;
                }
                // When the continue conditions fail, the code leaves the long move if the run is
                // already past targetEnterTime or the player now has the ball. In any other case
                // it abandons the skill.
                if(ellappsedTime > targetEnterTime)
                {
                    isLongMove = false;
                }
                else if (PRIVORACoreGameManager.current.possessingBaller == currentBaller)
                {
                    isLongMove = false;
                }
                else
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                break;
            }
            // Reached when the player arrives inside the area. The player faces the opposing goal,
            // stands still and waits for the ball.
            if (isLongMove)
            {
                Vector3 clcT = currentBaller.theOtherTeam.goalmouthCenterPoint;
                currentBaller.TurnToAtOnce(clcT);
                currentBaller.setTempVelocity(Vector3.zero, 0, 0);
                currentMagnitude = 999999;
                // The body collider stays off until stopThisAi turns it back on.
                currentBaller.setBodyColliderEnabled(false);
                // Waiting time before the animation starts, for example 1.4 - 0.5 - 0.6 + 0.05 =
                // 0.35 seconds after a 0.6 second run.
                float remainTime = remainFlyTime - param.hitTime - ellappsedTime + 0.05f;
                float elapsedTimeMove = 0;

            
                // Uses the same per-frame continue conditions as the run loop. When time runs out,
                // isLongMove stays true and the shot sequence follows.
                while (elapsedTimeMove <= remainTime)
                {
                    float deltaMagnitude1 = currentBaller.disBetweenTwoPoints(football.transform.position, targetPosition);
                    if (deltaMagnitude1 <= currentMagnitude && PRIVORACoreGameManager.current.possessingBaller != currentBaller && currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller)
                    {
                        if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
                        {
                            stopThisAi(currentBaller);
                            yield break;
                        }
                        yield return mms;
                        currentMagnitude = deltaMagnitude1; 
                        elapsedTimeMove += CMM.current.deltaTime;
                        continue;
                    }
                    else
                    {
                        if(ellappsedTime > targetEnterTime)
                        {
                            isLongMove = false;
                        }
                        else if (PRIVORACoreGameManager.current.possessingBaller == currentBaller)
                        {
                            isLongMove = false;
                        }
                        else
                        {
                            stopThisAi(currentBaller);
                            yield break;
                        }
                    }
                   
                    break;
                }
                
            }
        }
        // Long-move shot: optionally opens the head-shoot camera, plays the animation up to
        // hitTime, releases the ball, then waits out the ending time.
        if (isLongMove)
        {
            // The ball is only shot if the last holder was not marked as stolen from.
            if (!currentBaller.isLastHoldingBallerStealed)
            {
                isKickWhenExecute = true;
            }
            else
            {
                isKickWhenExecute = false;
            }
            bool normalCamera = false;
            // The shot result is fixed before the animation. The camera opens only for HasPushed,
            // HasSaved or GoalIn, and only for teamA.
            PRIVORASaveType saveType = currentBaller.getHeadShootResult();
            if (isKickWhenExecute && (saveType == PRIVORASaveType.HasPushed || saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.GoalIn))
            {
                if (currentBaller.team == PRIVORACoreGameManager.current.teamA)
                {
                    PRIVORACoreGameManager.current.playAnimKeyTime = true;
                    // Key time is 0.05 seconds before the hit here; the shorter path uses 0.1.
                    PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime - 0.05f;
                    PRIVORACoreGameManager.current.openHeadShootCamera(true);
                    normalCamera = true;
                }
            }
            currentBaller.useRootMotionBySkill = true;
            currentBaller.isHeadIKEnabled = false;
            currentBaller.RotateToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
            String nameL = param.stateName + "L";
            // Starts the skill state with the "L" suffix from time 0. Update(0) then evaluates it
            // at once so the pose applies this frame.
            currentBaller.animator.Play(nameL, 0, 0f);
            currentBaller.animator.Update(0);
            float playRatio = 0;
            // Counts CMM.current.deltaTime up to hitTime. The skill is abandoned if the player
            // stops being the last holder, stopAI is set, or the game leaves normal play.
            while (playRatio < param.hitTime)
            {
                playRatio += CMM.current.deltaTime;
                if (currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller ||
                currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                yield return mms;
            }
            CMM.current.playSoundEffectBackup4("Audio/headShootNormal");
            onBeforeRealExecute(currentBaller, null);
            if (isKickWhenExecute)
            {

                // The ball's flight is stopped and the ball is placed at the right hand, so the
                // shot starts from there. The team's pass success count also rises by one.
                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                football.setColliderEnabled(true);
                currentBaller.isUseOtherSHootAudio = true;
                PRIVORACoreGameManager.current.stopKinetic();
                football.transform.position = currentBaller.rightHandTransform.position;
                PRIVORACoreGameManager.current.showOrHideBallFx(true, "2242");
                currentBaller.team.teamStatisticData.passSuccessNumber++;
                PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                PRIVORACoreGameManager.current.football.setColliderEnabled(true);
                // Passes -1 as the second argument, where the shorter path passes a distance-based
                // time.
                currentBaller.headShootBall(saveType, -1);
                PRIVORACoreGameManager.current.football.isFx = true;
            }
            // The integer Random.Range excludes its maximum, so this gives 1 or 2 and picks one of
            // two kick sounds. A kick sound plays only when the head-shoot camera was not opened.
            int audioRandom = UnityEngine.Random.Range(1, 3);
            if (!normalCamera)
            {
                if (audioRandom == 1)
                {
                    CMM.current.playSoundEffect("Audio/_21KickBall1");
                }
                else
                {
                    CMM.current.playSoundEffect("Audio/_21KickBall2");
                }
            }
            playRatio = 0;
            // Holds for waitingTimeWhenEnding seconds before cleaning up, still aborting on stopAI
            // or abnormal play.
            while (playRatio < param.waitingTimeWhenEnding)
            {
                playRatio += CMM.current.deltaTime;
                if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                yield return mms;
            }
            stopThisAi(currentBaller);
        }
        else
        {
            // Shorter path, taken when the long move was never tried or was given up by time or
            // possession.
            PRIVORACoreGameManager.current.football.isTapShootButton = true;
            if (currentBaller.isDribblingThinkShootOK)
	    {
                currentBaller.isDribblingThinkShootOK = false;
            }

            // While the ball is in flight, the player runs to the landing point for the remaining
            // flight time. Here the target keeps its height, unlike the ground-level target of the
            // long move.
            if (PRIVORACoreGameManager.current.isFlying())
	    {
                Vector3 targetPosition = football.passPosition;
		
		float remainFlyTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
		
                float ellappsedTime = .0f;
		bool isHasEnteredTargetPos = false;
                while (ellappsedTime < remainFlyTime)
                {
                    // Any frame in which the player is not the holder, the match is not normal, or
                    // stopAI is set ends the skill.
                    if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                    {
                        stopThisAi(currentBaller);
                        yield break;
                    }
                    ellappsedTime += CMM.current.deltaTime;

		    if (!currentBaller.IsEnterArea(targetPosition, 0.2f))
		    {
			currentBaller.ForwardTo(targetPosition, currentBaller.getMaxVelocity(), targetPosition);
		    }
		    else
		    {
			// Once inside the area, the player is given zero temporary velocity each frame instead
			// of being steered.
			if (!isHasEnteredTargetPos)
			{
			    currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);
			}
			
		    }
                    yield return mms;
                }
		// If the player still has not reached the landing point when the flight time is used up,
		// the skill is abandoned.
		if (!currentBaller.IsEnterArea(targetPosition, 0.2f))
		{
		    stopThisAi(currentBaller);
		    yield break;
		}
		currentBaller.resetTempVelocity(0, 0);
            }               
            football.isNeedResetingBallPosition = false;
            currentBaller.setBodyColliderEnabled(false);
            // In this path the kick always happens, unlike the stolen check of the long move.
            isKickWhenExecute = true;
            bool normalCamera = false;
            PRIVORASaveType saveType = currentBaller.getHeadShootResult();
            if (isKickWhenExecute && (saveType == PRIVORASaveType.HasPushed || saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.GoalIn))
            {
                if (currentBaller.team == PRIVORACoreGameManager.current.teamA)
                {
                    PRIVORACoreGameManager.current.playAnimKeyTime = true;
                    PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime - 0.1f;
                    PRIVORACoreGameManager.current.openHeadShootCamera(true);
                    // Only when the camera opens is the forbid-steal time reset; stopThisAi sets
                    // it to -1 in any case.
                    currentBaller.resetSkillDribblingAIForbitStealTime();
                    normalCamera = true;
                }
            }
            currentBaller.useRootMotionBySkill = true;
            currentBaller.isHeadIKEnabled = false;
            currentBaller.RotateToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
            String nameL = param.stateName + "L";
            currentBaller.animator.Play(nameL, 0, 0f);
            currentBaller.animator.Update(0);
            float ratio = 0;
            // The ball's flight is stopped and the ball is placed at a fixed offset in the
            // player's local space. TransformPoint makes that offset follow the player's position
            // and facing.
            PRIVORACoreGameManager.current.stopKinetic();
            PRIVORACoreGameManager.current.closeMeshRenderer();
            Vector3 pos = currentBaller.transform.TransformPoint(new Vector3(0.23f, 2.733f, 0.62f));
            football.transform.position = pos;
            while (ratio < param.hitTime)
            {
                ratio += CMM.current.deltaTime;
                if (currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller ||
                currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                yield return mms;
            }
            CMM.current.playSoundEffectBackup4("Audio/headShootNormal");
            onBeforeRealExecute(currentBaller, null);
            if (isKickWhenExecute)
            {

                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                football.setColliderEnabled(true);
                currentBaller.isUseOtherSHootAudio = true;
                PRIVORACoreGameManager.current.stopKinetic();
                football.transform.position = currentBaller.rightHandTransform.position;
                PRIVORACoreGameManager.current.showOrHideBallFx(true, "2242");
                currentBaller.team.teamStatisticData.passSuccessNumber++;
                PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;

                PRIVORACoreGameManager.current.football.setColliderEnabled(true);
                float deltaDistance = Vector3.Distance(transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
                // Scales with the distance from this component's transform to the opposing goal,
                // with a floor of 0.2. For example 30 units gives 0.9, while 5 units gives 0.15,
                // which is raised to 0.2.
                float deltaAccTime = deltaDistance * 0.03f;
                if (deltaAccTime < 0.2f)
                {
                    deltaAccTime = 0.2f;
                } 
                currentBaller.headShootBall(saveType, deltaAccTime);
                PRIVORACoreGameManager.current.football.isFx = true;
            }
            int audioRandom = UnityEngine.Random.Range(1, 3);
            if (!normalCamera)
            {
                if (audioRandom == 1)
                {
                    CMM.current.playSoundEffect("Audio/_21KickBall1");
                }
                else
                {
                    CMM.current.playSoundEffect("Audio/_21KickBall2");
                }
            }
            ratio = 0;
            // Same ending hold as the long path, then cleanup.
            while (ratio < param.waitingTimeWhenEnding)
            {
                ratio += CMM.current.deltaTime;
                if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                yield return mms;
            }
            stopThisAi(currentBaller);

        }
    }

    /// <summary>
    /// Restores the saved materials and undoes the flags set by execute: root motion off, head IK
    /// on, body collider on, temporary velocity cleared, receiving baller and stolen flag reset. It
    /// relies on execute having filled the renderer and old-material fields first.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        changeMaterial(currentBaller, oldBodyMaterial1_, oldBodyMaterial2_, oldBodyMaterial3_, oldBodyMaterial4_, oldBodyMaterial5_, oldHeadMaterial1_);
        PRIVORACoreGameManager.current.football.shootStarting = false;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.isHeadIKEnabled = true;
        currentBaller.skillDribblingAIForbitStealTime = -1;
        currentBaller.setBodyColliderEnabled(true); 
        currentBaller.resetTempVelocity(0, 0);
        PRIVORACoreGameManager.current.receivingBaller = null;
        currentBaller.isLastHoldingBallerStealed = false;
        // The head-shoot camera is closed only when the manager says a shoot camera is showing.
        if (PRIVORACoreGameManager.current.needShowShootCamera)
        {
            PRIVORACoreGameManager.current.closeHeadShootCamera();
        }
    }

    /// <summary>
    /// Returns GodHandsSkill whatever the direction, and sets playSoundTime to 0.05 seconds before
    /// its hitTime.
    /// </summary>
    protected override PRIVORAAnimatorParam getParam(Vector3 targetDirection)
    {
        PRIVORAAnimatorParam animatorParam = PRIVORAAnimatorParam.GodHandsSkill;
        this.playSoundTime = animatorParam.hitTime - 0.05f;
        return animatorParam;
    }
}
