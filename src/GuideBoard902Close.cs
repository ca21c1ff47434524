/*
 * On close, if guide 550 is still needed and 580 is not, it shows the community speak guide for
 * 580 and then runs the base close.
 */
using UnityEngine;

public class GuideBoard902Close : CCBoardCloseController
{
    protected override void Click()
    {
        int level = GM.current.playerClub.level;
        if (GM.current.playerClub.needGuide(550) == true && GM.current.playerClub.needGuide(580) == false)
        {
            CMM.current.ui.show<GuideCommunitySpeak>().loadData(new int[] { 580 });
        }

        base.Click();
    }
}
