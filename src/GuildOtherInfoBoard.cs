/*
 * Shows another guild's profile: header stats, the leader, its declaration and a sorted member
 * list, with buttons to apply, join or open its honour room. LoadData starts the flow: it fetches
 * the guild with GetOtherClubSociety, stores the Society and its id, fills the header through
 * loadTopData, then rebuilds the member list one item per frame. The apply, join and honour-room
 * handlers all send the stored societyId_. flagOfClick decides whether the apply button sends a
 * request or only shows a warning.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UniLinq;


public class GuildOtherInfoBoard : CCMaskBehaviour {

    [SerializeField] protected Text guildName_;
    [SerializeField] protected Image supportClubImage_;
    [SerializeField] protected Text MemberText_;
	[SerializeField] protected Text bossNameText_;
	[SerializeField] protected Text GuildRankText_;
	[SerializeField] protected Text ReputationPointsText_;
	[SerializeField] protected Text ChampionText_;
    [SerializeField] protected Text jifenText_;
    [SerializeField] protected Text MoneyText_;
	[SerializeField] protected BillboardShow billboardShow_;
	[SerializeField] protected Button BtnApply_;
    [SerializeField] protected Button BtnJoin_;
	[SerializeField] protected Button HonorRoomBtn_;
	[SerializeField] protected Button CloseButton_;
	[SerializeField] protected RectTransform contentTrans_;

	Society society_;
    int societyId_;

    /// <summary>
    /// Stays true until the player is found to have applied to this guild, either in
    /// applySocietyInfos or after a successful apply. Nothing here sets it back to true.
    /// </summary>
    bool flagOfClick = true;

    void Awake()
    {
        CloseButton_.onClick.AddListener(OnCloseClick);
		BtnApply_.onClick.AddListener(OnApplyClick);
        BtnJoin_.onClick.AddListener(OnJoinClick);
        HonorRoomBtn_.onClick.AddListener(OnHonorRoomClick);
    }

    void OnHonorRoomClick()
    {
        var board = CMM.current.ui.showScale<GuildHonorRoomBoard>();
        board.onLoad(societyId_, -99);
    }

    public void LoadData(int societyId)
    {
        StartCoroutine(IELoadData(societyId));
    }

    IEnumerator IELoadData(int societyId)
    {
        var wrapper = new GetOtherClubSociety();
        wrapper.societyId = societyId;

        yield return StartCoroutine(wrapper.sync());
        // After a server error the board keeps whatever it showed before.
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        society_ = wrapper.society;
        // societyId_ must be set before loadTopData, which compares it against the player's
        // pending applications.
        societyId_ = wrapper.societyId;

        loadTopData(society_);
        // With no clubs the header is still filled, but the old member list is not cleared.
        if (society_.clubs == null)
        {
            yield break;
        }


        // Members are ordered by privilege id ascending, then clubs with a world rank before those
        // without, then lower worldRank first, then by league level, allSocietySum, highest and
        // level, each descending. For example, of two ranked members with equal privilege and
        // worldRank 3 and 10, the rank 3 club is listed first.
        var clubs = GM.current.playerClub.GetSocietyClub(society_.clubs)
            .OrderBy(a => (int)a.societyPrivilegeId)
                .ThenByDescending(a => a.haveWorldRank)
                    .ThenBy(a => a.worldRank)
                        .ThenByDescending(a => a.leagueLevel)
                            .ThenByDescending(a => a.allSocietySum)
                                .ThenByDescending(a => a.highest)
                                    .ThenByDescending(a => a.level).ToArray();

        contentTrans_.CCRemoveAllChildren();

        for (int i = 0, icnt = clubs.Length; i < icnt; i++)
        {
            var one = clubs[i];

            var know = CMM.current.ui.show<GuildMemberViewItem>(contentTrans_);
            know.loadData(one);
            // Waiting a frame after each item spreads item creation for a large guild over several
            // frames.
            yield return null;
        }

        yield break;
    }

	void loadTopData(Society Info){
        if (Info != null)
        {
			guildName_.text = Info.name;

			// A supportClubId of 0 leaves the current sprite in place.
			if(Info.supportClubId != 0){
				SocietyIcons si = CCEntityFactory.create<SocietyIcons>(Info.supportClubId);
                supportClubImage_.sprite = CMM.current.ui.createSprite<SocietyIcons>(si.societyResId);
			}

            // The leader is the first club with the Leader privilege. If none is found, the leader
            // label keeps its old text.
            var boss = Info.clubs != null ? Info.clubs.FirstOrDefault(a => a.societyPrivilegeId == SocietyPrivilege.Leader) : null;
			if (boss != null) {
				bossNameText_.text = "会长：" + boss.name;
			}

			MemberText_.text = string.Format("成员：{0}/{1}", Info.curPlayersCount, Info.maxPlayersCount);
            GuildRankText_.text = string.Format("公会排行：{0}", Info.societyRank);
            ReputationPointsText_.text = string.Format("参赛券：{0}", Info.reputationPoints);
            ChampionText_.text = string.Format("公会排名冠军：{0}次", Info.champion);
            jifenText_.text = string.Format("公会积分：{0}", Info.leagueClubsPoints);
			MoneyText_.text = string.Format("公会资金：{0}", Info.societyMoney);

			billboardShow_.Show(Info.declaration, 400);

            if (GM.current.playerClub.applySocietyInfos != null)
            {
                for (int i = 0, icnt = GM.current.playerClub.applySocietyInfos.Length; i < icnt; i++)
                {
                    var one = GM.current.playerClub.applySocietyInfos[i];
                    if (one.societyId == societyId_)
                    {
                        flagOfClick = false;
                    }
                }
            }

			// Apply shows only when isApproval is 1 and join only when it is 2. Both also need
			// IsJointUnion to return false and a free slot, so at 30 of 30 members neither
			// appears.
			BtnApply_.gameObject.SetActive (Info.isApproval == 1 && !GM.current.playerClub.IsJointUnion() && Info.curPlayersCount < Info.maxPlayersCount);
			BtnJoin_.gameObject.SetActive (Info.isApproval == 2 && !GM.current.playerClub.IsJointUnion() && Info.curPlayersCount < Info.maxPlayersCount);

            // The label changes only while the apply button is visible.
            if (!flagOfClick && BtnApply_.gameObject.activeSelf)
            {
                BtnApply_.GetComponentInChildren<Text>().text = "已申请";
            }
        }
    }

    void OnCloseClick()
    {
        transform.CCClose();
    }

    protected void OnApplyClick()
    {
        if (flagOfClick)
        {
            CMM.current.playSoundEffect("Audio/hitButton");   
            StartCoroutine(SendApplyMsg());
        }
        else
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(l.localize("已经申请过了！"), 1.5f);
        }
    }

    protected void OnJoinClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");   
        StartCoroutine(SendJoinMsg());
    }

    protected IEnumerator SendApplyMsg()
    {
        var wrapper = new ApplyForSocietyWrapper();
        wrapper.societyId = societyId_;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        flagOfClick = false;
        // socieryNeedRefresh is set only after the application succeeds.
        GM.current.playerClub.socieryNeedRefresh = true;
        BtnApply_.GetComponentInChildren<Text>().text = "已申请";
		yield return new WaitForEndOfFrame();
    }

    protected IEnumerator SendJoinMsg()
    {
        var wrapper = new JoinSocietyWrapper();
        wrapper.societyId = societyId_;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        // This closes the parent transform rather than this board's own, then opens GuildInfoBoard
        // on the guild info page.
        transform.parent.CCClose();
        CMM.current.ui.show<GuildInfoBoard>().Show(GuildGoto.GuildInfo);
		yield return new WaitForEndOfFrame();
    }
}
