/*
 * Shows a reward popup that lists an item group and, when dismissed, refreshes the recharge board
 * above it. loadData spawns one accessory per group item. Either the confirm button or the
 * background button starts OnConfirm. OnConfirm waits until the player club exists, plays a sound,
 * asks any enclosing recharge board to reload, then destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORAFirstRechargeItemConfirm : PRIVORAMaskBehaviour
{
    [SerializeField] protected Button confirmButton_;
    [SerializeField] protected Button confirmBgButton_;
    [SerializeField]
    protected RectTransform accessoryContentTrans_;
    private PRIVORAItemGroup itemGroup_;

    void Awake()
    {
        CMM.current.playSoundEffectBackup4("Audio/specialAward");
        this.confirmButton_.onClick.AddListener(confirmClick);
        this.confirmBgButton_.onClick.AddListener(confirmClick);
    }

    public void loadData(PRIVORAItemGroup itemGroup, int step)
    {
        this.itemGroup_ = itemGroup;
        StartCoroutine(onLoadData(itemGroup));
    }

    IEnumerator onLoadData(PRIVORAItemGroup itemGroup)
    {
        PRIVORAItemGroupItem[] items = itemGroup.groupItems;
        for (int i = 0; i < items.Length; i++)
        {
            PRIVORAItemGroupItem mod = items[i];
            PRIVORACommonConfirmAccessory accessory = CMM.current.ui.show<PRIVORACommonConfirmAccessory>("Prefabs/Common/", accessoryContentTrans_);
            // Each accessory finishes loading before the next is created, so they appear in group
            // order.
            yield return this.StartCoroutine(accessory.loadData(mod));
        }
    }

    protected void confirmClick()
    {
        StartCoroutine(OnConfirm());
    }

    protected IEnumerator OnConfirm()
    {
        // Checks again at each frame's end until the player club is set, so the reload below never
        // runs before player data exists.
        while (DFCGM.current.PRIVORAPlayerClub == null)
            yield return new WaitForEndOfFrame();

        CMM.current.playSoundEffect("Audio/receiveItems");

        PRIVORAFirstRechargeBoard firstRechargeboard = UIDFCExtend.PRIVORAFindInParents<PRIVORAFirstRechargeBoard>(this);
        if (firstRechargeboard != null)
            firstRechargeboard.onload();

        PRIVORAFirstRecharge648Board firstRecharge648board = UIDFCExtend.PRIVORAFindInParents<PRIVORAFirstRecharge648Board>(this);
        if (firstRecharge648board != null)
            firstRecharge648board.onload();
        // The reloads above are coroutines on the parent boards, so destroying this popup right
        // away does not stop them.
        DestroyImmediate(transform.gameObject);
    }
}
