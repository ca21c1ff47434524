/*
 * Error dialog for a numeric status code. setCode fills the message from KOFStatusCode and picks
 * the button label. The click handler, wired in Start, runs OnClick's recovery step for the stored
 * code, then moves the dialog off screen and closes it. Recovery either resends pending messages,
 * or clears them and loads another scene or refreshes the qualifying board, or, for unlisted
 * codes, clears only error and response messages. Subclasses can override setCode and OnClick.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ServerError : MonoBehaviour
{
    [SerializeField]
    protected Text text_;

    [SerializeField]
    protected Button button_;

    /// <summary>
    /// A local position far outside the screen, used to hide the dialog as soon as it is clicked.
    /// </summary>
    Vector3 you_cannot_see_me = new Vector3(10000, 10000, 0);

    protected int code_;

    void Start()
    {
        button_.onClick.AddListener(Click);
    }

    public virtual void setCode(int code = 0)
    {
        text_.text = KOFStatusCode.messageByCode(code);
        code_ = code;
        // The checks run in order and a later match overwrites an earlier one. So code 300 ends
        // with the retry label, 3336 with the refresh label, and code 0 keeps the prefab's own
        // label.
        if (code != 0)
        {
            button_.GetComponentInChildren<Text>().text = l.localize("确定");
        }
        if (code == 475 || code == 476 || code == 300)
        {
            button_.GetComponentInChildren<Text>().text = l.localize("重试");
        }
        if (code == 3336 || code == 3340)
        {
            button_.GetComponentInChildren<Text>().text = l.localize("刷新");
        }
    }

    protected void Click()
    {
        StartCoroutine(SyncClick());
    }

    protected IEnumerator SyncClick()
    {
        OnClick();
        this.transform.localPosition = you_cannot_see_me;
        UIExtend.CCClose(transform, true);
        yield return new WaitForEndOfFrame();
    }

    protected virtual void OnClick()
    {
        // Codes 475, 476, 500 and 1003 resend, and 300 uses the timeout resend. Any code not
        // listed, including 0, only clears error and response messages.
        if (code_ == 475 || code_ == 476)
        {
            CCPomeloManager.current.ResendMessage();
        }
        else if (code_ == 603 || code_ == 604)
        {
            CCPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
        }
        else if (code_ == 478)
        {
            CCPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.Splash);
        }
        else if (code_ == 500)
        {
            CCPomeloManager.current.ResendMessage();
        }
        else if (code_ == 300)
        {
            CCPomeloManager.current.TimeOutResendMessage();
        }
        else if(code_ == 3336 || code_ == 3340)
        {
            CCPomeloManager.current.ClearAllMessage();
            QualifyingBoard.Instance.OnUpdateClick();
        }
        else if (code_ == 3338)
        {
            CCPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else if (code_ == 3133)
        {
            CCPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else if (code_ == 3021)
        {
            CCPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else if (code_ == 1003)
        {
            CCPomeloManager.current.ResendMessage();
        }
        else if (code_ == 3478)
        {
            CCPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else
        {
            CCPomeloManager.current.ClearErrorAndResponseMessage();
        }
    }
}
