/*
 * Shows a top-of-screen coach slot. loadTopData either draws an empty placeholder for a missing or
 * unset coach, or tints the role buttons and delegates to loadData with fromTop set. OnIconClick
 * does nothing until guide 300 is passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACoachTopItem : PRIVORACoachItem
{
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Transform coachSkillTrans_;

    public void loadTopData(PRIVORACoach coach, PRIVORACoachItemType coachItemType)
    {
        // coach_ is stored even when null, so OnIconClick can later detect the empty slot. The
        // chief slot uses quality sprite 103 and other slots use 3. Texts and skill children are
        // cleared.
        if(coach == null || coach.id <= 0)
        {
            coach_ = coach;
            int qualityIndex = coachItemType == PRIVORACoachItemType.ChiefCoach ? 103 : 3;
            quality_.sprite = CMM.current.ui.createSprite("CoachQuality/", qualityIndex);
            quality_.color = Color.black;
            headIcon_.sprite = CMM.current.ui.createSprite("CoachHeadIcon/", 0);
            for (int i = 0, count = buffs_.Length; i < count; i++)
            {
                buffs_[i].text = "无加成";
            }
            self_.SetActive(false);
            rent_.SetActive(coachItemType == PRIVORACoachItemType.RentCoach);
            // An empty rent slot shows the add button and stops any running countdown so it cannot
            // overwrite the cleared label.
            if(coachItemType == PRIVORACoachItemType.RentCoach)
            {
                btnChange_.gameObject.SetActive(false);
                btnAdd_.gameObject.SetActive(true);
                if (timeCoroutine_ != null)
                {
                    StopCoroutine(timeCoroutine_);
                }
                countDown_.text = "";
            }
            country_.text = "";
            club_.text = "";
            name_.text = "";
            UIDFCExtend.PRIVORARemoveAllChildren(coachSkillTrans_);
        }
        else
        {
            // Only owned coaches tint the role buttons: the button for the coach's current role
            // turns black.
            if (coach.ownerType == 0)
            {
                btnChiefCoach_.image.color = coach.IsChiefCoach ? Color.black : Color.white;
                btnAssistant_.image.color = coach.IsAssistantCoach ? Color.black : Color.white;
            }
            quality_.color = Color.white;
            loadData(coach, true);
            if(privoRaCoachSkillItem_ != null)
            {
                privoRaCoachSkillItem_.ShowNameBg(true);
            }
        }
    }

    public override void OnIconClick()
    {
        // Clicks are ignored without sound until guide 300 is passed.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(300)) { return; }
        CMM.current.playSoundEffect("Audio/hitButton");
        if (coach_ == null || coach_.id <= 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("尚未设置教练！"), 1.5f);
            return;
        }
        CMM.current.ui.showPRIVORAScale<PRIVORACoachDetailBoard>("Prefabs/UI/Coach/")
            .LoadData(coach_, coach_.IsRentCoach, false, false);
    }
}
