/*
 * Shows one slot in an honor-hall level: the room's cup and name when owned, and a red badge when
 * the player's own cup still has rewards to claim. Clicking an owned slot opens the cup detail
 * panel. If rewards remain and clicking is allowed, the same click also requests them from the
 * server. On success it marks them all claimed and reruns onLoad to refresh the badge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAHonorRoomItemGroupItem : MonoBehaviour
{
    [SerializeField] protected GameObject[] bgImages_;

    [SerializeField] Text countText_;
    [SerializeField] Text scoresText_;
    [SerializeField] Text matchText_;
    [SerializeField] Text timeText_;
    [SerializeField] Image cupImage_;
    [SerializeField] Image redImage_;
    [SerializeField] Button getBtn_;

    PRIVORAAsyncHonorRoom honorCap_;
    bool canClick_;
    bool isHave_;
    PRIVORAHonorRoom honorRoom_;
    void Start()
    {
        getBtn_.onClick.AddListener(getClick);
    }


    /// <summary>
    /// When isHave is true, honorRoom and honorCap must be non-null because both are dereferenced.
    /// PRIVORAHonorRoomItem passes isHave true only together with a matched room and cup.
    /// </summary>
    public void onLoad(PRIVORAHonorRoom honorRoom, PRIVORAAsyncHonorRoom honorCap, bool canClick, bool isHave)
    {
        isHave_ = isHave;
        canClick_ = canClick;
        honorCap_ = honorCap;
        honorRoom_ = honorRoom;
        {
            if (isHave)
                cupImage_.sprite = CMM.current.ui.createSprite<PRIVORAHonorCup>(honorRoom.resId);
            else
                cupImage_.gameObject.SetActive(false);
        }

        if (honorRoom != null)
        {
            matchText_.text = honorRoom.name;
        }

        if (canClick & isHave)
        {
            // Example: honorNumber 5 and honorReceive 2 leave 3 unclaimed, so the badge shows; at
            // 5 and 5 it hides.
            if (0 < honorCap.honorNumber - honorCap.honorReceive)
            {
                redImage_.gameObject.SetActive(true);
            }
            else
            {
                redImage_.gameObject.SetActive(false);
            }
        }
        else
        {
            redImage_.gameObject.SetActive(false);
        }
    }
    void getClick()
    {
        if (isHave_ )
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            CMM.current.ui.show<PRIVORAHonorRoomShowItem>("Prefabs/UI/HonorRoom/").onload(honorCap_, canClick_);
        }

       

        // This runs after the detail panel opens, so one click both shows the cup and claims its
        // rewards.
        if (canClick_ == true && isHave_ == true)
        {
            if (0 < honorCap_.honorNumber - honorCap_.honorReceive)
                StartCoroutine(IEGetClick());
        }
    }

    IEnumerator IEGetClick()
    {
        DFCgetHonorRoomRewardWrapper itemGroup = new DFCgetHonorRoomRewardWrapper();
        itemGroup.typeId = honorCap_.honorTypeId;
        // Every unclaimed reward is requested at once; for 5 owned and 2 received the number is 3.
        itemGroup.number = honorCap_.honorNumber - honorCap_.honorReceive;

        yield return StartCoroutine(itemGroup.sync());

        if (itemGroup.hasServerError)
        {
            yield break;
        }

        itemGroup.syncToMemory();

        var board = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");

        StartCoroutine(board.loadData(itemGroup.itemGroupStr));
        // The local cup is updated instead of fetched again, so the unclaimed count becomes 0 and
        // the reloaded slot hides its badge.
        honorCap_.honorReceive = honorCap_.honorNumber;
        // With canClick_ false, later clicks open the detail panel with its set button hidden and
        // send no claim.
        canClick_ = false;
        onLoad(honorRoom_, honorCap_, canClick_, isHave_);
    }
}
