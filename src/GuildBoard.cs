/*
 * Drives the guild detail panel. It fills the text fields from a Society record, shows the guild
 * notice, and switches the leave, dissolve, cancel-dissolve and edit buttons by
 * GM.current.playerClub's privilege id and the society's state. Handlers registered in Awake
 * either open other boards or run a server request through a wrapper's sync coroutine; on success
 * they call syncToMemory and then refresh or close the panel. declaration_ holds the latest notice
 * text and is what the editor board receives. The exitClick and dissolvedClick flags stop a second
 * confirm from starting a duplicate request while one is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GuildBoard : CCMaskBehaviour
{
	[SerializeField]
    protected Text guildName_;
	[SerializeField]
    protected Button ChangeNameButton_;
	[SerializeField]
    protected Image supportClubImage_;
	[SerializeField]
    protected Text MemberText_;
	[SerializeField]
    protected Text bossNameText_;
	[SerializeField]
    protected Text GuildRankText_;
	[SerializeField]
    protected Text ReputationPointsText_;
	[SerializeField]
    protected Text ChampionText_;
	[SerializeField]
    protected Text jifenText_;
	[SerializeField]
    protected Text MoneyText_;
	[SerializeField]
    protected BillboardShow billboardShow_;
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

	[SerializeField]
    protected GameObject Right_;
	[SerializeField]
    protected GameObject Left_;

    /// <summary>
    /// Last known notice text. Both refreshBillText and loadData overwrite it, so OnEditorClick
    /// hands the editor the current text rather than the first one loaded.
    /// </summary>
    private string declaration_;
    /// <summary>
    /// Set while OnExitClick_Ie waits on the server and cleared on both the error and success
    /// paths, so a failed request does not lock the button; dissolvedClick does the same for
    /// OndissolvedClick_Ie.
    /// </summary>
    private bool exitClick = false;
    private bool dissolvedClick = false;

    void Awake()
    {
        EditorButton_.onClick.AddListener(OnEditorClick);
        ExitButton_.onClick.AddListener(OnExitClick);
        dissolvedButton_.onClick.AddListener(OndissolvedClick);
        CanceldissolvedButton_.onClick.AddListener(OnCanceldissolvedClick);
        btnAddQQGroup_.onClick.AddListener(OnAddQQGroupClick);
        ChangeNameButton_.onClick.AddListener(ChangeNameClick);
        // Visibility is checked once here for privilege id 1 only, so a later privilege change
        // does not show or hide the rename button.
        this.ChangeNameButton_.gameObject.SetActive(GM.current.playerClub.societyPrivilegeId == 1);
    }

    public void refreshBillText(string billboardText)
    {
        declaration_ = billboardText;
        billboardShow_.Show(billboardText, 700);
    }

    public virtual void loadData(Society Info)
    {
        if (Info != null)
        {
            declaration_ = Info.declaration;
            guildName_.text = Info.name;
            // An id of 0 skips the lookup and leaves whatever sprite the image already had.
            if (Info.supportClubId != 0)
            {
                SocietyIcons icon = CCEntityFactory.create<SocietyIcons>(Info.supportClubId);
                supportClubImage_.sprite = CMM.current.ui.createSprite<SocietyIcons>(icon.societyResId);
            }
            // The leader is searched in GM.current.playerClub.society, not in Info. If no club has
            // the Leader privilege, the previous boss text stays.
            SocietyClub boss = GM.current.playerClub.society.clubs.FirstOrDefault(a => a.societyPrivilegeId == SocietyPrivilege.Leader);
            if (boss != null)
            {
                bossNameText_.text = "会长：" + boss.name;
            }
            MemberText_.text = string.Format("成员：{0}/{1}", Info.curPlayersCount, Info.maxPlayersCount);
            jifenText_.text = string.Format("公会积分：{0}", Info.leagueClubsPoints);
            ChampionText_.text = string.Format("冠军次数：{0}次", Info.champion);
            GuildRankText_.text = string.Format("公会排行：{0}", Info.societyRank);
            ReputationPointsText_.text = string.Format("参赛券：{0}", Info.reputationPoints);
            MoneyText_.text = string.Format("公会资金：{0}", Info.societyMoney);
            billboardShow_.Show(Info.declaration, 700);
        }
        // Runs even when Info is null, so button visibility is still updated from privilege and
        // society state.
        this.refreshState();
    }

    public void OnEditorClick()
    {
        // Only privilege ids 1 and 2 open the editor; any other id gets the warning sound and a
        // message instead.
        if (GM.current.playerClub.societyPrivilegeId == 1 || GM.current.playerClub.societyPrivilegeId == 2)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            var guildBoardInfo = CMM.current.ui.show<GuildbillboadinfoBoard>();
            guildBoardInfo.boardParent_ = this.transform;
            guildBoardInfo.LoadData(declaration_);
        }
        else
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize("没有权限"),1.5f);
        }
    }

    void OnWatchClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        var noticeBoard = CMM.current.ui.show<GuildNoticeBoard>();

        GuildInfoBoard guildInfoBoard = this.transform.CCFindInParents<GuildInfoBoard>();

        noticeBoard.transform.parent = guildInfoBoard.transform;

        var newReplaceStr = ReplaceSpace(this.declaration_);

        noticeBoard.Load(newReplaceStr);
    }

    public static string ReplaceSpace(string sourceStr)
    {
      return sourceStr;
    }


    private void OnExitClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // Id 1 is refused here, and refreshState also hides the exit button for that id.
        if ((GM.current.playerClub.societyPrivilegeId == 1))
        {
            CMM.current.ui.showSingletonMessage("会长不能退出公会！", 1.5f);

        }
        else
        {
            string confirmMess_ = "是否退出公会？";
            // The messages are chosen in order, so the rented-player text replaces the 24-hour
            // one. With a level above freeExitLevel and any card whose id exceeds rentIdAdds, the
            // rented-player text is shown.
            if ((GM.current.playerClub.level > GM.current.playerClub.freeExitLevel))
            {
                confirmMess_ = "确定要退出公会吗？\n退出公会24小时后才可重新加入公会！";
            }

            var isSearch = GM.current.playerClub.cards.FirstOrDefault(a => a.id > GM.current.playerClub.rentIdAdds);
            if (isSearch != null)
            {
                confirmMess_ = "退出公会您租借的球员将无法继续使用，\n是否退出公会？";
            }
            var board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(confirmMess_), "");
            // The request starts only on confirm. The board is passed in so the coroutine can
            // close it on either outcome.
            board.OnConfirm = ()=> { StartCoroutine(OnExitClick_Ie(board)); };
        }
    }
    private IEnumerator OnExitClick_Ie(ControllableConfirmBoard board)
    {
        if (exitClick)
            yield break;
        exitClick = true;
        var pro = new QuitSocietyWrapper();
        yield return StartCoroutine(pro.sync());
        // On error the flag is cleared and only the confirm board closes, leaving the guild panel
        // open and syncToMemory not called.
        if (pro.hasServerError)
        {
            exitClick = false;
            board.gameObject.transform.CCClose(true);
            yield break;
        }
        pro.syncToMemory();
        yield return new WaitForEndOfFrame();
        exitClick = false;
        board.gameObject.transform.CCClose(true);
        // The parent GuildInfoBoard is closed and GuildBaseInfoBoard is opened only after
        // syncToMemory has run.
        this.transform.CCFindInParents<GuildInfoBoard>().transform.CCClose(true);
        CMM.current.ui.show<GuildBaseInfoBoard>();//刷新公会大厅界面
    }

    private void OndissolvedClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");


        // A state of 1 blocks a second dissolve, and refreshState uses the same value to show the
        // cancel button.
        if (GM.current.playerClub.society.state == 1)
        {
            CMM.current.ui.showSingletonMessage("已经解散中", 1.5f);
        }
        else
        {
            string confirmMess_ = "确定要解散公会吗？\n解散公会后24小时内可取消解散决定！";
            var board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(confirmMess_), "");
            board.OnConfirm = () => { StartCoroutine(OndissolvedClick_Ie(board)); };

        }
    }
    private IEnumerator OndissolvedClick_Ie(ControllableConfirmBoard board)
    {
        if (dissolvedClick)
            yield break;
        dissolvedClick = true;
        var pro = new DissolveSocietyWrapper();
        yield return StartCoroutine(pro.sync());
        if (pro.hasServerError)
        {
            dissolvedClick = false;
            board.gameObject.transform.CCClose(true);
            yield break;
        }
        // Unlike leaving, a successful dissolve keeps this panel open, and refreshState
        // re-evaluates the buttons from the synced state.
        pro.syncToMemory();
        this.refreshState();
        yield return new WaitForEndOfFrame();
        dissolvedClick = false;
        board.gameObject.transform.CCClose(true);
    }

    private void OnAddQQGroupClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // Ids of 3 and above get a message when the group value is null or empty. Lower ids always
        // reach the group board, even with an empty value.
        if (GM.current.playerClub.societyPrivilegeId >= 3 && string.IsNullOrEmpty(GM.current.playerClub.society.qqGroup))
        {
            CMM.current.ui.showSingletonMessage(l.localize("公会还没有添加QQ群！"), 1.5f);
        }
        else
        {
            CMM.current.ui.show<GuildAddQQGroupBoard>();
        }
    }

    void ChangeNameClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // Only ids below 2 pass, and the board is shown under this panel's parent.
        if (GM.current.playerClub.societyPrivilegeId < 2)
        {
            CMM.current.ui.show<GuildChangeName>(transform.parent);
        }
    }

    private void OnCanceldissolvedClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(OnCanceldissolvedClick_Ie());
    }
    private IEnumerator OnCanceldissolvedClick_Ie()
    {
        // There is no guard flag, so each click starts its own request. On error the coroutine
        // ends silently; on success the buttons are refreshed.
        var pro = new CanelDissolveSocietyWrapper();
        yield return StartCoroutine(pro.sync());
        if (pro.hasServerError)   yield break;
        pro.syncToMemory();
        this.refreshState();
        yield return new WaitForEndOfFrame();
    }

    public void refreshState()
    {
        // The privilege block sets a base layout, and the state block after it overrides part of
        // it. Example: a leader with state 0 sees only dissolve; any player with state 1 sees
        // cancel, and dissolve is hidden.
        if (GM.current.playerClub.societyPrivilegeId == 1)
        {
            this.dissolvedButton_.gameObject.SetActive(true);
            this.CanceldissolvedButton_.gameObject.SetActive(false);
            this.ExitButton_.gameObject.SetActive(false);
        }
        else
        {
            this.dissolvedButton_.gameObject.SetActive(false);
            this.CanceldissolvedButton_.gameObject.SetActive(false);
            this.ExitButton_.gameObject.SetActive(true);
        }

        if (GM.current.playerClub.society.state == 1)
        {
            this.CanceldissolvedButton_.gameObject.SetActive(true);
            this.dissolvedButton_.gameObject.SetActive(false);
        }
        else
        {
            this.CanceldissolvedButton_.gameObject.SetActive(false);
        }

        // Shown for ids below 3, while OnEditorClick itself accepts only 1 and 2.
        this.EditorButton_.gameObject.SetActive(GM.current.playerClub.societyPrivilegeId < 3);

    }
}
