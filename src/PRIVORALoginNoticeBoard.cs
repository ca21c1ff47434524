/*
 * Login notice panel: once the player club exists, it downloads the channel's Notice.txt from the
 * configured server host. It parses the file into notices and fills the content area with one memo
 * item per notice. It then rebuilds that list on every club data change. Both buttons close the
 * panel and open the settings board.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALoginNoticeBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Button close_;
    [SerializeField]
    protected Button confirmButton_;

    private IEnumerator Start()
    {
        close_.onClick.AddListener(click);
        confirmButton_.onClick.AddListener(click);

        // Polls once per frame until the club object exists, so the download only starts after
        // that point.
        while (DFCGM.current.PRIVORAPlayerClub == null)
            yield return new WaitForEndOfFrame();

        string url = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/Notice.txt";
        yield return new WaitForSeconds(0.1f);//检测更新后。再加载公告列表
        // Appending the current tick count makes each URL unique, so a cached copy of the file is
        // not reused.
        WWW wwwload = new WWW(url + "?t=" + DateTime.Now.Ticks);
        yield return wwwload;

        if (wwwload.isDone && wwwload.error == null)
        {
            string userInfo = wwwload.text;
            PRIVORANotice[] noticesTemp = PRIVORAEntityFactory.createBySource<PRIVORANotice>(url, userInfo);

            // A failed download or an empty parse leaves the panel empty and never subscribes to
            // club changes.
            if (noticesTemp.Length > 0)
            {
                init(noticesTemp);
            }
        }
    }

    private void click()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
        CMM.current.ui.showPRIVORAScale<PRIVORASetBoard>("Prefabs/UI/Set/");
    }

    private PRIVORANotice[] notices_;
    protected void init(PRIVORANotice[] notices)
    {
        notices_ = notices;

        StartCoroutine(reload(notices));

        if (DFCGM.current.PRIVORAPlayerClub != null)
            DFCGM.current.PRIVORAPlayerClub.addEventListener(onDataChanged);
    }

    /// <summary>
    /// Unsubscribes only while the manager and club still exist, undoing the subscription made in
    /// init.
    /// </summary>
    void OnDestroy()
    {
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
            DFCGM.current.PRIVORAPlayerClub.removeEventListener(onDataChanged);
    }

    void onDataChanged()
    {
        reload();
    }

    protected void reload()
    {
        StartCoroutine(reload(notices_));
    }

    protected IEnumerator reload(PRIVORANotice[] notices)
    {
        if (notices != null)
        {
            // Old items are cleared first, so each reload replaces the list instead of appending
            // to it.
            UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
            for (int i = 0, iMax = notices.Length; i < iMax; i++)
            {
                PRIVORANotice notice = notices[i];
                PRIVORALoginNoticeItemMemo memo = CMM.current.ui.show<PRIVORALoginNoticeItemMemo>("Prefabs/UI/ClubInfo/", contentTrans_);
                memo.loadData(notice.memo);
            }
        }

        yield break;
    }
}
