/*
 * A dribbling skill coroutine hides the baller, waits about 0.1 seconds, teleports them a set
 * distance toward the opposing goal, then drives them at maximum velocity toward that goal for up
 * to about 4.7 seconds. execute runs the sequence, showOrHideBallerFx switches named child effect
 * objects on or off, and stopThisAi undoes the collider, effect and animator changes on every exit
 * path.
 */
using System.Collections;
using IFix.Core;
using UnityEngine;

public class PRIVORABlackLightningSkillAI : PRIVORADribblingAI
{
  private bool found_;
  protected string stateNameL_ = "MarseilleL";
  protected string stateNameR_ = "MarseilleR";

  public PRIVORABlackLightningSkillAI()
  {
    this.ratio = 0.532f;
    this.priority = DFCAIPriority.Low;
    // Increments the inherited level rather than assigning it.
    ++this.level;
    this.param = PRIVORAAnimatorParam.SkillMarseille;
    this.type = DFCAIType.Initiative;
  }

  protected override IEnumerator execute(PRIVORABaller currentBaller)
  {
    PRIVORABlackLightningSkillAI blackLightningSkillAi = this;
    // The collider stays off for the whole skill, and stopThisAi turns it back on.
    currentBaller.setColiderState(false);
    PRIVORAFootball football = PRIVORACoreGameManager.current.football;
    bool hasPossess = true;
    if (!hasPossess)
      PRIVORACoreGameManager.current.possessingBaller = null;
    // The other team's goal centre is the target for both the teleport direction and the later
    // run.
    Vector3 position = currentBaller.theOtherTeam.goalmouthCenterPoint;
    currentBaller.TurnToAtOnce(position);
    // Normalizing makes the jump length equal addFlashDistance, so a distance of 5 moves the
    // baller exactly 5 units toward the goal.
    Vector3 normalized = (position - currentBaller.transform.position).normalized;
    PRIVORACoreGameManager.current.stopKinetic();
    currentBaller.resetTempVelocity(0f, 0f);
    float distanceMagnitude = currentBaller.data.addFlashDistance;
    blackLightningSkillAi.showOrHideBallerFx(currentBaller.transform, true, "Skill_BlackLightning_First");
    string soundEffectId = currentBaller.data.skills[0].soundEffectId;
    CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);
    currentBaller.useMeshRender(false);
    if (hasPossess)
      football.useMeshRender(false);
    // The hidden phase accumulates deltaTime and yields mms each frame. An early exit must show
    // the meshes again here because stopThisAi does not restore them.
    for (float alreadyRunTime = 0.0f; (double) alreadyRunTime < 0.100000001490116; alreadyRunTime += CMM.current.deltaTime)
    {
      if (!blackLightningSkillAi.isMatchNormal())
      {
        currentBaller.useMeshRender(true);
        if (hasPossess)
          football.useMeshRender(true);
        blackLightningSkillAi.stopThisAi(currentBaller);
        yield break;
      }
      else
        yield return blackLightningSkillAi.mms;
    }
    Vector3 landing = currentBaller.transform.position + normalized * distanceMagnitude;
    // Zeroing y keeps the landing point on the ground plane.
    landing.y = 0.0f;
    currentBaller.transform.position = landing;
    if (hasPossess)
    {
      blackLightningSkillAi.ResetFootballPos(currentBaller, position, football);
      // This also writes dribblingTimeLimit through the out parameter.
      PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out blackLightningSkillAi.dribblingTimeLimit);
    }
    blackLightningSkillAi.showOrHideBallerFx(currentBaller.transform, true, "Skill_BlackLightning_Second");
    currentBaller.useMeshRender(true);
    football.useMeshRender(true);
    // The run phase lasts about 4.7 seconds of accumulated deltaTime unless one of the checks ends
    // it sooner.
    for (float alreadyRunTime = 0.0f; (double) alreadyRunTime < 4.69999980926514; alreadyRunTime += CMM.current.deltaTime)
    {
      if (!blackLightningSkillAi.isMatchNormal())
      {
        blackLightningSkillAi.stopThisAi(currentBaller);
        yield break;
      }
      else
      {
        // In auto play, or for team B, the skill ends as soon as canShoot reports true.
        if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB)
        {
          if (blackLightningSkillAi.canShoot(currentBaller) & hasPossess)
          {
            blackLightningSkillAi.stopThisAi(currentBaller);
            yield break;
          }
        }
        yield return blackLightningSkillAi.mms;
        // These conditions are checked after the yield because stopAI or possession can change
        // during the frame.
        if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
          blackLightningSkillAi.stopThisAi(currentBaller);
          yield break;
        }
        currentBaller.ForwardTo(position, currentBaller.getMaxVelocity(), position);
      }
    }
    blackLightningSkillAi.stopThisAi(currentBaller);
  }

  /// <summary>
  /// Only direct children are searched, and only the first match is toggled. If no child matches,
  /// nothing changes.
  /// </summary>
  private void showOrHideBallerFx(Transform trans, bool enbale, string name)
  {
    int childCount = trans.childCount;
    for (int index = 0; index < childCount; ++index)
    {
      Transform child = trans.GetChild(index);
      if (child != null && child.name.Equals(name))
      {
        child.gameObject.SetActive(enbale);
        break;
      }
    }
  }

  protected override void stopThisAi(PRIVORABaller currentBaller)
  {
    currentBaller.setColiderState(true);
    currentBaller.useRootMotionBySkill = false;
    currentBaller.skillDribblingAIForbitStealTime = -1f;
    currentBaller.isHeadIKEnabled = true;
    this.showOrHideBallerFx(currentBaller.transform, false, "Skill_BlackLightning_First");
    this.showOrHideBallerFx(currentBaller.transform, false, "Skill_BlackLightning_Second");
    PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
    // stopTickMoveTo is cleared only when it is set.
    if (!currentBaller.stopTickMoveTo)
      return;
    currentBaller.stopTickMoveTo = false;
  }
}
