/*
 * Match-guide step 112 remembers a baller and writes its name to the user's local disk data. The
 * hand press closes guide 112 and, when needGuide(113) is false, opens GuideStep1_13 with the
 * baller's first skill name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideStep1_12 : GuideMatch
{
    public Text conetext;
    private Baller baller_;
	// Use this for initialization
	void Start () 
    {
        changeDressing();
        loadData(new int[] { 112 });
	}


    protected override IEnumerator OnHandPosClick()
    {
        UIExtend.CCClose(transform, true);
        GM.current.playerClub.closeGuide(112);
        if (!GM.current.playerClub.needGuide(113))
        {
            // showName must run before the hand press, because baller_.data.skills[0] is read here
            // and the baller needs at least one skill.
            CMM.current.ui.show<GuideStep1_13>().showSkillName(baller_.data.skills[0].name);
        }
        yield return new WaitForEndOfFrame();
    }

    public void showName(Baller baller)
    {
        baller_ = baller;
        // Uses the same channelId_areaId_accountId key as the intro step, so both steps load the
        // same local record.
        string playerPrefsString = string.Format("{0}_{1}_{2}",
               CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        UserLocalDiskData userLocalDiskData = DiskDataFactory
            .createFromDisk<UserLocalDiskData>(playerPrefsString + "_UserLocalDiskData");
        // Either branch stores the name in freeFirstDiamonDrawCard and saves; the null branch only
        // creates the record first.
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
