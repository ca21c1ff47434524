/*
 * Opens the elite career screen by marking the current mode as not normal, then fetches elite
 * match info once the player club exists. The data is written to memory only when the fetch
 * reports no server error. jumpTo hands the target stage to the child avatar component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EliteCarrerMatchBoard : AutoEnableChildrenBehaviour<CCBoardCloseController>
{
    void Start()
    {
        CCGlobalVariable.isCurrentNormalLevel_ = false;
        StartCoroutine(GetEliteMatchInfo());
    }

    public void jumpTo(CareerSmall careerSmall)
    {
        var leagueAvatars = GetComponentInChildren<EliteCarrerLeagueAvatars>();
        leagueAvatars.setJumpToCareer(careerSmall, true);
    }

    IEnumerator GetEliteMatchInfo()
    {
        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        var matchInfo = new EliteCareerMatchInfoWrapper();
        matchInfo.matchType = (int)MatchType.EliteCarrer;
        yield return StartCoroutine(matchInfo.sync());

        if (matchInfo.hasServerError)
        {
            yield break;
        }
        matchInfo.syncToMemory();
    }
}
