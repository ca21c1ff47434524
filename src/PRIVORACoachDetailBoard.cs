using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coach detail popup: quality, post, head icon, name, attribute bonuses, country, club and the
/// coach's skill.
/// </summary>
public class PRIVORACoachDetailBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Image quality_;
    [SerializeField]
    protected Image qualityBadge_;
    [SerializeField]
    protected Text identity_;
    [SerializeField]
    protected Image headIcon_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text[] buffs_;
    [SerializeField]
    protected Text country_;
    [SerializeField]
    protected Text club_;
    [SerializeField]
    protected PRIVORACoachSkillItem privoRaCoachSkillItem_;

    /// <summary>
    /// Indexed by identity - 1: head coach, assistant, rented coach.
    /// </summary>
    private string[] identitys_ = new string[] { "主教练", "助教", "外教" };

    /// <summary>
    /// isLineUp counts the bonuses for the lineup, isNormalShow shows the bonuses a coach without a
    /// post has; showRent goes on to the skill icon.
    /// </summary>
    public void LoadData(PRIVORACoach coach, bool showRent, bool isLineUp, bool isNormalShow)
    {
        quality_.sprite = CMM.current.ui.createSprite("CoachQuality/", (int)coach.quality + 100);
        qualityBadge_.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", (int)coach.quality);
        headIcon_.sprite = CMM.current.ui.createSprite("CoachHeadIcon/", DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(coach));

        bool normal = coach.IsNormalCoach || isNormalShow;
        identity_.gameObject.SetActive(!normal);
        if (!normal)
        {
            identity_.text = DFCI.MatchCodelocalize(identitys_[coach.identity - 1]);
        }
        name_.text = coach.name;
        for (int index = 0; index < buffs_.Length; ++index)
        {
            buffs_[index].text = normal ? coach.GetNormalBuffText(index) : coach.GetBuffText(index, isLineUp);
        }
        country_.text = DFCI.DFClocalize("国家：") + coach.Country;
        club_.text = DFCI.DFClocalize("俱乐部：") + coach.Club;
        privoRaCoachSkillItem_.LoadData(coach, showRent, isLineUp, isNormalShow);
    }
}
