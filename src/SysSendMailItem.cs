/*
 * Composes a mail message to the single club held in a MailItem. onLoad stores that item and
 * builds its border avatar with badge and world rank. Start wires the send button and, when the
 * border holder has one, a border button. Sending rejects blank text, runs a server wrapper, and
 * on success clears the input and closes this item. Clicking the border fetches the club's data
 * and opens ShareBoard with an ArenaClub filled from the mail item and the server reply. Both
 * server paths read mailItem_, so onLoad must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SysSendMailItem : CCMaskBehaviour
{
    [SerializeField]
    private InputField msg_;

    [SerializeField]
    private Button sendBtn_;

    //头像边框
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;

    [SerializeField]
    protected Text name_;


    //发送邮件对象,发送接受者为一个，即发送给俱乐部的ID
    private MailItem mailItem_;

    Button btn_;
    private void Start()
    {
        sendBtn_.onClick.AddListener(snedClick);

        btn_ = clubBorderTrans_.GetComponent<Button>();
        // The border holder may have no Button, and in that case the club-info popup cannot be
        // opened.
        if(null!=btn_)
            btn_.onClick.AddListener(click);
    
    }

    /// <summary>
    /// 分享界面加载
    /// </summary>
    /// <param name="mailItem"></param>
    public void onLoad(MailItem mailItem)
    {
        mailItem_ = mailItem;
        // GetBorderId picks the border prefab from the mail item's border and club ids.
        GameObject go = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(mailItem.borderId, mailItem.clubId));
        clubBorder_ = Object.Instantiate(go) as GameObject;
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
        BorderAvter bd = clubBorder_.GetComponent<BorderAvter>();
        bd.load(mailItem.badgeId);
        bd.loadWorldRank(mailItem.clubId);

        name_.text = mailItem.clubName;
    }


    private void snedClick()
    {
        // Trim makes whitespace-only input count as empty, so "   " shows the warning and nothing
        // is sent.
        if(msg_.text.Trim()=="")
        {
            CMM.current.ui.showSingletonMessage(l.localize("内容输入的内容为空！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IESend());
    }
    /// <summary>
    /// 发送邮件
    /// </summary>
    IEnumerator IESend()
    {
        var w = new SendMailToPalyerWrapper();
        w.toClubId = mailItem_.clubId;
        w.content=msg_.text;


        yield return StartCoroutine(w.sync());
        // On a server error the coroutine stops, so the typed text stays and the item stays open.
        if (w.hasServerError) yield break;
        w.syncToMemory();

        //成功界面显示
        msg_.text = "";
        UIExtend.CCClose(transform, true);
        CMM.current.ui.showSingletonMessage(l.localize("邮件发件成功！"), 1.5f);
    }

    /// <summary>
    /// 对方点击头像框，弹出对方球队信息（球队卡牌阵容）
    /// </summary>
    private void click()
    {
        //同步声音
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(lineupClickValue());
    }
    /// <summary>
    /// 点击后获取对方（俱乐部阵容，卡牌信息）
    /// </summary>
    IEnumerator lineupClickValue()
    {
        var w = new GetSocietyClubInfoByIdWrapper();
        w.societyClubId = mailItem_.clubId;
        yield return StartCoroutine(w.sync());
        // On a server error nothing is opened.
        if (w.hasServerError) yield break;
        w.syncToMemory();
        //绑定到卡牌收藏界面
        ArenaClub ac = new ArenaClub();
        ac.id = mailItem_.clubId;
        ac.borderId = mailItem_.borderId;
        ac.clubName = mailItem_.clubName;
        ac.badgeId = mailItem_.badgeId;
        ac.commonAttribute = w.commonAttribute;
        ac.tmpTotalCardList = w.tmpTotalCardList;
        
        ac.lineup = w.lineup;
        ac.lineupGuest = w.lineupGuest;
        ac.lineupGuestCards = w.lineupGuestCards;
        ac.lineupCards = w.lineupCards;
        // The area id comes from the current user, not from the mail item.
        ac.clubAreaId = CMM.current.user.areaId;
        CMM.current.ui.show<ShareBoard>().loadData(ac, w.lineupCards);
    }
}
