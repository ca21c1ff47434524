/*
 * Runs a teleport dribble as a coroutine. The player, and also the ball when
 * tryPassSkillGrabUnionReceiveAI succeeds, vanish for 0.1 s and reappear addFlashDistance further
 * toward the opponents' goal. The player then dribbles toward that goal for up to 4.7 s. Two named
 * child effects mark the vanish and the reappearance, and stopThisAi hides them again. In auto
 * play or for team B, the dribble ends early when a shot is possible or a pass looks better; for
 * anyone, it ends on loss of possession or when the match leaves normal play.
 */
using UnityEngine;

public class BlackLightningSkillAI : DribblingAI
{
    private bool found_ = false;

    protected string stateNameL_ = "MarseilleL";
    protected string stateNameR_ = "MarseilleR";

    public BlackLightningSkillAI()
    {
        ratio = 0.532f;
        priority = AIPriority.Low;
        // Raises the inherited level by one.
        level++;
        param = AnimatorParam.SkillMarseille;
        type = AIType.Initiative;
    }

    protected override System.Collections.IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        // On failure, possession is cleared, so the possession check in the dribble loop ends the
        // skill one frame after the teleport.
        bool isSuccess = CoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller);
        if (!isSuccess)
        {
            CoreGameManager.current.possessingBaller = null;
        }

        Vector3 target = currentBaller.theOtherTeam.goalmouthCenterPoint;
        currentBaller.TurnToAtOnce(target);
        // The direction is fixed once here and reused for the teleport.
        Vector3 forward = (target - currentBaller.transform.position).normalized;

        CoreGameManager.current.stopKinetic();
        currentBaller.resetTempVelocity();
        float addFlashDistance = currentBaller.data.addFlashDistance;
        showOrHideBallerFx(currentBaller.transform, true, "Skill_BlackLightning_First");
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);
        // Meshes stay hidden during the flash and are restored if the match is interrupted.
        currentBaller.useMeshRender(false);
        if (isSuccess == true)
        {
            football.useMeshRender(false);
        }
        float totalTime = 0;
        while(totalTime < 0.1f)
        {
            if (!isMatchNormal())
            {
                currentBaller.useMeshRender(true);
                if (isSuccess == true)
                {
                    football.useMeshRender(true);
                }
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            totalTime += GM.current.deltaTime;
        }

        // Teleport along the fixed direction and flatten to the ground; for example, 3 units
        // forward from z = 10 while facing +z lands at z = 13.
        Vector3 v = currentBaller.transform.position + forward * addFlashDistance;
        v.y = 0;
        currentBaller.transform.position = v;

        if (isSuccess == true)
        {
            ResetFootballPos(currentBaller,target,football);
            // The dribble animator only runs when the ball came along.
            CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
        }
        showOrHideBallerFx(currentBaller.transform, true, "Skill_BlackLightning_Second");
        currentBaller.useMeshRender(true);
        // Both meshes are shown, including the football when it was never hidden.
        football.useMeshRender(true);
        totalTime = 0;
        while (totalTime < 4.7f)
        {
            if (!isMatchNormal())
            {
                stopThisAi(currentBaller);
                yield break;
            }

            // Early exits are judged only in auto play or for team B.
            if(CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
            {
                if(canShoot(currentBaller) && isSuccess == true)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                else
                {
                    
                    // Pass exit: more than 24 units from the opponents' goal, z sharing its sign
                    // with attackForward.z, and isSkillLianShiFangShou holding; this sets
                    // isDribblingThinkPassOK.
                    bool isMySideGoalParterLessThan30meter = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint) > 24;
                    bool isStealAreaParterLessThan30meter = currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0;
                    if (isMySideGoalParterLessThan30meter && isStealAreaParterLessThan30meter && currentBaller.isSkillLianShiFangShou())
                    {
                        stopThisAi(currentBaller);
                        currentBaller.isDribblingThinkPassOK = true;
                        yield break;
                    }
                }
            }

            yield return new WaitForEndOfFrame();
            totalTime += GM.current.deltaTime;
            // Checked after the yield, so possession changes during the frame end the skill before
            // the next move.
            if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(target, currentBaller.getMaxVelocity(),target);
        }
        
        
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Toggles only the first direct child whose name matches exactly; deeper children are not
    /// searched, and when nothing matches, nothing changes.
    /// </summary>
    void showOrHideBallerFx(Transform trans , bool enbale , string name)
    {
        int count = trans.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = trans.GetChild(i);
            if(child!=null && child.name.Equals(name))
            {
                child.gameObject.SetActive(enbale);
                return;
            }
        }
    }

    /// <summary>
    /// Replaces the base cleanup: it resets root motion, sets the steal forbid time to -1, enables
    /// head IK, hides both flash effects and stops the dribble ball animator.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillDribblingAIForbitStealTime = -1;
        currentBaller.isHeadIKEnabled = true;
        showOrHideBallerFx(currentBaller.transform, false, "Skill_BlackLightning_First");
        showOrHideBallerFx(currentBaller.transform, false, "Skill_BlackLightning_Second");
        CoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
    }
}
