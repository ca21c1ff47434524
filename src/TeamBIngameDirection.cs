/*
 * Retargets the marker at team B. It stops when team B is missing and chooses the chaser, last
 * holder or team B's best defender by whether team B is attacking. All placement and texture logic
 * comes from the base class.
 */
using UnityEngine;

public class TeamBIngameDirection : TeamAIngameDirection
{
    protected override bool canBreak()
    {
        return CoreGameManager.current == null
            || CoreGameManager.current.teamB == null;
    }

    protected override Baller getBaller()
    {
        // 进攻状态
        Baller baller;
        if (CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamB)
        {
            if (CoreGameManager.current.attackChasingBaller == null)
            {
                baller = CoreGameManager.current.lastHoldingBaller;
            }
            else
            {
                baller = CoreGameManager.current.attackChasingBaller;
            }
        }
        // 防御状态
        else
        {
            if (CoreGameManager.current.defenseChasingBaller == null)
            {
                baller = CoreGameManager.current.teamB.myTeamBestDefender;
            }
            else
            {
                baller = CoreGameManager.current.defenseChasingBaller;
            }
        }
        return baller;
    }


}
