/*
 * Shows the rewards of a claimed gift group and handles the player's acknowledgement. A caller
 * shows this popup and runs onLoadData, which builds one accessory entry per group item under the
 * content area. Either button starts OnConfirm. OnConfirm waits for the player club, announces any
 * card in the group that matches a signed baller, then asks whichever parent board is found to
 * reload before destroying this popup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class RechargeGiftItemConfirm : CCMaskBehaviour
{
    [SerializeField]
    protected Button confirmButton_;

    [SerializeField]
    protected Button confirmBgButton_;
    
    [SerializeField] 
    protected RectTransform accessoryContentTrans_;

    /// <summary>
    /// Kept from onLoadData so OnConfirm can check the same items; if onLoadData never ran it stays
    /// null and the card check is skipped.
    /// </summary>
    private ItemGroup itemGroup_;
    private int taskId_;
    private int active_;

    private void Awake()
    {
        CMM.current.playSoundEffectBackup4("Audio/specialAward");
        confirmButton_.onClick.AddListener(confirmClick);
        confirmBgButton_.onClick.AddListener(confirmClick);
    }

    public IEnumerator onLoadData(ItemGroup itemGroup)
    {
        itemGroup_ = itemGroup;
        // Entries load one after another: each load coroutine is awaited before the next accessory
        // is shown, so they appear in group order.
        for (int i = 0, imax = itemGroup.groupItems.Length; i < imax; i++)
        {
            ItemGroupItem itemGroupItem = itemGroup.groupItems[i];
            CommonConfirmAccessory commonConfirmAccessory = CMM.current.ui.show<CommonConfirmAccessory>(accessoryContentTrans_);
            yield return StartCoroutine(commonConfirmAccessory.loadData(itemGroupItem));
        }
    }
    
    protected void confirmClick()
    {
        StartCoroutine(OnConfirm());
    }

    protected IEnumerator OnConfirm()
    {
        // Polls once per frame until the player club exists; nothing below runs before that.
        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        if (itemGroup_ != null)
        {
            SignBaller[] signBallers = CCEntityFactory.createBySource<SignBaller>();

            for (int i = 0, imax = itemGroup_.groupItems.Length; i < imax; i++)
            {
                ItemGroupItem itemGroupItem = itemGroup_.groupItems[i];
                if (itemGroupItem.type == ClassType.Card)
                {
                    Card card = CCEntityFactory.create<Card>(itemGroupItem.id);
                    // Every signed baller whose cardId equals the card's id opens its own speech
                    // popup with a localized message naming the card.
                    for (int j = 0, jmax = signBallers.Length; j < jmax; j++)
                    {
                        if (card.id == signBallers[j].cardId)
                        {
                            GuideShowContextSpeak guideShowContextSpeak = CMM.current.ui.show<GuideShowContextSpeak>();
                            guideShowContextSpeak.setSignBoardCard(card);
                            string message = string.Format(l.localize("哇，我们竟然能签下<color=red>{0}</color>！等一下要进行签约仪式，您一定要帅帅的出席喔。"), card.name);
                            guideShowContextSpeak.showMessage(message, 117);
                        }
                    }
                }
            }
        }

        CMM.current.playSoundEffect("Audio/receiveItems");

        RechargeGiftBoard rechargeGiftBoard = this.CCFindInParents<RechargeGiftBoard>();
        if (rechargeGiftBoard != null)
        {
            rechargeGiftBoard.onload();
        }


        RechargeSevenDayBoard rechargeSevenDayBoard = this.CCFindInParents<RechargeSevenDayBoard>();
        if (rechargeSevenDayBoard != null)
        {
            rechargeSevenDayBoard.onload();
        }
        DestroyImmediate(transform.gameObject);
    }
}
