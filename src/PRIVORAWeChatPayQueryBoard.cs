/*
 * Polls the server for the state of the last WeChat payment while the payment is not over. Update
 * does the timing and the coroutine sends a query carrying the player club's lastOurTransId.
 */
using LitJson;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 微信支付查询界面
/// </summary>
public class PRIVORAWeChatPayQueryBoard : PRIVORAMaskBehaviour
{

    private float waitTime;

    private bool isExe = false;

    void Start()
    {
        waitTime = 0;
    }

    void Update()
    {
        // Elapsed time comes from DFCGM.current.deltaTime, and a query fires once more than 3
        // seconds have built up, after which the timer resets.
        waitTime += DFCGM.current.deltaTime;
        if (!CMM.current.isPaymentOver && waitTime > 3)
        {
            waitTime = 0;
            Debug.LogError("queryWeChatPaymentState");

            queryWeChatPaymentState();
        }
    }

    void queryWeChatPaymentState()
    {
        StartCoroutine(IEQueryWeChatPaymentState());
    }

    IEnumerator IEQueryWeChatPaymentState()
    {
        // Skips a new query while the previous one is still waiting, so slow replies do not stack
        // up requests.
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        PRIVORAQueryWeChatPaymentState lst = new PRIVORAQueryWeChatPaymentState();
        lst.oursTransId = DFCGM.current.PRIVORAPlayerClub.lastOurTransId;
        yield return StartCoroutine(lst.sync());
        if (lst.hasServerError)
        {
            isExe = false;
            yield break;
        }
        isExe = false;
        yield return new WaitForEndOfFrame();
    }

}
