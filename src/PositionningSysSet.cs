/*
 * A settings panel that loads per-account system settings from disk on Awake, falling back to
 * defaults when nothing is stored. Toggles report the chosen defense area to it. Closing it saves
 * any change and applies it to team A, then the panel destroys itself and restores the time scale.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PositionningSysSet : CCMaskBehaviour
{
    [SerializeField]
    private Button closeBtn;
    /// <summary>
    /// 旧系统设定信息
    /// </summary>
    private SysDiskData oldSysDiskData_;
    /// <summary>
    /// 更新后的系统设定信息
    /// </summary>
    private SysDiskData sysDiskData_;
    private string soleStr_;
    private bool isChange_;
    void Awake()
    {
        Init();
    }
    void Init()
    {
        isChange_ = false;
        // The key joins the channel, area and account ids, so each account in each channel and
        // area keeps its own saved settings.
        soleStr_ = String.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        
        this.sysDiskData_ = DiskDataFactory.createFromDisk<SysDiskData>(soleStr_ + "_SysDiskData");
        if (this.sysDiskData_ == null)
        {
            this.sysDiskData_ = new SysDiskData();
        }
        this.oldSysDiskData_ = this.sysDiskData_;
        closeBtn.onClick.AddListener(commit);
    }
    public SysDiskData getOldSysDiskData()
    {
        return oldSysDiskData_;
    }

   

    public void setDefenseAreaId(DefenseArea area)
    {
        int areaId = (int)area;
        // Only a value that differs from the loaded setting marks the panel as changed.
        if (areaId != oldSysDiskData_.flagOfDefenseArea)
        {
            isChange_ = true;
            sysDiskData_.flagOfDefenseArea = areaId;
        }
    }

    public void commit()
    {
        // Without a change, closing neither writes to disk nor resets team A's scopes.
        if (isChange_)
        {
            sysDiskData_.saveResponse(soleStr_);
            TeamData teamData = GM.current.playerClub.teamDataA;
            CoreGameManager.current.teamA.setScopes(teamData, sysDiskData_);
        }
        DestroyImmediate(this.gameObject);

        CoreGameManager.current.resetTimeScale();
    }
}
