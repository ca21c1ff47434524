/*
 * Fetches three lists from the config host in a fixed order: the main server list, then the
 * PRIVORA list, then the area list. Start runs the first two fetches in sequence and picks an
 * initial AreaId from the last login saved on disk. It then waits for the area list before it
 * scrolls the area bar and calls OnClick to fill the server panel. Once the main list loads,
 * reloadAccount runs alongside the rest of Start and fills the club panel. OnClick, the warp-list
 * callback and the reload coroutines share AreaId, privoraAreaId, serverlist_, privoraServerlist_
 * and serverListArea.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Server picker: loads the main and PRIVORA server lists and the area list from the config host, then
/// shows the servers of the chosen area.
/// </summary>
public class LoginChooseServerBoard : CCMaskBehaviour
{
    [SerializeField]
    private RectTransform serverContextTrans_;
    [SerializeField]
    private RectTransform accountContextTrans_;
    [SerializeField]
    private RectTransform lastLoginContext_;
    [SerializeField]
    private RectTransform PRIVORAServerContextTrans_;
    [SerializeField]
    private RectTransform areaListContext;
    /// <summary>
    /// A single scene item reused for the PRIVORA area; unlike the main servers, it is loaded, not
    /// instantiated per entry.
    /// </summary>
    [SerializeField]
    private LoginChooseServerBoardItem privoraServer_;

    /// <summary>
    /// Set only when the main list loads with at least one entry; until then OnClick shows no main
    /// servers.
    /// </summary>
    private KOFServerList[] serverlist_;
    /// <summary>
    /// Stays null when the PRIVORA fetch fails or returns no entries, so the PRIVORA slot is left
    /// unloaded.
    /// </summary>
    private PRIVORAServerList[] privoraServerlist_=null;

    /// <summary>
    /// Null until SetActiveAllBtn succeeds; delaySetValue checks for that before scrolling.
    /// </summary>
    private ServerListArea[] serverListArea;
    [SerializeField]
    private Scrollbar bar_;

    /// <summary>
    /// Selected area, seeded by Start from the last-login district and passed to each area item so
    /// it can mark the current one.
    /// </summary>
    private int AreaId;
    /// <summary>
    /// Holds 0 until an area item flagged isPRIVORA is initialized, so while it is 0, OnClick(0)
    /// takes the PRIVORA branch.
    /// </summary>
    private int privoraAreaId;
    private UIWarpContent warpContent;
    private IEnumerator Start()
    {
        String url="http://"+CMM.current.gameConfig.serverHost+"/"+CMM.current.gameConfig.kofChannelType+"/KOFServerList.txt";
        yield return new WaitForSeconds(0.1f);
        // The Ticks value makes every request URL unique, so a cached copy of the list is not
        // reused.
        WWW www = new WWW(url + "?t=" + DateTime.Now.Ticks);
        yield return www;
        // On a network error this whole block is skipped; serverlist_ stays null and reloadAccount
        // never starts.
        if (www.isDone && www.error == null)
        {
            KOFServerList[] serverList = CMEntityFactory.createBySource<KOFServerList>(url, www.text);
            if (serverList.Length != 0)
            {
                serverlist_ = serverList;
                // Not yielded, so the club panel loads in parallel with the remaining fetches.
                StartCoroutine(this.reloadAccount(serverList));
                CMUserDiskData userDD = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
                if (userDD != null)
                {
                    // A saved login matches only when both its area id and its server type equal
                    // an entry's.
                    KOFServerList kOFServerList = serverList.FirstOrDefault(a => a.id == userDD.areaId && a.serverType == userDD.serverType);
                    if (kOFServerList != null)
                    {
                        this.lastLoginContext_.parent.gameObject.SetActive(true);
                        LoginChooseServerBoardItem ls1 = CMM.current.ui.show<LoginChooseServerBoardItem>("Prefabs/UI/DynamicReading/", this.lastLoginContext_);
                        ls1.loadData(kOFServerList);
                        // The item receives this board's transform as boardParent_.
                        ls1.boardParent_ = this.transform;
                        ls1.gameObject.transform.position = this.lastLoginContext_.transform.position;
                        AreaId = kOFServerList.district;
                    }
                    else
                    {
                        this.lastLoginContext_.parent.gameObject.SetActive(false);
                        // With no saved match, the default area is the district of the last entry;
                        // for example, districts 1, 1, 2 give AreaId 2.
                        AreaId = serverList.LastOrDefault().district;
                    }
                }
                else
                {
                    this.lastLoginContext_.parent.gameObject.SetActive(false);
                    AreaId = serverList.LastOrDefault().district;
                }
            }
            else
            {
                Debug.Log("get http server failed:" + url + ":" + www.text);
            }
        }
        // The PRIVORA fetch runs even if the main fetch failed, using its own channel type.
        url = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.privoraChannelType + "/PRIVORAServerList.txt";
        Debug.Log(url);
        yield return new WaitForSeconds(0.1f);
        WWW www_ = new WWW(url + "?t=" + DateTime.Now.Ticks);
        yield return www_;

        if (www_.isDone && www_.error == null)
        {
            PRIVORAServerList[] serverList = CMEntityFactory.createBySource<PRIVORAServerList>(url, www_.text);
            if (serverList.Length != 0)
            {
                privoraServerlist_ = serverList;
                CMUserDiskData userDD = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
                if (userDD != null)
                {
                    PRIVORAServerList privoRaServerList = serverList.FirstOrDefault(a => a.id == userDD.areaId && a.serverType == userDD.serverType);
                    // A PRIVORA match found here replaces the main-list entry as the last-login item
                    // and its district as AreaId.
                    if (privoRaServerList != null)
                    {
                        this.lastLoginContext_.parent.gameObject.SetActive(true);
                        LoginChooseServerBoardItem ls1 = CMM.current.ui.show<LoginChooseServerBoardItem>("Prefabs/UI/DynamicReading/", this.lastLoginContext_);
                        ls1.loadData(privoRaServerList);
                        ls1.boardParent_ = this.transform;
                        ls1.gameObject.transform.position = this.lastLoginContext_.transform.position;
                        AreaId = privoRaServerList.district;
                    }
                }
            }
            else
            {
                Debug.Log("get http server failed:" + url + ":" + www_.text);
            }
        }
        // Yielded so that serverListArea and the warp list exist before scrolling and selecting an
        // area.
        yield return StartCoroutine(SetActiveAllBtn());
        StartCoroutine(delaySetValue(AreaId));
        // Runs in the same frame the scroll animation starts, so the panel fills without waiting
        // for the bar.
        OnClick(AreaId);
    }

    IEnumerator SetActiveAllBtn()
    {
        // The area list comes from the plain channelType, not from either server-list channel.
        string url = "http://" + CMM.current.gameConfig.serverHost + "/" + CMM.current.gameConfig.channelType + "/ServerListArea.txt";
        Debug.Log(url);
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW(url + "?t=" + DateTime.Now.Ticks);
        yield return www;
        if (www.isDone && www.error == null)
        {
            var serverListAreaData = CCEntityFactory.createBySource<ServerListArea>(url, www.text);
            // The second OrderByDescending re-sorts the whole sequence, so the final order is by
            // id descending; the isPRIVORA sort only decides ties on id.
            this.serverListArea= serverListAreaData.OrderByDescending(a => a.isPRIVORA).OrderByDescending(a => a.id).ToArray();
            // The callback is assigned before Init so that every item the warp list creates
            // receives its data.
            warpContent= gameObject.transform.GetComponentInChildren<UIWarpContent>();
            warpContent.onInitializeItem = onInitializeItem;
            warpContent.Init(serverListArea.Length);
        }
    }

    private IEnumerator delaySetValue(int index) {
        // Scroll target for the area list; for example index 3 with 5 areas gives (3-1)/(5-1) =
        // 0.5. With fewer than two areas there is no scroll target.
        if (serverListArea == null || serverListArea.Length < 2)
            yield break;
        float zzz = (index - 1) * 1f / (serverListArea.Length - 1);
        float ooo = 0;
        // Starting from the top, the bar drops by 5 × deltaTime each frame. At 60 fps that is
        // about 0.083 per frame, so going from 1 to a target of 0.5 takes about 6 frames. The loop
        // does not run when the target is 1 or more.
        while (1-ooo>zzz)
        {
            yield return new WaitForEndOfFrame();
            ooo += Time.deltaTime*5;
            bar_.value = 1 - ooo;
        }
        // Snaps to the exact target, because the last frame's step usually overshoots it.
        bar_.value = zzz;
    }

    private void onInitializeItem(GameObject go, int dataIndex)
    {
        // Each area item gets its row, this board for its click, and the current AreaId for its
        // highlight.
        go.transform.GetComponent<ServerListAreaItem>().loadData(serverListArea[dataIndex], this, AreaId);
        // Any item flagged isPRIVORA sets privoraAreaId, so it is only known after that item has been
        // initialized by the warp list.
        if (serverListArea[dataIndex].isPRIVORA == 1)
            privoraAreaId = serverListArea[dataIndex].id;
    }

    /// <summary>
    /// Selects an area: highlights it and shows either the single PRIVORA entry or the main servers
    /// whose district equals the index.
    /// </summary>
    public void OnClick(int index)
    {
        AreaId = index;
        // Only area items present as children at this moment are re-highlighted.
        ServerListAreaItem[] items = areaListContext.GetComponentsInChildren<ServerListAreaItem>();
        for (int i = 0, imax = items.Length; i < imax; i++)
        {
            items[i].SetBgImg(index);
        }

        // The main-server panel and the PRIVORA slot are toggled as opposites, so exactly one is
        // visible.
        serverContextTrans_.parent.parent.gameObject.SetActive(index != privoraAreaId);
        privoraServer_.transform.parent.gameObject.SetActive(index == privoraAreaId);
        if (index == privoraAreaId)
        {
            if (privoraServerlist_ != null && privoraServerlist_.Length > 0)
            {
                // Only the last entry of the PRIVORA list is shown in the PRIVORA slot.
                PRIVORAServerList serverList = privoraServerlist_.LastOrDefault();
                if (serverList != null)
                {
                    privoraServer_.loadSinglePRIVORAData(serverList);
                    privoraServer_.boardParent_ = this.transform;
                }
            }
        }
        else
        {
            // If the main list never loaded, serverlist_ is null and nothing is shown.
            KOFServerList[] serverLists = serverlist_ == null ? null : Enumerable.ToArray(serverlist_.Where(a => a.district == index));
            // For example, index 2 keeps only servers whose district is 2; an empty result clears
            // the panel.
            StartCoroutine(this.reload(serverLists));
        }
    }

    /// <summary>
    /// Rebuilds the main server panel. A null list returns before clearing, which leaves the old
    /// items in place.
    /// </summary>
    protected IEnumerator reload(KOFServerList[] serverLists)
    {
        if (serverLists == null)
        {
            yield break;
        }

        UIExtend.CCRemoveAllChildren(this.serverContextTrans_);

        for (int i = 0, imax = serverLists.Length; i < imax; i++)
        {
            KOFServerList serverList = serverLists[i];
            LoginChooseServerBoardItem item = CMM.current.ui.show<LoginChooseServerBoardItem>("Prefabs/UI/DynamicReading/", serverContextTrans_);
            item.loadData(serverList);
            item.boardParent_ = this.transform;
        }
    }
    /// <summary>
    /// Same rebuild as reload, but under the PRIVORA context transform.
    /// </summary>
    protected IEnumerator PRIVORAReload(PRIVORAServerList[] serverLists) {
        if (serverLists == null)
        {
            yield break;
        }

        UIExtend.CCRemoveAllChildren(this.PRIVORAServerContextTrans_);

        for (int i = 0, imax = serverLists.Length; i < imax; i++)
        {
            PRIVORAServerList serverList = serverLists[i];
            LoginChooseServerBoardItem item = CMM.current.ui.show<LoginChooseServerBoardItem>("Prefabs/UI/DynamicReading/", PRIVORAServerContextTrans_);
            item.loadData(serverList);
            item.boardParent_ = this.transform;
        }
    }

    /// <summary>
    /// Clears the club panel and asks for the default account server. It then checks the gate
    /// connection once per frame and continues only when that connection reports ready.
    /// </summary>
    protected IEnumerator reloadAccount(KOFServerList[] serverLists)
    {
        UIExtend.CCRemoveAllChildren(this.accountContextTrans_);

        yield return new WaitForSeconds(0.1f);

        float time = 0f;
        CMM.current.chooseDefineAccountServer();
        while (!CMM.current.getConnectGateState())
        {
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // WeChat, Steam and QQGame share channelData; any other login type keeps an empty cuid.
        var channelId = CMM.current.GetChannelIdByLoginType(CMM.current.loginType);
        var cuid = "";
        switch (CMM.current.loginType)
        {
            case CMLoginType.WeChat:
            case CMLoginType.Steam:
            case CMLoginType.QQGame:
                cuid = CMM.current.channelData.cuid;
                break;
        }

        // Account, phone and visitor logins keep their cuid in their own channel data.
        if (CMM.current.loginType == CMLoginType.Account)
        {
            cuid = CMM.current.channelNewData.cuid;
        }
        else if (CMM.current.loginType == CMLoginType.Phone)
        {
            cuid = CMM.current.channelPhoneData.cuid;
        }
        else if (CMM.current.loginType == CMLoginType.Visitor)
        {
            cuid = CMM.current.channelVisterData.cuid;
        }

        CMAccountClubData accountClubData = new CMAccountClubData();
        accountClubData.cuid = cuid;
        accountClubData.channelId = channelId;
        accountClubData.tdid2 = CMM.current.getIOSFCUUID();
        // Waits for the club sync; if the server reports an error, the panel is left empty.
        yield return StartCoroutine(accountClubData.sync());
        if (!accountClubData.hasServerError)
        {
            if (accountClubData.accountClubs != null && accountClubData.accountClubs.Length > 0)
            {
                for (int i = 0, imax = accountClubData.accountClubs.Length; i < imax; i++)
                {
                    CMAccountClub itemData = accountClubData.accountClubs[i];

                    // A club is shown only if its areaId matches a main-list server id; the first
                    // such server is used.
                    KOFServerList serverList = serverLists.FirstOrDefault(a => a.id == itemData.areaId);
                    if (serverList != null)
                    {
                        LoginChooseServerBoardClub item = CMM.current.ui.show<LoginChooseServerBoardClub>("Prefabs/UI/DynamicReading/", accountContextTrans_);
                        item.loadData(serverList, itemData);
                        item.boardParent_ = this.transform;
                    }
                }
            }
        }
    }

    public void CloseClcik() {
        // DestroyImmediate removes the board in this frame rather than at the end of the frame.
        DestroyImmediate(gameObject);
    }

}
