/*
 * Board for career matches. On start it sets the normal-level flag, and jumpTo forwards a stage to
 * its LeagueAvatars child.
 */
using UnityEngine;


public class CareerMatchBoard : AutoEnableChildrenBehaviour<CCBoardCloseController>
{
    void Start()
    {
        CCGlobalVariable.isCurrentNormalLevel_ = true;
    }

    public void jumpTo(CareerSmall careerSmall)
    {
        GetComponentInChildren<LeagueAvatars>().setJumpToCareer(careerSmall, true);
    }
}
