/*
 * Decides on each think whether the defending team's best defender should start an automatic steal
 * on the ball carrier, keeping the parent steal behaviour and adding a team-wide cooldown.
 */
using UnityEngine;

public class PRIVORABreakThroughAutoStealAI : PRIVORABreakThroughStealAI
{

    public PRIVORABreakThroughAutoStealAI() : base()
    {
        this.level = 12;
        this.ratio = 0.632f;
        this.type = DFCAIType.Basis;
        this.LastThinkTimeLimit = 1;
    }
    protected override bool think(PRIVORABaller currentBaller)
    {
        // Only the defending team's best defender may act, and only under auto-play or when its
        // team is team B.
        if (!(PRIVORACoreGameManager.current.currentDefensingTeam == currentBaller.team && currentBaller.team.myTeamBestDefender == currentBaller && (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || PRIVORACoreGameManager.current.teamB == currentBaller.team)))
            return false;
        if (PRIVORACoreGameManager.current.football.shootStarting)
            return false;
        // only current possessingBaller handle auto steal
        var player = PRIVORACoreGameManager.current.possessingBaller;
        // Within steal range this branch fires without checking or resetting the team cooldown.
        if (currentBaller.isQianDuanToChanQiu() && player != null &&
            currentBaller.disBetweenTwoPoints(currentBaller.transform.position,player.transform.position) <= currentBaller.aiThinkStealScope(this)
            )
            return true;
        if (player != null &&
            currentBaller.disBetweenTwoPoints(currentBaller.transform.position, player.transform.position) <= currentBaller.aiThinkStealScope(this) &&
            currentBaller.teamThinkTimeLimit())
        {
            // The team cooldown shrinks as tackleTimes grows: 0 gives 3, 50 gives 2.25, 100 gives
            // 1.5.
            currentBaller.team.lastStealThinkTime = 3f * (1f - 0.5f * currentBaller.data.tackleTimes / 100f);
            return true;
        }
        return false;
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        base.stopThisAi(currentBaller);

    }
}
