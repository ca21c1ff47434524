/*
 * Formats one ranking log line as a type in parentheses, date and zero-padded time, a description
 * and the score. The RankWordLog overload looks up the WorldRank row by log id for type, name and
 * score, and the CrossRankLog overload builds the description from the clicked cup rank type.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankWordRuleItem : CCMaskBehaviour
{
	[SerializeField]
	protected Text content;


	public void load(RankWordLog log)
	{
		WorldRank world = CCEntityFactory.create<WorldRank>(log.id);
		if (world != null) {
			string score = world.score;
			string name = world.name;
			// Some ids replace the table name with a text carrying log.ranking, and id 66 shows
			// the ranking in place of the table score.
			if (log.id == 30 || log.id == 31) {
				name = string.Format ("获得天梯赛积分第{0}名", log.ranking);
			} else if (log.id == 59 || log.id == 60) {
				name = string.Format ("获得排位赛本期第{0}名", log.ranking);
			} else if (log.id == 65) {
				name = string.Format ("获得排位赛当日第{0}名", log.ranking);
			} else if (log.id == 66) {
				score =log.ranking.ToString();
			}
			// The d2 format pads time parts, so 9:05:03 shows as 09:05:03.
			content.text = string.Format ("（{0}）{1}年{2}月{3}日{4:d2}:{5:d2}:{6:d2}\n{7}，累计{8}积分", world.type, log.time.Year, log.time.Month, log.time.Day, log.time.Hour, log.time.Minute, log.time.Second, name, score.ToString ());
		} else {
			transform.CCClose (true);
		}
	}


	public void load(CrossRankLog log)
	{
		// For any clicked rank type other than the four cup types the description stays empty.
		string name = "";
		if (GM.current.playerClub.clickRankType == RankType.RankSupercupYear || GM.current.playerClub.clickRankType == RankType.RankSupercupMonth) {
			name = string.Format ("获得超级杯赛积分第{0}名", log.matchRank);
		} else if (GM.current.playerClub.clickRankType == RankType.RankTacticiancupYear || GM.current.playerClub.clickRankType == RankType.RankTacticiancupMonth) {
			name = string.Format ("获得大师杯赛积分第{0}名", log.matchRank);
		}
		content.text = string.Format ("（{0}）{1}年{2}月{3}日{4:d2}:{5:d2}:{6:d2}\n{7}，累计{8}积分", "结算奖励", log.matchTime.Year, log.matchTime.Month, log.matchTime.Day, log.matchTime.Hour, log.matchTime.Minute, log.matchTime.Second, name,log.score.ToString ());
	}
}
