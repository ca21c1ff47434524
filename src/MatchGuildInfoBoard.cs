/*
 * Shows an opposing guild's header and its member list. LoadData fills the header from the given
 * society at once, then requests that society's clubs for the player's shown team, passing isMe as
 * 1 or 0. The clubs are sorted, the old rows are cleared and new rows are added to contentTrans_
 * one per frame. On a server error the header stays and the list is left as it was.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UniLinq;

public class MatchGuildInfoBoard : CCMaskBehaviour {
    [SerializeField]
    protected Text guildName_;
	[SerializeField]
	protected Image supportClubImage_;
	[SerializeField]
	protected Text bossNameText_;
	[SerializeField]
	protected Text ServerText_;
	[SerializeField]
	protected Text GuildRankText_;
    [SerializeField]
    protected Button CloseButton_;
	[SerializeField]
	protected RectTransform contentTrans_;
	void Awake()
	{
		CloseButton_.onClick.AddListener(OnCloseClick);
	}

	//开始加载数据
	public void LoadData(bool isMe,MatchSociety matchSociety)
	{
		StartCoroutine(IELoadData(isMe,matchSociety));
	}

	private IEnumerator IELoadData(bool isMe, MatchSociety matchSociety)
    {
        loadTopData(matchSociety);
		GetEnemySocietyClubListWrapper wrapper = new GetEnemySocietyClubListWrapper();
		wrapper.teamId = GM.current.playerClub.showTeamId;
		wrapper.oppositeSocietyId = matchSociety.id;
		wrapper.isMe = (isMe)? 1 : 0;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}

		wrapper.syncToMemory();
		// Sort order: privilege id ascending, then strength descending, then level descending.
		var res= wrapper.oppositeSocietyClubs.OrderBy(a=>(int)a.societyPrivilegeId).ThenByDescending(a=>a.strength).ThenByDescending(a=>a.level);
		var list = res.ToArray();

		UIExtend.CCRemoveAllChildren(contentTrans_);
        for (int i = 0; i < list.Length; i++) {
            var infoItem = list[i];
            CMM.current.ui.show<MatchGuildMemberItem>(contentTrans_).loadData(isMe, infoItem, matchSociety);
            // Waits one frame after each row so creation is spread over frames.
            yield return null;
        }
    }


	private void loadTopData(MatchSociety Info) {
		if(Info!=null){
			guildName_.text=Info.name;
			// Id 0 means no supporting club, and the image keeps its previous sprite.
			if(Info.supportClubId!=0){
				var resIcons=CCEntityFactory.create<SocietyIcons>(Info.supportClubId);
				supportClubImage_.sprite=CMM.current.ui.createSprite<SocietyIcons>(resIcons.societyResId);
			}
			bossNameText_.text= "会长：" + Info.leaderName;
            GuildRankText_.text = string.Format("公会排行：{0}" , Info.societyRank);
			ServerText_.text=string.Format("服务器：{0}" , Info.server);
		}
	}

    //关闭
    private void OnCloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        transform.CCClose(true);
    }
}
