/*
 * Shows the guild league sign-up panel. LoadData branches on wrapper.open. When open is 0 it hides
 * the team group and shows the opening date. Otherwise it shows the round, rebuilds one team item
 * per team, and writes the time line. Each item receives the id of the first team with curStage 1,
 * so that team has to sign up before the others. The rule and rank buttons open their boards.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniLinq;

public class PRIVORAGuildLeagueSignUp : MonoBehaviour
{
	[SerializeField]
	protected Text Season_;
	[SerializeField]
	protected Text Time_;
	[SerializeField]
	protected Text OpenTime_;
	[SerializeField]
	protected Transform TeamGroup_;
	[SerializeField]
	protected Button btnRule_;
	[SerializeField]
	protected Button BtnRank_;

	/// <summary>
	/// Indexed by (int)DayOfWeek, which starts at Sunday as 0, so the array order must begin with
	/// Sunday.
	/// </summary>
	string[] week = {"周日","周一","周二","周三","周四","周五","周六" };
	// Use this for initialization
	void Start ()
	{
		btnRule_.onClick.AddListener(OnRuleClick);
		BtnRank_.onClick.AddListener(rankClick);
	}
	
	void rankClick ()
	{
		CMM.current.ui.showScale<PRIVORARankBoard>("Prefabs/UI/Rank/").GuildLeagueClick();
	}
	
	void OnRuleClick ()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		PRIVORARuleBoard PRIVORARuleBoard = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
		PRIVORARuleBoard.load(PRIVORARuleType.GuildLeagueRankRule);
		PRIVORARuleBoard.setTitleText (DFCI.DFClocalize("公会战规则"));
	}

	public void HideTeamGroup(){
		TeamGroup_.gameObject.SetActive(false);
	}

	public void LoadData(PRIVORAGetSocietyMatchStatusWrapper wrapper){
		if (wrapper.open == 0) {
			TeamGroup_.gameObject.SetActive (false);
			OpenTime_.text = ChangeOpenTimeFormat(wrapper.openTime);
		} else {
			TeamGroup_.gameObject.SetActive (true);
			Season_.text =string.Format(DFCI.MatchCodelocalize("第{0}轮") ,wrapper.round);
			// Existing items are cleared first so repeated loads do not pile up duplicates.
			UIExtend.CCRemoveAllChildren(TeamGroup_);
			bool IsState2 = false;
			// Stays 0 when no team has curStage 1; items treat a turn id of 0 as no restriction.
			var teamId = 0; //将要转阶的teamId
			if (wrapper.teams!=null&&wrapper.teams.Length>0){
				//根据状态取出此次要先报名转阶的teamId
				var firstTeam = wrapper.teams.FirstOrDefault(a=>a.curStage == 1);
				if(firstTeam!=null){
					teamId = firstTeam.teamId;
				}
				for(int i = 0,imax=wrapper.teams.Length;i<imax ;i++)//转阶和报名的状态判断
				{
					CMM.current.ui.show<PRIVORAGuildLeagueSignUpTeamItem>("Prefabs/UI/Guild/",TeamGroup_).LoadData(wrapper.teams[i],wrapper ,teamId);
					// Any team already at curStage 2 switches the time line to the announcement
					// text.
					if (wrapper.teams[i].curStage == 2) {
						IsState2 = true;
					}
				}
			}
			if (wrapper.stage == PRIVORAGuildMatchStage.GLSignUp && IsState2) {
				// One minute is added to endTime before taking the weekday, so an end at 23:59
				// names the following day.
				Time_.text = string.Format (DFCI.MatchCodelocalize ("{0}公布对战信息") , DFCI.MatchCodelocalize (week [(int)wrapper.endTime.AddMinutes (1).DayOfWeek]));
				return;
			}
			Time_.text = string.Format (DFCI.MatchCodelocalize ("报名时间：{0}至{1}"), ChangeTimeFormat (wrapper.beginTime), ChangeTimeFormat (wrapper.endTime));

		}
	}
	string ChangeTimeFormat(DateTime time){
		string day =DFCI.MatchCodelocalize(week[(int)time.DayOfWeek]);
		// Hour and minute are zero-padded, e.g. 9:05 shows as "09:05", directly after the weekday
		// name.
		string hour =time.Hour.ToString().PadLeft(2,'0');
		string minute = time.Minute.ToString().PadLeft(2,'0');
		return (day +hour+":"+minute);
	}
	string ChangeOpenTimeFormat(DateTime time){
		string day = DFCI.MatchCodelocalize(week[(int)time.DayOfWeek]);
		string month = time.Month.ToString();
		string d = time.Day.ToString();
		// Unlike ChangeTimeFormat, nothing is padded here, so 9 o'clock shows as "9".
		string hour = time.Hour.ToString();
		return string.Format(DFCI.MatchCodelocalize("报名开启时间：{0}月{1}日（{2}）{3}时"),month,d,day,hour);
	}
}
