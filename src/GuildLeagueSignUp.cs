/*
 * Renders the guild league sign-up panel from a match status wrapper. When the league is closed it
 * shows only the opening time. Otherwise it shows the round, rebuilds one team item per team and
 * picks between a sign-up window and an announcement day. Start wires the rank button and loads
 * the league rule board.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildLeagueSignUp : MonoBehaviour {
	[SerializeField]
	protected Text Season_;
	[SerializeField]
	protected RankHomePageGroup rankHomePageGroup_;
	[SerializeField]
	protected GuildMatchRuleBoard guildMatchRuleBoard_;
	[SerializeField]
	protected Text Time_;
	[SerializeField]
	protected Transform TeamGroup_;
	[SerializeField]
	protected Button BtnRank_;
    /// <summary>
    /// Indexed by (int)DayOfWeek, which runs from Sunday = 0 to Saturday = 6, so the array must
    /// keep this order.
    /// </summary>
    private string[] week = new string[] { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };

	private void Start()
	{
		BtnRank_.onClick.AddListener(rankClick);
		guildMatchRuleBoard_.load(RuleType.GuildLeagueRule);
	}

	public void HideTeamGroup() {
		TeamGroup_.gameObject.SetActive(false);
	}

	public void LoadData(GetSocietyMatchStatusWrapper wrapper) {
		// open == 0 hides the teams, shows the opening time in yellow and returns before round,
		// teams or the sign-up window are touched.
		if (wrapper.open == 0) {
			TeamGroup_.gameObject.SetActive(false);
			Time_.text = ChangeOpenTimeFormat(wrapper.openTime);
			Time_.color = Color.yellow;
			return;
		}
		TeamGroup_.gameObject.SetActive(true);
		Season_.text = string.Format("第{0}轮",wrapper.round);
		TeamGroup_.CCRemoveAllChildren();
		bool isChanged = false;
		// A null or empty teams array leaves the group empty, and isChanged stays false.
		if (wrapper.teams != null && wrapper.teams.Length != 0) {
			for (int i = 0, length = wrapper.teams.Length; i < length; i++) {
				CMM.current.ui.show<GuildLeagueSignUpTeamItem>(TeamGroup_).LoadData(
					wrapper.teams[i],wrapper);
				if (wrapper.teams[i].curStage == 2) {
					isChanged = true;
				}
			}
		}
		// Both operands are bool, so & gives the same result as &&. One minute is added before
		// taking the weekday, so an end time of Tuesday 23:59 shows Wednesday (week[3]).
		if (wrapper.stage == 1 & isChanged) { 
			Time_.text = string.Format("{0}公布对战信息", week[(int)wrapper.endTime.AddMinutes(1).DayOfWeek]);
		}else{
			Time_.text = string.Format("报名时间：{0}至{1}", ChangeTimeFormat(wrapper.beginTime), 
				ChangeTimeFormat(wrapper.endTime));
			}
    }

	/// <summary>
	/// Builds the weekday name followed by a zero-padded hour and minute. Monday 9:05 gives the
	/// Monday name followed by "09:05".
	/// </summary>
	string ChangeTimeFormat(System.DateTime time) {
		string day = week[(int)time.DayOfWeek];
		string hour = time.Hour.ToString().PadLeft(2, '0');
		string minute = time.Minute.ToString().PadLeft(2, '0');
		return day + hour + ":" + minute;
	}

	/// <summary>
	/// Unlike ChangeTimeFormat, the fields are not padded: 3 March at 9:00 gives month 3, day 3 and
	/// hour 9.
	/// </summary>
	string ChangeOpenTimeFormat(System.DateTime time) {
		string day = week[(int)time.DayOfWeek];
		string month = time.Month.ToString();
		string date = time.Day.ToString();
		string hour = time.Hour.ToString();
        return string.Format("开启时间：{0}月{1}日（{2}）{3}时", month, date, day, hour);
	}

	private void rankClick() {
		CMM.current.ui.showScale<RankBoard>().GuildLeagueClick();
	}
}
