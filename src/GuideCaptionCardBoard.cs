/*
 * Shows a guided card-signing panel. On start it fetches a group of card ids from the server and
 * fills the grid with one item per id. It then shows the first card's country, avatar, position,
 * captain skill, club and name. changeCard swaps the shown card and the item held as current. The
 * sign button opens a confirmation dialog, and confirming sends the chosen card to the server,
 * reports guide ids 6100 and 6101, opens the signing result board for that card and closes this
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GFDataCenter;

public class GuideCaptionCardBoard : CCMaskBehaviour
{
    [SerializeField]
    private RectTransform gridObject_;
    [SerializeField]
    private Button signBtn_;
    //---------------选中信息-------------
    [SerializeField]
    protected Image countryImage_;
    [SerializeField]
    protected Image avatarImage_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Text position1Text_;
    [SerializeField]
    protected Text captionText_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Scrollbar scrollBar_;


    /// <summary>
    /// Card entity of the current selection. loadCaption sets it, and sign and signBtnClick read
    /// it, so signing assumes a card has already been loaded.
    /// </summary>
    private Card card_;



    private int[] cardsGroup;
    private GuideCardItem guideCardItem_;

    void Start()
    {
        // The avatar stays hidden until loadCaption finds a card, so nothing is shown in its place
        // while the group is loading.
        avatarImage_.gameObject.SetActive(false);
        signBtn_.onClick.AddListener(sign);
        load();
    }

    void load()
    {
        StartCoroutine(getCardGroup());
    }

    void sign()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CaptainSkill captain = CCEntityFactory.create<CaptainSkill>(card_.captainSkill);
        // The message puts the card name and the captain skill memo into the localized text, each
        // wrapped in a red color tag.
        ConfirmBoard confirmBoard_ = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
            string.Format(l.localize("确认签约<color=#FF0000>{0}</color>队长技<color=#FF0000>{1}</color>"), card_.name, captain.memo), "");
        confirmBoard_.OnConfirm = () =>
        {
            StartCoroutine(signBtnClick());
        };
    }

    IEnumerator signBtnClick()
    {
        // The steps run strictly in order. A server error in either request only ends that inner
        // coroutine, so the result board still opens and the panel still closes.
        yield return StartCoroutine(signClick());
        yield return StartCoroutine(updateToServer("6100,6101"));
        CMM.current.ui.show<SignNewBallerBoard>().loadData(card_);
        UIExtend.CCClose(transform, true);
    }



    IEnumerator signClick()
    {
        var cthApiClickWrapper = new SetCaptionCardWrapper();
        cthApiClickWrapper.cardId = cardId_;
        // The caption club record is looked up with the same card id as its key.
        CaptionClub cap = CCEntityFactory.create<CaptionClub>(cardId_);
        cthApiClickWrapper.captionClubId = cap.captionClubId;
        yield return StartCoroutine(cthApiClickWrapper.sync());
        if (cthApiClickWrapper.hasServerError == true)
            yield break;
        cthApiClickWrapper.syncToMemory();
    }

    IEnumerator updateToServer(string ids)
    {
        GuideNotForceWrapper wrapper = new GuideNotForceWrapper();
        wrapper.guideIds = ids;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError == true)
            yield break;
        wrapper.syncToMemory();
        yield return new WaitForEndOfFrame();
    }



    IEnumerator getCardGroup()
    {
        GM.current.SendGuideTaskId("签约巨星");
        var cardGroupWrapper = new GetCaptionCardGroupWrapper();
        yield return StartCoroutine(cardGroupWrapper.sync());
        if (cardGroupWrapper.hasServerError == true)
            yield break;
        // cardsId is read before syncToMemory. An empty array builds no items and leaves cardId_
        // at -99, so loadCaption shows nothing.
        cardsGroup = cardGroupWrapper.cardsId;
        cardGroupWrapper.syncToMemory();
        // Old items are removed first so that a repeated load does not stack items in the grid.
        UIExtend.CCRemoveAllChildren(gridObject_);
        for (int i = 0, length = cardsGroup.Length; i < length; i++)
        {
            GuideCardItem guideCardItem = CMM.current.ui.show<GuideCardItem>(gridObject_);
            guideCardItem.loadDate(cardsGroup[i]);
            // The first item is the default selection. Its id feeds loadCaption, and the item is
            // kept so changeCard can later call closeFx(false) on it.
            if (i == 0)
            {
                cardId_ = cardsGroup[i];
                guideCardItem.closeFx(true);
                guideCardItem_ = guideCardItem;
            }
        }
        loadCaption();
        scrollBar_.value = 1;
    }

    void loadCaption()
    {
        // The -99 sentinel, or any non-positive id, skips the whole refresh and leaves earlier
        // texts and sprites untouched. A null card is skipped the same way.
        if (cardId_ > 0)
        {
            card_ = CCEntityFactory.create<Card>(cardId_);
            if (card_ != null)
            {
                countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(card_.countryId);
                avatarImage_.sprite = CMM.current.ui.createSprite<CaptionCard>(card_.resId);
                position1Text_.text = GM.current.playerClub.getCardPosChName(card_.footballerPosition1);
                CaptainSkill captain = CCEntityFactory.create<CaptainSkill>(card_.captainSkill);
                captionText_.text = "队长技：" + captain.memo;
                clubName_.text = card_.club.footballerClub;
                name_.text = card_.name;
                avatarImage_.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Id of the selected card, where -99 means nothing has been selected yet.
    /// </summary>
    private int cardId_ = -99;

    /// <summary>
    /// Order matters here: the old guideCardItem_ must get closeFx(false) before the field is
    /// replaced by the new item.
    /// </summary>
    public void changeCard(int cardId, GuideCardItem guideCardItem)
    {
        cardId_ = cardId;
        loadCaption();
        guideCardItem_.closeFx(false);
        guideCardItem_ = guideCardItem;

    }
}
