/*
 * Shows the details of one owned honor cup and lets the player choose it as their profile cup.
 * onload must run before the set button is used, because it stores the cup id the request sends.
 * Confirming the prompt sends the request, and the panel closes on success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAHonorRoomShowItem : PRIVORAMaskBehaviour
{
    [SerializeField] Text countText_;
    [SerializeField] Text scoresText_;
    [SerializeField] Text scoresOneText_;
    [SerializeField] Text matchText_;
    [SerializeField] Text timeText_;
    [SerializeField] Button setBtn_;

    int cupId_;
    void Start()
    {
        setBtn_.onClick.AddListener(setClick);
    }
    public void onload(PRIVORAAsyncHonorRoom asyncHonorRoom, bool canClick)
    {
        cupId_ = asyncHonorRoom.honorTypeId;
        countText_.text = asyncHonorRoom.honorNumber.ToString();
        matchText_.text = asyncHonorRoom.honorRoomTabs.name;
        // Year, month and day are inserted as plain numbers, so month 3 shows as 3, not 03.
        timeText_.text = string.Format(DFCI.DFClocalize("最近获得{0}-{1}-{2}"), asyncHonorRoom.honorTime.Year, asyncHonorRoom.honorTime.Month, asyncHonorRoom.honorTime.Day);
        // Total score is the per-cup score times the cup count; 10 points and 4 cups show 40.
        scoresText_.text = (asyncHonorRoom.honorRoomTabs.score * asyncHonorRoom.honorNumber).ToString();
        scoresOneText_.text = asyncHonorRoom.honorRoomTabs.score.ToString();
        // Only the player's own cups, passed with canClick true, offer the set button.
        setBtn_.gameObject.SetActive(canClick);
    }

    void setClick()
    {
        // The request starts only from the confirm callback, so cancelling the prompt sends
        // nothing.
        CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("你确定要将此奖杯设置在个人名片页吗?")), "")
            .OnConfirm = () =>
            {
                StartCoroutine(IESetClick());
            };
    }

    IEnumerator IESetClick()
    {
        DFCsetHonorCupIconWrapper cap = new DFCsetHonorCupIconWrapper();
        cap.cupIconId = cupId_;

        yield return StartCoroutine(cap.sync());

        // On a server error the panel stays open and nothing is stored.
        if (cap.hasServerError)
        {
            yield break;
        }

        cap.syncToMemory();
        UIDFCExtend.PRIVORAClose(transform);
    }
}
