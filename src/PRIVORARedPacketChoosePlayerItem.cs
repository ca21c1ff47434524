/*
 * One selectable member row in the red packet picker. loadData shows "weekDiamond/max" and keeps
 * the cap. The toggle adds or removes this member's ID on the parent board, refusing members at
 * the cap. changeTogState lets the board's select-all flip the toggle without this row adding its
 * ID a second time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 分红界面选择会员
/// </summary>
public class PRIVORARedPacketChoosePlayerItem : PRIVORAGuildMemberItem
{

    /// <summary>
    /// 该成员的领取数量
    /// </summary>
    [SerializeField]
    protected Text diamondText_;

    /// <summary>
    /// 选择按钮
    /// </summary>
    [SerializeField]
    protected Toggle togSelect_;

    private PRIVORARedPacketChoosePlayerBoard redPacketChoosePlayerBoard_;

    private bool isSelectByAll = false;

    private int maxWeekDiamond_;


    void Start()
    {
        togSelect_.onValueChanged.AddListener(onDataChanged);
        if (redPacketChoosePlayerBoard_ == null)
        {
            // The board is found in the parents at Start unless it was already set.
            redPacketChoosePlayerBoard_ = transform.CCFindInParents<PRIVORARedPacketChoosePlayerBoard>();
        }
    }
    

    public override void loadData(PRIVORASocietyClub societyClub, int maxWeekDiamond = 0)
    {
        base.loadData(societyClub, 0);
        maxWeekDiamond_ = maxWeekDiamond;
        diamondText_.text = string.Format("{0}/{1}", societyClub_.weekDiamond, maxWeekDiamond);
    }


    /// <summary>
    /// 会员选择改变
    /// </summary>
    /// <param name="changed"></param>
    public void onDataChanged(bool changed)
    {
        if (isSelectByAll)
        {
            isSelectByAll = false;
            return;
        }
        if (changed)
        {
            //需要判断可领取的公会币是否正常
            CMM.current.playSoundEffect("Audio/hitButton");
            if (societyClub_.weekDiamond < maxWeekDiamond_)
            {
                redPacketChoosePlayerBoard_.selectClubIDs.Add(societyClub_.id);
            }
            else
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("该成员周领取公会币数量已达上限！"), 1.5f);
                // Turning the toggle off fires onDataChanged(false), which tries to remove an ID
                // that was never added, and that removal does nothing.
                togSelect_.isOn = false;
            }
        }
        else
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            redPacketChoosePlayerBoard_.selectClubIDs.Remove(societyClub_.id);
        }
    }

    public void changeTogState(bool isSelect)
    {
        // The flag is set only when select-all turns the row on and the row was off, because only
        // then does the toggle callback fire. That callback clears the flag and returns, since the
        // board adds all IDs itself. When turning off, the flag stays false and the callback
        // removes the ID.
        isSelectByAll = isSelect && togSelect_.isOn != isSelect;
        togSelect_.isOn = isSelect;
    }


}
