/*
 * Shows the login reward period and a claim button. Each time the board is enabled, Received
 * fetches the reward info and sets _state, which decides which of the two buttons is visible. Both
 * buttons share one handler, which claims only while _state is true, then shows the granted items
 * and fetches the info again to redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoginAwardBoard : MonoBehaviour
{
    [SerializeField]
    private Button _goBtn;
    [SerializeField]
    private Text _time;
    [SerializeField]
    private Button _dajidaliBtn;
    [SerializeField]
    private GameObject effect;

    bool _state;//领取状态

    void Start()
    {
        _goBtn.onClick.AddListener(GoBtnClick);
        _dajidaliBtn.onClick.AddListener(GoBtnClick);
    }

    private void OnEnable()
    {
        StartCoroutine(Received());
    }

    IEnumerator Received()
    {
        LoginAwardInfo activity = new LoginAwardInfo();
        yield return StartCoroutine(activity.sync());
        if(activity.hasServerError)
        {
            yield break;
        }
        activity.syncToMemory();
        _time.text = string.Format("{0} 至 {1}", activity.startTime, activity.endTime);
        // A state of 1 means today's reward can still be claimed; any other value counts as
        // already claimed.
        _state = activity.state == 1;
        _goBtn.gameObject.SetActive(_state);
        effect.gameObject.SetActive(_state);
        _dajidaliBtn.gameObject.SetActive(!_state);
    }

    void GoBtnClick()
    {
        if (_state)
        {
            StartCoroutine(getBtn_Click());
        }
        else
        {
            CMM.current.ui.showSingletonMessage("今日已领取过奖励！", 1.5f);
        }
    }

    IEnumerator getBtn_Click()
    {
        LoginAward activity = new LoginAward();
        yield return StartCoroutine(activity.sync());
        if (activity.hasServerError)
        {
            yield break;
        }

        activity.syncToMemory();

        RechargeGiftItemConfirm itemConfirm = CMM.current.ui.show<RechargeGiftItemConfirm>();
        yield return StartCoroutine(itemConfirm.onLoadData(activity.itemGroupStr));

        // Fetching again after the confirmation coroutine ends is what switches the board to the
        // claimed layout.
        StartCoroutine(Received());
    }
}
