/*
 * Runs a scripted flip shot as a coroutine that its own think check never starts. If the ball is
 * in flight, the player first goes to the pass point and waits out the remaining flight time.
 * Then, with its body collider off, it chases the ball to within 0.5, turns to goal, picks the
 * shot result and target, plays a left or right flip clip and snaps the ball beside that foot. It
 * waits for the foot to reach the ball or for the hit time to pass, shoots by the result and waits
 * the ending time. Each return path calls stopThisAi to undo the changed state.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class FlipShootSkillAI : ForceShootAI
{
    public FlipShootSkillAI()
    {
        // This adds 101 to the level left by the base constructors, which is 6 from ForceShootAI,
        // giving 107.
        level = level + 101;
        param = AnimatorParam.ShootFlip;
        forceMatch = false;
    }

    protected override bool think(Baller currentBaller)
    {
        return false;
    }
    protected override void shootBallMoveing(Baller currentBaller)
    {
        CoreGameManager.current.loadGrassFX();
        // The zero-delay call is made only when isMoDiBuff holds for the shooter; the 0.1-delay
        // call is made on every shot.
        if (currentBaller.isMoDiBuff())
        {
            CoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
        }
        CoreGameManager.current.ballFlyDelayTime("221_01",0.1f,0.5f);
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // When isShiZiHou holds for the opposing goalkeeper, that keeper and the shooter are
        // passed to addBuffToBFromA before the shot starts.
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
        {
            CoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
        }
       
        CoreGameManager.current.football.isTapShootButton = true;
        Football football = CoreGameManager.current.football;
        
       
        // A value of -1 clears the steal protection; it is set to 1 further down only for a goal,
        // pushed or saved result.
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }

        if (CoreGameManager.current.isFlying())
        {
            Vector3 standPos = football.passPosition;
            // The remaining flight time is the total flyTime minus the kinetic time already
            // elapsed; for example, 1.2 - 0.5 leaves 0.7 of waiting.
            float playerHitFootballTime = football.flyTime - CoreGameManager.current.getKineticElapsedtime();

            float elapsedTime = 0f;
            bool hasOver = false;
            while (elapsedTime < playerHitFootballTime)
            {
                if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                elapsedTime += GM.current.deltaTime;

                // Once within 0.2 of the pass point, the player is held at zero velocity instead
                // of steering further.
                if (!currentBaller.IsEnterArea(standPos, 0.2f))
                {
                    currentBaller.ForwardTo(standPos, currentBaller.getMaxVelocity(), standPos);
                }
                else if (!hasOver)
                {
                    currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
                }
                    
                yield return new WaitForEndOfFrame();
            }
            currentBaller.resetTempVelocity();
            standPos = Vector3.zero;
            
        }//如果足球在飞行过程中，那么先找好一个合适的站点，然后等待足球过去
        

        // The ball position is captured before the chase and before the snap to the foot, and is
        // later handed to executeDirect as the facing target.
        Vector3 footballfootballDirData = football.transform.position;

        // The body collider stays off until stopThisAi turns it back on.
        currentBaller.setBodyColliderEnabled(false);
        while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) > 0.5f)
        {
            if (!currentBaller.isHolder() || CoreGameManager.current.notNormalGame() || currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            currentBaller.ForwardTo(
               football.transform.position,
               currentBaller.getMaxVelocity(),
               football.transform.position
               ); //让球员一直移动到足球之前才继续执行
            yield return new WaitForEndOfFrame();
        }

        // The sound comes from the first entry of the player's skills, so that list must not be
        // empty here.
        string skillAudioUrl = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + skillAudioUrl);

        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);

        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);

        // The shot camera and the union-receive show start only when the ball is more than this
        // far from the goal centre.
        float allowMaxDis = 12f;
        float goalDis = currentBaller.disBetweenTwoPoints(football.transform.position,
            currentBaller.theOtherTeam.goalmouthCenterPoint);
        SaveType saveType = currentBaller.getShootResult();

        Vector3 shootTarget = currentBaller.getShootingPoint(saveType);

        bool isSafe = false;
        if (saveType == SaveType.GoalIn || saveType == SaveType.HasPushed || saveType == SaveType.HasSaved)
        {
            currentBaller.skillShootAIForbitStealTime = 1f;
            isSafe = true;
        }
        Vector3 footDir = footballfootballDirData;

        genDirData(currentBaller, football);

        currentBaller.useRootMotionBySkill = true;
        Vector3 forwardLocalVec = currentBaller.transform.InverseTransformPoint(shootTarget);
        // The foot follows which side the target lies on, in local x, the same for both ends.
        bool isLeftFoot = (forwardLocalVec.x < 0);

        string animName = isLeftFoot ? "ShootFlipL" : "ShootFlipR";
        // Playing from normalized time 0 and then calling Update(0) applies the first pose now,
        // before the ball is placed relative to the player's transform.
        currentBaller.animator.Play(animName,0,0f);
        currentBaller.animator.Update(0f);
        // Kinetic flight is stopped and the rigidbody is zeroed so that the ball can be positioned
        // by hand.
        CoreGameManager.current.stopKinetic();
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();

        // The ball is placed 0.35 toward the chosen foot's side, 0.11 up and about 1.6 ahead, in
        // the player's local space.
        Vector3 newPosition = isLeftFoot ? new Vector3(-0.3499995f, 0.11f, 1.598f) : new Vector3(0.3499995f, 0.11f, 1.598f);
        football.transform.position = currentBaller.transform.TransformPoint(newPosition);

        yield return new WaitForSeconds(0.1f);

        // The show runs only for teamA with a safe result; for example, a saved shot from 15 away
        // triggers it, while one from 10 away does not.
        if (isSafe && goalDis > allowMaxDis && currentBaller.team == CoreGameManager.current.teamA)
        {
            CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            CoreGameManager.current.AnimKeyTime = param.hitTime;
            CoreGameManager.current.openShootCamera(0.15f, 3f);
        }
        onAnimationExecuting(currentBaller);
        executeDirect(currentBaller, footDir);

        float hitElapsedTime = 0f;
        Transform footTransform = isLeftFoot ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;

        // The loop ends when the foot is within 0.3 of the ball or when hitTime has elapsed,
        // whichever comes first; stopAI or a foul or train-start state aborts it.
        while (currentBaller.disBetweenTwoPoints(footTransform.position, football.transform.position) > 0.3f)
        {
            if (currentBaller.stopAI
                || CoreGameManager.current.matchState == MatchState.Fouls
                || CoreGameManager.current.matchState == MatchState.Fouling
                || CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart
                )
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (hitElapsedTime >= param.hitTime)
                break;

            hitElapsedTime += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        onBeforeRealExecute(currentBaller);

        CoreGameManager.current.lastShootBaller = currentBaller;
        // If the ball is inactive, lastShootBaller is still recorded, but the ball gets no
        // collider and no shot.
        if (football.gameObject.activeSelf)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;

            football.setColliderEnabled(true);
            currentBaller.isUseOtherSHootAudio = true;
            shootBallMoveing(currentBaller);

            currentBaller.shootBallByResult(saveType, shootTarget);
        }

       


        float elapsedTime2 = 0f;
        // After the shot, the AI is held for waitingTimeWhenEnding, and stopAI is checked every
        // frame.
        while (true)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            elapsedTime2 += GM.current.deltaTime;
            if (elapsedTime2 >= param.waitingTimeWhenEnding)
                break;

        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// This is the shared teardown: it restores root motion, the shot camera, the temporary
    /// velocity, the steal protection and the body collider, and it clears the ball's shootStarting
    /// flag.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.useRootMotionBySkill = false;

        CoreGameManager.current.closeShootCamera();

        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.skillShootAIForbitStealTime = -1f;
        currentBaller.setBodyColliderEnabled(true);
        CoreGameManager.current.football.shootStarting = false;
    }
 
}
