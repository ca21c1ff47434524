/*
 * Fills a team's container on a match board with one item per fetter entry from the team's random
 * attributes, clearing old items first.
 */
using System.Linq;
using UnityEngine;
using DG.Tweening;
using IFix;
using LitJson;

public class PRIVORAFetterMatchBoard : MonoBehaviour
{
    public Transform teamA_;
    public Transform teamB_;

    public void loadTeamA(PRIVORARandomAttrs  privoRaRandomAttrs)
    {
        UpdateFetter(privoRaRandomAttrs, teamA_);
    }

    public void loadTeamB(PRIVORARandomAttrs privoRaRandomAttrs)
    {
        UpdateFetter(privoRaRandomAttrs, teamB_);
    }

    public void UpdateFetter(PRIVORARandomAttrs privoRaRandomAttrs, Transform teamData)
    {
        // Old items are removed before the early return, so missing or empty data leaves the
        // container empty.
        UIDFCExtend.PRIVORARemoveAllChildren(teamData);

        if (privoRaRandomAttrs == null || privoRaRandomAttrs.realFetterIds == null || privoRaRandomAttrs.realFetterIds.Length == 0)
            return;
        
        // Entries with a higher openFlag come first, and ties go to the larger fetterLength.
        var chest = privoRaRandomAttrs.realFetterIds
           .OrderByDescending(a => a.openFlag)
           .ThenByDescending(a => a.fetterLength).ToArray();


        for (int i1 = 0, len1 = chest.Length; i1 < len1; i1++)
        {
            var item = chest[i1];

            CMM.current.ui.show<PRIVORAFetterMatchBoardItem>("Prefabs/UI/Lineup/", teamData).LoadData(item);
        }

    }
}
