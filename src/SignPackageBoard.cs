/*
 * Shows the contents of a sign-in gift pack. loadData stores the consumable's id, and the Start
 * coroutine requests the pack's item group from the server with it, then adds one
 * CommonConfirmAccessory under contentTrans_ for each group item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 签到礼包弹窗
/// </summary>
public class SignPackageBoard : CCMaskBehaviour
{
    [SerializeField] protected RectTransform contentTrans_;
    private int itemId_;
    IEnumerator Start()
    {
        JerseyWrapper talentResetWrapper = new JerseyWrapper();
        talentResetWrapper.goodsType = 100;
        talentResetWrapper.itemId = itemId_;
        yield return StartCoroutine(talentResetWrapper.sync());
        if (talentResetWrapper.hasServerError)
            yield break;
        talentResetWrapper.syncToMemory();
        Debug.Log(talentResetWrapper.itemGroupStr);
        // Each accessory loads in its own coroutine, so they fill in independently rather than in
        // sequence.
        for (int j = 0; j < talentResetWrapper.itemGroupStr.groupItems.Length; j++)
        {
            ItemGroupItem item = talentResetWrapper.itemGroupStr.groupItems[j];

            CommonConfirmAccessory accessory = CMM.current.ui.show<CommonConfirmAccessory>(contentTrans_);
            StartCoroutine(accessory.loadData(item));
        }
    }
    public void loadData(ConsumeItem item)
    {
        itemId_ = item.id;
    }
}
