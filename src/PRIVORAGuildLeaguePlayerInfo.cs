/*
 * Fills one guild's card on the league battle view with logo, name, team, rank, score and
 * win/draw/loss record. A win marker appears only when the match has fully ended and isWin is set.
 * A click sets the parent's showLastTeam flag and opens the match guild info board with the
 * society and isMe flag stored by Show, so Show must run before any click.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORAGuildLeaguePlayerInfo : MonoBehaviour
{
	[SerializeField]
	protected Image guildLogo_;
	[SerializeField]
	protected Text guildName_;
	[SerializeField]
	protected Text team_;
	[SerializeField]
	protected Text guildRank_;
	[SerializeField]
	protected Text societyScores_;
	[SerializeField]
	protected Text battleResult_;
	[SerializeField]
	protected Button btnSociety_;
	[SerializeField]
	protected GameObject win_;
	PRIVORAMatchSociety matchSociety_;
	PRIVORAGuildLeagueBattle parent_;
	bool isMe_;

	void Start ()
	{
		btnSociety_.onClick.AddListener (SocietyClick);
	}

	void SocietyClick ()
	{
		parent_.showLastTeam  = true;
		CMM.current.playSoundEffect ("Audio/hitButton");
		CMM.current.ui.show<PRIVORAMatchGuildInfoBoard>("Prefabs/UI/Guild/").LoadData(matchSociety_,isMe_);
	}

	public void Show(bool isMe,bool isWin,PRIVORAMatchSociety matchSociety,PRIVORAGuildMatchStage stage,PRIVORAGuildLeagueBattle parent){
		isMe_ = isMe;
		parent_ = parent;
		matchSociety_ = matchSociety;

		// A supportClubId of 0 keeps whatever logo sprite was already there.
		if(matchSociety.supportClubId!=0){
			var socitetyIcon = PRIVORAEntityFactory.create<PRIVORASocietyIcons> (matchSociety.supportClubId);
			this.guildLogo_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(socitetyIcon.societyResId);
		}
		guildName_.text = matchSociety.name;
		team_.text = (DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum( matchSociety.teamId)+"队");
		guildRank_.text =string.Format("公会战排行：{0}",matchSociety.societyRank) ;
		societyScores_.text = matchSociety.societyScore.ToString ();

		// The format reads index 0 as wins, 2 as losses and 1 as draws; e.g. result {3,1,2} shows
		// 3 wins, 2 losses, 1 draw. With three or fewer entries the old text stays.
		if (matchSociety.result.Length > 2) {
			this.battleResult_.text = string.Format("战绩：{0}胜{1}负{2}平",matchSociety.result[0],matchSociety.result[2],matchSociety.result[1]);
		}
		//比赛完全结束并且胜利了显示
		this.win_.gameObject.SetActive(stage == PRIVORAGuildMatchStage.GLEnd && isWin);
	}
}
