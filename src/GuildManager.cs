/*
 * Runs the guild management panel, showing the member roster and whichever leave, dissolve,
 * cancel-dissolve and approval buttons the player's privilege and the guild state allow. Each
 * action runs a coroutine that sends one server request and stops on server error. Otherwise it
 * writes the result to memory through syncToMemory and then redraws the affected UI. Button
 * visibility comes from refreshState, which runs in Awake and again after a dissolve or cancel
 * succeeds. The roster is rebuilt by reload from GM.current.playerClub.society.clubs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//公会管理器
public class GuildManager : MonoBehaviour 
{
    [SerializeField]
    protected Image redImage_;

	[SerializeField]
	protected RectTransform contentTrans_;

    public GuildMemberItem curItem;

    [SerializeField]
	protected Button CheckButton_;

	[SerializeField]
	protected Button ExitButton_;
    [SerializeField]
    protected Button dissolvedButton_;
    [SerializeField]
    protected Button CanceldissolvedButton_;

    void Awake () 
	{
        // Button visibility is set before the listeners are attached, from whatever privilege and
        // society state is already in memory.
        refreshState();
		CheckButton_.onClick.AddListener(()=>OnCheckClick());
		ExitButton_.onClick.AddListener(()=>OnExitClick());
        dissolvedButton_.onClick.AddListener(()=>OndissolvedClick());
        CanceldissolvedButton_.onClick.AddListener(()=>OnCanceldissolvedClick());
	}

    void Start()
    {
        // The red dot mirrors the global notification flag, which OnCheckClick clears.
        redImage_.enabled = CCGlobalVariable.notifySociety;
        refresh();
    }

    /// <summary>
    /// The roster is rebuilt once the GetClubSociety fetch finishes, from the clubs it stored in
    /// memory.
    /// </summary>
    public void refresh()
    {
        StartCoroutine(refreshNew());
        // The info board's selection is cleared right away, before the fetch completes.
        transform.CCFindInParents<GuildInfoBoard>().selGuilMember = null;
    }


    private IEnumerator refreshNew()
    {
        GetClubSociety wrapper = new GetClubSociety();
        yield return StartCoroutine(wrapper.sync());

        // On server error the roster is still rebuilt, from the clubs already held in memory.
        if (wrapper.hasServerError)
        {
            yield return StartCoroutine(reload(GM.current.playerClub.society.clubs));
            yield break;
        }

        wrapper.syncToMemory();
        yield return StartCoroutine(reload(GM.current.playerClub.society.clubs));
    }

    public void refreshState()
    {
        if (GM.current.playerClub.societyPrivilegeId == (int)SocietyPrivilege.Leader)
        {
            dissolvedButton_.gameObject.SetActive(true);
            CanceldissolvedButton_.gameObject.SetActive(false);
            ExitButton_.gameObject.SetActive(false);
        }
        else
        {
            dissolvedButton_.gameObject.SetActive(false);
            CanceldissolvedButton_.gameObject.SetActive(false);
            ExitButton_.gameObject.SetActive(true);
        }
        // This check runs after the privilege check so that it overrides it. A leader of a guild
        // being dissolved sees cancel instead of dissolve, and any other member in that state sees
        // both cancel and exit.
        if (GM.current.playerClub.society.state == (int)SocietyState.dissolution)
        {
            CanceldissolvedButton_.gameObject.SetActive(true);
            dissolvedButton_.gameObject.SetActive(false);
        }
        else
            CanceldissolvedButton_.gameObject.SetActive(false);

        // Shown for privileges whose numeric id is below ElderMember's. OnCheckClick still refuses
        // anyone but the leader and vice leader.
        if (GM.current.playerClub.societyPrivilegeId < (int)SocietyPrivilege.ElderMember)
            CheckButton_.gameObject.SetActive(true);
        else
            CheckButton_.gameObject.SetActive(false);

    }

	/// <summary>
	/// 审批按钮
	/// </summary>
	private void OnCheckClick()
	{
        // The flag is cleared before the permission check, so even a refused click hides the red
        // dot.
        CCGlobalVariable.notifySociety = false;
        if (redImage_.enabled)
        {
            redImage_.enabled = false;
        }
        if(GM.current.playerClub.societyPrivilegeId == (int)SocietyPrivilege.Leader || GM.current.playerClub.societyPrivilegeId == (int)SocietyPrivilege.ViceLeader)
        {
            var infoBoard = transform.CCFindInParents<GuildInfoBoard>();
            CMM.current.ui.show<GuildCheckMangerBoard>(infoBoard.transform);
        }
        else
        {
            CMM.current.ui.showSingletonMessage("权限不足",1.5f);
        }
	}

    private void OnExitClick()
    {
        if (GM.current.playerClub.societyPrivilegeId == (int)SocietyPrivilege.Leader)
        {
            CMM.current.ui.showSingletonMessage("会长不能退出公会",1.5f);
            return;
        }

        // The confirm board only stores the callback, and the quit request is sent only when the
        // player confirms.
        ConfirmBoard confirmBoard = (ConfirmBoard)CMM.current.ui.show<ConfirmBoard>(
            "Prefabs/UI/DynamicReading/", 
            string.Format(
                l.localize("是否退出公会"),
                50
                ), 
            ""
        );
        confirmBoard.OnConfirm = () =>
        {
            StartCoroutine(OnExitClick_Ie());
        };
    }

    private IEnumerator OnExitClick_Ie()
    {
        QuitSocietyWrapper wrapper = new QuitSocietyWrapper();
        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();
        yield return new WaitForEndOfFrame();
        
        // After leaving, the whole enclosing info board closes and the base info board opens in
        // its place.
        var infoBoard = transform.CCFindInParents<GuildInfoBoard>();
        UIExtend.CCClose(infoBoard.transform, true);
        CMM.current.ui.show<GuildBaseInfoBoard>();
    }

    private void OndissolvedClick()
    {
        // A guild that is already dissolving gets a message instead of a second request.
        if (GM.current.playerClub.society.state == (int)SocietyState.dissolution)
        {
            CMM.current.ui.showSingletonMessage("已经解散中",1.5f);
            return;
        }

        ConfirmBoard confirmBoard = (ConfirmBoard)CMM.current.ui.show<ConfirmBoard>(
            "Prefabs/UI/DynamicReading/", 
            string.Format(
                l.localize("是否解散公会，确定解散，有24小时取消决定（警告：解散公会会清除公会的相关数据）"),
                50
            ), 
            ""
        );
        confirmBoard.OnConfirm = () =>
        {
            StartCoroutine(OndissolvedClick_Ie());
        };
    }

    private IEnumerator OndissolvedClick_Ie()
    {
        DissolveSocietyWrapper wrapper = new DissolveSocietyWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();
        // Re-running refreshState swaps the dissolve button for cancel once memory holds the new
        // state.
        refreshState();

        yield return new WaitForEndOfFrame();
    }
    private void OnCanceldissolvedClick()
    {
        // Cancelling dissolution sends its request directly, without a confirm board.
        StartCoroutine(OnCanceldissolvedClick_Ie());
    }

    private IEnumerator OnCanceldissolvedClick_Ie()
    {
        CanelDissolveSocietyWrapper wrapper = new CanelDissolveSocietyWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();
        refreshState();

        yield return new WaitForEndOfFrame();
    }

    protected IEnumerator reload(SocietyClub[] societyClub)
    {
        // A null array leaves the existing roster rows in place.
        if (societyClub == null)
        {
            yield break;
        }
        UIExtend.CCRemoveAllChildren(contentTrans_);

        for (int i = 0, len = societyClub.Length; i < len; i++)
        {
            SocietyClub sData = societyClub[i];
            // The player's own club also fills curItem, and it still gets its own row in the list.
            if(sData.id == GM.current.playerClub.id)
            {
                curItem.loadData(sData,0);
            }

            CMM.current.ui.show<GuildMemberItem>(contentTrans_).loadData(sData,0);
        }
    }
}
