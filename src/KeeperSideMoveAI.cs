/*
 * Slides a goalkeeper across the front of its own goal to cover the ball's pass position. think
 * opens the AI by the ball's z side and the attacking team, with the sides swapped after half
 * time. execute computes a target from passPosition once, then each frame clamps it and walks the
 * keeper toward it while facing the ball, until play leaves normal or stopAI is set. The side-move
 * animator flag is set at start and cleared by stopThisAi.
 */
using System.Collections;
using UnityEngine;

public class KeeperSideMoveAI : DefenseScopeAI
{
    public KeeperSideMoveAI()
    {
        level = 100;
        ratio = 0.1221f;
        param=AnimatorParam.SaveBall;
    }

    protected override bool ready(Baller currentBaller)
    {
        GoalKeeper gk = currentBaller as GoalKeeper;
        // Only a goalkeeper not holding the ball by hand qualifies.
        if (gk != null && base.ready(currentBaller) && !gk.isHoldBallByHand)
        {
            return true;
        }

        return false;
    }

    protected override bool think(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        if (ready(currentBaller))
        {
            //门将Z / 进攻方 方向一致时   AI开启
            if ((!CoreGameManager.current.hasEnterHalfTime
                 && ((football.transform.position.z >= 0 &&
                      CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamA) ||
                     (football.transform.position.z <= 0 &&
                      CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamB)))
                || (CoreGameManager.current.hasEnterHalfTime &&
                    ((football.transform.position.z <= 0 &&
                      CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamA) ||
                     (football.transform.position.z >= 0 &&
                      CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamB))))
            {
                return true;
            }
        }

        return false;
    }
    protected override IEnumerator execute(Baller currentBaller)
    {
        GoalKeeper keeper = currentBaller as GoalKeeper;
        Football football = CoreGameManager.current.football;
        Vector3 moveToPosition = Vector3.zero;
        Vector3 kickPosition = Vector3.zero;

        //以face-off为目标进行移动
        moveToPosition = football.passPosition;
        moveToPosition.y=0;
        keeper.setKeeperSideMoveAmountBool(true);
        //-0.6 hack 计算误差
        //根据球Vector3的比例 守门员站在门框延长线上（真实的射门点比较准确）
        var RadiusOfGoalArea = Mathf.Pow(Mathf.Pow((moveToPosition.x-currentBaller.team.goalmouthCenterPoint.x),2)+Mathf.Pow((moveToPosition.z-currentBaller.team.goalmouthCenterPoint.z),2),0.25f)/2-0.6f;
        float penaltyCenterYZVector3 = Mathf.Sqrt(Mathf.Pow((moveToPosition.x - currentBaller.team.goalmouthCenterPoint.x),2)+Mathf.Pow((moveToPosition.z - currentBaller.team.goalmouthCenterPoint.z),2)) ;
        // Target lies on the line from goal center toward the pass position, GoalmouthLength/4
        // plus that radius away; with a length of 7.32 and radius 1.4 that is 3.23.
        kickPosition.x = currentBaller.team.goalmouthCenterPoint.x + (float)(GM.current.field.GoalmouthLength/4 + RadiusOfGoalArea) * (moveToPosition.x - currentBaller.team.goalmouthCenterPoint.x) / penaltyCenterYZVector3;
        kickPosition.z = currentBaller.team.goalmouthCenterPoint.z + (float)(GM.current.field.GoalmouthLength/4 + RadiusOfGoalArea) * (moveToPosition.z - currentBaller.team.goalmouthCenterPoint.z) / penaltyCenterYZVector3;
        kickPosition.y = 0;

        onBeforeRealExecute(currentBaller, null);

        // Pass positions beyond ±52.5 on z end the AI before any move.
        if (moveToPosition.z >= 52.5f || moveToPosition.z <= -52.5f)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        keeper.RotateTo(football.transform.position);

        yield return new WaitForEndOfFrame();
        // The keeper follows the ball while play is normal and nothing asks him to stop (a save, a
        // goal kick), as the other defending AIs do.
        while (isMatchNormal() && !currentBaller.stopAI)
        {
            float moveToVelocity = 0f;
            // Full approach at 60% of max speed, slowing to 15% within 0.5 units of the target.
            if (Vector3.Distance(transform.position, kickPosition) > 0.5f)
            {
                moveToVelocity = keeper.getMaxVelocity() * 0.6f;
            }
            else
            {
                moveToVelocity = keeper.getMaxVelocity() * 0.15f;
            }
            
            // Pulls z to at least 38 in magnitude, on the own goal's sign; with a negative goal z,
            // -20 becomes -38.
            if (Mathf.Abs(kickPosition.z)<38) {
                int operation = (int)(keeper.team.goalmouthCenterPoint.z/Mathf.Abs(keeper.team.goalmouthCenterPoint.z));
                kickPosition.z = 38 * operation;
            }
            // Caps x to ±19, so 25 becomes 19.
            if (Mathf.Abs(kickPosition.x)>19) {
                int operation = (int)(kickPosition.x/Mathf.Abs(kickPosition.x));
                kickPosition.x = 19 * operation;
            }

            // Clamps the keeper back to ground height if it has sunk below y 0.
            if (keeper.transform.position.y < 0)
            {
                keeper.transform.position = new Vector3(keeper.transform.position.x, 0, keeper.transform.position.z);
            }
            keeper.checkGKInOtherField();
            keeper.lookTarget = football.transform;
            keeper.ForwardToWithVelocity(kickPosition, moveToVelocity, football.transform.position);

            // When the ball's tick position is past ±51 on z and ±32 on x, the target is rebuilt
            // from the pass position with the same clamps and approached at 20% speed.
            if (Mathf.Abs(football.tickPosition.z)>51 && Mathf.Abs(football.tickPosition.x)>32) {
                kickPosition = football.passPosition;
                if (Mathf.Abs(kickPosition.z)<38) {
                    int operation = (int)(keeper.team.goalmouthCenterPoint.z/Mathf.Abs(keeper.team.goalmouthCenterPoint.z));
                    kickPosition.z = 38 * operation;
                }
                if (Mathf.Abs(kickPosition.x)>19) {
                    int operation = (int)(kickPosition.x/Mathf.Abs(kickPosition.x));
                    kickPosition.x = 19 * operation;
                }
                keeper.ForwardToWithVelocity(kickPosition, keeper.getMaxVelocity() * 0.2f, football.transform.position);
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Only clears the side-move flag; velocity and animation are left to other AIs.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        (currentBaller as GoalKeeper).setKeeperSideMoveAmountBool(false);
    }
}
