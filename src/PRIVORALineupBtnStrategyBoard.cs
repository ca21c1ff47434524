/*
 * Marks in a per-account disk record that the strategy popup has been opened, then shows the
 * strategy board under the lineup board and closes this button's panel. SetLineupBoard must be
 * called before OnStrategyClick, because the board's transform becomes the new parent.
 */
using UnityEngine;

public class PRIVORALineupBtnStrategyBoard : PRIVORAMaskBehaviour
{
    private PRIVORALineupBoard privoRaLineupBoard_;

    public void SetLineupBoard(PRIVORALineupBoard privoRaLineupBoard)
    {
        privoRaLineupBoard_ = privoRaLineupBoard;
    }

    public void OnStrategyClick()
    {
        // 保存本地数据 是否显示攻略
        var cachePath = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        // The disk key is channel, area and account ids plus the record type name, e.g. 3, 12, 900
        // give "3_12_900_PRIVORALineUpOtherData"; a missing record starts from defaults.
        PRIVORALineUpOtherData lineUpOtherData = PRIVORADiskDataFactory.createFromDisk<PRIVORALineUpOtherData>(cachePath + "_" + typeof(PRIVORALineUpOtherData).Name);
        if (lineUpOtherData == null)
        {
            lineUpOtherData = new PRIVORALineUpOtherData();
        }
        lineUpOtherData.strategyPop = 1;
        lineUpOtherData.saveResponse(cachePath);
        // 显示
        CMM.current.ui.show<PRIVORALineupStrategyBoard>("Prefabs/UI/Lineup/", privoRaLineupBoard_.transform);
        
        // 隐藏
        UIDFCExtend.PRIVORAClose(this.transform, true);
    }

}
