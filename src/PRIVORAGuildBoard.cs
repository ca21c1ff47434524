/*
 * Shows a club's main info panel: loadData fills the name, emblem, leader, level, member count,
 * champion count, rank, experience and notice from a PRIVORASociety, then refreshState picks which
 * action buttons appear from the player's privilege id and the society state. Button handlers play
 * a sound, check privilege, and then either show a message or open another board. Exit and
 * dissolve go through a confirm board whose OnConfirm starts a coroutine that syncs a server
 * wrapper, copies the result to memory and refreshes or closes panels. The exitClick and
 * dissolvedClick flags make a repeated confirm do nothing while its request is still pending.
 */
using System.Collections;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text guildName_;

    [SerializeField]
    protected Button ChangeNameButton_; //修改公会名字按钮

    [SerializeField]
    protected Image supportClubImage_;

    [SerializeField]
    protected Text  leveText_;

    [SerializeField]
    protected Text  MemberText_;

    [SerializeField]
    protected Text bossNameText_;

    [SerializeField]
    protected Text expText_;

    [SerializeField]
    protected Text GuildRankText_;

    [SerializeField]
    protected Text ChampionText_;

    [SerializeField]
    protected PRIVORABillboardShow billboardShow_;

    [SerializeField]
    protected Button EditorButton_;

    [SerializeField]
    protected Button ExitButton_;

    [SerializeField]
    protected Button dissolvedButton_;

    [SerializeField]
    protected Button CanceldissolvedButton_;

    [SerializeField]
    protected Button btnAddQQGroup_;

    //首页元素
    [SerializeField]
    protected GameObject shouYe_;

    [SerializeField]
    RectTransform contentTrans_;

    /// <summary>
    /// Holds the last notice passed to refreshBillText; OnEditorClick hands it to the edit board so
    /// editing starts from the text currently shown.
    /// </summary>
    private string declaration_;

    private void Awake()
    {
        EditorButton_.onClick.AddListener(OnEditorClick);
        ExitButton_.onClick.AddListener(OnExitClick);
        dissolvedButton_.onClick.AddListener(OndissolvedClick);
        CanceldissolvedButton_.onClick.AddListener(OnCanceldissolvedClick);
        btnAddQQGroup_.onClick.AddListener(OnAddQQGroupClick);
        ChangeNameButton_.onClick.AddListener(ChangeNameClick);
    }


    //公会布告
    public void refreshBillText(string billboardText)
    {
        declaration_ = billboardText;
        billboardShow_.Show(billboardText, 820);
    }

    /// <summary>
    /// isShouye toggles the home-page elements and, together with privilege id 1, the rename
    /// button. If Info is null, only those toggles and refreshState run, and every text field keeps
    /// its previous value.
    /// </summary>
    public virtual void loadData(PRIVORASociety Info,bool isShouye = true)
    {
        //首页元素
        shouYe_.SetActive(isShouye);

        //修改名称按钮是否可操作状态
        ChangeNameButton_.gameObject.SetActive(isShouye && DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId == 1);

        if (Info!=null)
        {
            guildName_.text = Info.name;
            
            //公会标志
            if (Info.supportClubId != 0)
            {
                // The emblem is looked up only for a nonzero supportClubId; with 0 the image keeps
                // whatever sprite it already had.
                var club = PRIVORAEntityFactory.create<PRIVORASocietyIcons>(Info.supportClubId);
                supportClubImage_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(club.societyResId);
            }
   
            //会长名字显示
            var Leader = DFCGM.current.PRIVORAPlayerClub.society.clubs.FirstOrDefault(a=>a.societyPrivilegeId == PRIVORASocietyPrivilege.Leader);
            // The leader is searched in the player's own club list in DFCGM, not in Info; with no
            // match the boss name text keeps its previous value.
            if (Leader!=null)
            {
                bossNameText_.text = DFCI.DFClocalize("会长：")+Leader.name;
            }

            //级别显示
            leveText_.text = Info.level.ToString();

            //人数显示
            MemberText_.text = string.Format(DFCI.DFClocalize("成员：{0}/{1}"), Info.curPlayersCount, Info.maxPlayersCount);
            
            //冠军相关信息显示
            ChampionText_.text = string.Format(DFCI.DFClocalize("冠军次数：{0}次"), Info.champion);
            GuildRankText_.text = string.Format(DFCI.DFClocalize("公会排行：{0}"), Info.societyRank);
            //经验显示
            var expInfo = PRIVORAEntityFactory.createBySource<PRIVORASocietyLevel>().FirstOrDefault(a => a.id == Info.level);
            // expInfo is not null-checked; a level missing from the PRIVORASocietyLevel table throws
            // here. Example: level 3, exp 120, levelUpExp 500 gives "Lv.3（120/500）".
            expText_.text = string.Format("Lv.{0}（{1}/{2}）", Info.level, Info.exp, expInfo.levelUpExp);

            //公告显示
            refreshBillText(Info.declaration);


        }

        // Runs whether or not Info was null, so the action buttons are set from the current
        // privilege id and society state either way.
        refreshState();



    }



    //修改公会布告
    public void OnEditorClick()
    {
        // Privilege ids 1 and 2 may edit; any other id gets a warning sound and a 1.5-second
        // message instead.
        if (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId == 1 || DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId == 2)//会长有权限编辑
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            var board = CMM.current.ui.show<PRIVORAGuildbillboadinfoBoard>("Prefabs/UI/Guild/");
            board.boardParent_ = transform;
            board.LoadData(declaration_);
        }
        else
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize ("没有权限"), 1.5f);
        }


    }

    //退出公会
    private void OnExitClick()
    {

        CMM.current.playSoundEffect("Audio/hitButton");
        // Privilege id 1 cannot leave. refreshState also hides the exit button for that id, so
        // this check is a second guard.
        if (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId == 1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("会长不能退出公会！"), 1.5f);
            return;
        }
        var contentmsg = DFCI.DFClocalize("是否退出公会？");
        // Above freeExitLevel the prompt adds the 24-hour rejoin wait; for example, level 5 with
        // freeExitLevel 3 shows the longer text, while level 3 does not.
        if (DFCGM.current.PRIVORAPlayerClub.level > DFCGM.current.PRIVORAPlayerClub.freeExitLevel)//等级超过免费退出等级时提示冷却
        {
            contentmsg = DFCI.DFClocalize("确定要退出公会吗？\n退出公会24小时后才可重新加入公会！");
        }
        var board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", 
        DFCI.DFClocalize(contentmsg), "");
        board.OnConfirm = () =>
        {

            StartCoroutine(IEOnExitClick(board));
        };
    }
    bool exitClick = false;
    IEnumerator IEOnExitClick(PRIVORAControllableConfirmBoard board)
    {
        // Returns at once while an earlier exit request is still running; the flag is cleared on
        // both the error path and the success path so a later attempt can proceed.
        if (exitClick) { yield break; }
        exitClick = true;
        var wrapper = new PRIVORAQuitSocietyWrapper();
        yield return StartCoroutine(wrapper.sync());

        // On a server error only the confirm board closes; nothing is written to memory and this
        // panel stays open.
        if (wrapper.hasServerError)
        {
            exitClick = false;
            board.gameObject.transform.PRIVORAClose(true);
            yield break;
        }
        wrapper.syncToMemory();
        // Waits for the end of the frame after copying the result, then closes the confirm board
        // and the enclosing info board and shows the guild base info board in their place.
        yield return new WaitForEndOfFrame();

        exitClick = false;
        board.gameObject.transform.PRIVORAClose(true);
        PRIVORAGuildInfoBoard guildInfoBoard = transform.PRIVORAFindInParents<PRIVORAGuildInfoBoard>();
        // Assumes this panel sits under a PRIVORAGuildInfoBoard; otherwise guildInfoBoard is null and
        // this throws.
        guildInfoBoard.transform.PRIVORAClose(true);
        CMM.current.ui.show<PRIVORAGuildBaseInfoBoard>("Prefabs/UI/Guild/");
    }


    //解散公会\取消解散公会
    bool dissolvedClick = false;
    private void OndissolvedClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // A society state of 1 is the same state in which refreshState shows the cancel button, so
        // no confirm board is opened.
        if (DFCGM.current.PRIVORAPlayerClub.society.state == 1)//解散中
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经解散中"), 1.5f);
            return;
        }
        var contentmsg = DFCI.DFClocalize("确定要解散公会吗？\n今晚零点之前可取消解散决定！");
        var board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/",
        DFCI.DFClocalize(contentmsg), "");
        board.OnConfirm = () =>
        {

            StartCoroutine(IEOndissolvedClick(board));
        };
    }

    IEnumerator IEOndissolvedClick(PRIVORAControllableConfirmBoard board)
    {
        if (dissolvedClick) { yield break; }
        dissolvedClick = true;
        var wrapper = new PRIVORADissolveSocietyWrapper();
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            dissolvedClick = false;
            board.gameObject.transform.PRIVORAClose(true);
            yield break;
        }
        wrapper.syncToMemory();
        // refreshState runs after syncToMemory so the dissolve and cancel buttons follow the state
        // just written.
        refreshState();
        yield return new WaitForEndOfFrame();

        dissolvedClick = false;
        board.gameObject.transform.PRIVORAClose(true);
    }

    /// <summary>
    /// Unlike exit and dissolve, cancelling has no confirm board and no in-flight flag, so each
    /// click starts its own request.
    /// </summary>
    IEnumerator IEOnCanceldissolvedClick( )
    {
        var wrapper = new PRIVORACancelDissolveSocietyWrapper();
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        refreshState();
        yield return new WaitForEndOfFrame();
    }

    //加QQ群按钮逻辑
    void OnAddQQGroupClick()
    {
        // Only privilege ids 3 and above are stopped, and only when the society's qqGroup is
        // empty; ids below 3 always reach the QQ group board.
        CMM.current.playSoundEffect("Audio/hitButton");
        //普通成员：公会还没填写QQ群时提示
        if (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId >= 3 && string.IsNullOrEmpty(DFCGM.current.PRIVORAPlayerClub.society.qqGroup))
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会还没有添加QQ群！"), 1.5f);
            return;
        }
        //其余情况弹出QQ群板子
        CMM.current.ui.show<PRIVORAGuildAddQQGroupBoard>("Prefabs/UI/Guild/");

    }
    //修改名称按钮点击
    void ChangeNameClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        //会长可操作
        if (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 2)
        {
            // Only privilege ids below 2 open the rename board, placed under this panel's parent;
            // any other id hears the click sound and nothing more.
            CMM.current.ui.show<PRIVORAGuildChangeName>("Prefabs/UI/Guild/", transform.parent);
        }
    }

    //取消解散按钮点击
    private void OnCanceldissolvedClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEOnCanceldissolvedClick());
    }

    public void refreshState()
    {
        // Id 1 never sees exit and gets dissolve for state 0 or cancel for state 1; with any other
        // state, neither of those two shows. Ids 1 and 2 see the edit button.
        ExitButton_.gameObject.SetActive(!(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId == 1));
        dissolvedButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId == 1 && DFCGM.current.PRIVORAPlayerClub.society.state == 0);//会长并且未解散
        CanceldissolvedButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId == 1 && DFCGM.current.PRIVORAPlayerClub.society.state == 1);//会长并且暂时解散
        EditorButton_.gameObject.SetActive((DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3));//会长、副会长
    }

}
