/*
 * Shows a server error message for a code and runs the recovery step tied to that code when its
 * button is pressed. setCode fills the text, adds the code when debug mode is on, and picks the
 * button label. For codes 300, 400 and 30006 it also starts a three-second countdown, which Update
 * draws on the button and which presses the button when it ends. A press, by hand or by countdown,
 * stops the countdown, runs the per-code action in OnClick, and then hides and closes the board.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 通用错误处理界面
/// </summary>
public class PRIVORAServerErrorBoard : PRIVORAMaskBehaviour
{
    //错误文本
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Text errorLogText_;
    [SerializeField]
    protected Button button_;
    /// <summary>
    /// When true, Update counts detal down and shows the remaining seconds on the button.
    /// </summary>
    private bool isCountTime = false;
    //错误代码
    protected int code_;
    /// <summary>
    /// Untranslated label that Update localizes and then suffixes with the countdown digit.
    /// </summary>
    private string textStr;
    /// <summary>
    /// Seconds left in the countdown; it starts at 3 and setCode does not reset it.
    /// </summary>
    private float detal = 3;
    /// <summary>
    /// Far off-screen position used to hide the board before it closes.
    /// </summary>
    private Vector3 you_cannot_see_me = new Vector3(10000,10000,0);
    private void Start()
    {
        button_.onClick.AddListener(Click);
    }
    /// <summary>
    /// 设置错误代码并显示文本
    /// </summary>
    /// <param name="code"></param>
    public virtual void setCode(int code = 0)
    {
        text_.text = KOFStatusCode.privoraMessageByCode(code);
        // Debug suffix: code 300 reads as the message followed by "(300)" when debugCodeId is
        // positive.
        if (DFCGM.current != null && DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.debugCodeId > 0)
        {
            text_.text += "(" + code + ")";
        }
        code_ = code;
        isCountTime = false;
        // Code 0 leaves the button label as it is in the prefab.
        if (code != 0)
            button_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("确定");
        switch (code)
        {
            case 300:
            case 475:
            case 476:
            case 400:
                {
                    // All four codes show a retry label, but only 300 and 400 count down; 475 and
                    // 476 wait for a press.
                    if (code == 300 || code == 400)
                    {
                        textStr = "重试";
                        isCountTime = true;
                    }
                    button_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("重试");
                }
                break;
        }
        // 3336 and 3340 label the button as refresh; OnClick then clears messages and asks
        // QualifyingBoard to update.
        if(code == 3336 || code == 3340)
        {
            button_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("刷新");
        }
        // 30006 keeps the confirm label and counts down, and OnClick takes no action for it.
        if (code == 30006)
        {
            textStr = "确定";
            isCountTime = true;
        }
    }

    /// <summary>
    /// 点击
    /// </summary>
    protected void Click()
    {
        // Clearing this first stops Update from firing Click again while the close runs.
        isCountTime = false;
        StartCoroutine(SyncClick());
    }

    protected IEnumerator SyncClick()
    {
        OnClick();
        // Uses Unity's overloaded null check: if OnClick destroyed this board, for example through
        // a scene load, hiding and closing are skipped.
        if (this != null)
        {
            transform.localPosition = you_cannot_see_me;
            UIDFCExtend.PRIVORAClose(transform, true);
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 点击后业务逻辑
    /// </summary>
    protected virtual void OnClick()
    {
        // Codes 475, 476, 400 and 300 each back up and clear pending messages, reset the client
        // and reconnect to the game server.
        if (code_ == 475)
        {
            PRIVORAPomeloManager.current.BackupAndClearAllMessage();
            PRIVORAPomeloManager.current.resetPomeloClient();
            DFCGM.current.reConnectToGameServer();
            return;
        }
        if (code_ == 476)
        {
            PRIVORAPomeloManager.current.BackupAndClearAllMessage();
            PRIVORAPomeloManager.current.resetPomeloClient();
            DFCGM.current.reConnectToGameServer();
            return;
        }


        if (code_ == 400)
        {
            PRIVORAPomeloManager.current.BackupAndClearAllMessage();
            PRIVORAPomeloManager.current.resetPomeloClient();
            DFCGM.current.reConnectToGameServer();
            return;
        }
        // 603 and 604 set the account change flag, disconnect, load the logon scene and empty
        // uiStay. 478 does the same but loads the splash scene and leaves uiStay alone.
        if (code_ == 603
            || code_ == 604)
        {
            PRIVORAPomeloManager.current.ClearAllMessage();
            CMM.current.isPRIVORAChangeAccount = true;
            PRIVORAPomeloManager.current.DisconnectByManual();
            CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
            UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
            return;
        }
        if (code_ == 478)
        {
            PRIVORAPomeloManager.current.ClearAllMessage();
            CMM.current.isPRIVORAChangeAccount = true;
            PRIVORAPomeloManager.current.DisconnectByManual();

            CMM.current.LoadSceneLevel(CMSceneLevel.Splash);
            return;
        }
        // 800 disconnects and returns to logon without setting the account change flag.
        if (code_ == 800)
        {
            PRIVORAPomeloManager.current.ClearAllMessage();
            PRIVORAPomeloManager.current.DisconnectByManual();
            CMM.current.LoadSceneLevel(CMSceneLevel.Logon);
            return;
        }
        // 500 and 1003 resend the pending message instead of clearing it.
        if (code_ == 500)
        {
            PRIVORAPomeloManager.current.ResendMessage();
            return;
        }
        if (code_ == 300)
        {
            PRIVORAPomeloManager.current.BackupAndClearAllMessage();
            PRIVORAPomeloManager.current.resetPomeloClient();
            DFCGM.current.reConnectToGameServer();
            return;
        }
        if (code_ == 3336 || code_ == 3340)
        {
            PRIVORAPomeloManager.current.ClearAllMessage();
            QualifyingBoard.Instance.OnUpdateClick();
            return;
        }
        // 3338, 3133, 3021 and 3478 each clear messages and load the community scene.
        if (code_ == 3338)
        {
            PRIVORAPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
            return;
        }
        if (code_ == 3133)
        {
            PRIVORAPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
            return;
        }
        if (code_ == 3021)
        {
            PRIVORAPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
            return;
        }
        if (code_ == 1003)
        {
            PRIVORAPomeloManager.current.ResendMessage();
            return;
        }
        if (code_ == 3478)
        {
            PRIVORAPomeloManager.current.ClearAllMessage();
            CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
            return;
        }
        // Any code without its own branch clears the error and response messages; 30006 leaves
        // them in place.
        if (code_ != 30006)
            PRIVORAPomeloManager.current.ClearErrorAndResponseMessage();
    }
    void Update()
    {
        if (isCountTime)
        {
            // The countdown pauses while the button or its text is missing.
            if (button_ != null && button_.GetComponentInChildren<Text>() != null)
            {
                // For example, at 0.4 seconds per frame detal goes 2.6 and 2.2 showing (3), then
                // 1.8 and 1.4 showing (2), then (1). At 0 or below, Click fires once because
                // isCountTime is cleared first.
                detal = detal - DFCGM.current.deltaTime;
                if (detal > 2)
                {
                    button_.GetComponentInChildren<Text>().text = DFCI.DFClocalize(textStr) + "(3)";
                }
                else if (detal > 1)
                {
                    button_.GetComponentInChildren<Text>().text = DFCI.DFClocalize(textStr) + "(2)";
                }
                else if (detal > 0)
                {
                    button_.GetComponentInChildren<Text>().text = DFCI.DFClocalize(textStr) + "(1)";
                }
                else
                {
                    isCountTime = false;
                    Click();
                }
            }
        }

    }

}
