/*
 * Shows a guild's summary header: name, supported club icon, leader name, points, championship
 * count, rank, entry tickets and funds. loadData does nothing on null. With supportClubId 0 the
 * icon keeps its current sprite.
 */
using UnityEngine;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class GuildLeagueTopBoard : CCMaskBehaviour {
	[SerializeField]
	protected Text guildName_;
	[SerializeField]
	protected Image supportClubImage_;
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

	public virtual void loadData(Society Info) {
		if (Info != null) {
			guildName_.text = Info.name;
			if (Info.supportClubId != 0) {
				var id = CCEntityFactory.create<SocietyIcons>(Info.supportClubId);
				supportClubImage_.sprite = CMM.current.ui.createSprite<SocietyIcons>(id.societyResId);
			}
			// The leader is searched in the player club's own society rather than in Info. If no
			// member is leader, the leader text is left as it was.
			var BossInfo = GM.current.playerClub.society.clubs.FirstOrDefault(a => a.societyPrivilegeId
				== SocietyPrivilege.Leader);
			if (BossInfo != null) {
				bossNameText_.text ="会长："+ BossInfo.name;
			}
			jifenText_.text = string.Format("公会积分：{0}", Info.leagueClubsPoints);
			ChampionText_.text = string.Format("公会排名冠军：{0}次", Info.champion);
			GuildRankText_.text = string.Format("公会排行：{0}", Info.societyRank);
			ReputationPointsText_.text = string.Format("参赛券：{0}", Info.reputationPoints);
			MoneyText_.text = string.Format("公会资金：{0}" ,Info.societyMoney);
		}
	}
}
