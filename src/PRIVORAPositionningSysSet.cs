/*
 * Settings panel that loads the player's stored defense-area choice, lets toggles change it and
 * saves it on close. Init keys the stored data by channel, area and account, and setDefenseAreaId
 * marks a change. commit, wired to the close button, saves the data and reapplies team A's scopes
 * only when something changed, then destroys the panel and resets the time scale.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 计划中的系统能力设置界面
/// 目前仅为防守领域范围相关
/// </summary>
public class PRIVORAPositionningSysSet : PRIVORAMaskBehaviour {



    [SerializeField]
    Button closeBtn;

    private PRIVORASysDiskData oldSysDiskData_;
    private PRIVORASysDiskData sysDiskData_;
    private string soleStr_;
    bool isChange_;
	// Use this for initialization
	void Awake () {
        Init();
    }

    private void Init()
    {
        isChange_ = false;
        soleStr_ = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        sysDiskData_ = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskData>(soleStr_ + "_PRIVORASysDiskData");

        if (sysDiskData_ == null)
        {
            sysDiskData_ = new PRIVORASysDiskData();
        }

        // Both fields hold the same object, so writes made by setDefenseAreaId are also seen
        // through getOldSysDiskData.
        oldSysDiskData_ = sysDiskData_;

        closeBtn.onClick.AddListener(commit);
    }

    public PRIVORASysDiskData getOldSysDiskData()
    {
        return oldSysDiskData_;
    }

    public void setDefenseAreaId(PRIVORADefenseArea area)
    {
        int areaId = (int)area;
        if (areaId != oldSysDiskData_.flagOfDefenseArea)
        {
            isChange_ = true;
            sysDiskData_.flagOfDefenseArea = areaId;
        }
    }

    public void commit()
    {
        if (isChange_)
        {
            sysDiskData_.saveResponse(soleStr_);
            PRIVORATeamData data = DFCGM.current.PRIVORAPlayerClub.teamDataA;
            PRIVORACoreGameManager.current.teamA.setScopes(data, sysDiskData_);
        }
        DestroyImmediate(gameObject);
        PRIVORACoreGameManager.current.resetTimeScale();
    }
}
