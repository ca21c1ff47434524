/*
 * Row for writing a mail to another club. onLoad stores the mail item, draws the club's border and
 * name, and loads its 1V1 rank when that panel is assigned. The send button rejects blank text
 * with a warning; otherwise it posts the message to the stored club id, clears the input, closes
 * the view and shows a success message. onLoad must run before sending, since the request reads
 * mailItem_.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASysSendMailItem : PRIVORAMaskBehaviour
{
    #region

    [SerializeField]
    private InputField msg_;
    [SerializeField]
    private Button sendBtn_;

    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected GameObject clubBorder_;

    [SerializeField]
    protected Text name_;

    /// <summary>
    /// 1V1排名信息
    /// </summary>
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    private PRIVORAMailItem mailItem_;
    #endregion


    #region 操作

    private Button btn_;

    void Start()
    {
        sendBtn_.onClick.AddListener(snedClick);
        // The border's Button is optional, and when present its click only plays the button sound.
        btn_ = clubBorderTrans_.GetComponent<Button>();
        if (null != btn_)
        {
            btn_.onClick.AddListener(click);
        }
    }

    #endregion

    public void onLoad(PRIVORAMailItem mailItem)
    {
        //加载数据
        mailItem_ = mailItem;
        DFCGM.current.PRIVORAPlayerClub.loadBorder(mailItem.clubId,
            mailItem.borderId, mailItem.badgeId,
            clubBorderTrans_.transform, PRIVORAMatchType.None, true, 1.0f, 1.0f);
        name_.text = mailItem.clubName;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(mailItem.clubId);
        }
    }

    private void snedClick()
    {
        // Trim makes whitespace-only input count as empty; for example, three spaces are rejected
        // with the warning sound.
        if (msg_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("内容输入的内容为空！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IESend());
    }


    /// <summary>
    /// 发送邮件
    /// </summary>
    private IEnumerator IESend()
    {
        var rpc = new PRIVORASendMailToPalyerWrapper();
        rpc.toClubId = mailItem_.clubId;

        // The untrimmed text is sent, so leading and trailing spaces stay in the mail.
        rpc.content = msg_.text;
        yield return StartCoroutine(rpc.sync());
        if (rpc.hasServerError)
        {
            // On a server error the input keeps its text and the view stays open.
            yield break;
        }

        rpc.syncToMemory();
        // The input is cleared before the view closes, and the success message is shown after it
        // closes.
        msg_.text = "";


        UIDFCExtend.PRIVORAClose(transform, true);

        CMM.current.ui.showSingletonMessage(
            DFCI.DFClocalize("邮件发件成功！"), 1.5f);
    }

    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
    }
}
