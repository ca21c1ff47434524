/*
 * Notice popup for the lineup screen. Start fills the notice text from rule memo 1114 with the
 * player club's match currency and base match money. Close saves whether the toggle is checked,
 * keyed by channel, area and account. It then lets the owning top board open its next board before
 * this popup closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupNoticeBoard : PRIVORAMaskBehaviour{

    [SerializeField] public Toggle selectToggle_;
    [SerializeField] protected Text contentText_;

    private PRIVORALineupBoardTop privoRaLineupBoardTop_ = null;
    [SerializeField] protected Image sourceImg;
    [SerializeField] protected Image shenheImg;

    private void Awake()
    {
        if (CMM.current.getDebugState())
        {
            sourceImg.gameObject.SetActive(false);
            shenheImg.gameObject.SetActive(true);
        }
    }

    private void Start()
    {
        selectToggle_.isOn = false;

        PRIVORARuleMemo ruleMemo = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1114);

        // The localized memo is used as a format string: {0} receives the match currency and {1}
        // the base match money.
        contentText_.text = string.Format(DFCI.DFClocalize(ruleMemo.memo), DFCGM.current.PRIVORAPlayerClub.myMatchCurrency, DFCGM.current.PRIVORAPlayerClub.changeBaseMatchMoney);
    }

    public void SetLineupBoardTop(PRIVORALineupBoardTop privoRaLineupBoardTop)
    {
        privoRaLineupBoardTop_ = privoRaLineupBoardTop;
    }

    public void Close()
    {
        //记录选项是否勾选
        string memoryKey = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        PRIVORALineUpOtherData uploadData = PRIVORADiskDataFactory.createFromDisk<PRIVORALineUpOtherData>(memoryKey + "_PRIVORALineUpOtherData");

        //第一次创建
        if (uploadData == null)
        {
            uploadData = new PRIVORALineUpOtherData();
        }

        uploadData.noticeClose = (selectToggle_.isOn == true ? 1 : 0);
        uploadData.saveResponse(memoryKey);

        // Only set through SetLineupBoardTop; without it the popup just closes.
        if (privoRaLineupBoardTop_ != null)
        {
            privoRaLineupBoardTop_.FirstOpenRestBoard();
        }

        UIDFCExtend.PRIVORAClose(transform);
    }
}
