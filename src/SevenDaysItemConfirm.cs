/*
 * Shows the reward popup for one day of a seven-day sign-in. loadData stores the day and the item
 * group, then fills the accessory container with one entry per group item, loading them one after
 * another in a coroutine. The confirm button and the background button both run the same confirm
 * path. That path waits for the player club, announces any card that matches a signable player,
 * plays the receive sound and destroys the popup. On day 7 it also removes the seven-day board and
 * switches the activity board.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class SevenDaysItemConfirm : CCMaskBehaviour
{
    [SerializeField]
    protected Button confirmButton_;

    [SerializeField]
    protected Button confirmBgButton_;

    [SerializeField]
    protected RectTransform accessoryContentTrans_;

    private int day_;

    private ItemGroup itemGroup_;

    /// <summary>
    /// Listeners are attached here, so a click can come before loadData; the confirm path then sees
    /// a null item group and skips the card check.
    /// </summary>
    void Awake()
    {
        CMM.current.playSoundEffect("Audio/specialAward");
        confirmButton_.onClick.AddListener(confirmClick);
        confirmBgButton_.onClick.AddListener(confirmClick);
    }

    public void loadData(ItemGroup itemGroup,int day)
    {
        day_ = day;
        itemGroup_ = itemGroup;
        StartCoroutine(onLoadData(itemGroup));
    }

    private IEnumerator onLoadData(ItemGroup itemGroup)
    {
        for (int i = 0, max = itemGroup.groupItems.Length; i < max; i++)
        {
            ItemGroupItem itemGroupItem = itemGroup.groupItems[i];
            CommonConfirmAccessory item =
                CMM.current.ui.show<CommonConfirmAccessory>((Transform)accessoryContentTrans_);
            // Waiting on each entry's own load keeps the entries filling in the group's order, one
            // at a time.
            yield return StartCoroutine(item.loadData(itemGroupItem));
        }
    }

    protected void confirmClick()
    {
        StartCoroutine(OnConfirm());
    }

    protected IEnumerator OnConfirm()
    {
        // Polls once per frame, so none of the confirm steps below start until the player club is
        // loaded.
        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        if (itemGroup_!=null)
        {
            // The signable list is fetched once. Each card in the group is compared by id against
            // every entry, and each match opens a guide speech with a localized message naming
            // that card.
            SignBaller[] signBallers = CCEntityFactory.createBySource<SignBaller>();
            for (int i = 0, max = itemGroup_.groupItems.Length; i < max; i++)
            {
                ItemGroupItem groupItem = itemGroup_.groupItems[i];
                if (groupItem.type == ClassType.Card)
                {
                    Card card = CCEntityFactory.create<Card>(groupItem.id);
                    for (int j = 0, max1 = signBallers.Length; j < max1; j++)
                    {
                        if (card.id == signBallers[j].cardId)
                        {
                            GuideShowContextSpeak guideShowContextSpeak = CMM.current.ui.show<GuideShowContextSpeak>();
                            guideShowContextSpeak.setSignBoardCard(card);
                            guideShowContextSpeak.showMessage(String.Format(l.localize("哇，我们竟然能签下<color=red>{0}</color>！等一下要进行签约仪式，您一定要帅帅的出席喔。"),card.name),117);
                        }
                    }
                }
            }
        }

        CMM.current.playSoundEffect("Audio/receiveItems");
        // Only day 7 tears down the seven-day board. It is looked up among the parent's children
        // before the activity board is told to switch, and it is destroyed afterwards.
        if (day_==7)
        {
            SevenDaysBoard sevenDaysBoard = transform.parent.GetComponentInChildren<SevenDaysBoard>();
            transform.parent.GetComponentInChildren<AllActivityBoard>().OnClick(1);
            DestroyImmediate(sevenDaysBoard);
        }

        DestroyImmediate(transform.gameObject);
    }
}
