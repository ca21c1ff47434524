/*
 * Fills an item detail panel from an Item: its name, memo, owned count, quality and icon sprites,
 * and up to three drop-source slots. loadData has to run first, because it stores the item that
 * the slot click handlers read later. Each of the item's three outcome fields drives one button
 * slot, which shows the source's badge, name and a locked overlay. A click checks again whether
 * that source is open, then either warns the player or opens the matching match board scrolled to
 * that source. A text-only outcome and an empty outcome list each get their own label instead of
 * slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBagOutCome : CCMaskBehaviour 
{
    [SerializeField] protected Text userHaveNumberText_;
    [SerializeField] protected Text itemNameText_;
    [SerializeField] protected Button outCome1Button_;
    [SerializeField] protected Image OutCome1Image_;
    [SerializeField] protected Text OutComeName1Text_;
    [SerializeField] protected Text EliteOutComeName1Text_;
    [SerializeField] protected Button outCome2Button_;
    [SerializeField] protected Image OutCome2Image_;
    [SerializeField] protected Text OutComeName2Text_;
    [SerializeField] protected Text EliteOutComeName2Text_;
    [SerializeField] protected Button outCome3Button_;
    [SerializeField] protected Image OutCome3Image_;
    [SerializeField] protected Text OutComeName3Text_;
    [SerializeField] protected Text EliteOutComeName3Text_;
    [SerializeField] protected Text OutCome_;
    [SerializeField] protected Text noOutCome_;
    [SerializeField] protected Text menoText_;
    [SerializeField] protected Image qualityAvatar_;
    [SerializeField] protected Image itemAvatar_;
    [SerializeField] protected Image debirsAvatar_;
    [SerializeField] protected Text count_;
    [SerializeField] protected Image fetterImage_;
    [SerializeField] protected Image fetterIconImage_;
    /// <summary>
    /// Entries 0, 1 and 2 are the locked overlays for slots 1, 2 and 3, so the array needs at least
    /// three entries whenever a slot is shown.
    /// </summary>
    [SerializeField] protected RectTransform[] notOpenTrans_;
    public Transform boardParent;

    /// <summary>
    /// Set by loadData. The click handlers read their outcome from this field at click time, so
    /// they always act on the most recently loaded item.
    /// </summary>
    protected Item item_;

    public void loadData(Item item)
    {
        // The fetter images and both outcome labels are hidden first because the panel is reused.
        // Only the later branches turn them back on.
        fetterImage_.gameObject.SetActive(false);
        fetterIconImage_.gameObject.SetActive(false);
        item_ = item;
        noOutCome_.gameObject.SetActive(false);
        OutCome_.gameObject.SetActive(false);
        // A slot appears only when the outcome and its careerSmall both exist. An outcome without
        // careerSmall hides the button just as a null outcome does.
        if (item_.outCome1 != null && item_.outCome1.careerSmall != null)
        {
            OutCome_.gameObject.SetActive(false);
            outCome1Button_.gameObject.SetActive(true);
            // AddListener stacks, so the handler is removed first and a further loadData on the
            // same instance keeps a single outCome1Click. The same holds for slots 2
            // and 3.
            outCome1Button_.onClick.RemoveListener(outCome1Click);
            outCome1Button_.onClick.AddListener(outCome1Click);
            OutCome1Image_.sprite = CMM.current.ui.createSprite<ClubAvatar>(item_.outCome1.careerSmall.badgeId);
            OutComeName1Text_.text = item_.outCome1.careerSmall.name;
            // The overlay is first set from the normal open state. The HardCareerSmall branch
            // below replaces it with the elite open state. Any other levelType leaves the elite
            // name text as it was from an earlier load.
            notOpenTrans_[0].gameObject.SetActive(!GM.current.playerClub.isCareerOpen(item_.outCome1.careerSmallId));
            if (item_.outCome1.levelType == OutComeType.CareerSmall)
            {
                EliteOutComeName1Text_.text = item_.outCome1.careerSmall.careerBig.name;
            }
            else if (item_.outCome1.levelType == OutComeType.HardCareerSmall)
            {
                // Elite sources show the big career name followed by a fixed tag wrapped in a
                // rich-text color tag.
                EliteOutComeName1Text_.text = string.Format("{0}  <color={1}>精英</color>", item_.outCome1.careerSmall.careerBig.name, "#ff000099");
                notOpenTrans_[0].gameObject.SetActive(!GM.current.playerClub.isEliteCareerOpen(item_.outCome1.careerSmallId));
            }
        }
        else
        {
            outCome1Button_.gameObject.SetActive(false);
        }

        if (item_.outCome2 != null && item_.outCome2.careerSmall != null)
        {
            outCome2Button_.gameObject.SetActive(true);
            outCome2Button_.onClick.RemoveListener(outCome2Click);
            outCome2Button_.onClick.AddListener(outCome2Click);
            OutCome2Image_.sprite = CMM.current.ui.createSprite<ClubAvatar>(item_.outCome2.careerSmall.badgeId);
            OutComeName2Text_.text = item_.outCome2.careerSmall.name;
            notOpenTrans_[1].gameObject.SetActive(!GM.current.playerClub.isCareerOpen(item_.outCome2.careerSmallId));
            if (item_.outCome2.levelType == OutComeType.CareerSmall)
            {
                EliteOutComeName2Text_.text = item_.outCome2.careerSmall.careerBig.name;
            }
            else if (item_.outCome2.levelType == OutComeType.HardCareerSmall)
            {
                EliteOutComeName2Text_.text = string.Format("{0}  <color={1}>精英</color>", item_.outCome2.careerSmall.careerBig.name, "#ff000099");
                notOpenTrans_[1].gameObject.SetActive(!GM.current.playerClub.isEliteCareerOpen(item_.outCome2.careerSmallId));
            }
        }
        else
        {
            outCome2Button_.gameObject.SetActive(false);
        }


        if (item_.outCome3 != null && item_.outCome3.careerSmall != null)
        {
            outCome3Button_.gameObject.SetActive(true);
            outCome3Button_.onClick.RemoveListener(outCome3Click);
            outCome3Button_.onClick.AddListener(outCome3Click);
            OutCome3Image_.sprite = CMM.current.ui.createSprite<ClubAvatar>(item_.outCome3.careerSmall.badgeId);
            OutComeName3Text_.text = item_.outCome3.careerSmall.name;
            notOpenTrans_[2].gameObject.SetActive(!GM.current.playerClub.isCareerOpen(item_.outCome3.careerSmallId));
            if (item_.outCome3.levelType == OutComeType.CareerSmall)
            {
                EliteOutComeName3Text_.text = item_.outCome3.careerSmall.careerBig.name;
            }
            else if (item_.outCome3.levelType == OutComeType.HardCareerSmall)
            {
                EliteOutComeName3Text_.text = string.Format("{0}  <color={1}>精英</color>", item_.outCome3.careerSmall.careerBig.name, "#ff000099");
                notOpenTrans_[2].gameObject.SetActive(!GM.current.playerClub.isEliteCareerOpen(item_.outCome3.careerSmallId));
            }
        }
        else
        {
            outCome3Button_.gameObject.SetActive(false);
        }

        // The memo label appears only when outCome1 is of Text type and slots 2 and 3 are both
        // null. For example, a Text outCome1 together with a non-null outCome2 shows no memo.
        if (item_.outCome1 != null && item_.outCome1.levelType == OutComeType.Text && item_.outCome2 == null && item_.outCome3 == null)
        {
            OutCome_.gameObject.SetActive(true);
            OutCome_.text = item_.outCome1.memo;
        }
        // The empty-drop label needs all three outcomes to be null. Outcomes that exist but lack
        // careerSmall therefore leave both the buttons and the labels hidden.
        if (item_.outCome1 == null && item_.outCome2 == null && item_.outCome3 == null)
        {
            noOutCome_.gameObject.SetActive(true);
            noOutCome_.text = l.localize("暂无掉落");
        }
        userHaveNumberText_.text = "拥有 " + item.number.ToString() + " 件";
        // Name and memo come from an entity built from the item's type and id, not from the Item
        // itself.
        BaseTipData tipData = CCEntityFactory.create(item_.type, item_.id) as BaseTipData;
        itemNameText_.text = tipData.name;
        menoText_.text = tipData.memo;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
        count_.text = "X" + item.number.ToString();

        ClassType type = item.type;
        // The debris badge shows for these four types. A CardSoulStone with id 99999 hides it
        // again and returns early.
        if (type == ClassType.ArmorDebris || type == ClassType.CardSoulStone || type == ClassType.ConsumeItemDebris
            || type == ClassType.DesignScrollDebris)
        {
            debirsAvatar_.gameObject.SetActive(true);
            if (type == ClassType.CardSoulStone && item.id == 99999)
            {
                debirsAvatar_.gameObject.SetActive(false);
                return;
            }
        }
        else
        {
            // For every other type the fetter images stay hidden from the reset at the top, unless
            // the type is FetterLevelUpDebris.
            debirsAvatar_.gameObject.SetActive(false);
            if (type == ClassType.FetterLevelUpDebris)
            {
                fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item_.qualityId);
                // Both fetter images are visible only when the id is not 99999.
                fetterImage_.gameObject.SetActive(item_.id != 99999);
                fetterIconImage_.gameObject.SetActive(item_.id != 99999);
            }
        }
    }

    protected void outCome1Click() { outComeClick(item_.outCome1); }
    protected void outCome2Click() { outComeClick(item_.outCome2); }
    protected void outCome3Click() { outComeClick(item_.outCome3); }
    /// <summary>
    /// Uses the same open test as the locked overlays in loadData: isCareerOpen for normal sources
    /// and isEliteCareerOpen for HardCareerSmall. A locked source shows a message for 1.5 seconds,
    /// plays a warning sound and does not navigate. An open source shows the elite or normal match
    /// board, jumps it to the careerSmall, and then calls resetLastShowBoard.
    /// </summary>
    protected void outComeClick(OutCome outCome)
    {
        bool careerIsOpen = GM.current.playerClub.isCareerOpen(outCome.careerSmallId);
        // The elite check replaces the normal result instead of adding to it. A HardCareerSmall
        // source that is open normally but not as elite still counts as locked.
        if (outCome.levelType == OutComeType.HardCareerSmall)
        {
            careerIsOpen = GM.current.playerClub.isEliteCareerOpen(outCome.careerSmallId);
        }
        if (careerIsOpen == false)
        {
            CMM.current.ui.showSingletonMessage(l.localize("副本尚未开启"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        // resetLastShowBoard runs after show in both branches, so the newly shown board is already
        // up when it is called.
        if (outCome.levelType == OutComeType.HardCareerSmall)
        {
            CMM.current.ui.show<EliteCarrerMatchBoard>().jumpTo(outCome.careerSmall);
            GM.current.resetLastShowBoard();
        }
        else
        {
            CMM.current.ui.show<CareerMatchBoard>().jumpTo(outCome.careerSmall);
            GM.current.resetLastShowBoard();
        }
    }
}
