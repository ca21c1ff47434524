/*
 * The defensive version of AttackTacticsArea: reload clears isAttack_, lists the coach's two
 * defend tactics, selects the one the lineup uses and loads it.
 */
using UnityEngine;

public class DefenceTacticsArea : AttackTacticsArea
{
    public override void reload()
    {
        isAttack_ = false;
        tacticsArr_ = new int[] { GM.current.playerClub.lineup.coach.defendTactics1, GM.current.playerClub.lineup.coach.defendTactics2 };
        // If no entry matches, currentIndx_ keeps its earlier value.
        for (int i = 0; i < tacticsArr_.Length; i++)
        {
            if (tacticsArr_[i] == GM.current.playerClub.lineup.tacticsDefendId)
            {
                currentIndx_ = i;
                break;
            }
        }
        loadTactics(GM.current.playerClub.lineup.tacticsDefendId);
    }
}
