/*
 * Fills one guild row in the match log board with logo, name, team label and society score. A
 * click on the row's button goes to the parent board's LoadLog with this row's society. Show must
 * run before any click, because SocietyClick uses the parent and society that Show stores.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORAGuildLeagueLogPlayerInfo : MonoBehaviour
{

	[SerializeField]
	protected Image guildLogo_;
	[SerializeField]
	protected Text guildName_;
	[SerializeField]
	protected Text team_;
	[SerializeField]
	protected Text societyScores_;
	[SerializeField]
	protected Button btnSociety_;
	PRIVORAMatchSociety matchSociety_;
	PRIVORAGuildMatchStatisticsWrapper statisticsWrapper;
	PRIVORAGuildMatchLogBoard parent_;

	void Start ()
	{
		btnSociety_.onClick.AddListener (SocietyClick);
	}

	void SocietyClick ()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		parent_.LoadLog (matchSociety_);
	}


	public void Show(PRIVORAMatchSociety matchSociety,PRIVORAGuildMatchLogBoard parent){
		parent_ = parent;
		matchSociety_ = matchSociety;
		// A supportClubId of 0 leaves the logo sprite unchanged.
		if(matchSociety.supportClubId!=0){
			var socitetyIcon = PRIVORAEntityFactory.create<PRIVORASocietyIcons> (matchSociety.supportClubId);
			this.guildLogo_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(socitetyIcon.societyResId);
		}
		guildName_.text = matchSociety.name;
		// Team number is passed through getCapitalizationNum, and the team suffix is appended.
		team_.text = (DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum( matchSociety.teamId)+"队");
		societyScores_.text = matchSociety.societyScore.ToString ();
	}
}
