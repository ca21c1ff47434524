/*
 * Extends the card bag cell with release and lock controls. loadData runs the base fill, then sets
 * the lock icon, club name, captain skill text and first skill name. It disables release and hides
 * the lock button while the card is a guest lineup card or locked in either lineup. The release
 * button opens CardBagReleaseInfoBoard unless the card is locked. The lock button asks the server
 * to flip the lock and updates the card and its icon only after a reply without a server error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CardBagRelease : CardBagItem
{
    [SerializeField]
    protected Button releaseButton_;
    [SerializeField]
    protected Button btnLock_;
    [SerializeField]
    protected Image lockImg_;
    [SerializeField]
    protected Sprite[] lockSprite_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Text captainText_;
    [SerializeField]
    protected Text cardSkillname_;

    /// <summary>
    /// When the field is not wired, this falls back to a child Button named ReleaseButton, inactive
    /// ones included; btnLock_ has no fallback and must be assigned.
    /// </summary>
    void Start()
    {
        if (this.releaseButton_ == null)
        {
            foreach (var button in this.GetComponentsInChildren<Button>(true))
            {
                if (button.name.Equals("ReleaseButton"))
                {
                    this.releaseButton_ = button;
                    break;
                }
            }
        }
        releaseButton_.onClick.AddListener(releaseButton_click);
        btnLock_.onClick.AddListener(OnLockClick);
    }

    public override void loadData(BagCardUIWrapper bagCardWrapper)
    {
        base.loadData(bagCardWrapper);
        // isLock indexes lockSprite_ directly, so the array needs an entry for each lock value, 0
        // and 1.
        lockImg_.sprite = lockSprite_[bagCardWrapper.bagCard.isLock];
        clubName_.text = bagCardWrapper.bagCard.club.footballerClub;
        // A captainSkill of 0 means the card has none, so the no-skill text is shown instead of
        // creating a skill.
        if (bagCardWrapper.bagCard.captainSkill != 0)
        {
            CaptainSkill captainSkill = CCEntityFactory.create<CaptainSkill>(bagCardWrapper.bagCard.captainSkill);
            captainText_.text = "队长技：" + captainSkill.memo;
        }
        else
        {
            captainText_.text = "无队长技";
        }
        bool hasLock = GM.current.playerClub.lineup.GetLockedCardsInfoById(bagCardWrapper.bagCard.id) != null || GM.current.playerClub.lineupGuest.GetLockedCardsInfoById(bagCardWrapper.bagCard.id) != null;
        if (this.bagCardWrapper_.bagCard.isLineupCardGuest == 1 || hasLock)
        {
            this.releaseButton_.interactable = false;
            this.releaseButton_.image.color = Color.black;
            btnLock_.gameObject.SetActive(false);
        }
        else
        {
            this.releaseButton_.interactable = true;
            this.releaseButton_.image.color = Color.white;
            btnLock_.gameObject.SetActive(true);

        }
        CardSkill cardSkill = CCEntityFactory.create<CardSkill>(bagCardWrapper.bagCard.getValue<int>("skillId1"));
        cardSkillname_.text = cardSkill.name;
        stateBuffImage_.sprite = CMM.current.ui.createSprite<CardState>(bagCardWrapper.bagCard.CardState);
 
    }

    void releaseButton_click()
    {
        if (this.bagCardWrapper_.bagCard.isLock == 1)
        {
            CMM.current.ui.showSingletonMessage(l.localize("该球员已锁定，不能解约！"), 1.5f);
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<CardBagReleaseInfoBoard>().loadData(this.bagCardWrapper_);
    }

    void OnLockClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // A value of 0 toggles to 1, and any other value toggles to 0.
        var isLock = this.bagCardWrapper_.bagCard.isLock == 0 ? 1 : 0;
        StartCoroutine(IEChangeLockState(isLock));
    }

    IEnumerator IEChangeLockState(int isLock)
    {
        var wrapper = new ChangeCardLockStateWrapper();
        wrapper.cardId = this.bagCardWrapper_.bagCard.id;
        wrapper.isLock = isLock;
        yield return StartCoroutine(wrapper.sync());
        // On a server error the card, the icon and the memory copy all stay unchanged.
        if (wrapper.hasServerError)
        {
            yield break;
        }
        // The sync is written to memory before the card's own isLock is changed.
        wrapper.syncToMemory();
        this.bagCardWrapper_.bagCard.isLock = isLock;
        lockImg_.sprite = lockSprite_[this.bagCardWrapper_.bagCard.isLock];
        string tips = isLock == 1 ? "锁定成功！" : "解锁成功！";
        CMM.current.ui.showSingletonMessage(l.localize(tips), 1.5f);
    }
}
