/*
 * Draws a small coach skill tile with a quality background and badge, a head icon, the skill name
 * and an optional "+N" use-count label. LoadData stores the display flags, and OnItemClick
 * (registered in Start) reuses them when it opens the detail board.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACoachSkillItem: MonoBehaviour
{
    [SerializeField]
    protected Image qualityBg_;
    [SerializeField]
    protected Image headIcon_;
    [SerializeField]
    protected Image qualityBadge_;
    [SerializeField]
    protected Text skillName_;
    [SerializeField]
    protected GameObject nameBg_;
    [SerializeField]
    protected Button btnItem_;
    [SerializeField]
    protected Text useTimesText_;

    PRIVORACoach coach_;
    bool isNormalShow_;
    bool isLineUp_;
    bool showRent_;

    void Start()
    {
        btnItem_.onClick.AddListener(OnItemClick);
    }

    public void LoadData(PRIVORACoach coach, bool showRent = false, bool isLineUp = false, bool isNormalShow = false)
    {
        coach_ = coach;
        isNormalShow_ = isNormalShow;
        isLineUp_ = isLineUp;
        showRent_ = showRent;
        int index = DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(coach);
        // The badge uses the quality value plus 100 as its sprite index. For example, quality 2
        // gives background sprite 2 and badge sprite 102.
        qualityBg_.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", (int)coach.quality);
        headIcon_.sprite = CMM.current.ui.createSprite("CoachSkillHeadIcon/", index);
        qualityBadge_.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", (int)coach.quality + 100);
        if (coach.skillId > 0)
        {
            PRIVORACardSkill cardSkill = PRIVORAEntityFactory.create<PRIVORACardSkill>(coach.skillId);
            skillName_.text = cardSkill.name;
        }
        // Coaches with no identity, or normal-show mode, hide the label's parent and skip the
        // count.
        if (coach.identity <= 0 || isNormalShow)
        {
            useTimesText_.transform.parent.gameObject.SetActive(false);
            return;
        }
        int useTimes = 0;
        // In lineup mode the count comes from the coach's team slots; a coach with no team keeps
        // 0.
        if (isLineUp_)
        {
            if(coach.team != null)
            {
                useTimes = DFCGM.current.PRIVORAPlayerClub.getUseTime(coach, coach.team.chiefCoach, coach.team.assistantCoach, coach.team.rentCoach);
            }
        }
        else
        {
            useTimes = DFCGM.current.PRIVORAPlayerClub.getUseTime(coach, DFCGM.current.PRIVORAPlayerClub.coachs);
        }
        useTimesText_.text = string.Format("+{0}", useTimes);
        // Yellow marks a count above the threshold for the role. A chief coach needs more than 2,
        // and identities 2 and 3 need more than 1. For example, +2 is white for a chief but yellow
        // for an assistant.
        if(coach.identity == 1 && useTimes > 2)
        {
            useTimesText_.color = Color.yellow;
        }
        else if(coach.identity == 2 && useTimes > 1)
        {
            useTimesText_.color = Color.yellow;
        }
        else if (coach.identity == 3 && useTimes > 1)
        {
            useTimesText_.color = Color.yellow;
        }
        else
        {
            useTimesText_.color = Color.white;
        }
    }

    public void ShowName(bool state)
    {
        skillName_.gameObject.SetActive(state);
    }

    public void ShowNameBg(bool state)
    {
        nameBg_.SetActive(state);
    }

    void OnItemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showPRIVORAScale<PRIVORACoachDetailBoard>("Prefabs/UI/Coach/").LoadData(coach_, showRent_, isLineUp_, isNormalShow_);
    }
}
