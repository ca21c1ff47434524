/*
 * Cup match entry button: a click opens the cup match board only when the pay activity state
 * reports an open cup, Update mirrors a global flag onto a red dot, and showFirstFx reveals a
 * guide effect after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnCupMatchBoard : CCButtonClickBehaviour
{
    [SerializeField] private Image redImage;
    public GameObject GuideFX;
    public Text countdownTxt;

    protected override IEnumerator SyncClick()
    {
        //活动开启已过期或者未开启下发信息
        getPayActivityStateWrapper msg = new getPayActivityStateWrapper();
        yield return StartCoroutine(msg.sync());
        if (msg.hasServerError)
        {
            yield break;
        }
        msg.syncToMemory();
        // A state of zero or less means no cup is open, so a 1.5-second message is shown instead
        // of the board.
        if (msg.notifyCupMatchState <= 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("暂没有开启的杯赛"),1.5f);
            yield break;
        }

        GuideFX.SetActive(false);
        GM.current.resetLastShowBoard();
        // This is recorded after the reset and names the board that is shown next.
        GM.current.lastShowBoard = "CupMatchAllInfoBorad";
        CMM.current.ui.showScale<CupMatchAllInfoBorad>();
        yield return new WaitForEndOfFrame();
    }
	// Update is called once per frame
	void Update () {
        // The dot is only toggled when the flag changes, which avoids a SetActive call every
        // frame.
        if (CCGlobalVariable.notifyCupMatch != redImage.gameObject.activeSelf)
        {
            redImage.gameObject.SetActive(CCGlobalVariable.notifyCupMatch);
        }
	}

    public void showFirstFx() {
        StartCoroutine(ShowFx());
    }

    IEnumerator ShowFx() {
        yield return new WaitForSeconds(1f);
        if (this.GuideFX != null)
        {
            this.GuideFX.SetActive(true);
        }
        yield return new WaitForFixedUpdate();
    }
}
