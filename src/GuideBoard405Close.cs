/*
 * On close, when guide 6201 is still needed and 6203 is not, it closes 6203 and shows MainToLeft
 * unless guide 6300 is needed. It then sets background music from the saved setting and runs the
 * base close.
 */
using UnityEngine;

public class GuideBoard405Close : CCBoardCloseController
{
    protected override void Click()
    {
        if (GM.current.playerClub.needGuide(6201) == true && GM.current.playerClub.needGuide(6203) == false)
        {
            GM.current.playerClub.closeGuide(6203);

            if (GM.current.playerClub.needGuide(6300) == false)
            {
                CMM.current.ui.show<MainToLeft>();
            }
        }

        // The key joins channel, area and account ids; with no saved data, or a flag of 0, music
        // is enabled.
        SysDiskData sysDiskData = DiskDataFactory.createFromDisk<SysDiskData>(CMM.current.gameConfig.channelId + "_" + CMM.current.user.areaId + "_" + CMM.current.user.accountId + "_" + "SysDiskData");
        if (sysDiskData != null)
        {
            if (sysDiskData.flagOfBackgroudMusic == 0)
            {
                CMM.current.backgroudMusic.enabled = true;
            }
            else
            {
                CMM.current.backgroudMusic.enabled = false;
            }
        }
        else
        {
            CMM.current.backgroudMusic.enabled = true;
        }


        base.Click();
    }
}
