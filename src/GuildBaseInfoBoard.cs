/*
 * Lets the player browse guilds. On Start it asks the server for recommended guilds, stores them
 * in the club and lists page 0. The up and down buttons page through that stored list 20 at a
 * time. Search replaces the list with server results for the typed name, and create opens
 * GuildCreateBoard once the club level reaches 15. Every list change goes through the reload
 * coroutine, which clears the container and adds one GuildInfoItem per guild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class GuildBaseInfoBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Button RankListButton_ = null;

    [SerializeField]
    protected Button SearchButton_ = null;

    [SerializeField]
    protected Button CreateButton_ = null;

    [SerializeField]
    protected Button ChangeButton_ = null;

    [SerializeField]
    protected Button UpButton_ = null;

    [SerializeField]
    protected Button DownButton_ = null;

    [SerializeField]
    protected Button CreateButton_sele = null;

    [SerializeField]
    protected InputField searchText_ = null;

    [SerializeField]
    protected RectTransform contentTrans_ = null;

    /// <summary>
    /// Zero-based page into the club's stored guild list; showing search results does not change
    /// it.
    /// </summary>
    public int page = 0;

    void Awake()
    {
        // Below level 15 the alternate create button is shown instead; both buttons call
        // OnCreateClick, which checks the level again.
        if (GM.current.playerClub.level < 15)
        {
            CreateButton_sele.gameObject.SetActive(true);
            CreateButton_.gameObject.SetActive(false);
        }
        else
        {
            CreateButton_sele.gameObject.SetActive(false);
            CreateButton_.gameObject.SetActive(true);
        }

        RankListButton_.onClick.AddListener(OnRankListClick);
        SearchButton_.onClick.AddListener(OnSearchClick);
        CreateButton_.onClick.AddListener(OnCreateClick);
        CreateButton_sele.onClick.AddListener(OnCreateClick);
        UpButton_.onClick.AddListener(OnUpClick);
        DownButton_.onClick.AddListener(OnDownClick);
    }

    private IEnumerator SendMsg()
    {
        var wrapper = new RecommendSociety();
        yield return StartCoroutine(wrapper.sync());

        // On a server error the current list stays as it was.
        if (wrapper.hasServerError)
        {
            yield break;
        }

        // Results are copied into the club first because the page is then read back from there.
        wrapper.syncToMemory();
        StartCoroutine(reload(GM.current.playerClub.societysOfPage(page)));
        yield return new WaitForEndOfFrame();
        yield break;
    }

    private IEnumerator SendSearchMsg()
    {
        var wrapper = new SearchSocietyByIdWrapper();
        // The name is sent as typed, without trimming; OnSearchClick rejects only blank or
        // whitespace-only input.
        wrapper.societyName = searchText_.text;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();
        StartCoroutine(reload(wrapper.returnSocietys));
        yield return new WaitForEndOfFrame();
        yield break;
    }

    void Start()
    {
        page = 0;
        StartCoroutine(SendMsg());
    }

    private void OnUpClick()
    {
        if (page > 0)
        {
            page = page - 1;
            StartCoroutine(reload(GM.current.playerClub.societysOfPage(page)));
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("已到首页！"), 1.5f);
        }
    }

    private void OnDownClick()
    {
        // With 45 guilds, going down from page 1 checks 40 <= 45 and moves to page 2; from page 2,
        // 60 > 45, so only the message is shown.
        if ((page + 1) * 20 <= GM.current.playerClub.societys.Length)
        {
            page = page + 1;
            StartCoroutine(reload(GM.current.playerClub.societysOfPage(page)));
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有更多公会！"), 1.5f);
        }
    }

    private void OnRankListClick()
    {
    }

    private void OnSearchClick()
    {
        // Whitespace-only input plays a warning sound and shows a message instead of sending a
        // query.
        if (searchText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage(l.localize("输入的内容为空！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else
        {
            StartCoroutine(SendSearchMsg());
        }
    }

    private void OnCreateClick()
    {
        // Below level 15 only a message appears; otherwise the create board opens under this board
        // with parent_ set to it.
        if (GM.current.playerClub.level < 15)
        {
            CMM.current.ui.showSingletonMessage(l.localize("等级不足15，无法创建公会！"), 1.5f);
        }
        else
        {
            CMM.current.ui.showScale<GuildCreateBoard>(transform).parent_ = transform;
        }
    }

    /// <summary>
    /// A null array leaves the current list in place, while an empty array clears it.
    /// </summary>
    protected IEnumerator reload(Society[] societys)
    {
        if (societys == null)
        {
            yield break;
        }

        UIExtend.CCRemoveAllChildren(contentTrans_);

        for (int i = 0, icnt = societys.Length; i < icnt; i++)
        {
            var society = societys[i];
            var guildItem = CMM.current.ui.show<GuildInfoItem>(contentTrans_);
            guildItem.boardParent_ = transform;
            guildItem.loadData(society);
        }
    }
}
