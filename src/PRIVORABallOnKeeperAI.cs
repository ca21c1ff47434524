/*
 * Moves each player into place while the match sits in a goal kick or goal throw, and can hold
 * them in a waiting stand until play resumes. think allows the AI only in those two match states.
 * execute freezes the rigidbody's position, picks a dynamic target from team role, defensive
 * tactic and card position, and issues a single ForwardToWithVelocity order. If that target had to
 * be pulled back behind a line, moveOnly ends the AI at once; otherwise it polls at each end of
 * frame until the state changes. The isArr flag is shared with stopThisAi, which leaves the
 * waiting stand only if it was entered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PRIVORABallOnKeeperAI : PRIVORASingleAI
{
    public bool isSpeedUp = false;
    private bool isArr = false;
    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    public PRIVORABallOnKeeperAI()
    {
        // Base constructors run first, so each subclass level adds one to the inherited level.
        level++;
        priority = DFCAIPriority.Medium;
    }


    protected override bool think(PRIVORABaller currentBaller)
    {
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.GoalKick
        || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.GoalThrow)
            return true;
        else
            return false;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Applied before the isSpeedUp check, so the freeze is set even when the AI quits at once.
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX |
                                RigidbodyConstraints.FreezePositionY |
                                RigidbodyConstraints.FreezePositionZ;

        if (isSpeedUp)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        // Fixed at 1, so every move order here uses plain getMaxVelocity().
        float largerSpeedRatio = 1.0f;
        currentBaller.lookTarget = PRIVORACoreGameManager.current.football.transform;
        bool moveOnly = false;
        float x = 0;
        float z = 0;
        //攻守方的在跑
        if (currentBaller.team == PRIVORACoreGameManager.current.currentDefensingTeam)
        {
            if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.FrontCourt)
            {
                moveOnly = true;
                // All five position groups compute the same thing: current x plus jitter in [-2,
                // 2], current z kept. A cardPosition in none of the groups leaves x and z at 0.
                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
                     currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB)
                {
                    x = currentBaller.transform.position.x + Random.Range(-2f, 2f);
                    z = currentBaller.transform.position.z;
                }
                else if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CM ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
                {
                    x = currentBaller.transform.position.x + Random.Range(-2f, 2f);
                    z = currentBaller.transform.position.z;
                }
                else if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CAM)
                {
                    x = currentBaller.transform.position.x + Random.Range(-2f, 2f);
                    z = currentBaller.transform.position.z;
                }
                else if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CDM)
                {
                    x = currentBaller.transform.position.x + Random.Range(-2f, 2f);
                    z = currentBaller.transform.position.z;
                }
                else if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW ||
                 currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
                {
                    x = currentBaller.transform.position.x + Random.Range(-2f, 2f);
                    z = currentBaller.transform.position.z;
                }

                // Clamps x to [-34, 34]; for example, x = 35.1 becomes 34.
                x = Mathf.Max(x, -34f);
                x = Mathf.Min(x, 34f);

                currentBaller.dynamicFormationPosition = new Vector3(x, 0, z);
                {
                    // Multiplying by factor, the z of attackForward, lets one comparison work for
                    // both attack directions. With factor 1 and a defense line at z 20, the
                    // pull-back band is [18, 19.5].
                    float factor = currentBaller.team.attackForward.z;
                    var ourDefLineZ = currentBaller.theOtherTeam.defenseLine.z;
                    var ourDefLineZMin = ourDefLineZ - 2 * factor;
                    var ourDefLineZMax = ourDefLineZ - 0.5f * factor;
                    float target_z = Random.Range(ourDefLineZMin, ourDefLineZMax);
                    target_z = Mathf.Max(target_z, -51.5f);
                    target_z = Mathf.Min(target_z, 51.5f);
                    // True when the target is past the opponent defense line in the attack
                    // direction; for example, factor -1, z -25, line -20 gives 25 > 20, so z is
                    // replaced.
                    if (currentBaller.dynamicFormationPosition.z * factor > ourDefLineZ * factor)
                    {
                        moveOnly = true;
                        currentBaller.dynamicFormationPosition = new Vector3(currentBaller.dynamicFormationPosition.x, 0, target_z);
                    }
                }
                currentBaller.ForwardToWithVelocity(
                    currentBaller.dynamicFormationPosition,
                    currentBaller.getMaxVelocity() * largerSpeedRatio,
                    currentBaller.dynamicFormationPosition);
            }
            else
            {
                // 放在防守本方禁区线表现不好, 改为根据cardPosition偏移一段距离
                currentBaller.dynamicFormationPosition = currentBaller.formationPosition + currentBaller.team.attackForward * PRIVORACardPostionMiniFactor.OnKeeperDefence[(int)currentBaller.positionType - 1];
                // Index is positionType minus one, so position type 1 reads slot 0 of
                // OnKeeperDefence.
                currentBaller.ForwardToWithVelocity(currentBaller.dynamicFormationPosition, currentBaller.getMaxVelocity() * largerSpeedRatio, currentBaller.dynamicFormationPosition);
            }
        }
        else
        {
            // The attacking side offsets its formation position along attackForward by the
            // OnKeeperAttack factor for its position type.
            currentBaller.dynamicFormationPosition = currentBaller.formationPosition + currentBaller.team.attackForward * PRIVORACardPostionMiniFactor.OnKeeperAttack[(int)currentBaller.positionType - 1];
            // With its own FrontCourt tactic, the attacking team measures against getOutLineZ
            // instead of the opponent line, and it does not set moveOnly, so it still waits for
            // arrival.
            if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.FrontCourt)
            {
                float factor = currentBaller.team.attackForward.z;
                float outLineZ = PRIVORACoreGameManager.current.getOutLineZ();
                var ourDefLineZMin = outLineZ - 2 * factor;
                var ourDefLineZMax = outLineZ - 0.5f * factor;
                float target_z = Random.Range(ourDefLineZMin, ourDefLineZMax);
                target_z = Mathf.Max(target_z, -51.5f);
                target_z = Mathf.Min(target_z, 51.5f);
                // The pull-back only replaces z; the x offset from the attack factor is kept.
                if (currentBaller.dynamicFormationPosition.z * factor > outLineZ * factor)
                {
                    currentBaller.dynamicFormationPosition = new Vector3(currentBaller.dynamicFormationPosition.x, 0, target_z);
                }
            }
            //没有上线
            else
            {
                float factor = currentBaller.team.attackForward.z;
                var ourDefLineZ = currentBaller.theOtherTeam.defenseLine.z;
                var ourDefLineZMin = ourDefLineZ - 2 * factor;
                var ourDefLineZMax = ourDefLineZ - 0.5f * factor;
                float target_z = Random.Range(ourDefLineZMin, ourDefLineZMax);
                target_z = Mathf.Max(target_z, -51.5f);
                target_z = Mathf.Min(target_z, 51.5f);
                // Only this attacking branch ends early when pulled back; an unchanged target
                // falls through to the waiting loop.
                if (currentBaller.dynamicFormationPosition.z * factor > ourDefLineZ * factor)
                {
                    moveOnly = true;
                    currentBaller.dynamicFormationPosition = new Vector3(currentBaller.dynamicFormationPosition.x, 0, target_z);
                }
            }
            // Editor-only aid: a white line to the target, shown for 0.1 s.
            Debug.DrawLine(currentBaller.transform.position, currentBaller.dynamicFormationPosition, Color.white, 0.1f);
            currentBaller.ForwardToWithVelocity(
                    currentBaller.dynamicFormationPosition,
                    currentBaller.getMaxVelocity() * largerSpeedRatio,
                    currentBaller.dynamicFormationPosition);
        }
        // Setting moveOnly means the player only needed a move order, so the AI ends without the
        // waiting stand.
        onBeforeRealExecute(currentBaller, null);
        if (moveOnly)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        // The state is re-checked once per frame, so the loop ends on the first frame after the
        // goal kick or throw is over.
        while (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.GoalKick
        || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.GoalThrow)
        {
            // isArr keeps playWaittingStand from being replayed every frame once the player has
            // arrived.
            if (!isArr)
            {
                // Arrival is measured against the dynamic target, with a
                // 0.1 unit tolerance.
                if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.dynamicFormationPosition) < 0.1f)
                {
                    isArr = true;
                    currentBaller.playWaittingStand();
                }
            }
            // An external stopAI request ends the loop early and still runs the stand cleanup.
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return waitForEndOfFrame;
        }
        stopThisAi(currentBaller);
    }
    /// <summary>
    /// Acts only after arrival; resetting isArr lets the next execute play the stand again.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        if (isArr)
        {
            currentBaller.exitWaittingStand(currentBaller);
            isArr = false;
        }
    }
}
