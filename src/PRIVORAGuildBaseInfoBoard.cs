/*
 * Shows a paged list of guilds and lets the player search for a guild or open the guild creation
 * board. Awake wires the four buttons and loads constant table data, which decides whether the
 * create button looks enabled. Start asks the server for recommended societies, which are stored
 * on the player club, then builds the first page. Up and Down change `page` and rebuild the list
 * from that stored data. Search sends the typed name to the server and shows the societies it
 * returns. `reload` is the single place that clears the content area and creates the item views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PRIVORAGuildBaseInfoBoard: PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Button SearchButton_;
    [SerializeField]
    protected Button CreateButton_;
    [SerializeField]
    protected Button UpButton_;
    [SerializeField]
    protected Button DownButton_;
    [SerializeField]
    protected InputField searchText_;
    [SerializeField]
    protected RectTransform contentTrans_;
    /// <summary>
    /// Zero-based page index into the player club's stored societies; Start resets it to 0, and the
    /// Up and Down handlers keep it within the available pages.
    /// </summary>
    public int page = 0;
    /// <summary>
    /// Table row fetched in Awake; it stays null when the lookup fails, and OnCreateClick then
    /// refuses to open the create board.
    /// </summary>
    PRIVORAConstData constData;
    void Awake()
    {
        SearchButton_.onClick.AddListener(this.OnSearchClick);
        CreateButton_.onClick.AddListener(this.OnCreateClick);
        UpButton_.onClick.AddListener(this.OnUpClick);
        DownButton_.onClick.AddListener(this.OnDownClick);
        constData = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
        // On a failed lookup Awake stops here, so the create button keeps its default color.
        if (constData == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("表数据为空"), 1.5f);
            return;
        }
        // White when the player's level reaches the creation level, gray otherwise; this only
        // changes the look, and OnCreateClick repeats the check.
        CreateButton_.image.color = DFCGM.current.PRIVORAPlayerClub.level >= constData.societyCreateLv ? Color.white : Color.gray;
    }
    void Start()
    {
        page = 0;
        StartCoroutine(SendMsg());
    }
    IEnumerator SendMsg()
    {
        PRIVORARecommendSociety rs = new PRIVORARecommendSociety();
        yield return StartCoroutine(rs.sync());
        // On a server error nothing is loaded, and the list stays empty.
        if (rs.hasServerError)
        {
            yield break;
        }
        rs.syncToMemory();
        // Reads page `page` only after syncToMemory has stored the recommended societies.
        StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.societysOfPage(page)));
        yield return new WaitForEndOfFrame();
    }
    void OnUpClick()
    {
        if (page > 0)
        {
            page--;
            StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.societysOfPage(page)));
            return;
        }
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已到首页！"), 1.5f);
    }
    void OnDownClick()
    {
        // Pages hold 20 entries: with 45 societies, page 1 gives (1+1)*20 = 40 < 45 and moves to
        // page 2, while on page 2, 60 < 45 fails and the message shows.
        if ((page + 1) * 20 < DFCGM.current.PRIVORAPlayerClub.societys.Length)
        {
            page++;
            StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.societysOfPage(page)));
            return;
        }
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有更多公会！"), 1.5f);
    }
    protected IEnumerator reload(PRIVORASociety[] societys)
    {
        if (societys == null)
        {
            yield break;
        }
        // Clears the previous items so that pages never pile up; a null array returns before this,
        // leaving the current list on screen.
        contentTrans_.PRIVORARemoveAllChildren();
        for (int i = 0, iMax = societys.Length; i < iMax; i++)
        {
            PRIVORASociety society = societys[i];
            var currItem = CMM.current.ui.show<PRIVORAGuildInfoItem>("Prefabs/UI/Guild/", contentTrans_);
            // Each item receives this board's transform as its parent reference.
            currItem.boardParent_ = transform;
            currItem.loadData(society);
        }
    }
    void OnSearchClick()
    {
        // Input made only of whitespace counts as empty and only gives the warning sound and
        // message.
        if (searchText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入的内容为空！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        StartCoroutine(SendSearchMsg());
    }
    IEnumerator SendSearchMsg()
    {
        var cmd = new PRIVORASearchSocietyByIdWrapper();
        cmd.societyName = searchText_.text;
        yield return StartCoroutine(cmd.sync());
        if (cmd.hasServerError)
        {
            yield break;
        }
        cmd.syncToMemory();
        // Search results replace the shown list, but `page` is unchanged, so Up or Down afterwards
        // go back to the stored society pages.
        StartCoroutine(reload(cmd.returnSocietys));
        yield return new WaitForEndOfFrame();
    }
    void OnCreateClick()
    {
        if (constData == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("表数据为空"), 1.5f);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.level < constData.societyCreateLv)
        {
            CMM.current.ui.showSingletonMessage(l.localize(String.Format("等级不足{0}，无法创建公会！", constData.societyCreateLv)), 1.5f);
            return;
        }
        // Opens the create board under this board and hands it this transform.
        CMM.current.ui.show<PRIVORAGuildCreateBoard>("Prefabs/UI/Guild/", transform).parent_ = transform;
    }
}
