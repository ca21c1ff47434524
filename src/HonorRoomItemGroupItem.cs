/*
 * Shows one trophy entry inside a row: its name, its cup image when the club owns it, and a red
 * dot when the player can claim unclaimed copies. Clicking an owned entry opens the
 * HonorRoomShowItem detail panel. If copies are claimable, the same click also requests their
 * reward. On success the entry marks all copies as received and redraws itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HonorRoomItemGroupItem : MonoBehaviour {

    [SerializeField]
    protected GameObject[] bgImages_;
    [SerializeField]
    private Text countText_;
    [SerializeField]
    private Text scoresText_;
    [SerializeField]
    private Text matchText_;
    [SerializeField]
    private Text timeText_;
    [SerializeField]
    private Image cupImage_;
    [SerializeField]
    private Image redImage_;
    [SerializeField]
    private Button getBtn_;

    private AsyncHonorRoom honorCap_;
    private bool canClick_;
    private bool isHave_;
    private HonorRoom honorRoom_;
    private void Start() {
        this.getBtn_.onClick.AddListener(getClick);
    }

    public void onLoad(HonorRoom honorRoom, AsyncHonorRoom honorCap, bool canClick, bool isHave)
    {
        isHave_ = isHave;
        canClick_ = canClick;
        honorCap_ = honorCap;
        honorRoom_ = honorRoom;
        // When isHave is true, honorRoom must be non-null, because its resId is read.
        if (isHave) {
            cupImage_.sprite = CMM.current.ui.createSprite<HonorCup>(honorRoom.resId);
        }
        else {
            cupImage_.gameObject.SetActive(false);
        }

        if(honorRoom != null) {
            matchText_.text = honorRoom.name;
        }

        if (canClick)
        {
            if (isHave) {
                // The red dot needs canClick, ownership and number above receive. When canClick
                // and isHave are both true, honorCap must be non-null.
                if(0 < honorCap.number - honorCap.receive) {
                    redImage_.gameObject.SetActive(true);
                } else {
                    redImage_.gameObject.SetActive(false);
                }
                
            } else {
                redImage_.gameObject.SetActive(false);
            }

        }
        else {
            redImage_.gameObject.SetActive(false);
        }
    }

    private void getClick() {
        if (isHave_)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            CMM.current.ui.show<HonorRoomShowItem>().onload(honorCap_, canClick_);
        }
        // The claim runs in the same click that opens the detail panel.
        if (canClick_ && isHave_ && 0 < honorCap_.number - honorCap_.receive) {
            StartCoroutine(IEGetClick());
        }
    }

    private IEnumerator IEGetClick() {
        getHonorRoomRewardWrapper wrap = new getHonorRoomRewardWrapper();
        wrap.typeId = honorCap_.typeId;
        // Requests exactly the unclaimed copies; for example, number 5 and receive 2 ask for 3.
        wrap.number = honorCap_.number - honorCap_.receive;
        yield return StartCoroutine(wrap.sync());
        if (wrap.hasServerError)
            yield break;
        wrap.syncToMemory();
        CommonConfirmBoard board = CMM.current.ui.show<CommonConfirmBoard>();
        StartCoroutine(board.loadData(wrap.itemGroupStr));
        // The local record now matches the claim, so the red dot check fails on redraw. Setting
        // canClick_ to false also stops further claims, and later clicks open the detail panel
        // without its set button.
        honorCap_.receive = honorCap_.number;
        canClick_ = false;
        this.onLoad(honorRoom_, honorCap_, canClick_, isHave_);
    }


}
