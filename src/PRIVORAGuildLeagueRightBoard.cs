/*
 * Shows the player's own guild summary: name, support club icon, leader, member count, points,
 * championship count, rank, entry tickets and funds. OnEnable reloads the panel from the player
 * club's society each time it becomes active. The rank button opens the rank board on its guild
 * league view.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORAGuildLeagueRightBoard : MonoBehaviour
{
	
	[SerializeField]
	protected Text guildName_;
	[SerializeField]
	protected Image supportClubImage_;
	[SerializeField]
	protected Text memberText_;
	[SerializeField]
	protected Text bossNameText_;
	[SerializeField]
	protected Text guildRankText_;
	[SerializeField]
	protected Text championText_;
	[SerializeField]
	protected Text jifenText_;
	[SerializeField]
	protected Text moneyText_;
	[SerializeField]
	protected Text reputationPointsText_;
	[SerializeField]
	protected Button BtnRank_;

	void Start ()
	{
		BtnRank_.onClick.AddListener (rankClick);

	}

	void OnEnable(){
		LoadData(DFCGM.current.PRIVORAPlayerClub.society);
	}

	/// <summary>
	/// Virtual so subclasses can change the fill. A null info leaves every field as it was.
	/// </summary>
	public virtual void LoadData(PRIVORASociety info){

		if(info!=null){
			this.guildName_.text = info.name;
			if(info.supportClubId!=0){
				var socitetyIcon = PRIVORAEntityFactory.create<PRIVORASocietyIcons> (info.supportClubId);
				this.supportClubImage_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(socitetyIcon.societyResId);
			}
			//获取会长信息
			PRIVORASocietyClub privoRaSocietyClub = DFCGM.current.PRIVORAPlayerClub.society.clubs.FirstOrDefault( a=>a.societyPrivilegeId == PRIVORASocietyPrivilege.Leader );
			// The leader is searched in the player club's own society member list, not in info's,
			// so any info passed in still shows the player's guild leader. If no member holds
			// Leader, the old leader text remains.
			if(privoRaSocietyClub!=null){
				this.bossNameText_.text = DFCI.DFClocalize( "会长：" ) + privoRaSocietyClub.name;
			}
			// Each template is localized before it is formatted, so translations must keep the
			// {0}/{1} placeholders.
			memberText_.text = string.Format(DFCI.DFClocalize( "成员：{0}/{1}") ,info.curPlayersCount ,info.maxPlayersCount).ToString();
			jifenText_.text =string.Format(DFCI.DFClocalize( "公会积分：{0}" ) ,info.leagueClubsPoints).ToString();
			championText_.text =string.Format(DFCI.DFClocalize( "公会排名冠军：{0}次" ) ,info.champion).ToString();
			guildRankText_.text = string.Format(DFCI.DFClocalize( "公会排行：{0}" ) ,info.societyRank).ToString();
			reputationPointsText_.text =string.Format(DFCI.DFClocalize( "参赛券：{0}" ) ,info.reputationPoints).ToString();
			moneyText_.text = string.Format(DFCI.DFClocalize( "公会资金：{0}" ) ,info.societyMoney).ToString();

		}
	}

	void rankClick()
	{
		CMM.current.ui.showScale<PRIVORARankBoard>("Prefabs/UI/Rank/").GuildLeagueClick();
	}
}
