/*
 * Shows one drop source for an item: the small stage's badge and name, and its big stage's name. A
 * "not open" overlay covers the slot when the player has not unlocked that stage, using the elite
 * check for elite stages. A click reads that overlay. If the overlay is showing, the click gives a
 * warning sound and a short message. Otherwise it asks an enclosing PRIVORAGuildTaskBoard, if
 * there is one, to show its top line.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 余兴节目掉落
/// </summary>
public class PRIVORAItemOutCome : MonoBehaviour {

    [SerializeField]
    private Image avatar_;
    [SerializeField]
    private Text bigName_;
    [SerializeField]
    private Text smallName_;
    [SerializeField]
    private RectTransform notOpenTrans_;

    private PRIVORAOutCome oc_;

    void Start() {
        GetComponent<Button>().onClick.AddListener(click);
    }

    public void loadData(PRIVORAOutCome oc) {
        oc_ = oc;
        avatar_.sprite = CMM.current.ui.createSprite<PRIVORAClubAvatar>(oc_.careerSmall.badgeId);
        smallName_.text = oc_.careerSmall.name;
        // Elite stages also add a tinted "精英" tag to the big-stage name and are checked with
        // isEliteCareerOpen. Other outcome types use isCareerOpen.
        if (oc.levelType == PRIVORAOutComeType.HardCareerSmall) {
            bigName_.text = string.Format(DFCI.DFClocalize("{0}  <color={1}>精英</color>"), oc_.careerSmall.careerBig.name, "#ff000099");
            notOpenTrans_.gameObject.SetActive(!DFCGM.current.PRIVORAPlayerClub.isEliteCareerOpen(oc_.careerSmallId));
        }
        else {
            bigName_.text = oc_.careerSmall.careerBig.name;
            notOpenTrans_.gameObject.SetActive(!DFCGM.current.PRIVORAPlayerClub.isCareerOpen(oc_.careerSmallId));
        }
    }
    private void click() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The overlay state set by loadData decides the click. Clicking before loadData has run
        // uses whatever state the prefab was saved with.
        if (notOpenTrans_.gameObject.activeSelf) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("副本尚未开启"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else {
            PRIVORAGuildTaskBoard gtb = GetComponentInParent<PRIVORAGuildTaskBoard>();
            if (gtb != null) {
                gtb.showTopLine();
            }
        }
    }

}
