/*
 * Shows a red dot on the society entry button and opens the society screens on click. OnEnable
 * loads per-account click dates from disk, sets one daily flag each for task, rent and buff, then
 * calls ShowRedPoint, which combines those flags with the club's red-point states. SyncClick
 * checks the opening thresholds from constant row 1, refreshes the society id from the server and
 * picks the board to open.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABtnSocietyBoard : PRIVORAButtonClickBehaviour, IDFCRedPoint
{
    [SerializeField]
    private Image redImage;

    private bool showTaskRedPoint;

    private bool showRentRedPoint;

    private bool showBuffRedPoint;

    private void OnEnable()
    {
        var cacheData = PRIVORADiskDataFactory.createFromDisk<PRIVORASocietyRedPointData>(
            CMM.current.gameConfig.channelId + "_" + CMM.current.user.areaId + "_" + CMM.current.user.accountId + "_PRIVORASocietyRedPointData");
        // Only the date parts are compared: a server time on the 2nd and a last task click on the
        // 1st give Compare 1 and allow the dot, while a click on the same day gives 0 and hides
        // it. A missing cache or a missing saved date also allows it.
        if (cacheData == null || cacheData.lastTaskClickTime == null || System.DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.serverTime.Date, System.DateTime.Parse(cacheData.lastTaskClickTime).Date)>0)
            showTaskRedPoint = true;
        else
            showTaskRedPoint = false;

        if (cacheData == null || cacheData.lastRentClickTime == null || System.DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.serverTime.Date, System.DateTime.Parse(cacheData.lastRentClickTime).Date) > 0)
            showRentRedPoint = true;
        else
            showRentRedPoint = false;

        if (cacheData == null || cacheData.lastBuffClickTime == null || System.DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.serverTime.Date, System.DateTime.Parse(cacheData.lastBuffClickTime).Date) > 0)
            showBuffRedPoint = true;
        else
            showBuffRedPoint = false;

        ShowRedPoint();
    }

	public void ShowRedPoint(bool fromServer = false) {
        // The apply and new-rent states show the dot on their own; rent, task and buff also need
        // today's flag, and buff also needs societyPrivilegeId of 2 or less.
        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.SocietyApplyNew) ||
            (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.SocietyRent) && showRentRedPoint) ||
            (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.SocietyNewRent)) ||
            (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.SocietyTask) && showTaskRedPoint) ||
            (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.SocietyBuff) && showBuffRedPoint && DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId <= 2)) {
            if (!redImage.gameObject.activeSelf)
                redImage.gameObject.SetActive(true);
        } else {
            if (redImage.gameObject.activeSelf)
                redImage.gameObject.SetActive(false);
        }
	}

    override protected IEnumerator SyncClick()
    {
        var cvData = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
        if (cvData == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("表数据为空"), 1.5f);
            yield break;
        }

        // Entry is blocked only when both levels are short: with societyOpenLv 10 and
        // societyOpenVipLv 3, a club level of 12 at VIP 0 passes.
        if (DFCGM.current.PRIVORAPlayerClub.vipLevel < cvData.societyOpenVipLv &&
            DFCGM.current.PRIVORAPlayerClub.level < cvData.societyOpenLv)
        {
            CMM.current.ui.showSingletonMessage(
                DFCI.DFClocalize(string.Format(DFCI.DFClocalize("俱乐部等级达到{0}级或VIP等级达到{1}级后开放此功能！"),
                    cvData.societyOpenLv, cvData.societyOpenVipLv)), 1.5f);
            yield break;
        }

        var wrapper = new PRIVORAGetClubSocietyIdWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();
        // After syncToMemory, societyId -99 means bad data and -1 means no society yet, which
        // opens the base board; any other id opens the info board on its GuildInfo tab.
        if (DFCGM.current.PRIVORAPlayerClub.societyId == -99)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会数据不对"), 1.5f);
            yield break;
        } else if(DFCGM.current.PRIVORAPlayerClub.societyId == -1)
        {
            CMM.current.ui.show<PRIVORAGuildBaseInfoBoard>("Prefabs/UI/Guild/");
        } else
        {
            var go = CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/");
            go.Show(PRIVORAGuildGoto.GuildInfo);
        }

        yield return new WaitForEndOfFrame();
    }

}
