/*
 * Draws one coach slot in the lineup and opens its details on click. LoadData stores the coach and
 * the slot type that OnItemClick reads later. A filled slot opens PRIVORALineUpCoachDetailBoard
 * for the coach. An empty slot shows placeholder art, and clicking it shows a message that depends
 * on the slot type.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineUpCoachItem : MonoBehaviour
{
    [SerializeField]
    protected GameObject title_;
    [SerializeField]
    protected Image quality_;
    [SerializeField]
    protected Image headIcon_;
    [SerializeField]
    protected Button btnItem_;

    private PRIVORACoachItemType coachItemType_;
    private PRIVORACoach coach_;

    private void Start()
    {
        btnItem_.onClick.AddListener(OnItemClick);
    }

    public void LoadData(PRIVORACoach coach, PRIVORACoachItemType coachItemType = PRIVORACoachItemType.NormalCoach)
    {
        coachItemType_ = coachItemType;
        coach_ = coach;
        
        // The title shows for every slot type except NormalCoach.
        title_.SetActive(!(coachItemType_ == PRIVORACoachItemType.NormalCoach));

        // Placeholder art for an empty slot uses quality sprite 3 and head icon 0.
        if (coach == null || coach.id <= 0)
        {
            quality_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 3);
            headIcon_.sprite = CMM.current.ui.createSprite("CoachHeadIcon/", 0);
            return;
        }
        quality_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, (int)coach.quality);
        int headIcon = DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(coach);
        headIcon_.sprite = CMM.current.ui.createSprite("CoachHeadIcon/", headIcon);
    }

    protected void OnItemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (coach_ == null || coach_.id <= 0)
        {
            string text = string.Empty;
            // NormalCoach has no case here, so an empty normal slot passes an empty string to the
            // message.
            switch (coachItemType_)
            {
                case PRIVORACoachItemType.ChiefCoach:
                    text = "您还没有设置主教练！";
                    break;
                case PRIVORACoachItemType.AssistantCoach:
                    text = "您还没有设置助教！";
                    break;
                case PRIVORACoachItemType.RentCoach:
                    text = "您还没有外教！";
                    break;
            }
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize(text), 1.5f);
            return;
        }
        CMM.current.ui.show<PRIVORALineUpCoachDetailBoard>("Prefabs/UI/Lineup/").LoadData(coach_);
    }
}
