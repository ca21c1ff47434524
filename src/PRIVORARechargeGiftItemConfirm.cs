/*
 * A popup listing the rewards from a claim. Awake plays a sound and binds both the button and its
 * background to the same confirm handler. onLoadData adds one accessory per group item, waiting
 * for each to load before adding the next, so they appear in array order. On confirm, the popup
 * waits until the player club exists, plays a sound, and reloads the nearest recharge gift board
 * if there is one. It then destroys itself at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARechargeGiftItemConfirm : PRIVORAMaskBehaviour
{
    [SerializeField] protected Button confirmButton_;
    [SerializeField] protected Button confirmBgButton_;
    [SerializeField] protected RectTransform accessoryContentTrans_;


    /// <summary>
    /// Stored by onLoadData and read again on confirm. It stays null if confirm runs before any
    /// data was loaded.
    /// </summary>
    private PRIVORAItemGroup itemGroup_;
    private int taskId_;
    private int active_;

    void Awake()
    {
        CMM.current.playSoundEffectBackup4("Audio/specialAward");
        confirmButton_.onClick.AddListener(confirmClick);
        confirmBgButton_.onClick.AddListener(confirmClick);
    }
    public IEnumerator onLoadData(PRIVORAItemGroup itemGroup)
    {
        itemGroup_ = itemGroup;
        var array = itemGroup.groupItems;
        for (int i = 0, length = array.Length; i < length; i++)
        {
            var groupItem = array[i];
            var gift = CMM.current.ui.show<PRIVORACommonConfirmAccessory>("Prefabs/Common/", accessoryContentTrans_);
            yield return StartCoroutine(gift.loadData(groupItem));
        }
    }
    protected void confirmClick()
    {
        StartCoroutine(OnConfirm());
    }
    protected IEnumerator OnConfirm()
    {
        // This loop checks once per frame, so confirm is delayed until the player club is
        // available.
        while (DFCGM.current.PRIVORAPlayerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        if (itemGroup_ != null)
        {
            var cards = PRIVORAEntityFactory.createBySource<PRIVORASignBaller>();
            var array = itemGroup_.groupItems;
            for (int i = 0, length = array.Length; i < length; i++)
            {
                var groupItem = array[i];
                if (groupItem.type == PRIVORAClassType.Card)
                {
                    var card = PRIVORAEntityFactory.create<PRIVORACard>(groupItem.id);
                    for (int k = 0, length2 = cards.Length; k < length2; k++)
                    {
                        int cardId = card.id;
                        int sourceId = cards[k].cardId;
                    }
                }
            }
        }
        CMM.current.playSoundEffect("Audio/receiveItems");
        // When the popup is not placed under a recharge gift board, the reload is skipped and the
        // popup is still destroyed.
        var board = UIDFCExtend.PRIVORAFindInParents<PRIVORARechargeGiftBoard>(this);
        if (board != null)
        {
            board.onload();
        }
        // DestroyImmediate removes the popup in the same frame, after the board reload has
        // started.
        DestroyImmediate(transform.gameObject);
    }
}
