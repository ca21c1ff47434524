/*
 * Match-guide step 114 works like step 112: showName keeps the baller and saves its name to local
 * disk data, and the hand press closes guide 114 and opens GuideStep1_15 when needGuide(115) is
 * false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideStep1_14 : GuideMatch
{
    public Text conetext;
    private Baller baller_;
    void Start()
    {
        changeDressing();
        loadData(new int[] { 114 });
    }


    protected override IEnumerator OnHandPosClick()
    {
        UIExtend.CCClose(transform, true);
        GM.current.playerClub.closeGuide(114);
        if (!GM.current.playerClub.needGuide(115))
        {
            // Needs showName to have run first and the baller to have at least one skill.
            CMM.current.ui.show<GuideStep1_15>().showSkillName(baller_.data.skills[0].name);
        }
        yield return new WaitForEndOfFrame();
    }

    public void showName(Baller baller)
    {
        baller_ = baller;
        string playerPrefsString = string.Format("{0}_{1}_{2}",
               CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        UserLocalDiskData userLocalDiskData = DiskDataFactory
            .createFromDisk<UserLocalDiskData>(playerPrefsString + "_UserLocalDiskData");
        // Both branches write freeFirstDiamonDrawCard and save under the
        // channelId_areaId_accountId key; only the null case creates the record first.
        if (userLocalDiskData == null)
        {
            userLocalDiskData = new UserLocalDiskData();
            userLocalDiskData.freeFirstDiamonDrawCard = baller.data.name;
            userLocalDiskData.saveResponse(playerPrefsString);
        }
        else
        {
            userLocalDiskData.freeFirstDiamonDrawCard = baller.data.name;
            userLocalDiskData.saveResponse(playerPrefsString);
        }
    }
}
