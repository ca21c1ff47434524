using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What every coach row and tip shows of a coach: quality frame, head icon, attribute bonuses,
/// country and club, and its skill icon. Tapping the head icon opens the coach details.
/// </summary>
public class PRIVORACoachCommonItem : MonoBehaviour
{
    [SerializeField]
    protected Image quality_;
    [SerializeField]
    protected Image headIcon_;
    [SerializeField]
    protected Button iconButton_;
    [SerializeField]
    protected Text[] buffs_;
    [SerializeField]
    protected Text country_;
    [SerializeField]
    protected Text club_;
    [SerializeField]
    protected PRIVORACoachSkillItem privoRaCoachSkillItem_;

    protected PRIVORACoach coach_;

    void Start()
    {
        iconButton_.onClick.AddListener(OnIconClick);
    }

    /// <summary>
    /// Shows the coach. showRent, isLineUp and isNormalShow go on to the skill icon (and its
    /// details); isLineUp counts the bonuses for the lineup, isNormalShow shows the bonuses a coach
    /// without a post has.
    /// </summary>
    public void LoadCommon(PRIVORACoach coach, bool showRent, bool isLineUp, bool isNormalShow)
    {
        coach_ = coach;
        quality_.sprite = CMM.current.ui.createSprite("CoachQuality/", (int)coach.quality + (coach.IsChiefCoach ? 100 : 0));
        headIcon_.sprite = CMM.current.ui.createSprite("CoachHeadIcon/", DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(coach));
        for (int index = 0; index < buffs_.Length; ++index)
        {
            buffs_[index].text = coach.IsNormalCoach || isNormalShow ? coach.GetNormalBuffText(index) : coach.GetBuffText(index, isLineUp);
        }
        country_.text = DFCI.DFClocalize("国家：") + coach.Country;
        club_.text = DFCI.DFClocalize("俱乐部：") + coach.Club;
        if (privoRaCoachSkillItem_ != null)
        {
            privoRaCoachSkillItem_.LoadData(coach, showRent, isLineUp, isNormalShow);
        }
    }

    public virtual void OnIconClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showPRIVORAScale<PRIVORACoachDetailBoard>("Prefabs/UI/Coach/").LoadData(coach_, coach_.IsRentCoach, false, false);
    }
}
