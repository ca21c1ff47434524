/*
 * Countdown button that opens the all-countdown board and, each time it is enabled, asks the
 * server for match items and hides itself when there are none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BtnCountDown : MonoBehaviour
{
    [SerializeField] //开启按钮
    protected Button BtnCountDown_;

    void Awake()
    {
        // The listener is added once in Awake, so re-enabling the object does not stack listeners.
        BtnCountDown_.onClick.AddListener(OnCountDownClick);
    }
    private void OnCountDownClick()
    {
        CMM.current.ui.show<CountDownAllBorad>();
    }
    void OnEnable()
    {
        // The button is shown first, so after a server error it stays visible.
        BtnCountDown_.gameObject.SetActive(true);
        StartCoroutine(GetBtnState());
    }
    private IEnumerator GetBtnState()                                 //一进入窗口信息同步,点击开启按钮类似
    {
        var sendMsg = new GetAllMatchItems();
        yield return StartCoroutine(sendMsg.sync());
        if (sendMsg.hasServerError)
        {
            yield break;
        }
        sendMsg.syncToMemory();
        if (sendMsg.matchItems.Length <1) //服务器关闭活动
        {
            BtnCountDown_.gameObject.SetActive(false);
        }
    }
}
