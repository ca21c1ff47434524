/*
 * Shows one career stage where a free armor can be obtained and jumps to that stage's match board
 * on tap. loadData fills the badge, names and locked overlay, and the level type chooses the elite
 * or the normal open check. click reuses the overlay's active state as its lock test.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeArmorOutCome : MonoBehaviour {

    [SerializeField]
    private Image avatar_;
    [SerializeField]
    private Text bigName_;
    [SerializeField]
    private Text smallName_;

    private OutCome oc_;

    [SerializeField]
    private RectTransform notOpenTrans_;

    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(click);
    }

    public void loadData(OutCome oc)
    {
        oc_ = oc;
        avatar_.sprite = CMM.current.ui.createSprite<ClubAvatar>(oc_.careerSmall.badgeId);
        smallName_.text = oc_.careerSmall.name;
        if (oc.levelType == OutComeType.HardCareerSmall)
        {
            // Elite stages append a colored tag after the big stage name using rich-text color
            // markup.
            bigName_.text = string.Format("{0}  <color={1}>精英</color>", oc_.careerSmall.careerBig.name, "#ff000099");
            notOpenTrans_.gameObject.SetActive(!GM.current.playerClub.isEliteCareerOpen(oc_.careerSmallId));
        }
        else
        {
            bigName_.text = oc_.careerSmall.careerBig.name;
            notOpenTrans_.gameObject.SetActive(!GM.current.playerClub.isCareerOpen(oc_.careerSmallId));
        }

    }

    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // A locked stage shows a 1.5 second message and a warning sound, then stops.
        if (notOpenTrans_.gameObject.activeSelf)
        {
            CMM.current.ui.showSingletonMessage(l.localize("副本尚未开启"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        // When the item sits inside a GuildTaskBoard, that board's top line is shown before the
        // jump.
        GuildTaskBoard gt = this.GetComponentInParent<GuildTaskBoard>();
        if (gt != null)
        {
            gt.showTopLine();
        }
        if (oc_.levelType == OutComeType.HardCareerSmall)
        {
            CMM.current.ui.show<EliteCarrerMatchBoard>().jumpTo(oc_.careerSmall);
            GM.current.resetLastShowBoard();
        }
        else
        {
            CMM.current.ui.show<CareerMatchBoard>().jumpTo(oc_.careerSmall);
            GM.current.resetLastShowBoard();
        }
    }
}
