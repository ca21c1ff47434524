/*
 * Shows one guild member as a selectable row when choosing red packet recipients, filling its
 * texts and avatar border from a SocietyClub. Its toggle adds or removes the member's club id in
 * the parent RedPacketChoosePlayerBoard's SelectClubIDs, and refuses members whose weekly diamonds
 * have reached the cap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择成员成员信息
/// </summary>
public class RedPacketChoosePlayerItem : GuildMemberItem
{
    [SerializeField] protected Text DiamondText_;
    [SerializeField] protected Toggle TogSelect_;
    private BorderAvter borderAvter_;

    private RedPacketChoosePlayerBoard redPacketChoosePlayerBoard_;

    /// <summary>
    /// Set just before a select-all switches the toggle from off to on, so that one onValueChanged
    /// call is ignored and skips both the sound and the SelectClubIDs update.
    /// </summary>
    private bool isSelectByAll = false;  //一键全选

    private int maxWeekDiamond_;

    private void Start()
    {
        TogSelect_.onValueChanged.AddListener(onDataChanged);
        if (redPacketChoosePlayerBoard_ == null)
        {
            redPacketChoosePlayerBoard_ = UIExtend.CCFindInParents<RedPacketChoosePlayerBoard>(transform);
        }
    }

    /// <summary>
    /// A null societyClub keeps the member already loaded, for the texts and the border alike; a
    /// first call with null has no member to show.
    /// </summary>
    public override void loadData(SocietyClub societyClub, int maxWeekDiamond = 0)
    {
        if (societyClub != null)
        {
            this.societyClub_ = societyClub;
        }
        // Stored even when societyClub is null; with the default 0, no member passes the
        // weekDiamond < maxWeekDiamond_ check in onDataChanged.
        maxWeekDiamond_ = maxWeekDiamond;
        MemberNameText_.text = this.societyClub_.name;
        ClubLvlText_.text = this.societyClub_.level.ToString();
        DiamondText_.text = $"{this.societyClub_.weekDiamond}/{maxWeekDiamond}";
        // Privilege ids 1 to 4 map to jobs[0] to jobs[3]; any other value leaves JobText_ as it
        // was.
        int level = (ushort)this.societyClub_.societyPrivilegeId;
        if (level > 0 && level <= 4)
        {
            JobText_.text = jobs[level - 1];
        }

        contributeText_.text = $"{this.societyClub_.allSocietySumPercent}%";
        var prefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/"+ GM.current.playerClub.GetBorderId(this.societyClub_.borderId, this.societyClub_.id, -99));
        clubBorder_ = UnityEngine.GameObject.Instantiate(prefab);
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
        borderAvter_ = clubBorder_.GetComponent<BorderAvter>();
        borderAvter_.load(this.societyClub_.badgeId, MatchType.None, false, true, true);
        borderAvter_.loadWorldRank(this.societyClub_.id, -99);
        Star_.gameObject.SetActive(this.societyClub_.id == GM.current.playerClub.id);

    }

    public void onDataChanged(bool changed)
    {
        if (isSelectByAll)
        {
            isSelectByAll = false;
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        if (changed)
        {
            // Example: with maxWeekDiamond_ 10, a member at 9 is added and a member at 10 is
            // refused.
            if (societyClub_.weekDiamond < maxWeekDiamond_)
            {
                redPacketChoosePlayerBoard_.SelectClubIDs.Add(societyClub_.id);
            }
            else
            {
                CMM.current.ui.showSingletonMessage(l.localize("该成员周领取钻石数量已达上限！"), 1.5f);
                // Switching the toggle back off calls this handler again with false, which runs
                // the removal branch.
                TogSelect_.isOn = false;
            }
        }
        else
        {
            redPacketChoosePlayerBoard_.SelectClubIDs.Remove(societyClub_.id);
        }
    }

    public void changeTogState(bool isSelect)
    {
        // The flag is set only when the toggle will actually flip from off to on, because only
        // then does onValueChanged fire for this change.
        isSelectByAll = isSelect && !TogSelect_.isOn;
        TogSelect_.isOn = isSelect;
    }
}
